/*
 * Builds, entirely in code, a borderless dialog where the user adjusts PDF export settings for a
 * choreography. The constructor loads the dialog's resource dictionary and stores the passed
 * PdfOptions as ChangedPdfOptions. It then calls LayoutConfig, FloorConfig, StepsConfig and
 * PositionsConfig to fill four tabs, and adds a bottom row with the file name and the Export and
 * Cancel buttons. Each control takes its start value from ChangedPdfOptions, and its change
 * handler writes the new value straight back to that object, so options change as the user edits
 * rather than on confirmation. The buttons only set DialogResult, which the caller reads to learn
 * how the dialog ended.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using MoreLinq;
using ResourceLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ChoreoMasterMobile.UI
{
    /// <summary>
    /// Dialog window whose whole visual tree is assembled in the constructor; only the styles and
    /// brushes come from a XAML resource dictionary.
    /// </summary>
    class PdfExportOptionsWindow : Window
    {
        /// <summary>
        /// The options object that every control edits. It is the instance passed to the
        /// constructor, not a copy: its members are assigned through this get-only property, which
        /// the language allows only for a reference type. The caller's object therefore holds each
        /// change as soon as a control fires, and DialogResult is the only record of which button
        /// ended the dialog.
        /// </summary>
        public PdfOptions ChangedPdfOptions { get; }

        /// <summary>
        /// Choreography whose dancers fill the highlight list in LayoutConfig; it is assigned first
        /// in the constructor because LayoutConfig reads it while the tabs are built.
        /// </summary>
        private Choreography _choreo;

        /// <summary>
        /// Takes the options to edit, a file name shown beside the buttons, the owner window used
        /// for centering, and the choreography that supplies the dancer list.
        /// </summary>
        public PdfExportOptionsWindow(PdfOptions pdfOptions, string pdfFilename, MainWindow mainWindow, Choreography choreo)
        {
            _choreo = choreo;

            var resourceDictionary = new ResourceDictionary();
            // Loaded before anything else because the border brush, the window grid style and both
            // button styles below are looked up by key in this dictionary.
            resourceDictionary.Source = new Uri("UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative);
            Resources = resourceDictionary;

            // No system title bar or frame: the one-pixel border set below and the drag handler on
            // the tab control take their place.
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;

            var panel = new Grid();
            // The outer grid is handed to ResizeHelper together with the window;
            // ResizeMode.NoResize, set just above, leaves the system frame with no resizing of its
            // own.
            ResizeHelper.AddResizeHandler(panel, this);
            BorderBrush = (Brush)resourceDictionary["DarkGrayPastel"];
            BorderThickness = new Thickness(1.0);

            Content = panel;
            Title = ResourceLibrary.Resources.PdfOptionen;
            // The window opens at 600 by 450 and cannot be made smaller than 400 by 300.
            Height = 450;
            Width = 600;
            MinHeight = 300;
            MinWidth = 400;
            // CenterOwner centres on the Owner assigned on the next line, which must be set before
            // the window is shown.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Owner = mainWindow;

            // Set before the tab builders run, since each builder reads its start values from this
            // property.
            ChangedPdfOptions = pdfOptions;

            var windowGrid = new Grid();
            windowGrid.Style = (Style)resourceDictionary["windowGrid"];
            panel.Children.Add(windowGrid);

            // A single star column, so both the tab control and the button row span the full width
            // of the window.
            windowGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            // The tabs are added in display order: Layout, floor, steps list, positions list.
            var tabControl = new TabControl { TabStripPlacement = Dock.Top };
            tabControl.Items.Add(new TabItem
            {
                Header = ResourceLibrary.Resources.Layout,
                Content = LayoutConfig(),
            });
            tabControl.Items.Add(new TabItem
            {
                Header = ResourceLibrary.Resources.Fläche,
                Content = FloorConfig(),
            });
            tabControl.Items.Add(new TabItem
            {
                Header = ResourceLibrary.Resources.Schritteliste,
                Content = StepsConfig()
            });
            tabControl.Items.Add(new TabItem
            {
                Header = ResourceLibrary.Resources.Positionsliste,
                Content = PositionsConfig()
            });
            // With no title bar, pressing the left button on any part of the tab control that lets
            // MouseDown bubble up starts a window drag. DragMove works only while the left button
            // is down, hence the check; presses with other buttons are ignored.
            tabControl.MouseDown += (object sender, MouseButtonEventArgs args) =>
            {
                if (args.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            };



            // Row 0 of the window grid has a star height, so the tabs take all the height the
            // auto-sized button row leaves over.
            tabControl.SetValue(Grid.RowProperty, 0);
            windowGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            windowGrid.Children.Add(tabControl);

            // Holds the file name and both buttons; it stretches across the window and sits at the
            // bottom of its row.
            var buttonGrid = new Grid
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(10, 5, 20, 5)
            };
            // One auto row and three columns. The star column gives the file name all the spare
            // width, and it wraps there. The two auto columns fit Export and Cancel to their text
            // at the right.
            buttonGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });


            // Shows the target file name so the user can see where the export will go; white text
            // is used against the dialog's styled background.
            var label = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = pdfFilename,
                Margin = new Thickness(0, 2, 20, 2),
                HorizontalAlignment = HorizontalAlignment.Left,
                Foreground = Brushes.White
            };

            // Export uses the okButton style from the dictionary and Cancel the cancelButton
            // style; both carry the same margin and bottom-right alignment.
            var exportButton = new Button
            {
                Content = ResourceLibrary.Resources.Exportieren,
                Style = (Style)resourceDictionary["okButton"],
                Margin = new Thickness(0, 2, 2, 2),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            // In a window opened with ShowDialog, setting DialogResult closes the window and
            // becomes the return value: Export yields true and Cancel yields false. Neither button
            // touches ChangedPdfOptions, which the controls have already updated.
            exportButton.Click += (object sender, RoutedEventArgs args) =>
            {
                DialogResult = true;
            };
            var cancelButton = new Button
            {
                Content = ResourceLibrary.Resources.Abbrechen,
                Style = (Style)resourceDictionary["cancelButton"],
                Margin = new Thickness(0, 2, 2, 2),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Bottom
            };
            cancelButton.Click += (object sender, RoutedEventArgs args) =>
            {
                DialogResult = false;
            };
            // Row 1 is auto-sized, so it is exactly as tall as the button grid. It is added after
            // row 0 so that the row indexes used below line up.
            windowGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(0, GridUnitType.Auto) });
            // Label, Export and Cancel go into row 0 from column 0 onward, matching the star, auto
            // and auto columns.
            buttonGrid.AddInRow(0, 0, label, exportButton, cancelButton);
            windowGrid.AddInRow(1, 0, buttonGrid);
        }

        /*
         * Layout
         */
        private UIElement LayoutConfig()
        {
            // Builds the Layout tab: four label-and-control rows for page layout, colour scheme,
            // fixed-scenes-only printing and dancer highlighting. They sit in a two-column grid
            // whose first column fits the widest label and whose second stretches. The grid is
            // wrapped in a ScrollViewer so every row stays reachable when the window is small.
            var layoutGrid = new Grid();
            layoutGrid.AddRowDefinitions(4);
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            /*
             * Page layout combobox
             */
            var labelPageLayout = new Label { Content = ResourceLibrary.Resources.Seitenlayout };     // create label in code
            var comboboxPageLayout = new ComboBox();

            // One entry for each value of the enum, in the order Enum.GetValues returns them, each
            // pairing the value with its ToDescription text.
            foreach (PdfOptions.PageLayout pageLayout in Enum.GetValues(typeof(PdfOptions.PageLayout)))
            {
                comboboxPageLayout.Items.Add(new MyComboboxItem(pageLayout, pageLayout.ToDescription()));
            }
            // With SelectedValuePath set to Value, SelectedValue reads and sets the enum held by
            // each MyComboboxItem. The current option can therefore be selected by its value
            // instead of by index or by wrapper object.
            comboboxPageLayout.SelectedValuePath = "Value";
            comboboxPageLayout.SelectedValue = ChangedPdfOptions.pageLayout;
            // Hooked after the start value is set, so the initial selection does not write back.
            // After that, each pick is cast to the enum and stored at once.
            comboboxPageLayout.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.pageLayout = (PdfOptions.PageLayout)comboboxPageLayout.SelectedValue;
            };
            /*
             * End page layout combobox
             */

            /*
             * Layout coloring
             */
            var labelLayoutScheme = new Label { Content = ResourceLibrary.Resources.Farbschema };     // create label in code
            var comboboxLayoutScheme = new ComboBox();

            // Same pattern as the page layout box: every ColorOption value is listed with its
            // description, selected by value and written back on change.
            foreach (PdfOptions.ColorOption ci in Enum.GetValues(typeof(PdfOptions.ColorOption)))
            {
                comboboxLayoutScheme.Items.Add(new MyComboboxItem(ci, ci.ToDescription()));
            }
            comboboxLayoutScheme.SelectedValuePath = "Value";
            comboboxLayoutScheme.SelectedValue = ChangedPdfOptions.colorOption;
            comboboxLayoutScheme.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.colorOption = (PdfOptions.ColorOption)comboboxLayoutScheme.SelectedValue;
            };
            /*
             * End layout coloring
             */

            /*
             * Set bitmap fixed
             */
            var labelBitmapFixed = new Label { Content = ResourceLibrary.Resources.NurBilderMitFixenMarkenDrucken };
            // Checkboxes are centred vertically in their row and indented 10 from the label
            // column; the spacing pass at the end of the method keeps that left margin.
            var checkboxBitmapFixed = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            // IsChecked is set before Checked and Unchecked are hooked, so loading the start state
            // fires neither. Each handler then stores a fixed true or false instead of reading
            // IsChecked.
            checkboxBitmapFixed.IsChecked = ChangedPdfOptions.PrintFixedScenesOnly;
            checkboxBitmapFixed.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PrintFixedScenesOnly = false;
            };
            checkboxBitmapFixed.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PrintFixedScenesOnly = true;
            };
            /*
             * End Set bitmap fixed
             */

            /*
             * Highlight Dancer
             */
            var dancerOptions = new List<MyComboboxItem>
                {
                    new MyComboboxItem(null, ResourceLibrary.Resources.NiemandenHervorheben)
                };
            // The list opens with an entry whose value is null, meaning no highlight. The dancers
            // follow, sorted by Role.ZIndex descending, then by Shortcut, then by Name. For
            // example, a dancer whose role has ZIndex 2 comes before one with ZIndex 1, and
            // dancers with equal ZIndex are ordered by Shortcut. Each entry reads as role name,
            // shortcut and name joined by " - ".
            _choreo.Dancers.OrderByDescending(d => d.Role.ZIndex).ThenBy(d => d.Shortcut).ThenBy(d => d.Name).Select(d => new MyComboboxItem(d, d.Role.Name + " - " + d.Shortcut + " - " + d.Name)).ForEach(dancerOptions.Add);

            var labelMarkHighlightDancer = new Label { Content = ResourceLibrary.Resources.TänzerHervorheben };     // create label in code
            var comboboxHighlightDancer = new ComboBox();
            dancerOptions.ForEach((item) =>
            {
                comboboxHighlightDancer.Items.Add(item);
            });
            comboboxHighlightDancer.SelectedValuePath = "Value";
            // Starts with the dancer that highlightDancer currently holds, like the other controls.
            comboboxHighlightDancer.SelectedValue = ChangedPdfOptions.highlightDancer;
            comboboxHighlightDancer.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                // The as-cast yields null for the first entry, whose value is null, so choosing it
                // stores no highlighted dancer. Any other entry stores its Dancer.
                ChangedPdfOptions.highlightDancer = comboboxHighlightDancer.SelectedValue as Dancer;
            };
            /*
             * End Highlight Dancer
             */
            layoutGrid.AddInRow(0, 0, labelPageLayout, comboboxPageLayout);
            // Rows 1 to 3 follow in display order: colour scheme, then fixed scenes only, then
            // highlight dancer.
            layoutGrid.AddInRow(1, 0, labelLayoutScheme, comboboxLayoutScheme);
            layoutGrid.AddInRow(2, 0, labelBitmapFixed, checkboxBitmapFixed);
            layoutGrid.AddInRow(3, 0, labelMarkHighlightDancer, comboboxHighlightDancer);

            foreach (FrameworkElement fe in layoutGrid.Children)
            {
                // A uniform spacing pass that runs after all rows exist. Each child keeps its left
                // and top margin and gets 8 below. Elements whose exact type is Label also get 20
                // on the right, which separates them from their control, while all other elements
                // keep their right margin. For example, a checkbox margin of 10,2,0,0 becomes
                // 10,2,0,8.
                fe.Margin = new Thickness { Left = fe.Margin.Left, Top = fe.Margin.Top, Right = fe.GetType() == typeof(Label) ? 20.0 : fe.Margin.Right, Bottom = 8 };
            }
            // The scroller lets the grid scroll when the tab is shorter than its rows.
            var layoutScroller = new ScrollViewer
            {
                Content = layoutGrid,
            };
            return layoutScroller;
        }

        /*
         * Floor
         */
        private UIElement FloorConfig()
        {
            // Builds the floor tab with five rows: front direction, centre cross, floor grid,
            // positions at the side, and dancer circle transparency. It uses the same two-column
            // grid, spacing pass and ScrollViewer as the other tabs.
            var floorGrid = new Grid();
            floorGrid.AddRowDefinitions(5);
            floorGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            floorGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            /*
             * Front direction
             */
            var labelFrontTop = new Label { Content = ResourceLibrary.Resources.Ausrichtung };     // create label in code
            var comboboxFrontTop = new ComboBox();
            // The two plain strings are chosen by index. Index 0 is the front-at-bottom entry and
            // index 1 the front-at-top entry, so FrontBottom true selects 0 and false selects 1,
            // and the handler maps back the same way.
            comboboxFrontTop.Items.Add(ResourceLibrary.Resources.FrontUnten);
            comboboxFrontTop.Items.Add(ResourceLibrary.Resources.FrontOben);
            comboboxFrontTop.SelectedIndex = ChangedPdfOptions.FrontBottom ? 0 : 1;
            comboboxFrontTop.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.FrontBottom = comboboxFrontTop.SelectedIndex == 0 ? true : false;
            };
            /*
             * End Front direction
             */

            /*
             * Center options
             */
            var labelCenterLines = new Label { Content = ResourceLibrary.Resources.Mittelkreuz };     // create label in code
            var comboboxCenterLines = new ComboBox();

            // Every CenterOption value is listed with its description and bound by value,
            // following the same pattern as the Layout tab comboboxes.
            foreach (PdfOptions.CenterOption ci in Enum.GetValues(typeof(PdfOptions.CenterOption)))
            {
                comboboxCenterLines.Items.Add(new MyComboboxItem(ci, ci.ToDescription()));
            }
            comboboxCenterLines.SelectedValuePath = "Value";
            comboboxCenterLines.SelectedValue = ChangedPdfOptions.centerOption;
            comboboxCenterLines.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.centerOption = (PdfOptions.CenterOption)comboboxCenterLines.SelectedValue;
            };
            /*
             * End Center options
             */

            /*
             * Floor grid
             */
            var labelFloorGrid = new Label { Content = ResourceLibrary.Resources.FlächenrasterAnzeigen };
            var checkboxFloorGrid = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            // The start state is set before the handlers are attached, so only user clicks change
            // FloorGrid.
            checkboxFloorGrid.IsChecked = ChangedPdfOptions.FloorGrid;
            checkboxFloorGrid.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.FloorGrid = false;
            };
            checkboxFloorGrid.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.FloorGrid = true;
            };
            /*
             * End Floor grid
             */

            /*
             * Side position textbox
             */
            var labelPositionAtSide = new Label { Content = ResourceLibrary.Resources.PositionenAnDerSeiteZeigen };
            var checkboxPositionAtSide = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            // Same wiring as the floor grid checkbox, applied to PositionsAtSide.
            checkboxPositionAtSide.IsChecked = ChangedPdfOptions.PositionsAtSide;
            checkboxPositionAtSide.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PositionsAtSide = false;
            };
            checkboxPositionAtSide.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PositionsAtSide = true;
            };
            /*
             * End Side position textbox
             */

            /*
             * Dancer transparency
             */
            var labelDancerTransparency = new Label { Content = ResourceLibrary.Resources.TransparenzDerTänzerkreise };
            // ButtonSpinner only displays its Content and raises Spin; it keeps no number of its
            // own. The current transparency is therefore held as the value in Content, starting
            // from DancerTransparency, and is read back on every spin.
            var spinnerDancerTransparency = new Xceed.Wpf.Toolkit.ButtonSpinner { Content = ChangedPdfOptions.DancerTransparency };
            spinnerDancerTransparency.Spin += ((object sender, Xceed.Wpf.Toolkit.SpinEventArgs args) =>
            {
                // The unboxing cast requires Content to hold a decimal, which both the start value
                // and every later spin put there.
                decimal current = (decimal)spinnerDancerTransparency.Content;
                // Each spin moves the value by 0.01, and the result is clamped to the range 0.0 to
                // 0.9. For example, 0.45 up gives 0.46, 0.90 up gives 0.91 and is clamped to 0.9,
                // and 0.00 down gives -0.01 and is clamped to 0.0.
                if (args.Direction == Xceed.Wpf.Toolkit.SpinDirection.Increase)
                {
                    current += 0.01m;
                    if (current > 0.9m)
                    {
                        current = 0.9m;
                    }
                }
                else
                {
                    current -= 0.01m;
                    if (current < 0.0m)
                    {
                        current = 0.0m;
                    }
                }
                // The display and the option are both updated on every spin, so the number shown
                // always equals the stored transparency.
                spinnerDancerTransparency.Content = current;
                ChangedPdfOptions.DancerTransparency = current;
            });
            // The rows are placed in display order 0 to 4, each with its label in column 0 and its
            // control in column 1.
            floorGrid.AddInRow(0, 0, labelFrontTop, comboboxFrontTop);
            floorGrid.AddInRow(1, 0, labelCenterLines, comboboxCenterLines);
            floorGrid.AddInRow(2, 0, labelFloorGrid, checkboxFloorGrid);
            floorGrid.AddInRow(3, 0, labelPositionAtSide, checkboxPositionAtSide);
            floorGrid.AddInRow(4, 0, labelDancerTransparency, spinnerDancerTransparency);
            /*
             * End Dancer transparency
             */

            foreach (FrameworkElement fe in floorGrid.Children)
            {
                // Same spacing pass as the Layout tab: 8 below every child and 20 to the right of
                // each Label.
                fe.Margin = new Thickness { Left = fe.Margin.Left, Top = fe.Margin.Top, Right = fe.GetType() == typeof(Label) ? 20.0 : fe.Margin.Right, Bottom = 8 };
            }
            var floorScroller = new ScrollViewer
            {
                Content = floorGrid
            };
            return floorScroller;
        }

        /*
         * Positions
         */
        private UIElement PositionsConfig()
        {
            // Builds the positions tab with six rows: which position lists to show (row 0), their
            // sort order (row 1), horizontal and vertical format (rows 2 and 3), and colouring for
            // gentlemen and for ladies (rows 4 and 5). The rows are built out of display order
            // because the row 0 handler changes the controls of rows 1 to 3, so their variables
            // must already be declared when it is written.
            var positionGrid = new Grid();
            positionGrid.AddRowDefinitions(6);
            positionGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            positionGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            /*
             * Vertical position format
             */
            var labelPositionsFormatVertical = new Label { Content = ResourceLibrary.Resources.VertikalesPositionsformat };     // create label in code
            var comboboxPositionsFormatVertical = new ComboBox();
            // The vertical list holds the two coordinate styles it shares with the horizontal
            // list, then four vertical direction styles in lower and upper case, before and after.
            var positionFormatsVertical = new List<MyComboboxItem>
                {
                    new MyComboboxItem(PdfOptions.PositionFormat.CoordinatesWithSign, ResourceLibrary.Resources.KoordinatenMitVorzeichen525),
                    new MyComboboxItem(PdfOptions.PositionFormat.CoordinatesWithoutSign, ResourceLibrary.Resources.KoordinatenOhneVorzeichen525),
                    new MyComboboxItem(PdfOptions.PositionFormat.VerticalDirectionLowerCaseBack, ResourceLibrary.Resources.RichtungKleinDahinter525Vo),
                    new MyComboboxItem(PdfOptions.PositionFormat.VerticalDirectionLowerCaseFront, ResourceLibrary.Resources.RichtungKleinDavorVo525),
                    new MyComboboxItem(PdfOptions.PositionFormat.VerticalDirectionUpperCaseBack, ResourceLibrary.Resources.RichtungGroßDahinter525Vo),
                    new MyComboboxItem(PdfOptions.PositionFormat.VerticalDirectionUpperCaseFront, ResourceLibrary.Resources.RichtungGroßDavorVo525)
                };
            positionFormatsVertical.ForEach((item) =>
            {
                comboboxPositionsFormatVertical.Items.Add(item);
            });
            comboboxPositionsFormatVertical.SelectedValuePath = "Value";
            // The initial selection is the stored vertical format, found by value through
            // SelectedValuePath.
            comboboxPositionsFormatVertical.SelectedValue = ChangedPdfOptions.PositionFormatStringVertical;
            comboboxPositionsFormatVertical.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.PositionFormatStringVertical = (PdfOptions.PositionFormat)comboboxPositionsFormatVertical.SelectedValue;
            };
            // Hidden rather than Collapsed keeps the control's space in the grid, so rows do not
            // shift when the list choice changes. At start, the control is hidden only when no
            // position lists are shown.
            comboboxPositionsFormatVertical.Visibility = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? Visibility.Hidden : Visibility.Visible;
            // Placed in row 3, below the horizontal format in row 2.
            positionGrid.AddInRow(3, 0, labelPositionsFormatVertical, comboboxPositionsFormatVertical);
            /*
             * End Vertical position format
             */

            /* 
             * Horizontal position format
             */
            var labelPositionsFormatHorizontal = new Label { Content = ResourceLibrary.Resources.HorizontalesPositionsformat };     // create label in code
            var comboboxPositionsFormatHorizontal = new ComboBox();
            // Built the same way as the vertical list, but its four direction styles are the
            // Horizontal enum values.
            var positionFormatsHorizontal = new List<MyComboboxItem>
                {
                    new MyComboboxItem(PdfOptions.PositionFormat.CoordinatesWithSign, ResourceLibrary.Resources.KoordinatenMitVorzeichen525),
                    new MyComboboxItem(PdfOptions.PositionFormat.CoordinatesWithoutSign, ResourceLibrary.Resources.KoordinatenOhneVorzeichen525),
                    new MyComboboxItem(PdfOptions.PositionFormat.HorizontalDirectionLowerCaseBack, ResourceLibrary.Resources.RichtungKleinDahinter525Re),
                    new MyComboboxItem(PdfOptions.PositionFormat.HorizontalDirectionLowerCaseFront, ResourceLibrary.Resources.RichtungKleinDavorRe525),
                    new MyComboboxItem(PdfOptions.PositionFormat.HorizontalDirectionUpperCaseBack, ResourceLibrary.Resources.RichtungGroßDahinter525Re),
                    new MyComboboxItem(PdfOptions.PositionFormat.HorizontalDirectionUpperCaseFront, ResourceLibrary.Resources.RichtungGroßDavorRe525)
                };
            positionFormatsHorizontal.ForEach((item) =>
            {
                comboboxPositionsFormatHorizontal.Items.Add(item);
            });
            comboboxPositionsFormatHorizontal.SelectedValuePath = "Value";
            comboboxPositionsFormatHorizontal.SelectedValue = ChangedPdfOptions.PositionFormatStringHorizontal;
            comboboxPositionsFormatHorizontal.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.PositionFormatStringHorizontal = (PdfOptions.PositionFormat)comboboxPositionsFormatHorizontal.SelectedValue;
            };
            comboboxPositionsFormatHorizontal.Visibility = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? Visibility.Hidden : Visibility.Visible;
            positionGrid.AddInRow(2, 0, labelPositionsFormatHorizontal, comboboxPositionsFormatHorizontal);
            /*
             * End Horizontal position format
             */

            /*
             * Position Order
             */
            var labelPositionsOrder = new Label { Content = ResourceLibrary.Resources.PositionsreihenfolgeSortiertNach };     // create label in code
            var comboboxPositionsOrder = new ComboBox();
            // Nine sort orders, listed by hand. Their order in the box follows this list, not the
            // enum.
            var positionOrders = new List<MyComboboxItem>
                {
                    new MyComboboxItem(PdfOptions.PositionOrders.TopToBottom, ResourceLibrary.Resources.PositionVonHintenNachVorne),
                    new MyComboboxItem(PdfOptions.PositionOrders.BottomToTop, ResourceLibrary.Resources.PositionVonVorneNachHinten),
                    new MyComboboxItem(PdfOptions.PositionOrders.LeftToRight, ResourceLibrary.Resources.PositionVonLinksNachRechts),
                    new MyComboboxItem(PdfOptions.PositionOrders.RightToLeft, ResourceLibrary.Resources.PositionVonRechtsNachLinks),
                    new MyComboboxItem(PdfOptions.PositionOrders.Alphabetic, ResourceLibrary.Resources.NameAlphabetisch),
                    new MyComboboxItem(PdfOptions.PositionOrders.AlphabeticReverse, ResourceLibrary.Resources.NameUmgekehrtAlphabetisch),
                    new MyComboboxItem(PdfOptions.PositionOrders.FrontToNearest, ResourceLibrary.Resources.PositionVonVorneZumJeweisNächstem),
                    new MyComboboxItem(PdfOptions.PositionOrders.FromImageMid, ResourceLibrary.Resources.PositionVomBildmittelpunktNachAußen),
                    new MyComboboxItem(PdfOptions.PositionOrders.ToImageMid, ResourceLibrary.Resources.PositionVonAußenZumBildmittelpunkt)
                };
            positionOrders.ForEach((item) =>
            {
                comboboxPositionsOrder.Items.Add(item);
            });
            comboboxPositionsOrder.SelectedValuePath = "Value";
            comboboxPositionsOrder.SelectedValue = ChangedPdfOptions.PositionsOrder;
            comboboxPositionsOrder.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.PositionsOrder = (PdfOptions.PositionOrders)comboboxPositionsOrder.SelectedValue;
            };
            // Uses the same rule as the two format boxes: hidden at start only when
            // ShowPositionBox is None.
            comboboxPositionsOrder.Visibility = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? Visibility.Hidden : Visibility.Visible;
            positionGrid.AddInRow(1, 0, labelPositionsOrder, comboboxPositionsOrder);
            /*
             * End Position Order
             */

            /*
             * Position Textboxes
             */
            var labelPositionTextBoxes = new Label { Content = ResourceLibrary.Resources.Positionslisten };     // create label in code
            var comboboxPositionTextBoxes = new ComboBox();
            // Four choices: both, gentlemen only, ladies only, or none.
            var positionTextBoxes = new List<MyComboboxItem>
                {
                    new MyComboboxItem(PdfOptions.ShowPositionBoxes.Both, ResourceLibrary.Resources.FürDamenUndHerrenAnzeigen),
                    new MyComboboxItem(PdfOptions.ShowPositionBoxes.Gentleman, ResourceLibrary.Resources.NurFürHerrenAnzeigen),
                    new MyComboboxItem(PdfOptions.ShowPositionBoxes.Lady, ResourceLibrary.Resources.NurFürDamenAnzeigen),
                    new MyComboboxItem(PdfOptions.ShowPositionBoxes.None, ResourceLibrary.Resources.NichtAnzeigen)
                };
            positionTextBoxes.ForEach((item) =>
            {
                comboboxPositionTextBoxes.Items.Add(item);
            });
            comboboxPositionTextBoxes.SelectedValuePath = "Value";
            comboboxPositionTextBoxes.SelectedValue = ChangedPdfOptions.ShowPositionBox;
            // Besides storing the choice, this handler keeps rows 1 to 3 in step with it. With
            // None, the order box and both format boxes are hidden and their labels disabled; any
            // other choice shows and enables them. For example, switching from Both to None hides
            // three comboboxes and greys three labels, and switching back restores them.
            comboboxPositionTextBoxes.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.ShowPositionBox = (PdfOptions.ShowPositionBoxes)comboboxPositionTextBoxes.SelectedValue;
                comboboxPositionsOrder.Visibility = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? Visibility.Hidden : Visibility.Visible;
                labelPositionsOrder.IsEnabled = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? false : true;
                comboboxPositionsFormatHorizontal.Visibility = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? Visibility.Hidden : Visibility.Visible;
                labelPositionsFormatHorizontal.IsEnabled = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? false : true;
                comboboxPositionsFormatVertical.Visibility = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? Visibility.Hidden : Visibility.Visible;
                labelPositionsFormatVertical.IsEnabled = ChangedPdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None ? false : true;
            };
            // Row 0 sits at the top, although it is built last among the rows it controls.
            positionGrid.AddInRow(0, 0, labelPositionTextBoxes, comboboxPositionTextBoxes);
            /*
             * End Position Textboxes
             */

            /*
             * Colorize for gentleman
             */
            var labelPositionColorizeMen = new Label { Content = ResourceLibrary.Resources.FarbigePositionsangabeFürHerren };
            var checkBoxPositionColorizeMen = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            // Colouring for gentlemen and colouring for ladies are independent checkboxes, each
            // written straight to its own option.
            checkBoxPositionColorizeMen.IsChecked = ChangedPdfOptions.PositionColorizeGentleman;
            checkBoxPositionColorizeMen.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PositionColorizeGentleman = false;
            };
            checkBoxPositionColorizeMen.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PositionColorizeGentleman = true;
            };
            // Row 4, directly below the vertical format row.
            positionGrid.AddInRow(4, 0, labelPositionColorizeMen, checkBoxPositionColorizeMen);
            /*
             * End Colorize for gentleman
             */

            /*
             * Colorize for lady
             */
            var labelPositionColorizeLady = new Label { Content = ResourceLibrary.Resources.FarbigePositionsangabeFürDamen };
            var checkBoxPositionColorizeLady = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            checkBoxPositionColorizeLady.IsChecked = ChangedPdfOptions.PositionColorizeLady;
            checkBoxPositionColorizeLady.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PositionColorizeLady = false;
            };
            checkBoxPositionColorizeLady.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.PositionColorizeLady = true;
            };
            // Row 5, the last of the six rows defined at the start of the method.
            positionGrid.AddInRow(5, 0, labelPositionColorizeLady, checkBoxPositionColorizeLady);
            /*
             * End Colorize for lady
             */

            foreach (FrameworkElement fe in positionGrid.Children)
            {
                // Same spacing pass as the other tabs, run after all six rows are filled.
                fe.Margin = new Thickness { Left = fe.Margin.Left, Top = fe.Margin.Top, Right = fe.GetType() == typeof(Label) ? 20.0 : fe.Margin.Right, Bottom = 8 };
            }
            var positionScroller = new ScrollViewer
            {
                Content = positionGrid,
            };
            return positionScroller;
        }

        /*
         * Steps
         */
        private UIElement StepsConfig()
        {
            // Builds the steps list tab with three rows: which step remarks to show, and whether
            // to draw the lines from the last position and to the next position.
            var stepsGrid = new Grid();
            stepsGrid.AddRowDefinitions(3);
            stepsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(0, GridUnitType.Auto) });
            stepsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            /*
             * Step textboxes
             */
            var labelStepTextBoxes = new Label { Content = ResourceLibrary.Resources.SchrittlisteBemerkungen };     // create label in code
            var comboboxStepTextBoxes = new ComboBox();
            // The remark choices are previous and following, previous only, following only, or
            // none, each bound to a StepTextBoxOption value.
            var stepTextChoices = new List<MyComboboxItem>
                {
                    new MyComboboxItem(PdfOptions.StepTextBoxOption.Both, ResourceLibrary.Resources.VorhergehendeUndFolgendeAnzeigen),
                    new MyComboboxItem(PdfOptions.StepTextBoxOption.Before, ResourceLibrary.Resources.NurVorhergehendeAnzeigen),
                    new MyComboboxItem(PdfOptions.StepTextBoxOption.After, ResourceLibrary.Resources.NurFolgendeAnzeigen),
                    new MyComboboxItem(PdfOptions.StepTextBoxOption.None, ResourceLibrary.Resources.NichtAnzeigen)
                };
            stepTextChoices.ForEach((item) =>
            {
                comboboxStepTextBoxes.Items.Add(item);
            });
            comboboxStepTextBoxes.SelectedValuePath = "Value";
            // The initial selection is set by value before the handler is hooked, so loading does
            // not write back.
            comboboxStepTextBoxes.SelectedValue = ChangedPdfOptions.StepTextBoxes;
            comboboxStepTextBoxes.SelectionChanged += (object sender, SelectionChangedEventArgs args) =>
            {
                ChangedPdfOptions.StepTextBoxes = (PdfOptions.StepTextBoxOption)comboboxStepTextBoxes.SelectedValue;
            };
            /*
            * End Step textboxes
            */

            /*
             * Connection from last step
             */
            var labelConnectionFromLast = new Label { Content = ResourceLibrary.Resources.LinieVonDerLetztenPosition };
            var checkboxConnectionFromLast = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            // Checked is hooked before Unchecked here, the reverse of the other tabs. The order
            // has no effect, because each handler sets a fixed value.
            checkboxConnectionFromLast.IsChecked = ChangedPdfOptions.showLineFromLast;
            checkboxConnectionFromLast.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.showLineFromLast = true;
            };
            checkboxConnectionFromLast.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.showLineFromLast = false;
            };
            /*
            * End Connection from last step
            */

            /*
             * Connection to next step
             */
            var labelConnectionToNext = new Label { Content = ResourceLibrary.Resources.LinieZurNächstenPosition };
            var checkboxConnectionToNext = new CheckBox
            {
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(10, 2, 0, 0)
            };
            // The line to the next position follows the same pattern for showLineToNext.
            checkboxConnectionToNext.IsChecked = ChangedPdfOptions.showLineToNext;
            checkboxConnectionToNext.Checked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.showLineToNext = true;
            };
            checkboxConnectionToNext.Unchecked += (object sender, RoutedEventArgs args) =>
            {
                ChangedPdfOptions.showLineToNext = false;
            };
            /*
            * End Connection to next step
            */

            stepsGrid.AddInRow(0, 0, labelStepTextBoxes, comboboxStepTextBoxes);
            // Rows 1 and 2 hold the two line checkboxes below the remarks box in row 0.
            stepsGrid.AddInRow(1, 0, labelConnectionFromLast, checkboxConnectionFromLast);
            stepsGrid.AddInRow(2, 0, labelConnectionToNext, checkboxConnectionToNext);

            foreach (FrameworkElement fe in stepsGrid.Children)
            {
                // Same spacing pass as the other tabs: 8 below every child and 20 to the right of
                // each Label.
                fe.Margin = new Thickness { Left = fe.Margin.Left, Top = fe.Margin.Top, Right = fe.GetType() == typeof(Label) ? 20.0 : fe.Margin.Right, Bottom = 8 };
            }
            var stepsScroller = new ScrollViewer
            {
                Content = stepsGrid,
            };
            // Returned wrapped in a ScrollViewer, like the other three tabs.
            return stepsScroller;
        }
    }
}
