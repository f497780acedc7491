namespace ZalbeRel
{
    partial class SequenceListForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sequencesMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSequenceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.topPanel = new System.Windows.Forms.Panel();
            this.clearSearchButton = new System.Windows.Forms.Button();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.selectSequenceStripButton = new System.Windows.Forms.ToolStripButton();
            this.addSequenceStripButton = new System.Windows.Forms.ToolStripButton();
            this.duplicateSequenceStripButton = new System.Windows.Forms.ToolStripButton();
            this.editSequenceStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteSequenceStripButton = new System.Windows.Forms.ToolStripButton();
            this.sequencesToolStrip = new System.Windows.Forms.ToolStrip();
            this.panel1 = new System.Windows.Forms.Panel();
            this.sequenceListView = new BrightIdeasSoftware.ObjectListView();
            this.nameColumn = new BrightIdeasSoftware.OLVColumn();
            this.durationColumn = new BrightIdeasSoftware.OLVColumn();
            this.descriptionColumn = new BrightIdeasSoftware.OLVColumn();
            this.sequencesMenuStrip.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.sequencesToolStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sequenceListView)).BeginInit();
            this.SuspendLayout();
            // 
            // sequencesMenuStrip
            // 
            this.sequencesMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectSequenceMenuItem,
            this.newSequenceMenuItem,
            this.duplicateSequenceMenuItem,
            this.editSequenceMenuItem,
            this.deleteSequenceMenuItem});
            this.sequencesMenuStrip.Name = "contextMenuStrip";
            this.sequencesMenuStrip.Size = new System.Drawing.Size(167, 114);
            // 
            // selectSequenceMenuItem
            // 
            this.selectSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.select;
            this.selectSequenceMenuItem.Name = "selectSequenceMenuItem";
            this.selectSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.S)));
            this.selectSequenceMenuItem.Size = new System.Drawing.Size(166, 22);
            this.selectSequenceMenuItem.Text = "Select";
            this.selectSequenceMenuItem.Click += new System.EventHandler(this.selectSequenceStripButton_Click);
            // 
            // newSequenceMenuItem
            // 
            this.newSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.plus;
            this.newSequenceMenuItem.Name = "newSequenceMenuItem";
            this.newSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newSequenceMenuItem.Size = new System.Drawing.Size(166, 22);
            this.newSequenceMenuItem.Tag = "1";
            this.newSequenceMenuItem.Text = "New";
            this.newSequenceMenuItem.Click += new System.EventHandler(this.addSequenceStripButton_Click);
            // 
            // duplicateSequenceMenuItem
            // 
            this.duplicateSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateSequenceMenuItem.Name = "duplicateSequenceMenuItem";
            this.duplicateSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.duplicateSequenceMenuItem.Size = new System.Drawing.Size(166, 22);
            this.duplicateSequenceMenuItem.Tag = "2";
            this.duplicateSequenceMenuItem.Text = "Duplicate";
            this.duplicateSequenceMenuItem.Click += new System.EventHandler(this.duplicateSequenceStripButton_Click);
            // 
            // editSequenceMenuItem
            // 
            this.editSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editSequenceMenuItem.Name = "editSequenceMenuItem";
            this.editSequenceMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.editSequenceMenuItem.Size = new System.Drawing.Size(166, 22);
            this.editSequenceMenuItem.Tag = "3";
            this.editSequenceMenuItem.Text = "Edit";
            this.editSequenceMenuItem.Click += new System.EventHandler(this.editSequenceStripButton_Click);
            // 
            // deleteSequenceMenuItem
            // 
            this.deleteSequenceMenuItem.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteSequenceMenuItem.Name = "deleteSequenceMenuItem";
            this.deleteSequenceMenuItem.ShortcutKeyDisplayString = "Del";
            this.deleteSequenceMenuItem.Size = new System.Drawing.Size(166, 22);
            this.deleteSequenceMenuItem.Tag = "4";
            this.deleteSequenceMenuItem.Text = "Delete";
            this.deleteSequenceMenuItem.Click += new System.EventHandler(this.deleteSequenceStripButton_Click);
            // 
            // topPanel
            // 
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.topPanel.Controls.Add(this.clearSearchButton);
            this.topPanel.Controls.Add(this.searchTextBox);
            this.topPanel.Controls.Add(this.label4);
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(474, 25);
            this.topPanel.TabIndex = 0;
            // 
            // clearSearchButton
            // 
            this.clearSearchButton.FlatAppearance.BorderSize = 0;
            this.clearSearchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearSearchButton.Image = global::ZalbeRel.Properties.Resources.clear;
            this.clearSearchButton.Location = new System.Drawing.Point(210, 3);
            this.clearSearchButton.Name = "clearSearchButton";
            this.clearSearchButton.Size = new System.Drawing.Size(20, 20);
            this.clearSearchButton.TabIndex = 2;
            this.clearSearchButton.TabStop = false;
            this.clearSearchButton.UseVisualStyleBackColor = true;
            this.clearSearchButton.Click += new System.EventHandler(this.clearSequenceSearchPressed);
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(68, 3);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(140, 20);
            this.searchTextBox.TabIndex = 1;
            this.searchTextBox.TextChanged += new System.EventHandler(this.searchTextBox_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Search";
            // 
            // selectSequenceStripButton
            // 
            this.selectSequenceStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectSequenceStripButton.Image = global::ZalbeRel.Properties.Resources.select;
            this.selectSequenceStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectSequenceStripButton.Name = "selectSequenceStripButton";
            this.selectSequenceStripButton.Size = new System.Drawing.Size(28, 28);
            this.selectSequenceStripButton.Text = "Select Stash Item";
            this.selectSequenceStripButton.Click += new System.EventHandler(this.selectSequenceStripButton_Click);
            // 
            // addSequenceStripButton
            // 
            this.addSequenceStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addSequenceStripButton.Image = global::ZalbeRel.Properties.Resources.plus;
            this.addSequenceStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addSequenceStripButton.Name = "addSequenceStripButton";
            this.addSequenceStripButton.Size = new System.Drawing.Size(28, 28);
            this.addSequenceStripButton.Text = "Add Stash Item";
            this.addSequenceStripButton.Click += new System.EventHandler(this.addSequenceStripButton_Click);
            // 
            // duplicateSequenceStripButton
            // 
            this.duplicateSequenceStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.duplicateSequenceStripButton.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateSequenceStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.duplicateSequenceStripButton.Name = "duplicateSequenceStripButton";
            this.duplicateSequenceStripButton.Size = new System.Drawing.Size(28, 28);
            this.duplicateSequenceStripButton.Text = "toolStripButton1";
            this.duplicateSequenceStripButton.ToolTipText = "Duplicate Stash Item";
            this.duplicateSequenceStripButton.Click += new System.EventHandler(this.duplicateSequenceStripButton_Click);
            // 
            // editSequenceStripButton
            // 
            this.editSequenceStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editSequenceStripButton.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editSequenceStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editSequenceStripButton.Name = "editSequenceStripButton";
            this.editSequenceStripButton.Size = new System.Drawing.Size(28, 28);
            this.editSequenceStripButton.Text = "Edit Stash Item";
            this.editSequenceStripButton.Click += new System.EventHandler(this.editSequenceStripButton_Click);
            // 
            // deleteSequenceStripButton
            // 
            this.deleteSequenceStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteSequenceStripButton.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteSequenceStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteSequenceStripButton.Name = "deleteSequenceStripButton";
            this.deleteSequenceStripButton.Size = new System.Drawing.Size(28, 28);
            this.deleteSequenceStripButton.Text = "Delete Cue";
            this.deleteSequenceStripButton.ToolTipText = "Delete Stash Item";
            this.deleteSequenceStripButton.Click += new System.EventHandler(this.deleteSequenceStripButton_Click);
            // 
            // sequencesToolStrip
            // 
            this.sequencesToolStrip.Dock = System.Windows.Forms.DockStyle.Right;
            this.sequencesToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.sequencesToolStrip.ImageScalingSize = new System.Drawing.Size(26, 24);
            this.sequencesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectSequenceStripButton,
            this.addSequenceStripButton,
            this.duplicateSequenceStripButton,
            this.editSequenceStripButton,
            this.deleteSequenceStripButton});
            this.sequencesToolStrip.Location = new System.Drawing.Point(474, 0);
            this.sequencesToolStrip.Name = "sequencesToolStrip";
            this.sequencesToolStrip.Size = new System.Drawing.Size(31, 444);
            this.sequencesToolStrip.TabIndex = 9;
            this.sequencesToolStrip.Text = "toolStrip1";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.sequenceListView);
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(474, 422);
            this.panel1.TabIndex = 13;
            // 
            // sequenceListView
            // 
            this.sequenceListView.AllColumns.Add(this.nameColumn);
            this.sequenceListView.AllColumns.Add(this.durationColumn);
            this.sequenceListView.AllColumns.Add(this.descriptionColumn);
            this.sequenceListView.AllowColumnReorder = true;
            this.sequenceListView.CellEditUseWholeCell = false;
            this.sequenceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.durationColumn,
            this.descriptionColumn});
            this.sequenceListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.sequenceListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sequenceListView.FullRowSelect = true;
            this.sequenceListView.HideSelection = false;
            this.sequenceListView.Location = new System.Drawing.Point(0, 0);
            this.sequenceListView.Name = "sequenceListView";
            this.sequenceListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.sequenceListView.ShowGroups = false;
            this.sequenceListView.Size = new System.Drawing.Size(474, 422);
            this.sequenceListView.TabIndex = 0;
            this.sequenceListView.UseCompatibleStateImageBehavior = false;
            this.sequenceListView.UseFilterIndicator = true;
            this.sequenceListView.UseFiltering = true;
            this.sequenceListView.View = System.Windows.Forms.View.Details;
            this.sequenceListView.AfterSorting += new System.EventHandler<BrightIdeasSoftware.AfterSortingEventArgs>(this.sequenceListView_AfterSorting);
            this.sequenceListView.BeforeSorting += new System.EventHandler<BrightIdeasSoftware.BeforeSortingEventArgs>(this.sequenceListView_BeforeSorting);
            this.sequenceListView.Filter += new System.EventHandler<BrightIdeasSoftware.FilterEventArgs>(this.sequenceListView_Filter);
            this.sequenceListView.SelectionChanged += new System.EventHandler(this.sequenceListView_SelectionChanged);
            this.sequenceListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.sequenceListView_MouseDoubleClick);
            this.sequenceListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sequenceListView_KeyDown);
            // 
            // nameColumn
            // 
            this.nameColumn.AspectName = "Name";
            this.nameColumn.Groupable = false;
            this.nameColumn.Hideable = false;
            this.nameColumn.IsEditable = false;
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 100;
            // 
            // durationColumn
            // 
            this.durationColumn.AspectName = "DurationString";
            this.durationColumn.Groupable = false;
            this.durationColumn.IsEditable = false;
            this.durationColumn.Text = "Duration";
            this.durationColumn.Width = 100;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.AspectName = "Description";
            this.descriptionColumn.FillsFreeSpace = true;
            this.descriptionColumn.Text = "Description";
            this.descriptionColumn.Width = 100;
            // 
            // SequenceListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 444);
            this.ContextMenuStrip = this.sequencesMenuStrip;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.sequencesToolStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SequenceListForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sequences List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SequenceListForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SequenceListForm_FormClosed);
            this.Load += new System.EventHandler(this.SequenceListForm_Load);
            this.sequencesMenuStrip.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.sequencesToolStrip.ResumeLayout(false);
            this.sequencesToolStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sequenceListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ContextMenuStrip sequencesMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem selectSequenceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newSequenceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateSequenceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editSequenceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSequenceMenuItem;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Button clearSearchButton;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripButton selectSequenceStripButton;
        private System.Windows.Forms.ToolStripButton addSequenceStripButton;
        private System.Windows.Forms.ToolStripButton duplicateSequenceStripButton;
        private System.Windows.Forms.ToolStripButton editSequenceStripButton;
        private System.Windows.Forms.ToolStripButton deleteSequenceStripButton;
        private System.Windows.Forms.ToolStrip sequencesToolStrip;
        private System.Windows.Forms.Panel panel1;
        private BrightIdeasSoftware.ObjectListView sequenceListView;
        private BrightIdeasSoftware.OLVColumn nameColumn;
        private BrightIdeasSoftware.OLVColumn durationColumn;
        private BrightIdeasSoftware.OLVColumn descriptionColumn;
    }
}
