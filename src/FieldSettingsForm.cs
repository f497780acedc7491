/*
 * Lets the user turn entries on and off in three "|"-separated string-collection settings, shown
 * as three checked lists. On Load, FillList turns each entry's first part into a list item,
 * checked when its second part is "1". On OK, UpdatedEntries rebuilds each collection, matching
 * entries to items by that first part, and the settings are saved. The Stash Columns list is
 * filled from SettingChildStashListColumns, but its checks are written to both that setting and
 * SettingStashListColumns. Cancel closes without touching the settings.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.Properties;

namespace ZalbeRel
{
    /// <summary>
    /// Chooses the fields the cue and DMX entry forms show ("Name|flag" entries) and the stash
    /// columns the stash lists show ("Text|visible|width" entries). Order and widths are kept; only
    /// the flags change, and only on OK.
    /// </summary>
    public class FieldSettingsForm : Form
    {
        private Label cueFieldsLabel = new Label();
        private Label dmxFieldsLabel = new Label();
        private Label stashColumnsLabel = new Label();
        private CheckedListBox cueFieldsListBox = new CheckedListBox();
        private CheckedListBox dmxFieldsListBox = new CheckedListBox();
        private CheckedListBox stashColumnsListBox = new CheckedListBox();
        private Button OKButton = new Button();
        private Button cancelButton = new Button();

        public FieldSettingsForm()
        {
            InitializeComponent();
        }

        private void FieldSettingsForm_Load(object sender, EventArgs e)
        {
            FillList(cueFieldsListBox, Settings.Default.SettingShowCueFields);
            FillList(dmxFieldsListBox, Settings.Default.SettingShowDMXFields);
            FillList(stashColumnsListBox, Settings.Default.SettingChildStashListColumns);
        }

        private void FillList(CheckedListBox listBox, StringCollection entries)
        {
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('|');
                // Each entry needs at least one '|', or parts[1] throws. For example, "Delay|0|60"
                // adds an unchecked "Delay" item, and the width part is ignored here.
                listBox.Items.Add(parts.First(), parts[1] == "1");
            }
        }

        /// <summary>
        /// Returns a new collection with each entry's flag part set from its box, so that
        /// assigning it marks the setting changed.
        /// </summary>
        private StringCollection UpdatedEntries(CheckedListBox listBox, StringCollection entries)
        {
            StringCollection updated = new StringCollection();
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('|');
                // Items are found by their text, so with duplicate names the first match wins. An
                // entry with no matching item is copied through unchanged. For example,
                // "Price|0|60" with Price checked becomes "Price|1|60".
                int index = listBox.Items.IndexOf(parts.First());
                if (index >= 0)
                {
                    parts[1] = listBox.GetItemChecked(index) ? "1" : "0";
                }
                updated.Add(String.Join("|", parts));
            }
            return updated;
        }

        /// <summary>
        /// The stash column choice applies to both the main window's stash list and the Stash
        /// window.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            Settings settings = Settings.Default;
            settings.SettingShowCueFields = UpdatedEntries(cueFieldsListBox, settings.SettingShowCueFields);
            settings.SettingShowDMXFields = UpdatedEntries(dmxFieldsListBox, settings.SettingShowDMXFields);
            settings.SettingChildStashListColumns = UpdatedEntries(stashColumnsListBox, settings.SettingChildStashListColumns);
            // The same box drives both stash settings, so only columns whose names appear in the
            // child list can change here.
            settings.SettingStashListColumns = UpdatedEntries(stashColumnsListBox, settings.SettingStashListColumns);
            // Until Save, the new collections exist only in memory for this run.
            settings.Save();
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Each column is a 150-wide label at y 9 over a 150x274 list at y 26. The x values 12, 174
        /// and 336 step by 162, which leaves a 12-pixel gap between lists.
        /// </summary>
        private void AddList(string title, Label label, CheckedListBox listBox, int x)
        {
            label.Text = title;
            label.Location = new Point(x, 9);
            label.Size = new Size(150, 16);
            listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            // Without this, the first click only selects an item and a second click is needed to
            // toggle its check.
            listBox.CheckOnClick = true;
            listBox.Location = new Point(x, 26);
            listBox.Size = new Size(150, 274);
            Controls.Add(label);
            Controls.Add(listBox);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            AddList("Cue Entry Fields", cueFieldsLabel, cueFieldsListBox, 12);
            AddList("DMX Entry Fields", dmxFieldsLabel, dmxFieldsListBox, 174);
            AddList("Stash Columns", stashColumnsLabel, stashColumnsListBox, 336);
            this.OKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKButton.Location = new Point(330, 310);
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.Text = "OK";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(411, 310);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.cancelButton);
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(498, 345);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Field Settings";
            this.Load += new EventHandler(this.FieldSettingsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
