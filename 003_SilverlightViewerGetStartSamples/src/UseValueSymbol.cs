/*
 * Gives each of 500 random points its own random color. Each feature stores its index as text in
 * the "Id" field. The HValueSymbol keyed on "Id" receives one item per index, pairing that text
 * with a point symbol filled by a random ARGB brush.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using AlneRia.Core;
using AlneRia.SilverlightViewer;
using System.Globalization;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseValueSymbol : UserControl
    {
        public UseValueSymbol()
        {
            InitializeComponent();
            HMemoryFeatureOverlay featureOverlay = (Map1.Overlays["FeatureOverlay"] as HMemoryFeatureOverlay);
            featureOverlay.FieldNames.Add("Id");

            HValueSymbol symbol = new HValueSymbol("Id");
            Random ran = new Random();
            for (int i = 0; i < 500; i++)
            {
                double x = ran.Next(-180, 180);
                double y = ran.Next(-90, 90);


                HFeature f = new HFeature(x, y);
                f.FieldValues.Add("Id", i.ToString(CultureInfo.InvariantCulture));
                featureOverlay.InternalFeatures.Add(f);

                // Next(0, 255) excludes 255, so each channel, alpha included, falls in 0..254. An
                // alpha near 0 leaves that point almost invisible.
                HSolidColorBrush b = new HSolidColorBrush(HColor.FromArgb((byte)ran.Next(0, 255), (byte)ran.Next(0, 255), (byte)ran.Next(0, 255), (byte)ran.Next(0, 255)));

                symbol.SymbolItems.Add(new HValueSymbolItem(i.ToString(), new HSimplePointSymbol(b)));
            }
            featureOverlay.SymbolLevels.Add(new HSymbolLevel(symbol));
        }
    }
}
