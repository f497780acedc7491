/*
 * Hosts a TimelineControl with two sample elements so the control can be tried on its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalbeRel;
using ZalbeRel.Timeline;

namespace ZalbeRel
{
    public partial class TimelineTestForm : Form
    {
        public TimelineTestForm()
        {
            InitializeComponent();

            // Attached before Load and before the first paint, since painting calls it with no
            // null check.
            timelineControl1.getStatusColors += GetStatusColors;

        }

        private void TimelineTestForm_Load(object sender, EventArgs e)
        {
            List<TimelineElementClass> elements = new List<TimelineElementClass>();

            TimelineElementClass element1 = new TimelineElementClass();
            element1.Duration = 10;
            element1.Name = "Item 1";
            element1.Delay = 4;

            elements.Add(element1);

            TimelineElementClass element2 = new TimelineElementClass();
            element2.Duration = 10;
            element2.StartTime = 8;
            // Spans time 8 to 18, with its first 4 units drawn as delay.
            element2.Name = "Item 2 is very long!";
            element2.Delay = 4;

            elements.Add(element2);

            timelineControl1.SetElements(elements);
        }

        public Tuple<Color, Color, Color> GetStatusColors(TimelineElementClass elementClass)
        {

            // Every element gets the same colors: a blue bar with a green delay part.
            return Tuple.Create(Color.Blue, Color.Yellow, Color.Green);
        }
    }
}
