/*
 * General helpers over sequences, dictionaries and linked-list nodes: index pairing, conversions,
 * membership tests, dictionary defaults, value swaps, ordering, neighbour pairing and a linear
 * IndexOf. Most are thin wrappers over System.Linq. SelectWithNext uses MoreLinq's ZipLongest for
 * its padded mode. Methods returning IEnumerable stay lazy, while those returning a HashSet or
 * Dictionary enumerate their input at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

namespace ChoreoMasterMobile.Core.Helper
{
    public static class EnumerableExtensions
    {
        // Tuples get indexes
        public static IEnumerable<(int, T)> IndexTuples<T>(this IEnumerable<T> ts)
            => ts.Select((t, idx) => (idx, t));


        // Natural numbers
        public static IEnumerable<int> NaturalNumbers()
        {
            // Never ends, so callers must bound it with Take, Zip or similar. In the default
            // unchecked context the counter wraps to negative values after int.MaxValue.
            var i = 0;
            while (true) yield return i++;
        }


        // Conversion

        public static IEnumerable<T> ToEnumerable<T>(this T element) { yield return element; }

        /// <summary>
        /// Duplicates collapse under the default equality comparer for T.
        /// </summary>
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> ts) => new HashSet<T>(ts);

        public static HashSet<T> SingleToHashSet<T>(this T t) => new HashSet<T> { t };


        // Conditions
        public static bool In<T>(this T t, params T[] values) => values.Contains(t);

        /// <summary>
        /// A node that belongs to no list also has null Previous and Next, so it counts as both
        /// first and last.
        /// </summary>
        public static bool IsFirst<T>(this LinkedListNode<T> node) => node.Previous is null;
        public static bool IsLast<T>(this LinkedListNode<T> node) => node.Next is null;

        // Default Values
        /// <summary>
        /// Returns the value if exists else it creates a new instance, adds it and returns it.
        /// </summary>
        public static TValue GetOrAddNew<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
            where TValue : new()
        {
            // On a miss the new instance is stored, so later calls return that same object rather
            // than creating another.
            if (!dict.TryGetValue(key, out var value))
            {
                value = new TValue();
                dict.Add(key, value);
            }
            return value;
        }

        /// <summary>
        /// Returns the value if exists, else it returns the default value.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
        {
            // The bool result is ignored. On a miss the out value is default(TValue), for example
            // 0 or null, so a stored default cannot be told apart from a missing key.
            dict.TryGetValue(key, out var value);
            return value;
        }




        /// <summary>
        /// Stores obj into other and returns other's old value. With a = 1 and b = 2, a =
        /// a.Swap(ref b) leaves a = 2 and b = 1.
        /// </summary>
        public static T Swap<T>(this T obj, ref T other)
        {
            var original = other;
            other = obj;
            return original;
        }

        /// <summary>
        /// Generates a dictionary for each key using the given function.
        /// </summary>
        public static IDictionary<TKey, TValue> ToDictionaryValues<TKey, TValue>(this IEnumerable<TKey> keys, Func<TKey, TValue> valueFunc)
            => keys.ToDictionary(k => k, k => valueFunc(k));

        /// <summary>
        /// Generates a dictionary, mapping the dictionary values.
        /// </summary>
        public static IDictionary<TKey, TNewValue>
            ToDictionaryValues<TKey, TOldValue, TNewValue>(this IDictionary<TKey, TOldValue> dict, Func<TOldValue, TNewValue> valueFunc)
            => dict.ToDictionary(d => d.Key, d => valueFunc(d.Value));

        public static IEnumerable<T> Order<T>(this IEnumerable<T> ts) => ts.OrderBy(t => t);

        public static IEnumerable<T> OrderDescending<T>(this IEnumerable<T> ts) => ts.OrderByDescending(t => t);

        /// <summary>
        /// Reads through the indexer, so a missing key throws instead of returning a default entry.
        /// </summary>
        public static KeyValuePair<TKey, TValue> GetEntry<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
            => new KeyValuePair<TKey, TValue>(key, dictionary[key]);

        /// <summary>
        /// Pairs each element with its successor. For 1, 2, 3 and (a, b) =&gt; a + b this gives 3,
        /// 5. With longest set, the last element is also paired with default, adding 3 + 0 = 3. The
        /// source is enumerated twice, so it must be repeatable.
        /// </summary>
        public static IEnumerable<TOut> SelectWithNext<TIn, TOut>(this IEnumerable<TIn> ts, Func<TIn, TIn, TOut> func, bool longest = false)
            => !longest ? ts.Zip(ts.Skip(1), func) : ts.ZipLongest(ts.Skip(1), func);


        public static void SwapValues<TKey, TValue>(this IDictionary<TKey, TValue> dict, (TKey a, TKey b) keys)
        {
            // Both keys are read before anything is written, so a missing key throws with the
            // dictionary unchanged. Passing the same key twice changes nothing.
            var tmp = dict[keys.a];
            dict[keys.a] = dict[keys.b];
            dict[keys.b] = tmp;
        }


        public static void SwapValues<TKey, TValue>(this IDictionary<TKey, TValue> dict, IEnumerable<(TKey a, TKey b)> keys)
        {
            // Swaps run in order and build on each other. Starting from a=A, b=B, c=C, the swaps
            // (a,b) then (b,c) leave a=B, b=C, c=A.
            foreach (var key in keys)
                SwapValues(dict, key);
        }

        public static class Tuple
        {
            public static System.Tuple<T1, T2> Create<T1, T2>(T1 t1, T2 t2) => new System.Tuple<T1, T2>(t1, t2);
        }

        /// <summary>
        /// Stops at the end of the shorter sequence, and any extra elements of the longer one are
        /// dropped.
        /// </summary>
        public static IEnumerable<(T1, T2)> Zip<T1, T2>(this IEnumerable<T1> first, IEnumerable<T2> second)
            => first.Zip(second, (a, b) => (a, b));


        /// <summary>
        /// This extension provides a similar method to IndexOf, on all `IEnumerable`
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T value) => IndexOf(source, value, EqualityComparer<T>.Default);

        /// <summary>
        /// Scans from the start and returns the zero-based position of the first match, so 'c' in
        /// a, b, c gives 2. It stops there, so an endless source is fine if the value occurs.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, T value, IEqualityComparer<T> comparer)
        {
            var index = 0;

            foreach (var item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return index;
                }

                index++;
            }

            // Also reached for an empty source.
            return -1; // no match found
        }
    }
}
