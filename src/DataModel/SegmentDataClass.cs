/*
 * Cue record reused as a segment that adds a SequenceID. The inherited IgnitionTime serves as its
 * start time, which StartTimeStr reads and writes as formatted text through TimeDateClass.
 */
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class SegmentDataClass : CueDataClass
    {
        // Just re-purposing fields...

        [FirestoreProperty]
        public string SequenceID { get; set; }
        public string StartTimeStr
        {
            get { return TimeDateClass.TimeAsString(IgnitionTime, false); }
            set { IgnitionTime = TimeDateClass.TimeStringToSeconds(value); }
        }

        public SegmentDataClass()
        { }

        public SegmentDataClass(SegmentDataClass copyFrom)
        {
            this.CopyFrom(copyFrom);
        }

        /// <summary>
        /// The new modifier hides CueDataClass.Duplicate, so the call must name SegmentDataClass to
        /// get a segment back, with SequenceID kept and RecID cleared.
        /// </summary>
        public new static SegmentDataClass Duplicate(SegmentDataClass copyFrom)
        {
            SegmentDataClass newObj = new SegmentDataClass(copyFrom);
            newObj.RecID = null;
            return newObj;
        }
    }
}
