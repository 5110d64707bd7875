/*
 * Formats through the invariant culture, so output is the same whatever the device locale.
 */
using System.Globalization;

namespace ChoreoMasterMobile.Core.Helper
{
    public static class InvariantString
    {
        public static string Format(string s, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, s, args);
        }

    }
}
