/*
 * Firestore record for a named sequence with a duration and a description. The copy constructor
 * and Duplicate work as they do for cues.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class SequenceDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public float Duration { get; set; }
        [FirestoreProperty]
        public string Description { get; set; }

        public SequenceDataClass()
        { }

        public SequenceDataClass(SequenceDataClass copyFrom)
        {
            this.CopyFrom(copyFrom);
        }

        /// <summary>
        /// RecID is cleared after copying, so the duplicate keeps every other non-null field but no
        /// record ID.
        /// </summary>
        public static SequenceDataClass Duplicate(SequenceDataClass copyFrom)
        {
            SequenceDataClass newObj = new SequenceDataClass(copyFrom);
            newObj.RecID = null;
            return newObj;
        }

        /// <summary>
        /// Formats Duration through TimeDateClass.TimeAsString, like the show's DurationString.
        /// </summary>
        public string DurationString()
        {
            return TimeDateClass.TimeAsString(Duration, false);
        }
    }
}
