using System;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// A placement that shows its Content at its position and tells when its position changes.
    /// </summary>
    public class HMarker : HPlacement
    {
        public HMarker()
        {
        }

        public event EventHandler PositionChanged;

        protected override void OnPositionChanged(EventArgs e)
        {
            base.OnPositionChanged(e);
            EventHandler handler = this.PositionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
