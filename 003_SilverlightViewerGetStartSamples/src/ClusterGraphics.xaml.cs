/*
 * Fills a clustering map overlay with 1000 sunny-icon graphics at random positions and styles the
 * clusters it forms. The constructor takes the overlay declared in XAML and sets a 200 by 200 grid
 * and four count-based symbol ranges. It then adds the graphics, so the ranges are in place before
 * any placement exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class ClusterGraphics : UserControl
    {
        private Random random = new Random();
        private HClusterPlacementOverlay graphicsOverlay;

        public ClusterGraphics()
        {
            InitializeComponent();

            graphicsOverlay = (HClusterPlacementOverlay)Map1.Overlays["GraphicsOverlay"];
            graphicsOverlay.ClusterGridSize = new Size(200, 200);
            // These ranges pick circle colour and size by cluster count. A cluster of 20 falls in
            // the 10 to 30 item and draws green at size 30. No range starts below 5.
            graphicsOverlay.SymbolItems.Add(new HClassBreakSymbolItem(5, 10, new HSimplePointSymbol(HColor.FromArgb(200,HColors.Blue),20)));
            graphicsOverlay.SymbolItems.Add(new HClassBreakSymbolItem(10, 30, new HSimplePointSymbol(HColor.FromArgb(200,HColors.Green), 30)));
            graphicsOverlay.SymbolItems.Add(new HClassBreakSymbolItem(30, 50, new HSimplePointSymbol(HColor.FromArgb(200,HColors.Orange), 40)));
            graphicsOverlay.SymbolItems.Add(new HClassBreakSymbolItem(50, double.MaxValue, new HSimplePointSymbol(HColor.FromArgb(200,HColors.Red), 60)));


            graphicsOverlay.TextSymbol.Foreground = new HSolidColorBrush(HColors.White);

            AddSimplePointGraphics();
        }

        private void AddSimplePointGraphics()
        {
            for (int i = 0; i < 1000; i++)
            {
                // Next excludes its upper bound, so each coordinate is a whole number from the
                // lower value up to one below the upper.
                double x = random.Next(-13939426, -7812401);
                double y = random.Next(2626987, 6701997);
                HBitmapPointSymbol simplePointSymbol = new HBitmapPointSymbol(new HUriImageSource(new Uri("/Images/sunny.png", UriKind.Relative)), 32, 32);
                HGraphic graphic = new HGraphic(
                    new HPoint(x, y),
                    simplePointSymbol
                );
                graphicsOverlay.Placements.Add(graphic);
            }
        }

    }
}
