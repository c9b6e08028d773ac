using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo;
using AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using CalvoLio;
using GalveNia;
using CalraDor;

namespace CynoNex
{
  using System.Windows.Forms;
  using System.ComponentModel;
  using System;
  using System.Drawing;

  /// <summary>
  ///   POS control.
  /// </summary>
  public partial class FPos : TouchForm
  {
    /// <summary>
    ///   Handles the EventTextBoxEnter event of the PosAbs control.
    /// </summary>
    /// <param name="LocalAxisIndex">Index of the local axis.</param>
    /// <param name="ValueSet">The value set.</param>
    /// <param name="strValSet">The string set.</param>
    /// <param name="e">The <see cref="CancelEventArgs" /> instance containing the event data.</param>
    private void PosAbs_EventTextBoxEnter(int LocalAxisIndex, double ValueSet, string strValSet, CancelEventArgs e)
    {
      if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Robot)
      {
        e.Cancel = true;
        return;
      }

      if (strValSet == null)
      {
        strValSet = "";
      }

      if (IntPostype[IntPosValue][2])
      {
        SetRelPosition(LocalAxisIndex, ValueSet);
        return;
      }

      try
      {
        int i; // global axis number of local axis number to set in
        int i0; // global axis number of world axis
        string strWoffName; // World offset name
        string strAxisMessageText = ""; // Prefix message "POS. "
        string strRot = ""; // Message string for wpc rotation
        string strLine3 = ""; // 3rd line of message i channel 0
        string strLine4 = ""; // 4th line of message i channel 0

        if (LocalAxisIndex == 100 || LocalAxisIndex == 101)
        {
          // AutoPilot|WorkPiece tool length compensation
          if (!CUser.GetPermissions(this, 2))
          {
            return;
          }

          if (AlnoTo.Common.State.NCAccessProtect[10])
          {
            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc10_PAR);
            return;
          }

          uint iPara = 3207;
          if (LocalAxisIndex == 101)
          {
            iPara = 3211;
          }

          // Parameter-change
          softkeyForm?.SetParamsValue(iPara, ChannelIndex + 1, ValueSet.ToString().Replace(",", "."));
          return;
        }

        // normal axes:
        i = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, ChannelIndex);

        if (i < 0)
        {
          return;
        }

        // world axis index
        i0 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(LocalAxisIndex, ChannelIndex);
        strWoffName = "xx";
        if (i0 > -1)
        {
          strWoffName = Params.Axis[i0].DispName1;
        }

        // message box if Validation bit or Mlocked memory or mechanical lock is set in current channel
        if (AlnoTo.Channel.State.ChMemState[ChannelIndex].TEST > 0 || AlnoTo.Channel.State.ChMemState[ChannelIndex].MLOCK > 0 ||
            AlnoTo.Measure.Axes.AxData[i].Lock)
        {
          VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextError + ": " + COffset_Language.Undo_WoffEdit + "\r\n" +
                                   COffset_Language.NoValidMessState);
          return;
        }

        if (!AlnoTo.Measure.Axes.AxData[i].RefOk)
        {
          // axis not referenced

          VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextError + ": " + COffset_Language.Undo_WoffEdit + "\r\n" +
                                   COffset_Language.NoRef);
          return;
        }


        var strLine2 = "";
        // Set POS: Set world offset = Value - POS.
        // Set POS dig: set world offset = Value (WPC workpiece geometry digitizing)

        // message line 2: 'POS. used world offset +20.001'
        if (workoffsetnumber < 6)
        {
          // Gxx
          if (workoffsetnumber < 0)
          {
            // POS only
            strLine2 += COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
          }
          else
          {
            // Gxx
            strLine2 += "G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + " ";
          }
        }
        else
        {
          if (workoffsetnumber > Config.NumberOfSubWorkOffset + 5)
          {
            // G54.2Pxxx
            strLine2 += "G54.2 P" + (workoffsetnumber - Config.NumberOfSubWorkOffset - 5) + " ";
          }
          else
          {
            // G54.1Pxx
            strLine2 += "G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + " ";
          }
        }

        // message line 4: 'contains G52/G92' if any of these nullpoints is valid
        if (AlnoTo.Channel.Positions.AxPosAllData[i].NullShift != 0.0)
        {
          strLine4 += "\r\n" + string.Format(COffset_Language.SetPosWithG5292, "G52");
        }

        if (AlnoTo.Channel.Positions.AxPosAllData[i].NullSet != 0.0)
        {
          strLine4 += "\r\n" + string.Format(COffset_Language.SetPosWithG5292, "G92");
        }

        // message line 3: only for rotated axes (if dRot != 0 or the other wpc axis for round parts (headstock left/right))
        if (dRot != 0.0)
        {
          if (i == ax1 || i == ax2)
          {
            // message line 3 shows rotation angle
            var iD = 3;
            if (Params.ChIncrement.Length > ChannelIndex)
            {
              iD = Params.ChIncrement[ChannelIndex];
            }

            strRot = dRot.ToString("F" + iD).Replace(",", ".");

            strValSet += " /" + strRot + "°";


            // Line 3: Digitize on rotated workpices with right rotation angle
            strLine3 = "\r\n";
            if (dRot != 0.0 && miposWrkpc.Enabled && !miposWrkpc.Checked)
            {
              // POS on workpiece (transverse system)
              strLine3 += string.Format(COffset_Language.SetPosByRot, strRot);
              strValSet += " (" + strRot + "°)/";
            }
            else
            {
              // Digitize, but POS uses normal system. Warn user about this behaviour
              strLine3 += string.Format(COffset_Language.SetPosWithoutRot, strRot);
              strValSet += " (0°)/";
            }

            // if we didn't add global axis or nullpoint shift, as it does not matter which of the wpc position we use, add them here
            if (strLine4.Length == 0)
            {
              if (i == ax1)
              {
                if (AlnoTo.Channel.Positions.AxPosAllData[ax2].NullShift != 0.0)
                {
                  strLine4 += "\r\n" + string.Format(COffset_Language.SetPosWithG5292, "G52");
                }

                if (AlnoTo.Channel.Positions.AxPosAllData[ax2].NullSet != 0.0)
                {
                  strLine4 += "\r\n" + string.Format(COffset_Language.SetPosWithG5292, "G92");
                }
              }
              else
              {
                if (AlnoTo.Channel.Positions.AxPosAllData[ax1].NullShift != 0.0)
                {
                  strLine4 += "\r\n" + string.Format(COffset_Language.SetPosWithG5292, "G52");
                }

                if (AlnoTo.Channel.Positions.AxPosAllData[ax1].NullSet != 0.0)
                {
                  strLine4 += "\r\n" + string.Format(COffset_Language.SetPosWithG5292, "G92");
                }
              }
            }
          }
        }

        strLine3 += strLine4;

        if (VELRETORMessageBox.Show(this,
              COffset_Language.Undo_WoffEdit + ": " + strLine2 + strWoffName + " ?" + strLine3,
              COffset_Language.Sure, VELRETORMessageBoxButtons.YesNo,
              VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes)
        {
          // Permission Test
          if (AlnoTo.Common.State.NCAccessProtect[2])
          {
            VELRETORMessageBox.Show(this,
              AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
            return;
          }

          if (!CUser.GetPermissions(this, 2))
          {
            return;
          }

          double diff = 1; // Factor if axis diam/radius

          if (i > -1 && AlnoTo.Measure.Axes.AxData[i].Diam)
          {
            diff = 2;

            strValSet = "Ø" + strValSet;
          }

          var bQuestionCommonOffset = false;
          var strUnitName = ""; // Kommastelle des Offsetvalueses: Bsp inch 001.0000 mm 0001.000
          string strPosOffsetValue = "";
          string strCommonValue = "";
          var strAxisNameAdd = "";

          // Channel tpye
          int dp = Params.ChIncrement[ChannelIndex] + 1;

          double posOffsetValue = 0; // Value of world offset
          if (i > -1)
          {
            posOffsetValue = COffsetInterface.WorkOffset.Offset[-1, i];
          }

          if (i > -1 && posOffsetValue != 0)
          {
            if (AlnoTo.Measure.Axes.AxData[i].Rotary)
            {
              // Rotary Axes use degrees
              strUnitName = "°";
            }
            else
            {
              posOffsetValue = AlnoTo.Channel.Positions.InchDetCalculatorIn(posOffsetValue * diff, ChannelIndex, !AlnoTo.Measure.Axes.AxData[i].Rotary); // for linear axes apply machine unit of current channel
              // Linear axes use mm or inch
              if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 ||
                  AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
              {
                strUnitName = TelmeDor.CommonText.TextUnitInch; // Inch
              }
              else
              {
                strUnitName = TelmeDor.CommonText.TextUnitMm; // mm
              }
            }

            strPosOffsetValue = posOffsetValue.ToString("F" + dp).Replace(",", "."); // resulted world offset value

            strPosOffsetValue = strPosOffsetValue.TrimEnd('0');
            if (strPosOffsetValue.Length > 0)
            {
              if (strPosOffsetValue[strPosOffsetValue.Length - 1] == '.')
              {
                strPosOffsetValue = strPosOffsetValue.Remove(strPosOffsetValue.Length - 1);
              }
            }

            strCommonValue = strWoffName + "=" + strPosOffsetValue + strUnitName + " "; // world offset message
          }

          if (i == ax1 || i == ax2)
          {
            if (dRot != 0.0 && miposWrkpc.Enabled && !miposWrkpc.Checked)
            {
              var ax = ax1;
              if (i == ax1)
              {
                ax = ax2;
              }

              var i01 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(axLoc1, ChannelIndex);

              if (i == ax1)
              {
                i01 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(axLoc2, ChannelIndex);
              }

              var strWoffName1 = "xx";
              if (i01 > -1)
              {
                strWoffName1 = Params.Axis[i01].DispName1;
              }

              if (ax != i01 && ax > -1)
              {
                strWoffName1 += " (" + Params.Axis[ax].DispName1 + ")";
              }

              double diffAx = 1; // Factor of the other axis if diam/radius
              if (ax > -1 && AlnoTo.Measure.Axes.AxData[ax].Diam)
              {
                diffAx = 2;
              }

              if (ax > -1)
              {
                posOffsetValue = COffsetInterface.WorkOffset.Offset[-1, ax];
                strAxisNameAdd = "-" + strWoffName1;
              }

              if (ax > -1 && posOffsetValue != 0)
              {
                if (AlnoTo.Measure.Axes.AxData[ax].Rotary)
                {
                  // Rotatorische Achsen haben Grad
                  strUnitName = "°";
                }
                else
                {
                  posOffsetValue = AlnoTo.Channel.Positions.InchDetCalculatorIn(posOffsetValue * diffAx, ChannelIndex, !AlnoTo.Measure.Axes.AxData[ax].Rotary); // für lineare Achsen DetMach - Wert der CNC anwenden
                  // Lineare Achzen haben mm oder Inch
                  if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 ||
                      AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
                  {
                    strUnitName = TelmeDor.CommonText.TextUnitInch; // Inch
                  }
                  else
                  {
                    strUnitName = TelmeDor.CommonText.TextUnitMm; // mm
                  }
                }

                strPosOffsetValue = posOffsetValue.ToString("F" + dp).Replace(",", "."); // Dezimalstellen

                strPosOffsetValue = strPosOffsetValue.TrimEnd('0');
                if (strPosOffsetValue.Length > 0)
                {
                  if (strPosOffsetValue[strPosOffsetValue.Length - 1] == '.')
                  {
                    strPosOffsetValue = strPosOffsetValue.Remove(strPosOffsetValue.Length - 1);
                  }
                }

                strCommonValue += strWoffName1 + "=" + strPosOffsetValue + strUnitName; // World-Offset Meldung
              }
            }
          }

          if (strCommonValue.Length > 0 && workoffsetnumber >= 0)
          {
            // ask whether the common offset is to be taken into account
            string strTitle = COffset_Language.WindowWoffMesw.Replace("!", "") + " " + strWoffName + strAxisNameAdd;
            VELRETORDialogResult result = VELRETORMessageBox.Show(this,
              COffset_Language.UseCommonOrNot + "\r\n" + strCommonValue, strTitle, VELRETORMessageBoxButtons.YesNo,
              VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);

            if (result == VELRETORDialogResult.Cancel)
            {
              return;
            }

            if (result == VELRETORDialogResult.No)
            {
              bQuestionCommonOffset = true;
            }
          }


          // Immer vor dem Berechnen des WOFF-Offset die Speicher-Position ins Log Buffer tun!
          AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);

          COffset.WoffUndoVal undoVal = new COffset.WoffUndoVal();

          // Gets value of table position, if workpiece-digitizing,
          // ValueSet becomes assigned a corrected value in the following query
          double machinePosition = ValueSet;
          double posMachine; // machine position without dynamic tool offsets

          // Achszahl Maschinenkoordinate = berechnen mit Hilfe der Ist-Position der Maschinenknoten und der Transformationsmatrizen
          double machAxPos = AlnoTo.Channel.Positions.AxPosAllData[i].Machine_ActPos; // Achsenposition in Maschinenkoordinaten

          sbyte axLoc = 0;
          if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
          {
            // get correct Maschinen-Koordinate
            machAxPos = COffset.GetMachPosWithSlant(ChannelIndex, i, ref axLoc);
          }

          if (axLoc > 0)
          {
            var strAx = "";
            if (axLoc > 2)
            {
              // plus sign needed
              strAx = "+";
              axLoc -= 2;
            }

            strValSet += " /Slant " + axLoc + strAx + "/";
          }

          posMachine = machAxPos -
                       AlnoTo.Channel.Positions.AxPosAllData[i]
                         .DynLengthCorr; // subtract dynamic tool offsets (DynLengthCorr) = Maschinenkoordinate

          double tableAxPos = machAxPos - posMachine; // wird für den Tisch benötigt -> machine

          double nullShift = AlnoTo.Channel.Positions.AxPosAllData[i].NullShift +
                             AlnoTo.Channel.Positions.AxPosAllData[i].NullSet;

          nullShift = AlnoTo.Channel.Positions.InchDetCalculatorIn(nullShift, ChannelIndex, !AlnoTo.Measure.Axes.AxData[i].Rotary);
          tableAxPos += nullShift; // abzüglich G52/G92-Wert

          double posBefRkt = 0;
          if (!bQuestionCommonOffset)
          {
            // Motion Position just right of the G52/G92 and the WO and Slant
            posBefRkt = COffsetInterface.WorkOffset.Offset[-1, i];
            posBefRkt = AlnoTo.Channel.Positions.InchDetCalculatorIn(posBefRkt, ChannelIndex,
              !AlnoTo.Measure.Axes.AxData[i].Rotary);
          }

          // message and global index of the other workpiece axis
          var strAxis2MessageText = "";
          var axOther = 0;
          sbyte slant = 0;

          if (i == ax1 || i == ax2)
          {
            if (dRot != 0.0 && miposWrkpc.Enabled && !miposWrkpc.Checked)
            {
              if (i == ax1)
              {
                axOther = ax2;

                double posAbsAx2 = 0;
                if (!PosAbs.GetValue(axLoc2, ref posAbsAx2))
                {
                  // Man ist im Edit-Feld und hat den Wert fehlerhaft geändert - dann nichts machen
                  return;
                }

                var i02 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(axLoc2, ChannelIndex);
                var strWoffName2 = "xx";
                if (i02 > -1)
                {
                  strWoffName2 = Params.Axis[i02].DispName1;
                }

                if (axOther != i02 && axOther > -1)
                {
                  strWoffName2 += " (" + Params.Axis[axOther].DispName1 + ")";
                }

                posAbsAx2 = AlnoTo.Channel.Positions.InchDetCalculatorOut(posAbsAx2, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax2].Rotary);

                if (AlnoTo.Measure.Axes.AxData[ax2].Diam)
                {
                  posAbsAx2 /= 2;
                }

                undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, ax2];

                double diff2 = 1; // Factor of the 2nd axis if diam/radius
                if (ax2 > -1 && AlnoTo.Measure.Axes.AxData[ax2].Diam)
                {
                  diff2 = 2;
                }
                // Wert der 2. Achse ZAws mit dynamischen WOffs berechnen
                // Gets value of table position, if workpiece-digitizing,
                // ValueSet becomes assigned a corrected value in the following query
                var pos2Machine = AlnoTo.Channel.Positions.AxPosAllData[ax2].Machine_ActPos; // Maschinenkoordinate

                if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
                {
                  // get correct Maschinen-Koordinate
                  pos2Machine = COffset.GetMachPosWithSlant(ChannelIndex, ax2, ref slant);
                }

                var pos2WithoutDyn = pos2Machine - // = Maschinenkoordinate
                                     AlnoTo.Channel.Positions.AxPosAllData[ax2].DynLengthCorr;

                var tableAxis2Pos = pos2Machine -
                                    pos2WithoutDyn; // See POSTOOL  float tischpos  = machpos - AxPosImDetMach[wkzachs].Mach_ActPos

                var nullShift2 = AlnoTo.Channel.Positions.AxPosAllData[ax2].NullShift +
                                 AlnoTo.Channel.Positions.AxPosAllData[ax2].NullSet;

                nullShift2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(nullShift2, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax2].Rotary);
                tableAxis2Pos += nullShift2;

                double posBefRkt2 = 0;
                if (!bQuestionCommonOffset)
                {
                  // Motion Position just right of the G52/G92 and the WO and Slant
                  posBefRkt2 = COffsetInterface.WorkOffset.Offset[-1, ax2];
                  posBefRkt2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(posBefRkt2, ChannelIndex,
                    !AlnoTo.Measure.Axes.AxData[ax2].Rotary);
                }

                ValueSet = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax1].Rotary);

                if (AlnoTo.Measure.Axes.AxData[ax1].Diam)
                {
                  ValueSet /= 2;
                }

                // Rotation
                // Given coordinates and rotation angle, calculate absolute coordinates
                machinePosition = ValueSet * Math.Cos(dRot / 180 * PIvalue) -
                                  posAbsAx2 * Math.Sin(dRot / 180 * PIvalue);

                posAbsAx2 = posAbsAx2 * Math.Cos(dRot / 180 * PIvalue) +
                            ValueSet * Math.Sin(dRot / 180 * PIvalue);

                if (AlnoTo.Measure.Axes.AxData[ax2].Diam)
                {
                  posAbsAx2 *= 2;
                }

                posAbsAx2 -= AlnoTo.Channel.Positions.AxPosAllData[ax2].NullShift +
                             AlnoTo.Channel.Positions.AxPosAllData[ax2].NullSet;

                if (AlnoTo.Measure.Axes.AxData[ax1].Diam)
                {
                  machinePosition *= 2;
                }

                posAbsAx2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(posAbsAx2, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax2].Rotary);
                machinePosition = AlnoTo.Channel.Positions.InchDetCalculatorIn(machinePosition, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax1].Rotary);

                COffsetInterface.WorkOffset.Offset[workoffsetnumber, ax2] =
                  AlnoTo.Channel.Positions.InchDetCalculatorOut(
                    (pos2Machine - tableAxis2Pos - posAbsAx2) / diff2 - posBefRkt2, ChannelIndex,
                    !AlnoTo.Measure.Axes.AxData[ax2].Rotary);

                var strWpcDig = "";
                if (posBefRkt2 != 0.0)
                {
                  strWpcDig = " /" + COffset_Language.Offset_common + "=" +
                              posBefRkt2.ToString().Replace(",", ".") + "/";
                }

                if (slant > 0)
                {
                  var strAx = "";
                  if (slant > 2)
                  {
                    // plus sign needed
                    strAx = "+";
                    slant -= 2;
                  }

                  strWpcDig += " /Slant " + slant + strAx + "/";
                }

                undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, ax2];
                undoVal.ChannelIndex = ChannelIndex;
                undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas +
                                  "(2.)" + strWpcDig + " POS.";
                undoVal.OffsetNumber = workoffsetnumber;
                undoVal.LocalAxisNumber = axLoc2;
                undoVal.Type = COffset.UndoType.Woffoffset;

                if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
                {
                  COffset.WoffToUndoList(undoVal);
                }

                strAxis2MessageText += "POS. ";
                strAxis2MessageText += strLine2 + "(2.)" + strWoffName2 + " =" +
                                       undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                       undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + strRot +
                                       "°)" + strWpcDig;
              }

              if (i == ax2)
              {
                axOther = ax1;

                double posAbsAx1 = 0;
                if (!PosAbs.GetValue(axLoc1, ref posAbsAx1))
                {
                  // Man ist im Edit-Feld und hat den Wert fehlerhaft geändert - dann nichts machen
                  return;
                }

                var i01 = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(axLoc1, ChannelIndex);
                var strWoffName1 = "xx";
                if (i01 > -1)
                {
                  strWoffName1 = Params.Axis[i01].DispName1;
                }

                if (axOther != i01 && axOther > -1)
                {
                  strWoffName1 += " (" + Params.Axis[axOther].DispName1 + ")";
                }

                posAbsAx1 = AlnoTo.Channel.Positions.InchDetCalculatorOut(posAbsAx1, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax1].Rotary);

                if (AlnoTo.Measure.Axes.AxData[ax1].Diam)
                {
                  posAbsAx1 /= 2;
                }

                undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, ax1];

                double diff1 = 1; // Factor of the 1st axis if diam/radius
                if (ax1 > -1 && AlnoTo.Measure.Axes.AxData[ax1].Diam)
                {
                  diff1 = 2;
                }
                // Wert der 1. Achse ZAws mit dynamischen WOffs berechnen
                // Get value plus dynamic WOffs
                // Gets value of table position, if workpiece-digitizing,
                // ValueSet becomes assigned a corrected value in the following query
                var pos1Machine = AlnoTo.Channel.Positions.AxPosAllData[ax1].Machine_ActPos; // Maschinenkoordinate

                if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
                {
                  // get correct Maschinen-Koordinate
                  pos1Machine =
                    COffset.GetMachPosWithSlant(ChannelIndex, ax1, ref slant);
                }

                var pos1WithoutDyn = pos1Machine - // = Maschinenkoordinate
                                     AlnoTo.Channel
                                       .Positions.AxPosAllData[ax1]
                                       .DynLengthCorr;

                var tableAxPos1 = pos1Machine -
                                  pos1WithoutDyn; // See POSTOOL  float tischpos  = machpos - AxPosImDetMach[wkzachs].Mach_ActPos

                var nullShift1 = AlnoTo.Channel.Positions.AxPosAllData[ax1].NullShift +
                                 AlnoTo.Channel.Positions.AxPosAllData[ax1].NullSet;

                nullShift1 = AlnoTo.Channel.Positions.InchDetCalculatorIn(nullShift1, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax1].Rotary);
                tableAxPos1 += nullShift1;

                double posBefRkt1 = 0;
                if (!bQuestionCommonOffset)
                {
                  // Motion Position just right of the G52/G92 and the WO and Slant
                  posBefRkt1 = COffsetInterface.WorkOffset.Offset[-1, ax1];
                  posBefRkt1 = AlnoTo.Channel.Positions.InchDetCalculatorIn(posBefRkt1, ChannelIndex,
                    !AlnoTo.Measure.Axes.AxData[ax1].Rotary);
                }

                ValueSet = AlnoTo.Channel.Positions.InchDetCalculatorOut(ValueSet, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax2].Rotary);

                if (AlnoTo.Measure.Axes.AxData[ax2].Diam)
                {
                  ValueSet /= 2;
                }

                // Rotation
                machinePosition = ValueSet * Math.Cos(dRot / 180 * PIvalue) +
                                  posAbsAx1 * Math.Sin(dRot / 180 * PIvalue);

                posAbsAx1 = posAbsAx1 * Math.Cos(dRot / 180 * PIvalue) -
                            ValueSet * Math.Sin(dRot / 180 * PIvalue);

                if (AlnoTo.Measure.Axes.AxData[ax1].Diam)
                {
                  posAbsAx1 *= 2;
                }

                posAbsAx1 -= AlnoTo.Channel.Positions.AxPosAllData[ax1].NullShift +
                             AlnoTo.Channel.Positions.AxPosAllData[ax1].NullSet;

                if (AlnoTo.Measure.Axes.AxData[ax2].Diam)
                {
                  machinePosition *= 2;
                }

                posAbsAx1 = AlnoTo.Channel.Positions.InchDetCalculatorIn(posAbsAx1, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax1].Rotary);
                machinePosition = AlnoTo.Channel.Positions.InchDetCalculatorIn(machinePosition, ChannelIndex,
                  !AlnoTo.Measure.Axes.AxData[ax2].Rotary);

                COffsetInterface.WorkOffset.Offset[workoffsetnumber, ax1] =
                  AlnoTo.Channel.Positions.InchDetCalculatorOut(
                    (pos1Machine - tableAxPos1 - posAbsAx1) / diff1 - posBefRkt1, ChannelIndex,
                    !AlnoTo.Measure.Axes.AxData[ax1].Rotary);

                var strWpcDig = "";
                if (posBefRkt1 != 0.0)
                {
                  strWpcDig = " /" + COffset_Language.Offset_common + "=" +
                              posBefRkt1.ToString().Replace(",", ".") + "/";
                }

                if (slant > 0)
                {
                  var strAx = "";
                  if (slant > 2)
                  {
                    // plus sign needed
                    strAx = "+";
                    slant -= 2;
                  }

                  strWpcDig += " /Slant " + slant + strAx + "/";
                }


                undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, ax1];
                undoVal.ChannelIndex = ChannelIndex;
                undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas +
                                  "(2.)" + strWpcDig + " POS.";
                undoVal.OffsetNumber = workoffsetnumber;
                undoVal.LocalAxisNumber = axLoc1;
                undoVal.Type = COffset.UndoType.Woffoffset;
                if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
                {
                  COffset.WoffToUndoList(undoVal);
                }

                strAxis2MessageText += "POS. ";
                strAxis2MessageText += strLine2 + "(2.)" + strWoffName1 + " =" +
                                       undoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                       undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" + strRot +
                                       "°)" + strWpcDig;
              }
            }
          }

          undoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, i];
          double newOffset = AlnoTo.Channel.Positions.InchDetCalculatorOut(
                               (machAxPos - tableAxPos - machinePosition) / diff - posBefRkt,
                               ChannelIndex, !AlnoTo.Measure.Axes.AxData[i].Rotary);

          if (AlnoTo.Measure.Axes.AxData[i].Rotary && newOffset != 0)
          {
            // digits after decimal
            var iD = 3;
            var fAccur = 1000.0;
            if (Params.Channel != null && Params.Channel.Length > ChannelIndex)
            {
              iD = Params.Channel[ChannelIndex].Increment;
            }

            fAccur = Math.Pow(10, iD);

            // find circulated transformation of rotary axis
            var axCirc = AlnoTo.Measure.Axes.AxData[i].CircVal;

            // is COMPARAM value valid?
            if (axCirc > 0)
            {
              // yes, modulo axCirc
              newOffset %= axCirc;
              if (newOffset < -1)
              {
                newOffset += axCirc;
              }

              if (axCirc > 1)
              {
                if (newOffset > axCirc - 1)
                {
                  // slightly more than modulo
                  newOffset -= axCirc;
                }
              }
            }

            // round rotary axes to current machine's last digit, to avoid too small values due to rounding in the GUI
            // e.g. machine has Inch, Increment=3, Decimal place should not be below 0.001°
            //      machine has Metric, Increment=4, Decimal place should not be below 0.0001°
            if (Math.Abs(newOffset) * fAccur < 0.5)
            {
              // resulted world offset is very small (close to rounding border: do not set it in)
              strValSet += " /" + newOffset.ToString().Replace(",", ".") + "/";
              newOffset = 0;
            }
          }

          COffsetInterface.WorkOffset.Offset[workoffsetnumber, i] = newOffset;

          undoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, i];
          undoVal.ChannelIndex = ChannelIndex;
          undoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas +
                            " POS.";
          undoVal.OffsetNumber = workoffsetnumber;
          undoVal.LocalAxisNumber = LocalAxisIndex;
          undoVal.Type = COffset.UndoType.Woffoffset;
          if (undoVal.OldOffsetValue != undoVal.NewOffsetValue)
          {
            COffset.WoffToUndoList(undoVal);
          }

          strPosOffsetValue = "";
          if (posBefRkt != 0.0)
          {
            strPosOffsetValue = " /" + COffset_Language.Offset_common + "=" +
                                posBefRkt.ToString().Replace(",", ".") + "/";
          }

          strAxisMessageText += "POS. ";

          if ((i != i0) && (i > -1))
          {
            strWoffName += " (" + Params.Axis[i].DispName1 + ")";
          }

          strAxisMessageText += strLine2 + strWoffName + " =" + undoVal.OldOffsetValue.ToString().Replace(",", ".") +
                                " -> " + undoVal.NewOffsetValue.ToString().Replace(",", ".") + " (" +
                                strValSet + strPosOffsetValue + ")";

          // Write log-Messages
          CMessages.SetMsgFromCSharp(0, 9, 121, i, ChannelIndex + 1, 0, 0, strAxisMessageText);

          if (strAxis2MessageText.Length > 0)
          {
            CMessages.SetMsgFromCSharp(0, 9, 121, axOther, ChannelIndex + 1, 0, 0, strAxis2MessageText);
          }

          // recalculate changed World offsets
          if (AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(ChannelIndex, true, false) != 0)
          {
            VELRETORMessageBox.Show(this,
              COffset_Language.SetWPmessage1 + "\r\n" + COffset_Language.SetWPmessage2);
          }
        }
      }
      catch (Exception exception)
      {
        var strException = Config.GetMemoryException(exception);

        CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, "Pos: " + strException);
        
        VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + strException);
      }
    }

    /// <summary>
    ///   Handles the EventFontReSize event of the PosEnd control.
    /// </summary>
    /// <param name="iFont">The i font.</param>
    /// <param name="sender">The sender.</param>
    private void PosEnd_EventFontReSize(Font iFont, object sender)
    {
      // the left bound of the textbox depends on the font
      if (miposend.Checked || miposdis.Checked)
      {
        var iLeftDist = 0;

        if (!miposdis.Checked)
        {
          iLeftDist = PosEnd.Width - PosEnd.TextBoxSize.Left - PosEnd.TextBoxSize.Width;
        }
        else
        {
          iLeftDist = PosRemaind.Width - PosRemaind.TextBoxSize.Left - PosRemaind.TextBoxSize.Width;
        }

        if (miposend.Checked)
        {
          PosEndText.Location = new Point(PosEnd.Left - iLeftDist, 0);
        }
      }
    }
  }
}
