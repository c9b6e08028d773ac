/*
 * Shows a live diagnostic view of the real-time core and of every configured axis. The constructor
 * builds two grids: a status list with 21 fixed rows and an axis list with one row per axis. Each
 * timer tick then copies values from AlnoTo.Common.State.RtInfo, Channel.Positions and
 * Measure.Axes into their cells. The form keeps its own running maximum and minimum for RT cycles
 * per tick and for Test1 to Test4 until a reset clears them. Menu commands open child windows on
 * demand and register them with softkeyForm. Measurement is switched on at first activation and
 * off when the form is hidden.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;

using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.Common;
using AlnoTo.Parameters;
using AlnoTo.Measure;
using GalveNia;
using MiriRel;
using VELRETORInternal;
using Channel = AlnoTo.Channel;
using Measure = AlnoTo.Measure;
using Common = AlnoTo.Direct.Common;
using Direct = AlnoTo.Direct;
using Config = TelmeDor.Config;

namespace ZentaDex
{
	public class Form1 : TouchForm
	{
		/// <summary>
		/// Mirrors the check state of menuItem7; when true the axis columns are printed with plain
		/// ToString instead of fixed decimals and padding.
		/// </summary>
		bool bNoFormat = false;
		/// <summary>
		/// Only read, never reassigned, so the thick-frame branch in the constructor always runs
		/// and SetMyFormStyle always uses white grid borders.
		/// </summary>
		bool bThickColumn = true;
		/// <summary>
		/// Counts timer ticks since construction or since the last StartRt; the extremes are only
		/// updated once it exceeds 1.
		/// </summary>
		uint HmiCount = 0;
		/// <summary>
		/// RT cycle counter difference between two consecutive ticks; OldRtCount holds the counter
		/// value from the previous tick.
		/// </summary>
		uint RtPerHmi = 0;
		uint RtPerHmiMax = 0;
		/// <summary>
		/// Starts at 9999999 so the first real sample replaces it; MaxResetButton_Click restores
		/// the same start value for all minimums.
		/// </summary>
		uint RtPerHmiMin = 9999999;
		uint OldRtCount = 0;
		/// <summary>
		/// Running maximums start at 0 and only grow, so a maximum stays 0 while every sample is 0
		/// or below.
		/// </summary>
		double maxTest1 = 0;
		double maxTest2 = 0;
		double maxTest3 = 0;
		double maxTest4 = 0;
		double minTest1 = 9999999;
		double minTest2 = 9999999;
		double minTest3 = 9999999;
		double minTest4 = 9999999;
		/// <summary>
		/// A shared field, not a local, used as the loop index by both the constructor and
		/// Form1_TimerTick.
		/// </summary>
		int i = 0;
		/// <summary>
		/// The child windows are cached here and built again only when the reference is null or the
		/// form reports DisposedForm.
		/// </summary>
		WatchTest watchForm = null;
		CPufferWatch watchPuffer = null;
		TraceWatch traceWatch = null;
		private VPNForm theRemoteControlForm = null;
		/// <summary>
		/// Raised when the cached VPNForm raises its own StartVNCEvent;
		/// theRemoteControlForm_StartVNCEvent passes it on.
		/// </summary>
		public event VPNForm.StartVNCDelegate StartVNCEvent;
		DebugInfoForm debugForm = null;
		private const int maxRowCount = 19;

		private System.ComponentModel.IContainer components;
		private VelretorMenuItem miWatch;
		private VelretorMenuItem miTrace;
		private VelretorMenuItem miRemote;
		private VelretorMenuItem menuItem4;
		private VelretorMenuItem menuItem5;
		private VelretorMenuItem menuItem6;
		private VelretorMenuItem menuItem7;
		private VelretorMenuItem miDebugInfo;
		private VelretorMenuItem miPuffer;
		private DataListView RtStatusList;
		private DataListView PhysAxisList;
		private System.Windows.Forms.Panel BtnPanel;
		private BtnIcon StopRtButton;
		private BtnIcon StartRtButton;
		private Btn MaxResetButton;
		private TouchLabel nctLabel1;
		private TouchLabel nctLabel2;
		private BtnIcon btnIcon1;
		private NumericTextBox textBox;

		/// <summary>
		/// Created with the form and disposed in DisposeAll, which then sets the field to null; the
		/// label click handlers check for that null.
		/// </summary>
		public NumEntryForm MyNumEntry = new NumEntryForm();
		public SideBarTest MySideBar = new SideBarTest();

		public Form1()
		{
			ChannelIndex = -1;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Layout stays suspended while columns, rows and styles are built and resumes once at
			// the end of setup.
			SuspendLayout();

			captionBar.MoveBtnVisible = true;
			SetMultiChannel = false;
			MultiChannel = false;
			AutoDrawCaption = false;

            // The designer leaves this check item's text empty, so the visible text is set here.
            menuItem7.Text = "No format";
            miRemote.Text = "Remote Ctrl";

            PhysAxisList.RowHeadersTextMax = "A32 - XXX";
            PhysAxisList.RowHeadersText = "Axis";
			// Column 0 is hidden and holds the axis index; Form1_TimerTick writes the visible
			// cells by index, starting at 1 (Status), so this column order must match its k
			// sequence.
			PhysAxisList.Columns.Add(new DataListView.DataColumnItem());
			PhysAxisList.Columns[0].CellType = CellType.Text;
			PhysAxisList.Columns[0].TextAlign = TextAlignH.Center;
			PhysAxisList.Columns[0].Width = 50;
			PhysAxisList.Columns[0].Text = "Axis";
            PhysAxisList.Columns[0].Visible = false;

			PhysAxisList.Columns.Add(new DataListView.DataColumnItem());
			PhysAxisList.Columns[1].CellType = CellType.Text;
			PhysAxisList.Columns[1].TextAlign = TextAlignH.Center;
			PhysAxisList.Columns[1].Width = 80;
			PhysAxisList.Columns[1].Text = "Status";

			PhysAxisList.Columns.Add("Position");
			PhysAxisList.Columns[2].Width = 90;
			PhysAxisList.Columns.Add("SupMaster");
			PhysAxisList.Columns[3].Width = 35;
			PhysAxisList.Columns.Add("MMI");
			PhysAxisList.Columns[4].Width = 35;
			PhysAxisList.Columns.Add("Mach.");
			PhysAxisList.Columns.Add("diff.");
			PhysAxisList.Columns.Add("Abs.");
			PhysAxisList.Columns.Add("End.");
			PhysAxisList.Columns.Add("LengthCorr");
			PhysAxisList.Columns.Add("Nullpoint");
			PhysAxisList.Columns.Add("NullShift");
			PhysAxisList.Columns.Add("Radiuscorr.");
			PhysAxisList.Columns.Add("NullSet.");
			PhysAxisList.Columns.Add("Destination");
			// Count-1 points at the column just added, so only Destination gets the wider width.
			PhysAxisList.Columns[PhysAxisList.Columns.Count-1].Width = 90;
			PhysAxisList.Columns.Add("Foll.err.");
			PhysAxisList.Columns.Add("Pos.err.");

			PhysAxisList.EnableVisibleAllItem = false;
			PhysAxisList.Items.Clear();
			// Form1_TimerTick loops over Direct.Config.NumberOfAxes and writes Items[i], so that
			// count must not exceed the number of rows created here.
			for (i = 0; i < Config.NumberOfAxes; i++)
			{
				PhysAxisList.Items.Add(new DataListViewItem());
				// Row header text, e.g. i = 0 with DispName1 "X" gives "A1 - X".
				PhysAxisList.Items[i].Text = "A"+(i+1).ToString()+" - "+Params.Axis[i].DispName1;
				// Adds one sub-item per column: the index for the hidden column 0, then "0" for
				// every other column.
				PhysAxisList.Items[i].SubItems.Add(i.ToString());
				for (int j=1; j < PhysAxisList.Columns.Count; j++)
				{
					PhysAxisList.Items[i].SubItems.Add("0");
				}
				// Axes with channel 0 or below stay hidden; an axis with channel 99 is shown, but
				// the timer blanks its position columns.
				PhysAxisList.Items[i].Visible = Params.Axis[i].Ch > 0;
			}
			PhysAxisList.InvalidateColumn();

			// Four columns (hidden Name, Value, Max, Min); the timer writes sub-items 1 to 3 of
			// each row.
			RtStatusList.RowHeadersTextMax = "HmiCycleCount__";
			RtStatusList.RowHeadersText = "Name";
			RtStatusList.RowHeadersTextCenter = false;
			RtStatusList.Columns.Add(new DataListView.DataColumnItem());
			RtStatusList.Columns[0].CellType = CellType.Text;
			RtStatusList.Columns[0].TextAlign = TextAlignH.Left;
			RtStatusList.Columns[0].Width = 105;
			RtStatusList.Columns[0].Text = "Name";
			RtStatusList.Columns[0].Visible = false;
			RtStatusList.Columns.Add(new DataListView.DataColumnItem());
			RtStatusList.Columns[1].CellType = CellType.Text;
			RtStatusList.Columns[1].TextAlign = TextAlignH.Center;
			RtStatusList.Columns[1].Width = 57;
			RtStatusList.Columns[1].Text = "Value";
			RtStatusList.Columns.Add(new DataListView.DataColumnItem());
			RtStatusList.Columns[2].CellType = CellType.Text;
			RtStatusList.Columns[2].TextAlign = TextAlignH.Center;
			RtStatusList.Columns[2].Width = 57;
			RtStatusList.Columns[2].Text = "Max";
			RtStatusList.Columns.Add(new DataListView.DataColumnItem());
			RtStatusList.Columns[3].CellType = CellType.Text;
			RtStatusList.Columns[3].TextAlign = TextAlignH.Center;
			RtStatusList.Columns[3].Width = 57;
			RtStatusList.Columns[3].Text = "Min";

			RtStatusList.EnableVisibleAllItem = false;
			string str = "";
			int icolCount = RtStatusList.Columns.Count;
			// The switch gives each row its name; Form1_TimerTick fills the rows by advancing a
			// counter, so adding or reordering a case here must be matched there.
			for (int row = 0; row < 21; row++)
			{
				RtStatusList.Items.Add(new DataListViewItem());
				bool bVisible = true;
				switch(row)
				{
					case 0:
						str = "EmType";
						break;
					case 1:
						str = "Status NC";
						break;
					case 2:
						str = "Status PLC";
						break;
					case 3:
						str = "HmiCycleCount";
						break;
					case 4:
						str = "RtCycleCount";
						break;
					case 5:
						str = "Rt/HmiCyles";
						break;
					case 6:
						str = "TimeSlice";
						break;
					case 7:
						str = "CPU Usage[%]";
						// This row is hidden, though the timer still writes to it.
						bVisible = false;
						break;
					case 8:
						str = "FrameTime[us]";
						// FrameTime is shown only in HMI client mode.
						bVisible = Config.HMIClientMode;
						break;
					case 9:
						str = "TimeUsed";
						break;
					case 10:
						str = "HwTime";
						break;
					case 11:
						str = "ChTime";
						break;
					case 12:
						str = "PhysTime";
						break;
					case 13:
						str = "RealTimeSlice";
						break;
					case 14:
						str = "PlcPeriod[msec]";
						break;
					case 15:
						str = "PlcTime";
						break;
					case 16:
						str = "PlcCycle";
						break;
					case 17:
						str = "Test1";
						break;
					case 18:
						str = "Test2";
						break;
					case 19:
						str = "Test3";
						break;
					case 20:
						str = "Test4";
						break;
				}
				RtStatusList.Items[row].Text = str;
				for (int j=0; j < icolCount; j++)
				{
					// Every cell starts with the row name as placeholder text until the first tick
					// overwrites it.
					RtStatusList.Items[row].SubItems.Add(str);
				}
				RtStatusList.Items[row].Visible = bVisible;
			}
			RtStatusList.InvalidateColumn();
			RtStatusList.InvalidateAll();

			// The designer already sets '*'; this only replaces a zero character.
			if (textBox.PasswordChar == 0)
				textBox.PasswordChar = '*';
			MySideBar.ResizeToDisplay();

			btnIcon1.Text = "qwe\nas\n1";

			SetMyFormStyle();
			ResumeLayout(false);

			// In this mode the base form's timer interval is set to 40.
			if (AlnoTo.Direct.Config.NCT300Mode)
				TimerInterval = 40;

			// Handlers are attached only after the grids exist, because the tick handler indexes
			// into their rows. Enabling the timer starts the refresh.
			TimerTick += new TimerEvent(this.Form1_TimerTick);
			HideEventTick += new HideEvent(this.Form1_HideEventTick);
			EventFirstActivated += new EventFirstActivatedDelegate(this.Form1_EventFirstActivated);
			this.TimerEnabled = true;
			ServiceWindow = true;

			// Full-row selection and thick frames are applied to both grids, then both are
			// repainted.
			if (bThickColumn)
			{
				RtStatusList.SelectFullRow = true;
				RtStatusList.SelectFullRowSameColor = true;
				RtStatusList.EnabledThickFrame = true;
				RtStatusList.EnabledThickColumn = true;

				PhysAxisList.SelectFullRow = true;
				PhysAxisList.SelectFullRowSameColor = true;
				PhysAxisList.EnabledThickFrame = true;
				PhysAxisList.EnabledThickColumn = true;
			}
			RtStatusList.InvalidateColumn();
			RtStatusList.InvalidateAll();
			PhysAxisList.InvalidateColumn();
			PhysAxisList.InvalidateAll();
		}

		/// <summary>
		/// Passes the remote-control form's VNC request on to this form's subscribers; the null
		/// check skips the call when there are none.
		/// </summary>
		private void theRemoteControlForm_StartVNCEvent()
		{
			if (StartVNCEvent != null)
			{
				StartVNCEvent();
			}
		}

		/// <summary>
		/// Applies the base style first, then overrides the colours of this form's own controls.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle ();
			SetMyFormStyle();
		}

		/// <summary>
		/// Sets the colours of the labels, buttons and grids from the current Display palette; the
		/// grid border colours come from color1 and color2.
		/// </summary>
		private void SetMyFormStyle()
		{
			SuspendLayout();

			Color color1 = Display.ColorActiveBorder;
			Color color2 = Display.ColorHeaderBorder;
			if (bThickColumn)
			{
				color1 = Color.White;
				color2 = Color.White;
			}

			nctLabel1.SetColors(Display.ColorActiveText, Color.Goldenrod, Display.ColorActiveBorder, 
				Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			nctLabel2.SetColors(Display.ColorActiveText, Color.LightSalmon, Display.ColorActiveBorder, 
				Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btnIcon1.SetColors(Display.ColorSelectedText ,Display.ColorSelectedBack,
				Display.ColorActiveText ,Display.ColorActiveBack ,Display.ColorActiveBorder,
				Display.ColorInactiveText ,Display.ColorInactiveBack ,Display.ColorInactiveBorder);
			StartRtButton.SetColors(Display.ColorSelectedText ,Display.ColorSelectedBack,
				Display.ColorActiveText ,Display.ColorActiveBack ,Display.ColorActiveBorder,
				Display.ColorInactiveText ,Display.ColorInactiveBack ,Display.ColorInactiveBorder);
			StopRtButton.SetColors(Display.ColorSelectedText ,Display.ColorSelectedBack,
				Display.ColorActiveText ,Display.ColorActiveBack ,Display.ColorActiveBorder,
				Display.ColorInactiveText ,Display.ColorInactiveBack ,Display.ColorInactiveBorder);
			MaxResetButton.SetColors(Display.ColorSelectedText ,Display.ColorSelectedBack,
				Display.ColorActiveText ,Display.ColorActiveBack ,Display.ColorActiveBorder,
				Display.ColorInactiveText ,Display.ColorInactiveBack ,Display.ColorInactiveBorder);

			RtStatusList.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
				Display.ColorActiveCaptionText, Display.ColorActiveCaption, color1, color2, Display.ColorHeaderText, 
				Display.ColorHeaderBack, Display.ColorAltHeaderBack);
			PhysAxisList.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
				Display.ColorActiveCaptionText, Display.ColorActiveCaption, color1, color2, Display.ColorHeaderText, 
				Display.ColorHeaderBack, Display.ColorAltHeaderBack);

			ResumeLayout();
		}

		/// <summary>
		/// Opens a child window by number: 0 Watch, 1 Buffer watch, 2 Trace, 3 Remote control. Any
		/// other value opens nothing and returns false.
		/// </summary>
		public bool CallWindow(int formCl, int iview)
		{
			if (formCl == 0)
				miWatch_Command();
			else if (formCl == 1)
				miPuffer_Command();
            else if (formCl == 2)
                miTrace_Command();
            else if (formCl == 3)
                miRemote_Command();
            else
				return false;
			return true;
		}

		/// <summary>
		/// Joins the two 32-bit halves of a FILETIME into one 64-bit count, e.g. high 1, low 0
		/// gives 4294967296, then scales it by 1e-6 as milliseconds. The ulong cast must come
		/// before the shift, because C# masks a 32-bit shift count to 5 bits, so &lt;&lt; 32 would
		/// not move the bits.
		/// </summary>
		static TimeSpan GetTimeSpanFromFileTime(WinCEAPI.FILETIME time)
		{
			double fileTime = ((ulong)time.DateTimeHigh << 32) + time.DateTimeLow;
			return TimeSpan.FromMilliseconds(fileTime * 1e-6);
		}

		/// <summary>
		/// Runs on each form timer tick. It updates the local extremes, then rewrites every status
		/// row in fixed order, then every axis row, and redraws both grids.
		/// </summary>
		private void Form1_TimerTick(object sender, System.EventArgs e)
		{
			HmiCount++;
			RtPerHmi = AlnoTo.Common.State.RtInfo.CycleCount - OldRtCount;
			// The first tick is skipped because OldRtCount still holds 0, or a value from before
			// StartRt reset HmiCount. The difference would then be the whole counter, e.g. 50000,
			// and would set a false maximum.
			if (HmiCount > 1)
			{
				if (RtPerHmi > RtPerHmiMax)
					RtPerHmiMax = RtPerHmi;

				if (maxTest1 < AlnoTo.Common.State.RtInfo.Test1)
					maxTest1 = AlnoTo.Common.State.RtInfo.Test1;
				if (maxTest2 < AlnoTo.Common.State.RtInfo.Test2)
					maxTest2 = AlnoTo.Common.State.RtInfo.Test2;

				if (maxTest3 < AlnoTo.Common.State.RtInfo.Test3)
					maxTest3 = AlnoTo.Common.State.RtInfo.Test3;
				if (maxTest4 < AlnoTo.Common.State.RtInfo.Test4)
					maxTest4 = AlnoTo.Common.State.RtInfo.Test4;

                if (RtPerHmi < RtPerHmiMin)
                    RtPerHmiMin = RtPerHmi;

                if (minTest1 > AlnoTo.Common.State.RtInfo.Test1)
                    minTest1 = AlnoTo.Common.State.RtInfo.Test1;
                if (minTest2 > AlnoTo.Common.State.RtInfo.Test2)
                    minTest2 = AlnoTo.Common.State.RtInfo.Test2;

                if (minTest3 > AlnoTo.Common.State.RtInfo.Test3)
                    minTest3 = AlnoTo.Common.State.RtInfo.Test3;
                if (minTest4 > AlnoTo.Common.State.RtInfo.Test4)
                    minTest4 = AlnoTo.Common.State.RtInfo.Test4;
            }
			// Saved for the next tick's difference.
			OldRtCount = AlnoTo.Common.State.RtInfo.CycleCount;
			// Each third assignment post-increments row, so rows are filled in the constructor's
			// order; "----" marks rows without Max and Min.
			int row = 0;
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.EmType.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.Status.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.StatusPlc.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			RtStatusList.Items[row].SubItems[1].Text = HmiCount.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.CycleCount.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			RtStatusList.Items[row].SubItems[1].Text = RtPerHmi.ToString();
			RtStatusList.Items[row].SubItems[2].Text = RtPerHmiMax.ToString();
			RtStatusList.Items[row++].SubItems[3].Text = RtPerHmiMin.ToString();
			RtStatusList.Items[row].SubItems[1].Text = Direct.Config.RT_TimeSlice.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			// Builds a per-core list joined by " | ", adding a core only while it and every
			// earlier core are 0 or above. For example 12.4, 30.6, -1 gives "12 | 31". If CPU0 is
			// negative, the cell keeps its previous text.
			if(AlnoTo.Common.State.RtInfo.CPU0usage >= 0)
			{
			    RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.CPU0usage.ToString("F0").Replace(",",".");
			    if(AlnoTo.Common.State.RtInfo.CPU1usage >= 0)
				{
					RtStatusList.Items[row].SubItems[1].Text += " | ";
 				    RtStatusList.Items[row].SubItems[1].Text += AlnoTo.Common.State.RtInfo.CPU1usage.ToString("F0").Replace(",",".");
				
					if(AlnoTo.Common.State.RtInfo.CPU2usage >= 0)
					{
						RtStatusList.Items[row].SubItems[1].Text += " | ";
						RtStatusList.Items[row].SubItems[1].Text += AlnoTo.Common.State.RtInfo.CPU2usage.ToString("F0").Replace(",",".");
					
						if(AlnoTo.Common.State.RtInfo.CPU3usage >= 0)
						{
							RtStatusList.Items[row].SubItems[1].Text += " | ";
							RtStatusList.Items[row].SubItems[1].Text += AlnoTo.Common.State.RtInfo.CPU3usage.ToString("F0").Replace(",",".");
						}
					}				
				}
			}
			
			// Same chain for the per-core maximums in the Max cell; the Min cell of this row keeps
			// the constructor's placeholder.
			if(AlnoTo.Common.State.RtInfo.CPU0usageMax >= 0)
			{
			    RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.CPU0usageMax.ToString("F0").Replace(",",".");
			    if(AlnoTo.Common.State.RtInfo.CPU1usageMax >= 0)
				{
					RtStatusList.Items[row].SubItems[2].Text += " | ";
 				    RtStatusList.Items[row].SubItems[2].Text += AlnoTo.Common.State.RtInfo.CPU1usageMax.ToString("F0").Replace(",",".");
				
					if(AlnoTo.Common.State.RtInfo.CPU2usageMax >= 0)
					{
						RtStatusList.Items[row].SubItems[2].Text += " | ";
						RtStatusList.Items[row].SubItems[2].Text += AlnoTo.Common.State.RtInfo.CPU2usageMax.ToString("F0").Replace(",",".");
					
						if(AlnoTo.Common.State.RtInfo.CPU3usageMax >= 0)
						{
							RtStatusList.Items[row].SubItems[2].Text += " | ";
							RtStatusList.Items[row].SubItems[2].Text += AlnoTo.Common.State.RtInfo.CPU3usageMax.ToString("F0").Replace(",",".");
						}
					}				
				}
			}
			// The CPU block writes without post-incrementing, so the row is advanced here.
			row++;
			
			// Frame timing and the timing rows below show value, maximum and minimum as kept by
			// RtInfo itself, not by this form.
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.FrameSentTime.ToString().Replace(",",".");
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.FrameSentTMax.ToString().Replace(",",".");
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.FrameSentTMin.ToString().Replace(",", ".");
            RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.TimeUsed.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.TimeUsedMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.TimeUsedMin.ToString();
            RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.HwTimeUsed.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.HwTimeMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.HwTimeMin.ToString();
            RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.ChTimeUsed.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.ChTimeMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.ChTimeMin.ToString();
            RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.PhyTimeUsed.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.PhyTimeMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.PhyTimeMin.ToString();
            RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.RtCycleTime.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.RtCycleTimeMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.RtCycleTimeMin.ToString();
            // PLC period is a configuration value, so it has no extremes.
            RtStatusList.Items[row].SubItems[1].Text = Direct.Config.RT_PlcPeriod.ToString();
			RtStatusList.Items[row].SubItems[2].Text = "----";
			RtStatusList.Items[row++].SubItems[3].Text = "----";
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.PlcTimeUsed.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.PlcTimeMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.PlcTimeMin.ToString();
            RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.PlcCycle.ToString();
			RtStatusList.Items[row].SubItems[2].Text = AlnoTo.Common.State.RtInfo.PlcCycleMax.ToString();
            RtStatusList.Items[row++].SubItems[3].Text = AlnoTo.Common.State.RtInfo.PlcCycleMin.ToString();
			// The Test rows pair the live RtInfo value with the maximum and minimum kept by this
			// form. Replace turns a culture comma into a decimal point.
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.Test1.ToString().Replace(",",".");
			RtStatusList.Items[row].SubItems[2].Text = maxTest1.ToString().Replace(",",".");
			RtStatusList.Items[row++].SubItems[3].Text = minTest1.ToString().Replace(",", ".");
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.Test2.ToString().Replace(",",".");
			RtStatusList.Items[row].SubItems[2].Text = maxTest2.ToString().Replace(",",".");
			RtStatusList.Items[row++].SubItems[3].Text = minTest2.ToString().Replace(",", ".");
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.Test3.ToString().Replace(",",".");
			RtStatusList.Items[row].SubItems[2].Text = maxTest3.ToString().Replace(",",".");
			RtStatusList.Items[row++].SubItems[3].Text = minTest3.ToString().Replace(",",".");
			RtStatusList.Items[row].SubItems[1].Text = AlnoTo.Common.State.RtInfo.Test4.ToString().Replace(",",".");
			RtStatusList.Items[row].SubItems[2].Text = maxTest4.ToString().Replace(",",".");
			RtStatusList.Items[row++].SubItems[3].Text = minTest4.ToString().Replace(",", ".");

			RtStatusList.InvalidateData();


			double df0;
			int k;
			k = 1;
			// k restarts at 1 for each axis so the columns line up with the header order.
			for (i = 0; i < Direct.Config.NumberOfAxes; i++)
			{
				k = 1;
				// Machine position as actual position plus null point plus dynamic length
				// correction, e.g. 100.0 + 5.0 + 0.2 = 105.2.
				df0 = Channel.Positions.AxPosAllData[i].Iptr_ActPos + Channel.Positions.AxPosAllData[i].NullPoint + Channel.Positions.AxPosAllData[i].DynLengthCorr;

				PhysAxisList.Items[i].SubItems[k++].Text = Measure.Axes.AxInfo[i].Status.ToString();
				PhysAxisList.Items[i].SubItems[k++].Text = Measure.Axes.AxInfo[i].Position.ToString("F4").PadLeft(10).Replace(",",".");
				// Shown one lower than stored, e.g. a stored 0 displays as -1.
				PhysAxisList.Items[i].SubItems[k++].Text = (Measure.Axes.AxData[i].SupMaster-1).ToString();
				PhysAxisList.Items[i].SubItems[k++].Text = Measure.Axes.AxData[i].MMI.ToString();

				// Null formats make DoubleToString print raw ToString output.
				string format = null, format2 = null;
				if (!bNoFormat)
				{
					format = "F6";
					format2 = "F4";
				}
				// For channel 99 the nine columns from Mach. to NullSet. are blanked. k still
				// advances nine times, so Destination and the following columns stay aligned.
				if (Params.Axis[i].Ch == 99)
				{
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
					PhysAxisList.Items[i].SubItems[k++].Text = "";
				}
				else
				{
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(df0, format);
					// diff. column: measured position times MMI minus df0, e.g. 52.6 × 2 − 105.2 =
					// 0.
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Measure.Axes.AxInfo[i].Position * Measure.Axes.AxData[i].MMI - df0, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].WorkPiece_ActPos, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].WorkPiece_EndPos, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].DynLengthCorr, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].NullPoint, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].NullShift, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].WorkPiece_ToolRadCorr, format);
					PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Channel.Positions.AxPosAllData[i].NullSet, format);
				}
				// Destination uses four decimals; the other formatted values use six.
				PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Measure.Axes.AxInfo[i].Destination, format2);
				PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Measure.Axes.AxInfo[i].Lag, format);
				PhysAxisList.Items[i].SubItems[k++].Text = DoubleToString(Measure.Axes.AxInfo[i].Test, format);
			}

			PhysAxisList.InvalidateData();
		}

		/// <summary>
		/// With a null format it returns default ToString text without padding. Otherwise it
		/// formats and left-pads to 10 characters, e.g. 3.5 with "F4" gives "    3.5000". A comma
		/// decimal separator is turned into a point.
		/// </summary>
		private string DoubleToString(double iVal, string iFormat)
		{
			if (iFormat == null)
				return iVal.ToString().Replace(",",".");
			else
				return iVal.ToString(iFormat).PadLeft(10).Replace(",",".");
		}

		/// <summary>
		/// Hiding the form stops measurement; the first activation below starts it again.
		/// </summary>
		private void Form1_HideEventTick(object sender, System.EventArgs e)
		{
			Interface.MeasureEnable = false;
		}

		private void Form1_EventFirstActivated(Control sender)
		{
			Interface.MeasureEnable = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		/// <summary>
		/// Fits the grids to ClientPanel with a 4-pixel margin. When BtnPanel is visible it is
		/// pinned to the bottom and the axis grid ends above it; e.g. height 428 and panel 98 put
		/// the panel at 326 and give the grid 322. The null checks let this run before the controls
		/// exist.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Resize controls
			if (RtStatusList != null)
				RtStatusList.Height = ClientPanel.Height - 4;
			if (PhysAxisList != null)
			{
                if (BtnPanel != null && BtnPanel.Visible)
                {
                    BtnPanel.Location = new Point(BtnPanel.Location.X, ClientPanel.Height - 4 - BtnPanel.Height);
                    PhysAxisList.Height = BtnPanel.Location.Y - 4;
                }
                else
                {
                    PhysAxisList.Height = ClientPanel.Height - 4;
                }
                // The width is applied only when positive, so a narrow panel leaves the previous
                // width.
                int lWidth = ClientPanel.Width - 4 - PhysAxisList.Location.X;
				if (lWidth > 0)
					PhysAxisList.Width = lWidth;
			}
		}

		/// <summary>
		/// A click reported for column 0 does the same reset as MaxResetButton. BtnPanel is set
		/// invisible by the designer, and this click is the reset path while it stays hidden.
		/// </summary>
		private void RtStatusList_EventClickOnColumn(object sender, int changedcol)
		{
			if (changedcol == 0)
				MaxResetButton_Click(sender, new System.EventArgs());
			return;
		}

		/// <summary>
		/// Disposes the helper forms and nulls them, so the label click handlers skip them
		/// afterwards.
		/// </summary>
		protected override void DisposeAll()
		{
			if (MyNumEntry != null)
				MyNumEntry.Dispose();
			MyNumEntry = null;
			if (MySideBar != null)
				MySideBar.Dispose();
			MySideBar = null;
			base.DisposeAll ();
		}

		/// <summary>
		/// MouseWheelEvent
		/// </summary>
		public override void MouseWheelEvent( MouseEventArgs e, int Clicks, int Delta )
		{
			try
			{
				// The wheel goes to the axis grid when the pointer is right of its left edge, and
				// to the status grid when it is left of that grid's right edge. Exceptions are
				// swallowed so the base handler is still called.
				if (PhysAxisList != null && e.X > PhysAxisList.Left)
				{
					PhysAxisList.ScrollWheel(Clicks, Delta);
				}
				if (RtStatusList != null && e.X < RtStatusList.Left + RtStatusList.Width)
				{
					RtStatusList.ScrollWheel(Clicks, Delta);
				}
			}
			catch
			{
			}
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Detaches the hide and first-activation handlers attached in the constructor.
			HideEventTick -= new HideEvent(this.Form1_HideEventTick);
			EventFirstActivated -= new EventFirstActivatedDelegate(this.Form1_EventFirstActivated);
			base.OnClosed (e);
		}

		private void form3_HideEventTick(object sender, System.EventArgs e)
		{
		}

		private void form2_HideEventTick(object sender, System.EventArgs e)
		{
		}

		private void form3_KeyDown(object sender, KeyEventArgs e)
		{
			// Forwards key presses to the soft-key form.
			softkeyForm.OnKeyDown(sender, e);
		}

		private void form2_KeyDown(object sender, KeyEventArgs e)
		{
			softkeyForm.OnKeyDown(sender, e);
		}

		private void form3_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Requires permission 0. The window is built once and linked to this form and its active
		/// menu so its soft-key menu can return here; later calls only show it again.
		/// </summary>
		private void miWatch_Command()
		{
			if (CUser.GetPermissions(this, 0))
			{
				if (watchForm == null || watchForm.DisposedForm)
				{
					watchForm = new WatchTest();
					softkeyForm.AddNctForm(watchForm);
					watchForm.FatherForm = this;
					watchForm.skeyAllMenu.ParentForm = this.GetThisForm;
					watchForm.skeyAllMenu.ParentPanel = this.GetThisPanel;
					watchForm.skeyAllMenu.ParentMenu = this.skeyAllMenu.ActiveMenu;
				}
				watchForm.ShowWindow();
			}
		}

		/// <summary>
		/// Same pattern as the watch window, but requires permission 2.
		/// </summary>
		private void miPuffer_Command()
		{
			if (CUser.GetPermissions(this, 2))
			{
				if (watchPuffer == null || watchPuffer.DisposedForm)
				{
					watchPuffer = new CPufferWatch();
					softkeyForm.AddNctForm(watchPuffer);
					watchPuffer.FatherForm = this;
					watchPuffer.skeyAllMenu.ParentForm = this.GetThisForm;
					watchPuffer.skeyAllMenu.ParentPanel = this.GetThisPanel;
					watchPuffer.skeyAllMenu.ParentMenu = this.skeyAllMenu.ActiveMenu;
				}
				watchPuffer.ShowWindow();
			}
		}

		/// <summary>
		/// Unlike the other windows, there is no permission check here. The VNC handler is attached
		/// only when a new VPNForm is built, so each instance has one subscription.
		/// </summary>
		private void miRemote_Command()
		{
			if (theRemoteControlForm == null || theRemoteControlForm.DisposedForm)
			{
				theRemoteControlForm = new VPNForm();
				theRemoteControlForm.StartVNCEvent += new VPNForm.StartVNCDelegate(theRemoteControlForm_StartVNCEvent);
				softkeyForm.AddNctForm(theRemoteControlForm);
				theRemoteControlForm.FatherForm = this.GetThisForm;
				theRemoteControlForm.skeyAllMenu.ParentForm = this.GetThisForm;
				theRemoteControlForm.skeyAllMenu.ParentPanel = this.GetThisPanel;
				theRemoteControlForm.skeyAllMenu.ParentMenu = this.skeyAllMenu.ActiveMenu;
			}
			theRemoteControlForm.ShowWindow();
		}

        /// <summary>
        /// Requires permission 2 and reuses the cached trace window while it is not disposed.
        /// </summary>
        private void miTrace_Command()
        {
            if (CUser.GetPermissions(this, 2))
            {
                if (traceWatch == null || traceWatch.DisposedForm)
                {
                    traceWatch = new TraceWatch();
                    softkeyForm.AddNctForm(traceWatch);
                    traceWatch.FatherForm = this;
                    traceWatch.skeyAllMenu.ParentForm = this.GetThisForm;
                    traceWatch.skeyAllMenu.ParentPanel = this.GetThisPanel;
                    traceWatch.skeyAllMenu.ParentMenu = this.skeyAllMenu.ActiveMenu;
                }
                traceWatch.ShowWindow();
            }
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // On Return, an empty box does nothing. A non-numeric or out-of-range entry makes
            // Convert.ToInt32 throw, which is caught. The box is cleared in every case.
            if (e.KeyCode == Keys.Return)
            {
                try
                {
					int val = 0;
					if (textBox.Text != "")
					{
						val = Convert.ToInt32(textBox.Text);

						// Values below 500, including negatives, are passed as a short to
						// SetFeedAxleyMax. One exact value and every other value from 500 up each
						// pass a different fixed constant to SetGroundState.
						if (val < 500)
						{
							Common.SwMachineKeyb.SetFeedAxleyMax((short)val);
						}
						else if (val == 19880229)
						{
							Common.State.SetGroundState(0x628A5FC6);
						}
						else
						{
							Common.State.SetGroundState(0x1E679);
						}
                    }
                }
                catch (Exception ex)
                {
		    		string lErrorMessage = ex.Message;
                }
                textBox.Text = "";
            }
        }


		/// <summary>
		/// Callback for MyNumEntry. A valid value is shown with three decimals on yellow. An
		/// invalid one turns the label red and keeps the old text. Activate returns focus to this
		/// form.
		/// </summary>
		private void SetLabel1Val(bool valid, double val, bool inc)
		{
			if (valid)
			{
				nctLabel1.Text = val.ToString("F3");
				nctLabel1.BackColor = Color.Yellow;
			}
			else
			{
				nctLabel1.BackColor = Color.Red;
			}
			Activate();
		}

		/// <summary>
		/// Same as SetLabel1Val, but shows whole numbers on yellow-green.
		/// </summary>
		private void SetLabel2Val(bool valid, double val, bool inc)
		{
			if (valid)
			{
				nctLabel2.Text = val.ToString("F0");
				nctLabel2.BackColor = Color.YellowGreen;
			}
			else
			{
				nctLabel2.BackColor = Color.Red;
			}
			Activate();
		}

		/// <summary>
		/// Hands the soft-key form to the entry dialog on first use, then asks centred on the
		/// display; SetLabel1Val receives the result.
		/// </summary>
		private void nctLabel1_Click(object sender, System.EventArgs e)
		{
			if (MyNumEntry != null)
			{
				if (MyNumEntry.softkeyForm == null)
				{
					MyNumEntry.softkeyForm = softkeyForm;
				}
				MyNumEntry.Ask(Display.Center(MyNumEntry.Size), "Label1", "Kérek egy számot!", true, false, 3, SetLabel1Val);
			}
		}

		private void nctLabel2_Click(object sender, System.EventArgs e)
		{
			if (MyNumEntry != null)
			{
				if (MyNumEntry.softkeyForm == null)
				{
					MyNumEntry.softkeyForm = softkeyForm;
				}
				MyNumEntry.Ask(Display.Center(MyNumEntry.Size), "Label2", "Kérek egy másik számot!", false, false, 0, SetLabel2Val);
			}
		}

		/// <summary>
		/// Requires permission 0; stops the real-time core and posts a message with codes 9 and 9.
		/// </summary>
		private void StopRtButton_Click(object sender, System.EventArgs e)
		{
			if (CUser.GetPermissions(this, 0))
			{
				Common.SystemStart.StopRt();
		    	CMessages.SetMsgFromCSharp(0, 9, 9, 0, 0, 0, 0d, ""); 
			}
		}

		/// <summary>
		/// After starting, HmiCount is reset so the next tick's counter jump is not taken as an
		/// extreme. The PLC is started only when a program path is configured.
		/// </summary>
		private void StartRtButton_Click(object sender, System.EventArgs e)
		{
			if (CUser.GetPermissions(this, 0))
			{
				Common.SystemStart.StartRt();
		    	CMessages.SetMsgFromCSharp(0, 9, 1, 0, 0, 0, 0d, "");
                HmiCount = 0;
            	if (Direct.Config.PlcNameWithPath != "")
            	{
            	Direct.PLC.PLCStates.StartPlc(Direct.Config.PlcNameWithPath);
            	}
			}
		}

		/// <summary>
		/// Clears the maximum times kept by the core, resets every local maximum to 0 and every
		/// minimum to 9999999, and resets the Interface timing pair and the auto-refresh maximum.
		/// </summary>
		private void MaxResetButton_Click(object sender, System.EventArgs e)
		{
			Common.State.MaxTimeReset();
			RtPerHmiMax = 0;
			maxTest1 = 0;
			maxTest2 = 0;
			maxTest3 = 0;
			maxTest4 = 0;
            RtPerHmiMin = 9999999;
            minTest1 = 9999999;
            minTest2 = 9999999;
            minTest3 = 9999999;
            minTest4 = 9999999;
            Interface.TimMinVal = 9999999;
            Interface.TimMaxVal = 0;
            AutoRefresh.ClrRefreshTimeMax();
		}

		private void btnIcon1_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// menuItem7 is a check item; its state is read here and takes effect on the next timer
		/// tick.
		/// </summary>
		private void miNoFormat_Command()
		{
			bNoFormat = menuItem7.Checked;
		}

		/// <summary>
		/// Builds the debug window on first use, titled with the menu text without "!", and keeps
		/// it on top. On failure the error is posted as a message and shown in a box; a failure of
		/// the box itself is ignored.
		/// </summary>
		private void miDebugInfo_Command()
		{
			try
			{
				if (debugForm == null || debugForm.DisposedForm)
				{
					debugForm = new DebugInfoForm();
					debugForm.Text = miDebugInfo.Text.Replace("!","");
					softkeyForm.AddNctForm(debugForm);
					debugForm.FatherForm = this;
					debugForm.skeyAllMenu.ParentForm = this.GetThisForm;
					debugForm.skeyAllMenu.ParentPanel = this.GetThisPanel;
					debugForm.skeyAllMenu.ParentMenu = this.skeyAllMenu.ActiveMenu;
				}
				debugForm.ShowWindow();
				debugForm.TopMost = true;
			}
			catch (Exception ex)
			{
				string s_ErrorMessage = Config.GetMemoryException(ex);
				CMessages.SetMsgFromCSharp(0, 9, 902, 21, 0, 0, 0d, "Err miDebugInfo:" + s_ErrorMessage);
				try
				{
					VELRETORMessageBox.Show(this,"Open error\r\n" + s_ErrorMessage);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Disposes the designer's component container before the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Places the status grid on the left and the axis grid from x 299 with a hidden button
		/// panel below it; the Start, Stop, label and text controls inside that panel are hidden as
		/// well. The menu shows Buffer watch second, although miPuffer is created last.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.miWatch = new TelmeDor.VelretorMenuItem();
			this.miTrace = new TelmeDor.VelretorMenuItem();
			this.miRemote = new TelmeDor.VelretorMenuItem();
			this.menuItem4 = new TelmeDor.VelretorMenuItem();
			this.menuItem5 = new TelmeDor.VelretorMenuItem();
			this.menuItem6 = new TelmeDor.VelretorMenuItem();
			this.menuItem7 = new TelmeDor.VelretorMenuItem();
			this.miDebugInfo = new TelmeDor.VelretorMenuItem();
			this.miPuffer = new TelmeDor.VelretorMenuItem();
			this.StopRtButton = new CalraDor.BtnIcon(this.components);
			this.StartRtButton = new CalraDor.BtnIcon(this.components);
			this.RtStatusList = new TelmeDor.DataListView();
			this.PhysAxisList = new TelmeDor.DataListView();
			this.MaxResetButton = new CalraDor.Btn(this.components);
			this.btnIcon1 = new CalraDor.BtnIcon(this.components);
			this.nctLabel2 = new CalraDor.TouchLabel();
			this.nctLabel1 = new CalraDor.TouchLabel();
			this.textBox = new TelmeDor.NumericTextBox();
			this.BtnPanel = new System.Windows.Forms.Panel();
			this.ClientPanel.SuspendLayout();
			this.BtnPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.captionBar.Size = new System.Drawing.Size(749, 22);
			this.captionBar.Text = "Diagnostic";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.PhysAxisList);
			this.ClientPanel.Controls.Add(this.RtStatusList);
			this.ClientPanel.Controls.Add(this.BtnPanel);
			this.ClientPanel.Size = new System.Drawing.Size(749, 428);
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miWatch);
			this.mainMenuVELRETOR.MenuItems.Add(this.miPuffer);
			this.mainMenuVELRETOR.MenuItems.Add(this.miTrace);
			this.mainMenuVELRETOR.MenuItems.Add(this.miRemote);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem4);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem5);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem6);
			this.mainMenuVELRETOR.MenuItems.Add(this.menuItem7);
			this.mainMenuVELRETOR.MenuItems.Add(this.miDebugInfo);
			// 
			// miWatch
			// 
			this.miWatch.MenuImage = null;
			this.miWatch.Text = "Watch ablak";
			this.miWatch.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			this.miWatch.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miWatch_Command);
			// 
			// miTrace
			// 
			this.miTrace.MenuImage = null;
			this.miTrace.Text = "Trace";
			this.miTrace.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			this.miTrace.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miTrace_Command);
			// 
			// miRemote
			// 
			this.miRemote.MenuImage = null;
			this.miRemote.Text = "Remote Ctrl";
			this.miRemote.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			this.miRemote.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miRemote_Command);
			// 
			// menuItem4
			// 
			this.menuItem4.MenuImage = null;
			this.menuItem4.Text = "";
			this.menuItem4.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// menuItem5
			// 
			this.menuItem5.MenuImage = null;
			this.menuItem5.Text = "";
			this.menuItem5.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// menuItem6
			// 
			this.menuItem6.MenuImage = null;
			this.menuItem6.Text = "";
			this.menuItem6.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// menuItem7
			// 
			this.menuItem7.MenuImage = null;
			this.menuItem7.Text = "";
			this.menuItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.menuItem7.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miNoFormat_Command);
			// 
			// miDebugInfo
			// 
			this.miDebugInfo.MenuImage = null;
			this.miDebugInfo.Text = "Debug Info";
			this.miDebugInfo.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			this.miDebugInfo.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miDebugInfo_Command);
			// 
			// miPuffer
			// 
			this.miPuffer.MenuImage = null;
			this.miPuffer.Text = "Buffer watch";
			this.miPuffer.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			this.miPuffer.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miPuffer_Command);
			// 
			// StopRtButton
			// 
			this.StopRtButton.BackColor = System.Drawing.Color.LightSkyBlue;
			this.StopRtButton.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.StopRtButton.BorderRounded = true;
			this.StopRtButton.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.StopRtButton.ButtonImage = ((System.Drawing.Image)(resources.GetObject("StopRtButton.ButtonImage")));
			this.StopRtButton.ButtonImageFit = true;
			this.StopRtButton.ButtonSecondImage = null;
			this.StopRtButton.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.StopRtButton.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.StopRtButton.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.StopRtButton.Location = new System.Drawing.Point(113, 4);
			this.StopRtButton.Name = "StopRtButton";
			this.StopRtButton.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.StopRtButton.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.StopRtButton.Size = new System.Drawing.Size(100, 40);
			this.StopRtButton.StayDown = false;
			this.StopRtButton.TabIndex = 1;
			this.StopRtButton.Text = "StopRt";
			this.StopRtButton.TransparentImage = true;
			this.StopRtButton.Visible = false;
			this.StopRtButton.Click += new System.EventHandler(this.StopRtButton_Click);
			// 
			// StartRtButton
			// 
			this.StartRtButton.BackColor = System.Drawing.Color.PowderBlue;
			this.StartRtButton.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.StartRtButton.BorderRounded = true;
			this.StartRtButton.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.StartRtButton.ButtonImage = ((System.Drawing.Image)(resources.GetObject("StartRtButton.ButtonImage")));
			this.StartRtButton.ButtonImageFit = true;
			this.StartRtButton.ButtonSecondImage = null;
			this.StartRtButton.ForeColor = System.Drawing.SystemColors.WindowText;
			this.StartRtButton.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.StartRtButton.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.StartRtButton.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.StartRtButton.Location = new System.Drawing.Point(3, 4);
			this.StartRtButton.Name = "StartRtButton";
			this.StartRtButton.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.StartRtButton.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.StartRtButton.Size = new System.Drawing.Size(100, 40);
			this.StartRtButton.StayDown = false;
			this.StartRtButton.TabIndex = 0;
			this.StartRtButton.Text = "StartRt";
			this.StartRtButton.TransparentImage = true;
			this.StartRtButton.Visible = false;
			this.StartRtButton.Click += new System.EventHandler(this.StartRtButton_Click);
			// 
			// RtStatusList
			// 
			this.RtStatusList.DefaultLineHeight = 25;
			this.RtStatusList.BackColor = System.Drawing.SystemColors.Window;
			this.RtStatusList.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
			this.RtStatusList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
			this.RtStatusList.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.RtStatusList.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.RtStatusList.CaptionText = "";
			this.RtStatusList.CaptionTextUnit = "";
			this.RtStatusList.CaptionVisible = false;
			this.RtStatusList.CurrentRowIndex = -1;
			this.RtStatusList.DataSource = null;
			this.RtStatusList.DataSourceIDIndexToFixText = 0;
			this.RtStatusList.EnabledThickColumn = false;
			this.RtStatusList.EnabledThickFrame = false;
			this.RtStatusList.EnableRowGoto = false;
			this.RtStatusList.EnableVisibleAllItem = true;
			this.RtStatusList.EnterToNext = true;
			this.RtStatusList.Location = new System.Drawing.Point(2, 2);
			this.RtStatusList.Name = "RtStatusList";
			this.RtStatusList.ReadOnly = false;
			this.RtStatusList.RowGotoText = "";
			this.RtStatusList.RowHeadersCommon = 0;
			this.RtStatusList.RowHeadersImageVisible = false;
			this.RtStatusList.RowHeadersText = "";
			this.RtStatusList.RowHeadersTextMax = "";
			this.RtStatusList.RowHeadersVisible = true;
			this.RtStatusList.SearchNextNoLabel = false;
			this.RtStatusList.SelectFullRow = false;
			this.RtStatusList.SelectFullRowSameColor = false;
			this.RtStatusList.Size = new System.Drawing.Size(293, 423);
			this.RtStatusList.TabIndex = 3;
			this.RtStatusList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular);
			this.RtStatusList.EventClickOnColumn += new TelmeDor.DataListView.EventClickOnColumnDelegate(this.RtStatusList_EventClickOnColumn);
			// 
			// PhysAxisList
			// 
			this.PhysAxisList.DefaultLineHeight = 25;
			this.PhysAxisList.BackColor = System.Drawing.SystemColors.Window;
			this.PhysAxisList.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
			this.PhysAxisList.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
			this.PhysAxisList.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.PhysAxisList.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.PhysAxisList.CaptionText = "";
			this.PhysAxisList.CaptionTextUnit = "";
			this.PhysAxisList.CaptionVisible = false;
			this.PhysAxisList.CurrentRowIndex = -1;
			this.PhysAxisList.DataSource = null;
			this.PhysAxisList.DataSourceIDIndexToFixText = 0;
			this.PhysAxisList.EnabledThickColumn = false;
			this.PhysAxisList.EnabledThickFrame = false;
			this.PhysAxisList.EnableRowGoto = false;
			this.PhysAxisList.EnableVisibleAllItem = true;
			this.PhysAxisList.EnterToNext = true;
			this.PhysAxisList.Location = new System.Drawing.Point(299, 2);
			this.PhysAxisList.Name = "PhysAxisList";
			this.PhysAxisList.ReadOnly = false;
			this.PhysAxisList.RowGotoText = "";
			this.PhysAxisList.RowHeadersCommon = 0;
			this.PhysAxisList.RowHeadersImageVisible = false;
			this.PhysAxisList.RowHeadersText = "";
			this.PhysAxisList.RowHeadersTextMax = "";
			this.PhysAxisList.RowHeadersVisible = true;
			this.PhysAxisList.SearchNextNoLabel = false;
			this.PhysAxisList.SelectFullRow = false;
			this.PhysAxisList.SelectFullRowSameColor = false;
			this.PhysAxisList.Size = new System.Drawing.Size(450, 323);
			this.PhysAxisList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular);
			this.PhysAxisList.TabIndex = 4;
			// 
			// MaxResetButton
			// 
			this.MaxResetButton.BackColor = System.Drawing.Color.SkyBlue;
			this.MaxResetButton.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.MaxResetButton.BorderRounded = true;
			this.MaxResetButton.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.MaxResetButton.ButtonImage = null;
			this.MaxResetButton.ButtonImageFit = true;
			this.MaxResetButton.ButtonSecondImage = null;
			this.MaxResetButton.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MaxResetButton.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.MaxResetButton.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.MaxResetButton.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.MaxResetButton.Location = new System.Drawing.Point(3, 54);
			this.MaxResetButton.Name = "MaxResetButton";
			this.MaxResetButton.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.MaxResetButton.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.MaxResetButton.Size = new System.Drawing.Size(100, 40);
			this.MaxResetButton.StayDown = false;
			this.MaxResetButton.TabIndex = 2;
			this.MaxResetButton.Text = "MaxReset";
			this.MaxResetButton.TransparentImage = false;
			this.MaxResetButton.Click += new System.EventHandler(this.MaxResetButton_Click);
			// 
			// btnIcon1
			// 
			this.btnIcon1.BackColor = System.Drawing.Color.Silver;
			this.btnIcon1.BorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnIcon1.BorderRounded = true;
			this.btnIcon1.BorderStyle = CalraDor.Btn.tBorderStyle.Single;
			this.btnIcon1.ButtonImage = ((System.Drawing.Image)(resources.GetObject("btnIcon1.ButtonImage")));
			this.btnIcon1.ButtonImageFit = true;
			this.btnIcon1.ButtonSecondImage = null;
			this.btnIcon1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.btnIcon1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.btnIcon1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.btnIcon1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.btnIcon1.Location = new System.Drawing.Point(386, 4);
			this.btnIcon1.Name = "btnIcon1";
			this.btnIcon1.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.btnIcon1.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.btnIcon1.Size = new System.Drawing.Size(58, 90);
			this.btnIcon1.StayDown = false;
			this.btnIcon1.TabIndex = 7;
			this.btnIcon1.Text = "qwe\nas\n1";
			this.btnIcon1.TransparentImage = true;
			this.btnIcon1.Visible = false;
			this.btnIcon1.Click += new System.EventHandler(this.btnIcon1_Click);
			// 
			// nctLabel2
			// 
			this.nctLabel2.BackColor = System.Drawing.Color.LightSalmon;
			this.nctLabel2.BorderColor = System.Drawing.Color.Fuchsia;
			this.nctLabel2.BorderStyle = CalraDor.TouchLabel.tBorderStyle.Rounded;
			this.nctLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.nctLabel2.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.nctLabel2.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.nctLabel2.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.nctLabel2.Location = new System.Drawing.Point(234, 54);
			this.nctLabel2.MultiLine = false;
			this.nctLabel2.Name = "nctLabel2";
			this.nctLabel2.ScrollEnable = false;
			this.nctLabel2.Size = new System.Drawing.Size(140, 40);
			this.nctLabel2.TabIndex = 5;
			this.nctLabel2.Text = "Label2";
			this.nctLabel2.TextAlign = CalraDor.TouchLabel.tTextAlign.MiddleCenter;
			this.nctLabel2.Visible = false;
			this.nctLabel2.VisibleAllText = true;
			this.nctLabel2.Click += new System.EventHandler(this.nctLabel2_Click);
			// 
			// nctLabel1
			// 
			this.nctLabel1.BackColor = System.Drawing.Color.Goldenrod;
			this.nctLabel1.BorderColor = System.Drawing.Color.FromArgb(128, 192, 255);
			this.nctLabel1.BorderStyle = CalraDor.TouchLabel.tBorderStyle.Rounded;
			this.nctLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.nctLabel1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.nctLabel1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.nctLabel1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.nctLabel1.Location = new System.Drawing.Point(234, 4);
			this.nctLabel1.MultiLine = false;
			this.nctLabel1.Name = "nctLabel1";
			this.nctLabel1.ScrollEnable = false;
			this.nctLabel1.Size = new System.Drawing.Size(140, 40);
			this.nctLabel1.TabIndex = 6;
			this.nctLabel1.Text = "Label1";
			this.nctLabel1.TextAlign = CalraDor.TouchLabel.tTextAlign.MiddleCenter;
			this.nctLabel1.Visible = false;
			this.nctLabel1.VisibleAllText = true;
			this.nctLabel1.Click += new System.EventHandler(this.nctLabel1_Click);
			// 
			// textBox
			// 
			this.textBox.AllEnabled = false;
			this.textBox.Location = new System.Drawing.Point(113, 64);
			this.textBox.Name = "textBox";
			this.textBox.PasswordChar = '*';
			this.textBox.Size = new System.Drawing.Size(100, 20);
			this.textBox.TabIndex = 8;
			this.textBox.VisibleDecimal = false;
			this.textBox.VisibleHashMark = false;
			this.textBox.VisibleIncrement = false;
			this.textBox.VisibleNegative = false;
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			// 
			// BtnPanel
			// 
			this.BtnPanel.Controls.Add(this.btnIcon1);
			this.BtnPanel.Controls.Add(this.StopRtButton);
			this.BtnPanel.Controls.Add(this.MaxResetButton);
			this.BtnPanel.Controls.Add(this.textBox);
			this.BtnPanel.Controls.Add(this.nctLabel1);
			this.BtnPanel.Controls.Add(this.nctLabel2);
			this.BtnPanel.Controls.Add(this.StartRtButton);
			this.BtnPanel.Location = new System.Drawing.Point(299, 328);
			this.BtnPanel.Name = "BtnPanel";
			this.BtnPanel.Size = new System.Drawing.Size(447, 98);
			this.BtnPanel.TabIndex = 9;
			this.BtnPanel.Visible = false;
			// 
			// Form1
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.ClientSizeMain = new System.Drawing.Size(749, 428);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "Form1";
			this.ResizeControls = false;
			this.Size = new System.Drawing.Size(753, 454);
			this.ClientPanel.ResumeLayout(false);
			this.BtnPanel.ResumeLayout(false);
			this.BtnPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
