/*
 * A scene is a named, optionally timestamped set of positions with free text. It keeps a lazily
 * built lookup from dancer to position, which InvalidateDancers must clear after Positions or
 * their dancers change. Two scenes animate into one another only when both have timestamps and
 * this one comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data.Helper;
using ChoreoMasterMobile.Core.Helper;
using Newtonsoft.Json;
using ResourceLibrary;

namespace ChoreoMasterMobile.Data
{
    public enum FrontPosition
    {
        [LocalizedDescription("_Oben")]
        Top = 0,

        [LocalizedDescription("_Rechts")]
        Right = 1,

        [LocalizedDescription("_Unten")]
        Bottom = 2,

        [LocalizedDescription("_Links")]
        Left = 3
    }

    public class Scene : IDeepCloneable<Scene>
    {
        public string Name { get; set; } = Resources.Bild;
        public TimeSpan? Timestamp { get; set; }
        public IList<Position> Positions = new List<Position>();
        public string Text { get; set; } = string.Empty;
        public bool FixedPositions { get; set; } = true;
        [JsonIgnore]
        private IDictionary<Dancer, Position> dancersToPositions;

        [JsonIgnore]
        public IDictionary<Dancer, Position> DancersToPositions
        {
            // Built from Positions on first read; ToDictionary throws if two positions share a
            // dancer or one has no dancer.
            get { return dancersToPositions ?? (dancersToPositions = Positions.ToDictionary(p => p.Dancer)); }
        }

        public void InvalidateDancers()
        {
            dancersToPositions = null;
        }

        /// <summary>
        /// The clone starts with no cached lookup and builds its own from its copied positions.
        /// </summary>
        public Scene DeepClone()
        {
            return new Scene
            {
                Name = Name,
                Text = Text,
                Timestamp = Timestamp,
                Positions = Positions.DeepClone(),
                FixedPositions = FixedPositions
            };
        }

        public bool HasAnimation(Scene nextScene)
        {
            return Timestamp != null && nextScene.Timestamp != null && Timestamp < nextScene.Timestamp;
        }
    }
}
