namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// Google map types; the names are written to the page as they stand.
    /// </summary>
    public enum HMapType
    {
        RoadMap,
        Hybrid,
        Satellite,
        Terrain,
    }
}
