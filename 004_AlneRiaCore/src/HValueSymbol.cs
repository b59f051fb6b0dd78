using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	/// Draws a feature with the symbol of the item whose value is the feature's value of the field.
	public class HValueSymbol : HSymbol
	{
		string myFieldName;
		Collection<HValueSymbolItem> mySymbolItems = new Collection<HValueSymbolItem>();
		public HValueSymbol(string fieldName)
		{
			myFieldName = fieldName;
		}
		public string FieldName
		{
			get { return myFieldName; }
		}
		public Collection<HValueSymbolItem> SymbolItems
		{
			get { return mySymbolItems; }
		}
		protected override void DrawCore(HFeature feature, HRenderer renderer)
		{
			string value;
			if (!feature.FieldValues.TryGetValue(myFieldName, out value))
			{
				return;
			}
			foreach (HValueSymbolItem item in mySymbolItems)
			{
				if (item.Value == value)
				{
					item.Symbol.Draw(feature, renderer);
					return;
				}
			}
		}
	}
}
