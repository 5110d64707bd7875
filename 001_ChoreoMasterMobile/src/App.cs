using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using ChoreoMasterMobile.Helper;
using ChoreoMasterMobile.UI;
using PdfSharp.Fonts;
using Settings = ChoreoMasterSettings.Settings;

namespace ChoreoMasterMobile
{
    /// <summary>
    /// The program's start: language, resources and fonts, the splash window, then the main window
    /// (with the .choreo file given on the command line, if any).
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The store keeps the settings per version: a new version takes over the last one's.
            if (Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }

            // The UI texts are read in the chosen language from the first window on.
            var culture = new CultureInfo(Settings.Default.Language);
            Thread.CurrentThread.CurrentUICulture = culture;
            ResourceLibrary.Resources.Culture = culture;

            // PDFsharp finds no font by itself; PdfCreator's fonts are created on its first use.
            GlobalFontSettings.FontResolver = new PdfFontResolver();

            // The splash is the first window; closing it must not end the program.
            var app = new App { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("UI/Resources/ApplicationResources.xaml", UriKind.Relative) });

            new SplashWindow().ShowDialog();

            var mainWindow = new MainWindow();
            app.MainWindow = mainWindow;
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            if (args.Length > 0 && File.Exists(args[0]))
            {
                mainWindow.Open(args[0]);
            }
            app.Run(mainWindow);
        }
    }
}
