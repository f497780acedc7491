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
namespace ZalbeRel.CueControls
{
    public class CueContainer : UserControl
    {
        public delegate void CuesUpdated(List<CueDataClass> cues);
        public delegate void CuesSelectionChanged(List<CueDataClass> cues);
        public delegate void CueDoubleClicked(CueDataClass cue);
        public delegate void IndicatorMouseDown(Point mouseLocation);
        public delegate void IndicatorMouseUp();
        public delegate void IndicatorMouseMove(double offset);
        public CuesUpdated cuesUpdated;
        public CuesSelectionChanged cuesSelectionChanged;
        public CueDoubleClicked cueDoubleClicked;
        public IndicatorMouseDown indicatorMouseDown;
        public IndicatorMouseUp indicatorMouseUp;
        public IndicatorMouseMove indicatorMouseMove;
        public ShowDataClass show;
        public bool showRunning;
        public byte zoomLevel;
        public void AddCues(List<CueDataClass> cues, ShowDataClass show) { throw new System.NotImplementedException(); }
        public void ClearSelectedCues(bool notify) { throw new System.NotImplementedException(); }
        public List<CueDataClass> GetSelectedCues() { throw new System.NotImplementedException(); }
        public void RemoveAllCues() { throw new System.NotImplementedException(); }
        public void RemoveCue(CueDataClass cue) { throw new System.NotImplementedException(); }
        public void ResetIndicator() { throw new System.NotImplementedException(); }
        public void ScrollIndicatorIntoView() { throw new System.NotImplementedException(); }
        public void SendKey(KeyEventArgs e) { throw new System.NotImplementedException(); }
        public void SetIndicatorX(int x) { throw new System.NotImplementedException(); }
        public void SetSelectedCues(List<CueDataClass> cues, bool scrollIntoView) { throw new System.NotImplementedException(); }
        public void SetTimeIndicatorLook(double currentTime) { throw new System.NotImplementedException(); }
        public void SetWaveForm(Image waveImage) { throw new System.NotImplementedException(); }
        public void SetupIndicator() { throw new System.NotImplementedException(); }
        public void SortCues() { throw new System.NotImplementedException(); }
        public void UpdateCue(CueDataClass cue) { throw new System.NotImplementedException(); }
        public void UpdateCues(List<CueDataClass> cues) { throw new System.NotImplementedException(); }
        public void UpdateEmptySpaces() { throw new System.NotImplementedException(); }
    }
}
