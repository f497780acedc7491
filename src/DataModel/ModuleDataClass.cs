/*
 * Plain, non-persisted grouping of an area and a position with arrays of cue numbers and cue
 * record IDs.
 */
namespace ZalbeRel.DataModel
{
    class ModuleDataClass
    {
        public int Area { get; set; }
        public int[] CueNumbers { get; set; }
        public string[] CueRecIDs { get; set; }
        public string Position { get; set; }
    }
}
