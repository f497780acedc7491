/*
 * Lists one row per socket that the sockets manager reports as connected, and rebuilds the list on
 * every status change. The cubes and cubeManagers lists run in parallel: the item at an index in
 * one pairs with the item at the same index in the other. Opening a row, by button or
 * double-click, shows a modal DrataVexForm for that cube and its manager. The form subscribes to
 * the status event on Load and unsubscribes on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Network;

namespace ZalbeRel
{
    public class CubeListForm : Form
    {
        private Label infoLabel;
        private BrightIdeasSoftware.ObjectListView cubeListView;
        private BrightIdeasSoftware.OLVColumn cubeNameColumn;
        private BrightIdeasSoftware.OLVColumn cubeCurrentVersionColumn;
        private BrightIdeasSoftware.OLVColumn cubeNewVersionColumn;
        private Button OKButton;
        private Button openButton;

        /// <summary>
        /// Row data bound to the list view, kept at the same length and order as cubeManagers.
        /// </summary>
        private List<CubeDataClass> cubes = new List<CubeDataClass>();
        private List<CubeManager> cubeManagers = new List<CubeManager>();

        private System.ComponentModel.IContainer components = null;

        public CubeListForm()
        {
            InitializeComponent();
        }

        private void CubeListForm_Load(object sender, EventArgs e)
        {
            UpdateSocketData();
            // Subscribed after the first fill, so changes that occur later trigger a rebuild.
            SocketsManager.Manager.socketsStatusChanged += socketStatusChanged;
        }

        private void CubeListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsubscribing stops the shared manager from calling UpdateSocketData on a closed
            // form.
            SocketsManager.Manager.socketsStatusChanged -= socketStatusChanged;
        }

        private void UpdateSocketData()
        {
            // Invoke runs the rebuild on the thread that owns the list view, whichever thread
            // raised the status change.
            cubeListView.Invoke(new MethodInvoker(() =>
            {
                cubeListView.BeginUpdate();
                
                cubes.Clear();
                cubeManagers.Clear();

                List<SocketManager> sockets = SocketsManager.Manager.GetConnectedSockets();
                // With no connected sockets, or null, both lists stay empty and the view shows no
                // rows.
                if (sockets != null && sockets.Count > 0)
                {
                    foreach (SocketManager socket in sockets)
                    {
                        CubeManager cubeManager = new CubeManager();

                        cubes.Add(cubeManager.GetCubeDataFromSocket(socket));

                        cubeManagers.Add(cubeManager);
                    }
                }

                this.cubeListView.Objects = cubes;

                cubeListView.EndUpdate();

                cubeListView.Invalidate();
                cubeListView.Update();
                cubeListView.Refresh();
                
                // Processes pending window messages so the repaint happens straight away.
                Application.DoEvents();
            }));
        }

        /// <summary>
        /// Both arguments are ignored; any connect or disconnect rebuilds the whole list.
        /// </summary>
        private void socketStatusChanged(bool isConnected, SocketManager socket)
        {
            UpdateSocketData();
        }

        private void ShowCubeDetails()
        {
            // Does nothing when no row is selected.
            if (cubeListView.SelectedItem != null)
            {
                CubeDataClass cube = (CubeDataClass)cubeListView.SelectedItem.RowObject;
                // The row's place in cubes, not on screen (the list may be sorted or filtered).
                CubeManager manager = cubeManagers[cubes.IndexOf(cube)];

                DrataVexForm cubeForm = new DrataVexForm();
                cubeForm.cubeManager = manager;
                cubeForm.cube = cube;
                cubeForm.ShowDialog(this);
            }
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            ShowCubeDetails();
        }

        private void cubeListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowCubeDetails();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns bind through AspectName to the Name, CurrentVersion and NewVersion properties of
        /// each row object. Filtering is on, but only the name column can be sorted or filtered.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoLabel = new Label();
            this.cubeListView = new BrightIdeasSoftware.ObjectListView();
            this.cubeNameColumn = new BrightIdeasSoftware.OLVColumn();
            this.cubeCurrentVersionColumn = new BrightIdeasSoftware.OLVColumn();
            this.cubeNewVersionColumn = new BrightIdeasSoftware.OLVColumn();
            this.OKButton = new Button();
            this.openButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.cubeListView)).BeginInit();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.infoLabel.Location = new System.Drawing.Point(12, 9);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(307, 29);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = "Cubes will show up on this list when they are connected to DrataVexNetwork wifi network.";
            // 
            // cubeListView
            // 
            this.cubeListView.AllColumns.Add(this.cubeNameColumn);
            this.cubeListView.AllColumns.Add(this.cubeCurrentVersionColumn);
            this.cubeListView.AllColumns.Add(this.cubeNewVersionColumn);
            this.cubeListView.AllowColumnReorder = true;
            this.cubeListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.cubeListView.CellEditUseWholeCell = false;
            this.cubeListView.Columns.AddRange(new ColumnHeader[] {
                this.cubeNameColumn,
                this.cubeCurrentVersionColumn,
                this.cubeNewVersionColumn});
            this.cubeListView.Cursor = Cursors.Default;
            this.cubeListView.FullRowSelect = true;
            this.cubeListView.HideSelection = false;
            this.cubeListView.Location = new System.Drawing.Point(15, 41);
            this.cubeListView.Name = "cubeListView";
            this.cubeListView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            this.cubeListView.ShowGroups = false;
            this.cubeListView.Size = new System.Drawing.Size(304, 269);
            this.cubeListView.TabIndex = 1;
            this.cubeListView.UseCompatibleStateImageBehavior = false;
            this.cubeListView.UseFilterIndicator = true;
            this.cubeListView.UseFiltering = true;
            this.cubeListView.View = View.Details;
            this.cubeListView.MouseDoubleClick += new MouseEventHandler(this.cubeListView_MouseDoubleClick);
            // 
            // cubeNameColumn
            // 
            this.cubeNameColumn.AspectName = "Name";
            this.cubeNameColumn.Groupable = false;
            this.cubeNameColumn.Hideable = false;
            this.cubeNameColumn.IsEditable = false;
            this.cubeNameColumn.Text = "Name";
            this.cubeNameColumn.Width = 100;
            // 
            // cubeCurrentVersionColumn
            // 
            this.cubeCurrentVersionColumn.AspectName = "CurrentVersion";
            this.cubeCurrentVersionColumn.Sortable = false;
            this.cubeCurrentVersionColumn.Text = "Current Version";
            this.cubeCurrentVersionColumn.UseFiltering = false;
            this.cubeCurrentVersionColumn.Width = 100;
            // 
            // cubeNewVersionColumn
            // 
            this.cubeNewVersionColumn.AspectName = "NewVersion";
            this.cubeNewVersionColumn.FillsFreeSpace = true;
            this.cubeNewVersionColumn.Sortable = false;
            this.cubeNewVersionColumn.Text = "New Version";
            this.cubeNewVersionColumn.UseFiltering = false;
            this.cubeNewVersionColumn.Width = 100;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKButton.BackColor = System.Drawing.Color.White;
            this.OKButton.ForeColor = System.Drawing.Color.Black;
            this.OKButton.Location = new System.Drawing.Point(244, 316);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "Done";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // openButton
            // 
            this.openButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.openButton.BackColor = System.Drawing.Color.White;
            this.openButton.ForeColor = System.Drawing.Color.Black;
            this.openButton.Location = new System.Drawing.Point(15, 316);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(75, 23);
            this.openButton.TabIndex = 2;
            this.openButton.Text = "Open...";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new EventHandler(this.openButton_Click);
            // 
            // CubeListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 351);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.cubeListView);
            this.Controls.Add(this.infoLabel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CubeListForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cubes List";
            this.FormClosing += new FormClosingEventHandler(this.CubeListForm_FormClosing);
            this.Load += new EventHandler(this.CubeListForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cubeListView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
