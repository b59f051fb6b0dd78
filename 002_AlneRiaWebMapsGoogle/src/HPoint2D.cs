namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Text;

    /// <summary>
    /// A point in pixels, e.g. a marker image's origin or anchor.
    /// </summary>
    [Serializable]
    public struct HPoint2D : IJsonObject
    {
        private double x;
        private double y;

        public HPoint2D(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X
        {
            get
            {
                return this.x;
            }
            set
            {
                this.x = value;
            }
        }

        public double Y
        {
            get
            {
                return this.y;
            }
            set
            {
                this.y = value;
            }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteValue(json, "x", this.X);
            JsonWriter.WriteValue(json, "y", this.Y);
            JsonWriter.EndObject(json);
        }
    }
}
