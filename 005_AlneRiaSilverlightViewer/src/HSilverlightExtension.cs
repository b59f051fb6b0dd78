/*
 * Converts the core library's drawing descriptions (pens, brushes, colors, fonts, text symbols,
 * image sources, points) into Silverlight objects, and points back again. ApplyPen and
 * ApplyTextSymbol write onto existing elements and rely on ParseBrush and the cap and join
 * mappings. ParseBrush uses ParseColor for solid brushes and ParseImageSource for image brushes.
 */
namespace AlneRia.SilverlightViewer
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Xml.Linq;
    using AlneRia.Core;

    internal static class HSilverlightExtension
    {
        internal static void ApplyPen(this HPen pen, Shape path)
        {
            // ParseBrush throws for brush kinds it does not know, so an unsupported pen brush
            // fails here before any other stroke setting is applied.
            path.Stroke = pen.Brush.ParseBrush();
            path.StrokeDashCap = pen.DashCap.ParsePenLineCap();
            path.StrokeStartLineCap = pen.StartLineCap.ParsePenLineCap();
            path.StrokeEndLineCap = pen.EndLineCap.ParsePenLineCap();
            path.StrokeLineJoin = pen.LineJoin.ParsePenLineJoin();
            // With a null dash array, the shape keeps whatever dash array it already had.
            if (pen.DashArray != null)
            {
                // A fresh collection replaces the old one, so repeated calls do not pile up dash
                // entries.
                path.StrokeDashArray = new DoubleCollection();
                foreach (double e in pen.DashArray)
                {
                    double element = (double)e;
                    path.StrokeDashArray.Add(element);
                }
            }

            path.StrokeMiterLimit = pen.MiterLimit;
            path.StrokeThickness = pen.Width;
            path.StrokeDashOffset = pen.DashOffset;
        }

        internal static void ApplyTextSymbol(this HTextSymbol textSymbol, HGraphic graphic)
        {
            graphic.FontFamily = new FontFamily(textSymbol.Font.FamilyName);
            graphic.FontSize = textSymbol.Font.FontSize;
            // Italic and bold are only switched on; when false, the graphic keeps its current
            // style and weight.
            if (textSymbol.Font.IsItalic)
            {
                graphic.FontStyle = FontStyles.Italic;
            }

            if (textSymbol.Font.IsBold)
            {
                graphic.FontWeight = FontWeights.Bold;
            }

            graphic.Foreground = textSymbol.Foreground.ParseBrush();
        }

        internal static void ApplyFont(this HFont font, TextBlock textBlock)
        {
            textBlock.FontFamily = new FontFamily(font.FamilyName);
            textBlock.FontSize = font.FontSize;
            // As with text symbols, a font that is not italic or bold leaves the text block's
            // existing style and weight unchanged.
            if (font.IsItalic)
            {
                textBlock.FontStyle = FontStyles.Italic;
            }

            if (font.IsBold)
            {
                textBlock.FontWeight = FontWeights.Bold;
            }
        }

        internal static Brush ParseBrush(this HBrush brush)
        {
            // Only solid-color and image brushes are handled. Any other brush, including null,
            // fails the type checks and throws NotSupportedException.
            if (brush is HSolidColorBrush)
            {
                HSolidColorBrush solidColorBrush = (HSolidColorBrush)brush;
                return new SolidColorBrush(solidColorBrush.Color.ParseColor());
            }
            else if (brush is HImageBrush)
            {
                ImageBrush imageBrush = new ImageBrush();
                imageBrush.ImageSource = ((HImageBrush)brush).ImageSource.ParseImageSource();
                return imageBrush;
            }
            else
            {
                throw new System.NotSupportedException(Res.HSilverlightExtension_NotSupportedBrush);
            }
        }

        internal static ImageSource ParseImageSource(this HImageSource imageSource)
        {
            BitmapImage bitmapImage = new BitmapImage();
            // Image sources of any other kind yield an empty BitmapImage rather than an error.
            if (imageSource is HUriImageSource)
            {
                bitmapImage.UriSource = ((HUriImageSource)imageSource).UriSource;
            }
            else if (imageSource is HStreamImageSource)
            {
                bitmapImage.SetSource(((HStreamImageSource)imageSource).StreamSource);
            }

            return bitmapImage;
        }

        internal static Color ParseColor(this HColor color)
        {
            return Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
        }

        internal static PenLineCap ParsePenLineCap(this HPenLineCap lineCap)
        {
            // Values with no explicit case fall back to Flat.
            switch (lineCap)
            {
                case HPenLineCap.Round:
                    return PenLineCap.Round;
                case HPenLineCap.Square:
                    return PenLineCap.Square;
                case HPenLineCap.Triangle:
                    return PenLineCap.Triangle;
                case HPenLineCap.Flat:
                default:
                    return PenLineCap.Flat;
            }
        }

        internal static PenLineJoin ParsePenLineJoin(this HPenLineJoin lineJoin)
        {
            // Values with no explicit case fall back to Bevel.
            switch (lineJoin)
            {
                case HPenLineJoin.Miter:
                    return PenLineJoin.Miter;
                case HPenLineJoin.Round:
                    return PenLineJoin.Round;
                case HPenLineJoin.Bevel:
                default:
                    return PenLineJoin.Bevel;
            }
        }

        /// <summary>
        /// A rectangle maps to its centroid, not to a corner.
        /// </summary>
        internal static Point ParsePoint(this HRectangle rectangle)
        {
            return new Point(rectangle.Centroid.X, rectangle.Centroid.Y);
        }

        internal static Point ParsePoint(this HPoint point)
        {
            return new Point(point.X, point.Y);
        }

        internal static HPoint ParseHPoint(this Point point)
        {
            return new HPoint(point.X, point.Y);
        }
    }
}
