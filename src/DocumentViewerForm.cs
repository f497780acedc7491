/*
 * Displays a document in a PdfViewer control that fills the window; documentPath must be set
 * before the form loads, because the Load handler passes it to LoadDocument.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeRel
{
    /// <summary>
    /// Shows the document at documentPath, set by the caller before Show.
    /// </summary>
    public class DocumentViewerForm : Form
    {
        public string documentPath;
        private PdfViewer.PdfViewer documentViewer = new PdfViewer.PdfViewer();

        public DocumentViewerForm()
        {
            InitializeComponent();
        }

        private void DocumentViewerForm_Load(object sender, EventArgs e)
        {
            documentViewer.LoadDocument(documentPath);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.documentViewer.Dock = DockStyle.Fill;
            this.documentViewer.Font = new Font(FontFamily.GenericSansSerif, 10F);
            this.Controls.Add(this.documentViewer);
            this.ClientSize = new Size(700, 800);
            this.Text = "Document";
            this.Load += new EventHandler(this.DocumentViewerForm_Load);
            this.ResumeLayout(false);
        }
    }
}
