namespace AlneRia.Core
{
	/// Draws a point as an image whose top left corner is at the point moved by the offsets.
	/// A width or height of NaN is the image's own.
	public class HBitmapPointSymbol : HPointSymbol
	{
		HImageSource myImageSource;
		double myWidth;
		double myHeight;
		public HBitmapPointSymbol(HImageSource imageSource)
			: this(imageSource, double.NaN, double.NaN)
		{
		}
		public HBitmapPointSymbol(HImageSource imageSource, double width, double height)
		{
			myImageSource = imageSource;
			myWidth = width;
			myHeight = height;
		}
		public HImageSource ImageSource
		{
			get { return myImageSource; }
		}
		public double Width
		{
			get { return myWidth; }
		}
		public double Height
		{
			get { return myHeight; }
		}
		protected override void DrawPointCore(HPoint point, HRenderer renderer)
		{
			renderer.DrawBitmapImage(point, myWidth, myHeight, myImageSource, OffsetX, OffsetY, 1);
		}
	}
}
