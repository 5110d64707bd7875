/*
 * Holds one dancer's identity, an index and a role, plus display data: name, shortcut, icon and an
 * optional color. DeepClone gives a separate copy that can be edited without changing the
 * original.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Interfaces;
using ChoreoMasterMobile.Core.Json;
using Newtonsoft.Json;
using PropertyChanged;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// IsReference makes Json.NET write each Dancer once and refer back to it wherever it appears
    /// again, so instances shared before saving are still shared after loading.
    /// </summary>
    [JsonObject(IsReference = true)]
    public class Dancer : IDeepCloneable<Dancer>, INotifyPropertyChanged
    {
        public DancerId Index { get; set; }

        public RoleId RoleIndex { get; set; }

        public string Name { get; set; } = string.Empty;

        public string Shortcut { get; set; } = string.Empty;

        public string Icon { get; set; }

        public Paint? Color { get; set; }



        public Dancer(DancerId index, RoleId roleIndex)
        {
            Index = index;
            RoleIndex = roleIndex;
        }



        public Dancer DeepClone()
        {
            // The clone keeps the same index and role and copies the four display properties.
            return new Dancer(this.Index, this.RoleIndex)
            {
                Name = this.Name,
                Shortcut = this.Shortcut,
                Icon = this.Icon,
                Color = this.Color
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
