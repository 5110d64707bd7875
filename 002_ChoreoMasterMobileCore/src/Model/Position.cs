using ChoreoMasterMobile.Core.Interfaces;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Where a dancer stands in a scene. The curve points shape the way to the next scene and are
    /// relative to Coords.
    /// </summary>
    public class Position : IDeepCloneable<Position>
    {
        public Coords Coords { get; set; }

        /// <summary>
        /// Facing direction in degrees; null when none is set.
        /// </summary>
        public double? Orientation { get; set; }

        public Coords? Curve1 { get; set; }

        public Coords? Curve2 { get; set; }

        public SpeedCurve Speed { get; set; }

        public Position(Coords coords)
        {
            Coords = coords;
        }

        public Position DeepClone() => new Position(Coords)
        {
            Orientation = Orientation,
            Curve1 = Curve1,
            Curve2 = Curve2,
            Speed = Speed?.DeepClone()
        };
    }
}
