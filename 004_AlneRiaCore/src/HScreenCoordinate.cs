namespace AlneRia.Core
{
	/// A point on the screen, in pixels from the top left corner.
	public struct HScreenCoordinate
	{
		double myX;
		double myY;
		public HScreenCoordinate(double x, double y)
		{
			myX = x;
			myY = y;
		}
		public double X
		{
			get { return myX; }
		}
		public double Y
		{
			get { return myY; }
		}
	}
}
