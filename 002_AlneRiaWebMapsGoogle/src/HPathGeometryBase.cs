namespace AlneRia.WebMaps.Google
{
    using System;
    using System.Text;

    /// <summary>
    /// The base of the geometries (paths) drawn on the map.
    /// </summary>
    [Serializable]
    public abstract class HPathGeometryBase : IJsonObject
    {
        public abstract void WriteJson(StringBuilder json);
    }
}
