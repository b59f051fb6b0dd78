/*
 * Reads shapes line by line from an embedded text resource into a new memory overlay named "F".
 * That overlay's data provider uses a Mercator projection. It is drawn with a semi-transparent
 * blue area symbol and added to Map1. CheckBox_Click shows or hides whichever overlay is named
 * exactly like the check box's label.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;

using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseProjectedMap : UserControl
    {
        public UseProjectedMap()
        {
            InitializeComponent();

            Map1.DefaultTools.Coordinate.IsEnabled = true;

            // GetManifestResourceStream returns null if this name does not match the embedded
            // file, and the StreamReader below would then throw ArgumentNullException.
            Stream stream = GetType().Assembly.GetManifestResourceStream("SilverlightViewer_GetStartSamples.Data.States.txt");
            HMemoryFeatureOverlay featureOverlay = new HMemoryFeatureOverlay("F");

            featureOverlay.DataProvider.Projection = new HMercatorProjection();
            string s = string.Empty;
            using (StreamReader sr = new StreamReader(stream))
            {
                // Reading stops at end of file or at the first empty line, so any lines after a
                // blank line are never loaded.
                while (!string.IsNullOrEmpty(s = sr.ReadLine()))
                {
                    HFeature f = new HFeature(s);
                    featureOverlay.InternalFeatures.Add(f);
                }
            }

            HAreaSymbol areaSymbol = new HAreaSymbol(new HSolidColorBrush(new HColor(50, HColors.Blue)), new HPen(new HColor(50, HColors.Blue), 1));
            // The area symbol is limited to the range between entries 19 and 0 of
            // Map1.ClientScales, so that list needs at least 20 entries.
            featureOverlay.SymbolLevels.Add(new HSymbolLevel(Map1.ClientScales[19], Map1.ClientScales[0], areaSymbol));

            Map1.Overlays.Add(featureOverlay);
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox c = (sender as CheckBox);
            string overlayName = c.Content.ToString();
            // Labels that name no overlay are ignored, not thrown on.
            if (Map1.Overlays.Contains(overlayName))
            {
                Map1.Overlays[overlayName].Visibility = (c.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed);
            }
        }
    }
}
