using ZalbeRel.DataModel;

namespace ZalbeRel.Reporting
{
    /// <summary>
    /// One row of the cue listing report (CueListingReport.rdlc, data set CueDataSet), with the
    /// values written as the cue list shows them.
    /// </summary>
    public class CueListingDataClass
    {
        public string Area { get; set; }
        public string Cue { get; set; }
        public string Module { get; set; }
        public string Name { get; set; }
        public string IgnitionTime { get; set; }
        public string BreakTime { get; set; }
        public string Duration { get; set; }
        public string Delay { get; set; }
        public int Caliber { get; set; }
        public int Angle { get; set; }
        public string Position { get; set; }

        public CueListingDataClass(CueDataClass cue)
        {
            Area = cue.AreaStr();
            Cue = cue.CueStr();
            Module = cue.ModuleName();
            Name = cue.Name;
            IgnitionTime = cue.IgnitionTimeStr();
            BreakTime = cue.BreakTimeStr();
            Duration = cue.DurationStr();
            Delay = cue.DelayStr();
            Caliber = cue.Caliber;
            Angle = cue.Angle;
            Position = cue.Position;
        }
    }
}
