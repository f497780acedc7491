/*
 * Drives the DMX tab of the main window: a list of the current show's DMX cues with inline
 * editing, a selection kept in step with the cue area and with script playback, a printable
 * listing, and a total of the rows the filters let through. UpdateDMXListData reloads rows from
 * the database on the window's thread, while edits and deletes go back through the database, the
 * cue container and the save helpers, then refresh show duration and totals. Filter events arm a
 * one-second timer whose firing runs UpdateDMXTotals, which counts the filtered rows on an
 * abortable background worker and writes the count to the status strip. The flags
 * ignoreDMXListSelectionChange, updatingDMXTotals and finishedCalculatingDMXTotals are shared by
 * these handlers to stop selection feedback loops and overlapping counts.
 */
using BrightIdeasSoftware;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Reporting;
using Google.Cloud.Firestore;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Reloads every DMX cue of the current show into the list and restores the earlier
        /// selection by index; the whole body is marshalled with Invoke so callers off the window's
        /// thread can use it.
        /// </summary>
        private void UpdateDMXListData()
        {
            dmxListView.Invoke(new MethodInvoker(delegate {
                dmxListView.BeginUpdate();
                updatingDMXData = true;

                List<CueDataClass> cues = DatabaseManager.Instance.AllDMXCues(DataSyncManager.Instance.currentShow, false);
                // The old index is captured only when the reloaded list is not empty; with no
                // cues, selectedDMXIndex keeps whatever value it already had.
                if (cues.Count > 0)
                {
                    selectedDMXIndex = dmxListView.SelectedIndex;
                }
                dmxListView.Objects = cues;
                dmxListView.Update();
                // The selection is restored by position, not by record: with index 5 and only 3
                // cues nothing is restored, and a different cue may sit at the old index after a
                // reload.
                if (selectedDMXIndex < cues.Count)
                {
                    dmxListView.SelectedIndex = selectedDMXIndex;
                }
                // Focusing the first selected row makes keyboard navigation start from the
                // restored selection.
                if (dmxListView.SelectedObjects.Count > 0)
                {
                    dmxListView.FocusedObject = dmxListView.SelectedObjects[0];
                }

                dmxListView.EndUpdate();
                dmxListView.Invalidate();
                dmxListView.Update();
                dmxListView.Refresh();

                // Saved column filters from the user settings are applied only while the form is
                // starting up.
                if (startingUp)
                {
                    Properties.Settings settings = Properties.Settings.Default;

                    // The | does not short-circuit, so every column's saved filter is set up.
                    bool changes = (SetupColumnFilters(settings.DMXChildListUniverseFilters, dmxUniverseColumn) |
                                    SetupColumnFilters(settings.DMXChildListChannelFilters, dmxChannelColumn) |
                                    SetupColumnFilters(settings.DMXChildListValueFilters, dmxValueColumn) |
                                    SetupColumnFilters(settings.DMXChildListNameFilters, dmxNameColumn) |
                                    SetupColumnFilters(settings.DMXChildListStartTimeFilters, dmxIgnitionColumn) |
                                    SetupColumnFilters(settings.DMXChildListDurationFilters, dmxDurationColumn) |
                                    SetupColumnFilters(settings.DMXChildListDescFilters, dmxDescColumn) |
                                    SetupColumnFilters(settings.DMXChildListPositionFilters, dmxPositionColumn));

                    // Filtering is re-run only when at least one column actually received a saved
                    // filter.
                    if (changes)
                    {
                        dmxListView.UpdateColumnFiltering();
                    }
                }

                // After every reload the list ends sorted by universe, ascending; DoEvents lets
                // the pending repaint run before the total is recounted.
                dmxListView.Sort(dmxUniverseColumn, SortOrder.Ascending);
                Application.DoEvents();
                UpdateDMXTotals();
            }));
        }

        /// <summary>
        /// Opens the DMX entry dialog modally; a null or empty record ID means a new cue, otherwise
        /// the given cue is edited, or copied when duplicate is true. Only on OK are the stash
        /// list, show duration, show info and cue order refreshed; any other result changes nothing
        /// here.
        /// </summary>
        private void OpenDMXEntry(string cueRecID, bool duplicate = false)
        {
            DMXEntryForm childForm = new DMXEntryForm();
            childForm.adding = cueRecID == null || cueRecID.Length == 0;
            childForm.duplicateRecord = duplicate;
            childForm.cueRecID = cueRecID;
            if (childForm.ShowDialog() == DialogResult.OK)
            {
                UpdateStashListData();
                currentShow.CalculateDuration();
                SetShowInfoLook();
                cueContainer.SortCues();
            }
        }

        /// <summary>
        /// Opens the entry dialog in duplicate mode on the selected row's record; does nothing when
        /// no row is selected.
        /// </summary>
        private void DuplicateDMX()
        {
            if (dmxListView.SelectedItem != null)
            {
                CueDataClass selected = (CueDataClass)dmxListView.SelectedItem.RowObject;
                OpenDMXEntry(selected.RecID, true);
            }
        }

        /// <summary>
        /// Falls back to the row remembered by the selection and cell-edit handlers when the list
        /// has no selected item, so an edit still works after focus has moved.
        /// </summary>
        private void EditDMX()
        {
            OLVListItem selectedItem = dmxListView.SelectedItem;
            if (selectedItem == null)
            {
                selectedItem = lastSelectedDMXItem;
            }
            if (selectedItem != null)
            {
                CueDataClass selected = (CueDataClass)selectedItem.RowObject;
                OpenDMXEntry(selected.RecID);
            }
        }

        /// <summary>
        /// Deletes the selected cues after a yes/no prompt whose wording is singular or plural by
        /// the number of selected items.
        /// </summary>
        private void DeleteDMXItems()
        {
            if (dmxListView.SelectedObjects.Count > 0)
            {
                string question = "Are you sure you want to delete the selected DMX item" +
                                (dmxListView.SelectedItems.Count > 1 ? "s?" : "?");
                if (MessageBox.Show(question, "Delete DMX Items", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Each cue goes to MarkCueDeleted, then is taken out of the cue container and
                    // out of the list.
                    foreach (CueDataClass cue in dmxListView.SelectedObjects)
                    {
                        DatabaseManager.Instance.MarkCueDeleted(cue);

                        cueContainer.RemoveCue(cue);
                        dmxListView.RemoveObject(cue);
                    }

                    // Online cue changes are checked only when the sync manager reports internet
                    // access.
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedCues();
                    }

                    // Once every deletion is done, the container is re-sorted and its empty spaces
                    // recomputed, then duration, show info, stash list and totals are refreshed.
                    cueContainer.SortCues();
                    cueContainer.UpdateEmptySpaces();

                    currentShow.CalculateDuration();
                    SetShowInfoLook();
                    UpdateStashListData();
                    UpdateDMXTotals();
                }
            }
        }

        /// <summary>
        /// Builds the printable listing from the rows that IncludeCueItem accepts and shows it in a
        /// non-modal report viewer using the embedded CueListingReport layout and the CueDataSet
        /// data source.
        /// </summary>
        private void PrintDMXListingReport()
        {
            List<object> rows = new List<object>();

            // The viewer takes a list of object, so the typed listing rows are copied into one.
            List<CueListingDataClass> dataSource = GetDMXListingReportData();

            foreach (CueListingDataClass cue in dataSource)
            {
                rows.Add(cue);
            }

            ReportViewerForm childForm = new ReportViewerForm();
            childForm.reportTitle = "DMX Listing Report";
            childForm.reportDataSource = "CueDataSet";
            childForm.reportResource = "ZalbeRel.Reporting.CueListingReport.rdlc";
            // Report parameters are passed as strings; each Show flag is the text "True" or
            // "False" computed from the IsVisible state of a cue-list column.
            childForm.parameters = new ReportParameter[]
            {
                new ReportParameter("ReportName", "Cue Listing Report"),
                new ReportParameter("ShowIgnitionTime", (!cueIgnitionTimeColumn.IsVisible).ToString()),
                new ReportParameter("ShowBreakTime", (!cueBreakTimeColumn.IsVisible).ToString()),
                new ReportParameter("ShowDuration", (!cueDurationColumn.IsVisible).ToString()),
                new ReportParameter("ShowDelay", (!cueDelayColumn.IsVisible).ToString()),
                new ReportParameter("ShowCaliber", (!cueCaliberColumn.IsVisible).ToString()),
                new ReportParameter("ShowAngle", (!cueAngleColumn.IsVisible).ToString()),
                new ReportParameter("ShowPosition", (!cuePositionColumn.IsVisible).ToString())
            };
            childForm.reportRows = rows;
            childForm.Show();
        }

        /// <summary>
        /// Walks the list's Objects, which in ObjectListView is the full set of rows rather than
        /// only the filtered ones, and wraps each cue that IncludeCueItem accepts in a listing row,
        /// keeping list order.
        /// </summary>
        private List<CueListingDataClass> GetDMXListingReportData()
        {
            List<CueListingDataClass> cues = new List<CueListingDataClass>();

            foreach (CueDataClass cue in dmxListView.Objects)
            {
                if (IncludeCueItem(cue))
                {
                    CueListingDataClass data = new CueListingDataClass(cue);
                    cues.Add(data);
                }
            }

            return cues;
        }

        private void dmxListView_SelectionChanged(object sender, EventArgs e)
        {
            // Code that changes the selection itself sets this flag; it swallows exactly one event
            // and is reset, so such changes are not echoed back to the cue area.
            if (ignoreDMXListSelectionChange)
            {
                ignoreDMXListSelectionChange = false;
                return;
            }
            lastSelectedDMXItem = dmxListView.SelectedItem;

            // While a script runs or is paused the user cannot select rows: the selection is
            // emptied, so the rest of the handler works on an empty set.
            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
            {
                dmxListView.SelectedObjects = new List<object>();
            }

            SetDMXCommandsLook();

            List<CueDataClass> selectedCues = new List<CueDataClass>();
            foreach (CueDataClass cue in dmxListView.SelectedObjects)
            {
                selectedCues.Add(cue);
            }
            // The selection is passed through FullCueSelection, and the list is then reselected to
            // whichever returned cues are rows here, matched by RecID; returned cues with no row
            // in this list are dropped.
            selectedCues = CueManager.Manager.FullCueSelection(selectedCues);

            {
                // Set before SelectedObjects is assigned so the SelectionChanged event that
                // assignment raises is skipped.
                ignoreDMXListSelectionChange = true;
                List<CueDataClass> matchingDMXCues = new List<CueDataClass>();
                foreach (CueDataClass cue in dmxListView.Objects)
                {
                    // A linear search for each row, so the cost grows with rows times selected
                    // cues.
                    CueDataClass match = selectedCues.FirstOrDefault(x => x.RecID == cue.RecID);
                    if (match != null)
                    {
                        matchingDMXCues.Add(cue);
                    }
                }
                dmxListView.Focus();
                dmxListView.SelectedObjects = matchingDMXCues;
                // listDMXSelectionChanged returns early for the CueArea target, so this
                // notification is not applied back to the list by that handler.
                CueManager.Manager.SetSelectedCues(matchingDMXCues, UpdateCueInterface.CueArea);
            }
        }

        /// <summary>
        /// Double-click opens the editor only when no script is running or paused.
        /// </summary>
        private void dmxListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!ScriptSyncManager.Manager.scriptRunning && !ScriptSyncManager.Manager.scriptPaused)
            {
                EditDMX();
            }
        }

        /// <summary>
        /// Runs when the one-shot filter timer elapses, on the form's thread through
        /// SynchronizingObject; a recount starts only if the last count finished and none is marked
        /// as running.
        /// </summary>
        public void dmxListViewFilterUpdatedTimerFired(Object source, System.Timers.ElapsedEventArgs e)
        {
            if (finishedCalculatingDMXTotals && !updatingDMXTotals)
            {
                UpdateDMXTotals();
            }
        }

        /// <summary>
        /// Raised by the list each time its filter is applied.
        /// </summary>
        private void dmxListView_Filter(object sender, FilterEventArgs e)
        {
            // A count still running is for the old filter: it is aborted, and the timer below
            // counts again.
            if (!finishedCalculatingDMXTotals)
            {
                finishedCalculatingDMXTotals = true;
                if (dmxBackgroundWorker != null)
                {
                    // Handlers are detached before the abort so the discarded worker raises
                    // nothing back into this form.
                    dmxBackgroundWorker.DoWork -= dmxBackgroundWorker_DoWork;
                    dmxBackgroundWorker.RunWorkerCompleted -= dmxBackgroundWorker_RunWorkerCompleted;

                    dmxBackgroundWorker.Abort();
                    dmxBackgroundWorker.Dispose();
                    dmxBackgroundWorker = null;
                }
                updatingDMXTotals = false;
            }
            // A new one-shot 1 second timer replaces the last one on each filter event, so the
            // totals are recounted only after the filter has settled, on the window's thread.
            dmxListViewFilterTimer?.Dispose();
            dmxListViewFilterTimer = new System.Timers.Timer(1000);
            dmxListViewFilterTimer.SynchronizingObject = this;
            dmxListViewFilterTimer.Elapsed += dmxListViewFilterUpdatedTimerFired;
            dmxListViewFilterTimer.AutoReset = false;
            dmxListViewFilterTimer.Start();
            return;
        }

        /// <summary>
        /// Applies a contains-text filter across the list's columns; does nothing during start-up.
        /// The ignore flag swallows one selection event after the refilter.
        /// </summary>
        private void dmxSearchForText(string searchText)
        {
            if (startingUp) return;

            ignoreDMXListSelectionChange = true;
            dmxSearchText = searchText;
            dmxListView.ModelFilter = TextMatchFilter.Contains(dmxListView, searchText);
        }

        /// <summary>
        /// Colours rows by cue status only while a script runs or is paused: running orange,
        /// complete light grey, any other status white. Outside playback the row keeps the format
        /// it already has.
        /// </summary>
        private void dmxListView_FormatRow(object sender, FormatRowEventArgs e)
        {
            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
            {
                CueDataClass cue = (CueDataClass)e.Model;
                if (cue.Status == CueStatus.Running)
                {
                    e.Item.BackColor = Color.Orange;
                }
                else if (cue.Status == CueStatus.Complete)
                {
                    // Alpha 255 keeps the grey fully opaque.
                    e.Item.BackColor = Color.FromArgb(255, Color.LightGray);
                }
                else
                {
                    e.Item.BackColor = Color.White;
                }
            }
        }

        /// <summary>
        /// Left and Right arrow releases are forwarded to the cue container; every key first goes
        /// through the form's own OnKeyUp.
        /// </summary>
        private void dmxListView_KeyUp(object sender, KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
            {
                cueContainer.SendKey(e);
            }
            return;
        }

        /// <summary>
        /// Applies ignition time changes made elsewhere to matching rows; targets other than List
        /// or Both are ignored.
        /// </summary>
        public void listDMXUpdated(List<CueDataClass> cues, UpdateCueInterface cueInterface)
        {
            if (cueInterface != UpdateCueInterface.List && cueInterface != UpdateCueInterface.Both)
            {
                return;
            }

            dmxListView.Invoke(new MethodInvoker(() =>
            {
                List<CueDataClass> updateCues = new List<CueDataClass>();
                foreach (var cue in cues)
                {
                    // Rows are matched by RecID and cues with no row here are skipped. Only
                    // IgnitionTime is copied; break time and timestamp are then recomputed on the
                    // row's own object.
                    CueDataClass existingCue = dmxListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                    if (existingCue != null)
                    {
                        existingCue.IgnitionTime = cue.IgnitionTime;
                        existingCue.CalculateBreakTime();
                        existingCue.RefreshTimestamp();
                        updateCues.Add(existingCue);
                    }
                }
                // The list is re-sorted because a new ignition time can move a row.
                if (updateCues.Count > 0)
                {
                    dmxListView.RefreshObjects(updateCues);
                    dmxListView.Sort();
                }

                // DelayedSave is called with the updated rows, an empty list when none matched.
                DelayedSave(updateCues);
            }));

            return;
        }

        /// <summary>
        /// Mirrors a selection made elsewhere into the list, for the List or Both targets only.
        /// </summary>
        private void listDMXSelectionChanged(List<CueDataClass> selectedCues, UpdateCueInterface cueInterface)
        {
            if (cueInterface != UpdateCueInterface.List && cueInterface != UpdateCueInterface.Both)
            {
                return;
            }

            // Set before any change so the selection event raised below is not passed back to the
            // cue area.
            ignoreDMXListSelectionChange = true;

            try
            {
                // Any exception thrown by the Invoke or inside it is swallowed by the empty catch,
                // leaving the selection as far as it got.
                dmxListView.Invoke(new MethodInvoker(() =>
                {
                    // The selection is cleared first, then each cue with a row, matched by RecID,
                    // is added and scrolled into view, so the last matching row ends visible.
                    dmxListView.SelectedObjects = null;
                    bool changeSelection = false;
                    foreach (CueDataClass cue in selectedCues)
                    {
                        CueDataClass item = dmxListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                        if (item != null)
                        {
                            changeSelection = true;
                            dmxListView.SelectObject(item);
                            dmxListView.EnsureVisible(dmxListView.IndexOf(item));
                        }
                    }
                    // When no cue matched, the list is left with nothing selected.
                    if (!changeSelection)
                    {
                        dmxListView.SelectedObjects.Clear();
                    }
                    dmxListView.Invalidate(); // For some reason I need this here to get the list to refresh
                    SetCueAlignmentLook();
                }));
            }
            catch { }

            return;
        }

        /// <summary>
        /// Before an inline edit, selects the edited row as the selection handler would, then sets
        /// up the editor control for the column.
        /// </summary>
        private void dmxListView_CellEditStarting(object sender, CellEditEventArgs e)
        {
            // A pending ignore flag (the row was selected by the last edit) also cancels the
            // selection part of this pass and is reset here; the editors below still apply.
            if (ignoreDMXListSelectionChange)
            {
                ignoreDMXListSelectionChange = false;
            }
            else
            {
                // Remembered so EditDMX can still find this row when the list has no selected
                // item.
                lastSelectedDMXItem = e.ListViewItem;
                if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
                {
                    dmxListView.SelectedObjects = new List<object>();
                }

                List<CueDataClass> selectedCues = new List<CueDataClass>();
                selectedCues.Add((CueDataClass)e.RowObject);
                {
                    // Set before the assignment so the SelectionChanged event it raises is
                    // ignored.
                    ignoreDMXListSelectionChange = true;
                    dmxListView.Focus();
                    dmxListView.SelectedObjects = selectedCues;
                    SetDMXCommandsLook();
                    CueManager.Manager.SetSelectedCues(selectedCues, UpdateCueInterface.CueArea);
                }
            }

            // Time columns edit in a text box; the key filter added here is removed again in
            // CellEditFinished.
            if (e.Column == dmxIgnitionColumn || e.Column == dmxDurationColumn)
            {
                TextBox itemBox = (TextBox)e.Control;
                itemBox.KeyPress += new KeyPressEventHandler(timeTextBox_KeyPress);
            }

            // Universe, Channel, Value
            else if (e.Column == dmxUniverseColumn || e.Column == dmxChannelColumn || e.Column == dmxValueColumn)
            {
                // Value accepts 0 to 255, universe and channel 1 to 512; Select(0, 4) highlights
                // the start of the text, enough to cover any of these values, such as 512, so
                // typing replaces it.
                IntUpDown itemBox = (IntUpDown)e.Control;

                if (e.Column == dmxValueColumn)
                {
                    itemBox.Minimum = 0;
                    itemBox.Maximum = 255;
                }
                else
                {
                    itemBox.Minimum = 1;
                    itemBox.Maximum = 512;
                }
                itemBox.Select(0, 4);
            }

        }

        /// <summary>
        /// Normalises the typed time text in the editor box while the edit is validated.
        /// </summary>
        private void dmxListView_CellEditValidating(object sender, CellEditEventArgs e)
        {
            if (e.Column == dmxIgnitionColumn || e.Column == dmxDurationColumn)
            {
                TextBox box = (TextBox)e.Control;
                FixTimeField(box);
            }
        }

        /// <summary>
        /// Writes the edited value into the cue, then refreshes the row, updates and re-sorts the
        /// cue container and saves the cue.
        /// </summary>
        private void dmxListView_CellEditFinished(object sender, CellEditEventArgs e)
        {
            CueDataClass selectedCue = (CueDataClass)e.RowObject;

            // The type checks skip the write when the editor is not an IntUpDown.
            if (e.Column == dmxUniverseColumn && e.Control is IntUpDown)
            {
                IntUpDown control = (IntUpDown)e.Control;
                selectedCue.DMXUniverse = control.Value;
            }
            else if (e.Column == dmxChannelColumn && e.Control is IntUpDown)
            {
                IntUpDown control = (IntUpDown)e.Control;
                selectedCue.DMXChannel = control.Value;
            }
            else if (e.Column == dmxValueColumn && e.Control is IntUpDown)
            {
                IntUpDown control = (IntUpDown)e.Control;
                selectedCue.DMXValue = control.Value;
            }

            if (e.Column == dmxIgnitionColumn || e.Column == dmxDurationColumn || e.Column == dmxNameColumn)
            {
                if (e.Column != dmxNameColumn)
                {
                    TextBox box = (TextBox)e.Control;
                    // Removal with a new delegate of the same method and target matches the one
                    // added in CellEditStarting, so the handler does not pile up over repeated
                    // edits.
                    box.KeyPress -= new KeyPressEventHandler(timeTextBox_KeyPress);
                }
            }

            if (e.Column == dmxIgnitionColumn)
            {
                // Time text is converted to seconds through TimeDateClass before it is stored.
                selectedCue.IgnitionTime = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
            }

            if (e.Column == dmxDurationColumn)
            {
                selectedCue.Duration = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
            }

            // Timestamp, row, timeline, order and (through the save) show duration are refreshed
            // after every edit, whichever column changed.
            selectedCue.RefreshTimestamp();
            // The row refresh is marshalled to the list's thread.
            dmxListView.Invoke(new MethodInvoker(() =>
            {
                dmxListView.RefreshObject(selectedCue);
            }));

            // The container gets the changed cue and is re-sorted, since a new ignition time can
            // change its place in the order.
            cueContainer.UpdateCue(selectedCue);

            cueContainer.SortCues();

            List<CueDataClass> cues = new List<CueDataClass>();
            cues.Add(selectedCue);
            // SaveCues takes a list, so the single cue is wrapped in one.
            SaveCues(cues);
        }

        private void timeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox box = sender as TextBox;
            // When all of the text is selected a typed digit, ':' or '.' clears the box first, so
            // the key starts a fresh value; other keys leave it.
            if (box.SelectionLength == box.Text.Length && (char.IsDigit(e.KeyChar) || e.KeyChar == ':' || e.KeyChar == '.'))
            {
                // The box is now empty, so the '.' and ':' checks below find no earlier marks and
                // the key is accepted.
                box.Text = "";
            }

            // Anything other than control keys, digits, ':' and '.' is swallowed, so backspace
            // still works.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) &&
                (e.KeyChar != ':') && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                // For example, with "12.5" in the box a second '.' is refused.
                e.Handled = true;
            }

            // only allow two colons
            if (e.KeyChar == ':' && (sender as TextBox).Text.Count(x => x == ':') == 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rewrites a time box in the form TimeAsString gives by converting the text to seconds and
        /// back; an empty box becomes "0" first, so it shows a zero time.
        /// </summary>
        private void FixTimeField(TextBox textBox)
        {
            string value = textBox.Text;
            if (value.Length == 0)
            {
                value = "0";
            }
            textBox.Text = TimeDateClass.TimeAsString(TimeDateClass.TimeStringToSeconds(value), false);
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recounts the filtered rows only while the DMX tab is current. The last total is shown at
        /// once, then a background count starts over a copy of FilteredObjects. If a worker is busy
        /// or a count is marked running, that worker is aborted and dropped and the method calls
        /// itself again; that call finds no worker and creates a fresh one.
        /// </summary>
        private void UpdateDMXTotals()
        {
            if (currentItemTab != ItemTab.DMX)
            {
                return;
            }

            try
            {
                UpdateDMXTotalsValues();

                if (dmxBackgroundWorker == null)
                {
                    dmxBackgroundWorker = new AbortableBackgroundWorker();
                    dmxBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(dmxBackgroundWorker_DoWork);
                    dmxBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(dmxBackgroundWorker_RunWorkerCompleted);
                }
                if (dmxBackgroundWorker.IsBusy || updatingDMXTotals)
                {
                    dmxBackgroundWorker.DoWork -= dmxBackgroundWorker_DoWork;
                    dmxBackgroundWorker.RunWorkerCompleted -= dmxBackgroundWorker_RunWorkerCompleted;
                    dmxBackgroundWorker.Abort();
                    dmxBackgroundWorker.Dispose();
                    dmxBackgroundWorker = null;
                    updatingDMXTotals = false;
                    UpdateDMXTotals();
                    return;
                }

                while (dmxBackgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                if (!dmxBackgroundWorker.IsBusy)
                {
                    // ToList copies the filtered rows on this thread, so the worker walks its own
                    // list rather than the live collection.
                    dmxBackgroundWorker.RunWorkerAsync(dmxListView.FilteredObjects.Cast<CueDataClass>().ToList());
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// A row counts only if every column's filter accepts the text that column shows;
        /// &amp;&amp; stops at the first column that rejects it.
        /// </summary>
        private bool IncludeDMXItem(CueDataClass item)
        {
            return (IncludeByColumn(dmxNameColumn, item.Name) &&
                    IncludeByColumn(dmxUniverseColumn, item.DMXUniverse.ToString()) &&
                    IncludeByColumn(dmxChannelColumn, item.DMXChannel.ToString()) &&
                    IncludeByColumn(dmxIgnitionColumn, item.IgnitionTimeStr()) &&
                    IncludeByColumn(dmxValueColumn, item.DMXValue.ToString()) &&
                    IncludeByColumn(dmxDurationColumn, item.DurationStr()) &&
                    IncludeByColumn(dmxDescColumn, item.Description) &&
                    IncludeByColumn(dmxPositionColumn, item.Position)
            );
        }

        /// <summary>
        /// Each included cue adds exactly one; the cue itself is not inspected.
        /// </summary>
        private void AddDMXToTotals(CueDataClass cue)
        {
            dmxTotal++;
        }

        /// <summary>
        /// Writes dmxTotal into the status label through the status strip's Invoke, so it can be
        /// called from worker code or the window's thread; any exception is swallowed.
        /// </summary>
        private void UpdateDMXTotalsValues()
        {
            if (itemTotalLabel == null)
            {
                return;
            }

            try
            {
                cuesStatusStrip.Invoke(new MethodInvoker(delegate
                {
                    itemTotalLabel.Text = "Total: " + dmxTotal.ToString();
                }));
            }
            catch { }

            return;
        }

        /// <summary>
        /// Runs on the worker thread: resets the count, pauses online changes, then counts the
        /// items IncludeDMXItem accepts. The pause is lifted again in RunWorkerCompleted.
        /// </summary>
        private void dmxBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            updatingDMXTotals = true;

            dmxTotal = 0;

            try
            {
                // Returning here also skips setting finishedCalculatingDMXTotals at the end.
                if (DataSyncManager.Instance.isShuttingDown)
                {
                    return;
                }

                DataSyncManager.Instance.pauseOnlineChanges = true;

                // Marks a count as running; the Filter handler uses it to abort a stale count, and
                // the timer handler waits for it.
                finishedCalculatingDMXTotals = false;
                dmxTotalCalculationErrored = false;
                // No DoEvents on this worker thread: under Mono it would pump the window's X events from a second thread, which crashes.

                if (!dmxListView.IsDisposed)
                {
                    // The repaint and DoEvents run on the window's thread through Invoke, not on
                    // this worker.
                    dmxListView.Invoke(new MethodInvoker(() =>
                    {
                        dmxListView.Invalidate(); // For some reason I need this here to get the list to refresh
                        dmxListView.Update();
                        dmxListView.Refresh();

                        Application.DoEvents();
                    }));
                }

                List<CueDataClass> items = e.Argument as List<CueDataClass>;
                foreach (CueDataClass item in items)
                {

                    // Stops early when the worker field was cleared by an abort or cancellation
                    // was requested; dmxTotal then holds the partial count.
                    if (dmxBackgroundWorker == null || dmxBackgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // DMX Data
                    if (IncludeDMXItem(item))
                    {
                        AddDMXToTotals(item);
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are logged and flagged so RunWorkerCompleted starts another count.
                Debug.WriteLine(ex.Message);
                dmxTotalCalculationErrored = true;
            }

            // Reached after a full pass or after an error.
            finishedCalculatingDMXTotals = true;
        }

        /// <summary>
        /// Runs when the worker ends: shows the total only if the count is marked finished, always
        /// lifts the online-change pause and clears the running flag, and starts another count when
        /// this one errored.
        /// </summary>
        private void dmxBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (finishedCalculatingDMXTotals)
                {
                    UpdateDMXTotalsValues();
                }
            }

            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            finally
            {
                DataSyncManager.Instance.pauseOnlineChanges = false;
                updatingDMXTotals = false;
            }

            if (dmxTotalCalculationErrored)
            {
                UpdateDMXTotals();
            }
        }

        /// <summary>
        /// True only for DMX-type cues of the current show that are not marked deleted; false
        /// whenever there is no current show.
        /// </summary>
        private bool IncludeDMX(CueDataClass cueItem)
        {
            if (currentShow == null || cueItem.CueType != (int)CueType.DMX)
            {
                return false;
            }

            return (cueItem.ShowID.Equals(currentShow.RecID) && cueItem.WasDeleted == false);
        }
    }
}
