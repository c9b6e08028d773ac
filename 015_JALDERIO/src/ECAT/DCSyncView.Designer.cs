namespace JALDERIO.ECAT
{
    partial class DCSyncView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.checkBox_Sync0Enabled = new System.Windows.Forms.CheckBox();
            this.checkBox_Sync1Enabled = new System.Windows.Forms.CheckBox();
            this.nctPanel_DCOpMode = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabelOpMode = new TelmeDor.VELRETORLabel();
            this.comboBoxOpMode = new System.Windows.Forms.ComboBox();
            this.checkBox_DCSyncUsed = new System.Windows.Forms.CheckBox();
            this.nctPanel_SYNC0 = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabelFtrShT0 = new TelmeDor.VELRETORLabel();
            this.numTextB_ShiftFactor0 = new TelmeDor.NumericTextBox();
            this.nctLabelShiftT0 = new TelmeDor.VELRETORLabel();
            this.numTextB_ShiftT0 = new TelmeDor.NumericTextBox();
            this.nctLabelFactorT0 = new TelmeDor.VELRETORLabel();
            this.numTextB_CycFactor0 = new TelmeDor.NumericTextBox();
            this.nctLabelCycleT0 = new TelmeDor.VELRETORLabel();
            this.numTextB_CycT0 = new TelmeDor.NumericTextBox();
            this.nctPanel_SYNC1 = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabelFtrShT1 = new TelmeDor.VELRETORLabel();
            this.nctLabelShiftT1 = new TelmeDor.VELRETORLabel();
            this.nctLabelFactorT1 = new TelmeDor.VELRETORLabel();
            this.nctLabelCycleT1 = new TelmeDor.VELRETORLabel();
            this.numTextB_ShiftFactor1 = new TelmeDor.NumericTextBox();
            this.numTextB_ShiftT1 = new TelmeDor.NumericTextBox();
            this.numTextB_CycFactor1 = new TelmeDor.NumericTextBox();
            this.numTextB_CycT1 = new TelmeDor.NumericTextBox();
            this.nctLabel_ActivateReg = new TelmeDor.VELRETORLabel();
            this.nctPanel_AssignActReg = new TelmeDor.VELRETORPanel(this.components);
            this.numTextBox_AssignActReg = new TelmeDor.NumericTextBox();
            this.nctPanel_DCDetails = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_PDIControlLatch1 = new System.Windows.Forms.CheckBox();
            this.checkBox_SyncHwEnabled = new System.Windows.Forms.CheckBox();
            this.checkBox_PDIControlLatch0 = new System.Windows.Forms.CheckBox();
            this.checkBox_DcUnitEnabled = new System.Windows.Forms.CheckBox();
            this.checkBox_PDIControlSync = new System.Windows.Forms.CheckBox();
            this.nctPanel_CalculatedTimes = new TelmeDor.VELRETORPanel(this.components);
            this.numTextB_ShiftSYNC1 = new TelmeDor.NumericTextBox();
            this.nctLabel_ShiftSYNC1 = new TelmeDor.VELRETORLabel();
            this.numTextB_CycleSYNC1 = new TelmeDor.NumericTextBox();
            this.nctLabel_CycleSYNC1 = new TelmeDor.VELRETORLabel();
            this.numTextB_ShiftSYNC0 = new TelmeDor.NumericTextBox();
            this.nctLabel_ShiftSYNC0 = new TelmeDor.VELRETORLabel();
            this.numTextB_CycleSYNC0 = new TelmeDor.NumericTextBox();
            this.nctLabel_CycleSYNC0 = new TelmeDor.VELRETORLabel();
            this.numTextB_EcatCycleTime = new TelmeDor.NumericTextBox();
            this.nctLabel_EcatCycleTime = new TelmeDor.VELRETORLabel();
            this.checkBox_EcatLatch = new System.Windows.Forms.CheckBox();
            this.nctPanel_DCAdvanced = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_PDILatch = new System.Windows.Forms.CheckBox();
            this.nctLabel_DCDetails = new TelmeDor.VELRETORLabel();
            this.nctLabel_DCAdvanced = new TelmeDor.VELRETORLabel();
            this.nctPanel_DCFeatures = new TelmeDor.VELRETORPanel(this.components);
            this.checkBox_TimeLoopOnly = new System.Windows.Forms.CheckBox();
            this.checkBox_PotRefClock = new System.Windows.Forms.CheckBox();
            this.checkBox_ExtRefClock = new System.Windows.Forms.CheckBox();
            this.checkBox_Unknown64Bit = new System.Windows.Forms.CheckBox();
            this.checkBox_UnknownFRMW = new System.Windows.Forms.CheckBox();
            this.nctLabel_DCFeatures = new TelmeDor.VELRETORLabel();
            this.nctPanel_SyncLatchConfig = new TelmeDor.VELRETORPanel(this.components);
            this.nctPanel_PulseLength = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabel_PulseLength = new TelmeDor.VELRETORLabel();
            this.numTextBox_PulseLEngth = new TelmeDor.NumericTextBox();
            this.nctPanel_EventMapping = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabel_EventMap1 = new TelmeDor.VELRETORLabel();
            this.nctLabel_EventMap0 = new TelmeDor.VELRETORLabel();
            this.nctLabel_EventMap = new TelmeDor.VELRETORLabel();
            this.nctLabel_SyncLach = new TelmeDor.VELRETORLabel();
            this.nctLabel_OutDrvPol = new TelmeDor.VELRETORLabel();
            this.nctPanel_SyncLatch = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabel_SyncLach1 = new TelmeDor.VELRETORLabel();
            this.nctLabel_SyncLach0 = new TelmeDor.VELRETORLabel();
            this.nctLabel_DcPowerSave = new TelmeDor.VELRETORLabel();
            this.nctPanel_OutDrvPol = new TelmeDor.VELRETORPanel(this.components);
            this.nctPanel_OutDrvPol1 = new TelmeDor.VELRETORPanel(this.components);
            this.radioButton_Sync1_OSAH = new System.Windows.Forms.RadioButton();
            this.radioButton_Sync1_PPAH = new System.Windows.Forms.RadioButton();
            this.radioButton_Sync1_ODAL = new System.Windows.Forms.RadioButton();
            this.radioButton_Sync1_PPAL = new System.Windows.Forms.RadioButton();
            this.nctPanel_OutDrvPol0 = new TelmeDor.VELRETORPanel(this.components);
            this.radioButton_Sync0_OSAH = new System.Windows.Forms.RadioButton();
            this.radioButton_Sync0_PPAH = new System.Windows.Forms.RadioButton();
            this.radioButton_Sync0_ODAL = new System.Windows.Forms.RadioButton();
            this.radioButton_Sync0_PPAL = new System.Windows.Forms.RadioButton();
            this.nctLabel_OutDrvPol1 = new TelmeDor.VELRETORLabel();
            this.nctLabel_OutDrvPol0 = new TelmeDor.VELRETORLabel();
            this.nctPanel_DcPowerSave = new TelmeDor.VELRETORPanel(this.components);
            this.nctLabel_DcPowerSaveI = new TelmeDor.VELRETORLabel();
            this.nctLabel_DcPowerSaveO = new TelmeDor.VELRETORLabel();
            this.nctPanel_DcPowerSave1 = new TelmeDor.VELRETORPanel(this.components);
            this.radioButton_DCSyncInDisa = new System.Windows.Forms.RadioButton();
            this.radioButton_DCSyncInEna = new System.Windows.Forms.RadioButton();
            this.nctPanel_DcPowerSave0 = new TelmeDor.VELRETORPanel(this.components);
            this.radioButton_DCSyncOutDisa = new System.Windows.Forms.RadioButton();
            this.radioButton_DCSyncOutEna = new System.Windows.Forms.RadioButton();
            this.nctLabel_SyncLatchConfig = new TelmeDor.VELRETORLabel();
            this.nctButton_ShowSettings = new TelmeDor.VELRETORButton();
            this.nctButton_ShowDetails = new TelmeDor.VELRETORButton();
            this.nctPanel_DCOpMode.SuspendLayout();
            this.nctPanel_SYNC0.SuspendLayout();
            this.nctPanel_SYNC1.SuspendLayout();
            this.nctPanel_AssignActReg.SuspendLayout();
            this.nctPanel_DCDetails.SuspendLayout();
            this.nctPanel_CalculatedTimes.SuspendLayout();
            this.nctPanel_DCAdvanced.SuspendLayout();
            this.nctPanel_DCFeatures.SuspendLayout();
            this.nctPanel_SyncLatchConfig.SuspendLayout();
            this.nctPanel_PulseLength.SuspendLayout();
            this.nctPanel_EventMapping.SuspendLayout();
            this.nctPanel_SyncLatch.SuspendLayout();
            this.nctPanel_OutDrvPol.SuspendLayout();
            this.nctPanel_OutDrvPol1.SuspendLayout();
            this.nctPanel_OutDrvPol0.SuspendLayout();
            this.nctPanel_DcPowerSave.SuspendLayout();
            this.nctPanel_DcPowerSave1.SuspendLayout();
            this.nctPanel_DcPowerSave0.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBox_Sync0Enabled
            // 
            this.checkBox_Sync0Enabled.Location = new System.Drawing.Point(11, 30);
            this.checkBox_Sync0Enabled.Name = "checkBox_Sync0Enabled";
            this.checkBox_Sync0Enabled.Size = new System.Drawing.Size(192, 20);
            this.checkBox_Sync0Enabled.TabIndex = 2;
            this.checkBox_Sync0Enabled.Text = "SYNC0 generation";
            this.checkBox_Sync0Enabled.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
            // 
            // checkBox_Sync1Enabled
            // 
            this.checkBox_Sync1Enabled.Location = new System.Drawing.Point(214, 30);
            this.checkBox_Sync1Enabled.Name = "checkBox_Sync1Enabled";
            this.checkBox_Sync1Enabled.Size = new System.Drawing.Size(177, 20);
            this.checkBox_Sync1Enabled.TabIndex = 3;
            this.checkBox_Sync1Enabled.Text = "SYNC1 generation";
            this.checkBox_Sync1Enabled.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
            // 
            // nctPanel_DCOpMode
            // 
            this.nctPanel_DCOpMode.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DCOpMode.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_DCOpMode.Controls.Add(this.nctLabelOpMode);
            this.nctPanel_DCOpMode.Controls.Add(this.comboBoxOpMode);
            this.nctPanel_DCOpMode.Location = new System.Drawing.Point(4, 28);
            this.nctPanel_DCOpMode.Name = "nctPanel_DCOpMode";
            this.nctPanel_DCOpMode.Size = new System.Drawing.Size(416, 68);
            this.nctPanel_DCOpMode.TabIndex = 12;
            // 
            // nctLabelOpMode
            // 
            this.nctLabelOpMode.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelOpMode.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelOpMode.Location = new System.Drawing.Point(3, 3);
            this.nctLabelOpMode.MultiLine = false;
            this.nctLabelOpMode.Name = "nctLabelOpMode";
            this.nctLabelOpMode.ScrollEnable = false;
            this.nctLabelOpMode.Size = new System.Drawing.Size(181, 16);
            this.nctLabelOpMode.TabIndex = 3;
            this.nctLabelOpMode.Text = "DC Operation Mode:";
            this.nctLabelOpMode.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelOpMode.TextImage = null;
            this.nctLabelOpMode.TextMarquee = false;
            this.nctLabelOpMode.VisibleAllText = true;
            // 
            // comboBoxOpMode
            // 
            this.comboBoxOpMode.Location = new System.Drawing.Point(18, 23);
            this.comboBoxOpMode.Name = "comboBoxOpMode";
            this.comboBoxOpMode.Size = new System.Drawing.Size(380, 21);
            this.comboBoxOpMode.TabIndex = 2;
            this.comboBoxOpMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxOpMode_SelectedIndexChanged);
            // 
            // checkBox_DCSyncUsed
            // 
            this.checkBox_DCSyncUsed.Location = new System.Drawing.Point(12, 5);
            this.checkBox_DCSyncUsed.Name = "checkBox_DCSyncUsed";
            this.checkBox_DCSyncUsed.Size = new System.Drawing.Size(174, 20);
            this.checkBox_DCSyncUsed.TabIndex = 6;
            this.checkBox_DCSyncUsed.Text = "DC Sync used";
            this.checkBox_DCSyncUsed.CheckStateChanged += new System.EventHandler(this.checkBox_DCSyncUsed_CheckStateChanged);
            // 
            // nctPanel_SYNC0
            // 
            this.nctPanel_SYNC0.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_SYNC0.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_SYNC0.Controls.Add(this.nctLabelFtrShT0);
            this.nctPanel_SYNC0.Controls.Add(this.numTextB_ShiftFactor0);
            this.nctPanel_SYNC0.Controls.Add(this.nctLabelShiftT0);
            this.nctPanel_SYNC0.Controls.Add(this.numTextB_ShiftT0);
            this.nctPanel_SYNC0.Controls.Add(this.nctLabelFactorT0);
            this.nctPanel_SYNC0.Controls.Add(this.numTextB_CycFactor0);
            this.nctPanel_SYNC0.Controls.Add(this.nctLabelCycleT0);
            this.nctPanel_SYNC0.Controls.Add(this.numTextB_CycT0);
            this.nctPanel_SYNC0.Location = new System.Drawing.Point(9, 52);
            this.nctPanel_SYNC0.Name = "nctPanel_SYNC0";
            this.nctPanel_SYNC0.Size = new System.Drawing.Size(197, 112);
            this.nctPanel_SYNC0.TabIndex = 9;
            // 
            // nctLabelFtrShT0
            // 
            this.nctLabelFtrShT0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelFtrShT0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelFtrShT0.Location = new System.Drawing.Point(7, 84);
            this.nctLabelFtrShT0.MultiLine = false;
            this.nctLabelFtrShT0.Name = "nctLabelFtrShT0";
            this.nctLabelFtrShT0.ScrollEnable = false;
            this.nctLabelFtrShT0.Size = new System.Drawing.Size(86, 22);
            this.nctLabelFtrShT0.TabIndex = 13;
            this.nctLabelFtrShT0.Text = "Shift Factor 0:";
            this.nctLabelFtrShT0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelFtrShT0.TextImage = null;
            this.nctLabelFtrShT0.TextMarquee = false;
            this.nctLabelFtrShT0.VisibleAllText = true;
            // 
            // numTextB_ShiftFactor0
            // 
            this.numTextB_ShiftFactor0.AllEnabled = true;
            this.numTextB_ShiftFactor0.AutoBackColor = false;
            this.numTextB_ShiftFactor0.LimitValEnable = false;
            this.numTextB_ShiftFactor0.Location = new System.Drawing.Point(99, 84);
            this.numTextB_ShiftFactor0.MaxVal = 0D;
            this.numTextB_ShiftFactor0.MinVal = 0D;
            this.numTextB_ShiftFactor0.Name = "numTextB_ShiftFactor0";
            this.numTextB_ShiftFactor0.Size = new System.Drawing.Size(85, 20);
            this.numTextB_ShiftFactor0.TabIndex = 9;
            this.numTextB_ShiftFactor0.VisibleDecimal = true;
            this.numTextB_ShiftFactor0.VisibleHashMark = false;
            this.numTextB_ShiftFactor0.VisibleIncrement = false;
            this.numTextB_ShiftFactor0.VisibleNegative = true;
            this.numTextB_ShiftFactor0.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // nctLabelShiftT0
            // 
            this.nctLabelShiftT0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelShiftT0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelShiftT0.Location = new System.Drawing.Point(7, 58);
            this.nctLabelShiftT0.MultiLine = false;
            this.nctLabelShiftT0.Name = "nctLabelShiftT0";
            this.nctLabelShiftT0.ScrollEnable = false;
            this.nctLabelShiftT0.Size = new System.Drawing.Size(86, 22);
            this.nctLabelShiftT0.TabIndex = 12;
            this.nctLabelShiftT0.Text = "Shift Time 0:";
            this.nctLabelShiftT0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelShiftT0.TextImage = null;
            this.nctLabelShiftT0.TextMarquee = false;
            this.nctLabelShiftT0.VisibleAllText = true;
            // 
            // numTextB_ShiftT0
            // 
            this.numTextB_ShiftT0.AllEnabled = true;
            this.numTextB_ShiftT0.AutoBackColor = false;
            this.numTextB_ShiftT0.LimitValEnable = false;
            this.numTextB_ShiftT0.Location = new System.Drawing.Point(99, 58);
            this.numTextB_ShiftT0.MaxVal = 0D;
            this.numTextB_ShiftT0.MinVal = 0D;
            this.numTextB_ShiftT0.Name = "numTextB_ShiftT0";
            this.numTextB_ShiftT0.Size = new System.Drawing.Size(85, 20);
            this.numTextB_ShiftT0.TabIndex = 8;
            this.numTextB_ShiftT0.VisibleDecimal = true;
            this.numTextB_ShiftT0.VisibleHashMark = false;
            this.numTextB_ShiftT0.VisibleIncrement = false;
            this.numTextB_ShiftT0.VisibleNegative = true;
            this.numTextB_ShiftT0.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // nctLabelFactorT0
            // 
            this.nctLabelFactorT0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelFactorT0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelFactorT0.Location = new System.Drawing.Point(7, 32);
            this.nctLabelFactorT0.MultiLine = false;
            this.nctLabelFactorT0.Name = "nctLabelFactorT0";
            this.nctLabelFactorT0.ScrollEnable = false;
            this.nctLabelFactorT0.Size = new System.Drawing.Size(86, 22);
            this.nctLabelFactorT0.TabIndex = 11;
            this.nctLabelFactorT0.Text = "Cycle Factor 0:";
            this.nctLabelFactorT0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelFactorT0.TextImage = null;
            this.nctLabelFactorT0.TextMarquee = false;
            this.nctLabelFactorT0.VisibleAllText = true;
            // 
            // numTextB_CycFactor0
            // 
            this.numTextB_CycFactor0.AllEnabled = true;
            this.numTextB_CycFactor0.AutoBackColor = false;
            this.numTextB_CycFactor0.LimitValEnable = false;
            this.numTextB_CycFactor0.Location = new System.Drawing.Point(99, 32);
            this.numTextB_CycFactor0.MaxVal = 0D;
            this.numTextB_CycFactor0.MinVal = 0D;
            this.numTextB_CycFactor0.Name = "numTextB_CycFactor0";
            this.numTextB_CycFactor0.Size = new System.Drawing.Size(85, 20);
            this.numTextB_CycFactor0.TabIndex = 5;
            this.numTextB_CycFactor0.Text = "0xAAAAAAAA";
            this.numTextB_CycFactor0.VisibleDecimal = true;
            this.numTextB_CycFactor0.VisibleHashMark = false;
            this.numTextB_CycFactor0.VisibleIncrement = false;
            this.numTextB_CycFactor0.VisibleNegative = true;
            this.numTextB_CycFactor0.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // nctLabelCycleT0
            // 
            this.nctLabelCycleT0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelCycleT0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelCycleT0.Location = new System.Drawing.Point(7, 6);
            this.nctLabelCycleT0.MultiLine = false;
            this.nctLabelCycleT0.Name = "nctLabelCycleT0";
            this.nctLabelCycleT0.ScrollEnable = false;
            this.nctLabelCycleT0.Size = new System.Drawing.Size(86, 22);
            this.nctLabelCycleT0.TabIndex = 10;
            this.nctLabelCycleT0.Text = "Cycle Time 0:";
            this.nctLabelCycleT0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelCycleT0.TextImage = null;
            this.nctLabelCycleT0.TextMarquee = false;
            this.nctLabelCycleT0.VisibleAllText = true;
            // 
            // numTextB_CycT0
            // 
            this.numTextB_CycT0.AllEnabled = true;
            this.numTextB_CycT0.AutoBackColor = false;
            this.numTextB_CycT0.LimitValEnable = false;
            this.numTextB_CycT0.Location = new System.Drawing.Point(99, 6);
            this.numTextB_CycT0.MaxVal = 0D;
            this.numTextB_CycT0.MinVal = 0D;
            this.numTextB_CycT0.Name = "numTextB_CycT0";
            this.numTextB_CycT0.Size = new System.Drawing.Size(85, 20);
            this.numTextB_CycT0.TabIndex = 4;
            this.numTextB_CycT0.Text = "8888888888";
            this.numTextB_CycT0.VisibleDecimal = true;
            this.numTextB_CycT0.VisibleHashMark = false;
            this.numTextB_CycT0.VisibleIncrement = false;
            this.numTextB_CycT0.VisibleNegative = true;
            this.numTextB_CycT0.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // nctPanel_SYNC1
            // 
            this.nctPanel_SYNC1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_SYNC1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_SYNC1.Controls.Add(this.nctLabelFtrShT1);
            this.nctPanel_SYNC1.Controls.Add(this.nctLabelShiftT1);
            this.nctPanel_SYNC1.Controls.Add(this.nctLabelFactorT1);
            this.nctPanel_SYNC1.Controls.Add(this.nctLabelCycleT1);
            this.nctPanel_SYNC1.Controls.Add(this.numTextB_ShiftFactor1);
            this.nctPanel_SYNC1.Controls.Add(this.numTextB_ShiftT1);
            this.nctPanel_SYNC1.Controls.Add(this.numTextB_CycFactor1);
            this.nctPanel_SYNC1.Controls.Add(this.numTextB_CycT1);
            this.nctPanel_SYNC1.Location = new System.Drawing.Point(212, 52);
            this.nctPanel_SYNC1.Name = "nctPanel_SYNC1";
            this.nctPanel_SYNC1.Size = new System.Drawing.Size(196, 112);
            this.nctPanel_SYNC1.TabIndex = 7;
            // 
            // nctLabelFtrShT1
            // 
            this.nctLabelFtrShT1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelFtrShT1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelFtrShT1.Location = new System.Drawing.Point(7, 83);
            this.nctLabelFtrShT1.MultiLine = false;
            this.nctLabelFtrShT1.Name = "nctLabelFtrShT1";
            this.nctLabelFtrShT1.ScrollEnable = false;
            this.nctLabelFtrShT1.Size = new System.Drawing.Size(86, 22);
            this.nctLabelFtrShT1.TabIndex = 13;
            this.nctLabelFtrShT1.Text = "Shift Factor 1:";
            this.nctLabelFtrShT1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelFtrShT1.TextImage = null;
            this.nctLabelFtrShT1.TextMarquee = false;
            this.nctLabelFtrShT1.VisibleAllText = true;
            // 
            // nctLabelShiftT1
            // 
            this.nctLabelShiftT1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelShiftT1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelShiftT1.Location = new System.Drawing.Point(7, 57);
            this.nctLabelShiftT1.MultiLine = false;
            this.nctLabelShiftT1.Name = "nctLabelShiftT1";
            this.nctLabelShiftT1.ScrollEnable = false;
            this.nctLabelShiftT1.Size = new System.Drawing.Size(86, 22);
            this.nctLabelShiftT1.TabIndex = 12;
            this.nctLabelShiftT1.Text = "Shift Time 1:";
            this.nctLabelShiftT1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelShiftT1.TextImage = null;
            this.nctLabelShiftT1.TextMarquee = false;
            this.nctLabelShiftT1.VisibleAllText = true;
            // 
            // nctLabelFactorT1
            // 
            this.nctLabelFactorT1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelFactorT1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelFactorT1.Location = new System.Drawing.Point(7, 32);
            this.nctLabelFactorT1.MultiLine = false;
            this.nctLabelFactorT1.Name = "nctLabelFactorT1";
            this.nctLabelFactorT1.ScrollEnable = false;
            this.nctLabelFactorT1.Size = new System.Drawing.Size(86, 22);
            this.nctLabelFactorT1.TabIndex = 11;
            this.nctLabelFactorT1.Text = "Cycle Factor 1:";
            this.nctLabelFactorT1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelFactorT1.TextImage = null;
            this.nctLabelFactorT1.TextMarquee = false;
            this.nctLabelFactorT1.VisibleAllText = true;
            // 
            // nctLabelCycleT1
            // 
            this.nctLabelCycleT1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabelCycleT1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabelCycleT1.Location = new System.Drawing.Point(7, 6);
            this.nctLabelCycleT1.MultiLine = false;
            this.nctLabelCycleT1.Name = "nctLabelCycleT1";
            this.nctLabelCycleT1.ScrollEnable = false;
            this.nctLabelCycleT1.Size = new System.Drawing.Size(86, 22);
            this.nctLabelCycleT1.TabIndex = 10;
            this.nctLabelCycleT1.Text = "Cycle Time 1:";
            this.nctLabelCycleT1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabelCycleT1.TextImage = null;
            this.nctLabelCycleT1.TextMarquee = false;
            this.nctLabelCycleT1.VisibleAllText = true;
            // 
            // numTextB_ShiftFactor1
            // 
            this.numTextB_ShiftFactor1.AllEnabled = true;
            this.numTextB_ShiftFactor1.AutoBackColor = false;
            this.numTextB_ShiftFactor1.LimitValEnable = false;
            this.numTextB_ShiftFactor1.Location = new System.Drawing.Point(99, 84);
            this.numTextB_ShiftFactor1.MaxVal = 0D;
            this.numTextB_ShiftFactor1.MinVal = 0D;
            this.numTextB_ShiftFactor1.Name = "numTextB_ShiftFactor1";
            this.numTextB_ShiftFactor1.Size = new System.Drawing.Size(85, 20);
            this.numTextB_ShiftFactor1.TabIndex = 9;
            this.numTextB_ShiftFactor1.VisibleDecimal = true;
            this.numTextB_ShiftFactor1.VisibleHashMark = false;
            this.numTextB_ShiftFactor1.VisibleIncrement = false;
            this.numTextB_ShiftFactor1.VisibleNegative = true;
            this.numTextB_ShiftFactor1.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // numTextB_ShiftT1
            // 
            this.numTextB_ShiftT1.AllEnabled = true;
            this.numTextB_ShiftT1.AutoBackColor = false;
            this.numTextB_ShiftT1.LimitValEnable = false;
            this.numTextB_ShiftT1.Location = new System.Drawing.Point(99, 58);
            this.numTextB_ShiftT1.MaxVal = 0D;
            this.numTextB_ShiftT1.MinVal = 0D;
            this.numTextB_ShiftT1.Name = "numTextB_ShiftT1";
            this.numTextB_ShiftT1.Size = new System.Drawing.Size(85, 20);
            this.numTextB_ShiftT1.TabIndex = 8;
            this.numTextB_ShiftT1.VisibleDecimal = true;
            this.numTextB_ShiftT1.VisibleHashMark = false;
            this.numTextB_ShiftT1.VisibleIncrement = false;
            this.numTextB_ShiftT1.VisibleNegative = true;
            this.numTextB_ShiftT1.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // numTextB_CycFactor1
            // 
            this.numTextB_CycFactor1.AllEnabled = true;
            this.numTextB_CycFactor1.AutoBackColor = false;
            this.numTextB_CycFactor1.LimitValEnable = false;
            this.numTextB_CycFactor1.Location = new System.Drawing.Point(99, 32);
            this.numTextB_CycFactor1.MaxVal = 0D;
            this.numTextB_CycFactor1.MinVal = 0D;
            this.numTextB_CycFactor1.Name = "numTextB_CycFactor1";
            this.numTextB_CycFactor1.Size = new System.Drawing.Size(85, 20);
            this.numTextB_CycFactor1.TabIndex = 5;
            this.numTextB_CycFactor1.VisibleDecimal = true;
            this.numTextB_CycFactor1.VisibleHashMark = false;
            this.numTextB_CycFactor1.VisibleIncrement = false;
            this.numTextB_CycFactor1.VisibleNegative = true;
            this.numTextB_CycFactor1.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // numTextB_CycT1
            // 
            this.numTextB_CycT1.AllEnabled = true;
            this.numTextB_CycT1.AutoBackColor = false;
            this.numTextB_CycT1.LimitValEnable = false;
            this.numTextB_CycT1.Location = new System.Drawing.Point(99, 6);
            this.numTextB_CycT1.MaxVal = 0D;
            this.numTextB_CycT1.MinVal = 0D;
            this.numTextB_CycT1.Name = "numTextB_CycT1";
            this.numTextB_CycT1.Size = new System.Drawing.Size(85, 20);
            this.numTextB_CycT1.TabIndex = 4;
            this.numTextB_CycT1.VisibleDecimal = true;
            this.numTextB_CycT1.VisibleHashMark = false;
            this.numTextB_CycT1.VisibleIncrement = false;
            this.numTextB_CycT1.VisibleNegative = true;
            this.numTextB_CycT1.TextChanged += new System.EventHandler(this.numTextB_TextChanged);
            // 
            // nctLabel_ActivateReg
            // 
            this.nctLabel_ActivateReg.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ActivateReg.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ActivateReg.Location = new System.Drawing.Point(8, 6);
            this.nctLabel_ActivateReg.MultiLine = false;
            this.nctLabel_ActivateReg.Name = "nctLabel_ActivateReg";
            this.nctLabel_ActivateReg.ScrollEnable = false;
            this.nctLabel_ActivateReg.Size = new System.Drawing.Size(177, 22);
            this.nctLabel_ActivateReg.TabIndex = 12;
            this.nctLabel_ActivateReg.Text = "Assign Activate Register:";
            this.nctLabel_ActivateReg.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ActivateReg.TextImage = null;
            this.nctLabel_ActivateReg.TextMarquee = false;
            this.nctLabel_ActivateReg.VisibleAllText = true;
            // 
            // nctPanel_AssignActReg
            // 
            this.nctPanel_AssignActReg.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_AssignActReg.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_AssignActReg.Controls.Add(this.numTextBox_AssignActReg);
            this.nctPanel_AssignActReg.Controls.Add(this.nctLabel_ActivateReg);
            this.nctPanel_AssignActReg.Location = new System.Drawing.Point(8, 170);
            this.nctPanel_AssignActReg.Name = "nctPanel_AssignActReg";
            this.nctPanel_AssignActReg.Size = new System.Drawing.Size(399, 35);
            this.nctPanel_AssignActReg.TabIndex = 8;
            // 
            // numTextBox_AssignActReg
            // 
            this.numTextBox_AssignActReg.AllEnabled = true;
            this.numTextBox_AssignActReg.AutoBackColor = false;
            this.numTextBox_AssignActReg.LimitValEnable = false;
            this.numTextBox_AssignActReg.Location = new System.Drawing.Point(303, 6);
            this.numTextBox_AssignActReg.MaxVal = 0D;
            this.numTextBox_AssignActReg.MinVal = 0D;
            this.numTextBox_AssignActReg.Name = "numTextBox_AssignActReg";
            this.numTextBox_AssignActReg.Size = new System.Drawing.Size(85, 20);
            this.numTextBox_AssignActReg.TabIndex = 13;
            this.numTextBox_AssignActReg.VisibleDecimal = true;
            this.numTextBox_AssignActReg.VisibleHashMark = false;
            this.numTextBox_AssignActReg.VisibleIncrement = false;
            this.numTextBox_AssignActReg.VisibleNegative = true;
            this.numTextBox_AssignActReg.TextChanged += new System.EventHandler(this.numTextBox_AssignActReg_TextChanged);
            // 
            // nctPanel_DCDetails
            // 
            this.nctPanel_DCDetails.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DCDetails.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_PDIControlLatch1);
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_SyncHwEnabled);
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_PDIControlLatch0);
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_DcUnitEnabled);
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_PDIControlSync);
            this.nctPanel_DCDetails.Controls.Add(this.nctPanel_CalculatedTimes);
            this.nctPanel_DCDetails.Controls.Add(this.nctPanel_SYNC1);
            this.nctPanel_DCDetails.Controls.Add(this.nctPanel_AssignActReg);
            this.nctPanel_DCDetails.Controls.Add(this.nctPanel_SYNC0);
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_Sync0Enabled);
            this.nctPanel_DCDetails.Controls.Add(this.checkBox_Sync1Enabled);
            this.nctPanel_DCDetails.Location = new System.Drawing.Point(4, 126);
            this.nctPanel_DCDetails.Name = "nctPanel_DCDetails";
            this.nctPanel_DCDetails.Size = new System.Drawing.Size(416, 404);
            this.nctPanel_DCDetails.TabIndex = 14;
            // 
            // checkBox_PDIControlLatch1
            // 
            this.checkBox_PDIControlLatch1.Location = new System.Drawing.Point(11, 377);
            this.checkBox_PDIControlLatch1.Name = "checkBox_PDIControlLatch1";
            this.checkBox_PDIControlLatch1.Size = new System.Drawing.Size(192, 20);
            this.checkBox_PDIControlLatch1.TabIndex = 4;
            this.checkBox_PDIControlLatch1.Text = "Assign Latch Unit 1 to PDI";
            this.checkBox_PDIControlLatch1.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
            // 
            // checkBox_SyncHwEnabled
            // 
            this.checkBox_SyncHwEnabled.Location = new System.Drawing.Point(214, 7);
            this.checkBox_SyncHwEnabled.Name = "checkBox_SyncHwEnabled";
            this.checkBox_SyncHwEnabled.Size = new System.Drawing.Size(200, 20);
            this.checkBox_SyncHwEnabled.TabIndex = 5;
            this.checkBox_SyncHwEnabled.Text = "SYNC HW enable (0x141.2)";
            // 
            // checkBox_PDIControlLatch0
            // 
            this.checkBox_PDIControlLatch0.Location = new System.Drawing.Point(11, 355);
            this.checkBox_PDIControlLatch0.Name = "checkBox_PDIControlLatch0";
            this.checkBox_PDIControlLatch0.Size = new System.Drawing.Size(192, 20);
            this.checkBox_PDIControlLatch0.TabIndex = 1;
            this.checkBox_PDIControlLatch0.Text = "Assign Latch Unit 0 to PDI";
            this.checkBox_PDIControlLatch0.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
            // 
            // checkBox_DcUnitEnabled
            // 
            this.checkBox_DcUnitEnabled.Location = new System.Drawing.Point(11, 7);
            this.checkBox_DcUnitEnabled.Name = "checkBox_DcUnitEnabled";
            this.checkBox_DcUnitEnabled.Size = new System.Drawing.Size(192, 20);
            this.checkBox_DcUnitEnabled.TabIndex = 4;
            this.checkBox_DcUnitEnabled.Text = "SYNC out unit enabled";
            this.checkBox_DcUnitEnabled.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
            // 
            // checkBox_PDIControlSync
            // 
            this.checkBox_PDIControlSync.Location = new System.Drawing.Point(214, 355);
            this.checkBox_PDIControlSync.Name = "checkBox_PDIControlSync";
            this.checkBox_PDIControlSync.Size = new System.Drawing.Size(194, 20);
            this.checkBox_PDIControlSync.TabIndex = 0;
            this.checkBox_PDIControlSync.Text = "Assign SYNC Unit to PDI";
            this.checkBox_PDIControlSync.CheckStateChanged += new System.EventHandler(this.checkBox_CheckStateChanged);
            // 
            // nctPanel_CalculatedTimes
            // 
            this.nctPanel_CalculatedTimes.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_CalculatedTimes.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_CalculatedTimes.Controls.Add(this.numTextB_ShiftSYNC1);
            this.nctPanel_CalculatedTimes.Controls.Add(this.nctLabel_ShiftSYNC1);
            this.nctPanel_CalculatedTimes.Controls.Add(this.numTextB_CycleSYNC1);
            this.nctPanel_CalculatedTimes.Controls.Add(this.nctLabel_CycleSYNC1);
            this.nctPanel_CalculatedTimes.Controls.Add(this.numTextB_ShiftSYNC0);
            this.nctPanel_CalculatedTimes.Controls.Add(this.nctLabel_ShiftSYNC0);
            this.nctPanel_CalculatedTimes.Controls.Add(this.numTextB_CycleSYNC0);
            this.nctPanel_CalculatedTimes.Controls.Add(this.nctLabel_CycleSYNC0);
            this.nctPanel_CalculatedTimes.Controls.Add(this.numTextB_EcatCycleTime);
            this.nctPanel_CalculatedTimes.Controls.Add(this.nctLabel_EcatCycleTime);
            this.nctPanel_CalculatedTimes.Location = new System.Drawing.Point(8, 211);
            this.nctPanel_CalculatedTimes.Name = "nctPanel_CalculatedTimes";
            this.nctPanel_CalculatedTimes.Size = new System.Drawing.Size(399, 139);
            this.nctPanel_CalculatedTimes.TabIndex = 6;
            // 
            // numTextB_ShiftSYNC1
            // 
            this.numTextB_ShiftSYNC1.AllEnabled = true;
            this.numTextB_ShiftSYNC1.AutoBackColor = false;
            this.numTextB_ShiftSYNC1.LimitValEnable = false;
            this.numTextB_ShiftSYNC1.Location = new System.Drawing.Point(303, 110);
            this.numTextB_ShiftSYNC1.MaxVal = 0D;
            this.numTextB_ShiftSYNC1.MinVal = 0D;
            this.numTextB_ShiftSYNC1.Name = "numTextB_ShiftSYNC1";
            this.numTextB_ShiftSYNC1.Size = new System.Drawing.Size(85, 20);
            this.numTextB_ShiftSYNC1.TabIndex = 22;
            this.numTextB_ShiftSYNC1.VisibleDecimal = true;
            this.numTextB_ShiftSYNC1.VisibleHashMark = false;
            this.numTextB_ShiftSYNC1.VisibleIncrement = false;
            this.numTextB_ShiftSYNC1.VisibleNegative = true;
            // 
            // nctLabel_ShiftSYNC1
            // 
            this.nctLabel_ShiftSYNC1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ShiftSYNC1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ShiftSYNC1.Location = new System.Drawing.Point(6, 108);
            this.nctLabel_ShiftSYNC1.MultiLine = false;
            this.nctLabel_ShiftSYNC1.Name = "nctLabel_ShiftSYNC1";
            this.nctLabel_ShiftSYNC1.ScrollEnable = false;
            this.nctLabel_ShiftSYNC1.Size = new System.Drawing.Size(266, 22);
            this.nctLabel_ShiftSYNC1.TabIndex = 21;
            this.nctLabel_ShiftSYNC1.Text = "Shift of start time of SYNC1:";
            this.nctLabel_ShiftSYNC1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ShiftSYNC1.TextImage = null;
            this.nctLabel_ShiftSYNC1.TextMarquee = false;
            this.nctLabel_ShiftSYNC1.VisibleAllText = true;
            // 
            // numTextB_CycleSYNC1
            // 
            this.numTextB_CycleSYNC1.AllEnabled = true;
            this.numTextB_CycleSYNC1.AutoBackColor = false;
            this.numTextB_CycleSYNC1.LimitValEnable = false;
            this.numTextB_CycleSYNC1.Location = new System.Drawing.Point(303, 84);
            this.numTextB_CycleSYNC1.MaxVal = 0D;
            this.numTextB_CycleSYNC1.MinVal = 0D;
            this.numTextB_CycleSYNC1.Name = "numTextB_CycleSYNC1";
            this.numTextB_CycleSYNC1.Size = new System.Drawing.Size(85, 20);
            this.numTextB_CycleSYNC1.TabIndex = 20;
            this.numTextB_CycleSYNC1.VisibleDecimal = true;
            this.numTextB_CycleSYNC1.VisibleHashMark = false;
            this.numTextB_CycleSYNC1.VisibleIncrement = false;
            this.numTextB_CycleSYNC1.VisibleNegative = true;
            // 
            // nctLabel_CycleSYNC1
            // 
            this.nctLabel_CycleSYNC1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_CycleSYNC1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_CycleSYNC1.Location = new System.Drawing.Point(6, 82);
            this.nctLabel_CycleSYNC1.MultiLine = false;
            this.nctLabel_CycleSYNC1.Name = "nctLabel_CycleSYNC1";
            this.nctLabel_CycleSYNC1.ScrollEnable = false;
            this.nctLabel_CycleSYNC1.Size = new System.Drawing.Size(266, 22);
            this.nctLabel_CycleSYNC1.TabIndex = 19;
            this.nctLabel_CycleSYNC1.Text = "Cycle time of SYNC1 signal:";
            this.nctLabel_CycleSYNC1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_CycleSYNC1.TextImage = null;
            this.nctLabel_CycleSYNC1.TextMarquee = false;
            this.nctLabel_CycleSYNC1.VisibleAllText = true;
            // 
            // numTextB_ShiftSYNC0
            // 
            this.numTextB_ShiftSYNC0.AllEnabled = true;
            this.numTextB_ShiftSYNC0.AutoBackColor = false;
            this.numTextB_ShiftSYNC0.LimitValEnable = false;
            this.numTextB_ShiftSYNC0.Location = new System.Drawing.Point(303, 58);
            this.numTextB_ShiftSYNC0.MaxVal = 0D;
            this.numTextB_ShiftSYNC0.MinVal = 0D;
            this.numTextB_ShiftSYNC0.Name = "numTextB_ShiftSYNC0";
            this.numTextB_ShiftSYNC0.Size = new System.Drawing.Size(85, 20);
            this.numTextB_ShiftSYNC0.TabIndex = 18;
            this.numTextB_ShiftSYNC0.VisibleDecimal = true;
            this.numTextB_ShiftSYNC0.VisibleHashMark = false;
            this.numTextB_ShiftSYNC0.VisibleIncrement = false;
            this.numTextB_ShiftSYNC0.VisibleNegative = true;
            // 
            // nctLabel_ShiftSYNC0
            // 
            this.nctLabel_ShiftSYNC0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ShiftSYNC0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ShiftSYNC0.Location = new System.Drawing.Point(6, 56);
            this.nctLabel_ShiftSYNC0.MultiLine = false;
            this.nctLabel_ShiftSYNC0.Name = "nctLabel_ShiftSYNC0";
            this.nctLabel_ShiftSYNC0.ScrollEnable = false;
            this.nctLabel_ShiftSYNC0.Size = new System.Drawing.Size(286, 22);
            this.nctLabel_ShiftSYNC0.TabIndex = 17;
            this.nctLabel_ShiftSYNC0.Text = "Shift of start time SYNC0:";
            this.nctLabel_ShiftSYNC0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_ShiftSYNC0.TextImage = null;
            this.nctLabel_ShiftSYNC0.TextMarquee = false;
            this.nctLabel_ShiftSYNC0.VisibleAllText = true;
            // 
            // numTextB_CycleSYNC0
            // 
            this.numTextB_CycleSYNC0.AllEnabled = true;
            this.numTextB_CycleSYNC0.AutoBackColor = false;
            this.numTextB_CycleSYNC0.LimitValEnable = false;
            this.numTextB_CycleSYNC0.Location = new System.Drawing.Point(303, 32);
            this.numTextB_CycleSYNC0.MaxVal = 0D;
            this.numTextB_CycleSYNC0.MinVal = 0D;
            this.numTextB_CycleSYNC0.Name = "numTextB_CycleSYNC0";
            this.numTextB_CycleSYNC0.Size = new System.Drawing.Size(85, 20);
            this.numTextB_CycleSYNC0.TabIndex = 16;
            this.numTextB_CycleSYNC0.VisibleDecimal = true;
            this.numTextB_CycleSYNC0.VisibleHashMark = false;
            this.numTextB_CycleSYNC0.VisibleIncrement = false;
            this.numTextB_CycleSYNC0.VisibleNegative = true;
            // 
            // nctLabel_CycleSYNC0
            // 
            this.nctLabel_CycleSYNC0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_CycleSYNC0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_CycleSYNC0.Location = new System.Drawing.Point(6, 30);
            this.nctLabel_CycleSYNC0.MultiLine = false;
            this.nctLabel_CycleSYNC0.Name = "nctLabel_CycleSYNC0";
            this.nctLabel_CycleSYNC0.ScrollEnable = false;
            this.nctLabel_CycleSYNC0.Size = new System.Drawing.Size(266, 22);
            this.nctLabel_CycleSYNC0.TabIndex = 15;
            this.nctLabel_CycleSYNC0.Text = "Cycle time of SYNC0 signal:";
            this.nctLabel_CycleSYNC0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_CycleSYNC0.TextImage = null;
            this.nctLabel_CycleSYNC0.TextMarquee = false;
            this.nctLabel_CycleSYNC0.VisibleAllText = true;
            // 
            // numTextB_EcatCycleTime
            // 
            this.numTextB_EcatCycleTime.AllEnabled = true;
            this.numTextB_EcatCycleTime.AutoBackColor = false;
            this.numTextB_EcatCycleTime.LimitValEnable = false;
            this.numTextB_EcatCycleTime.Location = new System.Drawing.Point(303, 6);
            this.numTextB_EcatCycleTime.MaxVal = 0D;
            this.numTextB_EcatCycleTime.MinVal = 0D;
            this.numTextB_EcatCycleTime.Name = "numTextB_EcatCycleTime";
            this.numTextB_EcatCycleTime.Size = new System.Drawing.Size(85, 20);
            this.numTextB_EcatCycleTime.TabIndex = 14;
            this.numTextB_EcatCycleTime.VisibleDecimal = true;
            this.numTextB_EcatCycleTime.VisibleHashMark = false;
            this.numTextB_EcatCycleTime.VisibleIncrement = false;
            this.numTextB_EcatCycleTime.VisibleNegative = true;
            // 
            // nctLabel_EcatCycleTime
            // 
            this.nctLabel_EcatCycleTime.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_EcatCycleTime.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_EcatCycleTime.Location = new System.Drawing.Point(6, 4);
            this.nctLabel_EcatCycleTime.MultiLine = false;
            this.nctLabel_EcatCycleTime.Name = "nctLabel_EcatCycleTime";
            this.nctLabel_EcatCycleTime.ScrollEnable = false;
            this.nctLabel_EcatCycleTime.Size = new System.Drawing.Size(266, 22);
            this.nctLabel_EcatCycleTime.TabIndex = 0;
            this.nctLabel_EcatCycleTime.Text = "EtherCAT communication cycle time:";
            this.nctLabel_EcatCycleTime.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_EcatCycleTime.TextImage = null;
            this.nctLabel_EcatCycleTime.TextMarquee = false;
            this.nctLabel_EcatCycleTime.VisibleAllText = true;
            // 
            // checkBox_EcatLatch
            // 
            this.checkBox_EcatLatch.Location = new System.Drawing.Point(11, 7);
            this.checkBox_EcatLatch.Name = "checkBox_EcatLatch";
            this.checkBox_EcatLatch.Size = new System.Drawing.Size(388, 20);
            this.checkBox_EcatLatch.TabIndex = 4;
            this.checkBox_EcatLatch.Text = "Enable Output SM Activate Reg. ECAT Latch (0x816.6)";
            this.checkBox_EcatLatch.CheckStateChanged += new System.EventHandler(this.checkBox_EcatLatch_CheckStateChanged);
            // 
            // nctPanel_DCAdvanced
            // 
            this.nctPanel_DCAdvanced.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DCAdvanced.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_DCAdvanced.Controls.Add(this.checkBox_PDILatch);
            this.nctPanel_DCAdvanced.Controls.Add(this.checkBox_EcatLatch);
            this.nctPanel_DCAdvanced.Location = new System.Drawing.Point(4, 557);
            this.nctPanel_DCAdvanced.Name = "nctPanel_DCAdvanced";
            this.nctPanel_DCAdvanced.Size = new System.Drawing.Size(416, 56);
            this.nctPanel_DCAdvanced.TabIndex = 13;
            // 
            // checkBox_PDILatch
            // 
            this.checkBox_PDILatch.Location = new System.Drawing.Point(11, 30);
            this.checkBox_PDILatch.Name = "checkBox_PDILatch";
            this.checkBox_PDILatch.Size = new System.Drawing.Size(388, 20);
            this.checkBox_PDILatch.TabIndex = 5;
            this.checkBox_PDILatch.Text = "Enable Input SM Activate Reg. PDI Latch (0x81E.7)";
            this.checkBox_PDILatch.CheckStateChanged += new System.EventHandler(this.checkBox_PDILatch_CheckStateChanged);
            // 
            // nctLabel_DCDetails
            // 
            this.nctLabel_DCDetails.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_DCDetails.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DCDetails.Location = new System.Drawing.Point(4, 105);
            this.nctLabel_DCDetails.MultiLine = false;
            this.nctLabel_DCDetails.Name = "nctLabel_DCDetails";
            this.nctLabel_DCDetails.ScrollEnable = false;
            this.nctLabel_DCDetails.Size = new System.Drawing.Size(152, 23);
            this.nctLabel_DCDetails.TabIndex = 7;
            this.nctLabel_DCDetails.Text = "DC Details:";
            this.nctLabel_DCDetails.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DCDetails.TextImage = null;
            this.nctLabel_DCDetails.TextMarquee = false;
            this.nctLabel_DCDetails.VisibleAllText = true;
            // 
            // nctLabel_DCAdvanced
            // 
            this.nctLabel_DCAdvanced.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_DCAdvanced.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DCAdvanced.Location = new System.Drawing.Point(4, 538);
            this.nctLabel_DCAdvanced.MultiLine = false;
            this.nctLabel_DCAdvanced.Name = "nctLabel_DCAdvanced";
            this.nctLabel_DCAdvanced.ScrollEnable = false;
            this.nctLabel_DCAdvanced.Size = new System.Drawing.Size(179, 19);
            this.nctLabel_DCAdvanced.TabIndex = 8;
            this.nctLabel_DCAdvanced.Text = "DC Advanced";
            this.nctLabel_DCAdvanced.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DCAdvanced.TextImage = null;
            this.nctLabel_DCAdvanced.TextMarquee = false;
            this.nctLabel_DCAdvanced.VisibleAllText = true;
            // 
            // nctPanel_DCFeatures
            // 
            this.nctPanel_DCFeatures.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DCFeatures.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_DCFeatures.Controls.Add(this.checkBox_TimeLoopOnly);
            this.nctPanel_DCFeatures.Controls.Add(this.checkBox_PotRefClock);
            this.nctPanel_DCFeatures.Controls.Add(this.checkBox_ExtRefClock);
            this.nctPanel_DCFeatures.Controls.Add(this.checkBox_Unknown64Bit);
            this.nctPanel_DCFeatures.Controls.Add(this.checkBox_UnknownFRMW);
            this.nctPanel_DCFeatures.Location = new System.Drawing.Point(4, 641);
            this.nctPanel_DCFeatures.Name = "nctPanel_DCFeatures";
            this.nctPanel_DCFeatures.Size = new System.Drawing.Size(416, 80);
            this.nctPanel_DCFeatures.TabIndex = 11;
            // 
            // checkBox_TimeLoopOnly
            // 
            this.checkBox_TimeLoopOnly.Location = new System.Drawing.Point(11, 53);
            this.checkBox_TimeLoopOnly.Name = "checkBox_TimeLoopOnly";
            this.checkBox_TimeLoopOnly.Size = new System.Drawing.Size(162, 20);
            this.checkBox_TimeLoopOnly.TabIndex = 4;
            this.checkBox_TimeLoopOnly.Text = "TimeLoopOnly";
            // 
            // checkBox_PotRefClock
            // 
            this.checkBox_PotRefClock.Location = new System.Drawing.Point(214, 7);
            this.checkBox_PotRefClock.Name = "checkBox_PotRefClock";
            this.checkBox_PotRefClock.Size = new System.Drawing.Size(162, 20);
            this.checkBox_PotRefClock.TabIndex = 3;
            this.checkBox_PotRefClock.Text = "PotetntialRefClock";
            // 
            // checkBox_ExtRefClock
            // 
            this.checkBox_ExtRefClock.Location = new System.Drawing.Point(214, 30);
            this.checkBox_ExtRefClock.Name = "checkBox_ExtRefClock";
            this.checkBox_ExtRefClock.Size = new System.Drawing.Size(139, 20);
            this.checkBox_ExtRefClock.TabIndex = 2;
            this.checkBox_ExtRefClock.Text = "ExternalRefClock";
            // 
            // checkBox_Unknown64Bit
            // 
            this.checkBox_Unknown64Bit.Location = new System.Drawing.Point(11, 30);
            this.checkBox_Unknown64Bit.Name = "checkBox_Unknown64Bit";
            this.checkBox_Unknown64Bit.Size = new System.Drawing.Size(125, 20);
            this.checkBox_Unknown64Bit.TabIndex = 1;
            this.checkBox_Unknown64Bit.Text = "Unknown64Bit";
            // 
            // checkBox_UnknownFRMW
            // 
            this.checkBox_UnknownFRMW.Location = new System.Drawing.Point(11, 7);
            this.checkBox_UnknownFRMW.Name = "checkBox_UnknownFRMW";
            this.checkBox_UnknownFRMW.Size = new System.Drawing.Size(125, 20);
            this.checkBox_UnknownFRMW.TabIndex = 0;
            this.checkBox_UnknownFRMW.Text = "UnknownFRMW";
            // 
            // nctLabel_DCFeatures
            // 
            this.nctLabel_DCFeatures.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_DCFeatures.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DCFeatures.Location = new System.Drawing.Point(4, 622);
            this.nctLabel_DCFeatures.MultiLine = false;
            this.nctLabel_DCFeatures.Name = "nctLabel_DCFeatures";
            this.nctLabel_DCFeatures.ScrollEnable = false;
            this.nctLabel_DCFeatures.Size = new System.Drawing.Size(179, 19);
            this.nctLabel_DCFeatures.TabIndex = 10;
            this.nctLabel_DCFeatures.Text = "DC Features";
            this.nctLabel_DCFeatures.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DCFeatures.TextImage = null;
            this.nctLabel_DCFeatures.TextMarquee = false;
            this.nctLabel_DCFeatures.VisibleAllText = true;
            // 
            // nctPanel_SyncLatchConfig
            // 
            this.nctPanel_SyncLatchConfig.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_SyncLatchConfig.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctPanel_PulseLength);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctPanel_EventMapping);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctLabel_EventMap);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctLabel_SyncLach);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctLabel_OutDrvPol);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctPanel_SyncLatch);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctLabel_DcPowerSave);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctPanel_OutDrvPol);
            this.nctPanel_SyncLatchConfig.Controls.Add(this.nctPanel_DcPowerSave);
            this.nctPanel_SyncLatchConfig.Location = new System.Drawing.Point(442, 126);
            this.nctPanel_SyncLatchConfig.Name = "nctPanel_SyncLatchConfig";
            this.nctPanel_SyncLatchConfig.Size = new System.Drawing.Size(216, 595);
            this.nctPanel_SyncLatchConfig.TabIndex = 0;
            // 
            // nctPanel_PulseLength
            // 
            this.nctPanel_PulseLength.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_PulseLength.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_PulseLength.Controls.Add(this.nctLabel_PulseLength);
            this.nctPanel_PulseLength.Controls.Add(this.numTextBox_PulseLEngth);
            this.nctPanel_PulseLength.Location = new System.Drawing.Point(9, 170);
            this.nctPanel_PulseLength.Name = "nctPanel_PulseLength";
            this.nctPanel_PulseLength.Size = new System.Drawing.Size(199, 35);
            this.nctPanel_PulseLength.TabIndex = 0;
            // 
            // nctLabel_PulseLength
            // 
            this.nctLabel_PulseLength.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_PulseLength.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_PulseLength.Location = new System.Drawing.Point(4, 8);
            this.nctLabel_PulseLength.MultiLine = false;
            this.nctLabel_PulseLength.Name = "nctLabel_PulseLength";
            this.nctLabel_PulseLength.ScrollEnable = false;
            this.nctLabel_PulseLength.Size = new System.Drawing.Size(90, 20);
            this.nctLabel_PulseLength.TabIndex = 24;
            this.nctLabel_PulseLength.Text = "Pulse Length:";
            this.nctLabel_PulseLength.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_PulseLength.TextImage = null;
            this.nctLabel_PulseLength.TextMarquee = false;
            this.nctLabel_PulseLength.VisibleAllText = true;
            // 
            // numTextBox_PulseLEngth
            // 
            this.numTextBox_PulseLEngth.AllEnabled = true;
            this.numTextBox_PulseLEngth.AutoBackColor = false;
            this.numTextBox_PulseLEngth.LimitValEnable = false;
            this.numTextBox_PulseLEngth.Location = new System.Drawing.Point(110, 6);
            this.numTextBox_PulseLEngth.MaxVal = 0D;
            this.numTextBox_PulseLEngth.MinVal = 0D;
            this.numTextBox_PulseLEngth.Name = "numTextBox_PulseLEngth";
            this.numTextBox_PulseLEngth.Size = new System.Drawing.Size(85, 20);
            this.numTextBox_PulseLEngth.TabIndex = 23;
            this.numTextBox_PulseLEngth.VisibleDecimal = true;
            this.numTextBox_PulseLEngth.VisibleHashMark = false;
            this.numTextBox_PulseLEngth.VisibleIncrement = false;
            this.numTextBox_PulseLEngth.VisibleNegative = true;
            // 
            // nctPanel_EventMapping
            // 
            this.nctPanel_EventMapping.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_EventMapping.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_EventMapping.Controls.Add(this.nctLabel_EventMap1);
            this.nctPanel_EventMapping.Controls.Add(this.nctLabel_EventMap0);
            this.nctPanel_EventMapping.Location = new System.Drawing.Point(9, 542);
            this.nctPanel_EventMapping.Name = "nctPanel_EventMapping";
            this.nctPanel_EventMapping.Size = new System.Drawing.Size(199, 45);
            this.nctPanel_EventMapping.TabIndex = 1;
            // 
            // nctLabel_EventMap1
            // 
            this.nctLabel_EventMap1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_EventMap1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_EventMap1.Location = new System.Drawing.Point(11, 23);
            this.nctLabel_EventMap1.MultiLine = false;
            this.nctLabel_EventMap1.Name = "nctLabel_EventMap1";
            this.nctLabel_EventMap1.ScrollEnable = false;
            this.nctLabel_EventMap1.Size = new System.Drawing.Size(170, 20);
            this.nctLabel_EventMap1.TabIndex = 10;
            this.nctLabel_EventMap1.Text = "SYNC1: Mapping disabled";
            this.nctLabel_EventMap1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_EventMap1.TextImage = null;
            this.nctLabel_EventMap1.TextMarquee = false;
            this.nctLabel_EventMap1.VisibleAllText = true;
            // 
            // nctLabel_EventMap0
            // 
            this.nctLabel_EventMap0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_EventMap0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_EventMap0.Location = new System.Drawing.Point(11, 3);
            this.nctLabel_EventMap0.MultiLine = false;
            this.nctLabel_EventMap0.Name = "nctLabel_EventMap0";
            this.nctLabel_EventMap0.ScrollEnable = false;
            this.nctLabel_EventMap0.Size = new System.Drawing.Size(175, 20);
            this.nctLabel_EventMap0.TabIndex = 9;
            this.nctLabel_EventMap0.Text = "SYNC0: Mapping disabled";
            this.nctLabel_EventMap0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_EventMap0.TextImage = null;
            this.nctLabel_EventMap0.TextMarquee = false;
            this.nctLabel_EventMap0.VisibleAllText = true;
            // 
            // nctLabel_EventMap
            // 
            this.nctLabel_EventMap.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_EventMap.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_EventMap.Location = new System.Drawing.Point(11, 521);
            this.nctLabel_EventMap.MultiLine = false;
            this.nctLabel_EventMap.Name = "nctLabel_EventMap";
            this.nctLabel_EventMap.ScrollEnable = false;
            this.nctLabel_EventMap.Size = new System.Drawing.Size(192, 20);
            this.nctLabel_EventMap.TabIndex = 8;
            this.nctLabel_EventMap.Text = "Mapping to AL Event Request:";
            this.nctLabel_EventMap.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_EventMap.TextImage = null;
            this.nctLabel_EventMap.TextMarquee = false;
            this.nctLabel_EventMap.VisibleAllText = true;
            // 
            // nctLabel_SyncLach
            // 
            this.nctLabel_SyncLach.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SyncLach.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SyncLach.Location = new System.Drawing.Point(11, 450);
            this.nctLabel_SyncLach.MultiLine = false;
            this.nctLabel_SyncLach.Name = "nctLabel_SyncLach";
            this.nctLabel_SyncLach.ScrollEnable = false;
            this.nctLabel_SyncLach.Size = new System.Drawing.Size(162, 20);
            this.nctLabel_SyncLach.TabIndex = 7;
            this.nctLabel_SyncLach.Text = "SYNC/LATCH config.:";
            this.nctLabel_SyncLach.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SyncLach.TextImage = null;
            this.nctLabel_SyncLach.TextMarquee = false;
            this.nctLabel_SyncLach.VisibleAllText = true;
            // 
            // nctLabel_OutDrvPol
            // 
            this.nctLabel_OutDrvPol.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_OutDrvPol.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_OutDrvPol.Location = new System.Drawing.Point(11, 210);
            this.nctLabel_OutDrvPol.MultiLine = false;
            this.nctLabel_OutDrvPol.Name = "nctLabel_OutDrvPol";
            this.nctLabel_OutDrvPol.ScrollEnable = false;
            this.nctLabel_OutDrvPol.Size = new System.Drawing.Size(152, 20);
            this.nctLabel_OutDrvPol.TabIndex = 6;
            this.nctLabel_OutDrvPol.Text = "Output driver/polarity:";
            this.nctLabel_OutDrvPol.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_OutDrvPol.TextImage = null;
            this.nctLabel_OutDrvPol.TextMarquee = false;
            this.nctLabel_OutDrvPol.VisibleAllText = true;
            // 
            // nctPanel_SyncLatch
            // 
            this.nctPanel_SyncLatch.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_SyncLatch.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_SyncLatch.Controls.Add(this.nctLabel_SyncLach1);
            this.nctPanel_SyncLatch.Controls.Add(this.nctLabel_SyncLach0);
            this.nctPanel_SyncLatch.Location = new System.Drawing.Point(9, 471);
            this.nctPanel_SyncLatch.Name = "nctPanel_SyncLatch";
            this.nctPanel_SyncLatch.Size = new System.Drawing.Size(199, 45);
            this.nctPanel_SyncLatch.TabIndex = 9;
            // 
            // nctLabel_SyncLach1
            // 
            this.nctLabel_SyncLach1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SyncLach1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SyncLach1.Location = new System.Drawing.Point(11, 23);
            this.nctLabel_SyncLach1.MultiLine = false;
            this.nctLabel_SyncLach1.Name = "nctLabel_SyncLach1";
            this.nctLabel_SyncLach1.ScrollEnable = false;
            this.nctLabel_SyncLach1.Size = new System.Drawing.Size(175, 20);
            this.nctLabel_SyncLach1.TabIndex = 10;
            this.nctLabel_SyncLach1.Text = "DC1: Latch1 input";
            this.nctLabel_SyncLach1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SyncLach1.TextImage = null;
            this.nctLabel_SyncLach1.TextMarquee = false;
            this.nctLabel_SyncLach1.VisibleAllText = true;
            // 
            // nctLabel_SyncLach0
            // 
            this.nctLabel_SyncLach0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SyncLach0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SyncLach0.Location = new System.Drawing.Point(11, 3);
            this.nctLabel_SyncLach0.MultiLine = false;
            this.nctLabel_SyncLach0.Name = "nctLabel_SyncLach0";
            this.nctLabel_SyncLach0.ScrollEnable = false;
            this.nctLabel_SyncLach0.Size = new System.Drawing.Size(170, 20);
            this.nctLabel_SyncLach0.TabIndex = 9;
            this.nctLabel_SyncLach0.Text = "DC0: Latch0 input";
            this.nctLabel_SyncLach0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SyncLach0.TextImage = null;
            this.nctLabel_SyncLach0.TextMarquee = false;
            this.nctLabel_SyncLach0.VisibleAllText = true;
            // 
            // nctLabel_DcPowerSave
            // 
            this.nctLabel_DcPowerSave.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_DcPowerSave.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DcPowerSave.Location = new System.Drawing.Point(11, 7);
            this.nctLabel_DcPowerSave.MultiLine = false;
            this.nctLabel_DcPowerSave.Name = "nctLabel_DcPowerSave";
            this.nctLabel_DcPowerSave.ScrollEnable = false;
            this.nctLabel_DcPowerSave.Size = new System.Drawing.Size(184, 20);
            this.nctLabel_DcPowerSave.TabIndex = 5;
            this.nctLabel_DcPowerSave.Text = "DC power saving (only ET1100):";
            this.nctLabel_DcPowerSave.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DcPowerSave.TextImage = null;
            this.nctLabel_DcPowerSave.TextMarquee = false;
            this.nctLabel_DcPowerSave.VisibleAllText = true;
            // 
            // nctPanel_OutDrvPol
            // 
            this.nctPanel_OutDrvPol.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_OutDrvPol.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_OutDrvPol.Controls.Add(this.nctPanel_OutDrvPol1);
            this.nctPanel_OutDrvPol.Controls.Add(this.nctPanel_OutDrvPol0);
            this.nctPanel_OutDrvPol.Controls.Add(this.nctLabel_OutDrvPol1);
            this.nctPanel_OutDrvPol.Controls.Add(this.nctLabel_OutDrvPol0);
            this.nctPanel_OutDrvPol.Location = new System.Drawing.Point(9, 231);
            this.nctPanel_OutDrvPol.Name = "nctPanel_OutDrvPol";
            this.nctPanel_OutDrvPol.Size = new System.Drawing.Size(199, 214);
            this.nctPanel_OutDrvPol.TabIndex = 10;
            // 
            // nctPanel_OutDrvPol1
            // 
            this.nctPanel_OutDrvPol1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_OutDrvPol1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_OutDrvPol1.Controls.Add(this.radioButton_Sync1_OSAH);
            this.nctPanel_OutDrvPol1.Controls.Add(this.radioButton_Sync1_PPAH);
            this.nctPanel_OutDrvPol1.Controls.Add(this.radioButton_Sync1_ODAL);
            this.nctPanel_OutDrvPol1.Controls.Add(this.radioButton_Sync1_PPAL);
            this.nctPanel_OutDrvPol1.Location = new System.Drawing.Point(5, 126);
            this.nctPanel_OutDrvPol1.Name = "nctPanel_OutDrvPol1";
            this.nctPanel_OutDrvPol1.Size = new System.Drawing.Size(188, 85);
            this.nctPanel_OutDrvPol1.TabIndex = 0;
            // 
            // radioButton_Sync1_OSAH
            // 
            this.radioButton_Sync1_OSAH.Location = new System.Drawing.Point(6, 63);
            this.radioButton_Sync1_OSAH.Name = "radioButton_Sync1_OSAH";
            this.radioButton_Sync1_OSAH.Size = new System.Drawing.Size(176, 20);
            this.radioButton_Sync1_OSAH.TabIndex = 3;
            this.radioButton_Sync1_OSAH.Text = "Open Source, active high";
            // 
            // radioButton_Sync1_PPAH
            // 
            this.radioButton_Sync1_PPAH.Location = new System.Drawing.Point(6, 43);
            this.radioButton_Sync1_PPAH.Name = "radioButton_Sync1_PPAH";
            this.radioButton_Sync1_PPAH.Size = new System.Drawing.Size(162, 20);
            this.radioButton_Sync1_PPAH.TabIndex = 2;
            this.radioButton_Sync1_PPAH.Text = "Push-Pull, active high";
            // 
            // radioButton_Sync1_ODAL
            // 
            this.radioButton_Sync1_ODAL.Location = new System.Drawing.Point(6, 23);
            this.radioButton_Sync1_ODAL.Name = "radioButton_Sync1_ODAL";
            this.radioButton_Sync1_ODAL.Size = new System.Drawing.Size(162, 20);
            this.radioButton_Sync1_ODAL.TabIndex = 1;
            this.radioButton_Sync1_ODAL.Text = "Open Drain, active low";
            // 
            // radioButton_Sync1_PPAL
            // 
            this.radioButton_Sync1_PPAL.Location = new System.Drawing.Point(6, 3);
            this.radioButton_Sync1_PPAL.Name = "radioButton_Sync1_PPAL";
            this.radioButton_Sync1_PPAL.Size = new System.Drawing.Size(162, 20);
            this.radioButton_Sync1_PPAL.TabIndex = 0;
            this.radioButton_Sync1_PPAL.Text = "Push-Pull, active low";
            // 
            // nctPanel_OutDrvPol0
            // 
            this.nctPanel_OutDrvPol0.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_OutDrvPol0.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_OutDrvPol0.Controls.Add(this.radioButton_Sync0_OSAH);
            this.nctPanel_OutDrvPol0.Controls.Add(this.radioButton_Sync0_PPAH);
            this.nctPanel_OutDrvPol0.Controls.Add(this.radioButton_Sync0_ODAL);
            this.nctPanel_OutDrvPol0.Controls.Add(this.radioButton_Sync0_PPAL);
            this.nctPanel_OutDrvPol0.Location = new System.Drawing.Point(5, 21);
            this.nctPanel_OutDrvPol0.Name = "nctPanel_OutDrvPol0";
            this.nctPanel_OutDrvPol0.Size = new System.Drawing.Size(188, 85);
            this.nctPanel_OutDrvPol0.TabIndex = 1;
            // 
            // radioButton_Sync0_OSAH
            // 
            this.radioButton_Sync0_OSAH.Location = new System.Drawing.Point(6, 63);
            this.radioButton_Sync0_OSAH.Name = "radioButton_Sync0_OSAH";
            this.radioButton_Sync0_OSAH.Size = new System.Drawing.Size(176, 20);
            this.radioButton_Sync0_OSAH.TabIndex = 3;
            this.radioButton_Sync0_OSAH.Text = "Open Source, active high";
            // 
            // radioButton_Sync0_PPAH
            // 
            this.radioButton_Sync0_PPAH.Location = new System.Drawing.Point(6, 43);
            this.radioButton_Sync0_PPAH.Name = "radioButton_Sync0_PPAH";
            this.radioButton_Sync0_PPAH.Size = new System.Drawing.Size(162, 20);
            this.radioButton_Sync0_PPAH.TabIndex = 2;
            this.radioButton_Sync0_PPAH.Text = "Push-Pull, active high";
            // 
            // radioButton_Sync0_ODAL
            // 
            this.radioButton_Sync0_ODAL.Location = new System.Drawing.Point(6, 23);
            this.radioButton_Sync0_ODAL.Name = "radioButton_Sync0_ODAL";
            this.radioButton_Sync0_ODAL.Size = new System.Drawing.Size(162, 20);
            this.radioButton_Sync0_ODAL.TabIndex = 1;
            this.radioButton_Sync0_ODAL.Text = "Open Drain, active low";
            // 
            // radioButton_Sync0_PPAL
            // 
            this.radioButton_Sync0_PPAL.Location = new System.Drawing.Point(6, 3);
            this.radioButton_Sync0_PPAL.Name = "radioButton_Sync0_PPAL";
            this.radioButton_Sync0_PPAL.Size = new System.Drawing.Size(162, 20);
            this.radioButton_Sync0_PPAL.TabIndex = 0;
            this.radioButton_Sync0_PPAL.Text = "Push-Pull, active low";
            // 
            // nctLabel_OutDrvPol1
            // 
            this.nctLabel_OutDrvPol1.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_OutDrvPol1.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_OutDrvPol1.Location = new System.Drawing.Point(3, 107);
            this.nctLabel_OutDrvPol1.MultiLine = false;
            this.nctLabel_OutDrvPol1.Name = "nctLabel_OutDrvPol1";
            this.nctLabel_OutDrvPol1.ScrollEnable = false;
            this.nctLabel_OutDrvPol1.Size = new System.Drawing.Size(181, 20);
            this.nctLabel_OutDrvPol1.TabIndex = 8;
            this.nctLabel_OutDrvPol1.Text = "SYNC1 output:";
            this.nctLabel_OutDrvPol1.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_OutDrvPol1.TextImage = null;
            this.nctLabel_OutDrvPol1.TextMarquee = false;
            this.nctLabel_OutDrvPol1.VisibleAllText = true;
            // 
            // nctLabel_OutDrvPol0
            // 
            this.nctLabel_OutDrvPol0.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_OutDrvPol0.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_OutDrvPol0.Location = new System.Drawing.Point(3, 3);
            this.nctLabel_OutDrvPol0.MultiLine = false;
            this.nctLabel_OutDrvPol0.Name = "nctLabel_OutDrvPol0";
            this.nctLabel_OutDrvPol0.ScrollEnable = false;
            this.nctLabel_OutDrvPol0.Size = new System.Drawing.Size(107, 20);
            this.nctLabel_OutDrvPol0.TabIndex = 7;
            this.nctLabel_OutDrvPol0.Text = "SYNC0 output:";
            this.nctLabel_OutDrvPol0.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_OutDrvPol0.TextImage = null;
            this.nctLabel_OutDrvPol0.TextMarquee = false;
            this.nctLabel_OutDrvPol0.VisibleAllText = true;
            // 
            // nctPanel_DcPowerSave
            // 
            this.nctPanel_DcPowerSave.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DcPowerSave.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.FixedSingle;
            this.nctPanel_DcPowerSave.Controls.Add(this.nctLabel_DcPowerSaveI);
            this.nctPanel_DcPowerSave.Controls.Add(this.nctLabel_DcPowerSaveO);
            this.nctPanel_DcPowerSave.Controls.Add(this.nctPanel_DcPowerSave1);
            this.nctPanel_DcPowerSave.Controls.Add(this.nctPanel_DcPowerSave0);
            this.nctPanel_DcPowerSave.Location = new System.Drawing.Point(9, 28);
            this.nctPanel_DcPowerSave.Name = "nctPanel_DcPowerSave";
            this.nctPanel_DcPowerSave.Size = new System.Drawing.Size(199, 136);
            this.nctPanel_DcPowerSave.TabIndex = 11;
            // 
            // nctLabel_DcPowerSaveI
            // 
            this.nctLabel_DcPowerSaveI.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_DcPowerSaveI.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DcPowerSaveI.Location = new System.Drawing.Point(3, 66);
            this.nctLabel_DcPowerSaveI.MultiLine = false;
            this.nctLabel_DcPowerSaveI.Name = "nctLabel_DcPowerSaveI";
            this.nctLabel_DcPowerSaveI.ScrollEnable = false;
            this.nctLabel_DcPowerSaveI.Size = new System.Drawing.Size(159, 20);
            this.nctLabel_DcPowerSaveI.TabIndex = 1;
            this.nctLabel_DcPowerSaveI.Text = "DC Latch In Unit:";
            this.nctLabel_DcPowerSaveI.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DcPowerSaveI.TextImage = null;
            this.nctLabel_DcPowerSaveI.TextMarquee = false;
            this.nctLabel_DcPowerSaveI.VisibleAllText = true;
            // 
            // nctLabel_DcPowerSaveO
            // 
            this.nctLabel_DcPowerSaveO.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_DcPowerSaveO.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_DcPowerSaveO.Location = new System.Drawing.Point(3, 3);
            this.nctLabel_DcPowerSaveO.MultiLine = false;
            this.nctLabel_DcPowerSaveO.Name = "nctLabel_DcPowerSaveO";
            this.nctLabel_DcPowerSaveO.ScrollEnable = false;
            this.nctLabel_DcPowerSaveO.Size = new System.Drawing.Size(139, 20);
            this.nctLabel_DcPowerSaveO.TabIndex = 0;
            this.nctLabel_DcPowerSaveO.Text = "DC SYNC Out Unit";
            this.nctLabel_DcPowerSaveO.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_DcPowerSaveO.TextImage = null;
            this.nctLabel_DcPowerSaveO.TextMarquee = false;
            this.nctLabel_DcPowerSaveO.VisibleAllText = true;
            // 
            // nctPanel_DcPowerSave1
            // 
            this.nctPanel_DcPowerSave1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DcPowerSave1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_DcPowerSave1.Controls.Add(this.radioButton_DCSyncInDisa);
            this.nctPanel_DcPowerSave1.Controls.Add(this.radioButton_DCSyncInEna);
            this.nctPanel_DcPowerSave1.Location = new System.Drawing.Point(5, 85);
            this.nctPanel_DcPowerSave1.Name = "nctPanel_DcPowerSave1";
            this.nctPanel_DcPowerSave1.Size = new System.Drawing.Size(188, 46);
            this.nctPanel_DcPowerSave1.TabIndex = 2;
            // 
            // radioButton_DCSyncInDisa
            // 
            this.radioButton_DCSyncInDisa.Location = new System.Drawing.Point(6, 23);
            this.radioButton_DCSyncInDisa.Name = "radioButton_DCSyncInDisa";
            this.radioButton_DCSyncInDisa.Size = new System.Drawing.Size(170, 20);
            this.radioButton_DCSyncInDisa.TabIndex = 1;
            this.radioButton_DCSyncInDisa.Text = "Disabled (power saving)";
            // 
            // radioButton_DCSyncInEna
            // 
            this.radioButton_DCSyncInEna.Location = new System.Drawing.Point(6, 3);
            this.radioButton_DCSyncInEna.Name = "radioButton_DCSyncInEna";
            this.radioButton_DCSyncInEna.Size = new System.Drawing.Size(162, 20);
            this.radioButton_DCSyncInEna.TabIndex = 0;
            this.radioButton_DCSyncInEna.Text = "Enabled";
            // 
            // nctPanel_DcPowerSave0
            // 
            this.nctPanel_DcPowerSave0.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel_DcPowerSave0.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
            this.nctPanel_DcPowerSave0.Controls.Add(this.radioButton_DCSyncOutDisa);
            this.nctPanel_DcPowerSave0.Controls.Add(this.radioButton_DCSyncOutEna);
            this.nctPanel_DcPowerSave0.Location = new System.Drawing.Point(5, 20);
            this.nctPanel_DcPowerSave0.Name = "nctPanel_DcPowerSave0";
            this.nctPanel_DcPowerSave0.Size = new System.Drawing.Size(188, 46);
            this.nctPanel_DcPowerSave0.TabIndex = 3;
            // 
            // radioButton_DCSyncOutDisa
            // 
            this.radioButton_DCSyncOutDisa.Location = new System.Drawing.Point(6, 23);
            this.radioButton_DCSyncOutDisa.Name = "radioButton_DCSyncOutDisa";
            this.radioButton_DCSyncOutDisa.Size = new System.Drawing.Size(170, 20);
            this.radioButton_DCSyncOutDisa.TabIndex = 1;
            this.radioButton_DCSyncOutDisa.Text = "Disabled (power saving)";
            // 
            // radioButton_DCSyncOutEna
            // 
            this.radioButton_DCSyncOutEna.Location = new System.Drawing.Point(6, 3);
            this.radioButton_DCSyncOutEna.Name = "radioButton_DCSyncOutEna";
            this.radioButton_DCSyncOutEna.Size = new System.Drawing.Size(162, 20);
            this.radioButton_DCSyncOutEna.TabIndex = 0;
            this.radioButton_DCSyncOutEna.Text = "Enabled";
            // 
            // nctLabel_SyncLatchConfig
            // 
            this.nctLabel_SyncLatchConfig.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_SyncLatchConfig.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_SyncLatchConfig.Location = new System.Drawing.Point(443, 103);
            this.nctLabel_SyncLatchConfig.MultiLine = false;
            this.nctLabel_SyncLatchConfig.Name = "nctLabel_SyncLatchConfig";
            this.nctLabel_SyncLatchConfig.ScrollEnable = false;
            this.nctLabel_SyncLatchConfig.Size = new System.Drawing.Size(168, 22);
            this.nctLabel_SyncLatchConfig.TabIndex = 16;
            this.nctLabel_SyncLatchConfig.Text = "Sync/Latch Config. (from XML):";
            this.nctLabel_SyncLatchConfig.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
            this.nctLabel_SyncLatchConfig.TextImage = null;
            this.nctLabel_SyncLatchConfig.TextMarquee = false;
            this.nctLabel_SyncLatchConfig.VisibleAllText = true;
            // 
            // nctButton_ShowSettings
            // 
            this.nctButton_ShowSettings.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ShowSettings.BorderRounded = true;
            this.nctButton_ShowSettings.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ShowSettings.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ShowSettings.CaptureFocus = true;
            this.nctButton_ShowSettings.EnableBeepByDown = false;
            this.nctButton_ShowSettings.EnableStay = false;
            this.nctButton_ShowSettings.GlyphImage = null;
            this.nctButton_ShowSettings.ImageChangeClick = true;
            this.nctButton_ShowSettings.ImageChecked = false;
            this.nctButton_ShowSettings.ImageFromTwoBitmap = false;
            this.nctButton_ShowSettings.ImageMiddle = false;
            this.nctButton_ShowSettings.ImageNextText = false;
            this.nctButton_ShowSettings.ImageTransparent = false;
            this.nctButton_ShowSettings.ImageZoomFit = false;
            this.nctButton_ShowSettings.Inactiv = false;
            this.nctButton_ShowSettings.InactivVisible = false;
            this.nctButton_ShowSettings.Location = new System.Drawing.Point(442, 28);
            this.nctButton_ShowSettings.Multiline = false;
            this.nctButton_ShowSettings.Name = "nctButton_ShowSettings";
            this.nctButton_ShowSettings.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ShowSettings.Size = new System.Drawing.Size(216, 30);
            this.nctButton_ShowSettings.TabIndex = 17;
            this.nctButton_ShowSettings.Text = "Show advanced settings";
            this.nctButton_ShowSettings.VisibleFocus = true;
            this.nctButton_ShowSettings.Click += new System.EventHandler(this.nctButton_ShowSettings_Click);
            // 
            // nctButton_ShowDetails
            // 
            this.nctButton_ShowDetails.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ShowDetails.BorderRounded = true;
            this.nctButton_ShowDetails.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ShowDetails.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ShowDetails.CaptureFocus = true;
            this.nctButton_ShowDetails.EnableBeepByDown = false;
            this.nctButton_ShowDetails.EnableStay = false;
            this.nctButton_ShowDetails.GlyphImage = null;
            this.nctButton_ShowDetails.ImageChangeClick = true;
            this.nctButton_ShowDetails.ImageChecked = false;
            this.nctButton_ShowDetails.ImageFromTwoBitmap = false;
            this.nctButton_ShowDetails.ImageMiddle = false;
            this.nctButton_ShowDetails.ImageNextText = false;
            this.nctButton_ShowDetails.ImageTransparent = false;
            this.nctButton_ShowDetails.ImageZoomFit = false;
            this.nctButton_ShowDetails.Inactiv = false;
            this.nctButton_ShowDetails.InactivVisible = false;
            this.nctButton_ShowDetails.Location = new System.Drawing.Point(442, 64);
            this.nctButton_ShowDetails.Multiline = false;
            this.nctButton_ShowDetails.Name = "nctButton_ShowDetails";
            this.nctButton_ShowDetails.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ShowDetails.Size = new System.Drawing.Size(216, 30);
            this.nctButton_ShowDetails.TabIndex = 18;
            this.nctButton_ShowDetails.Text = "Show advanced details";
            this.nctButton_ShowDetails.VisibleFocus = true;
            this.nctButton_ShowDetails.Click += new System.EventHandler(this.nctButton_ShowDetails_Click);
            // 
            // DCSyncView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.nctButton_ShowDetails);
            this.Controls.Add(this.nctButton_ShowSettings);
            this.Controls.Add(this.nctPanel_SyncLatchConfig);
            this.Controls.Add(this.nctLabel_DCFeatures);
            this.Controls.Add(this.nctPanel_DCFeatures);
            this.Controls.Add(this.nctPanel_DCOpMode);
            this.Controls.Add(this.nctPanel_DCAdvanced);
            this.Controls.Add(this.nctPanel_DCDetails);
            this.Controls.Add(this.checkBox_DCSyncUsed);
            this.Controls.Add(this.nctLabel_DCDetails);
            this.Controls.Add(this.nctLabel_DCAdvanced);
            this.Controls.Add(this.nctLabel_SyncLatchConfig);
            this.Name = "DCSyncView";
            this.Size = new System.Drawing.Size(703, 752);
            this.nctPanel_DCOpMode.ResumeLayout(false);
            this.nctPanel_SYNC0.ResumeLayout(false);
            this.nctPanel_SYNC0.PerformLayout();
            this.nctPanel_SYNC1.ResumeLayout(false);
            this.nctPanel_SYNC1.PerformLayout();
            this.nctPanel_AssignActReg.ResumeLayout(false);
            this.nctPanel_AssignActReg.PerformLayout();
            this.nctPanel_DCDetails.ResumeLayout(false);
            this.nctPanel_CalculatedTimes.ResumeLayout(false);
            this.nctPanel_CalculatedTimes.PerformLayout();
            this.nctPanel_DCAdvanced.ResumeLayout(false);
            this.nctPanel_DCFeatures.ResumeLayout(false);
            this.nctPanel_SyncLatchConfig.ResumeLayout(false);
            this.nctPanel_PulseLength.ResumeLayout(false);
            this.nctPanel_PulseLength.PerformLayout();
            this.nctPanel_EventMapping.ResumeLayout(false);
            this.nctPanel_SyncLatch.ResumeLayout(false);
            this.nctPanel_OutDrvPol.ResumeLayout(false);
            this.nctPanel_OutDrvPol1.ResumeLayout(false);
            this.nctPanel_OutDrvPol0.ResumeLayout(false);
            this.nctPanel_DcPowerSave.ResumeLayout(false);
            this.nctPanel_DcPowerSave1.ResumeLayout(false);
            this.nctPanel_DcPowerSave0.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBox_Sync0Enabled;
        private System.Windows.Forms.CheckBox checkBox_Sync1Enabled;
        private TelmeDor.VELRETORPanel nctPanel_DCOpMode;
        private System.Windows.Forms.CheckBox checkBox_DCSyncUsed;
        private TelmeDor.VELRETORPanel nctPanel_SYNC0;
        private TelmeDor.NumericTextBox numTextB_ShiftFactor0;
        private TelmeDor.NumericTextBox numTextB_ShiftT0;
        private TelmeDor.NumericTextBox numTextB_CycFactor0;
        private TelmeDor.NumericTextBox numTextB_CycT0;
        private TelmeDor.VELRETORPanel nctPanel_SYNC1;
        private TelmeDor.NumericTextBox numTextB_ShiftFactor1;
        private TelmeDor.NumericTextBox numTextB_ShiftT1;
        private TelmeDor.NumericTextBox numTextB_CycFactor1;
        private TelmeDor.NumericTextBox numTextB_CycT1;
        private TelmeDor.VELRETORLabel nctLabelOpMode;
        private System.Windows.Forms.ComboBox comboBoxOpMode;
        private TelmeDor.VELRETORLabel nctLabelFtrShT0;
        private TelmeDor.VELRETORLabel nctLabelShiftT0;
        private TelmeDor.VELRETORLabel nctLabelFactorT0;
        private TelmeDor.VELRETORLabel nctLabelCycleT0;
        private TelmeDor.VELRETORLabel nctLabelFtrShT1;
        private TelmeDor.VELRETORLabel nctLabelShiftT1;
        private TelmeDor.VELRETORLabel nctLabelFactorT1;
        private TelmeDor.VELRETORLabel nctLabelCycleT1;
        private TelmeDor.VELRETORLabel nctLabel_ActivateReg;
        private TelmeDor.VELRETORPanel nctPanel_AssignActReg;
        private TelmeDor.VELRETORPanel nctPanel_DCDetails;
        private System.Windows.Forms.CheckBox checkBox_EcatLatch;
        private TelmeDor.VELRETORPanel nctPanel_DCAdvanced;
        private System.Windows.Forms.CheckBox checkBox_PDILatch;
        private TelmeDor.VELRETORLabel nctLabel_DCDetails;
        private TelmeDor.VELRETORLabel nctLabel_DCAdvanced;
        private TelmeDor.NumericTextBox numTextBox_AssignActReg;
        private TelmeDor.VELRETORPanel nctPanel_CalculatedTimes;
        private TelmeDor.VELRETORLabel nctLabel_EcatCycleTime;
        private TelmeDor.NumericTextBox numTextB_CycleSYNC0;
        private TelmeDor.VELRETORLabel nctLabel_CycleSYNC0;
        private TelmeDor.NumericTextBox numTextB_EcatCycleTime;
        private TelmeDor.NumericTextBox numTextB_ShiftSYNC1;
        private TelmeDor.VELRETORLabel nctLabel_ShiftSYNC1;
        private TelmeDor.NumericTextBox numTextB_CycleSYNC1;
        private TelmeDor.VELRETORLabel nctLabel_CycleSYNC1;
        private TelmeDor.NumericTextBox numTextB_ShiftSYNC0;
        private TelmeDor.VELRETORLabel nctLabel_ShiftSYNC0;
        private System.Windows.Forms.CheckBox checkBox_DcUnitEnabled;
        private TelmeDor.VELRETORPanel nctPanel_DCFeatures;
        private TelmeDor.VELRETORLabel nctLabel_DCFeatures;
        private System.Windows.Forms.CheckBox checkBox_PotRefClock;
        private System.Windows.Forms.CheckBox checkBox_ExtRefClock;
        private System.Windows.Forms.CheckBox checkBox_Unknown64Bit;
        private System.Windows.Forms.CheckBox checkBox_UnknownFRMW;
        private System.Windows.Forms.CheckBox checkBox_TimeLoopOnly;
        private System.Windows.Forms.CheckBox checkBox_SyncHwEnabled;
        private TelmeDor.VELRETORPanel nctPanel_SyncLatchConfig;
        private TelmeDor.VELRETORLabel nctLabel_SyncLatchConfig;
        private TelmeDor.VELRETORLabel nctLabel_DcPowerSaveI;
        private TelmeDor.VELRETORLabel nctLabel_DcPowerSaveO;
        private TelmeDor.VELRETORPanel nctPanel_OutDrvPol;
        private TelmeDor.VELRETORPanel nctPanel_DcPowerSave;
        private TelmeDor.VELRETORLabel nctLabel_DcPowerSave;
        private TelmeDor.VELRETORLabel nctLabel_OutDrvPol;
        private TelmeDor.VELRETORPanel nctPanel_SyncLatch;
        private TelmeDor.VELRETORLabel nctLabel_OutDrvPol0;
        private TelmeDor.VELRETORLabel nctLabel_OutDrvPol1;
        private TelmeDor.VELRETORLabel nctLabel_EventMap;
        private TelmeDor.VELRETORLabel nctLabel_SyncLach;
        private TelmeDor.VELRETORPanel nctPanel_OutDrvPol0;
        private System.Windows.Forms.RadioButton radioButton_Sync0_PPAH;
        private System.Windows.Forms.RadioButton radioButton_Sync0_ODAL;
        private System.Windows.Forms.RadioButton radioButton_Sync0_PPAL;
        private System.Windows.Forms.RadioButton radioButton_Sync0_OSAH;
        private TelmeDor.VELRETORLabel nctLabel_SyncLach1;
        private TelmeDor.VELRETORLabel nctLabel_SyncLach0;
        private TelmeDor.VELRETORPanel nctPanel_OutDrvPol1;
        private System.Windows.Forms.RadioButton radioButton_Sync1_OSAH;
        private System.Windows.Forms.RadioButton radioButton_Sync1_PPAH;
        private System.Windows.Forms.RadioButton radioButton_Sync1_ODAL;
        private System.Windows.Forms.RadioButton radioButton_Sync1_PPAL;
        private TelmeDor.VELRETORPanel nctPanel_DcPowerSave1;
        private System.Windows.Forms.RadioButton radioButton_DCSyncInDisa;
        private System.Windows.Forms.RadioButton radioButton_DCSyncInEna;
        private TelmeDor.VELRETORPanel nctPanel_DcPowerSave0;
        private System.Windows.Forms.RadioButton radioButton_DCSyncOutDisa;
        private System.Windows.Forms.RadioButton radioButton_DCSyncOutEna;
        private TelmeDor.VELRETORPanel nctPanel_EventMapping;
        private TelmeDor.VELRETORLabel nctLabel_EventMap1;
        private TelmeDor.VELRETORLabel nctLabel_EventMap0;
        private System.Windows.Forms.CheckBox checkBox_PDIControlLatch1;
        private System.Windows.Forms.CheckBox checkBox_PDIControlLatch0;
        private System.Windows.Forms.CheckBox checkBox_PDIControlSync;
        private TelmeDor.NumericTextBox numTextBox_PulseLEngth;
        private TelmeDor.VELRETORPanel nctPanel_PulseLength;
        private TelmeDor.VELRETORLabel nctLabel_PulseLength;
        private TelmeDor.VELRETORButton nctButton_ShowSettings;
        private TelmeDor.VELRETORButton nctButton_ShowDetails;
    }
}
