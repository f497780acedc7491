/*
 * Defines a stash record mapped to Firestore documents and a plain local record built from it. The
 * local record's CopyFrom uses reflection to copy, by name, every property of the source's runtime
 * type that has a non-null value and a same-named property on the target. It also gives formatted
 * text for duration and delay.
 */
using Google.Cloud.Firestore;
using System.Reflection;

namespace ZalbeRel.DataModel
{
    // Structures added to Firestore
    #region Firestore Models Structures

    [FirestoreData]
    public class OnlineMasterStashDataClass : FireworkDataClass
    {
        /// <summary>
        /// Approved and UserID are stored as fields of the Firestore document along with the
        /// inherited properties.
        /// </summary>
        [FirestoreProperty]
        public bool Approved { get; set; }
        [FirestoreProperty]
        public string UserID { get; set; }

        /// <summary>
        /// The Firestore library builds FirestoreData objects through a parameterless constructor
        /// when reading documents.
        /// </summary>
        public OnlineMasterStashDataClass() { }
        public OnlineMasterStashDataClass(OnlineMasterStashDataClass copyFrom)
        {
            CopyFrom(copyFrom);
        }
        public OnlineMasterStashDataClass(StashItemDataClass copyFrom)
        {
            CopyFrom(copyFrom);
        }
    }
    #endregion

    /// <summary>
    /// Not marked for Firestore, and it can only be constructed from an OnlineMasterStashDataClass.
    /// </summary>
    public class MasterStashDataClass
    {
        public string Name { get; set; }
        public float Duration { get; set; }
        public float Delay { get; set; }
        public string Description { get; set; }
        public int Shots { get; set;  }
        public int Caliber { get; set; }

        // Firestore
        public string UPC { get; set; }
        public string Manufacturer { get; set; }
        public string UserID { get; set; }
        public string RecID { get; set; }

        public MasterStashDataClass(OnlineMasterStashDataClass online)
        {
            CopyFrom(online);
        }

        /// <summary>
        /// Null source values are skipped, so the target keeps its current value; for example,
        /// Approved has no match here and is ignored, while UserID is copied. A matching name whose
        /// type differs makes SetValue throw.
        /// </summary>
        public void CopyFrom(BaseDataClass copyFrom)
        {
            if(copyFrom != null)
            {
                PropertyInfo[] myProp = copyFrom.GetType().GetProperties();

                foreach (PropertyInfo prop in myProp)
                {
                    if (prop.GetValue(copyFrom) != null && GetType().GetProperty(prop.Name) != null)
                    {
                        GetType().GetProperty(prop.Name).SetValue(this, prop.GetValue(copyFrom));
                    }
                }
            }
        }

        /// <summary>
        /// Both text forms go through TimeDateClass.TimeAsString with false as the second argument.
        /// </summary>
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
