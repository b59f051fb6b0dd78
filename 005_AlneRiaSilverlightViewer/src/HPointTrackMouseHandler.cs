/*
 * Lets the user place a single point: while the left button is held, a marker in VerticeOverlay
 * follows the cursor, and releasing or clicking adds the point to FeatureOverlay and raises the
 * track-finished event. The isTracking flag links the steps. A release always commits and clears
 * the flag, so a click that arrives after it finds tracking over and adds nothing.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HPointTrackMouseHandler : HTrackMouseHandler
    {
        private bool isTracking = false;

        #region 构造函数

        public HPointTrackMouseHandler()
        {
        }

        #endregion

        protected override HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            this.isTracking = true;
            HMouseToolResult result = base.ViewerMouseLeftButtonDownCore(args);

            HPoint point = new HPoint(args.WorldX, args.WorldY);
            // The marker is added without clearing the overlay; the next move or release empties
            // it.
            this.VerticeOverlay.InternalFeatures.Add(new HFeature(point));

            result.IsRedraw = true;
            result.IsEventFallThrough = false;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

            return result;
        }

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseMoveCore(args);

            if (this.isTracking)
            {
                // The marker is rebuilt at the cursor on every move, so VerticeOverlay holds one
                // point while tracking.
                this.VerticeOverlay.InternalFeatures.Clear();

                HPoint point = new HPoint(args.WorldX, args.WorldY);
                this.VerticeOverlay.InternalFeatures.Add(
                    new HFeature(point));

                result.IsRedraw = true;
                result.IsEventFallThrough = false;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;
            }

            return result;
        }

        protected override HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseLeftButtonUpCore(args);

            // The committed point comes from the release position, not the press position, so
            // dragging changes where it lands.
            this.VerticeOverlay.InternalFeatures.Clear();

            HPoint point = new HPoint(args.WorldX, args.WorldY);
            HFeature feature = new HFeature(point);
            this.FeatureOverlay.InternalFeatures.Add(feature);

            this.isTracking = false;

            result.IsRedraw = true;
            result.IsEventFallThrough = false;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;
            this.OnTrackFinished(new HTrackFinishedEventArgs(feature));

            return result;
        }

        protected override HMouseToolResult ViewerMouseLeftClickCore(HMouseToolEventArgs args)
        {
            // When not tracking, the click is consumed with no redraw and no new feature.
            if (!this.isTracking)
            {
                // The button's release, which comes before the click, has already finished this point.
                return new HMouseToolResult { IsEventFallThrough = false };
            }

            // Otherwise the click commits the point in the same way a release does.
            HMouseToolResult result = base.ViewerMouseLeftClickCore(args);

            this.VerticeOverlay.InternalFeatures.Clear();

            HPoint point = new HPoint(args.WorldX, args.WorldY);
            HFeature feature = new HFeature(point);
            this.FeatureOverlay.InternalFeatures.Add(feature);

            this.isTracking = false;

            result.IsRedraw = true;
            result.IsEventFallThrough = false;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;
            this.OnTrackFinished(new HTrackFinishedEventArgs(feature));

            return result;
        }
    }
}
