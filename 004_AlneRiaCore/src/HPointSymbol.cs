namespace AlneRia.Core
{
	/// The base of the symbols that draw points. The offsets move the drawing from the point, in pixels.
	public abstract class HPointSymbol : HSymbol
	{
		double myOffsetX;
		double myOffsetY;
		public double OffsetX
		{
			get { return myOffsetX; }
			set { myOffsetX = value; }
		}
		public double OffsetY
		{
			get { return myOffsetY; }
			set { myOffsetY = value; }
		}
		protected override void DrawCore(HFeature feature, HRenderer renderer)
		{
			HPoint point = feature.Shape as HPoint;
			if (point != null)
			{
				DrawPointCore(point, renderer);
			}
			HMultipoint multipoint = feature.Shape as HMultipoint;
			if (multipoint != null)
			{
				foreach (HPoint item in multipoint.Points)
				{
					DrawPointCore(item, renderer);
				}
			}
		}
		protected abstract void DrawPointCore(HPoint point, HRenderer renderer);
	}
}
