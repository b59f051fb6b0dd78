/*
 * A collection of IKey items indexed by their ID string, so KeyedCollection supplies lookup by key
 * and rejects duplicate keys.
 */
using System.Collections.ObjectModel;

namespace AlneRia.WebMaps.Google
{
    /// <summary>
    /// 键值的接口.
    /// </summary>
    public interface IKey
    {
        string ID { get; }
    }

    /// <summary>
    /// 键值集合.
    /// </summary>
    public class HKeyedCollection<T> : KeyedCollection<string, T>
        where T : IKey
    {
        protected override string GetKeyForItem(T item)
        {
            return item.ID;
        }
    }
}
