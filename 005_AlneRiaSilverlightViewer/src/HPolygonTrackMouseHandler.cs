/*
 * Builds a polygon from clicks. VerticeOverlay holds one point feature that follows the cursor,
 * and ProcessOverlay holds the shape in progress. That shape starts as a two-point line string and
 * becomes a closed polygon ring after the next click. In the ring, the point before last is the
 * rubber-band vertex that tracks the mouse, and the last point closes the ring. A double-click
 * fixes that vertex, clears both track overlays, adds the polygon to FeatureOverlay and raises
 * TrackFinished.
 */
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HPolygonTrackMouseHandler : HTrackMouseHandler
    {
        protected override HMouseToolResult ViewerMouseLeftClickCore(HMouseToolEventArgs args)
        {
            var result = base.ViewerMouseLeftClickCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;

            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

            var vertice = new HPoint(args.WorldX, args.WorldY);

            // The first click only records the starting vertex.
            if (VerticeOverlay.InternalFeatures.Count == 0)
            {
                VerticeOverlay.InternalFeatures.Add(new HFeature(vertice));
            }
            else if (ProcessOverlay.InternalFeatures.Count == 0)
            {
                var point = 
                    (HPoint)VerticeOverlay.InternalFeatures[0].Shape;

                var lineString = new HLineString();
                
                lineString.Points.Add(point);
                lineString.Points.Add(vertice);

                ProcessOverlay.InternalFeatures.Add(new HFeature(lineString));
            }
            else
            {
                var processLineString = 
                    ProcessOverlay.InternalFeatures[0].Shape as HLineString;
                var processPolygon =
                    ProcessOverlay.InternalFeatures[0].Shape as HPolygon;

                // Second click after moving: line [v0, m] becomes ring [v0, m, click, v0 copy],
                // and the click becomes the moving vertex at Count-2.
                if (processLineString != null)
                {
                    var polygon = new HPolygon();

                    foreach (var point in processLineString.Points)
                    {
                        polygon.OuterRing.Points.Add(point);
                    }

                    polygon.OuterRing.Points.Add(vertice);
                    polygon.OuterRing.Points.Add(
                        (HPoint)processLineString.Points[0].CloneDeep());

                    ProcessOverlay.InternalFeatures.Clear();
                    ProcessOverlay.InternalFeatures.Add(new HFeature(polygon));
                }
                else if (processPolygon != null)
                {
                    // Inserting at Count-2 fixes the new vertex and pushes the moving point back
                    // to stay just before the closing point; a 4-point ring [v0, a, b, v0] becomes
                    // [v0, a, new, b, v0], and the moving point is now index 3.
                    processPolygon.OuterRing.Points.Insert(
                        processPolygon.OuterRing.Points.Count - 2, vertice);
                }
            }
            
            return result;
        }

        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            var result = base.ViewerMouseMoveCore(args);

            // Before any click there is nothing to track, so the move is left to the base handler.
            if (VerticeOverlay.InternalFeatures.Count > 0)
            {
                result.IsEventFallThrough = false;
                result.IsRedraw = true;

                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

                var mouseMovePoint = new HPoint(args.WorldX, args.WorldY);

                if (ProcessOverlay.InternalFeatures.Count > 0)
                {
                    var processLineString =
                        ProcessOverlay.InternalFeatures[0].Shape as HLineString;
                    var processPolygon =
                        ProcessOverlay.InternalFeatures[0].Shape as HPolygon;

                    if (processLineString != null)
                    {
                        // In the line-string stage, the last point follows the mouse.
                        processLineString.Points[
                            processLineString.Points.Count - 1] = mouseMovePoint;
                    }
                    else if (processPolygon != null)
                    {
                        // In the polygon stage, the point before the closing point follows the
                        // mouse, and the ring stays closed.
                        processPolygon.OuterRing.Points[
                            processPolygon.OuterRing.Points.Count - 2] = mouseMovePoint;
                    }
                }
                else
                {
                    // On the first move after the first click, a line string from that click to
                    // the cursor is started.
                    var vertice = (HPoint)VerticeOverlay.InternalFeatures[0].Shape;
                    VerticeOverlay.InternalFeatures[0].Shape = mouseMovePoint;

                    var lineString = new HLineString();

                    lineString.Points.Add(vertice);
                    lineString.Points.Add(mouseMovePoint);

                    ProcessOverlay.InternalFeatures.Add(new HFeature(lineString));
                }

                VerticeOverlay.InternalFeatures[0].Shape = mouseMovePoint;
            }

            return result;
        }

        protected override HMouseToolResult ViewerMouseLeftDoubleClickCore(HMouseToolEventArgs args)
        {
            var result = base.ViewerMouseLeftDoubleClickCore(args);
            result.IsEventFallThrough = false;
            result.IsRedraw = true;

            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

            var vertice = new HPoint(args.WorldX, args.WorldY);
            HPolygon polygon = null;

            // With only a line string, as after a single click, the result is the triangle [v0, m,
            // double-click point, v0]; with a polygon, the moving vertex is fixed at the
            // double-click point.
            if (ProcessOverlay.InternalFeatures.Count > 0)
            {
                var processPolygon = 
                    ProcessOverlay.InternalFeatures[0].Shape as HPolygon;
                var processLineString =
                    ProcessOverlay.InternalFeatures[0].Shape as HLineString;

                if (processLineString != null)
                {
                    polygon = new HPolygon();

                    foreach (var point in processLineString.Points)
                    {
                        polygon.OuterRing.Points.Add(point);
                    }

                    polygon.OuterRing.Points.Add(vertice);
                    polygon.OuterRing.Points.Add(
                        processLineString.Points[0]);
                }
                else if (processPolygon != null)
                {
                    processPolygon.OuterRing.Points[
                        processPolygon.OuterRing.Points.Count - 2] = vertice;

                    polygon = processPolygon;
                }
            }

            // Both track overlays are cleared even when no polygon was built, so a double-click
            // with no shape in progress just resets the tracking.
            ProcessOverlay.InternalFeatures.Clear();
            VerticeOverlay.InternalFeatures.Clear();

            if (polygon != null)
            {
                var feature = new HFeature(polygon);

                FeatureOverlay.InternalFeatures.Add(feature);
                OnTrackFinished(new HTrackFinishedEventArgs(feature));
            }

            return result;
        }
    }
}
