// Stands in for Microsoft.Reporting.WinForms (the ReportViewer report renderer, not served here).
// A plain viewer: LocalReport loads the embedded .rdlc report definition, and RefreshReport shows the
// parameter values, the report's text boxes, each table's rows of its data set in the table's columns
// (leaving out the columns whose Hidden expression is true), and each list as one box per row.
// Expressions understood: =Fields!X.Value, =Parameters!X.Value and "text", joined with &.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter
    {
        public string Name { get; }
        public string Value { get; }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class ReportDataSource
    {
        public string Name { get; }
        public object Value { get; }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class LocalReport
    {
        // Name of a resource embedded in the program (this stand-in is compiled into it).
        public string ReportEmbeddedResource { get; set; }
        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        internal List<ReportParameter> parameters = new List<ReportParameter>();

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                this.parameters.RemoveAll(p => p.Name == parameter.Name);
                this.parameters.Add(parameter);
            }
        }

        internal XDocument LoadDefinition()
        {
            using (Stream stream = typeof(LocalReport).Assembly.GetManifestResourceStream(ReportEmbeddedResource))
            {
                if (stream == null)
                {
                    throw new FileNotFoundException("Report definition not found: " + ReportEmbeddedResource);
                }
                return XDocument.Load(stream);
            }
        }
    }

    public class ReportViewer : UserControl
    {
        public LocalReport LocalReport { get; } = new LocalReport();

        XNamespace ns;
        // field name -> data field (row property), per data set
        Dictionary<string, Dictionary<string, string>> dataSetFields;

        /// <summary>
        /// RefreshReport here reads the definition and builds plain WinForms controls at once on
        /// the calling thread, with no paging, toolbar or export, unlike the ReportViewer control,
        /// which processes and renders the report in the background.
        /// </summary>
        public void RefreshReport()
        {
            XDocument definition = LocalReport.LoadDefinition();
            ns = definition.Root.Name.Namespace;
            dataSetFields = new Dictionary<string, Dictionary<string, string>>();
            foreach (XElement dataSet in definition.Root.Descendants(ns + "DataSet"))
            {
                dataSetFields[(string)dataSet.Attribute("Name")] = dataSet.Descendants(ns + "Field")
                    .ToDictionary(field => (string)field.Attribute("Name"), field => (string)field.Element(ns + "DataField"));
            }

            TableLayoutPanel page = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, AutoScroll = true };
            if (LocalReport.parameters.Count > 0)
            {
                AddToPage(page, new Label
                {
                    AutoSize = true,
                    Padding = new Padding(4),
                    Text = string.Join("   ", LocalReport.parameters.Select(p => p.Name + ": " + p.Value))
                }, false);
            }
            foreach (XElement item in definition.Root.Element(ns + "Body").Element(ns + "ReportItems").Elements())
            {
                if (item.Name == ns + "Textbox")
                {
                    AddToPage(page, new Label
                    {
                        AutoSize = true,
                        Padding = new Padding(4),
                        Font = new Font(Font.FontFamily, 12, FontStyle.Bold),
                        Text = Evaluate((string)item.Element(ns + "Value"), null, null)
                    }, false);
                }
                else if (item.Name == ns + "Table")
                {
                    AddToPage(page, ShowTable(item), true);
                }
                else if (item.Name == ns + "List")
                {
                    AddToPage(page, ShowList(item), true);
                }
            }

            Controls.Clear();
            Controls.Add(page);
        }

        void AddToPage(TableLayoutPanel page, Control control, bool fill)
        {
            page.RowStyles.Add(fill ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize));
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control, 0, page.RowCount++);
        }

        Control ShowTable(XElement table)
        {
            string dataSetName = (string)table.Element(ns + "DataSetName");
            List<XElement> columns = table.Element(ns + "TableColumns").Elements(ns + "TableColumn").ToList();
            List<string> headers = CellValues(table.Element(ns + "Header"));
            List<string> details = CellValues(table.Element(ns + "Details"));

            List<int> shown = new List<int>();
            for (int i = 0; i < columns.Count; i++)
            {
                string hidden = (string)columns[i].Element(ns + "Visibility")?.Element(ns + "Hidden");
                if (hidden == null || !bool.TryParse(Evaluate(hidden, null, null), out bool isHidden) || !isHidden)
                {
                    shown.Add(i);
                }
            }

            ListView listView = new ListView { View = View.Details, FullRowSelect = true, GridLines = true };
            foreach (int i in shown)
            {
                listView.Columns.Add(Evaluate(headers[i], null, null), 100);
            }
            foreach (object row in Rows(dataSetName))
            {
                listView.Items.Add(new ListViewItem(shown.Select(i => Evaluate(details[i], dataSetName, row)).ToArray()));
            }
            return listView;
        }

        Control ShowList(XElement list)
        {
            string dataSetName = (string)list.Element(ns + "DataSetName");
            List<string> lines = list.Element(ns + "ReportItems").Elements(ns + "Textbox").Select(box => (string)box.Element(ns + "Value")).ToList();

            FlowLayoutPanel boxes = new FlowLayoutPanel { AutoScroll = true };
            foreach (object row in Rows(dataSetName))
            {
                boxes.Controls.Add(new Label
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    // 2.5 x 1.563 inches
                    Size = new Size(240, 150),
                    Padding = new Padding(6),
                    Text = string.Join(Environment.NewLine, lines.Select(line => Evaluate(line, dataSetName, row)))
                });
            }
            return boxes;
        }

        List<string> CellValues(XElement rows)
        {
            return rows.Descendants(ns + "TableCell").Select(cell => (string)cell.Descendants(ns + "Value").FirstOrDefault()).ToList();
        }

        IEnumerable<object> Rows(string dataSetName)
        {
            ReportDataSource source = LocalReport.DataSources.FirstOrDefault(s => s.Name == dataSetName);
            if (source?.Value is IEnumerable rows)
            {
                return rows.Cast<object>();
            }
            return Enumerable.Empty<object>();
        }

        /// <summary>
        /// Only quoted text and Fields!X.Value and Parameters!X.Value terms are read, and any other
        /// part of an expression is dropped without error, where the ReportViewer control evaluates
        /// full Visual Basic expressions with functions and operators.
        /// </summary>
        string Evaluate(string expression, string dataSetName, object row)
        {
            if (expression == null || !expression.StartsWith("="))
            {
                return expression ?? "";
            }
            StringBuilder text = new StringBuilder();
            foreach (Match term in Regex.Matches(expression, "\"([^\"]*)\"|(Fields|Parameters)!(\\w+)\\.Value"))
            {
                if (term.Groups[1].Success)
                {
                    text.Append(term.Groups[1].Value);
                }
                else if (term.Groups[2].Value == "Parameters")
                {
                    text.Append(LocalReport.parameters.FirstOrDefault(p => p.Name == term.Groups[3].Value)?.Value);
                }
                else if (row != null)
                {
                    string property = dataSetFields[dataSetName][term.Groups[3].Value];
                    text.Append(row.GetType().GetProperty(property)?.GetValue(row));
                }
            }
            return text.ToString();
        }
    }
}
