/*
 * Holds one map's settings and contents and writes them out as a single JSON object through
 * WriteJson. The settings are the centre, zoom, interaction flags and controls; the contents are
 * markers, info windows, path geometries and string collections named after client events. The
 * constructor fills in defaults and creates every collection, and those collections have private
 * setters, so callers add to them instead of replacing them. WriteJson passes each member to
 * JsonWriter in a fixed order and leaves out the two cursor URIs when they are unset. It then lets
 * WriteExtraJson append further members just before the object is closed.
 */
namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Collections.ObjectModel;
    using System.Text;

    [Serializable]
    public class HMapModel : IJsonObject
    {
        /// <summary>
        /// The constructor parses this into LibraryUri. The Uri constructor throws
        /// UriFormatException for text that is not a valid absolute URI, so any edit must keep it
        /// absolute.
        /// </summary>
        private static readonly string DefaultLibraryUri = "http://maps.google.com/maps/api/js?sensor=false";
        /// <summary>
        /// The constructor does not set this, so a new map has a zoom of 0 until a caller assigns
        /// one.
        /// </summary>
        private int zoom;
        /// <summary>
        /// The constructor sets this once from Guid.NewGuid() in its default 36-character
        /// hyphenated form. The private setter keeps each instance's identifier fixed, and
        /// WriteJson writes it as the first member.
        /// </summary>
        private string guidId;
        private string appKey;
        /// <summary>
        /// noClear and isKeyboardShortcutsEnabled keep the bool default of false, while the
        /// constructor switches the other four interaction flags on.
        /// </summary>
        private bool noClear;
        private bool isDraggable;
        private bool isDefaultUIEnabled;
        private bool isScrollWheelEnabled;
        private bool isDoubleClickZoomEnabled;
        private bool isKeyboardShortcutsEnabled;
        /// <summary>
        /// The constructor sets this to DefaultLibraryUri; WriteJson does not include it in the
        /// JSON.
        /// </summary>
        private Uri libraryUri;
        /// <summary>
        /// Both cursor URIs are optional: while one is null, WriteJson leaves its member out.
        /// </summary>
        private Uri draggableCursor;
        private Uri draggingCursor;
        private HLatLng center;
        private HMapType mapType;
        private HMapControls mapControls;
        /// <summary>
        /// These three item collections are created once in the constructor and never swapped,
        /// because their setters are private.
        /// </summary>
        private Collection<HMarker> markers;
        private Collection<HInfoWindow> infoWindows;
        private Collection<HPathGeometryBase> geometries;
        /// <summary>
        /// The seventeen client event collections all start empty, and like the item collections
        /// they can only be filled in place.
        /// </summary>
        private Collection<string> clientTitlesLoaded;
        private Collection<string> clientRightClick;
        private Collection<string> clientResized;
        private Collection<string> clientProjectionChanged;
        private Collection<string> clientMouseOver;
        private Collection<string> clientMouseOut;
        private Collection<string> clientMouseMove;
        private Collection<string> clientMapTypeChanged;
        private Collection<string> clientIdle;
        private Collection<string> clientDragStart;
        private Collection<string> clientDragEnd;
        private Collection<string> clientDrag;
        private Collection<string> clientDblClick;
        private Collection<string> clientClick;
        private Collection<string> clientCenterChanged;
        private Collection<string> clientBoundsChanged;
        private Collection<string> clientZoomChanged;
        /// <summary>
        /// The class is marked [Serializable], so this delegate field is serialized with the rest
        /// of the object, and serialization then also needs the delegate's target to be
        /// serializable.
        /// </summary>
        private Action<StringBuilder> writeExtraJson;

        /// <summary>
        /// Sets up the state the rest of the class relies on: a fresh GuidID, a non-null
        /// MapControls and every collection created. It also switches four interaction flags on and
        /// sets RoadMap as the map type and the default library address. WriteJson reads MapType
        /// and every written collection without null checks.
        /// </summary>
        public HMapModel()
        {
            this.GuidID = Guid.NewGuid().ToString();
            this.MapControls = new HMapControls();
            this.Markers = new Collection<HMarker>();
            this.InfoWindows = new Collection<HInfoWindow>();
            this.Geometries = new Collection<HPathGeometryBase>();
            this.IsDefaultUIEnabled = true;
            this.IsDoubleClickZoomEnabled = true;
            this.IsDraggable = true;
            this.IsScrollWheelEnabled = true;
            this.MapType = HMapType.RoadMap;
            this.LibraryUri = new Uri(DefaultLibraryUri);
            this.ClientBoundsChanged = new Collection<string>();
            this.ClientCenterChanged = new Collection<string>();
            this.ClientClick = new Collection<string>();
            this.ClientDblClick = new Collection<string>();
            this.ClientDrag = new Collection<string>();
            this.ClientDragEnd = new Collection<string>();
            this.ClientDragStart = new Collection<string>();
            this.ClientIdle = new Collection<string>();
            this.ClientMapTypeChanged = new Collection<string>();
            this.ClientMouseMove = new Collection<string>();
            this.ClientMouseOut = new Collection<string>();
            this.ClientMouseOver = new Collection<string>();
            this.ClientProjectionChanged = new Collection<string>();
            this.ClientResized = new Collection<string>();
            this.ClientRightClick = new Collection<string>();
            this.ClientTitlesLoaded = new Collection<string>();
            this.ClientZoomChanged = new Collection<string>();
        }

        /// <summary>
        /// Stored as given; nothing here enforces a range.
        /// </summary>
        public int Zoom
        {
            get
            {
                return this.zoom;
            }
            set
            {
                this.zoom = value;
            }
        }

        public string GuidID
        {
            get
            {
                return this.guidId;
            }
            private set
            {
                this.guidId = value;
            }
        }

        public string AppKey
        {
            get
            {
                return this.appKey;
            }
            set
            {
                this.appKey = value;
            }
        }

        public bool NoClear
        {
            get
            {
                return this.noClear;
            }
            set
            {
                this.noClear = value;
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

        public bool IsDefaultUIEnabled
        {
            get
            {
                return this.isDefaultUIEnabled;
            }
            set
            {
                this.isDefaultUIEnabled = value;
            }
        }

        public bool IsScrollWheelEnabled
        {
            get
            {
                return this.isScrollWheelEnabled;
            }
            set
            {
                this.isScrollWheelEnabled = value;
            }
        }

        public bool IsDoubleClickZoomEnabled
        {
            get
            {
                return this.isDoubleClickZoomEnabled;
            }
            set
            {
                this.isDoubleClickZoomEnabled = value;
            }
        }

        public bool IsKeyboardShortcutsEnabled
        {
            get
            {
                return this.isKeyboardShortcutsEnabled;
            }
            set
            {
                this.isKeyboardShortcutsEnabled = value;
            }
        }

        public Uri LibraryUri
        {
            get
            {
                return this.libraryUri;
            }
            set
            {
                this.libraryUri = value;
            }
        }

        public Uri DraggableCursor
        {
            get
            {
                return this.draggableCursor;
            }
            set
            {
                this.draggableCursor = value;
            }
        }

        public Uri DraggingCursor
        {
            get
            {
                return this.draggingCursor;
            }
            set
            {
                this.draggingCursor = value;
            }
        }

        public HLatLng Center
        {
            get
            {
                return this.center;
            }
            set
            {
                this.center = value;
            }
        }

        public HMapType MapType
        {
            get
            {
                return this.mapType;
            }
            set
            {
                this.mapType = value;
            }
        }

        /// <summary>
        /// Unlike the collections, this has a public setter, so a caller can swap in a differently
        /// configured HMapControls. WriteJson writes whichever instance is current at that moment.
        /// </summary>
        public HMapControls MapControls
        {
            get
            {
                return this.mapControls;
            }
            set
            {
                this.mapControls = value;
            }
        }

        public Collection<HMarker> Markers
        {
            get
            {
                return this.markers;
            }
            private set
            {
                this.markers = value;
            }
        }

        public Collection<HInfoWindow> InfoWindows
        {
            get
            {
                return this.infoWindows;
            }
            private set
            {
                this.infoWindows = value;
            }
        }

        public Collection<HPathGeometryBase> Geometries
        {
            get
            {
                return this.geometries;
            }
            private set
            {
                this.geometries = value;
            }
        }

        public Collection<string> ClientTitlesLoaded
        {
            get
            {
                return this.clientTitlesLoaded;
            }
            private set
            {
                this.clientTitlesLoaded = value;
            }
        }

        public Collection<string> ClientRightClick
        {
            get
            {
                return this.clientRightClick;
            }
            private set
            {
                this.clientRightClick = value;
            }
        }

        public Collection<string> ClientResized
        {
            get
            {
                return this.clientResized;
            }
            private set
            {
                this.clientResized = value;
            }
        }

        public Collection<string> ClientProjectionChanged
        {
            get
            {
                return this.clientProjectionChanged;
            }
            private set
            {
                this.clientProjectionChanged = value;
            }
        }

        public Collection<string> ClientMouseOver
        {
            get
            {
                return this.clientMouseOver;
            }
            private set
            {
                this.clientMouseOver = value;
            }
        }

        public Collection<string> ClientMouseOut
        {
            get
            {
                return this.clientMouseOut;
            }
            private set
            {
                this.clientMouseOut = value;
            }
        }

        public Collection<string> ClientMouseMove
        {
            get
            {
                return this.clientMouseMove;
            }
            private set
            {
                this.clientMouseMove = value;
            }
        }

        public Collection<string> ClientMapTypeChanged
        {
            get
            {
                return this.clientMapTypeChanged;
            }
            private set
            {
                this.clientMapTypeChanged = value;
            }
        }

        public Collection<string> ClientIdle
        {
            get
            {
                return this.clientIdle;
            }
            private set
            {
                this.clientIdle = value;
            }
        }

        public Collection<string> ClientDragStart
        {
            get
            {
                return this.clientDragStart;
            }
            private set
            {
                this.clientDragStart = value;
            }
        }

        public Collection<string> ClientDragEnd
        {
            get
            {
                return this.clientDragEnd;
            }
            private set
            {
                this.clientDragEnd = value;
            }
        }

        public Collection<string> ClientDrag
        {
            get
            {
                return this.clientDrag;
            }
            private set
            {
                this.clientDrag = value;
            }
        }

        public Collection<string> ClientDblClick
        {
            get
            {
                return this.clientDblClick;
            }
            private set
            {
                this.clientDblClick = value;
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

        public Collection<string> ClientCenterChanged
        {
            get
            {
                return this.clientCenterChanged;
            }
            private set
            {
                this.clientCenterChanged = value;
            }
        }

        public Collection<string> ClientBoundsChanged
        {
            get
            {
                return this.clientBoundsChanged;
            }
            private set
            {
                this.clientBoundsChanged = value;
            }
        }

        public Collection<string> ClientZoomChanged
        {
            get
            {
                return this.clientZoomChanged;
            }
            private set
            {
                this.clientZoomChanged = value;
            }
        }

        /// <summary>
        /// Appends this map as one JSON object to the caller's builder. Nothing is cleared first,
        /// so several objects or surrounding text can share one builder. Members come out in a
        /// fixed order: identifier, centre, zoom and flags, controls, map type, the wheel flag, the
        /// three item arrays, then the optional cursors and any extra members.
        /// </summary>
        public void WriteJson(StringBuilder json)
        {
            JsonWriter.BeginObject(json);
            JsonWriter.WriteString(json, StringDecoder.Decode("ZwBpAGQA"), this.GuidID);
            JsonWriter.WriteObject(json, StringDecoder.Decode("YwB0AHIA"), this.Center);
            JsonWriter.WriteValue(json, StringDecoder.Decode("egBtAA=="), this.Zoom);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZQBuAFUASQA="), this.IsDefaultUIEnabled);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZQBuAEQAYgBsAA=="), this.IsDoubleClickZoomEnabled);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZQBuAEQAcgA="), this.IsDraggable);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZQBuAEsAZQB5AA=="), this.IsKeyboardShortcutsEnabled);
            JsonWriter.WriteObject(json, StringDecoder.Decode("YwB0AHIAcwA="), this.MapControls);
            // MapType goes out through WriteString as its ToString() text, not as a numeric value.
            JsonWriter.WriteString(json, StringDecoder.Decode("bQB0AHkAcABlAA=="), this.MapType.ToString());
            JsonWriter.WriteValue(json, StringDecoder.Decode("bgBjAGwAcgA="), this.NoClear);
            JsonWriter.WriteValue(json, StringDecoder.Decode("ZQBuAFcAaABlAGUAbAA="), this.IsScrollWheelEnabled);
            // Markers, info windows and geometries are passed to WriteArray every time, even when
            // empty, unlike HMarker, which drops an empty handler list.
            JsonWriter.WriteArray<IJsonObject>(json, StringDecoder.Decode("bQBhAHIAawBlAHIAcwA="), this.Markers);
            JsonWriter.WriteArray<IJsonObject>(json, StringDecoder.Decode("aQBuAGYAbwBzAA=="), this.InfoWindows);
            JsonWriter.WriteArray<IJsonObject>(json, StringDecoder.Decode("ZwBlAG8AbQBlAHQAcgBpAGUAcwA="), this.Geometries);
            // Each cursor must be an absolute Uri when set, because AbsoluteUri throws
            // InvalidOperationException for a relative Uri.
            if (this.DraggableCursor != null)
            {
                JsonWriter.WriteString(json, StringDecoder.Decode("YwB1AHIA"), this.DraggableCursor.AbsoluteUri);
            }
            if (this.DraggingCursor != null)
            {
                JsonWriter.WriteString(json, StringDecoder.Decode("YwB1AHIAaQBuAGcA"), this.DraggingCursor.AbsoluteUri);
            }
            // The hook runs after every built-in member and before EndObject, so whatever it
            // appends lands inside this map's object. It gets the same builder and is responsible
            // for keeping its own additions valid JSON.
            if (this.WriteExtraJson != null)
            {
                this.WriteExtraJson(json);
            }
            JsonWriter.EndObject(json);
        }

        /// <summary>
        /// Optional; while null, WriteJson adds no extra members.
        /// </summary>
        public Action<StringBuilder> WriteExtraJson
        {
            get
            {
                return this.writeExtraJson;
            }
            set
            {
                this.writeExtraJson = value;
            }
        }
    }
}
