using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    /// <summary>
    /// Firestore record pairing a fixture name with its total channel count.
    /// </summary>
    [FirestoreData]
    public class FixtureDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public int TotalChannels { get; set; }
    }
}
