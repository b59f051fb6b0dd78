/*
 * Draws a rectangle by dragging. Pressing the button stores the anchor point in VerticeOverlay and
 * sets m_DrawFlag. Each move while the flag is set replaces the ProcessOverlay feature with a
 * rectangle polygon between the anchor and the cursor. Releasing the button builds the final
 * rectangle, adds it to FeatureOverlay, raises TrackFinished, then clears both track overlays and
 * the flag.
 */
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HRectangleTrackMouseHandler : HTrackMouseHandler
    {
        private bool m_DrawFlag;

        protected override HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            m_DrawFlag = true;

            var result = base.ViewerMouseLeftButtonDownCore(args);
            result.IsEventFallThrough= false;
            result.IsRedraw = true;

            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

            var vertice = new HPoint(args.WorldX, args.WorldY);

            // The anchor is added only when no vertex is stored yet.
            if (VerticeOverlay.InternalFeatures.Count == 0)
            {
                VerticeOverlay.InternalFeatures.Add(
                    new HFeature(vertice));
            }

            return result;
        }

        protected override HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            var result = base.ViewerMouseLeftButtonUpCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;

            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

            var vertice = new HPoint(args.WorldX, args.WorldY);

            // If the button is released with no move in between, there is no process feature and
            // no rectangle is produced, but the overlays are still cleared.
            if (ProcessOverlay.InternalFeatures.Count > 0)
            {
                var polygon = 
                    (HPolygon)ProcessOverlay.InternalFeatures[0].Shape;
                // The start point is taken from the process polygon's first ring point, not from
                // VerticeOverlay, because every move overwrites that vertex with the cursor
                // position.
                var startPoint = polygon.OuterRing.Points[0];

                var extent = new HRectangle(startPoint, vertice);
                var feature = new HFeature(extent.ToPolygon());               

                FeatureOverlay.InternalFeatures.Add(feature);
                OnTrackFinished(new HTrackFinishedEventArgs(feature));
            }

            ProcessOverlay.InternalFeatures.Clear();
            VerticeOverlay.InternalFeatures.Clear();

            // Clearing the flag stops later moves without a pressed button from drawing a
            // rectangle.
            m_DrawFlag = false;

            return result;
        }

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            var result = base.ViewerMouseMoveCore(args);

            if (m_DrawFlag && VerticeOverlay.InternalFeatures.Count > 0)
            {
                result.IsEventFallThrough = false;
                result.IsRedraw = true;

                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

                var mouseMovePoint = new HPoint(args.WorldX, args.WorldY);

                if (ProcessOverlay.InternalFeatures.Count > 0)
                {
                    var polygon =
                        (HPolygon)ProcessOverlay.InternalFeatures[0].Shape;
                    var startPoint = polygon.OuterRing.Points[0];

                    var extent = new HRectangle(startPoint, mouseMovePoint);

                    ProcessOverlay.InternalFeatures.Clear();
                    ProcessOverlay.InternalFeatures.Add(
                        new HFeature(extent.ToPolygon()));
                }
                else
                {
                    // On the first move, the anchor is still the press point stored in
                    // VerticeOverlay.
                    var startPoint = 
                        (HPoint)VerticeOverlay.InternalFeatures[0].Shape;

                    var extent = new HRectangle(startPoint, mouseMovePoint);

                    ProcessOverlay.InternalFeatures.Clear();
                    ProcessOverlay.InternalFeatures.Add(
                        new HFeature(extent.ToPolygon()));
                }

                VerticeOverlay.InternalFeatures[0].Shape = mouseMovePoint;
            }

            return result;
        }
    }
};
