using System;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 地图视野更改事件参数
    /// </summary>
    public class HViewportExtentChangedEventArgs : EventArgs
    {
        private HRectangle _oldExtent;
        private HRectangle _newExtent;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="oldExtent"></param>
        /// <param name="newExtent"></param>
        public HViewportExtentChangedEventArgs(HRectangle oldExtent, HRectangle newExtent)
        {
            OldExtent = oldExtent;
            NewExtent = newExtent;
        }

        public HRectangle OldExtent
        {
            get { return _oldExtent; }
            set { _oldExtent = value; }

        }

        public HRectangle NewExtent
        {
            get { return _newExtent; }
            set { _newExtent = value; }
        }
    }
}
