/*
 * Keeps the main window's positions tab, audio header and scene markers in step with the open
 * choreography, and runs its undo/redo history, timed autosave, backups, update download and file
 * menu commands. Undo and redo hold closures that restore a deep-cloned UndoState. Capturing the
 * current state before popping lets each step be reversed, and the UnOrRedoing counter makes the
 * push methods ignore edits caused by a restore. UndoStackCountSinceLastSave rises with each new
 * or redone step and falls with each undo, and saving or creating a choreo resets it to zero. The
 * new-choreo and shutdown prompts appear only when that counter is nonzero, and the timer
 * callbacks write files next to ChoreoPath and hand UI changes to the dispatcher.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using ChoreoMasterSettings;
using Settings = ChoreoMasterSettings.Settings;
using MoreLinq;
using ResourceLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using Microsoft.Win32;
using Button = System.Windows.Controls.Button;
using System.Reflection;
using System.Net;
using System.Security.Cryptography;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using System.Windows.Threading;
using static ChoreoMasterMobile.Data.PdfOptions;
using Vector = System.Windows.Vector;

namespace ChoreoMasterMobile.UI
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    /// <summary>
    /// Rebuilds the positions tab from scratch on each call. It adds a heading per role in
    /// descending ZIndex order, then two labels per dancer of that role: a shortcut/name label and
    /// a rounded X | Y label.
    /// </summary>
    private void RefreshRightTabPositions()
    {
      dockpanelTabPositions.Children.Clear();

      string menName = CurrentChoreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[0].Name;
      string ladiesName = CurrentChoreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[1].Name;

      List<Position> gentlemenPositions = CurrentScene.Positions.Where(p => p.Dancer.Role.Name == menName).ToList();
      List<Position> ladiesPositions = CurrentScene.Positions.Where(p => p.Dancer.Role.Name == ladiesName).ToList();

      foreach (Role role in CurrentChoreo.Roles.OrderByDescending(r => r.ZIndex))
      {
        Label roleLabel = new Label { Content = role.Name, Style = (Style)Application.Current.Resources["tabPositionsRoleLabel"] };
        DockPanel.SetDock(roleLabel, Dock.Top);
        dockpanelTabPositions.Children.Add(roleLabel);
        // Dancers are listed by Y descending, then X ascending, so positions (1,2), (0,2), (0,1)
        // come out as (0,2), (1,2), (0,1).
        CurrentScene.Positions.Where(p => p.Dancer.Role == role).OrderByDescending(p => p.Y).ThenBy(p => p.X).ForEach(pos =>
        {
          Label nameLabel = new Label { Content = pos.Dancer.Shortcut + " - " + pos.Dancer.Name, Style = (Style)Application.Current.Resources["tabPositionsNameLabel"] };
          DockPanel.SetDock(nameLabel, Dock.Top);
          dockpanelTabPositions.Children.Add(nameLabel);

          // Each coordinate is rounded to two decimals, then formatted with a custom numeric
          // format taken from the description of a PositionFormat value, so the sign and direction
          // text come from that format.
          string xText = Math.Round(pos.X, 2).ToString(Enumerations.ToDescription(PositionFormat.HorizontalDirectionUpperCaseBack));
          string yText = Math.Round(pos.Y, 2).ToString(Enumerations.ToDescription(PositionFormat.VerticalDirectionUpperCaseBack));
          Label positionLabel = new Label { Content = $"{xText} | {yText}", Style = (Style)Application.Current.Resources["tabPositionsPositionLabel"] };
          DockPanel.SetDock(positionLabel, Dock.Top);
          dockpanelTabPositions.Children.Add(positionLabel);
        });
      }
    }

    /// <summary>
    /// Called when the floor selection changes, so the curve box and the movement control both
    /// reflect the newly relevant positions.
    /// </summary>
    public void SelectedDancersChanged()
    {
      UpdateCurveType();
      UpdateMovement();
    }

    /// <summary>
    /// Picks the curve box entry from the relevant positions. If all have both curve points it
    /// picks 3, if all have only Curve1 it picks 2, if none has Curve1 it picks 1, and any mix
    /// picks 0. With no relevant positions, both All checks are true, so the index is 3.
    /// </summary>
    public void UpdateCurveType()
    {
      // SettingCurveType is raised before and lowered after the SelectedIndex writes, which marks
      // this span as a change made by code; using a counter keeps nested spans balanced.
      SettingCurveType += 1;
      IEnumerable<Position> positions = Floor.GetRelevantPositions(CurrentScene);
      if (positions.All(p => p.Curve1X != null))
      {
        if (positions.All(p => p.Curve2X != null))
        {
          CurveBox.SelectedIndex = 3;
        }
        else if (positions.All(p => p.Curve2X == null))
        {
          CurveBox.SelectedIndex = 2;
        }
        else
        {
          CurveBox.SelectedIndex = 0;
        }
      }
      else if (positions.All(p => p.Curve1X == null))
      {
        CurveBox.SelectedIndex = 1;
      }
      else
      {
        CurveBox.SelectedIndex = 0;
      }
      SettingCurveType -= 1;
    }

    public void UpdateMovement()
    {
      Movement.LoadPositions(Floor.GetRelevantPositions(CurrentScene));
    }

    /// <summary>
    /// Colours the time text orange while audio plays. It shows position and duration only once the
    /// media reports a duration, and it rebuilds the speed, preparation and pause texts from the
    /// current player and sliders.
    /// </summary>
    private void UpdateAudioControlsHeader()
    {
      if (IsAudioPlaying)
      {
        AudiocontrolsExpanderHeaderTime.Foreground = Brushes.Orange;
      }
      else
      {
        AudiocontrolsExpanderHeaderTime.Foreground = Brushes.White;
      }

      if (mediaPlayer.NaturalDuration.HasTimeSpan)
      {
        AudiocontrolsExpanderHeaderTime.Text = $"{mediaPlayer.Position.ToString(@"mm\:ss\.ff")} / {mediaPlayer.NaturalDuration.TimeSpan.ToString(@"mm\:ss\.ff")}";
      }

      // A speed ratio within 0.005 of 1 shows the normal-speed text; otherwise the deviation is
      // shown in percent, e.g. ratio 1.25 gives (1.25 - 1) * 100 = 25 before the resource format
      // is applied.
      AudiocontrolsExpanderHeaderSpeed.Text = $"  [{string.Format(ResourceLibrary.Resources.Geschwindigkeit0, (Math.Abs(mediaPlayer.SpeedRatio - 1) < 0.005) ? ResourceLibrary.Resources.Normal : $"{((mediaPlayer.SpeedRatio - 1) * 100).ToString(ResourceLibrary.Resources.Erhöht000Reduziert000)}%")}]";
      AudiocontrolsExpanderHeaderSpeed.Foreground = (mediaPlayer.SpeedRatio != 1) ? Brushes.Yellow : Brushes.White;
      AudiocontrolsExpanderHeaderSpeed.FontWeight = mediaPlayer.SpeedRatio != 1 ? FontWeights.Bold : FontWeights.Normal;

      // A slider value of 0 shows the resource's none text; any other value is shown as whole
      // seconds through the N0 format.
      AudiocontrolsExpanderHeaderPreparationTime.Text = $"   {string.Format(ResourceLibrary.Resources.Vorlaufzeit0, (AudioPreparationTimeSlider.Value == 0) ? ResourceLibrary.Resources.Keine : string.Format(ResourceLibrary.Resources._0Sekunden, AudioPreparationTimeSlider.Value.ToString("N0")))}";
      AudiocontrolsExpanderHeaderPauseTime.Text = $"   {string.Format(ResourceLibrary.Resources.Pausezeit0, (AudioPauseTimeSlider.Value == 0) ? ResourceLibrary.Resources.Keine : string.Format(ResourceLibrary.Resources._0Sekunden, AudioPauseTimeSlider.Value.ToString("N0")))}";
    }

    /// <summary>
    /// The time slider works in TimeSpan ticks, so each scene with a timestamp contributes a tick
    /// mark at its Ticks value, and scenes sharing a timestamp give one mark because of Distinct.
    /// </summary>
    private void UpdateAudioTimeSliderTicks()
    {
      if (CurrentChoreo != null)
      {
        AudioTimeSlider.Ticks = new DoubleCollection(CurrentChoreo.Scenes.Where(s => s.Timestamp != null).Select(s => (double)s.Timestamp.Value.Ticks).Distinct());
      }
      else
      {
        AudioTimeSlider.Ticks = null;
        // With no choreography there are no scene marks. 100,000,000 TimeSpan ticks of 100 ns each
        // is one mark every 10 seconds.
        AudioTimeSlider.TickFrequency = 100000000;
      }
    }

    /// <summary>
    /// Clears the A/B marking on the previous selection buttons, then looks up the scene buttons
    /// that fit the slider's selection start and end and marks them. If both ends fit the same
    /// button, SetAsA is applied last.
    /// </summary>
    private void UpdateSelectedButtons()
    {
      if (SelectionStartButton != null)
      {
        SelectionStartButton.Unset();
      }

      if (SelectionEndButton != null)
      {
        SelectionEndButton.Unset();
      }

      SelectionEndButton = GetFittingSceneButton(TimeSpan.FromTicks(Convert.ToInt64(AudioTimeSlider.SelectionEnd)));

      if (SelectionEndButton != null)
      {
        SelectionEndButton.SetAsB();
      }

      SelectionStartButton = GetFittingSceneButton(TimeSpan.FromTicks(Convert.ToInt64(AudioTimeSlider.SelectionStart)));

      if (SelectionStartButton != null)
      {
        SelectionStartButton.SetAsA();
      }
    }

    /// <summary>
    /// The choreography is deep-cloned, so later edits do not change the stored state. SceneIndex
    /// falls back to 0 when no scene is current, and SelectedDancers stays null when there is no
    /// floor.
    /// </summary>
    public UndoState CreateBackupState() => new UndoState
    {
      Choreo = CurrentChoreo.DeepClone(),
      SceneIndex = CurrentScene == null ? 0 : CurrentChoreo.Scenes.IndexOf(CurrentScene),
      SelectedDancers = Floor?.SelectedDancers.Copy()
    };

    /// <summary>
    /// Before running the redo action, the current state is captured and pushed onto the undo
    /// stack, so the redone step can be undone again. UnOrRedoing stays raised while the redo runs,
    /// so changes it triggers do not push new entries or clear the redo stack.
    /// </summary>
    public void PopRedo()
    {
      if (RedoStack.Any())
      {
        UnOrRedoing++;
        var redoState = CreateBackupState();
        UndoStack.Push(() => RestoreState(redoState));
        RedoStack.Pop()();
        UndoItem.IsEnabled = true;
        UndoStackCountSinceLastSave++;

        if (!RedoStack.Any())
        {
          RedoItem.IsEnabled = false;
        }

        UnOrRedoing--;
      }
    }

    /// <summary>
    /// Mirrors PopRedo: the current state goes onto the redo stack before the undo action runs. The
    /// unsaved-step counter is decremented, so saving and then undoing once leaves it at -1, which
    /// still counts as unsaved.
    /// </summary>
    public void PopUndo()
    {
      if (UndoStack.Any())
      {
        UnOrRedoing++;
        var undoState = CreateBackupState();
        RedoStack.Push(() => RestoreState(undoState));
        UndoStack.Pop()();

        if (!UndoStack.Any())
        {
          UndoItem.IsEnabled = false;
        }

        RedoItem.IsEnabled = true;
        UnOrRedoing--;
        UndoStackCountSinceLastSave--;
      }
    }

    /// <summary>
    /// Wraps a captured state in a restore closure; during an undo or redo it does nothing, because
    /// the restore itself would otherwise be recorded as a new step.
    /// </summary>
    public void PushBackupState(UndoState state)
    {
      if (UnOrRedoing > 0)
      {
        return;
      }

      PushUndo(() => RestoreState(state));
    }

    public void PushUndo(Action undoAction)
    {
      if (UnOrRedoing > 0)
      {
        return;
      }

      // A new edit invalidates everything that could be redone, so the redo stack is emptied and
      // the redo item disabled.
      RedoStack.Clear();
      UndoStack.Push(undoAction);
      UndoItem.IsEnabled = true;
      RedoItem.IsEnabled = false;
      UndoStackCountSinceLastSave++;
    }

    /// <summary>
    /// Takes a snapshot of the state before the caller's edit, so undoing returns to it.
    /// </summary>
    public void PushUndo()
    {
      if (UnOrRedoing > 0)
      {
        return;
      }

      PushBackupState(CreateBackupState());
    }

    /// <summary>
    /// Reopens the stored choreography and only then selects the stored scene index, because
    /// OpenChoreo rebuilds the scene list. The floor selection is restored only when one was
    /// captured. The raised counter stops this reopening from being pushed as an undo step.
    /// </summary>
    public void RestoreState(UndoState state)
    {
      UnOrRedoing++;
      OpenChoreo(state.Choreo);
      SceneButtons.SelectedIndex = state.SceneIndex;
      if (state.SelectedDancers != null)
      {
        Floor.SelectedDancers.Set(state.SelectedDancers);
      }
      UnOrRedoing--;
    }

    /// <summary>
    /// Runs from a timer with the TimerCallback signature, so the panel visibility is changed
    /// through the application dispatcher rather than directly. No check is made when automatic
    /// updates are off, or when an update package is already downloaded and still on disk.
    /// </summary>
    private void TimerFunctionUpdateCheck(object stateInfo)
    {
      if (!Settings.Default.AutomaticUpdates)
      {
        return;
      }

      string autoUpdateUpdzFullFilename = Path.Combine(Filesystem.GetAssemblyDirectoryPath(), "choreomaster.updz");
      if (programUpdateDownloaded && File.Exists(autoUpdateUpdzFullFilename))
      {
        return;
      }

      var downloadedVersion = UpdateDownload();
      if (downloadedVersion != new Version(0, 0, 0, 0))
      {
        // Update-GUI-Elemente auf UI-Thread aufrufen
        Application.Current.Dispatcher.Invoke(() =>
        {
          ProgramUpdatePanel.Visibility = Visibility.Visible;
        });
      }
      else
      {
        // Update-GUI-Elemente ausblenden auf UI-Thread aufrufen
        Application.Current.Dispatcher.Invoke(() =>
        {
          ProgramUpdatePanel.Visibility = Visibility.Collapsed;
        });
      }
    }

    /// <summary>
    /// Writes a deep clone of the current choreo beside the saved file, e.g. Tango.choreo becomes
    /// Tango.autosave.choreo. It does nothing for an unsaved choreo, whose ChoreoPath does not
    /// exist on disk, and any exception is swallowed.
    /// </summary>
    private void TimerFunctionAutosave(object stateInfo)
    {
      try
      {
        if (File.Exists(ChoreoPath))
        {
          var autosaveFilename = Path.Combine(Path.GetDirectoryName(ChoreoPath), Path.GetFileNameWithoutExtension(ChoreoPath) + ".autosave" + Path.GetExtension(ChoreoPath));
          CurrentChoreo.DeepClone().Save(autosaveFilename);
        }
      }
      catch
      {
      }
    }

    private void TimerFunctionBackup(object stateInfo)
    {
      CreateBackup();
    }

    /// <summary>
    /// Saves a timestamped copy into a Backups folder next to the choreo file, then prunes that
    /// folder. Any failure is swallowed, both while creating the backup and while deleting old
    /// ones.
    /// </summary>
    private void CreateBackup()
    {
      try
      {
        if (File.Exists(ChoreoPath))
        {
          var backupDir = Path.Combine(Path.GetDirectoryName(ChoreoPath), "Backups");
          Directory.CreateDirectory(backupDir);
          var backupFilename = Path.Combine(backupDir, Path.GetFileNameWithoutExtension(ChoreoPath) + ".backup." + DateTime.Now.ToString("yyyy-MM-dd.HH-mm-ss") + Path.GetExtension(ChoreoPath));
          CurrentChoreo.DeepClone().Save(backupFilename);

          List<BackupInfo> backupInfos = new List<BackupInfo>();

          // Only top-level .choreo files are considered. A name that does not match the backup
          // pattern, or whose groups 2 to 7 do not form a valid year, month, day, hour, minute and
          // second, is skipped.
          foreach (var file in Directory.GetFiles(backupDir, "*.choreo", SearchOption.TopDirectoryOnly))
          {
            try
            {
              Match m = regexBackupFilename.Match(Path.GetFileName(file));
              if (m.Success)
              {
                DateTime backupDate = new DateTime(
                  Convert.ToInt32(m.Groups[2].Value),
                  Convert.ToInt32(m.Groups[3].Value),
                  Convert.ToInt32(m.Groups[4].Value),
                  Convert.ToInt32(m.Groups[5].Value),
                  Convert.ToInt32(m.Groups[6].Value),
                  Convert.ToInt32(m.Groups[7].Value));
                backupInfos.Add(new BackupInfo { filename = file, choreo = m.Groups[1].Value, backupDate = backupDate });
              }
            }
            catch
            {
              continue;
            }
          }
          //Backups, die älter als 2 Wochen sind

          backupInfos
            .Where(b => b.backupDate < DateTime.Now.AddDays(-14)) //Backups, die älter als 2 Wochen sind
            .GroupBy(g => new { g.choreo, g.backupDate.Year, g.backupDate.Month, g.backupDate.Day }) //gruppieren
            .Select(grp => new { Key = grp.Key, Backups = grp.OrderByDescending(o => o.backupDate).Skip(1) }) // alle außer das letzte am Tag
            .SelectMany(s => s.Backups.Select(f => f.filename))
            .ForEach(f =>
            {
              try
              {
                File.Delete(f);
              }
              catch
              {
              }
            });
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Reads FILENAME, VERSION and MD5 from the update XML and compares VERSION with the entry
    /// assembly's version. A newer version is returned, and unless only a check is asked for, the
    /// package is first downloaded, hash-checked and written as choreomaster.updz beside the
    /// assembly. Every failure, and every version that is not newer, yields 0.0.0.0.
    /// </summary>
    private Version UpdateDownload(bool versionCheckWithoutDownload = false)
    {
      var doc = new XmlDocument();
      string updateUrlBase = "https://update.vendor.example/alpha/";
      string updateXmlUrl = Path.Combine(updateUrlBase, "choreomaster_update_infos.xml");
      string autoUpdateUpdzFullFilename = Path.Combine(Filesystem.GetAssemblyDirectoryPath(), "choreomaster.updz");

      //get info about installation update from server
      try
      {
        doc.Load(updateXmlUrl);
      }
      catch
      {
        return new Version(0, 0, 0, 0);
      }

      //read data from xml doc.
      Version updateVersion = new Version(0, 0, 0, 0);
      string updateFileName = string.Empty;
      string updateFileMD5 = string.Empty;

      try
      {
        updateFileName = doc.SelectSingleNode("UPDATE/FILENAME").InnerText.Trim();
        updateVersion = new Version(doc.SelectSingleNode("UPDATE/VERSION").InnerText.Trim());
        updateFileMD5 = doc.SelectSingleNode("UPDATE/MD5").InnerText.Trim();
      }
      catch
      {
        return new Version(0, 0, 0, 0);
      }

      //check if available version is newer
      if (Assembly.GetEntryAssembly().GetName().Version < updateVersion)
      {
        if (!versionCheckWithoutDownload)
        {
          try
          {
            using (var webClient = new WebClient())
            {
              var updateDownload = webClient.DownloadData(Path.Combine(updateUrlBase, updateFileName));
              if (updateDownload != null)
              {
                string downloadMD5;
                using (var md5 = MD5.Create())
                {
                  // BitConverter gives hex pairs joined by dashes; removing them gives one hex
                  // string that is compared with the XML value ignoring case.
                  downloadMD5 = BitConverter.ToString(md5.ComputeHash(updateDownload)).Replace("-", string.Empty);
                }
                if (!string.Equals(downloadMD5, updateFileMD5, StringComparison.OrdinalIgnoreCase))
                {
                  return new Version(0, 0, 0, 0);
                }

                using (FileStream fs = new FileStream(autoUpdateUpdzFullFilename, FileMode.Create))
                {
                  fs.Write(updateDownload, 0, updateDownload.Length);
                }
                // Set only after the file is written, so the timer skips further downloads while
                // that file still exists.
                programUpdateDownloaded = true;
              }
            }
          }
          catch
          {
            return new Version(0, 0, 0, 0);
          }
        }
      }
      else
      {
        //set to no new version
        updateVersion = new Version(0, 0, 0, 0);
      }

      return updateVersion;
    }

    //Event-Methoden
    private void WindowClosing(object sender, CancelEventArgs args)
    {
      if (ConfirmShutdown() != MessageBoxResult.Yes)
      {
        args.Cancel = true;
        return;
      }
      CreateBackup();
      ExitCleanUpStatics();
    }

    private void btnLicense_Click(object sender, RoutedEventArgs args)
    {
      new LicenseWindows(this).ShowDialog();
    }

    /// <summary>
    /// In help mode, a click shows help and, if that succeeds, leaves help mode, restores the
    /// cursor and marks the event handled. Outside help mode the click hides help.
    /// </summary>
    private void ProgramInfosViewClicked(object sender, MouseButtonEventArgs args)
    {
      if (isHelpMode)
      {
        var b = HelpHelper.ShowHelp();
        if (b)
        {
          isHelpMode = false;
          Mouse.OverrideCursor = null;
          args.Handled = true;
        }
      }
      else
      {
        HelpHelper.HideHelp();
      }
    }

    private void NewClick(object sender, RoutedEventArgs args)
    {
      if ((UndoStackCountSinceLastSave != 0) && (MessageBoxEx.Show(this, ResourceLibrary.Resources.NeueChoreographieAlleUngespeichertenÄnderungenGehenVerloren, ResourceLibrary.Resources.NeueChoreographie, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes))
      {
        return;
      }

      // The current choreo is pushed for undo before the wizard opens, so after a new choreo is
      // created the previous one can be restored with undo.
      PushUndo();

      var choreo = Choreography.CreateNew();
      var dialog = new NewChoreoWizard(choreo, this);
      if (dialog.ShowDialog() == true)
      {
        // The dancers turn against the floor, as RotateFloor_Click keeps them.
        choreo.Settings.DancerPosition = (FrontPosition)((4 - (int)choreo.Settings.FrontPosition) % 4);
        OpenChoreo(choreo);
        // Clearing the path makes the new choreo count as unsaved on disk, so autosave and backups
        // skip it until it is saved.
        ChoreoPath = null;
        UndoStackCountSinceLastSave = 0;
      }
    }

    /// <summary>
    /// SaveTexts runs before the choreo is written. A successful save adopts the new path and
    /// resets the unsaved-step counter, so closing no longer prompts.
    /// </summary>
    private void SaveAsClick(object sender, RoutedEventArgs args)
    {
      var dialog = new SaveFileDialog
      {
        DefaultExt = ".choreo",
        Filter = ResourceLibrary.Resources.ChoreographienChoreo
      };
      if (dialog.ShowDialog() == true)
      {
        SaveTexts();
        CurrentChoreo.Save(dialog.FileName);
        ChoreoPath = dialog.FileName;
        StatusBar.Text = string.Format(ResourceLibrary.Resources.ChoreoGespeichertUnter0, dialog.FileName);
        UndoStackCountSinceLastSave = 0;
        DisplayInfoOverlay("Choreo gespeichert", false, 800);
      }
    }

    /// <summary>
    /// Asks for a PDF path, defaulting to the choreo's file name, then for export options. The wait
    /// cursor is used while exporting, and the finally block resets it on every exit, including
    /// exceptions.
    /// </summary>
    private void ExportPdfClick(object sender, RoutedEventArgs args)
    {
      try
      {
        var dialog = new SaveFileDialog
        {
          FileName = ChoreoPath != null ? Path.GetFileNameWithoutExtension(ChoreoPath) : string.Empty,
          DefaultExt = ".pdf",
          Filter = ResourceLibrary.Resources.PDFPdf
        };

        if (dialog.ShowDialog() == true)
        {
          var optionsWindow = new PdfExportOptionsWindow(pdfOptions, dialog.FileName, this, CurrentChoreo);
          optionsWindow.Owner = this;
          if (optionsWindow.ShowDialog() == true)
          {
            Mouse.OverrideCursor = Cursors.Wait;
            pdfOptions = optionsWindow.ChangedPdfOptions;
            SaveTexts();
            bool canceled = false;
            // While the target file is in use, the user is asked to close it; the wait cursor is
            // lifted during the message box. Cancel ends the loop and reports the export as
            // aborted instead of writing.
            while (!canceled && IsFileInUse(dialog.FileName))
            {
              Mouse.OverrideCursor = null;
              var r = MessageBoxEx.Show(this, ResourceLibrary.Resources.DieDateiIstGeradeGeöffnetUndKannNichtGespeichertWerdenBitteErstSchließen, ResourceLibrary.Resources.DateiInBenutzung, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
              Mouse.OverrideCursor = Cursors.Wait;
              if (r == MessageBoxResult.Cancel)
              {
                canceled = true;
              }
            }
            if (!canceled)
            {
              PdfCreator.SavePdf(this, dialog.FileName, pdfOptions, CurrentChoreo, License);
              StatusBar.Text = string.Format(ResourceLibrary.Resources.ChoreoAlsPDFGespeichertUnter0, dialog.FileName);
              DisplayInfoOverlay(StatusBar.Text, false, 800);
            }
            else
            {
              StatusBar.Text = string.Format(ResourceLibrary.Resources.PDFErstellungAbgebrochen0, dialog.FileName);
              DisplayInfoOverlay(StatusBar.Text, true, 800);
            }
          }
        }
      }
      finally
      {
        Mouse.OverrideCursor = null;
      }
    }

    private void SettingsClick(object sender, RoutedEventArgs args)
    {
      // Accepting the settings dialog only shows a restart notice.
      var dialog = new ProgramSettingsWindow(CurrentChoreo, this);
      if (dialog.ShowDialog() == true)
      {
        MessageBoxEx.Show(this, ResourceLibrary.Resources.ZumÜbernehmenDerEinstellungenMussDasProgrammNeuGestartetWerden, ResourceLibrary.Resources.NeuStarten, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
    }

    /// <summary>
    /// With no unsaved steps it answers Yes without asking; otherwise the user's Yes/No decides.
    /// </summary>
    private MessageBoxResult ConfirmShutdown()
    {
      if (UndoStackCountSinceLastSave == 0)
      {
        return MessageBoxResult.Yes;
      }

      return MessageBoxEx.Show(this, string.Format(ResourceLibrary.Resources.JetztBeenden0AlleUngespeichertenÄnderungenGehenVerloren, Environment.NewLine), ResourceLibrary.Resources.Beenden, MessageBoxButton.YesNo, MessageBoxImage.Question);
    }

    private void UndoClick(object sender, RoutedEventArgs args) => PopUndo();

    private void RedoClick(object sender, RoutedEventArgs args) => PopRedo();
  }
}
