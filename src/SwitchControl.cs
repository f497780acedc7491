/*
 * Draws a CheckBox as a toggle switch instead of the standard box and label. Every repaint draws a
 * rounded track, darker when checked, then a round knob that sits at the left edge when unchecked
 * and at the right edge, filled red, when checked.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ZalbeRel
{
    public class SwitchControl : CheckBox
    {
        public SwitchControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Padding = new Padding(1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Call the OnPaintBackground method.
            OnPaintBackground(e);
            Graphics graphics = e.Graphics;

            graphics.SmoothingMode = SmoothingMode.AntiAlias;

            using (GraphicsPath bodyPath = new GraphicsPath())
            {
                int margin = Padding.All;
                // The track height is the control height minus the padding on both sides, and each
                // end arc uses that height as its diameter, giving semicircular caps; for example,
                // Height 20 and padding 1 give 18.
                int diameter = Height - (2 * margin);

                // Rounded rectangle
                bodyPath.AddArc(margin, margin, diameter, diameter, 90, 180);
                bodyPath.AddArc(Width - diameter - margin, margin, diameter, diameter, 270, 180);
                bodyPath.CloseFigure();

                Pen pen = Pens.Black;
                graphics.DrawPath(pen, bodyPath);

                Brush brush = Checked ? Brushes.DarkGray : Brushes.LightGray;
                graphics.FillPath(brush, bodyPath);

                // The knob uses nearly the full control height, so it is larger than the track and
                // overlaps its outline; for example, Height 20 gives 19, and when checked the knob
                // starts at Width minus 20.
                diameter = Height - 1;

                Rectangle knobRect = Checked ? new Rectangle(Width-diameter-1, 0, diameter, diameter) : new Rectangle(0, 0, diameter, diameter);
                graphics.DrawEllipse(pen, knobRect);
                brush = Checked ? Brushes.Red : Brushes.WhiteSmoke;
                graphics.FillEllipse(brush, knobRect);
            }
        }
    }
}
