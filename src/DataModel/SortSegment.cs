/*
 * Comparer that orders segments by DMX universe first, then by ignition time within a universe,
 * returning 0 only when both are equal.
 */
using System.Collections.Generic;

namespace ZalbeRel.DataModel
{
    public class SortSegment : IComparer<SegmentDataClass>
    {
        /// <summary>
        /// Example: a segment in universe 1 at time 20 sorts before one in universe 2 at time 5,
        /// because the universe is compared first.
        /// </summary>
        public int Compare(SegmentDataClass a, SegmentDataClass b)
        {
            if (a.DMXUniverse > b.DMXUniverse)
            {
                return 1;
            }
            else if (a.DMXUniverse < b.DMXUniverse)
            {
                return -1;
            }
            else if (a.IgnitionTime > b.IgnitionTime)
            {
                return 1;
            }
            else if (a.IgnitionTime < b.IgnitionTime)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
