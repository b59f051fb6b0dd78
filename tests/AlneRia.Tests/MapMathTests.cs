using System;
using System.Collections.ObjectModel;
using AlneRia.Core;
using AlneRia.SilverlightViewer;
using Xunit;

namespace AlneRia.Tests
{
	public class MapMathTests
	{
		static readonly HMercatorProjection Mercator = new HMercatorProjection();

		[Fact]
		public void ViewExtentFromCentreAndScaleGivesTheScaleBack()
		{
			// 577791.71 * 0.0254 / 96 = 152.874 m a pixel, which means 96 pixels an inch. 800
			// pixels then span about 122299 m.
			HRectangle extent = HCalculator.GetBoundingBox(new HPoint(1000, 2000), 577791.71, HGeographyUnit.Meter, 800, 600);
			double resolution = HCalculator.ConvertToResolution(577791.71, HGeographyUnit.Meter);
			Assert.Equal(152.874, resolution, 3);
			Assert.Equal(800 * resolution, extent.Width, 6);
			Assert.Equal(new HPoint(1000, 2000), extent.Centroid);
			Assert.True(extent.Top > extent.Bottom);
			Assert.Equal(577791.71, HCalculator.GetScale(extent, HGeographyUnit.Meter, 800, 600), 6);
		}

		[Fact]
		public void ScalesSnapToTheNearestZoomLevel()
		{
			Collection<double> scales = HMapScaleSet.GetVirtualEarthMapScaleList();
			// 600000 still snaps to level 10; scales beyond either end clamp to the first or the
			// last level.
			Assert.Equal(10, HCalculator.GetSnapedZoomLevel(577791.71, scales));
			Assert.Equal(10, HCalculator.GetSnapedZoomLevel(600000, scales));
			Assert.Equal(0, HCalculator.GetSnapedZoomLevel(1e12, scales));
			Assert.Equal(scales.Count - 1, HCalculator.GetSnapedZoomLevel(1, scales));
			// A 256-pixel tile of level 10 (what the tile overlays measure) snaps back to level 10.
			HRectangle tile = new HRectangle(0, 39135.76, 39135.76, 0);
			Assert.Equal(10, HCalculator.GetSnapedZoomLevel(HCalculator.GetScale(tile, HGeographyUnit.Meter, 256, 256), scales));
			// The first scale of the world's list is the 256-pixel world in metres and in degrees.
			Assert.Equal(591658710.9, HCalculator.ConvertToScale(HCalculator.GetMaxExtent(HGeographyUnit.Meter).Width / 256, HGeographyUnit.Meter), 0);
			Assert.Equal(590591790, HCalculator.ConvertToScale(360.0 / 256, HGeographyUnit.DecimalDegree), 3);
		}

		[Fact]
		public void WorldAndScreenCoordinatesRoundTrip()
		{
			HRectangle extent = new HRectangle(-100, 50, 100, -50);
			HPoint screen = HCalculator.GetScreenCoordinate(extent, 50, 25, 400, 200);
			// The extent is 200 by 100 on 400 by 200 pixels: x = 50 maps to (150 / 200) * 400 =
			// 300, and y = 25 maps to (25 / 100) * 200 = 50, with screen y pointing down.
			Assert.Equal(new HPoint(300, 50), screen);
			Assert.Equal(new HPoint(50, 25), HCalculator.GetWorldCoordinate(extent, screen.X, screen.Y, 400, 200));
		}

		[Fact]
		public void TileCellsAreTheOpenStreetMapTiles()
		{
			// The Eiffel Tower lies in the OpenStreetMap tile 10/518/352.
			HPoint tower = Mercator.ForwardProjection(new HPoint(2.2945, 48.8584));
			double resolution = HCalculator.ConvertToResolution(HMapScaleSet.GetVirtualEarthMapScaleList()[10], HGeographyUnit.Meter);
			HRectangle extent = new HRectangle(tower.X - 1, tower.Y + 1, tower.X + 1, tower.Y - 1);
			Collection<HCell> cells = HCalculator.GetCells(resolution, extent, HGeographyUnit.Meter, 256, 256);
			HCell cell = Assert.Single(cells);
			Assert.Equal(518, cell.Column);
			Assert.Equal(352, cell.Row);
			Assert.True(cell.BoundingBox.Contains(tower));

			// The world's far corner at the deepest level of the rounded list is still its last tile.
			double deepest = HCalculator.ConvertToResolution(HMapScaleSet.GetVirtualEarthMapScaleList()[19], HGeographyUnit.Meter);
			// A box just inside the world's corner must give column and row 2^19 - 1 = 524287 and
			// not run past the last tile.
			HRectangle corner = new HRectangle(20037508.3, -20037508.3, 20037508.34, -20037508.34);
			HCell last = Assert.Single(HCalculator.GetCells(deepest, corner, HGeographyUnit.Meter, 256, 256));
			Assert.Equal((1 << 19) - 1, last.Column);
			Assert.Equal((1 << 19) - 1, last.Row);
		}

		[Fact]
		public void CellsStopAtTheWorldsEdges()
		{
			double level1 = HCalculator.ConvertToResolution(HMapScaleSet.GetVirtualEarthMapScaleList()[1], HGeographyUnit.Meter);
			HRectangle wider = new HRectangle(-3e7, 3e7, 3e7, -3e7);
			Collection<HCell> cells = HCalculator.GetCells(level1, wider, HGeographyUnit.Meter, 256, 256);
			// A box wider than the world gives only the 4 tiles of level 1, ordered by row and
			// then by column.
			Assert.Equal(new[] { "0,0", "0,1", "1,0", "1,1" }, System.Linq.Enumerable.Select(cells, c => c.Row + "," + c.Column));
			// A rectangle made only of infinities gives no cells.
			HRectangle unset = new HRectangle(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
			Assert.Empty(HCalculator.GetCells(level1, unset, HGeographyUnit.Meter, 256, 256));
		}

		[Fact]
		public void MercatorProjectionAgreesWithKnownValues()
		{
			Assert.Equal(new HPoint(0, 0), Mercator.ForwardProjection(new HPoint(0, 0)));
			// Latitude 85.0511287798 is where Mercator y equals x at the world edge. Y is checked
			// only to 1 decimal.
			HPoint corner = Mercator.ForwardProjection(new HPoint(180, 85.0511287798));
			Assert.Equal(20037508.3427892, corner.X, 4);
			Assert.Equal(20037508.3427892, corner.Y, 1);
			HPoint tower = Mercator.ForwardProjection(new HPoint(2.2945, 48.8584));
			Assert.Equal(255422.57, tower.X, 2);
			Assert.Equal(6250868.90, tower.Y, 2);
			HPoint back = Mercator.InverseProjection(tower);
			Assert.Equal(2.2945, back.X, 9);
			Assert.Equal(48.8584, back.Y, 9);
			// The two InverseProjection overloads agree.
			Assert.Equal(back, Mercator.InverseProjection(tower.X, tower.Y));
		}

		[Fact]
		public void UnknownUnitsAreRefused()
		{
			Assert.Throws<NotSupportedException>(() => HCalculator.ConvertToScale(1, HGeographyUnit.Unknown));
			Assert.Throws<NotSupportedException>(() => HCalculator.GetMaxExtent(HGeographyUnit.Unknown));
			Assert.Equal(new double[] { -180, 90, 180, -90 }, new[] {
				HCalculator.GetMaxExtent(HGeographyUnit.DecimalDegree).Left, HCalculator.GetMaxExtent(HGeographyUnit.DecimalDegree).Top,
				HCalculator.GetMaxExtent(HGeographyUnit.DecimalDegree).Right, HCalculator.GetMaxExtent(HGeographyUnit.DecimalDegree).Bottom });
		}
	}
}
