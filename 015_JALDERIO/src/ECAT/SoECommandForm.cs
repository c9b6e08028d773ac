using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using MiriRel;


namespace JALDERIO.ECAT
{
    //--------------------------------------------------
	/// <summary>
	/// Forms used in Window Command procedure commands
	/// </summary>
	//--------------------------------------------------
	public class SoECommandForm : TouchRealForm
	{

        //----------------------------------------------------------
        /// <summary>
        /// PCC command codes                    
        /// </summary>
        //----------------------------------------------------------
        public enum PCC
        {
            /// <summary>
            /// The value is written to the parameter as a two-byte UInt16 in sendNewPCCommand.
            /// Several names share a number: Cancel and Bits00 are 0, Set, Interrput and Bits01 are
            /// 1, and SetAndEnable and Bits11 are 3. Code that casts these values to int, as the
            /// log text in buttonClickGeneral does, therefore cannot tell the aliases apart.
            /// </summary>
            Cancel          = 0x0000,
            Set             = 0x0001,
            Interrput       = 0x0001,    //  same like Set!
            SetAndEnable    = 0x0003,
            /// <summary>
            /// The Bits names give the same values by their two low bits. Only Bits10 (2) has no
            /// other name.
            /// </summary>
            Bits00          = 0x0000,
            Bits01          = 0x0001,
            Bits10          = 0x0002,
            Bits11          = 0x0003
        }
 
        //state machine for command win
        private enum stateOfCommandWin
        {
            readPCStateReq   = 0,
            waitPCStateAck   = 1,
            getNewPCChanges  = 2,
            sendNewPCCommand = 3,
            waitForReadAck   = 4,
            waitForWriteAck  = 5
        }
        
        /// <summary>
        /// Starting here makes the first tick after Init copy newIDN into actIDN before any state
        /// uses actIDN.
        /// </summary>
        private stateOfCommandWin stateMachState = stateOfCommandWin.getNewPCChanges;

        //commands
        private PCC actCmd, newCmd;

        //IDNs
        private tSoEParam actIDN, newIDN;

        //reaction of procedure Command
        private UInt16 PCA;

        //changed command byte
        private bool   haveToSendCommand;
        
        //sotp to check state machine flow
        private bool   stopTimer;

        //to process command changed
        private Timer commandTimer;

        //slave reference
        private Slave slRef;

        // twiddle cntr
        private int twiddlecntr = 1;


        //----------------------------------------------------------
        /// <summary>
        /// Constructor                   
        /// </summary>
        //----------------------------------------------------------
        public SoECommandForm()
        {
            // Must run first, because the labels given texts below are created inside
            // InitializeComponent.
            InitializeComponent();
            // Register Form Texts
            this.Text = ZentaDex_Resource.SOE_TXT_CMD_PROCEDURECOMMANDS;
            this.nctLabel_StatusLabel.Text = ZentaDex_Resource.SOE_TXT_CMD_STATUSLABEL;
            this.nctLabel_Selected.Text  = ZentaDex_Resource.SOE_TXT_CMD_SELECTEDCMDLABEL;
            this.nctLabel_Operations.Text = ZentaDex_Resource.SOE_TXT_CMD_OPERATIONS;
            
            // The timer is created disabled and stopTimer is true, so nothing is polled until Init
            // supplies a slave and a parameter.
            stopTimer = true;
            haveToSendCommand  = false;
            commandTimer = new Timer();
            commandTimer.Enabled = false;
            // Each tick advances the state machine one step. A queued command is therefore copied
            // on one tick, sent on the next, and then acknowledged over later ticks, so it takes
            // at least about 300 ms.
            commandTimer.Interval = 100;
            commandTimer.Tick += new EventHandler(commandTimer_Tick);
            this.CloseReally = true;

            // Placement is taken from Display.Center, and SetMyFormStyle then applies this form's
            // colours.
            this.Location = Display.Center(this);
            SetMyFormStyle();
        }

        //----------------------------------------------------------------
        /// <summary>
        /// Set Styles of window
        /// </summary>
        //----------------------------------------------------------------
        public override void SetFormStyle()
        {
            // Runs the base styling first, then re-applies this form's own button and label
            // colours on top of it.
            base.SetFormStyle();
            SetMyFormStyle();
        }

        //----------------------------------------------------------------
        /// <summary>
        /// Set Styles of Window
        /// </summary>
        //----------------------------------------------------------------
        private void SetMyFormStyle()
        {
            // Layout is suspended while more than a dozen colour changes are applied, then resumed
            // once at the end.
            SuspendLayout();
            //set colors of buttons
            nctButton_PCC_bit00.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_PCC_bit01.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_PCC_bit11.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_PCC_bit10.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_Start.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_StopClear.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

            //set backcolors of text areas
            this.nctLabel_ActualState.BackColor    = this.BackColor;
            // Labels and the panel take the form's current colours, so they follow any style
            // change made through SetFormStyle.
            this.nctLabel_ActualState.ForeColor    = this.ForeColor;
            this.nctLabel_Operations.BackColor     = this.BackColor;
            this.nctLabel_Operations.ForeColor     = this.ForeColor;
            this.nctLabel_Selected.BackColor       = this.BackColor;
            this.nctLabel_Selected.ForeColor       = this.ForeColor;
            this.nctLabel_StatusLabel.BackColor    = this.BackColor;
            this.nctLabel_StatusLabel.ForeColor    = this.ForeColor;
            this.nctLabel_ActualProcedureCommand.BackColor = this.BackColor;
            this.nctLabel_ActualProcedureCommand.ForeColor = this.ForeColor;
            this.nctPanel1.BackColor              = this.BackColor;
            ResumeLayout();
        }

        //----------------------------------------------------------
        /// <summary>
        /// Init procedure command window                    
        /// </summary>
        /// <param name="sl">Slave referenz</param>
        /// <param name="pcIDN">procedure command IDN</param>
        /// <param name="modeAdvanced">advanced dialog active</param>
        //----------------------------------------------------------
        public void Init(Slave sl, tSoEParam pcIDN, bool modeAdvanced)
        {
            // Both references are stored before the null check. On null input an error box is
            // shown and the timer stays off. With valid input, simple mode shows only Start and
            // Stop/Clear, and advanced mode shows only the four raw PCC buttons.
            slRef = sl;
            newIDN = pcIDN;
            //jump in same
            if ((sl != null) && (pcIDN != null))
            {
                //switch on/off buttons
                nctButton_Start.Enabled           = !modeAdvanced; nctButton_Start.Visible           = !modeAdvanced;
                nctButton_StopClear.Enabled       = !modeAdvanced; nctButton_StopClear.Visible       = !modeAdvanced;
                nctButton_PCC_bit00.Visible        = modeAdvanced; nctButton_PCC_bit00.Enabled        = modeAdvanced;
                nctButton_PCC_bit01.Visible        = modeAdvanced; nctButton_PCC_bit01.Enabled        = modeAdvanced;
                nctButton_PCC_bit11.Visible        = modeAdvanced; nctButton_PCC_bit11.Enabled        = modeAdvanced;
                nctButton_PCC_bit10.Visible        = modeAdvanced; nctButton_PCC_bit10.Enabled        = modeAdvanced;
                // An empty parameter name is replaced by a fixed fallback text, so the label
                // always shows something after the IDN.
                nctLabel_ActualProcedureCommand.Text = pcIDN.IDN + " " + ((pcIDN.Name != "") ? pcIDN.Name : "Noname Procedure Command");
                // An Error state left from an earlier access is set back to Init before polling
                // starts.
                if (pcIDN.CommunicationState == commStat.Stat_Error)
                {
                    pcIDN.ChangeCommunicationState(commStat.Stat_Init);
                }
                //reset updguard
                pcIDN.AttrRdy = pcIDN.AttrRdy & (~attrReq.DataState);
                // The DataState request bit has just been cleared from AttrRdy. Calling Init again
                // on an open form restarts at getNewPCChanges, so the next tick switches actIDN to
                // the new parameter. stopTimer is cleared last, after the timer is enabled.
                stateMachState = stateOfCommandWin.getNewPCChanges;
                commandTimer.Enabled = true;
                stopTimer = false;
            }
            else
            {
                // Reached when either the slave or the parameter is null. No polling is started.
                VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03B", CommonText.TextError,
                                   VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
            }
        }

        //----------------------------------------------------------------
        /// <summary>
        /// state machine                  
        /// </summary>
        //--------------------------------------------------------------
        public void ToDo()
        {
            // name and tAck are filled by GetData through ref. Only name is used, as the text
            // appended to an unknown status.
            String name = "";
            commStat tAck = commStat.Stat_Init;


            //flag set of form processing
            if (stopTimer) return;
            //processing
            switch (stateMachState)
            {
                // If GetData returns false, the state is left unchanged, so the same read is tried
                // again on the next tick.
                case stateOfCommandWin.readPCStateReq:
                    if (slRef.mailSoE.GetData(actIDN.GetIDNNum(), attrReq.DataState, ref name, ref tAck))
                    {
                        // The first two bytes of the DataState data are read as the PCA word, in
                        // machine byte order.
                        PCA = BitConverter.ToUInt16(actIDN.GetDataByte(attrReq.DataState), 0);
                        this.nctLabel_ActualState.Text = PCA2String(PCA, name);
                    }
                    else
                    {
                        // A read that ended in Error is reset to Init before the retry on the next
                        // tick.
                        if (actIDN.CommunicationState == commStat.Stat_Error)
                        {
                            actIDN.ChangeCommunicationState(commStat.Stat_Init);
                        }
                        break;
                    }
                    // Only the exact flag combination Set plus Enabled matches. In that case
                    // Cancel (0) is written on the next tick without touching haveToSendCommand,
                    // so a command the slave reports as set and enabled is cleared automatically.
                    if (actIDN.DataState == (dataStateVal.Set | dataStateVal.Enabled))
                    {
                        // Only for fast switching between MoveTest and MoveHoming
                        actCmd = PCC.Cancel;
                        stateMachState = stateOfCommandWin.sendNewPCCommand;
                    }
                    else
                    {
                        // Reading alternates with checking for a queued command. With no clicks,
                        // the status is read on every second tick, about every 200 ms.
                        stateMachState = stateOfCommandWin.getNewPCChanges;
                    }
                    break;
                case stateOfCommandWin.getNewPCChanges:
                    // The values are copied here, so a click or an Init that comes while a write
                    // is pending does not change the parameter or value being sent.
                    actIDN = newIDN;
                    actCmd = newCmd;
                    stateMachState = haveToSendCommand ? stateOfCommandWin.sendNewPCCommand : stateOfCommandWin.readPCStateReq;
                    break;
                case stateOfCommandWin.sendNewPCCommand:
                    // The command is converted to two bytes and stored in the parameter's value
                    // attribute. NewAskReq then requests the transfer. If either call fails, the
                    // queued command is dropped and polling resumes.
                    if (actIDN.SetData(BitConverter.GetBytes((UInt16)actCmd), (byte)attrReq.Value))
                    {
                        if (slRef.mailSoE.NewAskReq(actIDN.GetIDNNum(), attrReq.Value, true))
                        {
                            stateMachState = stateOfCommandWin.waitForWriteAck;
                        }
                        else
                        {
                            // stopTimer is held true while the error box is shown, and pending
                            // state is cleared first, so the user can queue a new command
                            // afterwards.
                            stopTimer = true;
                            haveToSendCommand = false;
                            stateMachState = stateOfCommandWin.readPCStateReq;
                            VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03D", CommonText.TextError,
                                               VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                            stopTimer = false;
                        }
                    }
                    else
                    {
                        stopTimer = true;
                        haveToSendCommand = false;
                        stateMachState = stateOfCommandWin.readPCStateReq;
                        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03B", CommonText.TextError,
                                               VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                        stopTimer = false;
                    }
                    break;
                case stateOfCommandWin.waitForWriteAck:
                    // The write ends when the parameter's communication state is either OK or
                    // Error. Any other state keeps waiting and animates the status label.
                    if ((actIDN.CommunicationState == commStat.Stat_OK) ||
                        (actIDN.CommunicationState == commStat.Stat_Error))
                    {
                        stopTimer = true;
                        haveToSendCommand = false;
                        stateMachState = stateOfCommandWin.readPCStateReq;
                        // On Error the state is reset to Init before the message, so the next read
                        // does not start from a failed state.
                        if (actIDN.CommunicationState != commStat.Stat_OK)
                        {
                            actIDN.ChangeCommunicationState(commStat.Stat_Init);
                            VELRETORMessageBox.Show(null, "Procedure command writing error!", CommonText.TextError,
                                               VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                        }
                        stopTimer = false;
                    }
                    else
                    {
                        // The status text is replaced by a waiting text plus a spinner character
                        // that changes on every tick.
                        this.nctLabel_ActualState.Text = ZentaDex_Resource.SOE_TXT_CMD_WAITFORACK + " " + twiddle();
                    }
                    break;
                case stateOfCommandWin.waitPCStateAck:
                case stateOfCommandWin.waitForReadAck:
                    break;
            }
        }


        /// <summary>
        /// Mini-GUI twiddle to show that application still running
        /// </summary>
        string twiddle()
        {
            // The counter runs 1 to 4 and wraps: it starts at 1, so the first call gives "/", then
            // "--", "\\", "|", and repeats.
            if (++twiddlecntr >= 5) twiddlecntr = 1;
            string twiddleStr = "X";

            switch (twiddlecntr)
            {
            case 1:
                twiddleStr = "|";
                break;
            case 2:
                twiddleStr = "/";
                break;
            case 3:
                twiddleStr = "--";
                break;
            case 4:
                twiddleStr = "\\";
                break;
            }
            return (twiddleStr);
        }

        //---------------------------------------------------------
        /// <summary>
        /// helper to convert PCA data
        /// </summary>
        /// <param name="PCA"> Value to convert</param>
        /// <param name="getDataText">Name of PCA</param>
        //---------------------------------------------------------
        public static string PCA2String(UInt16 PCA, string getDataText)
        {
            // If bit 8 (0x0100) is set, the result is the invalid-data text whatever the other
            // bits hold: 0x0103 gives that text, while 0x0003 gives the set-enabled-executed text.
            if ((PCA & 0x0100) == 0)
            {
                switch (PCA)
                {
                    case 7:
                        return ZentaDex_Resource.SOE_TXT_CMD_PCA_SETENANOTYETEXE;
                    case 5:
                        return ZentaDex_Resource.SOE_TXT_CMD_PCA_SETINTNOTYETEXE;
                    case 3:
                        return ZentaDex_Resource.SOE_TXT_CMD_PCA_SETENAEXECUTED;
                    case 1:
                        return ZentaDex_Resource.SOE_TXT_CMD_PCA_SET;
                    case 0:
                        return ZentaDex_Resource.SOE_TXT_CMD_PCA_NOTSET;
                    case 15:
                        return ZentaDex_Resource.SOE_TXT_CMD_PCA_ERROR;
                    default:
                        // Any unlisted value is shown as four hex digits plus the name. For
                        // example, PCA 2 with name "X" gives the unknown-status text followed by "
                        // 0x0002 (X)".
                        return ZentaDex_Resource.SOE_TXT_CMD_UNKNOWNSTATUS + " 0x" + PCA.ToString("X4") + " (" + getDataText + ")";
                }
            }
            else
            {
                return ZentaDex_Resource.SOE_TXT_CMD_OPDATAINVALID;
            }
        }


        //--------------------------------------------------------
        /// <summary>
        /// Safty method to dispose all objects
        /// </summary>
        //---------------------------------------------------------
        protected override void DisposeAll()
        {
            // The timer is created in the constructor, so it is normally present. The null check
            // only guards against disposal without one.
            if (commandTimer != null)
            {
                commandTimer.Dispose();
            }
            base.DisposeAll();
        }

        //--------------------------------------------------------
        /// <summary>
        /// close timer if form is closing
        /// </summary>
        //---------------------------------------------------------
        protected override void OnClosing(CancelEventArgs e)
        {
            commandTimer.Enabled = false;
            base.OnClosing(e);
        }

        //---------------------------------------------------------
        /// <summary>
        /// procedure command Timer
        /// </summary>
        //---------------------------------------------------------
        void commandTimer_Tick(object sender, EventArgs e)
        {
            ToDo();
        }

        //---------------------------------------------------------
        /// <summary>
        /// event handler bit00 click
        /// </summary>
        //---------------------------------------------------------
        private void nctButton_PCC_bit00_Click(object sender, EventArgs e)
        {
            // Sends Cancel (0), the same value as the Stop / Clear button.
            buttonClickGeneral(PCC.Cancel);
        }
        //---------------------------------------------------------
        /// <summary>
        /// event handler bit01 click
        /// </summary>
        //---------------------------------------------------------
        private void nctButton_PCC_bit01_Click(object sender, EventArgs e)
        {
            buttonClickGeneral(PCC.Set);
        }
        //---------------------------------------------------------
        /// <summary>
        /// event handler bit10 click
        /// </summary>
        //---------------------------------------------------------
        private void nctButton_PCC_bit10_Click(object sender, EventArgs e)
        {
            // Bits10 (2) can only be sent from this button.
            buttonClickGeneral(PCC.Bits10);
        }
        //---------------------------------------------------------
        /// <summary>
        /// event handler bit11 click
        /// </summary>
        //---------------------------------------------------------
        private void nctButton_PCC_bit11_Click(object sender, EventArgs e)
        {
            // Sends 3, the same value as the Start button.
            buttonClickGeneral(PCC.SetAndEnable);
        }
        //---------------------------------------------------------
        /// <summary>
        /// event handler start click
        /// </summary>
        //---------------------------------------------------------
        private void nctButton_Start_Click(object sender, EventArgs e)
        {
            // The simple-mode Start button sends SetAndEnable (3).
            buttonClickGeneral(PCC.SetAndEnable);
        }
        //---------------------------------------------------------
        /// <summary> 
        /// event handler stop / clear click
        /// </summary>
        //---------------------------------------------------------
        private void nctButton_StopClear_Click(object sender, EventArgs e)
        {
            // The simple-mode Stop / Clear button sends Cancel (0).
            buttonClickGeneral(PCC.Cancel);
        }
        //---------------------------------------------------------
        /// <summary>
        /// general button click handling forcommand processing
        /// </summary>
        //---------------------------------------------------------
        private void buttonClickGeneral(PCC pPCC)
        {
            try
            {
                // Only one command can be queued at a time. A second click before the current
                // write ends shows an error box and keeps the first value.
                if (!haveToSendCommand)
                {
                    newCmd = pPCC;
                    haveToSendCommand = true;
                    // The flags are set before this log call. If the call throws, for example
                    // because actIDN is still unset before the first tick, the empty catch
                    // swallows the exception and the command stays queued.
                    CMessages.SetMsgFromCSharp(0, 9, 166, slRef.physNum + 1, 0, 0, 0.0, " PCC:" + ((int)pPCC).ToString() + "->" + actIDN.IDN);
                }
                else
                {
                    VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC03C", CommonText.TextError,
                                       VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
                }
            }
            catch { }
        }

        //-------------------------------------------------------------------
        /// <summary>
        /// Initiierung und Initialisierung der Controls
        /// </summary>
        //-------------------------------------------------------------------
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These controls are created and placed in InitializeComponent, and their colours are set
        /// in SetMyFormStyle.
        /// </summary>
        private TelmeDor.VELRETORPanel nctPanel1;
        private TelmeDor.VELRETORLabel nctLabel_StatusLabel;
        private TelmeDor.VELRETORLabel nctLabel_Selected;
        private TelmeDor.VELRETORLabel nctLabel_Operations;
        private TelmeDor.VELRETORLabel nctLabel_ActualState;
        private TelmeDor.VELRETORButton nctButton_PCC_bit11;
        private TelmeDor.VELRETORButton nctButton_PCC_bit10;
        private TelmeDor.VELRETORButton nctButton_PCC_bit01;
        private TelmeDor.VELRETORButton nctButton_PCC_bit00;
        private TelmeDor.VELRETORLabel nctLabel_ActualProcedureCommand;
        private TelmeDor.VELRETORButton nctButton_StopClear;
        private TelmeDor.VELRETORButton nctButton_Start;


        protected override void Dispose(bool disposing)
        {
            // The panel is created with the components container, so it is disposed here together
            // with the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------
        /// <summary>
        /// Initialisation of Window
        /// </summary>
        //---------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.nctPanel1 = new TelmeDor.VELRETORPanel(this.components);
            this.nctButton_StopClear = new TelmeDor.VELRETORButton();
            this.nctButton_Start = new TelmeDor.VELRETORButton();
            this.nctLabel_ActualProcedureCommand = new TelmeDor.VELRETORLabel();
            this.nctButton_PCC_bit11 = new TelmeDor.VELRETORButton();
            this.nctButton_PCC_bit10 = new TelmeDor.VELRETORButton();
            this.nctButton_PCC_bit01 = new TelmeDor.VELRETORButton();
            this.nctButton_PCC_bit00 = new TelmeDor.VELRETORButton();
            this.nctLabel_ActualState = new TelmeDor.VELRETORLabel();
            this.nctLabel_Operations = new TelmeDor.VELRETORLabel();
            this.nctLabel_StatusLabel = new TelmeDor.VELRETORLabel();
            this.nctLabel_Selected = new TelmeDor.VELRETORLabel();
            this.ClientPanel.SuspendLayout();
            this.nctPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(425, 22);
            this.captionBar.Text = "Procedure Commands";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.nctPanel1);
            this.ClientPanel.Size = new System.Drawing.Size(425, 153);
            // 
            // nctPanel1
            // 
            this.nctPanel1.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctPanel1.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.nctPanel1.Controls.Add(this.nctButton_StopClear);
            this.nctPanel1.Controls.Add(this.nctLabel_ActualProcedureCommand);
            this.nctPanel1.Controls.Add(this.nctButton_PCC_bit11);
            this.nctPanel1.Controls.Add(this.nctButton_PCC_bit10);
            this.nctPanel1.Controls.Add(this.nctLabel_ActualState);
            this.nctPanel1.Controls.Add(this.nctLabel_Operations);
            this.nctPanel1.Controls.Add(this.nctLabel_StatusLabel);
            this.nctPanel1.Controls.Add(this.nctLabel_Selected);
            this.nctPanel1.Controls.Add(this.nctButton_Start);
            this.nctPanel1.Controls.Add(this.nctButton_PCC_bit00);
            this.nctPanel1.Controls.Add(this.nctButton_PCC_bit01);
            this.nctPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nctPanel1.Location = new System.Drawing.Point(0, 0);
            this.nctPanel1.Name = "nctPanel1";
            this.nctPanel1.Size = new System.Drawing.Size(425, 153);
            // 
            // nctButton_StopClear
            // 
            this.nctButton_StopClear.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_StopClear.BorderRounded = true;
            this.nctButton_StopClear.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_StopClear.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_StopClear.CaptureFocus = true;
            this.nctButton_StopClear.EnableBeepByDown = false;
            this.nctButton_StopClear.EnableStay = false;
            this.nctButton_StopClear.GlyphImage = null;
            this.nctButton_StopClear.ImageChangeClick = true;
            this.nctButton_StopClear.ImageChecked = false;
            this.nctButton_StopClear.ImageFromTwoBitmap = false;
            this.nctButton_StopClear.ImageMiddle = false;
            this.nctButton_StopClear.ImageNextText = false;
            this.nctButton_StopClear.ImageTransparent = false;
            this.nctButton_StopClear.ImageZoomFit = false;
            this.nctButton_StopClear.Inactiv = false;
            this.nctButton_StopClear.InactivVisible = false;
            this.nctButton_StopClear.Location = new System.Drawing.Point(216, 116);
            this.nctButton_StopClear.Multiline = false;
            this.nctButton_StopClear.Name = "nctButton_StopClear";
            this.nctButton_StopClear.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_StopClear.Size = new System.Drawing.Size(204, 30);
            this.nctButton_StopClear.TabIndex = 16;
            this.nctButton_StopClear.Text = "Stop / Clear";
            this.nctButton_StopClear.VisibleFocus = true;
            this.nctButton_StopClear.Click += new System.EventHandler(this.nctButton_StopClear_Click);
            // 
            // nctButton_Start
            // 
            this.nctButton_Start.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_Start.BorderRounded = true;
            this.nctButton_Start.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_Start.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_Start.CaptureFocus = true;
            this.nctButton_Start.EnableBeepByDown = false;
            this.nctButton_Start.EnableStay = false;
            this.nctButton_Start.GlyphImage = null;
            this.nctButton_Start.ImageChangeClick = true;
            this.nctButton_Start.ImageChecked = false;
            this.nctButton_Start.ImageFromTwoBitmap = false;
            this.nctButton_Start.ImageMiddle = false;
            this.nctButton_Start.ImageNextText = false;
            this.nctButton_Start.ImageTransparent = false;
            this.nctButton_Start.ImageZoomFit = false;
            this.nctButton_Start.Inactiv = false;
            this.nctButton_Start.InactivVisible = false;
            this.nctButton_Start.Location = new System.Drawing.Point(4, 116);
            this.nctButton_Start.Multiline = false;
            this.nctButton_Start.Name = "nctButton_Start";
            this.nctButton_Start.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_Start.Size = new System.Drawing.Size(204, 30);
            this.nctButton_Start.TabIndex = 15;
            this.nctButton_Start.Text = "Start";
            this.nctButton_Start.VisibleFocus = true;
            this.nctButton_Start.Click += new System.EventHandler(this.nctButton_Start_Click);
            // 
            // nctLabel_ActualProcedureCommand
            // 
            this.nctLabel_ActualProcedureCommand.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ActualProcedureCommand.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ActualProcedureCommand.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.nctLabel_ActualProcedureCommand.Location = new System.Drawing.Point(23, 24);
            this.nctLabel_ActualProcedureCommand.MultiLine = false;
            this.nctLabel_ActualProcedureCommand.Name = "nctLabel_ActualProcedureCommand";
            this.nctLabel_ActualProcedureCommand.ScrollEnable = false;
            this.nctLabel_ActualProcedureCommand.Size = new System.Drawing.Size(395, 20);
            this.nctLabel_ActualProcedureCommand.TabIndex = 14;
            this.nctLabel_ActualProcedureCommand.Text = "nctLabel1";
            this.nctLabel_ActualProcedureCommand.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.nctLabel_ActualProcedureCommand.VisibleAllText = true;
            // 
            // nctButton_PCC_bit11
            // 
            this.nctButton_PCC_bit11.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PCC_bit11.BorderRounded = true;
            this.nctButton_PCC_bit11.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_PCC_bit11.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PCC_bit11.CaptureFocus = true;
            this.nctButton_PCC_bit11.EnableBeepByDown = false;
            this.nctButton_PCC_bit11.EnableStay = false;
            this.nctButton_PCC_bit11.GlyphImage = null;
            this.nctButton_PCC_bit11.ImageChangeClick = true;
            this.nctButton_PCC_bit11.ImageChecked = false;
            this.nctButton_PCC_bit11.ImageFromTwoBitmap = false;
            this.nctButton_PCC_bit11.ImageMiddle = false;
            this.nctButton_PCC_bit11.ImageNextText = false;
            this.nctButton_PCC_bit11.ImageTransparent = false;
            this.nctButton_PCC_bit11.ImageZoomFit = false;
            this.nctButton_PCC_bit11.Inactiv = false;
            this.nctButton_PCC_bit11.InactivVisible = false;
            this.nctButton_PCC_bit11.Location = new System.Drawing.Point(321, 111);
            this.nctButton_PCC_bit11.Multiline = false;
            this.nctButton_PCC_bit11.Name = "nctButton_PCC_bit11";
            this.nctButton_PCC_bit11.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PCC_bit11.Size = new System.Drawing.Size(99, 30);
            this.nctButton_PCC_bit11.TabIndex = 13;
            this.nctButton_PCC_bit11.Text = "PCC = b11";
            this.nctButton_PCC_bit11.VisibleFocus = true;
            this.nctButton_PCC_bit11.Click += new System.EventHandler(this.nctButton_PCC_bit11_Click);
            // 
            // nctButton_PCC_bit10
            // 
            this.nctButton_PCC_bit10.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PCC_bit10.BorderRounded = true;
            this.nctButton_PCC_bit10.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_PCC_bit10.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PCC_bit10.CaptureFocus = true;
            this.nctButton_PCC_bit10.EnableBeepByDown = false;
            this.nctButton_PCC_bit10.EnableStay = false;
            this.nctButton_PCC_bit10.GlyphImage = null;
            this.nctButton_PCC_bit10.ImageChangeClick = true;
            this.nctButton_PCC_bit10.ImageChecked = false;
            this.nctButton_PCC_bit10.ImageFromTwoBitmap = false;
            this.nctButton_PCC_bit10.ImageMiddle = false;
            this.nctButton_PCC_bit10.ImageNextText = false;
            this.nctButton_PCC_bit10.ImageTransparent = false;
            this.nctButton_PCC_bit10.ImageZoomFit = false;
            this.nctButton_PCC_bit10.Inactiv = false;
            this.nctButton_PCC_bit10.InactivVisible = false;
            this.nctButton_PCC_bit10.Location = new System.Drawing.Point(216, 111);
            this.nctButton_PCC_bit10.Multiline = false;
            this.nctButton_PCC_bit10.Name = "nctButton_PCC_bit10";
            this.nctButton_PCC_bit10.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PCC_bit10.Size = new System.Drawing.Size(99, 30);
            this.nctButton_PCC_bit10.TabIndex = 12;
            this.nctButton_PCC_bit10.Text = "PCC = b10";
            this.nctButton_PCC_bit10.VisibleFocus = true;
            this.nctButton_PCC_bit10.Click += new System.EventHandler(this.nctButton_PCC_bit10_Click);
            // 
            // nctButton_PCC_bit01
            // 
            this.nctButton_PCC_bit01.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PCC_bit01.BorderRounded = true;
            this.nctButton_PCC_bit01.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_PCC_bit01.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PCC_bit01.CaptureFocus = true;
            this.nctButton_PCC_bit01.EnableBeepByDown = false;
            this.nctButton_PCC_bit01.EnableStay = false;
            this.nctButton_PCC_bit01.GlyphImage = null;
            this.nctButton_PCC_bit01.ImageChangeClick = true;
            this.nctButton_PCC_bit01.ImageChecked = false;
            this.nctButton_PCC_bit01.ImageFromTwoBitmap = false;
            this.nctButton_PCC_bit01.ImageMiddle = false;
            this.nctButton_PCC_bit01.ImageNextText = false;
            this.nctButton_PCC_bit01.ImageTransparent = false;
            this.nctButton_PCC_bit01.ImageZoomFit = false;
            this.nctButton_PCC_bit01.Inactiv = false;
            this.nctButton_PCC_bit01.InactivVisible = false;
            this.nctButton_PCC_bit01.Location = new System.Drawing.Point(110, 111);
            this.nctButton_PCC_bit01.Multiline = false;
            this.nctButton_PCC_bit01.Name = "nctButton_PCC_bit01";
            this.nctButton_PCC_bit01.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PCC_bit01.Size = new System.Drawing.Size(99, 30);
            this.nctButton_PCC_bit01.TabIndex = 11;
            this.nctButton_PCC_bit01.Text = "PCC = b01";
            this.nctButton_PCC_bit01.VisibleFocus = true;
            this.nctButton_PCC_bit01.Click += new System.EventHandler(this.nctButton_PCC_bit01_Click);
            // 
            // nctButton_PCC_bit00
            // 
            this.nctButton_PCC_bit00.BorderColor = System.Drawing.SystemColors.GrayText;
            this.nctButton_PCC_bit00.BorderRounded = true;
            this.nctButton_PCC_bit00.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
            this.nctButton_PCC_bit00.ButtonState = TelmeDor.VELRETORButton.tButtonState.Normal;
            this.nctButton_PCC_bit00.CaptureFocus = true;
            this.nctButton_PCC_bit00.EnableBeepByDown = false;
            this.nctButton_PCC_bit00.EnableStay = false;
            this.nctButton_PCC_bit00.GlyphImage = null;
            this.nctButton_PCC_bit00.ImageChangeClick = true;
            this.nctButton_PCC_bit00.ImageChecked = false;
            this.nctButton_PCC_bit00.ImageFromTwoBitmap = false;
            this.nctButton_PCC_bit00.ImageMiddle = false;
            this.nctButton_PCC_bit00.ImageNextText = false;
            this.nctButton_PCC_bit00.ImageTransparent = false;
            this.nctButton_PCC_bit00.ImageZoomFit = false;
            this.nctButton_PCC_bit00.Inactiv = false;
            this.nctButton_PCC_bit00.InactivVisible = false;
            this.nctButton_PCC_bit00.Location = new System.Drawing.Point(5, 111);
            this.nctButton_PCC_bit00.Multiline = false;
            this.nctButton_PCC_bit00.Name = "nctButton_PCC_bit00";
            this.nctButton_PCC_bit00.SelectedColor = System.Drawing.SystemColors.Highlight;
            this.nctButton_PCC_bit00.Size = new System.Drawing.Size(99, 30);
            this.nctButton_PCC_bit00.TabIndex = 10;
            this.nctButton_PCC_bit00.Text = "PCC = b00";
            this.nctButton_PCC_bit00.VisibleFocus = true;
            this.nctButton_PCC_bit00.Click += new System.EventHandler(this.nctButton_PCC_bit00_Click);
            // 
            // nctLabel_ActualState
            // 
            this.nctLabel_ActualState.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_ActualState.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_ActualState.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.nctLabel_ActualState.Location = new System.Drawing.Point(23, 67);
            this.nctLabel_ActualState.MultiLine = false;
            this.nctLabel_ActualState.Name = "nctLabel_ActualState";
            this.nctLabel_ActualState.ScrollEnable = false;
            this.nctLabel_ActualState.Size = new System.Drawing.Size(395, 21);
            this.nctLabel_ActualState.TabIndex = 8;
            this.nctLabel_ActualState.Text = "-";
            this.nctLabel_ActualState.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.nctLabel_ActualState.VisibleAllText = true;
            // 
            // nctLabel_Operations
            // 
            this.nctLabel_Operations.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Operations.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Operations.Location = new System.Drawing.Point(4, 86);
            this.nctLabel_Operations.MultiLine = false;
            this.nctLabel_Operations.Name = "nctLabel_Operations";
            this.nctLabel_Operations.ScrollEnable = false;
            this.nctLabel_Operations.Size = new System.Drawing.Size(414, 22);
            this.nctLabel_Operations.TabIndex = 4;
            this.nctLabel_Operations.Text = "Procedure command operations (PCC):";
            this.nctLabel_Operations.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.nctLabel_Operations.VisibleAllText = true;
            // 
            // nctLabel_StatusLabel
            // 
            this.nctLabel_StatusLabel.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_StatusLabel.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_StatusLabel.Location = new System.Drawing.Point(3, 45);
            this.nctLabel_StatusLabel.MultiLine = false;
            this.nctLabel_StatusLabel.Name = "nctLabel_StatusLabel";
            this.nctLabel_StatusLabel.ScrollEnable = false;
            this.nctLabel_StatusLabel.Size = new System.Drawing.Size(415, 24);
            this.nctLabel_StatusLabel.TabIndex = 3;
            this.nctLabel_StatusLabel.Text = "Actual status of command (PCA):";
            this.nctLabel_StatusLabel.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.nctLabel_StatusLabel.VisibleAllText = true;
            // 
            // nctLabel_Selected
            // 
            this.nctLabel_Selected.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.nctLabel_Selected.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
            this.nctLabel_Selected.Location = new System.Drawing.Point(1, 1);
            this.nctLabel_Selected.MultiLine = false;
            this.nctLabel_Selected.Name = "nctLabel_Selected";
            this.nctLabel_Selected.ScrollEnable = false;
            this.nctLabel_Selected.Size = new System.Drawing.Size(417, 21);
            this.nctLabel_Selected.TabIndex = 2;
            this.nctLabel_Selected.Text = "Selected procedure command (PC):";
            this.nctLabel_Selected.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopLeft;
            this.nctLabel_Selected.VisibleAllText = true;
            // 
            // SoECommandForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(429, 179);
            this.ClientSizeMain = new System.Drawing.Size(425, 153);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SoECommandForm";
            this.Text = "Procedure Commands";
            this.ClientPanel.ResumeLayout(false);
            this.nctPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
