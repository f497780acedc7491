/*
 * Keeps the main cue list and the DMX list of the main form up to date, and handles the DMX list's
 * commands. Changed cues are merged into the cue list by RecID. The DMX list is reloaded whole
 * from DatabaseManager, and its column layout and filters are saved to and restored from Settings.
 * Row selection is kept in step with CueManager in both directions: ignoreDMXListSelectionChange
 * stops a selection made by code from echoing back. Each filter pass aborts any running totals
 * count and restarts a one-second timer that counts again. Many methods wrap their work in Invoke
 * so it runs on the list's UI thread.
 */
#pragma warning disable IDE0044, IDE1006, RCS1090, RCS1170, RCS1213, RCS1163, RCS1122, RCS1021

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

using BrightIdeasSoftware;
using Microsoft.Reporting.WinForms;

using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using ZalbeRel.Properties;
using ZalbeRel.Reporting;
using ZalbeRel.CueControls;

namespace ZalbeRel {
    public partial class F:Form {

        private OLVListItem lastSelectedItem;

        /// <summary>
        /// Row index carried across a reload in UpdateDMXListData. It starts at -1, meaning no row.
        /// </summary>
        private int selectedDMXIndex=-1;
        /// <summary>
        /// Set just before code changes the DMX selection itself. The next SelectionChanged or
        /// CellEditStarting clears it and returns at once, so a selection made by code is not sent
        /// back to CueManager.
        /// </summary>
        private Boolean ignoreDMXListSelectionChange=false;
        /// <summary>
        /// Last row picked by the user. EditDMX falls back on it when the list has no selection,
        /// for example after a script run has cleared it.
        /// </summary>
        private OLVListItem lastSelectedDMXItem;
        /// <summary>
        /// finishedCalculatingDMXTotals and updatingDMXTotals gate the filter timer: totals are
        /// counted again only when no count is in progress.
        /// </summary>
        private Boolean updatingDMXData=false,updatingDMXTotals=false,finishedCalculatingDMXTotals=true;

        private ShowDataClass currentShow {get;set;}
        public List<OLVColumn> dmxColumns;
        private Button clearDMXSearchButton;
        /// <summary>
        /// Worker that counts the totals. dmxListView_Filter unhooks, aborts, disposes and nulls it
        /// when a new filter arrives during a count.
        /// </summary>
        private AbortableBackgroundWorker dmxBackgroundWorker;
        private System.Timers.Timer dmxListViewFilterTimer;
        /// <summary>
        /// When true, UpdateDMXListData also restores the column filters saved by DMXListClosing.
        /// </summary>
        private Boolean startingUp;

        #region Main List

        /// <summary>
        /// Merges changed cues into cuesListView by RecID without a full reload. A change is
        /// accepted only if IncludeCue passes, RefreshCue returns non-null and the cue is not
        /// deleted. An accepted change to an existing row is copied into that row's object. A
        /// rejected change to an existing row removes it. An accepted new cue is added, and a
        /// rejected new cue is ignored.
        /// </summary>
        private void UpdateCuesListDataChanged(List<CueDataClass> changedList) {

            // The current show is read again before CalculateScriptSize, so the size reflects the
            // show now held by DataSyncManager.
            currentShow=DataSyncManager.Instance.currentShow;
            CalculateScriptSize();

            // Invoke runs the delegate synchronously on the list's UI thread, so UpdateCueTotals
            // below runs only after the list is changed.
            cuesListView.Invoke(new MethodInvoker(delegate {

                cuesListView.BeginUpdate();

                List<CueDataClass> dataToAdd=new List<CueDataClass>();
                List<CueDataClass> dataToRemove=new List<CueDataClass>();
                List<CueDataClass> dataToUpdate=new List<CueDataClass>();
                List<CueDataClass> existingObjects=new List<CueDataClass>();

                // Objects is copied so matching works on a plain list. When the view has never
                // been filled, Objects is null and every change counts as new.
                if (cuesListView.Objects!=null) {
                    foreach (CueDataClass item in cuesListView.Objects) {
                        existingObjects.Add(item);
                    }
                }

                foreach (CueDataClass changedCue in changedList) {

                    // A row with a null RecID never matches, so a changed cue is then treated as
                    // new.
                    CueDataClass existingCue=existingObjects.FirstOrDefault(x => x.RecID!=null && x.RecID==changedCue.RecID);

                    Boolean objectExists=existingCue!=null;

                    // The && short-circuits, so RefreshCue is called only for cues that IncludeCue
                    // accepts.
                    Boolean canAddChange=IncludeCue(changedCue) && DatabaseManager.Instance.RefreshCue(changedCue)!=null;
                    canAddChange=canAddChange && !changedCue.WasDeleted;

                    if (objectExists) {
                        if (canAddChange) {
                            if (changedCue.WasDeleted) {
                                dataToRemove.Add(existingCue);
                            } else {
                                // The existing instance keeps its identity, which the view uses to
                                // find the row, and only its values change.
                                existingCue.CopyFrom(changedCue);
                                dataToUpdate.Add(existingCue);
                            }
                        } else {
                            dataToRemove.Add(existingCue);
                        }
                    } else {
                        if (canAddChange) {
                            dataToAdd.Add(changedCue);
                        }
                    }
                }

                // Removals, then updates, then additions are applied inside one
                // BeginUpdate/EndUpdate pair, so the list redraws once.
                if (dataToRemove.Count>0) {
                    cuesListView.RemoveObjects(dataToRemove);
                }

                if (dataToUpdate.Count>0) {
                    cuesListView.UpdateObjects(dataToUpdate);
                }

                if (dataToAdd.Count!=0) {
                    cuesListView.AddObjects(dataToAdd);
                }

                cuesListView.EndUpdate();
            }));

            UpdateCueTotals();
        }

        #endregion

        #region DMX List

        /// <summary>
        /// dmxColumns must be filled first, because SetUpDMXColumns finds columns in it by header
        /// text and DMXListClosing saves from it.
        /// </summary>
        private void DMXListLoad() {

            dmxColumns=new List<OLVColumn> { dmxUniverseColumn,dmxChannelColumn,dmxValueColumn,dmxNameColumn,dmxIgnitionColumn,dmxDurationColumn,
                                             dmxDescColumn,dmxPositionColumn };

            SetUpDMXColumns();
            // Any header-click sort ignores the clicked column and order and sorts with
            // SortCuesHelper.
            dmxListView.CustomSorter=delegate(OLVColumn column,SortOrder order) {
                dmxListView.ListViewItemSorter=new SortCuesHelper();
            };

            // Selections made elsewhere reach the DMX list through listDMXSelectionChanged.
            CueManager.Manager.cuesSelectionChanged+=listDMXSelectionChanged;

            // A 23x23 flat button is placed at the right edge inside the search box. Clearing the
            // text raises TextChanged, which resets the model filter.
            clearDMXSearchButton=new Button();
            clearDMXSearchButton.Size=new Size(23,23);
            clearDMXSearchButton.Location=new Point(dmxSearchTextBox.Width-clearDMXSearchButton.Width,0);
            clearDMXSearchButton.Cursor=Cursors.Default;
            clearDMXSearchButton.FlatStyle=FlatStyle.Flat;
            clearDMXSearchButton.FlatAppearance.BorderSize=0;

            clearDMXSearchButton.BackgroundImage=Resources.clear;
            clearDMXSearchButton.BackgroundImageLayout=ImageLayout.None;
            clearDMXSearchButton.Click+=clearDMXSearchPressed;
            dmxSearchTextBox.Control.Controls.Add(clearDMXSearchButton);
        }

        private void DMXListClosing() {

            Settings settings=Settings.Default;
            System.Collections.Specialized.StringCollection dmxColumnsCollection=new System.Collections.Specialized.StringCollection();

            // Columns are sorted with SortOLVColumnHelper before saving, so the stored order is
            // the one restored by SetUpDMXColumns. Each entry is "Text|visible|Width", for example
            // "Name|1|120".
            dmxColumns.Sort(new SortOLVColumnHelper());

            foreach (OLVColumn column in dmxColumns) {
                string columnCollectionString=column.Text+"|"+
                    (column.IsVisible ? "1":"0")+"|"+column.Width;
                dmxColumnsCollection.Add(columnCollectionString);
            }

            // Each column's filters go to its own setting through FillFilterSettings.
            // UpdateDMXListData reads them back with SetupColumnFilters when startingUp is set.
            settings.SettingDMXChildListColumns=dmxColumnsCollection;
            settings.DMXChildListUniverseFilters=FillFilterSettings(dmxUniverseColumn);
            settings.DMXChildListChannelFilters=FillFilterSettings(dmxChannelColumn);
            settings.DMXChildListValueFilters=FillFilterSettings(dmxValueColumn);
            settings.DMXChildListNameFilters=FillFilterSettings(dmxNameColumn);
            settings.DMXChildListStartTimeFilters=FillFilterSettings(dmxIgnitionColumn);
            settings.DMXChildListDurationFilters=FillFilterSettings(dmxDurationColumn);
            settings.DMXChildListDescFilters=FillFilterSettings(dmxDescColumn);
            settings.DMXChildListPositionFilters=FillFilterSettings(dmxPositionColumn);

            // Without Save the changes would last only for this run.
            settings.Save();
        }

        /// <summary>
        /// Rebuilds the layout from the "Text|visible|Width" entries. displayIndex grows only for
        /// entries whose text matches a column. For example, with "Universe|1|60", "Old|1|50",
        /// "Name|0|120", Universe gets index 0 and Name gets index 1 and is hidden.
        /// </summary>
        private void SetUpDMXColumns() {

            int displayIndex=0;

            dmxListView.Invoke(new MethodInvoker(delegate {

                OLVColumn lastVisibleColumn=null;

                foreach (string columnDefinition in Settings.Default.SettingDMXChildListColumns) {

                    string[] columnDefinitionData=columnDefinition.Split('|');

                    string columnName=columnDefinitionData.First();
                    // Only the exact text "1" means visible. First and Last give the text and the
                    // width, so an entry needs at least the three fields.
                    Boolean columnVisible=columnDefinitionData[1]=="1";
                    int columnWidth=int.Parse(columnDefinitionData.Last());

                    OLVColumn column=dmxColumns.Find(x => x.Text==columnName);

                    if (column!=null) {
                        column.LastDisplayIndex=displayIndex;
                        column.IsVisible=columnVisible;

                        if (column.IsVisible) {
                            lastVisibleColumn=column;
                        }

                        column.Width=columnWidth;
                        displayIndex++;
                    }
                }

                // The last visible column in saved order is set to stretch over the remaining
                // width. When no column is visible, none stretches.
                if (lastVisibleColumn!=null) {
                    lastVisibleColumn.FillsFreeSpace=true;
                }

                // RebuildColumns applies the IsVisible and LastDisplayIndex values set above.
                dmxListView.RebuildColumns();
            }));
        }

        /// <summary>
        /// Add needs a loaded show. Duplicate and edit need a single SelectedObject. Delete needs
        /// at least one selected object.
        /// </summary>
        private void SetDMXCommandsLook() {

            Boolean isItemSelected=dmxListView.SelectedObject!=null;
            Boolean multipleItemsSelected=dmxListView.SelectedObjects.Count>0;

            addDMXStripButton.Enabled=currentShow!=null;
            duplicateDMXStripButton.Enabled=isItemSelected;
            editDMXStripButton.Enabled=isItemSelected;
            deleteDMXStripButton.Enabled=multipleItemsSelected;

            newDMXMenuItem.Enabled=currentShow!=null;
            duplicateDMXMenuItem.Enabled=isItemSelected;
            editDMXMenuItem.Enabled=isItemSelected;
            deleteDMXMenuItem.Enabled=multipleItemsSelected;
        }

        /// <summary>
        /// Replaces the DMX rows with every DMX cue of the current show, restores the selection by
        /// index, and then sorts and recounts the totals.
        /// </summary>
        private void UpdateDMXListData() {
            dmxListView.Invoke(new MethodInvoker(delegate {
                dmxListView.BeginUpdate();
                updatingDMXData=true;

                List<CueDataClass> allCues=DatabaseManager.Instance.AllDMXCues(DataSyncManager.Instance.currentShow,false);

                // The index is taken only when the new data has rows. Otherwise the previous value
                // is kept.
                if (allCues.Count>0) {
                    selectedDMXIndex=dmxListView.SelectedIndex;
                }

                dmxListView.Objects=allCues;

                dmxListView.Update();
                // The index is reapplied only if it is in range. For example, index 5 with 3 rows
                // leaves the selection as it is. Index -1 always passes this test.
                if (selectedDMXIndex<allCues.Count) {
                    dmxListView.SelectedIndex=selectedDMXIndex;
                }

                if (dmxListView.SelectedObjects.Count>0) {
                    dmxListView.FocusedObject=dmxListView.SelectedObjects[0];
                }

                dmxListView.EndUpdate();

                dmxListView.Invalidate();
                dmxListView.Update();
                dmxListView.Refresh();

                if (startingUp) {

                    Settings settings=Settings.Default;

                    // The single | evaluates every SetupColumnFilters call even after one returns
                    // true. UpdateColumnFiltering then runs once if any column got a filter.
                    Boolean applyFilters=SetupColumnFilters(settings.DMXChildListUniverseFilters,dmxUniverseColumn) |
                                         SetupColumnFilters(settings.DMXChildListChannelFilters,dmxChannelColumn) |
                                         SetupColumnFilters(settings.DMXChildListValueFilters,dmxValueColumn) |
                                         SetupColumnFilters(settings.DMXChildListNameFilters,dmxNameColumn) |
                                         SetupColumnFilters(settings.DMXChildListStartTimeFilters,dmxIgnitionColumn) |
                                         SetupColumnFilters(settings.DMXChildListDurationFilters,dmxDurationColumn) |
                                         SetupColumnFilters(settings.DMXChildListDescFilters,dmxDescColumn) |
                                         SetupColumnFilters(settings.DMXChildListPositionFilters,dmxPositionColumn);

                    if (applyFilters) {
                        dmxListView.UpdateColumnFiltering();
                    }
                }

                // Through CustomSorter this sort uses SortCuesHelper. DoEvents lets pending window
                // messages run before the totals are counted.
                dmxListView.Sort(dmxUniverseColumn,SortOrder.Ascending);
                Application.DoEvents();
                UpdateDMXTotals();
            }));
        }

        /// <summary>
        /// An empty or null RecID opens the dialog in adding mode. duplicate reuses an existing
        /// RecID as the source. Only an OK result refreshes the stash list, the show duration, the
        /// show info and the cue order; a cancel changes nothing.
        /// </summary>
        private void OpenDMXEntry(string cueRecID,Boolean duplicate=false) {

            DMXEntryForm DMXEntry=new DMXEntryForm();
            DMXEntry.adding=cueRecID==null || cueRecID.Length==0;
            DMXEntry.duplicateRecord=duplicate;
            DMXEntry.cueRecID=cueRecID;

            if (DMXEntry.ShowDialog()==DialogResult.OK) {
                UpdateStashListData();
                currentShow.CalculateDuration();
                SetShowInfoLook();
                cueContainer.SortCues();
            }
        }

        private void DuplicateDMX() {
            if (dmxListView.SelectedItem!=null) {
                CueDataClass cue=(CueDataClass)dmxListView.SelectedItem.RowObject;
                OpenDMXEntry(cue.RecID,true);
            }
        }

        /// <summary>
        /// Falls back to lastSelectedDMXItem when nothing is selected. With neither, nothing
        /// happens.
        /// </summary>
        private void EditDMX() {

            OLVListItem item=dmxListView.SelectedItem;

            if (item==null) {
                item=lastSelectedDMXItem;
            }

            if (item!=null) {
                CueDataClass cue=(CueDataClass)item.RowObject;
                OpenDMXEntry(cue.RecID);
            }
        }

        /// <summary>
        /// Asks once, with the plural form for more than one row. Each cue is then marked deleted
        /// in the database, taken out of the cue container and removed from the list.
        /// </summary>
        private void DeleteDMXItems() {
            if (dmxListView.SelectedObjects.Count>0) {
                string question="Are you sure you want to delete the selected DMX item"+(dmxListView.SelectedItems.Count>1 ? "s?":"?");
                if (MessageBox.Show(question,"Delete DMX Items",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes) {

                    foreach (CueDataClass selectedCue in dmxListView.SelectedObjects) {

                        DatabaseManager.Instance.MarkCueDeleted(selectedCue);

                        cueContainer.RemoveCue(selectedCue);

                        dmxListView.RemoveObject(selectedCue);
                    }

                    // Deletions are pushed to sync only when DataSyncManager reports an internet
                    // connection.
                    if (DataSyncManager.Instance.internetAvailable) {
                        DataSyncManager.Instance.CheckForUpdatedCues();
                    }

                    // After all removals, the container is sorted and its gaps are updated before
                    // the show duration and info are recalculated.
                    cueContainer.SortCues();
                    cueContainer.UpdateEmptySpaces();
                    currentShow.CalculateDuration();
                    SetShowInfoLook();
                    UpdateStashListData();
                }
            }
        }

        /// <summary>
        /// Builds report rows from GetDMXListingReportData and shows the embedded RDLC report
        /// without blocking the form.
        /// </summary>
        private void PrintDMXListingReport() {

            List<object> reportRows=new List<object>();

            foreach (CueListingDataClass cue in GetDMXListingReportData()) {
                reportRows.Add(cue);
            }

            ReportViewerForm reportViewer=new ReportViewerForm();

            reportViewer.reportTitle="DMX Listing Report";
            reportViewer.reportDataSource="CueDataSet";
            reportViewer.reportResource="ZalbeRel.Reporting.CueListingReport.rdlc";
            // Each Show flag is the text of the negated IsVisible of the matching cue list column.
            // For example, a visible angle column gives "False".
            reportViewer.parameters=new ReportParameter[]{
                new ReportParameter("ReportName","Cue Listing Report"),
                new ReportParameter("ShowIgnitionTime",(!cueIgnitionTimeColumn.IsVisible).ToString()),
                new ReportParameter("ShowBreakTime",(!cueBreakTimeColumn.IsVisible).ToString()),
                new ReportParameter("ShowDuration",(!cueDurationColumn.IsVisible).ToString()),
                new ReportParameter("ShowDelay",(!cueDelayColumn.IsVisible).ToString()),
                new ReportParameter("ShowCaliber",(!cueCaliberColumn.IsVisible).ToString()),
                new ReportParameter("ShowAngle",(!cueAngleColumn.IsVisible).ToString()),
                new ReportParameter("ShowPosition",(!cuePositionColumn.IsVisible).ToString())
            };
            reportViewer.reportRows=reportRows;

            reportViewer.Show();
        }

        /// <summary>
        /// Wraps each cue in dmxListView.Objects that IncludeCueItem accepts as a
        /// CueListingDataClass, keeping list order.
        /// </summary>
        private List<CueListingDataClass> GetDMXListingReportData() {

            List<CueListingDataClass> reportData=new List<CueListingDataClass>();

            foreach (CueDataClass cue in dmxListView.Objects) {
                if (IncludeCueItem(cue)) {
                    CueListingDataClass reportItem=new CueListingDataClass(cue);
                    reportData.Add(reportItem);
                }
            }

            return reportData;
        }

        #endregion

        #region Sound External Events

        /// <summary>
        /// Toggles the search box, the list and the four edit strip buttons together; the print
        /// button is not touched.
        /// </summary>
        public void DMXShowHide(Boolean show) {
            dmxSearchTextBox.Visible=show;
            dmxListView.Visible=show;
            addDMXStripButton.Visible=show;
            duplicateDMXStripButton.Visible=show;
            editDMXStripButton.Visible=show;
            deleteDMXStripButton.Visible=show;
        }

        #endregion

        #region ToolStripButton Events

        /// <summary>
        /// A null RecID opens the dialog in adding mode; the menu handlers below call the same
        /// methods.
        /// </summary>
        private void addDMXStripButton_Click(object sender,EventArgs e) {
            OpenDMXEntry(null);
        }

        private void duplicateDMXStripButton_Click(object sender,EventArgs e) {
            DuplicateDMX();
        }

        private void editDMXStripButton_Click(object sender,EventArgs e) {
            EditDMX();
        }

        private void deleteDMXStripButton_Click(object sender,EventArgs e) {
            DeleteDMXItems();
        }

        private void printDMXListingStripButton_Click(object sender,EventArgs e) {
            PrintDMXListingReport();
        }

        #endregion

        #region System.Windows.Forms.ToolStrip MenuItem Events

        private void newDMXMenuItem_Click(object sender,EventArgs e) {
            OpenDMXEntry(null);
        }

        private void duplicateDMXMenuItem_Click(object sender,EventArgs e) {
            DuplicateDMX();
        }

        private void editDMXMenuItem_Click(object sender,EventArgs e) {
            EditDMX();
        }

        private void deleteDMXMenuItem_Click(object sender,EventArgs e) {
            DeleteDMXItems();
        }

        private void printDMXListingMenuItem_Click(object sender,EventArgs e) {
            PrintDMXListingReport();
        }

        #endregion

        #region Cue List View Event Handlers

        private void dmxListViewProcessSelection(CueDataClass cue) {
        }

        /// <summary>
        /// Expands the user's rows through CueManager.FullCueSelection and selects every list
        /// object with a matching RecID. It then reports that selection to CueManager for the cue
        /// area. While a script runs or is paused, the user's selection is first cleared.
        /// </summary>
        private void dmxListView_SelectionChanged(object sender,EventArgs e) {
            if (ignoreDMXListSelectionChange) {
                ignoreDMXListSelectionChange=false;
                return;
            }

            lastSelectedDMXItem=dmxListView.SelectedItem;

            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused) {
                dmxListView.SelectedObjects=new List<object>();
            }

            SetDMXCommandsLook();

            List<CueDataClass> rowSelectedCues=new List<CueDataClass>();

            foreach (CueDataClass cue in dmxListView.SelectedObjects) {
                rowSelectedCues.Add(cue);
            }

            List<CueDataClass> selectedCues=CueManager.Manager.FullCueSelection(rowSelectedCues);

            // Set before SelectedObjects is assigned below, so the SelectionChanged that
            // assignment raises returns early.
            ignoreDMXListSelectionChange=true;

            List<CueDataClass> selectedItems=new List<CueDataClass>();

            // The list's own instances are collected, because the view selects the objects it
            // holds, not copies with the same RecID.
            foreach (CueDataClass cue in dmxListView.Objects) {
                CueDataClass existingCue=selectedCues.FirstOrDefault(x => x.RecID==cue.RecID);
                if (existingCue!=null) {
                    selectedItems.Add(cue);
                }
            }

            dmxListView.Focus();
            dmxListView.SelectedObjects=selectedItems;

            CueManager.Manager.SetSelectedCues(selectedItems,UpdateCueInterface.CueArea);
        }

        /// <summary>
        /// Editing by double-click is blocked while a script runs or is paused.
        /// </summary>
        private void dmxListView_MouseDoubleClick(object sender,MouseEventArgs e) {
            if (!ScriptSyncManager.Manager.scriptRunning && !ScriptSyncManager.Manager.scriptPaused) {
                EditDMX();
            }
        }

        /// <summary>
        /// SynchronizingObject makes this run on the form's thread. It skips the count when one is
        /// still in progress.
        /// </summary>
        public void dmxListViewFilterUpdatedTimerFired(Object source,ElapsedEventArgs e) {
            if (finishedCalculatingDMXTotals && !updatingDMXTotals) {
                UpdateDMXTotals();
            }
        }

        private void dmxListView_Filter(object sender,FilterEventArgs e) {
            // A count still running is for the old filter: it is aborted, and the timer below
            // counts again.
            if (!finishedCalculatingDMXTotals) {
                finishedCalculatingDMXTotals=true;

                if (dmxBackgroundWorker!=null) {
                    dmxBackgroundWorker.DoWork-=new System.ComponentModel.DoWorkEventHandler(dmxBackgroundWorker_DoWork);
                    dmxBackgroundWorker.RunWorkerCompleted-=new System.ComponentModel.RunWorkerCompletedEventHandler(dmxBackgroundWorker_RunWorkerCompleted);
                    dmxBackgroundWorker.Abort();
                    dmxBackgroundWorker.Dispose();
                    dmxBackgroundWorker=null;
                }

                updatingDMXTotals=false;
            }

            // Each filter pass starts a one-shot timer in place of the last one. Totals are
            // recalculated 1000 ms later on the window's thread (SynchronizingObject).
            dmxListViewFilterTimer?.Dispose();
            dmxListViewFilterTimer=new System.Timers.Timer(1000);
            dmxListViewFilterTimer.SynchronizingObject=this;
            dmxListViewFilterTimer.Elapsed+=dmxListViewFilterUpdatedTimerFired;
            dmxListViewFilterTimer.AutoReset=false;
            dmxListViewFilterTimer.Start();
        }

        /// <summary>
        /// TextMatchFilter.Contains keeps rows whose text contains the search string. Each change
        /// raises the Filter event, which restarts the totals timer.
        /// </summary>
        private void dmxSearchTextBox_TextChanged(object sender,EventArgs e) {
            dmxListView.ModelFilter=TextMatchFilter.Contains(dmxListView,dmxSearchTextBox.Text);
        }

        private void clearDMXSearchPressed(object sender,EventArgs e) {
            dmxSearchTextBox.Clear();
        }

        /// <summary>
        /// Rows are recolored only while a script runs or is paused: status 1 orange, status 2
        /// light gray, any other white. At other times the colors are left as they are.
        /// </summary>
        private void dmxListView_FormatRow(object sender,FormatRowEventArgs e) {
            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused) {
                CueDataClass fireCue=(CueDataClass)e.Model;
                if (fireCue.Status==1) {
                    e.Item.BackColor=Color.Orange;
                } else if (fireCue.Status==2) {
                    e.Item.BackColor=Color.FromArgb(255,Color.LightGray);
                } else {
                    e.Item.BackColor=Color.White;
                }
            }
  }

        /// <summary>
        /// Left and Right are passed on to cueContainer after the form's own OnKeyUp has run.
        /// </summary>
        private void dmxListView_KeyUp(object sender,KeyEventArgs e) {

            base.OnKeyUp(e);

            if (e.KeyCode==Keys.Right || e.KeyCode==Keys.Left) {
                cueContainer.SendKey(e);
            }
        }

        /// <summary>
        /// Acts only for List or Both. For each cue found in the list by RecID, it copies the
        /// ignition time, recomputes the break time and timestamp, and collects the cue. It then
        /// refreshes and resorts those rows and passes them to DelayedSave, even when none matched.
        /// </summary>
        public void listDMXUpdated(List<CueDataClass> cues,UpdateCueInterface cueInterface) {

            if (cueInterface!=UpdateCueInterface.List && cueInterface!=UpdateCueInterface.Both) {
                return;
            }

            dmxListView.Invoke(new MethodInvoker(delegate {

                List<CueDataClass> objectsToUpdate=new List<CueDataClass>();
                using (List<CueDataClass>.Enumerator enumerator=cues.GetEnumerator()) {
                    while (enumerator.MoveNext()) {
                        CueDataClass cue=enumerator.Current;
                        CueDataClass updateCue=dmxListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID==cue.RecID);
                        if (updateCue!=null) {
                            updateCue.IgnitionTime=cue.IgnitionTime;
                            updateCue.CalculateBreakTime();
                            updateCue.RefreshTimestamp();
                            objectsToUpdate.Add(updateCue);
                        }
                    }
                }

                if (objectsToUpdate.Count>0) {
                    dmxListView.RefreshObjects(objectsToUpdate);
                    dmxListView.Sort();
                }

                DelayedSave(objectsToUpdate);
            }));
        }

        /// <summary>
        /// Mirrors a selection made elsewhere. The list is cleared, then each cue found by RecID is
        /// selected and scrolled into view. If none is found, the selection stays empty.
        /// </summary>
        private void listDMXSelectionChanged(List<CueDataClass> selectedCues,UpdateCueInterface cueInterface) {

            if (cueInterface!=UpdateCueInterface.List && cueInterface!=UpdateCueInterface.Both) {
                return;
            }

            // Set before Invoke so any SelectionChanged raised by this code returns early.
            ignoreDMXListSelectionChange=true;

            // Any exception from Invoke or from the delegate is caught and dropped here.
            try {
                dmxListView.Invoke(new MethodInvoker(delegate {

                    dmxListView.SelectedObjects=null;
                    Boolean searchSelected=false;

                    foreach (CueDataClass cue in selectedCues) {
                        CueDataClass updateCue=dmxListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID==cue.RecID);
                        if (updateCue!=null) {
                            searchSelected=true;
                            dmxListView.SelectObject(updateCue);
                            dmxListView.EnsureVisible(dmxListView.IndexOf(updateCue));
                        }
                    }

                    if (!searchSelected) {
                        dmxListView.SelectedObjects.Clear();
                    }

                    dmxListView.Invalidate();
                    SetCueAlignmentLook();
                }));
            } catch {

            }
        }

        /// <summary>
        /// A cell edit makes the edited row the only selection and reports it to CueManager, using
        /// the same flag guard as SelectionChanged.
        /// </summary>
        private void dmxListView_CellEditStarting(object sender,CellEditEventArgs e) {

            if (ignoreDMXListSelectionChange) {
                ignoreDMXListSelectionChange=false;
                return;
            }

            lastSelectedDMXItem=e.ListViewItem;

            if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused) {
                dmxListView.SelectedObjects=new List<object>();
            }

            List<CueDataClass> rowSelectedCues=new List<CueDataClass> {
                (CueDataClass)e.RowObject
            };

            ignoreDMXListSelectionChange=true;

            dmxListView.Focus();
            dmxListView.SelectedObjects=rowSelectedCues;

            SetDMXCommandsLook();

            CueManager.Manager.SetSelectedCues(rowSelectedCues,UpdateCueInterface.CueArea);

            // Time columns get timeTextBox_KeyPress on their text editor. Numeric columns get a
            // range: 0 to 255 for the value column, 1 to 512 for universe and channel.
            if (e.Column==dmxIgnitionColumn || e.Column==dmxDurationColumn) {
                TextBox tb=(TextBox)e.Control;
                tb.KeyPress+=new KeyPressEventHandler(timeTextBox_KeyPress);
            } else
                if (e.Column==dmxUniverseColumn || e.Column==dmxChannelColumn || e.Column==dmxValueColumn) {
                    IntUpDown numtb=(IntUpDown)e.Control;
                    if (e.Column==dmxValueColumn) {
                        numtb.Minimum=0;
                        numtb.Maximum=255;
                    } else {
                        numtb.Minimum=1;
                        numtb.Maximum=512;
                    }
                    // Selects the first four characters of the editor's text.
                    numtb.Select(0,4);
                }
        }

        /// <summary>
        /// For time columns the editor is passed to FixTimeField before the edit is accepted.
        /// </summary>
        private void dmxListView_CellEditValidating(object sender,CellEditEventArgs e) {

            if (e.Column==dmxIgnitionColumn || e.Column==dmxDurationColumn) {
                TextBox tb=(TextBox)e.Control;
                FixTimeField(tb);
            }
        }

        #endregion

    }
}
