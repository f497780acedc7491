/*
 * Checks whether the firing cube still answers as the user moves away: a one-second timer, toggled
 * by Start/Stop, sends a version query on a worker task, times it and passes the result back to
 * the UI thread for the status and answered-of-asked labels. The asking flag keeps at most one
 * query in flight, so ticks that come during a wait are skipped.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZalbeRel.Network;

namespace ZalbeRel
{
    /// <summary>
    /// Tests how far this computer can be from the firing cube: while running, the cube is asked
    /// for an answer every second and each answer time (or its absence) is shown.
    /// </summary>
    public class DistanceTestForm : Form
    {
        private Label infoLabel;
        private Label statusLabel;
        private Label countLabel;
        private Button startStopButton;
        private Button OKButton;
        private Timer testTimer;

        /// <summary>
        /// Read and written only on the UI thread, in the tick handler and the BeginInvoke
        /// callback.
        /// </summary>
        private bool asking = false;
        private int asked = 0;
        private int answered = 0;

        public DistanceTestForm()
        {
            InitializeComponent();
        }

        private void startStopButton_Click(object sender, EventArgs e)
        {
            if (testTimer.Enabled)
            {
                testTimer.Stop();
                startStopButton.Text = "Start";
            }
            else
            {
                asked = 0;
                answered = 0;
                countLabel.Text = "";
                testTimer.Start();
                startStopButton.Text = "Stop";
            }
        }

        private void testTimer_Tick(object sender, EventArgs e)
        {
            // One question at a time; a missing answer takes a few seconds to time out.
            if (asking) { return; }

            SocketManager cube = SocketsManager.Manager.GetFiringCube();
            // No query is sent in this case, so asked counts only queries that were actually sent.
            if (cube == null || !cube.isConnected)
            {
                statusLabel.Text = "Not Connected";
                return;
            }

            asking = true;
            Task.Run(() =>
            {
                Stopwatch watch = Stopwatch.StartNew();
                string answer = cube.SendMessageForResponse(CubeManager.versionQuery);
                watch.Stop();
                // BeginInvoke needs a live window handle, so a result that arrives after disposal
                // is dropped.
                if (this.IsDisposed) { return; }
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // asked counts each finished query and answered only the non-null ones, so 3
                    // answers to 4 queries shows "Answered 3 of 4".
                    asked++;
                    if (answer != null)
                    {
                        answered++;
                        statusLabel.Text = "Answered in " + watch.ElapsedMilliseconds + " ms";
                    }
                    else
                    {
                        statusLabel.Text = "No answer";
                    }
                    countLabel.Text = "Answered " + answered + " of " + asked;
                    // Cleared last so the next tick can send again; a query still pending when
                    // Stop is pressed still reports here.
                    asking = false;
                }));
            });
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void DistanceTestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            testTimer.Stop();
        }

        private void InitializeComponent()
        {
            this.infoLabel = new Label();
            this.statusLabel = new Label();
            this.countLabel = new Label();
            this.startStopButton = new Button();
            this.OKButton = new Button();
            this.testTimer = new Timer();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(12, 9);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(296, 45);
            this.infoLabel.Text = "Press Start and move away from the cube. The cube is asked for an answer every second.";
            // 
            // statusLabel
            // 
            this.statusLabel.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.statusLabel.Location = new System.Drawing.Point(12, 60);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(296, 25);
            this.statusLabel.Text = "";
            // 
            // countLabel
            // 
            this.countLabel.Location = new System.Drawing.Point(12, 90);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(296, 20);
            this.countLabel.Text = "";
            // 
            // startStopButton
            // 
            this.startStopButton.BackColor = System.Drawing.Color.White;
            this.startStopButton.ForeColor = System.Drawing.Color.Black;
            this.startStopButton.Location = new System.Drawing.Point(15, 120);
            this.startStopButton.Name = "startStopButton";
            this.startStopButton.Size = new System.Drawing.Size(75, 23);
            this.startStopButton.Text = "Start";
            this.startStopButton.Click += new EventHandler(this.startStopButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.Color.White;
            this.OKButton.ForeColor = System.Drawing.Color.Black;
            this.OKButton.Location = new System.Drawing.Point(233, 120);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Text = "Done";
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // testTimer
            // 
            this.testTimer.Interval = 1000;
            this.testTimer.Tick += new EventHandler(this.testTimer_Tick);
            // 
            // DistanceTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 155);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.startStopButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DistanceTestForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Distance Test";
            this.FormClosing += new FormClosingEventHandler(this.DistanceTestForm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
