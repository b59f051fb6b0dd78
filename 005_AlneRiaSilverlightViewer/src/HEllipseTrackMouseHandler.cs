/*
 * Lets the user drag out an ellipse on the map: pressing the left button fixes the centre, moving
 * redraws a preview ellipse, and releasing adds the ellipse as a polygon feature and raises the
 * track-finished event. The start point is kept in a field and marked in VerticeOverlay, while
 * ProcessOverlay holds the preview. Both overlays are emptied on release, so each
 * press-drag-release adds at most one feature.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HEllipseTrackMouseHandler:HTrackMouseHandler
    {
        /// <summary>
        /// Set on button down and cleared on button up; mouse moves draw a preview only while it is
        /// true.
        /// </summary>
        private bool isTracking = false;
        private HPoint startPoint = null;

        #region 构造函数

        public HEllipseTrackMouseHandler()
        {
        }

        #endregion

        protected override HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            this.isTracking = true;

            HMouseToolResult result = base.ViewerMouseLeftButtonDownCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

            // Only the first press of a gesture, when no vertex marker exists yet, sets the
            // centre; a press while a marker remains keeps the earlier centre.
            if (this.VerticeOverlay.InternalFeatures.Count == 0)
            {
                this.startPoint = new HPoint(args.WorldX, args.WorldY);
                this.VerticeOverlay.InternalFeatures.Add(
                    new HFeature(this.startPoint));
            }

            return result;
        }

        protected override HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseLeftButtonUpCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

            HPoint finishPoint = new HPoint(args.WorldX, args.WorldY);
            // ProcessOverlay is only filled by a mouse move, so a press and release with no
            // movement adds no feature and fires no event.
            if (this.ProcessOverlay.InternalFeatures.Count != 0)
            {
                HEllipse ellipse = this.CreateEllipse(finishPoint);
                HFeature newFeature = new HFeature(ellipse.ToPolygon());
                this.FeatureOverlay.InternalFeatures.Add(newFeature);
                this.OnTrackFinished(new HTrackFinishedEventArgs(newFeature));
            }

            // Both overlays are emptied whether or not a feature was added, so the next press
            // records a new centre.
            this.ProcessOverlay.InternalFeatures.Clear();
            this.VerticeOverlay.InternalFeatures.Clear();
            this.isTracking = false;
            return result;
        }

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseMoveCore(args);

            if (this.isTracking && this.VerticeOverlay.InternalFeatures.Count != 0)
            {
                result.IsEventFallThrough = false;
                result.IsRedraw = true;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

                HPoint finishPoint = new HPoint(args.WorldX, args.WorldY);
                HEllipse ellipse = this.CreateEllipse(finishPoint);
                this.ProcessOverlay.InternalFeatures.Clear();
                this.ProcessOverlay.InternalFeatures.Add(
                    new HFeature(ellipse.ToPolygon()));
                // The vertex marker follows the cursor, while the centre itself stays in
                // startPoint.
                this.VerticeOverlay.InternalFeatures[0].Shape = finishPoint;
            }

            return result;
        }

        /// <summary>
        /// 根据终点创建椭圆。
        /// </summary>
        /// <param name="finishPoint">终点。</param>
        /// <returns>创建的椭圆。</returns>
        /// <remarks>
        /// 以起始点为中心，终点决定椭圆的宽和高。
        /// </remarks>
        private HEllipse CreateEllipse(HPoint finishPoint)
        {
            // The start point is the centre and the cursor offset gives the half-axes: start (10,
            // 20) and finish (13, 16) give an ellipse of width 6 and height 8 centred on (10, 20);
            // a finish on the same horizontal line gives height 0.
            return new HEllipse(this.startPoint,Math.Abs(finishPoint.X-this.startPoint.X)*2,
                Math.Abs(finishPoint.Y-this.startPoint.Y)*2);
        }
    }
}
