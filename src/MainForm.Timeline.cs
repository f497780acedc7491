/*
 * Drives the show timeline and playback from the main form. A background task recalculates the
 * show, redraws the waveform and reloads the timeline while a modal status form waits. A timer
 * advances currentTime from startTime and bumpTime, starts the music at MusicStart, updates cue
 * statuses and ends the show at its duration. Alignment and add-cue actions change cues through
 * CueManager or DatabaseManager, then copy the new times into both list views, rebuild the
 * timeline and save. Work that can run off the UI thread goes through Invoke on the controls.
 */
using BrightIdeasSoftware;
using ZalbeRel.CueControls;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        #region Timeline settings
        /// <summary>
        /// Keeps only cues of the current show that are not Step cues. When clearTracks is true the
        /// timeline is rebuilt with AddCues; otherwise UpdateCues changes only the cues passed in,
        /// as AddEmptyCue does with its single new cue. Invoke is needed because this runs from the
        /// background update task. An empty filtered list leaves the timeline unchanged.
        /// </summary>
        private void SetupTimelineFromCues(List<CueDataClass> cues, bool clearTracks = false)
        {
            if (currentShow == null)
            {
                return;
            }

            cueContainer.show = currentShow;

            List<CueDataClass> showCues = cues.Where(cue => (cue.ShowID == currentShow.RecID) && (cue.CueType != (int)DataModel.CueType.Step)).ToList();

            if (showCues.Count > 0)
            {
                cueContainer.Invoke((MethodInvoker)(() =>
                {
                    cueContainer.zoomLevel = zoomLevel;

                    if (clearTracks)
                    {
                        cueContainer.AddCues(showCues, currentShow);
                    }
                    else
                    {
                        cueContainer.UpdateCues(showCues);
                    }
                }));
            }
        }

        /// <summary>
        /// Full reload: takes all non-Step cues of the current show from the database and rebuilds
        /// the tracks.
        /// </summary>
        private void SetupTimelineFromCues()
        {
            List<CueDataClass> cues = DatabaseManager.Instance.AllNonStepCues(currentShow);

            SetupTimelineFromCues(cues, true);
        }

        /// <summary>
        /// Runs only while a script is running and is called on every indicator tick. It applies
        /// the same rules to the cue list and then to the DMX list.
        /// </summary>
        private void UpdateCueStatus()
        {
            if (!ScriptSyncManager.Manager.scriptRunning)
            {
                return;
            }

            // Candidates are cues not yet Complete whose ignition time has been reached. The list
            // is materialised so statuses can change while it is walked.
            IEnumerable<CueDataClass> updateCues = cuesListView.Objects.Cast<CueDataClass>().Where(x => (x.Status != CueStatus.Complete) && (x.IgnitionTime <= currentTime)).ToList();
            foreach (CueDataClass cue in updateCues)
            {
                int currentStatus = cue.Status;

                // Running only when the time is strictly inside the cue's span; otherwise
                // Complete. For ignition 10 and duration 3: time 11 gives Running, and time 13
                // gives Complete.
                if ((cue.IgnitionTime < currentTime) && ((cue.IgnitionTime + cue.Duration) > currentTime))
                {
                    cue.Status = CueStatus.Running;
                }
                else
                {
                    cue.Status = CueStatus.Complete;
                }

                // The timeline is redrawn only for cues whose status changed, which keeps the
                // per-tick cost low.
                if (cue.Status != currentStatus)
                {
                    cueContainer.UpdateCue(cue);
                }
            }
            // Every candidate is refreshed in the list, whether or not its status changed.
            cuesListView.UpdateObjects(updateCues.ToList());

            updateCues = dmxListView.Objects.Cast<CueDataClass>().Where(x => (x.Status != CueStatus.Complete) && (x.IgnitionTime <= currentTime)).ToList();
            foreach (CueDataClass cue in updateCues)
            {
                int currentStatus = cue.Status;

                if ((cue.IgnitionTime < currentTime) && ((cue.IgnitionTime + cue.Duration) > currentTime))
                {
                    cue.Status = CueStatus.Running;
                }
                else
                {
                    cue.Status = CueStatus.Complete;
                }

                if (cue.Status != currentStatus)
                {
                    cueContainer.UpdateCue(cue);
                }
            }
            dmxListView.UpdateObjects(updateCues.ToList());
        }
        #endregion

        #region UI Timeline Handling
        /// <summary>
        /// Runs on a worker task started by UpdateTimelineData, so every control access inside goes
        /// through Invoke.
        /// </summary>
        private void UpdateTimelineDataTask()
        {
            currentShow?.CalculateDuration();

            RenderWaveForm();
            SetupTimelineFromCues();

            SetShowInfoLook();

            // The final progress report of 1 of 1 goes to the status form that UpdateTimelineData
            // subscribed.
            statusProgressUpdate("Updating...", 1, 1);
        }

        /// <summary>
        /// Clears the timeline and waveform first, so nothing stale shows during the reload.
        /// </summary>
        private void UpdateTimelineData()
        {
            cueContainer.show = currentShow;
            cueContainer.RemoveAllCues();
            cueContainer.SetWaveForm(null);

            statusForm = new StatusForm();
            statusForm.status = "Updating...";
            statusForm.subStatus = " ";
            // Subscribed before the task starts, so the task's progress reports reach this status
            // form.
            statusProgressUpdate += statusForm.statusProgressUpdate;

            Task updateTimelineTask = new Task(UpdateTimelineDataTask);
            updateTimelineTask.Start();

            // ShowDialog blocks this method until the status form closes. The button looks below
            // are set only after that point.
            statusForm.ShowDialog(this);

            // Detached after the dialog, so later progress reports do not go to this status form.
            statusProgressUpdate -= statusForm.statusProgressUpdate;

            SetMusicControlsLook();
            SetCueAlignmentLook();
        }

        /// <summary>
        /// Recomputes the show duration and refreshes the duration, current and remaining labels
        /// after cue times change.
        /// </summary>
        private void CalculateScriptSize()
        {
            if (currentShow != null)
            {
                currentShow.CalculateDuration();
            }

            SetShowInfoLook();
        }
        #endregion

        #region UI Actions

        /// <summary>
        /// Counts selections across the cue and DMX lists. In child-grid mode a remembered last
        /// selection counts as one. Break-time and continuous alignment need more than one selected
        /// timeline cue and a count above one. Align-to-timeline needs at least one selection. For
        /// example, two cues selected in the cue list and none in DMX give a count of 2, so with
        /// two cues selected on the timeline the alignment buttons are enabled.
        /// </summary>
        private void SetCueAlignmentLook()
        {
            int selectionCount = 0;
            if (settings.CueChildListGrid && (lastSelectedCue != null))
            {
                selectionCount++;
            }
            else
            {
                selectionCount += cuesListView?.SelectedObjects.Count ?? 0;
            }

            if (settings.DMXChildListGrid && (lastSelectedDMXItem != null))
            {
                selectionCount++;
            }
            else
            {
                selectionCount += dmxListView?.SelectedObjects.Count ?? 0;
            }

            bool haveMultipleLists = selectionCount > 1;
            bool alignCues = (cueContainer.GetSelectedCues().Count > 1) && haveMultipleLists;

            alignBreakTimeStripButton.Enabled = alignCues;
            continuousStripButton.Enabled = alignCues;
            alignTimelineStripButton.Enabled = selectionCount > 0;
            alignBreaktimeMenuItem.Enabled = alignCues;
            continuousMenuItem.Enabled = alignCues;
            alignToTimelineMenuItem.Enabled = selectionCount > 0;
        }

        /// <summary>
        /// Zoom moves in steps of 4. Zoom out is disabled at 4 or below, so the level cannot step
        /// down to zero. The menu items mirror the toolbar buttons.
        /// </summary>
        private void SetZoomLook()
        {
            zoomInStripButton.Enabled = zoomLevel < maxZoomLevel;
            zoomOutStripButton.Enabled = zoomLevel > 4;

            zoomInMenuItem.Enabled = zoomInStripButton.Enabled;
            zoomOutMenuItem.Enabled = zoomOutStripButton.Enabled;

            cueContainer.zoomLevel = zoomLevel;
        }

        /// <summary>
        /// Each label is set through Invoke because this is also called from the background update
        /// task. Remaining time is the duration minus currentTime.
        /// </summary>
        private void SetShowInfoLook()
        {
            if (currentShow == null)
            {
                return;
            }

            showDurationLabel.Invoke((MethodInvoker)(() =>
            {
                showDurationLabel.Text = TimeDateClass.TimeAsString(currentShow.Duration);
            }));

            showCurrentLabel.Invoke((MethodInvoker)(() =>
            {
                showCurrentLabel.Text = TimeDateClass.TimeAsString(currentTime);
            }));

            showRemainingLabel.Invoke((MethodInvoker)(() =>
            {
                showRemainingLabel.Text = TimeDateClass.TimeAsString(currentShow.Duration - currentTime);
            }));
        }

        /// <summary>
        /// At or past the end, playback restarts from zero and the indicator is reset.
        /// </summary>
        private void ScriptPlay()
        {
            if (currentTime >= currentShow.Duration)
            {
                currentTime = 0;
                bumpTime = 0;
                SetShowInfoLook();
                cueContainer.ResetIndicator();
            }

            if (currentShow.HaveMusic)
            {
                string filePath = OnlineFileManager.filePathForShow(currentShow);
                MusicManager.Manager.PrepareAudio(filePath);

                // With MusicStart 0 the audio starts at once, seeking first when resuming
                // mid-show. With a later MusicStart, IndicatorTimerFired starts it once
                // currentTime reaches that point.
                if (currentShow.MusicStart == 0)
                {
                    if (currentTime > 0)
                    {
                        MusicManager.Manager.SetCurrentTime(currentTime);
                    }
                    // PlayPause returns the new playing state, which is kept in musicPlaying.
                    musicPlaying = MusicManager.Manager.PlayPause();
                }
            }

            showPlaying = true;
            StartIndicator();
        }

        private void ScriptPause()
        {
            // Before the music has started (MusicStart) there is no audio to pause.
            if (currentShow.HaveMusic && musicPlaying)
            {
                musicPlaying = MusicManager.Manager.PlayPause();
                showPlaying = musicPlaying;
            }
            else
            {
                musicPlaying = false;
                showPlaying = false;
            }
            PauseIndicator();
        }

        /// <summary>
        /// Resets time and bumpTime to zero and stops both music and the indicator timer, then
        /// refreshes the controls and labels.
        /// </summary>
        private void ScriptStop()
        {
            MusicManager.Manager.Stop();

            currentTime = 0;
            bumpTime = 0;
            cueContainer.SetTimeIndicatorLook(currentTime);
            musicPlaying = false;
            showPlaying = false;
            indicatorTimer.Stop();

            SetMusicControlsLook();
            SetShowInfoLook();
            cueContainer.ResetIndicator();
        }

        /// <summary>
        /// Toggles playback according to showPlaying and then refreshes the music controls either
        /// way.
        /// </summary>
        private void PlayPauseScript()
        {
            if (showPlaying)
            {
                ScriptPause();
            }
            else
            {
                ScriptPlay();
            }

            SetMusicControlsLook();
        }

        /// <summary>
        /// Stops playback first. The sync and cue-reset steps run only if a script is running or
        /// paused. completed=false changes only the dialog wording.
        /// </summary>
        private void EndShow(bool completed = true)
        {
            MusicManager.Manager.Stop();
            musicPlaying = false;
            showPlaying = false;
            cueContainer.SetTimeIndicatorLook(currentTime);
            indicatorTimer.Stop();
            PauseIndicator();

            SetMusicControlsLook();

            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
            {
                // Read before StopScript, so it reflects whether the script was armed and uploaded
                // while it was still active.
                bool sendToCue = armSwitchControl.Checked && ScriptSyncManager.Manager.scriptUploaded;
                ScriptSyncManager.Manager.StopScript();

                bool showCompleted = false;

                if ( sendToCue )
                {
                    string windowTitle = "Show Completed";
                    string windowMessage = "The show " + currentShow.Name + " was completed!\n\n" +
                                           "Would you like to mark the show as completed and update your Stash?";
                    if (!completed)
                    {
                        windowTitle = "Show Stopped";
                        windowMessage = "The show " + currentShow.Name + " was stopped.\n\n" +
                                        "Would you like to mark the show as completed and update your Stash?";
                    }

                    if( MessageBox.Show(windowMessage, windowTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DatabaseManager.Instance.MarkShowCompleted(currentShow);
                        DataSyncManager.Instance.CheckForUpdatedShowsAsync();
                        DataSyncManager.Instance.CheckForUpdatedCues();
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                        showCompleted = true;
                    }
                }

                // If the show was not marked completed, whether the user declined or the script
                // was not armed, each cue of the show returns to Not_Run and is saved with a
                // refreshed timestamp. The stash list is then reloaded.
                if( !showCompleted )
                {
                    List<CueDataClass> cues = DatabaseManager.Instance.AllCues(currentShow, false);
                    foreach (CueDataClass cue in cues)
                    {
                        cue.Status = CueStatus.Not_Run;
                        cue.RefreshTimestamp();
                        DatabaseManager.Instance.UpdateTable("CUE", cue);
                    }
                    UpdateStashListData();
                }

                // Reloads the timeline and both lists so the new statuses are shown. ScriptStop
                // then rewinds to zero and the arm switch is cleared.
                UpdateTimelineData();
                UpdateCuesListData();
                UpdateDMXListData();

                SetStartPauseShowLook();
                ScriptStop();

                armSwitchControl.Checked = false;
                DisableAllForScriptPlaying(true);
            }
        }
        #endregion


        #region Timeline Interface Controls
        private void playStripButton_Click(object sender, EventArgs e)
        {
            PlayPauseScript();
        }

        private void stopStripButton_Click(object sender, EventArgs e)
        {
            ScriptStop();
        }

        /// <summary>
        /// Builds a query for the timeline's selected cues by RecID, ordered by ignition time,
        /// area, cue and name. Each ID is wrapped in single quotes with inner quotes doubled, so
        /// ab'c becomes 'ab''c'. A null ID becomes an empty quoted string.
        /// </summary>
        private List<CueDataClass> SelectedCues()
        {

            string[] cueIDs = cueContainer.GetSelectedCues().Select(x => x.RecID).ToArray();
            string selectString = "Select * FROM CUE WHERE RecID IN (" +
                string.Join(",", cueIDs.Select(item => "'" + (item ?? string.Empty).Replace("'", "''") + "'")) + ") ORDER BY IgnitionTime ASC, Area ASC, Cue ASC, Name ASC";

            return DatabaseManager.Instance.QueryCueTable(selectString);
        }

        /// <summary>
        /// Finds the list views' own instance with the same RecID, copies the new ignition time
        /// into it and recalculates its break time. A cue absent from a list is skipped.
        /// </summary>
        private void UpdateCueListViews(CueDataClass cue)
        {
            cuesListView.Invoke((MethodInvoker)(delegate ()
            {
                CueDataClass listCue = cuesListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                if (listCue != null)
                {
                    listCue.IgnitionTime = cue.IgnitionTime;
                    listCue.CalculateBreakTime();
                    cuesListView.RefreshObject(listCue);
                }
            }));

            dmxListView.Invoke((MethodInvoker)(delegate ()
            {
                CueDataClass listCue = dmxListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                if (listCue != null)
                {
                    listCue.IgnitionTime = cue.IgnitionTime;
                    listCue.CalculateBreakTime();
                    dmxListView.RefreshObject(listCue);
                }
            }));
        }

        /// <summary>
        /// Alignment needs at least two cues. The first returned cue is the anchor and is not
        /// pushed to the list views. After a change the timeline is rebuilt, the show resized and
        /// saved, and the selection restored on both interfaces.
        /// </summary>
        private void AlignBreakTime()
        {
            List<CueDataClass> updateCues = CueManager.Manager.AlignBreakTime(SelectedCues());
            if (updateCues.Count() > 1)
            {
                CueDataClass keyCue = updateCues.First();
                foreach (CueDataClass cue in updateCues)
                {
                    if (cue != keyCue)
                    {
                        UpdateCueListViews(cue);
                    }
                }

                SetupTimelineFromCues();
                CalculateScriptSize();
                DataSyncManager.Instance.SaveCurrentShow();

                CueManager.Manager.SetSelectedCues(updateCues, UpdateCueInterface.Both);
            }

            // Sorting runs even when nothing changed, so lists and timeline stay ordered by the
            // current times.
            cuesListView.Sort();
            dmxListView.Sort();
            cueContainer.SortCues();
        }

        private void alignBreakTimeStripButton_Click(object sender, EventArgs e)
        {
            AlignBreakTime();
        }

        /// <summary>
        /// Same flow as AlignBreakTime, but every returned cue is pushed to the list views and
        /// nothing is re-sorted afterwards.
        /// </summary>
        private void ContinuousCues()
        {
            List<CueDataClass> updateCues = CueManager.Manager.ContinuousCues(SelectedCues());
            if (updateCues.Count() > 1)
            {
                foreach (CueDataClass cue in updateCues)
                {
                    UpdateCueListViews(cue);
                }

                SetupTimelineFromCues();
                CalculateScriptSize();
                DataSyncManager.Instance.SaveCurrentShow();

                CueManager.Manager.SetSelectedCues(updateCues, UpdateCueInterface.Both);
            }
        }

        private void continuousStripButton_Click(object sender, EventArgs e)
        {
            ContinuousCues();
        }

        /// <summary>
        /// Moves the selected cues to currentTime. Unlike the other alignments, a single cue is
        /// enough.
        /// </summary>
        private void AlignToTimeline()
        {
            List<CueDataClass> updateCues = CueManager.Manager.AlignCuesToTimeline(SelectedCues(), currentTime);
            if (updateCues.Count() >= 1)
            {
                foreach (CueDataClass cue in updateCues)
                {
                    UpdateCueListViews(cue);
                }

                SetupTimelineFromCues();
                CalculateScriptSize();
                DataSyncManager.Instance.SaveCurrentShow();

                CueManager.Manager.SetSelectedCues(updateCues, UpdateCueInterface.Both);
            }

            cuesListView.Sort();
            dmxListView.Sort();
            cueContainer.SortCues();
        }

        private void alignTimelineStripButton_Click(object sender, EventArgs e)
        {
            AlignToTimeline();
        }

        /// <summary>
        /// Creates a cue at the indicator's time with a 5 second duration and saves it. It is then
        /// added to the timeline without a rebuild, and dataChanged tells other views about the new
        /// cue.
        /// </summary>
        private void AddEmptyCue()
        {
            CueDataClass cue = DatabaseManager.Instance.AddNewCue(null, currentTime);
            cue.Duration = 5.0f;

            DatabaseManager.Instance.UpdateTable("CUE", cue);

            List<CueDataClass> updateCues = new List<CueDataClass>() { cue };
            SetupTimelineFromCues(updateCues);
            DatabaseManager.Instance.dataChanged?.Invoke("CUE", updateCues);
            currentShow.CalculateDuration();
            SetShowInfoLook();
        }

        private void addEmptyCueStripButton_Click(object sender, EventArgs e)
        {
            AddEmptyCue();
        }

        /// <summary>
        /// zoomLevel is pixels per second, as used by UpdateIndicatorPosition, so changing it needs
        /// a full timeline reload and an indicator reposition.
        /// </summary>
        private void ZoomIn()
        {
            zoomLevel += 4;
            SetZoomLook();
            UpdateTimelineData();
            UpdateIndicatorPosition();
        }

        private void zoomInStripButton_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void ZoomOut()
        {
            zoomLevel -= 4;
            SetZoomLook();
            UpdateTimelineData();
            UpdateIndicatorPosition();
        }

        private void zoomOutStripButton_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }
        #endregion


        #region Timeline Menu Actions
        private void playMusicMenuItem_Click(object sender, EventArgs e)
        {
            PlayPauseScript();
        }

        private void stopMusicMenuItem_Click(object sender, EventArgs e)
        {
            ScriptStop();
        }

        private void alignBreaktimeMenuItem_Click(object sender, EventArgs e)
        {
            AlignBreakTime();
        }

        private void continuousMenuItem_Click(object sender, EventArgs e)
        {
            ContinuousCues();
        }

        private void alignToTimelineMenuItem_Click(object sender, EventArgs e)
        {
            AlignToTimeline();
        }

        private void addEmptyCueMenuItem_Click(object sender, EventArgs e)
        {
            AddEmptyCue();
        }

        private void zoomInMenuItem_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void zoomOutMenuItem_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }
        #endregion

        #region Indicator Movement
        /// <summary>
        /// Pauses during a drag and remembers whether playback was running, so indicator_MouseUp
        /// can resume it.
        /// </summary>
        private void indicator_MouseDown(Point mouseLocation)
        {
            musicWasPlayingOnMouseDown = showPlaying;
            if (showPlaying)
            {
                ScriptPause();
            }

            musicMouseDownLocation = mouseLocation;
        }

        private void indicator_MouseUp()
        {
            if (musicWasPlayingOnMouseDown)
            {
                ScriptPlay();
            }
        }

        /// <summary>
        /// Prepares the show's audio file and seeks it to the given time in seconds. It does
        /// nothing without a show or music.
        /// </summary>
        private void BumpMusicToCurrentTime(double time)
        {
            if (currentShow != null && currentShow.HaveMusic)
            {
                string filePath = OnlineFileManager.filePathForShow(currentShow);
                MusicManager.Manager.PrepareAudio(filePath);

                MusicManager.Manager.SetCurrentTime(time);
            }
        }

        /// <summary>
        /// The offset is added to currentTime in seconds, and the music follows the drag through
        /// BumpMusicToCurrentTime.
        /// </summary>
        private void indicator_MouseMove(double offset)
        {
            currentTime += offset;

            if (currentShow != null && currentShow.HaveMusic)
            {
                BumpMusicToCurrentTime(currentTime);
            }

            cueContainer.SetTimeIndicatorLook(currentTime);
            SetShowInfoLook();
        }
        #endregion

        #region Cue Grid Actions
        /// <summary>
        /// Writes each cue to the CUE table, then refreshes the show duration and labels.
        /// DelayedSave calls it through Task.Run.
        /// </summary>
        void SaveCues(List<CueDataClass> cues)
        {
            foreach (CueDataClass cue in cues)
            {
                DatabaseManager.Instance.UpdateTable("CUE", cue);
            }

            currentShow.CalculateDuration();
            SetShowInfoLook();
        }

        /// <summary>
        /// Saves once, 3 seconds after the first call. While a timer is pending, later calls are
        /// ignored, so the list passed to the first call is the one that is saved.
        /// </summary>
        private void DelayedSave(List<CueDataClass> cues)
        {
            if (saveTimer == null)
            {
                saveTimer = new Timer();
                saveTimer.Interval = 3000;
                saveTimer.Tick += new System.EventHandler((sender, e) => SaveTimerFired(sender, e, cues));
                saveTimer.Start();
            }
        }

        /// <summary>
        /// Clears saveTimer before saving, so the next DelayedSave call starts a new timer.
        /// </summary>
        private void SaveTimerFired(object sender, EventArgs e, List<CueDataClass> cues)
        {
            saveTimer.Dispose();
            saveTimer = null;
            Task.Run(() => SaveCues(cues));
        }

        /// <summary>
        /// Edits from the list grid are broadcast through CueManager tagged as List. The public
        /// overloads below react only to CueArea or Both.
        /// </summary>
        private void CuesUpdated(List<CueDataClass> cues)
        {
            CueManager.Manager.cuesUpdated.Invoke(cues, UpdateCueInterface.List);
        }

        private void CuesSelectionChanged(List<CueDataClass> cues)
        {
            CueManager.Manager.cuesSelectionChanged.Invoke(cues, UpdateCueInterface.List);
        }

        private void CueDoubleClicked(CueDataClass cue)
        {
            if (cue.CueType == (int)CueType.DMX)
            {
                OpenDMXEntry(cue.RecID);
            }
            else
            {
                OpenCueEntry(cue.RecID);
            }
        }

        /// <summary>
        /// Applies updates meant for the timeline area on its thread, then refreshes the alignment
        /// buttons.
        /// </summary>
        public void CuesUpdated(List<CueDataClass> cues, UpdateCueInterface cueInterface)
        {
            if ((cueInterface == UpdateCueInterface.CueArea) || (cueInterface == UpdateCueInterface.Both))
            {
                cueContainer.Invoke((MethodInvoker)(() =>
                {
                    cueContainer.UpdateCues(cues);
                }));

                SetCueAlignmentLook();
            }
        }

        public void CuesSelectionChanged(List<CueDataClass> cues, UpdateCueInterface cueInterface)
        {
            if ((cueInterface == UpdateCueInterface.CueArea) || (cueInterface == UpdateCueInterface.Both))
            {
                cueContainer.Invoke((MethodInvoker)(() =>
                {
                    cueContainer.SetSelectedCues(cues, true);
                }));

                SetCueAlignmentLook();
            }
        }
        #endregion

        #region Indications
        /// <summary>
        /// AutoScrollPosition.X is zero or negative when scrolled, which turns absolute pixels into
        /// visible ones. For example, 12.5 s at zoom 8 gives 100 px, and scrolled by 40 that
        /// becomes 60.
        /// </summary>
        public void UpdateIndicatorPosition()
        {
            int posX = (int)(currentTime * zoomLevel);
            posX += cueContainer.AutoScrollPosition.X;

            cueContainer.SetIndicatorX(posX);
        }

        private void IndicatorTimerFired(object sender, EventArgs e)
        {
            // Elapsed wall time since startTime plus bumpTime. StartIndicator backdates startTime
            // by currentTime, so resuming continues from the paused position.
            currentTime = (DateTime.Now - startTime).TotalSeconds + bumpTime;

            // Starts the audio once the show reaches MusicStart, covering shows whose music does
            // not begin at zero.
            if (currentTime >= currentShow.MusicStart && !musicPlaying)
            {
                musicPlaying = MusicManager.Manager.PlayPause();
            }

            SetShowInfoLook();
            UpdateIndicatorPosition();
            cueContainer.SetTimeIndicatorLook(currentTime);
            cueContainer.ScrollIndicatorIntoView();

            UpdateCueStatus();
            // Reaching the show duration ends the show as completed.
            if (currentTime >= currentShow.Duration)
            {
                EndShow();
            }
        }

        private void StartIndicator()
        {
            // Backdating by currentTime makes the next tick report the paused time. For example,
            // paused at 30 s, the first tick reads about 30 s.
            startTime = DateTime.Now.AddSeconds(-currentTime);
            startTime.AddSeconds(-bumpTime);
            bumpTime = 0;
            indicatorTimer.Start();
        }

        private void PauseIndicator()
        {
            indicatorTimer.Stop();
        }
        #endregion
    }
}
