/*
 * Builds a WinForms settings panel for an EtherCAT master, with controls for network adapter,
 * cycle time, command mode, DC behavior, startup end state, slave identity checks and ENI file
 * actions. The constructor only calls InitializeComponent, which creates the controls, nests them
 * in group boxes and wires one click handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALDERIO.ECAT
{
    public class MasterSettingsView : UserControl
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox_NetworkInterface;
        private GroupBox groupBox_CycleTime;
        private GroupBox groupBox_FileENI;
        private GroupBox groupBox_DcBehavior;
        private RadioButton radioButton_AutomDC;
        private RadioButton radioButton_NeverDC;
        private CheckBox checkBox_FirstSlaveDcRef;
        private GroupBox groupBox_LRW;
        private GroupBox groupBox2;
        private CheckBox checkBox_SerialNumbers;
        private CheckBox checkBox_RevisionNumbers;
        /// <summary>
        /// Parent of the four end-state radios, so WinForms lets only one of them be checked at a
        /// time.
        /// </summary>
        private GroupBox groupBox3;
        private RadioButton radioButton_SafeOp;
        private RadioButton radioButton_Op;
        private RadioButton radioButton_PreOp;
        private RadioButton radioButton_Init;

        private TelmeDor.VELRETORButton nctButton_ENI_View;
        private TelmeDor.VELRETORButton nctButton_ENI_Import;
        private TelmeDor.VELRETORButton nctButton_ENI_Export;
        private TelmeDor.VELRETORButton nctButton_decrCycTime;
        private TelmeDor.VELRETORButton nctButton_incrCycTime;
        private Label label_incrCycTime;
        private ComboBox comboBox_NetworkAdapter;
        /// <summary>
        /// Holds the cycle time as text, starting at "10000", beside a "usec" label.
        /// </summary>
        private TextBox textBox_cycleTime;
        private RadioButton radioButton_LRW;
        private RadioButton radioButton_LRD_LWR;
        private TelmeDor.VELRETORButton nctButton_ENI_Convert;
        private CheckBox checkBox_ENI_Standard;
        private TelmeDor.VELRETORButton nctButton_SelectDcClock;

        public MasterSettingsView()
        {

            InitializeComponent();
        }


        private void nctButton_ENI_Convert_Click(object sender, EventArgs e)
        {

        }
        #region Designer

        /// <summary>
        /// The container is disposed only on an explicit Dispose, not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control Name strings such as "comboBox1" differ from the field names, so any lookup by
        /// Name must use those strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_NetworkInterface = new System.Windows.Forms.GroupBox();
            this.comboBox_NetworkAdapter = new System.Windows.Forms.ComboBox();
            this.groupBox_CycleTime = new System.Windows.Forms.GroupBox();
            this.textBox_cycleTime = new System.Windows.Forms.TextBox();
            this.nctButton_decrCycTime = new TelmeDor.VELRETORButton();
            this.nctButton_incrCycTime = new TelmeDor.VELRETORButton();
            this.label_incrCycTime = new System.Windows.Forms.Label();
            this.groupBox_FileENI = new System.Windows.Forms.GroupBox();
            this.checkBox_ENI_Standard = new System.Windows.Forms.CheckBox();
            this.nctButton_ENI_Convert = new TelmeDor.VELRETORButton();
            this.nctButton_ENI_View = new TelmeDor.VELRETORButton();
            this.nctButton_ENI_Import = new TelmeDor.VELRETORButton();
            this.nctButton_ENI_Export = new TelmeDor.VELRETORButton();
            this.groupBox_DcBehavior = new System.Windows.Forms.GroupBox();
            this.checkBox_FirstSlaveDcRef = new System.Windows.Forms.CheckBox();
            this.nctButton_SelectDcClock = new TelmeDor.VELRETORButton();
            this.radioButton_NeverDC = new System.Windows.Forms.RadioButton();
            this.radioButton_AutomDC = new System.Windows.Forms.RadioButton();
            this.groupBox_LRW = new System.Windows.Forms.GroupBox();
            this.radioButton_LRD_LWR = new System.Windows.Forms.RadioButton();
            this.radioButton_LRW = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox_RevisionNumbers = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButton_Op = new System.Windows.Forms.RadioButton();
            this.radioButton_PreOp = new System.Windows.Forms.RadioButton();
            this.radioButton_Init = new System.Windows.Forms.RadioButton();
            this.radioButton_SafeOp = new System.Windows.Forms.RadioButton();
            this.checkBox_SerialNumbers = new System.Windows.Forms.CheckBox();
            this.groupBox_NetworkInterface.SuspendLayout();
            this.groupBox_CycleTime.SuspendLayout();
            this.groupBox_FileENI.SuspendLayout();
            this.groupBox_DcBehavior.SuspendLayout();
            this.groupBox_LRW.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_NetworkInterface
            // 
            this.groupBox_NetworkInterface.Controls.Add(this.comboBox_NetworkAdapter);
            this.groupBox_NetworkInterface.Location = new System.Drawing.Point(15, 22);
            this.groupBox_NetworkInterface.Name = "groupBox_NetworkInterface";
            this.groupBox_NetworkInterface.Size = new System.Drawing.Size(400, 60);
            this.groupBox_NetworkInterface.TabIndex = 0;
            this.groupBox_NetworkInterface.TabStop = false;
            this.groupBox_NetworkInterface.Text = "EtherCAT Network Interface";
            // 
            // comboBox_NetworkAdapter
            // 
            this.comboBox_NetworkAdapter.FormattingEnabled = true;
            this.comboBox_NetworkAdapter.Location = new System.Drawing.Point(6, 23);
            this.comboBox_NetworkAdapter.Name = "comboBox1";
            this.comboBox_NetworkAdapter.Size = new System.Drawing.Size(388, 21);
            this.comboBox_NetworkAdapter.TabIndex = 0;
            // 
            // groupBox_CycleTime
            // 
            this.groupBox_CycleTime.Controls.Add(this.textBox_cycleTime);
            this.groupBox_CycleTime.Controls.Add(this.nctButton_decrCycTime);
            this.groupBox_CycleTime.Controls.Add(this.nctButton_incrCycTime);
            this.groupBox_CycleTime.Controls.Add(this.label_incrCycTime);
            this.groupBox_CycleTime.Location = new System.Drawing.Point(15, 165);
            this.groupBox_CycleTime.Name = "groupBox_CycleTime";
            this.groupBox_CycleTime.Size = new System.Drawing.Size(197, 59);
            this.groupBox_CycleTime.TabIndex = 1;
            this.groupBox_CycleTime.TabStop = false;
            this.groupBox_CycleTime.Text = "EtherCAT Cycle Time";
            // 
            // textBox_cycleTime
            // 
            this.textBox_cycleTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBox_cycleTime.Location = new System.Drawing.Point(6, 22);
            this.textBox_cycleTime.Name = "textBox1";
            this.textBox_cycleTime.Size = new System.Drawing.Size(55, 21);
            this.textBox_cycleTime.TabIndex = 5;
            this.textBox_cycleTime.Text = "10000";
            this.textBox_cycleTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // nctButton_decrCycTime
            // 
            this.nctButton_decrCycTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_decrCycTime.BorderRounded = true;
            this.nctButton_decrCycTime.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_decrCycTime.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_decrCycTime.CaptureFocus = true;
            this.nctButton_decrCycTime.EnableBeepByDown = false;
            this.nctButton_decrCycTime.EnableStay = false;
            this.nctButton_decrCycTime.GlyphImage = null;
            this.nctButton_decrCycTime.ImageChangeClick = true;
            this.nctButton_decrCycTime.ImageChecked = false;
            this.nctButton_decrCycTime.ImageFromTwoBitmap = false;
            this.nctButton_decrCycTime.ImageMiddle = false;
            this.nctButton_decrCycTime.ImageNextText = false;
            this.nctButton_decrCycTime.ImageTransparent = false;
            this.nctButton_decrCycTime.ImageZoomFit = false;
            this.nctButton_decrCycTime.Inactiv = false;
            this.nctButton_decrCycTime.InactivVisible = false;
            this.nctButton_decrCycTime.Location = new System.Drawing.Point(149, 20);
            this.nctButton_decrCycTime.Multiline = false;
            this.nctButton_decrCycTime.Name = "nctButton2";
            this.nctButton_decrCycTime.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_decrCycTime.Size = new System.Drawing.Size(40, 28);
            this.nctButton_decrCycTime.TabIndex = 4;
            this.nctButton_decrCycTime.Text = "DEC";
            this.nctButton_decrCycTime.VisibleFocus = true;
            // 
            // nctButton_incrCycTime
            // 
            this.nctButton_incrCycTime.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_incrCycTime.BorderRounded = true;
            this.nctButton_incrCycTime.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_incrCycTime.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_incrCycTime.CaptureFocus = true;
            this.nctButton_incrCycTime.EnableBeepByDown = false;
            this.nctButton_incrCycTime.EnableStay = false;
            this.nctButton_incrCycTime.GlyphImage = null;
            this.nctButton_incrCycTime.ImageChangeClick = true;
            this.nctButton_incrCycTime.ImageChecked = false;
            this.nctButton_incrCycTime.ImageFromTwoBitmap = false;
            this.nctButton_incrCycTime.ImageMiddle = false;
            this.nctButton_incrCycTime.ImageNextText = false;
            this.nctButton_incrCycTime.ImageTransparent = false;
            this.nctButton_incrCycTime.ImageZoomFit = false;
            this.nctButton_incrCycTime.Inactiv = false;
            this.nctButton_incrCycTime.InactivVisible = false;
            this.nctButton_incrCycTime.Location = new System.Drawing.Point(101, 20);
            this.nctButton_incrCycTime.Multiline = false;
            this.nctButton_incrCycTime.Name = "nctButton1";
            this.nctButton_incrCycTime.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_incrCycTime.Size = new System.Drawing.Size(40, 28);
            this.nctButton_incrCycTime.TabIndex = 3;
            this.nctButton_incrCycTime.Text = "INC";
            this.nctButton_incrCycTime.VisibleFocus = true;
            // 
            // label_incrCycTime
            // 
            this.label_incrCycTime.AutoSize = true;
            this.label_incrCycTime.Location = new System.Drawing.Point(65, 25);
            this.label_incrCycTime.Name = "label1";
            this.label_incrCycTime.Size = new System.Drawing.Size(30, 13);
            this.label_incrCycTime.TabIndex = 0;
            this.label_incrCycTime.Text = "usec";
            // 
            // groupBox_FileENI
            // 
            this.groupBox_FileENI.Controls.Add(this.checkBox_ENI_Standard);
            this.groupBox_FileENI.Controls.Add(this.nctButton_ENI_Convert);
            this.groupBox_FileENI.Controls.Add(this.nctButton_ENI_View);
            this.groupBox_FileENI.Controls.Add(this.nctButton_ENI_Import);
            this.groupBox_FileENI.Controls.Add(this.nctButton_ENI_Export);
            this.groupBox_FileENI.Location = new System.Drawing.Point(15, 345);
            this.groupBox_FileENI.Name = "groupBox_FileENI";
            this.groupBox_FileENI.Size = new System.Drawing.Size(400, 80);
            this.groupBox_FileENI.TabIndex = 1;
            this.groupBox_FileENI.TabStop = false;
            this.groupBox_FileENI.Text = "EtherCAT Network Information (ENI)";
            // 
            // checkBox_ENI_Standard
            // 
            this.checkBox_ENI_Standard.AutoSize = true;
            this.checkBox_ENI_Standard.Location = new System.Drawing.Point(22, 56);
            this.checkBox_ENI_Standard.Name = "checkBox_ENI_Standard";
            this.checkBox_ENI_Standard.Size = new System.Drawing.Size(294, 17);
            this.checkBox_ENI_Standard.TabIndex = 4;
            this.checkBox_ENI_Standard.Text = "Export standard ENI, do not use vendorspecific elements";
            this.checkBox_ENI_Standard.UseVisualStyleBackColor = true;
            // 
            // nctButton_ENI_Convert
            // 
            this.nctButton_ENI_Convert.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ENI_Convert.BorderRounded = true;
            this.nctButton_ENI_Convert.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ENI_Convert.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ENI_Convert.CaptureFocus = true;
            this.nctButton_ENI_Convert.EnableBeepByDown = false;
            this.nctButton_ENI_Convert.EnableStay = false;
            this.nctButton_ENI_Convert.GlyphImage = null;
            this.nctButton_ENI_Convert.ImageChangeClick = true;
            this.nctButton_ENI_Convert.ImageChecked = false;
            this.nctButton_ENI_Convert.ImageFromTwoBitmap = false;
            this.nctButton_ENI_Convert.ImageMiddle = false;
            this.nctButton_ENI_Convert.ImageNextText = false;
            this.nctButton_ENI_Convert.ImageTransparent = false;
            this.nctButton_ENI_Convert.ImageZoomFit = false;
            this.nctButton_ENI_Convert.Inactiv = false;
            this.nctButton_ENI_Convert.InactivVisible = false;
            this.nctButton_ENI_Convert.Location = new System.Drawing.Point(300, 19);
            this.nctButton_ENI_Convert.Multiline = false;
            this.nctButton_ENI_Convert.Name = "nctButton_ENI_Convert";
            this.nctButton_ENI_Convert.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ENI_Convert.Size = new System.Drawing.Size(92, 28);
            this.nctButton_ENI_Convert.TabIndex = 3;
            this.nctButton_ENI_Convert.Text = "Convert";
            this.nctButton_ENI_Convert.VisibleFocus = true;
            this.nctButton_ENI_Convert.Click += nctButton_ENI_Convert_Click;
            // 
            // nctButton_ENI_View
            // 
            this.nctButton_ENI_View.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ENI_View.BorderRounded = true;
            this.nctButton_ENI_View.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ENI_View.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ENI_View.CaptureFocus = true;
            this.nctButton_ENI_View.EnableBeepByDown = false;
            this.nctButton_ENI_View.EnableStay = false;
            this.nctButton_ENI_View.GlyphImage = null;
            this.nctButton_ENI_View.ImageChangeClick = true;
            this.nctButton_ENI_View.ImageChecked = false;
            this.nctButton_ENI_View.ImageFromTwoBitmap = false;
            this.nctButton_ENI_View.ImageMiddle = false;
            this.nctButton_ENI_View.ImageNextText = false;
            this.nctButton_ENI_View.ImageTransparent = false;
            this.nctButton_ENI_View.ImageZoomFit = false;
            this.nctButton_ENI_View.Inactiv = false;
            this.nctButton_ENI_View.InactivVisible = false;
            this.nctButton_ENI_View.Location = new System.Drawing.Point(202, 19);
            this.nctButton_ENI_View.Multiline = false;
            this.nctButton_ENI_View.Name = "nctButton_ENI_View";
            this.nctButton_ENI_View.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ENI_View.Size = new System.Drawing.Size(92, 28);
            this.nctButton_ENI_View.TabIndex = 2;
            this.nctButton_ENI_View.Text = "View";
            this.nctButton_ENI_View.VisibleFocus = true;
            // 
            // nctButton_ENI_Import
            // 
            this.nctButton_ENI_Import.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ENI_Import.BorderRounded = true;
            this.nctButton_ENI_Import.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ENI_Import.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ENI_Import.CaptureFocus = true;
            this.nctButton_ENI_Import.EnableBeepByDown = false;
            this.nctButton_ENI_Import.EnableStay = false;
            this.nctButton_ENI_Import.GlyphImage = null;
            this.nctButton_ENI_Import.ImageChangeClick = true;
            this.nctButton_ENI_Import.ImageChecked = false;
            this.nctButton_ENI_Import.ImageFromTwoBitmap = false;
            this.nctButton_ENI_Import.ImageMiddle = false;
            this.nctButton_ENI_Import.ImageNextText = false;
            this.nctButton_ENI_Import.ImageTransparent = false;
            this.nctButton_ENI_Import.ImageZoomFit = false;
            this.nctButton_ENI_Import.Inactiv = false;
            this.nctButton_ENI_Import.InactivVisible = false;
            this.nctButton_ENI_Import.Location = new System.Drawing.Point(104, 19);
            this.nctButton_ENI_Import.Multiline = false;
            this.nctButton_ENI_Import.Name = "nctButton_ENI_Import";
            this.nctButton_ENI_Import.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ENI_Import.Size = new System.Drawing.Size(92, 28);
            this.nctButton_ENI_Import.TabIndex = 1;
            this.nctButton_ENI_Import.Text = "Import";
            this.nctButton_ENI_Import.VisibleFocus = true;
            // 
            // nctButton_ENI_Export
            // 
            this.nctButton_ENI_Export.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_ENI_Export.BorderRounded = true;
            this.nctButton_ENI_Export.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_ENI_Export.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_ENI_Export.CaptureFocus = true;
            this.nctButton_ENI_Export.EnableBeepByDown = false;
            this.nctButton_ENI_Export.EnableStay = false;
            this.nctButton_ENI_Export.GlyphImage = null;
            this.nctButton_ENI_Export.ImageChangeClick = true;
            this.nctButton_ENI_Export.ImageChecked = false;
            this.nctButton_ENI_Export.ImageFromTwoBitmap = false;
            this.nctButton_ENI_Export.ImageMiddle = false;
            this.nctButton_ENI_Export.ImageNextText = false;
            this.nctButton_ENI_Export.ImageTransparent = false;
            this.nctButton_ENI_Export.ImageZoomFit = false;
            this.nctButton_ENI_Export.Inactiv = false;
            this.nctButton_ENI_Export.InactivVisible = false;
            this.nctButton_ENI_Export.Location = new System.Drawing.Point(6, 19);
            this.nctButton_ENI_Export.Multiline = false;
            this.nctButton_ENI_Export.Name = "nctButton_ENI_Export";
            this.nctButton_ENI_Export.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_ENI_Export.Size = new System.Drawing.Size(92, 28);
            this.nctButton_ENI_Export.TabIndex = 0;
            this.nctButton_ENI_Export.Text = "Export";
            this.nctButton_ENI_Export.VisibleFocus = true;
            // 
            // groupBox_DcBehavior
            // 
            this.groupBox_DcBehavior.Controls.Add(this.checkBox_FirstSlaveDcRef);
            this.groupBox_DcBehavior.Controls.Add(this.nctButton_SelectDcClock);
            this.groupBox_DcBehavior.Controls.Add(this.radioButton_NeverDC);
            this.groupBox_DcBehavior.Controls.Add(this.radioButton_AutomDC);
            this.groupBox_DcBehavior.Location = new System.Drawing.Point(218, 90);
            this.groupBox_DcBehavior.Name = "groupBox_DcBehavior";
            this.groupBox_DcBehavior.Size = new System.Drawing.Size(197, 134);
            this.groupBox_DcBehavior.TabIndex = 2;
            this.groupBox_DcBehavior.TabStop = false;
            this.groupBox_DcBehavior.Text = "DC synchron behavior";
            // 
            // checkBox_FirstSlaveDcRef
            // 
            this.checkBox_FirstSlaveDcRef.AutoSize = true;
            this.checkBox_FirstSlaveDcRef.Location = new System.Drawing.Point(21, 67);
            this.checkBox_FirstSlaveDcRef.Name = "checkBox3";
            this.checkBox_FirstSlaveDcRef.Size = new System.Drawing.Size(150, 17);
            this.checkBox_FirstSlaveDcRef.TabIndex = 5;
            this.checkBox_FirstSlaveDcRef.Text = "Use first slave as DC Ref. ";
            this.checkBox_FirstSlaveDcRef.UseVisualStyleBackColor = true;
            // 
            // nctButton_SelectDcClock
            // 
            this.nctButton_SelectDcClock.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_SelectDcClock.BorderRounded = true;
            this.nctButton_SelectDcClock.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_SelectDcClock.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
            this.nctButton_SelectDcClock.CaptureFocus = true;
            this.nctButton_SelectDcClock.EnableBeepByDown = false;
            this.nctButton_SelectDcClock.EnableStay = false;
            this.nctButton_SelectDcClock.GlyphImage = null;
            this.nctButton_SelectDcClock.ImageChangeClick = true;
            this.nctButton_SelectDcClock.ImageChecked = false;
            this.nctButton_SelectDcClock.ImageFromTwoBitmap = false;
            this.nctButton_SelectDcClock.ImageMiddle = false;
            this.nctButton_SelectDcClock.ImageNextText = false;
            this.nctButton_SelectDcClock.ImageTransparent = false;
            this.nctButton_SelectDcClock.ImageZoomFit = false;
            this.nctButton_SelectDcClock.Inactiv = false;
            this.nctButton_SelectDcClock.InactivVisible = false;
            this.nctButton_SelectDcClock.Location = new System.Drawing.Point(7, 95);
            this.nctButton_SelectDcClock.Multiline = false;
            this.nctButton_SelectDcClock.Name = "nctButton_SelectDcClock";
            this.nctButton_SelectDcClock.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_SelectDcClock.Size = new System.Drawing.Size(182, 28);
            this.nctButton_SelectDcClock.TabIndex = 5;
            this.nctButton_SelectDcClock.Text = "Select Reference Clock";
            this.nctButton_SelectDcClock.VisibleFocus = true;
            // 
            // radioButton_NeverDC
            // 
            this.radioButton_NeverDC.AutoSize = true;
            this.radioButton_NeverDC.Location = new System.Drawing.Point(21, 20);
            this.radioButton_NeverDC.Name = "radioButton6";
            this.radioButton_NeverDC.Size = new System.Drawing.Size(121, 17);
            this.radioButton_NeverDC.TabIndex = 5;
            this.radioButton_NeverDC.TabStop = true;
            this.radioButton_NeverDC.Text = "Never use DC mode";
            this.radioButton_NeverDC.UseVisualStyleBackColor = true;
            // 
            // radioButton_AutomDC
            // 
            this.radioButton_AutomDC.AutoSize = true;
            this.radioButton_AutomDC.Location = new System.Drawing.Point(21, 43);
            this.radioButton_AutomDC.Name = "radioButton5";
            this.radioButton_AutomDC.Size = new System.Drawing.Size(119, 17);
            this.radioButton_AutomDC.TabIndex = 6;
            this.radioButton_AutomDC.TabStop = true;
            this.radioButton_AutomDC.Text = "Automatic DC mode";
            this.radioButton_AutomDC.UseVisualStyleBackColor = true;
            // 
            // groupBox_LRW
            // 
            this.groupBox_LRW.Controls.Add(this.radioButton_LRD_LWR);
            this.groupBox_LRW.Controls.Add(this.radioButton_LRW);
            this.groupBox_LRW.Location = new System.Drawing.Point(15, 90);
            this.groupBox_LRW.Name = "groupBox_LRW";
            this.groupBox_LRW.Size = new System.Drawing.Size(197, 69);
            this.groupBox_LRW.TabIndex = 2;
            this.groupBox_LRW.TabStop = false;
            this.groupBox_LRW.Text = "EtherCAT Commands";
            // 
            // radioButton_LRD_LWR
            // 
            this.radioButton_LRD_LWR.AutoSize = true;
            this.radioButton_LRD_LWR.Location = new System.Drawing.Point(22, 43);
            this.radioButton_LRD_LWR.Name = "radioButton16";
            this.radioButton_LRD_LWR.Size = new System.Drawing.Size(153, 17);
            this.radioButton_LRD_LWR.TabIndex = 10;
            this.radioButton_LRD_LWR.TabStop = true;
            this.radioButton_LRD_LWR.Text = "Use LRD/LWR commands";
            this.radioButton_LRD_LWR.UseVisualStyleBackColor = true;
            // 
            // radioButton_LRW
            // 
            this.radioButton_LRW.AutoSize = true;
            this.radioButton_LRW.Location = new System.Drawing.Point(22, 20);
            this.radioButton_LRW.Name = "radioButton15";
            this.radioButton_LRW.Size = new System.Drawing.Size(126, 17);
            this.radioButton_LRW.TabIndex = 9;
            this.radioButton_LRW.TabStop = true;
            this.radioButton_LRW.Text = "Use LRW commands";
            this.radioButton_LRW.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox_RevisionNumbers);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.checkBox_SerialNumbers);
            this.groupBox2.Location = new System.Drawing.Point(15, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(400, 105);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Master startup end state and slave handling";
            // 
            // checkBox_RevisionNumbers
            // 
            this.checkBox_RevisionNumbers.AutoSize = true;
            this.checkBox_RevisionNumbers.Location = new System.Drawing.Point(22, 82);
            this.checkBox_RevisionNumbers.Name = "checkBox5";
            this.checkBox_RevisionNumbers.Size = new System.Drawing.Size(367, 17);
            this.checkBox_RevisionNumbers.TabIndex = 13;
            this.checkBox_RevisionNumbers.Text = " Check strict equality between scanned and saved slaves\' revision nums";
            this.checkBox_RevisionNumbers.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButton_Op);
            this.groupBox3.Controls.Add(this.radioButton_PreOp);
            this.groupBox3.Controls.Add(this.radioButton_Init);
            this.groupBox3.Controls.Add(this.radioButton_SafeOp);
            this.groupBox3.Location = new System.Drawing.Point(6, 13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(388, 42);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            // 
            // radioButton_Op
            // 
            this.radioButton_Op.AutoSize = true;
            this.radioButton_Op.Location = new System.Drawing.Point(317, 14);
            this.radioButton_Op.Name = "radioButton7";
            this.radioButton_Op.Size = new System.Drawing.Size(39, 17);
            this.radioButton_Op.TabIndex = 11;
            this.radioButton_Op.TabStop = true;
            this.radioButton_Op.Text = "Op";
            this.radioButton_Op.UseVisualStyleBackColor = true;
            // 
            // radioButton_PreOp
            // 
            this.radioButton_PreOp.AutoSize = true;
            this.radioButton_PreOp.Location = new System.Drawing.Point(114, 14);
            this.radioButton_PreOp.Name = "radioButton10";
            this.radioButton_PreOp.Size = new System.Drawing.Size(55, 17);
            this.radioButton_PreOp.TabIndex = 9;
            this.radioButton_PreOp.TabStop = true;
            this.radioButton_PreOp.Text = "PreOp";
            this.radioButton_PreOp.UseVisualStyleBackColor = true;
            // 
            // radioButton_Init
            // 
            this.radioButton_Init.AutoSize = true;
            this.radioButton_Init.Location = new System.Drawing.Point(16, 14);
            this.radioButton_Init.Name = "radioButton9";
            this.radioButton_Init.Size = new System.Drawing.Size(39, 17);
            this.radioButton_Init.TabIndex = 8;
            this.radioButton_Init.TabStop = true;
            this.radioButton_Init.Text = "Init";
            this.radioButton_Init.UseVisualStyleBackColor = true;
            // 
            // radioButton_SafeOp
            // 
            this.radioButton_SafeOp.AutoSize = true;
            this.radioButton_SafeOp.Location = new System.Drawing.Point(218, 14);
            this.radioButton_SafeOp.Name = "radioButton8";
            this.radioButton_SafeOp.Size = new System.Drawing.Size(61, 17);
            this.radioButton_SafeOp.TabIndex = 10;
            this.radioButton_SafeOp.TabStop = true;
            this.radioButton_SafeOp.Text = "SafeOp";
            this.radioButton_SafeOp.UseVisualStyleBackColor = true;
            // 
            // checkBox_SerialNumbers
            // 
            this.checkBox_SerialNumbers.AutoSize = true;
            this.checkBox_SerialNumbers.Location = new System.Drawing.Point(22, 61);
            this.checkBox_SerialNumbers.Name = "checkBox4";
            this.checkBox_SerialNumbers.Size = new System.Drawing.Size(370, 17);
            this.checkBox_SerialNumbers.TabIndex = 5;
            this.checkBox_SerialNumbers.Text = " Check strict equality between scanned and saved slaves\' serial numbers";
            this.checkBox_SerialNumbers.UseVisualStyleBackColor = true;
            // 
            // MasterSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_LRW);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox_DcBehavior);
            this.Controls.Add(this.groupBox_FileENI);
            this.Controls.Add(this.groupBox_CycleTime);
            this.Controls.Add(this.groupBox_NetworkInterface);
            this.Name = "MasterSettingsView";
            this.Size = new System.Drawing.Size(435, 460);
            this.groupBox_NetworkInterface.ResumeLayout(false);
            this.groupBox_CycleTime.ResumeLayout(false);
            this.groupBox_CycleTime.PerformLayout();
            this.groupBox_FileENI.ResumeLayout(false);
            this.groupBox_FileENI.PerformLayout();
            this.groupBox_DcBehavior.ResumeLayout(false);
            this.groupBox_DcBehavior.PerformLayout();
            this.groupBox_LRW.ResumeLayout(false);
            this.groupBox_LRW.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
