/*
 * Shows a borderless, topmost startup window with a banner, the version, a link, the license
 * status, a random tip and instructions. A DispatcherTimer, started when the window is
 * initialized, closes it after 10 seconds. Only when the license check passes can a mouse click
 * anywhere on the window close it early. Clicking the link opens it and marks the event handled,
 * so the click does not also close the window.
 */
using ChoreoMasterSettings;
using ChoreoMasterMobile.Helper;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace ChoreoMasterMobile.UI
{         
    public class SplashWindow : Window
    {
        public SplashWindow()
        {
            // Checked once; the result decides both early closing and which labels and
            // instructions appear below.
            var isLicensed = LicenseWindows.VerifyData(Settings.Default.LicenseName, Settings.Default.LicenseKey);

            if (isLicensed)
            {
                this.MouseDown += ( object sender, MouseButtonEventArgs args ) =>
                {
                    // The handler already runs on the UI thread, so Invoke runs the close
                    // synchronously.
                    this.Dispatcher.Invoke( new Action( ( ) =>
                    {
                        this.Close( );
                    } ) );
                };
            }
            
            var resourceDictionary = new ResourceDictionary( );
            // The style and brush keys looked up below come from this dictionary, so it must be
            // loaded first.
            resourceDictionary.Source = new Uri( "UI\\Resources\\DictionaryOptionsWindow.xaml", UriKind.Relative );
            Resources = resourceDictionary;

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            Background = (Brush) resourceDictionary[ "DevConGreen" ];
            Width = 865;
            Height = 640;

            var container = new StackPanel
            {
                Orientation = Orientation.Vertical,
                Background = Brushes.White
            };

            var logoBorder = new Border( )
            {
                Margin = new Thickness( 10, 10, 10, 20 ),
                Child = new Image
                {
                    Source = ResourceHelper.LoadBitmapFromResource( "UI/Resources/cm_banner_big.png" ),
                    Margin = new Thickness( 10 ),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Top
                }
            };
            container.Children.Add( logoBorder );

            // Inserts the executing assembly's version into the localized format string.
            string version = String.Format( ResourceLibrary.Resources.Version0, Assembly.GetExecutingAssembly( ).GetName( ).Version );
            container.Children.Add( new Label
            {
                Content = version,
                Style = (Style)resourceDictionary["boldGreenLabel"],
            } );

            var linkLabel = new Label
            {
                Content = "www.dance-planner.example",
                Style = (Style)resourceDictionary["linkLabel"],
                Margin = new Thickness( 0,0,0,0 ),
            };
            linkLabel.MouseDown += ( object sender, MouseButtonEventArgs args ) =>
            {
                Process.Start( "http://dance-planner.example/" );
                // Marking the event handled stops it from bubbling to the window's click-to-close
                // handler.
                args.Handled = true;
            };
            container.Children.Add( linkLabel );

            // The same timeout applies whether or not the program is licensed; without a license,
            // waiting is the only way to close the window.
            TimeSpan closeTimeout = TimeSpan.FromSeconds( 10 );

            if (isLicensed == true)
            {
                container.Children.Add( new Label
                {
                    Content = String.Format( ResourceLibrary.Resources.LizensiertFür0, Settings.Default.LicenseName ),
                    Style = (Style)resourceDictionary["boldGreenLabel"],
                    Margin = new Thickness( 0, 0, 0, 20 ),
                } );
            }
            else
            {
                container.Children.Add( new Label
                {
                    Content = ResourceLibrary.Resources.UnlizensiertEineLizenzGibtEsAufChoreomasterDe,
                    Style = (Style)resourceDictionary["normalRedLabel"],
                } );
            }

            Initialized += ( object sender, EventArgs args ) =>
            {
                // A new timer is started each time Initialized fires.
                var timer = new DispatcherTimer( ) { Interval = closeTimeout };
                timer.Tick += TimerTick;
                timer.Start( );
            };

            // add tip
            container.Children.Add( new Label
            {
                Content = ResourceLibrary.Resources.Tipp,
                Style = (Style)resourceDictionary["boldGreenLabel"],
                Margin = new Thickness(0, 10, 0, 0)
            } );

            // Next(Count) picks an index from 0 to Count-1; AccessText treats an underscore in the
            // tip as an access-key marker.
            container.Children.Add( new Label
            {
                Content = new AccessText() { Text = TricksWindow.Tricks[ new Random( ).Next( TricksWindow.Tricks.Count ) ], TextWrapping = TextWrapping.WrapWithOverflow, TextAlignment = TextAlignment.Center },
                Style = (Style)resourceDictionary["normalGreenLabel"],
                Margin = new Thickness( 0, 0, 0, 10 )
            } );

            // add instructions
            if (isLicensed == true)
            {
                container.Children.Add( new Label
                {
                    Content = ResourceLibrary.Resources.ZumFortfahrenKlicken,
                    Style = (Style)resourceDictionary["normalGreenLabel"],
                } );
            }
            else
            {
                container.Children.Add( new Label
                {
                    Content = ResourceLibrary.Resources.BitteKurzWartenMitLizenzNichtNötig,
                    Style = (Style)resourceDictionary["normalRedLabel"],
                } );
            }
            this.Content = container;
        }

        /// <summary>
        /// The timer is stopped and unhooked before closing, so this handler runs only once.
        /// </summary>
        void TimerTick( object sender, EventArgs e )
        {
            var timer = (DispatcherTimer)sender;
            timer.Stop( );
            timer.Tick -= TimerTick;
            Close( );
        }
    }
}
