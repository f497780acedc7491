// Stands in for a PDF viewer control (no PDF renderer is served here). Shows the text of a PDF
// whose page contents are stored uncompressed, one line per text-showing operator, in a read-only
// text box; pictures, fonts and layout are not drawn.
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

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
            string pdf = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(path));
            StringBuilder text = new StringBuilder();
            foreach (Match stream in Regex.Matches(pdf, @"stream\r?\n(.*?)endstream", RegexOptions.Singleline))
            {
                foreach (Match show in Regex.Matches(stream.Groups[1].Value, @"\(((?:\\.|[^\\)])*)\)\s*(?:Tj|')"))
                {
                    text.Append(Regex.Replace(show.Groups[1].Value, @"\\(.)", "$1")).Append("\r\n");
                }
            }
            Text = text.ToString();
        }
    }
}
