/*
 * Tests account creation, sign-in, account change, cue sync between two data folders, master stash
 * search, edit and delete, and music upload and download. All of these go through the shared
 * singletons DataSyncManager, DatabaseManager, MasterStashManager and OnlineFileManager. State
 * such as currentShow, pauseOnlineChanges and the open database therefore carries over from one
 * test to the next, and Dispose stops any sync checking a test left running. StartSecondDataFolder
 * wipes and reopens the local database, then signs in again, so anything found afterwards must
 * have come back from online. Forms are driven by finding their controls by name and calling
 * PerformClick.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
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
    /// Account, sync and master stash through DataSyncManager on the stand-ins of the online services, which keep
    /// their data under the test run's data folder; music goes through the S3 stand-in server (s3rver), which must
    /// be running (stubs/s3/start-s3.sh). A second data folder is the same program with its local database (and
    /// music) gone, signed into the same account. Every test makes an account of its own.
    /// </summary>
    public class SyncTests : IDisposable
    {
        /// <summary>
        /// One password serves every account the tests create and every later sign-in to it.
        /// </summary>
        private const string Password = "fireworks1";
        /// <summary>
        /// Both managers are process-wide instances, so whatever one test leaves in them is what
        /// the next test starts with.
        /// </summary>
        private readonly DataSyncManager sync = DataSyncManager.Instance;
        private readonly DatabaseManager db = DatabaseManager.Instance;

        /// <summary>
        /// Sync checking a test started ends with it: the timer stops and the last sends are done
        /// before the next test, which may delete or reopen the shared database (a read then would
        /// open it again).
        /// </summary>
        public void Dispose()
        {
            // Only a test that started sync checking leaves it active; other tests have nothing to
            // shut down.
            if (sync.active)
            {
                // ShutDownEverything reports completion through a callback, so done.Set is passed
                // and the wait blocks until it fires. After 30 s the wait returns false and
                // Dispose ends anyway.
                System.Threading.ManualResetEventSlim done = new System.Threading.ManualResetEventSlim();
                sync.ShutDownEverything(done.Set);
                done.Wait(30000);
            }
        }

        private string NewAccount()
        {
            // Eight hex characters of a fresh GUID make the address unique to this test.
            string email = "user" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            // signInError is the assertion message, so a failure shows why the online call
            // refused.
            Assert.True(sync.CreateAccount("Test User", email, Password), sync.signInError);
            // The test signs in explicitly after creating the account, which fills in email,
            // onlineDbId and userID for later checks.
            Assert.True(sync.SignIn(email, Password), sync.signInError);
            return email;
        }

        private ShowDataClass NewCurrentShow()
        {
            ShowDataClass show = new ShowDataClass() { RecID = Guid.NewGuid().ToString(), Name = "Sync Show" };
            // The show gets its timestamp before it is stored.
            show.RefreshTimestamp();
            db.AddToTable("SHOW", show);
            // Made current so that later calls such as SaveCurrentShow act on this show.
            sync.currentShow = show;
            return show;
        }

        /// <summary>
        /// The second data folder starts with an empty database, signs in and starts syncing.
        /// </summary>
        private void StartSecondDataFolder(string email)
        {
            // Another program: nothing of this one's pauses its online changes (a list window that another test
            // closed while it counted its totals leaves them paused).
            sync.pauseOnlineChanges = false;
            // Cleared so the first folder's show object is not carried into the wiped database.
            sync.currentShow = null;
            // Deleting and then reopening leaves an empty local database, so every record read
            // afterwards arrived through sync.
            db.DeleteDatabase();
            db.OpenDatabase();
            Assert.True(sync.SignIn(email, Password));
            // Sync checking started here is what fills the empty database from online. It is also
            // what Dispose later shuts down.
            sync.StartSyncChecking(true);
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            // Searching all children reaches controls inside nested containers. Single makes a
            // missing or duplicated name fail the test at once.
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void NewAccountIsCreatedFromTheWelcomeFormAndSignedIn()
        {
            string email = "new" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            using (WelcomeForm welcome = new WelcomeForm())
            {
                // Shown first so that the form's controls exist before their text is set.
                welcome.Show();
                Control<TextBox>(welcome, "emailTextBox").Text = email;
                Control<TextBox>(welcome, "passwordTextBox").Text = Password;
                // CreateAccountForm opens modally: a timer fills it in and presses OK.
                Timer timer = new Timer() { Interval = 200 };
                // The handler polls Application.OpenForms every 200 ms. The modal dialog's message
                // loop keeps timer ticks running while the click below is still blocked.
                timer.Tick += (s, e) =>
                {
                    CreateAccountForm create = Application.OpenForms.OfType<CreateAccountForm>().FirstOrDefault();
                    if (create != null)
                    {
                        // Stopped before filling in, so the dialog is filled and confirmed only
                        // once.
                        timer.Stop();
                        Control<TextBox>(create, "nameTextBox").Text = "New User";
                        Control<TextBox>(create, "emailTextBox").Text = email;
                        Control<TextBox>(create, "passwordTextBox").Text = Password;
                        Control<Button>(create, "OKButton").PerformClick();
                    }
                };
                timer.Start();
                // This click returns only after the modal CreateAccountForm has closed.
                Control<Button>(welcome, "createAccountButton").PerformClick();
                timer.Dispose();

                // The welcome form closes with OK only once the account exists.
                Assert.Equal(DialogResult.OK, welcome.DialogResult);
            }
            // The account made through the forms is now the signed-in one held by the sync
            // singleton.
            Assert.Equal(email, sync.email);
            Assert.False(string.IsNullOrEmpty(sync.onlineDbId));
            Assert.False(string.IsNullOrEmpty(sync.userID));
            // The same address in upper case is refused, so existing addresses are matched without
            // regard to case.
            Assert.False(sync.CreateAccount("Someone Else", email.ToUpper(), "other"));
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheFormsMessage()
        {
            string email = NewAccount();
            // Kept so that the two failed sign-ins below can be shown not to replace the signed-in
            // database.
            string databaseID = sync.onlineDbId;
            using (LoginForm login = new LoginForm())
            {
                login.Show();
                Control<TextBox>(login, "emailTextBox").Text = email;
                Control<TextBox>(login, "passwordTextBox").Text = "not the password";
                Control<Button>(login, "signInButton").PerformClick();

                // A refused sign-in leaves the form open, with DialogResult still None.
                Assert.Equal(DialogResult.None, login.DialogResult);
                Assert.Equal("The email address or password is incorrect.", Control<Label>(login, "messageLabel").Text);
            }
            Assert.False(sync.SignIn("nobody" + Guid.NewGuid().ToString("N") + "@example.com", Password));
            // Neither the wrong password nor the unknown address changed onlineDbId.
            Assert.Equal(databaseID, sync.onlineDbId);
        }

        [Fact]
        public void ChangingAccountSignsInToTheOtherAccountAndDropsTheLocalDatabaseButAWrongPasswordKeepsTheFirst()
        {
            NewAccount();
            string firstDatabase = sync.onlineDbId;
            db.OpenDatabase();
            ShowDataClass show = NewCurrentShow();
            string other = "other" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            // Creating the second account does not switch to it: the check after the failed change
            // still expects the first database.
            Assert.True(sync.CreateAccount("Other User", other, Password), sync.signInError);

            Assert.False(sync.ChangeAccount(other, "not the password"));
            // Both values are compared in one array, so a failure shows the database id and the
            // show together.
            Assert.Equal(new object[] { firstDatabase, show.RecID }, new object[] { sync.onlineDbId, db.ShowByRecID(show.RecID)?.RecID });

            // A successful change signs into the other account, clears currentShow and empties the
            // local database of the first account's show.
            Assert.True(sync.ChangeAccount(other, Password));
            Assert.NotEqual(firstDatabase, sync.onlineDbId);
            Assert.Equal(other, sync.email);
            Assert.Null(sync.currentShow);
            Assert.Null(db.ShowByRecID(show.RecID));
        }

        [Fact]
        public async Task CueSavedInOneDataFolderAppearsInASecondAfterSync()
        {
            string email = NewAccount();
            db.OpenDatabase();
            ShowDataClass show = NewCurrentShow();
            CueDataClass cue = new CueDataClass() { RecID = Guid.NewGuid().ToString(), ShowID = show.RecID, Name = "Synced Cue", Area = 2, Cue = 5, IgnitionTime = 12.5f, FiringType = FiringType.Rapid, StepID = "step" };
            cue.RefreshTimestamp();
            // The cue belongs to the current show and is stored with its own timestamp before
            // being sent.
            db.AddToTable("CUE", cue);
            // Cue changes and then the current show are pushed online before the database is wiped
            // below.
            sync.CheckForUpdatedCues();
            sync.SaveCurrentShow();
            await sync.CheckForUpdatedShowsAsync();

            List<BaseDataClass> announced = new List<BaseDataClass>();
            // The list collects every CUE record the database announces. The lock is needed
            // because announcements arrive on a pool thread.
            DatabaseManager.DataChanged listener = (table, records) => { if (table == "CUE") lock (announced) announced.AddRange(records); };
            db.dataChanged += listener;
            try
            {
                // SpinUntil returns false after 10 s without throwing, so a timeout shows up as
                // failures in the asserts below.
                StartSecondDataFolder(email);
                // Taken changes are announced through the synchronization context of the thread that
                // started sync checking; the test runner's context runs them later, on a pool thread.
                System.Threading.SpinWait.SpinUntil(() => { lock (announced) return announced.Any(r => r.RecID == cue.RecID); }, 10000);
            }
            finally
            {
                // Removed in finally so that later tests' announcements do not reach this list.
                db.dataChanged -= listener;
            }

            CueDataClass synced = db.CueByRecID(cue.RecID);
            // Every field is compared, Timestamp included, so the synced cue keeps the timestamp
            // set in the first folder.
            Assert.Equal(new object[] { "Synced Cue", 2, 5, 12.5f, FiringType.Rapid, "step", cue.Timestamp },
                new object[] { synced.Name, synced.Area, synced.Cue, synced.IgnitionTime, synced.FiringType, synced.StepID, synced.Timestamp });
            Assert.Equal("Sync Show", db.ShowByRecID(show.RecID).Name);
            lock (announced)
            {
                Assert.Contains(announced, r => r.RecID == cue.RecID);
            }

            // A delete in the second data folder goes back online, and the first one takes it.
            db.MarkCueDeleted(synced);
            // The deletion mark is sent the same way the new cue was.
            sync.CheckForUpdatedCues();
            await sync.CheckForUpdatedShowsAsync();
            // The database is wiped again, so the cue found next came back from online. It returns
            // marked deleted rather than absent.
            StartSecondDataFolder(email);
            Assert.True(db.CueByRecID(cue.RecID).WasDeleted);
            // A null callback shuts down without waiting; Dispose then finds sync inactive.
            sync.ShutDownEverything(null);
        }

        [Fact]
        public async Task MasterStashSearchListsMatchesAndFindsAnEditedEntryByItsNewText()
        {
            NewAccount();
            List<MasterStashDataClass> results = null;
            // Search results arrive through this callback, which the test replaces so each search
            // overwrites results.
            MasterStashManager.Manager.searchMasterResults = found => results = found;

            // The search expects the entries "Red Peony Shell" and "Green Peony Shell" to be
            // online already. Every match must contain the text in its name or description,
            // ignoring case.
            await MasterStashManager.Manager.SearchMasterStashAsync("peo");
            Assert.Contains(results, r => r.Name == "Red Peony Shell");
            Assert.All(results, r => Assert.Contains("peo", (r.Name + " " + r.Description).ToLower()));

            MasterStashDataClass found = results.First(r => r.Name == "Green Peony Shell");
            using (MasterStashEntryForm form = new MasterStashEntryForm())
            {
                // The entry is loaded fresh from online by its ID before the form shows it.
                form.stashItem = await sync.OnlineMasterStashByID(found.RecID);
                form.Show();
                // The tag makes the new name unique, so the search below can match only this
                // entry.
                string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
                // The form's fields are made in code without names.
                TextBox name = (TextBox)typeof(MasterStashEntryForm).GetField("nameTextBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                name.Text = "Emerald" + tag + " Peony Shell";
                // Emptied number fields are saved as zero.
                Dialogs.Get<TextBox>(form, "shotsTextBox").Text = "";
                Dialogs.Get<TextBox>(form, "caliberTextBox").Text = "";
                // SaveRecord sends the edit online; the search after it reads the new name back.
                form.SaveRecord();

                // The search text is lower case while the saved name starts with a capital, so the
                // match ignores case.
                await MasterStashManager.Manager.SearchMasterStashAsync("emerald" + tag);
            }
            MasterStashDataClass edited = Assert.Single(results);
            Assert.Equal(found.RecID, edited.RecID);
            // The saved entry carries the signed-in user's ID.
            Assert.Equal(sync.userID, edited.UserID);
            Assert.Equal(new[] { 0, 0 }, new[] { edited.Shots, edited.Caliber });
            // A stash item with only a UPC set finds the online entry with that UPC.
            Assert.Equal(found.UPC, (await sync.OnlineMasterStashByStashItem(new StashItemDataClass() { UPC = found.UPC })).UPC);

            // Deleted as MasterStashToolsForm deletes an entry: gone from the search.
            await sync.DeleteOnlineMasterStashEntry(edited.RecID);
            await MasterStashManager.Manager.SearchMasterStashAsync(edited.Name);
            // The deleted entry no longer matches its own name.
            Assert.Empty(results);
        }

        [Fact]
        public async Task MasterStashToolsDeleteDuplicatesAndSelectedEntriesOnlineAndFromTheirList()
        {
            NewAccount();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The tag ends each entry name, so this test's entries can be picked out among all
            // online entries.
            using (MasterStashToolsForm form = new MasterStashToolsForm() { dataClass = new OnlineMasterStashDataClass() })
            {
                // Pressed before the entries have arrived: nothing to do yet.
                Dialogs.Call(form, "deleteDuplicatesButton_Click", null, EventArgs.Empty);
                // One name twice with different durations: the entry with a UPC stays.
                foreach (OnlineMasterStashDataClass entry in new[] {
                    new OnlineMasterStashDataClass() { Name = "Twin " + tag, Duration = 3 },
                    new OnlineMasterStashDataClass() { Name = "Twin " + tag, Duration = 5, UPC = "UPC" + tag },
                    new OnlineMasterStashDataClass() { Name = "Single " + tag, Duration = 2 } })
                {
                    // Sent online one at a time before the form is shown, so the list loads all
                    // three.
                    await sync.UpdateMasterStashItem(entry);
                }
                form.Show();
                // Reads every online entry, keeps this test's, and reduces each to first word and
                // duration, such as "Twin|5". Sorting makes the comparison independent of order.
                Func<Task<string[]>> online = async () => (await sync.AllOnlineMasterStashEntries()).Where(x => x.Name != null && x.Name.EndsWith(tag))
                    .Select(x => x.Name.Split(' ')[0] + "|" + x.Duration).OrderBy(x => x).ToArray();
                ObjectListView list = Dialogs.Get<ObjectListView>(form, "listView");
                // The same reduction applied to the form's list, so online and listed can be
                // checked against one expected array.
                Func<string[]> listed = () => list.Objects.Cast<OnlineMasterStashDataClass>().Where(x => x.Name != null && x.Name.EndsWith(tag))
                    .Select(x => x.Name.Split(' ')[0] + "|" + x.Duration).OrderBy(x => x).ToArray();

                Dialogs.Click(form, "deleteDuplicatesButton");
                // Of the two Twin entries, the one with duration 3 and no UPC is gone, both online
                // and from the list.
                Assert.Equal(new[] { "Single|2", "Twin|5" }, await online());
                Assert.Equal(new[] { "Single|2", "Twin|5" }, listed());

                // The Single entry is selected so that the delete button acts on it.
                list.SelectedObject = list.Objects.Cast<OnlineMasterStashDataClass>().Single(x => x.Name == "Single " + tag);
                Dialogs.Click(form, "deleteButton");
                // Pressed again with no duplicates left, the button removes nothing more.
                Dialogs.Click(form, "deleteDuplicatesButton");
                Assert.Equal(new[] { "Twin|5" }, await online());
                Assert.Equal(new[] { "Twin|5" }, listed());
            }
        }

        [Fact]
        public async Task MusicUploadsStartedTogetherOrAfterAShowsMusicWasDeletedAllArrive()
        {
            // internetAvailable is false when the server does not answer; the message says how to
            // start it.
            Assert.True(sync.internetAvailable, "The S3 stand-in server does not answer; start it with stubs/s3/start-s3.sh");
            NewAccount();
            // NewCurrentShow makes each show current in turn, so the third ends up current.
            ShowDataClass[] shows = { NewCurrentShow(), NewCurrentShow(), NewCurrentShow() };
            Directory.CreateDirectory(Path.GetDirectoryName(OnlineFileManager.filePathForShow(shows[0])));
            foreach (ShowDataClass show in shows)
            {
                File.WriteAllBytes(OnlineFileManager.filePathForShow(show), new byte[] { 1, 2, 3 });
            }

            // The second show's upload starts while the first one's is under way.
            Task first = OnlineFileManager.Instance.uploadFile(OnlineFileManager.fileNameForShow(shows[0]));
            // Awaited while the first upload task is still pending; the first is awaited only
            // afterwards.
            await OnlineFileManager.Instance.uploadFile(OnlineFileManager.fileNameForShow(shows[1]));
            await first;
            // The first show's music is deleted, as Delete Music does, before the third show's goes up.
            OnlineFileManager.deleteFile(OnlineFileManager.fileNameForShow(shows[0]));
            // Uploaded after the first show's music was deleted.
            await OnlineFileManager.Instance.uploadFile(OnlineFileManager.fileNameForShow(shows[2]));

            foreach (ShowDataClass show in shows)
            {
                string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp3");
                await OnlineFileManager.Instance.downloadFile(copy, OnlineFileManager.fileNameForShow(show));
                // Each show's download must give back exactly the three bytes written for it.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(copy));
            }
            // A file that is not online: the download ends, with nothing written.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mp3");
            await OnlineFileManager.Instance.downloadFile(missing, "none.mp3");
            // A download of an unknown name completes without creating the target file.
            Assert.False(File.Exists(missing));
        }

        [Fact]
        public async Task MusicUploadedForAShowIsDownloadedInASecondDataFolder()
        {
            Assert.True(sync.internetAvailable, "The S3 stand-in server does not answer; start it with stubs/s3/start-s3.sh");
            string email = NewAccount();
            db.OpenDatabase();
            ShowDataClass show = NewCurrentShow();
            // A fixed seed of 5 makes the 100000 bytes repeatable from run to run.
            byte[] music = new byte[100000];
            new Random(5).NextBytes(music);
            Directory.CreateDirectory(Path.GetDirectoryName(OnlineFileManager.filePathForShow(show)));
            File.WriteAllBytes(OnlineFileManager.filePathForShow(show), music);
            await OnlineFileManager.Instance.uploadFile(OnlineFileManager.fileNameForShow(show));
            // The show is marked as having music, with a new music timestamp, and saved and pushed
            // online, so the second folder learns of it.
            show.HaveMusic = true;
            show.RefreshMusicTimestamp();
            sync.SaveCurrentShow();
            await sync.CheckForUpdatedShowsAsync();

            // Removing the local file makes the second folder fetch the music instead of finding
            // it on disk.
            File.Delete(OnlineFileManager.filePathForShow(show));
            StartSecondDataFolder(email);
            // Opening the show, as the Shows menu does: its music is fetched when the file is missing.
            sync.currentShow = db.ShowByRecID(show.RecID);
            Assert.True(sync.currentShow.HaveMusic);
            // The task completes on the first progress report with completed true. TrySetResult
            // ignores any later reports.
            TaskCompletionSource<bool> downloaded = new TaskCompletionSource<bool>();
            OnlineFileManager.DownloadProgress progress = (percent, completed) => { if (completed) downloaded.TrySetResult(true); };
            OnlineFileManager.Instance.downloadProgress += progress;
            OnlineFileManager.Instance.downloadFileForShow(sync.currentShow);
            // Waits for whichever comes first: the completed report or 30 s.
            Task finished = await Task.WhenAny(downloaded.Task, Task.Delay(30000));
            OnlineFileManager.Instance.downloadProgress -= progress;
            sync.ShutDownEverything(null);

            // Same task means the download finished rather than timing out.
            Assert.Same(downloaded.Task, finished);
            // Polls every 100 ms, at most 50 times (5 s), until the file is as long as the music.
            for (int i = 0; i < 50 && new FileInfo(OnlineFileManager.filePathForShow(show)).Length < music.Length; i++)
            {
                await Task.Delay(100);
            }
            // The downloaded file must match the uploaded bytes exactly.
            Assert.Equal(music, File.ReadAllBytes(OnlineFileManager.filePathForShow(show)));
        }
    }
}
