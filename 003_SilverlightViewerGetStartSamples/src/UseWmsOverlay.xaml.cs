/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseWmsOverlay : UserControl
    {
        public UseWmsOverlay()
        {
            InitializeComponent();
        }
    }
}
