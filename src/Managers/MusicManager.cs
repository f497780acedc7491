/*
 * Plays a single audio file through NAudio and renders a waveform image of a file. PrepareAudio
 * opens the file and the output device once, and PlayPause and Stop drive playback. The
 * PlaybackStopped handler disposes both, so PrepareAudio must be called again after playback ends
 * or is stopped.
 */
using NAudio.Wave;
using System;

using System.IO;
using System.Drawing;

namespace ZalbeRel.Managers
{
    public class MusicManager : BaseClass
    {
        WaveOutEvent outputDevice;
        AudioFileReader audioFile;
        TimeSpan audioTotalTime;
        /// <summary>
        /// Length in seconds of the last prepared file; ShutDownAudio does not reset it.
        /// </summary>
        public float totalTime => Convert.ToSingle(audioTotalTime.TotalSeconds);

        public void PrepareAudio(String filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            // An already open reader is kept, so a different path has no effect until
            // ShutDownAudio has cleared it.
            if (audioFile == null)
            {
                audioFile = new AudioFileReader(filePath);
                audioTotalTime = audioFile.TotalTime;
            }
            if (outputDevice == null)
            {
                outputDevice = new WaveOutEvent();
                outputDevice.Init(audioFile);
                outputDevice.PlaybackStopped += OnPlaybackStopped;
            }
        }

        public void ShutDownAudio()
        {
            if (outputDevice != null)
            {
                outputDevice.Dispose();
                outputDevice = null;
            }
            if (audioFile != null)
            {
                audioFile.Dispose();
                audioFile = null;
            }
        }
        private bool playing = false;
        public bool PlayPause()
        {
            if (outputDevice != null)
            {
                if (playing)
                {
                    outputDevice.Pause();
                }
                else
                {
                    outputDevice.Play();
                }
            }
            // The flag flips even when no device is prepared, and the new state is returned.
            playing = !playing;
            return playing;
        }

        public void SetCurrentTime(double currentTime)
        {
            // Needs a prepared file; after ShutDownAudio audioFile is null.
            audioFile.CurrentTime = TimeSpan.FromSeconds(currentTime);
        }

        public void Stop()
        {
            playing = false;
            if (outputDevice != null)
            {
                // WaveOutEvent.Stop raises PlaybackStopped, which runs ShutDownAudio.
                outputDevice.Stop();
            }
        }

        void OnPlaybackStopped(object sender, StoppedEventArgs args)
        {
            ShutDownAudio();
        }

        public Image WaveImageFromFile(String filePath, int height, int width)
        {
            var peakProvider = new WaveFormRendererLib.AveragePeakProvider(4);
            var settings = new WaveFormRendererLib.StandardWaveFormRendererSettings();
            settings.BackgroundColor = Color.Black;
            settings.TopPeakPen = Pens.Peru;
            settings.BottomPeakPen = Pens.Maroon;
            // Only the width comes from the arguments; the upper and lower peak areas share one
            // fixed height.
            settings.Width = width;
            settings.TopHeight = 64;
            settings.BottomHeight = settings.TopHeight;

            var renderer = new WaveFormRendererLib.WaveFormRenderer();
            return renderer.Render(filePath, peakProvider, settings);
        }

        public static readonly MusicManager Manager = new MusicManager();
    }
}
