using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// Shows the world position under the mouse: longitude/latitude, latitude/longitude or degrees, minutes and seconds,
    /// as CoordinateType says. A map in metres is taken as web Mercator and its positions are turned into degrees.
    /// </summary>
    public class HCoordinateTool : HTool
    {
        private HDisplayCoordinateType coordinateType;
        private TextBlock coordinateLabel;
        private bool isListening;

        public HCoordinateTool(MapViewer viewer)
            : base(viewer)
        {
            this.DefaultStyleKey = typeof(HCoordinateTool);
        }

        public HDisplayCoordinateType CoordinateType
        {
            get { return this.coordinateType; }
            set { this.coordinateType = value; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.coordinateLabel = (TextBlock)this.GetTemplateChild("CoordinateLabel");
        }

        protected override void InitCore(Grid layout)
        {
            if (!layout.Children.Contains(this))
            {
                layout.Children.Add(this);
            }
            if (!this.isListening)
            {
                ParentMap.ViewerMouseMove += this.OnViewerMouseMove;
                this.isListening = true;
            }
        }

        private void OnViewerMouseMove(object sender, MouseEventArgs e)
        {
            if (this.coordinateLabel == null)
            {
                return;
            }
            HPoint world = ParentMap.ToWorldCoordinate(e.GetPosition(ParentMap));
            if (ParentMap.MapUnit == HGeographyUnit.Meter)
            {
                world = new HMercatorProjection().InverseProjection(world);
            }
            this.coordinateLabel.Text = Format(world.X, world.Y, this.coordinateType);
        }

        internal static string Format(double longitude, double latitude, HDisplayCoordinateType type)
        {
            switch (type)
            {
                case HDisplayCoordinateType.LatitudeLongitude:
                    return string.Format(CultureInfo.InvariantCulture, "Lat: {0:F6}  Lon: {1:F6}", latitude, longitude);
                case HDisplayCoordinateType.DegreesMinutesSeconds:
                    return ToDegreesMinutesSeconds(latitude, "N", "S") + "  " + ToDegreesMinutesSeconds(longitude, "E", "W");
                default:
                    return string.Format(CultureInfo.InvariantCulture, "Lon: {0:F6}  Lat: {1:F6}", longitude, latitude);
            }
        }

        private static string ToDegreesMinutesSeconds(double value, string positive, string negative)
        {
            double seconds = Math.Round(Math.Abs(value) * 3600, 1);
            int degrees = (int)(seconds / 3600);
            seconds -= degrees * 3600;
            int minutes = (int)(seconds / 60);
            seconds -= minutes * 60;
            return string.Format(CultureInfo.InvariantCulture, "{0}°{1:00}'{2:00.0}\"{3}", degrees, minutes, seconds, value < 0 ? negative : positive);
        }
    }
}
