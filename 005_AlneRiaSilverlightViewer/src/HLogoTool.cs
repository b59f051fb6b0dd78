using System.Windows.Controls;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The product logo in a corner of the map (its image is in the tool's style).
    /// </summary>
    public class HLogoTool : HTool
    {
        public HLogoTool(MapViewer viewer)
            : base(viewer)
        {
            this.DefaultStyleKey = typeof(HLogoTool);
        }

        protected override void InitCore(Grid layout)
        {
            if (!layout.Children.Contains(this))
            {
                layout.Children.Add(this);
            }
        }
    }
}
