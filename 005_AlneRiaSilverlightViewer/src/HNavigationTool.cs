/*
 * A tool whose behaviour comes from an HNavigationMouseHandler. It attaches one when built, drops
 * it when disabled and creates a new one when enabled again. InitCore adds nothing to the layout.
 */
using System.Windows.Controls;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// A tool used to navigate the view.
    /// </summary>
    public class HNavigationTool : HTool
    {
        /// <summary>
        /// Builds a new MapViewer as the parent and goes through the chain that sets the id to
        /// "Navigation".
        /// </summary>
        protected HNavigationTool()
            : this(new MapViewer())
        {
        }

        public HNavigationTool(MapViewer parentMap)
            : this(parentMap, "Navigation")
        {
        }

        public HNavigationTool(MapViewer parentMap, string id) :
            base(parentMap, id)
        {
            this.MouseHandler = new HNavigationMouseHandler();
        }

        protected override void IsEnabledChangedCore(bool newValue)
        {
            base.IsEnabledChangedCore(newValue);

            if (newValue)
            {
                // The null check keeps an existing handler when the tool is enabled more than
                // once.
                if (this.MouseHandler == null)
                {
                    this.MouseHandler = new HNavigationMouseHandler();
                }
            }
            else
            {
                this.MouseHandler = null;
            }
        }

        protected override void InitCore(Grid layout)
        {
        }
    }
}
