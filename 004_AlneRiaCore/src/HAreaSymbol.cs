namespace AlneRia.Core
{
	/// Draws areas (polygons, multipolygons, rectangles, rings): filled with a brush, outlined with a pen.
	public class HAreaSymbol : HSymbol
	{
		HBrush myFillBrush;
		HPen myOutlinePen;
		public HAreaSymbol(HBrush fillBrush)
			: this(fillBrush, new HPen())
		{
		}
		public HAreaSymbol(HBrush fillBrush, HPen outlinePen)
		{
			myFillBrush = fillBrush;
			myOutlinePen = outlinePen;
		}
		public HBrush FillBrush
		{
			get { return myFillBrush; }
		}
		public HPen OutlinePen
		{
			get { return myOutlinePen; }
		}
		protected override void DrawCore(HFeature feature, HRenderer renderer)
		{
			HMultipolygon multipolygon = feature.Shape as HMultipolygon;
			if (multipolygon != null)
			{
				foreach (HPolygon polygon in multipolygon.Polygons)
				{
					renderer.DrawArea(polygon.GetPaths(), myOutlinePen, myFillBrush, 0, 0);
				}
			}
			else if (feature.Shape is HPolygon || feature.Shape is HRectangle || feature.Shape is HRing)
			{
				renderer.DrawArea(feature.Shape.GetPaths(), myOutlinePen, myFillBrush, 0, 0);
			}
		}
	}
}
