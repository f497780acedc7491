using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace ZalbeRel
{
    // A Comparer that orders columns by their display position
    public class SortOLVColumnHelper : IComparer<OLVColumn>
    {
        // Compare the display index of two columns
        public int Compare(OLVColumn a, OLVColumn b)
        {
            // If the first column is after the second in the display order, return 1,
            // if it is before, return -1, otherwise 0
            if (a.DisplayIndex > b.DisplayIndex)
            {
                // Equal display indices return 0, so the sorting call decides the order of ties.
                return 1;
            }
            else if (a.DisplayIndex < b.DisplayIndex)
            {
                return -1;
            }
            return 0;
        }
    }
}
