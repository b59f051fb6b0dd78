/*
 * Abstract base for map controls. It writes each control as one JSON object holding its enabled
 * flag and position name, then lets a subclass append its own fields to that object. New controls
 * start enabled and at the top-left position.
 */
using System;
using System.Text;

namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// 所有控件对象的基类. 以及控件位置的定义.
    /// </summary>
    [Serializable]
    public abstract class HControlBase : IJsonObject
    {
        private bool isEnabled;
        private HControlPosition position;

        protected HControlBase()
        {
            IsEnabled = true;
            Position = HControlPosition.TopLeft;
        }

        // Properties.
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public HControlPosition Position
        {
            get { return position; }
            set { position = value; }
        }

        // Functions.
        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZQBuAA=="), IsEnabled);
            // Position is written through ToString, so the enum member's name goes into the JSON
            // rather than its numeric value.
            JsonWriter.WriteString(json, StringDecoder.Decode("cABvAHMA"), Position.ToString());
            // This call sits between BeginObject and EndObject, so whatever an override writes
            // lands inside the same object. The base version writes nothing.
            WriteJsonCore(json);
            JsonWriter.EndObject(json);
        }

        protected virtual void WriteJsonCore(StringBuilder json)
        {
        }
    }
}
