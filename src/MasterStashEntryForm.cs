/*
 * Edits one shared firework entry in a dialog. The Load handler lays out labelled text boxes in
 * two columns, and setting stashItem fills them and keeps a snapshot copy. The first edit after
 * that marks the record changed and enables the save and revert controls. Saving checks that Name
 * is filled in, writes the box values back into the entry with the user ID and a fresh timestamp,
 * and sends it to DataSyncManager. Reverting reloads the fields from the snapshot. Key filters and
 * leave handlers keep the time and number boxes to a usable format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.DataSync;

namespace ZalbeRel {
	public partial class MasterStashEntryForm : Form {
		/// <summary>
		/// The controls are built here rather than in Load, so setting stashItem before the form is
		/// shown can already fill them; Load only positions them and adds them to the panel.
		/// </summary>
		private Label nameLabel = new Label();
		private TextBox nameTextBox = new TextBox();
		private Label durationLabel = new Label();
		private TextBox durationTextBox = new TextBox();
		private Label delayLabel = new Label();
		private TextBox delayTextBox = new TextBox();
		private Label shotsLabel = new Label();
		private TextBox shotsTextBox = new TextBox();
		private Label descriptionLabel = new Label();
		private TextBox descriptionTextBox = new TextBox();
		private Label UPCLabel = new Label();
		private TextBox UPCTextBox = new TextBox();
		private Label manufacturerLabel = new Label();
		private TextBox manufacturerTextBox = new TextBox();
		private Label caliberLabel = new Label();
		private TextBox caliberTextBox = new TextBox();

		/// <summary>
		/// Layout cursor used while Load runs: odd field numbers go at column1X and even ones at
		/// column2X, and currentY moves down one row after each even field.
		/// </summary>
		private int column1X = 10;
		private int column2X = 190;
		private int currentY = 66;
		private int currentFieldNumber = 1;
		/// <summary>
		/// Set as each box's TabIndex and then incremented, so after n boxes it holds n + 1.
		/// </summary>
		private int currentTabIndex = 1;

		public string stashItemRecID;
		/// <summary>
		/// Becomes true on the first edit and goes back to false after a save or a confirmed
		/// revert; it drives the title and the enabled state of save and revert.
		/// </summary>
		public bool recordChanged;
		/// <summary>
		/// True only while SetupFields writes the boxes, so SetChanged ignores the TextChanged
		/// events those writes raise.
		/// </summary>
		private bool startingUp;

		private DataModel.OnlineMasterStashDataClass _stashItem;
		private DataModel.OnlineMasterStashDataClass _stashItemCopy;
		public DataModel.OnlineMasterStashDataClass stashItem {
			get {
				return _stashItem;
			}
			// The setter does not reset recordChanged; SetChangedLook shows whatever value it
			// already holds.
			set {
				_stashItem = value;
				// RevertRecord restores from this snapshot, taken when the entry is assigned.
				_stashItemCopy = new DataModel.OnlineMasterStashDataClass(value);
				SetupFields();
				SetChangedLook();
			}
		}

		public MasterStashEntryForm() {
			InitializeComponent();
		}

		private void SetLabelUp(string name, Label label) {
			label.Text = name;
			// The column comes from the parity of the field number: field 1 is placed at x 10,
			// field 2 at x 190, field 3 at x 10 again.
			int leftEdge = (currentFieldNumber % 2 == 0) ? column2X : column1X;
			label.Location = new System.Drawing.Point(leftEdge, this.currentY);
			label.Size = new System.Drawing.Size(100, 16);
			this.toolStripContainer.ContentPanel.Controls.Add(label);
		}

		private void BaseSetFieldsUp(string name, Label label, TextBox textBox) {
			SetLabelUp(name, label);
			int leftEdge = (currentFieldNumber % 2 == 0) ? column2X : column1X;
			// The box sits 16 px below its label, at the same left edge.
			textBox.Location = new System.Drawing.Point(leftEdge, this.currentY + 16);
			textBox.Size = new System.Drawing.Size(160, 20);
			textBox.TabIndex = currentTabIndex;
			// Selecting all on entry lets typing replace the value, which timeTextBox_KeyPress
			// depends on.
			textBox.Enter += new EventHandler(this.TextBox_Enter);
			textBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
			this.currentTabIndex++;
			this.toolStripContainer.ContentPanel.Controls.Add(textBox);
		}

		private void TimeSetFieldsUp(string name, Label label, TextBox textBox) {
			BaseSetFieldsUp(name, label, textBox);
			textBox.KeyPress += new KeyPressEventHandler(this.timeTextBox_KeyPress);
			textBox.Leave += new EventHandler(this.timeTextBox_Leave);
		}

		private void DecimalSetFieldsUp(string name, Label label, TextBox textBox) {
			BaseSetFieldsUp(name, label, textBox);
			textBox.KeyPress += new KeyPressEventHandler(this.decimalTextBox_KeyPress);
			textBox.Leave += new EventHandler(this.decimalTextBox_Leave);
			// Removing works with a new delegate because delegates compare equal by target and
			// method; this swaps the plain change handler for one that also trims decimals.
			textBox.TextChanged -= new EventHandler(this.TextBox_TextChanged);
			textBox.TextChanged += new EventHandler(this.decimalTextBox_TextChanged);
		}

		private void NumberSetFieldsUp(string name, Label label, TextBox textBox) {
			BaseSetFieldsUp(name, label, textBox);
			textBox.KeyPress += new KeyPressEventHandler(this.numberTextBox_KeyPress);
		}

		/// <summary>
		/// Unlike the text box setups, this attaches no Enter or TextChanged handlers, so combo
		/// edits do not mark the record changed.
		/// </summary>
		private void ComboSetFieldsUp(string name, Label label, ComboBox comboBox) {
			this.SetLabelUp(name, label);
			int leftEdge = (this.currentFieldNumber % 2 == 0) ? this.column2X : this.column1X;
			comboBox.Location = new System.Drawing.Point(leftEdge, this.currentY + 16);
			comboBox.Size = new System.Drawing.Size(160, 20);
			comboBox.TabIndex = this.currentTabIndex;
			comboBox.DropDownStyle = ComboBoxStyle.DropDown;
			this.currentTabIndex++;
			this.toolStripContainer.ContentPanel.Controls.Add(comboBox);
		}

		private void MasterStashEntryForm_Load(object sender, EventArgs e) {
			List<string> fields = new List<string>() {
				"Name",
				"Duration",
				"Delay",
				"Shots",
				"Description",
				"UPC",
				"Manufacturer",
				"Caliber"
			};
			foreach (var field in fields) {
				if (field == "Name") {
					BaseSetFieldsUp(field, nameLabel, nameTextBox);
				}
				else if (field == "Duration") {
					TimeSetFieldsUp(field, durationLabel, durationTextBox);
				}
				else if (field == "Delay") {
					TimeSetFieldsUp(field, delayLabel, delayTextBox);
				}
				else if (field == "Shots") {
					NumberSetFieldsUp(field, shotsLabel, shotsTextBox);
				}
				else if (field == "Description") {
					BaseSetFieldsUp(field, descriptionLabel, descriptionTextBox);
				}
				else if (field == "UPC") {
					BaseSetFieldsUp(field, UPCLabel, UPCTextBox);
				}
				else if (field == "Manufacturer") {
					BaseSetFieldsUp(field, manufacturerLabel, manufacturerTextBox);
				}
				else if (field == "Caliber") {
					NumberSetFieldsUp(field, caliberLabel, caliberTextBox);
				}
				// A row is complete after each even field, so the next pair starts 50 px lower.
				if (currentFieldNumber % 2 == 0) currentY += 50;
				currentFieldNumber++;
			}
			// Gives room for the last row. With eight fields, currentY ends at 66 + 4 × 50 = 266
			// and becomes 316 here.
			currentY += 50;
			// currentTabIndex is one more than the box count, so an even value means an odd count:
			// the last field sat alone and did not advance currentY, so a row is added. With eight
			// boxes it is 9 and nothing is added.
			if (currentTabIndex % 2 == 0) currentY += 50;
			// Keeps the form at least 170 px tall when there are few fields.
			if (currentY < 170) currentY = 170;
			this.Size = new System.Drawing.Size(this.Size.Width, currentY);
		}

		private void SetupFields() {
			startingUp = true;
			nameTextBox.Text = _stashItem.Name;
			// Durations and delays are held as seconds and shown in the TimeDateClass text format.
			durationTextBox.Text = TimeDateClass.TimeAsString(_stashItem.Duration);
			delayTextBox.Text = TimeDateClass.TimeAsString(_stashItem.Delay);
			shotsTextBox.Text = _stashItem.Shots.ToString();
			descriptionTextBox.Text = _stashItem.Description;
			UPCTextBox.Text = _stashItem.UPC;
			manufacturerTextBox.Text = _stashItem.Manufacturer;
			caliberTextBox.Text = _stashItem.Caliber.ToString();
			startingUp = false;
		}

		private void SetChangedLook() {
			string title = "Shared Firework Entry";
			if (this.recordChanged) {
				// The dashes around the title mark unsaved edits.
				this.Text = "- " + title + " -";
			} else {
				this.Text = title;
			}
			this.saveButton.Enabled = this.recordChanged;
			this.revertButton.Enabled = this.recordChanged;
			this.saveMenuItem.Enabled = this.recordChanged;
			this.revertMenuItem.Enabled = this.recordChanged;
		}

		private void SetChanged() {
			// Only the first edit after a clean state updates the look; later edits find
			// recordChanged already set.
			if (!this.recordChanged && !this.startingUp) {
				this.recordChanged = true;
				SetChangedLook();
			}
		}

		private void saveButton_Click(object sender, EventArgs e) {
			if (ValidateRecord()) {
				SaveRecord();
				// Setting DialogResult closes a form shown with ShowDialog and reports OK to the
				// caller.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		private void revertButton_Click(object sender, EventArgs e) {
			RevertRecord();
		}

		public bool ValidateRecord() {
			// Clearing the active control moves focus off the current box, so its Leave handler
			// normalizes the value before the values are read.
			this.ActiveControl = null;
			string missingField = "";
			// Name is the only field checked.
			if (nameTextBox.Text.Length == 0) missingField = "Name";
			if (missingField.Length > 0) {
				string errorString = "The " + missingField + " field is required for a Stash Item to be considered valid.";
				MessageBox.Show(errorString, "Missing Field");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Shots and Caliber are parsed with Int32.Parse, which relies on the number KeyPress
		/// filter keeping those fields to digits; an emptied field counts as zero.
		/// </summary>
		public void SaveRecord() {
			this._stashItem.Name = nameTextBox.Text;
			// Time text is turned back into seconds, the same unit SetupFields formats from.
			this._stashItem.Duration = TimeDateClass.TimeStringToSeconds(durationTextBox.Text);
			this._stashItem.Delay = TimeDateClass.TimeStringToSeconds(delayTextBox.Text);
			this._stashItem.Shots = shotsTextBox.Text.Length > 0 ? Int32.Parse(shotsTextBox.Text) : 0;
			this._stashItem.Description = descriptionTextBox.Text;
			this._stashItem.UPC = UPCTextBox.Text;
			this._stashItem.Manufacturer = manufacturerTextBox.Text;
			this._stashItem.Caliber = caliberTextBox.Text.Length > 0 ? Int32.Parse(caliberTextBox.Text) : 0;
			// Records the current sync user as the author of this edit.
			this._stashItem.UserID = DataSyncManager.Instance.userID;
			this._stashItem.RefreshTimestamp();

			DataSyncManager.Instance.UpdateMasterStashItem(this._stashItem);

			this.recordChanged = false;
			SetChangedLook();
		}

		private void RevertRecord() {
			if (MessageBox.Show("Are you sure you want to revert all of the changes made to this Shared Stash Item?", "Revert Stash Changes", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				// A new copy is made so the snapshot stays unchanged for later reverts; afterwards
				// the stashItem getter returns this new object, not the one that was assigned.
				_stashItem = new DataModel.OnlineMasterStashDataClass(_stashItemCopy);
				SetupFields();
				recordChanged = false;
				SetChangedLook();
			}
		}

		private void popupMenu_Click(object sender, EventArgs e) {
			int MenuItemTag = 0;
			ToolStripMenuItem thisMenuItem = sender as ToolStripMenuItem;
			if (thisMenuItem != null) {
				// The Tag strings "1" and "2" set in the designer pick Save or Revert below.
				MenuItemTag = Int32.Parse(thisMenuItem.Tag.ToString());
			}
			switch (MenuItemTag) {
				case 1: //Save
					if (this.ValidateRecord()) {
						SaveRecord();
						this.DialogResult = DialogResult.OK;
						// The menu save also calls Close after setting DialogResult.
						this.Close();
					}
					break;
				case 2: //Revert
					RevertRecord();
					break;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			// Escape asks whether to revert instead of closing the form, and it asks even when
			// nothing has changed; returning true stops the key from being processed further.
			if (keyData == Keys.Escape) {
				RevertRecord();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// When the whole text is selected, a typed digit, ':' or '.' clears it first so the
		/// character replaces the value; other keys leave it.
		/// </summary>
		private void timeTextBox_KeyPress(object sender, KeyPressEventArgs e) {
			var textBox = sender as TextBox;
			if (textBox.SelectionLength == textBox.Text.Length && (Char.IsDigit(e.KeyChar) || e.KeyChar == ':' || e.KeyChar == '.')) {
				textBox.Text = "";
			}
			// Allows only control keys such as backspace, digits, ':' and '.'; for example
			// "1:30:00" already has two colons, so a third is refused below.
			if (!Char.IsControl(e.KeyChar)
				&& !Char.IsDigit(e.KeyChar)
				&& (e.KeyChar != ':')
				&& (e.KeyChar != '.')) {
				e.Handled = true;
			}

			// only allow one decimal point
			if (e.KeyChar == '.'
				&& (sender as TextBox).Text.IndexOf('.') > -1) {
				e.Handled = true;
			}

			// only allow two colons
			if (e.KeyChar == ':'
				&& (sender as TextBox).Text.Count(x => x == ':') == 2) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Converting to seconds and back rewrites any accepted input in the standard time format;
		/// an empty box becomes "0" first, so it shows zero time.
		/// </summary>
		private void FixTimeField(TextBox textBox) {
			string text = textBox.Text;
			if (text.Length == 0) {
				text = "0";
			}
			textBox.Text = TimeDateClass.TimeAsString(TimeDateClass.TimeStringToSeconds(text));
		}

		private void timeTextBox_Leave(object sender, EventArgs e) {
			FixTimeField(sender as TextBox);
		}

		private void FixDecimalField(TextBox textBox) {
			string text = textBox.Text;
			if (text.Length == 0) {
				text = "0.00";
			} else {
				// For example "1234.5" becomes "1,234.50".
				text = String.Format("{0:#,##0.00}", Double.Parse(text));
			}
			textBox.Text = text;
		}

		private void decimalTextBox_Leave(object sender, EventArgs e) {
			var textBox = sender as TextBox;
			FixDecimalField(textBox);
		}

		private void decimalTextBox_KeyPress(object sender, KeyPressEventArgs e) {
			// only allow digits, control characters and a decimal point
			if (!Char.IsControl(e.KeyChar)
				&& !Char.IsDigit(e.KeyChar)
				&& (e.KeyChar != '.')) {
				e.Handled = true;
			}

			// only allow one decimal point
			if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// SetChanged comes first, so the change is marked even when the text is trimmed below.
		/// </summary>
		private void decimalTextBox_TextChanged(object sender, EventArgs e) {
			SetChanged();
			var textBox = sender as TextBox;
			var decimalPlaces = 2;
			var textString = textBox.Text;
			var selectionStart = textBox.SelectionStart;

			string[] parts = textString.Split('.');
			// With more than two digits after the point, the last character is dropped: "3.145"
			// becomes "3.14" and the caret moves back one place. Setting Text runs this handler
			// again, which then finds two decimals and does nothing.
			if (parts.Length > 1 && parts[1].Length > decimalPlaces) {
				textBox.Text = textString.Remove(textString.Length - 1);
				if (selectionStart > 0) textBox.SelectionStart = selectionStart - 1;
			}
		}

		private void numberTextBox_KeyPress(object sender, KeyPressEventArgs e) {
			// only allow digits and control characters
			if (!Char.IsControl(e.KeyChar)
				&& !Char.IsDigit(e.KeyChar)) {
				// Only digits and control keys get through, which keeps the Int32.Parse calls in
				// SaveRecord to digit strings.
				e.Handled = true;
			}
		}

		private void TextBox_Enter(object sender, EventArgs e) {
			(sender as TextBox).SelectAll();
		}

		private void TextBox_TextChanged(object sender, EventArgs e) {
			SetChanged();
		}
	}
}
