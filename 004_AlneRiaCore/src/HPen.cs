/*
 * Describes how a stroke is drawn: a brush, a width, and dash, cap, join and miter settings. Every
 * constructor leads into the brush-and-width constructor, so Brush and Width are the only values
 * set when a pen is created. The other properties keep their language defaults until they are
 * assigned.
 */
using System.Collections.ObjectModel;
namespace AlneRia.Core
{
	public class HPen
	{
		HBrush myBrush;
		double myWidth;
		double myDashOffset;
		double myMiterLimit;
		/// <summary>
		/// Stays null until it is assigned, because no constructor creates it.
		/// </summary>
		Collection<double> myDashArray;
		HPenLineCap myDashCap;
		HPenLineCap myEndLineCap;
		HPenLineCap myStartLineCap;
		HPenLineJoin myLineJoin;
		/// <summary>
		/// Uses a transparent solid brush of width 1, so a default pen draws nothing visible.
		/// </summary>
		public HPen()
			: this(new HSolidColorBrush(HColors.Transparent), 1)
		{
		}
		public HPen(HColor color)
			: this(new HSolidColorBrush(color), 1)
		{
		}
		public HPen(HColor color, double width)
			: this(new HSolidColorBrush(color), width)
		{
		}
		public HPen(HBrush brush)
			: this(brush, 1)
		{
		}
		/// <summary>
		/// Neither value is checked, so a null brush or a negative width is stored as given.
		/// </summary>
		public HPen(HBrush brush, double width)
		{
			Brush = brush;
			Width = width;
		}
		public HBrush Brush
		{
			get { return myBrush; }
			set { myBrush = value; }
		}
		public double Width
		{
			get { return myWidth; }
			set { myWidth = value; }
		}
		public double DashOffset
		{
			get { return myDashOffset; }
			set { myDashOffset = value; }
		}
		public double MiterLimit
		{
			get { return myMiterLimit; }
			set { myMiterLimit = value; }
		}
		public Collection<double> DashArray
		{
			get { return myDashArray; }
			set { myDashArray = value; }
		}
		public HPenLineCap DashCap
		{
			get { return myDashCap; }
			set { myDashCap = value; }
		}
		public HPenLineCap EndLineCap
		{
			get { return myEndLineCap; }
			set { myEndLineCap = value; }
		}
		public HPenLineCap StartLineCap
		{
			get { return myStartLineCap; }
			set { myStartLineCap = value; }
		}
		public HPenLineJoin LineJoin
		{
			get { return myLineJoin; }
			set { myLineJoin = value; }
		}
	}
}
