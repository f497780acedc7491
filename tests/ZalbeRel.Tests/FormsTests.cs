/*
 * Drives the program's Windows Forms dialogs from xunit tests and checks what they leave in the
 * database and settings. Each test creates a Dialogs in a using block. It binds posted work to the
 * test thread and starts a 50 ms timer, which ticks whenever a modal loop pumps messages and
 * answers each newly shown form. Tests queue handlers with On before the ShowDialog or click that
 * opens the form, so the handler runs inside that modal loop and ends it with a button click or
 * Close. Reflection helpers reach private controls, methods and settings by exact name. Dispose
 * restores the previous context and rethrows the first handler failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Network;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// Answers the windows a form opens modally while a test drives it: message boxes get
    /// `answer` and are recorded as "title: text"; other forms go to the handlers queued for their
    /// type, one handler per opening.
    /// </summary>
    internal class Dialogs : IDisposable
    {
        /// <summary>
        /// Holds every message box answered, in the order answered; tests assert on the whole list
        /// or on its last entry.
        /// </summary>
        public readonly List<string> messages = new List<string>();
        /// <summary>
        /// Given to every message box; Yes by default so confirmations go ahead, set to OK before
        /// an import whose notices end with OK.
        /// </summary>
        public DialogResult answer = DialogResult.Yes;
        /// <summary>
        /// Keyed by the form's exact runtime type, since Tick looks up form.GetType(); a handler
        /// queued for a base class never matches a derived form. A handler left unused stays queued
        /// for the next opening of that type.
        /// </summary>
        private readonly Dictionary<Type, Queue<Action<Form>>> handlers = new Dictionary<Type, Queue<Action<Form>>>();
        /// <summary>
        /// A form stays in OpenForms and is seen on every tick while open, so this set makes each
        /// form answered once; Dispose also walks it.
        /// </summary>
        private readonly HashSet<Form> handled = new HashSet<Form>();
        /// <summary>
        /// A Windows Forms timer ticks on the thread that pumps messages, so handlers run only
        /// while ShowDialog, DoEvents or another loop pumps.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer() { Interval = 50 };
        /// <summary>
        /// Keeps only the first handler failure; later ones are dropped.
        /// </summary>
        private ExceptionDispatchInfo error;

        /// <summary>
        /// Field initializers run before the constructor body, so these capture the state from
        /// before this object changed it, for Dispose to restore.
        /// </summary>
        private readonly SynchronizationContext testContext = SynchronizationContext.Current;
        private readonly bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;

        /// <summary>
        /// Background workers report back through the window's context, as in the program, not
        /// through the test runner's. Mono's WindowsFormsSynchronizationContext posts to the thread
        /// that made the first one in the process, but xunit runs each test on any pool thread, so
        /// the window's context here is the test's own thread (and controls made meanwhile do not
        /// install Mono's in its place).
        /// </summary>
        public Dialogs()
        {
            // Turned off before this test creates any control, so a control made later does not
            // replace the context set on the next line.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new ThreadContext());
            // The timer starts now but first ticks when the test's code next pumps messages.
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>
        /// Runs what is posted on the thread that made it, when that thread pumps messages.
        /// </summary>
        private class ThreadContext : SynchronizationContext
        {
            /// <summary>
            /// One hidden control per thread, shared by every Dialogs made on that thread; a pool
            /// thread reused by a later test keeps using the same control.
            /// </summary>
            [ThreadStatic]
            private static Control threadControl;
            private readonly Control control;

            public ThreadContext()
            {
                if (threadControl == null)
                {
                    threadControl = new Control();
                    // CreateControl forces the window handle, which BeginInvoke and Invoke need,
                    // and ties the control to the creating thread so posted work runs there.
                    threadControl.CreateControl();
                }
                control = threadControl;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                // Queued and run later on the control's thread, only when that thread pumps
                // messages.
                control.BeginInvoke(d, new object[] { state });
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                // Blocks until the control's thread has run the callback.
                control.Invoke(d, new object[] { state });
            }

            public override SynchronizationContext CreateCopy()
            {
                // Copies share the one control and hold no other state, so the same instance
                // serves.
                return this;
            }
        }

        /// <summary>
        /// Wraps the typed handler with a cast so all handlers fit one queue; returns this so
        /// registrations chain. In ShowIsCreatedOpenedAndDeleted each later ShowsForm handler runs
        /// on the next opening because the earlier one was dequeued.
        /// </summary>
        public Dialogs On<T>(Action<T> handler) where T : Form
        {
            if (!handlers.ContainsKey(typeof(T)))
            {
                handlers[typeof(T)] = new Queue<Action<Form>>();
            }
            handlers[typeof(T)].Enqueue(form => handler((T)form));
            return this;
        }

        private void Tick(object sender, EventArgs e)
        {
            // Copied to a list because answering and closing forms changes OpenForms during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Only once Load is over (a Load that pumps messages would run the handler inside it).
                if (!form.Visible || handled.Contains(form) || !(bool)typeof(Form).GetField("shown_raised", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form))
                {
                    // Skipped forms are looked at again on the next tick, 50 ms later.
                    continue;
                }
                Queue<Action<Form>> queue;
                // Message boxes are recognised by their type's simple name and read through a
                // private field; setting DialogResult on a modal form ends its ShowDialog with
                // that value.
                if (form.GetType().Name == "MessageBoxForm")
                {
                    // Marked before the result is set, so a tick that comes before the box closes
                    // does not record it twice.
                    handled.Add(form);
                    messages.Add(form.Text + ": " + Get<string>(form, "msgbox_text"));
                    form.DialogResult = answer;
                }
                else if (handlers.TryGetValue(form.GetType(), out queue) && queue.Count > 0)
                {
                    // Run from the form's message loop, not inside this tick, so that windows the
                    // handler opens are answered too. A failing handler closes the form, and the
                    // failure is raised again when the test ends.
                    handled.Add(form);
                    // Dequeued now rather than in the posted call, so another form of the same
                    // type shown before that call runs gets the next handler, not this one.
                    Action<Form> handler = queue.Dequeue();
                    // BeginInvoke posts to the form's thread; the delegate runs when its modal
                    // loop next pumps.
                    form.BeginInvoke((MethodInvoker)delegate
                    {
                        try
                        {
                            handler(form);
                        }
                        catch (Exception ex)
                        {
                            // The ?? keeps the first failure. Handlers often go through
                            // Dialogs.Call, where MethodInfo.Invoke wraps exceptions in
                            // TargetInvocationException, so the inner one is kept; Capture keeps
                            // its original stack trace for the rethrow.
                            error = error ?? ExceptionDispatchInfo.Capture(ex is TargetInvocationException ? ex.InnerException : ex);
                            // Closing ends the form's ShowDialog, so a failed handler does not
                            // leave the test waiting forever.
                            form.Close();
                        }
                    });
                }
            }
        }

        public void Dispose()
        {
            // Disposed first, so no tick runs during the rest of the cleanup.
            timer.Dispose();
            // The program leaves its closed dialogs to the collector; Mono's finalizer takes each off its owner and lays
            // the owner out on the finalizer thread, which fails (and ends the run) once a test has closed that main window.
            foreach (Form form in handled)
            {
                GC.SuppressFinalize(form);
            }
            // Restored before the rethrow below, so a failing test still leaves the thread's
            // context and AutoInstall as they were.
            SynchronizationContext.SetSynchronizationContext(testContext);
            WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
            // Rethrown at the end of the using block. An exception thrown here replaces one
            // already leaving the block.
            error?.Throw();
        }

        /// <summary>
        /// Looks a field up by exact name on the runtime type, private ones included. A name not
        /// found makes GetField return null and GetValue throw NullReferenceException. Private
        /// fields of base classes are not found this way, which is why Tick asks typeof(Form) for
        /// its field.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // Invokes a method by exact name, private ones included; exceptions it throws arrive
            // wrapped in TargetInvocationException.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static void Click(object form, string button)
        {
            // Raises the button's Click as a user click would, so the form's own handler decides
            // what follows.
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Pumps the message loop until the condition holds (at most ten seconds).
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            // Wall-clock deadline ten seconds from now.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                // DoEvents runs posted work and timer ticks, which is what lets the condition
                // change on this thread.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checked once more, so a condition met exactly at the deadline still returns true;
            // false after ten seconds, which callers may ignore.
            return condition();
        }

        /// <summary>
        /// A show of the test's own, made the open one. A listener stands in for the main window,
        /// since CSVManager calls dataChanged unchecked.
        /// </summary>
        public static ShowDataClass NewShow()
        {
            // Added only when there is no listener, so repeated calls do not stack handlers.
            if (DatabaseManager.Instance.dataChanged == null)
            {
                DatabaseManager.Instance.dataChanged += delegate { };
            }
            // The Guids keep shows made by different tests apart in the shared database.
            ShowDataClass show = new ShowDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Show " + Guid.NewGuid() };
            show.RefreshTimestamp();
            DatabaseManager.Instance.AddToTable("SHOW", show);
            // Set both by object and by RecID.
            DataSyncManager.Instance.currentShow = show;
            DataSyncManager.Instance.currentShowRecID = show.RecID;
            return show;
        }

        /// <summary>
        /// Reads a setting through the program's Settings.Default by reflection and writes it only
        /// when value is not null, so null means read-only and a setting cannot be set to null
        /// here. Returns the previous value for restoring.
        /// </summary>
        public static object Setting(string name, object value = null)
        {
            PropertyInfo settings = typeof(MainForm).Assembly.GetType("ZalbeRel.Properties.Settings").GetProperty("Default");
            PropertyInfo setting = settings.PropertyType.GetProperty(name);
            object previous = setting.GetValue(settings.GetValue(null));
            if (value != null)
            {
                setting.SetValue(settings.GetValue(null), value);
            }
            return previous;
        }

        /// <summary>
        /// Takes a closed window's handlers off the program's managers, which keep them for the life of the
        /// program (its one main window lives as long as the program).
        /// </summary>
        public static void Unsubscribe(Form window)
        {
            // Removes delegates from every delegate-typed field of these managers, which includes
            // the backing fields of field-like events.
            foreach (object manager in new object[] { DatabaseManager.Instance, CueManager.Manager, StepFireManager.Manager, SocketsManager.Manager, MasterStashManager.Manager })
            {
                foreach (FieldInfo field in manager.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(x => typeof(Delegate).IsAssignableFrom(x.FieldType)))
                {
                    Delegate handlers = (Delegate)field.GetValue(manager);
                    // A null field gives an empty loop; only delegates whose Target is this window
                    // are removed, other subscribers stay.
                    foreach (Delegate handler in handlers == null ? new Delegate[0] : handlers.GetInvocationList().Where(x => x.Target == window))
                    {
                        handlers = Delegate.Remove(handlers, handler);
                    }
                    // Delegate.Remove yields null once the last delegate goes, and that null is
                    // written back.
                    field.SetValue(manager, handlers);
                }
            }
        }
    }

    /// <summary>
    /// Shows, stash entry, CSV import and export, field settings, About and the guide, through
    /// their forms as the main window and the Stash window open them.
    /// </summary>
    public class FormsTests
    {
        /// <summary>
        /// First throws InvalidOperationException when no row has this text. The handlers then
        /// click Open or Delete with this row selected.
        /// </summary>
        private static void SelectShow(ShowsForm form, string name)
        {
            ListView list = Dialogs.Get<ListView>(form, "showsListView");
            list.Items.Cast<ListViewItem>().First(x => x.Text == name).Selected = true;
        }

        [Fact]
        public void ShowIsCreatedOpenedAndDeleted()
        {
            string stepName = "Step Fired " + Guid.NewGuid();
            string name = "Created " + Guid.NewGuid();
            // Cleared before the main window is built, since NewShow in other tests leaves a show
            // current.
            DataSyncManager.Instance.currentShow = null;
            MainForm main = new MainForm();
            ToolStripButton stepsTab = Dialogs.Get<ToolStripButton>(main, "stepsStripButton");
            using (Dialogs dialogs = new Dialogs())
            {
                // The first New click has an empty name and produces the one required-name message
                // asserted below; the next two create the step-fire show and the plain show, and
                // the step-fire one is opened.
                dialogs.On<ShowsForm>(form =>
                {
                    Dialogs.Click(form, "newButton");
                    Dialogs.Get<CheckBox>(form, "stepFireCheckBox").Checked = true;
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = stepName;
                    Dialogs.Click(form, "newButton");
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = name;
                    Dialogs.Click(form, "newButton");
                    SelectShow(form, stepName);
                    Dialogs.Click(form, "openButton");
                });
                // Calls the private menu handler directly; the queued handler runs inside the
                // modal loop this call starts, and the asserts run after it returns.
                Dialogs.Call(main, "showsMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "Missing Field: The Name field is required for a Show to be considered valid." }, dialogs.messages);
                Assert.Equal("ZalbeRel - " + stepName, main.Text);
                // The opened show is the step-fire one, so the Steps tab is offered.
                Assert.True(stepsTab.Available);
                Dialogs.Call(main, "itemTabStripButton_Click", stepsTab, EventArgs.Empty);
                ToolStripStatusLabel stepTotal = Dialogs.Get<ToolStripStatusLabel>(main, "totalStepsLabel");
                Assert.True(stepTotal.Available);

                // A show whose music is not online: the download window closes when the download ends.
                ShowDataClass withMusic = DatabaseManager.Instance.AllShows(false).First(x => x.Name == name);
                // Stored with HaveMusic set, so opening this show starts a music download.
                withMusic.HaveMusic = true;
                DatabaseManager.Instance.UpdateTable("SHOW", withMusic);
                // Set only by the ten-second timer below.
                bool downloadWindowStuck = false;
                dialogs.On<ShowsForm>(form =>
                {
                    SelectShow(form, name);
                    Dialogs.Click(form, "openButton");
                });
                dialogs.On<StatusForm>(form =>
                {
                    // Closed here only if the program leaves it open for ten seconds. Not waited for in this handler:
                    // the dialog's progress update (DoEvents) can run it, and closes the dialog after it.
                    System.Windows.Forms.Timer stuck = new System.Windows.Forms.Timer() { Interval = 10000 };
                    stuck.Tick += delegate { stuck.Dispose(); downloadWindowStuck = true; form.Close(); };
                    // A normal close disposes the timer, so it cannot fire after the dialog is
                    // gone.
                    form.FormClosed += delegate { stuck.Dispose(); };
                    stuck.Start();
                });
                Dialogs.Call(main, "showsMenuItem_Click", null, EventArgs.Empty);
                Assert.False(downloadWindowStuck);
                Assert.Equal("ZalbeRel - " + name, main.Text);
                Assert.False(stepsTab.Available);
                // Opened while the Steps tab was current: the view is back on Cues, with no step list or step total.
                Assert.False(stepTotal.Available);
                // RecID of the plain show, opened by the last call.
                string recID = DataSyncManager.Instance.currentShow.RecID;
                // A cue saved without the show: the show's stored duration is stale, the listed one is not.
                CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = recID, Name = "Late", IgnitionTime = 20, Duration = 1 };
                cue.RefreshTimestamp();
                DatabaseManager.Instance.AddToTable("CUE", cue);

                string listed = null;
                dialogs.On<ShowsForm>(form =>
                {
                    // Reads the second column of the show's row before deleting it; the value is
                    // checked after the dialog closes.
                    listed = Dialogs.Get<ListView>(form, "showsListView").Items.Cast<ListViewItem>().First(x => x.Text == name).SubItems[1].Text;
                    SelectShow(form, name);
                    // The default Yes answers any confirmation box the delete opens.
                    Dialogs.Click(form, "deleteButton");
                });
                Dialogs.Call(main, "showsMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("0:00:21.00", listed);
                Assert.Equal("ZalbeRel", main.Text);
                Assert.Null(DataSyncManager.Instance.currentShow);
                Assert.False(Dialogs.Get<ToolStripButton>(main, "addEmptyCueStripButton").Enabled);
                // The record is still found by RecID after deletion, only flagged as deleted.
                Assert.True(DatabaseManager.Instance.ShowByRecID(recID).WasDeleted);
            }
            // Disposed after the using block, so the Dialogs state is restored first; Unsubscribe
            // then stops the managers calling this window in later tests.
            main.Dispose();
            Dialogs.Unsubscribe(main);
        }

        /// <summary>
        /// Queues the edit-then-Save handler, shows the entry form modally and requires OK. A null
        /// recID enters a new item; duplicate with a RecID saves a copy. Returns the form's private
        /// stashItem.
        /// </summary>
        private static StashItemDataClass EnterStashItem(Dialogs dialogs, string recID, bool duplicate, Action<StashItemEntryForm> edit)
        {
            dialogs.On<StashItemEntryForm>(form =>
            {
                edit(form);
                Dialogs.Click(form, "saveButton");
            });
            StashItemEntryForm entry = new StashItemEntryForm() { stashItemRecID = recID, duplicateRecord = duplicate };
            Assert.Equal(DialogResult.OK, entry.ShowDialog());
            return Dialogs.Get<StashItemDataClass>(entry, "stashItem");
        }

        [Fact]
        public void StashItemIsAddedEditedAndDuplicated()
        {
            string name = "Comet " + Guid.NewGuid();
            using (Dialogs dialogs = new Dialogs())
            {
                StashItemDataClass added = EnterStashItem(dialogs, null, false, form =>
                {
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = name;
                    // "0:00:04.50" is read as 4.5 seconds, as asserted below.
                    Dialogs.Get<TextBox>(form, "durationTextBox").Text = "0:00:04.50";
                    Dialogs.Get<NumericUpDown>(form, "stockUpDown").Value = 6;
                    // Entered as decimal 12.5 and stored as float 12.5.
                    Dialogs.Get<NumericUpDown>(form, "priceUpDown").Value = 12.5m;
                });
                StashItemDataClass stored = DatabaseManager.Instance.StashItemByRecID(added.RecID);
                // Elements are compared with Equals, so the boxed types must match too: float
                // duration, int stock, float price.
                Assert.Equal(new object[] { name, 4.5f, 6, 12.5f }, new object[] { stored.Name, stored.Duration, stored.Stock, stored.Price });

                // Editing an existing item changes only its stock, from 6 to 8.
                EnterStashItem(dialogs, added.RecID, false, form => Dialogs.Get<NumericUpDown>(form, "stockUpDown").Value = 8);
                Assert.Equal(8, DatabaseManager.Instance.StashItemByRecID(added.RecID).Stock);

                // The copy gets a new RecID and carries the edited stock 8; the original keeps its
                // name.
                StashItemDataClass copy = EnterStashItem(dialogs, added.RecID, true, form => Dialogs.Get<TextBox>(form, "nameTextBox").Text = name + " copy");
                Assert.NotEqual(added.RecID, copy.RecID);
                stored = DatabaseManager.Instance.StashItemByRecID(copy.RecID);
                Assert.Equal(new object[] { name + " copy", 4.5f, 8 }, new object[] { stored.Name, stored.Duration, stored.Stock });
                Assert.Equal(name, DatabaseManager.Instance.StashItemByRecID(added.RecID).Name);

                // The handler's own Save click with an empty name shows the required-name box and
                // leaves the form open; with the name restored, the helper's Save then succeeds.
                EnterStashItem(dialogs, added.RecID, false, form =>
                {
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = "";
                    Dialogs.Click(form, "saveButton");
                    Assert.Equal("Missing Field: The Name field is required for a Stash Item to be considered valid.", dialogs.messages.Last());
                    Dialogs.Get<TextBox>(form, "nameTextBox").Text = name;
                });
            }
        }

        /// <summary>
        /// The mapping list and the combo box lists are parallel, so a column's index in mapping
        /// picks its combo boxes. FindIndex gives -1 for an absent column and the indexer then
        /// throws. An empty field name unmaps the column.
        /// </summary>
        private static void MapColumn(CSVImportForm form, string column, string field, string type = null)
        {
            int index = Dialogs.Get<List<CSVMappingClass>>(form, "mapping").FindIndex(x => x.InputName == column);
            Dialogs.Get<List<ComboBox>>(form, "fieldComboBoxes")[index].SelectedItem = field;
            if (type != null)
            {
                Dialogs.Get<List<ComboBox>>(form, "typeComboBoxes")[index].SelectedItem = type;
            }
        }

        private static DialogResult ImportCues(Dialogs dialogs, ShowDataClass show, string path, Action<CSVImportForm> map)
        {
            dialogs.On<CSVImportForm>(form =>
            {
                map(form);
                Dialogs.Click(form, "importButton");
            });
            // Set on the form's public fields before it is shown.
            CSVImportForm import = new CSVImportForm()
            {
                currentShowID = show.RecID,
                importFilePath = path,
                importingCues = true,
                excludeFields = new[] { "FireOrder", "Timestamp", "WasDeleted" },
                requiredFields = new[] { "Name", "Area", "Cue", "IgnitionTime", "Duration" }
            };
            return import.ShowDialog();
        }

        [Fact]
        public void CuesImportFromCsvWithMappedColumnsAndNotWithNameUnmapped()
        {
            // A fresh show, so AllCues(show) starts empty.
            ShowDataClass show = Dialogs.NewShow();
            string path = Path.GetTempFileName();
            // Title and Fire At do not match field names, and "Gold, Willow" is quoted because it
            // holds a comma.
            File.WriteAllText(path, "Title,Area,Cue,Fire At,Duration,Notes\nRed Peony,1,1,0:00:05.00,3.5,first\n\"Gold, Willow\",1,2,0:01:10.50,6,second\nBlue Comet,2,1,0:02:00.00,2,third\n");
            using (Dialogs dialogs = new Dialogs())
            {
                // OK answers the import's message boxes.
                dialogs.answer = DialogResult.OK;
                DialogResult result = ImportCues(dialogs, show, path, form =>
                {
                    // Parsed as colon time: 0:01:10.50 becomes 70.5 seconds.
                    MapColumn(form, "Fire At", "IgnitionTime", "Colon Time");
                    // With Name unmapped the click shows one message, imports nothing and leaves
                    // the form open.
                    Dialogs.Click(form, "importButton");
                    Assert.Equal("Missing Field: The Name field must be matched to a column before the file can be imported.", dialogs.messages.Single());
                    Assert.Empty(DatabaseManager.Instance.AllCues(show));
                    // With Title and Notes mapped, the helper's own Import click succeeds.
                    MapColumn(form, "Title", "Name");
                    MapColumn(form, "Notes", "Description");
                });
                Assert.Equal(DialogResult.OK, result);
            }
            List<CueDataClass> cues = DatabaseManager.Instance.AllCues(show);
            // 0:00:05.00 is 5 and 0:02:00.00 is 120; the quoted name keeps its comma, and rows
            // keep the file's order.
            Assert.Equal(new[] { "Red Peony|1|1|5|3.5|first", "Gold, Willow|1|2|70.5|6|second", "Blue Comet|2|1|120|2|third" },
                cues.Select(x => string.Join("|", x.Name, x.Area, x.Cue, x.IgnitionTime, x.Duration, x.Description)));
        }

        [Fact]
        public void CuesAndStashExportToCsvAndReadBack()
        {
            ShowDataClass show = Dialogs.NewShow();
            foreach (string name in new[] { "One", "Two" })
            {
                // The second argument ends up as the cue's ignition time, 1 and 8, as the final
                // assertion shows.
                CueDataClass cue = DatabaseManager.Instance.AddNewCue(null, name == "One" ? 1 : 8);
                cue.Name = name;
                cue.Duration = 2.5f;
                DatabaseManager.Instance.UpdateTable("CUE", cue);
            }
            string cuesPath = Path.GetTempFileName();
            CSVManager.ExportCuesToFile(cuesPath, DatabaseManager.Instance.AllCues(show));
            // Makes another show current; the cues are imported into it.
            ShowDataClass other = Dialogs.NewShow();
            string itemName = "Export " + Guid.NewGuid();
            // The UPC carries the Guid, so it matches no other item.
            StashItemDataClass item = new StashItemDataClass() { RecID = Guid.NewGuid().ToString(), Name = itemName, Stock = 3, Duration = 2, UPC = "U" + itemName };
            item.RefreshTimestamp();
            DatabaseManager.Instance.AddToTable("STASH", item);
            string stashPath = Path.GetTempFileName();
            using (Dialogs dialogs = new Dialogs())
            {
                // The export's own column names map every column back; without RecID the rows are
                // new cues of the other show.
                Assert.Equal(DialogResult.OK, ImportCues(dialogs, other, cuesPath, form => MapColumn(form, "RecID", "")));

                // Writes the whole stash; the header and this item's row are checked field by
                // field.
                ImportManager.ExportStash(stashPath);
                string[] lines = File.ReadAllLines(stashPath);
                Assert.Equal("\"Name\",\"Duration\",\"Delay\",\"Shots\",\"Price\",\"Stock\",\"Available\",\"Description\",\"UPC\",\"Manufacturer\",\"Caliber\"", lines[0]);
                // Duration 2, Delay 0, Shots 0, Price 0, Stock 3, Available 3, empty description,
                // the UPC, no manufacturer, caliber 0.
                Assert.Equal("\"" + itemName + "\",2,0,0,0,3,3,\"\",\"U" + itemName + "\",\"\",0", lines.Single(x => x.Contains(itemName)));
                // Rewritten with stock 9 for the existing item and a new item with stock 2.
                File.WriteAllText(stashPath, lines[0] + "\n\"" + itemName + "\",2,0,0,0,9,9,,,,0\n\"New " + itemName + "\",4,1,5,2.5,2,2,,,,0\n");
                dialogs.On<CSVImportForm>(form =>
                {
                    // With replace checked the stock becomes 9, not 3 plus 9.
                    Dialogs.Get<CheckBox>(form, "replaceStockCheckBox").Checked = true;
                    Dialogs.Click(form, "importButton");
                });
                // Opens the import form modally; the handler queued above answers it.
                ImportManager.ImportStash(stashPath);
            }
            Assert.Equal(new[] { "One|1|2.5", "Two|8|2.5" }, DatabaseManager.Instance.AllCues(other).Select(x => x.Name + "|" + x.IgnitionTime + "|" + x.Duration));
            // EndsWith matches both names, and ordering by length puts the shorter one first.
            List<StashItemDataClass> items = DatabaseManager.Instance.AllStashItems(false).Where(x => x.Name.EndsWith(itemName)).ToList();
            Assert.Equal(new[] { itemName + "|9", "New " + itemName + "|2" }, items.Select(x => x.Name + "|" + x.Stock).OrderBy(x => x.Length));
        }

        [Fact]
        public void CuesImportedAgainByRecIDKeepTheFieldsTheFileDoesNotMap()
        {
            ShowDataClass show = Dialogs.NewShow();
            CueDataClass cue = DatabaseManager.Instance.AddNewCue(null, 4);
            cue.Name = "Step One";
            cue.Delay = 1.5f;
            cue.CueType = (int)CueType.Step;
            cue.StepID = "s1";
            cue.StepOrder = 3;
            cue.Description = "kept";
            DatabaseManager.Instance.UpdateTable("CUE", cue);
            string path = Path.GetTempFileName();
            // The row leaves out its last field.
            File.WriteAllText(path, "RecID,Name,Area,Cue,IgnitionTime,Duration,Description\n" + cue.RecID + ",Step One Renamed,1,1,6,2\n");
            using (Dialogs dialogs = new Dialogs())
            {
                // Every header matches a field name, so no column is remapped.
                Assert.Equal(DialogResult.OK, ImportCues(dialogs, show, path, form => { }));
            }
            CueDataClass imported = DatabaseManager.Instance.AllCues(show).Single();
            // Name, ignition and duration come from the file. Delay 1.5, step type, step order and
            // description stay, and BreakTime is 6 plus 1.5. Single shows no cue was added.
            Assert.Equal(new object[] { "Step One Renamed", 6f, 2f, 1.5f, 7.5f, (int)CueType.Step, 3, "kept" },
                new object[] { imported.Name, imported.IgnitionTime, imported.Duration, imported.Delay, imported.BreakTime, imported.CueType, imported.StepOrder, imported.Description });
        }

        [Fact]
        public void NewStashItemsFilledFromTheMasterStashKeepTheFilesDurationAndStock()
        {
            // An 8-character tag from the Guid keeps this test's items apart.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (string name in new[] { "Comet " + tag, "Mine " + tag })
            {
                // Catalogue entries with Duration 3 and Delay 1; Wait blocks until each is stored.
                DataSyncManager.Instance.UpdateMasterStashItem(new OnlineMasterStashDataClass() { Name = name, Duration = 3, Delay = 1, UPC = name + " UPC" }).Wait();
            }
            string path = Path.GetTempFileName();
            // Comet gives duration 6 and stock 4; Mine gives duration 0 and stock 2.
            File.WriteAllText(path, "Name,Duration,Stock\nComet " + tag + ",6,4\nMine " + tag + ",0,2\n");
            // Then a row without its Name field adds stock to the item with its UPC.
            string more = Path.GetTempFileName();
            // The header names Name, but the row gives only UPC and Stock.
            File.WriteAllText(more, "UPC,Stock,Name\nComet " + tag + " UPC,5\n");
            using (Dialogs dialogs = new Dialogs())
            {
                dialogs.On<CSVImportForm>(form =>
                {
                    Dialogs.Get<CheckBox>(form, "masterStashCheckBox").Checked = true;
                    Dialogs.Click(form, "importButton");
                });
                ImportManager.ImportStash(path);
                // Comet's stock becomes 4 plus 5, 9, by its UPC; Mine's duration 0 gives way to
                // the catalogue's 3.
                dialogs.On<CSVImportForm>(form => Dialogs.Click(form, "importButton"));
                ImportManager.ImportStash(more);
            }
            // The catalogue's delay; the file's duration unless it is 0, and the file's stock.
            Assert.Equal(new[] { "Comet|6|9|1", "Mine|3|2|1" }, DatabaseManager.Instance.AllStashItems(false).Where(x => x.Name.EndsWith(tag))
                .Select(x => x.Name.Split(' ')[0] + "|" + x.Duration + "|" + x.Stock + "|" + x.Delay));
        }

        [Fact]
        public void FieldSettingsChangeTheFieldsAndColumnsShown()
        {
            string[] names = { "SettingShowCueFields", "SettingShowDMXFields", "SettingChildStashListColumns", "SettingStashListColumns" };
            // Current values, written back in the finally block.
            object[] saved = names.Select(x => Dialogs.Setting(x)).ToArray();
            Dialogs.NewShow();
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    dialogs.On<FieldSettingsForm>(form =>
                    {
                        CheckedListBox cueFields = Dialogs.Get<CheckedListBox>(form, "cueFieldsListBox");
                        // Hides Shots among cue fields and UPC among stash list columns.
                        cueFields.SetItemChecked(cueFields.Items.IndexOf("Shots"), false);
                        CheckedListBox stashColumns = Dialogs.Get<CheckedListBox>(form, "stashColumnsListBox");
                        stashColumns.SetItemChecked(stashColumns.Items.IndexOf("UPC"), false);
                        Dialogs.Click(form, "OKButton");
                    });
                    Assert.Equal(DialogResult.OK, new FieldSettingsForm().ShowDialog());

                    dialogs.On<CueEntryForm>(form =>
                    {
                        // A null Parent means the field was left off the form; Caliber, still
                        // checked, stays.
                        Assert.Null(Dialogs.Get<TextBox>(form, "shotsTextBox").Parent);
                        Assert.NotNull(Dialogs.Get<TextBox>(form, "caliberTextBox").Parent);
                        form.Close();
                    });
                    new CueEntryForm() { adding = true }.ShowDialog();
                    // Shown non-modally, so the column checks run at once.
                    StashItemListForm stashList = new StashItemListForm();
                    stashList.Show();
                    Assert.False(Dialogs.Get<BrightIdeasSoftware.OLVColumn>(stashList, "stashUPCColumn").IsVisible);
                    Assert.True(Dialogs.Get<BrightIdeasSoftware.OLVColumn>(stashList, "stashStockColumn").IsVisible);
                    // Closed once its first totals are shown: closing it while its totals run is still
                    // reporting to this thread would leave that run (and online changes, which it
                    // pauses) waiting for a thread that pumps no more messages after the test.
                    Dialogs.WaitFor(() => Dialogs.Get<Label>(stashList, "countTotalLabel").Text.Length > 0);
                    // Closed only after the totals wait above.
                    stashList.Close();
                }
            }
            finally
            {
                for (int i = 0; i < names.Length; i++)
                {
                    // A saved null would not be written back, since Setting writes only non-null
                    // values.
                    Dialogs.Setting(names[i], saved[i]);
                }
            }
        }

        [Fact]
        public void AboutAndTheGuideOpen()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                string about = null;
                dialogs.On<AboutForm>(form =>
                {
                    about = Dialogs.Get<Label>(form, "nameLabel").Text + " " + Dialogs.Get<Label>(form, "versionLabel").Text;
                    form.Close();
                });
                new AboutForm().ShowDialog();
                // Name label and version label joined by a space.
                Assert.Equal("ZalbeRel Version 1.0.0", about);
            }
            DocumentViewerForm guide = new DocumentViewerForm();
            // Built with a backslash separator next to the program's assembly.
            guide.documentPath = Path.GetDirectoryName(typeof(MainForm).Assembly.Location) + @"\Documentation\ZalbeRelGuide.pdf";
            guide.Show();
            // Read while the viewer is shown, before it closes; the text uses \r\n line breaks.
            string text = Dialogs.Get<Control>(guide, "documentViewer").Text;
            guide.Close();
            Assert.StartsWith("ZalbeRel Guide\r\n", text);
            Assert.Contains("Settings > Field Settings chooses the fields", text);
        }
    }
}
