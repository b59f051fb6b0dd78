/*
 * Configures the control for choosing a map type. It holds the list of selectable HMapType values,
 * prefilled with four types, and a style, and adds both to the JSON its base class writes.
 */
namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;

    [Serializable]
    public class HMapTypeControl : HControlBase
    {
        /// <summary>
        /// The constructor fills this with Hybrid, RoadMap, Satellite and Terrain in that order.
        /// There is no setter, so callers change the list in place.
        /// </summary>
        private Collection<HMapType> mapTypeIds = new Collection<HMapType>();
        private HMapTypeControlStyle style;

        public HMapTypeControl()
        {
            this.mapTypeIds.Add(HMapType.Hybrid);
            this.mapTypeIds.Add(HMapType.RoadMap);
            this.mapTypeIds.Add(HMapType.Satellite);
            this.mapTypeIds.Add(HMapType.Terrain);
        }

        public Collection<HMapType> MapTypeIds
        {
            get
            {
                return this.mapTypeIds;
            }
        }

        public HMapTypeControlStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }

        protected override void WriteJsonCore(StringBuilder json)
        {
            // Base members are written first, so these two follow them inside the same object.
            base.WriteJsonCore(json);
            JsonWriter.WriteArray<string>(json, StringDecoder.Decode("aQBkAHMA"), this.MapTypeIds);
            JsonWriter.WriteString(json, StringDecoder.Decode("cwB0AHkA"), this.Style.ToString());
        }
    }
}
