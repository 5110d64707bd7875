/*
 * Edits a set of dancer positions, keyed by DancerId, for line-up, translate, rotate, scale and
 * orientation operations, and provides geometry helpers over point sets. Each editing method
 * groups dancers by coordinates (or curve point) so that dancers sharing a spot move together.
 * Each computes a target per group and returns a new dictionary holding only the entries that
 * change. Those entries are edited DeepClone copies, not the input's Position objects, so callers
 * can merge the result or skip work when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Model;
using MoreLinq;

namespace ChoreoMasterMobile.Core.Controller
{
    public static class PositionExtensions
    {
        public static IDictionary<DancerId, Position> DistributeInLine(this IDictionary<DancerId, Position> dancerPositions)
        {
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Coords);
            var positions = groupedDancerPositions.Select(dp => dp.Key);

            var newDancerPositions = new Dictionary<DancerId, Position>();

            var count = positions.Count();
            // Fewer than three distinct spots leave no middle points to line up, so nothing
            // changes.
            if (count < 3) return newDancerPositions;

            // The endpoints come from the Coords % operator: A is the spot scoring highest against
            // the mean of all spots, then B is the spot scoring highest against A. MoreLinq's
            // MaxBy yields every tied maximum, and First keeps one of them.
            var pointA = positions.MaxBy(p => p % positions.Average()).First();
            var pointB = positions.MaxBy(p => p % pointA).First();

            // The remaining groups are sorted by the ratio of their ^ value against A to their ^
            // value against B, which fixes the order in which they receive the evenly spaced
            // slots.
            var orderedPositions = groupedDancerPositions.Where(dp => dp.Key != pointA && dp.Key != pointB)
                .OrderBy(dp => (dp.Key ^ pointA) / (dp.Key ^ pointB));

            // Slots are equally spaced: with 4 distinct spots, the step is (B - A) / 3, so the two
            // middle groups land at A + 1/3 and A + 2/3 of the way to B. A and B themselves stay
            // put.
            var newDelta = (pointB - pointA) / (count - 1);
            var newCoords = pointA + newDelta;
            foreach (var orderedPosition in orderedPositions)
            {
                // Dancers already at their slot are left out of the result, but the slot still
                // advances below so later groups keep their spacing.
                foreach (var kvp in orderedPosition.Where(p => p.Value.Coords != newCoords))
                {
                    var newPosition = kvp.Value.DeepClone();
                    newPosition.Coords = newCoords;

                    newDancerPositions.Add(kvp.Key, newPosition);
                }

                newCoords += newDelta;
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> ArrangeInLine(this IDictionary<DancerId, Position> dancerPositions)
        {
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Coords);
            var positions = groupedDancerPositions.Select(dp => dp.Key);

            var newDancerPositions = new Dictionary<DancerId, Position>();

            if (positions.Count() < 3) return newDancerPositions;

            var pointA = positions.MaxBy(p => p % positions.Average()).First();
            var pointB = positions.MaxBy(p => p % pointA).First();

            // Unlike DistributeInLine, each middle group keeps its own relative place: it is
            // projected onto segment A–B by a fraction, not given an evenly spaced slot.
            var delta = pointB - pointA;

            foreach (var orderedPosition in groupedDancerPositions.Where(dp => dp.Key != pointA && dp.Key != pointB))
            {
                var distance = orderedPosition.Key ^ pointA;
                var distance2 = orderedPosition.Key ^ pointB;

                // If a group's ^ values are 1 against A and 3 against B, the factor is 1 / (1 + 3)
                // = 0.25, placing it a quarter of the way from A to B.
                var factor = distance / (distance + distance2);

                var newCoords = pointA + factor * delta;
                foreach (var kvp in orderedPosition.Where(p => p.Value.Coords != newCoords))
                {
                    var newPosition = kvp.Value.DeepClone();
                    newPosition.Coords = newCoords;

                    newDancerPositions.Add(kvp.Key, newPosition);
                }
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> Translate(this IDictionary<DancerId, Position> dancerPositions, Coords delta)
        {
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Coords);

            var newDancerPositions = new Dictionary<DancerId, Position>();
            foreach (var positions in groupedDancerPositions)
            {
                var newCoords = positions.Key + delta;
                // A zero delta makes every group compare equal, so the method returns an empty
                // dictionary.
                if (newCoords == positions.Key)
                {
                    continue;
                }
                
                foreach (var position in positions)
                {
                    var newPosition = position.Value.DeepClone();
                    newPosition.Coords = newCoords;

                    newDancerPositions.Add(position.Key, newPosition);
                }
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> TranslateCurve1(this IDictionary<DancerId, Position> dancerPositions, Coords delta)
        {
            // Curve1 is nullable; dancers without a Curve1 point are dropped here and never appear
            // in the result.
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Curve1).Where(c => c.Key.HasValue);

            var newDancerPositions = new Dictionary<DancerId, Position>();
            foreach (var positions in groupedDancerPositions)
            {
                // The key is nullable, so the addition is lifted and yields a nullable value that
                // is stored back into Curve1.
                var newCoords = positions.Key + delta;
                if (newCoords == positions.Key)
                {
                    continue;
                }

                foreach (var position in positions)
                {
                    var newPosition = position.Value.DeepClone();
                    newPosition.Curve1 = newCoords;

                    newDancerPositions.Add(position.Key, newPosition);
                }
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> TranslateCurve2(this IDictionary<DancerId, Position> dancerPositions, Coords delta)
        {
            // Same as TranslateCurve1, but for the Curve2 control point; entries with no Curve2
            // are ignored.
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Curve2).Where(c => c.Key.HasValue);

            var newDancerPositions = new Dictionary<DancerId, Position>();
            foreach (var positions in groupedDancerPositions)
            {
                var newCoords = positions.Key + delta;
                if (newCoords == positions.Key)
                {
                    continue;
                }

                foreach (var position in positions)
                {
                    var newPosition = position.Value.DeepClone();
                    newPosition.Curve2 = newCoords;

                    newDancerPositions.Add(position.Key, newPosition);
                }
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> Rotate(this IDictionary<DancerId, Position> dancerPositions,
            Coords center, double rotation)
        {
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Coords);

            var newDancerPositions = new Dictionary<DancerId, Position>();
            foreach (var positions in groupedDancerPositions)
            {
                // Each distinct spot is rotated once around center, and every dancer on that spot
                // gets the same result. Spots that do not move are skipped.
                var newCoords = positions.Key.GetRotated(rotation, center);
                if (newCoords == positions.Key)
                {
                    continue;
                }

                foreach (var kvp in positions)
                {
                    var newPosition = kvp.Value.DeepClone();
                    newPosition.Coords = newCoords;

                    newDancerPositions.Add(kvp.Key, newPosition);
                }
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> Scale(this IDictionary<DancerId, Position> dancerPositions,
            Coords center, double scaleX, double scaleY)
        {
            var groupedDancerPositions = dancerPositions.GroupBy(p => p.Value.Coords);

            var newDancerPositions = new Dictionary<DancerId, Position>();
            foreach (var positions in groupedDancerPositions)
            {
                // Scaling is about center; a factor of 1 on both axes, or a spot at the center,
                // leaves the coordinates equal and the group is skipped.
                var newCoords = positions.Key.GetScaled(scaleX, scaleY, center);
                if (newCoords == positions.Key)
                {
                    continue;
                }

                foreach (var kvp in positions)
                {
                    var newPosition = kvp.Value.DeepClone();
                    newPosition.Coords = newCoords;

                    newDancerPositions.Add(kvp.Key, newPosition);
                }
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> Scale(this IDictionary<DancerId, Position> positions,
            DiagonalDirection direction, double scaleX, double scaleY)
        {
            // Requires at least one position, because Min and Max on an empty sequence of doubles
            // throw.
            var distinctCoords = GetDistinctCoords(positions);

            // The anchor is the edge opposite the dragged direction. Dragging Right fixes the
            // smallest X and dragging Top fixes the smallest Y, so the selection grows away from
            // that corner.
            var horizontal =
                direction.GetHorizontalDirection() == Direction.Right ? distinctCoords.Min(c => c.X)
                : distinctCoords.Max(c => c.X);
            var vertical =
                direction.GetVerticalDirection() == Direction.Top ? distinctCoords.Min(c => c.Y)
                : distinctCoords.Max(c => c.Y);

            var scalingCenter = new Coords(horizontal, vertical);

            return positions.Scale(scalingCenter, scaleX, scaleY);
        }

        public static IDictionary<DancerId, Position> SetOrientation(this IDictionary<DancerId, Position> dancerPositions, double? orientation)
        {
            var newDancerPositions = new Dictionary<DancerId, Position>();

            // Only entries whose orientation differs are cloned; passing null clears orientation
            // on every entry that had one.
            foreach (var kvp in dancerPositions.Where(p => p.Value.Orientation != orientation))
            {
                var newPosition = kvp.Value.DeepClone();
                newPosition.Orientation = orientation;

                newDancerPositions.Add(kvp.Key, newPosition);
            }

            return newDancerPositions;
        }

        public static IDictionary<DancerId, Position> ChangeOrientation(this IDictionary<DancerId, Position> dancerPositions, double orientationDelta)
        {
            var newDancerPositions = new Dictionary<DancerId, Position>();

            // Entries with no orientation are skipped, since adding to a null would leave them
            // null anyway.
            foreach (var kvp in dancerPositions.Where(p => p.Value.Orientation.HasValue))
            {
                var newPosition = kvp.Value.DeepClone();
                newPosition.Orientation += orientationDelta;

                newDancerPositions.Add(kvp.Key, newPosition);
            }

            return newDancerPositions;
        }

        /// <summary>
        /// Picks a pivot point. With no points it returns the origin, with one point that point,
        /// and with two their average. With three or more, it snaps to the point nearest the
        /// average unless that point is not clearly nearer than the runner-up.
        /// </summary>
        public static Coords GetSensibleCenter(this IEnumerable<Coords> coords)
        {
            if (coords.Count() < 1)
            {
                return new Coords(0, 0);
            }
            if (coords.Count() < 2)
            {
                return coords.First();
            }

            var average = coords.Average();
            if (coords.Count() < 3)
            {
                return average;
            }

            var nearest = coords.Select(p => new
            {
                Coords = p,
                Distance = (p - average).LengthSquared()
            }).OrderBy(pd => pd.Distance);

            var first = nearest.First();
            var second = nearest.Skip(1).First();

            // Distances are squared, so 0.74 compares squared lengths. If the nearest is at 1 and
            // the second at 4, 1 ≤ 2.96 and the nearest point wins. At 3 and 4, 3 > 2.96 and the
            // average is returned.
            if (first.Distance > 0.74 * second.Distance)
            {
                return average;
            }

            return first.Coords;
        }

        public static IEnumerable<(DancerId, DancerId)> GetSwaps(this IDictionary<DancerId, Position> dancerPositions, Choreography choreography)
        {
            // The selection must cover exactly two distinct spots, and each spot must hold the
            // same number of dancers; otherwise an ArgumentException explains which rule failed.
            var selectedPositions = dancerPositions.GroupBy(p => p.Value.Coords).ToList();
            
            if (selectedPositions.Count != 2)
            {
                throw new ArgumentException("Select exactly 2 Positions to Swap");
            }

            var positions1 = selectedPositions[0];
            var positions2 = selectedPositions[1];

            if (positions1.Count() != positions2.Count())
            {
                throw new ArgumentException("Both Positions must have the same number of Dancers to Swap");
            }

            // Both sides are sorted by the dancer's RoleIndex from choreography before pairing. If
            // one spot holds RoleIndex 0 and 2 and the other 1 and 3, the pairs are (0,1) and
            // (2,3).
            var positions1Dancers = positions1.Select(p => p.Key).OrderBy(d => choreography.Dancers[d].RoleIndex);
            var positions2Dancers = positions2.Select(p => p.Key).OrderBy(d => choreography.Dancers[d].RoleIndex);

            // Zip pairs the i-th dancer of each spot into a tuple; equal counts were checked
            // above, so no dancer is left unpaired.
            return positions1Dancers.Zip(positions2Dancers);
        }

        /// <summary>
        /// Returns the corner lying in the given direction: Left takes the smallest X and Bottom
        /// the smallest Y, the same axis sense as GetBoundingRectangle, where Top is the largest Y.
        /// </summary>
        public static Coords GetCorner(this IEnumerable<Coords> coords, DiagonalDirection direction)
        {
            var horizontal =
                direction.GetHorizontalDirection() == Direction.Left ? coords.Min(c => c.X)
                : coords.Max(c => c.X);
            var vertical =
                direction.GetVerticalDirection() == Direction.Bottom ? coords.Min(c => c.Y)
                : coords.Max(c => c.Y);

            return new Coords(horizontal, vertical);
        }

        public static Rectangle GetBoundingRectangle(this IEnumerable<Coords> coords)
        {
	        // An empty set has no bounds, so null is returned instead of a rectangle.
	        if(!coords.Any())
		        return null;

            return new Rectangle
            {
                Left = coords.Min(c => c.X),
                Right = coords.Max(c => c.X),
                Bottom = coords.Min(c => c.Y),
                Top = coords.Max(c => c.Y)
            };
        }

        public static Circle GetEnclosingCircle(this IEnumerable<Coords> coords)
        {
            // The minimal circle containing all points is computed by
            // SmallestEnclosingCircleHelper.
            return SmallestEnclosingCircleHelper.MakeCircleEnclosing(coords);
        }

        public static IEnumerable<Coords> GetDistinctCoords(this IDictionary<DancerId, Position> dancerPositions)
        {
            // Duplicates are removed using Coords equality, so dancers sharing a spot count once,
            // matching the grouping used by the editing methods.
            return dancerPositions.Select(p => p.Value.Coords).Distinct();
        }
    }
}
