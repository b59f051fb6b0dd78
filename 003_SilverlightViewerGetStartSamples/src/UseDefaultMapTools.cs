/*
 * Drives the map's built-in tools from check boxes and radio buttons. The constructor starts with
 * mouse navigation and the logo turned off. CheckBox_Click matches the sender's label against
 * fixed names and enables or disables that tool. Turning the coordinate tool on or off also shows
 * or hides CTypePanel. RadioButton_Checked maps the chosen label to a display coordinate format.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using AlneRia.SilverlightViewer;
using System.Globalization;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseDefaultMapTools : UserControl
    {
        public UseDefaultMapTools()
        {
            InitializeComponent();

            Map1.DefaultTools.Navigation.IsEnabled = false;
            Map1.DefaultTools.Logo.IsEnabled = false;
        }

        /// <summary>
        /// 默认地图工具的激活、取消
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox c = (sender as CheckBox);
            // The check box must be two-state: reading Value on a null IsChecked throws
            // InvalidOperationException.
            bool b = c.IsChecked.Value;

            // Labels are compared upper-cased with the invariant culture, so "Scale Line" and
            // "scale line" both match. Any other label falls through and nothing changes.
            switch (c.Content.ToString().ToUpper(CultureInfo.InvariantCulture))
            {
                case "MOUSE NAVIGATION":
                    Map1.DefaultTools.Navigation.IsEnabled = b; break;
                case "SCALE LINE":
                    Map1.DefaultTools.ScaleLine.IsEnabled = b; break;
                case "LOGO":
                    Map1.DefaultTools.Logo.IsEnabled = b; break;
                case "COORDINATE":
                    Map1.DefaultTools.Coordinate.IsEnabled = b;
                    CTypePanel.Visibility = b ? Visibility.Visible : Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 显示坐标格式切换
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while InitializeComponent applies a radio button's initial
            // IsChecked, before Map1 has been assigned; the guard skips that call.
            if (Map1 != null)
            {
                RadioButton c = (sender as RadioButton);

                switch (c.Content.ToString().ToUpper(CultureInfo.InvariantCulture))
                {
                    case "LON&LAT":
                        Map1.DefaultTools.Coordinate.CoordinateType = HDisplayCoordinateType.LongitudeLatitude; break;
                    case "LAT&LON":
                        Map1.DefaultTools.Coordinate.CoordinateType = HDisplayCoordinateType.LatitudeLongitude; break;
                    case "DMS":
                        Map1.DefaultTools.Coordinate.CoordinateType = HDisplayCoordinateType.DegreesMinutesSeconds; break;
                }
            }
        }
    }
}
