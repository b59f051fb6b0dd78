/*
 * Draws map geometry straight into the WriteableBitmap handed over in BeginTransitionCore. Fills,
 * outlines and polylines use the bitmap's pixel drawing calls, and images and text are rendered as
 * Silverlight elements into the same bitmap. BeginTransitionCore must run before any draw or clear
 * call, because it sets the shared _renderTarget. Most shapes come in two overloads: one takes
 * HPen/HBrush and draws only solid-colour brushes, and the other takes HColor and skips
 * transparent colours. Line and area points are offset, thinned of repeated points and flattened
 * into an int array of x,y pairs, with every coordinate truncated to whole pixels.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using AlneRia.Core;
using System.Collections.ObjectModel;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 用于在silverlight平台上渲染矢量要素的对象。
    /// </summary>
    public class HPixelsRenderer : HRenderer
    {
        /// <summary>
        /// Bitmap that every draw call writes to; it stays null until BeginTransitionCore assigns
        /// it, so a draw or clear made earlier fails when it reaches this field.
        /// </summary>
        private WriteableBitmap _renderTarget;

        /// <summary>
        /// 开始当前显示图层的绘制过程（执行具体工作）。
        /// </summary>
        /// <param name="nativeImage">当前待绘制图片属性。</param>
        /// <param name="renderingWorldExtent">当前世界要素的显示范围。</param>
        /// <param name="mapUnit">当前图层采用的坐标系单位。</param>
        /// <param name="screenWidth">当前视图窗体的屏幕宽度。</param>
        /// <param name="screenHeight">当前视图窗体的屏幕高度。</param>
        protected override void BeginTransitionCore(object nativeImage, HRectangle renderingWorldExtent, HGeographyUnit mapUnit, double screenWidth, double screenHeight)
        {
            base.BeginTransitionCore(nativeImage, renderingWorldExtent, mapUnit, screenWidth, screenHeight);
            // The cast throws InvalidCastException if the native image is anything other than a
            // WriteableBitmap.
            _renderTarget = (WriteableBitmap)nativeImage;
        }

        /// <summary>
        ///	在指定的笔刷下，清除当前窗体背景。
        /// </summary>
        /// <param name="fillBrush">指定笔刷。</param>
        protected override void ClearCore(HBrush fillBrush)
        {
            // Only a solid-colour brush clears the bitmap; any other brush type leaves the
            // previous pixels in place.
            HSolidColorBrush brush = fillBrush as HSolidColorBrush;
            if (brush != null)
            {
                _renderTarget.Clear(brush.Color.ParseColor());
            }
        }

        /// <summary>
        /// 将椭圆绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoint">椭圆中心点的屏幕坐标。</param>
        /// <param name="width">椭圆横轴的宽度。</param>
        /// <param name="height">椭圆竖轴的高度。</param>
        /// <param name="outerLine">绘制椭圆边线所用的画笔对象。</param>
        /// <param name="fillBrush">绘制椭圆内部所用的画笔对象。</param>
        /// <param name="xOffset">椭圆中心点x轴方向的偏移量。</param>
        /// <param name="yOffset">椭圆中心点y轴方向的偏移量。</param>
        protected override void DrawEllipseCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
        {
            if (outerLine == null) throw new ArgumentNullException("outerLine");
            if (fillBrush == null) throw new ArgumentNullException("fillBrush");

            // Zero or negative sizes and negative offsets are rejected before any pixel is
            // touched.
            if (width <= 0.0) throw new ArgumentOutOfRangeException("width");
            if (height <= 0.0) throw new ArgumentOutOfRangeException("height");
            if (xOffset < 0.0) throw new ArgumentOutOfRangeException("xOffset");
            if (yOffset < 0.0) throw new ArgumentOutOfRangeException("yOffset");

            // screenPoint is the ellipse centre, so half the size is subtracted to get the
            // bounding box's top-left corner. Example: centre (100,50), width 20, height 10, no
            // offset gives xc=90, yc=45 and a box from (90,45) to (110,55).
            int xc = (int)(screenPoint.X + xOffset - width * 0.5);
            int yc = (int)(screenPoint.Y + yOffset - height * 0.5);
            int w = (int)width; int h = (int)height;

            // The fill is drawn before the outline so the outline stays visible on top; each part
            // is drawn only if its brush is a solid colour.
            HSolidColorBrush fillColorBush = fillBrush as HSolidColorBrush;
            HSolidColorBrush outlineColorBush = outerLine.Brush as HSolidColorBrush;
            if (fillColorBush != null)
            {
                _renderTarget.FillEllipse(xc, yc, xc + w, yc + h, fillColorBush.Color.ParseColor());
            }
            if (outlineColorBush != null)
            {
                _renderTarget.DrawEllipse(xc, yc, xc + w, yc + h, outlineColorBush.Color.ParseColor());
            }
        }

        /// <summary>
        /// 将折线绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoints">折线点集的屏幕坐标。</param>
        /// <param name="linePen">绘制折线的画笔对象。</param>
        /// <param name="xOffset">折线点集x轴方向的偏移量。</param>
        /// <param name="yOffset">折线点集y轴方向的偏移量。</param>
        protected override void DrawLineCore(IEnumerable<HScreenCoordinate> screenPoints, HPen linePen, double xOffset, double yOffset)
        {
            if (screenPoints == null) throw new ArgumentNullException("screenPoints");
            if (linePen == null) throw new ArgumentNullException("linePen");

            if (xOffset < 0.0) throw new ArgumentOutOfRangeException("xOffset");
            if (yOffset < 0.0) throw new ArgumentOutOfRangeException("yOffset");

            // Silverlight中的折线绘制速度很慢，对点集插值、去除冗余数据项后用位图的方法绘制
            double cx = double.MaxValue; double cy = double.MaxValue;
            Collection<HPoint> linePoints = new Collection<HPoint>();
            // A point is kept only if it moves at least one pixel in x or y from the last kept
            // point. cx and cy start at double.MaxValue so the first point always passes. Example:
            // (10,10), (10.4,10.3), (11,10) keeps the first and third points and drops the second.
            foreach (HScreenCoordinate point in screenPoints)
            {
                double x = point.X + xOffset;
                double y = point.Y + yOffset;
                if (Math.Abs(cx - x) >= 1.0 || Math.Abs(cy - y) >= 1.0)
                {
                    linePoints.Add(new HPoint(x, y));
                    cx = x; cy = y;
                }
            }
            // Flattens the kept points into x0,y0,x1,y1,... as the bitmap's polyline call expects,
            // truncating each value toward zero.
            int[] coordinates = new int[linePoints.Count * 2];
            int ic = 0;
            foreach (HPoint linePoint in linePoints)
            {
                coordinates[ic++] = (int)(linePoint.X);
                coordinates[ic++] = (int)(linePoint.Y);
            }
            // With fewer than two kept points, for example when all points fall within one pixel,
            // nothing is drawn.
            if (linePoints.Count > 1)
            {
                // The pen brush is converted to a Silverlight brush, and only a solid,
                // non-transparent colour is drawn; any other brush type draws nothing.
                var brush = linePen.Brush.ParseBrush(); // 全部转换为Silverlight的画笔，便于统一处理。
                SolidColorBrush outlineColorBush = brush as SolidColorBrush;
                if (outlineColorBush != null && outlineColorBush.Color != Colors.Transparent) _renderTarget.DrawPolyline(coordinates, outlineColorBush.Color);
            }
        }

        /// <summary>
        /// 将折线绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoints">折线点集的屏幕坐标。</param>
        /// <param name="linePen">绘制折线的画笔颜色。</param>
        /// <param name="xOffset">折线点集x轴方向的偏移量。</param>
        /// <param name="yOffset">折线点集y轴方向的偏移量。</param>
        protected override void DrawLineCore(IEnumerable<HScreenCoordinate> screenPoints, HColor linePen, double xOffset, double yOffset)
        {
            // Same thinning and flattening as the pen overload, but the colour is passed in
            // directly.
            if (screenPoints == null) throw new ArgumentNullException("screenPoints");
            if (linePen == null) throw new ArgumentNullException("linePen");

            if (xOffset < 0.0) throw new ArgumentOutOfRangeException("xOffset");
            if (yOffset < 0.0) throw new ArgumentOutOfRangeException("yOffset");

            // Silverlight中的折线绘制速度很慢，对点集插值、去除冗余数据项后用位图的方法绘制
            double cx = double.MaxValue; double cy = double.MaxValue;
            Collection<HPoint> linePoints = new Collection<HPoint>();
            foreach (HScreenCoordinate point in screenPoints)
            {
                double x = point.X + xOffset;
                double y = point.Y + yOffset;
                // Same one-pixel filter as above: a point within one pixel of the last kept point
                // in both x and y is dropped.
                if (Math.Abs(cx - x) >= 1.0 || Math.Abs(cy - y) >= 1.0)
                {
                    linePoints.Add(new HPoint(x, y));
                    cx = x; cy = y;
                }
            }
            int[] coordinates = new int[linePoints.Count * 2];
            int ic = 0;
            foreach (HPoint linePoint in linePoints)
            {
                coordinates[ic++] = (int)(linePoint.X);
                coordinates[ic++] = (int)(linePoint.Y);
            }
            // A transparent colour or a line with fewer than two kept points draws nothing.
            if (linePoints.Count > 1 && linePen != HColors.Transparent)
            {
                _renderTarget.DrawPolyline(coordinates, linePen.ParseColor());
            }
        }

        /// <summary>
        /// 将多边形要素绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoints">一组多边形要素点集的屏幕坐标集合。</param>
        /// <param name="outerLine">绘制多边形要素边缘线的画笔对象。</param>
        /// <param name="fillBrush">绘制多边形要素内部的画笔对象。</param>
        /// <param name="xOffset">多边形要素点集x轴方向的偏移量。</param>
        /// <param name="yOffset">多边形要素点集y轴方向的偏移量。</param>
        protected override void DrawAreaCore(List<HScreenCoordinate[]> screenPoints, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
        {
            if (screenPoints == null) throw new ArgumentNullException("screenPoints");
            if (outerLine == null) throw new ArgumentNullException("outlinePen");
            if (fillBrush == null) throw new ArgumentNullException("fillBrush");

            // Silverlight中的面绘制速度很慢，对点集插值、去除冗余数据项后用位图的方法绘制
            Collection<HScreenCoordinate[]> graphicGangsters = new Collection<HScreenCoordinate[]>();
            // Each ring in screenPoints is thinned separately. Unlike the line filter, only exact
            // consecutive duplicates are dropped after the offset is applied, with no one-pixel
            // threshold.
            foreach (HScreenCoordinate[] graphicGanster in screenPoints)
            {
                HScreenCoordinate[] graphicPoints = new HScreenCoordinate[graphicGanster.Length];
                // cx and cy start at double.MaxValue so the first point of every ring is kept; ir
                // counts the points kept so far.
                double cx = double.MaxValue; double cy = double.MaxValue; int ir = 0;
                for (int ic = 0; ic < graphicGanster.Length; ic++)
                {
                    HScreenCoordinate graphicPoint = graphicGanster[ic];
                    double x = graphicPoint.X + xOffset;
                    double y = graphicPoint.Y + yOffset;
                    // A closing point equal to the first point is not consecutive to it, so it
                    // survives. The outline drawn from the kept points is therefore closed
                    // whenever the input ring is closed.
                    if (cx != x || cy != y)
                    {
                        cx = x; cy = y; graphicPoints[ir++] = new HScreenCoordinate(x, y);
                    }
                }
                // A ring needs at least three distinct consecutive points to enclose an area.
                // Example: (0,0),(0,0),(5,0),(5,0) keeps only two and is skipped.
                if (ir > 2)
                {
                    // The array was sized for the full ring, so it is shrunk to the kept count
                    // before use.
                    if (ir != graphicGanster.Length) Array.Resize(ref graphicPoints, ir);
                    graphicGangsters.Add(graphicPoints);
                }
            }
            // If every ring was skipped, nothing is drawn.
            if (graphicGangsters.Count > 0)
            {
                foreach (HScreenCoordinate[] graphicPoints in graphicGangsters)
                {
                    // Each surviving ring is flattened to x,y int pairs, then filled and outlined
                    // on its own with the same two colours.
                    int[] coordinates = new int[graphicPoints.Length * 2];
                    int ic = 0;
                    foreach (HScreenCoordinate graphicPoint in graphicPoints)
                    {
                        coordinates[ic++] = (int)(graphicPoint.X);
                        coordinates[ic++] = (int)(graphicPoint.Y);
                    }
                    HSolidColorBrush fillColorBush = fillBrush as HSolidColorBrush;
                    HSolidColorBrush outlineColorBush = outerLine.Brush as HSolidColorBrush;
                    if (fillColorBush != null) _renderTarget.FillPolygon(coordinates, fillColorBush.Color.ParseColor());
                    // The outline is drawn as a polyline over the ring's own points, so its
                    // closure depends on the kept closing point.
                    if (outlineColorBush != null) _renderTarget.DrawPolyline(coordinates, outlineColorBush.Color.ParseColor());
                }
            }
        }

        /// <summary>
        /// 将多边形要素绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoints">一组多边形要素点集的屏幕坐标集合。</param>
        /// <param name="outerLine">绘制多边形要素边缘线的画笔颜色。</param>
        /// <param name="fillBrush">绘制多边形要素内部的画笔颜色。</param>
        /// <param name="xOffset">多边形要素点集x轴方向的偏移量。</param>
        /// <param name="yOffset">多边形要素点集y轴方向的偏移量。</param>
        protected override void DrawAreaCore(List<HScreenCoordinate[]> screenPoints, HColor outerLine, HColor fillBrush, double xOffset, double yOffset)
        {
            // Same per-ring thinning and three-point rule as the brush overload; only the colour
            // handling differs.
            if (screenPoints == null) throw new ArgumentNullException("screenPoints");
            if (outerLine == null) throw new ArgumentNullException("outlinePen");
            if (fillBrush == null) throw new ArgumentNullException("fillBrush");

            // Silverlight中的面绘制速度很慢，对点集插值、去除冗余数据项后用位图的方法绘制
            Collection<HScreenCoordinate[]> graphicGangsters = new Collection<HScreenCoordinate[]>();
            foreach (HScreenCoordinate[] graphicGanster in screenPoints)
            {
                HScreenCoordinate[] graphicPoints = new HScreenCoordinate[graphicGanster.Length];
                double cx = double.MaxValue; double cy = double.MaxValue; int ir = 0;
                for (int ic = 0; ic < graphicGanster.Length; ic++)
                {
                    HScreenCoordinate graphicPoint = graphicGanster[ic];
                    double x = graphicPoint.X + xOffset;
                    double y = graphicPoint.Y + yOffset;
                    if (cx != x || cy != y)
                    {
                        cx = x; cy = y; graphicPoints[ir++] = new HScreenCoordinate(x, y);
                    }
                }
                if (ir > 2)
                {
                    if (ir != graphicGanster.Length) Array.Resize(ref graphicPoints, ir);
                    graphicGangsters.Add(graphicPoints);
                }
            }
            if (graphicGangsters.Count > 0)
            {
                foreach (HScreenCoordinate[] graphicPoints in graphicGangsters)
                {
                    int[] coordinates = new int[graphicPoints.Length * 2];
                    int ic = 0;
                    foreach (HScreenCoordinate graphicPoint in graphicPoints)
                    {
                        coordinates[ic++] = (int)(graphicPoint.X);
                        coordinates[ic++] = (int)(graphicPoint.Y);
                    }
                    // Fill and outline are skipped independently when their colour is transparent.
                    if (fillBrush != HColors.Transparent) _renderTarget.FillPolygon(coordinates, fillBrush.ParseColor());
                    if (outerLine != HColors.Transparent) _renderTarget.DrawPolyline(coordinates, outerLine.ParseColor());
                }
            }
        }

        /// <summary>
        /// 将矩形绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoint">矩形左顶点处的屏幕坐标。</param>
        /// <param name="width">矩形区域的宽度。</param>
        /// <param name="height">矩形区域的高度。</param>
        /// <param name="outerLine">绘制矩形边线所用的画笔对象。</param>
        /// <param name="fillBrush">绘制矩形内部所用的画笔对象。</param>
        /// <param name="xOffset">矩形左顶点x轴方向的偏移量。</param>
        /// <param name="yOffset">矩形左顶点y轴方向的偏移量。</param>
        protected override void DrawRectangleCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
        {
            if (outerLine == null) throw new ArgumentNullException("outerLine");
            if (fillBrush == null) throw new ArgumentNullException("fillBrush");

            if (width <= 0.0) throw new ArgumentOutOfRangeException("width");
            if (height <= 0.0) throw new ArgumentOutOfRangeException("height");
            if (xOffset < 0.0) throw new ArgumentOutOfRangeException("xOffset");
            if (yOffset < 0.0) throw new ArgumentOutOfRangeException("yOffset");

            // screenPoint is treated as the rectangle's centre, so half the size is subtracted.
            // Example: centre (100,100), width 40, height 20 gives corners (80,90) and (120,110).
            double xc = screenPoint.X + xOffset - width * 0.5;
            double yc = screenPoint.Y + yOffset - height * 0.5;

            HSolidColorBrush fillColorBush = fillBrush as HSolidColorBrush;
            HSolidColorBrush outlineColorBush = outerLine.Brush as HSolidColorBrush;
            if (fillColorBush != null)
            {
                // The right and bottom edges are computed in double and truncated afterwards. With
                // xc=80.6 and width 40, the edges become 80 and 120.
                _renderTarget.FillRectangle((int)xc, (int)yc, (int)(xc + width), (int)(yc + height), fillColorBush.Color.ParseColor());
            }
            if (outlineColorBush != null)
            {
                _renderTarget.DrawRectangle((int)xc, (int)yc, (int)(xc + width), (int)(yc + height), outlineColorBush.Color.ParseColor());
            }
        }

        /// <summary>
        /// 将矩形绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoint">矩形左顶点处的屏幕坐标。</param>
        /// <param name="width">矩形区域的宽度。</param>
        /// <param name="height">矩形区域的高度。</param>
        /// <param name="outerLine">绘制矩形边线所用的画笔颜色。</param>
        /// <param name="fillBrush">绘制矩形内部所用的画笔颜色。</param>
        /// <param name="xOffset">矩形左顶点x轴方向的偏移量。</param>
        /// <param name="yOffset">矩形左顶点y轴方向的偏移量。</param>
        protected override void DrawRectangleCore(HScreenCoordinate screenPoint, double width, double height, HColor outerLine, HColor fillBrush, double xOffset, double yOffset)
        {
            if (outerLine == null) throw new ArgumentNullException("outerLine");
            if (fillBrush == null) throw new ArgumentNullException("fillBrush");

            if (width <= 0.0) throw new ArgumentOutOfRangeException("width");
            if (height <= 0.0) throw new ArgumentOutOfRangeException("height");
            if (xOffset < 0.0) throw new ArgumentOutOfRangeException("xOffset");
            if (yOffset < 0.0) throw new ArgumentOutOfRangeException("yOffset");

            // Same centre-based placement as the brush overload.
            double xc = screenPoint.X + xOffset - width * 0.5;
            double yc = screenPoint.Y + yOffset - height * 0.5;

            // Each part is drawn only when its colour is not transparent.
            if (fillBrush != HColors.Transparent) _renderTarget.FillRectangle((int)xc, (int)yc, (int)(xc + width), (int)(yc + height), fillBrush.ParseColor());
            if (outerLine != HColors.Transparent) _renderTarget.DrawRectangle((int)xc, (int)yc, (int)(xc + width), (int)(yc + height), outerLine.ParseColor());
        }

        /// <summary>
        /// 将栅格图像绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenPoint">栅格图像左顶点处的屏幕坐标。</param>
        /// <param name="width">栅格图像区域的宽度。</param>
        /// <param name="height">栅格图像区域的高度。</param>
        /// <param name="imageSource">待绘制文件图像的引用地址。</param>
        /// <param name="xOffset">栅格图像左顶点x轴方向的偏移量。</param>
        /// <param name="yOffset">栅格图像左顶点y轴方向的偏移量。</param>
        /// <param name="opacity">栅格图像的透明度，0表示完全透明，1表示完全不透明。</param>
        protected override void DrawBitmapImageCore(HScreenCoordinate screenPoint, double width, double height, HImageSource imageSource, double xOffset, double yOffset, double opacity)
        {
            if (imageSource == null) throw new ArgumentNullException("imageSource");

            // Negative and NaN opacity are rejected; values above 1 are not checked here.
            if (opacity < 0.0) throw new ArgumentOutOfRangeException("opacity");
            if (double.IsNaN(opacity)) throw new ArgumentOutOfRangeException("opacity");

            // Unlike the shape methods, screenPoint is used as the image's top-left corner, with
            // no half-size shift.
            double xc = screenPoint.X + xOffset;
            double yc = screenPoint.Y + yOffset;

            // The image is wrapped in a Silverlight Image element, stretched to fill the given
            // size and rendered into the bitmap at the translated position.
            Image nativeImage = new Image();
            nativeImage.Source = imageSource.ParseImageSource();
            nativeImage.Stretch = System.Windows.Media.Stretch.Fill;
            nativeImage.Opacity = opacity;
            // A NaN width or height leaves that dimension unset on the element.
            if (!double.IsNaN(width))
            {
                nativeImage.Width = width;
            }
            if (!double.IsNaN(height))
            {
                nativeImage.Height = height;
            }

            TranslateTransform translateTransform = new TranslateTransform();
            translateTransform.X = xc;
            translateTransform.Y = yc;

            _renderTarget.Render(nativeImage, translateTransform);
        }

        /// <summary>
        /// 用指定画笔填充指定形状的核心过程。
        /// </summary>
        /// <param name="pen">所采用的画笔对象。</param>
        /// <param name="shape">待填充的形状。</param>
        protected void ApplyPenToShape(HPen pen, Shape shape)
        {
            // Copies every stroke setting of the pen onto the shape: brush, caps, join, dashes,
            // miter limit, width and dash offset.
            shape.Stroke = pen.Brush.ParseBrush();
            shape.StrokeDashCap = pen.DashCap.ParsePenLineCap();
            shape.StrokeStartLineCap = pen.StartLineCap.ParsePenLineCap();
            shape.StrokeEndLineCap = pen.EndLineCap.ParsePenLineCap();
            shape.StrokeLineJoin = pen.LineJoin.ParsePenLineJoin();
            // The shape's dash array is replaced only when the pen has one; otherwise whatever the
            // shape already had is kept.
            if (pen.DashArray != null)
            {
                shape.StrokeDashArray = new DoubleCollection();
                foreach (double number in pen.DashArray)
                {
                    double value = (double)number;
                    shape.StrokeDashArray.Add(value);
                }
            }
            shape.StrokeMiterLimit = pen.MiterLimit;
            shape.StrokeThickness = pen.Width;
            shape.StrokeDashOffset = pen.DashOffset;
        }

        /// <summary>
        /// 将文本绘制到视图窗体上的核心过程。
        /// </summary>
        /// <param name="screenCoordinate">文本屏幕坐标。</param>
        /// <param name="fieldValue">待显示的文本。</param>
        /// <param name="font">文本显示的字体。</param>
        /// <param name="foreground">文本显示的颜色。</param>
        /// <param name="rotation">文本显示的旋转角度。</param>
        /// <param name="offsetX">文本相对文本定位点的水平偏移量。</param>
        /// <param name="offsetY">文本相对文本定位点的垂直偏移量。</param>
        protected override void DrawTextCore(HScreenCoordinate screenCoordinate, string fieldValue, HFont font, HBrush foreground, double rotation, double offsetX, double offsetY)
        {
            // Empty text returns without drawing; null text throws on the Length check.
            if (fieldValue.Length == 0) return;

            TextBlock text = new TextBlock();
            text.Text = fieldValue;
            font.ApplyFont(text);
            text.Foreground = foreground.ParseBrush();

            double w = text.ActualWidth;
            double h = text.ActualHeight;

            // Half the measured size is subtracted so the text is centred on the anchor plus
            // offset. Example: a 60×20 block at (200,100) with no offset is placed with its
            // top-left at (170,90).
            double tx = w * 0.5;
            double ty = h * 0.5;

            double x = screenCoordinate.X + offsetX - tx;
            double y = screenCoordinate.Y + offsetY - ty;

            TransformGroup transformGroup = new TransformGroup();
            TranslateTransform translateTransform = new TranslateTransform();
            translateTransform.X = x;
            translateTransform.Y = y;
            transformGroup.Children.Add(translateTransform);

            // A NaN rotation means no rotation. Otherwise the rotation is applied after the
            // translation and turns about the anchor screenCoordinate, not about the offset point.
            if (!double.IsNaN(rotation))
            {
                RotateTransform rotateTransform = new RotateTransform();
                rotateTransform.Angle = rotation;
                rotateTransform.CenterX = screenCoordinate.X;
                rotateTransform.CenterY = screenCoordinate.Y;
                transformGroup.Children.Add(rotateTransform);
            }

            // The text element and its transforms are rendered into the bitmap.
            _renderTarget.Render(text, transformGroup);
        }
    }
}
