namespace AlneRia.Core
{
	/// A range of numbers, minimum included and maximum not, and the symbol that draws the features in it.
	public class HClassBreakSymbolItem
	{
		double myMinimumValue;
		double myMaximumValue;
		HSymbol mySymbol;
		public HClassBreakSymbolItem(double min, double max, HSymbol symbol)
		{
			myMinimumValue = min;
			myMaximumValue = max;
			mySymbol = symbol;
		}
		public double MinimumValue
		{
			get { return myMinimumValue; }
		}
		public double MaximumValue
		{
			get { return myMaximumValue; }
		}
		public HSymbol Symbol
		{
			get { return mySymbol; }
		}
	}
}
