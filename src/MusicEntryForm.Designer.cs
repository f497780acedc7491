namespace ZalbeRel
{
    partial class MusicEntryForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.musicLengthLabel = new System.Windows.Forms.Label();
            this.musicLengthValueLabel = new System.Windows.Forms.Label();
            this.musicStartLabel = new System.Windows.Forms.Label();
            this.musicStartTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // musicLengthLabel
            // 
            this.musicLengthLabel.AutoSize = true;
            this.musicLengthLabel.Location = new System.Drawing.Point(12, 15);
            this.musicLengthLabel.Name = "musicLengthLabel";
            this.musicLengthLabel.Size = new System.Drawing.Size(72, 13);
            this.musicLengthLabel.TabIndex = 0;
            this.musicLengthLabel.Text = "Music Length";
            // 
            // musicLengthValueLabel
            // 
            this.musicLengthValueLabel.AutoSize = true;
            this.musicLengthValueLabel.Location = new System.Drawing.Point(130, 15);
            this.musicLengthValueLabel.Name = "musicLengthValueLabel";
            this.musicLengthValueLabel.Size = new System.Drawing.Size(60, 13);
            this.musicLengthValueLabel.TabIndex = 1;
            // 
            // musicStartLabel
            // 
            this.musicStartLabel.AutoSize = true;
            this.musicStartLabel.Location = new System.Drawing.Point(12, 45);
            this.musicStartLabel.Name = "musicStartLabel";
            this.musicStartLabel.Size = new System.Drawing.Size(99, 13);
            this.musicStartLabel.TabIndex = 2;
            this.musicStartLabel.Text = "Music Starts At";
            // 
            // musicStartTextBox
            // 
            this.musicStartTextBox.Location = new System.Drawing.Point(130, 42);
            this.musicStartTextBox.Name = "musicStartTextBox";
            this.musicStartTextBox.Size = new System.Drawing.Size(100, 20);
            this.musicStartTextBox.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(74, 80);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(155, 80);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            // 
            // MusicEntryForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(244, 115);
            this.Controls.Add(this.musicLengthLabel);
            this.Controls.Add(this.musicLengthValueLabel);
            this.Controls.Add(this.musicStartLabel);
            this.Controls.Add(this.musicStartTextBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MusicEntryForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Music Settings";
            this.Load += new System.EventHandler(this.MusicEntryForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label musicLengthLabel;
        private System.Windows.Forms.Label musicLengthValueLabel;
        private System.Windows.Forms.Label musicStartLabel;
        internal System.Windows.Forms.TextBox musicStartTextBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
