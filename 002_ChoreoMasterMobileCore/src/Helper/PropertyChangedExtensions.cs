using System.ComponentModel;

namespace ChoreoMasterMobile.Core.Helper
{
    public static class PropertyChangedExtensions
    {
        /// <summary>
        /// Raises the event once per property name.
        /// </summary>
        public static void Invoke(this PropertyChangedEventHandler handler, object sender, params string[] propertyNames)
        {
            foreach (var name in propertyNames)
                handler(sender, new PropertyChangedEventArgs(name));
        }
    }
}
