using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The base of what stands on a placement overlay at a world position (Position, a dependency property that can be
    /// animated). Redraw puts it at the screen point of its position.
    /// </summary>
    public abstract class HPlacement : ContentControl, IRequireId
    {
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register(
            "Position", typeof(Point), typeof(HPlacement), new PropertyMetadata(new Point(), OnPositionChanged));

        private string id;
        private HPlacementOverlay parentObject;

        protected HPlacement()
            : this(Guid.NewGuid().ToString())
        {
        }

        protected HPlacement(string id)
        {
            this.id = id;
        }

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public Point Position
        {
            get { return (Point)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        public HPlacementOverlay ParentObject
        {
            get { return this.parentObject; }
            set { this.parentObject = value; }
        }

        public void Redraw()
        {
            this.RedrawCore();
        }

        protected virtual void RedrawCore()
        {
            HMapOptions options = this.ParentObject.MapOptions;
            double resolution = options.Resolution;
            this.SetValue(Canvas.LeftProperty, (this.Position.X - options.ViewportExtent.Left) / resolution);
            this.SetValue(Canvas.TopProperty, (options.ViewportExtent.Top - this.Position.Y) / resolution);
        }

        /// <summary>
        /// Called on every change of Position, an animation's included; a placement on a drawn overlay moves with it.
        /// </summary>
        protected virtual void OnPositionChanged(EventArgs e)
        {
            if (this.ParentObject != null && this.ParentObject.MapOptions != null)
            {
                this.Redraw();
            }
        }

        private static void OnPositionChanged(DependencyObject context, DependencyPropertyChangedEventArgs args)
        {
            ((HPlacement)context).OnPositionChanged(EventArgs.Empty);
        }
    }
}
