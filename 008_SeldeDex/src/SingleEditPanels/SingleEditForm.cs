/*
 * Edits one field of a pallet record, found by cartridge and place ID, in a touch form that embeds
 * a data panel whose concrete type is passed to the constructor. The constructor stores that type
 * before InitializeComponent. There, CreateEditPanel creates the panel and links it to the place
 * header panel, and SetThisBaseSize fits the buttons and form height beneath it. GetData then
 * reads the pallet through PalletTable and fills both panels. OK calls SendData, which returns an
 * empty string on success, "nomsg" when a message was already shown, or error text to display;
 * Cancel and Escape set DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using CalraDor;
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct.PalletManagement;

namespace SeldeDex.SingleEditPanels
{
	/// <summary>单数据编辑窗口,嵌入对应类型(工具type、库类型、刀sp、面板)的panel</summary>
	public class SingleEditForm : TouchRealForm
	{
		Pen p;

		/// <summary>
		/// Numbering starts at 1 and each following member is one more, so tInfo is 2 and
		/// tPatternDir is 15.
		/// </summary>
		public enum eDataTypes
		{
			// ToolData
			tId = 1,
			tInfo,
			tWidth,
			tLifeState,
			tLifeCount,
			tLifeMax,
			tLifeNotice,
			tH_index,
			tD_index,
			tG_index,
			tW_index,
			tSpindleSpeed,
			tFeedRate,
			tUserBit,
			tPatternDir,
		}

		/// <summary>句柄中的这一个数据编辑panel</summary>
		System.Type EditDataPanelType;

		/// <summary>构造</summary>
		public SingleEditForm(int iCartID, int iPlaceID, VELRETORFormPanelBase parentForm, Type iDataEditType)
		{
			// Only the direct base type is compared, so a panel type deriving from EditPanelBase
			// through an intermediate class leaves EditDataPanelType null. This must run before
			// InitializeComponent, whose CreateEditPanel instantiates the stored type.
			if (iDataEditType.BaseType == typeof(EditPanelBase))
				EditDataPanelType = iDataEditType;

			if (parentForm != null)
				softkeyForm = parentForm.softkeyForm;
			InitializeComponent();

			if (parentForm == null)
			{
				FatherForm = null;
				ParentPanel = null;
			}
			else
			{
				FatherForm = parentForm.GetThisForm;
				ParentPanel = parentForm.GetThisPanel;
				skeyAllMenu.ParentForm = parentForm.GetThisForm;
				skeyAllMenu.ParentPanel = parentForm.GetThisPanel;
			}
			AutoDrawCaption = true;

			captionBar.MoveBtnVisible = false;
			CloseReally = true;			// 窗口被真正关闭而非隐藏（为了返回窗口数据不丢失）
			SendShowKeyboardVisible = true;

			// The resource culture is synced first so the caption string below is read in the
			// current language; the caption also needs editPanelData, which exists only after
			// InitializeComponent.
			SeldeDex_Language.Culture = TelmeDor.Language.Culture;
			Caption = SeldeDex_Language.singleEdit_Col_Title + " - " + editPanelData.EditColumnName;
			Location = Display.Center(this);
			
			this.SuspendLayout();
			// Only the base implementation runs here, so SetMyFormStyle's button colours and
			// images are not applied in the constructor.
			base.SetFormStyle();
			this.ResumeLayout();

			GetData(iCartID, iPlaceID);
			OK_Button.Focus();
			TopMost = true;
		}

		#region 窗口显示

		protected override void DisposeAll()
		{
			if (p != null) p.Dispose(); p = null;
			base.DisposeAll();
		}

		public override void SetFormStyle()
		{
			base.SetFormStyle();
			SetMyFormStyle();
			editPanelData.BackColor = this.ClientPanel.BackColor;
			editPanelData.SetMyFormStyle();
		}

		private void SetMyFormStyle()
		{
			this.SuspendLayout();
			OK_Button.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
				Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			Cancel_Button.SetColors(Display.ColorSelectedText, Display.ColorSelectedBack,
				Display.ColorActiveText, Display.ColorActiveBack, Display.ColorActiveBorder,
				Display.ColorInactiveText, Display.ColorInactiveBack, Display.ColorInactiveBorder);
			editPanelData.BackColor = editPanelToolPot1.BackColor = ClientPanel.BackColor = this.BackColor = Display.ColorActiveBack;
			editPanelData.BorderColor = editPanelToolPot1.BorderColor = Display.ColorHeaderBorder;
			editPanelData.BorderStyle = editPanelToolPot1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Flat_Fixed3D;
			OK_Button.Text = Cancel_Button.Text = "";
			OK_Button.ButtonImage = Display.ButtonEnterBmp;
			Cancel_Button.ButtonImage = Display.ButtonEscBmp;

			editPanelData.BackColor = this.ClientPanel.BackColor;
			editPanelData.SetMyFormStyle();
			editPanelToolPot1.SetMyFormStyle();
			this.ResumeLayout();
		}

		#endregion

		#region 数据获取和发送

		/// <summary>获取现在的数据</summary>
		private void GetData(int iCartID, int iPlaceID)
		{
			try
			{
				AlnoTo.Direct.PalletManagement.PalletTable.sPalletTransfer iPallet = new AlnoTo.Direct.PalletManagement.PalletTable.sPalletTransfer();
				// The returned count becomes the header panel's row, and the filled pallet struct
				// is handed to both panels.
				int iCount = AlnoTo.Direct.PalletManagement.PalletTable.getPallet_AllData(iCartID, iPlaceID, ref iPallet);
				editPanelToolPot1.SetToolCartPot(iCount, iPallet.Id, iPallet.Name, iPallet.CartridgeId, iPallet.PlaceId);
				editPanelToolPot1.Row = iCount;

				editPanelData.GetData(iPallet, iCartID, iPlaceID);
			}
			catch (Exception ex)
			{
				VELRETORMessageBox.Show(this, "GetData error: " + ex.Message, Name);
			}
		}

		/// <summary>发送数据</summary>
		private string SendData()
		{
			try
			{
				// When access protection flag 13 is set, the message is shown here and "nomsg"
				// tells OK_Button_Click not to show a second one.
				if (AlnoTo.Common.State.NCAccessProtect[13])
				{
					VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc13_PTTAB);
					return "nomsg";
				}
				return editPanelData.SendData();
			}
			catch
			{
				// After a failed send, the record is reloaded from the IDs kept by the header
				// panel so the panels show stored values again.
				GetData(editPanelToolPot1.CartridgeId, editPanelToolPot1.PlaceId);
				return SeldeDex_Language.data_sendingerror;
			}
		}
		#endregion

		#region 按钮点击

		private void OK_Button_Click(object sender, EventArgs e)
		{
			string sRet = "";
			sRet = SendData();
			// An empty string is the only success result; any other text except "nomsg" is shown
			// as the error.
			if (sRet == "") 	// 空，正常退出
			{
				DialogResult = DialogResult.OK;
				if (!GetCallClosed) Close();
			}
			else if (sRet != "nomsg")
				VELRETORMessageBox.Show(this, sRet);
		}

		/// <summary>取消按钮隐现</summary>
		public bool CancelVisible
		{
			get
			{
				return Cancel_Button.Visible;
			}
			set
			{
				if (value)
				{
					// 调整位置
					int iSpaceX = 40;
					int iBeginX;
					// Centres both buttons as a group: with width 379, buttons of 66 and a 40 gap,
					// (379-66-66-40)/2 = 103, so OK sits at X 103 and Cancel at 103+66+40 = 209.
					iBeginX = (ClientPanel.Width - OK_Button.Width - Cancel_Button.Width - iSpaceX) / 2;
					OK_Button.Location = new Point(iBeginX, OK_Button.Location.Y);
					Cancel_Button.Location = new Point(OK_Button.Location.X + Cancel_Button.Width + iSpaceX, Cancel_Button.Location.Y);
				}
				else
				{
					int iBeginX;
					// With Cancel hidden only OK is centred: (379-66)/2 = 156.
					iBeginX = (ClientPanel.Width - OK_Button.Width) / 2;
					OK_Button.Location = new Point(iBeginX, OK_Button.Location.Y);
				}
				Cancel_Button.Visible = value;
			}
		}

		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			if (!GetCallClosed) this.Close();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ChannelIndex = 0;
		}
		#endregion

		/// <summary>按键处理</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// Escape takes the same path as the Cancel button before the base handler runs.
				Cancel_Button_Click(null, null);
			}
			base.OnKeyDown(e);
		}

		#region Windows 窗体设计器生成的代码

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		Container components = null;
		CalraDor.Btn Cancel_Button;
		CalraDor.Btn OK_Button;
		EditPanelBase editPanelData;
		private EditPanelPlace editPanelToolPot1;

		private void CreateEditPanel()
		{
			// In design mode the configured panel type is not used, so a plain EditPanelBase
			// stands in.
			if (DesignMode)
			{
				editPanelData = new EditPanelBase();
				return;
			}
			editPanelData = (EditPanelBase)Activator.CreateInstance(EditDataPanelType);
			// Gives the data panel a reference to the header panel that holds cartridge and place
			// numbers.
			editPanelData.CartAndPotNum = editPanelToolPot1;
		}

		// 设置基类高度
		private void SetThisBaseSize()
		{
			if(!DesignMode)
			{
				// Both buttons are placed 12 pixels below the data panel, and the form height is
				// caption height plus the buttons' bottom edge plus a 12 pixel margin, so the form
				// grows with the panel.
				OK_Button.Location = new Point(OK_Button.Location.X, editPanelData.Location.Y + editPanelData.Height + 12);
				Cancel_Button.Location = new Point(Cancel_Button.Location.X, editPanelData.Location.Y + editPanelData.Height + 12);
				Height = captionBar.Height + OK_Button.Location.Y + OK_Button.Height + 12;
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Cancel_Button = new CalraDor.Btn(this.components);
			this.OK_Button = new CalraDor.Btn(this.components);
			this.editPanelToolPot1 = new EditPanelPlace();
			CreateEditPanel();
			this.ClientPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			//
			this.captionBar.Size = new System.Drawing.Size(379, 22);
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.editPanelToolPot1);
			this.ClientPanel.Controls.Add(this.editPanelData);
			this.ClientPanel.Controls.Add(this.Cancel_Button);
			this.ClientPanel.Controls.Add(this.OK_Button);
			this.ClientPanel.Size = new System.Drawing.Size(379, 205);
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.BorderColor = System.Drawing.SystemColors.GrayText;
			this.Cancel_Button.BorderRounded = true;
			this.Cancel_Button.BorderStyle = CalraDor.Btn.tBorderStyle.Flat_Fixed3D;
			this.Cancel_Button.ButtonImage = null;
			this.Cancel_Button.ButtonImageFit = true;
			this.Cancel_Button.ButtonSecondImage = null;
			this.Cancel_Button.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.Cancel_Button.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.Cancel_Button.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.Cancel_Button.Location = new System.Drawing.Point(142, 155);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.Cancel_Button.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.Cancel_Button.Size = new System.Drawing.Size(66, 41);
			this.Cancel_Button.StayDown = false;
			this.Cancel_Button.TabIndex = 3;
			this.Cancel_Button.Text = "Cancel";
			this.Cancel_Button.TransparentImage = false;
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// OK_Button
			// 
			this.OK_Button.BorderColor = System.Drawing.SystemColors.GrayText;
			this.OK_Button.BorderRounded = true;
			this.OK_Button.BorderStyle = CalraDor.Btn.tBorderStyle.Flat_Fixed3D;
			this.OK_Button.ButtonImage = null;
			this.OK_Button.ButtonImageFit = true;
			this.OK_Button.ButtonSecondImage = null;
			this.OK_Button.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
			this.OK_Button.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
			this.OK_Button.InactiveForeColor = System.Drawing.SystemColors.GrayText;
			this.OK_Button.Location = new System.Drawing.Point(36, 155);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.SelectedBackColor = System.Drawing.SystemColors.Highlight;
			this.OK_Button.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
			this.OK_Button.Size = new System.Drawing.Size(66, 41);
			this.OK_Button.StayDown = false;
			this.OK_Button.TabIndex = 2;
			this.OK_Button.Text = "OK";
			this.OK_Button.TransparentImage = false;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);

			//
			// editPanelData
			//
			this.editPanelData.Location = new Point(6, 80);
			this.editPanelData.Name = "editPanelData";
			this.editPanelData.TabIndex = 4;

			// editPanelToolPot1
			// 
			this.editPanelToolPot1.Location = new System.Drawing.Point(6, 6);
			this.editPanelToolPot1.Name = "editPanelToolPot1";
			this.editPanelToolPot1.ShowToolType = true;
			this.editPanelToolPot1.Size = new System.Drawing.Size(367, 68);
			this.editPanelToolPot1.TabIndex = 5;
			// 
			// SingleEditForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(379, 231);
			this.ClientSizeMain = new System.Drawing.Size(379, 205);
			this.Location = new Point(0, 0);
			this.Name = "SingleEditForm";
			SetThisBaseSize();
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
