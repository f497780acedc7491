/*
 * Drives the program's main window end to end against the real database and sync managers. Each
 * test signs in to a newly created account, makes a new show, and seeds cues or stash items
 * straight into the database. It then opens the window through Start and works it by clicking its
 * buttons, calling its private handlers and setting its private fields by name through Dialogs.
 * Results are read back from the database and from the window's lists, labels and saved settings.
 * Start and Close bracket every window, so the shared singleton managers are left ready for the
 * next window or test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// The main window started as Program starts it (its real constructor, shown, its own startup once shown),
    /// signed in to an account of the test's own, with a show of the test's own as the current show.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// Both managers are process-wide singletons, so state left by one test reaches the next;
        /// Start and Close reset the parts of it that a new window depends on.
        /// </summary>
        private readonly DataSyncManager sync = DataSyncManager.Instance;
        private readonly DatabaseManager db = DatabaseManager.Instance;

        /// <summary>
        /// As at a start of the program, no show is open yet; the stored current show is opened by the startup.
        /// </summary>
        private MainForm Start(ShowDataClass show, Dialogs dialogs)
        {
            // With no current show, the window's startup has to open the show named by the
            // CurrentShowID setting itself, instead of finding one already open from an earlier
            // test.
            sync.currentShow = null;
            MainForm main = new MainForm();
            // After the constructor, whose first run upgrades the settings.
            Dialogs.Setting("CurrentShowID", show.RecID);
            // Showing the window runs its startup, which reads the CurrentShowID setting written
            // just above.
            main.Show();
            // The title becomes "ZalbeRel - " plus the show's name once the show is open, and the
            // private startingUp flag is read by name. If the wait times out, the failure text is
            // the title followed by every message collected so far.
            Assert.True(Dialogs.WaitFor(() => main.Text == "ZalbeRel - " + show.Name && !Dialogs.Get<bool>(main, "startingUp")), main.Text + string.Join("; ", dialogs.messages));
            // A change made while the first cue totals are counted is not counted again, so the test waits for them.
            Assert.True(Dialogs.WaitFor(() => Dialogs.Get<bool>(main, "finishedCalculatingCueTotals") && !Dialogs.Get<bool>(main, "updatingCueTotals")));
            // The window is returned only once its startup and first cue count are over, so a
            // test's own changes are counted after them.
            return main;
        }

        /// <summary>
        /// Closes the window with the sync stopped, and takes the closed window's handlers off the managers.
        /// </summary>
        private void Close(MainForm main)
        {
            // The sync is shut down and the window is closed only after the sync reports it is no
            // longer active.
            sync.ShutDownEverything(null);
            Assert.True(Dialogs.WaitFor(() => !sync.active));
            main.Close();
            // Without this, events raised by the managers in later tests would still reach this
            // closed window.
            Dialogs.Unsubscribe(main);
            // The sync would go on announcing changes through this test's window context.
            typeof(DataSyncManager).GetField("uiContext", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(sync, null);
        }

        private ShowDataClass SignedInWithAShow()
        {
            string email = "main" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            Assert.True(sync.CreateAccount("Main Window", email, "fireworks1"), sync.signInError);
            Assert.True(sync.SignIn(email, "fireworks1"), sync.signInError);
            // The database is opened only after signing in, and before the show is created in it.
            db.OpenDatabase();
            return Dialogs.NewShow();
        }

        /// <summary>
        /// Traced: the item has delay 1.5, duration 4 and stock 3. With the playhead at 12.5, the
        /// new cue fires at 12.5 and breaks at 12.5 + 1.5 = 14. One cue now uses the item, so its
        /// available count drops from 3 to 2.
        /// </summary>
        [Fact]
        public void MainWindowOpensTheShowAndAddsACueAtThePlayheadFromTheSelectedStashItem()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                // The GUID in the name makes the cue name asserted below belong to this item
                // alone.
                StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Palm " + Guid.NewGuid(), Duration = 4, Delay = 1.5f, Stock = 3 };
                item.RefreshTimestamp();
                db.AddToTable("STASH", item);
                // The item is stored before the window opens, so the startup lists it in the stash
                // panel.
                MainForm main = Start(show, dialogs);
                ObjectListView stashList = Dialogs.Get<ObjectListView>(main, "stashListView");
                StashItemDataClass listed = stashList.Objects.Cast<StashItemDataClass>().Single(x => x.RecID == item.RecID);

                // The create-cue handler takes the stash item from this list's selection.
                stashList.SelectedObjects = new[] { listed };
                // The playhead is the private currentTime field, set by name and as a double,
                // since the field is read as one.
                typeof(MainForm).GetField("currentTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(main, 12.5);
                // The toolbar handler is called directly, with a null sender.
                Dialogs.Call(main, "createCueStashStripButton_Click", null, EventArgs.Empty);

                // The show held no cues before, so exactly one cue must now exist in it.
                CueDataClass cue = db.AllCues(show, false).Single();
                // The expected values are the item's name and RecID, an ignition time of 12.5, a
                // break time of 14 and a duration of 4, all traced above.
                Assert.Equal(new object[] { item.Name, item.RecID, 12.5f, 14f, 4f }, new object[] { cue.Name, cue.StashID, cue.IgnitionTime, cue.BreakTime, cue.Duration });
                Assert.Contains(Dialogs.Get<ObjectListView>(main, "cuesListView").Objects.Cast<CueDataClass>(), x => x.RecID == cue.RecID);
                // On the timeline: it can be selected there.
                CueControls.CueContainer timeline = Dialogs.Get<CueControls.CueContainer>(main, "cueContainer");
                timeline.SetSelectedCues(new System.Collections.Generic.List<CueDataClass>() { cue }, false);
                // The selection set on the timeline is read back as this single cue.
                Assert.Equal(cue.RecID, timeline.GetSelectedCues().Single().RecID);
                ToolStripStatusLabel total = Dialogs.Get<ToolStripStatusLabel>(main, "itemTotalLabel");
                // The item total is updated some time after the cue is added, so the label is
                // waited for.
                Assert.True(Dialogs.WaitFor(() => total.Text == "Total: 1"), total.Text);
                // The item is read again from the list, because its available count is
                // recalculated after the cue is added.
                Assert.Equal(2, stashList.Objects.Cast<StashItemDataClass>().Single(x => x.RecID == item.RecID).Available);
                // No message box was raised along the way.
                Assert.Empty(dialogs.messages);
                Close(main);
            }
        }

        /// <summary>
        /// The cue is stored before the window opens, so the timeline starts with exactly one
        /// element.
        /// </summary>
        [Fact]
        public void CueDeletedOnAnotherDeviceLeavesTheTimelineWhenTheSyncAnnouncesIt()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "Gone", Area = 1, Cue = 1, IgnitionTime = 3, Duration = 2 };
                cue.RefreshTimestamp();
                db.AddToTable("CUE", cue);
                MainForm main = Start(show, dialogs);
                CueControls.CueContainer timeline = Dialogs.Get<CueControls.CueContainer>(main, "cueContainer");
                // The timeline's private elements list holds one entry for each drawn cue.
                Assert.Single(Dialogs.Get<System.Collections.IList>(timeline, "elements"));

                // Taken from online as the sync takes a delete made elsewhere, and announced as it announces it.
                CueDataClass deleted = db.CueByRecID(cue.RecID);
                db.MarkCueDeleted(deleted);
                // The window's handler receives the table name and the changed rows, as it would
                // from the sync. The assertions right after do not wait, so the cue must leave
                // both the timeline and the cue list within this call.
                db.dataChanged.Invoke("CUE", new System.Collections.Generic.List<CueDataClass>() { deleted });
                Assert.Empty(Dialogs.Get<System.Collections.IList>(timeline, "elements"));
                Assert.Empty(Dialogs.Get<ObjectListView>(main, "cuesListView").Objects.Cast<CueDataClass>());
                Close(main);
            }
        }

        /// <summary>
        /// Traced: two step cues share one StepID and StepOrder 1, so the steps tab counts 2.
        /// Deleting the first leaves only the second cue in the database and 1 in the total.
        /// </summary>
        [Fact]
        public void StepFireShowListsItsStepCuesOnTheStepsTabAndDeletingOneRecountsTheTotal()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                // StepFire is saved before the window opens, so the startup loads the show as a
                // step-fire show.
                show.StepFire = true;
                db.UpdateTable("SHOW", show);
                string step = Guid.NewGuid().ToString();
                CueDataClass[] cues = Enumerable.Range(1, 2).Select(i => new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "Step Cue " + i,
                    CueType = (int)CueType.Step, StepID = step, StepOrder = 1, Area = 1, Cue = i }).ToArray();
                foreach (CueDataClass cue in cues)
                {
                    cue.RefreshTimestamp();
                    db.AddToTable("CUE", cue);
                }
                MainForm main = Start(show, dialogs);
                // The steps tab is opened through its toolbar button, so its list is filled as a
                // user would see it.
                Dialogs.Get<ToolStripButton>(main, "stepsStripButton").PerformClick();
                ObjectListView steps = Dialogs.Get<ObjectListView>(main, "stepsListView");
                ToolStripStatusLabel total = Dialogs.Get<ToolStripStatusLabel>(main, "itemTotalLabel");
                // The total is counted in the background, so its label is waited for.
                Assert.True(Dialogs.WaitFor(() => total.Text == "Total: 2"), total.Text);

                // Only the first cue is selected, so the delete acts on that cue alone.
                steps.SelectedObjects = steps.Objects.Cast<CueDataClass>().Where(x => x.RecID == cues[0].RecID).ToList();
                Dialogs.Get<ToolStripButton>(main, "deleteItemStripButton").PerformClick();
                // Only the second cue's RecID is left among the show's step cues.
                Assert.Equal(new[] { cues[1].RecID }, db.AllStepCues(show, false).Select(x => x.RecID));
                Assert.True(Dialogs.WaitFor(() => total.Text == "Total: 1"), total.Text);
                Close(main);
            }
        }

        /// <summary>
        /// The same check runs once on the cue list of a normal show and once on the steps list of
        /// a step-fire show.
        /// </summary>
        [Fact]
        public void EditingAnotherCellOfTheSelectedRowKeepsAnAllAreasIgnitionTimeToItsFirstCueOnTheCuesAndStepsLists()
        {
            foreach (bool steps in new[] { false, true })
            {
                // The grid setting is switched on for this pass, and the value it held before is
                // kept so that it can be put back afterwards.
                object grid = Dialogs.Setting(steps ? "StepsChildListGrid" : "CueChildListGrid", true);
                using (Dialogs dialogs = new Dialogs())
                {
                    ShowDataClass show = SignedInWithAShow();
                    // Only the steps pass makes the show step-fire.
                    show.StepFire = steps;
                    db.UpdateTable("SHOW", show);
                    string step = Guid.NewGuid().ToString();
                    // Both cues sit in area 1 with ignition time 5 and FiringType.All. In the
                    // steps pass they are step cues sharing one StepID; otherwise they are cube
                    // cues without a step.
                    CueDataClass[] cues = Enumerable.Range(1, 2).Select(i => new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "Area Cue " + i,
                        CueType = steps ? (int)CueType.Step : (int)CueType.Cube, StepID = steps ? step : null, StepOrder = 1, Area = 1, Cue = i, IgnitionTime = 5, FiringType = FiringType.All }).ToArray();
                    foreach (CueDataClass cue in cues)
                    {
                        cue.RefreshTimestamp();
                        db.AddToTable("CUE", cue);
                    }
                    MainForm main = Start(show, dialogs);
                    if (steps)
                    {
                        // The steps list is filled only once its tab is shown.
                        Dialogs.Get<ToolStripButton>(main, "stepsStripButton").PerformClick();
                        SequenceTests.Idle();
                    }
                    ObjectListView rows = Dialogs.Get<ObjectListView>(main, steps ? "stepsListView" : "cuesListView");
                    // The row object is taken from the list itself, so the selection and the click
                    // act on what the list holds.
                    CueDataClass second = rows.Objects.Cast<CueDataClass>().Single(x => x.RecID == cues[1].RecID);

                    // The second cue's row is selected, then its ignition time clicked: that belongs to the area's first cue.
                    SequenceTests.Select(rows, second);
                    Assert.Null(SequenceTests.ClickCell(rows, second, Dialogs.Get<OLVColumn>(main, steps ? "stepIgnitionTimeColumn" : "cueIgnitionTimeColumn")));
                    SequenceTests.Idle();
                    Close(main);
                }
                // Puts back the grid setting this pass found.
                Dialogs.Setting(steps ? "StepsChildListGrid" : "CueChildListGrid", grid);
            }
        }

        /// <summary>
        /// Traced: both comets share one random stock value and pass the stock filter. Both also
        /// pass the description filter, which lists Red and Blue. Only the red comet passes the
        /// name filter, so the report lists the red comet alone.
        /// </summary>
        [Fact]
        public void StashListingReportListsOnlyTheItemsThatPassEveryColumnFilter()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                string tag = Guid.NewGuid().ToString("N");
                // Both comets get a random stock from 100000 to 899999. The saved stock filter
                // below chooses this value by its text.
                int stock = new Random().Next(100000, 900000);
                foreach (string colour in new[] { "Red", "Blue" })
                {
                    StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Comet " + colour + " " + tag, Description = colour, Stock = stock };
                    item.RefreshTimestamp();
                    db.AddToTable("STASH", item);
                }
                // A stock filter saved at the last closing comes back with the window.
                Dialogs.Setting("StashChildListStockFilters", new System.Collections.Specialized.StringCollection() { stock.ToString() });
                MainForm main = Start(show, dialogs);
                // As the column headers' filter menus set them: the blue comet fails the name filter and passes the description filter.
                OLVColumn[] columns = { Dialogs.Get<OLVColumn>(main, "stashNameColumn"), Dialogs.Get<OLVColumn>(main, "stashDescriptionColumn"), Dialogs.Get<OLVColumn>(main, "stashStockColumn") };
                columns[0].ValuesChosenForFiltering = new System.Collections.ArrayList { "Comet Red " + tag };
                columns[1].ValuesChosenForFiltering = new System.Collections.ArrayList { "Red", "Blue" };
                Dialogs.Get<ObjectListView>(main, "stashListView").UpdateColumnFiltering();

                // The report handler opens a ReportViewerForm. Single requires it to be the only
                // one open, and disposing it closes it.
                Dialogs.Call(main, "stashListingReportToolStripMenuItem_Click", null, EventArgs.Empty);
                using (ReportViewerForm report = Application.OpenForms.OfType<ReportViewerForm>().Single())
                {
                    Assert.Equal(new[] { "Comet Red " + tag }, report.reportRows.Cast<Reporting.StashListingDataClass>().Select(x => x.Name));
                }
                // The filters are cleared before closing. The window saves column filters when it
                // closes, as a later test checks, so otherwise they would come back at the next
                // start.
                foreach (OLVColumn column in columns)
                {
                    column.ValuesChosenForFiltering = new System.Collections.ArrayList();
                }
                Close(main);
            }
        }

        /// <summary>
        /// Traced: the items have stock 2 and 3, so the unfiltered total is 5. The search text then
        /// leaves only the item with stock 2, so the recount has to end at "Stock: 2".
        /// </summary>
        [Fact]
        public void StashFilterChangedWhileItsTotalsAreCountedHasThemCountedAgainForTheNewFilter()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                string tag = Guid.NewGuid().ToString("N");
                foreach (int count in new[] { 2, 3 })
                {
                    StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Comet " + count + " " + tag, Stock = count };
                    item.RefreshTimestamp();
                    db.AddToTable("STASH", item);
                }
                MainForm main = Start(show, dialogs);
                // The first totals are let to finish, so the recount started next begins from a
                // settled state.
                Assert.True(Dialogs.WaitFor(() => Dialogs.Get<bool>(main, "finishedCalculatingStashTotals") && !Dialogs.Get<bool>(main, "updatingStashTotals")));

                // A recount starts as the filter timer starts it; its worker waits for the window's thread, which
                // takes the next filter change first.
                Dialogs.Call(main, "UpdateStashTotals");
                // SpinWait.SpinUntil processes no window messages, so the recount's worker, once
                // started, stays waiting on the window's thread. The wait lasts up to 10000 ms.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => !Dialogs.Get<bool>(main, "finishedCalculatingStashTotals"), 10000));
                // Changing the search text is the filter change that has to come before the worker
                // goes on.
                Dialogs.Get<ToolStripTextBox>(main, "stashSearchTextBox").Text = "Comet 2 " + tag;
                ToolStripItem stock = Dialogs.Get<ToolStripItem>(main, "stashTotalStockLabel");
                Assert.True(Dialogs.WaitFor(() => stock.Text == "Stock: 2"), stock.Text);
                Close(main);
            }
        }

        /// <summary>
        /// Traced: two stored items are deleted in the stash window. Its count label has to fall by
        /// exactly 2, and the main window's stash panel must no longer list them.
        /// </summary>
        [Fact]
        public void StashPanelKeepsItsMenuAfterFindFireworkAndDropsItemsDeletedInTheStashWindow()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                string[] deleted = new string[2];
                // Each item gets stock 2, and its RecID is kept, so the stash window can select
                // exactly these two.
                for (int i = 0; i < 2; i++)
                {
                    StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Deleted " + Guid.NewGuid(), Stock = 2 };
                    item.RefreshTimestamp();
                    db.AddToTable("STASH", item);
                    deleted[i] = item.RecID;
                }
                MainForm main = Start(show, dialogs);
                // Find Firework is opened first, then the stash panel, so the check covers the
                // stash panel's menu after the other view.
                Dialogs.Get<ToolStripButton>(main, "findFireworkStripButton").PerformClick();
                Dialogs.Get<ToolStripButton>(main, "stashStripButton").PerformClick();
                Assert.True(Dialogs.Get<ToolStripMenuItem>(main, "duplicateStashMenuItem").Available && Dialogs.Get<ToolStripMenuItem>(main, "deleteStashMenuItem").Available);

                // Holds the stash window's count label before the delete and after it.
                string[] counts = new string[2];
                // The handler runs when a StashItemListForm opens and performs the delete inside
                // that window.
                dialogs.On<StashItemListForm>(form =>
                {
                    ObjectListView list = Dialogs.Get<ObjectListView>(form, "stashListView");
                    Label count = Dialogs.Get<Label>(form, "countTotalLabel");
                    // The first count is polled, not waited for here: this handler can be run by the DoEvents of
                    // the count's own worker (through Invoke), which then waits for it.
                    DateTime end = DateTime.Now.AddSeconds(10);
                    // This is a Windows Forms timer, so each tick runs on the window's thread. It
                    // checks every 50 ms and gives up waiting after 10 seconds.
                    Timer firstCount = new Timer() { Interval = 50 };
                    firstCount.Tick += delegate
                    {
                        // An empty label means the first count has not finished, so the tick
                        // returns and waits for the next one.
                        if (count.Text.Length == 0 && DateTime.Now < end)
                        {
                            return;
                        }
                        // The timer is disposed first, so it ticks no more while the waits below
                        // run.
                        firstCount.Dispose();
                        counts[0] = count.Text;
                        list.SelectedObjects = list.Objects.Cast<StashItemDataClass>().Where(x => deleted.Contains(x.RecID)).ToList();
                        Dialogs.Call(form, "DeleteStashItem");
                        // The count after the delete is taken only once the label has changed from
                        // the first count.
                        Dialogs.WaitFor(() => count.Text != counts[0]);
                        counts[1] = count.Text;
                        form.Close();
                    };
                    firstCount.Start();
                });
                // The assertions right after need the stash window's handler to have run and its
                // window to have closed by the time this call returns.
                Dialogs.Call(main, "stashMenuItem_Click", null, EventArgs.Empty);
                // If the window counted 10 before, it must show 8 after, because the two deleted
                // items are gone.
                Assert.Equal((int.Parse(counts[0]) - 2).ToString(), counts[1]);
                Assert.DoesNotContain(Dialogs.Get<ObjectListView>(main, "stashListView").Objects.Cast<StashItemDataClass>(), x => deleted.Contains(x.RecID));
                Close(main);
            }
        }

        /// <summary>
        /// Traced: the size, both splitters and a column width survive a close and restart. A
        /// setting changed while the window was closed shows on the auto-number button. Resetting
        /// the screen settings puts auto-numbering back to No.
        /// </summary>
        [Fact]
        public void ClosingSavesWindowSizeSplittersAndColumnsTheNextStartRestoresThemAndResetPutsBackTheDefaults()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                MainForm main = Start(show, dialogs);
                main.Size = new Size(1100, 760);
                Dialogs.Get<SplitContainer>(main, "mainSplitContainer").SplitterDistance = 300;
                Dialogs.Get<SplitContainer>(main, "itemsSplitContainer").SplitterDistance = 600;
                Dialogs.Get<OLVColumn>(main, "cueNameColumn").Width = 222;
                // The window may not take exactly the requested size, so the size it actually took
                // is what the restart is compared with.
                Size size = main.Size;
                Close(main);

                // Changed between two windows, so the next start has to read it back from the
                // settings.
                Dialogs.Setting("SettingAutoNumberCues", true);
                main = Start(show, dialogs);
                Assert.Equal(new object[] { size, 300, 600, 222 }, new object[] { main.Size,
                    Dialogs.Get<SplitContainer>(main, "mainSplitContainer").SplitterDistance,
                    Dialogs.Get<SplitContainer>(main, "itemsSplitContainer").SplitterDistance,
                    Dialogs.Get<OLVColumn>(main, "cueNameColumn").Width });
                ToolStripSplitButton autoNumber = Dialogs.Get<ToolStripSplitButton>(main, "autoNumberStripSplitButton");
                Assert.Equal("Auto Number: Yes", autoNumber.Text);
                // Resetting the screen settings sets the auto-number setting back to false and
                // updates the button's text.
                Dialogs.Call(main, "resetScreenSettingsToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new object[] { false, "Auto Number: No" }, new object[] { Dialogs.Setting("SettingAutoNumberCues"), autoNumber.Text });
                Close(main);
            }
        }

        /// <summary>
        /// Traced: each of the four columns is given the filter value "1" before closing. After
        /// restarting, every column must again hold exactly one chosen value.
        /// </summary>
        [Fact]
        public void ColumnFiltersOfTheStepAndDMXListsAreAllSavedOnClosingAndBackAtTheNextStart()
        {
            string[] columns = { "stepAreaColumn", "stepNameColumn", "dmxUniverseColumn", "dmxNameColumn" };
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                MainForm main = Start(show, dialogs);
                foreach (string column in columns)
                {
                    Dialogs.Get<OLVColumn>(main, column).ValuesChosenForFiltering = new System.Collections.ArrayList { "1" };
                }
                Close(main);

                main = Start(show, dialogs);
                // The restored names are collected first and checked only after the filters are
                // cleared and the window closed. This way a failed check leaves no saved filters
                // for the tests that follow.
                string[] restored = columns.Where(x => Dialogs.Get<OLVColumn>(main, x).ValuesChosenForFiltering.Count == 1).ToArray();
                foreach (string column in columns)
                {
                    Dialogs.Get<OLVColumn>(main, column).ValuesChosenForFiltering = new System.Collections.ArrayList();
                }
                Close(main);
                Assert.Equal(columns, restored);
            }
        }

        /// <summary>
        /// Traced: the music lasts 2 s and is set to start at 2.5 s, so the show now lasts 2.5 + 2
        /// = 4.5 s, shown as "0:00:04.50".
        /// </summary>
        [Fact]
        public void MusicSettingsSetWhereTheMusicStartsPauseBeforeThatLeavesItUnplayedAndRemovingTheMusicClearsIt()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                ShowDataClass show = SignedInWithAShow();
                // The show's music file is made by copying the test tone to the show's own music
                // path, overwriting any earlier copy.
                string song = OnlineFileManager.filePathForShow(show);
                Directory.CreateDirectory(Path.GetDirectoryName(song));
                File.Copy(MusicTests.mp3, song, true);
                show.HaveMusic = true;
                // CalculateDuration is run after the music length is set, so the stored show
                // duration takes it into account.
                show.MusicDuration = 2;
                show.CalculateDuration();
                db.UpdateTable("SHOW", show);
                MainForm main = Start(show, dialogs);

                // The same event object is kept, so its Handled flag can be checked once the
                // dialog has closed.
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                dialogs.On<MusicEntryForm>(form =>
                {
                    // OnKeyPress is protected, so it is called by name. A Handled flag set to true
                    // means the start box refused the letter.
                    Dialogs.Call(Dialogs.Get<TextBox>(form, "musicStartTextBox"), "OnKeyPress", letter);
                    Dialogs.Get<TextBox>(form, "musicStartTextBox").Text = "0:00:02.50";
                    Dialogs.Click(form, "okButton");
                });
                // The music dialog's handler registered above fills in the start time and presses
                // OK.
                Dialogs.Get<ToolStripButton>(main, "editMusicStripButton").PerformClick();
                Assert.True(letter.Handled);
                // The music ends at its start plus its length.
                Assert.Equal(new object[] { 2.5f, 4.5f, "0:00:04.50" }, new object[] { db.ShowByRecID(show.RecID).MusicStart, db.ShowByRecID(show.RecID).Duration,
                    Dialogs.Get<Label>(main, "showDurationLabel").Text });

                // Play, then Pause before the music's start: the show pauses and the music was never started.
                ToolStripButton play = Dialogs.Get<ToolStripButton>(main, "playStripButton");
                // The first click starts the show; the playhead is still before the music's start
                // at 2.5 s.
                play.PerformClick();
                Assert.True(Dialogs.Get<bool>(main, "showPlaying"));
                // The second click pauses. The music has never started, so both flags read false.
                play.PerformClick();
                Assert.Equal(new object[] { false, false }, new object[] { Dialogs.Get<bool>(main, "showPlaying"), Dialogs.Get<bool>(main, "musicPlaying") });
                // The show's script is stopped before the music is removed.
                Dialogs.Call(main, "ScriptStop");

                // Removing the music asks for confirmation, and that message is the only one
                // collected in this test.
                Dialogs.Get<ToolStripButton>(main, "deleteMusicStripButton").PerformClick();
                ShowDataClass saved = db.ShowByRecID(show.RecID);
                // The expected values are no music, a length and start of 0, no file left at the
                // show's music path, and a disabled remove button.
                Assert.Equal(new object[] { false, 0f, 0f, false, false }, new object[] { saved.HaveMusic, saved.MusicDuration, saved.MusicStart, File.Exists(song),
                    Dialogs.Get<ToolStripButton>(main, "deleteMusicStripButton").Enabled });
                Assert.Equal(new[] { "Remove Music: Remove the current music for this show?" }, dialogs.messages);
                Close(main);
                // The audio is shut down after the window has closed, so the music manager has no
                // device open when the next test begins.
                MusicManager.Manager.ShutDownAudio();
            }
        }
    }
}
