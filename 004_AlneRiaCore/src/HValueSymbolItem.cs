namespace AlneRia.Core
{
	/// A value and the symbol that draws the features that have it.
	public class HValueSymbolItem
	{
		string myValue;
		HSymbol mySymbol;
		public HValueSymbolItem(string value, HSymbol symbol)
		{
			myValue = value;
			mySymbol = symbol;
		}
		public string Value
		{
			get { return myValue; }
		}
		public HSymbol Symbol
		{
			get { return mySymbol; }
		}
	}
}
