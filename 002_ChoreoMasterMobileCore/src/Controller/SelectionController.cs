using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Model;
using MoreLinq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace ChoreoMasterMobile.Core.Controller
{
    public class SelectionController
    {
        public Choreography Choreo { get; set; }
        public SelectionMode SelectionMode => Choreo.Settings.SelectionMode;

        public SelectionController(Choreography choreo)
        {
            Choreo = choreo;
        }

        public IEnumerable<DancerId> AllDancers()
        {
            return Choreo.SceneList.CurrentScene.Positions.Keys.Where(d => this.FilterByRole(d));
        }

        public IEnumerable<DancerId> NoDancers()
        {
            return new List<DancerId>();
        }

        public IEnumerable<DancerId> Unselected()
        {
             return Choreo.SceneList.CurrentScene.Positions.Keys.Except(Choreo.SelectedDancers)
                .Where(d => this.FilterByRole(d));
        }

        public IEnumerable<DancerId> NearestHalf(Coords coords)
        {
            //order all dancers by their distance to the point
            var ordered = Choreo.GetCurrentAllDancerPositions()
                .Where(p => this.FilterByRole(p.Key))
                .GroupBy(p => p.Value.Coords)
                .OrderBy(p => p.Key % coords);

            //get half of all dancers that the role filter allows
            int count = Choreo.GetCurrentAllDancerPositions().Count(p => this.FilterByRole(p.Key)) / 2;
            // With one dancer, count is 0 and the loop still adds the nearest spot before
            // stopping.
            List<DancerId> result = new List<DancerId>();

            //until enough dancers are selected (or there are not enough dancers) add dancers to result
            foreach (var group in ordered)
            {
                result.AddRange(group.Select(p => p.Key));

                // Whole spots are added, so several dancers sharing one spot can push the result
                // past half.
                if (result.Count >= count)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Spots are ranked by distance and every second one is kept, the nearest first, so with
        /// spots ranked 0..4 it keeps 0, 2 and 4 along with everyone standing on them.
        /// </summary>
        public IEnumerable<DancerId> EverySecond(Coords coords)
        {
            //order all dancers by their distance to the point
            return Choreo.GetCurrentAllDancerPositions()
                .Where(p => this.FilterByRole(p.Key))
                .GroupBy(p => p.Value.Coords)
                .OrderBy(p => p.Key % coords)
                .TakeEvery(2)
                .SelectMany(p => p)
                .Select(dp => dp.Key);
        }

        public IEnumerable<DancerId> BetweenLastAllAndPoint(Coords coords)
        {
            //calculate last all dancers coords and distances
            var lastAll = Choreo.SceneList.CurrentScene.GetDancerPositions(Choreo.SelectedDancers.LastAddedDancers)
                .GroupBy(p => p.Value.Coords)
                .Select(c => new { Coords = c.Key, DistanceSquare = (coords - c.Key).LengthSquared() });

            // Only unselected dancers of allowed roles are candidates, so the last-picked group is
            // not picked again.
            var dancers = Choreo.SceneList.CurrentScene
                .GetDancerPositions(this.Unselected())
                .GroupBy(p => p.Value.Coords)
                .Where(dp =>
                {
                    //is nearer to coords than last all and dancer to last all
                    var distanceToCoords = (dp.Key - coords).LengthSquared();

                    // A spot qualifies when it is nearer the point than some last-picked spot is
                    // and also within that same distance of that spot. This is a lens between the
                    // two, with squared lengths compared so no square root is needed.
                    return lastAll.
                        Any(c => distanceToCoords < c.DistanceSquare && (dp.Key - c.Coords).LengthSquared() < c.DistanceSquare);
                })
                .SelectMany(dp => dp.Select(p => p.Key));

            return dancers;
        }

        /// <summary>
        /// The "magic block": starting from the spot at coords, spots are added as long as one of
        /// them is no farther from a spot already taken than the clicked spot is from its nearest
        /// other spot. No spot at coords selects nobody.
        /// </summary>
        public IEnumerable<DancerId> Block(Coords coords)
        {
            var spots = Choreo.GetCurrentAllDancerPositions()
                .Where(p => this.FilterByRole(p.Key))
                .GroupBy(p => p.Value.Coords)
                .ToList();

            var start = spots.FirstOrDefault(p => p.Key == coords);
            if (start == null)
            {
                return new List<DancerId>();
            }

            var rest = spots.Where(p => p != start).ToList();
            var block = new List<IGrouping<Coords, KeyValuePair<DancerId, Position>>> { start };
            if (rest.Any())
            {
                var step = rest.Min(p => p.Key ^ start.Key);
                bool IsNear(Coords a, Coords b) => (a ^ b) <= step || (a ^ b).DoubleEquals(step);

                var next = rest.Where(p => block.Any(b => IsNear(b.Key, p.Key))).ToList();
                while (next.Any())
                {
                    block.AddRange(next);
                    rest = rest.Except(next).ToList();
                    next = rest.Where(p => block.Any(b => IsNear(b.Key, p.Key))).ToList();
                }
            }

            return block.SelectMany(p => SelectionMode.ExpandSelection ?
                p.Select(d => d.Key) : p.First().Key.ToEnumerable());
        }

        public IEnumerable<DancerId> InRectangle(Rectangle rectangle)
        {
            //filter all dancers that are in rect but different coords
            var dancers = Choreo.GetCurrentAllDancerPositions()
                .Where(p => this.FilterByRole(p.Key))
                .GroupBy(p => p.Value.Coords)
                .Where(p => p.Key.IsInRectangle(rectangle))
                .SelectMany(p => SelectionMode.ExpandSelection ?
                p.Select(d => d.Key) : p.First().Key.ToEnumerable());

            return dancers;
        }

        public IEnumerable<DancerId> OnCoords(Coords coords)
        {
            return Choreo.GetCurrentAllDancerPositions()
                .Where(p => this.FilterByRole(p.Key))
                .Where(p => p.Value.Coords == coords)
                .DistinctBy(p => SelectionMode.ExpandSelection ? Choreo.Dancers[p.Key].RoleIndex : RoleId.Default)
                .Select(p => p.Key);
        }

        /// <summary>
        /// Returns true when the dancer's role passes the current mode's role filter.
        /// </summary>
        protected bool FilterByRole(DancerId dancerId)
        {
            return this.SelectionMode.RoleFilter(Choreo.Roles.Keys, Choreo.Dancers[dancerId].RoleIndex);
        }
    }
}
