using System.Linq;
using System.Xml.Linq;
using KmlSupport;
using AlneRia.Core;
using Xunit;

namespace AlneRia.Tests
{
	// The viewer's KML reader (005), compiled into the tests: what HKmlFeatureOverlay puts into its provider and symbol level.
	public class KmlReaderTests
	{
		const string Kml = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<kml xmlns=""http://www.opengis.net/kml/2.2""><Document>
  <Style id=""pin""><IconStyle><scale>1.5</scale><heading>30</heading><Icon><href>Images/pin.png</href></Icon>
    <hotSpot x=""10"" y=""2"" xunits=""pixels"" yunits=""pixels""/></IconStyle></Style>
  <StyleMap id=""pinMap""><Pair><key>highlight</key><styleUrl>#none</styleUrl></Pair><Pair><key>normal</key><styleUrl>#pin</styleUrl></Pair></StyleMap>
  <Placemark><name>Dial</name><description>A sundial</description><styleUrl>#pinMap</styleUrl>
    <Point><coordinates>-122.08,37.42,0</coordinates></Point></Placemark>
  <Placemark><name>Path</name><Style><LineStyle><color>ff0000ff</color><width>3</width></LineStyle></Style>
    <LineString><coordinates>-122.0,37.0 -121.5,37.5 -121.0,37.2</coordinates></LineString></Placemark>
  <Placemark><name>Garden</name><Style><LineStyle><color>ff00ff00</color><width>2</width></LineStyle><PolyStyle><color>7fff0000</color></PolyStyle></Style>
    <Polygon><outerBoundaryIs><LinearRing><coordinates>0,0 1,0 1,1 0,0</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark>
</Document></kml>";

		[Fact]
		public void KmlPlacemarksBecomeFeaturesWithTheirStyles()
		{
			KmlReader reader = new KmlReader(XDocument.Parse(Kml));
			reader.Process();

			// The standard field comes first, followed by the icon's Heading and Scale, then
			// Description and Name.
			Assert.Equal(new[] { "ALNERIASTANDARDKMLFIELDNAME", "Heading", "Scale", "Description", "Name" }, reader.Names);
			HFeature[] features = reader.Features.ToArray();
			Assert.Equal(new[] { HWellKnownType.Point, HWellKnownType.LineString, HWellKnownType.Polygon }, features.Select(f => f.WellKnownType));
			Assert.Equal(new HPoint(-122.08, 37.42), features[0].Shape);
			Assert.Equal("Dial", features[0].FieldValues["Name"]);
			Assert.Equal("A sundial", features[0].FieldValues["Description"]);
			// Heading and scale from IconStyle are stored as their text, not as numbers.
			Assert.Equal("30", features[0].FieldValues["Heading"]);
			Assert.Equal("1.5", features[0].FieldValues["Scale"]);
			Assert.Equal(3, ((HLineString)features[1].Shape).Points.Count);

			// Each feature's standard field names the value-symbol item that draws it.
			HValueSymbolItem[] items = reader.Symbol.SymbolItems.ToArray();
			Assert.Equal(features.Select(f => f.FieldValues["ALNERIASTANDARDKMLFIELDNAME"]), items.Select(i => i.Value));
			// The icon gives a bitmap symbol, and the hotSpot pixels (10, 2) become its offsets.
			HBitmapPointSymbol pin = Assert.IsType<HBitmapPointSymbol>(items[0].Symbol);
			Assert.Equal("Images/pin.png", ((HUriImageSource)pin.ImageSource).UriSource.OriginalString);
			Assert.Equal(10, pin.OffsetX);
			Assert.Equal(2, pin.OffsetY);
			HLineSymbol line = Assert.IsType<HLineSymbol>(items[1].Symbol);
			// KML colours are aabbggrr, so ff0000ff is opaque red, and 7fff0000 is blue with an
			// alpha of 0x7f.
			Assert.Equal(HColors.Red, ((HSolidColorBrush)line.Pen.Brush).Color);
			Assert.Equal(3, line.Pen.Width);
			HAreaSymbol area = Assert.IsType<HAreaSymbol>(items[2].Symbol);
			Assert.Equal(HColor.FromArgb(0x7f, 0, 0, 255), ((HSolidColorBrush)area.FillBrush).Color);
		}

		[Fact]
		public void PointWithoutIconIsASimplePoint()
		{
			// With no Icon, a point gets a simple point symbol filled from the PolyStyle colour;
			// ff00ff00 is opaque lime.
			KmlReader reader = new KmlReader(XDocument.Parse(
				@"<kml><Placemark><Style><PolyStyle><color>ff00ff00</color></PolyStyle></Style><Point><coordinates>1,2</coordinates></Point></Placemark></kml>"));
			reader.Process();

			HSimplePointSymbol symbol = Assert.IsType<HSimplePointSymbol>(Assert.Single(reader.Symbol.SymbolItems).Symbol);
			Assert.Equal(HColors.Lime, ((HSolidColorBrush)symbol.FillBrush).Color);
			Assert.Equal(new HPoint(1, 2), Assert.Single(reader.Features).Shape);
		}

		[Fact]
		public void MultiGeometryGivesAFeatureForEachOfItsGeometries()
		{
			KmlReader reader = new KmlReader(XDocument.Parse(
				@"<kml><Placemark><name>Two</name><MultiGeometry><Point><coordinates>1,2</coordinates></Point>
				<LineString><coordinates>0,0 3,4</coordinates></LineString></MultiGeometry></Placemark></kml>"));
			reader.Process();

			// Each geometry of the MultiGeometry becomes its own feature with the placemark's name
			// and gets its own symbol item.
			Assert.Equal(new[] { HWellKnownType.Point, HWellKnownType.LineString }, reader.Features.Select(f => f.WellKnownType));
			Assert.All(reader.Features, f => Assert.Equal("Two", f.FieldValues["Name"]));
			Assert.Equal(2, reader.Symbol.SymbolItems.Count);
		}
	}
}
