/*
 * Maps one CSV row of stash data, by column position 0 to 10, and merges it into a stored stash
 * item.
 */
using CsvHelper.Configuration.Attributes;
using ZalbeRel.DataModel;
using System;
using System.Linq;

namespace ZalbeRel.Managers
{
    public class StashImportClass
    {

        [Index(0)]
        public string Name { get; set; }
        [Index(1)]
        public string Duration { get; set; }
        [Index(2)]
        public string Delay { get; set; }
        [Index(3)]
        public string Shots { get; set; }
        [Index(4)]
        public string Price { get; set; }
        [Index(5)]
        public string Stock { get; set; }
        [Index(6)]
        public string Available { get; set; }
        [Index(7)]
        public string Description { get; set; }
        [Index(8)]
        public string UPC { get; set; }
        [Index(9)]
        public string Manufacturer { get; set; }
        [Index(10)]
        public string Caliber { get; set; }

        /// <summary>
        /// Numeric fields are filled only while the item still holds zero, Price is always replaced
        /// when given, and Stock is added to; the same item is returned changed. Parse throws on
        /// text that is not a number.
        /// </summary>
        public StashItemDataClass UpdateStashItem(StashItemDataClass stashItem)
        {
            if (stashItem.Duration == 0 && Duration?.Length > 0)
            {
                stashItem.Duration = float.Parse(Duration);
            }
            if (stashItem.Delay == 0 && Delay?.Length > 0)
            {
                stashItem.Delay = float.Parse(Delay);
            }
            if (stashItem.Shots == 0 && Shots?.Length > 0)
            {
                stashItem.Shots = int.Parse(Shots);
            }
            if (Price?.Length > 0)
            {
                // Dollar signs and thousands separators are dropped first, so $1,299.99 becomes
                // 1299.99.
                stashItem.Price = float.Parse(Price.Replace("$", "").Replace(",", ""));
            }
            if (Stock?.Length > 0)
            {
                int newStock = int.Parse(Stock);
                // Only positive counts add: stock 5 with a column of 3 becomes 8, while 0 or -2
                // leave it at 5.
                if (newStock > 0)
                {
                    stashItem.Stock += newStock;
                }
            }
            // && binds tighter than ||, so a null item value is replaced even by a null column,
            // while an empty one is replaced only by a non-null column.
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
            if (stashItem.Caliber == 0 && Caliber?.Length > 0)
            {
                stashItem.Caliber = int.Parse(Caliber);
            }
            return stashItem;
        }
    }
}
