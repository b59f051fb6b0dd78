/*
 * Lets the user select a map feature and then drag, rotate, resize or reshape it with the mouse. A
 * left click hit-tests FeatureOverlay and moves the hit feature into ProcessOverlay, where it is
 * edited. Handle features are then built in VerticeOverlay: a "Drag" handle at the envelope
 * centroid, a "Resize" handle at the envelope's lower-right point, and one handle per vertex.
 * Button down picks a handle, or picks a new feature after Clear() commits the old one. Mouse move
 * changes the shape; button up rebuilds the handles, or for point types commits at once. The
 * handler fields carry this state between the calls, and each event returns early when all four
 * capabilities are switched off.
 */
using System;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 控制图形属性修改的HMouseHandler。
    /// </summary>
    public class HModifyMouseHandler : HMouseHandler
    {
        /// <summary>
        /// Hit-test tolerance in screen pixels; it is turned into world units per event by
        /// multiplying by the current resolution.
        /// </summary>
        private const double clickPixelLength = 10;
        /// <summary>
        /// Feature being edited; while selected it sits in ProcessOverlay, not FeatureOverlay. For
        /// a split multipoint it is the single-point piece under the cursor.
        /// </summary>
        private HFeature hitFeature;
        /// <summary>
        /// Handle under the cursor between button down and button up. Reshape code also moves its
        /// shape along with the vertex, so that later moves can find that vertex again by value.
        /// </summary>
        private HFeature hitControlPoint;
        /// <summary>
        /// Last world position used for dragging; DragFeature advances it by each offset it
        /// applies.
        /// </summary>
        private HPoint previousPoint;
        /// <summary>
        /// Resize handle position at the last mouse move; the next move measures rotation and scale
        /// from it.
        /// </summary>
        private HPoint handledPoint;
        private double zerothXAxisAngle;
        private HFeature historyFeature;
        /// <summary>
        /// Chooses what RedrawCore refreshes: RedrawBoth after selection changes,
        /// RedrawTrackOverlay during a drag and after button up on line or area features.
        /// </summary>
        private HHandlerRedrawMode handlerRedrawMode;
        /// <summary>
        /// 完成修改时触发的事件。
        /// </summary>
        public event EventHandler<HModifyFinishedEventArgs> ModifyFinished;
        /// <summary>
        /// 触发ModifyFinished事件。
        /// </summary>
        /// <param name="trackedFeature">正在被处理或已经被处理过的HFeature对象。</param>
        public void OnModifyFinished(HFeature trackedFeature)
        {
            // Routes through the virtual core so that subclasses can hook in while the cancel
            // handling stays in one place.
            OnModifyFinishedCore(trackedFeature);
        }
        /// <summary>
        /// 如果继承者处理了该事件，请务必调用一次基类的OnModifyFinishedCore。
        /// </summary>
        /// <param name="modifiedFeature">正在被处理或已经被处理过的HFeature对象。</param>
        protected virtual void OnModifyFinishedCore(HFeature modifiedFeature)
        {
            // Copies the delegate to a local so the null check and the call see the same
            // subscriber list. With no subscriber, no args are created and no cancel can happen.
            var handler = ModifyFinished;
            if (handler != null)
            {
                var args = new HModifyFinishedEventArgs(modifiedFeature);
                handler(this, args);

                //如果IsCanceled为真，则撤销对该Feature的改动
                if (args.IsCanceled && FeatureOverlay.InternalFeatures.Count > 0)
                {
                    FeatureOverlay.InternalFeatures[FeatureOverlay.InternalFeatures.Count - 1] = historyFeature;
                }
            }
        }

        protected override void RedrawCore()
        {
            base.RedrawCore();
            // Passes the current redraw mode and all three overlays, so the events below control
            // the refresh only by setting HandlerRedrawMode.
            RefreshOverlays(this.HandlerRedrawMode, this.ProcessOverlay, this.FeatureOverlay, this.VerticeOverlay);
        }
        protected override HMouseToolResult ViewerMouseLeftClickCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseLeftClickCore(args);
            // With no capability enabled, the base result is returned untouched and the click
            // falls through to other handlers.
            if (!this.IsDragable && !IsResizable && !IsRotatable && !IsReshapeable)
            {
                return result;
            }
            HPoint point = new HPoint(args.WorldX, args.WorldY);
            this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;
            // The click is consumed and a full redraw is requested even when nothing is hit,
            // because Clear() below may have moved a feature back to FeatureOverlay.
            result.IsRedraw = true;
            result.IsEventFallThrough = false;

            // Commits any feature still being edited and drops old handles before the new hit
            // test.
            Clear();
            // Example: with a resolution of 0.5 world units per pixel, worldLength is 10 * 0.5 =
            // 5.
            double worldLength = clickPixelLength * HCalculator.GetResolution(args.Extent, args.ViewerWidth, args.ViewerHeight);
            // A click at (100, 200) with worldLength 5 gives a square with corners (95, 205) and
            // (105, 195), 2 * worldLength wide and centred on the click.
            HRectangle rect = new HRectangle(point.X - worldLength, point.Y + worldLength, point.X + worldLength, point.Y - worldLength);

            hitFeature = HitTestFeature(rect);
            if (hitFeature != null)
            {
                // Point and multipoint features get no handles on click; they are dragged directly
                // from button down, so the selection is dropped here.
                if (hitFeature.WellKnownType == HWellKnownType.Point || hitFeature.WellKnownType == HWellKnownType.Multipoint)
                {
                    hitFeature = null;
                }
                else
                {
                    // Handles are added in the order Drag, Resize, vertices. HitTestController
                    // returns the first match, so the Drag handle wins where handles overlap.
                    CallDragTracker(hitFeature);
                    CallRotateResizeTracker(hitFeature);
                    CallReshapeTracker(hitFeature);

                    // Moving the feature between overlays marks it as being edited; Clear() later
                    // moves it back.
                    FeatureOverlay.InternalFeatures.Remove(hitFeature);
                    ProcessOverlay.InternalFeatures.Add(hitFeature);
                }
            }
            return result;
        }
        protected override HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseLeftButtonDownCore(args);
            if (!this.IsDragable && !IsResizable && !IsRotatable && !IsReshapeable)
            {
                return result;
            }
            HPoint point = new HPoint(args.WorldX, args.WorldY);
            double worldLength = clickPixelLength * HCalculator.GetResolution(args.Extent, args.ViewerWidth, args.ViewerHeight);
            HRectangle rect = new HRectangle(point.X - worldLength, point.Y + worldLength, point.X + worldLength, point.Y - worldLength);

            // A handle hit starts a handle gesture. Otherwise the press may select and start on a
            // new feature.
            hitControlPoint = HitTestController(rect);
            if (hitControlPoint != null)
            {
                // Handles built in this class are all HPoint features, so the cast holds for them.
                handledPoint = (HPoint)hitControlPoint.Shape;
                result.IsEventFallThrough = false;
                result.IsRedraw = true;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

                // Both values computed here depend on hitFeature already being selected, which is
                // when handles exist in VerticeOverlay.
                HPoint center = hitFeature.GetEnvelope().Centroid;
                this.previousPoint = point;
                this.zerothXAxisAngle = Math.Atan2(point.Y - center.Y, point.X - center.X) * 180 / Math.PI;
            }
            else
            {
                // Pressing away from every handle ends the current edit first, so only one feature
                // is in ProcessOverlay at a time.
                Clear();
                HFeature feature = HitTestFeature(rect);
                if (feature != null)
                {
                    result.IsEventFallThrough = false;
                    result.IsRedraw = true;
                    this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;

                    this.hitFeature = feature;

                    this.FeatureOverlay.InternalFeatures.Remove(hitFeature);
                    this.ProcessOverlay.InternalFeatures.Add(hitFeature);
                    // A point feature is dragged directly: recording the press position is enough
                    // for ViewerMouseMoveCore to apply offsets.
                    if (feature.WellKnownType == HWellKnownType.Point)
                    {
                        previousPoint = point;
                    }
                    else if (feature.WellKnownType == HWellKnownType.Multipoint)
                    {
                        previousPoint = point;
                        HMultipoint multipoint = (HMultipoint)feature.Shape;
                        // The whole multipoint added just above is removed again and replaced by
                        // one single-point feature per point, so a single point can be moved.
                        // Clear() merges them back on button up.
                        this.ProcessOverlay.InternalFeatures.Clear();
                        // Finds the member point nearest the press. If no member equals it,
                        // hitFeature stays the whole multipoint feature.
                        HPoint nearesetPoint = feature.Shape.GetClosestPointTo(point, ParentMap.MapUnit);
                        foreach (HPoint item in multipoint.Points)
                        {
                            HMultipoint tempMultipoint = new HMultipoint();
                            tempMultipoint.Points.Add(item);
                            HFeature tempFeature = new HFeature(tempMultipoint);
                            // Each piece gets the original's field values, so the merged feature
                            // rebuilt in Clear() keeps them.
                            CopySceneNodeProperties(feature, tempFeature);
                            this.ProcessOverlay.InternalFeatures.Add(tempFeature);
                            if (nearesetPoint.Equals(item))
                            {
                                hitFeature = tempFeature;
                            }
                        }
                    }
                    else if (IsReshapeable)
                    {
                        CallReshapeTracker(rect);
                    }
                }
            }
            return result;
        }
        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseMoveCore(args);
            if (!this.IsDragable && !IsResizable && !IsRotatable && !IsReshapeable)
            {
                return result;
            }
            HPoint point = new HPoint(args.WorldX, args.WorldY);
            // Point features are handled first because they have no handles: each move translates
            // the feature by the distance from previousPoint.
            if (hitFeature != null && hitFeature.WellKnownType == HWellKnownType.Point)
            {
                result.IsRedraw = true;
                result.IsEventFallThrough = false;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;
                if (this.previousPoint != null)
                {
                    double offsetX = args.WorldX - this.previousPoint.X;
                    double offsetY = args.WorldY - this.previousPoint.Y;
                    DragFeature(offsetX, offsetY);
                }
            }
            else if (hitFeature != null && hitFeature.WellKnownType == HWellKnownType.Multipoint)
            {
                result.IsRedraw = true;
                result.IsEventFallThrough = false;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;
                ModifyFeature(point);
            }
            else if (hitControlPoint != null)
            {
                result.IsRedraw = true;
                result.IsEventFallThrough = false;
                this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;

                // While a handle is dragged, VerticeOverlay holds only that handle; button up
                // rebuilds the full set around the new shape.
                this.VerticeOverlay.InternalFeatures.Clear();
                this.VerticeOverlay.InternalFeatures.Add(hitControlPoint);
                // Handle kind comes from the Id prefix given in CallDragTracker and
                // CallRotateResizeTracker. Vertex handles have neither prefix and fall to the
                // reshape branch.
                if (hitControlPoint.Id.StartsWith("Drag", StringComparison.OrdinalIgnoreCase))
                {
                    if (hitFeature != null)
                    {
                        double offsetX = args.WorldX - this.previousPoint.X;
                        double offsetY = args.WorldY - this.previousPoint.Y;
                        DragFeature(offsetX, offsetY);
                    }
                }
                else if (hitControlPoint.Id.StartsWith("Resize", StringComparison.OrdinalIgnoreCase))
                {
                    if (hitFeature != null)
                    {
                        HPoint center = hitFeature.GetEnvelope().Centroid;
                        // Sweep angle, in degrees, from the last handle position to the cursor
                        // around the envelope centroid. It is computed on every move, so the
                        // rotation builds up step by step.
                        float zerothXAxisAngle = CalculateRotateProcessedData(point, handledPoint, center);
                        if (IsRotatable)
                        {
                            hitFeature.Shape.Rotate(center, zerothXAxisAngle);
                        }
                        if (IsResizable)
                        {
                            // Resizing uses the distances of handledPoint and point from the same
                            // centre, so each move scales by the ratio since the previous move.
                            ResizeFeature(center, hitFeature, handledPoint, point);
                        }

                        // The cursor becomes the reference for the next move's angle and ratio.
                        handledPoint = point;

                    }

                }
                else//Reshape
                {
                    if (hitFeature != null)
                    {
                        ModifyFeature(point);
                    }
                }

                // Keeps the handle drawn under the cursor in every branch. Reshape code already
                // set it, and the drag and resize branches rely on this line.
                this.hitControlPoint.Shape = point;
            }
            return result;
        }
        protected override HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = base.ViewerMouseLeftButtonUpCore(args);
            if (!this.IsDragable && !IsResizable && !IsRotatable && !IsReshapeable)
            {
                return result;
            }
            // The gesture ends, so the next move no longer edits through a handle.
            this.hitControlPoint = null;
            if (this.hitFeature != null)
            {
                result.IsRedraw = true;
                // Point types are committed straight away: Clear() merges split multipoints back
                // and returns the feature to FeatureOverlay.
                if (hitFeature.WellKnownType == HWellKnownType.Point || hitFeature.WellKnownType == HWellKnownType.Multipoint)
                {
                    Clear();
                    this.hitFeature = null;
                    this.HandlerRedrawMode = HHandlerRedrawMode.RedrawBoth;
                }
                else
                {
                    this.HandlerRedrawMode = HHandlerRedrawMode.RedrawTrackOverlay;
                    // Line and area features stay selected in ProcessOverlay; their handles are
                    // rebuilt from the edited shape, so the Resize handle goes to the new envelope
                    // corner.
                    this.VerticeOverlay.InternalFeatures.Clear();

                    CallDragTracker(hitFeature);
                    CallRotateResizeTracker(hitFeature);
                    CallReshapeTracker(hitFeature);
                }
            }
            return result;
        }

        /// <summary>
        /// 缩放Feature。
        /// </summary>
        /// <param name="center">旋转的中心点，通常是形状对象的外接矩形的中心点。</param>
        /// <param name="sourceFeature">被缩放的源要素。</param>
        /// <param name="sourceControlPoint">拉伸开始时的控制点，长上一次计算旋转角度时的用到的控制点相同。</param>
        /// <param name="targetControlPoint">拉伸结束时的控制点。</param>
        protected void ResizeFeature(HPoint center, HFeature sourceFeature, HPoint sourceControlPoint, HPoint targetControlPoint)
        {
            // Public entry point for subclasses; the scaling itself is in the virtual core.
            ResizeFeatureCore(center, sourceFeature, sourceControlPoint, targetControlPoint);
        }
        /// <summary>
        /// 缩放Feature。
        /// </summary>
        /// <param name="center">旋转的中心点，通常是形状对象的外接矩形的中心点。</param>
        /// <param name="sourceFeature">被缩放的源要素。</param>
        /// <param name="sourceControlPoint">拉伸开始时的控制点，长上一次计算旋转角度时的用到的控制点相同。</param>
        /// <param name="targetControlPoint">拉伸结束时的控制点。</param>
        protected virtual void ResizeFeatureCore(HPoint center, HFeature sourceFeature, HPoint sourceControlPoint, HPoint targetControlPoint)
        {
            HPoint p1 = center;
            double targetDistance = HCalculator.GetDistance(targetControlPoint, p1);
            double sourceDistance = HCalculator.GetDistance(p1, sourceControlPoint);

            // Example: centre (0, 0), source handle (2, 0), target (3, 0) gives distances 2 and 3,
            // so the ratio is 1.5.
            double ratio = targetDistance / sourceDistance;
            
            // A point cannot be scaled, so it is placed targetDistance away from the centre in its
            // current direction. For a point at (0, 4) with targetDistance 3, the angle is 90° and
            // the result is (0, 3).
            if (sourceFeature.WellKnownType == HWellKnownType.Point)
            {
                HPoint point = (HPoint)sourceFeature.Shape;
                double radian = Math.Atan2(point.Y - center.Y, point.X - center.X);
                double sinY = targetDistance * Math.Sin(radian);
                double cosX = targetDistance * Math.Cos(radian);

                sourceFeature.Shape = new HPoint(center.X + cosX, center.Y + sinY);
            }
            else
            {
                // Other shapes are scaled as a whole by ratio through HShape.ScaleTo, and the
                // result replaces the feature's shape.
                HShape shape = HShape.ScaleTo(sourceFeature.Shape, ratio);
                sourceFeature.Shape = shape;
            }
        }

        /// <summary>
        /// 根据被点击处的屏幕坐标获取控制点。
        /// </summary>
        /// <param name="point">被点击处的屏幕坐标。</param>
        /// <returns>如果有相匹配的控制点，则返回对应的HFeature对象。</returns>
        private HFeature HitTestController(HRectangle point)
        {
            HFeature result = null;
            // Takes the first handle whose shape lies inside the tolerance square, so the order in
            // VerticeOverlay decides ties.
            foreach (var item in VerticeOverlay.InternalFeatures)
            {
                if (point.Contains(item.Shape))
                {
                    result = item;
                    break;

                }
            }
            return result;

        }
        /// <summary>
        /// 根据被点击处的屏幕坐标获取Feature。
        /// </summary>
        /// <param name="point">被点击处的屏幕坐标。</param>
        /// <returns>如果有相匹配的Feature，则返回一个HFeature对象。</returns>
        private HFeature HitTestFeature(HRectangle point)
        {
            HFeature result = null;
            // Takes the first feature in overlay order whose shape intersects the square, not the
            // nearest one.
            foreach (var item in this.FeatureOverlay.InternalFeatures)
            {
                if (item.Shape.IsIntersected(point))
                {
                    result = item;
                    break;
                }

            }
            return result;
        }
        /// <summary>
        /// 清空所有公共变量。
        /// </summary>
        private void Clear()
        {
            // Commits the edit: only the first ProcessOverlay feature is returned to
            // FeatureOverlay, unless it is a multipoint.
            if (this.ProcessOverlay.InternalFeatures.Count != 0)
            {
                // Split multipoint pieces are merged into one new multipoint from the first point
                // of each piece. The merged feature takes the field values of the first piece.
                if (ProcessOverlay.InternalFeatures[0].WellKnownType == HWellKnownType.Multipoint)
                {
                    HMultipoint multipoint = new HMultipoint();
                    foreach (var item in ProcessOverlay.InternalFeatures)
                    {
                        HMultipoint temp = (HMultipoint)item.Shape;
                        if (temp.Points.Count > 0)
                        {
                            multipoint.Points.Add(temp.Points[0]);
                        }
                    }
                    HFeature newFeauture = new HFeature(multipoint);
                    CopySceneNodeProperties(ProcessOverlay.InternalFeatures[0], newFeauture);
                    this.FeatureOverlay.InternalFeatures.Add(newFeauture);
                }
                else
                {
                    this.FeatureOverlay.InternalFeatures.Add(ProcessOverlay.InternalFeatures[0]);
                }
            }
            // After the commit, the edit overlays and the selection state are reset, so the next
            // gesture starts empty.
            this.ProcessOverlay.InternalFeatures.Clear();
            this.VerticeOverlay.InternalFeatures.Clear();
            this.hitFeature = null;
            this.hitControlPoint = null;
        }
        /// <summary>
        /// 根据原点指向当前点的向量与以原点指向轨迹点的向量夹角大小返回一个旋转角度。
        /// </summary>
        /// <param name="point">当前点。</param>
        /// <param name="previousPoint">以原点指向。</param>
        /// <param name="center">From和To定义的向量的基本点。</param>
        /// <returns>所得的旋转角度。</returns>
        private static float CalculateRotateProcessedData(HPoint point, HPoint previousPoint, HPoint center)
        {
            float result;
            // Both angles are measured from the positive x axis around center, in radians.
            double angle = Math.Atan2(previousPoint.Y - center.Y, previousPoint.X - center.X);
            double theta = (Math.Atan2(point.Y - center.Y, point.X - center.X));
            double sweepAngle = (theta - angle);
            sweepAngle = sweepAngle * 180 / Math.PI;
            // Normalises to [0, 360). Example: previous (0, 1) and point (1, 0) around the origin
            // give -90°; Floor(-90 / 360) = -1, so -90 + 360 = 270. Previous (1, 0) and point (0,
            // 1) give 90°.
            sweepAngle = sweepAngle - (Math.Floor(sweepAngle / 360) * 360);
            if (sweepAngle < 0)
            {
                sweepAngle += 360;
            }
            result = (float)(sweepAngle);
            return result;
        }
        /// <summary>
        /// 重塑要素。
        /// </summary>
        /// <param name="point">需要点，它将替换历史点修改要素中的内容。</param>
        private void ModifyFeature(HPoint point)
        {
            // Dispatches on the edited feature's type. Types without a case (such as Point) leave
            // the shape unchanged.
            HWellKnownType type = this.hitFeature.WellKnownType;
            switch (type)
            {
                case HWellKnownType.LineString:
                    ModifyFeatureTyoeLineString(point);
                    break;

                case HWellKnownType.Polygon:
                    ModifyFeatureTyoePolygon(point);
                    break;

                case HWellKnownType.Multipolygon:
                    ModifyFeatureTyoeMultipolygon(point);
                    break;
                case HWellKnownType.Multipoint:
                    // A multipoint piece holds one point, so moving it means replacing its shape
                    // with a one-point multipoint at the cursor.
                    HMultipoint multipoint = new HMultipoint();
                    multipoint.Points.Add(point);
                    this.hitFeature.Shape = multipoint;
                    break;
                case HWellKnownType.MultilineString:
                    ModifyFeatureTyoeMultilinestring(point);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 及时根据需要点重塑HWellKnownType.Multilinestring的要素。
        /// </summary>
        /// <param name="point">需要点，它将替换历史点修改要素中的内容。</param>
        private void ModifyFeatureTyoeMultilinestring(HPoint point)
        {
            HMultilineString multilinestring = (HMultilineString)this.hitFeature.Shape;
            // The vertex to move is found by comparing each vertex with the handle's current
            // shape, so the handle must hold the vertex's last position.
            HPoint shap = (HPoint)this.hitControlPoint.Shape;
            for (int i = 0; i < multilinestring.LineStrings.Count; i++)
            {
                for (int j = 0; j < multilinestring.LineStrings[i].Points.Count; j++)
                {
                    HPoint temp = multilinestring.LineStrings[i].Points[j];
                    if (shap.Equals(temp))
                    {
                        this.hitControlPoint.Shape = point;
                        multilinestring.LineStrings[i].Points[j] = point;
                        // Ends the search in the current line string only; the outer loop goes on
                        // to the later line strings.
                        break;
                    }
                }
            }

        }
        /// <summary>
        /// 及时根据需要点重塑HWellKnownType.Multipolygon的要素。
        /// </summary>
        /// <param name="point">需要点，它将替换历史点修改要素中的内容。</param>
        private void ModifyFeatureTyoeMultipolygon(HPoint point)
        {
            HMultipolygon multipolygon = (HMultipolygon)this.hitFeature.Shape;
            for (int i = 0; i < multipolygon.Polygons.Count; i++)
            {
                HPolygon polygon = multipolygon.Polygons[i];
                // Polygons are searched in order, outer ring before inner rings. The method
                // returns at the first vertex that matches.
                HPoint shape = (HPoint)this.hitControlPoint.Shape;
                for (int j = 0; j < polygon.OuterRing.Points.Count; j++)
                {
                    HPoint temp = polygon.OuterRing.Points[j];
                    if (shape.Equals(temp))
                    {
                        this.hitControlPoint.Shape = point;
                        //区别对待第一个或最后一个拐点
                        if (j == 0 || j == polygon.OuterRing.Points.Count - 1)
                        {
                            polygon.OuterRing.Points[0] = point;
                            polygon.OuterRing.Points[polygon.OuterRing.Points.Count - 1] = point;
                        }
                        else
                        {
                            polygon.OuterRing.Points[j] = point;
                        }
                        return;
                    }
                }

                for (int j = 0; j < polygon.InnerRings.Count; j++)
                {
                    for (int k = 0; k < polygon.InnerRings[j].Points.Count; k++)
                    {
                        HPoint temp = polygon.InnerRings[j].Points[k];
                        if (shape.Equals(temp))
                        {
                            this.hitControlPoint.Shape = point;
                            //区别对待第一个或最后一个拐点
                            if (k == 0 || k == polygon.InnerRings[j].Points.Count - 1)
                            {
                                polygon.InnerRings[j].Points[0] = point;
                                polygon.InnerRings[j].Points[polygon.InnerRings[j].Points.Count - 1] = point;
                            }
                            else
                            {
                                polygon.InnerRings[j].Points[k] = point;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 及时根据需要点重塑HWellKnownType.Polygon的要素。
        /// </summary>
        /// <param name="point">需要点，它将替换历史点修改要素中的内容。</param>
        private void ModifyFeatureTyoePolygon(HPoint point)
        {
            HPolygon polygon = (HPolygon)this.hitFeature.Shape;
            HPoint shape = (HPoint)this.hitControlPoint.Shape;
            // Only the first vertex matching the handle is moved. Outer-ring matches take priority
            // over inner rings.
            for (int i = 0; i < polygon.OuterRing.Points.Count; i++)
            {
                HPoint temp = polygon.OuterRing.Points[i];
                if (shape.Equals(temp))
                {
                    this.hitControlPoint.Shape = point;
                    //区别对待第一个或最后一个拐点
                    if (i == 0 || i == polygon.OuterRing.Points.Count - 1)
                    {
                        polygon.OuterRing.Points[0] = point;
                        polygon.OuterRing.Points[polygon.OuterRing.Points.Count - 1] = point;
                    }
                    else
                    {
                        polygon.OuterRing.Points[i] = point;
                    }
                    return;
                }
            }
            for (int i = 0; i < polygon.InnerRings.Count; i++)
            {
                for (int j = 0; j < polygon.InnerRings[i].Points.Count; j++)
                {
                    HPoint temp = polygon.InnerRings[i].Points[j];
                    if (shape.Equals(temp))
                    {
                        this.hitControlPoint.Shape = point;
                        //区别对待第一个或最后一个拐点
                        if (j == 0 || j == polygon.InnerRings[i].Points.Count - 1)
                        {
                            polygon.InnerRings[i].Points[0] = point;
                            polygon.InnerRings[i].Points[polygon.InnerRings[i].Points.Count - 1] = point;
                        }
                        else
                        {
                            polygon.InnerRings[i].Points[j] = point;
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 及时根据需要点重塑HWellKnownType.Linestring的要素。
        /// </summary>
        /// <param name="point">需要点，它将替换历史点修改要素中的内容。</param>
        private void ModifyFeatureTyoeLineString(HPoint point)
        {
            HLineString linestring = (HLineString)this.hitFeature.Shape;
            HPoint shape = (HPoint)this.hitControlPoint.Shape;
            for (int i = 0; i < linestring.Points.Count; i++)
            {
                HPoint temp = linestring.Points[i];
                if (shape.Equals(temp))
                {
                    this.hitControlPoint.Shape = point;
                    // Line strings are open, so only the matched index is replaced.
                    linestring.Points[i] = point;
                    break;
                }
            }

        }
        /// <summary>
        /// 拖拽要素
        /// </summary>
        /// <param name="offsetX">平移在X轴上偏移量。</param>
        /// <param name="offsetY">平移在Y轴上偏移量。</param>
        private void DragFeature(double offsetX, double offsetY)
        {
            // The translation is in meters on both unit parameters, applied to the world offset
            // taken from the mouse.
            this.hitFeature.Shape.TranslateByOffset(offsetX, offsetY, HGeographyUnit.Meter, HDistanceUnit.Meter);
            // Advances the reference by the same offset, so the next move translates only by the
            // new distance. Example: previous (10, 10), cursor (13, 14) → offset (3, 4), and
            // previous becomes (13, 14).
            this.previousPoint = new HPoint(this.previousPoint.X + offsetX, this.previousPoint.Y + offsetY);
        }
        private void DragVerticeFeattures(double offsetX, double offsetY)
        {
            foreach (HFeature item in VerticeOverlay.InternalFeatures)
            {
                item.Shape.TranslateByOffset(offsetX, offsetY, HGeographyUnit.Meter, HDistanceUnit.Meter);
            }
        }
        /// <summary>
        /// 复制场景节点的属性。
        /// </summary>
        /// <param name="sourceFeature">源要素。</param>
        /// <param name="targetFeature">目标要素。</param>
        private static void CopySceneNodeProperties(HFeature sourceFeature, HFeature targetFeature)
        {
            // Adds every key of the source to the target, so the target should not already hold
            // any of the same keys.
            foreach (string key in sourceFeature.FieldValues.Keys)
            {
                targetFeature.FieldValues.Add(key, sourceFeature.FieldValues[key]);
            }
        }
        /// <summary>
        /// 为拐点集中加入新修改的点。
        /// </summary>
        /// <param name="rect">附近的矩形，该矩形可以表示鼠标点击的附近区域。</param>
        private void CallReshapeTracker(HRectangle rect)
        {
            // Flattens the shape into line strings. Index m later maps back to a ring, or to the
            // feature's own line string.
            HMultilineString multiline = GetMultilinestring(this.hitFeature.Shape);
            HWellKnownType type = this.hitFeature.WellKnownType;
            // Quick test on the whole shape first; segments are only checked when the press is
            // near some edge.
            if (multiline.IsIntersected(rect))
            {
                for (int m = 0; m < multiline.LineStrings.Count; m++)
                {
                    for (int i = 1; i < multiline.LineStrings[m].Points.Count; i++)
                    {
                        // Builds each segment from vertex i-1 to vertex i, so inserting at index i
                        // puts the new vertex between them.
                        HLineString linestring = new HLineString();
                        linestring.Points.Add(multiline.LineStrings[m].Points[i - 1]);
                        linestring.Points.Add(multiline.LineStrings[m].Points[i]);
                        if (linestring.IsIntersected(rect))
                        {
                            // The new vertex is the point on the segment nearest the centre of the
                            // tolerance square, which is the press position.
                            HPoint feasiblPoint = rect.Centroid.GetClosestPointTo(linestring, ParentMap.MapUnit);
                            hitControlPoint = new HFeature(feasiblPoint);
                            VerticeOverlay.InternalFeatures.Add(hitControlPoint);
                            switch (type)
                            {
                                case HWellKnownType.LineString:
                                    // For line features the flattened list holds the feature's own
                                    // HLineString objects, so inserting here edits the shape
                                    // directly.
                                    multiline.LineStrings[m].Points.Insert(i, feasiblPoint);
                                    break;
                                case HWellKnownType.Polygon:
                                    // Polygon rings were copied into new line strings when
                                    // flattened, so the insert must go into the polygon's ring.
                                    // Flattened index 0 is the outer ring, and index m is inner
                                    // ring m-1.
                                    HPolygon polygon = (HPolygon)this.hitFeature.Shape;
                                    if (m == 0)
                                    {
                                        polygon.OuterRing.Points.Insert(i, feasiblPoint);
                                    }
                                    else
                                    {
                                        polygon.InnerRings[m - 1].Points.Insert(i, feasiblPoint);
                                    }
                                    break;
                                case HWellKnownType.MultilineString:
                                    multiline.LineStrings[m].Points.Insert(i, feasiblPoint);
                                    break;
                                case HWellKnownType.Multipolygon:
                                    int whichPolygon = 0;
                                    int count = 0;
                                    int whichInnerRing = 0;
                                    HMultipolygon multipolygon = (HMultipolygon)this.hitFeature.Shape;
                                    // Maps the flat ring index m to a polygon and ring, counting
                                    // one outer ring plus its inner rings per polygon. Example:
                                    // polygons with 1 and 0 inner rings give m = 0, 1, 2; for m =
                                    // 2, the first polygon brings count to 2, and the second gives
                                    // whichPolygon 1, whichInnerRing 0 (its outer ring).
                                    foreach (var item in multipolygon.Polygons)
                                    {
                                        whichInnerRing = 0;
                                        if (count + item.InnerRings.Count + 1 > m)
                                        {
                                            whichInnerRing = m - count;
                                            break;
                                        }
                                        else
                                        {
                                            count += (item.InnerRings.Count + 1);
                                            whichPolygon++;
                                        }

                                    }
                                    HPolygon polygon3 = multipolygon.Polygons[whichPolygon];
                                    if (whichInnerRing == 0)
                                    {
                                        polygon3.OuterRing.Points.Insert(i, feasiblPoint);
                                    }
                                    else
                                    {
                                        polygon3.InnerRings[whichInnerRing - 1].Points.Insert(i, feasiblPoint);
                                    }

                                    break;
                                default:
                                    break;

                            }

                            // Stops after the first segment hit in this line string; later line
                            // strings are still tested.
                            break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// 将HLineString、HPolygon、HMultilinestring和HMultipolygon元素中的顶点转换成HMultilinestring对象。
        /// </summary>
        /// <param name="shape">被转换的HLineString、HPolygon、HMultilinestring或HMultipolygon元素。</param>
        /// <returns>转换后的HMultilinestring对象。</returns>
        private HMultilineString GetMultilinestring(HShape shape)
        {
            HMultilineString result = new HMultilineString();
            // Other types, including multipoint, give an empty result. This is why multipoints get
            // no vertex handles and no inserted vertices.
            switch (shape.WellKnownType)
            {
                case HWellKnownType.LineString:
                    // Line strings are added by reference, not copied, so changes through the
                    // result reach the original shape.
                    result.LineStrings.Add((HLineString)shape);
                    break;
                case HWellKnownType.MultilineString:
                    HMultilineString multilinestring = (HMultilineString)shape;
                    foreach (HLineString item in multilinestring.LineStrings)
                    {
                        result.LineStrings.Add(item);
                    }
                    break;
                case HWellKnownType.Polygon:
                    HPolygon polygon = (HPolygon)shape;
                    AddOuterRingAndInnerRing(polygon, result);
                    break;
                case HWellKnownType.Multipolygon:
                    HMultipolygon multipolygon = (HMultipolygon)shape;
                    foreach (var item in multipolygon.Polygons)
                    {
                        AddOuterRingAndInnerRing(item, result);
                    }
                    break;
                default:
                    break;

            }
            return result;
        }
        /// <summary>
        /// 处理添加HPolygon中的外环与内环中的顶点转换比较费时，所以采用该方法。
        /// </summary>
        /// <param name="polygon">添加的HPolygon</param>
        /// <param name="result">HMultilinestring</param>
        private void AddOuterRingAndInnerRing(HPolygon polygon, HMultilineString result)
        {
            // Ring order is the outer ring and then the inner rings in order; CallReshapeTracker
            // relies on this when mapping indexes back.
            AddRingToMultilineString(polygon.OuterRing, result);
            if (polygon.InnerRings.Count > 0)
            {
                foreach (var item in polygon.InnerRings)
                {
                    AddRingToMultilineString(item, result);
                }
            }
        }
        /// <summary>
        /// 处理Ring添加到HMultilinestring中。
        /// </summary>
        /// <param name="ring">被添加的Ring。</param>
        /// <param name="result">HMultilinestring</param>
        private void AddRingToMultilineString(HRing ring, HMultilineString result)
        {
            // Copies the ring's points into a new line string, so inserting into the result does
            // not change the ring.
            HLineString temp = new HLineString();
            foreach (var item2 in ring.Points)
            {
                temp.Points.Add(item2);
            }
            result.LineStrings.Add(temp);
        }
        /// <summary>
        /// 新建与HWellKnownType.Point要素相匹配的拖拽的顶点要素，其形状同被点击的Point类型要素的形状一致。
        /// </summary>
        /// <param name="feature">被点击的要素</param>
        private void CallDragTracker(HFeature feature)
        {
            // Point features get no Drag handle; they are dragged directly.
            if (IsDragable && feature.WellKnownType != HWellKnownType.Point)
            {
                HPoint center = feature.GetEnvelope().Centroid;
                // The "Drag" Id is the prefix that ViewerMouseMoveCore checks to pick the
                // translate branch.
                HFeature dragTracker = new HFeature("Drag", center);
                this.VerticeOverlay.InternalFeatures.Add(dragTracker);
            }
        }
        /// <summary>
        /// 构建与HWellKnownType.Point要素相匹配的旋转或缩放的顶点要素，其形状不是该要素的中心点，而是被点击的Feature的外接矩形的右下点。
        /// </summary>
        /// <param name="feature">被点击的要素。</param>
        private void CallRotateResizeTracker(HFeature feature)
        {
            if (IsResizable || IsRotatable)
            {
                if (feature.WellKnownType != HWellKnownType.Point)
                {
                    HRectangle rect = feature.Shape.GetEnvelope();
                    // Placed at the envelope's lower-right point; its "Resize" Id selects the
                    // branch that rotates and/or resizes, depending on the flags.
                    HFeature resizeTracker = new HFeature("Resize", rect.LowerRightPoint);
                    this.VerticeOverlay.InternalFeatures.Add(resizeTracker);
                }
            }
        }
        /// <summary>
        /// 构建与被点击的要素相匹配的顶点要素，其形状大小同被点击的Feauture一致。
        /// </summary>
        /// <param name="feature">被点击的要素。</param>
        private void CallReshapeTracker(HFeature feature)
        {
            if (IsReshapeable)
            {
                switch (feature.WellKnownType)
                {
                    case HWellKnownType.LineString:
                    case HWellKnownType.Polygon:
                    case HWellKnownType.Multipoint:
                    case HWellKnownType.MultilineString:
                    case HWellKnownType.Multipolygon:
                        HMultilineString multilinestring = GetMultilinestring(feature.Shape);
                        foreach (HLineString item in multilinestring.LineStrings)
                        {
                            foreach (HPoint item2 in item.Points)
                            {
                                // Each handle gets a fresh HPoint with the vertex's coordinates.
                                // The reshape methods later find the vertex by Equals against this
                                // handle.
                                HFeature f = new HFeature(new HPoint(item2.X, item2.Y));
                                this.VerticeOverlay.InternalFeatures.Add(f);
                            }
                        }
                        break;
                    default:
                        break;

                }
            }
        }

        protected HMemoryFeatureOverlay ProcessOverlay
        {
            // Shared overlays and flags live on the parent tool, so ParentTool must be an
            // HModifyTool or the cast throws InvalidCastException.
            get { return ((HModifyTool)ParentTool).ProcessOverlay; }
        }

        protected HMemoryFeatureOverlay FeatureOverlay
        {
            get { return ((HModifyTool)ParentTool).FeatureOverlay; }
        }

        protected HMemoryFeatureOverlay VerticeOverlay
        {
            get { return ((HModifyTool)ParentTool).VerticeOverlay; }
        }

        protected HHandlerRedrawMode HandlerRedrawMode
        {
            get { return handlerRedrawMode; }
            set { handlerRedrawMode = value; }
        }
        /// <summary>
        /// 获取要素是否可拖动。
        /// </summary>
        public bool IsDragable
        {
            get { return ((HModifyTool)ParentTool).IsDragable; }
        }
        /// <summary>
        /// 获取要素是否可缩放。
        /// </summary>
        public bool IsResizable
        {
            get { return ((HModifyTool)ParentTool).IsResizable; }
        }
        /// <summary>
        /// 获取要素是否可旋转。
        /// </summary>
        public bool IsRotatable
        {
            get { return ((HModifyTool)ParentTool).IsRotatable; }
        }
        /// <summary>
        /// 获取要素是否可重塑。
        /// </summary>
        public bool IsReshapeable
        {
            get { return ((HModifyTool)ParentTool).IsReshapeable; }
        }
    }
}
