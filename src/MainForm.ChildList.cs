/*
 * Drives the cue list on the Plan tab: it restores and saves column layout and filters, reloads
 * the list from the database, and keeps toolbar, menu and auto-number controls in step with the
 * selection. CueListLoad must run first, since it builds cueColumns and subscribes to the
 * CueManager events that later reach listCuesUpdated. Edits go through OpenCueEntry's dialog and
 * deletions through DeleteCues, and both then refresh the list, the cue container, the show
 * duration and the stash. Flags shared across handlers, such as ignoreCueListSelectionChange and
 * startingUp, decide whether selection, search and filter events are acted on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Collections.Specialized;
using System.Timers;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ZalbeRel.DataModel;
using ZalbeRel.Database;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Properties;
using Microsoft.Reporting.WinForms;
using Timer = System.Timers.Timer;

namespace ZalbeRel
{
    /// <inheritdoc />
    /// <summary>
    ///     Here is where all the Plan tab code is stored.
    ///     This is all the child listview and the cue editor / creator.
    /// </summary>
    public partial class MainForm
    {
        private void CueListLoad()
        {
            // The list holds every cue column, visible or not; SetUpCueColumns and CuesListClosing
            // find columns in it by header text, so a column left out of it is neither restored
            // nor saved.
            cueColumns = new List<OLVColumn>
            {
                cueModuleColumn,
                cueAreaColumn,
                cueCueColumn,
                cueFiringTypeColumn,
                cueNameColumn,
                cueIgnitionTimeColumn,
                cueBreakTimeColumn,
                cueDurationColumn,
                cueDelayColumn,
                cueShotsColumn,
                cueDescriptionColumn,
                cueCaliberColumn,
                cuePositionColumn,
                cueAngleColumn
            };
            SetUpCueColumns();
            // The delegate ignores the clicked column and sort order and only installs
            // SortCuesHelper as the item sorter.
            cuesListView.CustomSorter = delegate { cuesListView.ListViewItemSorter = new SortCuesHelper(); };
            // listCuesUpdated marshals onto the list's thread with Invoke itself, so these events
            // can be raised from any thread.
            CueManager.Manager.cuesUpdated += listCuesUpdated;
            CueManager.Manager.cuesSelectionChanged += listCuesSelectionChanged;
        }

        /// <summary>
        /// Saves the layout as one "Text|visible|width" entry per column, e.g. "Area|1|80". Entries
        /// are sorted first by SortOLVColumnHelper so the stored order can be replayed as display
        /// indexes on load.
        /// </summary>
        private void CuesListClosing()
        {
            var columns = new StringCollection();
            // Sorting in place changes the order of cueColumns itself; entries are written in that
            // order, which SetUpCueColumns turns back into display indexes 0, 1, 2 and so on.
            cueColumns.Sort(new SortOLVColumnHelper());
            foreach (var column in cueColumns)
            {
                // Header text is the key, so a column whose header text changes no longer matches
                // its saved entry and SetUpCueColumns skips that entry.
                var infoString = column.Text + "|" + (column.IsVisible ? "1" : "0") + "|" + column.Width;
                columns.Add(infoString);
            }
            settings.SettingChildCueListColumns = columns;
            // Filters are saved as one setting per column and read back by SetupColumnFilters in
            // UpdateCuesListData, but only while startingUp is set.
            settings.CuesChildListModuleFilters = FillFilterSettings(cueModuleColumn);
            settings.CuesChildListAreaFilters = FillFilterSettings(cueAreaColumn);
            settings.CuesChildListCueFilters = FillFilterSettings(cueCueColumn);
            settings.CuesChildListFiringFilters = FillFilterSettings(cueFiringTypeColumn);
            settings.CuesChildListNameFilters = FillFilterSettings(cueNameColumn);
            settings.CuesChildListIgnitionFilters = FillFilterSettings(cueIgnitionTimeColumn);
            settings.CuesChildListBreakFilters = FillFilterSettings(cueBreakTimeColumn);
            settings.CuesChildListDurationFilters = FillFilterSettings(cueDurationColumn);
            settings.CuesChildListDelayFilters = FillFilterSettings(cueDelayColumn);
            settings.CuesChildListShotsFilters = FillFilterSettings(cueShotsColumn);
            settings.CuesChildListDescFilters = FillFilterSettings(cueDescriptionColumn);
            settings.CuesChildListCaliberFilters = FillFilterSettings(cueCaliberColumn);
            settings.CuesChildListAngleFilters = FillFilterSettings(cueAngleColumn);
            settings.CuesChildListPositionFilters = FillFilterSettings(cuePositionColumn);
            settings.Save();
        }

        private void SetUpCueColumns()
        {
            // displayIndex advances only for entries that match a column, so unknown names leave
            // no gap: entries Module|1|60, Old|1|40, Area|0|80 give Module index 0, skip Old, and
            // give the hidden Area index 1.
            var displayIndex = 0;
            // Invoke runs the body synchronously on the list view's thread, so the layout is
            // applied by the time the method returns.
            cuesListView.Invoke(new MethodInvoker(delegate
            {
                OLVColumn lastColumn = null;
                foreach (var columnInfo in Settings.Default.SettingChildCueListColumns)
                {
                    var bits = columnInfo.Split('|');
                    var columnName = bits.First();
                    // Each entry needs at least two fields: a string without '|' makes bits[1]
                    // throw, and int.Parse throws on a width that is not an integer.
                    var vis = bits[1] == "1";
                    var width = int.Parse(bits.Last());
                    var column = cueColumns.Find(x => x.Text == columnName);
                    if (null == column) continue;
                    column.LastDisplayIndex = displayIndex;
                    column.IsVisible = vis;
                    // lastColumn ends as the last visible column in stored order, so in the
                    // example above Module, not the hidden Area, fills the free space.
                    if (column.IsVisible)
                    {
                        lastColumn = column;
                    }
                    column.Width = width;
                    displayIndex++;
                }
                if (null != lastColumn)
                {
                    lastColumn.FillsFreeSpace = true;
                }
                // Columns not named in the settings keep their current display index, visibility
                // and width.
                cuesListView.RebuildColumns();
            }));
        }

        private void SetCuesCommandsLook()
        {
            // SelectedObject is null unless exactly one row is selected, so duplicate and edit
            // need a single selection while delete accepts any number.
            var oneSelected = cuesListView.SelectedObject != null;
            var anySelected = cuesListView.SelectedObjects.Count > 0;

            addItemStripButton.Enabled = currentShow != null;
            // The separate add-cue button and menu entry stay hidden whatever the selection.
            addCueStripButton.Visible = false;
            duplicateItemStripButton.Enabled = oneSelected;
            editItemStripButton.Enabled = oneSelected;
            deleteItemStripButton.Enabled = anySelected;

            newItemMenuItem.Enabled = currentShow != null;
            addCueStripMenu.Visible = false;
            duplicateItemMenuItem.Enabled = oneSelected;
            editItemMenuItem.Enabled = oneSelected;
            deleteItemMenuItem.Enabled = anySelected;

            SetGridLook();

            SetAutoNumberLook();
        }

        public void CuesShowHide(bool show)
        {
            if (show)
            {
                // Restores the text kept by cuesSearchForText and reapplies it as the model
                // filter; a null or empty text leaves the current filter as it is.
                itemSearchTextBox.Text = cuesSearchText;
                if (cuesSearchText != null && cuesSearchText.Count() > 0)
                {
                    cuesSearchForText(cuesSearchText);
                }
                // Hiding the list does not hide the print controls here.
                printItemListingStripButton.Visible = true;
                printItemListingMenuItem.Visible = true;
            }
            cuesListView.Visible = show;
        }

        private void UpdateCuesListData()
        {
            cuesListView.Invoke(new MethodInvoker(delegate
            {
                // The reload runs between BeginUpdate and EndUpdate, so the rows are drawn once
                // rather than once per change.
                cuesListView.BeginUpdate();
                updatingCuesData = true;

                var tmpCues = DatabaseManager.Instance.AllFiringCues(DataSyncManager.Instance.currentShow, false);
                // The selected index is remembered only when the new data has rows and restored
                // only while still in range: with row 5 selected and 3 cues reloaded, the
                // selection is not restored.
                if (tmpCues.Count > 0)
                {
                    selectedCueIndex = cuesListView.SelectedIndex;
                }
                cuesListView.Objects = tmpCues;
                cuesListView.Update();
                if (selectedCueIndex < tmpCues.Count)
                {
                    cuesListView.SelectedIndex = selectedCueIndex;
                }
                if (cuesListView.SelectedObjects.Count > 0)
                {
                    cuesListView.FocusedObject = cuesListView.SelectedObjects[0];
                }
                cuesListView.EndUpdate();
                // Invalidate, Update and Refresh force an immediate repaint once updating has
                // ended.
                cuesListView.Invalidate();
                cuesListView.Update();
                cuesListView.Refresh();

                // Saved column filters are reapplied only during start-up.
                if (startingUp)
                {
                    var changedFilter = SetupColumnFilters(settings.CuesChildListAreaFilters, cueAreaColumn);
                    // Each call sits on the left of ||, so every call runs; with changedFilter on
                    // the left, short-circuiting would skip the remaining columns once one filter
                    // had changed.
                    changedFilter = SetupColumnFilters(settings.CuesChildListCueFilters, cueCueColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListModuleFilters, cueModuleColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListFiringFilters, cueFiringTypeColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListNameFilters, cueNameColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListIgnitionFilters, cueIgnitionTimeColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListBreakFilters, cueBreakTimeColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListDurationFilters, cueDurationColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListDelayFilters, cueDelayColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListShotsFilters, cueShotsColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListDescFilters, cueDescriptionColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListCaliberFilters, cueCaliberColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListAngleFilters, cueAngleColumn) || changedFilter;
                    changedFilter = SetupColumnFilters(settings.CuesChildListPositionFilters, cuePositionColumn) || changedFilter;

                    // Filtering is recomputed once for all columns rather than once per column.
                    if (changedFilter)
                    {
                        cuesListView.UpdateColumnFiltering();
                    }
                }

                cuesListView.Sort(cueAreaColumn, SortOrder.Ascending);
                // DoEvents lets pending window messages, such as the repaint, run before the
                // totals are recalculated.
                Application.DoEvents();
                UpdateCueTotals();
            }));
        }

        #region Cue Methods and Events

        private void OpenCueEntry(string cueRecID, bool duplicate = false)
        {
            // A null or empty record id opens the dialog for a new cue; otherwise it opens that
            // cue and passes the duplicate flag through.
            var cueEntryForm = new CueEntryForm()
            {
                adding = (cueRecID == null || cueRecID.Length == 0),
                duplicateRecord = duplicate,
                cueRecID = cueRecID
            };
            if (cueEntryForm.ShowDialog() == DialogResult.OK)
            {
                // Only a non-empty updatedCues refreshes sync, timeline, list and selection; a
                // null or empty one still runs the steps after this block.
                if (cueEntryForm.updatedCues != null)
                {
                    if (cueEntryForm.updatedCues.Count > 0)
                    {
                        DataSyncManager.Instance.CheckForUpdatedCues();
                        SetupTimelineFromCues();
                        // The list is reloaded before SetSelectedCues, so the selection is sent to
                        // CueManager after the new rows are in place, and the final Sort orders
                        // them.
                        UpdateCuesListData();
                        CueManager.Manager.SetSelectedCues(cueEntryForm.updatedCues, UpdateCueInterface.CueArea);
                        cuesListView.Sort();
                    }
                }
                // These run on every OK result, including one with no updated cues.
                UpdateStashListData();
                currentShow.CalculateDuration();
                SetShowInfoLook();
                cueContainer.SortCues();
            }           
        }

        private void DuplicateCue()
        {
            // SelectedObject is null with zero or several selected rows, so duplicating needs
            // exactly one.
            var cue = (CueDataClass)cuesListView.SelectedObject;
            if (null != cue)
            {
                OpenCueEntry(cue.RecID, true);
            }
        }

        private void EditCue()
        {
            var olvListItem = cuesListView.SelectedItem;
            if (olvListItem == null)
            {
                // Falls back to the row saved by cuesListView_SelectionChanged when the selection
                // was cleared, for example after a filter hid the selected row.
                olvListItem = lastSelectedCue;
            }
            if (olvListItem != null)
            {
                var cue = (CueDataClass)olvListItem.RowObject;
                OpenCueEntry(cue.RecID, false);
            }
        }

        private void DeleteCues()
        {
            if (cuesListView.SelectedObjects.Count > 0)
            {
                // The wording follows the count: one selected row gives "Cue?", two or more give
                // "Cues?".
                var message = "Are you sure you want to delete the selected Cue" + (cuesListView.SelectedItems.Count > 1 ? "s?" : "?");
                if (MessageBox.Show(message, "Delete Cues", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (CueDataClass cue in cuesListView.SelectedObjects)
                    {
                        // Each cue is marked deleted in the database and removed from both the cue
                        // container and the list before any sync runs.
                        DatabaseManager.Instance.MarkCueDeleted(cue);
                        cueContainer.RemoveCue(cue);
                        cuesListView.RemoveObject(cue);
                    }
                    // Deletions are sent on to the sync layer only when DataSyncManager reports
                    // the internet as available.
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedCues();
                    }
                    // The container is re-sorted and its empty spaces recomputed after all
                    // removals, then duration, show info, stash and totals are refreshed.
                    cueContainer.SortCues();
                    cueContainer.UpdateEmptySpaces();
                    currentShow.CalculateDuration();
                    SetShowInfoLook();
                    UpdateStashListData();
                    UpdateCueTotals();
                }
            }
        }

        private void PrintCueListingReport()
        {
			var reportRows = new List<object>();

            // The viewer takes a List<object>, so the typed rows are copied across one by one.
            foreach (var reportRow in GetCueListingReportData())
            {
                reportRows.Add(reportRow);
            }

            var cueReportViewer = new ReportViewerForm
            {
                reportTitle = "Cues Listing Report",
                reportDataSource = "CueDataSet",
                reportResource = "ZalbeRel.Reporting.CueListingReport.rdlc",
                parameters = new[]
                {
                    new ReportParameter("ReportName", "Cue Listing Report"),
                    new ReportParameter("ShowIgnitionTime", (!cueIgnitionTimeColumn.IsVisible).ToString()),
                    new ReportParameter("ShowBreakTime", (!cueBreakTimeColumn.IsVisible).ToString()),
                    new ReportParameter("ShowDuration", (!cueDurationColumn.IsVisible).ToString()),
                    new ReportParameter("ShowDelay", (!cueDelayColumn.IsVisible).ToString()),
                    new ReportParameter("ShowCaliber", (!cueCaliberColumn.IsVisible).ToString()),
                    new ReportParameter("ShowAngle", (!cueAngleColumn.IsVisible).ToString()),
                    new ReportParameter("ShowPosition", (!cuePositionColumn.IsVisible).ToString())
                },
                reportRows = reportRows
            };
            // Show opens the viewer without blocking the main form.
            cueReportViewer.Show();
        }

        private List<Reporting.CueListingDataClass> GetCueListingReportData()
        {
            var reportRows = new List<Reporting.CueListingDataClass>();
            // Rows come from all of the list's Objects, not only the filtered view; IncludeCueItem
            // decides which are kept.
            foreach (CueDataClass cue in cuesListView.Objects)
            {
                if (!IncludeCueItem(cue)) continue;
                var newCue = new Reporting.CueListingDataClass(cue);
                reportRows.Add(newCue);
            }
            return reportRows;
        }
        #endregion

        #region autoNumber

        private void SetAutoNumberLook()
        {
            autoNumberStripSplitButton.Text = "Auto Number: " + (settings.SettingAutoNumberCues ? "Yes" : "No");
            // A SettingAutoNumberMax other than 12 or 24 leaves both menu entries unchecked.
            autoNumber12MenuItem.Checked = settings.SettingAutoNumberMax == 12;
            autoNumber24MenuItem.Checked = settings.SettingAutoNumberMax == 24;
            // The split button and the next-area and next-cue labels show only on the Cues item
            // tab, and the labels also need auto numbering switched on.
            autoNumberStripSplitButton.Visible = currentItemTab == ItemTab.Cues;
            cuesNextAreaLabel.Visible = settings.SettingAutoNumberCues && currentItemTab == ItemTab.Cues;
            cuesNextCueLabel.Visible = settings.SettingAutoNumberCues && currentItemTab == ItemTab.Cues;
        }

        private void autoNumber12MenuItem_Click(object sender, EventArgs e)
        {
            // Each auto-number handler saves the setting at once, then refreshes the button look
            // and the totals values.
            Settings.Default.SettingAutoNumberMax = 12;
            Settings.Default.Save();
            SetAutoNumberLook();
            UpdateCueTotalsValues();
        }

        private void autoNumber24MenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.SettingAutoNumberMax = 24;
            Settings.Default.Save();
            SetAutoNumberLook();
            UpdateCueTotalsValues();
        }

        private void autoNumberStripSplitButton_ButtonClick(object sender, EventArgs e)
        {
            // Toggles the stored flag; SetAutoNumberLook then shows it as Yes or No on the button.
            Settings.Default.SettingAutoNumberCues = !Settings.Default.SettingAutoNumberCues;
            Settings.Default.Save();
            SetAutoNumberLook();
            UpdateCueTotalsValues();
        }

        #endregion

        private void cuesListView_SelectionChanged(object sender, EventArgs e)
        {
            // The flag swallows exactly one event, the one raised by this handler's own selection
            // change below or by a search filter, and is cleared as it is consumed.
            if (ignoreCueListSelectionChange)
            {
                ignoreCueListSelectionChange = false;
                return;
            }
            // This is for when an item in the list gets hidden. The selected listview item
            // will change on a clear selection, but we will still want to know the original
            // selection for duplicating, editing, or deleting.
            lastSelectedCue = cuesListView.SelectedItem;

            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
            {
                // While a script runs or is paused the selection is cleared, so the command look
                // below sees nothing selected.
                cuesListView.SelectedObjects = new List<object>();
            }

            SetCuesCommandsLook();

            if (currentStashTab == StashTab.Master)
            {
                SetMasterStashCommandsLook();
            }
            else if (currentStashTab == StashTab.Stash)
            {
                SetStashCommandsLook();
            }

            // Filter out any children
            var cues = new List<CueDataClass>();
            foreach (CueDataClass cue in cuesListView.SelectedObjects)
            {
                cues.Add(cue);
            }
            cues = CueManager.Manager.FullCueSelection(cues);

            // Make sure you only detect a change through the children selected
            ignoreCueListSelectionChange = true;
            // With no Objects the selection is not reapplied and CueManager is not told.
            if (cuesListView.Objects != null)
            {
                var selectedCues = new List<CueDataClass>();
                // Only cues present by RecID in the list's Objects end up selected, and they are
                // collected in list order.
                foreach (CueDataClass cue in cuesListView.Objects)
                {
                    var match = cues.FirstOrDefault(x => x.RecID == cue.RecID);
                    if (match != null)
                    {
                        selectedCues.Add(cue);
                    }
                }
                cuesListView.Focus();
                // Setting SelectedObjects raises SelectionChanged again, which the flag set above
                // absorbs; CueManager is then told with CueArea as the source.
                cuesListView.SelectedObjects = selectedCues;
                CueManager.Manager.SetSelectedCues(selectedCues, UpdateCueInterface.CueArea);
            }
        }

        private void cuesListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click editing is blocked while a script is running or paused, as is the
            // selection in cuesListView_SelectionChanged.
            if (!ScriptSyncManager.Manager.scriptRunning && !ScriptSyncManager.Manager.scriptPaused)
            {
                EditCue();
            }
        }

        /// <summary>
        /// Runs on the window's thread. It skips the update if totals are already being
        /// calculated.
        /// </summary>
        public void cueListViewFilterUpdatedTimerFired(object source, ElapsedEventArgs e)
        {
            // A fired update that meets a calculation in progress is dropped, not retried; only a
            // later filter change starts a new timer.
            if (finishedCalculatingCueTotals && !updatingCueTotals)
            {
                UpdateCueTotals();
            }
        }

        /// <summary>
        /// Each filter change starts a one-shot 1-second timer to recalculate totals, also while a
        /// calculation is still unfinished, and replaces the timer of the change before.
        /// </summary>
        private void cuesListView_Filter(object sender, FilterEventArgs e)
        {
            // While ignoreCueFilterChange is set, filter events start no timer and totals are not
            // recalculated.
            if (ignoreCueFilterChange) return;
            // When filtering child list, run the re-calculation after a second
            cueListViewFilterTimer?.Dispose();
            cueListViewFilterTimer = new Timer(1000);
            // SynchronizingObject marshals Elapsed onto the form's thread and AutoReset false
            // makes it fire once. Example: three filter changes 300 ms apart start three timers,
            // but the first two are disposed, so totals run once, 1 second after the last change.
            cueListViewFilterTimer.SynchronizingObject = this;
            cueListViewFilterTimer.Elapsed += new ElapsedEventHandler(cueListViewFilterUpdatedTimerFired);
            cueListViewFilterTimer.AutoReset = false;
            cueListViewFilterTimer.Start();
        }

        private void cuesSearchForText(string searchText)
        {
            // Searches are ignored while startingUp, so start-up neither applies a filter nor
            // stores search text.
            if (startingUp) return;
            // Applying a model filter can change the selection; the flag makes
            // cuesListView_SelectionChanged skip that one event.
            ignoreCueListSelectionChange = true;
            cuesSearchText = searchText;
            // TextMatchFilter.Contains keeps rows where any cell contains the search text.
            cuesListView.ModelFilter = TextMatchFilter.Contains(cuesListView, new string[] { searchText });
        }

        private void cuesListView_FormatRow(object sender, FormatRowEventArgs e)
        {
            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
            {
                // While a script runs or is paused, per-cell formatting is off and whole rows are
                // coloured by status: running orange, complete light grey, anything else white.
                e.UseCellFormatEvents = false;
                var cue = (CueDataClass)e.Model;
                if (cue.Status == CueStatus.Running)
                {
                    e.Item.BackColor = Color.Orange;
                }
                else if (cue.Status == CueStatus.Complete)
                {
                    // Built from LightGray's components with alpha 255, giving the same colour
                    // fully opaque.
                    e.Item.BackColor = Color.FromArgb(255, Color.LightGray.R, Color.LightGray.G, Color.LightGray.B);
                }
                else
                {
                    e.Item.BackColor = Color.White;
                }
            } else {
                // Otherwise cuesListView_FormatCell runs only when the grid setting is on.
                e.UseCellFormatEvents = Settings.Default.CueChildListGrid;
            }
        }

        private void cuesListView_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.Column == cueBreakTimeColumn)
            {
                // The break time cell is grey whenever cell formatting runs.
                e.SubItem.BackColor = Color.LightGray;
            }
            // Ignition time and firing type are greyed for every All or Rapid cue that is not the
            // first cue of its area in the show, since those later cues follow from the first.
            if (e.Column == cueIgnitionTimeColumn || e.Column == cueFiringTypeColumn)
            {
                var cue = (CueDataClass)e.Model;
                var firstCue = CueManager.Manager.FirstCueForArea(cue.Area, cue.ShowID);
                // No first cue found, or a cue of FiringType.Cue, leaves the cell as it is; the
                // first cue itself is not greyed because its RecID matches.
                if (firstCue != null && cue.FiringType != FiringType.Cue)
                {
                    if (cue.RecID != firstCue.RecID)
                    {
                        e.SubItem.BackColor = Color.LightGray;
                    }
                }
            }
        }

        private bool IsKeyDown(Keys key, Keys keys = Keys.None)
        {
            // With no keys given the current ModifierKeys are tested, so IsKeyDown(Keys.Shift) is
            // true while Shift is held; any shared bit counts.
            if (keys == Keys.None)
            {
                keys = ModifierKeys;
            }
            return (keys & key) != 0;
        }

        private void cuesListView_KeyUp(object sender, KeyEventArgs e)
        {
            // The form's own key-up handling runs first, then left and right arrows are forwarded
            // to cueContainer.
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
            {
                cueContainer.SendKey(e);
            }
        }

        #region Event Listeners

        public void listCuesUpdated(List<CueDataClass> cues, UpdateCueInterface cueInterface)
        {
            // Only List or Both updates are handled; the same copy step then runs for the cue list
            // and the DMX list, each under its own Invoke.
            if (cueInterface != UpdateCueInterface.List && cueInterface != UpdateCueInterface.Both) return;
            cuesListView.Invoke(new MethodInvoker(delegate
            {
                var editedCues = new List<CueDataClass>();
                foreach (var cue in cues)
                {
                    // Cues are matched by RecID and those not in this list are skipped; only
                    // ignition time is copied before CalculateBreakTime and RefreshTimestamp run
                    // on the list's own object.
                    var itemCue = cuesListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                    if (itemCue == null) continue;
                    itemCue.IgnitionTime = cue.IgnitionTime;
                    itemCue.CalculateBreakTime();
                    itemCue.RefreshTimestamp();
                    editedCues.Add(itemCue);
                }
                // Rows are refreshed and re-sorted only when something matched, and only the
                // matched list objects go to DelayedSave.
                if (editedCues.Count > 0)
                {
                    cuesListView.RefreshObjects(editedCues);
                    cuesListView.Sort();
                    DelayedSave(editedCues);
                }
            }));
            // Invoke is synchronous, so the DMX list is updated after the cue list; a cue present
            // in both lists is passed to DelayedSave once per list.
            dmxListView.Invoke(new MethodInvoker(delegate
            {
                var editedCues = new List<CueDataClass>();
                foreach (var cue in cues)
                {
                    var itemCue = dmxListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                    if (itemCue == null) continue;
                    itemCue.IgnitionTime = cue.IgnitionTime;
                    itemCue.CalculateBreakTime();
                    itemCue.RefreshTimestamp();
                    editedCues.Add(itemCue);
                }
                if (editedCues.Count > 0)
                {
                    dmxListView.RefreshObjects(editedCues);
                    dmxListView.Sort();
                    DelayedSave(editedCues);
                }
            }));
        }

        #endregion
    }
}
