using System;
using System.Collections.Generic;
using System.Globalization;
using AlneRia.Core;
using Xunit;

namespace AlneRia.Tests
{
	public class SymbolTests
	{
		/// Records each Core call with its screen coordinates.
		class RecordingRenderer : HRenderer
		{
			public readonly List<string> Calls = new List<string>();
			public readonly List<object> Styles = new List<object>();

			/// <summary>
			/// The invariant culture keeps the recorded strings the same whatever culture runs the
			/// tests.
			/// </summary>
			static string F(HScreenCoordinate point)
			{
				return string.Format(CultureInfo.InvariantCulture, "({0},{1})", point.X, point.Y);
			}

			protected override void ClearCore(HBrush fillBrush)
			{
				Calls.Add("clear");
			}

			protected override void DrawEllipseCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
			{
				Calls.Add("ellipse " + F(screenPoint) + " " + width);
				Styles.Add(fillBrush);
			}

			protected override void DrawLineCore(IEnumerable<HScreenCoordinate> screenPoints, HPen linePen, double xOffset, double yOffset)
			{
				Calls.Add("line " + string.Join(" ", System.Linq.Enumerable.Select(screenPoints, F)));
				Styles.Add(linePen);
			}

			protected override void DrawAreaCore(List<HScreenCoordinate[]> screenPoints, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
			{
				Calls.Add("area " + screenPoints.Count + " rings of " + screenPoints[0].Length);
				Styles.Add(fillBrush);
			}

			protected override void DrawRectangleCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
			{
				Calls.Add("rectangle");
			}

			protected override void DrawBitmapImageCore(HScreenCoordinate screenPoint, double width, double height, HImageSource imageSource, double xOffset, double yOffset, double opacity)
			{
				Calls.Add("bitmap " + F(screenPoint) + " " + xOffset + "," + yOffset);
			}

			protected override void DrawTextCore(HScreenCoordinate screenCoordinate, string fieldValue, HFont font, HBrush foreground, double rotation, double offsetX, double offsetY)
			{
				Calls.Add("text " + F(screenCoordinate) + " " + fieldValue);
			}
		}

		/// A renderer showing the world from (0, 100) to (100, 0) on 100 x 100 pixels, at about 1 : 378.
		static RecordingRenderer Renderer()
		{
			RecordingRenderer renderer = new RecordingRenderer();
			// 100 m on 100 pixels is 1 m a pixel, and screen y is 100 - world y, so (10, 90) draws
			// at (10, 10).
			renderer.BeginTransition(new object(), new HRectangle(0, 100, 100, 0), HGeographyUnit.Meter, 100, 100);
			return renderer;
		}

		static HFeature Feature(HShape shape, string field, string value)
		{
			HFeature feature = new HFeature(shape);
			feature.FieldValues.Add(field, value);
			return feature;
		}

		[Fact]
		public void SymbolLevelsDrawTheFeaturesThatApplyAtTheScale()
		{
			HMemoryDataProvider provider = new HMemoryDataProvider();
			provider.InternalFeatures.Add(Feature(new HPoint(10, 90), "ID", "1"));
			provider.InternalFeatures.Add(Feature(new HFeature("LINESTRING(0 50, 100 50)").Shape, "ID", "2"));
			provider.InternalFeatures.Add(Feature(new HRectangle(0, 100, 100, 0).ToPolygon(), "ID", "3"));
			HLayer layer = new HLayer(provider);
			// Levels are drawn in order, each over every feature. Levels without scales apply at
			// every scale, so the text level labels all three features, the line's and the
			// square's at their centre (50, 50).
			layer.SymbolLevels.Add(new HSymbolLevel(new HSimplePointSymbol(new HSolidColorBrush(HColors.Red), 30)));
			layer.SymbolLevels.Add(new HSymbolLevel(new HTextSymbol("ID")));
			layer.SymbolLevels.Add(new HSymbolLevel(1, 1e9, new HLineSymbol(new HPen(HColors.Green, 2))));
			// About 1 : 378 lies inside the line level's 1 to 1e9 range but below the area level's
			// 1e6, so no area is drawn.
			layer.SymbolLevels.Add(new HSymbolLevel(1e6, 1e9, new HAreaSymbol(new HSolidColorBrush(HColors.Blue))));
			RecordingRenderer renderer = Renderer();

			layer.Draw(renderer);

			Assert.Equal(new[] {
				"ellipse (10,10) 30",
				"text (10,10) 1", "text (50,50) 2", "text (50,50) 3",
				"line (0,50) (100,50)" }, renderer.Calls);
		}

		[Fact]
		public void ValueSymbolDrawsWithTheItemOfTheFeaturesValue()
		{
			HSolidColorBrush red = new HSolidColorBrush(HColors.Red), blue = new HSolidColorBrush(HColors.Blue);
			HValueSymbol symbol = new HValueSymbol("Id");
			symbol.SymbolItems.Add(new HValueSymbolItem("a", new HSimplePointSymbol(red)));
			symbol.SymbolItems.Add(new HValueSymbolItem("b", new HSimplePointSymbol(blue)));
			RecordingRenderer renderer = Renderer();

			symbol.Draw(Feature(new HPoint(1, 1), "Id", "b"), renderer);
			// A value with no item, and a feature without the field, draw nothing.
			symbol.Draw(Feature(new HPoint(1, 1), "Id", "c"), renderer);
			symbol.Draw(Feature(new HPoint(1, 1), "Other", "a"), renderer);

			Assert.Equal(new object[] { blue }, renderer.Styles);
		}

		[Fact]
		public void ClassBreakSymbolTakesTheMinimumInAndTheMaximumOut()
		{
			HSolidColorBrush small = new HSolidColorBrush(HColors.Red), large = new HSolidColorBrush(HColors.Blue);
			HClassBreakSymbol symbol = new HClassBreakSymbol(fieldName: "Value", items: new[] {
				new HClassBreakSymbolItem(min: 0, max: 100, symbol: new HSimplePointSymbol(small, 15)),
				new HClassBreakSymbolItem(min: 100, max: 200, symbol: new HSimplePointSymbol(large, 20)) });
			RecordingRenderer renderer = Renderer();

			// "0" and "99.5" fall in the first item and "100" in the second. "200", "-1" and the
			// non-number "n/a" draw nothing.
			foreach (string value in new[] { "0", "99.5", "100", "200", "-1", "n/a" })
			{
				symbol.Draw(Feature(new HPoint(1, 1), "Value", value), renderer);
			}

			Assert.Equal(new object[] { small, small, large }, renderer.Styles);
		}

		[Fact]
		public void SymbolsDrawOnlyTheirKindOfShape()
		{
			HMultipoint points = new HMultipoint();
			points.Points.Add(new HPoint(0, 0));
			points.Points.Add(new HPoint(100, 100));
			HMultipolygon areas = new HMultipolygon();
			areas.Polygons.Add((HPolygon)new HFeature("POLYGON((0 0, 10 0, 10 10, 0 0), (1 1, 2 1, 2 2, 1 1))").Shape);
			// The bitmap offsets reach DrawBitmapImageCore unchanged.
			HSymbol[] symbols = { new HBitmapPointSymbol(new HUriImageSource("pin.png"), 20, 34) { OffsetX = -10, OffsetY = -34 },
				new HLineSymbol(new HPen()), new HAreaSymbol(new HSolidColorBrush()) };
			RecordingRenderer renderer = Renderer();

			foreach (HSymbol symbol in symbols)
			{
				symbol.Draw(new HFeature(points), renderer);
				symbol.Draw(new HFeature(areas), renderer);
				symbol.Draw(new HFeature(new HRing(new[] { new HPoint(0, 0), new HPoint(0, 10), new HPoint(0, 0) })), renderer);
			}

			// Each symbol ignores shapes of other kinds. A ring is drawn as a line by the line
			// symbol and as a one-ring area by the area symbol. Each closed triangle of the
			// multipolygon has 4 points.
			Assert.Equal(new[] { "bitmap (0,100) -10,-34", "bitmap (100,0) -10,-34", "line (0,100) (0,90) (0,100)", "area 2 rings of 4", "area 1 rings of 3" }, renderer.Calls);
		}

		[Fact]
		public void SymbolLevelScalesIncludeTheirEnds()
		{
			HSymbolLevel level = new HSymbolLevel(1128.5, 591658710.9, new HLineSymbol(new HPen()));
			// Both ends count, and a value a relative 1e-9 below the minimum still applies.
			Assert.True(level.IsApplicable(1128.5 * (1 - 1e-9)));
			Assert.True(level.IsApplicable(591658710.9));
			Assert.False(level.IsApplicable(1000));
			Assert.False(level.IsApplicable(6e8));
		}

		[Fact]
		public void ProjectedProviderGivesMercatorCopies()
		{
			HMemoryDataProvider provider = new HMemoryDataProvider();
			HFeature feature = Feature(new HPoint(180, 0), "Name", "edge");
			provider.InternalFeatures.Add(feature);
			provider.Projection = new HMercatorProjection();

			// With a projection set, the provider returns a projected copy with the same Id and
			// fields, and leaves the stored feature in degrees.
			HFeature projected = Assert.Single(provider.GetAllFeatures());

			// Longitude 180 projects to the world edge, 20037508.34 m.
			Assert.Equal(20037508.34, ((HPoint)projected.Shape).X, 2);
			Assert.Equal("edge", projected.FieldValues["Name"]);
			Assert.Equal(feature.Id, projected.Id);
			Assert.Equal(new HPoint(180, 0), feature.Shape);
		}

		[Fact]
		public void LicenceIsATrialUntilAKeyIsSet()
		{
			// The licence key is static and shared by every test, so it is put back to null even
			// when the assertion fails.
			Assert.Equal(HLicenseStatus.TrailNormal, HLicenseManager.GetLicenseType());
			HLicenseManager.LicenseKey = "some key";
			try
			{
				Assert.Equal(HLicenseStatus.None, HLicenseManager.GetLicenseType());
			}
			finally
			{
				HLicenseManager.LicenseKey = null;
			}
		}
	}
}
