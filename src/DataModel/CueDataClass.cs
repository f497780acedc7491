/*
 * Firestore record for one show cue, which CueType marks as either a cube firing cue or a DMX cue.
 * Helpers turn its fields into display text and into the numeric fire code sent to hardware.
 * Copies go through BaseDataClass.CopyFrom, and Duplicate clears RecID on the copy. Module,
 * CalcDuration and Code look records up through DatabaseManager.Instance. Code also sets
 * FiringManager.Manager.module before building its result.
 */
using ZalbeRel;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using Google.Cloud.Firestore;
using System;
using System.Linq;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class CueDataClass : BaseItemDataClass
    {
        [FirestoreProperty]
        public string ShowID { get; set; }
        [FirestoreProperty]
        public string StashID { get; set; }
        [FirestoreProperty]
        public string ModuleID { get; set; }
        [FirestoreProperty]
        public int Area { get; set; }
        [FirestoreProperty]
        public int Cue { get; set; }
        [FirestoreProperty]
        public FiringType FiringType { get; set; }
        [FirestoreProperty]
        public float IgnitionTime { get; set; }
        [FirestoreProperty]
        public float BreakTime { get; set; }
        [FirestoreProperty]
        public int FireOrder { get; set; }
        [FirestoreProperty]
        public int Angle { get; set; }
        [FirestoreProperty]
        public string Position { get; set; }
        [FirestoreProperty]
        public int Status { get; set; }
        [FirestoreProperty]
        public int CueType { get; set; }
        [FirestoreProperty]
        public int DMXUniverse { get; set; }
        [FirestoreProperty]
        public int DMXChannel { get; set; }
        [FirestoreProperty]
        public int DMXValue { get; set; }
        [FirestoreProperty]
        public string StepID { get; set; }
        [FirestoreProperty]
        public int StepOrder { get; set; }
        [FirestoreProperty]
        public float RapidTime { get; set; }

        public CueDataClass()
        { }

        /// <summary>
        /// Copies every non-null property value of copyFrom, RecID included; a null copyFrom leaves
        /// every field at its default.
        /// </summary>
        public CueDataClass(CueDataClass copyFrom)
        {
            this.CopyFrom(copyFrom);
        }

        /// <summary>
        /// The copy keeps every copied field except RecID, which is cleared so the duplicate
        /// carries no record ID.
        /// </summary>
        public static CueDataClass Duplicate(CueDataClass copyFrom)
        {
            CueDataClass newObj = new CueDataClass(copyFrom);
            newObj.RecID = null;
            return newObj;
        }

        /// <summary>
        /// The area is shown only for cube cues; any other cue type shows an empty string.
        /// </summary>
        public string AreaStr()
        {
            if (CueType == (int)DataModel.CueType.Cube)
            {
                return Area.ToString();
            }
            return "";
        }

        /// <summary>
        /// Example: a cube cue on cue 5 with FiringType.Rapid shows "Rapid: 5", with All shows
        /// "All: 5", and with Cue shows just "5".
        /// </summary>
        public string CueStr()
        {
            if (CueType != (int)DataModel.CueType.Cube)
            {
                return "";
            }
            if (FiringType == DataModel.FiringType.All)
            {
                return "All: " + Cue.ToString();
            }
            else if (FiringType == DataModel.FiringType.Rapid)
            {
                return "Rapid: " + Cue.ToString();
            }
            return Cue.ToString();
        }

        public string FiringTypeStr()
        {
            // Any value other than All or Rapid, Cue included, reads "Cue".
            if (FiringType == DataModel.FiringType.All)
            {
                return "All";
            }
            else if (FiringType == DataModel.FiringType.Rapid)
            {
                return "Rapid";
            }
            else
            {
                return "Cue";
            }
        }

        public string IgnitionTimeStr()
        {
            return TimeDateClass.TimeAsString(IgnitionTime, false);
        }

        public void CalculateBreakTime()
        {
            // Example: ignition 10.5 with delay 2 gives a break time of 12.5. The result is stored
            // rather than computed on read, so call this again after changing IgnitionTime or
            // Delay.
            BreakTime = IgnitionTime + Delay;
        }

        public string BreakTimeStr()
        {
            return TimeDateClass.TimeAsString(BreakTime, false);
        }

        public float CalcDuration()
        {
            // A duration of zero or less falls back to the duration of the show whose RecID is
            // ShowID.
            if (Duration > 0)
            {
                return Duration;
            }
            else
            {
                return DatabaseManager.Instance.ShowByRecID(ShowID).Duration;
            }
        }

        public HardwareDataClass Module()
        {
            // A null or empty ModuleID falls back to one fixed hardware record, so cues without a
            // module use that default.
            if ((ModuleID == null) || (ModuleID.Count() == 0))
            {
                return DatabaseManager.Instance.HardwareByRecID("mPxIUtd0CihBWKdYahUM");
            }
            return DatabaseManager.Instance.HardwareByRecID(ModuleID);
        }

        public string ModuleName()
        {
            return Module().Name;
        }

        public string Code()
        {
            // Sets the shared FiringManager module to this cue's module as a side effect. Module()
            // is looked up again on each call below.
            FiringManager.Manager.module = Module();

            switch (this.FiringType)
            {
                case DataModel.FiringType.All:
                    // All ignores the cue number and uses the area's all-fire code, which is
                    // IRCode with cue 14.
                    return Module().AllFireCode(Area).ToString();
                case DataModel.FiringType.Rapid:
                    if (Module().moduleType() == ModuleType.bilusocnDC24A)
                    {
                        // Rapid fire on this module type uses the DC24ARapid range with 3 added.
                        return Module().RapidFireCode(Area, DC24ARapid.oneTo24, 3).ToString();
                    }
                    // Other module types use the plain rapid code, which is IRCode with cue 15.
                    return Module().RapidFireCode(Area).ToString();
                default:
                    // Cue, and any other firing type, fires the single cue within its area.
                    return Module().IRCode(Area, Cue).ToString();
            }
        }
    }
}
