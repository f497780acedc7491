/*
 * Handles the stash and steps tabs of the main window: deleting stash items, printing a filtered
 * stash report, turning selected stash items into timeline or step cues, and keeping stock and
 * available totals for the filtered stash list. A filter change restarts a 3-second single-shot
 * timer, and the timer calls UpdateStashTotals. UpdateStashTotals runs a fresh
 * AbortableBackgroundWorker whose DoWork sums items passing IncludeStashItem and whose
 * RunWorkerCompleted writes the labels. The flags finishedCalculatingStashTotals,
 * updatingStashTotals and sortingStash coordinate the filter event, the timer and the worker. The
 * steps tab subscribes to StepFireManager events on load and saves its column layout and filters
 * to settings on close; startup code reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Microsoft.Reporting.WinForms;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using ZalbeRel.Reporting;
using ZalbeRel.DataSync;
using System.ComponentModel;
using System.Threading;
using System.Timers;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        #region Stash Tab
        /// <summary>
        /// Asks for a yes/no confirmation, marks the chosen rows deleted in the database and
        /// removes them from the list. When online, it asks sync to check stash items.
        /// UpdateStashTotals at the end runs on every path, including a No answer or an empty
        /// selection.
        /// </summary>
        private void DeleteStashItem()
        {
            // ObjectListView's SelectedItem is non-null only when exactly one row is selected;
            // with several rows it is null and the multi-item branch runs instead.
            if (stashListView.SelectedItem != null)
            {
                // Delete a single item
                StashItemDataClass item = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                string question = "Are you sure you want to delete this Stash Item?";
                DialogResult answer = MessageBox.Show(question, "Delete Stash Item", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                {
                    // The database mark comes before the sync check, so the check runs after the
                    // record has been flagged.
                    DatabaseManager.Instance.MarkStashItemDeleted(item);

                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                    }
                    // RemoveObject only takes the row off the list view; the database record
                    // stays, flagged as deleted.
                    stashListView.RemoveObject(item);
                }
            }
            else if (stashListView.SelectedItems.Count > 0)
            {
                // Delete multiple items
                string question = "Are you sure you want to delete the selected Stash Items?";
                DialogResult answer = MessageBox.Show(question, "Delete Stash Items", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                {
                    foreach (OLVListItem item in stashListView.SelectedItems)
                    {
                        StashItemDataClass sItem = (StashItemDataClass)item.RowObject;
                        // Each item is marked one at a time, while the sync check below runs once
                        // for the whole batch rather than per item.
                        DatabaseManager.Instance.MarkStashItemDeleted(sItem);
                        stashListView.RemoveObject(sItem);
                    }

                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                    }
                }
            }
            // Restarts the background totals so the stock and available labels match the rows left
            // in the list.
            UpdateStashTotals();
        }
 
        /// <summary>
        /// Copies the report rows from GetStashReportData and opens a non-modal viewer on the
        /// embedded StashList.rdlc resource.
        /// </summary>
        private void PrintStashReport()
        {
            // The viewer's reportRows takes a List<object>, so the typed listings are copied into
            // a new list one by one.
            List<object> rows = new List<object>();
            foreach (StashListingDataClass listing in GetStashReportData())
            {
                rows.Add(listing);
            }
            var reportView = new ReportViewerForm();
            reportView.reportTitle = "Stash Listing Report";
            reportView.reportDataSource = "StashDataSet";
            reportView.reportResource = "ZalbeRel.Reporting.StashList.rdlc";
            // Each Show* value is the negation of its column's visibility turned into text by
            // bool.ToString. A visible Delay column passes "False" and a hidden one passes "True".
            reportView.parameters = new ReportParameter[] {
                new ReportParameter("ReportName", "Stash Listing Report"),
                new ReportParameter("ShowDelay",        (!stashDelayColumn.IsVisible        ).ToString()),
                new ReportParameter("ShowDuration",     (!stashDurationColumn.IsVisible     ).ToString()),
                new ReportParameter("ShowShots",        (!stashShotsColumn.IsVisible        ).ToString()),
                new ReportParameter("ShowCaliber",      (!stashCaliberColumn.IsVisible      ).ToString()),
                new ReportParameter("ShowPrice",        (!stashPriceColumn.IsVisible        ).ToString()),
                new ReportParameter("ShowStock",        (!stashStockColumn.IsVisible        ).ToString()),
                new ReportParameter("ShowAvailable",    (!stashAvailableColumn.IsVisible    ).ToString())};
            reportView.reportRows = rows;
            reportView.Show();
        }

        /// <summary>
        /// Reads stashListView.Objects, the full set of loaded items rather than FilteredObjects.
        /// It keeps only the items passing IncludeStashItem's per-column value filters, so a text
        /// search set by StashItemSearchForText does not narrow the report.
        /// </summary>
        private List<StashListingDataClass> GetStashReportData()
        {
            List<StashListingDataClass> items = new List<StashListingDataClass>();
            foreach (StashItemDataClass stashItem in stashListView.Objects)
            {
                if (IncludeStashItem(stashItem))
                {
                    items.Add(new StashListingDataClass(stashItem));
                }
            }
            return items;
        }

        /// <summary>
        /// Create cue from selected stash items and update the cues / timeline views
        /// </summary>
        /// <param name="atTimeline">Should the add be on at the current time</param>
        private void CreateCueItemFromStashItems(bool atTimeline)
        {
            // One cue is created per selected stash item, in the order of SelectedObjects.
            List<CueDataClass> cues = new List<CueDataClass>();

            foreach (StashItemDataClass item in stashListView.SelectedObjects)
            {
                // With atTimeline the cue is placed at currentTime; otherwise the value -1 is
                // passed to AddNewCue in place of a time.
                if (atTimeline)
                {
                    cues.Add(DatabaseManager.Instance.AddNewCue(item, currentTime));
                }
                else
                {
                    cues.Add(DatabaseManager.Instance.AddNewCue(item, -1));
                }
            }

            // The timeline is set up from the new cues before RefreshCues updates the cue views.
            SetupTimelineFromCues(cues, false);

            RefreshCues(cues);
        }

        /// <summary>
        /// Create new step from selected stash items and update the steps view
        /// </summary>
        private void AddStepFromStashItems(List<StashItemDataClass> stashItems)
        {
            // An empty list means "use the current selection". The caller's list object is filled
            // in place, so after the call the caller's list also holds the selected items.
            if (stashItems.Count == 0)
            {
                foreach (StashItemDataClass item in stashListView.SelectedObjects)
                {
                    stashItems.Add(item);
                }
            }

            List<CueDataClass> cues = new List<CueDataClass>();

            foreach (StashItemDataClass item in stashItems)
            {
                // The cue is created with a null step ID and order 0. AddStepCueItemFromStashItems
                // instead passes the selected step's ID and order to join an existing step.
                cues.Add(DatabaseManager.Instance.AddNewStepCue(item, null, 0));
            }

            RefreshCues(cues);
            // Reloads the whole steps list from the database so the new step appears and is
            // grouped and sorted.
            UpdateStepsListData();
        }

        /// <summary>
        /// Create cue from selected stash items and update the steps view
        /// </summary>
        private void AddStepCueItemFromStashItems(List<StashItemDataClass> stashItems)
        {
            if (stashItems.Count == 0)
            {
                foreach (StashItemDataClass item in stashListView.SelectedObjects)
                {
                    stashItems.Add(item);
                }
            }

            // SelectedObject is null when no row or more than one row is selected, and then no cue
            // is added. The caller's list has already been filled from the selection by that
            // point.
            CueDataClass parentStep = (CueDataClass)stepsListView.SelectedObject;
            if (parentStep != null)
            {
                List<CueDataClass> cues = new List<CueDataClass>();
                foreach (StashItemDataClass item in stashItems)
                {
                    // Each cue takes the parent's StepID and StepOrder. Because stepIDColumn
                    // groups rows by StepOrder, the new cues appear in the same group as the
                    // selected step.
                    cues.Add(DatabaseManager.Instance.AddNewStepCue(item, parentStep.StepID, parentStep.StepOrder));
                }

                RefreshCues(cues);
                UpdateStepsListData();
            }
        }

        /// <summary>
        /// Update currently selected cues with a single stash item
        /// </summary>
        /// <param name="stashItem"></param>
        private void ReplaceCueItemFromStashItem(StashItemDataClass stashItem)
        {
            // Collects the cue objects returned by UpdateCue so RefreshCues and the timeline work
            // on the updated versions.
            List<CueDataClass> updatedCues = new List<CueDataClass>();

            // Only the Cues and Steps tabs apply; on any other tab the list stays empty and
            // RefreshCues receives no cues.
            if (currentItemTab == ItemTab.Cues)
            {
                if (Properties.Settings.Default.CueChildListGrid)
                {
                    // We are in child list mode so there may be multiple cues that need updating
                    if (lastSelectedCue != null)
                    {
                        CueDataClass cue = lastSelectedCue.RowObject as CueDataClass;
                        // In child-list grid mode only the cue in lastSelectedCue is updated, not
                        // the list view's whole selection.
                        updatedCues.Add(DatabaseManager.Instance.UpdateCue(cue, stashItem));
                    }
                }
                else
                {
                    // In plain grid mode every selected cue gets the same stash item.
                    foreach (CueDataClass cue in cuesListView.SelectedObjects)
                    {
                        updatedCues.Add(DatabaseManager.Instance.UpdateCue(cue, stashItem));
                    }
                }

                // Only the Cues tab resets the timeline from the changed cues; edits made from the
                // Steps tab skip this step.
                SetupTimelineFromCues(updatedCues, false);
            }
            else if (currentItemTab == ItemTab.Steps)
            {
                if (Properties.Settings.Default.StepsChildListGrid)
                {
                    // We are in child list mode so there may be multiple cues that need updating
                    if (lastSelectedStep != null)
                    {
                        CueDataClass cue = lastSelectedStep.RowObject as CueDataClass;
                        updatedCues.Add(DatabaseManager.Instance.UpdateCue(cue, stashItem));
                    }
                }
                else
                {
                    foreach (CueDataClass cue in stepsListView.SelectedObjects)
                    {
                        updatedCues.Add(DatabaseManager.Instance.UpdateCue(cue, stashItem));
                    }
                }
            }

            RefreshCues(updatedCues);
        }
        #endregion

        #region Stash Tab
        private void stashListView_SelectionChanged(object sender, EventArgs e)
        {
            // A selection change only re-evaluates which stash commands are enabled.
            SetStashCommandsLook();
        }

        private void stashListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // With a show open, a double-click adds the selected items as cues without a timeline
            // time (false); the edit dialog opens only when no show is loaded.
            if (currentShow != null)
            {
                // We dont want to edit it, we want to add it to the timeline
                CreateCueItemFromStashItems(false);
                return;
            }

            EditStashItem();
        }

        /// <summary>
        /// Runs on the window's thread through the timer's SynchronizingObject. It recounts only
        /// when the last run has finished and none is marked in progress, so two totals runs do not
        /// overlap.
        /// </summary>
        public void stashListViewFilterUpdatedTimerFired(Object source, ElapsedEventArgs e)
        {
            if (finishedCalculatingStashTotals && !updatingStashTotals)
            {
                stashListViewFilterTimer.Stop();
                UpdateStashTotals();
            }
        }

        private void stashListView_Filter(object sender, BrightIdeasSoftware.FilterEventArgs e)
        {
            // Filter events are ignored while the form starts and while a sort is in progress.
            if (startingUp || sortingStash)
            {
                // We want to wait until nothing has been closed or the last sort is complete
                return;
            }

            // A totals run still going is for the old filter: it is aborted, and the timer below
            // counts again.
            if (!finishedCalculatingStashTotals)
            {
                // cancel any background processing that is still going on
                finishedCalculatingStashTotals = true;

                // The handlers are detached before Abort, so the aborted run's completion no
                // longer reaches stashBackgroundWorker_RunWorkerCompleted. Nulling the field makes
                // UpdateStashTotals build a fresh worker.
                if (stashBackgroundWorker != null)
                {
                    stashBackgroundWorker.DoWork -= new DoWorkEventHandler(stashBackgroundWorker_DoWork);
                    stashBackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(stashBackgroundWorker_RunWorkerCompleted);

                    stashBackgroundWorker.Abort();
                    stashBackgroundWorker.Dispose();
                    stashBackgroundWorker = null;
                }

                // Cleared here because the completion handler that normally clears it has just
                // been detached from the aborted worker.
                updatingStashTotals = false;
            }

            // A new single-shot timer replaces the last one for every accepted filter event, so
            // only one is pending. It fires on the window's thread, which owns the list and the
            // worker fields.
            stashListViewFilterTimer?.Dispose();
            // A 3000 ms delay means a burst of filter events ends in one recount 3 s after the
            // last event. For example, events at 0, 1 and 2.5 s give a single recount at about 5.5
            // s.
            stashListViewFilterTimer = new System.Timers.Timer(3000);
            stashListViewFilterTimer.SynchronizingObject = this;
            stashListViewFilterTimer.Elapsed += stashListViewFilterUpdatedTimerFired;
            // With AutoReset false the timer raises Elapsed once per Start.
            stashListViewFilterTimer.AutoReset = false;

            stashListViewFilterTimer.Start();
        }

        private void stashListView_BeforeSorting(object sender, BrightIdeasSoftware.BeforeSortingEventArgs e)
        {
            // While this is true, stashListView_Filter ignores filter events; AfterSorting clears
            // it.
            sortingStash = true;
        }

        private void stashListView_AfterSorting(object sender, BrightIdeasSoftware.AfterSortingEventArgs e)
        {
            sortingStash = false;
        }

        private void StashItemSearchForText(string searchText)
        {
            // The stored text is what StepsShowHide-style restores use when the tab is shown
            // again.
            stashSearchText = searchText;

            // TextMatchFilter.Contains keeps rows whose cell text contains searchText anywhere.
            // This narrows FilteredObjects, the collection UpdateStashTotals hands to the worker.
            stashListView.ModelFilter = TextMatchFilter.Contains(stashListView, searchText);
        }

        /// <summary>
        /// Ensures exactly one fresh totals run over the current filtered rows. A busy or flagged
        /// worker is aborted, discarded and replaced through one recursive call, which finds a null
        /// field and a cleared flag and so goes no deeper. Any exception is swallowed.
        /// </summary>
        private void UpdateStashTotals()
        {
            try
            {
                if (stashBackgroundWorker == null)
                {

                    // The worker is created lazily, and its two handlers are attached once for
                    // each new instance.
                    stashBackgroundWorker = new AbortableBackgroundWorker();
                    stashBackgroundWorker.DoWork += new DoWorkEventHandler(stashBackgroundWorker_DoWork);
                    stashBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(stashBackgroundWorker_RunWorkerCompleted);
                }

                // Checking both IsBusy and updatingStashTotals catches a run that is still
                // finishing after DoWork has returned but before RunWorkerCompleted has cleared
                // the flag.
                if (stashBackgroundWorker.IsBusy || updatingStashTotals)
                {
                    stashBackgroundWorker.DoWork -= new DoWorkEventHandler(stashBackgroundWorker_DoWork);
                    stashBackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(stashBackgroundWorker_RunWorkerCompleted);

                    stashBackgroundWorker.Abort();
                    stashBackgroundWorker.Dispose();
                    stashBackgroundWorker = null;

                    updatingStashTotals = false;
                    // The recursive call starts from a null field, so it creates a new worker and
                    // reaches RunWorkerAsync.
                    UpdateStashTotals();
                    return;
                }

                while (stashBackgroundWorker.IsBusy)
                {
                    // wait for it to finish
                    Application.DoEvents();
                }

                if (!stashBackgroundWorker.IsBusy)
                {
                    // ToList takes a snapshot of the filtered rows on the calling thread, so the
                    // worker iterates its own list rather than the view's collection.
                    stashBackgroundWorker.RunWorkerAsync(stashListView.FilteredObjects.Cast<StashItemDataClass>().ToList());
                }
            }
            catch (Exception)
            {
                // maybe its already going
            }
        }

        /// <summary>
        /// A column with no chosen filter values imposes no condition. Each column that has values
        /// must match as well, so a name filter that fails excludes the item even when a later
        /// price filter matches.
        /// </summary>
        private bool IncludeStashItem(StashItemDataClass item)
        {
            bool include = true;
            if (stashNameColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashNameColumn.ValuesChosenForFiltering.Contains(item.Name);
            }
            if (stashDurationColumn.ValuesChosenForFiltering.Count > 0)
            {
                // Duration, delay and price are compared through their Str() text forms, while the
                // other columns use the raw property. Each chosen value must therefore be in the
                // same form as the value compared against it.
                include &= stashDurationColumn.ValuesChosenForFiltering.Contains(item.DurationStr());
            }
            if (stashDelayColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashDelayColumn.ValuesChosenForFiltering.Contains(item.DelayStr());
            }
            if (stashStockColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashStockColumn.ValuesChosenForFiltering.Contains(item.Stock);
            }
            if (stashAvailableColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashAvailableColumn.ValuesChosenForFiltering.Contains(item.Available);
            }
            if (stashManufacturerColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashManufacturerColumn.ValuesChosenForFiltering.Contains(item.Manufacturer);
            }
            if (stashPriceColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashPriceColumn.ValuesChosenForFiltering.Contains(item.PriceStr());
            }
            if (stashCaliberColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashCaliberColumn.ValuesChosenForFiltering.Contains(item.Caliber);
            }
            if (stashDescriptionColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashDescriptionColumn.ValuesChosenForFiltering.Contains(item.Description);
            }
            if (stashUPCColumn.ValuesChosenForFiltering.Count > 0)
            {
                include &= stashUPCColumn.ValuesChosenForFiltering.Contains(item.UPC);
            }

            return include;
        }

        /// <summary>
        /// Adds to shared running totals that DoWork zeroes at the start of each run.
        /// </summary>
        private void AddStashItemToTotals(StashItemDataClass stashItem)
        {
            stashStockTotal += stashItem.Stock;
            stashAvailableTotal += stashItem.Available;
        }

        /// <summary>
        /// Returns quietly when either label does not exist. Otherwise Invoke performs the label
        /// writes on the toolstrip's thread, and any exception, such as one from a disposed
        /// control, is swallowed.
        /// </summary>
        private void UpdateStashTotalsValues()
        {
            if (stashTotalStockLabel == null || stashTotalAvailableLabel == null)
            {
                return;
            }

            try
            {
                stashToolStrip.Invoke((MethodInvoker)delegate
                {
                    stashTotalStockLabel.Text = "Stock: " + stashStockTotal.ToString();
                    stashTotalAvailableLabel.Text = "Available: " + stashAvailableTotal.ToString();
                });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread. It zeroes the totals and then sums Stock and Available over
        /// the snapshot for items passing IncludeStashItem. Returning early at the shutdown or
        /// cancel checks skips the final assignment, so finishedCalculatingStashTotals keeps its
        /// earlier value.
        /// </summary>
        private void stashBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set at the start of every run and cleared in RunWorkerCompleted's finally block.
            // UpdateStashTotals reads it to decide whether to abort.
            updatingStashTotals = true;
            stashStockTotal = 0;
            stashAvailableTotal = 0;

            try
            {
                if (DataSyncManager.Instance.isShuttingDown)
                {
                    return;
                }

                // Don't allow online changes while the total is working
                DataSyncManager.Instance.pauseOnlineChanges = true;

                // Clearing this flag marks the run as going for as long as it lasts, so that a
                // filter change in stashListView_Filter aborts it and counts again.
                finishedCalculatingStashTotals = false;
                // Reset each run so a retry is triggered only by an exception in this run.
                stashTotalCalculationErrored = false;

                // No DoEvents on this worker thread: under Mono it would pump the window's X events from a second thread, which crashes.

                if (!stashListView.IsDisposed)
                {
                    // Invoke runs the repaint on the window's thread and blocks the worker until
                    // it completes.
                    stashListView.Invoke((MethodInvoker)delegate {
                        stashListView.Invalidate();
                        stashListView.Update();
                        stashListView.Refresh();
                        Application.DoEvents();
                    });
                }

                // The argument is the list snapshot passed to RunWorkerAsync in UpdateStashTotals.
                List<StashItemDataClass> items = e.Argument as List<StashItemDataClass>;

                foreach (StashItemDataClass item in items)
                {

                    // The field is nulled when another path aborts this worker. Returning here
                    // leaves finishedCalculatingStashTotals false, so partial sums are not written
                    // to the labels.
                    if (stashBackgroundWorker == null || stashBackgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Every item in the snapshot is still tested against the column value filters
                    // before it is counted.
                    if (IncludeStashItem(item))
                    {
                        AddStashItemToTotals(item);
                    }

                }
            }
            catch (Exception)
            {
                // After an error the flag still reaches the assignment below. RunWorkerCompleted
                // therefore writes the partial sums first and then starts another run.
                stashTotalCalculationErrored = true;
            }

            finishedCalculatingStashTotals = true;
        }

        private void stashBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Only a run that reached its end writes the labels; a cancelled run leaves the
                // flag false.
                if (finishedCalculatingStashTotals)
                {
                    UpdateStashTotalsValues();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block releases the online-change pause and the busy flag even if
                // writing the labels throws.
                DataSyncManager.Instance.pauseOnlineChanges = false;
                updatingStashTotals = false;
            }

            if (stashTotalCalculationErrored)
            {
                // Starts a new run after an error; this repeats for as long as each run throws.
                UpdateStashTotals();
            }
        }
        /// <summary>
        /// Merges changed records into the stash list on the window's thread inside one
        /// BeginUpdate/EndUpdate pair. Each record is classified by whether a row with its RecID is
        /// already shown and whether it qualifies. Qualifying means it passes the column filters,
        /// RefreshStashItem returns non-null, and it is not deleted.
        /// </summary>
        private void UpdateStashListDataChanged(List<StashItemDataClass> changedList)
        {
            stashListView.Invoke((MethodInvoker)delegate {
                this.stashListView.BeginUpdate();

                List<StashItemDataClass> addList = new List<StashItemDataClass>();
                List<StashItemDataClass> deleteList = new List<StashItemDataClass>();
                List<StashItemDataClass> updateList = new List<StashItemDataClass>();

                List<StashItemDataClass> existingList = new List<StashItemDataClass>();
                if (stashListView.Objects != null)
                {
                    foreach (StashItemDataClass saveItem in stashListView.Objects)
                    {
                        existingList.Add(saveItem);
                    }
                }

                foreach (StashItemDataClass record in changedList)
                {
                    // Rows are matched by RecID; rows with a null RecID never match a changed
                    // record.
                    StashItemDataClass foundItem = existingList.FirstOrDefault(x => x.RecID != null && x.RecID == record.RecID);

                    bool exists = foundItem != null;
                    // Because && short-circuits, RefreshStashItem is called only for records that
                    // pass the column filters.
                    bool isNew = IncludeStashItem(record) && DatabaseManager.Instance.RefreshStashItem(record) != null;
                    isNew = isNew && !record.WasDeleted;

                    // A shown row that qualifies is updated in place; a shown row that does not is
                    // removed. A new record that qualifies is added, and one that does not is
                    // ignored.
                    if (exists)
                    {
                        if (isNew)
                        {
                            // A short updated may have occured
                            if (record.WasDeleted)
                            {
                                deleteList.Add(foundItem);
                            }
                            else
                            {
                                // An update occurred
                                foundItem.CopyFrom(record);
                                // CopyFrom keeps the list's own object, so the existing row is
                                // redrawn by UpdateObjects rather than replaced.
                                foundItem.UpdateAvailable();

                                updateList.Add(foundItem);
                            }
                        }
                        else
                        {
                            // the item no longer fits the criteria
                            deleteList.Add(foundItem);
                        }
                    }
                    else
                    {
                        if (isNew)
                        {
                            // There is a new item that needs to be added into the controls list
                            record.UpdateAvailable();
                            addList.Add(record);
                        }
                    }
                }

                // Removals run before updates and additions; all of them are drawn once, at
                // EndUpdate.
                if (deleteList.Count > 0)
                {
                    stashListView.RemoveObjects(deleteList);
                }
                if (updateList.Count > 0)
                {
                    stashListView.UpdateObjects(updateList);
                }
                if (addList.Count > 0)
                {
                    stashListView.AddObjects(addList);
                }
                stashListView.EndUpdate();

                // Recounts the totals after the rows have changed, still on the window's thread.
                this.UpdateStashTotals();
            });
        }
        #endregion

        #region Step Tab
        /// <summary>
        /// Must run before the steps list is used and be paired with StepsListClosing, which
        /// removes the same three handlers. stepColumns has to be filled before SetUpStepColumns,
        /// which looks columns up by header text.
        /// </summary>
        private void StepsListLoad()
        {
            StepFireManager.Manager.stepChanged += StepChanged;
            StepFireManager.Manager.stepCuesChanged += StepCuesChanged;
            StepFireManager.Manager.runAutomatedScript += RunAutomatedScript;

            // The image list holds the arrow under the key "right_arrow", which stepIDColumn's
            // ImageGetter returns for every row.
            stepsListView.SmallImageList = new ImageList();

            stepsListView.SmallImageList.Images.Add("right_arrow", Properties.Resources.step_arrow);

            stepColumns = new List<OLVColumn> { stepIDColumn, stepModuleColumn, stepAreaColumn, stepCueColumn, stepFiringTypeColumn, stepNameColumn, stepIgnitionTimeColumn, stepBreakTimeColumn, stepDurationColumn, stepDelayColumn, stepShotsColumn, stepDescriptionColumn, stepCaliberColumn, stepPositionColumn, stepAngleColumn};

            SetUpStepColumns();
        }

        private void StepsListClosing()
        {
            StepFireManager.Manager.stepChanged -= StepChanged;
            StepFireManager.Manager.stepCuesChanged -= StepCuesChanged;
            StepFireManager.Manager.runAutomatedScript -= RunAutomatedScript;

            Properties.Settings settings = Properties.Settings.Default;

            var settingValues = new System.Collections.Specialized.StringCollection();

            // The saved entries follow the order given by SortOLVColumnHelper, and
            // SetUpStepColumns turns entry order into each column's LastDisplayIndex on the next
            // load.
            stepColumns.Sort(new SortOLVColumnHelper());
            foreach (OLVColumn col in stepColumns)
            {
                // Each entry is "Text|visible|width"; for example, a visible 120-pixel Name column
                // saves as "Name|1|120".
                string value = col.Text + "|" + (col.IsVisible ? "1" : "0") + "|" + col.Width;
                settingValues.Add(value);
            }

            settings.SettingChildStepsListColumns = settingValues;
            // The per-column filter settings saved here are read back by SetupColumnFilters in
            // UpdateStepsListData during startup.
            settings.StepsChildListModuleFilters = FillFilterSettings(stepModuleColumn);
            settings.StepsChildListAreaFilters = FillFilterSettings(stepAreaColumn);
            settings.StepsChildListCueFilters = FillFilterSettings(stepCueColumn);
            settings.StepsChildListFiringFilters = FillFilterSettings(stepFiringTypeColumn);
            settings.StepsChildListNameFilters = FillFilterSettings(stepNameColumn);
            settings.StepsChildListIgnitionFilters = FillFilterSettings(stepIgnitionTimeColumn);
            settings.StepsChildListBreakFilters = FillFilterSettings(stepBreakTimeColumn);
            settings.StepsChildListDurationFilters = FillFilterSettings(stepDurationColumn);
            settings.StepsChildListDelayFilters = FillFilterSettings(stepDelayColumn);
            settings.StepsChildListShotsFilters = FillFilterSettings(stepShotsColumn);
            settings.StepsChildListDescFilters = FillFilterSettings(stepDescriptionColumn);
            settings.StepsChildListCaliberFilters = FillFilterSettings(stepCaliberColumn);
            settings.StepsChildListAngleFilters = FillFilterSettings(stepAngleColumn);
            settings.StepsChildListPositionFilters = FillFilterSettings(stepPositionColumn);

            settings.Save();
        }

        private void SetUpStepColumns()
        {
            int displayIndex = 0;
            stepsListView.Invoke((MethodInvoker)delegate
            {

                OLVColumn prevCol = null;
                foreach (string value in Properties.Settings.Default.SettingChildStepsListColumns)
                {
                    // Splitting "Name|1|120" gives the header "Name", visible "1" and width 120. A
                    // width that is not a number makes int.Parse throw inside the Invoke.
                    var parts = value.Split('|');
                    string columnName = parts.First();
                    bool visible = parts[1] == "1";
                    int width = int.Parse(parts.Last());

                    var column = stepColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        // displayIndex advances only for matched columns, so entries naming no
                        // known column leave no gap in the indexes.
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = visible;
                        if (column.IsVisible)
                        {
                            prevCol = column;
                        }
                        column.Width = width;

                        displayIndex++;
                    }
                }
                if (prevCol != null)
                {
                    // Only the last visible column in saved order stretches to fill the remaining
                    // width.
                    prevCol.FillsFreeSpace = true;
                }

                // Set up grouping from childlist a list rows
                stepIDColumn.GroupKeyGetter = delegate (object rowObject)
                {
                    // Rows are grouped by StepOrder, so all cues sharing a StepOrder fall under
                    // one group header.
                    CueDataClass cue = (CueDataClass)rowObject;
                    return cue.StepOrder;
                };

                stepIDColumn.GroupKeyToTitleConverter = delegate (object groupKey)
                {
                    // Every group gets the same title, "STEP", whatever its key.
                    return "STEP";
                };
                stepIDColumn.ImageGetter = delegate (object rowObject)
                {
                    return "right_arrow";
                };
                // AlwaysGroupByColumn keeps the StepOrder grouping whatever column the list is
                // sorted by; RebuildColumns applies the visibility and order changes made above.
                stepsListView.AlwaysGroupByColumn = stepIDColumn;
                stepsListView.RebuildColumns();
            });
        }

        /// <summary>
        /// Add-cue, duplicate and edit need exactly one selected row, since SelectedObject is null
        /// otherwise. Delete works with any number of rows, and adding a new item needs an open
        /// show.
        /// </summary>
        private void SetStepsCommandsLook()
        {
            bool itemSelected = stepsListView.SelectedObject != null;
            bool itemsSelected = stepsListView.SelectedObjects.Count > 0;

            addItemStripButton.Enabled = currentShow != null;
            addCueStripButton.Visible = true;
            addCueStripButton.Enabled = itemSelected;
            duplicateItemStripButton.Enabled = itemSelected;
            editItemStripButton.Enabled = itemSelected;
            deleteItemStripButton.Enabled = itemsSelected;

            newItemMenuItem.Enabled = currentShow != null;
            addCueStripMenu.Visible = true;
            addCueStripMenu.Enabled = itemSelected;
            duplicateItemMenuItem.Enabled = itemSelected;
            editItemMenuItem.Enabled = itemSelected;
            deleteItemMenuItem.Enabled = itemsSelected;

            SetGridLook();
        }

        public void StepsShowHide(bool show)
        {
            if (show)
            {
                // Refresh the searching
                itemSearchTextBox.Text = stepsSearchText;
                // Count() here counts the string's characters, so an empty or null search text
                // skips the search.
                if (stepsSearchText != null && stepsSearchText.Count() > 0)
                {
                    StepsSearchForText(stepsSearchText);
                }

                printItemListingStripButton.Visible = false;
                printItemListingMenuItem.Visible = false;
            }

            // Hiding only changes visibility; the search text and print buttons are left as they
            // are.
            stepsListView.Visible = show;
            totalStepsLabel.Visible = show;
        }

        /// <summary>
        /// Reloads every step cue of the current show from the database and restores the selection
        /// by position. Saved filters are applied on the first load, the list is sorted by area,
        /// and the totals are updated.
        /// </summary>
        private void UpdateStepsListData()
        {
            stepsListView.Invoke((MethodInvoker)delegate
            {
                stepsListView.BeginUpdate();
                updatingStepsData = true;

                List<CueDataClass> currentSteps = DatabaseManager.Instance.AllStepCues(DataSyncManager.Instance.currentShow, false);
                if (currentSteps.Count > 0)
                {
                    // The selection is kept by index, not by object. If row 3 was selected and the
                    // reloaded list has 5 rows, row 3 of the new list is selected even if it holds
                    // a different cue.
                    selectedCueIndex = stepsListView.SelectedIndex;
                }

                // Assigning Objects replaces the whole list contents with the freshly loaded cues.
                stepsListView.Objects = currentSteps;
                stepsListView.Update();
             
                if (selectedCueIndex < currentSteps.Count)
                {
                    stepsListView.SelectedIndex = selectedCueIndex;
                }

                if (stepsListView.SelectedObjects.Count > 0)
                {
                    stepsListView.FocusedObject = stepsListView.SelectedObjects[0];
                }

                stepsListView.EndUpdate();
                stepsListView.Invalidate();
                stepsListView.Update();
                stepsListView.Refresh();

                // Saved column filters are applied only while the form is starting up.
                if (startingUp)
                {
                    // Column filtering
                    Properties.Settings settings = Properties.Settings.Default;

                    // The | operator does not short-circuit, so every column's saved filter is
                    // applied.
                    bool col = SetupColumnFilters(settings.StepsChildListAreaFilters, stepAreaColumn) |
                               SetupColumnFilters(settings.StepsChildListCueFilters, stepCueColumn) |
                               SetupColumnFilters(settings.StepsChildListModuleFilters, stepModuleColumn) |
                               SetupColumnFilters(settings.StepsChildListFiringFilters, stepFiringTypeColumn) |
                               SetupColumnFilters(settings.StepsChildListNameFilters, stepNameColumn) |
                               SetupColumnFilters(settings.StepsChildListIgnitionFilters, stepIgnitionTimeColumn) |
                               SetupColumnFilters(settings.StepsChildListBreakFilters, stepBreakTimeColumn) |
                               SetupColumnFilters(settings.StepsChildListDurationFilters, stepDurationColumn) |
                               SetupColumnFilters(settings.StepsChildListDelayFilters, stepDelayColumn) |
                               SetupColumnFilters(settings.StepsChildListShotsFilters, stepShotsColumn) |
                               SetupColumnFilters(settings.StepsChildListDescFilters, stepDescriptionColumn) |
                               SetupColumnFilters(settings.StepsChildListCaliberFilters, stepCaliberColumn) |
                               SetupColumnFilters(settings.StepsChildListAngleFilters, stepAngleColumn) |
                               SetupColumnFilters(settings.StepsChildListPositionFilters, stepPositionColumn);

                    // UpdateColumnFiltering runs only when at least one column received saved
                    // filter values.
                    if (col)
                    {
                        stepsListView.UpdateColumnFiltering();
                    }
                }

                // Each reload ends sorted by area ascending, after the selection has been
                // restored.
                stepsListView.Sort(stepAreaColumn, SortOrder.Ascending);

                Application.DoEvents();
                UpdateStepsTotals();
            });
        }

        /// <summary>
        /// Opens the cue entry dialog modally. Cancel changes nothing; OK reloads the steps,
        /// recalculates the show duration and refreshes the show info.
        /// </summary>
        private void ShowStepCueEntry(CueEntryForm form)
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                UpdateStepsListData();
                // Only when the dialog reports updated cues are timeline cues rechecked, the
                // selection moved to those cues and the steps list re-sorted.
                if (form.updatedCues != null && form.updatedCues.Count > 0)
                {
                    // Clean up any other changes to the cue in timeline autofiring
                    DataSyncManager.Instance.CheckForUpdatedCues();
                    // The updated cues become the selection through CueManager, tagged with
                    // CueArea.
                    CueManager.Manager.SetSelectedCues(form.updatedCues, UpdateCueInterface.CueArea);
                    stepsListView.Sort(); 
                }
                // The stash list is reloaded too, since creating or editing cues may change stash
                // stock.
                UpdateStashListData();

                currentShow.CalculateDuration();
                SetShowInfoLook();
            }
        }
        #endregion
    }
}
