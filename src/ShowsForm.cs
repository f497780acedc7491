/*
 * Lets the user pick, create or delete a show in a modal dialog whose result tells the caller
 * whether the open show may have changed. Load fills the list from DatabaseManager and preselects
 * the open show. Each list item carries its ShowDataClass in Tag, and SelectedShow reads it back
 * for Open and Delete. Creating and deleting write the SHOW table, call DataSyncManager to check
 * for updated shows and rebuild the list. Opening a show, or deleting the open one, sets
 * DataSyncManager.Instance.currentShow and closes with OK; the Close button and Escape close with
 * Cancel and leave it as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;

namespace ZalbeRel
{
    /// <summary>
    /// Lists the shows and creates, opens and deletes them. Open leaves the chosen show in
    /// DataSyncManager.currentShow and closes with OK.
    /// </summary>
    public class ShowsForm : Form
    {
        private Label nameLabel;
        private TextBox nameTextBox;
        private CheckBox stepFireCheckBox;
        private Button newButton;
        private ListView showsListView;
        private ColumnHeader nameColumn;
        private ColumnHeader durationColumn;
        private ColumnHeader statusColumn;
        private Button openButton;
        private Button deleteButton;
        private Button cancelButton;

        public ShowsForm()
        {
            InitializeComponent();
        }

        private void ShowsForm_Load(object sender, EventArgs e)
        {
            // Passing the open show preselects its row, so SetCommandsLook must run after the list
            // is filled for Open and Delete to start enabled.
            UpdateShowsList(DataSyncManager.Instance.currentShow);
            SetCommandsLook();
        }

        /// <summary>
        /// Lists the shows not deleted, by name, and selects the given one when it is listed.
        /// </summary>
        private void UpdateShowsList(ShowDataClass selectShow)
        {
            // Clearing first keeps rows from doubling when the list is rebuilt after a create or
            // delete.
            showsListView.Items.Clear();
            List<ShowDataClass> shows = DatabaseManager.Instance.AllShows(false);
            foreach (ShowDataClass show in shows)
            {
                // The stored duration is not recalculated when the open show's cues change unsaved.
                show.CalculateDuration();
                ListViewItem item = new ListViewItem(new string[] { show.Name, show.DurationString(), show.Status() });
                // Tag holds the show object itself, so Open and Delete act on this listed instance
                // rather than a fresh read.
                item.Tag = show;
                showsListView.Items.Add(item);
                // Matching is by RecID, so a different object for the same record still selects
                // its row; a null selectShow selects nothing.
                if (selectShow != null && show.RecID == selectShow.RecID)
                {
                    item.Selected = true;
                }
            }
        }

        private ShowDataClass SelectedShow()
        {
            // MultiSelect is off, so at most one item is selected; the result is null when none
            // is, and every caller checks for that.
            return showsListView.SelectedItems.Count > 0 ? (ShowDataClass)showsListView.SelectedItems[0].Tag : null;
        }

        private void SetCommandsLook()
        {
            // Both buttons follow the selection; this runs on load, on each selection change and
            // after a delete.
            openButton.Enabled = SelectedShow() != null;
            deleteButton.Enabled = SelectedShow() != null;
        }

        private void AddShow()
        {
            // A name of only spaces counts as missing, and the name is stored trimmed.
            if (nameTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("The Name field is required for a Show to be considered valid.", "Missing Field");
                return;
            }
            ShowDataClass show = new ShowDataClass();
            // The new GUID becomes the RecID that UpdateShowsList and DeleteShow match shows by.
            show.RecID = Guid.NewGuid().ToString();
            show.Name = nameTextBox.Text.Trim();
            show.StepFire = stepFireCheckBox.Checked;
            show.RefreshTimestamp();
            DatabaseManager.Instance.AddToTable("SHOW", show);
            DataSyncManager.Instance.CheckForUpdatedShows();
            nameTextBox.Text = "";
            stepFireCheckBox.Checked = false;
            // Passing the new show selects its row in the rebuilt list.
            UpdateShowsList(show);
        }

        private void OpenShow()
        {
            ShowDataClass show = SelectedShow();
            if (show != null)
            {
                // currentShow is set before closing, so the caller can read it once the dialog
                // returns OK.
                DataSyncManager.Instance.currentShow = show;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Marks the show deleted. Deleting the open show leaves no show open, and the form closes
        /// with OK so the main window shows that.
        /// </summary>
        private void DeleteShow()
        {
            ShowDataClass show = SelectedShow();
            // Nothing happens without a selection or when the user answers No.
            if (show != null && MessageBox.Show("Are you sure you want to delete the Show '" + show.Name + "'?", "Delete Show", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The row is kept and updated with WasDeleted set and a new timestamp, rather than
                // removed.
                show.WasDeleted = true;
                show.RefreshTimestamp();
                DatabaseManager.Instance.UpdateTable("SHOW", show);
                if (DataSyncManager.Instance.internetAvailable)
                {
                    DataSyncManager.Instance.CheckForUpdatedShows();
                }
                // Passing null leaves nothing selected, so the following SetCommandsLook disables
                // Open and Delete.
                UpdateShowsList(null);
                SetCommandsLook();
                ShowDataClass currentShow = DataSyncManager.Instance.currentShow;
                // Matching is by RecID because currentShow may be a different object from the
                // listed one.
                if (currentShow != null && currentShow.RecID == show.RecID)
                {
                    DataSyncManager.Instance.currentShow = null;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void newButton_Click(object sender, EventArgs e)
        {
            AddShow();
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            OpenShow();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            DeleteShow();
        }

        private void showsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetCommandsLook();
        }

        private void showsListView_DoubleClick(object sender, EventArgs e)
        {
            // A double-click does what the Open button does and does nothing when no row is
            // selected.
            OpenShow();
        }

        /// <summary>
        /// The Close button's DialogResult and the form's CancelButton together end the dialog with
        /// Cancel without any handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.stepFireCheckBox = new CheckBox();
            this.newButton = new Button();
            this.showsListView = new ListView();
            this.nameColumn = new ColumnHeader();
            this.durationColumn = new ColumnHeader();
            this.statusColumn = new ColumnHeader();
            this.openButton = new Button();
            this.deleteButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.Location = new System.Drawing.Point(12, 15);
            this.nameLabel.Size = new System.Drawing.Size(70, 16);
            this.nameLabel.Text = "New Show";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new System.Drawing.Point(85, 12);
            this.nameTextBox.Size = new System.Drawing.Size(170, 20);
            this.nameTextBox.TabIndex = 0;
            // 
            // stepFireCheckBox
            // 
            this.stepFireCheckBox.Location = new System.Drawing.Point(263, 12);
            this.stepFireCheckBox.Size = new System.Drawing.Size(78, 20);
            this.stepFireCheckBox.TabIndex = 1;
            this.stepFireCheckBox.Text = "Step Fire";
            // 
            // newButton
            // 
            this.newButton.Location = new System.Drawing.Point(345, 10);
            this.newButton.Size = new System.Drawing.Size(75, 23);
            this.newButton.TabIndex = 1;
            this.newButton.Text = "Create";
            this.newButton.Click += new EventHandler(this.newButton_Click);
            // 
            // showsListView
            // 
            this.showsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.showsListView.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.durationColumn, this.statusColumn });
            this.showsListView.FullRowSelect = true;
            this.showsListView.HideSelection = false;
            this.showsListView.Location = new System.Drawing.Point(12, 42);
            this.showsListView.MultiSelect = false;
            this.showsListView.Size = new System.Drawing.Size(408, 250);
            this.showsListView.TabIndex = 2;
            this.showsListView.View = View.Details;
            this.showsListView.SelectedIndexChanged += new EventHandler(this.showsListView_SelectedIndexChanged);
            this.showsListView.DoubleClick += new EventHandler(this.showsListView_DoubleClick);
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 220;
            this.durationColumn.Text = "Duration";
            this.durationColumn.Width = 90;
            this.statusColumn.Text = "Status";
            this.statusColumn.Width = 80;
            // 
            // openButton
            // 
            this.openButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.openButton.Location = new System.Drawing.Point(183, 302);
            this.openButton.Size = new System.Drawing.Size(75, 23);
            this.openButton.TabIndex = 3;
            this.openButton.Text = "Open";
            this.openButton.Click += new EventHandler(this.openButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.deleteButton.Location = new System.Drawing.Point(264, 302);
            this.deleteButton.Size = new System.Drawing.Size(75, 23);
            this.deleteButton.TabIndex = 4;
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(345, 302);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Close";
            // 
            // ShowsForm
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(432, 337);
            this.Controls.AddRange(new Control[] { this.nameLabel, this.nameTextBox, this.stepFireCheckBox, this.newButton, this.showsListView, this.openButton, this.deleteButton, this.cancelButton });
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Shows";
            this.Load += new EventHandler(this.ShowsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
