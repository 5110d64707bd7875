/*
 * Checks the selection set, its per-dancer callbacks and its description, and the place-based
 * selections on the default row. Sorted makes every comparison independent of result order.
 * Results depend on Settings.SelectionMode, so the last test sets it before each group of checks.
 */
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Model;
using Xunit;

namespace ChoreoMaster.Tests.Core
{
    public class SelectionTests
    {
        private static DancerId[] Ids(params int[] ids) => ids.Select(i => (DancerId)i).ToArray();

        private static int[] Sorted(IEnumerable<DancerId> ids) => ids.Select(i => (int)i).OrderBy(i => i).ToArray();

        [Fact]
        public void SelectionCallsBackPerDancerAndDescribesItself()
        {
            var choreo = Choreography.New();
            var calls = new List<bool>();
            // Only dancer 5's handler is watched: adding dancer 6 records nothing, and removing
            // dancer 5 records false.
            choreo.SelectedDancers.DancerSelectionChanged[(DancerId)5] += (s, e) => calls.Add(e.IsNowSelected);

            Assert.Equal("Noone", choreo.SelectedDancersDescription);
            choreo.SelectedDancers.Add((DancerId)5);
            choreo.SelectedDancers.Add((DancerId)6);
            choreo.SelectedDancers.Remove(Ids(5));
            Assert.Equal(new[] { true, false }, calls);

            choreo.SelectedDancers.Set(Ids(0, 8));
            Assert.Equal("Herr 1, Dame 1", choreo.SelectedDancersDescription);
            // Removing a dancer leaves LastAddedDancers as Set left it, still 0 and 8.
            choreo.SelectedDancers.Remove(Ids(8));
            Assert.Equal(new[] { 0, 8 }, Sorted(choreo.SelectedDancers.LastAddedDancers));
            choreo.SelectedDancers.Add((DancerId)8);
            Assert.Equal(2, choreo.GetCurrentSelectedDancerPositions().Count);
            choreo.SelectedDancers.Set(choreo.Dancers.Keys);
            Assert.Equal("All Dancers", choreo.SelectedDancersDescription);
        }

        [Fact]
        public void SelectionsByPlaceInTheDefaultRows()
        {
            // scene 0: Herr k (id k) and Dame k (id 8 + k) stand together at (-3.5 + k, 0)
            var choreo = Choreography.New();
            var select = choreo.SelectionController;
            var left = new Coords(-3.5, 0);

            Assert.Equal(16, select.AllDancers().Count());
            Assert.Empty(select.NoDancers());
            Assert.Equal(new[] { 0, 8 }, Sorted(select.OnCoords(left)));
            // x from -4 to -1 holds the spots at -3.5, -2.5 and -1.5, each with its Herr and Dame.
            Assert.Equal(new[] { 0, 1, 2, 8, 9, 10 }, Sorted(select.InRectangle(new Rectangle { Left = -4, Right = -1, Bottom = -1, Top = 1 })));
            // Half of 16 is 8, which is the four spots nearest the left end.
            Assert.Equal(new[] { 0, 1, 2, 3, 8, 9, 10, 11 }, Sorted(select.NearestHalf(left)));
            // Every second spot counting from the left end: x = -3.5, -1.5, 0.5 and 2.5.
            Assert.Equal(new[] { 0, 2, 4, 6, 8, 10, 12, 14 }, Sorted(select.EverySecond(left)));
            // A rounding error apart is still the same spot.
            choreo.SceneList.CurrentScene.Positions[(DancerId)8] = new Position(new Coords(-3.5 + 1e-9, 0));
            Assert.Equal(new[] { 0, 2, 4, 6, 8, 10, 12, 14 }, Sorted(select.EverySecond(left)));
            choreo.SceneList.CurrentScene.Positions[(DancerId)8] = new Position(left);

            choreo.SelectedDancers.Add((DancerId)0);
            Assert.Equal(15, select.Unselected().Count());
            // Only the spots strictly between dancer 0's spot and x = 0.5 are taken. Dancer 8
            // shares dancer 0's spot and is left out, and so are dancers 4 and 12 at the point.
            Assert.Equal(new[] { 1, 2, 3, 9, 10, 11 }, Sorted(select.BetweenLastAllAndPoint(new Coords(0.5, 0))));
        }

        [Fact]
        public void BlockTakesTheSpotsChainedAtTheClickedSpotsNearestDistance()
        {
            var choreo = Choreography.New();
            // Moving dancers 7 and 15 from 3.5 to 6 breaks the 1 m spacing. The chain from -3.5
            // stops at 2.5 and takes 7 spots, which is 14 dancers.
            choreo.SceneList.CurrentScene.Positions[(DancerId)7] = new Position(new Coords(6, 0));
            choreo.SceneList.CurrentScene.Positions[(DancerId)15] = new Position(new Coords(6, 0));

            Assert.Equal(14, choreo.SelectionController.Block(new Coords(-3.5, 0)).Count());
            // No dancer stands at (6, 1), so there is no block.
            Assert.Empty(choreo.SelectionController.Block(new Coords(6, 1)));
        }

        [Fact]
        public void SelectionModesFilterRolesAndSplitCouples()
        {
            var choreo = Choreography.New();
            var select = choreo.SelectionController;

            choreo.Settings.SelectionMode = SelectionMode.OnlyFirst;
            Assert.Equal(Enumerable.Range(0, 8), Sorted(select.AllDancers()));
            // With only the Herren counted, half of 8 is 4.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Sorted(select.NearestHalf(new Coords(-3.5, 0))));
            Assert.Equal(new[] { 0, 1 }, Sorted(select.Block(new Coords(-3.5, 0)).Take(2)));
            choreo.Settings.SelectionMode = SelectionMode.OnlyLast;
            Assert.Equal(new[] { 8 }, Sorted(select.OnCoords(new Coords(-3.5, 0))));
            choreo.Settings.SelectionMode = SelectionMode.Separated;
            Assert.Single(select.OnCoords(new Coords(-3.5, 0)));
            // Single here and 8 in Block fit one dancer per spot of the eight-spot row.
            Assert.Equal(8, select.Block(new Coords(-3.5, 0)).Count());
        }
    }
}
