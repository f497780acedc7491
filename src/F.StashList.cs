/*
 * Drives the stash item list pane, following the same layout, filter and sort persistence pattern
 * as the sequence list but over eleven columns. SetupColumnFilters and FillFilterSettings convert
 * between saved string collections and a column's chosen filter values, and both lists use them.
 * On load, a flat clear button is placed inside the search box. UpdateStashListData reloads items
 * on the list's thread, recomputes each item's availability before binding, reapplies saved
 * filters and sort during startup, and finishes by updating the totals. Entry forms are modal and
 * disposed when closed.
 */
using BrightIdeasSoftware;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Helpers;
using ZalbeRel.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalbeRel
{
    public partial class F : Form
    {

        //Methods
        private void StashListLoad()
        {
            // These eleven columns are the set SetUpStashColumns matches saved entries against by
            // header text.
            stashColumns = new List<OLVColumn> { stashNameColumn, stashDurationColumn, stashDelayColumn, stashStockColumn, stashAvailableColumn, stashShotsColumn, stashDescriptionColumn, stashUPCColumn, stashManufacturerColumn, stashPriceColumn, stashCaliberColumn };
            SetUpStashColumns();

            //create clear search field button
            clearSearchButton = new Button();
            clearSearchButton.Size = new Size(23, 23);
            // The 23×23 button sits flush with the right edge of the search box; a 150 px box puts
            // it at x = 127. It is added to the box's own control collection so it appears inside
            // the field.
            clearSearchButton.Location = new Point(stashItemSearchTextBox.Width - clearSearchButton.Width, 0);
            clearSearchButton.Cursor = Cursors.Default;
            clearSearchButton.FlatStyle = FlatStyle.Flat;
            clearSearchButton.FlatAppearance.BorderSize = 0;
            clearSearchButton.BackgroundImage = Resources.clear;
            clearSearchButton.BackgroundImageLayout = ImageLayout.None;
            clearSearchButton.Click += new EventHandler(clearSearchPressed);
            stashItemSearchTextBox.Control.Controls.Add(clearSearchButton);
        }

        private bool SetupColumnFilters(StringCollection settings, OLVColumn column)
        {
            // A null or empty collection leaves the column's filter untouched and returns false.
            // Callers OR these results to decide whether UpdateColumnFiltering is needed.
            if (settings != null && settings.Count > 0)
            {
                column.ValuesChosenForFiltering = settings;
                return true;
            }
            return false;
        }

        private StringCollection FillFilterSettings(OLVColumn column)
        {
            StringCollection list = new StringCollection();
            // Each chosen value is stored through ToString. An empty selection yields an empty
            // collection, which SetupColumnFilters later treats as no saved filter.
            foreach (object o in column.ValuesChosenForFiltering)
            {
                list.Add(o.ToString());
            }
            return list;
        }

        private void StashListClosing()
        {
            Settings settings = Settings.Default;
            StringCollection col = new StringCollection();
            // Columns are saved in the same "Text|visible|Width" form as the sequence list, e.g.
            // "Price|0|80" for a hidden 80 px Price column.
            stashColumns.Sort(new SortOLVColumnHelper());
            foreach (OLVColumn c in stashColumns)
            {
                string s = c.Text + "|" + (c.IsVisible ? "1" : "0") + "|" + c.Width.ToString();
                col.Add(s);
            }
            settings.SettingChildStashListColumns = col;
            settings.StashChildListNameFilters = FillFilterSettings(stashNameColumn);
            settings.StashChildListDurationFilters = FillFilterSettings(stashDurationColumn);
            settings.StashChildListDelayFilters = FillFilterSettings(stashDelayColumn);
            settings.StashChildListShotsFilters = FillFilterSettings(stashShotsColumn);
            settings.StashChildListPriceFilters = FillFilterSettings(stashPriceColumn);
            settings.StashChildListStockFilters = FillFilterSettings(stashStockColumn);
            settings.StashChildListAvailableFilters = FillFilterSettings(stashAvailableColumn);
            settings.StashChildListDescFilters = FillFilterSettings(stashDescriptionColumn);
            settings.StashChildListUPCFilters = FillFilterSettings(stashUPCColumn);
            settings.StashChildListMfgFilters = FillFilterSettings(stashManufacturerColumn);
            settings.StashChildListCaliberFilters = FillFilterSettings(stashCaliberColumn);

            // As with sequences, the sort is saved only when a primary sort column exists.
            if (stashListView.PrimarySortColumn != null)
            {
                settings.StashChildListSortColumn = (byte)stashListView.PrimarySortColumn.Index;
                settings.StashChildListSortAscending = stashListView.PrimarySortOrder == SortOrder.Ascending;
            }
            settings.Save();
        }

        private void SetUpStashColumns()
        {
            // Parsing matches the sequence list: `displayIndex` advances only for matched names,
            // and a non-integer width makes Int32.Parse throw.
            int displayIndex = 0;
            stashListView.Invoke((MethodInvoker)delegate ()
            {
                OLVColumn lastVisible = null;
                foreach (string columnStuff in Settings.Default.SettingChildStashListColumns)
                {
                    string[] stuff = columnStuff.Split('|');
                    string columnName = stuff.First();
                    bool columnVisible = stuff[1] == "1";
                    int columnWidth = Int32.Parse(stuff.Last());
                    OLVColumn column = stashColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = columnVisible;
                        if (column.IsVisible)
                        {
                            lastVisible = column;
                        }
                        column.Width = columnWidth;
                        displayIndex++;
                    }
                }
                if (lastVisible != null)
                {
                    // The last visible column in saved order fills the remaining width before the
                    // columns are rebuilt.
                    lastVisible.FillsFreeSpace = true;
                }
                stashListView.RebuildColumns();
            });
        }

        private void SetStashCommandsLook()
        {
            // Same rules as the sequence commands, with both the create-cue and create-cue-at-end
            // commands requiring a current show.
            bool justOne = stashListView.SelectedObject != null;
            bool gotItems = stashListView.SelectedObjects.Count > 0;
            duplicateStashStripButton.Enabled = justOne;
            editStashStripButton.Enabled = justOne;
            deleteStashStripButton.Enabled = justOne || gotItems;
            createCueStashStripButton.Enabled = (justOne || gotItems) && currentShow != null;
            createCueStashEndStripButton.Enabled = (justOne || gotItems) && currentShow != null;
            duplicateStashMenuItem.Enabled = justOne;
            editStashMenuItem.Enabled = justOne;
            deleteStashMenuItem.Enabled = justOne || gotItems;
            createCueMenuItem.Enabled = (justOne || gotItems) && currentShow != null;
            createCueAtEndMenuItem.Enabled = (justOne || gotItems) && currentShow != null;
        }

        private void UpdateStashListData()
        {
            stashListView.Invoke((MethodInvoker)delegate ()
            {
                stashListView.BeginUpdate();
                updatingStashData = true;
                List<StashItemDataClass> stashItems = DatabaseManager.Instance.AllStashItems(false);
                if (stashItems.Count > 0)
                {
                    // The prior index is kept only for non-empty data and restored only if it is
                    // still within the new row count.
                    selectedStashItemIndex = stashListView.SelectedIndex;
                }
                // make sure we update the available flag
                foreach (StashItemDataClass sdc in stashItems)
                {
                    // Availability is recomputed on every item before binding, so the Available
                    // column and its filter see current values.
                    sdc.UpdateAvailable();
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

                // All eleven saved filter sets are tried at startup. UpdateColumnFiltering runs
                // once if any column received values, and then the saved sort is applied.
                if (startingUp)
                { //setup filters here on the starting up phase
                    var settings = Settings.Default;
                    bool filterUpdates = SetupColumnFilters(settings.StashChildListNameFilters, stashNameColumn);
                    if (SetupColumnFilters(settings.StashChildListDurationFilters, stashDurationColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListDelayFilters, stashDelayColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListShotsFilters, stashShotsColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListPriceFilters, stashPriceColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListStockFilters, stashStockColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListAvailableFilters, stashAvailableColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListDescFilters, stashDescriptionColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListUPCFilters, stashUPCColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListMfgFilters, stashManufacturerColumn))
                        filterUpdates = true;
                    if (SetupColumnFilters(settings.StashChildListCaliberFilters, stashCaliberColumn))
                        filterUpdates = true;
                    if (filterUpdates)
                        stashListView.UpdateColumnFiltering();
                    //do sorting here
                    var sortCol = stashListView.GetColumn(settings.StashChildListSortColumn);
                    stashListView.Sort(sortCol, settings.StashChildListSortAscending ? SortOrder.Ascending : SortOrder.Descending);
                }

                stashListView.EndUpdate();
                stashListView.Invalidate();
                stashListView.Update();
                stashListView.Refresh();
                // DoEvents pumps pending messages. The totals update after it still runs inside
                // the same Invoke delegate, on the list's thread.
                Application.DoEvents();

                // Update the labels and stuff
                UpdateStashTotals();
            });
        }

        private void OpenStashEntry(string stashItemRecID, bool duplicate = false)
        {
            // The using block disposes the modal entry form once it closes. `duplicate` defaults
            // to false, so edit opens the record itself.
            using (var sei = new StashItemEntryForm())
            {
                sei.stashItemRecID = stashItemRecID;
                sei.duplicateRecord = duplicate;
                sei.ShowDialog();
            }
        }

        private void DuplicateStashItem()
        {
            if (stashListView.SelectedItem != null)
            {
                var sds = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                OpenStashEntry(sds.RecID, true);
            }
        }

        private void EditStashItem()
        {
            if (stashListView.SelectedItem != null)
            {
                var sds = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                OpenStashEntry(sds.RecID);
            }
        }

        private void DeleteStashItem()
        {
            // A single selection syncs before removing its row; a multi-selection marks and
            // removes each row, then syncs once after the loop.
            if (stashListView.SelectedItem != null)
            { //just one item
                StashItemDataClass ssdc = (StashItemDataClass)stashListView.SelectedItem.RowObject;
                string message = "Are you sure you want to delete this Stash Item?";
                if (MessageBox.Show(message, "Delete Stash Item", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The item is only marked deleted in the database before its row is removed
                    // from the list.
                    DatabaseManager.Instance.MarkStashItemDeleted(ssdc);
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                    }
                    stashListView.RemoveObject(ssdc);
                }
            }
            else if (stashListView.SelectedItems.Count > 0)
            { //multi-slection
                string message = "Are you sure you want to delete the selected Stash Items?";
                if (MessageBox.Show(message, "Delete Stash Items", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (OLVListItem olv in stashListView.SelectedItems)
                    {
                        StashItemDataClass ssdc = (StashItemDataClass)olv.RowObject;
                        DatabaseManager.Instance.MarkStashItemDeleted(ssdc);
                        stashListView.RemoveObject(ssdc);
                    }
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        DataSyncManager.Instance.CheckForUpdatedStashItems();
                    }
                }
            }
        }
    }
}
