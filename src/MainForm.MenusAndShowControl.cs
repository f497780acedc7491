/*
 * Handles the main form's menu commands and live show control: settings and help dialogs, reports,
 * arming and uploading the show to connected cubes, start, pause and stop, bumping script time,
 * switching the item and stash tabs, and reacting to data-change notifications. Arming runs on a
 * background task, and ArmShow marshals back to the UI thread with Invoke to show a modal status
 * form while a delayed task starts the upload and reports progress through the
 * statusProgressUpdate delegate. Bump handlers advance the script through ScriptSyncManager and
 * add to bumpTime, which together with startTime rebuilds currentTime for resyncing music. Tab
 * clicks set currentItemTab or currentStashTab first, and the Set...Look methods then read those
 * fields to recolor buttons, show panels and retitle tooltips. dataChanged dispatches on the table
 * name to refresh the lists and the timeline.
 */
using BrightIdeasSoftware;
using ZalbeRel.CueControls;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Network;
using ZalbeRel.Properties;
using ZalbeRel.Reporting;
using NAudio.Wave;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalbeRel
{
	public partial class MainForm : Form
	{
		#region Private Methods

		#region Setting Forms

		private void fieldSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FieldSettingsForm form = new FieldSettingsForm();
			// Stash columns are rebuilt only when the dialog returns OK, so changed field settings
			// show up right away.
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				SetUpStashColumns();
			}
		}

		private void resetScreenSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
            string message = "Doing a reset of the settings will revert back all of the screen settings to their default.\n\nReset settings?";
            if (MessageBox.Show(message, "Reset Settings", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Default.Reset wipes every user setting, so the account, online database and
                // current show values are captured first and written back before Save; otherwise a
                // screen reset would also sign the user out and drop the open show.
                Properties.Settings defaultSetting = Properties.Settings.Default;

                string username = defaultSetting.EmailAddress;
                string password = defaultSetting.Password;
                string onlineDBID = defaultSetting.OnlineDBID;
                string showID = defaultSetting.CurrentShowID;
                // The zoom level is kept so it can be compared once the defaults are applied; the
                // zoom look and the timeline are only redrawn when the two differ.
                byte zoomLevel = this.zoomLevel;

                defaultSetting.Reset();

                defaultSetting.EmailAddress = username;
                defaultSetting.Password = password;
                defaultSetting.OnlineDBID = onlineDBID;
                defaultSetting.CurrentShowID = showID;

                defaultSetting.Save();

                // reset the working settings on the kids
                this.Size = defaultSetting.SettingMainSize;
                // The splitter distances are applied after the form size is restored, so they are
                // set against the default window size.
                mainSplitContainer.SplitterDistance = defaultSetting.SettingMainSplitterDistance;
                itemsSplitContainer.SplitterDistance = defaultSetting.SettingItemsSplitterDistance;
                if (this.zoomLevel != zoomLevel)
                {
                    this.SetZoomLook();
                    this.UpdateTimelineData();
                }
                // Each list follows the same order: rebuild its columns, apply the column setup
                // from settings, then reload its rows.
                cuesListView.RebuildColumns();
				SetUpCueColumns();
                UpdateCuesListData();
                stashListView.RebuildColumns();
				SetUpStashColumns();
				UpdateStashListData();
                masterStashListView.RebuildColumns();
				SetUpMasterStashColumns();
				SetAutoNumberLook();
            }
		}
		
		private void changeAccountToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LoginForm form = new LoginForm();
			form.changingAccounts = true;
			if (form.ShowDialog(this) == DialogResult.OK)
			{
			}
		}

		#endregion
		#region Help/About

		private void showCreatorGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DocumentViewerForm form = new DocumentViewerForm();
			form.Text = "ZalbeRel Guide";
			// The path is built from the application's startup folder. The viewer opens modeless,
			// unlike the other dialogs here, so the guide can stay open beside the main form.
			form.documentPath = Application.StartupPath + @"\Documentation\ZalbeRelGuide.pdf";
			form.Show(this);
		}
		
		private void cubesListMenuItem_Click(object sender, EventArgs e)
		{
			CubeListForm form = new CubeListForm();
			form.ShowDialog(this);
		}

		private void firingModulesMenuItem_Click(object sender, EventArgs e)
		{
		}
		
		private void distanceTestMenuItem_Click(object sender, EventArgs e)
		{
			DistanceTestForm form = new DistanceTestForm();
			form.ShowDialog(this);
		}

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm form = new AboutForm();
            form.ShowDialog(this);
        }

        #endregion
		#region Stash

		private void stashMenuItem_Click(object sender, EventArgs e)
		{
			StashItemListForm form = new StashItemListForm();
			if (form.ShowDialog(this) == DialogResult.OK)
			{
			}
		}

		#endregion

        #region Runtime Methods

        private void StartShow()
        {
			// Cue selection is cleared in both the timeline container and the list before editing
			// is disabled. Local playback then starts before the devices are told to start the
			// script.
			cueContainer.ClearSelectedCues(false);
            cuesListView.SelectedObjects = null;
            DisableAllForScriptPlaying(false);
            ScriptPlay();
            ScriptSyncManager.Manager.StartScript();
        }

        private void startPauseButton_Click(object sender, EventArgs e)
        {
            // scriptRunning decides whether the button acts as start or pause. When pausing, the
            // devices are paused before local playback, and the button look is refreshed in both
            // cases.
            if (!ScriptSyncManager.Manager.scriptRunning)
            {
                StartShow();
            }
            else
            {
                ScriptSyncManager.Manager.PauseScript();
                ScriptPause();
            }
            SetStartPauseShowLook();
        }
        
        private void stopShowButton_Click(object sender, EventArgs e)
        {
            EndShow(false);
        }

        private void socketStatusChanged(bool isConnected, SocketManager socket)
        {
            // Socket callbacks may arrive off the UI thread, so the list update runs through
            // Invoke. The list is rebuilt from all connected sockets, whichever socket changed,
            // and shows each one's cube name.
            statusListBox.Invoke(((MethodInvoker)delegate
            {
                statusListBox.Items.Clear();
                List<SocketManager> connectedSockets = SocketsManager.Manager.GetConnectedSockets();
                if (connectedSockets != null && connectedSockets.Count > 0)
                {
                    foreach (SocketManager con in connectedSockets)
                    {
                        statusListBox.Items.Add(con.cubeName);
                    }
                }
            }));
        }

        #region Arm Handling

        private void UploadScriptToDevices()
        {
            ScriptSyncManager.Manager.UploadScriptToDevices();
            // Progress is reported as 1 of 1 through statusProgressUpdate, which during arming is
            // wired to the status form's handler.
            statusProgressUpdate("Uploading Show...", 1, 1);
            SetStartPauseShowLook();
        }

        /// <summary>
        /// Runs on a thread-pool thread started from armSwitchControl_CheckedChanged, so any UI
        /// work goes through Invoke.
        /// </summary>
        private void ArmShow()
        {
            if (SocketsManager.Manager.GetConnectedSockets().Count > 0)
            {
                // Step-fire arming runs on its own task, so it does not wait for the upload below.
                Task.Run(() => ArmStepFire());
                // if there are only steps, there is nothing to upload
                if (DatabaseManager.Instance.AllNonStepCues(DataSyncManager.Instance.currentShow).Count > 0)
                {
                    // The status form's handler is subscribed before the upload is scheduled. The
                    // one-second delay lets ShowDialog open before progress arrives, and
                    // ShowDialog blocks this UI callback until the form closes, after which the
                    // handler is removed.
                    this.Invoke(((MethodInvoker)delegate
                    {
                        statusForm = new StatusForm();
                        statusForm.status = "Uploading Show...";
                        statusForm.subStatus = " ";
                        statusProgressUpdate += statusForm.statusProgressUpdate;
                        Task.Delay(1000).ContinueWith(o =>
                        {
							UploadScriptToDevices();
                        });
                        statusForm.ShowDialog(this);
                        statusProgressUpdate -= statusForm.statusProgressUpdate;
                    }));
                }
            }
            else
            {
                // Unchecking the switch raises CheckedChanged again with Checked false, which does
                // not start another arm attempt and only refreshes the step group and button look.
                armSwitchControl.Invoke(((MethodInvoker)delegate
                {
                    armSwitchControl.Checked = false;
                }));
                MessageBox.Show("You are not currently connected to a Bravovo Cube. Please make sure you are connected to BravovoCubeNetwork.", "Not Connected", MessageBoxButtons.OK);
            }
        }

        private void armSwitchControl_CheckedChanged(object sender, EventArgs e)
        {
            if (armSwitchControl.Checked)
            {
                Task.Run(() => ArmShow());
            }
            // The step-fire controls are shown only when a show is loaded, that show uses step
            // fire, and the switch is armed.
            stepFireGroup.Visible = currentShow != null && currentShow.StepFire && armSwitchControl.Checked;
            SetStartPauseShowLook();
        }

        #endregion

        #region Bump Handling

        private void BumpToNextCue()
        {
            // The script is bumped forward to the next cue available at currentTime. For example,
            // at currentTime 12.0 with the next cue igniting at 15.5, it bumps 3.5 seconds and
            // adds 3.5 to bumpTime. If no cue is found, nothing changes.
            CueDataClass cue = CueManager.Manager.NextAvailableCueForFiring(currentTime);

            if (cue != null)
            {
                double diffTimeinSecs = cue.IgnitionTime - currentTime;
                bumpTime += diffTimeinSecs;
                ScriptSyncManager.Manager.BumpScript(Convert.ToSingle(diffTimeinSecs));
            }
        }

        private void bumpButton_Click(object sender, EventArgs e)
        {
            var senderControl = (Button)sender;
            // The button's Tag string picks the bump: "0" is 0.5 s, "1" is 1 s, "2" is 5 s and "3"
            // is the next cue. Any other tag bumps nothing, but still resyncs music when that box
            // is checked.
            switch (senderControl.Tag)
            {
                case "0":
                    ScriptSyncManager.Manager.BumpScript(.5f);
                    bumpTime = bumpTime + .5;
                    break;
                case "1":
                    ScriptSyncManager.Manager.BumpScript(1);
                    bumpTime = bumpTime + 1;
                    break;
                case "2":
                    ScriptSyncManager.Manager.BumpScript(5);
                    bumpTime = bumpTime + 5;
                    break;
                case "3":
                    BumpToNextCue();
                    break;
                default:
                    break;
            }
			if (bumpMusicCheckBox.Checked)
			{
                // Show time is wall-clock time since startTime plus all bumps so far. For example,
                // 30 s after start with bumpTime 6.5, music is moved to 36.5 s.
                currentTime = (DateTime.Now - startTime).TotalSeconds + bumpTime;
                BumpMusicToCurrentTime(currentTime);
            }
		}

        #endregion

		#endregion

		#region Item Tab Looks
		
		private void SetItemTabsLook()
		{
			// The active tab is highlighted with ControlLight and the others use Control.
			cuesStripButton.BackColor = currentItemTab == ItemTab.Cues ? SystemColors.ControlLight : SystemColors.Control;
			stepsStripButton.BackColor = currentItemTab == ItemTab.Steps ? SystemColors.ControlLight : SystemColors.Control;
			dmxStripButton.BackColor = currentItemTab == ItemTab.DMX ? SystemColors.ControlLight : SystemColors.Control;
            // The Steps button is hidden unless the show uses step fire; dataChanged moves the tab
            // back to Cues when step fire is turned off, so a hidden Steps tab does not stay
            // active.
            stepsStripButton.Visible = currentShow != null && currentShow.StepFire;

			CuesShowHide(currentItemTab == ItemTab.Cues);
			StepsShowHide(currentItemTab == ItemTab.Steps);
            DMXShowHide(currentItemTab == ItemTab.DMX);
			
			string itemName = "Cue";
			if (currentItemTab == ItemTab.Steps)
				itemName = "Step";
            else if (currentItemTab == ItemTab.DMX)
                itemName = "DMX Item";

            addItemStripButton.ToolTipText = "Add " + itemName;
			// On the Steps tab the duplicate tooltip still says "Cue", while add, edit and delete
			// say "Step".
			duplicateItemStripButton.ToolTipText = "Duplicate " + (currentItemTab == ItemTab.Steps ? "Cue" : itemName);
			editItemStripButton.ToolTipText = "Edit " + itemName;
			deleteItemStripButton.ToolTipText = "Delete " + itemName;
			
			SetAutoNumberLook();
		}
		
		private void itemTabStripButton_Click(object sender, EventArgs e)
		{
			// The tab field is set, and that tab's command look applied, before the shared refresh
			// calls below, because they read currentItemTab. The stash tab look is refreshed here
			// as well.
			if (sender == cuesStripButton)
			{
				currentItemTab = ItemTab.Cues;
				SetCuesCommandsLook();
			}
			else if (sender == stepsStripButton)
			{
				currentItemTab = ItemTab.Steps;
				SetStepsCommandsLook();
			}
			else if (sender == dmxStripButton)
			{
                currentItemTab = ItemTab.DMX;
                SetDMXCommandsLook();
			}
            UpdateTotals();
			SetItemTabsLook();
			SetStashTabsLook();
			SetGridLook();
		}

		#endregion

		#region Stash Tab Looks
		
		private void SetStashTabsLook()
		{
			stashStripButton.BackColor = currentStashTab == StashTab.Stash ? SystemColors.ControlLight : SystemColors.Control;
			findFireworkStripButton.BackColor = currentStashTab == StashTab.Master ? SystemColors.ControlLight : SystemColors.Control;
			sequenceStripButton.BackColor = currentStashTab == StashTab.Sequence ? SystemColors.ControlLight : SystemColors.Control;

			StashShowHide(currentStashTab == StashTab.Stash);
			MasterStashShowHide(currentStashTab == StashTab.Master);
			SequenceShowHide(currentStashTab == StashTab.Sequence);
			
			// Only the Master tab changes sharedItemName, so on the Sequence tab the edit button
			// and menu still say "Stash Item" while the add tooltip says "Sequence".
			string itemName = "Stash Item";
			string sharedItemName = "Stash Item";
			if (currentStashTab == StashTab.Master) 
			{
				itemName = "To My Stash";
				sharedItemName = "Shared Firework";
			} 
			else if (currentStashTab == StashTab.Sequence) 
			{
				itemName = "Sequence";
			}
			
			addStashStripButton.ToolTipText = "Add " + itemName;
			// On the Master tab the new item command becomes "Add To My Stash"; every other tab
			// shows "New...".
			newStashMenuItem.Text = currentStashTab == StashTab.Master ? "Add To My Stash" : "New...";
			editStashStripButton.ToolTipText = "Edit " + sharedItemName;
			editStashMenuItem.Text = "Edit " + sharedItemName + "...";
		}
		
		private void stashTabStripButton_Click(object sender, EventArgs e)
		{
			if (sender == stashStripButton)
			{
				currentStashTab = StashTab.Stash;
				SetStashCommandsLook();
			}
			else if (sender == findFireworkStripButton)
			{
				currentStashTab = StashTab.Master;
				SetMasterStashCommandsLook();
			}
			else if (sender == sequenceStripButton)
			{
				currentStashTab = StashTab.Sequence;
				SetSequenceCommandsLook();
			}
			SetStashTabsLook();
		}

        #endregion

        #region Delegates

        public void dataChanged(string tableName, IEnumerable<BaseDataClass> changedRecords)
        {
            // For SHOW changes only the first record is inspected, and only a StepFire change on
            // the currently open show is acted on.
            if (tableName == "SHOW")
            {
                if (changedRecords.Count() > 0)
                {
                    ShowDataClass recEvent = changedRecords.First() as ShowDataClass;
                    if (this.currentShow != null)
                    {
                        if (this.currentShow.RecID == recEvent.RecID)
                        {
                            if (this.currentShow.StepFire != recEvent.StepFire)
                            {
                                this.currentShow.StepFire = recEvent.StepFire;
                                if (!this.currentShow.StepFire)
                                {
                                    // When step fire is switched off, the Cues tab is selected
                                    // before SetItemTabsLook hides the Steps button.
                                    this.currentItemTab = ItemTab.Cues;
                                }
                                this.SetItemTabsLook();
                            }
                        }
                    }
                }
            }
            if (tableName == "CUE")
            {
                // These direct casts require the notifier to pass a List of the matching record
                // type; any other IEnumerable throws InvalidCastException. The same changed cues
                // update the cue list, the DMX list and the timeline, and the stash list is fully
                // reloaded.
                UpdateCuesListDataChanged((List<CueDataClass>)changedRecords);
                UpdateDMXListDataChanged((List<CueDataClass>)changedRecords);
                UpdateStashListData();
                SetupTimelineFromCues((List<CueDataClass>)changedRecords, false);
            }

            if (tableName == "STASH")
            {
                UpdateStashListDataChanged((List<StashItemDataClass>)changedRecords);
            }

            if (tableName == "SEQUENCE")
            {
                UpdateSequenceListData();
            }

            if (tableName == "SETTINGS")
            {
            }
        }

        #endregion

        #endregion

        private void mainSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The script area is resized whenever the main splitter moves.
            CalculateScriptSize();
        }
		
		private void dMXToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SequenceEntryForm form = new SequenceEntryForm();
			form.ShowDialog();
		}

        private void cuesListingReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintCueListingReport();
        }

        private void stashListingReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintStashReport();
        }

        private void moduleLabelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
			// The label size notice is shown modally before the report is built, so the viewer
			// opens only after the user closes it.
			string message = "Currently the Modules Label Report only supports 2.5\" x 1.563\" labels. Searching Amazon for 2.5\" labels will find you the right ones.\n\n";
			message += "Please contact support if you have label sizes you would like to see supported in a future release.";

			MessageBox.Show(message);
			List<object> moduleLabels = new List<object>();
			foreach (ModuleDataClass module in ModuleManager.manager.GetModulesForReport(currentShow))
			{
				// Each module from GetModulesForReport is wrapped in a ModuleLabelDataClass row
				// for the report.
				ModuleLabelDataClass labelData = new ModuleLabelDataClass(module);
				moduleLabels.Add(labelData);
			}

			ReportViewerForm form = new ReportViewerForm();
			form.reportTitle = "Module Labels";
			// The data source name is the dataset name the embedded RDLC report binds to, and the
			// resource string is the report's embedded resource name in the assembly.
			form.reportDataSource = "ModulesDataSet";
            form.reportResource = @"ZalbeRel.Reporting.ModuleLabelReport.rdlc";
			form.reportRows = moduleLabels;
			form.Show();
        }

        #region Standard

        protected override void Dispose(bool disposing)
        {
            // Standard form disposal releases the designer's component container only when called
            // with disposing true, then lets the base form dispose itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion
    }
}
