/*
 * Builds a labeled point layer on the overlay named "FeatureOverlay". It adds 1000 features at
 * random whole-degree positions, and each one stores its loop index as text under "ID". Each
 * feature is drawn with a red size-30 point symbol. The text symbol reading "ID" is added as a
 * second symbol level after the point level.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class DrawTextOnPoint : UserControl
    {
        public DrawTextOnPoint()
        {
            InitializeComponent();
            HMemoryFeatureOverlay featureOverlay = (Map1.Overlays["FeatureOverlay"] as HMemoryFeatureOverlay);
            // The field name is registered before any feature is added, because each feature
            // stores its value under "ID" and the text symbol reads that field.
            featureOverlay.FieldNames.Add("ID");

            Random ran = new Random();
            for (int i = 0; i < 1000; i++)
            {
                // Random.Next excludes its upper bound, so x falls in -180..179 and y in -90..89.
                double x = ran.Next(-180, 180);
                double y = ran.Next(-90, 90);


                HFeature f = new HFeature(x, y);
                f.FieldValues.Add("ID", i.ToString());
                featureOverlay.InternalFeatures.Add(f);
            }

            HTextSymbol textSymbol = new HTextSymbol("ID");
            textSymbol.Foreground = new HSolidColorBrush(HColors.Black);


            HSimplePointSymbol pointSymbol = new HSimplePointSymbol(new HSolidColorBrush(HColors.Red), new HPen(HColors.Black, 1));
            pointSymbol.SymbolSize = 30;

            featureOverlay.SymbolLevels.Add(new HSymbolLevel(pointSymbol));
            featureOverlay.SymbolLevels.Add(new HSymbolLevel(textSymbol));
        }
    }
}
