// Stands in for NAudio's AudioFileReader, whose MP3 reading needs Windows' ACM.
// Gives the file's samples as 32-bit floats: MP3 decoded through NLayer, WAV and AIFF read by NAudio's
// own readers. The kind is taken from the file's first bytes, because a show's music is always kept
// under a .mp3 name. Declared under NAudio's own name so it takes the place of NAudio's type inside
// ZalbeRel (compiler warning CS0436).
using System;
using System.IO;
using System.Text;
using NAudio.Wave.SampleProviders;
using NLayer;

namespace NAudio.Wave
{
    public class AudioFileReader : WaveStream, ISampleProvider
    {
        readonly object lockObject = new object();
        MpegFile mpegFile;
        WaveStream readerStream;
        ISampleProvider sampleChannel;
        readonly WaveFormat waveFormat;
        float[] sampleBuffer = new float[0];

        public AudioFileReader(string fileName)
        {
            byte[] header = new byte[4];
            using (FileStream file = File.OpenRead(fileName))
            {
                file.Read(header, 0, header.Length);
            }
            string kind = Encoding.ASCII.GetString(header);
            if (kind == "RIFF")
            {
                readerStream = new WaveFileReader(fileName);
            }
            else if (kind == "FORM")
            {
                readerStream = new AiffFileReader(fileName);
            }

            if (readerStream != null)
            {
                // An extensible WAV header (as for 24/32-bit or multichannel files) holds plain PCM or
                // float samples; the first bytes of its sub-format give which (3 = IEEE float).
                WaveFormat format = readerStream.WaveFormat;
                if (format.Encoding == WaveFormatEncoding.Extensible && format is WaveFormatExtraData extensible)
                {
                    WaveFormat plainFormat = extensible.ExtraData[6] == 3
                        ? WaveFormat.CreateIeeeFloatWaveFormat(format.SampleRate, format.Channels)
                        : new WaveFormat(format.SampleRate, format.BitsPerSample, format.Channels);
                    readerStream = new RawSourceWaveStream(readerStream, plainFormat);
                }
                sampleChannel = new SampleChannel(readerStream, false);
                waveFormat = sampleChannel.WaveFormat;
            }
            else
            {
                mpegFile = new MpegFile(fileName);
                waveFormat = WaveFormat.CreateIeeeFloatWaveFormat(mpegFile.SampleRate, mpegFile.Channels);
            }
        }

        public override WaveFormat WaveFormat => waveFormat;

        public override long Length
        {
            get
            {
                if (mpegFile != null)
                {
                    return mpegFile.Length;
                }
                return readerStream.Length / readerStream.BlockAlign * waveFormat.BlockAlign;
            }
        }

        public override long Position
        {
            get
            {
                lock (lockObject)
                {
                    if (mpegFile != null)
                    {
                        return mpegFile.Position;
                    }
                    return readerStream.Position / readerStream.BlockAlign * waveFormat.BlockAlign;
                }
            }
            set
            {
                lock (lockObject)
                {
                    // whole sample frames within the file
                    long frame = Math.Max(0, Math.Min(value, Length)) / waveFormat.BlockAlign;
                    if (mpegFile != null)
                    {
                        mpegFile.Position = frame * waveFormat.BlockAlign;
                    }
                    else
                    {
                        readerStream.Position = frame * readerStream.BlockAlign;
                    }
                }
            }
        }

        public int Read(float[] buffer, int offset, int count)
        {
            lock (lockObject)
            {
                if (mpegFile != null)
                {
                    return mpegFile.ReadSamples(buffer, offset, count);
                }
                return sampleChannel.Read(buffer, offset, count);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (lockObject)
            {
                int samples = count / sizeof(float);
                if (sampleBuffer.Length < samples)
                {
                    sampleBuffer = new float[samples];
                }
                int read = Read(sampleBuffer, 0, samples);
                Buffer.BlockCopy(sampleBuffer, 0, buffer, offset, read * sizeof(float));
                return read * sizeof(float);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (lockObject)
                {
                    mpegFile?.Dispose();
                    readerStream?.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
