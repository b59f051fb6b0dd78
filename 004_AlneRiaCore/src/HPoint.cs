using System;
using System.Collections.Generic;
namespace AlneRia.Core
{
	/// A point; two points are equal when their coordinates are.
	public class HPoint : HShape
	{
		double myX;
		double myY;
		public HPoint(double x, double y)
		{
			myX = x;
			myY = y;
		}
		public double X
		{
			get { return myX; }
			set { myX = value; }
		}
		public double Y
		{
			get { return myY; }
			set { myY = value; }
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.Point; }
		}
		public override HShape CloneDeep()
		{
			return new HPoint(myX, myY);
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			return new IList<HPoint>[] { new HPoint[] { this } };
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			HPoint point = transform(this);
			myX = point.X;
			myY = point.Y;
		}
		public override bool Equals(object obj)
		{
			HPoint other = obj as HPoint;
			return other != null && other.myX == myX && other.myY == myY;
		}
		public override int GetHashCode()
		{
			return myX.GetHashCode() ^ (myY.GetHashCode() * 31);
		}
	}
}
