namespace ZalbeRel
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.showsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cuesListingReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stashListingReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moduleLabelsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hardwareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cubesListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dMXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firingModulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fieldSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetScreenSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.changeAccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showCreatorGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.showGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.showDurationLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.showCurrentLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.showRemainingLabel = new System.Windows.Forms.Label();
            this.showControlGroupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.armSwitchControl = new ZalbeRel.SwitchControl();
            this.manualFiringButton = new System.Windows.Forms.Button();
            this.startPauseButton = new System.Windows.Forms.Button();
            this.stopShowButton = new System.Windows.Forms.Button();
            this.stepFireGroup = new System.Windows.Forms.GroupBox();
            this.stepStatusLabel = new System.Windows.Forms.Label();
            this.stepFireButton = new System.Windows.Forms.Button();
            this.bumpGroupBox = new System.Windows.Forms.GroupBox();
            this.bump05SecButton = new System.Windows.Forms.Button();
            this.bump1SecButton = new System.Windows.Forms.Button();
            this.bump5SecButton = new System.Windows.Forms.Button();
            this.bumpNextCueButton = new System.Windows.Forms.Button();
            this.bumpMusicCheckBox = new System.Windows.Forms.CheckBox();
            this.bravovoCubeStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.statusListBox = new System.Windows.Forms.ListBox();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.scriptToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.scriptContainerPanel = new System.Windows.Forms.Panel();
            this.cueContainer = new ZalbeRel.CueControls.CueContainer();
            this.musicToolStrip = new System.Windows.Forms.ToolStrip();
            this.addMusicStripButton = new System.Windows.Forms.ToolStripButton();
            this.editMusicStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteMusicStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.playStripButton = new System.Windows.Forms.ToolStripButton();
            this.stopStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.alignBreakTimeStripButton = new System.Windows.Forms.ToolStripButton();
            this.continuousStripButton = new System.Windows.Forms.ToolStripButton();
            this.alignTimelineStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.addEmptyCueStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomOutStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomInStripButton = new System.Windows.Forms.ToolStripButton();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.itemsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.CuesHeader = new System.Windows.Forms.ToolStrip();
            this.cuesStripButton = new System.Windows.Forms.ToolStripButton();
            this.stepsStripButton = new System.Windows.Forms.ToolStripButton();
            this.dmxStripButton = new System.Windows.Forms.ToolStripButton();
            this.itemSearchTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.searchItemStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.cuesToolStrip = new System.Windows.Forms.ToolStrip();
            this.addItemStripButton = new System.Windows.Forms.ToolStripButton();
            this.addCueStripButton = new System.Windows.Forms.ToolStripButton();
            this.duplicateItemStripButton = new System.Windows.Forms.ToolStripButton();
            this.editItemStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteItemStripButton = new System.Windows.Forms.ToolStripButton();
            this.printItemListingStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.gridCueStripButton = new System.Windows.Forms.ToolStripButton();
            this.autoNumberStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.autoNumber12MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoNumber24MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.importCueStripButton = new System.Windows.Forms.ToolStripButton();
            this.exportCuesButton = new System.Windows.Forms.ToolStripButton();
            this.cuesListView = new BrightIdeasSoftware.ObjectListView();
            this.cueModuleColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueAreaColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueCueColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueFiringTypeColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueIgnitionTimeColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueBreakTimeColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueDelayColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueShotsColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueDescriptionColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueCaliberColumn = new BrightIdeasSoftware.OLVColumn();
            this.cuePositionColumn = new BrightIdeasSoftware.OLVColumn();
            this.cueAngleColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepsListView = new BrightIdeasSoftware.ObjectListView();
            this.stepIDColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepModuleColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepAreaColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepCueColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepFiringTypeColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepIgnitionTimeColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepBreakTimeColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepDelayColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepShotsColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepDescriptionColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepCaliberColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepPositionColumn = new BrightIdeasSoftware.OLVColumn();
            this.stepAngleColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxListView = new BrightIdeasSoftware.ObjectListView();
            this.dmxUniverseColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxChannelColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxValueColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxIgnitionColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxDescColumn = new BrightIdeasSoftware.OLVColumn();
            this.dmxPositionColumn = new BrightIdeasSoftware.OLVColumn();
            this.cuesStatusStrip = new System.Windows.Forms.StatusStrip();
            this.cuesNextAreaLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.cuesNextCueLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.totalStepsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.itemTotalLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.StashHeader = new System.Windows.Forms.ToolStrip();
            this.stashStripButton = new System.Windows.Forms.ToolStripButton();
            this.findFireworkStripButton = new System.Windows.Forms.ToolStripButton();
            this.sequenceStripButton = new System.Windows.Forms.ToolStripButton();
            this.stashSearchTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.searchStashStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.stashToolStrip = new System.Windows.Forms.ToolStrip();
            this.addStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.duplicateStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.editStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.printStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.stashStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.createCueStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.createCueStashEndStripButton = new System.Windows.Forms.ToolStripButton();
            this.addStepFromStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.addStepCueFromStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.replaceFireworkStripButton = new System.Windows.Forms.ToolStripButton();
            this.stashListView = new BrightIdeasSoftware.ObjectListView();
            this.stashNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashDelayColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashStockColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashAvailableColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashShotsColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashDescriptionColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashUPCColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashManufacturerColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashPriceColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashCaliberColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashListView = new BrightIdeasSoftware.ObjectListView();
            this.masterStashNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashDelayColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashShotsColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashDescColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashUPCColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashManufacturerColumn = new BrightIdeasSoftware.OLVColumn();
            this.masterStashCaliberColumn = new BrightIdeasSoftware.OLVColumn();
            this.sequenceListView = new BrightIdeasSoftware.ObjectListView();
            this.sequenceNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.sequenceDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.sequenceDescColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashStatusStrip = new System.Windows.Forms.StatusStrip();
            this.stashTotalStockLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.stashTotalAvailableLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.itemsMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCueStripMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteItemMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printItemListingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.itemGridMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.itemImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stashMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.createCueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createCueAtEndMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addStepFromStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addStepCueFromStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replaceFireworkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.musicMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.musicSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.playMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopMusicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.alignBreaktimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuousMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignToTimelineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.addEmptyCueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sequenceMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.createCueSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMusicFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.mainMenuStrip.SuspendLayout();
            this.controlPanel.SuspendLayout();
            this.showGroupBox.SuspendLayout();
            this.showControlGroupBox.SuspendLayout();
            this.stepFireGroup.SuspendLayout();
            this.bumpGroupBox.SuspendLayout();
            this.bravovoCubeStatusGroupBox.SuspendLayout();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.scriptToolStripContainer.ContentPanel.SuspendLayout();
            this.scriptToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.scriptToolStripContainer.SuspendLayout();
            this.scriptContainerPanel.SuspendLayout();
            this.musicToolStrip.SuspendLayout();
            this.itemsSplitContainer.Panel1.SuspendLayout();
            this.itemsSplitContainer.Panel2.SuspendLayout();
            this.itemsSplitContainer.SuspendLayout();
            this.CuesHeader.SuspendLayout();
            this.cuesToolStrip.SuspendLayout();
            this.cuesStatusStrip.SuspendLayout();
            this.StashHeader.SuspendLayout();
            this.stashToolStrip.SuspendLayout();
            this.stashStatusStrip.SuspendLayout();
            this.itemsMenuStrip.SuspendLayout();
            this.stashMenuStrip.SuspendLayout();
            this.musicMenuStrip.SuspendLayout();
            this.sequenceMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showsMenuItem,
            this.stashMenuItem,
            this.reportsMenuItem,
            this.hardwareMenuItem,
            this.settingsMenuItem,
            this.helpMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(1264, 24);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.Text = "mainMenuStrip";
            // 
            // showsMenuItem
            // 
            this.showsMenuItem.Name = "showsMenuItem";
            this.showsMenuItem.Size = new System.Drawing.Size(180, 22);
            this.showsMenuItem.Text = "Shows";
            this.showsMenuItem.Click += new System.EventHandler(this.showsMenuItem_Click);
            // 
            // stashMenuItem
            // 
            this.stashMenuItem.Name = "stashMenuItem";
            this.stashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.stashMenuItem.Text = "Stash";
            this.stashMenuItem.Click += new System.EventHandler(this.stashMenuItem_Click);
            // 
            // reportsMenuItem
            // 
            this.reportsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cuesListingReportToolStripMenuItem,
            this.stashListingReportToolStripMenuItem,
            this.moduleLabelsToolStripMenuItem1});
            this.reportsMenuItem.Name = "reportsMenuItem";
            this.reportsMenuItem.Size = new System.Drawing.Size(59, 20);
            this.reportsMenuItem.Text = "Reports";
            // 
            // cuesListingReportToolStripMenuItem
            // 
            this.cuesListingReportToolStripMenuItem.Name = "cuesListingReportToolStripMenuItem";
            this.cuesListingReportToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.cuesListingReportToolStripMenuItem.Text = "Cues Listing Report";
            this.cuesListingReportToolStripMenuItem.Click += new System.EventHandler(this.cuesListingReportToolStripMenuItem_Click);
            // 
            // stashListingReportToolStripMenuItem
            // 
            this.stashListingReportToolStripMenuItem.Name = "stashListingReportToolStripMenuItem";
            this.stashListingReportToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.stashListingReportToolStripMenuItem.Text = "Stash Listing Report";
            this.stashListingReportToolStripMenuItem.Click += new System.EventHandler(this.stashListingReportToolStripMenuItem_Click);
            // 
            // moduleLabelsToolStripMenuItem1
            // 
            this.moduleLabelsToolStripMenuItem1.Name = "moduleLabelsToolStripMenuItem1";
            this.moduleLabelsToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.moduleLabelsToolStripMenuItem1.Text = "Module Labels";
            this.moduleLabelsToolStripMenuItem1.Click += new System.EventHandler(this.moduleLabelsToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            // 
            // hardwareMenuItem
            // 
            this.hardwareMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cubesListToolStripMenuItem,
            this.distanceTestToolStripMenuItem,
            this.dMXToolStripMenuItem,
            this.firingModulesToolStripMenuItem});
            this.hardwareMenuItem.Name = "hardwareMenuItem";
            this.hardwareMenuItem.Size = new System.Drawing.Size(70, 20);
            this.hardwareMenuItem.Text = "Hardware";
            // 
            // cubesListToolStripMenuItem
            // 
            this.cubesListToolStripMenuItem.Name = "cubesListToolStripMenuItem";
            this.cubesListToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.cubesListToolStripMenuItem.Text = "Cubes List...";
            this.cubesListToolStripMenuItem.Click += new System.EventHandler(this.cubesListMenuItem_Click);
            // 
            // distanceTestToolStripMenuItem
            // 
            this.distanceTestToolStripMenuItem.Name = "distanceTestToolStripMenuItem";
            this.distanceTestToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.distanceTestToolStripMenuItem.Text = "Distance Test...";
            this.distanceTestToolStripMenuItem.Click += new System.EventHandler(this.distanceTestMenuItem_Click);
            // 
            // dMXToolStripMenuItem
            // 
            this.dMXToolStripMenuItem.Name = "dMXToolStripMenuItem";
            this.dMXToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.dMXToolStripMenuItem.Text = "DMX Sequences...";
            this.dMXToolStripMenuItem.Click += new System.EventHandler(this.dMXToolStripMenuItem_Click);
            // 
            // firingModulesToolStripMenuItem
            // 
            this.firingModulesToolStripMenuItem.Name = "firingModulesToolStripMenuItem";
            this.firingModulesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.firingModulesToolStripMenuItem.Text = "Firing Modules...";
            this.firingModulesToolStripMenuItem.Click += new System.EventHandler(this.firingModulesMenuItem_Click);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.generalSettingsToolStripMenuItem,
            this.fieldSettingsToolStripMenuItem,
            this.resetScreenSettingsToolStripMenuItem,
            this.toolStripSeparator8,
            this.changeAccountToolStripMenuItem});
            this.settingsMenuItem.Name = "settingsMenuItem";
            this.settingsMenuItem.Size = new System.Drawing.Size(61, 20);
            this.settingsMenuItem.Text = "Settings";
            // 
            // generalSettingsToolStripMenuItem
            // 
            this.generalSettingsToolStripMenuItem.Name = "generalSettingsToolStripMenuItem";
            this.generalSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.generalSettingsToolStripMenuItem.Text = "General Settings...";
            this.generalSettingsToolStripMenuItem.Click += new System.EventHandler(this.generalSettingsToolStripMenuItem_Click);
            // 
            // fieldSettingsToolStripMenuItem
            // 
            this.fieldSettingsToolStripMenuItem.Name = "fieldSettingsToolStripMenuItem";
            this.fieldSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.fieldSettingsToolStripMenuItem.Text = "Field Settings...";
            this.fieldSettingsToolStripMenuItem.Click += new System.EventHandler(this.fieldSettingsToolStripMenuItem_Click);
            // 
            // resetScreenSettingsToolStripMenuItem
            // 
            this.resetScreenSettingsToolStripMenuItem.Name = "resetScreenSettingsToolStripMenuItem";
            this.resetScreenSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.resetScreenSettingsToolStripMenuItem.Text = "Reset Screen Settings";
            this.resetScreenSettingsToolStripMenuItem.Click += new System.EventHandler(this.resetScreenSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(177, 6);
            // 
            // changeAccountToolStripMenuItem
            // 
            this.changeAccountToolStripMenuItem.Name = "changeAccountToolStripMenuItem";
            this.changeAccountToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.changeAccountToolStripMenuItem.Text = "Change Account...";
            this.changeAccountToolStripMenuItem.Click += new System.EventHandler(this.changeAccountToolStripMenuItem_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showCreatorGuideToolStripMenuItem,
            this.toolStripSeparator9,
            this.aboutToolStripMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpMenuItem.Text = "Help";
            // 
            // showCreatorGuideToolStripMenuItem
            // 
            this.showCreatorGuideToolStripMenuItem.Name = "showCreatorGuideToolStripMenuItem";
            this.showCreatorGuideToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.showCreatorGuideToolStripMenuItem.Text = "ZalbeRel Guide";
            this.showCreatorGuideToolStripMenuItem.Click += new System.EventHandler(this.showCreatorGuideToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(177, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.bravovoCubeStatusGroupBox);
            this.controlPanel.Controls.Add(this.bumpGroupBox);
            this.controlPanel.Controls.Add(this.stepFireGroup);
            this.controlPanel.Controls.Add(this.showControlGroupBox);
            this.controlPanel.Controls.Add(this.showGroupBox);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.controlPanel.Location = new System.Drawing.Point(0, 24);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Padding = new System.Windows.Forms.Padding(3);
            this.controlPanel.Size = new System.Drawing.Size(220, 737);
            this.controlPanel.TabIndex = 1;
            // 
            // showGroupBox
            // 
            this.showGroupBox.Controls.Add(this.showRemainingLabel);
            this.showGroupBox.Controls.Add(this.label6);
            this.showGroupBox.Controls.Add(this.showCurrentLabel);
            this.showGroupBox.Controls.Add(this.label4);
            this.showGroupBox.Controls.Add(this.showDurationLabel);
            this.showGroupBox.Controls.Add(this.label1);
            this.showGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.showGroupBox.Location = new System.Drawing.Point(3, 3);
            this.showGroupBox.Name = "showGroupBox";
            this.showGroupBox.Size = new System.Drawing.Size(214, 82);
            this.showGroupBox.TabIndex = 0;
            this.showGroupBox.Text = "Show";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Duration:";
            // 
            // showDurationLabel
            // 
            this.showDurationLabel.AutoSize = true;
            this.showDurationLabel.Location = new System.Drawing.Point(90, 20);
            this.showDurationLabel.Name = "showDurationLabel";
            this.showDurationLabel.Size = new System.Drawing.Size(60, 13);
            this.showDurationLabel.TabIndex = 1;
            this.showDurationLabel.Text = "00:00.00";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Current:";
            // 
            // showCurrentLabel
            // 
            this.showCurrentLabel.AutoSize = true;
            this.showCurrentLabel.Location = new System.Drawing.Point(90, 40);
            this.showCurrentLabel.Name = "showCurrentLabel";
            this.showCurrentLabel.Size = new System.Drawing.Size(60, 13);
            this.showCurrentLabel.TabIndex = 3;
            this.showCurrentLabel.Text = "00:00.00";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Remaining:";
            // 
            // showRemainingLabel
            // 
            this.showRemainingLabel.AutoSize = true;
            this.showRemainingLabel.Location = new System.Drawing.Point(90, 60);
            this.showRemainingLabel.Name = "showRemainingLabel";
            this.showRemainingLabel.Size = new System.Drawing.Size(60, 13);
            this.showRemainingLabel.TabIndex = 5;
            this.showRemainingLabel.Text = "00:00.00";
            // 
            // showControlGroupBox
            // 
            this.showControlGroupBox.Controls.Add(this.stopShowButton);
            this.showControlGroupBox.Controls.Add(this.startPauseButton);
            this.showControlGroupBox.Controls.Add(this.manualFiringButton);
            this.showControlGroupBox.Controls.Add(this.armSwitchControl);
            this.showControlGroupBox.Controls.Add(this.label2);
            this.showControlGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.showControlGroupBox.Location = new System.Drawing.Point(3, 85);
            this.showControlGroupBox.Name = "showControlGroupBox";
            this.showControlGroupBox.Size = new System.Drawing.Size(214, 50);
            this.showControlGroupBox.TabIndex = 1;
            this.showControlGroupBox.Text = "Show Control";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Arm";
            // 
            // armSwitchControl
            // 
            this.armSwitchControl.Location = new System.Drawing.Point(36, 19);
            this.armSwitchControl.Name = "armSwitchControl";
            this.armSwitchControl.Size = new System.Drawing.Size(44, 22);
            this.armSwitchControl.TabIndex = 1;
            this.armSwitchControl.UseVisualStyleBackColor = true;
            this.armSwitchControl.CheckedChanged += new System.EventHandler(this.armSwitchControl_CheckedChanged);
            // 
            // manualFiringButton
            // 
            this.manualFiringButton.Location = new System.Drawing.Point(108, 17);
            this.manualFiringButton.Name = "manualFiringButton";
            this.manualFiringButton.Size = new System.Drawing.Size(100, 25);
            this.manualFiringButton.TabIndex = 2;
            this.manualFiringButton.Text = "Manual Firing";
            this.manualFiringButton.UseVisualStyleBackColor = true;
            this.manualFiringButton.Click += new System.EventHandler(this.manualFiringButton_Click);
            // 
            // startPauseButton
            // 
            this.startPauseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.startPauseButton.Location = new System.Drawing.Point(6, 51);
            this.startPauseButton.Name = "startPauseButton";
            this.startPauseButton.Size = new System.Drawing.Size(202, 34);
            this.startPauseButton.TabIndex = 3;
            this.startPauseButton.Text = "Start Show";
            this.startPauseButton.UseVisualStyleBackColor = true;
            this.startPauseButton.Click += new System.EventHandler(this.startPauseButton_Click);
            // 
            // stopShowButton
            // 
            this.stopShowButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.stopShowButton.Location = new System.Drawing.Point(6, 94);
            this.stopShowButton.Name = "stopShowButton";
            this.stopShowButton.Size = new System.Drawing.Size(202, 34);
            this.stopShowButton.TabIndex = 4;
            this.stopShowButton.Text = "Stop Show";
            this.stopShowButton.UseVisualStyleBackColor = true;
            this.stopShowButton.Click += new System.EventHandler(this.stopShowButton_Click);
            // 
            // stepFireGroup
            // 
            this.stepFireGroup.Controls.Add(this.stepFireButton);
            this.stepFireGroup.Controls.Add(this.stepStatusLabel);
            this.stepFireGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.stepFireGroup.Location = new System.Drawing.Point(3, 135);
            this.stepFireGroup.Name = "stepFireGroup";
            this.stepFireGroup.Size = new System.Drawing.Size(214, 90);
            this.stepFireGroup.TabIndex = 2;
            this.stepFireGroup.Text = "Step Fire";
            // 
            // stepStatusLabel
            // 
            this.stepStatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.stepStatusLabel.Location = new System.Drawing.Point(6, 18);
            this.stepStatusLabel.Name = "stepStatusLabel";
            this.stepStatusLabel.Size = new System.Drawing.Size(202, 20);
            this.stepStatusLabel.TabIndex = 0;
            this.stepStatusLabel.Text = "No Steps";
            this.stepStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stepFireButton
            // 
            this.stepFireButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.stepFireButton.Location = new System.Drawing.Point(6, 42);
            this.stepFireButton.Name = "stepFireButton";
            this.stepFireButton.Size = new System.Drawing.Size(202, 40);
            this.stepFireButton.TabIndex = 1;
            this.stepFireButton.Text = "STEP";
            this.stepFireButton.UseVisualStyleBackColor = true;
            this.stepFireButton.Click += new System.EventHandler(this.stepFireButton_Click);
            // 
            // bumpGroupBox
            // 
            this.bumpGroupBox.Controls.Add(this.bumpMusicCheckBox);
            this.bumpGroupBox.Controls.Add(this.bumpNextCueButton);
            this.bumpGroupBox.Controls.Add(this.bump5SecButton);
            this.bumpGroupBox.Controls.Add(this.bump1SecButton);
            this.bumpGroupBox.Controls.Add(this.bump05SecButton);
            this.bumpGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.bumpGroupBox.Location = new System.Drawing.Point(3, 225);
            this.bumpGroupBox.Name = "bumpGroupBox";
            this.bumpGroupBox.Size = new System.Drawing.Size(214, 104);
            this.bumpGroupBox.TabIndex = 3;
            this.bumpGroupBox.Text = "Bump";
            // 
            // bump05SecButton
            // 
            this.bump05SecButton.Location = new System.Drawing.Point(6, 19);
            this.bump05SecButton.Name = "bump05SecButton";
            this.bump05SecButton.Size = new System.Drawing.Size(64, 25);
            this.bump05SecButton.TabIndex = 0;
            this.bump05SecButton.Tag = "0";
            this.bump05SecButton.Text = "+0.5 Sec";
            this.bump05SecButton.UseVisualStyleBackColor = true;
            this.bump05SecButton.Click += new System.EventHandler(this.bumpButton_Click);
            // 
            // bump1SecButton
            // 
            this.bump1SecButton.Location = new System.Drawing.Point(75, 19);
            this.bump1SecButton.Name = "bump1SecButton";
            this.bump1SecButton.Size = new System.Drawing.Size(64, 25);
            this.bump1SecButton.TabIndex = 1;
            this.bump1SecButton.Tag = "1";
            this.bump1SecButton.Text = "+1 Sec";
            this.bump1SecButton.UseVisualStyleBackColor = true;
            this.bump1SecButton.Click += new System.EventHandler(this.bumpButton_Click);
            // 
            // bump5SecButton
            // 
            this.bump5SecButton.Location = new System.Drawing.Point(144, 19);
            this.bump5SecButton.Name = "bump5SecButton";
            this.bump5SecButton.Size = new System.Drawing.Size(64, 25);
            this.bump5SecButton.TabIndex = 2;
            this.bump5SecButton.Tag = "2";
            this.bump5SecButton.Text = "+5 Sec";
            this.bump5SecButton.UseVisualStyleBackColor = true;
            this.bump5SecButton.Click += new System.EventHandler(this.bumpButton_Click);
            // 
            // bumpNextCueButton
            // 
            this.bumpNextCueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.bumpNextCueButton.Location = new System.Drawing.Point(6, 48);
            this.bumpNextCueButton.Name = "bumpNextCueButton";
            this.bumpNextCueButton.Size = new System.Drawing.Size(202, 25);
            this.bumpNextCueButton.TabIndex = 3;
            this.bumpNextCueButton.Tag = "3";
            this.bumpNextCueButton.Text = "Next Cue";
            this.bumpNextCueButton.UseVisualStyleBackColor = true;
            this.bumpNextCueButton.Click += new System.EventHandler(this.bumpButton_Click);
            // 
            // bumpMusicCheckBox
            // 
            this.bumpMusicCheckBox.AutoSize = true;
            this.bumpMusicCheckBox.Location = new System.Drawing.Point(8, 79);
            this.bumpMusicCheckBox.Name = "bumpMusicCheckBox";
            this.bumpMusicCheckBox.Size = new System.Drawing.Size(83, 17);
            this.bumpMusicCheckBox.TabIndex = 4;
            this.bumpMusicCheckBox.Text = "Bump Music";
            this.bumpMusicCheckBox.UseVisualStyleBackColor = true;
            // 
            // bravovoCubeStatusGroupBox
            // 
            this.bravovoCubeStatusGroupBox.Controls.Add(this.statusListBox);
            this.bravovoCubeStatusGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bravovoCubeStatusGroupBox.Location = new System.Drawing.Point(3, 329);
            this.bravovoCubeStatusGroupBox.Name = "bravovoCubeStatusGroupBox";
            this.bravovoCubeStatusGroupBox.Size = new System.Drawing.Size(214, 405);
            this.bravovoCubeStatusGroupBox.TabIndex = 4;
            this.bravovoCubeStatusGroupBox.Text = "Connected Cubes";
            // 
            // statusListBox
            // 
            this.statusListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusListBox.FormattingEnabled = true;
            this.statusListBox.IntegralHeight = false;
            this.statusListBox.Location = new System.Drawing.Point(3, 16);
            this.statusListBox.Name = "statusListBox";
            this.statusListBox.Size = new System.Drawing.Size(208, 386);
            this.statusListBox.TabIndex = 0;
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.scriptToolStripContainer);
            this.mainSplitContainer.Panel2.Controls.Add(this.itemsSplitContainer);
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Location = new System.Drawing.Point(220, 24);
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mainSplitContainer.Size = new System.Drawing.Size(1044, 737);
            this.mainSplitContainer.SplitterDistance = 300;
            this.mainSplitContainer.TabIndex = 2;
            this.mainSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.mainSplitContainer_SplitterMoved);
            // 
            // scriptToolStripContainer
            // 
            this.scriptToolStripContainer.ContentPanel.Controls.Add(this.scriptContainerPanel);
            this.scriptToolStripContainer.ContentPanel.Size = new System.Drawing.Size(1044, 275);
            this.scriptToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptToolStripContainer.Location = new System.Drawing.Point(0, 0);
            this.scriptToolStripContainer.Name = "scriptToolStripContainer";
            this.scriptToolStripContainer.Size = new System.Drawing.Size(1044, 300);
            this.scriptToolStripContainer.TabIndex = 0;
            this.scriptToolStripContainer.Text = "scriptToolStripContainer";
            this.scriptToolStripContainer.TopToolStripPanel.Controls.Add(this.musicToolStrip);
            // 
            // scriptContainerPanel
            // 
            this.scriptContainerPanel.Controls.Add(this.cueContainer);
            this.scriptContainerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptContainerPanel.Location = new System.Drawing.Point(0, 0);
            this.scriptContainerPanel.Name = "scriptContainerPanel";
            this.scriptContainerPanel.Size = new System.Drawing.Size(1044, 275);
            this.scriptContainerPanel.TabIndex = 0;
            // 
            // cueContainer
            // 
            this.cueContainer.ContextMenuStrip = this.musicMenuStrip;
            this.cueContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cueContainer.Location = new System.Drawing.Point(0, 0);
            this.cueContainer.Name = "cueContainer";
            this.cueContainer.Size = new System.Drawing.Size(1044, 275);
            this.cueContainer.TabIndex = 0;
            // 
            // musicToolStrip
            // 
            this.musicToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMusicStripButton,
            this.editMusicStripButton,
            this.deleteMusicStripButton,
            this.toolStripSeparator1,
            this.playStripButton,
            this.stopStripButton,
            this.toolStripSeparator2,
            this.alignBreakTimeStripButton,
            this.continuousStripButton,
            this.alignTimelineStripButton,
            this.toolStripSeparator4,
            this.addEmptyCueStripButton,
            this.toolStripSeparator13,
            this.zoomOutStripButton,
            this.zoomInStripButton});
            this.musicToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.musicToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.musicToolStrip.Location = new System.Drawing.Point(3, 0);
            this.musicToolStrip.Name = "musicToolStrip";
            this.musicToolStrip.Size = new System.Drawing.Size(640, 25);
            this.musicToolStrip.TabIndex = 0;
            this.musicToolStrip.Text = "musicToolStrip";
            // 
            // addMusicStripButton
            // 
            this.addMusicStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addMusicStripButton.Name = "addMusicStripButton";
            this.addMusicStripButton.Size = new System.Drawing.Size(62, 22);
            this.addMusicStripButton.Text = "Add Music";
            this.addMusicStripButton.ToolTipText = "Add Music";
            this.addMusicStripButton.Click += new System.EventHandler(this.addMusicStripButton_Click);
            // 
            // editMusicStripButton
            // 
            this.editMusicStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.editMusicStripButton.Name = "editMusicStripButton";
            this.editMusicStripButton.Size = new System.Drawing.Size(92, 22);
            this.editMusicStripButton.Text = "Music Settings";
            this.editMusicStripButton.ToolTipText = "Music Settings";
            this.editMusicStripButton.Click += new System.EventHandler(this.musicStripButton_Click);
            // 
            // deleteMusicStripButton
            // 
            this.deleteMusicStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteMusicStripButton.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteMusicStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteMusicStripButton.Name = "deleteMusicStripButton";
            this.deleteMusicStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteMusicStripButton.Text = "Delete Music";
            this.deleteMusicStripButton.Click += new System.EventHandler(this.deleteMusicStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 6);
            // 
            // playStripButton
            // 
            this.playStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.playStripButton.Image = global::ZalbeRel.Properties.Resources.play;
            this.playStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.playStripButton.Name = "playStripButton";
            this.playStripButton.Size = new System.Drawing.Size(23, 22);
            this.playStripButton.Text = "Play";
            this.playStripButton.Click += new System.EventHandler(this.playStripButton_Click);
            // 
            // stopStripButton
            // 
            this.stopStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopStripButton.Image = global::ZalbeRel.Properties.Resources.stop;
            this.stopStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopStripButton.Name = "stopStripButton";
            this.stopStripButton.Size = new System.Drawing.Size(23, 22);
            this.stopStripButton.Text = "Stop";
            this.stopStripButton.Click += new System.EventHandler(this.stopStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 6);
            // 
            // alignBreakTimeStripButton
            // 
            this.alignBreakTimeStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.alignBreakTimeStripButton.Name = "alignBreakTimeStripButton";
            this.alignBreakTimeStripButton.Size = new System.Drawing.Size(104, 22);
            this.alignBreakTimeStripButton.Text = "Align Break Time";
            this.alignBreakTimeStripButton.ToolTipText = "Align Break Time of Selected Cues";
            this.alignBreakTimeStripButton.Click += new System.EventHandler(this.alignBreakTimeStripButton_Click);
            // 
            // continuousStripButton
            // 
            this.continuousStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.continuousStripButton.Name = "continuousStripButton";
            this.continuousStripButton.Size = new System.Drawing.Size(68, 22);
            this.continuousStripButton.Text = "Continuous";
            this.continuousStripButton.ToolTipText = "Make Selected Cues Continuous";
            this.continuousStripButton.Click += new System.EventHandler(this.continuousStripButton_Click);
            // 
            // alignTimelineStripButton
            // 
            this.alignTimelineStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.alignTimelineStripButton.Name = "alignTimelineStripButton";
            this.alignTimelineStripButton.Size = new System.Drawing.Size(110, 22);
            this.alignTimelineStripButton.Text = "Align to Timeline";
            this.alignTimelineStripButton.ToolTipText = "Align Selected Cues to the Timeline";
            this.alignTimelineStripButton.Click += new System.EventHandler(this.alignTimelineStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 6);
            // 
            // addEmptyCueStripButton
            // 
            this.addEmptyCueStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addEmptyCueStripButton.Name = "addEmptyCueStripButton";
            this.addEmptyCueStripButton.Size = new System.Drawing.Size(86, 22);
            this.addEmptyCueStripButton.Text = "Add Empty Cue";
            this.addEmptyCueStripButton.ToolTipText = "Add Empty Cue at the Timeline";
            this.addEmptyCueStripButton.Click += new System.EventHandler(this.addEmptyCueStripButton_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 6);
            // 
            // zoomOutStripButton
            // 
            this.zoomOutStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomOutStripButton.Image = global::ZalbeRel.Properties.Resources.search_minus;
            this.zoomOutStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomOutStripButton.Name = "zoomOutStripButton";
            this.zoomOutStripButton.Size = new System.Drawing.Size(23, 22);
            this.zoomOutStripButton.Text = "Zoom Out";
            this.zoomOutStripButton.Click += new System.EventHandler(this.zoomOutStripButton_Click);
            // 
            // zoomInStripButton
            // 
            this.zoomInStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.zoomInStripButton.Image = global::ZalbeRel.Properties.Resources.search_plus;
            this.zoomInStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.zoomInStripButton.Name = "zoomInStripButton";
            this.zoomInStripButton.Size = new System.Drawing.Size(23, 22);
            this.zoomInStripButton.Text = "Zoom In";
            this.zoomInStripButton.Click += new System.EventHandler(this.zoomInStripButton_Click);
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(0, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(100, 25);
            this.miniToolStrip.TabIndex = 0;
            // 
            // itemsSplitContainer
            // 
            this.itemsSplitContainer.Panel1.Controls.Add(this.cuesListView);
            this.itemsSplitContainer.Panel1.Controls.Add(this.dmxListView);
            this.itemsSplitContainer.Panel1.Controls.Add(this.stepsListView);
            this.itemsSplitContainer.Panel1.Controls.Add(this.cuesToolStrip);
            this.itemsSplitContainer.Panel1.Controls.Add(this.CuesHeader);
            this.itemsSplitContainer.Panel1.Controls.Add(this.cuesStatusStrip);
            this.itemsSplitContainer.Panel2.Controls.Add(this.masterStashListView);
            this.itemsSplitContainer.Panel2.Controls.Add(this.sequenceListView);
            this.itemsSplitContainer.Panel2.Controls.Add(this.stashListView);
            this.itemsSplitContainer.Panel2.Controls.Add(this.stashToolStrip);
            this.itemsSplitContainer.Panel2.Controls.Add(this.StashHeader);
            this.itemsSplitContainer.Panel2.Controls.Add(this.stashStatusStrip);
            this.itemsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemsSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.itemsSplitContainer.Name = "itemsSplitContainer";
            this.itemsSplitContainer.Size = new System.Drawing.Size(1044, 433);
            this.itemsSplitContainer.SplitterDistance = 620;
            this.itemsSplitContainer.TabIndex = 0;
            // 
            // CuesHeader
            // 
            this.CuesHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cuesStripButton,
            this.stepsStripButton,
            this.dmxStripButton,
            this.itemSearchTextBox,
            this.searchItemStripLabel});
            this.CuesHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.CuesHeader.Location = new System.Drawing.Point(0, 0);
            this.CuesHeader.Name = "CuesHeader";
            this.CuesHeader.Size = new System.Drawing.Size(620, 25);
            this.CuesHeader.TabIndex = 0;
            this.CuesHeader.Text = "CuesHeader";
            // 
            // cuesStripButton
            // 
            this.cuesStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cuesStripButton.Name = "cuesStripButton";
            this.cuesStripButton.Size = new System.Drawing.Size(32, 22);
            this.cuesStripButton.Text = "Cues";
            this.cuesStripButton.Click += new System.EventHandler(this.itemTabStripButton_Click);
            // 
            // stepsStripButton
            // 
            this.stepsStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stepsStripButton.Name = "stepsStripButton";
            this.stepsStripButton.Size = new System.Drawing.Size(38, 22);
            this.stepsStripButton.Text = "Steps";
            this.stepsStripButton.Click += new System.EventHandler(this.itemTabStripButton_Click);
            // 
            // dmxStripButton
            // 
            this.dmxStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dmxStripButton.Name = "dmxStripButton";
            this.dmxStripButton.Size = new System.Drawing.Size(26, 22);
            this.dmxStripButton.Text = "DMX";
            this.dmxStripButton.Click += new System.EventHandler(this.itemTabStripButton_Click);
            // 
            // itemSearchTextBox
            // 
            this.itemSearchTextBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.itemSearchTextBox.Name = "itemSearchTextBox";
            // Mono sizes a tool strip text box to its text; the minimum keeps the box usable when empty.
            this.itemSearchTextBox.TextBox.MinimumSize = new System.Drawing.Size(160, 0);
            this.itemSearchTextBox.Size = new System.Drawing.Size(160, 25);
            this.itemSearchTextBox.TextChanged += new System.EventHandler(this.itemsSearchTextBox_TextChanged);
            // 
            // searchItemStripLabel
            // 
            this.searchItemStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.searchItemStripLabel.Name = "searchItemStripLabel";
            this.searchItemStripLabel.Size = new System.Drawing.Size(42, 22);
            this.searchItemStripLabel.Text = "Search";
            // 
            // cuesToolStrip
            // 
            this.cuesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addItemStripButton,
            this.addCueStripButton,
            this.duplicateItemStripButton,
            this.editItemStripButton,
            this.deleteItemStripButton,
            this.printItemListingStripButton,
            this.toolStripSeparator11,
            this.gridCueStripButton,
            this.autoNumberStripSplitButton,
            this.toolStripSeparator15,
            this.importCueStripButton,
            this.exportCuesButton});
            this.cuesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.cuesToolStrip.Location = new System.Drawing.Point(0, 25);
            this.cuesToolStrip.Name = "cuesToolStrip";
            this.cuesToolStrip.Size = new System.Drawing.Size(620, 25);
            this.cuesToolStrip.TabIndex = 1;
            this.cuesToolStrip.Text = "cuesToolStrip";
            // 
            // addItemStripButton
            // 
            this.addItemStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addItemStripButton.Image = global::ZalbeRel.Properties.Resources.plus;
            this.addItemStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addItemStripButton.Name = "addItemStripButton";
            this.addItemStripButton.Size = new System.Drawing.Size(23, 22);
            this.addItemStripButton.Text = "Add";
            this.addItemStripButton.ToolTipText = "Add Cue";
            this.addItemStripButton.Click += new System.EventHandler(this.addItemStripButton_Click);
            // 
            // addCueStripButton
            // 
            this.addCueStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addCueStripButton.Name = "addCueStripButton";
            this.addCueStripButton.Size = new System.Drawing.Size(50, 22);
            this.addCueStripButton.Text = "Add Cue";
            this.addCueStripButton.ToolTipText = "Add Cue to Step";
            this.addCueStripButton.Click += new System.EventHandler(this.addCueStripButton_Click);
            // 
            // duplicateItemStripButton
            // 
            this.duplicateItemStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.duplicateItemStripButton.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateItemStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.duplicateItemStripButton.Name = "duplicateItemStripButton";
            this.duplicateItemStripButton.Size = new System.Drawing.Size(23, 22);
            this.duplicateItemStripButton.Text = "Duplicate";
            this.duplicateItemStripButton.ToolTipText = "Duplicate Cue";
            this.duplicateItemStripButton.Click += new System.EventHandler(this.duplicateItemStripButton_Click);
            // 
            // editItemStripButton
            // 
            this.editItemStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editItemStripButton.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editItemStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editItemStripButton.Name = "editItemStripButton";
            this.editItemStripButton.Size = new System.Drawing.Size(23, 22);
            this.editItemStripButton.Text = "Edit";
            this.editItemStripButton.ToolTipText = "Edit Cue";
            this.editItemStripButton.Click += new System.EventHandler(this.editItemStripButton_Click);
            // 
            // deleteItemStripButton
            // 
            this.deleteItemStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteItemStripButton.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteItemStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteItemStripButton.Name = "deleteItemStripButton";
            this.deleteItemStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteItemStripButton.Text = "Delete";
            this.deleteItemStripButton.ToolTipText = "Delete Cue";
            this.deleteItemStripButton.Click += new System.EventHandler(this.deleteItemStripButton_Click);
            // 
            // printItemListingStripButton
            // 
            this.printItemListingStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printItemListingStripButton.Image = global::ZalbeRel.Properties.Resources.print;
            this.printItemListingStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printItemListingStripButton.Name = "printItemListingStripButton";
            this.printItemListingStripButton.Size = new System.Drawing.Size(23, 22);
            this.printItemListingStripButton.Text = "Print";
            this.printItemListingStripButton.ToolTipText = "Print Cue Listing";
            this.printItemListingStripButton.Click += new System.EventHandler(this.printItemListingStripButton_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 6);
            // 
            // gridCueStripButton
            // 
            this.gridCueStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.gridCueStripButton.Name = "gridCueStripButton";
            this.gridCueStripButton.Size = new System.Drawing.Size(32, 22);
            this.gridCueStripButton.Text = "Grid";
            this.gridCueStripButton.ToolTipText = "Grid Editing";
            this.gridCueStripButton.Click += new System.EventHandler(this.gridItemStripButton_Click);
            // 
            // autoNumberStripSplitButton
            // 
            this.autoNumberStripSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoNumber12MenuItem,
            this.autoNumber24MenuItem});
            this.autoNumberStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.autoNumberStripSplitButton.Name = "autoNumberStripSplitButton";
            this.autoNumberStripSplitButton.Size = new System.Drawing.Size(121, 22);
            this.autoNumberStripSplitButton.Text = "Auto Number: No";
            this.autoNumberStripSplitButton.ButtonClick += new System.EventHandler(this.autoNumberStripSplitButton_ButtonClick);
            // 
            // autoNumber12MenuItem
            // 
            this.autoNumber12MenuItem.Name = "autoNumber12MenuItem";
            this.autoNumber12MenuItem.Size = new System.Drawing.Size(180, 22);
            this.autoNumber12MenuItem.Text = "12 Cues per Area";
            this.autoNumber12MenuItem.Click += new System.EventHandler(this.autoNumber12MenuItem_Click);
            // 
            // autoNumber24MenuItem
            // 
            this.autoNumber24MenuItem.Name = "autoNumber24MenuItem";
            this.autoNumber24MenuItem.Size = new System.Drawing.Size(180, 22);
            this.autoNumber24MenuItem.Text = "24 Cues per Area";
            this.autoNumber24MenuItem.Click += new System.EventHandler(this.autoNumber24MenuItem_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 6);
            // 
            // importCueStripButton
            // 
            this.importCueStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.importCueStripButton.Image = global::ZalbeRel.Properties.Resources.import_csv;
            this.importCueStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.importCueStripButton.Name = "importCueStripButton";
            this.importCueStripButton.Size = new System.Drawing.Size(23, 22);
            this.importCueStripButton.Text = "Import";
            this.importCueStripButton.ToolTipText = "Import Cues";
            this.importCueStripButton.Click += new System.EventHandler(this.importCueStripButton_Click);
            // 
            // exportCuesButton
            // 
            this.exportCuesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportCuesButton.Image = global::ZalbeRel.Properties.Resources.export_csv;
            this.exportCuesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportCuesButton.Name = "exportCuesButton";
            this.exportCuesButton.Size = new System.Drawing.Size(23, 22);
            this.exportCuesButton.Text = "Export";
            this.exportCuesButton.ToolTipText = "Export Cues";
            this.exportCuesButton.Click += new System.EventHandler(this.exportCuesButton_Click);
            // 
            // cuesListView
            // 
            this.cuesListView.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.cueModuleColumn,
            this.cueAreaColumn,
            this.cueCueColumn,
            this.cueFiringTypeColumn,
            this.cueNameColumn,
            this.cueIgnitionTimeColumn,
            this.cueBreakTimeColumn,
            this.cueDurationColumn,
            this.cueDelayColumn,
            this.cueShotsColumn,
            this.cueDescriptionColumn,
            this.cueCaliberColumn,
            this.cuePositionColumn,
            this.cueAngleColumn});
            this.cuesListView.AllowColumnReorder = true;
            this.cuesListView.CellEditUseWholeCell = false;
            this.cuesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cueModuleColumn,
            this.cueAreaColumn,
            this.cueCueColumn,
            this.cueFiringTypeColumn,
            this.cueNameColumn,
            this.cueIgnitionTimeColumn,
            this.cueBreakTimeColumn,
            this.cueDurationColumn,
            this.cueDelayColumn,
            this.cueShotsColumn,
            this.cueDescriptionColumn,
            this.cueCaliberColumn,
            this.cuePositionColumn,
            this.cueAngleColumn});
            this.cuesListView.ContextMenuStrip = this.itemsMenuStrip;
            this.cuesListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.cuesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cuesListView.FullRowSelect = true;
            this.cuesListView.HideSelection = false;
            this.cuesListView.Location = new System.Drawing.Point(0, 50);
            this.cuesListView.Name = "cuesListView";
            this.cuesListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.cuesListView.ShowGroups = false;
            this.cuesListView.Size = new System.Drawing.Size(600, 330);
            this.cuesListView.TabIndex = 2;
            this.cuesListView.UseCompatibleStateImageBehavior = false;
            this.cuesListView.UseFilterIndicator = true;
            this.cuesListView.UseFiltering = true;
            this.cuesListView.View = System.Windows.Forms.View.Details;
            this.cuesListView.SelectionChanged += new System.EventHandler(this.cuesListView_SelectionChanged);
            this.cuesListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cuesListView_MouseDoubleClick);
            this.cuesListView.Filter += new System.EventHandler<BrightIdeasSoftware.FilterEventArgs>(this.cuesListView_Filter);
            this.cuesListView.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.cuesListView_FormatRow);
            this.cuesListView.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.cuesListView_FormatCell);
            this.cuesListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cuesListView_KeyUp);
            this.cuesListView.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.cuesListView_CellEditStarting);
            this.cuesListView.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.cuesListView_CellEditValidating);
            this.cuesListView.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.cuesListView_CellEditFinishing);
            // 
            // cueModuleColumn
            // 
            this.cueModuleColumn.AspectName = "ModuleName";
            this.cueModuleColumn.Text = "Module";
            this.cueModuleColumn.Width = 80;
            // 
            // cueAreaColumn
            // 
            this.cueAreaColumn.AspectName = "Area";
            this.cueAreaColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cueAreaColumn.Text = "Area";
            this.cueAreaColumn.Width = 45;
            // 
            // cueCueColumn
            // 
            this.cueCueColumn.AspectName = "Cue";
            this.cueCueColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cueCueColumn.Text = "Cue";
            this.cueCueColumn.Width = 45;
            // 
            // cueFiringTypeColumn
            // 
            this.cueFiringTypeColumn.AspectName = "FiringTypeStr";
            this.cueFiringTypeColumn.Text = "Firing Type";
            this.cueFiringTypeColumn.Width = 70;
            // 
            // cueNameColumn
            // 
            this.cueNameColumn.AspectName = "Name";
            this.cueNameColumn.Text = "Name";
            this.cueNameColumn.Width = 150;
            // 
            // cueIgnitionTimeColumn
            // 
            this.cueIgnitionTimeColumn.AspectName = "IgnitionTimeStr";
            this.cueIgnitionTimeColumn.Text = "Ignition Time";
            this.cueIgnitionTimeColumn.Width = 80;
            // 
            // cueBreakTimeColumn
            // 
            this.cueBreakTimeColumn.AspectName = "BreakTimeStr";
            this.cueBreakTimeColumn.IsEditable = false;
            this.cueBreakTimeColumn.Text = "Break Time";
            this.cueBreakTimeColumn.Width = 80;
            // 
            // cueDurationColumn
            // 
            this.cueDurationColumn.AspectName = "DurationStr";
            this.cueDurationColumn.Text = "Duration";
            this.cueDurationColumn.Width = 70;
            // 
            // cueDelayColumn
            // 
            this.cueDelayColumn.AspectName = "DelayStr";
            this.cueDelayColumn.Text = "Delay";
            this.cueDelayColumn.Width = 60;
            // 
            // cueShotsColumn
            // 
            this.cueShotsColumn.AspectName = "Shots";
            this.cueShotsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cueShotsColumn.Text = "Shots";
            this.cueShotsColumn.Width = 50;
            // 
            // cueDescriptionColumn
            // 
            this.cueDescriptionColumn.AspectName = "Description";
            this.cueDescriptionColumn.Text = "Description";
            this.cueDescriptionColumn.Width = 150;
            // 
            // cueCaliberColumn
            // 
            this.cueCaliberColumn.AspectName = "Caliber";
            this.cueCaliberColumn.Text = "Caliber";
            this.cueCaliberColumn.Width = 55;
            // 
            // cuePositionColumn
            // 
            this.cuePositionColumn.AspectName = "Position";
            this.cuePositionColumn.Text = "Position";
            this.cuePositionColumn.Width = 70;
            // 
            // cueAngleColumn
            // 
            this.cueAngleColumn.AspectName = "Angle";
            this.cueAngleColumn.Text = "Angle";
            this.cueAngleColumn.Width = 50;
            // 
            // stepsListView
            // 
            this.stepsListView.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.stepIDColumn,
            this.stepModuleColumn,
            this.stepAreaColumn,
            this.stepCueColumn,
            this.stepFiringTypeColumn,
            this.stepNameColumn,
            this.stepIgnitionTimeColumn,
            this.stepBreakTimeColumn,
            this.stepDurationColumn,
            this.stepDelayColumn,
            this.stepShotsColumn,
            this.stepDescriptionColumn,
            this.stepCaliberColumn,
            this.stepPositionColumn,
            this.stepAngleColumn});
            this.stepsListView.AllowColumnReorder = true;
            this.stepsListView.CellEditUseWholeCell = false;
            this.stepsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.stepIDColumn,
            this.stepModuleColumn,
            this.stepAreaColumn,
            this.stepCueColumn,
            this.stepFiringTypeColumn,
            this.stepNameColumn,
            this.stepIgnitionTimeColumn,
            this.stepBreakTimeColumn,
            this.stepDurationColumn,
            this.stepDelayColumn,
            this.stepShotsColumn,
            this.stepDescriptionColumn,
            this.stepCaliberColumn,
            this.stepPositionColumn,
            this.stepAngleColumn});
            this.stepsListView.ContextMenuStrip = this.itemsMenuStrip;
            this.stepsListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.stepsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stepsListView.FullRowSelect = true;
            this.stepsListView.HideSelection = false;
            this.stepsListView.Location = new System.Drawing.Point(0, 50);
            this.stepsListView.Name = "stepsListView";
            this.stepsListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.stepsListView.ShowGroups = true;
            this.stepsListView.Size = new System.Drawing.Size(600, 330);
            this.stepsListView.TabIndex = 3;
            this.stepsListView.UseCompatibleStateImageBehavior = false;
            this.stepsListView.UseFilterIndicator = true;
            this.stepsListView.UseFiltering = true;
            this.stepsListView.View = System.Windows.Forms.View.Details;
            this.stepsListView.SelectionChanged += new System.EventHandler(this.stepsListView_SelectionChanged);
            this.stepsListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.stepsListView_MouseDoubleClick);
            this.stepsListView.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.stepsListView_FormatRow);
            this.stepsListView.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.stepsListView_FormatCell);
            this.stepsListView.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.stepsListView_CellEditStarting);
            this.stepsListView.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.stepsListView_CellEditValidating);
            this.stepsListView.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.stepsListView_CellEditFinishing);
            // 
            // stepIDColumn
            // 
            this.stepIDColumn.IsEditable = false;
            this.stepIDColumn.Text = "Step";
            this.stepIDColumn.Width = 40;
            // 
            // stepModuleColumn
            // 
            this.stepModuleColumn.AspectName = "ModuleName";
            this.stepModuleColumn.Text = "Module";
            this.stepModuleColumn.Width = 80;
            // 
            // stepAreaColumn
            // 
            this.stepAreaColumn.AspectName = "Area";
            this.stepAreaColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepAreaColumn.Text = "Area";
            this.stepAreaColumn.Width = 45;
            // 
            // stepCueColumn
            // 
            this.stepCueColumn.AspectName = "Cue";
            this.stepCueColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepCueColumn.Text = "Cue";
            this.stepCueColumn.Width = 45;
            // 
            // stepFiringTypeColumn
            // 
            this.stepFiringTypeColumn.AspectName = "FiringTypeStr";
            this.stepFiringTypeColumn.Text = "Firing Type";
            this.stepFiringTypeColumn.Width = 70;
            // 
            // stepNameColumn
            // 
            this.stepNameColumn.AspectName = "Name";
            this.stepNameColumn.Text = "Name";
            this.stepNameColumn.Width = 150;
            // 
            // stepIgnitionTimeColumn
            // 
            this.stepIgnitionTimeColumn.AspectName = "IgnitionTimeStr";
            this.stepIgnitionTimeColumn.Text = "Ignition Time";
            this.stepIgnitionTimeColumn.Width = 80;
            // 
            // stepBreakTimeColumn
            // 
            this.stepBreakTimeColumn.AspectName = "BreakTimeStr";
            this.stepBreakTimeColumn.IsEditable = false;
            this.stepBreakTimeColumn.Text = "Break Time";
            this.stepBreakTimeColumn.Width = 80;
            // 
            // stepDurationColumn
            // 
            this.stepDurationColumn.AspectName = "DurationStr";
            this.stepDurationColumn.Text = "Duration";
            this.stepDurationColumn.Width = 70;
            // 
            // stepDelayColumn
            // 
            this.stepDelayColumn.AspectName = "DelayStr";
            this.stepDelayColumn.Text = "Delay";
            this.stepDelayColumn.Width = 60;
            // 
            // stepShotsColumn
            // 
            this.stepShotsColumn.AspectName = "Shots";
            this.stepShotsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stepShotsColumn.Text = "Shots";
            this.stepShotsColumn.Width = 50;
            // 
            // stepDescriptionColumn
            // 
            this.stepDescriptionColumn.AspectName = "Description";
            this.stepDescriptionColumn.Text = "Description";
            this.stepDescriptionColumn.Width = 150;
            // 
            // stepCaliberColumn
            // 
            this.stepCaliberColumn.AspectName = "Caliber";
            this.stepCaliberColumn.Text = "Caliber";
            this.stepCaliberColumn.Width = 55;
            // 
            // stepPositionColumn
            // 
            this.stepPositionColumn.AspectName = "Position";
            this.stepPositionColumn.Text = "Position";
            this.stepPositionColumn.Width = 70;
            // 
            // stepAngleColumn
            // 
            this.stepAngleColumn.AspectName = "Angle";
            this.stepAngleColumn.Text = "Angle";
            this.stepAngleColumn.Width = 50;
            // 
            // dmxListView
            // 
            this.dmxListView.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.dmxUniverseColumn,
            this.dmxChannelColumn,
            this.dmxValueColumn,
            this.dmxNameColumn,
            this.dmxIgnitionColumn,
            this.dmxDurationColumn,
            this.dmxDescColumn,
            this.dmxPositionColumn});
            this.dmxListView.AllowColumnReorder = true;
            this.dmxListView.CellEditUseWholeCell = false;
            this.dmxListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.dmxUniverseColumn,
            this.dmxChannelColumn,
            this.dmxValueColumn,
            this.dmxNameColumn,
            this.dmxIgnitionColumn,
            this.dmxDurationColumn,
            this.dmxDescColumn,
            this.dmxPositionColumn});
            this.dmxListView.ContextMenuStrip = this.itemsMenuStrip;
            this.dmxListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.dmxListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dmxListView.FullRowSelect = true;
            this.dmxListView.HideSelection = false;
            this.dmxListView.Location = new System.Drawing.Point(0, 50);
            this.dmxListView.Name = "dmxListView";
            this.dmxListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.dmxListView.ShowGroups = false;
            this.dmxListView.Size = new System.Drawing.Size(600, 330);
            this.dmxListView.TabIndex = 4;
            this.dmxListView.UseCompatibleStateImageBehavior = false;
            this.dmxListView.UseFilterIndicator = true;
            this.dmxListView.UseFiltering = true;
            this.dmxListView.View = System.Windows.Forms.View.Details;
            this.dmxListView.SelectionChanged += new System.EventHandler(this.dmxListView_SelectionChanged);
            this.dmxListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dmxListView_MouseDoubleClick);
            this.dmxListView.Filter += new System.EventHandler<BrightIdeasSoftware.FilterEventArgs>(this.dmxListView_Filter);
            this.dmxListView.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.dmxListView_FormatRow);
            this.dmxListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dmxListView_KeyUp);
            this.dmxListView.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.dmxListView_CellEditStarting);
            this.dmxListView.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.dmxListView_CellEditValidating);
            this.dmxListView.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.dmxListView_CellEditFinished);
            // 
            // dmxUniverseColumn
            // 
            this.dmxUniverseColumn.AspectName = "DMXUniverse";
            this.dmxUniverseColumn.Text = "Universe";
            this.dmxUniverseColumn.Width = 60;
            // 
            // dmxChannelColumn
            // 
            this.dmxChannelColumn.AspectName = "DMXChannel";
            this.dmxChannelColumn.Text = "Channel";
            this.dmxChannelColumn.Width = 60;
            // 
            // dmxValueColumn
            // 
            this.dmxValueColumn.AspectName = "DMXValue";
            this.dmxValueColumn.Text = "Value";
            this.dmxValueColumn.Width = 50;
            // 
            // dmxNameColumn
            // 
            this.dmxNameColumn.AspectName = "Name";
            this.dmxNameColumn.Text = "Name";
            this.dmxNameColumn.Width = 150;
            // 
            // dmxIgnitionColumn
            // 
            this.dmxIgnitionColumn.AspectName = "IgnitionTimeStr";
            this.dmxIgnitionColumn.Text = "Start Time";
            this.dmxIgnitionColumn.Width = 80;
            // 
            // dmxDurationColumn
            // 
            this.dmxDurationColumn.AspectName = "DurationStr";
            this.dmxDurationColumn.Text = "Duration";
            this.dmxDurationColumn.Width = 70;
            // 
            // dmxDescColumn
            // 
            this.dmxDescColumn.AspectName = "Description";
            this.dmxDescColumn.Text = "Description";
            this.dmxDescColumn.Width = 150;
            // 
            // dmxPositionColumn
            // 
            this.dmxPositionColumn.AspectName = "Position";
            this.dmxPositionColumn.Text = "Position";
            this.dmxPositionColumn.Width = 70;
            // 
            // cuesStatusStrip
            // 
            this.cuesStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cuesNextAreaLabel,
            this.cuesNextCueLabel,
            this.totalStepsLabel,
            this.itemTotalLabel});
            this.cuesStatusStrip.Location = new System.Drawing.Point(0, 411);
            this.cuesStatusStrip.Name = "cuesStatusStrip";
            this.cuesStatusStrip.Size = new System.Drawing.Size(620, 22);
            this.cuesStatusStrip.SizingGrip = false;
            this.cuesStatusStrip.TabIndex = 5;
            this.cuesStatusStrip.Text = "cuesStatusStrip";
            // 
            // cuesNextAreaLabel
            // 
            this.cuesNextAreaLabel.Name = "cuesNextAreaLabel";
            this.cuesNextAreaLabel.Size = new System.Drawing.Size(70, 17);
            this.cuesNextAreaLabel.Text = "Next Area: 1";
            // 
            // cuesNextCueLabel
            // 
            this.cuesNextCueLabel.Name = "cuesNextCueLabel";
            this.cuesNextCueLabel.Size = new System.Drawing.Size(70, 17);
            this.cuesNextCueLabel.Text = "Next Cue: 1";
            // 
            // totalStepsLabel
            // 
            this.totalStepsLabel.Name = "totalStepsLabel";
            this.totalStepsLabel.Size = new System.Drawing.Size(70, 17);
            this.totalStepsLabel.Text = "Steps: 0";
            // 
            // itemTotalLabel
            // 
            this.itemTotalLabel.Name = "itemTotalLabel";
            this.itemTotalLabel.Size = new System.Drawing.Size(70, 17);
            this.itemTotalLabel.Text = "Total: 0";
            // 
            // StashHeader
            // 
            this.StashHeader.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stashStripButton,
            this.findFireworkStripButton,
            this.sequenceStripButton,
            this.stashSearchTextBox,
            this.searchStashStripLabel});
            this.StashHeader.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.StashHeader.Location = new System.Drawing.Point(0, 0);
            this.StashHeader.Name = "StashHeader";
            this.StashHeader.Size = new System.Drawing.Size(420, 25);
            this.StashHeader.TabIndex = 0;
            this.StashHeader.Text = "StashHeader";
            // 
            // stashStripButton
            // 
            this.stashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.stashStripButton.Name = "stashStripButton";
            this.stashStripButton.Size = new System.Drawing.Size(38, 22);
            this.stashStripButton.Text = "Stash";
            this.stashStripButton.Click += new System.EventHandler(this.stashTabStripButton_Click);
            // 
            // findFireworkStripButton
            // 
            this.findFireworkStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.findFireworkStripButton.Name = "findFireworkStripButton";
            this.findFireworkStripButton.Size = new System.Drawing.Size(86, 22);
            this.findFireworkStripButton.Text = "Find Firework";
            this.findFireworkStripButton.Click += new System.EventHandler(this.stashTabStripButton_Click);
            // 
            // sequenceStripButton
            // 
            this.sequenceStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sequenceStripButton.Name = "sequenceStripButton";
            this.sequenceStripButton.Size = new System.Drawing.Size(62, 22);
            this.sequenceStripButton.Text = "Sequences";
            this.sequenceStripButton.Click += new System.EventHandler(this.stashTabStripButton_Click);
            // 
            // stashSearchTextBox
            // 
            this.stashSearchTextBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.stashSearchTextBox.Name = "stashSearchTextBox";
            // Mono sizes a tool strip text box to its text; the minimum keeps the box usable when empty.
            this.stashSearchTextBox.TextBox.MinimumSize = new System.Drawing.Size(140, 0);
            this.stashSearchTextBox.Size = new System.Drawing.Size(140, 25);
            this.stashSearchTextBox.TextChanged += new System.EventHandler(this.stashSearchTextBox_TextChanged);
            // 
            // searchStashStripLabel
            // 
            this.searchStashStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.searchStashStripLabel.Name = "searchStashStripLabel";
            this.searchStashStripLabel.Size = new System.Drawing.Size(42, 22);
            this.searchStashStripLabel.Text = "Search";
            // 
            // stashToolStrip
            // 
            this.stashToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addStashStripButton,
            this.duplicateStashStripButton,
            this.editStashStripButton,
            this.deleteStashStripButton,
            this.printStashStripButton,
            this.stashStripSeparator,
            this.createCueStashStripButton,
            this.createCueStashEndStripButton,
            this.addStepFromStashStripButton,
            this.addStepCueFromStashStripButton,
            this.replaceFireworkStripButton});
            this.stashToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.stashToolStrip.Location = new System.Drawing.Point(0, 25);
            this.stashToolStrip.Name = "stashToolStrip";
            this.stashToolStrip.Size = new System.Drawing.Size(420, 25);
            this.stashToolStrip.TabIndex = 1;
            this.stashToolStrip.Text = "stashToolStrip";
            // 
            // addStashStripButton
            // 
            this.addStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addStashStripButton.Image = global::ZalbeRel.Properties.Resources.plus;
            this.addStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addStashStripButton.Name = "addStashStripButton";
            this.addStashStripButton.Size = new System.Drawing.Size(23, 22);
            this.addStashStripButton.Text = "Add";
            this.addStashStripButton.ToolTipText = "Add Stash Item";
            this.addStashStripButton.Click += new System.EventHandler(this.addStashStripButton_Click);
            // 
            // duplicateStashStripButton
            // 
            this.duplicateStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.duplicateStashStripButton.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.duplicateStashStripButton.Name = "duplicateStashStripButton";
            this.duplicateStashStripButton.Size = new System.Drawing.Size(23, 22);
            this.duplicateStashStripButton.Text = "Duplicate";
            this.duplicateStashStripButton.ToolTipText = "Duplicate Stash Item";
            this.duplicateStashStripButton.Click += new System.EventHandler(this.duplicateStashStripButton_Click);
            // 
            // editStashStripButton
            // 
            this.editStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editStashStripButton.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editStashStripButton.Name = "editStashStripButton";
            this.editStashStripButton.Size = new System.Drawing.Size(23, 22);
            this.editStashStripButton.Text = "Edit";
            this.editStashStripButton.ToolTipText = "Edit Stash Item";
            this.editStashStripButton.Click += new System.EventHandler(this.editStashStripButton_Click);
            // 
            // deleteStashStripButton
            // 
            this.deleteStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteStashStripButton.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteStashStripButton.Name = "deleteStashStripButton";
            this.deleteStashStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteStashStripButton.Text = "Delete";
            this.deleteStashStripButton.ToolTipText = "Delete Stash Item";
            this.deleteStashStripButton.Click += new System.EventHandler(this.deleteStashStripButton_Click);
            // 
            // printStashStripButton
            // 
            this.printStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printStashStripButton.Image = global::ZalbeRel.Properties.Resources.print;
            this.printStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printStashStripButton.Name = "printStashStripButton";
            this.printStashStripButton.Size = new System.Drawing.Size(23, 22);
            this.printStashStripButton.Text = "Print";
            this.printStashStripButton.ToolTipText = "Print Stash Listing";
            this.printStashStripButton.Click += new System.EventHandler(this.printStashStripButton_Click);
            // 
            // stashStripSeparator
            // 
            this.stashStripSeparator.Name = "stashStripSeparator";
            this.stashStripSeparator.Size = new System.Drawing.Size(6, 6);
            // 
            // createCueStashStripButton
            // 
            this.createCueStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.createCueStashStripButton.Name = "createCueStashStripButton";
            this.createCueStashStripButton.Size = new System.Drawing.Size(50, 22);
            this.createCueStashStripButton.Text = "Add Cue";
            this.createCueStashStripButton.ToolTipText = "Create Cue at the Timeline";
            this.createCueStashStripButton.Click += new System.EventHandler(this.createCueStashStripButton_Click);
            // 
            // createCueStashEndStripButton
            // 
            this.createCueStashEndStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.createCueStashEndStripButton.Name = "createCueStashEndStripButton";
            this.createCueStashEndStripButton.Size = new System.Drawing.Size(92, 22);
            this.createCueStashEndStripButton.Text = "Add Cue at End";
            this.createCueStashEndStripButton.ToolTipText = "Create Cue at the End";
            this.createCueStashEndStripButton.Click += new System.EventHandler(this.createCueStashEndStripButton_Click);
            // 
            // addStepFromStashStripButton
            // 
            this.addStepFromStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addStepFromStashStripButton.Name = "addStepFromStashStripButton";
            this.addStepFromStashStripButton.Size = new System.Drawing.Size(56, 22);
            this.addStepFromStashStripButton.Text = "Add Step";
            this.addStepFromStashStripButton.ToolTipText = "Add Step";
            this.addStepFromStashStripButton.Click += new System.EventHandler(this.addStepFromStashStripButton_Click);
            // 
            // addStepCueFromStashStripButton
            // 
            this.addStepCueFromStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.addStepCueFromStashStripButton.Name = "addStepCueFromStashStripButton";
            this.addStepCueFromStashStripButton.Size = new System.Drawing.Size(74, 22);
            this.addStepCueFromStashStripButton.Text = "Add to Step";
            this.addStepCueFromStashStripButton.ToolTipText = "Add Cue to Selected Step";
            this.addStepCueFromStashStripButton.Click += new System.EventHandler(this.addStepCueFromStashStripButton_Click);
            // 
            // replaceFireworkStripButton
            // 
            this.replaceFireworkStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.replaceFireworkStripButton.Name = "replaceFireworkStripButton";
            this.replaceFireworkStripButton.Size = new System.Drawing.Size(50, 22);
            this.replaceFireworkStripButton.Text = "Replace";
            this.replaceFireworkStripButton.ToolTipText = "Replace Firework of Selected Cues";
            this.replaceFireworkStripButton.Click += new System.EventHandler(this.replaceFireworkStripButton_Click);
            // 
            // stashListView
            // 
            this.stashListView.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.stashNameColumn,
            this.stashDurationColumn,
            this.stashDelayColumn,
            this.stashStockColumn,
            this.stashAvailableColumn,
            this.stashShotsColumn,
            this.stashDescriptionColumn,
            this.stashUPCColumn,
            this.stashManufacturerColumn,
            this.stashPriceColumn,
            this.stashCaliberColumn});
            this.stashListView.AllowColumnReorder = true;
            this.stashListView.CellEditUseWholeCell = false;
            this.stashListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.stashNameColumn,
            this.stashDurationColumn,
            this.stashDelayColumn,
            this.stashStockColumn,
            this.stashAvailableColumn,
            this.stashShotsColumn,
            this.stashDescriptionColumn,
            this.stashUPCColumn,
            this.stashManufacturerColumn,
            this.stashPriceColumn,
            this.stashCaliberColumn});
            this.stashListView.ContextMenuStrip = this.stashMenuStrip;
            this.stashListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.stashListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stashListView.FullRowSelect = true;
            this.stashListView.HideSelection = false;
            this.stashListView.Location = new System.Drawing.Point(0, 50);
            this.stashListView.Name = "stashListView";
            this.stashListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.stashListView.ShowGroups = false;
            this.stashListView.Size = new System.Drawing.Size(600, 330);
            this.stashListView.TabIndex = 2;
            this.stashListView.UseCompatibleStateImageBehavior = false;
            this.stashListView.UseFilterIndicator = true;
            this.stashListView.UseFiltering = true;
            this.stashListView.View = System.Windows.Forms.View.Details;
            this.stashListView.SelectionChanged += new System.EventHandler(this.stashListView_SelectionChanged);
            this.stashListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.stashListView_MouseDoubleClick);
            this.stashListView.Filter += new System.EventHandler<BrightIdeasSoftware.FilterEventArgs>(this.stashListView_Filter);
            this.stashListView.BeforeSorting += new System.EventHandler<BrightIdeasSoftware.BeforeSortingEventArgs>(this.stashListView_BeforeSorting);
            this.stashListView.AfterSorting += new System.EventHandler<BrightIdeasSoftware.AfterSortingEventArgs>(this.stashListView_AfterSorting);
            // 
            // stashNameColumn
            // 
            this.stashNameColumn.AspectName = "Name";
            this.stashNameColumn.Text = "Name";
            this.stashNameColumn.Width = 120;
            // 
            // stashDurationColumn
            // 
            this.stashDurationColumn.AspectName = "DurationStr";
            this.stashDurationColumn.Text = "Duration";
            this.stashDurationColumn.Width = 70;
            // 
            // stashDelayColumn
            // 
            this.stashDelayColumn.AspectName = "DelayStr";
            this.stashDelayColumn.Text = "Delay";
            this.stashDelayColumn.Width = 60;
            // 
            // stashStockColumn
            // 
            this.stashStockColumn.AspectName = "Stock";
            this.stashStockColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stashStockColumn.Text = "Stock";
            this.stashStockColumn.Width = 50;
            // 
            // stashAvailableColumn
            // 
            this.stashAvailableColumn.AspectName = "Available";
            this.stashAvailableColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stashAvailableColumn.Text = "Available";
            this.stashAvailableColumn.Width = 60;
            // 
            // stashShotsColumn
            // 
            this.stashShotsColumn.AspectName = "Shots";
            this.stashShotsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.stashShotsColumn.Text = "Shots";
            this.stashShotsColumn.Width = 50;
            // 
            // stashDescriptionColumn
            // 
            this.stashDescriptionColumn.AspectName = "Description";
            this.stashDescriptionColumn.Text = "Description";
            this.stashDescriptionColumn.Width = 120;
            // 
            // stashUPCColumn
            // 
            this.stashUPCColumn.AspectName = "UPC";
            this.stashUPCColumn.Text = "UPC";
            this.stashUPCColumn.Width = 90;
            // 
            // stashManufacturerColumn
            // 
            this.stashManufacturerColumn.AspectName = "Manufacturer";
            this.stashManufacturerColumn.Text = "Manufacturer";
            this.stashManufacturerColumn.Width = 100;
            // 
            // stashPriceColumn
            // 
            this.stashPriceColumn.AspectName = "PriceStr";
            this.stashPriceColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.stashPriceColumn.Text = "Price";
            this.stashPriceColumn.Width = 60;
            // 
            // stashCaliberColumn
            // 
            this.stashCaliberColumn.AspectName = "Caliber";
            this.stashCaliberColumn.Text = "Caliber";
            this.stashCaliberColumn.Width = 55;
            // 
            // masterStashListView
            // 
            this.masterStashListView.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.masterStashNameColumn,
            this.masterStashDurationColumn,
            this.masterStashDelayColumn,
            this.masterStashShotsColumn,
            this.masterStashDescColumn,
            this.masterStashUPCColumn,
            this.masterStashManufacturerColumn,
            this.masterStashCaliberColumn});
            this.masterStashListView.AllowColumnReorder = true;
            this.masterStashListView.CellEditUseWholeCell = false;
            this.masterStashListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.masterStashNameColumn,
            this.masterStashDurationColumn,
            this.masterStashDelayColumn,
            this.masterStashShotsColumn,
            this.masterStashDescColumn,
            this.masterStashUPCColumn,
            this.masterStashManufacturerColumn,
            this.masterStashCaliberColumn});
            this.masterStashListView.ContextMenuStrip = this.stashMenuStrip;
            this.masterStashListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.masterStashListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.masterStashListView.FullRowSelect = true;
            this.masterStashListView.HideSelection = false;
            this.masterStashListView.Location = new System.Drawing.Point(0, 50);
            this.masterStashListView.Name = "masterStashListView";
            this.masterStashListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.masterStashListView.ShowGroups = false;
            this.masterStashListView.Size = new System.Drawing.Size(600, 330);
            this.masterStashListView.TabIndex = 3;
            this.masterStashListView.UseCompatibleStateImageBehavior = false;
            this.masterStashListView.UseFilterIndicator = true;
            this.masterStashListView.UseFiltering = true;
            this.masterStashListView.View = System.Windows.Forms.View.Details;
            this.masterStashListView.Visible = false;
            this.masterStashListView.SelectionChanged += new System.EventHandler(this.masterStashListView_SelectionChanged);
            // 
            // masterStashNameColumn
            // 
            this.masterStashNameColumn.AspectName = "Name";
            this.masterStashNameColumn.Text = "Name";
            this.masterStashNameColumn.Width = 120;
            // 
            // masterStashDurationColumn
            // 
            this.masterStashDurationColumn.AspectName = "DurationStr";
            this.masterStashDurationColumn.Text = "Duration";
            this.masterStashDurationColumn.Width = 70;
            // 
            // masterStashDelayColumn
            // 
            this.masterStashDelayColumn.AspectName = "DelayStr";
            this.masterStashDelayColumn.Text = "Delay";
            this.masterStashDelayColumn.Width = 60;
            // 
            // masterStashShotsColumn
            // 
            this.masterStashShotsColumn.AspectName = "Shots";
            this.masterStashShotsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.masterStashShotsColumn.Text = "Shots";
            this.masterStashShotsColumn.Width = 50;
            // 
            // masterStashDescColumn
            // 
            this.masterStashDescColumn.AspectName = "Description";
            this.masterStashDescColumn.Text = "Description";
            this.masterStashDescColumn.Width = 120;
            // 
            // masterStashUPCColumn
            // 
            this.masterStashUPCColumn.AspectName = "UPC";
            this.masterStashUPCColumn.Text = "UPC";
            this.masterStashUPCColumn.Width = 90;
            // 
            // masterStashManufacturerColumn
            // 
            this.masterStashManufacturerColumn.AspectName = "Manufacturer";
            this.masterStashManufacturerColumn.Text = "Manufacturer";
            this.masterStashManufacturerColumn.Width = 100;
            // 
            // masterStashCaliberColumn
            // 
            this.masterStashCaliberColumn.AspectName = "Caliber";
            this.masterStashCaliberColumn.Text = "Caliber";
            this.masterStashCaliberColumn.Width = 55;
            // 
            // sequenceListView
            // 
            this.sequenceListView.AllColumns.AddRange(new BrightIdeasSoftware.OLVColumn[] {
            this.sequenceNameColumn,
            this.sequenceDurationColumn,
            this.sequenceDescColumn});
            this.sequenceListView.AllowColumnReorder = true;
            this.sequenceListView.CellEditUseWholeCell = false;
            this.sequenceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.sequenceNameColumn,
            this.sequenceDurationColumn,
            this.sequenceDescColumn});
            this.sequenceListView.ContextMenuStrip = this.sequenceMenuStrip;
            this.sequenceListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.sequenceListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sequenceListView.FullRowSelect = true;
            this.sequenceListView.HideSelection = false;
            this.sequenceListView.Location = new System.Drawing.Point(0, 50);
            this.sequenceListView.Name = "sequenceListView";
            this.sequenceListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.sequenceListView.ShowGroups = false;
            this.sequenceListView.Size = new System.Drawing.Size(600, 330);
            this.sequenceListView.TabIndex = 4;
            this.sequenceListView.UseCompatibleStateImageBehavior = false;
            this.sequenceListView.UseFilterIndicator = true;
            this.sequenceListView.UseFiltering = true;
            this.sequenceListView.View = System.Windows.Forms.View.Details;
            this.sequenceListView.Visible = false;
            this.sequenceListView.SelectionChanged += new System.EventHandler(this.sequenceListView_SelectionChanged);
            this.sequenceListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.sequenceListView_MouseDoubleClick);
            this.sequenceListView.Filter += new System.EventHandler<BrightIdeasSoftware.FilterEventArgs>(this.sequenceListView_Filter);
            this.sequenceListView.BeforeSorting += new System.EventHandler<BrightIdeasSoftware.BeforeSortingEventArgs>(this.sequenceListView_BeforeSorting);
            this.sequenceListView.AfterSorting += new System.EventHandler<BrightIdeasSoftware.AfterSortingEventArgs>(this.sequenceListView_AfterSorting);
            // 
            // sequenceNameColumn
            // 
            this.sequenceNameColumn.AspectName = "Name";
            this.sequenceNameColumn.Text = "Name";
            this.sequenceNameColumn.Width = 120;
            // 
            // sequenceDurationColumn
            // 
            this.sequenceDurationColumn.AspectName = "DurationString";
            this.sequenceDurationColumn.Text = "Duration";
            this.sequenceDurationColumn.Width = 70;
            // 
            // sequenceDescColumn
            // 
            this.sequenceDescColumn.AspectName = "Description";
            this.sequenceDescColumn.Text = "Description";
            this.sequenceDescColumn.Width = 150;
            // 
            // stashStatusStrip
            // 
            this.stashStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stashTotalStockLabel,
            this.stashTotalAvailableLabel});
            this.stashStatusStrip.Location = new System.Drawing.Point(0, 411);
            this.stashStatusStrip.Name = "stashStatusStrip";
            this.stashStatusStrip.Size = new System.Drawing.Size(420, 22);
            this.stashStatusStrip.SizingGrip = false;
            this.stashStatusStrip.TabIndex = 5;
            this.stashStatusStrip.Text = "stashStatusStrip";
            // 
            // stashTotalStockLabel
            // 
            this.stashTotalStockLabel.Name = "stashTotalStockLabel";
            this.stashTotalStockLabel.Size = new System.Drawing.Size(60, 17);
            this.stashTotalStockLabel.Text = "Stock: 0";
            // 
            // stashTotalAvailableLabel
            // 
            this.stashTotalAvailableLabel.Name = "stashTotalAvailableLabel";
            this.stashTotalAvailableLabel.Size = new System.Drawing.Size(60, 17);
            this.stashTotalAvailableLabel.Text = "Available: 0";
            // 
            // itemsMenuStrip
            // 
            this.itemsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newItemMenuItem,
            this.addCueStripMenu,
            this.duplicateItemMenuItem,
            this.editItemMenuItem,
            this.deleteItemMenuItem,
            this.printItemListingMenuItem,
            this.toolStripSeparator12,
            this.itemGridMenuItem,
            this.toolStripSeparator16,
            this.itemImportMenuItem,
            this.itemExportMenuItem});
            this.itemsMenuStrip.Name = "itemsMenuStrip";
            this.itemsMenuStrip.Size = new System.Drawing.Size(181, 214);
            // 
            // newItemMenuItem
            // 
            this.newItemMenuItem.Image = global::ZalbeRel.Properties.Resources.plus;
            this.newItemMenuItem.Name = "newItemMenuItem";
            this.newItemMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newItemMenuItem.Text = "New...";
            this.newItemMenuItem.Click += new System.EventHandler(this.newItemMenuItem_Click);
            // 
            // addCueStripMenu
            // 
            this.addCueStripMenu.Name = "addCueStripMenu";
            this.addCueStripMenu.Size = new System.Drawing.Size(180, 22);
            this.addCueStripMenu.Text = "Add Cue to Step...";
            this.addCueStripMenu.Click += new System.EventHandler(this.addCueStripMenu_Click);
            // 
            // duplicateItemMenuItem
            // 
            this.duplicateItemMenuItem.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateItemMenuItem.Name = "duplicateItemMenuItem";
            this.duplicateItemMenuItem.Size = new System.Drawing.Size(180, 22);
            this.duplicateItemMenuItem.Text = "Duplicate...";
            this.duplicateItemMenuItem.Click += new System.EventHandler(this.duplicateItemMenuItem_Click);
            // 
            // editItemMenuItem
            // 
            this.editItemMenuItem.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editItemMenuItem.Name = "editItemMenuItem";
            this.editItemMenuItem.Size = new System.Drawing.Size(180, 22);
            this.editItemMenuItem.Text = "Edit...";
            this.editItemMenuItem.Click += new System.EventHandler(this.editItemMenuItem_Click);
            // 
            // deleteItemMenuItem
            // 
            this.deleteItemMenuItem.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteItemMenuItem.Name = "deleteItemMenuItem";
            this.deleteItemMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteItemMenuItem.Text = "Delete";
            this.deleteItemMenuItem.Click += new System.EventHandler(this.deleteItemMenuItem_Click);
            // 
            // printItemListingMenuItem
            // 
            this.printItemListingMenuItem.Image = global::ZalbeRel.Properties.Resources.print;
            this.printItemListingMenuItem.Name = "printItemListingMenuItem";
            this.printItemListingMenuItem.Size = new System.Drawing.Size(180, 22);
            this.printItemListingMenuItem.Text = "Print...";
            this.printItemListingMenuItem.Click += new System.EventHandler(this.printItemListingMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(177, 6);
            // 
            // itemGridMenuItem
            // 
            this.itemGridMenuItem.Name = "itemGridMenuItem";
            this.itemGridMenuItem.Size = new System.Drawing.Size(180, 22);
            this.itemGridMenuItem.Text = "Grid Editing";
            this.itemGridMenuItem.Click += new System.EventHandler(this.gridItemMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(177, 6);
            // 
            // itemImportMenuItem
            // 
            this.itemImportMenuItem.Image = global::ZalbeRel.Properties.Resources.import_csv;
            this.itemImportMenuItem.Name = "itemImportMenuItem";
            this.itemImportMenuItem.Size = new System.Drawing.Size(180, 22);
            this.itemImportMenuItem.Text = "Import...";
            this.itemImportMenuItem.Click += new System.EventHandler(this.itemImportMenuItem_Click);
            // 
            // itemExportMenuItem
            // 
            this.itemExportMenuItem.Image = global::ZalbeRel.Properties.Resources.export_csv;
            this.itemExportMenuItem.Name = "itemExportMenuItem";
            this.itemExportMenuItem.Size = new System.Drawing.Size(180, 22);
            this.itemExportMenuItem.Text = "Export...";
            this.itemExportMenuItem.Click += new System.EventHandler(this.itemExportMenuItem_Click);
            // 
            // stashMenuStrip
            // 
            this.stashMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newStashMenuItem,
            this.duplicateStashMenuItem,
            this.editStashMenuItem,
            this.deleteStashMenuItem,
            this.printStashMenuItem,
            this.toolStripSeparator10,
            this.createCueMenuItem,
            this.createCueAtEndMenuItem,
            this.addStepFromStashMenuItem,
            this.addStepCueFromStashMenuItem,
            this.replaceFireworkMenuItem});
            this.stashMenuStrip.Name = "stashMenuStrip";
            this.stashMenuStrip.Size = new System.Drawing.Size(181, 230);
            // 
            // newStashMenuItem
            // 
            this.newStashMenuItem.Image = global::ZalbeRel.Properties.Resources.plus;
            this.newStashMenuItem.Name = "newStashMenuItem";
            this.newStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newStashMenuItem.Text = "New...";
            this.newStashMenuItem.Click += new System.EventHandler(this.newStashMenuItem_Click);
            // 
            // duplicateStashMenuItem
            // 
            this.duplicateStashMenuItem.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateStashMenuItem.Name = "duplicateStashMenuItem";
            this.duplicateStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.duplicateStashMenuItem.Text = "Duplicate...";
            this.duplicateStashMenuItem.Click += new System.EventHandler(this.duplicateStashMenuItem_Click);
            // 
            // editStashMenuItem
            // 
            this.editStashMenuItem.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editStashMenuItem.Name = "editStashMenuItem";
            this.editStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.editStashMenuItem.Text = "Edit Stash Item...";
            this.editStashMenuItem.Click += new System.EventHandler(this.editStashMenuItem_Click);
            // 
            // deleteStashMenuItem
            // 
            this.deleteStashMenuItem.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteStashMenuItem.Name = "deleteStashMenuItem";
            this.deleteStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteStashMenuItem.Text = "Delete";
            this.deleteStashMenuItem.Click += new System.EventHandler(this.deleteStashMenuItem_Click);
            // 
            // printStashMenuItem
            // 
            this.printStashMenuItem.Image = global::ZalbeRel.Properties.Resources.print;
            this.printStashMenuItem.Name = "printStashMenuItem";
            this.printStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.printStashMenuItem.Text = "Print...";
            this.printStashMenuItem.Click += new System.EventHandler(this.printStashMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(177, 6);
            // 
            // createCueMenuItem
            // 
            this.createCueMenuItem.Name = "createCueMenuItem";
            this.createCueMenuItem.Size = new System.Drawing.Size(180, 22);
            this.createCueMenuItem.Text = "Create Cue at Timeline";
            this.createCueMenuItem.Click += new System.EventHandler(this.createCueMenuItem_Click);
            // 
            // createCueAtEndMenuItem
            // 
            this.createCueAtEndMenuItem.Name = "createCueAtEndMenuItem";
            this.createCueAtEndMenuItem.Size = new System.Drawing.Size(180, 22);
            this.createCueAtEndMenuItem.Text = "Create Cue at End";
            this.createCueAtEndMenuItem.Click += new System.EventHandler(this.createCueAtEndMenuItem_Click);
            // 
            // addStepFromStashMenuItem
            // 
            this.addStepFromStashMenuItem.Name = "addStepFromStashMenuItem";
            this.addStepFromStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addStepFromStashMenuItem.Text = "Add Step";
            this.addStepFromStashMenuItem.Click += new System.EventHandler(this.addStepFromStashMenuItem_Click);
            // 
            // addStepCueFromStashMenuItem
            // 
            this.addStepCueFromStashMenuItem.Name = "addStepCueFromStashMenuItem";
            this.addStepCueFromStashMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addStepCueFromStashMenuItem.Text = "Add to Selected Step";
            this.addStepCueFromStashMenuItem.Click += new System.EventHandler(this.addStepCueFromStashMenuItem_Click);
            // 
            // replaceFireworkMenuItem
            // 
            this.replaceFireworkMenuItem.Name = "replaceFireworkMenuItem";
            this.replaceFireworkMenuItem.Size = new System.Drawing.Size(180, 22);
            this.replaceFireworkMenuItem.Text = "Replace Firework";
            this.replaceFireworkMenuItem.Click += new System.EventHandler(this.replaceFireworkMenuItem_Click);
            // 
            // musicMenuStrip
            // 
            this.musicMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMusicMenuItem,
            this.musicSettingsMenuItem,
            this.deleteMusicMenuItem,
            this.toolStripSeparator5,
            this.playMusicMenuItem,
            this.stopMusicMenuItem,
            this.toolStripSeparator6,
            this.alignBreaktimeMenuItem,
            this.continuousMenuItem,
            this.alignToTimelineMenuItem,
            this.toolStripSeparator14,
            this.addEmptyCueMenuItem,
            this.toolStripSeparator7,
            this.zoomInMenuItem,
            this.zoomOutMenuItem});
            this.musicMenuStrip.Name = "musicMenuStrip";
            this.musicMenuStrip.Size = new System.Drawing.Size(181, 270);
            // 
            // addMusicMenuItem
            // 
            this.addMusicMenuItem.Name = "addMusicMenuItem";
            this.addMusicMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addMusicMenuItem.Text = "Add Music...";
            this.addMusicMenuItem.Click += new System.EventHandler(this.addMusicMenuItem_Click);
            // 
            // musicSettingsMenuItem
            // 
            this.musicSettingsMenuItem.Name = "musicSettingsMenuItem";
            this.musicSettingsMenuItem.Size = new System.Drawing.Size(180, 22);
            this.musicSettingsMenuItem.Text = "Music Settings...";
            this.musicSettingsMenuItem.Click += new System.EventHandler(this.musicSettingsMenuItem_Click);
            // 
            // deleteMusicMenuItem
            // 
            this.deleteMusicMenuItem.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteMusicMenuItem.Name = "deleteMusicMenuItem";
            this.deleteMusicMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteMusicMenuItem.Text = "Delete Music";
            this.deleteMusicMenuItem.Click += new System.EventHandler(this.deleteMusicMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
            // 
            // playMusicMenuItem
            // 
            this.playMusicMenuItem.Image = global::ZalbeRel.Properties.Resources.play;
            this.playMusicMenuItem.Name = "playMusicMenuItem";
            this.playMusicMenuItem.Size = new System.Drawing.Size(180, 22);
            this.playMusicMenuItem.Text = "Play";
            this.playMusicMenuItem.Click += new System.EventHandler(this.playMusicMenuItem_Click);
            // 
            // stopMusicMenuItem
            // 
            this.stopMusicMenuItem.Image = global::ZalbeRel.Properties.Resources.stop;
            this.stopMusicMenuItem.Name = "stopMusicMenuItem";
            this.stopMusicMenuItem.Size = new System.Drawing.Size(180, 22);
            this.stopMusicMenuItem.Text = "Stop";
            this.stopMusicMenuItem.Click += new System.EventHandler(this.stopMusicMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(177, 6);
            // 
            // alignBreaktimeMenuItem
            // 
            this.alignBreaktimeMenuItem.Name = "alignBreaktimeMenuItem";
            this.alignBreaktimeMenuItem.Size = new System.Drawing.Size(180, 22);
            this.alignBreaktimeMenuItem.Text = "Align Break Time";
            this.alignBreaktimeMenuItem.Click += new System.EventHandler(this.alignBreaktimeMenuItem_Click);
            // 
            // continuousMenuItem
            // 
            this.continuousMenuItem.Name = "continuousMenuItem";
            this.continuousMenuItem.Size = new System.Drawing.Size(180, 22);
            this.continuousMenuItem.Text = "Continuous";
            this.continuousMenuItem.Click += new System.EventHandler(this.continuousMenuItem_Click);
            // 
            // alignToTimelineMenuItem
            // 
            this.alignToTimelineMenuItem.Name = "alignToTimelineMenuItem";
            this.alignToTimelineMenuItem.Size = new System.Drawing.Size(180, 22);
            this.alignToTimelineMenuItem.Text = "Align to Timeline";
            this.alignToTimelineMenuItem.Click += new System.EventHandler(this.alignToTimelineMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(177, 6);
            // 
            // addEmptyCueMenuItem
            // 
            this.addEmptyCueMenuItem.Name = "addEmptyCueMenuItem";
            this.addEmptyCueMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addEmptyCueMenuItem.Text = "Add Empty Cue";
            this.addEmptyCueMenuItem.Click += new System.EventHandler(this.addEmptyCueMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
            // 
            // zoomInMenuItem
            // 
            this.zoomInMenuItem.Image = global::ZalbeRel.Properties.Resources.search_plus;
            this.zoomInMenuItem.Name = "zoomInMenuItem";
            this.zoomInMenuItem.Size = new System.Drawing.Size(180, 22);
            this.zoomInMenuItem.Text = "Zoom In";
            this.zoomInMenuItem.Click += new System.EventHandler(this.zoomInMenuItem_Click);
            // 
            // zoomOutMenuItem
            // 
            this.zoomOutMenuItem.Image = global::ZalbeRel.Properties.Resources.search_minus;
            this.zoomOutMenuItem.Name = "zoomOutMenuItem";
            this.zoomOutMenuItem.Size = new System.Drawing.Size(180, 22);
            this.zoomOutMenuItem.Text = "Zoom Out";
            this.zoomOutMenuItem.Click += new System.EventHandler(this.zoomOutMenuItem_Click);
            // 
            // sequenceMenuStrip
            // 
            this.sequenceMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSequenceMenuItem,
            this.duplicateSequenceMenuItem,
            this.editSequenceMenuItem,
            this.deleteSequenceMenuItem,
            this.toolStripSeparator3,
            this.createCueSequenceMenuItem});
            this.sequenceMenuStrip.Name = "sequenceMenuStrip";
            this.sequenceMenuStrip.Size = new System.Drawing.Size(181, 120);
            // 
            // addSequenceMenuItem
            // 
            this.addSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.plus;
            this.addSequenceMenuItem.Name = "addSequenceMenuItem";
            this.addSequenceMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addSequenceMenuItem.Text = "New...";
            this.addSequenceMenuItem.Click += new System.EventHandler(this.addSequenceMenuItem_Click);
            // 
            // duplicateSequenceMenuItem
            // 
            this.duplicateSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateSequenceMenuItem.Name = "duplicateSequenceMenuItem";
            this.duplicateSequenceMenuItem.Size = new System.Drawing.Size(180, 22);
            this.duplicateSequenceMenuItem.Text = "Duplicate...";
            this.duplicateSequenceMenuItem.Click += new System.EventHandler(this.duplicateSequenceMenuItem_Click);
            // 
            // editSequenceMenuItem
            // 
            this.editSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editSequenceMenuItem.Name = "editSequenceMenuItem";
            this.editSequenceMenuItem.Size = new System.Drawing.Size(180, 22);
            this.editSequenceMenuItem.Text = "Edit...";
            this.editSequenceMenuItem.Click += new System.EventHandler(this.editSequenceMenuItem_Click);
            // 
            // deleteSequenceMenuItem
            // 
            this.deleteSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteSequenceMenuItem.Name = "deleteSequenceMenuItem";
            this.deleteSequenceMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteSequenceMenuItem.Text = "Delete";
            this.deleteSequenceMenuItem.Click += new System.EventHandler(this.deleteSequenceMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // createCueSequenceMenuItem
            // 
            this.createCueSequenceMenuItem.Name = "createCueSequenceMenuItem";
            this.createCueSequenceMenuItem.Size = new System.Drawing.Size(180, 22);
            this.createCueSequenceMenuItem.Text = "Create Cue";
            this.createCueSequenceMenuItem.Click += new System.EventHandler(this.createCueSequenceMenuItem_Click);
            // 
            // openMusicFileDialog
            // 
            this.openMusicFileDialog.Filter = "MP3 Files|*.mp3";
            this.openMusicFileDialog.Title = "Add Music";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 761);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.Text = "ZalbeRel";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.controlPanel.ResumeLayout(false);
            this.showGroupBox.ResumeLayout(false);
            this.showGroupBox.PerformLayout();
            this.showControlGroupBox.ResumeLayout(false);
            this.showControlGroupBox.PerformLayout();
            this.stepFireGroup.ResumeLayout(false);
            this.bumpGroupBox.ResumeLayout(false);
            this.bumpGroupBox.PerformLayout();
            this.bravovoCubeStatusGroupBox.ResumeLayout(false);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.scriptToolStripContainer.ContentPanel.ResumeLayout(false);
            this.scriptToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.scriptToolStripContainer.TopToolStripPanel.PerformLayout();
            this.scriptToolStripContainer.ResumeLayout(false);
            this.scriptToolStripContainer.PerformLayout();
            this.scriptContainerPanel.ResumeLayout(false);
            this.musicToolStrip.ResumeLayout(false);
            this.musicToolStrip.PerformLayout();
            this.itemsSplitContainer.Panel1.ResumeLayout(false);
            this.itemsSplitContainer.Panel1.PerformLayout();
            this.itemsSplitContainer.Panel2.ResumeLayout(false);
            this.itemsSplitContainer.Panel2.PerformLayout();
            this.itemsSplitContainer.ResumeLayout(false);
            this.CuesHeader.ResumeLayout(false);
            this.CuesHeader.PerformLayout();
            this.cuesToolStrip.ResumeLayout(false);
            this.cuesToolStrip.PerformLayout();
            this.cuesStatusStrip.ResumeLayout(false);
            this.cuesStatusStrip.PerformLayout();
            this.StashHeader.ResumeLayout(false);
            this.StashHeader.PerformLayout();
            this.stashToolStrip.ResumeLayout(false);
            this.stashToolStrip.PerformLayout();
            this.stashStatusStrip.ResumeLayout(false);
            this.stashStatusStrip.PerformLayout();
            this.itemsMenuStrip.ResumeLayout(false);
            this.stashMenuStrip.ResumeLayout(false);
            this.musicMenuStrip.ResumeLayout(false);
            this.sequenceMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
