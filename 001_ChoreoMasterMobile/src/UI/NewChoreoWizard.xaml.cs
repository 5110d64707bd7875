/*
 * Builds a borderless, draggable modal dialog in code that edits a new choreography across three
 * tabs: floor and dancer-count settings, a music file, and descriptive text. Most controls write
 * into the passed Choreography as the user edits them, through bindings or spin handlers, so
 * pressing cancel does not roll those edits back. The only change held until OK is the dancer
 * count: it lives in the numberOfDancers field, which the spinner in MainConfig sets and the OK
 * handler reads. On OK, a count other than the default rebuilds the dancer list and every scene's
 * positions before the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using Xceed.Wpf.Toolkit;
using IO = System.IO;
using Resource = ResourceLibrary.Resources;

namespace ChoreoMasterMobile.UI
{
    internal class NewChoreoWizard : Window
    {
        /// <summary>
        /// Loaded from a relative pack path and used as the window's own Resources, so the style
        /// and brush lookups below fail if the dictionary file is missing.
        /// </summary>
        private ResourceDictionary myResourceDictionary;
        /// <summary>
        /// Holds the dancers-per-role count chosen in the floor tab; the OK handler treats the
        /// starting value 8 as "keep the existing dancers".
        /// </summary>
        private int numberOfDancers = 8;

        public NewChoreoWizard(Choreography choreo, MainWindow mainWindow)
        {
            myResourceDictionary = new System.Windows.ResourceDictionary();
            myResourceDictionary.Source = new Uri("UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative);
            this.Resources = myResourceDictionary;

            // the window should'nt have any window border
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;

            // use a grid so there can be some resize handlers
            var settingsGrid = new Grid();
            // settingsGrid is the window content so the resize handlers sit around the inner
            // windowGrid, which holds the actual layout.
            ResizeHelper.AddResizeHandler(settingsGrid, this);
            this.BorderBrush = (Brush)myResourceDictionary["DarkGrayPastel"];
            this.BorderThickness = new Thickness(2);

            this.Title = Resource.Eigenschaften;
            this.Height = 540;
            this.Width = 600;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Owner must be set for CenterOwner to centre the dialog over the main window.
            this.Owner = mainWindow;

            var windowGrid = new Grid() { Style = (Style)myResourceDictionary["windowGrid"] };
            windowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            settingsGrid.Children.Add(windowGrid);
            // append grid
            this.Content = settingsGrid;

            var tabcontrol = new TabControl { TabStripPlacement = Dock.Top, Margin = new Thickness(0) };
            // Pressing on the tab strip drags the whole window. DragMove throws unless the left
            // button is down, hence the check.
            tabcontrol.MouseDown += (sender, args) =>
            {
                if (args.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            };
            // Each tab's content is built once here. MainConfig must run before OK is clicked,
            // because its spinner is what changes numberOfDancers.
            tabcontrol.Items.Add(new TabItem() { Header = Resource.Fläche, Content = MainConfig(choreo) });
            tabcontrol.Items.Add(new TabItem() { Header = Resource.Musik, Content = ViewMusic(choreo) });
            tabcontrol.Items.Add(new TabItem() { Header = Resource.Beschreibung, Content = ViewDescription(choreo) });
            tabcontrol.SetValue(Grid.RowProperty, 0);
            windowGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            windowGrid.Children.Add(tabcontrol);

            // cancel and ok Button
            var panelCancelOKButton = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 5, 20, 5)
            };

            var buttonOK = new Button()
            {
                Content = Resource.Erstellen,
                Style = (Style)myResourceDictionary["okButton"],
                Margin = new Thickness(0, 2, 2, 2),
            };
            buttonOK.Click += (sender, args) =>
            {
                // At the default count the choreography's existing dancers and positions are left
                // as they are.
                if (numberOfDancers != 8)
                {
                    // Makes one dancer per role for each index 1..numberOfDancers, ordered by
                    // index and then by role. With roles "Lead" and "Follow" and a count of 2 this
                    // gives Lead 1, Follow 1, Lead 2, Follow 2, with shortcuts L1, F1, L2, F2. The
                    // total is count times the number of roles, and a count of 0 gives an empty
                    // list. Substring(0, 1) needs every role name to have at least one character.
                    var dancers = Enumerable.Range(1, numberOfDancers)
                                      .SelectMany(i =>
                                          choreo.Roles.Select(r =>
                                              new
                                              {
                                                  dancer = new Dancer() { Name = $"{r.Name} {i}", Shortcut = $"{r.Name.Substring(0, 1)}{i}", Role = r },
                                                  index = i
                                              })
                                      ).ToList();

                    // The index is carried alongside each dancer only so the positions below can
                    // be laid out by it.
                    choreo.Dancers = dancers.Select(p => p.dancer).ToList();
                    foreach (var s in choreo.Scenes)
                    {
                        // Every scene gets a fresh position list that refers to the same Dancer
                        // objects. All dancers start on X = 0, in a column centred on 0: with a
                        // count of 4, index 1 gives 1 - 2 - 0.5 = -1.5 and index 4 gives 1.5.
                        // Dancers of different roles with the same index get the same Y. Using 2f
                        // keeps the halving fractional for odd counts, so a count of 3 gives -1,
                        // 0, 1.
                        s.Positions = dancers.Select(p => new Position()
                        {
                            Dancer = p.dancer,
                            X = 0,
                            Y = (double)p.index - numberOfDancers / 2f - .5
                        }).ToList();
                        // Called after the Positions list has been replaced, once per scene.
                        s.InvalidateDancers();
                    }
                }

                // Setting DialogResult closes a window opened with ShowDialog and returns true to
                // the caller.
                DialogResult = true;
            };
            panelCancelOKButton.Children.Add(buttonOK);

            var buttonCancel = new Button()
            {
                Content = Resource.Abbrechen,
                Style = (Style)myResourceDictionary["cancelButton"],
                Margin = new Thickness(0, 2, 2, 2),
            };
            buttonCancel.Click += (sender, args) =>
            {
                // Only closes the dialog with false. Values already written through bindings and
                // spinners remain in the choreography.
                DialogResult = false;
            };
            panelCancelOKButton.Children.Add(buttonCancel);
            panelCancelOKButton.SetValue(Grid.RowProperty, 1);
            // The button row sizes to its content, and the tab control above takes all the
            // remaining height.
            windowGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            windowGrid.Children.Add(panelCancelOKButton);
        }

        /// <summary>
        /// Builds the floor tab as a two-column form with labels in an auto-width column and
        /// editors in a star column. Every editor writes straight into choreo.Settings or
        /// choreo.Floor, except the dancer-count spinner, which only updates numberOfDancers.
        /// </summary>
        public UIElement MainConfig(Choreography choreo)
        {
            var grid = new Grid();
            grid.AddRowDefinitions(7);
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            var facingLabel = new System.Windows.Controls.Label() { Content = Resource.AusrichtungDerFlächenfront };
            var facingCombobox = new ComboBox();
            foreach (FrontPosition frontPosition in Enum.GetValues(typeof(FrontPosition)))
            {
                facingCombobox.Items.Add(new MyComboboxItem(frontPosition, Enumerations.ToDescription(frontPosition)));
            }
            facingCombobox.SelectedValuePath = "Value";
            // The items' Value property holds the enum value, so SelectedValue can match the
            // FrontPosition setting directly. The binding on the next line then keeps the
            // selection and the setting in step, since SelectedValue binds two-way by default.
            facingCombobox.SelectedValue = choreo.Settings.FrontPosition;
            facingCombobox.SetBinding(ComboBox.SelectedValueProperty, new Binding("FrontPosition") { Source = choreo.Settings });
            grid.AddInRow(0, 0, facingLabel, facingCombobox);

            var floor = choreo.Floor;

            // Each entry is a label, a getter and a setter for one floor extent, and the grid row
            // it goes in. Capturing floor in the lambdas lets one spin handler serve all four
            // sides.
            foreach (var size in new List<Tuple<string, Func<int>, Action<int>, int>>()
                {
                    { Resource.MeterNachVorne, () => floor.SizeFront, v => floor.SizeFront = v, 1 },
                    { Resource.MeterNachHinten, () => floor.SizeBack, v => floor.SizeBack = v, 2 },
                    { Resource.MeterNachLinks, () => floor.SizeLeft, v => floor.SizeLeft = v, 3 },
                    { Resource.MeterNachRechts, () => floor.SizeRight, v => floor.SizeRight = v, 4 }
                })
            {
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                var labelFloor = new System.Windows.Controls.Label() { Content = size.Item1 };
                Grid.SetColumn(labelFloor, 0);
                Grid.SetRow(labelFloor, size.Item4);
                grid.Children.Add(labelFloor);

                // The spinner's Content holds the current int value and starts with the floor's
                // current size.
                var spinnerFloor = new ButtonSpinner()
                {
                    HorizontalAlignment = HorizontalAlignment.Left,
                    MinWidth = 100,
                    Content = size.Item2(),
                    IsEnabled = true,
                };
                // Each spin moves the value by one within 0 to 100 and writes it to the floor at
                // once, so the floor changes before OK is pressed. At 100, Increase stays at 100.
                // The (int) cast relies on Content never being set to anything other than an int.
                spinnerFloor.Spin += delegate (object sender, SpinEventArgs args)
                {
                    var value = (int)spinnerFloor.Content;
                    if (args.Direction == SpinDirection.Increase)
                    {
                        value++;
                        if (value > 100) value = 100;
                    }
                    else
                    {
                        value--;
                        if (value < 0) value = 0;
                    }
                    spinnerFloor.Content = value;
                    size.Item3(value);
                };
                Grid.SetColumn(spinnerFloor, 1);
                Grid.SetRow(spinnerFloor, size.Item4);
                grid.Children.Add(spinnerFloor);
            }

            //Color of floor
            var labelFloorColor = new System.Windows.Controls.Label() { Content = Resource.FarbeDerFläche };
            var colorFloorPicker = new Xceed.Wpf.Toolkit.ColorCanvas() { UsingAlphaChannel = false };
            // The colour picker is bound to Settings.FloorColor, with the alpha channel turned
            // off.
            colorFloorPicker.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("FloorColor") { Source = choreo.Settings });
            grid.AddInRow(5, 0, labelFloorColor, colorFloorPicker);

            var labelDancerCount = new System.Windows.Controls.Label() { Content = Resource.DancerCount };
            // Starts from the field's current value, so it shows 8 the first time the dialog
            // opens.
            var dancerCount = new ButtonSpinner()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                MinWidth = 100,
                Content = numberOfDancers,
                IsEnabled = true,
            };
            grid.AddInRow(6, 0, labelDancerCount, dancerCount);
            // The upper limit is the floor's Height rather than a fixed number, and the lower
            // limit is 0. Only numberOfDancers changes here; the dancers are rebuilt in the OK
            // handler.
            dancerCount.Spin += delegate (object sender, SpinEventArgs args)
            {
                var value = (int)dancerCount.Content;
                if (args.Direction == SpinDirection.Increase)
                {
                    value++;
                    if (value > floor.Height) value = floor.Height;
                }
                else
                {
                    value--;
                    if (value < 0) value = 0;
                }
                dancerCount.Content = value;
                numberOfDancers = value;
            };

            // Gives every control a bottom gap of 8. Labels also get a right gap of 20 to separate
            // them from their editors. The exact type comparison means subclasses of Label keep
            // their own right margin.
            foreach (FrameworkElement c in grid.Children)
                c.Margin = new Thickness
                {
                    Left = c.Margin.Left,
                    Top = c.Margin.Top,
                    Right = c.GetType() == typeof(System.Windows.Controls.Label) ? 20 : c.Margin.Right,
                    Bottom = 8
                };

            return new ScrollViewer() { Content = grid };
        }

        /// <summary>
        /// Builds the music tab: a button that picks a file and stores its absolute path in
        /// Settings.MusicPathAbsolute, then shows the path, the file's last-write time and its
        /// playing length in three labels.
        /// </summary>
        public UIElement ViewMusic(Choreography choreo)
        {
            var grid = new Grid();
            grid.AddRowDefinitions(4);
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });

            var labelMusicFilename = new Label() { Content = Resource.BitteMusikdateiAuswählen };

            var labelMusicFileLength = new Label() { Content = String.Empty };

            var labelMusicFileDate = new Label() { Content = String.Empty };

            var button = new Button()
            {
                Content = Resource.MusikdateiAuswählen,
                ToolTip = Resource.MusikdateiAuswählenKannAuchSpäterGemachtOderGeändertWerden,
                Style = (Style)Application.Current.Resources["deleteSceneButton"],
                Width = 200

            };
            button.Style = (Style)Application.Current.Resources["deleteSceneButton"];
            button.Click += delegate (object sender, RoutedEventArgs args)
            {
                var dlg = new Microsoft.Win32.OpenFileDialog
                {
                    Filter = Resource.Mp3DateienMp3AlleDateien
                };

                // Show open file dialog box
                var result = dlg.ShowDialog();

                // Process open file dialog box results
                if (result == true)
                {
                    // The path is stored before any checks, so a file that later proves unreadable
                    // is still kept as the music path.
                    choreo.Settings.MusicPathAbsolute = dlg.FileName;
                    labelMusicFilename.Content = choreo.Settings.MusicPathAbsolute;
                    if (!String.IsNullOrWhiteSpace(choreo.Settings.MusicPathAbsolute))
                    {
                        var uri = new Uri(choreo.Settings.MusicPathAbsolute);
                        // The date and length are only shown for a local file that exists.
                        // Otherwise the two labels keep their previous text.
                        if (uri.IsFile && IO.File.Exists(choreo.Settings.MusicPathAbsolute))
                        {
                            labelMusicFileDate.Content = String.Format(Resource.Datum0, new IO.FileInfo(choreo.Settings.MusicPathAbsolute).LastWriteTime.ToString("yyyy-MM-dd HH:mm"));

                            try
                            {
                                labelMusicFileLength.Content = Resource.TitellängeWirdAnalysiert;
                                var mediaPlayer = new System.Windows.Media.MediaPlayer();
                                // MediaPlayer opens the file asynchronously. The length is only
                                // known once MediaOpened or MediaFailed fires, which is why the
                                // label first shows an "analysing" text.
                                mediaPlayer.Open(uri);

                                mediaPlayer.MediaOpened += (a, b) =>
                                {
                                    // The length is shown as minutes, seconds and hundredths, for
                                    // example 03:25.40, and the player is closed because it is
                                    // only used to read this value.
                                    labelMusicFileLength.Content = String.Format(Resource.Titellänge0, mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss\.ff"));
                                    mediaPlayer.Close();
                                };
                                mediaPlayer.MediaFailed += (a, b) =>
                                {
                                    labelMusicFileLength.Content = Resource.TitellängeKannNichtAusgelesenWerden;
                                    mediaPlayer.Close();
                                };
                            }
                            catch
                            {
                                labelMusicFileLength.Content = Resource.TitellängeKannNichtAusgelesenWerden;
                            }
                        }
                    }
                }
            };
            grid.AddInRow(0, 0, button);
            grid.AddInRow(1, 0, labelMusicFilename);
            grid.AddInRow(2, 0, labelMusicFileLength);
            grid.AddInRow(3, 0, labelMusicFileDate);


            // Unlike the other tabs, this loop checks each child's type before casting, because
            // UIElementCollection yields UIElement.
            foreach (var c in grid.Children)
            {
                var fe = c as FrameworkElement;
                if (fe != null)
                    fe.Margin = new Thickness
                    {
                        Left = fe.Margin.Left,
                        Top = fe.Margin.Top,
                        Right = c.GetType() == typeof(Label) ? 20 : fe.Margin.Right,
                        Bottom = 8
                    };
            }
            return new ScrollViewer() { Content = grid };
        }

        /// <summary>
        /// Builds the description tab, binding one text box each to the choreography's Name,
        /// Subtitle, Author, Date and Variation, plus a multi-line Description box.
        /// </summary>
        public UIElement ViewDescription(Choreography choreo)
        {
            var grid = new Grid();
            grid.AddRowDefinitions(5);
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            // General Description
            var name = new Label() { Content = Resource.Name };
            // MaxLength limits what the user can type to 21 characters; a longer value already on
            // the choreography is still shown through the binding.
            var textboxName = new TextBox() { MaxLines = 1, MaxLength = 21 };
            grid.AddInRow(0, 0, name, textboxName);
            // TextBox.Text binds two-way and updates its source on lost focus, so each edit
            // reaches the choreography when the user leaves the box.
            textboxName.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = choreo });

            var subtitle = new Label() { Content = Resource.Untertitel };
            var textboxSubtitle = new TextBox() { MaxLines = 1, MaxLength = 28 };
            grid.AddInRow(1, 0, subtitle, textboxSubtitle);
            textboxSubtitle.SetBinding(TextBox.TextProperty, new Binding("Subtitle") { Source = choreo });

            var author = new Label() { Content = Resource.Autor };
            var author_textbox = new TextBox() { MaxLines = 1, MaxLength = 40 };
            grid.AddInRow(2, 0, author, author_textbox);
            author_textbox.SetBinding(TextBox.TextProperty, new Binding("Author") { Source = choreo });

            var date = new Label() { Content = Resource.Datum };
            var datetextbox = new TextBox() { MaxLines = 1, MaxLength = 40 };
            grid.AddInRow(3, 0, date, datetextbox);
            datetextbox.SetBinding(TextBox.TextProperty, new Binding("Date") { Source = choreo });

            var variation = new Label() { Content = Resource.Variante };
            var variationtextbox = new TextBox() { MaxLines = 1, MaxLength = 40 };
            grid.AddInRow(4, 0, variation, variationtextbox);
            variationtextbox.SetBinding(TextBox.TextProperty, new Binding("Variation") { Source = choreo });

            var description = new Label() { Content = Resource.Beschreibung };
            var textboxDescription = new TextBox()
            {
                VerticalAlignment = VerticalAlignment.Stretch,
                TextWrapping = TextWrapping.Wrap,
                AcceptsReturn = true
            };
            // This extra star-height row (index 5, after the five auto rows) lets the description
            // box fill the remaining height of the tab.
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            grid.AddInRow(5, 0, description, textboxDescription);
            textboxDescription.SetBinding(TextBox.TextProperty, new Binding("Description") { Source = choreo });

            // The same margin pass as the other tabs: bottom 8 for all, and right 20 for labels.
            foreach (FrameworkElement c in grid.Children)
                c.Margin = new Thickness
                {
                    Left = c.Margin.Left,
                    Top = c.Margin.Top,
                    Right = c.GetType() == typeof(Label) ? 20 : c.Margin.Right,
                    Bottom = 8
                };

            return new ScrollViewer() { Content = grid };

        }
    }
}
