using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The tool that drags, resizes, rotates and reshapes features (HModifyMouseHandler). Its features lie in
    /// FeatureOverlay (red areas); the feature being modified in ProcessOverlay (light green); the control points in
    /// VerticeOverlay (white dots with a black outline).
    /// </summary>
    public class HModifyTool : HTool
    {
        private HMemoryFeatureOverlay processOverlay;
        private HMemoryFeatureOverlay featureOverlay;
        private HMemoryFeatureOverlay verticeOverlay;
        private bool isDragable;
        private bool isResizable;
        private bool isRotatable;
        private bool isReshapeable;

        public HModifyTool(MapViewer viewer, string id)
            : base(viewer, id)
        {
            HPen black = new HPen(new HSolidColorBrush(HColors.Black), 1);
            this.verticeOverlay = CreateOverlay(new HSolidColorBrush(HColor.FromArgb(100, HColors.White)), black, 1002);
            HPen green = new HPen(new HSolidColorBrush(HColors.Green), 2);
            this.processOverlay = CreateOverlay(new HSolidColorBrush(HColor.FromArgb(100, HColors.Green)), green, 1001);
            HPen red = new HPen(new HSolidColorBrush(HColors.Red), 2);
            this.featureOverlay = CreateOverlay(new HSolidColorBrush(HColor.FromArgb(100, HColors.Red)), red, 1000);
            this.featureOverlay.Element.Opacity = 0.8;
            this.MouseHandler = new HModifyMouseHandler();
        }

        public HMemoryFeatureOverlay ProcessOverlay
        {
            get { return this.processOverlay; }
        }

        public HMemoryFeatureOverlay FeatureOverlay
        {
            get { return this.featureOverlay; }
        }

        public HMemoryFeatureOverlay VerticeOverlay
        {
            get { return this.verticeOverlay; }
        }

        public HKeyedCollection<HFeature> Features
        {
            get { return this.featureOverlay.InternalFeatures; }
        }

        public bool IsDragable
        {
            get { return this.isDragable; }
            set { this.isDragable = value; }
        }

        public bool IsResizable
        {
            get { return this.isResizable; }
            set { this.isResizable = value; }
        }

        public bool IsRotatable
        {
            get { return this.isRotatable; }
            set { this.isRotatable = value; }
        }

        public bool IsReshapeable
        {
            get { return this.isReshapeable; }
            set { this.isReshapeable = value; }
        }

        protected override void InitCore(Grid layout)
        {
        }

        protected override void RedrawCore()
        {
            base.RedrawCore();
            ParentMap.Refresh(this.featureOverlay);
            ParentMap.Refresh(this.processOverlay);
            ParentMap.Refresh(this.verticeOverlay);
        }

        private static HMemoryFeatureOverlay CreateOverlay(HBrush fillBrush, HPen pen, int zIndex)
        {
            HMemoryFeatureOverlay overlay = new HMemoryFeatureOverlay();
            overlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, new HSimplePointSymbol(fillBrush, 15, pen)));
            overlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, new HLineSymbol(pen)));
            overlay.SymbolLevels.Add(new HSymbolLevel(1, 1e9, new HAreaSymbol(fillBrush, pen)));
            overlay.Element.SetValue(Canvas.ZIndexProperty, zIndex);
            return overlay;
        }
    }
}
