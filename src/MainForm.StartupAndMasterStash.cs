/*
 * Handles startup and shutdown of the main window, saving and restoring its layout, merging
 * changed cues into the DMX list, and the master stash search panel. At startup the constructor
 * makes the local folders, upgrades settings and wires the search clear buttons. Load restores the
 * layout and loads each list. Shown waits 500 ms on a background task, then marshals Startup onto
 * the UI thread. Startup signs in or shows the welcome screen, and CompleteStartup then opens the
 * database, starts sync checking and connects the sockets. A master stash search runs
 * asynchronously and its results come back through the searchMasterResults event, which
 * MasterStashListLoad subscribes and MasterStashListClosing unsubscribes. Selected master rows
 * become local stash items that feed the cue, step and replace operations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Specialized;
using ZalbeRel.DataModel;
using Google.Cloud.Firestore;
using BrightIdeasSoftware;
using ZalbeRel.Managers;
using ZalbeRel.Database;
using ZalbeRel.DataSync;
using ZalbeRel.Network;
using RestSharp.Deserializers;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        #region "Update Lists Data"
        /// <summary>
        /// Merges a batch of changed cues into the DMX list instead of reloading it. Each changed
        /// cue is matched to a shown row by RecID. A cue that belongs in the view is copied into
        /// its shown row, or added if it is not shown. A shown cue that no longer belongs is
        /// removed. For example, a shown cue now marked WasDeleted is removed, and an unshown cue
        /// that passes IncludeDMX is added.
        /// </summary>
        private void UpdateDMXListDataChanged(List<CueDataClass> changedList)
        {
            currentShow = DataSyncManager.Instance.currentShow;
            CalculateScriptSize();

            // Control.Invoke runs the block on the UI thread and waits for it, so UpdateDMXTotals
            // below sees the finished list.
            dmxListView.Invoke(new MethodInvoker(() =>
            {
                dmxListView.BeginUpdate();

                List<CueDataClass> addCues = new List<CueDataClass>();
                List<CueDataClass> rmCues = new List<CueDataClass>();
                List<CueDataClass> modCues = new List<CueDataClass>();

                // Snapshot of the rows currently shown, used for the RecID lookups. Objects is
                // null when nothing has been loaded, which leaves the snapshot empty, so every
                // changed cue counts as not shown.
                List<CueDataClass> shownCues = new List<CueDataClass>();
                if (dmxListView.Objects != null)
                {
                    foreach (CueDataClass c in dmxListView.Objects)
                    {
                        shownCues.Add(c);
                    }
                }

                foreach (CueDataClass cue in changedList)
                {
                    // A shown row with a null RecID never matches, so a changed cue whose RecID is
                    // null is handled as not shown.
                    CueDataClass shownCue = shownCues.FirstOrDefault(x => x.RecID != null && x.RecID == cue.RecID);
                    bool inList = shownCue != null;
                    // A cue belongs in the view only if it passes IncludeDMX and RefreshCue
                    // returns a cue for it. Because && short-circuits, RefreshCue is only called
                    // for cues that pass the filter.
                    bool inView = IncludeDMX(cue) && DatabaseManager.Instance.RefreshCue(cue) != null;
                    // Deleted cues never count as in view, so a shown deleted cue falls through to
                    // the removal branch below.
                    inView = inView && !cue.WasDeleted;
                    if (inList)
                    {
                        if (inView)
                        {
                            if (cue.WasDeleted)
                            {
                                rmCues.Add(shownCue);
                            }
                            else
                            {
                                // The shown instance is kept and overwritten from the changed cue,
                                // so UpdateObjects refreshes the existing row instead of swapping
                                // in a new object.
                                shownCue.CopyFrom(cue);
                                modCues.Add(shownCue);
                            }
                        }
                        else
                        {
                            rmCues.Add(shownCue);
                        }
                    }
                    else
                    {
                        if (inView)
                        {
                            addCues.Add(cue);
                        }
                    }
                }

                // The three lists never share a cue, because each changed cue lands in at most one
                // of them. Empty lists are skipped so the view is only touched for real changes.
                if (rmCues.Count > 0)
                {
                    dmxListView.RemoveObjects(rmCues);
                }
                if (modCues.Count > 0)
                {
                    dmxListView.UpdateObjects(modCues);
                }
                if (addCues.Count > 0)
                {
                    dmxListView.AddObjects(addCues);
                }

                dmxListView.EndUpdate();
            }));

            UpdateDMXTotals();
        }
        #endregion

        #region "Stash Management"
        /// <summary>
        /// Subscribes to search results and builds the list of columns that saved settings can
        /// match by header text. MasterStashListClosing removes the subscription, so the two calls
        /// must stay paired.
        /// </summary>
        private void MasterStashListLoad()
        {
            MasterStashManager.Manager.searchMasterResults += SearchMasterResults;

            masterStashColumns = new List<OLVColumn>() { masterStashNameColumn, masterStashDurationColumn, masterStashDelayColumn, masterStashShotsColumn, masterStashDescColumn, masterStashUPCColumn, masterStashManufacturerColumn, masterStashCaliberColumn };

            SetUpMasterStashColumns();
        }

        /// <summary>
        /// Applies the saved column layout, where each setting entry is split on '|' into name,
        /// visible flag and width, such as "Name|1|120". Columns are placed in the order their
        /// entries appear in the settings. The last visible one is stretched to fill the remaining
        /// width.
        /// </summary>
        private void SetUpMasterStashColumns()
        {
            int displayIndex = 0;
            masterStashListView.Invoke(new MethodInvoker(() =>
            {
                OLVColumn fillFreeColumn = null;
                foreach (string columnString in Properties.Settings.Default.SettingChildMasterStashListColumns)
                {
                    string[] columnStrings = columnString.Split('|');
                    string columnName = columnStrings.First();
                    // Only the exact string "1" makes a column visible; any other value hides it.
                    bool isVisible = columnStrings[1] == "1";
                    // The width is taken from the last field, and int.Parse throws a
                    // FormatException if that field is not a number.
                    int columnWidth = int.Parse(columnStrings.Last());

                    // Entries whose name matches no column header are skipped and do not advance
                    // displayIndex, so the matched columns stay numbered without gaps.
                    OLVColumn column = masterStashColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = isVisible;
                        if (column.IsVisible)
                        {
                            // After the loop this holds the last visible matched column in
                            // settings order, and that column takes FillsFreeSpace.
                            fillFreeColumn = column;
                        }
                        column.Width = columnWidth;
                        displayIndex++;
                    }
                }
                if (fillFreeColumn != null)
                {
                    fillFreeColumn.FillsFreeSpace = true;
                }
                // RebuildColumns applies the new IsVisible and display index values to the list's
                // actual columns.
                masterStashListView.RebuildColumns();
            }));
        }

        /// <summary>
        /// Removes the search subscription and saves the current sort column and direction. With no
        /// sort column, the previously saved sort values are kept, though settings are still saved.
        /// </summary>
        private void MasterStashListClosing()
        {
            MasterStashManager.Manager.searchMasterResults -= SearchMasterResults;

            Properties.Settings settings = Properties.Settings.Default;

            if (masterStashListView.PrimarySortColumn != null)
            {
                // The column index is stored as a byte, which holds it while it is under 256.
                settings.MasterChildListSortColumn = (byte)masterStashListView.PrimarySortColumn.Index;
                settings.MasterChildListSortAscending = masterStashListView.PrimarySortOrder == SortOrder.Ascending;
            }
            settings.Save();
        }

        /// <summary>
        /// Enables each master stash command from the current selections. Commands for exactly one
        /// row test itemSelected alone; those that accept several rows also accept itemsSelected.
        /// Every command that creates or replaces show content also needs a current show.
        /// </summary>
        private void SetMasterStashCommandsLook()
        {
            bool itemSelected = masterStashListView.SelectedObject != null;
            bool itemsSelected = masterStashListView.SelectedObjects.Count > 0;
            // "Active" here means a row is selected in the cue or step list, not that its tab is
            // on screen.
            bool cuesTabActive = cuesListView.SelectedObject != null || cuesListView.SelectedObjects.Count > 0;
            bool stepTabActive = stepsListView.SelectedObject != null || stepsListView.SelectedObjects.Count > 0;



            addStashStripButton.Enabled = itemSelected || itemsSelected;
            editStashStripButton.Enabled = itemSelected;
            createCueStashStripButton.Enabled = (itemSelected || itemsSelected) && currentShow != null;
            createCueStashEndStripButton.Enabled = (itemSelected || itemsSelected) && currentShow != null;
            addStepFromStashStripButton.Enabled = (itemSelected || itemsSelected) && currentShow != null;
            addStepCueFromStashStripButton.Enabled = (itemSelected || itemsSelected) && stepTabActive && currentShow != null;
            replaceFireworkStripButton.Enabled = itemSelected && (cuesTabActive || stepTabActive) && currentShow != null;
            newStashMenuItem.Enabled = itemSelected || itemsSelected;
            editStashMenuItem.Enabled = itemSelected;
            createCueMenuItem.Enabled = (itemSelected || itemsSelected) && currentShow != null;
            createCueAtEndMenuItem.Enabled = (itemSelected || itemsSelected) && currentShow != null;
            addStepFromStashMenuItem.Enabled = (itemSelected || itemsSelected) && currentShow != null;
            addStepCueFromStashMenuItem.Enabled = (itemSelected || itemsSelected) && stepTabActive && currentShow != null;
            replaceFireworkMenuItem.Enabled = itemSelected && (cuesTabActive || stepTabActive) && currentShow != null;
        }

        /// <summary>
        /// Hiding only hides the list; all button and menu visibility is set only when showing.
        /// </summary>
        public void MasterStashShowHide(bool show)
        {
            masterStashListView.Visible = show;
            if (show)
            {
                bool showAtTimeline = currentItemTab == ItemTab.Cues;
                // SearchMasterForText does nothing while this flag is set, so restoring the saved
                // text neither starts a search nor empties the list.
                ignoreMasterSearch = true;
                stashSearchTextBox.Text = masterSearchText;
                ignoreMasterSearch = false;
                addStashStripButton.Visible = show;
                stashStripSeparator.Visible = show;
                // Timeline cue commands show only on the Cues tab, and step commands only on the
                // Steps tab. Replace shows on every tab except DMX.
                createCueStashStripButton.Visible = show && showAtTimeline;
                createCueStashEndStripButton.Visible = show && showAtTimeline;
                addStepFromStashStripButton.Visible = show && currentItemTab == ItemTab.Steps;
                addStepCueFromStashStripButton.Visible = show && currentItemTab == ItemTab.Steps;
                replaceFireworkStripButton.Visible = show && currentItemTab != ItemTab.DMX;
                // Duplicate, delete, print and the stock labels stay hidden for master stash rows.
                duplicateStashStripButton.Visible = false;
                editStashStripButton.Visible = show;
                deleteStashStripButton.Visible = false;
                printStashStripButton.Visible = false;

                duplicateStashMenuItem.Visible = false;
                editStashMenuItem.Visible = show;
                deleteStashMenuItem.Visible = false;
                printStashMenuItem.Visible = false;
                createCueMenuItem.Visible = show && showAtTimeline;
                createCueAtEndMenuItem.Visible = show && showAtTimeline;
                addStepFromStashMenuItem.Visible = show && currentItemTab == ItemTab.Steps;
                addStepCueFromStashMenuItem.Visible = show && currentItemTab == ItemTab.Steps;
                replaceFireworkMenuItem.Visible = show && currentItemTab != ItemTab.DMX;
                stashTotalStockLabel.Visible = false;
                stashTotalAvailableLabel.Visible = false;
            }
            
        }

        /// <summary>
        /// Fetches the full online record by RecID before showing the editor, because the list rows
        /// are MasterStashDataClass objects, not the online type the form edits. On OK the edited
        /// record is copied back into the matching list row. The using block disposes the dialog.
        /// </summary>
        private async void OpenMasterStashEntry(string stashItemRecID)
        {
            using (MasterStashEntryForm popUp = new MasterStashEntryForm())
            {
                popUp.stashItem = await DataSyncManager.Instance.OnlineMasterStashByID(stashItemRecID);

                DialogResult result = popUp.ShowDialog();
                if (result == DialogResult.OK)
                {
                    OnlineMasterStashDataClass editedMasterStashItem = popUp.stashItem;
                    popUp.Close();

                    UpdateMasterStashInList(editedMasterStashItem);
                }
            }
        }

        /// <summary>
        /// Finds the shown row with the same RecID, overwrites it, redraws it and re-sorts the
        /// list, since the edited fields may change its sort position. If the item is not in the
        /// current search results, nothing changes.
        /// </summary>
        private void UpdateMasterStashInList(OnlineMasterStashDataClass onlineMasterStash)
        {
            masterStashListView.Invoke(new MethodInvoker(delegate ()
            {
                MasterStashDataClass msItem = masterStashListView.Objects.Cast<MasterStashDataClass>().FirstOrDefault(x => x.RecID == onlineMasterStash.RecID);
                if (msItem != null)
                {
                    msItem.CopyFrom(onlineMasterStash);
                    masterStashListView.RefreshObject(msItem);
                    masterStashListView.Sort();
                }
            }));
        }

        /// <summary>
        /// Only the row under SelectedItem is edited; with no selection nothing happens.
        /// </summary>
        private void EditMasterStashItem()
        {
            if (masterStashListView.SelectedItem != null)
            {
                MasterStashDataClass masterStashItem = (MasterStashDataClass)masterStashListView.SelectedItem.RowObject;

                OpenMasterStashEntry(masterStashItem.RecID);
            }
        }

        /// <summary>
        /// Each selected master row is first turned into a local stash item, then one cue is
        /// created per stash item in selection order. With atTimeline the cue is placed at
        /// currentTime; otherwise -1 is passed in place of a time. The timeline and cue list are
        /// then refreshed with only the new cues.
        /// </summary>
        private void CreateCueItemFromMasterStashItems(bool atTimeline)
        {
            List<StashItemDataClass> newStashItems = new List<StashItemDataClass>();
            foreach (MasterStashDataClass masterStashItem in masterStashListView.SelectedObjects)
            {
                StashItemDataClass stashItem = DatabaseManager.Instance.AddStashItemFromMasterStash(masterStashItem);
                newStashItems.Add(stashItem);
            }

            List<CueDataClass> newCues = new List<CueDataClass>();
            foreach (StashItemDataClass sItem in newStashItems)
            {
                if (atTimeline)
                {
                    newCues.Add(DatabaseManager.Instance.AddNewCue(sItem, currentTime));

                }
                else
                {
                    newCues.Add(DatabaseManager.Instance.AddNewCue(sItem, -1));
                }
            }

            SetupTimelineFromCues(newCues, false);
            RefreshCues(newCues);
        }

        /// <summary>
        /// Returns one stash item per selected master row, in selection order; an empty selection
        /// gives an empty list.
        /// </summary>
        private List<StashItemDataClass> StashItemsFromSelectedMasterStash()
        {
            List<StashItemDataClass> newStashItems = new List<StashItemDataClass>();
            foreach (MasterStashDataClass masterStashItem in masterStashListView.SelectedObjects)
            {
                StashItemDataClass stashItem = DatabaseManager.Instance.AddStashItemFromMasterStash(masterStashItem);
                newStashItems.Add(stashItem);
            }
            return newStashItems;
        }

        private void AddStepFromMasterStashItems()
        {
            AddStepFromStashItems(StashItemsFromSelectedMasterStash());
        }

        private void AddStepCueFromMasterStashItems()
        {
            AddStepCueItemFromStashItems(StashItemsFromSelectedMasterStash());
        }

        /// <summary>
        /// Uses the first selected row. SetMasterStashCommandsLook enables the replace commands
        /// only when SelectedObject is set.
        /// </summary>
        private void ReplaceCueItemFromMasterStash()
        {
            MasterStashDataClass masterStashItem = masterStashListView.SelectedObjects[0] as MasterStashDataClass;
            StashItemDataClass stashItem = DatabaseManager.Instance.AddStashItemFromMasterStash(masterStashItem);
            ReplaceCueItemFromStashItem(stashItem);
        }

        /// <summary>
        /// Only the first selected row is added, even when several are selected. The stash list is
        /// then reloaded and a sync check for updated stash items is started.
        /// </summary>
        private void AddMasterStashToStash()
        {
            MasterStashDataClass masterStashItem = masterStashListView.SelectedObjects[0] as MasterStashDataClass;
            StashItemDataClass stashItem = DatabaseManager.Instance.AddStashItemFromMasterStash(masterStashItem);
            UpdateStashListData();
            DataSyncManager.Instance.CheckForUpdatedStashItems();
        }

        private void masterStashListView_SelectionChanged(object sender, EventArgs e)
        {
            SetMasterStashCommandsLook();
        }

        /// <summary>
        /// The awaited search returns nothing here; its results arrive through the
        /// searchMasterResults event handled by SearchMasterResults.
        /// </summary>
        private async void SearchMaster(string searchText)
        {
            await MasterStashManager.Manager.SearchMasterStashAsync(searchText);
        }

        /// <summary>
        /// Stores the text before the length check, so MasterStashShowHide can restore even short
        /// text. It searches only when the text has more than two characters. For example, "ab"
        /// empties the list and "abc" starts a search.
        /// </summary>
        private void SearchMasterForText(String searchText)
        {
            if (!ignoreMasterSearch)
            {
                masterSearchText = searchText;
                if (searchText.Count() > 2)
                {
                    SearchMaster(searchText);
                }
                else
                {
                    EmptyMasterStashList();
                }
            }
        }

        /// <summary>
        /// Replaces the list with the new results, then re-applies the saved sort column and
        /// direction. The event may be raised off the UI thread, which is why Invoke is used.
        /// </summary>
        private void SearchMasterResults(List<MasterStashDataClass> results)
        {
            masterStashListView.Invoke(new MethodInvoker(() =>
            {
                masterStashListView.Objects = results;
                Properties.Settings settings = Properties.Settings.Default;
                OLVColumn column = masterStashListView.GetColumn(settings.MasterChildListSortColumn);
                masterStashListView.Sort(column, settings.MasterChildListSortAscending ? SortOrder.Ascending : SortOrder.Descending);
            }));
        }

        /// <summary>
        /// Setting Objects to null clears every row from the list.
        /// </summary>
        private void EmptyMasterStashList()
        {
            masterStashListView.Invoke(new MethodInvoker(() =>
            {
                masterStashListView.Objects = null;
            }));
        }
        /// <summary>
        /// The box is cleared while ignoreMasterSearch is set, so the text change cannot trigger
        /// SearchMasterForText. The saved text and the list are then cleared directly.
        /// </summary>
        private void ClearMasterSearch()
        {
            ignoreMasterSearch = true;
            stashSearchTextBox.Clear();
            masterSearchText = "";
            ignoreMasterSearch = false;
            EmptyMasterStashList();
        }
        #endregion

        #region "Properties"
        private Label mover = new Label();

        private bool updatingCuesData = false;
        private bool updatingCueTotals = false;
        private bool finishedCalculatingCueTotals = false;
        private bool cueTotalCalculationErrored = false;
        private bool ignoreCueFilterChange = false;

        private bool updatingDMXData = false;
        private bool updatingDMXTotals = false;
        private bool finishedCalculatingDMXTotals = false;
        private bool dmxTotalCalculationErrored = false;

        /// <summary>
        /// Set while code itself changes the stash search box, to keep SearchMasterForText from
        /// reacting.
        /// </summary>
        private bool ignoreMasterSearch = false;

        /// <summary>
        /// Reads and writes the show held by DataSyncManager, so an assignment here changes the
        /// show the sync manager works with.
        /// </summary>
        private ShowDataClass currentShow
        {
            get { return DataSyncManager.Instance.currentShow; }
            set { DataSyncManager.Instance.currentShow = value;}
        }

        /// <summary>
        /// True until UpdateData first finishes.
        /// </summary>
        private bool startingUp = true;

        ItemTab currentItemTab = ItemTab.Cues;
        StashTab currentStashTab = StashTab.Stash;

        /// <summary>
        /// Shorthand for the default settings instance used throughout the form.
        /// </summary>
        Properties.Settings settings { get { return Properties.Settings.Default; } }

        private System.ComponentModel.IContainer components = null;

        #endregion      

        /// <summary>
        /// CreateDirectory makes any missing parent folders and does nothing for folders that
        /// already exist. The app folder, with Settings, Database and Music under it, is created
        /// inside the user's Personal folder.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel"))
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel");

            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel\Settings"))
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel\Settings");

            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel\Database"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel\Database");
            }

            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel\Music"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ZalbeRel\Music");
            }           


            // Upgrade copies user settings over from a previous install. The cue field list is
            // then made to start with a "Module|0" entry, inserted at the front only if its first
            // entry is not already Module. The insert changes the collection held by the settings,
            // and Save writes it along with version 2 and the cleared CallUpgrade flag.
            if (settings.CallUpgrade || settings.SettingsVersion < 1)
            {
                settings.Upgrade();
                StringCollection cueListColumns = settings.SettingShowCueFields;
                String[] columnStrings = cueListColumns[0].Split('|');
                if (columnStrings.First() != "Module")
                {
                    cueListColumns.Insert(0, "Module|0");
                }
                settings.CallUpgrade = false;
                settings.SettingsVersion = 2;
                settings.Save();
            } 
            
            DatabaseManager.Instance.dataChanged += dataChanged;

            // Each clear button is a borderless 23 by 23 flat button placed inside its search box
            // at x = box width minus 23, so it sits at the right edge.
            clearItemSearchButton = new Button();
            clearItemSearchButton.Size = new Size(23, 23);
            clearItemSearchButton.Location = new System.Drawing.Point(itemSearchTextBox.Width - clearItemSearchButton.Width, 0);
            clearItemSearchButton.Cursor = Cursors.Default;
            clearItemSearchButton.FlatStyle = FlatStyle.Flat;
            clearItemSearchButton.FlatAppearance.BorderSize = 0;
            clearItemSearchButton.BackgroundImage = Properties.Resources.clear;
            clearItemSearchButton.BackgroundImageLayout = ImageLayout.None;
            clearItemSearchButton.Click += new EventHandler(clearItemsSearchPressed);
            itemSearchTextBox.Control.Controls.Add(clearItemSearchButton);

            clearSearchButton = new Button();
            clearSearchButton.Size = new Size(23, 23);
            clearSearchButton.Location = new System.Drawing.Point(stashSearchTextBox.Width - clearSearchButton.Width, 0);
            clearSearchButton.Cursor = Cursors.Default;
            clearSearchButton.FlatStyle = FlatStyle.Flat;
            clearSearchButton.FlatAppearance.BorderSize = 0;
            clearSearchButton.BackgroundImage = Properties.Resources.clear;
            clearSearchButton.BackgroundImageLayout = ImageLayout.None;
            clearSearchButton.Click += new EventHandler(clearSearchPressed);
            stashSearchTextBox.Control.Controls.Add(clearSearchButton);

            // Hidden until SetStartPauseShowLook finds a step fire show and an armed switch.
            stepFireGroup.Visible = false;

            // Sets the initial state of the tabs and commands before any show is loaded.
            SetItemTabsLook();
            SetCuesCommandsLook();
            SetStepsCommandsLook();
            SetDMXCommandsLook();
            SetStashTabsLook();
            SetStashCommandsLook();
            SetStartPauseShowLook();
        }

        /// <summary>
        /// Sync checking starts whatever OpenDatabase returns. When it returns false, UpdateData is
        /// also run here, inside a try that reports any exception in a message box. Sockets are
        /// connected in both cases.
        /// </summary>
        private void CompleteStartup()
        {
            if (DatabaseManager.Instance.OpenDatabase())
            {
                DataSyncManager.Instance.StartSyncChecking(false);
            }
            else
            {
                try
                {
                    DataSyncManager.Instance.StartSyncChecking(false);
                    UpdateData();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            SocketsManager.Manager.ConnectSockets();

        }

        /// <summary>
        /// With no stored email, the welcome screen handles sign-in. Online, a failed sign-in asks
        /// to retry, which calls Startup again. Declining clears the stored credentials and deletes
        /// the local database, so the next Startup call finds no email and shows the welcome
        /// screen. Offline, startup goes on with local data and no sign-in.
        /// </summary>
        private void Startup ()
        {
            if (DataSyncManager.Instance.email == null || DataSyncManager.Instance.email.Length == 0)
            {
                ShowWelcomeScreen();
            }
            else
            {
                if (DataSyncManager.Instance.internetAvailable)
                {
                    if (DataSyncManager.Instance.SignIn())
                    {
                        CompleteStartup();
                    }
                    else
                    {
                        if (MessageBox.Show("There was an issue signing in automatically. Try again?", "Sign In Issue", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            Startup();
                        }
                        else
                        {
                            DataSyncManager.Instance.email = null;
                            DataSyncManager.Instance.password = null;
                            DatabaseManager.Instance.DeleteDatabase();
                            Startup();
                        }
                    }

                }
                else
                {
                    CompleteStartup();
                }
            }
        }

        /// <summary>
        /// Reloads every view from the current show. The data lists are filled before the command
        /// looks are set, because those looks read the lists' selections and currentShow.
        /// </summary>
        private void UpdateData()
        {
            // A show without Step Fire has no Steps tab, so the view falls back to Cues rather
            // than staying on a hidden tab.
            if (currentItemTab == ItemTab.Steps && !(currentShow != null && currentShow.StepFire))
            {
                currentItemTab = ItemTab.Cues;
            }
            SetAppTitle();
            UpdateTimelineData();
            UpdateCuesListData();
            UpdateStepsListData();
            UpdateDMXListData();
            UpdateStashListData();
            UpdateSequenceListData();
            SetItemTabsLook();
            SetStartPauseShowLook();
            SetCuesCommandsLook();
            SetStepsCommandsLook();
            SetDMXCommandsLook();
            SetStashTabsLook();
            SetStashCommandsLook();
            SetMasterStashCommandsLook();
            SetSequenceCommandsLook();
            startingUp = false;
        }

        /// <summary>
        /// Appends the show name to the title when a show is open.
        /// </summary>
        private void SetAppTitle()
        {
            if (currentShow != null)
            {
                this.Text = "ZalbeRel - " + currentShow.Name;
            }
            else
                this.Text = "ZalbeRel";
        }

        /// <summary>
        /// Size is only restored when the window was not maximized, since a maximized window
        /// ignores its size. The splitters are restored before each list loads its columns.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (settings.SettingMainMaximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                Size = settings.SettingMainSize;
            }

            mainSplitContainer.SplitterDistance = settings.SettingMainSplitterDistance;
            itemsSplitContainer.SplitterDistance = settings.SettingItemsSplitterDistance;

            TimelineLoad();
            CueListLoad();
            StepsListLoad();
            DMXListLoad();
            StashListLoad();
            MasterStashListLoad();
            SequenceListLoad();
            CalculateScriptSize();
            SocketsManager.Manager.socketsStatusChanged += socketStatusChanged;
        }

        /// <summary>
        /// Each list saves its settings first. While the sync manager is active, a modal status
        /// dialog is shown while ShutDownEverything runs, and it is given ShutDown as its callback.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SocketsManager.Manager.socketsStatusChanged -= socketStatusChanged;
            CuesListClosing();
            StepsListClosing();
            DMXListClosing();
            StashListClosing();
            MasterStashListClosing();
            SequenceListClosing();
            if (DataSyncManager.Instance.active)
            {
                StatusForm popup = new StatusForm();
                popup.status = "Shutting down...";
                popup.subStatus = "This could take a few moments";
                DataSyncManager.Instance.ShutDownEverything(ShutDown);
                popup.ShowDialog(this);
                // Cancelling the close keeps the form open until the sync shutdown callback exits
                // the app. Under Mono, Application.Exit ends this dialog but raises no FormClosed,
                // so once the shutdown has run the close goes on.
                e.Cancel = DataSyncManager.Instance.active;
            }

        }

        /// <summary>
        /// RestoreBounds gives the normal-state size when the window is maximized or minimized, so
        /// the saved size is always a normal window size.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                settings.SettingMainSize = Size;
            }
            else
            {
                settings.SettingMainSize = RestoreBounds.Size;
            }
            settings.SettingMainMaximized = WindowState == FormWindowState.Maximized;
            settings.SettingMainSplitterDistance = mainSplitContainer.SplitterDistance;
            settings.SettingItemsSplitterDistance = itemsSplitContainer.SplitterDistance;
            settings.Save();
        }

        private void MainForm_ResizeEnd(object sender, EventArgs e)
        {
            CalculateScriptSize();
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            CalculateScriptSize();
        }

        /// <summary>
        /// Runs on a thread-pool continuation, so Startup is marshalled onto the UI thread. An
        /// exception thrown inside Startup is rethrown by Invoke and shown in a message box.
        /// </summary>
        private void DelayedStartup()
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    Startup();
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Startup runs half a second after the form is first shown, on a task continuation
            // rather than inside this handler.
            Task.Delay(500).ContinueWith(t => DelayedStartup());
        }

        /// <summary>
        /// Cancelling the welcome screen closes the main form; any other result goes on to
        /// CompleteStartup.
        /// </summary>
        private void ShowWelcomeScreen()
        {
            WelcomeForm popUp = new WelcomeForm();
            DialogResult result = popUp.ShowDialog(this);
            if (result == DialogResult.Cancel)
            {
                Close();
            }
            else
            {
                CompleteStartup();
            }
        }

        /// <summary>
        /// Called with no argument it disables the menus, toolbars and lists; passing true enables
        /// them again. cueContainer.showRunning is always set to the opposite.
        /// </summary>
        private void DisableAllForScriptPlaying(bool enabled = false)
        {
            mainMenuStrip.Enabled = enabled;
            musicToolStrip.Enabled = enabled;
            musicMenuStrip.Enabled = enabled;
            cuesToolStrip.Enabled = enabled;
            itemsMenuStrip.Enabled = enabled;
            stashToolStrip.Enabled = enabled;
            stashMenuStrip.Enabled = enabled;
            cueContainer.showRunning = !enabled;
            stashListView.Enabled = enabled;
            masterStashListView.Enabled = enabled;
            armSwitchControl.Enabled = enabled;
        }

        private bool musicWasPlayingOnMouseDown = false;
        private bool showPlaying = false;
        private bool musicPlaying = false;

        private bool updatingSequenceTotals = false;
        private bool finishedCalculatingSequenceTotals = false;
        private bool sequenceTotalCalculationErrored = false;

        private bool sortingSequences = false;

        private bool updatingStashData = false;
        private bool updatingStashTotals = false;
        private bool finishedCalculatingStashTotals = false;
        private bool stashTotalCalculationErrored = false;

        private bool sortingStash = false;

        private bool updatingStepsData = false;
        private bool updatingStepsTotals = false;
        private bool finishedCalculatingStepsTotals = false;
        private bool stepsTotalCalculationErrored = false;

        private double currentTime = 0;
        private double bumpTime = 0;
        private double currentStepTime = 0;
        private byte maxZoomLevel = 200;
        private int intervalMilliseconds = 10;

        /// <summary>
        /// Shows one of three button states from the script state: running gives "Pause Show",
        /// paused gives "Continue Show", and otherwise "Start Show".
        /// </summary>
        private void SetStartPauseShowLook()
        {
            if (ScriptSyncManager.Manager.scriptRunning)
            {
                startPauseButton.Text = "Pause Show";
                startPauseButton.BackColor = Color.LightYellow;
            }
            else if (ScriptSyncManager.Manager.scriptPaused)
            {
                startPauseButton.Text = "Continue Show";
                startPauseButton.BackColor = Color.PaleGreen;
            }
            else
            {
                startPauseButton.Text = "Start Show";
                startPauseButton.BackColor = Color.PaleGreen;
            }

            // Invoke throws when a control has no handle yet, so each UI update is skipped until
            // its handle exists, for example during construction.
            if (showControlGroupBox.IsHandleCreated)
            {
                showControlGroupBox.Invoke(new MethodInvoker(() =>
                {
                    // The group is 135 high when paused. It is 92 when a step fire show is running
                    // or a non-step-fire show is armed, and 50 otherwise. For example, an armed
                    // step fire show that is not running gets 50.
                    bool multiSize = (currentShow != null && currentShow.StepFire && ScriptSyncManager.Manager.scriptRunning) || (currentShow != null && !currentShow.StepFire && armSwitchControl.Checked);
                        showControlGroupBox.Height = ScriptSyncManager.Manager.scriptPaused ? 135 : multiSize ? 92 : 50;
                }));
            }

            if (stepFireGroup.IsHandleCreated)
            {
                stepFireGroup.Invoke(new MethodInvoker(() =>
                {
                    stepFireGroup.Visible = currentShow != null && currentShow.StepFire && armSwitchControl.Checked;
                }));
            }

            // Start is enabled only while a show is open.
            if (startPauseButton.IsHandleCreated)
            {
                startPauseButton.Invoke(new MethodInvoker(() =>
                {
                    startPauseButton.Enabled = currentShow != null;
                }));
            }
        }

        /// <summary>
        /// The shutdown callback can arrive off the UI thread, so Application.Exit is invoked on
        /// it.
        /// </summary>
        public void ShutDown()
        {
            Action action = new Action(() => Application.Exit());
            this.Invoke(action);
        }

        private void manualFiringButton_Click(object sender, EventArgs e)
        {
            // Opened without a dialog loop, so the main window stays usable.
            ManualFiringForm popUp = new ManualFiringForm();
            popUp.Show();
        }

        /// <summary>
        /// After a show is chosen, a show with music whose file is missing locally has its audio
        /// shut down and the file downloaded. A status dialog tracks the download progress, and its
        /// handler is detached once the dialog closes. UpdateData then runs whether or not a
        /// download was needed.
        /// </summary>
        private void showsMenuItem_Click(object sender, EventArgs e)
        {
            using (ShowsForm popUp = new ShowsForm())
            {
                if (popUp.ShowDialog(this) == DialogResult.OK)
                {
                    if (currentShow != null && currentShow.HaveMusic)
                    {
                        if (!File.Exists(OnlineFileManager.filePathForShow(currentShow)))
                        {
                            MusicManager.Manager.ShutDownAudio();
                            StatusForm statusPopUp = new StatusForm();
                            OnlineFileManager.Instance.downloadProgress += statusPopUp.downloadProgress;
                            // The dialog also closes when the download ends without reaching 100 percent (a
                            // missing file), as it would otherwise stay open with no way to close it.
                            OnlineFileManager.Instance.downloadFileForShow(currentShow).ContinueWith(task => statusPopUp.downloadProgress(100, true), TaskScheduler.FromCurrentSynchronizationContext());
                            statusPopUp.ShowDialog(this);
                            OnlineFileManager.Instance.downloadProgress -= statusPopUp.downloadProgress;
                            statusPopUp.Dispose();
                            UpdateTimelineData();
                        }
                    }
                    UpdateData();
                }
            }
        }

        /// <summary>
        /// Marks every key handled in the split container.
        /// </summary>
        private void scriptSplitContainer_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void generalSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
    }
}
