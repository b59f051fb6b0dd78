/*
 * Adds 100 features at random whole-degree positions to an in-memory feature overlay. It draws
 * them with a 20 by 34 bitmap pin symbol over the map's scales from ClientScales[19] to
 * ClientScales[0].
 */
namespace SilverlightViewer_GetStartSamples
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using AlneRia.Core;
    using AlneRia.SilverlightViewer;

    public partial class UseBitmapPointSymbol : UserControl
    {
        public UseBitmapPointSymbol()
        {
            this.InitializeComponent();

            HMemoryFeatureOverlay overlay = (HMemoryFeatureOverlay)this.Map1.Overlays["FeatureOverlay"];
            Random r = new Random();

            for (int i = 0; i < 100; i++)
            {
                // Next excludes the upper bound, so longitudes fall in -180..179 and latitudes in
                // -90..89.
                double randomLongitude = r.Next(-180, 180);
                double randomLatitude = r.Next(-90, 90);
                overlay.InternalFeatures.Add(new HFeature(randomLongitude, randomLatitude));
            }

            HUriImageSource imageSource = new HUriImageSource(new Uri("/Images/AQUA.png", UriKind.Relative));

            HBitmapPointSymbol pointSymbol = new HBitmapPointSymbol(imageSource, 20, 34);

            // Shifting by minus half the width and minus the full height puts the image's bottom
            // centre on the feature's point.
            pointSymbol.OffsetX = -10;
            pointSymbol.OffsetY = -34;

            // Requires the map to define at least 20 client scales.
            overlay.SymbolLevels.Add(new HSymbolLevel(this.Map1.ClientScales[19], this.Map1.ClientScales[0], pointSymbol));
        }
    }
}
