// Stands in for a PDF viewer control (no PDF renderer is served here): a read-only text box showing the
// document's text page by page, read through the PdfPig package; pictures, fonts and layout are not drawn.
using System.Text;
using System.Windows.Forms;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace PdfViewer
{
    public class PdfViewer : TextBox
    {
        public PdfViewer()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Vertical;
        }

        public void LoadDocument(string path)
        {
            StringBuilder text = new StringBuilder();
            using (PdfDocument document = PdfDocument.Open(path))
            {
                foreach (Page page in document.GetPages())
                {
                    text.Append(ContentOrderTextExtractor.GetText(page).Replace("\n", "\r\n")).Append("\r\n\r\n");
                }
            }
            Text = text.ToString();
        }
    }
}
