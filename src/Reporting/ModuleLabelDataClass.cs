using System.Linq;
using ZalbeRel.DataModel;

namespace ZalbeRel.Reporting
{
    /// <summary>
    /// One label of the module label report (ModuleLabelReport.rdlc, data set ModulesDataSet): a
    /// module's area and position and the cue numbers it fires.
    /// </summary>
    public class ModuleLabelDataClass
    {
        public int Area { get; set; }
        public string Position { get; set; }
        public string Cues { get; set; }

        // Internal because ModuleDataClass is internal.
        internal ModuleLabelDataClass(ModuleDataClass module)
        {
            Area = module.Area;
            Position = module.Position;
            Cues = string.Join(", ", module.CueNumbers.Select(cue => cue.ToString()));
        }
    }
}
