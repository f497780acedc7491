/*
 * Export bundle pairing a user ID and a show with a list of cues.
 */
using System.Collections.Generic;

namespace ZalbeRel.DataModel
{
    public class ScriptExportRecord : BaseClass
    {
        public string userID { get; set; }
        public ShowDataClass show { get; set; }
        public List<CueDataClass> cues { get; set; }
    }
}
