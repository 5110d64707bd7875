/*
 * Extension methods that build new collections whose elements are copies made by each element's
 * own DeepClone, for flat sequences, nested sequences, single key-value pairs and dictionaries.
 * The pair-level methods do the per-entry work, and the dictionary overloads select through them
 * and rebuild a new Dictionary, so the source collection itself is left as it was. Every result is
 * built eagerly with ToList or ToDictionary, so later changes to the source do not show up in it.
 */
using System.Collections.Generic;
using System.Linq;

namespace ChoreoMasterMobile.Core.Helper
{

    public static class DeepCloneListExtensions
    {

        /// <summary>
        /// A null element throws when DeepClone is called on it. An empty source gives an empty
        /// list.
        /// </summary>
        public static IList<T> DeepClone<T>(this IEnumerable<T> l)
            where T : Interfaces.IDeepCloneable<T>
            => l.Select(e => e.DeepClone()).ToList();


        /// <summary>
        /// Returns a Pairs with the keys and values deep cloned.
        /// </summary>
        public static KeyValuePair<TKey, TValue> DeepCloneEverything<TKey, TValue>(this KeyValuePair<TKey, TValue> d)
            where TKey : Interfaces.IDeepCloneable<TKey>
            where TValue : Interfaces.IDeepCloneable<TValue>
            => new KeyValuePair<TKey, TValue>(d.Key.DeepClone(), d.Value.DeepClone());

        /// <summary>
        /// Returns a new dictionary with keys and values deep cloned.
        /// </summary>
        public static IDictionary<TKey, TValue> DeepCloneEverything<TKey, TValue>(this IDictionary<TKey, TValue> d)
            where TKey : Interfaces.IDeepCloneable<TKey>
            where TValue : Interfaces.IDeepCloneable<TValue>
            => d.Select(e => e.DeepCloneEverything()).ToDictionary(e => e.Key, e => e.Value);

        /// <summary>
        /// The new dictionary uses the default comparer for TKey, not any comparer the source had.
        /// If TKey compares by reference, lookups with the original key objects miss, because only
        /// the cloned keys are stored.
        /// </summary>
        public static IReadOnlyDictionary<TKey, TValue> DeepCloneEverything<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> d)
            where TKey : Interfaces.IDeepCloneable<TKey>
            where TValue : Interfaces.IDeepCloneable<TValue>
            => d.Select(e => e.DeepCloneEverything()).ToDictionary(e => e.Key, e => e.Value);


        /// <summary>
        /// Returns a Pairs with the values deep cloned.
        /// </summary>
        public static KeyValuePair<TKey, TValue> DeepCloneValues<TKey, TValue>(this KeyValuePair<TKey, TValue> d)
            where TValue : Interfaces.IDeepCloneable<TValue>
            => new KeyValuePair<TKey, TValue>(d.Key, d.Value.DeepClone());

        /// <summary>
        /// Returns a new dictionary with the values deep cloned.
        /// </summary>
        public static IDictionary<TKey, TValue> DeepCloneValues<TKey, TValue>(this IDictionary<TKey, TValue> d)
            where TValue : Interfaces.IDeepCloneable<TValue>
            => d.Select(e => e.DeepCloneValues()).ToDictionary(e => e.Key, e => e.Value);

        /// <summary>
        /// Keys are carried over unchanged and only values are cloned, so the original key objects
        /// still find their entries. The result still uses the default comparer rather than the
        /// source's.
        /// </summary>
        public static IReadOnlyDictionary<TKey, TValue> DeepCloneValues<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> d)
            where TValue : Interfaces.IDeepCloneable<TValue>
            => d.Select(e => e.DeepCloneValues()).ToDictionary(e => e.Key, e => e.Value);

        /// <summary>
        /// Each inner sequence goes through DeepClone above, so the result is a new List of new
        /// Lists. An empty outer sequence gives an empty list.
        /// </summary>
        public static IList<IList<T>> DeepCloneRecursive<T>(this IEnumerable<IEnumerable<T>> l)
            where T : Interfaces.IDeepCloneable<T> => l.Select(e => e.DeepClone()).ToList();
    }
}
