using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using MoreLinq;
using ResourceLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using HelpHelper = ChoreoMasterMobile.Helper.HelpHelper;
using MessageBoxEx = ChoreoMasterMobile.Helper.MessageBoxEx;
using Application = System.Windows.Application;

namespace ChoreoMasterMobile.UI {
	public partial class MainWindow : Window {

		private void SetCurrentAudioTimeAsSceneTimestamp() {
			var span = TimeSpan.FromTicks(Convert.ToInt64(AudioTimeSlider.Value));
			CurrentScene.Timestamp = span;

			UpdateAudioTimeSliderTicks();

			TimeDisplay.Text = span.ToString(@"mm\:ss\.ff");
			RefreshSceneListboxItems();
			ShowNextScene();
		}

		private bool IsSingleSceneSelection(bool showFalseMessage = true) {
			if(SceneButtons.SelectedItems.Count > 1) {
				if(showFalseMessage)
					MessageBoxEx.Show(this, ResourceLibrary.Resources.FunktionKannNichtMitMehrerenGleichzeitigAusgewähltenBildernAusgeführtWerden, ResourceLibrary.Resources.KeineMehrfachauswahlMöglich, MessageBoxButton.OK, MessageBoxImage.Warning);
				return false;
			}
			return true;
		}
		private void BuildRightTabSection(string sectionCaption, ComboBox sourceComboBox, ref DockPanel destinationDockpanel) {
			#region section caption													
			Label sourceLabel = new Label() {
				Content = sectionCaption,
				ToolTip = sourceComboBox.ToolTip,


				Style = (Style)Application.Current.Resources["GreenHeaderLabel"],
				Margin = new Thickness(0, 10, 0, 0),
				VerticalAlignment = VerticalAlignment.Top,
				HorizontalAlignment = HorizontalAlignment.Stretch
			};
			DockPanel.SetDock(sourceLabel, Dock.Top);
			destinationDockpanel.Children.Add(sourceLabel);
			WrapPanel btnWrap = new WrapPanel() {
				Orientation = System.Windows.Controls.Orientation.Horizontal
			};
			foreach(object o in sourceComboBox.ItemContainerGenerator.Items) {
				string option = o.ToString();
				Button btn = new Button() {
					Content = option,
					ToolTip = sourceComboBox.ToolTip,
					Style = sourceComboBox.SelectedValue.ToString().Equals(option)
						? (Style)Application.Current.Resources["rightTabButtonHighlight"]
						: (Style)Application.Current.Resources["rightTabButton"],
					Margin = new Thickness(5),
					VerticalAlignment = VerticalAlignment.Top,
					HorizontalAlignment = HorizontalAlignment.Stretch
				};
				sourceComboBox.SelectionChanged += (sender, args) => {
					btn.Style = (sender as ComboBox).SelectedItem?.ToString().Equals(option) ?? false ? (Style)Application.Current.Resources["rightTabButtonHighlight"] : (Style)Application.Current.Resources["rightTabButton"];
				};
				btn.Click += (sender, args) => {
					sourceComboBox.SelectedValue = option;
				};
				btnWrap.Children.Add(btn);
			}
			DockPanel.SetDock(btnWrap, Dock.Top);
			destinationDockpanel.Children.Add(btnWrap);
			#endregion
		}

		private void ReloadCurrentChoreo() {
			OpenChoreo(CurrentChoreo);
		}

		public void RefreshSceneListboxItems() {
			// trigger refresh TextBlocks
			foreach(SceneButton btn in SceneButtons.Items.SourceCollection.Cast<SceneButton>()) {
				btn.Refresh();
			}
		}
		public void RefreshSceneListboxItemsTimestamps() {
			// trigger refresh TextBlocks
			bool somethingIsWrongWithTimestamps = false;
			foreach(SceneButton btn in SceneButtons.Items.SourceCollection.Cast<SceneButton>()) {
				somethingIsWrongWithTimestamps |= btn.RefreshTimestamp();
			}
			if(somethingIsWrongWithTimestamps)
				DisplayInfoOverlay("Fehler in den Zeitstempeln der Bilder", true, 1200);
		}

		/// <remarks>https://stackoverflow.com/questions/16607685/how-to-remove-all-the-mouse-left-button-down-event-handlers-from-a-uielement</remarks>
		public static void RemoveRoutedEventHandlers(UIElement element, RoutedEvent routedEvent) {
			// Get the EventHandlersStore instance 
			// which holds event handlers for the specified element.
			var eventHandlersStoreProperty =
				typeof(UIElement).GetProperty(
					"EventHandlersStore",
					BindingFlags.Instance | BindingFlags.NonPublic);
			object eventHandlersStore =
				eventHandlersStoreProperty.GetValue(element, null);

			// If no event handlers, return.
			if(eventHandlersStore == null)
				return;

			// Invoke GetRoutedEventHandlers method on 
			// EventHandlersStore instance 
			// for getting all the 
			// subscribed event handlers.
			var getRoutedEventHandlers =
				eventHandlersStore.GetType().GetMethod("GetRoutedEventHandlers",
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			var routedEventHandlers = (RoutedEventHandlerInfo[])getRoutedEventHandlers.Invoke(
				eventHandlersStore, new object[] { routedEvent });

			// Iteratively remove all routed event handlers from the element.
			foreach(var routedEventHandler in routedEventHandlers)
				element.RemoveHandler(routedEvent, routedEventHandler.Handler);
		}

		#region Öffnen / Speichern
		public void Open(string filename) {
			try {
				OpenChoreo(Choreography.Load(filename));
				ChoreoPath = filename;
				UndoStackCountSinceLastSave = 0;
				CreateBackup();
			}
			catch(Exception) {
				MessageBox.Show(string.Format(ResourceLibrary.Resources.OopsDieDateiKonnteNichtGeöffnetWerden00VermutlichWurdeSieVonEinemAnderenProgrammGeändert, Environment.NewLine), ResourceLibrary.Resources.ProblemBeimÖffnen, MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
		}
		#endregion

		#region private methods
		/// <summary>
		/// displays current scene
		/// </summary>
		public void RefreshScene()
		{
			ShowScene(ActiveButton, CurrentScene);
		}

		public void SetHoverText(DancerView dancer, Position position) {
			position = CurrentScene.DancersToPositions[position.Dancer];
			dancer.HoverText = new List<Inline> { new Run(string.Format("{0} [{1:0.##} | {2:0.##}]", position.Dancer.Name, position.X, position.Y)) };
			if(position.O.HasValue)
				dancer.HoverText.Add(new Run(string.Format(" {0:0.#}°", DoubleHelper.AsNiceAngle(position.O.Value))));

			Scene before = GetLastScene();
			if(before != null) {
				Position oldPosition = before.DancersToPositions[position.Dancer];
				dancer.HoverText.Add(new Run() { Text = string.Format(" {0:0.##}m", position.Distance(oldPosition)), Foreground = BeforeTextBrush });
				if(position.O.HasValue && oldPosition.O.HasValue)
					dancer.HoverText.Add(new Run() { Text = string.Format(" {0:0.#}°", position.O.Value - oldPosition.O.Value), Foreground = BeforeTextBrush });
			}

			Scene after = GetNextScene();
			if(after != null) {
				Position newPosition = after.DancersToPositions[position.Dancer];
				dancer.HoverText.Add(new Run() { Text = string.Format(" {0:0.##}m", position.Distance(after.DancersToPositions[position.Dancer])), Foreground = AfterTextBrush });
				if(position.O.HasValue && newPosition.O.HasValue)
					dancer.HoverText.Add(new Run() { Text = string.Format(" {0:0.#}°", newPosition.O.Value - position.O.Value), Foreground = AfterTextBrush });
			}
		}

		private static void ExitCleanUpStatics() {
			if(playDelayTimer != null) playDelayTimer.Change(Timeout.Infinite, Timeout.Infinite);
		}

		private static bool IsFileInUse(string fileName) {
			try {
				using(FileStream inputStream = new FileStream(fileName, FileMode.OpenOrCreate)) { return false; }
			}
			catch { return true; }
		}

		private SceneButton AddButton(Scene scene, int? index) {
			// Set scene text for new scene button.
			SceneButton btn = new SceneButton(CurrentChoreo, scene, this);
			btn.Selected += delegate {
				SaveTexts(); // Save before next scene is shown.
				btn.BringIntoView();
			};
			btn.Unselected += delegate { btn.Refresh(); };

			if(index == null || index >= SceneButtons.Items.Count)
				SceneButtons.Items.Add(btn);
			else
				SceneButtons.Items.Insert(index.Value, btn);

			return btn;
		}

		private void AddScene(Scene scene, int? index) {
			if(index == null || index >= CurrentChoreo.Scenes.Count)
				CurrentChoreo.Scenes.Add(scene);
			else
				CurrentChoreo.Scenes.Insert(index.Value, scene);
		}

		private void DisableHelpMode() {
			HelpHelper.HideHelp();
			isHelpMode = false;
			Mouse.OverrideCursor = null;
		}

		private void EnableHelpMode() {
			HelpHelper.HideHelp();
			isHelpMode = true;
			Mouse.OverrideCursor = System.Windows.Input.Cursors.Help;
		}

		private void DisplayInfoOverlay(string message, bool isWarning = false, int displayTimeMS = 800) {
			InfoOverlayTimer.Stop();
			(InfoOverlay.Child as TextBlock).Text = message;
			InfoOverlay.Background = isWarning
				? (Brush)Application.Current.Resources["InfoOverlayRedGlassBrushResource"]
				: (Brush)Application.Current.Resources["InfoOverlayGlassBrushResource"];
			InfoOverlay.Visibility = Visibility.Visible;
			InfoOverlayTimer.Interval = new TimeSpan(0, 0, 0, 0, displayTimeMS);
			InfoOverlayTimer.Start();
		}

		/// <summary>
		/// gets biggest scene that has timestamp lass or equal then time
		/// </summary>
		/// <param name="time"></param>
		private SceneButton GetFittingSceneButton(TimeSpan time) {
			try {
				if(SceneButtons.Items.Count == 1) return (SceneButtons.Items.SourceCollection.Cast<SceneButton>()).FirstOrDefault();
				return (SceneButtons.Items.SourceCollection.Cast<SceneButton>())
						.Where(b => b.scene.Timestamp <= time)
						.MaxBy(b => b.scene.Timestamp).FirstOrDefault();
			}
			catch {
				return null;
			}
		}

		private IsolatedStorageScope GetIsoScope() {
			return IsolatedStorageScope.User | IsolatedStorageScope.Assembly;
		}

#if !NO_AUDIO
		private bool OpenAudioFile() {
			bool audioFileLoaded = false;
			if(!string.IsNullOrWhiteSpace(CurrentChoreo.Settings.MusicPathAbsolute)) {
				var audioFileUri = new Uri(CurrentChoreo.Settings.MusicPathAbsolute);
				if(audioFileUri.IsFile && File.Exists(CurrentChoreo.Settings.MusicPathAbsolute)) {
					Dispatcher.Invoke(() => {
						mediaPlayer.Open(audioFileUri);
					});
					audioFileLoaded = true;
				}
			}

			if(!audioFileLoaded) {
				AudiocontrolsExpanderHeaderTime.Text = ResourceLibrary.Resources.KeineMusikdateiGeöffnet;
				AudioTimeSlider.IsEnabled = false;
				Dispatcher.Invoke(() => {
					mediaPlayer.Close();
				});
			}
			else {
				AudioTimeSlider.IsEnabled = true;
			}
			return audioFileLoaded;
		}
#endif

		private void OpenChoreo(Choreography choreo) {
			CurrentChoreo = choreo;
			SceneButton.Initialize(choreo.Settings);

			//Das setzen von Unor/Redoing1 sorgt dafür, dass der erste Schritt nicht als Change in der Undo-Liste landet.
			UnOrRedoing++;
			ResolutionBox.SelectedIndex = Math.Max(resolutionDivisors.IndexOf(choreo.Settings.Resolution), 0);

			SceneButtons.Items.Clear();
			foreach(Scene scene in choreo.Scenes) {
				AddButton(scene, null);
			}

			RemoveRoutedEventHandlers(CenterDock, MouseDownEvent); // Hack wegen weitere Events hinzufügen mit floorMouseDown : Canvas_MouseDown

			Floor = new FloorView(this);

			FloorBox.Child = Floor.Canvas;

			// A rotation animation holds its end value; it is removed so that the angles set here show.
			FloorTransform.BeginAnimation(RotateTransform.AngleProperty, null);
			DancerTransform.BeginAnimation(RotateTransform.AngleProperty, null);
			FloorTransform.Angle = 90 * (int)Convert.ChangeType(choreo.Settings.FrontPosition, typeof(int));
			DancerTransform.Angle = 90 * (int)Convert.ChangeType(choreo.Settings.DancerPosition, typeof(int));
			Floor.Canvas.LayoutTransform = FloorTransform;

			Scene first = choreo.Scenes.First();
			Floor.Dancers = new Dictionary<Dancer, DancerView>();
			foreach(var position in first.Positions) {
				DancerView dv = new DancerView(position.Dancer, Floor, CurrentChoreo.Settings, StatusBar, DancerTransform);
				Floor.Dancers.Add(dv.Dancer, dv);
			}

			LeftColumn.Width = new GridLength(CurrentChoreo.Settings.ShowTimestamps ? LeftColumn.Width.Value < 203 ? 203 : LeftColumn.Width.Value : LeftColumn.Width.Value < 150 ? 150 : LeftColumn.Width.Value);

#if !NO_AUDIO
			OpenAudioFile();
			UpdateAudioTimeSliderTicks();
#endif

			UpdateRoleBox(choreo);
			positionsSection.Visibility = choreo.Settings.PositionsAtSide ? Visibility.Visible : Visibility.Collapsed;

			currentSceneIndex = 0;
			SceneButtons.SelectedIndex = 0;
			UnOrRedoing--;
		}

		/// <summary>
		/// determines name color of rolebox
		/// </summary>
		private void UpdateRoleBox(Choreography choreo) {
			// Special role for all dancers.
			object allDancersItem = RoleBox.Items.GetItemAt(0);
			// current selectet, after update selected principally has to to be displayed again.
			string selected = RoleBox.SelectedItem.ToString();

			RoleBox.Items.Clear();

			RoleBox.Items.Add(allDancersItem);

			foreach(Role role in choreo.Roles.OrderByDescending(r => r.ZIndex)) {
				RoleBox.Items.Add(role.Name);
			}

			// Select appropriate name color or at least the all dancer option.
			if(RoleBox.Items.Contains(selected))
				RoleBox.SelectedItem = selected;
			else
				RoleBox.SelectedIndex = 0;
		}

		/// <summary>
		/// saves text
		/// </summary>
		private void SaveTexts() {
			if(CurrentScene == null) return;
			CurrentScene.Text = TextAfter.Text;

			Scene before = GetLastScene();
			if(before != null)
				before.Text = TextBefore.Text;
		}

		private void ShowLastScene() {
			if(SceneButtons.SelectedIndex > 0)
				SceneButtons.SelectedIndex--;
		}

		private void ShowNextScene() {
			if(SceneButtons.SelectedIndex < SceneButtons.Items.Count - 1)
				SceneButtons.SelectedIndex++;
		}

		/// <summary>
		/// shows Scene, animates Dancers to their Positions, sets timestamp as well as text
		/// </summary>
		private void ShowScene(SceneButton button, Scene scene) {
			CurrentScene = scene;
			ActiveButton = button;

			Scene before = GetLastScene();
			Scene after = GetNextScene();


			if(UnOrRedoing > 0 || (IsAudioPlaying && ToggleLinkButton.IsChecked == true)) {
				foreach(Position p in scene.Positions) {
					DancerView dancer = Floor.Dancers[p.Dancer];
					dancer.Move(p, WaysBox.SelectedIndex > 1 || before == null ? (Position)null : before.DancersToPositions[p.Dancer], WaysBox.SelectedIndex % 2 == 1 || after == null ? (Position)null : after.DancersToPositions[p.Dancer]);

					SetHoverText(dancer, p);
				}
			} else {
				foreach(Position p in scene.Positions) {
					DancerView dancer = Floor.Dancers[p.Dancer];
					dancer.Animate(p, WaysBox.SelectedIndex > 1 || before == null ? (Position)null : before.DancersToPositions[p.Dancer], WaysBox.SelectedIndex % 2 == 1 || after == null ? (Position)null : after.DancersToPositions[p.Dancer], CurrentChoreo.Settings.AnimationMilliseconds, false);

					SetHoverText(dancer, p);
				}
			}

			if(before == null) {
				TextBefore.Text = String.Empty;
				TextBefore.IsReadOnly = true;
			}
			else {
				TextBefore.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = before });
				TextBefore.IsReadOnly = false;
			}
			TextAfter.SetBinding(TextBox.TextProperty, new Binding("Text") { Source = scene });
			

			TimeDisplay.Text = scene.Timestamp == null ? "–" : ((TimeSpan)scene.Timestamp).ToString(@"mm\:ss\.ff");
			TimeDisplay.Foreground = (before == null || before.HasAnimation(scene)) && (after == null || scene.HasAnimation(after)) ? (Brush)Application.Current.Resources["DevConGreenLight"] : new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xFF, 0x6E, 0x6E));

			// 'Adding 1' b/c computers (and also C#) always start counting at 0.
			NumberDisplay.Text = string.Format("{0} / {1}", currentSceneIndex + 1, CurrentChoreo.Scenes.Count);

#if !NO_AUDIO
			if(ToggleLinkButton.IsChecked == true) {
				if(IsAudioPlaying) {
					// Handle cases where music is played before scene timestamp.
					if(AudioRefreshMutex == 0) {
						if(scene.Timestamp != null)
							AudioTimeSlider.Value = ((TimeSpan)(scene.Timestamp - TimeSpan.FromSeconds(AudioPreparationTimeSlider.Value))).Ticks;
					}
					if(UnOrRedoing == 0 && after != null && scene.HasAnimation(after)) {
						// time to delay animations until audio-timestamp is reached.
						long delay = Convert.ToInt64((after.Timestamp - mediaPlayer.Position).Value.TotalMilliseconds / AudioSpeedSlider.Value);
						Scene afterAfter = GetSceneAfterNext();
						foreach(Position p in after.Positions) {
							DancerView dancer = Floor.Dancers[p.Dancer];
							dancer.Animate(p, WaysBox.SelectedIndex > 1 || CurrentScene == null ? (Position)null : CurrentScene.DancersToPositions[p.Dancer], WaysBox.SelectedIndex % 2 == 1 || afterAfter == null ? (Position)null : afterAfter.DancersToPositions[p.Dancer], delay, true);
						}
					}
				}
				else {
					if(AudioRefreshMutex == 0) {
						if(scene.Timestamp != null) {
							AudioTimeSlider.Value = ((TimeSpan)scene.Timestamp).Ticks;
						}
					}
				}
			}
#endif
			SelectedDancersChanged();
			RefreshRightTabPositions();
		}
		#endregion private methods
	}
}
