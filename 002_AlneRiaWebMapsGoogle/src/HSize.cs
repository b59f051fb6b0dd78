namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Text;

    /// <summary>
    /// A size in pixels.
    /// </summary>
    [Serializable]
    public struct HSize : IJsonObject
    {
        private double width;
        private double height;

        public HSize(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        public double Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }

        public double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteValue(json, "w", this.Width);
            JsonWriter.WriteValue(json, "h", this.Height);
            JsonWriter.EndObject(json);
        }
    }
}
