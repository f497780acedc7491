/*
 * Plain pairing of an integer record ID with a date.
 */
using System;

namespace ZalbeRel.DataModel
{
    public class SyncDateClass
    {
        public int RECID { get; set; }
        public DateTime DATE { get; set; }
    }

}
