/*
 * Firestore record for a show: its duration, completion state, and music settings, including
 * length, start offset and a separate music timestamp. The SetUpTimestamp override relabels both
 * timestamps as UTC. CalculateDuration reads the show's cues through DatabaseManager and stores
 * whichever ends later, the last cue or the music.
 */
using Google.Cloud.Firestore;
using System;
using System.Collections.Generic;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class ShowDataClass : BaseDataClass
    {
        [FirestoreProperty]
        public string Name { get; set; }
        [FirestoreProperty]
        public float Duration { get; set; }
        [FirestoreProperty]
        public bool Completed { get; set; }
        [FirestoreProperty]
        public bool HaveMusic { get; set; }
        [FirestoreProperty]
        public float MusicDuration { get; set; }
        [FirestoreProperty]
        public DateTime MusicTimestamp { get; set; }
        [FirestoreProperty]
        public bool StepFire { get; set; }
        [FirestoreProperty]
        public float MusicStart { get; set; }

        /// <summary>
        /// MusicUploaded has no FirestoreProperty attribute, so it is held only in memory and is
        /// not stored with the show.
        /// </summary>
        public bool MusicUploaded { get; set; }

        public ShowDataClass()
        { }

        public ShowDataClass(ShowDataClass copyFrom)
        {
            this.CopyFrom(copyFrom);
        }

        public void RefreshMusicTimestamp()
        {
            MusicTimestamp = DateTime.SpecifyKind(DateTime.Now.ToUniversalTime(), DateTimeKind.Utc);
        }

        public override void SetUpTimestamp()
        {
            // The base call must run so Timestamp is relabelled along with MusicTimestamp.
            base.SetUpTimestamp();

            MusicTimestamp = DateTime.SpecifyKind(MusicTimestamp, DateTimeKind.Utc);
        }

        public string DurationString()
        {
            return TimeDateClass.TimeAsString(Duration, false);
        }

        public string Status()
        {
            // Completed maps to "Completed", and any other show reads "Active".
            return Completed ? "Completed" : "Active";
        }

        public void CalculateDuration()
        {
            // Only the last entry of the returned list is examined, and its end time, not the
            // largest end time in the list, is compared with the music end.
            List<CueDataClass> theCues = ZalbeRel.Database.DatabaseManager.Instance.AllCues(this, false);
            // The music plays from MusicStart for MusicDuration.
            float musicEndTime = MusicStart + MusicDuration;

            if (theCues.Count > 0)
            {
                CueDataClass lastCue = theCues[theCues.Count - 1];
                // Example: ignition 120 plus duration 5 gives 125. With 100 s of music starting at
                // 0 s, Duration becomes 125; starting at 30 s, the music ends at 130.
                float cueEndTime = lastCue.IgnitionTime + lastCue.Duration;

                if (cueEndTime > musicEndTime)
                {
                    Duration = cueEndTime;
                }
                else
                {
                    Duration = musicEndTime;
                }
            }
            else
            {
                // With no cues, the show lasts until the music ends, which is 0 when both
                // MusicStart and MusicDuration are 0.
                Duration = musicEndTime;
            }
        }
    }
}
