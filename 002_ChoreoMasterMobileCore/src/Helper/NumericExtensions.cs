/*
 * Small numeric helpers for clamping, tolerant comparison, rounding, range checks and powers, each
 * standing alone. Several return a fixed fallback for NaN, overflow or a zero divisor instead of
 * throwing.
 */
using System;

namespace ChoreoMasterMobile.Core.Helper
{
    public static class NumericExtensions
    {
        public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T>
        {
            if (val.CompareTo(min) < 0) return min;
            if (val.CompareTo(max) > 0) return max;
            return val;
        }
        /// <summary>
        /// Uses an absolute tolerance of 1e-5, not one relative to the size of the values.
        /// </summary>
        public static bool DoubleEquals(this double a, double b) => Math.Abs(a - b) <= .00001;

        /// <summary>
        /// Convert.ToInt32 rounds half to even, so 2.5 gives 2 and 3.5 gives 4. NaN, infinities and
        /// values outside the int range give 1.
        /// </summary>
        public static int RoundToInt(this double a)
        {
            if (double.IsNaN(a) || double.IsInfinity(a))
                return 1;

            try
            {
                return Convert.ToInt32(a);
            }
            catch
            {
                return 1;
            }
        }



        /// <summary>
        /// Rounds to the nearest 1/ratio: 2.37 with ratio 4 gives round(9.48) = 9, and 9 / 4 =
        /// 2.25.
        /// </summary>
        public static double RoundToRatio(this double value, double ratio) => ratio == 0 ? value : Math.Round(value * ratio) / ratio;


        /// <summary>
        /// The product is non-negative exactly when the value lies inside the range, bounds
        /// included and in either order. For 5 between 10 and 0, (5-10)*(0-5) = 25, so it returns
        /// true.
        /// </summary>
        public static bool IsBetween(this double value, double min, double max) => (value - min) * (max - value) >= 0;
        public static double SquareRoot(this double value) => Math.Sqrt(value);
        public static double Square(this double value) => value * value;
        public static double Cube(this double value) => value * value * value;
        public static double Quart(this double value) => (value.Square()).Square();


        /// <summary>
        /// A zero divisor yields 1 rather than infinity or NaN.
        /// </summary>
        public static double DivideSafe(this double value, double divider) { return divider == 0 ? 1 : (value / divider); }

    }
}
