/*
 * Drives a magnifier: on each mouse move it places the parent HMagnifierTool at the pointer and
 * redraws that tool's overlays for a small square of the map around the pointer's world position,
 * zoomed in by zoomLevelOffset levels. The handler keeps no state between moves. Each move builds
 * fresh map options from the parent map and reinitialises every overlay before drawing it.
 */
using System;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示放大镜鼠标处理器的工具。
    /// </summary>
    public class HMinimapMouseHandler : HMouseHandler
    {
        /// <summary>
        /// Side of the magnified square in pixels, used to size the world extent; width and height
        /// size the overlays' drawing surface.
        /// </summary>
        private const double squareSize = 128d;
        private const double width = 128d;
        private const double height = 128d;

        /// <summary>
        /// 放大的级数
        /// </summary>
        private int zoomLevelOffset = 1;

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseMoveCore(args);

            MagnifierTool.SetValue(Canvas.LeftProperty, args.ScreenX);
            MagnifierTool.SetValue(Canvas.TopProperty, args.ScreenY);

            // calc extent
            double resolution = HCalculator.ConvertToResolution(args.Scale, args.MapUnit);
            // Each offset level halves the resolution: with offset 1 and 10 map units per pixel, 5
            // units per pixel are used, so the 128-pixel square spans 640 map units.
            double scale = resolution * Math.Pow(2d, -this.zoomLevelOffset);
            HRectangle minimapExtent = this.CalculateExtent(new HPoint(args.WorldX, args.WorldY), scale);
            HMapOptions options = this.CreateLittleMapOptions();

            // draw overlays
            foreach (HOverlay item in this.Overlays)
            {
                item.Init(options);
                item.Draw(minimapExtent);
            }

            return result;
        }

        private HRectangle CalculateExtent(HPoint point, double scale)
        {
            // The extent reaches half of squareSize pixels, times the given resolution, to each
            // side of the point.
            double left = point.X - squareSize * scale * 0.5;
            double bottom = point.Y + squareSize * scale * 0.5;
            double right = point.X + squareSize * scale * 0.5;
            double top = point.Y - squareSize * scale * 0.5;
            return new HRectangle(left, bottom, right, top);
        }

        private HMapOptions CreateLittleMapOptions()
        {
            HMapOptions options = new HMapOptions()
            {
                ActualWidth = HMinimapMouseHandler.width,
                ActualHeight = HMinimapMouseHandler.height,
                MapUnit = this.ParentMap.MapUnit,
                ViewportExtent = (HRectangle)this.ParentMap.ViewportExtent.CloneDeep(),
                ParentMap = this.ParentMap
            };

            // The options' scale list is emptied and refilled from the parent map, so it holds the
            // map's scales in the same order.
            options.ClientScales.Clear();

            foreach (double scale in this.ParentMap.ClientScales)
            {
                double clientScale = (double)scale;
                options.ClientScales.Add(clientScale);
            }

            return options;
        }

        protected HMagnifierTool MagnifierTool
        {
            get
            {
                // The parent tool must be an HMagnifierTool, or this cast throws an
                // InvalidCastException.
                return (HMagnifierTool)this.ParentTool;
            }
        }

        protected Canvas MagnifierCanvas
        {
            get
            {
                return this.MagnifierTool.MagnifierCanvas;
            }
        }

        protected HKeyedCollection<HOverlay> Overlays
        {
            get
            {
                return this.MagnifierTool.Overlays;
            }
        }
    }
}
