namespace ZalbeRel
{
    partial class ManualFiringForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.numberButtonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.fire1Button = new System.Windows.Forms.Button();
            this.fire2Button = new System.Windows.Forms.Button();
            this.fire3Button = new System.Windows.Forms.Button();
            this.fire4Button = new System.Windows.Forms.Button();
            this.fire5Button = new System.Windows.Forms.Button();
            this.fire6Button = new System.Windows.Forms.Button();
            this.fire7Button = new System.Windows.Forms.Button();
            this.fire8Button = new System.Windows.Forms.Button();
            this.fire9Button = new System.Windows.Forms.Button();
            this.fire10Button = new System.Windows.Forms.Button();
            this.fire11Button = new System.Windows.Forms.Button();
            this.fire12Button = new System.Windows.Forms.Button();
            this.fire13Button = new System.Windows.Forms.Button();
            this.fire14Button = new System.Windows.Forms.Button();
            this.fire15Button = new System.Windows.Forms.Button();
            this.fire16Button = new System.Windows.Forms.Button();
            this.fire17Button = new System.Windows.Forms.Button();
            this.fire18Button = new System.Windows.Forms.Button();
            this.fire19Button = new System.Windows.Forms.Button();
            this.fire20Button = new System.Windows.Forms.Button();
            this.fire21Button = new System.Windows.Forms.Button();
            this.fire22Button = new System.Windows.Forms.Button();
            this.fire23Button = new System.Windows.Forms.Button();
            this.fire24Button = new System.Windows.Forms.Button();
            this.areaUpDown = new System.Windows.Forms.NumericUpDown();
            this.areaLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rapidFireButton = new System.Windows.Forms.Button();
            this.allFireButton = new System.Windows.Forms.Button();
            this.enableSpecialCheckBox = new System.Windows.Forms.CheckBox();
            this.trackPressesCheckBox = new System.Windows.Forms.CheckBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.hardwareComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.numberButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.areaUpDown)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.numberButtonsPanel);
            this.panel1.Location = new System.Drawing.Point(8, 43);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(502, 178);
            this.panel1.TabIndex = 6;
            // 
            // numberButtonsPanel
            // 
            this.numberButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numberButtonsPanel.Controls.Add(this.fire1Button);
            this.numberButtonsPanel.Controls.Add(this.fire2Button);
            this.numberButtonsPanel.Controls.Add(this.fire3Button);
            this.numberButtonsPanel.Controls.Add(this.fire4Button);
            this.numberButtonsPanel.Controls.Add(this.fire5Button);
            this.numberButtonsPanel.Controls.Add(this.fire6Button);
            this.numberButtonsPanel.Controls.Add(this.fire7Button);
            this.numberButtonsPanel.Controls.Add(this.fire8Button);
            this.numberButtonsPanel.Controls.Add(this.fire9Button);
            this.numberButtonsPanel.Controls.Add(this.fire10Button);
            this.numberButtonsPanel.Controls.Add(this.fire11Button);
            this.numberButtonsPanel.Controls.Add(this.fire12Button);
            this.numberButtonsPanel.Controls.Add(this.fire13Button);
            this.numberButtonsPanel.Controls.Add(this.fire14Button);
            this.numberButtonsPanel.Controls.Add(this.fire15Button);
            this.numberButtonsPanel.Controls.Add(this.fire16Button);
            this.numberButtonsPanel.Controls.Add(this.fire17Button);
            this.numberButtonsPanel.Controls.Add(this.fire18Button);
            this.numberButtonsPanel.Controls.Add(this.fire19Button);
            this.numberButtonsPanel.Controls.Add(this.fire20Button);
            this.numberButtonsPanel.Controls.Add(this.fire21Button);
            this.numberButtonsPanel.Controls.Add(this.fire22Button);
            this.numberButtonsPanel.Controls.Add(this.fire23Button);
            this.numberButtonsPanel.Controls.Add(this.fire24Button);
            this.numberButtonsPanel.Enabled = false;
            this.numberButtonsPanel.Location = new System.Drawing.Point(7, 6);
            this.numberButtonsPanel.Name = "numberButtonsPanel";
            this.numberButtonsPanel.Size = new System.Drawing.Size(490, 163);
            this.numberButtonsPanel.TabIndex = 8;
            // 
            // fire1Button
            // 
            this.fire1Button.BackColor = System.Drawing.Color.White;
            this.fire1Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire1Button.Location = new System.Drawing.Point(3, 3);
            this.fire1Button.Name = "fire1Button";
            this.fire1Button.Size = new System.Drawing.Size(75, 75);
            this.fire1Button.TabIndex = 0;
            this.fire1Button.Tag = "1";
            this.fire1Button.Text = "1";
            this.fire1Button.UseVisualStyleBackColor = false;
            this.fire1Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire1Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire2Button
            // 
            this.fire2Button.BackColor = System.Drawing.Color.White;
            this.fire2Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire2Button.Location = new System.Drawing.Point(84, 3);
            this.fire2Button.Name = "fire2Button";
            this.fire2Button.Size = new System.Drawing.Size(75, 75);
            this.fire2Button.TabIndex = 1;
            this.fire2Button.Tag = "2";
            this.fire2Button.Text = "2";
            this.fire2Button.UseVisualStyleBackColor = false;
            this.fire2Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire2Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire3Button
            // 
            this.fire3Button.BackColor = System.Drawing.Color.White;
            this.fire3Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire3Button.Location = new System.Drawing.Point(165, 3);
            this.fire3Button.Name = "fire3Button";
            this.fire3Button.Size = new System.Drawing.Size(75, 75);
            this.fire3Button.TabIndex = 2;
            this.fire3Button.Tag = "3";
            this.fire3Button.Text = "3";
            this.fire3Button.UseVisualStyleBackColor = false;
            this.fire3Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire3Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire4Button
            // 
            this.fire4Button.BackColor = System.Drawing.Color.White;
            this.fire4Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire4Button.Location = new System.Drawing.Point(246, 3);
            this.fire4Button.Name = "fire4Button";
            this.fire4Button.Size = new System.Drawing.Size(75, 75);
            this.fire4Button.TabIndex = 3;
            this.fire4Button.Tag = "4";
            this.fire4Button.Text = "4";
            this.fire4Button.UseVisualStyleBackColor = false;
            this.fire4Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire4Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire5Button
            // 
            this.fire5Button.BackColor = System.Drawing.Color.White;
            this.fire5Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire5Button.Location = new System.Drawing.Point(327, 3);
            this.fire5Button.Name = "fire5Button";
            this.fire5Button.Size = new System.Drawing.Size(75, 75);
            this.fire5Button.TabIndex = 4;
            this.fire5Button.Tag = "5";
            this.fire5Button.Text = "5";
            this.fire5Button.UseVisualStyleBackColor = false;
            this.fire5Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire5Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire6Button
            // 
            this.fire6Button.BackColor = System.Drawing.Color.White;
            this.fire6Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire6Button.Location = new System.Drawing.Point(408, 3);
            this.fire6Button.Name = "fire6Button";
            this.fire6Button.Size = new System.Drawing.Size(75, 75);
            this.fire6Button.TabIndex = 5;
            this.fire6Button.Tag = "6";
            this.fire6Button.Text = "6";
            this.fire6Button.UseVisualStyleBackColor = false;
            this.fire6Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire6Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire7Button
            // 
            this.fire7Button.BackColor = System.Drawing.Color.White;
            this.fire7Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire7Button.Location = new System.Drawing.Point(3, 84);
            this.fire7Button.Name = "fire7Button";
            this.fire7Button.Size = new System.Drawing.Size(75, 75);
            this.fire7Button.TabIndex = 6;
            this.fire7Button.Tag = "7";
            this.fire7Button.Text = "7";
            this.fire7Button.UseVisualStyleBackColor = false;
            this.fire7Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire7Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire8Button
            // 
            this.fire8Button.BackColor = System.Drawing.Color.White;
            this.fire8Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire8Button.Location = new System.Drawing.Point(84, 84);
            this.fire8Button.Name = "fire8Button";
            this.fire8Button.Size = new System.Drawing.Size(75, 75);
            this.fire8Button.TabIndex = 7;
            this.fire8Button.Tag = "8";
            this.fire8Button.Text = "8";
            this.fire8Button.UseVisualStyleBackColor = false;
            this.fire8Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire8Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire9Button
            // 
            this.fire9Button.BackColor = System.Drawing.Color.White;
            this.fire9Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire9Button.Location = new System.Drawing.Point(165, 84);
            this.fire9Button.Name = "fire9Button";
            this.fire9Button.Size = new System.Drawing.Size(75, 75);
            this.fire9Button.TabIndex = 8;
            this.fire9Button.Tag = "9";
            this.fire9Button.Text = "9";
            this.fire9Button.UseVisualStyleBackColor = false;
            this.fire9Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire9Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire10Button
            // 
            this.fire10Button.BackColor = System.Drawing.Color.White;
            this.fire10Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire10Button.Location = new System.Drawing.Point(246, 84);
            this.fire10Button.Name = "fire10Button";
            this.fire10Button.Size = new System.Drawing.Size(75, 75);
            this.fire10Button.TabIndex = 9;
            this.fire10Button.Tag = "10";
            this.fire10Button.Text = "10";
            this.fire10Button.UseVisualStyleBackColor = false;
            this.fire10Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire10Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire11Button
            // 
            this.fire11Button.BackColor = System.Drawing.Color.White;
            this.fire11Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire11Button.Location = new System.Drawing.Point(327, 84);
            this.fire11Button.Name = "fire11Button";
            this.fire11Button.Size = new System.Drawing.Size(75, 75);
            this.fire11Button.TabIndex = 10;
            this.fire11Button.Tag = "11";
            this.fire11Button.Text = "11";
            this.fire11Button.UseVisualStyleBackColor = false;
            this.fire11Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire11Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire12Button
            // 
            this.fire12Button.BackColor = System.Drawing.Color.White;
            this.fire12Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire12Button.Location = new System.Drawing.Point(408, 84);
            this.fire12Button.Name = "fire12Button";
            this.fire12Button.Size = new System.Drawing.Size(75, 75);
            this.fire12Button.TabIndex = 11;
            this.fire12Button.Tag = "12";
            this.fire12Button.Text = "12";
            this.fire12Button.UseVisualStyleBackColor = false;
            this.fire12Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire12Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire13Button
            // 
            this.fire13Button.BackColor = System.Drawing.Color.White;
            this.fire13Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire13Button.Location = new System.Drawing.Point(3, 165);
            this.fire13Button.Name = "fire13Button";
            this.fire13Button.Size = new System.Drawing.Size(75, 75);
            this.fire13Button.TabIndex = 12;
            this.fire13Button.Tag = "13";
            this.fire13Button.Text = "13";
            this.fire13Button.UseVisualStyleBackColor = false;
            this.fire13Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire13Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire14Button
            // 
            this.fire14Button.BackColor = System.Drawing.Color.White;
            this.fire14Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire14Button.Location = new System.Drawing.Point(84, 165);
            this.fire14Button.Name = "fire14Button";
            this.fire14Button.Size = new System.Drawing.Size(75, 75);
            this.fire14Button.TabIndex = 13;
            this.fire14Button.Tag = "14";
            this.fire14Button.Text = "14";
            this.fire14Button.UseVisualStyleBackColor = false;
            this.fire14Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire14Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire15Button
            // 
            this.fire15Button.BackColor = System.Drawing.Color.White;
            this.fire15Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire15Button.Location = new System.Drawing.Point(165, 165);
            this.fire15Button.Name = "fire15Button";
            this.fire15Button.Size = new System.Drawing.Size(75, 75);
            this.fire15Button.TabIndex = 14;
            this.fire15Button.Tag = "15";
            this.fire15Button.Text = "15";
            this.fire15Button.UseVisualStyleBackColor = false;
            this.fire15Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire15Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire16Button
            // 
            this.fire16Button.BackColor = System.Drawing.Color.White;
            this.fire16Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire16Button.Location = new System.Drawing.Point(246, 165);
            this.fire16Button.Name = "fire16Button";
            this.fire16Button.Size = new System.Drawing.Size(75, 75);
            this.fire16Button.TabIndex = 15;
            this.fire16Button.Tag = "16";
            this.fire16Button.Text = "16";
            this.fire16Button.UseVisualStyleBackColor = false;
            this.fire16Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire16Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire17Button
            // 
            this.fire17Button.BackColor = System.Drawing.Color.White;
            this.fire17Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire17Button.Location = new System.Drawing.Point(327, 165);
            this.fire17Button.Name = "fire17Button";
            this.fire17Button.Size = new System.Drawing.Size(75, 75);
            this.fire17Button.TabIndex = 16;
            this.fire17Button.Tag = "17";
            this.fire17Button.Text = "17";
            this.fire17Button.UseVisualStyleBackColor = false;
            this.fire17Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire17Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire18Button
            // 
            this.fire18Button.BackColor = System.Drawing.Color.White;
            this.fire18Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire18Button.Location = new System.Drawing.Point(408, 165);
            this.fire18Button.Name = "fire18Button";
            this.fire18Button.Size = new System.Drawing.Size(75, 75);
            this.fire18Button.TabIndex = 17;
            this.fire18Button.Tag = "18";
            this.fire18Button.Text = "18";
            this.fire18Button.UseVisualStyleBackColor = false;
            this.fire18Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire18Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire19Button
            // 
            this.fire19Button.BackColor = System.Drawing.Color.White;
            this.fire19Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire19Button.Location = new System.Drawing.Point(3, 246);
            this.fire19Button.Name = "fire19Button";
            this.fire19Button.Size = new System.Drawing.Size(75, 75);
            this.fire19Button.TabIndex = 18;
            this.fire19Button.Tag = "19";
            this.fire19Button.Text = "19";
            this.fire19Button.UseVisualStyleBackColor = false;
            this.fire19Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire19Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire20Button
            // 
            this.fire20Button.BackColor = System.Drawing.Color.White;
            this.fire20Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire20Button.Location = new System.Drawing.Point(84, 246);
            this.fire20Button.Name = "fire20Button";
            this.fire20Button.Size = new System.Drawing.Size(75, 75);
            this.fire20Button.TabIndex = 19;
            this.fire20Button.Tag = "20";
            this.fire20Button.Text = "20";
            this.fire20Button.UseVisualStyleBackColor = false;
            this.fire20Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire20Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire21Button
            // 
            this.fire21Button.BackColor = System.Drawing.Color.White;
            this.fire21Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire21Button.Location = new System.Drawing.Point(165, 246);
            this.fire21Button.Name = "fire21Button";
            this.fire21Button.Size = new System.Drawing.Size(75, 75);
            this.fire21Button.TabIndex = 20;
            this.fire21Button.Tag = "21";
            this.fire21Button.Text = "21";
            this.fire21Button.UseVisualStyleBackColor = false;
            this.fire21Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire21Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire22Button
            // 
            this.fire22Button.BackColor = System.Drawing.Color.White;
            this.fire22Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire22Button.Location = new System.Drawing.Point(246, 246);
            this.fire22Button.Name = "fire22Button";
            this.fire22Button.Size = new System.Drawing.Size(75, 75);
            this.fire22Button.TabIndex = 21;
            this.fire22Button.Tag = "22";
            this.fire22Button.Text = "22";
            this.fire22Button.UseVisualStyleBackColor = false;
            this.fire22Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire22Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire23Button
            // 
            this.fire23Button.BackColor = System.Drawing.Color.White;
            this.fire23Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire23Button.Location = new System.Drawing.Point(327, 246);
            this.fire23Button.Name = "fire23Button";
            this.fire23Button.Size = new System.Drawing.Size(75, 75);
            this.fire23Button.TabIndex = 22;
            this.fire23Button.Tag = "23";
            this.fire23Button.Text = "23";
            this.fire23Button.UseVisualStyleBackColor = false;
            this.fire23Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire23Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // fire24Button
            // 
            this.fire24Button.BackColor = System.Drawing.Color.White;
            this.fire24Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fire24Button.Location = new System.Drawing.Point(408, 246);
            this.fire24Button.Name = "fire24Button";
            this.fire24Button.Size = new System.Drawing.Size(75, 75);
            this.fire24Button.TabIndex = 23;
            this.fire24Button.Tag = "24";
            this.fire24Button.Text = "24";
            this.fire24Button.UseVisualStyleBackColor = false;
            this.fire24Button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.fire24Button.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // areaUpDown
            // 
            this.areaUpDown.Location = new System.Drawing.Point(51, 12);
            this.areaUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.areaUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.areaUpDown.Name = "areaUpDown";
            this.areaUpDown.Size = new System.Drawing.Size(56, 20);
            this.areaUpDown.TabIndex = 1;
            this.areaUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.areaUpDown.ValueChanged += new System.EventHandler(this.areaUpDown_ValueChanged);
            // 
            // areaLabel
            // 
            this.areaLabel.AutoSize = true;
            this.areaLabel.Location = new System.Drawing.Point(15, 14);
            this.areaLabel.Name = "areaLabel";
            this.areaLabel.Size = new System.Drawing.Size(29, 13);
            this.areaLabel.TabIndex = 0;
            this.areaLabel.Text = "Area";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.DarkGray;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.rapidFireButton);
            this.panel2.Controls.Add(this.allFireButton);
            this.panel2.Controls.Add(this.enableSpecialCheckBox);
            this.panel2.Location = new System.Drawing.Point(8, 231);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(342, 50);
            this.panel2.TabIndex = 12;
            // 
            // rapidFireButton
            // 
            this.rapidFireButton.BackColor = System.Drawing.Color.White;
            this.rapidFireButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rapidFireButton.Location = new System.Drawing.Point(91, 3);
            this.rapidFireButton.Name = "rapidFireButton";
            this.rapidFireButton.Size = new System.Drawing.Size(107, 43);
            this.rapidFireButton.TabIndex = 14;
            this.rapidFireButton.Tag = "101";
            this.rapidFireButton.Text = "Rapid Fire";
            this.rapidFireButton.UseVisualStyleBackColor = false;
            this.rapidFireButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.rapidFireButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // allFireButton
            // 
            this.allFireButton.BackColor = System.Drawing.Color.White;
            this.allFireButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.allFireButton.Location = new System.Drawing.Point(221, 3);
            this.allFireButton.Name = "allFireButton";
            this.allFireButton.Size = new System.Drawing.Size(107, 43);
            this.allFireButton.TabIndex = 13;
            this.allFireButton.Tag = "100";
            this.allFireButton.Text = "All Fire";
            this.allFireButton.UseVisualStyleBackColor = false;
            this.allFireButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseDown);
            this.allFireButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fireButton_MouseUp);
            // 
            // enableSpecialCheckBox
            // 
            this.enableSpecialCheckBox.AutoSize = true;
            this.enableSpecialCheckBox.Location = new System.Drawing.Point(12, 16);
            this.enableSpecialCheckBox.Name = "enableSpecialCheckBox";
            this.enableSpecialCheckBox.Size = new System.Drawing.Size(59, 17);
            this.enableSpecialCheckBox.TabIndex = 12;
            this.enableSpecialCheckBox.Text = "Enable";
            this.enableSpecialCheckBox.UseVisualStyleBackColor = true;
            this.enableSpecialCheckBox.CheckedChanged += new System.EventHandler(this.enableSpecialCheckBox_CheckedChanged);
            // 
            // trackPressesCheckBox
            // 
            this.trackPressesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.trackPressesCheckBox.AutoSize = true;
            this.trackPressesCheckBox.Location = new System.Drawing.Point(360, 231);
            this.trackPressesCheckBox.Name = "trackPressesCheckBox";
            this.trackPressesCheckBox.Size = new System.Drawing.Size(93, 17);
            this.trackPressesCheckBox.TabIndex = 13;
            this.trackPressesCheckBox.Text = "Track presses";
            this.trackPressesCheckBox.UseVisualStyleBackColor = true;
            this.trackPressesCheckBox.CheckedChanged += new System.EventHandler(this.trackPressesCheckBox_CheckedChanged);
            // 
            // statusLabel
            // 
            this.statusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.statusLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusLabel.Location = new System.Drawing.Point(382, 12);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(128, 19);
            this.statusLabel.TabIndex = 5;
            this.statusLabel.Text = "Not Connected";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hardwareComboBox
            // 
            this.hardwareComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hardwareComboBox.FormattingEnabled = true;
            this.hardwareComboBox.Location = new System.Drawing.Point(181, 11);
            this.hardwareComboBox.Name = "hardwareComboBox";
            this.hardwareComboBox.Size = new System.Drawing.Size(132, 21);
            this.hardwareComboBox.TabIndex = 3;
            this.hardwareComboBox.SelectedIndexChanged += new System.EventHandler(this.hardwareComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(133, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Module";
            // 
            // ManualFiringForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 292);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hardwareComboBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.trackPressesCheckBox);
            this.Controls.Add(this.areaUpDown);
            this.Controls.Add(this.areaLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManualFiringForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manual Firing";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManualFiringForm_FormClosing);
            this.Load += new System.EventHandler(this.ManualFiringForm_Load);
            this.panel1.ResumeLayout(false);
            this.numberButtonsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.areaUpDown)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.NumericUpDown areaUpDown;
        private System.Windows.Forms.Label areaLabel;
        private System.Windows.Forms.FlowLayoutPanel numberButtonsPanel;
        private System.Windows.Forms.Button fire1Button;
        private System.Windows.Forms.Button fire2Button;
        private System.Windows.Forms.Button fire3Button;
        private System.Windows.Forms.Button fire4Button;
        private System.Windows.Forms.Button fire5Button;
        private System.Windows.Forms.Button fire6Button;
        private System.Windows.Forms.Button fire7Button;
        private System.Windows.Forms.Button fire8Button;
        private System.Windows.Forms.Button fire9Button;
        private System.Windows.Forms.Button fire10Button;
        private System.Windows.Forms.Button fire11Button;
        private System.Windows.Forms.Button fire12Button;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button rapidFireButton;
        private System.Windows.Forms.Button allFireButton;
        private System.Windows.Forms.CheckBox enableSpecialCheckBox;
        private System.Windows.Forms.CheckBox trackPressesCheckBox;
        private System.Windows.Forms.Button fire13Button;
        private System.Windows.Forms.Button fire14Button;
        private System.Windows.Forms.Button fire15Button;
        private System.Windows.Forms.Button fire16Button;
        private System.Windows.Forms.Button fire17Button;
        private System.Windows.Forms.Button fire18Button;
        private System.Windows.Forms.Button fire19Button;
        private System.Windows.Forms.Button fire20Button;
        private System.Windows.Forms.Button fire21Button;
        private System.Windows.Forms.Button fire22Button;
        private System.Windows.Forms.Button fire23Button;
        private System.Windows.Forms.Button fire24Button;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ComboBox hardwareComboBox;
        private System.Windows.Forms.Label label1;
    }
}
