/*
 * Routes the shared toolbar buttons and context-menu items of two panels to the handler for
 * whichever tab is showing, and declares the per-tab state those handlers share. In the item
 * panel, currentItemTab picks Cues, Steps or DMX. In the stash panel, currentStashTab picks Stash,
 * Master or Sequence. One Add, Duplicate, Edit, Delete, Print or search control therefore acts on
 * the visible list. Each list keeps its own search text, selection state and totals, and several
 * also keep a background worker and a filter timer. Cues move in and out through CSV files, and
 * after an import the cue data, stash list and show duration are refreshed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;

using BrightIdeasSoftware;

using ZalbeRel.CueControls;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;

using Point = System.Drawing.Point;
using ListViewItem = System.Windows.Forms.ListViewItem;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        //Cue Tab
        int selectedCueIndex = 0;
        /// <summary>
        /// Flag for suppressing cue-list selection handling; the DMX and steps lists have their own
        /// flags, so setting this one leaves their handlers unaffected.
        /// </summary>
        bool ignoreCueListSelectionChange;
        /// <summary>
        /// The cue row that was selected last, kept so it can be compared with a new selection.
        /// </summary>
        OLVListItem lastSelectedCue;
        /// <summary>
        /// Public so code outside this part of the form can reach the cue list's column set; the
        /// DMX, master stash, sequence, stash and steps lists each have a matching list.
        /// </summary>
        public List<OLVColumn> cueColumns;
        /// <summary>
        /// Starts as null, so code that uses it must check for null or create it first.
        /// </summary>
        AbortableBackgroundWorker cueBackgroundWorker = null;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so any
        /// list-view work it triggers has to be marshalled back to the form's thread.
        /// </summary>
        System.Timers.Timer cueListViewFilterTimer;
        /// <summary>
        /// Unlike the filter timer above, this is a Windows Forms timer, so its Tick runs on the UI
        /// thread and may touch controls directly.
        /// </summary>
        System.Windows.Forms.Timer cueListViewRefreshTimer;

        /// <summary>
        /// Hardware entries held by the form.
        /// </summary>
        List<HardwareDataClass> modules;

        /// <summary>
        /// Cue-tab search text, kept apart from the DMX, steps, stash and master search strings, so
        /// switching tabs keeps each tab's filter.
        /// </summary>
        string cuesSearchText;
        /// <summary>
        /// Cue count shown for the cue tab, starting at zero.
        /// </summary>
        int cueTotal = 0;

        //DMX Tab
        int selectedDMXIndex = 0;
        /// <summary>
        /// DMX counterpart of ignoreCueListSelectionChange.
        /// </summary>
        bool ignoreDMXListSelectionChange;
        OLVListItem lastSelectedDMXItem;
        public List<OLVColumn> dmxColumns;
        AbortableBackgroundWorker dmxBackgroundWorker = null;
        /// <summary>
        /// Timers-based like the cue filter timer, so its Elapsed handler also runs off the UI
        /// thread.
        /// </summary>
        System.Timers.Timer dmxListViewFilterTimer;

        string dmxSearchText;
        int dmxTotal = 0;


        /// <summary>
        /// Column set for the master stash list, public like the other column lists.
        /// </summary>
        public List<OLVColumn> masterStashColumns;

        /// <summary>
        /// Search text for the Master stash tab; clearSearchPressed clears this tab through
        /// ClearMasterSearch and leaves the shared text box alone.
        /// </summary>
        string masterSearchText;

        //Control Actions
        Control activeControl;
        /// <summary>
        /// Paired with activeControl to hold a control and a position between events.
        /// </summary>
        Point previousLocation;

        /// <summary>
        /// Status window, together with the delegate used to report progress to it.
        /// </summary>
        StatusForm statusForm;
        StatusForm.StatusProgressUpdate statusProgressUpdate;

        /// <summary>
        /// Controls and menu items from here to the end of this block are the form's designer-built
        /// UI. The strip buttons and the context-menu items trigger the same routing methods below.
        /// </summary>
        private Button clearItemSearchButton;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem showsMenuItem;
        private ToolStripMenuItem stashMenuItem;
        private ToolStripMenuItem reportsMenuItem;
        private ToolStripMenuItem hardwareMenuItem;
        private ToolStripMenuItem settingsMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private Panel controlPanel;
        private GroupBox showGroupBox;
        private Label showRemainingLabel;
        private Label label6;
        private Label showCurrentLabel;
        private Label label4;
        private Label showDurationLabel;
        private Label label1;
        private GroupBox showControlGroupBox;
        private Button manualFiringButton;
        private ToolStripMenuItem generalSettingsToolStripMenuItem;
        private ToolStripMenuItem fieldSettingsToolStripMenuItem;
        private ContextMenuStrip stashMenuStrip;
        private ToolStripMenuItem newStashMenuItem;
        private ToolStripMenuItem duplicateStashMenuItem;
        private ToolStripMenuItem editStashMenuItem;
        private ToolStripMenuItem deleteStashMenuItem;
        private OpenFileDialog openMusicFileDialog;
        private ContextMenuStrip itemsMenuStrip;
        private ToolStripMenuItem newItemMenuItem;
        private ToolStripMenuItem duplicateItemMenuItem;
        private ToolStripMenuItem editItemMenuItem;
        private ToolStripMenuItem deleteItemMenuItem;
        private SwitchControl armSwitchControl;
        private Label label2;
        private ToolStripMenuItem createCueMenuItem;
        private Button startPauseButton;
        private Button stopShowButton;
        private ContextMenuStrip musicMenuStrip;
        private ToolStripMenuItem addMusicMenuItem;
        private ToolStripMenuItem deleteMusicMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem playMusicMenuItem;
        private ToolStripMenuItem stopMusicMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem alignBreaktimeMenuItem;
        private ToolStripMenuItem continuousMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem zoomInMenuItem;
        private ToolStripMenuItem zoomOutMenuItem;
        private ToolStripMenuItem changeAccountToolStripMenuItem;
        private ToolStripMenuItem resetScreenSettingsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem showCreatorGuideToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private GroupBox bravovoCubeStatusGroupBox;
        private ToolStripMenuItem printStashMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem printItemListingMenuItem;
        private GroupBox bumpGroupBox;
        private CheckBox bumpMusicCheckBox;
        private Button bumpNextCueButton;
        private Button bump5SecButton;
        private Button bump1SecButton;
        private Button bump05SecButton;
        private ToolStripMenuItem cubesListToolStripMenuItem;
        private ToolStripMenuItem distanceTestToolStripMenuItem;
        private ToolStripMenuItem dMXToolStripMenuItem;
        private ContextMenuStrip sequenceMenuStrip;
        private ToolStripMenuItem addSequenceMenuItem;
        private ToolStripMenuItem duplicateSequenceMenuItem;
        private ToolStripMenuItem editSequenceMenuItem;
        private ToolStripMenuItem deleteSequenceMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem createCueSequenceMenuItem;
        private ListBox statusListBox;
        private ToolStripMenuItem firingModulesToolStripMenuItem;
        private ToolStripMenuItem createCueAtEndMenuItem;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem itemGridMenuItem;
        private ToolStripMenuItem addCueStripMenu;
        private Label stepStatusLabel;
        private Button stepFireButton;
        private GroupBox stepFireGroup;
        private SplitContainer itemsSplitContainer;
        private ObjectListView stepsListView;
        private OLVColumn stepIDColumn;
        private OLVColumn stepAreaColumn;
        private OLVColumn stepCueColumn;
        private OLVColumn stepModuleColumn;
        private OLVColumn stepFiringTypeColumn;
        private OLVColumn stepNameColumn;
        private OLVColumn stepIgnitionTimeColumn;
        private OLVColumn stepBreakTimeColumn;
        private OLVColumn stepDurationColumn;
        private OLVColumn stepDelayColumn;
        private OLVColumn stepShotsColumn;
        private OLVColumn stepDescriptionColumn;
        private OLVColumn stepCaliberColumn;
        private OLVColumn stepAngleColumn;
        private OLVColumn stepPositionColumn;
        private ObjectListView dmxListView;
        private OLVColumn dmxUniverseColumn;
        private OLVColumn dmxChannelColumn;
        private OLVColumn dmxValueColumn;
        private OLVColumn dmxNameColumn;
        private OLVColumn dmxIgnitionColumn;
        private OLVColumn dmxDurationColumn;
        private OLVColumn dmxDescColumn;
        private OLVColumn dmxPositionColumn;
        private StatusStrip cuesStatusStrip;
        private ToolStripStatusLabel cuesNextAreaLabel;
        private ToolStripStatusLabel cuesNextCueLabel;
        private ToolStripStatusLabel itemTotalLabel;
        private ToolStrip CuesHeader;
        private ToolStripTextBox itemSearchTextBox;
        private ToolStripButton cuesStripButton;
        private ToolStripButton stepsStripButton;
        private ToolStripButton dmxStripButton;
        private ToolStripLabel searchItemStripLabel;
        private ObjectListView cuesListView;
        private OLVColumn cueAreaColumn;
        private OLVColumn cueCueColumn;
        private OLVColumn cueModuleColumn;
        private OLVColumn cueFiringTypeColumn;
        private OLVColumn cueNameColumn;
        private OLVColumn cueIgnitionTimeColumn;
        private OLVColumn cueBreakTimeColumn;
        private OLVColumn cueDurationColumn;
        private OLVColumn cueDelayColumn;
        private OLVColumn cueShotsColumn;
        private OLVColumn cueDescriptionColumn;
        private OLVColumn cueCaliberColumn;
        private OLVColumn cueAngleColumn;
        private OLVColumn cuePositionColumn;
        private ToolStrip cuesToolStrip;
        private ToolStripButton addItemStripButton;
        private ToolStripButton addCueStripButton;
        private ToolStripButton duplicateItemStripButton;
        private ToolStripButton editItemStripButton;
        private ToolStripButton deleteItemStripButton;
        private ToolStripButton printItemListingStripButton;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton gridCueStripButton;
        private ObjectListView masterStashListView;
        private OLVColumn masterStashNameColumn;
        private OLVColumn masterStashDurationColumn;
        private OLVColumn masterStashDelayColumn;
        private OLVColumn masterStashShotsColumn;
        private OLVColumn masterStashDescColumn;
        private OLVColumn masterStashUPCColumn;
        private OLVColumn masterStashManufacturerColumn;
        private OLVColumn masterStashCaliberColumn;
        private ObjectListView sequenceListView;
        private OLVColumn sequenceNameColumn;
        private OLVColumn sequenceDurationColumn;
        private OLVColumn sequenceDescColumn;
        private StatusStrip stashStatusStrip;
        private ToolStripStatusLabel stashTotalStockLabel;
        private ToolStripStatusLabel stashTotalAvailableLabel;
        private ToolStrip StashHeader;
        private ToolStripButton stashStripButton;
        private ToolStripButton findFireworkStripButton;
        private ToolStripButton sequenceStripButton;
        private ToolStripTextBox stashSearchTextBox;
        private ToolStripLabel searchStashStripLabel;
        private ObjectListView stashListView;
        private OLVColumn stashNameColumn;
        private OLVColumn stashDurationColumn;
        private OLVColumn stashDelayColumn;
        private OLVColumn stashStockColumn;
        private OLVColumn stashAvailableColumn;
        private OLVColumn stashShotsColumn;
        private OLVColumn stashDescriptionColumn;
        private OLVColumn stashUPCColumn;
        private OLVColumn stashManufacturerColumn;
        private OLVColumn stashPriceColumn;
        private OLVColumn stashCaliberColumn;
        private ToolStrip stashToolStrip;
        private ToolStripButton addStashStripButton;
        private ToolStripButton duplicateStashStripButton;
        private ToolStripButton editStashStripButton;
        private ToolStripButton deleteStashStripButton;
        private ToolStripButton printStashStripButton;
        private ToolStripSeparator stashStripSeparator;
        private ToolStripButton createCueStashStripButton;
        private ToolStripButton createCueStashEndStripButton;
        private ToolStrip miniToolStrip;
        private ToolStripContainer scriptToolStripContainer;
        private Panel scriptContainerPanel;
        private CueContainer cueContainer;
        private ToolStrip musicToolStrip;
        private ToolStripButton addMusicStripButton;
        private ToolStripButton editMusicStripButton;
        private ToolStripButton deleteMusicStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton playStripButton;
        private ToolStripButton stopStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton alignBreakTimeStripButton;
        private ToolStripButton continuousStripButton;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton zoomOutStripButton;
        private ToolStripButton zoomInStripButton;
        private ToolStripButton addEmptyCueStripButton;
        private ToolStripSeparator toolStripSeparator13;
        private SplitContainer mainSplitContainer;
        private ToolStripButton replaceFireworkStripButton;
        private ToolStripMenuItem replaceFireworkMenuItem;
        private ToolStripSplitButton autoNumberStripSplitButton;
        private ToolStripMenuItem autoNumber12MenuItem;
        private ToolStripMenuItem autoNumber24MenuItem;
        private ToolStripStatusLabel totalStepsLabel;
        private ToolStripMenuItem reportsToolStripMenuItem;
        private ToolStripMenuItem cuesListingReportToolStripMenuItem;
        private ToolStripMenuItem stashListingReportToolStripMenuItem;
        private ToolStripMenuItem moduleLabelsToolStripMenuItem1;
        private ToolStripButton addStepFromStashStripButton;
        private ToolStripButton addStepCueFromStashStripButton;
        private ToolStripMenuItem addStepFromStashMenuItem;
        private ToolStripMenuItem addStepCueFromStashMenuItem;
        private ToolStripButton alignTimelineStripButton;
        private ToolStripMenuItem musicSettingsMenuItem;
        private ToolStripMenuItem alignToTimelineMenuItem;
        private ToolStripMenuItem addEmptyCueMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private SaveFileDialog saveFileDialog;
        private OpenFileDialog openFileDialog;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton importCueStripButton;
        private ToolStripButton exportCuesButton;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem itemImportMenuItem;
        private ToolStripMenuItem itemExportMenuItem;

        /// <summary>
        /// Image held for the music track, with the mouse-down point used by music-area mouse
        /// handling.
        /// </summary>
        Image waveImage;
        Point musicMouseDownLocation;

        int selectedSequenceIndex;
        /// <summary>
        /// Set while sequence data is being updated.
        /// </summary>
        bool updatingSequenceData;
        public List<OLVColumn> sequenceColumns;
        AbortableBackgroundWorker sequenceBackgroundWorker;
        /// <summary>
        /// Timers-based filter timer for the sequence list; like the cue and DMX filter timers it
        /// fires on a worker thread.
        /// </summary>
        System.Timers.Timer sequenceListViewFilterTimer;
        int sequenceTotal;

        /// <summary>
        /// Index of the selected stash item, plus the stash tab's columns, search text, worker and
        /// filter timer.
        /// </summary>
        int selectedStashItemIndex;
        public List<OLVColumn> stashColumns;
        private Button clearSearchButton;
        string stashSearchText;
        AbortableBackgroundWorker stashBackgroundWorker;
        System.Timers.Timer stashListViewFilterTimer;
        /// <summary>
        /// Stash keeps two totals, stock and available, because these are separate figures for each
        /// stash item.
        /// </summary>
        int stashStockTotal;
        int stashAvailableTotal;

        public List<OLVColumn> stepColumns;
        string stepsSearchText;
        bool ignoreStepsListSelectionChange;
        OLVListItem lastSelectedStep;
        /// <summary>
        /// Steps keep two counts, one of step cues and one of steps.
        /// </summary>
        int stepCueTotals;
        int stepTotals;
        AbortableBackgroundWorker stepsBackgroundWorker;

        /// <summary>
        /// Windows Forms timers: their Tick events run on the UI thread, so handlers can update
        /// labels and buttons directly.
        /// </summary>
        System.Windows.Forms.Timer indicatorTimer;
        /// <summary>
        /// Reference time held alongside the indicator timer.
        /// </summary>
        DateTime startTime;
        System.Windows.Forms.Timer stepFireTimer;
        System.Windows.Forms.Timer saveTimer;

        #region Totals Update

        /// <summary>
        /// Recalculates only the totals of the visible item tab. When currentItemTab holds none of
        /// the three cases, nothing is updated.
        /// </summary>
        void UpdateTotals()
        {
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    UpdateCueTotals();
                    break;
                case ItemTab.Steps:
                    UpdateStepsTotals();
                    break;
                case ItemTab.DMX:
                    UpdateDMXTotals();
                    break;
            }
        }

        #endregion

        #region Item Tab Actions

        /// <summary>
        /// Runs on every text change in the shared item search box and sends the text to the search
        /// routine of the visible tab only, so a tab's list is filtered only while it is showing.
        /// </summary>
        private void itemsSearchTextBox_TextChanged(object sender, EventArgs e)
        {
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    cuesSearchForText(itemSearchTextBox.Text);
                    break;
                case ItemTab.Steps:
                    StepsSearchForText(itemSearchTextBox.Text);
                    break;
                case ItemTab.DMX:
                    dmxSearchForText(itemSearchTextBox.Text);
                    break;
            }
        }

        #region Search

        /// <summary>
        /// Clearing the box changes its text, which raises TextChanged and sends an empty search
        /// through itemsSearchTextBox_TextChanged. UpdateColumnFiltering then re-applies the
        /// visible list's column filters to that result.
        /// </summary>
        private void clearItemsSearchPressed(object sender, EventArgs e)
        {
            itemSearchTextBox.Clear();
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    cuesListView.UpdateColumnFiltering();
                    break;
                case ItemTab.Steps:
                    stepsListView.UpdateColumnFiltering();
                    break;
                case ItemTab.DMX:
                    dmxListView.UpdateColumnFiltering();
                    break;
            }
        }

        #endregion


        #region Add Item

        /// <summary>
        /// Passes null to OpenCueEntry and OpenDMXEntry rather than an existing item. The Steps tab
        /// adds a step cue through AddStepCueEntry instead.
        /// </summary>
        void AddItem()
        {
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    OpenCueEntry(null, false);
                    break;
                case ItemTab.Steps:
                    AddStepCueEntry();
                    break;
                case ItemTab.DMX:
                    OpenDMXEntry(null, false);
                    break;
            }
        }

        /// <summary>
        /// The strip button and newItemMenuItem both call AddItem, so the toolbar and the context
        /// menu behave the same way.
        /// </summary>
        private void addItemStripButton_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        #endregion

        #region Duplicate Item

        /// <summary>
        /// Duplicates the selection of the visible item tab through that tab's own duplicate
        /// method.
        /// </summary>
        void DuplicateItem()
        {
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    DuplicateCue();
                    break;
                case ItemTab.Steps:
                    DuplicateStepCue();
                    break;
                case ItemTab.DMX:
                    DuplicateDMX();
                    break;
            }
        }

        private void duplicateItemStripButton_Click(object sender, EventArgs e)
        {
            DuplicateItem();
        }

        #endregion

        #region Edit Item

        /// <summary>
        /// Edits through the visible tab's own routine: EditCue, EditStepCue or EditDMX.
        /// </summary>
        void EditItem()
        {

            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    EditCue();
                    break;
                case ItemTab.Steps:
                    EditStepCue();
                    break;
                case ItemTab.DMX:
                    EditDMX();
                    break;
            }
        }

        private void editItemStripButton_Click(object sender, EventArgs e)
        {
            EditItem();
        }


        #endregion

        #region Delete Item

        /// <summary>
        /// Deletes through the visible tab's own routine; each routine works on its own list's
        /// selection.
        /// </summary>
        void DeleteItems()
        {
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    DeleteCues();
                    break;
                case ItemTab.Steps:
                    DeleteStepCues();
                    break;
                case ItemTab.DMX:
                    DeleteDMXItems();
                    break;
            }
        }

        private void deleteItemStripButton_Click(object sender, EventArgs e)
        {
            DeleteItems();
        }

        #endregion

        #region Print

        /// <summary>
        /// Only the Cues tab has a listing report; on the Steps and DMX tabs the call returns
        /// without printing.
        /// </summary>
        void PrintItemListingReport()
        {
            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    PrintCueListingReport();
                    break;
                case ItemTab.Steps:
                    break;
                case ItemTab.DMX:
                    break;
            }
        }

        private void printItemListingStripButton_Click(object sender, EventArgs e)
        {
            PrintItemListingReport();
        }

        #endregion

        #region Grid

        /// <summary>
        /// Applies the saved grid preference of the visible tab to its list view and to both grid
        /// toggles. Each tab has its own setting (CueChildListGrid, StepsChildListGrid,
        /// DMXChildListGrid), so the two toggles show the visible tab's state. With grid on, a
        /// single click starts editing a cell and full-row selection is turned off so one cell can
        /// be picked. With grid off, cell editing is disabled and clicks select whole rows.
        /// </summary>
        void SetGridLook()
        {
            var settings = Properties.Settings.Default;

            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    gridCueStripButton.Checked = settings.CueChildListGrid;
                    itemGridMenuItem.Checked = settings.CueChildListGrid;
                    cuesListView.GridLines = settings.CueChildListGrid;
                    // Grid on maps to SingleClickAlways and grid off to None; for example,
                    // CueChildListGrid = true shows grid lines, makes a click edit a cue cell, and
                    // sets FullRowSelect to false.
                    ObjectListView.CellEditActivateMode cuesMode = settings.CueChildListGrid ? ObjectListView.CellEditActivateMode.SingleClickAlways :  ObjectListView.CellEditActivateMode.None;
                    cuesListView.CellEditActivation = cuesMode;
                    cuesListView.FullRowSelect = !settings.CueChildListGrid;
                    break;
                case ItemTab.Steps:
                    gridCueStripButton.Checked = settings.StepsChildListGrid;
                    itemGridMenuItem.Checked = settings.StepsChildListGrid;
                    stepsListView.GridLines = settings.StepsChildListGrid;
                        ObjectListView.CellEditActivateMode stepsMode = settings.StepsChildListGrid ? ObjectListView.CellEditActivateMode.SingleClickAlways : ObjectListView.CellEditActivateMode.None;
                    stepsListView.CellEditActivation = stepsMode;
                    stepsListView.FullRowSelect = !settings.StepsChildListGrid;
                    break;
                case ItemTab.DMX:
                    gridCueStripButton.Checked = settings.DMXChildListGrid;
                    itemGridMenuItem.Checked = settings.DMXChildListGrid;
                    dmxListView.GridLines = settings.DMXChildListGrid;
                    ObjectListView.CellEditActivateMode dmxMode = settings.DMXChildListGrid ? ObjectListView.CellEditActivateMode.SingleClickAlways : ObjectListView.CellEditActivateMode.None;
                    dmxListView.CellEditActivation = dmxMode;
                    dmxListView.FullRowSelect = !settings.DMXChildListGrid;
                    break;

            }
        }

        /// <summary>
        /// Flips the visible tab's grid setting and saves it at once, so the choice persists for
        /// that tab only. It then reapplies the look through SetGridLook and reloads the list data
        /// so the rows are redrawn in the new mode.
        /// </summary>
        void ToggleGrid()
        {
            var settings = Properties.Settings.Default;

            switch (currentItemTab)
            {
                case ItemTab.Cues:
                    settings.CueChildListGrid = !settings.CueChildListGrid;
                    // Saving before SetGridLook matters because SetGridLook reads the value back
                    // from Properties.Settings.Default.
                    settings.Save();
                    SetGridLook();
                    UpdateCuesListData();
                    break;
                case ItemTab.Steps:
                    settings.StepsChildListGrid = !settings.StepsChildListGrid;
                    settings.Save();
                    SetGridLook();
                    UpdateStepsListData();
                    break;
                case ItemTab.DMX:
                    settings.DMXChildListGrid = !settings.DMXChildListGrid;
                    settings.Save();
                    SetGridLook();
                    UpdateDMXListData();
                    break;
            }
        }

        private void gridItemStripButton_Click(object sender, EventArgs e)
        {
            ToggleGrid();
        }

        #endregion

        #region Import

        /// <summary>
        /// Two steps: a file dialog picks a CSV file, then CSVImportForm does the import for the
        /// current show. Cues are refreshed only when the import form returns OK.
        /// </summary>
        void ImportCues()
        {
            openFileDialog.Title = "Open Cues File";
            openFileDialog.Filter = "CSV|*.csv";
            // Clears any name left from an earlier use of the shared dialog, which is also used
            // elsewhere under another title and filter.
            openFileDialog.FileName = "";

            if (openFileDialog.ShowDialog() == DialogResult.OK) {

                var csvImportDialog = new CSVImportForm();
                // The imported cues belong to the current show, so currentShow must be set before
                // this runs.
                csvImportDialog.currentShowID = currentShow.RecID;
                csvImportDialog.importFilePath = openFileDialog.FileName;

                // Tells the shared CSV import form that the rows are cues.
                csvImportDialog.importingCues = true;

                // These fields are kept out of the import.
                string[] exclude = { "FireOrder", "Timestamp", "WasDeleted" };
                csvImportDialog.excludeFields = exclude;

                // A cue row needs these five fields.
                string[] require = { "Name", "Area", "Cue", "IgnitionTime", "Duration" };
                csvImportDialog.requiredFields = require;

                if (csvImportDialog.ShowDialog() == DialogResult.OK)
                {
                    // After a successful import, cue data is synced first, then the timeline and
                    // cue list are rebuilt from it. The list is re-sorted and the stash list
                    // updated. Last, the show duration is recalculated and shown, and the cue
                    // container re-sorted.
                    DataSyncManager.Instance.CheckForUpdatedCues();
                    SetupTimelineFromCues();
                    UpdateCuesListData();
                    cuesListView.Sort();
                    UpdateStashListData();

                    // Duration is recalculated after the cue refresh, so it counts the imported
                    // cues.
                    currentShow.CalculateDuration();
                    SetShowInfoLook();
                    cueContainer.SortCues();
                }
                // Disposed whether the import form returned OK or was cancelled; only reached when
                // a file was chosen in the first dialog.
                csvImportDialog.Dispose();
            }

        }


        private void importCueStripButton_Click(object sender, EventArgs e)
        {
            ImportCues();
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes the current show's cues to a CSV file and reports how many were written. Nothing
        /// is exported if the save dialog is cancelled.
        /// </summary>
        void ExportCues()
        {
            saveFileDialog.Title = "Save Cues File";
            saveFileDialog.Filter = "CSV|*.csv";
            // The save dialog is shared, so title, filter and a default name of "Cues" are set on
            // each export.
            saveFileDialog.FileName = "Cues";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The count in the message comes from this list, so it is the number of cues
                // handed to ExportCuesToFile.
                var cuesToExport = DatabaseManager.Instance.AllCues(currentShow, false);

                CSVManager.ExportCuesToFile(saveFileDialog.FileName, cuesToExport);
                MessageBox.Show("A total of " + cuesToExport.Count + " Cues were exported successfully!");
            }
        }

        private void exportCuesButton_Click(object sender, EventArgs e)
        {
            ExportCues();
        }

        #endregion


        /// <summary>
        /// Context-menu handlers from here on call the same routing methods as the matching strip
        /// buttons, so both paths behave the same way for the visible tab.
        /// </summary>
        private void newItemMenuItem_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        private void duplicateItemMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateItem();
        }

        private void editItemMenuItem_Click(object sender, EventArgs e)
        {
            EditItem();
        }

        private void deleteItemMenuItem_Click(object sender, EventArgs e)
        {
            DeleteItems();
        }

        private void printItemListingMenuItem_Click(object sender, EventArgs e)
        {
            PrintItemListingReport();
        }

        private void gridItemMenuItem_Click(object sender, EventArgs e)
        {
            ToggleGrid();
        }

        private void itemImportMenuItem_Click(object sender, EventArgs e)
        {
            ImportCues();
        }

        private void itemExportMenuItem_Click(object sender, EventArgs e)
        {
            ExportCues();
        }


        #endregion

        #region Update Helpers

        /// <summary>
        /// Refreshes the form after the given cues change. It syncs cue data, then raises the
        /// database's dataChanged event with the "CUE" tag and the changed cues. It then syncs and
        /// redraws the stash list, and finally recalculates and shows the show duration.
        /// </summary>
        void RefreshCues(List<CueDataClass> cues)
        {
            DataSyncManager.Instance.CheckForUpdatedCues();
            // The null-conditional call skips the event when no handler is attached, so a change
            // with no listeners does not throw.
            DatabaseManager.Instance.dataChanged?.Invoke("CUE", cues);
            // Stash items are synced and redrawn after each cue change, so the stash list is
            // brought up to date with the new cues.
            DataSyncManager.Instance.CheckForUpdatedStashItems();
            UpdateStashListData();

            // Needs currentShow to be set; the duration shown is recalculated from the show after
            // the cue change.
            currentShow.CalculateDuration();
            SetShowInfoLook();
        }


        #endregion

        #region Stash Tab Actions

        /// <summary>
        /// Sends the stash search text to the visible stash tab. The Sequence tab ignores it, so
        /// typing there filters nothing.
        /// </summary>
        private void stashSearchTextBox_TextChanged(object sender, EventArgs e)
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    StashItemSearchForText(stashSearchTextBox.Text);
                    break;
                case StashTab.Master:
                    SearchMasterForText(stashSearchTextBox.Text);
                    break;

                case StashTab.Sequence:
                    break;
            }
        }

        #region Search

        /// <summary>
        /// The Master tab is cleared through ClearMasterSearch and returns early, leaving the text
        /// box unchanged. On the other tabs, emptying the box raises TextChanged, and
        /// stashSearchTextBox_TextChanged runs an empty search that removes the filter.
        /// </summary>
        private void clearSearchPressed(object sender, EventArgs e)
        {
            if (currentStashTab == StashTab.Master)
            {
                ClearMasterSearch();
                return;
            }

            stashSearchTextBox.Text = "";
        }

        #endregion

        #region Add Stash

        /// <summary>
        /// On the Stash and Sequence tabs this opens a new entry, passing null rather than an
        /// existing item. On the Master tab it copies from the master list into the stash through
        /// AddMasterStashToStash.
        /// </summary>
        void AddStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    OpenStashEntry(null, false);
                    break;
                case StashTab.Master:
                    AddMasterStashToStash();
                    break;
                case StashTab.Sequence:
                    OpenSequenceEntry(null, false);
                    break;
            }
        }

        private void addStashStripButton_Click(object sender, EventArgs e)
        {
            AddStash();
        }

        #endregion

        #region Duplicate Stash

        /// <summary>
        /// Duplicates the selected stash item or sequence; on the Master tab the call returns
        /// without a change.
        /// </summary>
        void DuplicateStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    DuplicateStashItem();
                    break;
                case StashTab.Master:
                    break;
                case StashTab.Sequence:
                    DuplicateSequence();
                    break;
            }
        }

        private void duplicateStashStripButton_Click(object sender, EventArgs e)
        {
            DuplicateStash();
        }

        #endregion

        #region Edit Stash

        /// <summary>
        /// Each stash tab has its own edit routine, including the Master tab.
        /// </summary>
        void EditStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    EditStashItem();
                    break;
                case StashTab.Master:
                    EditMasterStashItem();
                    break;
                case StashTab.Sequence:
                    EditSequenceItem();
                    break;
            }
        }

        private void editStashStripButton_Click(object sender, EventArgs e)
        {
            EditStash();
        }


        #endregion

        #region Delete Stash

        /// <summary>
        /// Deletes from the Stash or Sequence tab; on the Master tab the call returns without
        /// deleting anything.
        /// </summary>
        void DeleteStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    DeleteStashItem();
                    break;
                case StashTab.Master:
                    break;
                case StashTab.Sequence:
                    DeleteSequenceItem();
                    break;
            }
        }

        private void deleteStashStripButton_Click(object sender, EventArgs e)
        {
            DeleteStash();
        }

        #endregion

        #region Print

        /// <summary>
        /// Only the Stash tab has a report; on the Master and Sequence tabs the call returns
        /// without printing.
        /// </summary>
        void PrintStash()
        {
            switch (currentStashTab)
            {
                case StashTab.Stash:
                    PrintStashReport();
                    break;
                case StashTab.Master:
                    break;
                case StashTab.Sequence:
                    break;
            }

        }

        private void printStashStripButton_Click(object sender, EventArgs e)
        {
            PrintStash();
        }

        #endregion

        #endregion


    }
}
