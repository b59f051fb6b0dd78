using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// A set of polygons.
	public class HMultipolygon : HShape
	{
		Collection<HPolygon> myPolygons = new Collection<HPolygon>();
		public Collection<HPolygon> Polygons
		{
			get { return myPolygons; }
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.Multipolygon; }
		}
		public override HShape CloneDeep()
		{
			HMultipolygon multipolygon = new HMultipolygon();
			foreach (HPolygon polygon in myPolygons)
			{
				multipolygon.Polygons.Add((HPolygon)polygon.CloneDeep());
			}
			return multipolygon;
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			List<IList<HPoint>> paths = new List<IList<HPoint>>();
			foreach (HPolygon polygon in myPolygons)
			{
				paths.AddRange(polygon.GetPaths());
			}
			return paths;
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			foreach (HPolygon polygon in myPolygons)
			{
				polygon.Transform(transform);
			}
		}
		internal override bool IsInside(HPoint point)
		{
			foreach (HPolygon polygon in myPolygons)
			{
				if (polygon.IsInside(point))
				{
					return true;
				}
			}
			return false;
		}
	}
}
