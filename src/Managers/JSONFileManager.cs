/*
 * Reads and writes whole objects as JSON files with Newtonsoft.Json, and holds the master stash
 * pieces: a CSV class map, an all-string row type for the catalog's eight columns, and a search
 * manager. MasterStashImportClass.UpdateStashItem fills only the empty fields of a catalog record
 * from a row, parsing the text at that point. MasterStashManager keeps one shared Algolia client
 * on the master_stash index and hands each search's hits to the searchMasterResults delegate.
 */
using System;
using CsvHelper;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Database;
using System.ComponentModel.DataAnnotations;
using ZalbeRel.DataSync;
using Algolia.Search.Clients;
using Algolia.Search.Models.Search;
using Newtonsoft.Json;

namespace ZalbeRel.Managers
{
    public class JSONFileManager
    {
        /// <summary>
        /// Properties that would loop back to an object already being written are skipped, and null
        /// properties are left out, so a later ReadFromFile gives them their defaults. The file at
        /// filePath is overwritten.
        /// </summary>
        public static void WriteToFile(string filePath, object exportObject)
        {
            IgnorableSerializerContractResolver contractResolver = new IgnorableSerializerContractResolver();
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                ContractResolver = contractResolver,
            };
            settings.NullValueHandling = NullValueHandling.Ignore;

            string jsonStr = JsonConvert.SerializeObject(exportObject, settings);
            System.IO.File.WriteAllText(filePath, jsonStr);
        }

        /// <summary>
        /// Uses default settings and returns the whole file deserialized as T.
        /// </summary>
        public static T ReadFromFile<T>(string filePath)
        {
            string fileContents = System.IO.File.ReadAllText(filePath);
            return JsonConvert.DeserializeObject<T>(fileContents);
        }
    }

    // Master Stash
    public class MasterStashMap : CsvHelper.Configuration.ClassMap<MasterStashDataClass>
    {
        public MasterStashMap()
        {
            Map(m => m.Name).Index(0);
            Map(m => m.Duration).Index(1);
            Map(m => m.Delay).Index(2);
            Map(m => m.Shots).Index(3);
            Map(m => m.Description).Index(4);
            Map(m => m.UPC).Index(5);
            Map(m => m.Manufacturer).Index(6);
            Map(m => m.Caliber).Index(7);
        }
    }

    /// <summary>
    /// Every column is read as a string, so any cell loads without conversion errors. The Index
    /// attributes follow MasterStashMap's column order.
    /// </summary>
    public class MasterStashImportClass
    {
        [CsvHelper.Configuration.Attributes.Index(0)]
        public string Name { get; set; }

        [CsvHelper.Configuration.Attributes.Index(1)]
        public string Duration { get; set; }

        [CsvHelper.Configuration.Attributes.Index(2)]
        public string Delay { get; set; }

        [CsvHelper.Configuration.Attributes.Index(3)]
        public string Shots { get; set; }

        [CsvHelper.Configuration.Attributes.Index(4)]
        public string Description { get; set; }

        [CsvHelper.Configuration.Attributes.Index(5)]
        public string UPC { get; set; }

        [CsvHelper.Configuration.Attributes.Index(6)]
        public string Manufacturer { get; set; }

        [CsvHelper.Configuration.Attributes.Index(7)]
        public string Caliber { get; set; }

        /// <summary>
        /// Fills only the fields that are still empty on the catalog record and returns the same
        /// object.
        /// </summary>
        public OnlineMasterStashDataClass UpdateStashItem(OnlineMasterStashDataClass stashItem)
        {
            // Numbers fill only a zero field from non-empty text: Duration 0 with "4.5" becomes
            // 4.5. float.Parse and int.Parse use the current culture and throw on text such as "4
            // s".
            if (stashItem.Duration == 0 && Duration != null && Duration.Length > 0)
            {
                stashItem.Duration = float.Parse(Duration);
            }
            if (stashItem.Delay == 0 && Delay != null && Delay.Length > 0)
            {
                stashItem.Delay = float.Parse(Delay);
            }
            if (stashItem.Shots == 0 && Shots != null && Shots.Length > 0)
            {
                stashItem.Shots = int.Parse(Shots);
            }
            if (stashItem.Description == null || stashItem.Description.Count() == 0 && Description != null)
            {
                stashItem.Description = Description;
            }
            if (stashItem.UPC == null || stashItem.UPC.Count() == 0 && UPC != null)
            {
                stashItem.UPC = UPC;
            }
            if (stashItem.Manufacturer == null || stashItem.Manufacturer.Count() == 0 && Manufacturer != null)
            {
                stashItem.Manufacturer = Manufacturer;
            }
            if (stashItem.Caliber == 0 && Caliber != null && Caliber.Length > 0)
            {
                stashItem.Caliber = int.Parse(Caliber);
            }
            return stashItem;
        }
    }

    public class MasterStashManager
    {
        /// <summary>
        /// One shared instance, created when the class is first used, owns the search client.
        /// </summary>
        public static readonly MasterStashManager Manager = new MasterStashManager();

        private SearchClient client;
        private SearchIndex index;

        public delegate void SearchMasterResults(List<MasterStashDataClass> results);
        /// <summary>
        /// Must be assigned before SearchMasterStashAsync is called, since the results are handed
        /// to it directly.
        /// </summary>
        public SearchMasterResults searchMasterResults;

        public MasterStashManager()
        {
            this.client = new SearchClient("YOUR_ALGOLIA_APP_ID", "YOUR_ALGOLIA_SEARCH_API_KEY");
            this.index = this.client.InitIndex("master_stash");
        }

        /// <summary>
        /// Awaits the index search and passes the list of hits to searchMasterResults rather than
        /// returning it.
        /// </summary>
        public async System.Threading.Tasks.Task SearchMasterStashAsync(string searchString)
        {
            SearchResponse<MasterStashDataClass> result = await this.index.SearchAsync<MasterStashDataClass>(new Query(searchString));
            searchMasterResults(result.Hits);
        }
    }
}
