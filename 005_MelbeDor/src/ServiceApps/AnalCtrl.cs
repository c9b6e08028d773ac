/*
 * Draws logic-analyzer traces as a scrolling strip chart on a background thread and shows them in
 * a WinForms control. A worker thread runs DoPainting, which loops through the Wait, Paint and
 * Resize states. In Paint it pulls samples from Direct.Service.LogicAnalyzer in chunks of up to
 * 250 through drawSign, plots each used line pixel by pixel into an off-screen bitmap, and then
 * marshals Refresh to the UI thread, where OnPaint copies the bitmap to the screen. The bitmap,
 * the state, the offset and the scale fields are shared by both threads and guarded by one Mutex,
 * while an AutoResetEvent wakes the worker when it idles in Wait. A vertical marker and one Label
 * per line show the 0/1 level of the sample under the marker, and a mouse drag reports its
 * horizontal pixel distance through SetScrollValue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Drawing.Imaging;
using AlnoTo;
using Direct = AlnoTo.Direct;


namespace ServiceApps
{
    internal class AnalCtrl : Control
    {
        #region Event items
        /// <summary>
        /// Guards the fields shared with the painting thread (state, offsets, scale and the
        /// off-screen bitmap); a Mutex may be taken again by the thread that already holds it.
        /// </summary>
        private Mutex mut = new Mutex();
        /// <summary>
        /// Modes of the painting loop: Wait idles or advances the view, Paint draws the next chunk
        /// of columns, Resize rebuilds the bitmap for a new client size.
        /// </summary>
        private enum States {
            Wait,
            Paint,
            Resize
        }
        #endregion

        #region Funcitons
        /// <summary>
        /// Raised from OnMouseUp with the horizontal pixel distance of a drag, positive when the
        /// mouse moved right.
        /// </summary>
        public event delSetScrollVal SetScrollValue;
        public delegate void delSetScrollVal(int value);
        #endregion


        #region Properties
        public bool MarkerVertical_IsVisible
        {
            get
            {
                return this.markVert.IsVisible;
            }
            set
            {
                this.markVert.IsVisible = value;
                if (value == true)
                {
                    // Placing the marker at -fOffset makes markerRefresh read sample (fOffset +
                    // trigger time) modulo the buffer size, which is the first sample of the
                    // current view.
                    this.markVert.Position = -this.fOffset;
                    markerRefresh();
                }
                else
                {
                    markerRem();
                }
                this.Refresh();
            }
        }
        public double MarkerVertical_Position
        {
            get
            {
                return this.markVert.Position;
            }
            set
            {
                this.markVert.Position = value;
                // The labels are updated at once from the new position, and Refresh then repaints
                // the marker.
                markerRefresh();
                this.Refresh();
            }
        }

        public int NrOfLines
        {
            get
            {
                return this.fNrOfLines;
            }
            set
            {
                // Rebuilds the per-line objects: old labels are detached from Controls before the
                // array is replaced, then one fresh hidden label per line is created and added. A
                // negative count throws when the arrays are allocated.
                this.fNrOfLines = value;
                lines = new NewAnalLine[this.fNrOfLines];
                for (int i = 0; i < this.mtext.Length; i++)
                {
                    this.Controls.Remove(this.mtext[i]);
                }
                this.mtext = new Label[this.fNrOfLines];
                InitLines();
                InitLabels();
                for (int i = 0; i < this.mtext.Length; i++)
                {
                    this.Controls.Add(this.mtext[i]);
                }
            }
        }

        /// <summary>
        /// Creates one hidden magenta-on-black label per line, each showing 0 until markerRefresh
        /// sets its level.
        /// </summary>
        private void InitLabels()
        {
            for (int i = 0; i < this.fNrOfLines; i++)
            {
                this.mtext[i] = new Label();
                this.mtext[i].BackColor = Color.Black;

                this.mtext[i].ForeColor = Color.Magenta;
                this.mtext[i].Location = new Point(0, (int)((float)(i + 0.5) * this.fLead - this.YUnit - 1.5) + this.yOffsetMain);
                this.mtext[i].Width = 10;
                this.mtext[i].Font = this.analFont;
                this.mtext[i].Text = "0";
                this.mtext[i].Visible = false;
            }
        }

        /// <summary>
        /// Resets every label to its initial look and position and hides it, as InitLabels does but
        /// keeping the text; any exception is swallowed.
        /// </summary>
        public void MarkerLabelColor()
        {
            try
            {
                for (int i = 0; i < this.fNrOfLines; i++)
                {
                    this.mtext[i].BackColor = Color.Black;

                    this.mtext[i].ForeColor = Color.Magenta;
                    this.mtext[i].Location = new Point(0, (int)((float)(i + 0.5) * this.fLead - this.YUnit - 1.5) + this.yOffsetMain);
                    this.mtext[i].Width = 10;
                    this.mtext[i].Font = this.analFont;
                    this.mtext[i].Visible = false;
                }
            }
            catch
            {
            }
        }


        private void markerRefresh()
        { 
            // The sample index is (-marker position + trigger time) modulo the buffer size; for
            // example, position -120, trigger time 4000 and a 4096-sample buffer read sample 4120
            // % 4096 = 24. Bit i of that sample is line i's level.
            int data = Direct.Service.LogicAnalyzer.GetAnalData((Convert.ToInt32(-this.markVert.Position) + Direct.Service.LogicAnalyzer.GetAnalTrigTime()) % this.SizeOfAnalPuff);
            for (int i = 0; i < this.fNrOfLines; i++)
            {
                // Only lines the analyzer reports as in use get a visible label; the others are
                // hidden.
                if (Direct.Service.LogicAnalyzer.GetAnalUsed(i))
                {
                    this.mtext[i].Visible = true;
                    if (Convert.ToBoolean(data & (1 << i)))
                    {
                        this.mtext[i].Text = "1";
                    }
                    else
                    {
                        this.mtext[i].Text = "0";
                    }
                }
                else
                {
                    this.mtext[i].Visible = false;
                }
            }
            
        }

        /// <summary>
        /// Hides all labels without changing their text.
        /// </summary>
        private void markerRem()
        {
            for (int i = 0; i < this.mtext.Length; i++)
            {
                this.mtext[i].Visible = false;
            }
        }

        private void InitLines()
        {
            for (int i = 0; i < this.fNrOfLines; i++)
            {
                this.lines[i] = new NewAnalLine();
            }
        }
                
		/// <summary>
		/// Height in pixels between a line's low and high level.
		/// </summary>
		private int fYUnit = 10;
		/// <summary>
		/// Width in pixels of one sample column; NumberOfDigitsY divides by it, so it must not be
		/// zero.
		/// </summary>
		private int fXUnit = 1;
        /// <summary>
        /// Vertical distance in pixels between the baselines of consecutive lines.
        /// </summary>
        private int fLead = 30;
        /// <summary>
        /// Top margin in pixels added to every line's y position.
        /// </summary>
        private int yOffsetMain = 20;

        NewAnalLine[] lines = new NewAnalLine[1];
        private int fNrOfLines = 1;
        private Label[] mtext = new Label[1];

        /// <summary>
        /// Magenta vertical marker; its Position is a negated sample offset, as markerRefresh reads
        /// it.
        /// </summary>
        Marker markVert = new Marker(Color.Magenta, true);


        private delegate void RefreshDelegate();

        /// <summary>
        /// Wakes the painting thread when it blocks in the Wait state; set by ClearScreen and
        /// KillThread.
        /// </summary>
        private AutoResetEvent RefreshEvent = new AutoResetEvent(false);

        
        private Pen WhitePen = new Pen(Color.White);
        private Pen YellowPen = new Pen(Color.Yellow);
        /// <summary>
        /// Pen for the center line, drawn on every fresh bitmap.
        /// </summary>
        private Pen RedPen = new Pen(CalraDor.Display.ColorError);

        private Color wh = Color.White;
        /// <summary>
        /// Client size captured in OnResize; the painting thread sizes its bitmap from this value
        /// rather than reading ClientSize itself.
        /// </summary>
        private Size PaintSize = new Size(0,0);

        private Font analFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);



        private SolidBrush WhiteBrush = new SolidBrush(Color.White);

        /// <summary>
        /// Off-screen image drawn by the painting thread and copied to the screen in OnPaint; it is
        /// replaced on resize and whenever a full screen has been drawn, each time under mut.
        /// </summary>
        Bitmap m_BmpOffScreen =null;

        private Thread PaintThread;
        private bool fKillThread;

        AnalCtrl.States State;
        /// <summary>
        /// Number of samples fetched from the analyzer per call in drawSign; analTmpData is the
        /// reused buffer for one such chunk.
        /// </summary>
        private const int MultiBuffSize = 250;
        private int[] analTmpData = new int[MultiBuffSize];
        private bool bMouseDown;
        private int MouseX;
        /// <summary>
        /// Capacity of the analyzer's sample buffer, read once at construction; sample indexes wrap
        /// modulo this value.
        /// </summary>
        private int SizeOfAnalPuff;
        /// <summary>
        /// Sample offset of the left edge of the current view within the buffer; in continuous mode
        /// it advances by one screen width per full screen.
        /// </summary>
        private int fOffset;
        /// <summary>
        /// Set only in OnHandleCreated.
        /// </summary>
        private bool bCreate;
        private bool bFirstRun;
        /// <summary>
        /// True while the view follows incoming data; cleared once a trigger has filled the screen.
        /// </summary>
        private bool drawCont;
        /// <summary>
        /// Stops ClearScreen from signalling again until the painting thread has consumed the last
        /// signal.
        /// </summary>
        private bool clrRdy;

        /// <summary>
        /// Creates the painting thread but starts it only when bCreate is already set; bCreate is
        /// set only in OnHandleCreated, which also starts the thread.
        /// </summary>
        public AnalCtrl()
        {
            this.InitLines();
            try
            {
                this.SizeOfAnalPuff = Direct.Service.LogicAnalyzer.GetSizeOfAnalPuff();
                this.fKillThread = false;
                this.PaintThread = new Thread(new ThreadStart(DoPainting));
                this.PaintThread.Priority = ThreadPriority.BelowNormal;
                this.PaintThread.Name = "PaintAnalThread";
                this.bFirstRun = true;

                if (this.bCreate)
                {
                    this.PaintThread.Start();
                }
              
            }
            catch (Exception e1)
            {
                // Any failure, for example from the analyzer query, is reported as a message with
                // the exception text and stack trace instead of being thrown.
                string tmp1 = TelmeDor.Config.GetMemoryException(e1);
                tmp1 = tmp1 + " - " + e1.StackTrace;
                TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "AnalCtrl(): " + tmp1);

            }
        }
             
        /// <summary>
        /// The thread is stopped first so it no longer draws with the pens, brush, font or bitmap
        /// that are disposed next.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.KillThread();
                if (this.m_BmpOffScreen != null)
                {
                    this.m_BmpOffScreen.Dispose();
                }
                if (this.WhitePen != null)
                {
                    this.WhitePen.Dispose();
                }
                if (this.YellowPen != null)
                {
                    this.YellowPen.Dispose();
                }
                if (this.RedPen != null)
                {
                    this.RedPen.Dispose();
                }
                if (this.WhiteBrush != null)
                {
                    this.WhiteBrush.Dispose();
                }
                if (this.analFont != null)
                {
                    this.analFont.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The accessors of Offset, YUnit, XUnit and Lead take mut because the painting thread
        /// reads these fields while drawing.
        /// </summary>
        public int Offset
        {
            get
            {
                this.mut.WaitOne();
                int tmp1 = this.fOffset;
                this.mut.ReleaseMutex();
                return tmp1;
            }
            set
            {
                this.mut.WaitOne();
                this.fOffset = value;
                this.mut.ReleaseMutex();
            }
        }
        public int YUnit
        {
            get
            {
                this.mut.WaitOne();
                int tmp1 = this.fYUnit;
                this.mut.ReleaseMutex();
                return tmp1;
            }
            set
            {
                this.mut.WaitOne();
                this.fYUnit = value;
                this.mut.ReleaseMutex();
            }
        }

        public int XUnit {
            get
            {
                this.mut.WaitOne();
                int tmp1 = this.fXUnit;
                this.mut.ReleaseMutex();
                return tmp1;
            }
            set
            {
                this.mut.WaitOne();
                this.fXUnit = value;
                this.mut.ReleaseMutex();
            }
        }
        
        public int Lead
        {
            get
            {
                this.mut.WaitOne();
                int tmp1 = this.fLead;
                this.mut.ReleaseMutex();
                return tmp1;
            }
            set
            {
                this.mut.WaitOne();
                this.fLead = value;
                this.mut.ReleaseMutex();
            }
        }

        /// <summary>
        /// Not guarded by mut; the painting thread both reads and clears this flag.
        /// </summary>
        public bool DrawCont
        { 
            set
            {
                this.drawCont = value;
            }
            get
            {
                return this.drawCont;

            }
        }

        /// <summary>
        /// Number of sample columns that fit in the bitmap; for example, 800 pixels / XUnit 1 =
        /// 800. Half of it is the column under the red center line.
        /// </summary>
        private int NumberOfDigitsY
        {
            get
            {
                return (this.PaintSize.Width / this.fXUnit);
            }
        }

        #endregion
        #region Help Functions
        private void drawDig(Bitmap bmp, int line, int index, bool lastV, bool value)
        {
            int x = index * this.fXUnit;
            int i = line;
            int y = ((int)(((float)i + 0.5) * this.fLead)) + this.yOffsetMain;
            if (y >= bmp.Height)
            {
                return;
            }

            if (value != lastV)
            {
                for (int n = y - this.fYUnit; n <= y; n++)
                {
                    bmp.SetPixel(x, n, Color.White);
                }
            }
            else
            {
                if (value)
                {
                    bmp.SetPixel(x, y-this.fYUnit, Color.White);
                }
                else
                {
                    bmp.SetPixel(x, y , Color.White);
                }
            }
        }

		private void DrawDigit(Graphics g, int line, int index, bool lastValue, bool value)
		{
			int x = index*this.fXUnit;
			int i = line;
			int y = (int)(((int)((float)(i + 0.5)*this.fLead)) + this.yOffsetMain);
			if (value != lastValue)
			{
				g.DrawLine(this.WhitePen, x, y - this.fYUnit, x, y);
			}
			if (value)
			{
				g.DrawLine(this.WhitePen, x, y - this.fYUnit, x + this.fXUnit, y - this.fYUnit);
			}
			else
			{
				g.DrawLine(this.WhitePen, x, y, x + this.fXUnit, y);
			}
		}

        /// <summary>
        /// Writes the current off-screen image to the given file in the given format.
        /// </summary>
        public void SaveScreen(string savename, ImageFormat imf)
        {
            this.m_BmpOffScreen.Save(savename, imf);
        }

        /// <summary>
        /// Wakes the painting thread out of its Wait block at most once per wait: clrRdy stays true
        /// until DoPainting clears it before blocking again.
        /// </summary>
        public void ClearScreen()
        {
            if (!this.clrRdy)
            {
                this.RefreshEvent.Set();
                this.clrRdy = true;
            }
        }

        /// <summary>
        /// Draws sample columns startY up to endY into bmp and returns whether the whole range was
        /// drawn. Column c shows sample c + screenPos + pos, where pos centres the view: without a
        /// trigger it is minus half a screen, with one it is the trigger time minus half a screen,
        /// so the trigger sample lands under the center line. Except when a chunk's first sample is
        /// already unavailable, endY is set to the column drawing reached, which DoPainting uses as
        /// its next startY.
        /// </summary>
        private bool drawSign(Bitmap bmp, int startY, ref int endY, bool trigged, int screenPos)
        {
            int time = 0;
            int pos = -this.NumberOfDigitsY / 2;
            int anaTime = 0;
            bool end = false;
            bool completed = true;
            bool copyCommited = true;
            int lastBuffValue = 0;
            int screenBuffValue = 0;
            int tam = startY;
            bool value;
            string display;
            float offsetOfDisplay;
			bool isAnalyzerRunning = false;
			bool isAnalyzerTriggerEnabled = false;
			UInt32 UsedOfAllLines=0;


			// Samples with an index at or beyond time are treated as not yet available, anaTime is
			// the sample that gets the yellow trigger line, and end decides whether such columns
			// are skipped or end the pass.
			Direct.Service.LogicAnalyzer.GetAnalTimeAndPos(ref time, ref anaTime, ref isAnalyzerTriggerEnabled, ref end, ref isAnalyzerRunning);
            if(trigged)
            {
                pos = anaTime - this.NumberOfDigitsY / 2;
            }
            // Clips to the last bitmap column; the pass is then reported incomplete so the caller
            // stops and waits.
            if (endY >= bmp.Width)
            {
                endY = bmp.Width - 1;
                completed = false;
            }
            int SizeOfArray = endY - startY + 1;
            // The chunk count rounds up: 102 columns need one chunk, 251 need two.
            int nrOfCopys = SizeOfArray / MultiBuffSize;
            if (SizeOfArray % MultiBuffSize !=0) 
            {
                nrOfCopys++;
            }

			Direct.Service.LogicAnalyzer.GetAnalUsedAll(ref UsedOfAllLines);

            for (int copyNr = 0; copyNr < nrOfCopys; copyNr++)
            {
                // First sample of this chunk; if even that lies at or past time, nothing in the
                // chunk can be drawn.
                int tmpdex = startY + screenPos + pos + copyNr * MultiBuffSize;
                if (tmpdex >= time)
                {
                    return false;
                }

                int sizeOfCopy = SizeOfArray;
                int sourceIndex = 0;
                if (SizeOfArray > MultiBuffSize)
                {
                    sizeOfCopy = (SizeOfArray - copyNr * MultiBuffSize);
                }
                int originallyWantedSizeOfCopy = sizeOfCopy;
                // The fetch starts one sample early so each column can compare a sample with its
                // predecessor; the call may shrink sizeOfCopy, which marks the pass incomplete.
                Direct.Service.LogicAnalyzer.GetAnalData(tmpdex - 1, ref sizeOfCopy, ref this.analTmpData, ref sourceIndex);
                if (originallyWantedSizeOfCopy > sizeOfCopy)
                {
                    completed = false;
                    copyCommited = false;
                }

                int i = startY + copyNr * MultiBuffSize;
                for (int bufIndex = 0; i < endY && bufIndex < MultiBuffSize; i++, bufIndex++)
                {
                    copyCommited = true;
                    tmpdex = i + screenPos + pos + copyNr * MultiBuffSize;

                    if (tmpdex >= time)
                    {
                        if (end)
                        {
                            copyCommited = false;
                        }
                        else
                        {
                            endY = i;
                            return false;
                        }
                    }
                    else
                    {
                        // Samples older than time minus the buffer size are no longer held, and
                        // negative indexes exist only once the buffer has wrapped; such columns
                        // stay blank.
                        if (tmpdex < (time - this.SizeOfAnalPuff))
                        {
                            copyCommited = false;
                        }
                        if (tmpdex < 0 && time < this.SizeOfAnalPuff)
                        {
                            copyCommited = false;
                        }
                    }
                    if (copyCommited)
                    {
                        // Because the fetch began at tmpdex - 1, analTmpData[bufIndex] is the
                        // previous sample and [bufIndex + 1] the current one. At index 0 or below,
                        // both come from slot 0, so no edge is drawn.
                        int triggerDex = tmpdex;
                        if (tmpdex > 0 && bufIndex < MultiBuffSize)
                        {
                            lastBuffValue = this.analTmpData[bufIndex + 1];
                            screenBuffValue = this.analTmpData[bufIndex];
                        }
                        else
                        {
                            lastBuffValue = this.analTmpData[0];
                            screenBuffValue = lastBuffValue;
                        }
                        // Yellow vertical line on the column that shows the trigger sample.
                        if (trigged && triggerDex == anaTime)
                        {
                            Graphics gx = Graphics.FromImage(bmp);
                            this.DrawVerticalLine(gx, this.YellowPen, i);
                            gx.Dispose();

                        }
                        for (int j = 0; j < this.fNrOfLines; j++)
                        {
							// Only lines whose bit is set in the analyzer's used mask are drawn.
							Int64 tmp1 =(long)UsedOfAllLines & (1 << j);
							if (tmp1 != 0)
                            {
                                value = Convert.ToBoolean(lastBuffValue & (1 << j));

                                drawDig(bmp, j, i, Convert.ToBoolean(screenBuffValue & (1 << j)),
                                    value);
                                // In a frozen view, the level at the center column is written as 0
                                // or 1 in yellow near the right edge beside the line, shifted one
                                // pixel down for 1 and up for 0.
                                if (!this.drawCont && i == NumberOfDigitsY / 2)
                                {
                                    display = "0";
                                    offsetOfDisplay = -1;
                                    if (value)
                                    {
                                        display = "1";
                                        offsetOfDisplay = 1;
                                    }
                                    Graphics g = Graphics.FromImage(bmp);
                                    g.DrawString(display, this.analFont, Brushes.Yellow, (Convert.ToSingle(PaintSize.Width-10)), 
                                        (Convert.ToSingle((j + 0.5) * fLead - this.YUnit-1.5)+this.yOffsetMain + offsetOfDisplay));
                                    g.Dispose();
                                }
                            }
                            
                        }
                    }
                }
                // tam records the column reached so endY can report it.
                tam = i;
            }
            endY = tam;

            return completed;
        }
      
        #endregion
        
        /// <summary>
        /// Body of the painting thread. Each Paint pass draws one chunk of about 100 columns. After
        /// every pass, changed or not, the thread marshals Refresh onto the UI thread so OnPaint
        /// shows the bitmap.
        /// </summary>
        private void DoPainting()
        {

           

            // Initial bitmap: black with the red center line, or none while the control has no
            // size yet.
            this.mut.WaitOne();
           
            if ((this.PaintSize.Width == 0) || (this.PaintSize.Height == 0))
            {
                this.m_BmpOffScreen = null;
            }
            else
            {
                this.m_BmpOffScreen = new Bitmap(this.PaintSize.Width, this.PaintSize.Height);
                Graphics gg = Graphics.FromImage(this.m_BmpOffScreen);
                gg.Clear(Color.Black);
                DrawVerticalLine(gg, this.RedPen, PaintSize.Width / 2);
                gg.Dispose();
            }
            this.mut.ReleaseMutex();
          

            // startY is the next column to draw, screenPos the view's sample offset, and oldPos
            // how often fOffset has wrapped, so screenPos + oldPos * buffer size keeps growing
            // past the buffer end.
            int startY = 0;
            int oldPos = 0;
            int screenPos = 0;
            bool oldAnalTrig = false;
            bool analTrig = false;


            while ((!this.fKillThread))
            {
                this.mut.WaitOne();
                switch (this.State)
                {
                    case States.Paint:
                        {
                            analTrig = Direct.Service.LogicAnalyzer.GetAnalTrig();
                            // On a new trigger in continuous mode, the view restarts at offset 0
                            // on a cleared bitmap.
                            if (analTrig && (!oldAnalTrig) && this.drawCont)
                            {
                                this.fOffset = 0;
                                Graphics gg = Graphics.FromImage(this.m_BmpOffScreen);
                                gg.Clear(Color.Black);
                                DrawVerticalLine(gg, this.RedPen, this.PaintSize.Width / 2);
                                gg.Dispose();
                                startY = 0;
                                oldPos = 0;
                                screenPos = this.fOffset;
                            }
                            oldAnalTrig = analTrig;
                            // Each Paint pass covers columns startY to startY + 101, which is 102
                            // columns in one chunk.
                            int fordy = startY + 101;
                            if (!(drawSign(this.m_BmpOffScreen, startY, ref fordy, analTrig, screenPos + oldPos * this.SizeOfAnalPuff)))
                            {
                                // A trigger drawn out to within 10 columns of the right edge
                                // freezes the view by ending continuous mode.
                                if (((fordy >= (this.NumberOfDigitsY - 10)) && this.drawCont) && (oldAnalTrig))
                                {
                                    this.drawCont = false;
                                }
                                this.State = States.Wait;
                            }
                            startY = fordy;
                            break;
                        }
                    case States.Wait:
                        {
                            // mut is released while idling so the UI thread can change the view;
                            // it is taken again at the end of this case.
                            this.mut.ReleaseMutex();
                            if (!this.drawCont)
                            {
                                this.clrRdy = false;
                               
                                // Frozen view: block until ClearScreen or KillThread signals,
                                // unless Offset changed meanwhile; then force a full redraw, since
                                // startY = NumberOfDigitsY triggers the bitmap reset below.
                                if(screenPos == this.fOffset)
                                {
                                    this.RefreshEvent.WaitOne();
                                }
                                
                                this.mut.WaitOne();
                                oldPos = 0;
                                startY = NumberOfDigitsY;
                                screenPos = this.fOffset;
                                this.mut.ReleaseMutex();
                            }
                            else
                            {
                                // Continuous view: poll every 100 ms and, once a screen is full,
                                // advance by one screen width, wrapping into the next buffer
                                // round. With 800 columns and a 4096 buffer, fOffset 4000 becomes
                                // 4800, wraps to 704 with oldPos 1, and drawing continues at
                                // sample 704 + 4096 = 4800.
                                Thread.Sleep(100);
                                this.mut.WaitOne();
                                if (startY >= (this.NumberOfDigitsY - 10))
                                {
                                    this.fOffset += NumberOfDigitsY;
                                    if (this.fOffset > this.SizeOfAnalPuff)
                                    {
                                        oldPos = oldPos + 1;
                                        this.fOffset %= this.SizeOfAnalPuff;
                                    }
                                       
                                    
                                }
                                screenPos = this.fOffset;
                                this.mut.ReleaseMutex();
                            }
                            this.mut.WaitOne();
                            if (!this.fKillThread)
                            {
                                if (this.State == States.Wait)
                                {
                                    this.State = States.Paint;
                                }
                                // A full screen starts over on a fresh black bitmap with the red
                                // center line; the size is forced to at least 1 x 1 because Bitmap
                                // rejects zero dimensions.
                                if (startY >= (this.NumberOfDigitsY - 10))
                                {
                                    startY = 0;
                                    if (m_BmpOffScreen != null)
                                    {
                                        m_BmpOffScreen.Dispose();
                                    }
                                    var size = this.PaintSize;
                                    if (size.Height < 1)
                                    {
                                        size.Height = 1;
                                    }
                                    if (size.Width < 1)
                                    {
                                        size.Width = 1;
                                    }

                                    this.m_BmpOffScreen = new Bitmap(size.Width, size.Height);
                                    Graphics g1 = Graphics.FromImage(this.m_BmpOffScreen);

                                    g1.Clear(Color.Black);
                                    DrawVerticalLine(g1, this.RedPen, this.PaintSize.Width / 2);
                                    g1.Dispose();
                                }
                            }
                            break;
                        }
                    case States.Resize:
                        {
                            // Rebuilds the bitmap for the size stored by OnResize, then resumes
                            // painting from the current startY.
                            if (this.m_BmpOffScreen != null)
                            {
                                this.m_BmpOffScreen.Dispose();
                            }
                            var size = this.PaintSize;
                            if (size.Height < 1)
                            {
                                size.Height = 1;
                            }
                            if (size.Width < 1)
                            {
                                size.Width = 1;
                            }

                            this.m_BmpOffScreen = new Bitmap(size.Width, size.Height);
                            Graphics g = Graphics.FromImage(this.m_BmpOffScreen);

                            g.Clear(Color.Black);
                            DrawVerticalLine(g, this.RedPen, this.PaintSize.Width / 2);
                            g.Dispose();

                            this.State = States.Paint;
                            this.markVert.ResPicture();

                            break;
                        }
                }
                this.mut.ReleaseMutex();
                // Invoke waits until the UI thread has run Refresh; failures, such as a destroyed
                // handle, are ignored.
                if (!this.fKillThread)
                {
                    try
                    {
                        this.Invoke(new RefreshDelegate(this.Refresh));
                        
                    }
                    catch (Exception)
                    {
                      
                    }

                }
              
            }
        }
        /// <summary>
        /// Sets the stop flag, wakes a thread blocked on RefreshEvent and aborts the painting
        /// thread, all while holding mut.
        /// </summary>
        public void KillThread()
        {    
            this.mut.WaitOne();    
            this.fKillThread=true;
            this.RefreshEvent.Set();
            this.PaintThread.Abort();
            this.mut.ReleaseMutex();
        }
        /// <summary>
        /// Draws a full-height line through the middle of column index; with XUnit 1, the
        /// half-column shift is 0 by integer division.
        /// </summary>
        private void DrawVerticalLine(Graphics g, Pen p, int index)
        {
            g.DrawLine(p, index * this.fXUnit + this.fXUnit / 2, 0, index * this.fXUnit + this.fXUnit / 2, PaintSize.Height);
        }

        /// <summary>
        /// Under mut: outside the Paint state the marker is drawn into the bitmap at the current
        /// offset, and during painting its picture is reset. The bitmap is then copied to the
        /// control.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            this.mut.WaitOne();
            if (this.m_BmpOffScreen != null)
            {
                if (State != States.Paint)
                {
                    this.markVert.DrawMarker(this.fOffset, -1, this.m_BmpOffScreen, false);
                }
                else
                {
                    this.markVert.ResPicture();
                }

                e.Graphics.DrawImage(this.m_BmpOffScreen, 0, 0);

            }
            this.mut.ReleaseMutex();
            base.OnPaint(e);
        }
        bool backPRun = true;
        /// <summary>
        /// The background is painted only on the first call; later repaints draw the bitmap without
        /// erasing first.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if(this.backPRun)
            {
                base.OnPaintBackground(e);
                backPRun = false;
            }
            
        }

        /// <summary>
        /// Stops the painting thread before the handle it calls Invoke on goes away.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.KillThread();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Starts the painting thread; a thread that has already been started cannot be started
        /// again, so a new one is created in that case.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            this.bCreate = true;
            if(this.bFirstRun && this.PaintThread != null)
            {
                if ((this.PaintThread.ThreadState & ThreadState.Unstarted) == 0)
                {
                    this.fKillThread = false;
                    this.PaintThread = new Thread(new ThreadStart(DoPainting));
                    this.PaintThread.Priority = ThreadPriority.BelowNormal;
                    this.PaintThread.Name = "PaintAnalThread";
                }
                this.PaintThread.Start();
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// State is set to Resize before ClearScreen wakes a waiting thread, so the Wait case keeps
        /// Resize and the next loop rebuilds the bitmap.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            this.mut.WaitOne();
            this.PaintSize = this.ClientSize;
            this.State = States.Resize;
            this.mut.ReleaseMutex();
            ClearScreen();
          
            base.OnResize(e);
          
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bMouseDown = true;
            this.MouseX = e.X;
            base.OnMouseDown(e);
        }



        /// <summary>
        /// Reports the horizontal distance between press and release; a press at x 300 and a
        /// release at 250 give -50. Nothing is sent if the control has zero width or no handler is
        /// attached.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (bMouseDown)
            {
                int value = e.X - this.MouseX;
                if (this.Width != 0)
                {
                    if (this.SetScrollValue != null)
                    {
                        this.SetScrollValue(value);
                    }
                   
                }
                
            }
            
            bMouseDown = false;
            base.OnMouseUp(e);
        }

    }
      
}
