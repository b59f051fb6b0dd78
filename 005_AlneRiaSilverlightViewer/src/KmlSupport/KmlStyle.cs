/*
 * Internal property bag for one set of style values: line width and colour, fill and outline flags
 * with a fill colour, icon scale, heading, href and hot-spot offsets, label scale and point
 * radius. Nothing in it is validated or derived. Every property is a plain auto-property.
 */
using AlneRia.Core;

namespace KmlSupport {
    internal class KmlStyle {
        /// <summary>
        /// Fill and Outline start true. The numeric properties start at zero and the string
        /// properties start at null until they are set.
        /// </summary>
        internal KmlStyle() {
            this.Fill = true;
            this.Outline = true;
        }
        internal string Id {
            get;
            set;
        }
        internal double LineWidth {
            get;
            set;
        }
        internal double IconScale {
            get;
            set;
        }
        internal double IconHeading {
            get;
            set;
        }
        internal double LabelScale {
            get;
            set;
        }
        internal double PointRadius {
            get;
            set;
        }
        internal HColor LineColor {
            get;
            set;
        }
        internal bool Fill {
            get;
            set;
        }
        internal bool Outline {
            get;
            set;
        }
        internal HColor FillColor {
            get;
            set;
        }
        internal string IconHref {
            get;
            set;
        }
        internal double HotSpotX {
            get;
            set;
        }
        internal double HotSpotY {
            get;
            set;
        }
    }
}
