/*
 * Builds a borderless modal dialog with four tabs that edit a Choreography in place: dancers and
 * roles, floor size, display settings, and descriptive text. Each tab is built by its own method
 * and returned inside a ScrollViewer. The constructor calls all four once and places the tab
 * control above an Okay/Cancel row. Edits reach the model at once, through bindings and through
 * spinner handlers and setter delegates, while the buttons only set DialogResult; nothing here
 * copies or restores earlier values. The dancer tab shares one set of editor controls between
 * roles and dancers and rebinds them on each selection; it adds or removes dancers together with
 * their per-scene positions through CreateNewDancer and RemoveDancer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using ResourceLibrary;
using Xceed.Wpf.Toolkit;

namespace ChoreoMasterMobile.UI
{
    /// <summary>
    /// Dialog window for choreography configuration.
    /// </summary>
    public class ConfigurationWindow : Window
    {
        /// <summary>
        /// The resource dictionary for this window.
        /// </summary>
        private ResourceDictionary myResourceDictionary;

        /// <summary>
        /// Builds the whole dialog at once. The resource dictionary is loaded and assigned first
        /// because every style and brush below is looked up from it by key. All four tab bodies are
        /// created here, so the icon resources are read when the window is constructed, not when
        /// the dancer tab is first opened.
        /// </summary>
        public ConfigurationWindow(Choreography choreo, MainWindow mainWindow)
        {
            myResourceDictionary = new ResourceDictionary();
            myResourceDictionary.Source = new Uri("UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative);
            this.Resources = myResourceDictionary;
            // With no window chrome there is no title bar to drag and no frame to resize, which is
            // why the outer grid is passed to ResizeHelper and the tab control moves the window
            // itself.
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;

            Grid outerGrid = new Grid();
            ResizeHelper.AddResizeHandler(outerGrid, this);
            // A 2-pixel border in the dictionary's DarkGrayPastel brush takes the place of the
            // removed window frame.
            this.BorderBrush = (Brush)myResourceDictionary["DarkGrayPastel"];
            this.BorderThickness = new Thickness(2);

            // Window settings
            Title = ResourceLibrary.Resources.Eigenschaften;
            Height = 540;
            Width = 600;

            // CenterOwner centers the window on Owner, which is set to the main window on the next
            // line.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = mainWindow;

            // Main grid of window.
            Grid grid = new Grid() { Style = (Style)myResourceDictionary["windowGrid"] };
            // A single star column, so the tab control and the button panel both span the full
            // width.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            outerGrid.Children.Add(grid);
            Content = outerGrid;

            TabControl tabControl = new TabControl() { TabStripPlacement = Dock.Top, Margin = new Thickness(0) };
            // WPF throws InvalidOperationException from DragMove unless the left button is down,
            // so the handler checks the button state first. Pressing on empty parts of the tab
            // strip then moves the borderless window.
            tabControl.MouseDown += (sender, args) => { if (args.LeftButton == MouseButtonState.Pressed) { DragMove(); } };
            tabControl.Items.Add(new TabItem { Header = ResourceLibrary.Resources.Tänzer, Content = DancerConfig(choreo) });
            tabControl.Items.Add(new TabItem { Header = ResourceLibrary.Resources.Fläche, Content = FloorConfig(choreo)});
            tabControl.Items.Add(new TabItem { Header = ResourceLibrary.Resources.Darstellung, Content = ViewConfig(choreo)});
            tabControl.Items.Add(new TabItem { Header = ResourceLibrary.Resources.Beschreibung, Content = ViewDescription(choreo)});
            // Row 0 gets star height and takes all the space not used by the auto-height button
            // row added later as row 1.
            tabControl.SetValue(Grid.RowProperty, 0);
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.Children.Add(tabControl);
            
            // Right and bottom alignment keeps the two buttons in the lower right corner, under
            // the tabs.
            StackPanel buttonPanel = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment=VerticalAlignment.Bottom, Margin = new Thickness(0, 5, 20, 5) };
            // Ok button.
            Button okButton = new Button { Content = ResourceLibrary.Resources.Okay, Style = (Style)myResourceDictionary["okButton"], Margin = new Thickness(0, 2, 2, 2) };
            // Setting DialogResult closes a window opened with ShowDialog and becomes its return
            // value. It throws when the window was opened with Show. By this point all edits are
            // already in the choreography.
            okButton.Click += (sender, args) =>
            {
                DialogResult = true;
            };
            buttonPanel.Children.Add(okButton);
            // Cancel button.
            Button cancelButton = new Button { Content = ResourceLibrary.Resources.Abbrechen, Style = (Style)myResourceDictionary["cancelButton"], Margin = new Thickness(0, 2, 2, 2) };
            // Cancel only reports false. Values changed in the tabs stay in the choreography, and
            // dancers added or removed stay that way.
            cancelButton.Click += (sender, args) =>
            {
                DialogResult = false;
            };
            buttonPanel.Children.Add(cancelButton);

            buttonPanel.SetValue(Grid.RowProperty, 1);
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            grid.Children.Add(buttonPanel);
        }

        /// <summary>
        /// Builds the floor tab. Each of four rows pairs a label with a spinner for one side of the
        /// floor. Reads and writes go through getter and setter delegates, so one loop handles all
        /// four Floor properties.
        /// </summary>
        public UIElement FloorConfig(Choreography choreo)
        {
            Grid floorGrid = new Grid();
            floorGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            floorGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            Floor floor = choreo.Floor;
            // Each tuple holds the label text, a getter, a setter and the grid row index. The row
            // index is passed straight to Grid.SetRow, and one auto-height row is added per tuple,
            // so the indices must run 0 to 3 in list order.
            var floorSizes = new List<Tuple<string, Func<int>, Action<int>, int>>() {
                    new Tuple<string, Func<int>, Action<int>, int>(ResourceLibrary.Resources.MeterNachVorne, () => floor.SizeFront, v => floor.SizeFront = v, 0),
                    new Tuple<string, Func<int>, Action<int>, int>(ResourceLibrary.Resources.MeterNachHinten, () => floor.SizeBack, v => floor.SizeBack = v, 1),
                    new Tuple<string, Func<int>, Action<int>, int>(ResourceLibrary.Resources.MeterNachLinks, () => floor.SizeLeft, v => floor.SizeLeft = v, 2),
                    new Tuple<string, Func<int>, Action<int>, int>(ResourceLibrary.Resources.MeterNachRechts, () => floor.SizeRight, v => floor.SizeRight = v, 3) };
            foreach (var size in floorSizes) {
                floorGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                Label floorLabel = new Label() { Content = size.Item1 };
                Grid.SetColumn(floorLabel, 0);
                Grid.SetRow(floorLabel, size.Item4);
                floorGrid.Children.Add(floorLabel);
                // The spinner's Content doubles as its value store and holds the getter's int
                // boxed. The Spin handler unboxes it as int, so any other type placed there would
                // make the cast throw.
                var floorSize = new ButtonSpinner { HorizontalAlignment = HorizontalAlignment.Left, MinWidth=100, Content=size.Item2(), IsEnabled = true };
                // Each step moves one metre, clamped to 0..100: at 100 an increase stays 100, and
                // at 0 a decrease stays 0. The clamped value is shown in the spinner and then
                // written straight into the Floor through the tuple's setter.
                floorSize.Spin += (sender, args) => {
                    int value = (int)floorSize.Content;
                    if (args.Direction == SpinDirection.Increase)
                    {
                        value++;
                        if (value > 100)
                        {
                            value = 100;
                        }
                    }
                    else
                    {
                        value--;
                        if (value < 0)
                        {
                            value = 0;
                        }
                    }
                    floorSize.Content = value;
                    size.Item3(value);
                    return;
                };
                Grid.SetColumn(floorSize, 1);
                Grid.SetRow(floorSize, size.Item4);
                floorGrid.Children.Add(floorSize);

            }
            // Runs after all rows exist, so it reaches every label and spinner. Labels get a right
            // margin of 20 to separate them from their spinners. Every child gets a bottom margin
            // of 8 and keeps its left and top margins.
            foreach (FrameworkElement child in floorGrid.Children)
            {
                child.Margin = new Thickness() { Left = child.Margin.Left, Top = child.Margin.Top, Right = child.GetType() == typeof(Label) ? 20 : child.Margin.Right, Bottom = 8 };
            }
            // Every tab body is wrapped in a ScrollViewer, so content stays reachable within the
            // fixed 540 by 600 window.
            return new ScrollViewer() { Content = floorGrid };
        }

        /// <summary>
        /// An extended <see cref="CheckBox"/> that is used for setting role or dancer colors.
        /// Some elements need to update their content (for example <see cref="ChoreoMaster.DancerActor"/>) when a color is set, so a delegate is provided which is invoked when
        /// the color is changed.
        /// </summary>
        class NullableColorCheckbox : CheckBox
        {
            /// <summary>
            /// The <see cref="ColorCanvas"/> that is disabled when the check box is checked.
            /// </summary>
            public ColorCanvas colorCanvas;

            /// <summary>
            /// An <see cref="Action"/> that is called when the color is disabled or enabled by checking or unchecking the check box.
            /// </summary>
            public Action<Color?> setColorAction = delegate { };

            /// <summary>
            /// Creates a new <see cref="NullableColorCheckbox"/>.
            /// </summary>
            /// <param name="colorCanvas">The <see cref="ColorCanvas"/> that is disabled when the check box is checked.</param>
            public NullableColorCheckbox(ColorCanvas colorCanvas)
            {
                this.colorCanvas = colorCanvas;
                // Checking the box clears the color to null through the current delegate, then
                // disables the canvas. Unchecking only re-enables the canvas and writes no color,
                // so the value stays null until the canvas changes it.
                Checked += (sender, args) =>
                {
                    setColorAction(null);
                    colorCanvas.IsEnabled = false;
                };
                Unchecked += (sender, args) =>
                {
                    colorCanvas.IsEnabled = true;
                };
            }
        }

        /// <summary>
        /// Builds the dancer tab as three parts in a DockPanel: a role list, a dancer list for the
        /// selected role, and an editor grid. The editor controls are created once, start hidden,
        /// and are reused. Selecting a role, a dancer or the "+" item rebinds them to that object
        /// and sets which controls are visible.
        /// </summary>
        public UIElement DancerConfig(Choreography choreo)
        {
            DockPanel dancerConfigPanel = new DockPanel() { LastChildFill = true };
            Grid dancerEditGrid = new Grid();
            // Six rows, from top: name, shortcut, role-color check box, color canvas, icon picker,
            // delete button.
            GridHelper.AddRowDefinitions(dancerEditGrid, 6);
            dancerEditGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            dancerEditGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            Label nameLabel = new Label() { Content = ResourceLibrary.Resources.Name, Visibility=Visibility.Hidden };
            // Hidden until a role or dancer is selected. The selection handlers below switch
            // visibility each time.
            TextBox name = new TextBox() { Text = string.Empty, Visibility = Visibility.Hidden, MaxLines = 1 };
            GridHelper.AddInRow(dancerEditGrid, 0, 0, nameLabel, name);
             
            Label shortcutLabel = new Label() { Content = ResourceLibrary.Resources.Abkürzung, Visibility = Visibility.Hidden};
            // MaxLength limits typed input to two characters. It does not shorten a longer value
            // that comes from the bound model.
            TextBox shortcut = new TextBox() { Text = string.Empty, Visibility = Visibility.Hidden, MaxLines = 1, MaxLength = 2 };
            GridHelper.AddInRow(dancerEditGrid, 1, 0, shortcutLabel, shortcut);

            // Starts disabled. Selecting a role enables it; for a dancer it is enabled only when
            // the dancer has its own color.
            ColorCanvas color = new ColorCanvas() { UsingAlphaChannel = false, Visibility = Visibility.Hidden, IsEnabled = false };
            GridHelper.Add(dancerEditGrid, color, 3, 0, 1, 2);

            // Created after the canvas because its constructor takes the canvas it enables and
            // disables.
            NullableColorCheckbox roleColor = new NullableColorCheckbox(color) { Style = (Style)myResourceDictionary["BaseCheckBox"], Content = ResourceLibrary.Resources.FarbeDerRolleVerwenden, Visibility = Visibility.Hidden };
            GridHelper.Add(dancerEditGrid, roleColor, 2, 0, 1, 2);

            ListBox dancerSelector = new ListBox() { MinWidth = 50, Margin=new Thickness(0, 0, 8, 8)};
            ListBox roleSelector = new ListBox() { Margin = new Thickness(0, 0, 8, 8) };
            Label iconSelectorLabel = new Label() { Content = ResourceLibrary.Resources.Icon, Visibility = Visibility.Hidden, Height=40, VerticalContentAlignment=VerticalAlignment.Center };
            // SelectedValuePath "Tag" makes SelectedValue the selected item's Tag. The bound
            // dancer Icon therefore gets null from the first item and a resource key such as
            // "icons/star.png" from the others.
            ComboBox iconSelector = new ComboBox() { Visibility=Visibility.Hidden, SelectedValuePath = "Tag", Height=40 };
            iconSelector.Items.Add(new ComboBoxItem() { Content = ResourceLibrary.Resources.AbkürzungKeinIcon, Height=40, Tag=null });
            // IsMatch searches anywhere in the key, so every resource key that contains "icons/"
            // followed later by ".png" is listed.
            Regex reg = new Regex("icons/.*\\.png");
            // WPF compiles XAML and content resources into the entry assembly's
            // "<name>.g.resources". If no such stream exists, GetManifestResourceStream returns
            // null and the ResourceReader constructor throws.
            var iconPath = Assembly.GetEntryAssembly().GetName().Name + ".g.resources";
            using (var stream = Assembly.GetEntryAssembly().GetManifestResourceStream(iconPath))
            using (var reader = new ResourceReader(stream))
            {
                // Keys are sorted alphabetically, so icons appear in a stable order after the "no
                // icon" entry.
                foreach (var iconName in reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).Where(s => reg.IsMatch(s)).OrderBy(s => s).ToList())
                {
                    Grid iconGrid = new Grid() { HorizontalAlignment = HorizontalAlignment.Stretch, Background = Brushes.Transparent };
                    iconGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                    iconGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
                    iconGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                    Image iconImage = new Image() { Source = ResourceHelper.LoadBitmapFromResource(iconName), Margin = new Thickness(0, 0, 10, 0), VerticalAlignment=VerticalAlignment.Center };
                    // The label shows the file name without folder or extension. For
                    // "icons/star.png", startIndex is 6 and endIndex is 10, so Substring(6, 4)
                    // gives "star".
                    var startIndex = iconName.LastIndexOf('/') + 1;
                    var endIndex = iconName.LastIndexOf('.');
                    Label iconLabel = new Label() { Content = iconName.Substring(startIndex, endIndex - startIndex), VerticalAlignment = VerticalAlignment.Center };
                    GridHelper.AddInRow(iconGrid, 0, 0, iconImage, iconLabel);
                    // Tag keeps the full resource key, because that is the value bound to the
                    // dancer's Icon.
                    iconSelector.Items.Add(new ComboBoxItem() { Content = iconGrid, Height = 40, Tag=iconName });
                }
            }

            GridHelper.AddInRow(dancerEditGrid, 4, 0, iconSelectorLabel, iconSelector);

            Button deleteDancerButton = new Button() { Content = ResourceLibrary.Resources.DeleteDancer, Style = (Style)myResourceDictionary["cancelButton"], HorizontalAlignment=HorizontalAlignment.Left, Visibility=Visibility.Hidden };
            GridHelper.Add(dancerEditGrid, deleteDancerButton, 5, 0, 1, 2);


            // Gives every editor control a bottom margin of 8. Unlike the other tabs, labels keep
            // their right margin here.
            foreach (FrameworkElement child in dancerEditGrid.Children)
            {
                child.Margin = new Thickness() { Left = child.Margin.Left, Top = child.Margin.Top, Right = child.Margin.Right, Bottom = 8 };
            }

            // One handler slot shared by every role and dancer in this tab. Each dancer selection
            // removes the previous handler before adding its own, so the delete button acts only
            // on the dancer most recently shown.
            RoutedEventHandler deleteDancerHandler = null;

            // Each role item shows the role name through a binding, so renaming the role in the
            // editor also updates its list entry.
            foreach (Role role in choreo.Roles)
            {
                ListBoxItem roleItem = new ListBoxItem();
                roleItem.SetBinding(ContentControl.ContentProperty, new Binding("Name") { Source = role });
                // Selecting a role shows only the name and color controls, bound to the role. It
                // hides the dancer-only controls and rebuilds the dancer list from scratch. The
                // nested handlers capture this role, the shared editor controls and the dancer
                // list.
                roleItem.Selected += (roleSender, roleArgs) =>
                {
                    // The role name uses the TextBox default trigger, so the role is renamed when
                    // the box loses focus. Dancer names below update on every keystroke.
                    name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = role });
                    name.Visibility = Visibility.Visible;
                    nameLabel.Visibility = Visibility.Visible;
                    shortcut.Visibility = Visibility.Hidden;
                    shortcutLabel.Visibility = Visibility.Hidden;
                    roleColor.Visibility = Visibility.Hidden;
                    iconSelector.Visibility = Visibility.Hidden;
                    iconSelectorLabel.Visibility = Visibility.Hidden;

                    // Delete applies only to dancers, so the button is hidden while a role is
                    // shown.
                    deleteDancerButton.Visibility = Visibility.Hidden;
                    color.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("Color") { Source = role });
                    color.Visibility = Visibility.Visible;
                    // A role always has an editable color, so the canvas is enabled whatever the
                    // check box last showed.
                    color.IsEnabled = true;

                    // Cleared so the list holds only this role's dancers plus one trailing "+"
                    // item.
                    dancerSelector.Items.Clear();


                    // Both factories are declared as null first so the lambdas assigned below can
                    // refer to them. addDancer calls itself to wire the next "+" item, and calls
                    // selectDancer to turn a used "+" item into a normal dancer item.
                    Func<Dancer, RoutedEventHandler> selectDancer = null;
                    Func<RoutedEventHandler> addDancer = null;
                    // Returns a Selected handler tied to one dancer. dancerSender is the list item
                    // that raised the event; the delete handler later removes exactly that item.
                    selectDancer = dancer =>
                    {
                        return (dancerSender, dancerArgs) =>
                        {
                            // UpdateSourceTrigger.PropertyChanged writes the name to the dancer on
                            // each keystroke, so the list item bound to the same Name can follow
                            // as the user types.
                            name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = dancer, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                            name.Visibility = Visibility.Visible;
                            nameLabel.Visibility = Visibility.Visible;
                            shortcut.SetBinding(TextBox.TextProperty, new Binding("Shortcut") { Source = dancer });
                            shortcut.Visibility = Visibility.Visible;
                            shortcutLabel.Visibility = Visibility.Visible;

                            roleColor.Visibility = Visibility.Visible;
                            // Must be assigned before IsChecked changes. Otherwise checking the
                            // box would clear the color of the previously shown dancer instead of
                            // this one.
                            roleColor.setColorAction = newColor => dancer.Color = newColor;
                            // This triggers the setColorAction
                            roleColor.IsChecked = !dancer.Color.HasValue;
                            // Checked does not fire when the box was already checked, so the
                            // canvas state is set here as well.
                            color.IsEnabled = dancer.Color.HasValue;

                            // Rebinding replaces the canvas's binding to the role or to the
                            // previous dancer.
                            color.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("Color") { Source = dancer});
                            color.Visibility = Visibility.Visible;
                            iconSelector.Visibility = Visibility.Visible;
                            iconSelectorLabel.Visibility = Visibility.Visible;
                            // Binding SelectedValue to Icon selects the combo item whose Tag
                            // equals the dancer's stored key.
                            iconSelector.SetBinding(Selector.SelectedValueProperty, new Binding("Icon") { Source = dancer });

                            deleteDancerButton.Visibility = Visibility.Visible;
                            if(deleteDancerHandler != null)
                            {
                                deleteDancerButton.Click -= deleteDancerHandler;
                            }
                            // The new handler captures this dancer and its list item. On click it
                            // clears the list selection and removes the item. It then removes the
                            // dancer with its scene positions and puts the editor back into the
                            // role view.
                            deleteDancerHandler = (deleteSender, deleteArgs) =>
                            {
                                dancerSelector.SelectedIndex = -1;
                                dancerSelector.Items.Remove(dancerSender);
                                RemoveDancer(choreo, dancer);
                                // Restores the same layout a role selection produces, with name
                                // and color bound to the role again.
                                name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = role });
                                name.Visibility = Visibility.Visible;
                                nameLabel.Visibility = Visibility.Visible;
                                shortcut.Visibility = Visibility.Hidden;
                                shortcutLabel.Visibility = Visibility.Hidden;
                                roleColor.Visibility = Visibility.Hidden;
                                iconSelector.Visibility = Visibility.Hidden;
                                iconSelectorLabel.Visibility = Visibility.Hidden;
                                deleteDancerButton.Visibility = Visibility.Hidden;
                                color.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("Color") { Source = role });
                                color.Visibility = Visibility.Visible;
                                color.IsEnabled = true;
                            };
                            deleteDancerButton.Click += deleteDancerHandler;
                        };
                    };

                    // Returns a fresh Selected handler for a "+" item. The handler variable is
                    // assigned inside the return expression so the lambda can later unsubscribe
                    // itself from the item that raised it.
                    addDancer = () =>
                    {
                        RoutedEventHandler addDancerHandler = null;
                        return addDancerHandler = (dancerSender, dancerArgs) =>
                        {
                            // Selecting "+" creates the dancer right away, adding it to the
                            // choreography and a position to every scene before any field is
                            // edited. The "+" item itself then becomes the new dancer's entry by
                            // rebinding its content to the dancer's name.
                            Dancer newDancer = CreateNewDancer(choreo, role);

                            // Creation of dancer item in dancer selector.
                            (dancerSender as ListBoxItem).SetBinding(ContentControl.ContentProperty, new Binding("Name") { Source = newDancer });
                            // From here the editor is set up just as selectDancer does for an
                            // existing dancer, but bound to newDancer.
                            name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = newDancer, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                            name.Visibility = Visibility.Visible;
                            nameLabel.Visibility = Visibility.Visible;
                            shortcut.SetBinding(TextBox.TextProperty, new Binding("Shortcut") { Source = newDancer });
                            shortcut.Visibility = Visibility.Visible;
                            shortcutLabel.Visibility = Visibility.Visible;

                            roleColor.Visibility = Visibility.Visible;
                            // Assigned before IsChecked changes for the same reason as in
                            // selectDancer, so a Checked event clears only the new dancer's color.
                            roleColor.setColorAction = newColor => newDancer.Color = newColor;
                            // This triggers the setColorAction
                            roleColor.IsChecked = !newDancer.Color.HasValue;
                            color.IsEnabled = newDancer.Color.HasValue;

                            color.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("Color") { Source = newDancer });
                            color.Visibility = Visibility.Visible;
                            iconSelector.Visibility = Visibility.Visible;
                            iconSelectorLabel.Visibility = Visibility.Visible;
                            iconSelector.SetBinding(Selector.SelectedValueProperty, new Binding("Icon") { Source = newDancer });

                            deleteDancerButton.Visibility = Visibility.Visible;
                            if(deleteDancerHandler != null)
                            {
                                deleteDancerButton.Click -= deleteDancerHandler;
                            }
                            // Same delete behaviour as for existing dancers, but capturing
                            // newDancer and the former "+" item.
                            deleteDancerHandler = (deleteSender, deleteArgs) =>
                            {
                                dancerSelector.SelectedIndex = -1;
                                dancerSelector.Items.Remove(dancerSender);
                                RemoveDancer(choreo, newDancer);
                                name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = role });
                                name.Visibility = Visibility.Visible;
                                nameLabel.Visibility = Visibility.Visible;
                                shortcut.Visibility = Visibility.Hidden;
                                shortcutLabel.Visibility = Visibility.Hidden;
                                roleColor.Visibility = Visibility.Hidden;
                                iconSelector.Visibility = Visibility.Hidden;
                                iconSelectorLabel.Visibility = Visibility.Hidden;
                                deleteDancerButton.Visibility = Visibility.Hidden;
                                color.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("Color") { Source=role});
                                color.Visibility = Visibility.Visible;
                                color.IsEnabled = true;
                            };
                            deleteDancerButton.Click += deleteDancerHandler;

                            // Creation of new add button in dancer selector.
                            ListBoxItem newAddItem = new ListBoxItem() { Content = "+" };
                            // A new "+" item with its own add handler is appended so another
                            // dancer can be added. The used item's add handler is then swapped for
                            // a select handler, so selecting it again edits this dancer instead of
                            // creating another.
                            newAddItem.Selected += addDancer();
                            dancerSelector.Items.Add(newAddItem);

                            (dancerSender as ListBoxItem).Selected -= addDancerHandler;
                            (dancerSender as ListBoxItem).Selected += selectDancer(newDancer);
                        };
                    };

                    // Lists only dancers whose Role is this role. Each item gets its own select
                    // handler tied to that dancer.
                    foreach (Dancer dancer in choreo.Dancers.Where(d => d.Role == role))
                    {
                        ListBoxItem dancerItem = new ListBoxItem();
                        dancerItem.SetBinding(ContentControl.ContentProperty, new Binding("Name") { Source = dancer });
                        dancerItem.Selected += selectDancer(dancer);
                        dancerSelector.Items.Add(dancerItem);
                    }

                    // Add new dancer button.
                    ListBoxItem addItem = new ListBoxItem() { Content = "+" };
                    // The trailing "+" item. Selecting it runs the add handler, which turns it
                    // into a dancer item and appends a new "+".
                    addItem.Selected += addDancer();
                    dancerSelector.Items.Add(addItem);
                };
                roleSelector.Items.Add(roleItem);
            }

            // Both lists dock left in the order added. The editor grid is added last and fills the
            // remaining space because LastChildFill is true.
            DockPanel.SetDock(roleSelector, Dock.Left);
            dancerConfigPanel.Children.Add(roleSelector);
            DockPanel.SetDock(dancerSelector, Dock.Left);
            dancerConfigPanel.Children.Add(dancerSelector);
            dancerConfigPanel.Children.Add(dancerEditGrid);

            // Wrapped in a ScrollViewer like the other tabs, so a long role or dancer list can be
            // scrolled.
            return new ScrollViewer() { Content = dancerConfigPanel };
        }

        /// <summary>
        /// Creates a dancer in the given role with the localized default name and a "*" shortcut,
        /// and appends it to the choreography. It also adds a position at (0, 0) in every scene, so
        /// each scene holds one position per dancer. InvalidateDancers is called on each scene
        /// after its position list changes.
        /// </summary>
        private Dancer CreateNewDancer(Choreography choreo, Role role)
        {
            Dancer newDancer = new Dancer
            {
                Name = ResourceLibrary.Resources.NewDancerName,
                Shortcut = "*",
                Role = role,
            };

            choreo.Dancers.Add(newDancer);
            foreach (Scene scene in choreo.Scenes)
            {
                scene.Positions.Add(new Position { Dancer = newDancer, X = 0, Y = 0 });
                scene.InvalidateDancers();
            }

            return newDancer;
        }

        /// <summary>
        /// Reverses CreateNewDancer: removes the dancer, then removes from each scene the first
        /// position that belongs to it. First throws InvalidOperationException if a scene has no
        /// position for this dancer, so the two methods must stay paired.
        /// </summary>
        private void RemoveDancer(Choreography choreo, Dancer dancer)
        {
            choreo.Dancers.Remove(dancer);
            foreach (Scene scene in choreo.Scenes)
            {
                scene.Positions.Remove(scene.Positions.First(p => p.Dancer == dancer));
                scene.InvalidateDancers();
            }
        }

        /// <summary>
        /// Builds the display tab, one control per row across six rows. Two spinners write straight
        /// to choreo.Settings. Three check boxes and a floor-color canvas are bound to Settings
        /// properties.
        /// </summary>
        public UIElement ViewConfig(Choreography choreo)
        {
            Grid viewConfigGrid = new Grid();
            GridHelper.AddRowDefinitions(viewConfigGrid, 6);
            viewConfigGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            viewConfigGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            Label transparencyLabel = new Label() { Content = ResourceLibrary.Resources.Transparenz };
            // Content holds the current transparency and is unboxed as decimal in the Spin
            // handler, so the value stored there must be a decimal.
            ButtonSpinner transparency = new ButtonSpinner { Content = choreo.Settings.Transparency};
            // Steps by 0.01, clamped to 0..1: 0.995 plus 0.01 gives 1.005, which becomes 1, and
            // 0.005 minus 0.01 gives -0.005, which becomes 0. The result is shown and written to
            // the settings.
            transparency.Spin += (sender, args) => {
                decimal value = (decimal)transparency.Content;
                if (args.Direction == SpinDirection.Increase)
                {
                    value += 0.01m;
                    if (value > 1)
                    {
                        value = 1;
                    }
                }
                else
                {
                    value -= 0.01m;
                    if (value < 0)
                    {
                        value = 0;
                    }
                }
                transparency.Content = value;
                choreo.Settings.Transparency = value;
                return;
            };
            GridHelper.AddInRow(viewConfigGrid, 0, 0, transparencyLabel, transparency);

            Label animationTimeLabel = new Label() { Content = ResourceLibrary.Resources.AnimationsdauerMillisekunden };
            ButtonSpinner animationTime = new ButtonSpinner { Content = choreo.Settings.AnimationMilliseconds };
            // Steps by 10 ms within 0..1000: 995 plus 10 gives 1005, clamped to 1000, and 5 minus
            // 10 gives -5, clamped to 0. The new value is shown and stored in the settings.
            animationTime.Spin += (sender, args) => {
                int value = (int)animationTime.Content;
                if (args.Direction == SpinDirection.Increase)
                {
                    value += 10;
                    if (value > 1000)
                    {
                        value = 1000;
                    }
                }
                else
                {
                    value -= 10;
                    if (value < 0)
                    {
                        value = 0;
                    }
                }
                animationTime.Content = value;
                choreo.Settings.AnimationMilliseconds = value;
                return;
            };
            GridHelper.AddInRow(viewConfigGrid, 1, 0, animationTimeLabel, animationTime);

            Label showTimestampsLabel = new Label { Content = ResourceLibrary.Resources.ZeitenInListeAnzeigen };
            CheckBox showTimestampsBox = new CheckBox();
            // IsChecked binds two-way by default, so toggling the box writes ShowTimestamps at
            // once. The next two boxes work the same way.
            showTimestampsBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("ShowTimestamps") { Source = choreo.Settings });
            GridHelper.AddInRow(viewConfigGrid, 2, 0, showTimestampsLabel, showTimestampsBox);

            Label showPositionsLabel = new Label { Content = ResourceLibrary.Resources.PositionenAnDerSeiteZeigen };
            CheckBox showPositionsBox = new CheckBox();
            showPositionsBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("PositionsAtSide") { Source = choreo.Settings });
            GridHelper.AddInRow(viewConfigGrid, 3, 0, showPositionsLabel, showPositionsBox);

            Label showGridlinesLabel = new Label { Content = ResourceLibrary.Resources.FlächenrasterAnzeigen };
            CheckBox showGridlinesBox = new CheckBox();
            showGridlinesBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("GridLines") { Source = choreo.Settings });
            GridHelper.AddInRow(viewConfigGrid, 4, 0, showGridlinesLabel, showGridlinesBox);

            Label floorColorLabel = new Label { Content = ResourceLibrary.Resources.FarbeDerFläche };
            ColorCanvas floorColor = new ColorCanvas { UsingAlphaChannel = false};
            floorColor.SetBinding(ColorCanvas.SelectedColorProperty, new Binding("FloorColor") { Source = choreo.Settings });
            GridHelper.AddInRow(viewConfigGrid, 5, 0, floorColorLabel, floorColor);

            // Same margin pass as the floor tab: labels get a right margin of 20, and every child
            // a bottom margin of 8.
            foreach (FrameworkElement child in viewConfigGrid.Children)
            {
                child.Margin = new Thickness() { Left = child.Margin.Left, Top = child.Margin.Top, Right = child.GetType() == typeof(Label) ? 20 : child.Margin.Right, Bottom = 8 };
            }
            return new ScrollViewer() { Content = viewConfigGrid };
        }
        /// <summary>
        /// Builds the description tab: single-line boxes for name, subtitle, author, date and
        /// variation, then a multi-line description that fills the remaining height. TextBox.Text
        /// binds two-way by default, so each edit reaches the choreography when its box loses
        /// focus.
        /// </summary>
        public UIElement ViewDescription(Choreography choreo)
        {
            Grid viewConfigGrid = new Grid();
            // Five auto-height rows for the single-line fields. The description's star row is
            // added separately below.
            GridHelper.AddRowDefinitions(viewConfigGrid, 5);
            viewConfigGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            viewConfigGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            Label nameLabel = new Label() { Content = ResourceLibrary.Resources.Name };
            // MaxLength caps typed input at 21 characters. Subtitle allows 28, and the remaining
            // single-line fields allow 40.
            TextBox name = new TextBox() { MaxLines = 1, MaxLength = 21};
            GridHelper.AddInRow(viewConfigGrid, 0, 0, nameLabel, name);
            name.SetBinding(TextBox.TextProperty, new Binding("Name") { Source = choreo });

            Label subtitleLabel = new Label() { Content = ResourceLibrary.Resources.Untertitel };
            TextBox subtitle = new TextBox() { MaxLines = 1, MaxLength = 28};
            GridHelper.AddInRow(viewConfigGrid, 1, 0, subtitleLabel, subtitle);
            subtitle.SetBinding(TextBox.TextProperty, new Binding("Subtitle") { Source = choreo });

            Label authorLabel = new Label() { Content = ResourceLibrary.Resources.Autor };
            TextBox author = new TextBox() { MaxLines = 1, MaxLength = 40 };
            GridHelper.AddInRow(viewConfigGrid, 2, 0, authorLabel, author);
            author.SetBinding(TextBox.TextProperty, new Binding("Author") { Source = choreo });

            Label dateLabel = new Label() { Content = ResourceLibrary.Resources.Datum };
            TextBox date = new TextBox() { MaxLines = 1, MaxLength = 40 };
            GridHelper.AddInRow(viewConfigGrid, 3, 0, dateLabel, date);
            date.SetBinding(TextBox.TextProperty, new Binding("Date") { Source = choreo });

            Label variationLabel = new Label() { Content = ResourceLibrary.Resources.Variante };
            TextBox variation = new TextBox() { MaxLines = 1, MaxLength = 40 };
            GridHelper.AddInRow(viewConfigGrid, 4, 0, variationLabel, variation);
            variation.SetBinding(TextBox.TextProperty, new Binding("Variation") { Source = choreo });

            Label descriptionLabel = new Label() { Content = ResourceLibrary.Resources.Beschreibung };
            TextBox description = new TextBox { VerticalAlignment = VerticalAlignment.Stretch, TextWrapping = TextWrapping.Wrap, AcceptsReturn = true};
            // A star-height sixth row lets the description box stretch into the space the five
            // fields leave. AcceptsReturn allows line breaks, and TextWrapping wraps long lines.
            viewConfigGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            GridHelper.AddInRow(viewConfigGrid, 5, 0, descriptionLabel, description);
            description.SetBinding(TextBox.TextProperty, new Binding("Description") { Source = choreo });

            // Labels get a right margin of 20 and every child a bottom margin of 8, as in the
            // other tabs.
            foreach (FrameworkElement child in viewConfigGrid.Children)
            {
                child.Margin = new Thickness() { Left = child.Margin.Left, Top = child.Margin.Top, Right = child.GetType() == typeof(Label) ? 20 : child.Margin.Right, Bottom = 8 };
            }
            return new ScrollViewer() { Content = viewConfigGrid };
        }
    }
}
