/*
 * Manages the music attached to the open show: enabling the music commands, importing a track,
 * editing its settings, removing it and drawing its waveform. AddMusic copies the chosen file into
 * the show's folder, renders the on-screen waveform, saves a fixed-size waveform image, uploads
 * when online, then records the duration and saves the show. DeleteMusic undoes this locally and,
 * when online, remotely. WaveImage and RenderWaveForm each open the track through
 * MusicManager.Manager only to read its total time before building the image, and AddMusic later
 * reads that same totalTime as the show's music duration.
 */
using Newtonsoft.Json;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using NAudio.Wave;
using System;
using System.IO;
using System.Timers;
using Task = System.Threading.Tasks.Task;
using System.Media;
using RestSharp;
using Microsoft.Reporting.WinForms;
using System.Threading;
using Google.Cloud.Firestore;
using Amazon.S3.Model;
using Amazon;
using System.Threading.Tasks;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using Timer = System.Timers.Timer;
using BrightIdeasSoftware;
using NAudio.Utils;
using ZalbeRel.DataModel;
using Amazon.S3.Transfer;
using DateTime = System.DateTime;
using TimeSpan = System.TimeSpan;
using ZalbeRel.DataSync;
using System.Collections.Concurrent;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Brings the music commands into step with the current show and playback state.
        /// </summary>
        void MusicLoad()
        {
            SetMusicControlsLook();
        }

        /// <summary>
        /// Add is offered only while the show has no music, and edit, delete and play only while it
        /// has some, so through these commands a show carries at most one track. With no show open,
        /// all eight are off.
        /// </summary>
        void SetMusicControlsLook()
        {
            if (currentShow != null)
            {
                addMusicStripButton.Enabled = !currentShow.HaveMusic;
                editMusicStripButton.Enabled = currentShow.HaveMusic;
                deleteMusicStripButton.Enabled = currentShow.HaveMusic;
                playStripButton.Enabled = currentShow.HaveMusic;

                addMusicMenuItem.Enabled = !currentShow.HaveMusic;
                musicSettingsMenuItem.Enabled = currentShow.HaveMusic;
                deleteMusicMenuItem.Enabled = currentShow.HaveMusic;
                playMusicMenuItem.Enabled = currentShow.HaveMusic;

            }
            else
            {
                addMusicStripButton.Enabled = false;
                editMusicStripButton.Enabled = false;
                deleteMusicStripButton.Enabled = false;
                playStripButton.Enabled = false;

                addMusicMenuItem.Enabled = false;
                musicSettingsMenuItem.Enabled = false;
                deleteMusicMenuItem.Enabled = false;
                playMusicMenuItem.Enabled = false;
            }
            // The play button doubles as pause: its image and tooltip follow showPlaying, and the
            // menu item copies them below so both read the same. Stop is enabled only while
            // playing.
            playStripButton.Image = showPlaying ? Properties.Resources.pause : Properties.Resources.play;
            playStripButton.ToolTipText = showPlaying ? "Pause" : "Play";
            stopStripButton.Enabled = showPlaying;

            playMusicMenuItem.Image = playStripButton.Image;
            playMusicMenuItem.Text = playStripButton.ToolTipText;
            stopMusicMenuItem.Enabled = showPlaying;

            // An empty cue goes into the open show, so with none open it cannot be added.
            addEmptyCueStripButton.Enabled = currentShow != null;
            addEmptyCueMenuItem.Enabled = currentShow != null;

        }

        void AddMusic()
        {
            // Nothing happens unless the user confirms the file dialog.
            if (openMusicFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // copy the selected file to the shows folder
                OnlineFileManager.copyFileForShow(openMusicFileDialog.FileName, currentShow);

                // Rendering first opens the copied track, which sets
                // MusicManager.Manager.totalTime; that value is stored as MusicDuration further
                // down.
                this.RenderWaveForm();

                // save off a waveform image to the shows folder
                Image waveimage = WaveImage(300, 10);
                // The stored image is always 300 pixels high at zoom 10, independent of the
                // on-screen zoom, so a 60-second track gives a 601-pixel-wide image.
                // Through a file stream, so that the path's backslashes are mapped under Mono as for the music file
                // (the image library takes a path as it is).
                using (FileStream imageFile = File.Create(OnlineFileManager.imagePathForShow(currentShow)))
                {
                    waveimage.Save(imageFile, System.Drawing.Imaging.ImageFormat.Png);
                }
                waveimage.Dispose();

                // MusicUploaded stays false when offline, marking the files as not yet on the
                // server; it becomes true only after the upload call returns.
                currentShow.MusicUploaded = false;
                if (DataSyncManager.Instance.internetAvailable)
                {
                    // upload the relevant files 
                    OnlineFileManager.Instance.uploadFilesForShow(currentShow);
                    currentShow.MusicUploaded = true;
                }

                // The duration is set before CalculateDuration so the show's length takes the new
                // track into account. The show is saved before the info panel and commands are
                // refreshed.
                currentShow.HaveMusic = true;
                currentShow.MusicDuration = MusicManager.Manager.totalTime;
                currentShow.RefreshMusicTimestamp();
                currentShow.CalculateDuration();
                DataSyncManager.Instance.SaveCurrentShow();
                SetShowInfoLook();

                this.SetMusicControlsLook();
            }
        }
   

        private void addMusicStripButton_Click(object sender, EventArgs e)
        {
            this.AddMusic();
        }

        void ShowMusicSettings()
        {
            // The using block disposes the dialog once it closes, whatever the result.
            using (MusicEntryForm mef = new MusicEntryForm())
            {
                mef.show = currentShow;
                // Hooks the main form's time-entry key handler to the music start box, so typing
                // there is handled as in the form's other time boxes.
                mef.musicStartTextBox.KeyPress += timeTextBox_KeyPress;
                if (mef.ShowDialog(this) == DialogResult.OK)
                {
                    // Show info is refreshed only on OK; a cancelled dialog leaves the panel as it
                    // was.
                    SetShowInfoLook();
                }
            }
        }

        private void musicStripButton_Click(object sender, EventArgs e)
        {
            this.ShowMusicSettings();
        }

        void DeleteMusic()
        {
            // The confirmation comes first; answering Yes on a show without music does nothing.
            if (MessageBox.Show("Remove the current music for this show?", "Remove Music", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (currentShow.HaveMusic)
                {
                    // Local copies are removed first, named by the show's RecID with .mp3 and
                    // .jpeg. The same names are then removed remotely when online; offline, only
                    // the local files go.
                    OnlineFileManager.deleteFile(currentShow.RecID + ".mp3");
                    OnlineFileManager.deleteFile(currentShow.RecID + ".jpeg");

                    if (DataSyncManager.Instance.internetAvailable)
                    {
                        OnlineFileManager.Instance.deleteFiles(new List<string> { currentShow.RecID + ".mp3", currentShow.RecID + ".jpeg" });
                    }

                    // The start offset is reset along with the duration, so a later track starts
                    // from zero.
                    currentShow.HaveMusic = false;
                    currentShow.MusicDuration = 0;
                    currentShow.MusicStart = 0;
                    currentShow.RefreshMusicTimestamp();
                    currentShow.CalculateDuration();
                    DataSyncManager.Instance.SaveCurrentShow();
                    SetShowInfoLook();

                    // clear out the wave form
                    cueContainer.SetWaveForm(null);
                    cueContainer.Refresh();

                    this.CalculateScriptSize();
                    this.SetMusicControlsLook();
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

        private void musicSettingsMenuItem_Click(object sender, EventArgs e)
        {
            ShowMusicSettings();
        }

        private void deleteMusicMenuItem_Click(object sender, EventArgs e)
        {
            DeleteMusic();
        }

        /// <summary>
        /// Builds a waveform bitmap for the current show's track, or returns null when the file is
        /// missing. Width is one pixel per 1/imageZoomLevel second, plus one: a 12.34-second track
        /// at zoom 10 gives round(123.4) + 1 = 124 pixels.
        /// </summary>
        private Image WaveImage(int height, int imageZoomLevel)
        {
            Image retVal = null;

            string songPath = OnlineFileManager.filePathForShow(currentShow);
            if (!File.Exists(songPath))
            {
                return retVal;
            }

            // The track is opened and shut down only to read its totalTime; the image itself is
            // built from the file path.
            MusicManager.Manager.PrepareAudio(songPath);

            MusicManager.Manager.ShutDownAudio();
            float songDuration = MusicManager.Manager.totalTime;
            int width = (int)Math.Round(songDuration * imageZoomLevel) + 1;

            return MusicManager.Manager.WaveImageFromFile(songPath, height, width);
        }

        private void RenderWaveForm()
        {
            string songPath = OnlineFileManager.filePathForShow(currentShow);

            if (!File.Exists(songPath))
            {
                return;
            }

            // As in WaveImage, opening the track refreshes totalTime before CalculateScriptSize
            // runs.
            MusicManager.Manager.PrepareAudio(songPath);

            MusicManager.Manager.ShutDownAudio();
            float songDuration = MusicManager.Manager.totalTime;
            int width = (int)Math.Round(songDuration * zoomLevel) + 1;

            CalculateScriptSize();
            // The image is built and handed to the cue container on that control's thread through
            // Invoke. Its height follows the container and its width the on-screen zoomLevel, and
            // the result is kept in waveImage.
            cueContainer.Invoke((MethodInvoker)delegate 
            {
                waveImage = WaveImage(cueContainer.Height, zoomLevel);
                cueContainer.SetWaveForm(waveImage);
            });
        }
    }
}
