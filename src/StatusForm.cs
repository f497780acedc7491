/*
 * Shows a status line and a progress bar, updated from progress callbacks that may come from
 * another thread. Each update is sent to the UI thread with Invoke, and the form closes itself
 * when progress reaches its maximum. If the end is reported before the window exists, Load closes
 * it instead. Setting subStatus swaps the bar for a second text line.
 */
using System;
using System.Windows.Forms;

namespace ZalbeRel
{
    public partial class StatusForm : Form
    {
        public string status
        {
            set
            {
                statusLabel.Text = value;
            }
        }

        /// <summary>
        /// The second label sits over the bar, so showing it hides the bar for as long as the form
        /// stays open.
        /// </summary>
        public string subStatus
        {
            set
            {
                subLabel.Text = value;
                subLabel.Visible = true;
                progressBar.Visible = false;

            }
        }


        /// <summary>
        /// Set once the progress reaches its end. The work can end before the dialog has a window;
        /// the controls are then left alone and the dialog closes as soon as it loads.
        /// </summary>
        private volatile bool finished;

        public StatusForm()
        {
            InitializeComponent();
        }

        public void downloadProgress(int percentDone, bool isCompleted)
        {
            // Guards against calls that arrive before InitializeComponent has created the labels.
            if (statusLabel == null)
                return;
            finished = percentDone == 100;
            // Invoke needs a window handle, so calls made before then only record whether the work
            // is finished.
            if (!IsHandleCreated)
                return;

            statusLabel.Invoke(new MethodInvoker(() =>
            {
                statusLabel.Text = "Downloading Music...";
                Application.DoEvents();
            }));

            progressBar.Invoke(new MethodInvoker(() =>
            {
                progressBar.Maximum = 100;
                progressBar.Value = percentDone;
                if (percentDone == 100)
                {
                    Close();
                }
            }));
        }

        public delegate void StatusProgressUpdate(string status, int maximum, int progressValue);
        public void statusProgressUpdate(string status, int maximum, int progressValue)
        {
            finished = maximum == progressValue;
            if (!IsHandleCreated)
                return;

            statusLabel.Invoke(new MethodInvoker(() =>
            {
                statusLabel.Text = status;
                Application.DoEvents();
            }));

            progressBar.Invoke(new MethodInvoker(() =>
            {
                progressBar.Maximum = maximum;
                progressBar.Value = progressValue;
                if (maximum == progressValue)
                {
                    Close();
                }
            }));
        }

        private void StatusForm_Load(object sender, EventArgs e)
        {
            if (finished)
            {
                // Close is posted rather than called, so it runs after Load has returned.
                BeginInvoke(new MethodInvoker(Close));
            }
        }
    }
}
