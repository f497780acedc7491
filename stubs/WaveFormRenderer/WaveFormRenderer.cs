// Stands in for WaveFormRendererLib (NAudio's waveform-drawing sample, not a package here).
// Reads the file's samples through NAudio and draws, for each pixel column, the peak of that
// column's samples above and below the middle line with the settings given.
using System;
using System.Drawing;
using NAudio.Wave;

namespace WaveFormRendererLib
{
    public interface IPeakProvider
    {
        // The top and bottom peak (0 to 1) of one pixel column's samples.
        void GetPeak(float[] samples, int count, out float top, out float bottom);
    }

    public class AveragePeakProvider : IPeakProvider
    {
        readonly int blockSize;

        /// <summary>
        /// The library's AveragePeakProvider takes a scale factor for the average, but this stub
        /// takes a block length in samples. Its peak is the loudest block average, capped at 1.
        /// </summary>
        public AveragePeakProvider(int blockSize)
        {
            this.blockSize = blockSize;
        }

        // The loudest average level of blockSize consecutive samples, drawn the same above and below.
        public void GetPeak(float[] samples, int count, out float top, out float bottom)
        {
            float peak = 0;
            for (int start = 0; start < count; start += blockSize)
            {
                int end = Math.Min(count, start + blockSize);
                float sum = 0;
                for (int i = start; i < end; i++)
                {
                    sum += Math.Abs(samples[i]);
                }
                peak = Math.Max(peak, sum / (end - start));
            }
            top = Math.Min(1, peak);
            bottom = top;
        }
    }

    public class WaveFormRendererSettings
    {
        public int Width { get; set; }
        public int TopHeight { get; set; }
        public int BottomHeight { get; set; }
        public Color BackgroundColor { get; set; }
        public Pen TopPeakPen { get; set; }
        public Pen BottomPeakPen { get; set; }
    }

    /// <summary>
    /// The body is empty here, so the caller must set every size, color and pen. The library's
    /// class fills in default sizes and pens.
    /// </summary>
    public class StandardWaveFormRendererSettings : WaveFormRendererSettings
    {
    }

    public class WaveFormRenderer
    {
        public Image Render(string selectedFile, IPeakProvider peakProvider, WaveFormRendererSettings settings)
        {
            using (AudioFileReader reader = new AudioFileReader(selectedFile))
            {
                int channels = reader.WaveFormat.Channels;
                long frames = reader.Length / reader.WaveFormat.BlockAlign;
                float[] samples = new float[Math.Max(1, frames / settings.Width) * channels];

                Bitmap image = new Bitmap(settings.Width, settings.TopHeight + settings.BottomHeight);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(settings.BackgroundColor);
                    int middle = settings.TopHeight;
                    for (int x = 0; x < settings.Width; x++)
                    {
                        int read = 0;
                        int n;
                        while (read < samples.Length && (n = reader.Read(samples, read, samples.Length - read)) > 0)
                        {
                            read += n;
                        }
                        if (read == 0)
                        {
                            break;
                        }
                        peakProvider.GetPeak(samples, read, out float top, out float bottom);
                        graphics.DrawLine(settings.TopPeakPen, x, middle, x, middle - top * settings.TopHeight);
                        graphics.DrawLine(settings.BottomPeakPen, x, middle, x, middle + bottom * settings.BottomHeight);
                    }
                }
                return image;
            }
        }
    }
}
