/*
 * Builds a window of movement statistics for a choreography by handing it to the Core library. The
 * choreography is serialized to JSON with Newtonsoft and imported into the Core model, and a
 * StatisticGenerator over all its dancers yields the overall average position and way length plus
 * one block per dancer. With fewer than two scenes or no dancers, only a hint is shown. The
 * content scrolls above a close button docked at the bottom.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ChoreoMasterMobile.Core.Controller;
using ChoreoMasterMobile.Core.Json;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using Newtonsoft.Json;
using Coords = ChoreoMasterMobile.Core.Model.Coords;
using Resource = ResourceLibrary.Resources;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// Statistics of the choreography as the Core library computes them: the choreography is read
	/// into the Core model from the JSON it saves. The scenes' times are used when at least two
	/// scenes have one.
	/// </summary>
	public class StatsWindow : Window
	{
		public StatsWindow(Choreography choreo, MediaPlayer mediaPlayer)
		{
			Title = Resource.Statistiken;
			Owner = Application.Current.MainWindow;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			Width = 520;
			Height = 600;
			Resources = new ResourceDictionary { Source = new Uri("UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative) };

			var panel = new StackPanel { Margin = new Thickness(15) };
			// Timestamps are used only if at least two scenes carry one: with five scenes of which
			// two have a Timestamp this is true, with only one it is false.
			var useTimestamps = choreo.Scenes.Count(s => s.Timestamp != null) >= 2;
			if (choreo.Scenes.Count < 2 || !choreo.Dancers.Any())
			{
				panel.Add(new TextBlock { Text = Resource.ZuWenigInformationenFürSinnvolleStatistikenGefunden, TextWrapping = TextWrapping.Wrap });
			}
			else
			{
				// OldModel.Import reads the JSON that the UI choreography serializes to and
				// returns the Core model.
				var core = OldModel.Import(JsonConvert.SerializeObject(choreo));
				// Every Core dancer key is passed, so each dancer in the loop below has its own
				// statistic.
				var statistics = new StatisticGenerator(core, useTimestamps, core.Dancers.Keys);
				panel.Add(
					new Label { Content = $"{Resource.DurschnittspositionHorizontal}: {Horizontal(statistics.AveragePosition.X)}", FontWeight = FontWeights.Bold },
					new Label { Content = $"{Resource.DurchschnittspositionVertikal}: {Vertical(statistics.AveragePosition.Y)}", FontWeight = FontWeights.Bold },
					new Label { Content = $"{Resource.Gesamtweg}: {statistics.AverageTotalLength:0.00} m", FontWeight = FontWeights.Bold, Margin = new Thickness(0, 0, 0, 10) });
				foreach (var dancer in core.Dancers.Values)
				{
					var dancerStatistic = statistics.DancerStatistics[dancer.Index];
					panel.Add(
						new Label { Content = $"{dancer.Shortcut} - {dancer.Name}", Style = (Style)Resources["boldGreenLabel"] },
						new TextBlock
						{
							Margin = new Thickness(5, 0, 0, 10),
							Text = string.Format(Resource.DurchschnittlicheMarke0NormalisierteMarke1Gesamtweg2NormalisierterWeg3GewichteterKürzesterWeg4GewichteterLängsterWeg5,
								Place(dancerStatistic.AveragePosition), Place(dancerStatistic.AverageRelativePosition),
								$"{dancerStatistic.TotalLength:0.00} m", $"{dancerStatistic.AverageLength:0.00} m",
								$"{dancerStatistic.ShorterWayFactor:0.00}", $"{dancerStatistic.LongerWayFactor:0.00}")
						});
				}
			}

			var closeButton = new Button { Content = Resource.Schließen, Style = (Style)Resources["okButton"], HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(10) };
			closeButton.Click += (sender, args) => Close();
			// Docked and added first so that the ScrollViewer, as the DockPanel's last child,
			// fills the remaining space above it.
			DockPanel.SetDock(closeButton, Dock.Bottom);
			var dock = new DockPanel();
			dock.Children.Add(closeButton);
			dock.Children.Add(new ScrollViewer { Content = panel, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
			Content = dock;
		}

		/// <summary>
		/// Rounds to two places, so 1.234 becomes 1.23, then formats with the string held in the
		/// description of the PositionFormat value; Vertical does the same for the other axis.
		/// </summary>
		private static string Horizontal(double x) => Math.Round(x, 2).ToString(PdfOptions.PositionFormat.HorizontalDirectionLowerCaseBack.ToDescription());

		private static string Vertical(double y) => Math.Round(y, 2).ToString(PdfOptions.PositionFormat.VerticalDirectionLowerCaseBack.ToDescription());

		/// <summary>
		/// Joins both axes as "horizontal | vertical".
		/// </summary>
		private static string Place(Coords coords) => $"{Horizontal(coords.X)} | {Vertical(coords.Y)}";
	}
}
