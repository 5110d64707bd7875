/*
 * A circle given by centre and radius that tests whether points lie inside it, with a tiny
 * tolerance at the boundary.
 */
namespace ChoreoMasterMobile.Core.Model
{
    using ChoreoMasterMobile.Core.Helper;
    using System;
    using System.Collections.Generic;

    public struct Circle
    {
        /// <summary>
        /// Enlarges the radius by a relative 1e-14, so points on the boundary up to rounding error
        /// still count as inside.
        /// </summary>
        const Double MULTIPLICATIVE_EPSILON = 1.00000000000001;

        public System.Double Radius;
        public Coords Center;

        public Circle(Coords center, Double radius)
        {
            Center = center;
            Radius = radius;
        }

        public Boolean Contains(Coords coords)
        {
            // A negative radius contains no point. Otherwise Center % coords is compared with the
            // square of the enlarged radius.
            return Radius >= 0
                && Center % coords <= (Radius * MULTIPLICATIVE_EPSILON).Square();
        }

        public Boolean Contains(ICollection<Coords> coords)
        {
            // An empty collection yields true.
            foreach (var c in coords)
            {
                if (!Contains(c))
                    return false;
            }
            return true;
        }

        public Circle GetExpanded(Double value)
        {
            return new Circle(Center, Radius + value);
        }

        public override String ToString()
        {
            return $"{Center} ° {Radius}";
        }
    }
}
