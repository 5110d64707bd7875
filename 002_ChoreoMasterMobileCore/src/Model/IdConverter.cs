/*
 * Turns a numeric string into a DancerId or RoleId, depending on the type it was built for; any
 * other source goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Reads a DancerId or RoleId from its number as a string (JSON dictionary keys).
    /// </summary>
    public class IdConverter : TypeConverter
    {
        private readonly Type idType;

        /// <summary>
        /// TypeDescriptor passes in the attributed struct type, because this constructor takes a
        /// Type.
        /// </summary>
        public IdConverter(Type idType)
        {
            this.idType = idType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string s))
                return base.ConvertFrom(context, culture, value);
            // Uses the invariant culture, so "12" gives 12 under any UI culture; non-numeric or
            // out-of-range text throws.
            var number = int.Parse(s, CultureInfo.InvariantCulture);
            // Any idType other than RoleId gives a DancerId; the object cast lets both branches
            // share one result type.
            return idType == typeof(RoleId) ? (object)(RoleId)number : (DancerId)number;
        }
    }
}
