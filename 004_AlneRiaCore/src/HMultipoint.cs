using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// A set of points.
	public class HMultipoint : HShape
	{
		Collection<HPoint> myPoints = new Collection<HPoint>();
		public Collection<HPoint> Points
		{
			get { return myPoints; }
		}
		/// The mean of the points.
		public HPoint Centroid
		{
			get
			{
				double x = 0, y = 0;
				foreach (HPoint point in myPoints)
				{
					x += point.X;
					y += point.Y;
				}
				return new HPoint(x / myPoints.Count, y / myPoints.Count);
			}
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.Multipoint; }
		}
		public override HShape CloneDeep()
		{
			HMultipoint multipoint = new HMultipoint();
			foreach (HPoint point in myPoints)
			{
				multipoint.Points.Add(new HPoint(point.X, point.Y));
			}
			return multipoint;
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			List<IList<HPoint>> paths = new List<IList<HPoint>>();
			foreach (HPoint point in myPoints)
			{
				paths.Add(new HPoint[] { point });
			}
			return paths;
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			for (int i = 0; i < myPoints.Count; i++)
			{
				myPoints[i] = transform(myPoints[i]);
			}
		}
	}
}
