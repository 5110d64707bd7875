/*
 * Averages Coords component by component and turns a single length into a square Coords.
 */
using System.Linq;

namespace ChoreoMasterMobile.Core.Model {
    using System.Collections.Generic;

    public static class CoordsExtensions {
        /// <summary>
        /// X and Y are averaged separately, so (0,0) and (2,4) give (1,2); the sequence is
        /// enumerated twice, and an empty one makes Average throw.
        /// </summary>
        public static Coords Average(this IEnumerable<Coords> points)
            => new Coords(points.Average(p => p.X), points.Average(p => p.Y));

        public static Coords Average<T>(this IEnumerable<T> ts, System.Func<T, Coords> pointFunc)
            => ts.Select(t => pointFunc(t)).Average();

        public static Coords ToSquare(this double length) => new Coords(length, length);
    }
}
