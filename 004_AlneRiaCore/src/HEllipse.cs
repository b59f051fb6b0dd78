using System;
namespace AlneRia.Core
{
	/// An ellipse by its centre and its full width and height.
	public class HEllipse
	{
		const int VertexCount = 72;
		HPoint myCenter;
		double myWidth;
		double myHeight;
		public HEllipse(HPoint center, double width, double height)
		{
			myCenter = center;
			myWidth = width;
			myHeight = height;
		}
		/// A polygon whose closed ring goes round the ellipse.
		public HPolygon ToPolygon()
		{
			HPolygon polygon = new HPolygon();
			for (int i = 0; i <= VertexCount; i++)
			{
				double radian = 2 * Math.PI * (i % VertexCount) / VertexCount;
				polygon.OuterRing.Points.Add(new HPoint(myCenter.X + myWidth / 2 * Math.Cos(radian), myCenter.Y + myHeight / 2 * Math.Sin(radian)));
			}
			return polygon;
		}
	}
}
