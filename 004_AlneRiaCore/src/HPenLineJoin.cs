/*
 * Line join styles for HPen; Miter is 0, so a new pen starts with Miter joins.
 */
namespace AlneRia.Core
{
	public enum HPenLineJoin
	{
		Miter,
		Bevel,
		Round,
	}
}
