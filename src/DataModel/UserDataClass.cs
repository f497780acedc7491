/*
 * Firestore record holding a user's name and email along with the base fields.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class UserDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public string Email { get; set; }
    }
}
