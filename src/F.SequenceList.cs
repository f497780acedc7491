/*
 * Drives the sequence list pane. On load, column order, visibility and width are restored from
 * settings, and on close they are written back with the column filters and the primary sort.
 * UpdateSequenceListData reloads all sequences from DatabaseManager on the list's thread and tries
 * to keep the selected index; during startup it also reapplies saved filters and sort. Toolbar and
 * menu commands open DMXSequenceForm for add, edit and duplicate, mark sequences deleted, or turn
 * the selection into cues on the current show's timeline. Qualifying filter events restart a
 * 3-second one-shot timer, and the sorting events set a flag that suppresses that timer.
 */
using BrightIdeasSoftware;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Helpers;
using ZalbeRel.Managers;
using ZalbeRel.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace ZalbeRel
{
    public partial class F : Form
    {

        //Methods
        private void SequenceListLoad()
        {
            // These three columns are the only ones SetUpSequenceColumns can match by header text,
            // so the list must be built before that call.
            sequenceColumns = new List<OLVColumn> { sequenceNameColumn, sequenceDurationColumn, sequenceDescColumn };
            SetUpSequenceColumns();
        }

        private void SequenceListClosing()
        {
            // Each column is stored as "Text|visible|Width" in the order SortOLVColumnHelper
            // gives, e.g. "Name|1|150" for a visible 150 px Name column. SetUpSequenceColumns
            // parses this same format back.
            Settings settings = Settings.Default;
            StringCollection col = new StringCollection();
            sequenceColumns.Sort(new SortOLVColumnHelper());
            foreach (OLVColumn c in sequenceColumns)
            {
                string s = c.Text + "|" + (c.IsVisible ? "1" : "0") + "|" + c.Width.ToString();
                col.Add(s);
            }
            settings.SettingSequenceChildListColumns = col;
            // Filter values are saved as strings; on the next startup SetupColumnFilters puts
            // these strings back as the chosen filter values.
            settings.SequenceChildListNameFilters = FillFilterSettings(sequenceNameColumn);
            settings.SequenceChildListDurationFilters = FillFilterSettings(sequenceDurationColumn);
            settings.SequenceChildListDescFilters = FillFilterSettings(sequenceDescColumn);

            // The sort is saved only when a primary sort column exists; otherwise the previously
            // saved column index and direction are left as they were. The index is narrowed to a
            // byte.
            if (sequenceListView.PrimarySortColumn != null)
            {
                settings.SequenceChildListSortColumn = (byte)sequenceListView.PrimarySortColumn.Index;
                settings.SequenceChildListSortAscending = sequenceListView.PrimarySortOrder == SortOrder.Ascending;
            }
            settings.Save();
        }

        private void SetUpSequenceColumns()
        {
            // `displayIndex` advances only for saved names that match a known column, so unknown
            // entries are skipped without leaving gaps in display order.
            int displayIndex = 0;
            sequenceListView.Invoke((MethodInvoker)delegate ()
            {
                OLVColumn lastVisible = null;
                foreach (string columnStuff in Settings.Default.SettingSequenceChildListColumns)
                {
                    // From "Name|1|150" this takes name "Name", visible because the middle field
                    // is "1", and width 150. A width that is not an integer makes Int32.Parse
                    // throw.
                    string[] stuff = columnStuff.Split('|');
                    string columnName = stuff.First();
                    bool columnVisible = stuff[1] == "1";
                    int columnWidth = Int32.Parse(stuff.Last());
                    OLVColumn column = sequenceColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = columnVisible;
                        if (column.IsVisible)
                        {
                            // The last visible column in saved order is the one set to fill the
                            // remaining width. RebuildColumns then applies all the changes at
                            // once.
                            lastVisible = column;
                        }
                        column.Width = columnWidth;
                        displayIndex++;
                    }
                }
                if (lastVisible != null)
                {
                    lastVisible.FillsFreeSpace = true;
                }
                sequenceListView.RebuildColumns();
            });
        }

        public void SequenceShowHide(bool show)
        {
            // Shows or hides the list together with all of its toolbar buttons and separator.
            sequenceListView.Visible = show;
            addSequenceStripButton.Visible = show;
            duplicateSequenceStripButton.Visible = show;
            editSequenceStripButton.Visible = show;
            deleteSequenceStripButton.Visible = show;
            sequenceStripSeparator.Visible = show;
            createCueSequenceStripButton.Visible = show;
        }

        private void SetSequenceCommandsLook()
        {
            // Duplicate and edit need a single `SelectedObject`. Delete also accepts any selection
            // count, and both cue commands additionally need a current show.
            bool justOne = sequenceListView.SelectedObject != null;
            bool gotItems = sequenceListView.SelectedObjects.Count > 0;
            duplicateSequenceStripButton.Enabled = justOne;
            editSequenceStripButton.Enabled = justOne;
            deleteSequenceStripButton.Enabled = justOne || gotItems;
            createCueSequenceStripButton.Enabled = (justOne || gotItems) && currentShow != null;
            duplicateSequenceMenuItem.Enabled = justOne;
            editSequenceMenuItem.Enabled = justOne;
            deleteSequenceMenuItem.Enabled = justOne || gotItems;
            createCueSequenceMenuItem.Enabled = (justOne || gotItems) && currentShow != null;
        }

        private void UpdateSequenceListData()
        {
            // The whole refresh runs through Invoke on the list's thread, so it can be started
            // from a background thread.
            sequenceListView.Invoke((MethodInvoker)delegate ()
            {
                sequenceListView.BeginUpdate();
                updatingSequenceData = true;
                List<SequenceDataClass> sequences = DatabaseManager.Instance.AllSequenceItems(false);
                if (sequences.Count > 0)
                {
                    // The old index is captured only when the new data is non-empty. It is
                    // restored only if it is still below the new row count, so index 5 against 3
                    // rows leaves selection to the list.
                    selectedSequenceIndex = sequenceListView.SelectedIndex;
                }
                sequenceListView.Objects = sequences;
                sequenceListView.Update();
                if (selectedSequenceIndex < sequences.Count)
                {
                    sequenceListView.SelectedIndex = selectedSequenceIndex;
                }

                if (sequenceListView.SelectedObjects.Count > 0)
                {
                    // Focus moves to the first selected row so keyboard navigation continues from
                    // it.
                    sequenceListView.FocusedObject = sequenceListView.SelectedObjects[0];
                }

                // Saved filters and sort are applied only during startup. UpdateColumnFiltering
                // runs only if at least one column received non-empty saved values.
                if (startingUp)
                { //setup filters here on the starting up phase
                    var settings = Settings.Default;
                    bool filterUpdates = SetupColumnFilters(settings.SequenceChildListNameFilters, sequenceNameColumn);
                    if (SetupColumnFilters(settings.SequenceChildListDurationFilters, sequenceDurationColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.SequenceChildListDescFilters, sequenceDescColumn))
                        filterUpdates = true;
                    if (filterUpdates)
                        sequenceListView.UpdateColumnFiltering();
                    //do sorting here
                    var sortCol = sequenceListView.GetColumn(settings.SequenceChildListSortColumn);
                    // The saved byte index picks the column, and the saved flag picks ascending or
                    // descending.
                    sequenceListView.Sort(sortCol, settings.SequenceChildListSortAscending ? SortOrder.Ascending : SortOrder.Descending);
                }

                // After EndUpdate the list is invalidated, updated and refreshed. DoEvents then
                // pumps pending messages so the repaint happens before Invoke returns.
                sequenceListView.EndUpdate();
                sequenceListView.Invalidate();
                sequenceListView.Update();
                sequenceListView.Refresh();
                Application.DoEvents();
            });
        }

        private void OpenSequenceEntry(string recID, bool duplicate = false)
        {
            // The form is modal. A null `recID` (from the add handlers) opens it for a new
            // sequence, and `duplicate` tells it to copy the given record.
            var sei = new DMXSequenceForm();
            sei.sequenceRecID = recID;
            sei.duplicateRecord = duplicate;
            sei.ShowDialog();
        }

        private void DuplicateSequence()
        {
            if (sequenceListView.SelectedItem != null)
            {
                // The selected row's model is cast back to its sequence so its `RecID` can be
                // passed to the entry form.
                var sds = (SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                OpenSequenceEntry(sds.RecID, true);
            }
        }

        private void EditSequenceItem()
        {
            if (sequenceListView.SelectedItem != null)
            {
                var sds = (SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                OpenSequenceEntry(sds.RecID, false);
            }
        }

        private void DeleteSequenceItem()
        {
            // A single selection gets a singular prompt and syncs before removing the row. A
            // multi-selection marks and removes each row, then runs the online sync check once
            // after the loop.
            if (sequenceListView.SelectedItem != null)
            { //just one item
                SequenceDataClass ssdc = (SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                string message = "Are you sure you want to delete this Sequence?";
                if (MessageBox.Show(message, "Delete Sequence", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Rows are marked deleted in the database, not removed there, and the list row
                    // is dropped afterwards.
                    DatabaseManager.Instance.MarkSequenceDeleted(ssdc);
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedSequences();
                    }
                    sequenceListView.RemoveObject(ssdc);
                }
            }
            else if (sequenceListView.SelectedItems.Count > 0)
            { //multi-slection
                string message = "Are you sure you want to delete the selected Sequences?";
                if (MessageBox.Show(message, "Delete Sequences", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (OLVListItem slvi in sequenceListView.SelectedItems)
                    {
                        var ssdc = (SequenceDataClass)slvi.RowObject;
                        DatabaseManager.Instance.MarkSequenceDeleted(ssdc);
                        sequenceListView.RemoveObject(ssdc);
                    }
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedSequences();
                    }
                }
            }
        }

        private void CreateCueItemFromSequence()
        {
            var updatedSequences = new List<SequenceDataClass>();
            var updatedCues = new List<CueDataClass>();
            // Each selected sequence adds its generated cues to one list. The timeline is then
            // built from all of them in one call, followed by a cue sync check and the show
            // duration update. `currentShow` must be set: the toolbar and menu commands require
            // it, and the double-click path checks it.
            foreach (var item in sequenceListView.SelectedObjects)
            { //create a cue for each object selected
                var sequence = (SequenceDataClass)item;
                updatedCues.AddRange(DatabaseManager.Instance.AddNewCuesFromSequence(sequence));
                updatedSequences.Add(sequence);
            }
            SetupTimelineFromCues(updatedCues, false);
            DataSyncManager.Instance.CheckForUpdatedCues();
            var dataChanged = DatabaseManager.Instance.dataChanged;
            // `dataChanged` is an optional callback; when set, it is told that cues changed and
            // receives the new ones.
            if (dataChanged != null)
            {
                dataChanged("CUE", updatedCues);
            }
            currentShow.CalculateDuration();
            SetShowInfoLook();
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

        private void createCueSequenceStripButton_Click(object sender, EventArgs e)
        {
            CreateCueItemFromSequence();
        }

        private void addSequenceMenuItem_Click(object sender, EventArgs e)
        {
            OpenSequenceEntry(null);
        }

        private void duplicateSequenceMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateSequence();
        }

        private void editSequenceMenuItem_Click(object sender, EventArgs e)
        {
            EditSequenceItem();
        }

        private void deleteSequenceMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSequenceItem();
        }

        private void createCueSequenceMenuItem_Click(object sender, EventArgs e)
        {
            CreateCueItemFromSequence();
        }

        private void sequenceListView_SelectionChanged(object sender, EventArgs e)
        { //change button states when changing selection
            SetSequenceCommandsLook();
        }

        private void sequenceListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click turns the selection into cues when a show is open; otherwise it opens
            // the clicked sequence for editing.
            if (currentShow != null)
            {
                CreateCueItemFromSequence();
            }
            else
            {
                EditSequenceItem();
            }
        }

        public void sequenceListViewFilterUpdatedTimerFired(Object source, ElapsedEventArgs e)
        {
            // The timer is stopped only once totals have finished calculating and no totals update
            // is in progress.
            if (finishedCalculatingSequenceTotals && !updatingSequenceTotals)
            {
                sequenceListViewFilterTimer.Stop();
            }
        }

        private void sequenceListView_Filter(object sender, FilterEventArgs e)
        {
            // Filter events are ignored during startup, before sequence totals have finished, and
            // while a sort is running between BeforeSorting and AfterSorting.
            if (!startingUp)
            {
                if (finishedCalculatingSequenceTotals && !sortingSequences)
                {
                    // A new timer is created on every qualifying filter event in place of the last
                    // one, firing on the window's thread.
                    sequenceListViewFilterTimer?.Dispose();
                    // With a 3000 ms one-shot timer recreated per event, only the last event in a
                    // burst reaches Elapsed, 3 s after it. `SynchronizingObject = this` makes
                    // Elapsed run on the form's thread.
                    sequenceListViewFilterTimer = new Timer(3000);
                    sequenceListViewFilterTimer.SynchronizingObject = this;
                    sequenceListViewFilterTimer.Elapsed += new ElapsedEventHandler(sequenceListViewFilterUpdatedTimerFired);
                    sequenceListViewFilterTimer.AutoReset = false;
                    sequenceListViewFilterTimer.Start();
                }
            }
        }

        private void sequenceListView_BeforeSorting(object sender, BeforeSortingEventArgs e)
        {
            // The flag stays true from BeforeSorting until AfterSorting, so filter events raised
            // by the sort do not start the timer.
            sortingSequences = true;
        }

        private void sequenceListView_AfterSorting(object sender, AfterSortingEventArgs e)
        {
            sortingSequences = false;
        }

        private void sequenceSearchTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            // Each text change replaces the list's model filter with a contains-match on the box's
            // current text.
            sequenceListView.ModelFilter = TextMatchFilter.Contains(sequenceListView, box.Text);
        }

        private void clearSequenceSearchPressed(object sender, EventArgs e)
        {
        }
    }
}
