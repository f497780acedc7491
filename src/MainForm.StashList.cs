/*
 * Runs the inventory list of the main form, an ObjectListView of stash items from DatabaseManager.
 * As with sequences, its column layout, per-column filters and sort order are restored from and
 * saved to application settings. Saved filter values are held as strings and turned back into
 * numbers for the stash's number columns. UpdateStashListData reloads items with their
 * availability recomputed, reapplies the saved filters and sort while starting up, and refreshes
 * the totals. The commands-look and show-hide methods fit the shared stash strip and menu to the
 * selection in the stash, cue and step lists and to the current item tab, and entries are added,
 * duplicated or edited through StashItemEntryForm.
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
using System.Windows.Forms;
using DateTime = System.DateTime;
using TimeSpan = System.TimeSpan;
using Task = System.Threading.Tasks.Task;
using System.Threading.Tasks;

namespace ZalbeRel
{
    using Timer = System.Timers.Timer;

    public partial class MainForm : Form
    {
        #region === Inventory List ===

        void StashListLoad()
        {
            // Eleven columns. SetUpStashColumns and StashListClosing match saved entries against
            // this list by header text, so a column missing here is never restored or saved.
            stashColumns = new List<OLVColumn> { stashNameColumn, stashDurationColumn, stashDelayColumn, stashStockColumn, stashAvailableColumn, stashShotsColumn, stashDescriptionColumn, stashUPCColumn, stashManufacturerColumn, stashPriceColumn, stashCaliberColumn };
            SetUpStashColumns();
        }

        /// <summary>
        /// Applies saved filter values to a column and returns true when there were any. A null or
        /// empty collection leaves the column's filter unchanged and returns false, so the caller
        /// needs to call UpdateColumnFiltering only once, when at least one column changed. Used by
        /// both the stash and sequence lists.
        /// </summary>
        bool SetupColumnFilters(StringCollection settings, OLVColumn column)
        {
            if(settings != null && settings.Count > 0)
            {
                // A stash number column gets its saved text back as the numbers its rows hold,
                // which IncludeStashItem compares them with.
                bool numbers = column == stashShotsColumn || column == stashStockColumn || column == stashAvailableColumn || column == stashCaliberColumn;
                // For example, saved '12' and '25' on the shots column become the ints 12 and 25;
                // a non-numeric entry there makes int.Parse throw. Other columns get the
                // StringCollection itself as their list of values.
                column.ValuesChosenForFiltering = numbers ? settings.Cast<string>().Select(x => (object)int.Parse(x)).ToList() : (System.Collections.IList)settings;
                return true;
            }
            return false;
        }

        StringCollection FillFilterSettings(OLVColumn column)
        {
            // Returns an empty collection when no values are chosen, so an unfiltered column is
            // saved as empty and restored as no filter.
            StringCollection newSC = new StringCollection();
            // Filter values are stored as strings; SetupColumnFilters turns a stash number column's
            // back into numbers.
            foreach(Object o in column.ValuesChosenForFiltering)
            {
                newSC.Add(o.ToString());
            }
            return newSC;
        }

        void StashListClosing()
        {
            // Saves layout, filters and sort the same way SequenceListClosing does for sequences,
            // under the stash settings keys, with one filter key for each of the eleven columns.
            Properties.Settings s = Properties.Settings.Default;

            StringCollection columns = new StringCollection();

            stashColumns.Sort(new SortOLVColumnHelper());
            // store the new sort order
            foreach (OLVColumn column in stashColumns)
            {
                string column_data = column.Text + "|" + (column.IsVisible ? "1" : "0") + "|" + column.Width.ToString();
                columns.Add(column_data);
            }
            s.SettingChildStashListColumns = columns;

            // Save filters on column settings
            s.StashChildListNameFilters = FillFilterSettings(stashNameColumn);
            s.StashChildListDurationFilters = FillFilterSettings(stashDurationColumn);
            s.StashChildListDelayFilters = FillFilterSettings(stashDelayColumn);
            s.StashChildListShotsFilters = FillFilterSettings(stashShotsColumn);
            s.StashChildListPriceFilters = FillFilterSettings(stashPriceColumn);
            s.StashChildListStockFilters = FillFilterSettings(stashStockColumn);
            s.StashChildListAvailableFilters = FillFilterSettings(stashAvailableColumn);
            s.StashChildListDescFilters = FillFilterSettings(stashDescriptionColumn);
            s.StashChildListUPCFilters = FillFilterSettings(stashUPCColumn);
            s.StashChildListMfgFilters = FillFilterSettings(stashManufacturerColumn);
            s.StashChildListCaliberFilters = FillFilterSettings(stashCaliberColumn);

            // The saved sort settings are left unchanged when no primary sort column is set.
            if (stashListView.PrimarySortColumn != null)
            {
                s.StashChildListSortColumn = (byte)stashListView.PrimarySortColumn.Index;
                s.StashChildListSortAscending = stashListView.PrimarySortOrder == SortOrder.Ascending;
            }

            s.Save();
        }

        void SetUpStashColumns()
        {
            // Same parsing as SetUpSequenceColumns: unknown names are skipped without using a
            // display index, the last visible saved column fills free space, and a malformed entry
            // throws from the indexing or int.Parse.
            int displayIndex = 0;

            stashListView.Invoke((MethodInvoker)delegate
            {
                OLVColumn fillColumn = null;
                foreach (string item in Properties.Settings.Default.SettingChildStashListColumns)
                {
                    string[] values = item.Split('|');
                    string columnName = values.First();
                    bool visible = values[1] == "1";
                    int width = int.Parse(values.Last());

                    OLVColumn column = stashColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = visible;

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

                stashListView.RebuildColumns();
            });
        }

        void SetStashCommandsLook()
        {
            // Duplicate and edit need a single selected stash item. Delete, create cue and add
            // step accept any selection, and the create and add commands also need an open show.
            // Adding a step cue also needs selected steps, and replacing a firework needs a single
            // stash item plus a selected cue or step. The non-short-circuit | gives the same
            // result as || on these bools.
            bool haveSelectedItem = stashListView.SelectedObject != null;
            bool haveSelectedItems = stashListView.SelectedObjects.Count > 0;
            bool haveSelectedCues = cuesListView.SelectedObject != null || cuesListView.SelectedObjects.Count > 0;
            bool haveSelectedSteps = stepsListView.SelectedObject != null || stepsListView.SelectedObjects.Count > 0;

            addStashStripButton.Enabled = true;
            duplicateStashStripButton.Enabled = haveSelectedItem;
            editStashStripButton.Enabled = haveSelectedItem;
            deleteStashStripButton.Enabled = haveSelectedItem | haveSelectedItems;
            createCueStashStripButton.Enabled = ( haveSelectedItem | haveSelectedItems ) && currentShow != null;
            createCueStashEndStripButton.Enabled = (haveSelectedItem | haveSelectedItems) && currentShow != null;
            addStepFromStashStripButton.Enabled = (haveSelectedItem | haveSelectedItems) && currentShow != null;
            addStepCueFromStashStripButton.Enabled = (haveSelectedItem | haveSelectedItems) && haveSelectedSteps && currentShow != null;
            replaceFireworkStripButton.Enabled = (haveSelectedItem && (haveSelectedCues || haveSelectedSteps)) && currentShow != null;

            newStashMenuItem.Enabled = true;
            duplicateStashMenuItem.Enabled = haveSelectedItem;
            editStashMenuItem.Enabled = haveSelectedItem;
            deleteStashMenuItem.Enabled = haveSelectedItem | haveSelectedItems;
            createCueMenuItem.Enabled = (haveSelectedItem | haveSelectedItems) && currentShow != null;
            createCueAtEndMenuItem.Enabled = (haveSelectedItem | haveSelectedItems) && currentShow != null;
            addStepFromStashMenuItem.Enabled = (haveSelectedItem | haveSelectedItems) && currentShow != null;
            addStepCueFromStashMenuItem.Enabled = (haveSelectedItem | haveSelectedItems) && haveSelectedSteps && currentShow != null;
            replaceFireworkMenuItem.Enabled = (haveSelectedItem && (haveSelectedCues || haveSelectedSteps)) && currentShow != null;

        }

        public void StashShowHide(bool show)
        {
            if (show)
            {
                bool cues = currentItemTab == ItemTab.Cues;

                // The remembered search text is put back into the box and the search is run with
                // it before the list appears.
                stashSearchTextBox.Text = stashSearchText;
                StashItemSearchForText(stashSearchText);

                stashListView.Visible = show;

                addStashStripButton.Visible = show;
                duplicateStashStripButton.Visible = show;
                editStashStripButton.Visible = show;
                deleteStashStripButton.Visible = show;
                printStashStripButton.Visible = show;
                duplicateStashMenuItem.Visible = show;
                deleteStashMenuItem.Visible = show;
                printStashMenuItem.Visible = show;

                stashStripSeparator.Visible = show;

                // Cue-creating commands show only on the Cues item tab, step commands only on the
                // Steps tab, and replace on every tab except DMX. When show is false, nothing here
                // changes.
                createCueStashStripButton.Visible = show && cues;
                createCueStashEndStripButton.Visible = show && cues;
                addStepFromStashStripButton.Visible = show && currentItemTab == ItemTab.Steps;
                addStepCueFromStashStripButton.Visible = show && currentItemTab == ItemTab.Steps;
                replaceFireworkStripButton.Visible = show && currentItemTab != ItemTab.DMX;

                createCueMenuItem.Visible = show && cues;
                createCueAtEndMenuItem.Visible = show && cues;
                addStepFromStashMenuItem.Visible = show && currentItemTab == ItemTab.Steps;
                addStepCueFromStashMenuItem.Visible = show && currentItemTab == ItemTab.Steps;
                replaceFireworkMenuItem.Visible = show && currentItemTab != ItemTab.DMX;

                stashTotalStockLabel.Visible = show;
                stashTotalAvailableLabel.Visible = show;
            }
        }

        void UpdateStashListData()
        {
            stashListView.Invoke((MethodInvoker)delegate
            {
                stashListView.BeginUpdate();
                updatingStashData = true;

                List<StashItemDataClass> stashItems = DatabaseManager.Instance.AllStashItems(false);

                // As in the sequence list, the selection index is kept only when rows come back,
                // and it is restored only while still in range.
                if (stashItems.Count > 0)
                {
                    selectedStashItemIndex = stashListView.SelectedIndex;
                }

                // Availability is recalculated on each item before the rows are bound, so the
                // Available column and the totals use current figures.
                foreach (var item in stashItems)
                {
                    item.UpdateAvailable();
                }

                stashListView.Objects = stashItems;
                stashListView.Update();
                if (selectedStashItemIndex < stashItems.Count)
                {
                    stashListView.SelectedIndex = selectedStashItemIndex;
                }
                if (stashListView.SelectedObjects.Count > 0)
                {
                    stashListView.FocusedObject = stashListView.SelectedObjects[0];
                }

                // On start-up all eleven saved filters are applied, and UpdateColumnFiltering runs
                // once if any column took values; the saved sort column and direction are applied
                // after that.
                if (startingUp)
                {
                    Properties.Settings s = Properties.Settings.Default;
                    bool reloadFiltering = SetupColumnFilters(s.StashChildListNameFilters, stashNameColumn);
                    if (SetupColumnFilters(s.StashChildListDurationFilters, stashDurationColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListDelayFilters, stashDelayColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListShotsFilters, stashShotsColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListPriceFilters, stashPriceColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListStockFilters, stashStockColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListAvailableFilters, stashAvailableColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListDescFilters, stashDescriptionColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListUPCFilters, stashUPCColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListMfgFilters, stashManufacturerColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (SetupColumnFilters(s.StashChildListCaliberFilters, stashCaliberColumn))
                    {
                        reloadFiltering = true;
                    }
                    if (reloadFiltering)
                    {
                        stashListView.UpdateColumnFiltering();
                    }

                    OLVColumn column = stashListView.GetColumn(s.StashChildListSortColumn);
                    stashListView.Sort(column, s.StashChildListSortAscending ? SortOrder.Ascending : SortOrder.Descending);
                }

                stashListView.EndUpdate();
                stashListView.Invalidate();
                stashListView.Update();
                stashListView.Refresh();
                Application.DoEvents();

                // Totals are recalculated last, inside the same Invoke, after the list has been
                // rebound and repainted.
                UpdateStashTotals();
            });
        }

        /// <summary>
        /// A null stashItemRecID opens a blank entry; duplicate true passes the item as one to
        /// copy. The using block disposes the modal form after it closes.
        /// </summary>
        void OpenStashEntry(string stashItemRecID, bool duplicate = false)
        {
            using (StashItemEntryForm entryForm = new StashItemEntryForm())
            {
                entryForm.stashItemRecID = stashItemRecID;
                entryForm.duplicateRecord = duplicate;
                entryForm.ShowDialog();
            }
        }

        void DuplicateStashItem()
        {
            // Acts only when a single row is the SelectedItem; with none, nothing happens.
            if (stashListView.SelectedItem != null)
            {
                StashItemDataClass stashItem = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                OpenStashEntry(stashItem.RecID, true);
            }
        }

        void EditStashItem()
        {
            if (stashListView.SelectedItem != null)
            {
                StashItemDataClass stashItem = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                OpenStashEntry(stashItem.RecID);
            }
        }
        #endregion
    }
}
