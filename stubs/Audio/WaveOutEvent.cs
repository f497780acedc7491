// Stands in for NAudio's WaveOutEvent (the sound device), which needs Windows' winmm.
// A plain device: it plays nothing, but pulls the samples from its provider at playback pace and
// discards them, so the reader's position moves in real time and PlaybackStopped comes as from a
// device (at the end of the samples or after Stop). Declared under NAudio's own name so it takes
// the place of NAudio's type inside ZalbeRel (compiler warning CS0436).
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOutEvent : IDisposable
    {
        IWaveProvider waveProvider;
        Thread playbackThread;
        volatile PlaybackState playbackState = PlaybackState.Stopped;
        readonly object stateLock = new object();
        // Like a device, PlaybackStopped is raised on the thread that created it when that thread
        // has a synchronization context (the window's thread).
        readonly SynchronizationContext syncContext = SynchronizationContext.Current;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider)
        {
            this.waveProvider = waveProvider;
        }

        public void Play()
        {
            if (playbackState == PlaybackState.Playing)
            {
                return;
            }
            playbackState = PlaybackState.Playing;
            playbackThread = new Thread(PlaybackThread) { IsBackground = true };
            playbackThread.Start();
        }

        public void Pause()
        {
            if (playbackState == PlaybackState.Playing)
            {
                playbackState = PlaybackState.Paused;
                WaitForPlaybackThread();
            }
        }

        public void Stop()
        {
            lock (stateLock)
            {
                if (playbackState == PlaybackState.Stopped)
                {
                    return;
                }
                playbackState = PlaybackState.Stopped;
            }
            WaitForPlaybackThread();
            RaisePlaybackStopped();
        }

        public void Dispose()
        {
            playbackState = PlaybackState.Stopped;
            WaitForPlaybackThread();
        }

        void WaitForPlaybackThread()
        {
            Thread thread = playbackThread;
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
        }

        void PlaybackThread()
        {
            WaveFormat format = waveProvider.WaveFormat;
            // 20 ms of whole sample frames per read
            int bufferSize = Math.Max(1, format.AverageBytesPerSecond / 50 / format.BlockAlign) * format.BlockAlign;
            byte[] buffer = new byte[bufferSize];
            Stopwatch clock = Stopwatch.StartNew();
            long bytesPlayed = 0;
            while (playbackState == PlaybackState.Playing)
            {
                int read = waveProvider.Read(buffer, 0, buffer.Length);
                if (read == 0)
                {
                    lock (stateLock)
                    {
                        if (playbackState != PlaybackState.Playing)
                        {
                            return;
                        }
                        playbackState = PlaybackState.Stopped;
                    }
                    RaisePlaybackStopped();
                    return;
                }
                bytesPlayed += read;
                // wait until the samples read so far would have been heard
                long dueMilliseconds = bytesPlayed * 1000 / format.AverageBytesPerSecond;
                while (playbackState == PlaybackState.Playing && clock.ElapsedMilliseconds < dueMilliseconds)
                {
                    Thread.Sleep(5);
                }
            }
        }

        void RaisePlaybackStopped()
        {
            EventHandler<StoppedEventArgs> handler = PlaybackStopped;
            if (handler == null)
            {
                return;
            }
            if (syncContext == null)
            {
                handler(this, new StoppedEventArgs());
            }
            else
            {
                syncContext.Post(state => handler(this, new StoppedEventArgs()), null);
            }
        }
    }
}
