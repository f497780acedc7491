/*
 * Orders list rows holding cue records by ignition time, then area, then cue number, then name,
 * returning the negative, zero or positive result that IComparer sorting expects.
 */
using System.Collections;
using BrightIdeasSoftware;

namespace ZalbeRel {
    public class SortCuesHelper:IComparer {
        /// <summary>
        /// Both arguments must be list items wrapping cue records, or the casts throw.
        /// </summary>
        int IComparer.Compare(object a, object b) {
            OLVListItem itemA = (OLVListItem) a;
            OLVListItem itemB = (OLVListItem) b;
            DataModel.CueDataClass cueA = (DataModel.CueDataClass) itemA.RowObject;
            DataModel.CueDataClass cueB = (DataModel.CueDataClass) itemB.RowObject;

            if (cueA.IgnitionTime > cueB.IgnitionTime) {
                return 1;
            }
            if (cueA.IgnitionTime < cueB.IgnitionTime) {
                return -1;
            }
            // Reached only on equal ignition times; two rows at time 5 with areas 2 and 1 return
            // 1.
            if (cueA.Area > cueB.Area) {
                return 1;
            }
            if (cueA.Area < cueB.Area) {
                return -1;
            }
            if (cueA.Cue > cueB.Cue) {
                return 1;
            }
            if (cueA.Cue < cueB.Cue) {
                return -1;
            }
            // Last tiebreak; a cue without a name sorts first.
            return string.Compare(cueA.Name, cueB.Name);
        }
    }
}
