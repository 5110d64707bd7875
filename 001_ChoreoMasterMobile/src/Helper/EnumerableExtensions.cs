using System;
using System.Collections.Generic;

namespace ChoreoMasterMobile.Helper
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns an List<T> which contains only the element the method was called on
        /// This method allowes to inline an element into IList<T>-Expressions
        /// </summary>
        public static IList<T> ElementToList<T>(this T obj)
        {
            // A null argument still gives a one-element list holding null, never an empty list.
            return new List<T>() { obj };
        }
        /// <summary>
        /// Add Element Shorthand
        /// </summary>
        public static void Add<T1, T2>(this IList<Tuple<T1, T2>> list, T1 item1, T2 item2)
        {
            // These Add overloads let collection initializers take tuple parts directly, e.g. new
            // List<Tuple<int, string>> { { 1, "a" } }.
            list.Add(Tuple.Create(item1, item2));
        }

        /// <summary>
        /// Add Element Shorthand
        /// </summary>
        public static void Add<T1, T2, T3>(this IList<Tuple<T1, T2, T3>> list, T1 item1, T2 item2, T3 item3)
        {
            list.Add(Tuple.Create(item1, item2, item3));
        }

        /// <summary>
        /// Add Element Shorthand
        /// </summary>
        public static void Add<T1, T2, T3, T4>(this IList<Tuple<T1, T2, T3, T4>> list, T1 item1, T2 item2, T3 item3, T4 item4)
        {
            list.Add(Tuple.Create(item1, item2, item3, item4));
        }
    }
}
