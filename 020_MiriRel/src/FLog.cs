/*
 * Shows a log viewer above an optional picture of a button panel, and replays the selected log
 * lines onto that picture. The constructor builds the picture once from a built-in bitmap plus
 * optional bitmaps found next to the configured PLC path, and records its size. Each time the
 * viewer selects a line, GetMessage parses it into shared bit registers for panel keys, PLC keys,
 * mode bits and handwheel values. panelPict_Paint then draws red marks, gold outlines and a
 * handwheel overlay from those registers, at positions scaled by dScale. A 100 ms timer advances
 * the selection while playback is on, presses on the picture show a fixed tip for the button hit,
 * and menu commands switch the viewer between date-range, live and full views, import, export and
 * diagram mode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using TelmeDor;
using CalraDor;

namespace MiriRel
{
	/// <summary>
	/// Summary description for FLog.
	/// </summary>
	public class FLog : CalraDor.TouchForm
	{
		#region Init, destruct
		#region	   class variables

		private bool bLogNcSide=false;
		/// <summary>
		/// Mode bits per channel, filled from lines whose number has 8952 in its middle four
		/// digits; bit 0 holds a ready flag that is kept across updates, and bits 1 to 7 stand for
		/// one mode keyword each.
		/// </summary>
		private TelmeDor.CMath.IntBits[] bitsModes = new TelmeDor.CMath.IntBits[TelmeDor.Config.NumberOfChannels];
		/// <summary>
		/// Per-channel values from 8951 lines; the first entry feeds mModesStart, whose bits 0 and
		/// 1 outline two buttons in panelPict_Paint.
		/// </summary>
		private TelmeDor.CMath.IntBits[] bitsModesStart = new TelmeDor.CMath.IntBits[TelmeDor.Config.NumberOfChannels];

		/// <summary>
		/// True while playback runs; FLog_TimerTick only advances the viewer while it is set.
		/// </summary>
		private bool bEnPlay=false;
		/// <summary>
		/// Two-line tip for the last pressed button, drawn by panelPict_Paint while non-empty and
		/// cleared again on release.
		/// </summary>
		private string drawBtnTip="";
		/// <summary>
		/// Re-entry guard for ViewAll_Command.
		/// </summary>
		private bool bAllRead=false;
		/// <summary>
		/// Delay between replayed lines, in units of 100 ms, kept between 1 and 25 by the speed
		/// commands; the default of 15 gives 1.5 s.
		/// </summary>
		private int playSpeed=15;
		/// <summary>
		/// Moment of the last replay step, compared against the playSpeed delay in FLog_TimerTick.
		/// </summary>
		private System.DateTime	timePlay=System.DateTime.Now;

		/// <summary>
		/// Lets FLog_Paint load the from/to view once, on the first paint.
		/// </summary>
		private bool bFirstPaint = true;

		/// <summary>
		/// Centered, non-wrapping format for the handwheel overlay labels.
		/// </summary>
		private System.Drawing.StringFormat	sf = new StringFormat();
		/// <summary>
		/// Font for the overlay labels: either the viewer's own font or a scaled copy made in
		/// panelPict_Paint; only the copy is disposed when it is replaced.
		/// </summary>
		private System.Drawing.Font fontText=null;
		/// <summary>
		/// Fill for the handwheel overlay and the PLC strip; its color is replaced by a pixel read
		/// from the picture when the extra bitmaps are composed.
		/// </summary>
		private System.Drawing.SolidBrush brushWheel = new System.Drawing.SolidBrush(System.Drawing.Color.Gray);
		private System.Drawing.Brush brushDraw = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
		private System.Drawing.Brush brushLed = new System.Drawing.SolidBrush(System.Drawing.Color.Gold);
		private System.Drawing.Pen	penDraw = new Pen(System.Drawing.Color.Red,2);
		private System.Drawing.Pen	penLed = new Pen(System.Drawing.Color.Gold,2);
		/// <summary>
		/// Mode bits shown on the picture; mode lines assign it from index 0 of bitsModes only.
		/// </summary>
		private TelmeDor.CMath.IntBits mModes;
		private TelmeDor.CMath.IntBits mModesStart;
		/// <summary>
		/// Key register set from 007000 and 007025 lines; each set bit fills a red circle on one
		/// button square in panelPict_Paint.
		/// </summary>
		private TelmeDor.CMath.UIntBits mopLw;
		/// <summary>
		/// Key register set from 007001 and 007026 lines, drawn the same way as mopLw.
		/// </summary>
		private TelmeDor.CMath.UIntBits mopUp;
		/// <summary>
		/// Register set from 007002 lines; its bits 0 to 2 draw the square and circle marks in
		/// panelPict_Paint.
		/// </summary>
		private TelmeDor.CMath.UIntBits mopReset;
		/// <summary>
		/// Register set from 007020 lines; bits 0 to 31 outline buttons of the PLC grid.
		/// </summary>
		private TelmeDor.CMath.UIntBits mopPlc;
		/// <summary>
		/// sizeButY is the unscaled button edge of 35 pixels; sizeButX is that edge times dScale,
		/// refreshed on each paint and reused by the hit test in PointerMouseDown.
		/// </summary>
		private int sizeButX=35, sizeButY=35;
		/// <summary>
		/// Channel numbers from the last key line and the last handwheel line; -1 means none, and
		/// readHwInd is reset to -1 by every line that carries a number.
		/// </summary>
		private int readKbInd=-1, readHwInd=-1;
		/// <summary>
		/// Last raw value per handwheel, indexed by channel number minus 1, so only channels 1 to 4
		/// are stored.
		/// </summary>
		private uint[]	handwheelVal=new uint[4];
		/// <summary>
		/// Index 0 to 31 of the PLC button currently held, or -1; panelPict_Paint fills it red.
		/// </summary>
		private int iPushPlc=-1;
		/// <summary>
		/// Toggled on each press on the picture; when true, panelPict_Paint also outlines every
		/// pressed button.
		/// </summary>
		private bool bdrawRec=false;
		/// <summary>
		/// Size of the composed picture and the base for all scaling; it stays empty when no
		/// picture exists.
		/// </summary>
		private System.Drawing.Size imageSize;
		/// <summary>
		/// Picture scale: the smaller of the width and height ratios, never above 1; see
		/// panelPict_Resize.
		/// </summary>
		private double dScale=1;
		/// <summary>
		/// Composed panel picture, owned by this form and disposed in DisposeAll.
		/// </summary>
		private System.Drawing.Image imageMOP=null;
		/// <summary>
		/// Index of the last replayed line; -2 means none, so the next selection counts as a jump
		/// and clears the registers.
		/// </summary>
		private int lastLine=-2;
		/// <summary>
		/// Id of the primary pointer that went down, so PanelPict_PointerUp reacts only to that
		/// same pointer.
		/// </summary>
		private uint downId;

		#endregion
		
		/// <summary>
		/// Constructor
		/// </summary>
		public FLog()
		{
			// Centered both ways and unwrapped, so each label sits in the middle of its button
			// square.
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			MiriRel_Language.Culture = TelmeDor.Language.Culture;

			//      Дизайн формы
			ChannelIndex = -1;
			// Designer setup runs first, because the steps below use the menu items, splitter,
			// picture panel and viewer it creates.
			InitializeComponent();
            SetMultiChannel = false;
			this.MultiChannel = false;

			AutoDrawCaption = false;
			AutoScroll = false;
			this.captionBar.MoveBtnVisible = true;
			SetMyFormStyle();
			HelpId = "560";

			// Splitter and picture start visible only if the show-buttons item is checked;
			// milogShowMop_Command keeps them in step afterwards.
			splitter.Visible = this.milogShowMop.Checked;
			splitter.DoubleClick += new System.EventHandler(this.splitter_DoubleClick);
			panelPict.Visible = this.milogShowMop.Checked;
			// The picture starts at a third of the client height until the splitter is moved or
			// double-clicked.
			panelPict.Height = this.ClientPanel.Height/3;
			panelPict.MouseHover += new System.EventHandler(this.PanelPict_MouseHover);
			panelPict.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPict_Paint);
			// Mouse and pointer events both feed PointerMouseDown and PointerMouseUp;
			// panelPict_MouseDown drops presses synthesized from touch, so a touch reaches
			// PointerMouseDown only through the pointer handler.
			panelPict.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelPict_MouseDown);
            panelPict.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelPict_MouseUp);
			panelPict.PointerDown+=new EventHandler<PointerEventArgs>(this.PanelPict_PointerDown);
            panelPict.PointerUp+=new EventHandler<PointerEventArgs>(this.PanelPict_PointerUp);
			panelPict.Resize += new System.EventHandler(this.panelPict_Resize);
			// milog7 is wired here, not in InitializeComponent; its command shows or hides the
			// viewer's diagram.
			this.milog7.Command+=new VelretorMenuItem.tCommand(milog7_Command);
			
			// Descending order and the all-hours circle start checked.
			milog9.Checked = true;
			milogCircleAllHours.Checked = true;
			// перевод надписей
			SetLanguageModified();
			
			// добавляем компоненту userControl в меню
			logViewerControl.SetParentForm(this);
			// The viewer reports item clicks, live-line requests and selection changes back
			// through these three events; DisposeAll removes the same handlers.
			logViewerControl.EventItemsClick += new LogViewerControl.EventItemsClickDelegate(logViewerControl_EventItemsClick);
			logViewerControl.EventSetCurrentLine += new EventHandler(logViewerControl_EventSetCurrentLine);
			logViewerControl.EventSelectLineChanged += new LogViewerControl.EventSelectLineChangedDelegate(logViewerControl_EventSelectLineChanged);
			// The 100 ms tick drives playback; a step happens only once the playSpeed delay has
			// passed.
			TimerEnabled = true;
			this.TimerInterval = 100;
			this.TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(FLog_TimerTick);
			this.DoubleBuffered = true;
			// FLog_Paint is used once, to load the initial from/to view.
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FLog_Paint);

			// Any failure while composing the picture is swallowed; the panel then shows whatever
			// imageMOP holds at that point.
			try
			{
				// Base picture from resources; the extra bitmaps below are only searched for when
				// a PLC path is configured.
				imageMOP=new Bitmap(ResourceBitmap.MK15);
				if(AlnoTo.Direct.Config.PlcNameWithPath.Length>0)
				{
					Rectangle	dest=new Rectangle(0,0,sizeButX,sizeButY);
					Graphics	g=Graphics.FromImage(imageMOP);
					FileInfo	file=null;
					int			x=0;
					int			y=0;
					Image	image=null;
					// Up to nine axis bitmaps, each drawn into a fixed slot when its file exists.
					for(int i=0;i<9;i++)
					{
						// The index is padded to two digits, so i = 3 looks for the PLC path plus
						// .Ax03.bmp.
						file=new FileInfo(AlnoTo.Direct.Config.PlcNameWithPath+".Ax"+i.ToString().PadLeft(2,'0') + ".bmp");
						x=0;
						y=0;
						if(file.Exists)
						{
							// Indexes 0 to 8 fill a 3 by 3 grid: columns at x 339, 389 and 438,
							// rows at y 212, 262 and 312.
							switch (i)
							{
								case 0:
									x=339;
									y=212;
									break;
								case 1:
									x=389;
									y=212;
									break;
								case 2:
									x=438;
									y=212;
									break;
								case 3:
									x=339;
									y=262;
									break;
								case 4:
									x=389;
									y=262;
									break;
								case 5:
									x=438;
									y=262;
									break;
								case 6:
									x=339;
									y=312;
									break;
								case 7:
									x=389;
									y=312;
									break;
								case 8:
									x=438;
									y=312;
									break;
							}
						}
						// x and y stay 0 when the file is absent, which skips the draw.
						if(x!=0 && y!=0)
						{
							image=new Bitmap(file.FullName);
							// Only the left half of each source bitmap is copied, scaled into a 35
							// by 35 square.
							g.DrawImage(image,new Rectangle(x,y,dest.Width,dest.Height),new Rectangle(0,0,image.Width/2,image.Height),GraphicsUnit.Pixel);
							image.Dispose();
						}
					}
					// Up to twenty .SpecNN.bmp bitmaps: indexes 0 to 7 form two rows of four at x
					// 513 to 663, 8 to 13 a column at x 214, and 14 to 19 a column at x 264.
					for(int i=0;i<20;i++)
					{
						file=new FileInfo(AlnoTo.Direct.Config.PlcNameWithPath+".Spec" +i.ToString().PadLeft(2,'0') + ".bmp");
						x=0;
						y=0;
						if(file.Exists)
						{
							switch(i)
							{
								case 0:
									x=513;
									y=162;
									break;
								case 1:
									x=563;
									y=162;
									break;
								case 2:
									x=613;
									y=162;
									break;
								case 3:
									x=663;
									y=162;
									break;
								case 4:
									x=513;
									y=212;
									break;
								case 5:
									x=563;
									y=212;
									break;
								case 6:
									x=613;
									y=212;
									break;
								case 7:
									x=663;
									y=212;
									break;
								case 8:
									x=214;
									y=63;
									break;
								case 9:
									x=214;
									y=112;
									break;
								case 10:
									x=214;
									y=162;
									break;
								case 11:
									x=214;
									y=212;
									break;
								case 12:
									x=214;
									y=262;
									break;
								case 13:
									x=214;
									y=312;
									break;
								case 14:
									x=264;
									y=63;
									break;
								case 15:
									x=264;
									y=112;
									break;
								case 16:
									x=264;
									y=162;
									break;
								case 17:
									x=264;
									y=212;
									break;
								case 18:
									x=264;
									y=262;
									break;
								case 19:
									x=264;
									y=312;
									break;
							}
						}
						if(x!=0 && y!=0)
						{
							image=new Bitmap(file.FullName);
							g.DrawImage(image,new Rectangle(x,y,dest.Width,dest.Height),new Rectangle(0,0,image.Width/2,image.Height),GraphicsUnit.Pixel);
							image.Dispose();
						}
					}
					// The overlays were drawn in place, so imageMOP now carries them before it is
					// copied onto the wider canvas.
					g.Dispose();
			
					// A wider canvas adds a strip on the right for a 4 by 8 grid of PLC buttons.
					Image	img=new Bitmap(imageMOP.Width+164+1,imageMOP.Height);
					Graphics	g1=Graphics.FromImage(img);
					g1.DrawImage(imageMOP,0,0);
					// The strip is filled with the color read at pixel (8, 8); brushWheel keeps
					// that color for the handwheel overlay too.
					brushWheel.Color=((Bitmap)imageMOP).GetPixel(8,8);
					g1.FillRectangle(brushWheel,imageMOP.Width,2,165,330);
					// Blank white 35 by 35 square, drawn into PLC slots that have no bitmap.
					Image simg=new Bitmap(35,35);
					using(Graphics sg = Graphics.FromImage(simg))
					{
						//  очищаем, закрашиваем белым цветом
						sg.Clear(Color.White);
					}
					// draw plc buttons
					for(int i=0;i<32;i++)
					{
						// PLC bitmaps are looked up as .PLC00.bmp to .PLC31.bmp after the PLC
						// path.
						file=new FileInfo(AlnoTo.Direct.Config.PlcNameWithPath+".PLC" + i.ToString().PadLeft(2,'0') + ".bmp");
						x=0;
						y=0;
						// Columns run right to left: index i sits in column 3 - i%4 and row i/4,
						// so i = 5 lands at x = width + 85, y = 50.
						x=imageMOP.Width+5+(3-i%4)*40;
						y=10+(i/4)*40;
						if(file.Exists)
						{
							image=new Bitmap(file.FullName);
							g1.DrawImage(image,new Rectangle(x,y,dest.Width,dest.Height),new Rectangle(0,0,image.Width/2,image.Height),GraphicsUnit.Pixel);
							image.Dispose();
						}
						else
						{
							// A missing PLC bitmap leaves the blank white square in its slot.
							g1.DrawImage(simg,new Rectangle(x,y,dest.Width,dest.Height),new Rectangle(0,0,35,35),GraphicsUnit.Pixel);
						}
					}

					// The wider canvas replaces the original picture, which is disposed.
					g1.Dispose();
					imageMOP.Dispose();
					imageMOP=img;
					simg.Dispose();
					img=null;
				}
			}
			catch {}
			// imageSize is only set when a picture exists; otherwise it stays empty and
			// panelPict_Resize falls back to a scale of 1.
			if (imageMOP!=null)	imageSize=imageMOP.Size;
			// The picture becomes the panel's glyph; the marks are painted over it in
			// panelPict_Paint.
			panelPict.GlyphImage=imageMOP;
		}

		#region public
		/// <summary>
		/// Empty override, so the base resize logic is not called for this form.
		/// </summary>
		public override void DoResizeControls()
		{
		}

		/// <summary>
		/// Empty override, so the base implementation is not called and no original sizes are
		/// recorded.
		/// </summary>
		public override void StoreOriginalSizes()
		{
		}

		/// <summary>
		/// Reapplies the base style, then this form's viewer colors and splitter color.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle ();
			SetMyFormStyle();
		}
		private void SetMyFormStyle()
		{
			SuspendLayout();
            logViewerControl.SetMyFormStyle(BackColor, ForeColor);
			splitter.BackColor=CalraDor.Display.ColorSelectedBack;
			ResumeLayout();
		}

		/// <summary>
		/// The viewer's own texts are refreshed only when GetAfterLoad is true; the menu captions
		/// below are set on every call.
		/// </summary>
		protected override void SetLanguageModified()
		{
			MiriRel_Language.Culture = TelmeDor.Language.Culture;
			if(logViewerControl!=null && GetAfterLoad()) logViewerControl.SetLanguageModified();
			Text=MiriRel_Language.Text_Log;
			milogCurr.Text=MiriRel_Language.LogCurr;
			milogdfrom.Text=MiriRel_Language.LogDateFrom;
			milogdto.Text=MiriRel_Language.LogDateTo;
			milogdtod.Text=MiriRel_Language.LogDateToDo;
			milogexport.Text=MiriRel_Language.ErrExp;
			milogvall.Text=MiriRel_Language.LogVall;
			milog7.Text=MiriRel_Language.MenuMonitor;
			// The two sort-order items show arrows instead of localized text.
			milog8.Text="\u2191\u2191\u2191";
			milog9.Text="\u2193\u2193\u2193";
			milogimport.Text=TelmeDor.CommonText.MenuImport;
			milogShowMop.Text=MiriRel_Language.MenuShowButtons;
			milogPlayStart.Text=MiriRel_Language.MenuPlayStart;
			milogPlayStop.Text=MiriRel_Language.MenuPlayStop;
			milogPlayLow.Text=MiriRel_Language.MenuPlayLow;
			milogPlayHigh.Text=MiriRel_Language.MenuPlayHigh;
			milogReadJog.Text=MiriRel_Language.MenuJOG_MP;
			milogCircleAllHours.Text=TelmeDor.CommonText.MenuAllHours;

			
			// The base runs last, after all captions are in place.
			base.SetLanguageModified();
		}
		#endregion

		#region	 Properties
		public override System.Drawing.Font Font
		{
			get	{return base.Font;}
			set	{base.Font = value;}
		}
		#endregion

		#region	 Methods

		/// <summary>
		/// Forwards to the viewer, always passing true as the second argument.
		/// </summary>
		protected System.Drawing.Rectangle GetBoundsForCenter(int offs)
		{
			return	logViewerControl.GetBoundsForCenter(offs,true);
		}

		/// <summary>
		/// Parses one log line into the panel registers and returns true for the 007 key, handwheel
		/// and PLC groups. Columns 27 to 34 hold an eight-digit number: its first six digits select
		/// the group, its last two give the channel, and its first two give the channel for mode
		/// lines; the text from column 36 on carries the value. Mode lines update state but return
		/// false. A parse error shows a message box and returns false; the caller in this form
		/// ignores the result.
		/// </summary>
		private bool GetMessage(bool bButton, string strLine)
		{
			bool	recognized=false;
			try
			{
				// Lines of 36 characters or fewer clear all key registers, the held PLC key and
				// the mode bits in the else branch.
				if(strLine.Length>36)
				{
					string	strNumber=strLine.Substring(27,8);
					// A non-digit at column 27 marks a line without a number; nothing is changed
					// and false is returned.
					if(strNumber[0]<0x30 || strNumber[0]>0x39) return recognized;
					string	strbit=strLine.Substring(36);
					int		ind=0, ch=0;
					string	strGroup=strNumber.Substring(0,6);
					// For the number 01895203, strGroup is 018952, iChan is 3 and ch is 1.
					int		iChan=System.Convert.ToInt32(strNumber.Substring(6));
					long	i=0;
					ch=System.Convert.ToInt32(strNumber.Substring(0,2));
					// Cleared for each numbered line, so the handwheel overlay only shows while
					// the selected line is itself a handwheel line.
					readHwInd=-1;

					// Each 007 group takes the hex text after ': 0x' up to the first space: for ':
					// 0x1F40 (x)' that is 1F40, which is 8000. Without the marker, i stays 0 and
					// the register is cleared.
					if(strGroup=="007002")
					{
						recognized=true;
						ind=strbit.IndexOf(": 0x");
						if(ind!=-1)
						{
							strbit=strbit.Substring(ind+4).Replace("\r\n","");
							ind=strbit.IndexOf(" ");
							if(ind>-1)	strbit=strbit.Substring(0,ind);
							// Parsed as Int64 and cast to uint below, so only the low 32 bits
							// reach the register.
							i=Int64.Parse(strbit,System.Globalization.NumberStyles.HexNumber);
							// The channel is remembered so that panelPict_Paint can label the key
							// source when it is above 1.
							readKbInd=iChan;
						}
						// The register is assigned even when no 0x value was found, which clears
						// it to 0.
						mopReset.IntNumber=(uint)i;
					}
					else if((strGroup=="007000" || strGroup=="007025"))
					{
						recognized=true;
						ind=strbit.IndexOf(": 0x");
						if(ind!=-1)
						{
							strbit=strbit.Substring(ind+4).Replace("\r\n","");
							ind=strbit.IndexOf(" ");
							if(ind>-1)	strbit=strbit.Substring(0,ind);
							i=Int64.Parse(strbit,System.Globalization.NumberStyles.HexNumber);
							readKbInd=iChan;
						}
						mopLw.IntNumber=(uint)i;
					}
					else if(strGroup=="007001" || strGroup=="007026")
					{
						recognized=true;
						ind=strbit.IndexOf(": 0x");
						if(ind!=-1)
						{
							strbit=strbit.Substring(ind+4).Replace("\r\n","");
							ind=strbit.IndexOf(" ");
							if(ind>-1)	strbit=strbit.Substring(0,ind);
							i=Int64.Parse(strbit,System.Globalization.NumberStyles.HexNumber);
							readKbInd=iChan;
						}
						mopUp.IntNumber=(uint)i;
					}
					else if(strGroup=="007005")
					{
						recognized=true;
						ind=strbit.IndexOf(": 0x");
						if(ind!=-1)
						{
							strbit=strbit.Substring(ind+4).Replace("\r\n","");
							ind=strbit.IndexOf(" ");
							if(ind>-1)	strbit=strbit.Substring(0,ind);
							i=Int64.Parse(strbit,System.Globalization.NumberStyles.HexNumber);
							readHwInd=iChan;
							// Channels 1 to 4 map to slots 0 to 3; other channels are parsed but
							// not stored.
							if(readHwInd>= 1 && readHwInd<=handwheelVal.Length) handwheelVal[readHwInd-1]=(uint)i;
						}
					}
					else if(strGroup=="007020")
					{
						recognized=true;
						// Set before parsing, then reset to -1 when the value is followed by
						// '(click Up)', so a release line clears the held PLC key.
						iPushPlc=iChan;
						ind=strbit.IndexOf(": 0x");
						if(ind!=-1)
						{
							strbit=strbit.Substring(ind+4).Replace("\r\n","");
							ind=strbit.IndexOf(" ");
							if(ind>-1)
							{
								// strLine is reused for the text after the value, cut just after
								// the first ')'.
								strLine=strbit.Substring(ind+1);
								strbit=strbit.Substring(0,ind);
								ind=strLine.IndexOf(")");
								if(ind>-1)
								{
									strLine=strLine.Substring(0,ind+1);
									if(strLine=="(click Up)") iPushPlc=-1;
								}
							}
							i=Int64.Parse(strbit,System.Globalization.NumberStyles.HexNumber);
						}
						mopPlc.IntNumber=(uint)i;
					}
					else if(strNumber.Substring(2,4)=="8952")
					{
						if(!bLogNcSide) bLogNcSide=true;
						// Channel 0 in the number is treated like channel 1.
						int	iMode=ch-1;
						if(iMode<0) iMode=0;
						bool ready=bitsModes[iMode][0];
						// The value text is everything from column 36, with the trailing newline
						// and carriage return removed.
						string strbit1=strLine.Substring(36,strLine.Length-36).TrimEnd('\n');
						strbit1=strbit1.TrimEnd('\r');
						ind=strbit1.IndexOf("0x");
						// The check is ind > 0, so a value text that starts with 0x goes to the
						// keyword branch.
						if(ind>0)
						{
							strbit=strbit1.Substring(ind+2).Replace("\r\n","");
							ind=strbit.IndexOf(" ");
							if(ind>-1)	strbit=strbit.Substring(0,ind);
							i=Int64.Parse(strbit,System.Globalization.NumberStyles.HexNumber);
							// The hex value is shifted right by one into the bits; for example
							// 0x0E gives 7, setting bits 0 to 2, and bit 0 is then overwritten by
							// the saved ready flag.
							bitsModes[iMode].IntNumber=(int)(i>>1);
						}
						else
						{
							ind=strbit1.IndexOf(" ");
							// A two-character prefix W: or A: is skipped, so 'A: JOG 1' yields the
							// keyword JOG; any other two-character prefix is taken as the keyword
							// itself.
							if(ind==2)
							{
								strbit=strbit1.Substring(0,ind);
								if(strbit=="W:" || strbit=="A:")
								{
									strbit1=strbit1.Substring(ind+1);
									ind=strbit1.IndexOf(" ");
								}
							}
							if(ind!=-1)	strbit1=strbit1.Substring(0,ind);
							// All bits are cleared before the keyword sets one of bits 1 to 7; an
							// unknown word leaves only the restored ready bit.
							bitsModes[iMode].IntNumber=0;
							switch(strbit1)
							{
								case "JOG":
									bitsModes[iMode][1]=true;
									break;
								case "INCR":
									bitsModes[iMode][2]=true;
									break;
								case "HNDL":
									bitsModes[iMode][3]=true;
									break;
								case "REF":
									bitsModes[iMode][4]=true;
									break;
								case "EDIT":
									bitsModes[iMode][5]=true;
									break;
								case "AUTM":
									bitsModes[iMode][6]=true;
									break;
								case "MDI":
									bitsModes[iMode][7]=true;
									break;
							}
						}
						bitsModes[iMode][0]=ready;
						// Only the first channel's bits are shown on the picture.
						mModes=bitsModes[0];
					}
					else if(strNumber.Substring(2,4)=="8951")
					{
						int	iMode=ch-1;
						if(iMode<0) iMode=0;
						i=iChan;
						// The two-digit channel field itself is the value stored here.
						bitsModesStart[iMode].IntNumber=(int)i;
						mModesStart=bitsModesStart[0];
					}
					else if(strNumber.Substring(2,4)=="9950")
					{
						// Lines with 9950 only set or clear the ready bit of the first channel,
						// from bit 0 of the channel field.
						TelmeDor.CMath.IntBits bits = new TelmeDor.CMath.IntBits(iChan);
						if(bits[0]) bitsModes[0][0]=true;
						else bitsModes[0][0]=false;
					}
				}
				else
				{
					mopLw.IntNumber=0;
					mopUp.IntNumber=0;
					mopReset.IntNumber=0;
					mopPlc.IntNumber=0;
					iPushPlc=-1;
					mModes.IntNumber=0;
				}
			}
			catch(Exception Exep)
			{
				// A channel field that is not numeric, or hex text that does not parse, ends up
				// here.
				recognized=false;
				TelmeDor.VELRETORMessageBox.Show(this, Exep.Message);
			}
			return recognized;
		}

		#endregion Methods
		#endregion Init, destruct	

		#region Variables

		private CalraDor.FileDialogOpenNew importDialog;
		private CalraDor.FileDialogSaveNew	saveFileDialog1;
		private LogViewerControl logViewerControl;
		private TelmeDor.TouchSplitter splitter;
		private TelmeDor.ImageControl panelPict;
		private VelretorMenuItem milogdfrom;
		private VelretorMenuItem milogdto;
		private VelretorMenuItem milogdtod;
		private VelretorMenuItem milogvall;
		private VelretorMenuItem milogCurr;
		private VelretorMenuItem milogexport;
		private VelretorMenuItem milog7;
		private VelretorMenuItem milog8;
		private VelretorMenuItem milog9;
		private VelretorMenuItem milogimport;
		private VelretorMenuItem milogShowMop;
		private VelretorMenuItem milogPlayStart;
		private VelretorMenuItem milogPlayStop;
		private VelretorMenuItem milogPlayLow;
		private VelretorMenuItem milogPlayHigh;
		private VelretorMenuItem milogNone;
		private VelretorMenuItem milogReadJog;
		private VelretorMenuItem milogCircleAllHours;
		private IContainer components;


		#endregion Variables
		#region Handling
		/// <summary>
		/// Each tick checks whether playSpeed times 100 ms have passed since the last step (10,000
		/// ticks per millisecond); with playSpeed 15 the viewer moves one line every 1.5 s.
		/// </summary>
		private void FLog_TimerTick(object sender, EventArgs e)
		{
			if(bEnPlay)
			{
				if(timePlay.Ticks+playSpeed*100*10000<System.DateTime.Now.Ticks)
				{
					// timePlay is reset before stepping, so the delay counts from this step.
					timePlay=System.DateTime.Now;
					logViewerControl.SetLineNext(true);
				}
			}
		}

		/// <summary>
		/// Keeps the picture in step with the viewer's selection. A move of exactly one line
		/// forward keeps the registers from earlier lines, so each line only changes the group it
		/// carries; any other move stops playback and clears the registers first. While the picture
		/// is hidden, the registers are cleared and lastLine is set to -2, so the next visible
		/// selection starts fresh.
		/// </summary>
		private void logViewerControl_EventSelectLineChanged(int line, bool changescroll)
		{
			if(panelPict.Visible)
			{
				if(lastLine!=line)
				{
					if(line-lastLine!=1)
					{
						milogPlayStop_Command();
						mopLw.IntNumber=0;
						mopUp.IntNumber=0;
						mopReset.IntNumber=0;
						mopPlc.IntNumber=0;
						iPushPlc=-1;
						readKbInd=-1;
					}
					lastLine=line;
					GetMessage(true,logViewerControl.GetActLine());
					panelPict.Invalidate();
				}
			}
			else
			{
				mopLw.IntNumber=0;
				mopUp.IntNumber=0;
				mopReset.IntNumber=0;
				mopPlc.IntNumber=0;
				iPushPlc=-1;
				lastLine=-2;
			}
		}

		/// <summary>
		/// Subscribes to the live-line feed once; SetrefreshLine records the subscription, so
		/// milogdtod_Command and OnClosing can remove it exactly once.
		/// </summary>
		private void logViewerControl_EventSetCurrentLine(object sender, EventArgs e)
		{
			if(!logViewerControl.SetrefreshLine)
			{
				CMessages.EventNewCurrentLine += new CMessages.EventNewCurrentLineDelegate(CMessages_EventNewCurrentLine);
				logViewerControl.SetrefreshLine=true;
			}
		}

		/// <summary>
		/// Senders 1 and 2 are the viewer's date-from and date-to items: a double click switches
		/// that mode on through its command, and a single click goes to UnChecked. Senders 3 and 4
		/// keep the diagram item in step with the viewer and refresh the softkeys only when its
		/// check mark changes.
		/// </summary>
		private void logViewerControl_EventItemsClick(int senderInd, bool dclick, EventArgs e)
		{
			switch(senderInd)
			{
					// из Date From
				case 1:
					if(dclick)
					{
						milogdfrom.Checked=true;
						milogdfrom_Command();
					}
					else
					{
						UnChecked(milogdfrom.Checked);
					}
					break;
					// из Date To
				case 2:
					if(dclick)
					{
						milogdto.Checked=true;
						milogdto_Command();

					}
					else
					{
						UnChecked(milogdfrom.Checked);
					}
					break;
					// из просмотра графических даных
				case 3:
					if(this.milog7.Checked)
					{
						this.milog7.Checked=false;
						if(Activ && softkeyForm!=null) softkeyForm.softkey.ChangeText();
					}
					break;
					//  Изменение состояния графика
				case 4:
					if(this.milog7.Checked!=logViewerControl.VisibleDiagram)
					{
						this.milog7.Checked=logViewerControl.VisibleDiagram;
						if(softkeyForm!=null && Activ)softkeyForm.softkey.ChangeText();
					}
					break;
			}
		}

		// сбросить режим просмотра параметров
		private void ViewBasicControl(bool reset)
		{
			// Resets the viewer's parameter view and clears the diagram item, refreshing the
			// softkeys when that item was checked and the form is active.
			logViewerControl.SetViewBasicControl(reset);
			if(this.milog7.Checked)
			{
				this.milog7.Checked=false;
				if(softkeyForm!=null && Activ) softkeyForm.softkey.ChangeText();
			}
		}
		// export
		protected void FileExport(string nameFile)
		{
			// Thin wrapper around the viewer's export.
			logViewerControl.FileExport(nameFile);
		}
		// import
		protected void FileImport(string nameFile)
		{
			// Text import only, always with false as the second argument; binary logs go through
			// FileImportBinLog.
			logViewerControl.FileImport(nameFile, false);
		}

		// показывать/скрывать изображение кнопок
		private void milogShowMop_Command()
		{
			// Splitter and picture are shown or hidden together with the item's check mark.
			splitter.Visible=this.milogShowMop.Checked;
			this.panelPict.Visible = this.milogShowMop.Checked;
		}

		// запустить получение "мгновенного изображения кнопок"
		private void milogPlayStart_Command()
		{
			// Start always checks itself and unchecks Stop, so the two items act as a pair.
			milogPlayStart.Checked=true;
			this.bEnPlay=this.milogPlayStart.Checked;
			this.milogPlayStop.Checked = !this.bEnPlay;
		}
		private void milogPlayStop_Command()
		{
			// The softkeys are refreshed only if playback was running and the form is active.
			bool bCheck=bEnPlay;
			this.bEnPlay=false;
			this.milogPlayStart.Checked=bEnPlay;
			this.milogPlayStop.Checked = !this.bEnPlay;
			if(Activ && bCheck && softkeyForm!=null) softkeyForm.softkey.ChangeText();
		}
		private void milogPlayLow_Command()
		{
			// A larger playSpeed means a longer delay, capped at 25, which is 2.5 s.
			if(playSpeed < 25)	playSpeed++;
			else playSpeed=25;
		}

		private void milogPlayHigh_Command()
		{
			// Shortens the delay down to 1, which is 100 ms; from 2 or 1 the value becomes 1.
			if(playSpeed>2) playSpeed--;
			else playSpeed=1;
		}


		// импорт
		private void milogimport_Command()
		{
			try 
			{
				// The dialog is created on first use and kept for later imports; DisposeAll
				// disposes it.
				if (importDialog==null) 
				{
					importDialog = new FileDialogOpenNew(this);
					importDialog.Filter = CommonText.TextFilesFilterTxt+'|'
										+ CommonText.TextFilesFilterLog+'|'
										+ CommonText.TextFilesFilterBLog;
				}
				if (importDialog.ShowDialog() == DialogResult.OK) 
				{
					// Filter index 2 selects the binary reader; every other choice goes to the
					// text reader.
					if (importDialog.FilterIndex==2)
						logViewerControl.FileImportBinLog(importDialog.FileName);
					else
						logViewerControl.FileImport(importDialog.FileName, false);
				}
			}
			catch(Exception Exep)
			{
				// Import errors are shown in a message box.
				string	strO=Exep.Message;
				TelmeDor.VELRETORMessageBox.Show(this, strO);
			}
		}

		private void milogexport_Command()
		{
			// Export is refused with a message when the viewer is not showing a log.
			if(!logViewerControl.VisibleViewer)
			{
				VELRETORMessageBox.Show(this, "Can not see the log");
			}
			else
			{
				// A new save dialog is made each time, preset to LogFiles.txt and disposed after
				// use.
				FileDialogSaveNew saveDialog = new FileDialogSaveNew(this);
				saveDialog.Filter = TelmeDor.CommonText.TextFilesFilterTxt;
				saveDialog.FileName = "LogFiles.txt";
			
				if ( saveDialog.ShowDialog()==DialogResult.OK)
				{
					if(saveDialog.FileName!="")
					{
						logViewerControl.FileExport(saveDialog.FileName);
					}
				}
				saveDialog.Dispose();
			}
		}

		/// <summary>
		/// Sets the picture height so the whole picture fits: the scale is the smaller of the
		/// client width and height ratios, capped at 1. For a client 800 by 600 and a picture 1200
		/// by 300, that is 0.667 and a height of 200. With no picture the product is not above 0
		/// and the height is kept.
		/// </summary>
		private void splitter_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				double	d=(double)this.ClientPanel.Width/(double)imageSize.Width;
				if(d>(double)this.ClientPanel.Height/(double)imageSize.Height) d=(double)this.ClientPanel.Height/(double)imageSize.Height;
				if(d>100.0/100.0) d=100.0/100.0;
				if(imageSize.Height*d>0) panelPict.Height=System.Convert.ToInt32(imageSize.Height*d);
			}
			catch
			{
			}
		}

		private void PanelPict_MouseHover(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only the pointer recorded in PanelPict_PointerDown ends a press; its point is shifted
		/// into panel coordinates the same way.
		/// </summary>
		private void PanelPict_PointerUp(object sender, TelmeDor.PointerEventArgs e)
		{
            if (downId == e.Id)
            {
                // The location goes through PointToClient, then the offsets of ClientPanel and
                // panelPict are subtracted to get a point inside the picture panel.
                Point p = PointToClient(e.Location);
                Point clientPanel = ClientPanel.Location;
                p = new Point(p.X - clientPanel.X - panelPict.Left, p.Y - clientPanel.Y - panelPict.Top);
                PointerMouseUp(p);
            }
		}
		private void PanelPict_PointerDown(object sender, TelmeDor.PointerEventArgs e)
		{
			// Only the primary pointer starts a press; its id is kept for the matching release.
			if (e.IsPointerPrimary)
			{
				downId = e.Id;
                Point p = PointToClient(e.Location);
                Point clientPanel = ClientPanel.Location;
                p = new Point(p.X - clientPanel.X - panelPict.Left, p.Y - clientPanel.Y - panelPict.Top);
                PointerMouseDown(p);
			}
		}

		private void panelPict_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse releases are not filtered; a second release does nothing, because
            // PointerMouseUp only acts while a tip is set.
            PointerMouseUp(e.Location);
		}

		private void panelPict_MouseDown(object sender, MouseEventArgs e)
		{
			// Presses synthesized from touch are dropped here, so a touch reaches PointerMouseDown
			// only through PanelPict_PointerDown.
			if (!(sender as ImageControl).MouseEventFromTouch)
			{
				PointerMouseDown(e.Location);
			}
		}

		/// <summary>
		/// Finds the button under a press and sets drawBtnTip to its fixed text. The point is
		/// tested against button squares at unscaled picture positions times dScale plus the
		/// centering offsets, column by column; findOut stops the search at the first hit. While a
		/// handwheel line is current, the four right-hand columns answer with handwheel labels
		/// instead. The panel is repainted only on a hit.
		/// </summary>
		private void PointerMouseDown(Point e)
		{
			drawBtnTip="";
			// If the show-buttons item is off, a press hides the picture and the splitter.
			if(!this.milogShowMop.Checked)
			{
				panelPict.Visible=false;
				splitter.Visible=false;
			}
			
			// Toggled on every press, hit or not, which switches the outline pass in
			// panelPict_Paint.
			bdrawRec=!bdrawRec;

			// Same centering offsets as panelPict_Paint, half the space left after scaling: a
			// panel 700 wide and a picture 1200 wide at scale 0.5 give difX = 50.
			int	difY=System.Convert.ToInt32((panelPict.Height	- dScale*imageSize.Height)/2);
			int	difX=System.Convert.ToInt32((panelPict.Width - dScale*imageSize.Width)/2);
			// Quick reject: only presses between the left edge of the column at 83 and the right
			// edge of the column at 1145 are tested further.
			if(e.X>System.Convert.ToInt32(83*dScale)+difX && e.X< System.Convert.ToInt32(1145*dScale)+difX+sizeButX)
			{
				bool		findOut=false;
				if(e.X>System.Convert.ToInt32(83*dScale)+difX  && e.X<System.Convert.ToInt32(83*dScale)+difX+sizeButX)
				{
					// Each test is an open interval, so a point exactly on a button's edge is not
					// a hit; the vertical test also uses sizeButX, the scaled edge.
					if(e.Y>System.Convert.ToInt32(214*dScale)+difY  && e.Y<System.Convert.ToInt32(214*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR22\r\nI70.31 O1602.03";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(275*dScale)+difY  && e.Y<System.Convert.ToInt32(275*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="EMG";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(214*dScale)+difX  && e.X<System.Convert.ToInt32(214*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR9\r\nI70.16 O1606.16";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR10\r\nI70.17 O1606.17";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR11\r\nI70.18 O1606.18";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR12\r\nI70.19 O1606.19";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(262*dScale)+difY  && e.Y<System.Convert.ToInt32(262*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR13\r\nI70.20 O1606.20";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR14\r\nI70.21 O1606.21";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(264*dScale)+difX  && e.X<System.Convert.ToInt32(264*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR15\r\nI70.24 O1606.24";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR16\r\nI70.25 O1606.25";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR17\r\nI70.26 O1606.26";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR18\r\nI70.27 O1606.27";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(262*dScale)+difY  && e.Y<System.Convert.ToInt32(262*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR19\r\nI70.28 O1606.28";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR20\r\nI70.29 O1606.29";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(339*dScale)+difX  && e.X<System.Convert.ToInt32(339*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_M3\r\nI66.04 O1602.04";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_SMIN\r\nI70.06 O1606.06";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG1\r\nI66.08 O1602.08";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(262*dScale)+difY  && e.Y<System.Convert.ToInt32(262*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG4\r\nI66.11 O1602.11";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG6\r\nI66.13 O1602.13";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(389*dScale)+difX  && e.X<System.Convert.ToInt32(389*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_M5\r\nI66.06 O1602.06";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_S100\r\nI70.05 O1606.05";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG2\r\nI66.09 O1602.09";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(262*dScale)+difY  && e.Y<System.Convert.ToInt32(262*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOGRAP\r\nI70.07 O1606.07";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG7\r\nI66.14 O1602.14";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(438*dScale)+difX  && e.X<System.Convert.ToInt32(438*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_M4\r\nI66.05 O1602.05";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_SMAX\r\nI70.04 O1606.04";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG3\r\nI66.10 O1602.10";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(262*dScale)+difY  && e.Y<System.Convert.ToInt32(262*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG5\r\nI66.12 O1602.12";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG8\r\nI66.15 O1602.15";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(513*dScale)+difX  && e.X<System.Convert.ToInt32(513*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_JOG\r\nI66.19 O1602.19";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_I1\r\nI70.00 O1606.00";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR8\r\nI70.15 O1606.15";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR4\r\nI70.11 O1606.11";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(563*dScale)+difX  && e.X<System.Convert.ToInt32(563*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_INCR\r\nI66.18 O1602.18";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_I10\r\nI70.01 O1606.01";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR7\r\nI70.14 O1606.14";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR3\r\nI70.10 O1606.10";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(613*dScale)+difX  && e.X<System.Convert.ToInt32(613*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_HNDL\r\nI66.17 O1602.17";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_I100\r\nI70.02 O1606.02";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR6\r\nI70.13 O1606.13";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR2\r\nI70.09 O1606.09";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(663*dScale)+difX  && e.X<System.Convert.ToInt32(663*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_REFP\r\nI66.16 O1602.16";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_I1000\r\nI70.03 O1606.03";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR5\r\nI70.12 O1606.12";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR1\r\nI70.08 O1606.08";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(737*dScale)+difX  && e.X<System.Convert.ToInt32(737*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_EDIT\r\nI66.23 O1602.23";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_SGLBK\r\nI66.31 O1602.31";
					}

					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_TEST\r\nI66.24 O1602.24";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_BKRST\r\nI66.27 O1602.27";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_START\r\nI66.00 O1602.00";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(787*dScale)+difX  && e.X<System.Convert.ToInt32(787*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_AUTO\r\nI66.22 O1602.22";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_CNDBK\r\nI66.30 O1602.30";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_MLCK\r\nI66.25 O1602.25";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_BKRET\r\nI66.28 O1602.28";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(837*dScale)+difX  && e.X<System.Convert.ToInt32(837*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(63*dScale)+difY  && e.Y<System.Convert.ToInt32(63*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_MDI\r\nI66.21 O1602.21";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(112*dScale)+difY  && e.Y<System.Convert.ToInt32(112*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_CNDSP\r\nI66.29 O1602.29";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_DRRUN\r\nI66.26 O1602.26";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_FLCK\r\nI66.02 O1602.02";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(312*dScale)+difY  && e.Y<System.Convert.ToInt32(312*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_STOP\r\nI66.01 O1602.01";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(911*dScale)+difX  && e.X<System.Convert.ToInt32(911*dScale)+difX+sizeButX)
				{
					if(!findOut && e.Y>System.Convert.ToInt32(24*dScale)+difY  && e.Y<System.Convert.ToInt32(24*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="MB_USR21\r\nI70.30";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(162*dScale)+difY  && e.Y<System.Convert.ToInt32(162*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="NB_RESET\r\nI74.00";
					}
					if(!findOut && e.Y>System.Convert.ToInt32(212*dScale)+difY  && e.Y<System.Convert.ToInt32(212*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="NB_CANCEL\r\nI74.01";
					}
				}
				// b is true while a handwheel line is current; then rows 90, 130, 210 and 250 of
				// the four right columns give handwheel labels built from readHwInd, and rows 10,
				// 50, 170 and 290 give no hit.
				bool b=readHwInd>-1;
				if(!findOut && e.X>System.Convert.ToInt32(1025*dScale)+difX  && e.X<System.Convert.ToInt32(1025*dScale)+difX+sizeButX)
				{
					if(!findOut && !b)
					if( e.Y>System.Convert.ToInt32(10*dScale)+difY  && e.Y<System.Convert.ToInt32(10*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR4\r\nI94.03 O1614.03";
					}
					if(!findOut && !b)
					if( e.Y>System.Convert.ToInt32(50*dScale)+difY  && e.Y<System.Convert.ToInt32(50*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR8\r\nI94.07 O1614.07";
					}
					// This row is tested whatever b is; b only picks which of the two texts is
					// set.
					if( e.Y>System.Convert.ToInt32(90*dScale)+difY  && e.Y<System.Convert.ToInt32(90*dScale)+difY+sizeButX)
					{
						findOut=true;
						// For readHwInd 2 the two lines read HB_AXISX and I92.00 O1612.00.
						if(b) drawBtnTip="HB_AXISX\r\nI9"+(readHwInd).ToString()+".00 O161"+(readHwInd).ToString()+".00";
						else drawBtnTip="SB_USR12\r\nI94.11 O1614.11";
					}
					if( e.Y>System.Convert.ToInt32(130*dScale)+difY  && e.Y<System.Convert.ToInt32(130*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXIS5\r\nI9"+(readHwInd).ToString()+".04 O161"+(readHwInd).ToString()+".04";
						else drawBtnTip="SB_USR16\r\nI94.15 O1614.15";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(170*dScale)+difY  && e.Y<System.Convert.ToInt32(170*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR20\r\nI94.19 O1614.19";
					}
					if(e.Y>System.Convert.ToInt32(210*dScale)+difY  && e.Y<System.Convert.ToInt32(210*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_I1\r\nI9"+(readHwInd).ToString()+".08 O161"+(readHwInd).ToString()+".08";
						else drawBtnTip="SB_USR24\r\nI94.23 O1614.23";
					}
					if(e.Y>System.Convert.ToInt32(250*dScale)+difY  && e.Y<System.Convert.ToInt32(250*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_B12\r\nI9"+(readHwInd).ToString()+".12 O161"+(readHwInd).ToString()+".12";
						else drawBtnTip="SB_USR28\r\nI94.27 O1614.27";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(290*dScale)+difY  && e.Y<System.Convert.ToInt32(290*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR32\r\nI94.31 O1614.31";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(1065*dScale)+difX  && e.X<System.Convert.ToInt32(1065*dScale)+difX+sizeButX)
				{
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(10*dScale)+difY  && e.Y<System.Convert.ToInt32(10*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR3\r\nI94.02 O1614.02";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(50*dScale)+difY  && e.Y<System.Convert.ToInt32(50*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR7\r\nI94.06 O1614.06";
					}
					if( e.Y>System.Convert.ToInt32(90*dScale)+difY  && e.Y<System.Convert.ToInt32(90*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXISY\r\nI9"+(readHwInd).ToString()+".01 O161"+(readHwInd).ToString()+".01";
						else drawBtnTip="SB_USR11\r\nI94.10 O1614.10";
					}
					if( e.Y>System.Convert.ToInt32(130*dScale)+difY  && e.Y<System.Convert.ToInt32(130*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXIS6\r\nI9"+(readHwInd).ToString()+".05 O161"+(readHwInd).ToString()+".05";
						else drawBtnTip="SB_USR15\r\nI94.14 O1614.14";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(170*dScale)+difY  && e.Y<System.Convert.ToInt32(170*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR19\r\nI94.18 O1614.18";
					}
					if(e.Y>System.Convert.ToInt32(210*dScale)+difY  && e.Y<System.Convert.ToInt32(210*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_I10\r\nI9"+(readHwInd).ToString()+".09 O161"+(readHwInd).ToString()+".09";
						else drawBtnTip="SB_USR23\r\nI94.22 O1614.22";
					}
					if(e.Y>System.Convert.ToInt32(250*dScale)+difY  && e.Y<System.Convert.ToInt32(250*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_B13\r\nI9"+(readHwInd).ToString()+".13 O161"+(readHwInd).ToString()+".13";
						else drawBtnTip="SB_USR27\r\nI94.26 O1614.26";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(290*dScale)+difY  && e.Y<System.Convert.ToInt32(290*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR31\r\nI94.30 O1614.30";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(1105*dScale)+difX  && e.X<System.Convert.ToInt32(1105*dScale)+difX+sizeButX)
				{
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(10*dScale)+difY  && e.Y<System.Convert.ToInt32(10*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR2\r\nI94.01 O1614.01";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(50*dScale)+difY  && e.Y<System.Convert.ToInt32(50*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR6\r\nI94.05 O1614.05";
					}
					if( e.Y>System.Convert.ToInt32(90*dScale)+difY  && e.Y<System.Convert.ToInt32(90*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXISZ\r\nI9"+(readHwInd).ToString()+".02 O161"+(readHwInd).ToString()+".02";
						else drawBtnTip="SB_USR10\r\nI94.09 O1614.09";
					}
					if( e.Y>System.Convert.ToInt32(130*dScale)+difY  && e.Y<System.Convert.ToInt32(130*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXIS7\r\nI9"+(readHwInd).ToString()+".06 O161"+(readHwInd).ToString()+".06";
						else drawBtnTip="SB_USR14\r\nI94.13 O1614.13";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(170*dScale)+difY  && e.Y<System.Convert.ToInt32(170*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR18\r\nI94.17 O1614.17";
					}
					if(e.Y>System.Convert.ToInt32(210*dScale)+difY  && e.Y<System.Convert.ToInt32(210*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_I100\r\nI9"+(readHwInd).ToString()+".10 O161"+(readHwInd).ToString()+".10";
						else drawBtnTip="SB_USR22\r\nI94.21 O1614.21";
					}
					if(e.Y>System.Convert.ToInt32(250*dScale)+difY  && e.Y<System.Convert.ToInt32(250*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_B14\r\nI9"+(readHwInd).ToString()+".14 O161"+(readHwInd).ToString()+".14";
						else drawBtnTip="SB_USR26\r\nI94.25 O1614.25";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(290*dScale)+difY  && e.Y<System.Convert.ToInt32(290*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR30\r\nI94.29 O1614.29";
					}
				}
				if(!findOut && e.X>System.Convert.ToInt32(1145*dScale)+difX  && e.X<System.Convert.ToInt32(1145*dScale)+difX+sizeButX)
				{
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(10*dScale)+difY  && e.Y<System.Convert.ToInt32(10*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR1\r\nI94.00 O1614.00";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(50*dScale)+difY  && e.Y<System.Convert.ToInt32(50*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR5\r\nI94.04 O1614.04";
					}
					if( e.Y>System.Convert.ToInt32(90*dScale)+difY  && e.Y<System.Convert.ToInt32(90*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXIS4\r\nI9"+(readHwInd).ToString()+".03 O161"+(readHwInd).ToString()+".03";
						else drawBtnTip="SB_USR9\r\nI94.08 O1614.08";
					}
					if( e.Y>System.Convert.ToInt32(130*dScale)+difY  && e.Y<System.Convert.ToInt32(130*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_AXIS8\r\nI9"+(readHwInd).ToString()+".07 O161"+(readHwInd).ToString()+".07";
						else drawBtnTip="SB_USR13\r\nI94.12 O1614.12";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(170*dScale)+difY  && e.Y<System.Convert.ToInt32(170*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR17\r\nI94.16 O1614.16";
					}
					if(e.Y>System.Convert.ToInt32(210*dScale)+difY  && e.Y<System.Convert.ToInt32(210*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_I1000\r\nI9"+(readHwInd).ToString()+".11 O161"+(readHwInd).ToString()+".11";
						else drawBtnTip="SB_USR21\r\nI94.20 O1614.20";
					}
					if(e.Y>System.Convert.ToInt32(250*dScale)+difY  && e.Y<System.Convert.ToInt32(250*dScale)+difY+sizeButX)
					{
						findOut=true;
						if(b) drawBtnTip="HB_B15\r\nI9"+(readHwInd).ToString()+".15 O161"+(readHwInd).ToString()+".15";
						else drawBtnTip="SB_USR25\r\nI94.24 O1614.24";
					}
					if(!findOut && !b)
					if(e.Y>System.Convert.ToInt32(290*dScale)+difY  && e.Y<System.Convert.ToInt32(290*dScale)+difY+sizeButX)
					{
						findOut=true;
						drawBtnTip="SB_USR29\r\nI94.28 O1614.28";
					}
				}
				// подтверждаем щелчек
				if(findOut) panelPict.Invalidate();
			}
		}

		/// <summary>
		/// Clears the tip on release and repaints only if one was shown.
		/// </summary>
		private void PointerMouseUp(Point e)
		{
			if(drawBtnTip.Length>0)
			{
				drawBtnTip="";
				panelPict.Invalidate();
			}
		}

		/// <summary>
		/// Recomputes dScale so the picture fits the panel without growing: for a panel 600 by 200
		/// and a picture 1200 by 300, the ratios are 0.5 and 0.667 and dScale is 0.5. Without a
		/// picture it is 1.
		/// </summary>
		private void panelPict_Resize(object sender, EventArgs e)
		{
			if(imageSize.Width>0)
			{
				dScale=(double)panelPict.Width/(double)imageSize.Width;
				if(dScale>(double)panelPict.Height/(double)imageSize.Height) 
					dScale=(double)panelPict.Height/(double)imageSize.Height;
				if(dScale>100.0/100.0)dScale=100.0/100.0;
			}
			else dScale=100.0/100.0;
		}
		
		/// <summary>
		/// Draws the pressed state over the picture. Each position is an unscaled picture
		/// coordinate times dScale plus the centering offsets, so the marks follow resizing. The
		/// order matters: gold mode outlines first, then red circles for pressed keys, the optional
		/// red outlines, PLC outlines and the held PLC key, and last the handwheel overlay, which
		/// covers the PLC grid.
		/// </summary>
		private void panelPict_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (imageMOP!=null)
			{
				// расчитаем центр
				int	difY=System.Convert.ToInt32((panelPict.Height	- dScale*imageSize.Height)/2);
				int	difX=System.Convert.ToInt32((panelPict.Width - dScale*imageSize.Width)/2);
				// sizeButX is recomputed here, so the hit test in PointerMouseDown uses the size
				// from the last paint; at dScale 0.5 it is 18, since 17.5 rounds to even.
				sizeButX=System.Convert.ToInt32(sizeButY*dScale);
				// The label font follows the viewer font times dScale, with 4 points as the
				// minimum; a new font is made only when the size changes, and the old one is
				// disposed unless it is the viewer's own font.
				if(fontText==null) fontText=logViewerControl.Font;
				if(fontText.Size!=logViewerControl.Font.Size*dScale)
				{
					float	fsize=logViewerControl.Font.Size*(float)dScale;
					if(fsize<4) fsize=4;
					if(fontText.Size!=fsize)
					{
						System.Drawing.Font fontOld=fontText;
						fontText=new Font(fontOld.Name,fsize,fontOld.Style);
						if(fontOld!=logViewerControl.Font) fontOld.Dispose();
					}
				}
				// yt, the diameter of the large circle for bit 2 of mopReset, scales with the
				// picture.
				int		yt=System.Convert.ToInt32(90*dScale);
				if(drawBtnTip.Length>0)
				{
					// The tip text is drawn below the PLC area, in the form's font.
					e.Graphics.DrawString(drawBtnTip, this.Font,brushDraw,System.Convert.ToInt32(1020*dScale)+difX,System.Convert.ToInt32(330*dScale)+difY);
				}
				// Mode outlines, including the two from mModesStart, are drawn only while
				// mModes.IntNumber is above zero.
				if(mModes.IntNumber>0)
				{
					if(mModes[0])
					{
						// Bit 0 fills a gold square at the same spot as the key for bit 31 of
						// mopUp.
						e.Graphics.FillRectangle(brushLed,System.Convert.ToInt32(83*dScale)+difX,System.Convert.ToInt32(214*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[1])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[2])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[3])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[4])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[5])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[6])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[7])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[8])
					{
						// Bits 8 and 14 to 18 can only come from the hex form of mode lines, since
						// the keyword form sets bits 1 to 7.
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[14])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[15])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[16])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[17])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModes[18])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}
					// mModesStart bits 0 and 1 outline the bottom squares of the columns at 737
					// and 837.
					if(mModesStart[0])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}
					if(mModesStart[1])
					{
						e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}
				}

				// нажатие кнопки обычное
				if(mopReset[2])
				{
					// Bit 2 of mopReset draws a circle of diameter yt near the left edge.
					e.Graphics.DrawEllipse(penDraw,System.Convert.ToInt32(56*dScale)+difX,System.Convert.ToInt32(275*dScale)+difY,yt,yt);
				}
				// amr_USR22
				if(mopUp[31])
				{
					// Each set key bit fills a red circle on one button square; for example bit 16
					// of mopUp fills the square at (214, 63), the same square for which
					// PointerMouseDown shows the MB_USR9 tip.
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(83*dScale)+difX,System.Convert.ToInt32(214*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR9
				if(mopUp[16])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR10
				if(mopUp[17])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR11
				if(mopUp[18])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR12
				if(mopUp[19])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR13
				if(mopUp[20])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR14
				if(mopUp[21])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR15
				if(mopUp[24])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR16
				if(mopUp[25])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR17
				if(mopUp[26])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR18
				if(mopUp[27])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR19
				if(mopUp[28])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_USR20
				if(mopUp[29])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_M3
				if(mopLw[4])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_SMIN
				if(mopUp[6])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_JOG1
				if(mopLw[8])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_JOG4
				if(mopLw[11])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_JOG6
				if(mopLw[13])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_M5
				if(mopLw[6])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_S100
				if(mopUp[5])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_JOG2
				if(mopLw[9])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_JOGRAP
				if(mopUp[7])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_JOG7
				if(mopLw[14])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_M4
				if(mopLw[5])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_SMAX
				if(mopUp[4])
				{
				e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_JOG3
				if(mopLw[10])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_JOG5
				if(mopLw[12])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_JOG8
				if(mopLw[15])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_JOG
				if(mopLw[19])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}
				// amr_I1
				if(mopUp[0])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR8
				if(mopUp[15])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR4
				if(mopUp[11])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_INCR
				if(mopLw[18])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_I10
				if(mopUp[1])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR7
				if(mopUp[14])
				{e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR3
				if(mopUp[10])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_HNDL
				if(mopLw[17])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_I100
				if(mopUp[2])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR6
				if(mopUp[13])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR2
				if(mopUp[9])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_REFP
				if(mopLw[16])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_I1000
				if(mopUp[3])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR5
				if(mopUp[12])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR1
				if(mopUp[8])
				{e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_EDIT
				if(mopLw[23])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_SGLBK
				if(mopLw[31])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_TEST
				if(mopLw[24])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_BKRST
				if(mopLw[27])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_START
				if(mopLw[0])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}

				// jog_AUTO
				if(mopLw[22])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// jog_CNDB
				if(mopLw[30])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// jog_MLCK
				if(mopLw[25])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// jog_BKRET
				if(mopLw[28])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_MDI
				if(mopLw[21])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
				}

				// jog_CNDSP
				if(mopLw[29])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
				}

				// jog_DRRUN
				if(mopLw[26])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_FLCK
				if(mopLw[2])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_STOP
				if(mopLw[1])
				{e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
				}

				if(mopUp[22])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(911*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_SPINDEL
				if(mopReset[0])
				{
					// mopReset bits 0 and 1 outline the same squares that mopUp bits 22 and 23
					// fill.
					e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(911*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
				}

				if(mopUp[23])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(911*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_PREGREL
				if(mopReset[1])
				{
					e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(911*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_USR21
				if(mopUp[30])
				{
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(917*dScale)+difX,System.Convert.ToInt32(24*dScale)+difY,sizeButX,sizeButX);
				}

				// amr_KS1
				if(mopLw[3])
				{
					// mopLw bits 3 and 7 each draw a 57-pixel frame with a divider and a text
					// label; the divider is horizontal for bit 3 and vertical for bit 7.
					e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(901*dScale)+difX,System.Convert.ToInt32(301*dScale)+difY,System.Convert.ToInt32(57*dScale),System.Convert.ToInt32(57*dScale));
					e.Graphics.DrawLine(penDraw,System.Convert.ToInt32(901*dScale)+difX,System.Convert.ToInt32(329*dScale)+difY,System.Convert.ToInt32(956*dScale)+difX,System.Convert.ToInt32(329*dScale)+difY);
					e.Graphics.DrawString("KS1",logViewerControl.Font,brushDraw, System.Convert.ToInt32(959*dScale)+difX,System.Convert.ToInt32(304*dScale)+difY);
				}
				// amr_KS2
				if(mopLw[7])
				{
					e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(901*dScale)+difX,System.Convert.ToInt32(301*dScale)+difY,System.Convert.ToInt32(57*dScale),System.Convert.ToInt32(57*dScale));
					e.Graphics.DrawLine(penDraw,System.Convert.ToInt32(929*dScale)+difX,System.Convert.ToInt32(301*dScale)+difY,System.Convert.ToInt32(929*dScale)+difX,System.Convert.ToInt32(357*dScale)+difY);
					e.Graphics.DrawString("KS2",logViewerControl.Font,brushDraw, System.Convert.ToInt32(959*dScale)+difX,System.Convert.ToInt32(333*dScale)+difY);
				}
				// amr_AUTOLPC
				if(mopLw[20])
				{
					// Bit 20 of mopLw draws a gold ring: a gold circle 10 pixels larger and offset
					// by 5 sits under the red one.
					e.Graphics.FillEllipse(brushLed,System.Convert.ToInt32(84*dScale)+difX-5,System.Convert.ToInt32(302*dScale)+difY-5,sizeButX+10,sizeButX+10);
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32(84*dScale)+difX,System.Convert.ToInt32(302*dScale)+difY,sizeButX,sizeButX);
				}
				// нажатие кнопки расширенное
				if(readKbInd>1)
				{
					// A key-line channel above 1 is written as KB plus its number at the top left.
					e.Graphics.DrawString("KB"+readKbInd,logViewerControl.Font,brushDraw, System.Convert.ToInt32(30*dScale)+difX,System.Convert.ToInt32(14*dScale)+difY);
				}


				// Second pass over the same keys that draws outlines instead of fills, enabled by
				// bdrawRec, which each press toggles.
				if(bdrawRec)
				{
					// amr_USR22
					if(mopUp[31])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(85*dScale)+difX,System.Convert.ToInt32(214*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR9
					if(mopUp[16])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR10
					if(mopUp[17])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR11
					if(mopUp[18])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR12
					if(mopUp[19])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR13
					if(mopUp[20])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR14
					if(mopUp[21])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(214*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR15
					if(mopUp[24])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR16
					if(mopUp[25])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR17
					if(mopUp[26])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR18
					if(mopUp[27])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR19
					if(mopUp[28])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_USR20
					if(mopUp[29])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(264*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_M3
					if(mopLw[4])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_SMIN
					if(mopUp[6])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_JOG1
					if(mopLw[8])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_JOG4
					if(mopLw[11])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_JOG6
					if(mopLw[13])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(339*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_M5
					if(mopLw[6])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_S100
					if(mopUp[5])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_JOG2
					if(mopLw[9])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_JOGRAP
					if(mopUp[7])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_JOG7
					if(mopLw[14])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(389*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_M4
					if(mopLw[5])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_SMAX
					if(mopUp[4])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_JOG3
					if(mopLw[10])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_JOG5
					if(mopLw[12])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(262*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_JOG8
					if(mopLw[15])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(438*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_JOG
					if(mopLw[19])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}
					// amr_I1
					if(mopUp[0])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR8
					if(mopUp[15])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR4
					if(mopUp[11])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(513*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_INCR
					if(mopLw[18])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_I10
					if(mopUp[1])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR7
					if(mopUp[14])
					{e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR3
					if(mopUp[10])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(563*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_HNDL
					if(mopLw[17])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_I100
					if(mopUp[2])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR6
					if(mopUp[13])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR2
					if(mopUp[9])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(613*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_REFP
					if(mopLw[16])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_I1000
					if(mopUp[3])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR5
					if(mopUp[12])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR1
					if(mopUp[8])
					{e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(663*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_EDIT
					if(mopLw[23])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_SGLBK
					if(mopLw[31])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_TEST
					if(mopLw[24])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_BKRST
					if(mopLw[27])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_START
					if(mopLw[0])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(737*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}

					// jog_AUTO
					if(mopLw[22])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// jog_CNDB
					if(mopLw[30])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// jog_MLCK
					if(mopLw[25])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// jog_BKRET
					if(mopLw[28])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(787*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_MDI
					if(mopLw[21])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(63*dScale)+difY,sizeButX,sizeButX);
					}

					// jog_CNDSP
					if(mopLw[29])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(112*dScale)+difY,sizeButX,sizeButX);
					}

					// jog_DRRUN
					if(mopLw[26])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_FLCK
					if(mopLw[2])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_STOP
					if(mopLw[1])
					{e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(837*dScale)+difX,System.Convert.ToInt32(312*dScale)+difY,sizeButX,sizeButX);
					}

					if(mopUp[22])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(911*dScale)+difX,System.Convert.ToInt32(162*dScale)+difY,sizeButX,sizeButX);
					}

					if(mopUp[23])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(911*dScale)+difX,System.Convert.ToInt32(212*dScale)+difY,sizeButX,sizeButX);
					}

					// amr_USR21
					if(mopUp[30])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(917*dScale)+difX,System.Convert.ToInt32(24*dScale)+difY,sizeButX,sizeButX);
					}

					// AMR_AUTOLPC нажатие кнопки обычное
					if(mopLw[20])
					{
						e.Graphics.DrawRectangle(penDraw,System.Convert.ToInt32(84*dScale)+difX,System.Convert.ToInt32(302*dScale)+difY,sizeButX,sizeButX);
					}

				}
				// PLC processing
				if(mopPlc.IntNumber>0)
				{
					// PLC bits use the same right-to-left grid as the PLC strip built in the
					// constructor: bit i sits at x 1025 + 40 * (3 - i%4), y 10 + 40 * (i/4), so
					// bit 6 lands at (1065, 50).
					for(int	i=0;i<32;i++)
					{
						if(mopPlc[i])
						{
							e.Graphics.DrawRectangle(penLed,System.Convert.ToInt32((1025+40*(3-i%4))*dScale)+difX,System.Convert.ToInt32((10+i/4*40)*dScale)+difY,sizeButX,sizeButX);
						}
					}
				}
				if(iPushPlc>-1)
				{
					// The held PLC key is filled in the same grid.
					e.Graphics.FillEllipse(brushDraw,System.Convert.ToInt32((1025+40*(3-iPushPlc%4))*dScale)+difX,System.Convert.ToInt32((10+iPushPlc/4*40)*dScale)+difY,sizeButX,sizeButX);
				}
				// The handwheel overlay gets the zero-based slot readHwInd - 1.
				if(readHwInd>-1) GetHandwheelValueForDrawing(readHwInd-1, e.Graphics, difX, difY);
			}
	}

		/// <summary>
		/// Covers the PLC grid with a panel in the strip color and draws a handwheel's buttons on
		/// it: a title, headings, eight numbered axis squares and six labelled squares below them,
		/// then red circles from the stored value. Unlike the PLC grid, columns here run left to
		/// right.
		/// </summary>
		private void GetHandwheelValueForDrawing(int hwInd, System.Drawing.Graphics graphics, int xdif, int ydif)
		{
			// The panel is 160 by 320 at (1024, 10), one pixel left of the grid, so it hides the
			// PLC marks painted before it.
			graphics.FillRectangle(brushWheel,System.Convert.ToInt32(1024*dScale)+xdif,System.Convert.ToInt32(10*dScale)+ydif,System.Convert.ToInt32(160*dScale),System.Convert.ToInt32(320*dScale));
			// The title box is four buttons wide and one high; the same box moves down to y 50 and
			// y 170 for the Axis and Incr headings.
			RectangleF	destRect=new RectangleF(System.Convert.ToInt32(1025*dScale)+xdif,System.Convert.ToInt32(10*dScale)+ydif,sizeButX*4,sizeButX);
			graphics.DrawString("HandWheel "+(hwInd+1),fontText, Brushes.White, destRect, sf);
			destRect.Y=(float)(50.0*dScale+ydif);
			graphics.DrawString("Axis",fontText, Brushes.White, destRect, sf);
			destRect.Y=(float)(170.0*dScale+ydif);
			graphics.DrawString("Incr",fontText, Brushes.White, destRect, sf);

#region  левая группа кнопок
			destRect.Size=new SizeF(sizeButX,sizeButX);
			int	ch,i;
			PointF	ptr;
			float	fdif=0.25F*fontText.Size;
			int countAll=28;
			// Indexes 8 to 27 give rows 2 to 6 of a four-column grid; row 4 (indexes 16 to 19) is
			// skipped, which leaves the gap where the Incr heading sits.
			for(i=8;i<countAll;i++)
			{
				// первый ряд
				if(i/4!=4)
				{
					destRect.Location=new PointF(System.Convert.ToInt32((1025+40*(i%4))*dScale)+xdif,System.Convert.ToInt32((10+i/4*40)*dScale)+ydif);
					// закрашиваем прямоугольник белым незашелестелым
					graphics.FillRectangle(Brushes.White,destRect.X,destRect.Y,sizeButX,sizeButX);
					// ptr is the square's center, where the centered label is placed.
					ptr=new PointF(destRect.X+sizeButX/2,destRect.Y+sizeButX/2);
					// подставили отверстия в ширину
					destRect.X-=fdif;
					destRect.Width=sizeButX+2*fdif;
					switch (i)
					{
						case 8:
						case 9:
						case 10:
						case 11:
						case 12:
						case 13:
						case 14:
						case 15:
							// Indexes 8 to 15 are numbered 1 to 8; for i = 10 the label is 3.
							ch=i-7;
							graphics.DrawString(ch.ToString(),fontText, Brushes.Black, ptr, sf);
							break;
						// Row 5 (indexes 20 to 23) gets 1, 10, 100 and 1000, and row 6 gets NC and
						// DMS; indexes 26 and 27 stay blank.
						case 20:
							graphics.DrawString("1",fontText, Brushes.Black, ptr, sf);
							break;
						case 21:
							graphics.DrawString("10",fontText, Brushes.Black, ptr, sf);
							break;
						case 22:
							graphics.DrawString("100",fontText, Brushes.Black, ptr, sf);
							break;
						case 23:
							graphics.DrawString("1000",fontText, Brushes.Black, ptr, sf);
							break;
						case 24:
							graphics.DrawString("NC",fontText, Brushes.Black, ptr, sf);
							break;
						case 25:
							graphics.DrawString("DMS",fontText, Brushes.Black, ptr, sf);
							break;
						case 26:
						case 27:
							break;
					}
				}
			}
#endregion

			// Values are only drawn for slots 0 to 3; the labelled grid above is drawn for any
			// index.
			if(hwInd<0 || hwInd>=handwheelVal.Length) return;
			// The low byte lights the axis squares and the high byte the two lower rows. For the
			// value 0x0203, the low byte sets bits 0 and 1, circling axes 1 and 2 at (1025, 90)
			// and (1065, 90), and the high byte sets bit 1, circling the 10 square at (1065, 210).
			ushort	lowbyte=(ushort)(handwheelVal[(int)hwInd]&0xFF);
			ushort	upbyte=(ushort)((handwheelVal[(int)hwInd]>>8)&0xFF);
			ushort	groupVal=0;
			TelmeDor.CMath.IntBits	bits=new TelmeDor.CMath.IntBits(groupVal);
#region  оси
			bits.IntNumber=lowbyte;
			for(i=0;i<8;i++)
			{
				if(bits[i])
				{
					graphics.FillEllipse(brushDraw,System.Convert.ToInt32((1025+40*(i%4))*dScale)+xdif,System.Convert.ToInt32((90+i/4*40)*dScale)+ydif,sizeButX,sizeButX);
				}
			}
#endregion
#region  ступени
			bits.IntNumber=upbyte;
			for(i=0;i<8;i++)
			{
				if(bits[i])
				{
					graphics.FillEllipse(brushDraw,System.Convert.ToInt32((1025+40*(i%4))*dScale)+xdif,System.Convert.ToInt32((210+i/4*40)*dScale)+ydif,sizeButX,sizeButX);
				}
			}
#endregion
#region  Инкремент
			if(hwInd>-1)
			{
				groupVal=lowbyte;
				if(TelmeDor.HandWheel.HandWheelBCD[hwInd])
				{
				groupVal &=7;
				}
			}
			else groupVal=0;
			bits.IntNumber=groupVal;
			if(!(!TelmeDor.HandWheel.HandWheelBCD[hwInd]||groupVal<=2))
			{
				bits.IntNumber=(1<<((int)groupVal-1));
				groupVal=(ushort)bits.IntNumber;
			}
#endregion
#region  дискрет
			if(hwInd>-1)
			{
				groupVal=upbyte;
				if(TelmeDor.HandWheel.HandWheelBCD[hwInd])
				{
					groupVal &=3;
					if(groupVal>2)
					{
						bits.IntNumber=(1<<((int)groupVal-1));
						groupVal=(ushort)bits.IntNumber;
					}
				}
				else
				{
					groupVal&=15;
				}
				if(!TelmeDor.HandWheel.HandWheelIncrFirstZero[hwInd])
				{
					groupVal>>=1;
				}
			}
			else groupVal=0;
			// в groupVal будет индикатор включенного дискрета
			bits.IntNumber=(int)groupVal;
#endregion

			bits.IntNumber=0;
			if(TelmeDor.HandWheel.HandWheelBCD[hwInd])
			{
				TelmeDor.CMath.IntBits	bits1=new TelmeDor.CMath.IntBits(0);
				TelmeDor.CMath.IntBits	bits2=new TelmeDor.CMath.IntBits(0);
				bits1.IntNumber=lowbyte;
				bits2.IntNumber=upbyte;
				bits[0]=bits1[3];
				bits[1]=bits1[4];
				bits[2]=bits1[5];
				bits[3]=bits1[6];
				bits[4]=bits2[3];
				bits[5]=bits2[4];
			}
			else
			{
				TelmeDor.CMath.IntBits	bits1=new TelmeDor.CMath.IntBits(0);
				bits1.IntNumber=upbyte;
				bits[0]=bits1[4];
				bits[1]=bits1[5];
				bits[2]=bits1[6];
				bits[3]=bits1[7];
			}
		}

		/// <summary>
		/// Turning on date-to first clears date-from, so these two commands never leave both date
		/// modes checked.
		/// </summary>
		private void milogdto_Command()
		{
			UnChecked(true);
			logViewerControl.SetDateTo(milogdto.Checked);
		}

		/// <summary>
		/// Mirror of milogdto_Command: date-to is cleared before the viewer gets the from state.
		/// </summary>
		private void milogdfrom_Command()
		{
			UnChecked(false);
			logViewerControl.SetDateFrom(milogdfrom.Checked);
		}

		/// <summary>
		/// Leaves live mode: the line feed is unsubscribed if it was on, both date modes are
		/// cleared, and the viewer loads the from/to state.
		/// </summary>
		private void milogdtod_Command()
		{
			if(logViewerControl.SetrefreshLine)
			{
				CMessages.EventNewCurrentLine -= new CMessages.EventNewCurrentLineDelegate(CMessages_EventNewCurrentLine);
				logViewerControl.SetrefreshLine=false;
			}
			UnChecked(true);
			UnChecked(false);
			logViewerControl.GetStateFromTo();
		}

		/// <summary>
		/// With from true it handles the date-from item, with false the date-to item; a checked
		/// item is reported to the viewer through SetDate and unchecked. The softkeys are refreshed
		/// only if an item actually changed.
		/// </summary>
		private void UnChecked(bool from)
		{
			bool	lchange=false;
			if(from)
			{
				if(milogdfrom.Checked)
				{
					logViewerControl.SetDate(true);
					lchange=milogdfrom.Checked;
					milogdfrom.Checked=false;
				}
			}
			else
			{
				if(milogdto.Checked)
				{
					logViewerControl.SetDate(false);
					lchange=milogdto.Checked;
					milogdto.Checked=false;
				}
			}
			if(lchange && softkeyForm!=null)softkeyForm.softkey.ChangeText();
		}

		/// <summary>
		/// Enters live mode: subscribes the line feed once, clears both date modes, then calls
		/// GetStateCurrentBin.
		/// </summary>
		private void milogCurr_Command()
		{
			if(!logViewerControl.SetrefreshLine)
			{
				CMessages.EventNewCurrentLine += new CMessages.EventNewCurrentLineDelegate(CMessages_EventNewCurrentLine);
				logViewerControl.SetrefreshLine=true;
			}
			UnChecked(true);
			UnChecked(false);
			logViewerControl.GetStateCurrentBin();
		}

		private void milog7_Command()
		{
			// The diagram follows the item's check mark.
			logViewerControl.SetVisibleDiagram=this.milog7.Checked;
		}

		/// <summary>
		/// Both order items route here; the order follows milog8 alone, and milog9 starts checked.
		/// </summary>
		private void miloglistorder_Command()
		{
			logViewerControl.SetDateOrder(milog8.Checked);
		}

		private void milogReadJog_Command()
		{
			// A static viewer flag, so the setting is shared beyond this form; OnActivated copies
			// it back into the menu item.
			LogViewerControl.bReadJogButton = milogReadJog.Checked;
		}

		private void milogCircleAllHours_Command()
		{
			if(logViewerControl != null) logViewerControl.DrawCircleAllHours = milogCircleAllHours.Checked;
		}

		/// <summary>
		/// Forwards each live line to the viewer while subscribed.
		/// </summary>
		private void CMessages_EventNewCurrentLine(string NewLine, EventArgs e)
		{
			logViewerControl.SetNewCurrentLine(NewLine);
		}

		/// <summary>
		/// bAllRead blocks a nested call while GetStateAll is running and is reset afterwards.
		/// </summary>
		private void ViewAll_Command()
		{
			if(!bAllRead)
			{
				bAllRead=true;
				UnChecked(true);
				UnChecked(false);
				logViewerControl.GetStateAll();
				bAllRead=false;
			}
		}
		/// <summary>
		/// Imports the first dropped file only: .txt and .log in any letter case go through the
		/// text reader, .blog through the binary reader, and other extensions are ignored. Errors
		/// are shown in a message box.
		/// </summary>
		protected override void OnDragDropPrivate(string[] filenames, int dropevent)
		{
			try
			{
				// An empty list or an empty first name returns before the base handler runs; in
				// every other case the base handler runs.
				if(filenames.Length==0) return;
				if(filenames[0].Length==0) return;
				System.IO.FileInfo	fi=new System.IO.FileInfo(filenames[0]);
				string	str=fi.Extension.ToLower();
				if(str==".txt" || str==".log") logViewerControl.FileImport(filenames[0],false);
				if(str==".blog") logViewerControl.FileImportBinLog(filenames[0]);
			}
			catch(Exception Exep)
			{
				TelmeDor.VELRETORMessageBox.Show(this, Exep.Message);
			}
			base.OnDragDropPrivate (filenames, dropevent);
		}

		/// <summary>
		/// Translates the wheel point into viewer coordinates by subtracting the Left and Top of
		/// each parent between the viewer and this form, then forwards it only if it falls inside
		/// the viewer. A viewer in a panel at (0, 30) turns Y 100 into 70. The base handler always
		/// runs.
		/// </summary>
		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			if(logViewerControl!=null)
			{
				int		difx=0;
				int		dify=0;
				Control	pr=logViewerControl.Parent;
				while(pr!=null)
				{
					if(pr==this) break;
					difx+=pr.Left;
					dify+=pr.Top;
					pr=pr.Parent;
				}
				MouseEventArgs	emouse=new MouseEventArgs(e.Button, e.Clicks, e.X-difx, e.Y-dify, e.Delta);
				// emouse carries the translated point; Clicks and Delta pass through unchanged.
				if(emouse.X>=0 && emouse.X<logViewerControl.Width && emouse.Y>=0 && emouse.Y<logViewerControl.Height)logViewerControl.MouseWheelEvent(emouse, Clicks, Delta);
			}
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		#region control destroy
		/// <summary>
		/// Unhooks the viewer events before disposing the viewer, then disposes the dialogs,
		/// picture, brushes and pens and nulls each field. The timer and paint handlers are removed
		/// last, with errors ignored, before the base clean-up.
		/// </summary>
		protected override void DisposeAll()
		{
			if(logViewerControl!=null)
			{
				logViewerControl.EventItemsClick -= new LogViewerControl.EventItemsClickDelegate(logViewerControl_EventItemsClick);
				logViewerControl.EventSetCurrentLine -=new EventHandler(logViewerControl_EventSetCurrentLine);
				logViewerControl.EventSelectLineChanged -=new LogViewerControl.EventSelectLineChangedDelegate(logViewerControl_EventSelectLineChanged);
				logViewerControl.Dispose();
			}
			logViewerControl=null;
			if(saveFileDialog1!=null)saveFileDialog1.Dispose();
			saveFileDialog1 = null;
			if(importDialog!=null)importDialog.Dispose();
			importDialog=null;
			if(imageMOP!=null)imageMOP.Dispose();
			imageMOP=null;
			if(brushDraw!=null) brushDraw.Dispose();
			brushDraw=null;
			if(brushLed!=null) brushLed.Dispose();
			brushLed=null;
			if(penDraw!=null) penDraw.Dispose();
			penDraw=null;
			if(penLed!=null) penLed.Dispose();
			penLed=null;
			//  Закрываем обработку таймера
			try
			{
				TimerTick-= new TelmeDor.VELRETORFormPanel.TimerEvent(FLog_TimerTick);
				this.Paint -= new System.Windows.Forms.PaintEventHandler(this.FLog_Paint);
			}
			catch
			{
			}
			base.DisposeAll ();
			
		}
		#endregion control destroy
		protected override void OnActivated(EventArgs e)
		{
			// On activation the jog menu item picks up the shared flag, and any scaled label font
			// gives way to the viewer's font; panelPict_Paint scales it again on the next paint.
			if(logViewerControl!=null)logViewerControl.ControlActiv();
			if(LogViewerControl.bReadJogButton != milogReadJog.Checked) milogReadJog.Checked = LogViewerControl.bReadJogButton;
			if(fontText!=null && fontText!=logViewerControl.Font) fontText.Dispose();
			fontText=logViewerControl.Font;
			base.OnActivated (e);
		}
		
		protected override void OnDeactivate(EventArgs e)
		{
			if(logViewerControl!=null)logViewerControl.ControlDeActiv();
			base.OnDeactivate (e);
		}

		/// <summary>
		/// After the base closing logic, the live-line subscription is removed if it is on.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
			if(logViewerControl.SetrefreshLine)
			{
				CMessages.EventNewCurrentLine -= new CMessages.EventNewCurrentLineDelegate(CMessages_EventNewCurrentLine);
				logViewerControl.SetrefreshLine=false;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		/// <summary>
		/// Disposes the label font and the strip brush and clears their fields when the handle goes
		/// away.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			sf=null;
			if(fontText!=null)fontText.Dispose();
			fontText=null;
			if(brushWheel!=null) brushWheel.Dispose();
			brushWheel=null;
		
			base.OnHandleDestroyed (e);
		}

		#region Windows Forms -  хэндлинг

		/// <summary>
		/// On load the viewer is told it is loaded, both date modes start unchecked and the
		/// softkeys are refreshed.
		/// </summary>
		private void FLog_Load(object sender, EventArgs e)
		{
			logViewerControl.SetLoad(true);
			milogdto.Checked=false;
			milogdfrom.Checked=false;
			if(softkeyForm!=null)softkeyForm.softkey.ChangeText();
		}

		private void FLog_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Keys go to the viewer first; Escape also cancels both date modes and refreshes the
			// softkeys.
			logViewerControl.SetKeyUp(e);
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				milogdto.Checked=false;
				milogdfrom.Checked=false;
				if(softkeyForm!=null)softkeyForm.softkey.ChangeText();
			}
		}

		private void FLog_Deactivate(object sender, EventArgs e)
		{
		}

		private void FLog_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The from/to view is loaded once, on the first paint, not in the constructor or in
			// Load.
			if(bFirstPaint)
			{
				this.bFirstPaint = false;
				logViewerControl.GetStateFromTo();
			}
		}

		private void FLog_GotFocus(object sender, EventArgs e)
		{
		}

		private void ClientPanel_GotFocus(object sender, EventArgs e)
		{
		}
		#endregion Windows Forms -  хэндлинг
		#endregion



		/// <summary>
		/// Disposes the designer container; the other resources are released in DisposeAll and
		/// OnHandleDestroyed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLog));
			this.milogdfrom = new TelmeDor.VelretorMenuItem();
			this.milogdto = new TelmeDor.VelretorMenuItem();
			this.milogdtod = new TelmeDor.VelretorMenuItem();
			this.milogvall = new TelmeDor.VelretorMenuItem();
			this.milogCurr = new TelmeDor.VelretorMenuItem();
			this.milogexport = new TelmeDor.VelretorMenuItem();
			this.milog7 = new TelmeDor.VelretorMenuItem();
			this.milog8 = new TelmeDor.VelretorMenuItem();
			this.milog9 = new TelmeDor.VelretorMenuItem();
			this.milogimport = new TelmeDor.VelretorMenuItem();
			this.milogShowMop = new TelmeDor.VelretorMenuItem();
			this.milogPlayStart = new TelmeDor.VelretorMenuItem();
			this.milogPlayStop = new TelmeDor.VelretorMenuItem();
			this.milogPlayLow = new TelmeDor.VelretorMenuItem();
			this.milogPlayHigh = new TelmeDor.VelretorMenuItem();
			this.milogNone = new TelmeDor.VelretorMenuItem();
			this.milogReadJog = new TelmeDor.VelretorMenuItem();
			this.milogCircleAllHours = new TelmeDor.VelretorMenuItem();
			this.saveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
			this.logViewerControl = new LogViewerControl();
			this.splitter = new TelmeDor.TouchSplitter();
			this.panelPict = new TelmeDor.ImageControl();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.logViewerControl);
			this.ClientPanel.Controls.Add(this.splitter);
			this.ClientPanel.Controls.Add(this.panelPict);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			this.ClientPanel.GotFocus += new System.EventHandler(this.ClientPanel_GotFocus);
			// 
			// splitter
			// 
			this.splitter.Size = new System.Drawing.Size(10, 10);
			this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// panelPict
			// 
			resources.ApplyResources(this.panelPict, "panelPict");
			this.panelPict.Name = "panelPict";
			this.panelPict.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.milogdfrom,
            this.milogdto,
            this.milogdtod,
            this.milogvall,
            this.milogCurr,
            this.milogexport,
            this.milog7,
            this.milog8,
            this.milog9});
			// 
			// mainMenuOperation
			// 
			this.mainMenuOperation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.milogimport,
            this.milogShowMop,
            this.milogNone,
            this.milogPlayStart,
            this.milogPlayStop,
            this.milogPlayLow,
            this.milogPlayHigh,
            new TelmeDor.VelretorMenuItem(),
            this.milogReadJog,
            this.milogCircleAllHours});
			// 
			// milogdfrom
			// 
			resources.ApplyResources(this.milogdfrom, "milogdfrom");
			this.milogdfrom.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			this.milogdfrom.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogdfrom_Command);
			// 
			// milogdto
			// 
			resources.ApplyResources(this.milogdto, "milogdto");
			this.milogdto.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			this.milogdto.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogdto_Command);
			// 
			// milogdtod
			// 
			resources.ApplyResources(this.milogdtod, "milogdtod");
			this.milogdtod.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
			this.milogdtod.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogdtod_Command);
			// 
			// milogvall
			// 
			resources.ApplyResources(this.milogvall, "milogvall");
			this.milogvall.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
			this.milogvall.Command += new TelmeDor.VelretorMenuItem.tCommand(this.ViewAll_Command);
			// 
			// milogCurr
			// 
			resources.ApplyResources(this.milogCurr, "milogCurr");
			this.milogCurr.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
			this.milogCurr.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogCurr_Command);
			// 
			// milogexport
			// 
			resources.ApplyResources(this.milogexport, "milogexport");
			this.milogexport.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
			this.milogexport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogexport_Command);
			// 
			// milogimport
			// 
			resources.ApplyResources(this.milogimport, "milogimport");
			this.milogimport.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
			this.milogimport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogimport_Command);
			// 
			// milogShowMop
			// 
			resources.ApplyResources(this.milogShowMop, "milogShowMop");
			this.milogShowMop.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			this.milogShowMop.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogShowMop_Command);
			// 
			// milogPlayStart
			// 
			resources.ApplyResources(this.milogPlayStart, "milogPlayStart");
			this.milogPlayStart.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
            this.milogPlayStart.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogPlayStart_Command);
            // 
            // milogPlayStop
            // 
            resources.ApplyResources(this.milogPlayStop, "milogPlayStop");
			this.milogPlayStop.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			this.milogPlayStop.Checked = true;
			this.milogPlayStop.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogPlayStop_Command);
			// 
			// milogPlayLow
			// 
			resources.ApplyResources(this.milogPlayLow, "milogPlayLow");
			this.milogPlayLow.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
			this.milogPlayLow.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogPlayLow_Command);
			// 
			// milogPlayHigh
			// 
			resources.ApplyResources(this.milogPlayHigh, "milogPlayHigh");
			this.milogPlayHigh.Type = TelmeDor.VelretorMenuItem.tItemMode.MOMENT;
            this.milogPlayHigh.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogPlayHigh_Command);
            // 
            // milogReadJog
            // 
            resources.ApplyResources(this.milogReadJog, "milogReadJog");
			this.milogReadJog.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			this.milogReadJog.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogReadJog_Command);
			// 
			// milogCircleAllHours
			// 
			resources.ApplyResources(this.milogCircleAllHours, "milogCircleAllHours");
			this.milogCircleAllHours.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			this.milogCircleAllHours.Command += new TelmeDor.VelretorMenuItem.tCommand(this.milogCircleAllHours_Command);
			// 
			// milog7
			// 
			resources.ApplyResources(this.milog7, "milog7");
			this.milog7.Type = TelmeDor.VelretorMenuItem.tItemMode.CONTROL;
			// 
			// milog8
			// 
			resources.ApplyResources(this.milog8, "milog8");
			this.milog8.Type = TelmeDor.VelretorMenuItem.tItemMode.RADIO;
			this.milog8.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miloglistorder_Command);
			// 
			// milog9
			// 
			resources.ApplyResources(this.milog9, "milog9");
			this.milog9.Type = TelmeDor.VelretorMenuItem.tItemMode.RADIO;
			this.milog9.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miloglistorder_Command);
			// 
			// logViewerControl
			// 
			this.logViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logViewerControl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			// 
			// FLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.ClientSizeMain = new System.Drawing.Size(590, 430);
			this.Name = "FLog";
			this.GotFocus += new System.EventHandler(this.FLog_GotFocus);
			this.Load += new System.EventHandler(this.FLog_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FLog_KeyUp);
			this.Deactivate += new System.EventHandler(this.FLog_Deactivate);
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
