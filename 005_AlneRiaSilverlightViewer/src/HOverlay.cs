using System;
using System.Windows;
using System.Windows.Controls;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The base of the overlays. An overlay draws into its own canvas, Element, which the map puts into its overlay container.
    /// Its Id is its key in the map's Overlays; the XAML Name sets the same Id.
    /// </summary>
    public abstract class HOverlay : IRequireId
    {
        private string id;
        private Canvas element;
        private HMapOptions mapOptions;
        private HRectangle previousExtent;

        protected HOverlay(string id)
        {
            this.id = id;
            this.element = new Canvas();
        }

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// The name given in XAML: the overlay's Id.
        /// </summary>
        public string Name
        {
            get { return this.Id; }
            set { this.Id = value; }
        }

        public Canvas Element
        {
            get { return this.element; }
        }

        public Visibility Visibility
        {
            get { return this.element.Visibility; }
            set { this.element.Visibility = value; }
        }

        /// <summary>
        /// The state of the map that the overlay was last initialised with.
        /// </summary>
        public HMapOptions MapOptions
        {
            get { return this.mapOptions; }
        }

        /// <summary>
        /// The extent of the last Draw; panning leaves it as it is.
        /// </summary>
        public HRectangle PreviousExtent
        {
            get { return this.previousExtent; }
        }

        public void Init(HMapOptions options)
        {
            this.mapOptions = options;
        }

        public void Draw(HRectangle extent)
        {
            this.DrawCore(extent);
            this.previousExtent = extent;
        }

        public void Pan(HRectangle extent)
        {
            this.PanCore(extent);
        }

        /// <summary>
        /// Draws the overlay again at the map's extent.
        /// </summary>
        public void Refresh()
        {
            this.RefreshCore();
        }

        protected virtual void DrawCore(HRectangle targetExtent)
        {
        }

        protected virtual void PanCore(HRectangle targetExtent)
        {
            this.DrawCore(targetExtent);
        }

        protected virtual void RefreshCore()
        {
            if (this.mapOptions != null)
            {
                this.Draw(this.mapOptions.ViewportExtent);
            }
        }
    }
}
