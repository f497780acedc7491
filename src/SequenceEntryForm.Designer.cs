namespace ZalbeRel
{
    partial class SequenceEntryForm
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.segmentsListView = new BrightIdeasSoftware.ObjectListView();
			this.universeColumn = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.channelColumn = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.startTimeColumn = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.durationColumn = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.valueColumn = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.descriptionColumn = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.label1 = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.newButton = new System.Windows.Forms.ToolStripButton();
			this.duplicateButton = new System.Windows.Forms.ToolStripButton();
			this.saveButton = new System.Windows.Forms.ToolStripButton();
			this.revertButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.playButton = new System.Windows.Forms.ToolStripButton();
			this.stopButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.zoomInStripButton = new System.Windows.Forms.ToolStripButton();
			this.zoomOutStripButton = new System.Windows.Forms.ToolStripButton();
			this.durationTotalLabel = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.addSegmentButton = new System.Windows.Forms.Button();
			this.duplicateSegmentButton = new System.Windows.Forms.Button();
			this.deleteSegmentButton = new System.Windows.Forms.Button();
			this.descriptionTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.menuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.newSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.duplicateSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.revertSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.playSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stopSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.addSegmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteSegmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.duplicateSegmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.timelineControl = new ZalbeRel.TimelineControl();
			this.zoomInMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomOutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			((System.ComponentModel.ISupportInitialize)(this.segmentsListView)).BeginInit();
			this.toolStrip.SuspendLayout();
			this.menuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// segmentsListView
			// 
			this.segmentsListView.AllColumns.Add(this.universeColumn);
			this.segmentsListView.AllColumns.Add(this.channelColumn);
			this.segmentsListView.AllColumns.Add(this.startTimeColumn);
			this.segmentsListView.AllColumns.Add(this.durationColumn);
			this.segmentsListView.AllColumns.Add(this.valueColumn);
			this.segmentsListView.AllColumns.Add(this.descriptionColumn);
			this.segmentsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.segmentsListView.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClickAlways;
			this.segmentsListView.CellEditUseWholeCell = false;
			this.segmentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.universeColumn,
            this.channelColumn,
            this.startTimeColumn,
            this.durationColumn,
            this.valueColumn,
            this.descriptionColumn});
			this.segmentsListView.Cursor = System.Windows.Forms.Cursors.Default;
			this.segmentsListView.FullRowSelect = true;
			this.segmentsListView.GridLines = true;
			this.segmentsListView.HideSelection = false;
			this.segmentsListView.Location = new System.Drawing.Point(1, 1);
			this.segmentsListView.Name = "segmentsListView";
			this.segmentsListView.RowHeight = 24;
			this.segmentsListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
			this.segmentsListView.ShowGroups = false;
			this.segmentsListView.ShowSortIndicators = false;
			this.segmentsListView.Size = new System.Drawing.Size(550, 209);
			this.segmentsListView.TabIndex = 6;
			this.segmentsListView.UseCompatibleStateImageBehavior = false;
			this.segmentsListView.UseFilterIndicator = true;
			this.segmentsListView.UseFiltering = true;
			this.segmentsListView.View = System.Windows.Forms.View.Details;
			this.segmentsListView.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.segmentsListView_CellEditFinished);
			this.segmentsListView.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.segmentsListView_CellEditStarting);
			this.segmentsListView.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.segmentsListView_CellEditValidating);
			this.segmentsListView.ModelCanDrop += new System.EventHandler<BrightIdeasSoftware.ModelDropEventArgs>(this.segmentsListView_ModelCanDrop);
			this.segmentsListView.ModelDropped += new System.EventHandler<BrightIdeasSoftware.ModelDropEventArgs>(this.segmentsListView_ModelDropped);
			this.segmentsListView.SelectionChanged += new System.EventHandler(this.segmentsListView_SelectionChanged);
			this.segmentsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.segmentsListView_KeyDown);
			// 
			// universeColumn
			// 
			this.universeColumn.AspectName = "DMXUniverse";
			this.universeColumn.CellEditUseWholeCell = true;
			this.universeColumn.Text = "Universe";
			this.universeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// channelColumn
			// 
			this.channelColumn.AspectName = "DMXChannel";
			this.channelColumn.CellEditUseWholeCell = true;
			this.channelColumn.Groupable = false;
			this.channelColumn.Hideable = false;
			this.channelColumn.Text = "Channel";
			this.channelColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// startTimeColumn
			// 
			this.startTimeColumn.AspectName = "StartTimeStr";
			this.startTimeColumn.CellEditUseWholeCell = true;
			this.startTimeColumn.Groupable = false;
			this.startTimeColumn.Hideable = false;
			this.startTimeColumn.Text = "Start Time";
			this.startTimeColumn.Width = 80;
			// 
			// durationColumn
			// 
			this.durationColumn.AspectName = "DurationStr";
			this.durationColumn.CellEditUseWholeCell = true;
			this.durationColumn.Groupable = false;
			this.durationColumn.Text = "Duration";
			this.durationColumn.Width = 80;
			// 
			// valueColumn
			// 
			this.valueColumn.AspectName = "DMXValue";
			this.valueColumn.CellEditUseWholeCell = true;
			this.valueColumn.Groupable = false;
			this.valueColumn.Text = "Value";
			this.valueColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// descriptionColumn
			// 
			this.descriptionColumn.AspectName = "Description";
			this.descriptionColumn.CellEditUseWholeCell = true;
			this.descriptionColumn.FillsFreeSpace = true;
			this.descriptionColumn.Groupable = false;
			this.descriptionColumn.Text = "Description";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(75, 9);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(157, 20);
			this.nameTextBox.TabIndex = 1;
			this.nameTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// toolStrip
			// 
			this.toolStrip.AutoSize = false;
			this.toolStrip.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.ImageScalingSize = new System.Drawing.Size(26, 24);
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newButton,
            this.duplicateButton,
            this.saveButton,
            this.revertButton,
            this.toolStripSeparator1,
            this.playButton,
            this.stopButton,
            this.toolStripSeparator4,
            this.zoomInStripButton,
            this.zoomOutStripButton});
			this.toolStrip.Location = new System.Drawing.Point(553, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(31, 420);
			this.toolStrip.TabIndex = 10;
			this.toolStrip.Text = "toolStrip1";
			// 
			// newButton
			// 
			this.newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.newButton.Image = global::ZalbeRel.Properties.Resources.plus;
			this.newButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(29, 28);
			this.newButton.Text = "toolStripButton1";
			this.newButton.ToolTipText = "Add";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// duplicateButton
			// 
			this.duplicateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.duplicateButton.Image = global::ZalbeRel.Properties.Resources.clone;
			this.duplicateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.duplicateButton.Name = "duplicateButton";
			this.duplicateButton.Size = new System.Drawing.Size(29, 28);
			this.duplicateButton.Text = "toolStripButton3";
			this.duplicateButton.ToolTipText = "Duplicate";
			this.duplicateButton.Click += new System.EventHandler(this.duplicateButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveButton.Image = global::ZalbeRel.Properties.Resources.save;
			this.saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(29, 28);
			this.saveButton.Text = "toolStripButton1";
			this.saveButton.ToolTipText = "Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// revertButton
			// 
			this.revertButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.revertButton.Image = global::ZalbeRel.Properties.Resources.undo;
			this.revertButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.revertButton.Name = "revertButton";
			this.revertButton.Size = new System.Drawing.Size(29, 28);
			this.revertButton.Text = "duplicateButton";
			this.revertButton.ToolTipText = "Revert";
			this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(29, 6);
			// 
			// playButton
			// 
			this.playButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.playButton.Image = global::ZalbeRel.Properties.Resources.play;
			this.playButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(29, 28);
			this.playButton.Text = "Play";
			this.playButton.Click += new System.EventHandler(this.playButton_Click);
			// 
			// stopButton
			// 
			this.stopButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.stopButton.Image = global::ZalbeRel.Properties.Resources.stop;
			this.stopButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.stopButton.Name = "stopButton";
			this.stopButton.Size = new System.Drawing.Size(29, 28);
			this.stopButton.Text = "Stop";
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(29, 6);
			// 
			// zoomInStripButton
			// 
			this.zoomInStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomInStripButton.Image = global::ZalbeRel.Properties.Resources.search_plus;
			this.zoomInStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomInStripButton.Name = "zoomInStripButton";
			this.zoomInStripButton.Size = new System.Drawing.Size(29, 28);
			this.zoomInStripButton.Text = "Zoom In";
			this.zoomInStripButton.Click += new System.EventHandler(this.zoomInStripButton_Click);
			// 
			// zoomOutStripButton
			// 
			this.zoomOutStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomOutStripButton.Image = global::ZalbeRel.Properties.Resources.search_minus;
			this.zoomOutStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomOutStripButton.Name = "zoomOutStripButton";
			this.zoomOutStripButton.Size = new System.Drawing.Size(29, 28);
			this.zoomOutStripButton.Text = "Zoom Out";
			this.zoomOutStripButton.Click += new System.EventHandler(this.zoomOutStripButton_Click);
			// 
			// durationTotalLabel
			// 
			this.durationTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.durationTotalLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.durationTotalLabel.Location = new System.Drawing.Point(465, 9);
			this.durationTotalLabel.Name = "durationTotalLabel";
			this.durationTotalLabel.Size = new System.Drawing.Size(78, 19);
			this.durationTotalLabel.TabIndex = 5;
			this.durationTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(402, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Duration";
			// 
			// addSegmentButton
			// 
			this.addSegmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.addSegmentButton.Location = new System.Drawing.Point(8, 218);
			this.addSegmentButton.Name = "addSegmentButton";
			this.addSegmentButton.Size = new System.Drawing.Size(75, 23);
			this.addSegmentButton.TabIndex = 7;
			this.addSegmentButton.Text = "Add";
			this.addSegmentButton.UseVisualStyleBackColor = true;
			this.addSegmentButton.Click += new System.EventHandler(this.addSegmentButton_Click);
			// 
			// duplicateSegmentButton
			// 
			this.duplicateSegmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.duplicateSegmentButton.Location = new System.Drawing.Point(89, 218);
			this.duplicateSegmentButton.Name = "duplicateSegmentButton";
			this.duplicateSegmentButton.Size = new System.Drawing.Size(75, 23);
			this.duplicateSegmentButton.TabIndex = 8;
			this.duplicateSegmentButton.Text = "Duplicate";
			this.duplicateSegmentButton.UseVisualStyleBackColor = true;
			this.duplicateSegmentButton.Click += new System.EventHandler(this.duplicateSegmentButton_Click);
			// 
			// deleteSegmentButton
			// 
			this.deleteSegmentButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.deleteSegmentButton.Location = new System.Drawing.Point(170, 218);
			this.deleteSegmentButton.Name = "deleteSegmentButton";
			this.deleteSegmentButton.Size = new System.Drawing.Size(75, 23);
			this.deleteSegmentButton.TabIndex = 9;
			this.deleteSegmentButton.Text = "Delete";
			this.deleteSegmentButton.UseVisualStyleBackColor = true;
			this.deleteSegmentButton.Click += new System.EventHandler(this.deleteSegmentButton_Click);
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Location = new System.Drawing.Point(75, 35);
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size(300, 20);
			this.descriptionTextBox.TabIndex = 3;
			this.descriptionTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(9, 38);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Description";
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newSequenceMenuItem,
            this.duplicateSequenceMenuItem,
            this.saveSequenceMenuItem,
            this.revertSequenceMenuItem,
            this.toolStripSeparator2,
            this.playSequenceMenuItem,
            this.stopSequenceMenuItem,
            this.toolStripSeparator3,
            this.zoomOutMenuItem,
            this.zoomInMenuItem,
            this.toolStripSeparator5,
            this.addSegmentMenuItem,
            this.deleteSegmentMenuItem,
            this.duplicateSegmentMenuItem});
			this.menuStrip.Name = "contextMenuStrip";
			this.menuStrip.Size = new System.Drawing.Size(213, 286);
			// 
			// newSequenceMenuItem
			// 
			this.newSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.plus;
			this.newSequenceMenuItem.Name = "newSequenceMenuItem";
			this.newSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.newSequenceMenuItem.Size = new System.Drawing.Size(212, 22);
			this.newSequenceMenuItem.Tag = "1";
			this.newSequenceMenuItem.Text = "New";
			this.newSequenceMenuItem.Click += new System.EventHandler(this.newButton_Click);
			// 
			// duplicateSequenceMenuItem
			// 
			this.duplicateSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.clone;
			this.duplicateSequenceMenuItem.Name = "duplicateSequenceMenuItem";
			this.duplicateSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
			this.duplicateSequenceMenuItem.Size = new System.Drawing.Size(212, 22);
			this.duplicateSequenceMenuItem.Tag = "2";
			this.duplicateSequenceMenuItem.Text = "Duplicate";
			this.duplicateSequenceMenuItem.Click += new System.EventHandler(this.duplicateButton_Click);
			// 
			// saveSequenceMenuItem
			// 
			this.saveSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.save;
			this.saveSequenceMenuItem.Name = "saveSequenceMenuItem";
			this.saveSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveSequenceMenuItem.Size = new System.Drawing.Size(212, 22);
			this.saveSequenceMenuItem.Tag = "3";
			this.saveSequenceMenuItem.Text = "Save";
			this.saveSequenceMenuItem.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// revertSequenceMenuItem
			// 
			this.revertSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.undo;
			this.revertSequenceMenuItem.Name = "revertSequenceMenuItem";
			this.revertSequenceMenuItem.ShortcutKeyDisplayString = "Esc";
			this.revertSequenceMenuItem.Size = new System.Drawing.Size(212, 22);
			this.revertSequenceMenuItem.Tag = "4";
			this.revertSequenceMenuItem.Text = "Revert";
			this.revertSequenceMenuItem.Click += new System.EventHandler(this.revertButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(209, 6);
			// 
			// playSequenceMenuItem
			// 
			this.playSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.play;
			this.playSequenceMenuItem.Name = "playSequenceMenuItem";
			this.playSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.P)));
			this.playSequenceMenuItem.Size = new System.Drawing.Size(212, 22);
			this.playSequenceMenuItem.Tag = "3";
			this.playSequenceMenuItem.Text = "Play";
			this.playSequenceMenuItem.Click += new System.EventHandler(this.playButton_Click);
			// 
			// stopSequenceMenuItem
			// 
			this.stopSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.stop;
			this.stopSequenceMenuItem.Name = "stopSequenceMenuItem";
			this.stopSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
			this.stopSequenceMenuItem.Size = new System.Drawing.Size(212, 22);
			this.stopSequenceMenuItem.Tag = "4";
			this.stopSequenceMenuItem.Text = "Stop";
			this.stopSequenceMenuItem.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(209, 6);
			// 
			// addSegmentMenuItem
			// 
			this.addSegmentMenuItem.Name = "addSegmentMenuItem";
			this.addSegmentMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.A)));
			this.addSegmentMenuItem.Size = new System.Drawing.Size(212, 22);
			this.addSegmentMenuItem.Text = "Add Segment";
			this.addSegmentMenuItem.Click += new System.EventHandler(this.addSegmentButton_Click);
			// 
			// deleteSegmentMenuItem
			// 
			this.deleteSegmentMenuItem.Name = "deleteSegmentMenuItem";
			this.deleteSegmentMenuItem.ShortcutKeyDisplayString = "Del";
			this.deleteSegmentMenuItem.Size = new System.Drawing.Size(212, 22);
			this.deleteSegmentMenuItem.Tag = "4";
			this.deleteSegmentMenuItem.Text = "Delete Segment";
			this.deleteSegmentMenuItem.Click += new System.EventHandler(this.deleteSegmentButton_Click);
			// 
			// duplicateSegmentMenuItem
			// 
			this.duplicateSegmentMenuItem.Name = "duplicateSegmentMenuItem";
			this.duplicateSegmentMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.D)));
			this.duplicateSegmentMenuItem.Size = new System.Drawing.Size(212, 22);
			this.duplicateSegmentMenuItem.Tag = "5";
			this.duplicateSegmentMenuItem.Text = "Duplicate Segment";
			this.duplicateSegmentMenuItem.Click += new System.EventHandler(this.duplicateSegmentButton_Click);
			// 
			// splitContainer
			// 
			this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer.Location = new System.Drawing.Point(0, 61);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.timelineControl);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.segmentsListView);
			this.splitContainer.Panel2.Controls.Add(this.addSegmentButton);
			this.splitContainer.Panel2.Controls.Add(this.duplicateSegmentButton);
			this.splitContainer.Panel2.Controls.Add(this.deleteSegmentButton);
			this.splitContainer.Size = new System.Drawing.Size(550, 360);
			this.splitContainer.SplitterDistance = 105;
			this.splitContainer.TabIndex = 11;
			// 
			// timelineControl
			// 
			this.timelineControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.timelineControl.Location = new System.Drawing.Point(0, 0);
			this.timelineControl.Name = "timelineControl";
			this.timelineControl.Size = new System.Drawing.Size(550, 105);
			this.timelineControl.TabIndex = 0;
			this.timelineControl.Text = "timelineControl1";
			this.timelineControl.zoomLevel = ((byte)(0));
			// 
			// zoomInMenuItem
			// 
			this.zoomInMenuItem.Image = global::ZalbeRel.Properties.Resources.search_plus;
			this.zoomInMenuItem.Name = "zoomInMenuItem";
			this.zoomInMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
			this.zoomInMenuItem.Size = new System.Drawing.Size(212, 22);
			this.zoomInMenuItem.Tag = "7";
			this.zoomInMenuItem.Text = "Zoom In";
			this.zoomInMenuItem.Click += new System.EventHandler(this.zoomInStripButton_Click);
			// 
			// zoomOutMenuItem
			// 
			this.zoomOutMenuItem.Image = global::ZalbeRel.Properties.Resources.search_minus;
			this.zoomOutMenuItem.Name = "zoomOutMenuItem";
			this.zoomOutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
			this.zoomOutMenuItem.Size = new System.Drawing.Size(212, 22);
			this.zoomOutMenuItem.Tag = "8";
			this.zoomOutMenuItem.Text = "Zoom Out";
			this.zoomOutMenuItem.Click += new System.EventHandler(this.zoomOutStripButton_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(209, 6);
			// 
			// SequenceEntryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 420);
			this.ContextMenuStrip = this.menuStrip;
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.descriptionTextBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.durationTotalLabel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.label1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(460, 300);
			this.Name = "DMXSequenceForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DMX Sequence Entry";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DMXSequenceForm_FormClosing);
			this.Load += new System.EventHandler(this.DMXSequenceForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.segmentsListView)).EndInit();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.menuStrip.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

		private BrightIdeasSoftware.ObjectListView segmentsListView;
		private BrightIdeasSoftware.OLVColumn channelColumn;
		private BrightIdeasSoftware.OLVColumn startTimeColumn;
		private BrightIdeasSoftware.OLVColumn durationColumn;
		private BrightIdeasSoftware.OLVColumn valueColumn;
		private BrightIdeasSoftware.OLVColumn descriptionColumn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameTextBox;
		private BrightIdeasSoftware.OLVColumn universeColumn;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton newButton;
		private System.Windows.Forms.ToolStripButton duplicateButton;
		private System.Windows.Forms.ToolStripButton saveButton;
		private System.Windows.Forms.ToolStripButton revertButton;
		private System.Windows.Forms.Label durationTotalLabel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button addSegmentButton;
		private System.Windows.Forms.Button duplicateSegmentButton;
		private System.Windows.Forms.Button deleteSegmentButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton playButton;
		private System.Windows.Forms.ToolStripButton stopButton;
		private System.Windows.Forms.TextBox descriptionTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ContextMenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem newSequenceMenuItem;
		private System.Windows.Forms.ToolStripMenuItem duplicateSequenceMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem deleteSegmentMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addSegmentMenuItem;
		private System.Windows.Forms.ToolStripMenuItem duplicateSegmentMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveSequenceMenuItem;
		private System.Windows.Forms.ToolStripMenuItem revertSequenceMenuItem;
		private System.Windows.Forms.ToolStripMenuItem playSequenceMenuItem;
		private System.Windows.Forms.ToolStripMenuItem stopSequenceMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.SplitContainer splitContainer;
		private TimelineControl timelineControl;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton zoomInStripButton;
		private System.Windows.Forms.ToolStripButton zoomOutStripButton;
		private System.Windows.Forms.ToolStripMenuItem zoomOutMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomInMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
	}
}
