/*
 * Code-behind for a control with a progress bar. The constructor builds the markup elements, and
 * the download-progress handler copies each event's Progress value onto WmsProgressBar.
 */
using System;
using System.Windows.Controls;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    /// <summary>
    /// 下载WMS图片并显示下载进度。
    /// 将WMS图片从服务器中抓取到。
    /// </summary>
    public partial class WmsDownloadProgress : UserControl
    {
        /// <summary>
        /// 初始化一个新的WmsDownloadProgress。
        /// </summary>
        public WmsDownloadProgress()
        {
            // This must run first, because it creates WmsProgressBar, which the handler writes to.
            InitializeComponent();
        }

        /// <summary>
        /// 自定义WMS图层下载进度。
        /// </summary>
        private void wmsOverlay_DownloadProgress(object sender, HDownloadProgressEventArgs e)
        {
            // The value is written as-is, with no scaling to the bar's range.
            this.WmsProgressBar.Value = e.Progress;
        }
    }
}
