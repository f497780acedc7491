/*
 * Builds a cue edit dialog whose input fields are laid out at load time from a settings list, then
 * loads one cue into them and writes it back to the database. Load places the enabled fields in
 * two columns and then assigns the cue property; its setter copies or creates the record, takes a
 * snapshot for revert and fills the controls. Edits mark the record changed, which enables save
 * and revert. Saving validates the input and copies the control values onto the cue. For area-wide
 * firing types it aligns ignition times with the area's first cue, adds or updates the row, then
 * updates the show and triggers sync.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ZalbeRel.DataModel;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using ZalbeRel.DataSync;

namespace ZalbeRel
{
    public partial class CueEntryForm : Form
    {
        /// <summary>
        /// Record ID read by the Load handler; empty or null opens a blank cue numbered by the
        /// database, otherwise that cue is fetched.
        /// </summary>
        public string cueRecID;
        /// <summary>
        /// Read by the cue setter and by SaveRecord, so it must be set before a cue is assigned.
        /// When true, the setter stores a copy and saving inserts under a new RecID.
        /// </summary>
        public bool duplicateRecord;
        /// <summary>
        /// Becomes true on the first user edit and is cleared by save or revert; it drives the
        /// title and the enabled state of save and revert.
        /// </summary>
        public bool recordChanged;
        /// <summary>
        /// True while SetupFields fills the controls, so the change events those fills raise do not
        /// mark the record changed.
        /// </summary>
        private bool startingUp;
        private CueDataClass _cue;
        /// <summary>
        /// Assigning runs the whole load path: copy or replace, area and cue numbering, snapshot,
        /// field fill and title refresh.
        /// </summary>
        public CueDataClass cue
        {
            get
            {
                return _cue;
            }
            set
            {
                if (!duplicateRecord)
                {
                    _cue = value;
                }
                else
                {
                    _cue = CueDataClass.Duplicate(value);
                }
                // A duplicate keeps its copied fields and only gets a fresh area and cue number
                // when its RecID is empty. A non-duplicate with an empty RecID is swapped for a
                // blank cue first.
                if (_cue.RecID == null || _cue.RecID.Length == 0)
                {
                    if (!duplicateRecord)
                    {
                        _cue = new CueDataClass();
                    }
                    // The boolean argument is passed unchanged to the database manager; Item1
                    // becomes the area and Item2 the cue number.
                    Tuple<int, int> newAreaAndCue = DatabaseManager.Instance.GetNextAvailableAreaAndCue(true);
                    _cue.Area = newAreaAndCue.Item1;
                    _cue.Cue = newAreaAndCue.Item2;
                }
                // This snapshot is taken from the record as prepared above, area and cue number
                // included. RevertRecord rebuilds _cue from it.
                _cueCopy = new CueDataClass(_cue);
                SetupFields();
                SetChangedLook();
            }
        }
        /// <summary>
        /// Read when deciding whether to re-align the area after a save.
        /// </summary>
        private CueDataClass _cueCopy;
        /// <summary>
        /// These label and input pairs are built in code rather than by the designer. Only the ones
        /// enabled in settings are added to the panel. SetupFields and SaveRecord fill and read
        /// every one of them either way.
        /// </summary>
        private Label moduleLabel = new Label();
        private ComboBox moduleComboBox = new ComboBox();
        private Label areaLabel = new Label();
        private ComboBox areaComboBox = new ComboBox();
        private Label cueLabel = new Label();
        private ComboBox cueComboBox = new ComboBox();
        private Label fireTypeLabel = new Label();
        private ComboBox fireTypeComboBox = new ComboBox();
        private Label itemLabel = new Label();
        private Button itemButton = new Button();
        private Label nameLabel = new Label();
        private TextBox nameTextBox = new TextBox();
        private Label ignitionTimeLabel = new Label();
        private TextBox ignitionTimeTextBox = new TextBox();
        private Label breakTimeLabel = new Label();
        private TextBox breakTimeTextBox = new TextBox();
        private Label durationLabel = new Label();
        private TextBox durationTextBox = new TextBox();
        private Label delayLabel = new Label();
        private TextBox delayTextBox = new TextBox();
        private Label stockLabel = new Label();
        private TextBox stockTextBox = new TextBox();
        private Label shotsLabel = new Label();
        private TextBox shotsTextBox = new TextBox();
        private Label descriptionLabel = new Label();
        private TextBox descriptionTextBox = new TextBox();
        private Label positionLabel = new Label();
        private TextBox positionTextBox = new TextBox();
        private Label angleLabel = new Label();
        private TextBox angleTextBox = new TextBox();
        private Label priceLabel = new Label();
        private TextBox priceTextBox = new TextBox();
        private Label caliberLabel = new Label();
        private TextBox caliberTextBox = new TextBox();
        /// <summary>
        /// Layout cursor used during Load. Odd field numbers go to column1X and even ones to
        /// column2X. currentY advances 50 pixels after each even field, which ends a two-field row.
        /// </summary>
        private int column1X = 10;
        private int column2X = 190;
        private int currentY = 10;
        private int currentFieldNumber = 1;
        /// <summary>
        /// Every added input takes the next tab index, so tab order follows the order of the
        /// settings list.
        /// </summary>
        private int currentTabIndex = 1;
        /// <summary>
        /// Set by AddRecord and DuplicateRecord. When true, SaveRecord inserts a new row instead of
        /// updating.
        /// </summary>
        public bool adding = false;
        /// <summary>
        /// Set for step cues: the cue is saved into the step stepID / stepOrder, or, with
        /// addingStep, into a new step after the show's last one.
        /// </summary>
        public bool stepEntry;
        /// <summary>
        /// When true, the first save makes a new step ID and order and then clears this flag. Later
        /// saves from the same form reuse that step.
        /// </summary>
        public bool addingStep;
        public string stepID;
        public int stepOrder;
        private List<HardwareDataClass> modules;
        /// <summary>
        /// Filled only when SaveRecord calls SetAreaFiring; it holds the other area cues that were
        /// changed, for the caller to read.
        /// </summary>
        public List<CueDataClass> updatedCues;
        /// <summary>
        /// First cue of the cue's area, looked up in SetupFields. It decides whether firing type
        /// and ignition time are locked, and whether saving re-aligns the area.
        /// </summary>
        private CueDataClass firstCueInArea;

        public CueEntryForm()
        {
            // Only the designer toolbar and menu are built here. The field controls are added in
            // the Load handler, which reads the settings.
            InitializeComponent();
        }

        /// <summary>
        /// The label's column comes from the parity of currentFieldNumber, so it lines up with the
        /// input that the caller places next to it.
        /// </summary>
        void SetLabelUp(string name, Label label)
        {
            label.Text = name;
            int xStart = currentFieldNumber % 2 == 0 ? column2X : column1X;
            label.Location = new Point(xStart, currentY);
            label.Size = new Size(100, 16);
            toolStripContainer.ContentPanel.Controls.Add(label);
        }

        /// <summary>
        /// The input sits 16 pixels below its label in the same column. Its Enter handler selects
        /// all text, and its TextChanged handler marks the record changed.
        /// </summary>
        void BaseSetFieldsUp(string name, Label label, TextBox textBox)
        {
            SetLabelUp(name, label);

            int xStart = currentFieldNumber % 2 == 0 ? column2X : column1X;
            textBox.Location = new Point(xStart, currentY + 16);
            textBox.Size = new Size(160, 20);
            textBox.TabIndex = currentTabIndex;
            textBox.Enter += TextBox_Enter;
            textBox.TextChanged += TextBox_TextChanged;
            currentTabIndex++;

            toolStripContainer.ContentPanel.Controls.Add(textBox);
        }

        /// <summary>
        /// DropDownList restricts the combo to its listed entries. Any selection change goes
        /// through comboBox_SelectedValueChanged.
        /// </summary>
        void ComboSetFieldsUp(string name, Label label, ComboBox comboBox)
        {
            SetLabelUp(name, label);

            int xStart = currentFieldNumber % 2 == 0 ? column2X : column1X;
            comboBox.Location = new Point(xStart, currentY + 16);
            comboBox.Size = new Size(160, 20);
            comboBox.TabIndex = currentTabIndex;
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.SelectedValueChanged += comboBox_SelectedValueChanged;
            currentTabIndex++;

            toolStripContainer.ContentPanel.Controls.Add(comboBox);
        }

        /// <summary>
        /// The button always starts in the first column and is 340 pixels wide, spanning both
        /// columns. It bumps currentFieldNumber an extra time so the loop's row advance treats it
        /// as a full row.
        /// </summary>
        void ItemSetFieldsUp(string name, Label label, Button button)
        {
            SetLabelUp(name, label);

            int xStart = column1X;
            button.Location = new Point(xStart, currentY + 16);
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.Size = new Size(340, 22);
            button.TabIndex = currentTabIndex;
            button.Click += itemButton_Click;
            currentFieldNumber++;
            currentTabIndex++;

            toolStripContainer.ContentPanel.Controls.Add(button);
        }

        /// <summary>
        /// Adds filtering of time characters as keys are typed, and normalisation of the text when
        /// focus leaves.
        /// </summary>
        void TimeSetFieldsUp(string name, Label label, TextBox textBox)
        {
            BaseSetFieldsUp(name, label, textBox);

            textBox.KeyPress += timeTextBox_KeyPress;
            textBox.Leave += timeTextBox_Leave;
        }

        void DecimalSetFieldsUp(string name, Label label, TextBox textBox)
        {
            BaseSetFieldsUp(name, label, textBox);

            textBox.KeyPress += decimalTextBox_KeyPress;
            textBox.Leave += decimalTextBox_Leave;
            // The generic handler that BaseSetFieldsUp attached is swapped out.
            // decimalTextBox_TextChanged calls SetChanged itself and also trims extra decimals.
            textBox.TextChanged -= TextBox_TextChanged;
            textBox.TextChanged += decimalTextBox_TextChanged;
        }

        void NumberSetFieldsUp(string name, Label label, TextBox textBox)
        {
            BaseSetFieldsUp(name, label, textBox);
            
            textBox.KeyPress += numberTextBox_KeyPress;
        }

        private void CueEditForm_Load(object sender, EventArgs e)
        {
            bool hasItemButton = false;
            modules = DatabaseManager.Instance.AllHardware();
            // Each settings entry is split on '|'. Its first part is the field name, and the field
            // is shown only when the last part is "1". Any other name that is enabled still uses
            // up a layout slot.
            foreach (string fieldData in Properties.Settings.Default.SettingShowCueFields)
            {
                string[] fieldDataArray = fieldData.Split('|');
                if (fieldDataArray.Last() == "1")
                {
                    string fieldName = fieldDataArray.First();
                    if (fieldName == "Module")
                    {
                        ComboSetFieldsUp(fieldName, moduleLabel, moduleComboBox);
                        foreach (HardwareDataClass module in modules)
                        {
                            moduleComboBox.Items.Add(module.Name);
                        }
                        // This extra increment makes the module combo fill a row alone. For
                        // example, as field 1 it becomes 2, the even check advances the row, and
                        // the next field starts at column 1.
                        currentFieldNumber++;
                    }
                    else if (fieldName == "Area")
                    {
                        ComboSetFieldsUp(fieldName, areaLabel, areaComboBox);
                    }
                    else if (fieldName == "Cue")
                    {
                        ComboSetFieldsUp(fieldName + " Number", cueLabel, cueComboBox);
                        // Filled now, while the module combo has no text yet. GetSelectedModule
                        // therefore picks the first generic4 module, and the area list is filled
                        // through the shared areaComboBox.
                        SetupAreaAndCueCombos(false);
                        cueLabel.Width = 75;
                        cueComboBox.Width = 75;
                        // Added without bumping currentFieldNumber, so firing type shares the cue
                        // number's slot. Both are then narrowed to 75 pixels, and firing type is
                        // moved just right of the cue combo.
                        ComboSetFieldsUp("Firing Type", fireTypeLabel, fireTypeComboBox);
                        fireTypeLabel.Top = cueLabel.Top;
                        fireTypeLabel.Left = cueComboBox.Left + cueComboBox.Width + 9;
                        fireTypeComboBox.Left = fireTypeLabel.Left;
                        fireTypeComboBox.Width = 75;
                        fireTypeComboBox.Items.Add("By Cue");
                        fireTypeComboBox.Items.Add("All");
                        fireTypeComboBox.Items.Add("Rapid");
                    }
                    else if (fieldName == "Stash Item")
                    {
                        hasItemButton = true;
                        ItemSetFieldsUp(fieldName, itemLabel, itemButton);
                    }
                    else if (fieldName == "Name")
                    {
                        BaseSetFieldsUp(fieldName, nameLabel, nameTextBox);
                    }
                    else if (fieldName == "Ignition Time")
                    {
                        TimeSetFieldsUp(fieldName, ignitionTimeLabel, ignitionTimeTextBox);
                    }
                    else if (fieldName == "Break Time")
                    {
                        TimeSetFieldsUp(fieldName, breakTimeLabel, breakTimeTextBox);
                        // Read-only because its value is derived: CalculateBreakTime fills it from
                        // ignition time plus delay.
                        breakTimeTextBox.Enabled = false;
                    }
                    else if (fieldName == "Duration")
                    {
                        TimeSetFieldsUp(fieldName, durationLabel, durationTextBox);
                    }
                    else if (fieldName == "Delay")
                    {
                        TimeSetFieldsUp(fieldName, delayLabel, delayTextBox);
                    }
                    else if (fieldName == "Stock")
                    {
                        NumberSetFieldsUp(fieldName, stockLabel, stockTextBox);
                    }
                    else if (fieldName == "Shots")
                    {
                        NumberSetFieldsUp(fieldName, shotsLabel, shotsTextBox);
                    }
                    else if (fieldName == "Description")
                    {
                        BaseSetFieldsUp(fieldName, descriptionLabel, descriptionTextBox);
                    }
                    else if (fieldName == "Position")
                    {
                        BaseSetFieldsUp(fieldName, positionLabel, positionTextBox);
                    }
                    else if (fieldName == "Angle")
                    {
                        NumberSetFieldsUp(fieldName, angleLabel, angleTextBox);
                    }
                    else if (fieldName == "Price")
                    {
                        DecimalSetFieldsUp(fieldName, priceLabel, priceTextBox);
                    }
                    else if (fieldName == "Caliber")
                    {
                        NumberSetFieldsUp(fieldName, caliberLabel, caliberTextBox);
                    }
                    
                    if (fieldName.Length > 0)
                    {
                        if (currentFieldNumber % 2 == 0)
                        {
                            currentY += 50;
                        }
                        currentFieldNumber++;
                    }
                }
            }
            // Final height: one more row, plus another when currentTabIndex is even or a stash
            // item button exists, with a floor of 170. For example, four plain fields end at 160
            // with tab index 5, which the floor raises to 170.
            currentY += 50;
            if (currentTabIndex % 2 == 0)
            {
                currentY += 50;
            }
            else if (hasItemButton)
            {
                currentY += 50;
            }
            if (currentY < 170)
            {
                currentY = 170;
            }
            Size = new Size(Size.Width, currentY);
            // The controls must exist before this assignment, because the cue setter fills them at
            // once.
            if (cueRecID == null || cueRecID.Length == 0)
            {
                cue = new CueDataClass();
            }
            else
            {
                cue = DatabaseManager.Instance.CueByRecID(cueRecID);
            }
        }

        /// <summary>
        /// Rebuilds the area and cue number lists for the selected module type. generic4 gives
        /// areas 1 to 100 and cues 1 to 12; bilusocnDC24A gives areas 0 to 9 and cues 1 to 24. Any
        /// other type leaves both lists empty.
        /// </summary>
        private void SetupAreaAndCueCombos(bool resetSelection)
        {
            areaComboBox.Items.Clear();
            cueComboBox.Items.Clear();
            HardwareDataClass selectedModule = GetSelectedModule();
            if (selectedModule != null)
            {
                switch (selectedModule.moduleType())
                {
                    case ModuleType.generic4:
                        for (int i = 1; i <= 100; i++)
                        {
                            areaComboBox.Items.Add(i);
                        }
                        for (int i = 1; i <= 12; i++)
                        {
                            cueComboBox.Items.Add(i);
                        }
                        break;
                    case ModuleType.bilusocnDC24A:
                        for (int i = 0; i <= 9; i++)
                        {
                            areaComboBox.Items.Add(i);
                        }
                        for (int i = 1; i <= 24; i++)
                        {
                            cueComboBox.Items.Add(i);
                        }
                        break;
                }
            }
            // True only for a module change, where the first area and cue entries are selected.
            if (resetSelection)
            {
                areaComboBox.SelectedItem = areaComboBox.Items[0];
                cueComboBox.SelectedItem = cueComboBox.Items[0];
            }
        }

        /// <summary>
        /// Setting Text on the list-style combo picks the matching entry. Anything other than All
        /// or Rapid shows "By Cue".
        /// </summary>
        private void SetupFiringTypeCombo(FiringType firingType)
        {
            if (firingType == FiringType.All)
            {
                fireTypeComboBox.Text = "All";
            }
            else if (firingType == FiringType.Rapid)
            {
                fireTypeComboBox.Text = "Rapid";
            }
            else
            {
                fireTypeComboBox.Text = "By Cue";
            }
        }

        private void SetupFields()
        {
            startingUp = true;
            // An empty module ID is replaced by a fixed record ID before the hardware lookup, so
            // the cue gets that module.
            if (_cue.ModuleID == null || _cue.ModuleID.Count() == 0)
            {
                _cue.ModuleID = "mPxIUtd0CihBWKdYahUM";
            }
            HardwareDataClass hardwareDataClass = DatabaseManager.Instance.HardwareByRecID(_cue.ModuleID);
            if (hardwareDataClass != null)
            {
                moduleComboBox.Text = hardwareDataClass.Name;
            }
            firstCueInArea = CueManager.Manager.FirstCueForArea(_cue.Area, _cue.ShowID);
            areaComboBox.Text = _cue.Area.ToString();
            cueComboBox.Text = _cue.Cue.ToString();
            SetupFiringTypeCombo(_cue.FiringType);
            // When the cue fires with its area, only the area's first cue may change firing type
            // or ignition time. For any other cue both controls are disabled. If the condition
            // fails, their enabled state is left as it was.
            if (firstCueInArea != null && _cue.FiringType != FiringType.Cue)
            {
                bool beingEdited = _cue.RecID == firstCueInArea.RecID;
                fireTypeComboBox.Enabled = beingEdited;
                ignitionTimeTextBox.Enabled = beingEdited;
            }
            itemButton.Text = _cue.Name;
            nameTextBox.Text = _cue.Name;
            // Times are stored as seconds and shown through TimeDateClass formatting.
            ignitionTimeTextBox.Text = TimeDateClass.TimeAsString(_cue.IgnitionTime, false);
            breakTimeTextBox.Text = TimeDateClass.TimeAsString(_cue.BreakTime, false);
            durationTextBox.Text = TimeDateClass.TimeAsString(_cue.Duration, false);
            delayTextBox.Text = TimeDateClass.TimeAsString(_cue.Delay, false);
            shotsTextBox.Text = _cue.Shots.ToString();
            descriptionTextBox.Text = _cue.Description;
            caliberTextBox.Text = _cue.Caliber.ToString();
            positionTextBox.Text = _cue.Position;
            angleTextBox.Text = _cue.Angle.ToString();
            startingUp = false;
        }

        /// <summary>
        /// The title gains dashes while there are unsaved edits, and the save and revert actions on
        /// both toolbar and menu are enabled only then.
        /// </summary>
        private void SetChangedLook()
        {
            string name = "Cue Entry";
            if (recordChanged)
            {
                Text = "- " + name + " -";
            }
            else
            {
                Text = name;
            }
            saveButton.Enabled = recordChanged;
            revertButton.Enabled = recordChanged;
            saveMenuItem.Enabled = recordChanged;
            revertMenuItem.Enabled = recordChanged;
        }

        /// <summary>
        /// Reacts only to the first edit after a load, save or revert, and not at all while
        /// SetupFields is filling the controls.
        /// </summary>
        private void SetChanged()
        {
            if (!recordChanged && !startingUp)
            {
                recordChanged = true;
                SetChangedLook();
            }
        }

        /// <summary>
        /// The dialog closes with OK only after validation passes and the save completes; a refused
        /// validation leaves it open.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (ValidateRecord())
            {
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

        /// <summary>
        /// Opens the stash picker, preselecting the linked item. On OK the item's fields are copied
        /// onto the cue, with the cue's own RecID restored and StashID pointing at the item. The
        /// affected boxes are then refreshed, and their text changes mark the record changed.
        /// </summary>
        private void itemButton_Click(object sender, EventArgs e)
        {
            StashItemListForm choiceForm = new StashItemListForm();
            choiceForm.selectionMode = true;
            if (cue.StashID != null && cue.StashID.Length > 0)
            {
                choiceForm.currentStashItem = DatabaseManager.Instance.StashItemByRecID(cue.StashID);
            }
            if (choiceForm.ShowDialog(this) == DialogResult.OK)
            {
                StashItemDataClass stashItem = choiceForm.currentStashItem;
                string recID = cue.RecID;
                cue.CopyFrom(stashItem);
                cue.RecID = recID;
                cue.StashID = stashItem.RecID;
                itemButton.Text = _cue.Name;
                nameTextBox.Text = _cue.Name;
                durationTextBox.Text = TimeDateClass.TimeAsString(_cue.Duration, false);
                delayTextBox.Text = TimeDateClass.TimeAsString(_cue.Delay, false);
                // Break time is recomputed from the cue's values after the copy, because the
                // copied delay may differ.
                _cue.CalculateBreakTime();
                breakTimeTextBox.Text = TimeDateClass.TimeAsString(_cue.BreakTime, false);
                shotsTextBox.Text = _cue.Shots.ToString();
                descriptionTextBox.Text = _cue.Description;
                caliberTextBox.Text = _cue.Caliber.ToString();
            }
        }

        public bool ValidateRecord()
        {
            // Clearing the active control takes focus off the current box, so its Leave handler
            // normalises the text before it is read here.
            this.ActiveControl = null;
            string missingFieldName = "";
            if (nameTextBox.Text.Length == 0)
            {
                missingFieldName = "Name";
            }
            if (missingFieldName.Length > 0)
            {
                string missingMessage = String.Format("The {0} field is required for a Cue to be considered valid.", missingFieldName);
                MessageBox.Show(missingMessage, "Missing Field");
                return false;
            }
            // The ignition time is written to the cue before the firing-type prompts, so it stays
            // stored even if the user then refuses.
            cue.IgnitionTime = TimeDateClass.TimeStringToSeconds(ignitionTimeTextBox.Text);
            // The prompt appears only when the combo switches to All from another stored type;
            // keeping All skips it. Rapid works the same way below.
            if (fireTypeComboBox.Text == "All" && _cue.FiringType != FiringType.All)
            {
                string message = String.Format("By selecting 'All Fire', all other cues for Area {0} will be set to go off at the same time.\n\nContinue to use 'All Fire'?", areaComboBox.Text);
                if (MessageBox.Show(message, "Use All Fire?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }
            if (fireTypeComboBox.Text == "Rapid" && _cue.FiringType != FiringType.Rapid)
            {
                string message = String.Format("By selecting 'Rapid Fire', all other cues for Area {0} will be set to go off one after the other.\n\nContinue to use 'Rapid Fire'?", areaComboBox.Text);
                if (MessageBox.Show(message, "Use Rapid Fire?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        public void AddRecord()
        {
            // Cleared before the assignment below so the cue setter stores the new cue rather than
            // a copy.
            duplicateRecord = false;
            // Pending edits are saved to their own cue before a new cue replaces them.
            if (recordChanged)
            {
                if (ValidateRecord())
                {
                    SaveRecord();
                    cue = new CueDataClass(null);
                }
                else
                {
                    // Refused: the form keeps the cue and its edits.
                    return;
                }
            }
            else
            {
                cue = new CueDataClass(null);
            }
            adding = true;
            _cue.RecID = null;
            SetupFields();
        }

        /// <summary>
        /// Validation runs first; with unsaved edits the current cue is then saved. duplicateRecord
        /// is set before the assignment so the setter takes its copy branch. SetChanged then marks
        /// the copy as unsaved so Save is enabled.
        /// </summary>
        public void DuplicateRecord()
        {
            if (ValidateRecord())
            {
                if (recordChanged)
                {
                    SaveRecord();
                }
                adding = true;
                duplicateRecord = true;
                cue = CueDataClass.Duplicate(cue);
                SetupFields();
                SetChanged();
            }
        }

        /// <summary>
        /// A non-empty module text is matched by name, with null if nothing matches. Empty text
        /// falls back to the first generic4 module.
        /// </summary>
        HardwareDataClass GetSelectedModule()
        {
            if (moduleComboBox.Text != null && moduleComboBox.Text.Count() > 0)
            {
                return modules.FirstOrDefault(x => x.Name == moduleComboBox.Text);
            }
            else
            {
                return modules.FirstOrDefault(x => x.moduleType() == ModuleType.generic4);
            }
        }

        public void SaveRecord()
        {
            HardwareDataClass hardwareDataClass = GetSelectedModule();
            if (hardwareDataClass != null)
            {
                cue.ModuleID = hardwareDataClass.RecID;
            }
            // Area and cue number are parsed from the combos' text, so both combos need a
            // selection here.
            cue.Area = int.Parse(areaComboBox.Text);
            cue.Cue = int.Parse(cueComboBox.Text);
            if (fireTypeComboBox.Text == "All")
            {
                cue.FiringType = FiringType.All;
            }
            else if (fireTypeComboBox.Text == "Rapid")
            {
                cue.FiringType = FiringType.Rapid;
            }
            else
            {
                cue.FiringType = FiringType.Cue;
            }
            cue.Name = nameTextBox.Text;
            cue.IgnitionTime = TimeDateClass.TimeStringToSeconds(ignitionTimeTextBox.Text);
            // Area-wide firing: a cue that is not the area's first takes the first cue's firing
            // type and uses its ignition time as the base. For Rapid, each cue number adds 0.27
            // seconds: with a base of 30 seconds, cue 4 gets 30 + 0.27 × 3 = 30.81. All gives
            // every cue the base time.
            if (cue.FiringType != FiringType.Cue)
            {
                CueDataClass firstCueDataClass = CueManager.Manager.FirstCueForArea(cue.Area, cue.ShowID);
                if (firstCueDataClass != null)
                {
                    float time = cue.IgnitionTime;
                    if (firstCueDataClass.RecID != cue.RecID)
                    {
                        time = firstCueDataClass.IgnitionTime;
                        cue.FiringType = firstCueDataClass.FiringType;
                    }
                    if (cue.FiringType == FiringType.All)
                    {
                        cue.IgnitionTime = time;
                    }
                    else if (cue.FiringType == FiringType.Rapid)
                    {
                        cue.IgnitionTime = time + 0.27f * Convert.ToSingle(cue.Cue - 1);
                    }
                }
            }
            cue.Duration = TimeDateClass.TimeStringToSeconds(durationTextBox.Text);
            cue.Delay = TimeDateClass.TimeStringToSeconds(delayTextBox.Text);
            // Break time is recomputed from the saved ignition time and delay, not taken from the
            // read-only box.
            cue.CalculateBreakTime();
            // An emptied number box counts as zero.
            cue.Shots = shotsTextBox.Text.Length > 0 ? int.Parse(shotsTextBox.Text) : 0;
            cue.Description = descriptionTextBox.Text;
            cue.Caliber = caliberTextBox.Text.Length > 0 ? int.Parse(caliberTextBox.Text) : 0;
            cue.Position = positionTextBox.Text;
            cue.Angle = angleTextBox.Text.Length > 0 ? int.Parse(angleTextBox.Text) : 0;
            cue.ShowID = DataSyncManager.Instance.currentShowRecID;
            if (stepEntry)
            {
                cue.CueType = (int)CueType.Step;
                if (addingStep)
                {
                    List<CueDataClass> stepCues = DatabaseManager.Instance.AllStepCues(DataSyncManager.Instance.currentShow, false);
                    stepID = Guid.NewGuid().ToString();
                    // The new step goes after the highest existing order, so orders 1, 2 and 5
                    // give 6. With no step cues it gets 1.
                    stepOrder = stepCues.Count > 0 ? stepCues.Max(x => x.StepOrder) + 1 : 1;
                    addingStep = false;
                }
                cue.StepID = stepID;
                cue.StepOrder = stepOrder;
            }
            cue.RefreshTimestamp();
            // A fresh GUID is the new cue's RecID, so a duplicate never overwrites the cue it was
            // copied from.
            if (adding || duplicateRecord)
            {
                cue.RecID = Guid.NewGuid().ToString();
                DatabaseManager.Instance.AddToTable("CUE", cue);
            }
            else
            {
                DatabaseManager.Instance.UpdateTable("CUE", cue);
            }
            // SetAreaFiring brings the other cues of the area in line. Its result is kept in
            // updatedCues for the caller.
            // cue and _cue are one object, so the firing type and area are compared with the snapshot.
            if (cue.FiringType != _cueCopy.FiringType || (firstCueInArea != null && firstCueInArea.RecID == cue.RecID) || cue.Area != _cueCopy.Area)
            {
                updatedCues = CueManager.Manager.SetAreaFiring(cue, cue.FiringType);
            }
            // The snapshot is not retaken here, so a later revert still returns to the values
            // loaded into the form.
            recordChanged = false;
            SetChangedLook();
            // After the cue row is written, listeners are notified and sync runs. The show's
            // duration and timestamp are then refreshed and its row stored, and show sync runs.
            DatabaseManager.Instance.dataChanged?.Invoke("CUE", new List<CueDataClass>() { cue });
            DataSyncManager.Instance.CheckForUpdatedCues();
            DataSyncManager.Instance.currentShow.CalculateDuration();
            DataSyncManager.Instance.currentShow.RefreshTimestamp();
            DatabaseManager.Instance.UpdateTable("SHOW", DataSyncManager.Instance.currentShow);
            DataSyncManager.Instance.CheckForUpdatedShows();
        }

        /// <summary>
        /// Only after confirmation. _cue is set directly, bypassing the setter, so no copy or
        /// renumbering happens. A fresh object is built from the snapshot so that later edits leave
        /// the snapshot untouched.
        /// </summary>
        private void RevertRecord()
        {
            if (MessageBox.Show("Are you sure you want to revert all of the changes made to this Cue?", "Revert Cue Changes", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _cue = new CueDataClass(_cueCopy);
                SetupFields();
                recordChanged = false;
                SetChangedLook();
            }
        }

        /// <summary>
        /// Each menu item's Tag string selects its action: 1 add, 2 duplicate, 3 save and close, 4
        /// revert. A sender that is not a menu item leaves the tag at 0 and nothing happens.
        /// </summary>
        private void popupMenu_Click(object sender, EventArgs e)
        {
            int tag = 0;
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            if (menu != null)
            {
                tag = int.Parse(menu.Tag.ToString());
            }
            switch (tag)
            {
                case 1:
                    AddRecord();
                    break;
                case 2:
                    DuplicateRecord();
                    break;
                case 3:
                    if (ValidateRecord())
                    {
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
            // Escape is consumed here and always opens the revert prompt. The revert menu item
            // only displays "Esc", so this is where that key is acted on.
            if (keyData == Keys.Escape)
            {
                RevertRecord();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // When another cue is first in the chosen area, firing type is editable only if that
            // cue fires by cue; otherwise it is locked and shows the first cue's type. An area
            // with no first cue unlocks it. When this cue is itself the first, the state is left
            // unchanged.
            if (sender == areaComboBox)
            {
                CueDataClass firstCueDataClass = CueManager.Manager.FirstCueForArea(int.Parse(areaComboBox.Text), cue.ShowID);
                if (firstCueDataClass != null && firstCueDataClass.RecID != cue.RecID)
                {
                    fireTypeComboBox.Enabled = firstCueDataClass.FiringType == FiringType.Cue;
                    if (!fireTypeComboBox.Enabled)
                    {
                        SetupFiringTypeCombo(firstCueDataClass.FiringType);
                    }
                }
                if (firstCueDataClass == null)
                {
                    fireTypeComboBox.Enabled = true;
                }
            }
            else if (sender == moduleComboBox)
            {
                SetupAreaAndCueCombos(true);
            }
            // Runs for every combo, but SetChanged ignores it while fields are being filled.
            SetChanged();
        }

        private void timeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // When all the text is selected, a typed digit, ':' or '.' clears it first, so the key
            // replaces it and the '.' and ':' checks below test the cleared text. Other keys leave
            // it.
            if (textBox.SelectionLength == textBox.Text.Length && (Char.IsDigit(e.KeyChar) || e.KeyChar == ':' || e.KeyChar == '.'))
            {
                textBox.Text = "";
            }
            // Only control keys, digits, ':' and '.' pass. A second '.' or a third ':' is
            // rejected, judged against the text as it stands before the key.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != ':' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
            if (e.KeyChar == ':' && (sender as TextBox).Text.Count(x => x == ':') == 2)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Updates only the display: the break time box shows ignition plus delay, so 10 seconds
        /// and 2 seconds show as 12 seconds in TimeDateClass format.
        /// </summary>
        private void CalculateBreakTime()
        {
            breakTimeTextBox.Text = TimeDateClass.TimeAsString(TimeDateClass.TimeStringToSeconds(ignitionTimeTextBox.Text) + TimeDateClass.TimeStringToSeconds(delayTextBox.Text), false);
        }

        /// <summary>
        /// Empty text becomes "0", and the text is rewritten in canonical time format by a round
        /// trip through seconds. Leaving ignition or delay also refreshes the break time box.
        /// </summary>
        private void FixTimeField(TextBox textBox)
        {
            string text = textBox.Text;
            if (text.Length == 0)
            {
                text = "0";
            }
            textBox.Text = TimeDateClass.TimeAsString(TimeDateClass.TimeStringToSeconds(text), false);
            if (textBox == ignitionTimeTextBox || textBox == delayTextBox)
            {
                CalculateBreakTime();
            }
        }

        private void timeTextBox_Leave(object sender, EventArgs e)
        {
            FixTimeField(sender as TextBox);
        }

        /// <summary>
        /// Empty text becomes "0.00". Other text is parsed and shown with a thousands separator and
        /// two decimals, so "1234.5" becomes "1,234.50".
        /// </summary>
        private void FixDecimalField(TextBox textBox)
        {
            string text = textBox.Text;
            if (text.Length == 0)
            {
                text = "0.00";
            }
            else
            {
                text = string.Format("{0:#,##0.00}", double.Parse(text));
            }
            textBox.Text = text;
        }

        private void decimalTextBox_Leave(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            FixDecimalField(textBox);
        }

        /// <summary>
        /// Digits, control keys and a single '.' are allowed. A '.' already in the text blocks
        /// another.
        /// </summary>
        private void decimalTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar) || e.KeyChar == '.'))
            {
                e.Handled = true;
            }
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        private void decimalTextBox_TextChanged(object sender, EventArgs e)
        {
            SetChanged();
            TextBox textBox = sender as TextBox;
            int decimalPlaces = 2;
            string text = textBox.Text;
            int selectionStart = textBox.SelectionStart;
            // With more than two decimals the last character of the text is dropped and the caret
            // moves back one. "3.141" becomes "3.14", and the resulting second TextChanged finds
            // two decimals and stops.
            string[] decimalArray = text.Split('.');
            if (decimalArray.Length > 1)
            {
                if (decimalArray[1].Length > decimalPlaces)
                {
                    textBox.Text = text.Remove(text.Length - 1);
                    if (selectionStart > 0)
                    {
                        textBox.SelectionStart = selectionStart - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Digits and control keys only, so these boxes hold non-negative integers. SaveRecord
        /// parses them and treats empty as zero.
        /// </summary>
        private void numberTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Selecting all on entry sets up the time box rule where a typed character replaces the
        /// whole text.
        /// </summary>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            SetChanged();
        }
    }
}
