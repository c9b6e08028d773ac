/*
 * Shows PLC registers through the embedded IOTestCtrl and lets the user step through lines and
 * bits, set or clear bits, write a hex value and jump to an address typed as "register.bit". A
 * form timer copies each visible line's value from PLCStates.PlcMemory, then decodes the selected
 * register into hex, signed, unsigned and double-float text and looks up the symbol names for the
 * selected bit. Every write path checks State.NCAccessProtect[12] before anything reaches
 * Direct.PLC.Registers. The form adds its handle to PLCStates.PlcMemFormList on first activation
 * and removes it when hidden. On Load it records each control's original rectangle, which OnResize
 * uses to scale the layout.
 */
using TelmeDor;
using CalraDor;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MelbeDor;
using ServiceApps;
using AlnoTo;
using AlnoTo.Common;
using AlnoTo.PLC;
using Direct = AlnoTo.Direct;
using System.Drawing;
using System.ComponentModel;

namespace ServiceApps
{
	/// <summary>
	/// Description of FIOTest.
	/// </summary>
	public partial class IOTest : TouchForm
	{
		#region CLASS VARIABLES

		/// <summary>
		/// Backing field for the PlcForm property, whose setter also enables or disables the Pick
		/// and Translate buttons.
		/// </summary>
		PlcForm fPlcForm;

		/// <summary>
		/// Original bounds keyed by TabIndex, plus the whole form under key -100. OnResize scales
		/// from these, so each TabIndex in ClientPanel must be unique and differ from -100, because
		/// SortedList.Add throws on a duplicate key.
		/// </summary>
		SortedList<int, Rectangle> OriginalRectangleList = new SortedList<int, Rectangle>();
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Last text written through SetBitBoxText or accepted by SetBitBox_Validated, used to tell
		/// whether the user edited the address box.
		/// </summary>
		string oldSetBitbox = "";

		#endregion

		#region FORM GENERIC

		public IOTest(int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
		{
			// The initFormclass argument is not stored; FormClass is always ServiceIOTest.
			Index = initIndex;
			FormClass = FormClassEnum.ServiceIOTest;
			ChannelIndex = initChIndex;
			Comment = initComment;
			ChannelIndex = -1;

			InitializeComponent();

			// don't want to place informations or we change the original info of the language table. Set dynamically
			SetMultiChannel = false;


			MultiChannel = false;

			AutoDrawCaption = false;				// we want our own caption panel
			captionBar.MoveBtnVisible = true;		// with move in the palm of the finger
			Caption = "IO test";

			// These show the error text until the first timer tick computes real values.
			DoubleFloatValueLab.Text = "err";
			HexaValueLab.Text = "err";
			SignedValueLab.Text = "err";
			UnsignedLab.Text = "err";

			this.Load += new System.EventHandler(this.IOTest_Load);
			toolTip = new ToolTip();
			toolTip.IsBalloon = true;

			NameValueLab.MouseDown += new MouseEventHandler(nameValueLab_MouseDown);
			NameValueLab.MouseUp += new MouseEventHandler(nameValueLab_MouseUp);

			// Menu time
			miTimeRefresh1.Text = "Refr. Time: " + (Config.RT_PlcPeriod * 2).ToString();
			// Labels for the three refresh options; SetRefreshTime applies the same three
			// intervals.
			miTimeRefresh2.Text = "Refr. Time: 500";
			miTimeRefresh3.Text = "Refr. Time: 1000";

			// Starts at 1000 ms; IOTest_Load switches to option 2 (500 ms) once the form loads.
			TimerInterval = 1000;
			TimerEnabled = true;
			TimerTick += new TimerEvent(IOTest_TimerTick);

			//IOTestCtrl events
			ioTestCtrl1.PlcSetBit += new IOTestCtrl.PlcSetBitDelegate(ioTestCtrl1_PlcSetBit);
			ioTestCtrl1.PlcSetReg += new IOTestCtrl.PlcSetRegDelegate(ioTestCtrl1_PlcSetReg);
			HideEventTick += new HideEvent(FIOTest_HideEventTick);
			EventFirstActivated += new EventFirstActivatedDelegate(FIOTest_EventFirstActivated);

			//procedura di refresh dei campi
			SetLanguageModified();
			SetMyFormStyle();

			ServiceWindow = true;



		}

		/// <summary>
		/// Size at the last scaling pass; OnResize rescales only when the form size differs from
		/// it.
		/// </summary>
		private Size LastSize = new Size(1, 1);

		/// <summary>
		/// We have a new size fo control. Ex. Maximize ...
		/// </summary>
		public override void DoResizeControls()
		{
		}


		public override void StoreOriginalSizes()
		{
			return;
		}

		public override void SetFormStyle()
		{
			base.SetFormStyle();

			SetMyFormStyle();
		}

		private void SetMyFormStyle()
		{
			SuspendLayout();

			ioTestCtrl1.BackColor = BackColor;
			ioTestCtrl1.ForeColor = ForeColor;
			SetBitBox.BackColor = Display.ColorEditBack;
			SetBitBox.ForeColor = Display.ColorEditText;
			HexaBox.BackColor = Display.ColorEditBack;
			HexaBox.ForeColor = Display.ColorEditText;

			SymbolicLab.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			UnsignedLab.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			DoubleFloatValueLab.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			HexaValueLab.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			SignedValueLab.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			label6.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			label5.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			label4.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);
			label3.SetColors(BackColor, ForeColor, Display.ColorActiveBorder);

			translateButton.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			pickButton.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			JumpButton.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			HexaSetButton.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);

			ResumeLayout();
		}

		///<summary>
		///Per cambio lingua dinamico aggiorno i testi
		///</summary>
		protected override void SetLanguageModified()
		{
			// The PLC text table follows the global UI culture, so every text below is taken in
			// the current language.
			PLC_Language.Culture = TelmeDor.Language.Culture;
			Caption = PLC_Language.ServiceIOtest;
			Text = PLC_Language.ServiceIOtest;

			strErr = PLC_Language.ServiceErr;
			strErrPick = PLC_Language.ServicePickErr;
			// Only while GetAfterLoad() returns false are the value labels reset to the error text
			// and the refresh menu captions rebuilt with the localized format.
			if (!GetAfterLoad())
			{
				DoubleFloatValueLab.Text = strErr;
				HexaValueLab.Text = strErr;
				SignedValueLab.Text = strErr;
				UnsignedLab.Text = strErr;
				miTimeRefresh1.Text = string.Format(PLC_Language.ServiceRefrTime, Config.RT_PlcPeriod * 2);
				miTimeRefresh2.Text = string.Format(PLC_Language.ServiceRefrTime, 500);
				miTimeRefresh3.Text = string.Format(PLC_Language.ServiceRefrTime, 1000);
			}

			strInvalid = PLC_Language.ServiceInvalidFormat;

			HexaSetButton.Text = PLC_Language.ServiceBitsHexaSet;
			JumpButton.Text = PLC_Language.ServiceJump;
			pickButton.Text = PLC_Language.ServicePick;
			translateButton.Text = PLC_Language.ServiceTranslate;

			miLnDn.Text = PLC_Language.ServiceBitLnDn;
			miLnUp.Text = PLC_Language.ServiceBitLnUp;
			miBitRight.Text = PLC_Language.ServiceBitRight;
			miBitLeft.Text = PLC_Language.ServiceBitLeft;
			miBitSet.Text = PLC_Language.ServiceBitSet;
			miBitReset.Text = PLC_Language.ServiceBitReset;
			miHexaSet.Text = PLC_Language.ServiceBitsHexaSet;
			miJump.Text = PLC_Language.ServiceJump;
			newwindow.Text = PLC_Language.ServiceNewWindow;

			NameLab.Text = PLC_Language.ServiceName;

			label3.Text = PLC_Language.ServiceNumberSigned + ":";
			label4.Text = PLC_Language.ServiceNumberHexa + ":";
			label5.Text = PLC_Language.ServiceNumberDoubleFloat + ":";
			label6.Text = PLC_Language.ServiceNumberUnsigned + ":";

			//Usuale
			base.SetLanguageModified();
		}

		void nameValueLab_MouseUp(object sender, MouseEventArgs e)
		{
		}

		void nameValueLab_MouseDown(object sender, MouseEventArgs e)
		{
			// The tooltip text is built in IOTest_TimerTick when the selected address changes;
			// this only reattaches it on touch.
			toolTip.SetToolTip(NameValueLab, TipText);
		}
		#region first activation

		void FIOTest_EventFirstActivated(Control sender)
		{
			// The Contains check keeps the handle from being listed twice when the event fires
			// again.
			if (!PLCStates.PlcMemFormList.Contains(this.Handle))
				PLCStates.PlcMemFormList.Add(this.Handle);
		}

		void FIOTest_HideEventTick(object sender, EventArgs e)
		{
			if (PLCStates.PlcMemFormList.Contains(this.Handle))
				PLCStates.PlcMemFormList.Remove(this.Handle);
		}
		#endregion

		/// <summary>
		/// Memoriz. labels size
		/// </summary>
		void IOTest_Load(object sender, EventArgs e)
		{
			// The form's own rectangle goes under key -100 and acts as the reference for the width
			// and height ratios in OnResize.
			Rectangle fs = new Rectangle(this.Location.X, this.Location.Y, this.Width, this.Height);
			OriginalRectangleList.Add(-100, fs);

			foreach (Control ctrl in ClientPanel.Controls)
			{
				fs = new Rectangle(ctrl.Location.X, ctrl.Location.Y, ctrl.Width, ctrl.Height);

				OriginalRectangleList.Add(ctrl.TabIndex, fs);
			}
			// provoco refresh di tutte le dimensioni
			LastSize.Height = 0;
			// Setting LastSize.Height to 0 makes the next OnResize see a height change, so it
			// rescales every control and its font at once.
			OnResize(new EventArgs());

			SetRefreshTime(2);
		}
		#endregion
		#region MESSAGES FIRE

		int ioTestCtrl1_PlcSetReg(int addr, int value)
		{
			// Protection flag 12 blocks the write; the control receives -1 instead of the register
			// call's result.
			if (State.NCAccessProtect[12])
			{
				VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
				return -1;
			}

			return Direct.PLC.Registers.PlcSetReg(addr, value);
		}


		/// <summary>
		/// Bit write requested by the control: mask selects the bits and value gives their new
		/// state. The same protection check applies first.
		/// </summary>
		int ioTestCtrl1_PlcSetBit(int addr, int mask, int value)
		{
			if (State.NCAccessProtect[12])
			{
				VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
				return -1;
			}

			return Direct.PLC.Registers.PlcSetBit(addr, mask, value);


		}


		#endregion

		#region IOTEST ACTION
		void miLnDn_Command()
		{
			// Moves the selection by one absolute line; range limits are left to
			// SetAbsolutSelectedLineIndex.
			int linenum = ioTestCtrl1.GetAbsolutSelectedLineIndex() + 1;
			ioTestCtrl1.SetAbsolutSelectedLineIndex(linenum);
		}

		void miLnUp_Command()
		{
			int linenum = ioTestCtrl1.GetAbsolutSelectedLineIndex() - 1;
			ioTestCtrl1.SetAbsolutSelectedLineIndex(linenum);
		}

		void miBitRight_Command()
		{
			// Moves the bit cursor of the selected line by one position.
			ioTestCtrl1.SelectedLine.Cursor++;
		}
		void BitRightButton_Click(object sender, EventArgs e)
		{
			ioTestCtrl1.SelectedLine.Cursor--;

		}

		void miBitLeft_Command()
		{
			ioTestCtrl1.SelectedLine.Cursor--;
		}
		void BitLeftButton_Click(object sender, EventArgs e)
		{
			ioTestCtrl1.SelectedLine.Cursor++;
		}

		void miBitSet_Command()
		{
			BitSetButton_Click(null, null);
		}

		void BitSetButton_Click(object sender, EventArgs e)
		{
			// Checked here and not in SetBit, so the menu and button paths both respect the
			// protection flag.
			if (State.NCAccessProtect[12])
			{
				VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
				return;
			}

			ioTestCtrl1.SelectedLine.SetBit(true);
		}

		void miBitReset_Command()
		{
			BitResetButton_Click(null, null);
		}

		void BitResetButton_Click(object sender, EventArgs e)
		{
			if (State.NCAccessProtect[12])
			{
				VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
				return;
			}

			ioTestCtrl1.SelectedLine.SetBit(false);
		}

		void miHexaSet_Command()
		{
			try
			{
				if (State.NCAccessProtect[12])
				{
					VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc12_SVRC);
					return;
				}

				// A parse error in HexaBox raises ApplicationException, which the catch below
				// shows as a message. No write happens in that case.
				ioTestCtrl1.SelectedLine.HexaSet(StringToHexa(HexaBox.Text));
			}
			catch (System.ApplicationException ae)
			{
				TelmeDor.VELRETORMessageBox.Show(this, ae.Message.ToString());
			}
		}

		/// <summary>
		/// Maps one hex digit in either letter case to its value, for example 'C' or 'c' to 12. Any
		/// other character throws ApplicationException with the localized invalid-hex text.
		/// </summary>
		uint CharToNum(char c)
		{
			// Check, if the character is valid lower case character
			// and if true change to its hexadecimal equivalent
			if ('a' <= c && c <= 'f')
				return (uint)(c - 'a' + 10);

			// Check, if the character is valid upper case character
			// and if true change to its hexadecimal equivalent
			else
				if ('A' <= c && c <= 'F')
					return (uint)(c - 'A' + 10);
				else
					if ('0' <= c && c <= '9')
						return (uint)(c - '0');
					else
						throw new ApplicationException((string)PLC_Language.Err_Address_Invalid_hex_numb);

		}

		/// <summary>
		/// Parses up to 8 hex digits, so the result always fits in a uint; for example "1A" gives
		/// 0*16+1=1, then 1*16+10=26. An empty string returns 0.
		/// </summary>
		uint StringToHexa(string s)
		{
			if (s.Length > 8)
				throw new ApplicationException((string)PLC_Language.Err_Address_Invalid_hex_numb);

			uint ret = 0;

			foreach (char c in s)
			{
				ret = ret * 16 + CharToNum(c);
			}
			return ret;
		}

		void HexaBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter applies the hex value unless Alt is held.
			if (!e.Alt)
			{
				if (e.KeyCode == Keys.Return)
				{
					this.miHexaSet_Command();
				}
			}
		}

		void HexaSetButton_Click(object sender, EventArgs e)
		{
			this.miHexaSet_Command();

		}

		/// <summary>
		/// Converts a digit 0..15 to its lower-case hex character: 48 is '0' and 97 is 'a'.
		/// </summary>
		char UintToChar(uint ui)
		{

			if (ui < 10)
				return (char)(ui + 48);
			else
				return (char)(ui - 10 + 97);
		}

		/// <summary>
		/// Builds the hex text from the lowest digit up, with no prefix or padding; 26 gives
		/// 26%16=10 'a', then 1 gives '1', so the result is "1a". Zero is handled separately
		/// because the loop would leave it empty.
		/// </summary>
		string HexaToString(uint val)
		{
			String s = "";

			if (val == 0) s = "0";
			while (val > 0)
			{
				s = UintToChar(val % 16) + s;
				val /= 16;
			}
			return s;
		}

		void ioTestCtrl1_SelectedLineChanged(uint val)
		{
			// Keeps HexaBox showing the value of the line just selected, so HexaSet starts from
			// the current value.
			HexaBox.Text = HexaToString(val);
		}

		#region EXTERNAL MACRO

		void miJump_Command()
		{
			try
			{
				// Accepts "register.bit". "12" becomes 12.0, ".3" becomes 0.3, and "12." becomes
				// 12.0; with more dots only the first two parts are used. Any non-numeric part
				// throws and shows strInvalid.
				string[] array = SetBitBoxText.Split('.');
				if (array.Length < 2)
					array = new string[] { SetBitBoxText, "0" };
				if (array[0].Length == 0)
					array[0] = "0";
				if (array[1].Length == 0)
					array[1] = "0";

				ioTestCtrl1.SetAbsolutSelectedLineIndex(Convert.ToInt32(array[0]), Convert.ToInt32(array[1]));
			}
			catch
			{
				VELRETORMessageBox.Show(this, strInvalid);
			}
		}


		void JumpButton_Click(object sender, EventArgs e)
		{
			miJump_Command();
		}

		void miTimeRefresh1_Command()
		{
			SetRefreshTime(1);
		}
		void miTimeRefresh2_Command()
		{
			SetRefreshTime(2);
		}
		void miTimeRefresh3_Command()
		{
			SetRefreshTime(3);
		}

		/// <summary>
		/// Set the refresh time
		/// </summary>
		/// <param name="option">1:fast 2:medium 3:slow</param>
		void SetRefreshTime(int option)
		{
			// All three checks are cleared first, so exactly one item ends up checked. Any option
			// other than 1 or 2 falls through to the 1000 ms setting.
			miTimeRefresh1.Checked = false;
			miTimeRefresh2.Checked = false;
			miTimeRefresh3.Checked = false;

			if (option == 1)
			{
				miTimeRefresh1.Checked = true;
				// The fast option refreshes at twice the configured PLC period.
				TimerInterval = Config.RT_PlcPeriod * 2;
			}
			else if (option == 2)
			{
				miTimeRefresh2.Checked = true;
				TimerInterval = 500;
			}
			else
			{
				miTimeRefresh3.Checked = true;
				TimerInterval = 1000;
			}
		}

		#endregion



		#region Refresh

		/// <summary>
		/// English fallbacks; SetLanguageModified replaces them with the localized texts.
		/// </summary>
		string strErr = "err", strErrPick = "Pick error", strInvalid = "Invalid format";
		/// <summary>
		/// Address and bit of the last symbol lookup. Starting at -1 forces the first tick to look
		/// them up.
		/// </summary>
		int lastAddr = -1, lastAddrBit = -1;
		string TipText = "";

		void IOTest_TimerTick(object sender, EventArgs e)
		{
			try
			{
				int i = 0;
				for (i = 0; i < ioTestCtrl1.LastNumberOfLines; i++)
				{
					// Each visible line reads its register from the shared PLC memory image,
					// indexed by the line's RegisterName.
					ioTestCtrl1.Lines[i].RegisterValue = (uint)PLCStates.PlcMemory[ioTestCtrl1.Lines[i].RegisterName];
				}
				//change the display


				// per faccine fare i conti!
				i = ioTestCtrl1.GetSelectedLineIndex();
				// The selected register is the lower word. The next line's register is the upper
				// word that FloatConverter pairs with it.
				uint lower = ioTestCtrl1.Lines[i].RegisterValue;
				uint upper = 0;
				FloatConverter f = null;

				try
				{
					i = ioTestCtrl1.GetSelectedLineIndex() + 1;
					// When the next line lies past the visible lines, its value is read straight
					// from memory at RegisterName + 1, creating a LineCtrl to hold it if needed.
					if ((i >= ioTestCtrl1.LastNumberOfLines)
						&& ioTestCtrl1.Lines[i - 1].RegisterName < Config.NumberPlcMemSize - 2)
					{
						if (ioTestCtrl1.Lines[i] == null)
							ioTestCtrl1.Lines[i] = new LineCtrl();

						ioTestCtrl1.Lines[i].RegisterValue = (uint)PLCStates.PlcMemory[ioTestCtrl1.Lines[i - 1].RegisterName + 1];
					}

					upper = ioTestCtrl1.Lines[i].RegisterValue;

					f = new FloatConverter(lower, upper);
					// The decimal comma is replaced so the text always uses a dot as separator.
					DoubleFloatValueLab.Text = f.dVal.ToString().Replace(",", ".");
				}
				catch
				{
					// On failure f stays null, so the signed and unsigned labels below also show
					// the error text.
					DoubleFloatValueLab.Text = strErr;
				}

				HexaValueLab.Text = HexaToString(lower);

				// mostro anche il nome
				int addr = ioTestCtrl1.GetAbsolutSelectedLineIndex();
				// Converts the control's bit index to a bit number counted from the low end. For
				// example, SelectedBitIndex 28 gives bit 3 and, at address 7, the text "7.03".
				int bitpos = 31 - ioTestCtrl1.SelectedBitIndex;
				string physical = addr + "." + bitpos.ToString().PadLeft(2, '0');
				// The symbol table is searched only when the address or bit changed since the last
				// tick, not on every tick.
				if (lastAddr != addr || lastAddrBit != bitpos)
				{
					lastAddr = addr;
					lastAddrBit = bitpos;
					List<int> s = CPlcSymbTable.PlcSymbTable.GetIndexListByPhys(addr, bitpos);
					if (s.Count > 0)
					{
						NameValueLab.Text = "";
						int m = 0;
						foreach (int si in s)
						{
							// The label lists at most the first 8 symbol names, while the tooltip
							// gathers the long form of every match, one per line.
							if (m < 8)
							{
								NameValueLab.Text += CPlcSymbTable.PlcSymbTable.GetDataByPhys(si, false) + "; ";
							}
							if (m == 0)
							{
								TipText = CPlcSymbTable.PlcSymbTable.GetDataByPhys(si, true);
							}
							else
							{
								TipText += "\r\n" + CPlcSymbTable.PlcSymbTable.GetDataByPhys(si, true);
							}
							m++;
						}
					}
					else
					{
						// With no symbol, the physical address is shown in parentheses and also
						// used as the tooltip.
						NameValueLab.Text = "(" + physical + ")";
						TipText = NameValueLab.Text;
					}
					if (toolTip != null)
						toolTip.SetToolTip(NameValueLab, TipText);
				}

				if (f != null)
				{
					SignedValueLab.Text = f.SignedVal.ToString();
					UnsignedLab.Text = f.UnsignedVal.ToString();
				}
				else
				{
					SignedValueLab.Text = strErr;
					UnsignedLab.Text = strErr;
				}
			}
			catch
			{
			}


		}

		#endregion

		void IOTest_KeyDown(object sender, KeyEventArgs e)
		{
			ioTestCtrl1.GeneralKeyDown(e);
		}

		void newwindow_Command()
		{
			// Opens another IO test window with the same channel and view parameters.
			EventNewWindowFire(FormClassEnum.ServiceIOTest, "IOTest", ChannelIndex, ViewParam, null, true);
		}
		public PlcForm PlcForm
		{
			get
			{
				return fPlcForm;
			}

			set
			{
				// Pick and Translate both need a PlcForm, so they are enabled only while one is
				// set.
				if (value != null)
				{
					fPlcForm = value;
					translateButton.Enabled = true;
					pickButton.Enabled = true;
				}
				else
				{
					fPlcForm = null;
					translateButton.Enabled = false;
					pickButton.Enabled = false;
				}
			}
		}


		void pickButton_Click(object sender, EventArgs e)
		{
			try
			{
				PickForm m = new PickForm();
				// The dialog opens with the current symbol already selected, and the new choice is
				// kept only on OK.
				m.Picked = SymbolicLab.Text;
				m.TopMost = true;
				if (m.ShowDialog() == DialogResult.OK)
				{
					SymbolicLab.Text = m.Picked;
				}
				m.Dispose();
				// Runs even after Cancel, so the address box always matches the symbol shown. Any
				// failure clears both fields.
				SetBitBox.Text = CPlcSymbTable.PlcSymbTable.FindPhysicalName(SymbolicLab.Text);
			}
			catch
			{
				TelmeDor.VELRETORMessageBox.Show(this, strErrPick);
				SetBitBox.Text = "";
				SymbolicLab.Text = "-";
			}
		}


		void translateButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Resolves the symbol name to its physical "register.bit" text for Jump.
				SetBitBox.Text = CPlcSymbTable.PlcSymbTable.FindPhysicalName(SymbolicLab.Text);
			}
			catch
			{
				TelmeDor.VELRETORMessageBox.Show(this, strErrPick);
				SetBitBox.Text = "";
				SymbolicLab.Text = "-";
			}
		}


		/// <summary>
		/// Getting and setting the physical index from the logic name.
		/// </summary>
		public string SetBitBoxText
		{
			get
			{
				return SetBitBox.Text;
			}
			set
			{
				// Recording the value here keeps SetBitBox_Validated from treating a program-set
				// address as a user edit that would clear the symbol.
				oldSetBitbox = value;
				SetBitBox.Text = value;
			}
		}

		void SetBitBox_Validated(object sender, EventArgs e)
		{
			// A hand-typed address no longer matches the picked symbol, so the symbol is reset to
			// "-".
			if (SetBitBox.Text != oldSetBitbox)
			{
				SymbolicLab.Text = "-";
				oldSetBitbox = SetBitBox.Text;
			}
		}

		public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
		{
			// The control scrolls its lines first, then the base form gets the event.
			ioTestCtrl1.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		protected override void DisposeAll()
		{
			// Releases the layout cache and the tooltip; the PlcForm reference is dropped without
			// the setter, so the buttons are left as they are.
			if (OriginalRectangleList != null)
				OriginalRectangleList.Clear();

			fPlcForm = null;

			if (toolTip != null)
				toolTip.Dispose();
			toolTip = null;

			base.DisposeAll();
		}

		protected override void OnResize(EventArgs e)
		{
			// Skipped until IOTest_Load has filled the list, since the scale ratios need the -100
			// reference entry.
			if (OriginalRectangleList.Count > 0 && ioTestCtrl1 != null)
			{
				if (Width != LastSize.Width || Height != LastSize.Height)
				{
					bool doFont = false;
					// Fonts are scaled only when the height changes; a width-only change moves and
					// stretches controls but keeps their font size.
					if (Height != LastSize.Height) doFont = true;
					// set actual size
					float ratioW = (float)ClientSizeMain.Width / (float)OriginalRectangleList[-100].Width;
					float ratioH = (float)ClientSizeMain.Height / (float)OriginalRectangleList[-100].Height;
					foreach (Control ctrl in ClientPanel.Controls)
						if (OriginalRectangleList.ContainsKey(ctrl.TabIndex))
						{
							int oh = ctrl.Height;
							ctrl.Bounds = new Rectangle((int)(OriginalRectangleList[ctrl.TabIndex].Location.X * ratioW),
														(int)(OriginalRectangleList[ctrl.TabIndex].Location.Y * ratioH),
														(int)(OriginalRectangleList[ctrl.TabIndex].Width * ratioW),
														(int)(OriginalRectangleList[ctrl.TabIndex].Height * ratioH)
														);
							// IOTestCtrl is moved and sized but keeps its font. For other controls
							// the font scales with the new height over the old: a 20 px control
							// growing to 30 px takes a 9 pt font to 13.5 pt.
							if (!(ctrl is IOTestCtrl) && doFont && oh > 0 && ctrl.Height > 0)
							{
								float oldSize = ctrl.Font.Size,
									  newSize = oldSize * ctrl.Height / oh;
								ctrl.Font = new Font(ctrl.Font.Name, newSize, ctrl.Font.Style);
							}

						}
					LastSize = this.Size;
				}
			}
			//chiama evento
			base.OnResize(e);
		}

		private void SetBitBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Modifiers is compared with each single key, so Enter is ignored only when Ctrl,
			// Shift or Alt is held alone.
			if (e.Modifiers != Keys.Control && e.Modifiers != Keys.Shift && e.Modifiers != Keys.Alt)
			{
				switch (e.KeyCode)
				{
					case Keys.Return: miJump_Command(); break;
				}
			}
		}
		#endregion
	}
}
