/*
 * Area units; SquareMeters comes first, so it has value 0 and is the default.
 */
namespace AlneRia.Core
{
	public enum HAreaUnit
	{
		SquareMeters,
		Acres,
		Hectares,
		SquareFeet,
		SquareKilometers,
		SquareMiles,
		SquareUsSurveyFeet,
		SquareYards,
	}
}
