/*
 * Shows the owner's current license text and lets the user enter or remove a license made of a
 * name and a signed key. VerifyData checks the pair by verifying the key as an RSA signature over
 * the name's UTF-8 bytes, using the embedded public key. After a successful entry or a removal,
 * the owner's License text and the saved settings are updated and the user is warned to restart.
 * The owner's License is both read to decide which controls to offer and written back. The frame,
 * sizing, dragging and close button are set up as in InfoWindow, but the button here is labelled
 * as closing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using Xceed.Wpf.Toolkit;
using System.Windows.Controls;
using System.Windows.Input;
using ChoreoMasterMobile.Helper;
using System.Windows.Media;
using System.Deployment.Application;
using System.Security.Cryptography;
using System.Security;

namespace ChoreoMasterMobile.UI
{
    public class LicenseWindows : Window
    {
        /// <summary>
        /// RSA public key in XML form, with only a modulus and an exponent. VerifyData uses it to
        /// check signatures, and it holds no private part with which keys could be made.
        /// </summary>
        private const string publicKeyXml = "<RSAKeyValue><Modulus>x41XYwPEWARds2/0vAU5X7Yk5EtHXoegfC8kfLI3dgMlcWQadf2GZDnXdER6o1JFuPl8Q8D+pXfGP2HzxRlT8/gXzvByNNlWd5/qp0Q1PapNIEkTlPEAYIIH/DpZqh0wNBMSGBzLp46ehcItAAAIBV/JWGnLCTle86+DhuKxiP1vhyjxq5DhKEMUcCxRpjfwFugB584hYizskaEyMEmgDyJ6ORmCKOdUiDXTV8O7FIvsFVrhs7k35yM3BCfJDZTjEdi7WHzQ2lXPuU0WPn71CROEaaaivYtmyy1ccrRnM/AKNGLJOMK6fLuQ8sw5Wxw6zDVlxMiluKxirg/kV+YyuQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        public LicenseWindows(MainWindow mainWindow)
        {
            this.Title = ResourceLibrary.Resources.Info;
            this.Owner = mainWindow;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The size is capped the same way as in InfoWindow: the smaller of the owner's actual
            // size and 865 by 640.
            this.Width = mainWindow.ActualWidth < 865d ? mainWindow.ActualWidth : 865d;
            this.Height = mainWindow.ActualHeight < 640d ? mainWindow.ActualHeight : 640d;
            myResourceDictionary = new ResourceDictionary();
            myResourceDictionary.Source = new Uri(@"UI\Resources\DictionaryOptionsWindow.xaml", UriKind.Relative);
            this.Resources = myResourceDictionary;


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

            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            mainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            //Der Layoutbereich der StackPanel, im dem letztendlich alle Daten/Labels etc. vertikal hineingeschrieben werden.
            StackPanel infoPanel = new StackPanel()
            {
                Orientation = Orientation.Vertical,
                Background = Brushes.White
            };
            infoPanel.MouseDown += (object sender, MouseButtonEventArgs args) =>
            {
                if (args.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            };


            // This label shows the current license text, and after a failed entry it also shows
            // the error message.
            Label info = new Label
            {
                Content = mainWindow.License,
                HorizontalContentAlignment = HorizontalAlignment.Center
            };

            Button change = new Button
            {
                Content = ResourceLibrary.Resources.Ändern
            };

            // The name box, key box and both key buttons start collapsed. Only the change button
            // is visible until it is clicked.
            WatermarkTextBox name = new WatermarkTextBox
            {
                Watermark = ResourceLibrary.Resources.Name,
                Width = 200,
                Margin = new Thickness(0, 5, 0, 5),
                Visibility = Visibility.Collapsed
            };


            WatermarkTextBox key = new WatermarkTextBox
            {
                Watermark = ResourceLibrary.Resources.Schlüssel,
                Width = 400,
                Margin = new Thickness(0, 0, 0, 5),
                Visibility = Visibility.Collapsed
            };
            Button useKey = new Button
            {
                Content = ResourceLibrary.Resources.Eintragen,
                Visibility = Visibility.Collapsed
            };
            Button removeKey = new Button
            {
                Content = ResourceLibrary.Resources.LizenzLöschen,
                Visibility = Visibility.Collapsed
            };
            // Reveals the inputs. The remove button appears only when License differs from the
            // localized unlicensed text, so this exact string comparison is what separates
            // licensed from unlicensed.
            change.Click += (object sender, RoutedEventArgs args) =>
            {
                List<FrameworkElement> l = new List<FrameworkElement>() { name, key, useKey };
                foreach (FrameworkElement fe in l)
                {
                    fe.Visibility = Visibility.Visible;
                }
                if(mainWindow.License != ResourceLibrary.Resources.UnlizensiertEineLizenzGibtEsAufChoreomasterDe)
                {
                    removeKey.Visibility = Visibility.Visible;
                }
            };
            useKey.Click += (object sender, RoutedEventArgs args) =>
            {
                // The name is trimmed and written back before verification, so the checked name
                // and the saved name match. For example, " abc " is verified and stored as "abc".
                name.Text = name.Text.Trim();
                if (VerifyData(name.Text, key.Text))
                {
                    // License becomes the localized licensed-for text with the name inserted. The
                    // change handler later compares this string against the unlicensed text.
                    mainWindow.License = String.Format(ResourceLibrary.Resources.LizensiertFür0, name.Text);
                    info.Content = mainWindow.License;
                    // The name and the key are saved together, and Save persists them at once.
                    ChoreoMasterSettings.Settings.Default.LicenseName = name.Text;
                    ChoreoMasterSettings.Settings.Default.LicenseKey = key.Text;
                    ChoreoMasterSettings.Settings.Default.Save();
                    List<FrameworkElement> l = new List<FrameworkElement>() { name, key, useKey };
                    foreach (FrameworkElement fe in l)
                    {
                        fe.Visibility = Visibility.Collapsed;
                    }
                    // The restart warning is shown after the change has been saved, so dismissing
                    // it does not undo anything.
                    MessageBoxEx.Show(this, ResourceLibrary.Resources.ZumÜbernehmenDerEinstellungenMussDasProgrammNeuGestartetWerden, ResourceLibrary.Resources.NeuStarten, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // On failure nothing is saved, the inputs stay open for another try, and the
                    // label shows the error text above the license that is still in force.
                    info.Content = String.Format(ResourceLibrary.Resources.FehlerAufgetreten01, Environment.NewLine, mainWindow.License);
                }
            };
            removeKey.Click += (object sender, RoutedEventArgs args) =>
            {
                // Removal puts back the unlicensed text, clears both text boxes and both saved
                // settings to empty strings, and saves.
                mainWindow.License = ResourceLibrary.Resources.UnlizensiertEineLizenzGibtEsAufChoreomasterDe;
                info.Content = mainWindow.License;
                name.Text = "";
                key.Text = "";
                ChoreoMasterSettings.Settings.Default.LicenseName = "";
                ChoreoMasterSettings.Settings.Default.LicenseKey = "";
                ChoreoMasterSettings.Settings.Default.Save();
                List<FrameworkElement> l = new List<FrameworkElement>() { name, key, useKey };
                foreach (FrameworkElement fe in l)
                {
                    fe.Visibility = Visibility.Collapsed;
                }
                MessageBoxEx.Show(this, ResourceLibrary.Resources.ZumÜbernehmenDerEinstellungenMussDasProgrammNeuGestartetWerden, ResourceLibrary.Resources.NeuStarten, MessageBoxButton.OK, MessageBoxImage.Warning);
            };
            // The controls are added in display order, with the label first and the remove button
            // last.
            StackPanelHelper.Add(infoPanel, info, change, name, key, useKey, removeKey);

            Border informationBorder = new Border
            {
                Background = Brushes.White,
                Margin = new Thickness(10),
                Child = infoPanel
            };

            ScrollViewer viewBox = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = informationBorder };
            GridHelper.AddInRow(mainGrid, 0, 0, viewBox);


            Button okButton = new Button()
            {
                Content = ResourceLibrary.Resources.Schließen,
                Style = myResourceDictionary["okButton"] as Style,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(0, 5, 20, 5)
            };

            okButton.Click += (object sender, RoutedEventArgs args) =>
            {
                DialogResult = true;
            };
            GridHelper.AddInRow(mainGrid, 1, 0, okButton);

        }

        /// <summary>
        /// Returns true only when key decodes from Base64 and is a valid SHA-512 RSA signature of
        /// the exact UTF-8 bytes of name. Any exception, such as malformed Base64, a null argument
        /// or a key that fails to load, is caught and reported as false.
        /// </summary>
        public static bool VerifyData(string name, string key)
        {
            bool success = false;
            using (var rsa = new RSACryptoServiceProvider())
            {
                try
                {
                    rsa.FromXmlString(publicKeyXml);

                    var encoder = new UTF8Encoding();
                    // Case and whitespace matter, so "abc" and "ABC" produce different bytes and
                    // only the one that was signed verifies.
                    byte[] bytesToVerify = encoder.GetBytes(name);
                    // The key text is the signature itself. A string that is not valid Base64
                    // throws FormatException here and ends in the catch.
                    byte[] signedBytes = Convert.FromBase64String(key);
                    using (var sha = new SHA512Managed())
                    {
                        sha.ComputeHash(signedBytes);
                        // MapNameToOID supplies the SHA-512 identifier. The provider then hashes
                        // bytesToVerify with SHA-512 and checks that hash against signedBytes
                        // using the public modulus and exponent.
                        success = rsa.VerifyData(bytesToVerify, CryptoConfig.MapNameToOID("SHA512"), signedBytes);
                    }
                }
                catch
                {
                    success = false;
                }
                finally
                {
                    // Clearing PersistKeyInCsp keeps the imported key from being left in a key
                    // container once the provider is disposed.
                    rsa.PersistKeyInCsp = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Filled once in the constructor, and used there for the border, grid and button styles.
        /// </summary>
        private ResourceDictionary myResourceDictionary;
    }
}
