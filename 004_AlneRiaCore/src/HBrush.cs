namespace AlneRia.Core
{
	/// The base of the brushes that fill areas, points and text.
	public abstract class HBrush
	{
	}
}
