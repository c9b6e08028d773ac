/*
 * Shows a machine time log as a chart with one row per day, whose coloured segments are sized by
 * duration on a 24-hour axis and split into one band per channel, or as a pie giving each state's
 * share for one day or for all days. Callers run ToolClear to create the per-day lists, feed them
 * through PartsNext, ToolNext and PowerNext, fill Items, then call ScrollBarOptions or
 * InvalidateAll. InvalidateAll paints either view into an off-screen bitmap that OnPaint only
 * copies. DrawCircle turns the chosen days into ten angles that DrawCircles paints; SaveData
 * writes the same shares and every segment to a semicolon-separated file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;

using System.Text.RegularExpressions;

using System.Management;
using System.Drawing.Drawing2D;

namespace TelmeDor
{
    /// <summary>
    /// Layout used by all drawing: rows start at heightMain and are lineHeight pixels apart, the
    /// date column is dateWidth wide, and the plot area, Width - dateWidth - scrollsize - 4 pixels,
    /// covers 24 hours at zoom 1 and fScore times that when zoomed. The visible part is shifted
    /// left by hscrollValue pixels and begins with row vscrollValue.
    /// </summary>
    public class TimeLogDiagram:UserControl
    {
        #region --- Variables ---

        /// <summary>
        /// In the pie, true measures every share against the whole span of the shown days (idrawDay
        /// × 24 hours), so unlogged time stays as an empty sector; false rescales the logged groups
        /// to fill the full circle and gives their percentages against the logged sum.
        /// </summary>
        public bool DrawAllHours = true;
        private string strTitle = "";
        /// <summary>
        /// Number of channel bands each row is split into; it starts from the global setting and
        /// changes only in SetChannelNrMax, which grows it or, for a negative value, resets it to
        /// 1.
        /// </summary>
        private int SetChannelNr = AlnoTo.Parameters.Params.NumbOfUsedChannels;
        /// <summary>
        /// Per-channel pixel cursor used by DrawItem: where the next segment of that channel
        /// starts, measured from the plot's left edge before horizontal scrolling; it is reset to
        /// zero at each row's first sub-item.
        /// </summary>
        private double[] startX = new double[Config.NumberOfChannels];

        /// <summary>
        /// Index of the Items row drawn in the top visible position, copied from the vertical bar's
        /// Value.
        /// </summary>
        private int vscrollValue = 0;
        /// <summary>
        /// Horizontal offset in pixels, set to ten times the horizontal bar's Value, so one bar
        /// step moves the plot by 10 pixels.
        /// </summary>
        private int hscrollValue = 0;

        private readonly int scrollsize = Config.SizeScroll;

        /// <summary>
        /// Size seen by the last OnResize, so a resize event that leaves the size unchanged does
        /// not rebuild the buffer.
        /// </summary>
        private int oldWidth = 0;
        private int oldHeight = 0;

        /// <summary>
        /// State colours shared by the row bars, the legend boxes and, through CheckAngleVal, the
        /// pie sectors.
        /// </summary>
        private SolidBrush brushText = new SolidBrush(SystemColors.WindowText);
        private SolidBrush brushBack = new SolidBrush(SystemColors.Window);
        private SolidBrush brushWhite = new SolidBrush(Color.White);
        private SolidBrush brushPOff = new SolidBrush(Color.DarkGray );
        private SolidBrush brushAut = new SolidBrush(Color.Blue);
        private SolidBrush brushMdi = new SolidBrush(Color.CadetBlue);
        private SolidBrush brushAlarm = new SolidBrush(Color.Red);
        private SolidBrush brushAutSt = new SolidBrush(Color.Green);
        private SolidBrush brushTest = new SolidBrush(Color.Indigo);
        private SolidBrush brushEdit = new SolidBrush(Color.Gold);
        private SolidBrush brushJog = new SolidBrush(Color.Brown);
        private SolidBrush brushSt = new SolidBrush(Color.Lime);

        /// <summary>
        /// penFrame frames the dates of rows flagged IsSunday; penGrid draws outlines, grid lines
        /// and the button arrows; penGridDot draws the dashed time divisions.
        /// </summary>
        private Pen penFrame = new Pen(Color.Red);
        private Pen penGrid = new Pen(SystemColors.Control);
        private Pen penGridDot = new Pen(SystemColors.Control);

        /// <summary>
        /// Off-screen image holding the whole painted control; OnResize replaces it at each new
        /// size and graphicsBuffer draws into it. While graphicsBuffer is null, InvalidateAll and
        /// both scroll handlers do nothing.
        /// </summary>
        private Bitmap bitmapBuffer = null;
        private Graphics graphicsBuffer = null;

        /// <summary>
        /// Height of one day row in pixels including a 10 pixel gap under the bar: 50 with one
        /// channel, otherwise 20 per channel plus 10, so three channels give 70 and heightOneCh =
        /// (70 - 10) / 3 = 20.
        /// </summary>
        private int lineHeight = 50;
        private int dateWidth = 0;
        /// <summary>
        /// Height of the top strip that holds the legend, the round corner buttons and the hour
        /// labels; rows are drawn below it.
        /// </summary>
        private int heightMain = 40;
        /// <summary>
        /// Horizontal bar value worked out by ScrollWheel to keep the point under the mouse in
        /// place after a zoom step; ScrollBarOptions uses it once instead of the bar's current
        /// value and sets it back to 0.
        /// </summary>
        private int ofsX = 0;
        /// <summary>
        /// Zoom factor of the time axis: 1 fits 24 hours into the plot width, each wheel step
        /// multiplies or divides it by 1.2, and ScrollWheel keeps it between 1 and 10000.
        /// </summary>
        private float fScore = 1.0f;
        /// <summary>
        /// Measured size of a five-character time label in fontText; its height sizes text lines
        /// and legend boxes, its width is the least spacing kept between hour labels.
        /// </summary>
        private SizeF timeSize;
        /// <summary>
        /// Count of whole rows that fit below the top strip and above the horizontal bar; DrawItems
        /// draws one more so a partly visible last row is filled too.
        /// </summary>
        private int lineNumber = 0;
        private int heightOneCh = 0;
        /// <summary>
        /// Set by OnDoubleClick to the RowIndex found under the pointer in a row, and back to -1 at
        /// the start of every double-click; no code in this class reads it.
        /// </summary>
        public int RowIndexJump = -1;



        private VScrollBar vScrollBar = null;
        private HScrollBar hScrollBar = null;

        private Font fontText = null;
        private Font fontText2 = null;

        /// <summary>
        /// Space in pixels taken by the vertical bar (scrollWidth) and the horizontal bar
        /// (scrollHeight), either 0 or scrollsize. The Vis flags keep whether each bar is needed,
        /// so InvalidateAll can hide both in the pie view and bring back the needed ones
        /// afterwards.
        /// </summary>
        private int scrollWidth;
        private int scrollHeight;
        private bool VisScrollH = false;
        private bool VisScrollV = false;
        /// <summary>
        /// True while the pie view is shown instead of the rows; InvalidateAll and the mouse, wheel
        /// and key handlers branch on it.
        /// </summary>
        private bool bDrawCircle = false;

        /// <summary>
        /// Pen of the current ray during the pie sweep, recoloured by CheckAngleVal whenever the
        /// sweep enters a new state group.
        /// </summary>
        private Pen penCircle = new Pen(Color.DarkGray);
        private SolidBrush brushDraw = new SolidBrush(Color.Gray);
        /// <summary>
        /// Fill colour of the three navigation buttons drawn beside the pie.
        /// </summary>
        private Color ColorButton = Color.Gray;

        /// <summary>
        /// Sector sizes in degrees computed by DrawCircle, one per state group: 0 power off or on,
        /// 1 alarm, 2 edit, 3 test, 4 moving, 5 moving start, 6 MDi, 7 MDi start, 8 Auto, 9
        /// AutoStart. They add up to 360 only when the shown days are logged for their full 24
        /// hours.
        /// </summary>
        private double[] angleArr = new double[10];
        /// <summary>
        /// Sweep state shared by DrawCircles and CheckAngleVal: dangle is the end angle of the
        /// current group, dangleCalc the angle of the ray just drawn, indexArr the group being
        /// painted.
        /// </summary>
        private double dangle = 0;
        private double dangleCalc = 0;
        private int indexArr = 0;

        private int drawCH = 0;
        /// <summary>
        /// Row the pie currently sums: -1 for all days, a row index for one day, or Items.Count
        /// after stepping past the last row, which again sums all days but lets one step back reach
        /// the last row.
        /// </summary>
        private int drawIndex = -1;
        /// <summary>
        /// Centres the channel number inside its button in the pie view.
        /// </summary>
        private StringFormat sf = new StringFormat();
        /// <summary>
        /// Number of days summed by the last DrawCircle; it turns angles back into hours as angle /
        /// 360 × idrawDay × 24.
        /// </summary>
        private int idrawDay = 0;

        /// <summary>
        /// Cleared by OnMouseDown when the press lands right of the pie, so a double-click on the
        /// text or the buttons there does not leave the pie view.
        /// </summary>
        private bool bEnChange = true;
        /// <summary>
        /// Last mouse-down event; OnMouseUp measures the drag from it and OnDoubleClick hit-tests
        /// its position.
        /// </summary>
        private MouseEventArgs saveM = null;
        /// <summary>
        /// Set by DrawCircles: radius is the pie's radius and centerX the x of the pie's left edge;
        /// OnMouseDown uses both to locate the buttons to the right of the pie.
        /// </summary>
        private int radius = 0;
        private int centerX = 0;

        /// <summary>
        /// Set by ScrollBarOptions(true) and cleared when DrawCircle recomputes the pie, so it
        /// stays true only when the angles were not recomputed since the last full layout;
        /// VisibleCircle then recomputes them before showing the pie.
        /// </summary>
        private bool bwasclear = false;

        /// <summary>
        /// Tool-change and part counts: index 0 holds the total, 1 to NumberOfChannels one channel
        /// each. PartsNext and ToolNext add to them, and DrawCircle overwrites them with the sums
        /// over the shown days.
        /// </summary>
        ulong[] numOfTcodeAut = new ulong[Config.NumberOfChannels+1];
        ulong[] numOfPartsAut = new ulong[Config.NumberOfChannels+1];
        /// <summary>
        /// Per-index lists of counts by day index, parallel to the arrays above; their elements
        /// stay null until ToolClear creates them.
        /// </summary>
        private List<ulong>[] listofTcode = new List<ulong>[Config.NumberOfChannels+1];
        private List<ulong>[] listofParts = new List<ulong>[Config.NumberOfChannels+1];
        /// <summary>
        /// Part times over all channels, in TimeSpan ticks as DrawCircles shows them. The average
        /// is each new time averaged with the previous result, so times 10, 20 and 30 give 10, 15
        /// and 22; DrawCircle replaces all three with the shown days' figures.
        /// </summary>
        private long lpartTimeMin = long.MaxValue;
        private long lpartTimeMax = 0;
        private long lpartTimeAvg = 0;

        /// <summary>
        /// Per channel (index 0 for all) and per day, the minimum, maximum and average part time;
        /// DrawCircle reads only index 0.
        /// </summary>
        private List<PartTimesItem>[] listofParttimes = new List<PartTimesItem>[Config.NumberOfChannels+1];
        /// <summary>
        /// Hours per row; together with 3,600,000 milliseconds per hour it turns a TimeValue into
        /// its share of a row.
        /// </summary>
        private readonly int maxH = 24;

        /// <summary>
        /// Scratch values of DrawItem, kept as fields.
        /// </summary>
        int itemp = 0;
        int ch = 0;

        /// <summary>
        /// Energy meter reading per day index, with a second reading series beside it; a day's use
        /// is its reading minus the previous day's. DrawCircles labels the difference in Wh, or
        /// divided by 1000 in kWh.
        /// </summary>
        private List<float> listofPower = new List<float>();
        private List<float> listofPowerBack = new List<float>();
        /// <summary>
        /// powerFirst and powerFirstBack keep the first readings received as the baseline for the
        /// first day; powerAct and powerActBack hold the use over the days DrawCircle last summed.
        /// </summary>
        float powerFirst = 0;
        float powerFirstBack = 0;
        float powerAct = 0;
        float powerActBack = 0;

        /// <summary>
        /// One entry per day row; a row's position in this list is the day index used by the part,
        /// tool and energy lists.
        /// </summary>
        public TimeLogItemCollection Items = new TimeLogItemCollection();

        private System.ComponentModel.IContainer components = null;
        #endregion --- Variables ---

        /// <summary>
        /// Builds the fonts and a 10 × 10 buffer first so text can be measured before the control
        /// has its real size, then sizes the rows from the channel count and measures the date and
        /// time labels that set the column widths. OnResize later replaces the small buffer with
        /// one of full size.
        /// </summary>
        public TimeLogDiagram()
        {

            fontText = new Font(Config.FontNameForm, 10*Config.ScaleDPI, FontStyle.Bold);
            fontText2 = new Font(Config.FontNameForm, 6 * Config.ScaleDPI, FontStyle.Bold);

            if (Height < 10)
            {
                this.Height = 10;
            }

            if (Width < 10)
            {
                this.Width = 10;
            }

            bitmapBuffer = new Bitmap(10, 10);
            graphicsBuffer = Graphics.FromImage(bitmapBuffer);

            InitializeComponent();
            lineHeight = 50;
            // One channel keeps the 50 pixel row; more channels get 20 pixels each plus the 10
            // pixel gap, and each band is the row height without the gap divided by the channel
            // count.
            if (SetChannelNr <= 1)
            {
                SetChannelNr = 1;
            }
            else
            {
                lineHeight = 20 * SetChannelNr + 10;
            }
            heightOneCh = (lineHeight - 10) / SetChannelNr;

            penGridDot.DashStyle = DashStyle.Dash;
            // The date column is as wide as a sample date text plus one pixel, so every row's date
            // fits left of the plot.
            timeSize = graphicsBuffer.MeasureString("20:00", fontText);
            dateWidth = (int)graphicsBuffer.MeasureString("2013.02.29.", fontText).Width+1;
            heightMain = 40;

            SetLineNumber();

            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
        }//End TimeLogDiagram

        #region --- Parts / Tools / Power ---
        /// <summary>
        /// Counts one finished part for day index day. The total at index 0 always grows; the
        /// channel count and the minimum, maximum and average part times grow only for an automatic
        /// part (baut) on a channel from 1 to NumberOfChannels with a positive time. ToolClear must
        /// have run first, since it creates the lists used here.
        /// </summary>
        public void PartsNext(int chM, long timeparts, bool baut, int day)
        {
            numOfPartsAut[0]++;
            if (day < listofParts[0].Count)
            {
                listofParts[0][day]++;
            }
            else
            {
                // The day lies past the list end: pad the missing days with 0 and append 1 for
                // this day. For day 3 and an empty list, zeros go to indexes 0 to 2 and the 1 to
                // index 3.
                while (day >= listofParts[0].Count + 1)
                {
                    listofParts[0].Add(0);
                }
                listofParts[0].Add(1);
            }

            if (baut && chM > 0 && chM < numOfPartsAut.Length && timeparts > 0)
            {
                numOfPartsAut[chM]++;
                if (day < listofParts[chM].Count)
                {
                    listofParts[chM][day]++;
                }
                else
                {
                    while (day >= listofParts[chM].Count + 1)
                    {
                        listofParts[chM].Add(0);
                    }
                    listofParts[chM].Add(1);
                }

                // Grow the day list with fresh items whose minimum starts at long.MaxValue, so the
                // first part of a day sets it.
                while (day >= listofParttimes[0].Count)
                {
                    listofParttimes[0].Add(new PartTimesItem());
                }

                if (lpartTimeMin > timeparts)
                {
                    lpartTimeMin = timeparts;
                }
                if (lpartTimeMax < timeparts)
                {
                    lpartTimeMax = timeparts;
                }
                // Same running average as AddPartTime, here across every day.
                lpartTimeAvg = lpartTimeAvg == 0 ? timeparts : (lpartTimeAvg + timeparts) / 2;

                AddPartTime(listofParttimes[0][day], timeparts);

                while (day >= listofParttimes[chM].Count)
                {
                    listofParttimes[chM].Add(new PartTimesItem());
                }

                AddPartTime(listofParttimes[chM][day], timeparts);
            }
        }//End PartsNext

        /// <summary>Takes one part's time into a day's minimum, maximum and average.</summary>
        private static void AddPartTime(PartTimesItem item, long timeparts)
        {
            if (item.TimeMin > timeparts)
            {
                item.TimeMin = timeparts;
            }
            if (item.TimeMax < timeparts)
            {
                item.TimeMax = timeparts;
            }
            // An average of 0 means no part yet, so the first time is taken as it is; later times
            // are halved in with the previous result.
            item.TimeAvg = item.TimeAvg == 0 ? timeparts : (item.TimeAvg + timeparts) / 2;
        }

        /// <summary>
        /// Counts one tool change for day index day, in the total and, when baut is set and chM
        /// lies between 1 and NumberOfChannels, for that channel; missing days are padded with 0 as
        /// in PartsNext.
        /// </summary>
        public void ToolNext(int chM, bool baut, int day)
        {
            numOfTcodeAut[0]++;
            if (day < listofTcode[0].Count)
            {
                listofTcode[0][day]++;
            }
            else
            {
                while (day >= listofTcode[0].Count + 1)
                {
                    listofTcode[0].Add(0);
                }
                listofTcode[0].Add(1);
            }

            if (baut && chM > 0 && chM < numOfTcodeAut.Length)
            {
                numOfTcodeAut[chM]++;
                if (day < listofTcode[chM].Count)
                {
                    listofTcode[chM][day]++;
                }
                else
                {
                    while (day >= listofTcode[chM].Count + 1)
                    {
                        listofTcode[chM].Add(0);
                    }
                    listofTcode[chM].Add(1);
                }
            }
        }//End ToolNext

        /// <summary>
        /// Creates the per-index day lists on the first call and empties them on later ones, zeroes
        /// the counters and resets the part-time range so the next part sets the minimum again.
        /// PartsNext, ToolNext, ItemClear and DrawCircle all need the lists it creates.
        /// </summary>
        public void ToolClear()
        {
            for (int i = 0; i < numOfTcodeAut.Length; i++)
            {
                numOfTcodeAut[i] = 0;
            }
            for (int i = 0; i < numOfPartsAut.Length; i++)
            {
                numOfPartsAut[i] = 0;
            }
            for (int i = 0; i < listofParts.Length; i++)
            {
                if (listofParts[i] == null)
                {
                    listofParts[i] = new List<ulong>();
                }
                else
                {
                    listofParts[i].Clear();
                }
            }
            for (int i = 0; i < listofTcode.Length; i++)
            {
                if (listofTcode[i] == null)
                {
                    listofTcode[i] = new List<ulong>();
                }
                else
                {
                    listofTcode[i].Clear();
                }
            }
            for (int i = 0; i < listofParttimes.Length; i++)
            {
                if (listofParttimes[i] == null)
                {
                    listofParttimes[i] = new List<PartTimesItem>();
                }
                else
                {
                    listofParttimes[i].Clear();
                }
            }
            lpartTimeMin = long.MaxValue;
            lpartTimeMax = 0;
            lpartTimeAvg = 0;
        }//End ToolClear

        /// <summary>
        /// Drops every meter reading and both baselines, so the next PowerNext call becomes the new
        /// first reading.
        /// </summary>
        public void PowerClear()
        {
            powerFirst = 0;
            powerFirstBack = 0;
            powerAct = 0;
            powerActBack = 0;
            listofPower.Clear();
            listofPowerBack.Clear();
        }//End PowerClear

        /// <summary>
        /// Stores the meter readings for day index day; the first call after PowerClear also keeps
        /// them as baselines. An existing day is overwritten, a later day is appended after padding
        /// the gap with the last reading, so days without readings show no use. With readings [100,
        /// 150] and day 4 the list becomes [100, 150, 150, 150, 200].
        /// </summary>
        public void PowerNext(float power, float powerBack, int day)
        {
            if (listofPower.Count == 0)
            {
                powerFirst = power;
            }
            if (listofPowerBack.Count == 0)
            {
                powerFirstBack = powerBack;
            }

            if (day < listofPower.Count)
            {
                listofPower[day] = power;
                // The second series is only overwritten when it already reaches this day.
                if (day < listofPowerBack.Count)
                {
                    listofPowerBack[day] = powerBack;
                }
            }
            else
            {
                // Before any reading the padding value is 0, so a first reading for a later day
                // leaves zeros at the earlier indexes; DrawCircle checks for that case.
                float last = 0;
                if (listofPower.Count > 0)
                {
                    last = listofPower[listofPower.Count - 1];
                }
                while (day >= listofPower.Count + 1)
                {
                    listofPower.Add(last);
                }
                listofPower.Add(power);

                last = 0;
                if (listofPowerBack.Count > 0)
                {
                    last = listofPowerBack[listofPowerBack.Count - 1];
                }
                while (day >= listofPowerBack.Count + 1)
                {
                    listofPowerBack.Add(last);
                }
                listofPowerBack.Add(powerBack);
            }
        }//End PowerNext
        #endregion --- Parts / Tools / Power ---

        #region --- Open / Close / SetItemValues ---
        /// <summary>
        /// Widens the rows to ch channel bands when ch is above the current count and not above
        /// NumberOfChannels, and writes the count back to the global setting; a negative ch resets
        /// to one band, and any other ch leaves the layout alone. It only updates sizes and the row
        /// count, so ScrollBarOptions or InvalidateAll is needed to show the new height.
        /// </summary>
        public void SetChannelNrMax(int ch)
        {
            if (AlnoTo.Parameters.Params.NumbOfUsedChannels == 0)
            {
                AlnoTo.Parameters.Params.NumbOfUsedChannels = 1;
            }
            if (SetChannelNr < 1)
            {
                SetChannelNr = 1;
            }
          
            if (ch > SetChannelNr && ch <= Config.NumberOfChannels)
            {
                AlnoTo.Parameters.Params.NumbOfUsedChannels = ch;
                SetChannelNr = ch;

                lineHeight = 50;
                if (SetChannelNr <= 1)
                {
                    SetChannelNr = 1;
                }
                else
                {
                    lineHeight = 20 * SetChannelNr + 10;
                }
                heightOneCh = (lineHeight - 10) / SetChannelNr;
                SetLineNumber();
            }
            else if (ch < 0 && SetChannelNr != 1)
            {
                // Back to a single band of the default 50 pixel row height.
                AlnoTo.Parameters.Params.NumbOfUsedChannels = 1;

                lineHeight = 50;
                SetChannelNr = 1;
                heightOneCh = (lineHeight - 10) / SetChannelNr;
                SetLineNumber();
            }
        }//End SetChannelNrMax

        /// <summary>
        /// Empties the sub-items of row deleteRowNr and zeroes that day in every part, tool and
        /// part-time list, leaving the row itself in Items. A negative number or one past the last
        /// row changes nothing, and any exception, such as lists not yet created by ToolClear, is
        /// swallowed.
        /// </summary>
        public void ItemClear(int deleteRowNr)
        {
            try
            {
                if (deleteRowNr < 0)
                {
                    deleteRowNr = Items.Count - 1;
                    return;
                }
                if (deleteRowNr < Items.Count)
                {
                    Items[deleteRowNr].SubItems.Clear();

                    // The three list arrays share the length NumberOfChannels + 1, so one index
                    // covers all of them; each list is checked for length because it may not reach
                    // this day.
                    for (int i = 0; i < listofParts.Length; i++)
                    {
                        if (listofParts[i].Count > deleteRowNr)
                        {
                            listofParts[i][deleteRowNr] = 0;
                        }
                        if (listofTcode[i].Count > deleteRowNr)
                        {
                            listofTcode[i][deleteRowNr] = 0;
                        }
                        if (listofParttimes[i].Count > deleteRowNr)
                        {
                            listofParttimes[i][deleteRowNr].TimeAvg = 0;
                            listofParttimes[i][deleteRowNr].TimeMax = 0;
                            listofParttimes[i][deleteRowNr].TimeMin = long.MaxValue;
                        }
                    }
                }
            }
            catch
            {
            }
        }//End ItemClear

        /// <summary>
        /// Returns a copy of the buffer as last painted, either the rows or the pie; the caller
        /// owns the copy.
        /// </summary>
        public Bitmap GetBitmapCircle()
        {
            return new Bitmap(bitmapBuffer);
        }//End GetBitmapCircle
        #endregion --- Open / Close / SetItemValues ---

        #region --- Properties ---

        /// <summary>
        /// Switches between the rows and the pie. Turning the pie on right after a full layout
        /// recomputes its angles for all days through DrawCircle(-1); otherwise the stored angles
        /// are painted again as they are.
        /// </summary>
        public bool VisibleCircle
        {
            get { return bDrawCircle; }
            set 
            {
                if (this.bDrawCircle != value)
                {
                    bDrawCircle = value;

                    if (bwasclear)
                    {
                        DrawCircle(-1);
                    }
                    else
                    {
                        InvalidateAll();
                    }
                }
            }
        }

        /// <summary>
        /// Channel the pie and SaveData count, zero-based; values outside 0 to NumberOfChannels - 1
        /// are ignored, and with one band it is forced to 0. Setting it does not repaint; the next
        /// DrawCircle uses it.
        /// </summary>
        public int ChannelIndex
        {
            get { return drawCH; }
            set
            {
                if (value >= 0 && value < Config.NumberOfChannels)
                {
                    if (SetChannelNr > 1)
                    {
                        drawCH = value;
                    }
                    else
                    {
                        drawCH = 0;
                    }
                }
            }
        }



        #endregion --- Properties ---

        #region --- Settings ---

     

        /// <summary>
        /// BackColor becomes the buffer's clear colour at every repaint and cbutt the fill of the
        /// pie's navigation buttons; both take effect through the repaint at the end.
        /// </summary>
        public void SetColors(Color back, Color fore,Color cbutt)
        {
            this.BackColor = back;
            this.ForeColor = fore;
            ColorButton = cbutt;

            InvalidateAll();
        }//Color
        #endregion --- Settings ---

        #region --- Mouse ---
        /// <summary>
        /// Scrollrad
        /// </summary>
        public void ScrollWheel(int posX, int Clicks, int Delta)
        {
            // Handles one wheel step at x position posX, where only the sign of Delta matters. In
            // the pie view it steps to the next or previous day; over the date column it scrolls
            // rows; anywhere else it zooms the time axis by 1.2 around the pointer.
            try
            {
                if (bDrawCircle)
                {
                    DrawCircleNext(Delta > 0);
                    return;
                }
          
                int changeV = 0;
                double da = 0.5;

                if (posX < dateWidth)
                {
                    if (vScrollBar != null)
                    {
                        // Rows per step follow the system wheel setting, limited to 1 to
                        // lineNumber, and a positive Delta scrolls up; a step whose target fails
                        // the range test is dropped rather than clamped.
                        changeV = SystemInformation.MouseWheelScrollLines;
                        if (changeV > lineNumber)
                        {
                            changeV = lineNumber;
                        }
                        if (changeV < 1)
                        {
                            changeV = 1;
                        }
                        if (Delta > 0)
                        {
                            changeV = -1 * changeV;
                        }

                        changeV = vScrollBar.Value + changeV;
                        if (changeV >= vScrollBar.Minimum && changeV < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                        {
                            vScrollBar.Value = changeV;
                        }
                    }
                    return;
                }

                // da is the pointer's position as a fraction of the plot width; it stays 0.5, the
                // centre, when the pointer is on the date column edge or over the vertical bar.
                if (posX > dateWidth && posX < Width - scrollsize)
                {
                    da = ((double)(posX - dateWidth) / (double)((Width - dateWidth - scrollsize - 4)));
                }


                // Keeps the time under the pointer in place: with plot width 1000, hscrollValue 0
                // and da 0.5, the point at 500 pixels moves to 600 after zooming in, so ofsX =
                // (600 - 500) / 10 = 10 bar steps, an offset of 100 pixels.
                if (Delta > 0)
                {
                    this.fScore *= 1.2f;

                    ofsX = Convert.ToInt32(((hscrollValue + (Width - dateWidth - scrollsize - 4) * da) * 1.2f - (Width - dateWidth - scrollsize - 4) * da) / 10f);
                }
                else
                {
                    this.fScore /= 1.2f;

                    ofsX = Convert.ToInt32(((hscrollValue + (Width - dateWidth - scrollsize - 4) * da) / 1.2f - (Width - dateWidth - scrollsize - 4) * da) / 10f);
                }
                // At either limit the zoom is clamped and ofsX cleared, so ScrollBarOptions keeps
                // the bar's current value instead of a computed one.
                if (fScore < 1)
                {
                    fScore = 1;
                    ofsX = 0;
                }
                if (fScore > 10000)
                {
                    fScore = 10000;
                    ofsX = 0;
                }

                // Recomputes the bar ranges, applies ofsX and repaints through DrawCircle(-1).
                ScrollBarOptions(true);
            }
            catch
            {
            }
        }//End ScrollWheel

        #endregion --- Mouse ---

        #region --- Paint ---

        /// <summary>
        /// Rows that fit: with Height 400, heightMain 40, no horizontal bar and lineHeight 50 that
        /// is (400 - 40 - 0) / 50 = 7.
        /// </summary>
        private void SetLineNumber()
        {
            if (lineHeight != 0)
            {
                lineNumber = (Height - heightMain - scrollHeight) / lineHeight;
            }
        }//End SetLineNumber

        /// <summary>
        /// Decides which bars the content needs, adds, sizes or removes them and sets their ranges.
        /// With all set it also writes the horizontal offset directly and ends with DrawCircle(-1),
        /// which repaints; OnResize passes false and repaints itself. It must run whenever Items,
        /// the zoom or the size change, since bar ranges are computed only here.
        /// </summary>
        public void ScrollBarOptions(bool all)
        {
            // fs is the plot width at the current zoom, that is every pixel the rows need
            // horizontally.
            int fs = Convert.ToInt32((Width - dateWidth - scrollsize - 4) * fScore);
            if (fs < 0)
            {
                fs = 0;
            }

            int lNr = 0;
            if (Items != null)
            {
                lNr = Items.Count;
            }

            // Everything fits both ways: drop both bars and reset the offsets to the start.
            if (fs < ClientSize.Width && lNr * lineHeight < Height - heightMain)
            {

                if (Controls.Contains(vScrollBar))
                {
                    Controls.Remove(vScrollBar);

                    vScrollBar.Minimum = 0;
                    vscrollValue = 0;
                    vScrollBar.Maximum = 0;
                    scrollWidth = 0;
                    VisScrollV = false;
                }
                if (hScrollBar != null)
                {
                    // The handler is detached before the bar is zeroed, so resetting it does not
                    // trigger a repaint.
                    hScrollBar.ValueChanged -= hScrollBar_ValueChanged;

                    if (Controls.Contains(hScrollBar))
                    {
                        Controls.Remove(hScrollBar);
                    }

                    hScrollBar.Minimum = 0;
                    hscrollValue = 0;
                    hScrollBar.Value = 0;
                    hScrollBar.Maximum = 0;
                    hScrollBar = null;
                    scrollHeight = 0;
                    VisScrollH = false;
                }
            }
            else
            {
                // Each bar takes room from the other, so each need is tested again once the
                // other's size is known: a horizontal bar lowers the rows' space and may bring in
                // a vertical one, which narrows the plot and may bring in a horizontal one.
                scrollHeight = 0;
                if (fs > this.ClientSize.Width)
                {
                    scrollHeight = scrollsize;
                }
                scrollWidth = 0;
                if (lNr * lineHeight > Height - heightMain)
                {
                    scrollWidth = scrollsize;
                }

                if (fs > this.ClientSize.Width - scrollWidth)
                {
                    scrollHeight = scrollsize;
                }

                if (lNr * lineHeight > this.Height - scrollHeight - heightMain)
                {
                    scrollWidth = scrollsize;
                }


                if (lNr * lineHeight > Height - scrollHeight - heightMain)
                {
                    VisScrollV = true;

                    if (vScrollBar == null)
                    {
                        vScrollBar = new VScrollBar();
                        vScrollBar.ValueChanged += new EventHandler(vScrollBar_ValueChanged);
                    }

                    SetLineNumber();
                    if (!Controls.Contains(vScrollBar))
                    {
                        Controls.Add(vScrollBar);
                        vScrollBar.BringToFront();
                    }
                    vScrollBar.Minimum = 0;

                    // The top reachable Value of a WinForms bar is Maximum - LargeChange + 1, and
                    // LargeChange keeps its default of 10, so Maximum = rows - lineNumber + 9 lets
                    // the last row reach the bottom: with 20 rows and 7 fitting, Maximum is 22 and
                    // the top row stops at 13, showing rows 13 to 19.
                    int max = 0;
                    if (lNr - lineNumber + 9 > 0)
                    {
                        max = lNr - lineNumber + 9;
                    }
                    // Pull the current value back to the last reachable one when the range shrank.
                    if (vScrollBar.Value + 9 > max)
                    {
                        vScrollBar.Value = max - 9;
                    }
                    vScrollBar.Maximum = max;
                    vScrollBar.Bounds = new Rectangle(Width - scrollsize, heightMain, scrollsize, Height - scrollHeight - heightMain);
                }
                else
                {

                    VisScrollV = false;
                    if (vScrollBar != null)
                    {
                        if (Controls.Contains(vScrollBar))
                        {
                            Controls.Remove(vScrollBar);
                        }

                        vscrollValue = 0;
                        vScrollBar.Minimum = 0;
                        vScrollBar.Maximum = 0;
                    }
                }

                if (fs > this.ClientSize.Width - scrollWidth)
                {
                    bool bReEvent = false;
                    VisScrollH = true;
                    if (hScrollBar == null)
                    {
                        hScrollBar = new HScrollBar();
                        hScrollBar.Capture = false;
                        bReEvent = true;
                    }
                    if (!Controls.Contains(hScrollBar))
                    {
                        Controls.Add(hScrollBar);
                    }
                    hScrollBar.Minimum = 0;

                    // The horizontal range is in 10 pixel steps: with Width 1000, dateWidth 100,
                    // scrollsize 20, no vertical bar and fScore 2, fs = 876 × 2 = 1752 and Maximum
                    // = (1752 - 884) / 10 + 10 = 96, so the value stops at 87, an offset of 870
                    // pixels.
                    int max = 0;
                    int maxhScrollBar = 0;
                    if (fs - (Width - scrollWidth - dateWidth) + 10 > 0)
                    {
                        max = (fs - (Width - scrollWidth - dateWidth - 16)) / 10 + 10;
                    }
                    else
                    {
                        max = 0;
                    }

                    if (hScrollBar.Value + 9 > max)
                    {
                        hScrollBar.Value = max - 9;
                    }

                    // A zoom step's ofsX replaces the bar's current value once and is then
                    // cleared; either value is clamped into the reachable range.
                    maxhScrollBar = hScrollBar.Value;
                    if (ofsX != 0)
                    {
                        maxhScrollBar = ofsX;
                    }
                    ofsX = 0;

                    if (maxhScrollBar + 9 > max)
                    {
                        maxhScrollBar = max - 9;
                    }
                    if (maxhScrollBar < hScrollBar.Minimum)
                    {
                        maxhScrollBar = hScrollBar.Minimum;
                    }

                    hScrollBar.Maximum = max;
                    // With all set the offset is written directly, because when the bar value does
                    // not change no ValueChanged fires to update it.
                    if (all)
                    {
                        hscrollValue = maxhScrollBar * 10;
                    }
                    hScrollBar.Value = maxhScrollBar;

                    // A new bar gets its handler only after its first value is set, so setting it
                    // up does not repaint.
                    if (bReEvent)
                    {
                        hScrollBar.ValueChanged += new EventHandler(hScrollBar_ValueChanged);
                    }
                    hScrollBar.Bounds = new Rectangle(dateWidth, Height - scrollsize, ClientSize.Width - scrollWidth - dateWidth, scrollsize);
                }
                else
                {
                    VisScrollH = false;
                    if (hScrollBar != null)
                    {
                        if (Controls.Contains(hScrollBar))
                        {
                            Controls.Remove(hScrollBar);
                        }
                        hScrollBar.Minimum = 0;
                        hScrollBar.Value = 0;
                        hScrollBar.Maximum = 0;
                        hScrollBar.ValueChanged -= hScrollBar_ValueChanged;
                        hScrollBar = null;
                    }
                }
            }
            // Full layout: mark the pie angles as stale and recompute them, which also repaints
            // whichever view is shown.
            if (all)
            {
                bwasclear = true;
                DrawCircle(-1);
            }
        }//End ScrollBarOptions

        /// <summary>
        /// Moves the rows to the bar's value and repaints; skipped while there is no buffer.
        /// </summary>
        void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (graphicsBuffer != null)
            {
                vscrollValue = vScrollBar.Value;
                InvalidateAll();
            }

        }//End vScrollBar_ValueChanged

        /// <summary>
        /// Stores the offset in pixels, ten per bar step, and repaints only when it changed.
        /// </summary>
        void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (graphicsBuffer != null)
            {
                if (hscrollValue != hScrollBar.Value * 10)
                {
                    hscrollValue = hScrollBar.Value * 10;
                    InvalidateAll();
                }
            }
            
        }//End hScrollBar_ValueChanged

        /// <summary>
        /// Repaints the whole buffer: clears it with BackColor, hides the bars in the pie view and
        /// shows the needed ones otherwise, paints the pie or the rows with their frame, then
        /// invalidates the control so OnPaint copies the buffer to the screen.
        /// </summary>
        public void InvalidateAll()
        {
            
            if (graphicsBuffer != null)
            {
                graphicsBuffer.Clear(this.BackColor);

                if (vScrollBar != null)
                {
                    vScrollBar.Visible = (VisScrollV & !bDrawCircle);
                }
                if (hScrollBar != null)
                {
                    hScrollBar.Visible = (VisScrollH & !bDrawCircle);
                }

                if (bDrawCircle)
                {
                    DrawCircles(graphicsBuffer);
                }
                else
                {
                    DrawItems(graphicsBuffer);
                  
                    DrawFrames(graphicsBuffer);
                   
                }
                this.Invalidate();
            }
        }//End InvalidateAll

        #region --- Draw circle ---

        /// <summary>
        /// Paints the pie view from angleArr: the title, three buttons, one legend line per state
        /// group with share and hours, the tool, part and energy figures, and then the pie itself,
        /// swept ray by ray while CheckAngleVal picks each ray's colour. DrawCircle must have
        /// filled angleArr, idrawDay and the counters first; an exception ends the current block
        /// without a message.
        /// </summary>
        private void DrawCircles(Graphics gr)
        {
            try
            {

                double sumarr = 0;

                // The diameter is the smaller of the width less 150 pixels kept for text and the
                // height less 30; an 800 × 430 control gives 200 both ways, so the pie is 400
                // pixels wide at (125, 15) and the text starts at x 530.
                int posX = (this.Width - 150) / 2;
                int posY = (this.Height - 30) / 2;

                int dia = posX;
                if (posX > posY)
                {
                    dia = posY;
                }
                posX = (this.Width - 2 * dia - 150) / 2;
                posY = (this.Height - 2 * dia) / 2;

                radius = dia;
                centerX = posX;

                string sCalc = "";
                double san = 0.0;
                int san1 = 0;
                int yi = 0;
                int xi = 0;
                int ixi = 0;

                // sumarr is the logged part of the circle in degrees; below 360 the rest is time
                // with no logged state.
                for (int i = 0; i < angleArr.Length; i++)
                {
                    sumarr += angleArr[i];
                }


                #region --- Text anzeigen ---
                try
                {
                    int yanw = 2;

                    gr.DrawString(strTitle, this.fontText, brushText, posX + 2 * dia + 5, yanw);
                    yanw += 30;

                    int textsize = System.Convert.ToInt32(timeSize.Height) - 2;
                    long lendTicks = 0;
                    TimeSpan dateDelta;

                    bool bAll;
                    int hDraw = 31;
                    int hDraw2 = hDraw / 6;
                    int hDraw3 = 22;
                    brushDraw.Color = ColorButton;
                    int diffX = 55;
                    // Three buttons 55 pixels apart whose top edge is at y 27: next day, previous
                    // day and, with several channels, the channel shown; OnMouseDown hit-tests
                    // them by x within y 32 to 64.
                    gr.FillRectangle(brushDraw, posX + 2 * dia + 5, yanw - 5, 52, hDraw + 4);//On

                    gr.FillRectangle(brushDraw, posX + 2 * dia + 5 + diffX, yanw - 5, 52, hDraw + 4);

                    if (SetChannelNr > 1)
                    {
                        gr.FillRectangle(brushDraw, posX + 2 * dia + 5 + diffX * 2, yanw - 5, 52, hDraw + 4);//On
                    }


                    // Each arrow is a fan of lines from points along one edge to a single point:
                    // the first button's fan meets below and points down, the second's meets above
                    // and points up.
                    gr.FillEllipse(brushTest, posX + 2 * dia + 5 + 10, yanw - 5 + 2, hDraw, hDraw);//On

                    for (int iww = 0; iww <= hDraw3; iww++)
                    {
                        gr.DrawLine(penGrid, posX + 2 * dia + 5 + 10 + hDraw / 2 - hDraw3 / 2 + iww, yanw - 5 + 2 * hDraw2, posX + 2 * dia + 5 + 10 + hDraw / 2, yanw - 5 + 2 + hDraw - hDraw2);
                    }

                    gr.FillEllipse(brushTest, posX + 2 * dia + 5 + diffX + 10, yanw - 5 + 2, hDraw, hDraw);//On

                    for (int iww = 0; iww <= hDraw3; iww++)
                    {
                        gr.DrawLine(penGrid, posX + 2 * dia + 5 + diffX + 10 + hDraw / 2, yanw - 5 + 2 + hDraw2, posX + 2 * dia + 5 + 55 + 10 + hDraw / 2 - hDraw3 / 2 + iww, yanw - 5 + 4 + hDraw - 2 * hDraw2);
                    }

                    if (SetChannelNr > 1)
                    {
                        gr.FillEllipse(brushTest, posX + 2 * dia + 5 + diffX * 2 + 10, yanw - 5 + 2, hDraw, hDraw);//On

                        brushDraw.Color = penGrid.Color;

                        gr.DrawString((drawCH + 1).ToString(), this.Font, brushDraw, new RectangleF(posX + 2 * dia + 5 + diffX * 2 + 10, yanw - 5 + 2, hDraw, hDraw), sf);
                    }

                    yanw += 35;

                    // Unlogged share of the shown span: with one day and sumarr 270, 1 - 270 / 360
                    // = 25%, and 0.25 × 1 × 24 gives 6:00 hours.
                    lendTicks = System.Convert.ToInt64((1.0 - (sumarr / 360.0)) * idrawDay * maxH * 3.6e10);
                    if (lendTicks < 0)
                    {
                        lendTicks = 0;
                    }

                    dateDelta = TimeSpan.FromHours((1.0 - (sumarr / 360.0)) * idrawDay * maxH);

                    gr.FillRectangle(brushBack, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    // With DrawAllHours the first line is the unlogged share and time; without it,
                    // the total logged time, sumarr / 360 of the span.
                    bAll = DrawAllHours;
                    if (bAll)
                    {
                        // The P2 format gives the share with two decimals, and replacing commas
                        // makes the decimal mark a point in cultures that use a comma.
                        sCalc = string.Format("{0,5:P2}", (1.0 - (sumarr / 360.0))).Replace(",", ".") + " " + (int)dateDelta.TotalHours
                            + ":" + dateDelta.Minutes.ToString().PadLeft(2, '0') + " " + ResourceDirectory.TextHourMin;
                        gr.DrawString(ResourceDirectory.TextModeNone + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    }
                    else
                    {

                        dateDelta = TimeSpan.FromHours((sumarr / 360.0) * idrawDay * maxH);

                        sCalc = (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString().PadLeft(2, '0') + " " + ResourceDirectory.TextHourMin;
                        gr.DrawString(ResourceDirectory.miAll + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    }

                    yanw += 30;



                    gr.FillRectangle(brushPOff, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    // Each legend line shows its group's share and duration; the share is against
                    // the whole span when bAll is set and against the logged sum otherwise, with
                    // bAll forced when nothing is logged so sumarr is never a divisor at 0. With
                    // angleArr[0] 90 on one day with 270 logged: 25.00% 6:00, or 33.33% of the
                    // logged time.
                    lendTicks = System.Convert.ToInt64((angleArr[0] / 360.0) * idrawDay * maxH * 3.6e10);//PowerOff
                    dateDelta = new TimeSpan(lendTicks);

                    bAll = DrawAllHours || sumarr == 0.0;
                    if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[0] / 360.0)).Replace(",", ".") + " " + (int)dateDelta.TotalHours
                                + ":" + dateDelta.Minutes.ToString("00.##");//powerOff
                    }
                    else
                    {

                        sCalc = string.Format("{0,5:P2}", (angleArr[0] / sumarr)).Replace(",", ".") + " " + (int)dateDelta.TotalHours
                                + ":" + dateDelta.Minutes.ToString("00.##");//powerOff
                    }

                    gr.DrawString(ResourceDirectory.TextModePOn + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    yanw += 30;

                    gr.FillRectangle(brushAlarm, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    lendTicks = System.Convert.ToInt64(angleArr[1] * idrawDay * maxH * 3.6e10);//Alarm
                    dateDelta = TimeSpan.FromHours((angleArr[1] / 360.0) * idrawDay * maxH);

                    if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[1] / 360.0)).Replace(",", ".") + " " + (int)dateDelta.TotalHours
                            + ":" + dateDelta.Minutes.ToString("00.##");//alarm
                    }
                    else
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[1] / sumarr)).Replace(",", ".") + " " + (int)dateDelta.TotalHours
                            + ":" + dateDelta.Minutes.ToString("00.##");//alarm
                    }

                    gr.DrawString(ResourceDirectory.TextModeAlarm + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    yanw += 30;

                    gr.FillRectangle(brushEdit, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    lendTicks = System.Convert.ToInt64((angleArr[2] / 360.0) * idrawDay * maxH * 3.6e10);//Edit
                    dateDelta = TimeSpan.FromHours((angleArr[2] / 360.0) * idrawDay * maxH);
                    if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[2] / 360.0)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//edit
                    }
                    else
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[2] / sumarr)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//edit
                    }

                    gr.DrawString(ResourceDirectory.TextModeEdit + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    yanw += 30;

                    gr.FillRectangle(brushTest, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    lendTicks = System.Convert.ToInt64((angleArr[3] / 360.0) * idrawDay * maxH * 3.6e10);//Test
                    dateDelta = new TimeSpan(lendTicks);

                    if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[3] / 360.0)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//test
                    }
                    else
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[3] / sumarr)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//test
                    }

                    gr.DrawString(ResourceDirectory.TextModeTest + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    yanw += 30;


                    gr.FillRectangle(brushJog, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    lendTicks = System.Convert.ToInt64((angleArr[4] / 360.0) * idrawDay * maxH * 3.6e10);//Jog
                    dateDelta = new TimeSpan(lendTicks);

                    // When moving also has a start part, the line shows both as one share with the
                    // two parts in brackets, the moving time on a second line and the start time
                    // after it; a half-height swatch in the start colour goes under the box and
                    // the next line moves 10 pixels lower.
                    if (angleArr[5] > 0)//Jog-
                    {
                        gr.FillRectangle(brushSt, posX + 2 * dia + 5, yanw + 2 + textsize, textsize, textsize / 2);

                        if (bAll)
                        {
                            sCalc = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", ((angleArr[4] + angleArr[5]) / 360.0), (angleArr[4] * 100 / 360.0),
                                (angleArr[5] * 100 / 360.0)).Replace(",", ".") + "\r\n" + (int)dateDelta.TotalHours
                                + ":" + dateDelta.Minutes.ToString("00.##") + " + ";//jog
                        }
                        else
                        {
                            sCalc = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", ((angleArr[4] + angleArr[5]) / sumarr), (angleArr[4] * 100 / sumarr),
                                (angleArr[5] * 100 / sumarr)).Replace(",", ".") + "\r\n" + (int)dateDelta.TotalHours
                                + ":" + dateDelta.Minutes.ToString("00.##") + " + ";//jog
                        }
                        dateDelta = TimeSpan.FromHours((angleArr[5] / 360.0) * idrawDay * maxH);
                        sCalc = sCalc + (int)dateDelta.TotalHours + ":"
                            + dateDelta.Minutes.ToString("00.##") + " (" + ResourceDirectory.TextModeStart + ")";

                    }
                    else if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[4] / 360.0)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//jog
                    }
                    else
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[4] / sumarr)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//jog
                    }

                    gr.DrawString(ResourceDirectory.TextModeJog + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);

                    yanw += 30;

                    if (angleArr[5] > 0)
                    {
                        yanw += 10;
                    }

                    #region ---
                    gr.FillRectangle(brushMdi, posX + 2 * dia + 5, yanw + 2, textsize, textsize);

                    lendTicks = System.Convert.ToInt64((angleArr[6] / 360.0) * idrawDay * maxH * 3.6e10);//MDi
                    dateDelta = new TimeSpan(lendTicks);

                    if (angleArr[7] > 0)//Mdi-
                    {
                        gr.FillRectangle(brushSt, posX + 2 * dia + 5, yanw + 2 + textsize, textsize, textsize / 2);
                        if (bAll)
                        {
                            sCalc = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", ((angleArr[6] + angleArr[7]) / 360.0), (angleArr[6] * 100 / 360.0),
                                (angleArr[7] * 100 / 360.0)).Replace(",", ".") +
                                "\r\n" + (int)dateDelta.TotalHours
                                + ":" + dateDelta.Minutes.ToString("00.##") + " + ";
                        }
                        else
                        {
                            sCalc = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", ((angleArr[6] + angleArr[7]) / sumarr), (angleArr[6] * 100 / sumarr),
                                (angleArr[7] * 100 / sumarr)).Replace(",", ".") +
                                "\r\n" + (int)dateDelta.TotalHours
                                + ":" + dateDelta.Minutes.ToString("00.##") + " + ";
                        }

                        dateDelta = TimeSpan.FromHours((angleArr[7] / 360.0) * idrawDay * maxH);

                        sCalc = sCalc + (int)dateDelta.TotalHours + ":"
                            + dateDelta.Minutes.ToString("00.##") + " (" + ResourceDirectory.TextModeStart + ")";
                    }
                    else if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[6] / 360.0)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//mdi
                    }
                    else
                    {
                        sCalc = string.Format("{0,5:P2}", (angleArr[6] / sumarr)).Replace(",", ".") + " "
                            + (int)dateDelta.TotalHours + ":" + dateDelta.Minutes.ToString("00.##");//mdi
                    }

                    gr.DrawString(ResourceDirectory.TextModeMdi + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);

                    yanw += 30;

                    if (angleArr[7] > 0)
                    {
                        yanw += 10;
                    }
                    #endregion --- 

                    #region ---
                    // The Auto line always takes the two-part form, with its box split into the
                    // Auto and AutoStart colours.
                    gr.FillRectangle(brushAut, posX + 2 * dia + 5, yanw + 2, textsize, textsize / 2);
                    gr.FillRectangle(brushAutSt, posX + 2 * dia + 5, yanw + 2 + textsize / 2, textsize, textsize / 2);

                    lendTicks = System.Convert.ToInt64(((angleArr[8] / 360.0)) * idrawDay * maxH * 3.6e10);//Aut
                    dateDelta = new TimeSpan(lendTicks);

                    if (bAll)
                    {
                        sCalc = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", ((angleArr[8] + angleArr[9]) / 360.0), (angleArr[8] * 100 / 360.0),
                            (angleArr[9] * 100 / 360.0)).Replace(",", ".") +
                               "\r\n" + (int)dateDelta.TotalHours
                               + ":" + dateDelta.Minutes.ToString("00.##") + " + ";//aut
                    }
                    else
                    {
                        sCalc = string.Format("{0,5:P2} ({1:0.##}%+{2:0.##}%)", ((angleArr[8] + angleArr[9]) / sumarr), (angleArr[8] * 100 / sumarr),
                            (angleArr[9] * 100 / sumarr)).Replace(",", ".") +
                               "\r\n" + (int)dateDelta.TotalHours
                               + ":" + dateDelta.Minutes.ToString("00.##") + " + ";//aut
                    }

                    dateDelta = TimeSpan.FromHours((angleArr[9] / 360.0) * idrawDay * maxH);

                    sCalc = sCalc + (int)dateDelta.TotalHours + ":"
                        + dateDelta.Minutes.ToString("00.##") + " (" + ResourceDirectory.TextModeStart + ")";

                    gr.DrawString(ResourceDirectory.TextModeAut + "-" + ResourceDirectory.TextModeStart + ": " + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);

                    yanw += 40;
                    #endregion --- 

                    //TCode + Teile
                    gr.DrawString(ResourceDirectory.TextModeTcode + ": " + numOfTcodeAut[0] + " ("
                        + numOfTcodeAut[drawCH+1] + ")", this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                    yanw += 30;

                    // Tool and part counts show the total over the shown days and, in brackets,
                    // the count of channel drawCH; part times follow as
                    // days.hours:minutes:seconds.milliseconds, with the minimum shown as 0 while
                    // no part was counted.
                    long lshowMin = lpartTimeMin;
                    if (numOfPartsAut[0] == 0 || lpartTimeMin == long.MaxValue)
                    {
                        lshowMin = 0;
                    }
                    dateDelta = new TimeSpan(lshowMin);
                    sCalc = "\r\n" + ResourceDirectory.TextMin + ": " + dateDelta.ToString(@"dd\.hh\:mm\:ss\.fff");
                    dateDelta = new TimeSpan(lpartTimeMax);
                    sCalc = sCalc + "\r\n" + ResourceDirectory.TextMax + ": " + dateDelta.ToString(@"dd\.hh\:mm\:ss\.fff");
                    dateDelta = new TimeSpan(lpartTimeAvg);
                    sCalc = sCalc + "\r\n" + ResourceDirectory.TextMavg + ": " + dateDelta.ToString(@"dd\.hh\:mm\:ss\.fff");

                    gr.DrawString(ResourceDirectory.TextModeParts + ": " + numOfPartsAut[0] + " ("
                        + numOfPartsAut[drawCH+1] + ")" + sCalc, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);

                    // Energy of the shown days: between -1000 and 1000 it is shown in Wh,
                    // otherwise divided by 1000 in kWh; when the second series has use, the sum is
                    // shown and both parts follow in kWh on the next line.
                    if (listofPower.Count > 0)
                    {
                        yanw += 80;
                        string psub = "";
                        float pSum = this.powerAct;
                        if (powerActBack != 0)
                        {
                            psub = "\n" + (powerAct / 1000).ToString("F3").Replace(",", ".") + " kWh / " + (powerActBack / 1000).ToString("F3").Replace(",", ".") + " kWh";
                            pSum = this.powerAct + this.powerActBack;
                        }

                        if (pSum < 1000 && pSum > -1000)
                        {
                            gr.DrawString(ResourceDirectory.TextPower + ": " + pSum.ToString("F2").Replace(",", ".")  + " Wh" + psub, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                        }
                        else
                        {
                            gr.DrawString(ResourceDirectory.TextPower + ": " + (pSum / 1000).ToString("F3").Replace(",", ".") + " kWh" + psub, this.fontText, brushText, posX + 2 * dia + 5 + textsize + 2, yanw);
                        }
                    }

                }
                catch
                {

                }
                #endregion --- 

                #region --- Kreis ---
                // Draw the outline, then fill one pixel smaller so the sectors sit inside it;
                // whatever the sweep leaves unpainted shows in the background colour.
                gr.DrawEllipse(penGrid, posX, posY, 2 * dia, 2 * dia);
                dia = dia - 1;
                gr.FillEllipse(brushBack, posX, posY, 2 * dia, 2 * dia);//black

                san = 0.0;
                yi = 0;
                xi = 0;
                ixi = dia;
                 
                try
                {
                    
   
                    // The sweep starts in the power-off colour with dangle at the end of group 0;
                    // without DrawAllHours every group is rescaled to its share of the logged sum
                    // so the sectors fill 360 degrees.
                    sCalc = "";
                    penCircle.Color = Color.DarkGray;
                    bool bAll = DrawAllHours || (sumarr == 0);
                    if (bAll)
                    {
                        dangle = angleArr[0];
                    }
                    else
                    {
                        dangle = angleArr[0] / sumarr * 360;
                    }
                    indexArr = 0;
                    dangleCalc = 0;
                    ixi = 0;

                    // Right half, top to bottom: for row ix the ray ends at the edge xi =
                    // sqrt(dia² - yi²) pixels right of the centre, where yi = dia - ix is the
                    // height above the centre. Angles run clockwise from the top: 0 at the top, 90
                    // at the right, 180 at the bottom.
                    bool bend = false;
                    for (int ix = 0; ix <= 2 * dia; ix++)
                    {
                        yi = dia - ix;
                        // Before each ray CheckAngleVal switches the colour once the ray has
                        // passed the current group's end, and ends the sweep after the last group.
                        bend = CheckAngleVal(bAll, sumarr);
                        if (bend)
                        {
                            break;
                        }

                        san = dia * dia - yi * yi;
                        if (san < 0)
                        {
                            san = -1 * Math.Sqrt((-1 * san));
                        }
                        else
                        {
                            san = Math.Sqrt(san);
                        }

                        xi = System.Convert.ToInt32(san);
                        // Near the top and bottom the edge moves several pixels between rows, so
                        // extra rays step ixi one pixel at a time to fill the gaps, each checked
                        // for a colour change.
                        if (Math.Abs(xi - ixi) >= 1)
                        {
                            int isr = 1;
                            if (ixi > xi)
                            {
                                isr = -1;
                            }

                            do
                            {
                                gr.DrawLine(penCircle, posX + dia, posY + dia, posX + dia + ixi, posY + ix);
                                ixi = ixi + isr;
                                dangleCalc = (-1 * (Math.Atan2(yi, ixi) * 180 / Math.PI - 90));

                                bend = CheckAngleVal(bAll, sumarr);
                                if (bend)
                                {
                                    break;
                                }
                            }
                            while (Math.Abs(xi - ixi) >= 1);

                        }

                        if (bend)
                        {
                            break;
                        }

                        gr.DrawLine(penCircle, posX + dia, posY + dia, posX + dia + xi, posY + ix);
                        ixi = xi;

                        dangleCalc = (-1 * (Math.Atan2(yi, xi) * 180 / Math.PI - 90));
                        sCalc = sCalc + dangleCalc + ";";
                    }


                    // Left half, bottom to top, mirrored: the angle 360 + atan2 - 90 runs from 180
                    // at the bottom through 270 at the left to 360 at the top.
                    for (int ix = 2 * dia; ix >= 0; ix--)
                    {
                        yi = dia - ix;

                        bend = CheckAngleVal(bAll, sumarr);
                        if (bend)
                        {
                            break;
                        }

                        san = dia * dia - yi * yi;
                        if (san < 0)
                        {
                            san = -1 * Math.Sqrt((-1 * san));
                        }
                        else
                        {
                            san = Math.Sqrt(san);
                        }

                        xi = System.Convert.ToInt32(san);
                        if (Math.Abs(xi - ixi) >= 1)
                        {
                            int isr = 1;
                            if (ixi > xi)
                            {
                                isr = -1;
                            }

                            do
                            {
                                gr.DrawLine(penCircle, posX + dia, posY + dia, posX + dia - ixi, posY + ix);
                                ixi = ixi + isr;
                                dangleCalc = 360 + (Math.Atan2(yi, ixi) * 180 / Math.PI - 90);

                                bend = CheckAngleVal(bAll, sumarr);
                                if (bend)
                                {
                                    break;
                                }
                            }
                            while (Math.Abs(xi - ixi) >= 1);

                        }

                        if (bend)
                        {
                            break;
                        }

                        gr.DrawLine(penCircle, posX + dia, posY + dia, posX + dia - xi, posY + ix);
                        ixi = xi;

                        dangleCalc = 360 + (Math.Atan2(yi, xi) * 180 / Math.PI - 90);
                    }



                }
                catch
                {

                }
                #endregion --- 

            }
            catch (Exception te)
            {
                string sw = te.Message;
            }
        }//End DrawAll

        /// <summary>
        /// Advances the sweep when the ray angle dangleCalc has reached the current group's end:
        /// moves indexArr on and adds the next span to dangle, repeating past groups too small to
        /// hold the ray, then sets penCircle to the new group's colour. Returns true once all ten
        /// groups are passed. With bAll and angles 90, 0, 45, a ray at 90 skips the empty group 1
        /// and lands in group 2, which ends at 135.
        /// </summary>
        private bool CheckAngleVal(bool bAll, double dAll)
        {
            if (dangleCalc >= dangle)
            {
                indexArr++;
                if (indexArr >= angleArr.Length)
                {
                    return true;
                }

                if (bAll)
                {
                    dangle += angleArr[indexArr];
                }
                else
                {
                    dangle += (angleArr[indexArr] / dAll * 360);
                }

                while (dangleCalc >= dangle)
                {
                    indexArr++;
                    if (indexArr >= angleArr.Length)
                    {
                        return true;
                    }
                    if (bAll)
                    {
                        dangle += angleArr[indexArr];
                    }
                    else
                    {
                        dangle += (angleArr[indexArr] / dAll * 360);
                    }
                }
                // Group colours match the legend and the row bars; both start parts, 5 and 7,
                // share the start colour.
                switch (indexArr)
                {
                    case 0:
                        penCircle.Color = brushPOff.Color;
                        break;
                    case 1:
                        penCircle.Color = brushAlarm.Color;
                        break;
                    case 2:
                        penCircle.Color = brushEdit.Color;
                        break;
                    case 3:
                        penCircle.Color = brushTest.Color;
                        break;
                    case 4:
                        penCircle.Color = brushJog.Color;
                        break;
                    case 5:
                        penCircle.Color = brushSt.Color;
                        break;
                    case 6:
                        penCircle.Color = brushMdi.Color;
                        break;

                    case 7:
                        penCircle.Color = brushSt.Color;
                        break;
                    case 8:
                        penCircle.Color = brushAut.Color;
                        break;
                    case 9:
                        penCircle.Color = brushAutSt.Color;
                        break;
                    default:
                        return true;
                }
            }
            return false;
        }//End CheckAngleVal

        #endregion --- Draw circle ---

        #region --- DrawItems ---

        /// <summary>
        /// Draws the visible rows, one more than lineNumber so a partly visible last row is filled,
        /// stopping at the end of Items.
        /// </summary>
        private void DrawItems(Graphics gr)
        {

            for (int i = 0; i < lineNumber + 1; i++)
            {
                if (Items.Count <= i + vscrollValue)
                {
                    break;
                }
                DrawItem(gr, i);
            }
        }//End DrawItems

        /// <summary>
        /// Draws visible row i, which shows Items[i + vscrollValue]: its date label, a white band,
        /// each sub-item as a coloured bar in its channel band, and lines between the bands.
        /// </summary>
        private void DrawItem(Graphics gr, int i)
        {

            if (i >= 0 && Items.Count > i + vscrollValue)
            {
                // Rows flagged IsRepeatDay get a yellow date background, rows flagged IsSunday a
                // red frame around the date.
                if (Items[i + vscrollValue].IsRepeatDay)
                {
                    gr.FillRectangle(Brushes.Yellow, 2, (int)(heightMain - 3 + (lineHeight - timeSize.Height) / 2 + i * lineHeight), dateWidth - 4, (int)timeSize.Height + 1);
                }
                gr.DrawString(Items[i + vscrollValue].Text, this.fontText, brushText, 2f, heightMain - 3 + (lineHeight - timeSize.Height) / 2 + i * lineHeight);

                if (Items[i + vscrollValue].IsSunday)
                {
                    gr.DrawRectangle(penFrame, 2, (int)(heightMain - 3 + (lineHeight - timeSize.Height) / 2 + i * lineHeight), dateWidth - 4, (int)timeSize.Height + 1);
                }

                itemp = Width - dateWidth - scrollsize - 4;
                gr.FillRectangle(brushWhite, dateWidth + 2, heightMain + 1 + i * lineHeight, Width - dateWidth - scrollsize - 4, lineHeight - 10);
                gr.DrawRectangle(penGrid, dateWidth + 1, heightMain + 1 + i * lineHeight, Width - dateWidth - scrollsize - 4, lineHeight - 10);

                int tsize = 0;
                int tsize2 = 0;
                int tsizeadd = 0;
                double tsize1 = 0.0;

                bool bt = false;
                bool add = false;

                ch = 0;
                for (int d = 0; d < Items[i + vscrollValue].SubItems.Count; d++)
                {

                    // The channel cursors restart at the row's first sub-item, so every row begins
                    // at 00:00.
                    if (d == 0)
                    {
                        for (int ibg = 0; ibg < Config.NumberOfChannels; ibg++)
                        {
                            startX[ibg] = 0.0;
                        }
                    }

                    // Channel 0 is drawn in band 0 with add set: such a sub-item advances every
                    // channel's cursor, and as power off or on it fills the full row height.
                    ch = Items[i + vscrollValue].SubItems[d].Channel - 1;
                    
                    add = false;
                    if (ch < 0)
                    {
                        ch = 0;
                        add = true;
                    }

                    bt = true;
                    // Sub-items of channels beyond the shown band count are skipped and do not
                    // advance any cursor.
                    if(ch < SetChannelNr)
                    {
                        
                        // A segment starting right of the visible area is not drawn, but its width
                        // still moves the cursor.
                        if (hscrollValue + Width < dateWidth + 2 + startX[ch])
                        {
                            if (ch == SetChannelNr)
                            {
                                break;
                            }

                            bt = false;
                        }

                        // Width in pixels: plot width × TimeValue / 86,400,000, the milliseconds
                        // in 24 hours, × zoom; an 876 pixel plot, 6 hours and zoom 1 give 876 ×
                        // 0.25 = 219 pixels.
                        tsize1 = (Width - dateWidth - scrollsize - 4) * Items[i + vscrollValue].SubItems[d].TimeValue / (maxH * 3.6e6) * fScore;

                        if (bt)
                        {
                            // Only segments ending right of the scroll offset are drawn, and
                            // tsizeadd cuts off the part left of it.
                            if (startX[ch] + tsize1 > hscrollValue)
                            {
                                tsize2 = (int)startX[ch];

                                if (hscrollValue > startX[ch])
                                {
                                    tsizeadd = hscrollValue - tsize2;
                                }
                                else
                                {
                                    tsizeadd = 0;
                                }
                                // A segment ending less than half a pixel past its whole-pixel
                                // start is truncated to width 0 and skipped; otherwise its end is
                                // rounded to the nearest pixel.
                                if (startX[ch] + tsize1 - tsize2 > 0 && startX[ch] + tsize1 - tsize2 < 0.5)
                                {
                                    tsize = (int)(startX[ch] + tsize1) - tsize2;
                                }
                                else
                                {
                                    tsize = System.Convert.ToInt32(startX[ch] + tsize1) - tsize2;
                                }
                                if (tsize != 0)
                                {
                                    // None leaves the band white; Alarm always fills the full row
                                    // height; the start states split the band into the state
                                    // colour above and the start colour below; any other value,
                                    // such as Start alone, is drawn in the text colour.
                                    switch (Items[i + vscrollValue].SubItems[d].DateState)
                                    {
                                        case TimeLogState.None:
                                            break;
                                        case TimeLogState.PowerOff:
                                        case TimeLogState.PowerOn:
                                            if (add)
                                            {
                                                gr.FillRectangle(this.brushPOff, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight, tsize - tsizeadd, lineHeight - 10);//On
                                            }
                                            else
                                            {
                                                gr.FillRectangle(this.brushPOff, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            }
                                            break;
                                        case TimeLogState.Alarm:
                                            gr.FillRectangle(this.brushAlarm, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight, tsize - tsizeadd, lineHeight - 10);//On
                                            break;
                                        case TimeLogState.Edit:
                                            gr.FillRectangle(this.brushEdit, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            break;
                                        case TimeLogState.Moving:
                                            gr.FillRectangle(this.brushJog, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            break;
                                        case TimeLogState.MovingStart:
                                            gr.FillRectangle(this.brushJog, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh / 2);//On
                                            gr.FillRectangle(this.brushSt, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh + heightOneCh / 2, tsize - tsizeadd, heightOneCh / 2);
                                            break;
                                        case TimeLogState.Test:
                                            gr.FillRectangle(this.brushTest, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            break;
                                        case TimeLogState.MDi:
                                            gr.FillRectangle(this.brushMdi, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            break;
                                        case TimeLogState.MDiStart:
                                            gr.FillRectangle(this.brushMdi, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh / 2);//On
                                            gr.FillRectangle(this.brushSt, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh + heightOneCh / 2, tsize - tsizeadd, heightOneCh / 2);
                                            break;
                                        case TimeLogState.Auto:
                                            gr.FillRectangle(this.brushAut, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            break;
                                        case TimeLogState.AutoStart:
                                            gr.FillRectangle(this.brushAut, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh / 2);//On
                                            gr.FillRectangle(this.brushAutSt, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh + heightOneCh / 2, tsize - tsizeadd, heightOneCh / 2);
                                            break;
                                        default:
                                            gr.FillRectangle(this.brushText, dateWidth + 2 + tsize2 - hscrollValue + tsizeadd, heightMain + 1 + i * lineHeight + ch * heightOneCh, tsize - tsizeadd, heightOneCh);//On
                                            break;
                                    }
                                }
                            }
                        }
                        // The cursor advances by the unrounded width, so rounding does not add up
                        // across segments.
                        if (add)
                        {
                            for (int iw = 0; iw < SetChannelNr; iw++)
                            {
                                startX[iw] += tsize1;
                            }
                        }
                        else
                        {
                            startX[ch] += tsize1;
                        }
                    }
                }
                // Separator lines at each band boundary, (lineHeight - 10) × k / SetChannelNr
                // below the row top.
                if (SetChannelNr > 1)
                {
                    for (int ifr = 1; ifr < SetChannelNr; ifr++)
                    {
                        gr.DrawLine(penGrid, dateWidth + 1, heightMain + 1 + i * lineHeight + (ifr * (lineHeight - 10) / SetChannelNr),
                              Width - 15, heightMain + 1 + i * lineHeight + (ifr * (lineHeight - 10) / SetChannelNr));
                    }
                }
            }

        }//End DrawItems

        /// <summary>
        /// Paints the legend strip with one swatch per state at fixed x steps, the two round
        /// buttons at the corners, the axis lines under the strip, and the time grid with its
        /// labels for the visible range.
        /// </summary>
        private void DrawFrames(Graphics gr)
        {


            #region --- Frame ---

            int xfr = dateWidth + 5;
            int hfr = System.Convert.ToInt32(timeSize.Height) - 2;


            gr.FillRectangle(brushBack, xfr, 4, hfr, hfr);//POff
            gr.DrawString(ResourceDirectory.TextModeNone, this.fontText, brushText, xfr + hfr, 4);
            xfr += 57;

            gr.FillRectangle(brushPOff, xfr, 4, hfr, hfr);//POff
            gr.DrawString(ResourceDirectory.TextModePOn, this.fontText, brushText, xfr + hfr, 4);
            xfr += 50;

            gr.FillRectangle(brushAlarm, xfr, 4, hfr, hfr);//Alarm
            gr.DrawString(ResourceDirectory.TextModeAlarm, this.fontText, brushText, xfr + hfr, 4);
            xfr += 60;

            gr.FillRectangle(brushEdit, xfr, 4, hfr, hfr);//EditTest
            gr.DrawString(ResourceDirectory.TextModeEdit, this.fontText, brushText, (xfr + hfr + 2), 4);
            xfr += 50;
            gr.FillRectangle(brushTest, xfr, 4, hfr, hfr);//Test
            gr.DrawString(ResourceDirectory.TextModeTest, this.fontText, brushText, xfr + hfr, 4);

            xfr += 50;

            gr.FillRectangle(brushJog, xfr, 4, hfr, hfr);//Jog
            gr.DrawString(ResourceDirectory.TextModeJog, this.fontText, brushText, xfr + hfr + 2, 4);
            xfr += 50;
            gr.FillRectangle(brushMdi, xfr, 4, hfr, hfr);//Mdi
            gr.DrawString(ResourceDirectory.TextModeMdi, this.fontText, brushText, xfr + hfr + 2, 4);
            xfr += 50;
            gr.FillRectangle(brushAut, xfr, 4, hfr, hfr / 2);//Aut
            gr.FillRectangle(brushAutSt, xfr, 4 + hfr / 2, hfr, hfr / 2);//AutSt
            gr.DrawString(ResourceDirectory.TextModeAut + "-" + ResourceDirectory.TextModeStart, this.fontText, brushText, xfr + hfr + 2, 4);
            xfr += 85;
            gr.FillRectangle(brushSt, xfr, 4, hfr, hfr);//AutSt
            gr.DrawString(ResourceDirectory.TextModeMP + " " + ResourceDirectory.TextModeStart, this.fontText, brushText, xfr + hfr + 2, 4);

            #region --- Hilfe ---
            // The left button shows a minus and the right one a plus; OnMouseDown reacts to
            // presses on them.
            gr.FillEllipse(brushTest, 10, 5, 18, 18);
            gr.DrawLine(penGrid, 12, 14, 26, 14);

            gr.FillEllipse(brushTest, Width - 20, 5, 18, 18);
            gr.DrawLine(penGrid, Width - 20 + 9, 7, Width - 20 + 9, 21);
            gr.DrawLine(penGrid, Width - 20 + 2, 14, Width - 20 + 18 - 2, 14);
            #endregion --- Hilfe ---
            #endregion --- Frame ---

            #region --- Vertical lines ---

            // The 00:00 label and the double start line appear only when the plot is not scrolled.
            if (hscrollValue == 0)
            {
                gr.DrawString("00:00", this.fontText, brushText, dateWidth - scrollsize - 4 - hscrollValue, 2 + heightMain / 2);
                gr.DrawLine(penGrid, dateWidth - hscrollValue, heightMain - 3, dateWidth - hscrollValue, Height - 10);
                gr.DrawLine(penGrid, dateWidth + 1 - hscrollValue, heightMain - 3, dateWidth + 1 - hscrollValue, Height - 10);
            }

            gr.DrawLine(penGrid, dateWidth, heightMain - 1, Width - 10, heightMain - 1);
            gr.DrawLine(penGrid, dateWidth, heightMain, Width - 10, heightMain);


            // fBack is pixels per hour; iCalc splits each hour into about fScore / 1.1 divisions,
            // clamped to 1 to 60, so zoom 6 gives 5 divisions of 12 minutes.
            float fBack = (float)(Width - dateWidth - scrollsize - 4) / (float)maxH * fScore;
            int iStart = 1;
            int iCalc = System.Convert.ToInt32(fScore / 1.1);
            int iPlus = 1;

            if (iCalc < 1)
            {
                iCalc = 1;
            }
            if (iCalc > 60)
            {
                iCalc = 60;
            }
            // When scrolled, the loop starts near the first division at the offset instead of at
            // 1.
            if (hscrollValue > 0)
            {
                iStart = (int)(hscrollValue * iCalc / fBack);
            }


            for (int i = iStart; i < maxH * iCalc + 1; i++)
            {
                if (hscrollValue + Width < dateWidth + i * fBack / (iCalc * 1.0))
                {
                    break;
                }
                if (hscrollValue < i * fBack / (iCalc * 1.0))
                {
                    // A full hour gets its label only when the label fits into the space since the
                    // last one, iPlus counting the divisions passed; with iCalc 1, 30 pixels per
                    // hour and a 40 pixel label, every second hour is labelled.
                    if (i % iCalc == 0 && timeSize.Width < iPlus * fBack)
                    {
                        iPlus = 1;

                        gr.DrawString((i / iCalc).ToString().PadLeft(2, '0') + ":00", this.fontText, brushText,
                            dateWidth - 18 + ((i / iCalc) * fBack) - hscrollValue, 2 + heightMain / 2);
                    }
                    else
                    {
                        // Minute labels in the small font appear only when an hour is wider than
                        // one time label.
                        if (timeSize.Width < fBack)
                        {
                      
                            gr.DrawString((60 * (i % iCalc) / iCalc).ToString().PadLeft(2, '0'), this.fontText2, brushText,
                                dateWidth - 6 + System.Convert.ToInt32(i * fBack / (iCalc * 1.0)) - hscrollValue, 6 + heightMain / 2);
                        }
                        iPlus++;
                    }

                    // Every division gets a dashed line from the strip down to the bottom.
                    gr.DrawLine(penGridDot, dateWidth + System.Convert.ToInt32(i * fBack / (iCalc * 1.0)) - hscrollValue, heightMain - 3,
                         dateWidth + System.Convert.ToInt32(i * fBack / (iCalc * 1.0)) - hscrollValue, Height - 10);
                }
            }
            #endregion --- Vertical lines ---
        }//End DrawFrames

        #endregion --- DrawItems ---

        #endregion --- Paint ---

        /// <summary>
        /// After leaving the pie for one day, scrolls the rows so that day sits near the middle of
        /// the view, clamped to the bar range. Returns true when the bar value changed, because its
        /// handler then repaints and the caller need not.
        /// </summary>
        bool ScrollAuto()
        {
            if (!bDrawCircle && drawIndex > -1)
            {
                if (vScrollBar != null)
                {
                    int iscroll = drawIndex - lineNumber / 2;
                    if (iscroll > vScrollBar.Maximum)
                    {
                        iscroll = vScrollBar.Maximum;
                    }
                    if (iscroll < vScrollBar.Minimum)
                    {
                        iscroll = vScrollBar.Minimum;
                    }
                    if (vScrollBar.Value != iscroll)
                    {
                        vScrollBar.Value = iscroll;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scrolls by a mouse drag of diffX, diffY pixels in one direction only, preferring
        /// horizontal: it wins unless the vertical drag is at least five times longer. Dragging
        /// right or down brings earlier times or rows into view.
        /// </summary>
        void ScrollMove(int diffX, int diffY)
        {
            try
            {
                if (Math.Abs(diffX) > Math.Abs(diffY / 5))
                {
                    diffY = 0;
                }
                else
                {
                    diffX = 0;
                }

                if (hScrollBar != null)
                {
                    // Bar steps are 10 pixels horizontally and one row vertically, and each result
                    // is kept within the bar's range.
                    int ix = hScrollBar.Value - diffX / 10;

                    if (ix > hScrollBar.Maximum - hScrollBar.LargeChange)
                    {
                        ix = hScrollBar.Maximum - hScrollBar.LargeChange + 1;
                    }

                    if (ix < hScrollBar.Minimum)
                    {
                        ix = hScrollBar.Minimum;
                    }

                    hScrollBar.Value = ix;

                }
                if (vScrollBar != null)
                {
                    int iy = vScrollBar.Value - diffY / lineHeight;
                    if (iy > vScrollBar.Maximum - vScrollBar.LargeChange)
                    {
                        iy = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                    }

                    if (iy < vScrollBar.Minimum)
                    {
                        iy = vScrollBar.Minimum;
                    }
                    vScrollBar.Value = iy;

                }

            }
            catch
            {
            }
        }//End ScrollMove

        #region --- Overrides ---
        /// <summary>
        /// Copies the buffer to the screen; all drawing happens earlier in InvalidateAll.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (bitmapBuffer != null)
            {
                e.Graphics.DrawImage(bitmapBuffer, 0, 0);
            }
            base.OnPaint(e);
        }//End OnPaint

        /// <summary>
        /// Skipping the background avoids flicker, since the buffer covers the whole control.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            return;
        }//End OnPaintBackground

        /// <summary>
        /// On a real size change, replaces the buffer with one of the new size, at least 10 × 10,
        /// then recounts rows, refits the bars without recomputing the pie, and repaints. The new
        /// buffer must exist before ScrollBarOptions and InvalidateAll run.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (oldWidth != this.Width || oldHeight != this.Height)
            {
                this.oldWidth = this.Width;
                this.oldHeight = this.Height;

                if (bitmapBuffer != null)
                {
                    bitmapBuffer.Dispose();
                    bitmapBuffer = null;
                }
                if (graphicsBuffer != null)
                {
                    graphicsBuffer.Dispose();
                    graphicsBuffer = null;
                }

                if (Width < 10)
                {
                    this.Width = 10;
                }
                if (Height < 10)
                {
                    this.Height = 10;
                }

                bitmapBuffer = new Bitmap(Width, Height);
                graphicsBuffer = Graphics.FromImage(bitmapBuffer);

                SetLineNumber();

                ScrollBarOptions(false);

                base.OnResize(e);

                InvalidateAll();
            }
        }//End OnResize

        /// <summary>
        /// Acts on the position saved by OnMouseDown. In the pie view it returns to the rows unless
        /// the press was right of the pie. In the row view, the middle of the top strip opens the
        /// pie for all days and its left button resets the zoom; a date opens the pie for that day;
        /// the plot sets RowIndexJump; below the last row the pie opens for all days.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            RowIndexJump = -1;

            if (bDrawCircle)
            {
                if (bEnChange)
                {
                    this.bDrawCircle = !bDrawCircle;

                    // ScrollAuto repaints when it scrolls, so InvalidateAll is needed only when it
                    // did not.
                    if (!ScrollAuto())
                    {
                        InvalidateAll();
                    }
                }
            }
            else
            {
                #region ---- ---
                if (saveM.Y < 23)
                {
                    if (saveM.X > 30 && saveM.X < this.Width - 30)
                    {
                        this.bDrawCircle = !bDrawCircle;
                        DrawCircle(-1);
                    }
                    else if (saveM.X < 30 && !bDrawCircle)
                    {
                        if (fScore > 1)
                        {
                            fScore = 1;
                            ScrollBarOptions(false);
                            InvalidateAll();
                        }
                    }
                }
                else
                {
                    // Row under the pointer, counted from the top visible row.
                    int iy = (saveM.Y - heightMain) / lineHeight;
                    if (saveM.Y > heightMain)
                    {
                        if (Items.Count > iy + vscrollValue)
                        {
                            bool bt = false;
                            int add = -1;
                            if (Items[iy + vscrollValue].SubItems.Count > 0)
                            {
                                // Walks the row's channel 0 and 1 segments from the plot's left
                                // edge, as DrawItem places them in band 0, to find the one under
                                // the pointer; the target is the RowIndex of the segment before
                                // it, or its own for the first one.
                                int ix = dateWidth + 2 - hscrollValue;
                                int ix2 = 0;

                                for (int i = 0; i < Items[iy + vscrollValue].SubItems.Count; i++)
                                {
                                    if (Items[iy + vscrollValue].SubItems[i].Channel <= 1)
                                    {
                                        ix2 = System.Convert.ToInt32((Width - dateWidth - scrollsize - 4) * Items[iy + vscrollValue].SubItems[i].TimeValue / (maxH * 3.6e6) * fScore);
                                        if (saveM.X >= ix && saveM.X <= ix + ix2)
                                        {
                                            if (i > 0)
                                            {
                                                add = Items[iy + vscrollValue].SubItems[i - 1].RowIndex;
                                            }
                                            else
                                            {
                                                add = Items[iy + vscrollValue].SubItems[i].RowIndex;
                                            }
                                            break;
                                        }
                                        ix += ix2;
                                    }
                                }
                            }
                            else
                            {
                                // A row with no segments takes the first segment of the next
                                // non-empty row, or else the last segment of the previous one.
                                for (int i = iy + vscrollValue + 1; i < Items.Count; i++)
                                {
                                    if (Items[i].SubItems.Count > 0)
                                    {
                                        bt = true;
                                        add = Items[i].SubItems[0].RowIndex;
                                        break;
                                    }
                                }
                                if (!bt)
                                {
                                    for (int i = iy + vscrollValue - 1; i >= 0; i--)
                                    {
                                        if (Items[i].SubItems.Count > 0)
                                        {
                                            bt = true;
                                            add = Items[i].SubItems[Items[i].SubItems.Count - 1].RowIndex;
                                            break;
                                        }
                                    }
                                }
                            }

                            // On the date column the pie opens for this day, or closes when
                            // already open; elsewhere the found RowIndex, or -1 when nothing
                            // matched, goes to RowIndexJump.
                            if (saveM.X < dateWidth)
                            {
                                if (!bDrawCircle)
                                {
                                    bDrawCircle = true;
                                    DrawCircle(iy + vscrollValue);
                                }
                                else
                                {
                                    bDrawCircle = false;
                                    InvalidateAll();
                                }
                            }
                            else
                            {
                                RowIndexJump = add;
                            }
                        }
                        else
                        {
                            bDrawCircle = true;
                            DrawCircle(-1);
                        }
                    }
                }
                #endregion ---- ---
            }

            base.OnDoubleClick(e);
        }//End OnDoubleClick

        /// <summary>
        /// Recomputes the pie for row rowindex, or for all days when it is -1 or past the last row,
        /// then repaints. It sets the title, sums tool and part counts and part times over the
        /// days, takes the energy used from the meter readings, and turns each state group's total
        /// time on channel drawCH plus channel 0 into degrees of the shown span. While the pie is
        /// hidden only drawIndex changes.
        /// </summary>
        private void DrawCircle(int rowindex)
        {
            drawIndex = rowindex;
            if (bDrawCircle)
            {
                bwasclear = false;
                // Past the last row: sum all days but keep drawIndex at Items.Count, so
                // DrawCircleNext(false) steps back to the last row.
                if (rowindex > Items.Count - 1)
                {
                    rowindex = -1;
                    drawIndex = Items.Count;
                }

                int st = 0;
                int et = Items.Count - 1;

                if (rowindex >= 0 && rowindex < Items.Count)
                {
                    st = et = rowindex;
                }

                string s = "";

                if (SetChannelNr > 1)
                {
                    s = ResourceDirectory.FormCh + (drawCH+1)+": ";
                }
                this.powerAct = 0;
                this.powerActBack = 0;

                // Energy baseline: the first readings kept by PowerNext, replaced below by the
                // previous day's reading when one day after the first is shown.
                float p = this.powerFirst;
                float p2 = this.powerFirstBack;

                // When readings began on a later day, index 0 holds padding 0 while powerFirst
                // holds the real first reading; the baseline then drops to 0, so the use shown is
                // the reading itself.
                if (listofPower.Count > 0 && listofPower[0] == 0 && this.powerFirst != 0)
                {
                    this.powerFirst = 0;
                    this.powerFirstBack = 0;
                    p = 0;
                    p2 = 0;
                }

                if (st > 0 && listofPower.Count > st)
                {
                    p = listofPower[st - 1];
                }
                if (st > 0 && listofPowerBack.Count > st)
                {
                    p2 = listofPowerBack[st - 1];
                }

                if (Items.Count > 0)
                {
                    strTitle = s + Items[st].Text;
                    try
                    {
                        // The row text is read as year.month.day to add the weekday name; text
                        // that does not parse leaves the title without it.
                        string[] sa = Items[st].Text.Split(new char[] { '.' });
                        strTitle = strTitle + " (" + new DateTime(Convert.ToInt32(sa[0]), Convert.ToInt32(sa[1]), Convert.ToInt32(sa[2])).ToString("dddd") + ")";
                    }
                    catch
                    {
                        strTitle = s + Items[st].Text;
                    }

                    if (st != et)
                    {
                        strTitle = strTitle + " - " + Items[et].Text;
                    }
                }

                long[] larrT = new long[this.angleArr.Length];
                int index = -1;
                int icount = 0;
            
                // The counters are zeroed and refilled with sums over the shown days, replacing
                // the running totals of PartsNext and ToolNext.
                for (int i = 0; i < numOfTcodeAut.Length; i++)
                {
                    numOfTcodeAut[i] = 0;
                    numOfPartsAut[i] = 0;
                }

                for (int i = st; i <= et; i++)
                {
                    icount ++;
                    for (int iw = 0; iw < numOfTcodeAut.Length; iw++)
                    {
                        if (listofTcode[iw].Count > i)
                        {
                            numOfTcodeAut[iw] += listofTcode[iw][i];
                        }

                        if (listofParts[iw].Count > i)
                        {
                            numOfPartsAut[iw] += listofParts[iw][i];
                        }
                    }

                    // Part times come only from the all-channel list: the first day's figures,
                    // then the lower minimum, higher maximum and halved average with each further
                    // day.
                    if (i == st)
                    {
                        if (listofParttimes[0].Count > i)
                        {
                            lpartTimeMin = listofParttimes[0][i].TimeMin;
                            lpartTimeMax = listofParttimes[0][i].TimeMax;
                            lpartTimeAvg = listofParttimes[0][i].TimeAvg;
                        }
                    }
                    else if(listofParttimes[0].Count > i)
                    {
                        if (lpartTimeMin > listofParttimes[0][i].TimeMin)
                        {
                            lpartTimeMin = listofParttimes[0][i].TimeMin;
                        }
                        if (lpartTimeMax < listofParttimes[0][i].TimeMax)
                        {
                            lpartTimeMax = listofParttimes[0][i].TimeMax;
                        }

                        lpartTimeAvg = (lpartTimeAvg + listofParttimes[0][i].TimeAvg) / 2;
                    }

                    // Each day overwrites the use, so the last shown day's reading minus the
                    // baseline remains.
                    if (listofPower.Count > i)
                    {
                        powerAct = listofPower[i] - p;

                        if (listofPowerBack.Count > i)
                        {
                            powerActBack = listofPowerBack[i] - p2;
                        }
                    }

                    for (int iw = 0; iw < Items[i].SubItems.Count; iw++)
                    {
                        index = -1;
                        // Only sub-items of channel 0 or the shown channel count; None and Start
                        // alone fall into no group.
                        if (Items[i].SubItems[iw].Channel == 0 || Items[i].SubItems[iw].Channel == (drawCH + 1))
                        {
                            switch (Items[i].SubItems[iw].DateState)
                            {
                                case TimeLogState.PowerOff:
                                case TimeLogState.PowerOn:
                                    index = 0;
                                    break;
                                case TimeLogState.Alarm:
                                    index = 1;
                                    break;
                                case TimeLogState.Edit:
                                    index = 2;
                                    break;
                                case TimeLogState.Moving:
                                    index = 4;
                                    break;
                                case TimeLogState.MovingStart:
                                    index = 5;
                                    break;
                                case TimeLogState.Test:
                                    index = 3;
                                    break;
                                case TimeLogState.MDi:
                                    index = 6;
                                    break;
                                case TimeLogState.MDiStart:
                                    index = 7;
                                    break;
                                case TimeLogState.Auto:
                                    index = 8;
                                    break;
                                case TimeLogState.AutoStart:
                                    index = 9;
                                    break;
                            }
                        }

                        if (index > -1)
                        {
                            larrT[index] += Items[i].SubItems[iw].TimeValue;
                        }
                    }


                }

                // Degrees = milliseconds × 360 / (days × 86,400,000): 6 hours of alarm in one day
                // gives 21,600,000 × 360 / 86,400,000 = 90.
                idrawDay = icount;
                for (int i = 0; i < angleArr.Length; i++)
                {
                    angleArr[i] = larrT[i] * 360 / (icount * maxH * 3.6e6);
                }
            }
            InvalidateAll();
        }//End DrawCircle

        /// <summary>
        /// Steps the pie one row forward or back; stepping back from row 0 reaches -1, all days,
        /// and from -1 nothing happens.
        /// </summary>
        private void DrawCircleNext(bool bNext)
        {
            if (bNext)
            {
                DrawCircle(drawIndex + 1);
                return;
            }
            else
            {
                if (drawIndex > -1)
                {
                    DrawCircle(drawIndex - 1);
                }
            }
        }

        /// <summary>
        /// Steps the shown channel forward or back, wrapping within the band count capped at
        /// NumberOfChannels, and recomputes the pie for the same rows.
        /// </summary>
        private void DrawCircleNextCH(bool bNext)
        {
            if (bNext)
            {
                drawCH++;
            }
            else
            {
                drawCH--;
            }
            int i = Config.NumberOfChannels;
            if (SetChannelNr > 0)
            {
                i = SetChannelNr;
            }

            if (i > Config.NumberOfChannels)
            {
                i = Config.NumberOfChannels;
            }

            if (drawCH < 0)
            {
                drawCH = i - 1;
            }
            if (drawCH >= i)
            {
                drawCH = 0;
            }

            DrawCircle(drawIndex);
        }

        /// <summary>
        /// Disposes the bars, pens, brushes and the buffer and drops Items and all counters; with
        /// graphicsBuffer null, later InvalidateAll calls and scroll handlers draw nothing.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (vScrollBar != null)
            {
                vScrollBar.Dispose();
            }
            vScrollBar = null;

            if (hScrollBar != null)
            {
                hScrollBar.Dispose();
            }
            hScrollBar = null;

            if (Items != null)
            {
                Items.Clear();
            }
            Items = null;


            #region --- Dispose ---
            if (brushDraw != null) 
            {
                brushDraw.Dispose();
            }
            brushDraw = null;

            if (penCircle != null)
            {
                penCircle.Dispose();
            }
            penCircle = null;

            if (penGrid != null)
            {
                penGrid.Dispose();
            }
            penGrid = null;

            if (penFrame != null)
            {
                penFrame.Dispose();
            }
            penFrame = null;

            if (penGridDot != null)
            {
                penGridDot.Dispose();
            }
            penGridDot = null;

            if (bitmapBuffer != null)
            {
                bitmapBuffer.Dispose();
            }
            bitmapBuffer = null;

            if (graphicsBuffer != null)
            {
                graphicsBuffer.Dispose();
            }
            graphicsBuffer = null;

            if (brushText != null)
            {
                brushText.Dispose();
            }
            brushText = null;

            if (brushBack != null)
            {
                brushBack.Dispose();
            }
            brushBack = null;

            if (brushWhite != null)
            {
                brushWhite.Dispose();
            }
            brushWhite = null;

            if (brushPOff != null)
            {
                brushPOff.Dispose();
            }
            brushPOff = null;

            if (brushAut != null)
            {
                brushAut.Dispose();
            }
            brushAut = null;

            if (brushMdi != null)
            {
                brushMdi.Dispose();
            }
            brushMdi = null;

            if (brushAlarm != null)
            {
                brushAlarm.Dispose();
            }
            brushAlarm = null;

            if (brushAutSt != null)
            {
                brushAutSt.Dispose();
            }
            brushAutSt = null;

            if (brushSt != null)
            {
                brushSt.Dispose();
            }
            brushSt = null;

            if (brushTest != null)
            {
                brushTest.Dispose();
            }
            brushTest = null;

            if (brushEdit != null)
            {
                brushEdit.Dispose();
            }
            brushEdit = null;

            if (brushJog != null)
            {
                brushJog.Dispose();
            }
            brushJog = null;
            #endregion --- Dispose ---

            // ToolClear runs while the lists still exist, emptying them before they are dropped.
            this.ToolClear();
            this.listofTcode = null;
            this.listofParts = null;
            this.listofParttimes = null;
            this.numOfPartsAut = null;
            this.numOfTcodeAut = null;
            this.angleArr = null;

            base.OnHandleDestroyed(e);
        }//End OnHandleDestroyed

        /// <summary>
        /// Takes focus so keys reach OnKeyDown, saves the press for OnMouseUp and OnDoubleClick,
        /// and handles the buttons. In the pie view a press right of the pie keeps the next
        /// double-click from closing it, and presses in the button row step the day or the channel,
        /// the left mouse button forward and any other back. Exceptions are reported through
        /// VELRETOREventClass and VELRETORMessageBox.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (!Focused)
                {
                    Focus();
                }
                saveM = e;
                base.OnMouseDown(e);

                bEnChange = true;
                if (bDrawCircle)
                {
                    if (e.X > (centerX + 2 * radius))
                    {
                        bEnChange = false;
                    }

                    // The x ranges match the three buttons DrawCircles places 5, 60 and 115 pixels
                    // right of the pie, each about 51 pixels wide.
                    if (e.Y > 32 && e.Y < 64)
                    {
                        if (e.X > (centerX + 2 * radius + 5) && e.X < (centerX + 2 * radius + 5 + 31 + 20))
                        {
                            bEnChange = false;
                            DrawCircleNext(true);
                        }
                        else if (e.X > (centerX + 2 * radius + 5 + 55) && e.X < (centerX + 2 * radius + 5 + 31 + 20 + 55))
                        {
                            bEnChange = false;
                            DrawCircleNext(false);
                        }
                        else if (e.X > (centerX + 2 * radius + 5 + 110) && e.X < (centerX + 2 * radius + 5 + 31 + 20 + 110))
                        {
                            bEnChange = false;
                            if (SetChannelNr > 1)
                            {
                                DrawCircleNextCH(e.Button == MouseButtons.Left);
                            }
                        }

                    }
                }
                else
                {
                    if (!bDrawCircle)
                    {
                        // The corner buttons call ScrollWheel with x 0, which lies inside the date
                        // column, so they scroll rows: the left one down, the right one up.
                        if (e.Y > 0 && e.Y < 25)
                        {
                            if (e.X > 10 && e.X < 30)
                            {
                                ScrollWheel(0, 10, -10);
                            }
                            else if (e.X > Width - 30 && e.X < Width)
                            {
                                ScrollWheel(0, 10, 10);
                            }
                        }
                    }
                }

            }
            catch (Exception te)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Err log click: " + te.Message);
                VELRETORMessageBox.Show(DisplayScreen.ScreenSize, "Err: " + te.Message);
            }
        }//End OnMouseDown

        /// <summary>
        /// In the row view, scrolls by the drag since the last press.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!bDrawCircle && saveM != null)
            {
                ScrollMove(e.X - saveM.X, e.Y - saveM.Y);
            }

            base.OnMouseUp(e);
        }//End OnMouseUp
        #region --- KeyDown ---

        /// <summary>
        /// Keys move the bars, whose handlers repaint: Home, End, Page Up and Page Down act on rows
        /// with Ctrl and on time without it, arrows move one step, and any key with Alt is passed
        /// on untouched. Row moves stop at the last reachable value Maximum - LargeChange + 1; a
        /// time page is the plot width in 10 pixel steps, about one screen.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Alt)
            {
                if (e.KeyCode == Keys.Home)
                {
                    if (e.Control)
                    {
                        if (vScrollBar != null)
                        {
                            vScrollBar.Value = vScrollBar.Minimum;
                        }
                    }
                    else
                    {
                        if (hScrollBar != null)
                        {
                            hScrollBar.Value = hScrollBar.Minimum;
                        }
                    }
                }
                else if (e.KeyCode == Keys.End)
                {
                    if (e.Control)
                    {
                        if (vScrollBar != null)
                        {
                            vScrollBar.Value = Math.Max(vScrollBar.Minimum, vScrollBar.Maximum - vScrollBar.LargeChange + 1);
                        }
                    }
                    else
                    {
                        if (hScrollBar != null)
                        {
                            hScrollBar.Value = hScrollBar.Maximum;
                        }
                    }
                }
                else if (e.KeyCode == Keys.PageDown)
                {
                    if (e.Control)
                    {
                        if (vScrollBar != null)
                        {
                            if (vScrollBar.Value + lineNumber < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                            {
                                vScrollBar.Value = vScrollBar.Value + lineNumber;
                            }
                            else
                            {
                                vScrollBar.Value = Math.Max(vScrollBar.Minimum, vScrollBar.Maximum - vScrollBar.LargeChange + 1);
                            }
                        }
                    }
                    else
                    {
                        if (hScrollBar != null)
                        {
                            if (hScrollBar.Value + (this.Width - dateWidth - scrollsize - 4) / 10 < hScrollBar.Maximum)
                            {
                                hScrollBar.Value = hScrollBar.Value + (this.Width - dateWidth - scrollsize - 4) / 10;
                            }
                            else
                            {
                                hScrollBar.Value = hScrollBar.Maximum;
                            }
                        }
                    }
                }
                else if (e.KeyCode == Keys.PageUp)
                {
                    if (e.Control)
                    {
                        if (vScrollBar != null)
                        {
                            if (vScrollBar.Value - lineNumber > vScrollBar.Minimum)
                            {
                                vScrollBar.Value = vScrollBar.Value - lineNumber;
                            }
                            else
                            {
                                vScrollBar.Value = vScrollBar.Minimum;
                            }
                        }
                    }
                    else
                    {
                        if (hScrollBar != null)
                        {
                            if (hScrollBar.Value - (this.Width - dateWidth - scrollsize - 4) / 10 > hScrollBar.Minimum)
                            {
                                hScrollBar.Value = hScrollBar.Value - (this.Width - dateWidth - scrollsize - 4) / 10;
                            }
                            else
                            {
                                hScrollBar.Value = hScrollBar.Minimum;
                            }

                        }
                    }
                }
                else if (e.KeyCode == Keys.Left)
                {
                    if (hScrollBar != null)
                    {
                        if (hScrollBar.Value - 1 > hScrollBar.Minimum)
                        {
                            hScrollBar.Value = hScrollBar.Value - 1;
                        }
                        else
                        {
                            hScrollBar.Value = hScrollBar.Minimum;
                        }
                    }
                }
                else if (e.KeyCode == Keys.Right)
                {
                    if (hScrollBar != null)
                    {
                        if (hScrollBar.Value + 1 < hScrollBar.Maximum)
                        {
                            hScrollBar.Value = hScrollBar.Value + 1;
                        }
                        else
                        {
                            hScrollBar.Value = hScrollBar.Maximum;
                        }
                    }
                }
                else if (e.KeyCode == Keys.Up)
                {
                    if (vScrollBar != null)
                    {
                        if (vScrollBar.Value - 1 > vScrollBar.Minimum)
                        {
                            vScrollBar.Value = vScrollBar.Value - 1;
                        }
                        else
                        {
                            vScrollBar.Value = vScrollBar.Minimum;
                        }
                    }
                }
                else if (e.KeyCode == Keys.Down)
                {
                    if (vScrollBar != null)
                    {
                        if (vScrollBar.Value + 1 < vScrollBar.Maximum - vScrollBar.LargeChange + 1)
                        {
                            vScrollBar.Value = vScrollBar.Value + 1;
                        }
                        else
                        {
                            vScrollBar.Value = Math.Max(vScrollBar.Minimum, vScrollBar.Maximum - vScrollBar.LargeChange + 1);
                        }
                    }
                }
            }
            base.OnKeyDown(e);
        }//End OnKeyDown

        #endregion --- KeyDown ---
        #endregion --- Overrides ---

        #region --- SaveData ---
        /// <summary>
        /// Writes the log as a semicolon-separated UTF-8 file without byte order mark, named like
        /// filename with its extension replaced by .csv and overwritten if present: a header, one
        /// summary row from angleArr, that is the days the pie last summed, one row per day, a
        /// second header and one line per segment. Then it reports the file as changed; errors are
        /// reported, not thrown.
        /// </summary>
        public void SaveData(string filename)
        {
            try
            {
                FileInfo fi = new FileInfo(filename);

                int len = fi.Extension.Length;

                // Strips the extension; for a name without one, Extension is empty and the full
                // name stays.
                filename = fi.FullName.Substring(0, fi.FullName.Length - len);

                fi = new FileInfo(filename + ".csv");

                bool existBereits = fi.Exists;

                using (StreamWriter sw = new StreamWriter(fi.FullName, false, new UTF8Encoding(false), 512))
                {
                    sw.Write("\"" + ResourceDirectory.TextTime + "\";\"" + ResourceDirectory.TextModeNone + ": \";");//Kopfzeile 
                    sw.Write("\"" + ResourceDirectory.TextModePOn + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAlarm + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeEdit + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeTest + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeJog + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeJog + "-" + ResourceDirectory.TextModeStart + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeMdi + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeMdi + "-" + ResourceDirectory.TextModeStart + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAut + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAut + "-" + ResourceDirectory.TextModeStart + ": \";");

                    // After a few empty columns, a second block lists the same groups measured
                    // against the logged time only.
                    sw.Write(";;;\"" + String.Format(ResourceDirectory.TextWithout, ResourceDirectory.TextModeNone) + "\";");
                    sw.Write("\"" + ResourceDirectory.TextModePOn + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAlarm + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeEdit + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeTest + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeJog + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeJog + "-" + ResourceDirectory.TextModeStart + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeMdi + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeMdi + "-" + ResourceDirectory.TextModeStart + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAut + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAut + "-" + ResourceDirectory.TextModeStart + ": \";");
                    if (listofPower.Count > 0)
                    {
                        sw.Write("\"" + ResourceDirectory.TextPower + " [KW]: \";");
                        sw.Write("\"" + ResourceDirectory.TextPowerBack + " [KW]: \";");
                    }
                    sw.WriteLine();

             

                    double sumarr = 0;
                    for (int i = 0; i < angleArr.Length; i++)
                    {
                        sumarr += angleArr[i];
                    }
                    // Summary row: the unlogged share, each group as a share of the whole span,
                    // then each as a share of the logged sum, or the raw angles, all 0, when
                    // nothing is logged, then the total energy used divided by 1000.
                    sw.Write("\"" + ResourceDirectory.miAll + ":\";" + (1.0 - (sumarr / 360.0)) + ";");
                    for (int i = 0; i < angleArr.Length; i++)
                    {
                        sw.Write(angleArr[i] / 360.0 + ";");
                    }
                    sw.Write(";;;;");
                    for (int i = 0; i < angleArr.Length; i++)
                    {
                        if (sumarr != 0)
                        {
                            sw.Write((angleArr[i]/360.0) / (sumarr /360.0)  + ";");
                        }
                        else
                        {
                            sw.Write(angleArr[i] + ";");
                        }
                    }
                    if (listofPower.Count > 0)
                    {
                        sw.Write((listofPower[listofPower.Count-1] - this.powerFirst) / 1000 + ";");
                        if (listofPowerBack.Count > 0)
                        {
                            sw.Write((listofPowerBack[listofPowerBack.Count - 1] - this.powerFirstBack) / 1000 + ";");
                        }
                        else
                        {
                            sw.Write("0" + ";");
                        }
                    }

                    sw.WriteLine();




                    long[] larrT = new long[this.angleArr.Length];
                    int index = -1;
                    int icount = 0;
                    double[] darr = new double[this.angleArr.Length];

                    // Day rows: each day's group totals on the shown channel and channel 0 as
                    // shares of 24 hours, 6 hours giving 0.25, then shares of the logged time,
                    // then the day's energy use against the previous day's reading divided by
                    // 1000.
                    float p = this.powerFirst;
                    float p2 = this.powerFirstBack;
                    for (int i = 0; i < Items.Count; i++)
                    {
                        sw.Write("\"" + Items[i].Text + "\";");
                        icount++;
                        for (int iq = 0; iq < larrT.Length; iq++)
                        {
                            larrT[iq] = 0;
                        }

                        for (int iw = 0; iw < Items[i].SubItems.Count; iw++)
                        {
                            index = -1;
                            if (Items[i].SubItems[iw].Channel == 0 || Items[i].SubItems[iw].Channel == (drawCH + 1))
                            {
                                switch (Items[i].SubItems[iw].DateState)
                                {
                                    case TimeLogState.PowerOff:
                                    case TimeLogState.PowerOn:
                                        index = 0;
                                        break;
                                    case TimeLogState.Alarm:
                                        index = 1;
                                        break;
                                    case TimeLogState.Edit:
                                        index = 2;
                                        break;
                                    case TimeLogState.Moving:
                                        index = 4;
                                        break;
                                    case TimeLogState.MovingStart:
                                        index = 5;
                                        break;
                                    case TimeLogState.Test:
                                        index = 3;
                                        break;
                                    case TimeLogState.MDi:
                                        index = 6;
                                        break;
                                    case TimeLogState.MDiStart:
                                        index = 7;
                                        break;
                                    case TimeLogState.Auto:
                                        index = 8;
                                        break;
                                    case TimeLogState.AutoStart:
                                        index = 9;
                                        break;
                                }
                            }

                            if (index > -1)
                            {
                                larrT[index] += Items[i].SubItems[iw].TimeValue;
                            }

                        }

                        sumarr = 0;
                        for (int iq = 0; iq < darr.Length; iq++)
                        {
                            darr[iq] = larrT[iq] / (maxH * 3.6e6);
                        }

                        for (int iq = 0; iq < darr.Length; iq++)
                        {
                            sumarr += darr[iq];
                        }
                        

                        sw.Write((1.0 - sumarr) + ";");
                        for (int iq = 0; iq < darr.Length; iq++)
                        {
                            sw.Write(darr[iq] + ";");
                        }
                        sw.Write(";;;;");
                        for (int iq = 0; iq < darr.Length; iq++)
                        {
                            if (sumarr != 0)
                            {
                                sw.Write(darr[iq] / sumarr +  ";");
                            }
                            else
                            {
                                sw.Write(darr[iq] + ";");
                            }
                        }
                        if (listofPower.Count > 0)
                        {
                            sw.Write((listofPower[i] - p) / 1000 + ";");
                            if (listofPowerBack.Count > 0)
                            {
                                sw.Write((listofPowerBack[i] - p2) / 1000 + ";");
                                p2 = listofPowerBack[i];
                            }
                            else
                            {
                                sw.Write("0" + ";");
                            }
                            p = listofPower[i];
                        }
                        sw.WriteLine();
                    }
                    
                    sw.WriteLine();
                    sw.WriteLine();

                    //Kopfzeile
                    sw.Write("\"" + ResourceDirectory.TextTime + "\";\"" + ResourceDirectory.TextModeNone + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModePOn + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAlarm + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeEdit + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeTest + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeJog + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeJog + "-Start: \";");
                    sw.Write("\"" + ResourceDirectory.TextModeMdi + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeMdi + "-Start: \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAut + ": \";");
                    sw.Write("\"" + ResourceDirectory.TextModeAut + "-Start: \";");
                    sw.Write("\"" + ResourceDirectory.FormCh + ": \";");
                    sw.Write("\"" + ResourceDirectory.ViewRow + ": \";");
                    sw.WriteLine();

                    // Segment lines: an empty first cell, then the duration in its state's column
                    // among the eleven state columns with zeros elsewhere, then channel and
                    // RowIndex; index2 is that column, 0 for None, Start alone and any other
                    // value, and index2 + 1 + (10 - index2) always makes eleven cells.
                    int index2 = -1;
                    for (int i = 0; i < Items.Count; i++)
                    {
                        sw.WriteLine("\"" + Items[i].Text + "\";");
                     
                        for (int iw = 0; iw < Items[i].SubItems.Count; iw++)
                        {
                            switch (Items[i].SubItems[iw].DateState)
                            {
                                case TimeLogState.PowerOff:
                                case TimeLogState.PowerOn:
                                    index2 = 1;
                                    break;
                                case TimeLogState.Alarm:
                                    index2 = 2;
                                    break;
                                case TimeLogState.Edit:
                                    index2 = 3;
                                    break;
                                case TimeLogState.Moving:
                                    index2 = 5;
                                    break;
                                case TimeLogState.MovingStart:
                                    index2 = 6;
                                    break;
                                case TimeLogState.Test:
                                    index2 = 4;
                                    break;
                                case TimeLogState.MDi:
                                    index2 = 7;
                                    break;
                                case TimeLogState.MDiStart:
                                    index2 = 8;
                                    break;
                                case TimeLogState.Auto:
                                    index2 = 9;
                                    break;
                                case TimeLogState.AutoStart:
                                    index2 = 10;
                                    break;
                                default:
                                    index2 = 0;
                                    break;
                            }

                            sw.Write ("\"\";");
                            for (int ci = 0; ci < index2; ci++)
                            {
                                sw.Write("0;");
                            }
                            sw.Write(Items[i].SubItems[iw].TimeValue + ";");
                            for (int ci = index2; ci < darr.Length; ci++)
                            {
                                sw.Write("0;");
                            }
                            sw.Write(Items[i].SubItems[iw].Channel + ";" + Items[i].SubItems[iw].RowIndex + ";");
                           
                            sw.WriteLine();
                        }
                    }
                    sw.Close();

                    // Tells listeners the file changed, passing whether it existed before, then
                    // posts a message naming it.
                    VELRETOREventClass.EventFileModifiedFire(fi.FullName, existBereits);
                    VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 13, " -> '" + fi.FullName + "'");
                }
            }
            catch (Exception te)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, "Err logxls: " + te.Message);
                VELRETORMessageBox.Show(DisplayScreen.ScreenSize, "Err: " + te.Message);
            }

        }//End SaveData 


        #endregion --- SaveData ---

        #region --- Component ---
        /// <summary>
        /// Disposes the component container and the two fonts; the other drawing objects are
        /// released in OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (fontText != null)
                {
                    fontText.Dispose();
                    fontText = null;
                }
                if (fontText2 != null)
                {
                    fontText2.Dispose();
                    fontText2 = null;
                }
            }
            base.Dispose(disposing);
        }//End Dispose

        /// <summary>
        /// Creates the component container and turns on DPI-based automatic scaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }//End InitializeComponent
        #endregion --- Component ---

        #region --- Property ---

        /// <summary>
        /// The basic states are single bits, and each start state adds the Start bit 8 to its base:
        /// Auto 256 + 8 = 264, MDi 128 + 8 = 136, Moving 32 + 8 = 40. The drawing and summing code
        /// matches whole values, so Start alone falls into no pie group and is drawn in the text
        /// colour.
        /// </summary>
        public enum TimeLogState
        {
            None = 0,
            PowerOff = 1,
            PowerOn = 2,
            Alarm = 4,
            Start = 8,
            Edit = 16,
            Moving = 32,
            Test = 64,
            MDi = 128,
            Auto = 256,
            AutoStart = 264,
            MDiStart = 136,
            MovingStart = 40,
            // The states that the log reader (LogViewerControl) keeps per channel, under the names of the
            // NC-side log (State_*) and of the HMI-side log (upper case); each is drawn as the state above it means.
            State_None = None, UNKNOWN = None,
            State_Off = PowerOff, NOPOWER = PowerOff,
            State_Manual = PowerOn, EMG_STOP = PowerOn,
            State_Error = Alarm, RESET = Alarm,
            State_Edit = Edit, PROGRAM_EDIT = Edit,
            State_Start = AutoStart, AUTOMATIC_START = AutoStart,
            State_Start_Recover = Test, AUTOMATIC_TEST = Test,
            State_Feed = MDiStart, KEY_BOARD_COMMAND = MDiStart,
            State_Feed_Recover = MDi, KEY_BOARD_COMMAND_TEST = MDi,
            State_Hold = MovingStart, FEED_HOLD = MovingStart,
            State_Hold_Recover = Moving, FEED_HOLD_TEST = Moving,
            State_Mode = Auto, STARTUP = Auto,
        }
        #endregion --- Property ---

        /// <summary>
        /// One day's part-time range; TimeMin starts at long.MaxValue so any first time is lower,
        /// and ItemClear sets the three fields back to these starting values.
        /// </summary>
        private class PartTimesItem
        {
            public long TimeMax = 0;
            public long TimeMin = long.MaxValue;
            public long TimeAvg = 0;
        }

        #region --- Timelog ---
        /// <summary>
        /// Day rows; the Add overloads build a TimeLogItem from the text and flags.
        /// </summary>
        public class TimeLogItemCollection : List<TimeLogItem>
        {
            public void Add(TimeLogItem data)
            {
                base.Add(data);
               
            }

            public void Add(string text, bool isSunday)
            {
                TimeLogItem data = new TimeLogItem(text,isSunday);
                base.Add(data);
            }

            public void Add(string text, bool isSunday, bool dayagain)
            {
                TimeLogItem data = new TimeLogItem(text, isSunday,dayagain);
                base.Add(data);
            }
        }

        /// <summary>
        /// One day row: Text is the date label that DrawCircle reads as year.month.day, IsSunday
        /// frames the label in red, IsRepeatDay fills it yellow, and SubItems are the day's
        /// segments in the order they are drawn from 00:00.
        /// </summary>
        public class TimeLogItem
        {
            public bool IsSunday = false;
            public bool IsRepeatDay = false;
            public string Text = "";
            public TimeLogSubItemCollection SubItems = new TimeLogSubItemCollection();

            public TimeLogItem(string text, bool endweek)
            {
                this.Text = text;
                this.IsSunday = endweek;
                this.IsRepeatDay = false;
            }

            public TimeLogItem(string text, bool endweek,bool dayagain)
            {
                this.Text = text;
                this.IsSunday = endweek;
                this.IsRepeatDay = dayagain;
            }

            /// <summary>
            /// One segment: TimeValue is its duration in milliseconds, 86,400,000 filling a row at
            /// zoom 1; Channel 0 applies to every channel and 1 or more to one band; RowIndex is
            /// the value OnDoubleClick passes on through RowIndexJump.
            /// </summary>
            public class TimeLogSubItem
            {
                public TimeLogState DateState;
                public long TimeValue = 0;
                public string Comment = "";
                public short Channel = 0;
                public int RowIndex = 0;

                public TimeLogSubItem(short Ch , TimeLogState state, long tVal,int row)
                {
                    this.DateState = state;
                    this.TimeValue = tVal;
                    this.Channel = Ch;
                    this.RowIndex = row;
                }
            }

            /// <summary>
            /// Segments of one day; the Add overload builds a TimeLogSubItem from its parts.
            /// </summary>
            public class TimeLogSubItemCollection : List<TimeLogSubItem>
            {
                

                public void Add(TimeLogSubItem data)
                {
                    base.Add(data);
                }

                public void Add(short Ch , TimeLogState state , long tVal,int row)
                {
                    TimeLogSubItem data = new TimeLogSubItem(Ch, state, tVal,row);
                    base.Add(data);
                }
            }
        }

        #endregion --- Timelog ---
    }
}
