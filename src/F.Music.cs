/*
 * Manages the current show's music track. Adding music copies the chosen file into local storage
 * and renders a waveform for the cue timeline. It also saves a JPEG preview, uploads the files
 * when online, and records the music flags and duration on the show before saving it. Deleting
 * music removes the local and online file, zeroes those fields and clears the waveform.
 * SetMusicControlsLook keeps toolbar and menu state in step with `currentShow.HaveMusic` and the
 * `playing` flag. WaveImage and RenderWaveForm each open the file through MusicManager only to
 * read `totalTime`, then derive image width from duration and zoom.
 */
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using ZalbeRel.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalbeRel.Helpers;

namespace ZalbeRel
{
    public partial class F : Form
    {

        //Methods
        private void MusicLoad()
        {
            // Load only sets the enabled state of the music commands; no audio is opened here.
            SetMusicControlsLook();
        }

        private void SetMusicControlsLook()
        {
            // With a show selected, add is enabled only while the show has no music, and
            // delete/play only while it has some; with no show, every music command is disabled.
            if (currentShow != null)
            {
                addMusicStripButton.Enabled = !currentShow.HaveMusic;
                deleteMusicStripButton.Enabled = currentShow.HaveMusic;
                playStripButton.Enabled = currentShow.HaveMusic;
                addMusicMenuItem.Enabled = !currentShow.HaveMusic;
                deleteMusicMenuItem.Enabled = currentShow.HaveMusic;
                playMusicMenuItem.Enabled = currentShow.HaveMusic;
            }
            else
            {
                addMusicStripButton.Enabled = false;
                deleteMusicStripButton.Enabled = false;
                playStripButton.Enabled = false;
                addMusicMenuItem.Enabled = false;
                deleteMusicMenuItem.Enabled = false;
                playMusicMenuItem.Enabled = false;
            }
            // The play control doubles as pause. Its image and text follow `playing` whether or
            // not a show is selected. The menu item copies the button's image and tooltip so the
            // two always match, and stop is usable only while playing.
            playStripButton.Image = playing ? Resources.pause : Resources.play;
            playStripButton.ToolTipText = playing ? "Pause" : "Play";
            stopStripButton.Enabled = playing;
            playMusicMenuItem.Image = playStripButton.Image;
            playMusicMenuItem.Text = playStripButton.ToolTipText;
            stopMusicMenuItem.Enabled = playing;
        }

        private void AddMusic()
        {
            // Only an OK result changes anything; cancelling the dialog leaves the show untouched.
            if (openMusicFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The copy must come first, because RenderWaveForm and WaveImage look the file up
                // through `filePathForShow` and return early if it does not exist.
                OnlineFileManager.copyFileForShow(openMusicFileDialog.FileName, currentShow);
                RenderWaveForm();
                //save waveimage
                Image wi = WaveImage(300, 10);
                // A 300 px high preview at 10 px per second of audio; a 12.4 s track gives
                // round(124) + 1 = 125 px width. It is written as JPEG to the show's image path
                // and disposed right away.
                wi.Save(OnlineFileManager.imagePathForShow(currentShow), System.Drawing.Imaging.ImageFormat.Jpeg);
                wi.Dispose();
                // The flag is cleared first and set back to true only after the upload call
                // returns in the online branch, so an offline add stays marked as not uploaded.
                currentShow.MusicUploaded = false;
                //if we have connection, upload file for show
                if (DataSyncManager.Instance.internetAvailable)
                {
                    OnlineFileManager.Instance.uploadFilesForShow(currentShow);
                    currentShow.MusicUploaded = true;
                }
                currentShow.HaveMusic = true;
                // `totalTime` still holds the length read by the PrepareAudio calls made for this
                // file in RenderWaveForm and WaveImage. The timestamp and show duration are
                // recalculated only after `HaveMusic` and the duration are set, and then the show
                // is saved.
                currentShow.MusicDuration = MusicManager.Manager.totalTime;
                currentShow.RefreshMusicTimestamp();
                currentShow.CalculateDuration();
                DataSyncManager.Instance.SaveCurrentShow();
                // Refreshing the controls here disables add and enables delete/play now that the
                // show has music.
                SetMusicControlsLook();
            }
        }

        private void addMusicStripButton_Click(object sender, EventArgs e)
        {
            AddMusic();
        }

        private void DeleteMusic()
        {
            // Confirmation comes before the `HaveMusic` check, so answering No or having no music
            // both leave everything unchanged.
            if (MessageBox.Show("Remove the current music for this show?", "Remove Music", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (currentShow.HaveMusic)
                {
                    // The music file is named by the show's `RecID` plus ".mp3", both locally and
                    // in the online delete list.
                    OnlineFileManager.deleteFile(currentShow.RecID + ".mp3");
                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        OnlineFileManager.Instance.deleteFiles(new List<string>() { currentShow.RecID + ".mp3" });
                    }
                    currentShow.HaveMusic = false;
                    // A zero music duration feeds CalculateDuration so the show's length no longer
                    // counts the removed track.
                    currentShow.MusicDuration = 0F;
                    currentShow.RefreshMusicTimestamp();
                    currentShow.CalculateDuration();
                    DataSyncManager.Instance.SaveCurrentShow();
                    // Passing null clears the waveform from the cue container, and the script size
                    // is then recalculated without it.
                    cueContainer.SetWaveForm(null);
                    CalculateScriptSize();
                    SetMusicControlsLook();
                }
            }
        }

        private void deleteMusicStripButton_Click(object sender, EventArgs e)
        {
            DeleteMusic();
        }

        private void addMusicMenuItem_Click(object sender, EventArgs e)
        {
            AddMusic();
        }

        private void deleteMusicMenuItem_Click(object sender, EventArgs e)
        {
            DeleteMusic();
        }

        private Image WaveImage(int height, int imageZoomLevel)
        {
            // Returns null when the show has no local music file.
            string mp3Path = OnlineFileManager.filePathForShow(currentShow);
            if (!File.Exists(mp3Path))
                return null;

            // The audio is prepared and shut down immediately only so that `totalTime` holds this
            // file's length.
            MusicManager.Manager.PrepareAudio(mp3Path);
            MusicManager.Manager.ShutDownAudio();
            float actualTime = MusicManager.Manager.totalTime;
            // Width is one pixel per zoom step per second plus one; 10 s at zoom 10 gives
            // round(100) + 1 = 101 px.
            int width = (int)Math.Round(actualTime * imageZoomLevel) + 1;
            return MusicManager.Manager.WaveImageFromFile(mp3Path, height, width);
        }

        private void RenderWaveForm()
        {
            string mp3Path = OnlineFileManager.filePathForShow(currentShow);
            if (!File.Exists(mp3Path))
                return;

            MusicManager.Manager.PrepareAudio(mp3Path);
            MusicManager.Manager.ShutDownAudio();
            float actualTime = MusicManager.Manager.totalTime;
            int width = (int)Math.Round(actualTime * zoomLevel) + 1;
            // Script size is recalculated before the image is built. The image is then created and
            // handed to the cue container inside Invoke, on that control's thread, with height
            // matching the container. The result is also kept in `waveImage`.
            CalculateScriptSize();
            cueContainer.Invoke((MethodInvoker)delegate ()
            {
                waveImage = WaveImage(cueContainer.Height, zoomLevel);
                cueContainer.SetWaveForm(waveImage);
            });
        }

    }
}
