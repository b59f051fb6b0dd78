/*
 * Selects whether spring motion applies to panning, zooming, both, or neither.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HUseSpringsMode 
    { 
        None = 0, 
        Panning, 
        Zooming, 
        PanningAndZooming 
    }
}
