using System;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Interfaces;

namespace ChoreoMasterMobile.Core.Model
{
    public class Scene : IDeepCloneable<Scene>
    {
        public string Name { get; set; }

        public TimeSpan? Timestamp { get; set; }

        public string Text { get; set; }

        public bool FixedPositions { get; set; }

        public Paint? Color { get; set; }

        public ObservableDictionary<DancerId, Position> Positions { get; set; } = new ObservableDictionary<DancerId, Position>();

        public Scene DeepClone() => new Scene
        {
            Name = Name,
            Timestamp = Timestamp,
            Text = Text,
            FixedPositions = FixedPositions,
            Color = Color,
            Positions = new ObservableDictionary<DancerId, Position>(Positions.DeepCloneValues())
        };

        /// <summary>
        /// A copy to insert as a new scene: own positions, and no time, since the copy does not
        /// happen at the same moment.
        /// </summary>
        public Scene CopyScene()
        {
            var copy = DeepClone();
            copy.Timestamp = null;
            return copy;
        }

        /// <summary>
        /// The positions of the given dancers; dancers without a position in this scene are left out.
        /// </summary>
        public IDictionary<DancerId, Position> GetDancerPositions(IEnumerable<DancerId> dancers)
            => dancers.Where(Positions.ContainsKey).ToDictionary(d => d, d => Positions[d]);
    }
}
