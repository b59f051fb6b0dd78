using System;
using System.Collections.ObjectModel;
using System.Globalization;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

// The map maths as the viewer uses them: projection, view extent, zoom snapping and tile cells.
class Program
{
	static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		HMercatorProjection mercator = new HMercatorProjection();
		HPoint origin = mercator.ForwardProjection(new HPoint(0, 0));
		Console.WriteLine("lon 0, lat 0 -> x {0:F2}, y {1:F2}", origin.X, origin.Y);

		HPoint lonLat = new HPoint(2.2945, 48.8584);
		HPoint center = mercator.ForwardProjection(lonLat);
		HPoint back = mercator.InverseProjection(center);
		Console.WriteLine("lon {0}, lat {1} -> x {2:F2}, y {3:F2} -> lon {4:F6}, lat {5:F6}", lonLat.X, lonLat.Y, center.X, center.Y, back.X, back.Y);

		Collection<double> scales = HMapScaleSet.GetVirtualEarthMapScaleList();
		double scale = scales[10];
		HRectangle extent = HCalculator.GetBoundingBox(center, scale, HGeographyUnit.Meter, 800, 600);
		Console.WriteLine("800 x 600 view at 1:{0}: left {1:F2}, top {2:F2}, right {3:F2}, bottom {4:F2}", scale, extent.Left, extent.Top, extent.Right, extent.Bottom);

		double nearby = 600000;
		Console.WriteLine("scale 1:{0} snaps to level {1} (1:{2})", nearby, HCalculator.GetSnapedZoomLevel(nearby, scales), scales[HCalculator.GetSnapedZoomLevel(nearby, scales)]);

		Console.WriteLine("tiles of the view at level 10 (OpenStreetMap 10/column/row):");
		foreach (HCell cell in HCalculator.GetCells(HCalculator.GetResolution(extent, 800, 600), extent, HGeographyUnit.Meter, 256, 256))
		{
			Console.WriteLine("  row {0}, column {1}{2}", cell.Row, cell.Column, cell.BoundingBox.Contains(center) ? "  <- the centre" : "");
		}
	}
}
