/*
 * Builds one row per CSV column with a field combo and a value-kind combo, seeded from
 * CSVManager's guessed mapping. Import writes the user's choices back into that mapping and passes
 * the mapped columns to CSVManager's cue or stash import. The caller must fill the public inputs
 * before ShowDialog, because Load reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;

namespace ZalbeRel
{
    /// <summary>
    /// Maps each column of a CSV file to a cue field (importingCues) or a stash item field, with
    /// the kind of value it holds, and imports the file. The caller sets the inputs before
    /// ShowDialog; OK means the rows were imported.
    /// </summary>
    public class CSVImportForm : Form
    {
        public string currentShowID;
        public string importFilePath;
        public bool importingCues;
        /// <summary>
        /// Both lists are empty by default: every valid field is offered and none must be mapped.
        /// </summary>
        public string[] excludeFields = new string[0];
        public string[] requiredFields = new string[0];
        /// <summary>
        /// Kept parallel with the two combo lists: entry i of each belongs to file column i, since
        /// Load adds them in one loop and Import reads them back by the same index.
        /// </summary>
        private List<CSVMappingClass> mapping;
        private List<ComboBox> fieldComboBoxes = new List<ComboBox>();
        private List<ComboBox> typeComboBoxes = new List<ComboBox>();
        private Panel mappingPanel = new Panel();
        private CheckBox replaceStockCheckBox = new CheckBox();
        private CheckBox masterStashCheckBox = new CheckBox();
        private Button importButton = new Button();
        private Button cancelButton = new Button();

        public CSVImportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One row per file column: its name, its first value, and the field and value kind
        /// CSVManager.GetMapping guessed from the column name.
        /// </summary>
        private void CSVImportForm_Load(object sender, EventArgs e)
        {
            // An empty record of the target type lets CSVManager list its fields and guess the
            // mapping, for cues or stash items alike.
            object dataObject = importingCues ? (object)new CueDataClass() : new StashItemDataClass();
            Text = (importingCues ? "Import Cues - " : "Import Stash - ") + Path.GetFileName(importFilePath);
            List<string> fields = CSVManager.GetValidProperties(dataObject, excludeFields);
            List<string> typeNames = CSVManager.CSVDataTypeNames();
            mapping = CSVManager.GetMapping(importFilePath, dataObject);
            AddLabel("Column", 5, 0);
            AddLabel("First Value", 165, 0);
            AddLabel("Field", 325, 0);
            AddLabel("Type", 485, 0);
            // Rows sit under the headings, 27 pixels apart: the third column's row is at 25 + 2 ×
            // 27 = 79.
            int y = 25;
            foreach (CSVMappingClass map in mapping)
            {
                AddLabel(map.InputName, 5, y);
                AddLabel(map.InputData?.ToString(), 165, y);
                // A column named after an excluded field starts out unmapped.
                fieldComboBoxes.Add(AddComboBox(fields, fields.Contains(map.Field) ? map.Field : "", 325, y));
                // The type name is picked by the enum's numeric value, so CSVDataTypeNames must
                // list names in the enum's order.
                typeComboBoxes.Add(AddComboBox(typeNames, typeNames[(int)map.CSVDataType], 485, y));
                y += 27;
            }
            // The stock and Master Stash options reach only the stash import; the cue import takes
            // the show ID instead.
            replaceStockCheckBox.Visible = !importingCues;
            masterStashCheckBox.Visible = !importingCues;
        }

        private void AddLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoEllipsis = true;
            label.Text = text;
            // The label is moved three pixels down to line its text up with the 21-pixel combo
            // beside it.
            label.Location = new Point(x, y + 3);
            label.Size = new Size(155, 16);
            mappingPanel.Controls.Add(label);
        }

        private ComboBox AddComboBox(List<string> items, string selected, int x, int y)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.AddRange(items.ToArray());
            comboBox.SelectedItem = selected;
            comboBox.Location = new Point(x, y);
            comboBox.Size = new Size(150, 21);
            mappingPanel.Controls.Add(comboBox);
            return comboBox;
        }

        /// <summary>
        /// Every required field must be chosen for some column, or nothing is imported. Columns
        /// left without a field are not read.
        /// </summary>
        private void importButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mapping.Count; i++)
            {
                string field = (string)fieldComboBoxes[i].SelectedItem;
                // No selection or an empty one becomes null, which leaves the column out of the
                // import.
                mapping[i].Field = field != null && field.Length > 0 ? field : null;
                mapping[i].CSVDataType = CSVManager.CSVDataTypeFromName((string)typeComboBoxes[i].SelectedItem);
            }
            // This finds the first required field that no column is mapped to. For requiredFields
            // {"Name"} with nothing mapped to Name, the message names Name and the form stays
            // open.
            string missingFieldName = requiredFields.FirstOrDefault(x => !mapping.Any(map => map.Field == x));
            if (missingFieldName != null)
            {
                string missingMessage = String.Format("The {0} field must be matched to a column before the file can be imported.", missingFieldName);
                MessageBox.Show(missingMessage, "Missing Field");
                return;
            }
            List<CSVMappingClass> mapped = mapping.Where(x => x.Field != null).ToList();
            if (importingCues)
            {
                CSVManager.ImportCuesFromFile(importFilePath, mapped, currentShowID);
            }
            else
            {
                CSVManager.ImportStashFromFile(importFilePath, mapped, replaceStockCheckBox.Checked, masterStashCheckBox.Checked);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Anchors let the scrolling mapping panel grow with the form, while the checkboxes and
        /// buttons stay on the bottom edge. Cancel closes the form with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.mappingPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mappingPanel.AutoScroll = true;
            this.mappingPanel.Location = new Point(12, 5);
            this.mappingPanel.Size = new Size(650, 340);
            this.replaceStockCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.replaceStockCheckBox.Location = new Point(12, 356);
            this.replaceStockCheckBox.Size = new Size(180, 24);
            this.replaceStockCheckBox.Text = "Replace Stock of existing items";
            this.masterStashCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.masterStashCheckBox.Location = new Point(200, 356);
            this.masterStashCheckBox.Size = new Size(200, 24);
            this.masterStashCheckBox.Text = "Fill new items from the Master Stash";
            this.importButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.importButton.Location = new Point(506, 356);
            this.importButton.Size = new Size(75, 23);
            this.importButton.Text = "Import";
            this.importButton.Click += new EventHandler(this.importButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(587, 356);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(674, 391);
            this.Controls.AddRange(new Control[] { this.mappingPanel, this.replaceStockCheckBox, this.masterStashCheckBox, this.importButton, this.cancelButton });
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import";
            this.Load += new EventHandler(this.CSVImportForm_Load);
            this.ResumeLayout(false);
        }
    }
}
