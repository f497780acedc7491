/*
 * Renders the program's reports through ReportViewerForm and reads what was drawn back from its
 * controls. Each test gets its own show, made when its instance is built, and seeds cues into the
 * database through Cue. It then builds report rows the way the main window passes them and opens
 * the viewer with Show. The output is found by walking the form's whole control tree. Table
 * reports are read from their single ListView, and module labels from bordered Labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Reporting;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// The reports through ReportViewerForm and the report viewer stand-in, on a show of its own
    /// with cues on two firing modules (areas 1 and 2 of the generic module).
    /// </summary>
    public class ReportTests
    {
        private readonly DatabaseManager db = DatabaseManager.Instance;
        /// <summary>
        /// xUnit builds a new instance for each test, so this initializer makes a separate show for
        /// every test.
        /// </summary>
        private readonly ShowDataClass show = Dialogs.NewShow();

        /// <summary>
        /// The ignition time is area × 10 + number, so Cue(2, 1) fires at 21 s, shown as
        /// "0:00:21.00". The default module is the one the cue listing names "Generic 12 Cue".
        /// </summary>
        private CueDataClass Cue(int area, int number, string position, string moduleID = "mPxIUtd0CihBWKdYahUM", string stashID = null)
        {
            CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, ModuleID = moduleID, StashID = stashID, Name = "Cue " + area + "-" + number, Area = area, Cue = number, Position = position, IgnitionTime = area * 10 + number, Delay = 1, Caliber = 3, Angle = 45 };
            cue.RefreshTimestamp();
            db.AddToTable("CUE", cue);
            return cue;
        }

        private static IEnumerable<Control> All(Control control)
        {
            // Walks depth first, yielding each child before its own descendants; the control
            // passed in is not included.
            return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        /// <summary>
        /// Parameters are set only when some are given, so a report called without any keeps the
        /// parameters the form already has.
        /// </summary>
        private static ReportViewerForm Show(string resource, string dataSet, IEnumerable<object> rows, params ReportParameter[] parameters)
        {
            ReportViewerForm form = new ReportViewerForm() { reportTitle = "Title", reportDataSource = dataSet, reportResource = resource, reportRows = rows.ToList() };
            if (parameters.Length > 0)
            {
                form.parameters = parameters;
            }
            form.Show();
            return form;
        }

        private static string[] Cells(ListViewItem item)
        {
            // In a Windows Forms ListView, the first sub-item is the item's own text, so the
            // result begins with the first column.
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text).ToArray();
        }

        [Fact]
        public void CueListingShowsEveryCueInTheVisibleColumnsOnly()
        {
            CueDataClass[] cues = { Cue(1, 1, "Left"), Cue(1, 2, "Left"), Cue(2, 1, "Right") };

            // As MainForm passes them: each Show* parameter is the column's hidden flag; Delay and Angle are hidden.
            using (ReportViewerForm form = Show("ZalbeRel.Reporting.CueListingReport.rdlc", "CueDataSet", cues.Select(cue => new CueListingDataClass(cue)),
                new ReportParameter("ReportName", "Cue Listing Report"), new ReportParameter("ShowIgnitionTime", "False"), new ReportParameter("ShowBreakTime", "False"),
                new ReportParameter("ShowDuration", "False"), new ReportParameter("ShowDelay", "True"), new ReportParameter("ShowCaliber", "False"),
                new ReportParameter("ShowAngle", "True"), new ReportParameter("ShowPosition", "False")))
            {
                Assert.Equal("Title", form.Text);
                Assert.Contains(All(form).OfType<Label>(), label => label.Text == "Cue Listing Report");
                ListView table = All(form).OfType<ListView>().Single();
                // The Delay and Angle columns, whose flags are True, are missing from the table.
                Assert.Equal(new[] { "Area", "Cue", "Module", "Name", "Ignition", "Break", "Duration", "Caliber", "Position" }, table.Columns.Cast<ColumnHeader>().Select(column => column.Text));
                Assert.Equal(3, table.Items.Count);
                // The third row is the cue in area 2, number 1. Its ignition time is 2 × 10 + 1 =
                // 21 s. Break and duration were never set, so both show zero.
                Assert.Equal(new[] { "2", "1", "Generic 12 Cue", "Cue 2-1", "0:00:21.00", "0:00:00.00", "0:00:00.00", "3", "Right" }, Cells(table.Items[2]));
            }
        }

        [Fact]
        public void StashListingShowsStockAndAvailable()
        {
            // Stock is i + 1, giving the three cakes 2, 3 and 4.
            List<StashItemDataClass> items = Enumerable.Range(1, 3).Select(i => new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Cake " + i, Stock = i + 1, Price = 2.5f, Shots = 25 }).ToList();
            items.ForEach(item => db.AddToTable("STASH", item));
            Cue(1, 1, "Left", stashID: items[0].RecID);
            // Available is recalculated after the cue is added. The first cake, with stock 2 and
            // one cue using it, shows 1; the others keep their full stock.
            items.ForEach(item => item.UpdateAvailable());

            using (ReportViewerForm form = Show("ZalbeRel.Reporting.StashList.rdlc", "StashDataSet", items.Select(item => new StashListingDataClass(item)),
                new ReportParameter("ReportName", "Stash Listing Report"), new ReportParameter("ShowDelay", "True"), new ReportParameter("ShowDuration", "True"),
                new ReportParameter("ShowShots", "False"), new ReportParameter("ShowCaliber", "True"), new ReportParameter("ShowPrice", "False"),
                new ReportParameter("ShowStock", "False"), new ReportParameter("ShowAvailable", "False")))
            {
                ListView table = All(form).OfType<ListView>().Single();
                // Delay, Duration and Caliber are hidden because their flags are True.
                Assert.Equal(new[] { "Name", "Description", "Shots", "Price", "Stock", "Available" }, table.Columns.Cast<ColumnHeader>().Select(column => column.Text));
                Assert.Equal(new[] { "Cake 1", "", "25", "2.50", "2", "1" }, Cells(table.Items[0]));
                Assert.Equal(new[] { "Cake 3", "", "25", "2.50", "4", "4" }, Cells(table.Items[2]));
            }
        }

        [Fact]
        public void ModuleLabelsShowOneLabelPerNeededModuleWithItsCues()
        {
            Cue(1, 1, "Left");
            Cue(1, 2, "Left");
            Cue(2, 5, "Right");
            // DC24A modules are left out of the labels.
            Cue(3, 1, "Back", "JoZ1bS3Z5WlLr7yVoSGB");

            // As MainForm does; GetModulesForReport and the label row's constructor are internal.
            IEnumerable modules = (IEnumerable)typeof(ModuleManager).GetMethod("GetModulesForReport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ModuleManager.manager, new object[] { show });
            // The label row has exactly one non-public constructor, and it takes the module.
            ConstructorInfo label = typeof(ModuleLabelDataClass).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Single();
            using (ReportViewerForm form = Show("ZalbeRel.Reporting.ModuleLabelReport.rdlc", "ModulesDataSet", modules.Cast<object>().Select(module => label.Invoke(new[] { module }))))
            {
                // The bordered labels are the module labels. Newlines are turned into \n so that
                // the check does not depend on the platform's line ending.
                Assert.Equal(new[] { "Area 1\nLeft\nCues: 2, 1", "Area 2\nRight\nCues: 5" },
                    All(form).OfType<Label>().Where(box => box.BorderStyle == BorderStyle.FixedSingle).Select(box => box.Text.Replace(Environment.NewLine, "\n")));
            }
        }
    }
}
