using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelmeDor;
using AlnoTo;

namespace JALDERIO.ECAT
{
	/// <summary>
	/// EtherCAT memory controller control
	/// </summary>
	public partial class EcatMemoryView : UserControl
	{
		#region Komponenten Control
		private CheckBox chBPhyRead;
		private CheckBox chBAutoUpdate;
		private TouchSplitter splitter1;
		private System.ComponentModel.Container components = null;
		private Label labelLength;
		private Label labelAddr;
		private VELRETORButton nctButton_Update;
		private VELRETORButton nctButton_Write;
		private NumericTextBox tBMWriteData;
		private NumericTextBox tBMWriteAddress;
		private Label labelWriteAddr;
		private Label labelWriteData;
		private NumericTextBox tBMLen;
		private NumericTextBox tBMAddr;
		private VELRETORButton nctButton_ShowESCRegs;
		private VELRETORButton nctButton_HexEditor;
		private DataListView dataListVMem;
		private DataListView dataListVRegDetails;
		private SplitContainer splitContainer1;
		private CheckBox chBWriteEnable;
		private CheckBox chBRoundAddressEven;
		private VELRETORPanel nctPanel_ESCRegs;
		private VELRETORButton nctButton_PanelClose;
		private VELRETORButton nctButton_PanelOk;
		private RadioButton radioButton_ALCNTRL;
		private RadioButton radioButton_WDSMSTS;
		private RadioButton radioButton_STADDESC;
		private RadioButton radioButton_ALEVENT;
		private RadioButton radioButton_DLCNTRL;
		private RadioButton radioButton_WDTIME;
		private RadioButton radioButton_ERRORCNTR;
		private RadioButton radioButton_SIIEEPACC;
		private RadioButton radioButton_SMREGS;
		private Label labelPredefAddr;
		private RadioButton radioButton_PDIWDSTS;
		private RadioButton radioButton_USERRAM;
		private RadioButton radioButton_DCTIME;
		private RadioButton radioButton_DCCONFIG;
		private RadioButton radioButton_REGESCWREN;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.chBPhyRead = new System.Windows.Forms.CheckBox();
            this.chBAutoUpdate = new System.Windows.Forms.CheckBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.labelAddr = new System.Windows.Forms.Label();
            this.labelWriteAddr = new System.Windows.Forms.Label();
            this.labelWriteData = new System.Windows.Forms.Label();
            this.chBWriteEnable = new System.Windows.Forms.CheckBox();
            this.chBRoundAddressEven = new System.Windows.Forms.CheckBox();
            this.nctPanel_ESCRegs = new TelmeDor.VELRETORPanel(components);
            this.radioButton_REGESCWREN = new System.Windows.Forms.RadioButton();
            this.radioButton_DCCONFIG = new System.Windows.Forms.RadioButton();
            this.radioButton_DCTIME = new System.Windows.Forms.RadioButton();
            this.radioButton_USERRAM = new System.Windows.Forms.RadioButton();
            this.radioButton_PDIWDSTS = new System.Windows.Forms.RadioButton();
            this.labelPredefAddr = new System.Windows.Forms.Label();
            this.radioButton_SMREGS = new System.Windows.Forms.RadioButton();
            this.radioButton_SIIEEPACC = new System.Windows.Forms.RadioButton();
            this.radioButton_ERRORCNTR = new System.Windows.Forms.RadioButton();
            this.radioButton_WDTIME = new System.Windows.Forms.RadioButton();
            this.radioButton_DLCNTRL = new System.Windows.Forms.RadioButton();
            this.radioButton_ALEVENT = new System.Windows.Forms.RadioButton();
            this.radioButton_WDSMSTS = new System.Windows.Forms.RadioButton();
            this.radioButton_STADDESC = new System.Windows.Forms.RadioButton();
            this.radioButton_ALCNTRL = new System.Windows.Forms.RadioButton();
            this.nctButton_PanelClose = new TelmeDor.VELRETORButton();
            this.nctButton_PanelOk = new TelmeDor.VELRETORButton();
            this.nctButton_HexEditor = new TelmeDor.VELRETORButton();
            this.nctButton_ShowESCRegs = new TelmeDor.VELRETORButton();
            this.tBMWriteData = new TelmeDor.NumericTextBox();
            this.tBMWriteAddress = new TelmeDor.NumericTextBox();
            this.nctButton_Write = new TelmeDor.VELRETORButton();
            this.dataListVMem = new TelmeDor.DataListView();
            this.dataListVRegDetails = new TelmeDor.DataListView();
            this.nctButton_Update = new TelmeDor.VELRETORButton();
            this.tBMLen = new TelmeDor.NumericTextBox();
            this.tBMAddr = new TelmeDor.NumericTextBox();
            this.splitter1 = new TelmeDor.TouchSplitter();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.nctPanel_ESCRegs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chBPhyRead
            // 
            this.chBPhyRead.Location = new System.Drawing.Point(209, 11);
            this.chBPhyRead.Name = "chBPhyRead";
            this.chBPhyRead.Size = new System.Drawing.Size(126, 20);
            this.chBPhyRead.TabIndex = 20;
            this.chBPhyRead.Text = "MII Phy Read";
            this.chBPhyRead.CheckedChanged += new System.EventHandler(this.chBPhyRead_CheckedChanged);
            // 
            // chBAutoUpdate
            // 
            this.chBAutoUpdate.Location = new System.Drawing.Point(209, 44);
            this.chBAutoUpdate.Name = "chBAutoUpdate";
            this.chBAutoUpdate.Size = new System.Drawing.Size(126, 20);
            this.chBAutoUpdate.TabIndex = 19;
            this.chBAutoUpdate.Text = "Auto update";
            this.chBAutoUpdate.CheckStateChanged += new System.EventHandler(this.chBAutoUpdate_CheckStateChanged);
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(5, 45);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(98, 20);
            this.labelLength.TabIndex = 59;
            this.labelLength.Text = "Length (word):";
            // 
            // labelAddr
            // 
            this.labelAddr.Location = new System.Drawing.Point(5, 12);
            this.labelAddr.Name = "labelAddr";
            this.labelAddr.Size = new System.Drawing.Size(98, 20);
            this.labelAddr.TabIndex = 60;
            this.labelAddr.Text = "Address (hex):";
            // 
            // labelWriteAddr
            // 
            this.labelWriteAddr.Location = new System.Drawing.Point(357, 12);
            this.labelWriteAddr.Name = "labelWriteAddr";
            this.labelWriteAddr.Size = new System.Drawing.Size(100, 20);
            this.labelWriteAddr.TabIndex = 57;
            this.labelWriteAddr.Text = "Address (hex):";
            // 
            // labelWriteData
            // 
            this.labelWriteData.Location = new System.Drawing.Point(357, 45);
            this.labelWriteData.Name = "labelWriteData";
            this.labelWriteData.Size = new System.Drawing.Size(100, 20);
            this.labelWriteData.TabIndex = 56;
            this.labelWriteData.Text = "HexData (LSB):";
            // 
            // chBWriteEnable
            // 
            this.chBWriteEnable.Location = new System.Drawing.Point(565, 11);
            this.chBWriteEnable.Name = "chBWriteEnable";
            this.chBWriteEnable.Size = new System.Drawing.Size(110, 20);
            this.chBWriteEnable.TabIndex = 43;
            this.chBWriteEnable.Text = "Write enable";
            // 
            // chBRoundAddressEven
            // 
            this.chBRoundAddressEven.Location = new System.Drawing.Point(209, 76);
            this.chBRoundAddressEven.Name = "chBRoundAddressEven";
            this.chBRoundAddressEven.Size = new System.Drawing.Size(126, 20);
            this.chBRoundAddressEven.TabIndex = 49;
            this.chBRoundAddressEven.Text = "Round address";
            // 
            // nctPanel_ESCRegs
            // 
            this.nctPanel_ESCRegs.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_ESCRegs.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_REGESCWREN);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_DCCONFIG);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_DCTIME);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_USERRAM);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_PDIWDSTS);
            this.nctPanel_ESCRegs.Controls.Add(this.labelPredefAddr);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_SMREGS);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_SIIEEPACC);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_ERRORCNTR);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_WDTIME);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_DLCNTRL);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_ALEVENT);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_WDSMSTS);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_STADDESC);
            this.nctPanel_ESCRegs.Controls.Add(this.radioButton_ALCNTRL);
            this.nctPanel_ESCRegs.Controls.Add(this.nctButton_PanelClose);
            this.nctPanel_ESCRegs.Controls.Add(this.nctButton_PanelOk);
            this.nctPanel_ESCRegs.Location = new System.Drawing.Point(190, 113);
            this.nctPanel_ESCRegs.Name = "nctPanel_ESCRegs";
            this.nctPanel_ESCRegs.Size = new System.Drawing.Size(267, 401);
            this.nctPanel_ESCRegs.TabIndex = 0;
            // 
            // radioButton_REGESCWREN
            // 
            this.radioButton_REGESCWREN.Location = new System.Drawing.Point(20, 49);
            this.radioButton_REGESCWREN.Name = "radioButton_REGESCWREN";
            this.radioButton_REGESCWREN.Size = new System.Drawing.Size(244, 20);
            this.radioButton_REGESCWREN.TabIndex = 20;
            this.radioButton_REGESCWREN.Text = "ECS/Reg Write Protection (0x20/9)";
            // 
            // radioButton_DCCONFIG
            // 
            this.radioButton_DCCONFIG.Location = new System.Drawing.Point(20, 302);
            this.radioButton_DCCONFIG.Name = "radioButton_DCCONFIG";
            this.radioButton_DCCONFIG.Size = new System.Drawing.Size(244, 20);
            this.radioButton_DCCONFIG.TabIndex = 18;
            this.radioButton_DCCONFIG.Text = "DC Config/Status (0x980/20)";
            // 
            // radioButton_DCTIME
            // 
            this.radioButton_DCTIME.Location = new System.Drawing.Point(20, 279);
            this.radioButton_DCTIME.Name = "radioButton_DCTIME";
            this.radioButton_DCTIME.Size = new System.Drawing.Size(244, 20);
            this.radioButton_DCTIME.TabIndex = 17;
            this.radioButton_DCTIME.Text = "DC Receive Times (0x900/16)";
            // 
            // radioButton_USERRAM
            // 
            this.radioButton_USERRAM.Location = new System.Drawing.Point(20, 325);
            this.radioButton_USERRAM.Name = "radioButton_USERRAM";
            this.radioButton_USERRAM.Size = new System.Drawing.Size(244, 20);
            this.radioButton_USERRAM.TabIndex = 16;
            this.radioButton_USERRAM.Text = "Process data RAM (0x1000/15)";
            // 
            // radioButton_PDIWDSTS
            // 
            this.radioButton_PDIWDSTS.Location = new System.Drawing.Point(20, 210);
            this.radioButton_PDIWDSTS.Name = "radioButton_PDIWDSTS";
            this.radioButton_PDIWDSTS.Size = new System.Drawing.Size(244, 20);
            this.radioButton_PDIWDSTS.TabIndex = 14;
            this.radioButton_PDIWDSTS.Text = "PDI Watchdog Status (0x110/1)";
            // 
            // labelPredefAddr
            // 
            this.labelPredefAddr.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelPredefAddr.Location = new System.Drawing.Point(57, 6);
            this.labelPredefAddr.Name = "labelPredefAddr";
            this.labelPredefAddr.Size = new System.Drawing.Size(153, 20);
            this.labelPredefAddr.TabIndex = 19;
            this.labelPredefAddr.Text = "Predefined Register Addresses";
            // 
            // radioButton_SMREGS
            // 
            this.radioButton_SMREGS.Location = new System.Drawing.Point(20, 256);
            this.radioButton_SMREGS.Name = "radioButton_SMREGS";
            this.radioButton_SMREGS.Size = new System.Drawing.Size(244, 20);
            this.radioButton_SMREGS.TabIndex = 11;
            this.radioButton_SMREGS.Text = "Syncmanager Regs (0x800/16)";
            // 
            // radioButton_SIIEEPACC
            // 
            this.radioButton_SIIEEPACC.Location = new System.Drawing.Point(20, 233);
            this.radioButton_SIIEEPACC.Name = "radioButton_SIIEEPACC";
            this.radioButton_SIIEEPACC.Size = new System.Drawing.Size(244, 20);
            this.radioButton_SIIEEPACC.TabIndex = 10;
            this.radioButton_SIIEEPACC.Text = "SII Eeprom Access (0x500/14)";
            // 
            // radioButton_ERRORCNTR
            // 
            this.radioButton_ERRORCNTR.Location = new System.Drawing.Point(20, 141);
            this.radioButton_ERRORCNTR.Name = "radioButton_ERRORCNTR";
            this.radioButton_ERRORCNTR.Size = new System.Drawing.Size(244, 20);
            this.radioButton_ERRORCNTR.TabIndex = 8;
            this.radioButton_ERRORCNTR.Text = "ECAT Error Counters (0x300/10)";
            // 
            // radioButton_WDTIME
            // 
            this.radioButton_WDTIME.Location = new System.Drawing.Point(20, 164);
            this.radioButton_WDTIME.Name = "radioButton_WDTIME";
            this.radioButton_WDTIME.Size = new System.Drawing.Size(238, 20);
            this.radioButton_WDTIME.TabIndex = 7;
            this.radioButton_WDTIME.Text = "SM/PDI Watchdog Time (0x400/17)";
            // 
            // radioButton_DLCNTRL
            // 
            this.radioButton_DLCNTRL.Location = new System.Drawing.Point(20, 72);
            this.radioButton_DLCNTRL.Name = "radioButton_DLCNTRL";
            this.radioButton_DLCNTRL.Size = new System.Drawing.Size(244, 20);
            this.radioButton_DLCNTRL.TabIndex = 6;
            this.radioButton_DLCNTRL.Text = "DL Control/Status (0x100/9)";
            // 
            // radioButton_ALEVENT
            // 
            this.radioButton_ALEVENT.Location = new System.Drawing.Point(20, 118);
            this.radioButton_ALEVENT.Name = "radioButton_ALEVENT";
            this.radioButton_ALEVENT.Size = new System.Drawing.Size(244, 20);
            this.radioButton_ALEVENT.TabIndex = 5;
            this.radioButton_ALEVENT.Text = "AL Event/EventMask (0x204/16)";
            // 
            // radioButton_WDSMSTS
            // 
            this.radioButton_WDSMSTS.Location = new System.Drawing.Point(20, 187);
            this.radioButton_WDSMSTS.Name = "radioButton_WDSMSTS";
            this.radioButton_WDSMSTS.Size = new System.Drawing.Size(244, 20);
            this.radioButton_WDSMSTS.TabIndex = 4;
            this.radioButton_WDSMSTS.Text = "SM Watchdog Status (0x440/2)";
            // 
            // radioButton_STADDESC
            // 
            this.radioButton_STADDESC.Location = new System.Drawing.Point(20, 26);
            this.radioButton_STADDESC.Name = "radioButton_STADDESC";
            this.radioButton_STADDESC.Size = new System.Drawing.Size(244, 20);
            this.radioButton_STADDESC.TabIndex = 3;
            this.radioButton_STADDESC.Text = "Station Address/ESC Type(0x0/10)";
            // 
            // radioButton_ALCNTRL
            // 
            this.radioButton_ALCNTRL.Location = new System.Drawing.Point(20, 95);
            this.radioButton_ALCNTRL.Name = "radioButton_ALCNTRL";
            this.radioButton_ALCNTRL.Size = new System.Drawing.Size(244, 20);
            this.radioButton_ALCNTRL.TabIndex = 2;
            this.radioButton_ALCNTRL.Text = "AL Control/Status (0x120/11)";
            // 
            // nctButton_PanelClose
            // 
            this.nctButton_PanelClose.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PanelClose.BorderRounded = true;
            this.nctButton_PanelClose.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_PanelClose.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_PanelClose.CaptureFocus = true;
            this.nctButton_PanelClose.EnableBeepByDown = false;
            this.nctButton_PanelClose.EnableStay = false;
            this.nctButton_PanelClose.GlyphImage = null;
            this.nctButton_PanelClose.ImageChangeClick = true;
            this.nctButton_PanelClose.ImageChecked = false;
            this.nctButton_PanelClose.ImageFromTwoBitmap = false;
            this.nctButton_PanelClose.ImageMiddle = false;
            this.nctButton_PanelClose.ImageNextText = false;
            this.nctButton_PanelClose.ImageTransparent = false;
            this.nctButton_PanelClose.ImageZoomFit = false;
            this.nctButton_PanelClose.Inactiv = false;
            this.nctButton_PanelClose.InactivVisible = false;
            this.nctButton_PanelClose.Location = new System.Drawing.Point(141, 360);
            this.nctButton_PanelClose.Multiline = false;
            this.nctButton_PanelClose.Name = "nctButton_PanelClose";
            this.nctButton_PanelClose.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PanelClose.Size = new System.Drawing.Size(110, 30);
            this.nctButton_PanelClose.TabIndex = 1;
            this.nctButton_PanelClose.Text = "Close";
            this.nctButton_PanelClose.VisibleFocus = true;
            this.nctButton_PanelClose.Click += new System.EventHandler(this.nctButton_PanelClose_Click);
            // 
            // nctButton_PanelOk
            // 
            this.nctButton_PanelOk.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PanelOk.BorderRounded = true;
            this.nctButton_PanelOk.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_PanelOk.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_PanelOk.CaptureFocus = true;
            this.nctButton_PanelOk.EnableBeepByDown = false;
            this.nctButton_PanelOk.EnableStay = false;
            this.nctButton_PanelOk.GlyphImage = null;
            this.nctButton_PanelOk.ImageChangeClick = true;
            this.nctButton_PanelOk.ImageChecked = false;
            this.nctButton_PanelOk.ImageFromTwoBitmap = false;
            this.nctButton_PanelOk.ImageMiddle = false;
            this.nctButton_PanelOk.ImageNextText = false;
            this.nctButton_PanelOk.ImageTransparent = false;
            this.nctButton_PanelOk.ImageZoomFit = false;
            this.nctButton_PanelOk.Inactiv = false;
            this.nctButton_PanelOk.InactivVisible = false;
            this.nctButton_PanelOk.Location = new System.Drawing.Point(17, 360);
            this.nctButton_PanelOk.Multiline = false;
            this.nctButton_PanelOk.Name = "nctButton_PanelOk";
            this.nctButton_PanelOk.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PanelOk.Size = new System.Drawing.Size(110, 30);
            this.nctButton_PanelOk.TabIndex = 0;
            this.nctButton_PanelOk.Text = "Ok";
            this.nctButton_PanelOk.VisibleFocus = true;
            this.nctButton_PanelOk.Click += new System.EventHandler(this.nctButton_PanelOk_Click);
            // 
            // nctButton_HexEditor
            // 
            this.nctButton_HexEditor.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_HexEditor.BorderRounded = true;
            this.nctButton_HexEditor.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_HexEditor.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_HexEditor.CaptureFocus = true;
            this.nctButton_HexEditor.EnableBeepByDown = false;
            this.nctButton_HexEditor.EnableStay = false;
            this.nctButton_HexEditor.GlyphImage = null;
            this.nctButton_HexEditor.ImageChangeClick = true;
            this.nctButton_HexEditor.ImageChecked = false;
            this.nctButton_HexEditor.ImageFromTwoBitmap = false;
            this.nctButton_HexEditor.ImageMiddle = false;
            this.nctButton_HexEditor.ImageNextText = false;
            this.nctButton_HexEditor.ImageTransparent = false;
            this.nctButton_HexEditor.ImageZoomFit = false;
            this.nctButton_HexEditor.Inactiv = false;
            this.nctButton_HexEditor.InactivVisible = false;
            this.nctButton_HexEditor.Location = new System.Drawing.Point(362, 77);
            this.nctButton_HexEditor.Multiline = false;
            this.nctButton_HexEditor.Name = "nctButton_HexEditor";
            this.nctButton_HexEditor.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_HexEditor.Size = new System.Drawing.Size(85, 30);
            this.nctButton_HexEditor.TabIndex = 61;
            this.nctButton_HexEditor.Text = "Hex Editor";
            this.nctButton_HexEditor.VisibleFocus = true;
            this.nctButton_HexEditor.Click += new System.EventHandler(this.nctButton_HexEditor_Click);
            // 
            // nctButton_ShowESCRegs
            // 
            this.nctButton_ShowESCRegs.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ShowESCRegs.BorderRounded = true;
            this.nctButton_ShowESCRegs.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ShowESCRegs.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ShowESCRegs.CaptureFocus = true;
            this.nctButton_ShowESCRegs.EnableBeepByDown = false;
            this.nctButton_ShowESCRegs.EnableStay = false;
            this.nctButton_ShowESCRegs.GlyphImage = null;
            this.nctButton_ShowESCRegs.ImageChangeClick = true;
            this.nctButton_ShowESCRegs.ImageChecked = false;
            this.nctButton_ShowESCRegs.ImageFromTwoBitmap = false;
            this.nctButton_ShowESCRegs.ImageMiddle = false;
            this.nctButton_ShowESCRegs.ImageNextText = false;
            this.nctButton_ShowESCRegs.ImageTransparent = false;
            this.nctButton_ShowESCRegs.ImageZoomFit = false;
            this.nctButton_ShowESCRegs.Inactiv = false;
            this.nctButton_ShowESCRegs.InactivVisible = false;
            this.nctButton_ShowESCRegs.Location = new System.Drawing.Point(6, 76);
            this.nctButton_ShowESCRegs.Multiline = false;
            this.nctButton_ShowESCRegs.Name = "nctButton_ShowESCRegs";
            this.nctButton_ShowESCRegs.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ShowESCRegs.Size = new System.Drawing.Size(85, 30);
            this.nctButton_ShowESCRegs.TabIndex = 55;
            this.nctButton_ShowESCRegs.Text = "Registers";
            this.nctButton_ShowESCRegs.VisibleFocus = true;
            this.nctButton_ShowESCRegs.Click += new System.EventHandler(this.nctButton_ShowESCRegs_Click);
            // 
            // tBMWriteData
            // 
            this.tBMWriteData.AllEnabled = true;
            this.tBMWriteData.AutoBackColor = false;
            this.tBMWriteData.LimitValEnable = false;
            this.tBMWriteData.Location = new System.Drawing.Point(461, 44);
            this.tBMWriteData.MaxLength = 20;
            this.tBMWriteData.MaxVal = 0;
            this.tBMWriteData.MinVal = 0;
            this.tBMWriteData.Name = "tBMWriteData";
            this.tBMWriteData.Size = new System.Drawing.Size(85, 20);
            this.tBMWriteData.TabIndex = 39;
            this.tBMWriteData.VisibleDecimal = true;
            this.tBMWriteData.VisibleHashMark = false;
            this.tBMWriteData.VisibleIncrement = false;
            this.tBMWriteData.VisibleNegative = true;
            // 
            // tBMWriteAddress
            // 
            this.tBMWriteAddress.AllEnabled = true;
            this.tBMWriteAddress.AutoBackColor = false;
            this.tBMWriteAddress.LimitValEnable = false;
            this.tBMWriteAddress.Location = new System.Drawing.Point(461, 10);
            this.tBMWriteAddress.MaxLength = 4;
            this.tBMWriteAddress.MaxVal = 0;
            this.tBMWriteAddress.MinVal = 0;
            this.tBMWriteAddress.Name = "tBMWriteAddress";
            this.tBMWriteAddress.Size = new System.Drawing.Size(85, 20);
            this.tBMWriteAddress.TabIndex = 38;
            this.tBMWriteAddress.VisibleDecimal = true;
            this.tBMWriteAddress.VisibleHashMark = false;
            this.tBMWriteAddress.VisibleIncrement = false;
            this.tBMWriteAddress.VisibleNegative = true;
            this.tBMWriteAddress.TextChanged += new System.EventHandler(this.numericTextBox_WriteAddress_TextChanged);
            // 
            // nctButton_Write
            // 
            this.nctButton_Write.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Write.BorderRounded = true;
            this.nctButton_Write.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Write.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Write.CaptureFocus = true;
            this.nctButton_Write.EnableBeepByDown = false;
            this.nctButton_Write.EnableStay = false;
            this.nctButton_Write.GlyphImage = null;
            this.nctButton_Write.ImageChangeClick = true;
            this.nctButton_Write.ImageChecked = false;
            this.nctButton_Write.ImageFromTwoBitmap = false;
            this.nctButton_Write.ImageMiddle = false;
            this.nctButton_Write.ImageNextText = false;
            this.nctButton_Write.ImageTransparent = false;
            this.nctButton_Write.ImageZoomFit = false;
            this.nctButton_Write.Inactiv = false;
            this.nctButton_Write.InactivVisible = false;
            this.nctButton_Write.Location = new System.Drawing.Point(461, 77);
            this.nctButton_Write.Multiline = false;
            this.nctButton_Write.Name = "nctButton_Write";
            this.nctButton_Write.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Write.Size = new System.Drawing.Size(85, 30);
            this.nctButton_Write.TabIndex = 26;
            this.nctButton_Write.Text = "Write";
            this.nctButton_Write.VisibleFocus = true;
            this.nctButton_Write.Click += new System.EventHandler(this.nctButton_Write_Click);
            // 
            // dataListVMem
            // 
            this.dataListVMem.BackColor = System.Drawing.SystemColors.Window;
            this.dataListVMem.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListVMem.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListVMem.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListVMem.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListVMem.CaptionText = "";
            this.dataListVMem.CaptionTextUnit = "";
            this.dataListVMem.CaptionVisible = true;
            this.dataListVMem.CurrentRowIndex = -1;
            this.dataListVMem.DataSource = null;
            this.dataListVMem.DataSourceIDIndexToFixText = 0;
            this.dataListVMem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataListVMem.EnabledThickColumn = false;
            this.dataListVMem.EnabledThickFrame = false;
            this.dataListVMem.EnableRowGoto = false;
            this.dataListVMem.EnterToNext = true;
            this.dataListVMem.Location = new System.Drawing.Point(0, 0);
            this.dataListVMem.Name = "dataListVMem";
            this.dataListVMem.ReadOnly = false;
            this.dataListVMem.RowGotoText = "";
            this.dataListVMem.RowHeadersCommon = 0;
            this.dataListVMem.RowHeadersImageVisible = false;
            this.dataListVMem.RowHeadersText = "";
            this.dataListVMem.RowHeadersTextMax = "";
            this.dataListVMem.RowHeadersVisible = true;
            this.dataListVMem.SearchNextNoLabel = false;
            this.dataListVMem.SelectFullRow = false;
            this.dataListVMem.SelectFullRowSameColor = false;
            this.dataListVMem.Size = new System.Drawing.Size(670, 239);
            this.dataListVMem.TabIndex = 2;
            // 
            // dataListVRegDetails
            // 
            this.dataListVRegDetails.BackColor = System.Drawing.SystemColors.Window;
            this.dataListVRegDetails.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dataListVRegDetails.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataListVRegDetails.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataListVRegDetails.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dataListVRegDetails.CaptionText = "";
            this.dataListVRegDetails.CaptionTextUnit = "";
            this.dataListVRegDetails.CaptionVisible = true;
            this.dataListVRegDetails.CurrentRowIndex = -1;
            this.dataListVRegDetails.DataSource = null;
            this.dataListVRegDetails.DataSourceIDIndexToFixText = 0;
            this.dataListVRegDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataListVRegDetails.EnabledThickColumn = false;
            this.dataListVRegDetails.EnabledThickFrame = false;
            this.dataListVRegDetails.EnableRowGoto = false;
            this.dataListVRegDetails.EnterToNext = true;
            this.dataListVRegDetails.Location = new System.Drawing.Point(0, 0);
            this.dataListVRegDetails.Name = "dataListVRegDetails";
            this.dataListVRegDetails.ReadOnly = false;
            this.dataListVRegDetails.RowGotoText = "";
            this.dataListVRegDetails.RowHeadersCommon = 0;
            this.dataListVRegDetails.RowHeadersImageVisible = false;
            this.dataListVRegDetails.RowHeadersText = "";
            this.dataListVRegDetails.RowHeadersTextMax = "";
            this.dataListVRegDetails.RowHeadersVisible = true;
            this.dataListVRegDetails.SearchNextNoLabel = false;
            this.dataListVRegDetails.SelectFullRow = false;
            this.dataListVRegDetails.SelectFullRowSameColor = false;
            this.dataListVRegDetails.Size = new System.Drawing.Size(670, 184);
            this.dataListVRegDetails.TabIndex = 0;
            // 
            // nctButton_Update
            // 
            this.nctButton_Update.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Update.BorderRounded = true;
            this.nctButton_Update.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Update.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_Update.CaptureFocus = true;
            this.nctButton_Update.EnableBeepByDown = false;
            this.nctButton_Update.EnableStay = false;
            this.nctButton_Update.GlyphImage = null;
            this.nctButton_Update.ImageChangeClick = true;
            this.nctButton_Update.ImageChecked = false;
            this.nctButton_Update.ImageFromTwoBitmap = false;
            this.nctButton_Update.ImageMiddle = false;
            this.nctButton_Update.ImageNextText = false;
            this.nctButton_Update.ImageTransparent = false;
            this.nctButton_Update.ImageZoomFit = false;
            this.nctButton_Update.Inactiv = false;
            this.nctButton_Update.InactivVisible = false;
            this.nctButton_Update.Location = new System.Drawing.Point(104, 76);
            this.nctButton_Update.Multiline = false;
            this.nctButton_Update.Name = "nctButton_Update";
            this.nctButton_Update.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Update.Size = new System.Drawing.Size(85, 30);
            this.nctButton_Update.TabIndex = 23;
            this.nctButton_Update.Text = "Update";
            this.nctButton_Update.VisibleFocus = true;
            this.nctButton_Update.Click += new System.EventHandler(this.bUpdate_Click);
            // 
            // tBMLen
            // 
            this.tBMLen.AllEnabled = false;
            this.tBMLen.AutoBackColor = false;
            this.tBMLen.LimitValEnable = false;
            this.tBMLen.Location = new System.Drawing.Point(105, 43);
            this.tBMLen.MaxLength = 2;
            this.tBMLen.MaxVal = 0;
            this.tBMLen.MinVal = 0;
            this.tBMLen.Name = "tBMLen";
            this.tBMLen.Size = new System.Drawing.Size(84, 20);
            this.tBMLen.TabIndex = 17;
            this.tBMLen.Text = "1";
            this.tBMLen.VisibleDecimal = true;
            this.tBMLen.VisibleHashMark = false;
            this.tBMLen.VisibleIncrement = false;
            this.tBMLen.VisibleNegative = true;
            this.tBMLen.TextChanged += new System.EventHandler(this.tBMLen_TextChanged);
            // 
            // tBMAddr
            // 
            this.tBMAddr.AllEnabled = true;
            this.tBMAddr.AutoBackColor = false;
            this.tBMAddr.LimitValEnable = false;
            this.tBMAddr.Location = new System.Drawing.Point(105, 10);
            this.tBMAddr.MaxLength = 6;
            this.tBMAddr.MaxVal = 0;
            this.tBMAddr.MinVal = 0;
            this.tBMAddr.Name = "tBMAddr";
            this.tBMAddr.Size = new System.Drawing.Size(84, 20);
            this.tBMAddr.TabIndex = 16;
            this.tBMAddr.Text = "0";
            this.tBMAddr.VisibleDecimal = true;
            this.tBMAddr.VisibleHashMark = false;
            this.tBMAddr.VisibleIncrement = false;
            this.tBMAddr.VisibleNegative = true;
            this.tBMAddr.TextChanged += new System.EventHandler(this.tBMAddr_TextChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 112);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(528, 12);
            this.splitter1.TabIndex = 0;
            this.splitter1.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 113);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataListVMem);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataListVRegDetails);
            this.splitContainer1.Size = new System.Drawing.Size(670, 438);
            this.splitContainer1.SplitterDistance = 239;
            this.splitContainer1.SplitterWidth = 15;
            this.splitContainer1.TabIndex = 62;
            // 
            // EcatMemoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.nctPanel_ESCRegs);
            this.Controls.Add(this.nctButton_HexEditor);
            this.Controls.Add(this.nctButton_ShowESCRegs);
            this.Controls.Add(this.chBRoundAddressEven);
            this.Controls.Add(this.chBWriteEnable);
            this.Controls.Add(this.labelWriteData);
            this.Controls.Add(this.labelWriteAddr);
            this.Controls.Add(this.tBMWriteData);
            this.Controls.Add(this.tBMWriteAddress);
            this.Controls.Add(this.nctButton_Write);
            this.Controls.Add(this.nctButton_Update);
            this.Controls.Add(this.chBPhyRead);
            this.Controls.Add(this.chBAutoUpdate);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.labelAddr);
            this.Controls.Add(this.tBMLen);
            this.Controls.Add(this.tBMAddr);
            this.Controls.Add(this.splitContainer1);
            this.Name = "EcatMemoryView";
            this.Size = new System.Drawing.Size(670, 551);
            this.nctPanel_ESCRegs.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
