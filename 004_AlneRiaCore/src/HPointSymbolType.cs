/*
 * Point symbol shapes; Circle is 0 and therefore the default.
 */
namespace AlneRia.Core
{
	public enum HPointSymbolType
	{
		Circle,
		Square,
	}
}
