/*
 * Holds a version string and a URL, mapped to Firestore document fields through its attributes.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class VersionDataClass
    {
        [FirestoreProperty]
        public string Version { get; set; }
        [FirestoreProperty]
        public string URL { get; set; }
    }
}
