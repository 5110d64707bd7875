using System;
using System.Globalization;
using ChoreoMasterMobile.Core.Json;
using Newtonsoft.Json;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// An ARGB colour, written as "#AARRGGBB" (the form the desktop program stores colours in).
    /// </summary>
    [JsonConverter(typeof(PaintSerializer))]
    public struct Paint : IEquatable<Paint>
    {
        public static Paint Black => new Paint(255, 0, 0, 0);
        public static Paint LightGray => new Paint(255, 211, 211, 211);

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public Paint(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        /// <summary>
        /// Same colour with another alpha.
        /// </summary>
        public Paint(Paint paint, byte alpha) : this(alpha, paint.R, paint.G, paint.B) { }

        /// <summary>
        /// Parses "#AARRGGBB" or "#RRGGBB" (opaque). Null or empty gives transparent black.
        /// </summary>
        public Paint(string hex) : this(ParseArgb(hex)) { }

        private Paint(uint argb) : this((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb) { }

        private static uint ParseArgb(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return 0;
            var digits = hex.TrimStart('#');
            var argb = uint.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return digits.Length == 6 ? argb | 0xFF000000 : argb;
        }

        public bool Equals(Paint other) => A == other.A && R == other.R && G == other.G && B == other.B;

        public override bool Equals(object obj) => obj is Paint other && Equals(other);

        public override int GetHashCode() => (A << 24) | (R << 16) | (G << 8) | B;

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }
}
