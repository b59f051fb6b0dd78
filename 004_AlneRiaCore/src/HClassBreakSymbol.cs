using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
namespace AlneRia.Core
{
	/// Draws a feature with the symbol of the item whose range (minimum included, maximum not) holds
	/// the feature's number in the field.
	public class HClassBreakSymbol : HSymbol
	{
		string myFieldName;
		Collection<HClassBreakSymbolItem> mySymbolItems = new Collection<HClassBreakSymbolItem>();
		public HClassBreakSymbol()
		{
		}
		public HClassBreakSymbol(string fieldName, IEnumerable<HClassBreakSymbolItem> items)
		{
			myFieldName = fieldName;
			foreach (HClassBreakSymbolItem item in items)
			{
				mySymbolItems.Add(item);
			}
		}
		public string FieldName
		{
			get { return myFieldName; }
		}
		public Collection<HClassBreakSymbolItem> SymbolItems
		{
			get { return mySymbolItems; }
		}
		protected override void DrawCore(HFeature feature, HRenderer renderer)
		{
			string text;
			double value;
			if (myFieldName == null || !feature.FieldValues.TryGetValue(myFieldName, out text)
				|| !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return;
			}
			foreach (HClassBreakSymbolItem item in mySymbolItems)
			{
				if (item.MinimumValue <= value && value < item.MaximumValue)
				{
					item.Symbol.Draw(feature, renderer);
					return;
				}
			}
		}
	}
}
