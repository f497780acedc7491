/*
 * Firestore record for a stash item: a firework with a stock count and review flag. It adds an
 * in-memory Available count, refreshed from the cue table by UpdateAvailable, and totals that
 * scale price and duration by stock.
 */
using Google.Cloud.Firestore;
using System;
using ZalbeRel.Database;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class StashItemDataClass : FireworkDataClass
    {
        [FirestoreProperty]
        public int Stock { get; set; }
        /// <summary>
        /// Available has no FirestoreProperty attribute, so it is not stored and stays 0 until
        /// UpdateAvailable runs.
        /// </summary>
        public int Available { get; set; }
        [FirestoreProperty]
        public bool Review { get; set; }

        public StashItemDataClass()
        { }

        public StashItemDataClass(StashItemDataClass copyFrom)
        {
            this.CopyFrom(copyFrom);
        }

        public static StashItemDataClass Duplicate(StashItemDataClass copyFrom)
        {
            StashItemDataClass newObj = new StashItemDataClass(copyFrom);
            newObj.RecID = null;
            return newObj;
        }

        /// <summary>
        /// Fields are matched by property name, so only non-null OnlineMasterStashDataClass
        /// properties whose names also exist here are taken.
        /// </summary>
        public static StashItemDataClass FromOnlineMasterStash(OnlineMasterStashDataClass online)
        {
            StashItemDataClass newObj = new StashItemDataClass();
            newObj.CopyFrom(online);
            return newObj;
        }

        public void UpdateAvailable()
        {
            // Single quotes in RecID are doubled before being placed in the filter text. Example:
            // stock 10 with 3 matching cues (not deleted, Status not 2) leaves 7 available.
            Available = Stock - (int)DatabaseManager.Instance.GetRecordCount("CUE", "StashID == '" + RecID?.Replace("'", "''") + "' AND WasDeleted == False AND Status != 2");
        }

        public float TotalPrice()
        {
            // Example: price 2.50 with stock 4 gives 10.00; TotalPriceStr formats that as "10.00".
            return Price * Stock;
        }
        public string TotalPriceStr()
        {
            return String.Format("{0:#,##0.00}", TotalPrice());
        }

        public float TotalDuration()
        {
            return Duration * Stock;
        }

        public string TotalDurationStr()
        {
            return TimeDateClass.TimeAsString(TotalDuration(), false);
        }
    }
}
