/*
 * Exports the current channel's turning tool-offset table to a text file chosen through a save
 * dialog. ExportAll proposes a name built from the channel, the table name and the current date,
 * and refuses to overwrite an existing file while NCAccessProtect[0] is set. It then writes header
 * lines and a G20/G21 unit line, followed by one block for each offset that has a global number.
 * Each block holds axis geometry, wear, radius and Q for the first table, the comment, and
 * solid-tool and holder data. Offsets are addressed the same two ways as in the grid: by channel
 * and local index under NewSaveToFram, otherwise by global number. Any exception closes the writer
 * and is reported both as a message and in a message box.
 */
namespace CynoNex
{
  using System;
  using System.IO;
  using System.Windows.Forms;
  using AlnoTo;
  using AlnoTo.Measure;
  using TelmeDor;
  using MiriRel;

  public partial class FToffTurnTable : OffsetTableBase
  {

    /// <summary>
    /// The dialog's Filter and FileName are set here and stay set on the caller's object; nothing
    /// is written unless the dialog returns OK.
    /// </summary>
    public override void ExportAll(ref CalraDor.FileDialogSaveNew velretorSaveFileDialog)
    {
      TextWriter writer = null;
      try
      {
        velretorSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterVelretor;

        string file = string.Empty;
        // Multi-channel machines get a one-based channel prefix, e.g. index 0 gives Ch1_.
        if (MultiChannel)
        {
          file = "Ch" + (this.ChannelIndex + 1) + "_";
        }

        // The date text is made usable in a file name: a trailing dot is dropped, and the
        // remaining dots and slashes become underscores, so a pattern like dd.MM.yyyy. turns into
        // dd_MM_yyyy.
        string tim = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
        if (tim[tim.Length - 1] == '.')
        {
          tim = tim.Remove(tim.Length - 1, 1);
        }
        
        tim = tim.Replace('.', '_');
        tim = tim.Replace('/', '_');

        if (!this.FirstTable)
        {
          file += COffset_Language.Tool_offset_Turn_tableB + "_" + tim;
        }
        else
        {
          file += COffset_Language.Tool_offset_Turn_tableA + "_" + tim;
        }

        // Spaces from the localized table name become underscores as well.
        file = file.Replace(' ', '_');

        velretorSaveFileDialog.FileName = file + ".velretor";
        if (velretorSaveFileDialog.ShowDialog() == DialogResult.OK)
        {
          bool fileAlreadyExisted = new FileInfo(velretorSaveFileDialog.FileName).Exists;
          
          // An existing file is not overwritten while NCAccessProtect[0] is set; the user gets a
          // message and the method returns before any writer is opened.
          if (fileAlreadyExisted && AlnoTo.Common.State.NCAccessProtect[0])
          {
            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR + " - felülírás");
            return;
          }

          // append false truncates a file that already exists.
          writer = new StreamWriter(velretorSaveFileDialog.FileName, false, Config.EncodingDefault, 512);
          // count is the number of offsets of this channel; each k from 0 to count - 1 is written
          // with the one-based number k + 1 in its tags.
          int count = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];
          string data = string.Empty;
          string format = string.Empty;
          double offsetValue = 0;
          double mul = 1;
          int index;

          // ch and nI address the solid-tool and holder reads: the channel and local k with
          // NewSaveToFram, otherwise -1 and the global number.
          int ch = -1;
          int nI = 0;
          int axU;
          int ret = 0;
          int lout23Type = 0;
          if (Config.NewSaveToFram)
          {
            ch = this.ChannelIndex;
          }

          AlnoTo.Direct.Channel.ToolSolid.eToolSolidType lperToolType = (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)0;
          AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir loutToolDir = (AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir)0;
          double loutCutLength = 0;
          double loutCutWidth = 0;
          double loutThickness = 0;
          double loutAngleSideA = 0;
          double loutAngleSideB = 0;
          double loutSpare = 0;
          double loutExtraLOutToolDir = 0;
          double loutExtraWOutToolDir = 0;
          string sInvalid = string.Empty;

          // Number of axis slots written per offset, used as the X, Y, Z index n.
          const int WEIGHT_AROUND = 3;

          // The header comment lines carry the channel, the table name with the date text, the
          // common value for table 1 or 2, and the file version.
          data = "(Ch" + (this.ChannelIndex + 1) + " ";
          if (!this.FirstTable)
          {
            data += COffset_Language.Tool_offset_Turn_tableB + "  " + tim;
          }
          else
          {
            data += COffset_Language.Tool_offset_Turn_tableA + "  " + tim;
          }

          data += ")";
          writer.WriteLine(data);

          data = "(CommonL";
          if (this.FirstTable)
          {
            data += "1";
          }
          else
          {
            data += "2";
          }

          data += " = " + COffsetInterface.ToolOffsetCommonT + ")";
          writer.WriteLine(data);

          writer.WriteLine("(Version 1.1)");
          // G20 is written for an inch channel and G21 otherwise.
          data = "G21";
          if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Inch)
          {
            data = "G20";
          }

          writer.WriteLine(data);
          string TEXT26 = string.Empty;

          int indexG;
          for (int k = 0; k < count; k++)
          {
            indexG = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, k, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
            if (Config.NewSaveToFram)
            {
              nI = k;
            }
            else
            {
              nI = indexG;
            }

            // Offsets without a global number are skipped entirely, including their comment and
            // tool lines.
            if (indexG > -1)
            {
              for (int n = 0; n < WEIGHT_AROUND; n++)
              {
                axU = COffsetInterface.TurnBaseAxisGlobal[this.ChannelIndex][n];
                // Decimals are the channel increment plus one, or plus two for a non-rotary axis
                // when modal group 6 reads 20 or 70; e.g. ChIncrement 3 gives F4, or F5 in that
                // case.
                if ((axU > -1) && !Axes.AxData[axU].Rotary)
                {
                  if ((AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 20) || (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 70))
                  {
                    index = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 2;
                  }
                  else
                  {
                    index = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1;
                  }
                }
                else
                {
                  index = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1;
                }

                if (axU > -1)
                {
                  mul = 1;
                  TEXT26 = string.Empty;
                  // Diameter axes are written doubled and tagged (D), e.g. a stored 5.0 with F4
                  // becomes 10.0000(D).
                  if (Axes.AxData[axU].Diam)
                  {
                    mul = 2;
                    TEXT26 = "(D)";
                  }

                  format = "{0:F" + index + "}";

                  string axis = "X";
                  if (n == 1)
                  {
                    axis = "Y";
                  }

                  if (n == 2)
                  {
                    axis = "Z";
                  }

                  // A line reads #_OFSXG[1] = followed by a space and the value, so two spaces
                  // separate the = from the number.
                  data = "#_OFS" + axis + "G[" + (k + 1) + "] = ";
                  if (Config.NewSaveToFram)
                  {
                    offsetValue = COffsetInterface.ToolOffsetTurn.Geom[this.ChannelIndex, k, n, this.FirstTable];
                  }
                  else
                  {
                    offsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, indexG, n, this.FirstTable];
                  }

                  data += " " + string.Format(format, offsetValue * mul).Replace(",", ".") + TEXT26;
                  writer.WriteLine(data);

                  // Wear lines exist only for the first table.
                  if (this.FirstTable)
                  {
                    data = "#_OFS" + axis + "W[" + (k + 1) + "] = ";
                    if (Config.NewSaveToFram)
                    {
                      offsetValue = COffsetInterface.ToolOffsetTurn.Wear[this.ChannelIndex, k, n, this.FirstTable];
                    }
                    else
                    {
                      offsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, indexG, n, this.FirstTable];
                    }

                    data += " " + string.Format(format, offsetValue * mul).Replace(",", ".") + TEXT26;
                    writer.WriteLine(data);
                  }
                }
              }

              // Radius geometry, radius wear and Q (tagged T) are written only for the first
              // table, all with the format chosen here, so a Q of 3 with F4 appears as 3.0000.
              if (this.FirstTable)
              {
                if ((AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 20) || (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 70))
                {
                  index = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 2;
                }
                else
                {
                  index = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1;
                }

                format = "{0:F" + index + "}";

                data = "#_OFSRG[" + (k + 1) + "] = ";
                if (Config.NewSaveToFram)
                {
                  offsetValue = COffsetInterface.ToolOffsetTurn.RGeom[this.ChannelIndex, k, this.FirstTable];
                }
                else
                {
                  offsetValue = COffsetInterface.ToolOffsetTurn.RGeom[-1, indexG, this.FirstTable];
                }

                data += " " + string.Format(format, offsetValue).Replace(",", ".");
                writer.WriteLine(data);

                data = "#_OFSRW[" + (k + 1) + "] = ";
                if (Config.NewSaveToFram)
                {
                  offsetValue = COffsetInterface.ToolOffsetTurn.RWear[this.ChannelIndex, k, this.FirstTable];
                }
                else
                {
                  offsetValue = COffsetInterface.ToolOffsetTurn.RWear[-1, indexG, this.FirstTable];
                }

                data += " " + string.Format(format, offsetValue).Replace(",", ".");
                writer.WriteLine(data);

                data = "#_OFST[" + (k + 1) + "] = ";
                if (Config.NewSaveToFram)
                {
                  offsetValue = COffsetInterface.ToolOffsetTurn.QValue[this.ChannelIndex, k, this.FirstTable];
                }
                else
                {
                  offsetValue = COffsetInterface.ToolOffsetTurn.QValue[-1, indexG, this.FirstTable];
                }

                data += " " + string.Format(format, offsetValue).Replace(",", ".");
                writer.WriteLine(data);
              }

              // The comment goes inside parentheses directly after the =, without a space.
              data = "(COMMENT[#_OFS" + (k + 1) + "] =";
              if (Config.NewSaveToFram)
              {
                data += COffsetInterface.ToolOffsetTurn.Comment[this.ChannelIndex, k, this.FirstTable] + ")";
              }
              else
              {
                data += COffsetInterface.ToolOffsetTurn.Comment[-1, indexG, this.FirstTable] + ")";
              }

              writer.WriteLine(data);

              // The tool lines below reuse the last format set above: the radius format for the
              // first table, or the last axis format for the second. A failed read is reported as
              // message 902 and marks each tool line with the prefix ---.
              ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetAllData(ch, nI, ref lperToolType, ref loutToolDir, ref lout23Type, ref loutThickness, ref loutSpare, ref loutAngleSideA, ref loutCutWidth, ref loutCutLength, ref loutExtraLOutToolDir, ref loutExtraWOutToolDir, ref loutAngleSideB);
              if (0 != ret)
              {
                CMessages.SetMsgFromCSharp(0, (int)NcMessageGroup.Protections, 902, 0, 0, 0, 0.0d, "Offsetindex All3D I:" + nI + " ch:" + ch + " ret" + ret);
                sInvalid = "--- ";
              }
              else
              {
                sInvalid = string.Empty;
              }

              data = "(TOOLTYPE[" + (k + 1) + "] = ";
              data = data + sInvalid + (int)lperToolType + ")";
              writer.WriteLine(data);

              data = "(TOOLSUBTYPE[" + (k + 1) + "] = ";
              data = data + sInvalid + lout23Type + ")";
              writer.WriteLine(data);

              data = "(TOOLDIR[" + (k + 1) + "] = ";
              data = data + sInvalid + (int)loutToolDir + ")";
              writer.WriteLine(data);

              data = "(TOOLCUTL[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutCutLength).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(TOOLCUTW[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutCutWidth).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(TOOLTHICK[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutThickness).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(TOOLANGLE[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutAngleSideA).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(TOOLANGLEB[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutAngleSideB).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(TOOLEXTRAC[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutExtraLOutToolDir).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(TOOLEXTRAD[" + (k + 1) + "] = ";
              data = data + sInvalid + string.Format(format, loutExtraWOutToolDir).Replace(",", ".") + ")";
              writer.WriteLine(data);

              AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder ret_HolderType = (AlnoTo.Direct.Channel.ToolHolderLathe.eToolHolder)0;

              double retHolderHeight = 0;
              double retHolderLength = 0;
              double retHolderWidthShaft = 0;
              double retHolderLengthArbor = 0;
              double retHolderWidthArbor = 0;
              double retHolderLengthChamfer = 0;
              double retHolderWidthChamfer = 0;
              double retHolderAngle = 0;
              double retHolderLengthOver = 0;
              double retHolderWidthOver = 0;

              // A failed holder read is reported as message 902 in the same way and marks the
              // HOLDERTYPE line with ---.
              ret = AlnoTo.Direct.Channel.ToolHolderLathe.GetAllData(ch, nI, ref ret_HolderType, ref retHolderHeight, ref retHolderLength, ref retHolderWidthShaft, ref retHolderLengthArbor, ref retHolderWidthArbor, ref retHolderLengthChamfer, ref retHolderWidthChamfer, ref retHolderAngle, ref retHolderLengthOver, ref retHolderWidthOver);
              if (0 != ret)
              {
                CMessages.SetMsgFromCSharp(0, (int)NcMessageGroup.Protections, 902, 0, 0, 0, 0.0d, "Offsetindex Holder3D I:" + nI + " ch:" + ch + " ret" + ret);
                sInvalid = "--- ";
              }
              else
              {
                sInvalid = string.Empty;
              }

              data = "(HOLDERTYPE[" + (k + 1) + "] = ";
              data = data + sInvalid + (int)ret_HolderType + ")";
              writer.WriteLine(data);

              data = "(HOLDERHEIGHT[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderHeight).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERLENGTH[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderLength).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERWIDTHSHAFT[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderWidthShaft).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERLENGTHARBOR[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderLengthArbor).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERWIDTHARBOR[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderWidthArbor).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERLENGTHCHAMFER[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderLengthChamfer).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERWIDTHCHAMFER[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderWidthChamfer).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERANGLE[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderAngle).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERLENGTHOVER[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderLengthOver).Replace(",", ".") + ")";
              writer.WriteLine(data);

              data = "(HOLDERWIDTHOVER[" + (k + 1) + "] = ";
              data = data + string.Format(format, retHolderWidthOver).Replace(",", ".") + ")";
              writer.WriteLine(data);
            }
          }

          // The file is closed before the modified-file event fires; the event is told whether the
          // file existed before.
          writer.Close();
          VELRETOREventClass.EventFileModifiedFire(velretorSaveFileDialog.FileName, fileAlreadyExisted);

          string TEXT52 = COffset_Language.WindowCommonExp + " -> '" + velretorSaveFileDialog.FileName + "'";
          // The export is logged with message 123 and write access for the first table, or message
          // 136 and NC access for the second, both with the one-based channel.
          if (this.FirstTable)
          {
            CMessages.SetMsgFromCSharp(0, (int)NcMessageGroup.Protections, 123, (int)NCAccess.NC_ACCESS_WRITE, 1 + this.ChannelIndex, 0, 0.0d, TEXT52);
          }
          else
          {
            CMessages.SetMsgFromCSharp(0, (int)NcMessageGroup.Protections, 136, (int)NCAccess.NC_ACCESS_NC, 1 + this.ChannelIndex, 0, 0.0d, TEXT52);
          }
        }
      }
      catch (Exception exc)
      {
        // On failure the writer is closed again, and any error from closing is ignored so that the
        // original exception can still be reported.
        try
        {
          if (writer != null)
          {
            writer.Close();
          }
        }
        catch
        {
        }

        // The report joins the GetMemoryException text with the stack trace; a failure while
        // showing the box is swallowed.
        string output = Config.GetMemoryException(exc);
        output += " - " + exc.StackTrace;
        
        CMessages.SetMsgFromCSharp(0, (int)NcMessageGroup.Protections, 902, 11, 0, 0, 0.0d, output);

        try
        {
          VELRETORMessageBox.Show(null, output);
        }
        catch
        {
        }
      }
    }  // end ExportAll
    
  }  // end class
} // end namespace
