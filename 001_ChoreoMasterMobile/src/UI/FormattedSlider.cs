using System.Reflection;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// A Slider whose tooltip while dragging shows the value through AutoToolTipFormat, e.g.
	/// "{0} Sek.". The Slider keeps that tooltip private, so it is reached by reflection.
	/// </summary>
	public class FormattedSlider : Slider
	{
		private ToolTip autoToolTip;

		public string AutoToolTipFormat { get; set; }

		protected override void OnThumbDragStarted(DragStartedEventArgs e)
		{
			base.OnThumbDragStarted(e);
			FormatAutoToolTipContent();
		}

		protected override void OnThumbDragDelta(DragDeltaEventArgs e)
		{
			base.OnThumbDragDelta(e);
			FormatAutoToolTipContent();
		}

		private void FormatAutoToolTipContent()
		{
			if (string.IsNullOrEmpty(AutoToolTipFormat))
				return;
			autoToolTip = autoToolTip ?? typeof(Slider).GetField("_autoToolTip", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this) as ToolTip;
			if (autoToolTip != null)
				autoToolTip.Content = string.Format(AutoToolTipFormat, Value);
		}
	}
}
