namespace AlneRia.Core
{
	/// A symbol and the range of scales, both ends included, at which it draws.
	public class HSymbolLevel
	{
		const double Tolerance = 1e-6;
		double myMinScale;
		double myMaxScale;
		HSymbol mySymbol;
		public HSymbolLevel(HSymbol symbol)
			: this(0, double.MaxValue, symbol)
		{
		}
		public HSymbolLevel(double minScale, double maxScale, HSymbol symbol)
		{
			myMinScale = minScale;
			myMaxScale = maxScale;
			mySymbol = symbol;
		}
		public HSymbol Symbol
		{
			get { return mySymbol; }
		}
		/// Whether the symbol draws at the scale. The ends are taken with a millionth of room, because a map's
		/// scale is worked out again from its extent.
		public bool IsApplicable(double scale)
		{
			return scale >= myMinScale * (1 - Tolerance) && scale <= myMaxScale * (1 + Tolerance);
		}
	}
}
