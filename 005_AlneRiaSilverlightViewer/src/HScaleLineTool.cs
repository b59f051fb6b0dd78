using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// A scale bar: the longest round ground distance (1, 2 or 5 times a power of ten, in metres or kilometres) that
    /// fits in MaxBarWidth pixels at the map's current scale.
    /// </summary>
    public class HScaleLineTool : HTool
    {
        private const double MaxBarWidth = 100;

        private FrameworkElement scaleBar;
        private TextBlock scaleLabel;

        public HScaleLineTool(MapViewer viewer)
            : base(viewer)
        {
            this.DefaultStyleKey = typeof(HScaleLineTool);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.scaleBar = (FrameworkElement)this.GetTemplateChild("ScaleBar");
            this.scaleLabel = (TextBlock)this.GetTemplateChild("ScaleLabel");
            this.Redraw();
        }

        protected override void InitCore(Grid layout)
        {
            if (!layout.Children.Contains(this))
            {
                layout.Children.Add(this);
            }
        }

        protected override void RedrawCore()
        {
            if (this.scaleBar == null)
            {
                return;
            }
            // At 1:scale a pixel stands for the same ground whatever the map unit: the resolution of a map in metres.
            double metersPerPixel = HCalculator.ConvertToResolution(ParentMap.CurrentScale, HGeographyUnit.Meter);
            double maxMeters = MaxBarWidth * metersPerPixel;
            double power = Math.Pow(10, Math.Floor(Math.Log10(maxMeters)));
            double meters = maxMeters >= 5 * power ? 5 * power : maxMeters >= 2 * power ? 2 * power : power;
            this.scaleBar.Width = meters / metersPerPixel;
            this.scaleLabel.Text = meters >= 1000
                ? (meters / 1000).ToString(CultureInfo.InvariantCulture) + " km"
                : meters.ToString(CultureInfo.InvariantCulture) + " m";
        }
    }
}
