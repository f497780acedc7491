/*
 * Edits one stash item's fields in a dialog and writes the item to the STASH table. The caller
 * sets stashItemRecID and duplicateRecord before showing the form, because Load reads them to
 * choose a blank item, a copy or the stored item, and then fills the controls. Save runs
 * ValidateRecord and then SaveRecord before closing with OK. SaveRecord copies the controls back
 * into the item, adds or updates the row, recomputes availability, raises
 * DatabaseManager.dataChanged and starts a stash sync check. The layout is built in code by
 * AddField, two fields to a row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;

namespace ZalbeRel
{
    /// <summary>
    /// Edits one stash item. A null or empty stashItemRecID opens a new item; with
    /// duplicateRecord set the given item is copied and saved as a new one.
    /// </summary>
    public class StashItemEntryForm : Form
    {
        /// <summary>
        /// Must be set before the form loads, because only Load reads it.
        /// </summary>
        public string stashItemRecID;
        /// <summary>
        /// Ignored when stashItemRecID is null or empty.
        /// </summary>
        public bool duplicateRecord;
        /// <summary>
        /// Set in Load; SaveRecord writes the controls back into this same object.
        /// </summary>
        private StashItemDataClass stashItem;
        private TextBox nameTextBox = new TextBox();
        private TextBox durationTextBox = new TextBox();
        private TextBox delayTextBox = new TextBox();
        private NumberUpDown shotsUpDown = new NumberUpDown();
        private NumberUpDown priceUpDown = new NumberUpDown();
        private NumberUpDown stockUpDown = new NumberUpDown();
        private NumberUpDown caliberUpDown = new NumberUpDown();
        private TextBox manufacturerTextBox = new TextBox();
        private TextBox upcTextBox = new TextBox();
        private TextBox descriptionTextBox = new TextBox();
        private Button saveButton = new Button();
        private Button cancelButton = new Button();

        public StashItemEntryForm()
        {
            InitializeComponent();
        }

        private void StashItemEntryForm_Load(object sender, EventArgs e)
        {
            if (stashItemRecID == null || stashItemRecID.Length == 0)
            {
                stashItem = new StashItemDataClass();
            }
            else if (duplicateRecord)
            {
                // The stored item is read and passed to Duplicate, and the form then edits only
                // the copy.
                stashItem = StashItemDataClass.Duplicate(DatabaseManager.Instance.StashItemByRecID(stashItemRecID));
            }
            else
            {
                stashItem = DatabaseManager.Instance.StashItemByRecID(stashItemRecID);
            }
            nameTextBox.Text = stashItem.Name;
            // Times are shown as text by TimeAsString and parsed back by TimeStringToSeconds in
            // SaveRecord, so both must use the same format.
            durationTextBox.Text = TimeDateClass.TimeAsString(stashItem.Duration, false);
            delayTextBox.Text = TimeDateClass.TimeAsString(stashItem.Delay, false);
            // Each stored number must lie between 0 and 1000000, the ranges set in
            // InitializeComponent, because NumericUpDown.Value throws outside Minimum and Maximum.
            shotsUpDown.Value = stashItem.Shots;
            priceUpDown.Value = (decimal)stashItem.Price;
            stockUpDown.Value = stashItem.Stock;
            caliberUpDown.Value = stashItem.Caliber;
            manufacturerTextBox.Text = stashItem.Manufacturer;
            upcTextBox.Text = stashItem.UPC;
            descriptionTextBox.Text = stashItem.Description;
        }

        public bool ValidateRecord()
        {
            // Only emptiness is checked, so unlike a show name, a name of spaces passes and is
            // stored untrimmed.
            if (nameTextBox.Text.Length == 0)
            {
                MessageBox.Show("The Name field is required for a Stash Item to be considered valid.", "Missing Field");
                return false;
            }
            return true;
        }

        /// <summary>
        /// A record without a RecID (new or duplicated) gets a new GUID and is added; otherwise
        /// the stored row is updated. Listeners hear of it before stash sync runs.
        /// </summary>
        public void SaveRecord()
        {
            stashItem.Name = nameTextBox.Text;
            stashItem.Duration = TimeDateClass.TimeStringToSeconds(durationTextBox.Text);
            stashItem.Delay = TimeDateClass.TimeStringToSeconds(delayTextBox.Text);
            // TypedValue is read instead of Value for each number, for the reason given on
            // NumberUpDown.
            stashItem.Shots = (int)shotsUpDown.TypedValue();
            stashItem.Price = (float)priceUpDown.TypedValue();
            stashItem.Stock = (int)stockUpDown.TypedValue();
            stashItem.Caliber = (int)caliberUpDown.TypedValue();
            stashItem.Manufacturer = manufacturerTextBox.Text;
            stashItem.UPC = upcTextBox.Text;
            stashItem.Description = descriptionTextBox.Text;
            // The timestamp is refreshed before either write, so the added or updated row carries
            // it.
            stashItem.RefreshTimestamp();
            if (stashItem.RecID == null || stashItem.RecID.Length == 0)
            {
                stashItem.RecID = Guid.NewGuid().ToString();
                DatabaseManager.Instance.AddToTable("STASH", stashItem);
            }
            else
            {
                DatabaseManager.Instance.UpdateTable("STASH", stashItem);
            }
            // Available is recomputed after the write, so the item handed to dataChanged
            // listeners, and read by StashListingDataClass, carries the new count.
            stashItem.UpdateAvailable();
            // The null-conditional call skips the event when nothing has subscribed, and the list
            // holds only this item.
            DatabaseManager.Instance.dataChanged?.Invoke("STASH", new List<StashItemDataClass>() { stashItem });
            DataSyncManager.Instance.CheckForUpdatedStashItems();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Invalid input keeps the form open with the entries intact.
            if (ValidateRecord())
            {
                SaveRecord();
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Mono's NumericUpDown can miss an edit of one key after its Value was set to the number
        /// it already showed (e.g. typing 3 over 0 leaves Value 0), so the typed text is taken in
        /// before the value is read.
        /// </summary>
        private class NumberUpDown : NumericUpDown
        {
            public decimal TypedValue()
            {
                // ValidateEditText parses the box's text into Value, so Value reflects what was
                // typed.
                ValidateEditText();
                return Value;
            }
        }

        private int AddField(string name, Control control, int fieldNumber)
        {
            // Two fields a row, label above its box, like the cue entry form.
            int x = fieldNumber % 2 == 0 ? 10 : 190;
            // Example: fieldNumber 5 gives x 190 (odd) and y 10 + 5/2*46 = 102, with the label at
            // 102 and the box at 118.
            int y = 10 + fieldNumber / 2 * 46;
            Label label = new Label();
            label.Text = name;
            label.Location = new Point(x, y);
            label.Size = new Size(160, 16);
            control.Location = new Point(x, y + 16);
            control.Size = new Size(160, 20);
            // TabIndex follows the field number, so Tab moves left then right across each row.
            control.TabIndex = fieldNumber;
            Controls.Add(label);
            Controls.Add(control);
            // Returning the next number lets the calls in InitializeComponent chain.
            return fieldNumber + 1;
        }

        /// <summary>
        /// Ten fields, numbered 0 to 9, fill five rows ending at y 230, above the buttons at 250.
        /// Save takes TabIndex 10 and Cancel 11. Enter saves through AcceptButton, and Escape
        /// closes with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            int field = AddField("Name", nameTextBox, 0);
            field = AddField("Manufacturer", manufacturerTextBox, field);
            field = AddField("Duration", durationTextBox, field);
            field = AddField("Delay", delayTextBox, field);
            field = AddField("Shots", shotsUpDown, field);
            field = AddField("Caliber", caliberUpDown, field);
            field = AddField("Price", priceUpDown, field);
            field = AddField("Stock", stockUpDown, field);
            field = AddField("UPC", upcTextBox, field);
            field = AddField("Description", descriptionTextBox, field);
            shotsUpDown.Maximum = 1000000;
            caliberUpDown.Maximum = 1000000;
            stockUpDown.Maximum = 1000000;
            priceUpDown.Maximum = 1000000;
            priceUpDown.DecimalPlaces = 2;
            this.saveButton.Location = new Point(194, 250);
            this.saveButton.Size = new Size(75, 23);
            this.saveButton.TabIndex = field;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(275, 250);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = field + 1;
            this.cancelButton.Text = "Cancel";
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.AcceptButton = this.saveButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(362, 285);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Stash Item Entry";
            this.Load += new EventHandler(this.StashItemEntryForm_Load);
            this.ResumeLayout(false);
        }
    }
}
