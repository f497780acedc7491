using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using ZalbeRel.Timeline;

namespace ZalbeRel.CueControls
{
    /// <summary>
    /// The show's timeline: cues drawn by time over the music waveform, with the play-head
    /// indicator. Cues are laid in rows, each cue in the first row where it overlaps no other.
    /// Times are seconds; zoomLevel is pixels per second.
    /// </summary>
    public class CueContainer : UserControl
    {
        private const int grab = 16;  // indicator handle width and height, and the header height
        private const int headerHeight = grab + 2;
        private const int elementHeight = 12;
        private const int rowHeight = elementHeight + 2;

        /// <summary>
        /// Receives only the selected cues, after they have been moved by mouse or arrow keys.
        /// </summary>
        public delegate void CuesUpdated(List<CueDataClass> cues);
        public CuesUpdated cuesUpdated;

        public delegate void CuesSelectionChanged(List<CueDataClass> cues);
        public CuesSelectionChanged cuesSelectionChanged;

        public delegate void CueDoubleClicked(CueDataClass cue);
        public CueDoubleClicked cueDoubleClicked;

        public delegate void IndicatorMouseDown(Point mouseLocation);
        public IndicatorMouseDown indicatorMouseDown;

        public delegate void IndicatorMouseUp();
        public IndicatorMouseUp indicatorMouseUp;

        /// <summary>
        /// The offset is in seconds, the distance the indicator was dragged since the last call.
        /// </summary>
        public delegate void IndicatorMouseMove(double offset);
        public IndicatorMouseMove indicatorMouseMove;

        public ShowDataClass show;

        /// <summary>
        /// While the show runs on the cubes, the timeline only shows it: no selecting, moving or
        /// editing.
        /// </summary>
        public bool showRunning;

        private byte _zoomLevel = 10;
        /// <summary>
        /// Pixels per second; setting it lays the cues out again and repaints. With zoom 10, an
        /// IgnitionTime of 8 draws at x = 80.
        /// </summary>
        public byte zoomLevel { get { return _zoomLevel; } set { if (_zoomLevel != value) { _zoomLevel = value; ArrangeCues(); } Refresh(); } }

        // Each element holds the container's own copy of a cue in dataObject. Its rectangle is
        // in content coordinates, so it does not change when the control scrolls.
        private List<TimelineElementClass> elements = new List<TimelineElementClass>();
        private Image waveImage;

        private bool indicatorVisible = false;
        private double indicatorTime = 0;

        private Point mouseDownLocation;
        private bool movingCues = false;
        private bool movingIndicator = false;

        public CueContainer()
        {
            AutoScroll = true;
            ResizeRedraw = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        #region Cues

        private CueDataClass CueOf(TimelineElementClass element)
        {
            return (CueDataClass)element.dataObject;
        }

        private TimelineElementClass ElementFor(CueDataClass cue)
        {
            return elements.FirstOrDefault(x => CueOf(x).RecID == cue.RecID);
        }

        private void CopyTimes(TimelineElementClass element)
        {
            CueDataClass cue = CueOf(element);
            element.Name = cue.Name;
            element.StartTime = cue.IgnitionTime;
            element.Duration = cue.Duration;
            element.Delay = cue.Delay;
            element.CalculateEffectTime();
            // A cue without a duration still gets a sliver to click on.
            element.rectangle.X = (int)(element.StartTime * zoomLevel);
            element.rectangle.Width = Math.Max(2, (int)(element.Duration * zoomLevel));
            element.rectangle.Height = elementHeight;
        }

        private TimelineElementClass NewElement(CueDataClass cue)
        {
            TimelineElementClass element = new TimelineElementClass();
            element.dataObject = new CueDataClass(cue);
            element.rectangle.Y = headerHeight;
            CopyTimes(element);
            return element;
        }

        /// <summary>
        /// Replaces every cue on the timeline with copies of the given ones.
        /// </summary>
        public void AddCues(List<CueDataClass> cues, ShowDataClass show)
        {
            this.show = show;
            elements = cues.Select(x => NewElement(x)).ToList();
            ArrangeCues();
            Refresh();
        }

        /// <summary>
        /// Takes the new values of cues already on the timeline (matched by RecID) and adds the
        /// others; a deleted cue leaves it. A moved cue stays in its row while it fits there.
        /// </summary>
        public void UpdateCues(List<CueDataClass> cues)
        {
            foreach (CueDataClass cue in cues)
            {
                if (cue.WasDeleted)
                {
                    RemoveCue(cue);
                    continue;
                }
                TimelineElementClass element = ElementFor(cue);
                if (element == null)
                {
                    element = NewElement(cue);
                    elements.Add(element);
                }
                else
                {
                    CueOf(element).CopyFrom(cue);
                    CopyTimes(element);
                }
                PlaceElement(element);
            }
            UpdateEmptySpaces();
        }

        public void UpdateCue(CueDataClass cue)
        {
            UpdateCues(new List<CueDataClass>() { cue });
        }

        public void RemoveCue(CueDataClass cue)
        {
            elements.RemoveAll(x => CueOf(x).RecID == cue.RecID);
            Invalidate();
        }

        public void RemoveAllCues()
        {
            elements.Clear();
            UpdateEmptySpaces();
        }

        /// <summary>
        /// Puts the cues in time order and lays the rows out again from the top.
        /// </summary>
        public void SortCues()
        {
            ArrangeCues();
            Invalidate();
        }

        /// <summary>
        /// Fits the scroll area to the show, the cues and the waveform, giving back the room of
        /// removed cues.
        /// </summary>
        public void UpdateEmptySpaces()
        {
            float endTime = show?.Duration ?? 0;
            int width = (int)(endTime * zoomLevel);
            int height = headerHeight;
            foreach (TimelineElementClass element in elements)
            {
                width = Math.Max(width, element.rectangle.Right);
                height = Math.Max(height, element.rectangle.Bottom);
            }
            if (waveImage != null)
            {
                width = Math.Max(width, WaveLeft() + waveImage.Width);
            }
            AutoScrollMinSize = new Size(width + grab, height + 2);
            Invalidate();
        }

        private void ArrangeCues()
        {
            elements = elements.OrderBy(x => x.StartTime).ThenBy(x => CueOf(x).Area).ThenBy(x => CueOf(x).Cue).ToList();
            List<TimelineElementClass> placed = new List<TimelineElementClass>();
            foreach (TimelineElementClass element in elements)
            {
                CopyTimes(element);
                element.rectangle.Y = FreeRowTop(element, placed);
                placed.Add(element);
            }
            UpdateEmptySpaces();
        }

        /// <summary>
        /// Keeps the element in its row when it overlaps nothing there, otherwise moves it to the
        /// first row where it fits.
        /// </summary>
        private void PlaceElement(TimelineElementClass element)
        {
            List<TimelineElementClass> others = elements.Where(x => x != element).ToList();
            if (others.Any(x => x.rectangle.IntersectsWith(element.rectangle)))
            {
                element.rectangle.Y = FreeRowTop(element, others);
            }
        }

        private int FreeRowTop(TimelineElementClass element, List<TimelineElementClass> others)
        {
            Rectangle rectangle = element.rectangle;
            rectangle.Y = headerHeight;
            while (others.Any(x => x.rectangle.IntersectsWith(rectangle)))
            {
                rectangle.Y += rowHeight;
            }
            return rectangle.Y;
        }

        #endregion

        #region Selection

        public List<CueDataClass> GetSelectedCues()
        {
            return elements.Where(x => x.Selected).Select(x => CueOf(x)).ToList();
        }

        /// <summary>
        /// Selects exactly the given cues (matched by RecID) without raising
        /// cuesSelectionChanged, since the selection came from elsewhere.
        /// </summary>
        public void SetSelectedCues(List<CueDataClass> cues, bool scrollIntoView)
        {
            foreach (TimelineElementClass element in elements)
            {
                element.Selected = cues.Any(x => x.RecID == CueOf(element).RecID);
            }

            TimelineElementClass first = elements.Where(x => x.Selected).OrderBy(x => x.StartTime).FirstOrDefault();
            if (scrollIntoView && first != null)
            {
                Rectangle visible = new Rectangle(-AutoScrollPosition.X, -AutoScrollPosition.Y, ClientSize.Width, ClientSize.Height);
                if (!visible.Contains(first.rectangle.Location))
                {
                    AutoScrollPosition = new Point(Math.Max(0, first.rectangle.X - grab), Math.Max(0, first.rectangle.Y - headerHeight));
                }
            }
            Invalidate();
        }

        public void ClearSelectedCues(bool notify)
        {
            foreach (TimelineElementClass element in elements)
            {
                element.Selected = false;
            }
            Invalidate();

            if (notify)
            {
                SelectionsChanged();
            }
        }

        private void SelectionsChanged()
        {
            cuesSelectionChanged?.Invoke(GetSelectedCues());
        }

        /// <summary>
        /// Moves the selected cues by seconds, never before the start of the show, then reports
        /// them through cuesUpdated.
        /// </summary>
        private void MoveSelectedCues(float add)
        {
            List<TimelineElementClass> selectedElements = elements.FindAll(x => x.Selected);
            if (selectedElements.Count == 0)
            {
                return;
            }

            add = Math.Max(add, -selectedElements.Min(x => x.StartTime));
            if (add == 0)
            {
                return;
            }

            foreach (TimelineElementClass element in selectedElements)
            {
                CueDataClass cue = CueOf(element);
                cue.IgnitionTime = cue.IgnitionTime + add;
                cue.CalculateBreakTime();
                CopyTimes(element);
                PlaceElement(element);
            }
            UpdateEmptySpaces();

            cuesUpdated?.Invoke(GetSelectedCues());
        }

        /// <summary>
        /// Arrow keys from the lists: Right moves the selected cues 1 s later, 0.5 s with Ctrl and
        /// 0.25 s with Ctrl+Shift; Left moves them earlier by the same steps.
        /// </summary>
        public void SendKey(KeyEventArgs e)
        {
            if (showRunning || (e.KeyCode != Keys.Right && e.KeyCode != Keys.Left))
            {
                return;
            }

            float add = 1;
            if (e.Control && e.Shift)
            {
                add = 0.25f;
            }
            else if (e.Control)
            {
                add = 0.5f;
            }

            MoveSelectedCues(e.KeyCode == Keys.Left ? -add : add);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Left || key == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            SendKey(e);
        }

        #endregion

        #region Indicator

        public void SetupIndicator()
        {
            indicatorVisible = true;
            indicatorTime = 0;
            Invalidate();
        }

        private int IndicatorX()
        {
            return (int)(indicatorTime * zoomLevel) + AutoScrollPosition.X;
        }

        /// <summary>
        /// The strip the indicator, its handle and its time take up.
        /// </summary>
        private Rectangle IndicatorBounds()
        {
            return new Rectangle(IndicatorX() - grab / 2 - 1, 0, grab + 80, ClientSize.Height);
        }

        private void MoveIndicator(double time)
        {
            Invalidate(IndicatorBounds());
            indicatorTime = time;
            Invalidate(IndicatorBounds());
        }

        /// <summary>
        /// x is in client pixels, already shifted by the scroll position.
        /// </summary>
        public void SetIndicatorX(int x)
        {
            MoveIndicator((x - AutoScrollPosition.X) / (double)zoomLevel);
        }

        public void SetTimeIndicatorLook(double currentTime)
        {
            MoveIndicator(currentTime);
        }

        public void ResetIndicator()
        {
            MoveIndicator(0);
            AutoScrollPosition = new Point(0, -AutoScrollPosition.Y);
        }

        /// <summary>
        /// Scrolls a page on when the playing indicator leaves the visible part.
        /// </summary>
        public void ScrollIndicatorIntoView()
        {
            int x = IndicatorX();
            if (x < 0 || x > ClientSize.Width - grab)
            {
                AutoScrollPosition = new Point(Math.Max(0, (int)(indicatorTime * zoomLevel) - grab), -AutoScrollPosition.Y);
                Invalidate();
            }
        }

        #endregion

        #region Drawing

        public void SetWaveForm(Image waveImage)
        {
            this.waveImage = waveImage;
            UpdateEmptySpaces();
        }

        /// <summary>
        /// The music starts at the show's MusicStart, so its waveform does too.
        /// </summary>
        private int WaveLeft()
        {
            return (int)((show?.MusicStart ?? 0) * zoomLevel);
        }

        /// <summary>
        /// Body, text and delay-part colours: running cues orange and completed ones grey, as in
        /// the lists; DMX cues purple.
        /// </summary>
        private Tuple<Color, Color, Color> GetStatusColors(CueDataClass cue)
        {
            if (cue.Status == CueStatus.Running)
            {
                return Tuple.Create(Color.Orange, Color.Black, Color.DarkOrange);
            }
            if (cue.Status == CueStatus.Complete)
            {
                return Tuple.Create(Color.LightGray, Color.Black, Color.DarkGray);
            }
            if (cue.CueType == (int)CueType.DMX)
            {
                return Tuple.Create(Color.FromArgb(200, Color.MediumPurple), Color.WhiteSmoke, Color.FromArgb(200, Color.Indigo));
            }
            return Tuple.Create(Color.FromArgb(200, Color.SteelBlue), Color.WhiteSmoke, Color.FromArgb(200, Color.DarkSlateBlue));
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            pevent.Graphics.FillRectangle(Brushes.Black, pevent.ClipRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics graphics = e.Graphics;
            Point scroll = AutoScrollPosition;

            // The waveform scrolls with the time but not with the rows.
            if (waveImage != null)
            {
                graphics.DrawImage(waveImage, WaveLeft() + scroll.X, 0, waveImage.Width, waveImage.Height);
            }

            Pen framePen = new Pen(Color.FromArgb(128, Color.DarkGray));
            Pen selectPen = new Pen(Color.WhiteSmoke);

            using (Font arialFont = new Font("Arial", 6, FontStyle.Regular, GraphicsUnit.Point))
            {
                foreach (TimelineElementClass element in elements)
                {
                    Rectangle rectangle = element.rectangle;
                    rectangle.Offset(scroll);
                    if (!rectangle.IntersectsWith(e.ClipRectangle))
                    {
                        continue;
                    }

                    Tuple<Color, Color, Color> colors = GetStatusColors(CueOf(element));

                    Rectangle shadowRect = rectangle;
                    shadowRect.X += 2;
                    shadowRect.Y += 2;
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Black)), shadowRect);

                    graphics.FillRectangle(new SolidBrush(colors.Item1), rectangle);

                    // The delay part starts at the cue's left edge; the effect follows it.
                    Rectangle delayRect = rectangle;
                    delayRect.Width = Math.Min(rectangle.Width, (int)(element.Delay * zoomLevel));
                    graphics.FillRectangle(new SolidBrush(colors.Item3), delayRect);

                    graphics.DrawRectangle(element.Selected ? selectPen : framePen, rectangle);

                    Rectangle textRect = new Rectangle(delayRect.Right, rectangle.Top, rectangle.Width - delayRect.Width, rectangle.Height);
                    TextRenderer.DrawText(graphics, element.Name, arialFont, textRect, colors.Item2, TextFormatFlags.SingleLine);
                }

                // The header marks when the effects play, from break time to the end of each cue.
                Rectangle header = new Rectangle(0, 1, ClientSize.Width, grab);
                graphics.FillRectangle(new SolidBrush(Color.DimGray), header);
                graphics.DrawRectangle(framePen, header.X, header.Y, header.Width - 1, header.Height - 2);
                foreach (TimelineElementClass element in elements)
                {
                    Rectangle effectRect = new Rectangle((int)(element.EffectTime * zoomLevel) + scroll.X, 1 + grab / 2, (int)((element.Duration - element.Delay) * zoomLevel), grab / 2 - 2);
                    graphics.FillRectangle(Brushes.Black, effectRect);
                }

                if (indicatorVisible)
                {
                    // A handle in the header to drag, a line down through the cues, and the time.
                    int x = IndicatorX();
                    graphics.DrawLine(Pens.Red, x, header.Bottom, x, ClientSize.Height);
                    graphics.FillPolygon(Brushes.Red, new Point[] { new Point(x - grab / 2, 1), new Point(x + grab / 2, 1), new Point(x, grab + 1) });
                    TextRenderer.DrawText(graphics, TimeDateClass.TimeAsString(indicatorTime), arialFont, new Point(x + grab / 2 + 1, 3), Color.WhiteSmoke);
                }
            }
        }

        #endregion

        #region Mouse

        private TimelineElementClass ElementAt(Point location)
        {
            Point contentLocation = new Point(location.X - AutoScrollPosition.X, location.Y - AutoScrollPosition.Y);
            return elements.LastOrDefault(x => x.rectangle.Contains(contentLocation));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            Focus();

            mouseDownLocation = e.Location;

            if (showRunning)
            {
                return;
            }

            // The indicator is grabbed by its handle in the header.
            if (indicatorVisible && e.Y <= grab && Math.Abs(e.X - IndicatorX()) <= grab / 2)
            {
                movingIndicator = true;
                indicatorMouseDown?.Invoke(e.Location);
                return;
            }

            TimelineElementClass hit = ElementAt(e.Location);
            bool addOrRemove = (ModifierKeys & (Keys.Control | Keys.Shift)) != 0;

            // A press inside a selected cue keeps the whole selection, so the group is dragged
            // together. Ctrl or Shift adds or removes the cue instead.
            if (hit == null || !hit.Selected || addOrRemove)
            {
                List<TimelineElementClass> selectedBefore = elements.FindAll(x => x.Selected);
                if (hit != null && addOrRemove)
                {
                    hit.Selected = !hit.Selected;
                }
                else
                {
                    // An All or Rapid cue brings the rest of its area, which fires with it.
                    List<CueDataClass> select = new List<CueDataClass>();
                    if (hit != null)
                    {
                        select = CueManager.Manager.FullCueSelection(new List<CueDataClass>() { CueOf(hit) });
                    }
                    foreach (TimelineElementClass element in elements)
                    {
                        element.Selected = select.Any(x => x.RecID == CueOf(element).RecID);
                    }
                }

                if (!selectedBefore.SequenceEqual(elements.FindAll(x => x.Selected)))
                {
                    Invalidate();
                    SelectionsChanged();
                }
            }

            movingCues = hit != null && hit.Selected && (e.Button & MouseButtons.Left) != 0;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.Button != MouseButtons.Left || e.X == mouseDownLocation.X)
            {
                return;
            }

            // Moves by the pixels travelled since the last event, converted to seconds: 25 px
            // at zoom 10 is 2.5 s. mouseDownLocation is then reset so the steps do not add up
            // twice.
            float distance = (e.X - mouseDownLocation.X) / (float)zoomLevel;
            mouseDownLocation.X = e.X;

            if (movingIndicator)
            {
                distance = (float)Math.Max(distance, -indicatorTime);
                MoveIndicator(indicatorTime + distance);
                indicatorMouseMove?.Invoke(distance);
            }
            else if (movingCues)
            {
                MoveSelectedCues(distance);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (movingIndicator)
            {
                indicatorMouseUp?.Invoke();
            }
            movingIndicator = false;
            movingCues = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            TimelineElementClass hit = ElementAt(e.Location);
            if (!showRunning && hit != null)
            {
                cueDoubleClicked?.Invoke(CueOf(hit));
            }
        }

        #endregion
    }
}
