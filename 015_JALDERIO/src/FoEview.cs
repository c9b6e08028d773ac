namespace JALDERIO
{
    using AlnoTo.Direct.EtherCAT;
    using CalraDor;
    using TelmeDor;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class FoEview : UserControl
    {
        /// <summary>
        /// Idle until Download starts a transfer, then Running until foeMail1 reports Ready or
        /// Error, or Abort is pressed; Init and Download act only while it is Idle.
        /// </summary>
        private bootStates stateOfBoot;
        /// <summary>
        /// Tracks the bootstrap request: BootReq waits for the slave to report Init, and BootResp
        /// waits for it to report Bootstrap.
        /// </summary>
        private changeStates stateOfChange;
        private State.EcatStates actState = State.EcatStates.ECAT_Init;
        /// <summary>
        /// The state this view asks the host for, read through RequestedStateFoE; it is ECAT_Ready
        /// whenever no change is wanted.
        /// </summary>
        private State.EcatStates reqEcatState = State.EcatStates.ECAT_Ready;
        private Slave sl;
        private string firmFileName;
        /// <summary>
        /// Spinner index kept in the range 1..4 by twiddle.
        /// </summary>
        private int twiddlecntr = 1;
        private bool errStateChange;
        /// <summary>
        /// Created once in the constructor and reused for every download and abort.
        /// </summary>
        private MailFoE foeMail1;
        /// <summary>
        /// Set as a side effect of passwordValid; a failed parse throws before the assignment, so
        /// it keeps the last valid value.
        /// </summary>
        private uint passwordValue;
        private string fMessage;
        private int busyPercent;
        private string busyTextMessage = "";
        private int busyDelay;
        private IContainer components;
        private VELRETORLabel velretorLabel_TextDeviceName;
        private Btn velretorButton_BootRequest;
        private Btn velretorButton_Download;
        private Btn velretorButton_OpenFile;
        private ProgressBar progressBarFoE;
        private VELRETORLabel velretorLabel_DeviceName;
        private FileDialogOpenNew velretorOpenFileDialog1;
        private VELRETORLabel velretorLabel_TextEcatStatus;
        private VELRETORLabel velretorLabel_TextFileName;
        private VELRETORLabel velretorLabel_EcatStatus;
        private VELRETORLabel velretorLabel_FileName;
        private VELRETORLabel velretorLabel_TextUpdateState;
        private VELRETORLabel velretorLabel_UpdateState;
        private Btn velretorButton_Abort;
        private VELRETORLabel velretorLabel_Password;
        private TextBox textBox_Password;
        private ListBox listBox_Messages;
        private Btn button_ClearMessages;
        private VELRETORLabel velretorLabel2;
        private ProgressBar progressBar_Busy;
        private VELRETORLabel velretorLabel_BusyTextMessage;
        private GroupBox groupBox_FoEDetails;
        private VELRETORLabel velretorLabel_DebugInfo;

        /// <summary>
        /// Resource texts replace the designer captions, and the message list, its clear button and
        /// the debug label are hidden, so messages added to listBox_Messages are collected but not
        /// shown.
        /// </summary>
        public FoEview()
        {
            this.InitializeComponent();
            this.SetMyFormStyle();
            this.foeMail1 = new MailFoE(0x19);
            this.velretorButton_OpenFile.Text = ZentaDex_Resource.FOE_BUTTON_TEXT_OPEN;
            this.velretorButton_Download.Text = ZentaDex_Resource.FOE_BUTTON_TEXT_DOWN;
            this.velretorButton_BootRequest.Text = ZentaDex_Resource.FOE_BUTTON_TEXT_BOOT;
            this.velretorButton_Abort.Text = ZentaDex_Resource.FOE_BUTTON_TEXT_ABORT;
            this.velretorLabel_TextDeviceName.Text = ZentaDex_Resource.FOE_LABEL_TEXT_DEVICENAME;
            this.velretorLabel_TextEcatStatus.Text = ZentaDex_Resource.FOE_LABEL_TEXT_ECATSTATUS;
            this.velretorLabel_TextFileName.Text = ZentaDex_Resource.FOE_LABEL_TEXT_FIRMFILE;
            this.velretorLabel_TextUpdateState.Text = ZentaDex_Resource.FOE_LABEL_TEXT_UPDATESTATUS;
            this.velretorLabel_DebugInfo.Visible = false;
            this.listBox_Messages.Visible = false;
            this.button_ClearMessages.Visible = false;
        }

        private void button_ClearMessages_Click(object sender, EventArgs e)
        {
            this.listBox_Messages.Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ignored while a download runs, for null, or for the slave already selected, so calling
        /// it again with the current slave keeps a pending bootstrap sequence. Selecting another
        /// slave drops any pending sequence and requests ECAT_Ready again.
        /// </summary>
        public void Init(Slave _sl)
        {
            if ((this.stateOfBoot == bootStates.Idle) && ((_sl != null) && (_sl != this.sl)))
            {
                this.velretorLabel_DeviceName.Text = (this.sl = _sl).name;
                this.stateOfChange = changeStates.Idle;
                this.reqEcatState = State.EcatStates.ECAT_Ready;
                this.ActiveControl = null;
            }
        }

        /// <summary>
        /// Designer layout: every control except the debug label, message list and clear button is
        /// placed inside groupBox_FoEDetails, with layout suspended while the controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.velretorLabel_TextDeviceName = new VELRETORLabel();
            this.velretorButton_BootRequest = new Btn(this.components);
            this.velretorButton_Download = new Btn(this.components);
            this.velretorButton_OpenFile = new Btn(this.components);
            this.progressBarFoE = new ProgressBar();
            this.velretorLabel_DeviceName = new VELRETORLabel();
            this.velretorOpenFileDialog1 = new FileDialogOpenNew(this.components);
            this.velretorLabel_TextEcatStatus = new VELRETORLabel();
            this.velretorLabel_TextFileName = new VELRETORLabel();
            this.velretorLabel_EcatStatus = new VELRETORLabel();
            this.velretorLabel_FileName = new VELRETORLabel();
            this.velretorLabel_TextUpdateState = new VELRETORLabel();
            this.velretorLabel_UpdateState = new VELRETORLabel();
            this.velretorButton_Abort = new Btn(this.components);
            this.velretorLabel_Password = new VELRETORLabel();
            this.textBox_Password = new TextBox();
            this.listBox_Messages = new ListBox();
            this.button_ClearMessages = new Btn(this.components);
            this.velretorLabel2 = new VELRETORLabel();
            this.progressBar_Busy = new ProgressBar();
            this.velretorLabel_BusyTextMessage = new VELRETORLabel();
            this.groupBox_FoEDetails = new GroupBox();
            this.velretorLabel_DebugInfo = new VELRETORLabel();
            this.groupBox_FoEDetails.SuspendLayout();
            base.SuspendLayout();
            this.velretorLabel_TextDeviceName.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_TextDeviceName.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_TextDeviceName.Location = new Point(12, 20);
            this.velretorLabel_TextDeviceName.MultiLine = false;
            this.velretorLabel_TextDeviceName.Name = "velretorLabel_TextDeviceName";
            this.velretorLabel_TextDeviceName.ScrollEnable = false;
            this.velretorLabel_TextDeviceName.Size = new Size(0x55, 0x16);
            this.velretorLabel_TextDeviceName.TabIndex = 0;
            this.velretorLabel_TextDeviceName.Text = "Device name:";
            this.velretorLabel_TextDeviceName.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_TextDeviceName.TextImage = null;
            this.velretorLabel_TextDeviceName.TextMarquee = false;
            this.velretorLabel_TextDeviceName.VisibleAllText = true;
            this.velretorButton_BootRequest.BackColor = SystemColors.ControlLight;
            this.velretorButton_BootRequest.BorderColor = SystemColors.ControlLight;
            this.velretorButton_BootRequest.BorderRounded = true;
            this.velretorButton_BootRequest.BorderStyle = Btn.tBorderStyle.FlatBorder;
            this.velretorButton_BootRequest.ButtonImage = null;
            this.velretorButton_BootRequest.ButtonImageFit = true;
            this.velretorButton_BootRequest.ButtonSecondImage = null;
            this.velretorButton_BootRequest.ForeColor = SystemColors.WindowText;
            this.velretorButton_BootRequest.InactiveBackColor = SystemColors.ControlLight;
            this.velretorButton_BootRequest.InactiveBorderColor = SystemColors.ControlLight;
            this.velretorButton_BootRequest.InactiveForeColor = SystemColors.GrayText;
            this.velretorButton_BootRequest.Location = new Point(12, 0xe4);
            this.velretorButton_BootRequest.Name = "velretorButton_BootRequest";
            this.velretorButton_BootRequest.SelectedBackColor = SystemColors.Highlight;
            this.velretorButton_BootRequest.SelectedForeColor = SystemColors.HighlightText;
            this.velretorButton_BootRequest.Size = new Size(0x63, 30);
            this.velretorButton_BootRequest.StayDown = false;
            this.velretorButton_BootRequest.TabIndex = 1;
            this.velretorButton_BootRequest.Text = "Bootstrap";
            this.velretorButton_BootRequest.TransparentImage = false;
            this.velretorButton_BootRequest.Click += new EventHandler(this.velretorButton_BootRequest_Click);
            this.velretorButton_Download.BackColor = SystemColors.ControlLight;
            this.velretorButton_Download.BorderColor = SystemColors.ControlLight;
            this.velretorButton_Download.BorderRounded = true;
            this.velretorButton_Download.BorderStyle = Btn.tBorderStyle.FlatBorder;
            this.velretorButton_Download.ButtonImage = null;
            this.velretorButton_Download.ButtonImageFit = true;
            this.velretorButton_Download.ButtonSecondImage = null;
            this.velretorButton_Download.ForeColor = SystemColors.WindowText;
            this.velretorButton_Download.InactiveBackColor = SystemColors.ControlLight;
            this.velretorButton_Download.InactiveBorderColor = SystemColors.ControlLight;
            this.velretorButton_Download.InactiveForeColor = SystemColors.GrayText;
            this.velretorButton_Download.Location = new Point(0x75, 0xe4);
            this.velretorButton_Download.Name = "velretorButton_Download";
            this.velretorButton_Download.SelectedBackColor = SystemColors.Highlight;
            this.velretorButton_Download.SelectedForeColor = SystemColors.HighlightText;
            this.velretorButton_Download.Size = new Size(0x63, 30);
            this.velretorButton_Download.StayDown = false;
            this.velretorButton_Download.TabIndex = 2;
            this.velretorButton_Download.Text = "Download";
            this.velretorButton_Download.TransparentImage = false;
            this.velretorButton_Download.Click += new EventHandler(this.velretorButton_Download_Click);
            this.velretorButton_OpenFile.BackColor = SystemColors.ControlLight;
            this.velretorButton_OpenFile.BorderColor = SystemColors.ControlLight;
            this.velretorButton_OpenFile.BorderRounded = true;
            this.velretorButton_OpenFile.BorderStyle = Btn.tBorderStyle.FlatBorder;
            this.velretorButton_OpenFile.ButtonImage = null;
            this.velretorButton_OpenFile.ButtonImageFit = true;
            this.velretorButton_OpenFile.ButtonSecondImage = null;
            this.velretorButton_OpenFile.ForeColor = SystemColors.WindowText;
            this.velretorButton_OpenFile.InactiveBackColor = SystemColors.ControlLight;
            this.velretorButton_OpenFile.InactiveBorderColor = SystemColors.ControlLight;
            this.velretorButton_OpenFile.InactiveForeColor = SystemColors.GrayText;
            this.velretorButton_OpenFile.Location = new Point(0xde, 0xe4);
            this.velretorButton_OpenFile.Name = "velretorButton_OpenFile";
            this.velretorButton_OpenFile.SelectedBackColor = SystemColors.Highlight;
            this.velretorButton_OpenFile.SelectedForeColor = SystemColors.HighlightText;
            this.velretorButton_OpenFile.Size = new Size(0x63, 30);
            this.velretorButton_OpenFile.StayDown = false;
            this.velretorButton_OpenFile.TabIndex = 3;
            this.velretorButton_OpenFile.Text = "Open file";
            this.velretorButton_OpenFile.TransparentImage = false;
            this.velretorButton_OpenFile.Click += new EventHandler(this.velretorButton_OpenFile_Click);
            this.progressBarFoE.Location = new Point(12, 0x99);
            this.progressBarFoE.Name = "progressBarFoE";
            this.progressBarFoE.Size = new Size(0x19f, 20);
            this.progressBarFoE.TabIndex = 14;
            this.velretorLabel_DeviceName.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_DeviceName.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_DeviceName.Location = new Point(0x67, 20);
            this.velretorLabel_DeviceName.MultiLine = false;
            this.velretorLabel_DeviceName.Name = "velretorLabel_DeviceName";
            this.velretorLabel_DeviceName.ScrollEnable = false;
            this.velretorLabel_DeviceName.Size = new Size(0x148, 0x16);
            this.velretorLabel_DeviceName.TabIndex = 4;
            this.velretorLabel_DeviceName.Text = "-";
            this.velretorLabel_DeviceName.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_DeviceName.TextImage = null;
            this.velretorLabel_DeviceName.TextMarquee = false;
            this.velretorLabel_DeviceName.VisibleAllText = true;
            this.velretorOpenFileDialog1.FileName = "";
            this.velretorOpenFileDialog1.Filter = "";
            this.velretorOpenFileDialog1.FilterIndex = 0;
            this.velretorOpenFileDialog1.InitialDirectory = "";
            this.velretorLabel_TextEcatStatus.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_TextEcatStatus.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_TextEcatStatus.Location = new Point(12, 0x30);
            this.velretorLabel_TextEcatStatus.MultiLine = false;
            this.velretorLabel_TextEcatStatus.Name = "velretorLabel_TextEcatStatus";
            this.velretorLabel_TextEcatStatus.ScrollEnable = false;
            this.velretorLabel_TextEcatStatus.Size = new Size(0x55, 0x16);
            this.velretorLabel_TextEcatStatus.TabIndex = 6;
            this.velretorLabel_TextEcatStatus.Text = "ECAT status:";
            this.velretorLabel_TextEcatStatus.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_TextEcatStatus.TextImage = null;
            this.velretorLabel_TextEcatStatus.TextMarquee = false;
            this.velretorLabel_TextEcatStatus.VisibleAllText = true;
            this.velretorLabel_TextFileName.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_TextFileName.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_TextFileName.Location = new Point(12, 0x4c);
            this.velretorLabel_TextFileName.MultiLine = false;
            this.velretorLabel_TextFileName.Name = "velretorLabel_TextFileName";
            this.velretorLabel_TextFileName.ScrollEnable = false;
            this.velretorLabel_TextFileName.Size = new Size(0x55, 0x16);
            this.velretorLabel_TextFileName.TabIndex = 7;
            this.velretorLabel_TextFileName.Text = "Firmware file:";
            this.velretorLabel_TextFileName.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_TextFileName.TextImage = null;
            this.velretorLabel_TextFileName.TextMarquee = false;
            this.velretorLabel_TextFileName.VisibleAllText = true;
            this.velretorLabel_EcatStatus.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_EcatStatus.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_EcatStatus.Location = new Point(0x67, 0x30);
            this.velretorLabel_EcatStatus.MultiLine = false;
            this.velretorLabel_EcatStatus.Name = "velretorLabel_EcatStatus";
            this.velretorLabel_EcatStatus.ScrollEnable = false;
            this.velretorLabel_EcatStatus.Size = new Size(0x148, 0x16);
            this.velretorLabel_EcatStatus.TabIndex = 8;
            this.velretorLabel_EcatStatus.Text = "-";
            this.velretorLabel_EcatStatus.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_EcatStatus.TextImage = null;
            this.velretorLabel_EcatStatus.TextMarquee = false;
            this.velretorLabel_EcatStatus.VisibleAllText = true;
            this.velretorLabel_FileName.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_FileName.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_FileName.Location = new Point(0x67, 0x4c);
            this.velretorLabel_FileName.MultiLine = false;
            this.velretorLabel_FileName.Name = "velretorLabel_FileName";
            this.velretorLabel_FileName.ScrollEnable = false;
            this.velretorLabel_FileName.Size = new Size(0x148, 0x16);
            this.velretorLabel_FileName.TabIndex = 9;
            this.velretorLabel_FileName.Text = "-";
            this.velretorLabel_FileName.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_FileName.TextImage = null;
            this.velretorLabel_FileName.TextMarquee = false;
            this.velretorLabel_FileName.VisibleAllText = true;
            this.velretorLabel_TextUpdateState.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_TextUpdateState.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_TextUpdateState.Location = new Point(12, 0x80);
            this.velretorLabel_TextUpdateState.MultiLine = false;
            this.velretorLabel_TextUpdateState.Name = "velretorLabel_TextUpdateState";
            this.velretorLabel_TextUpdateState.ScrollEnable = false;
            this.velretorLabel_TextUpdateState.Size = new Size(0x55, 0x16);
            this.velretorLabel_TextUpdateState.TabIndex = 10;
            this.velretorLabel_TextUpdateState.Text = "Update state:";
            this.velretorLabel_TextUpdateState.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_TextUpdateState.TextImage = null;
            this.velretorLabel_TextUpdateState.TextMarquee = false;
            this.velretorLabel_TextUpdateState.VisibleAllText = true;
            this.velretorLabel_UpdateState.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_UpdateState.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_UpdateState.Location = new Point(0x67, 0x80);
            this.velretorLabel_UpdateState.MultiLine = false;
            this.velretorLabel_UpdateState.Name = "velretorLabel_UpdateState";
            this.velretorLabel_UpdateState.ScrollEnable = false;
            this.velretorLabel_UpdateState.Size = new Size(0x148, 0x16);
            this.velretorLabel_UpdateState.TabIndex = 11;
            this.velretorLabel_UpdateState.Text = "-";
            this.velretorLabel_UpdateState.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_UpdateState.TextImage = null;
            this.velretorLabel_UpdateState.TextMarquee = false;
            this.velretorLabel_UpdateState.VisibleAllText = true;
            this.velretorButton_Abort.BackColor = SystemColors.ControlLight;
            this.velretorButton_Abort.BorderColor = SystemColors.ControlLight;
            this.velretorButton_Abort.BorderRounded = true;
            this.velretorButton_Abort.BorderStyle = Btn.tBorderStyle.FlatBorder;
            this.velretorButton_Abort.ButtonImage = null;
            this.velretorButton_Abort.ButtonImageFit = true;
            this.velretorButton_Abort.ButtonSecondImage = null;
            this.velretorButton_Abort.ForeColor = SystemColors.WindowText;
            this.velretorButton_Abort.InactiveBackColor = SystemColors.ControlLight;
            this.velretorButton_Abort.InactiveBorderColor = SystemColors.ControlLight;
            this.velretorButton_Abort.InactiveForeColor = SystemColors.GrayText;
            this.velretorButton_Abort.Location = new Point(0x147, 0xe4);
            this.velretorButton_Abort.Name = "velretorButton_Abort";
            this.velretorButton_Abort.SelectedBackColor = SystemColors.Highlight;
            this.velretorButton_Abort.SelectedForeColor = SystemColors.HighlightText;
            this.velretorButton_Abort.Size = new Size(0x63, 30);
            this.velretorButton_Abort.StayDown = false;
            this.velretorButton_Abort.TabIndex = 13;
            this.velretorButton_Abort.Text = "Abort";
            this.velretorButton_Abort.TransparentImage = false;
            this.velretorButton_Abort.Click += new EventHandler(this.velretorButton_Abort_Click);
            this.velretorLabel_Password.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_Password.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_Password.Location = new Point(12, 0x66);
            this.velretorLabel_Password.MultiLine = false;
            this.velretorLabel_Password.Name = "velretorLabel_Password";
            this.velretorLabel_Password.ScrollEnable = false;
            this.velretorLabel_Password.Size = new Size(0x49, 0x16);
            this.velretorLabel_Password.TabIndex = 15;
            this.velretorLabel_Password.Text = "Password:";
            this.velretorLabel_Password.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_Password.TextImage = null;
            this.velretorLabel_Password.TextMarquee = false;
            this.velretorLabel_Password.VisibleAllText = true;
            this.textBox_Password.Location = new Point(0x67, 0x67);
            this.textBox_Password.MaxLength = 10;
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.Size = new Size(0x56, 20);
            this.textBox_Password.TabIndex = 0x10;
            this.textBox_Password.Text = "0";
            this.textBox_Password.TextChanged += new EventHandler(this.textBox_Password_TextChanged);
            this.listBox_Messages.FormattingEnabled = true;
            this.listBox_Messages.Location = new Point(8, 0x12a);
            this.listBox_Messages.Name = "listBox_Messages";
            this.listBox_Messages.Size = new Size(0x1b5, 95);
            this.listBox_Messages.TabIndex = 0x11;
            this.button_ClearMessages.BackColor = SystemColors.ControlLight;
            this.button_ClearMessages.BorderColor = SystemColors.ControlLight;
            this.button_ClearMessages.BorderRounded = true;
            this.button_ClearMessages.BorderStyle = Btn.tBorderStyle.FlatBorder;
            this.button_ClearMessages.ButtonImage = null;
            this.button_ClearMessages.ButtonImageFit = true;
            this.button_ClearMessages.ButtonSecondImage = null;
            this.button_ClearMessages.ForeColor = SystemColors.WindowText;
            this.button_ClearMessages.InactiveBackColor = SystemColors.ControlLight;
            this.button_ClearMessages.InactiveBorderColor = SystemColors.ControlLight;
            this.button_ClearMessages.InactiveForeColor = SystemColors.GrayText;
            this.button_ClearMessages.Location = new Point(0x14f, 0x18f);
            this.button_ClearMessages.Name = "button_ClearMessages";
            this.button_ClearMessages.SelectedBackColor = SystemColors.Highlight;
            this.button_ClearMessages.SelectedForeColor = SystemColors.HighlightText;
            this.button_ClearMessages.Size = new Size(100, 30);
            this.button_ClearMessages.StayDown = false;
            this.button_ClearMessages.TabIndex = 0x12;
            this.button_ClearMessages.Text = "Clear Messages";
            this.button_ClearMessages.TransparentImage = false;
            this.button_ClearMessages.Click += new EventHandler(this.button_ClearMessages_Click);
            this.velretorLabel2.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel2.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel2.Location = new Point(12, 0xb2);
            this.velretorLabel2.MultiLine = false;
            this.velretorLabel2.Name = "velretorLabel2";
            this.velretorLabel2.ScrollEnable = false;
            this.velretorLabel2.Size = new Size(0x56, 0x16);
            this.velretorLabel2.TabIndex = 20;
            this.velretorLabel2.Text = "Busy state:";
            this.velretorLabel2.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel2.TextImage = null;
            this.velretorLabel2.TextMarquee = false;
            this.velretorLabel2.VisibleAllText = true;
            this.progressBar_Busy.Location = new Point(12, 0xcb);
            this.progressBar_Busy.Name = "progressBar_Busy";
            this.progressBar_Busy.Size = new Size(0x19f, 10);
            this.progressBar_Busy.TabIndex = 0x15;
            this.velretorLabel_BusyTextMessage.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_BusyTextMessage.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_BusyTextMessage.Location = new Point(0x67, 0xb2);
            this.velretorLabel_BusyTextMessage.MultiLine = false;
            this.velretorLabel_BusyTextMessage.Name = "velretorLabel_BusyTextMessage";
            this.velretorLabel_BusyTextMessage.ScrollEnable = false;
            this.velretorLabel_BusyTextMessage.Size = new Size(0x12a, 0x16);
            this.velretorLabel_BusyTextMessage.TabIndex = 0x16;
            this.velretorLabel_BusyTextMessage.Text = "-";
            this.velretorLabel_BusyTextMessage.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_BusyTextMessage.TextImage = null;
            this.velretorLabel_BusyTextMessage.TextMarquee = false;
            this.velretorLabel_BusyTextMessage.VisibleAllText = true;
            this.groupBox_FoEDetails.Controls.Add(this.velretorButton_Abort);
            this.groupBox_FoEDetails.Controls.Add(this.velretorButton_BootRequest);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_TextUpdateState);
            this.groupBox_FoEDetails.Controls.Add(this.velretorButton_Download);
            this.groupBox_FoEDetails.Controls.Add(this.progressBarFoE);
            this.groupBox_FoEDetails.Controls.Add(this.velretorButton_OpenFile);
            this.groupBox_FoEDetails.Controls.Add(this.textBox_Password);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_BusyTextMessage);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_Password);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_UpdateState);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_FileName);
            this.groupBox_FoEDetails.Controls.Add(this.progressBar_Busy);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_TextDeviceName);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel2);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_DeviceName);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_TextEcatStatus);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_TextFileName);
            this.groupBox_FoEDetails.Controls.Add(this.velretorLabel_EcatStatus);
            this.groupBox_FoEDetails.Location = new Point(8, 2);
            this.groupBox_FoEDetails.Name = "groupBox_FoEDetails";
            this.groupBox_FoEDetails.Size = new Size(0x1b5, 0x110);
            this.groupBox_FoEDetails.TabIndex = 0x17;
            this.groupBox_FoEDetails.TabStop = false;
            this.groupBox_FoEDetails.Text = "FoE Details";
            this.velretorLabel_DebugInfo.BorderColor = SystemColors.ControlDarkDark;
            this.velretorLabel_DebugInfo.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel_DebugInfo.Location = new Point(9, 0x119);
            this.velretorLabel_DebugInfo.MultiLine = false;
            this.velretorLabel_DebugInfo.Name = "velretorLabel_DebugInfo";
            this.velretorLabel_DebugInfo.ScrollEnable = false;
            this.velretorLabel_DebugInfo.Size = new Size(0x49, 15);
            this.velretorLabel_DebugInfo.TabIndex = 0x11;
            this.velretorLabel_DebugInfo.Text = "Debug Info";
            this.velretorLabel_DebugInfo.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
            this.velretorLabel_DebugInfo.TextImage = null;
            this.velretorLabel_DebugInfo.TextMarquee = false;
            this.velretorLabel_DebugInfo.VisibleAllText = true;
            this.AutoScaleDimensions = new SizeF(96f, 96f);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = SystemColors.Window;
            base.Controls.Add(this.velretorLabel_DebugInfo);
            base.Controls.Add(this.groupBox_FoEDetails);
            base.Controls.Add(this.button_ClearMessages);
            base.Controls.Add(this.listBox_Messages);
            base.Name = "FoEview";
            base.Size = new Size(0x1e3, 0x1c4);
            this.groupBox_FoEDetails.ResumeLayout(false);
            this.groupBox_FoEDetails.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Does nothing without a slave, or when the AL state is exactly Bootstrap.
        /// </summary>
        private void velretorButton_BootRequest_Click(object sender, EventArgs e)
        {
            if ((this.sl != null) && (this.sl.ALstate != tALStatus.Bootstrap))
            {
                // The request is refused while the error bit is set in the AL state.
                if ((this.sl.ALstate & tALStatus.Error) != tALStatus.Error)
                {
                    this.stateOfChange = changeStates.BootReq;
                    this.reqEcatState = State.EcatStates.ECAT_Init;
                }
                else
                {
                    VELRETORMessageBox.Show(null, "Device is in error state!\nPlease clear error before Bootstrap request!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Guards are checked in order: a selected idle view, the slave's bootstrap flag, the
        /// vendor id (the user may continue after confirming), AL state Bootstrap, an existing
        /// file, and then a password that parses.
        /// </summary>
        private void velretorButton_Download_Click(object sender, EventArgs e)
        {
            if ((this.sl != null) && (this.stateOfBoot == bootStates.Idle))
            {
                if (!this.sl.bootstrap)
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.FOE_ERR_NOBOOTSTRAP);
                }
                else
                {
                    if ((this.sl.vendId != 0x52e) && (VELRETORMessageBox.Show(this, "The device is not VELRETOR device!\nAre you sure to attempt the firmware update?", CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No))
                    {
                        return;
                    }
                    if (this.sl.ALstate != tALStatus.Bootstrap)
                    {
                        VELRETORMessageBox.Show(null, "Change device EtherCAT status to Bootstrap!");
                    }
                    else if (!File.Exists(this.firmFileName))
                    {
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.FOE_ERR_OPENVALIDFILE);
                    }
                    else if (!this.passwordValid(this.textBox_Password.Text))
                    {
                        // An empty text box shows "password missing!" in place of the text.
                        VELRETORMessageBox.Show(null, "Invalid password format: " + ((this.textBox_Password.Text != "") ? this.textBox_Password.Text : "password missing!"));
                    }
                    else
                    {
                        this.listBox_Messages.Items.Add("Download is starting...");
                        this.foeMail1.DownloadReq(this.sl, this.sl.physNum, this.firmFileName, this.passwordValue);
                        this.stateOfBoot = bootStates.Running;
                    }
                }
            }
        }

        private void velretorButton_OpenFile_Click(object sender, EventArgs e)
        {
            this.velretorOpenFileDialog1.InitialDirectory = @"\Storage Card\Documents and Settings";
            this.velretorOpenFileDialog1.Filter = "Firmware files (*.hex, *.ehex)|*.hex;*.ehex|All files (*.*)|*.*";
            // Cancel keeps the previous file and label.
            if (this.velretorOpenFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                // firmFileName is assigned even when the file does not exist, which is why
                // Download checks File.Exists again.
                if (File.Exists(this.firmFileName = this.velretorOpenFileDialog1.FileName))
                {
                    // For example "fw.hex (1024 byte)" for a file of 1024 bytes.
                    this.velretorLabel_FileName.Text = Path.GetFileName(this.firmFileName) + " (" + new FileInfo(this.firmFileName).Length.ToString() + " byte)";
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.FOE_MSG_FILEOK);
                }
                else
                {
                    this.velretorLabel_FileName.Text = "-";
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.FOE_ERR_FILENOTFOUND);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation only while a download runs; when idle it resets everything without
        /// asking.
        /// </summary>
        private void velretorButton_Abort_Click(object sender, EventArgs e)
        {
            if (this.stateOfBoot != bootStates.Idle)
            {
                if (VELRETORMessageBox.Show(null, ZentaDex_Resource.FOE_MSG_SURETOABORT, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
                {
                    return;
                }
                this.listBox_Messages.Items.Add("Download has been aborted by the user!");
            }
            this.stateOfBoot = bootStates.Idle;
            this.stateOfChange = changeStates.Idle;
            this.reqEcatState = State.EcatStates.ECAT_Ready;
            if (this.foeMail1 != null)
            {
                // Called even when no download was running.
                this.foeMail1.Abort();
            }
            this.velretorLabel_UpdateState.Text = "-";
            this.progressBarFoE.Value = 0;
            // Zeroed so that no busy message is kept after the reset.
            this.busyDelay = 0;
            this.velretorLabel_BusyTextMessage.Text = "-";
            this.progressBar_Busy.Value = 0;
        }

        /// <summary>
        /// Parses as hex when the text contains "0x" in either case and as decimal otherwise:
        /// "0x1A" and "26" both give 26. Empty text, a sign, or a value above uint range throws,
        /// the box turns to the error colour and false is returned. TextChanged calls this on every
        /// edit, so the colour tracks the text as it is typed.
        /// </summary>
        private bool passwordValid(string pwString)
        {
            try
            {
                this.passwordValue = !pwString.ToUpper().Contains("0X") ? Convert.ToUInt32(pwString) : Convert.ToUInt32(pwString, 0x10);
                this.textBox_Password.BackColor = Display.ColorEditBack;
                return true;
            }
            catch
            {
                this.textBox_Password.BackColor = Display.ColorError;
                return false;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.velretorOpenFileDialog1 != null)
            {
                this.velretorOpenFileDialog1.Dispose();
            }
            this.velretorOpenFileDialog1 = null;
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Read by the host, which is expected to drive the slave toward this state.
        /// </summary>
        public State.EcatStates RequestedStateFoE
        {
            get
            {
                return this.reqEcatState;
            }
        }

        /// <summary>
        /// Only direct children are visited, so labels inside groupBox_FoEDetails keep their own
        /// colours.
        /// </summary>
        private void SetMyFormStyle()
        {
            foreach (Control control in this.Controls)
            {
                VELRETORLabel label = control as VELRETORLabel;
                if (label != null)
                {
                    label.BackColor = this.BackColor;
                    label.ForeColor = this.ForeColor;
                }
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        public void ToDo()
        {
            try
            {
                this.ToDo_FoE();
                this.ToDo_Status();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does work only while stateOfBoot is Running; it updates the progress bar and spinner,
        /// forwards one message and one busy update per call, and ends the download on Ready or
        /// Error.
        /// </summary>
        public void ToDo_FoE()
        {
            if (this.stateOfBoot != bootStates.Idle)
            {
                if (this.stateOfBoot == bootStates.Running)
                {
                    // DownPercent is cast to int for the ProgressBar, whose default range is 0 to
                    // 100.
                    this.progressBarFoE.Value = (int) this.foeMail1.DownPercent;
                    this.velretorLabel_UpdateState.Text = ZentaDex_Resource.FOE_MSG_INPROGRESS + " " + ((int) this.foeMail1.DownPercent).ToString() + " % (" + this.twiddle() + ")";
                    if (this.foeMail1.GetMessages(ref this.fMessage))
                    {
                        this.listBox_Messages.Items.Add(this.fMessage);
                    }
                    if (this.foeMail1.GetBusyPercentMessages(ref this.busyPercent, ref this.busyTextMessage))
                    {
                        this.velretorLabel_BusyTextMessage.Text = this.busyTextMessage;
                        this.progressBar_Busy.Value = this.busyPercent;
                        // After a busy update the text stays for 20 more calls without new busy
                        // data, then it is cleared.
                        this.busyDelay = 20;
                    }
                    else if (this.busyDelay > 0)
                    {
                        this.busyDelay--;
                    }
                    else
                    {
                        this.velretorLabel_BusyTextMessage.Text = "-";
                        this.progressBar_Busy.Value = 0;
                    }
                    // Both results clear the progress display and return the view to Idle before
                    // the message is reported.
                    if ((this.foeMail1.StateDownload == MailFoE.downloadStates.Ready) || (this.foeMail1.StateDownload == MailFoE.downloadStates.Error))
                    {
                        this.velretorLabel_UpdateState.Text = "-";
                        this.progressBarFoE.Value = 0;
                        this.stateOfBoot = bootStates.Idle;
                        this.velretorLabel_BusyTextMessage.Text = "-";
                        this.progressBar_Busy.Value = 0;
                        if (this.foeMail1.StateDownload == MailFoE.downloadStates.Ready)
                        {
                            this.listBox_Messages.Items.Add(ZentaDex_Resource.FOE_MSG_DOWNLOADSUCCESS);
                            this.listBox_Messages.Items.Add("Init state request was sent...");
                            this.listBox_Messages.Items.Add("Operation completed successfully!");
                            // Init is requested only while the modal success box is open; once it
                            // is dismissed the request goes back to Ready.
                            this.reqEcatState = State.EcatStates.ECAT_Init;
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.FOE_MSG_DOWNLOADSUCCESS);
                            this.reqEcatState = State.EcatStates.ECAT_Ready;
                        }
                        if (this.foeMail1.StateDownload == MailFoE.downloadStates.Error)
                        {
                            this.listBox_Messages.Items.Add(this.foeMail1.ErrorMessage);
                            this.listBox_Messages.Items.Add("Download failed!");
                            VELRETORMessageBox.Show(null, this.foeMail1.ErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always refreshes the status label from the slave's AL state, masked with AllStates, and
        /// adds " (error)" when the error bit is set; then it advances the bootstrap sequence.
        /// </summary>
        private void ToDo_Status()
        {
            this.velretorLabel_EcatStatus.Text = (this.sl.ALstate & tALStatus.AllStates).ToString() + (((this.sl.ALstate & tALStatus.Error) == tALStatus.Error) ? " (error)" : "");
            switch (this.stateOfChange)
            {
                case changeStates.BootReq:
                    State.GetStatus(ref this.actState, ref this.errStateChange);
                    // An ECAT_ERR from State abandons the sequence and returns the request to
                    // Ready.
                    if (this.actState != State.EcatStates.ECAT_ERR)
                    {
                        // Init is tested as a bit, so the move to Boot happens even when other
                        // bits, such as error, are also set.
                        if ((this.sl.ALstate & tALStatus.Init) == tALStatus.Init)
                        {
                            this.reqEcatState = State.EcatStates.ECAT_Boot;
                            this.stateOfChange = changeStates.BootResp;
                        }
                    }
                    else
                    {
                        this.stateOfChange = changeStates.Idle;
                        this.reqEcatState = State.EcatStates.ECAT_Ready;
                    }
                    return;

                case changeStates.BootResp:
                    State.GetStatus(ref this.actState, ref this.errStateChange);
                    if (this.actState == State.EcatStates.ECAT_ERR)
                    {
                        this.stateOfChange = changeStates.Idle;
                        this.reqEcatState = State.EcatStates.ECAT_Ready;
                    }
                    else if (this.sl.ALstate == tALStatus.Bootstrap)
                    {
                        this.stateOfChange = changeStates.Idle;
                        this.reqEcatState = State.EcatStates.ECAT_Ready;
                    }
                    return;
            }
        }

        private void textBox_Password_TextChanged(object sender, EventArgs e)
        {
            this.passwordValid(this.textBox_Password.Text);
        }

        /// <summary>
        /// Advances before it returns, so starting from 1 the calls give "/", "-", "\", "|" and
        /// then repeat; the final return cannot be reached while the counter stays within 1..4.
        /// </summary>
        private string twiddle()
        {
            this.twiddlecntr++;
            if (this.twiddlecntr == 5)
            {
                this.twiddlecntr = 1;
            }
            switch (this.twiddlecntr)
            {
                case 1:
                    return "|";

                case 2:
                    return "/";

                case 3:
                    return "-";

                case 4:
                    return @"\";
            }
            return "-";
        }

        /// <summary>
        /// Running is entered only through Download and left on completion, error or Abort.
        /// </summary>
        private enum bootStates
        {
            Idle,
            Running
        }

        private enum changeStates
        {
            Idle,
            BootReq,
            BootResp
        }
    }
}
