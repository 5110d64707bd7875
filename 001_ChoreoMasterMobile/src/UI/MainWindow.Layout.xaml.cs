/*
 * Builds the whole main window in code rather than from XAML. The constructor first creates the
 * state that the builders read: the undo stacks, the grid divisors, the text brushes and the media
 * player. It then docks each builder's part into one DockPanel and opens a new choreography. Only
 * after that does it attach the toolbar boxes' selection handlers, the key map and three
 * background timers. In the audio bar, the time slider and the player's position drive each other,
 * and AudioRefreshMutex keeps a scene change made by the code from moving the music again. Keys
 * are handled in two steps: KeyDict_KeyDown looks a key up in keyDict, and When checks the
 * modifier keys before an action runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using Resource = ResourceLibrary.Resources;
using Settings = ChoreoMasterSettings.Settings;

namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// Builds the main window: title bar, menus, toolbar, scene list, floor, side panel, audio bar,
	/// keys and timers, then opens a new choreography.
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// The positions list beside the floor, shown per the choreography's PositionsAtSide.
		/// </summary>
		private UIElement positionsSection;

		/// <summary>
		/// The pause before a repeated passage plays again.
		/// </summary>
		private DispatcherTimer AudioPauseTimer;

		/// <summary>
		/// The order of steps matters. BuildToolbar reads resolutionDivisors, BuildWorkArea reads
		/// BeforeBrush and AfterBrush, and BuildTitleBar copies Title into its own TextBlock, so
		/// each of these must be set before its builder runs. A Title changed later doesn't reach
		/// the title bar.
		/// </summary>
		public MainWindow()
		{
			Title = "ChoreoMaster";
			Width = 1280;
			Height = 800;
			MinWidth = 800;
			MinHeight = 500;
			// Without a system frame, the window is moved by the title bar's drag handler and
			// resized through the handles that ResizeHelper adds to WindowGrid.
			WindowStyle = WindowStyle.None;
			ResizeMode = ResizeMode.NoResize;
			WindowStartupLocation = WindowStartupLocation.CenterScreen;

			// Start state
			pdfOptions = new PdfOptions();
			// Both stacks start empty, which is why BuildMenu creates the Undo and Redo items
			// disabled.
			UndoStack = new Stack<Action>();
			RedoStack = new Stack<Action>();
			// The list's order becomes the order of ResolutionBox's entries: index 0 is "1 m", 1
			// is "1/2 m", 2 is "1/4 m" and 3 is "1/10 m".
			resolutionDivisors = new List<int> { 1, 2, 4, 10 };
			// The licence line depends only on whether the stored name and key pass VerifyData. A
			// valid pair shows the name through the LizensiertFür0 format; any other pair shows
			// the unlicensed text.
			License = LicenseWindows.VerifyData(Settings.Default.LicenseName, Settings.Default.LicenseKey)
				? string.Format(Resource.LizensiertFür0, Settings.Default.LicenseName)
				: Resource.UnlizensiertEineLizenzGibtEsAufChoreomasterDe;
			BeforeTextBrush = Brushes.RoyalBlue;
			AfterTextBrush = Brushes.Green;
			// Light blue and light green backgrounds for the before and after text boxes, matching
			// the RoyalBlue and Green text brushes above.
			BeforeBrush = new SolidColorBrush(Color.FromRgb(0xE6, 0xEC, 0xFA));
			AfterBrush = new SolidColorBrush(Color.FromRgb(0xE6, 0xF5, 0xE6));
			FloorTransform = new RotateTransform();
			DancerTransform = new RotateTransform();
			mediaPlayer = new MediaPlayer();
			// The handlers are attached before any file is opened, so the first MediaOpened of a
			// music file is not missed.
			mediaPlayer.MediaOpened += mediaPlayer_MediaOpened;
			mediaPlayer.MediaEnded += mediaPlayer_MediaEnded;

			var main = new DockPanel { Background = (Brush)Application.Current.Resources["LightPastelGray"] };
			// WindowGrid holds the main panel together with the resize handles that ResizeHelper
			// lays over it. The one-pixel border stands in for the frame that WindowStyle.None
			// removes.
			WindowGrid = new Grid();
			WindowGrid.Children.Add(main);
			resizeRects = ResizeHelper.AddResizeHandler(WindowGrid, this);
			windowBorder = new Border { BorderThickness = new Thickness(1), BorderBrush = (Brush)Application.Current.Resources["DarkPastelGray"], Child = WindowGrid };
			Content = windowBorder;

			// In a DockPanel, parts docked to the same side stack in the order they are added.
			// That puts the title bar on top, then the menu, toolbar and update panel below it.
			AddDocked(main, Dock.Top, BuildTitleBar());
			AddDocked(main, Dock.Top, BuildMenu());
			AddDocked(main, Dock.Top, BuildToolbar());
			// The update bar starts collapsed; clicking it runs ProgramUpdatePanel_Click.
			ProgramUpdatePanel = new Border
			{
				Visibility = Visibility.Collapsed,
				Background = (Brush)Application.Current.Resources["MimeNoGreen"],
				Cursor = Cursors.Hand,
				Child = new TextBlock { Text = Resource.UpdateGefundenBitteNeuStarten, Foreground = Brushes.White, Margin = new Thickness(8, 4, 8, 4) }
			};
			ProgramUpdatePanel.MouseLeftButtonUp += ProgramUpdatePanel_Click;
			AddDocked(main, Dock.Top, ProgramUpdatePanel);
			StatusBar = new TextBlock { Margin = new Thickness(8, 3, 8, 3), TextTrimming = TextTrimming.CharacterEllipsis };
			// The status bar is docked to the bottom before the audio bar, so it sits below it at
			// the very bottom of the window.
			AddDocked(main, Dock.Bottom, new Border { Background = Brushes.White, Child = StatusBar });
			AddDocked(main, Dock.Bottom, BuildAudioBar());
			// As the last, undocked child, the work area fills whatever space the docked parts
			// leave.
			main.Children.Add(BuildWorkArea());

			// The first choreography; the boxes report their changes only from here on.
			OpenChoreo(Choreography.CreateNew());
			TransformationBox.SelectionChanged += TransformationBox_SelectionChanged;
			CurveBox.SelectionChanged += CurveBox_SelectionChanged;
			ResolutionBox.SelectionChanged += ResolutionBox_SelectionChanged;
			RoleBox.SelectionChanged += RoleBox_SelectionChanged;
			WaysBox.SelectionChanged += RefreshScene_SelectionChanged;

			// Each entry returns whether its shortcut acted, and that result becomes args.Handled.
			// When returns false if the modifiers differ, so Shift+H, for example, is not
			// consumed. A and B check the modifiers inside SetLoopPoint instead. Pause and R share
			// the same action. Space calls the play button's click handler with null event
			// arguments. For Enter, && short-circuits while Koppeln is checked, so Enter stays
			// unhandled and reaches the focused control.
			keyDict = new Dictionary<Key, Func<bool>>
			{
				[Key.Escape] = () => When(ModifierKeys.None, UIElement_OnEscape),
				[Key.H] = () => When(ModifierKeys.None, UIElement_OnH),
				[Key.Z] = () => When(ModifierKeys.Control, UIElement_OnZ),
				[Key.Y] = () => When(ModifierKeys.Control, UIElement_OnY),
				[Key.Right] = () => When(ModifierKeys.None, UIElement_OnRight),
				[Key.Left] = () => When(ModifierKeys.None, UIElement_OnLeft),
				[Key.Pause] = () => When(ModifierKeys.None, UIElement_OnPause),
				[Key.R] = () => When(ModifierKeys.None, UIElement_OnPause),
				[Key.A] = () => SetLoopPoint(true),
				[Key.B] = () => SetLoopPoint(false),
				[Key.Space] = () => When(ModifierKeys.None, () => AudioPlay_Click(AudioPlayButton, null)),
				// Scene times are set only while pictures and music are not linked.
				[Key.Enter] = () => ToggleLinkButton.IsChecked != true && When(ModifierKeys.None, SetCurrentAudioTimeAsSceneTimestamp)
			};
			// Handlers on the same routed event run in the order they are added. Window_KeyDown
			// therefore sees each key first, and KeyDict_KeyDown skips any key it has already
			// handled.
			PreviewKeyDown += Window_KeyDown;
			PreviewKeyDown += KeyDict_KeyDown;
			PreviewMouseDown += ProgramInfosViewClicked;
			Closing += WindowClosing;

			// These are System.Threading timers, so their callbacks run on thread-pool threads,
			// not on the dispatcher thread. Autosave first runs after 2 minutes and then every 2
			// minutes, backup every 15 minutes, and the update check 30 seconds after start and
			// then every 6 hours.
			_autosaveTimer = new Timer(TimerFunctionAutosave, null, TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(2));
			_backupTimer = new Timer(TimerFunctionBackup, null, TimeSpan.FromMinutes(15), TimeSpan.FromMinutes(15));
			_updateTimer = new Timer(TimerFunctionUpdateCheck, null, TimeSpan.FromSeconds(30), TimeSpan.FromHours(6));
		}

		/// <summary>
		/// The Dock attached property is set before the element is added. The order of the calls
		/// decides the stacking on each side.
		/// </summary>
		private static void AddDocked(DockPanel panel, Dock dock, UIElement element)
		{
			DockPanel.SetDock(element, dock);
			panel.Children.Add(element);
		}

		private static Button MakeButton(object content, string toolTip, RoutedEventHandler click)
		{
			var button = new Button { Content = content, ToolTip = toolTip, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
			button.Click += click;
			return button;
		}

		/// <summary>
		/// The items are objects, so MenuItems and Separators can be mixed in one call.
		/// </summary>
		private static MenuItem MakeMenu(string header, params object[] items)
		{
			var menu = new MenuItem { Header = header };
			foreach (var item in items)
			{
				menu.Items.Add(item);
			}
			return menu;
		}

		/// <summary>
		/// InputGestureText is only displayed beside the header and binds no key. Ctrl+Z and Ctrl+Y
		/// actually work through keyDict.
		/// </summary>
		private static MenuItem MakeItem(string header, RoutedEventHandler click, string gesture = null)
		{
			var item = new MenuItem { Header = header, InputGestureText = gesture };
			item.Click += click;
			return item;
		}

		/// <summary>
		/// Every box gets a minimum width of 120, and SelectedIndex 0 selects the first of the
		/// given items.
		/// </summary>
		private static ComboBox MakeBox(string toolTip, params string[] items)
		{
			var box = new ComboBox { ToolTip = toolTip, MinWidth = 120, Margin = new Thickness(2) };
			foreach (var item in items)
			{
				box.Items.Add(item);
			}
			box.SelectedIndex = 0;
			return box;
		}

		/// <summary>
		/// The caption is drawn small and grey above the element. Even an empty caption still
		/// creates its TextBlock, as for ResolutionBox.
		/// </summary>
		private static StackPanel Labelled(string caption, UIElement element)
		{
			var panel = new StackPanel { Margin = new Thickness(4, 0, 4, 0) };
			panel.Children.Add(new TextBlock { Text = caption, FontSize = 10, Foreground = Brushes.DimGray });
			panel.Children.Add(element);
			return panel;
		}

		private UIElement BuildTitleBar()
		{
			// The button panel is docked right first, so the title TextBlock added after it, as
			// the last child, fills the rest of the bar.
			var bar = new DockPanel { Background = (Brush)Application.Current.Resources["DarkBackgroundBrush"] };
			MaxButton = MakeButton(new Image { Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/maximize.png", null), Width = 14, Height = 14 }, null, (s, a) => ToggleMaximize());
			var buttons = new StackPanel { Orientation = Orientation.Horizontal };
			// Left to right: help, minimize, maximize and close. Close raises Closing, which runs
			// WindowClosing.
			buttons.Add(
				MakeButton(new Image { Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/help.png"), Width = 14, Height = 14 }, Resource._Hilfe.Replace("_", string.Empty), Help_Click),
				MakeButton("—", null, Minimize_Click),
				MaxButton,
				MakeButton(new Image { Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/close.png"), Width = 14, Height = 14 }, Resource.Beenden, (s, a) => Close()));
			AddDocked(bar, Dock.Right, buttons);
			bar.Children.Add(new TextBlock { Text = Title, Foreground = Brushes.White, FontWeight = FontWeights.Bold, Margin = new Thickness(8, 4, 8, 4), VerticalAlignment = VerticalAlignment.Center });
			// The own title bar moves the window; a double click maximizes it.
			bar.MouseLeftButtonDown += (sender, args) =>
			{
				// On a double click, the first press has already started DragMove; only the second
				// press, with ClickCount 2, toggles maximizing.
				if (args.ClickCount == 2)
					ToggleMaximize();
				else
					DragMove();
			};
			return bar;
		}

		private UIElement BuildMenu()
		{
			// Undo and Redo are kept in fields and start disabled, matching the empty stacks
			// created in the constructor.
			UndoItem = MakeItem(Resource._Rückgängig, UndoClick, Resource.StrgZ);
			RedoItem = MakeItem(Resource._Wiederholen, RedoClick, Resource.StrgY);
			UndoItem.IsEnabled = false;
			RedoItem.IsEnabled = false;
			var menu = new Menu { Background = Brushes.White };
			// Beenden in the File menu calls Close as well, so it goes through the same Closing
			// handler as the close button.
			menu.Items.Add(MakeMenu(Resource._Datei,
				MakeItem(Resource._Neu, NewClick),
				MakeItem(Resource._Öffnen, OpenClick),
				MakeItem(Resource._Speichern, SaveClick),
				MakeItem(Resource.Speichern_unter, SaveAsClick),
				new Separator(),
				MakeItem(Resource._ExportierenAlsPDF, ExportPdfClick),
				new Separator(),
				MakeItem(Resource._Beenden, (s, a) => Close())));
			menu.Items.Add(MakeMenu(Resource._Bearbeiten, UndoItem, RedoItem));
			menu.Items.Add(MakeMenu(Resource._Choreo,
				MakeItem(Resource._Eigenschaften, Configuration_Click),
				MakeItem(Resource._GesamteChoreoUmdrehenVorneHinten, FlipFrontBack_Click),
				MakeItem(Resource._GesamteChoreoSpiegelnLinksRechts, MirrorLeftRight_Click),
				MakeItem(Resource.RearrangeDancers, RearrangeDancers_Click),
				new Separator(),
				MakeItem(Resource._FehlendeBildzeitpunkteBerechnen, CalculateMissingTimestamps_Click),
				MakeItem(Resource.BildzeitpunktLöschen, DeleteTimestamps_Click)));
			menu.Items.Add(MakeMenu(Resource._Musik,
				MakeItem(Resource._MusikdateiAuswählen, OpenMusic_Click),
				MakeItem(Resource.Musik_Info, Music_Click)));
			menu.Items.Add(MakeMenu(Resource._Tools,
				MakeItem(Resource._Statistiken, Statistics_Click),
				MakeItem(Resource._Programmeinstellungen, SettingsClick)));
			menu.Items.Add(MakeMenu(Resource._Hilfe,
				MakeItem(Resource._Hilfe, Help_Click),
				MakeItem(Resource._Info, Info_Click),
				MakeItem(Resource._Lizenz, btnLicense_Click)));
			return menu;
		}

		private UIElement BuildToolbar()
		{
			// Item orders: TransformationType, CurveType (0 = keep), ways (0 both, 1 previous,
			// 2 next, 3 none), resolutionDivisors, role 0 = everyone.
			TransformationBox = MakeBox(Resource.WähltDenModusNachDemDieTänzerManipuliertWerden,
				Resource.Verschieben, Resource.DrehenMitte, Resource.DrehenTänzer, Resource.Aufziehen, Resource.Blickrichtung, Resource.Sperren);
			CurveBox = MakeBox(Resource.CurveTypeTooltip, Resource.Beibehalten, Resource.Gerade, Resource.EinfacheKurve, Resource.KomplexeKurve);
			WaysBox = MakeBox(Resource.RegeltDieAnzeigeDerHilfslinienZurPositionImVorherigenBzwNächstenBild,
				Resource.BeideWege, Resource.NurVorhergehendeAnzeigen, Resource.NurFolgendeAnzeigen, Resource.Nichts);
			ResolutionBox = MakeBox(Resource.BestimmtDieAuflösungDesRastersAufDemDieTänzerPositioniertWerdenKönnen);
			// Each divisor becomes one grid-resolution entry, for example 4 becomes "1/4 m". Index
			// 0 of resolutionDivisors matches the first added entry.
			foreach (var divisor in resolutionDivisors)
			{
				ResolutionBox.Items.Add(divisor == 1 ? "1 m" : $"1/{divisor} m");
			}
			RoleBox = MakeBox(Resource.BestimmtWelcheGeschlechterAusgewähltWerdenKönnen, Resource.Jeder);

			// A RightClickButton with two actions: a left click rotates the floor, a right click
			// rotates the dancers. The ToolTip format uses {0} for the line breaks.
			FlipButton = new RightClickButton
			{
				Content = Resource.FlächeDrehen,
				ToolTip = string.Format(Resource.DrehtDieFläche90ImUhrzeigersinn0DieFrontIstAnDerGestricheltenGrünenLinieZuErkennen0PerRechtsklickWerdenStattdessenDieTänzerGedreht, Environment.NewLine),
				Margin = new Thickness(2),
				Padding = new Thickness(6, 2, 6, 2)
			};
			FlipButton.Click += RotateFloor_Click;
			FlipButton.RightClick += RotateDancers_Click;

			// The Distribute, Arrange and Swap buttons each have a pair of MouseEnter and
			// MouseLeave handlers as well as their click.
			var distribute = MakeButton(Resource._ReiheStellen, string.Format(Resource.StelltEineReiheAusAllenAusgewähltenTänzersZwischen0DenBeidenÄußerstenPaareBleibenErhalten, Environment.NewLine), Distribute_Click);
			distribute.MouseEnter += DistributeButton_MouseEnter;
			distribute.MouseLeave += DistributeButton_MouseLeave;
			var arrange = MakeButton(Resource.Ausrichtung, null, Arrange_Click);
			arrange.MouseEnter += ArrangeButton_MouseEnter;
			arrange.MouseLeave += ArrangeButton_MouseLeave;
			var swap = MakeButton(Resource.Tauschen, Resource.VertauschtDiePositionenDerBeidenAusgewähltenTänzerOderPaareInDiesemUndAllenFolgendenBildern, Swap_Click);
			swap.MouseEnter += SwapButton_MouseEnter;
			swap.MouseLeave += SwapButton_MouseLeave;

			var tools = new WrapPanel { Margin = new Thickness(4) };
			tools.Add(
				Labelled(Resource.Bearbeitungsmodus, TransformationBox),
				Labelled(Resource.Kurvenmodus, CurveBox),
				Labelled(Resource.WegeAnzeigen, WaysBox),
				Labelled(string.Empty, ResolutionBox),
				Labelled(Resource.Rollenauswahl, RoleBox),
				FlipButton, distribute, arrange, swap);
			Toolbar = new Grid { Background = Brushes.White };
			Toolbar.Children.Add(tools);
			return Toolbar;
		}

		/// <summary>
		/// Scene list on the left, the floor in the middle, texts, movement and positions on the
		/// right.
		/// </summary>
		private UIElement BuildWorkArea()
		{
			var area = new Grid();
			// Three columns: the scene list at a fixed 203, the floor taking all the remaining
			// width, and the side panel at a fixed 260. LeftColumn is kept in a field so its width
			// can be reached later.
			LeftColumn = new ColumnDefinition { Width = new GridLength(203) };
			area.ColumnDefinitions.Add(LeftColumn);
			area.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			area.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(260) });

			// scene list
			NumberDisplay = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(4) };
			// NumberDisplay and TimeDisplay share one grid cell. The number stays at the left and
			// the time is right-aligned, so both fit on one dark line.
			TimeDisplay = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
			var displays = new Grid { Background = (Brush)Application.Current.Resources["DarkBackgroundBrush"] };
			NumberDisplay.Foreground = Brushes.White;
			displays.Children.Add(NumberDisplay);
			displays.Children.Add(TimeDisplay);
			// Extended selection allows ranges with Shift and extra items with Ctrl, so more than
			// one scene can be selected at a time.
			SceneButtons = new ListBox { SelectionMode = SelectionMode.Extended, HorizontalContentAlignment = HorizontalAlignment.Stretch };
			SceneButtons.SelectionChanged += SceneButtons_SelectionChanged;
			var before = MakeButton(Resource.NeuDavor, Resource.ErzeugtEinNeuesBildAlsKopieDesAktuellenFügtEsVorDiesemEinUndÖffnetEs, DuplicateSceneBefore_Click);
			HelpHelper.SetHelpContent(before, HelpHelper.CreateTextBlock(Resource.HEADERNeuDavorHEADERDerButtonBNeuDavorBErstelltEineKopieDesAktuellAusgewähltenBildesLBUndPositioniertEsInDerBildreihenfolgeVorDemAktuellAusgewählten));
			var sceneTools = new WrapPanel();
			sceneTools.Add(
				before,
				MakeButton(Resource.NeuDanach, Resource.ErzeugtEinNeuesBildAlsKopieDesAktuellenFügtEsNachDiesemEinUndÖffnetEs, DuplicateSceneAfter_Click),
				MakeButton("▲", Resource.TauschtDasAktuelleBildMitDemVorherigen, MoveSceneUp_Click),
				MakeButton("▼", Resource.TauschtDasAktuelleBildMitDemFolgenden, MoveSceneDown_Click),
				MakeButton(Resource.BildLöschen, Resource.LöschtDasAktuelleBild, DeleteScenes_Click));
			// Displays on top and scene tools at the bottom, with the list filling the height
			// between them.
			var left = new DockPanel();
			AddDocked(left, Dock.Top, displays);
			AddDocked(left, Dock.Bottom, sceneTools);
			left.Children.Add(SceneButtons);
			// The three Add calls place the left panel, the floor and the side panel in columns 0,
			// 1 and 2 of the single row.
			area.Add(left, 0, 0);

			// floor; FloorView adds its mouse handler to CenterDock, which needs a background to
			// receive clicks beside the floor.
			FloorBox = new Viewbox { Stretch = Stretch.Uniform, Margin = new Thickness(10) };
			// The overlay starts collapsed and is added to the same cell after FloorBox, so it
			// draws over the floor when shown. A click on it calls the same handler as the timer's
			// tick.
			InfoOverlay = new Border
			{
				Visibility = Visibility.Collapsed,
				HorizontalAlignment = HorizontalAlignment.Center,
				VerticalAlignment = VerticalAlignment.Center,
				CornerRadius = new CornerRadius(6),
				Padding = new Thickness(20, 10, 20, 10),
				Child = new TextBlock { Foreground = Brushes.White, FontSize = 20, TextAlignment = TextAlignment.Center }
			};
			InfoOverlay.MouseDown += InfoOverlayTimer_Tick;
			InfoOverlayTimer = new DispatcherTimer();
			InfoOverlayTimer.Tick += InfoOverlayTimer_Tick;
			var floorArea = new Grid();
			floorArea.Children.Add(FloorBox);
			floorArea.Children.Add(InfoOverlay);
			CenterDock = new DockPanel { Background = Brushes.Transparent };
			CenterDock.Children.Add(floorArea);
			area.Add(CenterDock, 0, 1);

			// side panel
			TextBefore = new WatermarkTextBox { Watermark = Resource.VorhergehendeSchritte, Background = BeforeBrush, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, Height = 90, Margin = new Thickness(2) };
			TextAfter = new WatermarkTextBox { Watermark = Resource.NächsteSchritte, Background = AfterBrush, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, Height = 90, Margin = new Thickness(2) };
			TextBefore.MouseEnter += TextBefore_MouseEnter;
			TextAfter.MouseEnter += TextAfter_MouseEnter;
			// ShowSceneTextBoxes is read once here, so changing the setting has no effect on a
			// window that is already built.
			var texts = new StackPanel { Visibility = Settings.Default.ShowSceneTextBoxes ? Visibility.Visible : Visibility.Collapsed };
			texts.Add(TextBefore, TextAfter);
			Movement = new MovementView();
			// Changes in the movement view are passed to UIElement_OnMouseDown, the same method a
			// mouse press would use.
			Movement.MovementChanged += UIElement_OnMouseDown;
			Movement.Border.Height = 200;
			// With LastChildFill false, the last position entry keeps its natural size instead of
			// stretching to fill the scroll area.
			dockpanelTabPositions = new DockPanel { LastChildFill = false };
			var positions = new DockPanel();
			AddDocked(positions, Dock.Top, new Label { Content = Resource.Positionen, Style = (Style)Application.Current.Resources["GreenHeaderLabel"] });
			positions.Children.Add(new ScrollViewer { Content = dockpanelTabPositions, VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Background = Brushes.White });
			positionsSection = positions;
			// Texts, the Bewegung header and the movement view stack at the top, and the positions
			// list fills the remaining height.
			var right = new DockPanel();
			AddDocked(right, Dock.Top, texts);
			AddDocked(right, Dock.Top, new Label { Content = Resource.Bewegung, Style = (Style)Application.Current.Resources["GreenHeaderLabel"] });
			AddDocked(right, Dock.Top, Movement.Border);
			right.Children.Add(positions);
			area.Add(right, 0, 2);
			return area;
		}

		private UIElement BuildAudioBar()
		{
			// The header joins four Runs, so each part of it (time, speed, preparation time and
			// pause time) can be changed on its own.
			AudiocontrolsExpanderHeaderTime = new Run(Resource.KeineMusikdateiGeöffnet);
			AudiocontrolsExpanderHeaderSpeed = new Run();
			AudiocontrolsExpanderHeaderPreparationTime = new Run();
			AudiocontrolsExpanderHeaderPauseTime = new Run();
			var header = new TextBlock { Foreground = Brushes.White };
			header.Inlines.AddRange(new[] { AudiocontrolsExpanderHeaderTime, AudiocontrolsExpanderHeaderSpeed, AudiocontrolsExpanderHeaderPreparationTime, AudiocontrolsExpanderHeaderPauseTime });

			// AudioPlay_Click is also called from the Space shortcut and from EndPassage, with
			// AudioPlayButton as the sender and null arguments.
			AudioPlayButton = new ToggleButton { Content = Resource.Play, MinWidth = 60, Margin = new Thickness(2) };
			AudioPlayButton.Click += AudioPlay_Click;
			ToggleLinkButton = new ToggleButton
			{
				Content = Resource.Koppeln,
				IsChecked = true,
				Margin = new Thickness(2),
				ToolTip = string.Format(Resource.Aktiviert0BilderUndMusikSindGekoppeltAbspielenIstAnimiert0Deaktiviert0BilderUndMusikKönnenUnabhängigVonEinanderAusgewähltWerden0ZeitstempelKönnenFürDieBilderGesetztWerden, Environment.NewLine)
			};
			// Repeat has three states and starts indeterminate. EndPassage takes the
			// pause-and-replay path only when it is true; false and null both stop.
			ToggleRepeatButton = new ToggleButton { Content = Resource.Repeat, IsThreeState = true, IsChecked = null, Margin = new Thickness(2) };
			var setTimestamp = MakeButton(Resource.ZeitpunktDesBildes, string.Format(Resource.SetztDieAktuelleZeitInDerMusikAlsZeitpunktFürDasGewählteBild0UndSpringtAutomatischZumNächstenBild00NurVerfügbarWennKoppelnDeaktiviertIst00HotkeyENTERRETURNEINGABE, Environment.NewLine), SetSceneTimestamp_Click);
			// Scene times are set only while pictures and music are not linked.
			setTimestamp.IsEnabled = false;
			ToggleLinkButton.Checked += (s, a) => setTimestamp.IsEnabled = false;
			ToggleLinkButton.Unchecked += (s, a) => setTimestamp.IsEnabled = true;

			// The time slider counts TimeSpan ticks; its selection range is the A-B loop.
			AudioTimeSlider = new Slider { IsSelectionRangeEnabled = true, TickPlacement = TickPlacement.BottomRight, IsEnabled = false, Margin = new Thickness(4, 0, 4, 0) };
			AudioTimeSlider.ValueChanged += AudioTimeSlider_ValueChanged;
			// The speed runs from half to double speed. Value 1 is set before the handler is
			// attached, so the player's SpeedRatio is not touched until the user moves the slider.
			AudioSpeedSlider = new Slider { Minimum = 0.5, Maximum = 2, Value = 1, Width = 120, SmallChange = 0.01, LargeChange = 0.1 };
			AudioSpeedSlider.ValueChanged += (s, a) =>
			{
				mediaPlayer.SpeedRatio = AudioSpeedSlider.Value;
				UpdateAudioControlsHeader();
			};
			// Both sliders snap to whole seconds from 0 to 60. The "{0:0}" format rounds the
			// value, so 12.0 shows as "12" followed by the Sek text.
			AudioPreparationTimeSlider = new FormattedSlider { Minimum = 0, Maximum = 60, Width = 120, IsSnapToTickEnabled = true, TickFrequency = 1, AutoToolTipPlacement = AutoToolTipPlacement.TopLeft, AutoToolTipFormat = "{0:0} " + Resource.Sek };
			AudioPauseTimeSlider = new FormattedSlider { Minimum = 0, Maximum = 60, Width = 120, IsSnapToTickEnabled = true, TickFrequency = 1, AutoToolTipPlacement = AutoToolTipPlacement.TopLeft, AutoToolTipFormat = "{0:0} " + Resource.Sek };
			AudioPreparationTimeSlider.ValueChanged += (s, a) => UpdateAudioControlsHeader();
			AudioPauseTimeSlider.ValueChanged += (s, a) => UpdateAudioControlsHeader();
			// While playing, AudioTimer_Tick runs every 100 ms on the dispatcher thread.
			AudioTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
			AudioTimer.Tick += AudioTimer_Tick;
			// The pause timer fires once: its first tick stops it, then resumes the player and the
			// progress timer. EndPassage sets its interval each time.
			AudioPauseTimer = new DispatcherTimer();
			AudioPauseTimer.Tick += (s, a) =>
			{
				AudioPauseTimer.Stop();
				mediaPlayer.Play();
				AudioTimer.Start();
			};

			var controls = new WrapPanel { VerticalAlignment = VerticalAlignment.Center };
			controls.Add(
				AudioPlayButton,
				MakeButton("|◀", null, AudioRewind_Click),
				ToggleLinkButton,
				ToggleRepeatButton,
				MakeButton("A", null, (s, a) => SetLoopPoint(true)),
				MakeButton("B", null, (s, a) => SetLoopPoint(false)),
				setTimestamp,
				Labelled(Resource.Vorlaufzeit0.Replace("{0}", string.Empty), AudioPreparationTimeSlider),
				MakeButton("0", Resource.VorlaufzeitAuf0SekundenSetzen, ResetPreparationTime_Click),
				MakeButton("+5", Resource.VorlaufzeitUm5SekundenErhöhen, IncreasePreparationTime_Click),
				Labelled(Resource.Pausezeit0.Replace("{0}", string.Empty), AudioPauseTimeSlider),
				MakeButton("0", Resource.PausezeitAuf0SekundenSetzen, ResetPauseTime_Click),
				MakeButton("+5", Resource.PausezeitUm5SekundenErhöhen, IncreasePauseTime_Click),
				MakeButton("−", Resource.GeschwindigkeitUm1Verringern, AudioSlowerButton_Click),
				AudioSpeedSlider,
				MakeButton("+", Resource.GeschwindigkeitUm1Erhöhen, AudioFasterButton_Click),
				MakeButton("1×", Resource.GeschwindigkeitAufNormalenWertSetzen, AudioNormalButton_Click));
			AudiocontrolsGrid = new Grid { Background = Brushes.White };
			// Two rows: the time slider in row 0 and the control buttons in row 1.
			AudiocontrolsGrid.AddRowDefinitions(2);
			AudiocontrolsGrid.Add(AudioTimeSlider, 0, 0);
			AudiocontrolsGrid.Add(controls, 1, 0);
			// The header shows time, speed, preparation time and pause time even while the
			// expander is collapsed.
			AudiocontrolsExpander = new Expander
			{
				Header = header,
				Content = AudiocontrolsGrid,
				Background = (Brush)Application.Current.Resources["DarkBackgroundBrush"],
				Foreground = Brushes.White
			};
			// The sliders' ValueChanged handlers were attached after their start values were set,
			// so the header is filled once here by hand.
			UpdateAudioControlsHeader();
			return AudiocontrolsExpander;
		}

		/// <summary>
		/// Dragging the time slider moves the music; when pictures and music are linked it also
		/// shows the scene whose time has been reached.
		/// </summary>
		private void AudioTimeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> args)
		{
			// Until the music is analysed the slider has no range for its times.
			if (!mediaPlayer.NaturalDuration.HasTimeSpan)
			{
				return;
			}
			// The slider value is a double count of TimeSpan ticks. Convert.ToInt64 rounds it to
			// the nearest whole tick, so 50,000,000 means 5 seconds.
			var time = TimeSpan.FromTicks(Convert.ToInt64(AudioTimeSlider.Value));
			// The player seeks only while the counter is zero. Code that raises the counter, as
			// the scene selection below does, keeps the slider changes it causes from seeking the
			// music.
			if (AudioRefreshMutex == 0)
			{
				mediaPlayer.Position = time;
			}
			if (ToggleLinkButton.IsChecked == true)
			{
				var button = GetFittingSceneButton(time);
				// No selection is made when no scene fits the time or the fitting scene is already
				// active, so the list is not reselected on every small slider move.
				if (button != null && button != ActiveButton)
				{
					// Showing the scene must not move the music again.
					AudioRefreshMutex++;
					SceneButtons.SelectedItem = button;
					AudioRefreshMutex--;
				}
			}
		}

		/// <summary>
		/// A and B set the start and end of the loop at the current music time.
		/// </summary>
		private bool SetLoopPoint(bool isStart)
		{
			// Any modifier, or a slider disabled because no music is loaded, makes this a no-op
			// that returns false, so Ctrl+A and similar keys are left for others.
			if (Keyboard.Modifiers != ModifierKeys.None || !AudioTimeSlider.IsEnabled)
			{
				return false;
			}
			if (isStart)
				AudioTimeSlider.SelectionStart = Math.Min(AudioTimeSlider.Value, AudioTimeSlider.SelectionEnd);
			else
				AudioTimeSlider.SelectionEnd = Math.Max(AudioTimeSlider.Value, AudioTimeSlider.SelectionStart);
			UpdateSelectedButtons();
			return true;
		}

		/// <summary>
		/// Playback has reached B with Repeat set: zurückspringen stops as the play button does,
		/// wiederholen plays again after the pause time; both go back to A minus the preparation.
		/// </summary>
		private void EndPassage()
		{
			// Only a Repeat of true pauses the music and waits. With the pause slider at 5, the
			// pause timer resumes playback 5 seconds later.
			if (ToggleRepeatButton.IsChecked == true)
			{
				mediaPlayer.Pause();
				AudioTimer.Stop();
				AudioPauseTimer.Interval = TimeSpan.FromSeconds(AudioPauseTimeSlider.Value);
				AudioPauseTimer.Start();
			}
			else
			{
				AudioPlay_Click(AudioPlayButton, null);
			}
			// The rewind runs after either branch, so it moves the position back while the music
			// is paused or stopped.
			AudioRewind_Click(AudioPlayButton, null);
		}

		/// <summary>
		/// Runs a shortcut's action when the modifiers fit, and tells whether it ran.
		/// </summary>
		private static bool When(ModifierKeys modifiers, Action action)
		{
			if (Keyboard.Modifiers != modifiers)
			{
				return false;
			}
			action();
			return true;
		}

		/// <summary>
		/// The shortcuts of keyDict. While a text box has the focus, its keys stay its own; only
		/// Ctrl combinations reach the window. A key counts as handled only when its shortcut acted.
		/// </summary>
		private void KeyDict_KeyDown(object sender, KeyEventArgs args)
		{
			// A key that Window_KeyDown has already handled, or that has no entry in keyDict, is
			// left alone.
			if (args.Handled || !keyDict.TryGetValue(args.Key, out var action))
			{
				return;
			}
			// With the focus in a text box, keys such as Space, Enter, A or the arrow keys go to
			// the text unless exactly Ctrl is held, so Ctrl+Z and Ctrl+Y still undo and redo the
			// choreography.
			if (Keyboard.FocusedElement is TextBoxBase && Keyboard.Modifiers != ModifierKeys.Control)
			{
				return;
			}
			// An action that returns false leaves the key unhandled, so it still reaches the
			// focused control.
			args.Handled = action();
		}

		private void OpenClick(object sender, RoutedEventArgs args)
		{
			// The question is asked only when there have been changes since the last save; any
			// answer other than Yes cancels opening.
			if (UndoStackCountSinceLastSave != 0 && MessageBoxEx.Show(this, Resource.NeueChoreographieÖffnenAlleUngespeichertenÄnderungenGehenVerloren, Resource.ChoreographieÖffnen, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
			{
				return;
			}
			var dialog = new OpenFileDialog { DefaultExt = ".choreo", Filter = Resource.ChoreographienChoreo };
			if (dialog.ShowDialog() == true)
			{
				Open(dialog.FileName);
			}
		}

		private void SaveClick(object sender, RoutedEventArgs args)
		{
			// A choreography that has never been saved has no path, so saving goes through Save
			// As.
			if (string.IsNullOrEmpty(ChoreoPath))
			{
				SaveAsClick(sender, args);
				return;
			}
			SaveTexts();
			// Writing to the known path sets the change counter back to zero, so OpenClick and
			// closing treat the choreography as saved.
			CurrentChoreo.Save(ChoreoPath);
			UndoStackCountSinceLastSave = 0;
			StatusBar.Text = string.Format(Resource.ChoreoGespeichertUnter0, ChoreoPath);
			DisplayInfoOverlay(StatusBar.Text, false, 800);
		}

		/// <summary>
		/// Starts the updater, which installs the downloaded update once the program has ended. It
		/// runs as a copy, since it deletes the file it was started from.
		/// </summary>
		private void ProgramUpdatePanel_Click(object sender, MouseButtonEventArgs args)
		{
			// Anything other than a Yes to the shutdown question leaves the program running.
			if (ConfirmShutdown() != MessageBoxResult.Yes)
			{
				return;
			}
			var folder = Filesystem.GetAssemblyDirectoryPath();
			var copy = Path.Combine(folder, "ChoreoMasterUpdater.run.exe");
			// Overwriting replaces a copy left over from an earlier update run, so File.Copy does
			// not fail because the target already exists.
			File.Copy(Path.Combine(folder, "ChoreoMasterUpdater.exe"), copy, true);
			Process.Start(copy);
			// Already confirmed, so closing asks no more.
			UndoStackCountSinceLastSave = 0;
			Close();
		}
	}
}
