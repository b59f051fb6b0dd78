using System.Collections.Generic;
namespace AlneRia.Core
{
	/// A closed line: its last point is its first one again.
	public class HRing : HLineString
	{
		public HRing()
		{
		}
		public HRing(IEnumerable<HPoint> points)
			: base(points)
		{
		}
		public override HShape CloneDeep()
		{
			return new HRing(ClonePoints());
		}
	}
}
