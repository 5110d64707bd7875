/*
 * Wraps an int that identifies a role. Unlike DancerId, it defines ==, !=, < and > and
 * IComparable, so roles can be sorted and compared directly. Equality, hash and order all use the
 * one int, and ToString writes the invariant-culture number that IdConverter reads back from JSON
 * keys.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Identifies a role; 0 is the first role. Ordered by its number, and convertible from a string
    /// so it can serve as a JSON dictionary key.
    /// </summary>
    [TypeConverter(typeof(IdConverter))]
    public struct RoleId : IEquatable<RoleId>, IComparable<RoleId>, IComparable
    {
        /// <summary>
        /// Equal to default(RoleId) and to (RoleId)0.
        /// </summary>
        public static readonly RoleId Default = new RoleId(0);

        private readonly int value;

        private RoleId(int value)
        {
            this.value = value;
        }

        public static explicit operator RoleId(int value) => new RoleId(value);

        public static explicit operator int(RoleId id) => id.value;

        public static bool operator ==(RoleId a, RoleId b) => a.value == b.value;

        public static bool operator !=(RoleId a, RoleId b) => a.value != b.value;

        public static bool operator <(RoleId a, RoleId b) => a.value < b.value;

        public static bool operator >(RoleId a, RoleId b) => a.value > b.value;

        public bool Equals(RoleId other) => value == other.value;

        public override bool Equals(object obj) => obj is RoleId other && Equals(other);

        public override int GetHashCode() => value;

        public int CompareTo(RoleId other) => value.CompareTo(other.value);

        /// <summary>
        /// The unboxing cast throws for null or for an object that is not a RoleId.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((RoleId)obj);

        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);
    }
}
