/*
 * Geography units; Unknown is 0, so an unset value reads as Unknown.
 */
namespace AlneRia.Core
{
	public enum HGeographyUnit
	{
		Unknown,
		DecimalDegree,
		Feet,
		Meter,
	}
}
