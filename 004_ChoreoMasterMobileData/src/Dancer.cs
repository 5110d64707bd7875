using System.Windows.Media;
using Newtonsoft.Json;

namespace ChoreoMasterMobile.Data
{
    /// <summary>
    /// Written once in Choreography.Dancers; the positions refer to it, so all scenes share one
    /// instance. Compared by reference (it keys the views of the floor).
    /// </summary>
    [JsonObject(IsReference = true)]
    public class Dancer
    {
        public string Name { get; set; }
        public string Shortcut { get; set; }

        /// <summary>
        /// Resource path of the icon, e.g. "icons/x.png"; null for none.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Null uses the colour of the role.
        /// </summary>
        public Color? Color { get; set; }

        public Role Role { get; set; }

        public Color GetPaintColor() => Color ?? Role?.Color ?? Colors.Black;
    }
}
