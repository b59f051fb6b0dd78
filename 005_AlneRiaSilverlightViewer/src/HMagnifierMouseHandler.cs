/*
 * Turns mouse moves into a magnifier view. Each move places the magnifier tool at the cursor's
 * screen position and computes a square world extent centred on the cursor at a finer resolution.
 * It then redraws every overlay of the tool into the magnifier canvas. The map options handed to
 * the overlays copy the parent map's unit and client scales and a deep clone of its viewport
 * extent, with the canvas size m_MagnifierSize.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HMagnifierMouseHandler : HMouseHandler
    {
        private int m_MagnifierZoom = 1;

        private const double m_MagnifierHeight = 256;
        private const double m_MagnifierWidth = 256;
        private const double m_MagnifierDisplaySize = 128;
        private const double m_MagnifierSize = 128;

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            var result = base.ViewerMouseMoveCore(args);

            MagnifierTool.SetValue(Canvas.LeftProperty, args.ScreenX);
            MagnifierTool.SetValue(Canvas.TopProperty, args.ScreenY);

            var rawResolution = HCalculator.ConvertToResolution(args.Scale, args.MapUnit);
            // Each zoom step halves the resolution; with zoom 1, a raw 10 world units per pixel
            // becomes 5, so the view shows twice the detail.
            var drawingResolution = rawResolution * Math.Pow(2, -m_MagnifierZoom);
            var drawingExtent = GetMagnifierExtent(
                new HPoint(args.WorldX, args.WorldY), drawingResolution);
            var mapOptions = CreateMagnifierOptions();

            if (MagnifierCanvas != null)
            {
                // Each overlay element is added to the canvas only once, but it is re-initialised
                // and drawn again on every move.
                foreach (var overlay in this.Overlays)
                {
                    if (!MagnifierCanvas.Children.Contains(overlay.Element))
                    {
                        MagnifierCanvas.Children.Add(overlay.Element);
                    }

                    overlay.Init(mapOptions);
                    overlay.Draw(drawingExtent);
                }
            }

            return result;
        }

        private HMapOptions CreateMagnifierOptions()
        {
            var result = new HMapOptions
                {
                    ActualWidth = m_MagnifierSize,
                    ActualHeight = m_MagnifierSize,
                    MapUnit = this.ParentMap.MapUnit,
                    ViewportExtent = (HRectangle)this.ParentMap.ViewportExtent.CloneDeep(),
                    ParentMap = this.ParentMap,
                };

            // Cleared first so that the options hold only the parent map's scales.
            result.ClientScales.Clear();

            foreach (double scale in this.ParentMap.ClientScales)
            {
                result.ClientScales.Add(scale);
            }

            return result;
        }

        private static HRectangle GetMagnifierExtent(HPoint anchorPoint, double resolution)
        {
            // Example: cursor at (1000, 2000) with resolution 5 gives a half-size of 128 × 5 × 0.5
            // = 320, so left 680, right 1320, top 2320, bottom 1680; top is the larger Y.
            var left = anchorPoint.X - m_MagnifierSize * resolution * 0.5;
            var top = anchorPoint.Y + m_MagnifierSize * resolution * 0.5;
            var right = anchorPoint.X + m_MagnifierSize * resolution * 0.5;
            var bottom = anchorPoint.Y - m_MagnifierSize * resolution * 0.5;

            return new HRectangle(left, top, right, bottom);
        }

        protected HMagnifierTool MagnifierTool
        {
            // The cast throws if the handler's parent tool is not an HMagnifierTool.
            get { return (HMagnifierTool)ParentTool; }
        }

        protected Canvas MagnifierCanvas
        {
            get { return MagnifierTool.MagnifierCanvas; }
        }

        protected HKeyedCollection<HOverlay> Overlays
        {
            get { return MagnifierTool.Overlays; }
        }
    }
}
