/*
 * Handles the main form's UI events. Bump buttons move the script forward by a fixed number of
 * seconds or up to the next cue, and can also move the music to match. Paired strip buttons switch
 * between the stash and sequence panels, and between the cues and DMX panels. dataChanged sends
 * table change notices to the matching list and timeline refreshes. These handlers share the
 * form's bumpTime, currentTime, startTime, showSequence and showDMX fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using ZalbeRel.DataSync;
using NAudio.Wave;
using CsvHelper;

namespace ZalbeRel
{
    public partial class F : Form
    {
        private void bumpButton_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // Tag is matched against string constants, so only a string Tag of "0" to "3" takes a
            // case. Any other Tag bumps nothing, but the music resync below still runs if it is
            // checked.
            switch (button.Tag)
            {
                case "0":
                    ScriptSyncManager.Manager.BumpScript(0.5f);
                    bumpTime += 0.5;
                    break;
                case "1":
                    ScriptSyncManager.Manager.BumpScript(1.0f);
                    bumpTime += 1;
                    break;
                case "2":
                    ScriptSyncManager.Manager.BumpScript(5.0f);
                    bumpTime += 5;
                    break;
                case "3":
                    CueDataClass c = CueManager.Manager.NextAvailableCueForFiring(currentTime);
                    if (c != null)
                    {
                        // The bump is the gap to the next cue. For example, a cue at 42.0 with
                        // currentTime at 40.5 gives t = 1.5, which advances both bumpTime and the
                        // script. With no cue left, nothing moves.
                        double t = c.IgnitionTime - currentTime;
                        bumpTime += t;
                        ScriptSyncManager.Manager.BumpScript(Convert.ToSingle(t));
                    }
                    break;
            }


            if (bumpMusicCheckBox.Checked)
            {
                // The time is worked out again from the wall clock plus all bumps so far. For
                // example, 10 s since startTime plus 6.5 s of bumps seeks the music to 16.5.
                currentTime = (DateTime.Now - startTime).TotalSeconds + bumpTime;
                BumpMusicToCurrentTime(currentTime);
            }

        }

        private void SetStashSequenceLook()
        {
            // The selected view's button gets the Control color and the other gets ControlLight.
            // The two panels are given opposite show flags.
            stashStripButton.BackColor = showSequence ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.ControlLight;
            sequenceStripButton.BackColor = !showSequence ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.ControlLight;
            StashShowHide(!showSequence);
            SequenceShowHide(showSequence);
        }

        private void stashStripButton_Click(object sender, EventArgs e)
        {
            showSequence = false;
            SetStashSequenceLook();
        }
        private void sequenceStripButton_Click(object sender, EventArgs e)
        {
            showSequence = true;
            SetStashSequenceLook();
        }

        private void SetCuesDMXLook()
        {
            cuesStripButton.BackColor = showDMX ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.ControlLight;
            dmxStripButton.BackColor = !showDMX ? System.Drawing.SystemColors.Control : System.Drawing.SystemColors.ControlLight;
            CuesShowHide(!showDMX);
            DMXShowHide(showDMX);
        }

        private void cuesStripButton_Click(object sender, EventArgs e)
        {
            showDMX = false;
            SetCuesDMXLook();

        }
        private void dmxStripButton_Click(object sender, EventArgs e)
        {
            showDMX = true;
            SetCuesDMXLook();
        }

        #region Data Table Updates
        public void dataChanged(string tableName, IEnumerable<BaseDataClass> changedRecords)
        {
            // UPDATE UI BASED ON WHAT OBJECT CHANGED
            // THIS ALLOWS US TO IGNORE CHANGES THAT DON"T NEED 
            // RELOADING THE UI
            if (tableName == "SHOW") { }
            if (tableName == "CUE")
            {
                // The cast through object only works if the records really are a List of that
                // type. Otherwise it throws InvalidCastException. A cue change refreshes the cue,
                // DMX and stash lists and the timeline.
                UpdateCuesListDataChanged((List<CueDataClass>)(object)changedRecords);
                UpdateDMXListDataChanged((List<CueDataClass>)(object)changedRecords);
                UpdateStashListData();
                SetupTimelineFromCues((List<CueDataClass>)(object)changedRecords, false);
            }
            if (tableName == "STASH") UpdateStashListDataChanged((List<StashItemDataClass>)(object)changedRecords);
            if (tableName == "SETTINGS") { }
        }
        #endregion

        private void mainSplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The script area is sized again every time the splitter moves.
            CalculateScriptSize();
        }

        private void dMXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DMXSequenceForm dmx = new DMXSequenceForm();
            dmx.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
