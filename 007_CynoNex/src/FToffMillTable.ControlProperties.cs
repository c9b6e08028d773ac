/*
 * Builds and refreshes the grid that shows one channel's mill tool offsets. SetControlProperties
 * does the full rebuild: it sets the wear limits and row count, recreates every column with
 * headers and combo lists chosen by PlusCol, bMoreCell, the mill-lathe flag and diam, then adds
 * blank rows. SetAxisProperties relabels only the X and Y columns. SetControlColumn changes the
 * existing table in place and indexes columns directly, so SetControlProperties must have built
 * them first. All three share LimitWearMax/LimitWearMin, bDiam, DeleteArrayText and the column
 * layout through the class's fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;
using System.ComponentModel.Design;

using COL_Lng = CynoNex.COffset_Language;
using Params = AlnoTo.Parameters.Params;
namespace CynoNex
{
    public partial class FToffMillTable : OffsetTableBase
    {



        /// <summary>
        /// Full rebuild of the offset table for the current channel: it clears all rows and
        /// columns, then recreates them and calls the base implementation last.
        /// </summary>
        public override void SetControlProperties()
        {
            // A positive per-channel wear limit is used as it stands and is not converted for inch
            // units. For example, 0.5 gives a range of -0.5 to 0.5.
            if (COffsetInterface.LimitOfWearChannels[base.ChannelIndex] > 0d)
            {
                LimitWearMax = COffsetInterface.LimitOfWearChannels[base.ChannelIndex];
                LimitWearMin = -1d * LimitWearMax;
            }
            else
            {
                // With no channel limit, the configured value is treated as millimetres and
                // divided by 25.4 on inch channels. For example, 1.0 becomes about 0.0394, so the
                // range is -0.0394 to 0.0394.
                LimitWearMax = Config.LimitWearValueMax;
                if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Inch)
                {
                    LimitWearMax = Config.LimitWearValueMax / 25.4;
                }
                LimitWearMin = -1d * LimitWearMax;
            }
            // Rows are kept only for Mill and Lathe channels, and for MillTurn channels with
            // mill-lathe correction enabled. Every other channel type gets zero rows.
            int curToolOffsetCount = COffsetInterface.ToolOffsetOfChannels[ChannelIndex];
            if (Params.Channel[this.ChannelIndex].Type != Params.FormTypeEnum.Mill &&
                Params.Channel[this.ChannelIndex].Type != Params.FormTypeEnum.Lathe)
            {
                if (Params.Channel[this.ChannelIndex].Type != Params.FormTypeEnum.MillTurn || COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex] != true)
                {
                    curToolOffsetCount = 0;
                }
            }
            // Range text for deleting all offsets. A count of 99 gives "\r\nN1 - N99"; a count of
            // zero still gives "\r\nN1 - N0".
            DeleteArrayText = "\r\nN1 - N" + curToolOffsetCount;
            GetParamValue();
            // bDiam records the diameter mode seen at this rebuild; SetControlColumn compares
            // against it to detect a later change of diam.
            bDiam = (diam == 2d);
            dataListViewTable.Items.Clear();
            dataListViewTable.Columns.Clear();
            // The unit label in the row header follows the channel's active modal G group rather
            // than the Inch parameter used for the wear limit, so the two can differ.
            if (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70) //INCH
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitInch + "]";
            else //METRIC
                dataListViewTable.RowHeadersText = "[" + TelmeDor.CommonText.TextUnitMm + "]";
            int axisCount = CViewAxisList.GetViewAxisListCount(this.ChannelIndex);
            // Column count: 7 for the basic mill layout, 12 when mill-lathe correction adds X/Y
            // geometry and wear plus Q, and 22 whenever bMoreCell is set. PlusCol then adds an
            // optional leading comment column.
            int colCount = 7;
            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
            {
                if (bMoreCell)
                    colCount = 22;
                else
                    colCount = 12;
            }
            else if (bMoreCell)
                colCount = 22;
            else colCount = 7;

            colCount += this.PlusCol;
            // iLastCell is the index of the trailing comment column. For example, it is 7 when the
            // layout has 7 columns and PlusCol is 1.
            iLastCell = colCount - 1;
            // A base axis index of -1 means no such axis. Otherwise a diameter axis puts "Ø" in
            // front of its X or Y header.
            int basX = Params.Channel[base.ChannelIndex].AxBaseX;
            int basY = Params.Channel[base.ChannelIndex].AxBaseY;
            string basXDiam = "";
            string basYDiam = "";
            if (basX > -1)
            {
                if (AlnoTo.Measure.Axes.AxData[basX].Diam) basXDiam = "Ø";
            }
            if (basY > -1)
            {
                if (AlnoTo.Measure.Axes.AxData[basY].Diam) basYDiam = "Ø";
            }

            // Every column starts as a centred text box with the default width and the same
            // four-entry combo list. Branches below replace the text, cell type, width or list by
            // position.
            for (int i = 0; i < colCount; i++)
            {
                dataListViewTable.Columns.Add(new DataListView.DataColumnItem());
                dataListViewTable.Columns[i].CellType = CellType.TextBox;
                dataListViewTable.Columns[i].TextAlign = TextAlignH.Center;
                dataListViewTable.Columns[i].Width = defWidth;
                dataListViewTable.Columns[i].ComboList = new DataListView.DataComboList();
                dataListViewTable.Columns[i].ComboList.Add("False");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");
                dataListViewTable.Columns[i].ComboList.Add("True");

                // When PlusCol is non-zero, column 0 is the front comment column. It is shown only
                // if comment visibility bit 3 is set and VisibleCommentFront is true. It matches
                // none of the later position tests, so it keeps these settings.
                if (this.PlusCol > 0 && i == 0)
                {
                    dataListViewTable.Columns[i].ComboList[0].Text = "True";
                    dataListViewTable.Columns[i].Text = COL_Lng.Comment;
                    dataListViewTable.Columns[i].Width = (int)(defWidth * 2);
                    dataListViewTable.Columns[i].Visible = OffsetTableBase.bitsVisibleColumnsM[3] & VisibleCommentFront;
                }
                string sLG = "L ";
                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    sLG = "L/Z ";
                // The six core value columns sit at PlusCol to PlusCol+5: length (L, or L/Z with
                // mill-lathe correction), D or R, and corner r, each as geometry then wear.
                if (i == PlusCol)
                    dataListViewTable.Columns[i].Text = sLG + COL_Lng.geometry;
                else
                    if (i == PlusCol + 1)
                    dataListViewTable.Columns[i].Text = sLG + COL_Lng.wear;
                else
                    if (i == PlusCol + 2)
                {
                    // diam == 2 labels the tool size as a diameter (D); any other value labels it
                    // as a radius (R).
                    if (diam == 2)
                        dataListViewTable.Columns[i].Text = "D " + COL_Lng.geometry;
                    else
                        dataListViewTable.Columns[i].Text = "R " + COL_Lng.geometry;
                }
                else
                    if (i == PlusCol + 3)
                {
                    if (diam == 2)
                        dataListViewTable.Columns[i].Text = "D " + COL_Lng.wear;
                    else
                        dataListViewTable.Columns[i].Text = "R " + COL_Lng.wear;
                }
                else
                    if (i == PlusCol + 4)
                    dataListViewTable.Columns[i].Text = "r " + COL_Lng.geometry;
                else
                    if (i == PlusCol + 5)
                    dataListViewTable.Columns[i].Text = "r " + COL_Lng.wear;
                else
                    if (i == colCount - 1)
                {
                    // The last column is checked only after the six core positions. With 7 columns
                    // and PlusCol 0 it is index 6, the end comment column. It is visible only when
                    // bit 3 is set and the front comment is off, so at most one of the two comment
                    // columns shows.
                    dataListViewTable.Columns[i].ComboList[0].Text = "True";
                    dataListViewTable.Columns[i].Text = COL_Lng.Comment;
                    dataListViewTable.Columns[i].Width = (int)(defWidth * 2);
                    dataListViewTable.Columns[i].Visible = OffsetTableBase.bitsVisibleColumnsM[3] & !VisibleCommentFront;
                }
                else
                    if (bMoreCell)
                {
                    // Extended layout, PlusCol+6 to PlusCol+20. Several columns show only when
                    // mill-lathe correction is enabled. The cut length, phase angle,
                    // shank/thickness, teeth/extra C and type columns get no Visible setting here.
                    if (i == PlusCol + 6)
                    {
                        dataListViewTable.Columns[i].Text = basXDiam + "X " + COL_Lng.geometry;
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                    }
                    else
                        if (i == PlusCol + 7)
                    {
                        dataListViewTable.Columns[i].Text = basXDiam + "X " + COL_Lng.wear;
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                    }
                    else
                        if (i == PlusCol + 8)
                    {
                        dataListViewTable.Columns[i].Text = basYDiam + "Y " + COL_Lng.geometry;
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                    }
                    else
                        if (i == PlusCol + 9)
                    {
                        dataListViewTable.Columns[i].Text = basYDiam + "Y " + COL_Lng.wear;
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                    }
                    else
                        if (i == PlusCol + 10)
                    {
                        // The Q column becomes a combo box with values 0 to 9, each item using the
                        // image at the same index in imQs.
                        dataListViewTable.Columns[i].Text = COL_Lng.Q_value;
                        dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                        if (dataListViewTable.Columns[i].ComboList == null)
                            dataListViewTable.Columns[i].ComboList = new DataListView.DataComboList();
                        else dataListViewTable.Columns[i].ComboList.Clear();
                        for (int iq = 0; iq <= 9; iq++)
                            dataListViewTable.Columns[i].ComboList.Add(iq.ToString(), iq, imQs[iq]);
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                    }
                    else
                        if (i == PlusCol + 11)
                    {
                        // Direction column: five localized direction entries with values 0 to 4
                        // and the matching imTDir images.
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                        dataListViewTable.Columns[i].Text = COL_Lng.LatheDir;
                        dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                        if (dataListViewTable.Columns[i].ComboList == null)
                            dataListViewTable.Columns[i].ComboList = new DataListView.DataComboList();
                        else dataListViewTable.Columns[i].ComboList.Clear();
                        dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillToolDir1, 0, imTDir[0]);
                        dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillToolDir2, 1, imTDir[1]);
                        dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillToolDir3, 2, imTDir[2]);
                        dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillToolDir4, 3, imTDir[3]);
                        dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillToolDir5, 4, imTDir[4]);
                    }
                    else
                            if (i == PlusCol + 12)
                    {
                        // Type column, 30 pixels wider than the default. If imType is null the
                        // list stays empty, because it has already been cleared.
                        dataListViewTable.Columns[i].Text = COL_Lng.WindowPhaseNType;
                        dataListViewTable.Columns[i].Width = defWidth + 30;
                        dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                        if (dataListViewTable.Columns[i].ComboList == null)
                            dataListViewTable.Columns[i].ComboList = new DataListView.DataComboList();
                        else dataListViewTable.Columns[i].ComboList.Clear();
                        if (imType != null)
                        {
                            // Item values are not contiguous. None is 0, the four lathe types are
                            // 21, 23, 25 and 27 and use images 12 to 15, and the mill types are 1
                            // to 11 with images of the same index. The lathe entries appear only
                            // when mill-lathe correction is enabled.
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillTypeNone, 0, imType[0]);
                            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                            {
                                dataListViewTable.Columns[i].ComboList.Add(COL_Lng.LatheType1, 21, imType[12]);
                                dataListViewTable.Columns[i].ComboList.Add(COL_Lng.LatheType2, 23, imType[13]);
                                dataListViewTable.Columns[i].ComboList.Add(COL_Lng.LatheType3, 25, imType[14]);
                                dataListViewTable.Columns[i].ComboList.Add(COL_Lng.LatheType4, 27, imType[15]);
                            }
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType1, 1, imType[1]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType2, 2, imType[2]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType3, 3, imType[3]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType4, 4, imType[4]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType5, 5, imType[5]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType6, 6, imType[6]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType7, 7, imType[7]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType8, 8, imType[8]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType9, 9, imType[9]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType10, 10, imType[10]);
                            dataListViewTable.Columns[i].ComboList.Add(COL_Lng.MillType11, 11, imType[11]);
                        }
                    }
                    else
                                if (i == PlusCol + 13)
                    {
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                        dataListViewTable.Columns[i].Text = COL_Lng.LatheTypeSub;
                        dataListViewTable.Columns[i].CellType = CellType.TextBox;
                    }
                    else
                                    if (i == PlusCol + 14)
                    {
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                        dataListViewTable.Columns[i].Text = COL_Lng.LatheTWidth;
                    }
                    else
                                        if (i == PlusCol + 15)
                    {
                        dataListViewTable.Columns[i].Text = COL_Lng.MillCutLength;
                    }
                    else
                                            if (i == PlusCol + 16)
                    {
                        dataListViewTable.Columns[i].Text = COL_Lng.PhaseAngle;
                    }
                    else
                                                if (i == PlusCol + 17)
                    {
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                        dataListViewTable.Columns[i].Text = COL_Lng.LatheTAngleBottom;
                    }
                    else
                                                    if (i == PlusCol + 18)
                    {
                        // The same position shows lathe thickness with mill-lathe correction, and
                        // otherwise the mill shank label with any "!" removed.
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                            dataListViewTable.Columns[i].Text = COL_Lng.LatheTThink;
                        else
                            dataListViewTable.Columns[i].Text = COL_Lng.MillShank.Replace("!", "");
                    }
                    else
                                                        if (i == PlusCol + 19)
                    {
                        // With mill-lathe correction this is the extra C column. Otherwise it is
                        // the number of teeth, and its four-entry list is rebuilt as False, False,
                        // False, True in place of the default one.
                        if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                            dataListViewTable.Columns[i].Text = COL_Lng.LatheTExtra + "C";
                        else
                            dataListViewTable.Columns[i].Text = COL_Lng.MillNrTeeth;
                        if (!COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                        {
                            if (dataListViewTable.Columns[i].ComboList == null)
                                dataListViewTable.Columns[i].ComboList = new DataListView.DataComboList();
                            else dataListViewTable.Columns[i].ComboList.Clear();
                            dataListViewTable.Columns[i].ComboList.Add("False");
                            dataListViewTable.Columns[i].ComboList.Add("False");
                            dataListViewTable.Columns[i].ComboList.Add("False");
                            dataListViewTable.Columns[i].ComboList.Add("True");
                        }
                    }
                    else
                        if (i == PlusCol + 20)
                    {
                        dataListViewTable.Columns[i].Visible = COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex];
                        dataListViewTable.Columns[i].Text = COL_Lng.LatheTExtra + "D";
                    }
                }
                else if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    // Shorter mill-lathe layout (12 columns plus PlusCol). It has only X/Y
                    // geometry and wear plus the Q combo; the next index is the end comment
                    // column.
                    if (i == PlusCol + 6)
                    {
                        dataListViewTable.Columns[i].Text = basXDiam + "X " + COL_Lng.geometry;
                    }
                    else
                        if (i == PlusCol + 7)
                    {
                        dataListViewTable.Columns[i].Text = basXDiam + "X " + COL_Lng.wear;
                    }
                    else
                        if (i == PlusCol + 8)
                    {
                        dataListViewTable.Columns[i].Text = basYDiam + "Y " + COL_Lng.geometry;
                    }
                    else
                        if (i == PlusCol + 9)
                    {
                        dataListViewTable.Columns[i].Text = basYDiam + "Y " + COL_Lng.wear;
                    }
                    else
                        if (i == PlusCol + 10)
                    {
                        dataListViewTable.Columns[i].Text = COL_Lng.Q_value;
                        dataListViewTable.Columns[i].CellType = CellType.ComboBox;
                        if (dataListViewTable.Columns[i].ComboList == null)
                            dataListViewTable.Columns[i].ComboList = new DataListView.DataComboList();
                        else dataListViewTable.Columns[i].ComboList.Clear();
                        for (int iq = 0; iq <= 9; iq++)
                            dataListViewTable.Columns[i].ComboList.Add(iq.ToString(), iq, imQs[iq]);
                    }
                }
            }
            // Runs after every column exists and before any row is added.
            ColWidthsGet();
            dataListViewTable.RowHeadersImageVisible = true;
            // Row headers show images from the same imType list used by the type combo, each 32
            // pixels wide.
            dataListViewTable.RowHeadersImageList = imType;
            dataListViewTable.RowHeadersImageWidth = 32;
            // Each row is named N1, N2, … and gets one empty sub-item per column, so every cell
            // can be addressed by column index.
            for (int i = 0; i < curToolOffsetCount; i++)
            {
                dataListViewTable.Items.Add(new DataListViewItem());
                dataListViewTable.Items[i].Text = "N" + (i + 1).ToString();
                for (int j = 0; j < dataListViewTable.Columns.Count; j++)
                {
                    dataListViewTable.Items[i].SubItems.Add("");
                }
            }
            dataListViewTable.RowHeadersCommon = COffsetInterface.ToolOffsetCommonM;
            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
            // Runs the base setup only after the table has been fully rebuilt.
            base.SetControlProperties();
        }
        /// <summary>
        /// Relabels the X and Y geometry and wear columns when axis data may have changed, so a new
        /// diameter flag on the base axes shows up as "Ø".
        /// </summary>
        protected override void SetAxisProperties(bool statuschange)
        {
            // A status change returns at once and skips the base call as well.
            if (statuschange) return;
            // The X/Y columns exist only when mill-lathe correction is enabled, so no other
            // channel is touched apart from the base call.
            if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
            {
                int axisCount = CViewAxisList.GetViewAxisListCount(this.ChannelIndex);
                int colCount = 7;
                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    if (bMoreCell)
                        colCount = 22;
                    else
                        colCount = 12;
                }
                else if (bMoreCell)
                    colCount = 22;
                else colCount = 7;
                // The count here is always 12 or 22 plus PlusCol, so the loop always reaches
                // PlusCol+9 and then breaks.
                colCount += this.PlusCol;
                int basX = Params.Channel[base.ChannelIndex].AxBaseX;
                int basY = Params.Channel[base.ChannelIndex].AxBaseY;
                string basXDiam = "";
                string basYDiam = "";
                if (basX > -1)
                {
                    if (AlnoTo.Measure.Axes.AxData[basX].Diam) basXDiam = "Ø";
                }
                if (basY > -1)
                {
                    if (AlnoTo.Measure.Axes.AxData[basY].Diam) basYDiam = "Ø";
                }
                // Only PlusCol+6 to PlusCol+9 are renamed. All other column settings, widths and
                // combo lists stay as SetControlProperties left them.
                for (int i = 0; i < colCount; i++)
                {
                    if (i == PlusCol + 6)
                    {
                        dataListViewTable.Columns[i].Text = basXDiam + "X " + COL_Lng.geometry;
                    }
                    else
                        if (i == PlusCol + 7)
                    {
                        dataListViewTable.Columns[i].Text = basXDiam + "X " + COL_Lng.wear;
                    }
                    else
                        if (i == PlusCol + 8)
                    {
                        dataListViewTable.Columns[i].Text = basYDiam + "Y " + COL_Lng.geometry;
                    }
                    else if (i == PlusCol + 9)
                    {
                        dataListViewTable.Columns[i].Text = basYDiam + "Y " + COL_Lng.wear;
                    }
                    else if (i > PlusCol + 9) break;
                }
                // Redraws the headers after relabelling, without rebuilding columns or rows.
                dataListViewTable.InvalidateColumn();
            }
            base.SetAxisProperties(statuschange);
        }
        /// <summary>
        /// Incremental update that keeps the existing columns and any row contents. It recomputes
        /// the wear limits and row count, adds or trims rows and relabels the D/R columns if the
        /// diameter mode changed.
        /// </summary>
        private void SetControlColumn()
        {
            // Uses the same wear-limit rule as SetControlProperties, so both give one range for
            // the same channel settings.
            if (COffsetInterface.LimitOfWearChannels[base.ChannelIndex] > 0d)
            {
                LimitWearMax = COffsetInterface.LimitOfWearChannels[base.ChannelIndex];
                LimitWearMin = -1d * LimitWearMax;
            }
            else
            {
                LimitWearMax = Config.LimitWearValueMax;
                if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Inch)
                {
                    LimitWearMax = Config.LimitWearValueMax / 25.4;
                }
                LimitWearMin = -1d * LimitWearMax;
            }
            // Uses the same row-count rule as the full rebuild: channel types other than Mill,
            // Lathe, or MillTurn with mill-lathe correction get zero rows.
            int curToolOffsetCount = COffsetInterface.ToolOffsetOfChannels[ChannelIndex];
            if (Params.Channel[this.ChannelIndex].Type != Params.FormTypeEnum.Mill &&
                Params.Channel[this.ChannelIndex].Type != Params.FormTypeEnum.Lathe)
            {
                if (Params.Channel[this.ChannelIndex].Type != Params.FormTypeEnum.MillTurn || COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex] != true)
                {
                    curToolOffsetCount = 0;
                }
            }
            DeleteArrayText = "\r\nN1 - N" + curToolOffsetCount;
            // Only rows beyond the current count are created, each with one empty sub-item per
            // existing column. Rows already present keep their values.
            for (int i = 0; i < curToolOffsetCount; i++)
            {
                if (dataListViewTable.Items.Count < i + 1)
                {
                    dataListViewTable.Items.Add(new DataListViewItem());
                    dataListViewTable.Items[i].Text = "N" + (i + 1).ToString();
                    for (int j = 0; j < dataListViewTable.Columns.Count; j++)
                    {
                        dataListViewTable.Items[i].SubItems.Add("");
                    }
                }
            }
            // Relabels the size columns only when diam no longer matches the mode stored in bDiam,
            // then stores the new mode.
            if (bDiam != (diam == 2))
            {
                bDiam = (diam == 2);
                // The relabelling is skipped when the table has three columns or fewer.
                if (dataListViewTable.Columns.Count > 3)
                {
                    {
                        if (diam == 2)
                        {
                            // Indexes 2 and 3, shifted by PlusCol, are the D/R geometry and wear
                            // positions set up in SetControlProperties.
                            dataListViewTable.Columns[2 + PlusCol].Text = "D " + COL_Lng.geometry;
                            dataListViewTable.Columns[3 + PlusCol].Text = "D " + COL_Lng.wear;
                        }
                        else
                        {
                            dataListViewTable.Columns[2 + PlusCol].Text = "R " + COL_Lng.geometry;
                            dataListViewTable.Columns[3 + PlusCol].Text = "R " + COL_Lng.wear;
                        }
                    }
                }
            }
            // Surplus rows are cut from the end. For example, 120 rows with a count of 99 removes
            // 21 rows starting at index 99.
            if (dataListViewTable.Items.Count > curToolOffsetCount)
            {
                dataListViewTable.Items.RemoveRange(curToolOffsetCount, dataListViewTable.Items.Count - curToolOffsetCount);
            }
            // Refreshes the scrollbar and columns after the row count and headers may have
            // changed.
            dataListViewTable.InvalidateScrollbar(false);
            dataListViewTable.InvalidateColumn();
        }

    }
}
