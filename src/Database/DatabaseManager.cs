using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;

namespace ZalbeRel.Database
{
    /// <summary>
    /// The local database: one SQLite file under My Documents\ZalbeRel\Database with a table per
    /// data class. Rows map to the classes by their public settable properties, one column each.
    /// Where-clauses and select strings handed in by the callers are run as given.
    /// </summary>
    public class DatabaseManager
    {
        public static DatabaseManager Instance { get; } = new DatabaseManager();

        public delegate void DataChanged(string tableName, IEnumerable<BaseDataClass> changedRecords);
        public DataChanged dataChanged;

        // Table name and the class its rows are read into.
        private static readonly Dictionary<string, Type> tables = new Dictionary<string, Type>()
        {
            { "CUE", typeof(CueDataClass) },
            { "SHOW", typeof(ShowDataClass) },
            { "STASH", typeof(StashItemDataClass) },
            { "SEQUENCE", typeof(SequenceDataClass) },
            { "SEGMENT", typeof(SegmentDataClass) },
            { "HARDWARE", typeof(HardwareDataClass) }
        };

        // Settable properties that are worked out from other values and so have no column.
        private static readonly HashSet<string> notStored = new HashSet<string>() { "Available", "StartTimeStr" };

        private const string TimestampFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        private readonly object dbLock = new object();
        private SqliteConnection connection;
        // Area and cue last handed out with reserve set, so a cue still being entered keeps its number.
        private string reservedShowID;
        private Tuple<int, int> reservedAreaAndCue;

        private static string DatabaseFolder()
        {
            // Path.Combine rather than a backslash path: the SQLite library opens the file itself,
            // outside any path mapping of the runtime.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZalbeRel", "Database");
        }

        private static string DatabasePath()
        {
            return Path.Combine(DatabaseFolder(), "ZalbeRel.db");
        }

        #region Open / delete
        /// <summary>
        /// Opens the database file, creating the file, its tables and the firing modules when they
        /// are missing. Returns true when the file was newly created (so it holds no data yet).
        /// </summary>
        public bool OpenDatabase()
        {
            lock (dbLock)
            {
                CloseConnection();
                Directory.CreateDirectory(DatabaseFolder());
                bool created = !File.Exists(DatabasePath());
                connection = new SqliteConnection(new SqliteConnectionStringBuilder() { DataSource = DatabasePath(), Pooling = false }.ToString());
                connection.Open();

                foreach (KeyValuePair<string, Type> table in tables)
                {
                    List<PropertyInfo> columns = Columns(table.Value);
                    Execute("CREATE TABLE IF NOT EXISTS " + table.Key + " (" +
                        string.Join(", ", columns.Select(c => c.Name + " " + ColumnType(c.PropertyType) + (c.Name == "RecID" ? " PRIMARY KEY" : ""))) + ")");
                }

                SeedHardware("mPxIUtd0CihBWKdYahUM", "Generic 12 Cue", 12);
                SeedHardware("JoZ1bS3Z5WlLr7yVoSGB", "DC24A 24 Cue", 24);
                return created;
            }
        }

        public void DeleteDatabase()
        {
            lock (dbLock)
            {
                CloseConnection();
                reservedShowID = null;
                reservedAreaAndCue = null;
                if (File.Exists(DatabasePath()))
                {
                    File.Delete(DatabasePath());
                }
            }
        }

        private void CloseConnection()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        private void SeedHardware(string recID, string name, int cues)
        {
            if (HardwareByRecID(recID) == null)
            {
                HardwareDataClass module = new HardwareDataClass() { RecID = recID, Name = name, Cues = cues };
                module.RefreshTimestamp();
                AddToTable("HARDWARE", module);
            }
        }
        #endregion

        #region Generic table access
        public void AddToTable(string tableName, BaseDataClass record)
        {
            List<PropertyInfo> columns = Columns(tables[tableName]);
            string sql = "INSERT INTO " + tableName + " (" + string.Join(", ", columns.Select(c => c.Name)) +
                ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c.Name)) + ")";
            Execute(sql, record, columns);
        }

        public void UpdateTable(string tableName, BaseDataClass record)
        {
            List<PropertyInfo> columns = Columns(tables[tableName]);
            string sql = "UPDATE " + tableName + " SET " + string.Join(", ", columns.Where(c => c.Name != "RecID").Select(c => c.Name + " = @" + c.Name)) +
                " WHERE RecID = @RecID";
            Execute(sql, record, columns);
        }

        public long GetRecordCount(string tableName, string whereClause)
        {
            lock (dbLock)
            {
                using (SqliteCommand command = new SqliteCommand("SELECT COUNT(*) FROM " + tableName + " WHERE " + whereClause, Connection()))
                {
                    return (long)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Runs the select and reads every row into a new T. Parameters come as name, value pairs.
        /// </summary>
        private List<T> Query<T>(string sql, params object[] parameters) where T : BaseDataClass, new()
        {
            List<T> records = new List<T>();
            List<PropertyInfo> columns = Columns(typeof(T));
            lock (dbLock)
            {
                using (SqliteCommand command = new SqliteCommand(sql, Connection()))
                {
                    for (int i = 0; i < parameters.Length; i += 2)
                    {
                        command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        PropertyInfo[] fields = new PropertyInfo[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            fields[i] = columns.FirstOrDefault(c => string.Equals(c.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
                        }
                        while (reader.Read())
                        {
                            T record = new T();
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                PropertyInfo column = fields[i];
                                if (column != null && !reader.IsDBNull(i))
                                {
                                    column.SetValue(record, FromColumn(reader.GetValue(i), column.PropertyType));
                                }
                            }
                            records.Add(record);
                        }
                    }
                }
            }
            return records;
        }

        private T ByRecID<T>(string tableName, string recID) where T : BaseDataClass, new()
        {
            return Query<T>("SELECT * FROM " + tableName + " WHERE RecID = @RecID", "@RecID", recID).FirstOrDefault();
        }

        private void Execute(string sql, BaseDataClass record = null, List<PropertyInfo> columns = null)
        {
            lock (dbLock)
            {
                using (SqliteCommand command = new SqliteCommand(sql, Connection()))
                {
                    if (record != null)
                    {
                        foreach (PropertyInfo column in columns)
                        {
                            // Columns the record's class lacks are left empty.
                            PropertyInfo property = record.GetType().GetProperty(column.Name);
                            object value = property == null ? null : property.GetValue(record);
                            command.Parameters.AddWithValue("@" + column.Name, ToColumn(value));
                        }
                    }
                    command.ExecuteNonQuery();
                }
            }
        }

        private SqliteConnection Connection()
        {
            if (connection == null)
            {
                OpenDatabase();
            }
            return connection;
        }

        private static List<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetSetMethod() != null && !notStored.Contains(p.Name))
                .ToList();
        }

        private static string ColumnType(Type type)
        {
            if (type == typeof(string) || type == typeof(DateTime))
            {
                return "TEXT";
            }
            if (type == typeof(float) || type == typeof(double))
            {
                return "REAL";
            }
            return "INTEGER";
        }

        private static object ToColumn(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(TimestampFormat, CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1 : 0;
            }
            if (value is Enum)
            {
                return Convert.ToInt32(value);
            }
            return value;
        }

        private static object FromColumn(object value, Type type)
        {
            if (type == typeof(DateTime))
            {
                // Timestamps are stored and read back as UTC.
                return DateTime.SpecifyKind(DateTime.ParseExact(value.ToString(), TimestampFormat, CultureInfo.InvariantCulture), DateTimeKind.Utc);
            }
            if (type == typeof(bool))
            {
                return Convert.ToInt64(value) != 0;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, Convert.ToInt32(value));
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Single records
        public CueDataClass CueByRecID(string recID)
        {
            return ByRecID<CueDataClass>("CUE", recID);
        }

        public ShowDataClass ShowByRecID(string recID)
        {
            return ByRecID<ShowDataClass>("SHOW", recID);
        }

        public StashItemDataClass StashItemByRecID(string recID)
        {
            return ByRecID<StashItemDataClass>("STASH", recID);
        }

        public SequenceDataClass SequenceByRecID(string recID)
        {
            return ByRecID<SequenceDataClass>("SEQUENCE", recID);
        }

        public HardwareDataClass HardwareByRecID(string recID)
        {
            return ByRecID<HardwareDataClass>("HARDWARE", recID);
        }

        public CueDataClass CueBy(string whereClause)
        {
            return Query<CueDataClass>("SELECT * FROM CUE WHERE " + whereClause).FirstOrDefault();
        }

        public StashItemDataClass StashItemBy(string whereClause)
        {
            return Query<StashItemDataClass>("SELECT * FROM STASH WHERE " + whereClause).FirstOrDefault();
        }

        public List<CueDataClass> QueryCueTable(string selectString)
        {
            return Query<CueDataClass>(selectString);
        }

        /// <summary>
        /// Reloads the cue's stored values into it. Null when the cue is not in the database.
        /// </summary>
        public CueDataClass RefreshCue(CueDataClass cue)
        {
            CueDataClass stored = CueByRecID(cue.RecID);
            if (stored == null)
            {
                return null;
            }
            cue.CopyFrom(stored);
            return cue;
        }

        public StashItemDataClass RefreshStashItem(StashItemDataClass stashItem)
        {
            StashItemDataClass stored = StashItemByRecID(stashItem.RecID);
            if (stored == null)
            {
                return null;
            }
            stashItem.CopyFrom(stored);
            return stashItem;
        }
        #endregion

        #region Lists
        private const string CueOrder = " ORDER BY IgnitionTime ASC, Area ASC, Cue ASC, Name ASC";

        private List<CueDataClass> ShowCues(string showID, bool includeDeleted, string cueTypeFilter, string order = CueOrder)
        {
            return Query<CueDataClass>("SELECT * FROM CUE WHERE ShowID = @ShowID" + (includeDeleted ? "" : " AND WasDeleted = 0") + cueTypeFilter + order,
                "@ShowID", showID);
        }

        /// <summary>
        /// Every cue of the show in time order.
        /// </summary>
        public List<CueDataClass> AllCues(ShowDataClass show, bool includeDeleted = false)
        {
            return ShowCues(show?.RecID, includeDeleted, "");
        }

        /// <summary>
        /// The cues fired by the modules from the timeline (CueType Cube).
        /// </summary>
        public List<CueDataClass> AllFiringCues(ShowDataClass show, bool includeDeleted = false)
        {
            return ShowCues(show?.RecID, includeDeleted, " AND CueType = " + (int)CueType.Cube);
        }

        public List<CueDataClass> AllDMXCues(ShowDataClass show, bool includeDeleted)
        {
            return ShowCues(show?.RecID, includeDeleted, " AND CueType = " + (int)CueType.DMX);
        }

        /// <summary>
        /// Step cues grouped by step in step order; within a step in time order.
        /// </summary>
        public List<CueDataClass> AllStepCues(ShowDataClass show, bool includeDeleted)
        {
            return ShowCues(show?.RecID, includeDeleted, " AND CueType = " + (int)CueType.Step, " ORDER BY StepOrder ASC, IgnitionTime ASC, Area ASC, Cue ASC, Name ASC");
        }

        /// <summary>
        /// The cues on the timeline: firing and DMX cues.
        /// </summary>
        public List<CueDataClass> AllNonStepCues(ShowDataClass show)
        {
            return ShowCues(show?.RecID, false, " AND CueType != " + (int)CueType.Step);
        }

        public List<HardwareDataClass> AllHardware()
        {
            return Query<HardwareDataClass>("SELECT * FROM HARDWARE WHERE WasDeleted = 0 ORDER BY Name ASC");
        }

        public List<StashItemDataClass> AllStashItems(bool includeDeleted)
        {
            return Query<StashItemDataClass>("SELECT * FROM STASH" + (includeDeleted ? "" : " WHERE WasDeleted = 0") + " ORDER BY Name COLLATE NOCASE ASC");
        }

        public List<ShowDataClass> AllShows(bool includeDeleted)
        {
            return Query<ShowDataClass>("SELECT * FROM SHOW" + (includeDeleted ? "" : " WHERE WasDeleted = 0") + " ORDER BY Name COLLATE NOCASE ASC");
        }

        public List<SequenceDataClass> AllSequenceItems(bool includeDeleted)
        {
            return Query<SequenceDataClass>("SELECT * FROM SEQUENCE" + (includeDeleted ? "" : " WHERE WasDeleted = 0") + " ORDER BY Name COLLATE NOCASE ASC");
        }

        public List<SegmentDataClass> AllSegments(SequenceDataClass sequence, bool includeDeleted)
        {
            // In the order SequenceEntryForm saves them in FireOrder.
            return Query<SegmentDataClass>("SELECT * FROM SEGMENT WHERE SequenceID = @SequenceID" + (includeDeleted ? "" : " AND WasDeleted = 0") + " ORDER BY FireOrder ASC, IgnitionTime ASC",
                "@SequenceID", sequence.RecID);
        }
        #endregion

        #region Adding cues
        /// <summary>
        /// Adds a cue to the current show at ignitionTime, or with -1 after the end of the last
        /// timeline cue. With a stash item the cue takes its firework values and is linked to it;
        /// with null it is empty. Area and cue are numbered when auto-numbering is on.
        /// </summary>
        public CueDataClass AddNewCue(StashItemDataClass stashItem, double ignitionTime)
        {
            CueDataClass cue = NewCue(stashItem);
            cue.CueType = (int)CueType.Cube;
            if (ignitionTime < 0)
            {
                ignitionTime = EndOfLastCue(cue.ShowID);
            }
            cue.IgnitionTime = (float)ignitionTime;
            cue.CalculateBreakTime();
            AddToTable("CUE", cue);
            return cue;
        }

        /// <summary>
        /// Adds a step cue. With a null stepID the cue starts a new step after the last one;
        /// otherwise it joins the given step.
        /// </summary>
        public CueDataClass AddNewStepCue(StashItemDataClass stashItem, string stepID, int stepOrder)
        {
            CueDataClass cue = NewCue(stashItem);
            cue.CueType = (int)CueType.Step;
            if (stepID == null)
            {
                List<CueDataClass> steps = ShowCues(cue.ShowID, false, " AND CueType = " + (int)CueType.Step);
                stepID = Guid.NewGuid().ToString();
                stepOrder = steps.Count > 0 ? steps.Max(x => x.StepOrder) + 1 : 1;
            }
            cue.StepID = stepID;
            cue.StepOrder = stepOrder;
            cue.CalculateBreakTime();
            AddToTable("CUE", cue);
            return cue;
        }

        /// <summary>
        /// Places the sequence after the last timeline cue: each segment becomes a DMX cue at the
        /// sequence's start plus the segment's start.
        /// </summary>
        public List<CueDataClass> AddNewCuesFromSequence(SequenceDataClass sequence)
        {
            List<CueDataClass> cues = new List<CueDataClass>();
            float start = EndOfLastCue(DataSyncManager.Instance.currentShowRecID);
            foreach (SegmentDataClass segment in AllSegments(sequence, false))
            {
                CueDataClass cue = new CueDataClass(segment);
                cue.RecID = Guid.NewGuid().ToString();
                cue.ShowID = DataSyncManager.Instance.currentShowRecID;
                cue.Name = sequence.Name;
                cue.CueType = (int)CueType.DMX;
                cue.Status = CueStatus.Not_Run;
                cue.IgnitionTime = start + segment.IgnitionTime;
                cue.CalculateBreakTime();
                cue.RefreshTimestamp();
                AddToTable("CUE", cue);
                cues.Add(cue);
            }
            return cues;
        }

        private CueDataClass NewCue(StashItemDataClass stashItem)
        {
            CueDataClass cue = new CueDataClass();
            if (stashItem != null)
            {
                CopyFireworkFields(stashItem, cue);
                cue.StashID = stashItem.RecID;
            }
            cue.RecID = Guid.NewGuid().ToString();
            cue.ShowID = DataSyncManager.Instance.currentShowRecID;
            cue.ModuleID = "mPxIUtd0CihBWKdYahUM";
            cue.FiringType = FiringType.Cue;
            cue.Status = CueStatus.Not_Run;
            if (Properties.Settings.Default.SettingAutoNumberCues)
            {
                Tuple<int, int> areaAndCue = GetNextAvailableAreaAndCue(true);
                cue.Area = areaAndCue.Item1;
                cue.Cue = areaAndCue.Item2;
            }
            cue.RefreshTimestamp();
            return cue;
        }

        private static void CopyFireworkFields(StashItemDataClass stashItem, CueDataClass cue)
        {
            // Name, Duration, Delay, Description, Shots and Caliber.
            foreach (PropertyInfo property in typeof(BaseItemDataClass).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                property.SetValue(cue, property.GetValue(stashItem));
            }
        }

        private float EndOfLastCue(string showID)
        {
            List<CueDataClass> cues = ShowCues(showID, false, " AND CueType != " + (int)CueType.Step);
            return cues.Count > 0 ? cues.Max(x => x.IgnitionTime + x.Duration) : 0;
        }

        /// <summary>
        /// The area and cue after the highest one used by the current show's module cues, moving to
        /// the next area after SettingAutoNumberMax cues. With reserve the pair counts as used
        /// until the database is deleted, so the next call moves past it.
        /// </summary>
        public Tuple<int, int> GetNextAvailableAreaAndCue(bool reserve)
        {
            string showID = DataSyncManager.Instance.currentShowRecID;
            int max = Properties.Settings.Default.SettingAutoNumberMax;
            int area = 1;
            int cue = 0;
            List<CueDataClass> cues = Query<CueDataClass>("SELECT * FROM CUE WHERE ShowID = @ShowID AND WasDeleted = 0 AND CueType != " + (int)CueType.DMX +
                " ORDER BY Area DESC, Cue DESC LIMIT 1", "@ShowID", showID);
            if (cues.Count > 0)
            {
                area = cues[0].Area;
                cue = cues[0].Cue;
            }
            lock (dbLock)
            {
                if (reservedShowID == showID && reservedAreaAndCue != null &&
                    (reservedAreaAndCue.Item1 > area || (reservedAreaAndCue.Item1 == area && reservedAreaAndCue.Item2 > cue)))
                {
                    area = reservedAreaAndCue.Item1;
                    cue = reservedAreaAndCue.Item2;
                }
                cue++;
                if (cue > max)
                {
                    area++;
                    cue = 1;
                }
                Tuple<int, int> next = new Tuple<int, int>(area, cue);
                if (reserve)
                {
                    reservedShowID = showID;
                    reservedAreaAndCue = next;
                }
                return next;
            }
        }
        #endregion

        #region Stash and updates
        /// <summary>
        /// Stores a new stash item filled from the catalogue entry; every call adds another item.
        /// </summary>
        public StashItemDataClass AddStashItemFromMasterStash(MasterStashDataClass masterStashItem)
        {
            StashItemDataClass stashItem = new StashItemDataClass();
            foreach (PropertyInfo property in typeof(MasterStashDataClass).GetProperties())
            {
                PropertyInfo target = typeof(StashItemDataClass).GetProperty(property.Name);
                if (target != null && target.CanWrite)
                {
                    target.SetValue(stashItem, property.GetValue(masterStashItem));
                }
            }
            stashItem.RecID = Guid.NewGuid().ToString();
            stashItem.RefreshTimestamp();
            AddToTable("STASH", stashItem);
            return stashItem;
        }

        /// <summary>
        /// Saves the cue; with a stash item the cue first takes its firework values and link.
        /// </summary>
        public CueDataClass UpdateCue(CueDataClass cue, StashItemDataClass stashItem)
        {
            if (stashItem != null)
            {
                CopyFireworkFields(stashItem, cue);
                cue.StashID = stashItem.RecID;
                cue.CalculateBreakTime();
                cue.RefreshTimestamp();
            }
            UpdateTable("CUE", cue);
            return cue;
        }

        public void MarkCueDeleted(CueDataClass cue)
        {
            MarkDeleted("CUE", cue);
        }

        public void MarkStashItemDeleted(StashItemDataClass stashItem)
        {
            MarkDeleted("STASH", stashItem);
        }

        public void MarkSequenceDeleted(SequenceDataClass sequence)
        {
            MarkDeleted("SEQUENCE", sequence);
        }

        private void MarkDeleted(string tableName, BaseDataClass record)
        {
            record.WasDeleted = true;
            record.RefreshTimestamp();
            UpdateTable(tableName, record);
        }

        /// <summary>
        /// Marks the show completed and takes its fired cues off the stash: each cue linked to a
        /// stash item lowers that item's Stock by one and becomes Complete, so it no longer counts
        /// against Available. The changed stash items are passed to dataChanged.
        /// </summary>
        public void MarkShowCompleted(ShowDataClass show)
        {
            Dictionary<string, StashItemDataClass> changed = new Dictionary<string, StashItemDataClass>();
            foreach (CueDataClass cue in AllCues(show, false))
            {
                if (cue.StashID != null && cue.StashID.Length > 0)
                {
                    StashItemDataClass stashItem;
                    if (!changed.TryGetValue(cue.StashID, out stashItem))
                    {
                        stashItem = StashItemByRecID(cue.StashID);
                    }
                    if (stashItem != null)
                    {
                        stashItem.Stock--;
                        changed[cue.StashID] = stashItem;
                    }
                }
                cue.Status = CueStatus.Complete;
                cue.RefreshTimestamp();
                UpdateTable("CUE", cue);
            }
            foreach (StashItemDataClass stashItem in changed.Values)
            {
                stashItem.RefreshTimestamp();
                UpdateTable("STASH", stashItem);
            }
            show.Completed = true;
            show.RefreshTimestamp();
            UpdateTable("SHOW", show);
            if (changed.Count > 0)
            {
                dataChanged?.Invoke("STASH", changed.Values.ToList());
            }
        }
        #endregion
    }
}
