/*
 * Moves cue and stash data between CSV files and the database using CsvHelper. An import runs in
 * two steps. First, GetMapping reads the header and first data row to pair each column with a
 * same-named property and pick how to parse it. Then ReadFromFile<T> builds typed objects from
 * that mapping, which ImportCuesFromFile and ImportStashFromFile merge into matching database rows
 * or add as new ones. Each reading method opens the file afresh with the invariant culture and
 * calls Read before ReadHeader. Exports go through CueMap or StashMap so columns keep a fixed
 * order, and only string-typed fields are quoted.
 */
using System;
using CsvHelper;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using ZalbeRel.DataModel;
using ZalbeRel.Database;
using System.ComponentModel.DataAnnotations;
using ZalbeRel.DataSync;
using System.Globalization;

namespace ZalbeRel.Managers
{
    /// <summary>
    /// Every member is static and keeps no state between calls. Each method opens and closes the
    /// file it is given, so they can be called in any order.
    /// </summary>
    public class CSVManager
    {
        /// <summary>
        /// Set as CsvConfiguration.ShouldQuote by every export method here. A string field such as
        /// a Name of 12 Shot is written as "12 Shot", while an int Shots of 12 stays bare.
        /// </summary>
        public static bool shouldQuote(ShouldQuoteArgs args)
        {
            return args.FieldType == typeof(String);
        }

        // Importing File Functions

        public static List<string> CSVDataTypeNames()
        {
            // Each name's position in this list is the CSVDataType value CSVDataTypeFromName
            // returns for it, so the order here has to match that enum.
            return new List<string> { "Text", "Number", "Decimal", "Colon Time" };
        }

        /// <summary>
        /// Converts by list position: "Decimal" is at index 2 and becomes (CSVDataType)2. A name
        /// not in the list gives IndexOf's -1, which is cast as is.
        /// </summary>
        public static CSVDataType CSVDataTypeFromName(string name)
        {
            List<string> names = CSVDataTypeNames();
            int index = names.IndexOf(name);
            return (CSVDataType)index;
        }

        /// <summary>
        /// Lists the public property names of the object's runtime type, minus those in exclude,
        /// plus one empty entry. The sort puts the empty entry first. exclude must not be null, and
        /// its names are matched case-sensitively.
        /// </summary>
        public static List<string> GetValidProperties(object dataObject, string[] exclude)
        {
            List<string> properties = new List<string>();
            properties.Add("");
            foreach (PropertyInfo prop in dataObject.GetType().GetProperties().ToList())
            {
                if (!exclude.Contains(prop.Name))
                {
                    properties.Add(prop.Name);
                }
            }
            properties.Sort();
            return properties;
        }

        /// <summary>
        /// Opens the file twice, once for the header and once for the first data row, and returns
        /// one map per header column in file order.
        /// </summary>
        public static List<CSVMappingClass> GetMapping(string filePath, object dataObject)
        {
            List<CSVMappingClass> mapping = new List<CSVMappingClass>();
            string[] header = CSVManager.GetHeader(filePath);
            Dictionary<string, object> firstRow = CSVManager.GetFirstRow(filePath);

            List<PropertyInfo> properties = dataObject.GetType().GetProperties().ToList();
            foreach (string columnName in header)
            {
                // Matching ignores case, so a column named "ignitiontime" maps to IgnitionTime;
                // the first property that matches wins.
                PropertyInfo existingProperty = properties.FirstOrDefault(x => x.Name.ToUpper() == columnName.ToUpper());
                CSVMappingClass map = new CSVMappingClass();
                map.InputName = columnName;
                map.FieldType = typeof(String);

                // A column with no matching property keeps a null Field and string type, so it is
                // treated as text, and ReadFromFile<T> skips it through its catch.
                if (existingProperty != null)
                {
                    map.Field = existingProperty.Name;
                    map.FieldType = existingProperty.PropertyType;
                }

                map.CSVDataType = CSVDataType.TextType;

                // The parse type follows the property type. float and double become Decimal, and
                // any type name containing "Int" (Int32, Int64, UInt16) becomes Number. Everything
                // else, including decimal and nullable ints, stays Text. ColonTime is never chosen
                // here and must be set on the map afterwards.
                if (map.FieldType == typeof(float) || map.FieldType == typeof(double))
                {
                    map.CSVDataType = CSVDataType.DecimalType;
                }
                else if (map.FieldType.Name.Contains("Int"))
                {
                    map.CSVDataType = CSVDataType.NumberType;
                }

                // The key always exists because firstRow was built from the same header.
                map.InputData = firstRow[columnName];
                mapping.Add(map);
            }
            
            return mapping;
        }

        public static void ImportCues(string filePath)
        {
            using (var reader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                    csv.ReadHeader();
                }
            }
        }

        /// <summary>
        /// CsvHelper needs a Read before ReadHeader, since the header is the first record read. The
        /// returned array holds the column names in file order.
        /// </summary>
        public static string[] GetHeader(string filePath)
        {
            using (var reader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                     csv.Read();
                     csv.ReadHeader();
                     return csv.HeaderRecord;
                }
            }
        }

        public static Dictionary<string, object> GetFirstRow(string filePath)
        {
            using (var reader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                    Dictionary<string, object> row = new Dictionary<string, object>();
                    csv.Read();
                    csv.ReadHeader();
                    // If there is no data row, this Read returns false and the dictionary is
                    // filled from whatever TryGetField gives for an empty record; a field missing
                    // from a short row is null.
                    csv.Read();
                    foreach (string head in csv.HeaderRecord)
                    {
                        csv.TryGetField(head, out string field);
                        row[head] = field;
                    }
                    return row;
                }
            }
        }

        /// <summary>
        /// Refreshes only InputData and keeps each map's Field and data type. Every InputName must
        /// be a header of this file, or the dictionary lookup throws KeyNotFoundException.
        /// </summary>
        public static void UpdateMappingWithFirstRow(string filePath, ref List<CSVMappingClass> mapping)
        {
            Dictionary<string, object> firstRow = GetFirstRow(filePath);
            foreach (var map in mapping)
            {
                map.InputData = firstRow[map.InputName];
            }
        }

        /// <summary>
        /// Untyped read: returns one dictionary per data row, keyed by header name, with every
        /// value a string or null.
        /// </summary>
        public static List<Dictionary<string, object>> ReadFromFile(string filePath)
        {
            using (var reader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                    List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();
                    csv.Read();
                    csv.ReadHeader();
                    while (csv.Read())
                    {
                        Dictionary<string, object> record = new Dictionary<string, object>();
                        foreach (string head in csv.HeaderRecord)
                        {
                            // A field missing from a short row is null.
                            csv.TryGetField(head, out string field);
                            record[head] = field;
                        }

                        records.Add(record);
                    }
                    return records;
                }
            }
        }

        public static string GetNumbers(string input)
        {
            // Keeps only the digits and the minus sign, so decimal points are dropped. "-1.5"
            // becomes "-15".
            return new string(input.Where(c => Char.IsDigit(c) || c == '-').ToArray());
        }

        public static string GetNumbersWithDecimal(string input)
        {
            // Keeps digits, dots and the minus sign. "$1,234.50" becomes "1234.50", and a value
            // with two dots, such as "1.2.3", fails later in ChangeType.
            return new string(input.Where(c => Char.IsDigit(c) || c == '.' || c == '-').ToArray());
        }

        /// <summary>
        /// Builds a new T per data row through its parameterless constructor and fills only the
        /// properties named in mapping; the rest keep their constructor values. Columns are found
        /// by InputName, so their position in the file does not matter.
        /// </summary>
        public static List<T> ReadFromFile<T>(string filePath, List<CSVMappingClass> mapping)
        {
            List<T> records = new List<T>();
            using (var reader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                    csv.Read();
                    csv.ReadHeader();
                    while (csv.Read())
                    {
                        T record = (T)Activator.CreateInstance(typeof(T));
                        
                        foreach (CSVMappingClass map in mapping)
                        {
                            csv.TryGetField(map.InputName, out string field);

                            // Any failure for one column (a field missing from a short row, no
                            // Field, an unknown property, a parse error) leaves that property at its
                            // default, and the rest of the row still loads.
                            try
                            {
                                // GetProperty matches map.Field exactly, which holds for names
                                // taken from GetMapping.
                                PropertyInfo prop = record.GetType().GetProperty(map.Field);
                                if (map.CSVDataType == CSVDataType.ColonTimeType)
                                {
                                    // A ColonTime cell is first turned into seconds as a float,
                                    // then converted to the property's own type.
                                    float seconds = TimeDateClass.TimeStringToSeconds(field);
                                    prop.SetValue(record, Convert.ChangeType(seconds, prop.PropertyType, CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    if (map.CSVDataType == CSVDataType.NumberType)
                                    {
                                        // An empty Number cell becomes "" and the conversion
                                        // throws, so the property stays at its default instead of
                                        // becoming 0 by parsing.
                                        field = GetNumbers(field);
                                    }
                                    else if (map.CSVDataType == CSVDataType.DecimalType)
                                    {
                                        field = GetNumbersWithDecimal(field);
                                    }
                                    // Text columns pass through unchanged. The invariant culture
                                    // makes "1.5" load into a float property as 1.5 whatever the
                                    // machine's culture is.
                                    prop.SetValue(record, Convert.ChangeType(field, prop.PropertyType, CultureInfo.InvariantCulture));
                                }
                            }
                            catch (Exception)
                            {

                            }
                            
                        }

                        records.Add(record);
                    }
                    return records;
                }
            }
        }

        /// <summary>
        /// Lets CsvHelper match header names to T's properties. GetRecords yields lazily from the
        /// open reader, so ToList must run inside the using blocks, before the reader is disposed.
        /// </summary>
        public static List<T> ReadFromFile<T>(string filePath)
        {
            using (var reader = new StreamReader(filePath))
            {
                using (var csv = new CsvReader(reader, System.Globalization.CultureInfo.InvariantCulture, false))
                {
                    IEnumerable<T> records = csv.GetRecords<T>();
                    return records.ToList<T>();
                }
            }
        }

        // Writing To File Functions
        public static void WriteToFile<T>(string filePath, List<T> records)
        {
            // Writes a header from T's properties, then one row per record, replacing any existing
            // file at filePath.
            var config = new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture);
            config.ShouldQuote = shouldQuote;
            using (var writer = new StreamWriter(filePath))
            {
                using (var csv = new CsvWriter(writer, config, false))
                {
                    csv.WriteRecords(records);
                }
            }
        }

        public static void ExportCuesToFile(string filePath, List<CueDataClass> records)
        {
            var config = new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture);
            config.ShouldQuote = shouldQuote;
            using (var writer = new StreamWriter(filePath))
            {
                using (var csv = new CsvWriter(writer, config, false))
                {
                    // The registered class map sets the column set and order for both branches
                    // below.
                    csv.Context.RegisterClassMap<CueMap>();
                    if (records.Count > 0)
                    {
                        csv.WriteRecords(records);
                    }
                    else
                    {
                        // With no cues, the file still gets the header row alone.
                        csv.WriteHeader<CueDataClass>();
                    }
                }
            }
        }

        public static void ExportStashToFile(string filePath, List<StashItemDataClass> records)
        {
            var config = new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture);
            config.ShouldQuote = shouldQuote;
            using (var writer = new StreamWriter(filePath))
            {
                using (var csv = new CsvWriter(writer, config, false))
                {
                    // Same pattern as the cue export, using StashMap's eleven columns.
                    csv.Context.RegisterClassMap<StashMap>();
                    if (records.Count > 0)
                    {
                        csv.WriteRecords(records);
                    }
                    else
                    {
                        csv.WriteHeader<StashItemDataClass>();
                    }
                }
            }
        }

        /// <summary>
        /// Each row goes through ReadFromFile&lt;T&gt; with the mapping, then either updates the
        /// live cue with the same RecID or is added as a new cue in showID.
        /// </summary>
        public static void ImportCuesFromFile(string filePath, List<CSVMappingClass> mappings, string showID)
        {

            List<CueDataClass> records = CSVManager.ReadFromFile<CueDataClass>(filePath, mappings);
            List<CueDataClass> changed = new List<CueDataClass>();
            foreach (CueDataClass record in records)
            {
                // Computed on every row first, so a newly added cue is stored with its break time.
                record.CalculateBreakTime();
                if (record.RecID != null && record.RecID.Length > 0)
                {
                    // Single quotes are doubled so a RecID containing one stays inside the quoted
                    // literal. Deleted cues never match.
                    string queryString = "WasDeleted = False AND RecID == '" + record.RecID.Replace("'", "''") + "'";
                    CueDataClass existing = DatabaseManager.Instance.CueBy(queryString);
                    if (existing != null)
                    {
                        PropertyInfo[] existingProps = existing.GetType().GetProperties();
                        foreach (PropertyInfo existingProp in existingProps)
                        {
                            PropertyInfo recProp = record.GetType().GetProperty(existingProp.Name);
                            // Only properties that some mapping targets are touched, and only when
                            // the file's value differs from the stored one.
                            bool haveMapping = mappings.FirstOrDefault(x => x.Field == existingProp.Name) != null;
                            if (haveMapping && !Equals(existingProp.GetValue(existing), recProp.GetValue(record)))
                            {
                                // A blank text cell leaves the existing text as it was. Other
                                // types are copied even when they hold the default: an empty Delay
                                // cell that failed to parse writes 0 over the stored delay.
                                if (existingProp.PropertyType == typeof(String))
                                {
                                    string value = recProp.GetValue(record)?.ToString();
                                    if (value != null && value.Length > 0)
                                    {
                                        existingProp.SetValue(existing, value);
                                    }
                                }
                                else
                                {
                                    existingProp.SetValue(existing, recProp.GetValue(record));
                                }
                            }
                        }
                        // The break time follows the ignition time and delay kept or changed above.
                        existing.CalculateBreakTime();
                        existing.RefreshTimestamp();
                        DatabaseManager.Instance.UpdateCue(existing, null);
                        changed.Add(existing);
                    }
                    else
                    {
                        // A RecID that matches no live cue is not kept; the row is added with a
                        // fresh GUID instead.
                        record.ShowID = showID;
                        record.RecID = Guid.NewGuid().ToString();
                        record.RefreshTimestamp();
                        DatabaseManager.Instance.AddToTable("CUE", record);
                        changed.Add(record);
                    }
                }
                else
                {
                    record.ShowID = showID;
                    record.RecID = Guid.NewGuid().ToString();
                    record.RefreshTimestamp();
                    DatabaseManager.Instance.AddToTable("CUE", record);
                    changed.Add(record);
                }
            }

            // Every row lands in changed, so the notice and sync check run once per import, and
            // are skipped only for a file with no data rows.
            if (changed.Count() > 0)
            {
                DatabaseManager.Instance.dataChanged("CUE", changed);
                DataSyncManager.Instance.CheckForUpdatedCues();
            }
        }

        /// <summary>
        /// Without useMasterStash nothing is awaited and the whole import runs before returning.
        /// With it, the caller gets control back at the first catalog lookup, and the remaining
        /// rows and the final notice continue after each lookup finishes.
        /// </summary>
        public static async void ImportStashFromFile(string filePath, List<CSVMappingClass> mappings, bool replaceStock, bool useMasterStash)
        {
            List<StashItemDataClass> records = CSVManager.ReadFromFile<StashItemDataClass>(filePath, mappings);
            List<StashItemDataClass> changed = new List<StashItemDataClass>();

            foreach (StashItemDataClass record in records)
            {
                // A row without a Name searches for an empty name.
                string searchName = record.Name?.Replace("'", "''");
                // Match priority: RecID alone if present. Otherwise, with a UPC, a
                // case-insensitive name or the same UPC. Otherwise the name alone. For example, a
                // row with UPC 123 and Name "Comet" matches a stored "COMET" even if its UPC
                // differs.
                string queryString = "WasDeleted = False AND ";
                if (record.RecID != null && record.RecID.Length > 0)
                {
                    queryString = queryString + "RecID == '" + record.RecID.Replace("'", "''") + "'";
                }
                else if (record.UPC != null && record.UPC.Count() > 0)
                {
                    queryString = queryString + "(Name = '" + searchName + "' COLLATE NOCASE OR UPC = '" + record.UPC.Replace("'", "''") + "')";
                }
                else
                {
                    queryString = queryString + "Name = '" + searchName + "' COLLATE NOCASE";
                }
                StashItemDataClass existing = DatabaseManager.Instance.StashItemBy(queryString);
                if (existing != null)
                {
                    // Captured before the property loop so the stock value is fixed by
                    // replaceStock and is not affected by the loop's own Stock update. Without
                    // replaceStock the file's Stock is added, as the import notice says.
                    int stock = replaceStock ? record.Stock : existing.Stock + record.Stock;
                    // Mapped, differing values are copied only when meaningful. Strings must be
                    // non-empty, and ints and floats must be above 0, so a blank Price cell keeps
                    // the stored price. Properties of any other type are never copied.
                    foreach (PropertyInfo existingProp in existing.GetType().GetProperties())
                    {
                        PropertyInfo recProp = record.GetType().GetProperty(existingProp.Name);
                        bool haveMapping = mappings.FirstOrDefault(x => x.Field == existingProp.Name) != null;
                        if (haveMapping && !Equals(existingProp.GetValue(existing), recProp.GetValue(record)))
                        {
                            if (existingProp.PropertyType == typeof(string))
                            {
                                string value = recProp.GetValue(record)?.ToString();
                                if (value != null && value.Length > 0)
                                {
                                    existingProp.SetValue(existing, value);
                                }
                            }
                            else if (existingProp.PropertyType == typeof(int))
                            {
                                int value = (int)recProp.GetValue(record);
                                if (value > 0)
                                {
                                    existingProp.SetValue(existing, recProp.GetValue(record));
                                }
                            }
                            else if (existingProp.PropertyType == typeof(float))
                            {
                                float value = (float)recProp.GetValue(record);
                                if (value > 0)
                                {
                                    existingProp.SetValue(existing, recProp.GetValue(record));
                                } 
                            }
                        }
                    }
                    // Example: stored Stock 10 and file Stock 5 give 5 with replaceStock and 15
                    // without it.
                    existing.Stock = stock;
                    existing.UpdateAvailable();
                    existing.RefreshTimestamp();
                    
                    DatabaseManager.Instance.UpdateTable("STASH", existing);
                    changed.Add(existing);
                }
                else
                {
                    // Saved because a catalog match replaces the whole record, which would lose
                    // the file's duration and stock.
                    float currentDuration = record.Duration;
                    // newRecord is the same object as record until a catalog match replaces it.
                    // Rows added without a match keep Review set.
                    StashItemDataClass newRecord = record;
                    newRecord.Review = true;
                    if (useMasterStash)
                    {
                        // Looks up the catalog entry for this row; the loop waits here before
                        // moving to the next row.
                        OnlineMasterStashDataClass foundMaster = await DataSyncManager.Instance.OnlineMasterStashByStashItem(record);
                        if (foundMaster != null)
                        {
                            // The catalog record takes the place of the imported row. The file's
                            // stock is carried over, and its duration unless that is 0.
                            newRecord = StashItemDataClass.FromOnlineMasterStash(foundMaster);
                            if (record.Duration != 0)
                            {
                                newRecord.Duration = currentDuration;
                            }
                            newRecord.Stock = record.Stock;
                            newRecord.Review = false;
                        }
                        else
                        {
                            // With no catalog match, the row keeps its own values and gets a fresh
                            // GUID.
                            newRecord.RecID = Guid.NewGuid().ToString();
                        }
                    }
                    else
                    {
                        newRecord.RecID = Guid.NewGuid().ToString();
                    }
                    newRecord.RefreshTimestamp();
                    DatabaseManager.Instance.AddToTable("STASH", newRecord);
                    changed.Add(newRecord);
                }
            }

            if (changed.Count() > 0)
            {
                DatabaseManager.Instance.dataChanged("STASH", changed);
                DataSyncManager.Instance.CheckForUpdatedStashItems();
            }
        }
    }

    /// <summary>
    /// Sets the cue export layout: 23 columns, from Name at index 0 to StepOrder at index 22.
    /// </summary>
    public class CueMap : CsvHelper.Configuration.ClassMap<CueDataClass>
    {
        public CueMap()
        {
            Map(m => m.Name).Index(0);
            Map(m => m.IgnitionTime).Index(1);
            Map(m => m.Delay).Index(2);
            Map(m => m.Duration).Index(3);
            Map(m => m.Area).Index(4);
            Map(m => m.Cue).Index(5);
            Map(m => m.CueType).Index(6);
            Map(m => m.FiringType).Index(7);
            Map(m => m.RapidTime).Index(8);
            Map(m => m.Position).Index(9);
            Map(m => m.Description).Index(10);
            Map(m => m.ModuleID).Index(11);
            Map(m => m.Shots).Index(12);
            Map(m => m.Caliber).Index(13);
            Map(m => m.Angle).Index(14);
            Map(m => m.DMXUniverse).Index(15);
            Map(m => m.DMXChannel).Index(16);
            Map(m => m.DMXValue).Index(17);
            Map(m => m.RecID).Index(18);
            Map(m => m.StashID).Index(19);
            Map(m => m.ShowID).Index(20);
            Map(m => m.StepID).Index(21);
            Map(m => m.StepOrder).Index(22);
        }
    }

    /// <summary>
    /// Stash export columns, in the order the Stash window's import notice asks files to follow
    /// and StashImportClass reads by position.
    /// </summary>
    public class StashMap : CsvHelper.Configuration.ClassMap<StashItemDataClass>
    {
        /// <summary>
        /// Unlike MasterStashMap, this layout puts Price, Stock and Available between Shots and
        /// Description.
        /// </summary>
        public StashMap()
        {
            Map(m => m.Name).Index(0);
            Map(m => m.Duration).Index(1);
            Map(m => m.Delay).Index(2);
            Map(m => m.Shots).Index(3);
            Map(m => m.Price).Index(4);
            Map(m => m.Stock).Index(5);
            Map(m => m.Available).Index(6);
            Map(m => m.Description).Index(7);
            Map(m => m.UPC).Index(8);
            Map(m => m.Manufacturer).Index(9);
            Map(m => m.Caliber).Index(10);
        }
    }
}
