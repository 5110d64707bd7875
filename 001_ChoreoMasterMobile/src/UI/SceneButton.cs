/*
 * Shows one scene of a choreography as a list item: a small floor preview with a dot per dancer,
 * an editable name, an optional timestamp and an A/B repeat mark. Initialize must run before any
 * button is refreshed, because Refresh reads the shared static brushes and would otherwise get
 * null. The constructor builds the layout and wires the rename and context-menu handlers, which
 * change the Scene and then ask the main window to redraw. It finishes by calling Refresh, which
 * redraws everything from the scene. RefreshTimestamp only re-checks whether this scene's time
 * comes after the times of all earlier scenes.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using System;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ChoreoMasterMobile.UI
{
    public class SceneButton : ListBoxItem
    {
        /// <summary>
        /// Public so that the main window's multi-select handlers can reach the Scene behind each
        /// selected button.
        /// </summary>
        public Scene scene { get; private set; }
        private Choreography choreo;

        private Grid contentGrid;

        /// <summary>
        /// Pixels per floor unit, chosen so that the larger floor side fits into 20 pixels; for a
        /// floor 10 wide and 8 deep, min(20/8, 20/10) gives 2.
        /// </summary>
        private double miniFloorRatio;
        private Canvas miniFloor;

        private TextBlock nameLabel;
        private TextBlock timestamp;
        private TextBox renameBox;
        private Image repeatImage;

        /// <summary>
        /// Shared by all buttons; the "flying" variants are used whenever scene.FixedPositions is
        /// false.
        /// </summary>
        private static Brush floorBrush;
        private static Brush flyingFloorBrush;
        private static Brush dancerBrush;
        private static Brush flyingDancerBrush;
        private static Brush nameBrush;
        private static Brush flyingNameBrush;

        public static void Initialize(Settings settings)
        {
            floorBrush = new SolidColorBrush(settings.FloorColor);
            // An alpha of 80 out of 255 makes the floor color translucent for scenes that are not
            // fixed.
            flyingFloorBrush = new SolidColorBrush(Color.FromArgb(80, settings.FloorColor.R, settings.FloorColor.G, settings.FloorColor.B));

            dancerBrush = (Brush)Application.Current.Resources["DarkPastelGray"];
            flyingDancerBrush = (Brush)Application.Current.Resources["PastelGray"];

            nameBrush = (Brush)Application.Current.Resources["DarkPastelGray"];
            flyingNameBrush = (Brush)Application.Current.Resources["PastelGray"];
        }

        public SceneButton(Choreography choreo, Scene scene, MainWindow mainWindow)
        {
            this.choreo = choreo;
            this.scene = scene;

            // grid
            contentGrid = new Grid();

            GridHelper.AddRowDefinitions(contentGrid, 1);

            // The four columns hold the mini floor, the name (at least 88 wide), the repeat mark
            // and the timestamp, in that order.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { MinWidth = 88 });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition());
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // mini floor
            miniFloorRatio = Math.Min(20.0 / choreo.Floor.Height, 20.0 / choreo.Floor.Width);

            // The 2 extra units leave room for the 2-unit dot diameter, since each dot is placed
            // by its top-left corner.
            miniFloor = new Canvas
            {
                Background = new SolidColorBrush(choreo.Settings.FloorColor),
                Width = (choreo.Floor.Width + 2) * miniFloorRatio,
                Height = (choreo.Floor.Height + 2) * miniFloorRatio,
                HorizontalAlignment = HorizontalAlignment.Center
            };

            GridHelper.Add(contentGrid, miniFloor, 0, 0);

            // scene name
            nameLabel = new TextBlock { Padding = new Thickness(4) };
            renameBox = new TextBox { Padding = new Thickness(1, 3, 1, 3), Visibility = Visibility.Collapsed };

            Grid nameGrid = new Grid();
            GridHelper.AddRowDefinitions(nameGrid, 1);
            GridHelper.AddColumnDefinitions(nameGrid, 1);
            GridHelper.Add(nameGrid, nameLabel, 0, 0);
            // The label and the rename box share one cell, and only one of them is visible at a
            // time.
            GridHelper.Add(nameGrid, renameBox, 0, 0);

            GridHelper.Add(contentGrid, nameGrid, 0, 1);

            // Leaving the box and pressing Enter both commit, while Escape reverts; RevertRename
            // resets the text before hiding, so any commit that follows stores the unchanged name.
            renameBox.LostFocus += (s, a) => TakeRename();
            renameBox.KeyUp += (object sender, KeyEventArgs args) =>
            {
                if (args.Key == Key.Enter)
                {
                    TakeRename();
                }
                else if (args.Key == Key.Escape)
                {
                    RevertRename();
                }
            };

            MouseDoubleClick += (object sender, MouseButtonEventArgs args) =>
            {
                ShowRenameBox();
            };

            ContextMenu contextMenu = new ContextMenu();
            this.ContextMenu = contextMenu;

            MenuItem editSceneName = new MenuItem { Header = ResourceLibrary.Resources.NamenDesBildesÄndern };
            editSceneName.Click += (object sender, RoutedEventArgs args) =>
            {
                ShowRenameBox();
            };

            MenuItem editSceneTimestamp = new MenuItem { Header = ResourceLibrary.Resources.ZeitpunktDesBildesÄndern };
            editSceneTimestamp.Click += (object sender, RoutedEventArgs args) =>
            {
                // Only this scene's index is passed in, together with the music length, and the
                // result is handed to the dialog.
                var nextTimestamp = TimeStampHelper.CalculateSceneTimestamps(
                    choreo.Scenes, new System.Collections.Generic.List<int>() { choreo.Scenes.IndexOf(scene) }, TimeStampHelper.GetMusicLength(choreo.Settings), true);

                var window = new ChangeTimestampWindow(scene, mainWindow, nextTimestamp);
                // ShowDialog returns a bool?, so a null or false result leaves the timestamp
                // untouched.
                if (window.ShowDialog() == true)
                {
                    scene.Timestamp = window.TimeStamp;
                    // All items are refreshed because the order check of every later scene depends
                    // on this scene's time.
                    mainWindow.RefreshSceneListboxItemsTimestamps();
                }
            };

            MenuItem removeSceneTimestamp = new MenuItem { Header = ResourceLibrary.Resources.BildzeitpunktLöschen };
            removeSceneTimestamp.Click += (object sender, RoutedEventArgs args) =>
            {
                scene.Timestamp = null;
                // As with a changed timestamp, the order check of every later scene can change.
                mainWindow.RefreshSceneListboxItemsTimestamps();
            };

            MenuItem editSceneSetAsFixedPositions = new MenuItem { Header = ResourceLibrary.Resources.SetzeBildAlsFixDefinierteMarkenPDFAusgabe };
            editSceneSetAsFixedPositions.Click += (object sender, RoutedEventArgs args) =>
            {
                // With several items selected, the flag is set on all of them; otherwise only this
                // scene changes.
                if (mainWindow.SceneButtons.SelectedItems.Count > 1)
                {
                    foreach (var item in mainWindow.SceneButtons.SelectedItems)
                        (item as SceneButton).scene.FixedPositions = true;
                }
                else
                    scene.FixedPositions = true;

                // Every selected item may have changed, so all of them are redrawn.
                mainWindow.RefreshSceneListboxItems();
            };

            MenuItem editSceneSetAsFlyingPositions = new MenuItem { Header = ResourceLibrary.Resources.SetzeBildAlsDurchlaufendeMarkenKeinePDFAusgabe };
            editSceneSetAsFlyingPositions.Click += (object sender, RoutedEventArgs args) =>
            {
                if (mainWindow.SceneButtons.SelectedItems.Count > 1)
                {
                    foreach (var item in mainWindow.SceneButtons.SelectedItems)
                        (item as SceneButton).scene.FixedPositions = false;
                }
                else
                    scene.FixedPositions = false;

                // Clearing the flag is also applied to every selected item, so all of them are
                // redrawn, as in the fixed case.
                mainWindow.RefreshSceneListboxItems();
            };

            // add dynamic context menu items
            PreviewMouseRightButtonDown += (object sender, MouseButtonEventArgs args) =>
            {
                // The menu is rebuilt on each right-click, so it only offers the toggle opposite
                // to the current FixedPositions state; clearing it first keeps items from being
                // added twice.
                contextMenu.Items.Clear();
                contextMenu.Items.Add(editSceneName);
                contextMenu.Items.Add(new Separator());
                contextMenu.Items.Add(editSceneTimestamp);
                contextMenu.Items.Add(removeSceneTimestamp);
                contextMenu.Items.Add(new Separator());

                if (scene.FixedPositions)
                    contextMenu.Items.Add(editSceneSetAsFlyingPositions);
                else
                    contextMenu.Items.Add(editSceneSetAsFixedPositions);
            };
            // timestamp
            if (choreo.Settings.ShowTimestamps)
            {
                // The setting is read only here; when it is off, the field stays null, and
                // RefreshTimestamp then does nothing and returns false.
                timestamp = new TextBlock
                {
                    Foreground = Brushes.DarkGreen,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    VerticalAlignment = VerticalAlignment.Center,
                    Padding = new Thickness(5, 3, 5, 3)
                };

                GridHelper.Add(contentGrid, timestamp, 0, 3);
            }

            // repeat mark
            repeatImage = new Image
            {
                Height = 13,
                Width = 13,
                Source = null,
                Stretch = System.Windows.Media.Stretch.None,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center
            };

            // Starts with no image; SetAsA, SetAsB and Unset swap the source later.
            GridHelper.Add(contentGrid, repeatImage, 0, 2);

            // Refresh
            Refresh();

            // item
            Content = contentGrid;

            Padding = new Thickness(5);
            BorderThickness = new Thickness(0);
        }

        private void ShowRenameBox()
        {
            nameLabel.Visibility = Visibility.Collapsed;
            renameBox.Visibility = Visibility.Visible;

            // Focus is set both logically and for the keyboard, and the text is selected, so that
            // typing replaces the whole name at once.
            FocusManager.SetFocusedElement(this, renameBox);
            renameBox.SelectAll();
            Keyboard.Focus(renameBox);
        }

        public void TakeRename()
        {
            // Any text is accepted as the new name, including an empty string.
            scene.Name = renameBox.Text;
            nameLabel.Text = scene.Name;

            renameBox.Visibility = Visibility.Collapsed;
            nameLabel.Visibility = Visibility.Visible;
        }

        public void RevertRename()
        {
            renameBox.Text = scene.Name;
            renameBox.Visibility = Visibility.Collapsed;
            nameLabel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Dots are rebuilt from scratch, so repeated calls never leave duplicates behind.
        /// </summary>
        public void Refresh()
        {
            // update mini floor
            miniFloor.Children.Clear();

            foreach (var position in scene.Positions)
            {
                var posEllipse = new Ellipse()
                {
                    Height = 2 * miniFloorRatio,
                    Width = 2 * miniFloorRatio,
                    Fill = scene.FixedPositions ? dancerBrush : flyingDancerBrush,
                    SnapsToDevicePixels = false
                };

                // X is shifted by SizeLeft, and Y is flipped against SizeFront so that a larger Y
                // is drawn higher; with SizeLeft 5, SizeFront 4 and ratio 2, position (0,0) lands
                // at left 10, top 8.
                Canvas.SetLeft(posEllipse, (choreo.Floor.SizeLeft + position.X) * miniFloorRatio);
                Canvas.SetTop(posEllipse, (choreo.Floor.SizeFront - position.Y) * miniFloorRatio);
                miniFloor.Children.Add(posEllipse);
            }

            // update background
            Style = (Style)Application.Current.Resources[scene.FixedPositions ? "SceneListItem" : "SceneListItemFlying"];

            // update floor color
            miniFloor.Background = scene.FixedPositions ? floorBrush : flyingFloorBrush;

            // update label foreground
            nameLabel.Foreground = scene.FixedPositions ? nameBrush : flyingNameBrush;

            // update label name
            nameLabel.Text = scene.Name;

            // update rename box
            renameBox.Text = scene.Name;

            // update timestamp
            RefreshTimestamp();
        }

        /// <summary>
        /// Returns true when this scene's time does not come after every earlier scene's time, so
        /// callers can detect ordering errors.
        /// </summary>
        public bool RefreshTimestamp()
        {
            bool timestampError = false;

            if (timestamp != null)
            {
                // Formats as minutes:seconds.hundredths, so 83.5 seconds shows "01:23.50"; a
                // missing timestamp shows a dash.
                timestamp.Text = scene.Timestamp.HasValue ? scene.Timestamp.Value.ToString("mm\\:ss\\.ff") : "–";

                int pos = choreo.Scenes.IndexOf(scene);

                // The lifted >= yields false when either time is null, so scenes without a time
                // are never flagged and never cause a flag; an equal earlier time, such as 00:10
                // against 00:10, counts as an error.
                if (pos > 0 && choreo.Scenes.Take(pos).Any(s => (s.Timestamp >= scene.Timestamp)))
                {
                    timestamp.Foreground = Brushes.Red;
                    timestamp.FontWeight = FontWeights.Bold;
                    timestampError = true;
                }
                else
                {
                    timestamp.Foreground = Brushes.DarkGreen;
                    timestamp.FontWeight = FontWeights.Normal;
                }
            }

            return timestampError;
        }

        /// <summary>
        /// Loads the "A" repeat-mark image into the third column.
        /// </summary>
        public void SetAsA()
        {
            repeatImage.Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/A.png");
        }

        public void SetAsB()
        {
            repeatImage.Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/B.png");
        }

        public void Unset()
        {
            repeatImage.Source = null;
        }
    }
}
