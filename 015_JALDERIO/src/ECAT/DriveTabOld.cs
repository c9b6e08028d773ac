using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using TelmeDor;
using CalraDor;

namespace JALDERIO.ECAT
{
  public partial class DriveTabOld : UserControl
  {
    /// <summary>
    /// True from a +/- mouse-down until the ramp reaches zero. While it is set, the timer keeps
    /// writing speed and driveDataFill does not swap slaves.
    /// </summary>
    bool drvMov;
    /// <summary>
    /// Jog target in drive units: percent × 2,097,152 / 100, signed by direction. Mouse-up resets
    /// it to 0.
    /// </summary>
    int drvSetSp;
    /// <summary>
    /// Current ramped speed. Each tick steps it toward drvSetSp, and it is floored to an Int32 when
    /// written.
    /// </summary>
    float drvActSp;
    /// <summary>
    /// Last enable request sent by the Enable button. It decides whether the next click writes 2 or
    /// 1 into the low control bits.
    /// </summary>
    bool drvEna;
    /// <summary>
    /// Jog timer, created in the constructor and stopped and disposed by DisposeTimer.
    /// </summary>
    Timer TimerDriveSignal;

    /// <summary>
    /// Bit length and byte offset of the control word entry in the first output sync manager, or -1
    /// when not found. driveDataFill refreshes both on every call.
    /// </summary>
    int controlLength = -1;
    int controlShift = -1;

    /// <summary>
    /// Same pair for the SpeedSetValue entry that the jog ramp writes.
    /// </summary>
    int speedLength = -1;
    int speedShift = -1;

    /// <summary>
    /// Slave currently shown and written. nextSl holds a slave queued by Init until driveDataFill
    /// adopts it, and numSlave bounds the physical numbers accepted for writes.
    /// </summary>
    Slave sl = null;
    Slave nextSl = null;
    int numSlave = -1;

    /// <summary>
    /// Normal checkbox background, restored when an error bit clears or the bit fields are reset.
    /// </summary>
    Color CheckBoxBackColor;

    /// <summary>
    /// SoE IDN whose value selects which extra data the drive reports.
    /// </summary>
    ushort[] extraDataIDNs = new ushort[] { 32970 };

    /// <summary>
    /// Both lists are rebuilt on each fillExtraDataInfo call. Advanced items are listed only while
    /// Advanced is checked.
    /// </summary>
    List<ExtListItem> extraDataItemListBasic = new List<ExtListItem>();
    List<ExtListItem> extraDataItemListAdvanced = new List<ExtListItem>();

    /// <summary>
    /// Scratch parameter shared by both state machines; each GetSoEPar call overwrites it.
    /// </summary>
    tSoEParam tPar;
    /// <summary>
    /// IDNs read before the drive-type panel opens and written afterwards: preselection,
    /// protection, command and description.
    /// </summary>
    ushort[] driveSettingIDNs = new ushort[] { 32883, 267, 32984, 32788 };

    /// <summary>
    /// Message shown by the ExitWithError states; it is always set just before entering them.
    /// </summary>
    string errMessage;

    int responseTimeoutLimit = 100;

    bool timerStopped;

    /// <summary>
    /// States of the extra-data flow. stShowSettignsPanel is a pause with the panel open, left only
    /// through the panel's buttons.
    /// </summary>
    public enum extraDataStates
    {
      stIdle,
      stStart,
      stCheckAttr,
      stShowSettignsPanel,
      stStartSetting,
      stSetExtraDataCode,
      stSuccessful,
      ExitWithError
    }
    extraDataStates stateExtData;
    bool extraData_SmIsRunning;
    /// <summary>
    /// Item confirmed by the OK button. It stays null until then, and a null here makes the write
    /// state fail.
    /// </summary>
    ExtListItem selectedExtraData = null;

    /// <summary>
    /// States of the drive-type flow. The states from stSetPassword to stCheckCommand run strictly
    /// in order, each waiting for confirmation before moving on.
    /// </summary>
    public enum driveSettignsStates
    {
      stIdle,
      stStart,
      stCheckAttr,
      stShowSettignsPanel,
      StartSetting,

      stSetPassword,
      stSetDescription,
      stSetPreSelection,
      stResetCommand,
      stExecuteCommand,
      stCheckCommand,

      stSuccessfullyEnded,

      ExitWithError
    }
    driveSettignsStates stateDriveSettings;
    bool driveSettings_SmIsRunning;
    
    /// <summary>
    /// Result of the most recent attribute-check pass.
    /// </summary>
    bool allRequestOk;
    /// <summary>
    /// Poll counter shared by both machines, reset whenever a state starts waiting.
    /// </summary>
    int timeOutCounter;
    /// <summary>
    /// Value written to IDN 267 at the start of the write sequence.
    /// </summary>
    string drivePassWordCompact = "<drive-protection-password>";
    /// <summary>
    /// True while the current write state still has to send its value, false while it polls for
    /// confirmation.
    /// </summary>
    bool SetThenCheckFlag;
    /// <summary>
    /// Drive description text read from IDN 32788; the OK handler edits its second character.
    /// </summary>
    string descriptionCode = "";

    /// <summary>
    /// EtherCat object given through SetEcatReference, or null; it is cast back only when a rescan
    /// is requested.
    /// </summary>
    object pEtherCAT;

    /// <summary>
    /// Builds the designer controls and creates the jog timer disabled, so it runs only between a
    /// +/- mouse-down and the ramp reaching zero. It applies colours and starts with the bit groups
    /// cleared and hidden and both pop-up panels hidden. No slave is attached until Init queues
    /// one.
    /// </summary>
    public DriveTabOld()
    {
      InitializeComponent();

      TimerDriveSignal = new System.Windows.Forms.Timer();
      TimerDriveSignal.Enabled = false;
      // With drv_accTxt this sets the ramp rate. For example, the default acceleration text
      // 1000000 gives a step of 2,000,000 units per 50 ms tick.
      TimerDriveSignal.Interval = 50;
      TimerDriveSignal.Tick += new EventHandler(TimerDriveSignal_Tick);

      numSlave = -1;
      nextSl = null;

      SetMyFormStyle();

      // Clears the checkboxes and turns off their AutoCheck before hiding the groups, so they show
      // nothing stale when first opened.
      StatusErrorBitFieldReset();
      groupBox_Error.Visible = false;
      groupBox_Status.Visible = false;
      nctButton_ShowErrorStatus.ButtonState = VELRETORButton.tButtonState.Up;

      textBox_ExtraDataDescription.Text = "";
      panel_ExtraDataSelection.Visible = false;
      textBox_ExtraDataDescription.ReadOnly = true;

      panel_DriveSettings.Visible = false;
    }

    /// <summary>
    /// Applies the shared Display palette to the custom buttons and read-only boxes, and this
    /// control's own BackColor and ForeColor to panels and labels. It runs from the constructor and
    /// again on every colour change, inside Suspend/ResumeLayout so all the changes lay out once.
    /// </summary>
    void SetMyFormStyle()
    {
      SuspendLayout();

      drv_textVoltage.BackColor = Display.ColorEditBack;
      drv_textVoltage.ForeColor = Display.ColorEditText;
      drv_textExtData1.BackColor = Display.ColorEditBack;
      drv_textExtData1.ForeColor = Display.ColorEditText;
      drv_TextExtData2.BackColor = Display.ColorEditBack;
      drv_TextExtData2.ForeColor = Display.ColorEditText;
      drv_textExtData3.BackColor = Display.ColorEditBack;
      drv_textExtData3.ForeColor = Display.ColorEditText;
      drv_textExtData4.BackColor = Display.ColorEditBack;
      drv_textExtData4.ForeColor = Display.ColorEditText;

      nctB_DrvDown.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      nctB_DrvUp.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      nctB_ErrClr.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      nctB_DrvEna.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

      nctButton_ShowErrorStatus.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText, Color.Purple);

      drv_CurStatBar.BackColor = BackColor;
      drv_CurStatBar.ForeColor = ForeColor;
      drv_buttChannel.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

      panel_DrvOffLine.BackColor = BackColor;

      // Captures the group's normal background, so error bits painted red can be restored. It is
      // refreshed on every colour change.
      CheckBoxBackColor = groupBox_Error.BackColor;

      nctButton_SelectExtraData.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText, Color.Purple);
      panel_ExtraDataSelection.BackColor = BackColor;
      panel_ExtraDataSelection.ForeColor = ForeColor;
      checkBox_AdvancedExtraData.BackColor = BackColor;
      checkBox_AdvancedExtraData.ForeColor = ForeColor;
      textBox_ExtraDataDescription.BackColor = BackColor;
      textBox_ExtraDataDescription.ForeColor = ForeColor;
      label_ExtraDataSelection.BackColor = BackColor;
      label_ExtraDataSelection.ForeColor = ForeColor;

      nctButton_DriveSettings.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText, Color.Purple);
      button_CloseDriveSettings.BackColor = Display.ColorActiveBack;
      button_CloseDriveSettings.ForeColor = Display.ColorActiveText;
      button_DriveSettingsOK.BackColor = Display.ColorActiveBack;
      button_DriveSettingsOK.ForeColor = Display.ColorActiveText;
      groupBox_DriveType.BackColor = BackColor;
      groupBox_DriveType.ForeColor = ForeColor;
      label_DriveSettings.BackColor = BackColor;
      label_DriveSettings.ForeColor = ForeColor;
      panel_DriveSettings.BackColor = BackColor;
      panel_DriveSettings.ForeColor = ForeColor;

      ResumeLayout();
    }

    /// <summary>
    /// Overridden so a colour change on this control reaches its children. The getter reads base,
    /// so SetMyFormStyle reading BackColor does not recurse.
    /// </summary>
    public override Color BackColor
    {
      get => base.BackColor;
      set { base.BackColor = value; SetMyFormStyle(); }
    }

    public override Color ForeColor
    {
      get => base.ForeColor;
      set { base.ForeColor = value; SetMyFormStyle(); }
    }

    /// <summary>
    /// Each 50 ms tick advances the jog ramp by one step.
    /// </summary>
    private void TimerDriveSignal_Tick(object sender, EventArgs e)
    {
      drvMoving();
    }

    /// <summary>
    /// Periodic entry point called from outside. The data refresh always runs first, so a slave
    /// queued by Init is in place before either state machine uses sl. When timerStopped is set,
    /// both machines are skipped until it is cleared. Each machine's return value decides whether
    /// it runs again on the next call.
    /// </summary>
    public void ToDo()
    {
      driveDataFill();

      if (timerStopped) return;

      if (extraData_SmIsRunning)
        extraData_SmIsRunning = extraDataStateMachine();

      if (driveSettings_SmIsRunning)
        driveSettings_SmIsRunning = driveSettingsStateMachine();
    }

    /// <summary>
    /// Ramps drvActSp toward drvSetSp by a fixed step per tick and writes the floored integer into
    /// the slave's output process data. The step is twice the value in drv_accTxt, or 1.0 doubled
    /// if the text does not parse. The branch taken depends on the button states of nctB_DrvUp and
    /// nctB_DrvDown. When neither reports Up, the ramp decays to zero and then stops the timer.
    /// Every exception is swallowed, so the timer keeps running whatever the slave layout.
    /// </summary>
    private void drvMoving()
    {
      try
      {
        if (drvMov)
        {
          float a = 1.0f;
          try
          {
            a = Convert.ToSingle(drv_accTxt.Text);
          }
          catch { }
          // Example: acceleration text 1000000 gives a = 2,000,000. From 0 toward a target of
          // 2,097,152, the first tick reaches 2,000,000 and the second is clamped to exactly
          // 2,097,152.
          a = a * 2.0f;

          if (nctB_DrvUp.ButtonState == VELRETORButton.tButtonState.Up)
          {
            if (drvSetSp > drvActSp)
            {
              drvActSp += a;
            }

            // Clamps so the step never overshoots. If drvActSp is already above the target, for
            // instance after mouse-up set the target to 0, it drops to the target in one tick.
            if (drvActSp > drvSetSp)
            {
              drvActSp = drvSetSp;
            }
          }
          else if (nctB_DrvDown.ButtonState == VELRETORButton.tButtonState.Up)
          {
            if (drvSetSp < drvActSp)
            {
              drvActSp -= a;
            }
            if (drvActSp < drvSetSp)
            {
              drvActSp = drvSetSp;
            }
          }
          else
          {
            // Decays toward zero from either sign and clamps at 0, so the exact equality test
            // below can end the jog.
            if (drvActSp < 0)
            {
              drvActSp += a;
              if (drvActSp > 0) drvActSp = 0;
            }
            else
            {
              drvActSp -= a;
              if (drvActSp < 0) drvActSp = 0;
            }
            // This is the only place a jog ends. Clearing drvMov lets driveDataFill swap slaves
            // again.
            if (drvActSp == 0)
            {
              drvMov = false;
              TimerDriveSignal.Enabled = false;
            }
          }
          if (sl != null)
          {
            int iLogC = sl.physNum;
            // Byte offset of the first output sync manager within the slave's process data; the
            // entry offsets below are added to it.
            int offSet = (int)(sl.fmmu[0].sm[0].bshift / 8);
            int dataLength = 0;
            int bitShift = 0;
            // With the channel button Up, the named SpeedSetValue entry is used, whose shift is -1
            // if absent. Otherwise the first entry of the second PDO is used, and bitShift here
            // holds its offset converted to bytes.
            if (drv_buttChannel.ButtonState == VELRETORButton.tButtonState.Up)
            {
              dataLength = speedLength;
              bitShift = speedShift; //ez többcsatornás
            }
            else
            {
              dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[0].bitlen;
              bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[0].bshift / 8);
            }
            // Converts bits to whole bytes, rounding up: 32 bits gives 4 bytes, and 12 bits gives
            // 1 remainder 4, so 2 bytes.
            int remd0 = dataLength % 8;
            dataLength /= 8;
            if (remd0 > 0) dataLength = dataLength + 1;
            byte[] outData = new byte[1000];
            // Only the first dataLength bytes of this 4-byte Int32 (platform byte order) are
            // written. Math.Floor rounds toward negative, so -1.5 becomes -2.
            outData = BitConverter.GetBytes(Convert.ToInt32(Math.Floor(drvActSp)));
            // Writes only when the entry offset was found and the slave's physical number lies in
            // 0..numSlave-1.
            if ((bitShift > -1) && (iLogC >= 0) && (iLogC < numSlave))
            {
              AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref outData, offSet + bitShift, dataLength);
            }
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Stores the bus object so that a successful drive-type change can request a rescan.
    /// </summary>
    internal void SetEcatReference(EtherCat etherCat)
    {
      pEtherCAT = etherCat;
    }

    /// <summary>
    /// Queues a slave instead of switching at once: driveDataFill adopts nextSl on its next run,
    /// and only while no jog is in progress. Resets the bit display, hides the extra-data panel and
    /// idles the extra-data machine. The drive-settings machine keeps its state.
    /// </summary>
    public void Init(Slave iSl, int iNumSlave)
    {
      nextSl = iSl;
      numSlave = iNumSlave;
      StatusErrorBitFieldReset();
      groupBox_Error.Enabled = false;
      groupBox_Status.Enabled = false;
      textBox_ExtraDataDescription.Text = "";
      panel_ExtraDataSelection.Visible = false;
      textBox_ExtraDataDescription.ReadOnly = true;
      stateExtData = extraDataStates.stIdle;
      extraData_SmIsRunning = false;
      timerStopped = false;
    }

    /// <summary>
    /// Toggles the enable request in the control word. It reads 4 bytes at the control entry and
    /// clears the two lowest bits. It then adds 2 when drvEna was false, or 1 when it was true, and
    /// flips drvEna. Example: reading 0x00000011 masks to 0x00000010, and enabling writes
    /// 0x00000012. The button's own look comes from status bit 0 in driveDataFill, not from drvEna.
    /// </summary>
    private void nctB_DrvEna_Click(object sender, EventArgs e)
    {
      if (sl != null)
      {
        int iLogC = sl.physNum;
        int offSet = (int)(sl.fmmu[0].sm[0].bshift / 8);
        int dataLength = 0;
        int bitShift = 0;
        // With the channel button Up, the named control entry is used. Otherwise the second entry
        // of the second PDO is used if it exists, else its first entry.
        if (drv_buttChannel.ButtonState == VELRETORButton.tButtonState.Up)
        {
          dataLength = controlLength;
          bitShift = controlShift;  //=-1 ha nem talált ControlDword-re
        }
        else if (sl.fmmu[0].sm[0].pdos[1].entries.Count > 1)
        {
          dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[1].bitlen;
          bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[1].bshift / 8);
        }
        else
        {
          dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[0].bitlen;
          bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[0].bshift / 8);
        }
        int remd0 = dataLength % 8;
        dataLength /= 8;
        if (remd0 > 0) dataLength = dataLength + 1;
        byte[] inData = new byte[1000];
        // A bitShift of -1 means no control entry was found, so nothing is read or written.
        if (bitShift > -1)
        {
          AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref inData, offSet + bitShift, 4);

          uint drvWord32 = BitConverter.ToUInt32(inData, 0);
          byte[] outData = new byte[1000];
          if (drvEna == false)
          {
            outData = BitConverter.GetBytes((drvWord32 & 0xFFFFFFFC) + 2);
            drvEna = true;
          }
          else
          {
            outData = BitConverter.GetBytes((drvWord32 & 0xFFFFFFFC) + 1);
            drvEna = false;
          }
          if ((iLogC >= 0) && (iLogC < numSlave))
          {
            AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref outData, offSet + bitShift, dataLength);
          }
        }
      }
    }

    /// <summary>
    /// Toggles the channel button between Up and StayDown. That state picks which PDO driveDataFill
    /// decodes and which output entries the jog, enable and error-clear handlers write.
    /// </summary>
    private void drv_buttChannel_Click(object sender, EventArgs e)
    {
      if (drv_buttChannel.ButtonState == VELRETORButton.tButtonState.Up)
        drv_buttChannel.ButtonState = VELRETORButton.tButtonState.StayDown;
      else
        drv_buttChannel.ButtonState = VELRETORButton.tButtonState.Up;
    }

    /// <summary>
    /// Converts the 0..100 percent reference into drive units with a full scale of 2,097,152. For
    /// example, 50 % gives 50 × 2,097,152 / 100 = 1,048,576. The multiplication happens first in
    /// int and stays in range at 100 % (209,715,200). If the text does not parse, nothing changes
    /// and the timer is not started.
    /// </summary>
    private void nctB_DrvUp_MouseDown(object sender, MouseEventArgs e)
    {
      try
      {
        drvSetSp = Convert.ToInt32(numericTB_drvSet.Text) * 2097152 / 100;
        drvMov = true;
        TimerDriveSignal.Enabled = true;
      }
      catch { }
    }

    /// <summary>
    /// Only the target drops to 0. drvMov stays true, so the timer keeps ramping until drvActSp
    /// reaches zero.
    /// </summary>
    private void nctB_DrvUp_MouseUp(object sender, MouseEventArgs e)
    {
      drvSetSp = 0;
    }

    /// <summary>
    /// Same scaling as the up button with the sign negated; for example, 25 % gives -524,288.
    /// </summary>
    private void nctB_DrvDown_MouseDown(object sender, MouseEventArgs e)
    {
      try
      {
        drvSetSp = -Convert.ToInt32(numericTB_drvSet.Text) * 2097152 / 100;
        drvMov = true;
        TimerDriveSignal.Enabled = true;
      }
      catch { }
    }

    private void nctB_DrvDown_MouseUp(object sender, MouseEventArgs e)
    {
      drvSetSp = 0;
    }

    /// <summary>
    /// Sets the error-clear request while the mouse button is held. The default value 0x0211
    /// differs from the release value 0x0011 only in bit 9 (0x0200). For product code 0x64, the
    /// current bytes are read back and only bit 1 of the second byte (that same bit 9) is set,
    /// keeping the other control bits.
    /// </summary>
    private void nctB_ErrClr_MouseDown(object sender, MouseEventArgs e)
    {
      if (sl == null) return;
      int iLogC = sl.physNum;
      int offSet = (int)(sl.fmmu[0].sm[0].bshift / 8);
      int dataLength = 0;
      int bitShift = 0;
      if (drv_buttChannel.ButtonState == VELRETORButton.tButtonState.Up)
      {
        dataLength = controlLength;
        bitShift = controlShift;
      }
      else if (sl.fmmu[0].sm[0].pdos[1].entries.Count > 1)
      {
        dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[1].bitlen;
        bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[1].bshift / 8);
      }
      else
      {
        dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[0].bitlen;
        bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[0].bshift / 8);
      }
      int remd0 = dataLength % 8;
      dataLength /= 8;
      if (remd0 > 0) dataLength = dataLength + 1;
      // Four bytes in platform byte order, of which only the first dataLength are written; a
      // 16-bit control word takes 2 bytes.
      byte[] outData = BitConverter.GetBytes(0x0211);
      if (sl.prodCode == 0x00000064)
      {
        outData = new byte[dataLength];
        AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref outData, offSet + bitShift, dataLength);
        outData[1] = (byte)(outData[1] | 0x02);
      }
      if ((bitShift > -1) && (iLogC >= 0) && (iLogC < numSlave))
        AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref outData, offSet + bitShift, dataLength);
    }

    /// <summary>
    /// Releases the error-clear request, mirroring the mouse-down handler. It writes 0x0011, or for
    /// product code 0x64 clears bit 1 of the second byte of the current value with mask 0xFD.
    /// </summary>
    private void nctB_ErrClr_MouseUp(object sender, MouseEventArgs e)
    {
      if (sl == null) return;
      int iLogC = sl.physNum;
      int offSet = (int)(sl.fmmu[0].sm[0].bshift / 8);
      int dataLength = 0;
      int bitShift = 0;
      if (drv_buttChannel.ButtonState == VELRETORButton.tButtonState.Up)
      {
        dataLength = controlLength;
        bitShift = controlShift;
      }
      else if (sl.fmmu[0].sm[0].pdos[1].entries.Count > 1)
      {
        dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[1].bitlen;
        bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[1].bshift / 8);
      }
      else
      {
        dataLength = (int)sl.fmmu[0].sm[0].pdos[1].entries[0].bitlen;
        bitShift = (int)(sl.fmmu[0].sm[0].pdos[1].entries[0].bshift / 8);
      }
      int remd0 = dataLength % 8;
      dataLength /= 8;
      if (remd0 > 0) dataLength = dataLength + 1;
      byte[] outData = BitConverter.GetBytes(0x0011);
      if (sl.prodCode == 0x00000064)
      {
        outData = new byte[dataLength];
        AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref outData, offSet + bitShift, dataLength);
        outData[1] = (byte)(outData[1] & 0xFD);
      }
      if ((bitShift > -1) && (iLogC >= 0) && (iLogC < numSlave))
        AlnoTo.Direct.EtherCAT.PDO.SetSlaveSmData(iLogC, sl.fmmu[0].sm[0].smid, ref outData, offSet + bitShift, dataLength);
    }

    /// <summary>
    /// Stops the jog timer before disposing it, so no tick reaches drvMoving afterwards. The timer
    /// is not in the designer's components container, so the owner must call this.
    /// </summary>
    internal void DisposeTimer()
    {
      if (TimerDriveSignal != null)
      {
        TimerDriveSignal.Enabled = false;
        TimerDriveSignal.Dispose();
      }
    }

    /// <summary>
    /// Refreshes all displayed drive data from the slave's input process image. It adopts a queued
    /// slave and re-resolves the output entry offsets. It then reads every sync manager of each
    /// Inputs FMMU and decodes, by entry name, the entries of PDO 0 or PDO 1 as chosen by the
    /// channel button. Each name is matched in two spellings. Any exception ends the refresh
    /// silently, leaving earlier values on screen.
    /// </summary>
    private void driveDataFill()
    {
      try
      {
        // Swaps only while not jogging, so the ramp keeps writing to the slave it started on.
        // nextSl is cleared only when a swap actually happens.
        if (!drvMov && nextSl != null)
        {
          if ((sl == null) || (!sl.Equals(nextSl)))
          {
            sl = nextSl;
            nextSl = null;
            drv_buttChannel.ButtonState = VELRETORButton.tButtonState.Up;
            // Channel selection is offered only for product code 0x0D. The reset to Up makes every
            // handler use the named entries of the new slave.
            drv_buttChannel.Visible = (sl.prodCode == 0x0000000D);
          }
        }

        if (sl != null)
        {
          // Re-resolved on every call and returned as bit length and byte offset, or -1/-1 when
          // the entry is absent.
          getOutEntryProperties(sl, "SpeedSetValue", ref speedLength, ref speedShift);
          getOutEntryProperties(sl, "ControlDword", ref controlLength, ref controlShift);
          // Tries the alternative spelling only when the first name was not found.
          if (controlShift == -1)
            getOutEntryProperties(sl, "Control Word", ref controlLength, ref controlShift);

          // The manual jog, enable and error-clear controls are usable only while the slave is
          // flagged offline.
          panel_DrvOffLine.Enabled = sl.offline;

          byte[] drvBa;

          byte[] data = new byte[1000];

          for (int i = 0; i < sl.fmmu.Count; i++)
          {
            if (sl.fmmu[i].name == FMMUName.Inputs)
            {
              for (int j = 0; j < sl.fmmu[i].sm.Count; j++)
              {
                // Sync manager length is in bits. The byte count is its length divided by 8,
                // rounded up, with a minimum of one; for example, 20 bits gives 2 remainder 4, so
                // 3 bytes.
                if (sl.fmmu[i].sm[j].length < 8)
                  drvBa = new byte[1];
                else
                {
                  int remd = (int)sl.fmmu[i].sm[j].length / 8;
                  if ((int)sl.fmmu[i].sm[j].length % 8 > 0) remd += 1;
                  drvBa = new byte[remd];
                }
                // The buffer is zeroed each time, so bytes beyond the read length never carry data
                // from the previous sync manager.
                for (int k = 0; k < data.Length; k++) data[k] = 0;
                AlnoTo.Direct.EtherCAT.PDO.GetSlaveSmData(sl.physNum, sl.fmmu[i].sm[j].smid, ref data, 0, drvBa.Length);
                for (int k = 0; k < drvBa.Length; k++) drvBa[k] = data[k];
                int iPDO = -1; //ha -1 akkor bármelyik PDO-hoz tartozhat amit a felhasználó állított be
                int pdo_pos = 0;
                foreach (PDO pdo in sl.fmmu[i].sm[j].pdos)
                {
                  foreach (Entry en in pdo.entries)
                  {
                    // Entries are decoded only from PDO 0 when the channel button is Up and from
                    // PDO 1 when it is StayDown. pdo_pos counts PDOs in mapping order.
                    if (((drv_buttChannel.ButtonState == VELRETORButton.tButtonState.Up) && (pdo_pos == 0))
                        || ((drv_buttChannel.ButtonState == VELRETORButton.tButtonState.StayDown) && (pdo_pos == 1)))
                    {
                      if (en.name.StartsWith("StatusDword") || en.name.StartsWith("Status Word"))
                      {
                        try
                        {
                          int drvStatusWord = Convert.ToInt32(xmlDataType(en, drvBa));
                          // Status bit 0 drives the Enable button's look, independently of the
                          // drvEna toggle.
                          if ((drvStatusWord & 1) == 1)
                            nctB_DrvEna.ButtonState = VELRETORButton.tButtonState.StayDown;
                          else
                            nctB_DrvEna.ButtonState = VELRETORButton.tButtonState.Up;

                          // The bit panels update only while the Error and Status view is open and
                          // the slave is in Op or SafeOp. Leaving those states clears the fields
                          // and disables the group once, until it is re-enabled.
                          if (nctButton_ShowErrorStatus.ButtonState == VELRETORButton.tButtonState.Down)
                          {
                            if (((sl.ALstate & tALStatus.AllStates) == tALStatus.Op)
                                || ((sl.ALstate & tALStatus.AllStates) == tALStatus.SafeOp))
                            {
                              if (groupBox_Status.Enabled == false)
                                groupBox_Status.Enabled = true;
                              showDriveStatusBits(drvStatusWord);
                            }
                            else
                              if (groupBox_Status.Enabled == true)
                            {
                              StatusErrorBitFieldReset();
                              groupBox_Status.Enabled = false;
                            }
                          }
                        }
                        catch
                        {
                          // A status value that cannot be decoded shows the Enable button as Up.
                          nctB_DrvEna.ButtonState = VELRETORButton.tButtonState.Up;
                        }
                      }

                      else if (en.name.StartsWith("ErrorDword") || en.name.StartsWith("Error Word"))
                      {
                        try
                        {
                          int drvErrorWord = Convert.ToInt32(xmlDataType(en, drvBa));

                          if (nctButton_ShowErrorStatus.ButtonState == VELRETORButton.tButtonState.Down)
                          {
                            if (((sl.ALstate & tALStatus.AllStates) == tALStatus.Op)
                                || ((sl.ALstate & tALStatus.AllStates) == tALStatus.SafeOp))
                            {
                              if (groupBox_Error.Enabled == false)
                                groupBox_Error.Enabled = true;
                              showDriveErrorBits(drvErrorWord);
                            }
                            else
                              if (groupBox_Error.Enabled == true)
                            {
                              StatusErrorBitFieldReset();
                              groupBox_Error.Enabled = false;
                            }
                          }
                        }
                        catch
                        {
                          nctB_ErrClr.Enabled = true;
                        }
                      }

                      else if ((en.name == "MessageCode") || (en.name == "Message Code"))
                      {
                        try
                        {
                          // Remembers which quantity the following MessageData entry carries, so
                          // MessageCode must come before MessageData in the PDO. Without a code,
                          // iPDO stays -1 and drvText ignores the value.
                          iPDO = Convert.ToInt32(xmlDataType(en, drvBa));
                        }
                        catch { }
                      }
                      else if ((en.name == "MessageData") || (en.name == "Message Data"))
                      {
                        // Stops at the first connection record whose index and subindex match this
                        // entry and whose group is 0. It takes that record's GrNum only when a
                        // selected element with a non-zero ParentGroup exists.
                        int extSlaveGR = -1;
                        for (int d = 0; d < sl.EntryConData.Count; d++)
                        {
                          if ((sl.EntryConData[d].entryIndex == en.index)
                              && (sl.EntryConData[d].entrySubindex == en.subindex)
                              && (sl.EntryConData[d].entryIndexGroup == 0))
                          {
                            if ((sl.EntryConData[d].selectedEl != null)
                                && (sl.EntryConData[d].selectedEl.ParentGroup != 0))
                            {
                              extSlaveGR = sl.EntryConData[d].selectedEl.GrNum;
                              break;
                            }
                            break;
                          }
                        }
                        // With no group found, the raw MessageData value is routed by the message
                        // code. Otherwise all ten display quantities are fetched from the grouped
                        // drive data instead.
                        if (extSlaveGR == -1)
                        {
                          drvText(iPDO, xmlDataType(en, drvBa));
                        }
                        else
                        {
                          try
                          {
                            float[] data0 = new float[10];
                            int[] dataIndex = new int[10];
                            byte[] vBool = null;
                            int vC = 0;
                            // Builds the index list 0, 1, 2, 3, 4, 5, 50, 51, 52, 53. At v == 5
                            // the counter jumps to 49 and the loop increment makes it 50, so
                            // exactly ten entries fill the ten-element arrays.
                            for (int v = 0; v < 54; v++)
                            {
                              data0[vC] = 0;
                              dataIndex[vC] = v;
                              vC++;
                              if (v == 5) { v = 49; }
                            }
                            vBool = AlnoTo.Direct.EtherCAT.SlaveInfo.GetDriveData(extSlaveGR, dataIndex, ref data0);
                            vC = 0;
                            for (; vC < data0.Length; vC++)
                            {
                              // Only values whose flag byte is 1 are shown. A null or short flag
                              // array leaves the uncovered positions unchanged.
                              if ((vBool != null)
                                  && (vBool.Length > vC)
                                  && (vBool[vC] == 1))
                              {
                                // A new NumberFormatInfo is culture-independent, so the decimal
                                // separator is a dot, matching how drvText parses code 2.
                                drvText(dataIndex[vC], data0[vC].ToString("F1", new System.Globalization.NumberFormatInfo()));
                              }
                            }
                          }
                          catch { }
                        }
                      }

                      else if ((en.name == "ExtData1") || (en.name == "Extra Data 1"))
                        drvText(50, xmlDataType(en, drvBa));
                      else if ((en.name == "ExtData2") || (en.name == "Extra Data 2"))
                        drvText(51, xmlDataType(en, drvBa));
                      else if ((en.name == "ExtData3") || (en.name == "Extra Data 3"))
                        drvText(52, xmlDataType(en, drvBa));
                      else if ((en.name == "ExtData4") || (en.name == "Extra Data 4"))
                        drvText(53, xmlDataType(en, drvBa));
                    }
                  }
                  // Incremented after every PDO, including those whose entries were skipped, so
                  // positions follow the mapping order.
                  pdo_pos++;
                }
              }
            }
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Routes a value string to its display by message code: 0 speed, 1 current text, 2 current
    /// bar, 3 voltage, 4 temperature, 5 power, and 50–53 the four extra-data boxes. Any other code,
    /// including -1, is ignored.
    /// </summary>
    private void drvText(int mess, string text)
    {
      switch (mess)
      {
        case 0:
          drv_textSpeed.Text = text;
          break;
        case 1:
          drv_textCurrent.Text = text;
          break;
        case 2:
          try
          {
            // The bar needs a number. A string that does not parse with a dot separator leaves the
            // bar as it was.
            drv_CurStatBar.PositionReal = Convert.ToDouble(text, new System.Globalization.NumberFormatInfo());
          }
          catch { }
          break;
        case 3:
          drv_textVoltage.Text = text;
          break;
        case 4:
          drv_textTemper.Text = text;
          break;
        case 5:
          drv_textPower.Text = text;
          break;
        case 50:
          drv_textExtData1.Text = text;
          break;
        case 51:
          drv_TextExtData2.Text = text;
          break;
        case 52:
          drv_textExtData3.Text = text;
          break;
        case 53:
          drv_textExtData4.Text = text;
          break;
      }
    }

    /// <summary>
    /// Clamps the reference to a whole percent, 0..100, when the box loses focus. For example,
    /// "150" becomes "100", "-5" becomes "0", and a non-integer such as "12.5" becomes "0". This
    /// keeps the jog handlers' parse from failing on typed input.
    /// </summary>
    private void numericTB_drvSet_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      try
      {
        int drvVal = Convert.ToInt32(numericTB_drvSet.Text);
        if (drvVal < 0)
        {
          numericTB_drvSet.Text = "0";
        }
        else if (drvVal > 100)
        {
          numericTB_drvSet.Text = "100";
        }
      }
      catch
      {
        numericTB_drvSet.Text = "0";
      }
    }

    /// <summary>
    /// Decodes one entry from a sync manager byte buffer into display text, using the entry's bit
    /// offset and its IEC-style type name. The starting byte is bshift / 8. Multibyte values are
    /// read with BitConverter, so byte order is the platform's, and REAL and LREAL use one decimal
    /// with a dot.
    /// </summary>
    private string xmlDataType(Entry en, byte[] data)
    {
      string returnText = "";
      int ebyte = (int)en.bshift / 8;
      string dType = en.dataType;
      switch (dType)
      {
        case "SINT":
          int siInt = (sbyte)data[ebyte];
          returnText = siInt.ToString();
          break;
        case "INT":
          returnText = BitConverter.ToInt16(data, ebyte).ToString();
          break;
        case "DINT":
          returnText = BitConverter.ToInt32(data, ebyte).ToString();
          break;
        case "REAL":
          returnText = BitConverter.ToSingle(data, ebyte).ToString("F1", new System.Globalization.NumberFormatInfo());
          break;
        case "BIT":
          // A single bit lives in byte bshift / 8 at bit bshift % 8; for example, bshift 13 gives
          // byte 1, bit 5.
          int biShift = (int)en.bshift % 8;
          if ((data[ebyte] & (1 << biShift)) == 0)
            returnText = "0";
          else
            returnText = "1";
          break;
        case "BOOL":
          int boShift = (int)en.bshift % 8;
          if ((data[ebyte] & (1 << boShift)) == 0)
            returnText = "false";
          else
            returnText = "true";
          break;
        case "BYTE":
        case "USINT":
          returnText = data[ebyte].ToString();
          break;
        case "WORD":
        case "UINT":
          ushort uiInt = BitConverter.ToUInt16(data, ebyte);
          returnText = uiInt.ToString();
          break;
        case "DWORD":
        case "UDINT":
          uint udInt = BitConverter.ToUInt32(data, ebyte);
          returnText = udInt.ToString();
          break;
        case "ULINT":
          ulong ulData = BitConverter.ToUInt64(data, ebyte);
          returnText = ulData.ToString();
          break;
        case "LINT":
          long lData = BitConverter.ToInt64(data, ebyte);
          returnText = lData.ToString();
          break;
        case "LREAL":
          double doData = BitConverter.ToDouble(data, ebyte);
          returnText = doData.ToString("F1", new System.Globalization.NumberFormatInfo());
          break;
        case "STRING":
          // Fixed-length ASCII field of bitlen / 8 bytes, with trailing NUL characters removed.
          string sData = Encoding.ASCII.GetString(data, ebyte, ((int)en.bitlen / 8)).TrimEnd('\0');
          returnText = sData;
          break;
        default:
          // Unknown types are shown as uppercase hex of their bytes in buffer order; for example,
          // bytes 0x12 0xAB become "12AB".
          for (int i = ebyte; i < (ebyte + ((int)en.bitlen / 8)); i++)
            returnText = returnText + (data[i]).ToString("X2");
          break;
      }
      return returnText;
    }

    /// <summary>
    /// Searches only the first sync manager of the first FMMU, the one the write handlers address,
    /// for an entry named exactly enName. It returns the entry's bit length and byte offset (bshift
    /// / 8). When nothing matches or the structure throws, both outputs become -1, which the
    /// writers treat as not found.
    /// </summary>
    private void getOutEntryProperties(Slave tSl, string enName, ref int bitLength, ref int byteShift)
    {
      try
      {
        if (tSl.fmmu[0].sm[0].pdos != null)
        {
          foreach (PDO pdo in tSl.fmmu[0].sm[0].pdos)
          {
            if (pdo.entries != null)
            {
              foreach (Entry en in pdo.entries)
              {
                if (en.name == enName)
                {
                  bitLength = (int)en.bitlen;
                  byteShift = (int)en.bshift / 8;
                  // Returning here skips the -1 assignments below.
                  return;
                }
              }
            }
          }
        }
      }
      catch { }
      bitLength = -1;
      byteShift = -1;
    }

    /// <summary>
    /// Toggles the bit view. driveDataFill updates the bit groups only while this button is Down.
    /// </summary>
    private void nctButton_ShowErrorStatus_Click(object sender, EventArgs e)
    {
      if (nctButton_ShowErrorStatus.ButtonState == VELRETORButton.tButtonState.Down)
      {
        nctButton_ShowErrorStatus.ButtonState = VELRETORButton.tButtonState.Up;
        groupBox_Error.Visible = false;
        groupBox_Status.Visible = false;
      }
      else
      {
        nctButton_ShowErrorStatus.ButtonState = VELRETORButton.tButtonState.Down;
        groupBox_Error.Visible = true;
        groupBox_Status.Visible = true;
      }
    }

    /// <summary>
    /// Mirrors each set bit of the status word onto the checkbox named with that bit number. Set
    /// bits use Indeterminate rather than Checked. Bits without a checkbox (8, 9, 22, 23 and 27–31
    /// in this layout) are skipped.
    /// </summary>
    private void showDriveStatusBits(int drvStatusWord)
    {
      try
      {
        for (int bitf = 0; bitf < 32; bitf++)
        {
          string chName = "checkBox_status_bit" + bitf.ToString();
          foreach (Control btn in groupBox_Status.Controls)
          {
            if ((btn is CheckBox) && (btn.Name == chName))
            {
              if (((drvStatusWord >> bitf) & 1) == 1)
              {
                ((CheckBox)btn).CheckState = CheckState.Indeterminate;
              }
              else
              {
                ((CheckBox)btn).CheckState = CheckState.Unchecked;
              }
            }
          }
        }
        // Bits 8 and 9 form a two-bit table number; for example, status 0x0301 gives (0x0301 >> 8)
        // & 3 = 3.
        textBox_ActiveParameterTable.Text =
          ((drvStatusWord >> 8) & 3).ToString();
      }
      catch { }
    }

    /// <summary>
    /// Same name lookup for the error word. It also paints set bits red and restores the saved
    /// background on clear ones; for example, 0x21 marks bits 0 and 5. Bits 9, 10, 11, 13, 18 and
    /// 22 have no checkbox and are skipped.
    /// </summary>
    private void showDriveErrorBits(int drvErrorWord)
    {
      try
      {
        for (int bitf = 0; bitf < 32; bitf++)
        {
          string chName = "checkBox_error_bit" + bitf.ToString();
          foreach (Control btn in groupBox_Error.Controls)
          {
            if ((btn is CheckBox) && (btn.Name == chName))
            {
              if (((drvErrorWord >> bitf) & 1) == 1)
              {
                ((CheckBox)btn).CheckState = CheckState.Indeterminate;
                ((CheckBox)btn).BackColor = Color.Red;
              }
              else
              {
                ((CheckBox)btn).CheckState = CheckState.Unchecked;
                ((CheckBox)btn).BackColor = CheckBoxBackColor;
              }
            }
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Flips the enabled state of both bit groups. The actual control-word writes happen in the
    /// mouse-down and mouse-up handlers.
    /// </summary>
    private void nctB_ErrClr_Click(object sender, EventArgs e)
    {
      groupBox_Error.Enabled = !groupBox_Error.Enabled;
      groupBox_Status.Enabled = !groupBox_Status.Enabled;
    }

    /// <summary>
    /// Returns both bit groups to a neutral look: AutoCheck off so clicks cannot change them,
    /// unchecked, normal background, and "-" for the table number.
    /// </summary>
    void StatusErrorBitFieldReset()
    {
      try
      {
        foreach (Control btn in groupBox_Error.Controls)
        {
          if (btn is CheckBox)
          {
            ((CheckBox)btn).AutoCheck = false;
            ((CheckBox)btn).Checked = false;
            ((CheckBox)btn).BackColor = CheckBoxBackColor;
          }
        }
        foreach (Control btn in groupBox_Status.Controls)
        {
          if (btn is CheckBox)
          {
            ((CheckBox)btn).AutoCheck = false;
            ((CheckBox)btn).Checked = false;
            ((CheckBox)btn).BackColor = CheckBoxBackColor;
          }
        }
        textBox_ActiveParameterTable.Text = "-";
      }
      catch { }
    }

    /// <summary>
    /// Hides the panel passed in. Only panel_ExtraDataSelection is tested, so any other argument
    /// hides the drive-settings panel. Each start handler calls it just before starting the machine
    /// that will reopen that panel.
    /// </summary>
    private void DisablePanels(object actPanel)
    {
      if ((Panel)actPanel == panel_ExtraDataSelection)
      {
        panel_ExtraDataSelection.Visible = false;
      }
      else
      {
        panel_DriveSettings.Visible = false;
      }
    }

    /// <summary>
    /// Opens or closes the drive-type panel. Opening needs a connected slave in PreOp, an idle
    /// extra-data machine and a product code other than 23. It then starts the drive-settings
    /// machine at stStart, which reads the IDNs and shows the panel. Clicking while the panel is
    /// visible hides it and idles the machine.
    /// </summary>
    private void nctButton_DriveSettings_Click(object sender, EventArgs e)
    {
      if (sl.Connected)
      {
          if ((sl.ALstate & tALStatus.AllStates) == tALStatus.PreOp)
          {
            if (panel_DriveSettings.Visible)
            {
              panel_DriveSettings.Visible = false;
              driveSettings_SmIsRunning = false;
              stateDriveSettings = driveSettignsStates.stIdle;
              timerStopped = false;
            }
            else
            {
              // The extra-data state stays non-idle while its panel is open or its write is
              // running, so this machine cannot start until then, because the two share tPar and
              // timeOutCounter.
              if (stateExtData == extraDataStates.stIdle)
              {
                if (sl.prodCode != 23)
                {
                  DisablePanels(panel_DriveSettings);
                  // Cleared so the OK handler rejects a click before a description has been read.
                  descriptionCode = "";
                  stateDriveSettings = driveSettignsStates.stStart;
                  driveSettings_SmIsRunning = true;
                  timerStopped = false;
                }
                else
                {
                  VELRETORMessageBox.Show(null, "Only for NCT servo drives!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                }
              }
            }
          }
          else
          {
            VELRETORMessageBox.Show(null, "You should change the drive's ECAT state\nto PreOp to use this function.", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
          }
      }
    }

    /// <summary>
    /// Opens or closes the extra-data panel. Opening needs a connected slave whose AL state has low
    /// four bits of at least 2 and is not Bootstrap, plus an idle drive-settings machine. It then
    /// starts the extra-data machine at stStart.
    /// </summary>
    private void nctButton_SelectExtraData_Click(object sender, EventArgs e)
    {
      try
      {
        if (sl.Connected)
        {
          if (((((short)sl.ALstate & 15) >= 2) && ((sl.ALstate & tALStatus.AllStates) != tALStatus.Bootstrap)))
          {
            if (panel_ExtraDataSelection.Visible)
            {
              panel_ExtraDataSelection.Visible = false;
              extraData_SmIsRunning = false;
              stateExtData = extraDataStates.stIdle;
              timerStopped = false;
            }
            else
            {
              if (stateDriveSettings == driveSettignsStates.stIdle)
              {
                DisablePanels(panel_ExtraDataSelection);
                selectedExtraData = null;
                stateExtData = extraDataStates.stStart;
                extraData_SmIsRunning = true;
                timerStopped = false;
              }
            }
          }
          else
          {
            VELRETORMessageBox.Show(null, "The device must be at least in a PreOp state\nto use this function!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Abandons the selection: hides the panel and idles the machine without writing anything.
    /// </summary>
    private void button_CloseExtraData_Click(object sender, EventArgs e)
    {
      panel_ExtraDataSelection.Visible = false;
      extraData_SmIsRunning = false;
      stateExtData = extraDataStates.stIdle;
      timerStopped = false;
    }

    private void button_ExtraDataOK_Click(object sender, EventArgs e)
    {
      if (listBox_ExtraDataList.SelectedIndex > -1)
      {
        selectedExtraData = (ExtListItem)listBox_ExtraDataList.SelectedItem;
        panel_ExtraDataSelection.Visible = false;
        stateExtData = extraDataStates.stStartSetting;
        extraData_SmIsRunning = true;
      }
      else
      {
        VELRETORMessageBox.Show("No selected element!");
      }
    }

    /// <summary>
    /// Rebuilds both item lists on every call and fills the list box with the basic items, plus the
    /// advanced ones when Advanced is checked. It clears the description and preselects the item
    /// whose code equals actualExtraDataCode, searching the basic list first, then the advanced
    /// one. A value of -1 means no preselection.
    /// </summary>
    private void fillExtraDataInfo(int actualExtraDataCode)
    {
      extraDataItemListBasic.Clear();
      extraDataItemListAdvanced.Clear();
      extraDataItemListBasic.Add(new ExtListItem { Text = "Hajtás fázisáramok (200)", ExtraDataCode = 200, Description = "Nyers árammérés adatok." + Environment.NewLine + "[1] U fázis árama, [2] V fázis árama, [3] W fázis árama, [4] számolt áram amplitúdó." });
      extraDataItemListBasic.Add(new ExtListItem { Text = "Hajtás és motor teljesímények (305)", ExtraDataCode = 305, Description = "[1] Hajtásból felvett teljesitmény, [2] motor hatásos felvett teljesitménye,  [3] motor tengely teljesitménye, [4] motor meddö felvett teljesítménye " });
      extraDataItemListBasic.Add(new ExtListItem { Text = "Sebességszabályozó alapjele és ellenőrzőjele (7)", ExtraDataCode = 7, Description = "[1] Hajtáson belüli sebesség alapjel, [2] sebesség ellenörzöjel, [3] harmadik nincs, [4] sebesség hibajel" });
      extraDataItemListBasic.Add(new ExtListItem { Text = "EtherCAT ciklusidő statisztika (502)", ExtraDataCode = 502, Description = "[1] EtherCAT ciklusidö aktuális értéke (us), [2] EtherCAT ciklusidö min (us), [3] EtherCAT ciklusidö max (us), [4] átlagos ciklusidő az első 256 üzenet alapján (us)." });
      extraDataItemListBasic.Add(new ExtListItem { Text = "DC szinkron állapotjelző és hibabitek (801)", ExtraDataCode = 801, Description = "[1] DC szinkron bekapcsolva, [2] szinkronizációs hiba, [3] csomag kimaradás hiba, [4] ESC Watchdog hiba. Mind a négy jelző logikai." });
      extraDataItemListBasic.Add(new ExtListItem { Text = "Hajtás NMI ciklus idő statisztika (500)", ExtraDataCode = 500, Description = "[1] NMI ciklus idö aktuális értéke (us), [2] NMI ciklus idö min. (us), [3] NMI ciklus idö max. (us), [4] NMI ciklusszámláló." });
      extraDataItemListBasic.Add(new ExtListItem { Text = "Hajtás NMI futási idő statisztika (501)", ExtraDataCode = 501, Description = "[1] NMI futási idö aktuális értéke (us), [2] NMI futási idö min. (us), [3] NMI futási idö max. (us), [4] RunTimeError bites jelző." });
      extraDataItemListBasic.Add(new ExtListItem { Text = "Szinuszos mérőrendszer ellenőrző jelek (224)", ExtraDataCode = 224, Description = "[1] Szinusz szöge, [2] koszinusz szöge, [3] referencia jel, [4] számolt pozíció (0-1024=1 szinusz periodus)." });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Hajtás áramok DQ koordinátarendszerben (100)", ExtraDataCode = 100, Description = "[1] Gerjesztö áram alapjel, [2] nyomatékképzö áram alapjel, [3] villamos körfrekvencia, [4] fluxus szöge 0..65535 (1 villamos körülfordulás)" });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Fluxus szabályozó (101)", ExtraDataCode = 101, Description = "[1] Gerjesztö áram alapjel, [2] fluxus elöirt értéke, [3] fluxus mért értéke amplitudó, [4] Fluxus mért értéke (fi szög)." });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Sebesség szabályozó áram szöghiba (105)", ExtraDataCode = 105, Description = "[1] Id áram hibajel, [2] Iq áram hibajel, [3] motorra kiadott D irányú feszültség értéke, [4] motorra kiadott Q irányú feszültség értéke." });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Aktuális D és Q irányú feszültségek a motoron (109)", ExtraDataCode = 109, Description = "[1] A mágnes által létre hozott belsö feszültség értéke, [2] motorra kiadott D irányú feszültség értéke, [3] motorra kiadott Q irányú feszültség értéke, [4] rotor szögsebesség aktuális értéke" });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Nyomaték szabalyozó bemeneti és kimeneti jele (150)", ExtraDataCode = 150, Description = "[1] Kiválasztott üzemmód, [2] nyomatek szabalyozo bemeneti jele, [3] sebesseg szabalyozo nyomatek jele, [4] kimeno aram alapjel " });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Analóg feszültségek mérései (207)", ExtraDataCode = 207, Description = "[1] DC busz feszültség, [2] hűtőborda hőmérséklet bemenet, [3] motor hömérséklet bemenet, [4] árammérés vektor abszolúlt érték" });
      extraDataItemListAdvanced.Add(new ExtListItem { Text = "Sebesség szabályozó kimeneti és nyomatékjel (9)", ExtraDataCode = 9, Description = "[1] A nyomaték elöfeszités alapjel értéke, [2] az áramszabályozó Q irányú alapjele, [3] az aktuális szabályozási mód, [4] Iq mért áram." });

      listBox_ExtraDataList.Items.Clear();

      foreach (ExtListItem rItem in extraDataItemListBasic)
      {
        listBox_ExtraDataList.Items.Add(rItem);
      }
      if (checkBox_AdvancedExtraData.Checked)
      {
        foreach (ExtListItem rItem in extraDataItemListAdvanced)
        {
          listBox_ExtraDataList.Items.Add(rItem);
        }
      }
      textBox_ExtraDataDescription.Text = "";
      if (actualExtraDataCode > -1)
      {
        try
        {
          ExtListItem rExtItem = extraDataItemListBasic.Find(rItem => rItem.ExtraDataCode == actualExtraDataCode);
          if (rExtItem == null)
            rExtItem = extraDataItemListAdvanced.Find(rItem => rItem.ExtraDataCode == actualExtraDataCode);
          if (rExtItem != null)
            listBox_ExtraDataList.SelectedItem = rExtItem;
        }
        catch { }
      }
      listBox_ExtraDataList.Refresh();
    }

    /// <summary>
    /// Rebuilds the list for the new Advanced setting. Passing -1 drops the current selection and
    /// description.
    /// </summary>
    private void checkBox_AdvancedExtraData_CheckedChanged(object sender, EventArgs e)
    {
      fillExtraDataInfo(-1);
    }

    /// <summary>
    /// Shows the description of the highlighted item. A cleared selection leaves the previous text.
    /// </summary>
    private void listBox_ExtraDataList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (listBox_ExtraDataList.SelectedIndex > -1)
      {
        ExtListItem chosenItem = (ExtListItem)listBox_ExtraDataList.SelectedItem;
        if (chosenItem != null)
        {
          textBox_ExtraDataDescription.Text = chosenItem.Description;
        }
      }
    }

    private bool extraDataStateMachine()
    {
      bool smRun;
      try
      {
        switch (stateExtData)
        {
          case extraDataStates.stIdle:
            smRun = false;
            break;

          case extraDataStates.stStart:
            // Stays in stStart, retrying each call, until the SoE mailbox list is ready for new
            // requests.
            if (sl.mailSoE.IsListRdy() == true)
            {
              foreach (ushort tIDN in extraDataIDNs)
              {
                // A refused request aborts at once. Returning true makes ExitWithError run on the
                // next call.
                if (sl.mailSoE.NewAskReq(tIDN, attrReq.Attribute | attrReq.Value, false) == false)
                {
                  errMessage = "IDN missing or request error: " + new tIDN(tIDN).IDN_txt;
                  stateExtData = extraDataStates.ExitWithError;
                  return true;
                }
              }
              stateExtData = extraDataStates.stCheckAttr;
              timeOutCounter = 0;
              smRun = true;
            }
            else
            {
              smRun = true;
            }
            break;

          case extraDataStates.stCheckAttr:
            allRequestOk = true;
            foreach (ushort tIDN in extraDataIDNs)
            {
              // Only parameters that exist and are not yet OK are examined. An Error state aborts;
              // any other pending state means keep waiting.
              if ((sl.mailSoE.GetSoEPar(tIDN, ref tPar) == true) &&
                  (tPar.CommunicationState != commStat.Stat_OK))
              {
                if (tPar.CommunicationState == commStat.Stat_Error)
                {
                  errMessage = "IDN attribute or value missing: " + new tIDN(tIDN).IDN_txt;
                  stateExtData = extraDataStates.ExitWithError;
                  return true;
                }
                else
                {
                  allRequestOk = false;
                  break;
                }
              }
            }
            if (allRequestOk == false)
            {
              if (timeOutCounter++ > responseTimeoutLimit)
              {
                errMessage = "Error: IDN timeout!";
                stateExtData = extraDataStates.ExitWithError;
                smRun = true;
                break;
              }
              smRun = true;
            }
            else
            {
              stateExtData = extraDataStates.stShowSettignsPanel;
              smRun = true;
            }
            break;

          case extraDataStates.stShowSettignsPanel:
            sl.mailSoE.GetSoEPar(32970, ref tPar);
            // The current code is the first two bytes of the value, read as a UInt16, and is used
            // to preselect the matching list item.
            fillExtraDataInfo(BitConverter.ToUInt16(tPar.GetDataByte2(attrReq.Value), 0));
            selectedExtraData = null;
            panel_ExtraDataSelection.Size = new Size(350, 300);
            // Centres the panel on this control. For example, a 1182 × 594 control with a 350 ×
            // 300 panel gives (591 - 175, 297 - 150) = (416, 147).
            panel_ExtraDataSelection.Location = new Point(Size.Width / 2 - panel_ExtraDataSelection.Width / 2, Size.Height / 2 - panel_ExtraDataSelection.Height / 2);
            panel_ExtraDataSelection.Visible = true;
            // Pauses with the panel open. The state stays stShowSettignsPanel until the OK or
            // close handler changes it.
            smRun = false;
            break;

          case extraDataStates.stStartSetting:
            // With SetThenCheckFlag true, the next state sends its write once and afterwards only
            // polls.
            stateExtData = extraDataStates.stSetExtraDataCode;
            SetThenCheckFlag = true;
            timeOutCounter = 0;
            smRun = true;
            break;

          case extraDataStates.stSetExtraDataCode:
            // Re-reads IDN 32970 on every call, so each poll checks the parameter as currently
            // held for it.
            sl.mailSoE.GetSoEPar(32970, ref tPar);
            if (selectedExtraData != null)
            {
              if (SetThenCheckFlag == true)
              {
                // Writes the selected code as two bytes in platform order, passing 64 to SetData
                // as given. The write request goes out once; later calls only poll.
                if (tPar.SetData(BitConverter.GetBytes((ushort)selectedExtraData.ExtraDataCode), 64) == true)
                {
                  sl.mailSoE.NewAskReq(32970, attrReq.Value, true);
                  SetThenCheckFlag = false;
                }
                else
                {
                  errMessage = "ExtraDataCode setting error!";
                  stateExtData = extraDataStates.ExitWithError;
                  smRun = true;
                  break;
                }
              }
              // After the write, OK means confirmed and Error aborts. Anything else counts toward
              // the timeout.
              if (tPar.CommunicationState != commStat.Stat_OK)
              {
                if (tPar.CommunicationState == commStat.Stat_Error)
                {
                  errMessage = "ExtraDataCode setting error!";
                  stateExtData = extraDataStates.ExitWithError;
                  smRun = true;
                  break;
                }
                else
                {
                  if (timeOutCounter++ > responseTimeoutLimit)
                  {
                    errMessage = "Error: IDN timeout!";
                    stateExtData = extraDataStates.ExitWithError;
                    smRun = true;
                    break;
                  }
                  smRun = true;
                }
              }
              else
              {
                stateExtData = extraDataStates.stSuccessful;
                SetThenCheckFlag = true;
                timeOutCounter = 0;
                smRun = true;
              }
            }
            else
            {
              errMessage = "ExtraDataCode setting error!";
              stateExtData = extraDataStates.ExitWithError;
              smRun = true;
              break;
            }
            break;
          case extraDataStates.stSuccessful:
            stateExtData = extraDataStates.stIdle;
            timerStopped = false;
            smRun = false;
            break;

          case extraDataStates.ExitWithError:
            timerStopped = true;
            VELRETORMessageBox.Show(null, errMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            stateExtData = extraDataStates.stIdle;
            timerStopped = false;
            smRun = false;
            break;

          default:
            // An unexpected state is routed into the error path instead of being ignored.
            errMessage = "Error! Unknown state!";
            stateExtData = extraDataStates.ExitWithError;
            smRun = true;
            break;
        }
      }
      catch
      {
        // Any exception in a step becomes a general error. smRun stays true, so the message is
        // shown on the next call.
        errMessage = "Error! General Error!";
        stateExtData = extraDataStates.ExitWithError;
        smRun = true;
      }
      return smRun;
    }

    /// <summary>
    /// Cancels the drive-type change before anything is written.
    /// </summary>
    private void button_CloseDriveSettings_Click(object sender, EventArgs e)
    {
      panel_DriveSettings.Visible = false;
      driveSettings_SmIsRunning = false;
      stateDriveSettings = driveSettignsStates.stIdle;
      timerStopped = false;
    }

    /// <summary>
    /// Validates the choice, asks for confirmation and replaces the second character of
    /// descriptionCode with the type digit: 6 asynchronous, 5 synchronous, 4 inverter. For example,
    /// "A5B" with Asynchronous chosen becomes "A6B". On success the machine resumes at
    /// StartSetting. With no radio button selected or a No answer it returns, leaving the panel
    /// open. An invalid code idles the machine and hides the panel.
    /// </summary>
    private void button_DriveSettingsOK_Click(object sender, EventArgs e)
    {
      try
      {
        if ((descriptionCode != null) && (descriptionCode.Length > 1))
        {
          string driveChar = "0";
          if (radioButton_Asynchronous.Checked)
            driveChar = "6";
          else if (radioButton_Synchronous.Checked)
            driveChar = "5";
          else if (radioButton_Inverter.Checked)
            driveChar = "4";
          else
          {
            VELRETORMessageBox.Show("No valid settings!");
            return;
          }
          if (VELRETORMessageBox.Show(null, "This operation will change the drive type!" + Environment.NewLine + "Are you sure?", "Info", VELRETORMessageBoxButtons.YesNo,
            VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.No)
          { return; }
          // Keeps the first character and everything from the third onward. The length check above
          // guarantees that index 1 exists.
          descriptionCode = descriptionCode[0] + driveChar + descriptionCode.Substring(2);

          panel_DriveSettings.Visible = false;
          stateDriveSettings = driveSettignsStates.StartSetting;
          driveSettings_SmIsRunning = true;
          return;
        }
        else
        {
          VELRETORMessageBox.Show(null, "Invalid drive description code!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
        }
      }
      catch
      {
        VELRETORMessageBox.Show(null, "Invalid drive description code!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
      }
      stateDriveSettings = driveSettignsStates.stIdle;
      panel_DriveSettings.Visible = false;
      timerStopped = false;
    }

    private bool driveSettingsStateMachine()
    {
      bool smRun;
      try
      {
        switch (stateDriveSettings)
        {
          case driveSettignsStates.stIdle:
            smRun = false;
            break;

          case driveSettignsStates.stStart:
            if (sl.mailSoE.IsListRdy() == true)
            {
              foreach (ushort tIDN in driveSettingIDNs)
              {
                if (sl.mailSoE.NewAskReq(tIDN, attrReq.Attribute | attrReq.Value, false) == false)
                {
                  errMessage = "IDN missing or request error: " + new tIDN(tIDN).IDN_txt;
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  return true;
                }
              }
              stateDriveSettings = driveSettignsStates.stCheckAttr;
              timeOutCounter = 0;
              smRun = true;
            }
            else
            {
              smRun = true;
            }
            break;

          case driveSettignsStates.stCheckAttr:
            allRequestOk = true;
            foreach (ushort tIDN in driveSettingIDNs)
            {
              if ((sl.mailSoE.GetSoEPar(tIDN, ref tPar) == true) &&
                  (tPar.CommunicationState != commStat.Stat_OK))
              {
                if (tPar.CommunicationState == commStat.Stat_Error)
                {
                  errMessage = "IDN attribute or value missing: " + new tIDN(tIDN).IDN_txt;
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  return true;
                }
                else
                {
                  allRequestOk = false;
                  break;
                }
              }
            }
            if (allRequestOk == false)
            {
              if (timeOutCounter++ > responseTimeoutLimit)
              {
                errMessage = "Error: IDN timeout!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              smRun = true;
            }
            else
            {
              stateDriveSettings = driveSettignsStates.stShowSettignsPanel;
              smRun = true;
            }
            break;

          // The radio buttons are cleared first, so a description with an unknown second character
          // shows none selected, which the OK handler then rejects.
          case driveSettignsStates.stShowSettignsPanel:
            timerStopped = false;
            radioButton_Asynchronous.Checked = false;
            radioButton_Synchronous.Checked = false;
            radioButton_Inverter.Checked = false;
            sl.mailSoE.GetSoEPar(32788, ref tPar);
            // Only a text-typed parameter is used. Otherwise, or when the description is shorter
            // than two characters, the panel is not shown and the machine just stops.
            if (tPar.Attr.DataType == attrDataType.Text)
            {
              descriptionCode = tPar.GetData()[0];
              if ((descriptionCode != null) && (descriptionCode.Length > 1))
              {
                // The second character selects the drive type: 6 asynchronous, 5 synchronous, 4
                // inverter.
                switch (descriptionCode.Substring(1, 1))
                {
                  case "6":
                    radioButton_Asynchronous.Checked = true;
                    break;
                  case "5":
                    radioButton_Synchronous.Checked = true;
                    break;
                  case "4":
                    radioButton_Inverter.Checked = true;
                    break;
                }
                panel_DriveSettings.Size = new Size(250, 175);
                panel_DriveSettings.Location = new Point(Size.Width / 2 - panel_DriveSettings.Width / 2, Size.Height / 2 - panel_DriveSettings.Height / 2);
                panel_DriveSettings.Visible = true;
              }
            }
            smRun = false;
            break;

          case driveSettignsStates.StartSetting:
            stateDriveSettings = driveSettignsStates.stSetPassword;
            SetThenCheckFlag = true;
            timeOutCounter = 0;
            smRun = true;
            break;

          // First write of the sequence; the following writes start only after IDN 267 is
          // confirmed.
          case driveSettignsStates.stSetPassword:
            sl.mailSoE.GetSoEPar(267, ref tPar);
            if (SetThenCheckFlag == true)
            {
              // Sends the value held in drivePassWordCompact once. Clearing SetThenCheckFlag then
              // switches this state to polling.
              if (tPar.SetValue(drivePassWordCompact))
              {
                sl.mailSoE.NewAskReq(267, attrReq.Value, true);
                SetThenCheckFlag = false;
              }
              else
              {
                errMessage = "Error: protection setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
            }
            if (tPar.CommunicationState != commStat.Stat_OK)
            {
              if (tPar.CommunicationState == commStat.Stat_Error)
              {
                errMessage = "Error! Errorcode:" + EcatError.ToStr(ErrorCode.DRIVESETTINGPASSFAILED) + "\nProtection unlock failed!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              else
              {
                if (timeOutCounter++ > responseTimeoutLimit)
                {
                  errMessage = "Error: IDN timeout!";
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  smRun = true;
                  break;
                }
                smRun = true;
              }
            }
            else
            {
              stateDriveSettings = driveSettignsStates.stSetDescription;
              SetThenCheckFlag = true;
              timeOutCounter = 0;
              smRun = true;
            }
            break;

          // Writes the edited description, whose type digit the OK handler has already replaced.
          case driveSettignsStates.stSetDescription:
            sl.mailSoE.GetSoEPar(32788, ref tPar);
            if (SetThenCheckFlag == true)
            {
              if (tPar.SetValue(descriptionCode))
              {
                sl.mailSoE.NewAskReq(32788, attrReq.Value, true);
                SetThenCheckFlag = false;
              }
              else
              {
                errMessage = "Error: parameter setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
            }
            if (tPar.CommunicationState != commStat.Stat_OK)
            {
              if (tPar.CommunicationState == commStat.Stat_Error)
              {
                errMessage = "Error! Errorcode:" + EcatError.ToStr(ErrorCode.DRIVEDESCRIPTIONERROR) + "\nDrive description failed!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              else
              {
                if (timeOutCounter++ > responseTimeoutLimit)
                {
                  errMessage = "Error: IDN timeout!";
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  smRun = true;
                  break;
                }
                smRun = true;

              }
            }
            else
            {
              stateDriveSettings = driveSettignsStates.stSetPreSelection;
              SetThenCheckFlag = true;
              timeOutCounter = 0;
              smRun = true;
            }
            break;

          case driveSettignsStates.stSetPreSelection:
            sl.mailSoE.GetSoEPar(32883, ref tPar);
            if (SetThenCheckFlag == true)
            {
              // Fixed value written to IDN 32883 before the command is run.
              if (tPar.SetValue("F2"))
              {
                sl.mailSoE.NewAskReq(32883, attrReq.Value, true);
                SetThenCheckFlag = false;
              }
              else
              {
                errMessage = "Error: parameter setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
            }
            if (tPar.CommunicationState != commStat.Stat_OK)
            {
              if (tPar.CommunicationState == commStat.Stat_Error)
              {
                errMessage = "Error: parameter setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              else
              {
                if (timeOutCounter++ > responseTimeoutLimit)
                {
                  errMessage = "Error: IDN timeout!";
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  smRun = true;
                  break;
                }
                smRun = true;
              }
            }
            else
            {
              stateDriveSettings = driveSettignsStates.stResetCommand;
              SetThenCheckFlag = true;
              timeOutCounter = 0;
              smRun = true;
            }
            break;

          // The command is first reset to 0 and confirmed, then set to 3 in the next state, so
          // each run starts from a known command value.
          case driveSettignsStates.stResetCommand:
            sl.mailSoE.GetSoEPar(32984, ref tPar);
            if (SetThenCheckFlag == true)
            {
              if (tPar.SetData(BitConverter.GetBytes((ushort)0), 64) == true)
              {
                sl.mailSoE.NewAskReq(32984, attrReq.Value, true);
                SetThenCheckFlag = false;
              }
              else
              {
                errMessage = "Error: parameter setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
            }
            if (tPar.CommunicationState != commStat.Stat_OK)
            {
              if (tPar.CommunicationState == commStat.Stat_Error)
              {
                errMessage = "Error: parameter setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              else
              {
                if (timeOutCounter++ > responseTimeoutLimit)
                {
                  errMessage = "Error: IDN timeout!";
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  smRun = true;
                  break;
                }
                smRun = true;
              }
            }
            else
            {
              stateDriveSettings = driveSettignsStates.stExecuteCommand;
              SetThenCheckFlag = true;
              timeOutCounter = 0;
              smRun = true;
            }
            break;

          case driveSettignsStates.stExecuteCommand:
            sl.mailSoE.GetSoEPar(32984, ref tPar);
            if (SetThenCheckFlag == true)
            {
              if (tPar.SetData(BitConverter.GetBytes((ushort)3), 64) == true)
              {
                sl.mailSoE.NewAskReq(32984, attrReq.Value, true);
                SetThenCheckFlag = false;
              }
              else
              {
                errMessage = "Error: parameter setting error!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
            }
            if (tPar.CommunicationState != commStat.Stat_OK)
            {
              if (tPar.CommunicationState == commStat.Stat_Error)
              {
                errMessage = "Error! Errorcode:" + EcatError.ToStr(ErrorCode.DRIVESAVECOMMANDERROR) + "\nDrive saving command did not start!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              else
              {
                if (timeOutCounter++ > responseTimeoutLimit)
                {
                  errMessage = "Error: IDN timeout!";
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                  smRun = true;
                  break;
                }
                smRun = true;
              }
            }
            else
            {
              stateDriveSettings = driveSettignsStates.stCheckCommand;
              SetThenCheckFlag = true;
              timeOutCounter = 0;
              smRun = true;
            }
            break;

          case driveSettignsStates.stCheckCommand:
            // Polls the data state of IDN 32984 rather than its communication state. Set|Enabled
            // means done, an Error bit means failed, and anything else waits under the usual
            // timeout.
            sl.mailSoE.GetSoEPar(32984, ref tPar);
            string strVal = "";
            commStat cState = commStat.Stat_Init;
            if (sl.mailSoE.GetData(32984, attrReq.DataState, ref strVal, ref cState))
            {
              if (tPar.DataState ==
                  (dataStateVal.Set | dataStateVal.Enabled))
              {
                sl.mailSoE.GetSoEPar(32984, ref tPar);
                // The clean-up writes are sent without waiting for confirmation: the command goes
                // back to 0 and "*" is written to IDN 267. The machine then moves to success at
                // once.
                tPar?.SetData(BitConverter.GetBytes((ushort)0), 64);
                sl.mailSoE.NewAskReq(32984, attrReq.Value, true);

                sl.mailSoE.GetSoEPar(267, ref tPar);
                tPar?.SetValue("*");
                sl.mailSoE.NewAskReq(267, attrReq.Value, true);

                stateDriveSettings = driveSettignsStates.stSuccessfullyEnded;
                smRun = true;
                break;
              }
              else if ((tPar.DataState & dataStateVal.Error) == dataStateVal.Error)
              {
                errMessage = "Error! Errorcode:" + EcatError.ToStr(ErrorCode.DRIVESAVECOMMANDFAILED) + "\nDrive parameter saving command failed!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
                smRun = true;
                break;
              }
              else
              {
                // On timeout it switches to ExitWithError and still returns true, so the error is
                // reported on the next call.
                if (timeOutCounter++ > responseTimeoutLimit)
                {
                  errMessage = "Error: IDN timeout!";
                  stateDriveSettings = driveSettignsStates.ExitWithError;
                }
                smRun = true;
              }
            }
            else
            {
              // When the data-state read fails, an Error communication state is set back to Init
              // before the next poll. The timeout still counts.
              if (tPar.CommunicationState == commStat.Stat_Error)
              {
                tPar.ChangeCommunicationState(commStat.Stat_Init);
              }
              if (timeOutCounter++ > responseTimeoutLimit)
              {
                errMessage = "Error: IDN timeout!";
                stateDriveSettings = driveSettignsStates.ExitWithError;
              }
              smRun = true;
            }
            break;

          case driveSettignsStates.stSuccessfullyEnded:
            timerStopped = true;
            VELRETORMessageBox.Show(null, "Settings applied successfully; ECAT network will now be restarted.\nThis may take a few seconds...", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
            if (pEtherCAT != null)
                ((EtherCat)pEtherCAT).AskAutoScan();
            stateDriveSettings = driveSettignsStates.stIdle;
            timerStopped = false;
            smRun = false;
            break;

          case driveSettignsStates.ExitWithError:
            timerStopped = true;
            // Every failure also writes "*" to IDN 267 without waiting, the same final write as
            // the success path, before showing errMessage.
            sl.mailSoE.GetSoEPar(267, ref tPar);
            tPar?.SetValue("*");
            sl.mailSoE.NewAskReq(267, attrReq.Value, true);
            VELRETORMessageBox.Show(null, errMessage, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            stateDriveSettings = driveSettignsStates.stIdle;
            timerStopped = false;
            smRun = false;
            break;

          default:
            errMessage = "Error! Unknown state!";
            stateDriveSettings = driveSettignsStates.ExitWithError;
            smRun = true;
            break;
        }
      }
      catch
      {
        errMessage = "Error! General Error!";
        stateDriveSettings = driveSettignsStates.ExitWithError;
        smRun = true;
      }
      return smRun;
    }
  }
}
