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
    public class CueLogManager
    {
        public static readonly CueLogManager Manager = new CueLogManager();
        public bool CuePressed(int area, int cue) { throw new System.NotImplementedException(); }
        public void LogAllCuesForArea(int area) { throw new System.NotImplementedException(); }
        public void LogCue(int area, int cue) { throw new System.NotImplementedException(); }
        public void ResetCues() { throw new System.NotImplementedException(); }
    }
}
