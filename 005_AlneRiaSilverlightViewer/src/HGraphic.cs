using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// A shape drawn with its symbol, with a Text label at its centre. It stands at the centre of the shape's envelope;
    /// moving its Position moves the drawing.
    /// </summary>
    public class HGraphic : HPlacement
    {
        private HShape shape;
        private HSymbol symbol;
        private string text;
        private Canvas drawing = new Canvas();
        private TextBlock label = new TextBlock();

        public HGraphic(HShape shape, HSymbol symbol)
            : this(shape, symbol, Guid.NewGuid().ToString())
        {
        }

        public HGraphic(HShape shape, HSymbol symbol, string id)
            : base(id)
        {
            this.shape = shape;
            this.symbol = symbol;
            HPoint center = shape.GetEnvelope().Centroid;
            this.Position = new Point(center.X, center.Y);
            this.Content = this.drawing;
        }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        protected override void RedrawCore()
        {
            base.RedrawCore();
            HMapOptions options = this.ParentObject.MapOptions;
            HPoint center = this.shape.GetEnvelope().Centroid;
            double resolution = options.Resolution;
            // The shape's centre is drawn at the canvas origin, which stands at the screen point of Position.
            HRectangle extent = new HRectangle(center.X, center.Y, center.X + options.ActualWidth * resolution, center.Y - options.ActualHeight * resolution);
            this.drawing.Children.Clear();
            HShapeRenderer renderer = new HShapeRenderer();
            renderer.BeginTransition(this.drawing, extent, options.MapUnit, options.ActualWidth, options.ActualHeight);
            this.symbol.Draw(new HFeature(this.shape), renderer);
            renderer.CommitTransition();
            if (!string.IsNullOrEmpty(this.text))
            {
                this.label.Text = this.text;
                this.label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                this.label.SetValue(Canvas.LeftProperty, -this.label.DesiredSize.Width / 2);
                this.label.SetValue(Canvas.TopProperty, -this.label.DesiredSize.Height / 2);
                this.drawing.Children.Add(this.label);
            }
        }
    }
}
