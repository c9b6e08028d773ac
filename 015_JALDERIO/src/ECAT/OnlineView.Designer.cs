namespace JALDERIO.ECAT
{
    partial class OnlineView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent ()
        {
            this.panel_StateMachine = new System.Windows.Forms.Panel();
            this.label_StateMachineErrorMsg = new System.Windows.Forms.Label();
            this.textBox_StateMachineErrorMsg = new System.Windows.Forms.TextBox();
            this.label_Error = new System.Windows.Forms.Label();
            this.textB_ErrCode = new System.Windows.Forms.TextBox();
            this.textB_ReqState = new System.Windows.Forms.TextBox();
            this.label_ReqState = new System.Windows.Forms.Label();
            this.textB_CurrState = new System.Windows.Forms.TextBox();
            this.label_ActState = new System.Windows.Forms.Label();
            this.label_StateMachine = new System.Windows.Forms.Label();
            this.velretorB_ClearError = new TelmeDor.VELRETORButton();
            this.velretorB_Op = new TelmeDor.VELRETORButton();
            this.velretorB_SafeOp = new TelmeDor.VELRETORButton();
            this.velretorB_PreOp = new TelmeDor.VELRETORButton();
            this.velretorB_Boot = new TelmeDor.VELRETORButton();
            this.velretorB_Init = new TelmeDor.VELRETORButton();
            this.panel_DLLState = new System.Windows.Forms.Panel();
            this.dList_DllState = new TelmeDor.DataListView();
            this.label_DLLStatus = new System.Windows.Forms.Label();
            this.panel_WD = new System.Windows.Forms.Panel();
            this.textB_PDIERR = new System.Windows.Forms.TextBox();
            this.textB_EPUERR = new System.Windows.Forms.TextBox();
            this.label_PDIERR = new System.Windows.Forms.Label();
            this.label_EPUERR = new System.Windows.Forms.Label();
            this.label_SMWD = new System.Windows.Forms.Label();
            this.label_WatchDog = new System.Windows.Forms.Label();
            this.textB_PDIWD = new System.Windows.Forms.TextBox();
            this.textB_SMWD = new System.Windows.Forms.TextBox();
            this.label_PDIWD = new System.Windows.Forms.Label();
            this.panel_StateMachine.SuspendLayout();
            this.panel_DLLState.SuspendLayout();
            this.panel_WD.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_StateMachine
            // 
            this.panel_StateMachine.Controls.Add(this.label_StateMachineErrorMsg);
            this.panel_StateMachine.Controls.Add(this.textBox_StateMachineErrorMsg);
            this.panel_StateMachine.Controls.Add(this.label_Error);
            this.panel_StateMachine.Controls.Add(this.textB_ErrCode);
            this.panel_StateMachine.Controls.Add(this.textB_ReqState);
            this.panel_StateMachine.Controls.Add(this.label_ReqState);
            this.panel_StateMachine.Controls.Add(this.textB_CurrState);
            this.panel_StateMachine.Controls.Add(this.label_ActState);
            this.panel_StateMachine.Controls.Add(this.label_StateMachine);
            this.panel_StateMachine.Controls.Add(this.velretorB_ClearError);
            this.panel_StateMachine.Controls.Add(this.velretorB_Op);
            this.panel_StateMachine.Controls.Add(this.velretorB_SafeOp);
            this.panel_StateMachine.Controls.Add(this.velretorB_PreOp);
            this.panel_StateMachine.Controls.Add(this.velretorB_Boot);
            this.panel_StateMachine.Controls.Add(this.velretorB_Init);
            this.panel_StateMachine.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_StateMachine.Location = new System.Drawing.Point(0, 0);
            this.panel_StateMachine.Name = "panel_StateMachine";
            this.panel_StateMachine.Size = new System.Drawing.Size(735, 129);
            this.panel_StateMachine.TabIndex = 2;
            // 
            // label_StateMachineErrorMsg
            // 
            this.label_StateMachineErrorMsg.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_StateMachineErrorMsg.Location = new System.Drawing.Point(433, 4);
            this.label_StateMachineErrorMsg.Name = "label_StateMachineErrorMsg";
            this.label_StateMachineErrorMsg.Size = new System.Drawing.Size(172, 15);
            this.label_StateMachineErrorMsg.TabIndex = 18;
            this.label_StateMachineErrorMsg.Text = "State Machine error message:";
            // 
            // textBox_StateMachineErrorMsg
            // 
            this.textBox_StateMachineErrorMsg.Enabled = false;
            this.textBox_StateMachineErrorMsg.Location = new System.Drawing.Point(435, 25);
            this.textBox_StateMachineErrorMsg.Multiline = true;
            this.textBox_StateMachineErrorMsg.Name = "textBox_StateMachineErrorMsg";
            this.textBox_StateMachineErrorMsg.ReadOnly = true;
            this.textBox_StateMachineErrorMsg.Size = new System.Drawing.Size(185, 86);
            this.textBox_StateMachineErrorMsg.TabIndex = 17;
            this.textBox_StateMachineErrorMsg.TabStop = false;
            // 
            // label_Error
            // 
            this.label_Error.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_Error.Location = new System.Drawing.Point(223, 92);
            this.label_Error.Name = "label_Error";
            this.label_Error.Size = new System.Drawing.Size(94, 20);
            this.label_Error.TabIndex = 0;
            this.label_Error.Text = "Error";
            this.label_Error.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textB_ErrCode
            // 
            this.textB_ErrCode.Enabled = false;
            this.textB_ErrCode.Location = new System.Drawing.Point(328, 93);
            this.textB_ErrCode.Name = "textB_ErrCode";
            this.textB_ErrCode.ReadOnly = true;
            this.textB_ErrCode.Size = new System.Drawing.Size(80, 20);
            this.textB_ErrCode.TabIndex = 13;
            this.textB_ErrCode.TabStop = false;
            // 
            // textB_ReqState
            // 
            this.textB_ReqState.Enabled = false;
            this.textB_ReqState.Location = new System.Drawing.Point(328, 59);
            this.textB_ReqState.Name = "textB_ReqState";
            this.textB_ReqState.ReadOnly = true;
            this.textB_ReqState.Size = new System.Drawing.Size(80, 20);
            this.textB_ReqState.TabIndex = 9;
            this.textB_ReqState.TabStop = false;
            // 
            // label_ReqState
            // 
            this.label_ReqState.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_ReqState.Location = new System.Drawing.Point(222, 58);
            this.label_ReqState.Name = "label_ReqState";
            this.label_ReqState.Size = new System.Drawing.Size(94, 20);
            this.label_ReqState.TabIndex = 14;
            this.label_ReqState.Text = "Requested State";
            this.label_ReqState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textB_CurrState
            // 
            this.textB_CurrState.Enabled = false;
            this.textB_CurrState.Location = new System.Drawing.Point(328, 25);
            this.textB_CurrState.Name = "textB_CurrState";
            this.textB_CurrState.ReadOnly = true;
            this.textB_CurrState.Size = new System.Drawing.Size(80, 20);
            this.textB_CurrState.TabIndex = 7;
            this.textB_CurrState.TabStop = false;
            // 
            // label_ActState
            // 
            this.label_ActState.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_ActState.Location = new System.Drawing.Point(223, 26);
            this.label_ActState.Name = "label_ActState";
            this.label_ActState.Size = new System.Drawing.Size(94, 19);
            this.label_ActState.TabIndex = 15;
            this.label_ActState.Text = "Current State";
            this.label_ActState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_StateMachine
            // 
            this.label_StateMachine.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_StateMachine.Location = new System.Drawing.Point(-1, 4);
            this.label_StateMachine.Name = "label_StateMachine";
            this.label_StateMachine.Size = new System.Drawing.Size(245, 16);
            this.label_StateMachine.TabIndex = 16;
            this.label_StateMachine.Text = "State Machine";
            // 
            // velretorB_ClearError
            // 
            this.velretorB_ClearError.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_ClearError.BorderRounded = true;
            this.velretorB_ClearError.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorB_ClearError.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.velretorB_ClearError.CaptureFocus = true;
            this.velretorB_ClearError.EnableBeepByDown = false;
            this.velretorB_ClearError.EnableStay = false;
            this.velretorB_ClearError.GlyphImage = null;
            this.velretorB_ClearError.ImageChangeClick = true;
            this.velretorB_ClearError.ImageChecked = false;
            this.velretorB_ClearError.ImageFromTwoBitmap = false;
            this.velretorB_ClearError.ImageMiddle = false;
            this.velretorB_ClearError.ImageNextText = false;
            this.velretorB_ClearError.ImageTransparent = false;
            this.velretorB_ClearError.ImageZoomFit = false;
            this.velretorB_ClearError.Inactiv = false;
            this.velretorB_ClearError.InactivVisible = false;
            this.velretorB_ClearError.Location = new System.Drawing.Point(116, 91);
            this.velretorB_ClearError.Multiline = false;
            this.velretorB_ClearError.Name = "velretorB_ClearError";
            this.velretorB_ClearError.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_ClearError.Size = new System.Drawing.Size(95, 26);
            this.velretorB_ClearError.TabIndex = 5;
            this.velretorB_ClearError.Text = "Clear Error";
            this.velretorB_ClearError.VisibleFocus = true;
            this.velretorB_ClearError.Click += new System.EventHandler(this.velretorButton_StChangeRequest_Click);
            // 
            // velretorB_Op
            // 
            this.velretorB_Op.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Op.BorderRounded = true;
            this.velretorB_Op.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorB_Op.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.velretorB_Op.CaptureFocus = true;
            this.velretorB_Op.EnableBeepByDown = false;
            this.velretorB_Op.EnableStay = false;
            this.velretorB_Op.GlyphImage = null;
            this.velretorB_Op.ImageChangeClick = true;
            this.velretorB_Op.ImageChecked = false;
            this.velretorB_Op.ImageFromTwoBitmap = false;
            this.velretorB_Op.ImageMiddle = false;
            this.velretorB_Op.ImageNextText = false;
            this.velretorB_Op.ImageTransparent = false;
            this.velretorB_Op.ImageZoomFit = false;
            this.velretorB_Op.Inactiv = false;
            this.velretorB_Op.InactivVisible = false;
            this.velretorB_Op.Location = new System.Drawing.Point(12, 91);
            this.velretorB_Op.Multiline = false;
            this.velretorB_Op.Name = "velretorB_Op";
            this.velretorB_Op.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Op.Size = new System.Drawing.Size(95, 26);
            this.velretorB_Op.TabIndex = 4;
            this.velretorB_Op.Text = "Op";
            this.velretorB_Op.VisibleFocus = true;
            this.velretorB_Op.Click += new System.EventHandler(this.velretorButton_StChangeRequest_Click);
            // 
            // velretorB_SafeOp
            // 
            this.velretorB_SafeOp.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_SafeOp.BorderRounded = true;
            this.velretorB_SafeOp.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorB_SafeOp.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.velretorB_SafeOp.CaptureFocus = true;
            this.velretorB_SafeOp.EnableBeepByDown = false;
            this.velretorB_SafeOp.EnableStay = false;
            this.velretorB_SafeOp.GlyphImage = null;
            this.velretorB_SafeOp.ImageChangeClick = true;
            this.velretorB_SafeOp.ImageChecked = false;
            this.velretorB_SafeOp.ImageFromTwoBitmap = false;
            this.velretorB_SafeOp.ImageMiddle = false;
            this.velretorB_SafeOp.ImageNextText = false;
            this.velretorB_SafeOp.ImageTransparent = false;
            this.velretorB_SafeOp.ImageZoomFit = false;
            this.velretorB_SafeOp.Inactiv = false;
            this.velretorB_SafeOp.InactivVisible = false;
            this.velretorB_SafeOp.Location = new System.Drawing.Point(116, 57);
            this.velretorB_SafeOp.Multiline = false;
            this.velretorB_SafeOp.Name = "velretorB_SafeOp";
            this.velretorB_SafeOp.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_SafeOp.Size = new System.Drawing.Size(95, 26);
            this.velretorB_SafeOp.TabIndex = 3;
            this.velretorB_SafeOp.Text = "Safe-Op";
            this.velretorB_SafeOp.VisibleFocus = true;
            this.velretorB_SafeOp.Click += new System.EventHandler(this.velretorButton_StChangeRequest_Click);
            // 
            // velretorB_PreOp
            // 
            this.velretorB_PreOp.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_PreOp.BorderRounded = true;
            this.velretorB_PreOp.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorB_PreOp.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.velretorB_PreOp.CaptureFocus = true;
            this.velretorB_PreOp.EnableBeepByDown = false;
            this.velretorB_PreOp.EnableStay = false;
            this.velretorB_PreOp.GlyphImage = null;
            this.velretorB_PreOp.ImageChangeClick = true;
            this.velretorB_PreOp.ImageChecked = false;
            this.velretorB_PreOp.ImageFromTwoBitmap = false;
            this.velretorB_PreOp.ImageMiddle = false;
            this.velretorB_PreOp.ImageNextText = false;
            this.velretorB_PreOp.ImageTransparent = false;
            this.velretorB_PreOp.ImageZoomFit = false;
            this.velretorB_PreOp.Inactiv = false;
            this.velretorB_PreOp.InactivVisible = false;
            this.velretorB_PreOp.Location = new System.Drawing.Point(12, 57);
            this.velretorB_PreOp.Multiline = false;
            this.velretorB_PreOp.Name = "velretorB_PreOp";
            this.velretorB_PreOp.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_PreOp.Size = new System.Drawing.Size(95, 26);
            this.velretorB_PreOp.TabIndex = 2;
            this.velretorB_PreOp.Text = "Pre-Op";
            this.velretorB_PreOp.VisibleFocus = true;
            this.velretorB_PreOp.Click += new System.EventHandler(this.velretorButton_StChangeRequest_Click);
            // 
            // velretorB_Boot
            // 
            this.velretorB_Boot.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Boot.BorderRounded = true;
            this.velretorB_Boot.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorB_Boot.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.velretorB_Boot.CaptureFocus = true;
            this.velretorB_Boot.EnableBeepByDown = false;
            this.velretorB_Boot.EnableStay = false;
            this.velretorB_Boot.GlyphImage = null;
            this.velretorB_Boot.ImageChangeClick = true;
            this.velretorB_Boot.ImageChecked = false;
            this.velretorB_Boot.ImageFromTwoBitmap = false;
            this.velretorB_Boot.ImageMiddle = false;
            this.velretorB_Boot.ImageNextText = false;
            this.velretorB_Boot.ImageTransparent = false;
            this.velretorB_Boot.ImageZoomFit = false;
            this.velretorB_Boot.Inactiv = false;
            this.velretorB_Boot.InactivVisible = false;
            this.velretorB_Boot.Location = new System.Drawing.Point(116, 23);
            this.velretorB_Boot.Multiline = false;
            this.velretorB_Boot.Name = "velretorB_Boot";
            this.velretorB_Boot.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Boot.Size = new System.Drawing.Size(95, 26);
            this.velretorB_Boot.TabIndex = 1;
            this.velretorB_Boot.Text = "Bootstrap";
            this.velretorB_Boot.VisibleFocus = true;
            this.velretorB_Boot.Click += new System.EventHandler(this.velretorButton_StChangeRequest_Click);
            // 
            // velretorB_Init
            // 
            this.velretorB_Init.BorderColor = System.Drawing.SystemColors.GrayText;
            this.velretorB_Init.BorderRounded = true;
            this.velretorB_Init.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Raised;
            this.velretorB_Init.ButtonState = TelmeDor.VELRETORButton.tButtonState.StayDown;
            this.velretorB_Init.CaptureFocus = true;
            this.velretorB_Init.EnableBeepByDown = false;
            this.velretorB_Init.EnableStay = false;
            this.velretorB_Init.GlyphImage = null;
            this.velretorB_Init.ImageChangeClick = true;
            this.velretorB_Init.ImageChecked = false;
            this.velretorB_Init.ImageFromTwoBitmap = false;
            this.velretorB_Init.ImageMiddle = false;
            this.velretorB_Init.ImageNextText = false;
            this.velretorB_Init.ImageTransparent = false;
            this.velretorB_Init.ImageZoomFit = false;
            this.velretorB_Init.Inactiv = false;
            this.velretorB_Init.InactivVisible = false;
            this.velretorB_Init.Location = new System.Drawing.Point(12, 23);
            this.velretorB_Init.Multiline = false;
            this.velretorB_Init.Name = "velretorB_Init";
            this.velretorB_Init.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.velretorB_Init.Size = new System.Drawing.Size(95, 26);
            this.velretorB_Init.TabIndex = 0;
            this.velretorB_Init.Text = "Init";
            this.velretorB_Init.VisibleFocus = true;
            this.velretorB_Init.Click += new System.EventHandler(this.velretorButton_StChangeRequest_Click);
            // 
            // panel_DLLState
            // 
            this.panel_DLLState.Controls.Add(this.dList_DllState);
            this.panel_DLLState.Controls.Add(this.label_DLLStatus);
            this.panel_DLLState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_DLLState.Location = new System.Drawing.Point(0, 129);
            this.panel_DLLState.Name = "panel_DLLState";
            this.panel_DLLState.Size = new System.Drawing.Size(735, 274);
            this.panel_DLLState.TabIndex = 5;
            // 
            // dList_DllState
            // 
            this.dList_DllState.BackColor = System.Drawing.SystemColors.Window;
            this.dList_DllState.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
            this.dList_DllState.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dList_DllState.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.dList_DllState.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.dList_DllState.CaptionText = "";
            this.dList_DllState.CaptionTextUnit = "";
            this.dList_DllState.CaptionVisible = true;
            this.dList_DllState.CurrentRowIndex = -1;
            this.dList_DllState.DataSource = null;
            this.dList_DllState.DataSourceIDIndexToFixText = 0;
            this.dList_DllState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dList_DllState.EnableRowGoto = false;
            this.dList_DllState.EnterToNext = true;
            this.dList_DllState.Location = new System.Drawing.Point(0, 19);
            this.dList_DllState.Name = "dList_DllState";
            this.dList_DllState.ReadOnly = true;
            this.dList_DllState.RowGotoText = "";
            this.dList_DllState.RowHeadersCommon = 0;
            this.dList_DllState.RowHeadersText = "";
            this.dList_DllState.RowHeadersTextMax = "";
            this.dList_DllState.RowHeadersVisible = true;
            this.dList_DllState.SearchNextNoLabel = false;
            this.dList_DllState.SelectFullRow = false;
            this.dList_DllState.Size = new System.Drawing.Size(735, 255);
            this.dList_DllState.TabIndex = 0;
            // 
            // label_DLLStatus
            // 
            this.label_DLLStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_DLLStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_DLLStatus.Location = new System.Drawing.Point(0, 0);
            this.label_DLLStatus.Name = "label_DLLStatus";
            this.label_DLLStatus.Size = new System.Drawing.Size(735, 19);
            this.label_DLLStatus.TabIndex = 1;
            this.label_DLLStatus.Text = "DLL Status";
            // 
            // panel_WD
            // 
            this.panel_WD.Controls.Add(this.textB_PDIERR);
            this.panel_WD.Controls.Add(this.textB_EPUERR);
            this.panel_WD.Controls.Add(this.label_PDIERR);
            this.panel_WD.Controls.Add(this.label_EPUERR);
            this.panel_WD.Controls.Add(this.label_SMWD);
            this.panel_WD.Controls.Add(this.label_WatchDog);
            this.panel_WD.Controls.Add(this.textB_PDIWD);
            this.panel_WD.Controls.Add(this.textB_SMWD);
            this.panel_WD.Controls.Add(this.label_PDIWD);
            this.panel_WD.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_WD.Location = new System.Drawing.Point(0, 355);
            this.panel_WD.Name = "panel_WD";
            this.panel_WD.Size = new System.Drawing.Size(735, 48);
            this.panel_WD.TabIndex = 6;
            // 
            // textB_PDIERR
            // 
            this.textB_PDIERR.Enabled = false;
            this.textB_PDIERR.Location = new System.Drawing.Point(592, 20);
            this.textB_PDIERR.Name = "textB_PDIERR";
            this.textB_PDIERR.ReadOnly = true;
            this.textB_PDIERR.Size = new System.Drawing.Size(37, 20);
            this.textB_PDIERR.TabIndex = 18;
            this.textB_PDIERR.TabStop = false;
            // 
            // textB_EPUERR
            // 
            this.textB_EPUERR.Enabled = false;
            this.textB_EPUERR.Location = new System.Drawing.Point(427, 20);
            this.textB_EPUERR.Name = "textB_EPUERR";
            this.textB_EPUERR.ReadOnly = true;
            this.textB_EPUERR.Size = new System.Drawing.Size(37, 20);
            this.textB_EPUERR.TabIndex = 17;
            this.textB_EPUERR.TabStop = false;
            // 
            // label_PDIERR
            // 
            this.label_PDIERR.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_PDIERR.Location = new System.Drawing.Point(495, 22);
            this.label_PDIERR.Name = "label_PDIERR";
            this.label_PDIERR.Size = new System.Drawing.Size(95, 20);
            this.label_PDIERR.TabIndex = 16;
            this.label_PDIERR.Text = "PDI ERR Counter";
            // 
            // label_EPUERR
            // 
            this.label_EPUERR.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_EPUERR.Location = new System.Drawing.Point(328, 22);
            this.label_EPUERR.Name = "label_EPUERR";
            this.label_EPUERR.Size = new System.Drawing.Size(95, 20);
            this.label_EPUERR.TabIndex = 15;
            this.label_EPUERR.Text = "EPU ERR Counter";
            // 
            // label_SMWD
            // 
            this.label_SMWD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_SMWD.Location = new System.Drawing.Point(15, 22);
            this.label_SMWD.Name = "label_SMWD";
            this.label_SMWD.Size = new System.Drawing.Size(90, 20);
            this.label_SMWD.TabIndex = 0;
            this.label_SMWD.Text = "SM WD Counter";
            // 
            // label_WatchDog
            // 
            this.label_WatchDog.Dock = System.Windows.Forms.DockStyle.Top;
            this.label_WatchDog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_WatchDog.Location = new System.Drawing.Point(0, 0);
            this.label_WatchDog.Name = "label_WatchDog";
            this.label_WatchDog.Size = new System.Drawing.Size(735, 20);
            this.label_WatchDog.TabIndex = 1;
            this.label_WatchDog.Text = "Watchdog";
            // 
            // textB_PDIWD
            // 
            this.textB_PDIWD.Enabled = false;
            this.textB_PDIWD.Location = new System.Drawing.Point(264, 20);
            this.textB_PDIWD.Name = "textB_PDIWD";
            this.textB_PDIWD.ReadOnly = true;
            this.textB_PDIWD.Size = new System.Drawing.Size(37, 20);
            this.textB_PDIWD.TabIndex = 13;
            this.textB_PDIWD.TabStop = false;
            // 
            // textB_SMWD
            // 
            this.textB_SMWD.Enabled = false;
            this.textB_SMWD.Location = new System.Drawing.Point(106, 20);
            this.textB_SMWD.Name = "textB_SMWD";
            this.textB_SMWD.ReadOnly = true;
            this.textB_SMWD.Size = new System.Drawing.Size(37, 20);
            this.textB_SMWD.TabIndex = 12;
            this.textB_SMWD.TabStop = false;
            // 
            // label_PDIWD
            // 
            this.label_PDIWD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_PDIWD.Location = new System.Drawing.Point(172, 22);
            this.label_PDIWD.Name = "label_PDIWD";
            this.label_PDIWD.Size = new System.Drawing.Size(90, 20);
            this.label_PDIWD.TabIndex = 14;
            this.label_PDIWD.Text = "PDI WD Counter";
            // 
            // OnlineView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel_WD);
            this.Controls.Add(this.panel_DLLState);
            this.Controls.Add(this.panel_StateMachine);
            this.Name = "OnlineView";
            this.Size = new System.Drawing.Size(735, 403);
            this.panel_StateMachine.ResumeLayout(false);
            this.panel_StateMachine.PerformLayout();
            this.panel_DLLState.ResumeLayout(false);
            this.panel_WD.ResumeLayout(false);
            this.panel_WD.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel_StateMachine;
        private System.Windows.Forms.Label label_Error;
        private System.Windows.Forms.TextBox textB_ErrCode;
        private System.Windows.Forms.TextBox textB_ReqState;
        private System.Windows.Forms.Label label_ReqState;
        private System.Windows.Forms.TextBox textB_CurrState;
        private System.Windows.Forms.Label label_ActState;
        private System.Windows.Forms.Label label_StateMachine;
        private TelmeDor.VELRETORButton velretorB_ClearError;
        private TelmeDor.VELRETORButton velretorB_Op;
        private TelmeDor.VELRETORButton velretorB_SafeOp;
        private TelmeDor.VELRETORButton velretorB_PreOp;
        private TelmeDor.VELRETORButton velretorB_Boot;
        private TelmeDor.VELRETORButton velretorB_Init;
        private System.Windows.Forms.TextBox textBox_StateMachineErrorMsg;
        private System.Windows.Forms.Panel panel_DLLState;
        private TelmeDor.DataListView dList_DllState;
        private System.Windows.Forms.Label label_DLLStatus;
        private System.Windows.Forms.Panel panel_WD;
        private System.Windows.Forms.Label label_SMWD;
        private System.Windows.Forms.Label label_WatchDog;
        private System.Windows.Forms.TextBox textB_PDIWD;
        private System.Windows.Forms.TextBox textB_SMWD;
        private System.Windows.Forms.Label label_PDIWD;
        private System.Windows.Forms.Label label_StateMachineErrorMsg;
        private System.Windows.Forms.TextBox textB_EPUERR;
        private System.Windows.Forms.Label label_PDIERR;
        private System.Windows.Forms.Label label_EPUERR;
        private System.Windows.Forms.TextBox textB_PDIERR;
    }
}
