namespace KmlSupport {
    using System.Xml.Linq;

    /// <summary>
    /// The placemark that waits for its style from another KML file: the style id, its description, name and element.
    /// </summary>
    internal class KmlPendingPlacemark {
        /// <summary>
        /// Keeps what ParsePlacemarks had read so the geometry can be added when the external
        /// document arrives. StyleId keeps its leading '#', which ApplyStyleById requires.
        /// </summary>
        internal KmlPendingPlacemark(string styleId, string description, string name, XElement element) {
            this.StyleId = styleId;
            this.Description = description;
            this.Name = name;
            this.Element = element;
        }

        internal string StyleId {
            get;
            private set;
        }

        internal string Description {
            get;
            private set;
        }

        internal string Name {
            get;
            private set;
        }

        internal XElement Element {
            get;
            private set;
        }
    }
}
