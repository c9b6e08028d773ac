/*
 * Keeps the offset form in step with the real-time interface of its channel. GetMillLatheExchange
 * refreshes the mode glyph, the reference-axis field and the axis captions for the current mill or
 * lathe form type and tool or work state. The RtInterface_* handlers react to axis, diameter,
 * G-code and mode events. Each handler works on channel ChannelIndex and maps each local axis
 * index i to a global index with CalGlobalAxisIndex before reading AxData or updating the position
 * controls. RtInterface_EventRTInit rebuilds the axis rows and the reference-axis menu, and does
 * nothing until bLoad is set.
 */
using System;
using System.Windows.Forms;
//-------------
using TelmeDor;
using CalraDor;
using static CalraDor.Display;
using AlnoTo;
using AlnoTo.Parameters;
using MiriRel;

namespace CynoNex
{
  public partial class FWoff : TouchForm
  {
    //.......................
    private void GetMillLatheExchange()
    {
      int  KIndex = -1;
      try
      {
        // bLathe is refreshed before the load check, so it follows formTypeActive even when
        // everything after the check is skipped.
        bLathe = (formTypeActive == Params.FormTypeEnum.Lathe);
        if (GetAfterLoad() == false)
          return;

        // The glyph depends on three inputs: tool or work state, StyleFlat, and, in tool state,
        // the form type. For example, tool state with StyleFlat 0 on a lathe gives ToolLathe, and
        // work state with StyleFlat 2 gives Woff2.
        if (bStateWork == false) 
        {   // Tool
          if (CurrentStyle.StyleFlat > 0) 
          {
            if (formTypeActive == Params.FormTypeEnum.Mill)  
            {
              pictMode.GlyphImage = ResourceBitmap.Tool;
            }  
            else 
            {
              pictMode.GlyphImage = ResourceBitmap.ToolL;
            }
          }  
          else
          {
            if (formTypeActive == Params.FormTypeEnum.Mill) 
            {
              pictMode.GlyphImage = ResourceBitmap.ToolMill;
            }  
            else
            {
              pictMode.GlyphImage = ResourceBitmap.ToolLathe;
            }  
          }
        }  
        else 
        { // Work
          if (CurrentStyle.StyleFlat > 0) 
          {
            if ((int)CurrentStyle.StyleFlat > 1)
              pictMode.GlyphImage = ResourceBitmap.Woff2;
            else
              pictMode.GlyphImage = ResourceBitmap.WWoff;
          }  
          else
          {
            pictMode.GlyphImage = ResourceBitmap.Work;
          }
        }
        // Any exception from this call is swallowed, so the geometry and wear values and the axis
        // labels below are still refreshed.
        try
        {
          NCTEventClass_EventParModified(1416, -1);
        }
        catch { }
       
        GetGeoWearValue(true);
        KIndex = -1;

        // The label starts with the reference-axis text, and the lathe branch replaces it with the
        // wear-correction text.
        LRefaxis.Text = COffset_Language.Ref_axis;
        if (formTypeActive == Params.FormTypeEnum.Lathe)
        {
          // On a lathe only the PosToffg row at RefAxis is renamed, and a negative RefAxis skips
          // the rename.
          if (RefAxis > -1)
          {
            int KGlobalAxisOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(RefAxis, ChannelIndex);
            // "xx" is shown when the axis has no origin index in Params.Axis.
            string DispName = "xx";

            if (KGlobalAxisOriginIndex > -1)
              DispName = Params.Axis[KGlobalAxisOriginIndex].DispName1;
            PosToffg.SetTextAxis(RefAxis, DispName);
          }
          LRefaxis.Text = COffset_Language.WearCorr;
        }
        else
        {
          KIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(RefAxis, ChannelIndex);

          int KGlobalAxisOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(RefAxis,
                                                               ChannelIndex);
          string DispName = "xx";
          if (KGlobalAxisOriginIndex > -1)
            DispName = Params.Axis[KGlobalAxisOriginIndex].DispName1;
          if (KGlobalAxisOriginIndex > -1)
          {
            // A trailing minus marks the negative reference direction: display name Z with
            // bRefAxisNeg set gives "Z-".
            if (bRefAxisNeg)
              LRefaxisTb.Text = DispName + "-";
            else
              LRefaxisTb.Text = DispName;
            LRefaxisTb.BackColor = colorbackWork;
          }
          else
          {
            // Without an origin index the field is blanked and coloured with ColorWarning.
            LRefaxisTb.Text = "";
            LRefaxisTb.BackColor = ColorWarning;
          }
        }

        // Captions are refreshed for every axis of the channel, not only the reference axis.
        for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
        {
          KIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);

          SetAxisText(KIndex, i);
        }
        GetMillLatheModeForMenu();
      }
      catch (Exception ex)
      {
        // Failures are logged through CMessages with the "OffsChange: " prefix and also shown in a
        // message box, and the method does not rethrow.
        string MessageEx = Config.GetMemoryException(ex);

        CMessages.SetMsgFromCSharp(0, 9, 902,
                 11, 0, 0, 0, "OffsChange: " + MessageEx);
        VELRETORMessageBox.Show(this, MessageEx);
      }

    }//GetMillLatheExchange

    //.....................
    private void RtInterface_EventAxisChange(int chIndex)
    {
      // Events for other channels are ignored. For this channel, status and diameter display are
      // refreshed on every axis.
      if (chIndex == ChannelIndex)
      {
        int GlobalIndex = 0;

        for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
        {
          GlobalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
          SetAxisStatus(GlobalIndex, i);
          SetAxisDiam(GlobalIndex, i);
        }
      }
    }//RtInterface_EventAxisChange

    //.......................
    private void RtInterface_EventAxisDiam(int AxIndex, EventArgs e)
    {
      // The form-wide bDiam is re-derived only when this axis's Diam flag disagrees with it.
      if ((AlnoTo.Measure.Axes.AxData[AxIndex].Diam == true && bDiam == false ||
        AlnoTo.Measure.Axes.AxData[AxIndex].Diam == false && bDiam == true))
      {
        bool OldDiam = bDiam;

        GetAxisDiamIs();

        // If GetAxisDiamIs flips bDiam, every row is redrawn and the method returns. For example,
        // bDiam is false and the axis Diam is now true, GetAxisDiamIs sets bDiam true, and all
        // rows update.
        if (OldDiam != bDiam)
        {
          int GlobalIndex = 0;

          for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
          {
            GlobalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
            SetAxisDiam(GlobalIndex, i);
          }
          return;
        }
      }

      // Otherwise only the row whose global index equals AxIndex is updated. An axis outside this
      // channel matches no row, and nothing changes.
      for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count;
          i++)
        if (AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex) == AxIndex)
        {
          SetAxisDiam(AxIndex, i);
          return;
        }
    }//RtInterface_EventAxisDiam

    //....................
    private void RtInterface_EventGCode(int chIndex, int Group, int Value,
      EventArgs e)
    {
      if (chIndex == ChannelIndex)
      {
        if (Group == 6)
        {
          int GlobalIndex=-1;
          // Inch mode comes from the channel's modal G group 6 holding 20 or 70, not from the
          // Value argument.
          bool winch = ((AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex,
                                                  6] == 20) || 
                        (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex,
                                                  6] == 70));

          for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
          {
            GlobalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);
            // In inch mode linear axes get one fractional digit more than ChIncrement, while
            // rotary axes keep it. For example, ChIncrement 3 gives 4 digits on a linear axis and
            // 3 on a rotary one.
            if (!AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary && winch)
              SetLengthFrac(i, Params.ChIncrement[ChannelIndex] + 1);
            else
              SetLengthFrac(i, Params.ChIncrement[ChannelIndex]);
            SetAxisTextUnit(GlobalIndex, i);
          }

          if (winch)
          {
            // The radius geometry and wear fields follow the same digit rule and also switch their
            // unit text between inch and mm.
            posRGeo.LengthFrac = Params.ChIncrement[ChannelIndex] + 1;
            posRWear.LengthFrac = Params.ChIncrement[ChannelIndex] + 1;
            posRGeo.TextUnit = TelmeDor.CommonText.TextUnitInch;
            posRWear.TextUnit = TelmeDor.CommonText.TextUnitInch;
          }
          else
          {
            posRGeo.LengthFrac = Params.ChIncrement[ChannelIndex];
            posRWear.LengthFrac = Params.ChIncrement[ChannelIndex];
            posRGeo.TextUnit = TelmeDor.CommonText.TextUnitMm;
            posRWear.TextUnit = TelmeDor.CommonText.TextUnitMm;
          }
        }
        else
          if (Group == 8)
            GetActiveFormType(Value);
      }
    }//RtInterface_EventGCode

    //..................
    private void RtInterface_EventOperationModes(int chIndex, int chModes,
      EventArgs e)
    {
      // Mode, test and axis-lock events only re-evaluate which text boxes may be edited.
      SetTextBoxEnable();
    }//RtInterface_EventOperationModes

    //..................
    private void RtInterface_EventOperationTest(int chIndex, EventArgs e)
    {
      SetTextBoxEnable();
    }

    //................
    private void RtInterface_EventAxisLock(int AxIndex, EventArgs e)
    {
      SetTextBoxEnable();
    }

    //.....................
    private void RtInterface_EventRTInit(EventArgs e)
    {
      if (bLoad == false)
        return;
      SetRefAxisNameFromParam();
      // The reference-axis menu is emptied first, so a repeated init rebuilds it instead of adding
      // duplicate items.
      miwoffmix3.MenuItems.Clear();
      int KIndex = -1;

      for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
      {
        KIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);

        int KGlobalAxisOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(i, ChannelIndex);
        string DispName = "xx";

        if (KGlobalAxisOriginIndex > -1)
          DispName = Params.Axis[KGlobalAxisOriginIndex].DispName1;

        PosMach.SetLocalAxisIndex(i);
        PosAbs.SetLocalAxisIndex(i);
        PosWoff.SetLocalAxisIndex(i);
        PosToffg.SetLocalAxisIndex(i);
        PosToffw.SetLocalAxisIndex(i);

        SetVisible(i, KIndex, true);

        PosMach.SetTextAxis(i, DispName);
        PosAbs.SetTextAxis(i, DispName);
        PosWoff.SetTextAxis(i, DispName);
        PosToffg.SetTextAxis(i, DispName);

        VelretorMenuItem mi3 = new VelretorMenuItem();
        mi3.Text = DispName;
        mi3.ItemIndex = i;
        // An axis menu item is enabled only when the axis is visible and not rotary. Mi_EventUp
        // handles the selection.
        if (KIndex > -1)
          mi3.Enabled = AlnoTo.Measure.Axes.AxData[KIndex].Visible &&
                        !AlnoTo.Measure.Axes.AxData[KIndex].Rotary;
        mi3.Type = VelretorMenuItem.tItemMode.Normal;
        mi3.EventUp += new VelretorMenuItem.EventUpDelegate(Mi_EventUp);
        miwoffmix3.MenuItems.Add(mi3);
        SetAxisText(KIndex, i);

        // Each position control is told whether the row is linear, which is the inverse of the
        // axis's Rotary flag.
        PosMach.SetLinear(i, !AlnoTo.Measure.Axes.AxData[KIndex].Rotary);
        PosAbs.SetLinear(i, !AlnoTo.Measure.Axes.AxData[KIndex].Rotary);
        PosWoff.SetLinear(i, !AlnoTo.Measure.Axes.AxData[KIndex].Rotary);
        PosToffg.SetLinear(i, !AlnoTo.Measure.Axes.AxData[KIndex].Rotary);
        PosToffw.SetLinear(i, !AlnoTo.Measure.Axes.AxData[KIndex].Rotary);
      }
      // bDiam is re-derived only after the first pass, and the second pass then uses it when
      // SetAxisDiam runs for each row.
      GetAxisDiamIs();
      bool winch = ((AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex,
                                                  6] == 20) ||
                        (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex,
                                                  6] == 70));

      for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; i++)
      {
        KIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, ChannelIndex);

        {
          AddnewControl(i);

          SetAxisStatus(KIndex, i);
          SetAxisDiam(KIndex, i);
          SetAxisTextUnit(KIndex, i);
          SetAxisText(KIndex, i);
          // This is the same digit rule as RtInterface_EventGCode, so a fresh init and a later
          // G-code change give the same precision.
          if (!AlnoTo.Measure.Axes.AxData[KIndex].Rotary && winch)
            SetLengthFrac(i, Params.ChIncrement[ChannelIndex] + 1);
          else
            SetLengthFrac(i, Params.ChIncrement[ChannelIndex]);
        }
      }
      if (winch)
      {
        posRGeo.LengthFrac = Params.ChIncrement[ChannelIndex] + 1;
        posRWear.LengthFrac = Params.ChIncrement[ChannelIndex] + 1;
        posRGeo.TextUnit = TelmeDor.CommonText.TextUnitInch;
        posRWear.TextUnit = TelmeDor.CommonText.TextUnitInch;
      }
      else
      {
        posRGeo.LengthFrac = Params.ChIncrement[ChannelIndex];
        posRWear.LengthFrac = Params.ChIncrement[ChannelIndex];
        posRGeo.TextUnit = TelmeDor.CommonText.TextUnitMm;
        posRWear.TextUnit = TelmeDor.CommonText.TextUnitMm;
      }
    }//RtInterface_EventRTInit


  
  }//class FWoff
}//namespace CynoNex
