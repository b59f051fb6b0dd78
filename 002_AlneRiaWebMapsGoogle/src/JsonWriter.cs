namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Writes JSON members into a StringBuilder. A member written after another gets its comma,
    /// whoever wrote the one before it (WriteJson, WriteJsonCore or the WriteExtraJson hook).
    /// </summary>
    public static class JsonWriter
    {
        public static void BeginObject(StringBuilder json)
        {
            WriteSeparator(json);
            json.Append('{');
        }

        public static void EndObject(StringBuilder json)
        {
            json.Append('}');
        }

        public static void WriteString(StringBuilder json, string key, string value)
        {
            WriteKey(json, key);
            WriteStringLiteral(json, value);
        }

        public static void WriteValue(StringBuilder json, string key, int value)
        {
            WriteKey(json, key);
            json.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        public static void WriteValue(StringBuilder json, string key, double value)
        {
            WriteKey(json, key);
            json.Append(value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void WriteValue(StringBuilder json, string key, bool value)
        {
            WriteKey(json, key);
            json.Append(value ? "true" : "false");
        }

        public static void WriteObject(StringBuilder json, string key, IJsonObject value)
        {
            WriteKey(json, key);
            WriteItem(json, value);
        }

        /// <summary>
        /// Writes the items as a JSON array: with T string, each item's ToString() as a JSON string
        /// (so enum members are written by name); with T an IJsonObject, each item as an object; else each item as a number.
        /// </summary>
        public static void WriteArray<T>(StringBuilder json, string key, IEnumerable items)
        {
            WriteKey(json, key);
            json.Append('[');
            foreach (object item in items)
            {
                WriteSeparator(json);
                if (typeof(T) == typeof(string))
                {
                    WriteStringLiteral(json, item == null ? null : item.ToString());
                }
                else if (typeof(IJsonObject).IsAssignableFrom(typeof(T)))
                {
                    WriteItem(json, (IJsonObject)item);
                }
                else
                {
                    json.Append(Convert.ToString(item, CultureInfo.InvariantCulture));
                }
            }
            json.Append(']');
        }

        private static void WriteItem(StringBuilder json, IJsonObject value)
        {
            if (value == null)
            {
                json.Append("null");
            }
            else
            {
                value.WriteJson(json);
            }
        }

        private static void WriteKey(StringBuilder json, string key)
        {
            WriteSeparator(json);
            WriteStringLiteral(json, key);
            json.Append(':');
        }

        private static void WriteSeparator(StringBuilder json)
        {
            if (json.Length == 0)
            {
                return;
            }
            char last = json[json.Length - 1];
            if (last != '{' && last != '[' && last != ',' && last != ':')
            {
                json.Append(',');
            }
        }

        private static void WriteStringLiteral(StringBuilder json, string value)
        {
            if (value == null)
            {
                json.Append("null");
                return;
            }
            json.Append('"');
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': json.Append("\\\""); break;
                    case '\\': json.Append("\\\\"); break;
                    case '\n': json.Append("\\n"); break;
                    case '\r': json.Append("\\r"); break;
                    case '\t': json.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            json.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            json.Append(c);
                        }
                        break;
                }
            }
            json.Append('"');
        }
    }
}
