/*
 * Tests that drive the cue entry form and the Stash window through their own named controls,
 * looked up with Dialogs.Get, and then check what the database holds. The cue tests register a
 * handler with Dialogs.On and open the form modally through EnterCue. The handler types into the
 * text boxes and presses Save, so the form's own save path writes the cue. Message boxes raised
 * while saving are collected in dialogs.messages and answered with dialogs.answer. The Stash tests
 * give their items a unique tag or stock so their rows can be told apart from other STASH rows,
 * and they wait for totals that are computed in the background before reading the labels.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;
using ZalbeRel.Database;
using ZalbeRel.DataModel;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// The cue entry form and the Stash window, opened as the main window opens them.
    /// </summary>
    public class EntryFormsTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so each test gets its own show.
        /// The saved cues are checked against its RecID and against AllCues(show), so it has to be
        /// the show the forms save into.
        /// </summary>
        private readonly ShowDataClass show = Dialogs.NewShow();

        /// <summary>
        /// Opens the cue entry form like MainForm.OpenCueEntry, lets `edit` fill it and presses Save.
        /// </summary>
        private static CueEntryForm EnterCue(Dialogs dialogs, string recID, bool duplicate, Action<CueEntryForm> edit)
        {
            // The handler is registered before the form is built. ShowDialog below blocks until
            // the form closes, and while it runs this handler fills the form and then presses
            // Save, so Save always comes after whatever edit did.
            dialogs.On<CueEntryForm>(form =>
            {
                edit(form);
                Save(form);
            });
            // A null recID means a new cue; otherwise the form loads that cue. With duplicate set,
            // the save produces a cue with a new RecID, as the third call in the first test
            // checks.
            CueEntryForm entry = new CueEntryForm() { adding = recID == null, duplicateRecord = duplicate, cueRecID = recID };
            entry.ShowDialog();
            // The closed form is returned so that tests can read DialogResult and the saved cue
            // from entry.cue.
            return entry;
        }

        private static void Type(CueEntryForm form, string field, string text)
        {
            Dialogs.Get<TextBox>(form, field).Text = text;
        }

        private static void Save(CueEntryForm form)
        {
            // PerformClick runs the same handler that a user's click would.
            Dialogs.Get<ToolStripButton>(form, "saveButton").PerformClick();
        }

        [Fact]
        public void CueEntryFormShowsTheSetFieldsAndSavesNewEditedAndDuplicatedCues()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                string[] shown = null;
                CueEntryForm entry = EnterCue(dialogs, null, false, form =>
                {
                    // The labels are read before any typing, in the order the panel holds them,
                    // because the assertion below compares that order as well.
                    shown = Dialogs.Get<ToolStripContainer>(form, "toolStripContainer").ContentPanel.Controls.OfType<Label>().Select(x => x.Text).ToArray();
                    Type(form, "nameTextBox", "Red Peony");
                    // Times are typed as h:mm:ss.ff. The value 0:00:12.50 is expected back as 12.5
                    // seconds, and 0:00:03.00 as 3.
                    Type(form, "ignitionTimeTextBox", "0:00:12.50");
                    Type(form, "durationTextBox", "0:00:03.00");
                });
                Assert.Equal(new[] { "Module", "Area", "Cue Number", "Firing Type", "Stash Item", "Name", "Ignition Time", "Break Time", "Duration", "Delay", "Shots", "Caliber", "Angle", "Position", "Description" }, shown);
                Assert.Equal(DialogResult.OK, entry.DialogResult);
                CueDataClass stored = DatabaseManager.Instance.CueByRecID(entry.cue.RecID);
                Assert.Equal(new object[] { "Red Peony", 12.5f, 3f, show.RecID }, new object[] { stored.Name, stored.IgnitionTime, stored.Duration, stored.ShowID });

                // Reopening by RecID with duplicate false edits that cue in place.
                EnterCue(dialogs, stored.RecID, false, form => Type(form, "nameTextBox", "Gold Peony"));
                Assert.Equal("Gold Peony", DatabaseManager.Instance.CueByRecID(stored.RecID).Name);
                CueEntryForm copy = EnterCue(dialogs, stored.RecID, true, form => Type(form, "nameTextBox", "Gold Copy"));
                Assert.NotEqual(stored.RecID, copy.cue.RecID);
                // Two cues remain: the edited original and the copy. The copy kept the ignition
                // time of 12.5 and changed only its name.
                Assert.Equal(new[] { "Gold Peony|12.5", "Gold Copy|12.5" }, DatabaseManager.Instance.AllCues(show).Select(x => x.Name + "|" + x.IgnitionTime));
            }
        }

        [Fact]
        public void CueEntryFormRefusesAnEmptyNameAndAsksBeforeAllOrRapidFire()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // Every question is answered No until the handler's last line switches the answer
                // to Yes.
                dialogs.answer = DialogResult.No;
                CueEntryForm entry = EnterCue(dialogs, null, false, form =>
                {
                    Type(form, "durationTextBox", "0:00:01.00");
                    // With no name, both this Save and the menu item's Save are refused, which
                    // gives the two Missing Field messages.
                    Save(form);
                    Dialogs.Get<ToolStripMenuItem>(form, "saveMenuItem").PerformClick();   // right-click > Save
                    // Once All is chosen and a name is typed, saving asks Use All Fire?, and the
                    // No answer stops the save.
                    Dialogs.Get<ComboBox>(form, "fireTypeComboBox").Text = "All";
                    Type(form, "nameTextBox", "Salute");
                    Save(form);
                    Dialogs.Get<ComboBox>(form, "fireTypeComboBox").Text = "Rapid";
                    Save(form);
                    // Nothing has been stored, because every save so far was refused or answered
                    // No.
                    Assert.Empty(DatabaseManager.Instance.AllCues(show));
                    // Only after this line does EnterCue press Save once more. That save asks Use
                    // Rapid Fire? a second time, and the Yes answer stores the cue as Rapid.
                    dialogs.answer = DialogResult.Yes;
                });
                // Five messages arrive in order: two refusals, the All question, and the Rapid
                // question asked once inside the handler and once by EnterCue's final Save. Only
                // the text before the first colon is compared.
                Assert.Equal(new[] { "Missing Field", "Missing Field", "Use All Fire?", "Use Rapid Fire?", "Use Rapid Fire?" }, dialogs.messages.Select(x => x.Split(':')[0]));
                Assert.Equal("Missing Field: The Name field is required for a Cue to be considered valid.", dialogs.messages[0]);
                Assert.Equal(FiringType.Rapid, DatabaseManager.Instance.CueByRecID(entry.cue.RecID).FiringType);
            }
        }

        [Fact]
        public void CueEntryFormSavesEmptiedNumbersAsZeroAndNewSavesTheEditedCueInPlace()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                CueEntryForm entry = EnterCue(dialogs, null, false, form =>
                {
                    Type(form, "nameTextBox", "Willow");
                    foreach (string field in new[] { "shotsTextBox", "caliberTextBox", "angleTextBox" })
                    {
                        // Shots, caliber and angle are emptied before EnterCue saves. They are
                        // stored as 0 rather than refused.
                        Type(form, field, "");
                    }
                });
                CueDataClass stored = DatabaseManager.Instance.CueByRecID(entry.cue.RecID);
                Assert.Equal(new[] { 0, 0, 0 }, new[] { stored.Shots, stored.Caliber, stored.Angle });

                // New refused for a missing name keeps the cue; then New saves the edits to it.
                EnterCue(dialogs, stored.RecID, false, form =>
                {
                    // With the name emptied, New is refused with a Missing Field message, and the
                    // loaded cue stays in the form.
                    Type(form, "nameTextBox", "");
                    Dialogs.Get<ToolStripButton>(form, "newButton").PerformClick();
                    Type(form, "nameTextBox", "Weeping Willow");
                    // With a name again, New saves the edits to the loaded cue under the same
                    // RecID and clears the form. EnterCue's Save then stores the next name as a
                    // new cue, Comet.
                    Dialogs.Get<ToolStripButton>(form, "newButton").PerformClick();
                    Type(form, "nameTextBox", "Comet");
                });
                // Comet has a new RecID, so only the edited cue's RecID is compared. The sort
                // makes the check independent of the order AllCues returns.
                Assert.Equal(new[] { "Comet", "Weeping Willow|" + stored.RecID }, DatabaseManager.Instance.AllCues(show).Select(x => x.Name + (x.Name == "Comet" ? "" : "|" + x.RecID)).OrderBy(x => x));
                // Only the first New raised a message.
                Assert.Equal(new[] { "Missing Field" }, dialogs.messages.Select(x => x.Split(':')[0]));
            }
        }

        [Fact]
        public void StepCuesAreSavedIntoTheirStep()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.On<CueEntryForm>(form => { Type(form, "nameTextBox", "First Step"); Save(form); });
                // Setting addingStep starts a new step. The first two forms each create one, which
                // gives steps with orders 1 and 2.
                CueEntryForm first = new CueEntryForm() { adding = true, stepEntry = true, addingStep = true };
                first.ShowDialog();
                dialogs.On<CueEntryForm>(form => { Type(form, "nameTextBox", "Second Step"); Save(form); });
                new CueEntryForm() { adding = true, stepEntry = true, addingStep = true }.ShowDialog();
                dialogs.On<CueEntryForm>(form => { Type(form, "nameTextBox", "Joins First"); Save(form); });
                // This form is given the first cue's StepID and StepOrder, so its cue joins that
                // step instead of starting a third.
                new CueEntryForm() { adding = true, stepEntry = true, stepID = first.cue.StepID, stepOrder = first.cue.StepOrder }.ShowDialog();
            }
            Assert.Equal(new[] { "First Step|1", "Joins First|1", "Second Step|2" },
                DatabaseManager.Instance.AllStepCues(show, false).Select(x => x.Name + "|" + x.StepOrder).OrderBy(x => x));
            // The three cues fall into exactly two steps.
            Assert.Equal(2, DatabaseManager.Instance.AllStepCues(show, false).Select(x => x.StepID).Distinct().Count());
        }

        [Fact]
        public void StashWindowListsItemsWithTotalsAndSearchFiltersThem()
        {
            // A unique tag in each name keeps these rows apart from any other items in STASH.
            string tag = Guid.NewGuid().ToString("N");
            foreach (int stock in new[] { 2, 3, 4 })
            {
                // Stocks 2 and 3 get the Mine prefix and 4 gets Other, so the search below leaves
                // two rows. Each item has Duration 10 and Price 1.5.
                StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = (stock == 4 ? "Other " : "Mine ") + tag + stock, Stock = stock, Duration = 10, Price = 1.5f };
                item.RefreshTimestamp();
                DatabaseManager.Instance.AddToTable("STASH", item);
            }
            // Shown without a modal loop, so that waiting here does not hold up the window's own
            // totals run (Dialogs gives it the window's synchronization context).
            using (new Dialogs())
            {
                StashItemListForm form = new StashItemListForm();
                form.Show();
                ObjectListView list = Dialogs.Get<ObjectListView>(form, "stashListView");
                // The rows are counted by tag, since the list can also show other STASH rows.
                Assert.Equal(3, list.Objects.Cast<StashItemDataClass>().Count(x => x.Name.Contains(tag)));
                string[] totals = { "countTotalLabel", "durationTotalLabel", "priceTotalLabel", "stockTotalLabel", "availableTotalLabel" };
                // The search is typed once the first totals are shown.
                Dialogs.WaitFor(() => Dialogs.Get<Label>(form, "countTotalLabel").Text.Length > 0);
                // Before the search, the count label matches every object in the list.
                Assert.Equal(list.Objects.Cast<object>().Count().ToString(), Dialogs.Get<Label>(form, "countTotalLabel").Text);
                Dialogs.Get<TextBox>(form, "searchTextBox").Text = "Mine " + tag;
                // Filtering takes effect at once, but the totals follow later from the background
                // run, hence the wait on the stock label.
                Assert.Equal(2, list.FilteredObjects.Cast<object>().Count());
                Dialogs.WaitFor(() => Dialogs.Get<Label>(form, "stockTotalLabel").Text == "5");
                // These are the totals of the two Mine rows: count 2, durations 10 + 10 shown as
                // 0:00:20.00, prices 1.5 + 1.5 = 3.00, stocks 2 + 3 = 5, and available also 5.
                Assert.Equal(new[] { "2", "0:00:20.00", "3.00", "5", "5" }, totals.Select(x => Dialogs.Get<Label>(form, x).Text));
                form.Close();
            }
        }

        [Fact]
        public void StashWindowReopenedWithASavedStockFilterCountsTheRowsItShowsAfterASearchTypedWhileCounting()
        {
            // A random stock in a six-digit range gives these three rows a value that the saved
            // stock filter can pick out on its own.
            int stock = new Random().Next(100000, 900000);
            foreach (string name in new[] { "Kept A", "Kept B", "Other" })
            {
                StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = name + " " + stock, Stock = stock };
                item.RefreshTimestamp();
                DatabaseManager.Instance.AddToTable("STASH", item);
            }
            // The value Setting returns is put back in the finally block. A null previous value is
            // restored as an empty collection.
            object saved = Dialogs.Setting("StashListStockFilters", new System.Collections.Specialized.StringCollection() { stock.ToString() });
            try
            {
                using (new Dialogs())
                {
                    StashItemListForm form = new StashItemListForm();
                    form.Show();
                    ObjectListView list = Dialogs.Get<ObjectListView>(form, "stashListView");
                    // The saved filter alone leaves the three new rows.
                    Assert.Equal(3, list.FilteredObjects.Cast<object>().Count());
                    // Typed before the first count (of the three rows) has finished.
                    Dialogs.Get<TextBox>(form, "searchTextBox").Text = "Kept";
                    Label count = Dialogs.Get<Label>(form, "countTotalLabel");
                    // The result of WaitFor is asserted, with the label's text as the failure
                    // message. The count must settle at 2, the rows shown after the search, and
                    // not 3 from the run the search interrupted.
                    Assert.True(Dialogs.WaitFor(() => count.Text == "2"), count.Text);
                    // There are two Kept rows, each holding the random stock, so the total is
                    // twice that stock.
                    Assert.Equal((2 * stock).ToString(), Dialogs.Get<Label>(form, "stockTotalLabel").Text);
                    form.Close();
                }
            }
            finally
            {
                Dialogs.Setting("StashListStockFilters", saved ?? new System.Collections.Specialized.StringCollection());
            }
        }

        /// <summary>
        /// Exposes the protected OnDoWork so that the work runs on the calling thread, with no pool
        /// thread involved.
        /// </summary>
        private class TotalsWorker : AbortableBackgroundWorker
        {
            public void RunHere()
            {
                OnDoWork(new System.ComponentModel.DoWorkEventArgs(null));
            }
        }

        /// <summary>
        /// The lists abort their last totals worker before starting the next; by then a finished worker's pool
        /// thread runs other work (such as the sync), which must go on.
        /// </summary>
        [Fact]
        public void AbortingATotalsWorkerThatHasFinishedLeavesItsThreadAlone()
        {
            TotalsWorker worker = new TotalsWorker();
            // The worker's work is complete before Abort is called.
            worker.RunHere();
            worker.Abort();
            // The test passes only if this thread carries on through the sleep and reaches the
            // end.
            System.Threading.Thread.Sleep(50);
        }
    }
}
