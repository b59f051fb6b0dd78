namespace AlneRia.Core
{
	/// Writes a feature's field value at the centre of its shape.
	public class HTextSymbol : HSymbol
	{
		string myFieldName;
		HFont myFont = new HFont("Arial", 10);
		HBrush myForeground = new HSolidColorBrush(HColors.Black);
		public HTextSymbol()
		{
		}
		public HTextSymbol(string fieldName)
		{
			myFieldName = fieldName;
		}
		public string FieldName
		{
			get { return myFieldName; }
		}
		public HFont Font
		{
			get { return myFont; }
			set { myFont = value; }
		}
		public HBrush Foreground
		{
			get { return myForeground; }
			set { myForeground = value; }
		}
		protected override void DrawCore(HFeature feature, HRenderer renderer)
		{
			string text;
			if (myFieldName != null && feature.FieldValues.TryGetValue(myFieldName, out text))
			{
				renderer.DrawText(feature.GetEnvelope().Centroid, text, myFont, myForeground, double.NaN, 0, 0);
			}
		}
	}
}
