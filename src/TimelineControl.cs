/*
 * Draws timeline elements as bars on a black background, each placed horizontally at start time
 * times zoomLevel and stacked into rows so that overlapping bars sit apart, with a strip along the
 * top marking each element's effect span. Each paint stores a bar's rectangle on its element, and
 * the mouse handlers hit-test against those stored rectangles, so selection always follows the
 * last paint. Clicking selects, dragging on empty space selects with a rubber-band frame, and
 * dragging or the arrow keys shift the selected start times. Changes are reported through the two
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using ZalbeRel.Timeline;

namespace ZalbeRel
{
    public partial class TimelineControl : Control
    {
        private const int grab = 16;  // grab handle width and height

        public delegate void ElementsUpdated(List<TimelineElementClass> elements);
        /// <summary>
        /// Receives only the selected elements after they were moved by mouse or keyboard, not the
        /// full list.
        /// </summary>
        public ElementsUpdated elementsUpdated;

        public delegate void ElementsSelectionChanged(List<TimelineElementClass> selectedElements);
        public ElementsSelectionChanged elementsSelectionChanged;

        /// <summary>
        /// Must be set before the control paints, because OnPaint calls it for every element with
        /// no null check. Item1 fills the bar and Item3 fills its delay part.
        /// </summary>
        public delegate Tuple<Color, Color, Color> GetStatusColors(TimelineElementClass elementClass);
        public GetStatusColors getStatusColors;

        private bool mouseDown;
        /// <summary>
        /// Reference point for moving bars; OnMouseMove advances its X after each step so that each
        /// event applies only the new distance.
        /// </summary>
        private Point mouseDownLocation;

        private byte _zoomLevel;
        /// <summary>
        /// Pixels per time unit, from 0 to 255. At zero, the default, every bar has zero width. The
        /// setter repaints at once.
        /// </summary>
        public byte zoomLevel { get { return _zoomLevel; } set { _zoomLevel = value;Refresh(); } }

        private int elementHeight = 10;
        /// <summary>
        /// Rows start at y=16, leaving room for the effect strip drawn from y=1 to y=9.
        /// </summary>
        private int emptyAreaHeight = 16;

        private List<TimelineElementClass> elements = new List<TimelineElementClass>();
        private List<TimelineElementClass> selectedElements = new List<TimelineElementClass>();
        /// <summary>
        /// Point.Empty means unset, so a drag that begins at client point (0,0) draws no frame and
        /// selects nothing.
        /// </summary>
        private Point dragStart = Point.Empty;
        private Point dragEnd = Point.Empty;
        private bool doingDrag = false;

        public TimelineControl()
        {
            InitializeComponent();

            // Rows wrap according to the control's height, so a resize needs a full repaint.
            ResizeRedraw = true;

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void AddElement(TimelineElementClass element)
        {
            // The bar has no rectangle to click until the next paint, since this does not repaint.
            elements.Add(element);
        }

        /// <summary>
        /// The passed list becomes the control's own list, so later changes by either side are
        /// shared. Clear acts on the previous list before it is replaced, unless the same list is
        /// passed again. The selection is taken from the new elements' Selected flags.
        /// </summary>
        public void SetElements(List<TimelineElementClass> timelineElements)
        {
            if (timelineElements != elements)
            {
                elements.Clear();
            }
            elements = timelineElements;
            selectedElements = elements.FindAll(c => c.Selected == true);
            Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            SolidBrush backgroundBrush = new SolidBrush(Color.Black);

            // Only the area being repainted is filled.
            pevent.Graphics.FillRectangle(backgroundBrush, pevent.ClipRectangle);
            backgroundBrush.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics graphics = e.Graphics;

            // Carried from one element to the next, so each bar starts at the row after the
            // previous bar's row.
            int startingY = emptyAreaHeight;

            Pen framePen = new Pen(Color.FromArgb(128, Color.DarkGray));

            Pen selectPen = new Pen(Color.WhiteSmoke);

            List<TimelineElementClass> placedElements = new List<TimelineElementClass>();

            foreach (TimelineElementClass element in elements)
            {
                Tuple<Color, Color, Color> colors = getStatusColors(element);

                SolidBrush backgroundBrush = new SolidBrush(colors.Item1);

                // With zoom 10, StartTime 8 and Duration 10, the bar is 100 pixels wide starting
                // at x=80. The cast drops fractions, so StartTime 8.25 gives x=82.
                int left = (int)(element.StartTime * zoomLevel);

                Rectangle rectangle = new Rectangle(left, startingY, (int)(element.Duration * zoomLevel), elementHeight);
                // Each earlier bar is checked once, in placement order. On a hit the bar drops one
                // row (11 pixels) and wraps to y=16 once its bottom would pass the height.
                foreach (TimelineElementClass check in placedElements)
                {
                    if (rectangle.IntersectsWith(check.rectangle))
                    {
                        startingY = startingY + elementHeight + 1;
                        if (startingY + elementHeight > Size.Height)
                        {
                            startingY = emptyAreaHeight;
                        }
                        rectangle.Y = startingY;
                    }
                }

                // Every element advances the row even without overlap. The next row wraps back
                // below the header once it would pass the bottom edge.
                startingY = startingY + elementHeight + 1;
                if (startingY + elementHeight > Size.Height)
                {
                    startingY = emptyAreaHeight;
                }




                // Saved for the mouse handlers' hit tests.
                element.rectangle = rectangle;


                // The shadow is offset 2 pixels and drawn first, so the bar covers all of it but
                // the bottom and right edges.
                Rectangle shadowRect = rectangle;
                shadowRect.X += 2;
                shadowRect.Y += 2;
                using (SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(100, Color.Black)))
                {
                    graphics.FillRectangle(shadowBrush, shadowRect);
                }

                e.Graphics.FillRectangle(backgroundBrush, rectangle);



                Rectangle delayRect = rectangle;
                // The delay takes the left part of the bar: Delay 4 at zoom 10 gives 40 of the 100
                // pixels in the example above.
                delayRect.Width = (int)(element.Delay * zoomLevel);
                using (SolidBrush delayBrush = new SolidBrush(colors.Item3))
                {
                    graphics.FillRectangle(delayBrush, delayRect);
                }


                if (element.Selected)
                {
                    e.Graphics.DrawRectangle(selectPen, rectangle);
                }
                else
                {
                    e.Graphics.DrawRectangle(framePen, rectangle);
                }


                using (Font arialFont = new Font("Arial", 6, FontStyle.Regular, GraphicsUnit.Point))
                {
                    // The name starts where the delay ends: x=120 and 60 pixels wide in the
                    // example.
                    Rectangle textRect = new Rectangle(delayRect.Right, rectangle.Top, rectangle.Width - delayRect.Width, rectangle.Height);

                    TextRenderer.DrawText(graphics, element.Name, arialFont, textRect, Color.WhiteSmoke, TextFormatFlags.SingleLine);
                }

                placedElements.Add(element);

                backgroundBrush.Dispose();
            }


            // Draw the Effect timeline
            Rectangle header = new Rectangle(0, 1, Width, 8);
            e.Graphics.FillRectangle(Brushes.DimGray, header);

            // Shrinking the frame keeps its 1-pixel outline inside the filled strip, since
            // DrawRectangle covers width plus one pixel.
            header.Height -= 2;
            header.Width -= 1;

            System.Drawing.Color frameColor = System.Drawing.Color.FromArgb(128, Color.DarkGray);


            using (Pen headerPen = new System.Drawing.Pen(frameColor, 1))
            {
                e.Graphics.DrawRectangle(headerPen, header.X, header.Y, header.Width, header.Height);
            }
            framePen.Dispose();
            selectPen.Dispose();

            foreach (TimelineElementClass element in elements)
            {

                // Recomputed on every paint, before EffectTime is read.
                element.CalculateEffectTime();

                Rectangle elementTimeRectangle = new Rectangle(0, 1, 0, 8);
                
                elementTimeRectangle.X = (int)(element.EffectTime * zoomLevel);

                // Duration 10, Delay 4 and zoom 10 give a 60-pixel mark.
                elementTimeRectangle.Width = (int)((element.Duration - element.Delay) * zoomLevel);

                e.Graphics.FillRectangle(Brushes.Black, elementTimeRectangle); 
            }
        }



        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            mouseDown = true;

            doingDrag = false;

            Focus();


            mouseDownLocation = e.Location;

            bool hasSelections = selectedElements.Count > 0;

            bool handled = false;

            // A click inside any selected bar keeps the whole selection, so a following drag moves
            // every selected bar together.
            if (hasSelections)
            {
                foreach (TimelineElementClass element in selectedElements)
                {
                    if (element.rectangle.Contains(mouseDownLocation))
                    {
                        handled = true;
                    }

                }
            }


            if (!handled)
            {
                // Otherwise the selection is rebuilt from the bars under the point, which is empty
                // on a click in empty space.
                selectedElements.Clear();

                foreach (TimelineElementClass element in elements)
                {
                    if (element.rectangle.Contains(mouseDownLocation))
                    {
                        element.Selected = true;
                        selectedElements.Add(element);
                    }
                    else
                    {
                        element.Selected = false;
                    }
                }

                Refresh();
            }

            // Fires only when the selection goes from empty to non-empty or back; a click that
            // swaps one selected bar for another does not raise it.
            bool selectionsChanged = (hasSelections != (selectedElements.Count > 0));
            if (selectionsChanged)
            {
                SelectionsChanged();
            }


            // The rubber band starts only when the click left nothing selected and the left button
            // is down.
            if (selectedElements.Count == 0)
            {
                if ((e.Button & MouseButtons.Left) != 0)
                {
                    doingDrag = true;
                    dragStart.X = e.X;
                    dragStart.Y = e.Y;
                }
            }


        }

        protected override void OnMouseMove(MouseEventArgs e)
        {

            base.OnMouseMove(e);

            if (e.Button == MouseButtons.Left)
            {
                if (doingDrag)
                {
                    // Drawing dragged area.
                    if (dragStart != Point.Empty)
                    {
                        using (Graphics graphics = CreateGraphics())
                        {
                            // Reversible frames are drawn in screen coordinates.
                            Point beginPoint = PointToScreen(dragStart);

                            // Drawing the same reversible frame twice restores the screen, so the
                            // previous frame is drawn again to erase it before the new one.
                            if (dragEnd != Point.Empty)
                            {
                                Point dragPoint = PointToScreen(dragEnd);
                                ControlPaint.DrawReversibleFrame(GetRectangleForPoints(beginPoint, dragPoint), Color.Black, FrameStyle.Dashed);
                            }

                            dragEnd.X = e.X;
                            dragEnd.Y = e.Y;

                            Point newDragPoint = PointToScreen(dragEnd);
                            ControlPaint.DrawReversibleFrame(GetRectangleForPoints(beginPoint, newDragPoint), Color.Black, FrameStyle.Dashed);
                        }
                    }
                }
                else
                {
                    foreach (TimelineElementClass element in selectedElements)
                    {
                        // Pixels are turned into time: with zoom 10, a 25-pixel move adds 2.5 to
                        // StartTime.
                        float distance = e.X - mouseDownLocation.X;
                        float newDistance = distance / zoomLevel;
                        float newLeft = element.StartTime + newDistance;

                        element.StartTime = newLeft;

                        elements[elements.IndexOf(element)] = element;
                    }

                    // Rebuilt from the Selected flags, so it stays in step with the element list.
                    selectedElements = elements.FindAll(c => c.Selected == true);

                    mouseDownLocation.X = e.X;

                    Refresh();

                    // Reported on every move event, not only on release.
                    ElementsChanged();
                }
            }
        }

        /// <summary>
        /// Orders the corners so width and height are never negative, whatever the drag direction:
        /// (50,40) and (10,70) give x=10, y=40, width 40, height 30.
        /// </summary>
        private Rectangle GetRectangleForPoints(Point beginPoint, Point endPoint)
        {

            // Determining lesser and greater X/Y value.
            int topY = (beginPoint.Y < endPoint.Y ? beginPoint.Y : endPoint.Y);
            int bottomY = (beginPoint.Y > endPoint.Y ? beginPoint.Y : endPoint.Y);

            int leftX = (beginPoint.X < endPoint.X ? beginPoint.X : endPoint.X);
            int rightX = (beginPoint.X > endPoint.X ? beginPoint.X : endPoint.X);

            Rectangle rectangle = new Rectangle(leftX, topY, (rightX - leftX), (bottomY - topY));

            return rectangle;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {

            base.OnMouseUp(e);

            if (dragEnd != Point.Empty && dragStart != Point.Empty)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    Point beginPoint = PointToScreen(dragStart);
                    Point endPoint = PointToScreen(dragEnd);
                    Rectangle rectangle = GetRectangleForPoints(beginPoint, endPoint);
                    // Drawing the last frame again erases it.
                    ControlPaint.DrawReversibleFrame(rectangle, Color.Black, FrameStyle.Dashed);

                    // Brought back to client coordinates to compare with the stored bar
                    // rectangles; a bar that the frame only partly covers is still selected.
                    rectangle = RectangleToClient(rectangle);

                    selectedElements.Clear();
                    foreach (TimelineElementClass element in elements)
                    {

                        if (rectangle.IntersectsWith(element.rectangle))
                        {
                            element.Selected = true;
                            selectedElements.Add(element);
                        }
                        else
                        {
                            element.Selected = false;
                        }
                    }

                    Invalidate();
                    SelectionsChanged();
                }
            }

            // Reset on every release, so the next move with no click starts no frame.
            doingDrag = false;
            dragStart = Point.Empty;
            dragEnd = Point.Empty;
        }

        /// <summary>
        /// Raises SelectionsChanged but does not repaint; the key handler repaints after calling
        /// it.
        /// </summary>
        private void SelectAll(bool select = true)
        {
            selectedElements.Clear();

            foreach (TimelineElementClass element in elements)
            {
                element.Selected = select;
                // Deselecting leaves the selection empty.
                if (select)
                {
                    selectedElements.Add(element);
                }
            }

            SelectionsChanged();

        }


        /// <summary>
        /// Keys.None, whether passed or left as the default, means the current modifier keys. The
        /// result is true if any bit of key is set.
        /// </summary>
        private bool IsKeyDown(Keys key, Keys keys = Keys.None)
        {

            if (keys == Keys.None)
            {
                keys = ModifierKeys;
            }

            return (keys & key) != 0;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // Every released key is marked handled, including keys that do nothing here.
            e.Handled = true;

            if (e.KeyCode == Keys.A && (IsKeyDown(Keys.Control, Keys.None)))
            {
                SelectAll();

                Refresh();
            }
            else if ((e.KeyCode == Keys.D) && (IsKeyDown(Keys.Control, Keys.None)))
            {
                SelectAll(false);

                Refresh();
            }
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Left)
            {

                // Steps are in time units: Ctrl+Shift gives 0.25, Ctrl gives 0.5, and anything
                // else, Shift alone included, gives 1. At zoom 10 a step of 1 moves a bar 10
                // pixels.
                float add = 0;
                if (e.KeyCode == Keys.Right)
                {
                    if ((IsKeyDown(Keys.Control, Keys.None) && (IsKeyDown(Keys.Shift, Keys.None))))
                    {
                        add = 0.25f;
                    }
                    else if ((IsKeyDown(Keys.Control, Keys.None)))
                    {
                        add = 0.5f;
                    }
                    else
                    {
                        add = 1;
                    }
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if ((IsKeyDown(Keys.Control, Keys.None) && (IsKeyDown(Keys.Shift, Keys.None))))
                    {
                        add = -0.25f;
                    }
                    else if ((IsKeyDown(Keys.Control, Keys.None)))
                    {
                        add = -0.5f;
                    }
                    else
                    {
                        add = -1;
                    }
                }

                foreach (TimelineElementClass element in selectedElements)
                {
                    element.StartTime = element.StartTime + add;
                }

                // Raised even when nothing is selected, with an empty list.
                ElementsChanged();

                Refresh();
            }
        }

        private void ElementsChanged()
        {
            if (elementsUpdated != null)
            {
                // Passes the selection, which holds exactly the elements just moved.
                elementsUpdated(selectedElements);
            }
        }

        private void SelectionsChanged()
        {
            if (elementsSelectionChanged != null)
            {
                elementsSelectionChanged(selectedElements);
            }
        }

    }
}
