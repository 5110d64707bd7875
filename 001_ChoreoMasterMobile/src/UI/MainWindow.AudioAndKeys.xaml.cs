/*
 * Event handlers for the main window's audio controls, scene navigation, text-box hints and
 * keyboard shortcuts. The audio handlers keep AudioTimeSlider in the same tick units as
 * mediaPlayer.Position, so the timer tick can copy the position straight into the slider. That
 * tick and the media-ended handler both hand control to EndPassage when playback passes the
 * selection end, unless the repeat button is indeterminate. Key handlers check the exact modifier
 * state, so a key pressed with an extra modifier does nothing.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Xml.Serialization;

namespace ChoreoMasterMobile.UI
{
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void AudioFasterButton_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(() =>
            {
                // Steps the speed by 0.01; the slider clamps the value to its own Minimum and
                // Maximum.
                AudioSpeedSlider.Value += 0.01;
            });
        }

        private void AudioNormalButton_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(() =>
            {
                AudioSpeedSlider.Value = 1f;
            });
        }

        private void AudioSlowerButton_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(() =>
            {
                AudioSpeedSlider.Value -= 0.01;
            });
        }

        private void AudioTimer_Tick(object sender, EventArgs args)
        {
            Dispatcher.Invoke(() =>
            {
                // The counter is raised only around the programmatic assignment and lowered right
                // after it.
                AudioRefreshMutex++;
                AudioTimeSlider.Value = mediaPlayer.Position.Ticks;
                AudioRefreshMutex--;
                // HasValue is true for both checked and unchecked, so only the indeterminate
                // repeat state skips EndPassage once the position reaches SelectionEnd.
                if (IsAudioPlaying && ToggleRepeatButton.IsChecked.HasValue && AudioTimeSlider.Value >= AudioTimeSlider.SelectionEnd)
                {
                    EndPassage();
                }
            });
        }

        private void mediaPlayer_MediaOpened(object sender, EventArgs args)
        {
            Dispatcher.Invoke(() =>
            {
                // Uses ticks as the slider unit, so a 3-minute track gives a Maximum of
                // 1,800,000,000.
                AudioTimeSlider.Maximum = mediaPlayer.NaturalDuration.TimeSpan.Ticks;
                AudioTimeSlider.Minimum = 0;
                // Resets the selected passage to the whole track, so a new file never keeps an old
                // A-B range.
                AudioTimeSlider.SelectionStart = 0;
                AudioTimeSlider.SelectionEnd = AudioTimeSlider.Maximum;
                // Stops the player, rewinds the slider and both timers, and clears the play
                // button.
                mediaPlayer.Stop();
                AudioTimeSlider.Value = 0;
                AudioTimer.Stop();
                AudioPauseTimer.Stop();
                IsAudioPlaying = false;
                AudioPlayButton.IsChecked = false;
                UpdateAudioControlsHeader();
            });
        }

        private void mediaPlayer_MediaEnded(object sender, EventArgs args)
        {
            Dispatcher.Invoke(() =>
            {
                // The end of the track is also past B.
                if (IsAudioPlaying && ToggleRepeatButton.IsChecked.HasValue)
                {
                    EndPassage();
                    return;
                }
                mediaPlayer.Stop();
                AudioTimeSlider.Value = 0;
                AudioTimer.Stop();
                IsAudioPlaying = false;
                AudioPlayButton.IsChecked = false;
            });
        }

        private void SceneButtons_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // The type check also ignores a cleared selection, where SelectedItem is null.
            if (SceneButtons.SelectedItem is SceneButton selectedSceneButton)
            {
                ShowScene(selectedSceneButton, selectedSceneButton.scene);
            }
        }

        private void TextBefore_MouseEnter(object sender, MouseEventArgs args)
        {
            // When there is no previous scene, a second line is added to the hint.
            TextBefore.Watermark = GetLastScene() == null 
                ? ResourceLibrary.Resources.VorhergehendeSchritte + Environment.NewLine + ResourceLibrary.Resources.NoStepsBeforeFirstScene
                : ResourceLibrary.Resources.VorhergehendeSchritte;
        }

        private void TextAfter_MouseEnter(object sender, MouseEventArgs args)
        {
            TextAfter.Watermark = ResourceLibrary.Resources.NächsteSchritte;
        }

        private void Window_KeyDown(object sender, KeyEventArgs args)
        {
            // Exact equality means Ctrl alone; Ctrl+Shift+Up falls through to the Escape check.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (args.Key == Key.Down)
                {
                    ShowNextScene();
                }
                else if (args.Key == Key.Up)
                {
                    ShowLastScene();
                }
                else
                {
                    // Returns without setting Handled, so other Ctrl shortcuts keep routing to
                    // their handlers.
                    return;
                }

                args.Handled = true;
            }
            else if (args.Key == Key.Escape)
            {
                // Moves focus to the window itself, taking it away from any focused text box.
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), this);
            }
        }

        private void UIElement_OnMouseDown()
        {
            // The undo snapshot is pushed before the current floor positions are saved into
            // Movement.
            PushUndo();
            Movement.SaveInPositions(Floor.GetRelevantPositions(CurrentScene));
            UpdateMovement();
        }

        /// <summary>
        /// Overload with mouse arguments lets a click hide the overlay the same way the timer does.
        /// </summary>
        private void InfoOverlayTimer_Tick(object sender, MouseButtonEventArgs args)
        {
            // Stopping the timer keeps it from firing again after the overlay is hidden.
            InfoOverlayTimer.Stop();
            InfoOverlay.Visibility = Visibility.Collapsed;
        }

        private void InfoOverlayTimer_Tick(object sender, EventArgs args)
        {
            InfoOverlayTimer.Stop();
            InfoOverlay.Visibility = Visibility.Collapsed;
        }

        private void UIElement_OnEscape()
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                Floor.Escape();
                DisableHelpMode();
            }
        }

        private void UIElement_OnH()
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                EnableHelpMode();
            }
        }

        private void UIElement_OnZ()
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                PopUndo();
            }
        }

        private void UIElement_OnY()
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                PopRedo();
            }
        }

        private void UIElement_OnRight()
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                ShowNextScene();
            }
        }

        private void UIElement_OnLeft()
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                ShowLastScene();
            }
        }

        private void UIElement_OnPause()
        {
            if (Keyboard.Modifiers == ModifierKeys.None)
            {
                // Cycles the repeat button through indeterminate, unchecked, checked and back to
                // indeterminate.
                ToggleRepeatButton.IsChecked = ToggleRepeatButton.IsChecked == null
                    ? false
                    : ToggleRepeatButton.IsChecked == false
                        ? true
                        : (bool?)null;
            }
        }

        /// <summary>
        /// Holds three public fields for one backup entry: file name, choreo text and backup date.
        /// </summary>
        private class BackupInfo
        {
            public string filename;
            public string choreo;
            public DateTime backupDate;
        }
    }
}
