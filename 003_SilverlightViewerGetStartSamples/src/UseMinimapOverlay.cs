/*
 * Adds an enabled minimap tool tied to Map1, which shows an HAlneRiaWorldOverlay, to Map1's custom
 * tools.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseMinimap : UserControl
    {
        public UseMinimap()
        {
            InitializeComponent();
            HMinimapTool miniTool = new HMinimapTool(Map1);
            miniTool.Overlays.Add(new HAlneRiaWorldOverlay());

            miniTool.IsEnabled = true;
            Map1.CustomTools.Add(miniTool);
        }
    }
}
