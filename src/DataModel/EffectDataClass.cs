/*
 * Firestore record holding only an effect name besides the base fields.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class EffectDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
    }
}
