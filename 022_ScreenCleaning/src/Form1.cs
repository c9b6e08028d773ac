/*
 * Runs a full-screen, topmost countdown window. The window closes after one minute, or sooner once
 * touch drags on two on-screen targets both reach their goal positions. Touch messages arrive in
 * WndProc, DecodeMessage turns them into TouchEventArgs, and they are routed to OnTouchDown,
 * OnTouchMove and OnTouchUp. Those handlers update shared fields (finger ids, drag offsets, stage
 * flags); OnPaint draws from the fields, and timer1_Tick advances the countdown text and a hint
 * animation, then repaints. OnLoad fixes the image rectangle, target positions and font size that
 * painting and hit testing depend on. The remaining classes read adapter and address records from
 * byte buffers at fixed offsets that grow with pointer size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TelmeDor;

namespace ScreenCleaning
{
    public class Form1 : Form
    {
        /// <summary>
        /// Ids of every finger currently down: added on each touch-down and removed on touch-up.
        /// When the list empties, the hint animation restarts. Duplicates can be added, and Remove
        /// drops only one of them.
        /// </summary>
        private List<int> touchIds = new List<int>();
        /// <summary>
        /// Chooses the layout: true gives the logo image with vertical and diagonal drag paths,
        /// false gives plain rectangles with horizontal drags. Only this initializer assigns it.
        /// </summary>
        bool bOnlyPng = true;
        DateTime startTime = DateTime.Now;
        /// <summary>
        /// Both values are reset in OnLoad to a one-minute window, and the tick handler counts down
        /// to endTime.
        /// </summary>
        DateTime endTime = DateTime.Now.AddMinutes(1);
        Font drawFont = new Font("Arial", 10, FontStyle.Regular);
        SolidBrush brushTimer = new SolidBrush(Color.Black);
        SolidBrush brushDraw = new SolidBrush(Color.Blue);
        Pen penFill = new Pen(Color.Green);
        /// <summary>
        /// Countdown text in mm:ss.fff form. This initial text is also what OnLoad measures to size
        /// the font.
        /// </summary>
        string strTime = "00:00.000";
        Bitmap logoImage = ScreenCleaning.Properties.Resources.VELRETOR_LOGO_2017_1024px;
        int iDfirst = -1;
        /// <summary>
        /// Touch ids holding the first and second target, or -1 when free. Stages two and three of
        /// the first target run only while iDsec is -1.
        /// </summary>
        int iDsec = -1;

        public Form1()
        {
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.None;
            this.DoubleBuffered = true;

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoClip;
            // The source rectangle is the whole image in pixels; OnLoad computes where it is
            // drawn.
            imagesource.Size = logoImage.Size;
            imagesource.Location = new Point(0, 0);
            penFill.Width = 18.0F;
            // dpiX is static, so only the first instance measures DPI, taken from a throwaway
            // 10x10 bitmap's Graphics. Every TouchEventArgs built later receives these values.
            if(dpiX == 0)
            { 
                Bitmap bbb = new Bitmap(10,10);
                Graphics graph = Graphics.FromImage(bbb);
                dpiX = graph.DpiX;
                dpiY = graph.DpiY;
                bbb.Dispose();
                graph.Dispose();
            }

            // Registers for touch input with flags 0, so the window receives the message that
            // WndProc decodes.
            WinCEAPI.RegisterTouchWindow(this.Handle, 0x0);
            this.Icon = ScreenCleaning.Properties.Resources.Screen;
        }

        /// <summary>
        /// Because this is an iterator, nothing runs until the first MoveNext. The finally block
        /// closes the touch input handle when the loop ends, when a foreach disposes the enumerator
        /// early, or when the GetTouchInputInfo failure is thrown. The low word of wParam is used
        /// as both the array size and the loop bound.
        /// </summary>
        IEnumerable<TouchEventArgs> DecodeMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam, float dpiX, float dpiY)
        {
            var inputCount = (uint)WinCEAPI.LOWORD(wParam);
            WinCEAPI.TOUCHINPUT[] inputs = new WinCEAPI.TOUCHINPUT[inputCount];
            try
            {
                if (!WinCEAPI.GetTouchInputInfo(lParam, inputCount, ref inputs))
                {
                    throw new Exception("Error calling GetTouchInputInfo API");
                }

                Control hwnd = this;

                for (int i = 0; i < inputCount; i++)
                {
                    TouchEventArgs e = new TouchEventArgs(hwnd, dpiX, dpiY, ref inputs[i]);

                    yield return e;
                }
            }
            finally
            {
                WinCEAPI.CloseTouchInputHandle(lParam);
            }
        }

        /// <summary>
        /// Touch is unregistered before the handle goes away. Any exception is swallowed so the
        /// base cleanup still runs.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            try { WinCEAPI.UnregisterTouchWindow(this.Handle); }
            catch { }
            base.OnHandleDestroyed(e);
        }
        Rectangle imagesource, imagedest;
        protected override void OnLoad(EventArgs e)
        {
            startTime = DateTime.Now;
            endTime = startTime.AddMinutes(1);
            int startx = 0, starty = 0,iDiff=0;
            // The image is centred horizontally only when the client area is wider than it;
            // otherwise startx stays 0 and the image is squeezed to the client width. Example: a
            // 1920x1080 client and a 1024x600 image give startx 448, iDiff 480 and imagedest (448,
            // 0, 1024, 600). That leaves a 480-pixel band below the image for the timer text.
            if (this.ClientSize.Width > imagesource.Width)
                startx = (this.ClientSize.Width - imagesource.Width)/2;
            if (this.ClientSize.Height > imagesource.Height)
                iDiff = (this.ClientSize.Height - imagesource.Height);
            imagedest = new Rectangle(startx, starty, this.ClientSize.Width - 2*startx, this.ClientSize.Height - iDiff);
            if (bOnlyPng)
            {
                // Target hit boxes sit at fixed pixel offsets from the image's top-left corner,
                // matching the guide lines drawn in OnPaint. Scaling the image does not move them.
                startx1 = imagedest.X + 35;
                starty1 = imagedest.Y + 340;
                startx2 = imagedest.X + 830;
                starty2 = imagedest.Y + 50;
            }
            else
            {
                // Without the image, targets are placed from the client edges: the first near the
                // top-left, the second near the bottom-right.
                startx1 = 160;
                starty1 = 40;
                startx2 = this.ClientSize.Width - 150 - 120;
                starty2 = this.ClientSize.Height - 40 - 100;
            }
            

            // The font starts at a quarter of the form height. It shrinks proportionally when the
            // measured text plus a 50-pixel margin is wider than the form. Example: height 1080
            // gives 270; a measured width of 2400 on a 1920-wide form gives 270*1920/2450, about
            // 211.6.
            float fSize = this.Height / 4.0F;
            drawFont = new Font(drawFont .Name, fSize, drawFont.Style);
            Graphics g = this.CreateGraphics();
            Region[] rr = g.MeasureCharacterRanges(strTime, drawFont, new RectangleF(0, 100, this.ClientSize.Width, this.ClientSize.Height - 200), sf);
            SizeF sfNine = g.MeasureString("9", drawFont);
            SizeF sfSplit = g.MeasureString(":",  drawFont);
            SizeF sfDraw = g.MeasureString(strTime, drawFont);
            g.Dispose();
            if (sfDraw.Width + 50 > this.Width)
            {
                fSize = fSize * this.Width / (sfDraw.Width + 50);
                drawFont = new Font(drawFont.Name, fSize, drawFont.Style);
            }

            // The label gets the same font size but stays hidden, because OnPaint draws the text
            // itself.
            labelTimer.Font = new Font(labelTimer.Font.Name, fSize, labelTimer.Font.Style);
            labelTimer.Visible = false;
            // Starting the timer begins both the countdown and the animation ticks.
            timer1.Start();

            base.OnLoad(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (e.Graphics.TextRenderingHint != System.Drawing.Text.TextRenderingHint.SingleBitPerPixel)
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
                if (bOnlyPng)
                {
                    e.Graphics.DrawImage(logoImage, imagedest, imagesource, GraphicsUnit.Pixel);
                    // The timer text fills the band below the image, centred both ways by sf.
                    e.Graphics.DrawString(strTime, drawFont, brushTimer, new RectangleF(0, imagedest.Y+imagedest.Height, this.ClientSize.Width, this.ClientSize.Height - imagedest.Y - imagedest.Height), sf);
                    // A held target is drawn as a 60-pixel disc shifted by its current clamped
                    // drag offset. The hint lines appear only while neither target is held.
                    if (bDownFirst)
                        e.Graphics.FillEllipse(brushTimer, startx1 + xmove1, starty1 + ymove1, 60, 60);
                    if (bDownSec)
                        e.Graphics.FillEllipse(brushTimer, startx2 + xmove2, starty2 + ymove2, 60, 60);
                    if (!bDownFirst && !bDownSec)
                    {
                        int ytest1 = 0;
                        int xtest = 0;
                        int xtest2 = 0;
                        int ytest2 = 0;
                        // Hint animation keyed by nrtick, which runs from -2 to 52. Ticks 0 to 12
                        // grow both vertical guides, with ytest1 = 300*n/13, reaching 276 at tick
                        // 12. Ticks 13 to 15 draw nothing. Ticks 16 to 27 regrow the left guide
                        // alone to 300. Ticks 28 to 39 extend the diagonal. Ticks 41 to 52 also
                        // grow the right-hand vertical.
                        if (nrtick >= 0 && nrtick < 13)
                        {
                            ytest1 = 300 * (nrtick) / 13;
                        }
                        else
                        if (nrtick > 15 && nrtick < 28)
                        {
                            ytest1 = 300 * (nrtick - 15) / 12;
                        }
                        else
                        if (nrtick > 27 && nrtick < 40)
                        {
                            ytest1 = 300;
                            // xtest and xtest2 shrink as the tick rises, pulling the diagonal's
                            // end toward (344,358). Tick 28 gives 288 and 274, a zero-length line
                            // at (70,70). Tick 39 gives 24 and 22, ending at (322,334).
                            xtest = 288 * (40 - nrtick) / 12;
                            xtest2 = 274 * (40 - nrtick) / 12;
                        }
                        else
                        if (nrtick > 39 && nrtick < 53)
                        {
                            ytest1 = 300;
                            ytest2 = 300 * (nrtick - 40) / 12;
                        }
                        if (nrtick >= 0 && nrtick < 13)
                        { 
                            // The right guide runs down from (858,62) along the second target's
                            // path. The left guide runs up from (67,365) along the first leg of
                            // the first target.
                            e.Graphics.DrawLine(penFill, imagedest.X + 858, imagedest.Y + 62, imagedest.X + 858, imagedest.Y + 62 + ytest1);
                            e.Graphics.DrawLine(penFill, imagedest.X + 67, imagedest.Y + 365, imagedest.X + 67, imagedest.Y + 365 - ytest1);
                        }
                        if (nrtick > 15)
                        {
                            e.Graphics.DrawLine(penFill, imagedest.X + 67, imagedest.Y + 365, imagedest.X + 67, imagedest.Y + 365 - ytest1);
                            if (nrtick > 27)
                            { 
                                e.Graphics.DrawLine(penFill, imagedest.X + 70, imagedest.Y + 70, imagedest.X + 344 - xtest2, imagedest.Y + 358 - xtest);
                            }
                            if (nrtick > 40)
                            {
                                // Third leg of the first target, going up from (347,365). At tick
                                // 41, ytest2 is 300*1/12 = 25.
                                e.Graphics.DrawLine(penFill, imagedest.X + 347, imagedest.Y + 365, imagedest.X + 347, imagedest.Y + 365 - ytest2);
                            }
                        }
                    }
                }
                else
                {
                    // Rectangles mark each target's travel direction, and the discs are 100 pixels
                    // here instead of 60.
                    e.Graphics.FillRectangle(brushDraw, startx1 - 70, starty1 + 35, 100, 30);
                    e.Graphics.FillRectangle(brushDraw, startx2 + 70, starty2 + 35, 100, 30);
                    e.Graphics.FillEllipse(brushTimer, startx1 + xmove1, starty1 + ymove1, 100, 100);
                    e.Graphics.FillEllipse(brushTimer, startx2 + xmove2, starty2 + ymove2, 100, 100);
                    e.Graphics.DrawString(strTime, drawFont, brushTimer, new RectangleF(0, 100, this.ClientSize.Width, this.ClientSize.Height - 200), sf);
                }
            }
            catch
            { 
            }
            // Reached even if drawing threw, because the catch above swallows every exception.
            base.OnPaint(e);
        }

        /// <summary>
        /// Shared centred, unclipped format, configured in the constructor.
        /// </summary>
        StringFormat sf = new StringFormat();

        protected override void WndProc(ref Message m)
        {
            bool handled = false;
            switch (m.Msg)
            {
                // A single decoded input can carry down, move and up flags together, and they are
                // handled in that order. Each one reaches the virtual handler first and then the
                // public event.
                case 0x0240:

                    foreach (var e in DecodeMessage(m.HWnd, m.Msg, m.WParam, m.LParam, dpiX, dpiY))
                    {
                        if (e.IsTouchDown)
                        {
                            bIsTouchEvent = true;
                            this.OnTouchDown(e);
                            if (this.TouchDown != null && e.IsTouchDown)
                            {
                                this.TouchDown(this, e);
                            }
                        }
                        if (e.IsTouchMove)
                        {
                            this.OnTouchMove(e);
                            if (this.TouchMove != null && e.IsTouchMove)
                            {
                                this.TouchMove(this, e);
                            }
                        }
                        if (e.IsTouchUp)
                        {
                            bIsTouchEvent = true;
                            this.OnTouchUp(e);
                            if (this.TouchUp != null && e.IsTouchUp)
                            {
                                this.TouchUp(this, e);
                            }
                        }
                    }

                    // Returning before base.WndProc skips default processing for this message; a
                    // result of 1 reports it handled.
                    handled = true;
                    m.Result = new IntPtr(1);
                    break;
            }

            if (handled)
            {
                m.Result = new IntPtr(1);
                return;
            }

            base.WndProc(ref m);
        }

        protected virtual void OnTouchUp(TouchEventArgs e)
        {
            // Lifting the finger on a target resets that target's offsets and stage flags, so an
            // interrupted drag must start over. The bWayGood flags are set again on the next
            // touch-down instead.
            if (touchIds.Contains(e.Id))
            {
                touchIds.Remove(e.Id);
            }

            if (e.Id == iDfirst)
            {
                iDfirst = -1;
                xmove1 = 0;
                ymove1 = 0;
                bReadyFirst = false;
                bDownFirst = false;
                bReadyFirst2 = false;
            }
            if (e.Id == iDsec)
            {
                iDsec = -1;
                xmove2 = 0;
                ymove2 = 0;
                bReadySec = false;
                bDownSec = false;
            }
            // With no fingers left, nrtick -2 makes the hint animation restart at tick 0 two ticks
            // later.
            if (touchIds.Count == 0)
                nrtick = -2;
        }

        protected virtual void OnTouchDown(TouchEventArgs e)
        {
            touchIds.Add(e.Id);

            // The hit test uses client coordinates, but the raw location is stored as the drag
            // origin. Only differences from it are used, so the coordinate offset cancels out.
            // Each hit box is 80x80 with exclusive edges, larger than the drawn disc. A new touch
            // inside a box takes that target over.
            Point inform = this.PointToClient(e.Location);
            if (inform.X > startx1 && inform.X < startx1 + 80 && inform.Y > starty1 && inform.Y < starty1 + 80)
            {
                iDfirst = e.Id;
                this.pointFirst = e.Location;
                bWayGood1 = true;
                bDownFirst = true;
            }
            if (inform.X > startx2 && inform.X < startx2 + 80 && inform.Y > starty2 && inform.Y < starty2 + 80)
            {
                iDsec = e.Id;
                this.pointSec = e.Location;
                bWayGood2 = true;
                bDownSec = true;
            }
        }

        protected virtual void OnTouchMove(TouchEventArgs e)
        {
            if (bOnlyPng)
            {
                if (e.Id == iDfirst)
                {
                    x1 = e.Location.X - pointFirst.X;
                    y1 = e.Location.Y - pointFirst.Y;
                    // Stages two and three run after the upward first leg succeeded and while no
                    // finger holds the second target.
                    if (bReadyFirst && iDsec < 0)
                    {
                        if (bReadyFirst2)
                        {
                            // Stage three measures x from 280 pixels right of the origin, allowing
                            // 50 pixels sideways and 25 below. Going 280 up sets bReadySec, the
                            // same flag the second target uses, so one finger tracing all three
                            // legs satisfies the closing check below. The disc is pinned at x 283,
                            // with y clamped to [-310,0].
                            x1 -= 280;
                            if (Math.Abs(x1) > 50 || y1 > 25)
                                bWayGood1 = false;
                            if (bWayGood1 && y1 <= -280)
                                bReadySec = true;
                            else
                                bReadySec = false;
                            if (y1 > 0)
                                y1 = 0;
                            if (y1 < -310)
                                y1 = -310;
                            x1 = 283;
                        }
                        else
                        {
                            // Stage two moves to stage three once the raw drag is at least 250
                            // pixels right and back at or below the starting height. The disc
                            // follows the diagonal: x is clamped to 0..275 and y = -300 +
                            // 285*x/275. So x 0 gives -300, x 100 gives -197 by integer division,
                            // and x 275 gives -15.
                            if (bWayGood1 && x1 >= 250 && y1 >= 0)
                                bReadyFirst2 = true;
                            else
                                bReadyFirst2 = false;
                            if (x1 < 0)
                                x1 = 0;
                            if (x1 > 275)
                                x1 = 275;
                            y1 = -300 + 285* x1 / 275;
                            if (y1 > 0)
                                y1 = 0;
                            if (y1 < -295)
                                y1 = -295;
                        }
                        xmove1 = x1;
                    }
                    else
                    {
                        // Stage one is an upward drag, at most 25 pixels sideways and never more
                        // than 5 below the start. Reaching 280 up sets bReadyFirst; y is clamped
                        // to [-300,0] for drawing only.
                        if (Math.Abs(x1) > 25 || y1 > 5)
                            bWayGood1 = false;
                        if (bWayGood1 && y1 <= -280)
                            bReadyFirst = true;
                        else
                            bReadyFirst = false;
                        if (y1 > 0)
                            y1 = 0;
                        if (y1 < -300)
                            y1 = -300;
                    }
                    ymove1 = y1;
                }
                if (e.Id == iDsec)
                {
                    x2 = e.Location.X - pointSec.X;
                    y2 = e.Location.Y - pointSec.Y;
                    // The second target is a straight downward drag, at most 25 sideways and 5
                    // above the start. Reaching 280 down sets bReadySec, and y is clamped to
                    // [0,300].
                    if (Math.Abs(x2) > 25 || y2 < -5)
                        bWayGood2 = false;
                    if (bWayGood2 && y2 >= 280)
                        bReadySec = true;
                    else
                        bReadySec = false;
                    if (y2 < 0)
                        y2 = 0;
                    if (y2 > 300)
                        y2 = 300;
                    ymove2 = y2;
                }
            }
            else
            {
                // This layout uses horizontal drags of 80 pixels: the first target to the left and
                // the second to the right, with a 15-pixel vertical tolerance.
                if (e.Id == iDfirst)
                {
                    x1 = e.Location.X - pointFirst.X;
                    y1 = e.Location.Y - pointFirst.Y;
                    if (Math.Abs(y1) > 15 || x1 > 5)
                        bWayGood1 = false;
                    if (bWayGood1 && x1 <= -80)
                        bReadyFirst = true;
                    else
                        bReadyFirst = false;
                    if (x1 > 0)
                        x1 = 0;
                    if (x1 < -120)
                        x1 = -120;
                    xmove1 = x1;
                }
                if (e.Id == iDsec)
                {
                    x2 = e.Location.X - pointSec.X;
                    y2 = e.Location.Y - pointSec.Y;
                    if (Math.Abs(y2) > 15 || x2 < -5)
                        bWayGood2 = false;
                    if (bWayGood2 && x2 >= 80)
                        bReadySec = true;
                    else
                        bReadySec = false;
                    if (x2 < 0)
                        x2 = 0;
                    if (x2 > 120)
                        x2 = 120;
                    xmove2 = x2;
                }
            }
            // The tick handler makes the same check, so the form closes on whichever path sees
            // both flags first.
            if (bReadyFirst && bReadySec)
            {
                timer1.Stop();
                this.Close();
            }
        }

        public event EventHandler<TouchEventArgs> TouchDown;

        public event EventHandler<TouchEventArgs> TouchUp;

        public event EventHandler<TouchEventArgs> TouchMove;

        /// <summary>
        /// Animation step, reset to -2 when it passes 52 and when every finger lifts.
        /// </summary>
        private int nrtick = 0;
        private bool bIsTouchEvent = false;
        private bool bDownFirst = false;
        private bool bDownSec = false;
        private volatile bool bReadyFirst = false;
        private volatile bool bReadySec = false;
        private volatile bool bReadyFirst2 = false;
        /// <summary>
        /// Cleared as soon as a drag strays outside its corridor, and set again only by a new
        /// touch-down on the target. A strayed drag therefore cannot complete.
        /// </summary>
        private bool bWayGood1 = false;
        private bool bWayGood2 = false;
        /// <summary>
        /// Touch location at touch-down; every drag offset is measured from it.
        /// </summary>
        private Point pointFirst;
        private Point pointSec;
        /// <summary>
        /// Clamped offsets added to the target positions when drawing.
        /// </summary>
        int xmove1 = 0, xmove2 = 0;
        int ymove1 = 0, ymove2 = 0;
        int x1,x2;
        int y1,y2;
        int startx1 = 0,starty1 = 0 ,startx2 = 0,starty2 =0;
        static float dpiX, dpiY;
        void label1_Click(object sender, EventArgs e)
        {

        }

        void timer1_Tick(object sender, EventArgs e)
        {
            // With no Interval set, the Windows Forms default of 100 ms applies, so one animation
            // cycle of 55 steps lasts about 5.5 seconds.
            nrtick++;
            if (nrtick > 52)
                nrtick = -2;
            DateTime timeNow = DateTime.Now;
            // Remaining time from the tick difference; for example, 42.5 seconds left gives
            // "00:42.500". After endTime the parts turn negative, but the check below closes the
            // form on that same tick.
            TimeSpan tS = new TimeSpan(endTime.Ticks - timeNow.Ticks);
            strTime = tS.Minutes.ToString().PadLeft(2,'0')+":"+tS.Seconds.ToString().PadLeft(2,'0')+"."+tS.Milliseconds.ToString("D3");
            labelTimer.Text = strTime;
            this.Invalidate();
            if (timeNow >= endTime || (bReadyFirst && bReadySec))
            {
                timer1.Stop();
                this.Close();
            }
        }

        private IContainer components = null;
        private Label labelTimer;
        private Timer timer1;

        /// <summary>
        /// Besides the designer container, the logo bitmap held for the form's lifetime is disposed
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && logoImage != null)
                logoImage.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Borderless, maximized, topmost window with no control box and no taskbar entry; timer1
        /// has no Interval set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelTimer = new Label();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // labelTimer
            // 
            this.labelTimer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelTimer.Font = new Font("Microsoft Sans Serif", 72F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.labelTimer.Location = new Point(0, 150);
            this.labelTimer.Name = "labelTimer";
            this.labelTimer.Size = new Size(890, 128);
            this.labelTimer.TabIndex = 0;
            this.labelTimer.Text = "10:00:00";
            this.labelTimer.TextAlign = ContentAlignment.MiddleCenter;
            this.labelTimer.Click += new EventHandler(this.label1_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(892, 443);
            this.ControlBox = false;
            this.Controls.Add(this.labelTimer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.Text = "Form1";
            this.TopMost = true;
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
    }
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Returns once Form1 closes, either from the countdown or from a completed gesture.
            Application.Run(new Form1());
        }
    }

    /// <summary>
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/iphlp/iphlp/ip_adapter_info.asp
    /// </summary>
    public class IP_ADAPTER_INFO : SelfMarshalledStruct
    {
        /// <summary>
        /// offs is 4 when pointers are 8 bytes and 0 otherwise. Each pointer field grows by offs
        /// and shifts every field after it.
        /// </summary>
        static int offs=(Marshal.SizeOf(typeof(IntPtr))==8?4:0);
        /// <summary>
        /// Buffer length equals the end of LeaseExpires in each layout: 636+4 = 640 on 32-bit and
        /// 636+56+4 = 696 on 64-bit.
        /// </summary>
        static int maxlength=(Marshal.SizeOf(typeof(IntPtr))==8?696:640);
        public IP_ADAPTER_INFO(): base(maxlength)
        {
        }
        public IP_ADAPTER_INFO(byte[] data, int offset) : base(data, offset)
        {
        }

        /// <summary>
        /// Copies maxlength bytes from native memory at pData+offset, which must point at readable
        /// memory of at least that length.
        /// </summary>
        public IP_ADAPTER_INFO(IntPtr pData, int offset) : base(maxlength)
        {
            if (Marshal.SizeOf(typeof(IntPtr))==8)
                Marshal.Copy(new IntPtr(pData.ToInt64()+offset), data, 0, maxlength);
            else
                Marshal.Copy(new IntPtr(pData.ToInt32()+offset), data, 0, maxlength);
        }

        /// <summary>
        /// The pointer at offset 0 links records; zero ends the list. Otherwise the next record is
        /// copied from that address, so the native list must still be allocated while it is walked.
        /// </summary>
        public IP_ADAPTER_INFO Next
        {
            get
            {
                if (Marshal.SizeOf(typeof(IntPtr))==8)
                {
                    if (GetInt64(0)==0) return null;
                    return new IP_ADAPTER_INFO(new IntPtr(GetInt64(0)), 0);
                }
                else
                {
                    if (GetInt32(0)==0) return null;
                    return new IP_ADAPTER_INFO(new IntPtr(GetInt32(0)), 0);
                }
            }
        }
        public uint ComboIndex
        {
            get { return GetUInt32(4+offs); }
            set
            { Set(typeof(UInt32), 4+offs, value); }
        }

        public string AdapterName
        {
            // AdapterName holds 260 bytes from 8+offs and Description 132 bytes from 268+offs.
            // Each ends exactly where the next field begins, at 268 and 400.
            get { return GetStringAscii(8+offs, 260); }
            set
            { Set(typeof(string), 8+offs, value); }
        }

        public string Description
        {
            get { return GetStringAscii(268+offs, 132); }
            set
            { Set(typeof(string), 268+offs, value); }
        }

        public uint AddressLength
        {
            get { return GetUInt32(400+offs); }
            set
            { Set(typeof(UInt32), 400+offs, value); }
        }

        public byte[] Address
        {
            // The slice length is read from AddressLength.
            get { return GetSlice(404+offs, (int)AddressLength); }
        }

        public uint Index
        {
            get { return GetUInt32(412+offs); }
            set
            { Set(typeof(UInt32), 412+offs, value); }
        }

        public uint Type
        {
            get { return GetUInt32(416+offs); }
            set
            { Set(typeof(UInt32), 416+offs, value); }
        }

        public uint DhcpEnabled
        {
            get { return GetUInt32(420+offs); }
            set
            { Set(typeof(UInt32), 420+offs, value); }
        }

        public IP_ADDR_STRING CurrentIpAddress
        {
            get
            {
                // A pointer field, read as 8 or 4 bytes depending on pointer size; a zero pointer
                // yields null.
                IntPtr p=(Marshal.SizeOf(typeof(IntPtr))==8)?new IntPtr(GetInt64(424+offs*2)):new IntPtr(GetInt32(424+offs*2));
                if (p==IntPtr.Zero) return null;
                return new IP_ADDR_STRING(p, 0);
            }
        }

        public IP_ADDR_STRING IpAddressList
        {
            // Embedded address records follow one another, each 40+2*offs bytes long. Their
            // offsets therefore step by 40 and the offs multiplier by 2: 428+3offs, 468+5offs,
            // 508+7offs.
            get
            { return new IP_ADDR_STRING(data, 428+offs*3); }
        }

        public IP_ADDR_STRING GatewayList
        {
            get
            { return new IP_ADDR_STRING(data, 468+offs*5); }
        }

        public IP_ADDR_STRING DhcpServer
        {
            get
            { return new IP_ADDR_STRING(data, 508+offs*7); }
        }

        public int HaveWins
        {
            get { return GetInt32(548+offs*9); }
            set
            { Set(typeof(Int32), 548+offs*9, value); }
        }

        public IP_ADDR_STRING PrimaryWinsServer
        {
            // HaveWins ends at 552+9offs, so on 64-bit this leaves a 4-byte gap before the record.
            get
            { return new IP_ADDR_STRING(data, 552+offs*10); }
        }

        public IP_ADDR_STRING SecondaryWinsServer
        {
            get
            { return new IP_ADDR_STRING(data, 592+offs*12); }
        }

        public uint LeaseObtained
        {
            // Both lease fields follow the second WINS record: 592+12offs+40+2offs = 632+14offs.
            get { return GetUInt32(632+offs*14); }
            set
            { Set(typeof(UInt32), 632+offs*14, value); }
        }

        public uint LeaseExpires
        {
            get { return GetUInt32(636+offs*14); }
            set
            { Set(typeof(UInt32), 636+offs*14, value); }
        }
    }


    /// <summary>
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/iphlp/iphlp/ip_addr_string.asp?frame=true
    /// </summary>
    public class IP_ADDR_STRING : SelfMarshalledStruct
    {
        /// <summary>
        /// Record size is 40+2*offs: 40 bytes on 32-bit, 48 on 64-bit.
        /// </summary>
        static int offs=(Marshal.SizeOf(typeof(IntPtr))==8?4:0);
        public IP_ADDR_STRING()
            : base(40+offs*2)
        {
        }

        public IP_ADDR_STRING(byte[] data, int offset)
            : base(data, offset)
        {
        }

        /// <summary>
        /// Copies one record's bytes from native memory at pData+offset.
        /// </summary>
        public IP_ADDR_STRING(IntPtr pData, int offset) : base(40+offs*2)
        {
            if (Marshal.SizeOf(typeof(IntPtr))==8)
                Marshal.Copy(new IntPtr(pData.ToInt64()+offset), data, 0, 40+offs*2);
            else
                Marshal.Copy(new IntPtr(pData.ToInt32()+offset), data, 0, 40+offs*2);
        }

        public IP_ADDR_STRING Next
        {
            get
            {
                if (Marshal.SizeOf(typeof(IntPtr))==8)
                {
                    if (GetInt64(0)==0) return null;
                    return new IP_ADDR_STRING(new IntPtr(GetInt64(0)), 0);
                }
                else
                {
                    if (GetInt32(0)==0) return null;
                    return new IP_ADDR_STRING(new IntPtr(GetInt32(0)), 0);
                }
            }
        }

        public IP_ADDRESS_STRING IpAddress
        {
            // The two 16-byte strings sit right after the Next pointer, at 4+offs and 20+offs.
            // baseOffset is added so the position counts from this record's start within data.
            get { return new IP_ADDRESS_STRING(data, 4+offs+baseOffset); }
        }

        public IP_ADDRESS_STRING IpMask
        {
            get { return new IP_ADDRESS_STRING(data, 20+offs+baseOffset); }
        }

        public uint Context
        {
            // Context follows the two strings, at 4+offs+32.
            get { return GetUInt32(36+offs); }
            set
            { Set(typeof(UInt32), 36+offs, value); }
        }
    }

    /// <summary>
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/iphlp/iphlp/ip_address_string.asp?frame=true
    /// </summary>
    public class IP_ADDRESS_STRING : SelfMarshalledStruct
    {
        public IP_ADDRESS_STRING():base(16)
        {
        }

        public IP_ADDRESS_STRING(byte[] data, int offset) : base(data, offset)
        {
        }

        public IP_ADDRESS_STRING(IntPtr pData, int offset)
            : base(16)
        {
            if (Marshal.SizeOf(typeof(IntPtr))==8)
                Marshal.Copy(new IntPtr(pData.ToInt64()+offset), data, 0, 16);
            else
                Marshal.Copy(new IntPtr(pData.ToInt32()+offset), data, 0, 16);
        }

        public string String
        {
            // At most 15 ASCII characters are read, the length of the longest dotted IPv4 text,
            // leaving the 16th byte for the terminator.
            get { return GetStringAscii(0, 15); }
            set
            { Set(typeof(string), 0, value); }
        }
    }
}
