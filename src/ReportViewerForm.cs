using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace ZalbeRel
{
    /// <summary>
    /// Shows one report: the embedded .rdlc named by reportResource, with reportRows bound to the
    /// data set named by reportDataSource and the given parameters (the module label report has none).
    /// </summary>
    public partial class ReportViewerForm : Form
    {
        public string reportTitle;
        public string reportDataSource;
        public string reportResource;
        public ReportParameter[] parameters;
        public List<object> reportRows;

        public ReportViewerForm()
        {
            InitializeComponent();
        }

        private void ReportViewerForm_Load(object sender, EventArgs e)
        {
            this.Text = reportTitle;

            reportViewer.LocalReport.ReportEmbeddedResource = reportResource;
            reportViewer.LocalReport.DataSources.Clear();
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource(reportDataSource, reportRows));
            if (parameters != null)
            {
                reportViewer.LocalReport.SetParameters(parameters);
            }
            reportViewer.RefreshReport();
        }
    }
}
