/*
 * Pans or zooms the map named Map1 when a button is clicked, choosing the action by matching the
 * clicked button's displayed text. One handler serves all six buttons, and text that matches none
 * of the labels does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace SilverlightViewer_GetStartSamples
{
    public partial class Navigations : UserControl
    {
        public Navigations()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The button's caption selects the case, so changing a button's text stops that button
            // from acting.
            string tag = ((Button)sender).Content.ToString();

            // Each pan moves the map 30 screen units along one axis; Pan Up passes a positive y
            // offset and Pan Down a negative one.
            double delta = 30;
            switch (tag)
            {
                case "Pan Left":
                    {
                        Map1.PanByScreenOffset(-delta, 0);
                        break;
                    }
                case "Pan Right":
                    {
                        Map1.PanByScreenOffset(delta, 0);
                        break;
                    }
                case "Pan Up":
                    {
                        Map1.PanByScreenOffset(0, delta);
                        break;
                    }
                case "Pan Down":
                    {
                        Map1.PanByScreenOffset(0, -delta);
                        break;
                    }
                case "Zoom In":
                    {
                        Map1.ZoomIn();
                        break;
                    }
                case "Zoom Out":
                    {
                        Map1.ZoomOut();
                        break;
                    }
            }
        }
    }
}
