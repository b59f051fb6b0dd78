/*
 * Fills an in-memory feature overlay from a KML stream. Setting Source loads the stream as an XML
 * document and runs KmlReader over it. It then replaces the overlay's field names, features and
 * symbol levels with the reader's results, leaving a single symbol level built from reader.Symbol.
 * Parsing happens inside the setter, including when a constructor assigns the stream. Loading
 * reads from the stream's current position.
 */
using System;
using System.IO;
using AlneRia.Core;
using KmlSupport;

namespace AlneRia.SilverlightViewer {
    public class HKmlFeatureOverlay : HMemoryFeatureOverlay {
        private Stream source;

        public HKmlFeatureOverlay()
            : this(null, Guid.NewGuid().ToString()) { }

        public HKmlFeatureOverlay(Stream source)
            : this(source, Guid.NewGuid().ToString()) { }

        public HKmlFeatureOverlay(Stream source, string id)
            : base(id) {
            this.Source = source;

        }

        public Stream Source {
            get {
                return source;
            }
            set {
                this.source = value;
                // Assigning null stores null but leaves the previously loaded field names,
                // features and symbol levels in place.
                if (this.source != null) {
                    var reader = new KmlReader(System.Xml.Linq.XDocument.Load(value));
                    reader.Process();
                    this.FieldNames.Clear();
                    foreach (string name in reader.Names) {
                        this.FieldNames.Add(name);
                    }
                    this.InternalFeatures.Clear();
                    foreach (HFeature feature in reader.Features) {
                        this.InternalFeatures.Add(feature);
                    }
                    this.SymbolLevels.Clear();
                    this.SymbolLevels.Add(new HSymbolLevel(reader.Symbol));
                }
            }
        }


    }
}
