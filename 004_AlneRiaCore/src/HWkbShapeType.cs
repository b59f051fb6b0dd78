/*
 * WKB geometry kinds; Unknown is 0 and therefore the default.
 */
namespace AlneRia.Core
{
	public enum HWkbShapeType
	{
		Unknown,
		Point,
		LineString,
		Polygon,
		Multipoint,
		Multiline,
		Multipolygon,
	}
}
