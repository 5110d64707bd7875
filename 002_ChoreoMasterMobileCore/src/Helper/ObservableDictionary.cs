/*
 * Wraps a Dictionary and reports each write made through Add or the indexer as a PropertyChanged
 * event, which carries the key and the new value in DictionaryValueChangedEventArgs. Reads,
 * enumeration, Remove and Clear go straight to the inner dictionary and raise nothing.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ChoreoMasterMobile.Core.Interfaces;
using PropertyChanged;

namespace ChoreoMasterMobile.Core.Helper
{
    /// <summary>
    /// A dictionary that raises PropertyChanged with DictionaryValueChangedEventArgs whenever a value
    /// is added or set.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly Dictionary<TKey, TValue> inner;

        public ObservableDictionary()
        {
            inner = new Dictionary<TKey, TValue>();
        }

        public ObservableDictionary(IDictionary<TKey, TValue> dictionary)
        {
            // Copies the given entries, so later changes to either dictionary do not show in the
            // other, and the copy raises no events.
            inner = new Dictionary<TKey, TValue>(dictionary);
        }

        [SuppressPropertyChangedWarnings]
        public TValue this[TKey key]
        {
            get => inner[key];
            // Notifies on adding and on overwriting alike, even when the stored value is
            // unchanged.
            set
            {
                inner[key] = value;
                PropertyChanged?.Invoke(this, new DictionaryValueChangedEventArgs<TKey, TValue>(key, value));
            }
        }

        /// <summary>
        /// Live views of the inner collections, not snapshots.
        /// </summary>
        public ICollection<TKey> Keys => inner.Keys;

        public ICollection<TValue> Values => inner.Values;

        public int Count => inner.Count;

        public bool IsReadOnly => false;

        public void Add(TKey key, TValue value)
        {
            // A duplicate key throws here, before any event is raised.
            inner.Add(key, value);
            PropertyChanged?.Invoke(this, new DictionaryValueChangedEventArgs<TKey, TValue>(key, value));
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public bool ContainsKey(TKey key) => inner.ContainsKey(key);

        public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)inner).Contains(item);

        public bool TryGetValue(TKey key, out TValue value) => inner.TryGetValue(key, out value);

        /// <summary>
        /// Removal raises no PropertyChanged, so listeners see only writes.
        /// </summary>
        public bool Remove(TKey key) => inner.Remove(key);

        public bool Remove(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>)inner).Remove(item);

        public void Clear() => inner.Clear();

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => ((ICollection<KeyValuePair<TKey, TValue>>)inner).CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => inner.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
