/*
 * Lets the user switch the map type of the overlay "ArcGisOverlay". The constructor lists the
 * public static field names of HArcGISMercatorMapType as MapTypes and binds the view to this
 * control. Setting SelectedIndex casts the index straight to that type, applies it and refreshes
 * the overlay.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseArcGISRasterMap : UserControl
    {
        int selectedIndex;

        public UseArcGISRasterMap()
        {
            InitializeComponent();
           
            IEnumerable<FieldInfo> fs = typeof(HArcGISMercatorMapType).GetFields(BindingFlags.Static | BindingFlags.Public);
            MapTypes = (from f in fs select f.Name).ToArray();
            // DataContext is set after MapTypes is filled, because the auto property raises no
            // change notification and a binding made earlier would keep the empty value.
            DataContext = this;
        }

        /// <summary>
        /// 获取ArcGIS服务地图名称的可枚举集合
        /// </summary>
        public IEnumerable<string> MapTypes { get; set; }

        /// <summary>
        /// 获取或设置当前地图类型的索引
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                selectedIndex = value;

                HArcGISMercatorOverlay overlay = (Map1.Overlays["ArcGisOverlay"] as HArcGISMercatorOverlay);
                overlay.MapType = (HArcGISMercatorMapType)value;
                overlay.Refresh();
            }
        }
    }
}
