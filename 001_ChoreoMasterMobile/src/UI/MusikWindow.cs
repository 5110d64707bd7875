/*
 * Shows the choreography's music file, the track length, and the volume and speed of the player it
 * is given, with a slider that changes that player's volume at once. The window subscribes to the
 * player's MediaOpened and MediaFailed events to refresh the length label, and unsubscribes when
 * it closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using Resource = ResourceLibrary.Resources;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// The music of the choreography: its file, its length, and the player's volume (adjustable)
	/// and speed.
	/// </summary>
	public class MusikWindow : Window
	{
		/// <summary>
		/// Shared with the caller; this window only reads it and sets its Volume.
		/// </summary>
		private readonly MediaPlayer player;
		private readonly Label length = new Label();

		public MusikWindow(Choreography choreo, MediaPlayer player)
		{
			this.player = player;
			Title = Resource.Musik;
			Owner = Application.Current.MainWindow;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			SizeToContent = SizeToContent.WidthAndHeight;
			ResizeMode = ResizeMode.NoResize;
			// Loaded before the close button is built, because that button's okButton style is
			// looked up in this dictionary.
			Resources = new ResourceDictionary { Source = new Uri("UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative) };

			var path = choreo.Settings.MusicPathAbsolute;
			// With no path set, a placeholder text is shown; otherwise only the file name, with
			// the full path in the tooltip.
			var file = new Label { Content = string.IsNullOrWhiteSpace(path) ? Resource.KeineMusikdateiGewählt : Path.GetFileName(path), ToolTip = path, FontWeight = FontWeights.Bold };
			var volume = new Label { Content = string.Format(Resource.Lautstärke0P0, player.Volume) };
			// The range 0 to 1 matches MediaPlayer.Volume, so the slider value is copied to the
			// player unchanged.
			var volumeSlider = new Slider { Minimum = 0, Maximum = 1, Value = player.Volume, SmallChange = 0.05, LargeChange = 0.1, MinWidth = 250 };
			volumeSlider.ValueChanged += (sender, args) =>
			{
				player.Volume = volumeSlider.Value;
				volume.Content = string.Format(Resource.Lautstärke0P0, player.Volume);
			};
			// Read once here, so a later change to SpeedRatio does not show while the window is
			// open.
			var speed = new Label { Content = string.Format(Resource.Geschwindigkeit0P0, player.SpeedRatio) };
			var closeButton = new Button { Content = Resource.Schließen, Style = (Style)Resources["okButton"], HorizontalAlignment = HorizontalAlignment.Right };
			closeButton.Click += (sender, args) => Close();

			ShowLength(false);
			player.MediaOpened += MediaOpened;
			player.MediaFailed += MediaFailed;
			// Without unsubscribing, the player would keep calling this closed window's handlers
			// and keep it reachable.
			Closed += (sender, args) =>
			{
				player.MediaOpened -= MediaOpened;
				player.MediaFailed -= MediaFailed;
			};

			var panel = new StackPanel { Margin = new Thickness(15) };
			panel.Add(file, length, volume, volumeSlider, speed, closeButton);
			Content = panel;
		}

		private void MediaOpened(object sender, EventArgs args) => ShowLength(false);

		private void MediaFailed(object sender, ExceptionEventArgs args) => ShowLength(true);

		/// <summary>
		/// The length once the player knows it; while an opened file is not analysed yet, that it
		/// is being analysed.
		/// </summary>
		private void ShowLength(bool failed)
		{
			// HasTimeSpan stays false until the media is opened; a track of 3 min 5.25 s shows as
			// 03:05.25. A set Source with no failure means it is still opening, and no Source or a
			// failure gives the cannot-read text.
			if (player.NaturalDuration.HasTimeSpan)
				length.Content = string.Format(Resource.Titellänge0, player.NaturalDuration.TimeSpan.ToString(@"mm\:ss\.ff"));
			else if (!failed && player.Source != null)
				length.Content = Resource.TitellängeWirdAnalysiert;
			else
				length.Content = Resource.TitellängeKannNichtAusgelesenWerden;
		}
	}
}
