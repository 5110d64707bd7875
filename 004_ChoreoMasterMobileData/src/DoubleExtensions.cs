/*
 * Extension helpers that clamp any comparable value, compare doubles, points and vectors within a
 * fixed tolerance, and snap a double to a grid of fractions.
 */
using System;
using System.Windows;

namespace ChoreoMasterMobile.Data {
   public static class DoubleExtensions {
      public static T Clamp<T>(this T val, T min, T max) where T : IComparable<T> {
         if (val.CompareTo(min) < 0) {
            return min;
         }

         // Min is tested first, so 5.Clamp(0, 3) returns 3 and -1.Clamp(0, 3) returns 0.
         return val.CompareTo(max) > 0 ? max : val;
      }

      public static bool DoubleEquals(this Point a,
                                      Point b) =>
         DoubleEquals(a.X, b.X) && DoubleEquals(a.Y, b.Y);

      public static bool DoubleEquals(this Vector a,
                                      Vector b) =>
         DoubleEquals(a.X, b.X) && DoubleEquals(a.Y, b.Y);

      /// <summary>
      /// Differences up to 0.00001 count as equal, and the Point and Vector overloads apply this
      /// per axis.
      /// </summary>
      public static bool DoubleEquals(this double a,
                                      double b) => Math.Abs(a-b) <= 0.00001;

      public static double RoundToRatio(this double val,
                                        int ratio) {
         // Example: 2.37 with ratio 4 gives Math.Round(9.48) = 9, then 9 / 4 = 2.25.
         return Math.Round(val*ratio)/ratio;
      }
   }
}
