/*
 * Draws a numeric spinner with a decrement zone on the left, an increment zone on the right and
 * the value text between them. Mouse, wheel, digit-key and pointer input all go through
 * ValueChange or SetMinMax, which clamp and then assign Value. The Value setter is the one place
 * that stores the number, raises ValueChanged and repaints. bClickWay records the pressed zone and
 * is shared by the input handlers, the hold timer and OnPaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class UpDownControl : TouchEventControl
    {
        /// <summary>
        /// Minimum is a plain field, so changing it does not re-clamp Value; setting Maximum does.
        /// </summary>
        public decimal Minimum = 0;
        private decimal dMax = 10;
        public decimal Maximum
        {
            get
            {
                return dMax;
            }
            // A maximum below Minimum is raised to Minimum. The current value is then pulled into
            // the new range and assigned through Value, which raises ValueChanged if it moved.
            // Example: with range 0..10 and value 8, setting Maximum to 5 makes the value 5.
            set
            {
                if (value < Minimum)
                {
                    value = Minimum;
                }
                dMax = value;

                decimal dVa = dVal;
                if (dVa > Maximum)
                {
                    dVa = Maximum;
                }
                if (dVa < Minimum)
                {
                    dVa = Minimum;
                }
                Value = dVa;
            }
        }
        public decimal Increment = 1;
        private decimal dVal = 0;
        /// <summary>
        /// 0 means no zone is pressed, 1 the left (decrement) zone and 2 the right (increment)
        /// zone. OnPaint highlights the pressed zone from this value.
        /// </summary>
        private byte bClickWay = 0;

        public decimal Value
        {
            get
            {
                return dVal;
            }
            // Values outside Minimum..Maximum are silently ignored, not clamped: with range 0..10,
            // assigning 12 keeps the old value. Equal values also do nothing, so ValueChanged
            // fires only on a real change.
            set
            {
                if (dVal != value)
                {
                    if (value <= Maximum && value >= Minimum)
                    {
                        dVal = value;
                        if (_eVal != null)
                        {
                            _eVal(this, new EventArgs());
                        }
                        Invalidate();
                    }
                }
            }
        }

        EventHandler _eVal;
        public event EventHandler ValueChanged
        {
            add
            {
                _eVal += value;
            }
            remove
            {
                _eVal -= value;
            }
        }

        private System.ComponentModel.IContainer components = null;

        private SolidBrush brushSelect = new SolidBrush(SystemColors.ControlLight);
        private SolidBrush brushCtrl = new SolidBrush(SystemColors.Control);
        private SolidBrush brushText = new SolidBrush(Color.Black);
        private Pen penDraw = new Pen(Color.Black, 3);
        private Pen penBorder = new Pen(SystemColors.ControlDark);
        private Pen penSelect = new Pen(SystemColors.Highlight);

        public string TextBeforeValue = "";

        /// <summary>
        /// Pixel width of each end zone. OnResize recalculates it, and the hit tests and OnPaint
        /// depend on it.
        /// </summary>
        private int widthClick = 30;

        Timer timer = new Timer();

        public UpDownControl()
        {
            InitializeComponent();

            DoubleBuffered = Config.DoubleBuffered;

            timer.Tick += new EventHandler(Timer_Tick);
            // A zone held for 1.8 s jumps to its limit. The timer is started on press and stopped
            // on release.
            timer.Interval = 1800;
            timer.Enabled = false;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Switched off first, so the jump happens once per press.
            timer.Enabled = false;
            if (bClickWay == 1) SetMinMax(false);
            if (bClickWay == 2) SetMinMax(true);
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            // OnPaint draws with the cached text brush and arrow pen, not with ForeColor, so both
            // are kept in step here.
            set
            {
                base.ForeColor = value;
                brushText.Color = value;
                penDraw.Color = value;
            }
        }

        /// <summary>
        /// Steps by Increment and clamps before assigning. A step past a limit therefore lands on
        /// the limit instead of being dropped by the Value setter.
        /// </summary>
        private void ValueChange(bool up)
        {
            decimal dVa = dVal;
            if (up)
            {
                dVa += Increment;
            }
            else
            {
                dVa -= Increment;
            }
            if (dVa > Maximum)
            {
                dVa = Maximum;
            }
            if (dVa < Minimum)
            {
                dVa = Minimum;
            }
            
            Value = dVa;
        }

        private void SetMinMax(bool max)
        {
            decimal dVa = dVal;
            if (max)
            {
                dVa = Maximum;
            }
            else
            {
                dVa = Minimum;
            }
            if (dVa > Maximum)
            {
                dVa = Maximum;
            }
            if (dVa < Minimum)
            {
                dVa = Minimum;
            }

            Value = dVa;
        }

        protected override void OnResize(EventArgs e)
        {
            // Each zone takes a quarter of the width, but at least 30 px: width 200 gives 50, and
            // width 100 gives 30.
            widthClick = Width / 4;
            if (widthClick < 30)
            {
                widthClick = 30;
            }
            base.OnResize(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
            {
                // Subtracting Keys members yields an int, so a digit key sets the value straight
                // to that digit. Digits outside the range are ignored by the setter.
                Value = e.KeyCode - Keys.NumPad0;
            }
            if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
            {
                Value = e.KeyCode - Keys.D0;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
            {
                Focus();
            }
            // Focus is taken first. When MouseEventFromTouch is set, the press is left to the
            // pointer handlers, which repeat the same zone test and step.
            if (MouseEventFromTouch) return;
            bClickWay = 0;
            // The left zone is X in 0..widthClick and the right zone is X in
            // Width-widthClick..Width. The left test runs first, so it wins where the two overlap
            // on a narrow control. Example: at width 200, X = 30 decrements and X = 170
            // increments.
            if (e.X >= 0 && e.X <= widthClick)
            {
                bClickWay = 1;
                ValueChange(false);
                timer.Enabled = true;
            }
            else if (Width - e.X >= 0 && (Width - e.X) <= widthClick)
            {
                bClickWay = 2;
                ValueChange(true);
                timer.Enabled = true;
            }

            if (bClickWay > 0)
            {
                Invalidate();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (MouseEventFromTouch) return;
            timer.Enabled = false;
            if (bClickWay > 0)
            {
                bClickWay = 0;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            if (MouseEventFromTouch) return;
            base.OnDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel event steps once in the direction of Delta's sign, whatever its size.
            ValueChange(e.Delta > 0);

            base.OnMouseWheel(e);
        }

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
        }

        protected override void OnPointerDown(PointerEventArgs eventData)
        {
            // Pointer locations arrive in screen coordinates and are converted to client
            // coordinates before the same zone test as OnMouseDown.
            Point clp = PointToClient(eventData.Location);

            if (!Focused && Enabled)
            {
                Focus();
            }
            bClickWay = 0;
            if (clp.X >= 0 && clp.X <= widthClick)
            {
                bClickWay = 1;
                ValueChange(false);
                timer.Enabled = true;
            }
            else if (Width - clp.X >= 0 && (Width - clp.X) <= widthClick)
            {
                bClickWay = 2;
                ValueChange(true);
                timer.Enabled = true;
            }

            if (bClickWay > 0)
            {
                Invalidate();
            }

            base.OnPointerDown(eventData);
        }

        protected override void OnPointerUp(PointerEventArgs eventData)
        {
            timer.Enabled = false;
            if (bClickWay > 0)
            {
                bClickWay = 0;
                Invalidate();
            }

            base.OnPointerUp(eventData);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (bClickWay == 1)
            {
                pe.Graphics.FillRectangle(brushSelect, 1, 1, widthClick - 2, Height - 2);
                pe.Graphics.DrawRectangle(penSelect, 1, 1, widthClick - 2, Height - 3);
            }
            else
            {
                pe.Graphics.FillRectangle(brushCtrl, 1, 1, widthClick - 2, Height - 2);
                pe.Graphics.DrawLine(penBorder, widthClick - 2, 1, widthClick - 2, Height - 2);
            }
            pe.Graphics.DrawRectangle(penBorder, 0, 0, Width - 1, Height - 1);
            Point[] points = new Point[3];
            // The arrow's half-height k is a quarter of the height, capped at widthClick - 10. ds
            // centres the arrow horizontally and dmin takes the odd leftover pixel. Example:
            // widthClick 50 and Height 40 give k 10, ds 20 and dmin 0, so the left chevron runs
            // (30,10), (20,20), (30,30).
            int ds = widthClick - 10;
            int k = Height / 4;
            int dmin = 0;
            if (ds < k)
            {
                k = ds;
            }
            ds = (widthClick - k) / 2;
            dmin = widthClick - k - ds * 2;

            points[0] = new Point(widthClick - ds - dmin, Height / 2 - k);
            points[1] = new Point(ds, Height / 2);
            points[2] = new Point(widthClick - ds - dmin, Height / 2 + k);
            // An arrow turns gray once its limit is reached.
            if (Value == Minimum)
            {
                pe.Graphics.DrawLines(Pens.Gray, points);
            }
            else
            {
                pe.Graphics.DrawLines(penDraw, points);
            }
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // The text is centred in the strip between the two zones, inset 5 px at top and
            // bottom.
            pe.Graphics.DrawString(TextBeforeValue + dVal, Font, brushText, new RectangleF(widthClick, 5, Width - widthClick * 2, Height - 10), sf);
            sf.Dispose();

            if (bClickWay == 2)
            {
                pe.Graphics.FillRectangle(brushSelect, Width - widthClick, 1, widthClick - 1, Height - 2);
                pe.Graphics.DrawRectangle(penSelect, Width - widthClick, 1, widthClick - 2, Height - 3);
            }
            else
            {
                pe.Graphics.FillRectangle(brushCtrl, Width - widthClick, 1, widthClick - 1, Height - 2);
                pe.Graphics.DrawLine(penBorder, Width - widthClick, 1, Width - widthClick, Height - 1);
            }
            // Mirrors the left arrow, with the tip ds pixels in from the right edge.
            points[0] = new Point(Width - widthClick + ds + dmin, Height / 2 - k);
            points[1] = new Point(Width - ds, Height / 2);
            points[2] = new Point(Width - widthClick + ds + dmin, Height / 2 + k);
            if (Value == Maximum)
            {
                pe.Graphics.DrawLines(Pens.Gray, points);
            }
            else
            {
                pe.Graphics.DrawLines(penDraw, points);
            }
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Stops and frees the timer, then releases the brushes and pens the control
                // created.
                timer.Enabled = false;
                timer.Dispose();
                if (brushText != null) brushText.Dispose();
                brushText = null;
                if (brushCtrl != null) brushCtrl.Dispose();
                brushCtrl = null;
                if (penDraw != null) penDraw.Dispose();
                penDraw = null;
                if (penBorder != null) penBorder.Dispose();
                penBorder = null;
                if (penSelect != null) penSelect.Dispose();
                penSelect = null;
                if (brushSelect != null) brushSelect.Dispose();
                brushSelect = null;
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion
    }    
}
