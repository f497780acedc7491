/*
 * Shows the stash items from DatabaseManager in an ObjectListView with a search box, per-column
 * filters and a footer of totals, and lets the user add, duplicate, edit, delete, import, export
 * and print items, or pick one when opened in selection mode. Load applies the saved column
 * layout, binds the items, and on the first load reapplies the saved column filters and sort;
 * FormClosing writes layout, filters and sort back, and FormClosed saves the window size. Totals
 * are summed on an AbortableBackgroundWorker over a snapshot of the filtered rows, and a filter
 * change aborts a running sum and arms a one-second, one-shot timer that starts a new one. The
 * flags startingUp, sorting, updatingTotals and finishedCalculatingTotals coordinate these paths
 * across the window's thread and the worker's thread.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ZalbeRel.Managers;
using ZalbeRel.Database;
using ZalbeRel.Reporting;
using ZalbeRel.DataSync;
using ZalbeRel.DataModel;
using System.Timers;

namespace ZalbeRel
{
    public partial class StashItemListForm : Form
    {
        /// <summary>
        /// Index into the freshly loaded item list that UpdateStashListData reselects after
        /// rebinding; when the database returns no items it keeps its previous value.
        /// </summary>
        private int selectedStashItemIndex;
        private bool updatingStashData = false;
        /// <summary>
        /// True until the first UpdateStashListData finishes. While it is set, the saved filters
        /// and sort are restored and the Filter handler skips scheduling a recount, so the restore
        /// does not start extra totals runs.
        /// </summary>
        private bool startingUp = true;
        /// <summary>
        /// Set by the caller before the form is shown. It makes the Select commands visible, makes
        /// a double click pick the row instead of editing it, and on the first load reselects
        /// currentStashItem.
        /// </summary>
        public bool selectionMode = false;

        /// <summary>
        /// Both input and output in selection mode: its RecID chooses the row selected on the first
        /// load, and SelectStashItem overwrites it with the picked row before closing with OK.
        /// </summary>
        public StashItemDataClass currentStashItem;
        
        /// <summary>
        /// Filled in Load. SetUpStashColumns finds entries here by header text, and FormClosing
        /// sorts this list before saving the layout.
        /// </summary>
        public List<OLVColumn> stashColumns;

        /// <summary>
        /// Created lazily by UpdateTotals and discarded, not reused, whenever a running sum must be
        /// stopped; its handlers are detached first so that a stopped run cannot report back.
        /// </summary>
        private AbortableBackgroundWorker backgroundWorker;
        /// <summary>
        /// Set by the worker when a sum starts and cleared on completion. UpdateTotals treats it
        /// like IsBusy, and the filter timer will not start a sum while it is set.
        /// </summary>
        private bool updatingTotals = false;
        /// <summary>
        /// Cleared when a sum starts and set only when the loop ends without cancellation. The
        /// filter timer needs it true before starting a new sum, and the Filter handler forces it
        /// true after aborting a run so that the timer may still fire one.
        /// </summary>
        private bool finishedCalculatingTotals = false;
        /// <summary>
        /// Set when a sum throws; the completion handler then starts another sum.
        /// </summary>
        private bool totalCalculationErrored = false;
        /// <summary>
        /// True between BeforeSorting and AfterSorting, so filter events raised by a sort do not
        /// trigger a recount.
        /// </summary>
        private bool sorting = false;

        /// <summary>
        /// Holds only the most recently created recount timer, which is the one FormClosing stops;
        /// each new one disposes the one before.
        /// </summary>
        System.Timers.Timer listViewFilterTimer;

        /// <summary>
        /// Running totals written on the worker thread and copied into the footer labels by
        /// UpdateTotalsValues; each sum starts them from zero.
        /// </summary>
        private int countTotal;
        private double durationTotal;
        private int stockTotal;
        private int availableTotal;
        private double priceTotal;
        
        public StashItemListForm()
        {
            InitializeComponent();
        }

        private void StashItemListForm_Load(object sender, EventArgs e)
        {
            Size = Properties.Settings.Default.SettingStashListSize;
            
            // All eleven columns in designer order. SetUpStashColumns looks columns up here, and
            // FormClosing sorts and saves this list.
            stashColumns = new List<OLVColumn> { 
                stashNameColumn,
                stashDurationColumn,
                stashDelayColumn,
                stashShotsColumn,
                stashPriceColumn,
                stashStockColumn,
                stashAvailableColumn,
                stashDescriptionColumn,
                stashUPCColumn,
                stashManufacturerColumn,
                stashCaliberColumn
            };

            var settings = Properties.Settings.Default;
            Size = settings.SettingStashListSize;

            // The column layout has to be in place before UpdateStashListData binds the data and
            // restores the saved filters and sort.
            SetUpStashColumns();
            UpdateStashListData();
        }

        /// <summary>
        /// Returns true only when a non-empty saved list was applied. A null or empty list leaves
        /// the column unfiltered. Values are saved as text; a number column gets them back as the
        /// numbers its rows hold, which the filter and IncludeItem compare them with.
        /// </summary>
        private bool SetupColumnFilters(StringCollection settings, OLVColumn column)
        {
            if ((settings != null) && (settings.Count > 0))
            {
                // Shots, Stock, Available and Caliber are treated as number columns. For these,
                // each saved text is parsed back with int.Parse, which throws on text that is not
                // an integer.
                bool numbers = column == stashShotsColumn || column == stashStockColumn || column == stashAvailableColumn || column == stashCaliberColumn;
                // A saved Stock filter of "5" and "12" comes back as the boxed ints 5 and 12, so
                // Contains(item.Stock) in IncludeItem can match them; a boxed int never equals a
                // string. Text columns take the StringCollection itself as the chosen list.
                column.ValuesChosenForFiltering = numbers ? settings.Cast<string>().Select(x => (object)int.Parse(x)).ToList() : (System.Collections.IList)settings;
                return true;
            }
            return false;
        }

        private StringCollection FillFilterSettings(OLVColumn column)
        {
            StringCollection s = new StringCollection();

            // Each chosen value is saved through ToString, so numbers become text that
            // SetupColumnFilters parses back. An unfiltered column saves an empty collection,
            // which loads as no filter.
            foreach (var value in column.ValuesChosenForFiltering)
            {
                s.Add(value.ToString());
            }

            return s;
        }

        private void StashItemListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the pending recount timer before the window goes away, so the timer cannot
            // fire against a closing form.
            if (listViewFilterTimer != null)
            {
                listViewFilterTimer.Stop();
                listViewFilterTimer.Dispose();
            }

            var settings = Properties.Settings.Default;

            StringCollection cols = new StringCollection();
            // SortOLVColumnHelper sets the saved order, and SetUpStashColumns assigns display
            // indexes in exactly the order saved here.
            stashColumns.Sort(new SortOLVColumnHelper());

            foreach (OLVColumn col in stashColumns)
            {
                // Each entry is the header text, a visibility flag and the width joined by '|',
                // for example "Price|1|60". SetUpStashColumns splits it the same way and matches
                // the column by header text, so a renamed header loses its saved entry.
                string str = col.Text + "|" + (col.IsVisible ? "1" : "0") + "|" + col.Width;

                cols.Add(str);
            }

            settings.SettingStashListColumns = cols;

            // One collection per column; the next first load reads them back through
            // SetupColumnFilters.
            settings.StashListNameFilters = FillFilterSettings(stashNameColumn);
            settings.StashListDurationFilters = FillFilterSettings(stashDurationColumn);
            settings.StashListDelayFilters = FillFilterSettings(stashDelayColumn);
            settings.StashListShotsFilters = FillFilterSettings(stashShotsColumn);
            settings.StashListPriceFilters = FillFilterSettings(stashPriceColumn);
            settings.StashListStockFilters = FillFilterSettings(stashStockColumn);
            settings.StashListAvailableFilters = FillFilterSettings(stashAvailableColumn);
            settings.StashListDescFilters = FillFilterSettings(stashDescriptionColumn);
            settings.StashListUPCFilters = FillFilterSettings(stashUPCColumn);
            settings.StashListMfgFilters = FillFilterSettings(stashManufacturerColumn);
            settings.StashListCaliberFilters = FillFilterSettings(stashCaliberColumn);

            // With no sort column, the previously saved sort settings are left as they were. The
            // index is stored as a byte and later passed to GetColumn.
            if (stashListView.PrimarySortColumn != null)
            {
                settings.StashListSortColumn = (byte)stashListView.PrimarySortColumn.Index;
                settings.StashListSortAscending = (stashListView.PrimarySortOrder == SortOrder.Ascending);
            }

            settings.Save();
        }

        private void StashItemListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var settings = Properties.Settings.Default;

            // When the window is maximised or minimised, the normal-state size from RestoreBounds
            // is saved, so the next Load does not open at the maximised size.
            if (WindowState == FormWindowState.Normal)
            {
                settings.SettingStashListSize = Size;
            }
            else
            {
                settings.SettingStashListSize = RestoreBounds.Size;
            }

            settings.Save();
        }

        private void SetUpStashColumns()
        {
            // Advances only for saved entries whose header text matches a column, so unknown
            // entries leave no gap in the display order.
            int displayIndex = 0;

            // Called from Load on the window's own thread, where Invoke runs the delegate at once.
            stashListView.Invoke((MethodInvoker)delegate
            {
                OLVColumn colFillFreeSpace = null;

                foreach (var setting in Properties.Settings.Default.SettingStashListColumns)
                {
                    string[] parts = setting.Split('|');

                    // The name is the first part, the width the last, and the visibility flag the
                    // middle; "Shots|0|60" hides Shots and sets its width to 60.
                    string name = parts.First();
                    bool visible = (parts[1] == "1");
                    int width = int.Parse(parts.Last());

                    var col = stashColumns.Find(x => x.Text == name);
                    if (col != null)
                    {
                        col.LastDisplayIndex = displayIndex;
                        col.IsVisible = visible;
                        if (col.IsVisible)
                        {
                            // Overwritten at every visible match, so the last visible column in
                            // saved order ends up filling the spare width.
                            colFillFreeSpace = col;
                        }
                        col.Width = width;

                        displayIndex++;
                    }
                }
                
                if (colFillFreeSpace != null)
                {
                    colFillFreeSpace.FillsFreeSpace = true;
                }

                // Applies the new visibility and display order to the list view.
                stashListView.RebuildColumns();
            });
        }

        private void SetStashCommandsLook()
        {
            // selected means a single selected object, while selections covers any selection.
            // Select, duplicate and edit act on one item, and delete acts on one or more, so the
            // delete commands stay enabled for a multiple selection.
            bool selected = stashListView.SelectedObject != null;
            bool selections = stashListView.SelectedItems.Count > 0;

            // The Select commands exist only in selection mode and need one selected item.
            selectStashStripButton.Visible = this.selectionMode;
            selectStashStripButton.Enabled = selected;
            duplicateStashStripButton.Enabled = selected;
            editStashStripButton.Enabled = selected;
       
            deleteStashStripButton.Enabled = selected || selections;

            selectStashMenuItem.Visible = this.selectionMode;
            selectStashMenuItem.Enabled = selected;
            
            duplicateStashMenuItem.Enabled = selected;
            editStashMenuItem.Enabled = selected;
            deleteStashMenuItem.Enabled = selected || selections;
        }

        /// <summary>
        /// Reloads the whole list from the database, keeps the selection by position, restores the
        /// saved filters and sort on the first call, and finishes by starting a totals sum.
        /// </summary>
        private void UpdateStashListData()
        {
            stashListView.Invoke((MethodInvoker)delegate
            {
                stashListView.BeginUpdate();

                updatingStashData = true;

                // Remember which index we had selected
                List<StashItemDataClass> items = DatabaseManager.Instance.AllStashItems(false);
                if (items.Count > 0)
                {
                    // On the first load in selection mode, the row of currentStashItem is found by
                    // RecID. Otherwise the list's current selected index is kept, and -1 (no
                    // selection) becomes 0 below.
                    if (startingUp && selectionMode)
                    {
                        if (currentStashItem != null)
                        {
                            StashItemDataClass currentItem = items.FirstOrDefault(x => x.RecID == currentStashItem.RecID);

                            if (currentItem != null)
                            {
                                selectedStashItemIndex = items.IndexOf(currentItem);
                            }
                        }
                    }
                    else
                    {
                        selectedStashItemIndex = stashListView.SelectedIndex;
                    }
                }

                if (selectedStashItemIndex == -1)
                    selectedStashItemIndex = 0;

                foreach (StashItemDataClass stashItem in items)
                {
                    // Available is refreshed before binding, so both the column and the totals
                    // read the current value.
                    stashItem.UpdateAvailable();
                }

                stashListView.Objects = items;
                stashListView.Update();

                // Setting the data resets the selected index
                if (selectedStashItemIndex < items.Count)
                {
                    // An index past the end selects nothing; for example, 5 after the list shrank
                    // to three items.
                    stashListView.SelectedIndex = selectedStashItemIndex;
                }

                if (stashListView.SelectedObjects.Count > 0)
                {
                    // Focus follows the first selected object, so keyboard navigation starts from
                    // the restored row.
                    stashListView.FocusedObject = stashListView.SelectedObjects[0];
                }

                // The saved filters and sort are applied only once, on the first load.
                if (startingUp)
                {
                    var settings = Properties.Settings.Default;
                    bool updateFilter = false;

                    // Every column must be set up, so the results are combined with separate ifs
                    // rather than a short-circuiting ||. UpdateColumnFiltering runs once at the
                    // end, and only if at least one column received values.
                    updateFilter = SetupColumnFilters(settings.StashListNameFilters, stashNameColumn);
                    if (SetupColumnFilters(settings.StashListDurationFilters, stashDurationColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListDelayFilters, stashDelayColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListShotsFilters, stashShotsColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListPriceFilters, stashPriceColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListStockFilters, stashStockColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListAvailableFilters, stashAvailableColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListDescFilters, stashDescriptionColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListUPCFilters, stashUPCColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListMfgFilters, stashManufacturerColumn))
                        updateFilter = true;
                    if (SetupColumnFilters(settings.StashListCaliberFilters, stashCaliberColumn))
                        updateFilter = true;

                    if (updateFilter)
                    {
                        stashListView.UpdateColumnFiltering();
                    }

                    // Restores the sort column index and direction that FormClosing saved.
                    OLVColumn sortColumn = stashListView.GetColumn(settings.StashListSortColumn);
                    SortOrder sortOrder = settings.StashListSortAscending ? SortOrder.Ascending : SortOrder.Descending;
                    stashListView.Sort(sortColumn, sortOrder);
                }

                stashListView.EndUpdate();
                stashListView.Invalidate();
                stashListView.Update();
                stashListView.Refresh();

                // Lets the repaint through before the totals start.
                Application.DoEvents();

                // Cleared before UpdateTotals, so later filter changes schedule recounts; the
                // filter events raised by the restore above were skipped.
                startingUp = false;

                UpdateTotals();
            });
        }

        #region Totals Updating

        /// <summary>
        /// Starts a fresh sum over a snapshot of the filtered rows. If a sum is running, the worker
        /// is detached, aborted, disposed and dropped, and the method calls itself once; that call
        /// builds a new worker and starts it. Exceptions are swallowed, so a failure leaves the
        /// labels at their last values.
        /// </summary>
        private void UpdateTotals()
        {
            try
            {
                if (backgroundWorker == null)
                {
                    backgroundWorker = new AbortableBackgroundWorker();
                    backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                }
               
                if (backgroundWorker.IsBusy || updatingTotals)
                {
                    // For example, a reload during a running sum: the old run is detached here,
                    // and the recursive call finds backgroundWorker null and updatingTotals false,
                    // so it goes straight on to RunWorkerAsync.
                    backgroundWorker.DoWork -= backgroundWorker_DoWork;
                    backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;

                    backgroundWorker.Abort();
                    backgroundWorker.Dispose();
                    backgroundWorker = null;
                    updatingTotals = false;
                    UpdateTotals();
                    return;
                }

                while (backgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                if (!backgroundWorker.IsBusy)
                {
                    // ToList copies FilteredObjects on the window's thread, so the worker iterates
                    // its own list. The filtered rows reflect both the search text and the column
                    // filters.
                    backgroundWorker.RunWorkerAsync(stashListView.FilteredObjects.Cast<StashItemDataClass>().ToList());
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An empty ValuesChosenForFiltering leaves include untouched, so with no column filters
        /// every item counts. Each column with chosen values must match as well.
        /// </summary>
        private bool IncludeItem(StashItemDataClass item)
        {
            // Runs on the worker thread. The text columns compare against the same strings the
            // columns display (DurationStr, DelayStr, PriceStr). For example, with a Stock filter
            // of {5}, an item with Stock 7 fails that test and stays excluded whatever the later
            // columns say.
            bool include = true;

            if (stashNameColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashNameColumn.ValuesChosenForFiltering.Contains(item.Name);

            if (stashDurationColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashDurationColumn.ValuesChosenForFiltering.Contains(item.DurationStr());

            if (stashDelayColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashDelayColumn.ValuesChosenForFiltering.Contains(item.DelayStr());

            if (stashStockColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashStockColumn.ValuesChosenForFiltering.Contains(item.Stock);

            if (stashAvailableColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashAvailableColumn.ValuesChosenForFiltering.Contains(item.Available);

            if (stashManufacturerColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashManufacturerColumn.ValuesChosenForFiltering.Contains(item.Manufacturer);

            if (stashPriceColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashPriceColumn.ValuesChosenForFiltering.Contains(item.PriceStr());

            if (stashCaliberColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashCaliberColumn.ValuesChosenForFiltering.Contains(item.Caliber);

            if (stashDescriptionColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashDescriptionColumn.ValuesChosenForFiltering.Contains(item.Description);

            if (stashUPCColumn.ValuesChosenForFiltering.Count > 0)
                include &= stashUPCColumn.ValuesChosenForFiltering.Contains(item.UPC);

            return include;
        }

        private void AddStashItemToTotals(StashItemDataClass stashItem)
        {
            // Called only for accepted items. Each row adds 1 to the count and its own values to
            // the other totals; a row with Stock 10 adds 10 to stockTotal.
            countTotal++;
            durationTotal += stashItem.Duration;
            stockTotal += stashItem.Stock;
            availableTotal += stashItem.Available;
            priceTotal += stashItem.Price;
        }

        private void UpdateTotalsValues()
        {
            // If any label is null, the method returns without touching any of them.
            if (countTotalLabel == null || durationTotalLabel == null || priceTotalLabel == null ||
                stockTotalLabel == null || availableTotalLabel == null)
            {
                return;
            }

            try
            {
                // Update the text boxes, but check if thet are still usable first
                countTotalLabel.Invoke((MethodInvoker)delegate
                {
                    // Each label is set through its own Invoke, so the update lands on the
                    // window's thread. The empty catch drops failures, such as a label whose
                    // window has already closed.
                    countTotalLabel.Text = countTotal.ToString();
                });

                durationTotalLabel.Invoke((MethodInvoker)delegate
                {
                    durationTotalLabel.Text = TimeDateClass.TimeAsString(durationTotal, false);
                });

                priceTotalLabel.Invoke((MethodInvoker)delegate
                {
                    // The format rounds to two places with group separators; 1234.5 shows as
                    // 1,234.50 in a culture that uses a comma and a point.
                    priceTotalLabel.Text = string.Format("{0:#,##0.00}", priceTotal);
                });

                stockTotalLabel.Invoke((MethodInvoker)delegate
                {
                    stockTotalLabel.Text = stockTotal.ToString();
                });

                availableTotalLabel.Invoke((MethodInvoker)delegate
                {
                    availableTotalLabel.Text = availableTotal.ToString();
                });
            }
            catch
            {
            }
        }

        #region backgroundWorker

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            updatingTotals = true;
            // Zeroed first, so a sum never adds onto the partial values of an aborted run.
            countTotal = 0;
            durationTotal = 0;
            stockTotal = 0;
            availableTotal = 0;
            priceTotal = 0;

            try
            {
                // Pause Online Changes so we don't have to worry about them changing in the middle of a total calculation
                DataSyncManager.Instance.pauseOnlineChanges = true;

                finishedCalculatingTotals = false;
                totalCalculationErrored = false;

                // No DoEvents on this worker thread: under Mono it would pump the window's X events from a second thread, which crashes.

                stashListView.Invoke((MethodInvoker)delegate
                {
                    // This repaint runs through Invoke on the window's thread, where DoEvents is
                    // allowed.
                    stashListView.Invalidate();
                    stashListView.Update();
                    stashListView.Refresh();

                    Application.DoEvents();
                });
                
                List<StashItemDataClass> items = e.Argument as List<StashItemDataClass>;
                foreach (StashItemDataClass stashItem in items)
                {
                    // If is user cancel do not complete
                    if (backgroundWorker == null || backgroundWorker.CancellationPending)
                    {
                        // The early return inside try skips the line that sets
                        // finishedCalculatingTotals, so the completion handler does not show
                        // partial totals.
                        e.Cancel = true;
                        // Do not finish loop
                        return;
                    }

                    if (IncludeItem(stashItem))
                    {
                        AddStashItemToTotals(stashItem);
                    }

                }
               
            }
            catch (Exception)
            {
                // The flag makes RunWorkerCompleted start another sum. finishedCalculatingTotals
                // is still set afterwards, so the partial totals reach the labels before the
                // retry.
                totalCalculationErrored = true;
            }

            finishedCalculatingTotals = true;
        }

        /// <summary>
        /// The labels are written only after a run that was not cancelled. The finally resumes
        /// online changes and clears updatingTotals before any retry; otherwise UpdateTotals would
        /// treat the sum as still running and abort it.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (finishedCalculatingTotals == true)
                {
                    UpdateTotalsValues();
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                DataSyncManager.Instance.pauseOnlineChanges = false;

                updatingTotals = false;
            }

            if (totalCalculationErrored == true)
            {
                UpdateTotals();
            }


        }

        #endregion

        #endregion

        private void SelectStashItem()
        {
            // Acts only when a single row is selected. The caller reads currentStashItem after the
            // dialog returns OK.
            if (stashListView.SelectedItem != null)
            {
                this.currentStashItem = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void OpenStashEntry(string stashItemRecID, bool duplicate = false)
        {
            // A null RecID, as the add and new commands pass, opens the entry form for a new item;
            // duplicate asks it to copy the given record. The list reloads only when the entry
            // form returns OK, so a cancel keeps the current rows and totals.
            StashItemEntryForm f = new StashItemEntryForm();
            f.stashItemRecID = stashItemRecID;
            f.duplicateRecord = duplicate;

            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UpdateStashListData();
            }
        }

        private void DuplicateStashItem()
        {
            if (stashListView.SelectedItem != null)
            {
                StashItemDataClass stashItem = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                OpenStashEntry(stashItem.RecID, true);
            }
            
        }

        private void EditStashItem()
        {
            if (stashListView.SelectedItem != null)
            {
                StashItemDataClass stashItem = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                OpenStashEntry(stashItem.RecID);
            }
        }

        private void DeleteStashItem()
        {
            // The first branch handles a single SelectedItem, and the else branch handles a
            // selection where SelectedItem is null but SelectedItems is not empty. Both mark the
            // items deleted in the database, remove them from the list without a reload, recount
            // the totals and raise dataChanged with the removed items.
            if (stashListView.SelectedItem != null)
            {
                StashItemDataClass stashItem = (StashItemDataClass)stashListView.SelectedItem.RowObject;

                string msg = "Are you sure you want to delete this Stash Item?";
                if (MessageBox.Show(msg, "Delete Stash Item", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    ZalbeRel.Database.DatabaseManager.Instance.MarkStashItemDeleted(stashItem);

                    // Here the sync check runs before the row is removed. In the multiple branch
                    // it runs after all rows are removed and dataChanged is raised.
                    if(DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                    }

                    stashListView.RemoveObject(stashItem);
                    UpdateTotals();
                    // The main window's stash panel learns of the delete as of an edit.
                    ZalbeRel.Database.DatabaseManager.Instance.dataChanged?.Invoke("STASH", new List<StashItemDataClass>() { stashItem });
                }
            }
            else if (stashListView.SelectedItems.Count > 0)
            {
                string msg = "Are you sure you want to delete the selected Stash Items?";
                if (MessageBox.Show(msg, "Delete Stash Items", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    List<StashItemDataClass> deleted = new List<StashItemDataClass>();
                    // Each item is marked and removed one at a time, and dataChanged is raised
                    // once with the whole list.
                    foreach (OLVListItem item in stashListView.SelectedItems)
                    {
                        StashItemDataClass stashItem = (StashItemDataClass)item.RowObject;
                        ZalbeRel.Database.DatabaseManager.Instance.MarkStashItemDeleted(stashItem);
                        stashListView.RemoveObject(stashItem);
                        deleted.Add(stashItem);
                    }
                    UpdateTotals();
                    ZalbeRel.Database.DatabaseManager.Instance.dataChanged?.Invoke("STASH", deleted);

                    if(DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                    }
                }
            }
        }

        private void ImportStashCSV()
        {
            string msg = "Here are some things to keep in mind when importing into your Stash:\n\n";
            msg += "     * Match the Stash Export columns by exporting your Stash first \n";
            msg += "     * Existing items will get updated if the Name or UPC match\n";
            msg += "     * Stock of existing items will get increased by Stock column\n";

            // The notes always appear before the file dialog, even if the user then cancels.
            MessageBox.Show(msg);

            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                ImportManager.ImportStash(openFileDialog.FileName);
                // Reloads from the database so that updated and added items appear with their new
                // stock.
                UpdateStashListData();
            }
        }

        private void ExportStashCSV()
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The list is not reloaded, since exporting changes nothing in it.
                ImportManager.ExportStash(this.saveFileDialog.FileName);
            }
        }

        private void ShowReport()
        {
            List<StashListingDataClass> reportData = GetReportData();
            // The report form takes its rows as plain objects, so each listing is added one by
            // one.
            List<Object> prints = new List<Object>();
            foreach (StashListingDataClass data in reportData)
            {
                prints.Add(data);
            }

            ReportViewerForm newForm = new ReportViewerForm();
            
            newForm.reportTitle = "Stash Listing Report";
            newForm.reportDataSource = "StashDataSet";
            newForm.reportResource = "ZalbeRel.Reporting.StashList.rdlc";
            // Each Show parameter carries !IsVisible as the text "True" or "False", so a hidden
            // column sends "True".
            newForm.parameters = new Microsoft.Reporting.WinForms.ReportParameter[]
            {
                new Microsoft.Reporting.WinForms.ReportParameter("ReportName", "Stash Listing Report"),
                new Microsoft.Reporting.WinForms.ReportParameter("ShowDelay", (!stashDelayColumn.IsVisible).ToString()),
                new Microsoft.Reporting.WinForms.ReportParameter("ShowDuration", (!stashDurationColumn.IsVisible).ToString()),
				new Microsoft.Reporting.WinForms.ReportParameter("ShowShots", (!stashShotsColumn.IsVisible).ToString()),
				new Microsoft.Reporting.WinForms.ReportParameter("ShowCaliber", (!stashCaliberColumn.IsVisible).ToString()),
				new Microsoft.Reporting.WinForms.ReportParameter("ShowPrice", (!stashPriceColumn.IsVisible).ToString()),
				new Microsoft.Reporting.WinForms.ReportParameter("ShowStock", (!stashStockColumn.IsVisible).ToString()),
				new Microsoft.Reporting.WinForms.ReportParameter("ShowAvailable", (!stashAvailableColumn.IsVisible).ToString()),
            };
            newForm.reportRows = prints;
            // Opened with Show rather than ShowDialog, so this form stays usable while the report
            // is open.
            newForm.Show();

        }

        private List<StashListingDataClass> GetReportData()
        {
            List<StashListingDataClass> listings = new List<StashListingDataClass>();
            // Reads Objects, the full bound list rather than FilteredObjects, so the search and
            // column filters do not narrow the report; each row that IncludeStashItem accepts
            // becomes a StashListingDataClass.
            foreach (StashItemDataClass stashListItem in stashListView.Objects)
            {
                if (IncludeStashItem(stashListItem))
                {
                    listings.Add(new StashListingDataClass(stashListItem));
                }
            }

            return listings;
        }

        #region Click Events

        private void selectStashStripButton_Click(object sender, EventArgs e)
        {
            SelectStashItem();
        }

        private void addStashStripButton_Click(object sender, EventArgs e)
        {
            OpenStashEntry(null);
        }

        private void duplicateStashStripButton_Click(object sender, EventArgs e)
        {
            DuplicateStashItem();
        }

        private void editStashStripButton_Click(object sender, EventArgs e)
        {
            EditStashItem();
        }

        private void deleteStashStripButton_Click(object sender, EventArgs e)
        {
            DeleteStashItem();
        }

        private void importStashStripButton_Click(object sender, EventArgs e)
        {
            ImportStashCSV();
        }

        private void exportStashStripButton_Click(object sender, EventArgs e)
        {
            ExportStashCSV();
        }

        private void createCueStashStripButton_Click(object sender, EventArgs e)
        {
            // Adds one cue per selected item, then checks for updated cues once after the loop.
            foreach (StashItemDataClass stashItem in stashListView.SelectedObjects)
            {
                DatabaseManager.Instance.AddNewCue(stashItem, -1);
            }

            DataSyncManager.Instance.CheckForUpdatedCues();
        }

        /// <summary>
        /// Delete on the list deletes the selected items, as the menu item shows. It is no
        /// shortcut of the whole form, so Delete typed in the search box edits the text.
        /// </summary>
        private void stashListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete && deleteStashMenuItem.Enabled)
            {
                DeleteStashItem();
            }
        }

        private void stashListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // In selection mode a double click picks the row and closes the form; otherwise it
            // opens the row for editing.
            if (selectionMode)
            {
                SelectStashItem();
            }
            else
            {
                EditStashItem();
            }
        }

        private void selectStashMenuItem_Click(object sender, EventArgs e)
        {
            SelectStashItem();
        }

        private void newStashMenuItem_Click(object sender, EventArgs e)
        {
            OpenStashEntry(null);
        }

        private void duplicateStashMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateStashItem();
        }

        private void editStashMenuItem_Click(object sender, EventArgs e)
        {
            EditStashItem();
        }

        private void deleteStashMenuItem_Click(object sender, EventArgs e)
        {
            DeleteStashItem();
        }

        private void printStashMenuItem_Click(object sender, EventArgs e)
        {
            ShowReport();
        }

        private void importStashMenuItem_Click(object sender, EventArgs e)
        {
            ImportStashCSV();
        }

        private void exportStashMenuItem_Click(object sender, EventArgs e)
        {
            ExportStashCSV();
        }
        #endregion

        #region Updated Events

        private void stashListView_SelectionChanged(object sender, EventArgs e)
        {
            SetStashCommandsLook();
        }

        public void listViewFilterUpdatedTimerFired(object source, ElapsedEventArgs e)
        {
            // Elapsed is raised on the window's thread (SynchronizingObject), as the list and the
            // worker fields are the window's. A recount starts only if the previous one finished
            // and none is running.
            if (finishedCalculatingTotals && !updatingTotals)
            {
                UpdateTotals();
            }
        }

        private void stashListView_Filter(object sender, FilterEventArgs e)
        {
            // Don't bother calculating the Totals if we are starting up 
            // or it's only filtered because it's sorting. A recount still running is aborted and
            // a new one scheduled.
            if (!startingUp && !sorting)
            {
                if (!finishedCalculatingTotals)
                {
                    // Forced true so that listViewFilterUpdatedTimerFired can start a sum once the
                    // aborted worker is gone.
                    finishedCalculatingTotals = true;
                    if (backgroundWorker != null)
                    {
                        backgroundWorker.DoWork -= backgroundWorker_DoWork;
                        backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;

                        backgroundWorker.Abort();
                        backgroundWorker.Dispose();
                        backgroundWorker = null;
                    }

                    updatingTotals = false;
                }

                // Each filter change replaces the timer, and disposing the old one stops it. A
                // burst of changes, such as typing three letters quickly, therefore produces one
                // recount a second after the last change.
                listViewFilterTimer?.Dispose();
                listViewFilterTimer = new System.Timers.Timer(1000);
                listViewFilterTimer.SynchronizingObject = this;
                // Hook up the Elapsed event for the timer. 
                listViewFilterTimer.Elapsed += listViewFilterUpdatedTimerFired;
                // One-shot: the timer fires once and is not restarted.
                listViewFilterTimer.AutoReset = false;
                listViewFilterTimer.Start();
            }
        }

        private void stashListView_BeforeSorting(object sender, BeforeSortingEventArgs e)
        {
            // The flag stays set until AfterSorting, so the Filter handler ignores the filter
            // events a sort raises.
            sorting = true;
        }

        private void stashListView_AfterSorting(object sender, AfterSortingEventArgs e)
        {
            sorting = false;
        }

        // Make Panel Border
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            // Shared Paint handler that draws a border around each of the total boxes.
            Panel panel = sender as Panel;
            ControlPaint.DrawBorder(e.Graphics, panel.ClientRectangle,
                                    Color.DarkGray, ButtonBorderStyle.Solid);
        }
        #endregion

        #region Database Update

        private bool IncludeStashItem(StashItemDataClass stashItem)
        {
            bool include = true;


            return include;
        }

        // The Database has updated, so bring in the new data
        private void UpdateStashListDataChanged(List<StashItemDataClass> changedList)
        {
            // Merges changed records into the bound list without a full reload, matching them to
            // listed objects by RecID. A listed object with a null RecID never matches.
            stashListView.Invoke((MethodInvoker)delegate
            {
                stashListView.BeginUpdate();

                List<StashItemDataClass> addList = new List<StashItemDataClass>();
                List<StashItemDataClass> deleteList = new List<StashItemDataClass>();
                List<StashItemDataClass> updateList = new List<StashItemDataClass>();
                List<StashItemDataClass> existingList = new List<StashItemDataClass>();

                foreach (StashItemDataClass saveItem in stashListView.Objects)
                {
                    existingList.Add(saveItem);
                }

                foreach (StashItemDataClass record in changedList)
                {
                    StashItemDataClass foundItem = existingList.FirstOrDefault(x => (x.RecID != null) && (x.RecID == record.RecID));
                    bool existingItem = (foundItem != null);

                    // A record counts as current only if IncludeStashItem accepts it,
                    // RefreshStashItem returns non-null for it, and it is not marked deleted.
                    bool currentItem = IncludeStashItem(record) && (DatabaseManager.Instance.RefreshStashItem(record) != null);
                    currentItem = currentItem && (record.WasDeleted == false);

                    // Listed and current: the listed object takes the record's values through
                    // CopyFrom, so the list keeps its own instance. Listed but no longer current:
                    // removed. Not listed but current: added. Not listed and not current: ignored.
                    if (existingItem)
                    {
                        if (currentItem)
                        {
                            if (record.WasDeleted == true)
                            {
                                deleteList.Add(foundItem);
                            }
                            else
                            {
                                foundItem.CopyFrom(record);
                                updateList.Add(foundItem);
                            }
                        }
                        else  // not current
                        {
                            deleteList.Add(foundItem);
                        }
                    }
                    else if (currentItem)
                    {
                        addList.Add(record);
                    }
                }

                // Removals, then updates, then additions, all between BeginUpdate and EndUpdate,
                // so the list is not redrawn between the steps.
                if (deleteList.Count > 0)
                {
                    stashListView.RemoveObjects(deleteList);
                }

                if (updateList.Count > 0)
                {
                    stashListView.UpdateObjects(updateList);
                }

                if(addList.Count > 0)
                {
                    stashListView.AddObjects(addList);
                }


                stashListView.EndUpdate();

            });
        }
        #endregion

        #region Search Box

        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Each keystroke replaces the model filter with a text match over the list's columns,
            // built from the whole current text.
            stashListView.ModelFilter = TextMatchFilter.Contains(stashListView, textBox.Text);
        }

        private void clearSearchPressed(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which rebuilds the filter from the empty text.
            searchTextBox.Clear();
        }

        #endregion
    }
}
