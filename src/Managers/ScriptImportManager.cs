/*
 * Writes a show, all its cues and the current sync user ID to a file as JSON, deleting any file
 * already at that path first.
 */
using System;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using Newtonsoft.Json;
using System.IO;
using ZalbeRel.DataSync;

namespace ZalbeRel.Managers
{
    public class ScriptImportManager
    {
        public static void exportShow(ShowDataClass show, String filePath)
        {
            ScriptExportRecord record = new ScriptExportRecord();
            record.userID = DataSyncManager.Instance.userID;
            record.show = show;
            record.cues = DatabaseManager.Instance.AllCues(show);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            IgnorableSerializerContractResolver dataContract = new IgnorableSerializerContractResolver();
            // Reference cycles between objects are skipped instead of throwing, and null
            // properties are left out of the output.
            JsonSerializerSettings jsonSettings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, ContractResolver = dataContract };

            jsonSettings.NullValueHandling = NullValueHandling.Ignore;
            string exportJson = JsonConvert.SerializeObject(record, jsonSettings);
            File.WriteAllText(filePath, exportJson);
        }
    }
}
