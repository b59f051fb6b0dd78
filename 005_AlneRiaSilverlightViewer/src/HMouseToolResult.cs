using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// What a mouse handler made of a mouse event. The event goes on to the next handler unless a handler consumes it
    /// (IsEventFallThrough false).
    /// </summary>
    public class HMouseToolResult
    {
        private HRectangle newExtent;
        private HExtentChangedType extentChangedType;
        private bool isRedraw;
        private bool isEventFallThrough = true;

        public HRectangle NewExtent
        {
            get { return this.newExtent; }
            set { this.newExtent = value; }
        }

        public HExtentChangedType ExtentChangedType
        {
            get { return this.extentChangedType; }
            set { this.extentChangedType = value; }
        }

        public bool IsRedraw
        {
            get { return this.isRedraw; }
            set { this.isRedraw = value; }
        }

        public bool IsEventFallThrough
        {
            get { return this.isEventFallThrough; }
            set { this.isEventFallThrough = value; }
        }
    }
}
