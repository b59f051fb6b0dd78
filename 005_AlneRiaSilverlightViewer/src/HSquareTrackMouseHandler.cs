/*
 * Lets the user drag out a square on the map: the press point is the centre and the cursor is one
 * corner, so the square turns with the drag direction. A press records the centre and a vertex
 * marker, each move rebuilds a preview polygon in ProcessOverlay, and the release commits the
 * shape for the release point as a feature and raises the track-finished event. CreatePolygon
 * turns the two points into a closed ring of five points, using small helpers for the distance and
 * for conversions between degrees and radians.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示一个以正方形绘制封闭多边形的地图鼠标处理器。
    /// </summary>
    /// <remarks>
    /// <para>以起始点为中心、终点为顶点绘制正方形。</para>
    /// </remarks>
    public class HSquareTrackMouseHandler : HTrackMouseHandler
    {
        /// <summary>
        /// True from press to release; moves draw a preview only while it is set.
        /// </summary>
        private bool isTracking = false;
        private HPoint startPoint = null;

        #region 构造函数

        public HSquareTrackMouseHandler()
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

            // Only a press that finds no vertex marker sets a new centre.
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
            // A press and release with no movement leave ProcessOverlay empty, so no feature is
            // added and no event fires.
            if (this.ProcessOverlay.InternalFeatures.Count != 0)
            {
                HPolygon polygon = this.CreatePolygon(finishPoint);
                HFeature newFeature = new HFeature(polygon);
                this.FeatureOverlay.InternalFeatures.Add(newFeature);
                this.OnTrackFinished(new HTrackFinishedEventArgs(newFeature));
            }

            // Both overlays are emptied whatever happened above, so the next press records a new
            // centre.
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
                HPolygon polygon = this.CreatePolygon(finishPoint);
                this.ProcessOverlay.InternalFeatures.Clear();
                this.ProcessOverlay.InternalFeatures.Add(
                    new HFeature(polygon));
                // The marker gets a copy of the cursor point, separate from the object that
                // CreatePolygon put first in the ring.
                this.VerticeOverlay.InternalFeatures[0].Shape = finishPoint.CloneDeep();
            }

            return result;
        }

        /// <summary>
        /// 根据终点创建正方形多边形。
        /// </summary>
        /// <param name="finishPoint">终点。</param>
        /// <returns>创建的多边形。</returns>
        /// <remarks>
        /// 以起始点为中心，终点为其中一个顶点。
        /// </remarks>
        private HPolygon CreatePolygon(HPoint finishPoint)
        {
            // The distance from centre to cursor is the half-diagonal, and the angle of the cursor
            // seen from the centre is turned into degrees.
            double innerRadius = distance(startPoint, finishPoint);
            double rota = rotation(Math.Atan2(finishPoint.Y - startPoint.Y, finishPoint.X - startPoint.X));

            HPolygon polygon = new HPolygon();
            // Corners follow in steps of 90 degrees from the cursor: centre (0, 0) and finish (1,
            // 0) give (1, 0), about (0, 1), (-1, 0), (0, -1), then (1, 0) again, a square of side
            // √2.
            polygon.OuterRing.Points.Add(finishPoint);

            rota += 90;
            polygon.OuterRing.Points.Add(getSquarePoint(startPoint, rota, innerRadius));
            rota += 90;
            polygon.OuterRing.Points.Add(getSquarePoint(startPoint, rota, innerRadius));
            rota += 90;
            polygon.OuterRing.Points.Add(getSquarePoint(startPoint, rota, innerRadius));
            // A copy of the first corner closes the ring, so the first and last points are equal
            // but are distinct objects.
            polygon.OuterRing.Points.Add((HPoint)finishPoint.CloneDeep());

            return polygon;
        }

        /// <summary>
        /// 绘制点在正方形上的坐标点（直角坐标系）
        /// </summary>
        /// <param name="p1">中心点</param>
        /// <param name="rota">顶点的旋转角度</param>
        /// <param name="innerRadius">中心点到顶点的距离</param>
        /// <returns>返回坐标点（直角坐标系）</returns>
        private HPoint getSquarePoint(HPoint p1, double rota, double innerRadius)
        {
            // Polar to Cartesian around the given centre, with the angle in degrees and
            // innerRadius as the radius.
            double temp = radianOfAngle(rota);
            double x = innerRadius * Math.Cos(temp) + p1.X;
            double y = innerRadius * Math.Sin(temp) + p1.Y;
            return new HPoint(x, y);
        }

        /// <summary>
        /// 计算两点构成线的长度（直角坐标系）
        /// </summary>
        /// <param name="p1">第一个点（直角坐标系）</param>
        /// <param name="p2">第二个点（直角坐标系）</param>
        /// <returns>返回两点的线段长度</returns>
        private static double distance(HPoint p1, HPoint p2)
        {
            return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
        }

        /// <summary>
        /// 弧度转换角度
        /// </summary>
        /// <param name="radian">弧度值</param>
        /// <returns>返回角度值</returns>
        private static double rotation(double radian)
        {
            return radian * 180.0 / Math.PI;
        }

        /// <summary>
        /// 角度转换弧度值
        /// </summary>
        /// <param name="rota">角度值</param>
        /// <returns>返回弧度值</returns>
        private static double radianOfAngle(double rota)
        {
            return rota * Math.PI / 180;
        }
    }
}
