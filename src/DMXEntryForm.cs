/*
 * A Windows Forms dialog edits one DMX cue: universe, channel, value, name, start time, duration,
 * description and position. On load it builds controls only for the fields enabled in the
 * SettingShowDMXFields setting and lays them out in two columns. It then loads the cue by
 * cueRecID, or creates one, through the cue property setter. Assigning cue takes a snapshot for
 * revert and fills the controls, and later text changes mark the record changed unless startingUp
 * is set. Saving copies the control values back into the cue, inserts or updates it in the CUE
 * table, then recomputes and stores the current show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.Properties;
using ZalbeRel.DataSync;
using ZalbeRel.DataModel;
using ZalbeRel.Database;

namespace ZalbeRel
{
	public class DMXEntryForm : Form
	{
		/// <summary>
		/// Read in Load: null or empty means a new cue, otherwise the cue is fetched from
		/// DatabaseManager, so it must be set before the form loads.
		/// </summary>
		public string cueRecID;
		/// <summary>
		/// When true, the cue setter stores a duplicate of the assigned cue, keeps it even without
		/// a RecID, and SaveRecord inserts it under a new GUID.
		/// </summary>
		public bool duplicateRecord;
		/// <summary>
		/// Drives the dashed title and the enabled state of the save and revert buttons and menu
		/// items; SaveRecord and RevertRecord clear it.
		/// </summary>
		public bool recordChanged;
		/// <summary>
		/// Blocks SetChanged while controls are filled from code, so loading a cue does not count
		/// as an edit.
		/// </summary>
		bool startingUp;
		private CueDataClass _cue;
		private CueDataClass _cueCopy;
		public CueDataClass cue {
			get
			{
				return _cue;
			}
			set
			{
				// Set on the incoming object before any copy is made, so the caller's instance is
				// changed too.
				value.CueType = (int)CueType.DMX;
				if (!duplicateRecord) {
					_cue = value;
				} else {
					_cue = CueDataClass.Duplicate(value);
				}
				// A cue without a RecID is treated as new: unless duplicating, it is replaced by a
				// fresh cue, and any fields set on the passed object are dropped.
				if (_cue.RecID == null || _cue.RecID.Length == 0) {
					if (!duplicateRecord) {
						_cue = new CueDataClass();
						_cue.DMXUniverse = 1;
						// Channel starts at 1 because Load raises channelTextBox.Minimum to 1 when
						// the Channel field is shown, and NumericUpDown rejects a Value below its
						// Minimum.
						_cue.DMXChannel = 1;
					}
				}
				// RevertRecord rebuilds the cue from this snapshot of the cue as prepared above, so a
				// new cue reverts to channel 1.
				_cueCopy = new CueDataClass(_cue);
				// recordChanged is not reset here, so SetChangedLook shows whatever the flag
				// already holds.
				SetupFields();
				SetChangedLook();
			}
		}

		/**************************** UI ****************************/

		Label universeLabel = new Label();
		/// <summary>
		/// All three numeric fields are capped at 255 by NumericUpDownSetFieldsUp; only the channel
		/// also gets a minimum of 1.
		/// </summary>
		NumericUpDown universeTextBox = new NumericUpDown();
		Label channelLabel = new Label();
		NumericUpDown channelTextBox = new NumericUpDown();
		Label valueLabel = new Label();
		NumericUpDown valueTextBox = new NumericUpDown();

		Label nameLabel = new Label();
		TextBox nameTextBox = new TextBox();
		Label ignitionTimeLabel = new Label();
		TextBox ignitionTimeTextBox = new TextBox();
		Label durationLabel = new Label();
		TextBox durationTextBox = new TextBox();
		Label descriptionLabel = new Label();
		TextBox descriptionTextBox = new TextBox();
		Label positionLabel = new Label();
		TextBox positionTextBox = new TextBox();
		/// <summary>
		/// Layout state shared by the setup helpers: odd field numbers go in the left column, even
		/// ones in the right, and currentY moves down one row after each pair.
		/// </summary>
		int column1X = 10;
		int column2X = 190;
		int currentY = 10;
		int currentFieldNumber = 1;
		int currentTabIndex = 1;

		public DMXEntryForm()
		{
			InitializeComponent();
		}

		private void SetLabelUp(string name, Label label)
		{
			label.Text = name;
			// Example: field 1 gets x 10 and field 2 gets x 190, both at the same currentY.
			int x = (currentFieldNumber % 2 == 1) ? column1X : column2X;
			label.Location = new Point(x, currentY);
			// 16 px: Mono draws no text in a label lower than its font's line.
			label.Size = new Size(100, 16);
			toolStripContainer.ContentPanel.Controls.Add(label);
		}

		private void BaseSetFieldsUp(string name, Label label, TextBox textBox)
		{
			SetLabelUp(name, label);
			int x = (currentFieldNumber % 2 == 1) ? column1X : column2X;
			// The input sits 16 px below its label, which is 16 px tall.
			textBox.Location = new Point(x, currentY + 16);
			textBox.Size = new Size(160, 20);
			textBox.TabIndex = currentTabIndex;
			textBox.Enter += TextBox_Enter;
			textBox.TextChanged += TextBox_TextChanged;
			currentTabIndex++;
			toolStripContainer.ContentPanel.Controls.Add(textBox);
		}

		private void TimeSetFieldsUp(string name, Label label, TextBox textBox)
		{
			BaseSetFieldsUp(name, label, textBox);
			textBox.KeyPress += new KeyPressEventHandler(timeTextBox_KeyPress);
			textBox.Leave += new EventHandler(timeTextBox_Leave);
		}

		private void DecimalSetFieldsUp(string name, Label label, TextBox textBox)
		{
			BaseSetFieldsUp(name, label, textBox);
			textBox.KeyPress += new KeyPressEventHandler(decimalTextBox_KeyPress);
			textBox.Leave += new EventHandler(decimalTextBox_Leave);
			// Decimal boxes swap the generic TextChanged handler for one that both marks the
			// change and trims extra decimal places.
			textBox.TextChanged -= TextBox_TextChanged;
			textBox.TextChanged += new EventHandler(decimalTextBox_TextChanged);
		}

		private void NumberSetFieldsUp(string name, Label label, TextBox textBox)
		{
			BaseSetFieldsUp(name, label, textBox);
			textBox.KeyPress += new KeyPressEventHandler(numberTextBox_KeyPress);
		}

		private void NumericUpDownSetFieldsUp(string name, Label label, NumericUpDown numericUpDown)
		{
			SetLabelUp(name, label);
			int x = (currentFieldNumber % 2 == 1) ? column1X : column2X;
			numericUpDown.Location = new Point(x, currentY + 16);
			numericUpDown.Size = new Size(160, 20);
			numericUpDown.TabIndex = currentTabIndex;
			numericUpDown.Enter += Numeric_Enter;
			numericUpDown.TextChanged += TextBox_TextChanged;
			numericUpDown.Maximum = 255;
			currentTabIndex++;
			toolStripContainer.ContentPanel.Controls.Add(numericUpDown);
		}

		private void DMXEntryForm_Load(object sender, EventArgs e)
		{
			// Raising channelTextBox.Minimum to 1 below changes its text; SetupFields clears this.
			startingUp = true;
			bool hasNote = false;
			// Each entry has the form "FieldName|flag". Only entries whose last part is "1" become
			// controls, in setting order; "Name|0", for example, is skipped.
			foreach (string fieldData in Settings.Default.SettingShowDMXFields) {
				string[] values = fieldData.Split('|');
				if (values.Last() == "1") {
					string field = values.First();
					switch (field) {
					case "Universe":
						NumericUpDownSetFieldsUp(field, universeLabel, universeTextBox);
						break;
					case "Channel":
						NumericUpDownSetFieldsUp(field, channelLabel, channelTextBox);
						channelTextBox.Minimum = 1;
						break;
					case "Value":
						NumericUpDownSetFieldsUp(field, valueLabel, valueTextBox);
						break;
					case "Name":
						BaseSetFieldsUp(field, nameLabel, nameTextBox);
						break;
					case "Start Time":
						TimeSetFieldsUp(field, ignitionTimeLabel, ignitionTimeTextBox);
						break;
					case "Duration":
						TimeSetFieldsUp(field, durationLabel, durationTextBox);
						break;
					case "Description":
						BaseSetFieldsUp(field, descriptionLabel, descriptionTextBox);
						break;
					case "Position":
						BaseSetFieldsUp(field, positionLabel, positionTextBox);
						break;
					}
					// Any non-empty name advances the layout, even a name that matches no case
					// above.
					if (field.Length > 0) {
						if (currentFieldNumber % 2 == 0) {
							currentY += 50;
						}
						currentFieldNumber++;
					}
				}
			}
			// Worked example with four fields: currentY becomes 60 after field 2 and 110 after
			// field 4, then 160 here. currentTabIndex is 5 (odd), so nothing more is added, and
			// the floor below raises the height to 170.
			currentY += 50;
			// currentTabIndex starts at 1 and rises once per control, so an even value means an
			// odd number of controls and an unfilled last row.
			if (currentTabIndex % 2 == 0) {
				currentY += 50;
			} else if (hasNote) {
				currentY += 50;
			}
			if (currentY < 170) {
				currentY = 170;
			}
			// Only the height follows the layout; the width stays as designed.
			Size = new System.Drawing.Size(Size.Width, currentY);
			// Assigning through the setter fills the controls only after they have been created
			// and placed above.
			if (cueRecID == null || cueRecID.Length == 0) {
				cue = new CueDataClass();
			} else {
				cue = DatabaseManager.Instance.CueByRecID(cueRecID);
			}
		}

		private void SetupFields()
		{
			startingUp = true;
			universeTextBox.Value = _cue.DMXUniverse;
			channelTextBox.Value = _cue.DMXChannel;
			valueTextBox.Value = _cue.DMXValue;
			nameTextBox.Text = _cue.Name;
			// Times are stored in seconds and shown as text, and TimeStringToSeconds parses them
			// back on save.
			ignitionTimeTextBox.Text = TimeDateClass.TimeAsString(_cue.IgnitionTime, false);
			durationTextBox.Text = TimeDateClass.TimeAsString(_cue.Duration, false);
			descriptionTextBox.Text = _cue.Description;
			positionTextBox.Text = _cue.Position;
			startingUp = false;
		}

		private void SetChangedLook()
		{
			string baseText = "DMX Entry";
			if (recordChanged) {
				Text = "- " + baseText + " -";
			} else {
				Text = baseText;
			}
			saveButton.Enabled = recordChanged;
			revertButton.Enabled = recordChanged;
			saveMenuItem.Enabled = recordChanged;
			revertMenuItem.Enabled = recordChanged;
		}

		private void SetChanged()
		{
			// Only the first edit after a load, save or revert updates the title and buttons.
			if (!recordChanged && !startingUp) {
				recordChanged = true;
				SetChangedLook();
			}
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			if (ValidateRecord()) {
				SaveRecord();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			AddRecord();
		}

		private void duplicateButton_Click(object sender, EventArgs e)
		{
			DuplicateRecord();
		}

		private void revertButton_Click(object sender, EventArgs e)
		{
			RevertRecord();
		}

		public bool ValidateRecord()
		{
			ActiveControl = null; // This will force any open textboxes to lose focus & validate
			// Always returns true; only the start time is written back to the cue here.
			cue.IgnitionTime = TimeDateClass.TimeStringToSeconds(ignitionTimeTextBox.Text);
			return true;
		}

		public bool adding = false;

		public void AddRecord()
		{
			duplicateRecord = false;
			// Pending edits are saved to their own cue before a new cue replaces them.
			if (recordChanged) {
				if (this.ValidateRecord()) {
					SaveRecord();
					cue = new CueDataClass(null);
				}
			} else {
				cue = new CueDataClass(null);
			}
			adding = true;
			// Cleared after the setter runs, so the next save inserts rather than updates.
			_cue.RecID = null;
			SetupFields();
		}

		public void DuplicateRecord()
		{
			if (this.ValidateRecord()) {
				if (recordChanged) {
					SaveRecord();
				}
				adding = true;
				// Set before the assignment below, so the setter makes a second duplicate of the
				// copy made here.
				duplicateRecord = true;
				cue = CueDataClass.Duplicate(cue);
				SetupFields();
				// Marks the copy as changed so Save is enabled even before any edit.
				SetChanged();
			}
		}

		public void SaveRecord()
		{
			cue.CueType = (int)CueType.DMX;
			// NumericUpDown.Value is a decimal, so it goes through a string to reach int.
			cue.DMXUniverse = int.Parse(universeTextBox.Value.ToString());
			cue.DMXChannel = int.Parse(channelTextBox.Value.ToString());
			cue.DMXValue = int.Parse(valueTextBox.Value.ToString());
			cue.Name = nameTextBox.Text;
			cue.IgnitionTime = TimeDateClass.TimeStringToSeconds(ignitionTimeTextBox.Text);
			cue.CalculateBreakTime();
			cue.Duration = TimeDateClass.TimeStringToSeconds(durationTextBox.Text);
			cue.Description = descriptionTextBox.Text;
			cue.Position = positionTextBox.Text;
			cue.ShowID = DataSyncManager.Instance.currentShowRecID;

			cue.RefreshTimestamp();
			// New and duplicated cues get a fresh GUID and an insert; otherwise the existing row
			// is updated.
			if (adding || duplicateRecord) {
				cue.RecID = Guid.NewGuid().ToString();
				DatabaseManager.Instance.AddToTable("CUE", cue);
			} else {
				DatabaseManager.Instance.UpdateTable("CUE", cue);
			}
			recordChanged = false;
			SetChangedLook();
			// Listeners receive the saved cue before the show totals are recomputed.
			DatabaseManager.Instance.dataChanged?.Invoke("CUE", new List<CueDataClass>() { cue });

			DataSyncManager.Instance.CheckForUpdatedCues();
			// The show's duration and timestamp are refreshed and written back after every cue
			// save.
			DataSyncManager.Instance.currentShow.CalculateDuration();
			DataSyncManager.Instance.currentShow.RefreshTimestamp();
			DatabaseManager.Instance.UpdateTable("SHOW", DataSyncManager.Instance.currentShow);
			DataSyncManager.Instance.CheckForUpdatedShows();
		}

		private void RevertRecord()
		{
			if (MessageBox.Show("Are you sure you want to revert all of the changes made to this DMX entry?", "Revert DMX Changes", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				// Restores the snapshot taken when cue was last assigned; SaveRecord does not
				// refresh it.
				_cue = new CueDataClass(_cueCopy);
				SetupFields();
				recordChanged = false;
				SetChangedLook();
			}
		}

		/********************** Pop-up Menu Code & Reactions **********************/

		private void popupMenu_Click(object sender, EventArgs e)
		{
			int tag = 0;
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi != null) {
				// Menu item Tags "1" to "4" map to New, Duplicate, Save and Revert. A sender that
				// is not a menu item leaves tag at 0, which matches no case.
				tag = Int32.Parse(tsmi.Tag.ToString());
			}
			switch (tag) {
			case 1:
				AddRecord();
				break;
			case 2:
				DuplicateRecord();
				break;
			case 3:
				if (this.ValidateRecord()) {
					SaveRecord();
					DialogResult = DialogResult.OK;
					Close();
				}
				break;
			case 4:
				RevertRecord();
				break;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape is handled here and never reaches the form; RevertRecord still asks for
			// confirmation.
			if (keyData == Keys.Escape) {
				RevertRecord();
				return true;
			} else {
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		/********************** Control Reactions **********************/

		private void timeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;
			// A typed digit, ':' or '.' first clears a fully selected box so the keystroke replaces
			// the text; other keys leave it.
			if (textBox.SelectionLength == textBox.Text.Length && (char.IsDigit(e.KeyChar) || e.KeyChar == ':' || e.KeyChar == '.')) {
				textBox.Text = "";
			}
			// Allows control keys, digits, ':' and '.'; any other key is swallowed.
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != ':') && (e.KeyChar != '.')) {
				e.Handled = true;
			}
			// only allow one decimal point
			if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1) {
				e.Handled = true;
			}
			// only allow two colons
			if (e.KeyChar == ':' && (sender as TextBox).Text.Count(x => x == ':') == 2) {
				e.Handled = true;
			}
		}

		private void FixTimeField(TextBox textBox)
		{
			string text = textBox.Text;
			if (text.Length == 0) {
				// An empty box becomes zero time. The round trip through seconds also rewrites any
				// typed text in the standard format.
				text = "0";
			}

			textBox.Text = TimeDateClass.TimeAsString(TimeDateClass.TimeStringToSeconds(text), false);
		}

		private void timeTextBox_Leave(object sender, EventArgs e)
		{
			FixTimeField(sender as TextBox);
		}

		private void FixDecimalField(TextBox textBox)
		{
			string text = textBox.Text;
			if (text.Length == 0) {
				text = "0.00";
			} else {
				// Adds a thousands separator and two decimals, so 1234.5 becomes "1,234.50";
				// parsing follows the current culture.
				text = String.Format("{0:#,##0.00}", Double.Parse(text));
			}
			textBox.Text = text;
		}

		private void decimalTextBox_Leave(object sender, EventArgs e)
		{
			TextBox textBox = sender as TextBox;
			FixDecimalField(textBox);
		}

		// Text box with BIG values
		private void decimalTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.')) {
				e.Handled = true;
			}

			// only allow one decimal point
			if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1) {
				e.Handled = true;
			}
		}



		/// <summary>
		/// Check to make sure a value only has two decimal places.
		/// http://stackoverflow.com/questions/20140544/check-for-value-with-two-decimal-place
		/// </summary>
		private void decimalTextBox_TextChanged(object sender, EventArgs e)
		{
			SetChanged();
			var tb = (TextBox)sender;
			int decimalPlaces = 2;

			string text = tb.Text;
			int oldSelectionStart = tb.SelectionStart;

			string[] split = text.Split('.');
			// Example: "12.345" has three decimals, so the last character is dropped to give
			// "12.34", and the caret moves back one place.
			if (split.Length > 1 && split[1].Length > decimalPlaces) {
				tb.Text = text.Remove(text.Length - 1);
				if (oldSelectionStart > 0) {
					tb.SelectionStart = oldSelectionStart - 1;
				}
			}
		}

		// Text box with SMALL numbers
		private void numberTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) {
				e.Handled = true;
			}
		}

		void Numeric_Enter(object sender, EventArgs e)
		{
			(sender as NumericUpDown).Select(0, 3);
		}

		void TextBox_Enter(object sender, EventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// With all text selected, the time KeyPress handler clears the box on the first digit
			// typed.
			textBox.SelectAll();
		}

		void TextBox_TextChanged(object sender, EventArgs e)
		{
			SetChanged();
		}

		/********************** Designer **********************/

		private IContainer components = null;
		private ToolStripContainer toolStripContainer;
		private ToolStrip toolStrip1;
		private ToolStripButton newButton;
		private ToolStripButton duplicateButton;
		private ToolStripButton saveButton;
		private ToolStripButton revertButton;
		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem newMenuItem;
		private ToolStripMenuItem duplicateMenuItem;
		private ToolStripMenuItem saveMenuItem;
		private ToolStripMenuItem revertMenuItem;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Docks a four-button toolbar on the right and a matching context menu whose item Tags
		/// popupMenu_Click reads; it also hooks the Load handler that builds the fields.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			toolStripContainer = new ToolStripContainer();
			toolStrip1 = new ToolStrip();
			newButton = new ToolStripButton();
			duplicateButton = new ToolStripButton();
			saveButton = new ToolStripButton();
			revertButton = new ToolStripButton();
			contextMenuStrip = new ContextMenuStrip(components);
			newMenuItem = new ToolStripMenuItem();
			duplicateMenuItem = new ToolStripMenuItem();
			saveMenuItem = new ToolStripMenuItem();
			revertMenuItem = new ToolStripMenuItem();
			toolStripContainer.ContentPanel.SuspendLayout();
			toolStripContainer.SuspendLayout();
			toolStrip1.SuspendLayout();
			contextMenuStrip.SuspendLayout();
			SuspendLayout();
			// toolStripContainer
			toolStripContainer.BottomToolStripPanelVisible = false;
			toolStripContainer.ContentPanel.Controls.Add(toolStrip1);
			toolStripContainer.ContentPanel.Size = new Size(394, 132);
			toolStripContainer.Dock = DockStyle.Fill;
			toolStripContainer.LeftToolStripPanelVisible = false;
			toolStripContainer.Location = new Point(0, 0);
			toolStripContainer.Name = "toolStripContainer";
			toolStripContainer.Size = new Size(394, 132);
			toolStripContainer.TabIndex = 0;
			toolStripContainer.Text = "toolStripContainer1";
			toolStripContainer.TopToolStripPanelVisible = false;
			// toolStrip1
			toolStrip1.AutoSize = false;
			toolStrip1.Dock = DockStyle.Right;
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.ImageScalingSize = new Size(26, 24);
			toolStrip1.Items.AddRange(new ToolStripItem[] { newButton, duplicateButton, saveButton, revertButton });
			toolStrip1.Location = new Point(363, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(31, 132);
			toolStrip1.TabIndex = 4;
			toolStrip1.Text = "toolStrip1";
			// newButton
			newButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			newButton.Image = Resources.plus;
			newButton.ImageTransparentColor = Color.Magenta;
			newButton.Name = "newButton";
			newButton.Size = new Size(29, 28);
			newButton.Text = "toolStripButton1";
			newButton.ToolTipText = "Add";
			newButton.Click += newButton_Click;
			// duplicateButton
			duplicateButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			duplicateButton.Image = Resources.clone;
			duplicateButton.ImageTransparentColor = Color.Magenta;
			duplicateButton.Name = "duplicateButton";
			duplicateButton.Size = new Size(29, 28);
			duplicateButton.Text = "toolStripButton3";
			duplicateButton.ToolTipText = "Duplicate";
			duplicateButton.Click += duplicateButton_Click;
			// saveButton
			saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			saveButton.Image = Resources.save;
			saveButton.ImageTransparentColor = Color.Magenta;
			saveButton.Name = "saveButton";
			saveButton.Size = new Size(29, 28);
			saveButton.Text = "toolStripButton1";
			saveButton.ToolTipText = "Save";
			saveButton.Click += saveButton_Click;
			// revertButton
			revertButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			revertButton.Image = Resources.undo;
			revertButton.ImageTransparentColor = Color.Magenta;
			revertButton.Name = "revertButton";
			revertButton.Size = new Size(29, 28);
			revertButton.Text = "duplicateButton";
			revertButton.ToolTipText = "Revert";
			revertButton.Click += revertButton_Click;
			// contextMenuStrip
			contextMenuStrip.Items.AddRange(new ToolStripItem[] { newMenuItem, duplicateMenuItem, saveMenuItem, revertMenuItem });
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Size = new Size(181, 114);
			// newMenuItem
			newMenuItem.Name = "newMenuItem";
			newMenuItem.ShortcutKeys = Keys.Control | Keys.N;
			newMenuItem.Size = new Size(180, 22);
			newMenuItem.Tag = "1";
			newMenuItem.Text = "New";
			newMenuItem.Click += popupMenu_Click;
			// duplicateMenuItem
			duplicateMenuItem.Name = "duplicateMenuItem";
			duplicateMenuItem.ShortcutKeys = Keys.Control | Keys.D;
			duplicateMenuItem.Size = new Size(180, 22);
			duplicateMenuItem.Tag = "2";
			duplicateMenuItem.Text = "Duplicate";
			duplicateMenuItem.Click += popupMenu_Click;
			// saveMenuItem
			saveMenuItem.Name = "saveMenuItem";
			saveMenuItem.ShortcutKeys = Keys.Control | Keys.S;
			saveMenuItem.Size = new Size(180, 22);
			saveMenuItem.Tag = "3";
			saveMenuItem.Text = "Save";
			saveMenuItem.Click += popupMenu_Click;
			// revertMenuItem
			revertMenuItem.Name = "revertMenuItem";
			revertMenuItem.ShortcutKeyDisplayString = "Esc";
			revertMenuItem.Size = new Size(180, 22);
			revertMenuItem.Tag = "4";
			revertMenuItem.Text = "Revert";
			revertMenuItem.Click += popupMenu_Click;
			// DMXEntryForm
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(394, 132);
			ContextMenuStrip = contextMenuStrip;
			Controls.Add(toolStripContainer);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DMXEntryForm";
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "DMX Item Entry";
			Load += DMXEntryForm_Load;
			toolStripContainer.ContentPanel.ResumeLayout(false);
			toolStripContainer.ResumeLayout(false);
			toolStripContainer.PerformLayout();
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			contextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}

	}
}
