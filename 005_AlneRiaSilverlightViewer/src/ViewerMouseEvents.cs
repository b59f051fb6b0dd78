using System;
using System.Windows;
using System.Windows.Input;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The viewer's mouse events, from the element under the map's overlays. A left button pressed and released without
    /// moving is a click; a second click soon after the first is also a double click. ViewerMouseDown comes before
    /// ViewerMouseLeftButtonDown. The element captures the mouse while the button is down, so that the release reaches it
    /// wherever it happens.
    /// </summary>
    internal class ViewerMouseEvents
    {
        private const double DoubleClickMilliseconds = 300;
        private const double ClickDistance = 4;

        private UIElement element;
        private Point downPosition;
        private bool isDown;
        private DateTime lastClickTime = DateTime.MinValue;

        public ViewerMouseEvents(UIElement element)
        {
            this.element = element;
            element.MouseMove += (sender, e) => Raise(this.ViewerMouseMove, e);
            element.MouseLeave += (sender, e) => Raise(this.ViewerMouseLeave, e);
            element.MouseWheel += (sender, e) => Raise(this.ViewerMouseWheel, e);
            element.MouseLeftButtonDown += this.OnMouseLeftButtonDown;
            element.MouseLeftButtonUp += this.OnMouseLeftButtonUp;
        }

        public event EventHandler<MouseEventArgs> ViewerMouseMove;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseDown;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftButtonDown;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftButtonUp;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftClick;
        public event EventHandler<MouseButtonEventArgs> ViewerMouseLeftDoubleClick;
        public event EventHandler<MouseWheelEventArgs> ViewerMouseWheel;
        public event EventHandler<MouseEventArgs> ViewerMouseLeave;

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.isDown = true;
            this.downPosition = e.GetPosition(this.element);
            this.element.CaptureMouse();
            Raise(this.ViewerMouseDown, e);
            Raise(this.ViewerMouseLeftButtonDown, e);
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.element.ReleaseMouseCapture();
            Raise(this.ViewerMouseLeftButtonUp, e);
            Point position = e.GetPosition(this.element);
            if (this.isDown && Math.Abs(position.X - this.downPosition.X) <= ClickDistance && Math.Abs(position.Y - this.downPosition.Y) <= ClickDistance)
            {
                DateTime now = DateTime.Now;
                Raise(this.ViewerMouseLeftClick, e);
                if ((now - this.lastClickTime).TotalMilliseconds <= DoubleClickMilliseconds)
                {
                    Raise(this.ViewerMouseLeftDoubleClick, e);
                    now = DateTime.MinValue;
                }
                this.lastClickTime = now;
            }
            this.isDown = false;
        }

        private static void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            if (handler != null)
            {
                handler(null, e);
            }
        }
    }
}
