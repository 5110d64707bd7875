using System;

namespace ChoreoMasterMobile.Helper
{
	public static class DoubleHelper
	{
		/// <summary>
		/// Rounds a double to the nearest value with a given precision
		/// </summary>
		/// <param name="precision">Precision to round to, e.g. 0.1</param>
		public static double Round(this double value, double precision)
		{
			// Math.Round rounds midpoints to even. Example: 7.3 at precision 0.5 gives 14.6, then
			// 15, then 7.5.
			return Math.Round(value/precision)*precision;
		}

		public static double AsNiceAngle(this double value)
		{
			// Maps into (−180, 180]: 270 becomes −90, −190 becomes 170, and 180 stays 180.
			var a = value % 360;
			if (a < 0) a += 360;
			if (a > 180) a -= 360;
			return a;
		}
	}
}
