/*
 * Shows one dancer on a floor canvas and keeps it in step with the dancer's positions. The dancer
 * appears as a rotated marker with an orientation tick, coordinate guides with side labels, and
 * the incoming and outgoing path segments with their curve handles. Move snaps the marker to a
 * Position, while Animate slides it along the path segment. Both record the last, current and next
 * positions that RedrawLines reads to rebuild the segments. Mouse input on the marker and handles
 * goes to FloorView, and a finish action stored by Animate lets the next Move or Animate complete
 * an interrupted animation first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
namespace ChoreoMasterMobile.UI {
    public class DancerView
    {
        /// <summary>
        /// The model this view draws; fixed at construction and used for colour, icon, role z-order
        /// and status text.
        /// </summary>
        public Dancer Dancer {get; private set;}
        /// <summary>
        /// Root canvas built by CreateShape; its Canvas.Left/Top is the dancer's centre because
        /// every child is offset by half its 0.8 size.
        /// </summary>
        private Canvas Shape { get; set; }
        public FloorView FloorView { get; private set; }
        /// <summary>
        /// Inlines copied into the status bar by ShowStatus and ShowDoubleStatus; must be assigned
        /// before the pointer first enters the marker.
        /// </summary>
        public IList<Inline> HoverText { get; set; }
        
        /// <summary>
        /// Rotation shared with the marker, the side labels and, negated, the orientation holder,
        /// so rotating it turns all of them together.
        /// </summary>
        private RotateTransform ShapeTransform;
        
        Settings settings;

        /// <summary>
        /// Ring drawn over the marker; Select and Unselect show or hide it only by changing its
        /// StrokeThickness.
        /// </summary>
        Ellipse selectionEllipse;
        /// <summary>
        /// White radial highlight whose opacity goes from 0 to 1 while the pointer is over the
        /// marker.
        /// </summary>
        Ellipse hoverEllipse;
        
        /// <summary>
        /// Facing angle in degrees, or null when the position has none.
        /// </summary>
        private double? _orientation = new double?();
        public double? Orientation {
            get => _orientation;
            // A null value hides the tick but leaves orientationTransform at its previous angle,
            // so a later non-null value still sets the angle before showing it.
            set {
                if (value != null) {
                    orientationTransform.Angle = value.Value;
                    orientationLine.Visibility = Visibility.Visible;
                }
                else {
                    orientationLine.Visibility = Visibility.Hidden;
                }
                _orientation = value;
            }
        }
        Line orientationLine;
        RotateTransform orientationTransform;

        /// <summary>
        /// Holds the two y labels; it follows Top, so its labels sit level with the dancer at the
        /// floor's sides.
        /// </summary>
        Canvas horizontalLine;
        /// <summary>
        /// Holds the two x labels; it follows Left, so its labels sit in line with the dancer above
        /// and below the floor.
        /// </summary>
        Canvas verticalLine;
        /// <summary>
        /// Both are empty when settings.PositionsAtSide is false, so the label loops in the Left
        /// and Top setters do nothing.
        /// </summary>
        IEnumerable<Label> xLabels, yLabels;

        TextBlock statusBar;

        /// <summary>
        /// Segment from the previous position to this dancer, in blue; RedrawLines sets its
        /// geometry.
        /// </summary>
        public Path LineFromLast;
        /// <summary>
        /// Segment from this dancer to the next position, in green; it starts with a triangle cap.
        /// </summary>
        public Path LineToNext;

        /// <summary>
        /// Control-point handles of the incoming segment; RedrawLines shrinks them to width 0 when
        /// the segment has no such point.
        /// </summary>
        public Shape CurveHandleLast1, CurveHandleLast2;
        /// <summary>
        /// Control-point handles of the outgoing segment, drawn in the same green as LineToNext.
        /// </summary>
        public Shape CurveHandleNext1, CurveHandleNext2;

        /// <summary>
        /// The getter reads the marker's canvas offsets directly, so it returns NaN coordinates
        /// until a position has been set.
        /// </summary>
        public Point Position { 
            get => new Point(Canvas.GetLeft(Shape), Canvas.GetTop(Shape));
            set {
                // Goes through Left and Top rather than Canvas.SetLeft/SetTop so the guides and
                // labels move as well.
                Left = value.X;
                Top = value.Y;
            }
        }
        public double Left {
            get => Canvas.GetLeft(Shape); 
            // Moves the marker and the vertical guide, then writes the distance from the floor's
            // left side into each x label. For example, value 3.5 with Floor.SizeLeft 2 shows
            // "1.5", and the "0.##" format keeps at most two decimals.
            set {
                try {
                    Canvas.SetLeft(Shape, value);
                    Canvas.SetLeft(verticalLine, value - 0.3);
                    string value2 = (value - FloorView.Floor.SizeLeft).ToString("0.##");
                    foreach(Label label in xLabels){
                        label.Content = value2;
                    }
                }
                catch(System.ArgumentException){
                }
            }
        }
        /// <summary>
        /// Same pattern on the other axis, but the label counts from the front, so the sign is
        /// reversed: Floor.SizeFront 4 and value 1.25 give "2.75".
        /// </summary>
        public double Top { 
            get => Canvas.GetTop(Shape); 
            set {
                try {
                    Canvas.SetTop(Shape, value);
                    Canvas.SetTop(horizontalLine, value - 0.2);
                    string value2 = (FloorView.Floor.SizeFront - value).ToString("0.##");
                    foreach(Label label in yLabels){
                        label.Content = value2;
                    }
                }
                catch(System.ArgumentException){
                }
            }
        }

        public int ZIndex {
            get { return Panel.GetZIndex(Shape);}
            set { Panel.SetZIndex(Shape, value);}
        }

        /// <summary>
        /// Creates the path segments and handles first and the marker last, adding each to
        /// FloorView.Canvas. The rotation passed in becomes ShapeTransform and is used as is, not
        /// copied.
        /// </summary>
        public DancerView(Dancer dancer, FloorView floorView, Settings settings, TextBlock statusBar, RotateTransform rotation){
            this.Dancer = dancer;
            this.FloorView = floorView;
            this.settings = settings;
            this.statusBar = statusBar;

            this.ShapeTransform = rotation;
            
            
            // Hit testing is off so clicks on a segment reach whatever lies under it; both
            // segments stay hidden until RedrawLines finds a neighbouring position.
            LineFromLast = new Path(){Visibility = Visibility.Hidden, StrokeThickness = 0.15, Stroke = Brushes.RoyalBlue, Opacity = 0.25, IsHitTestVisible = false};
            FloorView.Canvas.Children.Add(LineFromLast);
            LineToNext = new Path(){Visibility = Visibility.Hidden, StrokeThickness = 0.15, Stroke = Brushes.LimeGreen, Opacity = 0.25, IsHitTestVisible = false, StrokeStartLineCap = PenLineCap.Triangle};
            FloorView.Canvas.Children.Add(LineToNext);

            // The 0.4 ellipse is moved back by half its size, so the canvas point later given to
            // it by RedrawLines is its centre.
            Func<Brush,Ellipse> CreateCurveHandleEllipse = delegate(Brush brush){
                return new Ellipse() {Height = 0.4, Width = 0.4, StrokeThickness = 0, Fill = brush, Opacity = 0.4, Visibility = Visibility.Hidden, RenderTransform = new TranslateTransform(-0.2,-0.2)};
            };

            CurveHandleLast1 = CreateCurveHandleEllipse(Brushes.RoyalBlue);
            CurveHandleLast2 = CreateCurveHandleEllipse(Brushes.RoyalBlue);
            CurveHandleNext1 = CreateCurveHandleEllipse(Brushes.LimeGreen);
            CurveHandleNext2 = CreateCurveHandleEllipse(Brushes.LimeGreen);

            // Each entry holds a handle, whether it belongs to the incoming segment and whether it
            // is the second control point. The two flags are in the same order as RedrawLines'
            // isLastPosition and isPoint2.
            List<Tuple<Shape,bool,bool>> handles = new List<Tuple<Shape, bool, bool>>();
            handles.Add(CurveHandleLast1, true, false);
            handles.Add(CurveHandleLast2, true, true);
            handles.Add(CurveHandleNext1, false, false);
            handles.Add(CurveHandleNext2, false, true);

            foreach(var handle in handles){
                this.FloorView.Canvas.Children.Add(handle.Item1);
                // A left press starts a drag through FloorView.CurveMouseDown and captures the
                // mouse, so moves and the release still reach this handle after the pointer leaves
                // it; other buttons open FloorView's right-click handling.
                handle.Item1.MouseDown += delegate(object sender, MouseButtonEventArgs args){
                    UIElement element = ((UIElement)sender);
                    if(args.ChangedButton == MouseButton.Left)
                    {
                        FloorView.CurveMouseDown(dancer, args.GetPosition(element), handle.Item2, handle.Item3);
                        element.CaptureMouse();
                        args.Handled = true;
                    }
                    else
                    {
                        this.FloorView.RightClick(args);
                    }
                };
                handle.Item1.MouseUp += delegate(object sender, MouseButtonEventArgs args){
                    if(args.ChangedButton == MouseButton.Left)
                    {
                        FloorView.CurveMouseUp(handle.Item2, handle.Item3);
                        ((UIElement)sender).ReleaseMouseCapture();
                        args.Handled = true;
                    }
                };
                // Sends drag moves only while the left button is held, with the position taken
                // relative to the floor canvas rather than the handle.
                handle.Item1.MouseMove += delegate(object sender, MouseEventArgs args){
                    if(args.LeftButton == MouseButtonState.Pressed)
                    {
                        FloorView.CurveMouseMove(args.GetPosition(FloorView.Canvas), handle.Item2, handle.Item3);
                        args.Handled = true;
                    }
                    
                };
                // Hovering raises the handle from its resting 0.4 opacity to 0.8, and leaving
                // brings it back.
                handle.Item1.MouseEnter += delegate(object sender, MouseEventArgs args){
                    handle.Item1.Opacity = 0.8;
                };
                handle.Item1.MouseLeave += delegate(object sender, MouseEventArgs args){
                    handle.Item1.Opacity = 0.4;
                };
            }

            this.Shape = CreateShape(); // calls FloorView.Canvas.Children.Add(this.Shape);
        }

        /// <summary>
        /// Rebuilds both segments from the stored positions. When newPoint is given, it replaces
        /// one control point for the segment picked by isLastPosition and isPoint2 without changing
        /// the stored Position, so a handle can be previewed during a drag.
        /// </summary>
        public void RedrawLines(Point? newPoint = default(Point?), bool isLastPosition = false, bool isPoint2 = false){
            // Without a current position there is no segment to draw, and the lines and handles
            // keep their previous state.
            if(currentPosition == null) return;

            // Starts from the marker's present location, not from currentPosition, so after an
            // interrupted animation the segments meet the marker where it actually is.
            Point start = new Point(Left, Top);
            if(lastPosition != null){
                LineFromLast.Visibility = Visibility.Visible;
                // The incoming segment's control points are stored on the previous position; the
                // points stored on a position always describe the segment that leaves it.
                Point? curve1 = lastPosition.GetCurve1CanvasPoint(FloorView.Floor);
                Point? curve2 = lastPosition.GetCurve2CanvasPoint(FloorView.Floor);
                if(newPoint.HasValue && isLastPosition){
                    if(isPoint2) curve2 = newPoint;
                    else curve1 = newPoint;
                }
                LineFromLast.Data = CreateGeometry(
                    lastPosition.GetCanvasPoint(FloorView.Floor),
                    start,
                    curve1,
                    curve2);
                // Handles are hidden by width 0 instead of by Visibility because Select and
                // Unselect own Visibility and Animate owns Height, so the three settings do not
                // overwrite each other. A second point without a first draws no handle, matching
                // CreateGeometry, which ignores curve2 when curve1 is null.
                if(curve1.HasValue){
                    Canvas.SetLeft(CurveHandleLast1, curve1.Value.X);
                    Canvas.SetTop(CurveHandleLast1, curve1.Value.Y);
                    CurveHandleLast1.Width = 0.4;
                    if(curve2.HasValue){
                        Canvas.SetLeft(CurveHandleLast2, curve2.Value.X);
                        Canvas.SetTop(CurveHandleLast2, curve2.Value.Y);
                        CurveHandleLast2.Width = 0.4;
                    }
                    else{
                        CurveHandleLast2.Width = 0;    
                    }
                }
                else{
                    CurveHandleLast1.Width = 0;
                    CurveHandleLast2.Width = 0;
                }
            }
            else{
                LineFromLast.Visibility = Visibility.Hidden;
                CurveHandleLast1.Width = 0;
                CurveHandleLast2.Width = 0;
            }
            if(nextPosition != null) {
                LineToNext.Visibility = Visibility.Visible;
                // The outgoing segment uses the current position's own control points and ends at
                // the next position.
                Point? curve1 = currentPosition.GetCurve1CanvasPoint(FloorView.Floor);
                Point? curve2 = currentPosition.GetCurve2CanvasPoint(FloorView.Floor);
                if(newPoint.HasValue && !isLastPosition){
                    if(isPoint2) curve2 = newPoint;
                    else curve1 = newPoint;
                }
                LineToNext.Data = CreateGeometry(
                    start,
                    nextPosition.GetCanvasPoint(FloorView.Floor),
                    curve1,
                    curve2);
                if(curve1.HasValue){
                    Canvas.SetLeft(CurveHandleNext1, curve1.Value.X);
                    Canvas.SetTop(CurveHandleNext1, curve1.Value.Y);
                    CurveHandleNext1.Width = 0.4;
                    if(curve2.HasValue){
                        Canvas.SetLeft(CurveHandleNext2, curve2.Value.X);
                        Canvas.SetTop(CurveHandleNext2, curve2.Value.Y);
                        CurveHandleNext2.Width = 0.4;
                    }
                    else{
                        CurveHandleNext2.Width = 0;    
                    }
                }
                else{
                    CurveHandleNext1.Width = 0;
                    CurveHandleNext2.Width = 0;
                }
            }
            else{
                LineToNext.Visibility = Visibility.Hidden;
                CurveHandleNext1.Width = 0;
                CurveHandleNext2.Width = 0;
            }
        }

        /// <summary>
        /// Moves the marker; the orientation animation is added to it when both angles are known.
        /// </summary>
        Storyboard animationStory;
        /// <summary>
        /// Fades the guides: out at the start of Animate and back in, after a delay, once the move
        /// is finished.
        /// </summary>
        Storyboard numberStory;
        /// <summary>
        /// Tells ResetAnimations whether the stored finish action still has to run.
        /// </summary>
        bool animationFinished = false;
        /// <summary>
        /// Set by Animate to place the marker at its target and restore the lines; starts as a
        /// no-op so the first reset does nothing.
        /// </summary>
        Action onAnimationFinish = () => {};
        /// <summary>
        /// Stops the running move and, if it had not finished, runs its finish action. A new move
        /// therefore starts from the old target with the lines restored, instead of from a midway
        /// point the stopped storyboard would leave behind.
        /// </summary>
        void ResetAnimations(){
            if(animationStory != null){
                animationStory.Stop();
            }
            if(!animationFinished){
                onAnimationFinish.Invoke();
            }
        }

        private Position lastPosition;
        private Position currentPosition;
        private Position nextPosition;
        /// <summary>
        /// Places the marker on the destination at once. The reset comes first so a pending finish
        /// action cannot later move the marker back to an older target.
        /// </summary>
        public void Move(Position destination, Position lastPosition = null, Position nextPosition = null){
            ResetAnimations();
            
            Point targetPoint = destination.GetCanvasPoint(FloorView.Floor);
            Position = targetPoint;
            Orientation = destination.O;
            
            currentPosition = destination;
            this.lastPosition = lastPosition;
            this.nextPosition = nextPosition;
            
            RedrawLines();
        }

        /// <summary>
        /// Slides the marker to destination along the segment from its present location, over time
        /// milliseconds, and then stores the new neighbouring positions. Unless keepLines is set,
        /// the segments and handles are hidden while the marker moves.
        /// </summary>
        public void Animate(Position destination, Position lastPosition, Position nextPosition, long time, bool keepLines = false){
            ResetAnimations();

            // Hiding is done by thickness and height, not Visibility or Width, so RedrawLines and
            // Select keep their own state while the lines are hidden.
            if(!keepLines){
                LineFromLast.StrokeThickness = 0;
                LineToNext.StrokeThickness = 0;
                CurveHandleLast1.Height = 0;
                CurveHandleLast2.Height = 0;
                CurveHandleNext1.Height = 0;
                CurveHandleNext2.Height = 0;
            }

            Point targetPoint = destination.GetCanvasPoint(FloorView.Floor);

            // Before any position has been set, Canvas.GetLeft returns NaN; starting at the target
            // then gives a zero-length path instead of an invalid one.
            double left = Left;
            if(double.IsNaN(left)){
                left = targetPoint.X;
                Canvas.SetLeft(Shape, targetPoint.X);
            }
            double top = Top;
            if(double.IsNaN(top)){
                top = targetPoint.Y;
                Canvas.SetTop(Shape, targetPoint.Y);
            }
            
            // Durations of zero or below become 1 ms, so the storyboard still runs and raises
            // Completed.
            if(time < 1) time = 1;
            
            CustomPointAnimation animation;
            // Read before currentPosition is replaced further down, so the path uses the control
            // points of the position being left, the same ones RedrawLines drew for LineToNext.
            Point? curve1 = currentPosition?.GetCurve1CanvasPoint(FloorView.Floor);
            Point? curve2 = currentPosition?.GetCurve2CanvasPoint(FloorView.Floor);
            var geometry = CreateGeometry(
                new Point(left,top),
                targetPoint,
                curve1,
                curve2
            );
            // The geometry is frozen before it is handed to the animation, so it can no longer be
            // changed.
            geometry.Freeze();
            // VelocityPath comes from the position being left, and with FillBehavior.Stop the
            // animated value is dropped at the end. This is why the finish action writes Left and
            // Top itself.
            animation = new CustomPointAnimation() {
                Path = geometry,
                VelocityPath = currentPosition?.GetMovementPath(),
                Duration = TimeSpan.FromMilliseconds(time),
                FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop
            };
            animation.Completed += delegate(object sender, System.EventArgs args){
                onAnimationFinish.Invoke();
            };
            // Cleared before the finish action is replaced, so a reset during this move runs the
            // new action and not the previous one.
            animationFinished = false;

            // Runs on Completed or from ResetAnimations. It snaps to the target through the Left
            // and Top setters so guides and labels follow, restores the lines, and redraws them
            // from the positions stored at the end of Animate.
            onAnimationFinish = () => {
                Left = targetPoint.X;
                Top = targetPoint.Y;
                
                if(!keepLines){
                    LineFromLast.StrokeThickness = 0.15;
                    LineToNext.StrokeThickness = 0.15;
                    CurveHandleLast1.Height = 0.4;
                    CurveHandleLast2.Height = 0.4;
                    CurveHandleNext1.Height = 0.4;
                    CurveHandleNext2.Height = 0.4;
                }

                RedrawLines();

                // Fades the guides back in over a quarter of settings.AnimationMilliseconds, after
                // a delay of the same length. For example, 800 gives a 200 ms wait and then a 200
                // ms fade; Completed then sets the opacity for good, because FillBehavior.Stop
                // drops the animated value.
                var verticalOpacityAnimation = new DoubleAnimation(verticalLine.Opacity, 1d, TimeSpan.FromMilliseconds(settings.AnimationMilliseconds/4), System.Windows.Media.Animation.FillBehavior.Stop);
                verticalOpacityAnimation.Completed += delegate(object senderV, System.EventArgs argsV){
                    verticalLine.Opacity = 1;
                };
                var horizontalOpacityAnimation = new DoubleAnimation(horizontalLine.Opacity, 1d, TimeSpan.FromMilliseconds(settings.AnimationMilliseconds/4), System.Windows.Media.Animation.FillBehavior.Stop);
                horizontalOpacityAnimation.Completed += delegate(object senderH, System.EventArgs argsH){
                    horizontalLine.Opacity = 1;
                };

                // Stops the fade-out if it is still running, so the two fades do not both drive
                // the opacity.
                if(numberStory != null){
                    numberStory.Stop();
                }
                numberStory = new Storyboard();
                numberStory.BeginTime = TimeSpan.FromMilliseconds(settings.AnimationMilliseconds/4);
                numberStory.Children.Add(verticalOpacityAnimation);
                Storyboard.SetTarget(verticalOpacityAnimation, verticalLine);
                Storyboard.SetTargetProperty(verticalOpacityAnimation, new PropertyPath(Canvas.OpacityProperty));
                numberStory.Children.Add(horizontalOpacityAnimation);
                Storyboard.SetTarget(horizontalOpacityAnimation, horizontalLine);
                Storyboard.SetTargetProperty(horizontalOpacityAnimation, new PropertyPath(Canvas.OpacityProperty));
                numberStory.Begin();
                animationFinished = true;
            };
            
            animationStory = new Storyboard();
            animationStory.Children.Add(animation);
            Storyboard.SetTarget(animation, Shape);
            Storyboard.SetTargetProperty(animation, new PropertyPath(TopLeftPositionHelper.TopLeftProperty));
            // The angle is animated only when both the old and new angles exist. The tick turns
            // through orientationTransform, which is the line's RenderTransform, and the final
            // value is stored on Completed. Otherwise the new angle, or null, is applied at once.
            if(this.Orientation != null && destination.O != null){
                var orientation = new DoubleAnimation(this.Orientation.Value, destination.O.Value, TimeSpan.FromMilliseconds(time), System.Windows.Media.Animation.FillBehavior.Stop);
    			orientation.Completed += delegate(object s, System.EventArgs args){
    			    Orientation = destination.O;
    			};
                animationStory.Children.Add(orientation);
                Storyboard.SetTarget(orientation, orientationLine);
                Storyboard.SetTargetProperty(orientation, new PropertyPath("(Rectangle.RenderTransform).(RotateTransform.Angle)"));
			}
            else {
				Orientation = destination.O;
			}
            animationStory.Begin();
            
            // Fades both guides out over a quarter of settings.AnimationMilliseconds while the
            // marker moves; Completed leaves them at 0.
            var verticalOpacityAnimation2 = new DoubleAnimation(verticalLine.Opacity, 0d, TimeSpan.FromMilliseconds(settings.AnimationMilliseconds/4), System.Windows.Media.Animation.FillBehavior.Stop);
            verticalOpacityAnimation2.Completed += delegate(object senderV, System.EventArgs argsV){
	            verticalLine.Opacity = 0;
	        };
	        var horizontalOpacityAnimation2 = new DoubleAnimation(horizontalLine.Opacity, 0d, TimeSpan.FromMilliseconds(settings.AnimationMilliseconds/4), System.Windows.Media.Animation.FillBehavior.Stop);
	        horizontalOpacityAnimation2.Completed += delegate(object senderH, System.EventArgs argsH){
	            horizontalLine.Opacity = 0;
	        };

	        // Stops the previous fade-in before the fade-out starts, so guides from an earlier
	        // move cannot keep fading in during this one.
	        if(numberStory != null){
                numberStory.Stop();
            }
            numberStory = new Storyboard();
	        numberStory.Children.Add(verticalOpacityAnimation2);
	        Storyboard.SetTarget(verticalOpacityAnimation2, verticalLine);
	        Storyboard.SetTargetProperty(verticalOpacityAnimation2, new PropertyPath(Canvas.OpacityProperty));
	        numberStory.Children.Add(horizontalOpacityAnimation2);
	        Storyboard.SetTarget(horizontalOpacityAnimation2, horizontalLine);
	        Storyboard.SetTargetProperty(horizontalOpacityAnimation2, new PropertyPath(Canvas.OpacityProperty));
	        numberStory.Begin();

            // Stored last, after the path was built from the old currentPosition; the finish
            // action's RedrawLines reads these new values.
            this.currentPosition = destination;
            this.lastPosition = lastPosition;
            this.nextPosition = nextPosition;
        }

        /// <summary>
        /// Builds one open figure with one stroked segment from start to end: a straight line when
        /// curve1 is null, a quadratic Bézier through curve1 when only curve1 is given, and a cubic
        /// Bézier when both are given.
        /// </summary>
        private PathGeometry CreateGeometry(Point start, Point end, Point? curve1, Point? curve2){
            List<PathFigure> figures = new List<PathFigure>();
            figures.Add(new PathFigure(
                start,
                new List<PathSegment>(){
                    (curve1 == null ? (PathSegment)(new LineSegment(end, true)) : (curve2 == null ? (PathSegment)(new QuadraticBezierSegment(curve1.Value, end, true)) : (PathSegment)(new BezierSegment(curve1.Value, curve2.Value, end, true))))
                },
                false
            ));
            return new PathGeometry(figures);
        }

        /// <summary>
        /// Shows the selection ring and lets all four handles appear; handles with width 0 from
        /// RedrawLines stay invisible anyway.
        /// </summary>
        public void Select(){
            selectionEllipse.StrokeThickness = 0.09;

            CurveHandleLast1.Visibility = Visibility.Visible;
            CurveHandleLast2.Visibility = Visibility.Visible;
            CurveHandleNext1.Visibility = Visibility.Visible;
            CurveHandleNext2.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Hides the ring and collapses the handles, so they take no space and receive no mouse
        /// input.
        /// </summary>
        public void Unselect(){
            selectionEllipse.StrokeThickness = 0;

            CurveHandleLast1.Visibility = Visibility.Collapsed;
            CurveHandleLast2.Visibility = Visibility.Collapsed;
            CurveHandleNext1.Visibility = Visibility.Collapsed;
            CurveHandleNext2.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Builds the marker canvas and the two guide canvases, adds them to FloorView.Canvas and
        /// wires the marker's mouse events. It also sets the selectionEllipse, hoverEllipse,
        /// orientation and guide fields that the rest of the class uses.
        /// </summary>
        Canvas CreateShape()
        {
            var paintColor = Dancer.GetPaintColor();
            var complementary = new SolidColorBrush(paintColor.GetContrastColor());
            FrameworkElement content;
            // A non-blank Dancer.Icon shows the loaded bitmap; otherwise Dancer.Shortcut is
            // written in the contrast colour of the dancer's paint colour.
            if(!string.IsNullOrWhiteSpace(Dancer.Icon)){
                content = new Image() {
                    Height = 0.66,
                    Width = 0.66,
                    Margin = new Thickness(0.07),
                    Source = string.IsNullOrWhiteSpace(Dancer.Icon) ? null : ResourceHelper.LoadBitmapFromResource(Dancer.Icon),
                    Stretch = Stretch.Uniform
                };
            }
            else{
                content = new Label(){
                    Content = Dancer.Shortcut,
                    Background = Brushes.Transparent,
                    Foreground = complementary,
                    FontSize = 0.43,
                    Margin = new Thickness(-0.05),
                    Padding = new Thickness(0),
                    Width = 0.9,
                    Height = 0.85,
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Center
                };
            }
            
            var icon = content;
            // Filled body of the marker; settings.Transparency is taken off full opacity, so 0.25
            // gives 0.75.
            var ellipse = new Ellipse()
            {
                Fill = new SolidColorBrush(paintColor),
                Width = 0.8,
                Height = 0.8,
                StrokeThickness = 0,
                Opacity = 1 - Convert.ToDouble(settings.Transparency)
            };
            // The ring colour depends on whether GetDifferenceSquared of the paint colour against
            // DarkOrange exceeds 90: above that DarkOrange is used, otherwise DarkViolet.
            selectionEllipse = new Ellipse()
            {
                Fill = Brushes.Transparent,
                Width = 0.8,
                Height = 0.8,
                Stroke = paintColor.GetDifferenceSquared(Colors.DarkOrange) > 90 ? Brushes.DarkOrange : Brushes.DarkViolet,
                StrokeThickness = 0
            };
            hoverEllipse = new Ellipse()
            {
                Fill = new RadialGradientBrush(
                    Colors.Transparent,
                    Color.FromArgb(128, 255, 255, 255)
                ),
                Width = 0.8,
                Height = 0.8,
                StrokeThickness = 0,
                Opacity = 0
            };
            // Rotates about (0.4, 0.4), the centre of the 0.8 marker, so the tick near the top
            // edge turns around the marker's middle.
            orientationTransform = new RotateTransform(0, 0.4, 0.4);
            orientationLine = new Line(){
                Stroke = complementary,
                StrokeThickness = 0.2,
                X1 = 0.4, X2 = 0.4, Y1 = -0.02, Y2 = 0.1,
                RenderTransform = orientationTransform
            };
            // The marker is turned by the dancer rotation; the holder turns the tick back, so the
            // orientation is shown relative to the floor, as in the PDF.
            var counterRotation = new RotateTransform(0, 0.4, 0.4);
            BindingOperations.SetBinding(counterRotation, RotateTransform.AngleProperty, new Binding("Angle") { Source = ShapeTransform, Converter = new NegatedAngle() });
            var orientationHolder = new Canvas() { RenderTransform = counterRotation };
            orientationHolder.Children.Add(orientationLine);

            // The y labels turn with ShapeTransform about their centres. Their margins put one
            // past the floor's left side and one past its right side, using Floor.Width. The
            // content set here is replaced by the Top setter on the first placement.
            horizontalLine = new Canvas();
            yLabels = settings.PositionsAtSide ? new []{
                new Label(){
                    Content = "bla",
                    Background = Brushes.Transparent,
                    Foreground = (Brush)Application.Current.Resources["DarkPastelGray"],
                    FontSize = 0.3,
                    Margin = new Thickness(-1, 0, 0, 0),
                    Padding = new Thickness(0),
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    RenderTransform = ShapeTransform,
                    RenderTransformOrigin = new Point(0.5,0.5)
                },
                new Label(){
                    Content = "bla",
                    Background = Brushes.Transparent,
                    Foreground = (Brush)Application.Current.Resources["DarkPastelGray"],
                    FontSize = 0.3,
                    Margin = new Thickness(FloorView.Floor.Width, 0, -1-FloorView.Floor.Width, 0),
                    Padding = new Thickness(0),
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    RenderTransform = ShapeTransform,
                    RenderTransformOrigin = new Point(0.5,0.5)
                }
            } : new Label[0];
            foreach(var yLabel in yLabels){
                horizontalLine.Children.Add(yLabel);
            }
            FloorView.Canvas.Children.Add(horizontalLine);
            // The x labels have no content until the Left setter runs. Their margins put one above
            // the row and the other Floor.Height further down.
            verticalLine = new Canvas();
            xLabels = settings.PositionsAtSide ? new []{
                new Label(){
                    Background = Brushes.Transparent,
                    Foreground = Brushes.Black,
                    FontSize = 0.3,
                    Margin = new Thickness(0, -0.7, 0, 0.7),
                    Padding = new Thickness(0),
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    RenderTransform = ShapeTransform,
                    RenderTransformOrigin = new Point(0.5,0.5)
                },
                new Label(){
                    Background = Brushes.Transparent,
                    Foreground = Brushes.Black,
                    FontSize = 0.3,
                    Margin = new Thickness(0, FloorView.Floor.Height, 0, -1-FloorView.Floor.Height),
                    Padding = new Thickness(0),
                    HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                    RenderTransform = ShapeTransform,
                    RenderTransformOrigin = new Point(0.5,0.5)
                }
            } : new Label[0];
            foreach(var xLabel in xLabels){
                verticalLine.Children.Add(xLabel);
            }
            FloorView.Canvas.Children.Add(verticalLine);
            

            // The marker turns with ShapeTransform; Canvas.Left/Top positions the canvas origin,
            // and the transform rotates about that origin.
            Canvas canvas = new Canvas()
            {
                RenderTransform = ShapeTransform
            };
            
            // Each child is moved up and left by 0.4, half the 0.8 size, so the marker is centred
            // on the canvas origin that Position reports.
            foreach(var child in new List<UIElement>(){ellipse,icon,hoverEllipse,selectionEllipse, orientationHolder}){
                canvas.Children.Add(child);
                Canvas.SetTop(child, -0.4);
                Canvas.SetLeft(child, -0.4);
            }

            // Drawing order comes from the dancer's role.
            Panel.SetZIndex(canvas, Dancer.Role.ZIndex);
            FloorView.Canvas.Children.Add(canvas);

            // A left press first lets FloorView handle the click with the current modifier keys,
            // then starts a drag with the pointer position inside the marker, then captures the
            // mouse so the drag keeps going off the marker. Other buttons go to FloorView's
            // right-click handling.
            MouseButtonEventHandler onMouseDown = delegate(object sender, MouseButtonEventArgs args){
                UIElement element = ((UIElement)sender);
                if(args.ChangedButton == MouseButton.Left)
                {
                    FloorView.HandleClick(args, Keyboard.Modifiers, Dancer);
                    FloorView.DancerMouseDown(Dancer, args.GetPosition(element), Keyboard.Modifiers);
                    element.CaptureMouse();
                    args.Handled = true;
                }
                else
                {
                    this.FloorView.RightClick(args);
                }
            };
            canvas.MouseDown += onMouseDown;
            canvas.MouseUp += delegate(object sender, MouseButtonEventArgs args){
                if(args.ChangedButton == MouseButton.Left)
                {
                    FloorView.DancerMouseUp(Keyboard.Modifiers);
                    ((UIElement)sender).ReleaseMouseCapture();
                    args.Handled = true;
                }
            };
            // Drag moves use floor-canvas coordinates and are sent only while the left button is
            // held.
            canvas.MouseMove += delegate(object sender, MouseEventArgs args){
                if(args.LeftButton == MouseButtonState.Pressed)
                {
                    FloorView.DancerMouseMove(args.GetPosition(FloorView.Canvas), Keyboard.Modifiers);
                    args.Handled = true;
                }
            };
            // When FloorView reports exactly two dancers at this dancer's position, the second one
            // shows a combined status naming the first; in every other case this dancer shows its
            // own status.
            canvas.MouseEnter += delegate(object sender, MouseEventArgs args){
                hoverEllipse.Opacity = 1;
                var dancers = this.FloorView.GetDancersOnPosition(Dancer);
                if(dancers.Count() == 2){
                    dancers.Skip(1).First().ShowDoubleStatus(dancers.First());
                }
                else{
                    this.ShowStatus();
                }
            };
            
            // Clears the highlight and lets FloorView restore its own status text.
            canvas.MouseLeave += delegate(object sender, MouseEventArgs args){
                hoverEllipse.Opacity = 0;
                FloorView.ShowStatus();
            };
            return canvas;
        }

        /// <summary>
        /// Replaces the status bar's contents with the inlines of HoverText.
        /// </summary>
        public void ShowStatus(){
            statusBar.Inlines.Clear();
            foreach(var inline in HoverText){
                statusBar.Inlines.Add(inline);
            }
        }
        /// <summary>
        /// Used in the binding that makes the orientation holder's angle the opposite of
        /// ShapeTransform's, for example 90 becomes -90, in both directions.
        /// </summary>
        private class NegatedAngle : IValueConverter {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => -(double)value;
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => -(double)value;
        }

        /// <summary>
        /// Writes the other dancer's name followed by " + ", then this view's HoverText, for
        /// example "Anna + " before the hover text.
        /// </summary>
        public void ShowDoubleStatus(DancerView second){
            statusBar.Inlines.Clear();
            statusBar.Inlines.Add(string.Format("{0} + ", second.Dancer.Name));
            foreach(var inline in HoverText){
                statusBar.Inlines.Add(inline);
            }
        }
    }
}
