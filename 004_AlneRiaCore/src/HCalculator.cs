using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// Map maths: scales and resolutions at 96 dots an inch, view extents, screen and world coordinates, tile cells.
	public static class HCalculator
	{
		const double Dpi = 96;
		const double WebMercatorHalfWidth = 20037508.3427892;
		/// The scale of a resolution (map units a pixel).
		public static double ConvertToScale(double resolution, HGeographyUnit unit)
		{
			return resolution * GetInchesPerUnit(unit) * Dpi;
		}
		/// The resolution (map units a pixel) of a scale.
		public static double ConvertToResolution(double scale, HGeographyUnit unit)
		{
			return scale / (GetInchesPerUnit(unit) * Dpi);
		}
		/// The resolution at which the extent fits a screen of that size.
		public static double GetResolution(HRectangle extent, double screenWidth, double screenHeight)
		{
			return Math.Max(extent.Width / screenWidth, extent.Height / screenHeight);
		}
		public static double GetScale(HRectangle extent, HGeographyUnit unit, double screenWidth, double screenHeight)
		{
			return ConvertToScale(GetResolution(extent, screenWidth, screenHeight), unit);
		}
		/// The extent that a screen of that size shows around the centre at the scale.
		public static HRectangle GetBoundingBox(HPoint center, double scale, HGeographyUnit unit, double screenWidth, double screenHeight)
		{
			double resolution = ConvertToResolution(scale, unit);
			double halfWidth = screenWidth * resolution / 2;
			double halfHeight = screenHeight * resolution / 2;
			return new HRectangle(center.X - halfWidth, center.Y + halfHeight, center.X + halfWidth, center.Y - halfHeight);
		}
		/// The index of the scale nearest to the given one in a list of scales.
		public static int GetSnapedZoomLevel(double scale, Collection<double> scales)
		{
			int level = 0;
			for (int i = 1; i < scales.Count; i++)
			{
				if (Math.Abs(scales[i] - scale) < Math.Abs(scales[level] - scale))
				{
					level = i;
				}
			}
			return level;
		}
		/// The world point under a screen point (screen y grows downwards).
		public static HPoint GetWorldCoordinate(HRectangle extent, double screenX, double screenY, double screenWidth, double screenHeight)
		{
			return new HPoint(extent.Left + screenX * extent.Width / screenWidth, extent.Top - screenY * extent.Height / screenHeight);
		}
		/// The screen point of a world point.
		public static HPoint GetScreenCoordinate(HRectangle extent, double worldX, double worldY, double screenWidth, double screenHeight)
		{
			return new HPoint((worldX - extent.Left) * screenWidth / extent.Width, (extent.Top - worldY) * screenHeight / extent.Height);
		}
		/// The whole world in the unit: the web-Mercator square in metres, or -180..180, -90..90 in degrees.
		public static HRectangle GetMaxExtent(HGeographyUnit unit)
		{
			switch (unit)
			{
				case HGeographyUnit.Meter:
					return new HRectangle(-WebMercatorHalfWidth, WebMercatorHalfWidth, WebMercatorHalfWidth, -WebMercatorHalfWidth);
				case HGeographyUnit.Feet:
					double halfWidth = WebMercatorHalfWidth / 0.3048;
					return new HRectangle(-halfWidth, halfWidth, halfWidth, -halfWidth);
				case HGeographyUnit.DecimalDegree:
					return new HRectangle(-180, 90, 180, -90);
				default:
					throw new NotSupportedException(unit.ToString());
			}
		}
		/// The tiles of the whole world that cover the extent at the resolution, counted from the world's top left corner:
		/// a cell's column and row are the tile's x and y of the web tile schemes.
		public static Collection<HCell> GetCells(double resolution, HRectangle extent, HGeographyUnit unit, double tileWidth, double tileHeight)
		{
			HRectangle maxExtent = GetMaxExtent(unit);
			double cellWidth = SnapToWorld(tileWidth * resolution, maxExtent.Width);
			double cellHeight = SnapToWorld(tileHeight * resolution, maxExtent.Height);
			double firstColumn = Math.Max(0, Math.Floor((extent.Left - maxExtent.Left) / cellWidth));
			double lastColumn = Math.Min(Math.Ceiling(maxExtent.Width / cellWidth), Math.Ceiling((extent.Right - maxExtent.Left) / cellWidth)) - 1;
			double firstRow = Math.Max(0, Math.Floor((maxExtent.Top - extent.Top) / cellHeight));
			double lastRow = Math.Min(Math.Ceiling(maxExtent.Height / cellHeight), Math.Ceiling((maxExtent.Top - extent.Bottom) / cellHeight)) - 1;
			Collection<HCell> cells = new Collection<HCell>();
			for (double row = firstRow; row <= lastRow; row++)
			{
				for (double column = firstColumn; column <= lastColumn; column++)
				{
					double left = maxExtent.Left + column * cellWidth;
					double top = maxExtent.Top - row * cellHeight;
					cells.Add(new HCell((long)row, (long)column, new HRectangle(left, top, left + cellWidth, top - cellHeight)));
				}
			}
			return cells;
		}
		public static double GetDistance(HPoint point1, HPoint point2)
		{
			double dx = point2.X - point1.X, dy = point2.Y - point1.Y;
			return Math.Sqrt(dx * dx + dy * dy);
		}
		public static HRectangle GetEnvelope(IEnumerable<HPoint> points, HGeographyUnit unit)
		{
			HMultipoint multipoint = new HMultipoint();
			foreach (HPoint point in points)
			{
				multipoint.Points.Add(point);
			}
			return multipoint.GetEnvelope();
		}
		/// How many metres a map unit stands for, by the inches of the scale conversions.
		internal static double GetMetersPerUnit(HGeographyUnit unit)
		{
			return GetInchesPerUnit(unit) * 0.0254;
		}
		static double GetInchesPerUnit(HGeographyUnit unit)
		{
			switch (unit)
			{
				case HGeographyUnit.Meter: return 1 / 0.0254;
				case HGeographyUnit.Feet: return 12;
				case HGeographyUnit.DecimalDegree: return 4374754;
				default: throw new NotSupportedException(unit.ToString());
			}
		}
		/// The scale lists are rounded: a cell size within a ten-thousandth of a whole share of the world is taken as that share.
		static double SnapToWorld(double cellSize, double worldSize)
		{
			double count = Math.Round(worldSize / cellSize);
			return count > 0 && Math.Abs(worldSize / count - cellSize) < cellSize * 1e-4 ? worldSize / count : cellSize;
		}
	}
}
