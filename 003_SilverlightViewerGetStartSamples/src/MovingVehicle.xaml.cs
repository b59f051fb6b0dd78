/*
 * Animates a marker along a route read from SampleResources.VehiclePosition, one comma-separated
 * x,y pair per line, which is stored as a polygon's outer ring. A timer that the button starts and
 * stops advances an index through the ring every three seconds. On each tick a two-second
 * animation moves the marker's Position to that vertex, wrapping back to the first vertex after
 * the last. Whenever the marker moves, its position is passed through the inverse Mercator
 * projection and shown in the marker's text block.
 */
namespace SilverlightViewer_GetStartSamples
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using AlneRia.Core;
    using AlneRia.SilverlightViewer;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Globalization;
    using System.IO;

    public partial class MovingVehicle : UserControl
    {
        private int currentPositionIndex;
        private HPolygon polygon;
        private Storyboard storyboard;
        private PointAnimation animation;
        private DispatcherTimer timer;
        private TextBlock tbMessage;
        private HMercatorProjection proj;

        public MovingVehicle()
        {
            this.InitializeComponent();
            this.proj = new HMercatorProjection();
            StringReader sr = new StringReader(SampleResources.VehiclePosition);
            string line = string.Empty;
            this.polygon = new HPolygon();

            // Reading stops at the first empty line or at the end of the text, so a blank line
            // ends the route; lines without a comma are skipped.
            while (!string.IsNullOrEmpty(line = sr.ReadLine()))
            {
                if (line.IndexOf(",") != -1)
                {
                    string[] positionStr = line.Split(',');
                    // Only the first two fields are used, parsed with the invariant culture so a
                    // dot is always the decimal separator.
                    this.polygon.OuterRing.Points.Add(new HPoint(double.Parse(positionStr[0], CultureInfo.InvariantCulture), double.Parse(positionStr[1], CultureInfo.InvariantCulture)));
                }
            }

            // Expects the first placement of MarkerOverlay to be a marker whose content is a
            // Border wrapping a TextBlock.
            HMarker marker = (HMarker)((HPlacementOverlay)this.Map1.Overlays["MarkerOverlay"]).Placements[0];
            this.tbMessage = (TextBlock)((Border)marker.Content).Child;

            // The marker starts on vertex 0 while currentPositionIndex is 0, so the first tick
            // moves it to vertex 1.
            HPoint startPonint = this.polygon.OuterRing.Points[0];
            marker.Position = new Point(startPonint.X, startPonint.Y);

            this.storyboard = new Storyboard();

            this.animation = new PointAnimation();
            // A two-second animation inside a three-second tick leaves the marker resting about
            // one second at each vertex.
            animation.Duration = new Duration(TimeSpan.FromSeconds(2));
            storyboard.Children.Add(animation);
            Storyboard.SetTarget(animation, marker);
            Storyboard.SetTargetProperty(animation, new PropertyPath("Position"));

            this.timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(3);
            this.timer.Tick += (sender, args) =>
            {
                this.currentPositionIndex++;
                // With 5 points the index runs 1, 2, 3, 4, then 0, 1, and so on.
                if (this.currentPositionIndex == polygon.OuterRing.Points.Count)
                {
                    this.currentPositionIndex = 0;
                }

                // No From value is set, so each animation starts from wherever the marker
                // currently is.
                this.animation.To = new Point(polygon.OuterRing.Points[currentPositionIndex].X, polygon.OuterRing.Points[currentPositionIndex].Y);
                storyboard.Begin();
            };

            // Fits the map view to the bounding envelope of the whole route.
            Map1.ViewportExtent = polygon.GetEnvelope();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (!this.timer.IsEnabled)
            {
                this.timer.Start();
                this.Button1.Content = "Stop";
            }
            else
            {
                this.timer.Stop();
                this.Button1.Content = "Run";
            }
        }

        private void HMarker_PositionChanged(object sender, EventArgs e)
        {
            HMarker marker = (HMarker)sender;
            HPoint point = this.proj.InverseProjection(marker.Position.X, marker.Position.Y);
            // Shows the inverse-projected values with four decimal places.
            this.tbMessage.Text = string.Format(CultureInfo.InvariantCulture, "x={0} y={1}", point.X.ToString("N4"), point.Y.ToString("N4"));
        }
    }
}
