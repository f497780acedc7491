using System;
using System.Collections.Generic;
using ZalbeRel.Properties;

namespace ZalbeRel.Managers
{
    /// <summary>
    /// Singleton log of the cues pressed in manual firing, kept while the program runs. Presses
    /// are logged only while the Track Presses setting is on.
    /// </summary>
    public class CueLogManager
    {
        public static readonly CueLogManager Manager = new CueLogManager();

        // A module has at most 24 cues.
        private const int cuesPerArea = 24;

        private HashSet<Tuple<int, int>> pressedCues = new HashSet<Tuple<int, int>>();

        public bool CuePressed(int area, int cue)
        {
            return pressedCues.Contains(Tuple.Create(area, cue));
        }

        public void LogCue(int area, int cue)
        {
            if (Settings.Default.TrackPresses)
            {
                pressedCues.Add(Tuple.Create(area, cue));
            }
        }

        public void LogAllCuesForArea(int area)
        {
            for (int cue = 1; cue <= cuesPerArea; cue++)
            {
                LogCue(area, cue);
            }
        }

        public void ResetCues()
        {
            pressedCues.Clear();
        }
    }
}
