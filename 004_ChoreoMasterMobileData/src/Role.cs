/*
 * A named, colored role with a stacking order; JSON stores it by reference, so repeated references
 * resolve to one instance.
 */
using System.Windows.Media;
using ChoreoMasterMobile.Core;
using Newtonsoft.Json;
using ResourceLibrary;

namespace ChoreoMasterMobile.Data
{
    [JsonObject(IsReference = true)]
    public class Role : IDeepCloneable<Role>
    {
        public string Name { get; set; } = Resources.Rolle;
        public Color Color { get; set; } = Colors.Black;
        public int ZIndex = 0;

        /// <summary>
        /// The clone is a new instance, so JSON references no longer tie it to the original.
        /// </summary>
        public Role DeepClone()
        {
            return new Role
            {
                Name = (string) Name.Clone(),
                Color = Color,
                ZIndex = ZIndex
            };
        }
    }
}
