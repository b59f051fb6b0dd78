namespace AlneRia.Core
{
	/// Draws lines (rings included) with a pen.
	public class HLineSymbol : HSymbol
	{
		HPen myPen;
		public HLineSymbol(HPen pen)
		{
			myPen = pen;
		}
		public HPen Pen
		{
			get { return myPen; }
		}
		protected override void DrawCore(HFeature feature, HRenderer renderer)
		{
			HLineString line = feature.Shape as HLineString;
			if (line != null)
			{
				renderer.DrawLine(line.Points, myPen, 0, 0);
			}
			HMultilineString multiline = feature.Shape as HMultilineString;
			if (multiline != null)
			{
				foreach (HLineString item in multiline.LineStrings)
				{
					renderer.DrawLine(item.Points, myPen, 0, 0);
				}
			}
		}
	}
}
