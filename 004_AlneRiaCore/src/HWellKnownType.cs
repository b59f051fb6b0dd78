/*
 * Geometry kinds, with Circle listed beside the standard ones; Unknown is 0.
 */
namespace AlneRia.Core
{
	public enum HWellKnownType
	{
		Unknown,
		Point,
		LineString,
		Polygon,
		Multipoint,
		MultilineString,
		Multipolygon,
		Circle,
	}
}
