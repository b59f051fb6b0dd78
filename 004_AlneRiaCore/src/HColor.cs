namespace AlneRia.Core
{
	/// A colour with alpha, red, green and blue channels. Two colours are equal when their channels are.
	public sealed class HColor
	{
		string myName;
		byte myAlpha;
		byte myRed;
		byte myGreen;
		byte myBlue;
		public HColor(string name, byte alpha, byte red, byte green, byte blue)
		{
			myName = name;
			myAlpha = alpha;
			myRed = red;
			myGreen = green;
			myBlue = blue;
		}
		public HColor(byte alpha, HColor color)
			: this(color.Name, alpha, color.Red, color.Green, color.Blue)
		{
		}
		public static HColor FromArgb(byte alpha, HColor color)
		{
			return new HColor(alpha, color);
		}
		public static HColor FromArgb(byte alpha, byte red, byte green, byte blue)
		{
			return new HColor(null, alpha, red, green, blue);
		}
		public string Name
		{
			get { return myName; }
		}
		public byte Alpha
		{
			get { return myAlpha; }
		}
		public byte Red
		{
			get { return myRed; }
		}
		public byte Green
		{
			get { return myGreen; }
		}
		public byte Blue
		{
			get { return myBlue; }
		}
		public override bool Equals(object obj)
		{
			HColor other = obj as HColor;
			return other != null && other.myAlpha == myAlpha && other.myRed == myRed && other.myGreen == myGreen && other.myBlue == myBlue;
		}
		public override int GetHashCode()
		{
			return (myAlpha << 24) | (myRed << 16) | (myGreen << 8) | myBlue;
		}
		public static bool operator ==(HColor left, HColor right)
		{
			return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
		}
		public static bool operator !=(HColor left, HColor right)
		{
			return !(left == right);
		}
	}
}
