using System;
using System.IO;
using Aa5i4e0g4XQYAj0ASpx5APDa1;
using AlneRia.Core;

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
                if (this.source != null) {
                    var reader = new AMTJSXC0JuAnmbIZq(System.Xml.Linq.XDocument.Load(value));
                    reader.nw();
                    this.FieldNames.Clear();
                    foreach (string name in reader.qt) {
                        this.FieldNames.Add(name);
                    }
                    this.InternalFeatures.Clear();
                    foreach (HFeature feature in reader.qr) {
                        this.InternalFeatures.Add(feature);
                    }
                    this.SymbolLevels.Clear();
                    this.SymbolLevels.Add(new HSymbolLevel(reader.qs));
                }
            }
        }


    }
}
