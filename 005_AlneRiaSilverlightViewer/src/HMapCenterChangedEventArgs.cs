using System;
using System.Windows;

namespace AlneRia.SilverlightViewer
{
    public class HMapCenterChangedEventArgs : EventArgs
    {
        private Point oldCenter;
        private Point newCenter;

        public HMapCenterChangedEventArgs(Point oldCenter, Point newCenter)
        {
            this.oldCenter = oldCenter;
            this.newCenter = newCenter;
        }

        public Point OldCenter
        {
            get { return this.oldCenter; }
        }

        public Point NewCenter
        {
            get { return this.newCenter; }
        }
    }
}
