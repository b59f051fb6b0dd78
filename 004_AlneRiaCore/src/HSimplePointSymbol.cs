namespace AlneRia.Core
{
	/// Draws a point as a circle of SymbolSize pixels, centred on the point.
	public class HSimplePointSymbol : HPointSymbol
	{
		HBrush myFillBrush;
		HPen myOuterLine;
		double mySymbolSize;
		public HSimplePointSymbol()
			: this(new HSolidColorBrush(HColors.Black))
		{
		}
		public HSimplePointSymbol(HBrush fillBrush)
			: this(fillBrush, 10)
		{
		}
		public HSimplePointSymbol(HColor fillColor, double symbolSize)
			: this(new HSolidColorBrush(fillColor), symbolSize)
		{
		}
		public HSimplePointSymbol(HBrush fillBrush, double symbolSize)
			: this(fillBrush, symbolSize, new HPen())
		{
		}
		public HSimplePointSymbol(HBrush fillBrush, HPen outerLine)
			: this(fillBrush, 10, outerLine)
		{
		}
		public HSimplePointSymbol(HBrush fillBrush, double symbolSize, HPen outerLine)
		{
			myFillBrush = fillBrush;
			mySymbolSize = symbolSize;
			myOuterLine = outerLine;
		}
		public HBrush FillBrush
		{
			get { return myFillBrush; }
			set { myFillBrush = value; }
		}
		public HPen OuterLine
		{
			get { return myOuterLine; }
			set { myOuterLine = value; }
		}
		public double SymbolSize
		{
			get { return mySymbolSize; }
			set { mySymbolSize = value; }
		}
		protected override void DrawPointCore(HPoint point, HRenderer renderer)
		{
			renderer.DrawEllipse(point, mySymbolSize, mySymbolSize, myOuterLine, myFillBrush, OffsetX, OffsetY);
		}
	}
}
