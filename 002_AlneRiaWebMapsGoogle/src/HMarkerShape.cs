namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;

    /// <summary>
    /// The clickable region of a marker's icon: a shape type ("circle", "poly" or "rect") and its pixel coordinates.
    /// </summary>
    [Serializable]
    public class HMarkerShape : IJsonObject
    {
        private string type;
        private Collection<int> coords = new Collection<int>();

        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public Collection<int> Coords
        {
            get
            {
                return this.coords;
            }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteString(json, "type", this.Type);
            JsonWriter.WriteArray<int>(json, "coords", this.Coords);
            JsonWriter.EndObject(json);
        }
    }
}
