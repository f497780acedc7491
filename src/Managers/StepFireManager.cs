/*
 * Runs a show's step cues in order: ArmStepFire loads the current show's step cues, resets them
 * and works out when the automated script should start, and FireStep then runs the next step on a
 * 10 ms Windows Forms timer. Each tick fires at most one due cue of the step, sends its code,
 * saves it and reports it, and moves fired cues to clean-up once their duration has passed. Time
 * from earlier steps is summed, so the automated script starts once combined step time reaches its
 * start time. The three delegates are called without null checks, so they must be assigned before
 * arming or firing.
 */
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalbeRel.Managers
{
    public class StepFireManager
    {
        // Public Variables
        public static readonly StepFireManager Manager = new StepFireManager();

        /// <summary>
        /// During a step it shows the time left until the next cue; for example, next cue at 5.0 s
        /// with 3.2 s elapsed gives 1.8 s.
        /// </summary>
        public string stepStatus
        {
            get
            {
                if (countdownCue != null)
                {
                    double timeFromFire = (DateTime.Now - stepTime).TotalSeconds;
                    double timeAvailable = nextToBeFiredTime - timeFromFire;
                    return TimeDateClass.TimeAsString(timeAvailable, false);
                }
                else
                {
                    if (stepCues.Count == 0)
                    {
                        return "No Steps";
                    }
                    else if (armed)
                    {
                        return "Armed!";
                    }
                    else
                        return "STEP";
                }
            }
        }
        public bool automatedScriptRunning = false;

        public bool active = false;

        // Private Variables
        private List<CueDataClass> stepCues = new List<CueDataClass>();
        private List<CueDataClass> currentCues = new List<CueDataClass>();
        
        /// <summary>
        /// Stays true until some step cue reaches clean-up, which covers the time right after
        /// arming.
        /// </summary>
        private bool armed
        {
            get
            {
                return stepCues.Count > 0 && stepCuesRemaining.Count == stepCues.Count;
            }
        }
        private CueDataClass countdownCue;
        private System.Windows.Forms.Timer stepTimer;
        private DateTime stepTime;
        private double nextToBeFiredTime;

        /// <summary>
        /// Seconds of finished steps, added when each step's last cue fires; gaps between steps are
        /// not counted.
        /// </summary>
        private double totalTime = 0;
        private double automatedScriptTime;

        // My List
        private List<CueDataClass> stepCuesRemaining
        {
            get
            {
                return stepCues.FindAll(x => x.Status != FiringStatusEnum.cleanUp);
            }
        }

        /// <summary>
        /// Statuses are reset only in memory here; cues are saved only when a tick fires or cleans
        /// them up.
        /// </summary>
        public void ArmStepFire()
        {
            active = false;
            automatedScriptRunning = false;
            // The running step's timer is stopped first, since its tick must not run before
            // FireStep sets currentCues again.
            stepTimer?.Dispose();
            currentCues = null;
            countdownCue = null;
            stepTimer = null;
            totalTime = 0;

            // Called before the step cues are loaded; it reads only the show and its non-step
            // cues.
            GetAutomatedStartTime();

            stepCues = DatabaseManager.Instance.AllStepCues(DataSyncManager.Instance.currentShow, false);
            foreach (CueDataClass Cue in stepCues)
            {
                Cue.Status = FiringStatusEnum.notFired;
            }
            stepChanged(true);
        }

        private void GetAutomatedStartTime()
        {
            // Set again on every arm, so an earlier show's start time is not kept.
            automatedScriptTime = 0;
            if (DataSyncManager.Instance.currentShow.HaveMusic)
            {
                automatedScriptTime = DataSyncManager.Instance.currentShow.MusicStart;
            }

            // Now Check Non Step Items;
            List<CueDataClass> nonStepCues = DatabaseManager.Instance.AllNonStepCues(DataSyncManager.Instance.currentShow);
            // Takes the first cue in the order the database returns.
            CueDataClass firstNonStepCue = nonStepCues.FirstOrDefault();

            // Without music the first non-step cue sets the start; with music the earlier of the
            // two does. With neither, the start stays at zero.
            if (firstNonStepCue != null && (!DataSyncManager.Instance.currentShow.HaveMusic || firstNonStepCue.IgnitionTime < automatedScriptTime))
            {
                automatedScriptTime = firstNonStepCue.IgnitionTime;
            }
        }

        public delegate void RunAutomatedScript();
        public RunAutomatedScript runAutomatedScript;
      
        public delegate void StepChanged(bool haveMoreSteps);
        public StepChanged stepChanged;
        public delegate void StepCuesChanged(List<CueDataClass> changedCues);
        public StepCuesChanged stepCuesChanged;

        /// <summary>
        /// Sets active even when no unfired cue remains, in which case no timer starts.
        /// </summary>
        public void FireStep()
        {
            active = true;

            CueDataClass next = stepCues.FirstOrDefault(x => x.Status == FiringStatusEnum.notFired);
            if(next != null)
            {
                // The tick treats the element after a fired cue as the next cue and the last
                // element as the step's end, so this order must follow ignition order.
                currentCues = stepCues.FindAll(x => x.StepID == next.StepID);

                if(currentCues.Count > 0)
                {
                    stepTime = DateTime.Now;
                    // A new timer is made on each step; the previous one is stopped and released
                    // first, so only one timer runs the step.
                    stepTimer?.Dispose();
                    stepTimer = new System.Windows.Forms.Timer();
                    stepTimer.Interval = 10;
                    stepTimer.Tick += new EventHandler(stepTimerFired);
                    stepTimer.Start();
                }
            }
        }
        /// <summary>
        /// An empty list does nothing and sends no notification; otherwise each cue is saved and
        /// all are reported in one call.
        /// </summary>
        private void CleanUpCues(List<CueDataClass> completed)
        {
            if (completed.Count > 0)
            {
                List<CueDataClass> changedStepCues = new List<CueDataClass>();

                foreach (CueDataClass Cue in completed)
                {
                    Cue.Status = FiringStatusEnum.cleanUp;
                    changedStepCues.Add(Cue);
                    DatabaseManager.Instance.UpdateTable("CUE", Cue);
                }
                stepCuesChanged(changedStepCues);
            }
        }

        public void stepTimerFired(Object sender, EventArgs e)
        {
            // Ignition times are compared with this value, so they are seconds from the start of
            // the step.
            double currentTime = (DateTime.Now - stepTime).TotalSeconds;


            // Runs once per arm, because only ArmStepFire clears the flag; with a start time of 0
            // it runs on the first tick. Example: start 12 s, first step took 8 s, so it runs 4 s
            // into the next step.
            if(totalTime + currentTime >= automatedScriptTime &&  !automatedScriptRunning)
            {
                automatedScriptRunning = true;
                runAutomatedScript();
            }


            // Only one cue fires per tick, so cues due at the same moment go out on successive
            // ticks about 10 ms apart.
            CueDataClass cueToFire = currentCues.FirstOrDefault(x => x.Status == FiringStatusEnum.notFired && currentTime >= x.IgnitionTime);
            if(cueToFire != null)
            {
                // Marked fired before CleanUpCues below, so the last cue ends up in clean-up with
                // its step.
                cueToFire.Status = FiringStatusEnum.fired;
                // Fire Cue
                if (cueToFire != currentCues.Last())
                {
                    // There is more after Cue
                    CueDataClass nextCue = currentCues[currentCues.IndexOf(cueToFire) + 1];
                    // Target used by stepStatus for the countdown.
                    nextToBeFiredTime = nextCue.IgnitionTime;
                    countdownCue = cueToFire;
                }
                else
                {
                    // there was no cue after. We need to stop timer.
                    totalTime+= currentTime;

                    // Stopping inside the tick still lets the rest of this tick run; the step's
                    // cues are already in clean-up, so the later clean-up pass finds none.
                    stepTimer.Stop();
                    CleanUpCues(currentCues);
                    countdownCue = null;
                }
                // The code is sent before the fired status is saved and reported.
                FiringManager.Manager.Send(cueToFire.Code());
                DatabaseManager.Instance.UpdateTable("CUE", cueToFire);
                
                stepCuesChanged(new List<CueDataClass> { cueToFire });
            }

            // Lets see if we need to clean any cues
            List<CueDataClass> cuesToCleanUp = currentCues.FindAll(x => x.Status == FiringStatusEnum.fired && currentTime >= x.IgnitionTime + x.Duration);
            CleanUpCues(cuesToCleanUp);

            // Raised on every tick, about every 10 ms, always with true.
            stepChanged(true);
        }
    }
}
