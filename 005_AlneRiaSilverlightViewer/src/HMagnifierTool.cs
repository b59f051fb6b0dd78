using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// A magnifying glass that follows the mouse and draws its own overlays, twice enlarged, in MagnifierCanvas
    /// (HMagnifierMouseHandler). It stands on the map's canvas of custom elements, which the handler moves it on.
    /// </summary>
    public class HMagnifierTool : HTool
    {
        private HKeyedCollection<HOverlay> overlays = new HKeyedCollection<HOverlay>();
        private Canvas magnifierCanvas;

        public HMagnifierTool(MapViewer viewer)
            : base(viewer)
        {
            this.DefaultStyleKey = typeof(HMagnifierTool);
            this.MouseHandler = new HMagnifierMouseHandler();
        }

        public Canvas MagnifierCanvas
        {
            get { return this.magnifierCanvas; }
        }

        public HKeyedCollection<HOverlay> Overlays
        {
            get { return this.overlays; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.magnifierCanvas = (Canvas)this.GetTemplateChild("MagnifierCanvas");
        }

        protected override void InitCore(Grid layout)
        {
            if (!ParentMap.CustomTemplateChild.Children.Contains(this))
            {
                ParentMap.CustomTemplateChild.Children.Add(this);
            }
        }

        protected override void DestroyCore(Grid parent)
        {
            ParentMap.CustomTemplateChild.Children.Remove(this);
        }
    }
}
