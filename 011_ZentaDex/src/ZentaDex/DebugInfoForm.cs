/*
 * Shows the shared debug log in a service window and lets the operator clear it, export it to a
 * text file or add a dump of machine positions to it. The log lives in TelmeDor.Config.Debug: it
 * is read by line index up to CountNr, and the form only reads it, clears it or writes to it.
 * RefreshInfo rebuilds the list box from the whole log, and the timer handler then appends only
 * lines added since, using lastread as the cursor. Check-type menu entries copy their state into
 * global debug flags, and OnLoad copies those flags back into the checks each time the form is
 * shown. Get Positions writes axis, spindle and channel data into the log and then rebuilds the
 * list, so the dump shows up like any other log line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace ZentaDex
{
  /// <summary>
  /// Summary description for DebugInfoForm.
  /// </summary>
  public class DebugInfoForm : CalraDor.TouchForm
  {
    /// <summary>
    /// The first four menu entries get their handlers in InitializeComponent; items 6 to 9 get
    /// theirs in the constructor, which runs after InitializeComponent has created them.
    /// </summary>
    TelmeDor.VelretorMenuItem miRefresh;
    TelmeDor.VelretorMenuItem miExport;
    TelmeDor.VelretorMenuItem miClear;
    TelmeDor.VelretorMenuItem miGetPos;
    TelmeDor.VelretorMenuItem miItem5;
    TelmeDor.VelretorMenuItem miItem6;
    TelmeDor.VelretorMenuItem miItem7;
    TelmeDor.VelretorMenuItem miItem8;
    TelmeDor.VelretorMenuItem miItem9;

    /// <summary>
    /// Log index where the next timer tick starts appending, equal to CountNr after a full read.
    /// RefreshInfo sets it to -1 while it rebuilds, and the tick handler does nothing while it is
    /// negative.
    /// </summary>
    private int lastread;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.Button buttonClear;
    private System.Windows.Forms.Button buttonRefresh;
    private System.Windows.Forms.ListBox listboxInfo;

    public DebugInfoForm()
    {
      ChannelIndex = -1;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // for Service Menu play always right
      captionBar.MoveBtnVisible = true;
      SetMultiChannel = false;
      MultiChannel = false;
      AutoDrawCaption = false; // so only Service  mode changes are shown
      ServiceWindow = true;


      // Check-type items toggle their Checked state, and each handler copies that state into a
      // global flag, so the handlers must read Checked rather than keep their own copy.
      miItem9.Text = "Test";
      miItem9.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
      miItem9.Command += new TelmeDor.VelretorMenuItem.tCommand(miItem9_Command);
      miItem8.Text = "Enabled Abort";
      miItem8.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
      miItem8.Command += new TelmeDor.VelretorMenuItem.tCommand(miItem8_Command);
      miItem7.Text = "Debug Touch";
      miItem7.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
      miItem7.Command += new TelmeDor.VelretorMenuItem.tCommand(miItem7_Command);

      // Log lines can be wider than the docked list, so without this the end of a long line could
      // not be scrolled into view.
      listboxInfo.HorizontalScrollbar = true;

      miItem6.Text = "NCTnow info";
      miItem6.Command += new TelmeDor.VelretorMenuItem.tCommand(MiItem6_Command);

      //to Refresh debug window
      TimerEnabled = true;
      // Keeps the list growing while the form is open, without a full rebuild on every tick.
      TimerTick += new TelmeDor.VELRETORFormPanel.TimerEvent(DebugInfoForm_TimerTick);
      // Runs last so the resource captions replace the designer's default English texts.
      SetLanguageModified();

    }

    protected override void SetLanguageModified()
    {
      // Resource-based captions change with the language, while items 7 to 9 and Get Positions
      // keep fixed English labels in any language. base is called after the texts are set.
      this.Text = "Debug " + ZentaDex_Resource.ServiceMenuInfo;
      miItem9.Text = "Test";
      miItem8.Text = "Enabled Abort";
      miItem7.Text = "Debug Touch";
      miItem6.Text = "NCTnow " + ZentaDex_Resource.ServiceMenuInfo;

      buttonClear.Text = ZentaDex_Resource.ServiceMenuClear;
      buttonRefresh.Text = TelmeDor.ResourceDirectory.MenuRefresh;
      miRefresh.Text = TelmeDor.ResourceDirectory.MenuRefresh;
      miExport.Text = TelmeDor.ResourceDirectory.MenuExport;
      miClear.Text = ZentaDex_Resource.ServiceMenuClear;
      miGetPos.Text = "Get Positions";
      base.SetLanguageModified();
    }

    private void DebugInfoForm_TimerTick(object sender, EventArgs e)
    {
      if ((TelmeDor.Config.Debug.CountNr != lastread) & (lastread >= 0))
      {
        for (int i = lastread; i < TelmeDor.Config.Debug.CountNr; i++)
        {
          listboxInfo.Items.Add(TelmeDor.Config.Debug.Readline(i));
        }
        lastread = TelmeDor.Config.Debug.CountNr;
      }
    }

    private void MiItem6_Command()
    {
      // Only ever sets the flag to true.
      TelmeDor.Config.Debug.DebugNCTnow = true;
    }

    //########################################################################
    // when checkbox checled or clear callback
    private void miItem7_Command()
    {
      TelmeDor.Config.Debug.DebugTouch = miItem7.Checked;
    }
    private void miItem8_Command()
    {
      // Each toggle, on or off, also zeroes the five counters, so they count from the moment the
      // option was last changed.
      TelmeDor.ViewClass.bViewEnCatch = miItem8.Checked;
      TelmeDor.ViewClass.iNrStart = 0;
      TelmeDor.ViewClass.iNrEnd = 0;
      TelmeDor.ViewClass.iNrBreak = 0;
      TelmeDor.ViewClass.iNrCatch = 0;
      TelmeDor.ViewClass.iNrCatch1 = 0;
    }

    private void miItem9_Command()
    {
      TelmeDor.Config.Debug.DebugTest = miItem9.Checked;
    }
    //###################################################################################
    //------------------------------------------------------------------------------------
    public override void StoreOriginalSizes()
    {
    }
    //------------------------------------------------------------------------------------
    public override void DoResizeControls()
    {
    }
    //------------------------------------------------------------------------------------
    private void miRefresh_Command()
    {
      RefreshInfo();
    }

    private void miExport_Command()
    {
      ExportInfo();
    }
    //------------------------------------------------------------------------------------
    private void miClear_Command()
    {
      ClearInfo();
      RefreshInfo();
    }
    //------------------------------------------------------------------------------------
    private void miGetPos_Command()
    {
      // Output goes to the shared log, not to the list, and the RefreshInfo at the end makes it
      // visible.
      string Name = "";
      int iMach = -1;

      try
      {
        //Informazioni sugli assi
        for (int i = 0; i < AlnoTo.Channel.Positions.AxPosAllData.Length; i++)
        {
          // ArrayAxisUsed is indexed with the same i as AxPosAllData, and axes marked unused are
          // skipped. If it is shorter, the out-of-range exception ends the whole dump in the catch
          // below.
          if (AlnoTo.Parameters.Params.ArrayAxisUsed[i])
          {
            //get the £dialogical axis in case of used axis
            iMach = i;

            if (iMach > -1)
            {
              Name = " (" + AlnoTo.Parameters.Params.Axis[iMach].DispName1 + ") CH" + AlnoTo.Parameters.Params.Axis[iMach].Ch;
            }
            else Name = " --";
            TelmeDor.Config.Debug.Write("Axis positions:" + i + Name);

            // AxData can be shorter than AxPosAllData. In that case a placeholder line carrying
            // the index is written and the remaining fields for the axis still follow.
            if (i < AlnoTo.Measure.Axes.AxData.Length)
            {
              TelmeDor.Config.Debug.Write("Diam: " + AlnoTo.Measure.Axes.AxData[i].Diam);
              TelmeDor.Config.Debug.Write("Rotary: " + AlnoTo.Measure.Axes.AxData[i].Rotary);
            }
            else
            {
              TelmeDor.Config.Debug.Write("Diam/Rotary: - " + i);
            }

            TelmeDor.Config.Debug.Write("WorkPiece_ActPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_ActPos);
            TelmeDor.Config.Debug.Write("WorkPiece_EndPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_EndPos);
            TelmeDor.Config.Debug.Write("WorkPiece_DistToGo = " + AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_DistToGo);
            TelmeDor.Config.Debug.Write("WorkPiece_ToolRadCorr = " + AlnoTo.Channel.Positions.AxPosAllData[i].WorkPiece_ToolRadCorr);

            TelmeDor.Config.Debug.Write("Iptr_ActPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].Iptr_ActPos);
            TelmeDor.Config.Debug.Write("Iptr_EndPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].Iptr_EndPos);
            TelmeDor.Config.Debug.Write("Iptr_DistToGo = " + AlnoTo.Channel.Positions.AxPosAllData[i].Iptr_DistToGo);
            TelmeDor.Config.Debug.Write("Iptr_ToolRadCorr = " + AlnoTo.Channel.Positions.AxPosAllData[i].Iptr_ToolRadCorr);

            TelmeDor.Config.Debug.Write("Machine_ActPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].Machine_ActPos);
            TelmeDor.Config.Debug.Write("Machine_EndPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].Machine_EndPos);
            TelmeDor.Config.Debug.Write("Machine_DistToGo = " + AlnoTo.Channel.Positions.AxPosAllData[i].Machine_DistToGo);

            TelmeDor.Config.Debug.Write("AbsPos_ActPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].AbsPos_ActPos);
            TelmeDor.Config.Debug.Write("AbsPos_EndPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].AbsPos_EndPos);
            TelmeDor.Config.Debug.Write("AbsPos_DistToGo = " + AlnoTo.Channel.Positions.AxPosAllData[i].AbsPos_DistToGo);

            TelmeDor.Config.Debug.Write("LengthCellNr = " + AlnoTo.Channel.Positions.AxPosAllData[i].LengthCellNr);
            TelmeDor.Config.Debug.Write("ActLengthCorr = " + AlnoTo.Channel.Positions.AxPosAllData[i].ActLengthCorr);
            TelmeDor.Config.Debug.Write("DynLengthCorr = " + AlnoTo.Channel.Positions.AxPosAllData[i].DynLengthCorr);

            TelmeDor.Config.Debug.Write("LimitPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].LimitPos);
            TelmeDor.Config.Debug.Write("LimitNeg = " + AlnoTo.Channel.Positions.AxPosAllData[i].LimitNeg);
            TelmeDor.Config.Debug.Write("NullShift(G52) = " + AlnoTo.Channel.Positions.AxPosAllData[i].NullShift);
            TelmeDor.Config.Debug.Write("NullSet(G92) = " + AlnoTo.Channel.Positions.AxPosAllData[i].NullSet);
            TelmeDor.Config.Debug.Write("NullHndl = " + AlnoTo.Channel.Positions.AxPosAllData[i].NullHndl);

            TelmeDor.Config.Debug.Write("MeasComPos = " + AlnoTo.Channel.Positions.AxPosAllData[i].Meas_ComPos);
            TelmeDor.Config.Debug.Write("MeasComVel = " + AlnoTo.Channel.Positions.AxPosAllData[i].Meas_ComVel);
            TelmeDor.Config.Debug.Write("AxPosSt = " + AlnoTo.Channel.Positions.AxPosAllData[i].AxPosSt);

            TelmeDor.Config.Debug.Write("RotAngle = " + AlnoTo.Channel.Positions.AxPosAllData[i].RotAngle + "°");
            TelmeDor.Config.Debug.Write("PosOffs nulp=" + AlnoTo.Channel.Positions.AxPosAllData[i].NullPoint);

            TelmeDor.Config.Debug.Write("-------");
          }
        }


        //Informazioni sui mandrini
        for (int i = 0; i < AlnoTo.Measure.Spindles.SpDataMem.Length; i++)
        {
          // Same pattern as the axes: the used-flag array is indexed in step with SpDataMem.
          if (AlnoTo.Parameters.Params.ArraySpindlesUsed[i])
          {
            //Reperisco il £dialogical del mandrino se il mandrino è utilizzato
            iMach = i;

            if (iMach > -1)
            {
              Name = " (" + AlnoTo.Parameters.Params.Spindle[iMach].DispName1 + ") CH" + AlnoTo.Parameters.Params.Spindle[iMach].Ch;
            }
            else Name = " --";
            TelmeDor.Config.Debug.Write("Spindle positions:" + i + Name);

            TelmeDor.Config.Debug.Write("Sp_ActPos = " + AlnoTo.Measure.Spindles.SpDataMem[i].ActPos);
            TelmeDor.Config.Debug.Write("Sp_Angle = " + AlnoTo.Measure.Spindles.SpDataMem[i].Angle);
            TelmeDor.Config.Debug.Write("Sp_Command = " + AlnoTo.Measure.Spindles.SpDataMem[i].Command);
            TelmeDor.Config.Debug.Write("Sp_ComPos = " + AlnoTo.Measure.Spindles.SpDataMem[i].ComPos);
            TelmeDor.Config.Debug.Write("Sp_ComVel = " + AlnoTo.Measure.Spindles.SpDataMem[i].ComVel);
            TelmeDor.Config.Debug.Write("Sp_CurVal = " + AlnoTo.Measure.Spindles.SpDataMem[i].CurVal);
            TelmeDor.Config.Debug.Write("Sp_DispDis = " + AlnoTo.Measure.Spindles.SpDataMem[i].DispDis);
            TelmeDor.Config.Debug.Write("Sp_ECikl = " + AlnoTo.Measure.Spindles.SpDataMem[i].ECikl);
            TelmeDor.Config.Debug.Write("Sp_ECiklGridSh = " + AlnoTo.Measure.Spindles.SpDataMem[i].ECiklGridSh);
            TelmeDor.Config.Debug.Write("Sp_FolErr = " + AlnoTo.Measure.Spindles.SpDataMem[i].FolErr);
            TelmeDor.Config.Debug.Write("Sp_MaxePosErr = " + AlnoTo.Measure.Spindles.SpDataMem[i].MaxePosErr);
            TelmeDor.Config.Debug.Write("Sp_MCode = " + AlnoTo.Measure.Spindles.SpDataMem[i].MCode);
            TelmeDor.Config.Debug.Write("Sp_MyChannel = " + AlnoTo.Measure.Spindles.SpDataMem[i].MyChannel);
            TelmeDor.Config.Debug.Write("Sp_NAkt = " + AlnoTo.Measure.Spindles.SpDataMem[i].NAkt);
            TelmeDor.Config.Debug.Write("Sp_NCom = " + AlnoTo.Measure.Spindles.SpDataMem[i].NCom);
            TelmeDor.Config.Debug.Write("Sp_NSet = " + AlnoTo.Measure.Spindles.SpDataMem[i].NSet);
            TelmeDor.Config.Debug.Write("Sp_OverR = " + AlnoTo.Measure.Spindles.SpDataMem[i].OverR);
            TelmeDor.Config.Debug.Write("Sp_OvrDis = " + AlnoTo.Measure.Spindles.SpDataMem[i].OvrDis);
            TelmeDor.Config.Debug.Write("Sp_PhaseShift = " + AlnoTo.Measure.Spindles.SpDataMem[i].PhaseShift);
            TelmeDor.Config.Debug.Write("Sp_PosErr = " + AlnoTo.Measure.Spindles.SpDataMem[i].PosErr);
            TelmeDor.Config.Debug.Write("Sp_Range = " + AlnoTo.Measure.Spindles.SpDataMem[i].Range);
            TelmeDor.Config.Debug.Write("Sp_RefOk = " + AlnoTo.Measure.Spindles.SpDataMem[i].RefOk);
            TelmeDor.Config.Debug.Write("Sp_RndNum = " + AlnoTo.Measure.Spindles.SpDataMem[i].RndNum);
            TelmeDor.Config.Debug.Write("Sp_SpFullID = " + AlnoTo.Measure.Spindles.SpDataMem[i].SpFullID);
            TelmeDor.Config.Debug.Write("Sp_SpNr = " + AlnoTo.Measure.Spindles.SpDataMem[i].SpNr);
            TelmeDor.Config.Debug.Write("Sp_Status = " + AlnoTo.Measure.Spindles.SpDataMem[i].Status);
            TelmeDor.Config.Debug.Write("Sp_SyncDiff = " + AlnoTo.Measure.Spindles.SpDataMem[i].SyncDiff);
            TelmeDor.Config.Debug.Write("Sp_TCode = " + AlnoTo.Measure.Spindles.SpDataMem[i].TCode);

            TelmeDor.Config.Debug.Write("-------");
          }
        }

        //Informazione grafiche sui canali
        AlnoTo.Direct.Channel.GraphicsLine.CGraphVector GraphActPos = new AlnoTo.Direct.Channel.GraphicsLine.CGraphVector();
        // Here the used-flag array sets the bound, and GraphActPos is indexed with the same i.
        for (int i = 0; i < AlnoTo.Parameters.Params.ArrayChannelsUsed.Length; i++)
        {
          if (AlnoTo.Parameters.Params.ArrayChannelsUsed[i])
          {
            GraphActPos = AlnoTo.Channel.GraphicsLine.GraphActPos[i];

            // Printed numbers are 1-based, so index 0 is logged as "Channel: 1".
            TelmeDor.Config.Debug.Write("Channel: " + (i + 1));
            TelmeDor.Config.Debug.Write("GraphX = " + GraphActPos.X);
            TelmeDor.Config.Debug.Write("GraphY = " + GraphActPos.Y);
            TelmeDor.Config.Debug.Write("GraphZ = " + GraphActPos.Z);

            TelmeDor.Config.Debug.Write("GraphToolDirX = " + GraphActPos.ToolDirX);
            TelmeDor.Config.Debug.Write("GraphToolDirY = " + GraphActPos.ToolDirY);
            TelmeDor.Config.Debug.Write("GraphToolDirZ = " + GraphActPos.ToolDirZ);
          }
        }
      }
      catch (Exception e)
      {
        // Any failure stops the dump at that point, and lines already written stay in the log
        // ahead of the error line.
        TelmeDor.Config.Debug.Write("Get position error:" + e.Message);
      }

      // Rebuilds at once instead of waiting for the next timer tick.
      RefreshInfo();
    }


    //------------------------------------------------------------------------------------
    protected override void OnLoad(EventArgs e)
    {
      // Copies the global flags into the checks before the form is shown, so they match changes
      // made while the form was closed.
      miItem9.Checked = TelmeDor.Config.Debug.DebugTest;
      miItem8.Checked = TelmeDor.ViewClass.bViewEnCatch;
      miItem7.Checked = TelmeDor.Config.Debug.DebugTouch;
      RefreshInfo();
      base.OnLoad(e);
    }
    //------------------------------------------------------------------------------------
    private void buttonClear_Click(object sender, System.EventArgs e)
    {
      // Clears the log first, so the rebuild that follows shows an empty list, or only lines
      // written after the clear.
      ClearInfo();
      RefreshInfo();
    }
    //------------------------------------------------------------------------------------
    private void buttonRefresh_Click(object sender, System.EventArgs e)
    {
      RefreshInfo();
    }
    //------------------------------------------------------------------------------------
    private void RefreshInfo()
    {
      try
      {
        // A negative value stops the timer handler from appending during the rebuild. If an
        // exception leaves the loop early, it stays -1 and timer updates stay stopped until a
        // later RefreshInfo succeeds.
        lastread = -1;
        listboxInfo.Items.Clear();

        for (int i = 0; i < TelmeDor.Config.Debug.CountNr; i++)
        {
          listboxInfo.Items.Add(TelmeDor.Config.Debug.Readline(i));
        }
        // Read again after the loop, so lines added while it ran are picked up by the next tick
        // rather than skipped.
        lastread = TelmeDor.Config.Debug.CountNr;
      }
      catch (Exception ex)
      {
        // The exception text goes into the list itself as an extra row.
        if (listboxInfo != null) listboxInfo.Items.Add(ex.Message);
      }
    }
    //------------------------------------------------------------------------------------
    private void ClearInfo()
    {
      TelmeDor.Config.Debug.Clear();
      // Takes the count after Clear, so the timer does not try to re-append lines from before the
      // clear.
      lastread = TelmeDor.Config.Debug.CountNr;
    }
    //------------------------------------------------------------------------------------
    private void ExportInfo()
    {
      try
      {
        // The dialog is disposed in the inner finally, whether or not the user confirms.
        CalraDor.FileDialogSaveNew MyFileDialog = new CalraDor.FileDialogSaveNew(this);
        try
        {
          MyFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterTxt;
          // Suggested name only; the user can change it, and FileName is read back after OK.
          MyFileDialog.FileName = "DebugInfo";

          if (MyFileDialog.ShowDialog() == DialogResult.OK)
          {
            string filename = MyFileDialog.FileName;

            // Creo il file o lo sovrascrivo
            bool bOld = System.IO.File.Exists(filename);
            // bOld is taken before this call, because append false creates or truncates the file.
            // The modified-file event receives it so listeners can tell a new file from a replaced
            // one. The writer uses the system default encoding and a 512-character buffer.
            StreamWriter file = new StreamWriter(filename, false, System.Text.Encoding.Default, 512);
            try
            {
              // Scrittura sul file
              for (int i = 0; i < listboxInfo.Items.Count; i++)
              {
                // Exports the list rows, not the log, so lines the timer has not appended yet are
                // left out.
                file.WriteLine(listboxInfo.Items[i]);
              }
            }
            finally
            {
              //Chiudo il file
              file.Close();
            }

            // send a Event for Export
            TelmeDor.VELRETOREventClass.EventFileModifiedFire(filename, bOld);
          }
        }
        finally
        {
          // The inner finally closes the writer even if a write throws. The modified-file event
          // fires only after the writes finish without an exception.
          MyFileDialog.Dispose();
        }
      }
      catch (Exception ex)
      {
        // The formatted exception text is used twice: first in the message call below, then in the
        // message box.
        string sExcept = TelmeDor.Config.GetMemoryException(ex);
        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, "Export error:" + sExcept);
        try
        {
          // The message box is attempted after the message call, so that call has already run if
          // showing the box throws here.
          TelmeDor.VELRETORMessageBox.Show(this, "Export error:\r\n" + sExcept);
        }
        catch { }//if dispose no error !
      }
    }
    //------------------------------------------------------------------------------------
    //------------------------------------------------------------------------------------
    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only managed components are released when called from Dispose. The base class then does
      // its own cleanup in both cases.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The bottom panel holds the two buttons: Refresh docks to the right at 200 pixels and Clear
    /// fills the rest. The list fills the remaining client area of ClientPanel.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelButtons = new System.Windows.Forms.Panel();
      this.buttonClear = new System.Windows.Forms.Button();
      this.buttonRefresh = new System.Windows.Forms.Button();
      this.listboxInfo = new System.Windows.Forms.ListBox();
      this.miRefresh = new TelmeDor.VelretorMenuItem();
      this.miExport = new TelmeDor.VelretorMenuItem();
      this.miClear = new TelmeDor.VelretorMenuItem();
      this.miGetPos = new TelmeDor.VelretorMenuItem();
      this.miItem5 = new TelmeDor.VelretorMenuItem();
      this.miItem6 = new TelmeDor.VelretorMenuItem();
      this.miItem7 = new TelmeDor.VelretorMenuItem();
      this.miItem8 = new TelmeDor.VelretorMenuItem();
      this.miItem9 = new TelmeDor.VelretorMenuItem();
      this.panelButtons.SuspendLayout();
      this.SuspendLayout();
      // 
      // mainMenuVELRETOR
      // 
      this.mainMenuVELRETOR.MenuItems.Add(this.miRefresh);
      this.mainMenuVELRETOR.MenuItems.Add(this.miExport);
      this.mainMenuVELRETOR.MenuItems.Add(this.miClear);
      this.mainMenuVELRETOR.MenuItems.Add(this.miGetPos);
      this.mainMenuVELRETOR.MenuItems.Add(this.miItem5);
      this.mainMenuVELRETOR.MenuItems.Add(this.miItem6);
      this.mainMenuVELRETOR.MenuItems.Add(this.miItem7);
      this.mainMenuVELRETOR.MenuItems.Add(this.miItem8);
      this.mainMenuVELRETOR.MenuItems.Add(this.miItem9);
      // 
      // miRefresh
      // 
      this.miRefresh.Text = "Refresh";
      this.miRefresh.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miRefresh_Command);
      // 
      // miExport
      // 
      this.miExport.Text = "Export";
      this.miExport.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miExport_Command);
      // 
      // miClear
      // 
      this.miClear.Text = "Clear";
      this.miClear.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miClear_Command);
      // 
      // miGetPos
      // 
      this.miGetPos.Text = "Get Positions";
      this.miGetPos.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miGetPos_Command);
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.buttonClear);
      this.panelButtons.Controls.Add(this.buttonRefresh);
      this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelButtons.Location = new System.Drawing.Point(0, 316);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(438, 39);
      // 
      // buttonClear
      // 
      this.buttonClear.Dock = System.Windows.Forms.DockStyle.Fill;
      this.buttonClear.Font = new System.Drawing.Font("Arial", 12F);
      this.buttonClear.Location = new System.Drawing.Point(0, 0);
      this.buttonClear.Name = "buttonClear";
      this.buttonClear.Size = new System.Drawing.Size(438, 39);
      this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
      this.buttonClear.TabIndex = 0;
      this.buttonClear.Text = "Clear";
      // 
      // buttonRefresh
      // 
      this.buttonRefresh.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonRefresh.Font = new System.Drawing.Font("Arial", 12F);
      this.buttonRefresh.Location = new System.Drawing.Point(0, 0);
      this.buttonRefresh.Name = "buttonRefresh";
      this.buttonRefresh.Size = new System.Drawing.Size(200, 39);
      this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
      this.buttonRefresh.TabIndex = 4;
      this.buttonRefresh.Text = "Refresh";
      // 
      // listboxInfo
      // 
      this.listboxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listboxInfo.Font = new System.Drawing.Font("Arial", 12F);
      this.listboxInfo.Location = new System.Drawing.Point(0, 0);
      this.listboxInfo.Name = "listboxInfo";
      this.listboxInfo.Size = new System.Drawing.Size(438, 308);
      this.listboxInfo.TabIndex = 1;
      // 
      // DebugInfoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(438, 355);
      this.ClientPanel.Controls.Add(this.listboxInfo);
      this.ClientPanel.Controls.Add(this.panelButtons);
      this.Name = "DebugInfoForm";
      this.Text = "Debug Info";
      this.panelButtons.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

  }
}
