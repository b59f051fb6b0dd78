/*
 * Shapes a track can capture, with explicit numbers starting at None as zero.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HTrackMode
    {
        None = 0,
        Point = 1,
        LineString = 2,
        Polygon = 3,
        Rectangle = 4,
        Square = 5,
        Circle = 6,
        Ellipse = 7
    }
}
