/*
 * Turns a choreography's scene list into movement statistics, all computed once in the constructor
 * and publicly read-only afterwards. Scenes are first reduced to per-scene snapshots of each
 * dancer's position and way to the next scene. Per-scene averages and length factors are then
 * added. Whole-choreography averages and one DancerStatistic per requested dancer are derived
 * last. Every later step reads the Scenes list built first, so the constructor's order of blocks
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Controller
{
    public class StatisticGenerator
    {
        public Coords AveragePosition { get; protected set; }
        public Coords AveragePositionToOrigin { get; protected set; }
        public double AverageTotalLength { get; protected set; }

        public IDictionary<DancerId, DancerStatistic> DancerStatistics { get; protected set; } =
            new Dictionary<DancerId, DancerStatistic>();

        protected Choreography Choreo;
        protected IEnumerable<SceneRepresentation> Scenes;

        public StatisticGenerator(Choreography choreo, bool useTimestamps, IEnumerable<DancerId> dancers)
        {
            Choreo = choreo;
            var sceneList = Choreo.SceneList.Scenes;
            if (useTimestamps)
            {
                // With timestamps, scenes lacking one are dropped; at least one timestamped scene
                // must remain, or First and Last throw.
                sceneList = sceneList.Where(s => s.Timestamp != null);
            }

            // Divisor for the weights: the span from first to last timestamp in milliseconds, or
            // the number of scene steps. Example: timestamps at 0, 2000 and 5000 ms give 5000, so
            // the two steps weigh 0.4 and 0.6.
            var totalTime = useTimestamps
                ? (sceneList.Last().Timestamp.Value - sceneList.First().Timestamp.Value).TotalMilliseconds
                : Choreo.SceneList.Scenes.Count() - 1;
            // Coords covers every position in the scene, while ways cover only the requested
            // dancers. When next is null, the way is Coords.Origin and, with timestamps, the
            // weight is 0.
            Scenes = sceneList.SelectWithNext((current, next) =>
            {
                return new SceneRepresentation
                {
                    Coords = current.Positions.ToDictionaryValues(p => p.Coords),
                    WaysFromHere = dancers.ToDictionaryValues(
                        d => next?.Positions[d].Coords - current.Positions[d].Coords ?? Coords.Origin),
                    Weight = (useTimestamps ? next?.Timestamp.Value.TotalMilliseconds - current.Timestamp.Value.TotalMilliseconds ?? 0 : 1) /
                             totalTime
                };
            }, true).ToList();

            foreach (var scene in Scenes)
            {
                scene.LengthsFromHere = scene.WaysFromHere.ToDictionaryValues(w => w.Length());
                scene.AveragePosition = scene.Coords.Values.Average();
                scene.AverageWayFromHere = scene.WaysFromHere.Values.Average();
                scene.AverageLengthFromHere = scene.LengthsFromHere.Values.Average();
                // A length factor is a dancer's deviation from the scene's mean way length, scaled
                // by the root of that mean; lengths 1 and 3 give mean 2 and factors of about -0.71
                // and 0.71.
                scene.LengthFactors = scene.LengthsFromHere
                    .ToDictionaryValues(l => scene.AverageLengthFromHere != 0 ? (l - scene.AverageLengthFromHere) / scene.AverageLengthFromHere.SquareRoot() : 0);
            }

            AveragePosition = Scenes.Average(s => s.AveragePosition);
            AveragePositionToOrigin = Scenes.Average(s => s.Coords.Values.Average(c => c.GetSquaredKeepSign())).GetSquareRootedKeepSign();

            foreach (var d in dancers)
            {
                var stat = new DancerStatistic();
                DancerStatistics[d] = stat;
                stat.AveragePosition = Scenes.Average(s => s.Coords[d]);
                // Signed root mean square of the offset from the scene centre, as for the origin.
                stat.AverageRelativePosition = Scenes.Average(s => (s.Coords[d] - s.AveragePosition).GetSquaredKeepSign())
                    .GetSquareRootedKeepSign();
                stat.TotalLength = Scenes.Sum(s => s.WaysFromHere[d].Length());
                // Divides by every scene snapshot, including any whose way is Coords.Origin.
                stat.AverageLength = stat.TotalLength / Scenes.Count();
                var lengthFactors = Scenes.Select(s => s.LengthFactors[d]);
                var shorterWayFactors = lengthFactors.Where(f => f < 0);
                // Negative and positive factors each give a root mean square.
                stat.ShorterWayFactor =
                    shorterWayFactors.Any() ? shorterWayFactors.Average(f => f.Square()).SquareRoot() : 0;
                var longerWayFactors = lengthFactors.Where(f => f > 0);
                stat.LongerWayFactor = longerWayFactors.Any() ? longerWayFactors.Average(f => f.Square()).SquareRoot() : 0;
                // Difficulty is the root mean square of the change in length factor between
                // consecutive scenes; factors -0.71 then 0.71 differ by about 1.41, giving a
                // difficulty of about 1.41.
                stat.Difficulty = lengthFactors.Count() < 2
                    ? 0
                    : lengthFactors.SelectWithNext((current, next) => (current - next).Square(), false).Average()
                        .SquareRoot();
            }

            // Enumerable.Average throws on an empty sequence, so at least one dancer is needed.
            AverageTotalLength = DancerStatistics.Values.Average(s => s.TotalLength);
        }

        /// <summary>
        /// Per-scene snapshot keyed by dancer, filled in two passes by the constructor.
        /// </summary>
        protected class SceneRepresentation
        {
            public IDictionary<DancerId, Coords> Coords { get; set; }
            public IDictionary<DancerId, Coords> WaysFromHere { get; set; }
            public IDictionary<DancerId, double> LengthsFromHere { get; set; }
            public IDictionary<DancerId, double> LengthFactors { get; set; }
            public double Weight { get; set; }
            public Coords AveragePosition { get; set; }
            public Coords AverageWayFromHere { get; set; }
            public double AverageLengthFromHere { get; set; }
        }

        public class DancerStatistic
        {
            public Coords AveragePosition;
            public Coords AverageRelativePosition;
            public double TotalLength;
            public double AverageLength;
            public double LongerWayFactor;
            public double ShorterWayFactor;
            public double Difficulty;
        }
    }
}
