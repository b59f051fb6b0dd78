/*
 * Fills a map's placement overlay with sample graphics during construction: one image-filled
 * rectangle, five three-point green lines, ten blue circle points and ten bitmap points. The lines
 * and points sit at random positions within one fixed coordinate range used by every method. Each
 * graphic is labelled with the placement count at the moment it is added, so the labels run from 0
 * to 25 in the order the Add methods are called. The button moves one randomly chosen placement to
 * a new random position in that same range.
 */
namespace SilverlightViewer_GetStartSamples
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using AlneRia.Core;
    using AlneRia.SilverlightViewer;

    public partial class DrawGraphics : UserControl
    {
        /// <summary>
        /// Shared outline for every simple point symbol; an alpha of 200 out of 255 leaves it
        /// slightly translucent.
        /// </summary>
        private HPen bluePen = new HPen(HColor.FromArgb(200, HColors.Blue), 1);
        /// <summary>
        /// Looked up by key in the constructor before any Add method runs; those methods and the
        /// click handler all rely on it.
        /// </summary>
        private HPlacementOverlay graphicsOverlay;
        private Random random = new Random();

        public DrawGraphics()
        {
            this.InitializeComponent();

            graphicsOverlay = (HPlacementOverlay)Map1.Overlays["GraphicsOverlay"];

            AddPolygonGraphics();
            AddLineGraphics();
            AddSimplePointGraphics();
            AddBitmapPointGraphics();
        }

        private void AddLineGraphics()
        {
            for (int i = 0; i < 5; i++)
            {
                #region Construct Line

                HLineString line = new HLineString();
                // Random.Next excludes its upper bound, so each coordinate is a whole number in
                // [-13939426, -7812401) for x and [2626987, 6701997) for y.
                line.Points.Add(new HPoint(random.Next(-13939426, -7812401), random.Next(2626987, 6701997)));
                line.Points.Add(new HPoint(random.Next(-13939426, -7812401), random.Next(2626987, 6701997)));
                line.Points.Add(new HPoint(random.Next(-13939426, -7812401), random.Next(2626987, 6701997)));

                #endregion

                #region Line Graphic

                HLineSymbol lineSymbol = new HLineSymbol(new HPen(HColor.FromArgb(150, HColors.Green), 4));
                HGraphic lineGraphic = new HGraphic(line, lineSymbol);
                // Read just before Add, the count equals the index this graphic will take in
                // Placements.
                lineGraphic.Text = graphicsOverlay.Placements.Count.ToString();
                graphicsOverlay.Placements.Add(lineGraphic);

                #endregion
            }
        }

        private void AddSimplePointGraphics()
        {
            for (int i = 0; i < 10; i++)
            {
                double x = random.Next(-13939426, -7812401);
                double y = random.Next(2626987, 6701997);

                // A new 20-unit symbol is built for each point, while all of them share bluePen.
                HSimplePointSymbol simplepointSymbol = new HSimplePointSymbol(new HSolidColorBrush(HColor.FromArgb(150, HColors.Blue)), 20, this.bluePen);
                HGraphic pointGraphic = new HGraphic(new HPoint(x, y), simplepointSymbol);
                pointGraphic.Text = graphicsOverlay.Placements.Count.ToString();
                graphicsOverlay.Placements.Add(pointGraphic);
            }
        }

        private void AddBitmapPointGraphics()
        {
            for (int i = 0; i < 10; i++)
            {
                double x = random.Next(-13939426, -7812401);
                double y = random.Next(2626987, 6701997);

                // Every bitmap point draws the same 32 by 32 image from a relative application
                // path.
                HBitmapPointSymbol bitmappointSymbol = new HBitmapPointSymbol(new HUriImageSource(new Uri("/Images/sunny.png", UriKind.Relative)), 32, 32);
                HGraphic pointGraphic = new HGraphic(new HPoint(x, y), bitmappointSymbol);
                pointGraphic.Text = graphicsOverlay.Placements.Count.ToString();
                graphicsOverlay.Placements.Add(pointGraphic);
            }
        }

        private void AddPolygonGraphics()
        {
            #region Construct Polygon

            // Fixed corners rather than random ones, so the image-filled area always appears in
            // the same place.
            HRectangle rectangle1 = new HRectangle(-10000000, 5000000, -9000000, 4000000);

            #endregion

            #region Polygon Graphic

            HAreaSymbol areaSymbol = new HAreaSymbol(new HImageBrush(new HUriImageSource("Images/heat.jpg")));
            HGraphic polygonGraphic = new HGraphic(rectangle1, areaSymbol);
            polygonGraphic.Text = graphicsOverlay.Placements.Count.ToString();
            graphicsOverlay.Placements.Add(polygonGraphic);

            #endregion
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            int x = random.Next(-13939426, -7812401);
            int y = random.Next(2626987, 6701997);
            // The index ranges over 0 to Count - 1, so any graphic, the rectangle included, may be
            // moved.
            HPlacement controller = graphicsOverlay.Placements[random.Next(0, graphicsOverlay.Placements.Count)];
            controller.Position = new Point(x, y);
        }
    }
}
