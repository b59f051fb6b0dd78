/*
 * Describes one map marker and writes it as a JSON object. A marker has an identity, a position
 * and a look (icons, shape, cursor, z-order, animation), plus behaviour flags and a list of client
 * click strings. Both constructors end in the coordinate one, which takes a new key from
 * HFunctions.NewKey, makes the marker clickable and visible, and builds its position. WriteJson
 * emits the fixed members in order and adds the optional ones only when they are set.
 */
namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;

    [Serializable]
    public class HMarker : IJsonObject, IKey
    {
        /// <summary>
        /// Gets a fresh key from HFunctions.NewKey() for each instance, but it is publicly
        /// settable, so a caller may replace it with its own key.
        /// </summary>
        private string id;
        private HMarkerAnimation animation;
        private bool isClickable;
        private Uri hoverCursor;
        private bool isDraggable;
        private bool isFlat;
        private HMarkerImage icon;
        private HLatLng position;
        private HMarkerImage shadowIcon;
        private HMarkerShape shape;
        private string title;
        private bool isVisible;
        /// <summary>
        /// Stays 0 unless set and is written as given.
        /// </summary>
        private int zIndex;
        private Collection<string> clientClick;

        /// <summary>
        /// Passes Longitude as x and Latitude as y to the other constructor, which swaps them back
        /// into HLatLng(y, x). For example, Longitude 10.5 and Latitude 20.25 become new
        /// HLatLng(20.25, 10.5), a newly built value rather than the instance passed in.
        /// </summary>
        public HMarker(HLatLng position) : this(position.Longitude, position.Latitude)
        {
        }

        /// <summary>
        /// x receives what the other constructor passes as Longitude and y what it passes as
        /// Latitude. Both default to 0.0, so new HMarker() starts at HLatLng(0.0, 0.0).
        /// </summary>
        public HMarker(double x = 0.0, double y = 0.0)
        {
            this.ID = HFunctions.NewKey();
            this.IsClickable = true;
            this.IsVisible = true;
            this.Position = new HLatLng(y, x);
            this.ClientClick = new Collection<string>();
        }

        public string ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public HMarkerAnimation Animation
        {
            get
            {
                return this.animation;
            }
            set
            {
                this.animation = value;
            }
        }

        public bool IsClickable
        {
            get
            {
                return this.isClickable;
            }
            set
            {
                this.isClickable = value;
            }
        }

        public Uri HoverCursor
        {
            get
            {
                return this.hoverCursor;
            }
            set
            {
                this.hoverCursor = value;
            }
        }

        public bool IsDraggable
        {
            get
            {
                return this.isDraggable;
            }
            set
            {
                this.isDraggable = value;
            }
        }

        public bool IsFlat
        {
            get
            {
                return this.isFlat;
            }
            set
            {
                this.isFlat = value;
            }
        }

        public HMarkerImage Icon
        {
            get
            {
                return this.icon;
            }
            set
            {
                this.icon = value;
            }
        }

        public HLatLng Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public HMarkerImage ShadowIcon
        {
            get
            {
                return this.shadowIcon;
            }
            set
            {
                this.shadowIcon = value;
            }
        }

        public HMarkerShape Shape
        {
            get
            {
                return this.shape;
            }
            set
            {
                this.shape = value;
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }

        public int ZIndex
        {
            get
            {
                return this.zIndex;
            }
            set
            {
                this.zIndex = value;
            }
        }

        public Collection<string> ClientClick
        {
            get
            {
                return this.clientClick;
            }
            private set
            {
                this.clientClick = value;
            }
        }

        /// <summary>
        /// Appends this marker as one JSON object to the caller's builder. ID, the flags, Title,
        /// ZIndex, Position and the Animation text are always written. Shape, Icon, ShadowIcon and
        /// HoverCursor are left out while null, so an unset image produces no member rather than an
        /// empty one.
        /// </summary>
        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteString(json, StringDecoder.Decode("aQBkAA=="), this.ID);
            JsonWriter.WriteValue(json, StringDecoder.Decode("YwBsAGsA"), this.IsClickable);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZAByAGcA"), this.IsDraggable);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZgBsAHQA"), this.IsFlat);
            JsonWriter.WriteString(json, StringDecoder.Decode("dABsAGUA"), this.Title);
            JsonWriter.WriteValue(json, StringDecoder.Decode("dgBzAGIA"), this.IsVisible);
            JsonWriter.WriteValue(json, StringDecoder.Decode("egBkAHgA"), this.ZIndex);
            JsonWriter.WriteObject(json, StringDecoder.Decode("cABvAHMA"), this.Position);
            JsonWriter.WriteString(json, StringDecoder.Decode("YQBuAGkA"), this.Animation.ToString());
            if (this.Shape != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("cwBoAHAA"), this.Shape);
            }
            if (this.Icon != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("aQBjAG8A"), this.Icon);
            }
            if (this.ShadowIcon != null)
            {
                JsonWriter.WriteObject(json, StringDecoder.Decode("cwBkAHcA"), this.ShadowIcon);
            }
            if (this.HoverCursor != null)
            {
                // HoverCursor must be absolute when set, because AbsoluteUri throws
                // InvalidOperationException for a relative Uri.
                JsonWriter.WriteString(json, StringDecoder.Decode("YwB1AHIA"), this.HoverCursor.AbsoluteUri);
            }
            // An empty ClientClick list is left out entirely, unlike the item arrays in
            // HMapModel.WriteJson, which are always written.
            if (this.ClientClick.Count > 0)
            {
                JsonWriter.WriteArray<string>(json, StringDecoder.Decode("YwBsAGsAaABhAG4AZABsAGUAcgBzAA=="), this.ClientClick);
            }
            JsonWriter.EndObject(json);
        }
    }
}
