/*
 * Exercises the shared DatabaseManager singleton against the local SQLite file. xUnit builds a new
 * instance for each test, so each test starts with a fresh show from Dialogs.NewShow and with
 * auto-numbering reset to on with a maximum of 12. The Cue and Stash helpers insert records with
 * new GUID RecIDs and refreshed timestamps. Each test then checks what the query, numbering, step,
 * sequence and completion methods give back. Stash items are not tied to a show, so tests that
 * look them up by name give them unique names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// The local database through DatabaseManager.Instance on the SQLite file in the test run's data
    /// folder. Every test works in a show and on stash items of its own.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// A process-wide instance, so any setting or listener a test changes stays in place for
        /// the tests that follow unless it is reset or removed.
        /// </summary>
        private readonly DatabaseManager db = DatabaseManager.Instance;
        private readonly ShowDataClass show = Dialogs.NewShow();

        public DatabaseTests()
        {
            // Set again for every test because
            // NextAreaAndCueFollowTheHighestAndRollOverAtTheMaximum changes both settings, and
            // later tests expect the maximum of 12.
            Dialogs.Setting("SettingAutoNumberCues", true);
            Dialogs.Setting("SettingAutoNumberMax", 12);
        }

        private CueDataClass Cue(string name, float time, int cueType = 0, float duration = 1)
        {
            CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = name, IgnitionTime = time, Duration = duration, CueType = cueType };
            // The timestamp is set before the insert so the stored row has one to compare against.
            cue.RefreshTimestamp();
            db.AddToTable("CUE", cue);
            return cue;
        }

        private StashItemDataClass Stash(string name, int stock)
        {
            // Duration 4, Delay 1.5, Shots 9 and Caliber 2 are the values AddNewCue is expected to
            // copy onto a new cue in AddNewCueAtTimeOrAfterTheLastCue.
            StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = name, Stock = stock, Duration = 4, Delay = 1.5f, Shots = 9, Caliber = 2, UPC = "U-" + name };
            item.RefreshTimestamp();
            db.AddToTable("STASH", item);
            return item;
        }

        [Fact]
        public void CueIsStoredUpdatedAndReadBack()
        {
            // The apostrophe in the name checks that the insert quotes text values rather than
            // breaking the SQL.
            CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "O'Brien", Area = 3, Cue = 7, IgnitionTime = 12.5f, FiringType = FiringType.Rapid, StepID = "s1", StepOrder = 2 };
            cue.RefreshTimestamp();
            db.AddToTable("CUE", cue);

            CueDataClass stored = db.CueByRecID(cue.RecID);
            // Kept as one comment for the whole stub because a ReportParameter here holds a single
            // Value, where the ReportParameter class of Microsoft.Reporting.WinForms holds a
            // Values collection and a Visible flag.
            Assert.Equal(new object[] { "O'Brien", 3, 7, 12.5f, FiringType.Rapid, "s1", 2, false, DateTimeKind.Utc },
                new object[] { stored.Name, stored.Area, stored.Cue, stored.IgnitionTime, stored.FiringType, stored.StepID, stored.StepOrder, stored.WasDeleted, stored.Timestamp.Kind });
            Assert.Equal(cue.Timestamp, stored.Timestamp);

            stored.Name = "Changed";
            db.UpdateTable("CUE", stored);
            // RefreshCue reloads the row into the same object it was given and returns that
            // object; a RecID with no row gives null.
            Assert.Same(cue, db.RefreshCue(cue));
            Assert.Equal("Changed", cue.Name);
            Assert.Null(db.RefreshCue(new CueDataClass() { RecID = "missing" }));
        }

        [Fact]
        public void MarkDeletedIsSoftDeleteWithNewTimestamp()
        {
            CueDataClass cue = Cue("gone", 1);
            DateTime before = cue.Timestamp;
            // A GUID is added to the name because stash items are shared across tests rather than
            // kept per show.
            StashItemDataClass item = Stash("gone" + Guid.NewGuid(), 1);
            SequenceDataClass sequence = new SequenceDataClass() { RecID = Guid.NewGuid().ToString(), Name = "seq" };
            db.AddToTable("SEQUENCE", sequence);
            // The pause makes the timestamps the Mark calls set strictly later than before, even
            // with a coarse clock.
            System.Threading.Thread.Sleep(20);

            db.MarkCueDeleted(cue);
            db.MarkStashItemDeleted(item);
            db.MarkSequenceDeleted(sequence);

            // By default AllCues leaves out soft-deleted cues; passing true includes them, which
            // is how the deleted row is still found.
            Assert.Empty(db.AllCues(show));
            CueDataClass stored = db.AllCues(show, true).Single();
            Assert.True(stored.WasDeleted);
            Assert.True(stored.Timestamp > before);
            Assert.DoesNotContain(db.AllStashItems(false), x => x.RecID == item.RecID);
            Assert.Contains(db.AllStashItems(true), x => x.RecID == item.RecID && x.WasDeleted);
            Assert.DoesNotContain(db.AllSequenceItems(false), x => x.RecID == sequence.RecID);
            Assert.True(db.SequenceByRecID(sequence.RecID).WasDeleted);
        }

        [Fact]
        public void CueListsAreSplitByCueTypeAndOrdered()
        {
            Cue("late", 20);
            Cue("early", 5);
            Cue("light", 10, (int)CueType.DMX);
            CueDataClass step2 = Cue("step2", 0, (int)CueType.Step);
            step2.StepOrder = 2;
            db.UpdateTable("CUE", step2);
            CueDataClass step1 = Cue("step1", 3, (int)CueType.Step);
            step1.StepOrder = 1;
            db.UpdateTable("CUE", step1);

            // AllCues orders by ignition time only: step2 at 0, step1 at 3, early at 5, light at
            // 10, late at 20. AllStepCues instead orders step1 before step2 by StepOrder.
            Assert.Equal(new[] { "step2", "step1", "early", "light", "late" }, db.AllCues(show).Select(x => x.Name));
            Assert.Equal(new[] { "early", "late" }, db.AllFiringCues(show).Select(x => x.Name));
            Assert.Equal(new[] { "light" }, db.AllDMXCues(show, false).Select(x => x.Name));
            Assert.Equal(new[] { "step1", "step2" }, db.AllStepCues(show, false).Select(x => x.Name));
            Assert.Equal(new[] { "early", "light", "late" }, db.AllNonStepCues(show).Select(x => x.Name));

            // ShowDataClass.CalculateDuration relies on AllCues being in time order.
            show.CalculateDuration();
            // 21 is the last cue, late, at 20 plus its default duration of 1.
            Assert.Equal(21, show.Duration);
        }

        [Fact]
        public void AddNewCueAtTimeOrAfterTheLastCue()
        {
            StashItemDataClass item = Stash("Comet", 5);
            Cue("first", 10, 0, 4);

            // For a stash item, AddNewCue copies the item's values. BreakTime comes out as
            // ignition plus delay: 2.5 + 1.5 = 4. CueType is Cube.
            CueDataClass atTime = db.AddNewCue(item, 2.5);
            // A time of -1 appends after the last cue's end. first runs from 10 for 4 seconds, so
            // the new cue starts at 14. A null item leaves Name and StashID null.
            CueDataClass atEnd = db.AddNewCue(null, -1);

            Assert.Equal(new object[] { "Comet", 4f, 1.5f, 9, 2, item.RecID, show.RecID, 2.5f, 4f, (int)CueType.Cube },
                new object[] { atTime.Name, atTime.Duration, atTime.Delay, atTime.Shots, atTime.Caliber, atTime.StashID, atTime.ShowID, atTime.IgnitionTime, atTime.BreakTime, atTime.CueType });
            Assert.Equal(14f, atEnd.IgnitionTime);
            Assert.Null(atEnd.Name);
            Assert.Null(atEnd.StashID);
            Assert.Equal(3, db.AllCues(show).Count);
            // A new cue gets the module with this RecID. The last test reads the same RecID back
            // as the 12-cue generic4 hardware.
            Assert.Equal("mPxIUtd0CihBWKdYahUM", db.CueByRecID(atEnd.RecID).Module().RecID);
        }

        [Fact]
        public void NextAreaAndCueFollowTheHighestAndRollOverAtTheMaximum()
        {
            Assert.Equal(Tuple.Create(1, 1), db.GetNextAvailableAreaAndCue(false));
            CueDataClass cue = Cue("c", 0);
            cue.Area = 2;
            cue.Cue = 12;
            db.UpdateTable("CUE", cue);
            CueDataClass dmx = Cue("dmx", 0, (int)CueType.DMX);
            dmx.Area = 9;
            db.UpdateTable("CUE", dmx);

            // The highest used pair is area 2, cue 12. Cue 12 is the maximum, so the next pair
            // rolls over to area 3, cue 1. The DMX cue in area 9 is not counted.
            Assert.Equal(Tuple.Create(3, 1), db.GetNextAvailableAreaAndCue(false));
            Dialogs.Setting("SettingAutoNumberMax", 24);
            // With the maximum raised to 24, cue 12 no longer rolls over, giving area 2, cue 13.
            Assert.Equal(Tuple.Create(2, 13), db.GetNextAvailableAreaAndCue(false));
            // A reserved pair counts as used; an unreserved one does not.
            Assert.Equal(Tuple.Create(2, 13), db.GetNextAvailableAreaAndCue(true));
            Assert.Equal(Tuple.Create(2, 14), db.GetNextAvailableAreaAndCue(false));
            // AddNewCue takes the next free pair, 2/14, the same one the unreserved call just
            // reported.
            CueDataClass added = db.AddNewCue(null, 0);
            Assert.Equal(Tuple.Create(2, 14), Tuple.Create(added.Area, added.Cue));

            Dialogs.Setting("SettingAutoNumberCues", false);
            // With auto-numbering off, a new cue gets cue number 0.
            Assert.Equal(0, db.AddNewCue(null, 0).Cue);
        }

        [Fact]
        public void StepCuesStartANewStepOrJoinOne()
        {
            StashItemDataClass item = Stash("Fountain", 3);
            // A null StepID starts a new step numbered after the existing steps, so first gets
            // order 1 and second gets order 2. Passing an existing StepID and order puts the cue
            // into that step.
            CueDataClass first = db.AddNewStepCue(item, null, 0);
            CueDataClass second = db.AddNewStepCue(item, null, 0);
            CueDataClass joined = db.AddNewStepCue(item, first.StepID, first.StepOrder);

            Assert.Equal(new[] { 1, 2, 1 }, new[] { first.StepOrder, second.StepOrder, joined.StepOrder });
            Assert.NotEqual(first.StepID, second.StepID);
            Assert.Equal(first.StepID, joined.StepID);
            Assert.All(db.AllStepCues(show, false), x => Assert.Equal((int)CueType.Step, x.CueType));
            Assert.Empty(db.AllNonStepCues(show));
        }

        [Fact]
        public void MarkShowCompletedTakesFiredCuesOffTheStash()
        {
            StashItemDataClass item = Stash("Cake", 5);
            db.AddNewCue(item, 1);
            db.AddNewCue(item, 2);
            item.UpdateAvailable();
            // Available is stock minus the cues that use the item: 5 − 2 = 3.
            Assert.Equal(3, item.Available);
            List<BaseDataClass> notified = null;
            DatabaseManager.DataChanged listener = (table, records) => { if (table == "STASH") notified = records.ToList(); };
            // Removed in finally so a failing call leaves no handler on the shared singleton for
            // later tests.
            db.dataChanged += listener;
            try
            {
                db.MarkShowCompleted(show);
            }
            finally
            {
                db.dataChanged -= listener;
            }

            StashItemDataClass stored = db.StashItemByRecID(item.RecID);
            stored.UpdateAvailable();
            // Completing the show takes the two fired cues off stock, 5 − 2 = 3. Available stays 3
            // because the completed cues are no longer counted against it.
            Assert.Equal(3, stored.Stock);
            Assert.Equal(3, stored.Available);
            Assert.Equal(item.RecID, ((StashItemDataClass)notified.Single()).RecID);
            Assert.True(db.ShowByRecID(show.RecID).Completed);
            Assert.All(db.AllCues(show), x => Assert.Equal(CueStatus.Complete, x.Status));
        }

        [Fact]
        public void SqlFragmentsFromTheCodeRunAsGiven()
        {
            string name = "Rock'n " + Guid.NewGuid();
            StashItemDataClass item = Stash(name, 2);
            CueDataClass a = db.AddNewCue(item, 8);
            CueDataClass b = db.AddNewCue(item, 3);
            b.Status = CueStatus.Complete;
            db.UpdateTable("CUE", b);

            // b was set to Complete, so the Status condition leaves only a and the count is 1.
            Assert.Equal(1, (int)db.GetRecordCount("CUE", "StashID == '" + item.RecID + "' AND WasDeleted == False AND Status != 2"));
            Assert.Equal(a.RecID, db.CueBy("WasDeleted = False AND RecID == '" + a.RecID + "'").RecID);
            // The name's apostrophe is doubled for the SQL literal, and COLLATE NOCASE lets the
            // upper-cased name match the stored one.
            Assert.Equal(item.RecID, db.StashItemBy("WasDeleted = False AND Name = '" + name.ToUpper().Replace("'", "''") + "' COLLATE NOCASE").RecID);
            Assert.Equal(item.RecID, db.StashItemBy("WasDeleted = False AND (Name = 'none' COLLATE NOCASE OR UPC = '" + item.UPC.Replace("'", "''") + "')").RecID);
            // 'x''y' is the literal x'y, which matches no RecID, so the result is null.
            Assert.Null(db.StashItemBy("WasDeleted = False AND RecID == 'x''y'"));
            // The ORDER BY puts b, at ignition 3, ahead of a, at ignition 8.
            Assert.Equal(new[] { b.RecID, a.RecID }, db.QueryCueTable("Select * FROM CUE WHERE RecID IN ('" + a.RecID + "','" + b.RecID + "') ORDER BY IgnitionTime ASC, Area ASC, Cue ASC, Name ASC").Select(x => x.RecID));
        }

        [Fact]
        public void SequenceSegmentsBecomeDmxCuesAfterTheLastCue()
        {
            Cue("first", 10, 0, 5);
            SequenceDataClass sequence = new SequenceDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Wash" };
            db.AddToTable("SEQUENCE", sequence);
            foreach (float start in new[] { 0f, 2f })
            {
                // FireOrder puts the segment starting at 2 first and the one starting at 0 second.
                SegmentDataClass segment = new SegmentDataClass() { RecID = Guid.NewGuid().ToString(), SequenceID = sequence.RecID, IgnitionTime = start, Duration = 2, DMXUniverse = 1, DMXChannel = 4, DMXValue = 255, FireOrder = start == 0 ? 2 : 1 };
                db.AddToTable("SEGMENT", segment);
            }
            // Segments come back in the list order the sequence was saved in.
            Assert.Equal(new[] { 2f, 0f }, db.AllSegments(sequence, false).Select(x => x.IgnitionTime));

            List<CueDataClass> cues = db.AddNewCuesFromSequence(sequence);

            // The cues are placed after the last cue's end, 10 + 5 = 15, and keep their segment
            // offsets of 0 and 2, giving 15 and 17.
            Assert.Equal(new[] { 15f, 17f }, db.AllDMXCues(show, false).Select(x => x.IgnitionTime));
            Assert.All(cues, x => Assert.Equal(new object[] { show.RecID, (int)CueType.DMX, 4, 255 }, new object[] { x.ShowID, x.CueType, x.DMXChannel, x.DMXValue }));
        }

        [Fact]
        public void StashItemsFromTheMasterStashAndReplacingACuesItem()
        {
            MasterStashDataClass master = new MasterStashDataClass(new OnlineMasterStashDataClass() { RecID = "online1", Name = "Mine", Duration = 3, Shots = 25, UPC = "123", Manufacturer = "Maker" });
            StashItemDataClass one = db.AddStashItemFromMasterStash(master);
            StashItemDataClass two = db.AddStashItemFromMasterStash(master);
            // Each call makes a new stash item, even when it comes from the same master entry.
            Assert.NotEqual(one.RecID, two.RecID);
            StashItemDataClass stored = db.StashItemByRecID(one.RecID);
            Assert.Equal(new object[] { "Mine", 3f, 25, "123", "Maker" }, new object[] { stored.Name, stored.Duration, stored.Shots, stored.UPC, stored.Manufacturer });

            CueDataClass cue = db.AddNewCue(null, 1);
            // UpdateCue copies the item's name and shots onto the cue and points its StashID at
            // that item.
            db.UpdateCue(cue, stored);
            Assert.Equal(new object[] { "Mine", 25, one.RecID }, new object[] { db.CueByRecID(cue.RecID).Name, db.CueByRecID(cue.RecID).Shots, db.CueByRecID(cue.RecID).StashID });
        }

        [Fact]
        public void OpenDatabaseCreatesTheFileWithTheFiringModulesAndDeleteDatabaseRemovesIt()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZalbeRel", "Database");
            // This test wipes the shared database file, so the show made for it no longer exists
            // after the file is reopened.
            db.DeleteDatabase();
            Assert.Empty(Directory.GetFiles(folder));
            // OpenDatabase returns true only when it creates the file; a second call finds the
            // file and returns false.
            Assert.True(db.OpenDatabase());
            Assert.False(db.OpenDatabase());
            Assert.Null(db.ShowByRecID(show.RecID));

            HardwareDataClass generic = db.HardwareByRecID("mPxIUtd0CihBWKdYahUM");
            HardwareDataClass dc24a = db.HardwareByRecID("JoZ1bS3Z5WlLr7yVoSGB");
            Assert.Equal(new object[] { 12, ModuleType.generic4, 24, ModuleType.bilusocnDC24A }, new object[] { generic.Cues, generic.moduleType(), dc24a.Cues, dc24a.moduleType() });
            // A freshly created database holds exactly the two hardware records checked above.
            Assert.Equal(2, db.AllHardware().Count);
        }
    }
}
