using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using System.Windows.Forms;

namespace ZalbeRel
{
    /// <summary>
    /// Tabs of the item list.
    /// </summary>
    public enum ItemTab {Cues, Steps, DMX}
    /// <summary>
    /// Tabs of the stash panel.
    /// </summary>
    public enum StashTab {Stash, Master, Sequence}
    /// <summary>
    /// Run state of a cue, kept in CueDataClass.Status.
    /// </summary>
    public static class CueStatus
    {
        public const int Not_Run = 0;
        public const int Running = 1;
        public const int Complete = 2;
    }
    
}
