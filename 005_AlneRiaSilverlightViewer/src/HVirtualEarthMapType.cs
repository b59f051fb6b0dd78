/*
 * Map display styles: plain map, satellite imagery, or hybrid of the two.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HVirtualEarthMapType 
    { 
        Map, 
        Satellite, 
        Hybrid 
    }
}
