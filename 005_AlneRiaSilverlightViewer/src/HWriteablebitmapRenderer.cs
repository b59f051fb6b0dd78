/*
 * Draws map primitives into a WriteableBitmap. Each call builds a throwaway Silverlight element
 * and rasterises it with WriteableBitmap.Render. BeginTransitionCore must run first, because it
 * stores the target bitmap that every clear and draw method dereferences. CommitTransitionCore
 * then calls Invalidate so the rendered pixels become visible. Elements are never added to a
 * visual tree, so each one is placed by a TranslateTransform passed to Render rather than by
 * Canvas properties. Stroke settings are copied from HPen property by property in ApplyPenToShape.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using AlneRia.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示一个创建屏幕图像的渲染器对象。该渲染器对象基于WriteableBitmap类，支持Silverlight。
    /// </summary>
    public class HWriteablebitmapRenderer : HRenderer
    {
        /// <summary>
        /// Target of every Render call. It is assigned only in BeginTransitionCore, so a clear or
        /// draw made before that call dereferences null.
        /// </summary>
        private WriteableBitmap bitmap;
        /// <summary>
        /// 设置渲染器将要渲染的目的对象。
        /// </summary>
        /// <param name="nativeImage">指定将要渲染的目的对象。</param>
        /// <param name="renderingWorldExtent">指定渲染的地理范围。</param>
        /// <param name="mapUnit">指定地图单位。</param>
        /// <param name="screenWidth">指定将要绘制的图像的宽度</param>
        /// <param name="screenHeight">指定将要绘制的图像的高度</param>
        protected override void BeginTransitionCore(object nativeImage, HRectangle renderingWorldExtent, HGeographyUnit mapUnit, double screenWidth, double screenHeight)
        {
            // The base setup runs before the cast. nativeImage must be a WriteableBitmap or the
            // cast throws InvalidCastException.
            base.BeginTransitionCore(nativeImage, renderingWorldExtent, mapUnit, screenWidth, screenHeight);
            bitmap = (WriteableBitmap)nativeImage;
        }
        /// <summary>
        /// 作为呈现的最后一步。
        /// </summary>
        protected override void CommitTransitionCore()
        {
            base.CommitTransitionCore();
            // Render output is not shown until Invalidate is called, so this has to follow all
            // drawing. The null check makes a commit without a prior begin skip the refresh.
            if (bitmap != null)
            {
                bitmap.Invalidate();
            }
        }
        /// <summary>
        /// 执行清空已绘制的图层的操作。
        /// </summary>
        /// <param name="fillBrush">指定将要填充整体屏幕图像的画刷对象。</param>
        protected override void ClearCore(HBrush fillBrush)
        {
            // The pixel array is zeroed first, leaving every pixel fully transparent. A rectangle
            // of the bitmap's pixel size, filled with the brush, is then rendered over it. A
            // semi-transparent brush therefore ends up over transparency rather than over the
            // previous frame.
            Rectangle rect = new Rectangle();
            rect.Width = bitmap.PixelWidth;
            rect.Height = bitmap.PixelHeight;
            rect.Fill = fillBrush.ParseBrush();
            Array.Clear(bitmap.Pixels, 0, bitmap.Pixels.Length);
            bitmap.Render(rect, null);
        }
        /// <summary>
        /// 执行绘制椭圆的操作。
        /// </summary>
        /// <param name="screenPoint">指定将要绘制的椭圆的中心点。</param>
        /// <param name="width">指定将要绘制的椭圆的宽度。</param>
        /// <param name="height">指定将要绘制的椭圆的高度。</param>
        /// <param name="outerLine">指定绘制椭圆的线型。</param>
        /// <param name="fillBrush">指定绘制椭圆是的填充画刷。</param>
        /// <param name="xOffset">指定屏幕点在x轴方向的偏移量。</param>
        /// <param name="yOffset">指定屏幕点在y轴方向的偏移量。</param>
        protected override void DrawEllipseCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
        {
            HPrecondition.CheckArgumentNull(outerLine, "outerLine");
            HPrecondition.CheckArgumentNull(fillBrush, "fillBrush");
            HPrecondition.CheckNotLessZero(width, "width");
            HPrecondition.CheckNotLessZero(height, "height");
            HPrecondition.CheckArgumentNan(xOffset, "xOffset");
            HPrecondition.CheckArgumentNan(yOffset, "yOffset");
            // x and y are the top-left corner, found by subtracting half the size from the offset
            // centre. Example: centre (100, 50), width 10, height 6 give a translation of (95,
            // 47).
            double x = screenPoint.X + xOffset - width * 0.5;
            double y = screenPoint.Y + yOffset - height * 0.5;
            Ellipse ellipse = new Ellipse();
            ellipse.Width = width;
            ellipse.Height = height;
            ellipse.Fill = fillBrush.ParseBrush();
            // The ellipse has no parent, so this translation is the only thing that positions it
            // inside the bitmap.
            TranslateTransform transform = new TranslateTransform();
            transform.X = x;
            transform.Y = y;
            this.ApplyPenToShape(outerLine, ellipse);
            bitmap.Render(ellipse, transform);
        }
        /// <summary>
        /// 执行绘制线的操作。
        /// </summary>
        /// <param name="screenPoints">指定将要绘制的线中的屏幕坐标序列。</param>
        /// <param name="linePen">指定将要绘制该线的画笔。</param>
        /// <param name="xOffset">指定屏幕点在x轴方向的偏移量。</param>
        /// <param name="yOffset">指定屏幕点在y轴方向的偏移量。</param>
        protected override void DrawLineCore(IEnumerable<HScreenCoordinate> screenPoints, HPen linePen, double xOffset, double yOffset)
        {
            HPrecondition.CheckArgumentNull(screenPoints, "screenPoints");
            HPrecondition.CheckArgumentNull(linePen, "linePen");
            HPrecondition.CheckArgumentNan(xOffset, "xOffset");
            HPrecondition.CheckArgumentNan(yOffset, "yOffset");
            // Starting at double.MaxValue guarantees that the first point passes the distance test
            // below and is kept.
            double prevScreenX = double.MaxValue;
            double prevScreenY = double.MaxValue;
            PointCollection pointCollection = new PointCollection();
            foreach (HScreenCoordinate p in screenPoints)
            {
                double screenX = p.X + xOffset;
                double screenY = p.Y + yOffset;
                // A point is kept only if it moves at least one pixel on some axis from the last
                // kept point. Example: (10,10), (10.4,10.9), (12,10) keeps the first and third
                // points.
                if (Math.Abs(prevScreenX - screenX) >= 1 || Math.Abs(prevScreenY - screenY) >= 1)
                {
                    pointCollection.Add(new System.Windows.Point(screenX, screenY));
                    prevScreenX = screenX;
                    prevScreenY = screenY;
                }
            }
            // Fewer than two kept points cannot form a segment, so nothing is rendered. A null
            // transform renders the polyline at the absolute coordinates already stored in its
            // points.
            if (pointCollection.Count > 1)
            {
                Polyline polyline = new Polyline();
                polyline.Points = pointCollection;
                ApplyPenToShape(linePen, polyline);
                bitmap.Render(polyline, null);
            }
        }
        /// <summary>
        /// 执行绘制面的操作。
        /// </summary>
        /// <param name="screenPoints">指定将要绘制的面中的屏幕坐标序列。</param>
        /// <param name="outerLine">指定绘制面的轮廓的线型。</param>
        /// <param name="fillBrush">指定绘制该面的填充画刷。</param>
        /// <param name="xOffset">指定屏幕点在x轴方向的偏移量。</param>
        /// <param name="yOffset">指定屏幕点在y轴方向的偏移量。</param>
        protected override void DrawAreaCore(List<HScreenCoordinate[]> screenPoints, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
        {
            HPrecondition.CheckArgumentNull(screenPoints, "screenPoints");
            HPrecondition.CheckArgumentNull(outerLine, "outlinePen");
            HPrecondition.CheckArgumentNull(fillBrush, "fillBrush");
            // Collects each ring after offsetting and duplicate removal; only rings with at least
            // three points are added.
            Collection<HScreenCoordinate[]> ldScreenPoints = new Collection<HScreenCoordinate[]>();
            foreach (HScreenCoordinate[] partialScreenPoints in screenPoints)
            {
                HScreenCoordinate[] partialLdScreenPoints = new HScreenCoordinate[partialScreenPoints.Length];
                double prevScreenX = double.MaxValue;
                double prevScreenY = double.MaxValue;
                int ldIndex = 0;
                // Only exact repeats of the previous offset point are removed here; the one-pixel
                // thinning happens later, and only for multi-ring areas.
                for (int i = 0; i < partialScreenPoints.Length; i++)//去掉临近重复点
                {
                    HScreenCoordinate screenPoint = partialScreenPoints[i];
                    double screenX = screenPoint.X + xOffset;
                    double screenY = screenPoint.Y + yOffset;
                    if (prevScreenX != screenX || prevScreenY != screenY)
                    {
                        prevScreenX = screenX;
                        prevScreenY = screenY;
                        partialLdScreenPoints[ldIndex++] = new HScreenCoordinate(screenX, screenY);
                    }
                }
                // Two or fewer distinct points cannot enclose area, so such a ring is discarded.
                // Example: a ring (0,0), (0,0), (5,5) leaves ldIndex 2 and is dropped.
                if (ldIndex > 2)
                {
                    // The array is trimmed only when points were removed; otherwise the
                    // full-length buffer is kept as is.
                    if (ldIndex != partialScreenPoints.Length)
                    {
                        Array.Resize(ref partialLdScreenPoints, ldIndex);
                    }
                    ldScreenPoints.Add(partialLdScreenPoints);
                }
            }
            // One ring renders as a Polygon and zero rings render nothing. Two or more rings are
            // combined into a single Path, so one fill covers all of them.
            switch (ldScreenPoints.Count)
            {
                case 1:
                    foreach (HScreenCoordinate[] partialScreenPoints in ldScreenPoints)
                    {
                        PointCollection pc = new PointCollection();
                        foreach (HScreenCoordinate point in partialScreenPoints)
                        {
                            pc.Add(new System.Windows.Point(point.X, point.Y));
                        }
                        Polygon polygon = new Polygon();
                        polygon.Points = pc;
                        if (outerLine != null)
                        {
                            ApplyPenToShape(outerLine, polygon);
                        }
                        if (fillBrush != null)
                        {
                            polygon.Fill = fillBrush.ParseBrush();
                        }
                        bitmap.Render(polygon, null);
                    }
                    break;
                case 0:
                    break;
                default:
                    // Each ring becomes a PathFigure in one PathGeometry; the Path is rendered
                    // with a null transform because its points are already in bitmap coordinates.
                    Path path = new Path();
                    PathGeometry pg = new PathGeometry();
                    int figureCount = 0;
                    foreach (HScreenCoordinate[] partialScreenPoints in ldScreenPoints)
                    {
                        var figure = new PathFigure();
                        if (partialScreenPoints.Length >= 1)
                        {
                            figure.StartPoint = new System.Windows.Point(partialScreenPoints[0].X, partialScreenPoints[0].Y);
                        }
                        // index tracks the start point plus the segments actually added, not the
                        // loop position.
                        int index = 0;
                        HScreenCoordinate prevscreenPoint2 = partialScreenPoints[0];
                        foreach (HScreenCoordinate screenPoint2 in partialScreenPoints)
                        {

                            // The first point only sets StartPoint and adds no segment.
                            if (index == 0)
                            {
                                index++;
                                figureCount++;
                                continue;
                            }
                            else if (index == partialScreenPoints.Length - 1)
                            {
                                // This branch runs only when no earlier point in the ring was
                                // skipped, because index then equals the loop position. In that
                                // case the final point is appended unconditionally.
                                var lseg = new LineSegment();
                                lseg.Point = new System.Windows.Point(screenPoint2.X, screenPoint2.Y);
                                figure.Segments.Add(lseg);
                                prevscreenPoint2 = screenPoint2;
                                index++;
                            }
                            else
                            {

                                // Middle points closer than one pixel on both axes to the last
                                // added point are skipped. After such a skip, index lags the loop
                                // position, so the last point is also tested here. Example: A, B
                                // near A, C, D far apart adds segments to C and D, both through
                                // this test.
                                if (Math.Abs(screenPoint2.X - prevscreenPoint2.X) >= 1 || Math.Abs(screenPoint2.Y - prevscreenPoint2.Y) >= 1)
                                {

                                    var lseg = new LineSegment();
                                    lseg.Point = new System.Windows.Point(screenPoint2.X, screenPoint2.Y);
                                    figure.Segments.Add(lseg);
                                    prevscreenPoint2 = screenPoint2;
                                    index++;
                                }
                            }
                        }
                        pg.Figures.Add(figure);
                    }
                    path.Data = pg;
                    if (outerLine != null)
                    {
                        ApplyPenToShape(outerLine, path);
                    }
                    if (fillBrush != null)
                    {
                        path.Fill = fillBrush.ParseBrush();
                    }
                    bitmap.Render(path, null);
                    break;
            }
        }
        /// <summary>
        /// 执行绘制矩形的操作。
        /// </summary>
        /// <param name="screenPoint">指定将要绘制的矩形的中心点。</param>
        /// <param name="width">指定将要绘制的矩形的宽度。</param>
        /// <param name="height">指定将要绘制的矩形的高度。</param>
        /// <param name="outerLine">指定绘制该矩形的线型。</param>
        /// <param name="fillBrush">指定绘制该矩形是的填充画刷。</param>
        /// <param name="xOffset">指定屏幕点在x轴方向的偏移量。</param>
        /// <param name="yOffset">指定屏幕点在y轴方向的偏移量。</param>
        protected override void DrawRectangleCore(HScreenCoordinate screenPoint, double width, double height, HPen outerLine, HBrush fillBrush, double xOffset, double yOffset)
        {
            HPrecondition.CheckArgumentNull(outerLine, "outerLine");//非空
            HPrecondition.CheckArgumentNull(fillBrush, "fillBrush");//非空
            HPrecondition.CheckNotLessZero(width, "width");//不为0
            HPrecondition.CheckNotLessZero(height, "height");//不为0
            HPrecondition.CheckArgumentNan(xOffset, "xOffset");//不为NAN
            HPrecondition.CheckArgumentNan(yOffset, "yOffset");//不为NAN
            // The centre point minus half the size gives the top-left translation. Example: centre
            // (0, 0) with size 20×10 gives (-10, -5).
            double x = screenPoint.X + xOffset - width * 0.5;
            double y = screenPoint.Y + yOffset - height * 0.5;
            Rectangle rect = new Rectangle();
            rect.Width = width;
            rect.Height = height;
            rect.Fill = fillBrush.ParseBrush();
            TranslateTransform transform = new TranslateTransform();
            transform.X = x;
            transform.Y = y;
            this.ApplyPenToShape(outerLine, rect);
            bitmap.Render(rect, transform);
        }
        /// <summary>
        /// 执行绘制位图的操作。
        /// </summary>
        /// <param name="screenPoint">指定将要绘制的位图对象的中心点。</param>
        /// <param name="width">指定将要绘制的位图对象的宽度。</param>
        /// <param name="height">指定将要绘制的位图对象的高度。</param>
        /// <param name="imageSource">指定将要绘制的位图对象。</param>
        /// <param name="xOffset">指定屏幕点在x轴方向的偏移量。</param>
        /// <param name="yOffset">指定屏幕点在y轴方向的偏移量。</param>
        /// <param name="opacity">指定图像的不透明度。</param>
        protected override void DrawBitmapImageCore(HScreenCoordinate screenPoint, double width, double height, HImageSource imageSource, double xOffset, double yOffset, double opacity = 1)
        {
            HPrecondition.CheckArgumentNull(imageSource, "imageSource");
            HPrecondition.CheckArgumentNan(opacity, "opacity");
            HPrecondition.CheckNotLessZero(opacity, "opacity");
            // The offset point is used directly as the top-left translation; no half-size shift is
            // applied, unlike the ellipse and rectangle.
            double x = screenPoint.X + xOffset;
            double y = screenPoint.Y + yOffset;
            Image img = new Image();
            img.Source = imageSource.ParseImageSource();
            img.Stretch = Stretch.Fill;
            img.Opacity = opacity;
            // A NaN width or height leaves that property unset, so the Image's size in that
            // dimension comes from its source.
            if (!double.IsNaN(width))
            {
                img.Width = width;
            }
            if (!double.IsNaN(height))
            {
                img.Height = height;
            }
            // The image has no parent, so this translation alone places it in the bitmap.
            TranslateTransform transform = new TranslateTransform();
            transform.X = x;
            transform.Y = y;
            bitmap.Render(img, transform);
        }
        /// <summary>
        /// 将指定的画笔信息应用到形状对象。
        /// </summary>
        /// <param name="pen">指定的画笔信息。</param>
        /// <param name="shape">需要设置画笔信息的形状对象。</param>
        protected void ApplyPenToShape(HPen pen, Shape shape)
        {
            // Each HPen setting is copied onto the matching Shape stroke property, with brush,
            // caps and join going through their Parse* conversions.
            shape.Stroke = pen.Brush.ParseBrush();
            shape.StrokeDashCap = pen.DashCap.ParsePenLineCap();
            shape.StrokeStartLineCap = pen.StartLineCap.ParsePenLineCap();
            shape.StrokeEndLineCap = pen.EndLineCap.ParsePenLineCap();
            shape.StrokeLineJoin = pen.LineJoin.ParsePenLineJoin();
            // Dash values are copied into a new DoubleCollection. With a null DashArray the
            // property is left unset on the freshly created shape.
            if (pen.DashArray != null)
            {
                shape.StrokeDashArray = new DoubleCollection();
                foreach (double item in pen.DashArray)
                {
                        double d=(double)item;                     
                        shape.StrokeDashArray.Add(d);
                }
            }
           
            shape.StrokeMiterLimit = pen.MiterLimit;
            // Pen width becomes StrokeThickness in pixels; miter limit and dash offset are copied
            // unchanged.
            shape.StrokeThickness = pen.Width;
            shape.StrokeDashOffset = pen.DashOffset;
        }
        /// <summary>
        /// 执行绘制文本的操作。
        /// </summary>
        /// <param name="screenCoordinate">指定将要绘制的注记的屏幕坐标。</param>
        /// <param name="fieldValue">指定将要绘制的注记的字符串值。</param>
        /// <param name="font">指定将要绘制的注记的字体。</param>
        /// <param name="foreground">指定将要绘制的注记的前景色。</param>
        /// <param name="rotation">指定将要绘制的注记的旋转角度。</param>
        /// <param name="offsetX">注记在x轴方向的偏移量。</param>
        /// <param name="offsetY">注记在y轴方向的偏移量。</param>
        protected override void DrawTextCore(HScreenCoordinate screenCoordinate, string fieldValue, HFont font, HBrush foreground, double rotation, double offsetX = 0, double offsetY = 0)
        {
            // fieldValue's Length is read directly, so it must not be null; an empty string
            // returns before any element is built.
            HPrecondition.CheckNotLessZero(font.FontSize, "fontSize");
            if (fieldValue.Length == 0)
            {
                return;
            }
            TextBlock textBlock = new TextBlock();
            textBlock.Text = fieldValue;
            // The font is applied property by property. Italic and bold are written in both
            // branches, so style and weight are always set explicitly.
            textBlock.FontFamily = new FontFamily(font.FamilyName);
            textBlock.FontSize = font.FontSize;
            if (font.IsItalic)
            {
                textBlock.FontStyle = System.Windows.FontStyles.Italic;
            }
            else
            {
                textBlock.FontStyle = System.Windows.FontStyles.Normal;
            }
            if (font.IsBold)
            {
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
            }
            else
            {
                textBlock.FontWeight = System.Windows.FontWeights.Normal;
            }
            textBlock.Foreground = foreground.ParseBrush();
            // Half the measured size is subtracted so the text is centred on the anchor plus
            // offset. Example: a 40×16 block at (200, 100) with no offset is translated to (180,
            // 92).
            double width = textBlock.ActualWidth;
            double height = textBlock.ActualHeight;
            double widthDiv2 = width * 0.5;
            double heightDiv2 = height * 0.5;
            double x = screenCoordinate.X + offsetX - widthDiv2;
            double y = screenCoordinate.Y + offsetY - heightDiv2;
            // TransformGroup applies its children in order. The translation first centres the text
            // on the anchor plus offset, then the rotation turns it about screenCoordinate in
            // bitmap space. With zero offsets that point is the text's centre. With an offset of
            // (10, 0), the text swings around a point 10 pixels left of its centre.
            TransformGroup transformGroup = new TransformGroup();
            TranslateTransform translateTransform = new TranslateTransform();
            translateTransform.X = x;
            translateTransform.Y = y;
            transformGroup.Children.Add(translateTransform);
            // NaN rotation skips the rotation, leaving the translation as the group's only child.
            if (!double.IsNaN(rotation))
            {
                RotateTransform rotateTransform = new RotateTransform();
                rotateTransform.Angle = rotation;
                rotateTransform.CenterX = screenCoordinate.X;
                rotateTransform.CenterY = screenCoordinate.Y;
                transformGroup.Children.Add(rotateTransform);
            }
            bitmap.Render(textBlock, transformGroup);
        }
    }
}
