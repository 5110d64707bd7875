using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ChoreoMasterMobile.Helper
{
	/// <summary>
	/// Resize handles for borderless windows: thin transparent strips along the edges and squares in
	/// the corners of the window's outer grid; dragging one resizes the window.
	/// </summary>
	public static class ResizeHelper
	{
		private const double Thickness = 5;

		/// <summary>
		/// Returns the handles, so they can be hidden while the window is maximized.
		/// </summary>
		public static IEnumerable<UIElement> AddResizeHandler(Grid grid, Window window)
		{
			var handles = new List<UIElement>
			{
				Handle(grid, window, HorizontalAlignment.Left, VerticalAlignment.Stretch, Cursors.SizeWE),
				Handle(grid, window, HorizontalAlignment.Right, VerticalAlignment.Stretch, Cursors.SizeWE),
				Handle(grid, window, HorizontalAlignment.Stretch, VerticalAlignment.Top, Cursors.SizeNS),
				Handle(grid, window, HorizontalAlignment.Stretch, VerticalAlignment.Bottom, Cursors.SizeNS),
				Handle(grid, window, HorizontalAlignment.Left, VerticalAlignment.Top, Cursors.SizeNWSE),
				Handle(grid, window, HorizontalAlignment.Right, VerticalAlignment.Bottom, Cursors.SizeNWSE),
				Handle(grid, window, HorizontalAlignment.Right, VerticalAlignment.Top, Cursors.SizeNESW),
				Handle(grid, window, HorizontalAlignment.Left, VerticalAlignment.Bottom, Cursors.SizeNESW)
			};
			return handles;
		}

		private static Rectangle Handle(Grid grid, Window window, HorizontalAlignment horizontal, VerticalAlignment vertical, Cursor cursor)
		{
			var handle = new Rectangle
			{
				Fill = Brushes.Transparent,
				HorizontalAlignment = horizontal,
				VerticalAlignment = vertical,
				Cursor = cursor
			};
			if (horizontal != HorizontalAlignment.Stretch)
				handle.Width = Thickness;
			if (vertical != VerticalAlignment.Stretch)
				handle.Height = Thickness;
			// Above the content that is added to the grid later, across all its rows and columns.
			Panel.SetZIndex(handle, 1000);
			Grid.SetRowSpan(handle, 100);
			Grid.SetColumnSpan(handle, 100);

			Point start = default;
			Rect startBounds = default;
			handle.MouseLeftButtonDown += (sender, args) =>
			{
				start = window.PointToScreen(args.GetPosition(window));
				startBounds = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
				handle.CaptureMouse();
				args.Handled = true;
			};
			handle.MouseLeftButtonUp += (sender, args) => handle.ReleaseMouseCapture();
			handle.MouseMove += (sender, args) =>
			{
				if (!handle.IsMouseCaptured)
					return;
				// Screen points are device pixels; the window's bounds are device-independent units.
				var toUnits = PresentationSource.FromVisual(window)?.CompositionTarget.TransformFromDevice ?? Matrix.Identity;
				var delta = toUnits.Transform(window.PointToScreen(args.GetPosition(window)) - start);
				if (horizontal == HorizontalAlignment.Right)
					window.Width = Math.Max(window.MinWidth, startBounds.Width + delta.X);
				else if (horizontal == HorizontalAlignment.Left)
				{
					var width = Math.Max(window.MinWidth, startBounds.Width - delta.X);
					window.Left = startBounds.Right - width;
					window.Width = width;
				}
				if (vertical == VerticalAlignment.Bottom)
					window.Height = Math.Max(window.MinHeight, startBounds.Height + delta.Y);
				else if (vertical == VerticalAlignment.Top)
				{
					var height = Math.Max(window.MinHeight, startBounds.Height - delta.Y);
					window.Top = startBounds.Bottom - height;
					window.Height = height;
				}
			};
			grid.Children.Add(handle);
			return handle;
		}
	}
}
