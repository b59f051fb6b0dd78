using System;
using System.Collections.Generic;
namespace AlneRia.Core
{
	/// A rectangle by its left, top, right and bottom; top is the largest y. The two corners are kept as given,
	/// so that the polygon made of it begins at the first corner.
	public class HRectangle : HShape
	{
		double myLeft;
		double myTop;
		double myRight;
		double myBottom;
		public HRectangle(double left, double top, double right, double bottom)
		{
			myLeft = left;
			myTop = top;
			myRight = right;
			myBottom = bottom;
		}
		public HRectangle(HPoint firstCorner, HPoint secondCorner)
			: this(firstCorner.X, firstCorner.Y, secondCorner.X, secondCorner.Y)
		{
		}
		public double Left
		{
			get { return myLeft; }
		}
		public double Top
		{
			get { return myTop; }
		}
		public double Right
		{
			get { return myRight; }
		}
		public double Bottom
		{
			get { return myBottom; }
		}
		public double Width
		{
			get { return myRight - myLeft; }
		}
		public double Height
		{
			get { return myTop - myBottom; }
		}
		public HPoint Centroid
		{
			get { return new HPoint((myLeft + myRight) / 2, (myTop + myBottom) / 2); }
		}
		public HPoint LowerRightPoint
		{
			get { return new HPoint(myRight, myBottom); }
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.Unknown; }
		}
		public override HShape CloneDeep()
		{
			return new HRectangle(myLeft, myTop, myRight, myBottom);
		}
		/// Whether every vertex of the shape lies in the rectangle, its edges included.
		public bool Contains(HShape shape)
		{
			foreach (IList<HPoint> path in shape.GetPaths())
			{
				foreach (HPoint point in path)
				{
					if (!IsInside(point))
					{
						return false;
					}
				}
			}
			return true;
		}
		public bool IsDisjointed(HShape shape)
		{
			return !IsIntersected(shape);
		}
		public HPolygon ToPolygon()
		{
			HPolygon polygon = new HPolygon();
			polygon.OuterRing = new HRing(GetCorners());
			return polygon;
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			return new IList<HPoint>[] { GetCorners() };
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			HPoint first = transform(new HPoint(myLeft, myTop));
			HPoint second = transform(new HPoint(myRight, myBottom));
			myLeft = first.X;
			myTop = first.Y;
			myRight = second.X;
			myBottom = second.Y;
		}
		internal override bool IsInside(HPoint point)
		{
			return point.X >= Math.Min(myLeft, myRight) && point.X <= Math.Max(myLeft, myRight)
				&& point.Y >= Math.Min(myTop, myBottom) && point.Y <= Math.Max(myTop, myBottom);
		}
		HPoint[] GetCorners()
		{
			return new HPoint[] { new HPoint(myLeft, myTop), new HPoint(myRight, myTop), new HPoint(myRight, myBottom), new HPoint(myLeft, myBottom), new HPoint(myLeft, myTop) };
		}
	}
}
