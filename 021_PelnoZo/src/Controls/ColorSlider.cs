/*
 * A self-painted slider holding a decimal Value clamped to Minimum..Maximum. Setting Minimum or
 * Maximum keeps the range ordered and re-clamps Value. The Value setter is the one place that
 * clamps, raises ValueChanged and repaints. Mouse down captures the pointer, and each move or
 * release maps the pointer to a value through MoveTo, which assigns Value and then raises Scroll.
 * OnPaint and MoveTo both use the track length minus the thumb size, so the drawn thumb and the
 * mouse mapping line up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ColorSlider
{
    /// <summary>
    /// A slider (track bar) with a value range, a coloured bar and a thumb, drawn by itself; the solid simulation's
    /// setup uses it for zoom, section, quality and transparency. Values are decimals between Minimum and Maximum.
    /// </summary>
    public class ColorSlider : Control
    {
        /// <summary>
        /// The range starts as 0..100 with value 0, so a new slider already satisfies minimum &lt;=
        /// value &lt;= maximum.
        /// </summary>
        decimal minimum, maximum = 100, value;

        /// <summary>
        /// Raised by MoveTo after every mouse-driven assignment, even when the clamped value did
        /// not change; old and new values are truncated to int.
        /// </summary>
        public event ScrollEventHandler Scroll;
        /// <summary>
        /// Raised only from the Value setter, and only when the clamped result differs from the
        /// stored value.
        /// </summary>
        public event EventHandler ValueChanged;

        public Orientation Orientation { get; set; }
        public TickStyle TickStyle { get; set; }
        public decimal SmallChange { get; set; } = 1;
        public decimal LargeChange { get; set; } = 5;
        public decimal ScaleDivisions { get; set; }
        public decimal ScaleSubDivisions { get; set; }
        public bool ShowDivisionsText { get; set; }
        public bool ShowSmallScale { get; set; }
        public bool DrawSemitransparentThumb { get; set; }
        public float TickAdd { get; set; }
        public float TickDivide { get; set; }
        public Size ThumbSize { get; set; } = new Size(16, 16);
        public Size ThumbRoundRectSize { get; set; }
        public Size BorderRoundRectSize { get; set; }
        public Color ThumbInnerColor { get; set; } = Color.Gray;
        public Color ThumbOuterColor { get; set; } = Color.Gray;
        public Color ThumbPenColor { get; set; } = Color.Silver;
        public Color BarPenColorTop { get; set; } = Color.DimGray;
        public Color BarPenColorBottom { get; set; } = Color.DimGray;
        public Color ElapsedInnerColor { get; set; } = Color.SteelBlue;
        public Color ElapsedPenColorTop { get; set; } = Color.SteelBlue;
        public Color ElapsedPenColorBottom { get; set; } = Color.SteelBlue;
        public Color TickColor { get; set; } = Color.White;

        public ColorSlider()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering lets OnPaint draw
            // everything off-screen without a separate background erase; ResizeRedraw repaints the
            // whole control after a size change.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public decimal Minimum
        {
            get { return minimum; }
            // Reassigning Value re-clamps the current value into the new range. Example: range
            // 0..100 with value 10; setting Minimum to 20 moves value to 20 and fires
            // ValueChanged.
            set { minimum = value; if (maximum < minimum) maximum = minimum; Value = this.value; Invalidate(); }
        }

        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; if (minimum > maximum) minimum = maximum; Value = this.value; Invalidate(); }
        }

        public decimal Value
        {
            get { return value; }
            set
            {
                // Clamps into [minimum, maximum]. Example: range 0..100, assigning 150 stores 100
                // and assigning -5 stores 0.
                decimal v = Math.Max(minimum, Math.Min(maximum, value));
                // Returning here skips a redundant ValueChanged and repaint when the clamped value
                // is unchanged.
                if (v == this.value)
                    return;
                this.value = v;
                ValueChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            }
        }

        bool Vertical { get { return Orientation == Orientation.Vertical; } }

        /// <summary>Part of the way from Minimum to Maximum (0..1).</summary>
        float Part { get { return maximum == minimum ? 0 : (float)((value - minimum) / (maximum - minimum)); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            int len = Vertical ? Height : Width, thumb = Vertical ? ThumbSize.Height : ThumbSize.Width;
            // Vertical sliders flip the fraction so Minimum sits at the bottom. Example: Width
            // 216, thumb width 16, value 25 in 0..100 gives pos = 200 * 0.25 = 50 pixels.
            int pos = (int)((len - thumb) * (Vertical ? 1 - Part : Part));
            using (Brush bar = new SolidBrush(BarPenColorTop))
            using (Brush elapsed = new SolidBrush(ElapsedInnerColor))
            using (Brush th = new SolidBrush(ThumbInnerColor))
            {
                if (Vertical)
                {
                    // The vertical bar is 4 pixels wide and centred. The elapsed part runs from
                    // the thumb down to the bottom, and the thumb spans the full width.
                    e.Graphics.FillRectangle(bar, Width / 2 - 2, 0, 4, Height);
                    e.Graphics.FillRectangle(elapsed, Width / 2 - 2, pos, 4, Height - pos);
                    e.Graphics.FillRectangle(th, 0, pos, Width - 1, thumb);
                }
                else
                {
                    e.Graphics.FillRectangle(bar, 0, Height / 2 - 2, Width, 4);
                    e.Graphics.FillRectangle(elapsed, 0, Height / 2 - 2, pos, 4);
                    e.Graphics.FillRectangle(th, pos, 0, thumb, Height - 1);
                }
            }
        }

        /// <summary>
        /// Capturing the mouse keeps move and up events coming while the pointer is dragged outside
        /// the control.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) { Capture = true; MoveTo(e.Location, ScrollEventType.ThumbTrack); base.OnMouseDown(e); }

        protected override void OnMouseMove(MouseEventArgs e) { if (Capture) MoveTo(e.Location, ScrollEventType.ThumbTrack); base.OnMouseMove(e); }

        protected override void OnMouseUp(MouseEventArgs e) { if (Capture) MoveTo(e.Location, ScrollEventType.EndScroll); Capture = false; base.OnMouseUp(e); }

        void MoveTo(Point p, ScrollEventType type)
        {
            // Usable track length; at least 1, so a control no larger than its thumb does not
            // cause a division by zero.
            int len = Math.Max(1, (Vertical ? Height - ThumbSize.Height : Width - ThumbSize.Width));
            // Subtracting half the thumb centres the thumb on the pointer. Example: width 216,
            // thumb 16, X = 108 gives (108 - 8) / 200 = 0.5, so value 50 in 0..100.
            float part = Vertical ? 1 - (float)(p.Y - ThumbSize.Height / 2) / len : (float)(p.X - ThumbSize.Width / 2) / len;
            int old = (int)value;
            Value = minimum + (decimal)Math.Max(0, Math.Min(1, part)) * (maximum - minimum);
            Scroll?.Invoke(this, new ScrollEventArgs(type, old, (int)value));
        }
    }
}
