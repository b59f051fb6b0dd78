/*
 * Selects whether the track overlay, the history overlay, or both are redrawn.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HHandlerRedrawMode 
    { 
        RedrawBoth, 
        RedrawTrackOverlay, 
        RedrawHistoryOverlay 
    }
}
