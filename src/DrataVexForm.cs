/*
 * Shows one cube's name, type and firmware versions from a CubeDataClass supplied by the caller,
 * along with the CubeManager used to reach it. Load fills the value labels; Refresh asks the cube
 * again over the manager's socket, copies the answer into the same object and redraws. Both public
 * fields should be set before showing: a null cube leaves the labels empty, and a missing manager
 * or socket makes Refresh do nothing.
 */
using System;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Network;

namespace ZalbeRel
{
    /// <summary>
    /// Details of one cube from the cubes list: name, type and firmware versions. Refresh reads
    /// them from the cube again through its CubeManager.
    /// </summary>
    public class DrataVexForm : Form
    {
        public CubeManager cubeManager;
        public CubeDataClass cube;

        private Label nameLabel;
        private Label typeLabel;
        private Label currentVersionLabel;
        private Label newVersionLabel;
        private Label nameValueLabel;
        private Label typeValueLabel;
        private Label currentVersionValueLabel;
        private Label newVersionValueLabel;
        private Button refreshButton;
        private Button OKButton;

        public DrataVexForm()
        {
            InitializeComponent();
        }

        private void DrataVexForm_Load(object sender, EventArgs e)
        {
            ShowCube();
        }

        /// <summary>
        /// Also sets the window title to the cube name, and returns without change when cube is
        /// null.
        /// </summary>
        private void ShowCube()
        {
            if (cube == null) { return; }
            nameValueLabel.Text = cube.Name;
            typeValueLabel.Text = cube.Type.ToString();
            currentVersionValueLabel.Text = cube.CurrentVersion;
            newVersionValueLabel.Text = cube.NewVersion;
            this.Text = cube.Name;
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            if (cubeManager == null || cubeManager.socket == null) { return; }
            // Reads a fresh CubeDataClass from the cube over the manager's socket; only the four
            // displayed fields are copied below.
            CubeDataClass refreshed = cubeManager.GetCubeDataFromSocket(cubeManager.socket);
            // The list row keeps showing the same object, so it is updated in place.
            cube.Name = refreshed.Name;
            cube.Type = refreshed.Type;
            cube.CurrentVersion = refreshed.CurrentVersion;
            cube.NewVersion = refreshed.NewVersion;
            ShowCube();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds a label at (x, y) with the given width and a fixed height of 20, used for both
        /// the captions and the value labels.
        /// </summary>
        private Label NewLabel(string text, int x, int y, int width)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new System.Drawing.Point(x, y);
            label.Size = new System.Drawing.Size(width, 20);
            return label;
        }

        private void InitializeComponent()
        {
            this.nameLabel = NewLabel("Name:", 12, 15, 100);
            this.typeLabel = NewLabel("Type:", 12, 40, 100);
            this.currentVersionLabel = NewLabel("Current Version:", 12, 65, 100);
            this.newVersionLabel = NewLabel("New Version:", 12, 90, 100);
            this.nameValueLabel = NewLabel("", 115, 15, 190);
            this.nameValueLabel.Name = "nameValueLabel";
            this.typeValueLabel = NewLabel("", 115, 40, 190);
            this.typeValueLabel.Name = "typeValueLabel";
            this.currentVersionValueLabel = NewLabel("", 115, 65, 190);
            this.currentVersionValueLabel.Name = "currentVersionValueLabel";
            this.newVersionValueLabel = NewLabel("", 115, 90, 190);
            this.newVersionValueLabel.Name = "newVersionValueLabel";
            this.refreshButton = new Button();
            this.OKButton = new Button();
            this.SuspendLayout();
            // 
            // refreshButton
            // 
            this.refreshButton.BackColor = System.Drawing.Color.White;
            this.refreshButton.ForeColor = System.Drawing.Color.Black;
            this.refreshButton.Location = new System.Drawing.Point(15, 125);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new EventHandler(this.refreshButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.Color.White;
            this.OKButton.ForeColor = System.Drawing.Color.Black;
            this.OKButton.Location = new System.Drawing.Point(230, 125);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "Done";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // DrataVexForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 160);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.currentVersionLabel);
            this.Controls.Add(this.newVersionLabel);
            this.Controls.Add(this.nameValueLabel);
            this.Controls.Add(this.typeValueLabel);
            this.Controls.Add(this.currentVersionValueLabel);
            this.Controls.Add(this.newVersionValueLabel);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrataVexForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cube";
            this.Load += new EventHandler(this.DrataVexForm_Load);
            this.ResumeLayout(false);
        }
    }
}
