using System.Drawing;

namespace ZalbeRel.Timeline
{
    /// <summary>
    /// One item on a timeline. Times are in seconds; the delay is the first part of the duration,
    /// and the effect follows it.
    /// </summary>
    public class TimelineElementClass
    {
        public object dataObject;
        public string Name;
        public float StartTime;
        public float Duration;
        public float Delay;
        public float EffectTime;
        public bool Selected;

        /// <summary>
        /// The hit area, set by the control that draws the element.
        /// </summary>
        public Rectangle rectangle;

        public void CalculateEffectTime()
        {
            // Example: StartTime 8 with Delay 4 gives an effect starting at 12.
            EffectTime = StartTime + Delay;
        }
    }
}
