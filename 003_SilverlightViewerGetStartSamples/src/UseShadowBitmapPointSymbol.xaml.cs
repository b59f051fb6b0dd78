/*
 * Draws 100 random pins, each with a shadow image on a separate overlay at the same point, and
 * lets a checkbox hide the shadows. Both symbol levels use ClientScales entries 19 and 0, so the
 * shadow and the pin appear over the same scale range.
 */
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseShadowBitmapPointSymbol : UserControl
    {
        public UseShadowBitmapPointSymbol()
        {
            InitializeComponent();

            var shadowOverlay = (HMemoryFeatureOverlay)Map1.Overlays["ShadowOverlay"];
            var distOverlay = (HMemoryFeatureOverlay)Map1.Overlays["FeatureOverlay"];

            var random = new System.Random();
            for (int i = 0; i < 100; i++)
            {
                double lon = random.Next(-180, 180);
                double lat = random.Next(-90, 90);
                shadowOverlay.InternalFeatures.Add(new HFeature(lon, lat));
                // Both overlays get the same coordinate pair, so each shadow lines up under its
                // pin.
                distOverlay.InternalFeatures.Add(new HFeature(lon, lat));
            }

            var image1 = new HUriImageSource(new System.Uri("/Images/Shadow.png", System.UriKind.Relative));
            var symbol1 = new HBitmapPointSymbol(image1, 37, 34);
            symbol1.OffsetX = -9;
            symbol1.OffsetY = -33;
            shadowOverlay.SymbolLevels.Add(new HSymbolLevel(Map1.ClientScales[19], Map1.ClientScales[0], symbol1));

            var image2 = new HUriImageSource(new System.Uri("/Images/AQUA.png", System.UriKind.Relative));
            var symbol2 = new HBitmapPointSymbol(image2, 20, 34);
            // These offsets are half the 20-pixel width and the full 34-pixel height of the pin
            // image.
            symbol2.OffsetX = -10;
            symbol2.OffsetY = -34;
            distOverlay.SymbolLevels.Add(new HSymbolLevel(Map1.ClientScales[19], Map1.ClientScales[0], symbol2));
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            bool isChecked = ((System.Windows.Controls.CheckBox)e.OriginalSource).IsChecked.Value;
            // Collapsed hides only the shadow overlay, and the pins stay on FeatureOverlay.
            Map1.Overlays["ShadowOverlay"].Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
