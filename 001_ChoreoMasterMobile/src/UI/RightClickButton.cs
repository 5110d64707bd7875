using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// A Button that raises RightClick when it is clicked with the right mouse button.
	/// </summary>
	public class RightClickButton : Button
	{
		public event RoutedEventHandler RightClick;

		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseRightButtonUp(e);
			if (IsMouseOver)
			{
				RightClick?.Invoke(this, e);
				e.Handled = true;
			}
		}
	}
}
