/*
 * Tests of firing and device features against two local Cube instances that record the commands
 * they receive and the codes they fire. CubesFixture starts both cubes once for the class, writes
 * their addresses to the CubeAddresses setting and connects through SocketsManager. The
 * FiringTests constructor then restores the connection and clears the cubes' records before each
 * test. Each test builds a current show with cues in the database, drives ScriptSyncManager,
 * StepFireManager or a form, and compares what the cubes report. Wait and Pump keep Windows Forms
 * messages running, so timers can fire on the test thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CubeStandIn;
using Xunit;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Managers;
using ZalbeRel.Network;

namespace ZalbeRel.Tests
{
    /// <summary>
    /// Two stand-in cubes on free ports of 127.0.0.1 (a firing cube and a DMX cube for universe 1),
    /// named in the CubeAddresses setting and connected through SocketsManager.
    /// </summary>
    public class CubesFixture : IDisposable
    {
        /// <summary>
        /// Port 0 is passed and the actual port is read back from port after Start, which is why
        /// the addresses are built only after Start.
        /// </summary>
        public Cube firingCube = new Cube(0, "BravovoShow", "Test Cube", TextWriter.Null);
        public Cube dmxCube = new Cube(0, "DMX", "Test DMX", TextWriter.Null);
        /// <summary>
        /// The status handler fills this list from socket threads, so every read and write takes
        /// its lock.
        /// </summary>
        public List<string> statusEvents = new List<string>();

        public CubesFixture()
        {
            firingCube.Start();
            dmxCube.Start();
            // Each entry holds the address, type, name and a trailing number: 0 for the firing
            // cube, and 1 for the DMX cube that GetDMXSocketForUniverse(1) finds.
            Dialogs.Setting("CubeAddresses", new StringCollection()
            {
                "127.0.0.1:" + firingCube.port + "|BravovoShow|Test Cube|0",
                "127.0.0.1:" + dmxCube.port + "|DMX|Test DMX|1"
            });
            SocketsManager.Manager.socketsStatusChanged += (isConnected, socket) =>
            {
                lock (statusEvents) { statusEvents.Add(socket.cubeName + " " + isConnected); }
            };
            // The handler is subscribed before connecting, so that the first test can find the
            // connect events in statusEvents.
            SocketsManager.Manager.ConnectSockets();
            Wait(() => SocketsManager.Manager.GetConnectedSockets().Count == 2);
        }

        public void Dispose()
        {
            firingCube.Stop();
            dmxCube.Stop();
        }

        /// <summary>
        /// Keeps the window messages (timers) going until the condition holds or 5 s pass.
        /// </summary>
        public static void Wait(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < until)
            {
                // DoEvents lets timers and posted calls run on this thread between checks.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The condition is checked once more and asserted, so a timeout fails the test instead
            // of returning quietly.
            Assert.True(condition());
        }

        /// <summary>
        /// Runs messages for a fixed time with no condition, for checking that nothing more happens
        /// afterwards.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// xUnit builds one CubesFixture for all of these tests and a new FiringTests for each test, so
    /// the cube state and the managers' singletons carry over from one test to the next.
    /// </summary>
    public class FiringTests : IClassFixture<CubesFixture>
    {
        private readonly CubesFixture cubes;
        private ShowDataClass show;

        public FiringTests(CubesFixture cubes)
        {
            this.cubes = cubes;
            // A test may have left reconnection paused. Resuming it and waiting for both sockets
            // gives every test two connected cubes.
            SocketsManager.Manager.PauseAttemptingToConnect(false);
            CubesFixture.Wait(() => SocketsManager.Manager.GetConnectedSockets().Count == 2);
            cubes.firingCube.Clear();
            cubes.dmxCube.Clear();
            // Cleared so that no upload from an earlier test counts for this one.
            ScriptSyncManager.Manager.scriptUploaded = false;
        }

        private void NewCurrentShow()
        {
            show = new ShowDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Firing Show" };
            show.RefreshTimestamp();
            DatabaseManager.Instance.AddToTable("SHOW", show);
            // Cues are read for the current show, so each test's cues stay apart from the shows of
            // earlier tests.
            DataSyncManager.Instance.currentShow = show;
        }

        private CueDataClass Cue(float time, int area, int cue, CueType cueType = CueType.Cube, FiringType firing = FiringType.Cue, string stepID = null, int stepOrder = 0)
        {
            // Each cue lasts 1 s and is named by its area and cue number. Step and DMX fields come
            // from the optional arguments or are set afterwards.
            CueDataClass item = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "C" + area + "-" + cue, IgnitionTime = time, Duration = 1, Area = area, Cue = cue, CueType = (int)cueType, FiringType = firing, StepID = stepID, StepOrder = stepOrder };
            item.RefreshTimestamp();
            DatabaseManager.Instance.AddToTable("CUE", item);
            return item;
        }

        [Fact]
        public void ConnectedCubesAreListedAndLostOnesReconnectOnlyWhileNotPaused()
        {
            Assert.Contains("Test Cube True", cubes.statusEvents);
            Assert.Contains("Test DMX True", cubes.statusEvents);
            Assert.Equal("Test Cube", SocketsManager.Manager.GetFiringCube().cubeName);
            Assert.Equal("Test DMX", SocketsManager.Manager.GetDMXSocketForUniverse(1).cubeName);
            // No cube was named for universe 2.
            Assert.Null(SocketsManager.Manager.GetDMXSocketForUniverse(2));

            SocketManager socket = SocketsManager.Manager.GetFiringCube();
            // Pausing first means the lost socket has to stay down.
            SocketsManager.Manager.PauseAttemptingToConnect(true);
            cubes.firingCube.Stop();
            // The event is raised just after isConnected is cleared, so the list is read under its lock.
            CubesFixture.Wait(() => { lock (cubes.statusEvents) { return !socket.isConnected && cubes.statusEvents.Contains("Test Cube False"); } });

            // A new Cube on the same port, so a reconnect would succeed if one were attempted.
            cubes.firingCube = new Cube(cubes.firingCube.port, "BravovoShow", "Test Cube", TextWriter.Null);
            cubes.firingCube.Start();
            // After 3.5 s with the cube running, the socket is still disconnected, which shows
            // there is no reconnect while paused.
            Thread.Sleep(3500);
            Assert.False(socket.isConnected);

            SocketsManager.Manager.PauseAttemptingToConnect(false);
            // Resuming lets the same socket reconnect.
            CubesFixture.Wait(() => socket.isConnected);
        }

        [Fact]
        public void ArmingUploadsEachCubeItsScript()
        {
            NewCurrentShow();
            Cue(1, 1, 1);
            Cue(2, 1, 2);                               // a By Cue cue leaves its area open
            Cue(3, 2, 5, firing: FiringType.All);       // an All cue closes its area
            Cue(4, 2, 1);                               // not sent
            Cue(5, 3, 1, CueType.Step, stepID: "s1", stepOrder: 1);
            CueDataClass light = Cue(2, 0, 0, CueType.DMX);
            light.DMXUniverse = 1; light.DMXChannel = 3; light.DMXValue = 255; light.Duration = 2;
            DatabaseManager.Instance.UpdateTable("CUE", light);
            CueDataClass otherUniverse = Cue(6, 0, 0, CueType.DMX);
            otherUniverse.DMXUniverse = 2;
            DatabaseManager.Instance.UpdateTable("CUE", otherUniverse);

            // Traced with the formula below: area 1 cue 1 gives 25776 + 256 + 1 = 26033, and area
            // 2's All cue uses cue 14, giving 25776 + 512 + 14 = 26302. The area 2 cue after the
            // All cue and the step cue are absent from the firing script.
            ScriptSyncManager.Manager.UploadScriptToDevices();

            // Generic module codes: 25776 + area * 256 + cue; All Fire is cue 14.
            Assert.Equal(new[] { "SD-S", "SI|1,26033", "SI|2,26034", "SI|3,26302", "SD-E" }, cubes.firingCube.Received());
            // Only the universe 1 light reaches the DMX cube. The universe 2 cue has no cube, and
            // DMX cues never appear in the firing cube's script.
            Assert.Equal(new[] { "SD-S", "SI|2,2,3,255", "SD-E" }, cubes.dmxCube.Received());
            Assert.True(SocketsManager.Manager.GetConnectedSockets().All(x => x.scriptUploaded));
        }

        [Fact]
        public void StartBumpPauseAndStopRunTheShowOnTheCube()
        {
            NewCurrentShow();
            Cue(2, 1, 1);
            ScriptSyncManager.Manager.UploadScriptToDevices();
            Cube cube = cubes.firingCube;

            // The cube's state is waited for because commands reach it over the socket.
            ScriptSyncManager.Manager.StartScript();
            CubesFixture.Wait(() => cube.state == "running");
            ScriptSyncManager.Manager.BumpScript(2.5f);
            CubesFixture.Wait(() => cube.Received().Contains("S-BUMP|002.50"));
            // The bump sends S-BUMP|002.50 and passes the cue due at 2 s, so the cube fires 26033
            // for area 1, cue 1.
            CubesFixture.Wait(() => cube.Fired().Contains("26033"));   // due at 2 s, reached by the bump

            ScriptSyncManager.Manager.PauseScript();
            CubesFixture.Wait(() => cube.state == "paused");
            // This bump is never sent, as the final list of S- commands shows.
            ScriptSyncManager.Manager.BumpScript(1);                   // ignored while paused
            ScriptSyncManager.Manager.StartScript();
            // Start after a pause sends a second S-START.
            CubesFixture.Wait(() => cube.Received().Count(x => x == "S-START") == 2);
            ScriptSyncManager.Manager.StopScript();
            CubesFixture.Wait(() => cube.state == "stopped");

            Assert.Equal(new[] { "S-START", "S-BUMP|002.50", "S-PAUSE", "S-START", "S-STOP" }, cube.Received().Where(x => x.StartsWith("S-")));
            // Stopping clears scriptUploaded, so the show must be uploaded again before the next
            // start.
            Assert.False(ScriptSyncManager.Manager.scriptUploaded);
        }

        [Fact]
        public void EachStepPressFiresTheNextStepsCodes()
        {
            NewCurrentShow();
            Cue(0, 1, 1, CueType.Step, stepID: "s1", stepOrder: 1);
            Cue(0.2f, 1, 2, CueType.Step, stepID: "s1", stepOrder: 1);
            Cue(0, 1, 3, CueType.Step, stepID: "s2", stepOrder: 2);
            StepFireManager steps = StepFireManager.Manager;
            // Empty handlers take the place of the main window's.
            steps.stepChanged = more => { };
            steps.stepCuesChanged = changed => { };
            steps.runAutomatedScript = () => { };

            steps.ArmStepFire();
            Assert.Equal("Armed!", steps.stepStatus);
            steps.FireStep();
            // The first press fires both cues of step 1, the second one 0.2 s after the first.
            // Pump then confirms nothing else is fired.
            CubesFixture.Wait(() => cubes.firingCube.Fired().Count == 2);
            CubesFixture.Pump(300);
            Assert.Equal(new[] { "26033", "26034" }, cubes.firingCube.Fired());

            // The next press moves to step 2, which is area 1 cue 3: 25776 + 256 + 3 = 26035.
            steps.FireStep();
            CubesFixture.Wait(() => cubes.firingCube.Fired().Count == 3);
            Assert.Equal("26035", cubes.firingCube.Fired().Last());
        }

        /// <summary>
        /// Set by the handlers from Steps and reset by the tests that read them.
        /// </summary>
        private int stepTicks;
        private DateTime? scriptStarted;

        // Step firing with MainForm's handlers stood in for: step ticks are counted, the automated script's start is timed.
        private StepFireManager Steps()
        {
            StepFireManager steps = StepFireManager.Manager;
            // Each stepChanged call is counted as a tick of the step timer.
            steps.stepChanged = more => stepTicks++;
            steps.stepCuesChanged = changed => { };
            // Records when the automated script is started.
            steps.runAutomatedScript = () => scriptStarted = DateTime.Now;
            return steps;
        }

        [Fact]
        public void StepPressedAgainLeavesOneTimerAndAShowWithoutMusicStartsItsScriptWithTheFirstTimelineCue()
        {
            NewCurrentShow();
            Cue(0, 1, 1, CueType.Step, stepID: "s1", stepOrder: 1);
            // Step 1 has cues at 0 and 0.8 s. The timeline cue at 0.5 s is the show's first, and
            // with no music the script is expected to start when that cue is due.
            Cue(0.8f, 1, 2, CueType.Step, stepID: "s1", stepOrder: 1);
            Cue(0.5f, 2, 1);
            StepFireManager steps = Steps();

            steps.ArmStepFire();
            DateTime pressed = DateTime.Now;
            steps.FireStep();
            CubesFixture.Pump(100);
            // This second press comes before the 0.8 s cue, yet only two codes are fired in all.
            steps.FireStep();                    // again, before the step's last cue
            CubesFixture.Wait(() => cubes.firingCube.Fired().Count == 2);
            // The script started at least 0.5 s after the first press, the time of the first
            // timeline cue.
            Assert.True(scriptStarted - pressed >= TimeSpan.FromSeconds(0.5), "script started " + (scriptStarted - pressed));

            stepTicks = 0;
            CubesFixture.Pump(200);
            // Once the step is done, no further stepChanged calls arrive.
            Assert.Equal(0, stepTicks);          // no timer left running once the step is done
        }

        [Fact]
        public void ArmingAgainDuringAStepStopsItsTimer()
        {
            NewCurrentShow();
            Cue(0, 1, 1, CueType.Step, stepID: "s1", stepOrder: 1);
            Cue(0.4f, 1, 2, CueType.Step, stepID: "s1", stepOrder: 1);
            StepFireManager steps = Steps();
            steps.ArmStepFire();
            steps.FireStep();
            CubesFixture.Wait(() => cubes.firingCube.Fired().Count == 1);

            // The re-arm comes after the first cue fired and before the 0.4 s cue.
            steps.ArmStepFire();
            scriptStarted = null;
            stepTicks = 0;
            // 700 ms covers the time the 0.4 s cue was due.
            CubesFixture.Pump(700);

            // There are no timer ticks and no script start, and the status is back to Armed!.
            Assert.Equal(new object[] { 0, null, "Armed!" }, new object[] { stepTicks, scriptStarted, steps.stepStatus });
            // Only area 1 cue 1 was fired; the second cue was dropped.
            Assert.Equal(new[] { "26033" }, cubes.firingCube.Fired());
        }

        [Fact]
        public void ManualFiringRepeatsCodesWhileHeldAndGreysTrackedPresses()
        {
            Dialogs.Setting("ManualFiringModuleId", "mPxIUtd0CihBWKdYahUM");
            // Turns on the greying of pressed buttons that is checked below.
            Dialogs.Setting("TrackPresses", true);
            CueLogManager.Manager.ResetCues();
            using (ManualFiringForm form = new ManualFiringForm())
            {
                form.Show();
                // Finds a control by name anywhere in the form, failing unless exactly one
                // matches.
                Control Find(string name) => form.Controls.Find(name, true).Single();
                ((CheckBox)Find("enableSpecialCheckBox")).Checked = true;

                foreach (string button in new[] { "fire2Button", "allFireButton", "rapidFireButton" })
                {
                    // Hold keeps each button down for 500 ms.
                    Hold((Button)Find(button));
                }

                List<string> fired = cubes.firingCube.Fired();
                // Area 1: cue 2, All Fire (cue 14), Rapid Fire (cue 15), each sent again while held.
                foreach (string code in new[] { "26034", "26046", "26047" })
                {
                    // At least two sends of a code mean it was repeated while held, not only sent
                    // once on the press. Area 1 codes: 25776 + 256 + 2 = 26034, All 14 gives
                    // 26046, Rapid 15 gives 26047.
                    Assert.True(fired.Count(x => x == code) >= 2, code);
                }
                // No other code was fired.
                Assert.Empty(fired.Except(new[] { "26034", "26046", "26047" }));
                // A tracked press greys the button.
                Assert.Equal(System.Drawing.Color.LightGray, Find("fire2Button").BackColor);

                ((CheckBox)Find("trackPressesCheckBox")).Checked = false;
                // Turning tracking off returns the button to white.
                Assert.Equal(System.Drawing.Color.White, Find("fire2Button").BackColor);
                form.Close();
            }
        }

        [Fact]
        public void ManualFiringOpensOnTheFirstModuleWhenTheSavedOneIsGone()
        {
            Dialogs.Setting("ManualFiringModuleId", "a deleted module");
            // Cleared so that the form has to pick its module from the saved id, which names no
            // module.
            FiringManager.Manager.module = null;          // as the program starts
            using (ManualFiringForm form = new ManualFiringForm())
            {
                form.Show();
                // The form falls back to the first module in the list.
                Assert.Equal(0, Dialogs.Get<ComboBox>(form, "hardwareComboBox").SelectedIndex);
                Hold((Button)form.Controls.Find("fire2Button", true).Single());
                // The code sent is the chosen module's code for area 1, cue 2.
                Assert.Contains(FiringManager.Manager.module.IRCode(1, 2).ToString(), cubes.firingCube.Fired());
                form.Close();
            }
        }

        private static void Hold(Button button)
        {
            // OnMouseDown and OnMouseUp are protected, so they are called by reflection, which
            // raises the button's mouse handling without a real mouse.
            MethodInfo raise = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
            raise.Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            // Messages keep running while the button is held, so timers can resend the code.
            CubesFixture.Pump(500);
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        [Fact]
        public void CubeListReadsNameTypeAndVersionFromTheCube()
        {
            // Reads the DMX cube's details over its connected socket.
            CubeDataClass cube = new CubeManager().GetCubeDataFromSocket(SocketsManager.Manager.GetDMXSocketForUniverse(1));

            Assert.Equal(new object[] { "Test DMX", CubeType.DMX, "1.0.0" }, new object[] { cube.Name, cube.Type, cube.CurrentVersion });

            // The Cubes List sorted by name either way: the first row opens, and Refresh reads, that row's cube.
            using (Dialogs dialogs = new Dialogs())
            using (CubeListForm form = new CubeListForm())
            {
                form.Show();
                BrightIdeasSoftware.ObjectListView list = Dialogs.Get<BrightIdeasSoftware.ObjectListView>(form, "cubeListView");
                // Both sort orders are checked, so the details window must follow the selected row
                // and not a fixed row.
                foreach (SortOrder order in new[] { SortOrder.Ascending, SortOrder.Descending })
                {
                    list.Sort(Dialogs.Get<BrightIdeasSoftware.OLVColumn>(form, "cubeNameColumn"), order);
                    list.SelectedIndex = 0;
                    string shown = ((CubeDataClass)list.SelectedObject).Name;
                    // Registered before openButton is clicked. The handler refreshes the details
                    // window and checks that it shows the selected row's cube.
                    dialogs.On<DrataVexForm>(details =>
                    {
                        Dialogs.Click(details, "refreshButton");
                        Assert.Equal(shown, Dialogs.Get<Label>(details, "nameValueLabel").Text);
                        details.Close();
                    });
                    Dialogs.Click(form, "openButton");
                }
                form.Close();
            }
        }

        [Fact]
        public void DistanceTestCountsTheFiringCubesAnswers()
        {
            using (DistanceTestForm form = new DistanceTestForm())
            {
                form.Show();
                Dialogs.Click(form, "startStopButton");
                // Up to 8 s is allowed for the firing cube to answer both messages.
                CubesFixture.Wait(() => Dialogs.Get<Label>(form, "countLabel").Text == "Answered 2 of 2", 8000);
                Assert.StartsWith("Answered in ", Dialogs.Get<Label>(form, "statusLabel").Text);
                // A second click stops the test, and the button reads Start again.
                Dialogs.Click(form, "startStopButton");
                Assert.Equal("Start", Dialogs.Get<Button>(form, "startStopButton").Text);
            }
        }
    }
}
