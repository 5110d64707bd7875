/*
 * Builds a borderless, draggable settings dialog whose controls bind straight to Settings.Default,
 * so every change lands in the in-memory settings at once. OK makes the changes permanent with
 * Save, and Cancel drops them with Reload. The constructor loads the style dictionary, wraps the
 * layout in a grid handed to ResizeHelper, and fills a single tab with the panel that
 * InterfaceConfig builds. That panel lays out label and control pairs for language, scene text
 * display and automatic updates, and wraps them in a ScrollViewer.
 */
using ChoreoMasterSettings;
using Settings = ChoreoMasterSettings.Settings;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using System.Windows.Media;
using System.Reflection;
using System.Resources;

namespace ChoreoMasterMobile.UI
{
    public class ProgramSettingsWindow : Window
    {
        /// <summary>
        /// Loaded once in the constructor; it serves as the window's Resources and as the source
        /// for the brush and style lookups by key.
        /// </summary>
        ResourceDictionary myResourceDictionary;
        
        public ProgramSettingsWindow(Choreography choreo, MainWindow mainWindow)
        {
            myResourceDictionary = new ResourceDictionary();
            // The lookups below expect the keys DarkGrayPastel, windowGrid, okButton and
            // cancelButton to exist in this dictionary.
            myResourceDictionary.Source = new Uri("UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative);
            this.Resources = myResourceDictionary;

            // Without system chrome or native resizing, the window relies on ResizeHelper on the
            // outer grid for resizing and on the tab control's MouseDown handler for moving.
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            // The outer grid becomes the window content and carries the resize handling; the inner
            // grid holds the tabs and buttons.
            Grid ResizeGrid = new Grid();
            ResizeHelper.AddResizeHandler(ResizeGrid, this);
            BorderBrush = (Brush)myResourceDictionary["DarkGrayPastel"];
            BorderThickness = new Thickness(2);

            Title = ResourceLibrary.Resources.Einstellungen;
            Height = 540;
            Width = 600;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = mainWindow;

            Grid grid = new Grid();
            grid.Style = (Style)myResourceDictionary["windowGrid"];
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ResizeGrid.Children.Add(grid);
            Content = ResizeGrid;

            TabControl tabControl = new TabControl() { TabStripPlacement = Dock.Top, Margin = new Thickness(0) };
            // DragMove throws unless the left button is down, so other buttons, such as a
            // right-click on the tabs, are ignored here.
            tabControl.MouseDown += (sender, args) => 
            {
                if (args.LeftButton == MouseButtonState.Pressed)
                    DragMove();
            };

            tabControl.Items.Add(new TabItem() { Header = ResourceLibrary.Resources.Oberfläche, Content = InterfaceConfig(choreo)});

            tabControl.SetValue(Grid.RowProperty, 0);
            // Row 0 takes all remaining height for the tabs; row 1 is sized automatically to the
            // button strip.
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.Children.Add(tabControl);

            StackPanel middleButtons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(0,5,20,5) };
            
            Button okButton = new Button() { Content = ResourceLibrary.Resources.Okay, Style = (Style)myResourceDictionary["okButton"], Margin = new Thickness(0, 2, 2, 2) };
            okButton.Click += (sender, args) => 
            {
                // Settings are saved before DialogResult is set, because setting DialogResult
                // closes a dialog opened with ShowDialog.
                Settings.Default.Save();
                DialogResult = true;
                
            };
            middleButtons.Children.Add(okButton);

            Button cancelButton = new Button() { Content = ResourceLibrary.Resources.Abbrechen, Style = (Style)myResourceDictionary["cancelButton"], Margin = new Thickness(0, 2, 2, 2) };
            // The bound controls have already changed Settings.Default in memory, so cancel reads
            // the saved values back.
            cancelButton.Click += (sender, args) => { Settings.Default.Reload(); DialogResult = false; };
            middleButtons.Children.Add(cancelButton);

            middleButtons.SetValue(Grid.RowProperty, 1);
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            grid.Children.Add(middleButtons);
        }

        public UIElement InterfaceConfig(Choreography choreo)
        {
            Grid grid = new Grid();
            // One row per setting: language, scene texts and automatic updates, in rows 0 to 2.
            grid.AddRowDefinitions(3);
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            Label languageLabel = new Label()
            {
                Content = ResourceLibrary.Resources.Sprache,
                Height = 40,
                VerticalContentAlignment = VerticalAlignment.Center
            };

            ComboBox languageSelector = new ComboBox()
            {
                SelectedValuePath = "Tag",
                Height = 40
            };
        
            // The name follows the WPF pattern for an assembly's compiled resource container, e.g.
            // "ChoreoMasterMobile.g.resources".
            var resourceName = Assembly.GetEntryAssembly().GetName().Name + ".g.resources";
            using (var stream = Assembly.GetEntryAssembly().GetManifestResourceStream(resourceName))
            using (var reader = new ResourceReader(stream))
            {
                //Add a <ComboBoxItem> for each language with corresponding Tag and flag
                var addLanguage = new Action<string, string, string>((icon, text, languageShortcut) =>
                {
                    // The file name is prefixed with the folder, so "flag_germany.png" becomes
                    // "icons_flags/flag_germany.png" before it goes to ResourceHelper.
                    icon = "icons_flags/" + icon;

                    Grid languageGrid = new Grid()
                    {
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        Background = Brushes.Transparent
                    };
                    languageGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                    // The auto-width first column holds the flag, and the star column gives the
                    // language name the rest of the width.
                    languageGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
                    languageGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

                    Image flag = new Image()
                    {
                        Source = ResourceHelper.LoadBitmapFromResource(icon),
                        Margin = new Thickness(0, 0, 10, 0),
                        VerticalAlignment = VerticalAlignment.Center
                    };

                    Label flagLabel = new Label()
                    {
                        Content = text,
                        VerticalAlignment = VerticalAlignment.Center
                    };

                    languageGrid.AddInRow(0, 0, flag, flagLabel);

                    // The Tag carries the culture code; with SelectedValuePath set to "Tag",
                    // SelectedValue becomes that code, which is what the Language binding reads
                    // and writes.
                    languageSelector.Items.Add(new ComboBoxItem() { Content = languageGrid, Height = 40, Tag = languageShortcut });
                });

                //add all languages
                addLanguage("flag_germany.png", "Deutsch", "de-DE");
                addLanguage("flag_great_britain.png", "English", "en");
            }

            grid.AddInRow(0, 0, languageLabel, languageSelector);

            // SelectedValue binds two-way by default, so picking an item writes the code into
            // Settings.Default.Language.
            languageSelector.SetBinding(Selector.SelectedValueProperty, new Binding("Language") { Source = Settings.Default });

            // A stored value with no matching tag, such as "fr-FR" or null, falls back to "en";
            // because of the two-way binding, that assignment also writes "en" into the setting.
            if (languageSelector.Items.Cast<ComboBoxItem>().Any(i => i.Tag.ToString() == Settings.Default.Language))
            {
                languageSelector.SelectedValue = Settings.Default.Language;
            } else
            {
                languageSelector.SelectedValue = "en";
            }

            Label sceneDescriptionLabel = new Label()
            {
                Content = ResourceLibrary.Resources.TexteZuDenBildern,
                Height = 40,
                VerticalContentAlignment = VerticalAlignment.Center
            };

            ComboBox sceneDescriptionSelector = new ComboBox()
            {
                SelectedValuePath = "Tag",
                Height = 40
            };

            // The tags are booleans, so SelectedValue is true or false and maps directly onto
            // ShowSceneTextBoxes.
            sceneDescriptionSelector.Items.Add(new ComboBoxItem() { Content = ResourceLibrary.Resources.AufDerRechtenSeiteAnzeigen, Height = 40, Tag = true });
            sceneDescriptionSelector.Items.Add(new ComboBoxItem() { Content = ResourceLibrary.Resources.NichtAnzeigen, Height = 40, Tag = false });

            grid.AddInRow(1, 0, sceneDescriptionLabel, sceneDescriptionSelector);

            sceneDescriptionSelector.SetBinding(Selector.SelectedValueProperty, new Binding("ShowSceneTextBoxes") { Source = Settings.Default });

            Label automaticUpdatesLabel = new Label()
            {
                Content = ResourceLibrary.Resources.AutomaticUpdates,
            };

            // With IsThreeState false, clicking only toggles between checked and unchecked,
            // matching the bound AutomaticUpdates value.
            CheckBox automaticUpdatesCheckBox = new CheckBox()
            {
                IsThreeState = false
            };

            automaticUpdatesCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("AutomaticUpdates") { Source = Settings.Default });

            grid.AddInRow(2, 0, automaticUpdatesLabel, automaticUpdatesCheckBox);

            // Left and top margins are kept; every child gets 8 units of bottom spacing. Only
            // exact Label instances get a right margin of 20, which separates the label column
            // from the controls.
            foreach (FrameworkElement child in grid.Children)
            {
                child.Margin = new Thickness()
                {
                    Left = child.Margin.Left,
                    Top = child.Margin.Top,
                    Right = (child.GetType() == typeof(Label)) ? 20 : child.Margin.Right,
                    Bottom = 8
                };
            }

            // The scroll viewer lets the rows scroll when the window is resized smaller than the
            // grid.
            return new ScrollViewer() { Content = grid };
        }
    }
}
