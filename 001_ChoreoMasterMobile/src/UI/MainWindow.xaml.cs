/*
 * Part of the main WPF window class: it holds the open choreography, the index of the scene being
 * shown, and fields for the toolbar, floor, audio, undo and timer controls. The CurrentScene
 * property and the neighbour-scene lookups all read through currentSceneIndex, so moving to
 * another scene only needs that index changed. A shared countdown and a static threading timer
 * drive the play delay, which the two static helpers start and stop. A precompiled pattern
 * recognises timestamped backup file names, and the static constructor sets tooltip timing for
 * every element type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ChoreoMasterMobile.Data;
using Microsoft.Win32;
using MoreLinq.Extensions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using ResourceLibrary;
using Path = System.IO.Path;

namespace ChoreoMasterMobile.UI {
	public partial class MainWindow : Window {
		public Choreography CurrentChoreo { get; private set; }
		/// <summary>
		/// Returns null once the index is at or past the scene count. For example, with 3 scenes
		/// and index 3 it returns null instead of throwing.
		/// </summary>
		public Scene CurrentScene {
			get {
				if(currentSceneIndex >= CurrentChoreo.Scenes.Count) {
					return null;
				}

				return CurrentChoreo.Scenes[currentSceneIndex];
			}
			// Stores the scene's position in the list, so the getter and the neighbour lookups
			// below stay in step with the assigned scene.
			private set {
				currentSceneIndex = CurrentChoreo.Scenes.IndexOf(value);
			}
		}
		public int currentSceneIndex { get; private set; }

		public ComboBox TransformationBox { get; private set; }
		public ComboBox CurveBox { get; private set; }
		public ComboBox ResolutionBox { get; private set; }
		public ComboBox RoleBox { get; private set; }
		public TextBlock StatusBar { get; private set; }
		public ComboBox WaysBox { get; private set; }

		private static Timer _updateTimer;
		private static Timer _autosaveTimer;
		private static Timer _backupTimer;
		public static Style AppWindowStyle = new Style(typeof(Window));
		/// <summary>
		/// Seconds left in the play countdown. It is volatile so that a write on one thread is seen
		/// by reads on other threads.
		/// </summary>
		public static volatile int playDelaySeconds = 10;

		public DockPanel CenterDock;
		public Viewbox FloorBox;
		private Border InfoOverlay;
		private DispatcherTimer InfoOverlayTimer;
		public FloorView Floor;
		public Brush AfterBrush;
		public Brush AfterTextBrush;
		public Brush BeforeBrush;
		public Brush BeforeTextBrush;
		private static Timer playDelayTimer = null;
		private Expander AudiocontrolsExpander;
		private Run AudiocontrolsExpanderHeaderPauseTime;
		private Run AudiocontrolsExpanderHeaderPreparationTime;
		private Run AudiocontrolsExpanderHeaderSpeed;
		private Run AudiocontrolsExpanderHeaderTime;
		private Grid AudiocontrolsGrid;
		private FormattedSlider AudioPauseTimeSlider;
		private ToggleButton AudioPlayButton;
		private FormattedSlider AudioPreparationTimeSlider;
		private int AudioRefreshMutex;
		private Slider AudioSpeedSlider;
		private DispatcherTimer AudioTimer;
		private Slider AudioTimeSlider;
		private string ChoreoPath;
		private RightClickButton FlipButton;
		private MovementView Movement;
		private RotateTransform FloorTransform;
		private RotateTransform DancerTransform;
		private Grid WindowGrid;
		private bool IsAudioPlaying;
		private bool isHelpMode;
		private IDictionary<Key, Func<bool>> keyDict;
		private ColumnDefinition LeftColumn;
		private Button MaxButton;
		private MediaPlayer mediaPlayer;
		private TextBlock NumberDisplay;
		public string License;
		private PdfOptions pdfOptions;
		private Stack<Action> RedoStack;
		private IEnumerable<UIElement> resizeRects;
		private List<int> resolutionDivisors;
		public ListBox SceneButtons;
		private SceneButton SelectionStartButton;
		private SceneButton SelectionEndButton;
		private SceneButton ActiveButton;
		private WatermarkTextBox TextAfter;
		private WatermarkTextBox TextBefore;
		private TextBlock TimeDisplay;
		private ToggleButton ToggleLinkButton;
		private ToggleButton ToggleRepeatButton;
		private Grid Toolbar;
		private MenuItem UndoItem;
		private MenuItem RedoItem;
		private Stack<Action> UndoStack;
		private int UndoStackCountSinceLastSave;
		private int UnOrRedoing;
		private int SettingCurveType;
		private Border windowBorder;
		private Border ProgramUpdatePanel;
		private DockPanel dockpanelTabPositions;
		private bool programUpdateDownloaded;

		/// <summary>
		/// Stops the timer by setting both the due time and the period to Infinite, then restores
		/// the full 10-second count. Does nothing while the timer is null.
		/// </summary>
		private static void InterruptPlayDelay() {
			if(playDelayTimer != null) {
				playDelayTimer.Change(Timeout.Infinite, Timeout.Infinite);
				playDelaySeconds = 10;
			}
		}

		/// <summary>
		/// Resets the count before restarting, so the first tick, which is due at once, sees the
		/// full 10 seconds. Later ticks follow every 1000 ms.
		/// </summary>
		private static void StartPlayDelay() {
			if(playDelayTimer != null) {
				playDelaySeconds = 10;
				playDelayTimer.Change(0, 1000);
			}
		}

		/// <summary>
		/// Returns the previous scene, or null at index 0 or below.
		/// </summary>
		public Scene GetLastScene() {
			if(currentSceneIndex <= 0) {
				return null;
			}

			return CurrentChoreo.Scenes[currentSceneIndex - 1];
		}

		/// <summary>
		/// Returns null when the current scene is the last one. With 5 scenes and index 4, 4 &gt;=
		/// 4, so it returns null.
		/// </summary>
		public Scene GetNextScene() {
			if(currentSceneIndex >= CurrentChoreo.Scenes.Count - 1) {
				return null;
			}

			return CurrentChoreo.Scenes[currentSceneIndex + 1];
		}

		/// <summary>
		/// Looks two scenes ahead. With 5 scenes, index 3 gives null (3 &gt;= 3), while index 2
		/// returns Scenes[4].
		/// </summary>
		public Scene GetSceneAfterNext() {
			if(currentSceneIndex >= CurrentChoreo.Scenes.Count - 2) {
				return null;
			}

			return CurrentChoreo.Scenes[currentSceneIndex + 2];
		}

		/// <summary>
		/// Matches names of the form base.backup.YYYY-MM-DD.hh-mm-ss.choreo. Group 1 holds the base
		/// name and groups 2 to 7 hold the six date and time fields.
		/// </summary>
		private static Regex regexBackupFilename = new Regex(@"^(.*)\.backup\.([0-9]{4})-([0-9]{2})-([0-9]{2})\.([0-9]{2})-([0-9]{2})-([0-9]{2})\.choreo$", RegexOptions.Compiled);

		/// <summary>
		/// Runs once, before the class is first used. It makes every tooltip wait 2000 ms before it
		/// appears and stay open for Int32.MaxValue ms, which is effectively indefinitely.
		/// </summary>
		static MainWindow() {
			ToolTipService.InitialShowDelayProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(2000));
			ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(Int32.MaxValue));
		}
	}
}
