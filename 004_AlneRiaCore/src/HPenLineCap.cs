/*
 * Line cap styles for HPen; Flat is 0, so a new pen's caps start as Flat.
 */
namespace AlneRia.Core
{
	public enum HPenLineCap
	{
		Flat,
		Square,
		Round,
		Triangle,
	}
}
