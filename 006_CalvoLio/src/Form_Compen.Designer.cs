namespace CalvoLio {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Resources;
  using System.Windows.Forms;

  public partial class Form_Compen : CalraDor.TouchForm {
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Compen));
      this.menu_Import = new TelmeDor.VelretorMenuItem();
      this.menu_Export = new TelmeDor.VelretorMenuItem();
      this.menu_Save = new TelmeDor.VelretorMenuItem();
      this.menu_PrgOffAxis = new TelmeDor.VelretorMenuItem();
      this.dGr = new System.Windows.Forms.DataGrid();
      this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
      this.textVal = new TelmeDor.NumericTextBox();
      this.panelGrid = new System.Windows.Forms.Panel();
      this.panelPrg = new TelmeDor.VELRETORPanel(this.components);
      this.velretorPanel2 = new TelmeDor.VELRETORPanel(this.components);
      this.prg_LabMM4 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.prg_numPoints = new TelmeDor.NumericTextBox();
      this.prg_LabMM3 = new System.Windows.Forms.Label();
      this.prg_LabMM2 = new System.Windows.Forms.Label();
      this.prg_numCells = new TelmeDor.NumericTextBox();
      this.prg_numLength = new TelmeDor.NumericTextBox();
      this.prg_numEndPoint = new TelmeDor.NumericTextBox();
      this.prg_numStrPoint = new TelmeDor.NumericTextBox();
      this.label_EndPoint = new System.Windows.Forms.Label();
      this.label_StartPoint = new System.Windows.Forms.Label();
      this.label35 = new System.Windows.Forms.Label();
      this.label32 = new System.Windows.Forms.Label();
      this.velretorPanel1 = new TelmeDor.VELRETORPanel(this.components);
      this.label25 = new System.Windows.Forms.Label();
      this.prg_labelDwellTime = new System.Windows.Forms.Label();
      this.prg_labelNoOfRuns = new System.Windows.Forms.Label();
      this.prg_numTBDwellTime = new TelmeDor.NumericTextBox();
      this.prg_numTBNoOfRuns = new TelmeDor.NumericTextBox();
      this.labelOverrun = new System.Windows.Forms.Label();
      this.prg_ButtonLim = new TelmeDor.VELRETORButton();
      this.label30 = new System.Windows.Forms.Label();
      this.prg_ButtonPrg = new TelmeDor.VELRETORButton();
      this.prg_numTxtOvrrn = new TelmeDor.NumericTextBox();
      this.prg_LabMM1 = new System.Windows.Forms.Label();
      this.prg_numTxtDist = new TelmeDor.NumericTextBox();
      this.prg_numTxtMLim = new TelmeDor.NumericTextBox();
      this.label33 = new System.Windows.Forms.Label();
      this.prg_ChkReturn = new System.Windows.Forms.CheckBox();
      this.prg_numTxtPLim = new TelmeDor.NumericTextBox();
      this.label31 = new System.Windows.Forms.Label();
      this.prg_LabelName = new System.Windows.Forms.Label();
      this.comboAxis = new System.Windows.Forms.ComboBox();
      this.labelAxis = new System.Windows.Forms.Label();
      this.checkEPC = new System.Windows.Forms.CheckBox();
      this.checkBDC = new System.Windows.Forms.CheckBox();
      this.checkCYC = new System.Windows.Forms.CheckBox();
      this.textInterVal = new TelmeDor.NumericTextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.textZero = new TelmeDor.NumericTextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.textSmall = new TelmeDor.NumericTextBox();
      this.textLarge = new TelmeDor.NumericTextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.textDir = new TelmeDor.NumericTextBox();
      this.label5 = new System.Windows.Forms.Label();
      this.panel1 = new TelmeDor.VELRETORPanel(this.components);
      this.textDist = new TelmeDor.NumericTextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.panelBar = new System.Windows.Forms.Panel();
      this.progressBar1 = new System.Windows.Forms.ProgressBar();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPry = new System.Windows.Forms.TabPage();
      this.tabSec = new System.Windows.Forms.TabPage();
      this.textSper = new TelmeDor.NumericTextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.textSsm = new TelmeDor.NumericTextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.textSInt = new TelmeDor.NumericTextBox();
      this.label10 = new System.Windows.Forms.Label();
      this.textSla = new TelmeDor.NumericTextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.checkESC = new System.Windows.Forms.CheckBox();
      this.tabGrad = new System.Windows.Forms.TabPage();
      this.panelGraTbl = new System.Windows.Forms.Panel();
      this.textGraInterVal = new TelmeDor.NumericTextBox();
      this.textGraMinVal = new TelmeDor.NumericTextBox();
      this.label34 = new System.Windows.Forms.Label();
      this.label36 = new System.Windows.Forms.Label();
      this.textGraLarge = new TelmeDor.NumericTextBox();
      this.textGraSmall = new TelmeDor.NumericTextBox();
      this.label24 = new System.Windows.Forms.Label();
      this.label23 = new System.Windows.Forms.Label();
      this.textGraTimeConst = new TelmeDor.NumericTextBox();
      this.label37 = new System.Windows.Forms.Label();
      this.panelGraSim = new System.Windows.Forms.Panel();
      this.label26 = new System.Windows.Forms.Label();
      this.label27 = new System.Windows.Forms.Label();
      this.label28 = new System.Windows.Forms.Label();
      this.label29 = new System.Windows.Forms.Label();
      this.TextGraValD = new TelmeDor.NumericTextBox();
      this.TextGraPosA = new TelmeDor.NumericTextBox();
      this.TextGraValC = new TelmeDor.NumericTextBox();
      this.TextGraPosB = new TelmeDor.NumericTextBox();
      this.TextGraValB = new TelmeDor.NumericTextBox();
      this.TextGraPosC = new TelmeDor.NumericTextBox();
      this.TextGraValA = new TelmeDor.NumericTextBox();
      this.TextGraPosD = new TelmeDor.NumericTextBox();
      this.checkGraGTB = new System.Windows.Forms.CheckBox();
      this.checkGraGCY = new System.Windows.Forms.CheckBox();
      this.checkGraEGC = new System.Windows.Forms.CheckBox();
      this.velretorOpenFileDialog1 = new CalraDor.FileDialogOpenNew(this.components);
      this.velretorSaveFileDialog1 = new CalraDor.FileDialogSaveNew(this.components);
      this.tabMain = new System.Windows.Forms.TabControl();
      this.pitch = new System.Windows.Forms.TabPage();
      this.stra = new System.Windows.Forms.TabPage();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panelStraSimp = new System.Windows.Forms.Panel();
      this.label21 = new System.Windows.Forms.Label();
      this.label20 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.textStraValD = new TelmeDor.NumericTextBox();
      this.textStraValC = new TelmeDor.NumericTextBox();
      this.textStraValB = new TelmeDor.NumericTextBox();
      this.textStraValA = new TelmeDor.NumericTextBox();
      this.textStraPosD = new TelmeDor.NumericTextBox();
      this.textStraPosC = new TelmeDor.NumericTextBox();
      this.textStraPosB = new TelmeDor.NumericTextBox();
      this.textStraPosA = new TelmeDor.NumericTextBox();
      this.comboComp = new System.Windows.Forms.ComboBox();
      this.panelStraNorm = new System.Windows.Forms.Panel();
      this.textStraInterVal = new System.Windows.Forms.TextBox();
      this.label17 = new System.Windows.Forms.Label();
      this.textStraZero = new System.Windows.Forms.TextBox();
      this.label16 = new System.Windows.Forms.Label();
      this.textStraLarge = new System.Windows.Forms.TextBox();
      this.label15 = new System.Windows.Forms.Label();
      this.textStraSmall = new TelmeDor.NumericTextBox();
      this.label14 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.checkSY = new System.Windows.Forms.CheckBox();
      this.label11 = new System.Windows.Forms.Label();
      this.comboMov = new System.Windows.Forms.ComboBox();
      this.grAxis = new System.Windows.Forms.DataGrid();
      this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
      this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
      this.label9 = new System.Windows.Forms.Label();
      this.comboChannel = new System.Windows.Forms.ComboBox();
      this.panel3 = new System.Windows.Forms.Panel();
      this.splitter1 = new TelmeDor.TouchSplitter();
      this.menu_ClrPoints = new TelmeDor.VelretorMenuItem();
      this.menu_Check = new TelmeDor.VelretorMenuItem();
      this.menu_Prg = new TelmeDor.VelretorMenuItem();
      this.panelPrg_OffAxis = new TelmeDor.VELRETORPanel(this.components);
      this.label_MeasPrg_Linear = new System.Windows.Forms.Label();
      this.label_MeasPrg_Rotary = new System.Windows.Forms.Label();
      this.velretorPanel_OffAxisOffset = new TelmeDor.VELRETORPanel(this.components);
      this.velretorButton_Clear_OffAxisOffset = new TelmeDor.VELRETORButton();
      this.label_OffAxis_LinearUnit = new System.Windows.Forms.Label();
      this.label_OffAxis_RotaryUnit = new System.Windows.Forms.Label();
      this.label_OffAxis_Offset = new System.Windows.Forms.Label();
      this.label_OffAxis_Pos3 = new System.Windows.Forms.Label();
      this.label_OffAxis_Pos2 = new System.Windows.Forms.Label();
      this.label_OffAxis_Pos1 = new System.Windows.Forms.Label();
      this.numericTB_OffAxis_Offset = new TelmeDor.NumericTextBox();
      this.velretorButton_GetPos3 = new TelmeDor.VELRETORButton();
      this.numericTB_OffAxis_Linear3 = new TelmeDor.NumericTextBox();
      this.numericTB_OffAxis_Angle3 = new TelmeDor.NumericTextBox();
      this.numericTB_OffAxis_Linear2 = new TelmeDor.NumericTextBox();
      this.numericTB_OffAxis_Angle1 = new TelmeDor.NumericTextBox();
      this.numericTB_OffAxis_Angle2 = new TelmeDor.NumericTextBox();
      this.numericTB_OffAxis_Linear1 = new TelmeDor.NumericTextBox();
      this.comboBox_MeasPrg_Linear = new System.Windows.Forms.ComboBox();
      this.comboBox_MeasPrg_Rotary = new System.Windows.Forms.ComboBox();
      this.velretorPanel_OffAxisParams = new TelmeDor.VELRETORPanel(this.components);
      this.prg_labelOffAxDwellTime = new System.Windows.Forms.Label();
      this.prg_numTBOffAxDwellTime = new TelmeDor.NumericTextBox();
      this.label_OffAxis_Unit3 = new System.Windows.Forms.Label();
      this.label_OffAxis_Unit2 = new System.Windows.Forms.Label();
      this.prg_labelOffAxPoints = new System.Windows.Forms.Label();
      this.prg_numTBOffAxPoints = new TelmeDor.NumericTextBox();
      this.prg_labelOffAxEnd = new System.Windows.Forms.Label();
      this.prg_numTBOffAxStartPt = new TelmeDor.NumericTextBox();
      this.prg_numTBOffAxEndPt = new TelmeDor.NumericTextBox();
      this.prg_labelOffAxCells = new System.Windows.Forms.Label();
      this.prg_labelOffAxNoOfRuns = new System.Windows.Forms.Label();
      this.prg_numTBOffAxNoOfRuns = new TelmeDor.NumericTextBox();
      this.prg_labelOffAxEndPt = new System.Windows.Forms.Label();
      this.prg_numTBOffAxCells = new TelmeDor.NumericTextBox();
      this.prg_labelOffAxStartPt = new System.Windows.Forms.Label();
      this.prg_labelOffAxOverrun = new System.Windows.Forms.Label();
      this.prg_ButtonPrg_OffAxis = new TelmeDor.VELRETORButton();
      this.prg_numTBOffAxOverrun = new TelmeDor.NumericTextBox();
      this.label_OffAxis_Unit1 = new System.Windows.Forms.Label();
      this.prg_numTBOffAxDistance = new TelmeDor.NumericTextBox();
      this.prg_numTBoffAxStart = new TelmeDor.NumericTextBox();
      this.prg_labelOffAxDistance = new System.Windows.Forms.Label();
      this.checkBox_OffAxis_Bidir = new System.Windows.Forms.CheckBox();
      this.prg_labelOffAxStart = new System.Windows.Forms.Label();
      this.prg_numTBOffAxEnd = new TelmeDor.NumericTextBox();
      this.label_prgOffAxis = new System.Windows.Forms.Label();
      this.ClientPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dGr)).BeginInit();
      this.panelGrid.SuspendLayout();
      this.panelPrg.SuspendLayout();
      this.velretorPanel2.SuspendLayout();
      this.velretorPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panelBar.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabPry.SuspendLayout();
      this.tabSec.SuspendLayout();
      this.tabGrad.SuspendLayout();
      this.panelGraTbl.SuspendLayout();
      this.panelGraSim.SuspendLayout();
      this.tabMain.SuspendLayout();
      this.pitch.SuspendLayout();
      this.stra.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panelStraSimp.SuspendLayout();
      this.panelStraNorm.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grAxis)).BeginInit();
      this.panel3.SuspendLayout();
      this.panelPrg_OffAxis.SuspendLayout();
      this.velretorPanel_OffAxisOffset.SuspendLayout();
      this.velretorPanel_OffAxisParams.SuspendLayout();
      this.SuspendLayout();
      // 
      // captionBar
      // 
      resources.ApplyResources(this.captionBar, "captionBar");
      // 
      // ClientPanel
      // 
      this.ClientPanel.Controls.Add(this.panelBar);
      this.ClientPanel.Controls.Add(this.splitter1);
      this.ClientPanel.Controls.Add(this.panelGrid);
      this.ClientPanel.Controls.Add(this.panel3);
      resources.ApplyResources(this.ClientPanel, "ClientPanel");
      // 
      // mainMenuVELRETOR
      // 
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_Import);
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_Export);
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_Save);
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_ClrPoints);
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_Check);
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_Prg);
      this.mainMenuVELRETOR.MenuItems.Add(this.menu_PrgOffAxis);
      // 
      // menu_Import
      // 
      this.menu_Import.ImageVerticalMiddle = true;
      this.menu_Import.MenuImage = null;
      resources.ApplyResources(this.menu_Import, "menu_Import");
      this.menu_Import.Type = TelmeDor.VelretorMenuItem.tItemMode.Action;
      this.menu_Import.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Import_Command);
      // 
      // menu_Export
      // 
      this.menu_Export.ImageVerticalMiddle = true;
      this.menu_Export.MenuImage = null;
      resources.ApplyResources(this.menu_Export, "menu_Export");
      this.menu_Export.Type = TelmeDor.VelretorMenuItem.tItemMode.Action;
      this.menu_Export.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Export_Command);
      // 
      // menu_Save
      // 
      this.menu_Save.ImageVerticalMiddle = true;
      this.menu_Save.MenuImage = null;
      resources.ApplyResources(this.menu_Save, "menu_Save");
      this.menu_Save.Type = TelmeDor.VelretorMenuItem.tItemMode.Action;
      this.menu_Save.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Save_Click);
      // 
      // menu_PrgOffAxis
      // 
      this.menu_PrgOffAxis.ImageVerticalMiddle = true;
      this.menu_PrgOffAxis.MenuImage = null;
      resources.ApplyResources(this.menu_PrgOffAxis, "menu_PrgOffAxis");
      this.menu_PrgOffAxis.Type = TelmeDor.VelretorMenuItem.tItemMode.State;
      this.menu_PrgOffAxis.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_PrgOffAxis_Command);
      // 
      // dGr
      // 
      this.dGr.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.dGr.CaptionVisible = false;
      this.dGr.DataMember = "";
      resources.ApplyResources(this.dGr, "dGr");
      this.dGr.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dGr.Name = "dGr";
      this.dGr.ReadOnly = true;
      this.dGr.RowHeaderWidth = 5;
      this.dGr.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle2});
      this.dGr.CurrentCellChanged += new System.EventHandler(this.dGr_CurrentCellChanged);
      this.dGr.DoubleClick += new System.EventHandler(this.dGr_DoubleClick);
      this.dGr.GotFocus += new System.EventHandler(this.dGr_GotFocus);
      this.dGr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dGr_KeyPress);
      this.dGr.LostFocus += new System.EventHandler(this.dGr_LostFocus);
      // 
      // dataGridTableStyle2
      // 
      this.dataGridTableStyle2.DataGrid = this.dGr;
      this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dataGridTableStyle2.MappingName = "Single[]";
      // 
      // textVal
      // 
      this.textVal.AllEnabled = false;
      this.textVal.AutoBackColor = false;
      resources.ApplyResources(this.textVal, "textVal");
      this.textVal.LimitValEnable = false;
      this.textVal.MaxVal = 0D;
      this.textVal.MinVal = 0D;
      this.textVal.Name = "textVal";
      this.textVal.ToleranceInput = false;
      this.textVal.VisibleDecimal = true;
      this.textVal.VisibleHashMark = false;
      this.textVal.VisibleIncrement = false;
      this.textVal.VisibleNegative = true;
      this.textVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textVal_KeyPress);
      this.textVal.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textVal_KeyUp);
      this.textVal.Validating += new System.ComponentModel.CancelEventHandler(this.textVal_Validating);
      this.textVal.Validated += new System.EventHandler(this.textVal_Validated);
      // 
      // panelGrid
      // 
      this.panelGrid.BackColor = System.Drawing.SystemColors.Window;
      this.panelGrid.Controls.Add(this.dGr);
      this.panelGrid.Controls.Add(this.textVal);
      resources.ApplyResources(this.panelGrid, "panelGrid");
      this.panelGrid.Name = "panelGrid";
      // 
      // panelPrg
      // 
      this.panelPrg.BorderColor = System.Drawing.SystemColors.GrayText;
      this.panelPrg.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Solid;
      this.panelPrg.Controls.Add(this.velretorPanel2);
      this.panelPrg.Controls.Add(this.velretorPanel1);
      this.panelPrg.Controls.Add(this.prg_LabelName);
      resources.ApplyResources(this.panelPrg, "panelPrg");
      this.panelPrg.Name = "panelPrg";
      // 
      // velretorPanel2
      // 
      this.velretorPanel2.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorPanel2.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Solid;
      this.velretorPanel2.Controls.Add(this.prg_LabMM4);
      this.velretorPanel2.Controls.Add(this.label22);
      this.velretorPanel2.Controls.Add(this.prg_numPoints);
      this.velretorPanel2.Controls.Add(this.prg_LabMM3);
      this.velretorPanel2.Controls.Add(this.prg_LabMM2);
      this.velretorPanel2.Controls.Add(this.prg_numCells);
      this.velretorPanel2.Controls.Add(this.prg_numLength);
      this.velretorPanel2.Controls.Add(this.prg_numEndPoint);
      this.velretorPanel2.Controls.Add(this.prg_numStrPoint);
      this.velretorPanel2.Controls.Add(this.label_EndPoint);
      this.velretorPanel2.Controls.Add(this.label_StartPoint);
      this.velretorPanel2.Controls.Add(this.label35);
      this.velretorPanel2.Controls.Add(this.label32);
      resources.ApplyResources(this.velretorPanel2, "velretorPanel2");
      this.velretorPanel2.Name = "velretorPanel2";
      // 
      // prg_LabMM4
      // 
      resources.ApplyResources(this.prg_LabMM4, "prg_LabMM4");
      this.prg_LabMM4.Name = "prg_LabMM4";
      // 
      // label22
      // 
      resources.ApplyResources(this.label22, "label22");
      this.label22.Name = "label22";
      // 
      // prg_numPoints
      // 
      this.prg_numPoints.AllEnabled = false;
      this.prg_numPoints.AutoBackColor = false;
      this.prg_numPoints.LimitValEnable = false;
      resources.ApplyResources(this.prg_numPoints, "prg_numPoints");
      this.prg_numPoints.MaxVal = 0D;
      this.prg_numPoints.MinVal = 0D;
      this.prg_numPoints.Name = "prg_numPoints";
      this.prg_numPoints.ReadOnly = true;
      this.prg_numPoints.ToleranceInput = false;
      this.prg_numPoints.VisibleDecimal = true;
      this.prg_numPoints.VisibleHashMark = false;
      this.prg_numPoints.VisibleIncrement = false;
      this.prg_numPoints.VisibleNegative = true;
      // 
      // prg_LabMM3
      // 
      resources.ApplyResources(this.prg_LabMM3, "prg_LabMM3");
      this.prg_LabMM3.Name = "prg_LabMM3";
      // 
      // prg_LabMM2
      // 
      resources.ApplyResources(this.prg_LabMM2, "prg_LabMM2");
      this.prg_LabMM2.Name = "prg_LabMM2";
      // 
      // prg_numCells
      // 
      this.prg_numCells.AllEnabled = false;
      this.prg_numCells.AutoBackColor = false;
      this.prg_numCells.LimitValEnable = false;
      resources.ApplyResources(this.prg_numCells, "prg_numCells");
      this.prg_numCells.MaxVal = 0D;
      this.prg_numCells.MinVal = 0D;
      this.prg_numCells.Name = "prg_numCells";
      this.prg_numCells.ReadOnly = true;
      this.prg_numCells.ToleranceInput = false;
      this.prg_numCells.VisibleDecimal = true;
      this.prg_numCells.VisibleHashMark = false;
      this.prg_numCells.VisibleIncrement = false;
      this.prg_numCells.VisibleNegative = true;
      // 
      // prg_numLength
      // 
      this.prg_numLength.AllEnabled = false;
      this.prg_numLength.AutoBackColor = false;
      this.prg_numLength.LimitValEnable = false;
      resources.ApplyResources(this.prg_numLength, "prg_numLength");
      this.prg_numLength.MaxVal = 0D;
      this.prg_numLength.MinVal = 0D;
      this.prg_numLength.Name = "prg_numLength";
      this.prg_numLength.ReadOnly = true;
      this.prg_numLength.ToleranceInput = false;
      this.prg_numLength.VisibleDecimal = true;
      this.prg_numLength.VisibleHashMark = false;
      this.prg_numLength.VisibleIncrement = false;
      this.prg_numLength.VisibleNegative = true;
      // 
      // prg_numEndPoint
      // 
      this.prg_numEndPoint.AllEnabled = false;
      this.prg_numEndPoint.AutoBackColor = false;
      this.prg_numEndPoint.LimitValEnable = false;
      resources.ApplyResources(this.prg_numEndPoint, "prg_numEndPoint");
      this.prg_numEndPoint.MaxVal = 0D;
      this.prg_numEndPoint.MinVal = 0D;
      this.prg_numEndPoint.Name = "prg_numEndPoint";
      this.prg_numEndPoint.ReadOnly = true;
      this.prg_numEndPoint.ToleranceInput = false;
      this.prg_numEndPoint.VisibleDecimal = true;
      this.prg_numEndPoint.VisibleHashMark = false;
      this.prg_numEndPoint.VisibleIncrement = false;
      this.prg_numEndPoint.VisibleNegative = true;
      // 
      // prg_numStrPoint
      // 
      this.prg_numStrPoint.AllEnabled = false;
      this.prg_numStrPoint.AutoBackColor = false;
      this.prg_numStrPoint.LimitValEnable = false;
      resources.ApplyResources(this.prg_numStrPoint, "prg_numStrPoint");
      this.prg_numStrPoint.MaxVal = 0D;
      this.prg_numStrPoint.MinVal = 0D;
      this.prg_numStrPoint.Name = "prg_numStrPoint";
      this.prg_numStrPoint.ReadOnly = true;
      this.prg_numStrPoint.ToleranceInput = false;
      this.prg_numStrPoint.VisibleDecimal = true;
      this.prg_numStrPoint.VisibleHashMark = false;
      this.prg_numStrPoint.VisibleIncrement = false;
      this.prg_numStrPoint.VisibleNegative = true;
      // 
      // label_EndPoint
      // 
      resources.ApplyResources(this.label_EndPoint, "label_EndPoint");
      this.label_EndPoint.Name = "label_EndPoint";
      // 
      // label_StartPoint
      // 
      resources.ApplyResources(this.label_StartPoint, "label_StartPoint");
      this.label_StartPoint.Name = "label_StartPoint";
      // 
      // label35
      // 
      resources.ApplyResources(this.label35, "label35");
      this.label35.Name = "label35";
      // 
      // label32
      // 
      resources.ApplyResources(this.label32, "label32");
      this.label32.Name = "label32";
      // 
      // velretorPanel1
      // 
      this.velretorPanel1.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorPanel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Solid;
      this.velretorPanel1.Controls.Add(this.label25);
      this.velretorPanel1.Controls.Add(this.prg_labelDwellTime);
      this.velretorPanel1.Controls.Add(this.prg_labelNoOfRuns);
      this.velretorPanel1.Controls.Add(this.prg_numTBDwellTime);
      this.velretorPanel1.Controls.Add(this.prg_numTBNoOfRuns);
      this.velretorPanel1.Controls.Add(this.labelOverrun);
      this.velretorPanel1.Controls.Add(this.prg_ButtonLim);
      this.velretorPanel1.Controls.Add(this.label30);
      this.velretorPanel1.Controls.Add(this.prg_ButtonPrg);
      this.velretorPanel1.Controls.Add(this.prg_numTxtOvrrn);
      this.velretorPanel1.Controls.Add(this.prg_LabMM1);
      this.velretorPanel1.Controls.Add(this.prg_numTxtDist);
      this.velretorPanel1.Controls.Add(this.prg_numTxtMLim);
      this.velretorPanel1.Controls.Add(this.label33);
      this.velretorPanel1.Controls.Add(this.prg_ChkReturn);
      this.velretorPanel1.Controls.Add(this.prg_numTxtPLim);
      this.velretorPanel1.Controls.Add(this.label31);
      resources.ApplyResources(this.velretorPanel1, "velretorPanel1");
      this.velretorPanel1.Name = "velretorPanel1";
      // 
      // label25
      // 
      resources.ApplyResources(this.label25, "label25");
      this.label25.Name = "label25";
      // 
      // prg_labelDwellTime
      // 
      resources.ApplyResources(this.prg_labelDwellTime, "prg_labelDwellTime");
      this.prg_labelDwellTime.Name = "prg_labelDwellTime";
      // 
      // prg_labelNoOfRuns
      // 
      resources.ApplyResources(this.prg_labelNoOfRuns, "prg_labelNoOfRuns");
      this.prg_labelNoOfRuns.Name = "prg_labelNoOfRuns";
      // 
      // prg_numTBDwellTime
      // 
      this.prg_numTBDwellTime.AllEnabled = false;
      this.prg_numTBDwellTime.AutoBackColor = false;
      this.prg_numTBDwellTime.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBDwellTime, "prg_numTBDwellTime");
      this.prg_numTBDwellTime.MaxVal = 0D;
      this.prg_numTBDwellTime.MinVal = 0D;
      this.prg_numTBDwellTime.Name = "prg_numTBDwellTime";
      this.prg_numTBDwellTime.ToleranceInput = false;
      this.prg_numTBDwellTime.VisibleDecimal = true;
      this.prg_numTBDwellTime.VisibleHashMark = false;
      this.prg_numTBDwellTime.VisibleIncrement = false;
      this.prg_numTBDwellTime.VisibleNegative = true;
      // 
      // prg_numTBNoOfRuns
      // 
      this.prg_numTBNoOfRuns.AllEnabled = false;
      this.prg_numTBNoOfRuns.AutoBackColor = false;
      this.prg_numTBNoOfRuns.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBNoOfRuns, "prg_numTBNoOfRuns");
      this.prg_numTBNoOfRuns.MaxVal = 0D;
      this.prg_numTBNoOfRuns.MinVal = 0D;
      this.prg_numTBNoOfRuns.Name = "prg_numTBNoOfRuns";
      this.prg_numTBNoOfRuns.ToleranceInput = false;
      this.prg_numTBNoOfRuns.VisibleDecimal = true;
      this.prg_numTBNoOfRuns.VisibleHashMark = false;
      this.prg_numTBNoOfRuns.VisibleIncrement = false;
      this.prg_numTBNoOfRuns.VisibleNegative = true;
      // 
      // labelOverrun
      // 
      resources.ApplyResources(this.labelOverrun, "labelOverrun");
      this.labelOverrun.Name = "labelOverrun";
      // 
      // prg_ButtonLim
      // 
      this.prg_ButtonLim.BorderColor = System.Drawing.SystemColors.GrayText;
      this.prg_ButtonLim.BorderRounded = true;
      this.prg_ButtonLim.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
      this.prg_ButtonLim.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.prg_ButtonLim.CaptureFocus = true;
      this.prg_ButtonLim.EnableBeepByDown = false;
      this.prg_ButtonLim.EnableStay = false;
      this.prg_ButtonLim.GlyphImage = null;
      this.prg_ButtonLim.ImageChangeClick = true;
      this.prg_ButtonLim.ImageChecked = false;
      this.prg_ButtonLim.ImageFromTwoBitmap = false;
      this.prg_ButtonLim.ImageMiddle = false;
      this.prg_ButtonLim.ImageNextText = false;
      this.prg_ButtonLim.ImageTransparent = false;
      this.prg_ButtonLim.ImageZoomFit = false;
      this.prg_ButtonLim.Inactiv = false;
      this.prg_ButtonLim.InactivVisible = false;
      resources.ApplyResources(this.prg_ButtonLim, "prg_ButtonLim");
      this.prg_ButtonLim.Multiline = true;
      this.prg_ButtonLim.Name = "prg_ButtonLim";
      this.prg_ButtonLim.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.prg_ButtonLim.VisibleFocus = true;
      this.prg_ButtonLim.Click += new System.EventHandler(this.prg_ButtonLim_Click);
      // 
      // label30
      // 
      resources.ApplyResources(this.label30, "label30");
      this.label30.Name = "label30";
      // 
      // prg_ButtonPrg
      // 
      this.prg_ButtonPrg.BorderColor = System.Drawing.SystemColors.GrayText;
      this.prg_ButtonPrg.BorderRounded = true;
      this.prg_ButtonPrg.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
      this.prg_ButtonPrg.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.prg_ButtonPrg.CaptureFocus = true;
      this.prg_ButtonPrg.EnableBeepByDown = false;
      this.prg_ButtonPrg.EnableStay = false;
      this.prg_ButtonPrg.GlyphImage = null;
      this.prg_ButtonPrg.ImageChangeClick = true;
      this.prg_ButtonPrg.ImageChecked = false;
      this.prg_ButtonPrg.ImageFromTwoBitmap = false;
      this.prg_ButtonPrg.ImageMiddle = false;
      this.prg_ButtonPrg.ImageNextText = false;
      this.prg_ButtonPrg.ImageTransparent = false;
      this.prg_ButtonPrg.ImageZoomFit = false;
      this.prg_ButtonPrg.Inactiv = false;
      this.prg_ButtonPrg.InactivVisible = false;
      resources.ApplyResources(this.prg_ButtonPrg, "prg_ButtonPrg");
      this.prg_ButtonPrg.Multiline = true;
      this.prg_ButtonPrg.Name = "prg_ButtonPrg";
      this.prg_ButtonPrg.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.prg_ButtonPrg.VisibleFocus = true;
      this.prg_ButtonPrg.Click += new System.EventHandler(this.prg_ButtonPrg_Click);
      // 
      // prg_numTxtOvrrn
      // 
      this.prg_numTxtOvrrn.AllEnabled = false;
      this.prg_numTxtOvrrn.AutoBackColor = false;
      this.prg_numTxtOvrrn.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTxtOvrrn, "prg_numTxtOvrrn");
      this.prg_numTxtOvrrn.MaxVal = 0D;
      this.prg_numTxtOvrrn.MinVal = 0D;
      this.prg_numTxtOvrrn.Name = "prg_numTxtOvrrn";
      this.prg_numTxtOvrrn.ToleranceInput = false;
      this.prg_numTxtOvrrn.VisibleDecimal = true;
      this.prg_numTxtOvrrn.VisibleHashMark = false;
      this.prg_numTxtOvrrn.VisibleIncrement = false;
      this.prg_numTxtOvrrn.VisibleNegative = true;
      this.prg_numTxtOvrrn.TextChanged += new System.EventHandler(this.measPrg_Linear_Refresh);
      // 
      // prg_LabMM1
      // 
      resources.ApplyResources(this.prg_LabMM1, "prg_LabMM1");
      this.prg_LabMM1.Name = "prg_LabMM1";
      // 
      // prg_numTxtDist
      // 
      this.prg_numTxtDist.AllEnabled = false;
      this.prg_numTxtDist.AutoBackColor = false;
      this.prg_numTxtDist.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTxtDist, "prg_numTxtDist");
      this.prg_numTxtDist.MaxVal = 0D;
      this.prg_numTxtDist.MinVal = 0D;
      this.prg_numTxtDist.Name = "prg_numTxtDist";
      this.prg_numTxtDist.ToleranceInput = false;
      this.prg_numTxtDist.VisibleDecimal = true;
      this.prg_numTxtDist.VisibleHashMark = false;
      this.prg_numTxtDist.VisibleIncrement = false;
      this.prg_numTxtDist.VisibleNegative = true;
      this.prg_numTxtDist.TextChanged += new System.EventHandler(this.measPrg_Linear_Refresh);
      // 
      // prg_numTxtMLim
      // 
      this.prg_numTxtMLim.AllEnabled = false;
      this.prg_numTxtMLim.AutoBackColor = false;
      this.prg_numTxtMLim.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTxtMLim, "prg_numTxtMLim");
      this.prg_numTxtMLim.MaxVal = 0D;
      this.prg_numTxtMLim.MinVal = 0D;
      this.prg_numTxtMLim.Name = "prg_numTxtMLim";
      this.prg_numTxtMLim.ToleranceInput = false;
      this.prg_numTxtMLim.VisibleDecimal = true;
      this.prg_numTxtMLim.VisibleHashMark = false;
      this.prg_numTxtMLim.VisibleIncrement = false;
      this.prg_numTxtMLim.VisibleNegative = true;
      this.prg_numTxtMLim.TextChanged += new System.EventHandler(this.measPrg_Linear_Refresh);
      // 
      // label33
      // 
      resources.ApplyResources(this.label33, "label33");
      this.label33.Name = "label33";
      // 
      // prg_ChkReturn
      // 
      resources.ApplyResources(this.prg_ChkReturn, "prg_ChkReturn");
      this.prg_ChkReturn.Name = "prg_ChkReturn";
      this.prg_ChkReturn.CheckStateChanged += new System.EventHandler(this.measPrg_Linear_Refresh);
      // 
      // prg_numTxtPLim
      // 
      this.prg_numTxtPLim.AllEnabled = false;
      this.prg_numTxtPLim.AutoBackColor = false;
      this.prg_numTxtPLim.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTxtPLim, "prg_numTxtPLim");
      this.prg_numTxtPLim.MaxVal = 0D;
      this.prg_numTxtPLim.MinVal = 0D;
      this.prg_numTxtPLim.Name = "prg_numTxtPLim";
      this.prg_numTxtPLim.ToleranceInput = false;
      this.prg_numTxtPLim.VisibleDecimal = true;
      this.prg_numTxtPLim.VisibleHashMark = false;
      this.prg_numTxtPLim.VisibleIncrement = false;
      this.prg_numTxtPLim.VisibleNegative = true;
      this.prg_numTxtPLim.TextChanged += new System.EventHandler(this.measPrg_Linear_Refresh);
      // 
      // label31
      // 
      resources.ApplyResources(this.label31, "label31");
      this.label31.Name = "label31";
      // 
      // prg_LabelName
      // 
      resources.ApplyResources(this.prg_LabelName, "prg_LabelName");
      this.prg_LabelName.Name = "prg_LabelName";
      // 
      // comboAxis
      // 
      resources.ApplyResources(this.comboAxis, "comboAxis");
      this.comboAxis.Name = "comboAxis";
      this.comboAxis.SelectedValueChanged += new System.EventHandler(this.comboAxis_SelectedValueChanged);
      // 
      // labelAxis
      // 
      resources.ApplyResources(this.labelAxis, "labelAxis");
      this.labelAxis.Name = "labelAxis";
      // 
      // checkEPC
      // 
      resources.ApplyResources(this.checkEPC, "checkEPC");
      this.checkEPC.Name = "checkEPC";
      this.checkEPC.CheckStateChanged += new System.EventHandler(this.chkChange);
      // 
      // checkBDC
      // 
      resources.ApplyResources(this.checkBDC, "checkBDC");
      this.checkBDC.Name = "checkBDC";
      this.checkBDC.CheckStateChanged += new System.EventHandler(this.chkChange);
      // 
      // checkCYC
      // 
      resources.ApplyResources(this.checkCYC, "checkCYC");
      this.checkCYC.Name = "checkCYC";
      this.checkCYC.CheckStateChanged += new System.EventHandler(this.chkChange);
      // 
      // textInterVal
      // 
      this.textInterVal.AllEnabled = false;
      this.textInterVal.AutoBackColor = false;
      this.textInterVal.LimitValEnable = false;
      resources.ApplyResources(this.textInterVal, "textInterVal");
      this.textInterVal.MaxVal = 0D;
      this.textInterVal.MinVal = 0D;
      this.textInterVal.Name = "textInterVal";
      this.textInterVal.Tag = "1";
      this.textInterVal.ToleranceInput = false;
      this.textInterVal.VisibleDecimal = true;
      this.textInterVal.VisibleHashMark = false;
      this.textInterVal.VisibleIncrement = false;
      this.textInterVal.VisibleNegative = false;
      this.textInterVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textInterVal.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // textZero
      // 
      this.textZero.AllEnabled = false;
      this.textZero.AutoBackColor = false;
      this.textZero.LimitValEnable = false;
      resources.ApplyResources(this.textZero, "textZero");
      this.textZero.MaxVal = 0D;
      this.textZero.MinVal = 0D;
      this.textZero.Name = "textZero";
      this.textZero.Tag = "2";
      this.textZero.ToleranceInput = false;
      this.textZero.VisibleDecimal = false;
      this.textZero.VisibleHashMark = false;
      this.textZero.VisibleIncrement = false;
      this.textZero.VisibleNegative = true;
      this.textZero.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textZero.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // textSmall
      // 
      this.textSmall.AllEnabled = false;
      this.textSmall.AutoBackColor = false;
      this.textSmall.LimitValEnable = false;
      resources.ApplyResources(this.textSmall, "textSmall");
      this.textSmall.MaxVal = 0D;
      this.textSmall.MinVal = 0D;
      this.textSmall.Name = "textSmall";
      this.textSmall.Tag = "3";
      this.textSmall.ToleranceInput = false;
      this.textSmall.VisibleDecimal = false;
      this.textSmall.VisibleHashMark = false;
      this.textSmall.VisibleIncrement = false;
      this.textSmall.VisibleNegative = false;
      this.textSmall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textSmall.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // textLarge
      // 
      this.textLarge.AllEnabled = false;
      this.textLarge.AutoBackColor = false;
      this.textLarge.LimitValEnable = false;
      resources.ApplyResources(this.textLarge, "textLarge");
      this.textLarge.MaxVal = 0D;
      this.textLarge.MinVal = 0D;
      this.textLarge.Name = "textLarge";
      this.textLarge.Tag = "4";
      this.textLarge.ToleranceInput = false;
      this.textLarge.VisibleDecimal = false;
      this.textLarge.VisibleHashMark = false;
      this.textLarge.VisibleIncrement = false;
      this.textLarge.VisibleNegative = false;
      this.textLarge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textLarge.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // textDir
      // 
      this.textDir.AllEnabled = false;
      this.textDir.AutoBackColor = false;
      this.textDir.LimitValEnable = false;
      resources.ApplyResources(this.textDir, "textDir");
      this.textDir.MaxVal = 0D;
      this.textDir.MinVal = 0D;
      this.textDir.Name = "textDir";
      this.textDir.Tag = "5";
      this.textDir.ToleranceInput = false;
      this.textDir.VisibleDecimal = false;
      this.textDir.VisibleHashMark = false;
      this.textDir.VisibleIncrement = false;
      this.textDir.VisibleNegative = false;
      this.textDir.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textDir.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // panel1
      // 
      this.panel1.BorderColor = System.Drawing.SystemColors.GrayText;
      this.panel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.None;
      this.panel1.Controls.Add(this.textDist);
      this.panel1.Controls.Add(this.label6);
      this.panel1.Controls.Add(this.textZero);
      this.panel1.Controls.Add(this.textSmall);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Controls.Add(this.textDir);
      this.panel1.Controls.Add(this.textInterVal);
      this.panel1.Controls.Add(this.label5);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.textLarge);
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.label4);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // textDist
      // 
      this.textDist.AllEnabled = false;
      this.textDist.AutoBackColor = false;
      this.textDist.LimitValEnable = false;
      resources.ApplyResources(this.textDist, "textDist");
      this.textDist.MaxVal = 0D;
      this.textDist.MinVal = 0D;
      this.textDist.Name = "textDist";
      this.textDist.Tag = "6";
      this.textDist.ToleranceInput = false;
      this.textDist.VisibleDecimal = true;
      this.textDist.VisibleHashMark = false;
      this.textDist.VisibleIncrement = false;
      this.textDist.VisibleNegative = false;
      this.textDist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textDist.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // panelBar
      // 
      resources.ApplyResources(this.panelBar, "panelBar");
      this.panelBar.Controls.Add(this.progressBar1);
      this.panelBar.Name = "panelBar";
      // 
      // progressBar1
      // 
      resources.ApplyResources(this.progressBar1, "progressBar1");
      this.progressBar1.Name = "progressBar1";
      // 
      // tabControl1
      // 
      resources.ApplyResources(this.tabControl1, "tabControl1");
      this.tabControl1.Controls.Add(this.tabPry);
      this.tabControl1.Controls.Add(this.tabSec);
      this.tabControl1.Controls.Add(this.tabGrad);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // tabPry
      // 
      this.tabPry.Controls.Add(this.checkEPC);
      this.tabPry.Controls.Add(this.panel1);
      this.tabPry.Controls.Add(this.checkCYC);
      this.tabPry.Controls.Add(this.checkBDC);
      resources.ApplyResources(this.tabPry, "tabPry");
      this.tabPry.Name = "tabPry";
      // 
      // tabSec
      // 
      this.tabSec.Controls.Add(this.textSper);
      this.tabSec.Controls.Add(this.label7);
      this.tabSec.Controls.Add(this.textSsm);
      this.tabSec.Controls.Add(this.label8);
      this.tabSec.Controls.Add(this.textSInt);
      this.tabSec.Controls.Add(this.label10);
      this.tabSec.Controls.Add(this.textSla);
      this.tabSec.Controls.Add(this.label12);
      this.tabSec.Controls.Add(this.checkESC);
      resources.ApplyResources(this.tabSec, "tabSec");
      this.tabSec.Name = "tabSec";
      // 
      // textSper
      // 
      this.textSper.AllEnabled = false;
      this.textSper.AutoBackColor = false;
      this.textSper.LimitValEnable = false;
      resources.ApplyResources(this.textSper, "textSper");
      this.textSper.MaxVal = 0D;
      this.textSper.MinVal = 0D;
      this.textSper.Name = "textSper";
      this.textSper.Tag = "10";
      this.textSper.ToleranceInput = false;
      this.textSper.VisibleDecimal = true;
      this.textSper.VisibleHashMark = false;
      this.textSper.VisibleIncrement = false;
      this.textSper.VisibleNegative = false;
      this.textSper.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textSper.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // textSsm
      // 
      this.textSsm.AllEnabled = false;
      this.textSsm.AutoBackColor = false;
      this.textSsm.LimitValEnable = false;
      resources.ApplyResources(this.textSsm, "textSsm");
      this.textSsm.MaxVal = 0D;
      this.textSsm.MinVal = 0D;
      this.textSsm.Name = "textSsm";
      this.textSsm.Tag = "8";
      this.textSsm.ToleranceInput = false;
      this.textSsm.VisibleDecimal = false;
      this.textSsm.VisibleHashMark = false;
      this.textSsm.VisibleIncrement = false;
      this.textSsm.VisibleNegative = false;
      this.textSsm.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textSsm.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // textSInt
      // 
      this.textSInt.AllEnabled = false;
      this.textSInt.AutoBackColor = false;
      this.textSInt.LimitValEnable = false;
      resources.ApplyResources(this.textSInt, "textSInt");
      this.textSInt.MaxVal = 0D;
      this.textSInt.MinVal = 0D;
      this.textSInt.Name = "textSInt";
      this.textSInt.Tag = "7";
      this.textSInt.ToleranceInput = false;
      this.textSInt.VisibleDecimal = true;
      this.textSInt.VisibleHashMark = false;
      this.textSInt.VisibleIncrement = false;
      this.textSInt.VisibleNegative = false;
      this.textSInt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textSInt.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // 
      // textSla
      // 
      this.textSla.AllEnabled = false;
      this.textSla.AutoBackColor = false;
      this.textSla.LimitValEnable = false;
      resources.ApplyResources(this.textSla, "textSla");
      this.textSla.MaxVal = 0D;
      this.textSla.MinVal = 0D;
      this.textSla.Name = "textSla";
      this.textSla.Tag = "9";
      this.textSla.ToleranceInput = false;
      this.textSla.VisibleDecimal = false;
      this.textSla.VisibleHashMark = false;
      this.textSla.VisibleIncrement = false;
      this.textSla.VisibleNegative = false;
      this.textSla.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textSla.Validating += new System.ComponentModel.CancelEventHandler(this.text_Validating);
      // 
      // label12
      // 
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // 
      // checkESC
      // 
      resources.ApplyResources(this.checkESC, "checkESC");
      this.checkESC.Name = "checkESC";
      this.checkESC.CheckStateChanged += new System.EventHandler(this.chkChange);
      // 
      // tabGrad
      // 
      this.tabGrad.Controls.Add(this.panelGraTbl);
      this.tabGrad.Controls.Add(this.textGraTimeConst);
      this.tabGrad.Controls.Add(this.label37);
      this.tabGrad.Controls.Add(this.panelGraSim);
      this.tabGrad.Controls.Add(this.checkGraGTB);
      this.tabGrad.Controls.Add(this.checkGraGCY);
      this.tabGrad.Controls.Add(this.checkGraEGC);
      resources.ApplyResources(this.tabGrad, "tabGrad");
      this.tabGrad.Name = "tabGrad";
      // 
      // panelGraTbl
      // 
      this.panelGraTbl.Controls.Add(this.textGraInterVal);
      this.panelGraTbl.Controls.Add(this.textGraMinVal);
      this.panelGraTbl.Controls.Add(this.label34);
      this.panelGraTbl.Controls.Add(this.label36);
      this.panelGraTbl.Controls.Add(this.textGraLarge);
      this.panelGraTbl.Controls.Add(this.textGraSmall);
      this.panelGraTbl.Controls.Add(this.label24);
      this.panelGraTbl.Controls.Add(this.label23);
      resources.ApplyResources(this.panelGraTbl, "panelGraTbl");
      this.panelGraTbl.Name = "panelGraTbl";
      // 
      // textGraInterVal
      // 
      this.textGraInterVal.AllEnabled = false;
      this.textGraInterVal.AutoBackColor = false;
      this.textGraInterVal.LimitValEnable = false;
      resources.ApplyResources(this.textGraInterVal, "textGraInterVal");
      this.textGraInterVal.MaxVal = 0D;
      this.textGraInterVal.MinVal = 0D;
      this.textGraInterVal.Name = "textGraInterVal";
      this.textGraInterVal.Tag = "12";
      this.textGraInterVal.ToleranceInput = false;
      this.textGraInterVal.VisibleDecimal = false;
      this.textGraInterVal.VisibleHashMark = false;
      this.textGraInterVal.VisibleIncrement = false;
      this.textGraInterVal.VisibleNegative = false;
      this.textGraInterVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textGraSmall_KeyPress);
      this.textGraInterVal.Validating += new System.ComponentModel.CancelEventHandler(this.textGraSmall_Validating);
      // 
      // textGraMinVal
      // 
      this.textGraMinVal.AllEnabled = false;
      this.textGraMinVal.AutoBackColor = false;
      this.textGraMinVal.LimitValEnable = false;
      resources.ApplyResources(this.textGraMinVal, "textGraMinVal");
      this.textGraMinVal.MaxVal = 0D;
      this.textGraMinVal.MinVal = 0D;
      this.textGraMinVal.Name = "textGraMinVal";
      this.textGraMinVal.Tag = "11";
      this.textGraMinVal.ToleranceInput = false;
      this.textGraMinVal.VisibleDecimal = false;
      this.textGraMinVal.VisibleHashMark = false;
      this.textGraMinVal.VisibleIncrement = false;
      this.textGraMinVal.VisibleNegative = false;
      this.textGraMinVal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textGraSmall_KeyPress);
      this.textGraMinVal.Validating += new System.ComponentModel.CancelEventHandler(this.textGraSmall_Validating);
      // 
      // label34
      // 
      resources.ApplyResources(this.label34, "label34");
      this.label34.Name = "label34";
      // 
      // label36
      // 
      resources.ApplyResources(this.label36, "label36");
      this.label36.Name = "label36";
      // 
      // textGraLarge
      // 
      this.textGraLarge.AllEnabled = false;
      this.textGraLarge.AutoBackColor = false;
      this.textGraLarge.LimitValEnable = false;
      resources.ApplyResources(this.textGraLarge, "textGraLarge");
      this.textGraLarge.MaxVal = 0D;
      this.textGraLarge.MinVal = 0D;
      this.textGraLarge.Name = "textGraLarge";
      this.textGraLarge.Tag = "10";
      this.textGraLarge.ToleranceInput = false;
      this.textGraLarge.VisibleDecimal = false;
      this.textGraLarge.VisibleHashMark = false;
      this.textGraLarge.VisibleIncrement = false;
      this.textGraLarge.VisibleNegative = false;
      this.textGraLarge.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textGraSmall_KeyPress);
      this.textGraLarge.Validating += new System.ComponentModel.CancelEventHandler(this.textGraSmall_Validating);
      // 
      // textGraSmall
      // 
      this.textGraSmall.AllEnabled = false;
      this.textGraSmall.AutoBackColor = false;
      this.textGraSmall.LimitValEnable = false;
      resources.ApplyResources(this.textGraSmall, "textGraSmall");
      this.textGraSmall.MaxVal = 0D;
      this.textGraSmall.MinVal = 0D;
      this.textGraSmall.Name = "textGraSmall";
      this.textGraSmall.Tag = "9";
      this.textGraSmall.ToleranceInput = false;
      this.textGraSmall.VisibleDecimal = false;
      this.textGraSmall.VisibleHashMark = false;
      this.textGraSmall.VisibleIncrement = false;
      this.textGraSmall.VisibleNegative = false;
      this.textGraSmall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textGraSmall_KeyPress);
      this.textGraSmall.Validating += new System.ComponentModel.CancelEventHandler(this.textGraSmall_Validating);
      // 
      // label24
      // 
      resources.ApplyResources(this.label24, "label24");
      this.label24.Name = "label24";
      // 
      // label23
      // 
      resources.ApplyResources(this.label23, "label23");
      this.label23.Name = "label23";
      // 
      // textGraTimeConst
      // 
      this.textGraTimeConst.AllEnabled = false;
      this.textGraTimeConst.AutoBackColor = false;
      this.textGraTimeConst.LimitValEnable = false;
      resources.ApplyResources(this.textGraTimeConst, "textGraTimeConst");
      this.textGraTimeConst.MaxVal = 0D;
      this.textGraTimeConst.MinVal = 0D;
      this.textGraTimeConst.Name = "textGraTimeConst";
      this.textGraTimeConst.Tag = "13";
      this.textGraTimeConst.ToleranceInput = false;
      this.textGraTimeConst.VisibleDecimal = true;
      this.textGraTimeConst.VisibleHashMark = false;
      this.textGraTimeConst.VisibleIncrement = false;
      this.textGraTimeConst.VisibleNegative = false;
      this.textGraTimeConst.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textGraSmall_KeyPress);
      this.textGraTimeConst.Validating += new System.ComponentModel.CancelEventHandler(this.textGraSmall_Validating);
      // 
      // label37
      // 
      resources.ApplyResources(this.label37, "label37");
      this.label37.Name = "label37";
      // 
      // panelGraSim
      // 
      this.panelGraSim.Controls.Add(this.label26);
      this.panelGraSim.Controls.Add(this.label27);
      this.panelGraSim.Controls.Add(this.label28);
      this.panelGraSim.Controls.Add(this.label29);
      this.panelGraSim.Controls.Add(this.TextGraValD);
      this.panelGraSim.Controls.Add(this.TextGraPosA);
      this.panelGraSim.Controls.Add(this.TextGraValC);
      this.panelGraSim.Controls.Add(this.TextGraPosB);
      this.panelGraSim.Controls.Add(this.TextGraValB);
      this.panelGraSim.Controls.Add(this.TextGraPosC);
      this.panelGraSim.Controls.Add(this.TextGraValA);
      this.panelGraSim.Controls.Add(this.TextGraPosD);
      resources.ApplyResources(this.panelGraSim, "panelGraSim");
      this.panelGraSim.Name = "panelGraSim";
      // 
      // label26
      // 
      resources.ApplyResources(this.label26, "label26");
      this.label26.Name = "label26";
      // 
      // label27
      // 
      resources.ApplyResources(this.label27, "label27");
      this.label27.Name = "label27";
      // 
      // label28
      // 
      resources.ApplyResources(this.label28, "label28");
      this.label28.Name = "label28";
      // 
      // label29
      // 
      resources.ApplyResources(this.label29, "label29");
      this.label29.Name = "label29";
      // 
      // TextGraValD
      // 
      this.TextGraValD.AllEnabled = false;
      this.TextGraValD.AutoBackColor = false;
      this.TextGraValD.LimitValEnable = false;
      resources.ApplyResources(this.TextGraValD, "TextGraValD");
      this.TextGraValD.MaxVal = 0D;
      this.TextGraValD.MinVal = 0D;
      this.TextGraValD.Name = "TextGraValD";
      this.TextGraValD.Tag = "8";
      this.TextGraValD.ToleranceInput = false;
      this.TextGraValD.VisibleDecimal = true;
      this.TextGraValD.VisibleHashMark = false;
      this.TextGraValD.VisibleIncrement = false;
      this.TextGraValD.VisibleNegative = true;
      this.TextGraValD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraValD.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraPosA
      // 
      this.TextGraPosA.AllEnabled = false;
      this.TextGraPosA.AutoBackColor = false;
      this.TextGraPosA.LimitValEnable = false;
      resources.ApplyResources(this.TextGraPosA, "TextGraPosA");
      this.TextGraPosA.MaxVal = 0D;
      this.TextGraPosA.MinVal = 0D;
      this.TextGraPosA.Name = "TextGraPosA";
      this.TextGraPosA.Tag = "1";
      this.TextGraPosA.ToleranceInput = false;
      this.TextGraPosA.VisibleDecimal = true;
      this.TextGraPosA.VisibleHashMark = false;
      this.TextGraPosA.VisibleIncrement = false;
      this.TextGraPosA.VisibleNegative = true;
      this.TextGraPosA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraPosA.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraValC
      // 
      this.TextGraValC.AllEnabled = false;
      this.TextGraValC.AutoBackColor = false;
      this.TextGraValC.LimitValEnable = false;
      resources.ApplyResources(this.TextGraValC, "TextGraValC");
      this.TextGraValC.MaxVal = 0D;
      this.TextGraValC.MinVal = 0D;
      this.TextGraValC.Name = "TextGraValC";
      this.TextGraValC.Tag = "7";
      this.TextGraValC.ToleranceInput = false;
      this.TextGraValC.VisibleDecimal = true;
      this.TextGraValC.VisibleHashMark = false;
      this.TextGraValC.VisibleIncrement = false;
      this.TextGraValC.VisibleNegative = true;
      this.TextGraValC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraValC.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraPosB
      // 
      this.TextGraPosB.AllEnabled = false;
      this.TextGraPosB.AutoBackColor = false;
      this.TextGraPosB.LimitValEnable = false;
      resources.ApplyResources(this.TextGraPosB, "TextGraPosB");
      this.TextGraPosB.MaxVal = 0D;
      this.TextGraPosB.MinVal = 0D;
      this.TextGraPosB.Name = "TextGraPosB";
      this.TextGraPosB.Tag = "2";
      this.TextGraPosB.ToleranceInput = false;
      this.TextGraPosB.VisibleDecimal = true;
      this.TextGraPosB.VisibleHashMark = false;
      this.TextGraPosB.VisibleIncrement = false;
      this.TextGraPosB.VisibleNegative = true;
      this.TextGraPosB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraPosB.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraValB
      // 
      this.TextGraValB.AllEnabled = false;
      this.TextGraValB.AutoBackColor = false;
      this.TextGraValB.LimitValEnable = false;
      resources.ApplyResources(this.TextGraValB, "TextGraValB");
      this.TextGraValB.MaxVal = 0D;
      this.TextGraValB.MinVal = 0D;
      this.TextGraValB.Name = "TextGraValB";
      this.TextGraValB.Tag = "6";
      this.TextGraValB.ToleranceInput = false;
      this.TextGraValB.VisibleDecimal = true;
      this.TextGraValB.VisibleHashMark = false;
      this.TextGraValB.VisibleIncrement = false;
      this.TextGraValB.VisibleNegative = true;
      this.TextGraValB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraValB.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraPosC
      // 
      this.TextGraPosC.AllEnabled = false;
      this.TextGraPosC.AutoBackColor = false;
      this.TextGraPosC.LimitValEnable = false;
      resources.ApplyResources(this.TextGraPosC, "TextGraPosC");
      this.TextGraPosC.MaxVal = 0D;
      this.TextGraPosC.MinVal = 0D;
      this.TextGraPosC.Name = "TextGraPosC";
      this.TextGraPosC.Tag = "3";
      this.TextGraPosC.ToleranceInput = false;
      this.TextGraPosC.VisibleDecimal = true;
      this.TextGraPosC.VisibleHashMark = false;
      this.TextGraPosC.VisibleIncrement = false;
      this.TextGraPosC.VisibleNegative = true;
      this.TextGraPosC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraPosC.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraValA
      // 
      this.TextGraValA.AllEnabled = false;
      this.TextGraValA.AutoBackColor = false;
      this.TextGraValA.LimitValEnable = false;
      resources.ApplyResources(this.TextGraValA, "TextGraValA");
      this.TextGraValA.MaxVal = 0D;
      this.TextGraValA.MinVal = 0D;
      this.TextGraValA.Name = "TextGraValA";
      this.TextGraValA.Tag = "5";
      this.TextGraValA.ToleranceInput = false;
      this.TextGraValA.VisibleDecimal = true;
      this.TextGraValA.VisibleHashMark = false;
      this.TextGraValA.VisibleIncrement = false;
      this.TextGraValA.VisibleNegative = true;
      this.TextGraValA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraValA.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // TextGraPosD
      // 
      this.TextGraPosD.AllEnabled = false;
      this.TextGraPosD.AutoBackColor = false;
      this.TextGraPosD.LimitValEnable = false;
      resources.ApplyResources(this.TextGraPosD, "TextGraPosD");
      this.TextGraPosD.MaxVal = 0D;
      this.TextGraPosD.MinVal = 0D;
      this.TextGraPosD.Name = "TextGraPosD";
      this.TextGraPosD.Tag = "4";
      this.TextGraPosD.ToleranceInput = false;
      this.TextGraPosD.VisibleDecimal = true;
      this.TextGraPosD.VisibleHashMark = false;
      this.TextGraPosD.VisibleIncrement = false;
      this.TextGraPosD.VisibleNegative = true;
      this.TextGraPosD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextGraPosA_KeyPress);
      this.TextGraPosD.Validating += new System.ComponentModel.CancelEventHandler(this.TextGraPosA_Validating);
      // 
      // checkGraGTB
      // 
      resources.ApplyResources(this.checkGraGTB, "checkGraGTB");
      this.checkGraGTB.Name = "checkGraGTB";
      this.checkGraGTB.CheckStateChanged += new System.EventHandler(this.checkGraGtb_CheckStateChanged);
      // 
      // checkGraGCY
      // 
      resources.ApplyResources(this.checkGraGCY, "checkGraGCY");
      this.checkGraGCY.Name = "checkGraGCY";
      // 
      // checkGraEGC
      // 
      resources.ApplyResources(this.checkGraEGC, "checkGraEGC");
      this.checkGraEGC.Name = "checkGraEGC";
      // 
      // velretorOpenFileDialog1
      // 
      this.velretorOpenFileDialog1.FileName = "";
      this.velretorOpenFileDialog1.Filter = "";
      this.velretorOpenFileDialog1.FilterIndex = 1;
      this.velretorOpenFileDialog1.InitialDirectory = "";
      // 
      // velretorSaveFileDialog1
      // 
      this.velretorSaveFileDialog1.FileName = "";
      this.velretorSaveFileDialog1.Filter = "";
      this.velretorSaveFileDialog1.FilterIndex = 1;
      this.velretorSaveFileDialog1.InitialDirectory = "";
      // 
      // tabMain
      // 
      this.tabMain.Controls.Add(this.pitch);
      this.tabMain.Controls.Add(this.stra);
      resources.ApplyResources(this.tabMain, "tabMain");
      this.tabMain.Name = "tabMain";
      this.tabMain.SelectedIndex = 0;
      this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
      // 
      // pitch
      // 
      this.pitch.Controls.Add(this.labelAxis);
      this.pitch.Controls.Add(this.comboAxis);
      this.pitch.Controls.Add(this.tabControl1);
      resources.ApplyResources(this.pitch, "pitch");
      this.pitch.Name = "pitch";
      // 
      // stra
      // 
      this.stra.Controls.Add(this.panel2);
      this.stra.Controls.Add(this.label9);
      this.stra.Controls.Add(this.comboChannel);
      resources.ApplyResources(this.stra, "stra");
      this.stra.Name = "stra";
      // 
      // panel2
      // 
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Controls.Add(this.panelStraSimp);
      this.panel2.Controls.Add(this.comboComp);
      this.panel2.Controls.Add(this.panelStraNorm);
      this.panel2.Controls.Add(this.label13);
      this.panel2.Controls.Add(this.checkSY);
      this.panel2.Controls.Add(this.label11);
      this.panel2.Controls.Add(this.comboMov);
      this.panel2.Controls.Add(this.grAxis);
      this.panel2.Name = "panel2";
      // 
      // panelStraSimp
      // 
      this.panelStraSimp.Controls.Add(this.label21);
      this.panelStraSimp.Controls.Add(this.label20);
      this.panelStraSimp.Controls.Add(this.label19);
      this.panelStraSimp.Controls.Add(this.label18);
      this.panelStraSimp.Controls.Add(this.textStraValD);
      this.panelStraSimp.Controls.Add(this.textStraValC);
      this.panelStraSimp.Controls.Add(this.textStraValB);
      this.panelStraSimp.Controls.Add(this.textStraValA);
      this.panelStraSimp.Controls.Add(this.textStraPosD);
      this.panelStraSimp.Controls.Add(this.textStraPosC);
      this.panelStraSimp.Controls.Add(this.textStraPosB);
      this.panelStraSimp.Controls.Add(this.textStraPosA);
      resources.ApplyResources(this.panelStraSimp, "panelStraSimp");
      this.panelStraSimp.Name = "panelStraSimp";
      // 
      // label21
      // 
      resources.ApplyResources(this.label21, "label21");
      this.label21.Name = "label21";
      // 
      // label20
      // 
      resources.ApplyResources(this.label20, "label20");
      this.label20.Name = "label20";
      // 
      // label19
      // 
      resources.ApplyResources(this.label19, "label19");
      this.label19.Name = "label19";
      // 
      // label18
      // 
      resources.ApplyResources(this.label18, "label18");
      this.label18.Name = "label18";
      // 
      // textStraValD
      // 
      this.textStraValD.AllEnabled = false;
      this.textStraValD.AutoBackColor = false;
      this.textStraValD.LimitValEnable = false;
      resources.ApplyResources(this.textStraValD, "textStraValD");
      this.textStraValD.MaxVal = 0D;
      this.textStraValD.MinVal = 0D;
      this.textStraValD.Name = "textStraValD";
      this.textStraValD.Tag = "34";
      this.textStraValD.ToleranceInput = false;
      this.textStraValD.VisibleDecimal = true;
      this.textStraValD.VisibleHashMark = false;
      this.textStraValD.VisibleIncrement = false;
      this.textStraValD.VisibleNegative = true;
      this.textStraValD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraValD.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraValC
      // 
      this.textStraValC.AllEnabled = false;
      this.textStraValC.AutoBackColor = false;
      this.textStraValC.LimitValEnable = false;
      resources.ApplyResources(this.textStraValC, "textStraValC");
      this.textStraValC.MaxVal = 0D;
      this.textStraValC.MinVal = 0D;
      this.textStraValC.Name = "textStraValC";
      this.textStraValC.Tag = "33";
      this.textStraValC.ToleranceInput = false;
      this.textStraValC.VisibleDecimal = true;
      this.textStraValC.VisibleHashMark = false;
      this.textStraValC.VisibleIncrement = false;
      this.textStraValC.VisibleNegative = true;
      this.textStraValC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraValC.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraValB
      // 
      this.textStraValB.AllEnabled = false;
      this.textStraValB.AutoBackColor = false;
      this.textStraValB.LimitValEnable = false;
      resources.ApplyResources(this.textStraValB, "textStraValB");
      this.textStraValB.MaxVal = 0D;
      this.textStraValB.MinVal = 0D;
      this.textStraValB.Name = "textStraValB";
      this.textStraValB.Tag = "32";
      this.textStraValB.ToleranceInput = false;
      this.textStraValB.VisibleDecimal = true;
      this.textStraValB.VisibleHashMark = false;
      this.textStraValB.VisibleIncrement = false;
      this.textStraValB.VisibleNegative = true;
      this.textStraValB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraValB.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraValA
      // 
      this.textStraValA.AllEnabled = false;
      this.textStraValA.AutoBackColor = false;
      this.textStraValA.LimitValEnable = false;
      resources.ApplyResources(this.textStraValA, "textStraValA");
      this.textStraValA.MaxVal = 0D;
      this.textStraValA.MinVal = 0D;
      this.textStraValA.Name = "textStraValA";
      this.textStraValA.Tag = "31";
      this.textStraValA.ToleranceInput = false;
      this.textStraValA.VisibleDecimal = true;
      this.textStraValA.VisibleHashMark = false;
      this.textStraValA.VisibleIncrement = false;
      this.textStraValA.VisibleNegative = true;
      this.textStraValA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraValA.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraPosD
      // 
      this.textStraPosD.AllEnabled = false;
      this.textStraPosD.AutoBackColor = false;
      this.textStraPosD.LimitValEnable = false;
      resources.ApplyResources(this.textStraPosD, "textStraPosD");
      this.textStraPosD.MaxVal = 0D;
      this.textStraPosD.MinVal = 0D;
      this.textStraPosD.Name = "textStraPosD";
      this.textStraPosD.Tag = "22";
      this.textStraPosD.ToleranceInput = false;
      this.textStraPosD.VisibleDecimal = true;
      this.textStraPosD.VisibleHashMark = false;
      this.textStraPosD.VisibleIncrement = false;
      this.textStraPosD.VisibleNegative = true;
      this.textStraPosD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraPosD.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraPosC
      // 
      this.textStraPosC.AllEnabled = false;
      this.textStraPosC.AutoBackColor = false;
      this.textStraPosC.LimitValEnable = false;
      resources.ApplyResources(this.textStraPosC, "textStraPosC");
      this.textStraPosC.MaxVal = 0D;
      this.textStraPosC.MinVal = 0D;
      this.textStraPosC.Name = "textStraPosC";
      this.textStraPosC.Tag = "21";
      this.textStraPosC.ToleranceInput = false;
      this.textStraPosC.VisibleDecimal = true;
      this.textStraPosC.VisibleHashMark = false;
      this.textStraPosC.VisibleIncrement = false;
      this.textStraPosC.VisibleNegative = true;
      this.textStraPosC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraPosC.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraPosB
      // 
      this.textStraPosB.AllEnabled = false;
      this.textStraPosB.AutoBackColor = false;
      this.textStraPosB.LimitValEnable = false;
      resources.ApplyResources(this.textStraPosB, "textStraPosB");
      this.textStraPosB.MaxVal = 0D;
      this.textStraPosB.MinVal = 0D;
      this.textStraPosB.Name = "textStraPosB";
      this.textStraPosB.Tag = "20";
      this.textStraPosB.ToleranceInput = false;
      this.textStraPosB.VisibleDecimal = true;
      this.textStraPosB.VisibleHashMark = false;
      this.textStraPosB.VisibleIncrement = false;
      this.textStraPosB.VisibleNegative = true;
      this.textStraPosB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraPosB.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // textStraPosA
      // 
      this.textStraPosA.AllEnabled = false;
      this.textStraPosA.AutoBackColor = false;
      this.textStraPosA.LimitValEnable = false;
      resources.ApplyResources(this.textStraPosA, "textStraPosA");
      this.textStraPosA.MaxVal = 0D;
      this.textStraPosA.MinVal = 0D;
      this.textStraPosA.Name = "textStraPosA";
      this.textStraPosA.Tag = "19";
      this.textStraPosA.ToleranceInput = false;
      this.textStraPosA.VisibleDecimal = true;
      this.textStraPosA.VisibleHashMark = false;
      this.textStraPosA.VisibleIncrement = false;
      this.textStraPosA.VisibleNegative = true;
      this.textStraPosA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textStraPosA_KeyPress);
      this.textStraPosA.Validating += new System.ComponentModel.CancelEventHandler(this.textStraPosA_Validating);
      // 
      // comboComp
      // 
      resources.ApplyResources(this.comboComp, "comboComp");
      this.comboComp.Name = "comboComp";
      this.comboComp.SelectedValueChanged += new System.EventHandler(this.comboComp_SelectedValueChanged);
      // 
      // panelStraNorm
      // 
      this.panelStraNorm.Controls.Add(this.textStraInterVal);
      this.panelStraNorm.Controls.Add(this.label17);
      this.panelStraNorm.Controls.Add(this.textStraZero);
      this.panelStraNorm.Controls.Add(this.label16);
      this.panelStraNorm.Controls.Add(this.textStraLarge);
      this.panelStraNorm.Controls.Add(this.label15);
      this.panelStraNorm.Controls.Add(this.textStraSmall);
      this.panelStraNorm.Controls.Add(this.label14);
      resources.ApplyResources(this.panelStraNorm, "panelStraNorm");
      this.panelStraNorm.Name = "panelStraNorm";
      // 
      // textStraInterVal
      // 
      resources.ApplyResources(this.textStraInterVal, "textStraInterVal");
      this.textStraInterVal.Name = "textStraInterVal";
      this.textStraInterVal.ReadOnly = true;
      this.textStraInterVal.Tag = "1";
      // 
      // label17
      // 
      resources.ApplyResources(this.label17, "label17");
      this.label17.Name = "label17";
      // 
      // textStraZero
      // 
      resources.ApplyResources(this.textStraZero, "textStraZero");
      this.textStraZero.Name = "textStraZero";
      this.textStraZero.ReadOnly = true;
      this.textStraZero.Tag = "1";
      // 
      // label16
      // 
      resources.ApplyResources(this.label16, "label16");
      this.label16.Name = "label16";
      // 
      // textStraLarge
      // 
      resources.ApplyResources(this.textStraLarge, "textStraLarge");
      this.textStraLarge.Name = "textStraLarge";
      this.textStraLarge.ReadOnly = true;
      this.textStraLarge.Tag = "1";
      // 
      // label15
      // 
      resources.ApplyResources(this.label15, "label15");
      this.label15.Name = "label15";
      // 
      // textStraSmall
      // 
      this.textStraSmall.AllEnabled = false;
      this.textStraSmall.AutoBackColor = false;
      this.textStraSmall.LimitValEnable = false;
      resources.ApplyResources(this.textStraSmall, "textStraSmall");
      this.textStraSmall.MaxVal = 0D;
      this.textStraSmall.MinVal = 0D;
      this.textStraSmall.Name = "textStraSmall";
      this.textStraSmall.Tag = "1";
      this.textStraSmall.ToleranceInput = false;
      this.textStraSmall.VisibleDecimal = false;
      this.textStraSmall.VisibleHashMark = false;
      this.textStraSmall.VisibleIncrement = false;
      this.textStraSmall.VisibleNegative = false;
      this.textStraSmall.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.text_Press);
      this.textStraSmall.Validating += new System.ComponentModel.CancelEventHandler(this.textStraSmall_Validating);
      // 
      // label14
      // 
      resources.ApplyResources(this.label14, "label14");
      this.label14.Name = "label14";
      // 
      // label13
      // 
      resources.ApplyResources(this.label13, "label13");
      this.label13.Name = "label13";
      // 
      // checkSY
      // 
      resources.ApplyResources(this.checkSY, "checkSY");
      this.checkSY.Name = "checkSY";
      this.checkSY.CheckStateChanged += new System.EventHandler(this.checkSY_CheckStateChanged);
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // comboMov
      // 
      resources.ApplyResources(this.comboMov, "comboMov");
      this.comboMov.Name = "comboMov";
      this.comboMov.SelectedValueChanged += new System.EventHandler(this.comboMov_SelectedValueChanged);
      // 
      // grAxis
      // 
      resources.ApplyResources(this.grAxis, "grAxis");
      this.grAxis.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.grAxis.CaptionVisible = false;
      this.grAxis.ColumnHeadersVisible = false;
      this.grAxis.DataMember = "";
      this.grAxis.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.grAxis.Name = "grAxis";
      this.grAxis.ParentRowsVisible = false;
      this.grAxis.PreferredColumnWidth = 80;
      this.grAxis.ReadOnly = true;
      this.grAxis.RowHeadersVisible = false;
      this.grAxis.RowHeaderWidth = 5;
      this.grAxis.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
      this.grAxis.CurrentCellChanged += new System.EventHandler(this.dGr_CurrentCellChanged);
      this.grAxis.GotFocus += new System.EventHandler(this.dGr_GotFocus);
      this.grAxis.LostFocus += new System.EventHandler(this.dGr_LostFocus);
      // 
      // dataGridTableStyle1
      // 
      this.dataGridTableStyle1.DataGrid = this.grAxis;
      this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.dataGridTextBoxColumn1,
            this.dataGridTextBoxColumn2,
            this.dataGridTextBoxColumn3});
      this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dataGridTableStyle1.MappingName = "DAxList";
      // 
      // dataGridTextBoxColumn1
      // 
      this.dataGridTextBoxColumn1.Format = "";
      this.dataGridTextBoxColumn1.FormatInfo = null;
      resources.ApplyResources(this.dataGridTextBoxColumn1, "dataGridTextBoxColumn1");
      // 
      // dataGridTextBoxColumn2
      // 
      this.dataGridTextBoxColumn2.Format = "";
      this.dataGridTextBoxColumn2.FormatInfo = null;
      resources.ApplyResources(this.dataGridTextBoxColumn2, "dataGridTextBoxColumn2");
      // 
      // dataGridTextBoxColumn3
      // 
      this.dataGridTextBoxColumn3.Format = "";
      this.dataGridTextBoxColumn3.FormatInfo = null;
      resources.ApplyResources(this.dataGridTextBoxColumn3, "dataGridTextBoxColumn3");
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // comboChannel
      // 
      resources.ApplyResources(this.comboChannel, "comboChannel");
      this.comboChannel.Name = "comboChannel";
      this.comboChannel.SelectedValueChanged += new System.EventHandler(this.comboAxis_SelectedValueChanged);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.tabMain);
      resources.ApplyResources(this.panel3, "panel3");
      this.panel3.Name = "panel3";
      // 
      // splitter1
      // 
      this.splitter1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
      resources.ApplyResources(this.splitter1, "splitter1");
      this.splitter1.Name = "splitter1";
      this.splitter1.TabStop = false;
      // 
      // menu_ClrPoints
      // 
      this.menu_ClrPoints.ImageVerticalMiddle = true;
      this.menu_ClrPoints.MenuImage = null;
      resources.ApplyResources(this.menu_ClrPoints, "menu_ClrPoints");
      this.menu_ClrPoints.Type = TelmeDor.VelretorMenuItem.tItemMode.Action;
      this.menu_ClrPoints.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_ClrPoints_Command);
      // 
      // menu_Check
      // 
      this.menu_Check.ImageVerticalMiddle = true;
      this.menu_Check.MenuImage = null;
      resources.ApplyResources(this.menu_Check, "menu_Check");
      this.menu_Check.Type = TelmeDor.VelretorMenuItem.tItemMode.Action;
      this.menu_Check.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Check_Command);
      // 
      // menu_Prg
      // 
      this.menu_Prg.ImageVerticalMiddle = true;
      this.menu_Prg.MenuImage = null;
      resources.ApplyResources(this.menu_Prg, "menu_Prg");
      this.menu_Prg.Type = TelmeDor.VelretorMenuItem.tItemMode.State;
      this.menu_Prg.Command += new TelmeDor.VelretorMenuItem.tCommand(this.menu_Prg_Command);
      // 
      // panelPrg_OffAxis
      // 
      this.panelPrg_OffAxis.BorderColor = System.Drawing.SystemColors.GrayText;
      this.panelPrg_OffAxis.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Solid;
      this.panelPrg_OffAxis.Controls.Add(this.label_MeasPrg_Linear);
      this.panelPrg_OffAxis.Controls.Add(this.label_MeasPrg_Rotary);
      this.panelPrg_OffAxis.Controls.Add(this.velretorPanel_OffAxisOffset);
      this.panelPrg_OffAxis.Controls.Add(this.comboBox_MeasPrg_Linear);
      this.panelPrg_OffAxis.Controls.Add(this.comboBox_MeasPrg_Rotary);
      this.panelPrg_OffAxis.Controls.Add(this.velretorPanel_OffAxisParams);
      this.panelPrg_OffAxis.Controls.Add(this.label_prgOffAxis);
      resources.ApplyResources(this.panelPrg_OffAxis, "panelPrg_OffAxis");
      this.panelPrg_OffAxis.Name = "panelPrg_OffAxis";
      // 
      // label_MeasPrg_Linear
      // 
      resources.ApplyResources(this.label_MeasPrg_Linear, "label_MeasPrg_Linear");
      this.label_MeasPrg_Linear.Name = "label_MeasPrg_Linear";
      // 
      // label_MeasPrg_Rotary
      // 
      resources.ApplyResources(this.label_MeasPrg_Rotary, "label_MeasPrg_Rotary");
      this.label_MeasPrg_Rotary.Name = "label_MeasPrg_Rotary";
      // 
      // velretorPanel_OffAxisOffset
      // 
      this.velretorPanel_OffAxisOffset.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorPanel_OffAxisOffset.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Solid;
      this.velretorPanel_OffAxisOffset.Controls.Add(this.velretorButton_Clear_OffAxisOffset);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.label_OffAxis_LinearUnit);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.label_OffAxis_RotaryUnit);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.label_OffAxis_Offset);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.label_OffAxis_Pos3);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.label_OffAxis_Pos2);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.label_OffAxis_Pos1);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Offset);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.velretorButton_GetPos3);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Linear3);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Angle3);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Linear2);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Angle1);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Angle2);
      this.velretorPanel_OffAxisOffset.Controls.Add(this.numericTB_OffAxis_Linear1);
      resources.ApplyResources(this.velretorPanel_OffAxisOffset, "velretorPanel_OffAxisOffset");
      this.velretorPanel_OffAxisOffset.Name = "velretorPanel_OffAxisOffset";
      // 
      // velretorButton_Clear_OffAxisOffset
      // 
      this.velretorButton_Clear_OffAxisOffset.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_Clear_OffAxisOffset.BorderRounded = true;
      this.velretorButton_Clear_OffAxisOffset.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
      this.velretorButton_Clear_OffAxisOffset.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.velretorButton_Clear_OffAxisOffset.CaptureFocus = true;
      this.velretorButton_Clear_OffAxisOffset.EnableBeepByDown = false;
      this.velretorButton_Clear_OffAxisOffset.EnableStay = false;
      this.velretorButton_Clear_OffAxisOffset.GlyphImage = null;
      this.velretorButton_Clear_OffAxisOffset.ImageChangeClick = true;
      this.velretorButton_Clear_OffAxisOffset.ImageChecked = false;
      this.velretorButton_Clear_OffAxisOffset.ImageFromTwoBitmap = false;
      this.velretorButton_Clear_OffAxisOffset.ImageMiddle = false;
      this.velretorButton_Clear_OffAxisOffset.ImageNextText = false;
      this.velretorButton_Clear_OffAxisOffset.ImageTransparent = false;
      this.velretorButton_Clear_OffAxisOffset.ImageZoomFit = false;
      this.velretorButton_Clear_OffAxisOffset.Inactiv = false;
      this.velretorButton_Clear_OffAxisOffset.InactivVisible = false;
      resources.ApplyResources(this.velretorButton_Clear_OffAxisOffset, "velretorButton_Clear_OffAxisOffset");
      this.velretorButton_Clear_OffAxisOffset.Multiline = true;
      this.velretorButton_Clear_OffAxisOffset.Name = "velretorButton_Clear_OffAxisOffset";
      this.velretorButton_Clear_OffAxisOffset.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_Clear_OffAxisOffset.VisibleFocus = true;
      this.velretorButton_Clear_OffAxisOffset.Click += new System.EventHandler(this.velretorButton_Clear_OffAxisOffset_Click);
      // 
      // label_OffAxis_LinearUnit
      // 
      resources.ApplyResources(this.label_OffAxis_LinearUnit, "label_OffAxis_LinearUnit");
      this.label_OffAxis_LinearUnit.Name = "label_OffAxis_LinearUnit";
      // 
      // label_OffAxis_RotaryUnit
      // 
      resources.ApplyResources(this.label_OffAxis_RotaryUnit, "label_OffAxis_RotaryUnit");
      this.label_OffAxis_RotaryUnit.Name = "label_OffAxis_RotaryUnit";
      // 
      // label_OffAxis_Offset
      // 
      resources.ApplyResources(this.label_OffAxis_Offset, "label_OffAxis_Offset");
      this.label_OffAxis_Offset.Name = "label_OffAxis_Offset";
      // 
      // label_OffAxis_Pos3
      // 
      resources.ApplyResources(this.label_OffAxis_Pos3, "label_OffAxis_Pos3");
      this.label_OffAxis_Pos3.Name = "label_OffAxis_Pos3";
      // 
      // label_OffAxis_Pos2
      // 
      resources.ApplyResources(this.label_OffAxis_Pos2, "label_OffAxis_Pos2");
      this.label_OffAxis_Pos2.Name = "label_OffAxis_Pos2";
      // 
      // label_OffAxis_Pos1
      // 
      resources.ApplyResources(this.label_OffAxis_Pos1, "label_OffAxis_Pos1");
      this.label_OffAxis_Pos1.Name = "label_OffAxis_Pos1";
      // 
      // numericTB_OffAxis_Offset
      // 
      this.numericTB_OffAxis_Offset.AllEnabled = false;
      this.numericTB_OffAxis_Offset.AutoBackColor = false;
      this.numericTB_OffAxis_Offset.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Offset, "numericTB_OffAxis_Offset");
      this.numericTB_OffAxis_Offset.MaxVal = 0D;
      this.numericTB_OffAxis_Offset.MinVal = 0D;
      this.numericTB_OffAxis_Offset.Name = "numericTB_OffAxis_Offset";
      this.numericTB_OffAxis_Offset.ReadOnly = true;
      this.numericTB_OffAxis_Offset.ToleranceInput = false;
      this.numericTB_OffAxis_Offset.VisibleDecimal = true;
      this.numericTB_OffAxis_Offset.VisibleHashMark = false;
      this.numericTB_OffAxis_Offset.VisibleIncrement = false;
      this.numericTB_OffAxis_Offset.VisibleNegative = true;
      // 
      // velretorButton_GetPos3
      // 
      this.velretorButton_GetPos3.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorButton_GetPos3.BorderRounded = true;
      this.velretorButton_GetPos3.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
      this.velretorButton_GetPos3.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.velretorButton_GetPos3.CaptureFocus = true;
      this.velretorButton_GetPos3.EnableBeepByDown = false;
      this.velretorButton_GetPos3.EnableStay = false;
      this.velretorButton_GetPos3.GlyphImage = null;
      this.velretorButton_GetPos3.ImageChangeClick = true;
      this.velretorButton_GetPos3.ImageChecked = false;
      this.velretorButton_GetPos3.ImageFromTwoBitmap = false;
      this.velretorButton_GetPos3.ImageMiddle = false;
      this.velretorButton_GetPos3.ImageNextText = false;
      this.velretorButton_GetPos3.ImageTransparent = false;
      this.velretorButton_GetPos3.ImageZoomFit = false;
      this.velretorButton_GetPos3.Inactiv = false;
      this.velretorButton_GetPos3.InactivVisible = false;
      resources.ApplyResources(this.velretorButton_GetPos3, "velretorButton_GetPos3");
      this.velretorButton_GetPos3.Multiline = true;
      this.velretorButton_GetPos3.Name = "velretorButton_GetPos3";
      this.velretorButton_GetPos3.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.velretorButton_GetPos3.VisibleFocus = true;
      this.velretorButton_GetPos3.Click += new System.EventHandler(this.velretorButton_GetPos_Click);
      // 
      // numericTB_OffAxis_Linear3
      // 
      this.numericTB_OffAxis_Linear3.AllEnabled = false;
      this.numericTB_OffAxis_Linear3.AutoBackColor = false;
      this.numericTB_OffAxis_Linear3.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Linear3, "numericTB_OffAxis_Linear3");
      this.numericTB_OffAxis_Linear3.MaxVal = 0D;
      this.numericTB_OffAxis_Linear3.MinVal = 0D;
      this.numericTB_OffAxis_Linear3.Name = "numericTB_OffAxis_Linear3";
      this.numericTB_OffAxis_Linear3.ToleranceInput = false;
      this.numericTB_OffAxis_Linear3.VisibleDecimal = true;
      this.numericTB_OffAxis_Linear3.VisibleHashMark = false;
      this.numericTB_OffAxis_Linear3.VisibleIncrement = false;
      this.numericTB_OffAxis_Linear3.VisibleNegative = true;
      this.numericTB_OffAxis_Linear3.Click += new System.EventHandler(this.numTB_OffAxis_Calculator_Click);
      this.numericTB_OffAxis_Linear3.TextChanged += new System.EventHandler(this.numericTB_OffAxis_TextChanged);
      // 
      // numericTB_OffAxis_Angle3
      // 
      this.numericTB_OffAxis_Angle3.AllEnabled = false;
      this.numericTB_OffAxis_Angle3.AutoBackColor = false;
      this.numericTB_OffAxis_Angle3.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Angle3, "numericTB_OffAxis_Angle3");
      this.numericTB_OffAxis_Angle3.MaxVal = 0D;
      this.numericTB_OffAxis_Angle3.MinVal = 0D;
      this.numericTB_OffAxis_Angle3.Name = "numericTB_OffAxis_Angle3";
      this.numericTB_OffAxis_Angle3.ToleranceInput = false;
      this.numericTB_OffAxis_Angle3.VisibleDecimal = true;
      this.numericTB_OffAxis_Angle3.VisibleHashMark = false;
      this.numericTB_OffAxis_Angle3.VisibleIncrement = false;
      this.numericTB_OffAxis_Angle3.VisibleNegative = true;
      this.numericTB_OffAxis_Angle3.Click += new System.EventHandler(this.numTB_OffAxis_Calculator_Click);
      this.numericTB_OffAxis_Angle3.TextChanged += new System.EventHandler(this.numericTB_OffAxis_TextChanged);
      // 
      // numericTB_OffAxis_Linear2
      // 
      this.numericTB_OffAxis_Linear2.AllEnabled = false;
      this.numericTB_OffAxis_Linear2.AutoBackColor = false;
      this.numericTB_OffAxis_Linear2.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Linear2, "numericTB_OffAxis_Linear2");
      this.numericTB_OffAxis_Linear2.MaxVal = 0D;
      this.numericTB_OffAxis_Linear2.MinVal = 0D;
      this.numericTB_OffAxis_Linear2.Name = "numericTB_OffAxis_Linear2";
      this.numericTB_OffAxis_Linear2.ToleranceInput = false;
      this.numericTB_OffAxis_Linear2.VisibleDecimal = true;
      this.numericTB_OffAxis_Linear2.VisibleHashMark = false;
      this.numericTB_OffAxis_Linear2.VisibleIncrement = false;
      this.numericTB_OffAxis_Linear2.VisibleNegative = true;
      this.numericTB_OffAxis_Linear2.Click += new System.EventHandler(this.numTB_OffAxis_Calculator_Click);
      this.numericTB_OffAxis_Linear2.TextChanged += new System.EventHandler(this.numericTB_OffAxis_TextChanged);
      // 
      // numericTB_OffAxis_Angle1
      // 
      this.numericTB_OffAxis_Angle1.AllEnabled = false;
      this.numericTB_OffAxis_Angle1.AutoBackColor = false;
      this.numericTB_OffAxis_Angle1.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Angle1, "numericTB_OffAxis_Angle1");
      this.numericTB_OffAxis_Angle1.MaxVal = 0D;
      this.numericTB_OffAxis_Angle1.MinVal = 0D;
      this.numericTB_OffAxis_Angle1.Name = "numericTB_OffAxis_Angle1";
      this.numericTB_OffAxis_Angle1.ToleranceInput = false;
      this.numericTB_OffAxis_Angle1.VisibleDecimal = true;
      this.numericTB_OffAxis_Angle1.VisibleHashMark = false;
      this.numericTB_OffAxis_Angle1.VisibleIncrement = false;
      this.numericTB_OffAxis_Angle1.VisibleNegative = true;
      this.numericTB_OffAxis_Angle1.Click += new System.EventHandler(this.numTB_OffAxis_Calculator_Click);
      this.numericTB_OffAxis_Angle1.TextChanged += new System.EventHandler(this.numericTB_OffAxis_TextChanged);
      // 
      // numericTB_OffAxis_Angle2
      // 
      this.numericTB_OffAxis_Angle2.AllEnabled = false;
      this.numericTB_OffAxis_Angle2.AutoBackColor = false;
      this.numericTB_OffAxis_Angle2.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Angle2, "numericTB_OffAxis_Angle2");
      this.numericTB_OffAxis_Angle2.MaxVal = 0D;
      this.numericTB_OffAxis_Angle2.MinVal = 0D;
      this.numericTB_OffAxis_Angle2.Name = "numericTB_OffAxis_Angle2";
      this.numericTB_OffAxis_Angle2.ToleranceInput = false;
      this.numericTB_OffAxis_Angle2.VisibleDecimal = true;
      this.numericTB_OffAxis_Angle2.VisibleHashMark = false;
      this.numericTB_OffAxis_Angle2.VisibleIncrement = false;
      this.numericTB_OffAxis_Angle2.VisibleNegative = true;
      this.numericTB_OffAxis_Angle2.Click += new System.EventHandler(this.numTB_OffAxis_Calculator_Click);
      this.numericTB_OffAxis_Angle2.TextChanged += new System.EventHandler(this.numericTB_OffAxis_TextChanged);
      // 
      // numericTB_OffAxis_Linear1
      // 
      this.numericTB_OffAxis_Linear1.AllEnabled = false;
      this.numericTB_OffAxis_Linear1.AutoBackColor = false;
      this.numericTB_OffAxis_Linear1.LimitValEnable = false;
      resources.ApplyResources(this.numericTB_OffAxis_Linear1, "numericTB_OffAxis_Linear1");
      this.numericTB_OffAxis_Linear1.MaxVal = 0D;
      this.numericTB_OffAxis_Linear1.MinVal = 0D;
      this.numericTB_OffAxis_Linear1.Name = "numericTB_OffAxis_Linear1";
      this.numericTB_OffAxis_Linear1.ToleranceInput = false;
      this.numericTB_OffAxis_Linear1.VisibleDecimal = true;
      this.numericTB_OffAxis_Linear1.VisibleHashMark = false;
      this.numericTB_OffAxis_Linear1.VisibleIncrement = false;
      this.numericTB_OffAxis_Linear1.VisibleNegative = true;
      this.numericTB_OffAxis_Linear1.Click += new System.EventHandler(this.numTB_OffAxis_Calculator_Click);
      this.numericTB_OffAxis_Linear1.TextChanged += new System.EventHandler(this.numericTB_OffAxis_TextChanged);
      // 
      // comboBox_MeasPrg_Linear
      // 
      this.comboBox_MeasPrg_Linear.FormattingEnabled = true;
      resources.ApplyResources(this.comboBox_MeasPrg_Linear, "comboBox_MeasPrg_Linear");
      this.comboBox_MeasPrg_Linear.Name = "comboBox_MeasPrg_Linear";
      this.comboBox_MeasPrg_Linear.SelectedIndexChanged += new System.EventHandler(this.comboBox_MeasPrg_Linear_SelectedIndexChanged);
      // 
      // comboBox_MeasPrg_Rotary
      // 
      this.comboBox_MeasPrg_Rotary.FormattingEnabled = true;
      resources.ApplyResources(this.comboBox_MeasPrg_Rotary, "comboBox_MeasPrg_Rotary");
      this.comboBox_MeasPrg_Rotary.Name = "comboBox_MeasPrg_Rotary";
      this.comboBox_MeasPrg_Rotary.SelectedIndexChanged += new System.EventHandler(this.comboBox_MeasPrg_Rotary_SelectedIndexChanged);
      // 
      // velretorPanel_OffAxisParams
      // 
      this.velretorPanel_OffAxisParams.BorderColor = System.Drawing.SystemColors.GrayText;
      this.velretorPanel_OffAxisParams.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Solid;
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxDwellTime);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxDwellTime);
      this.velretorPanel_OffAxisParams.Controls.Add(this.label_OffAxis_Unit3);
      this.velretorPanel_OffAxisParams.Controls.Add(this.label_OffAxis_Unit2);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxPoints);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxPoints);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxEnd);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxStartPt);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxEndPt);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxCells);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxNoOfRuns);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxNoOfRuns);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxEndPt);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxCells);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxStartPt);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxOverrun);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_ButtonPrg_OffAxis);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxOverrun);
      this.velretorPanel_OffAxisParams.Controls.Add(this.label_OffAxis_Unit1);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxDistance);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBoffAxStart);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxDistance);
      this.velretorPanel_OffAxisParams.Controls.Add(this.checkBox_OffAxis_Bidir);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_labelOffAxStart);
      this.velretorPanel_OffAxisParams.Controls.Add(this.prg_numTBOffAxEnd);
      resources.ApplyResources(this.velretorPanel_OffAxisParams, "velretorPanel_OffAxisParams");
      this.velretorPanel_OffAxisParams.Name = "velretorPanel_OffAxisParams";
      // 
      // prg_labelOffAxDwellTime
      // 
      resources.ApplyResources(this.prg_labelOffAxDwellTime, "prg_labelOffAxDwellTime");
      this.prg_labelOffAxDwellTime.Name = "prg_labelOffAxDwellTime";
      // 
      // prg_numTBOffAxDwellTime
      // 
      this.prg_numTBOffAxDwellTime.AllEnabled = false;
      this.prg_numTBOffAxDwellTime.AutoBackColor = false;
      this.prg_numTBOffAxDwellTime.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxDwellTime, "prg_numTBOffAxDwellTime");
      this.prg_numTBOffAxDwellTime.MaxVal = 0D;
      this.prg_numTBOffAxDwellTime.MinVal = 0D;
      this.prg_numTBOffAxDwellTime.Name = "prg_numTBOffAxDwellTime";
      this.prg_numTBOffAxDwellTime.ToleranceInput = false;
      this.prg_numTBOffAxDwellTime.VisibleDecimal = true;
      this.prg_numTBOffAxDwellTime.VisibleHashMark = false;
      this.prg_numTBOffAxDwellTime.VisibleIncrement = false;
      this.prg_numTBOffAxDwellTime.VisibleNegative = true;
      // 
      // label_OffAxis_Unit3
      // 
      resources.ApplyResources(this.label_OffAxis_Unit3, "label_OffAxis_Unit3");
      this.label_OffAxis_Unit3.Name = "label_OffAxis_Unit3";
      // 
      // label_OffAxis_Unit2
      // 
      resources.ApplyResources(this.label_OffAxis_Unit2, "label_OffAxis_Unit2");
      this.label_OffAxis_Unit2.Name = "label_OffAxis_Unit2";
      // 
      // prg_labelOffAxPoints
      // 
      resources.ApplyResources(this.prg_labelOffAxPoints, "prg_labelOffAxPoints");
      this.prg_labelOffAxPoints.Name = "prg_labelOffAxPoints";
      // 
      // prg_numTBOffAxPoints
      // 
      this.prg_numTBOffAxPoints.AllEnabled = false;
      this.prg_numTBOffAxPoints.AutoBackColor = false;
      this.prg_numTBOffAxPoints.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxPoints, "prg_numTBOffAxPoints");
      this.prg_numTBOffAxPoints.MaxVal = 0D;
      this.prg_numTBOffAxPoints.MinVal = 0D;
      this.prg_numTBOffAxPoints.Name = "prg_numTBOffAxPoints";
      this.prg_numTBOffAxPoints.ReadOnly = true;
      this.prg_numTBOffAxPoints.ToleranceInput = false;
      this.prg_numTBOffAxPoints.VisibleDecimal = true;
      this.prg_numTBOffAxPoints.VisibleHashMark = false;
      this.prg_numTBOffAxPoints.VisibleIncrement = false;
      this.prg_numTBOffAxPoints.VisibleNegative = true;
      // 
      // prg_labelOffAxEnd
      // 
      resources.ApplyResources(this.prg_labelOffAxEnd, "prg_labelOffAxEnd");
      this.prg_labelOffAxEnd.Name = "prg_labelOffAxEnd";
      // 
      // prg_numTBOffAxStartPt
      // 
      this.prg_numTBOffAxStartPt.AllEnabled = false;
      this.prg_numTBOffAxStartPt.AutoBackColor = false;
      this.prg_numTBOffAxStartPt.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxStartPt, "prg_numTBOffAxStartPt");
      this.prg_numTBOffAxStartPt.MaxVal = 0D;
      this.prg_numTBOffAxStartPt.MinVal = 0D;
      this.prg_numTBOffAxStartPt.Name = "prg_numTBOffAxStartPt";
      this.prg_numTBOffAxStartPt.ReadOnly = true;
      this.prg_numTBOffAxStartPt.ToleranceInput = false;
      this.prg_numTBOffAxStartPt.VisibleDecimal = true;
      this.prg_numTBOffAxStartPt.VisibleHashMark = false;
      this.prg_numTBOffAxStartPt.VisibleIncrement = false;
      this.prg_numTBOffAxStartPt.VisibleNegative = true;
      // 
      // prg_numTBOffAxEndPt
      // 
      this.prg_numTBOffAxEndPt.AllEnabled = false;
      this.prg_numTBOffAxEndPt.AutoBackColor = false;
      this.prg_numTBOffAxEndPt.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxEndPt, "prg_numTBOffAxEndPt");
      this.prg_numTBOffAxEndPt.MaxVal = 0D;
      this.prg_numTBOffAxEndPt.MinVal = 0D;
      this.prg_numTBOffAxEndPt.Name = "prg_numTBOffAxEndPt";
      this.prg_numTBOffAxEndPt.ReadOnly = true;
      this.prg_numTBOffAxEndPt.ToleranceInput = false;
      this.prg_numTBOffAxEndPt.VisibleDecimal = true;
      this.prg_numTBOffAxEndPt.VisibleHashMark = false;
      this.prg_numTBOffAxEndPt.VisibleIncrement = false;
      this.prg_numTBOffAxEndPt.VisibleNegative = true;
      // 
      // prg_labelOffAxCells
      // 
      resources.ApplyResources(this.prg_labelOffAxCells, "prg_labelOffAxCells");
      this.prg_labelOffAxCells.Name = "prg_labelOffAxCells";
      // 
      // prg_labelOffAxNoOfRuns
      // 
      resources.ApplyResources(this.prg_labelOffAxNoOfRuns, "prg_labelOffAxNoOfRuns");
      this.prg_labelOffAxNoOfRuns.Name = "prg_labelOffAxNoOfRuns";
      // 
      // prg_numTBOffAxNoOfRuns
      // 
      this.prg_numTBOffAxNoOfRuns.AllEnabled = false;
      this.prg_numTBOffAxNoOfRuns.AutoBackColor = false;
      this.prg_numTBOffAxNoOfRuns.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxNoOfRuns, "prg_numTBOffAxNoOfRuns");
      this.prg_numTBOffAxNoOfRuns.MaxVal = 0D;
      this.prg_numTBOffAxNoOfRuns.MinVal = 0D;
      this.prg_numTBOffAxNoOfRuns.Name = "prg_numTBOffAxNoOfRuns";
      this.prg_numTBOffAxNoOfRuns.ToleranceInput = false;
      this.prg_numTBOffAxNoOfRuns.VisibleDecimal = true;
      this.prg_numTBOffAxNoOfRuns.VisibleHashMark = false;
      this.prg_numTBOffAxNoOfRuns.VisibleIncrement = false;
      this.prg_numTBOffAxNoOfRuns.VisibleNegative = true;
      // 
      // prg_labelOffAxEndPt
      // 
      resources.ApplyResources(this.prg_labelOffAxEndPt, "prg_labelOffAxEndPt");
      this.prg_labelOffAxEndPt.Name = "prg_labelOffAxEndPt";
      // 
      // prg_numTBOffAxCells
      // 
      this.prg_numTBOffAxCells.AllEnabled = false;
      this.prg_numTBOffAxCells.AutoBackColor = false;
      this.prg_numTBOffAxCells.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxCells, "prg_numTBOffAxCells");
      this.prg_numTBOffAxCells.MaxVal = 0D;
      this.prg_numTBOffAxCells.MinVal = 0D;
      this.prg_numTBOffAxCells.Name = "prg_numTBOffAxCells";
      this.prg_numTBOffAxCells.ReadOnly = true;
      this.prg_numTBOffAxCells.ToleranceInput = false;
      this.prg_numTBOffAxCells.VisibleDecimal = true;
      this.prg_numTBOffAxCells.VisibleHashMark = false;
      this.prg_numTBOffAxCells.VisibleIncrement = false;
      this.prg_numTBOffAxCells.VisibleNegative = true;
      // 
      // prg_labelOffAxStartPt
      // 
      resources.ApplyResources(this.prg_labelOffAxStartPt, "prg_labelOffAxStartPt");
      this.prg_labelOffAxStartPt.Name = "prg_labelOffAxStartPt";
      // 
      // prg_labelOffAxOverrun
      // 
      resources.ApplyResources(this.prg_labelOffAxOverrun, "prg_labelOffAxOverrun");
      this.prg_labelOffAxOverrun.Name = "prg_labelOffAxOverrun";
      // 
      // prg_ButtonPrg_OffAxis
      // 
      this.prg_ButtonPrg_OffAxis.BorderColor = System.Drawing.SystemColors.GrayText;
      this.prg_ButtonPrg_OffAxis.BorderRounded = true;
      this.prg_ButtonPrg_OffAxis.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
      this.prg_ButtonPrg_OffAxis.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.prg_ButtonPrg_OffAxis.CaptureFocus = true;
      this.prg_ButtonPrg_OffAxis.EnableBeepByDown = false;
      this.prg_ButtonPrg_OffAxis.EnableStay = false;
      this.prg_ButtonPrg_OffAxis.GlyphImage = null;
      this.prg_ButtonPrg_OffAxis.ImageChangeClick = true;
      this.prg_ButtonPrg_OffAxis.ImageChecked = false;
      this.prg_ButtonPrg_OffAxis.ImageFromTwoBitmap = false;
      this.prg_ButtonPrg_OffAxis.ImageMiddle = false;
      this.prg_ButtonPrg_OffAxis.ImageNextText = false;
      this.prg_ButtonPrg_OffAxis.ImageTransparent = false;
      this.prg_ButtonPrg_OffAxis.ImageZoomFit = false;
      this.prg_ButtonPrg_OffAxis.Inactiv = false;
      this.prg_ButtonPrg_OffAxis.InactivVisible = false;
      resources.ApplyResources(this.prg_ButtonPrg_OffAxis, "prg_ButtonPrg_OffAxis");
      this.prg_ButtonPrg_OffAxis.Multiline = true;
      this.prg_ButtonPrg_OffAxis.Name = "prg_ButtonPrg_OffAxis";
      this.prg_ButtonPrg_OffAxis.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.prg_ButtonPrg_OffAxis.VisibleFocus = true;
      this.prg_ButtonPrg_OffAxis.Click += new System.EventHandler(this.prg_ButtonPrg_OffAxis_Click);
      // 
      // prg_numTBOffAxOverrun
      // 
      this.prg_numTBOffAxOverrun.AllEnabled = false;
      this.prg_numTBOffAxOverrun.AutoBackColor = false;
      this.prg_numTBOffAxOverrun.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxOverrun, "prg_numTBOffAxOverrun");
      this.prg_numTBOffAxOverrun.MaxVal = 0D;
      this.prg_numTBOffAxOverrun.MinVal = 0D;
      this.prg_numTBOffAxOverrun.Name = "prg_numTBOffAxOverrun";
      this.prg_numTBOffAxOverrun.ToleranceInput = false;
      this.prg_numTBOffAxOverrun.VisibleDecimal = true;
      this.prg_numTBOffAxOverrun.VisibleHashMark = false;
      this.prg_numTBOffAxOverrun.VisibleIncrement = false;
      this.prg_numTBOffAxOverrun.VisibleNegative = true;
      this.prg_numTBOffAxOverrun.TextChanged += new System.EventHandler(this.prg_numTBoffAx_TextChanged);
      // 
      // label_OffAxis_Unit1
      // 
      resources.ApplyResources(this.label_OffAxis_Unit1, "label_OffAxis_Unit1");
      this.label_OffAxis_Unit1.Name = "label_OffAxis_Unit1";
      // 
      // prg_numTBOffAxDistance
      // 
      this.prg_numTBOffAxDistance.AllEnabled = false;
      this.prg_numTBOffAxDistance.AutoBackColor = false;
      this.prg_numTBOffAxDistance.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxDistance, "prg_numTBOffAxDistance");
      this.prg_numTBOffAxDistance.MaxVal = 0D;
      this.prg_numTBOffAxDistance.MinVal = 0D;
      this.prg_numTBOffAxDistance.Name = "prg_numTBOffAxDistance";
      this.prg_numTBOffAxDistance.ToleranceInput = false;
      this.prg_numTBOffAxDistance.VisibleDecimal = true;
      this.prg_numTBOffAxDistance.VisibleHashMark = false;
      this.prg_numTBOffAxDistance.VisibleIncrement = false;
      this.prg_numTBOffAxDistance.VisibleNegative = true;
      this.prg_numTBOffAxDistance.TextChanged += new System.EventHandler(this.prg_numTBoffAx_TextChanged);
      // 
      // prg_numTBoffAxStart
      // 
      this.prg_numTBoffAxStart.AllEnabled = false;
      this.prg_numTBoffAxStart.AutoBackColor = false;
      this.prg_numTBoffAxStart.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBoffAxStart, "prg_numTBoffAxStart");
      this.prg_numTBoffAxStart.MaxVal = 0D;
      this.prg_numTBoffAxStart.MinVal = 0D;
      this.prg_numTBoffAxStart.Name = "prg_numTBoffAxStart";
      this.prg_numTBoffAxStart.ToleranceInput = false;
      this.prg_numTBoffAxStart.VisibleDecimal = true;
      this.prg_numTBoffAxStart.VisibleHashMark = false;
      this.prg_numTBoffAxStart.VisibleIncrement = false;
      this.prg_numTBoffAxStart.VisibleNegative = true;
      this.prg_numTBoffAxStart.TextChanged += new System.EventHandler(this.prg_numTBoffAx_TextChanged);
      // 
      // prg_labelOffAxDistance
      // 
      resources.ApplyResources(this.prg_labelOffAxDistance, "prg_labelOffAxDistance");
      this.prg_labelOffAxDistance.Name = "prg_labelOffAxDistance";
      // 
      // checkBox_OffAxis_Bidir
      // 
      this.checkBox_OffAxis_Bidir.Checked = true;
      this.checkBox_OffAxis_Bidir.CheckState = System.Windows.Forms.CheckState.Checked;
      resources.ApplyResources(this.checkBox_OffAxis_Bidir, "checkBox_OffAxis_Bidir");
      this.checkBox_OffAxis_Bidir.Name = "checkBox_OffAxis_Bidir";
      // 
      // prg_labelOffAxStart
      // 
      resources.ApplyResources(this.prg_labelOffAxStart, "prg_labelOffAxStart");
      this.prg_labelOffAxStart.Name = "prg_labelOffAxStart";
      // 
      // prg_numTBOffAxEnd
      // 
      this.prg_numTBOffAxEnd.AllEnabled = false;
      this.prg_numTBOffAxEnd.AutoBackColor = false;
      this.prg_numTBOffAxEnd.LimitValEnable = false;
      resources.ApplyResources(this.prg_numTBOffAxEnd, "prg_numTBOffAxEnd");
      this.prg_numTBOffAxEnd.MaxVal = 0D;
      this.prg_numTBOffAxEnd.MinVal = 0D;
      this.prg_numTBOffAxEnd.Name = "prg_numTBOffAxEnd";
      this.prg_numTBOffAxEnd.ToleranceInput = false;
      this.prg_numTBOffAxEnd.VisibleDecimal = true;
      this.prg_numTBOffAxEnd.VisibleHashMark = false;
      this.prg_numTBOffAxEnd.VisibleIncrement = false;
      this.prg_numTBOffAxEnd.VisibleNegative = true;
      this.prg_numTBOffAxEnd.TextChanged += new System.EventHandler(this.prg_numTBoffAx_TextChanged);
      // 
      // label_prgOffAxis
      // 
      resources.ApplyResources(this.label_prgOffAxis, "label_prgOffAxis");
      this.label_prgOffAxis.Name = "label_prgOffAxis";
      // 
      // Form_Compen
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSizeMain = new System.Drawing.Size(1164, 476);
      this.Controls.Add(this.panelPrg_OffAxis);
      this.Controls.Add(this.panelPrg);
      this.Name = "Form_Compen";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Compen_Closing);
      this.Controls.SetChildIndex(this.captionBar, 0);
      this.Controls.SetChildIndex(this.ClientPanel, 0);
      this.Controls.SetChildIndex(this.panelPrg, 0);
      this.Controls.SetChildIndex(this.panelPrg_OffAxis, 0);
      this.ClientPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dGr)).EndInit();
      this.panelGrid.ResumeLayout(false);
      this.panelGrid.PerformLayout();
      this.panelPrg.ResumeLayout(false);
      this.velretorPanel2.ResumeLayout(false);
      this.velretorPanel2.PerformLayout();
      this.velretorPanel1.ResumeLayout(false);
      this.velretorPanel1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panelBar.ResumeLayout(false);
      this.tabControl1.ResumeLayout(false);
      this.tabPry.ResumeLayout(false);
      this.tabSec.ResumeLayout(false);
      this.tabSec.PerformLayout();
      this.tabGrad.ResumeLayout(false);
      this.tabGrad.PerformLayout();
      this.panelGraTbl.ResumeLayout(false);
      this.panelGraTbl.PerformLayout();
      this.panelGraSim.ResumeLayout(false);
      this.panelGraSim.PerformLayout();
      this.tabMain.ResumeLayout(false);
      this.pitch.ResumeLayout(false);
      this.stra.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panelStraSimp.ResumeLayout(false);
      this.panelStraSimp.PerformLayout();
      this.panelStraNorm.ResumeLayout(false);
      this.panelStraNorm.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grAxis)).EndInit();
      this.panel3.ResumeLayout(false);
      this.panelPrg_OffAxis.ResumeLayout(false);
      this.velretorPanel_OffAxisOffset.ResumeLayout(false);
      this.velretorPanel_OffAxisOffset.PerformLayout();
      this.velretorPanel_OffAxisParams.ResumeLayout(false);
      this.velretorPanel_OffAxisParams.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
