using ZalbeRel.DataModel;

namespace ZalbeRel.Reporting
{
    /// <summary>
    /// One row of the stash listing report (StashList.rdlc, data set StashDataSet), with the values
    /// written as the stash list shows them.
    /// </summary>
    public class StashListingDataClass
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Delay { get; set; }
        public string Duration { get; set; }
        public int Shots { get; set; }
        public int Caliber { get; set; }
        public string Price { get; set; }
        public int Stock { get; set; }
        public int Available { get; set; }

        public StashListingDataClass(StashItemDataClass stashItem)
        {
            Name = stashItem.Name;
            Description = stashItem.Description;
            Delay = stashItem.DelayStr();
            Duration = stashItem.DurationStr();
            Shots = stashItem.Shots;
            Caliber = stashItem.Caliber;
            Price = stashItem.PriceStr();
            Stock = stashItem.Stock;
            Available = stashItem.Available;
        }
    }
}
