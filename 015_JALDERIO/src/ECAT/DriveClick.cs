using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;
using AlnoTo.Direct.EtherCAT;
using static AlnoTo.Direct.EtherCAT.MailBox;
using MailBox = AlnoTo.EtherCAT.MailBox;

namespace JALDERIO.ECAT
{
  public class DriveClick : CalraDor.TouchRealForm
  {
    private Slave sl;
    /// <summary>
    /// Reused by GetSoEPar for P20, P84 and P85 in turn; the getDriveID and getMotorID states check
    /// its CommunicationState to tell a pending read from a failed one.
    /// </summary>
    private tSoEParam tPar;
    private commStat actCommState;
    /// <summary>
    /// Receives the value text from each GetData call; it is copied to onlineDriveID or
    /// onlineMotorID as soon as the read completes.
    /// </summary>
    private string tString;
    private drvClkState drvClickState;
    private bool timerStop;
    /// <summary>
    /// Set when the user answers YesToAll after a failed init command, so later failures in the
    /// same run are passed over silently; Init clears it.
    /// </summary>
    private bool ignoreAllError;
    /// <summary>
    /// Text shown by the errMessage state; every failing state sets it before switching to
    /// errMessage.
    /// </summary>
    private string errString;
    private string onlineMotorID;
    private string onlineDriveID;
    /// <summary>
    /// Text decoded from the startup entry value by MBStartUpCallBackValue; it stays null when no
    /// entry was read.
    /// </summary>
    private string storedID;
    /// <summary>
    /// Cleared before each startup-list request and set by either callback, even on failure, so the
    /// wait states always move on once a reply comes.
    /// </summary>
    private bool callBackArrived;
    /// <summary>
    /// ListIndex returned by the first startup-list reply and used as the key of the second
    /// request; getList resets it to 0.
    /// </summary>
    private ushort startUpIndex;
    /// <summary>
    /// Filled together with suggestedDatas by TextFileOpen; element j of both lists forms one init
    /// command.
    /// </summary>
    private List<MBDataHeader> suggestedHeaders;
    private List<byte[]> suggestedDatas;

    #region Member variables

    private System.ComponentModel.IContainer components;
    private TelmeDor.VELRETORLabel nctLabel_DriveID;
    private System.Windows.Forms.ComboBox comboBox_SuggestedFile;
    private TelmeDor.VELRETORLabel nctLabel_StoredMotorID;
    private NumericTextBox numericTextBox_StoredDriveID;
    private NumericTextBox numericTextBox_OnlineMotorID;
    private NumericTextBox numericTextBox_OnlineDriveID;
    private TelmeDor.VELRETORLabel nctLabel_StoredDriveID;
    private TelmeDor.VELRETORLabel nctLabel_MotorID;
    private TelmeDor.VELRETORButton nctButton_Cancel;
    private TelmeDor.VELRETORButton nctButton_Accept;
    private TelmeDor.VELRETORLabel nctLabel_Message;
    private System.Windows.Forms.CheckBox checkBox_ApplyAll;
    private TelmeDor.VELRETORButton nctButton_Settings;
    private TelmeDor.VELRETORPanel nctPanel_IDs;
    private NumericTextBox numericTextBox_StoredMotorID;
    private TelmeDor.VELRETORPanel nctPanel_Settings;
    private System.Windows.Forms.CheckBox checkBox_EnableManual;
    private System.Windows.Forms.CheckBox checkBox_DeleteExistingStartup;
    private TelmeDor.VELRETORLabel nctLabel_SuggestedFile;

    #endregion

    #region Constructor of DriveClick

    /// <summary>DriveClick 新規インスタンスの作成。</summary>
    public DriveClick()
    {
      InitializeComponent();

      // Lets the form actually close when the Accept or Cancel handlers call CloseItReally.
      CloseReally = true;

      nctButton_Accept.Text = "Javasolt paraméterek\nelfogadása";
      nctButton_Cancel.Text = "Mégsem";

      // DropDownList allows only a file name from the list to be chosen, so the selected item is
      // always a file that was found.
      comboBox_SuggestedFile.DropDownStyle = ComboBoxStyle.DropDownList;
      checkBox_ApplyAll.Enabled = false;

      captionBar.Bounds = new Rectangle(1, 1, 430, 22);
      checkBox_EnableManual.Enabled = false;

      numericTextBox_OnlineDriveID.Enabled = false;
      numericTextBox_OnlineMotorID.Enabled = false;
      numericTextBox_StoredDriveID.Enabled = false;
      numericTextBox_StoredMotorID.Enabled = false;


      Text = "Drive and motor identification";
      Location = CalraDor.Display.Center(this.Size);
      captionBar.MoveBtnVisible = false;

      // Setting StayDown before calling the toggle makes it collapse the form, so the dialog opens
      // with the settings panel hidden.
      nctButton_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
      nctButton_Settings_Click(null, null);

      SetMyFormStyle();
    }

    /// <summary>
    /// Applies the display theme: the three buttons get the active colours, labels, panels and
    /// check boxes copy the form's own colours, and the combo box gets the edit colours. Layout is
    /// suspended so the changes are laid out once.
    /// </summary>
    public void SetMyFormStyle()
    {
      this.SuspendLayout();
      nctButton_Accept.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText,
                  CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
      nctButton_Cancel.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText,
                   CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);
      nctButton_Settings.SetColors(CalraDor.Display.ColorActiveBack, CalraDor.Display.ColorActiveText,
                  CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedText);

      checkBox_ApplyAll.ForeColor = this.ForeColor;
      checkBox_ApplyAll.BackColor = this.BackColor;

      checkBox_DeleteExistingStartup.ForeColor = this.ForeColor;
      checkBox_DeleteExistingStartup.BackColor = this.BackColor;

      checkBox_EnableManual.ForeColor = this.ForeColor;
      checkBox_EnableManual.BackColor = this.BackColor;

      nctLabel_Message.ForeColor = this.ForeColor;
      nctLabel_Message.BackColor = this.BackColor;

      nctLabel_DriveID.ForeColor = this.ForeColor;
      nctLabel_DriveID.BackColor = this.BackColor;

      nctLabel_MotorID.ForeColor = this.ForeColor;
      nctLabel_MotorID.BackColor = this.BackColor;
      
      nctLabel_StoredDriveID.ForeColor = this.ForeColor;
      nctLabel_StoredDriveID.BackColor = this.BackColor;

      nctLabel_StoredMotorID.ForeColor = this.ForeColor;
      nctLabel_StoredMotorID.BackColor = this.BackColor;

      nctLabel_SuggestedFile.ForeColor = this.ForeColor;
      nctLabel_SuggestedFile.BackColor = this.BackColor;

      nctPanel_IDs.ForeColor = this.ForeColor;
      nctPanel_IDs.BackColor = this.BackColor;

      nctPanel_Settings.ForeColor = this.ForeColor;
      nctPanel_Settings.BackColor = this.BackColor;


      comboBox_SuggestedFile.ForeColor = CalraDor.Display.ColorEditText;
      comboBox_SuggestedFile.BackColor = CalraDor.Display.ColorEditBack;

      this.ForeColor = this.ForeColor;
      this.BackColor = this.BackColor;
      this.ResumeLayout();
    }

    /// <summary>
    /// Empty override: this form does not rescale its controls; its size is set only by the
    /// settings toggle.
    /// </summary>
    public override void DoResizeControls()
    {
    }
    #endregion

    public override void StoreOriginalSizes()
    {
    }

    /// <summary>
    /// Toggles between an expanded and a collapsed form. ClientPanel is always 30 px shorter than
    /// the form. Expanded at 350 gives a 320 px client, which fits the settings panel at y 254 with
    /// height 56. Collapsed at 160 gives 130 px, so only the message, check box and buttons (ending
    /// at y 126) stay visible. The IDs panel at y 142 and the settings panel then fall outside.
    /// </summary>
    private void nctButton_Settings_Click(object sender, EventArgs e)
    {
      if (nctButton_Settings.ButtonState == VELRETORButton.tButtonState.Up)
      {
        int newHeight = 350;
        this.Size = new Size(this.Width, newHeight);
        ClientPanel.Size = new Size(ClientPanel.Size.Width, newHeight - 30);
        nctButton_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS + "   /\\";

        nctButton_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
      }
      else if (nctButton_Settings.ButtonState == VELRETORButton.tButtonState.StayDown)
      {
        int newHeight = 160;
        this.Size = new Size(this.Width, newHeight);
        ClientPanel.Size = new Size(ClientPanel.Size.Width, newHeight - 30);
        nctButton_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS + "   \\/";

        nctButton_Settings.ButtonState = VELRETORButton.tButtonState.Up;
      }
    }

    /// <summary>
    /// Prepares a run for one slave and returns "" on success or an error text. The combo list is
    /// cleared here because showDriveClick only adds names, so files from an earlier run would
    /// otherwise remain. Delete-existing-startup defaults to checked, and the form is collapsed
    /// again.
    /// </summary>
    public string Init(Slave iSl)
    {
      sl = iSl;
      if (sl == null || sl.mailSoE == null)
      {
        drvClickState = drvClkState.getList;
        timerStop = false;
        return "Invalid parameter!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16D";
      }

      nctButton_Accept.Enabled = true;
      nctButton_Cancel.Enabled = true;
      nctButton_Settings.Enabled = true;
      checkBox_DeleteExistingStartup.Checked = true;

      comboBox_SuggestedFile.Items.Clear();
      comboBox_SuggestedFile.Enabled = true;

      ignoreAllError = false;

      nctButton_Settings.ButtonState = VELRETORButton.tButtonState.StayDown;
      nctButton_Settings_Click(null, null);


      drvClickState = drvClkState.getList;
      timerStop = false;
      return "";
    }


    /// <summary>
    /// Advances the identification one step per call. It returns true while the caller should keep
    /// calling, and false once the run has ended (cancelled, completed or after an error box).
    /// States that wait on the mailbox keep their state and return true until the data arrives.
    /// </summary>
    public Boolean ToDo()
    {
      if (timerStop)  return true;

      switch (drvClickState)
      {
        case drvClkState.Idle:
          return false;

        // Waits until the slave's SoE list is ready. Then, for each of P20, P84 and P85, it marks
        // the value and name as not ready, resets the communication state and starts a value read.
        // If any of the three parameters is absent, the run ends with an error message.
        case drvClkState.getList:
          if (sl.mailSoE.IsListRdy())
          {
            storedID = null;
            onlineDriveID = null;
            onlineMotorID = null;
            startUpIndex = 0;
            if(sl.mailSoE.GetSoEPar((ushort)IdnNumber.IDN_UPPER_LEVEL_P20, ref tPar))
            {
              tPar.AttrRdy &= ~attrReq.Value;
              tPar.AttrRdy &= ~attrReq.NameofIDN;
              tPar.ChangeCommunicationState(commStat.Stat_Init);
              sl.mailSoE.GetData((ushort)IdnNumber.IDN_UPPER_LEVEL_P20, attrReq.Value, ref tString, 
                ref actCommState);
            }
            else
            {
              errString = "The servo drive does not support DriveClick funciton!\n(No P20 parameter!)";
              drvClickState = drvClkState.errMessage;
              return true;
            }

            if (sl.mailSoE.GetSoEPar((ushort)IdnNumber.IDN_UPPER_LEVEL_P84, ref tPar))
            {
              tPar.AttrRdy &= ~attrReq.Value;
              tPar.AttrRdy &= ~attrReq.NameofIDN;
              tPar.ChangeCommunicationState(commStat.Stat_Init);
              sl.mailSoE.GetData((ushort)IdnNumber.IDN_UPPER_LEVEL_P84, attrReq.Value, ref tString,
                ref actCommState);
            }
            else
            {
              errString = "The servo drive does not support DriveClick funciton!\n(No P84 parameter!)";
              drvClickState = drvClkState.errMessage;
              return true;
            }

            if (sl.mailSoE.GetSoEPar((ushort)IdnNumber.IDN_UPPER_LEVEL_P85, ref tPar))
            {
              tPar.AttrRdy &= ~attrReq.Value;
              tPar.AttrRdy &= ~attrReq.NameofIDN;
              tPar.ChangeCommunicationState(commStat.Stat_Init);
              sl.mailSoE.GetData((ushort)IdnNumber.IDN_UPPER_LEVEL_P85, attrReq.Value, ref tString,
                ref actCommState);
            }
            else
            {
              errString = "The servo drive does not support DriveClick funciton!\n(No P85 parameter!)";
              drvClickState = drvClkState.errMessage;
              return true;
            }

            drvClickState = drvClkState.getDriveID;
            return true;
          }
          return true;

        // GetData returns false while the read is still pending; the state is left unchanged and
        // polled again on the next call unless tPar reports an error.
        case drvClkState.getDriveID:
          if (sl.mailSoE.GetSoEPar((ushort)IdnNumber.IDN_UPPER_LEVEL_P20, ref tPar))
          {
            if (sl.mailSoE.GetData((ushort)IdnNumber.IDN_UPPER_LEVEL_P20, attrReq.Value, ref tString,
                ref actCommState))
            {
              onlineDriveID = tString;
              drvClickState = drvClkState.getMotorID;
            }
            else if (tPar.CommunicationState == commStat.Stat_Error)
            {
              errString = "P20 reading failed!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16E";
              drvClickState = drvClkState.errMessage;
            }
          }
          else
          {
            errString = "P20 reading failed!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16E";
            drvClickState = drvClkState.errMessage;
          }
          return true;

        // Once P85 is read, a two-byte count is requested through SlaveInfo.GetSlData. Only if
        // that call returns 1 and the count is nonzero is a startup entry asked for. The request
        // is keyed by P84 as index and the active drive number as subindex. Every other outcome
        // goes straight to showWindow with storedID left null.
        case drvClkState.getMotorID:
          if (sl.mailSoE.GetSoEPar((ushort)IdnNumber.IDN_UPPER_LEVEL_P85, ref tPar))
          {
            if (sl.mailSoE.GetData((ushort)IdnNumber.IDN_UPPER_LEVEL_P85, attrReq.Value, ref tString,
               ref actCommState))
            {
              onlineMotorID = tString;
              Byte[] nbr = new Byte[2];
              if (SlaveInfo.GetSlData(ref nbr, 0x2,
                  sl.physNum, 0x8) == 1)
              {
                int numberOfSublists = BitConverter.ToUInt16(nbr, 0);
                if (numberOfSublists > 0)
                {
                  try
                  {
                    MBDataHeader mbHeader;

                    mbHeader = new MBDataHeader();
                    MailBox.MBCallBack cBack = new MailBox.MBCallBack(MBStartUpCallBackIndex);
                    callBackArrived = false;
                    mbHeader.Index = (ushort)IdnNumber.IDN_UPPER_LEVEL_P84;
                    mbHeader.SubIndex = sl.mailSoE.GetActDriveNo;
                    mbHeader.MailType = 0;
                    if (MailBox.AskReq(mbHeader, null, 0, sl.physNum,
                        (MailTypes)mbHeader.MailType, MailRequest.MailReq_GetInitCmd, cBack))
                    {
                      drvClickState = drvClkState.waitForCBIndex;
                      return true;
                    }
                  }
                  catch { }
                }
              }
              drvClickState = drvClkState.showWindow;
            }
            else if (tPar.CommunicationState == commStat.Stat_Error)
            {
              errString = "P85 reading failed!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16E";
              drvClickState = drvClkState.errMessage;
            }
          }
          else
          {
            errString = "P85 reading failed!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC16E";
            drvClickState = drvClkState.errMessage;
          }
          return true;

        // After the first reply, a second GetInitCmd request asks for the value of the entry at
        // startUpIndex. If that request cannot be sent, the dialog is shown without a stored ID.
        case drvClkState.waitForCBIndex:
          if (callBackArrived)
          {
            try
            {
              MBDataHeader mbHeader;
              mbHeader = new MBDataHeader();
              MailBox.MBCallBack cBack = new MailBox.MBCallBack(MBStartUpCallBackValue);
              mbHeader.ListIndex = startUpIndex;
              mbHeader.MailType = 0;
              callBackArrived = false;
              if (MailBox.AskReq(mbHeader, null, 0, sl.physNum,
                  (MailTypes)mbHeader.MailType, MailRequest.MailReq_GetInitCmd, cBack))
              {
                drvClickState = drvClkState.waitForCBValue;
                return true;
              }
            }
            catch { }

            drvClickState = drvClkState.showWindow;
          }
          return true;

        case drvClkState.waitForCBValue:
          if (callBackArrived)
            drvClickState = drvClkState.showWindow;
          return true;

        // timerStop stays true while the modal dialog is open. OK leads to loading the chosen
        // file; any other result ends the run with false.
        case drvClkState.showWindow:
          timerStop = true;
          if(showDriveClick() == DialogResult.OK)
          {
            drvClickState = drvClkState.getFileInitCmds;
            timerStop = false;
            return true;
          }
          else
          {
            drvClickState = drvClkState.Idle;
            timerStop = false;
            return false;
          }

        // Builds the path from the configured folder and the selected file name. If nothing is
        // selected, ToString throws and the catch reports a file opening error. On success
        // TextFileOpen fills suggestedHeaders and suggestedDatas, and an empty error code means
        // success.
        case drvClkState.getFileInitCmds:
          try
          {
            List<string> ss1 = null, ss2 = null, ss3 = null;
            double version;
            List<tSoEParam> tParsList;

            string errCode = ConfigurationView.TextFileOpen(
                Config.PathNameConfig +
                "\\Motor Parameters\\" +
                comboBox_SuggestedFile.SelectedItem.ToString(), 
                ref ss1, ref ss2, ref ss3, out version, out tParsList, out suggestedHeaders, out suggestedDatas);
            if(errCode == "")
            {
              drvClickState = drvClkState.delStartup;
              return true;
            }
            else
            {
              errString = errCode;
              drvClickState = drvClkState.errMessage;
            }
          }
          catch
          {
            errString = "File opening error!\n" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC170";
            drvClickState = drvClkState.errMessage;
          }
          return true;

        // When the box is checked, sends one DelInitCmd with empty data and no callback. Its
        // result is not checked, and fillStartup follows on the next call.
        case drvClkState.delStartup:
          if(checkBox_DeleteExistingStartup.Checked)
          {
            MBDataHeader mbHeader;
            mbHeader = new MBDataHeader();
            mbHeader.MailType = 0;
            MailBox.AskReq(mbHeader, new Byte[0], 0, sl.physNum,
                (MailTypes)mbHeader.MailType, MailRequest.MailReq_DelInitCmd,
                null);
          }
          drvClickState = drvClkState.fillStartup;
          return true;

        // Sends every file entry in one call, with timerStop set because error boxes may open
        // inside the loop.
        case drvClkState.fillStartup:
          try
          {
            timerStop = true;
            MailRequest req = checkBox_DeleteExistingStartup.Checked ? MailRequest.MailReq_NewAlwaysInitCmd : MailRequest.MailReq_NewAlwaysInitCmd;
            for (int j = 0; j < suggestedHeaders.Count; j++)
            {
              // Entries whose ExtraFlag has bit 0 set are skipped: ExtraFlag 3 is skipped, 2 is
              // sent.
              if ((suggestedHeaders[j].ExtraFlag & 0x1) == 0x1) continue;
              MBDataHeader mbh = suggestedHeaders[j];
              // The subindex is replaced by the active drive number, so the entries address this
              // drive whatever subindex the file holds.
              mbh.SubIndex = sl.mailSoE.GetActDriveNo;

              if (!MailBox.AskReq(mbh, suggestedDatas[j], (uint)suggestedDatas[j].Length, sl.physNum,
                  (MailTypes)suggestedHeaders[j].MailType, req, null))
              {
                // On a failed send the user chooses how to go on. No or Cancel aborts the run with
                // false, YesToAll suppresses further prompts, and any other answer goes on with
                // the next entry.
                if (!ignoreAllError)
                {
                  switch(VELRETORMessageBox.Show(null, ZentaDex_Resource.STARTUP_ADD_ERROR + "\n" + CommonText.TextContinue, 
                         CommonText.TextError, VELRETORMessageBoxButtons.YesNoCancel, VELRETORMessageBoxIcon.Error))
                  {
                    case VELRETORDialogResult.No:
                    case VELRETORDialogResult.Cancel:
                      drvClickState = drvClkState.Idle;
                      timerStop = false;
                      return false;

                    case VELRETORDialogResult.YesToAll:
                      ignoreAllError = true;
                      break;
                  }
                }
              }
            }
          }
          catch
          {
            errString = "InitCmd error!" + ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC171";
            drvClickState = drvClkState.errMessage;
            timerStop = false;
            return true;
          }

          drvClickState = drvClkState.parComplete;
          timerStop = false;
          return true;

        case drvClkState.parComplete:
          timerStop = true;
          drvClickState = drvClkState.Idle;
          VELRETORMessageBox.Show(null, "Parameter setting complete!", "Info",
                     VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);
          timerStop = false;
          return false;

        case drvClkState.errMessage:
          timerStop = true;
          drvClickState = drvClkState.Idle;
          VELRETORMessageBox.Show(null, errString, CommonText.TextError, 
                     VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
          timerStop = false;
          return false;

        default:
          return true;
      }
    }

    protected override void OnResize(EventArgs e)
    {
      // Ne fusson a codatha TouchRealForm Resize eseményének indítására, mivel fölösleges. Azt én magam végzem.
    }

    /// <summary>
    /// Records the ListIndex of the reply only if it comes from this slave and is in the ready
    /// state. callBackArrived is set in every case, so on an error startUpIndex keeps its previous
    /// value, 0 after getList.
    /// </summary>
    public void MBStartUpCallBackIndex(MBDataHeader iHeader, byte[] iData, uint iDataSize,
                   uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
    {
      try
      {
        if (sl.physNum == iSlaveIndex && iMBState == MBDataState.MBDataSt_Rdy)
        {
          startUpIndex = iHeader.ListIndex;
        }
      }
      catch
      {
      }
      callBackArrived = true;
    }

    /// <summary>
    /// Expects byte 0 of the reply to hold the text length, with the ASCII text starting at byte 4.
    /// For example, a reply of length 9 with byte 0 equal to 5 yields the five characters at bytes
    /// 4 to 8. If the length byte runs past the data, GetString throws, the exception is swallowed
    /// and storedID stays null.
    /// </summary>
    public void MBStartUpCallBackValue(MBDataHeader iHeader, byte[] iData, uint iDataSize,
                   uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex)
    {
      try
      {
        if (sl.physNum == iSlaveIndex && iMBState == MBDataState.MBDataSt_Rdy)
        {
          if (iData != null && iData.Length > 4)
            storedID = Encoding.ASCII.GetString(iData, 4, iData[0]);
        }
      }
      catch { }
      callBackArrived = true;
    }
    /// <summary>
    /// Fills the ID boxes, using "N/A" for missing values, and shows the dialog modally. If both
    /// online IDs are non-empty, it lists every .PAR file in the Motor Parameters folder whose name
    /// starts, ignoring case, with the drive ID, "_", the motor ID and "_", with '/' replaced by
    /// 'p'. For example, drive "A/1" and motor "M2" give the prefix "Ap1_M2_", which matches
    /// "AP1_M2_X.par". With no match or no IDs, Accept is disabled so only Cancel can close the
    /// dialog. Any exception is shown and treated as Cancel.
    /// </summary>
    private DialogResult showDriveClick()
    {
      try
      {
        numericTextBox_OnlineDriveID.Text = onlineDriveID != null ? onlineDriveID : "N/A";
        numericTextBox_OnlineMotorID.Text = onlineMotorID != null ? onlineMotorID : "N/A";
        numericTextBox_StoredDriveID.Text = storedID != null ? storedID : "N/A";
        numericTextBox_StoredMotorID.Text = storedID != null ? storedID : "N/A";
        if (onlineDriveID != null && onlineDriveID != "" && onlineMotorID != null && onlineMotorID != "")
        {
          VELRETORMessageBox.Show(null, "Csak DEBUG-hoz megjelenő üzenet!\nEzt a fájl fogom keresni: \"" +
                    (onlineDriveID + "_" + onlineMotorID + "_").Replace('/', 'p') +
                    "*.PAR\"\nEbben a könyvátrban: \""+
                    Config.PathNameConfig + "\\Motor Parameters\"", "Info",
                    VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Information);

          DirectoryInfo dir = new DirectoryInfo(Config.PathNameConfig + "\\Motor Parameters");
          // All files are listed and the extension is checked by hand, upper-cased, so ".par" and
          // ".PAR" both match.
          foreach (FileInfo fi in dir.GetFiles("*.*"))
          {
            if (fi.Name.ToUpper().EndsWith(".PAR"))
              if(fi.Name.ToUpper().StartsWith((onlineDriveID + "_" + onlineMotorID + "_").Replace('/', 'p').ToUpper()))
                comboBox_SuggestedFile.Items.Add(fi.Name);
          }

          if (comboBox_SuggestedFile.Items.Count > 0)
          {
            nctLabel_Message.Text = "The drive and motor comibination has been\n successfully identified!\nWould you like to use the appropriate base parameters?";
            // The first match is preselected, so a selected item exists whenever Accept is
            // enabled.
            comboBox_SuggestedFile.SelectedIndex = 0;
          }
          else
          {
            nctLabel_Message.Text = "The drive and motor comibination is unknown and\nhas no predefined base parameters!";
            comboBox_SuggestedFile.Enabled = false;
            nctButton_Accept.Enabled = false;
          }
          // The result comes from the Accept or Cancel handler, which sets DialogResult before
          // closing.
          return ShowDialog();
        }
        else
        {
          nctLabel_Message.Text = "Motor and/or drive identification failed!";
          comboBox_SuggestedFile.Enabled = false;
          nctButton_Accept.Enabled = false;
          return ShowDialog();
        }
      }
      catch (Exception ex)
      {
        VELRETORMessageBox.Show(null, ZentaDex_Resource.SOE_ERR_ERRORCODE + " 0xC016F" + "\n" + ex.Message, CommonText.TextError,
                   VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error);
        return DialogResult.Cancel;
      }
    }

    private void nctButton_Cancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      this.CloseItReally();
    }

    private void nctButton_Accept_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      this.CloseItReally();
    }

    /// <summary>
    /// Disposes the designer container holding the components, then lets the base form release the
    /// rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    ///デザイナサポートに必要なメソッドです。
    ///このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.nctLabel_DriveID = new TelmeDor.VELRETORLabel();
      this.nctLabel_MotorID = new TelmeDor.VELRETORLabel();
      this.nctLabel_StoredDriveID = new TelmeDor.VELRETORLabel();
      this.numericTextBox_OnlineDriveID = new NumericTextBox();
      this.numericTextBox_OnlineMotorID = new NumericTextBox();
      this.numericTextBox_StoredDriveID = new NumericTextBox();
      this.nctLabel_StoredMotorID = new TelmeDor.VELRETORLabel();
      this.comboBox_SuggestedFile = new System.Windows.Forms.ComboBox();
      this.nctLabel_Message = new TelmeDor.VELRETORLabel();
      this.nctButton_Accept = new TelmeDor.VELRETORButton();
      this.nctButton_Cancel = new TelmeDor.VELRETORButton();
      this.nctButton_Settings = new TelmeDor.VELRETORButton();
      this.checkBox_ApplyAll = new System.Windows.Forms.CheckBox();
      this.nctPanel_IDs = new TelmeDor.VELRETORPanel(this.components);
      this.nctLabel_SuggestedFile = new TelmeDor.VELRETORLabel();
      this.numericTextBox_StoredMotorID = new NumericTextBox();
      this.nctPanel_Settings = new TelmeDor.VELRETORPanel(this.components);
      this.checkBox_EnableManual = new System.Windows.Forms.CheckBox();
      this.checkBox_DeleteExistingStartup = new System.Windows.Forms.CheckBox();
      this.ClientPanel.SuspendLayout();
      this.nctPanel_IDs.SuspendLayout();
      this.nctPanel_Settings.SuspendLayout();
      this.SuspendLayout();
      // 
      // captionBar
      // 
      this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
      this.captionBar.Size = new System.Drawing.Size(465, 22);
      // 
      // ClientPanel
      // 
      this.ClientPanel.Controls.Add(this.nctPanel_Settings);
      this.ClientPanel.Controls.Add(this.nctPanel_IDs);
      this.ClientPanel.Controls.Add(this.checkBox_ApplyAll);
      this.ClientPanel.Controls.Add(this.nctButton_Settings);
      this.ClientPanel.Controls.Add(this.nctButton_Cancel);
      this.ClientPanel.Controls.Add(this.nctButton_Accept);
      this.ClientPanel.Controls.Add(this.nctLabel_Message);
      this.ClientPanel.Size = new System.Drawing.Size(465, 341);
      // 
      // nctLabel_DriveID
      // 
      this.nctLabel_DriveID.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_DriveID.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_DriveID.Location = new System.Drawing.Point(3, 8);
      this.nctLabel_DriveID.MultiLine = false;
      this.nctLabel_DriveID.Name = "nctLabel_DriveID";
      this.nctLabel_DriveID.ScrollEnable = false;
      this.nctLabel_DriveID.Size = new System.Drawing.Size(99, 21);
      this.nctLabel_DriveID.TabIndex = 0;
      this.nctLabel_DriveID.Text = "Online DriveID";
      this.nctLabel_DriveID.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
      this.nctLabel_DriveID.VisibleAllText = true;
      // 
      // nctLabel_MotorID
      // 
      this.nctLabel_MotorID.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_MotorID.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_MotorID.Location = new System.Drawing.Point(3, 39);
      this.nctLabel_MotorID.MultiLine = false;
      this.nctLabel_MotorID.Name = "nctLabel_MotorID";
      this.nctLabel_MotorID.ScrollEnable = false;
      this.nctLabel_MotorID.Size = new System.Drawing.Size(99, 21);
      this.nctLabel_MotorID.TabIndex = 1;
      this.nctLabel_MotorID.Text = "Online MotorID";
      this.nctLabel_MotorID.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
      this.nctLabel_MotorID.VisibleAllText = true;
      // 
      // nctLabel_StoredDriveID
      // 
      this.nctLabel_StoredDriveID.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_StoredDriveID.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_StoredDriveID.Location = new System.Drawing.Point(227, 8);
      this.nctLabel_StoredDriveID.MultiLine = false;
      this.nctLabel_StoredDriveID.Name = "nctLabel_StoredDriveID";
      this.nctLabel_StoredDriveID.ScrollEnable = false;
      this.nctLabel_StoredDriveID.Size = new System.Drawing.Size(98, 21);
      this.nctLabel_StoredDriveID.TabIndex = 2;
      this.nctLabel_StoredDriveID.Text = "Stored DriveID";
      this.nctLabel_StoredDriveID.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
      this.nctLabel_StoredDriveID.VisibleAllText = true;
      // 
      // numericTextBox_OnlineDriveID
      // 
      this.numericTextBox_OnlineDriveID.AllEnabled = true;
      this.numericTextBox_OnlineDriveID.Location = new System.Drawing.Point(108, 8);
      this.numericTextBox_OnlineDriveID.Name = "numericTextBox_OnlineDriveID";
      this.numericTextBox_OnlineDriveID.Size = new System.Drawing.Size(108, 20);
      this.numericTextBox_OnlineDriveID.TabIndex = 3;
      // 
      // numericTextBox_OnlineMotorID
      // 
      this.numericTextBox_OnlineMotorID.AllEnabled = true;
      this.numericTextBox_OnlineMotorID.Location = new System.Drawing.Point(108, 39);
      this.numericTextBox_OnlineMotorID.Name = "numericTextBox_OnlineMotorID";
      this.numericTextBox_OnlineMotorID.Size = new System.Drawing.Size(108, 20);
      this.numericTextBox_OnlineMotorID.TabIndex = 4;
      // 
      // numericTextBox_StoredDriveID
      // 
      this.numericTextBox_StoredDriveID.AllEnabled = true;
      this.numericTextBox_StoredDriveID.Location = new System.Drawing.Point(331, 7);
      this.numericTextBox_StoredDriveID.Name = "numericTextBox_StoredDriveID";
      this.numericTextBox_StoredDriveID.Size = new System.Drawing.Size(108, 20);
      this.numericTextBox_StoredDriveID.TabIndex = 5;
      // 
      // nctLabel_StoredMotorID
      // 
      this.nctLabel_StoredMotorID.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_StoredMotorID.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_StoredMotorID.Location = new System.Drawing.Point(227, 39);
      this.nctLabel_StoredMotorID.MultiLine = false;
      this.nctLabel_StoredMotorID.Name = "nctLabel_StoredMotorID";
      this.nctLabel_StoredMotorID.ScrollEnable = false;
      this.nctLabel_StoredMotorID.Size = new System.Drawing.Size(98, 21);
      this.nctLabel_StoredMotorID.TabIndex = 6;
      this.nctLabel_StoredMotorID.Text = "Stored MotorID";
      this.nctLabel_StoredMotorID.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
      this.nctLabel_StoredMotorID.VisibleAllText = true;
      // 
      // comboBox_SuggestedFile
      // 
      this.comboBox_SuggestedFile.Location = new System.Drawing.Point(108, 70);
      this.comboBox_SuggestedFile.Name = "comboBox_SuggestedFile";
      this.comboBox_SuggestedFile.Size = new System.Drawing.Size(331, 23);
      this.comboBox_SuggestedFile.TabIndex = 7;
      // 
      // nctLabel_Message
      // 
      this.nctLabel_Message.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_Message.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_Message.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
      this.nctLabel_Message.Location = new System.Drawing.Point(3, 4);
      this.nctLabel_Message.MultiLine = true;
      this.nctLabel_Message.Name = "nctLabel_Message";
      this.nctLabel_Message.ScrollEnable = false;
      this.nctLabel_Message.Size = new System.Drawing.Size(459, 49);
      this.nctLabel_Message.TabIndex = 8;
      this.nctLabel_Message.Text = "nctLabel_Message";
      this.nctLabel_Message.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.TopCenter;
      this.nctLabel_Message.VisibleAllText = true;
      // 
      // nctButton_Accept
      // 
      this.nctButton_Accept.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_Accept.BorderRounded = true;
      this.nctButton_Accept.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_Accept.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_Accept.CaptureFocus = true;
      this.nctButton_Accept.EnableBeepByDown = false;
      this.nctButton_Accept.EnableStay = false;
      this.nctButton_Accept.GlyphImage = null;
      this.nctButton_Accept.ImageChangeClick = true;
      this.nctButton_Accept.ImageChecked = false;
      this.nctButton_Accept.ImageFromTwoBitmap = false;
      this.nctButton_Accept.ImageMiddle = false;
      this.nctButton_Accept.ImageNextText = false;
      this.nctButton_Accept.ImageTransparent = false;
      this.nctButton_Accept.ImageZoomFit = false;
      this.nctButton_Accept.Inactiv = false;
      this.nctButton_Accept.InactivVisible = false;
      this.nctButton_Accept.Location = new System.Drawing.Point(9, 91);
      this.nctButton_Accept.Multiline = true;
      this.nctButton_Accept.Name = "nctButton_Accept";
      this.nctButton_Accept.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_Accept.Size = new System.Drawing.Size(145, 35);
      this.nctButton_Accept.TabIndex = 9;
      this.nctButton_Accept.Text = "Accept suggested parameters";
      this.nctButton_Accept.VisibleFocus = true;
      this.nctButton_Accept.Click += new System.EventHandler(this.nctButton_Accept_Click);
      // 
      // nctButton_Cancel
      // 
      this.nctButton_Cancel.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_Cancel.BorderRounded = true;
      this.nctButton_Cancel.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_Cancel.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_Cancel.CaptureFocus = true;
      this.nctButton_Cancel.EnableBeepByDown = false;
      this.nctButton_Cancel.EnableStay = false;
      this.nctButton_Cancel.GlyphImage = null;
      this.nctButton_Cancel.ImageChangeClick = true;
      this.nctButton_Cancel.ImageChecked = false;
      this.nctButton_Cancel.ImageFromTwoBitmap = false;
      this.nctButton_Cancel.ImageMiddle = false;
      this.nctButton_Cancel.ImageNextText = false;
      this.nctButton_Cancel.ImageTransparent = false;
      this.nctButton_Cancel.ImageZoomFit = false;
      this.nctButton_Cancel.Inactiv = false;
      this.nctButton_Cancel.InactivVisible = false;
      this.nctButton_Cancel.Location = new System.Drawing.Point(160, 91);
      this.nctButton_Cancel.Multiline = true;
      this.nctButton_Cancel.Name = "nctButton_Cancel";
      this.nctButton_Cancel.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_Cancel.Size = new System.Drawing.Size(145, 35);
      this.nctButton_Cancel.TabIndex = 10;
      this.nctButton_Cancel.Text = "Cancel";
      this.nctButton_Cancel.VisibleFocus = true;
      this.nctButton_Cancel.Click += new System.EventHandler(this.nctButton_Cancel_Click);
      // 
      // nctButton_Settings
      // 
      this.nctButton_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctButton_Settings.BorderRounded = true;
      this.nctButton_Settings.BorderStyle = TelmeDor.VELRETORButton.tBorderStyle.Double;
      this.nctButton_Settings.ButtonState = TelmeDor.VELRETORButton.tButtonState.Up;
      this.nctButton_Settings.CaptureFocus = true;
      this.nctButton_Settings.EnableBeepByDown = false;
      this.nctButton_Settings.EnableStay = false;
      this.nctButton_Settings.GlyphImage = null;
      this.nctButton_Settings.ImageChangeClick = true;
      this.nctButton_Settings.ImageChecked = false;
      this.nctButton_Settings.ImageFromTwoBitmap = false;
      this.nctButton_Settings.ImageMiddle = false;
      this.nctButton_Settings.ImageNextText = false;
      this.nctButton_Settings.ImageTransparent = false;
      this.nctButton_Settings.ImageZoomFit = false;
      this.nctButton_Settings.Inactiv = false;
      this.nctButton_Settings.InactivVisible = false;
      this.nctButton_Settings.Location = new System.Drawing.Point(311, 91);
      this.nctButton_Settings.Multiline = false;
      this.nctButton_Settings.Name = "nctButton_Settings";
      this.nctButton_Settings.SelectedColor = System.Drawing.SystemColors.Highlight;
      this.nctButton_Settings.Size = new System.Drawing.Size(145, 35);
      this.nctButton_Settings.TabIndex = 11;
      this.nctButton_Settings.Text = "Settings \\/";
      this.nctButton_Settings.VisibleFocus = true;
      this.nctButton_Settings.Click += new System.EventHandler(this.nctButton_Settings_Click);
      // 
      // checkBox_ApplyAll
      // 
      this.checkBox_ApplyAll.Location = new System.Drawing.Point(27, 64);
      this.checkBox_ApplyAll.Name = "checkBox_ApplyAll";
      this.checkBox_ApplyAll.Size = new System.Drawing.Size(436, 20);
      this.checkBox_ApplyAll.TabIndex = 12;
      this.checkBox_ApplyAll.Text = "Apply this to all drives";
      // 
      // nctPanel_IDs
      // 
      this.nctPanel_IDs.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctPanel_IDs.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
      this.nctPanel_IDs.Controls.Add(this.nctLabel_SuggestedFile);
      this.nctPanel_IDs.Controls.Add(this.numericTextBox_StoredMotorID);
      this.nctPanel_IDs.Controls.Add(this.nctLabel_DriveID);
      this.nctPanel_IDs.Controls.Add(this.numericTextBox_OnlineDriveID);
      this.nctPanel_IDs.Controls.Add(this.nctLabel_MotorID);
      this.nctPanel_IDs.Controls.Add(this.numericTextBox_OnlineMotorID);
      this.nctPanel_IDs.Controls.Add(this.nctLabel_StoredDriveID);
      this.nctPanel_IDs.Controls.Add(this.comboBox_SuggestedFile);
      this.nctPanel_IDs.Controls.Add(this.nctLabel_StoredMotorID);
      this.nctPanel_IDs.Controls.Add(this.numericTextBox_StoredDriveID);
      this.nctPanel_IDs.Location = new System.Drawing.Point(9, 142);
      this.nctPanel_IDs.Name = "nctPanel_IDs";
      this.nctPanel_IDs.Size = new System.Drawing.Size(447, 101);
      // 
      // nctLabel_SuggestedFile
      // 
      this.nctLabel_SuggestedFile.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.nctLabel_SuggestedFile.BorderStyle = TelmeDor.VELRETORLabel.tBorderStyle.None;
      this.nctLabel_SuggestedFile.Location = new System.Drawing.Point(3, 71);
      this.nctLabel_SuggestedFile.MultiLine = false;
      this.nctLabel_SuggestedFile.Name = "nctLabel_SuggestedFile";
      this.nctLabel_SuggestedFile.ScrollEnable = false;
      this.nctLabel_SuggestedFile.Size = new System.Drawing.Size(99, 21);
      this.nctLabel_SuggestedFile.TabIndex = 8;
      this.nctLabel_SuggestedFile.Text = "Parameter file";
      this.nctLabel_SuggestedFile.TextAlign = TelmeDor.VELRETORLabel.tTextAlign.MiddleLeft;
      this.nctLabel_SuggestedFile.VisibleAllText = true;
      // 
      // numericTextBox_StoredMotorID
      // 
      this.numericTextBox_StoredMotorID.AllEnabled = true;
      this.numericTextBox_StoredMotorID.Location = new System.Drawing.Point(331, 39);
      this.numericTextBox_StoredMotorID.Name = "numericTextBox_StoredMotorID";
      this.numericTextBox_StoredMotorID.Size = new System.Drawing.Size(108, 20);
      this.numericTextBox_StoredMotorID.TabIndex = 7;
      // 
      // nctPanel_Settings
      // 
      this.nctPanel_Settings.BorderColor = System.Drawing.SystemColors.GrayText;
      this.nctPanel_Settings.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
      this.nctPanel_Settings.Controls.Add(this.checkBox_EnableManual);
      this.nctPanel_Settings.Controls.Add(this.checkBox_DeleteExistingStartup);
      this.nctPanel_Settings.Location = new System.Drawing.Point(9, 254);
      this.nctPanel_Settings.Name = "nctPanel_Settings";
      this.nctPanel_Settings.Size = new System.Drawing.Size(447, 56);
      // 
      // checkBox_EnableManual
      // 
      this.checkBox_EnableManual.Location = new System.Drawing.Point(8, 29);
      this.checkBox_EnableManual.Name = "checkBox_EnableManual";
      this.checkBox_EnableManual.Size = new System.Drawing.Size(417, 20);
      this.checkBox_EnableManual.TabIndex = 14;
      this.checkBox_EnableManual.Text = "Enable manual parameter file selection";
      // 
      // checkBox_DeleteExistingStartup
      // 
      this.checkBox_DeleteExistingStartup.Location = new System.Drawing.Point(8, 5);
      this.checkBox_DeleteExistingStartup.Name = "checkBox_DeleteExistingStartup";
      this.checkBox_DeleteExistingStartup.Size = new System.Drawing.Size(431, 20);
      this.checkBox_DeleteExistingStartup.TabIndex = 13;
      this.checkBox_DeleteExistingStartup.Text = "Delete existing startup";
      // 
      // DriveClick
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(469, 367);
      base.ClientSizeMain = new System.Drawing.Size(465, 341);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "DriveClick";
      this.ClientPanel.ResumeLayout(false);
      this.nctPanel_IDs.ResumeLayout(false);
      this.nctPanel_Settings.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }

}
