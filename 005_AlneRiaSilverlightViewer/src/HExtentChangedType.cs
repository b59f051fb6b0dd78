/*
 * Tells which user action, if any, changed the map extent.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HExtentChangedType 
    { 
        None = 0, 
        Pan, 
        TrackZoomIn, 
        DoubleClickZoomIn, 
        MouseWheelZoom 
    }
}
