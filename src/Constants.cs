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
    
}
