/*
 * A window for firing cues by hand through the firing device socket. On load it subscribes to
 * socket status changes, fills the module list from the database and restores the saved module.
 * Selecting a module makes it the firing module. A button press sends one command through
 * FiringManager, logs it in CueLogManager and starts a 200 ms timer that repeats the command until
 * the mouse is released. Button colours and enabled states are rebuilt from the connection state
 * and the cue log. Closing unsubscribes and saves the selected module.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using ZalbeRel.Network;
using ZalbeRel.Properties;

namespace ZalbeRel
{    
    public partial class ManualFiringForm : Form
    {
        /// <summary>
        /// A new timer is created on each press and disposed on release.
        /// </summary>
        Timer timer;
        bool buttonDown = false;

        /// <summary>
        /// The area and cue are captured at press time, so repeat ticks keep the same target even
        /// if the area box changes. The cue is the button Tag: 1 to 24 for numbered cues, 100 for
        /// All Fire and 101 for Rapid Fire.
        /// </summary>
        int lastArea = 0;
        int lastCue = 0;

        int area => Convert.ToInt32(this.areaUpDown.Value);

        List<HardwareDataClass> hardware = new List<HardwareDataClass>();


        /// <summary>
        /// This is looked up again on every access, so checks always see the current socket.
        /// </summary>
        SocketManager bravovoSocket => SocketsManager.Manager.GetFiringCube();

        public ManualFiringForm()
        {
            InitializeComponent();
        }

        private void ManualFiringForm_Load(object sender, EventArgs e)
        {
            SocketsManager.Manager.socketsStatusChanged += this.socketStatusChanged;
            statusLabel.Text = bravovoSocket != null && bravovoSocket.isConnected ? "Connected" : "Not Connected";

            hardware = DatabaseManager.Instance.AllHardware();
            string moduleId = Settings.Default.ManualFiringModuleId;
            if (moduleId == null || moduleId.Length == 0) {
                // If no module has been saved, a fixed record id is used as the default.
                moduleId = "mPxIUtd0CihBWKdYahUM";
            }
            foreach (HardwareDataClass module in hardware) {
                hardwareComboBox.Items.Add(module.Name);
                if (module.RecID == moduleId) {
                    // Items are added in the same order as the hardware list, so the list index
                    // matches the combo index. Setting it raises SelectedIndexChanged, which sets
                    // FiringManager's module.
                    hardwareComboBox.SelectedIndex = this.hardware.IndexOf(module);
                }
            }
            // A saved module that no longer exists gives way to the first one, so a module is
            // always set.
            if (hardwareComboBox.SelectedIndex < 0 && hardware.Count > 0) {
                hardwareComboBox.SelectedIndex = 0;
            }
            this.AreaSetup();
            NumberButtonLook();
            SpecialButtonsLook();

            trackPressesCheckBox.Checked = Settings.Default.TrackPresses;
        }

        private void ManualFiringForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Unsubscribing keeps the manager from calling into a closed form.
            SocketsManager.Manager.socketsStatusChanged -= this.socketStatusChanged;
            if (hardwareComboBox.SelectedIndex < 0) {
                return;
            }
            HardwareDataClass module = this.hardware[hardwareComboBox.SelectedIndex];
            Settings.Default.ManualFiringModuleId = module.RecID;
            Settings.Default.Save();
        }

        void NumberOfCuesLook() {
            // A height of 493 shows the third and fourth button rows (y 165 and 246). A height of
            // 330 shows only the first two.
            if (FiringManager.Manager.module != null && FiringManager.Manager.module.Cues == 24) {
                this.Height = 493;
            } else {
                this.Height = 330;
            }
        }

        void NumberButtonLook() {
            // Invoke runs the update on the UI thread. Every control in the panel is cast to
            // Button. Cues that are logged as pressed in the current area turn light gray.
            numberButtonsPanel.Invoke(new MethodInvoker(() => {
                numberButtonsPanel.Enabled = bravovoSocket != null && bravovoSocket.isConnected;
                foreach (Control control in numberButtonsPanel.Controls) {
                    Button button = (Button)control;
                    button.BackColor = CueLogManager.Manager.CuePressed(this.area, Convert.ToInt32(button.Tag)) ? Color.LightGray : Color.White;
                }
            }));
        }

        void SpecialButtonsLook() {
            allFireButton.Invoke(new MethodInvoker(() => {
                allFireButton.Enabled = enableSpecialCheckBox.Checked && (bravovoSocket != null && bravovoSocket.isConnected);
            }));
            rapidFireButton.Invoke(new MethodInvoker(() => {
                rapidFireButton.Enabled = enableSpecialCheckBox.Checked && (bravovoSocket != null && bravovoSocket.isConnected);
            }));
        }

        void AreaSetup() {
            // Any other module type leaves the minimum area unchanged.
            switch (FiringManager.Manager.module.moduleType()) {
                case ModuleType.generic4:
                    areaUpDown.Minimum = 1;
                    break;
                case ModuleType.bilusocnDC24A:
                    areaUpDown.Minimum = 0;
                    break;
            }
        }

        private void areaUpDown_ValueChanged(object sender, EventArgs e)
        {
            NumberButtonLook();
        }

        private void timerFired(object sender, EventArgs e)
        {
            // The held All Fire / Rapid Fire buttons repeat their own codes.
            if (lastCue == 100) {
                FiringManager.Manager.AllFire(lastArea);
            } else if (lastCue == 101) {
                FiringManager.Manager.RapidFire(lastArea);
            } else {
                FiringManager.Manager.Fire(lastArea, lastCue);
            }
        }

        private void fireButton_MouseDown(object sender, MouseEventArgs e)
        {
            // When there is no connection, nothing is sent or logged and no timer starts, so
            // MouseUp finds timer null.
            if (bravovoSocket == null || !bravovoSocket.isConnected) {
                return;
            }
            this.buttonDown = true;
            Button button = sender as Button;

            lastArea = Convert.ToInt32(areaUpDown.Value);
            lastCue = Convert.ToInt32(button.Tag);

            if (lastCue == 100) {
                FiringManager.Manager.AllFire(lastArea);
            } else if (lastCue == 101) {
                FiringManager.Manager.RapidFire(this.area);
            } else {
                FiringManager.Manager.Fire(lastArea, lastCue);
            }

            timer = new Timer();
            // Holding a button for one second sends the first command plus about five repeats.
            timer.Interval = 200;
            timer.Tick += timerFired;
            timer.Start();

            // Tags 100 and 101 are above 24, so the whole area is logged as pressed.
            if (lastCue > 24) { // All Fire / RapidFire
                CueLogManager.Manager.LogAllCuesForArea(lastArea);
            } else {
                CueLogManager.Manager.LogCue(lastArea, lastCue);
            }
            // Repaints the buttons so the cue just fired shows as pressed.
            NumberButtonLook();
        }

        private void fireButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.buttonDown = false;
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        private void armCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            NumberButtonLook();
        }

        private void enableSpecialCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SpecialButtonsLook();
        }

        private void trackPressesCheckBox_CheckedChanged(object sender, EventArgs e) {
            // Unchecking clears the log and repaints every button white. Checking only saves the
            // setting.
            if (!trackPressesCheckBox.Checked) {
                CueLogManager.Manager.ResetCues();
                NumberButtonLook();
            }
            Settings.Default.TrackPresses = trackPressesCheckBox.Checked;
            Settings.Default.Save();
        }

        void socketStatusChanged(bool isConnected, SocketManager socket) {
            // DMX sockets do not affect this window's status.
            if (socket.cubeType == CubeType.DMX) {
                return;
            }
            // Control.Invoke needs a window handle, so status events that arrive before the form
            // is shown are dropped.
            if (statusLabel.IsHandleCreated == false) {
                return;
            }
            statusLabel.Invoke(new MethodInvoker(() => {
                statusLabel.Text = isConnected ? "Connected" : "Not Connected";
                NumberButtonLook();
                SpecialButtonsLook();
            }));
        }

        private void hardwareComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Maps the combo index back to the hardware list, using the same ordering as the load
            // step.
            HardwareDataClass module = this.hardware[hardwareComboBox.SelectedIndex];
            FiringManager.Manager.module = module;
            this.AreaSetup();
            this.NumberOfCuesLook();
        }
    }
}
