using System;
using System.Windows.Media;

namespace ChoreoMasterMobile.Helper
{
	public static class Contrast
	{
		/// <summary>
		/// sRGB channel linearisation scaled by the channel weight, e.g. 255 gives 1.0 × factor and
		/// 0 gives 0.
		/// </summary>
		public static double ToLuminance(byte value, double factor)
		{
			var channel = Convert.ToDouble(value) / 255.0;

			return factor * (channel <= 0.03928
				? channel / 12.92
				: Math.Pow((channel + 0.055) / 1.055, 2.4));
		}

		/// <summary>
		/// The weights sum to 1, so the result lies in 0..1.
		/// </summary>
		public static double GetLuminance(Color color)
		{
			return
				ToLuminance(color.R, 0.2126) +
				ToLuminance(color.G, 0.7152) +
				ToLuminance(color.B, 0.0722);
		}

		/// <summary>
		///  http://www.w3.org/TR/WCAG20/#contrast-ratiodef
		///  http://www.w3.org/TR/WCAG20/#relativeluminancedef
		///  http://en.wikipedia.org/wiki/Color_luminance 
		///  http://en.wikipedia.org/wiki/Luma_(video)
		/// </summary>
		public static double GetContrastRatio(Color c1, Color c2)
		{
			var luminance1 = GetLuminance(c1);
			var luminance2 = GetLuminance(c2);

			// Ranges from 1 to 21, rounded to one decimal; white against black gives (1 + 0.05) /
			// (0 + 0.05) = 21.
			return Math.Round((Math.Max(luminance1, luminance2) + 0.05) / (Math.Min(luminance1, luminance2) + 0.05) * 10) / 10;
		}

		/// <summary>
		/// Returns White or Black, whichever works best with the given color.
		/// </summary>
		/// <param name="color">The color that needs contrast</param>
		public static Color GetContrastColor(this Color color)
		{
			var whiteContrast = 255;

			//Luma - ITU Rec 601
			const int brightnessCutoff = 105;
			// Brightness is 0..255, so white is chosen when brightness is at most 150. Pure red
			// gives 76, and 255 − 76 = 179 ≥ 105 picks white.
			var brightness = Convert.ToInt32(color.R * 0.299 + color.G * 0.587 + color.B * 0.114);
			if (whiteContrast - brightness >= brightnessCutoff)
				return Colors.White;
			else
				return Colors.Black;
		}

		/// <summary>
		/// Returns the square of the differences between each component of two colors, used for comparison.
		/// </summary>
		public static int GetDifferenceSquared(this Color a, Color b)
		{
			var r = Math.Abs((int) a.R - (int) b.R);
			var g = Math.Abs((int) a.G - (int) b.G);
			var blue = Math.Abs((int) a.B - (int) b.B);
			// At most 3 × 255² = 195075, well within int.
			return r * r + g * g + blue * blue;
		}

		/// <summary>
		/// Returns the inverted color of source, but gives an extra brightness boost to dark colors
		/// if the inversion is too close.
		/// </summary>
		public static Color GetComplementary(this Color source, bool preserveOpacity, bool fullSaturation)
		{
			var newColor = source;
			// The sum is at most 765, so dividing by 3 keeps the average within byte range.
			var average = (byte)((source.R + source.G + source.B) / 3);
			var gray = Math.Abs((int)source.R - average);
			var green = Math.Abs((int)source.G - average);
			var blue = Math.Abs((int)source.B - average);
			// Near-grey colours have almost no hue to rotate, so they are swapped for a fixed
			// colour first.
			if ((gray < 20) && (green < 20) && (blue < 20))
			{
				if (average < 123)
				{
					// for dark colors, lighten by setting blue to 220, green to 230 and red to 50
					newColor.B = 220;
					newColor.G = 230;
					newColor.R = 50;
				}
				else
				{
					// for light colors, darken setting blue to 50
					newColor.R = 255;
					newColor.G = 255;
					newColor.B = 50;
				}
			}

			var a = source.A;
			if (!preserveOpacity)
			{
				// NOTE: preserve opacity (or other transparency) makes colors pretty ugly as soon as they interact
				// with other colors.  Setting preserveOpacity to false will keep alpha from dropping below 0.5
				a = (byte)Math.Max(source.A, (byte)127);
			}

			// Channels stay on the 0..255 scale through the HSB round trip, so the results can be
			// cast straight back to byte, with any fraction truncated.
			var rgb = new RGB { R = newColor.R, G = newColor.G, B = newColor.B };
			var hsb = ConvertToHSB(rgb);
			// Rotates hue by 180° while keeping it in 0..360.
			hsb.H = hsb.H < 180 ? hsb.H + 180 : hsb.H - 180;
			if (fullSaturation == true) hsb.S = 1;
			rgb = ConvertToRGB(hsb);
			return new Color { A = a, R = (byte)rgb.R, G = (byte)rgb.G, B = (byte)rgb.B };
		}

		/// <summary>
		/// Converts HSB to RGB.
		/// </summary>
		/// <remarks>
		/// <see href="http://en.wikipedia.org/wiki/HSL_and_HSV#Converting_to_RGB">Wikipedia</see> and
		/// <see href="http://www.easyrgb.com/index.php?X=MATH&amp;H=21#text21">EasyRGB</see>
		/// explain this conversion in more detail.
		/// </remarks>
		/// <param name="hsb">Struct with Hue, Saturation, and Brightness values.</param>
		/// <returns>Red, Green, and Blue values.</returns>
		internal static RGB ConvertToRGB(HSB hsb)
		{
			var c = hsb.S * hsb.B;
			var x = hsb.H / 60d;
			var temp = (x % 2) - 1;
			if (temp < 0) temp = temp * -1;
			temp = 1 - temp;
			var y = c * temp;
			double dr = 0; double dg = 0; double db = 0;
			// H/60 lies in 0..6; the last branch includes 6 so no hue is left without a sector.
			if ((x >= 0) && (x < 1)) { dr = c; dg = y; }
			else if ((x >= 1) && (x < 2)) { dr = y; dg = c; }
			else if ((x >= 2) && (x < 3)) { dg = c; db = y; }
			else if ((x >= 3) && (x < 4)) { dg = y; db = c; }
			else if ((x >= 4) && (x < 5)) { dr = y; db = c; }
			else if ((x >= 5) && (x <= 6)) { dr = c; db = y; }
			var m = hsb.B - c;
			return new RGB { R = dr + m, G = dg + m, B = db + m };
		}

		/// <summary>
		/// Converts RGB to HSB.
		/// </summary>
		/// <param name="rgb">Struct with Red, Green, and Blue values.</param>
		/// <returns>Hue, Saturation, and Brightness values.</returns>
		/// <seealso cref="ConvertToRGB" />
		/// <seealso href="http://en.wikipedia.org/wiki/HSL_and_HSV#From_RGB" />
		internal static HSB ConvertToHSB(RGB rgb)
		{
			double
				hue;
			var
				r = rgb.R;
			var
				g = rgb.G;
			var
				b = rgb.B;
			var
				max = Max(r, g, b);
			var
				min = Min(r, g, b);
			var
				chroma = max - min;
			// Compute hue
			if (chroma == 0)
				// hue is undefined, technically, but zero is common in implementations
				hue = 0.0;
			else if (max == r)
				hue = (g - b) / chroma;
			else if (max == g)
				hue = (b - r) / chroma + 2;
			else
				hue = (r - g) / chroma + 4;
			hue *= 60;
			//degrees
			// normalize hue
			if (hue < 0)
				hue = hue + 360;
			// Compute brightness
			var
				brightness = max;
			// Compute saturation
			double
				saturation = 0;
			// Brightness is nonzero whenever chroma is, so this never divides by zero.
			if (chroma != 0) saturation = chroma / brightness;
			return new HSB { H = hue, S = saturation, B = brightness };
		}

		private static double Max(double d1, double d2, double d3)
		{
			if (d1 > d2) return Math.Max(d1, d3);
			return Math.Max(d2, d3);
		}

		private static double Min(double d1, double d2, double d3)
		{
			if (d1 < d2) return Math.Min(d1, d3);
			return Math.Min(d2, d3);
		}

		#region Nested type: HSB

		/// <summary>
		/// H in degrees 0..360, S in 0..1, B on the same scale as the RGB input.
		/// </summary>
		internal struct HSB
		{
			internal double H; internal double S; internal double B;
		}

		#endregion

		#region Nested type: RGB

		internal struct RGB
		{
			internal double R; internal double G; internal double B;
		}

		#endregion
	}
}
