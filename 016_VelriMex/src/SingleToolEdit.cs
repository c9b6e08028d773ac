/*
 * Edits one row of the tool table in a dialog. The constructor builds the user-data list and calls
 * GetData, which copies the row into the text boxes and the sub-panels. All sub-panels share
 * editPanelToolPot1 as CartAndPotNum. While typing, DataValidating_Event compares each field with
 * the stored row and colours it, but writes nothing. OK calls SendData, which writes the fields
 * back in a fixed order, stops at the first rejected value and then reloads the row. ToolRow,
 * CartridgeId, PotId and OverrideCartPotIdforNewTool are the shared state.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TelmeDor;
using CalraDor;
using Display = CalraDor.Display;

using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.Parameters;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.ToolManagement;

using CynoNex;
using GalveNia;


namespace VelriMex
{
	public partial class SingleToolEdit : TouchRealForm
	{
		/// <summary>
		/// Set by the constructor when it gets a cartridge id above 0 and a pot id of 0 or more.
		/// GetData then keeps these ids instead of the row's, ToolType is not made read-only, and
		/// SendData may retry a -8 Info write.
		/// </summary>
		bool OverrideCartPotIdforNewTool;
		/// <summary>
		/// Either taken from the constructor or read from the row in GetData. GetData and
		/// Show_BitSelectionForm both use the cartridge to force or clear the bRotATool info bit.
		/// </summary>
		int CartridgeId;
		int PotId;
		/// <summary>
		/// Passing -1 for cartridge and pot leaves the override flag false, so the location always
		/// comes from the row.
		/// </summary>
		public SingleToolEdit(int iToolRow, VELRETORFormPanelBase parentForm) : this(iToolRow, -1, -1,parentForm) { }
		public SingleToolEdit(int iToolRow, int iCartId, int iPotId,VELRETORFormPanelBase parentForm)
		{
            // Example: (5, 2, 0, form) sets the override; (5, 0, 3, form) does not, because the
            // cartridge must be above 0.
            if (iCartId > 0 && iPotId >= 0)
            {
                OverrideCartPotIdforNewTool = true;
                CartridgeId = iCartId;
                PotId = iPotId;
            }
            else
            {
                OverrideCartPotIdforNewTool = false;
            }

			if (parentForm != null) softkeyForm = parentForm.softkeyForm;
			InitializeComponent();

			// With a null parent, FatherForm and ParentPanel are cleared and the skeyAllMenu
			// parents are left as they were.
			if (parentForm == null)
				{ FatherForm = null; ParentPanel = null; }
			else { FatherForm = parentForm.GetThisForm; ParentPanel = parentForm.GetThisPanel; skeyAllMenu.ParentForm = parentForm.GetThisForm; skeyAllMenu.ParentPanel = parentForm.GetThisPanel; }

			AutoDrawCaption = true;
			captionBar.MoveBtnVisible = false;
			CloseReally = true;
			VelriMex_Language.Culture=TelmeDor.Language.Culture;
			Caption = "SingleToolEdit";
			SendShowKeyboardVisible = true;
			Location = Display.Center(this);
			// Layout stays suspended while the panels are wired, the list is filled and the form
			// width is computed; it resumes just before GetData.
			SuspendLayout();
			// The field must be set here because DataValidating_Event and SendData read ToolRow
			// rather than a parameter.
			ToolRow = iToolRow;

			NickName.AllEnabled = true;
			SetInchDet();

			// All four sub-panels share the one pot panel as their CartAndPotNum.
			panel_toolwidth.CartAndPotNum = editPanelToolPot1;
			panel_life.CartAndPotNum = editPanelToolPot1;
			panel_lathe.CartAndPotNum = editPanelToolPot1;
			panel_mill.CartAndPotNum = editPanelToolPot1;
			lToolType.Text = VelriMex_Language.tool_tooltype;
			lToolInfo.Text = VelriMex_Language.tool_info;
			lNickName.Text = VelriMex_Language.tool_nickname;
			lSpindle.Text = VelriMex_Language.tool_spindlespeed;
			lFeed.Text = VelriMex_Language.tool_feedrate;
			ToolInfo.ReadOnly = true;

			// The count covers one user-bit entry plus the double entries. Entry 0 is shown as a
			// binary string; entry i, for i of 1 or more, is double index i-1.
			int cnt=AlnoTo.Direct.ToolManagement.ToolTable.getNumbUsedUserData();
			bool UserDataEmpty = true;
			dataListView1.Font = editPanelToolPot1.Font;
			// The single "Value" column is created only when user data exists. RowHeadersTextMax
			// is set to the label numbered 20.
			if (0<cnt)
				{
			dataListView1.Columns.Add(new DataListView.DataColumnItem());
			dataListView1.Columns[0].Text = "Value";
			dataListView1.Columns[0].CellType = CellType.TextBox;
			dataListView1.Columns[0].TextAlign = TextAlignH.Right;
			dataListView1.Columns[0].Width = 85;
			dataListView1.RowHeadersTextMax = VelriMex_Language.tool_userdata + " " + (20).ToString();
			dataListView1.CaptionVisible = false;
				}
			for (int i = 0; i < cnt; i++)
				{ 
				// Example with cnt = 3: rows "...1" (the bits), "...2" (double 0) and "...3"
				// (double 1).
				if (i==0)
				{
					dataListView1.Items.Add(VelriMex_Language.tool_userdata + " " + (i+1).ToString());
					dataListView1.Items[i].SubItems.Add(ToolGlobal.Bin_ToString((uint)AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_UserBit(iToolRow)));
				}
				else
				{
					dataListView1.Items.Add(VelriMex_Language.tool_userdata + " " + (i+1).ToString());
					double d = 0.0;
					AlnoTo.Direct.ToolManagement.ToolTable.getToolRow_UserDouble(iToolRow,i-1,ref d);
					dataListView1.Items[i].SubItems.Add(d.ToString());
				}
				// A non-empty name from ToolGlobal.UserDataNames replaces the numbered default
				// label for that row.
				if (ToolGlobal.UserDataNames[i] != null && ToolGlobal.UserDataNames[i] != "")
				{
					dataListView1.Items[i].Text = ToolGlobal.UserDataNames[i];
				}
				UserDataEmpty = false;
				}
			
			SetFormStyle();
			dataListView1.Invalidate();
			dataListView1.InvalidateScrollbar(true);

			// With no user data the form ends at the list's left edge (514 + 2 = 516), so the list
			// is cut off. Otherwise the list is 85 plus the row-header width plus 18, and the form
			// is 514 plus that width plus 10.
			if (UserDataEmpty == true)
			{
				Width = dataListView1.Location.X + 2;
			}
			else
			{
				dataListView1.Width = dataListView1.Columns[0].Width + dataListView1.RowHeadersFixWidth;
				dataListView1.Width += 18; // scrollbar with
				Width = dataListView1.Location.X + dataListView1.Width + 10;
			}
			dataListView1.Invalidate();
			dataListView1.InvalidateScrollbar(true);
			
			// Both offset panels start hidden. OnLoad sets ChannelIndex, and the ChannelIndex
			// setter shows the one that matches FormType.
			panel_lathe.Visible = false;
			panel_mill.Visible = false;

			ResumeLayout();

			GetData(iToolRow);
			
			// Any key press in the read-only ToolInfo box opens the bit dialog, the same as btn1.
			ToolInfo.KeyPress += new KeyPressEventHandler(ToolInfo_KeyPress);
			OK_Button.Focus();
			EnabledTopMost = true;
		}
		int ToolRow = -1;
		/// <summary>
		/// Filled by SetInchDet, one entry per channel. Input_Inch is true when modal G group 6
		/// holds 20.
		/// </summary>
		bool[] Measure_Inch = new bool[AlnoTo.Direct.Config.NumberOfChannels];		//-> Messsystem	| true = inch
		bool[] Input_Inch = new bool[AlnoTo.Direct.Config.NumberOfChannels];
		AlnoTo.Parameters.Params.FormTypeEnum formTypeActive = AlnoTo.Parameters.Params.FormTypeEnum.Mill;


		void ToolInfo_KeyPress(object sender, KeyPressEventArgs e)
		{
			Show_BitSelectionForm();
		}

		/// <summary>
		/// Runs the base styling first, then this form's own styling; the constructor also calls it
		/// after filling the list.
		/// </summary>
		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
		}
		/// <summary>
		/// Overrides designer settings: OK/Cancel lose their text and show only images, images are
		/// fitted only when the style is not flat, and every panel gets the client back colour and
		/// a Single border in the header-border colour. Each sub-panel then restyles itself.
		/// </summary>
		void SetMyFormStyle()
		{
			SuspendLayout();
			dataListView1.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack,
				Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
				Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
			OK_Button.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			Cancel_Button.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			btn1.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder, Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			OK_Button.Text = ""; Cancel_Button.Text = "";

			OK_Button.ButtonImageFit = (Display.CurrentStyle.StyleFlat == 0);
			Cancel_Button.ButtonImageFit = (Display.CurrentStyle.StyleFlat == 0);

			OK_Button.ButtonImage = Display.ButtonEnterBmp;
			Cancel_Button.ButtonImage = Display.ButtonEscBmp;
			panel_toolwidth.BackColor = panel_life.BackColor = panel_lathe.BackColor = panel_mill.BackColor = panel_FS.BackColor = panel_main.BackColor = editPanelToolPot1.BackColor = ClientPanel.BackColor;

			panel_toolwidth.BorderStyle = panel_life.BorderStyle = panel_lathe.BorderStyle = panel_mill.BorderStyle = panel_FS.BorderStyle = panel_main.BorderStyle = editPanelToolPot1.BorderStyle = VELRETORPanel.tBorderStyle.Single;
			panel_toolwidth.BorderColor = panel_life.BorderColor = panel_lathe.BorderColor = panel_mill.BorderColor = panel_FS.BorderColor = panel_main.BorderColor = editPanelToolPot1.BorderColor = Display.ColorHeaderBorder;

			panel_toolwidth.SetMyFormStyle();
			panel_life.SetMyFormStyle();
			panel_lathe.SetMyFormStyle();
			panel_mill.SetMyFormStyle();
			editPanelToolPot1.SetMyFormStyle();


			ResumeLayout();
		}

		/// <summary>
		/// Reads machine parameter 1402 for the current channel. It returns 0 when the read result
		/// is negative, 2 when bit 0 is set and 1 otherwise; e.g. 3 gives 2 and 4 gives 1.
		/// </summary>
		int GetDiamValueMes()
		{
			Int64 iRadiusDiamMes = 0;
			TypeCode tc = TypeCode.Empty;
			if (Params.GetInt64(1402, (uint)ChannelIndex, Params.ePrmSrc.Machine, ref iRadiusDiamMes, ref tc) >= 0)
			{
				if ((iRadiusDiamMes & 0x01) != 0)
					return 2;
				else
					return 1;
			}
			else return 0;
		}
		/// <summary>
		/// Setting ChannelIndex to 0 runs the setter below, which makes the lathe or mill offset
		/// panel visible.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ChannelIndex = 0;
		}
		/// <summary>
		/// For a form type other than Lathe or Mill, both offset panels stay hidden.
		/// </summary>
		public override int ChannelIndex 
		{
			get { return base.ChannelIndex; }
			set
			{
				base.ChannelIndex = value;
				if (FormType == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
				{
					panel_lathe.Visible = true;
					panel_mill.Visible = false;
				}
				if (FormType == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
				{
					panel_lathe.Visible = false;
					panel_mill.Visible = true;
				}
			}
		}
		/// <summary>
		/// Loads the whole row into an sRowTransfer and spreads it over the fields. Any exception
		/// shows a message box and leaves the fields already set as they are.
		/// </summary>
		public void GetData(int iToolRow)
		{
			try
			{
				ToolTable.sRowTransfer trow;
				trow = new ToolTable.sRowTransfer();
				ToolTable.getToolRow_AllData(iToolRow, ref trow);
				ToolType.Text = trow.Id.ToString();

				//OverrideCartPotIdForNewTool wegen neue Werkzeuge die direkt von der Liste (wo nur ToolType bearbeitbar ist) erstellt sind
				if (!OverrideCartPotIdforNewTool)
				{
					// If the row has an undefined cartridge, maxiCart is shown instead, with the
					// row index as the pot.
					CartridgeId = trow.CartridgeId;
					PotId = trow.PotId;
					if (CartridgeId == (int)CartCodeIndex.undef)
					{
						CartridgeId = (int)CartCodeIndex.maxiCart;
						PotId = iToolRow;
					}
				}
				// The pot panel gets the row, id, nickname, cartridge and pot; the other panels
				// reach these through CartAndPotNum.
				editPanelToolPot1.SetToolCartPot(iToolRow, trow.Id, trow.NickName, CartridgeId, PotId);
				// A tool whose cartridge comes from the row and is above undef cannot have its
				// type changed here.
				if (!OverrideCartPotIdforNewTool && CartridgeId > (int)CartCodeIndex.undef)
				{
					ToolType.ReadOnly = true;
				}

				// Info is shown only when it is at most 0x3F; otherwise ToolInfo keeps its
				// previous text. The rotate bit is forced on for undef or maxiCart and cleared for
				// cartridges 1 to 4. This changes only the text, which SendData writes later.
				if (trow.Info <= 0x3F)
				{
					if (CartridgeId == (int)CartCodeIndex.undef || CartridgeId == (int)CartCodeIndex.maxiCart)
					{
						trow.Info |= (int)ToolEnum.eInfoBit.bRotATool;
					}
					else if (CartridgeId >= 1 && CartridgeId <= 4)
					{
						trow.Info &= ~((int)ToolEnum.eInfoBit.bRotATool);
					}
					ToolInfo.Text = ToolGlobal.ToolInfo_ToString((uint)trow.Info);
				}
				panel_toolwidth.GetData(trow, iToolRow);
				panel_life.GetData(trow, iToolRow);
				panel_mill.GetData(iToolRow);
				panel_lathe.GetData(iToolRow);
				Spindle.Text = trow.SpindleSpeed.ToString();
				// Commas become dots so the feed is always shown with a dot.
				Feed.Text = trow.FeedRate.ToString().Replace(",", ".");
				NickName.Text = trow.NickName;

				int cnt = ToolTable.getNumbUsedUserData();
				if (0<cnt)
				{
					if (0<dataListView1.Items.Count)
					{
					dataListView1.Items[0].SubItems[0].Text = ToolGlobal.Bin_ToString((uint)trow.UserBit);
					// Row 0 holds the bits. The doubles fill the later rows, bounded by both the
					// item count and dlast.
					for (int i = 1; i < dataListView1.Items.Count  && i < (int)ToolEnum.UserDataIndex.dlast ; i++)
					{
						dataListView1.Items[i].SubItems[0].Text = trow.UserDouble[i - 1].ToString().Replace(",",".");
					}
					}
				}
			}
			catch
			{
				VELRETORMessageBox.Show(null, "Overload Exception");
			}

		}

		/// <summary>
		/// Enter in Data_KeyDown runs the same check without leaving the box.
		/// </summary>
		private void Data_Validating(object sender, System.EventArgs e)
		{
			DataValidating_Event(sender);
		}
		private void Data_KeyDown(object sender, KeyEventArgs e)
		{

			if (e.KeyCode == Keys.Enter)
			{
				DataValidating_Event(sender);
			}
		}
		/// <summary>
		/// The control's name chooses the case. A value that differs from the table is checked with
		/// SingleEditTool. The colour is Tomato when the test fails, SpringGreen when the value
		/// changed and passed, and White when unchanged. Read-only boxes keep their colour, and a
		/// parse exception colours Tomato. Returns false only on an exception.
		/// </summary>
		private bool DataValidating_Event(object sender)
		{
			bool ret = false;
			try
			{
				string controlName = "";
				string inputText = "";
				if (sender is NumericTextBox)
				{
					controlName = ((NumericTextBox)sender).Name;
					inputText = ((NumericTextBox)sender).Text;
				}
				else if (sender is ComboBox)
				{
					controlName = ((ComboBox)sender).Name;
					inputText = ((ComboBox)sender).Text;
				}
				// Splitting at a space lets a name like "UserData 3" carry the entry number in
				// terms[1].
				string[] terms = controlName.Split(' ');
				bool DataDirectAccept = false;
				int toolDataType = 0;
				bool toolDataResetIndex = false;
				switch (terms[0])
				{
					//erdefiniert das werkzeug
					case "ToolType":
						if (((NumericTextBox)sender).ReadOnly) { }  //nur aus rvers daten ändern möglich
						else
						{
						int tmpTool=Convert.ToInt32(inputText);
						//Checking compinbility with default specific attributes then prepare to set
						bool mustupdateHIndex=false;
						ToolTable.getToolRow_Hindex(ToolRow);
						if (ToolTable.getToolRow_Id(ToolRow) != tmpTool)                              
						{
							DataDirectAccept = true;
							toolDataType = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tId, tmpTool);
							if (toolDataType==0 && ToolGlobal.HIndexFillByTCode)
								mustupdateHIndex=true;
						}
						else
							mustupdateHIndex=true;
						if (mustupdateHIndex)
						{
							if (0==SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tH_index, tmpTool))
								panel_mill.SetData(SingleEditTool.eDataTypes.tH_index, tmpTool);
							if (0==SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tD_index, tmpTool))
								panel_lathe.SetData(SingleEditTool.eDataTypes.tD_index, tmpTool);
						}
						// A tool number of 0 or less is marked invalid even when the id test
						// passed.
						if (toolDataType==0 && tmpTool<=0)
							toolDataType=-1;
						}
						break;
					case "Spindle":
						int tmpSpindle=Convert.ToInt32(inputText);
						if (ToolTable.getToolRow_SpindleSpeed(ToolRow) != (uint)tmpSpindle)
						{
							DataDirectAccept = true;
							toolDataType = SingleEditTool.testToolRow_dataUInt(SingleEditTool.eDataTypes.tSpindleSpeed, Convert.ToUInt32(inputText));
						}
						break;
					case "Feed":
						// Commas and dots both become the current culture's separator, so "1,5"
						// and "1.5" both parse as 1.5. Feed is only compared and has no range
						// test.
						inputText = inputText.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						inputText = inputText.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						double tmpFeed = Convert.ToDouble(inputText);
						double defFeed = 0;
						ToolTable.getToolRow_FeedRate(ToolRow, ref defFeed);
						if (defFeed != tmpFeed) DataDirectAccept = true;
						break;
					case "NickName":
						string nickname="";
						ToolTable.getToolRow_NickName(ToolRow, ref nickname);
						if (nickname != inputText)
						{
							DataDirectAccept = true;
							toolDataType = SingleEditTool.testToolRow_dataString(inputText);
						}
						break;
					case "UserData":
						int idx=Convert.ToInt32(terms[1]);
						inputText = inputText.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						inputText = inputText.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						toolDataType = SingleEditTool.testToolRow_dataDouble(idx-2, Convert.ToDouble(inputText));
						break;
					case "UserBit":
						// BINString_ToBin returns UInt32.MaxValue for a string it cannot read,
						// which is treated as invalid.
						uint bitFlagsNew=ToolGlobal.BINString_ToBin(inputText);
						if (UInt32.MaxValue == bitFlagsNew)
						{
							toolDataType=-1;
							break;
						}
						toolDataType = SingleEditTool.testToolRow_dataInt(SingleEditTool.eDataTypes.tUserBit, (int)bitFlagsNew);
						break;	
				}
				ret = true;
				bool readOnly = true;
				if (sender is NumericTextBox)
				{
					readOnly = ((NumericTextBox)sender).ReadOnly;
				}
				if (!readOnly)
				{
					if (toolDataType != 0 | toolDataResetIndex)
					{
						((Control)sender).BackColor = Color.Tomato;
					}
					else if (DataDirectAccept)
					{
						((Control)sender).BackColor = Color.SpringGreen;
					}
					else
					{
						((Control)sender).BackColor = Color.White;
					}
				}
			}
			catch
			{
				((Control)sender).BackColor = Color.Tomato;
			}
			return ret;
		}
		private string CheckData()
		{
			return "";
		}
		/// <summary>
		/// Writes ToolType, the width, life, mill (not on a lathe channel) and lathe panels, then
		/// spindle, feed, nickname, user data and Info. The first rejection returns its message;
		/// earlier writes stay in the table. "" means success, and "nomsg" means no further message
		/// box is needed.
		/// </summary>
		private string SendData()
		{
			try
			{
				int ret = 0;
				
				int iInfo = ToolGlobal.String_ToToolInfo(ToolInfo.Text);
				TelmeDor.Config.Debug.Write("ToolType: '"+ToolType.Text+"'");
				TelmeDor.Config.Debug.Write("String_ToToolInfo: '"+ToolInfo.Text+"' ret:"+iInfo);

				// A tool number of 0 or less is rejected before anything is written.
				if (Convert.ToInt32(ToolType.Text) <= 0) return VelriMex_Language.simpletool_tooltype + " " + VelriMex_Language.value_out_of_range + ".";
				int len=ToolTable.getToolTableLength();
				int l=ret = ToolTable.setToolRow_Id(ToolRow, Convert.ToInt32(ToolType.Text), true);
				TelmeDor.Config.Debug.Write("setToolRow_Id: " + ToolRow + " " + Convert.ToInt32(ToolType.Text)+" length:"+len+" ret:"+l);
				if (ret != 0) return VelriMex_Language.simpletool_tooltype + " " + VelriMex_Language.value_out_of_range + ".";

				string ret2 = panel_toolwidth.SendData();
				if (ret2 != "") return ret2;
				string ret3 = panel_life.SendData();
				if (ret3 != "") return ret3;
				// Mill offsets are skipped on lathe channels; the lathe panel is always sent.
				if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
				{
					string ret6 = panel_mill.SendData();
					if (ret6 != "") return ret6;
				}
				string ret8 = panel_lathe.SendData();
				if (ret8 != "") return ret8;
				ret = ToolTable.setToolRow_SpindleSpeed(ToolRow, Convert.ToInt32(Spindle.Text), true);
				if (ret != 0) return VelriMex_Language.tool_spindlespeed + " " + VelriMex_Language.value_out_of_range + ".";
				Feed.Text = Feed.Text.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
				Feed.Text = Feed.Text.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
				ret = ToolTable.setToolRow_FeedRate(ToolRow, Convert.ToDouble(Feed.Text), true);
				if (ret != 0) return VelriMex_Language.tool_feedrate + " " + VelriMex_Language.value_out_of_range + ".";
				ret = ToolTable.setToolRow_NickName(ToolRow, NickName.Text, true);
				if (ret != 0) return VelriMex_Language.tool_nickname + " " + VelriMex_Language.value_out_of_range + ".";
				// Bits are checked before any write and labelled "0" in messages; each double is
				// labelled with its row number i.
				if (0 < dataListView1.Items.Count)
				{
					uint bitFlagsNew=ToolGlobal.BINString_ToBin(dataListView1.Items[0].SubItems[0].Text);
					if (UInt32.MaxValue == bitFlagsNew) return VelriMex_Language.tool_userdata + "0 " + VelriMex_Language.value_out_of_range + ".";
					ret = ToolTable.setToolRow_UserBit(ToolRow, (int)bitFlagsNew, true);
					if (ret != 0) return VelriMex_Language.tool_userdata + "0 " + VelriMex_Language.value_out_of_range + ".";
					for (int i = 1; i < dataListView1.Items.Count ; i++)
					{
						string val = dataListView1.Items[i].SubItems[0].Text;
						val = val.Replace(',', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						val = val.Replace('.', System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
						ret = ToolTable.setToolRow_UserDouble(ToolRow, i-1, Convert.ToDouble(val), true);
						if (ret != 0) return VelriMex_Language.tool_userdata + i.ToString() + " " + VelriMex_Language.value_out_of_range + ".";
					}
				}
				// -1 from String_ToToolInfo means the ToolInfo text could not be read.
				if(iInfo!=-1)
				ret = ToolTable.setToolRow_Info(ToolRow, iInfo, true);
				else
					return VelriMex_Language.tool_info+ " " + VelriMex_Language.value_out_of_range + ".";
				// For a new tool whose Info write returned -8, the write is retried with the
				// rotate bit copied from the Info stored in the row. Without the override, -8
				// shows the out-of-range message.
				if (ret == -1) VELRETORMessageBox.Show(this, VelriMex_Language.data_outofrange);
				else if (ret == -2) VELRETORMessageBox.Show(this, VelriMex_Language.data_mutex_err);
				else if (ret == -3) VELRETORMessageBox.Show(this, VelriMex_Language.data_writeprotect);
				else if (ret == -8)
				{
					if (OverrideCartPotIdforNewTool)
					{
						if ((ToolTable.getToolRow_Info(ToolRow) & (int)ToolEnum.eInfoBit.bRotATool) != 0)
							iInfo |= (int)ToolEnum.eInfoBit.bRotATool;
						else
							iInfo &= ~((int)ToolEnum.eInfoBit.bRotATool);
						ret = ToolTable.setToolRow_Info(ToolRow, iInfo, true);
					}
					else
					{
						VELRETORMessageBox.Show(this, VelriMex_Language.data_outofrange);
					}
				}
				// Reloads so the fields show what the table holds. A code still nonzero returns
				// "nomsg", so OK_Button_Click shows no second box.
				GetData(ToolRow);
				if (ret != 0)
				{
					GetData(ToolRow);
					return "nomsg";
				}
				return "";
			}
			catch
			{
				// On an exception the fields are reloaded from the table before the generic
				// sending-error text is returned.
				GetData(ToolRow);
				return VelriMex_Language.data_sendingerror;
			}
		}
		private void Gindex_TextChanged(object sender, System.EventArgs e)
		{

		}
		private void Windex_TextChanged(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// The dialog closes only when SendData returns "". Close is skipped when GetCallClosed is
		/// set, and "nomsg" shows nothing.
		/// </summary>
		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			string s = "";
			if ((s = SendData()) == "")
			{
				DialogResult = DialogResult.OK;
				if (!GetCallClosed) Close();
			}
			else if (s != "nomsg")
				VELRETORMessageBox.Show(this, s);
		}
		private void Cancel_Button_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			if(!GetCallClosed)
			Close();
		}
		
		/// <summary>
		/// Combines H/D from the mill panel and G/W from the lathe panel, whichever is visible,
		/// with DataValid always true.
		/// </summary>
		public CHDGWIndexType ToolCompOffsetIndex
		{
			get
			{
				return new CHDGWIndexType() { HIndex = panel_mill.HIndex, DIndex = panel_mill.DIndex, GIndex = panel_lathe.GIndex, WIndex = panel_lathe.WIndex, DataValid=true };
			}
		}
		/// <summary>
		/// Escape behaves like the Cancel button.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape) Cancel_Button_Click(null, null);
			base.OnKeyDown(e);
		}
		private void btn1_Click(object sender, EventArgs e)
		{
			Show_BitSelectionForm();

		}
		/// <summary>
		/// Parses the ToolInfo text and forces the rotate bit the same way GetData does. Only
		/// cartridges other than undef, maxiCart and 1 to 4 let the dialog change the tool-change
		/// type. On OK, the text and the life panel's time-based flag (bTLifeStaysForMins) are
		/// updated.
		/// </summary>
		private void Show_BitSelectionForm()
		{
			int tmp=ToolGlobal.String_ToToolInfo(ToolInfo.Text);
			bool enablechange = false;
			if (CartridgeId == (int)CartCodeIndex.undef || CartridgeId == (int)CartCodeIndex.maxiCart)
			{
				tmp|=((int)ToolEnum.eInfoBit.bRotATool);
			}
			else if (CartridgeId >= 1 && CartridgeId <= 4)
			{
				tmp&=~((int)ToolEnum.eInfoBit.bRotATool);
			}
			else
			{
				enablechange = true;
			}

			BitSelectionForm dlg=new BitSelectionForm(Convert.ToByte(tmp),-1);
			dlg.ToolChangeTypeEnable = enablechange;
			if (DialogResult.OK == dlg.ShowDialog())
			{
				ToolInfo.Text = ToolGlobal.ToolInfo_ToString(dlg.newData);
				panel_life.LifeCountTimeBased = ((dlg.newData&(int)ToolEnum.eInfoBit.bTLifeStaysForMins)!=0);
			}
			dlg.Dispose();
			this.Focus();
		}
		//
		// Inch Detector
		// convert the setting if the measure and the input
		void SetInchDet()
		{
			// Channels not marked Used keep both flags false.
			for (int Ni = 0; Ni < AlnoTo.Direct.Config.NumberOfChannels; Ni++)
			{
				if (AlnoTo.Parameters.Params.Channel[Ni].Used)
				{
					Measure_Inch[Ni] = AlnoTo.Parameters.Params.Channel[Ni].Inch;	//-> Messsystem | true=inch
					if (AlnoTo.Channel.ModalInfo.Ggroup[Ni, 06] == 20)	//-> programmed Inch (G20/G21)
						Input_Inch[Ni] = true;
					else
						Input_Inch[Ni] = false;
				}
			}
		}
		// Input to system Inch -> mm
		double InchDetCalculatorIn(double Position, int ChannelIndex, bool Linear)
		{
			// Converts between units only when the two flags differ. With a system in inch and
			// input in mm, 2.0 becomes 50.8; in the opposite case 50.8 becomes 2.0; otherwise the
			// value is unchanged.
			if ((Measure_Inch[ChannelIndex])	// system inch
			&& (Input_Inch[ChannelIndex] == false))	// input mm
				Position = Position * 25.4;
			if (!Measure_Inch[ChannelIndex] && Input_Inch[ChannelIndex])
				Position = Position / 25.4;
			return Position;
		}
		// Output from system  mm -> inch
		double InchDetCalculatorOut(double Position, int ChannelIndex, bool Linear)
		{
			// The reverse of InchDetCalculatorIn for the same flags, so 50.8 becomes 2.0 when the
			// system is inch and the input is mm.
			if ((Measure_Inch[ChannelIndex])	// system inch
			&& (Input_Inch[ChannelIndex] == false))	// input mm
				Position = Position / 25.4;
			if (!Measure_Inch[ChannelIndex] && Input_Inch[ChannelIndex])
				Position = Position * 25.4;
			return Position;
		}
	}//end of class
}//end of namespace
