/*
 * Static helpers shared by the samples: a factory that returns a new world overlay, and two shared
 * extents.
 */
namespace SilverlightViewer_GetStartSamples
{
    using System.Windows.Controls;
    using AlneRia.Core;
    using AlneRia.SilverlightViewer;

    public static class SampleHelper
    {
        public static HAlneRiaWorldOverlay GetDefaultWmsOverlay(string id)
        {
            HAlneRiaWorldOverlay overlay = new HAlneRiaWorldOverlay();

            return overlay;
        }

        public static HAlneRiaWorldOverlay GetDefaultWmsOverlay()
        {
            return GetDefaultWmsOverlay("wms");
        }

        public static HRectangle DefaultViewportExtent = new HRectangle(-131.22, 55.05, -54.03, 16.91);
        /// <summary>
        /// Spans -180 to 180 and -90 to 90, the full longitude and latitude range in degrees.
        /// </summary>
        public static HRectangle FullViewportExtent = new HRectangle(-180, 90, 180, -90);
    }
}
