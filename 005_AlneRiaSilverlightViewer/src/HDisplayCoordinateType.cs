/*
 * Chooses how coordinates are shown: longitude first, latitude first, or degrees-minutes-seconds.
 */
namespace AlneRia.SilverlightViewer
{
    public enum HDisplayCoordinateType 
    { 
        LongitudeLatitude = 0, 
        LatitudeLongitude, 
        DegreesMinutesSeconds 
    }
}
