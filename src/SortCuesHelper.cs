using System.Collections;
using BrightIdeasSoftware;

namespace ZalbeRel {
    /// <summary>
    /// Comparer for ObjectListView rows: orders cues by ignition time, then area, then cue number,
    /// then name, so cues firing at the same moment stay grouped by area.
    /// </summary>
    public class SortCuesHelper:IComparer {
        int IComparer.Compare(object a, object b) {
            // Casts throw if the list holds items that are not OLVListItem rows backed by
            // CueDataClass.
            OLVListItem oLVListItem = (OLVListItem) a;
            OLVListItem oLVListItem2 = (OLVListItem) b;
            DataModel.CueDataClass cueDataClass = (DataModel.CueDataClass) oLVListItem.RowObject;
            DataModel.CueDataClass cueDataClass2 = (DataModel.CueDataClass) oLVListItem2.RowObject;

            if (cueDataClass.IgnitionTime > cueDataClass2.IgnitionTime) {
                return 1;
            }
            if (cueDataClass.IgnitionTime < cueDataClass2.IgnitionTime) {
                return -1;
            }
            if (cueDataClass.Area > cueDataClass2.Area) {
                return 1;
            }
            if (cueDataClass.Area < cueDataClass2.Area) {
                return -1;
            }
            if (cueDataClass.Cue > cueDataClass2.Cue) {
                return 1;
            }
            if (cueDataClass.Cue < cueDataClass2.Cue) {
                return -1;
            }
            // Last tiebreak; a cue without a name sorts first.
            return string.Compare(cueDataClass.Name, cueDataClass2.Name);
        }
    }
}
