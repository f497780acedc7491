/*
 * Runs the Sequence tab of the main form: an ObjectListView of sequences from DatabaseManager,
 * whose column layout, column filters and sort order are read from and written to application
 * settings. SequenceListLoad fixes the column list that SetUpSequenceColumns and
 * SequenceListClosing match by header text. UpdateSequenceListData reloads the rows and, while
 * starting up, reapplies the saved filters and sort. Commands open SequenceEntryForm to add,
 * duplicate or edit, mark sequences deleted, or turn selected sequences into cues of the open
 * show, then ask DataSyncManager to sync. Filter and sort events coordinate through the flags
 * startingUp, sortingSequences, finishedCalculatingSequenceTotals and updatingSequenceTotals,
 * together with a one-shot timer.
 */
using BrightIdeasSoftware;
using ZalbeRel.DataModel;
using ZalbeRel.Database;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using Google.Cloud.Firestore;
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DateTime = System.DateTime;
using TimeSpan = System.TimeSpan;
using Task = System.Threading.Tasks.Task;
using System.Threading.Tasks;
using System.Collections.Concurrent;


namespace ZalbeRel
{
    using Timer = System.Timers.Timer;
    using System.Windows.Input;

    public partial class MainForm : Form
    {
        #region === Sequence List ===

        /// <summary>
        /// sequenceColumns must be filled before SetUpSequenceColumns, which looks columns up in it
        /// by header text. Columns left out of this list are never restored or saved.
        /// </summary>
        void SequenceListLoad()
        {
            sequenceColumns = new List<OLVColumn> { sequenceNameColumn, sequenceDurationColumn, sequenceDescColumn };
            SetUpSequenceColumns();
        }

        /// <summary>
        /// Writes the layout back to settings as one entry per column, 'Text|visible|width', in the
        /// order SortOLVColumnHelper gives. For example, a visible 150-pixel Name column is saved
        /// as 'Name|1|150'.
        /// </summary>
        void SequenceListClosing()
        {
            Properties.Settings s = Properties.Settings.Default;

            StringCollection columns = new StringCollection();

            sequenceColumns.Sort(new SortOLVColumnHelper());
            // store the new sort order
            foreach (OLVColumn column in sequenceColumns)
            {
                string column_data = column.Text + "|" + (column.IsVisible ? "1" : "0") + "|" + column.Width.ToString();
                columns.Add(column_data);
            }
            s.SettingSequenceChildListColumns = columns;

            // Save filters on column settings
            s.SequenceChildListNameFilters = FillFilterSettings(sequenceNameColumn);
            s.SequenceChildListDurationFilters = FillFilterSettings(sequenceDurationColumn);
            s.SequenceChildListDescFilters = FillFilterSettings(sequenceDescColumn);

            // The sort column and direction are written only when the list has a primary sort
            // column, so an unsorted list leaves the previous values in settings. The column index
            // is stored as a byte.
            if (sequenceListView.PrimarySortColumn != null)
            {
                s.SequenceChildListSortColumn = (byte)sequenceListView.PrimarySortColumn.Index;
                s.SequenceChildListSortAscending = sequenceListView.PrimarySortOrder == SortOrder.Ascending;
            }

            s.Save();
        }

        /// <summary>
        /// Reads each saved 'Text|visible|width' entry and applies it to the matching column on the
        /// list's thread. Entries whose name matches no column are skipped without taking a display
        /// index, so display positions stay contiguous. Each entry needs at least two fields and a
        /// numeric last field, or the Split indexing or int.Parse throws.
        /// </summary>
        void SetUpSequenceColumns()
        {
            int displayIndex = 0;

            sequenceListView.Invoke((MethodInvoker)delegate
            {
                OLVColumn fillColumn = null;
                foreach (string item in Properties.Settings.Default.SettingSequenceChildListColumns)
                {
                    string[] values = item.Split('|');
                    string columnName = values.First();
                    bool visible = values[1] == "1";
                    int width = int.Parse(values.Last());

                    OLVColumn column = sequenceColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = visible;

                        // The last visible column in saved order becomes the one that fills free
                        // space. With 'Name|1|200', 'Duration|0|80' and 'Description|1|300',
                        // Description fills, and Duration takes display index 1 while hidden.
                        if (column.IsVisible)
                        {
                            fillColumn = column;
                        }

                        column.Width = width;
                        ++displayIndex;
                    }
                }

                if (fillColumn != null)
                {
                    fillColumn.FillsFreeSpace = true;
                }

                // RebuildColumns applies the new visibility and order in one step after all
                // columns are set.
                sequenceListView.RebuildColumns();
            });
        }

        /// <summary>
        /// The Sequence tab shares the stash tool strip: add, duplicate, edit, delete and create
        /// cue act on sequences there, and the stash-only commands and totals are hidden.
        /// </summary>
        public void SequenceShowHide(bool show)
        {
            // When show is false, only the list is hidden; the shared strip and menu are left as
            // they are.
            sequenceListView.Visible = show;
            if (show)
            {
                addStashStripButton.Visible = show;
                duplicateStashStripButton.Visible = show;
                editStashStripButton.Visible = show;
                deleteStashStripButton.Visible = show;
                stashStripSeparator.Visible = show;
                createCueStashStripButton.Visible = show;
                printStashStripButton.Visible = false;
                createCueStashEndStripButton.Visible = false;
                addStepFromStashStripButton.Visible = false;
                addStepCueFromStashStripButton.Visible = false;
                replaceFireworkStripButton.Visible = false;

                duplicateStashMenuItem.Visible = show;
                editStashMenuItem.Visible = show;
                deleteStashMenuItem.Visible = show;
                createCueMenuItem.Visible = show;
                printStashMenuItem.Visible = false;
                createCueAtEndMenuItem.Visible = false;
                addStepFromStashMenuItem.Visible = false;
                addStepCueFromStashMenuItem.Visible = false;
                replaceFireworkMenuItem.Visible = false;
                stashTotalStockLabel.Visible = false;
                stashTotalAvailableLabel.Visible = false;
            }
        }

        /// <summary>
        /// Duplicate and edit need a single SelectedObject, delete accepts any selection, and
        /// create cue also needs an open show. The shared stash strip and menu are set only while
        /// the Sequence tab is current, so another stash tab's state is not overwritten. The
        /// sequence menu items are set every time.
        /// </summary>
        void SetSequenceCommandsLook()
        {
            bool justOne = sequenceListView.SelectedObject != null;
            bool gotItems = sequenceListView.SelectedObjects.Count > 0;
            // The stash tool strip and menu are shared with the other stash tabs.
            if (currentStashTab == StashTab.Sequence)
            {
                addStashStripButton.Enabled = true;
                duplicateStashStripButton.Enabled = justOne;
                editStashStripButton.Enabled = justOne;
                deleteStashStripButton.Enabled = justOne || gotItems;
                createCueStashStripButton.Enabled = (justOne || gotItems) && currentShow != null;
                newStashMenuItem.Enabled = true;
                duplicateStashMenuItem.Enabled = justOne;
                editStashMenuItem.Enabled = justOne;
                deleteStashMenuItem.Enabled = justOne || gotItems;
                createCueMenuItem.Enabled = (justOne || gotItems) && currentShow != null;
            }
            duplicateSequenceMenuItem.Enabled = justOne;
            editSequenceMenuItem.Enabled = justOne;
            deleteSequenceMenuItem.Enabled = justOne || gotItems;
            createCueSequenceMenuItem.Enabled = (justOne || gotItems) && currentShow != null;
        }

        void UpdateSequenceListData()
        {
            // The whole reload runs on the list's thread through Invoke, between BeginUpdate and
            // EndUpdate, so the list is redrawn once.
            sequenceListView.Invoke((MethodInvoker)delegate
            {
                sequenceListView.BeginUpdate();
                updatingSequenceData = true;

                List<SequenceDataClass> sequences = DatabaseManager.Instance.AllSequenceItems(false);

                // The current selection index is saved only when the reload returns rows. It is
                // restored only if it is still within the new row count, so after deletions an
                // index past the end is dropped.
                if (sequences.Count > 0)
                {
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
                    sequenceListView.FocusedObject = sequenceListView.SelectedObjects[0];
                }

                // Saved filters and sort are applied only during start-up. Each SetupColumnFilters
                // call returns true when it found saved values, and UpdateColumnFiltering then
                // runs once for all three columns rather than once per column.
                if (startingUp)
                {
                    Properties.Settings s = Properties.Settings.Default;
                    
                    bool reloadFiltering = SetupColumnFilters(s.SequenceChildListNameFilters, sequenceNameColumn);
                    if (SetupColumnFilters(s.SequenceChildListDurationFilters, sequenceDurationColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.SequenceChildListDescFilters, sequenceDescColumn))
                    {
                        reloadFiltering = true;
                    }
                    
                    if (reloadFiltering)
                    {
                        sequenceListView.UpdateColumnFiltering();
                    }

                    // The saved sort column is looked up by the index SequenceListClosing stored.
                    OLVColumn column = sequenceListView.GetColumn(s.SequenceChildListSortColumn);
                    sequenceListView.Sort(column, s.SequenceChildListSortAscending ? SortOrder.Ascending : SortOrder.Descending);
                }

                sequenceListView.EndUpdate();
                // After EndUpdate the list is invalidated, painted and refreshed, and DoEvents
                // processes pending window messages before Invoke returns.
                sequenceListView.Invalidate();
                sequenceListView.Update();
                sequenceListView.Refresh();
                Application.DoEvents();
            });
        }

        /// <summary>
        /// A null recID opens the form for a new sequence; with duplicate true, the form receives
        /// the given sequence as one to copy. The form is shown modally.
        /// </summary>
        void OpenSequenceEntry(string recID, bool duplicate = false)
        {
            SequenceEntryForm entryForm = new SequenceEntryForm();
            entryForm.sequenceRecID = recID;
            entryForm.duplicateRecord = duplicate;
            entryForm.ShowDialog();
        }

        void DuplicateSequence()
        {
            // Acts only on a single SelectedItem; with none, nothing happens.
            if (sequenceListView.SelectedItem != null)
            {
                SequenceDataClass sequenceData = (SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                OpenSequenceEntry(sequenceData.RecID, true);
            }
        }

        void EditSequenceItem()
        {
            if (sequenceListView.SelectedItem != null)
            {
                SequenceDataClass sequenceData = (SequenceDataClass)sequenceListView.SelectedItem.RowObject;
                OpenSequenceEntry(sequenceData.RecID);
            }
        }

        /// <summary>
        /// A single selected row takes the first branch. Otherwise every selected row is handled
        /// after one confirmation for the batch.
        /// </summary>
        void DeleteSequenceItem()
        {
            if (sequenceListView.SelectedItem != null)
            {
                SequenceDataClass sequenceData = (SequenceDataClass)sequenceListView.SelectedItem.RowObject;

                string message = "Are you sure you want to delete this Sequence?";
                if (MessageBox.Show(message, "Delete Sequence", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The record is marked deleted in the database rather than removed. A sync
                    // with the server runs only when online, and the row is then taken out of the
                    // view.
                    DatabaseManager.Instance.MarkSequenceDeleted(sequenceData);
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedSequences();
                    }
                    sequenceListView.RemoveObject(sequenceData);
                }
            }
            else if (sequenceListView.SelectedItems.Count > 0)
            {
                string message = "Are you sure you want to delete the selected Sequences?";

                if (MessageBox.Show(message, "Delete Sequences", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (OLVListItem item in sequenceListView.SelectedItems)
                    {
                        SequenceDataClass sequenceData = (SequenceDataClass)item.RowObject;
                        DatabaseManager.Instance.MarkSequenceDeleted(sequenceData);
                        sequenceListView.RemoveObject(sequenceData);
                    }
                    // The server check runs once after the whole batch rather than once per
                    // sequence.
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedSequences();
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the new cues that each selected sequence yields from DatabaseManager into one
        /// list and places them on the timeline. It then has DataSyncManager check for updated
        /// cues, raises dataChanged with 'CUE' and the new cues, and recalculates the show's
        /// length. It relies on currentShow, which the enabled commands and the double-click
        /// handler require to be set.
        /// </summary>
        void CreateCueItemFromSequence()
        {
            List<SequenceDataClass> sequences = new List<SequenceDataClass>();
            List<CueDataClass> cues = new List<CueDataClass>();
            foreach (SequenceDataClass item in sequenceListView.SelectedObjects)
            {
                cues.AddRange(DatabaseManager.Instance.AddNewCuesFromSequence(item));
                sequences.Add(item);
            }

            SetupTimelineFromCues(cues, false);

            DataSyncManager.Instance.CheckForUpdatedCues();

            // dataChanged may have no subscribers, hence the null-conditional call.
            DatabaseManager.Instance.dataChanged?.Invoke("CUE", cues);
            currentShow.CalculateDuration();
            SetShowInfoLook();
        }

        private void addSequenceStripButton_Click(object sender, EventArgs e)
        {
            OpenSequenceEntry(null, false);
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
            OpenSequenceEntry(null, false);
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
        {
            SetSequenceCommandsLook();
        }

        private void sequenceListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // With a show open, a double-click turns the selected sequences into cues; without
            // one, it opens the clicked sequence for editing.
            if (currentShow != null)
                CreateCueItemFromSequence();
            else
                EditSequenceItem();
        }

        /// <summary>
        /// Stops the one-shot filter timer once the totals run has finished and is no longer
        /// updating; otherwise it does nothing.
        /// </summary>
        public void sequenceListViewFilterUpdatedTimerFired(Object source, ElapsedEventArgs e)
        {
            if (finishedCalculatingSequenceTotals && !updatingSequenceTotals)
            {
                sequenceListViewFilterTimer.Stop();
                return;
            }
        }

        private void sequenceListView_Filter(object sender, BrightIdeasSoftware.FilterEventArgs e)
        {
            // Filter events during startup or sorting are ignored; one during a totals run aborts
            // it.
            if (!startingUp && !sortingSequences)
            {
                // A totals calculation still running is flagged as finished, its worker is aborted
                // and disposed, and the reference is cleared, so later events see no run in
                // progress.
                if (!finishedCalculatingSequenceTotals)
                {
                    finishedCalculatingSequenceTotals = true;
                    sequenceBackgroundWorker?.Abort();
                    sequenceBackgroundWorker?.Dispose();
                    sequenceBackgroundWorker = null;

                    updatingSequenceTotals = false;
                }
                // Each filter event creates a new one-shot 3-second timer in place of the last one,
                // firing on the window's thread.
                sequenceListViewFilterTimer?.Dispose();
                sequenceListViewFilterTimer = new System.Timers.Timer(3000);
                sequenceListViewFilterTimer.SynchronizingObject = this;
                sequenceListViewFilterTimer.Elapsed += new ElapsedEventHandler(sequenceListViewFilterUpdatedTimerFired);
                sequenceListViewFilterTimer.AutoReset = false;
                sequenceListViewFilterTimer.Start();
            }
        }

        private void sequenceListView_BeforeSorting(object sender, BrightIdeasSoftware.BeforeSortingEventArgs e)
        {
            // sortingSequences brackets each sort, so sequenceListView_Filter ignores filter
            // events raised while sorting.
            sortingSequences = true;
        }

        private void sequenceListView_AfterSorting(object sender, BrightIdeasSoftware.AfterSortingEventArgs e)
        {
            sortingSequences = false;
        }

        private void sequenceSearchTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Each text change replaces the model filter with a contains-match of the typed text
            // over the list's columns.
            sequenceListView.ModelFilter = BrightIdeasSoftware.TextMatchFilter.Contains(sequenceListView, tb.Text);
        }

        private void clearSequenceSearchPressed(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
