/*
 * Imports a mill tool-offset table from a text file into one channel, in two phases. Reading sorts
 * NAME[n]=value lines by name into per-kind lists keyed by n-1. Bracketed header lines set the
 * source channel, version and common count, and a G2x code sets a unit factor. After the reader is
 * closed, the user confirms any channel, cell-count or common-count mismatch and may clear the
 * table. Each list is then written through ToolOffsetMill or ToolSolid, skipping groups whose
 * NCAccessProtect flag is set. A final message reports the file and whether comment and value
 * lines were found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AlnoTo.Common;
using AlnoTo.Direct.Channel;
using AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using GalveNia;
using static CynoNex.COffsetInterface;

namespace CynoNex
{
    public static partial class COffset
    {
        /// <summary>
        /// chIndex is the target channel and sendForm is the parent for prompts. Every early return
        /// happens before any table write, and it also skips the final result message.
        /// </summary>
        public static void ImportToffMillFromFile(string filename, int chIndex, CalraDor.TouchForm sendForm)
        {
            // Posts a message naming the file before any reading.
            VELRETOREventClass.EventSetMsgFromCSharpFire((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaAssistantBox, $"'{filename}'");

            // Two flags held in one number. The tens digit is cleared by the first COMMENT line
            // and the units digit by the first other NAME[n]=value line. So 11 means neither was
            // seen, 1 only comments, 10 only values and 0 both.
            int repeatError = 11;
            // The encoding is taken from a byte-order mark when one is present, and from
            // Config.EncodingDefault otherwise. The reader is closed in the finally block.
            StreamReader sr = new StreamReader(filename, Config.EncodingDefault, true, 512);
            string rLine = "";
            // An empty Version is 0.0, so TOOL entries are ignored unless a Version header of at
            // least 1.1 comes before them.
            Version Vers = new Version();
            Version Vers1_1 = new Version(1, 1);
            string s = "";
            string controllerStr = "";
            string numStr = "";
            string commentStr = "";
            bool isComment = false;
            bool isBracketLine = false;
            double Coordinate = 0;
            // Unit factor applied to length values as each line is read. Lines before a G20 or G21
            // line use the factor in force at that point.
            double GL2Mult = 1.0;
            // Highest zero-based number seen for kinds 0 to 7; the cell-count check below uses it.
            int maxIndex = -1;

            // Channel named in the file header. It defaults to the target, so a file without a
            // header raises no mismatch prompt.
            int chIndex1 = chIndex;
            // Common count named in the file, defaulting to the current one for the same reason.
            int commonMill = ToolOffsetCommonM;

            int firstIndex = 0;
            int firstSearchIndex = 0;
            int index = 0;
            int searchIndex = 0;

            // Each list gathers one kind of entry in file order. Nothing is written until the
            // whole file is read and every prompt is answered Yes.
            List<ItemOffsetCorComment> cCom = new List<ItemOffsetCorComment>();
            List<ItemOffsetCorValue> rcG = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> rcW = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> rdG = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> rdW = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> rzPrez = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> rcGcor = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> rcWcor = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> mToolType = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> mToolCutLen = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> mToolNumberOfEdges = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> mToolDrillAngle = new List<ItemOffsetCorValue>();
            List<ItemOffsetCorValue> mToolShankDiameter = new List<ItemOffsetCorValue>();

            try
            {
            while (!sr.EndOfStream)
            {
                rLine = sr.ReadLine();
                isBracketLine = false;
                // Only lines starting with '(' can carry the channel, version, common-count and
                // TOOL entries. The outer brackets are stripped first.
                if (rLine.IndexOf("(") == 0)
                {
                    isBracketLine = true;
                    rLine = rLine.Substring(1);
                    if (rLine.LastIndexOf(")") == rLine.Length - 1)
                    {
                        rLine = rLine.Substring(0, rLine.Length - 1);
                    }

                    // At most two characters after Ch are taken, and the second only if it is a
                    // digit: Ch3 Mill gives 3 and Ch12 gives 12. A number in 1..NumberOfChannels
                    // becomes zero-based. Any other number closes the file, shows an error and
                    // ends the import. A non-number falls back to the target channel.
                    if (rLine.IndexOf("Ch") == 0)
                    {
                        s = rLine.Substring(2);
                        if (s.Length > 2)
                        {
                            s = s.Substring(0, 2);
                        }

                        if (s.Length > 1)
                        {
                            if ((s[1] < '0') || (s[1] > '9'))
                            {
                                s = s.Substring(0, 1);
                            }
                        }

                        try
                        {
                            chIndex1 = Convert.ToInt32(s);
                            if ((chIndex1 > 0) && (chIndex1 <= AlnoTo.Direct.Config.NumberOfChannels))
                                chIndex1--;
                            else
                            {
                                sr.Close();
                                VELRETORMessageBox.Show(sendForm,
                                    (TelmeDor.CommonText.TextAskValueNotCorrect + "\r\n" + TelmeDor.CommonText.TextChannelIndex) + " CH" +
                                    chIndex1 + " <> (CH1 -> " + AlnoTo.Direct.Config.NumberOfChannels + ")", null);
                                return;
                            }
                        }
                        catch
                        {
                            chIndex1 = chIndex;
                        }
                    }

                    // The text after Version is cut at the first ')' and parsed. The result gates
                    // the TOOL entries.
                    if (rLine.IndexOf("Version") == 0)
                    {
                        s = rLine.Substring(7);
                        firstSearchIndex = s.IndexOf(")");
                        if (firstSearchIndex > -1)
                        {
                            s = s.Substring(0, firstSearchIndex);
                        }

                        Vers = ParseFileVersion(s);
                    }

                    // For CommonM=value, spaces are removed and the value is cut at '('. A parse
                    // failure sets -1, which then goes into the common-count comparison.
                    firstSearchIndex = rLine.IndexOf("CommonM");
                    if (firstSearchIndex != -1)
                    {
                        s = rLine.Substring(firstSearchIndex + 7);
                        firstSearchIndex = s.IndexOf("=");
                        if (firstSearchIndex != -1)
                        {
                            s = s.Substring(firstSearchIndex + 1);
                            s = s.Replace(" ", "");
                            firstSearchIndex = s.IndexOf("(");
                            if (firstSearchIndex != -1)
                            {
                                s = s.Substring(0, firstSearchIndex);
                            }

                            try
                            {
                                commonMill = Convert.ToInt32(s);
                            }
                            catch
                            {
                                commonMill = -1;
                            }
                        }
                    }
                }

                // Up to two characters after the first G2 on the line are taken. A single
                // character is kept, and so is the first of two when the second is neither a digit
                // nor '.'. Codes such as G205 or G2.5 are therefore ignored. A 0 sets 25.4 when
                // the target channel is not in inch mode, and a 1 sets 1/25.4 when it is;
                // otherwise either sets 1.0. Example: G20 on a metric channel turns a file value
                // of 1.5 into 38.1.
                firstSearchIndex = rLine.IndexOf("G2");
                if (firstSearchIndex != -1)
                {
                    string unitCode = rLine.Substring(firstSearchIndex + 2);
                    if (unitCode.Length > 2)
                    {
                        unitCode = unitCode.Substring(0, 2);
                    }

                    if (unitCode.Length > 1)
                    {
                        if (((unitCode[1] < '0') || (unitCode[1] > '9')) && (unitCode[1] != '.'))
                        {
                            unitCode = unitCode.Substring(0, 1);
                        }
                        else
                        {
                            unitCode = "";
                        }
                    }

                    if (unitCode.Length > 0)
                    {
                        if (unitCode[0] == '0')
                        {
                            if (!Params.Channel[chIndex].Inch)
                                GL2Mult = 25.4;
                            else
                                GL2Mult = 1.0;
                        }

                        if (unitCode[0] == '1')
                        {
                            if (Params.Channel[chIndex].Inch)
                                GL2Mult = 1.0 / 25.4;
                            else
                                GL2Mult = 1.0;
                        }
                    }
                }

                // A kind of -1 marks a line that adds nothing to any list.
                index = -1;
                searchIndex = -1;
                // Splits the line at the first '='. The name part loses its spaces and rLine keeps
                // the value. A line without '=', or without '[' in its name, is skipped.
                firstSearchIndex = rLine.IndexOf("=");
                if (firstSearchIndex != -1)
                {
                    s = rLine.Substring(0, firstSearchIndex);
                    rLine = rLine.Substring(firstSearchIndex + 1);
                    s = s.Replace(" ", "");
                    firstSearchIndex = s.IndexOf("[");
                    if (firstSearchIndex != -1)
                    {
                        numStr = s.Substring(0, firstSearchIndex);
                        if (numStr == "COMMENT")
                        {
                            isComment = true;
                        }
                        else
                        {
                            isComment = false;
                        }

                        // TOOL names count only in bracket lines of version 1.1 or later: TOOLTYPE
                        // 8, TOOLCUTL 9, TOOLEDGE 10, TOOLANGLE 11, TOOLSHANK 12. Their prefix
                        // matches neither #_OFS nor #_COR below, so the kind set here survives.
                        if (!isComment & isBracketLine && (numStr.Length > 4) && (numStr.Substring(0, 4) == "TOOL") && (Vers >= Vers1_1))
                        {
                            if (numStr == "TOOLTYPE")
                                searchIndex = 8;
                            else
                            {
                                if (numStr == "TOOLCUTL")
                                    searchIndex = 9;
                                else
                                {
                                    if (numStr == "TOOLEDGE")
                                        searchIndex = 10;
                                    else
                                    {
                                        if (numStr == "TOOLANGLE")
                                            searchIndex = 11;
                                        else
                                        {
                                            if (numStr == "TOOLSHANK")
                                                searchIndex = 12;
                                        }
                                    }
                                }
                            }
                        }

                        // A COMMENT line names its offset as COMMENT[#_OFS n], which gives the
                        // zero-based n-1. Other bracket contents leave firstIndex at -1. The digit
                        // suffix left in numStr matches no kind below, and the comment kind is set
                        // afterwards.
                        if (isComment)
                        {
                            numStr = s.Substring(firstSearchIndex + 1);
                            numStr = numStr.Replace("]", "");
                            if ((numStr.Length > 5) && (numStr.Substring(0, 5) == "#_OFS"))
                            {
                                try
                                {
                                    firstIndex = Convert.ToInt32(numStr.Substring(5)) - 1;
                                    index = CalGlobalToolOffsetNumber(chIndex, firstIndex, Params.FormTypeEnum.Mill);
                                }
                                catch
                                {
                                    firstIndex = -1;
                                    index = -1;
                                }
                            }
                            else
                            {
                                firstIndex = -1;
                            }
                        }
                        else
                        {
                            // Other names carry a plain number in brackets, so #_OFSDW[5] gives
                            // firstIndex 4. A non-number gives -1.
                            commentStr = s.Substring(firstSearchIndex + 1);
                            commentStr = commentStr.Replace("]", "");
                            try
                            {
                                firstIndex = Convert.ToInt32(commentStr) - 1;
                                index = CalGlobalToolOffsetNumber(chIndex, firstIndex, Params.FormTypeEnum.Mill);
                            }
                            catch
                            {
                                index = -1;
                                firstIndex = -1;
                            }
                        }

                        // The name prefix picks the kind. For #_OFS, no suffix, G or HG gives 0
                        // (LGeom); W or HW gives 1 (LWear); DG gives 2 (RGeom); DW gives 3
                        // (RWear); T gives 4 (QValue). For #_COR, R_G gives 6 (nose radius) and
                        // R_W gives 7 (nose-radius wear). Other names keep the kind set above.
                        controllerStr = "";
                        if (numStr.Length > 4)
                        {
                            controllerStr = numStr.Substring(0, 5);
                        }

                        if (controllerStr == "#_OFS")
                        {
                            controllerStr = numStr.Substring(5, numStr.Length - 5);
                            if ((controllerStr == "") || (controllerStr == "G") || (controllerStr == "HG"))
                            {
                                searchIndex = 0;
                            }
                            else if ((controllerStr == "W") || (controllerStr == "HW"))
                            {
                                searchIndex = 1;
                            }
                            else if (controllerStr == "DG")
                            {
                                searchIndex = 2;
                            }
                            else if (controllerStr == "DW")
                            {
                                searchIndex = 3;
                            }
                            else if (controllerStr == "T")
                            {
                                searchIndex = 4;
                            }
                        }
                        else if (controllerStr == "#_COR")
                        {
                            controllerStr = numStr.Substring(5, numStr.Length - 5);
                            if ((controllerStr == "R_G"))
                            {
                                searchIndex = 6;
                            }
                            else if (controllerStr == "R_W")
                            {
                                searchIndex = 7;
                            }
                        }

                        // A comment keeps the raw text after '=' as kind 5, spaces and brackets
                        // included.
                        if (isComment)
                        {
                            commentStr = rLine;
                            searchIndex = 5;
                        }
                        else
                        {
                            try
                            {
                                // The value is cut at the first '(' or '*' and then stripped of
                                // spaces and ')'.
                                if (rLine.IndexOf("(") != -1)
                                {
                                    rLine = rLine.Substring(0, rLine.IndexOf("("));
                                }

                                if (rLine.IndexOf("*") != -1)
                                {
                                    rLine = rLine.Substring(0, rLine.IndexOf("*"));
                                }

                                rLine = rLine.Replace(" ", "");
                                rLine = rLine.Replace(")", "");
                                // A value starting with -- that is longer than two characters, or
                                // one that fails to parse, still adds an entry. That entry gets
                                // number -2 and value 0.
                                if ((rLine.Length > 2) && (rLine.Substring(0, 2) == "--"))
                                {
                                    index = -20;
                                    firstIndex = -2;
                                    Coordinate = 0;
                                }
                                else
                                {
                                    rLine = rLine.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    rLine = rLine.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                                    Coordinate = Convert.ToDouble(rLine);
                                }
                            }
                            catch
                            {
                                index = -20;
                                firstIndex = -2;
                                Coordinate = 0;
                            }
                        }

                        // Clears the repeatError digits on first sight. Any bracketed name that is
                        // not a comment counts as a value line, even when its kind is unknown.
                        if (repeatError > 0)
                        {
                            if (searchIndex == 5)
                            {
                                if (repeatError >= 10)
                                {
                                    repeatError -= 10;
                                }
                            }
                            else
                            {
                                if (repeatError % 2 == 1)
                                {
                                    repeatError--;
                                }
                            }
                        }

                        // TOOL kinds (8 and up) and lines of unknown kind do not raise maxIndex.
                        if ((searchIndex < 8) && (searchIndex >= 0) && (maxIndex < firstIndex))
                        {
                            maxIndex = firstIndex;
                        }

                        // Length kinds are multiplied by GL2Mult. Kinds 4, 8 and 10 also keep the
                        // value truncated to int in axisOrPlane, so 2.7 becomes 2.
                        switch (searchIndex)
                        {
                            case 0:
                                {
                                    rcG.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 1:
                                {
                                    rcW.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 2:
                                {
                                    rdG.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 3:
                                {
                                    rdW.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 4:
                                {
                                    rzPrez.Add(new ItemOffsetCorValue(firstIndex, (int)Coordinate, Coordinate));
                                    break;
                                }

                            case 5:
                                {
                                    cCom.Add(new ItemOffsetCorComment(firstIndex, rLine));
                                    break;
                                }

                            case 6:
                                {
                                    rcGcor.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 7:
                                {
                                    rcWcor.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 8:
                                {
                                    mToolType.Add(new ItemOffsetCorValue(firstIndex, (int)Coordinate, Coordinate));
                                    break;
                                }

                            case 9:
                                {
                                    mToolCutLen.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }

                            case 10:
                                {
                                    mToolNumberOfEdges.Add(new ItemOffsetCorValue(firstIndex, (int)Coordinate, Coordinate));
                                    break;
                                }

                            case 11:
                                {
                                    // The drill angle is stored without the unit factor.
                                    mToolDrillAngle.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate));
                                    break;
                                }

                            case 12:
                                {
                                    mToolShankDiameter.Add(new ItemOffsetCorValue(firstIndex, 0, Coordinate * GL2Mult));
                                    break;
                                }
                        }
                    }
                }
            }

            }
            finally
            {
                // Runs on every exit from reading, including the early return for a bad channel
                // and any exception not caught inside the loop.
                sr.Close();
            }

            // Stays -1 unless NewSaveToFram is set. With -1 the tables are addressed with channel
            // -1 and the global number; otherwise with the channel and its local number.
            int chIndexCOff = -1;
            int toolIndex = 0;
            int retCod = 0;
            if (Config.NewSaveToFram)
            {
                chIndexCOff = chIndex;
            }

            // Only kinds 0 to 7 decide whether anything was found. A file holding just TOOL
            // entries gets the not-found message.
            if ((cCom.Count > 0) || (rcG.Count > 0) || (rdG.Count > 0) || (rcW.Count > 0) || (rdW.Count > 0) ||
                (rzPrez.Count > 0) || (rcGcor.Count > 0) || (rcWcor.Count > 0))
            {
                // A header channel that differs from the target asks for confirmation, with No as
                // the default. Anything but Yes ends the import before any write.
                if (chIndex1 != chIndex)
                {
                    if (VELRETORMessageBox.Show(sendForm,
                            TelmeDor.CommonText.TextAskDontMatch + "\r\n" + TelmeDor.CommonText.TextChannelIndex + " (CH" + (chIndex1 + 1) +
                            "<>CH" + (chIndex + 1) + ")\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                            VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    {
                        return;
                    }
                }

                bool onlyLastIndex = false;
                // Cells available in the target channel. The count is treated as 0 unless the
                // channel is a mill, or a lathe with EnabledMillLatheCorr set.
                int iCount = ToolOffsetOfChannels[chIndex];
                if ((Params.Channel[chIndex].Type != Params.FormTypeEnum.Mill) && ((Params.Channel[chIndex].Type != Params.FormTypeEnum.Lathe) || (!EnabledMillLatheCorr[chIndex])))
                {
                    iCount = 0;
                }

                // Detects a file holding a single offset: every kind has at most one entry and all
                // present entries carry maxIndex. Raising maxIndex to iCount-1 then silences the
                // cell-count prompt, and the flag also stops the delete-all question. Example:
                // only #_OFS[7] and #_OFSW[7] with 50 cells gives maxIndex 6, which is raised to
                // 49.
                if ((cCom.Count <= 1) && (rcG.Count <= 1) && (rdG.Count <= 1) && (rcW.Count <= 1) && (rdW.Count <= 1) &&
                    (rzPrez.Count <= 1) && (rcGcor.Count <= 1) && (rcWcor.Count <= 1))
                {
                    onlyLastIndex = true;
                    if ((rcG.Count > 0) && (rcG[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (rdG.Count > 0) && (rdG[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (rcW.Count > 0) && (rcW[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (rdW.Count > 0) && (rdW[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (rzPrez.Count > 0) && (rzPrez[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (cCom.Count > 0) && (cCom[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (rcGcor.Count > 0) && (rcGcor[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (rcWcor.Count > 0) && (rcWcor[0].index != maxIndex))
                    {
                        onlyLastIndex = false;
                    }

                    if ((onlyLastIndex) && (iCount > 0) && (maxIndex < iCount))
                    {
                        maxIndex = iCount - 1;
                    }
                }

                // Cell-count check. maxIndex 59 against 50 cells asks about N60 > N50, and
                // maxIndex 9 asks about N10 < N50. Entries past the channel's count are skipped
                // during writing either way.
                if (maxIndex + 1 != iCount)
                {
                    if (maxIndex + 1 > iCount)
                    {
                        if (VELRETORMessageBox.Show(sendForm,
                                COffset_Language.ReadMoreCell + " (N" + (maxIndex + 1) + " > N" + iCount + ")\r\n" +
                                TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning,
                                VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (VELRETORMessageBox.Show(sendForm, COffset_Language.ReadLessCell + " (N" + (maxIndex + 1) + " < N" + iCount + ")\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                        {
                            return;
                        }
                    }
                }

                // A differing common count asks for confirmation, including the -1 from an
                // unreadable CommonM value.
                if (commonMill != ToolOffsetCommonM)
                {
                    if (VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDontMatch + "\r\n" + COffset_Language.Offset_common + " " + COffset_Language.miwoffmix2_2.Replace("!", "") + " (" + commonMill + " <> " + ToolOffsetCommonM + ")\r\n" + TelmeDor.CommonText.TextContinue, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) != VELRETORDialogResult.Yes)
                    {
                        return;
                    }
                }

                // With NewSaveToFram the writes are bracketed by import start and stop calls on
                // both mill tables. Nothing between these calls returns early.
                if (Config.NewSaveToFram)
                {
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, false);
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, false);
                }

                // The conditions are checked left to right. The delete-all question is shown only
                // when there is a form, the file holds more than one offset and
                // DeleteAllBeforeImport is set. The cast then needs sendForm to be an FWoffTable.
                if ((sendForm != null) && (!onlyLastIndex) && OffsetTableBase.DeleteAllBeforeImport && (VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextAskDelAll + "\r\nN1 - N" + iCount, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.Yes))
                {
                    ((FWoffTable)sendForm).DeleteAll(false, chIndex);
                }

                // Index 3 guards the geometry, Q-value, nose-radius and tool-data writes, and
                // index 4 guards the wear writes. Comments are written regardless of either flag.
                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    // Each local number is mapped to a global one and written only when the
                    // mapping succeeds and the local number is below the channel's count. Entries
                    // apply in file order, so a repeated number keeps its last value. Example:
                    // common 10, counts 30 and 40, channel 1, #_OFS[16] gives local 15 and global
                    // 35. It is written to cell 15 of channel 1 with NewSaveToFram, otherwise to
                    // cell 35 with channel -1.
                    for (int i = 0; i < rcG.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rcG[i].index, Params.FormTypeEnum.Mill);
                        if ((index > -1) && (rcG[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            if (Config.NewSaveToFram)
                            {
                                toolIndex = rcG[i].index;
                            }
                            else
                            {
                                toolIndex = index;
                            }

                            ToolOffsetMill.LGeom[(short)chIndexCOff, toolIndex] = rcG[i].Value;
                        }
                    }

                    // Kind 2 goes to RGeom under the same index rules.
                    for (int i = 0; i < rdG.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rdG[i].index, Params.FormTypeEnum.Mill);
                        if ((index > -1) && (rdG[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            if (Config.NewSaveToFram)
                            {
                                toolIndex = rdG[i].index;
                            }
                            else
                            {
                                toolIndex = index;
                            }

                            ToolOffsetMill.RGeom[(short)chIndexCOff, toolIndex] = rdG[i].Value;
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[4])
                {
                    // The wear kinds 1 and 3 are skipped when index 4 is protected.
                    for (int i = 0; i < rcW.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rcW[i].index, Params.FormTypeEnum.Mill);
                        if ((index > -1) && (rcW[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            if (Config.NewSaveToFram)
                            {
                                toolIndex = rcW[i].index;
                            }
                            else
                            {
                                toolIndex = index;
                            }

                            ToolOffsetMill.LWear[(short)chIndexCOff, toolIndex] = rcW[i].Value;
                        }
                    }

                    for (int i = 0; i < rdW.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rdW[i].index, Params.FormTypeEnum.Mill);
                        if ((index > -1) && (rdW[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            if (Config.NewSaveToFram)
                            {
                                toolIndex = rdW[i].index;
                            }
                            else
                            {
                                toolIndex = index;
                            }

                            ToolOffsetMill.RWear[(short)chIndexCOff, toolIndex] = rdW[i].Value;
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    for (int i = 0; i < rzPrez.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rzPrez[i].index, Params.FormTypeEnum.Mill);
                        if ((index > -1) && (rzPrez[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            if (Config.NewSaveToFram)
                            {
                                toolIndex = rzPrez[i].index;
                            }
                            else
                            {
                                toolIndex = index;
                            }

                            // Kind 4 writes the truncated integer, not the double value.
                            ToolOffsetMill.QValue[(short)chIndexCOff, toolIndex] = rzPrez[i].axisOrPlane;
                        }
                    }
                }

                // Comments go through the same index rules but have no access check.
                for (int i = 0; i < cCom.Count; i++)
                {
                    index = CalGlobalToolOffsetNumber(chIndex, cCom[i].index, Params.FormTypeEnum.Mill);
                    if ((index > -1) && (cCom[i].index < ToolOffsetOfChannels[chIndex]))
                    {
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = cCom[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        ToolOffsetMill.Comment[(short)chIndexCOff, toolIndex] = cCom[i].Text;
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    // The ToolSolid setters return a code. A nonzero code is reported as an offset
                    // error naming the table index and channel, and the loop goes on with the next
                    // entry.
                    for (int i = 0; i < rcGcor.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rcGcor[i].index, Params.FormTypeEnum.Mill);
                        // The table index is chosen before the validity check. It is only used
                        // once that check passes.
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = rcGcor[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (rcGcor[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            retCod = ToolSolid.SetToolSolidMill_NoseRad(chIndexCOff, toolIndex, rcGcor[i].Value);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan,
                                    (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0,
                                    "Offsetindex 22 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[4])
                {
                    // Nose-radius wear, kind 7, falls under the wear protection flag.
                    for (int i = 0; i < rcWcor.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, rcWcor[i].index, Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = rcWcor[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (rcWcor[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            retCod = 0;
                            retCod = ToolSolid.SetNoseRadWear(chIndexCOff, toolIndex, rcWcor[i].Value);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan,
                                    (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0,
                                    "Offsetindex 24 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    for (int i = 0; i < mToolType.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, mToolType[i].index, Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = mToolType[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (mToolType[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            // The integer part of the TOOLTYPE value is cast to
                            // ToolSolid.eToolSolidType.
                            retCod = ToolSolid.SetToolSolidMill_Type(chIndexCOff, toolIndex, (ToolSolid.eToolSolidType)mToolType[i].axisOrPlane);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0, "Offsetindex 20 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    for (int i = 0; i < mToolDrillAngle.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, mToolDrillAngle[i].index, Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = mToolDrillAngle[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (mToolDrillAngle[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            // The drill angle, stored unscaled at reading time, goes through
                            // SetDrillAngle.
                            retCod = ToolSolid.SetDrillAngle(chIndexCOff, toolIndex, mToolDrillAngle[i].Value);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0, "Offsetindex 26 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    for (int i = 0; i < mToolCutLen.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, mToolCutLen[i].index, Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = mToolCutLen[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (mToolCutLen[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            // The cutting length was already scaled by the unit factor when it was
                            // read.
                            retCod = ToolSolid.SetCutLength(chIndexCOff, toolIndex, mToolCutLen[i].Value);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0, "Offsetindex 28 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    for (int i = 0; i < mToolNumberOfEdges.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, mToolNumberOfEdges[i].index, Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = mToolNumberOfEdges[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (mToolNumberOfEdges[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            // The number of edges uses the truncated integer.
                            retCod = ToolSolid.SetNumbOfCuttingEdges(chIndexCOff, toolIndex, mToolNumberOfEdges[i].axisOrPlane);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0, "Offsetindex 30 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (!AlnoTo.Common.State.NCAccessProtect[3])
                {
                    for (int i = 0; i < mToolShankDiameter.Count; i++)
                    {
                        index = CalGlobalToolOffsetNumber(chIndex, mToolShankDiameter[i].index, Params.FormTypeEnum.Mill);
                        if (Config.NewSaveToFram)
                        {
                            toolIndex = mToolShankDiameter[i].index;
                        }
                        else
                        {
                            toolIndex = index;
                        }

                        if ((index > -1) && (mToolShankDiameter[i].index < ToolOffsetOfChannels[chIndex]))
                        {
                            // The shank diameter was scaled like the other lengths when it was
                            // read.
                            retCod = ToolSolid.SetShankDiam(chIndexCOff, toolIndex, mToolShankDiameter[i].Value);
                            if (retCod != 0)
                            {
                                CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaOffsetError, 0, 0, 0, 0.0, "Offsetindex 32 I:" + toolIndex + " ch:" + chIndexCOff + " ret" + retCod);
                            }
                        }
                    }
                }

                if (Config.NewSaveToFram)
                {
                    // Closes the import bracket opened before the writes.
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true);
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);
                }
            }
            else
            {
                // Reached when no entry of kinds 0 to 7 was read. Nothing is written, but the
                // result message below still follows.
                VELRETORMessageBox.Show(sendForm, TelmeDor.CommonText.TextNotFound + "\r\n" + COffset_Language.Tool_offset_Mill_table);
            }

            // The result message carries repeatError and the one-based target channel. It is sent
            // after the not-found message too, but never after an early return.
            s = TelmeDor.CommonText.MenuImport + " <- '" + filename + "'";
            CMessages.SetMsgFromCSharp((int)mtnEMessageTree.mtnMessTreeActChan, (int)mtnEMessageTitles.Chan, (int)mtnMessTitleChan.miaImportResult, repeatError, 1 + chIndex, 0, 0, s);
        }
    }
}
