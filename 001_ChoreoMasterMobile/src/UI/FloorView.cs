using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using ChoreoMasterMobile.Core.Controller;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using ResourceLibrary;
using Coords = ChoreoMasterMobile.Core.Model.Coords;
using CoreModel = ChoreoMasterMobile.Core.Model;
using CorePositions = System.Collections.Generic.IDictionary<ChoreoMasterMobile.Core.Model.DancerId, ChoreoMasterMobile.Core.Model.Position>;
using DancerId = ChoreoMasterMobile.Core.Model.DancerId;
using RoleId = ChoreoMasterMobile.Core.Model.RoleId;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// The dance floor editor. Its Canvas is the floor in metres with the front edge on top; the
	/// DancerViews draw on it. Selection, dragging, curves and the line tools work on the current
	/// scene. The geometry and selection rules come from the Core library, which sees the desktop
	/// positions keyed by each dancer's place in Choreography.Dancers.
	/// </summary>
	public class FloorView
	{
		/// <summary>
		/// How far (m) the mouse may move before a press counts as a drag.
		/// </summary>
		private const double ClickTolerance = 0.05;
		private const double MarkerRadius = 0.4;
		private const double HandleRadius = 0.2;

		private readonly MainWindow mainWindow;
		private readonly Choreography choreo;
		private readonly List<UIElement> temporaryLines = new List<UIElement>();

		private DancerDrag drag;
		private CurveDrag curveDrag;
		private Point? rectangleStart;
		private bool rectangleDeselects;
		private System.Windows.Shapes.Rectangle rubberBand;
		private bool selectPairOnClick;

		public Canvas Canvas { get; }
		public Floor Floor { get; }
		public IDictionary<Dancer, DancerView> Dancers { get; set; }
		public MultiSelection SelectedDancers { get; }

		public FloorView(MainWindow mainWindow)
		{
			this.mainWindow = mainWindow;
			choreo = mainWindow.CurrentChoreo;
			Floor = choreo.Floor;
			SelectedDancers = new MultiSelection(this, Enumerable.Empty<int>());

			Canvas = new Canvas
			{
				Width = Floor.Width,
				Height = Floor.Height,
				Margin = new Thickness(1),
				Background = new SolidColorBrush(choreo.Settings.FloorColor)
			};
			if (choreo.Settings.GridLines)
			{
				var lines = new CoreModel.Floor { SizeFront = Floor.SizeFront, SizeBack = Floor.SizeBack, SizeLeft = Floor.SizeLeft, SizeRight = Floor.SizeRight }.Lines;
				foreach (var line in lines)
				{
					AddFloorLine(ToCanvas(line.Start), ToCanvas(line.End), Brushes.Black, 0.02, line.Importance / 255d);
				}
			}
			var centre = ToCanvas(Coords.Origin);
			AddFloorLine(centre - new Vector(0.3, 0), centre + new Vector(0.3, 0), Brushes.Black, 0.05, 1);
			AddFloorLine(centre - new Vector(0, 0.3), centre + new Vector(0, 0.3), Brushes.Black, 0.05, 1);
			AddFloorLine(new Point(0, 0), new Point(Floor.Width, 0), Brushes.Green, 0.1, 1).StrokeDashArray = new DoubleCollection { 2, 1 };

			// Clicks and rectangles may start beside the floor; the window removes this handler
			// again when it opens the next floor.
			mainWindow.CenterDock.MouseDown += FloorMouseDown;
			Canvas.MouseMove += FloorMouseMove;
			Canvas.MouseUp += FloorMouseUp;
		}

		private Line AddFloorLine(Point from, Point to, Brush brush, double thickness, double opacity)
		{
			var line = new Line { X1 = from.X, Y1 = from.Y, X2 = to.X, Y2 = to.Y, Stroke = brush, StrokeThickness = thickness, Opacity = opacity, IsHitTestVisible = false };
			Canvas.Children.Add(line);
			return line;
		}

		#region Conversion to the Core library

		private int Resolution => choreo.Settings.Resolution;

		private DancerId Id(Dancer dancer) => (DancerId)choreo.Dancers.IndexOf(dancer);

		private Dancer DancerOf(DancerId id) => choreo.Dancers[(int)id];

		private DancerView ViewOf(int index) => Dancers[choreo.Dancers[index]];

		private Coords ToCoords(Point canvasPoint) => new Coords(canvasPoint.X - Floor.SizeLeft, Floor.SizeFront - canvasPoint.Y);

		private Point ToCanvas(Coords coords) => Position.ConvertToCanvasPoint(coords.X, coords.Y, Floor);

		private Coords CoordsOf(Dancer dancer) => ToCore(mainWindow.CurrentScene.DancersToPositions[dancer]).Coords;

		private static CoreModel.Position ToCore(Position p) => new CoreModel.Position(new Coords(p.X, p.Y))
		{
			Orientation = p.O,
			Curve1 = p.Curve1X == null || p.Curve1Y == null ? (Coords?)null : new Coords(p.Curve1X.Value - p.X, p.Curve1Y.Value - p.Y),
			Curve2 = p.Curve2X == null || p.Curve2Y == null ? (Coords?)null : new Coords(p.Curve2X.Value - p.X, p.Curve2Y.Value - p.Y)
		};

		/// <summary>
		/// The current scene as a Core choreography: the dancers that the role box lets through
		/// (or all), roles ranked by ZIndex, and the selection with its last picked dancers.
		/// </summary>
		private CoreModel.Choreography ToCore(bool byRoleBox)
		{
			var scene = mainWindow.CurrentScene;
			var roles = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList();
			var dancers = scene.Positions.Select(p => p.Dancer).Where(d => !byRoleBox || PassesRoleBox(d)).ToList();
			var core = new CoreModel.Choreography
			{
				Roles = roles.Select((r, i) => new CoreModel.Role { Name = r.Name, Index = (RoleId)i }).ToDictionary(r => r.Index),
				Dancers = dancers.ToDictionary(Id, d => new CoreModel.Dancer(Id(d), (RoleId)roles.IndexOf(d.Role)))
			};
			core.SceneList.AddLast(new CoreModel.Scene
			{
				Positions = new Core.Helper.ObservableDictionary<DancerId, CoreModel.Position>(dancers.ToDictionary(Id, d => ToCore(scene.DancersToPositions[d])))
			});
			core.SelectedDancers.Set(SelectedDancers.Indices.Select(i => (DancerId)i));
			if (SelectedDancers.LastAdded.Any())
			{
				core.SelectedDancers.Add(SelectedDancers.LastAdded.Select(i => (DancerId)i));
			}
			return core;
		}

		private bool PassesRoleBox(Dancer dancer)
			=> mainWindow.RoleBox.SelectedIndex <= 0 || dancer.Role.Name == mainWindow.RoleBox.SelectedItem?.ToString();

		private CorePositions SelectedCorePositions()
			=> ToCore(false).SceneList.CurrentScene.GetDancerPositions(SelectedDancers.Indices.Select(i => (DancerId)i));

		private static CorePositions Merge(CorePositions positions, CorePositions changed)
		{
			var merged = new Dictionary<DancerId, CoreModel.Position>(positions);
			foreach (var position in changed)
			{
				merged[position.Key] = position.Value;
			}
			return merged;
		}

		private CorePositions Snap(CorePositions positions) => positions.ToDictionary(p => p.Key, p =>
		{
			var snapped = p.Value.DeepClone();
			snapped.Coords = snapped.Coords.FitToResolution(Resolution);
			return snapped;
		});

		private static double? Normalized(double? degrees) => degrees == null ? (double?)null : (degrees.Value % 360 + 360) % 360;

		/// <summary>
		/// Writes Core positions back into the current scene; curve points become absolute again.
		/// </summary>
		private void Write(CorePositions positions)
		{
			foreach (var core in positions)
			{
				var position = mainWindow.CurrentScene.DancersToPositions[DancerOf(core.Key)];
				position.X = core.Value.Coords.X;
				position.Y = core.Value.Coords.Y;
				position.O = Normalized(core.Value.Orientation);
				position.Curve1X = core.Value.Curve1?.X + position.X;
				position.Curve1Y = core.Value.Curve1?.Y + position.Y;
				position.Curve2X = core.Value.Curve2?.X + position.X;
				position.Curve2Y = core.Value.Curve2?.Y + position.Y;
			}
		}

		#endregion

		#region Selection

		/// <summary>
		/// The selected dancers, kept as their places in Choreography.Dancers: a deep clone keeps
		/// them, so an undo step can carry the selection.
		/// </summary>
		public class MultiSelection : IEnumerable<DancerView>
		{
			private readonly FloorView floor;
			private HashSet<int> selected;

			internal MultiSelection(FloorView floor, IEnumerable<int> selected)
			{
				this.floor = floor;
				this.selected = new HashSet<int>(selected);
			}

			public IEnumerable<int> Indices => selected;

			/// <summary>
			/// The dancers passed to the latest Add or Set ("last picked").
			/// </summary>
			public IEnumerable<int> LastAdded { get; private set; } = Enumerable.Empty<int>();

			public MultiSelection Copy() => new MultiSelection(floor, selected) { LastAdded = LastAdded.ToList() };

			public bool Contains(Dancer dancer) => selected.Contains(floor.choreo.Dancers.IndexOf(dancer));

			public void Set(IEnumerable<int> indices)
			{
				LastAdded = indices.ToList();
				Apply(LastAdded);
			}

			/// <summary>
			/// Takes over another floor's selection (same choreography, e.g. an undo step).
			/// </summary>
			public void Set(MultiSelection other)
			{
				var valid = other.selected.Where(i => i < floor.choreo.Dancers.Count && floor.Dancers.ContainsKey(floor.choreo.Dancers[i]));
				Apply(valid);
				LastAdded = other.LastAdded.Where(selected.Contains).ToList();
			}

			public void Add(IEnumerable<int> indices)
			{
				LastAdded = indices.ToList();
				Apply(selected.Union(LastAdded));
			}

			public void Remove(IEnumerable<int> indices)
			{
				var removed = indices.ToList();
				LastAdded = LastAdded.Except(removed).ToList();
				Apply(selected.Except(removed));
			}

			private void Apply(IEnumerable<int> indices)
			{
				var next = new HashSet<int>(indices);
				foreach (var index in selected.Except(next))
				{
					floor.ViewOf(index).Unselect();
				}
				foreach (var index in next.Except(selected))
				{
					floor.ViewOf(index).Select();
				}
				selected = next;
				floor.mainWindow.SelectedDancersChanged();
				floor.ShowStatus();
			}

			public IEnumerator<DancerView> GetEnumerator() => selected.Select(floor.ViewOf).ToList().GetEnumerator();

			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		}

		private static IEnumerable<int> Indices(IEnumerable<DancerId> ids) => ids.Select(id => (int)id).ToList();

		private IEnumerable<int> PairOf(Dancer dancer) => Indices(ToCore(true).SelectionController.OnCoords(CoordsOf(dancer)));

		private void SelectPair(Dancer dancer) => SelectedDancers.Set(PairOf(dancer));

		private void TogglePair(Dancer dancer)
		{
			var pair = PairOf(dancer).ToList();
			if (pair.Any() && pair.All(SelectedDancers.Indices.Contains))
				SelectedDancers.Remove(pair);
			else
				SelectedDancers.Add(pair);
		}

		private void SelectAll() => SelectedDancers.Set(Indices(ToCore(true).SelectionController.AllDancers()));

		private void ClearSelection() => SelectedDancers.Set(Enumerable.Empty<int>());

		/// <summary>
		/// Inverts the selection among the dancers the role box lets through; the others keep it.
		/// </summary>
		private void InvertSelection()
		{
			var unselected = Indices(ToCore(true).SelectionController.Unselected());
			SelectedDancers.Set(SelectedDancers.Indices.Where(i => !PassesRoleBox(choreo.Dancers[i])).Concat(unselected).ToList());
		}

		private void SelectBetween(Coords at, Dancer dancer)
		{
			var between = Indices(ToCore(true).SelectionController.BetweenLastAllAndPoint(at));
			SelectedDancers.Add(dancer == null ? between : between.Concat(PairOf(dancer)).ToList());
		}

		private void SelectNearestHalf(Coords at) => SelectedDancers.Set(Indices(ToCore(true).SelectionController.NearestHalf(at)));

		private void SelectEverySecond(Coords at) => SelectedDancers.Set(Indices(ToCore(true).SelectionController.EverySecond(at)));

		private void SelectBlock(Coords at) => SelectedDancers.Set(Indices(ToCore(true).SelectionController.Block(at)));

		private void SelectInRectangle(Point from, Point to, bool deselect)
		{
			var corner1 = ToCoords(from);
			var corner2 = ToCoords(to);
			var inside = Indices(ToCore(true).SelectionController.InRectangle(new CoreModel.Rectangle { Left = corner1.X, Right = corner2.X, Bottom = corner1.Y, Top = corner2.Y }));
			if (deselect)
				SelectedDancers.Remove(inside);
			else
				SelectedDancers.Set(inside);
		}

		/// <summary>
		/// The dancer whose marker lies under the point, the upper role first.
		/// </summary>
		private Dancer DancerAt(Coords at) => mainWindow.CurrentScene.Positions
			.Where(p => ToCore(p).Coords.Distance(at) <= MarkerRadius)
			.OrderBy(p => ToCore(p).Coords.Distance(at))
			.ThenByDescending(p => p.Dancer.Role.ZIndex)
			.Select(p => p.Dancer)
			.FirstOrDefault();

		/// <summary>
		/// The positions of the selected dancers in the scene, or of everyone when nobody is
		/// selected.
		/// </summary>
		public IEnumerable<Position> GetRelevantPositions(Scene scene)
		{
			var selected = SelectedDancers.Select(dv => dv.Dancer).ToList();
			return selected.Any() ? selected.Select(d => scene.DancersToPositions[d]).ToList() : scene.Positions.ToList();
		}

		/// <summary>
		/// Click selection on a dancer, at mouse-down. A plain click on a dancer that is already
		/// selected keeps the selection, so it can be dragged; without a drag it selects the pair
		/// at mouse-up.
		/// </summary>
		public void HandleClick(MouseButtonEventArgs args, ModifierKeys modifiers, Dancer dancer)
		{
			selectPairOnClick = false;
			if (args.ClickCount >= 3 || modifiers == ModifierKeys.Alt)
			{
				SelectAll();
			}
			else if (args.ClickCount == 2)
			{
				SelectBlock(CoordsOf(dancer));
			}
			else if (modifiers == ModifierKeys.Control)
			{
				TogglePair(dancer);
			}
			else if (modifiers == ModifierKeys.Shift)
			{
				SelectBetween(CoordsOf(dancer), dancer);
			}
			else if (modifiers == (ModifierKeys.Shift | ModifierKeys.Alt))
			{
				SelectNearestHalf(CoordsOf(dancer));
			}
			else if (modifiers == (ModifierKeys.Control | ModifierKeys.Alt))
			{
				SelectEverySecond(CoordsOf(dancer));
			}
			else if (SelectedDancers.Contains(dancer))
			{
				selectPairOnClick = true;
			}
			else
			{
				SelectPair(dancer);
			}
		}

		private void FloorMouseDown(object sender, MouseButtonEventArgs args)
		{
			if (args.ChangedButton != MouseButton.Left)
			{
				RightClick(args);
				return;
			}
			args.Handled = true;
			var point = args.GetPosition(Canvas);
			var modifiers = Keyboard.Modifiers;
			if (args.ClickCount >= 3 || modifiers == ModifierKeys.Alt)
			{
				SelectAll();
			}
			else if (modifiers == ModifierKeys.Control)
			{
				InvertSelection();
			}
			else if (modifiers == (ModifierKeys.Shift | ModifierKeys.Alt))
			{
				SelectNearestHalf(ToCoords(point));
			}
			else if (modifiers == (ModifierKeys.Control | ModifierKeys.Alt))
			{
				SelectEverySecond(ToCoords(point));
			}
			else if (modifiers == ModifierKeys.None || modifiers == ModifierKeys.Shift)
			{
				// A click (none: clear, Shift: between) or a rectangle, decided at mouse-up.
				rectangleStart = point;
				rectangleDeselects = modifiers == ModifierKeys.Shift;
				Canvas.CaptureMouse();
			}
		}

		private void FloorMouseMove(object sender, MouseEventArgs args)
		{
			if (rectangleStart == null)
			{
				return;
			}
			var rect = new Rect(rectangleStart.Value, args.GetPosition(Canvas));
			if (rubberBand == null)
			{
				rubberBand = new System.Windows.Shapes.Rectangle { Stroke = Brushes.DimGray, StrokeThickness = 0.04, StrokeDashArray = new DoubleCollection { 3, 2 }, IsHitTestVisible = false };
				Panel.SetZIndex(rubberBand, 1000);
				Canvas.Children.Add(rubberBand);
			}
			Canvas.SetLeft(rubberBand, rect.X);
			Canvas.SetTop(rubberBand, rect.Y);
			rubberBand.Width = rect.Width;
			rubberBand.Height = rect.Height;
		}

		private void FloorMouseUp(object sender, MouseButtonEventArgs args)
		{
			if (rectangleStart == null || args.ChangedButton != MouseButton.Left)
			{
				return;
			}
			var start = rectangleStart.Value;
			var end = args.GetPosition(Canvas);
			EndRectangle();
			if ((end - start).Length < ClickTolerance)
			{
				if (rectangleDeselects)
					SelectBetween(ToCoords(end), null);
				else
					ClearSelection();
			}
			else
			{
				SelectInRectangle(start, end, rectangleDeselects);
			}
		}

		private void EndRectangle()
		{
			rectangleStart = null;
			Canvas.Children.Remove(rubberBand);
			rubberBand = null;
			Canvas.ReleaseMouseCapture();
		}

		/// <summary>
		/// A menu of every way to select dancers, acting where the right click happened.
		/// </summary>
		public void RightClick(MouseButtonEventArgs args)
		{
			args.Handled = true;
			var at = ToCoords(args.GetPosition(Canvas));
			var dancer = DancerAt(at);
			var menu = new ContextMenu { PlacementTarget = Canvas };
			void AddItem(string text, Action action)
			{
				var item = new MenuItem { Header = text, IsEnabled = action != null };
				item.Click += (sender, e) => action();
				menu.Items.Add(item);
			}
			AddItem(Resources.EinzelnenPaarAuswählenKlickAufTänzer, dancer == null ? (Action)null : () => SelectPair(dancer));
			AddItem(Resources.AuswahlHinzufügenEntfernenStrgKlickAufTänzer, dancer == null ? (Action)null : () => TogglePair(dancer));
			AddItem(Resources.MagischeBlockauswahlDoppelklick, dancer == null ? (Action)null : () => SelectBlock(CoordsOf(dancer)));
			AddItem(Resources.ZwischenLetztemTänzerUndHierAuswählenShiftKlick, () => SelectBetween(at, dancer));
			AddItem(Resources.NaheHälfteAuswählenShiftAltKlick, () => SelectNearestHalf(at));
			AddItem(Resources.AbwechselndVonHierAusStrgAltKlick, () => SelectEverySecond(at));
			AddItem(Resources.AlleAuswählenAltKlickDreifachklick, SelectAll);
			AddItem(Resources.AuswahlUmkehrenStrgKlick, InvertSelection);
			AddItem(Resources.AuswahlAufhebenKlick, ClearSelection);
			// Dragging gestures, listed for reference.
			AddItem(Resources.InRechteckAuswählenGedrücktHaltenUndZiehen, null);
			AddItem(Resources.InRechteckAbwählenGedrücktHaltenUndMitShiftZiehen, null);
			menu.IsOpen = true;
		}

		/// <summary>
		/// The views of all dancers standing where this one stands (this one included), the upper
		/// role first.
		/// </summary>
		public IEnumerable<DancerView> GetDancersOnPosition(Dancer dancer)
		{
			var position = mainWindow.CurrentScene.DancersToPositions[dancer];
			return mainWindow.CurrentScene.Positions
				.Where(p => p.EqualPosition(position))
				.OrderByDescending(p => p.Dancer.Role.ZIndex)
				.Select(p => Dancers[p.Dancer])
				.ToList();
		}

		public void ShowStatus()
		{
			var count = SelectedDancers.Indices.Count();
			mainWindow.StatusBar.Text = count == 0 ? Resources.KeinTänzerAusgewählt : string.Format(Resources._0TänzerAusgewählt, count);
		}

		#endregion

		#region Dragging dancers

		private class DancerDrag
		{
			public Dancer Grabbed;
			public Point Start;
			public TransformationType Mode;
			public CorePositions Originals;
			public CorePositions Result;
			public UndoState Backup;
			public bool SelectPairOnClick;
			public double? ReferenceAngle;
		}

		/// <summary>
		/// Starts dragging the selection (or the grabbed dancer alone when it is not selected) in
		/// the mode of the transformation box.
		/// </summary>
		public void DancerMouseDown(Dancer dancer, Point pointInMarker, ModifierKeys modifiers)
		{
			var mode = (TransformationType)mainWindow.TransformationBox.SelectedIndex;
			var dragged = SelectedDancers.Contains(dancer) ? SelectedDancers.Indices.ToList() : new List<int> { (int)Id(dancer) };
			drag = new DancerDrag
			{
				Grabbed = dancer,
				Start = Mouse.GetPosition(Canvas),
				Mode = mode,
				Originals = ToCore(false).SceneList.CurrentScene.GetDancerPositions(dragged.Select(i => (DancerId)i)),
				Backup = mode == TransformationType.Locked ? null : mainWindow.CreateBackupState(),
				SelectPairOnClick = selectPairOnClick
			};
		}

		public void DancerMouseMove(Point canvasPoint, ModifierKeys modifiers)
		{
			if (drag == null || drag.Mode == TransformationType.Locked)
			{
				return;
			}
			if (drag.Result == null && (canvasPoint - drag.Start).Length < ClickTolerance)
			{
				return;
			}
			drag.Result = Transform(drag, canvasPoint, modifiers.HasFlag(ModifierKeys.Shift), out var status);
			// The scene holds the preview, so the ways and their curve points move as they will be
			// committed; Escape writes the originals back.
			Write(drag.Result);
			foreach (var position in drag.Result)
			{
				var view = Dancers[DancerOf(position.Key)];
				view.Position = ToCanvas(position.Value.Coords);
				view.Orientation = Normalized(position.Value.Orientation);
				view.RedrawLines();
			}
			mainWindow.StatusBar.Text = status;
		}

		/// <summary>
		/// Ends a drag, already written into the scene by the preview, as one undo step; a press
		/// without a drag is a click.
		/// </summary>
		public void DancerMouseUp(ModifierKeys modifiers)
		{
			var finished = drag;
			drag = null;
			if (finished == null)
			{
				return;
			}
			if (finished.Result != null)
			{
				// Only a drag that changed a position is an undo step.
				if (finished.Result.Any(p => Changed(p.Value, finished.Originals[p.Key])))
				{
					mainWindow.PushBackupState(finished.Backup);
					mainWindow.RefreshSceneListboxItems();
				}
				mainWindow.RefreshScene();
			}
			else if (finished.SelectPairOnClick)
			{
				SelectPair(finished.Grabbed);
			}
		}

		private static bool Changed(CoreModel.Position now, CoreModel.Position before) =>
			now.Coords != before.Coords || now.Orientation != before.Orientation || now.Curve1 != before.Curve1 || now.Curve2 != before.Curve2;

		private static double Ratio(double now, double before) => Math.Abs(before) < 1e-9 ? 1 : now / before;

		/// <summary>
		/// Rotates by angle (radians, counter-clockwise) and scales around the centre; the facing
		/// directions (degrees, clockwise) turn along.
		/// </summary>
		private static CorePositions Turn(CorePositions positions, Coords centre, double angle, double scale)
		{
			var rotated = Merge(positions, positions.Rotate(centre, angle));
			var scaled = Merge(rotated, rotated.Scale(centre, scale, scale));
			return Merge(scaled, scaled.ChangeOrientation(-angle * 180 / Math.PI));
		}

		/// <summary>
		/// The dragged positions for the mouse at canvasPoint, snapped to 1/Resolution m.
		/// </summary>
		private CorePositions Transform(DancerDrag d, Point canvasPoint, bool shift, out string status)
		{
			var start = ToCoords(d.Start);
			var now = ToCoords(canvasPoint);
			var originals = d.Originals;
			var grabbed = originals[Id(d.Grabbed)].Coords;
			switch (d.Mode)
			{
				case TransformationType.Move:
				{
					// The grabbed dancer lands on the grid; everyone moves by the same amount.
					var delta = (grabbed + (now - start)).FitToResolution(Resolution) - grabbed;
					status = string.Format(Resources._0010Verschiebung20M30M40MGesamt, grabbed.X + delta.X, grabbed.Y + delta.Y, delta.X, delta.Y, delta.Length());
					return Merge(originals, originals.Translate(delta));
				}
				case TransformationType.TurnAroundMid:
				{
					// Around the middle of the smallest circle holding the spots; the distance to it
					// sets the size, unless Shift keeps it.
					var centre = originals.GetDistinctCoords().GetEnclosingCircle().Center;
					var angle = (now - centre).GetAngle() - (start - centre).GetAngle();
					var scale = shift ? 1 : Ratio((now - centre).Length(), (start - centre).Length());
					status = string.Format(Resources._0010Drehung20Größe30, centre.X, centre.Y, (-angle * 180 / Math.PI).AsNiceAngle(), scale * 100);
					return Snap(Turn(originals, centre, angle, scale));
				}
				case TransformationType.TurnAroundDancer:
				{
					// The angle counts from where the mouse first leaves the grabbed dancer's marker.
					var offset = now - grabbed;
					if (d.ReferenceAngle == null)
					{
						if (offset.Length() < MarkerRadius)
						{
							status = string.Format(Resources.Drehung00, 0);
							return originals;
						}
						d.ReferenceAngle = offset.GetAngle();
					}
					var degrees = (offset.GetAngle() - d.ReferenceAngle.Value) * 180 / Math.PI;
					if (shift)
					{
						degrees = degrees.Round(22.5);
					}
					status = string.Format(Resources.Drehung00, (-degrees).AsNiceAngle());
					return Snap(Turn(originals, grabbed, degrees * Math.PI / 180, 1));
				}
				case TransformationType.Scale:
				{
					// The side opposite the grabbed dancer stays; Shift keeps the aspect ratio.
					var box = originals.GetDistinctCoords().GetBoundingRectangle();
					var anchor = new Coords(
						grabbed.X >= (box.Left + box.Right) / 2 ? box.Left : box.Right,
						grabbed.Y >= (box.Bottom + box.Top) / 2 ? box.Bottom : box.Top);
					var target = grabbed + (now - start);
					var scaleX = Ratio(target.X - anchor.X, grabbed.X - anchor.X);
					var scaleY = Ratio(target.Y - anchor.Y, grabbed.Y - anchor.Y);
					if (shift)
					{
						scaleX = scaleY = Math.Abs(scaleX - 1) > Math.Abs(scaleY - 1) ? scaleX : scaleY;
					}
					status = string.Format(Resources._0010Breite20M30Höhe40M50, target.X, target.Y,
						(box.Right - box.Left) * Math.Abs(scaleX), scaleX * 100, (box.Top - box.Bottom) * Math.Abs(scaleY), scaleY * 100);
					return Snap(Merge(originals, originals.Scale(anchor, scaleX, scaleY)));
				}
				case TransformationType.Direction:
				{
					// Facing from the grabbed dancer to the mouse: 0° = front, clockwise; inside the
					// marker no direction.
					var offset = now - grabbed;
					double? degrees = null;
					if (offset.Length() >= MarkerRadius)
					{
						degrees = Math.Atan2(offset.X, offset.Y) * 180 / Math.PI;
						degrees = Normalized(shift ? degrees.Value.Round(45) : degrees);
					}
					status = degrees == null ? Resources.KeinWinkelFestgelegt : string.Format(Resources.Winkel000, degrees);
					return Merge(originals, originals.SetOrientation(degrees));
				}
				default:
					status = Resources.PositionenGesperrt;
					return originals;
			}
		}

		/// <summary>
		/// Cancels a running drag, rectangle or curve drag; with nothing running it clears the
		/// selection.
		/// </summary>
		public void Escape()
		{
			HideTemporaryHoverLines();
			if (drag != null)
			{
				Write(drag.Originals);
				drag = null;
				mainWindow.RefreshScene();
			}
			else if (curveDrag != null)
			{
				var view = Dancers[curveDrag.Dancer];
				curveDrag = null;
				view.RedrawLines();
			}
			else if (rectangleStart != null)
			{
				EndRectangle();
			}
			else
			{
				ClearSelection();
			}
		}

		#endregion

		#region Curves

		private class CurveDrag
		{
			public Dancer Dancer;
			public Vector Offset;
			public Point? Point;
			public UndoState Backup;
		}

		public void CurveMouseDown(Dancer dancer, Point pointInHandle, bool isLastPosition, bool isPoint2)
		{
			curveDrag = new CurveDrag
			{
				Dancer = dancer,
				Offset = pointInHandle - new Point(HandleRadius, HandleRadius),
				Backup = mainWindow.CreateBackupState()
			};
		}

		public void CurveMouseMove(Point canvasPoint, bool isLastPosition, bool isPoint2)
		{
			if (curveDrag == null)
			{
				return;
			}
			curveDrag.Point = canvasPoint - curveDrag.Offset;
			Dancers[curveDrag.Dancer].RedrawLines(curveDrag.Point, isLastPosition, isPoint2);
		}

		/// <summary>
		/// Stores the dragged control point in the position whose way it shapes: the previous
		/// scene's for the incoming way, the current scene's for the outgoing one.
		/// </summary>
		public void CurveMouseUp(bool isLastPosition, bool isPoint2)
		{
			var finished = curveDrag;
			curveDrag = null;
			if (finished?.Point == null)
			{
				return;
			}
			var scene = isLastPosition ? mainWindow.GetLastScene() : mainWindow.CurrentScene;
			var position = scene.DancersToPositions[finished.Dancer];
			if (isPoint2)
				position.SetCurve2CanvasPoint(finished.Point, Floor);
			else
				position.SetCurve1CanvasPoint(finished.Point, Floor);
			mainWindow.PushBackupState(finished.Backup);
			Dancers[finished.Dancer].RedrawLines();
		}

		/// <summary>
		/// Turns the way to the next scene of the relevant dancers into a straight line, a simple
		/// or a complex curve, as one undo step. False on the last scene, which has no way: the
		/// curve box then shows the current ways again.
		/// </summary>
		public bool SetSelectedDancersCurve(CurveType curveType)
		{
			var next = mainWindow.GetNextScene();
			if (next == null)
			{
				mainWindow.UpdateCurveType();
				return false;
			}
			if (curveType == CurveType.Ignore || curveType == CurveType.Undefined)
			{
				return true;
			}
			mainWindow.PushUndo();
			foreach (var position in GetRelevantPositions(mainWindow.CurrentScene))
			{
				var nextPosition = next.DancersToPositions[position.Dancer];
				switch (curveType)
				{
					case CurveType.Straight:
						position.TransformToStraight();
						break;
					case CurveType.Simple:
						position.TransformToSimpleCurve(nextPosition);
						break;
					case CurveType.Complex:
						position.TransformToComplexCurve(nextPosition);
						break;
				}
				Dancers[position.Dancer].RedrawLines();
			}
			return true;
		}

		#endregion

		#region Distribute, arrange, swap

		public void DistributeSelectedDancers() => ApplyLineTool(p => p.DistributeInLine());

		public void ArrangeSelectedDancers() => ApplyLineTool(p => p.ArrangeInLine());

		/// <summary>
		/// Puts the selected spots on the line between the two outermost ones; dancers on one spot
		/// stay together. Needs three spots or more.
		/// </summary>
		private void ApplyLineTool(Func<CorePositions, CorePositions> tool)
		{
			HideTemporaryHoverLines();
			var positions = SelectedCorePositions();
			if (positions.GetDistinctCoords().Count() < 3)
			{
				mainWindow.StatusBar.Text = Resources.Select3OrMoreDancersOrPairs;
				return;
			}
			Write(tool(positions));
			mainWindow.RefreshSceneListboxItems();
		}

		/// <summary>
		/// The pairs to exchange: the dancers of exactly two spots, matched by role; null when the
		/// selection is not two such spots.
		/// </summary>
		private List<(Dancer, Dancer)> GetSwaps()
		{
			var core = ToCore(false);
			var positions = core.SceneList.CurrentScene.GetDancerPositions(SelectedDancers.Indices.Select(i => (DancerId)i));
			try
			{
				return positions.GetSwaps(core).Select(s => (DancerOf(s.Item1), DancerOf(s.Item2))).ToList();
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		/// <summary>
		/// Exchanges the two selected dancers or pairs in this and every following scene.
		/// </summary>
		public void SwapSelectedDancers()
		{
			HideTemporaryHoverLines();
			var swaps = GetSwaps();
			if (swaps == null)
			{
				mainWindow.StatusBar.Text = Resources.Select2DancersOrPairs;
				return;
			}
			foreach (var scene in choreo.Scenes.Skip(mainWindow.currentSceneIndex))
			{
				var exchanged = swaps.SelectMany(s => new[]
				{
					(Position: scene.DancersToPositions[s.Item1], Dancer: s.Item2),
					(Position: scene.DancersToPositions[s.Item2], Dancer: s.Item1)
				}).ToList();
				foreach (var (position, dancer) in exchanged)
				{
					position.Dancer = dancer;
				}
				scene.InvalidateDancers();
			}
		}

		public void ShowDistributeSelectedDancers()
		{
			var positions = SelectedCorePositions();
			ShowTemporaryLines(positions.DistributeInLine().Select(p => (positions[p.Key].Coords, p.Value.Coords)));
		}

		public void ShowSwapSelectedDancers()
		{
			var swaps = GetSwaps();
			if (swaps != null)
			{
				ShowTemporaryLines(swaps.Select(s => (CoordsOf(s.Item1), CoordsOf(s.Item2))));
			}
		}

		private void ShowTemporaryLines(IEnumerable<(Coords From, Coords To)> moves)
		{
			HideTemporaryHoverLines();
			foreach (var move in moves)
			{
				var from = ToCanvas(move.From);
				var to = ToCanvas(move.To);
				var line = new Line
				{
					X1 = from.X,
					Y1 = from.Y,
					X2 = to.X,
					Y2 = to.Y,
					StrokeThickness = 0.15,
					StrokeStartLineCap = PenLineCap.Round,
					StrokeEndLineCap = PenLineCap.Round,
					Stroke = new LinearGradientBrush(Colors.RoyalBlue, Colors.LimeGreen, from, to) { MappingMode = BrushMappingMode.Absolute },
					IsHitTestVisible = false
				};
				Panel.SetZIndex(line, 1000);
				Canvas.Children.Add(line);
				temporaryLines.Add(line);
			}
		}

		public void HideTemporaryHoverLines()
		{
			foreach (var line in temporaryLines)
			{
				Canvas.Children.Remove(line);
			}
			temporaryLines.Clear();
		}

		#endregion
	}
}
