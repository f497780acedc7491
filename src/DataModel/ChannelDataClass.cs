/*
 * Firestore record pairing a channel name with its number, plus the base ID, timestamp and deleted
 * flag.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class ChannelDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public int Number { get; set; }
    }
}
