using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Helper
{
    /// <summary>
    /// The smallest circle that encloses a set of points (Welzl's idea, iterative form): a point
    /// outside the circle found so far must lie on the boundary of the circle for the points up to
    /// it, so that circle is rebuilt through one, two or three boundary points.
    /// </summary>
    public static class SmallestEnclosingCircleHelper
    {
        /// <summary>
        /// No points give a circle with a negative radius, which contains nothing.
        /// </summary>
        public static Circle MakeCircleEnclosing(IEnumerable<Coords> coords)
        {
            var points = coords.ToList();
            var circle = new Circle(Coords.Origin, -1);
            for (var i = 0; i < points.Count; i++)
            {
                if (!circle.Contains(points[i]))
                    circle = MakeCircleThrough(points, i, points[i]);
            }
            return circle;
        }

        // The smallest circle with p on its boundary that encloses points[0..end).
        private static Circle MakeCircleThrough(IList<Coords> points, int end, Coords p)
        {
            var circle = new Circle(p, 0);
            for (var i = 0; i < end; i++)
            {
                if (!circle.Contains(points[i]))
                    circle = MakeCircleThrough(points, i, p, points[i]);
            }
            return circle;
        }

        // The smallest circle with p and q on its boundary that encloses points[0..end).
        private static Circle MakeCircleThrough(IList<Coords> points, int end, Coords p, Coords q)
        {
            var circle = MakeDiameter(p, q);
            for (var i = 0; i < end; i++)
            {
                if (!circle.Contains(points[i]))
                    circle = MakeCircumcircle(p, q, points[i]);
            }
            return circle;
        }

        private static Circle MakeDiameter(Coords a, Coords b)
            => new Circle(0.5 * (a + b), a.Distance(b) / 2);

        private static Circle MakeCircumcircle(Coords a, Coords b, Coords c)
        {
            var ab = b - a;
            var ac = c - a;
            var d = 2 * ab.Cross(ac);
            if (d == 0)
            {
                // Collinear: the two points farthest apart span the circle.
                return new[] { MakeDiameter(a, b), MakeDiameter(a, c), MakeDiameter(b, c) }
                    .OrderByDescending(circle => circle.Radius).First();
            }
            var center = a + new Coords(
                (ac.Y * ab.LengthSquared() - ab.Y * ac.LengthSquared()) / d,
                (ab.X * ac.LengthSquared() - ac.X * ab.LengthSquared()) / d);
            return new Circle(center, center.Distance(a));
        }
    }
}
