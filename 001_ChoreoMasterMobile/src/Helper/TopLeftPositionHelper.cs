/*
 * Attached property that takes a Point and mirrors it into Canvas.Left and Canvas.Top, so one
 * Point binding can position an element on a Canvas.
 */
using System.Windows;
using System.Windows.Controls;

namespace ChoreoMasterMobile.Helper
{
	/// <summary>
	/// Sets Canvas.Left and Canvas.Top of an Object from a Point
	/// </summary>
	public class TopLeftPositionHelper : DependencyObject
	{
		public static readonly DependencyProperty TopLeftProperty = DependencyProperty.RegisterAttached(
			"TopLeft", typeof(Point), typeof(TopLeftPositionHelper), new PropertyMetadata(default(Point), OnTopLeftChanged));

		public static Point GetTopLeft(DependencyObject obj)
		{
			return (Point)obj.GetValue(TopLeftProperty);
		}

		public static void SetTopLeft(DependencyObject obj, Point value)
		{
			obj.SetValue(TopLeftProperty, value);
		}

		/// <summary>
		/// Runs only when the value changes, so leaving the default (0,0) on a fresh element writes
		/// neither Canvas property.
		/// </summary>
		private static void OnTopLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Point p = (Point)e.NewValue;

			d.SetValue(Canvas.TopProperty, p.Y);
			d.SetValue(Canvas.LeftProperty, p.X);
		}
	}
}
