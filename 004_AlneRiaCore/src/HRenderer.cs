using System.Collections.Generic;
namespace AlneRia.Core
{
	/// The base of the renderers. BeginTransition gives it the image to draw into, with the world extent, map unit
	/// and screen size it shows; the public calls take world coordinates and hand screen coordinates to the Core methods.
	public abstract class HRenderer
	{
		object myNativeImage;
		HRectangle myRenderingWorldExtent;
		HGeographyUnit myMapUnit;
		double myScreenWidth;
		double myScreenHeight;
		public object NativeImage
		{
			get { return myNativeImage; }
		}
		/// The scale at which the renderer draws.
		public double Scale
		{
			get { return HCalculator.GetScale(myRenderingWorldExtent, myMapUnit, myScreenWidth, myScreenHeight); }
		}
		public void BeginTransition(object nativeImage, HRectangle renderingWorldExtent, HGeographyUnit mapUnit, double screenWidth, double screenHeight)
		{
			BeginTransitionCore(nativeImage, renderingWorldExtent, mapUnit, screenWidth, screenHeight);
		}
		public void CommitTransition()
		{
			CommitTransitionCore();
		}
		public void DrawEllipse(HPoint worldPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
		{
			DrawEllipseCore(ToScreen(worldPoint), width, height, outerLine, fillBrush, xOffset, yOffset);
		}
		public void DrawLine(IEnumerable<HPoint> worldPoints, HPen linePen, double xOffset, double yOffset)
		{
			DrawLineCore(ToScreen(worldPoints), linePen, xOffset, yOffset);
		}
		public void DrawArea(IEnumerable<IList<HPoint>> worldRings, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
		{
			List<HScreenCoordinate[]> rings = new List<HScreenCoordinate[]>();
			foreach (IList<HPoint> ring in worldRings)
			{
				rings.Add(ToScreen(ring));
			}
			DrawAreaCore(rings, outerLine, fillBrush, xOffset, yOffset);
		}
		public void DrawBitmapImage(HPoint worldPoint, double width, double height, HImageSource imageSource, double xOffset, double yOffset, double opacity)
		{
			DrawBitmapImageCore(ToScreen(worldPoint), width, height, imageSource, xOffset, yOffset, opacity);
		}
		public void DrawText(HPoint worldPoint, string text, HFont font, HBrush foreground, double rotation, double xOffset, double yOffset)
		{
			DrawTextCore(ToScreen(worldPoint), text, font, foreground, rotation, xOffset, yOffset);
		}
		protected virtual void BeginTransitionCore(object nativeImage, HRectangle renderingWorldExtent, HGeographyUnit mapUnit, double screenWidth, double screenHeight)
		{
			myNativeImage = nativeImage;
			myRenderingWorldExtent = renderingWorldExtent;
			myMapUnit = mapUnit;
			myScreenWidth = screenWidth;
			myScreenHeight = screenHeight;
		}
		protected virtual void CommitTransitionCore()
		{
		}
		protected abstract void ClearCore(HBrush fillBrush);
		/// An ellipse centred on the point.
		protected abstract void DrawEllipseCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset);
		protected abstract void DrawLineCore(IEnumerable<HScreenCoordinate> screenPoints, HPen linePen, double xOffset, double yOffset);
		protected virtual void DrawLineCore(IEnumerable<HScreenCoordinate> screenPoints, HColor lineColor, double xOffset, double yOffset)
		{
			DrawLineCore(screenPoints, new HPen(lineColor), xOffset, yOffset);
		}
		/// An area of rings: the first is the outer one, the others its holes.
		protected abstract void DrawAreaCore(List<HScreenCoordinate[]> screenPoints, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset);
		protected virtual void DrawAreaCore(List<HScreenCoordinate[]> screenPoints, HColor outerLineColor, HColor fillColor, double xOffset, double yOffset)
		{
			DrawAreaCore(screenPoints, new HPen(outerLineColor), new HSolidColorBrush(fillColor), xOffset, yOffset);
		}
		/// A rectangle centred on the point.
		protected abstract void DrawRectangleCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset);
		protected virtual void DrawRectangleCore(HScreenCoordinate screenPoint, double width, double height, HColor outerLineColor, HColor fillColor, double xOffset, double yOffset)
		{
			DrawRectangleCore(screenPoint, width, height, new HPen(outerLineColor), new HSolidColorBrush(fillColor), xOffset, yOffset);
		}
		/// An image whose top left corner is at the point moved by the offsets.
		protected abstract void DrawBitmapImageCore(HScreenCoordinate screenPoint, double width, double height, HImageSource imageSource, double xOffset, double yOffset, double opacity);
		/// Text centred on the point, then moved by the offsets; a rotation of NaN is none.
		protected abstract void DrawTextCore(HScreenCoordinate screenCoordinate, string fieldValue, HFont font, HBrush foreground, double rotation, double offsetX, double offsetY);
		HScreenCoordinate ToScreen(HPoint worldPoint)
		{
			HPoint point = HCalculator.GetScreenCoordinate(myRenderingWorldExtent, worldPoint.X, worldPoint.Y, myScreenWidth, myScreenHeight);
			return new HScreenCoordinate(point.X, point.Y);
		}
		HScreenCoordinate[] ToScreen(IEnumerable<HPoint> worldPoints)
		{
			List<HScreenCoordinate> points = new List<HScreenCoordinate>();
			foreach (HPoint worldPoint in worldPoints)
			{
				points.Add(ToScreen(worldPoint));
			}
			return points.ToArray();
		}
	}
}
