using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// An area: an outer ring and its holes.
	public class HPolygon : HShape
	{
		HRing myOuterRing = new HRing();
		Collection<HRing> myInnerRings = new Collection<HRing>();
		public HRing OuterRing
		{
			get { return myOuterRing; }
			set { myOuterRing = value; }
		}
		public Collection<HRing> InnerRings
		{
			get { return myInnerRings; }
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.Polygon; }
		}
		public override HShape CloneDeep()
		{
			HPolygon polygon = new HPolygon();
			polygon.OuterRing = (HRing)myOuterRing.CloneDeep();
			foreach (HRing ring in myInnerRings)
			{
				polygon.InnerRings.Add((HRing)ring.CloneDeep());
			}
			return polygon;
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			List<IList<HPoint>> paths = new List<IList<HPoint>>();
			paths.Add(myOuterRing.Points);
			foreach (HRing ring in myInnerRings)
			{
				paths.Add(ring.Points);
			}
			return paths;
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			myOuterRing.Transform(transform);
			foreach (HRing ring in myInnerRings)
			{
				ring.Transform(transform);
			}
		}
		internal override bool IsInside(HPoint point)
		{
			return IsInsideRings(point, GetPaths());
		}
	}
}
