/*
 * Firestore record for a firework product that adds a UPC, manufacturer and price to the shared
 * item fields. PriceStr formats the price with thousands separators and two decimals.
 */
using Google.Cloud.Firestore;
using System;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class FireworkDataClass : BaseItemDataClass
    {
        [FirestoreProperty]
        public string UPC { get; set; }
        [FirestoreProperty]
        public string Manufacturer { get; set; }
        [FirestoreProperty]
        public float Price { get; set; }

        public string PriceStr()
        {
            // Example: 1234.5 formats as "1,234.50", using the current culture's separators.
            return String.Format("{0:#,##0.00}", Price);
        }
    }
}
