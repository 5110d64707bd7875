/*
 * Rearranges a set of dancers into a chosen figure, ranks the ways of assigning them to the new
 * spots, previews the chosen one and writes it into the choreography. The constructor picks the
 * dancers (the floor selection, or every dancer), fills the role, figure and weighting lists and
 * wires their selection events. A role change refills the figure list. A figure change recomputes
 * TargetPositions from the current scene and rates again. Rating permutes the targets against the
 * start positions and lists the 100 cheapest. OK calls ApplyTransition, which pushes an undo step,
 * moves the current scene's positions and reassigns dancers in the current and all later scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Choreomaster.Combinatorics;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using MoreLinq;
using Vector = System.Windows.Vector;

namespace ChoreoMasterMobile.UI
{
    public partial class RearrangeDancersWindow
    {
        private readonly MainWindow MainWindow;
        /// <summary>
        /// Dancers being rearranged. The role item handlers replace it with a subset, and each
        /// Count() call enumerates it again.
        /// </summary>
        private IEnumerable<Dancer> SelectedDancers;
        /// <summary>
        /// Set by the Selected handler of a weighting item. OnWeightingChange uses its function to
        /// score each candidate assignment.
        /// </summary>
        private WeightingType SelectedWeightingType;

        /// <summary>
        /// Set by the Selected handler of a figure item. OnRoleChange tries to keep this figure
        /// selected when it rebuilds the list.
        /// </summary>
        private Figure SelectedFigure;

        /// <summary>
        /// Preview surface sized to the floor. It holds one line per dancer from TransitionLines.
        /// </summary>
        private Canvas FloorCanvas;

        /// <summary>
        /// A named cost function over (start, target) position pairs. Lower values are listed first
        /// in TransitionBox.
        /// </summary>
        private class WeightingType
        {
            public string Name;
            public Func<IEnumerable<KeyValuePair<Position, Position>>, double> WeightingFunction;
        }

        /// <summary>
        /// A named formation. ChangeFigureFunction maps the dancers' current positions onto new
        /// spots on the floor, and each spot keeps the dancer of the input it came from.
        /// IsValidFunction decides whether the figure is offered for a given dancer count.
        /// </summary>
        private class Figure
        {
            public string Name;
            public Func<IEnumerable<Position>, Floor, IEnumerable<Position>> ChangeFigureFunction;
            public Func<int, bool> IsValidFunction;
        }

        /// <summary>
        /// Cost functions in the order they appear in WeightingTypeBox. Index 0, squared length, is
        /// the one OnFigureChange falls back to.
        /// </summary>
        private static readonly IEnumerable<WeightingType> WeightingTypes = new List<WeightingType>
            {
                new WeightingType
                    {
                        // Total of squared move lengths. Moves of length 1 and 2 cost 1 + 4 = 5,
                        // so long walks weigh most.
                        Name = ResourceLibrary.Resources.BySquaredLength,
                        WeightingFunction =
                            dict => dict.Sum(pair => pair.Key.SquaredDistance(pair.Value))
                    },
                new WeightingType
                    {
                        Name = ResourceLibrary.Resources.BySquaredLengthDifference,
                        WeightingFunction = dict =>
                        {
                            // Spread of the move lengths around their mean. Lengths 1 and 3 have
                            // mean 2 and cost 1 + 1 = 2, so equal-length moves cost 0 whatever
                            // their direction.
                            var dists = dict.Select(pair => pair.Key.Distance(pair.Value));
                            var mean = dists.Average();
                            return dists.Sum(d => Math.Pow(d - mean, 2));
                        }
                    },
                new WeightingType
                    {
                        Name = ResourceLibrary.Resources.BySquaredMoveDifference,
                        WeightingFunction = dict =>
                        {
                            // Compares whole move vectors rather than lengths. Moves (1,0) and
                            // (3,0) have mean (2,0) and cost 1 + 1 = 2, while everyone moving the
                            // same way and distance costs 0.
                            var moveVectors = dict.Select(pair => pair.Key.From(pair.Value));
                            var mean = moveVectors.Aggregate(Vector.Add) / dict.Count();
                            return moveVectors.Sum(w => (mean - w).LengthSquared);
                        }
                    },
                new WeightingType
                    {
                        Name = ResourceLibrary.Resources.BySquaredMoveDifferenceTwoWay,
                        WeightingFunction = dict =>
                        {
                            // Materialised because the vectors are counted and split below.
                            var moveVectors = dict.Select(pair => pair.Key.From(pair.Value)).ToList();

                            // With fewer than three moves, every assignment ties at 0 under this
                            // weighting.
                            if (moveVectors.Count < 3)
                            {
                                return 0;
                            }

                            // Each element of this Splits sequence supplies two groups of vectors,
                            // read through Item1 and Item2 below.
                            var vPermutations = new Splits<Vector>(moveVectors, moveVectors.Count / 2);

                            // Spread of one group: the sum of the squared distances of its vectors
                            // from their mean, as in the previous weighting.
                            Func<IEnumerable<Vector>, double> rating = vectors =>
                            {
                                var mean = vectors.Aggregate(Vector.Add) / vectors.Count();
                                return vectors.Sum(w => (mean - w).LengthSquared);
                            };

                            // Scores the best two-way split, so an assignment in which the dancers
                            // form two groups that each move alike costs little. With an even
                            // count only the first half of the splits is rated; with an odd count
                            // all of them are.
                            var bestRating =
                                vPermutations.Take((int)(moveVectors.Count % 2 == 1
                                                       ? vPermutations.Count
                                                       : vPermutations.Count / 2)).Min(
                                                           c => rating(c.Item1) + rating(c.Item2));

                            return bestRating;
                        }
                    }
            };

        /// <summary>
        /// Figures in list order. OnRoleChange offers only those whose IsValidFunction accepts the
        /// dancer count, and KeepFigure accepts any count.
        /// </summary>
        private static readonly IEnumerable<Figure> Figures = new List<Figure>
            {
                new Figure
                    {
                        // Returns the input positions themselves, so only the assignment of
                        // dancers to the existing spots changes.
                        Name = ResourceLibrary.Resources.KeepFigure,
                        IsValidFunction = p => true,
                        ChangeFigureFunction = (p, f) => p
                    },
                new Figure
                    {
                        Name = ResourceLibrary.Resources.FigureRow,
                        IsValidFunction = p => p >= 3,
                        ChangeFigureFunction = (positions, floor) =>
                        {
                            // Dancer order follows the input, so the n-th input dancer gets the
                            // n-th slot of the row.
                            var dancers =
                                positions.Select(p => p.Dancer).ToList();

                            var minX = positions.Min(p => p.X);
                            var maxX = positions.Max(p => p.X);
                            // The step is the span divided by the count, not by count - 1, so the
                            // row starts at the minimum but stops one step short of the maximum:
                            // four dancers between X 0 and 8 get X 0, 2, 4 and 6.
                            var deltaX = (maxX - minX) / positions.Count();

                            var minY = positions.Min(p => p.Y);
                            var maxY = positions.Max(p => p.Y);
                            var deltaY = (maxY - minY) / positions.Count();

                            var range = Enumerable.Range(0, positions.Count());

                            // When the Y step lies strictly between half and twice the X step, the
                            // row runs diagonally using both steps. Otherwise it is laid along the
                            // axis with the larger step.
                            if (deltaX * 0.5 < deltaY && deltaX * 2 > deltaY)
                            {
                                return
                                    range.Select(
                                        n =>
                                        new Position
                                            {
                                                X = minX + n * deltaX,
                                                Y = minY + n * deltaY,
                                                Dancer = dancers[n]
                                            });
                            }

                            if (deltaX > deltaY)
                            {
                                // Horizontal row through the vertical middle of the group, rounded
                                // via RoundToRatio(2).
                                var y = (minY + (maxY - minY) / 2).RoundToRatio(2);

                                return
                                    range.Select(
                                        n =>
                                        new Position
                                            {
                                                X = minX + n * deltaX,
                                                Y = y,
                                                Dancer = dancers[n]
                                            });
                            }
                            else
                            {
                                // Vertical row through the horizontal middle of the group, rounded
                                // the same way.
                                var x = (minX + (maxX - minX) / 2).RoundToRatio(2);

                                return
                                    range.Select(
                                        n =>
                                        new Position
                                            {
                                                X = x,
                                                Y = minY + n * deltaY,
                                                Dancer = dancers[n]
                                            });
                            }
                        }
                    },
                new Figure
                    {
                        Name = ResourceLibrary.Resources.FigureDiamond,
                        IsValidFunction = p => p == 8,
                        ChangeFigureFunction = (positions, floor) =>
                        {
                            // Offered only for exactly eight dancers, which matches the eight
                            // offsets built below.
                            var dancers =
                                positions.Select(p => p.Dancer).ToList();

                            // The diamond is centred on the group's average position, rounded via
                            // RoundToRatio(2).
                            var avgX =
                                positions.Average(p => p.X).RoundToRatio(2);
                            var avgY =
                                positions.Average(p => p.Y).RoundToRatio(2);
                            var avgPos = new Position { X = avgX, Y = avgY };
                            // The dancer farthest from the centre decides which way the figure
                            // points.
                            var maxPos =
                                positions.MaxBy(p => p.SquaredDistance(avgPos)).First();

                            var posV = maxPos.From(avgPos);

                            // Ratio of the vector's Y size to its X size, used to sort the vector
                            // into one of eight directions.
                            var angle = Math.Abs(posV.Y / posV.X);

                            // dir is 0 or 4 for mostly +Y or -Y (ratio above 2), and 2 or 6 for
                            // mostly +X or -X (ratio below 0.5). The odd values cover the
                            // diagonals: 1 for +X+Y, 3 for +X-Y, 7 for -X+Y and 5 for -X-Y.
                            // Example: vector (1, 3) has ratio 3 and positive Y, so dir is 0.
                            int dir = angle > 2 ? posV.Y > 0 ? 0 : 4 : angle < 0.5 ? posV.X > 0 ? 2 : 6 : posV.X > 0 ? posV.Y > 0 ? 1 : 3 : posV.Y > 0 ? 7 : 5;

                            // Extent of the figure beyond its centre on each side: 2 for diagonal
                            // shapes and 3 for axis shapes, except 1.5 on the side whose far point
                            // is left out below. offY is the +Y side, offY0 the -Y side, offX the
                            // -X side and offX0 the +X side.
                            var offY = dir == 4 ? 1.5 : dir % 2 == 1 ? 2 : 3;
                            var offY0 = dir == 0 ? 1.5 : dir % 2 == 1 ? 2 : 3;
                            var offX = dir == 2 ? 1.5 : dir % 2 == 1 ? 2 : 3;
                            var offX0 = dir == 6 ? 1.5 : dir % 2 == 1 ? 2 : 3;

                            // Shifts the centre so the whole diamond fits the floor, whose X runs
                            // from -SizeLeft to SizeRight and whose Y runs from -SizeBack to
                            // SizeFront.
                            if (avgX < offX - floor.SizeLeft)
                            {
                                avgX = offX - floor.SizeLeft;
                            }
                            else if (avgX > floor.SizeRight - offX0)
                            {
                                avgX = floor.SizeRight - offX0;
                            }
                            if (avgY < offY0 - floor.SizeBack)
                            {
                                avgY = offY0 - floor.SizeBack;
                            }
                            else if (avgY > floor.SizeFront - offY)
                            {
                                avgY = floor.SizeFront - offY;
                            }

                            // Both branches yield exactly eight offsets: the centre, four
                            // neighbours and three of the four outer points, with the skipped
                            // point set by dir. That lets the zip below place all eight dancers.
                            var offsets = new List<Tuple<double, double>>();
                            offsets.Add(0, 0);
                            // Diagonal direction: four points at distance 2 on the axes plus three
                            // corners at (±2, ±2). The dropped corner is the one opposite dir, so
                            // dir 1 (+X+Y) drops (-2, -2).
                            if (dir % 2 == 1)
                            {
                                offsets.Add(0, 2);
                                offsets.Add(0, -2);
                                offsets.Add(2, 0);
                                offsets.Add(-2, 0);

                                if (dir != 1) offsets.Add(-2, -2);
                                if (dir != 3) offsets.Add(-2, 2);
                                if (dir != 5) offsets.Add(2, 2);
                                if (dir != 7) offsets.Add(2, -2);
                            }
                            else
                            {
                                // Axis direction: four diagonal neighbours at 1.5 plus three axis
                                // points at distance 3, again dropping the one opposite dir, so
                                // dir 0 (+Y) drops (0, -3).
                                offsets.Add(1.5, 1.5);
                                offsets.Add(-1.5, 1.5);
                                offsets.Add(1.5, -1.5);
                                offsets.Add(-1.5, -1.5);

                                if (dir != 0) offsets.Add(0, -3);
                                if (dir != 2) offsets.Add(-3, 0);
                                if (dir != 4) offsets.Add(0, 3);
                                if (dir != 6) offsets.Add(3, 0);
                            }

                            // Offsets are taken in list order, so the first input dancer lands on
                            // the centre.
                            return
                                offsets.Zip(
                                    dancers,
                                    (p, d) =>
                                    new Position
                                    {
                                        X = avgX + p.Item1,
                                        Y = avgY + p.Item2,
                                        Dancer = d
                                    });
                        }
                    },
                new Figure
                    {
                        Name = ResourceLibrary.Resources.FigureTwoRows,
                        IsValidFunction = p => p % 2 == 0 && !(p < 4),
                        ChangeFigureFunction = (positions, floor) =>
                        {
                            var dancers =
                                positions.Select(p => p.Dancer).ToList();

                            // Offered for even counts of at least four. Dancers fill two columns
                            // of count / 2 rows, and the slot at row i, column j takes dancer i *
                            // 2 + j.
                            var drange = dancers.Count;
                            var rows = Enumerable.Range(0, drange / 2);
                            var cols = Enumerable.Range(0, 2);
                            // Pairs of a row index from 0 to count/2 - 1 and a column of 0 or 1.
                            // Each pair maps to its own dancer.
                            var pos = EnumerableHelper.CartesianTuple(rows, cols);

                            var minX = positions.Min(p => p.X).RoundToRatio(2);
                            var maxX = positions.Max(p => p.X).RoundToRatio(2);
                            var deltaX = maxX - minX;

                            var minY = positions.Min(p => p.Y).RoundToRatio(2);
                            var maxY = positions.Max(p => p.Y).RoundToRatio(2);
                            var deltaY = maxY - minY;

                            // Diagonal case: the wider span is trimmed by half the difference on
                            // both sides, so the bounding box becomes square before the ladder is
                            // laid out.
                            if (deltaX * 0.5 < deltaY && deltaX * 2 > deltaY)
                            {
                                var c = (deltaX - deltaY) / 2;

                                if (c > double.Epsilon)
                                {
                                    minX += c;
                                    maxX -= c;
                                    deltaX = maxX - minX;
                                }
                                else if (c < double.Epsilon)
                                {
                                    minY -= c;
                                    maxY += c;
                                    deltaY = maxY - minY;
                                }

                                // Step for count / 2 rows using integer division. With 6 dancers,
                                // a square span of 6 gives steps of 2.
                                deltaX /= drange / 2;
                                deltaY /= drange / 2;

                                // Row i, column j sits (i + j, i + 1 - j) steps from the minimum
                                // corner, which gives two parallel diagonal lines one step apart.
                                return
                                    pos.Select(
                                        n =>
                                        new Position
                                        {
                                            X = minX + (n.Item1 + n.Item2) * deltaX,
                                            Y = minY + (n.Item1 + 1 - n.Item2) * deltaY,
                                            Dancer = dancers[n.Item1 * 2 + n.Item2]
                                        });
                            }
                            else if (deltaX > deltaY)
                            {
                                // Horizontal case: count / 2 slots are spread over the full X
                                // span, and the two lines lie one X step apart around the vertical
                                // middle. With 4 dancers the divisor is 1, so the slots sit at
                                // minX and maxX.
                                deltaX /= drange / 2 - 1;
                                var c = minY + (maxY - minY) / 2;
                                minY = c - deltaX / 2;

                                return
                                    pos.Select(
                                        n =>
                                        new Position
                                            {
                                                X = minX + n.Item1 * deltaX,
                                                Y = minY + n.Item2 * deltaX,
                                                Dancer = dancers[n.Item1 * 2 + n.Item2]
                                            });
                            }
                            else
                            {
                                // Vertical counterpart: two lines along Y around the horizontal
                                // middle, one Y step apart.
                                deltaY /= drange / 2 - 1;
                                var c = minX + (maxX - minX) / 2;
                                minX = c - deltaY / 2;

                                return
                                    pos.Select(
                                        n =>
                                        new Position
                                            {
                                                X = minX + n.Item2 * deltaY,
                                                Y = minY + n.Item1 * deltaY,
                                                Dancer = dancers[n.Item1 * 2 + n.Item2]
                                            });
                            }
                        }
                    }
            };

        /// <summary>
        /// Order matters here. The weighting items and TransitionLines must exist before the role
        /// list is filled, because selecting its first item runs OnRoleChange. That selects a
        /// figure, which runs OnFigureChange and then OnWeightingChange.
        /// </summary>
        public RearrangeDancersWindow(MainWindow mainWindow)
        {
            InitializeComponent();

            MainWindow = mainWindow;

            foreach (var wt in WeightingTypes)
            {
                var item = new ListBoxItem {Content = wt.Name};
                // OnWeightingChange reads the weighting type set here.
                item.Selected += (_, __) => { SelectedWeightingType = wt; };
                WeightingTypeBox.Items.Add(item);
            }
            WeightingTypeBox.SelectionChanged += OnWeightingChange;

            var floor = MainWindow.CurrentChoreo.Floor;
            FloorCanvas = new Canvas
            {
                Height = floor.Height,
                Width = floor.Width,
                Margin = new Thickness(1),
                Background = new SolidColorBrush(MainWindow.CurrentChoreo.Settings.FloorColor)
            };
            PreviewBox.Child = FloorCanvas;

            // Without a floor selection, every dancer of the choreography is rearranged.
            SelectedDancers = MainWindow.Floor.SelectedDancers.Select(dv => dv.Dancer);
            if (!SelectedDancers.Any())
            {
                SelectedDancers = MainWindow.CurrentChoreo.Dancers;
            }

            Title = string.Format(ResourceLibrary.Resources.RearrangeDancersTitle,
                                  SelectedDancers.Count());

            // One line per dancer, hidden until a figure is chosen. It is first drawn as a dot at
            // the dancer's target and then as a from-to stroke once a transition is shown.
            TransitionLines = new Dictionary<Dancer, Line>();
            foreach (var d in SelectedDancers)
            {
                var line = new Line
                {
                    StrokeThickness = 0.3,
                    StrokeStartLineCap = PenLineCap.Round,
                    StrokeEndLineCap = PenLineCap.Round,
                    Visibility = Visibility.Hidden
                };

                FloorCanvas.Children.Add(line);
                TransitionLines[d] = line;
            }

            FigureBox.SelectionChanged += OnFigureChange;

            // The role list appears only when the dancers have more than one role.
            var byRole = SelectedDancers.ToLookup(d => d.Role);
            if (byRole.Count > 1)
            {
                RolePanel.Visibility = Visibility.Visible;
                var item = new ListBoxItem
                {
                    Content = ResourceLibrary.Resources.MoveTogether
                };
                // Couple mode permutes only the largest role group. ApplyTransition's Couple
                // branch then carries along whoever stands on the same spot as each moved dancer.
                item.Selected += (_, __) =>
                {
                    SelectedDancers = byRole.MaxBy(g => g.Count()).First().AsEnumerable();

                    SelectedRoleType = RoleType.Couple;
                };
                RoleBox.Items.Add(item);
                // The modes that permute dancers of several roles are offered only for small
                // groups, because the number of assignments rated in OnWeightingChange grows
                // factorially: 8 targets already allow up to 40,320 orderings.
                if (SelectedDancers.Count() < 11)
                {
                    item = new ListBoxItem
                    {
                        Content = ResourceLibrary.Resources.MoveInRole
                    };
                    item.Selected += (_, __) =>
                    {
                        SelectedDancers = byRole.SelectMany(d => d);

                        SelectedRoleType = RoleType.InGroup;
                    };
                    RoleBox.Items.Add(item);
                }
                // All permutes every target among every dancer, so its limit is lower than that of
                // InGroup, which permutes only within each role.
                if (SelectedDancers.Count() < 9)
                {
                    item = new ListBoxItem
                    {
                        Content = ResourceLibrary.Resources.MoveEverywhere
                    };
                    item.Selected += (_, __) =>
                    {
                        SelectedDancers = byRole.SelectMany(d => d);

                        SelectedRoleType = RoleType.All;
                    };
                    RoleBox.Items.Add(item);
                }
                // One item per role limits the rearrangement to that role's dancers.
                foreach (var roleGrouping in byRole)
                {
                    item = new ListBoxItem
                    {
                        Content = roleGrouping.Key.Name
                    };
                    item.Selected += (_, __) =>
                    {
                        SelectedDancers = roleGrouping.AsEnumerable();

                        SelectedRoleType = RoleType.Group;
                    };
                    RoleBox.Items.Add(item);
                }
                RoleBox.SelectionChanged += OnRoleChange;
                // Selecting the first item sets SelectedDancers and SelectedRoleType through its
                // handler and, via SelectionChanged, runs OnRoleChange.
                RoleBox.SelectedIndex = 0;
            }
            else
            {
                // With one role, no role item is ever selected, so SelectedRoleType keeps its
                // default value, Couple, and the figure list is built directly.
                OnRoleChange(null, null);
            }

            // OK applies the shown transition before closing with a true result. Cancel leaves the
            // scenes untouched.
            OkayButton.Click += (_, __) =>
                {
                    ApplyTransition();
                    DialogResult = true;
                };
            CancelButton.Click += (_, __) => DialogResult = false;
        }

        /// <summary>
        /// Recomputes TargetPositions for the selected figure from the dancers' positions in the
        /// current scene. It marks each target with a zero-length, round-capped line in the
        /// dancer's colour, so a dot appears, then reruns the rating. Lines of dancers who are not
        /// in the new targets stay collapsed.
        /// </summary>
        private void OnFigureChange(object sender, SelectionChangedEventArgs e)
        {
            foreach (var line in TransitionLines.Values)
            {
                line.Visibility = Visibility.Collapsed;
            }

            TargetPositions = SelectedFigure.ChangeFigureFunction.Invoke(
                SelectedDancers.Select(d => MainWindow.CurrentScene.DancersToPositions[d]), MainWindow.CurrentChoreo.Floor).ToList();
            foreach (var tp in TargetPositions)
            {
                var line = TransitionLines[tp.Dancer];
                var canvasPoint = tp.GetCanvasPoint(MainWindow.CurrentChoreo.Floor);
                line.X1 = canvasPoint.X;
                line.Y1 = canvasPoint.Y;
                line.X2 = canvasPoint.X;
                line.Y2 = canvasPoint.Y;
                line.Stroke = new SolidColorBrush(tp.Dancer.GetPaintColor());
                line.Visibility = Visibility.Visible;
            }

            // Setting SelectedIndex to the value it already has raises no SelectionChanged, so in
            // that case the rating is called directly.
            if (WeightingTypeBox.SelectedIndex == 0)
            {
                OnWeightingChange(sender, e);
            }
            else
            {
                WeightingTypeBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rebuilds the figure list for the current dancer count. It reselects the previous figure
        /// when that figure is still offered, and otherwise index 0, which always exists because
        /// KeepFigure accepts any count.
        /// </summary>
        private void OnRoleChange(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedDancers == null)
                return;

            FigureBox.Items.Clear();

            ListBoxItem firstValid = null;
            foreach (var figure in Figures.Where(f => f.IsValidFunction(SelectedDancers.Count())))
            {
                var item = new ListBoxItem {Content = figure.Name};
                item.Selected += (_, __) => { SelectedFigure = figure; };
                FigureBox.Items.Add(item);
                if (figure == SelectedFigure)
                {
                    firstValid = item;
                }
            }
            if (firstValid == null)
            {
                FigureBox.SelectedIndex = 0;
            }
            else
            {
                FigureBox.SelectedItem = firstValid;
            }
        }

        private IList<Position> TargetPositions;
        private IDictionary<Dancer, Line> TransitionLines;
        /// <summary>
        /// Rates every assignment of the selected dancers' start positions, taken from the scene
        /// that GetLastScene returns, to TargetPositions, and lists the 100 cheapest with up to two
        /// decimals. A candidate is the list of (start, target) pairs produced by zipping the
        /// starts with one ordering of the targets.
        /// </summary>
        private void OnWeightingChange(object sender, SelectionChangedEventArgs e)
        {
            TransitionBox.Items.Clear();

            var lastScene = MainWindow.GetLastScene();

            var dancers =
                SelectedDancers.Select(d => lastScene.DancersToPositions[d]).ToList();

            IEnumerable<IEnumerable<Position>> positionCombinations;
            if (SelectedRoleType == RoleType.InGroup)
            {
                // InGroup: targets are permuted only within each role, with roles ordered by name,
                // and the per-role permutations are joined with CartesianConcat. The start
                // positions are sorted by the same role name to line up with those role-ordered
                // combinations.
                var roles = TargetPositions.ToLookup(p => p.Dancer.Role).OrderBy(g => g.Key.Name);
                positionCombinations =
                    roles.Select(
                        g => new Permutations<Position>(g.ToList(), new PositionSamePlace()).ToList())
                         .Fold(EnumerableHelper.CartesianConcat<Position>);
                dancers = dancers.OrderBy(d => d.Dancer.Role.Name).ToList();
            }
            else
            {
                // Otherwise any target may go to any dancer. PositionSamePlace is passed to
                // Permutations as the position comparer.
                positionCombinations =
                    new Permutations<Position>(
                        TargetPositions, new PositionSamePlace()).AsEnumerable();
            }

            // Every candidate is scored before sorting, so the whole permutation set is enumerated
            // even though only 100 are listed.
            foreach (var ratedTransition in positionCombinations.Select(
                    perm => dancers.Zip(perm, (d, p) => new KeyValuePair<Position, Position>(d, p))).Select(
                        t => new KeyValuePair<double, IEnumerable<KeyValuePair<Position, Position>>>(
                            SelectedWeightingType.WeightingFunction(t), t)).OrderBy(rt => rt.Key).Take(100))
            {
                var item = new ListBoxItem
                {
                    Content = string.Format("{0:0.##}", ratedTransition.Key)
                };
                item.Selected +=
                    (_, __) => ShowTransition(ratedTransition.Value);
                TransitionBox.Items.Add(item);
            }
            // Selecting the cheapest entry previews it at once and sets SelectedTransition for OK.
            TransitionBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Records the transition for ApplyTransition and redraws each moving dancer's line from
        /// start to target. The blue-to-green gradient uses absolute canvas coordinates, so its
        /// colour shows the direction of travel.
        /// </summary>
        private void ShowTransition(IEnumerable<KeyValuePair<Position, Position>> transition)
        {
            SelectedTransition = transition;
            foreach (var t in transition)
            {
                var line = TransitionLines[t.Key.Dancer];
                var fromPoint = t.Key.GetCanvasPoint(MainWindow.CurrentChoreo.Floor);
                var toPoint = t.Value.GetCanvasPoint(MainWindow.CurrentChoreo.Floor);
                line.X1 = fromPoint.X;
                line.Y1 = fromPoint.Y;
                line.X2 = toPoint.X;
                line.Y2 = toPoint.Y;

                line.Stroke = new LinearGradientBrush(Colors.RoyalBlue, Colors.LimeGreen, fromPoint, toPoint) { MappingMode = BrushMappingMode.Absolute };
                line.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Set only by ShowTransition. The keys carry the moving dancers, and the values carry the
        /// target slots.
        /// </summary>
        private IEnumerable<KeyValuePair<Position, Position>> SelectedTransition;
        private RoleType SelectedRoleType;
        /// <summary>
        /// Writes the previewed transition into the choreography. An undo step is pushed first, and
        /// then the current scene's positions take their target coordinates. Finally, in the
        /// current and every later scene, the position record of each target-slot dancer is handed
        /// to the dancer moving there, so that dancer follows the slot's path from then on.
        /// </summary>
        private void ApplyTransition()
        {
            MainWindow.PushUndo();
            var currentScene = MainWindow.CurrentScene;

            IEnumerable<KeyValuePair<Dancer, Dancer>> dancerTransitions;
            if (SelectedRoleType == RoleType.Couple)
            {
                var targetPositionsByDancer = TargetPositions.ToDictionary(p => p.Dancer);

                dancerTransitions =
                    SelectedTransition.SelectMany(
                        t =>
                        {
                            // For each move, this finds everyone sharing the start spot and
                            // everyone sharing the current spot of the target-slot dancer.
                            var fromPositions =
                                MainWindow.GetLastScene().Positions.Where(p => p.EqualPosition(t.Key));
                            var toPositions =
                                currentScene.Positions.Where(
                                    p => p.EqualPosition(currentScene.DancersToPositions[t.Value.Dancer]));

                            IEnumerable<KeyValuePair<Dancer, Dancer>> dancerPairs = null;

                            // When both spots hold the same number of dancers, and more than one,
                            // they are matched role by role in name order, first with first within
                            // each role. This happens only if every role group has equal size;
                            // otherwise only the single pair is used.
                            if (fromPositions.Count() == toPositions.Count() && fromPositions.Count() > 1)
                            {
                                var groupedByRoleFrom = fromPositions.GroupBy(p => p.Dancer.Role).OrderBy(g => g.Key.Name);
                                var groupedByRoleTo = toPositions.GroupBy(p => p.Dancer.Role).OrderBy(g => g.Key.Name);

                                var rolePairs =
                                    groupedByRoleFrom.Zip(
                                        groupedByRoleTo,
                                        (fromRole, toRole) =>
                                        new { fromRole, toRole });

                                if (groupedByRoleFrom.Count() == groupedByRoleTo.Count() &&
                                    rolePairs.All(p => p.fromRole.Count() == p.toRole.Count()))
                                {
                                    var dancerPairings =
                                        rolePairs.SelectMany(
                                            rolePair =>
                                            rolePair.fromRole.Zip(
                                                rolePair.toRole,
                                                (fromDancer, toDancer) =>
                                                new { fromDancer, toDancer }));

                                    dancerPairs =
                                        dancerPairings.Select(
                                            dancerPair =>
                                            new KeyValuePair<Dancer, Dancer>(
                                                dancerPair.fromDancer.Dancer, dancerPair.toDancer.Dancer));
                                }
                            }

                            dancerPairs = dancerPairs ??
                                          new KeyValuePair<Dancer, Dancer>(t.Key.Dancer, t.Value.Dancer).
                                              ElementToList();

                            // Every matched target-side dancer is moved onto the slot's target, so
                            // a stacked couple arrives together on one spot.
                            foreach (var d in dancerPairs.Select(p => p.Value))
                            {
                                var toPosition =
                                    targetPositionsByDancer[t.Value.Dancer];
                                var currentPosition =
                                    currentScene.DancersToPositions[d];
                                currentPosition.X = toPosition.X;
                                currentPosition.Y = toPosition.Y;
                            }

                            return dancerPairs;
                        }).ToList();
            }
            else
            {
                // Other role modes create one pair per transition and copy every target onto the
                // matching dancer's position in the current scene.
                dancerTransitions =
                    SelectedTransition.Select(t => new KeyValuePair<Dancer, Dancer>(t.Key.Dancer, t.Value.Dancer)).
                        ToList();

                foreach (var tp in TargetPositions)
                {
                    var cp = currentScene.DancersToPositions[tp.Dancer];
                    cp.X = tp.X;
                    cp.Y = tp.Y;
                }
            }

            // Skip(currentSceneIndex) starts at the current scene, so earlier scenes keep their
            // dancers.
            foreach (var scene in MainWindow.CurrentChoreo.Scenes.Skip(MainWindow.currentSceneIndex))
            {
                foreach (var pair in dancerTransitions)
                {
                    scene.DancersToPositions[pair.Value].Dancer = pair.Key;
                }
                scene.InvalidateDancers();
            }

            MainWindow.RefreshScene();
        }

        /// <summary>
        /// Set by the role item handlers. Only InGroup changes the rating and only Couple changes
        /// the apply step; All and Group take the general path in both.
        /// </summary>
        private enum RoleType
        {
            Couple,
            InGroup,
            All,
            Group
        }
    }
}
