/*
 * Shows the stored sequences in a filterable, sortable list and offers toolbar, context-menu,
 * Delete-key and double-click commands to select, add, duplicate, edit or delete them. On load the
 * window size and the saved column order, visibility and widths are restored first, then
 * UpdateSequenceListData fills the list and, on that first run, also restores the saved filters
 * and sort. FormClosing writes the column layout, filters and sort back to the settings and
 * FormClosed writes the window size. A caller wanting a choice sets selectionMode and
 * currentSequenceItem before showing the form and reads currentSequenceItem after an OK result.
 * The startingUp and sortingSequences flags keep filter events raised by setup or sorting from
 * stopping the totals worker and restarting the filter timer.
 */
using BrightIdeasSoftware;
using ZalbeRel.Database;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ZalbeRel
{
    public partial class SequenceListForm : Form
    {
        /// <summary>
        /// Stays true until the first UpdateSequenceListData run ends; while true that method
        /// restores the preselection, filters and sort, and the Filter handler ignores events.
        /// </summary>
        private bool startingUp = true;

        /// <summary>
        /// Row to reselect after the list is reloaded; -1 means none and is turned into 0 before
        /// use.
        /// </summary>
        private int selectedSequenceIndex = -1;

        /// <summary>
        /// Set by the caller before showing; shows the Select commands and makes a double-click
        /// choose the row instead of opening it for editing.
        /// </summary>
        public bool selectionMode = false;
        /// <summary>
        /// Read at start-up in selection mode to preselect the row with the same RecID, and
        /// overwritten with the row the user selects.
        /// </summary>
        public DataModel.SequenceDataClass currentSequenceItem;
        private bool updatingSequenceData = false;

        /// <summary>
        /// The three totals flags are written by the Filter handler and read by the filter timer's
        /// callback.
        /// </summary>
        private bool updatingSequenceTotals = false;
        private bool finishedCalculatingSequenceTotals = false;
        private bool sequenceTotalCalculationErrored = false;
        private bool sortingSequences = false;

        /// <summary>
        /// Columns whose layout is saved and restored, matched by header Text; built in Load before
        /// SetUpColumns and needed again in FormClosing.
        /// </summary>
        public List<OLVColumn> sequenceColumns;
        private AbortableBackgroundWorker sequenceBackgroundWorker;
        /// <summary>
        /// Replaced with a new one-shot timer on each filter event once start-up is over.
        /// </summary>
        private System.Timers.Timer sequenceListViewFilterTimer;
        private int sequenceTotal;

        public SequenceListForm()
        {
            InitializeComponent();
        }

        private void SequenceListForm_Load(object sender, EventArgs e)
        {
            // Grid Size
            Size = Properties.Settings.Default.SettingSequenceListSize;

            sequenceColumns = new List<OLVColumn> { nameColumn, durationColumn, descriptionColumn };

            // Setup columns
            var gridSettings = Properties.Settings.Default;
            Size = gridSettings.SettingSequenceListSize;
            // SetUpColumns reads sequenceColumns, so that list is built above; the data load
            // follows so it runs against the restored columns.
            SetUpColumns();

            UpdateSequenceListData();
        }

        /// <summary>
        /// Applies saved filter values to a column only when there is at least one, and returns
        /// whether it did, so the caller can call UpdateColumnFiltering once for all columns; null
        /// or empty settings leave the column unfiltered and return false.
        /// </summary>
        private bool SetupColumnFilters(StringCollection settings, OLVColumn column)
        {
            if (settings != null && settings.Count > 0)
            {
                column.ValuesChosenForFiltering = settings;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the column's chosen filter values as strings into a new collection for saving;
        /// SetupColumnFilters puts them back on the next start-up.
        /// </summary>
        private StringCollection FillFilterSettings(OLVColumn column)
        {
            var filterSettings = new StringCollection();
            
            foreach (var option in column.ValuesChosenForFiltering)
            {
                filterSettings.Add(option.ToString());
            }

            return filterSettings;
        }

        private void SequenceListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Grid Size
            var gridSettings = Properties.Settings.Default;
            
            var columnSettings = new StringCollection();

            // The order of the saved entries is what SetUpColumns reads back as display order, so
            // the columns are sorted with SortOLVColumnHelper before they are written.
            sequenceColumns.Sort(new SortOLVColumnHelper());
            foreach (var column in sequenceColumns)
            {
                // Each entry is header text, visibility flag and width joined by '|', for example
                // "Duration|1|100", which SetUpColumns splits back into its three parts.
                var setting = column.Text + "|" + (column.IsVisible ? "1" : "0") + "|" + column.Width;
                columnSettings.Add(setting);
            }

            gridSettings.SettingSequenceListColumns = columnSettings;
            gridSettings.SequenceListNameFilters = FillFilterSettings(nameColumn);
            gridSettings.SequenceListDurationFilters = FillFilterSettings(durationColumn);
            gridSettings.SequenceListDescFilters = FillFilterSettings(descriptionColumn);

            // With no primary sort column the previously saved sort column and direction stay as
            // they were.
            if (sequenceListView.PrimarySortColumn != null)
            {
                gridSettings.SequenceListSortColumn = (byte)sequenceListView.PrimarySortColumn.Index;
                gridSettings.SequenceListSortAscending = sequenceListView.PrimarySortOrder == SortOrder.Ascending;
            }

            gridSettings.Save();
        }

        private void SequenceListForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var settings = Properties.Settings.Default;

            // RestoreBounds holds the normal-state size while the form is minimized or maximized,
            // so the next Load gets a normal size either way.
            if (WindowState == FormWindowState.Normal)
            {
                // save location and size if the state is normal
                settings.SettingSequenceListSize = Size;
            }
            else
            {
                // save the RestoreBounds if the form is minimized or maximized!
                settings.SettingSequenceListSize = RestoreBounds.Size;
            }

            settings.Save();
        }

        /// <summary>
        /// Applies the saved column entries in their stored order: each one naming a known column
        /// sets that column's display index, visibility and width, and entries naming no column are
        /// skipped without using up an index. The last visible column met becomes the one that
        /// fills free space; for example "Name|1|120", "Duration|0|80", "Description|1|200" gives
        /// display indexes 0, 1, 2 with Duration hidden and Description filling.
        /// </summary>
        private void SetUpColumns()
        {
            int displayIndex = 0;

            // Invoke runs the body on the list's window thread and waits for it.
            sequenceListView.Invoke(new MethodInvoker(() =>
            {
                OLVColumn fillingColumn = null;

                var columnSettings = Properties.Settings.Default.SettingSequenceListColumns;
                foreach (var setting in columnSettings)
                {
                    string[] strings = setting.Split('|');
                    string columnName = strings.First();
                    bool visible = strings[1] == "1";
                    // int.Parse throws on a width that is not a whole number.
                    int width = int.Parse(strings.Last());

                    OLVColumn column = sequenceColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = visible;
                        if (column.IsVisible)
                        {
                            fillingColumn = column;
                        }

                        column.Width = width;
                        displayIndex++;
                    }

                }
                if (fillingColumn != null)
                {
                    fillingColumn.FillsFreeSpace = true;
                }

                // Rebuilds the shown columns so the new visibility and display order take effect.
                sequenceListView.RebuildColumns();

            }));
        }

        /// <summary>
        /// Hides or shows the list with every command except Select, whose visibility
        /// SetSequenceCommandsLook sets from selectionMode.
        /// </summary>
        public void SequenceShowHide(bool show)
        {
            sequenceListView.Visible = show;
            addSequenceStripButton.Visible = show;
            duplicateSequenceStripButton.Visible = show;
            editSequenceStripButton.Visible = show;
            deleteSequenceStripButton.Visible = show;
        }

        /// <summary>
        /// Runs on each selection change. SelectedObject is null unless exactly one row is
        /// selected, so Select, Duplicate and Edit need a single row while Delete is also enabled
        /// for several.
        /// </summary>
        private void SetSequenceCommandsLook()
        {
            bool objectSelected = sequenceListView.SelectedObject != null;
            bool multipleObjectsSelected = sequenceListView.SelectedObjects.Count > 0;

            selectSequenceStripButton.Visible = selectionMode;
            selectSequenceStripButton.Enabled = objectSelected;
            duplicateSequenceStripButton.Enabled = objectSelected;
            editSequenceStripButton.Enabled = objectSelected;
            deleteSequenceStripButton.Enabled = objectSelected | multipleObjectsSelected;

            selectSequenceMenuItem.Visible = selectionMode;
            selectSequenceMenuItem.Enabled = objectSelected;
            duplicateSequenceMenuItem.Enabled = objectSelected;
            editSequenceMenuItem.Enabled = objectSelected;
            deleteSequenceMenuItem.Enabled = objectSelected | multipleObjectsSelected;
        }

        /// <summary>
        /// Reloads all sequences from DatabaseManager into the list on the window thread and
        /// reselects a row. On the first run in selection mode the row is found by the RecID of
        /// currentSequenceItem, so a match at the third item gives index 2; otherwise the list's
        /// current selected index is kept.
        /// </summary>
        private void UpdateSequenceListData()
        {
            sequenceListView.Invoke(new MethodInvoker(() =>
            {
                sequenceListView.BeginUpdate();

                updatingSequenceData = true;

                List<DataModel.SequenceDataClass> items = DatabaseManager.Instance.AllSequenceItems(false);
                if (items.Count > 0)
                {
                    if (startingUp && selectionMode)
                    {
                        if (currentSequenceItem != null)
                        {
                            var selectedItem = items.FirstOrDefault(x => x.RecID == currentSequenceItem.RecID);
                            if (selectedItem != null)
                            {
                                selectedSequenceIndex = items.IndexOf(selectedItem);
                            }
                        }
                    }
                    else
                    {
                        selectedSequenceIndex = sequenceListView.SelectedIndex;
                    }
                }
                // An index of -1 (nothing found or selected) becomes 0, so the first row is
                // selected.
                if (selectedSequenceIndex == -1)
                {
                    selectedSequenceIndex = 0;
                }

                sequenceListView.Objects = items;

                sequenceListView.Update();

                // Skips selection when the index is past the end, as with an empty list where 0 is
                // not below a count of 0.
                if (selectedSequenceIndex < items.Count)
                {
                    sequenceListView.SelectedIndex = selectedSequenceIndex;
                }

                // Focus goes to the selected row so keyboard navigation starts from it.
                if (sequenceListView.SelectedObjects.Count > 0)
                {
                    sequenceListView.FocusedObject = sequenceListView.SelectedObjects[0];
                }

                // Saved filters and sort are applied only on the first load; UpdateColumnFiltering
                // runs once if any column received filter values.
                if (startingUp)
                {
                    var gridSettings = Properties.Settings.Default;

                    bool shouldUpdateColumnFiltering = SetupColumnFilters(gridSettings.SequenceListNameFilters, nameColumn);
                    if (SetupColumnFilters(gridSettings.SequenceListDurationFilters, durationColumn))
                    {
                        shouldUpdateColumnFiltering = true;
                    }
                    if (SetupColumnFilters(gridSettings.SequenceListDescFilters, descriptionColumn))
                    {
                        shouldUpdateColumnFiltering = true;
                    }

                    if (shouldUpdateColumnFiltering)
                    {
                        sequenceListView.UpdateColumnFiltering();
                    }

                    // The sort column is looked up by the index saved in FormClosing.
                    var sortColumn = sequenceListView.GetColumn(gridSettings.SequenceListSortColumn);
                    sequenceListView.Sort(sortColumn, gridSettings.SequenceListSortAscending ? SortOrder.Ascending : SortOrder.Descending);
                }

                sequenceListView.EndUpdate();
                sequenceListView.Invalidate();
                sequenceListView.Update();
                sequenceListView.Refresh();

                // Pending window messages are processed here while startingUp is still true, so
                // any events they raise are still treated as setup.
                Application.DoEvents();

                // Filter events raised from now on are the user's.
                startingUp = false;

            }));
        }


        /// <summary>
        /// Does nothing unless exactly one row is selected; otherwise stores that row in
        /// currentSequenceItem and closes with OK so the caller of ShowDialog can read it.
        /// </summary>
        private void SelectSequenceItem()
        {
            if (sequenceListView.SelectedItem != null)
            {
                var selectedItem = (DataModel.SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                // Return parameter from DialogResult
                currentSequenceItem = selectedItem;

                DialogResult = DialogResult.OK;
                this.Close();
            }
        }


        /// <summary>
        /// Opens the entry form modally; a null recID opens a new record and duplicate asks the
        /// form to copy the given record.
        /// </summary>
        private void OpenSequenceEntry(string recID, bool duplicate = false)
        {
            var sequenceEntryForm = new SequenceEntryForm();
            sequenceEntryForm.sequenceRecID = recID;
            sequenceEntryForm.duplicateRecord = duplicate;
            sequenceEntryForm.ShowDialog();
        }

        private void DuplicateSequence()
        {
            if (sequenceListView.SelectedItem != null)
            {
                var selectedItem = (DataModel.SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                OpenSequenceEntry(selectedItem.RecID, true);
            }
        }

        private void EditSequenceItem()
        {
            if (sequenceListView.SelectedItem != null)
            {
                var selectedItem = (DataModel.SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                OpenSequenceEntry(selectedItem.RecID, false);
            }
        }

        /// <summary>
        /// With one row selected it asks once, marks the record deleted in the database, asks the
        /// sync manager to check for updated sequences if the internet is available, then removes
        /// the row. With several rows selected each is marked deleted and removed, and the sync
        /// check runs once after the loop.
        /// </summary>
        private void DeleteSequenceItem()
        {
            if (sequenceListView.SelectedItem != null)
            {
                var selectedItem = (DataModel.SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                string message = "Are you sure you want to delete this Sequence?";
                if (MessageBox.Show(message, "Delete Sequence", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    DatabaseManager.Instance.MarkSequenceDeleted(selectedItem);

                    if (DataSync.DataSyncManager.Instance.internetAvailable)
                    {
                        DataSync.DataSyncManager.Instance.CheckForUpdatedSequences();
                    }

                    sequenceListView.RemoveObject(selectedItem);
                }
            }
            else if (sequenceListView.SelectedItems.Count > 0)
            {
                string message = "Are you sure you want to delete the selected Sequences?";
                if (MessageBox.Show(message, "Delete Sequences", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (OLVListItem olvItem in sequenceListView.SelectedItems)
                    {
                        var selectedItem = (DataModel.SequenceDataClass)olvItem.RowObject;
                        DatabaseManager.Instance.MarkSequenceDeleted(selectedItem);
                        sequenceListView.RemoveObject(selectedItem);
                    }

                    if (DataSync.DataSyncManager.Instance.internetAvailable)
                    {
                        DataSync.DataSyncManager.Instance.CheckForUpdatedSequences();
                    }
                }
            }
        }

        private void selectSequenceStripButton_Click(object sender, EventArgs e)
        {
            SelectSequenceItem();
        }

        private void addSequenceStripButton_Click(object sender, EventArgs e)
        {
            OpenSequenceEntry(null);
        }

        private void duplicateSequenceStripButton_Click(object sender, EventArgs e)
        {
            DuplicateSequence();
        }

        private void editSequenceStripButton_Click(object sender, EventArgs e)
        {
            EditSequenceItem();
        }

        private void deleteSequenceStripButton_Click(object sender, EventArgs e)
        {
            DeleteSequenceItem();
        }

        private void sequenceListView_SelectionChanged(object sender, EventArgs e)
        {
            SetSequenceCommandsLook();
        }

        /// <summary>
        /// Delete on the list deletes the selected sequences, as the menu item shows. It is no
        /// shortcut of the whole form, so Delete typed in the search box edits the text.
        /// </summary>
        private void sequenceListView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must be Delete alone, so Shift+Delete or Ctrl+Delete do nothing here;
            // checking the menu item's Enabled applies the same selection rule as the menu.
            if (e.KeyData == Keys.Delete && deleteSequenceMenuItem.Enabled)
            {
                DeleteSequenceItem();
            }
        }

        /// <summary>
        /// In selection mode a double-click chooses the row and closes the form; otherwise it opens
        /// the row for editing.
        /// </summary>
        private void sequenceListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (selectionMode)
            {
                SelectSequenceItem();
            }
            else
            {
                EditSequenceItem();
            }
        }

        /// <summary>
        /// The timer's SynchronizingObject is the window, so this runs on the window's thread. It
        /// only reads flags and stops the timer.
        /// </summary>
        public void sequenceListViewFilterUpdatedTimerFired(Object source, System.Timers.ElapsedEventArgs e)
        {
            // AutoReset is false, so the timer fires only once in any case.
            if (finishedCalculatingSequenceTotals && !updatingSequenceTotals)
            {
                sequenceListViewFilterTimer.Stop();
            }
        }

        /// <summary>
        /// The first filter event after start-up marks the totals as finished, aborts and disposes
        /// any running background worker and clears the updating flag. Each such event disposes the
        /// previous timer and starts a new 3000 ms one-shot one, so a quick run of filter changes
        /// leaves only the last timer to fire.
        /// </summary>
        private void sequenceListView_Filter(object sender, FilterEventArgs e)
        {
            if (!startingUp && !sortingSequences)
            {
                if (!finishedCalculatingSequenceTotals)
                {
                    finishedCalculatingSequenceTotals = true;

                    if (sequenceBackgroundWorker != null)
                    {
                        sequenceBackgroundWorker.Abort();
                        sequenceBackgroundWorker.Dispose();
                        sequenceBackgroundWorker = null;
                    }

                    updatingSequenceTotals = false;
                }

                this.sequenceListViewFilterTimer?.Dispose();
                this.sequenceListViewFilterTimer = new System.Timers.Timer(3000);
                // Elapsed is marshalled onto the form's thread.
                this.sequenceListViewFilterTimer.SynchronizingObject = this;
                this.sequenceListViewFilterTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.sequenceListViewFilterUpdatedTimerFired);
                this.sequenceListViewFilterTimer.AutoReset = false;
                this.sequenceListViewFilterTimer.Start();
            }
        }

        /// <summary>
        /// The two sort handlers bracket each sort, so filter events raised while sorting are
        /// ignored by the Filter handler.
        /// </summary>
        private void sequenceListView_BeforeSorting(object sender, BeforeSortingEventArgs e)
        {
            sortingSequences = true;
        }

        private void sequenceListView_AfterSorting(object sender, AfterSortingEventArgs e)
        {
            sortingSequences = false;
        }

        private void searchTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox filterControl = (TextBox)sender;
            // Each text change replaces the model filter with a contains-match on the typed text
            // across the list's columns.
            sequenceListView.ModelFilter = TextMatchFilter.Contains(sequenceListView, filterControl.Text);
        }

        private void clearSequenceSearchPressed(object sender, EventArgs e)
        {
            // Clearing non-empty text raises TextChanged, which replaces the filter for the empty
            // text.
            searchTextBox.Clear();
        }
    }
}
