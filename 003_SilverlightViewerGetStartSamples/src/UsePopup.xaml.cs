/*
 * Adds or removes a popup on the map overlay named PopupOverlay as a checkbox is toggled, and
 * fills the popup with a Disney control. Closing the popup unchecks the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UsePopup : UserControl
    {
        public UsePopup()
        {
            InitializeComponent();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            bool isChecked = (bool)((CheckBox)e.OriginalSource).IsChecked;
            var popupOverlay = (HPlacementOverlay)Map1.Overlays["PopupOverlay"];

            if (isChecked)
            {
                HPoint hp = new HPoint(-80.94, 29.3);
                // The point is projected with Mercator before the popup is placed, so it is
                // positioned in projected map units rather than the raw values.
                hp = new HMercatorProjection().ForwardProjection(hp);
                var popup = new HPopup(hp, "Popup2");
                popup.Closed += popup_Closed;
                popup.Width = 330;
                popup.Height = 300;
                popup.Content = new Disney();

                popupOverlay.Placements.Add(popup);
                popupOverlay.Refresh();
            }
            else
            {
                // Clearing removes every placement on this overlay, not only the popup added
                // above.
                popupOverlay.Placements.Clear();
            }
        }

        private void popup_Closed(object sender, EventArgs e)
        {
            chkShowPopup.IsChecked = false;
        }
    }
}
