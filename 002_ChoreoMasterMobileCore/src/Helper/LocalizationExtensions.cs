/*
 * Lets a format string call the invariant formatter as an extension method.
 */
namespace ChoreoMasterMobile.Core.Helper
{
    public static class LocalizationExtensions
    {
        public static string FormatInvariant(this string s, params object[] args) => InvariantString.Format(s, args);
    }
}
