// PLACEHOLDER (compile-only skeleton, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using ZalbeRel.DataModel;
using ZalbeRel.Network;
using ZalbeRel.CueControls;
using ZalbeRel.Managers;
using ZalbeRel.Database;
namespace ZalbeRel.Managers
{
    public class CueManager
    {
        public static readonly CueManager Manager = new CueManager();
        public delegate void CuesChanged(List<CueDataClass> cues, UpdateCueInterface cueInterface);
        public CuesChanged cuesUpdated;
        public CuesChanged cuesSelectionChanged;
        public List<CueDataClass> AlignBreakTime(List<CueDataClass> cues) { throw new System.NotImplementedException(); }
        public List<CueDataClass> AlignCuesToTimeline(List<CueDataClass> cues, double time) { throw new System.NotImplementedException(); }
        public List<CueDataClass> ContinuousCues(List<CueDataClass> cues) { throw new System.NotImplementedException(); }
        public CueDataClass FirstCueForArea(int area, string showID) { throw new System.NotImplementedException(); }
        public List<CueDataClass> FullCueSelection(List<CueDataClass> cues) { throw new System.NotImplementedException(); }
        public CueDataClass NextAvailableCueForFiring(double time) { throw new System.NotImplementedException(); }
        public List<CueDataClass> SetAreaFiring(CueDataClass cue, FiringType firingType) { throw new System.NotImplementedException(); }
        public void SetSelectedCues(List<CueDataClass> cues, UpdateCueInterface cueInterface) { throw new System.NotImplementedException(); }
    }
}
