/*
 * A two-way choice between Include and Exclude; Include is 0 and therefore the default.
 */
namespace AlneRia.Core
{
	public enum HRangeIncluding
	{
		Include,
		Exclude,
	}
}
