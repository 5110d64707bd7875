using ChoreoMasterMobile.Core.Interfaces;

namespace ChoreoMasterMobile.Core.Model
{
    public class Role : IDeepCloneable<Role>
    {
        public string Name { get; set; }

        /// <summary>
        /// Null leaves the colour to the settings' default dancer colour.
        /// </summary>
        public Paint? Color { get; set; }

        public RoleId Index { get; set; }

        public Role DeepClone() => new Role { Name = Name, Color = Color, Index = Index };
    }
}
