/*
 * Lets the user draw a circle in world coordinates by pressing, dragging and releasing the left
 * mouse button. The first press records the centre in _center and places a vertex marker in
 * VerticeOverlay. Each move while pressed replaces ProcessOverlay's single preview polygon and
 * moves that marker to the cursor. Release turns the last cursor position into a finished polygon
 * in FeatureOverlay and raises the track-finished event, then clears both temporary overlays and
 * _mouseDown. The three handlers share _mouseDown, _center and the overlays, so they rely on the
 * press, move, release order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 用于进行圆形跟踪的鼠标处理对象。
    /// </summary>
    public class HCircleTrackMouseHandler : HTrackMouseHandler
    {
        private bool _mouseDown = false;
        private HPoint _center;

        /// <summary>
        /// 初始化HCircleTrackMouseHandler的新实例。
        /// </summary>
        public HCircleTrackMouseHandler()
        {
        }

        /// <summary>
        ///	继承自HTrackMouseHandler的ViewerMouseLeftButtonDownCore事件。在此次事件中处理鼠标的点击事件，以及鼠标点击事件的事件回传内容。
        /// </summary>
        protected override HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            _mouseDown = true;
            HMouseToolResult result = base.ViewerMouseLeftButtonDownCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

            // The centre is set only when no vertex exists yet; release clears VerticeOverlay, so
            // each new press starts a fresh circle.
            if (VerticeOverlay.InternalFeatures.Count == 0)
            {
                _center = new HPoint(args.WorldX, args.WorldY);
                VerticeOverlay.InternalFeatures.Add(new HFeature(_center));
            }
            return result;
        }

        /// <summary>
        ///	继承自HTrackMouseHandler的ViewerMouseLeftButtonUpCore事件。在此次事件中处理鼠标弹出时候，鼠标事件的事件回传内容。
        /// </summary>
        protected override HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseLeftButtonUpCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

            HPoint worldPoint = new HPoint(args.WorldX, args.WorldY);
            // ProcessOverlay is filled only by a move while pressed, so a click with no drag
            // produces no feature and raises no event.
            if (ProcessOverlay.InternalFeatures.Count != 0)
            {
                HEllipse ell = InternalGetEllipse(worldPoint);
                HFeature feature = new HFeature(ell.ToPolygon());
                this.FeatureOverlay.InternalFeatures.Add(feature);
                OnTrackFinished(new HTrackFinishedEventArgs(feature));
            }
            // Both temporary overlays are emptied whether or not a circle was finished, so the
            // next press starts from an empty state.
            ProcessOverlay.InternalFeatures.Clear();
            VerticeOverlay.InternalFeatures.Clear();
            _mouseDown = false;
            return result;
        }

        /// <summary>
        /// 继承自HTrackMouseHandler的ViewerMouseMoveCore事件。在此事件中处理鼠标的移动事件，以及鼠标移动结束后鼠标事件的事件回传内容。
        /// </summary>
        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseMoveCore(args);
            // Moves with the button up, or before a centre exists, return the base result
            // untouched.
            if (_mouseDown && VerticeOverlay.InternalFeatures.Count != 0)
            {
                result.IsEventFallThrough = false;
                result.IsRedraw = true;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

                HPoint worldPoint = new HPoint(args.WorldX, args.WorldY);
                HEllipse ell = InternalGetEllipse(worldPoint);

                ProcessOverlay.InternalFeatures.Clear();
                ProcessOverlay.InternalFeatures.Add(new HFeature(ell.ToPolygon()));

                // Only the marker follows the cursor; _center is left unchanged, so the preview
                // stays centred on the press point.
                VerticeOverlay.InternalFeatures[0].Shape = worldPoint;
            }
            return result;
        }

        /// <summary>
        /// Both axes get the same size, which is twice the straight distance from _center to
        /// endPoint. Doubling each component before the root gives the same result as doubling the
        /// distance: centre (0,0) and end (3,4) give 6 and 8, so 10 is passed for both axes.
        /// </summary>
        private HEllipse InternalGetEllipse(HPoint endPoint)
        {
            double distanceX = Math.Abs(endPoint.X - _center.X) * 2.0;
            double distanceY = Math.Abs(endPoint.Y - _center.Y) * 2.0;
            double distance = Math.Sqrt(distanceX * distanceX + distanceY * distanceY);

            return new HEllipse(_center, distance, distance);
        }
    }
}
