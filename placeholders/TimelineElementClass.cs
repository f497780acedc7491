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
namespace ZalbeRel.Timeline
{
    public class TimelineElementClass
    {
        public object dataObject;
        public string Name;
        public float StartTime;
        public float Duration;
        public float Delay;
        public float EffectTime;
        public bool Selected;
        public Rectangle rectangle;
        public void CalculateEffectTime() { throw new System.NotImplementedException(); }
    }
}
