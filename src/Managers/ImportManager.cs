using System.Collections.Generic;
using ZalbeRel.Database;
using ZalbeRel.DataModel;

namespace ZalbeRel.Managers
{
    /// <summary>
    /// Stash import and export for the Stash window. The work is done by CSVManager.
    /// </summary>
    public class ImportManager
    {
        /// <summary>
        /// Opens the import form in stash mode, where the columns are mapped before
        /// CSVManager.ImportStashFromFile runs. A row needs a Name, which the import matches on.
        /// </summary>
        public static void ImportStash(string filePath)
        {
            CSVImportForm form = new CSVImportForm();
            form.importFilePath = filePath;
            form.importingCues = false;
            form.excludeFields = new string[] { "Timestamp", "WasDeleted", "Available", "Review" };
            form.requiredFields = new string[] { "Name" };
            form.ShowDialog();
        }

        /// <summary>
        /// Writes every stash item in StashMap's column order, with Available counted first.
        /// </summary>
        public static void ExportStash(string filePath)
        {
            List<StashItemDataClass> stashItems = DatabaseManager.Instance.AllStashItems(false);
            foreach (StashItemDataClass stashItem in stashItems)
            {
                stashItem.UpdateAvailable();
            }
            CSVManager.ExportStashToFile(filePath, stashItems);
        }
    }
}
