/*
 * Drives the sequence entry, sequence list, DMX entry and main window forms the way a user would,
 * then checks what they store through DatabaseManager and what they send to the DMX cube on
 * universe 1. Input is faked by invoking the controls' protected mouse, key and idle handlers
 * through reflection, because the tests pump no message loop. Dialogs queues a handler for each
 * modal form before it is shown and collects the message boxes it answers. Helpers build sequences
 * straight into the database and print segments and cues as one comparable string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;
using ZalbeRel.CueControls;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Network;
using ZalbeRel.Timeline;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// Sequences and DMX cues through the sequence and DMX entry forms and the main window, with
    /// the stand-in cubes of CubesFixture (the DMX cube on universe 1). Each test works in a show
    /// of its own.
    /// </summary>
    public class SequenceTests : IClassFixture<CubesFixture>
    {
        /// <summary>
        /// Shared across the class; the constructor reconnects it and empties what it has received,
        /// so each test sees only its own traffic.
        /// </summary>
        private readonly CubesFixture cubes;
        /// <summary>
        /// A fresh show per test instance; xUnit makes a new instance for every test, so cues
        /// created here never mix with another test's.
        /// </summary>
        private readonly ShowDataClass show = Dialogs.NewShow();

        public SequenceTests(CubesFixture cubes)
        {
            this.cubes = cubes;
            // Connection attempts may have been paused by an earlier test; the wait below then
            // blocks until the universe 1 socket exists, so play and arm have somewhere to send.
            SocketsManager.Manager.PauseAttemptingToConnect(false);
            CubesFixture.Wait(() => SocketsManager.Manager.GetDMXSocketForUniverse(1) != null);
            // Emptied after the socket is up, so the Received lists asserted later start with this
            // test's first message.
            cubes.dmxCube.Clear();
            // Arming uploads only while no script is marked uploaded; another test's show may still be.
            ScriptSyncManager.Manager.scriptUploaded = false;
        }

        /// <summary>
        /// Calls a protected On… handler by reflection, so the control runs the same code as for
        /// real input.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // Looked up on the runtime type, which finds the handler even when a derived control
            // overrides it.
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Clicks the cell as a mouse would (press and release); the editor that opens, or null.
        /// </summary>
        internal static Control ClickCell(ObjectListView list, object model, OLVColumn column)
        {
            // The row's bounds only give the vertical position; the horizontal one comes from the
            // column widths.
            Rectangle row = list.Items[list.IndexOf(model)].Bounds;
            // Sums the widths of every column shown to the left of this one, by display order
            // rather than by index, and steps 4 pixels inside. With columns 60 and 80 wide before
            // it, x is the row's left edge plus 144.
            int x = row.Left + list.Columns.Cast<ColumnHeader>().Where(c => c.DisplayIndex < column.DisplayIndex).Sum(c => c.Width) + 4;
            // Vertically centred in the row, so the click cannot land on a neighbouring row.
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, x, row.Top + row.Height / 2, 0);
            // Counted before the click: a cell editor is added as a child control, so any growth
            // in the count shows that one opened.
            int controls = list.Controls.Count;
            Raise(list, "OnMouseDown", click);
            Raise(list, "OnMouseUp", click);
            // The newest child is the editor; a click that opens nothing returns null.
            return list.Controls.Count > controls ? list.Controls.Cast<Control>().Last() : null;
        }

        /// <summary>
        /// Clicks the cell, types into the editor that opens and ends the edit as Enter does.
        /// </summary>
        private static void EditCell(ObjectListView list, object model, OLVColumn column, string text)
        {
            // An editor is expected here; a null from ClickCell would fail at the next
            // dereference.
            Control editor = ClickCell(list, model, column);
            // Numeric columns open an IntUpDown, whose Value has to be set; its text alone would
            // not be committed.
            if (editor is IntUpDown)
            {
                ((IntUpDown)editor).Value = int.Parse(text);
            }
            else
            {
                // Other editors take the raw text, so times such as "0:00:01.00" are left for the
                // column to parse.
                editor.Text = text;
            }
            // Commits the edit to the model as Enter would, which is what the form then reacts to.
            list.FinishCellEdit();
        }

        /// <summary>
        /// Raises Application.Idle as the message loop does when it runs out of messages (pumping
        /// with DoEvents never does): the lists report selection changes then. Done before a form
        /// is closed, so that no change is left to report once its window is gone.
        /// </summary>
        internal static void Idle()
        {
            // Looked up with both visibility flags so the call does not depend on whether the
            // method is public.
            typeof(Application).GetMethod("RaiseIdle", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Replaces the whole selection with the given models; an empty array clears it.
        /// </summary>
        internal static void Select(ObjectListView list, params object[] models)
        {
            list.SelectedObjects = models.ToList();
            // Without the idle pass, handlers that enable buttons or load the selected item would
            // not run before the test's next step.
            Idle();
        }

        /// <summary>
        /// Delete pressed in the control as the message loop hands a key on: to the shortcuts first
        /// (PreProcessMessage), then, if none took it, to the control itself.
        /// </summary>
        private static void PressDelete(Control control)
        {
            // A key-down message carrying Delete, addressed to the control's own window handle;
            // reading Handle creates that window if it does not exist yet.
            Message down = Message.Create(control.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
            // True means a shortcut or the form consumed the key, and the control must not see it
            // as well.
            if (!control.PreProcessMessage(ref down))
            {
                // Invoked through Control's method info, yet dispatched virtually, so a TextBox or
                // list override receives the message.
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { down });
            }
        }

        private static string Segments(IEnumerable<CueDataClass> segments)
        {
            return string.Join(" ", segments.Select(x => x.DMXUniverse + "/" + x.DMXChannel + "@" + x.IgnitionTime + "+" + x.Duration + "=" + x.DMXValue + x.Description));
        }

        /// <summary>
        /// Writes a sequence and one segment per channel straight to the database, bypassing the
        /// forms, as the starting data of a test.
        /// </summary>
        private SequenceDataClass NewSequence(string name, params int[] channels)
        {
            // Duration equals the channel count because the segments start a second apart and last
            // a second each; three channels end at 3.
            SequenceDataClass sequence = new SequenceDataClass() { RecID = Guid.NewGuid().ToString(), Name = name, Duration = channels.Length };
            sequence.SetUpTimestamp();
            DatabaseManager.Instance.AddToTable("SEQUENCE", sequence);
            // Segment i gets fire order i+1, start time i, a 1 second duration and value 100+i.
            for (int i = 0; i < channels.Length; i++)
            {
                // Channels above 512 go to universe 2 with the channel taken modulo 512: 515
                // becomes universe 2, channel 3, a universe with no connected cube.
                SegmentDataClass segment = new SegmentDataClass() { RecID = Guid.NewGuid().ToString(), SequenceID = sequence.RecID, FireOrder = i + 1,
                    DMXUniverse = channels[i] > 512 ? 2 : 1, DMXChannel = channels[i] % 512, DMXValue = 100 + i, IgnitionTime = i, Duration = 1 };
                segment.SetUpTimestamp();
                DatabaseManager.Instance.AddToTable("SEGMENT", segment);
            }
            return sequence;
        }

        [Fact]
        public void SequenceOfSegmentsIsEnteredReorderedSavedAndReopenedWithASegmentDeleted()
        {
            // A GUID in the name keeps the sequence unique in a database that other tests also
            // write to.
            string name = "Sweep " + Guid.NewGuid();
            string entered = null;
            using (Dialogs dialogs = new Dialogs())
            {
                // Opened from SequenceListForm's Add button.
                dialogs.On<SequenceListForm>(list =>
                {
                    // Opening the entry form from inside the list's handler runs the queued
                    // SequenceEntryForm handler before the list closes.
                    Dialogs.Get<ToolStripButton>(list, "addSequenceStripButton").PerformClick();
                    list.Close();
                });
                dialogs.On<SequenceEntryForm>(form =>
                {
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = name;
                    for (int i = 0; i < 3; i++)
                    {
                        // Three blank segments; the final assertion shows they come in on channels
                        // 1, 2 and 2.
                        Dialogs.Click(form, "addSegmentButton");
                    }
                    ObjectListView list = Dialogs.Get<ObjectListView>(form, "segmentsListView");
                    List<SegmentDataClass> rows = list.Objects.Cast<SegmentDataClass>().ToList();
                    // Rows are captured once, so the indices below keep naming the same segments
                    // after the list reorders.
                    Action<int, string, string> edit = (row, column, text) => EditCell(list, rows[row], Dialogs.Get<OLVColumn>(form, column), text);
                    edit(0, "durationColumn", "2");
                    edit(0, "valueColumn", "200");
                    edit(0, "descriptionColumn", "red");
                    edit(1, "startTimeColumn", "2");
                    edit(1, "durationColumn", "1.5");
                    edit(1, "valueColumn", "100");
                    edit(2, "channelColumn", "7");
                    edit(2, "startTimeColumn", "3.5");
                    // A clock-style duration; it is stored as 1 second, as the expected "+1"
                    // shows.
                    edit(2, "durationColumn", "0:00:01.00");
                    edit(2, "valueColumn", "50");
                    // Row 1 is selected so the duplicate below copies it: 1/2@2+1.5=100 appears
                    // twice in the result.
                    Select(list, rows[1]);
                    Dialogs.Click(form, "duplicateSegmentButton");
                    // Three added plus one duplicated gives four elements on the timeline.
                    Assert.Equal(4, Dialogs.Get<List<TimelineElementClass>>(Dialogs.Get<TimelineControl>(form, "timelineControl"), "elements").Count);
                    // The last row dragged onto the first.
                    ConstructorInfo drop = typeof(ModelDropEventArgs).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
                    // The internal constructor takes the dragged models and the target; moving
                    // channel 7's segment onto row 0 puts it first, ahead of the earlier-starting
                    // segments.
                    Dialogs.Call(form, "segmentsListView_ModelDropped", list, drop.Invoke(new object[] { new ArrayList() { rows[2] }, rows[0] }));
                    // Taken from the form before saving, so the reopened form can be compared
                    // against exactly what was entered.
                    entered = Segments(list.Objects.Cast<SegmentDataClass>());
                    // Lets pending selection handlers run before Save closes the form.
                    Idle();
                    Dialogs.Get<ToolStripButton>(form, "saveButton").PerformClick();
                });
                using (SequenceListForm form = new SequenceListForm())
                {
                    form.ShowDialog();
                }
                // List order follows the drag, not the start times.
                Assert.Equal("1/7@3.5+1=50 1/1@0+2=200red 1/2@2+1.5=100 1/2@2+1.5=100", entered);

                SequenceDataClass sequence = DatabaseManager.Instance.AllSequenceItems(false).Single(x => x.Name == name);
                // The saved duration is the latest segment end: 3.5+1 = 4.5, later than 0+2 and
                // 2+1.5.
                Assert.Equal(4.5f, sequence.Duration);
                dialogs.On<SequenceEntryForm>(form =>
                {
                    ObjectListView list = Dialogs.Get<ObjectListView>(form, "segmentsListView");
                    Assert.Equal(entered, Segments(list.Objects.Cast<SegmentDataClass>()));
                    // The last row is one of the two identical channel 2 segments.
                    Select(list, list.Objects.Cast<object>().Last());
                    Dialogs.Click(form, "deleteSegmentButton");
                    Idle();
                    Dialogs.Get<ToolStripButton>(form, "saveButton").PerformClick();
                });
                using (SequenceEntryForm form = new SequenceEntryForm() { sequenceRecID = sequence.RecID })
                {
                    form.ShowDialog();
                }
                // Only three segments remain in the non-deleted set.
                Assert.Equal("1/7@3.5+1=50 1/1@0+2=200red 1/2@2+1.5=100", Segments(DatabaseManager.Instance.AllSegments(sequence, false)));
                // The removed segment stays in the table, marked deleted, and is visible only when
                // deleted rows are requested.
                Assert.Single(DatabaseManager.Instance.AllSegments(sequence, true), x => x.WasDeleted);
            }
        }

        [Fact]
        public void SequenceEntryTakesDeleteInItsTextBoxesAsTextMarksATimelineDragChangedAndKeepsItsSequenceOnARefusedNew()
        {
            // Stored as 1/3@0+1=100, 1/4@1+1=101 and 1/5@2+1=102.
            SequenceDataClass sequence = NewSequence("Fan " + Guid.NewGuid(), 3, 4, 5);
            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.On<SequenceEntryForm>(form =>
                {
                    ObjectListView list = Dialogs.Get<ObjectListView>(form, "segmentsListView");
                    ToolStripButton save = Dialogs.Get<ToolStripButton>(form, "saveButton");
                    TimelineControl timeline = Dialogs.Get<TimelineControl>(form, "timelineControl");
                    // Painting lays out the timeline, which fills each element's rectangle used
                    // below.
                    timeline.Refresh();
                    Rectangle first = Dialogs.Get<List<TimelineElementClass>>(timeline, "elements")[0].rectangle;
                    // Nothing changed yet, so Save starts disabled.
                    Assert.False(save.Enabled);
                    Raise(timeline, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, first.Left + 2, first.Top + 2, 0));
                    // Moving by zoomLevel pixels moves the first segment by one second, from 0 to
                    // 1, as the final assertion shows.
                    Raise(timeline, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, first.Left + 2 + timeline.zoomLevel, first.Top + 2, 0));
                    Raise(timeline, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, first.Left + 2 + timeline.zoomLevel, first.Top + 2, 0));
                    // The drag alone marks the form changed.
                    Assert.True(save.Enabled);

                    Select(list, list.Objects.Cast<object>().Last());
                    TextBox name = Dialogs.Get<TextBox>(form, "nameTextBox");
                    name.Text = "XFan";
                    // The caret is placed at the start so Delete removes the leading "X", leaving
                    // "Fan".
                    name.Select(0, 0);
                    PressDelete(name);
                    // The text box kept the key; had the form's Delete shortcut taken it, the
                    // selected segment would have been deleted instead.
                    Assert.Equal("Fan", name.Text);
                    // A cell being edited: its editor's text.
                    object row = list.Objects.Cast<object>().First();
                    Rectangle bounds = list.Items[list.IndexOf(row)].Bounds;
                    OLVColumn description = Dialogs.Get<OLVColumn>(form, "descriptionColumn");
                    // Same position calculation as ClickCell, kept inline so the editor can be
                    // cast and typed into directly.
                    int x = bounds.Left + list.Columns.Cast<ColumnHeader>().Where(c => c.DisplayIndex < description.DisplayIndex).Sum(c => c.Width) + 4;
                    MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, x, bounds.Top + bounds.Height / 2, 0);
                    Raise(list, "OnMouseDown", click);
                    Raise(list, "OnMouseUp", click);
                    TextBox editor = (TextBox)list.Controls.Cast<Control>().Last();
                    editor.Text = "xred";
                    editor.Select(0, 0);
                    PressDelete(editor);
                    // Delete in the cell editor also edits text: "xred" becomes "red", and the row
                    // count below is still 3.
                    Assert.Equal("red", editor.Text);
                    list.FinishCellEdit();
                    Assert.Equal(3, list.Objects.Cast<object>().Count());
                    // Delete on the list itself deletes the selected segment.
                    Select(list, list.Objects.Cast<object>().Last());
                    // No text box has focus here, so the key reaches the list and removes the
                    // selected channel 5 segment.
                    PressDelete(list);
                    Assert.Equal(2, list.Objects.Cast<object>().Count());

                    // New, refused for the missing name, leaves the sequence and its segments in the form.
                    name.Text = "";
                    // The empty name makes New fail validation, producing the single missing-name
                    // message asserted after the form closes.
                    Dialogs.Get<ToolStripButton>(form, "newButton").PerformClick();
                    // The refusal leaves the two segments in place rather than clearing the form.
                    Assert.Equal(2, list.Objects.Cast<object>().Count());
                    name.Text = "Fan";
                    // Selection handlers run before Save closes the form.
                    Idle();
                    save.PerformClick();
                });
                using (SequenceEntryForm form = new SequenceEntryForm() { sequenceRecID = sequence.RecID })
                {
                    form.ShowDialog();
                }
                // Exactly one message box was shown: the one refusing New.
                Assert.Equal(new[] { "Missing Field: The Name field is required for a Sequence to be considered valid." }, dialogs.messages);
            }
            Assert.Equal("Fan", DatabaseManager.Instance.SequenceByRecID(sequence.RecID).Name);
            // Channel 3 was moved to 1 second and described "red"; channel 5 was deleted.
            Assert.Equal("1/3@1+1=100red 1/4@1+1=101", Segments(DatabaseManager.Instance.AllSegments(sequence, false)));
        }

        [Fact]
        public void SequenceDuplicatedFromTheListThenRevertedIsSavedWithCopiesOfTheSegmentsAsDragged()
        {
            SequenceDataClass sequence = NewSequence("Ring " + Guid.NewGuid(), 6, 7);
            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.On<SequenceEntryForm>(form =>
                {
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = "Ring copy";
                    // Reverting a duplicate reloads the copy rather than emptying it; both
                    // segments are still listed.
                    Dialogs.Get<ToolStripButton>(form, "revertButton").PerformClick();
                    Assert.Equal(2, Dialogs.Get<ObjectListView>(form, "segmentsListView").Objects.Cast<object>().Count());
                    // The copies have no RecID yet: the second one dragged a second later moves itself.
                    TimelineControl timeline = Dialogs.Get<TimelineControl>(form, "timelineControl");
                    timeline.Refresh();
                    // The copy's second segment is channel 7, starting at 1.
                    Rectangle second = Dialogs.Get<List<TimelineElementClass>>(timeline, "elements")[1].rectangle;
                    Raise(timeline, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, second.Left + 2, second.Top + 2, 0));
                    // One zoomLevel to the right moves it from 1 to 2 seconds.
                    Raise(timeline, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, second.Left + 2 + timeline.zoomLevel, second.Top + 2, 0));
                    Raise(timeline, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, second.Left + 2 + timeline.zoomLevel, second.Top + 2, 0));
                    // Set again because the revert above restored the name.
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = "Ring copy";
                    Idle();
                    Dialogs.Get<ToolStripButton>(form, "saveButton").PerformClick();
                });
                // duplicateRecord makes the form open a copy of the sequence instead of the
                // sequence itself.
                using (SequenceEntryForm form = new SequenceEntryForm() { sequenceRecID = sequence.RecID, duplicateRecord = true })
                {
                    form.ShowDialog();
                }
            }
            SequenceDataClass copy = DatabaseManager.Instance.AllSequenceItems(false).Single(x => x.Name == "Ring copy");
            // The source sequence keeps its original timings.
            Assert.Equal("1/6@0+1=100 1/7@1+1=101", Segments(DatabaseManager.Instance.AllSegments(sequence, false)));
            // Only the copy's channel 7 segment moved.
            Assert.Equal("1/6@0+1=100 1/7@2+1=101", Segments(DatabaseManager.Instance.AllSegments(copy, false)));
        }

        [Fact]
        public void PlaySendsTheSegmentsToTheDMXCubeOfTheirUniverseAndStopStopsIt()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Action<SequenceDataClass> open = sequence =>
                {
                    using (SequenceEntryForm form = new SequenceEntryForm() { sequenceRecID = sequence.RecID })
                    {
                        form.ShowDialog();
                    }
                };
                dialogs.On<SequenceEntryForm>(form =>
                {
                    Dialogs.Get<ToolStripButton>(form, "playButton").PerformClick();
                    // The running state is reached asynchronously, so it is polled rather than
                    // read once.
                    Assert.True(Dialogs.WaitFor(() => cubes.dmxCube.state == "running"));
                    Dialogs.Get<ToolStripButton>(form, "stopButton").PerformClick();
                    Assert.True(Dialogs.WaitFor(() => cubes.dmxCube.state == "stopped"));
                    form.Close();
                });
                open(NewSequence("Play " + Guid.NewGuid(), 3, 4));
                // The upload is bracketed by SD-S and SD-E, with one SI line per segment in fire
                // order carrying channels 3 and 4 and values 100 and 101; start and stop follow.
                Assert.Equal(new[] { "SD-S", "SI|0,1,3,100", "SI|1,1,4,101", "SD-E", "S-START", "S-STOP" }, cubes.dmxCube.Received());

                // No cube is connected for universe 2.
                dialogs.On<SequenceEntryForm>(form =>
                {
                    Dialogs.Get<ToolStripButton>(form, "playButton").PerformClick();
                    form.Close();
                });
                // Channel 515 maps to universe 2, which has no connected cube.
                open(NewSequence("Other " + Guid.NewGuid(), 515));
                // Play is refused with a message, and nothing reaches the cube on universe 1.
                Assert.Equal(new[] { "DMX Cubes: You are not currently connected to the DMX Cubes this Sequence needs." }, dialogs.messages);
            }
        }

        /// <summary>
        /// The main window shown with the open show's data (without its startup sign-in), on the
        /// DMX tab of the items and the Sequences tab of the stash panel.
        /// </summary>
        private MainForm MainWindow()
        {
            // As at a start of the program: a sync shutdown an earlier test ran would keep the totals from counting.
            DataSyncManager.Instance.isShuttingDown = false;
            // The constructor runs with no current show; the test's show is put in place before
            // UpdateData loads the window's lists.
            DataSyncManager.Instance.currentShow = null;
            MainForm main = new MainForm();
            DataSyncManager.Instance.currentShow = show;
            // A delegate made from the same instance and method is equal to the subscribed one, so
            // this removes the Shown handler before Show fires it.
            main.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, typeof(MainForm).GetMethod("MainForm_Shown", BindingFlags.Instance | BindingFlags.NonPublic));
            main.Show();
            // Loads the lists directly, since the removed Shown handler does not run.
            Dialogs.Call(main, "UpdateData");
            Dialogs.Call(main, "itemTabStripButton_Click", Dialogs.Get<ToolStripButton>(main, "dmxStripButton"), EventArgs.Empty);
            Dialogs.Call(main, "stashTabStripButton_Click", Dialogs.Get<ToolStripButton>(main, "sequenceStripButton"), EventArgs.Empty);
            // The lists' selection events from loading are raised (and skipped) before the test selects, as a
            // user's first click comes after the window has been idle.
            Idle();
            return main;
        }

        /// <summary>
        /// Disposing the form before Unsubscribe follows Dialogs' own cleanup; tests call Idle
        /// first so no selection change is left pending.
        /// </summary>
        private static void Close(MainForm main)
        {
            main.Dispose();
            Dialogs.Unsubscribe(main);
        }

        [Fact]
        public void SequenceIsDuplicatedWithItsSegmentsAndDeletedOnTheSequencesTab()
        {
            string name = "Wave " + Guid.NewGuid();
            SequenceDataClass sequence = NewSequence(name, 8, 9);
            MainForm main = MainWindow();
            try
            {
                ObjectListView sequences = Dialogs.Get<ObjectListView>(main, "sequenceListView");
                // Looks a sequence up by name in what the list shows, not in the database; null
                // when it is not listed.
                Func<string, SequenceDataClass> listed = x => sequences.Objects.Cast<SequenceDataClass>().SingleOrDefault(y => y.Name == x);
                using (Dialogs dialogs = new Dialogs())
                {
                    dialogs.On<SequenceEntryForm>(form =>
                    {
                        Dialogs.Get<TextBox>(form, "nameTextBox").Text = name + " copy";
                        Idle();
                        Dialogs.Get<ToolStripButton>(form, "saveButton").PerformClick();
                    });
                    Select(sequences, listed(name));
                    // Duplicate opens the entry form on a copy, and the queued handler renames and
                    // saves it.
                    Dialogs.Get<ToolStripButton>(main, "duplicateStashStripButton").PerformClick();
                    SequenceDataClass copy = listed(name + " copy");
                    Assert.Equal("1/8@0+1=100 1/9@1+1=101", Segments(DatabaseManager.Instance.AllSegments(copy, false)));
                    // The original keeps its two segments; the copy received its own.
                    Assert.Equal(2, DatabaseManager.Instance.AllSegments(sequence, false).Count);

                    Select(sequences, copy);
                    Dialogs.Get<ToolStripButton>(main, "deleteStashStripButton").PerformClick();
                    // The single message box is the delete confirmation, which Dialogs answers so
                    // the delete goes ahead.
                    Assert.Equal("Delete Sequence: Are you sure you want to delete this Sequence?", dialogs.messages.Single());
                    Assert.Null(listed(name + " copy"));
                    // Deleting only marks the record; it can still be read by RecID.
                    Assert.True(DatabaseManager.Instance.SequenceByRecID(copy.RecID).WasDeleted);
                }
            }
            finally
            {
                Idle();
                Close(main);
            }
        }

        [Fact]
        public void SequenceListedInTheMainWindowIsInsertedAsDMXCuesThatArmingSendsToTheCube()
        {
            string name = "Chase " + Guid.NewGuid();
            SequenceDataClass sequence = NewSequence(name, 5, 6, 7);
            MainForm main = MainWindow();
            try
            {
                ObjectListView sequences = Dialogs.Get<ObjectListView>(main, "sequenceListView");
                Assert.Contains(sequence.RecID, sequences.Objects.Cast<SequenceDataClass>().Select(x => x.RecID));
                // Printing is not offered on the Sequences tab.
                Assert.False(Dialogs.Get<ToolStripButton>(main, "printStashStripButton").Available);
                ToolStripButton createCue = Dialogs.Get<ToolStripButton>(main, "createCueStashStripButton");
                // Creating cues needs a selected sequence.
                Assert.False(createCue.Enabled);
                Select(sequences, sequences.Objects.Cast<SequenceDataClass>().First(x => x.RecID == sequence.RecID));
                Assert.True(createCue.Enabled && Dialogs.Get<ToolStripButton>(main, "editStashStripButton").Enabled);
                // Inserts one DMX cue per segment into the current show.
                createCue.PerformClick();

                List<CueDataClass> cues = DatabaseManager.Instance.AllCues(show).Where(x => x.CueType == (int)CueType.DMX).ToList();
                // Each cue copies its segment's universe, channel, start, duration and value.
                Assert.Equal("1/5@0+1=100 1/6@1+1=101 1/7@2+1=102", Segments(cues));
                Assert.All(cues, x => Assert.Equal(name, x.Name));
                // Sorted by RecID so the comparisons below do not depend on the order in which the
                // list or the timeline hold the cues.
                string[] ids = cues.Select(x => x.RecID).OrderBy(x => x).ToArray();
                Assert.Equal(ids, Dialogs.Get<ObjectListView>(main, "dmxListView").Objects.Cast<CueDataClass>().Select(x => x.RecID).OrderBy(x => x));
                List<TimelineElementClass> timeline = Dialogs.Get<List<TimelineElementClass>>(Dialogs.Get<CueContainer>(main, "cueContainer"), "elements");
                Assert.Equal(ids, timeline.Select(x => ((CueDataClass)x.dataObject).RecID).OrderBy(x => x));

                // Arming uploads the show's DMX cues; the constructor cleared scriptUploaded so
                // the upload is not skipped.
                Dialogs.Get<SwitchControl>(main, "armSwitchControl").Checked = true;
                // Waits for SD-E, the last line of the upload, before comparing the whole sequence
                // of received lines.
                Assert.True(Dialogs.WaitFor(() => cubes.dmxCube.Received().Contains("SD-E")));
                Assert.Equal(new[] { "SD-S", "SI|0,1,5,100", "SI|1,1,6,101", "SI|2,1,7,102", "SD-E" }, cubes.dmxCube.Received());
                // Disarmed so the cube does not stay armed for the next test.
                Dialogs.Get<SwitchControl>(main, "armSwitchControl").Checked = false;
            }
            finally
            {
                Idle();
                Close(main);
            }
        }

        /// <summary>
        /// Numeric fields are NumericUpDown controls and need a decimal Value; other fields take
        /// text.
        /// </summary>
        private static void Type(DMXEntryForm form, string field, object value)
        {
            Control control = Dialogs.Get<Control>(form, field);
            if (control is NumericUpDown)
            {
                ((NumericUpDown)control).Value = Convert.ToDecimal(value);
            }
            else
            {
                control.Text = value.ToString();
            }
        }

        private static void Press(DMXEntryForm form, string button)
        {
            Dialogs.Get<ToolStripButton>(form, button).PerformClick();
        }

        [Fact]
        public void DMXCueIsAddedDuplicatedEditedInTheGridAndDeletedInTheMainWindow()
        {
            // Setting returns the previous value, restored in the finally block so other tests see
            // the original layout.
            object grid = Dialogs.Setting("DMXChildListGrid", true);
            MainForm main = MainWindow();
            try
            {
                ObjectListView list = Dialogs.Get<ObjectListView>(main, "dmxListView");
                using (Dialogs dialogs = new Dialogs())
                {
                    dialogs.On<DMXEntryForm>(form =>
                    {
                        Type(form, "channelTextBox", 12);
                        Type(form, "valueTextBox", 255);
                        Type(form, "nameTextBox", "Flash");
                        Type(form, "ignitionTimeTextBox", "0:00:06.00");
                        Type(form, "durationTextBox", "0:00:01.50");
                        // Saving the entry form adds the cue to the show and to the DMX list.
                        Press(form, "saveButton");
                    });
                    Dialogs.Get<ToolStripButton>(main, "addItemStripButton").PerformClick();
                    // Single holds because the show is new to this test.
                    CueDataClass added = list.Objects.Cast<CueDataClass>().Single();

                    Select(list, added);
                    // Queued for the DMX entry form that Duplicate opens with a copy of the
                    // selected cue.
                    dialogs.On<DMXEntryForm>(form =>
                    {
                        Type(form, "channelTextBox", 13);
                        Press(form, "saveButton");
                    });
                    Dialogs.Get<ToolStripButton>(main, "duplicateItemStripButton").PerformClick();
                    // The copy keeps start 6, duration 1.5 and value 255; only its channel
                    // changed.
                    Assert.Equal("1/12@6+1.5=255 1/13@6+1.5=255", Segments(DatabaseManager.Instance.AllCues(show).OrderBy(x => x.DMXChannel)));

                    EditCell(list, added, Dialogs.Get<OLVColumn>(main, "dmxValueColumn"), "40");
                    EditCell(list, added, Dialogs.Get<OLVColumn>(main, "dmxDurationColumn"), "3");
                    // Another row renamed within seconds of those edits is saved too.
                    CueDataClass copy = list.Objects.Cast<CueDataClass>().Single(x => x.DMXChannel == 13);
                    EditCell(list, copy, Dialogs.Get<OLVColumn>(main, "dmxNameColumn"), "Strobe");
                    // Each further cell of the row gets its editor's limits too.
                    foreach (string column in new[] { "dmxValueColumn", "dmxChannelColumn" })
                    {
                        // Clicking each numeric cell opens an IntUpDown whose maximum is 255 for
                        // values and 512 for channels; FinishCellEdit closes it before the next
                        // click.
                        Assert.Equal(column == "dmxValueColumn" ? 255 : 512, ((IntUpDown)ClickCell(list, added, Dialogs.Get<OLVColumn>(main, column))).Maximum);
                        list.FinishCellEdit();
                    }
                    // Grid edits reach the database later, so the stored duration is polled until
                    // it becomes 3.
                    Assert.True(Dialogs.WaitFor(() => DatabaseManager.Instance.CueByRecID(added.RecID).Duration == 3));
                    Assert.Equal("1/12@6+3=40", Segments(new[] { DatabaseManager.Instance.CueByRecID(added.RecID) }));
                    Assert.Equal("Strobe", DatabaseManager.Instance.CueByRecID(copy.RecID).Name);

                    Select(list, added);
                    Dialogs.Get<ToolStripButton>(main, "deleteItemStripButton").PerformClick();
                    Assert.Equal("Delete DMX Items: Are you sure you want to delete the selected DMX item?", dialogs.messages.Single());
                    // Only the copy on channel 13 remains, both in the database and in the list.
                    Assert.Equal(new[] { 13 }, DatabaseManager.Instance.AllCues(show).Select(x => x.DMXChannel));
                    Assert.Equal(new[] { 13 }, list.Objects.Cast<CueDataClass>().Select(x => x.DMXChannel));
                    ToolStripStatusLabel total = Dialogs.Get<ToolStripStatusLabel>(main, "itemTotalLabel");
                    // The status label updates asynchronously; its text is passed as the failure
                    // message.
                    Assert.True(Dialogs.WaitFor(() => total.Text == "Total: 1"), total.Text);
                }
            }
            finally
            {
                Idle();
                Close(main);
                Dialogs.Setting("DMXChildListGrid", grid);
            }
        }

        [Fact]
        public void DMXEntryButtonsRevertStartANewCueAndDuplicateAsItsMenuDoes()
        {
            // Written directly to the database with value 10 and no timings; later cues default to
            // value 0.
            CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "Wash", CueType = (int)CueType.DMX, DMXUniverse = 1, DMXChannel = 20, DMXValue = 10 };
            cue.RefreshTimestamp();
            DatabaseManager.Instance.AddToTable("CUE", cue);
            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.On<DMXEntryForm>(form =>
                {
                    // Nothing edited yet, so Save is disabled.
                    Assert.False(Dialogs.Get<ToolStripButton>(form, "saveButton").Enabled);
                    Type(form, "valueTextBox", 90);
                    Press(form, "revertButton");
                    // Revert asks for confirmation, which Dialogs answers, and restores the stored
                    // value 10.
                    Assert.Equal(10, Dialogs.Get<NumericUpDown>(form, "valueTextBox").Value);

                    // New keeps the pending edit in its own cue and starts a blank one.
                    Type(form, "valueTextBox", 30);
                    // Value 30 is saved to Wash before the blank cue starts, giving the
                    // "Wash|20|30" row at the end.
                    Press(form, "newButton");
                    Assert.Equal("", Dialogs.Get<TextBox>(form, "nameTextBox").Text);
                    // Revert takes the new cue back to channel 1.
                    Type(form, "nameTextBox", "Beam");
                    Press(form, "revertButton");
                    // Revert on the new cue gives the second confirmation and resets its channel
                    // to 1.
                    Assert.Equal(1, Dialogs.Get<NumericUpDown>(form, "channelTextBox").Value);
                    Type(form, "nameTextBox", "Beam");
                    Type(form, "channelTextBox", 21);
                    // Duplicate saves the new cue first, then edits its copy.
                    Press(form, "duplicateButton");
                    Type(form, "channelTextBox", 22);
                    Press(form, "saveButton");
                });
                using (DMXEntryForm form = new DMXEntryForm() { cueRecID = cue.RecID })
                {
                    form.ShowDialog();
                }
                // Both messages are revert confirmations; only the text after the first ": " is
                // compared, leaving out the title part.
                Assert.Equal(Enumerable.Repeat("Are you sure you want to revert all of the changes made to this DMX entry?", 2), dialogs.messages.Select(x => x.Split(new[] { ": " }, 2, StringSplitOptions.None)[1]));
            }
            // Sorted by channel: the edited Wash and the two Beams, each new cue keeping value 0.
            Assert.Equal(new[] { "Wash|20|30", "Beam|21|0", "Beam|22|0" }, DatabaseManager.Instance.AllCues(show).OrderBy(x => x.DMXChannel).Select(x => x.Name + "|" + x.DMXChannel + "|" + x.DMXValue));
        }
    }
}
