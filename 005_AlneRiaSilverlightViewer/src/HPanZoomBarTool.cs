/*
 * A pan and zoom overlay for the map, built from template parts that OnApplyTemplate looks up,
 * fills and wires to mouse handlers. A click on the pan image moves the map a fixed distance in
 * the direction of the click, and the zoom images step the map in or out. The levels bar draws one
 * tick per client scale; pressing and dragging on it resizes the current-level indicator, and on
 * release or leaving the bar that height is turned back into a scale index and applied. RedrawCore
 * keeps the indicator height in step with the map's current scale.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HPanZoomBarTool : HTool
    {
        private const string PanImageUri = "AlneRia.SilverlightViewer.Resources.Images.pan.png";
        private const string ZoomInImageUri = "AlneRia.SilverlightViewer.Resources.Images.zoomin.png";
        private const string ZoomOutImageUri = "AlneRia.SilverlightViewer.Resources.Images.zoomout.png";
        /// <summary>
        /// Pixel height of the levels bar. Ticks and indicator heights are spread from 0 to this
        /// value across the client scales, so with 5 scales each step is 101 / 4 = 25.25.
        /// </summary>
        private const double MaxBarHeight = 101;
        /// <summary>
        /// Distance passed to the map for each pan click.
        /// </summary>
        private const double RectOffset = 50;

        private Image _PanImage;
        private Image _ZoomInImage;
        private Image _ZoomOutImage;
        private Canvas _LevelsCanvas;
        private Canvas _CurrentLevelCanvas;
        /// <summary>
        /// Set by a press on the levels bar and cleared on release or leave. Mouse moves only
        /// resize the indicator while it is set.
        /// </summary>
        private bool _IsMouseLeftButtonDown;

        public override bool IsAutoRefresh
        {
            get { return true; }
        }

        public HPanZoomBarTool()
            : this(new MapViewer())
        {
        }

        public HPanZoomBarTool(MapViewer mapViewer)
            : this(mapViewer, Guid.NewGuid().ToString())
        {
        }

        public HPanZoomBarTool(MapViewer mapViewer, string id)
            : base(mapViewer, id)
        {
            DefaultStyleKey = typeof(HPanZoomBarTool);
            SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);

            Margin = new Thickness(4.0);
        }

        protected override void InitCore(Grid layout)
        {
            // Adding only when absent keeps the tool from being placed twice in the same layout.
            if (!layout.Children.Contains(this))
            {
                layout.Children.Add(this);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _PanImage = (Image)GetTemplateChild("PanImage");
            _ZoomInImage = (Image)GetTemplateChild("ZoomInImage");
            _ZoomOutImage = (Image)GetTemplateChild("ZoomOutImage");
            _LevelsCanvas = (Canvas)GetTemplateChild("LevelsCanvas");
            _CurrentLevelCanvas = (Canvas)GetTemplateChild("CurrentLevelCanvas");

            _PanImage.Source = CreateImage(PanImageUri);
            _ZoomInImage.Source = CreateImage(ZoomInImageUri);
            _ZoomOutImage.Source = CreateImage(ZoomOutImageUri);

            _ZoomInImage.MouseLeftButtonDown += new MouseButtonEventHandler(ZoomInImage_MouseLeftButtonDown);
            _ZoomOutImage.MouseLeftButtonDown += new MouseButtonEventHandler(ZoomOutImage_MouseLeftButtonDown);
            _LevelsCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(LevelsCanvas_MouseLeftButtonDown);
            _LevelsCanvas.MouseMove += new MouseEventHandler(LevelsCanvas_MouseMove);
            _LevelsCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(LevelsCanvas_MouseLeftButtonUp);
            _LevelsCanvas.MouseLeave += new MouseEventHandler(LevelsCanvas_MouseLeave);
            _PanImage.MouseLeftButtonDown += new MouseButtonEventHandler(PanImage_MouseLeftButtonDown);

            double spacing = (MaxBarHeight / (ParentMap.ClientScales.Count - 1));
            // Clearing first keeps a repeated template application from stacking a second set of
            // ticks.
            _LevelsCanvas.Children.Clear();
            for (int i = 0; i < ParentMap.ClientScales.Count; i++)
            {
                var l = new Line();
                l.X1 = 0.0;
                l.X2 = 5.0;
                l.Y1 = i * spacing;
                l.Y2 = i * spacing;
                l.StrokeThickness = 1.0;
                l.Stroke = new SolidColorBrush(Colors.White);
                _LevelsCanvas.Children.Add(l);
            }
            // The template parts now exist, so the indicator can be sized from the current scale.
            RedrawCore();
        }

        private void PanImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(_PanImage);
            // Fixed center point of the pan image, in the image's own coordinates.
            var rectCenter = new Point(34.0, 33.5);
            var center = new Point(p.X - rectCenter.X, p.Y - rectCenter.Y);
            // Only the direction of the click is used, not its distance. A click right of center
            // (angle 0) gives x = -50, y = 0, and a click straight below (angle π/2) gives x ≈ 0,
            // y = 50.
            var angle = Math.Atan2(center.Y, center.X);
            var x = -RectOffset * Math.Cos(angle);
            var y = RectOffset * Math.Sin(angle);
            ParentMap.PanByScreenOffset(x, y);
        }

        private void LevelsCanvas_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_IsMouseLeftButtonDown)
            {
                // Queues the zoom on the dispatcher so it runs after this handler returns; the
                // state argument is ignored.
                Dispatcher.BeginInvoke(new Action<object>(state => ZoomToCurrentLevel()), this);
            }
            // Cleared on every leave, so a later move without a new press does not resize the
            // indicator.
            _IsMouseLeftButtonDown = false;
        }

        private void LevelsCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_IsMouseLeftButtonDown)
            {
                Dispatcher.BeginInvoke(new Action<object>(state => ZoomToCurrentLevel()), this);
            }
            _IsMouseLeftButtonDown = false;
        }

        private void LevelsCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_IsMouseLeftButtonDown)
            {
                var point = e.GetPosition(_LevelsCanvas);
                // Heights are measured up from the bottom: Y = 0 at the top of the bar gives the
                // full 101.
                double height = MaxBarHeight - point.Y;
                _CurrentLevelCanvas.Height = height;
            }
        }

        private void LevelsCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _IsMouseLeftButtonDown = true;

            var point = e.GetPosition(_LevelsCanvas);
            double height = MaxBarHeight - point.Y;
            _CurrentLevelCanvas.Height = height;
        }

        private void ZoomOutImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ParentMap.ZoomOut();
        }

        private void ZoomInImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ParentMap.ZoomIn();
        }

        protected override void RedrawCore()
        {
            base.RedrawCore();

            // The indicator is null until OnApplyTemplate has run, so redraws before that skip it.
            if (_CurrentLevelCanvas != null)
            {
                var level = ParentMap.GetSnapedZoomLevel(ParentMap.CurrentScale);
                // The snapped level times the step gives the indicator height, e.g. level 2 of 5
                // scales gives 50.5.
                double height = level * MaxBarHeight / (ParentMap.ClientScales.Count - 1);
                _CurrentLevelCanvas.Height = height;
            }
        }

        private ImageSource CreateImage(string uri)
        {
            var bi = new BitmapImage();
            // The image is read from a manifest resource in the assembly that defines this type.
            bi.SetSource(GetType().Assembly.GetManifestResourceStream(uri));
            return bi;
        }

        private void ZoomToCurrentLevel()
        {
            double height = _CurrentLevelCanvas.Height;
            double spacing = MaxBarHeight / (ParentMap.ClientScales.Count - 1);
            double top = 0;
            int levelIndex = 0;
            // Counts the steps needed to reach the indicator height, rounding up to the next tick.
            // With a step of 25.25, a height of 60 stops at 75.75 with index 3, a height of 0
            // gives index 0, and a height of exactly 50.5 from RedrawCore maps back to index 2.
            while (height > top)
            {
                top += spacing;
                levelIndex++;
            }
            // A drag above the bar can make the height exceed 101, so the index is held to the
            // last scale.
            if (levelIndex > ParentMap.ClientScales.Count - 1)
            {
                levelIndex = ParentMap.ClientScales.Count - 1;
            }
            double scale = ParentMap.ClientScales[levelIndex];
            ParentMap.ZoomToScale(scale);
        }
    }
}
