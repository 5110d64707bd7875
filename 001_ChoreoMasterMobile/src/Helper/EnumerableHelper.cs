using System;
using System.Collections.Generic;
using System.Linq;

namespace ChoreoMasterMobile.Helper
{
    public static class EnumerableHelper
    {
        /// <summary>
        /// Concatenate enumerables together (like Enumerable.Concat)
        /// </summary>
        public static IEnumerable<T> Concat<T>(IEnumerable<T> a, IEnumerable<T> b)
        {
            // Extension-call syntax binds to Enumerable.Concat, not this method, so there is no
            // recursion.
            return a.Concat(b);
        }

        /// <summary>
        /// Defines a binary CartesianFunction for enumerations with two different types
        /// </summary>
        public static Func<IEnumerable<T1>, IEnumerable<T2>, IEnumerable<TResult>> Cartesian<T1, T2, TResult>(Func<T1, T2, TResult> combinator)
        {
            // Lazy; b is enumerated again for each element of a, so it must be repeatable.
            // a={1,2}, b={x,y} gives (1,x),(1,y),(2,x),(2,y).
            return (a, b) => a.SelectMany(_ => b, combinator);
        }

        /// <summary>
        /// Defines a binary CartesianFunction for enumerations with the same type
        /// </summary>
        public static Func<IEnumerable<T>, IEnumerable<T>, IEnumerable<TResult>> Cartesian<T, TResult>(Func<T, T, TResult> combinator)
        {
            return (a, b) => a.SelectMany(_ => b, combinator);
        }

        /// <summary>
        /// Cartesian product of to types versus a tuple
        /// </summary>
        public static IEnumerable<Tuple<T1, T2>> CartesianTuple<T1, T2>(IEnumerable<T1> a, IEnumerable<T2> b)
        {
            return Cartesian<T1, T2, Tuple<T1, T2>>((x, y) => Tuple.Create(x, y)).Invoke(a, b);
        }

        /// <summary>
        /// Takes the cartesian concatenation of two enumerables.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> CartesianConcat<T>(IEnumerable<IEnumerable<T>> a, IEnumerable<IEnumerable<T>> b)
        {
            // Each result joins one a-sequence with one b-sequence: {[1],[2]} with {[3]} gives
            // [1,3],[2,3].
            return Cartesian<IEnumerable<T>, IEnumerable<T>, IEnumerable<T>>(Concat).Invoke(a, b);
        }

        /// <summary>
        /// Shorthand for generating a list
        /// </summary>
        public static IEnumerable<T> List<T>(params T[] elements)
        {
            // The params array itself is returned, not a copy.
            return elements;
        }
    }

}
