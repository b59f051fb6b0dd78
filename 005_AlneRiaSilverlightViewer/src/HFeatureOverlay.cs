using System;
using System.Collections.ObjectModel;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// Draws the features of a data provider, projected by the provider's projection, with the symbol levels that
    /// apply at the map's scale.
    /// </summary>
    public class HFeatureOverlay : HOverlay
    {
        private HLayer layer = new HLayer(null);

        public HFeatureOverlay(string id)
            : base(id)
        {
        }

        public HDataProvider DataProvider
        {
            get { return this.layer.DataProvider; }
            set { this.layer.DataProvider = value; }
        }

        public Collection<HSymbolLevel> SymbolLevels
        {
            get { return this.layer.SymbolLevels; }
        }

        /// <summary>
        /// The extent of all features, in map units (after the projection).
        /// </summary>
        public HRectangle GetEnvelope()
        {
            HMultipoint corners = new HMultipoint();
            foreach (HFeature feature in this.DataProvider.GetAllFeatures())
            {
                HRectangle envelope = feature.GetEnvelope();
                corners.Points.Add(new HPoint(envelope.Left, envelope.Top));
                corners.Points.Add(envelope.LowerRightPoint);
            }
            return corners.GetEnvelope();
        }

        protected override void DrawCore(HRectangle targetExtent)
        {
            this.Element.Children.Clear();
            HShapeRenderer renderer = new HShapeRenderer();
            renderer.BeginTransition(this.Element, targetExtent, this.MapOptions.MapUnit, this.MapOptions.ActualWidth, this.MapOptions.ActualHeight);
            this.layer.Draw(renderer);
            renderer.CommitTransition();
        }
    }
}
