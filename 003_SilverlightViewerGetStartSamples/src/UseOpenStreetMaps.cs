/*
 * Builds the control's content from its markup through InitializeComponent; the code-behind adds
 * no behavior of its own.
 */
using System.Windows.Controls;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    /// <summary>
    /// 使用OpenStreetMaps地图。
    /// </summary>
    public partial class UseOpenStreetMaps: UserControl
    {
        /// <summary>
        /// 初始化一个新的UseOpenStreetMaps。
        /// </summary>
        public UseOpenStreetMaps()
        {
            InitializeComponent();
        }
    }
}
