using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// A set of lines.
	public class HMultilineString : HShape
	{
		Collection<HLineString> myLineStrings = new Collection<HLineString>();
		public Collection<HLineString> LineStrings
		{
			get { return myLineStrings; }
		}
		public override HWellKnownType WellKnownType
		{
			get { return HWellKnownType.MultilineString; }
		}
		public override HShape CloneDeep()
		{
			HMultilineString multiline = new HMultilineString();
			foreach (HLineString line in myLineStrings)
			{
				multiline.LineStrings.Add((HLineString)line.CloneDeep());
			}
			return multiline;
		}
		internal override IEnumerable<IList<HPoint>> GetPaths()
		{
			List<IList<HPoint>> paths = new List<IList<HPoint>>();
			foreach (HLineString line in myLineStrings)
			{
				paths.Add(line.Points);
			}
			return paths;
		}
		internal override void Transform(Func<HPoint, HPoint> transform)
		{
			foreach (HLineString line in myLineStrings)
			{
				line.Transform(transform);
			}
		}
	}
}
