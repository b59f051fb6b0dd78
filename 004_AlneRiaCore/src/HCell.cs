namespace AlneRia.Core
{
	/// A tile cell: its row, column and extent.
	public class HCell
	{
		long myRow;
		long myColumn;
		HRectangle myBoundingBox;
		public HCell(long row, long column, HRectangle boundingBox)
		{
			myRow = row;
			myColumn = column;
			myBoundingBox = boundingBox;
		}
		public long Row
		{
			get { return myRow; }
		}
		public long Column
		{
			get { return myColumn; }
		}
		/// A number that no other cell of the level has.
		public long Index
		{
			get { return (myRow << 32) + myColumn; }
		}
		public HRectangle BoundingBox
		{
			get { return myBoundingBox; }
		}
	}
}
