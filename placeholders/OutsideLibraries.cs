// PLACEHOLDER (compile-only skeleton, to be replaced): ReportViewer, WaveFormRendererLib
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter { public ReportParameter(string name, string value) { } }
}
namespace WaveFormRendererLib
{
    public interface IPeakProvider { }
    public class MaxPeakProvider : IPeakProvider { }
    public class AveragePeakProvider : IPeakProvider { public AveragePeakProvider(int blockSize) { } }
    public class WaveFormRendererSettings
    {
        public int Width { get; set; }
        public int TopHeight { get; set; }
        public int BottomHeight { get; set; }
        public Color BackgroundColor { get; set; }
        public Pen TopPeakPen { get; set; }
        public Pen BottomPeakPen { get; set; }
    }
    public class StandardWaveFormRendererSettings : WaveFormRendererSettings { }
    public class WaveFormRenderer { public Image Render(string selectedFile, IPeakProvider peakProvider, WaveFormRendererSettings settings) { throw new NotImplementedException(); } }
}
