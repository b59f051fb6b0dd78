// Stand-in for the drawing helpers of the WriteableBitmapEx library, which HPixelsRenderer calls and no package
// registry serves for Silverlight 5. Written from HPixelsRenderer's calls: only the members it uses. They draw into
// Silverlight's WriteableBitmap.Pixels (premultiplied ARGB, one int a pixel), overwriting what is there; what falls
// outside the bitmap is left out. Ellipses and rectangles take their bounding box by two corners (the second one just outside it).
namespace System.Windows.Media.Imaging
{
    using System.Collections.Generic;
    using System.Windows.Media;

    public static class WriteableBitmapExtensions
    {
        public static void Clear(this WriteableBitmap bitmap, Color color)
        {
            int pixel = ToPixel(color);
            int[] pixels = bitmap.Pixels;
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = pixel;
            }
        }

        public static void DrawPolyline(this WriteableBitmap bitmap, int[] points, Color color)
        {
            int pixel = ToPixel(color);
            for (int i = 2; i + 1 < points.Length; i += 2)
            {
                DrawLine(bitmap, points[i - 2], points[i - 1], points[i], points[i + 1], pixel);
            }
        }

        /// The area inside the closed outline (even-odd rule), row by row.
        public static void FillPolygon(this WriteableBitmap bitmap, int[] points, Color color)
        {
            int pixel = ToPixel(color);
            int count = points.Length / 2;
            int top = int.MaxValue, bottom = int.MinValue;
            for (int i = 0; i < count; i++)
            {
                top = Math.Min(top, points[2 * i + 1]);
                bottom = Math.Max(bottom, points[2 * i + 1]);
            }
            List<int> crossings = new List<int>();
            for (int y = Math.Max(top, 0); y <= Math.Min(bottom, bitmap.PixelHeight - 1); y++)
            {
                crossings.Clear();
                for (int i = 0, j = count - 1; i < count; j = i++)
                {
                    int xi = points[2 * i], yi = points[2 * i + 1], xj = points[2 * j], yj = points[2 * j + 1];
                    if ((yi <= y) != (yj <= y))
                    {
                        crossings.Add(xi + (int)Math.Round((double)(y - yi) * (xj - xi) / (yj - yi)));
                    }
                }
                crossings.Sort();
                for (int k = 0; k + 1 < crossings.Count; k += 2)
                {
                    FillRow(bitmap, crossings[k], crossings[k + 1], y, pixel);
                }
            }
        }

        public static void FillEllipse(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, Color color)
        {
            int pixel = ToPixel(color);
            double cx = (x1 + x2) / 2.0, cy = (y1 + y2) / 2.0, rx = Math.Abs(x2 - x1) / 2.0, ry = Math.Abs(y2 - y1) / 2.0;
            for (int y = (int)Math.Ceiling(cy - ry); y <= (int)Math.Floor(cy + ry); y++)
            {
                double dy = ry == 0 ? 0 : (y - cy) / ry;
                double half = rx * Math.Sqrt(Math.Max(0, 1 - dy * dy));
                FillRow(bitmap, (int)Math.Round(cx - half), (int)Math.Round(cx + half), y, pixel);
            }
        }

        public static void DrawEllipse(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, Color color)
        {
            int pixel = ToPixel(color);
            double cx = (x1 + x2) / 2.0, cy = (y1 + y2) / 2.0, rx = Math.Abs(x2 - x1) / 2.0, ry = Math.Abs(y2 - y1) / 2.0;
            int steps = Math.Max(8, (int)(2 * Math.PI * Math.Max(rx, ry)));
            int lastX = (int)Math.Round(cx + rx), lastY = (int)Math.Round(cy);
            for (int i = 1; i <= steps; i++)
            {
                double angle = 2 * Math.PI * i / steps;
                int x = (int)Math.Round(cx + rx * Math.Cos(angle)), y = (int)Math.Round(cy + ry * Math.Sin(angle));
                DrawLine(bitmap, lastX, lastY, x, y, pixel);
                lastX = x;
                lastY = y;
            }
        }

        public static void FillRectangle(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, Color color)
        {
            int pixel = ToPixel(color);
            for (int row = y1; row < y2; row++)
            {
                FillRow(bitmap, x1, x2 - 1, row, pixel);
            }
        }

        public static void DrawRectangle(this WriteableBitmap bitmap, int x1, int y1, int x2, int y2, Color color)
        {
            bitmap.DrawPolyline(new int[] { x1, y1, x2 - 1, y1, x2 - 1, y2 - 1, x1, y2 - 1, x1, y1 }, color);
        }

        private static int ToPixel(Color color)
        {
            int a = color.A;
            return (a << 24) | ((color.R * a / 255) << 16) | ((color.G * a / 255) << 8) | (color.B * a / 255);
        }

        private static void FillRow(WriteableBitmap bitmap, int x1, int x2, int y, int pixel)
        {
            if (y < 0 || y >= bitmap.PixelHeight)
            {
                return;
            }
            int[] pixels = bitmap.Pixels;
            for (int x = Math.Max(Math.Min(x1, x2), 0); x <= Math.Min(Math.Max(x1, x2), bitmap.PixelWidth - 1); x++)
            {
                pixels[y * bitmap.PixelWidth + x] = pixel;
            }
        }

        // Bresenham's line.
        private static void DrawLine(WriteableBitmap bitmap, int x1, int y1, int x2, int y2, int pixel)
        {
            int dx = Math.Abs(x2 - x1), dy = -Math.Abs(y2 - y1);
            int sx = x1 < x2 ? 1 : -1, sy = y1 < y2 ? 1 : -1;
            int error = dx + dy;
            while (true)
            {
                FillRow(bitmap, x1, x1, y1, pixel);
                if (x1 == x2 && y1 == y2)
                {
                    return;
                }
                int twice = 2 * error;
                if (twice >= dy)
                {
                    error += dy;
                    x1 += sx;
                }
                if (twice <= dx)
                {
                    error += dx;
                    y1 += sy;
                }
            }
        }
    }
}
