/*
 * Carries an integer download progress value with an event. The parameterless constructor chains
 * to the int overload with 0, and both store the value through the settable Progress property,
 * which reads and writes the private progress field.
 */
using System;
namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// 表示包含下载进度信息的事件参数。
    /// </summary>
    public class HDownloadProgressEventArgs : EventArgs
    {
        /// <summary>
        /// 初始化<see cref="HDownloadProgressEventArgs"/>类的新实例。
        /// </summary>
        public HDownloadProgressEventArgs()
            : this(0)
        {
        }
        /// <summary>
        /// 使用指定的下载进度参数初始化<see cref="HDownloadProgressEventArgs"/>类的新实例。
        /// </summary>
        public HDownloadProgressEventArgs(int progress)
        {
            Progress = progress;
        }
        private int progress;
        /// <summary>
        /// 获取事件下载的进度。
        /// </summary>
        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }
    }
}
