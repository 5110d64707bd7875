/*
 * Checks the geometry helpers against hand-worked numbers: transformations, placing spots on a
 * line, role swaps, bounding shapes, movement statistics, floor lines and a speed cubic. Most
 * cases use Choreography.New(), whose first scene puts Herr k and Dame k together at (-3.5 + k,
 * 0).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Controller;
using ChoreoMasterMobile.Core.Model;
using Xunit;

namespace ChoreoMaster.Tests.Core
{
    public class GeometryTests
    {
        /// <summary>
        /// Keys each spot by its index, so Spots((0, 0), (1, .5)) puts dancer 0 at (0, 0) and
        /// dancer 1 at (1, 0.5).
        /// </summary>
        private static IDictionary<DancerId, Position> Spots(params (double X, double Y)[] coords)
            => coords.Select((c, i) => (i, c)).ToDictionary(p => (DancerId)p.i, p => new Position(new Coords(p.c.X, p.c.Y)));

        [Fact]
        public void TheThreeTransformationsReturnOnlyTheMovedDancers()
        {
            var row = Choreography.New().SceneList.CurrentScene.Positions;

            var moved = new TranslationTransformation(new Coords(1, 0), TransformationTarget.Coords).Apply(row);
            Assert.Equal(16, moved.Count);
            Assert.True(moved[(DancerId)0].Coords == new Coords(-2.5, 0));

            // The result fits half a turn about (0, 0), the middle of the row, which takes dancer
            // 0 from (-3.5, 0) to (3.5, 0).
            var turned = new CenterRotationTransformation(Math.PI, false).Apply(row);
            Assert.True(turned[(DancerId)0].Coords == new Coords(3.5, 0));

            // The numbers fit doubling away from the corner (-3.5, 0): dancer 7 at x = 3.5 is 7 m
            // from it, ends up 14 m from it and lands at 10.5. Dancers 0 and 8 stand on that
            // corner, stay put and are left out, which leaves 14.
            var scaled = new DirectionalScalingTransformation(new Coords(2, 2), DiagonalDirection.TopRight).Apply(row);
            Assert.Equal(14, scaled.Count);
            Assert.True(scaled[(DancerId)7].Coords == new Coords(10.5, 0));

            // Dancer 1 has no Curve1, so only dancer 0 comes back, with its (1, 1) moved to (1,
            // 2).
            var curved = new Dictionary<DancerId, Position> { [(DancerId)0] = new Position(Coords.Origin) { Curve1 = new Coords(1, 1) }, [(DancerId)1] = new Position(Coords.Origin) };
            var bent = new TranslationTransformation(new Coords(0, 1), TransformationTarget.Curve1).Apply(curved);
            Assert.True(bent.Single().Value.Curve1 == new Coords(1, 2));
        }

        [Fact]
        public void DistributeAndArrangeMoveTheInnerSpotsOntoTheLine()
        {
            var spots = Spots((0, 0), (1, .5), (5, 0), (6, 0));

            // Spots 0 and 3 are the ends of the line, and the two inner spots are spaced evenly
            // over its 6 m, at x = 2 and x = 4.
            var distributed = spots.DistributeInLine();
            Assert.Equal(new[] { 1, 2 }, distributed.Keys.Select(d => (int)d).OrderBy(d => d));
            Assert.True(distributed[(DancerId)1].Coords == new Coords(2, 0));
            Assert.True(distributed[(DancerId)2].Coords == new Coords(4, 0));

            // Spot 1 lies a = √1.25 from (0, 0) and √25.25 from (6, 0), and it is placed at that
            // fraction of the line, x ≈ 1.09. Spot 2 at (5, 0) is already on the line and is not
            // returned.
            var arranged = spots.ArrangeInLine();
            var a = Math.Sqrt(1.25);
            Assert.Equal((DancerId)1, arranged.Single().Key);
            Assert.True(arranged[(DancerId)1].Coords == new Coords(6 * a / (a + Math.Sqrt(25.25)), 0));

            Assert.Empty(Spots((0, 0), (1, 1)).DistributeInLine());
        }

        [Fact]
        public void SwapsPairTheDancersOfTwoSpotsByRole()
        {
            var choreo = Choreography.New();
            var couples = choreo.SceneList.CurrentScene.GetDancerPositions(new[] { 0, 8, 1, 9 }.Select(i => (DancerId)i));

            var swaps = couples.GetSwaps(choreo).Select(s => ((int)s.Item1, (int)s.Item2));

            // Dancers 0 and 8 share one spot, and 1 and 9 share the next; the swaps pair like
            // roles across the two spots.
            Assert.Equal(new[] { (0, 1), (8, 9) }, swaps);
            var three = choreo.SceneList.CurrentScene.GetDancerPositions(new[] { 0, 1, 2 }.Select(i => (DancerId)i));
            // ToList forces the enumeration, so the exception lands inside Assert.Throws even if
            // it is raised only while iterating.
            Assert.Throws<ArgumentException>(() => three.GetSwaps(choreo).ToList());
        }

        [Fact]
        public void BoundingRectangleCornerAndEnclosingCircle()
        {
            var coords = new[] { new Coords(-1, 2), new Coords(3, -4), new Coords(0, 0) };

            var box = coords.GetBoundingRectangle();
            Assert.Equal((-1, 3, -4, 2), (box.Left, box.Right, box.Bottom, box.Top));
            Assert.Null(new Coords[0].GetBoundingRectangle());
            Assert.True(coords.GetCorner(DiagonalDirection.BottomLeft) == new Coords(-1, -4));

            // (4, 0) and (0, 4) are the ends of a diameter, because the angle at (0, 0) is a right
            // angle. That gives centre (2, 2) and radius √32/2 = √8, and (2, 1) lies inside.
            var circle = new[] { new Coords(0, 0), new Coords(4, 0), new Coords(2, 1), new Coords(0, 4) }.GetEnclosingCircle();
            Assert.True(circle.Center == new Coords(2, 2));
            Assert.Equal(Math.Sqrt(8), circle.Radius, 9);
            Assert.True(new Coords[0].GetEnclosingCircle().Radius < 0);
        }

        [Fact]
        public void StatisticsOfTheDefaultChoreography()
        {
            var choreo = Choreography.New();
            var dancers = choreo.Dancers.Keys.ToList();

            var byScene = new StatisticGenerator(choreo, false, dancers);
            // Each dancer moves 1 m between the two scenes, for example dancer 0 from (-3.5, 0) to
            // (-3.5, 1), so the mean spot of the row is (0, 0.5).
            Assert.All(byScene.DancerStatistics.Values, s => Assert.Equal(1, s.TotalLength, 9));
            Assert.Equal(1, byScene.AverageTotalLength, 9);
            Assert.True(byScene.AveragePosition == new Coords(0, 0.5));

            // With true, the test expects a throw until both scenes carry timestamps; once 0 s and
            // 4 s are set, the result is the same 1 m.
            Assert.Throws<InvalidOperationException>(() => new StatisticGenerator(choreo, true, dancers));
            choreo.SceneList.Scenes.ElementAt(0).Timestamp = TimeSpan.Zero;
            choreo.SceneList.Scenes.ElementAt(1).Timestamp = TimeSpan.FromSeconds(4);
            Assert.Equal(1, new StatisticGenerator(choreo, true, dancers).AverageTotalLength, 9);

            // Herr 1 stands 3.5 m left of the centre in scene 1 and 7 m in scene 2.
            foreach (var position in choreo.SceneList.Scenes.ElementAt(1).Positions.ToList())
                choreo.SceneList.Scenes.ElementAt(1).Positions[position.Key] = new Position(new Coords(position.Value.Coords.X * 2, 1));
            var spread = new StatisticGenerator(choreo, false, dancers).DancerStatistics[(DancerId)0].AverageRelativePosition;
            // The expected value is the root mean square of the two distances, signed for the left
            // side: -√((12.25 + 49)/2) ≈ -5.53.
            Assert.Equal(-Math.Sqrt((3.5 * 3.5 + 7 * 7) / 2), spread.X, 9);
        }

        [Fact]
        public void FloorLinesAtEveryMetreWithStrongCentreAndEdges()
        {
            // Back 2 m and front 3 m span 5 m, which gives six cross lines a metre apart; left and
            // right 1 m give three lengthwise lines.
            var lines = new Floor { SizeBack = 2, SizeFront = 3, SizeLeft = 1, SizeRight = 1 }.Lines.ToList();

            var horizontal = lines.Where(l => l.Start.Y == l.End.Y).ToList();
            Assert.Equal(6, horizontal.Count);
            Assert.Equal(3, lines.Count - horizontal.Count);
            // Read from the back edge, the lines are edge, 1 m, centre, two more metres, then the
            // front edge; the edges and the centre get 255 and the rest get 50.
            Assert.Equal(new byte[] { 255, 50, 255, 50, 50, 255 }, horizontal.Select(l => l.Importance));
        }

        [Fact]
        public void SpeedCurveFromPointsRecoversACubic()
        {
            double S(double x) => 2 * x * x * x - 3 * x * x + 0.5 * x + 1;

            // Two end values and two inner points are four conditions, which fix the four
            // coefficients of a cubic. GetSpeed(1) then returns S(1) = 2 - 3 + 0.5 + 1 = 0.5.
            var curve = SpeedCurve.FromPoints(S(0), new Coords(0.25, S(0.25)), new Coords(0.75, S(0.75)), S(1));

            Assert.Equal((2, -3, 0.5, 1), (Math.Round(curve.A, 9), Math.Round(curve.B, 9), Math.Round(curve.C, 9), Math.Round(curve.D, 9)));
            Assert.Equal(0.5, curve.GetSpeed(1), 9);
        }
    }
}
