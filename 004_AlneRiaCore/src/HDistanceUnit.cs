/*
 * Distance units with implicit values, where Meter is 0 and the default.
 */
namespace AlneRia.Core
{
	public enum HDistanceUnit
	{
		Meter,
		Feet,
		Kilometer,
		Mile,
		UsSurveyFeet,
		Yard,
	}
}
