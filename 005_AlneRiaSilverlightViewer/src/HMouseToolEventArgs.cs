using System;
using System.Text;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
	/// <summary>
	/// 	<para>마우스 툴을 사용할 때 전달되는 마우스 위치정보를 정의합니다.</para>
	/// 	<para>입력할 때 : Screen으로 입력합니다.</para>
	/// 	<para>받아올 때는 : Screen좌표, World좌표(Normal, 도분초Format), Scale, MapExtent, MapUnit으로 받아옵니다.</para>
	///</summary>
	public class HMouseToolEventArgs : EventArgs
	{
		private double screenX;
		private double screenY;
		private double worldX;
		private double worldY;
		private double scale;
		private int viewerWidth;
		private int viewerHeight;
		private int mouseWheelDelta;
		private HRectangle mapExtent;
		private HGeographyUnit mapUnit;

		/// <summary>
		/// Nothing is computed here: world coordinates, scale, sizes and wheel delta keep whatever
		/// the sender sets.
		/// </summary>
		public HMouseToolEventArgs()
		{
			// Extent stays null and MapUnit Unknown until the sender sets them, so consumers
			// should check Extent for null first.
			this.Extent = null;
			this.MapUnit = HGeographyUnit.Unknown;
		}

		/// <summary>
		///   <para>마우스 포인터의 스크린좌표 X 값을 가져오거나 설정합니다.
		///		   단위 : Pixel</para>
		/// </summary>
		public double ScreenX
		{
			get { return this.screenX; }
			set { this.screenX = value; }
		}

		/// <summary>
		///   <para>마우스 포인터의 스크린좌표 Y 값을 가져오거나 설정합니다. 
		///		   단위 : Pixel</para>
		/// </summary>
		public double ScreenY
		{
			get { return this.screenY; }
			set { this.screenY = value; }
		}

		/// <summary>
		///   <para>마우스 포인터의 World좌표 X 값을 가져옵니다. 
		///		   단위 : 지도단위</para>
		/// </summary>
		public double WorldX
		{
			get { return this.worldX; }
			set { this.worldX = value; }
		}

		/// <summary>
		///   <para>마우스 포인터의 World좌표 Y 값을 가져옵니다. 
		///		   단위 : 지도단위</para>
		/// </summary>
		public double WorldY
		{
			get { return this.worldY; }
			set { this.worldY = value; }
		}

		/// <summary>
		///   <para>지도의 스케일 크기를 가져옵니다.
		///		   단위 : 지도단위</para>
		/// </summary>
		public double Scale
		{
			get { return this.scale; }
			set { this.scale = value; }
		}

		/// <summary>
		///   <para>지도의 내부크기 가로 값을 가져옵니다. 
		///		   단위 : Milimeter</para>
		/// </summary>
		public int ViewerWidth
		{
			get { return this.viewerWidth; }
			set { this.viewerWidth = value; }
		}

		/// <summary>
		///   <para>지도의 내부크기 세로 값을 가져옵니다. 
		///		   단위 : Milimeter</para>
		/// </summary>
		public int ViewerHeight
		{
			get { return this.viewerHeight; }
			set { this.viewerHeight = value; }
		}

		/// <summary>
		///   <para>지도 위에서 마우스 휠이 움직인 양을 가져옵니다.</para>
		/// </summary>
		public int MouseWheelDelta
		{
			get { return this.mouseWheelDelta; }
			set { this.mouseWheelDelta = value; }
		}

		/// <summary>
		///   <para>지도 영역을 가져옵니다. 
		///		   단위 : 지도단위</para>
		/// </summary>
		public HRectangle Extent
		{
			get { return this.mapExtent; }
			set { this.mapExtent = value; }
		}

		/// <summary>
		///   <para>지도 단위를 가져옵니다.
		///		   단위 : HGeographicUnit</para>
		/// </summary>
		public HGeographyUnit MapUnit
		{
			get { return this.mapUnit; }
			set { this.mapUnit = value; }
		}

		public override string ToString()
		{
			// Only screen and world coordinates are written. Invariant culture makes decimals
			// always use '.', and a trailing empty line ends the text.
			StringBuilder message = new StringBuilder();

			message.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "ScreenX : {0}, ScreenY : {1}", this.ScreenX, this.ScreenY));
			message.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "WolrdX : {0}, WorldY : {1}", this.WorldX, this.WorldY));
			message.AppendLine(string.Empty);

			return message.ToString();
		}
	}
}
