/*
 * Runs the main window's steps list. Cues are added, duplicated and edited through a CueEntryForm,
 * and deleted in place. Cells are edited inline with a different editor per column, and rows and
 * cells are colored by step-fire status and firing type. The list also takes step-fire status
 * updates and counts visible steps and cues on a background worker. Selection handling shares the
 * ignoreStepsListSelectionChange flag, which code sets just before it changes the selection itself
 * so that SelectionChanged skips the next event. A cell edit passes through CellEditStarting,
 * CellEditValidating and CellEditFinishing in that order, and the totals worker shares its
 * progress through updatingStepsTotals, finishedCalculatingStepsTotals and
 * stepsTotalCalculationErrored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ZalbeRel.CueControls;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using ZalbeRel.Properties;
using Microsoft.Reporting.WinForms;
using NAudio.Wave;

namespace ZalbeRel
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Opens the entry form to create a cue as a new step: unlike AddCueToStep, no stepID or
		/// stepOrder is passed and addingStep is true.
		/// </summary>
		private void AddStepCueEntry()
		{
			CueEntryForm cueEntryForm = new CueEntryForm();
			cueEntryForm.adding = true;
			cueEntryForm.duplicateRecord = false;
			cueEntryForm.cueRecID = null;
			cueEntryForm.stepEntry = true;
			cueEntryForm.addingStep = true;
			this.ShowStepCueEntry(cueEntryForm);
		}

		/// <summary>
		/// Adds a cue to the step of the selected row by passing that row's StepID and StepOrder to
		/// the form, and does nothing when no row is selected. The recID and duplicating arguments
		/// are handed to the form unchanged.
		/// </summary>
		private void AddCueToStep(string recID = null, bool duplicating = false)
		{
			CueDataClass cueDataClass = (CueDataClass)stepsListView.SelectedObject;
			if (cueDataClass != null)
			{
				CueEntryForm cueEntryForm = new CueEntryForm();
				cueEntryForm.adding = true;
				cueEntryForm.duplicateRecord = duplicating;
				cueEntryForm.cueRecID = recID;
				cueEntryForm.stepEntry = true;
				cueEntryForm.stepID = cueDataClass.StepID;
				cueEntryForm.stepOrder = cueDataClass.StepOrder;
				this.ShowStepCueEntry(cueEntryForm);
			}
		}

		/// <summary>
		/// Duplicates within the selected cue's own step by passing its RecID to AddCueToStep with
		/// duplicating set to true.
		/// </summary>
		private void DuplicateStepCue()
		{
			CueDataClass cueDataClass = (CueDataClass)stepsListView.SelectedObject;
			if (cueDataClass != null)
			{
				AddCueToStep(cueDataClass.RecID, true);
			}
		}

		private void EditStepCue()
		{
			// With no current selection, the row last remembered by SelectionChanged or
			// CellEditStarting is edited instead.
			OLVListItem olvListItem = stepsListView.SelectedItem;
			if (olvListItem == null)
			{
				olvListItem = lastSelectedStep;
			}
			if (olvListItem != null)
			{
				var cueDataClass = (CueDataClass)olvListItem.RowObject;
				var cueEntryForm = new CueEntryForm();
				cueEntryForm.adding = false;
				cueEntryForm.duplicateRecord = false;
				cueEntryForm.cueRecID = cueDataClass.RecID;
				cueEntryForm.stepEntry = true;
				cueEntryForm.stepID = cueDataClass.StepID;
				cueEntryForm.stepOrder = cueDataClass.StepOrder;
				ShowStepCueEntry(cueEntryForm);
			}
		}

		private void DeleteStepCues()
		{
			if (stepsListView.SelectedObjects.Count > 0)
			{
				// The prompt is plural only for more than one selected row: one row gives "Cue?",
				// three give "Cues?".
				var text = "Are you sure you want to delete the selected Cue" + ((stepsListView.SelectedItems.Count > 1) ? "s?" : "?");
				var answer = MessageBox.Show(text, "Delete Cues", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (answer == DialogResult.Yes)
				{
					// Each cue is marked deleted in the database and then removed from the list
					// view, one at a time.
					foreach (CueDataClass cueDataClass in stepsListView.SelectedObjects)
					{
						DatabaseManager.Instance.MarkCueDeleted(cueDataClass);
						stepsListView.RemoveObject(cueDataClass);
					}
					// An update check runs only when the sync manager reports internet access.
					if (DataSyncManager.Instance.internetAvailable)
					{
						DataSyncManager.Instance.CheckForUpdatedCues();
					}
					// The show duration, show info, stash list and step totals are recomputed
					// afterwards so they match the list without the removed cues.
					currentShow.CalculateDuration();
					SetShowInfoLook();
					UpdateStashListData();
					UpdateStepsTotals();
				}
			}
		}

		private void StepsSearchForText(string searchText)
		{
			// Does nothing during startup. The skip flag is set so that a selection change caused
			// by the new filter is not handled as a user selection.
			if (!startingUp)
			{
				ignoreStepsListSelectionChange = true;
				stepsSearchText = searchText;
				stepsListView.ModelFilter = TextMatchFilter.Contains(stepsListView, searchText);
			}
		}

		private void stepsListView_SelectionChanged(object sender, EventArgs e)
		{
			// The flag skips exactly one event and then clears itself. Code that sets it must
			// therefore be sure a SelectionChanged follows, or the user's next selection is
			// ignored.
			if (ignoreStepsListSelectionChange)
			{
				ignoreStepsListSelectionChange = false;
			}
			else
			{
				lastSelectedStep = stepsListView.SelectedItem;
				// While a script runs or is paused, the selection is cleared so no rows can be
				// picked; lastSelectedStep still holds the item read just before.
				if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
				{
					stepsListView.SelectedObjects = new List<object>();
				}
				SetStepsCommandsLook();
				switch (currentStashTab)
				{
				case StashTab.Master:
					SetMasterStashCommandsLook();
					break;
				case StashTab.Stash:
					SetStashCommandsLook();
					break;
				}
				var list = new List<CueDataClass>();
				foreach (object selected in stepsListView.SelectedObjects)
				{
					var cueDataClass = (CueDataClass)selected;
					list.Add(cueDataClass);
				}
				// The selection is widened by FullCueSelection and then mapped back onto the
				// list's own objects by RecID rather than by reference.
				list = CueManager.Manager.FullCueSelection(list);
				// Set before SelectedObjects is assigned, so the SelectionChanged raised by that
				// assignment is skipped instead of running this expansion again.
				ignoreStepsListSelectionChange = true;
				if (stepsListView.Objects != null)
				{
					var selectedCues = new List<CueDataClass>();
					foreach (object item in stepsListView.Objects)
					{
						var cueDataClass = (CueDataClass)item;
						var match = list.FirstOrDefault((CueDataClass x) => x.RecID == cueDataClass.RecID);
						if (match != null)
						{
							selectedCues.Add(cueDataClass);
						}
					}
					Focus();
					stepsListView.SelectedObjects = selectedCues;
				}
			}
		}

		private void stepsListView_FormatRow(object sender, FormatRowEventArgs e)
		{
			// While step fire is active, rows are colored by status: Running is orange, Complete
			// is light gray and everything else is white. Cell formatting is switched off, so the
			// gray cells from FormatCell are not drawn; otherwise cell formatting follows the
			// StepsChildListGrid setting.
			if (StepFireManager.Manager.active)
			{
				e.UseCellFormatEvents = false;
				var cueDataClass = (CueDataClass)e.Model;
				if (cueDataClass.Status == CueStatus.Running)
				{
					e.Item.BackColor = Color.Orange;
				}
				else
				{
					if (cueDataClass.Status == CueStatus.Complete)
					{
						e.Item.BackColor = Color.FromArgb(255, Color.LightGray);
					}
					else
					{
						e.Item.BackColor = Color.White;
					}
				}
			}
			else
			{
				e.UseCellFormatEvents = Settings.Default.StepsChildListGrid;
			}
		}

		private void stepsListView_FormatCell(object sender, FormatCellEventArgs e)
		{
			// Break time is always grayed. Ignition time and firing type are grayed for every cue
			// whose firing type is not Cue, except the first cue of its area; these are the same
			// cells CellEditStarting refuses to edit.
			if (e.Column == stepBreakTimeColumn)
			{
				e.SubItem.BackColor = Color.LightGray;
			}
			if (e.Column == stepIgnitionTimeColumn || e.Column == stepFiringTypeColumn)
			{
				var cueDataClass = (CueDataClass)e.Model;
				var firstCue = CueManager.Manager.FirstCueForArea(cueDataClass.Area, cueDataClass.ShowID);
				if (firstCue != null && cueDataClass.FiringType != FiringType.Cue)
				{
					if (cueDataClass.RecID != firstCue.RecID)
					{
						e.SubItem.BackColor = Color.LightGray;
					}
				}
			}
		}

		private void addCueStripButton_Click(object sender, EventArgs e)
		{
			AddCueToStep(null, false);
		}

		private void addCueStripMenu_Click(object sender, EventArgs e)
		{
			AddCueToStep(null, false);
		}

		private void stepsListView_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-click editing is blocked while a script runs or is paused.
			if (!ScriptSyncManager.Manager.scriptRunning && !ScriptSyncManager.Manager.scriptPaused)
			{
				EditStepCue();
			}
		}

		private void stepsListView_CellEditStarting(object sender, CellEditEventArgs e)
		{
			var cueDataClass = (CueDataClass)e.RowObject;
			// Editing the row that is already selected keeps the current selection: only the
			// selection below is skipped, the checks, the time key filter and the custom editors
			// after it still apply.
			if (e.ListViewItem != lastSelectedStep)
			{
				// The flag is cleared here and set again just before SelectedObjects is assigned,
				// so only that assignment's event is skipped. Because that event is skipped, the
				// commands look and CueManager's selection are updated here directly.
				ignoreStepsListSelectionChange = false;
				lastSelectedStep = e.ListViewItem;
				if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
				{
					stepsListView.SelectedObjects = new List<object>();
				}
				var list = new List<CueDataClass>();
				list.Add(cueDataClass);
				ignoreStepsListSelectionChange = true;
				Focus();
				stepsListView.SelectedObjects = list;
				SetStepsCommandsLook();
				CueManager.Manager.SetSelectedCues(list, UpdateCueInterface.CueArea);
			}
			// For firing types other than Cue, only the area's first cue may change its ignition
			// time or firing type; editing any other cue is cancelled.
			if (e.Column == stepIgnitionTimeColumn || e.Column == stepFiringTypeColumn)
			{
				var firstCue = CueManager.Manager.FirstCueForArea(cueDataClass.Area, cueDataClass.ShowID);
				if (firstCue != null && cueDataClass.FiringType != FiringType.Cue)
				{
					if (cueDataClass.RecID != firstCue.RecID)
					{
						e.Cancel = true;
						return;
					}
				}
			}
			// Time columns keep their TextBox editor but gain the key filter, which
			// CellEditFinishing removes again.
			if (e.Column == stepIgnitionTimeColumn || e.Column == stepDurationColumn || e.Column == stepDelayColumn)
			{
				var textBox = (TextBox)e.Control;
				textBox.KeyPress += timeTextBox_KeyPress;
			}
			else
			{
				if (e.Column != stepAreaColumn && e.Column != stepCueColumn)
				{
					if (e.Column == stepFiringTypeColumn)
					{
						var comboBox = new ComboBox();
						comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
						comboBox.FlatStyle = FlatStyle.Flat;
						comboBox.Items.Add("Cue");
						comboBox.Items.Add("All");
						comboBox.Items.Add("Rapid");
						// The combo order Cue, All, Rapid must match the FiringType
						// values, because the index is cast back in CellEditFinishing.
						// Negative values show as Cue.
						int fireType = (int)cueDataClass.FiringType;
						if (fireType < 0)
						{
							fireType = 0;
						}
						comboBox.SelectedIndex = fireType;
						comboBox.Bounds = e.CellBounds;
						e.Control = comboBox;
					}
					else
					{
						if (e.Column == stepModuleColumn)
						{
							var comboBox = new ComboBox();
							comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
							comboBox.FlatStyle = FlatStyle.Flat;
							// The hardware list is reloaded into the modules field on each edit,
							// and CellEditFinishing looks the chosen name up in that same list.
							modules = DatabaseManager.Instance.AllHardware();
							// The drop-down is as wide as the longest module name and never
							// narrower than the cell: a 90 px cell and a 120 px name give a 120 px
							// drop-down.
							int dropDownWidth = e.CellBounds.Width;
							foreach (var hardwareDataClass in modules)
							{
								int width = TextRenderer.MeasureText(hardwareDataClass.Name, comboBox.Font).Width;
								if (width >= dropDownWidth)
								{
									dropDownWidth = width;
								}
								comboBox.Items.Add(hardwareDataClass.Name);
								// The cue's current module is preselected by name; when no name
								// matches, nothing is selected.
								if (cueDataClass.ModuleName() == hardwareDataClass.Name)
								{
									comboBox.SelectedItem = hardwareDataClass.Name;
								}
							}
							comboBox.Bounds = e.CellBounds;
							comboBox.DropDownWidth = dropDownWidth;
							e.Control = comboBox;
						}
					}
				}
				else
				{
					// Area and cue columns use an IntUpDown whose range depends on the module
					// type. The area range is 1–99, 0–9 or 0–99, and the cue range is 1–12 or
					// 1–24. Module types not listed keep the editor's existing limits.
					var upDown = (IntUpDown)e.Control;
					switch (cueDataClass.Module().moduleType())
					{
					case ModuleType.generic4:
					case ModuleType.happinessDB12R:
					case ModuleType.emyplayBT12C:
					case ModuleType.remoteMS12Q:
					case ModuleType.bc12R:
						if (e.Column == stepAreaColumn)
						{
							upDown.Minimum = decimal.One;
							upDown.Maximum = 99m;
						}
						else
						{
							upDown.Minimum = decimal.One;
							upDown.Maximum = 12m;
						}
						break;
					case ModuleType.bilusocnDC24A:
						if (e.Column == stepAreaColumn)
						{
							upDown.Minimum = decimal.Zero;
							upDown.Maximum = 9m;
						}
						else
						{
							upDown.Minimum = decimal.One;
							upDown.Maximum = 24m;
						}
						break;
					case ModuleType.happinessDC24R:
					case ModuleType.happinessDC24R_2:
						if (e.Column == stepAreaColumn)
						{
							upDown.Minimum = decimal.One;
							upDown.Maximum = 99m;
						}
						else
						{
							upDown.Minimum = decimal.One;
							upDown.Maximum = 24m;
						}
						break;
					case ModuleType.stageliDC24W:
						if (e.Column == stepAreaColumn)
						{
							upDown.Minimum = decimal.Zero;
							upDown.Maximum = 99m;
						}
						else
						{
							upDown.Minimum = decimal.One;
							upDown.Maximum = 24m;
						}
						break;
					}
					// Selects the first four characters so that typing replaces the shown value.
					upDown.Select(0, 4);
				}
			}
		}

		private void stepsListView_CellEditValidating(object sender, CellEditEventArgs e)
		{
			// Time text is passed to FixTimeField while the edit is validated, before
			// CellEditFinishing runs.
			if (e.Column == stepIgnitionTimeColumn || e.Column == stepDurationColumn || e.Column == stepDelayColumn)
			{
				var textBox = (TextBox)e.Control;
				FixTimeField(textBox);
			}
		}

		/// <summary>
		/// Applies an edit to the cue and saves it. Several branches return early when the value is
		/// unchanged, which skips the save, the duration update and the change notification.
		/// </summary>
		private void stepsListView_CellEditFinishing(object sender, CellEditEventArgs e)
		{
			var cueDataClass = (CueDataClass)e.RowObject;
			// The timestamp is refreshed before any early return, so it changes even when the
			// edited value does not.
			cueDataClass.RefreshTimestamp();
			if (e.Column == stepModuleColumn && e.Control is ComboBox)
			{
				var comboBox = e.Control as ComboBox;
				if (comboBox != null)
				{
					// The hardware is found by its shown name in the list loaded by
					// CellEditStarting. An unmatched name leaves ModuleID as it was, but the cue
					// is still saved.
					var hardwareDataClass = modules.FirstOrDefault((HardwareDataClass x) => x.Name == comboBox.Text);
					if (hardwareDataClass != null)
					{
						if (cueDataClass.ModuleID == hardwareDataClass.RecID)
						{
							return;
						}
						cueDataClass.ModuleID = hardwareDataClass.RecID;
					}
				}
			}
			var list = new List<CueDataClass>();
			if (e.Column == stepFiringTypeColumn && e.Control is ComboBox)
			{
				var comboBox2 = (ComboBox)e.Control;
				var firingType = (FiringType)comboBox2.SelectedIndex;
				if (cueDataClass.FiringType == firingType)
				{
					return;
				}
				// The cue is saved first; SetAreaFiring then returns a list of cues used below for
				// refreshing and for the notification.
				cueDataClass.FiringType = firingType;
				SaveCues(new List<CueDataClass>
				{
					cueDataClass
				});
				list = CueManager.Manager.SetAreaFiring(cueDataClass, cueDataClass.FiringType);
			}
			if (e.Column == stepIgnitionTimeColumn || e.Column == stepDurationColumn || e.Column == stepDelayColumn || e.Column == stepNameColumn)
			{
				// Removes the key filter added in CellEditStarting; the name column never got that
				// handler.
				if (e.Column != stepNameColumn)
				{
					var textBox = (TextBox)e.Control;
					textBox.KeyPress -= timeTextBox_KeyPress;
				}
			}
			if (e.Column == stepIgnitionTimeColumn)
			{
				// Time text is parsed into seconds, and an unchanged value returns without saving.
				var ignitionTime = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
				if (cueDataClass.IgnitionTime == ignitionTime)
				{
					return;
				}
				cueDataClass.IgnitionTime = ignitionTime;
				// Break time is recomputed here too, so the save made before SetAreaFiring already
				// holds it.
				cueDataClass.CalculateBreakTime();
				if (cueDataClass.FiringType != FiringType.Cue)
				{
					SaveCues(new List<CueDataClass>
					{
						cueDataClass
					});
					list = CueManager.Manager.SetAreaFiring(cueDataClass, cueDataClass.FiringType);
				}
			}
			if (e.Column == stepDurationColumn)
			{
				var duration = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
				if (cueDataClass.Duration == duration)
				{
					return;
				}
				cueDataClass.Duration = duration;
			}
			if (e.Column == stepDelayColumn)
			{
				var delay = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
				if (cueDataClass.Delay == delay)
				{
					return;
				}
				cueDataClass.Delay = delay;
			}
			cueDataClass.CalculateBreakTime();
			SaveCues(new List<CueDataClass>
			{
				cueDataClass
			});
			// When SetAreaFiring returned cues, the first entry is dropped and the rest are
			// refreshed; that shortened list is also what dataChanged receives. Otherwise only the
			// edited cue is reported.
			if (list.Count > 0)
			{
				list.RemoveAt(0);
				stepsListView.RefreshObjects(list);
			}
			else
			{
				list.Add(cueDataClass);
			}
			currentShow.CalculateDuration();
			SetShowInfoLook();
			// Set so that, if handling the notification changes the selection, that one change is
			// not treated as a user selection.
			ignoreStepsListSelectionChange = true;
			DatabaseManager.Instance.dataChanged?.Invoke("CUE", list);
			DataSyncManager.Instance.SaveCurrentShow();
		}

		private void ArmStepFire()
		{
			StepFireManager.Manager.ArmStepFire();
			SetStartPauseShowLook();
		}

		private void stepFireButton_Click(object sender, EventArgs e)
		{
			StepFireManager.Manager.FireStep();
		}

		private void StepChanged(bool haveMoreSteps)
		{
			// The label is set through Invoke, so this method can be called from a thread other
			// than the UI thread.
			stepStatusLabel.Invoke(new MethodInvoker(delegate()
			{
				stepStatusLabel.Text = StepFireManager.Manager.stepStatus;
				Application.DoEvents();
			}));
		}

		private void StepCuesChanged(List<CueDataClass> changed)
		{
			// Copies each changed cue's Status onto the list object with the same RecID, and
			// ignores cues that are not in the list. Rows are refreshed and re-sorted only if at
			// least one matched.
			stepsListView.Invoke(new MethodInvoker(delegate()
			{
				var list = new List<CueDataClass>();
				foreach (var cue in changed)
				{
					var cueDataClass = stepsListView.Objects.Cast<CueDataClass>().FirstOrDefault((CueDataClass x) => x.RecID == cue.RecID);
					if (cueDataClass != null)
					{
						cueDataClass.Status = cue.Status;
						list.Add(cueDataClass);
					}
				}
				if (list.Count > 0)
				{
					stepsListView.RefreshObjects(list);
					stepsListView.Sort();
				}
			}));
		}

		private void RunAutomatedScript()
		{
			StartShow();
			SetStartPauseShowLook();
		}

		private void UpdateStepsTotals()
		{
			// Counts only while the Steps tab is shown. The current values are shown first and a
			// background count follows.
			if (currentItemTab == ItemTab.Steps)
			{
				try
				{
					UpdateStepsTotalsValues();
					if (stepsBackgroundWorker == null)
					{
						stepsBackgroundWorker = new AbortableBackgroundWorker();
						stepsBackgroundWorker.DoWork += stepsBackgroundWorker_DoWork;
						stepsBackgroundWorker.RunWorkerCompleted += stepsBackgroundWorker_RunWorkerCompleted;
					}
					// If a count is still running, that worker is unhooked, aborted, disposed and
					// replaced through a recursive call, so the latest filtered list is the one
					// counted.
					if (stepsBackgroundWorker.IsBusy || updatingStepsTotals)
					{
						stepsBackgroundWorker.DoWork -= stepsBackgroundWorker_DoWork;
						stepsBackgroundWorker.RunWorkerCompleted -= stepsBackgroundWorker_RunWorkerCompleted;
						stepsBackgroundWorker.Abort();
						stepsBackgroundWorker.Dispose();
						stepsBackgroundWorker = null;
						updatingStepsTotals = false;
						UpdateStepsTotals();
					}
					else
					{
						while (stepsBackgroundWorker.IsBusy)
						{
							Application.DoEvents();
						}
						if (!stepsBackgroundWorker.IsBusy)
						{
							// The worker receives a new list of the currently filtered objects,
							// built on this thread.
							stepsBackgroundWorker.RunWorkerAsync(stepsListView.FilteredObjects.Cast<CueDataClass>().ToList<CueDataClass>());
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}

		private bool IncludeStepCue(CueDataClass item)
		{
			// A cue is included only if every listed column accepts its displayed text through
			// IncludeByColumn; a single rejecting column excludes it.
			return IncludeByColumn(stepNameColumn, item.Name) && IncludeByColumn(stepAreaColumn, item.Area.ToString()) && IncludeByColumn(stepCueColumn, item.Cue.ToString()) && IncludeByColumn(stepIgnitionTimeColumn, item.IgnitionTimeStr()) && IncludeByColumn(stepBreakTimeColumn, item.BreakTimeStr()) && IncludeByColumn(stepDurationColumn, item.DurationStr()) && IncludeByColumn(stepDelayColumn, item.DelayStr()) && IncludeByColumn(stepShotsColumn, item.Shots.ToString()) && IncludeByColumn(stepDescriptionColumn, item.Description) && IncludeByColumn(stepCaliberColumn, item.Caliber.ToString()) && IncludeByColumn(stepPositionColumn, item.Position) && IncludeByColumn(stepAngleColumn, item.Angle.ToString()) && IncludeByColumn(stepModuleColumn, item.ModuleName());
		}

		private void AddStepCueToTotals(CueDataClass cue)
		{
			stepCueTotals++;
		}

		private void UpdateStepsTotalsValues()
		{
			if (itemTotalLabel != null && totalStepsLabel != null)
			{
				try
				{
					// Both labels are set through the status strip's Invoke, and any exception it
					// throws is ignored.
					cuesStatusStrip.Invoke(new MethodInvoker(delegate()
					{
						totalStepsLabel.Text = "Steps: " + stepTotals;
						itemTotalLabel.Text = "Total: " + stepCueTotals;
					}));
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Runs on the worker thread. Distinct StepIDs among the included cues give stepTotals, and
		/// the included cues give stepCueTotals. Online changes stay paused until
		/// RunWorkerCompleted clears the flag.
		/// </summary>
		private void stepsBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			updatingStepsTotals = true;
			cueTotal = 0;
			stepCueTotals = 0;
			try
			{
				if (!DataSyncManager.Instance.isShuttingDown)
				{
					DataSyncManager.Instance.pauseOnlineChanges = true;
					finishedCalculatingStepsTotals = false;
					stepsTotalCalculationErrored = false;
					// No DoEvents on this worker thread: under Mono it would pump the window's X events from a second thread, which crashes.
					if (!stepsListView.IsDisposed)
					{
						stepsListView.Invoke(new MethodInvoker(delegate()
						{
							stepsListView.Invalidate();
							stepsListView.Update();
							stepsListView.Refresh();
							Application.DoEvents();
						}));
					}
					var cues = e.Argument as List<CueDataClass>;
					var list = new List<string>();
					foreach (var cueDataClass in cues)
					{
						// Stops when the worker has been replaced (the field is null) or
						// cancellation was requested. finishedCalculatingStepsTotals then stays
						// false, so the partial counts are never shown.
						if (stepsBackgroundWorker == null || stepsBackgroundWorker.CancellationPending)
						{
							e.Cancel = true;
							return;
						}
						if (IncludeStepCue(cueDataClass))
						{
							// Distinct steps are tracked by a linear search: cues in steps A, A, B
							// give stepTotals 2 and stepCueTotals 3.
							var listedStepID = list.FirstOrDefault((string x) => x == cueDataClass.StepID);
							if (listedStepID == null)
							{
								list.Add(cueDataClass.StepID);
							}
							AddStepCueToTotals(cueDataClass);
						}
					}
					stepTotals = list.Count<string>();
				}
			}
			catch (Exception)
			{
				// An error marks the run so that RunWorkerCompleted starts a new count.
				stepsTotalCalculationErrored = true;
			}
			finishedCalculatingStepsTotals = true;
		}

		private void stepsBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			try
			{
				// The labels are updated only when DoWork reached its end. The pause flag and
				// updatingStepsTotals are cleared in every case.
				if (finishedCalculatingStepsTotals)
				{
					UpdateStepsTotalsValues();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				DataSyncManager.Instance.pauseOnlineChanges = false;
				updatingStepsTotals = false;
			}
			// An errored run starts one more count, and this can repeat for as long as errors
			// recur.
			if (stepsTotalCalculationErrored)
			{
				UpdateStepsTotals();
			}
		}

		/// <summary>
		/// Backed by the application settings; each assignment saves them at once.
		/// </summary>
		private byte zoomLevel
		{
			get
			{
				return Settings.Default.SettingZoomLevel;
			}
			set
			{
				Settings.Default.SettingZoomLevel = value;
				Settings.Default.Save();
			}
		}

		private void TimelineLoad()
		{
			// Creates the indicator timer without starting it. The cue container and CueManager
			// are both subscribed to CuesUpdated and CuesSelectionChanged, so either source
			// refreshes the timeline the same way.
			indicatorTimer = new Timer();
			indicatorTimer.Interval = intervalMilliseconds;
			indicatorTimer.Tick += IndicatorTimerFired;
			cueContainer.cuesUpdated += CuesUpdated;
			cueContainer.cuesSelectionChanged += CuesSelectionChanged;
			cueContainer.cueDoubleClicked += CueDoubleClicked;
			cueContainer.indicatorMouseDown += indicator_MouseDown;
			cueContainer.indicatorMouseUp += indicator_MouseUp;
			cueContainer.indicatorMouseMove += indicator_MouseMove;
			cueContainer.SetupIndicator();
			CueManager.Manager.cuesUpdated += CuesUpdated;
			CueManager.Manager.cuesSelectionChanged += CuesSelectionChanged;
			MusicLoad();
			SetZoomLook();
		}
	}
}
