namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// Where a control stands on the map; the names are written to the page as they stand.
    /// </summary>
    public enum HControlPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }
}
