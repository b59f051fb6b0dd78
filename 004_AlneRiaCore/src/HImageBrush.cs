namespace AlneRia.Core
{
	/// A brush that fills with an image.
	public class HImageBrush : HBrush
	{
		HImageSource myImageSource;
		public HImageBrush(HImageSource imageSource)
		{
			myImageSource = imageSource;
		}
		public HImageSource ImageSource
		{
			get { return myImageSource; }
		}
	}
}
