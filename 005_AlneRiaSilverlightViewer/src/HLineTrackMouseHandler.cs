/*
 * Draws a polyline interactively. VerticeOverlay holds one point feature: the first click, later
 * replaced by the cursor position. ProcessOverlay holds the line being drawn. Clicks add vertices,
 * mouse moves drag the line's last point, and a double-click ends the track. Ending clears both
 * temporary overlays, adds the finished line to FeatureOverlay and raises OnTrackFinished. Each
 * handler stops the event from falling through and asks for a redraw.
 */
using AlneRia.Core;

namespace AlneRia.SilverlightViewer {
    public class HLineTrackMouseHandler : HTrackMouseHandler {

        public HLineTrackMouseHandler() {
        }

        protected override HMouseToolResult ViewerMouseLeftClickCore(HMouseToolEventArgs args) {

            HMouseToolResult result = base.ViewerMouseLeftClickCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

            HPoint point = new HPoint(args.WorldX, args.WorldY);
            // First click: only a vertex marker exists, and no line yet.
            if (this.VerticeOverlay.InternalFeatures.Count == 0) {
                this.VerticeOverlay.InternalFeatures.Add(new HFeature(point));
            }
            else if (ProcessOverlay.InternalFeatures.Count == 0) {
                HPoint lastPoint = (HPoint)this.VerticeOverlay.InternalFeatures[0].Shape;
                HLineString lineString = new HLineString();
                lineString.Points.Add(lastPoint);
                lineString.Points.Add(point);
                this.ProcessOverlay.InternalFeatures.Add(new HFeature(lineString));
            }
            else {
                // The click is appended to the line held by the first process feature. A further
                // feature wrapping that same line instance is also added, so later features share
                // one point list.
                HLineString lineString = (HLineString)this.ProcessOverlay.InternalFeatures[0].Shape;
                lineString.Points.Add(point);
                this.ProcessOverlay.InternalFeatures.Add(new HFeature(lineString));
            }
            return result;
        }

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args) {
            HMouseToolResult result = base.ViewerMouseMoveCore(args);
            // Moves before the first click change nothing, and the event is left as the base
            // produced it.
            if (this.VerticeOverlay.InternalFeatures.Count != 0) {
                result.IsEventFallThrough = false;
                result.IsRedraw = true;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

                HPoint point = new HPoint(args.WorldX, args.WorldY);
                if (ProcessOverlay.InternalFeatures.Count != 0) {
                    HLineString lineString = (HLineString)this.ProcessOverlay.InternalFeatures[0].Shape;
                    // The last point follows the cursor. With a line [A, B] and the cursor at C,
                    // the line becomes [A, C]. After a click appends D, the next move replaces D.
                    lineString.Points[lineString.Points.Count - 1] = point;
                    this.VerticeOverlay.InternalFeatures[0].Shape = point;
                }
                else {
                    // The first move after the first click creates the line from the clicked
                    // vertex to the cursor, and the marker moves to the cursor.
                    HPoint lastPoint = (HPoint)this.VerticeOverlay.InternalFeatures[0].Shape;
                    this.VerticeOverlay.InternalFeatures[0].Shape = point;
                    HLineString lineString=new HLineString();
                    lineString.Points.Add(lastPoint);
                    lineString.Points.Add(point);
                    this.ProcessOverlay.InternalFeatures.Add(new HFeature(lineString));
                }
            }
            return result;
        }

        protected override HMouseToolResult ViewerMouseLeftDoubleClickCore(HMouseToolEventArgs args) {
            HMouseToolResult result = base.ViewerMouseLeftDoubleClickCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

            HPoint point = new HPoint(args.WorldX, args.WorldY);
            HLineString lineString = null;
            // Only when something was tracked is a line produced. The double-click point is
            // appended to the last process feature's line, or it forms a two-point line from the
            // stored vertex.
            if (this.VerticeOverlay.InternalFeatures.Count != 0 || this.ProcessOverlay.InternalFeatures.Count != 0) {
                if (ProcessOverlay.InternalFeatures.Count != 0) {
                    lineString = (HLineString)this.ProcessOverlay.InternalFeatures[this.ProcessOverlay.InternalFeatures.Count - 1].Shape;
                    lineString.Points.Add(point);
                }
                else {
                    HPoint lastPoint = (HPoint)this.VerticeOverlay.InternalFeatures[0].Shape;
                    lineString = new HLineString();
                    lineString.Points.Add(lastPoint);
                    lineString.Points.Add(point);
                }
            }
            // Both temporary overlays are emptied even when nothing was tracked. In that case
            // nothing is added and no event is raised.
            this.ProcessOverlay.InternalFeatures.Clear();
            this.VerticeOverlay.InternalFeatures.Clear();

            if (lineString != null) {
                HFeature feature = new HFeature(lineString);
                this.FeatureOverlay.InternalFeatures.Add(feature);
                OnTrackFinished(new HTrackFinishedEventArgs(feature));
            }
            return result;
        }
    }
}
