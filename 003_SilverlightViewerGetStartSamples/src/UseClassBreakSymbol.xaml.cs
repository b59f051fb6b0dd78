/*
 * Plots 500 random points whose Value field counts 0 to 499, sizes each by class break and labels
 * it with that value. Two symbol levels are added in order: first the class-break circle, then a
 * white text label from the same field.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using AlneRia.Core;
using AlneRia.SilverlightViewer;

namespace SilverlightViewer_GetStartSamples
{
    public partial class UseClassBreakSymbol : UserControl
    {
        public UseClassBreakSymbol()
        {
            InitializeComponent();

            var featureOverlay = (HMemoryFeatureOverlay)Map1.Overlays["FeatureOverlay"];
            featureOverlay.FieldNames.Add("Value");
            var random = new System.Random();
            for (int i = 0; i < 500; i++)
            {
                // Next excludes its upper bound, so longitudes run from -180 to 179 and latitudes
                // from -90 to 89.
                double lon = random.Next(-180, 180);
                double lat = random.Next(-90, 90);
                var feature = new HFeature(lon, lat);
                // The value is stored as invariant-culture text, so the stored digits do not
                // depend on the user's locale.
                feature.FieldValues.Add("Value", i.ToString(CultureInfo.InvariantCulture));
                featureOverlay.InternalFeatures.Add(feature);
            }

            featureOverlay.SymbolLevels.Add(new HSymbolLevel(GetClassBreakSymbol()));
            featureOverlay.SymbolLevels.Add(new HSymbolLevel(
                new HTextSymbol("Value")
                {
                    Font = new HFont("ARIAL", 10),
                    Foreground = new HSolidColorBrush(HColors.White),
                }
            ));
        }

        private static HClassBreakSymbol GetClassBreakSymbol()
        {
            var classBreakSymbol = new HClassBreakSymbol(
                fieldName: "Value",
                items: GetClassBreakSymbolItems()
            );
            return classBreakSymbol;
        }

        /// <summary>
        /// Five blue ranges of width 100 give sizes 15 to 35, and the last range ends at 501 so
        /// that value 499 is covered. For example, value 250 falls in the 200 to 300 range and
        /// draws at size 25.
        /// </summary>
        private static IEnumerable<HClassBreakSymbolItem> GetClassBreakSymbolItems()
        {
            yield return GetClassBreakSymbolItem(0, 100, HColors.Blue, 15);
            yield return GetClassBreakSymbolItem(100, 200, HColors.Blue, 20);
            yield return GetClassBreakSymbolItem(200, 300, HColors.Blue, 25);
            yield return GetClassBreakSymbolItem(300, 400, HColors.Blue, 30);
            yield return GetClassBreakSymbolItem(400, 501, HColors.Blue, 35);
        }

        private static HClassBreakSymbolItem GetClassBreakSymbolItem(double min, double max, HColor fill, int symbolSize)
        {
            var classBreakSymbolItem = new HClassBreakSymbolItem(
                min: min,
                max: max,
                symbol: new HSimplePointSymbol(new HSolidColorBrush(fill), symbolSize)
            );
            return classBreakSymbolItem;
        }
    }
}
