using System.Collections.Generic;

namespace ChoreoMasterMobile.Core.Helper
{
    /// <summary>
    /// Read through IDictionary, the indexer creates, stores and returns a new value for a missing
    /// key, so callers can write dict[key] += handler. TryGetValue creates nothing.
    /// </summary>
    public class NewValueDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IDictionary<TKey, TValue>
        where TValue : new()
    {
        TValue IDictionary<TKey, TValue>.this[TKey key]
        {
            get => this.GetOrAddNew(key);
            set => this[key] = value;
        }
    }
}
