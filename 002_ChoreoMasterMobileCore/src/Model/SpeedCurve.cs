/*
 * Models speed over a movement's fraction 0..1 as the cubic polynomial A, B, C, D. GetWay
 * integrates it from 0, and GetWayScaled scales the curve so that the way at fraction 1 equals 1.
 * FromPoints fits the four coefficients to a start speed, an end speed and two interior points.
 */
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Interfaces;

namespace ChoreoMasterMobile.Core.Model
{
    public class SpeedCurve : IDeepCloneable<SpeedCurve>
    {
        // ax to the power 3 + bx squared + cx + d
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }


        public double GetSpeed(double fraction)
        {
            return A * fraction.Cube() + B * fraction.Square() + C * fraction + D;
        }

        /// <summary>
        /// Definite integral from 0 to fraction; the subtraction cancels any constant term in
        /// GetPrimitive.
        /// </summary>
        public double GetWay(double fraction)
        {
            return GetPrimitive(fraction) - GetPrimitive(0);
        }

        public bool MovesForward()
        {
            return GetWay(1) > 0;
        }

        /// <summary>
        /// If GetWay(1) is 0, the factor becomes infinite under double division.
        /// </summary>
        public SpeedCurve GetWayScaled()
        {
            return GetScaled(1 / GetWay(1));
        }

        protected double GetPrimitive(double x)
        {
            var quart = x.Quart();
            var cube = x.Cube();
            var square = x.Square();
            return A * quart / 4 + B * cube / 3 + C * square / 2 + D * x;
        }

        protected SpeedCurve GetScaled(double x)
        {
            return new SpeedCurve { A = A * x, B = B * x, C = C * x, D = D * x };
        }

        /// <summary>
        /// D is set to y0 and C to y3 - A - B - D, so the speed is y0 at 0 and y3 at 1.
        /// Substituting these leaves two linear equations in A and B, one for each point. The ratio
        /// a_b eliminates B, which yields A; B then follows from p1. Both X values must be other
        /// than 0 and 1. For example, y0 = y3 = 1 with points (0.25, 1) and (0.5, 1) gives A = B =
        /// C = 0 and D = 1.
        /// </summary>
        public static SpeedCurve FromPoints(double y0, Coords p1, Coords p2, double y3)
        {
            double a = y0;

            var a_b = (p1.X.Square() - p1.X) / (p2.X.Square() - p2.X);   // p1.X^2 - p1.X = b (p2.X^2-p2.X)
            var a_c = (p1.Y - p1.X * y3 - a_b * (p2.Y - p2.X * y3) - a * (1 - p1.X - a_b * (1 - p2.X))) / ((p1.X.Cube() - p1.X) - a_b * (p2.X.Cube() - p2.X));
            var b = (p1.Y - p1.X * y3 - a_c * (p1.X.Cube() - p1.X) - a * (1 - p1.X)) / ((p1.X.Square() - p1.X));

            var d = y3 - a_c - b - a;

            return new SpeedCurve { A = a_c, B = b, C = d, D = a };
        }


        public SpeedCurve DeepClone()
        {
            return new SpeedCurve
            {
                A = A,
                B = B,
                C = C,
                D = D,
            };
        }
    }
}
