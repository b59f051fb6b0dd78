using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// A line through its points.
	public class HLineString : HShape
	{
		Collection<HPoint> myPoints = new Collection<HPoint>();
		public HLineString()
		{
		}
		public HLineString(IEnumerable<HPoint> points)
		{
			foreach (HPoint point in points)
			{
				myPoints.Add(point);
			}
		}
		public Collection<HPoint> Points
		{
			get { return myPoints; }
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.LineString; }
		}
		public override HShape CloneDeep()
		{
			return new HLineString(ClonePoints());
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			return new IList<HPoint>[] { myPoints };
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			for (int i = 0; i < myPoints.Count; i++)
			{
				myPoints[i] = transform(myPoints[i]);
			}
		}
		internal List<HPoint> ClonePoints()
		{
			List<HPoint> points = new List<HPoint>();
			foreach (HPoint point in myPoints)
			{
				points.Add(new HPoint(point.X, point.Y));
			}
			return points;
		}
	}
}
