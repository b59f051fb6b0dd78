/*
 * Turns left-button drags, Shift-drags, double-clicks and wheel turns over the map into new
 * viewport extents. It returns each extent in an HMouseToolResult instead of applying it. A plain
 * drag pans: the button-down handler stores the start pixel and the map center, and each move
 * rebuilds the extent around that stored center shifted by the drag distance, then clamps it with
 * RestrictNewExtent. A Shift-drag draws a translucent rectangle on the map's custom canvas, and
 * the button-up handler converts its corners into the zoom-in extent. Double-click and wheel snap
 * the current scale to a level in ClientScales, step one level, and recentre so the world point
 * under the last recorded cursor position stays under the cursor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AlneRia.Core;


namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示导航鼠标处理器。
    /// </summary>
    public class HNavigationMouseHandler : HMouseHandler
    {
        /// <summary>
        /// Both points are in viewer pixels. startPoint anchors the current drag or selection, and
        /// movePoint is the last cursor position seen by any move, which the double-click and wheel
        /// handlers use as their zoom anchor.
        /// </summary>
        private Point startPoint = new Point(); // 屏幕坐标。
        private Point movePoint = new Point(); // 屏幕坐标。
        /// <summary>
        /// World map center captured at button-down. Each pan step offsets from this fixed value
        /// rather than from the previous step, so the map follows the total drag distance.
        /// </summary>
        private Point moveBeginCenterPoint = new Point(); // 世界坐标。
        /// <summary>
        /// isMoving is set by a plain left press and cleared by every left release. isSelecting is
        /// set by a Shift press and cleared only when a selection finishes.
        /// </summary>
        private bool isMoving = false;
        private bool isSelecting = false;

        /// <summary>
        /// Rectangle shown while Shift-dragging; it is null whenever no selection is on the map
        /// canvas.
        /// </summary>
        private Rectangle selectingRect = null;


        /// <summary>
        /// 响应地图移动事件。
        /// </summary>
        /// <param name="args">事件变量。</param>
        /// <returns>鼠标工具响应结果。</returns>
        protected override HMouseToolResult ViewerMouseMoveCore(HMouseToolEventArgs args)
        {
            Point screenPoint =
                new Point(args.ScreenX, args.ScreenY);

            // Recorded on every move, even when neither panning nor selecting, so wheel and
            // double-click zooms know where the cursor is.
            this.movePoint = screenPoint;

            HMouseToolResult result = new HMouseToolResult();
            result.IsEventFallThrough = false;

            if (this.isMoving)
            {
                //
                // 正在漫游。
                //

                // 计算偏移量（屏幕）。
                double offsetX = this.startPoint.X - this.movePoint.X;
                // X is start minus current because dragging the map right must move the center
                // left. Y is reversed because screen Y grows downward while world Y grows upward.
                // Example: dragging 100 px right and 40 px down at resolution 2 gives world
                // offsets −200 and +80.
                double offsetY = this.movePoint.Y - this.startPoint.Y;

                // 计算偏移量（世界）。
                double resolution = HCalculator.GetResolution(
                    this.ParentMap.ViewportExtent,
                    this.ParentMap.ActualWidth,
                    this.ParentMap.ActualHeight);
                // Resolution is world units per pixel for the current viewport, so multiplying
                // converts the pixel drag into a world shift.
                double worldOffsetX = offsetX * resolution;
                double worldOffsetY = offsetY * resolution;

                // 地图中心点世界坐标。
                HPoint moveWorldCenter = new HPoint(
                    this.moveBeginCenterPoint.X + worldOffsetX,
                    this.moveBeginCenterPoint.Y + worldOffsetY);

                // 计算新地图视域（世界）。
                result.NewExtent = HCalculator.GetBoundingBox(
                    moveWorldCenter,
                    args.Scale,
                    args.MapUnit,
                    args.ViewerWidth,
                    args.ViewerHeight);

                // 处理限制视域。
                result.NewExtent = RestrictNewExtent(result.NewExtent);

                // Pan
                result.ExtentChangedType = HExtentChangedType.Pan;
                this.ParentMap.ExtentChangedType = HExtentChangedType.Pan;
            }
            else if (this.isSelecting && this.selectingRect != null)
            {
                //
                // 正在选择放大范围。
                //

                double x = this.startPoint.X;
                double y = this.startPoint.Y;
                // Min and Abs normalize the box so dragging up or left works. Example: start
                // (100,100) and cursor (40,70) give left 40, top 70, width 60, height 30.
                this.selectingRect.SetValue(Canvas.LeftProperty, Math.Min(x, (double)args.ScreenX));
                this.selectingRect.SetValue(Canvas.TopProperty, Math.Min(y, (double)args.ScreenY));

                this.selectingRect.Width = Math.Abs(args.ScreenX - x);
                this.selectingRect.Height = Math.Abs(args.ScreenY - y);

                // Zoom In By Tracking
                result.ExtentChangedType = HExtentChangedType.TrackZoomIn;
                this.ParentMap.ExtentChangedType = HExtentChangedType.TrackZoomIn;
            }

            return result;
        }


        /// <summary>
        /// 响应鼠标左键按下的事件。
        /// </summary>
        /// <param name="args">事件变量。</param>
        /// <returns>鼠标工具响应结果。</returns>
        protected override HMouseToolResult ViewerMouseLeftButtonDownCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = new HMouseToolResult();

            // Only Shift on its own starts a selection; Shift combined with another modifier falls
            // into the pan branch.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                // 通过选择区域放大。
                this.isSelecting = true;
                this.startPoint = new Point(args.ScreenX, args.ScreenY);

                // Removes any leftover rectangle before creating a new one, so at most one
                // selection box stays on the canvas.
                if (this.selectingRect != null)
                {
                    this.ParentMap.CustomTemplateChild.Children.Remove(this.selectingRect);
                }

                this.selectingRect = new Rectangle();
                this.selectingRect.Stroke = new SolidColorBrush(Colors.Red);
                this.selectingRect.Fill = new SolidColorBrush(Colors.White);
                this.selectingRect.StrokeThickness = 1.0;
                this.selectingRect.Opacity = 0.5;
                // Starts as a 1×1 box at the press point; the move handler grows it from here.
                this.selectingRect.Width = 1.0;
                this.selectingRect.Height = 1.0;
                this.selectingRect.SetValue(Canvas.LeftProperty, args.ScreenX);
                this.selectingRect.SetValue(Canvas.TopProperty, args.ScreenY);

                this.ParentMap.CustomTemplateChild.Children.Add(this.selectingRect);

                // Zoom In By Tracking
                result.ExtentChangedType = HExtentChangedType.TrackZoomIn;
                this.ParentMap.ExtentChangedType = HExtentChangedType.TrackZoomIn;
            }
            else
            {
                // 通过漫游进行移动。
                this.isMoving = true;
                this.startPoint = new Point(args.ScreenX, args.ScreenY);
                // The ParsePoint result is used as the pan's starting map center in world units,
                // and the move handler adds offsets to it.
                this.moveBeginCenterPoint = 
                    this.ParentMap.ViewportExtent.ParsePoint();

                // Pan
                result.ExtentChangedType = HExtentChangedType.Pan;
                this.ParentMap.ExtentChangedType = HExtentChangedType.Pan;
            }

            result.IsEventFallThrough = false;
            return result;
        }


        /// <summary>
        /// 响应鼠标左键抬起的事件。
        /// </summary>
        /// <param name="args">事件变量。</param>
        /// <returns>鼠标工具响应结果。</returns>
        protected override HMouseToolResult ViewerMouseLeftButtonUpCore(HMouseToolEventArgs args)
        {
            Point screenPoint =
                new Point(args.ScreenX, args.ScreenY);

            HMouseToolResult result = new HMouseToolResult();
            result.IsEventFallThrough = false;

            // Ending a pan returns no NewExtent, because the extent was already produced on each
            // move; only a redraw is requested.
            if (this.isMoving)
            {
                //
                // 停止漫游。
                //

                this.movePoint = screenPoint;
                this.startPoint = screenPoint;
                result.IsRedraw = true;

                // Pan
                result.ExtentChangedType = HExtentChangedType.Pan;
                this.ParentMap.ExtentChangedType = HExtentChangedType.Pan;
            }
            else if (this.isSelecting && this.selectingRect != null)
            {
                //
                // 停止选择。
                //

                this.isSelecting = false;

                // 计算世界范围。
                double x = (double)this.selectingRect.GetValue(Canvas.LeftProperty);
                // Reads back the normalized box set by the move handler. If the mouse never moved,
                // it is still the initial 1×1 box.
                double y = (double)this.selectingRect.GetValue(Canvas.TopProperty);
                double width = this.selectingRect.Width;
                double height = this.selectingRect.Height;

                HPoint leftTop = this.ParentMap.ToWorldCoordinate(new Point(x, y));
                // The top-left and bottom-right pixel corners become the two world corners of the
                // new extent.
                HPoint rightBottom = this.ParentMap.ToWorldCoordinate(new Point((x + width), (y + height)));

                result.NewExtent = new HRectangle(leftTop, rightBottom);

                // Zoom In By Tracking
                result.ExtentChangedType = HExtentChangedType.TrackZoomIn;
                this.ParentMap.ExtentChangedType = HExtentChangedType.TrackZoomIn;

                // 删除选择框。
                this.ParentMap.CustomTemplateChild.Children.Remove(this.selectingRect);
                this.selectingRect = null;
            }

            // Cleared on every release, whichever branch ran.
            this.isMoving = false;
            return result;
        }


        /// <summary>
        /// 响应双击鼠标左键的事件。
        /// </summary>
        /// <param name="args">事件变量。</param>
        /// <returns>鼠标工具响应结果。</returns>
        protected override HMouseToolResult ViewerMouseLeftDoubleClickCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = new HMouseToolResult();

            // 计算级别
            int levelIndex = GetSnapedZoomLevelIndex(args.Scale);

            // 放大
            levelIndex++;

            // 限制级别
            if (levelIndex >= this.ParentMap.ClientScales.Count)
            {
                // At the last level the increment is undone, so the double-click keeps the same
                // level but still recentres on the cursor.
                levelIndex--;
            }

            // Pan center to mouse point
            double xOffset = args.ViewerWidth * 0.5 - this.movePoint.X;
            // Keeps the world point under the cursor fixed: the new center is the cursor's world
            // point plus its pixel distance from the viewer center times the new resolution.
            // Example: viewer 800 wide, cursor x 600 and new resolution 0.5 give xOffset −200, so
            // the center lies 100 units left of the cursor point.
            double yOffset = this.movePoint.Y - args.ViewerHeight * 0.5;
            double centerScale = this.ParentMap.ClientScales[levelIndex];
            double centerResolution = HCalculator.ConvertToResolution(centerScale, this.ParentMap.MapUnit);
            // Uses movePoint, the last position from the move handler, not the click's own
            // coordinates.
            HPoint worldPoint = this.ParentMap.ToWorldCoordinate(this.movePoint);
            worldPoint.X += xOffset * centerResolution;
            worldPoint.Y += yOffset * centerResolution;

            // Zoom
            result.NewExtent = HCalculator.GetBoundingBox(
                worldPoint,
                centerScale,
                args.MapUnit,
                args.ViewerWidth,
                args.ViewerHeight);

            // Zoom In By Double Click
            result.ExtentChangedType = HExtentChangedType.DoubleClickZoomIn;
            this.ParentMap.ExtentChangedType = HExtentChangedType.DoubleClickZoomIn;

            return result;
        }


        /// <summary>
        /// 响应鼠标滚轮的事件。（光标为中心点。）
        /// </summary>
        /// <param name="args">事件变量。</param>
        /// <returns>鼠标工具响应结果。</returns>
        protected override HMouseToolResult ViewerMouseWheelCore(HMouseToolEventArgs args)
        {
            HMouseToolResult result = new HMouseToolResult();

            // 计算级别
            int levelIndex = GetSnapedZoomLevelIndex(args.Scale);

            // 判断放大还是缩小
            if (args.MouseWheelDelta <= 0)
            {
                // 缩小
                if (levelIndex > 0)
                {
                    levelIndex--;
                }
            }
            else
            {
                // 放大
                if (levelIndex < this.ParentMap.ClientScales.Count - 1)
                {
                    levelIndex++;
                }
            }

            // Pan center to mouse point
            double xOffset = args.ViewerWidth * 0.5 - this.movePoint.X;
            double yOffset = this.movePoint.Y - args.ViewerHeight * 0.5;
            // Same cursor-anchored recentring as the double-click handler, using the scale of the
            // chosen level.
            double centerScale = this.ParentMap.ClientScales[levelIndex];
            double centerResolution = HCalculator.ConvertToResolution(centerScale, this.ParentMap.MapUnit);
            HPoint worldPoint = this.ParentMap.ToWorldCoordinate(this.movePoint);
            worldPoint.X += xOffset * centerResolution;
            worldPoint.Y += yOffset * centerResolution;

            // Zoom
            result.NewExtent = HCalculator.GetBoundingBox(
                worldPoint,
                centerScale,
                args.MapUnit,
                args.ViewerWidth,
                args.ViewerHeight);

            // Zoom In/Out By Mouse Wheel
            result.ExtentChangedType = HExtentChangedType.MouseWheelZoom;
            this.ParentMap.ExtentChangedType = HExtentChangedType.MouseWheelZoom;

            return result;
        }


        /// <summary>
        /// 获取对齐后的级别索引。
        /// </summary>
        /// <param name="scale">
        /// 原始比例尺。
        /// </param>
        /// <returns>
        /// 等于 <paramref name="scale"/> 或与其最接近的
        /// 级别比例尺在 SilverlightMap 控件的级别集合中的索引。
        /// </returns>
        private int GetSnapedZoomLevelIndex(double scale)
        {
            // Delegates snapping to HCalculator with the map's level list.
            return HCalculator.GetSnapedZoomLevel(scale, this.ParentMap.ClientScales);
        }


        /// <summary>
        /// 处理新的限制视域。
        /// </summary>
        /// <param name="extent">当前新的视域</param>
        /// <returns>处理后新的限制视域</returns>
        private HRectangle RestrictNewExtent(HRectangle extent)
        {
            HGeographyUnit unit = this.ParentMap.MapUnit;
            double width = this.ParentMap.ActualWidth;
            double height = this.ParentMap.ActualHeight;

            // Snapping comes first, so every comparison below uses the snapped extent. When
            // RestrictExtent is null, the snapped extent is returned unchanged.
            extent = this.ParentMap.GetSnapedExtent(extent);

            HRectangle newExtent = extent;
            var restrictExtent = this.ParentMap.RestrictExtent;

            if (restrictExtent != null)
            {
                // r and p are the world units per pixel needed to fit each rectangle inside the
                // viewer, taking the larger of the horizontal and vertical ratios. Both are
                // converted to scales for the comparison.
                double r = Math.Max(extent.Width / width, extent.Height / height);
                double p = Math.Max(restrictExtent.Width / width, restrictExtent.Height / height);

                double sc1 = HCalculator.ConvertToScale(r, unit);
                double sc2 = HCalculator.ConvertToScale(p, unit);

                // When the viewing scale exceeds the restricted extent's scale, the view is
                // recentred on the restricted extent's centroid at scale sc1 instead of being
                // shifted edge by edge.
                if (sc1 > sc2)
                {
                    newExtent = HCalculator.GetBoundingBox(
                        restrictExtent.Centroid, sc1, unit, width, height);
                }
                else if (extent.Top > restrictExtent.Top
                    || extent.Left < restrictExtent.Left
                    || extent.Right > restrictExtent.Right
                    || extent.Bottom < restrictExtent.Bottom)
                {
                    // Any axis that is already inside the restriction keeps its current left or
                    // top. Only an axis with an edge outside is shifted.
                    double x = extent.Left;
                    double y;

                    if (extent.Left < restrictExtent.Left
                        || extent.Right > restrictExtent.Right)
                    {
                        double d1 = Math.Abs(extent.Left - restrictExtent.Left);
                        double d2 = Math.Abs(extent.Right - restrictExtent.Right);

                        // The view moves to whichever side it crosses least, and ties go to the
                        // left edge. Example: restriction 0–1000 and extent −50–450 give d1 50 and
                        // d2 550, so x becomes 0 and the right edge 500, for 500 px at r 1.
                        if (d1 <= d2)
                        {
                            x = restrictExtent.Left;
                        }
                        else
                        {
                            // Aligning the right edge places the left edge one viewport width
                            // (width × r world units) inside it.
                            x = restrictExtent.Right - width * r;
                        }
                    }

                    y = extent.Top;

                    if (extent.Top > restrictExtent.Top
                        || extent.Bottom < restrictExtent.Bottom)
                    {
                        // Top is the larger Y here, so a Top above the restriction's Top means the
                        // view sticks out upward.
                        double d1 = Math.Abs(extent.Top - restrictExtent.Top);
                        double d2 = Math.Abs(extent.Bottom - restrictExtent.Bottom);

                        if (d1 <= d2)
                        {
                            y = restrictExtent.Top;
                        }
                        else
                        {
                            // When aligning to the bottom, the top sits one viewport height above
                            // the restriction's bottom.
                            y = restrictExtent.Bottom + height * r;
                        }
                    }

                    // Rebuilds the extent from the chosen left and top with the viewer's full size
                    // at resolution r. This can differ from the snapped extent's own size when
                    // their aspect ratios differ.
                    newExtent = new HRectangle(x, y, x + width * r, y - height * r);
                }
            }

            return newExtent;
        }
    }
}
