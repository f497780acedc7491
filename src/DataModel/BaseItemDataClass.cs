/*
 * Shared fields for item records (name, duration, delay, description, shot count, caliber) that
 * fireworks and cues build on. The two helpers format Duration and Delay through
 * TimeDateClass.TimeAsString.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class BaseItemDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public float Duration { get; set; }
        [FirestoreProperty]
        public float Delay { get; set; }
        [FirestoreProperty]
        public string Description { get; set; }
        [FirestoreProperty]
        public int Shots { get; set; }
        [FirestoreProperty]
        public int Caliber { get; set; }

        public string DurationStr()
        {
            return TimeDateClass.TimeAsString(Duration, false);
        }
        public string DelayStr()
        {
            return TimeDateClass.TimeAsString(Delay, false);
        }
    }
}
