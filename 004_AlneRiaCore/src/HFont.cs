namespace AlneRia.Core
{
	/// A font: family name, size in pixels, bold and italic.
	public class HFont
	{
		string myFamilyName;
		double myFontSize;
		bool myIsBold;
		bool myIsItalic;
		public HFont(string familyName, double fontSize)
		{
			myFamilyName = familyName;
			myFontSize = fontSize;
		}
		public string FamilyName
		{
			get { return myFamilyName; }
		}
		public double FontSize
		{
			get { return myFontSize; }
		}
		public bool IsBold
		{
			get { return myIsBold; }
			set { myIsBold = value; }
		}
		public bool IsItalic
		{
			get { return myIsItalic; }
			set { myIsItalic = value; }
		}
	}
}
