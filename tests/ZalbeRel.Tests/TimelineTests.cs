/*
 * Tests the cue timeline control (CueContainer) together with CueManager against the shared
 * DatabaseManager. Cues are stored with AddCue, loaded into a timeline, then pressed, dragged,
 * keyed and painted through nested subclasses that expose the protected mouse handlers. Painting
 * is checked by rendering the control to a bitmap and testing a single pixel against black. Times
 * are read back from the database with TimeOf. xUnit builds a new instance per test, so each test
 * gets its own show (made current on DataSyncManager) and its own timeline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalbeRel.CueControls;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Timeline;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// The timeline (CueContainer) and CueManager, joined as MainForm joins them. Each test works
    /// in a show of its own.
    /// </summary>
    public class TimelineTests
    {
        /// <summary>
        /// A timeline that is pressed, dragged and painted as a user's mouse would. Row 0 of the
        /// cues lies below the 18 px header, 12 px high.
        /// </summary>
        class Timeline : CueContainer
        {
            /// <summary>
            /// 800 by 120 px, so a zoom of 10 px per second shows 80 s.
            /// </summary>
            public Timeline() { Size = new Size(800, 120); }
            /// <summary>
            /// Seconds become pixels as time times zoomLevel. At the default zoom of 10, 12 s is x
            /// 120.
            /// </summary>
            MouseEventArgs At(double time, int y) => new MouseEventArgs(MouseButtons.Left, 1, (int)(time * zoomLevel), y, 0);
            /// <summary>
            /// The default y of 24 lies inside row 0, which runs from 18 to 30.
            /// </summary>
            public void Press(double time, int y = 24) => OnMouseDown(At(time, y));
            public void DragTo(double time, int y = 24) => OnMouseMove(At(time, y));
            public void Release() => OnMouseUp(At(0, 0));
            /// <summary>
            /// A pixel that is not black means something was painted there. The default y of 26
            /// lies in row 0.
            /// </summary>
            public bool DrawnAt(int x, int y = 26)
            {
                using (Bitmap bitmap = new Bitmap(Width, Height))
                {
                    DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
                    // Colors are compared by ARGB value because Color equality also compares
                    // names.
                    return bitmap.GetPixel(x, y).ToArgb() != Color.Black.ToArgb();
                }
            }
        }

        /// <summary>
        /// The sequence entry form's timeline, 60 px high: rows 11 px apart from y 16, below the header.
        /// </summary>
        class SegmentTimeline : TimelineControl
        {
            /// <summary>
            /// A fixed zoom and fixed status colours keep the painting independent of the rest of
            /// the program.
            /// </summary>
            public SegmentTimeline() { Size = new Size(400, 60); zoomLevel = 10; getStatusColors = e => Tuple.Create(Color.Blue, Color.White, Color.Green); }
            MouseEventArgs At(double time, int y) => new MouseEventArgs(MouseButtons.Left, 1, (int)(time * zoomLevel), y, 0);
            public void Press(double time, int y) => OnMouseDown(At(time, y));
            public void DragTo(double time, int y) => OnMouseMove(At(time, y));
            public bool DrawnAt(int x, int y)
            {
                using (Bitmap bitmap = new Bitmap(Width, Height))
                {
                    DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
                    return bitmap.GetPixel(x, y).ToArgb() != Color.Black.ToArgb();
                }
            }
        }

        readonly ShowDataClass show;
        readonly Timeline timeline = new Timeline();

        public TimelineTests()
        {
            show = new ShowDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Timeline" };
            DatabaseManager.Instance.AddToTable("SHOW", show);
            DataSyncManager.Instance.currentShow = show;
            // Both the show object and its RecID are set on the sync manager.
            DataSyncManager.Instance.currentShowRecID = show.RecID;
        }

        CueDataClass AddCue(int area, int cueNumber, float time, float duration, float delay, FiringType firingType = FiringType.Cue)
        {
            CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "Cue " + area + "-" + cueNumber,
                Area = area, Cue = cueNumber, IgnitionTime = time, Duration = duration, Delay = delay, FiringType = firingType };
            // BreakTime is derived before the cue is stored. The tests below bear out ignition
            // plus delay: ignition 12.5 with delay 2 gives a break at 14.5.
            cue.CalculateBreakTime();
            DatabaseManager.Instance.AddToTable("CUE", cue);
            return cue;
        }

        /// <summary>
        /// Sorted IDs let two selections be compared regardless of their order.
        /// </summary>
        static string[] IDs(IEnumerable<CueDataClass> cues) => cues.Select(x => x.RecID).OrderBy(x => x).ToArray();

        // MainForm.SelectedCues: the selection read back from the database, earliest first.
        List<CueDataClass> Selected(params CueDataClass[] cues) => DatabaseManager.Instance.QueryCueTable("Select * FROM CUE WHERE RecID IN (" +
            string.Join(",", cues.Select(x => "'" + x.RecID + "'")) + ") ORDER BY IgnitionTime ASC, Area ASC, Cue ASC, Name ASC");

        /// <summary>
        /// Reads the stored value, not the in-memory cue passed in.
        /// </summary>
        float TimeOf(CueDataClass cue) => DatabaseManager.Instance.CueByRecID(cue.RecID).IgnitionTime;

        [Fact]
        public void EmptyCueAddedAtThePlayheadAppearsOnTheTimeline()
        {
            timeline.AddCues(DatabaseManager.Instance.AllNonStepCues(show), show);
            // 140 px at zoom 10 is 14 s, where nothing has been placed yet.
            Assert.False(timeline.DrawnAt(140));

            // MainForm.AddEmptyCue at a play-head of 12 s, merged in as SetupTimelineFromCues does.
            CueDataClass cue = DatabaseManager.Instance.AddNewCue(null, 12);
            cue.Duration = 5.0f;
            DatabaseManager.Instance.UpdateTable("CUE", cue);
            // UpdateCues merges the one changed cue into the timeline without reloading all cues.
            timeline.UpdateCues(new List<CueDataClass>() { cue });

            Assert.True(timeline.DrawnAt(140));
            Assert.False(timeline.DrawnAt(175));
        }

        [Fact]
        public void SelectionFollowsBetweenTheListAndTheTimeline()
        {
            AddCue(1, 1, 0, 5, 1);
            CueDataClass single = AddCue(2, 1, 10, 5, 1);
            CueDataClass allFirst = AddCue(3, 1, 20, 5, 1, FiringType.All);
            CueDataClass allSecond = AddCue(3, 2, 20, 5, 1, FiringType.All);
            timeline.AddCues(DatabaseManager.Instance.AllNonStepCues(show), show);

            // Wired as MainForm.TimelineLoad and CueListLoad wire them.
            List<CueDataClass> listSelection = null;
            // Each handler skips changes aimed at the other view. The timeline ignores List
            // targets and the list ignores CueArea targets, so a change is not sent back to where
            // it came from.
            CueManager.CuesChanged toTimeline = (cues, target) => { if (target != UpdateCueInterface.List) timeline.SetSelectedCues(cues, true); };
            CueManager.CuesChanged toList = (cues, target) => { if (target != UpdateCueInterface.CueArea) listSelection = cues; };
            CueManager.Manager.cuesSelectionChanged += toTimeline;
            CueManager.Manager.cuesSelectionChanged += toList;
            // Presses on the timeline are announced with the List target, so they reach
            // listSelection but do not feed back into the timeline.
            timeline.cuesSelectionChanged += cues => CueManager.Manager.cuesSelectionChanged.Invoke(cues, UpdateCueInterface.List);
            try
            {
                // One cue of an All area picked in the list brings its whole area.
                CueManager.Manager.SetSelectedCues(CueManager.Manager.FullCueSelection(new List<CueDataClass>() { allSecond }), UpdateCueInterface.CueArea);
                Assert.Equal(IDs(new[] { allFirst, allSecond }), IDs(timeline.GetSelectedCues()));
                // The selection aimed at CueArea left the list untouched.
                Assert.Null(listSelection);

                timeline.Press(12);
                // A press at 12 s selects the area 2 cue in both views.
                Assert.Equal(new[] { single.RecID }, IDs(listSelection));
                Assert.Equal(new[] { single.RecID }, IDs(timeline.GetSelectedCues()));

                timeline.Press(21);
                // A press at 21 s hits an All area, so the list receives both of its cues.
                Assert.Equal(IDs(new[] { allFirst, allSecond }), IDs(listSelection));
            }
            finally
            {
                // CueManager.Manager outlives this test, so the handlers must be removed even if
                // an assert fails.
                CueManager.Manager.cuesSelectionChanged -= toTimeline;
                CueManager.Manager.cuesSelectionChanged -= toList;
            }
        }

        [Fact]
        public void DraggingAndArrowKeysMoveTheSelectedCues()
        {
            AddCue(1, 1, 0, 5, 1);
            CueDataClass moved = AddCue(2, 1, 10, 5, 2);
            timeline.AddCues(DatabaseManager.Instance.AllNonStepCues(show), show);
            List<CueDataClass> updated = null;
            timeline.cuesUpdated += cues => updated = cues;

            // Pressed at 10.5 s and dragged 25 px at zoom 10: 2.5 s later.
            timeline.Press(10.5);
            timeline.DragTo(13);
            timeline.Release();
            Assert.Equal(moved.RecID, updated.Single().RecID);
            // 10.5 s dragged to 13 s moves the cue by 2.5 s, from 10 to 12.5. With its delay of 2,
            // the break falls at 14.5.
            Assert.Equal(12.5f, updated.Single().IgnitionTime);
            Assert.Equal(14.5f, updated.Single().BreakTime);

            // Ctrl+Left from the list steps half a second back; never before the show starts.
            timeline.SendKey(new KeyEventArgs(Keys.Left | Keys.Control));
            // 12.5 minus half a second is 12.
            Assert.Equal(12f, updated.Single().IgnitionTime);
            // After Release, a move without a new press drags nothing.
            timeline.DragTo(-50);
            Assert.Equal(12f, updated.Single().IgnitionTime);
            timeline.Press(12.5);
            timeline.DragTo(-50);
            // Dragged far before zero, the cue stops at 0.
            Assert.Equal(0f, updated.Single().IgnitionTime);
        }

        [Fact]
        public void ScrubbingThePlayheadReportsSeconds()
        {
            timeline.SetupIndicator();
            double moved = 0;
            bool down = false, up = false;
            timeline.indicatorMouseDown += location => down = true;
            timeline.indicatorMouseMove += offset => moved += offset;
            timeline.indicatorMouseUp += () => up = true;

            // y 5 lies in the 18 px header, so the press grabs the play-head rather than a cue.
            timeline.Press(0, 5);
            timeline.DragTo(3, 5);
            timeline.DragTo(-2, 5);
            timeline.Release();

            Assert.True(down && up);
            // The offsets reported between press and release must add up to zero, to three
            // decimals.
            Assert.Equal(0, moved, 3);
            // The play-head is painted at x 0 below the header.
            Assert.True(timeline.DrawnAt(0, 60));
        }

        [Fact]
        public void AlignBreakTimeContinuousAndAlignToPlayheadGiveTheExpectedTimes()
        {
            CueDataClass key = AddCue(1, 1, 10, 5, 2);
            CueDataClass longDelay = AddCue(2, 1, 11, 4, 5);
            CueDataClass shortDelay = AddCue(3, 1, 15, 3, 1);

            // Break times meet the earliest cue's at 12 s.
            CueManager.Manager.AlignBreakTime(Selected(key, longDelay, shortDelay));
            // The earliest cue breaks at 10 + 2 = 12. The others are moved to break then as well:
            // 12 − 5 = 7 and 12 − 1 = 11.
            Assert.Equal(new[] { 10f, 7f, 11f }, new[] { TimeOf(key), TimeOf(longDelay), TimeOf(shortDelay) });
            Assert.Equal(12f, DatabaseManager.Instance.CueByRecID(longDelay.RecID).BreakTime);

            // End to end from the earliest: 7 + 4, then 11 + 5.
            CueManager.Manager.ContinuousCues(Selected(key, longDelay, shortDelay));
            Assert.Equal(new[] { 11f, 7f, 16f }, new[] { TimeOf(key), TimeOf(longDelay), TimeOf(shortDelay) });

            // Only the two cues passed are moved, both to the play-head at 30.5 s.
            CueManager.Manager.AlignCuesToTimeline(Selected(key, shortDelay), 30.5);
            Assert.Equal(new[] { 30.5f, 7f, 30.5f }, new[] { TimeOf(key), TimeOf(longDelay), TimeOf(shortDelay) });

            // The bump to the next cue finds the first one igniting after the play-head.
            Assert.Equal(30.5f, CueManager.Manager.NextAvailableCueForFiring(8).IgnitionTime);
            // Nothing ignites after 31 s, so no cue is returned.
            Assert.Null(CueManager.Manager.NextAvailableCueForFiring(31));
        }

        [Fact]
        public void SetAreaFiringRealignsAllAndRapidAreas()
        {
            CueDataClass first = AddCue(5, 1, 10, 3, 1);
            CueDataClass second = AddCue(5, 2, 13, 3, 1);
            CueDataClass third = AddCue(5, 3, 17, 3, 1);
            // A cue in area 6 is left out of area 5's realignment.
            AddCue(6, 1, 40, 3, 1);

            // The grid: the first cue of the area switched to All, saved, then the area follows.
            first.FiringType = FiringType.All;
            DatabaseManager.Instance.UpdateTable("CUE", first);
            // The returned area list starts with the cue whose firing type was changed.
            List<CueDataClass> area = CueManager.Manager.SetAreaFiring(first, first.FiringType);
            Assert.Equal(first.RecID, area.First().RecID);
            Assert.Equal(IDs(new[] { first, second, third }), IDs(area));
            // All puts every cue of the area at the first cue's time.
            Assert.Equal(new[] { 10f, 10f, 10f }, new[] { TimeOf(first), TimeOf(second), TimeOf(third) });
            Assert.Equal(FiringType.All, DatabaseManager.Instance.CueByRecID(third.RecID).FiringType);
            // Any single cue of an All area expands to the whole area of three.
            Assert.Equal(3, CueManager.Manager.FullCueSelection(new List<CueDataClass>() { DatabaseManager.Instance.CueByRecID(third.RecID) }).Count);

            // Rapid: 0.27 s apart by cue number, from the first cue moved to 20 s.
            first.FiringType = FiringType.Rapid;
            first.IgnitionTime = 20;
            DatabaseManager.Instance.UpdateTable("CUE", first);
            CueManager.Manager.SetAreaFiring(first, first.FiringType);
            // 20 + 0.27 = 20.27 and 20 + 2 × 0.27 = 20.54.
            Assert.Equal(20.27, TimeOf(second), 3);
            Assert.Equal(20.54, TimeOf(third), 3);
            Assert.Equal(first.RecID, CueManager.Manager.FirstCueForArea(5, show.RecID).RecID);
        }

        // Segments 5 s long, 6 s apart, as SequenceEntryForm.UpdateTimelineData makes them from its list.
        static List<TimelineElementClass> Segments(params bool[] selected) => selected.Select((s, i) =>
            new TimelineElementClass() { Name = "Segment " + i, StartTime = i * 6, Duration = 5, Selected = s }).ToList();

        [Fact]
        public void SegmentTimelineSetAgainKeepsItsElementsWrapsRowsBelowTheHeaderAndDragsTheNewSelection()
        {
            SegmentTimeline segments = new SegmentTimeline();
            List<TimelineElementClass> elements = Segments(false, false, false, false, false);
            segments.SetElements(elements);
            segments.SetElements(elements);
            // Setting the same list twice does not add its elements again.
            Assert.Equal(5, elements.Count);
            // The fifth row passes the bottom edge and starts again at y 16.
            Assert.True(segments.DrawnAt(265, 21));

            // A press at 1 s on row y 20 falls on the first segment.
            segments.Press(1, 20);
            // The list set anew with the same segment selected, as after adding a segment.
            List<TimelineElementClass> again = Segments(true, false, false, false, false);
            segments.SetElements(again);
            // Paints once after the new list is set; the result is not checked.
            segments.DrawnAt(0, 0);
            List<TimelineElementClass> updated = null;
            segments.elementsUpdated += moved => updated = moved;
            segments.Press(1, 20);
            segments.DragTo(3, 20);
            Assert.Same(again[0], updated.Single());
            // A press at 1 s dragged to 3 s moves the segment by 2 s, from 0 to 2. The update
            // reports the object from the new list.
            Assert.Equal(2f, again[0].StartTime);
        }

        [Fact]
        public void ZoomChangesTheDrawnWidth()
        {
            AddCue(1, 1, 0, 5, 1);
            timeline.AddCues(DatabaseManager.Instance.AllNonStepCues(show), show);
            int width = timeline.AutoScrollMinSize.Width;
            // The cue spans 0–5 s, which is 0–50 px at zoom 10, so 70 px is empty.
            Assert.False(timeline.DrawnAt(70));

            timeline.zoomLevel = 20;
            // At zoom 20 the same cue spans 0–100 px: 70 px is painted and 110 px is not, and the
            // scroll width grows.
            Assert.True(timeline.DrawnAt(70));
            Assert.False(timeline.DrawnAt(110));
            Assert.True(timeline.AutoScrollMinSize.Width > width);
        }
    }
}
