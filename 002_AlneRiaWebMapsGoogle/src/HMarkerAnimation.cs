namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// How a marker is animated.
    /// </summary>
    public enum HMarkerAnimation
    {
        None,
        Bounce,
        Drop,
    }
}
