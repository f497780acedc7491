using System.Collections.Generic;
using System.Linq;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;

namespace ZalbeRel.Managers
{
    /// <summary>
    /// Passes cue selections and cue changes between the lists and the timeline, and keeps the
    /// cues of an All or Rapid area firing together. The cueInterface tells which side must
    /// follow: List, CueArea (the timeline) or Both.
    /// </summary>
    public class CueManager
    {
        public static readonly CueManager Manager = new CueManager();

        /// <summary>
        /// Rapid fire spaces the cues of an area this far apart when the cue has no RapidTime
        /// of its own, as CueEntryForm does.
        /// </summary>
        private const float rapidSpacing = 0.27f;

        public delegate void CuesChanged(List<CueDataClass> cues, UpdateCueInterface cueInterface);
        public CuesChanged cuesUpdated;
        public CuesChanged cuesSelectionChanged;

        private CueManager()
        { }

        public void SetSelectedCues(List<CueDataClass> cues, UpdateCueInterface cueInterface)
        {
            cuesSelectionChanged?.Invoke(cues, cueInterface);
        }

        /// <summary>
        /// The cues of one area of a show, earliest first (by cue number at equal times). DMX cues
        /// have no area and are left out.
        /// </summary>
        private List<CueDataClass> AreaCues(int area, string showID)
        {
            ShowDataClass show = DatabaseManager.Instance.ShowByRecID(showID);
            if (show == null)
            {
                return new List<CueDataClass>();
            }

            return DatabaseManager.Instance.AllCues(show)
                .Where(x => x.Area == area && x.CueType != (int)CueType.DMX)
                .OrderBy(x => x.IgnitionTime).ThenBy(x => x.Cue).ToList();
        }

        /// <summary>
        /// The cue the rest of an All or Rapid area follows, or null for an empty area.
        /// </summary>
        public CueDataClass FirstCueForArea(int area, string showID)
        {
            return AreaCues(area, showID).FirstOrDefault();
        }

        /// <summary>
        /// Widens a selection so that an All or Rapid cue brings the rest of its area, which fires
        /// with it.
        /// </summary>
        public List<CueDataClass> FullCueSelection(List<CueDataClass> cues)
        {
            List<CueDataClass> fullSelection = new List<CueDataClass>(cues);
            foreach (CueDataClass cue in cues.Where(x => x.FiringType != FiringType.Cue && x.CueType != (int)CueType.DMX))
            {
                foreach (CueDataClass areaCue in AreaCues(cue.Area, cue.ShowID))
                {
                    if (!fullSelection.Any(x => x.RecID == areaCue.RecID))
                    {
                        fullSelection.Add(areaCue);
                    }
                }
            }
            return fullSelection;
        }

        /// <summary>
        /// Gives every other cue of the cue's area the firing type, saved. All puts them at the
        /// cue's ignition time; Rapid spaces them by cue number around it (cue 1 at 10 s, rapid
        /// time 0.27: cue 4 at 10.81 s); Cue leaves the times. The cue, already saved by the
        /// caller, comes first in the result, followed by the other cues of the area.
        /// </summary>
        public List<CueDataClass> SetAreaFiring(CueDataClass cue, FiringType firingType)
        {
            List<CueDataClass> updatedCues = new List<CueDataClass>() { cue };

            float spacing = cue.RapidTime > 0 ? cue.RapidTime : rapidSpacing;
            float firstCueTime = cue.IgnitionTime - spacing * (cue.Cue - 1);

            foreach (CueDataClass areaCue in AreaCues(cue.Area, cue.ShowID).Where(x => x.RecID != cue.RecID))
            {
                areaCue.FiringType = firingType;
                if (firingType == FiringType.All)
                {
                    areaCue.IgnitionTime = cue.IgnitionTime;
                }
                else if (firingType == FiringType.Rapid)
                {
                    areaCue.IgnitionTime = firstCueTime + spacing * (areaCue.Cue - 1);
                }
                areaCue.CalculateBreakTime();
                areaCue.RefreshTimestamp();
                DatabaseManager.Instance.UpdateTable("CUE", areaCue);
                updatedCues.Add(areaCue);
            }

            return updatedCues;
        }

        /// <summary>
        /// The cues come earliest first; the others move so that their break times meet the
        /// first cue's. Example: first cue breaks at 12 s, a cue with delay 3 ignites at 9 s.
        /// </summary>
        public List<CueDataClass> AlignBreakTime(List<CueDataClass> cues)
        {
            if (cues.Count > 1)
            {
                float breakTime = cues.First().BreakTime;
                foreach (CueDataClass cue in cues.Skip(1))
                {
                    cue.IgnitionTime = breakTime - cue.Delay;
                    SaveCue(cue);
                }
            }
            return cues;
        }

        /// <summary>
        /// Lays the cues end to end in their order: each one ignites when the one before it
        /// ends (ignition plus duration).
        /// </summary>
        public List<CueDataClass> ContinuousCues(List<CueDataClass> cues)
        {
            for (int i = 1; i < cues.Count; i++)
            {
                cues[i].IgnitionTime = cues[i - 1].IgnitionTime + cues[i - 1].Duration;
                SaveCue(cues[i]);
            }
            return cues;
        }

        /// <summary>
        /// Moves every cue to ignite at the given time (the play-head).
        /// </summary>
        public List<CueDataClass> AlignCuesToTimeline(List<CueDataClass> cues, double time)
        {
            foreach (CueDataClass cue in cues)
            {
                cue.IgnitionTime = (float)time;
                SaveCue(cue);
            }
            return cues;
        }

        /// <summary>
        /// The first cue of the current show igniting after the time, or null when none is left.
        /// </summary>
        public CueDataClass NextAvailableCueForFiring(double time)
        {
            return DatabaseManager.Instance.AllNonStepCues(DataSyncManager.Instance.currentShow)
                .Where(x => x.IgnitionTime > time).OrderBy(x => x.IgnitionTime).FirstOrDefault();
        }

        private void SaveCue(CueDataClass cue)
        {
            cue.CalculateBreakTime();
            cue.RefreshTimestamp();
            DatabaseManager.Instance.UpdateTable("CUE", cue);
        }
    }
}
