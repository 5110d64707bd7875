/*
 * Wraps an int that identifies a dancer, and compares and hashes by that int alone. There is no ==
 * operator, so comparisons go through Equals. The TypeConverter attribute sends string keys to
 * IdConverter, which parses the invariant-culture number that ToString writes.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Identifies a dancer. The string conversion lets it serve as a JSON dictionary key.
    /// </summary>
    [TypeConverter(typeof(IdConverter))]
    public struct DancerId : IEquatable<DancerId>
    {
        private readonly int value;

        /// <summary>
        /// Only the explicit casts build one; default(DancerId) holds 0.
        /// </summary>
        private DancerId(int value)
        {
            this.value = value;
        }

        public static explicit operator DancerId(int value) => new DancerId(value);

        public static explicit operator int(DancerId id) => id.value;

        public bool Equals(DancerId other) => value == other.value;

        public override bool Equals(object obj) => obj is DancerId other && Equals(other);

        public override int GetHashCode() => value;

        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
    }
}
