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
    public class FiringManager
    {
        public static readonly FiringManager Manager = new FiringManager();
        public HardwareDataClass module;
        public void AllFire(int area) { throw new System.NotImplementedException(); }
        public void Fire(int area, int cue) { throw new System.NotImplementedException(); }
        public void RapidFire(int area) { throw new System.NotImplementedException(); }
        public void Send(string code) { throw new System.NotImplementedException(); }
    }
}
