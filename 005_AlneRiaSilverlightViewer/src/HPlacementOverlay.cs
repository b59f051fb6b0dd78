/*
 * Hosts HPlacement elements on an inner canvas, nested inside a translated canvas that sits in the
 * overlay's Element. A draw resets the translation to zero, then adds each placement to the canvas
 * if it is missing and redraws it. A pan only shifts the translation by the pixel distance from
 * the previous extent, so placements move without being redrawn. Handlers on the collection's
 * removing and clearing events take the matching elements off the canvas.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    public class HPlacementOverlay : HOverlay
    {
        public HPlacementOverlay()
            : this(Guid.NewGuid().ToString())
        {
        }

        public HPlacementOverlay(string id) :
            base(id)
        {
            m_Placements = new HKeyedCollection<HPlacement>();
            m_Placements.RemovingItem += PlacementsRemoveItemHandler;
            m_Placements.ClearingItems += PlacementsClearItemsHandler;

            m_ContainerTranslate = new TranslateTransform();
            m_PlacementContainer = new Canvas() { };
            m_PlacementContainer.SetValue(Canvas.ZIndexProperty, 101);

            // The outer canvas carries the translate transform, so moving it shifts every
            // placement inside it at once.
            m_DynamicPlacementContainer = new Canvas()
                { RenderTransform = m_ContainerTranslate };
            
            m_DynamicPlacementContainer.Children.Add(m_PlacementContainer);
            this.Element.Children.Add(m_DynamicPlacementContainer);
        }

        public double ScreenOffsetX
        {
            get { return m_ContainerTranslate.X; }
        }

        public double ScreenOffsetY
        {
            get { return m_ContainerTranslate.Y; }
        }

        public HKeyedCollection<HPlacement> Placements
        {
            get { return m_Placements; }
        }

        protected Canvas PlacementContainer
        {
            get { return m_PlacementContainer; }
        }

        protected override void DrawCore(HRectangle targetExtent)
        {
            HPrecondition.CheckArgumentNull(targetExtent, "targetExtent");

            // sequence1. Move this overlay to reference position.
            ResetPosition();

            // sequence2. Add Placement object to OverlayContainer.
            foreach (var placement in this.Placements)
            {
                // The Contains check keeps a placement from being added a second time when the
                // overlay is drawn again.
                if (!m_PlacementContainer.Children.Contains(placement))
                {
                    m_PlacementContainer.Children.Add(placement);
                }

                // Each placement gets this overlay as its parent before it redraws.
                placement.ParentObject = this;
                placement.Redraw();
            }
        }

        protected override void PanCore(HRectangle targetExtent)
        {
            HPrecondition.CheckArgumentNull(targetExtent, "targetExtent");

            // Example: previous left 1000, target left 900, resolution 10 gives offsetX 10 pixels
            // to the right; target top 2050 against previous top 2000 gives offsetY 5 pixels down,
            // because world Y grows upward while screen Y grows downward.
            double offsetX = (PreviousExtent.Left - targetExtent.Left) / MapOptions.Resolution;
            double offsetY = (targetExtent.Top - PreviousExtent.Top) / MapOptions.Resolution;

            m_ContainerTranslate.X = offsetX;
            m_ContainerTranslate.Y = offsetY;
        }

        public HRectangle GetEnvelope()
        {
            var points = new Collection<HPoint>();

            foreach (var placement in this.Placements)
            {
                points.Add(new HPoint(placement.Position.X, placement.Position.Y));
            }

            // Reads MapOptions, so it needs the overlay to have been initialised with options.
            return HCalculator.GetEnvelope(points, MapOptions.MapUnit);
        }
        
        protected void ResetPosition()
        {
            m_ContainerTranslate.X = 0;
            m_ContainerTranslate.Y = 0;
        }

        private void PlacementsRemoveItemHandler(object sender, HRemovingItemEventArgs e)
        {
            if (m_PlacementContainer != null)
            {
                var placement = (HPlacement)e.Item;
                if (m_PlacementContainer.Children.Contains(placement))
                {
                    m_PlacementContainer.Children.Remove(placement);
                }
            }
        }

        private void PlacementsClearItemsHandler(object sender, EventArgs e)
        {
            if (m_PlacementContainer != null)
            {
                // Iterates this.Placements, so it removes only the placements the collection holds
                // at the moment ClearingItems is raised.
                foreach (var placement in this.Placements)
                {
                    if (m_PlacementContainer.Children.Contains(placement))
                    {
                        m_PlacementContainer.Children.Remove(placement);
                    }
                }
            }
        }

        private HKeyedCollection<HPlacement> m_Placements;

        private TranslateTransform m_ContainerTranslate;
        private Canvas m_PlacementContainer;

        private Canvas m_DynamicPlacementContainer;
    }
}
