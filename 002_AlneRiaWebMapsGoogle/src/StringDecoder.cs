namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// Gives the JSON keys that the model classes hide. Nothing is decoded here: a key is returned as it is written.
    /// </summary>
    public static class StringDecoder
    {
        public static string Decode(string value)
        {
            return value;
        }
    }
}
