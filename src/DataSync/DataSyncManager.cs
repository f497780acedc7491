using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AccountService;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using Amazon.S3;
using Google.Cloud.Firestore;
using ZalbeRel.Database;
using ZalbeRel.DataModel;

namespace ZalbeRel.DataSync
{
    /// <summary>
    /// Singleton for the online account, the sync between the local database and the account's online database,
    /// and the shared master stash.
    /// Online layout: users/{userID} holds the user (UserDataClass) and the field OnlineDBID naming the account's
    /// database; databases/{onlineDbId}/shows, /cues, /stash, /sequences and /segments hold one document per
    /// record, named by RecID; master_stash holds the shared OnlineMasterStashDataClass entries.
    /// Sync compares records by Timestamp and the newer side wins; deletes travel as WasDeleted. Sync work runs
    /// one job at a time on a worker thread, and changes taken from online are announced through
    /// DatabaseManager.dataChanged on the thread that started sync checking.
    /// </summary>
    public class DataSyncManager
    {
        public static DataSyncManager Instance { get; } = new DataSyncManager();

        private const string usersCollection = "users";
        private const string databasesCollection = "databases";
        private const string masterStashCollection = "master_stash";
        private const string onlineDbIdField = "OnlineDBID";
        // The identity pool OnlineFileManager gets its S3 credentials from.
        private const string identityPoolId = "YOUR_COGNITO_IDENTITY_POOL_ID";

        // Local table and the collection of the online database that holds its records.
        private static readonly Dictionary<string, string> syncedTables = new Dictionary<string, string>()
        {
            { "SHOW", "shows" },
            { "CUE", "cues" },
            { "STASH", "stash" },
            { "SEQUENCE", "sequences" },
            { "SEGMENT", "segments" }
        };
        // Sequences come before their segments.
        private static readonly string[] syncOrder = { "SHOW", "CUE", "STASH", "SEQUENCE", "SEGMENT" };

        private const int syncInterval = 15000;
        // Each check looks again at records changed a little before the previous check, so that a record
        // written (or pushed by another device) while that check ran is not missed.
        private static readonly TimeSpan syncOverlap = TimeSpan.FromMinutes(5);

        public bool active;
        public bool internetAvailable;
        public bool isShuttingDown;
        public bool pauseOnlineChanges;
        public string userID;
        public string currentShowRecID;
        // Why the last SignIn, ChangeAccount or CreateAccount failed, worded for the user.
        public string signInError;

        private readonly FirestoreDb db;
        private readonly SignInClient signInClient = new SignInClient();

        private readonly object queueLock = new object();
        private Task syncQueue = Task.FromResult(true);
        private Timer syncTimer;
        private SynchronizationContext uiContext;

        // Per table: records changed since these times are looked at by the next check; none = all records.
        private readonly Dictionary<string, DateTime> lastPushed = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, DateTime> lastPulled = new Dictionary<string, DateTime>();

        private Properties.Settings settings { get { return Properties.Settings.Default; } }

        public string email
        {
            get { return settings.EmailAddress; }
            set { settings.EmailAddress = value; settings.Save(); }
        }

        public string password
        {
            get { return settings.Password; }
            set { settings.Password = value; settings.Save(); }
        }

        public string onlineDbId
        {
            get { return settings.OnlineDBID; }
            set { settings.OnlineDBID = value; settings.Save(); }
        }

        private ShowDataClass _currentShow;
        /// <summary>
        /// The show being worked on. Its RecID is kept in the settings, so the next start opens it again.
        /// </summary>
        public ShowDataClass currentShow
        {
            get { return _currentShow; }
            set
            {
                _currentShow = value;
                currentShowRecID = value?.RecID;
                if (settings.CurrentShowID != (currentShowRecID ?? ""))
                {
                    settings.CurrentShowID = currentShowRecID ?? "";
                    settings.Save();
                }
            }
        }

        private DataSyncManager()
        {
            db = FirestoreDb.Create();
            internetAvailable = OnlineServicesAnswer();
        }

        #region Account

        /// <summary>
        /// Signs in with the stored email and password.
        /// </summary>
        public bool SignIn()
        {
            return SignIn(email, password);
        }

        /// <summary>
        /// On success the email, password and the account's online database are stored in the settings.
        /// </summary>
        public bool SignIn(string email, string password)
        {
            signInError = null;
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
            {
                signInError = "Please enter in your email address and password.";
                return false;
            }
            try
            {
                string signedInUserID = signInClient.SignIn(email, password);
                DocumentSnapshot user = db.Collection(usersCollection).Document(signedInUserID).GetSnapshotAsync().Result;
                string databaseID = user.GetValue<string>(onlineDbIdField);

                userID = signedInUserID;
                settings.EmailAddress = email;
                settings.Password = password;
                settings.OnlineDBID = databaseID;
                settings.Save();
                internetAvailable = true;
                return true;
            }
            catch (SignInException)
            {
                signInError = "The email address or password is incorrect.";
            }
            catch (Exception ex)
            {
                Console.WriteLine("Sign in failed: " + ex);
                signInError = "The ZalbeRel online services could not be reached. Please try again later.";
            }
            return false;
        }

        /// <summary>
        /// Creates the account, its user record and a new online database for it. It does not sign in.
        /// </summary>
        public bool CreateAccount(string name, string email, string password)
        {
            signInError = null;
            try
            {
                string newUserID = signInClient.CreateAccount(email, password);
                UserDataClass user = new UserDataClass() { RecID = newUserID, Name = name, Email = email };
                user.RefreshTimestamp();
                DocumentReference userDocument = db.Collection(usersCollection).Document(newUserID);
                userDocument.SetAsync(user).Wait();
                userDocument.UpdateAsync(onlineDbIdField, db.Collection(databasesCollection).Document().Id).Wait();
                return true;
            }
            catch (SignInException ex) when (ex.Error == SignInError.EmailExists)
            {
                signInError = "There is already a ZalbeRel account for this email address. Please sign in instead.";
            }
            catch (Exception ex)
            {
                Console.WriteLine("Creating the account failed: " + ex);
                signInError = "The ZalbeRel online services could not be reached. Please try again later.";
            }
            return false;
        }

        /// <summary>
        /// Sends what is left of the signed-in account's changes, then signs in as the given account. When that
        /// account has another online database, the local database is deleted (the next start fills it from the
        /// new account); otherwise sync goes on. A failed sign-in keeps the previous account.
        /// </summary>
        public bool ChangeAccount(string email, string password)
        {
            string previousDbId = onlineDbId;
            bool wasActive = active;
            StopSyncChecking();
            if (!SignIn(email, password))
            {
                if (wasActive)
                {
                    StartSyncChecking(false);
                }
                return false;
            }
            if (onlineDbId != previousDbId)
            {
                currentShow = null;
                DatabaseManager.Instance.DeleteDatabase();
            }
            else if (wasActive)
            {
                StartSyncChecking(false);
            }
            return true;
        }

        /// <summary>
        /// True when both the online database and the file storage answer.
        /// </summary>
        private bool OnlineServicesAnswer()
        {
            try
            {
                db.Collection(usersCollection).Document(string.IsNullOrEmpty(userID) ? "-" : userID).GetSnapshotAsync().Wait();

                CognitoAWSCredentials credentials = new CognitoAWSCredentials(identityPoolId, RegionEndpoint.USEast1);
                AmazonS3Config config = new AmazonS3Config() { RegionEndpoint = RegionEndpoint.USEast1, MaxErrorRetry = 0, Timeout = TimeSpan.FromSeconds(5) };
                using (AmazonS3Client s3Client = new AmazonS3Client(credentials, config))
                {
                    s3Client.ListBuckets();
                }
                return true;
            }
            catch (AmazonServiceException ex) when (ex.StatusCode != 0)
            {
                // The file storage answered, if only with a refusal.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Sync

        /// <summary>
        /// Starts the background sync: the first check compares every record, later ones (every 15 s and after
        /// each CheckForUpdated* call) the records changed since. With immediately, the first check is done before
        /// this returns.
        /// </summary>
        public void StartSyncChecking(bool immediately)
        {
            uiContext = SynchronizationContext.Current ?? uiContext;
            syncTimer?.Dispose();
            isShuttingDown = false;
            active = true;
            RestoreCurrentShow();
            Task firstCheck = QueueSync(true, syncOrder);
            if (immediately)
            {
                firstCheck.Wait();
            }
            syncTimer = new Timer(SyncTimerFired, null, syncInterval, syncInterval);
        }

        /// <summary>
        /// Stops the timer and sends the local changes not sent yet.
        /// </summary>
        private void StopSyncChecking()
        {
            syncTimer?.Dispose();
            syncTimer = null;
            if (active)
            {
                isShuttingDown = true;
                QueueSync(false, syncOrder).Wait();
                isShuttingDown = false;
            }
            active = false;
        }

        /// <summary>
        /// Sends the local changes not sent yet, then calls completion (from a worker thread).
        /// </summary>
        public void ShutDownEverything(Action completion)
        {
            isShuttingDown = true;
            syncTimer?.Dispose();
            syncTimer = null;
            QueueSync(false, syncOrder).ContinueWith(t =>
            {
                active = false;
                completion?.Invoke();
            }, TaskScheduler.Default);
        }

        private void SyncTimerFired(object state)
        {
            // A check still running (or waiting) makes this tick's check unneeded.
            if (isShuttingDown || !syncQueue.IsCompleted)
            {
                return;
            }
            internetAvailable = OnlineServicesAnswer();
            if (internetAvailable)
            {
                QueueSync(false, syncOrder);
            }
        }

        public void CheckForUpdatedCues()
        {
            QueueSync(false, "CUE");
        }

        public void CheckForUpdatedStashItems()
        {
            QueueSync(false, "STASH");
        }

        public void CheckForUpdatedSequences()
        {
            QueueSync(false, "SEQUENCE");
        }

        public void CheckForUpdatedSegments()
        {
            QueueSync(false, "SEGMENT");
        }

        public void CheckForUpdatedShows()
        {
            QueueSync(false, "SHOW");
        }

        /// <summary>
        /// Completes when this check, and every check asked for before it, is done.
        /// </summary>
        public Task CheckForUpdatedShowsAsync()
        {
            return QueueSync(false, "SHOW");
        }

        /// <summary>
        /// Writes the current show (with a new Timestamp) to the local database and syncs it and its cues.
        /// </summary>
        public void SaveCurrentShow()
        {
            if (currentShow == null)
            {
                return;
            }
            currentShow.RefreshTimestamp();
            if (DatabaseManager.Instance.ShowByRecID(currentShow.RecID) == null)
            {
                DatabaseManager.Instance.AddToTable("SHOW", currentShow);
            }
            else
            {
                DatabaseManager.Instance.UpdateTable("SHOW", currentShow);
            }
            QueueSync(false, "SHOW", "CUE");
        }

        private Task QueueSync(bool compareAll, params string[] tables)
        {
            lock (queueLock)
            {
                syncQueue = syncQueue.ContinueWith(previous => SyncTables(compareAll, tables), TaskScheduler.Default);
                return syncQueue;
            }
        }

        private void SyncTables(bool compareAll, string[] tables)
        {
            if (string.IsNullOrEmpty(onlineDbId))
            {
                return;
            }
            if (compareAll)
            {
                lastPushed.Clear();
                lastPulled.Clear();
            }
            foreach (string table in syncOrder.Where(tables.Contains))
            {
                try
                {
                    SyncTable(table);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Sync of " + table + " failed: " + ex);
                }
            }
            if (compareAll && currentShow == null)
            {
                try
                {
                    RestoreCurrentShow();
                    if (currentShow != null)
                    {
                        DownloadMusicIfNeeded(currentShow);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Opening the current show after sync failed: " + ex);
                }
            }
        }

        private void SyncTable(string table)
        {
            DatabaseManager database = DatabaseManager.Instance;
            switch (table)
            {
                case "SHOW":
                    SyncTable(table, database.AllShows(true));
                    break;
                case "CUE":
                    SyncTable(table, database.QueryCueTable("SELECT * FROM CUE"));
                    break;
                case "STASH":
                    SyncTable(table, database.AllStashItems(true));
                    break;
                case "SEQUENCE":
                    SyncTable(table, database.AllSequenceItems(true));
                    break;
                case "SEGMENT":
                    SyncTable(table, database.AllSequenceItems(true).SelectMany(s => database.AllSegments(s, true)).ToList());
                    break;
            }
        }

        /// <summary>
        /// Sends the local records changed since the last push that are newer than their online copy, then takes
        /// the online records changed since the last pull that are newer than (or missing from) the local
        /// database. localRecords are all records of the table, deleted ones included.
        /// </summary>
        private void SyncTable<T>(string table, List<T> localRecords) where T : BaseDataClass
        {
            CollectionReference collection = db.Collection(databasesCollection).Document(onlineDbId).Collection(syncedTables[table]);
            DateTime started = DateTime.UtcNow;

            DateTime pushSince = lastPushed.ContainsKey(table) ? lastPushed[table] : DateTime.MinValue;
            foreach (T record in localRecords.Where(r => !string.IsNullOrEmpty(r.RecID) && r.Timestamp >= pushSince))
            {
                DocumentReference document = collection.Document(record.RecID);
                T online = document.GetSnapshotAsync().Result.ConvertTo<T>();
                if (online == null || IsNewer(record.Timestamp, online.Timestamp))
                {
                    record.SetUpTimestamp();
                    document.SetAsync(record).Wait();
                }
            }
            lastPushed[table] = started - syncOverlap;

            // While paused (or shutting down) online changes wait for a later check.
            if (pauseOnlineChanges || isShuttingDown)
            {
                return;
            }

            Dictionary<string, T> localByID = localRecords.Where(r => r.RecID != null).GroupBy(r => r.RecID).ToDictionary(g => g.Key, g => g.First());
            DateTime pullSince = lastPulled.ContainsKey(table) ? lastPulled[table] : DateTime.MinValue;
            Query query = pullSince == DateTime.MinValue ? collection : collection.WhereGreaterThanOrEqualTo("Timestamp", DateTime.SpecifyKind(pullSince, DateTimeKind.Utc));
            List<T> changed = new List<T>();
            foreach (DocumentSnapshot snapshot in query.GetSnapshotAsync().Result.Documents)
            {
                T online = snapshot.ConvertTo<T>();
                online.RecID = snapshot.Id;
                T local = localByID.ContainsKey(online.RecID) ? localByID[online.RecID] : null;
                if (local == null)
                {
                    DatabaseManager.Instance.AddToTable(table, online);
                    changed.Add(online);
                }
                else if (IsNewer(online.Timestamp, local.Timestamp))
                {
                    CopyOnlineFields(online, local);
                    DatabaseManager.Instance.UpdateTable(table, local);
                    changed.Add(local);
                }
            }
            lastPulled[table] = started - syncOverlap;

            if (changed.Count > 0)
            {
                Announce(table, changed);
            }
        }

        /// <summary>
        /// Timestamps count to the millisecond.
        /// </summary>
        private static bool IsNewer(DateTime time, DateTime than)
        {
            return time.Ticks / TimeSpan.TicksPerMillisecond > than.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Copies the stored (online) fields, so local-only values such as ShowDataClass.MusicUploaded stay.
        /// </summary>
        private static void CopyOnlineFields<T>(T from, T to)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.CanWrite && property.GetCustomAttribute<FirestorePropertyAttribute>() != null)
                {
                    property.SetValue(to, property.GetValue(from));
                }
            }
        }

        private void Announce<T>(string table, List<T> changed) where T : BaseDataClass
        {
            Action announce = () =>
            {
                if (table == "SHOW")
                {
                    // Listeners read only the first record of a SHOW change, so each show is announced alone.
                    foreach (ShowDataClass show in changed.Cast<ShowDataClass>())
                    {
                        DatabaseManager.Instance.dataChanged?.Invoke(table, new List<ShowDataClass>() { show });
                        if (currentShow != null && currentShow.RecID == show.RecID && currentShow != show)
                        {
                            // Only music changed elsewhere is fetched: a copy keeps its source's
                            // file time, so the file time alone would fetch this device's own music again.
                            bool musicChanged = show.MusicTimestamp > currentShow.MusicTimestamp;
                            CopyOnlineFields(show, currentShow);
                            if (musicChanged)
                            {
                                DownloadMusicIfNeeded(currentShow);
                            }
                        }
                    }
                }
                else
                {
                    DatabaseManager.Instance.dataChanged?.Invoke(table, changed);
                }
            };
            if (uiContext != null)
            {
                uiContext.Post(state => announce(), null);
            }
            else
            {
                announce();
            }
        }

        private void RestoreCurrentShow()
        {
            if (currentShow == null && !string.IsNullOrEmpty(settings.CurrentShowID))
            {
                ShowDataClass show = DatabaseManager.Instance.ShowByRecID(settings.CurrentShowID);
                if (show != null && !show.WasDeleted)
                {
                    currentShow = show;
                }
            }
        }

        /// <summary>
        /// Fetches the show's music when the local file is missing or older than the show's music.
        /// </summary>
        private static void DownloadMusicIfNeeded(ShowDataClass show)
        {
            string musicPath = OnlineFileManager.filePathForShow(show);
            if (show.HaveMusic && (!File.Exists(musicPath) || File.GetLastWriteTimeUtc(musicPath) < show.MusicTimestamp))
            {
                // The open music file cannot be written (the download would leave it empty), so
                // the audio lets go of it first, as the Shows menu does.
                Managers.MusicManager.Manager.ShutDownAudio();
                OnlineFileManager.Instance.downloadFileForShow(show);
            }
        }

        #endregion

        #region Master stash

        private CollectionReference MasterStash()
        {
            return db.Collection(masterStashCollection);
        }

        private static OnlineMasterStashDataClass ToMasterStash(DocumentSnapshot snapshot)
        {
            OnlineMasterStashDataClass entry = snapshot.ConvertTo<OnlineMasterStashDataClass>();
            entry.RecID = snapshot.Id;
            return entry;
        }

        public async Task<List<OnlineMasterStashDataClass>> AllOnlineMasterStashEntries()
        {
            QuerySnapshot snapshot = await MasterStash().GetSnapshotAsync();
            return snapshot.Documents.Select(ToMasterStash).ToList();
        }

        public async Task<OnlineMasterStashDataClass> OnlineMasterStashByID(string recID)
        {
            DocumentSnapshot snapshot = await MasterStash().Document(recID).GetSnapshotAsync();
            return snapshot.Exists ? ToMasterStash(snapshot) : null;
        }

        /// <summary>
        /// The entry with the stash item's UPC, or else with its exact name; null when there is none.
        /// </summary>
        public async Task<OnlineMasterStashDataClass> OnlineMasterStashByStashItem(StashItemDataClass stashItem)
        {
            if (!string.IsNullOrEmpty(stashItem.UPC))
            {
                QuerySnapshot byUPC = await MasterStash().WhereEqualTo("UPC", stashItem.UPC).GetSnapshotAsync();
                if (byUPC.Count > 0)
                {
                    return ToMasterStash(byUPC.Documents[0]);
                }
            }
            if (!string.IsNullOrEmpty(stashItem.Name))
            {
                QuerySnapshot byName = await MasterStash().WhereEqualTo("Name", stashItem.Name).GetSnapshotAsync();
                if (byName.Count > 0)
                {
                    return ToMasterStash(byName.Documents[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the entry (a new one when it has no RecID yet).
        /// </summary>
        public async Task UpdateMasterStashItem(OnlineMasterStashDataClass stashItem)
        {
            DocumentReference document = string.IsNullOrEmpty(stashItem.RecID) ? MasterStash().Document() : MasterStash().Document(stashItem.RecID);
            stashItem.RecID = document.Id;
            stashItem.SetUpTimestamp();
            await document.SetAsync(stashItem);
        }

        public async Task DeleteOnlineMasterStashEntry(string recID)
        {
            await MasterStash().Document(recID).DeleteAsync();
        }

        #endregion
    }
}
