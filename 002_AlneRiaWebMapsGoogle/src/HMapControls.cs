namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Text;

    /// <summary>
    /// The map's controls, each written as a nested object.
    /// </summary>
    [Serializable]
    public class HMapControls : IJsonObject
    {
        private HMapTypeControl mapTypeControl;

        public HMapControls()
        {
            this.MapTypeControl = new HMapTypeControl();
        }

        public HMapTypeControl MapTypeControl
        {
            get
            {
                return this.mapTypeControl;
            }
            set
            {
                this.mapTypeControl = value;
            }
        }

        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteObject(json, "mapTypeControl", this.MapTypeControl);
            JsonWriter.EndObject(json);
        }
    }
}
