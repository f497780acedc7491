using System;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;

namespace ZalbeRel
{
    /// <summary>
    /// The music settings of a show: the show time at which its music starts (MusicStart, in
    /// seconds), saved with the show on OK.
    /// </summary>
    public partial class MusicEntryForm : Form
    {
        public ShowDataClass show;

        public MusicEntryForm()
        {
            InitializeComponent();
        }

        private void MusicEntryForm_Load(object sender, EventArgs e)
        {
            musicLengthValueLabel.Text = TimeDateClass.TimeAsString(show.MusicDuration, false);
            musicStartTextBox.Text = TimeDateClass.TimeAsString(show.MusicStart, false);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Empty text counts as zero, as in the cue entry's time fields.
            string text = musicStartTextBox.Text.Length == 0 ? "0" : musicStartTextBox.Text;
            show.MusicStart = TimeDateClass.TimeStringToSeconds(text);
            show.CalculateDuration();
            DataSyncManager.Instance.SaveCurrentShow();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
