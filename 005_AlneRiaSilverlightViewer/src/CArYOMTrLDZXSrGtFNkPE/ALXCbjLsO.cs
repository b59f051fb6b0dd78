namespace CArYOMTrLDZXSrGtFNkPE {
    using System.Xml.Linq;

    /// <summary>
    /// The placemark that waits for its style from another KML file: the style id, its description, name and element.
    /// </summary>
    internal class ALXCbjLsO {
        internal ALXCbjLsO(string styleId, string description, string name, XElement element) {
            this.qq = styleId;
            this.ADJEQHlujnlKuXJCqNJl7dhnEvljuDeNDv6W = description;
            this.AFVo7pxvL47skx4uLj1EdNh5bl = name;
            this.AHFAmZDR = element;
        }

        internal string qq {
            get;
            private set;
        }

        internal string ADJEQHlujnlKuXJCqNJl7dhnEvljuDeNDv6W {
            get;
            private set;
        }

        internal string AFVo7pxvL47skx4uLj1EdNh5bl {
            get;
            private set;
        }

        internal XElement AHFAmZDR {
            get;
            private set;
        }
    }
}
