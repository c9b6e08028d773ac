/*
 * Shows live or stored multichannel oscilloscope traces from Direct.Service.Oscilloscope by
 * drawing them into an offscreen bitmap on a background thread and copying that bitmap to the
 * screen in OnPaint. The thread in DoPainting runs a small command loop (Resize, NoOperation,
 * Wait, Start). On each pass it draws one horizontal strip of samples through DrawAll and each
 * ScopeLine, then marshals Refresh to the UI thread with Invoke. The bitmaps, Command, startX and
 * the offsets are shared between the UI thread and the painting thread under scopeLock. While
 * measurement is stopped the thread blocks on RefreshAllEvent until Continue, Start or KillThread
 * sets it. Most public properties forward to the oscilloscope service and return zero or a default
 * when it throws, while SaveData and OpenData move samples between the service and CSV files in
 * blocks of 120.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using TelmeDor;
using AlnoTo;
using Direct = AlnoTo.Direct;

namespace ServiceApps
{
    /// <summary>
    /// The visible surface is one offscreen bitmap that the painting thread rebuilds and the UI
    /// thread only copies.
    /// </summary>
    internal class OscilloscopeCtrl : Control
    {
        public delegate void GlobYOffsDel (int offs);
        public event GlobYOffsDel GlobOffsetEvent;

        /// <summary>
        /// Wraps Refresh so the painting thread can run it on the UI thread through Invoke.
        /// </summary>
        delegate void RefreshDelegate();

        /// <summary>
        /// setScroll raises SetScrollMax and SetScrollMin with the limits it computes, and
        /// OnMouseUp raises SetScrollValue with a clamped offset after a horizontal drag; each is
        /// raised only when a handler is attached.
        /// </summary>
        public delegate void delSetScrollMax(int value);
        public event delSetScrollMax SetScrollMax;
        public event delSetScrollMax SetScrollMin;
        public event delSetScrollMax SetScrollValue;

        #region private Variablen
        /// <summary>
        /// Created in the constructor and recreated in OnHandleCreated after KillThread has aborted
        /// the previous one.
        /// </summary>
        private System.Threading.Thread PaintingThread;
        /// <summary>
        /// When true, DrawNet repaints the grid into netPicture and then clears the flag; Resize
        /// and a freshly created grid bitmap set it.
        /// </summary>
        private bool netReDraw = true;
        /// <summary>
        /// Starts true; while it is true the Wait state blocks on RefreshAllEvent instead of
        /// polling, and PageSample returns a nonzero page size.
        /// </summary>
        private bool measStop = true;
        /// <summary>
        /// Grid-only template bitmap; DrawNet hands out clones of it so traces never touch the
        /// template.
        /// </summary>
        private Bitmap netPicture;
        /// <summary>
        /// Grid plus traces and markers; OnPaint copies it to the screen and SaveScreen writes it
        /// to disk, and every replacement disposes the previous instance first.
        /// </summary>
        private Bitmap m_bmpOffscreen;
        /// <summary>
        /// One ScopeLine per channel reported by the service, or four if the service throws during
        /// construction.
        /// </summary>
        public ScopeLine[] channels;
        private bool fDotsOnly;
        /// <summary>
        /// Copied from ClientSize under scopeLock in OnResize and read by the painting thread to
        /// size its bitmaps.
        /// </summary>
        private Size PaintSize;
        private RefreshDelegate dRefresh;
        private Pen netPen;
        /// <summary>
        /// Counts how often OffsetX wrapped past NumberOfData in free-running mode; DrawAll adds
        /// countCikl * NumberOfData to the start sample.
        /// </summary>
        private int countCikl;
        private bool bCreate;
        private bool bFirstRun;
        /// <summary>
        /// Lets OnPaintBackground erase only once; afterwards OnPaint covers the area with a full
        /// bitmap.
        /// </summary>
        private bool firstRun = true;
        /// <summary>
        /// Set when the difference marker is shown, so OnPaint removes it once while it still sits
        /// on the zero marker.
        /// </summary>
        private bool markDrawn;
        /// <summary>
        /// Asks the painting thread to replace the offscreen bitmap with a fresh grid and restart
        /// drawing at x = 0.
        /// </summary>
        private bool reDraw;
        /// <summary>
        /// Lets Continue set the event only once per wait: the thread clears it just before
        /// WaitOne, so repeated Continue calls collapse into one Set.
        /// </summary>
        private bool clearRdy;
        /// <summary>
        /// When true, Fit scales each channel from its maximum alone over half the height and
        /// leaves OffsetY at zero.
        /// </summary>
        private bool OnlyMaxAbsValue;
        /// <summary>
        /// X pixel where the next strip of samples begins in the offscreen bitmap.
        /// </summary>
        private int startX;
        /// <summary>
        /// Pixels that Fit subtracts from the control height, in addition to its own margin, before
        /// scaling.
        /// </summary>
        private int scrollHeight = 16;
        /// <summary>
        /// Scroll limits in samples from setScroll; OnMouseUp clamps a dragged offset to the range
        /// from scrollMin to scrollMax.
        /// </summary>
        private int scrollMax;
        private int scrollMin;
        /// <summary>
        /// The true argument makes markVert the vertical marker; the other two are horizontal, and
        /// markHor1 serves as the difference marker against markHorZ.
        /// </summary>
        private Marker markVert = new Marker(Color.Magenta, true);
        private Marker markHorZ = new Marker(Color.Magenta, false);
        private Marker markHor1 = new Marker(Color.Magenta, false);
        /// <summary>
        /// Channel i takes Colors[i], so the palette covers up to eight channels.
        /// </summary>
        private Color[] Colors = new Color[] { Color.Cyan, Color.Yellow, Color.Red, Color.GreenYellow, Color.Orange, Color.Magenta, Color.Pink, Color.DodgerBlue };
        private NumberFormatInfo nfi = new NumberFormatInfo();

        //Mouseoperations
        private bool bMouseDown;
        /// <summary>
        /// Position where the mouse went down; OnMouseUp measures the drag from it.
        /// </summary>
        private int MouseY;
        private int MouseX;
        /// <summary>
        /// Vertical position that OnPaint hands to both horizontal markers.
        /// </summary>
        private double fMouseDeltaY;

        /// <summary>
        /// Horizontal offset in samples; it acts as the scroll value and also shifts the trigger
        /// line and the vertical marker.
        /// </summary>
        private double fOffsetX;

        /// <summary>
        /// States of the painting thread; NoOperation draws strips, Wait idles or blocks, Resize
        /// rebuilds the bitmaps and Start restarts the service.
        /// </summary>
        private enum eCmd
        {
            NoOperation = 0,
            Start = 1,
            Resize = 2,
            Wait = 3
        }
        /// <summary>
        /// The thread starts idle and moves on to NoOperation only after a wake-up or a poll.
        /// </summary>
        private eCmd Command = eCmd.Wait;

        /* Definition eines AutoResetEvents, das wir verwenden werden, um unseren Thread anzuweisen, 
                 * dass wir die Anforderung beendet haben und bereit sind, mit der Anzeigeoperation fortzufahren. */
        private object scopeLock = new object();
        /// <summary>
        /// An auto-reset event, so each Set releases a single WaitOne; a Set arriving while the
        /// thread is busy stays pending and makes the next wait return at once.
        /// </summary>
        private AutoResetEvent RefreshAllEvent = new AutoResetEvent(false);
        /// <summary>
        /// Trigger position from the last DrawAll; the value 0 tells DrawAll that no trigger has
        /// been handled yet in this run.
        /// </summary>
        private int trigPosVal = 0;

        #endregion private Variablen

        /// <summary>
        /// Builds the channel list from the service and prepares the painting thread, but
        /// OnHandleCreated is what starts the thread on the first handle creation.
        /// </summary>
        public OscilloscopeCtrl()
        {
            this.DoubleBuffered = true;
            this.dRefresh = new RefreshDelegate(this.Refresh);
            int channelCount = 4;
            try
            {
                // Any failure in Init or GetNumberOfChannels is swallowed, and the default of four
                // channels is used instead.
                Direct.Service.Oscilloscope.Init();
                channelCount = Direct.Service.Oscilloscope.GetNumberOfChannels();
            }
            catch { }

            channels = new ScopeLine[channelCount];
            for (int i = 0; i < channelCount; i++)
            {
                channels[i] = new ScopeLine(i, this);
                channels[i].Color = Colors[i];
            }

            // Must be false before the thread loop runs, because DoPainting loops only while
            // fKillThread is false.
            fKillThread = false;
            PaintingThread = new System.Threading.Thread(new ThreadStart(DoPainting));
            PaintingThread.Priority = ThreadPriority.BelowNormal;
            PaintingThread.Name = "PaintOscThread";
            bFirstRun = true;
            if (bCreate)
                PaintingThread.Start();
        }

        #region public variables
        private bool fKillThread;
        /// <summary>
        /// Showing the marker places it at the negated current offset, and the setter repaints in
        /// both cases.
        /// </summary>
        public bool MarkerVertical_IsVisible
        {
            get { return this.markVert.IsVisible; }
            set
            {
                this.markVert.IsVisible = value;
                if (value)
                    this.markVert.Position = -this.OffsetX;
                this.Refresh();
            }
        }
        /// <summary>
        /// Showing the marker places it at the negated MouseDeltaY.
        /// </summary>
        public bool MarkerHorZ_IsVisible
        {
            get { return this.markHorZ.IsVisible; }
            set
            {
                this.markHorZ.IsVisible = value;
                if (value)
                    this.markHorZ.Position = -this.MouseDeltaY;
                this.Refresh();
            }
        }
        /// <summary>
        /// Showing the marker starts it on the zero marker and sets markDrawn, so OnPaint can erase
        /// it while the two positions are still equal.
        /// </summary>
        public bool MarkerHorDiff_IsVisible
        {
            get { return this.markHor1.IsVisible; }
            set
            {
                this.markHor1.IsVisible = value;
                if (value)
                {
                    this.markHor1.Position = this.markHorZ.Position;
                    this.markDrawn = true;
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// The setter recomputes the scroll limits because the page size depends on whether
        /// measurement is running.
        /// </summary>
        public bool MeasStop
        {
            get { return this.measStop; }
            set
            {
                this.measStop = value;
                this.setScroll();
            }
        }

        /// <summary>
        /// Computes cycle, the number of samples that fit across the width, and derives the scroll
        /// range from it. Example: Width 400, SecPerDivX 2, PixelPerDiv 40, SampleRate 0.5 give 800
        /// / 20 = 40 samples. When PixelPerDiv or SampleRate is 0 the double division yields
        /// infinity, Convert.ToInt32 throws, and the catch leaves the limits unchanged and raises
        /// no events.
        /// </summary>
        private void setScroll()
        {
            try
            {
                double cycle = this.Size.Width * this.SecPerDivX / (this.PixelPerDiv * this.SampleRate);
                int i = Convert.ToInt32(this.NumberOfData - cycle);
                // In manual trigger mode the range ends one page before the service end position.
                // Example: end position 5000, NumberOfData 1000 and cycle 40 give scrollMin 4000
                // and scrollMax 4960.
                if (this.ManualTrig)
                {
                    scrollMax = Direct.Service.Oscilloscope.GetEndPos();
                    scrollMin = scrollMax - this.NumberOfData;
                    scrollMax = scrollMax - Convert.ToInt32(cycle);
                }
                else
                {
                    // In free-running mode the range is centred on zero. Example: NumberOfData
                    // 1000 and cycle 40 give i = 960, so the range runs from -480 to 480; integer
                    // division truncates an odd i such as 961 to the same range.
                    scrollMax = i / 2;
                    scrollMin = (-1) * i / 2;
                }

                if (this.SetScrollMax != null)
                    this.SetScrollMax(scrollMax);
                if (this.SetScrollMin != null)
                    this.SetScrollMin(scrollMin);

            }
            catch { }

        }

        /// <summary>
        /// Samples covered by one screen width, used to turn a drag in pixels into samples.
        /// Example: width 400, PixelPerDiv 40, SecPerDivX 2 and BaseSampleRate 0.5 give 10 * 2 /
        /// 0.5 = 40. The result is 0 while running, which makes OnMouseUp leave the offset
        /// unchanged.
        /// </summary>
        public int PageSample()
        {
            int sample;
            if (measStop)
            {
                try
                {
                    sample = (int)(PaintSize.Width / PixelPerDiv * SecPerDivX / BaseSampleRate);
                }
                catch
                {
                    sample = 0;
                }
            }
            else
                sample = 0;
            return sample;
        }
        /// <summary>
        /// Setting the position repaints at once; OnPaint does the actual drawing.
        /// </summary>
        public double MarkerVertical_Position
        {
            get { return this.markVert.Position;  }
            set 
            {
                this.markVert.Position = value;
                this.Refresh();
            }
        }
        public double MarkHorZ_Position
        {
            get { return this.markHorZ.Position; }
            set            
            {
                this.markHorZ.Position = value; 
                this.Refresh(); 
            }
        }
        /// <summary>
        /// Falls back to the zero marker's position when the difference marker is hidden, so a
        /// difference computed from the two reads 0.
        /// </summary>
        public double MarkHorDiff_Position
        {
            get
            {
                if (this.markHor1.IsVisible) 
                    return this.markHor1.Position;
                else
                    return this.MarkHorZ_Position;
            }
        }
        /// <summary>
        /// A plain field access with no lock and no repaint; the painting thread reads the value on
        /// its next pass.
        /// </summary>
        public double OffsetX
        {
            get { return this.fOffsetX;  }
            set { this.fOffsetX = value; }
        }
        public int TriggerPos
        {
            get { return trigPosVal; }
        }

        /// <summary>
        /// The getter reports true when the service throws, and the setter ignores service
        /// failures.
        /// </summary>
        public bool ManualTrig
        {
            get 
            { 
                try { return Direct.Service.Oscilloscope.GetTriggerManual(); }
                catch { return true; }
            }
            set 
            {
                try
                {
                    Direct.Service.Oscilloscope.SetTriggerManual(value);
                }
                catch { }
            }
        }
        /// <summary>
        /// Pixel pro "Grid"
        /// </summary>
        public double PixelPerDiv
        {
            // Returns 0 when the service throws, so every caller that divides by this value can
            // end up dividing by zero.
            get
            {
                double pixel = 0;
                try
                {
                    Direct.Service.Oscilloscope.GetPixelPerDiv(out pixel);
                }
                catch { }
                return pixel;
            }
        }

        public double SecPerDivX
        {
            get
            {
                double result = 0;
                try
                {
                   Direct.Service.Oscilloscope.GetSecPerDivX(out result);
                }
                catch { }
                return result;
            }
            // After a change of timebase the scroll limits are recomputed and the painting thread
            // is woken to redraw.
            set
            {
                try
                {
                    Direct.Service.Oscilloscope.SetSecPerDivX(value);
                }
                catch { }
                this.setScroll();
                this.Continue();
            }
        }

        /// <summary>
        /// Only wakes the thread; a stopped thread then restarts at x = 0 with a fresh grid, which
        /// clears the traces.
        /// </summary>
        public void ClearScreen()
        {
            this.Continue();
        }

        /// <summary>
        /// Sets the event only when no Set is pending since the thread last armed clearRdy.
        /// </summary>
        public void Continue()
        {
            if (!this.clearRdy)
            {
                RefreshAllEvent.Set();
                this.clearRdy = true;
            }
        }

        /// <summary>
        /// Oscilloscope-Raster neu zeichnen und löschen
        /// </summary>
        public void ClrScr()
        {
            // Replaces the offscreen bitmap with a fresh grid clone under the lock. When stopped,
            // startX is moved to the right edge so nothing more is drawn; when running, reDraw
            // makes the thread restart at the left edge.
            lock (scopeLock)
            {
                if (this.m_bmpOffscreen != null)
                    this.m_bmpOffscreen.Dispose();
                this.m_bmpOffscreen = DrawNet(this.netPicture);
                if (this.measStop)
                    this.startX = this.m_bmpOffscreen.Width;
                else
                    this.reDraw = true;
            }
            this.Refresh();
        }
        /// <summary>
        /// Abtastrate in Hz
        /// </summary>
        public double SampleRate
        {
            // Returns 0 when the service throws.
            get
            {
                double SampleRate = 0.0;
                try
                {
                    Direct.Service.Oscilloscope.GetSamplingRate(out SampleRate);
                }
                catch { }

                return SampleRate;
            }
        }

        /// <summary>
        /// Returns the service's own result, or false when the call throws.
        /// </summary>
        public bool SetSampleRate(double value)
        {
            try
            {
                return Direct.Service.Oscilloscope.SetSamplingRate(value);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Basisabtastrate in Hz gibt an wieviel mal pro Sekunde die Digitalisierung stattfindet 
        /// </summary>
        public double BaseSampleRate
        {
            // Returns 0 when the service throws; DrawAll, PageSample and the painting loop all
            // divide by this value.
            get
            {
                double SampleRate = 0.0;
                try
                {
                    Direct.Service.Oscilloscope.GetBaseSamplingRate(out SampleRate);
                }
                catch { }

                return SampleRate;
            }
        }
        /// <summary>
        /// gibt Anzahl der gemessenen Daten an.
        /// </summary>
        public int ManualCount
        {
            // Returns 0 when the service throws.
            get
            {
                try
                {
                    return Direct.Service.Oscilloscope.GetCounter();
                }
                catch { return 0; }
            }
        }

        /// <summary>
        /// Returns 0 when the service throws; setScroll, Fit and SaveData all size their work from
        /// this value.
        /// </summary>
        public int NumberOfData
        {
            get
            {
                try
                {
                    return Direct.Service.Oscilloscope.GetNumberOfData();
                }
                catch { return 0; }
            }
        }

        public int InitNumberOfData
        {
            get 
            {
                try
                {
                    return Direct.Service.Oscilloscope.GetInitNumberOfData();
                }
                catch { return 0; }
            }
        }

        /// <summary>
        /// Stores the new scroll offset. When stopped it also resets the offscreen bitmap to the
        /// grid and flags reDraw, so the thread redraws the whole page at the new offset. With no
        /// grid yet it returns before waking the thread.
        /// </summary>
        public void SetHScrollValue(int value)
        {
            try
            {
                lock (scopeLock)
                {
                    this.OffsetX = value;
                    if (this.measStop)
                    {
                        if (this.m_bmpOffscreen != null)
                            this.m_bmpOffscreen.Dispose();
                        if (this.netPicture == null)
                            return;
                        this.m_bmpOffscreen = DrawNet(this.netPicture);
                        this.reDraw = true;
                    }
                }
                this.Continue();
            }
            catch { }
        }

        /// <summary>
        /// Autoscales every channel from the service's min and max and returns the unitPerDiv
        /// computed for the last channel.
        /// </summary>
        public double Fit()
        {
            double max = 0.0;
            double min = 0.0;
            double range = 0.0;
            double unitPerDiv = 0.0;
            // Usable height in pixels, never below 1 so the scale division can't divide by zero.
            double height = this.Height / 2 - this.scrollHeight;
            if (!this.OnlyMaxAbsValue)
                height = this.Height - 10 - this.scrollHeight;
            if (height <= 0)
                height = 1;

            int ch = 0;
            foreach (ScopeLine chan in this.channels)
            {
                try
                {
                    // max is reset for each channel but min is not; in the max-only mode min stays
                    // at its initial 0.
                    max = 0.0;
                    if (this.OnlyMaxAbsValue)
                        Direct.Service.Oscilloscope.GetMax(ch, ref max);
                    else
                        Direct.Service.Oscilloscope.GetMinMax(ch, ref min, ref max);
                }
                catch { }

                range = max - min;
                if (range < 0)
                    range = 0;
                // Example: min -5, max 5, PixelPerDiv 40 and height 200 give range 10 and
                // unitPerDiv 10 * 40 / 200 = 2.
                unitPerDiv = range * this.PixelPerDiv / height;
                // A nearly flat nonzero signal, with a range under 0.0005, gets a fixed scale of 1
                // rather than a tiny one.
                if (range < 0.0005 && max != 0)
                    unitPerDiv = 1;
                // A channel with a unitPerDiv of zero or less keeps its previous scale and offset.
                if (unitPerDiv > 0)
                {
                    chan.unitPerDivY = unitPerDiv;
                    chan.OffsetY = 0;
                    if (!this.OnlyMaxAbsValue)
                        chan.OffsetY = -(min + range / 2) / unitPerDiv + unitPerDiv / 5;
                }
                ch++;
            }
            this.Continue();
            return unitPerDiv;
        }

        /// <summary>
        /// der Oszilloskop-Control hat die Möglichkeit in einer Bitmap gezeichnet zu werden und kann abgespeichert werden.
        /// </summary>
        /// <param name="filename">Dateiname</param>
        /// <param name="imf">Bildformat der gespeicherten Datei</param>
        public void SaveScreen(string filename, System.Drawing.Imaging.ImageFormat imf, bool bExists)
        {
            // Writes nothing while no offscreen bitmap exists yet; a failure in Save is shown in a
            // message box instead of the modified-file event.
            if (m_bmpOffscreen != null)
            {
                try
                {
                    m_bmpOffscreen.Save(filename, imf);
                    VELRETOREventClass.EventFileModifiedFire (filename, bExists);
                }
                catch (System.Exception ex)
                {
                    VELRETORMessageBox.Show(Bounds, ex.Message);
                }
            }
        }

        /// <summary>
        /// die interne Datei des Oszilloskops wird in eine externe Datei kopiert, die für Excel oder andere Programme lesbar ist.
        /// </summary>
        /// <param name="filename">Dateiname im csv-format</param>
        /// <param name="separator">welcher Trennzeichen wird verwendet.
        /// Achtung bei Komma wird der Dezimaltrenner Punkt eingesetzt. bei Semikolon Komma wird Komma als Dezimaltrenner benutzt.</param>
        public void SaveData(string filename, char separator, string headerline)
        {
            // The exported window is the last NumberOfData samples before the service end
            // position.
            int NumberOfData = Direct.Service.Oscilloscope.GetNumberOfData();
            int endPos = Direct.Service.Oscilloscope.GetEndPos();
            int initdata = Direct.Service.Oscilloscope.GetInitNumberOfData();
            // pos can be negative; each read adds InitNumberOfData to wrap it. Example: end 50,
            // NumberOfData 200 and InitNumberOfData 1000 give pos -150 and a read position of 850.
            int pos = endPos - NumberOfData;
            int modpos = pos;
            string sep = ".";
            // A newly constructed NumberFormatInfo is culture-invariant, so sepNow is a period.
            // Only a semicolon separator makes bSep false, and then each period is replaced by a
            // comma.
            string sepNow = new NumberFormatInfo().NumberDecimalSeparator;

            if (separator == ';')
                sep = ",";
            bool bSep = true;
            if (sepNow == sep)
                bSep = true;
            else
                bSep = false;
            try
            {
                // Per channel: the used flag and a 120-sample buffer; trigPos holds two samples
                // per byte for the 120 samples.
                bool[] used = new bool[channels.Length];
                double[][] value = new double[used.Length][];
                byte[] trigPos = new byte[60];

                int maxChan = 0;

                for (int ii = 0; ii < used.Length; ii++)
                {
                    used[ii] = Direct.Service.Oscilloscope.GetChUsed(ii);
                    value[ii] = new double[120];
                    // maxChan ends as the highest used channel index; unused channels below it
                    // still get empty columns.
                    if (used[ii])
                        maxChan = ii;
                }


                FileInfo fil = new FileInfo(filename);
                // Captured before the StreamWriter creates or truncates the file, so the event
                // reports whether the file existed beforehand.
                bool bExists = fil.Exists;
                using (System.IO.StreamWriter outFile = new System.IO.StreamWriter(filename))
                {
                    outFile.WriteLine(headerline);

                    int hi;
                    // Reads up to 120 samples per channel each round, then writes one CSV row per
                    // sample and advances pos by one per row.
                    while (pos < endPos)
                    {
                        hi = 120;
                        for (int ii = 0; ii < channels.Length; ii++)
                        {
                            ScopeLine chan = channels[ii];

                            if (used[ii])
                            {
                                modpos = pos;
                                if (modpos < 0)
                                    modpos = modpos + initdata;
                                // hi is passed by reference and receives the count read; the value
                                // from the last used channel decides how many rows are written.
                                Direct.Service.Oscilloscope.GetData(ii, 0, 1.0, 10, modpos, modpos + 120, ref hi, ref value[ii], ref trigPos);
                            }
                        }
                        for (int p = 0; p < hi; p++)
                        {
                            for (int kan = 0; kan < channels.Length; kan++)
                            {
                                if (used[kan])
                                {
                                    modpos = pos;
                                    if (modpos < 0)
                                        modpos = modpos + initdata;

                                    // A sample is written only when its flag bit is set: bit 1 for
                                    // an even p and bit 2 for an odd p. Example: p = 5 checks bit
                                    // 2 of trigPos[2]. A cleared bit leaves that channel out of
                                    // the row.
                                    if ((trigPos[p / 2] & (1 << ((p % 2) + 1))) != 0)
                                    {
                                        if (bSep)
                                            outFile.Write(Convert.ToString(value[kan][p], new NumberFormatInfo()));
                                        else
                                            outFile.Write(Convert.ToString(value[kan][p], new NumberFormatInfo()).Replace(sepNow, sep));

                                        outFile.Write(separator);
                                    }
                                }
                                else
                                {
                                    // Keeps the columns aligned by writing an empty field for an
                                    // unused channel that lies before the last used one.
                                    if (maxChan > kan)
                                        outFile.Write(separator);
                                }
                            }
                            outFile.WriteLine();
                            pos += 1;
                            // Ends the block early once the end position is reached, even if the
                            // service returned more samples.
                            if (pos >= endPos)
                                break;
                        }
                    }
                }
                // Raised only after the writer has been closed; any exception skips it and shows a
                // message box instead.
                VELRETOREventClass.EventFileModifiedFire(filename, bExists);
            }
            catch (System.Exception ex)
            {
                VELRETORMessageBox.Show(Bounds, ex.Message);
            }
        }

        /// <summary>
        /// Reloads samples from a CSV file into the service in blocks of 120 rows, one column per
        /// channel; the first line is read as the header and skipped. There is no catch, so open
        /// and parse errors propagate to the caller.
        /// </summary>
        internal void OpenData(string filename, char separator, string firstline)
        {
            int kk = 0;
            FileInfo fil = new FileInfo(filename);
            bool bExists = fil.Exists;
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {

                int maxAnz = 120;
                int modCount = 0;
                using (System.IO.StreamReader outFile = new StreamReader(fs))
                {
                    firstline = outFile.ReadLine();

                    ///*** osc mit null füllen

                    Direct.Service.Oscilloscope.SetData(-1, 0, 0.0);
                    string[] line;
                    double tmpValue = 0.0;
                    int ch = 0;

                    // Both '.' and ',' in a field are turned into the current culture's decimal
                    // separator before parsing, so files written with either separator read back.
                    char decSep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
                    double[][] values = new double[channels.Length][];

                    ///*** fest Parameterkanalanzahl
                    for (int i = 0; i < channels.Length; i++)
                        values[i] = new double[maxAnz];
                    while (!outFile.EndOfStream)
                    {
                        int col = 0;
                        line = outFile.ReadLine().Split(separator);
                        for (int ii = 0; ii < channels.Length; ii++)
                            values[ii].Initialize();

                        // modCount is the row's slot inside the current 120-row block.
                        modCount = kk % maxAnz;

                        // At the first row of each new block the previous full block goes to the
                        // service at offset kk - 120, but only for the ch columns actually seen.
                        if (modCount == 0 && kk > 0)
                        {
                            for (int i = 0; i < ch; i++)
                                Direct.Service.Oscilloscope.SetData(i, (kk - maxAnz), maxAnz, values[i]);
                            ch = 0;
                        }
                        foreach (ScopeLine chan in channels)
                        {
                            tmpValue = 0.0;
                            // Columns beyond the number of channels are ignored, and a short line
                            // leaves its remaining channels out of this row.
                            if (line.Length <= col)
                                break;

                            if (line[col].Length > 0)
                                tmpValue = Convert.ToDouble(line[col].Replace('.', decSep).Replace(',', decSep));
                            values[col][modCount] = tmpValue;
                            col++;
                        }
                        if (ch < col)
                            ch = col;

                        kk++;
                    }
                    // Flushes the last block for every channel. Example: 250 rows give blocks at 0
                    // and 120 during the loop, then 10 rows at 240; an exact multiple of 120
                    // flushes a full block here.
                    modCount = kk % maxAnz;
                    if (kk > 0)
                    {
                        if (modCount == 0)
                            modCount = maxAnz;
                        for (int i = 0; i < channels.Length; i++)
                            Direct.Service.Oscilloscope.SetData(i, kk - modCount, modCount, values[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a dotted grid row at height y: a short mark every 10 pixels to the left and right
        /// of newPointX, leaving the centre out.
        /// </summary>
        private void DrawPoints(Bitmap bmp, int newPointX, int y)
        {
            for (int i = newPointX - 10; i >= 0; i = i - 10)
                PelnoZosDraw.DrawLine2P(bmp, new Point(i, y), new Point(i - 1, y), netPen.Color);
            for (int i = newPointX + 10; i < this.PaintSize.Width; i = i + 10)
                PelnoZosDraw.DrawLine2P(bmp, new Point(i, y), new Point(i - 1, y), netPen.Color);
        }

        /// <summary>
        /// Returns a clone of the grid that the caller owns and must dispose. A null bitmap makes
        /// it create netPicture at PaintSize, which throws when either dimension is 0. The grid is
        /// repainted only while netReDraw is set.
        /// </summary>
        private Bitmap DrawNet(Bitmap bmp)
        {
            if (bmp == null)
            {
                bmp = this.netPicture = new Bitmap(PaintSize.Width, PaintSize.Height);
                this.netReDraw = true;
            }
            if (this.netReDraw)
            {
                Graphics g = Graphics.FromImage(bmp);
                g.Clear(Color.Black);
                g.Dispose();

                // Layout: black background, a vertical centre line, dotted rows every 10 pixels up
                // and down from the horizontal centre, ticks every 10 pixels along the centre, and
                // a horizontal centre line.
                int mid = this.PaintSize.Width / 2;
                PelnoZosDraw.DrawLine2P(bmp, new Point(mid, 0), new Point(mid, bmp.Height), this.netPen.Color);
                for (int i = this.PaintSize.Height / 2; i >= 0; i = i - 10)
                {
                    PelnoZosDraw.DrawLine2P(bmp, new Point(mid - 2, i), new Point(mid + 2, i), this.netPen.Color);
                    DrawPoints(bmp, mid, i);
                }

                for (int i = this.PaintSize.Height / 2; i < this.PaintSize.Height; i = i + 10)
                {
                    PelnoZosDraw.DrawLine2P(bmp, new Point(mid - 2, i), new Point(mid + 2, i), this.netPen.Color);
                    DrawPoints(bmp, mid, i);
                }

                for (int i = mid; i >= 0; i = i - 10)
                {
                    PelnoZosDraw.DrawLine2P(bmp, new Point(i, this.PaintSize.Height / 2 - 2), new Point(i, this.PaintSize.Height / 2 + 2), this.netPen.Color);
                }
                for (int i = mid; i < this.PaintSize.Width; i = i + 10)
                {
                    PelnoZosDraw.DrawLine2P(bmp, new Point(i, this.PaintSize.Height / 2 - 2), new Point(i, this.PaintSize.Height / 2 + 2), this.netPen.Color);
                }
                PelnoZosDraw.DrawLine2P(bmp, new Point(0, PaintSize.Height / 2), new Point(PaintSize.Width - 1, PaintSize.Height / 2), this.netPen.Color);

                this.netReDraw = false;
            }
            return (Bitmap)bmp.Clone();
        }

        public bool DotsOnly
        {
            get { return fDotsOnly; }
            set { fDotsOnly = value; }
        }

        /// <summary>
        /// Stops the painting thread before disposing the bitmaps and pen that it draws with.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                this.KillThread();
                if (netPicture != null)
                    netPicture.Dispose();
                if (m_bmpOffscreen != null)
                    m_bmpOffscreen.Dispose();
                if (netPen != null)
                    netPen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Restarts the measurement: resets the strip position and cycle count, switches the thread
        /// to drawing, and sets the event so a thread blocked in Wait resumes. Everything happens
        /// under the lock, so the woken thread sees the new state.
        /// </summary>
        public void Start()
        {
            lock (scopeLock)
            {
                Direct.Service.Oscilloscope.Start();

                startX = 0;
                countCikl = 0;
                Command = eCmd.NoOperation;
                RefreshAllEvent.Set();
                measStop = false;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            bCreate= true;
            // A Thread object can be started only once, so after KillThread has aborted the old
            // thread a new one is built.
            if (bFirstRun)
            {
                PaintingThread.Start();
                bFirstRun = false;
            }
            else if (fKillThread)
            {
                // the handle was destroyed, which killed the painting thread: paint again with a new one
                fKillThread = false;
                PaintingThread = new System.Threading.Thread(new ThreadStart(DoPainting));
                PaintingThread.Priority = ThreadPriority.BelowNormal;
                PaintingThread.Name = "PaintOscThread";
                PaintingThread.Start();
            }
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Only records the new size and command under the lock and wakes the thread; the bitmaps
        /// are rebuilt on the painting thread. setScroll runs after base.OnResize because it reads
        /// Size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            lock (scopeLock)
            {
                Command = eCmd.Resize;
                PaintSize = ClientSize;                
                this.Continue();
            }
            base.OnResize(e);
            this.setScroll();
        }

        /// <summary>
        /// Draws one strip, from istartX up to iendX, of every used channel into picture, and sets
        /// iendX to the smallest end reached by any channel. It returns false when no channel is
        /// used, when a channel reports it could not draw, or on any exception.
        /// </summary>
        private bool DrawAll(Bitmap picture, bool od, int istartX, ref int iendX, int countCikl)
        {
	        try
	        {
		        bool bRetvalue = true;
                int ii = 0;
                bool manualTrig = true;
                bool trigState = false;
                int usedChannel = 0;
                int trigChannel = -1;
                int actPos = 0;
                int reSample = 0;
                int endPos = 0;
                int trigPos = 0;

                // Fetches the trigger and position state from the service in one call, so all
                // channels in this strip use the same values.
                Direct.Service.Oscilloscope.GetTrigAndPos(ref usedChannel, ref trigState, ref trigChannel, ref manualTrig, ref actPos, ref reSample, ref endPos, ref trigPos);
                if (iendX > picture.Width)
                    iendX = picture.Width;
                // usedChannel is a bit mask of the active channels; zero means there is nothing to
                // draw.
                if (usedChannel == 0)
                    return false;

                //Modparameter
                int start;
                int ende;
                // With a manual trigger the window ends at the service end position and starts at
                // OffsetX. Otherwise the start also adds whole buffer cycles. Example:
                // NumberOfData 1000, countCikl 2 and OffsetX 150 give start 2150.
                if (manualTrig)
                {
        
                    ende = endPos;
                    start = Convert.ToInt32(this.OffsetX);
                }
                else
                {
                    ende = actPos + reSample * this.NumberOfData;
                    start = Convert.ToInt32(this.OffsetX) + countCikl * this.NumberOfData;
                }

		        int newX = iendX;
		        foreach (ScopeLine chan in this.channels)
		        {
                    int tmpX = iendX;
		            // Skips a channel whose bit is clear or whose scale is 0.
		            if ((usedChannel & (1 << ii)) != 0 && chan.unitPerDivY != 0)
                    {                        
                        if (!this.ManualTrig)
                        {
                            if (trigState)
                            {
                                if (istartX == 0)
                                {
                                    if (trigChannel == ii)
                                    {
                                        // Trigger line at the shifted centre. Example: OffsetX
                                        // -10, BaseSampleRate 1, PixelPerDiv 20, SecPerDivX 4 and
                                        // width 400 give 10 * 20 / 4 + 200 = 250.
                                        int trigMark = Convert.ToInt32(this.OffsetX * this.BaseSampleRate * this.PixelPerDiv / this.SecPerDivX * (-1) + picture.Width / 2);
                                        PelnoZosDraw.DrawLine2P(picture, new Point(trigMark, 0), new Point(trigMark, picture.Height), Color.Yellow);
                                    }
                                }
                                // On the first trigger of a run, the offset is reset to 0 and a
                                // full redraw is requested instead of drawing this channel now.
                                if (trigState && !this.measStop && trigPosVal == 0 && !this.reDraw)
                                {
                                    this.OffsetX = 0;
                                    this.reDraw = true;
                                }
                                else if (!chan.DrawAll(picture, od, trigPos, ende, start, istartX, ref tmpX))
                                    bRetvalue = false;
                            }
                            else if (!chan.DrawAll(picture, od, 0, ende, start, istartX, ref tmpX))
                            {
                                bRetvalue = false;
                            }
                        }
                        else if (!chan.DrawAll(picture, od, 0, ende, start, istartX, ref tmpX))
                            bRetvalue = false;


                        if (newX > tmpX)
                            newX = tmpX;
                    }
                    ii++;
		        }

                // Saved so that TriggerPos and the next DrawAll can see that a trigger was already
                // handled.
                trigPosVal = trigPos;

                // A triggered run stops itself once the traces come within 10 pixels of the right
                // edge.
                if (newX > picture.Width-10 & trigState && !this.measStop)
                    this.measStop = true;

                iendX= newX;
		        return bRetvalue;
	        }
	        catch (System.Exception)
	        {
                return false;
	        }
        }

        /// <summary>
        /// Runs once: it sets the flag and the event so a blocked thread can wake, then aborts the
        /// thread while holding the lock.
        /// </summary>
        public void KillThread()
        {
            if (!fKillThread)
            {
                lock (scopeLock)
                {
                    fKillThread = true;
                    RefreshAllEvent.Set();
                    this.PaintingThread.Abort();
                }
            }

        }
        /// <summary>
        /// Body of the painting thread. It builds the initial grid, shows it, then loops until
        /// fKillThread is set, running one command per pass and marshalling Refresh to the UI
        /// thread after each. Any exception ends the thread quietly.
        /// </summary>
        private void DoPainting()
        {
            if (netPen == null)
                netPen = new Pen(Color.White);
            else
                netPen.Color = Color.White;

            bool bSumWovFilled = false;

            try
            {
               lock (this.scopeLock)
               {
                    // A zero-size client area would make the Bitmap constructor throw, so
                    // netPicture stays null until a Resize arrives.
                    if (PaintSize.Width == 0 || PaintSize.Height == 0)
                        netPicture = null;
                    else
                    {
                        if (netPicture != null)
                            netPicture.Dispose();
                        netPicture = new Bitmap(PaintSize.Width, PaintSize.Height);
                        m_bmpOffscreen = DrawNet(netPicture);
                    }
                    IndexReady iReady = new IndexReady(PaintSize.Width);
                    Command = eCmd.Wait;
                }
                Invoke(this.dRefresh);
                while (!fKillThread)
                {
                    int ctrlSizeX = PaintSize.Width;
                    int ctrlSizeY = PaintSize.Height;

                    switch (Command)
                    {
                        case eCmd.Start:
                            lock (this.scopeLock)
                            {
                                Direct.Service.Oscilloscope.Start();

                                startX = 0;
                                countCikl = 0;
                                measStop = false;
                                Command = eCmd.NoOperation;
                            }
                            break;
                        // Tells the service the new width in pixels and rebuilds the grid, using a
                        // 1x1 bitmap when the area has collapsed. It also drops the markers' saved
                        // backgrounds and restarts drawing at the left edge.
                        case eCmd.Resize:
                            lock (scopeLock)
                            {
                                Direct.Service.Oscilloscope.SetCtrlWidth(ctrlSizeX);
                                if (netPicture != null)
                                    netPicture.Dispose();
                                if (ctrlSizeX > 0 && ctrlSizeY > 0)
                                    netPicture = new Bitmap(ctrlSizeX, ctrlSizeY);
                                else
                                    netPicture = new Bitmap(1, 1);

                                this.markHorZ.ResPicture();
                                this.markHor1.ResPicture();
                                this.markVert.ResPicture(); 
                                this.netReDraw = true;
                                if (this.m_bmpOffscreen != null)
                                    this.m_bmpOffscreen.Dispose();
                                m_bmpOffscreen = DrawNet(netPicture);
                                startX = 0;
                                Command = eCmd.NoOperation;
                            }
                            break;
                        case eCmd.NoOperation:
                            lock (scopeLock)
                            {
                                if (m_bmpOffscreen != null)
                                {
                                    // A pending reDraw from DrawAll, ClrScr or SetHScrollValue is
                                    // applied here, before the next strip is drawn.
                                    if (this.reDraw)
                                    {
                                        startX = 0;
                                        this.reDraw = false;
                                        m_bmpOffscreen.Dispose();
                                        m_bmpOffscreen = this.DrawNet(netPicture);
                                    }
                                    // fact is the number of samples per pixel. Below 1 each strip
                                    // covers 100 / fact pixels, otherwise 100. Example: fact 0.5
                                    // gives a 200-pixel strip.
                                    double fact = this.SecPerDivX / (this.BaseSampleRate * this.PixelPerDiv);
                                    int endX = startX + 100;
                                    if (fact < 1)
                                        endX = startX + (int)(100 / fact);
                                    else
                                        endX = startX + 100;

                                    bool rvB = DrawAll(m_bmpOffscreen, DotsOnly, startX, ref endX, countCikl);
                                    startX = endX;
                                    // When fact is above 1 the next strip starts 2 pixels back, so
                                    // consecutive strips overlap.
                                    if (fact > 1)
                                        startX -= 2;

                                    if (!rvB)
                                    {
                                        // Once nothing more can be drawn, the thread idles unless
                                        // fact is below 1 and this is the first pass since the
                                        // last poll. In that case, near the right edge it shifts
                                        // OffsetX by one page and restarts at x = 0.
                                        if ((fact < 1 & bSumWovFilled) || fact >= 1 || this.measStop)
                                        {
                                            Command = eCmd.Wait;
                                        }
                                        else if (startX >= ctrlSizeX - 25)
                                        {
                                            // die rechte Kante erreicht  muss verschoben werden
                                            // Berechnung der OffsetX
                                            int setPix = (int)(ctrlSizeX / this.PixelPerDiv * this.SecPerDivX / this.BaseSampleRate);
                                            // Shift in samples for one page. Example: width 400,
                                            // PixelPerDiv 40, SecPerDivX 2 and BaseSampleRate 0.5
                                            // give 10 * 2 / 0.5 = 40.
                                            this.OffsetX += setPix;
                                            startX = 0;
                                        }
                                        else
                                            Command = eCmd.Wait;
                                    }
                                    bSumWovFilled = true;
                                }
                            }
                            break;
                        case eCmd.Wait:
                            if (measStop)
                            {
                                // clearRdy is cleared before blocking, so the next Continue call
                                // sets the event again.
                                this.clearRdy = false;
                                RefreshAllEvent.WaitOne();
                                // After waking, drawing restarts at the left edge on a fresh grid,
                                // unless the thread is being killed.
                                startX = 0;

                                if (!fKillThread)
                                {
                                    lock (scopeLock)
                                    {
                                        if (m_bmpOffscreen != null)
                                            m_bmpOffscreen.Dispose();
                                        m_bmpOffscreen = DrawNet(netPicture);
                                    }
                                }
                            }
                            else
                            {
                                // While running the thread polls every 100 ms instead of blocking,
                                // and the first NoOperation pass after each poll doesn't go idle.
                                Thread.Sleep(100);
                                bSumWovFilled = false;
                                lock (scopeLock)
                                {

                                    if (startX >= ctrlSizeX - 25)
                                    {
                                        // die rechte Kante erreicht  muss verschoben werden
                                        // Berechnung der OffsetX
                                        int setPix = (int)(ctrlSizeX / this.PixelPerDiv * this.SecPerDivX / this.BaseSampleRate);
                                        this.OffsetX += setPix;
                                        startX = 0;
                                    }
                                    // Wraps the offset into the buffer and counts the cycle.
                                    // Example: OffsetX 1040 with NumberOfData 1000 gives 40, and
                                    // countCikl grows by one.
                                    if (this.OffsetX > this.NumberOfData)
                                    {
                                        this.OffsetX = this.OffsetX % this.NumberOfData;
                                        this.countCikl++;
                                    }
                                }
                            }

                            if (!fKillThread)
                            {
                                lock (scopeLock)
                                {
                                    // Goes back to drawing only if no other command, such as
                                    // Resize, arrived during the wait.
                                    if (Command == eCmd.Wait)
                                        Command = eCmd.NoOperation;
                                }
                            }
                            break;
                    }
                    
                    if (!fKillThread)
                        try { Invoke(this.dRefresh); }
                        catch { }
                }
            }
            catch 
            { }
        }

        /// <summary>
        /// Runs under the lock so the painting thread can't swap or dispose the offscreen bitmap
        /// while it is being copied.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (this.scopeLock)
            {
                if (m_bmpOffscreen != null)
                {
                    // Markers are drawn into the offscreen bitmap only while the thread isn't
                    // drawing strips. The vertical marker uses the negated samples-to-pixels scale
                    // and the horizontal ones use MouseDeltaY.
                    if (this.Command != eCmd.NoOperation)
                    {
                        markVert.DrawMarker(this.OffsetX,
                                            this.BaseSampleRate * this.PixelPerDiv / this.SecPerDivX * (-1),
                                            m_bmpOffscreen,
                                            false);
                        this.markHorZ.DrawMarker(this.MouseDeltaY,
                                                1,
                                                m_bmpOffscreen,
                                                false);
                        // The difference marker is drawn only at its own position; while it
                        // matches the zero marker it is erased once, and it takes the zero
                        // marker's saved background.
                        if (this.markHor1.Position != this.markHorZ.Position)
                            this.markHor1.DrawMarker(this.MouseDeltaY,
                                                    1,
                                                    m_bmpOffscreen,
                                                    false);
                        else 
                            if (this.markDrawn)  
                            {
                                this.markHor1.RemoveMarker(m_bmpOffscreen);
                                this.markHor1.BackRGB = this.markHorZ.BackRGB;
                                this.markDrawn = false;
                            }
                             
                    }
                    else
                        if (this.measStop)
                        {
                            this.markVert.ResPicture();
                            this.markHorZ.ResPicture();
                            this.markHor1.ResPicture(); 
                        }

                    e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
                }
                else
                    if (this.netPicture != null)
                        e.Graphics.DrawImage (netPicture, 0,0);
            }

            base.OnPaint(e);
        }

        public double MouseDeltaY
        {
            get
            {
                return this.fMouseDeltaY;
            }
            set
            {
                // Only a real change takes the lock and wakes the thread.
                if (value != this.MouseDeltaY)
                {
                    lock (this.scopeLock)
                    {
                        this.fMouseDeltaY = value;
                    }
                    this.Continue();
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            bMouseDown = true;
            MouseY = e.Y;
            MouseX = e.X;
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (bMouseDown)
            {
                int deltaX = e.X - MouseX;
                int deltaY = e.Y - MouseY;
                // Only a mostly horizontal drag scrolls. It converts pixels to samples through
                // PageSample. Example: width 400, PageSample 40 and a 100-pixel drag to the right
                // give an offset 10 samples lower, clamped to the scroll limits.
                if (Math.Abs(deltaX) >= Math.Abs(deltaY))
                {
                    double setp = fOffsetX;
                    if (this.Width != 0)
                        setp = fOffsetX - (double)deltaX / (double)Width * PageSample();
                    if (setp > scrollMax)
                        setp = (double)scrollMax;
                    if (setp < scrollMin)
                        setp = (double)scrollMin;
                    // Reports the new value through SetScrollValue rather than setting OffsetX
                    // here, and stays silent when the offset would not change.
                    if (fOffsetX != setp)
                        if (this.SetScrollValue != null)
                            SetScrollValue(Convert.ToInt32 (setp));
                }
            }
            bMouseDown = false;
            base.OnMouseUp(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Only the first background erase is passed on; later paints are fully covered by the
            // bitmap from OnPaint.
            if (firstRun)
            {
                base.OnPaintBackground(e);
                firstRun = false;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Aborts the painting thread and leaves fKillThread set, which lets the next
            // OnHandleCreated start a replacement.
            this.KillThread();
            base.OnHandleDestroyed(e);
        }
        #endregion
    }
}
