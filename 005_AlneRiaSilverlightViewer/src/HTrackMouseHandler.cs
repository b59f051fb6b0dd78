using AlneRia.Core;

namespace AlneRia.SilverlightViewer
{
    /// <summary>
    /// The base of the track tool's mouse handlers: they draw the shape being tracked on the track tool's overlays and,
    /// when it is finished, put it into the tool's feature overlay and raise the tool's TrackFinished event.
    /// </summary>
    public class HTrackMouseHandler : HMouseHandler
    {
        private HHandlerRedrawMode handlerRedrawMode;

        protected HTrackMouseHandler()
        {
        }

        protected HMemoryFeatureOverlay ProcessOverlay
        {
            get { return ((HTrackTool)ParentTool).ProcessOverlay; }
        }

        protected HMemoryFeatureOverlay FeatureOverlay
        {
            get { return ((HTrackTool)ParentTool).FeatureOverlay; }
        }

        protected HMemoryFeatureOverlay VerticeOverlay
        {
            get { return ((HTrackTool)ParentTool).VerticeOverlay; }
        }

        protected HHandlerRedrawMode HandlerRedrawMode
        {
            get { return this.handlerRedrawMode; }
            set { this.handlerRedrawMode = value; }
        }

        /// <summary>
        /// Raises the track tool's TrackFinished event; a tracked feature whose finish is canceled is taken away again.
        /// </summary>
        protected virtual void OnTrackFinished(HTrackFinishedEventArgs e)
        {
            ((HTrackTool)ParentTool).OnTrackFinished(e);
            if (e.IsCanceled)
            {
                this.FeatureOverlay.InternalFeatures.Remove(e.TrackedFeature);
            }
        }

        protected override void RedrawCore()
        {
            base.RedrawCore();
            RefreshOverlays(this.HandlerRedrawMode, this.ProcessOverlay, this.FeatureOverlay, this.VerticeOverlay);
        }
    }
}
