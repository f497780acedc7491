using System.Collections;

namespace ZalbeRel
{
    /// <summary>
    /// Comparer for ObjectListView rows: orders DMX cues by ignition time, then universe, then channel,
    /// then name.
    /// </summary>
    public class SortDMXHelper : IComparer
    {
        // Caller wants to sort the collection, call back to this
        int IComparer.Compare(object a, object b)
        {
            // Cast the objects to OLVListItem objects
            BrightIdeasSoftware.OLVListItem lSortA = (BrightIdeasSoftware.OLVListItem)a;
            // Both items must be OLVListItem objects, or the cast throws InvalidCastException.
            BrightIdeasSoftware.OLVListItem lSortB = (BrightIdeasSoftware.OLVListItem)b;

            // Find the matching rows
            DataModel.CueDataClass lRowA = (DataModel.CueDataClass)(lSortA.RowObject);
            // Every row object in the list must be a CueDataClass, since both casts throw
            // otherwise.
            DataModel.CueDataClass lRowB = (DataModel.CueDataClass)(lSortB.RowObject);

            // Compare by ignition time, then DMX universe, then DMX channel
            if (lRowA.IgnitionTime > lRowB.IgnitionTime) { return 1; }
            // Cues with equal ignition times fall through to the universe test, so cues fired
            // together group by universe.
            if (lRowA.IgnitionTime < lRowB.IgnitionTime) { return -1; }
            if (lRowA.DMXUniverse > lRowB.DMXUniverse) { return 1; }
            if (lRowA.DMXUniverse < lRowB.DMXUniverse) { return -1; }
            if (lRowA.DMXChannel > lRowB.DMXChannel) { return 1; }
            // Only cues that tie on time, universe and channel reach the name comparison.
            if (lRowA.DMXChannel < lRowB.DMXChannel) { return -1; }

            // Backup sorting condition
            return lRowA.Name.CompareTo(lRowB.Name);
        }
    }
}
