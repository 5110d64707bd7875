/*
 * Edits an easing curve as a cubic Bezier in WPF: the curve runs between two fixed corners of a
 * unit square drawn on a 1-by-2 canvas, and two draggable handles set its control points. The
 * constructor builds the whole visual tree in code and wires the mouse handlers. The Point1 and
 * Point2 setters move a handle and its guide line and redraw the curve in one step. LoadPositions
 * reads the control points shared by a set of Position objects, and SaveInPositions writes the
 * current points back, with Y flipped and nulls for a straight diagonal. MovementChanged is raised
 * after a handle release or a reset, never by loading.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using ResourceLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;


namespace ChoreoMasterMobile.UI
{
    /// <summary>
    /// Derives from nothing and is not a UI element itself; the visual tree it builds is reached
    /// only through Border.
    /// </summary>
    public class MovementView
    {
        /// <summary>
        /// Root of the visual tree built in the constructor, assigned as its last step.
        /// </summary>
        public Border Border;


        public delegate void MovementChangeHandler();

        /// <summary>
        /// Raised on every mouse-button release over a handle and after the reset button;
        /// LoadPositions and code that sets Point1 or Point2 do not raise it.
        /// </summary>
        public event MovementChangeHandler MovementChanged;

        /// <summary>
        /// Canvas units: the easing square spans X 0..1 and Y 0.5..1.5, so the extra 0.5 above and
        /// below leaves room for control points that overshoot, and drags clamp Y to
        /// 0..CanvasHeight.
        /// </summary>
        public const double CanvasHeight = 2;

        /// <summary>
        /// Bottom-left and top-right corners of the easing square, with canvas Y growing downward;
        /// they are the fixed ends of the Bezier and the fixed ends of Line1 and Line2.
        /// </summary>
        private readonly Point StartPoint = new Point(0, 1.5);
        private readonly Point EndPoint = new Point(1, 0.5);
        private Point point1;
        /// <summary>
        /// Control point on the start side, in canvas coordinates. Because the handle is shifted
        /// back by half its size, Canvas.Left and Canvas.Top here place the handle's center on the
        /// point.
        /// </summary>
        public Point Point1
        {
            get { return point1; }
            set
            {
                point1 = value;
                Canvas.SetLeft(Handle1, value.X);
                Canvas.SetTop(Handle1, value.Y);
                Line1.X2 = value.X;
                Line1.Y2 = value.Y;
                RefreshCurveData();
            }
        }
        private Point point2;
        /// <summary>
        /// Control point on the end side; it moves Handle2 and the free end of Line2, which starts
        /// at EndPoint.
        /// </summary>
        public Point Point2
        {
            get { return point2; }
            set
            {
                point2 = value;
                Canvas.SetLeft(Handle2, value.X);
                Canvas.SetTop(Handle2, value.Y);
                Line2.X2 = value.X;
                Line2.Y2 = value.Y;
                RefreshCurveData();
            }
        }

        private Shape Handle1;
        private Shape Handle2;
        private Line Line1;
        private Line Line2;
        private Line LineHelpWay;
        private Line LineHelpTime;
        private Path Curve;
        /// <summary>
        /// Grab position inside the handle being dragged, shared by both handles; it is set on a
        /// left-button press and cleared on release, and the MouseMove handlers ignore moves while
        /// it is null.
        /// </summary>
        private Vector? dragOffset;
        private Label DifferentMovementLabel;
        /// <summary>
        /// Nesting counter; while it is 1 or more, RefreshCurveData does nothing.
        /// </summary>
        private int IntermediateStep;

        public MovementView()
        {
            // Row 0 holds the curve canvas and the label stacked in one cell; row 1, sized to its
            // content, holds the reset button.
            Grid MainGrid = new Grid
            {
                Background = (Brush)Application.Current.Resources["DarkBackgroundBrush"],
            };
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });
            MainGrid.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Star)
            });
            MainGrid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Auto,
            });


            // All shape sizes below are in canvas units; the Viewbox scales the canvas uniformly
            // to fill row 0, so a 0.1 handle stays a tenth of the canvas width at any size.
            Canvas movementCanvas = new Canvas
            {
                Height = CanvasHeight,
                Width = 1,
                Margin = new Thickness(0.03),
            };

            Viewbox movementCanvasWrapper = new Viewbox()
            {
                Child = movementCanvas,
                IsHitTestVisible = true,
                Stretch = Stretch.Uniform,
                StretchDirection = StretchDirection.Both,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
            };

            movementCanvasWrapper.SetValue(Grid.RowProperty, 0);
            movementCanvasWrapper.SetValue(Grid.ColumnProperty, 0);
            MainGrid.Children.Add(movementCanvasWrapper);




            // Added after the Viewbox into the same cell with an opaque background, so when
            // visible it covers the editor while the reset button in row 1 stays usable.
            DifferentMovementLabel = new Label
            {
                Content = Resources.UnterschiedlicheBewegungen,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Background = (Brush)Application.Current.Resources["DarkBackgroundBrush"],
                Visibility = Visibility.Collapsed,
            };
            DifferentMovementLabel.SetValue(Grid.RowProperty, 0);
            DifferentMovementLabel.SetValue(Grid.ColumnProperty, 0);
            MainGrid.Children.Add(DifferentMovementLabel);



            // Its -0.05 shift centers the 0.1 circle on its point. It stays hidden until the mouse
            // enters the grid, and Z-index 3 keeps it above the axes and curve so it can be
            // grabbed.
            Handle1 = new Ellipse
            {
                Width = 0.1,
                Height = 0.1,
                StrokeThickness = 0,
                Fill = System.Windows.Media.Brushes.LightGray,
                Opacity = 0.8,
                Visibility = Visibility.Hidden,
                RenderTransform = new TranslateTransform(
                    -0.05, -0.05)
            };
            Panel.SetZIndex(Handle1, 3);
            movementCanvas.Children.Add(Handle1);

            Handle2 = new Ellipse
            {
                Width = 0.1,
                Height = 0.1,
                StrokeThickness = 0,
                Fill = System.Windows.Media.Brushes.LightGray,
                Opacity = 0.8,
                Visibility = Visibility.Hidden,
                RenderTransform = new TranslateTransform(
                    -0.05, -0.05),
            };
            Panel.SetZIndex(Handle2, 3);
            movementCanvas.Children.Add(Handle2);

            // Guide from StartPoint to Point1; the setter moves only its X2/Y2 end, and hit
            // testing is off so presses reach the handle.
            Line1 = new Line
            {
                X1 = StartPoint.X,
                Y1 = StartPoint.Y,
                StrokeThickness = 0.01,
                Stroke = System.Windows.Media.Brushes.LightGray,
                Opacity = 0.8,
                Visibility = Visibility.Hidden,
                IsHitTestVisible = false,
            };
            movementCanvas.Children.Add(Line1);

            Line2 = new Line
            {
                X1 = EndPoint.X,
                Y1 = EndPoint.Y,
                StrokeThickness = 0.01,
                Stroke = System.Windows.Media.Brushes.LightGray,
                Opacity = 0.8,
                Visibility = Visibility.Hidden,
                IsHitTestVisible = false,
            };
            movementCanvas.Children.Add(Line2);

            // RefreshCurveData replaces Data with a new geometry on each redraw.
            Curve = new Path
            {
                Visibility = Visibility.Visible,
                StrokeThickness = 0.03,
                Stroke = System.Windows.Media.Brushes.LimeGreen,
                Opacity = 1,
                IsHitTestVisible = false,
                StrokeStartLineCap = PenLineCap.Round,
                StrokeEndLineCap = PenLineCap.Round,
            };
            movementCanvas.Children.Add(Curve);


            // Time axis along the square's bottom edge, 0.005 above it and ending 0.005 short of
            // the right edge; the triangle cap marks the end at larger X.
            LineHelpTime = new Line
            {
                X1 = StartPoint.X,
                Y1 = StartPoint.Y - 0.005,
                X2 = EndPoint.X - 0.005,
                Y2 = StartPoint.Y - 0.005,
                StrokeThickness = 0.01,
                Stroke = Brushes.LightGray,
                StrokeEndLineCap = PenLineCap.Triangle,
                Opacity = 0.5,
                IsHitTestVisible = false,
            };
            Panel.SetZIndex(LineHelpTime, 2);
            movementCanvas.Children.Add(LineHelpTime);

            TextBlock lineLabelTime = new TextBlock
            {
                Text = Resources.Zeit,
                Foreground = Brushes.LightGray,
                Opacity = 0.5,
                FontSize = 0.06,
            };
            // Left edge at the middle of the time axis (X 0.5), top on the axis at Y 1.5, so the
            // text sits just below it.
            Canvas.SetLeft(lineLabelTime, StartPoint.X + (EndPoint.X - StartPoint.X) / 2);
            Canvas.SetTop(lineLabelTime, StartPoint.Y);
            movementCanvas.Children.Add(lineLabelTime);

            // Distance axis along the left edge from StartPoint.Y up to EndPoint.Y, with the
            // triangle cap at the top.
            LineHelpWay = new Line
            {
                X1 = StartPoint.X + 0.005,
                Y1 = StartPoint.Y,
                X2 = StartPoint.X + 0.005,
                Y2 = EndPoint.Y,
                StrokeThickness = 0.01,
                Stroke = Brushes.LightGray,
                StrokeEndLineCap = PenLineCap.Triangle,
                Opacity = 0.5,
                IsHitTestVisible = false,
            };
            Panel.SetZIndex(LineHelpWay, 2);
            movementCanvas.Children.Add(LineHelpWay);

            TextBlock lineLabelWay = new TextBlock
            {
                Text = Resources.Weg,
                Foreground = Brushes.LightGray,
                Opacity = 0.5,
                FontSize = 0.06,
                RenderTransform = new RotateTransform(270),
            };

            // Anchored at the left edge halfway up the square (Y 1.0); the rotation turns the text
            // about its top-left corner.
            Canvas.SetLeft(lineLabelWay, StartPoint.X);
            Canvas.SetTop(lineLabelWay, EndPoint.Y + (StartPoint.Y - EndPoint.Y) / 2);
            movementCanvas.Children.Add(lineLabelWay);

            // Pairs each handle with the guide line ending at it, so hovering a handle greys both
            // together.
            List<Tuple<Shape, Shape>> handleLinePairs =
                new List<Tuple<Shape, Shape>>();
            handleLinePairs.Add(Handle1, Line1);
            handleLinePairs.Add(Handle2, Line2);


            foreach (Tuple<Shape, Shape> handle in handleLinePairs)
            {
                handle.Item1.MouseEnter += delegate
                {
                    handle.Item1.Fill = System.Windows.Media.Brushes.Gray;
                    handle.Item2.Stroke = System.Windows.Media.Brushes.Gray;
                };
                handle.Item1.MouseLeave += delegate
                {
                    handle.Item1.Fill = System.Windows.Media.Brushes.LightGray;
                    handle.Item2.Stroke = System.Windows.Media.Brushes.LightGray;
                };
            }

            List<Shape> controlElements = new List<Shape>()
            {
                Handle1,
                Handle2,
                Line1,
                Line2
            };


            // Only the handles and guide lines show and hide with the mouse; the curve and axes
            // stay visible.
            MainGrid.MouseEnter += delegate
            {
                foreach (Shape item in controlElements)
                    item.Visibility = Visibility.Visible;
            };
            MainGrid.MouseLeave += delegate
            {
                foreach (Shape item in controlElements)
                    item.Visibility = Visibility.Hidden;
            };

            // Runs only after all shapes exist, because the Point setters update the handles,
            // lines and Curve.
            ResetCurve();

            List<Shape> Handles = new List<Shape>()
            {
                Handle1,
                Handle2
            };
            foreach (Shape item in Handles)
            {
                UIElement handle = item;
                handle.MouseDown += (object sender, MouseButtonEventArgs args) =>
                {
                    UIElement draggableConcrete = (UIElement)sender;
                    if (args.ChangedButton == MouseButton.Left)
                    {
                        // Capture where on the element the user has grabbed it
                        dragOffset = args.GetPosition(draggableConcrete) - new Point(0, 0);
                        // Capture keeps MouseMove and MouseUp coming to this handle when a fast
                        // drag leaves it; Handled keeps the press from reaching the grid.
                        draggableConcrete.CaptureMouse();
                        args.Handled = true;
                        Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeAll;
                    }
                };

                handle.MouseUp += (object sender, MouseButtonEventArgs args) =>
                {
                    if (args.ChangedButton == MouseButton.Left)
                    {
                        // Clearing the offset ends the drag for MouseMove, which checks it along
                        // with the button state.
                        dragOffset = null;
                        // Stop dragging
                        ((UIElement)sender).ReleaseMouseCapture();
                        args.Handled = true;
                        Mouse.OverrideCursor = null;
                    }
                    // Outside the left-button check, so releasing any button over a handle raises
                    // the event.
                    MovementChanged.Invoke();
                };
            }
            Handle1.MouseMove += (object sender, MouseEventArgs args) =>
            {
                // The handle is drawn 0.05 up and left of its point, so pointer minus grab offset
                // is the drawn top-left, and adding 0.05 gives the center back; grabbing the exact
                // center (offset 0.05, 0.05) puts the point under the pointer.
                if (args.LeftButton == MouseButtonState.Pressed && dragOffset != null)
                {
                    // Keep UI on the same relative position
                    Point mouseLocation = args.GetPosition(movementCanvas) - dragOffset.Value + new Vector(0.05, 0.05);
                    // Clamping to the whole canvas lets control points leave the square vertically
                    // (stored Y from -0.5 to 1.5) but never horizontally.
                    if (mouseLocation.X < 0)
                        mouseLocation.X = 0;
                    else if (mouseLocation.X > 1)
                        mouseLocation.X = 1;

                    if (mouseLocation.Y < 0)
                        mouseLocation.Y = 0;
                    else if (mouseLocation.Y > movementCanvas.Height)
                        mouseLocation.Y = movementCanvas.Height;

                    // Going through the setter moves the handle, guide line and curve with the
                    // pointer.
                    Point1 = mouseLocation;
                    args.Handled = true;
                }
            };
            // Same drag logic as Handle1 but writes Point2; both use the shared dragOffset.
            Handle2.MouseMove += (object sender, MouseEventArgs args) =>
            {
                if (args.LeftButton == MouseButtonState.Pressed && dragOffset != null)
                {
                    // Keep UI on the same relative position
                    Point mouseLocation = args.GetPosition(movementCanvas) - dragOffset.Value + new Vector(0.05, 0.05);
                    if (mouseLocation.X < 0)
                        mouseLocation.X = 0;
                    else if (mouseLocation.X > 1)
                        mouseLocation.X = 1;

                    if (mouseLocation.Y < 0)
                        mouseLocation.Y = 0;
                    else if (mouseLocation.Y > movementCanvas.Height)
                        mouseLocation.Y = movementCanvas.Height;

                    Point2 = mouseLocation;
                    args.Handled = true;
                }
            };


            Button resetButton = new Button
            {
                Content = Resources.BewegungZurücksetzen,
                BorderThickness = new Thickness(0),
                Style = (Style)Application.Current.Resources["rightTabButton"],
                Margin = new Thickness(2, 2, 2, 0),
            };
            resetButton.Click += delegate
              {
                  // The defaults lie on the diagonal, so after a reset SaveInPositions stores
                  // nulls.
                  ResetCurve();
                  MovementChanged.Invoke();
              };
            resetButton.SetValue(Grid.RowProperty, 1);
            resetButton.SetValue(Grid.ColumnProperty, 0);
            MainGrid.Children.Add(resetButton);




            // With zero thickness set here, the border brush is not drawn.
            Border = new Border
            {
                Child = MainGrid,
                BorderThickness = new Thickness(0,0,0,0),
                BorderBrush = (Brush)Application.Current.Resources["LightPastelGray"],
            };
        }

        /// <summary>
        /// Rebuilds the Bezier from the fixed StartPoint and EndPoint, using Point1 and Point2 as
        /// control points. It is skipped while IntermediateStep is 1 or more, so a caller can set
        /// both points and redraw only once.
        /// </summary>
        private void RefreshCurveData()
        {
            if (IntermediateStep < 1)
            {
                // One open figure from StartPoint with a single stroked cubic segment to EndPoint.
                PathGeometry pathGeometry = new PathGeometry(new List<PathFigure>
                {
                    new PathFigure(StartPoint, new List<PathSegment>
                    {
                        new BezierSegment(Point1, Point2, EndPoint, true)}, false)
                });

                Curve.Data = pathGeometry;
            }
        }

        private void ResetCurve()
        {
            // Raising IntermediateStep around the Point1 assignment stops its setter from
            // rebuilding the curve with the old Point2. The curve is then built once, when Point2
            // is set. During construction Point2 would still be (0,0) at that moment.
            IntermediateStep++;
            // Both defaults lie one third in from their end along the square's diagonal, which
            // makes the default curve a straight line.
            Point1 = new Point(StartPoint.X + (1d/3), StartPoint.Y - (1d/3));
            IntermediateStep--;
            Point2 = new Point(EndPoint.X - (1d/3), EndPoint.Y + (1d/3));
        }

        /// <summary>
        /// Needs at least one position, since First throws on an empty sequence. The lifted == on
        /// the nullable values treats two nulls as equal, so positions that are all unset count as
        /// matching.
        /// </summary>
        public void LoadPositions(IEnumerable<Position> positions)
        {
            var firstPosition = positions.First();
            if (positions.All(p =>
                p.Movement1X == firstPosition.Movement1X &&
                p.Movement1Y == firstPosition.Movement1Y &&
                p.Movement2X == firstPosition.Movement2X &&
                p.Movement2Y == firstPosition.Movement2Y))
            {
                // If any of the four shared values is null, the set is treated as having no
                // movement and gets the default curve, even when the other values are set.
                if (firstPosition.Movement1X != null && firstPosition.Movement1Y != null && firstPosition.Movement2X != null && firstPosition.Movement2Y != null)
                {
                    IntermediateStep++;
                    // This is the same flip as in SaveInPositions, and it is its own inverse:
                    // canvasY = StartPoint.Y - stored, so a stored 0.25 gives canvas Y 1.25.
                    Point1 = new Point((double)firstPosition.Movement1X, StartPoint.Y - (double)firstPosition.Movement1Y);
                    IntermediateStep--;
                    // With the counter back at zero, this assignment draws the curve once with
                    // both new points.
                    Point2 = new Point((double)firstPosition.Movement2X, StartPoint.Y - (double)firstPosition.Movement2Y);
                }
                else
                    ResetCurve();
                DifferentMovementLabel.Visibility = Visibility.Collapsed;
                return;
            }
            // On disagreement the points and curve keep their previous state, and the label hides
            // them.
            DifferentMovementLabel.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Writes the same values to every position passed in. In stored terms the test asks
        /// whether Y equals X for both points: canvas point (0.5, 1.0) stores as (0.5, 0.5) and
        /// counts as diagonal.
        /// </summary>
        public void SaveInPositions(IEnumerable<Position> positions)
        {
            // Both points on the diagonal of the easing square: linear, stored as no movement.
            if (Point1.X.DoubleEquals(StartPoint.Y - Point1.Y) && Point2.X.DoubleEquals(StartPoint.Y - Point2.Y))
                foreach (var position in positions)
                {
                    position.Movement1X = null;
                    position.Movement1Y = null;
                    position.Movement2X = null;
                    position.Movement2Y = null;
                }
            else
                foreach (var position in positions)
                {
                    // X needs no conversion, because canvas X and stored X share the 0..1 range.
                    position.Movement1X = Point1.X;
                    // Stored values have Y flipped against the canvas, where Y grows downward, and
                    // count from StartPoint: stored = StartPoint.Y - canvasY. For example, canvas Y
                    // 1.25 is stored as 0.25, and the default Point1 Y of about 1.167 as about 0.333.
                    position.Movement1Y = StartPoint.Y - Point1.Y;

                    position.Movement2X = point2.X;
                    position.Movement2Y = StartPoint.Y - Point2.Y;
                }
        }
    }
}
