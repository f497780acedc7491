namespace ZalbeRel
{
    partial class StashItemListForm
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
            this.stashToolStrip = new System.Windows.Forms.ToolStrip();
            this.selectStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.addStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.duplicateStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.editStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.printStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.importStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.exportStashStripButton = new System.Windows.Forms.ToolStripButton();
            this.stashListView = new BrightIdeasSoftware.ObjectListView();
            this.stashNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashDurationColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashDelayColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashShotsColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashPriceColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashStockColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashAvailableColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashDescriptionColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashUPCColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashManufacturerColumn = new BrightIdeasSoftware.OLVColumn();
            this.stashCaliberColumn = new BrightIdeasSoftware.OLVColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.countTotalLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.stockPanel = new System.Windows.Forms.Panel();
            this.stockTotalLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.durationPanel = new System.Windows.Forms.Panel();
            this.durationTotalLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pricePanel = new System.Windows.Forms.Panel();
            this.priceTotalLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.availablePanel = new System.Windows.Forms.Panel();
            this.availableTotalLabel = new System.Windows.Forms.Label();
            this.stashMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.importStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportStashMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.clearSearchButton = new System.Windows.Forms.Button();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.stashToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stashListView)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.stockPanel.SuspendLayout();
            this.durationPanel.SuspendLayout();
            this.pricePanel.SuspendLayout();
            this.availablePanel.SuspendLayout();
            this.stashMenuStrip.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // stashToolStrip
            // 
            this.stashToolStrip.Dock = System.Windows.Forms.DockStyle.Right;
            this.stashToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.stashToolStrip.ImageScalingSize = new System.Drawing.Size(26, 24);
            this.stashToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectStashStripButton,
            this.addStashStripButton,
            this.duplicateStashStripButton,
            this.editStashStripButton,
            this.deleteStashStripButton,
            this.printStashStripButton,
            this.toolStripSeparator1,
            this.importStashStripButton,
            this.exportStashStripButton});
            this.stashToolStrip.Location = new System.Drawing.Point(613, 0);
            this.stashToolStrip.Name = "stashToolStrip";
            this.stashToolStrip.Size = new System.Drawing.Size(31, 442);
            this.stashToolStrip.TabIndex = 5;
            this.stashToolStrip.Text = "toolStrip1";
            // 
            // selectStashStripButton
            // 
            this.selectStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectStashStripButton.Image = global::ZalbeRel.Properties.Resources.select;
            this.selectStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectStashStripButton.Name = "selectStashStripButton";
            this.selectStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.selectStashStripButton.Text = "Select Stash Item";
            this.selectStashStripButton.Click += new System.EventHandler(this.selectStashStripButton_Click);
            // 
            // addStashStripButton
            // 
            this.addStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addStashStripButton.Image = global::ZalbeRel.Properties.Resources.plus;
            this.addStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addStashStripButton.Name = "addStashStripButton";
            this.addStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.addStashStripButton.Text = "Add Stash Item";
            this.addStashStripButton.Click += new System.EventHandler(this.addStashStripButton_Click);
            // 
            // duplicateStashStripButton
            // 
            this.duplicateStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.duplicateStashStripButton.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.duplicateStashStripButton.Name = "duplicateStashStripButton";
            this.duplicateStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.duplicateStashStripButton.Text = "toolStripButton1";
            this.duplicateStashStripButton.ToolTipText = "Duplicate Stash Item";
            this.duplicateStashStripButton.Click += new System.EventHandler(this.duplicateStashStripButton_Click);
            // 
            // editStashStripButton
            // 
            this.editStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editStashStripButton.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editStashStripButton.Name = "editStashStripButton";
            this.editStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.editStashStripButton.Text = "Edit Stash Item";
            this.editStashStripButton.Click += new System.EventHandler(this.editStashStripButton_Click);
            // 
            // deleteStashStripButton
            // 
            this.deleteStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteStashStripButton.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteStashStripButton.Name = "deleteStashStripButton";
            this.deleteStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.deleteStashStripButton.Text = "Delete Cue";
            this.deleteStashStripButton.ToolTipText = "Delete Stash Item";
            this.deleteStashStripButton.Click += new System.EventHandler(this.deleteStashStripButton_Click);
            // 
            // printStashStripButton
            // 
            this.printStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printStashStripButton.Image = global::ZalbeRel.Properties.Resources.print;
            this.printStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printStashStripButton.Name = "printStashStripButton";
            this.printStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.printStashStripButton.Text = "Print";
            this.printStashStripButton.Click += new System.EventHandler(this.printStashMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(28, 6);
            // 
            // importStashStripButton
            // 
            this.importStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.importStashStripButton.Image = global::ZalbeRel.Properties.Resources.import_csv;
            this.importStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.importStashStripButton.Name = "importStashStripButton";
            this.importStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.importStashStripButton.Text = "Import";
            this.importStashStripButton.Click += new System.EventHandler(this.importStashStripButton_Click);
            // 
            // exportStashStripButton
            // 
            this.exportStashStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportStashStripButton.Image = global::ZalbeRel.Properties.Resources.export_csv;
            this.exportStashStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportStashStripButton.Name = "exportStashStripButton";
            this.exportStashStripButton.Size = new System.Drawing.Size(28, 28);
            this.exportStashStripButton.Text = "Export";
            this.exportStashStripButton.Click += new System.EventHandler(this.exportStashStripButton_Click);
            // 
            // stashListView
            // 
            this.stashListView.AllColumns.Add(this.stashNameColumn);
            this.stashListView.AllColumns.Add(this.stashDurationColumn);
            this.stashListView.AllColumns.Add(this.stashDelayColumn);
            this.stashListView.AllColumns.Add(this.stashShotsColumn);
            this.stashListView.AllColumns.Add(this.stashPriceColumn);
            this.stashListView.AllColumns.Add(this.stashStockColumn);
            this.stashListView.AllColumns.Add(this.stashAvailableColumn);
            this.stashListView.AllColumns.Add(this.stashDescriptionColumn);
            this.stashListView.AllColumns.Add(this.stashUPCColumn);
            this.stashListView.AllColumns.Add(this.stashManufacturerColumn);
            this.stashListView.AllColumns.Add(this.stashCaliberColumn);
            this.stashListView.AllowColumnReorder = true;
            this.stashListView.CellEditUseWholeCell = false;
            this.stashListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.stashNameColumn,
            this.stashDurationColumn,
            this.stashDelayColumn,
            this.stashShotsColumn,
            this.stashPriceColumn,
            this.stashStockColumn,
            this.stashAvailableColumn,
            this.stashDescriptionColumn,
            this.stashUPCColumn,
            this.stashManufacturerColumn,
            this.stashCaliberColumn});
            this.stashListView.Cursor = System.Windows.Forms.Cursors.Default;
            this.stashListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stashListView.FullRowSelect = true;
            this.stashListView.HideSelection = false;
            this.stashListView.Location = new System.Drawing.Point(0, 25);
            this.stashListView.Name = "stashListView";
            this.stashListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.stashListView.ShowGroups = false;
            this.stashListView.Size = new System.Drawing.Size(613, 379);
            this.stashListView.TabIndex = 6;
            this.stashListView.UseCompatibleStateImageBehavior = false;
            this.stashListView.UseFilterIndicator = true;
            this.stashListView.UseFiltering = true;
            this.stashListView.View = System.Windows.Forms.View.Details;
            this.stashListView.AfterSorting += new System.EventHandler<BrightIdeasSoftware.AfterSortingEventArgs>(this.stashListView_AfterSorting);
            this.stashListView.BeforeSorting += new System.EventHandler<BrightIdeasSoftware.BeforeSortingEventArgs>(this.stashListView_BeforeSorting);
            this.stashListView.Filter += new System.EventHandler<BrightIdeasSoftware.FilterEventArgs>(this.stashListView_Filter);
            this.stashListView.SelectionChanged += new System.EventHandler(this.stashListView_SelectionChanged);
            this.stashListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.stashListView_MouseDoubleClick);
            this.stashListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.stashListView_KeyDown);
            // 
            // stashNameColumn
            // 
            this.stashNameColumn.AspectName = "Name";
            this.stashNameColumn.Groupable = false;
            this.stashNameColumn.Hideable = false;
            this.stashNameColumn.IsEditable = false;
            this.stashNameColumn.Text = "Name";
            this.stashNameColumn.Width = 100;
            // 
            // stashDurationColumn
            // 
            this.stashDurationColumn.AspectName = "DurationStr";
            this.stashDurationColumn.Groupable = false;
            this.stashDurationColumn.IsEditable = false;
            this.stashDurationColumn.Text = "Duration";
            this.stashDurationColumn.Width = 100;
            // 
            // stashDelayColumn
            // 
            this.stashDelayColumn.AspectName = "DelayStr";
            this.stashDelayColumn.Groupable = false;
            this.stashDelayColumn.IsEditable = false;
            this.stashDelayColumn.Text = "Delay";
            // 
            // stashShotsColumn
            // 
            this.stashShotsColumn.AspectName = "Shots";
            this.stashShotsColumn.Text = "Shots";
            this.stashShotsColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // stashPriceColumn
            // 
            this.stashPriceColumn.AspectName = "PriceStr";
            this.stashPriceColumn.AspectToStringFormat = "";
            this.stashPriceColumn.Text = "Price";
            this.stashPriceColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // stashStockColumn
            // 
            this.stashStockColumn.AspectName = "Stock";
            this.stashStockColumn.Text = "Stock";
            this.stashStockColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // stashAvailableColumn
            // 
            this.stashAvailableColumn.AspectName = "Available";
            this.stashAvailableColumn.Text = "Available";
            this.stashAvailableColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // stashDescriptionColumn
            // 
            this.stashDescriptionColumn.AspectName = "Description";
            this.stashDescriptionColumn.Text = "Description";
            // 
            // stashUPCColumn
            // 
            this.stashUPCColumn.AspectName = "UPC";
            this.stashUPCColumn.Text = "UPC";
            // 
            // stashManufacturerColumn
            // 
            this.stashManufacturerColumn.AspectName = "Manufacturer";
            this.stashManufacturerColumn.Text = "Manufacturer";
            // 
            // stashCaliberColumn
            // 
            this.stashCaliberColumn.AspectName = "Caliber";
            this.stashCaliberColumn.Text = "Caliber";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.stockPanel);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.durationPanel);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pricePanel);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.availablePanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 404);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(613, 38);
            this.panel1.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Count";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.countTotalLabel);
            this.panel2.Location = new System.Drawing.Point(50, 7);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(64, 22);
            this.panel2.TabIndex = 8;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // countTotalLabel
            // 
            this.countTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.countTotalLabel.Location = new System.Drawing.Point(5, 3);
            this.countTotalLabel.Name = "countTotalLabel";
            this.countTotalLabel.Size = new System.Drawing.Size(54, 16);
            this.countTotalLabel.TabIndex = 0;
            this.countTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(379, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Stock";
            // 
            // stockPanel
            // 
            this.stockPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.stockPanel.Controls.Add(this.stockTotalLabel);
            this.stockPanel.ForeColor = System.Drawing.Color.Black;
            this.stockPanel.Location = new System.Drawing.Point(417, 7);
            this.stockPanel.Name = "stockPanel";
            this.stockPanel.Size = new System.Drawing.Size(64, 22);
            this.stockPanel.TabIndex = 6;
            this.stockPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // stockTotalLabel
            // 
            this.stockTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stockTotalLabel.Location = new System.Drawing.Point(5, 3);
            this.stockTotalLabel.Name = "stockTotalLabel";
            this.stockTotalLabel.Size = new System.Drawing.Size(54, 16);
            this.stockTotalLabel.TabIndex = 0;
            this.stockTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(121, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Duration";
            // 
            // durationPanel
            // 
            this.durationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.durationPanel.Controls.Add(this.durationTotalLabel);
            this.durationPanel.Location = new System.Drawing.Point(171, 7);
            this.durationPanel.Name = "durationPanel";
            this.durationPanel.Size = new System.Drawing.Size(64, 22);
            this.durationPanel.TabIndex = 4;
            this.durationPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // durationTotalLabel
            // 
            this.durationTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.durationTotalLabel.Location = new System.Drawing.Point(5, 4);
            this.durationTotalLabel.Name = "durationTotalLabel";
            this.durationTotalLabel.Size = new System.Drawing.Size(54, 16);
            this.durationTotalLabel.TabIndex = 0;
            this.durationTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(254, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Price";
            // 
            // pricePanel
            // 
            this.pricePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pricePanel.Controls.Add(this.priceTotalLabel);
            this.pricePanel.Location = new System.Drawing.Point(292, 7);
            this.pricePanel.Name = "pricePanel";
            this.pricePanel.Size = new System.Drawing.Size(64, 22);
            this.pricePanel.TabIndex = 2;
            this.pricePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // priceTotalLabel
            // 
            this.priceTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.priceTotalLabel.Location = new System.Drawing.Point(5, 3);
            this.priceTotalLabel.Name = "priceTotalLabel";
            this.priceTotalLabel.Size = new System.Drawing.Size(54, 16);
            this.priceTotalLabel.TabIndex = 0;
            this.priceTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(489, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Available";
            // 
            // availablePanel
            // 
            this.availablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.availablePanel.Controls.Add(this.availableTotalLabel);
            this.availablePanel.Location = new System.Drawing.Point(542, 7);
            this.availablePanel.Name = "availablePanel";
            this.availablePanel.Size = new System.Drawing.Size(64, 22);
            this.availablePanel.TabIndex = 0;
            this.availablePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // availableTotalLabel
            // 
            this.availableTotalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availableTotalLabel.Location = new System.Drawing.Point(5, 3);
            this.availableTotalLabel.Name = "availableTotalLabel";
            this.availableTotalLabel.Size = new System.Drawing.Size(54, 16);
            this.availableTotalLabel.TabIndex = 0;
            this.availableTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // stashMenuStrip
            // 
            this.stashMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectStashMenuItem,
            this.newStashMenuItem,
            this.duplicateStashMenuItem,
            this.editStashMenuItem,
            this.deleteStashMenuItem,
            this.printStashMenuItem,
            this.toolStripSeparator2,
            this.importStashMenuItem,
            this.exportStashMenuItem});
            this.stashMenuStrip.Name = "contextMenuStrip";
            this.stashMenuStrip.Size = new System.Drawing.Size(167, 186);
            // 
            // selectStashMenuItem
            // 
            this.selectStashMenuItem.Image = global::ZalbeRel.Properties.Resources.select;
            this.selectStashMenuItem.Name = "selectStashMenuItem";
            this.selectStashMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
            this.selectStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.selectStashMenuItem.Text = "Select";
            this.selectStashMenuItem.Click += new System.EventHandler(this.selectStashMenuItem_Click);
            // 
            // newStashMenuItem
            // 
            this.newStashMenuItem.Image = global::ZalbeRel.Properties.Resources.plus;
            this.newStashMenuItem.Name = "newStashMenuItem";
            this.newStashMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.newStashMenuItem.Tag = "1";
            this.newStashMenuItem.Text = "New";
            this.newStashMenuItem.Click += new System.EventHandler(this.newStashMenuItem_Click);
            // 
            // duplicateStashMenuItem
            // 
            this.duplicateStashMenuItem.Image = global::ZalbeRel.Properties.Resources.clone;
            this.duplicateStashMenuItem.Name = "duplicateStashMenuItem";
            this.duplicateStashMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
            this.duplicateStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.duplicateStashMenuItem.Tag = "2";
            this.duplicateStashMenuItem.Text = "Duplicate";
            this.duplicateStashMenuItem.Click += new System.EventHandler(this.duplicateStashMenuItem_Click);
            // 
            // editStashMenuItem
            // 
            this.editStashMenuItem.Image = global::ZalbeRel.Properties.Resources.edit;
            this.editStashMenuItem.Name = "editStashMenuItem";
            this.editStashMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.editStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.editStashMenuItem.Tag = "3";
            this.editStashMenuItem.Text = "Edit";
            this.editStashMenuItem.Click += new System.EventHandler(this.editStashMenuItem_Click);
            // 
            // deleteStashMenuItem
            // 
            this.deleteStashMenuItem.Image = global::ZalbeRel.Properties.Resources.trash;
            this.deleteStashMenuItem.Name = "deleteStashMenuItem";
            this.deleteStashMenuItem.ShortcutKeyDisplayString = "Del";
            this.deleteStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.deleteStashMenuItem.Tag = "4";
            this.deleteStashMenuItem.Text = "Delete";
            this.deleteStashMenuItem.Click += new System.EventHandler(this.deleteStashMenuItem_Click);
            // 
            // printStashMenuItem
            // 
            this.printStashMenuItem.Image = global::ZalbeRel.Properties.Resources.print;
            this.printStashMenuItem.Name = "printStashMenuItem";
            this.printStashMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.printStashMenuItem.Text = "Print...";
            this.printStashMenuItem.Click += new System.EventHandler(this.printStashMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(163, 6);
            // 
            // importStashMenuItem
            // 
            this.importStashMenuItem.Image = global::ZalbeRel.Properties.Resources.import_csv;
            this.importStashMenuItem.Name = "importStashMenuItem";
            this.importStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.importStashMenuItem.Tag = "5";
            this.importStashMenuItem.Text = "Import...";
            this.importStashMenuItem.Click += new System.EventHandler(this.importStashMenuItem_Click);
            // 
            // exportStashMenuItem
            // 
            this.exportStashMenuItem.Image = global::ZalbeRel.Properties.Resources.export_csv;
            this.exportStashMenuItem.Name = "exportStashMenuItem";
            this.exportStashMenuItem.Size = new System.Drawing.Size(166, 22);
            this.exportStashMenuItem.Tag = "6";
            this.exportStashMenuItem.Text = "Export...";
            this.exportStashMenuItem.Click += new System.EventHandler(this.exportStashMenuItem_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.clearSearchButton);
            this.panel3.Controls.Add(this.searchTextBox);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(613, 25);
            this.panel3.TabIndex = 8;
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
            this.clearSearchButton.Click += new System.EventHandler(this.clearSearchPressed);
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
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "csv";
            this.saveFileDialog.FileName = "Stash.csv";
            this.saveFileDialog.Filter = "CSV files | *.csv";
            this.saveFileDialog.Title = "Export Stash to CSV";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "CSV File | *.csv";
            this.openFileDialog.Title = "Import Stash CSV";
            // 
            // StashItemListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.ContextMenuStrip = this.stashMenuStrip;
            this.Controls.Add(this.stashListView);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.stashToolStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StashItemListForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Stash";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StashItemListForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StashItemListForm_FormClosed);
            this.Load += new System.EventHandler(this.StashItemListForm_Load);
            this.stashToolStrip.ResumeLayout(false);
            this.stashToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stashListView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.stockPanel.ResumeLayout(false);
            this.durationPanel.ResumeLayout(false);
            this.pricePanel.ResumeLayout(false);
            this.availablePanel.ResumeLayout(false);
            this.stashMenuStrip.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip stashToolStrip;
        private System.Windows.Forms.ToolStripButton addStashStripButton;
        private System.Windows.Forms.ToolStripButton duplicateStashStripButton;
        private System.Windows.Forms.ToolStripButton editStashStripButton;
        private System.Windows.Forms.ToolStripButton deleteStashStripButton;
        private BrightIdeasSoftware.ObjectListView stashListView;
        private BrightIdeasSoftware.OLVColumn stashNameColumn;
        private BrightIdeasSoftware.OLVColumn stashDurationColumn;
        private BrightIdeasSoftware.OLVColumn stashDelayColumn;
        private BrightIdeasSoftware.OLVColumn stashStockColumn;
        private BrightIdeasSoftware.OLVColumn stashAvailableColumn;
        private BrightIdeasSoftware.OLVColumn stashShotsColumn;
        private BrightIdeasSoftware.OLVColumn stashDescriptionColumn;
        private BrightIdeasSoftware.OLVColumn stashUPCColumn;
        private BrightIdeasSoftware.OLVColumn stashManufacturerColumn;
        private BrightIdeasSoftware.OLVColumn stashPriceColumn;
        private BrightIdeasSoftware.OLVColumn stashCaliberColumn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel stockPanel;
        private System.Windows.Forms.Label stockTotalLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel durationPanel;
        private System.Windows.Forms.Label durationTotalLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pricePanel;
        private System.Windows.Forms.Label priceTotalLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel availablePanel;
        private System.Windows.Forms.Label availableTotalLabel;
        private System.Windows.Forms.ContextMenuStrip stashMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newStashMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateStashMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editStashMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteStashMenuItem;
        private System.Windows.Forms.ToolStripButton selectStashStripButton;
        private System.Windows.Forms.ToolStripMenuItem selectStashMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label countTotalLabel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox searchTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button clearSearchButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton importStashStripButton;
        private System.Windows.Forms.ToolStripButton exportStashStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem importStashMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportStashMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStripButton printStashStripButton;
        private System.Windows.Forms.ToolStripMenuItem printStashMenuItem;
    }
}
