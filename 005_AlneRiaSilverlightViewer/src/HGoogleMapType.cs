/*
 * Lists selectable map styles: roadmap, mobile, satellite, terrain and hybrid.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HGoogleMapType 
    { 
        Roadmap, 
        Mobile, 
        Satellite, 
        Terrain, 
        Hybrid 
    }
}
