/*
 * Buffer end cap styles; Round comes first, so it has value 0 and is the default.
 */
namespace AlneRia.Core
{
	public enum HBufferCapType
	{
		Round,
		Square,
		Butt,
	}
}
