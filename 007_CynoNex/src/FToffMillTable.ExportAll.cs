/*
 * Stores per-channel column widths, sets form properties and the caption, and deletes or exports
 * every mill offset group of a channel. ColWidthsSet turns the widths into a semicolon list in the
 * static ColumnWidthArr, or an empty string when all widths are defaults, and ColWidthsGet parses
 * that string back and applies saved or default widths. DeleteAll and ExportAll both walk the
 * channel's offset count and map each row to a global offset number with
 * COffset.CalGlobalToolOffsetNumber. DeleteAll stops table import around the deletions, and
 * ExportAll writes an .nct text file of assignment lines per offset, using cached COffsetInterface
 * arrays where a mill read fails.
 */
using System;
using System.IO;
using System.Windows.Forms;

using TelmeDor;
using AlnoTo;
using MiriRel;
using GalveNia;
using CalraDor;

using Params = AlnoTo.Parameters.Params;
using Tables = AlnoTo.Direct.Channel.Tables;
using ToolCompMill = AlnoTo.Direct.Channel.ToolCompMill;
using ToolCompTurn = AlnoTo.Direct.Channel.ToolCompTurn;
using ToolSolid = AlnoTo.Direct.Channel.ToolSolid;
using ToolSolidLathe = AlnoTo.Direct.Channel.ToolSolidLathe;

namespace CynoNex
{
    public partial class FToffMillTable : OffsetTableBase
    {
        /// <summary>
        /// One width string per channel, shared by every instance; null means nothing was saved for
        /// that channel.
        /// </summary>
        public static string[] ColumnWidthArr = new string[Config.NumberOfChannels];
        /// <summary>
        /// Shared by all instances; selects the extended column layout in DataReFresh and a wider
        /// default for column 7 here.
        /// </summary>
        private static bool bMoreCell = false;

        /// <summary>
        /// Defaults are defWidth for every data column and twice that for the last; any other width
        /// marks the layout as set by the user.
        /// </summary>
        protected override void ColWidthsSet()
        {
            try
            {
                bool bSetOfUser = false;
                string strInf = "";
                for (int j = PlusCol; j < dataListViewTable.Columns.Count; j++)
                {
                    if (j != dataListViewTable.Columns.Count - 1)
                    {
                        if (dataListViewTable.Columns[j].Width != defWidth)
                        {
                            bSetOfUser = true;
                        }
                    }
                    else
                    {
                        if (dataListViewTable.Columns[j].Width != defWidth * 2)
                        {
                            bSetOfUser = true;
                        }
                    }
                    // Widths are appended with a trailing ';', e.g. 80, 80 and 160 give
                    // '80;80;160;'.
                    strInf = strInf + dataListViewTable.Columns[j].Width + ";";
                }
                // An all-default layout is stored as an empty string, so ColWidthsGet then applies
                // computed defaults.
                if (!bSetOfUser)
                { strInf = ""; }
                // Stores the new string when none is saved yet or when it differs from the saved
                // one.
                if (FToffMillTable.ColumnWidthArr[ChannelIndex] == null || FToffMillTable.ColumnWidthArr[ChannelIndex].Length != strInf.Length ||
                    FToffMillTable.ColumnWidthArr[ChannelIndex] != strInf)
                {
                    FToffMillTable.ColumnWidthArr[ChannelIndex] = strInf;
                }
            }
            catch
            { ;}
            // The base class runs even if building the string threw, since the catch is empty.
            base.ColWidthsSet();
        }

        /// <summary>
        /// Saved entries are positional: entry k applies to grid column k + PlusCol.
        /// </summary>
        protected override void ColWidthsGet()
        {
            try
            {
                string[] strVal;
                // With nothing saved for the channel, current widths stay as they are and the base
                // method is skipped too.
                if (FToffMillTable.ColumnWidthArr[ChannelIndex] == null) return;
                strVal = FToffMillTable.ColumnWidthArr[ChannelIndex].Split(new Char[] { ';' });
                int[] iVal = new int[strVal.Length];
                for (int j = 0; j < strVal.Length; j++)
                {
                    // Empty entries, such as the one after the trailing ';', stay 0 and count as
                    // unset.
                    if (strVal[j].Length > 0)
                        iVal[j] = Convert.ToInt32(strVal[j]);
                }
                bool bChWidth = false;
                             
                for (int j = PlusCol; j < dataListViewTable.Columns.Count; j++)
                {
                    // A positive saved width wins; a missing or zero entry falls through to the
                    // default width.
                    if (j - PlusCol < iVal.Length && iVal[j - PlusCol] > 0)
                    {
                        if (dataListViewTable.Columns[j].Width != iVal[j - PlusCol])
                        {
                            bChWidth = true;
                            dataListViewTable.Columns[j].Width = iVal[j - PlusCol];
                            // With a leading extra column, column 0 copies the last column's
                            // width, matching the text mirroring in DataReFresh.
                            if (PlusCol > 0)
                            {
                                if (j == dataListViewTable.Columns.Count - 1)
                                    dataListViewTable.Columns[0].Width = dataListViewTable.Columns[j].Width;                                
                            }
                        }
                    }
                    else
                    {
                        int width = defWidth;
                        // Because && binds before ||, the last column always gets double width and
                        // column 0 does too when PlusCol > 0; in the extended layout column 7 +
                        // PlusCol gets defWidth + 30.
                        if (PlusCol > 0 && j == 0 || j == dataListViewTable.Columns.Count - 1)
                            width = defWidth * 2;
                        else if (FToffMillTable.bMoreCell && j == 7 + PlusCol)
                            width = defWidth + 30;

                        if (dataListViewTable.Columns[j].Width != width)
                        {
                            bChWidth = true;
                            dataListViewTable.Columns[j].Width = width;
                            if (PlusCol > 0 )
                            {
                                if (j == dataListViewTable.Columns.Count - 1)
                                    dataListViewTable.Columns[0].Width = dataListViewTable.Columns[j].Width;
                            }
                        }
                    }
                }
                // The scrollbar is recomputed only when at least one width actually changed.
                if (bChWidth)
                    dataListViewTable.InvalidateScrollbar(true);
            }
            catch
            {;}
            base.ColWidthsGet(); 
        }

        /// <summary>
        /// Diameter offsets on the channel set diam to 2, which doubles radius values in
        /// DataReFresh and switches their captions to 'D'.
        /// </summary>
        new private void GetParamValue()
        {
            if (COffsetInterface.ToolOffsetDIAMOfChannels[base.ChannelIndex])
            {
                this.diam = 2;
            }
            else
            {
                this.diam = 1;
            }
        }

        public override void SetSubFormProperties()
        {
            // Each view-axis flag is stored as a form property keyed from 10 upward, e.g. list
            // entry 0 under key 10.
            for (int j = 0; j < CViewAxisList.GetViewAxisListCount(ChannelIndex); j++)
            {
                bool prop = CViewAxisList.GetViewAxisListItem(ChannelIndex, j);
                SetFormProperties(j + 10, Convert.ToString(prop));
            }
        }

        public override void SetCaption()
        {
            this.Caption = COffset_Language.Tool_offset_Mill_table;
        }

        /// <summary>
        /// An out-of-range chIndex falls back to this form's channel.
        /// </summary>
        public override void DeleteAll(bool bStartstop, int chIndex)
        {
            if (chIndex < 0 || chIndex >= Config.NumberOfChannels)
            { chIndex = this.ChannelIndex; }
            // Without permission nothing is deleted and nothing is logged.
            if (!CUser.GetPermissions(this, 2))
            { return; }
            // The count drops to 0 for channel types other than mill or mill-turn, unless the
            // channel is a lathe with mill-lathe correction; the loop then deletes nothing.
            int noOfDefinedOff = COffsetInterface.ToolOffsetOfChannels[chIndex];
            if (AlnoTo.Parameters.Params.Channel[chIndex].Type != Params.FormTypeEnum.Mill && AlnoTo.Parameters.Params.Channel[chIndex].Type != Params.FormTypeEnum.MillTurn)
            {
                if (!(AlnoTo.Parameters.Params.Channel[chIndex].Type == Params.FormTypeEnum.Lathe && COffsetInterface.EnabledMillLatheCorr[chIndex]))
                {
                    noOfDefinedOff = 0;
                }
            }
            // Import is stopped only when bStartstop is true, so a caller that has already stopped
            // import can pass false; the turning tables join in when mill-lathe correction is
            // enabled.
            if (bStartstop && Config.NewSaveToFram)
            {
                Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, false);
                Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, false);

                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, false);
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, false);
                }
            }
            for (int j = 0; j < noOfDefinedOff; j++)
            {
                // Every group from 0 to the count minus one is cleared, e.g. 50 offsets clear
                // groups 0 to 49.
                DelThisGroup(COffset.CalGlobalToolOffsetNumber(chIndex, j, Params.FormTypeEnum.Mill), j);
            }
            if (bStartstop && Config.NewSaveToFram)
            {
                Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLOFF, true);
                Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_MILLSOLIDOFF, true);

                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNOFF, true);
                    Tables.SetToolOffset_ImportStartStop(Tables.TablesType.ID_TURNSOLIDOFF, true);
                }
            }

            // The message is logged even when the count was 0 and nothing was deleted.
            CMessages.SetMsgFromCSharp(0, 9, 132, (int)0, (int)this.ChannelIndex + 1, 0, 0, (chIndex + 1).ToString());
        }

        /// <summary>
        /// Proposes a file name and, only if the dialog is confirmed, writes header lines followed
        /// by one block of lines per existing offset.
        /// </summary>
        public override void ExportAll(ref FileDialogSaveNew nctSaveFileDialog)
        {
            nctSaveFileDialog.Filter = TelmeDor.CommonText.TextFilesFilterNct;
            string strSaveFileName = "";
            // The date text has a trailing dot removed and dots or slashes turned into
            // underscores, e.g. 'dd.mm.yyyy.' becomes 'dd_mm_yyyy'.
            string strDt = DateTime.Now.ToString(TelmeDor.Language.GetDateFormat);
            if( strDt[strDt.Length - 1] == '.' )
                strDt = strDt.Remove(strDt.Length - 1, 1);
            strDt = strDt.Replace('.', '_');
            strDt = strDt.Replace('/', '_');
            // Multi-channel setups prefix the one-based channel, e.g. 'Ch2_'.
            if (MultiChannel)
            {
                strSaveFileName = "Ch" + (this.ChannelIndex + 1) + "_";
            }
            strSaveFileName = strSaveFileName + COffset_Language.Tool_offset_Mill_table + "_" + strDt;
            // Dots and spaces anywhere in the name, including the caption text, become underscores
            // before '.nct' is appended.
            strSaveFileName = strSaveFileName.Replace('.', '_');
            strSaveFileName = strSaveFileName.Replace(' ', '_');
            nctSaveFileDialog.FileName = strSaveFileName + ".nct";
            if (nctSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                System.IO.TextWriter tw = null;
                try
                {
                    FileInfo file_info = new FileInfo(nctSaveFileDialog.FileName);
                    bool fileExists = file_info.Exists;

                    // Overwriting an existing file is refused while access protection flag 0 is
                    // active.
                    if (fileExists && AlnoTo.Common.State.NCAccessProtect[0])
                    {
                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc00_DIR);
                        return;
                    }

                    // The file is opened for overwrite rather than append; the writer is closed on
                    // success or in the catch.
                    tw = new StreamWriter(nctSaveFileDialog.FileName, false, Config.EncodingDefault, 512);
                    int iCnt = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];

                    string strData = "";
                    string strParam1 = "";
                    double dValue = 0;
                    int prec = 0;
                    // Export uses one decimal more than the grid: increment + 2 in inch and
                    // increment + 1 in mm, e.g. increment 3 gives {0:F5} or {0:F4}.
                    if (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 70)
                        prec = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 2;
                    else
                        prec = AlnoTo.Parameters.Params.ChIncrement[this.ChannelIndex] + 1;
                    string prec_str = "{0:F" + prec + "}";
                    int globInd = 0;
                    // Header lines carry the channel, caption and date, then CommonM, the version
                    // and a PAR_TOL flag of 1 or 0 for mill-lathe correction.
                    strData = "(Ch" + (this.ChannelIndex + 1) + " ";
                    strData = strData + COffset_Language.Tool_offset_Mill_table + "  " + strDt + ")";
                    tw.WriteLine(strData);
                    strData = "(CommonM = " + COffsetInterface.ToolOffsetCommonM + ")";
                    tw.WriteLine(strData);
                    tw.WriteLine("(Version 1.1)");
                    if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                    {
                        tw.WriteLine("(PAR_TOL = 1)");
                    }
                    else
                    {
                        tw.WriteLine("(PAR_TOL = 0)");
                    }
                    // The unit line follows the channel's Inch parameter, not the modal state used
                    // for precision above.
                    strData = "G21";
                    if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Inch)
                    {
                        strData = "G20";
                    }
                    tw.WriteLine(strData);

                    // -1 is passed as the channel to every read unless NewSaveToFram makes it the
                    // channel index, as in DataReFresh.
                    int iStart = -1;
                    int status = 0;
                    int statusm = 0;
                    int statust = 0;
                    int statustm = 0;
                    int statustt = 0;
                    int subType = 0;
                    int subTypet = 0;
                    ToolSolid.eToolSolidType solidType = ToolSolid.eToolSolidType.Unknown;
                    ToolSolid.eToolSolidType solidTypet = ToolSolid.eToolSolidType.Unknown;
                    ToolSolidLathe.eSolidToolDir dirt = ToolSolidLathe.eSolidToolDir.Axial;
                    byte qValue = 0;
                    byte qValuet = 0;
                    double LGeom = 0;
                    double LWear = 0;
                    double RGeom = 0;
                    double RWear = 0;
                    double CORRG = 0;
                    double CORRW = 0;
                    double CUTL = 0;
                    double LGeomX = 0;
                    double LGeomY = 0;
                    double LWearX = 0;
                    double LWearY = 0;
                    double Reserve1 = 0;
                    double Reserve2 = 0;
                    double Reserve3 = 0;
                    double Reserve4 = 0;
                    double EDGEL = 0;
                    double ANGLE = 0;
                    double SHANK = 0;
                    double CUTLt = 0;
                    double CUTWt = 0;
                    double THICKt = 0;
                    double ANGLEt = 0;
                    double ANGLE2t = 0;
                    double ExtraCt = 0;
                    double ExtraDt = 0;

                    if (Config.NewSaveToFram)
                    {
                        iStart = this.ChannelIndex;
                    }

                    // Diameter axes double the exported turn X or Y offsets and append '(D)' to
                    // those lines.
                    int axisX = Params.Channel[this.ChannelIndex].AxBaseX;
                    int axisY = Params.Channel[this.ChannelIndex].AxBaseY;
                    double xScale = 1;
                    double yScale = 1;
                    string stra = "";
                    string strb = "";
                    if (axisX > -1 && AlnoTo.Measure.Axes.AxData[axisX].Diam)
                    {
                        xScale = 2;
                        stra = "(D)";
                    }
                    if (axisY > -1 && AlnoTo.Measure.Axes.AxData[axisY].Diam)
                    {
                        yScale = 2;
                        strb = "(D)";
                    }

                    // Lines are numbered one-based by row, e.g. row 0 writes '#_OFSHG[1]'; rows
                    // with a negative global number write nothing.
                    for (int j = 0; j < iCnt; j++)
                    {
                        globInd = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, j, Params.FormTypeEnum.Mill);
                        // status is the row index with NewSaveToFram and the global number
                        // otherwise; it is the offset index for every read and array lookup.
                        if (Config.NewSaveToFram)
                        {
                            status = j;
                        }
                        else
                        {
                            status = globInd;
                        }

                        if (globInd > -1)
                        {
                            // A failed mill read is logged, and its length and radius lines then
                            // take values from the cached ToolOffsetMill arrays.
                            statusm = ToolCompMill.GetAll(iStart, status, ref LGeom, ref LWear, ref RGeom, ref RWear, ref qValue);
                            if (statusm != 0)
                            {
                                CMessages.SetMsgFromCSharp(0, 9, 902, (int)0, 0, 0, 0, "Offsetindex All(M) I:" + status + " ch:" + iStart + " ret" + statusm);
                            }

                            if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                            {
                                // A failed turning read is only logged; the X and Y lines use no
                                // cached fallback.
                                statust = ToolCompTurn.GetAllDataFirst(iStart, status, ref LGeomX, ref LWearX, ref LGeomY, ref LWearY, ref Reserve1, ref Reserve2, ref Reserve3, ref Reserve4, ref qValuet);
                                if (statust != 0)
                                {
                                    CMessages.SetMsgFromCSharp(0, 9, 902, (int)0, 0, 0, 0, "Offsetindex All(T) I:" + status + " ch:" + iStart + " ret" + statust);
                                }
                            }

                            strData = "#_OFSHG[" + (j + 1).ToString() + "] = ";
                            if (statusm != 0)
                            {
                                dValue = COffsetInterface.ToolOffsetMill.LGeom[iStart, status];
                            }
                            else
                            {
                                dValue = LGeom;
                            }
                            // Each value line is the name, ' = ', a space and the dot-decimal
                            // number, e.g. '#_OFSHG[1] =  12.3450' at four decimals.
                            strData = strData + " " + String.Format(prec_str, dValue).Replace(",", ".");
                            tw.WriteLine(strData);
                            strData = "#_OFSHW[" + (j + 1).ToString() + "] = ";
                            if (statusm != 0)
                            {
                                dValue = COffsetInterface.ToolOffsetMill.LWear[iStart, status];
                            }
                            else
                            {
                                dValue = LWear;
                            }
                            strData = strData + " " + String.Format(prec_str, dValue).Replace(",", ".");
                            tw.WriteLine(strData);

                            if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                            {
                                strData = "#_OFSXG[" + (j + 1).ToString() + "] = ";
                                // Values are scaled before formatting, e.g. 0.25 on a diameter X
                                // axis exports as '0.5000(D)' at four decimals.
                                strData = strData + " " + String.Format(prec_str, LGeomX * xScale).Replace(",", ".") + stra;
                                tw.WriteLine(strData);
                                strData = "#_OFSXW[" + (j + 1).ToString() + "] = ";
                                strData = strData + " " + String.Format(prec_str, LWearX * xScale).Replace(",", ".") + stra;
                                tw.WriteLine(strData);
                                strData = "#_OFSYG[" + (j + 1).ToString() + "] = ";
                                strData = strData + " " + String.Format(prec_str, LGeomY * yScale).Replace(",", ".") + strb;
                                tw.WriteLine(strData);
                                strData = "#_OFSYW[" + (j + 1).ToString() + "] = ";
                                strData = strData + " " + String.Format(prec_str, LWearY * yScale).Replace(",", ".") + strb;
                                tw.WriteLine(strData);
                            }

                            strData = "#_OFSDG[" + (j + 1).ToString() + "] = ";
                            if (statusm != 0)
                            {
                                dValue = COffsetInterface.ToolOffsetMill.RGeom[iStart, status];
                            }
                            else
                            {
                                dValue = RGeom;
                            }
                            strData = strData + " " + String.Format(prec_str, dValue).Replace(",", ".");
                            tw.WriteLine(strData);
                            strData = "#_OFSDW[" + (j + 1).ToString() + "] = ";
                            if (statusm != 0)
                            {
                                dValue = COffsetInterface.ToolOffsetMill.RWear[iStart, status];
                            }
                            else
                            {
                                dValue = RWear;
                            }
                            strData = strData + " " + String.Format(prec_str, dValue).Replace(",", ".");
                            tw.WriteLine(strData);

                            // A failed solid read prefixes the solid values with '--- '; the
                            // values themselves are still written.
                            statustm = ToolSolid.GetAllData(iStart, status, ref solidType, ref CORRG, ref CUTL, ref subType, ref ANGLE, ref CORRW, ref SHANK);
                            if (statustm != 0)
                            {
                                CMessages.SetMsgFromCSharp(0, 9, 902, (int)0, 0, 0, 0, "Offsetindex All3D(M) I:" + status + " ch:" + iStart + " ret" + statustm);
                                strParam1 = "--- ";
                            }
                            else
                            {
                                strParam1 = "";
                            }
                            // With mill-lathe correction the lathe read's status overwrites
                            // strParam1, so the '--- ' marker then reflects only the lathe read.
                            if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                            {
                                statustt = ToolSolidLathe.GetAllData(iStart, status, ref solidTypet, ref dirt, ref subTypet, ref THICKt, ref EDGEL, ref ANGLEt, ref CUTWt, ref CUTLt, ref ExtraCt, ref ExtraDt, ref ANGLE2t);
                                if (statustt != 0)
                                {
                                    CMessages.SetMsgFromCSharp(0, 9, 902, (int)0, 0, 0, 0, "Offsetindex All3D(T) I:" + status + " ch:" + iStart + " ret" + statustt);
                                    strParam1 = "--- ";
                                }
                                else
                                {
                                    strParam1 = "";
                                }
                            }
                            strData = "#_CORR_G[" + (j + 1).ToString() + "] = ";
                            strData = strData + " " + strParam1 + String.Format(prec_str, CORRG).Replace(",", ".");
                            tw.WriteLine(strData);
                            strData = "#_CORR_W[" + (j + 1).ToString() + "] = ";
                            strData = strData + " " + strParam1 + String.Format(prec_str, CORRW).Replace(",", ".");
                            tw.WriteLine(strData);
                            strData = "#_OFST[" + (j + 1).ToString() + "] = ";
                            // Whether the cached Q array or the read value is used depends on
                            // statustm, the solid read status; the turning Q is used with
                            // mill-lathe correction and the mill Q otherwise.
                            if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                            {
                                if (statustm != 0)
                                {
                                    dValue = COffsetInterface.ToolOffsetTurn.QValue[iStart, status, true];
                                }
                                else
                                {
                                    dValue = qValuet;
                                }
                            }
                            else
                            {
                                if (statustm != 0)
                                {
                                    dValue = COffsetInterface.ToolOffsetMill.QValue[iStart, status];
                                }
                                else
                                {
                                    dValue = qValue;
                                }
                            }
                            // Q is written with the length format, e.g. 3 becomes '3.0000' at four
                            // decimals.
                            strData = strData + " " + String.Format(prec_str, dValue).Replace(",", ".");
                            tw.WriteLine(strData);
                            // The comment goes inside parentheses directly after '=', with no
                            // space.
                            strData = "(COMMENT[#_OFS" + (j + 1).ToString() + "] =";
                            strData = strData + COffsetInterface.ToolOffsetMill.Comment[iStart, status] + ")";
                            tw.WriteLine(strData);
                            // Tool data is written as parenthesised lines, the lathe set from
                            // ToolSolidLathe with mill-lathe correction and the mill set from
                            // ToolSolid otherwise.
                            if (COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                            {
                                strData = "(TOOLTYPE[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + (int)(solidTypet) + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLSUBTYPE[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + subTypet + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLDIR[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + (int)(dirt) + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLCUTL[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, CUTLt).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLCUTW[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, CUTWt).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLTHICK[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, THICKt).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLANGLE[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, ANGLEt).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLANGLEB[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, ANGLE2t).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLEXTRAC[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, ExtraCt).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLEXTRAD[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, ExtraDt).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                            }
                            else
                            {
                                strData = "(TOOLTYPE[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + (int)(solidType) + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLCUTL[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, CUTL).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLEDGE[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + subType + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLANGLE[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, ANGLE).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                                strData = "(TOOLSHANK[" + (j + 1).ToString() + "] = ";
                                strData = strData + strParam1 + String.Format(prec_str, SHANK).Replace(",", ".") + ")";
                                tw.WriteLine(strData);
                            }
                        }
                    }
                    // Closing comes before the modified event, which also receives whether the
                    // file existed before.
                    tw.Close();
                    VELRETOREventClass.EventFileModifiedFire(nctSaveFileDialog.FileName, fileExists);
                    strParam1 = COffset_Language.WindowCommonExp + " -> '" + nctSaveFileDialog.FileName + "'";
                    CMessages.SetMsgFromCSharp(0, 9, 122, (int)3, 1 + this.ChannelIndex, 0, 0, strParam1);
                }
                catch (Exception excep)
                {
                    // On any failure the writer is closed, ignoring close errors, and the message
                    // is both logged and shown.
                    try { if (tw != null) tw.Close(); } catch { }
                    string str = Config.GetMemoryException(excep);
                    CMessages.SetMsgFromCSharp(0, 9, 902, (int)11, 1 + this.ChannelIndex, 0, 0, "Offs3: " + str);
                    VELRETORMessageBox.Show(this, str);
                }
            }
        }
    }
}
