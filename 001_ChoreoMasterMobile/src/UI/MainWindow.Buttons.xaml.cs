/*
 * Event handlers behind the main window's buttons, menus and combo boxes. They edit the open
 * choreography (scene timestamps, whole-floor flips, duplicating, moving and deleting scenes,
 * floor rotation, curve and role settings) and drive the audio player and window chrome. Nearly
 * every editing handler calls PushUndo before changing anything, so one undo step restores the
 * state before the edit. Scene edits keep SceneButtons.Items and CurrentChoreo.Scenes in step by
 * index, and they raise the UnOrRedoing counter around those list changes and lower it again
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ChoreoMasterMobile.Data;
using MoreLinq;
using System.Windows.Threading;

using Xceed.Wpf.Toolkit;
using System.Windows.Media.Animation;
using ChoreoMasterMobile.Helper;

namespace ChoreoMasterMobile.UI
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// After the user confirms, computes timestamps only for selected scenes that have none. It
        /// turns those buttons into list indices sorted ascending; for example, unstamped selected
        /// buttons at slots 5 and 2 give [2, 5].
        /// </summary>
        private void CalculateMissingTimestamps_Click(object sender, RoutedEventArgs args)
        {
            if (MessageBoxEx.Show(this, $"{String.Format(ResourceLibrary.Resources.FehlendeBildzeitpunkteFürMarkierteBilderBerechnen0ZeitenNichtMarkierterBilderUndBilderMitVorhandenemBildzeitpunktWerdenNICHTVerändert0FürBessereWerteMöglichstVieleBilderMitZeitenVersehenUndDemLetztemBildEinenBildzeitpunktGebenOderMusikdateiAngeben, Environment.NewLine)}", ResourceLibrary.Resources.FehlendeBildzeitpunkteBerechnen, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                PushUndo();
                var allScenes = CurrentChoreo.Scenes;
                var selectedScenes = SceneButtons.SelectedItems.Cast < SceneButton>().Where(b => !b.scene.Timestamp.HasValue)
                    .Select(b => SceneButtons.Items.IndexOf(b))
                    .OrderBy(s => s)
                    .Select(s => s)
                    .ToList();
                // With no audio this is null; otherwise it is the media's full length, which
                // TimeStampHelper receives as the total running time.
                var totalTime = !mediaPlayer.HasAudio == true ? (TimeSpan?)null: mediaPlayer.NaturalDuration.TimeSpan;

                TimeStampHelper.CalculateSceneTimestamps(allScenes, selectedScenes, totalTime, false);
                RefreshSceneListboxItems();
            }

        }

        /// <summary>
        /// Clears the timestamp of every selected scene, including scenes that had none, after the
        /// user confirms. One undo step covers the whole batch.
        /// </summary>
        private void DeleteTimestamps_Click(object sender, RoutedEventArgs args)
        {
            if (MessageBoxEx.Show(this, ResourceLibrary.Resources.BildzeitpunktAusAllenMarkiertenBildernEntfernen, ResourceLibrary.Resources.BildzeitpunktLöschen, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                PushUndo();
                SceneButtons.SelectedItems.Cast<SceneButton>().ForEach(s =>
                {
                    s.scene.Timestamp = null;
                });
                RefreshSceneListboxItems();
            }
        }

        private void Statistics_Click(object sender, RoutedEventArgs args)
        {
            // Opens as a non-modal window, so the main window stays usable while it is open.
            new StatsWindow(CurrentChoreo, mediaPlayer).Show();
        }

        private void Configuration_Click(object sender, RoutedEventArgs args)
        {
            // The undo entry is pushed before the dialog opens, so confirmed edits become one
            // undoable step; on cancel the same entry is popped again.
            PushUndo();
            var configDialog = new ConfigurationWindow(CurrentChoreo, this).ShowDialog();
            if (configDialog == true)
            {
                // Round-trips the current state through a snapshot and RestoreState, then
                // refreshes the role box from the edited choreography.
                var backup = CreateBackupState();
                RestoreState(backup);
                UpdateRoleBox(CurrentChoreo);
            }
            else
            {
                PopUndo();
                // The cancelled edits are not offered for redo.
                RedoStack.Clear();
                RedoItem.IsEnabled = false;
            }
        }

        /// <summary>
        /// Turns the whole floor by 180 degrees. The wait cursor set here is always reset in the
        /// finally block, including on the early returns.
        /// </summary>
        private void FlipFrontBack_Click(object sender, RoutedEventArgs args)
        {
            try
            {
                if (MessageBoxEx.Show(this, ResourceLibrary.Resources.SollDieGesamteChoreoWirklichVonVorneNachHintenUmgedrehtWerden, ResourceLibrary.Resources.GesamteChoreoUmdrehenVorneHinten, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;
                PushUndo();

                if (CurrentChoreo.Scenes.Count <= 1)
                {
                    return;
                }

                // alle Szenen durchgehen
                foreach (var s in CurrentChoreo.Scenes)
                {
                    // alle Positionen einer Szene durchgehen
                    foreach (var pos in s.Positions)
                    {
                        // Negating both coordinates rotates a point half a turn about the origin,
                        // for example (3, -2) becomes (-3, 2). The curve control points are
                        // negated too, so the paths turn with the positions.
                        pos.X *= -1;
                        pos.Y *= -1;
                        pos.Curve1X = pos.Curve1X * -1;
                        pos.Curve1Y = pos.Curve1Y * -1;
                        pos.Curve2X = pos.Curve2X * -1;
                        pos.Curve2Y = pos.Curve2Y * -1;
                        // The dancers turn with the floor; no facing direction stays none.
                        pos.O = (pos.O + 180) % 360;
                    }
                }

                ReloadCurrentChoreo();

            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Mirrors every position across the front-to-back axis. Only X values and orientations
        /// change; Y stays as it is.
        /// </summary>
        private void MirrorLeftRight_Click(object sender, RoutedEventArgs args)
        {
            try
            {

                if (MessageBoxEx.Show(this, ResourceLibrary.Resources.SollDieGesamteChoreoWirklichVonLinksNachRechtsGespiegeltWerden, ResourceLibrary.Resources.GesamteChoreoSpiegelnLinksRechts, MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                {
                    return;
                }

                Mouse.OverrideCursor = Cursors.Wait;
                PushUndo();

                if (CurrentChoreo.Scenes.Count <= 1)
                {
                    return;
                }

                // alle Szenen durchgehen
                foreach (var s in CurrentChoreo.Scenes)
                {
                    // alle Positionen einer Szene durchgehen
                    foreach (var pos in s.Positions)
                    {
                        // Only X and the two curve X values flip, so (3, -2) becomes (-3, -2). The
                        // orientation maps 90 to 270, while 0 and 180 stay the same ((360 - 0) %
                        // 360 = 0).
                        pos.X *= -1;
                        pos.Curve1X = pos.Curve1X * -1;
                        pos.Curve2X = pos.Curve2X * -1;
                        // Facing left becomes facing right.
                        pos.O = (360 - pos.O) % 360;
                    }
                }

                ReloadCurrentChoreo();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// The undo entry is pushed only after a file has been chosen, so cancelling the file
        /// dialog leaves the undo history unchanged.
        /// </summary>
        private void OpenMusic_Click(object sender, RoutedEventArgs args)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = $"{ResourceLibrary.Resources.Mp3DateienMp3AlleDateien}"
            };
            if (openFileDialog.ShowDialog() == true)
            {
                PushUndo();
                CurrentChoreo.Settings.MusicPathAbsolute = openFileDialog.FileName;
                // The absolute path is stored in the choreography settings first, because
                // OpenAudioFile is called with no argument.
                OpenAudioFile();
                AudiocontrolsExpander.IsExpanded = true;
            }
        }

        private void Music_Click(object sender, RoutedEventArgs args)
        {
            new MusikWindow(CurrentChoreo, mediaPlayer).Show();
        }

        /// <summary>
        /// While the pointer is over the button, Floor shows temporary lines previewing the
        /// distribution. MouseLeave removes them without changing anything.
        /// </summary>
        private void DistributeButton_MouseEnter(object sender, MouseEventArgs args)
        {
            Floor.ShowDistributeSelectedDancers();
        }

        private void DistributeButton_MouseLeave(object sender, MouseEventArgs args)
        {
            Floor.HideTemporaryHoverLines();
        }

        /// <summary>
        /// Applies the distribution to the selected dancers and redraws the scene. One undo step
        /// covers all moved dancers.
        /// </summary>
        private void Distribute_Click(object sender, RoutedEventArgs args)
        {
            PushUndo();
            Floor.DistributeSelectedDancers();
            RefreshScene();
        }

        private void ArrangeButton_MouseEnter(object sender, MouseEventArgs args)
        {
            Floor.ShowDistributeSelectedDancers();
        }

        private void ArrangeButton_MouseLeave(object sender, MouseEventArgs args)
        {
            Floor.HideTemporaryHoverLines();
        }

        private void Arrange_Click(object sender, RoutedEventArgs args)
        {
            PushUndo();
            Floor.ArrangeSelectedDancers();
            RefreshScene();
        }

        private void RearrangeDancers_Click(object sender, RoutedEventArgs args)
        {
            // Does nothing on the first scene (index 0) or when the index is negative.
            if (currentSceneIndex <= 0)
            {
                return;
            }

            new RearrangeDancersWindow(this).ShowDialog();
        }

        private void Info_Click(object sender, RoutedEventArgs args)
        {
            new InfoWindow(this).ShowDialog();
        }

        /// <summary>
        /// Inserts a copy of the single selected scene at the active button's slot. The copy
        /// therefore lands before the original, which moves down one place.
        /// </summary>
        private void DuplicateSceneBefore_Click(object sender, RoutedEventArgs args)
        {
            if (!IsSingleSceneSelection(true))
            {
                return;
            }

            PushUndo();
            UnOrRedoing += 1;
            var pos = SceneButtons.Items.IndexOf(ActiveButton);
            // The copy is deep, so later edits to the duplicate leave the original's positions
            // untouched. Its timestamp is cleared so the two scenes don't share a time.
            var cScene = CurrentScene.DeepClone();
            cScene.Timestamp = null;
            // The scene and its button go in at the same index, which keeps SceneButtons.Items and
            // CurrentChoreo.Scenes aligned. Selecting that index then selects the new copy.
            AddScene(cScene, pos);
            AddButton(cScene, pos);
            SceneButtons.SelectedIndex = pos;
            UnOrRedoing -= 1;
        }

        private void DuplicateSceneAfter_Click(object sender, RoutedEventArgs args)
        {
            if (!IsSingleSceneSelection(true))
            {
                return;
            }

            PushUndo();
            UnOrRedoing += 1;
            // With an insertion index one past the active button, the copy follows the original.
            // For the last scene this equals Count, so the copy is appended.
            var pos = SceneButtons.Items.IndexOf(ActiveButton) + 1;
            var cScene = CurrentScene.DeepClone();
            cScene.Timestamp = null;
            AddScene(cScene, pos);
            AddButton(cScene, pos);
            SceneButtons.SelectedIndex = pos;
            UnOrRedoing -= 1;
        }

        /// <summary>
        /// Swaps the single selected scene with the one above it. On the first scene nothing
        /// happens and no undo entry is pushed.
        /// </summary>
        private void MoveSceneUp_Click(object sender, RoutedEventArgs args)
        {
            if (!IsSingleSceneSelection(true))
            {
                return;
            }

            if (currentSceneIndex == 0)
            {
                return;
            }

            PushUndo();
            UnOrRedoing += 1;
            // The timestamps are exchanged before the scenes move, so each time stays with its
            // slot. For example, B at index 3 with 0:30 and A at index 2 with 0:20 end up as B at
            // index 2 with 0:20 and A at index 3 with 0:30.
            var buffer = CurrentChoreo.Scenes[currentSceneIndex].Timestamp;
            CurrentChoreo.Scenes[currentSceneIndex].Timestamp = CurrentChoreo.Scenes[currentSceneIndex - 1].Timestamp;
            CurrentChoreo.Scenes[currentSceneIndex - 1].Timestamp = buffer;
            // The scene is kept in a local before it leaves both lists, so the same object can be
            // inserted again one slot higher.
            var scene = CurrentScene;
            SceneButtons.Items.RemoveAt(currentSceneIndex);
            SceneButtons.Items.Insert(currentSceneIndex - 1, ActiveButton);
            CurrentChoreo.Scenes.RemoveAt(currentSceneIndex);
            CurrentChoreo.Scenes.Insert(currentSceneIndex - 1, scene);
            SceneButtons.SelectedIndex = currentSceneIndex - 1;
            UnOrRedoing -= 1;
            RefreshSceneListboxItems();
        }

        private void MoveSceneDown_Click(object sender, RoutedEventArgs args)
        {
            if (!IsSingleSceneSelection(true))
            {
                return;
            }

            // The last scene has no neighbour below it, so it stays where it is.
            if (currentSceneIndex >= SceneButtons.Items.Count - 1)
            {
                return;
            }

            PushUndo();
            UnOrRedoing += 1;
            var buffer = CurrentChoreo.Scenes[currentSceneIndex].Timestamp;
            CurrentChoreo.Scenes[currentSceneIndex].Timestamp = CurrentChoreo.Scenes[currentSceneIndex + 1].Timestamp;
            CurrentChoreo.Scenes[currentSceneIndex + 1].Timestamp = buffer;
            var scene = CurrentScene;
            // Both items are removed before the inserts. With 5 scenes and index 2, removal leaves
            // 4 items, and inserting at 3 places the scene after its former neighbour.
            SceneButtons.Items.RemoveAt(currentSceneIndex);
            CurrentChoreo.Scenes.RemoveAt(currentSceneIndex);
            SceneButtons.Items.Insert(currentSceneIndex + 1, ActiveButton);
            CurrentChoreo.Scenes.Insert(currentSceneIndex + 1, scene);
            SceneButtons.SelectedIndex = currentSceneIndex + 1;
            UnOrRedoing -= 1;
            RefreshSceneListboxItems();
        }

        private void DeleteScenes_Click(object sender, RoutedEventArgs args)
        {
            PushUndo();
            UnOrRedoing += 1;
            // Needs one selected scene and one that stays. The counter is lowered on this exit
            // too, so increments and decrements stay paired.
            if (SceneButtons.Items.Count < 2 || SceneButtons.SelectedItems.Count < 1 || SceneButtons.SelectedItems.Count == SceneButtons.Items.Count)
            {
                UnOrRedoing -= 1;
                return;
            }
            // Descending order means higher indices are removed first, so the lower indices still
            // to be removed don't shift. OrderByDescending buffers every index before the first
            // removal. Selected slots 1 and 4 are removed as 4, then 1.
            var selectedItems = SceneButtons.SelectedItems.Cast<SceneButton>().Select(b => SceneButtons.Items.IndexOf(b)).OrderByDescending(i => i);
            // Last of the descending sequence is the smallest deleted index.
            var pos = selectedItems.Last();

            selectedItems.ForEach(i =>
            {
                SceneButtons.Items.RemoveAt(i);
                CurrentChoreo.Scenes.RemoveAt(i);
            });
            // Selection moves to the scene just before the first deleted one, for example smallest
            // index 1 selects 0. If index 0 was deleted, 0 stays and selects whichever scene moved
            // into that slot.
            if (pos > 0)
            {
                pos--;
            }

            SceneButtons.SelectedIndex = pos;
            UnOrRedoing -= 1;
        }

        private void RotateFloor_Click(object sender, RoutedEventArgs args)
        {
            PushUndo();
            // The two settings are read as quarter-turn counts from 0 to 3. FrontPosition goes
            // into dancerPosition and DancerPosition into audiencePosition.
            var dancerPosition = (int)Convert.ChangeType(CurrentChoreo.Settings.FrontPosition, typeof(int));
            var audiencePosition = (int)Convert.ChangeType(CurrentChoreo.Settings.DancerPosition, typeof(int));
            // Over 300 ms the floor animates forward by 90 degrees, from n*90 to (n+1)*90, while
            // the dancer transform animates back by 90 degrees.
            var nextAngle = new DoubleAnimation(dancerPosition * 90, (dancerPosition + 1) * 90, new Duration(TimeSpan.FromMilliseconds(300)));
            var otherNextAngle = new DoubleAnimation(audiencePosition * 90, (audiencePosition - 1) * 90, new Duration(TimeSpan.FromMilliseconds(300)));
            // The stored counts wrap modulo 4. (m + 3) % 4 is m minus one without going negative:
            // for example, 0 becomes 3. The animation may end at 360, which draws the same as 0,
            // where the next click starts.
            CurrentChoreo.Settings.FrontPosition = (FrontPosition)((dancerPosition + 1) % 4);
            CurrentChoreo.Settings.DancerPosition = (FrontPosition)((audiencePosition + 3) % 4);
            FloorTransform.BeginAnimation(RotateTransform.AngleProperty, nextAngle);
            DancerTransform.BeginAnimation(RotateTransform.AngleProperty, otherNextAngle);
        }

        /// <summary>
        /// Turns only the dancer transform forward a quarter turn and stores the count modulo 4, so
        /// 3 becomes 0. The floor stays as it is.
        /// </summary>
        private void RotateDancers_Click(object sender, RoutedEventArgs args)
        {
            PushUndo();
            var otherStart = (int)Convert.ChangeType(CurrentChoreo.Settings.DancerPosition, typeof(int));
            var otherNextAngle = new DoubleAnimation(otherStart * 90, (otherStart + 1) * 90, new Duration(TimeSpan.FromMilliseconds(300)));
            CurrentChoreo.Settings.DancerPosition = (FrontPosition)((otherStart + 1) % 4);
            DancerTransform.BeginAnimation(RotateTransform.AngleProperty, otherNextAngle);
        }

        private void ResolutionBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            PushUndo();
            // The selected index picks the matching entry of resolutionDivisors. Each selection
            // change pushes its own undo entry.
            CurrentChoreo.Settings.Resolution = resolutionDivisors[ResolutionBox.SelectedIndex];
        }

        private void RoleBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Dancers whose role name equals the Lady resource text get z-index 2 when the third
            // entry (index 2) is selected, and 0 otherwise. Floor.Dancers is looked up by dancer.
            if (CurrentScene != null)
            {
                var zIndex = RoleBox.SelectedIndex == 2 ? 2 : 0;
                CurrentScene.Positions.Select(p => p.Dancer).Where(d => d.Role.Name == ResourceLibrary.Resources.Lady).ForEach(d =>
                {
                    Floor.Dancers[d].ZIndex = zIndex;
                });
            }
        }

        private void RefreshScene_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            RefreshScene();
        }

        /// <summary>
        /// Hover previews the swap with temporary lines; leaving the button removes them.
        /// </summary>
        private void SwapButton_MouseEnter(object sender, MouseEventArgs args)
        {
            Floor.ShowSwapSelectedDancers();
        }

        private void SwapButton_MouseLeave(object sender, MouseEventArgs args)
        {
            Floor.HideTemporaryHoverLines();
        }

        private void Swap_Click(object sender, RoutedEventArgs args)
        {
            PushUndo();
            Floor.SwapSelectedDancers();
            RefreshScene();
        }

        private void TransformationBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // The selected index is read as a TransformationType to pick the status-bar hint. An
            // index that matches no case leaves the old text in place.
            switch ((TransformationType)TransformationBox.SelectedIndex)
            {
                case TransformationType.Move:
                    StatusBar.Text = ResourceLibrary.Resources.KlickenUndZiehenZumVerschieben;
                    break;

                case TransformationType.TurnAroundMid:
                    StatusBar.Text = ResourceLibrary.Resources.DrehenShiftGrößeBeibehalten;
                    break;

                case TransformationType.TurnAroundDancer:
                    StatusBar.Text = ResourceLibrary.Resources.DrehenUmTänzerShiftAuf225Snappen;
                    break;

                case TransformationType.Scale:
                    StatusBar.Text = ResourceLibrary.Resources.VergrößernVerkleinernStauchenStreckenShiftVerhältnisBeibehalten;
                    break;

                case TransformationType.Direction:
                    StatusBar.Text = ResourceLibrary.Resources.KlickenUndZiehenFürBlickrichtungShiftAuf45Snappen;
                    break;

                case TransformationType.Locked:
                    StatusBar.Text = ResourceLibrary.Resources.PositionenGesperrt;
                    break;
            }

            DisplayInfoOverlay($"Bearbeitungsmodus:{Environment.NewLine}{TransformationBox.SelectedValue}", false, 800);
        }

        private void CurveBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // While the SettingCurveType counter is positive, the change does nothing, so setting
            // the box from code doesn't write a curve to the dancers.
            if (SettingCurveType > 0) {
                return;
            }

            var curveType = (CurveType)CurveBox.SelectedIndex;
            if (curveType == CurveType.Undefined)
            {
                return;
            }
            // The status text is updated only when Floor reports that the curve was applied.
            // Undefined returns before that call.
            if (!Floor.SetSelectedDancersCurve(curveType))
            {
                return;
            }
            switch (curveType)
            {
                case CurveType.Ignore:
                    StatusBar.Text = ResourceLibrary.Resources.KurvenWerdenIgnoriert;
                    break;

                case CurveType.Straight:
                    StatusBar.Text = ResourceLibrary.Resources.GeraderWegGewählt;
                    break;

                case CurveType.Simple:
                    StatusBar.Text = ResourceLibrary.Resources.EinfachGekurvterWegGewählt;
                    break;

                case CurveType.Complex:
                    StatusBar.Text = ResourceLibrary.Resources.KomplexGekurvterWegGewählt;
                    break;
            }
        }

        /// <summary>
        /// Toggles between maximized and normal. The button shows the action that is available
        /// next: a restore icon while maximized, a maximize icon otherwise.
        /// </summary>
        private void ToggleMaximize()
        {
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
                MaxButton.Content = new Image { Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/maximize.png", null)};
                // The resize handles and the 1-pixel border appear only in the normal state; when
                // maximized they are collapsed and set to 0.
                foreach (var rect in resizeRects)
                {
                    rect.Visibility = Visibility.Visible;
                }

                windowBorder.BorderThickness = new Thickness(1);
            }
            else
            {
                WindowState = WindowState.Maximized;
                MaxButton.Content = new Image { Source = ResourceHelper.LoadBitmapFromResource("UI/Resources/restore.png", null)};
                foreach (var rect in resizeRects)
                {
                    rect.Visibility = Visibility.Collapsed;
                }

                windowBorder.BorderThickness = new Thickness(0);
            }
        }

        private void Help_Click(object sender, RoutedEventArgs args)
        {
            if (isHelpMode)
            {
                DisableHelpMode();
            }
            else
            {
                EnableHelpMode();
            }
        }

        private void Minimize_Click(object sender, RoutedEventArgs args)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Toggles playback, but only when the media has a known duration. The body runs through
        /// Dispatcher.Invoke, so it executes on the UI thread before the header update below.
        /// </summary>
        private void AudioPlay_Click(object sender, RoutedEventArgs args) {
            if (mediaPlayer.NaturalDuration.HasTimeSpan)
            {
                Dispatcher.Invoke(new System.Action(() => {
                    if (this.IsAudioPlaying)
                    {
                        // Also ends the wait before a repeated passage.
                        this.AudioPauseTimer.Stop();
                        mediaPlayer.Pause();
                        this.AudioTimer.Stop();
                        this.IsAudioPlaying = false;
                        this.AudioPlayButton.IsChecked = false;
                        this.RefreshScene();
                    }
                    else
                    {
                        // Slider values are ticks. Playback starts at the selection start when
                        // repeat is checked and the slider is before that start or exactly at its
                        // end; otherwise it starts at the slider. The preparation seconds are then
                        // subtracted, so a start of 30 s with preparation 5 begins at 25 s.
                        var playPosition = TimeSpan.FromTicks(Convert.ToInt64(ToggleRepeatButton.IsChecked.HasValue && (AudioTimeSlider.Value < AudioTimeSlider.SelectionStart || AudioTimeSlider.Value == AudioTimeSlider.SelectionEnd) ? AudioTimeSlider.SelectionStart : AudioTimeSlider.Value)) - TimeSpan.FromSeconds(AudioPreparationTimeSlider.Value);
                        mediaPlayer.Position = playPosition;
                        mediaPlayer.Play();
                        this.AudioTimer.Start();
                        this.IsAudioPlaying = true;
                        this.AudioPlayButton.IsChecked = true;

                        // AudioRefreshMutex is raised only for the duration of this RefreshScene
                        // call and then lowered again, so the count is back where it started.
                        this.AudioRefreshMutex++;
                        this.RefreshScene();
                        this.AudioRefreshMutex--;

                    }
                }));
            }
            else
            {
                // With no usable media the toggle is unchecked again, the header shows that no
                // music file is open, and the user is prompted to choose one.
                AudioPlayButton.IsChecked = false;
                AudiocontrolsExpanderHeaderTime.Text = $"{ResourceLibrary.Resources.KeineMusikdateiGeöffnet}";
                MessageBoxEx.Show(this, String.Format($"{ResourceLibrary.Resources.BitteErstImMenüMusikEineMusikdateiAuswählen0OderEineChoreoMitFestgelegterMusikÖffnen}", Environment.NewLine), $"{ResourceLibrary.Resources.KeineMusikdateiGewählt}", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            UpdateAudioControlsHeader();
        }

        private void ResetPreparationTime_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(new System.Action(() => {
                AudioPreparationTimeSlider.Value = 0;
            }));
        }

        /// <summary>
        /// Each click adds 5 to the preparation slider. The playback code reads this value as
        /// seconds.
        /// </summary>
        private void IncreasePreparationTime_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(new System.Action(() =>
            {
                AudioPreparationTimeSlider.Value += 5d;
            }));
        }

        private void ResetPauseTime_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(new System.Action(() => {
                AudioPauseTimeSlider.Value = 0;
            }));
        }

        private void IncreasePauseTime_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(new System.Action(() => {
                AudioPauseTimeSlider.Value += 5d;
            }));
        }

        private void AudioRewind_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(new System.Action(() => {
                if (ToggleRepeatButton.IsChecked.HasValue)
                {
                    // Jumps to the selection start minus the preparation time, in ticks: a start
                    // of 30 s with preparation 5 gives 25 s. Otherwise it rewinds to 0.
                    AudioTimeSlider.Value = AudioTimeSlider.SelectionStart - TimeSpan.FromSeconds(AudioPreparationTimeSlider.Value).Ticks;
                }
                else
                {
                    AudioTimeSlider.Value = 0;
                }
            }));
        }

        private void SetSceneTimestamp_Click(object sender, RoutedEventArgs args)
        {
            SetCurrentAudioTimeAsSceneTimestamp();
        }

    }
}
