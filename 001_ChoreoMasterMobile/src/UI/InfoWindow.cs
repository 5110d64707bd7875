/*
 * Builds an About dialog entirely in code. It is a borderless window centred on its owner, capped
 * at the owner's current size, and shows a logo, the product name, a version line with a build
 * timestamp rebuilt from the assembly version, two mail labels and a web link above a close
 * button. The constructor does all the work in order: it computes the timestamp first, then loads
 * the resource dictionary that every later style and brush lookup depends on. The content sits in
 * a scrollable white panel in the grid's star-sized first row, and the button sits in an
 * auto-sized second row.
 */
using System;
using System.Windows;
using Xceed.Wpf.Toolkit;
using System.Windows.Controls;
using System.Windows.Input;
using ChoreoMasterMobile.Helper;
using System.Windows.Media;
using System.Diagnostics;
using System.Reflection;
using System.Deployment.Application;

namespace ChoreoMasterMobile.UI
{
    public class InfoWindow : Window
    {
        /// <summary>
        /// The owner should already be laid out, because ActualWidth and ActualHeight are zero
        /// before layout and would shrink this dialog to nothing.
        /// </summary>
        public InfoWindow(MainWindow mainWindow)
        {
            this.Title = ResourceLibrary.Resources.Info;
            this.Owner = mainWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Each dimension is the smaller of the owner's actual size and a fixed cap. An owner
            // 700 wide gives 700 and one 1200 wide gives 865, and height works the same way with
            // 640.
            this.Width = mainWindow.ActualWidth < 865d ? mainWindow.ActualWidth : 865d;
            this.Height = mainWindow.ActualHeight < 640d ? mainWindow.ActualHeight : 640d;

            //Kompilationsdatum
            Version assVersion = Assembly.GetExecutingAssembly().GetName().Version;
            // The compile time is rebuilt from the four version parts: Major is an offset added to
            // a fixed base year, and Minor is used directly as the month.
            int Year = 2015 + assVersion.Major;
            int Month = assVersion.Minor;
            // The day is Build with its last three digits cut off, so Build 12345 gives "12" and
            // day 12. A Build of three digits leaves an empty string that int.Parse rejects, and
            // one of fewer digits makes Substring throw.
            int Days = int.Parse(assVersion.Build.ToString().Substring(0, assVersion.Build.ToString().Length - 3));
            // Revision times 1.5 is taken as seconds and split into time-of-day parts, so Revision
            // 20000 gives 30000 s, which is 8 h 20 min 0 s. The TimeSpan's Days part is dropped,
            // so Revision 65535 gives 98302.5 s and Hours 3 rather than 27.
            int Hours = TimeSpan.FromSeconds(assVersion.Revision * 1.5).Hours;
            int Minutes = TimeSpan.FromSeconds(assVersion.Revision * 1.5).Minutes;
            int Seconds = TimeSpan.FromSeconds(assVersion.Revision * 1.5).Seconds;
            // The parts are treated as UTC and shifted to local time for display. An impossible
            // month or day, such as Minor 13, makes the DateTime constructor throw.
            DateTime CompileDate = new DateTime(Year, Month, Days, Hours, Minutes, Seconds, DateTimeKind.Utc).ToLocalTime();

            // Every style and brush key below comes from this dictionary, so it must be loaded and
            // assigned first. A missing key yields null through the 'as' casts instead of an
            // exception.
            myResourceDictionary = new ResourceDictionary();
            myResourceDictionary.Source = new Uri(@"UI\Resources\DictionaryOptionsWindow.xaml", UriKind.Relative);
            this.Resources = myResourceDictionary;


            // Without the system title bar the window cannot be moved in the usual way, so the
            // content panel's DragMove handler below provides moving.
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;

            Grid windowGrid = new Grid();
            ResizeHelper.AddResizeHandler(windowGrid, this);
            this.BorderBrush = myResourceDictionary["DarkGrayPastel"] as Brush;
            this.BorderThickness = new Thickness(2);
            Grid mainGrid = new Grid
            {
                Style = myResourceDictionary["windowGrid"] as Style,
                Background = myResourceDictionary["MimeNoGreen"] as Brush
            };
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            windowGrid.Children.Add(mainGrid);
            this.Content = windowGrid;

            // The star row gives the scrollable content all the remaining height, and the auto row
            // is only as tall as the button.
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            //Der Layoutbereich der StackPanel, im dem letztendlich alle Daten/Labels etc. vertikal hineingeschrieben werden.
            StackPanel infoPanel = new StackPanel()
            {
                Orientation = Orientation.Vertical,
                Background = Brushes.White
            };

            Border imageBorder = new Border
            {
                Background = Brushes.White,
                Margin = new Thickness(10, 10, 10, 30),
                Child = new Image()
                {
                    Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/rentalix_mimeno_logo.png", null),
                    Margin = new Thickness(10),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Top
                }
            };
            // DragMove is only valid while the left button is held, hence the check. This lets the
            // user drag the borderless window by its content.
            infoPanel.MouseDown += (object sender, MouseButtonEventArgs args) =>
            {
                if (args.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            };

            infoPanel.Children.Add(imageBorder);

            //Wirft einige Labels in den STackpanel.
            infoPanel.Children.Add(new Label { Content = "ChoreoMaster", Style = myResourceDictionary["bigGreenLabel"] as Style });

            string version;
            // CurrentDeployment throws when the application was not network-deployed, so this
            // check chooses the source. Deployed copies show the deployment version, and all
            // others show the assembly version as a local build.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                version = String.Format(ResourceLibrary.Resources.Version0, ApplicationDeployment.CurrentDeployment.CurrentVersion);
            }
            else
            {
                version = String.Format(ResourceLibrary.Resources.LocalBuild0, Assembly.GetExecutingAssembly().GetName().Version);
            }
            // One localized format combines the version, a line break and the formatted compile
            // time into a single centred text.
            infoPanel.Children.Add(new Label { Content = new AccessText()
            {
                Text = String.Format(ResourceLibrary.Resources._01Vom2, version, Environment.NewLine, CompileDate.ToString("dd.MM.yyyy HH:mm:ss")), TextAlignment = TextAlignment.Center
            }, Style = myResourceDictionary["boldGreenLabel"] as Style });

            Label email1 = new Label { Content = ResourceLibrary.Resources.KontaktBrasafenZenredexSpRentalixDcDe, Style = myResourceDictionary["mailtoLabel"] as Style };
            email1.MouseDown += (object sender, MouseButtonEventArgs args) =>
            {
                Process.Start("mailto:dev1@studio.example?subject=ChoreoMaster&cc=dev2@studio.example");
                // Marking the event handled stops it from bubbling up to the panel's DragMove
                // handler, so a click opens the mail client without also starting a drag.
                args.Handled = true;
            };
            // Thickness is a struct, so the margin is rebuilt with 20 extra units above the first
            // mail label. The second label gets the same space below, which sets the pair apart
            // from the lines around it.
            email1.Margin = new Thickness
            {
                Left = email1.Margin.Left,
                Top = email1.Margin.Top + 20,
                Right = email1.Margin.Right,
                Bottom = email1.Margin.Bottom
            };
            infoPanel.Children.Add(email1);
            Label email2 = new Label { Content = ResourceLibrary.Resources.KontaktTelroliaRentalixDjRentalixDcDe, Style = myResourceDictionary["mailtoLabel"] as Style };
            email2.MouseDown += (object sender, MouseButtonEventArgs args) =>
            {
                Process.Start("mailto:dev2@studio.example?subject=ChoreoMaster&cc=dev1@studio.example");
                args.Handled = true;
            };
            email2.Margin = new Thickness
            {
                Left = email2.Margin.Left,
                Top = email2.Margin.Top,
                Right = email2.Margin.Right,
                Bottom = email2.Margin.Bottom + 20
            };
            infoPanel.Children.Add(email2);
            Label homepage = new Label { Content = "www.product.example", Style = myResourceDictionary["linkLabel"] as Style };
            homepage.MouseDown += (object sender, MouseButtonEventArgs args) =>
            {
                // Process.Start hands the address to the shell's default handler, and the event is
                // then handled for the same reason as the mail labels.
                Process.Start("http://product.example/");
                args.Handled = true;
            };
            infoPanel.Children.Add(homepage);

            Border informationBorder = new Border
            {
                Background = Brushes.White,
                Margin = new Thickness(10),
                Child = infoPanel
            };

            // The scroll bar appears only when the panel is taller than the star row, which
            // happens when the owner caps the height below 640.
            ScrollViewer viewBox = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = informationBorder };
            GridHelper.AddInRow(mainGrid, 0, 0, viewBox);


            Button okButton = new Button()
            {
                Content = ResourceLibrary.Resources.Okay,
                Style = myResourceDictionary["okButton"] as Style,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 5, 20, 5)
            };

            okButton.Click += (object sender, RoutedEventArgs args) =>
            {
                // Setting DialogResult closes a window opened with ShowDialog and returns true to
                // its caller. Assigning it on a window shown modelessly throws.
                DialogResult = true;
            };
            GridHelper.AddInRow(mainGrid, 1, 0, okButton);
        }

        /// <summary>
        /// Filled once in the constructor, and used there for every style and brush lookup.
        /// </summary>
        private ResourceDictionary myResourceDictionary;
    }
}
