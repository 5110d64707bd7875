using System.Windows;
using System.Windows.Controls;

namespace ChoreoMasterMobile.Helper
{
	public static class StackPanelHelper
	{
		/// <summary>
		/// Appends the elements in the given order.
		/// </summary>
		public static void Add(this StackPanel panel, params UIElement[] elements)
		{
			foreach (var element in elements)
				panel.Children.Add(element);
		}
	}
}
