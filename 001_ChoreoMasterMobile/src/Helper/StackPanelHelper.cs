using System.Windows;
using System.Windows.Controls;

namespace ChoreoMasterMobile.Helper
{
	public static class StackPanelHelper
	{
		/// <summary>
		/// Appends the elements in the given order (to a StackPanel or any other panel).
		/// </summary>
		public static void Add(this Panel panel, params UIElement[] elements)
		{
			foreach (var element in elements)
				panel.Children.Add(element);
		}
	}
}
