/*
 * Turns a KML XDocument into HFeature objects plus one HValueSymbol that holds the drawing symbol
 * for every feature. Process clears earlier results, reads the document's default namespace, and
 * then walks the placemark elements. For each placemark it builds a KmlStyle from a local "#id"
 * styleUrl, an inline Style, or an external http(s) document, and passes the first geometry
 * element to the matching Add method. Every Add method gives the feature an id string equal to the
 * new feature count, stores a symbol item under that id, and writes the five fields listed in
 * Names. Placemarks styled from an external document are added later, from the download callback,
 * after Process has returned.
 */
namespace KmlSupport {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Xml.Linq;
    using AlneRia.Core;

    /// <summary>
    /// 提供一些将 Kml 转换成 HFeature 的处理。
    /// </summary>
    internal class KmlReader {
        /// <summary>
        /// Each feature stores its symbol item's key under this field, and the value symbol is
        /// built with the same field name.
        /// </summary>
        private const string StandardFieldName = "ALNERIASTANDARDKMLFIELDNAME";
        /// <summary>
        /// Stays null until ReadNamespace runs. Every element lookup prepends it, so ReadNamespace
        /// must run before any parsing.
        /// </summary>
        private XNamespace kmlNamespace;
        private XDocument kmlDocument;
        private Collection<HFeature> features;
        private HValueSymbol valueSymbol;
        private Collection<string> fieldNames;

        /// <summary>
        /// The field names are added in the same order in which every Add method writes them into a
        /// feature, starting with the id field.
        /// </summary>
        internal KmlReader(XDocument kmlDocument) {
            this.kmlDocument = kmlDocument;
            this.features = new Collection<HFeature>();
            this.valueSymbol = new HValueSymbol(StandardFieldName);
            this.fieldNames = new Collection<string>();
            this.fieldNames.Add(StandardFieldName);
            this.fieldNames.Add("Heading");
            this.fieldNames.Add("Scale");
            this.fieldNames.Add("Description");
            this.fieldNames.Add("Name");
        }

        public Collection<HFeature> Features {
            get {
                return this.features;
            }
        }

        /// <summary>
        /// A single value symbol for the whole document, holding one item per feature, keyed by
        /// that feature's id string.
        /// </summary>
        public HValueSymbol Symbol {
            get {
                return this.valueSymbol;
            }
        }

        /// <summary>
        /// Lists the fields that every produced feature carries, so a caller can build matching
        /// columns or lookups.
        /// </summary>
        public Collection<string> Names {
            get {
                return this.fieldNames;
            }
        }

        /// <summary>
        /// Clearing both collections first makes ids restart at "1", so repeated calls do not mix
        /// results from different runs.
        /// </summary>
        internal void Process() {
            this.features.Clear();
            this.valueSymbol.SymbolItems.Clear();

            this.ReadNamespace();

            IEnumerable<XElement> schemaElements = this.kmlDocument.Descendants(this.kmlNamespace + "Schema");
            if (schemaElements != null) {
                XAttribute idAttribute;
                IEnumerable<XElement> placemarkElements;
                foreach (XElement element in schemaElements) {
                    idAttribute = element.Attribute("name");
                    if (idAttribute != null) {
                        // A Schema whose name attribute is "Road" makes every Road element in the
                        // document be parsed as a placemark, using the same child lookups as
                        // Placemark.
                        placemarkElements = this.kmlDocument.Descendants(this.kmlNamespace + idAttribute.Value);
                        ParsePlacemarks(this.kmlDocument, placemarkElements);
                    }
                }
            }
            // Descendants finds Placemark elements at any depth, including those nested in Folder
            // or Document elements.
            IEnumerable<XElement> folderPlacemarkElements = this.kmlDocument.Descendants(this.kmlNamespace + "Placemark");
            ParsePlacemarks(this.kmlDocument, folderPlacemarkElements);
        }

        /// <summary>
        /// Description and name fall back to "" when missing. A styleUrl is applied before an
        /// inline Style, so values set by the inline Style override the shared ones. Values set by
        /// neither keep the KmlStyle defaults.
        /// </summary>
        private void ParsePlacemarks(XDocument kmlDocument, IEnumerable<XElement> placemarkElements) {
            KmlStyle style;
            foreach (XElement element in placemarkElements) {
                style = new KmlStyle();

                XElement descriptionElement = element.Element(this.kmlNamespace + "description");
                string description = descriptionElement == null ? "" : descriptionElement.Value;

                XElement nameElement = element.Element(this.kmlNamespace + "name");
                string name = nameElement == null ? "" : nameElement.Value;

                XElement styleUrlElement = element.Element(this.kmlNamespace + "styleUrl");
                if (styleUrlElement != null) {
                    string styleUrl = styleUrlElement.Value;
                    if (!String.IsNullOrEmpty(styleUrl)) {
                        // "#s1" has '#' at index 0 and resolves in this document. An absolute http
                        // or https URL with one '#' is downloaded. Any other form, such as a
                        // relative file name, falls through with the current style.
                        int firstSharpIndex = styleUrl.IndexOf('#');
                        if (firstSharpIndex == 0) {
                            this.ApplyStyleById(kmlDocument, styleUrl, style);
                        } else if (this.TryLoadExternalStyle(styleUrl, description, name, element)) {
                            //如果此styleUrl不是嵌入的，即为新的Kml文件，则异步打开新文件，并设置回调函数
                            continue;   //如果需要开启异步加载子文件，则continue，下边不执行
                        }
                    }
                }
                // The variable is reused here for the inline Style element, not for another
                // styleUrl.
                styleUrlElement = element.Element(this.kmlNamespace + "Style");
                if (styleUrlElement != null) {
                    this.ApplyStyleElement(styleUrlElement, style);
                }
                this.AddGeometry(description, name, style, element);
            }
        }

        private bool TryLoadExternalStyle(string styleUrl, string description, string name, XElement element) {
            if (styleUrl.StartsWith("http://") || styleUrl.StartsWith("https://")) {
                string[] urls = styleUrl.Split(new char[] { '#' });
                if (urls.Length == 2) {
                    var pendingPlacemark = new KmlPendingPlacemark('#' + urls[1], description, name, element);
                    WebClient webClient = new WebClient();
                    webClient.OpenReadCompleted += this.OnExternalStyleDocumentOpened;
                    webClient.OpenReadAsync(new Uri(urls[0]), pendingPlacemark);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// If the download fails, the placemark is still added with a default style. The inline
        /// Style element is never applied on this path. The id is taken from the feature count when
        /// the callback runs, so ids follow the order in which downloads finish.
        /// </summary>
        private void OnExternalStyleDocumentOpened(object sender, OpenReadCompletedEventArgs e) {
            KmlPendingPlacemark pendingPlacemark = (KmlPendingPlacemark)e.UserState;
            KmlStyle style = new KmlStyle();
            if (e.Error == null) {
                using (System.IO.Stream stream = e.Result) {
                    XDocument doc = XDocument.Load(stream);
                    // The main document's namespace is used to look up the Style element in the
                    // downloaded document.
                    this.ApplyStyleById(doc, pendingPlacemark.StyleId, style);
                }
            }
            this.AddGeometry(pendingPlacemark.Description, pendingPlacemark.Name, style, pendingPlacemark.Element);
        }

        /// <summary>
        /// Only the first geometry child found by FindGeometryElement is used. Kinds other than the
        /// five listed are ignored and add nothing.
        /// </summary>
        private void AddGeometry(
            string description, string name, KmlStyle style, XElement element) {
            XElement geometry = this.FindGeometryElement(element);
            if (geometry != null && geometry.Name != null) {
                switch (geometry.Name.LocalName) {
                    case "Point":
                        this.AddPoint(
                            style, geometry,
                            description, name);
                        break;
                    case "LineString":
                        this.AddLineString(
                            style, geometry,
                            description, name);
                        break;
                    case "LinearRing":
                        this.AddLinearRing(
                            style, geometry,
                            description, name);
                        break;
                    case "Polygon":
                        this.AddPolygon(
                            style, geometry,
                            description, name);
                        break;
                    case "MultiGeometry":
                        foreach (XElement child in geometry.Elements()) {
                            // Each MultiGeometry child is wrapped in a new MultiGeometry element
                            // so that FindGeometryElement finds the child as a direct child. Every
                            // part becomes a separate feature with its own id, sharing the same
                            // name, description and style. A nested MultiGeometry recurses again.
                            this.AddGeometry(
                                description, name, style,
                                new XElement(geometry.Name, child));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Checks direct children in this fixed order, so a placemark holding both Point and
        /// Polygon gives the Point. Returns null when none is present.
        /// </summary>
        private XElement FindGeometryElement(XElement element) {
            XElement e;
            string[] NamesOfOrderedGeometries = new string[5] {
                    "Point", "LineString", "LinearRing", "Polygon", "MultiGeometry"
                };
            foreach (string item in NamesOfOrderedGeometries) {
                e = element.Element(this.kmlNamespace + item);
                if (e != null) {
                    return e;
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless the id starts with '#'. The first Style with a matching id attribute
        /// wins. Only when none matches is a StyleMap with that id used, by resolving its "normal"
        /// style URL through this same method.
        /// </summary>
        private void ApplyStyleById(XDocument document, string styleId, KmlStyle hstyle) {
            if (!String.IsNullOrEmpty(styleId) && styleId.Substring(0, 1) == "#") {
                styleId = styleId.Substring(1);
                IEnumerable<XElement> styleElements = document.Descendants(this.kmlNamespace + "Style").Where(e => (string)e.Attribute("id") == styleId);
                if (styleElements != null && styleElements.Count() > 0) {
                    this.ApplyStyleElement(styleElements.First(), hstyle);
                } else {
                    IEnumerable<XElement> styleMapElements = document.Descendants(this.kmlNamespace + "StyleMap").Where(e => (string)e.Attribute("id") == styleId);
                    if (styleMapElements != null && styleMapElements.Count() > 0) {
                        string newStyleId = this.GetNormalStyleUrl(styleMapElements.First());
                        if (!string.IsNullOrEmpty(newStyleId)) {
                            this.ApplyStyleById(document, newStyleId, hstyle);
                        }
                    }
                }
            }
        }

        //Key为#开头，在key为normal的StyleUrl下才有意义
        private string GetNormalStyleUrl(XElement styleMapElement) {
            // Returns the styleUrl of the first Pair whose key is exactly "normal" and that has a
            // styleUrl. Other keys, such as "highlight", are skipped. Returns null when no such
            // pair exists.
            var pairElements = styleMapElement.Descendants(this.kmlNamespace + "Pair").Select(e => e);
            foreach (var pair in pairElements) {
                var keyElement = pair.Element(this.kmlNamespace + "key");
                if (keyElement != null && keyElement.Value == "normal") {
                    var styleUrlElement = pair.Element(this.kmlNamespace + "styleUrl");
                    if (styleUrlElement != null) {
                        return styleUrlElement.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sets only the properties present in the element and leaves the rest unchanged. Applying
        /// one style after another therefore layers them. A width that does not parse is ignored.
        /// </summary>
        private void ApplyStyleElement(XElement styleElement, KmlStyle hstyle) {
            ApplyIconStyle(styleElement, hstyle);

            XElement lineStyle = styleElement.Element(this.kmlNamespace + "LineStyle");
            if (lineStyle != null) {
                XElement lineColor = lineStyle.Element(this.kmlNamespace + "color");
                if (lineColor != null) {
                    hstyle.LineColor = this.ParseKmlColor(lineColor.Value);
                }
                XElement lineWidth = lineStyle.Element(this.kmlNamespace + "width");
                double width;
                if (lineWidth != null && Double.TryParse(lineWidth.Value, out width)) {
                    hstyle.LineWidth = width;
                }
            }
            XElement polygonStyle = styleElement.Element(this.kmlNamespace + "PolyStyle");
            if (polygonStyle != null) {
                XElement polygonColor = polygonStyle.Element(this.kmlNamespace + "color");
                if (polygonColor != null) {
                    hstyle.FillColor = this.ParseKmlColor(polygonColor.Value);
                }
                XElement fill = polygonStyle.Element(this.kmlNamespace + "fill");
                if (fill != null) {
                    hstyle.Fill = this.ParseKmlBoolean(fill.Value);
                }
                XElement outline = polygonStyle.Element(this.kmlNamespace + "outline");
                if (outline != null) {
                    hstyle.Outline = this.ParseKmlBoolean(outline.Value);
                }
            }
        }

        /// <summary>
        /// After trimming, "1" and "0" are handled directly. Anything else goes to Boolean.Parse,
        /// which accepts "true" or "false" in any case and throws FormatException for text such as
        /// "yes".
        /// </summary>
        private bool ParseKmlBoolean(string value) {
            string trimmed = value.Trim();
            if (trimmed == "1") {
                return true;
            }
            if (trimmed == "0") {
                return false;
            }
            return Boolean.Parse(trimmed);
        }

        /// <summary>
        /// Reads the icon href, the hotspot, the heading and the scale. Values that are missing or
        /// do not parse leave the matching KmlStyle property untouched.
        /// </summary>
        private void ApplyIconStyle(XElement styleElement, KmlStyle hstyle) {
            XElement iconStyle = styleElement.Element(this.kmlNamespace + "IconStyle");
            if (iconStyle != null) {
                XElement icon = iconStyle.Element(this.kmlNamespace + "Icon");
                if (icon != null) {
                    XElement href = icon.Element(this.kmlNamespace + "href");
                    if (href != null) {
                        hstyle.IconHref = href.Value;
                    }
                }
                XElement hotSpot = iconStyle.Element(this.kmlNamespace + "hotSpot");
                if (hotSpot != null) {
                    XAttribute xunitsAttribute = hotSpot.Attribute("xunits");
                    // Hotspot x and y are used only when their units are "pixels". Fraction and
                    // insetPixels units are ignored.
                    if (xunitsAttribute != null && xunitsAttribute.Value == "pixels") {
                        XAttribute xAttribute = hotSpot.Attribute("x");
                        if (xAttribute != null) {
                            double x;
                            if (Double.TryParse(xAttribute.Value, out x)) {
                                hstyle.HotSpotX = x;
                            }
                        }
                    }

                    XAttribute yunitsAttribute = hotSpot.Attribute("yunits");
                    if (yunitsAttribute != null && yunitsAttribute.Value == "pixels") {
                        XAttribute yAttribute = hotSpot.Attribute("y");
                        if (yAttribute != null) {
                            double y;
                            if (Double.TryParse(yAttribute.Value, out y)) {
                                hstyle.HotSpotY = y;
                            }
                        }
                    }
                }
                XElement headingElement = iconStyle.Element(this.kmlNamespace + "heading");
                double heading;
                if (headingElement != null && Double.TryParse(headingElement.Value, out heading)) {
                    hstyle.IconHeading = heading;
                }
                XElement scaleElement = iconStyle.Element(this.kmlNamespace + "scale");
                double scale;
                if (scaleElement != null && Double.TryParse(scaleElement.Value, out scale)) {
                    hstyle.IconScale = scale;
                }
            }
        }

        /// <summary>
        /// A default declaration has LocalName "xmlns", while a prefixed one has the prefix as its
        /// LocalName. Only the default namespace is therefore picked up, and the first one found is
        /// used.
        /// </summary>
        internal void ReadNamespace() {
            if (this.kmlDocument.Root.HasAttributes) {
                IEnumerable<XAttribute> attributes = this.kmlDocument.Root.Attributes();
                foreach (XAttribute att in attributes) {
                    if (att.IsNamespaceDeclaration && att.Name.LocalName == "xmlns") {
                        this.kmlNamespace = att.Value;
                        break;
                    }
                }
            }
            if (this.kmlNamespace == null) {
                // Without a default namespace, the empty namespace makes lookups match unqualified
                // element names.
                this.kmlNamespace = "";
            }
        }

        /// <summary>
        /// KML colours are aabbggrr hex. For example, "ff0000ff" gives a=255, b=0, g=0 and r=255,
        /// which is opaque red. Fewer than eight characters throw ArgumentOutOfRangeException, and
        /// non-hex digits throw FormatException.
        /// </summary>
        private HColor ParseKmlColor(string colorStr) {
            colorStr = colorStr.Trim();
            byte a = Convert.ToByte(colorStr.Substring(0, 2), 16);
            byte b = Convert.ToByte(colorStr.Substring(2, 2), 16);
            byte g = Convert.ToByte(colorStr.Substring(4, 2), 16);
            byte r = Convert.ToByte(colorStr.Substring(6, 2), 16);
            return HColor.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Only the first outerBoundaryIs and the first innerBoundaryIs are read, and each yields
        /// at most one ring. A boundary with no points is left off the polygon.
        /// </summary>
        private void AddPolygon(KmlStyle hstyle, XElement geometryElement, string description, string name) {
            HPolygon polygon = new HPolygon();
            XElement outerElement = geometryElement.Element(this.kmlNamespace + "outerBoundaryIs");
            if (outerElement != null) {
                HRing outerRing = this.ParseRing(outerElement);
                if (outerRing != null && outerRing.Points.Count > 0) {
                    polygon.OuterRing = outerRing;
                }
            }
            XElement innerElement = geometryElement.Element(this.kmlNamespace + "innerBoundaryIs");
            if (innerElement != null) {
                HRing innerRing = this.ParseRing(innerElement);
                if (innerRing != null && innerRing.Points.Count > 0) {
                    polygon.InnerRings.Add(innerRing);
                }
            }

            // With Fill false the brush stays an empty HSolidColorBrush. With Outline false the
            // pen keeps its default brush and width.
            HBrush brush = new HSolidColorBrush();
            HPen pen = new HPen();
            if (hstyle.Fill) {
                brush = new HSolidColorBrush(hstyle.FillColor);
            }
            if (hstyle.Outline) {
                pen.Brush = new HSolidColorBrush(hstyle.LineColor);
                pen.Width = hstyle.LineWidth;
            }

            // The feature and its symbol item are added only when the outer ring has points, so a
            // polygon without an outer boundary produces nothing.
            if (polygon.OuterRing.Points.Count > 0) {
                // The id is the new feature count. With three features already added, it is "4".
                // The symbol item and the feature share it, and it is unique within one Process
                // run because features are only appended.
                string idString = (this.features.Count + 1).ToString(CultureInfo.InvariantCulture);
                this.valueSymbol.SymbolItems.Add(new HValueSymbolItem(idString, new HAreaSymbol(brush, pen)));
                HFeature feature = new HFeature(polygon);
                feature.FieldValues.Add(StandardFieldName, idString);
                feature.FieldValues.Add("Heading", hstyle.IconHeading.ToString(CultureInfo.InvariantCulture));
                feature.FieldValues.Add("Scale", hstyle.IconScale.ToString(CultureInfo.InvariantCulture));
                feature.FieldValues.Add("Description", description);
                feature.FieldValues.Add("Name", name);
                this.features.Add(feature);
            }
        }

        /// <summary>
        /// Unlike AddPolygon, this method applies the line colour and width whenever they are set,
        /// regardless of Outline. Fill still decides whether the area brush gets the fill colour.
        /// </summary>
        private void AddLinearRing(KmlStyle hstyle, XElement geometryElement, string description, string name) {
            XElement coordinatesElment = geometryElement.Element(this.kmlNamespace + "coordinates");
            if (coordinatesElment != null) {
                Collection<HPoint> points = this.ParseCoordinates(coordinatesElment);
                if (points != null && points.Count > 0) {
                    HRing ring = new HRing(points);
                    HPen pen = new HPen();
                    HBrush brush = new HSolidColorBrush();
                    if (hstyle.LineColor != null) {
                        pen.Brush = new HSolidColorBrush(hstyle.LineColor);
                    }
                    // A zero width leaves the pen's default width in place.
                    if (hstyle.LineWidth != 0) {
                        pen.Width = hstyle.LineWidth;
                    }
                    if (hstyle.Fill) {
                        brush = new HSolidColorBrush(hstyle.FillColor);
                    }

                    string idString = (this.features.Count + 1).ToString(CultureInfo.InvariantCulture);
                    this.valueSymbol.SymbolItems.Add(new HValueSymbolItem(idString, new HAreaSymbol(brush, pen)));
                    HFeature feature = new HFeature(ring);
                    feature.FieldValues.Add(StandardFieldName, idString);
                    feature.FieldValues.Add("Heading", hstyle.IconHeading.ToString(CultureInfo.InvariantCulture));
                    feature.FieldValues.Add("Scale", hstyle.IconScale.ToString(CultureInfo.InvariantCulture));
                    feature.FieldValues.Add("Description", description);
                    feature.FieldValues.Add("Name", name);
                    this.features.Add(feature);
                }
            }
        }

        /// <summary>
        /// Draws with a line symbol that has a pen only, so Fill, FillColor and Outline have no
        /// effect on line strings.
        /// </summary>
        private void AddLineString(KmlStyle hstyle, XElement geometryElement, string description, string name) {
            XElement coordinatesElment = geometryElement.Element(this.kmlNamespace + "coordinates");
            if (coordinatesElment != null) {
                Collection<HPoint> points = this.ParseCoordinates(coordinatesElment);
                if (points != null && points.Count > 0) {
                    HLineString lineString = new HLineString(points);
                    HPen pen = new HPen();
                    if (hstyle.LineColor != null) {
                        pen.Brush = new HSolidColorBrush(hstyle.LineColor);
                    }
                    if (hstyle.LineWidth != 0) {
                        pen.Width = hstyle.LineWidth;
                    }

                    string idString = (this.features.Count + 1).ToString(CultureInfo.InvariantCulture);
                    this.valueSymbol.SymbolItems.Add(new HValueSymbolItem(idString, new HLineSymbol(pen)));
                    HFeature feature = new HFeature(lineString);
                    feature.FieldValues.Add(StandardFieldName, idString);
                    feature.FieldValues.Add("Heading", hstyle.IconHeading.ToString(CultureInfo.InvariantCulture));
                    feature.FieldValues.Add("Scale", hstyle.IconScale.ToString(CultureInfo.InvariantCulture));
                    feature.FieldValues.Add("Description", description);
                    feature.FieldValues.Add("Name", name);
                    this.features.Add(feature);
                }
            }
        }

        /// <summary>
        /// The whole coordinates text goes to ParsePoint, so only the first coordinate tuple
        /// counts.
        /// </summary>
        private void AddPoint(KmlStyle hstyle, XElement geometryElement, string description, string name) {
            XElement coordinatesElment = geometryElement.Element(this.kmlNamespace + "coordinates");
            if (coordinatesElment != null) {
                HPoint point = this.ParsePoint(coordinatesElment.Value);
                if (point != null) {
                    HPointSymbol symbol;
                    if (!String.IsNullOrEmpty(hstyle.IconHref)) {
                        // A relative href stays a relative Uri. Zero hotspot values are skipped,
                        // which keeps the symbol's own offsets.
                        symbol = new HBitmapPointSymbol(new HUriImageSource(new Uri(hstyle.IconHref, UriKind.RelativeOrAbsolute)));
                        if (hstyle.HotSpotX != 0) {
                            symbol.OffsetX = hstyle.HotSpotX;
                        }
                        if (hstyle.HotSpotY != 0) {
                            symbol.OffsetY = hstyle.HotSpotY;
                        }
                    } else {
                        // Without an icon, Fill decides the fill brush and Outline adds a fixed
                        // semi-transparent black border, 1 wide. Line colour and width are not
                        // used.
                        symbol = new HSimplePointSymbol();
                        if (hstyle.Fill) {
                            ((HSimplePointSymbol)symbol).FillBrush = new HSolidColorBrush(hstyle.FillColor);
                        }
                        if (hstyle.Outline) {
                            ((HSimplePointSymbol)symbol).OuterLine = new HPen(HColor.FromArgb(100, HColors.Black), 1);
                        }
                    }

                    HFeature feature = new HFeature(point);
                    string idString = (this.features.Count + 1).ToString(CultureInfo.InvariantCulture);
                    this.valueSymbol.SymbolItems.Add(new HValueSymbolItem(idString, symbol));
                    feature.FieldValues.Add(StandardFieldName, idString);
                    feature.FieldValues.Add("Heading", hstyle.IconHeading.ToString(CultureInfo.InvariantCulture));
                    feature.FieldValues.Add("Scale", hstyle.IconScale.ToString(CultureInfo.InvariantCulture));
                    feature.FieldValues.Add("Description", description);
                    feature.FieldValues.Add("Name", name);
                    this.features.Add(feature);
                }
            }
        }

        /// <summary>
        /// Reads the first LinearRing's coordinates. Returns null when the ring or its coordinates
        /// element is missing. It may return a ring with no points, so callers check both cases.
        /// </summary>
        private HRing ParseRing(XElement ringElement) {
            XElement linearRingElement = ringElement.Element(this.kmlNamespace + "LinearRing");
            if (linearRingElement != null) {
                XElement coordinatesElement = linearRingElement.Element(this.kmlNamespace + "coordinates");
                if (coordinatesElement != null) {
                    Collection<HPoint> points = this.ParseCoordinates(coordinatesElement);
                    return new HRing(points);
                }
            }
            return null;
        }

        /// <summary>
        /// Tuples are separated by whitespace, and tuples that do not parse are dropped. For
        /// example, "1,2,0 3,4 x" gives the points (1,2) and (3,4). Altitude is discarded.
        /// </summary>
        private Collection<HPoint> ParseCoordinates(XElement element) {
            Collection<HPoint> points = new Collection<HPoint>();
            string coordinatesValue = element.Value.Trim();
            string[] coordintes = coordinatesValue.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            HPoint point;
            foreach (string coordinate in coordintes) {
                point = this.ParsePoint(coordinate);
                if (point != null) {
                    points.Add(point);
                }
            }
            return points;
        }

        /// <summary>
        /// Uses the first two comma-separated values, in KML's longitude,latitude order, parsed
        /// with the invariant culture. Empty entries are removed, so "1,,2" gives (1,2). Returns
        /// null for empty input, fewer than two values, or a value that does not parse.
        /// </summary>
        private HPoint ParsePoint(string s) {
            HPoint p = null;
            if (!String.IsNullOrEmpty(s)) {
                string[] kcoords = s.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                double x, y;
                if ((kcoords.Length >= 2)
                    && Double.TryParse(kcoords[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && Double.TryParse(kcoords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
                    p = new HPoint(x, y);
                }
            }
            return p;
        }
    }
}
