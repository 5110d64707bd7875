using System;
using System.ComponentModel;
using ResourceLibrary;

namespace Data.Helper
{
    /// <summary>
    /// A Description read from the UI strings: the argument is the resource key. It is looked up on
    /// each read, so the current UI culture applies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        private readonly string resourceKey;

        public LocalizedDescriptionAttribute(string resourceKey)
        {
            this.resourceKey = resourceKey;
        }

        public override string Description => Resources.ResourceManager.GetString(resourceKey, Resources.Culture) ?? resourceKey;
    }
}
