using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ChoreoMasterMobile.Helper;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// Moves a point along Path. VelocityPath, an easing curve from (0,0) to (1,1), maps the elapsed
	/// time (x) to the part of the way (y); without it the speed is constant. A way outside 0..1
	/// continues along the path's tangent.
	/// </summary>
	public class CustomPointAnimation : PointAnimationBase
	{
		public static readonly DependencyProperty PathProperty = DependencyProperty.Register(
			nameof(Path), typeof(PathGeometry), typeof(CustomPointAnimation));

		public static readonly DependencyProperty VelocityPathProperty = DependencyProperty.Register(
			nameof(VelocityPath), typeof(PathGeometry), typeof(CustomPointAnimation));

		public PathGeometry Path
		{
			get => (PathGeometry)GetValue(PathProperty);
			set => SetValue(PathProperty, value);
		}

		public PathGeometry VelocityPath
		{
			get => (PathGeometry)GetValue(VelocityPathProperty);
			set => SetValue(VelocityPathProperty, value);
		}

		protected override Point GetCurrentValueCore(Point defaultOriginValue, Point defaultDestinationValue, AnimationClock animationClock)
		{
			var time = animationClock.CurrentProgress ?? 0;
			var way = VelocityPath == null ? time : WayAt(VelocityPath, time);
			return Path.Extrapolate(way);
		}

		/// <summary>
		/// The y of the easing curve where its x is the given time; x grows along the curve, so
		/// the point is found by bisection.
		/// </summary>
		private static double WayAt(PathGeometry easing, double time)
		{
			double low = 0, high = 1;
			var point = new Point(time, time);
			for (var i = 0; i < 30; i++)
			{
				var middle = (low + high) / 2;
				easing.GetPointAtFractionLength(middle, out point, out _);
				if (point.X < time)
					low = middle;
				else
					high = middle;
			}
			return point.Y;
		}

		protected override Freezable CreateInstanceCore() => new CustomPointAnimation();
	}
}
