/*
 * Draws a sampled digital signal as a square-wave trace into an offscreen bitmap, then copies that
 * bitmap to the screen. DrawSignal reorders the caller's circular sample buffer so the trigger
 * sample sits at the middle index. OnPaint walks the samples visible from StartPos and turns each
 * pair of neighbouring values into a flat, rising or falling cell, which DrawDigit draws. The
 * trigger sample and the RedLine sample get extra vertical markers, and setting RedLine reports
 * that sample's value through DisplayRedDigit. New blanks the display until the next DrawSignal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ServiceApps
{
    public class DigitalSignalCtrl : UserControl
    {
        bool[] Values;
        int TriggerPosition;
        /// <summary>
        /// Shape of one cell: flat low, rising edge, flat high, or falling edge.
        /// </summary>
        enum DigitSignEnum
        {
            Zero,
            Up,//0..1
            One,
            Down
        };

        /// <summary>
        /// Offscreen buffer matching the control's size. OnResize recreates it so OnPaint draws
        /// into a full-size image.
        /// </summary>
        private Bitmap bitmapBuffer = null;
        private Graphics graphicsBuffer = null;

        /// <summary>
        /// Width and height of one sample cell in pixels. The width must stay above 0, because
        /// OnPaint divides by it.
        /// </summary>
        private int fxSizeOfOneDigit = 7;
        private int fySizeOfOneDigit = 7;
        /// <summary>
        /// fRedLine is a sample index into Values. fStartPos is a horizontal pixel offset that
        /// OnPaint turns into a sample index.
        /// </summary>
        private int fRedLine = 0;
        private int fStartPos = 0;

        Pen scopePen = new Pen(Color.White);
        Pen truePen = new Pen(Color.Yellow);
        Pen redPen = new Pen(CalraDor.Display.ColorError);
        Pen trigPen = new Pen(Color.Yellow);

        public int RedLine
        {
            get
            {
                return fRedLine;
            }
            set
            {
                // Once a signal is drawn, the value must be a valid index into Values, because
                // that sample is read for DisplayRedDigit after the repaint.
                fRedLine = value;
                Refresh();
                if (DisplayRedDigit != null && Values != null)
                {
                    DisplayRedDigit(Values[fRedLine]);
                }
            }
        }

        public int StartPos
        {
            get
            {
                return fStartPos;
            }
            set
            {
                fStartPos = value;
                Refresh();
            }
        }

        public int xSizeOfOneDigit
        {
            get
            {
                return fxSizeOfOneDigit;
            }
            set
            {
                fxSizeOfOneDigit = value;
                Refresh();
            }
        }
        public int ySizeOfOneDigit
        {
            get
            {
                return fySizeOfOneDigit;
            }
            set
            {
                fySizeOfOneDigit = value;
                Refresh();
            }
        }
        public Color ScopeColor
        {
            get
            {
                return scopePen.Color;
            }
            set
            {
                // The new pen is stored before the old one is disposed, so scopePen never refers
                // to a disposed pen.
                Pen oldScopePen = scopePen;
                scopePen = new Pen(value);
                if (oldScopePen != null)
                {
                    oldScopePen.Dispose();
                }
                Refresh();
            }
        }
        public Color TrigColor
        {
            get
            {
                return trigPen.Color;
            }
            set
            {
                Pen oldTrigPen = trigPen;
                trigPen = new Pen(value);
                if (oldTrigPen != null)
                {
                    oldTrigPen.Dispose();
                }
                Refresh();
            }
        }

        public DigitalSignalCtrl()
        {
            if (bitmapBuffer != null)
            {
                bitmapBuffer.Dispose();
            }
            // Created at the size the control has during construction; OnResize replaces it
            // whenever the size changes.
            bitmapBuffer = new Bitmap(Bounds.Width, Bounds.Height);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
        }

        protected override void OnResize(EventArgs e)
        {
            if (bitmapBuffer != null)
            {
                bitmapBuffer.Dispose();
            }
            if (graphicsBuffer != null)
            {
                graphicsBuffer.Dispose();
            }

            bitmapBuffer = new Bitmap(this.Bounds.Width, this.Bounds.Height);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            base.OnResize(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (bitmapBuffer != null)
                {
                    bitmapBuffer.Dispose();
                }
                if (graphicsBuffer != null)
                {
                    graphicsBuffer.Dispose();
                }

                if (scopePen != null)
                {
                    scopePen.Dispose();
                }
                if (truePen != null)
                {
                    truePen.Dispose();
                }
                if (redPen != null)
                {
                    redPen.Dispose();
                }
                if (trigPen != null)
                {
                    trigPen.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private int xMiddle
        {
            get
            {
                // Integer half of the cell width, where edges and markers are drawn: 7 gives 3.
                return fxSizeOfOneDigit / 2;
            }
        }

        private bool bNew = false;
        public void New()
        {
            // While bNew is set, OnPaint clears the buffer and returns without copying it to the
            // screen. DrawSignal clears the flag.
            bNew = true;
            Refresh();
        }



        public delegate void delTriggerValueChanged(int val);
        public event delTriggerValueChanged TriggerValueChanged;
        public void DrawSignal(bool[] iValues, int iTriggerPosition)
        {
            // Copies the samples rotated so that iValues[iTriggerPosition] lands at the middle:
            // Values[(n/2 + k) % n] = iValues[(iTriggerPosition + k) % n]. iTriggerPosition must
            // lie in 0 to n-1. Example with n = 8 and trigger 5: Values[4] = iValues[5], Values[7]
            // = iValues[0] and Values[3] = iValues[4].
            Values = new bool[iValues.Length];
            int i = iValues.Length / 2;
            int j = iTriggerPosition;
            for (int k = 0; k < iValues.Length; k++)
            {
                Values[i] = iValues[j];
                i++;
                if (i == iValues.Length)
                {
                    i = 0;
                }
                j++;
                if (j == iValues.Length)
                {
                    j = 0;
                }
            }

            int lastTriggerPosition = TriggerPosition;
            // After rotation the trigger is always at n / 2, so TriggerValueChanged fires only
            // when that middle index changes, which needs a different sample count. The first call
            // with 8 samples reports 4, and later calls with 8 samples report nothing.
            TriggerPosition = iValues.Length / 2;

            if (TriggerValueChanged != null && lastTriggerPosition != TriggerPosition)
            {
                TriggerValueChanged(TriggerPosition);
            }

            bNew = false;
            Refresh();
        }


        private void DrawDigit(DigitSignEnum d, bool IsTrig, Point loc, bool bRedLine)
        {
            // Every cell starts with a two-pixel mark in truePen at its top-left corner.
            graphicsBuffer.DrawLine(truePen, loc.X, loc.Y, loc.X + 1, loc.Y);
            if (IsTrig)
            {
                graphicsBuffer.DrawLine(trigPen, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1, loc.X + xMiddle, loc.Y);
            }
            switch (d)
            {
                case DigitSignEnum.Up:
                    // Rising cell at the default 7 by 7, relative to loc: low from x 0 to 3 at y
                    // 6, a vertical line at x 3, then high from x 3 to 6 at y 0.
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y + fySizeOfOneDigit - 1, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1, loc.X + xMiddle, loc.Y);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y, loc.X + fxSizeOfOneDigit - 1, loc.Y);
                    break;
                case DigitSignEnum.Down:
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y, loc.X + xMiddle, loc.Y);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1);
                    graphicsBuffer.DrawLine(scopePen, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1, loc.X + fxSizeOfOneDigit - 1, loc.Y + fySizeOfOneDigit - 1);
                    break;
                case DigitSignEnum.One:
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y, loc.X + fxSizeOfOneDigit - 1, loc.Y);
                    break;
                case DigitSignEnum.Zero:
                    graphicsBuffer.DrawLine(scopePen, loc.X, loc.Y + fySizeOfOneDigit - 1, loc.X + fxSizeOfOneDigit - 1, loc.Y + fySizeOfOneDigit - 1);
                    break;
            }

            // The red marker is drawn after the trace, so it stays on top of it.
            if (bRedLine)
            {
                graphicsBuffer.DrawLine(redPen, loc.X + xMiddle, loc.Y, loc.X + xMiddle, loc.Y + fySizeOfOneDigit - 1);
            }
        }

        public delegate void DisplayRedDigitDelegate(bool value);
        public event DisplayRedDigitDelegate DisplayRedDigit;

        protected override void OnPaint(PaintEventArgs e)
        {
            // The buffer is cleared on every paint. With bNew set, nothing is copied to the screen
            // and base.OnPaint is not called.
            graphicsBuffer.Clear(this.BackColor);
            if (bNew)
            {
                return;
            }
            if (Values != null)
            {
                DigitSignEnum lastDigitSignEnum = DigitSignEnum.Zero;
                Point cp = new Point(0, 0);
                // StartPos is in pixels. With cells 7 wide, StartPos 70 starts at sample 10, and a
                // 700-pixel-wide control shows samples 10 to 109, or fewer if Values ends first.
                int startDigit = (fStartPos / xSizeOfOneDigit);
                DigitSignEnum thisDigitSignEnum = DigitSignEnum.Zero;
                for (int i = startDigit; i < startDigit + this.Size.Width / xSizeOfOneDigit; i++)
                {
                    if (i > Values.Length - 1)
                    {
                        break;
                    }
                    thisDigitSignEnum = DigitSignEnum.Zero;
                    // The first visible sample has no predecessor on screen, so it is drawn flat
                    // at its own level rather than as an edge.
                    if (i == startDigit)
                    {
                        if (Values[i])
                        {
                            thisDigitSignEnum = DigitSignEnum.One;
                        }
                        else
                        {
                            thisDigitSignEnum = DigitSignEnum.Zero;
                        }
                    }
                    else
                    {
                        // The previous cell's end level decides the shape: after Zero or Down a
                        // true sample rises, and after Up or One a false sample falls.
                        switch (lastDigitSignEnum)
                        {
                            case DigitSignEnum.Zero:
                            case DigitSignEnum.Down:
                                if (Values[i])
                                {
                                    thisDigitSignEnum = DigitSignEnum.Up;
                                }
                                else
                                {
                                    thisDigitSignEnum = DigitSignEnum.Zero;
                                }
                                break;
                            case DigitSignEnum.Up:
                            case DigitSignEnum.One:
                                if (Values[i])
                                {
                                    thisDigitSignEnum = DigitSignEnum.One;
                                }
                                else
                                {
                                    thisDigitSignEnum = DigitSignEnum.Down;
                                }
                                break;
                        }
                    }
                    // TriggerPosition and fRedLine are compared with the absolute sample index, so
                    // both markers scroll with the trace.
                    DrawDigit(thisDigitSignEnum, i == TriggerPosition, cp, i == fRedLine);
                    cp.X += fxSizeOfOneDigit;
                    lastDigitSignEnum = thisDigitSignEnum;
                }
                // The whole trace is drawn offscreen first and reaches the screen in this one
                // call.
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }

            base.OnPaint(e);
        }
    }
}
