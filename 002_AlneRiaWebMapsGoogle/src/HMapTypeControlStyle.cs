namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// How the map type control shows the map types.
    /// </summary>
    public enum HMapTypeControlStyle
    {
        Default,
        HorizontalBar,
        DropdownMenu,
    }
}
