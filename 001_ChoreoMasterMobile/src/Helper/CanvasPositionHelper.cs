/*
 * Positions an element on a Canvas by one of its corners through a Point-valued attached property.
 * Each of the four attached properties registers a change callback. The callback copies the
 * point's X into Canvas.Left or Canvas.Right and its Y into Canvas.Top or Canvas.Bottom on the
 * same element. None of the callbacks clears the offsets written by another property, so offsets
 * from an earlier corner stay in place.
 */
using System.Windows;
using System.Windows.Controls;

namespace ChoreoMasterMobile.Helper;

public class CanvasPositionHelper : DependencyObject {
    #region TopLeftProperty
    /// <summary>
    /// The default is (0,0), and the callback runs only on a change. Setting (0,0) on an element
    /// that never had a value therefore writes no Canvas offsets.
    /// </summary>
    public static readonly DependencyProperty TopLeftProperty =
        DependencyProperty.RegisterAttached("TopLeft", typeof(Point), typeof(CanvasPositionHelper), new PropertyMetadata(new Point(), OnTopLeftChanged));
    public static Point GetTopLeft(DependencyObject obj) => (Point)obj.GetValue(TopLeftProperty);
    public static void SetTopLeft(DependencyObject obj, Point value) => obj.SetValue(TopLeftProperty, value);
    private static void OnTopLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        // Example: TopLeft = (30, 10) sets Canvas.Top to 10 and Canvas.Left to 30.
        var point = (Point)e.NewValue;
        d.SetValue(Canvas.TopProperty, point.Y);
        d.SetValue(Canvas.LeftProperty, point.X);
    }
    #endregion
    #region TopRightProperty
    public static readonly DependencyProperty TopRightProperty =
        DependencyProperty.RegisterAttached("TopRight", typeof(Point), typeof(CanvasPositionHelper), new PropertyMetadata(new Point(), OnTopRightChanged));
    public static Point GetTopRight(DependencyObject obj) => (Point)obj.GetValue(TopRightProperty);
    public static void SetTopRight(DependencyObject obj, Point value) => obj.SetValue(TopRightProperty, value);
    private static void OnTopRightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        // X becomes Canvas.Right, so it is the distance in from the canvas's right edge, not a
        // left coordinate.
        var point = (Point)e.NewValue;
        d.SetValue(Canvas.TopProperty, point.Y);
        d.SetValue(Canvas.RightProperty, point.X);
    }
    #endregion
    #region BottomLeftProperty
    public static readonly DependencyProperty BottomLeftProperty =
        DependencyProperty.RegisterAttached("BottomLeft", typeof(Point), typeof(CanvasPositionHelper), new PropertyMetadata(new Point(), OnBottomLeftChanged));
    public static Point GetBottomLeft(DependencyObject obj) => (Point)obj.GetValue(BottomLeftProperty);
    public static void SetBottomLeft(DependencyObject obj, Point value) => obj.SetValue(BottomLeftProperty, value);
    private static void OnBottomLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        // Y becomes Canvas.Bottom, so it is measured upward from the canvas's bottom edge.
        var point = (Point)e.NewValue;
        d.SetValue(Canvas.BottomProperty, point.Y);
        d.SetValue(Canvas.LeftProperty, point.X);
    }
    #endregion
    #region BottomRightProperty
    public static readonly DependencyProperty BottomRightProperty =
        DependencyProperty.RegisterAttached("BottomRight", typeof(Point), typeof(CanvasPositionHelper), new PropertyMetadata(new Point(), OnBottomRightChanged));
    public static Point GetBottomRight(DependencyObject obj) => (Point)obj.GetValue(BottomRightProperty);
    public static void SetBottomRight(DependencyObject obj, Point value) => obj.SetValue(BottomRightProperty, value);
    private static void OnBottomRightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        // Example: BottomRight = (5, 20) sets Canvas.Bottom to 20 and Canvas.Right to 5.
        var point = (Point)e.NewValue;
        d.SetValue(Canvas.BottomProperty, point.Y);
        d.SetValue(Canvas.RightProperty, point.X);
    }
    #endregion
}
