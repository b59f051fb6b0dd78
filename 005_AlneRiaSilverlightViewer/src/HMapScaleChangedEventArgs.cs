using System;

namespace AlneRia.SilverlightViewer
{
    public class HMapScaleChangedEventArgs : EventArgs
    {
        private double oldScale;
        private double newScale;

        public HMapScaleChangedEventArgs(double oldScale, double newScale)
        {
            this.oldScale = oldScale;
            this.newScale = newScale;
        }

        public double OldScale
        {
            get { return this.oldScale; }
        }

        public double NewScale
        {
            get { return this.newScale; }
        }
    }
}
