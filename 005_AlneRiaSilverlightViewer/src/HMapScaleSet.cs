/*
 * Supplies two fixed lists of 20 scale denominators, built once in the static constructor. Both
 * descend, with each entry half of the one before. The first list starts at 590591790. The second
 * starts at 591658710.9 and holds values rounded to at most two decimals. The getters return the
 * shared collection instances themselves, so any Add or Remove through a returned list changes
 * what every later caller sees.
 */
using System.Collections.ObjectModel;

namespace AlneRia.SilverlightViewer {
    public static class HMapScaleSet {
        /// <summary>
        /// Exact halvings: entry n equals 590591790 / 2^n. For example, entry 10 is 590591790 /
        /// 1024 = 576749.794921875.
        /// </summary>
        private static readonly Collection<double> scales;

        /// <summary>
        /// Rounded halvings. For example, 18055.99 / 2 = 9027.995 is stored as 9028.
        /// </summary>
        private static readonly Collection<double> virtualEarthMapOrOpenStreetMapScales;

        static HMapScaleSet() {
            scales = new Collection<double>();
            scales.Add(590591790);
            scales.Add(295295895);
            scales.Add(147647947.5);
            scales.Add(73823973.75);
            scales.Add(36911986.875);
            scales.Add(18455993.4375);
            scales.Add(9227996.71875);
            scales.Add(4613998.359375);
            scales.Add(2306999.1796875);
            scales.Add(1153499.58984375);
            scales.Add(576749.794921875);
            scales.Add(288374.8974609375);
            scales.Add(144187.44873046875);
            scales.Add(72093.72436523438);
            scales.Add(36046.86218261719);
            scales.Add(18023.431091308594);
            scales.Add(9011.715545654297);
            scales.Add(4505.857772827148);
            scales.Add(2252.928886413574);
            scales.Add(1126.464443206787);

            virtualEarthMapOrOpenStreetMapScales = new Collection<double>();
            virtualEarthMapOrOpenStreetMapScales.Add(591658710.9);
            virtualEarthMapOrOpenStreetMapScales.Add(295829355.45);
            virtualEarthMapOrOpenStreetMapScales.Add(147914677.73);
            virtualEarthMapOrOpenStreetMapScales.Add(73957338.86);
            virtualEarthMapOrOpenStreetMapScales.Add(36978669.43);
            virtualEarthMapOrOpenStreetMapScales.Add(18489334.72);
            virtualEarthMapOrOpenStreetMapScales.Add(9244667.36);
            virtualEarthMapOrOpenStreetMapScales.Add(4622333.68);
            virtualEarthMapOrOpenStreetMapScales.Add(2311166.84);
            virtualEarthMapOrOpenStreetMapScales.Add(1155583.42);
            virtualEarthMapOrOpenStreetMapScales.Add(577791.71);
            virtualEarthMapOrOpenStreetMapScales.Add(288895.85);
            virtualEarthMapOrOpenStreetMapScales.Add(144447.93);
            virtualEarthMapOrOpenStreetMapScales.Add(72223.96);
            virtualEarthMapOrOpenStreetMapScales.Add(36111.98);
            virtualEarthMapOrOpenStreetMapScales.Add(18055.99);
            virtualEarthMapOrOpenStreetMapScales.Add(9028);
            virtualEarthMapOrOpenStreetMapScales.Add(4514);
            virtualEarthMapOrOpenStreetMapScales.Add(2257);
            virtualEarthMapOrOpenStreetMapScales.Add(1128.5);
        }

        /// <summary>
        /// Returns the first list, not a copy.
        /// </summary>
        public static Collection<double> GetNormalMapScaleList() {
            return scales;
        }

        /// <summary>
        /// This getter and the two after it all return the same second list instance, so a change
        /// made through one of them shows up in the others.
        /// </summary>
        public static Collection<double> GetVirtualEarthMapScaleList() {
            return virtualEarthMapOrOpenStreetMapScales;
        }

        public static Collection<double> GetOpenStreetMapScaleList() {
            return virtualEarthMapOrOpenStreetMapScales;
        }

        public static Collection<double> GetArcGISMapScaleList() {
            return virtualEarthMapOrOpenStreetMapScales;
        }
    }
}
