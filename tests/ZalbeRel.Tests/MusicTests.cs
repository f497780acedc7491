using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using NAudio.Wave;
using Xunit;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// A show's music through MusicManager with the sound device stand-in, which plays silently at
    /// real pace. The music is kept as Music\&lt;RecID&gt;.mp3 whatever its kind: a 2 s MP3 (read
    /// through NLayer) or a WAV made here.
    /// </summary>
    public class MusicTests : IDisposable
    {
        private readonly MusicManager music = MusicManager.Manager;
        private readonly ShowDataClass show = new ShowDataClass() { RecID = Guid.NewGuid().ToString() };
        internal static readonly string mp3 = Path.Combine(Path.GetDirectoryName(typeof(MusicTests).Assembly.Location), "Music", "tone.mp3");

        public MusicTests()
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZalbeRel", "Music"));
        }

        public void Dispose()
        {
            // Shut down first, so that Stop (which clears the play state) finds no device and raises no
            // PlaybackStopped: here that event runs on a pool thread, not on the window's thread as in
            // the program, and its ShutDownAudio would race with the next test's PrepareAudio.
            music.ShutDownAudio();
            music.Stop();
        }

        private string AddMusic(string sourcePath)
        {
            OnlineFileManager.copyFileForShow(sourcePath, show);
            string songPath = OnlineFileManager.filePathForShow(show);
            music.PrepareAudio(songPath);
            return songPath;
        }

        private static string Wav(double seconds)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wav");
            using (WaveFileWriter writer = new WaveFileWriter(path, new WaveFormat(44100, 16, 1)))
            {
                for (int i = 0; i < 44100 * seconds; i++)
                {
                    writer.WriteSample(0.5f * (float)Math.Sin(i * 2 * Math.PI * 440 / 44100));
                }
            }
            return path;
        }

        // The music reader, null once the audio is shut down.
        private WaveStream AudioFile()
        {
            return (WaveStream)typeof(MusicManager).GetField("audioFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(music);
        }

        private double Position()
        {
            return AudioFile().CurrentTime.TotalSeconds;
        }

        [Fact]
        public void TheShowsOwnMusicFileChosenAgainIsKept()
        {
            string songPath = AddMusic(mp3);
            music.ShutDownAudio();
            byte[] song = File.ReadAllBytes(songPath);

            OnlineFileManager.copyFileForShow(songPath, show);
            Assert.Equal(song, File.ReadAllBytes(songPath));
        }

        [Fact]
        public void AddedMusicGivesItsLengthAndWaveform()
        {
            // As MainForm.WaveImage: prepare to read the length, shut down, render at zoom 10.
            string songPath = AddMusic(mp3);
            music.ShutDownAudio();
            Assert.InRange(music.totalTime, 1.95, 2.15);
            int width = (int)Math.Round(music.totalTime * 10) + 1;

            Bitmap image = (Bitmap)music.WaveImageFromFile(songPath, 300, width);

            Assert.Equal(new Size(width, 128), image.Size);
            Assert.Equal(Color.Peru.ToArgb(), image.GetPixel(width / 2, 60).ToArgb());
            Assert.Equal(Color.Maroon.ToArgb(), image.GetPixel(width / 2, 68).ToArgb());
            // The tone's peaks stay below full scale, so the top rows keep the background.
            Assert.Equal(Color.Black.ToArgb(), image.GetPixel(width / 2, 10).ToArgb());
        }

        [Fact]
        public void PlayAndPauseFollowThePlaybackPace()
        {
            AddMusic(Wav(3));
            Assert.Equal(3, music.totalTime, 2);

            Assert.True(music.PlayPause());
            Thread.Sleep(600);
            Assert.False(music.PlayPause());
            double paused = Position();
            Assert.InRange(paused, 0.4, 1.0);
            Thread.Sleep(300);
            Assert.Equal(paused, Position());

            Assert.True(music.PlayPause());
            Thread.Sleep(300);
            Assert.InRange(Position(), paused + 0.15, paused + 0.7);
        }

        [Fact]
        public void ScrubbingMovesTheMusicPosition()
        {
            AddMusic(mp3);
            // MP3 is positioned on a whole frame (26 ms) at or before the time.
            music.SetCurrentTime(1.2);
            Assert.InRange(Position(), 1.17, 1.2);

            music.PlayPause();
            Thread.Sleep(300);
            Assert.InRange(Position(), 1.35, 1.8);
            music.SetCurrentTime(0.2);
            Thread.Sleep(100);
            Assert.InRange(Position(), 0.2, 0.5);
        }

        [Fact]
        public void StopAndTheEndOfTheMusicShutTheAudioDown()
        {
            string songPath = AddMusic(Wav(1));
            music.PlayPause();
            music.Stop();
            // PlaybackStopped shuts the audio down on another thread here, so only the reader field is
            // watched: reading the reader's position could meet it while it is being disposed.
            Assert.True(SpinWait.SpinUntil(() => AudioFile() == null, 2000));

            // Stop cleared the play state, so the next PlayPause plays again, here to the end.
            music.PrepareAudio(songPath);
            music.SetCurrentTime(0.8);
            Assert.True(music.PlayPause());
            Assert.True(SpinWait.SpinUntil(() => AudioFile() == null, 2000));
        }
    }
}
