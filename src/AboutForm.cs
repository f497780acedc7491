/*
 * Shows a fixed-size dialog with the name and version of the program's own assembly. OK both
 * accepts and cancels the dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ZalbeRel
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        private Label nameLabel = new Label();
        private Label versionLabel = new Label();
        private Button OKButton = new Button();

        public AboutForm()
        {
            InitializeComponent();
            AssemblyName program = typeof(AboutForm).Assembly.GetName();
            nameLabel.Text = program.Name;
            versionLabel.Text = "Version " + program.Version.ToString(3);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.nameLabel.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.nameLabel.Location = new Point(12, 15);
            this.nameLabel.Size = new Size(260, 26);
            this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.versionLabel.Location = new Point(12, 50);
            this.versionLabel.Size = new Size(260, 20);
            this.versionLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(105, 85);
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.Text = "OK";
            this.Controls.AddRange(new Control[] { this.nameLabel, this.versionLabel, this.OKButton });
            this.AcceptButton = this.OKButton;
            this.CancelButton = this.OKButton;
            this.ClientSize = new Size(284, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About ZalbeRel";
            this.ResumeLayout(false);
        }
    }
}
