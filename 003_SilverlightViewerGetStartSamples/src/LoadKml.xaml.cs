/*
 * Loads a KML file embedded in the assembly into the map's KML overlay and projects it with
 * Mercator. It then fits the viewport to the overlay's envelope and refreshes, and the projection
 * is set before the envelope is read.
 */
using System.IO;
using System.Windows.Controls;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class LoadKml : UserControl
    {
        public LoadKml()
        {
            InitializeComponent();

            Stream stream = GetType().Assembly.GetManifestResourceStream("SilverlightViewer_GetStartSamples.Data.sundials.kml");
            HKmlFeatureOverlay kmlOverlay = (HKmlFeatureOverlay)Map1.Overlays["KmlOverlay"];
            kmlOverlay.Source = stream;
            kmlOverlay.DataProvider.Projection = new HMercatorProjection();
            Map1.ViewportExtent = kmlOverlay.GetEnvelope();
            Map1.Refresh();
        }
    }
}
