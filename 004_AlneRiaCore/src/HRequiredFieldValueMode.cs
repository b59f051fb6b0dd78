/*
 * Required field value modes; None is 0 and therefore the default.
 */
namespace AlneRia.Core
{
	public enum HRequiredFieldValueMode
	{
		None,
		AllFields,
	}
}
