namespace AlneRia.Core
{
	/// A brush of one colour; transparent unless a colour is given.
	public class HSolidColorBrush : HBrush
	{
		HColor myColor;
		public HSolidColorBrush()
			: this(HColors.Transparent)
		{
		}
		public HSolidColorBrush(HColor color)
		{
			myColor = color;
		}
		public HColor Color
		{
			get { return myColor; }
		}
	}
}
