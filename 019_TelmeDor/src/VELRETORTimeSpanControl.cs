/*
 * Shows a time span as one line of digits (days or total hours, then minutes, seconds and
 * milliseconds as TimeType selects) and lets the user edit one field at a time. The setters of
 * TimeValue, TimeValueTicks, TimeType, Font and the colors update shared state and call
 * InvalidateAll, which renders the text with GDI calls into an off-screen bitmap that OnPaint
 * copies to the screen. A double-click, or a single click when EnableOneClickToEdit is set, runs
 * MeasureLoc, which maps the last mouse X to a field index and places a NumericTextBox over that
 * field. Pressing Return there builds a TimeSpan and raises EventTimeValueChange, while Escape or
 * losing focus closes the box. Any GDI measuring or drawing must sit between GDIStart and GDIEnd,
 * which hold the bitmap's device context and a selected font; OpenList is a plain value struct
 * with a member-wise Copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
	public class VELRETORTimeSpanControl : UserControl
	{
		/// <summary>
		/// When true, a single click opens the editor on the field under the mouse; when false, a
		/// single click only closes an open editor.
		/// </summary>
		bool bOneClick = false;
		/// <summary>
		/// Last size handled by OnResize, so that it skips events where neither dimension changed.
		/// </summary>
		int oldWidth;
		int oldHeight;
		/// <summary>
		/// gibt an, welche dezimalen vorhanden sind 
		/// </summary>
		public enum TimeValueType : uint { HourMin = 0, HourMinSec = 1, HourMinSecMSec = 2, DayHourMin = 3, DayHourMinSec = 4, DayHourMinSecMSec = 5 }
		/// <summary>
		/// Enum values above HourMinSecMSec (3 to 5) show a day field; the value modulo 3 selects
		/// the smallest field: 0 minutes, 1 seconds, 2 milliseconds.
		/// </summary>
		private TimeValueType typeTime = TimeValueType.DayHourMinSecMSec;
		/// <summary>
		/// Off-screen image covering the client area; InvalidateAll draws into it through
		/// graphicsBuffer and OnPaint copies it out.
		/// </summary>
		Bitmap bitmapBuffer = null;
        Graphics graphicsBuffer = null;
		/// <summary>
		/// Pixel sizes from MeasureSize: height and width of the digit "0", the width of the " : "
		/// separator, and offset, how much narrower " . " is than " : ".
		/// </summary>
		int lineHeight = 0;
		int lineWidth = 0;
		int lineWidthSpace = 0;
		int offset = 0;
        /// <summary>
        /// Passed to GDIDrawString, which picks the text alignment value from its LineAlignment.
        /// </summary>
        StringFormat sf = new StringFormat();
        SolidBrush brushtext = null;
        /// <summary>
        /// brushtextinactiv's color becomes the text color while the control is disabled; the
        /// ForeColor setter keeps brushtext's color in step.
        /// </summary>
        SolidBrush brushtextinactiv = null;
        /// <summary>
        /// Gueltiger Wert ist zwischen 01.01.0001 0:0:0:0.000 und 31.12.9999 23:59:59:999
        /// </summary>
        DateTime dTime = new DateTime();
        /// <summary>
        /// Gueltiger Wert ist zwischen 01.01.0001 0:0:0:0.000 und 31.12.9999 23:59:59:999
        /// </summary>
        long dtimeTick = 0;
        /// <summary>
        /// Set when TimeValueTicks gets a tick count outside the DateTime range or its conversion
        /// throws; InvalidateAll then draws placeholders instead of digits.
        /// </summary>
        bool bWrongValue = false;
        /// <summary>
        /// tSpan and iAllHour mirror the current ticks as a TimeSpan and as whole hours; they feed
        /// the day field and, when no day field is shown, the total-hour field.
        /// </summary>
        TimeSpan tSpan = new TimeSpan();
        int iAllHour = 0;
        /// <summary>
        /// Index of the lowest visible field (0, 1 or 2); only fields above it get a separator
        /// width in MeasureSize and MeasureLoc.
        /// </summary>
        int min;
        /// <summary>
        /// Index of the field the text box is editing, or -1 when none is.
        /// </summary>
        int iRow = -1;
        
		/// <summary>
		/// Field indices used throughout: 0 milliseconds, 1 seconds, 2 minutes, 3 hours, 4 days;
		/// listDec holds each field's digit count and listDecVisible whether it is drawn.
		/// </summary>
		List<int> listDec = null;
		List<bool> listDecVisible = null;
        /// <summary>
        /// Added to Controls only while a field is being edited, so Controls.Contains(textBox)
        /// tells whether editing is under way.
        /// </summary>
        NumericTextBox textBox = new NumericTextBox();

		int fullWidth = 0;
		/// <summary>
		/// Width needed for the whole text, computed by MeasureSize.
		/// </summary>
		public int FullWidth { get { return fullWidth; } }
		/// <summary>
		/// Line height plus 4 pixels of margin, plus 2 when a border is drawn; the control's own
		/// Height is kept at lineHeight + 4 without the border part.
		/// </summary>
		public int FullHeight { get { return lineHeight + 4 + ((BorderStyle == BorderStyle.None) ? 0 : 2); } }
		bool bReadOnly = false;
		/// <summary>
		/// Set by the value setters when a visible field changed, so a redraw happens only then.
		/// </summary>
		private bool bDrawEnabled = false;
		/// <summary>
		/// While set, MeasureLoc opens no editor.
		/// </summary>
		public bool ReadOnly { get { return bReadOnly; }
			set {
                if (bReadOnly != value)
                {
                    bReadOnly = value;
                }
			}
		}
		public bool EnableOneClickToEdit { get { return bOneClick; } set { bOneClick = value; } }
        /// <summary>
        /// wenn Day anzeigt wird, wird sie als Laenge der Tage genutzt, sonst ist die Stundenlaenge um 2 groesser
        /// </summary>
        public int TimeDayLength
        {
            // With a day field, value is the day digit count and hours get 2 digits; without one,
            // the hour field gets value + 2 digits, e.g. 3 gives 5-digit total hours. Setting
            // TimeType later overwrites listDec[3] with 2 or 4.
            set
            {
                if (typeTime > TimeValueType.HourMinSecMSec)
                {
                    listDec[4] = value;
                    listDec[3] = 2;
                }
                else
                {
                    listDec[3] = value + 2;
                }
                InvalidateAll();
            }
            get
            {
                // Returns the day digit count even when no day field is shown.
                return listDec[4];
            }
        }
        /// <summary>
        /// ob die millisekunden zu sehen sind oder ob ganzen sekunden angezeigt werden 
        /// </summary>
        public TimeValueType TimeType
        {
            get { return typeTime; }
            // Rebuilds strFormat, the DateTime format appended after the leading days or
            // total-hour number, and the visibility of fields 0, 1 and 4; minutes and hours stay
            // visible. E.g. HourMinSec (1): no day field, hours get 4 digits, format " : mm : ss",
            // min = 1.
            set { if (typeTime != value)
                {
                    typeTime = value;
                    strFormat = "";
                    // Day modes put the hour of day after the day count; other modes show total
                    // hours as the leading number, so no HH is added.
                    if (typeTime > TimeValueType.HourMinSecMSec)
                    {
                        strFormat = " : ";
                        listDec[3] = 2;
                        strFormat += "HH";
                        listDecVisible[4] = true;
                    }
                    else
                    {
                        listDec[3] = 4;
                        listDecVisible[4] = false;
                    }
                    strFormat += " : mm";
                    // Nonzero modulo 3 means seconds are shown; a remainder of 2 means
                    // milliseconds too.
                    if (((Convert.ToInt32(typeTime) % 3) != 0))
                    {
                        strFormat += " : ss";
                        listDecVisible[1] = true;
                    }
                    else
                        listDecVisible[1] = false;

                    if ((Convert.ToInt32(typeTime) % 3) == 2)
                    {
                        strFormat += " . fff";
                        listDecVisible[0] = true;
                        min = 0;
                    }
                    else
                    {
                        listDecVisible[0] = false;
                        if (listDecVisible[1])
                            min = 1;
                        else
                            min = 2;
                    }
                    // MeasureSize reads the device context, so a GDI session is opened around it;
                    // a session already open is ended first so GDIStart takes a new one.
                    if (graphicsBuffer != null)
                    {
                        if (bGDI) GDIEnd();
                        GDIStart();
                        MeasureSize();
                        GDIEnd();
                    }
                    InvalidateAll();
                }
            }
        }
        /// <summary>
        /// Default wert ist 01.01.0001 0:00:00:00.000
        /// Gueltiger Wert ist zwischen 01.01.0001 0:0:0:0.000 und 31.12.9999 23:59:59:999
        /// Aenderung des Zeitwerts 
        /// </summary>
        public DateTime TimeValue
        {
            get { return dTime; }
            // Each visible field whose value differs from the old dTime marks a redraw, and if the
            // editor is open on that field with nothing typed yet, its text is refreshed; typed
            // input is left alone. Days and total hours count from 01.01.0001, so a value 1 day
            // 2:03 after it gives day 1 and 26 total hours.
            set
            {
                if (dTime != value)
                {
                    bWrongValue = false;
                    bDrawEnabled = false;
                    tSpan = new TimeSpan(value.Ticks);
                    // Whole hours since tick 0; even DateTime.MaxValue gives about 87.6 million,
                    // which fits in an int.
                    iAllHour = Convert.ToInt32(value.Ticks / new TimeSpan(1, 0, 0).Ticks);
                    if ((int)(dTime.Ticks / TimeSpan.TicksPerDay) != (int)tSpan.TotalDays && listDecVisible[4])
                    {
                        bDrawEnabled = true;
                        if (iRow == 4 && Controls.Contains(textBox) && !bModified)
                        {
                            textBox.Text = ((int)tSpan.TotalDays).ToString();
                            textBox.SelectAll();
                        }
                    }
                    // Day modes compare the hour of day; other modes compare the total-hour count,
                    // since that is what the hour field shows.
                    if ((typeTime > TimeValueType.HourMinSecMSec ? dTime.Hour != value.Hour : dTime.Ticks / TimeSpan.TicksPerHour != iAllHour) && listDecVisible[3])
                    {
                        bDrawEnabled = true;
                        if (iRow == 3 && Controls.Contains(textBox) && !bModified)
                        {
                            textBox.Text = (typeTime > TimeValueType.HourMinSecMSec ? value.Hour : iAllHour).ToString().PadLeft(2, '0');
                            textBox.SelectAll();
                        }
                    }
                    if (dTime.Minute != value.Minute && listDecVisible[2])
                    {
                        bDrawEnabled = true;
                        if (iRow == 2 && Controls.Contains(textBox) && !bModified)
                        {
                            textBox.Text = value.Minute.ToString().PadLeft(2, '0');
                            textBox.SelectAll();
                        }
                    }
                    if (dTime.Second != value.Second && listDecVisible[1])
                    {
                        bDrawEnabled = true;
                        if (iRow == 1 && Controls.Contains(textBox) && !bModified)
                        {
                            textBox.Text = value.Second.ToString().PadLeft(2, '0');
                            textBox.SelectAll();
                        }
                    }
                    if (dTime.Millisecond != value.Millisecond && listDecVisible[0])
                    {
                        bDrawEnabled = true;
                        if (iRow == 0 && Controls.Contains(textBox) && !bModified)
                        {
                            textBox.Text = value.Millisecond.ToString().PadLeft(3, '0');
                            textBox.SelectAll();
                        }
                    }
                    // Assigned only after the comparisons, which need the old value.
                    dTime = value;
                    dtimeTick = value.Ticks;
                    if (bDrawEnabled) InvalidateAll();
                }
            }
        }
		string strTime = "0:00:00:00.000";
		string strFormat = " : HH : mm : ss . fff";
		/// <summary>
		/// Default wert ist 01.01.0001 0:00:00:00.000 entspricht Ticks = 0
		/// Gueltiger Wert ist zwischen 01.01.0001 0:0:0:0.000 und 31.12.9999 23:59:59:999 
		/// Aenderung des Zeitwert als Int64
		/// </summary>
        public long TimeValueTicks
        {
            get { return dtimeTick; }
            // Same field-by-field comparison as TimeValue, but the ticks are stored even when out
            // of DateTime range; then bWrongValue is set, dTime keeps its old value and the fields
            // are compared with tick 0.
            set
            {
                if (dtimeTick != value)
                {
                    bWrongValue = false;
                    bDrawEnabled = false;
                    dtimeTick = value;
                    try
                    {
                        DateTime dTemp = new DateTime(0);
                        if (dtimeTick <= DateTime.MaxValue.Ticks && dtimeTick >= DateTime.MinValue.Ticks)
                        {
                            dTemp = new DateTime(dtimeTick);
                        }
                        else bWrongValue = true;
                        tSpan = new TimeSpan(dtimeTick);
                        // Convert.ToInt32 throws OverflowException when the hours exceed int
                        // range, e.g. for long.MaxValue ticks (about 2.56e12 hours); the catch
                        // turns that into bWrongValue.
                        iAllHour = Convert.ToInt32(dtimeTick / new TimeSpan(1, 0, 0).Ticks);

                        if ((int)(dTime.Ticks / TimeSpan.TicksPerDay) != (int)tSpan.TotalDays && listDecVisible[4])
                        {
                            bDrawEnabled = true;
                            if (iRow == 4 && Controls.Contains(textBox) && !bModified)
                            {
                                textBox.Text = ((int)tSpan.TotalDays).ToString();
                                textBox.SelectAll();
                            }
                        }
                        if ((typeTime > TimeValueType.HourMinSecMSec ? dTime.Hour != dTemp.Hour : dTime.Ticks / TimeSpan.TicksPerHour != iAllHour) && listDecVisible[3])
                        {
                            bDrawEnabled = true;
                            if (iRow == 3 && Controls.Contains(textBox) && !bModified)
                            {
                                textBox.Text = (typeTime > TimeValueType.HourMinSecMSec ? dTemp.Hour : iAllHour).ToString().PadLeft(2, '0');
                                textBox.SelectAll();
                            }
                        }
                        if (dTime.Minute != dTemp.Minute && listDecVisible[2])
                        {
                            bDrawEnabled = true;
                            if (iRow == 2 && Controls.Contains(textBox) && !bModified)
                            {
                                textBox.Text = dTemp.Minute.ToString().PadLeft(2, '0');
                                textBox.SelectAll();
                            }
                        }
                        if (dTime.Second != dTemp.Second && listDecVisible[1])
                        {
                            bDrawEnabled = true;
                            if (iRow == 1 && Controls.Contains(textBox) && !bModified)
                            {
                                textBox.Text = dTemp.Second.ToString().PadLeft(2, '0');
                                textBox.SelectAll();
                            }
                        }
                        if (dTime.Millisecond != dTemp.Millisecond && listDecVisible[0])
                        {
                            bDrawEnabled = true;
                            if (iRow == 0 && Controls.Contains(textBox) && !bModified)
                            {
                                textBox.Text = dTemp.Millisecond.ToString().PadLeft(3, '0');
                                textBox.SelectAll();
                            }
                        }
                        // The shown value changes only for an in-range tick count.
                        if (!bWrongValue) dTime = dTemp;
                    }
                    catch (Exception fe)
                    {
                        string fs = fe.Message;
                        bWrongValue = true;
                    }
                    // A wrong value always redraws so the placeholders appear.
                    if (bDrawEnabled || bWrongValue) InvalidateAll();
                }
            }
        }
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // When Config.GetPlatformCE is true the font is applied only if name, size or
                // style differ; otherwise it is always applied. The control height then follows
                // the new line height.
                if (!Config.GetPlatformCE || base.Font.Name != value.Name || base.Font.Size != value.Size || base.Font.Style != value.Style)
                {
                    base.Font = value;
                    if (textBox != null)
                        textBox.Font = value;
                    // Without both buffers only the font is stored and no measuring happens.
                    if (graphicsBuffer == null || bitmapBuffer == null)
                        return;
                    if (bGDI) GDIEnd();
                    GDIStart();
                    MeasureSize();
                    GDIEnd();
                    if (Height != lineHeight + 4) Height = lineHeight + 4;
                    InvalidateAll();
                }
            }
        }
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                // Drawing itself passes ForeColor to GDISetColor; this keeps the brush color in
                // step.
                brushtext.Color = value;
            }
        }
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                // Redraws so the buffer is cleared with the new color.
                InvalidateAll();
            }
        }
        /// <summary>
        /// Event zum Melden eines geaenderten Zeitwerts
        /// </summary>
        public delegate void EventTimeValueChangeDelegate(object sender, TimeSpan neuvalue);
		/// <summary>
		/// Backing delegate for EventTimeValueChange; the add and remove accessors combine and
		/// remove handlers on it.
		/// </summary>
		EventTimeValueChangeDelegate _tv;
		public event EventTimeValueChangeDelegate EventTimeValueChange
		{
			add
			{
				_tv += value;
			}
			remove
			{
				_tv -= value;
			}
		}

		/// <summary>
		/// Raises EventTimeValueChange with this control as sender when a handler is attached.
		/// </summary>
		void EventTimeValueChangeFire(TimeSpan neuvalue)
		{
			if (_tv != null)
			{
				_tv(this, neuvalue);
			}
		}
		/// <summary>
		/// setzt einen leeren Wert uebergeben 
		/// </summary>
		public void SetValueNull()
		{
			// Only raises the event with a zero TimeSpan; dTime and the shown text are not
			// changed.
			EventTimeValueChangeFire(new TimeSpan());
		}
        /// <summary>
        /// reagiert auf die Time Value Geschichten
        /// </summary>
		public VELRETORTimeSpanControl()
		{
			DoubleBuffered = Config.DoubleBuffered;
			
			// The lists must exist before MeasureSize runs; the defaults match DayHourMinSecMSec:
			// 3 millisecond digits, 2 each for seconds, minutes and hours, 4 day digits.
			listDec = new List<int> {3, 2, 2, 2, 4};
			listDecVisible = new List<bool> {true, true, true, true, true};
			textBox.VisibleDecimal = false;
			textBox.VisibleNegative = false;
			textBox.Location = new Point(10, 2);
			textBox.KeyUp += textBox_KeyUp;
			textBox.KeyDown += textBox_KeyDown;
			textBox.GotFocus += textBox_GotFocus;
			textBox.LostFocus += textBox_LostFocus;
			textBox.BorderStyle = BorderStyle.None;
			// Two digits by default; MeasureLoc sets MaxLength to the edited field's digit count.
			textBox.MaxLength = 2;
			textBox.Font = Font;
			
            sf.Alignment = StringAlignment.Far;
            brushtext = new SolidBrush(SystemColors.WindowText);
            brushtextinactiv = new SolidBrush(SystemColors.GrayText);
			// graphicsBuffer is still null here, so the InvalidateAll run by this setter only
			// invalidates.
			BackColor = Color.White;
			if (Height < 10)
				Height = 10;
			if (Width < 10)
				Width = 10;
			// A small bitmap gives MeasureSize a device context before the real size is known;
			// OnResize replaces it with one of the control's size.
			bitmapBuffer = new Bitmap(10, 10);
            	graphicsBuffer = Graphics.FromImage(bitmapBuffer);
            	GDIStart();
            	MeasureSize();
            	GDIEnd();
            	// Height is locked to the measured line height plus 4; InitializeComponent then
            	// sets the size, and OnResize reapplies this height.
            	if (Height != lineHeight + 4) Height = lineHeight + 4;
            	InitializeComponent();

		}
		/// <summary>
		/// Redraws so the text switches between ForeColor and the gray inactive color.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			InvalidateAll();
			base.OnEnabledChanged(e);

		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (bitmapBuffer != null)
				e.Graphics.DrawImage(bitmapBuffer, 0, 0);

			base.OnPaint(e);
		}
		/// <summary>
		/// Left empty because OnPaint covers the client area with the buffer bitmap, which
		/// InvalidateAll fills with BackColor.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
		/// <summary>
		/// Any width is accepted (at least 6), but the height is forced back to lineHeight + 4; the
		/// buffer bitmap and its Graphics are recreated at the new size and redrawn.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (oldWidth != Width || oldHeight != Height)
			{
				oldWidth = Width;
                if (Height != lineHeight + 4) Height = lineHeight + 4;
				oldHeight = Height;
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
				if (Width < 6)
					Width = 6;
				if (Height < 6)
					Height = 6;

				bitmapBuffer = new Bitmap(Width, Height);
				graphicsBuffer = Graphics.FromImage(bitmapBuffer);

				base.OnResize(e);
				InvalidateAll();
			}
		}

		int mouseX = 0;

		protected override void OnMouseMove(MouseEventArgs e)
		{

			// Click events carry no position, so the last mouse X is kept for MeasureLoc.
			mouseX = e.X;
			base.OnMouseMove(e);

		}

		protected override void OnClick(EventArgs e)
		{
			if (!this.Focused) this.Focus();
			// Without one-click editing a single click only closes an open editor; with it, the
			// field under the mouse opens for editing.
			if (!bOneClick)
			{
				if (Controls.Contains(textBox))
					this.Controls.Remove(textBox);

			}
			else
			{
				MeasureLoc();
			}
			base.OnClick(e);
		}
		protected override void OnDoubleClick(EventArgs e)
		{
			// A double-click opens the editor whatever EnableOneClickToEdit says.
			MeasureLoc();
			base.OnDoubleClick(e);
		}





		SizeF measSize;
		/// <summary>
		/// Rebuilds the text box, StringFormat, brushes and buffers that OnHandleDestroyed disposed
		/// and nulled, so the control works again when its handle is recreated; nothing is rebuilt
		/// while listDec is null. A recreated buffer stays blank until the next InvalidateAll.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{

			if (listDec != null)
			{
				if (textBox == null)
				{
					textBox = new NumericTextBox();
					textBox.VisibleDecimal = false;
					textBox.VisibleNegative = false;
					textBox.Location = new Point(10, 2);
					textBox.KeyUp += textBox_KeyUp;
					textBox.KeyDown += textBox_KeyDown;
					textBox.GotFocus += textBox_GotFocus;
					textBox.LostFocus += textBox_LostFocus;
					textBox.BorderStyle = BorderStyle.None;
					textBox.MaxLength = 2;
					textBox.Font = Font;
				}
				if (sf == null)
				{
					sf = new StringFormat();

				}
				sf.Alignment = StringAlignment.Far;
				if (brushtext == null)
				{
					brushtext = new SolidBrush(SystemColors.WindowText);
				}
				if (brushtextinactiv == null)
				{
					brushtextinactiv = new SolidBrush(SystemColors.GrayText);
				}
				if (bitmapBuffer == null)
				{
					bitmapBuffer = new Bitmap(Width, Height);
				}
				if (graphicsBuffer == null)
				{
					graphicsBuffer = Graphics.FromImage(bitmapBuffer);
				}
			}
			base.OnHandleCreated(e);
		}

		/// <summary>
		/// Releases the GDI objects and the editor and sets each to null; OnHandleCreated checks
		/// these nulls to rebuild them.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if(bitmapBuffer != null) bitmapBuffer.Dispose();
			bitmapBuffer = null;
			if (graphicsBuffer != null) graphicsBuffer.Dispose();
			graphicsBuffer = null;
			if (brushtext != null)
				brushtext.Dispose();
			brushtext = null;
			if (brushtextinactiv != null)
				brushtextinactiv.Dispose();
			brushtextinactiv = null;
			if (textBox != null)
				textBox.Dispose();
			textBox = null;
			if (sf != null)
				sf.Dispose();
			sf = null;
			base.OnHandleDestroyed(e);
		}
		/// <summary>
		/// Walks the fields from the right edge leftwards, adding each visible field's digit width
		/// and, above min, a separator width to all, until all reaches load, the distance from the
		/// right edge to the mouse; that field is edited. all starts at 2, the right margin used
		/// when drawing, and the " . " before milliseconds is narrower by offset. E.g. lineWidth 6,
		/// lineWidthSpace 12, offset 4, HourMinSecMSec, load 30: field 0 gives all 20, field 1
		/// gives 20 - 4 + 12 + 12 = 40, so seconds are edited.
		/// </summary>
		void MeasureLoc()
		{
			// Disabled or read-only: no field is selected and no editor opens.
			if (!this.Enabled || bReadOnly)
			{
				iRow = -1;
				return;
			}
			int load = this.Width - mouseX;
			int all = 2;
			int n = -1;
			while (load > all)
			{
				n++;
				if (n + 1 > listDec.Count)
					break;
				if (n == 1)
				{
					if (listDecVisible[0])
					{
						all -= offset;
					}
				}
				if (listDecVisible[n])
				{
					if (n > min)
					{
						all += lineWidthSpace;
					}
					all += lineWidth * listDec[n];
				}
			}

			// n is -1 when the click lies within the right margin (load <= 2), and past the last
			// index when it lies left of all fields; then no field is selected and an open editor
			// is removed.
			if (n + 1 > listDec.Count || n < 0)
			{
				iRow = -1;
				if (Controls.Contains(textBox))
				{
					this.Controls.Remove(textBox);
					return;
				}
			}
			else
			{
				iRow = n;
				int iBorder = 0;
				if (BorderStyle != BorderStyle.None)
				{
					iBorder = 1;
					if (BorderStyle == BorderStyle.Fixed3D)
						iBorder = 2;
				}
				this.SuspendLayout();
				// Same origin as the drawing in InvalidateAll, whose text ends at Width - 2 -
				// border; all includes those 2 pixels, so the box starts at the left edge of the
				// field's digits.
				textBox.Bounds = new Rectangle(Width - all - iBorder, 2 - iBorder, listDec[iRow] * lineWidth, lineHeight);

				// Limits typing to the field's digit count, e.g. 3 for milliseconds.
				textBox.MaxLength = listDec[iRow];
                // Wenn Row == Day - Wert anzeigen
                switch (iRow)
                {
                    // Shows the field's current value; hours are total hours unless a day field is
                    // shown.
                    case 0:
                        n = dTime.Millisecond;
                        break;
                    case 1:
                        n = dTime.Second;
                        break;
                    case 2:
                        n = dTime.Minute;
                        break;
                    case 3:
                        n = iAllHour;
                        if (typeTime > TimeValueType.HourMinSecMSec)
                        {
                            n = dTime.Hour;
                        }
                        break;
                    case 4:
                        n = (int)tSpan.TotalDays;
                        break;
                }
				textBox.Text = n.ToString().PadLeft(listDec[iRow], '0');
				// A fresh editor counts as untouched, so value updates may still refresh its text
				// until a key is typed.
				bModified = false;
				if (!Controls.Contains(textBox))
					Controls.Add(textBox);
				textBox.ReadOnly = !this.Enabled;
				textBox.BringToFront();
				textBox.Focus();
				textBox.SelectAll();
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Reselects the text on focus unless the user has already typed.
		/// </summary>
		void textBox_GotFocus(object sender, EventArgs e)
		{
			if (!bModified)
			{
				textBox.SelectAll();
			}
		}

		/// <summary>
		/// Losing focus closes the editor without raising the event; only Return commits.
		/// </summary>
		void textBox_LostFocus(object sender, EventArgs e)
		{
			if (Controls.Contains(textBox))
				Controls.Remove(textBox);
		}




        /// <summary>
        /// Clears the buffer with BackColor, builds the text and draws it with GDI at x = Width - 2
        /// - border, then invalidates so OnPaint copies it. E.g. DayHourMinSecMSec with 1 day
        /// 2:03:04.005 gives "1" plus " : 02 : 03 : 04 . 005" with a ":" time separator. Without a
        /// buffer it only invalidates.
        /// </summary>
        private void InvalidateAll()
        {
            if (graphicsBuffer != null)
            {
                // Graphics.Clear cannot run while the device context is held, so an open GDI
                // session ends first.
                if (bGDI) GDIEnd();
                graphicsBuffer.Clear(BackColor);
                strTime = "";
                int border = 0;
                if (this.BorderStyle != BorderStyle.None) 
                { 
                    border = 1;
                    if (BorderStyle == BorderStyle.Fixed3D)
                        border = 2;
                }

                // Placeholders keep the layout, e.g. with all fields shown " NaN : ?? : ?? . ???";
                // no day number is drawn.
                if (bWrongValue)
                {
                    if (listDecVisible[0]) strTime = " . ???";
                    if (listDecVisible[1]) strTime = " : ??" + strTime;
                    if (listDecVisible[2]) strTime = " : ??" + strTime;
                    if (listDecVisible[3]) strTime = " NaN" + strTime;
                }
                else
                {
                    // Wenn Row == Day - Wert anzeigen
                    if (typeTime > TimeValueType.HourMinSecMSec)
                    {
                        strTime = ((int)tSpan.TotalDays).ToString();
                    }
                    else
                    {
                        strTime = iAllHour.ToString();
                    }
                    // A DateTime format has no field for days or total hours, so that number comes
                    // from tSpan or iAllHour and strFormat supplies the rest.
                    strTime += this.dTime.ToString(strFormat);
                }
                GDIStart();
                // A disabled control draws with the gray inactive brush color.
                if (Enabled)
                {
                    GDISetColor(ForeColor, BackColor);
                    GDIDrawString(strTime, Font, brushtext, Width - 2 - border, 2 - border, sf);
                }
                else
                {
                    GDISetColor(brushtextinactiv.Color, BackColor);
                    GDIDrawString(strTime, Font, brushtextinactiv, Width - 2 - border, 2 - border, sf);
                }                
                GDIEnd();
            }
            this.Invalidate();
        }


        










        /// <summary>
        /// wenn man einen Wert aendert
        /// </summary>
		bool bModified = false;
        #region EventhandlerTextbox
        /// <summary>
        /// Digit, Delete and Backspace keys mark the field as edited. Without modifier keys, Escape
        /// closes the editor without changing anything and Return commits; keys with Alt, Control
        /// or Shift go to the control's own OnKeyDown.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
				||
				(e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
				||
				(e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
            {
                bModified = true;
            }
            if (!e.Alt && !e.Control && !e.Shift)
            {
                // Wenn Escape gedrueckt wird, aktuellen Wert uebernehmen
                if (e.KeyCode == Keys.Escape)
                {
                    this.Focus();
                    if (Controls.Contains(textBox))
                        this.Controls.Remove(textBox);
                }
                else if (e.KeyCode == Keys.Return)
                {
                    if (bModified && this.Enabled && textBox.Text != "")
                    {
                        // Current field values indexed like listDec; only the edited one is
                        // replaced and the TimeSpan is rebuilt from all five. The control's own
                        // value is not changed here; only the event carries the result.
                        int[] timeParts = new int[5] {dTime.Millisecond, dTime.Second, dTime.Minute, (typeTime > TimeValueType.HourMinSecMSec) ? dTime.Hour : iAllHour, (int)tSpan.TotalDays};
                        // Nothing is raised when the typed number equals the current value.
                        if (timeParts[iRow] != Convert.ToInt32(textBox.Text))
                        {
                            // Without a day field the hour field holds total hours, so days are
                            // zeroed to avoid counting them twice: with 50 total hours and 51
                            // typed, TimeSpan(0, 51, ...) is 2 days 3 hours.
                            if (iRow == 3 && TimeType <= TimeValueType.HourMinSecMSec) timeParts[4] = 0;
                            timeParts[iRow] = Convert.ToInt32(textBox.Text);

                            TimeSpan tim = new TimeSpan(timeParts[4], timeParts[3], timeParts[2], timeParts[1], timeParts[0]);
                            
                            EventTimeValueChangeFire(tim);
                        }
                    }
                    // Focus returns to the control and the editor is removed whether or not the
                    // event was raised.
                    this.Focus();

                    if (Controls.Contains(textBox))
                        this.Controls.Remove(textBox);
                    
                }
            }
            else this.OnKeyDown(e);
        }

		/// <summary>
		/// Clamps typed values after each key: minutes and seconds to 59, the hour of day to 23 in
		/// day modes; total hours, milliseconds and days are limited only by MaxLength. The key
		/// then goes to the control's own OnKeyUp.
		/// </summary>
		void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Wenn Sekunden+Minuten groesser 59
			if (iRow == 1 || iRow == 2)
			{
				if (textBox.Text != "" && Convert.ToInt32(textBox.Text) > 59)
					textBox.Text = "59";
			}
            else if ((iRow == 3) && typeTime > TimeValueType.HourMinSecMSec &&  textBox.Text != "" && Convert.ToInt32(textBox.Text) > 23)
            {
                textBox.Text = "23";
            }
            
			this.OnKeyUp(e);
		}
        #endregion

        #region GDIFunction
        /// <summary>
        /// Needs an open GDI session, since measuring uses the font selected into hdc. FullWidth
        /// adds 4 pixels of margin, 2 or 4 more for a border, each visible field's digits, a
        /// separator for each field above min, minus offset when milliseconds use the narrower " .
        /// ", and half a separator when no day field is shown. E.g. digit 6, separator 12, offset
        /// 4, no border, DayHourMinSecMSec: 4 - 4 + 18 + 24 + 24 + 24 + 36 = 126.
        /// </summary>
        private void MeasureSize()
        {
            measSize = GDIMeasureString("0", Font);
            lineHeight = (int)measSize.Height;
            lineWidth = (int)measSize.Width;
            measSize = GDIMeasureString(" . ", Font);
            offset = (int)measSize.Width;
            measSize = GDIMeasureString( " : ", Font);
            lineWidthSpace = (int)measSize.Width;
            // offset becomes how much narrower " . " is than " : ".
            offset = lineWidthSpace - offset;
            if (textBox != null)
                textBox.Size = new Size(2 * lineWidth, lineHeight);
            fullWidth = 4;
            if (BorderStyle != BorderStyle.None)
            {
                fullWidth += 2;
                if (BorderStyle == BorderStyle.Fixed3D)
                    fullWidth += 2;
            }
            if (listDecVisible[0])
            {
                fullWidth -= offset;
            }
            for (int i = 0; i < listDec.Count; i++)
            {
                if (listDecVisible[i])
                {
                    if (i > min)
                    {
                        fullWidth += lineWidthSpace;
                    }
                    fullWidth += listDec[i] * lineWidth;
                }
                else if (i == listDec.Count-1)
                {
                    fullWidth += lineWidthSpace / 2;
                }
            }
        }

        /// <summary>
        /// bGDI marks an open session: hdc taken from graphicsBuffer with actfnt selected into it,
        /// and oldfnt the object that was selected before.
        /// </summary>
        bool bGDI = false;
        IntPtr hdc = IntPtr.Zero;
        IntPtr oldfnt = IntPtr.Zero;
        IntPtr actfnt = IntPtr.Zero;

        Size lpSize;
        /// <summary>
        /// Does nothing while a session is open, so each call must be paired with GDIEnd; every
        /// measuring and drawing helper below works on hdc.
        /// </summary>
        private void GDIStart()
        {
            if (!bGDI)
            {
                bGDI = true;
                if (graphicsBuffer != null)
                    hdc = graphicsBuffer.GetHdc();

                actfnt = Font.ToHfont();
                oldfnt = WinCEAPI.SelectObject(hdc, actfnt);
            }
        }
        /// <summary>
        /// Releases hdc back to graphicsBuffer and deletes the font handles, after which
        /// graphicsBuffer can be used again.
        /// </summary>
        private void GDIEnd()
        {
            if (bGDI)
            {
                if (hdc.ToInt32() != 0 && graphicsBuffer != null)
                    graphicsBuffer.ReleaseHdc(hdc);
                if (actfnt != IntPtr.Zero)
                    WinCEAPI.DeleteObject(actfnt);
                if (oldfnt != IntPtr.Zero)
                    WinCEAPI.DeleteObject(oldfnt);
                bGDI = false;
            }
        }
        /// <summary>
        /// The measFont argument is not used: the size comes from the font selected into hdc by
        /// GDIStart.
        /// </summary>
        private SizeF GDIMeasureString(string measString, Font measFont)
        {
            WinCEAPI.GetTextExtentPoint(hdc, measString, measString.Length, ref lpSize);
            
            return new SizeF(lpSize.Width, lpSize.Height);
        }

        private void GDISetColor(Color colorText, Color colorBack)
        {
            // Sets the colors used by the next TextOut on hdc.
            WinCEAPI.SetBkColor(hdc, WinCEAPI.TranslatorColorToInt(colorBack));
            WinCEAPI.SetTextColor(hdc, WinCEAPI.TranslatorColorToInt(colorText));
        }

        /// <summary>
        /// font and brush are not passed on; CR LF pairs are removed, and empty text or a lone CR
        /// is not drawn.
        /// </summary>
        private void GDIDrawString(string sDraw, Font font, Brush brush, float x, float y)
        {
            sDraw = sDraw.Replace("\r\n", "");
            if (sDraw != "\r" && sDraw != "")
            {
                WinCEAPI.TextOut(hdc, (int)(x), (int)(y), sDraw, sDraw.Length);
            }
        }

        /// <summary>
        /// Alignment value passed to SetTextAlign; kept between calls.
        /// </summary>
        uint align;

        /// <summary>
        /// The value is chosen from sformat.LineAlignment, not Alignment; with this control's sf,
        /// whose LineAlignment is never set and so stays Near, 2 is passed. x and y go to TextOut
        /// unchanged.
        /// </summary>
        private void GDIDrawString(string sDraw, Font font, Brush brush, float x, float y, StringFormat sformat)
        {
            if (sformat.LineAlignment == StringAlignment.Center) align = 6;
            if (sformat.LineAlignment == StringAlignment.Far) align = 0;
            if (sformat.LineAlignment == StringAlignment.Near) align = 2;
            WinCEAPI.SetTextAlign(hdc, align);
            sDraw = sDraw.Replace("\r\n", "");
            if (sDraw != "\r" && sDraw != "")
            {
                WinCEAPI.TextOut(hdc, (int)(x), (int)(y), sDraw, sDraw.Length);
            }
        }
        #endregion
        /// <summary>
        /// Disposes the designer container; the GDI objects and the editor are released in
        /// OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary> 
        /// Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VELRETORTimeSpanControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VELRETORTimeSpanControl";
            this.Size = new System.Drawing.Size(150, 20);
            this.ResumeLayout(false);
        }
        #endregion
    }
    /// <summary>
    /// Plain value holder; Copy assigns each of its seven fields to a new instance, the same result
    /// as assigning the struct.
    /// </summary>
    public struct OpenList
    {
        public string fileName;
        public int rowNumber;
        public int repeatNumber;
        public int charNumber;
        public int charNumberCall;
        public int bracketLevel;
        public string subDir;
        public OpenList Copy()
        {
			OpenList copy = new OpenList();
            copy.fileName = this.fileName;
            copy.subDir = this.subDir;
			copy.rowNumber = this.rowNumber;
			copy.repeatNumber = this.repeatNumber;
			copy.charNumber = this.charNumber;
			copy.charNumberCall = this.charNumberCall;
			copy.bracketLevel = this.bracketLevel;

			return copy;
		}
    }
}
