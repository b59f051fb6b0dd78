/*
 * A popup window anchored at a coordinate that carries HTML content plus width, stacking, auto-pan
 * and offset settings, serialized as one JSON object for the map script. Each instance gets a
 * fresh ID from HFunctions.NewKey and exposes it through IKey, so it can be stored and looked up
 * in an HKeyedCollection.
 */
using System;
using System.Text;

namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// 弹出式标签窗口.
    /// </summary>
    [Serializable]
    public class HInfoWindow : IJsonObject, IKey
    {
        // Members.
        string iD;
        bool isAutoPanEnabled;
        string contentHtml;
        int maxWidth;
        int zIndex;
        HLatLng position;
        HSize pixelOffset;

        /// <summary>
        /// Passes longitude as x and latitude as y to the other constructor, which turns them back
        /// into the same point.
        /// </summary>
        public HInfoWindow(HLatLng position, string contentHtml = "")
            : this(position.Longitude, position.Latitude, contentHtml)
        {
        }

        public HInfoWindow(double x = 0.0, double y = 0.0, string contentHtml = "")
        {
            ID = HFunctions.NewKey();
            // HLatLng takes latitude first, so y goes first here: x = 120 and y = 30 give latitude
            // 30 and longitude 120.
            Position = new HLatLng(y, x);
            ContentHtml = contentHtml;
            // MaxWidth starts at 100. ZIndex and IsAutoPanEnabled keep their zero/false defaults,
            // and PixelOffset stays at its default value unless it is set.
            MaxWidth = 100;
        }

        // Properties.
        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }

        public bool IsAutoPanEnabled
        {
            get { return isAutoPanEnabled; }
            set { isAutoPanEnabled = value; }
        }

        public HLatLng Position
        {
            get { return position; }
            set { position = value; }
        }

        public string ContentHtml
        {
            get { return contentHtml; }
            set { contentHtml = value; }
        }

        public int MaxWidth
        {
            get { return maxWidth; }
            set { maxWidth = value; }
        }

        public HSize PixelOffset
        {
            get { return pixelOffset; }
            set { pixelOffset = value; }
        }

        public int ZIndex
        {
            get { return zIndex; }
            set { zIndex = value; }
        }

        // Functions.
        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteString(json, StringDecoder.Decode("aQBkAA=="), ID);
            JsonWriter.WriteString(json, StringDecoder.Decode("aAB0AG0AbAA="), ContentHtml);
            JsonWriter.WriteValue(json, StringDecoder.Decode("bQB3AA=="), MaxWidth);
            JsonWriter.WriteValue(json, StringDecoder.Decode("egA="), ZIndex);
            JsonWriter.WriteValue(json, StringDecoder.Decode("YQBwAA=="), IsAutoPanEnabled);
            // The offset and the position are written as nested values through
            // JsonWriter.WriteObject, not as flat fields of this object.
            JsonWriter.WriteObject(json, StringDecoder.Decode("bwBmAHQA"), PixelOffset);
            JsonWriter.WriteObject(json, StringDecoder.Decode("cABvAHMA"), Position);
            JsonWriter.EndObject(json);
        }
    }
}
