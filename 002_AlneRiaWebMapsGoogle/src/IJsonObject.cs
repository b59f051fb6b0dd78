namespace AlneRia.WebMaps.Google
{
    using System.Text;

    /// <summary>
    /// An object that writes itself as a JSON object for the page script.
    /// </summary>
    public interface IJsonObject
    {
        void WriteJson(StringBuilder json);
    }
}
