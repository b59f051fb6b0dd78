/*
 * Shows a map whose panning is limited to the maximum extent that HCalculator gives for meter
 * units.
 */
namespace SilverlightViewer_GetStartSamples
{
    using System.Windows;
    using System.Windows.Controls;
    using AlneRia.Core;
    using AlneRia.SilverlightViewer;

    public partial class UseGoogleOverlay : UserControl
    {
        public UseGoogleOverlay()
        {
            this.InitializeComponent();

            this.Map1.RestrictExtent = HCalculator.GetMaxExtent(HGeographyUnit.Meter);
        }
    }
}
