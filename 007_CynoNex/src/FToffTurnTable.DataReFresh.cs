/*
 * Fills the visible rows of the turning tool-offset grid and keeps the grid's edit state and wear
 * limits in step with channel parameters. DataReFresh walks only the rows on screen and reads each
 * offset once in bulk through ToolCompTurn, plus ToolSolidLathe for the extra tool cells. When the
 * bulk read fails, it reads cell by cell from COffsetInterface.ToolOffsetTurn instead. The
 * ChannelIndex setter and Params_EventParModified apply the same rule to make the second table
 * read-only, and the parameter handler also recomputes LimitWearMax and LimitWearMin. FirstTable
 * chooses the column layout: geometry and wear pairs plus radius, Q and tool cells for the first
 * table, and one geometry column per axis for the second.
 */
using System;
using System.Windows.Forms;
using ncUsrLib = TelmeDor;
using ncInterface = AlnoTo;
using MiriRel;
using TelmeDor;
using AlnoTo.Direct;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Parameters;

namespace CynoNex
{
    public partial class FToffTurnTable : OffsetTableBase
    {
        #region Events
        /// <summary>
        /// Rewrites cell text only for rows currently on screen; rows outside
        /// VisibleItemsMin..VisibleItemsMax keep whatever text they had.
        /// </summary>
        protected override void DataReFresh()
        {
            // Three axes map onto the grid; with FirstTable each axis has a geometry and a wear
            // column (geomcount 2), otherwise only a geometry column (geomcount 1).
            int axesCountt = 3;
            int geomcount = 2;
            if (!FirstTable)
                geomcount = 1;
            int axindex = 0;
            int index = 0;
            double value = 0.0;
            string format = "";
            int decimals = 0;

            // When modal group 6 of the channel reads 20 or 70, the header shows the inch unit and
            // one more decimal than the channel increment is used.
            if (ncInterface.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || ncInterface.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70)
            {
                decimals = ncInterface.Parameters.Params.ChIncrement[ChannelIndex] + 1;
                this.dataListViewTable.RowHeadersText = "[" + ncUsrLib.CommonText.TextUnitInch + "]";
            }
            else
            {
                decimals = ncInterface.Parameters.Params.ChIncrement[ChannelIndex];
                this.dataListViewTable.RowHeadersText = "[" + ncUsrLib.CommonText.TextUnitMm + "]";
            }
            // Example: ChIncrement 3 gives {0:F4} in the inch case and {0:F3} otherwise.
            format = "{0:F" + decimals + "}";

            int rval = 0, offsetindex = 0;

            string rstrval = "";

            Byte Qvalue = 0;

            double xGeom = 0.0;
            double yGeom = 0.0;
            double zGeom = 0.0;

            double rGeom = 0.0;

            double xWear = 0.0;
            double yWear = 0.0;
            double zWear = 0.0;

            double rWear = 0.0;

            ToolSolidLathe.eSolidToolDir solidToolDir = (ToolSolidLathe.eSolidToolDir)0;
            ToolSolid.eToolSolidType solidToolTyp = (ToolSolid.eToolSolidType)0;
            int toolNum = 0;
            int toolTypeImageIndex = -1;
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            double l = 0.0;
            double d = 0.0;
            double r = 0.0;
            double alpha = 0.0;
            double beta = 0.0;

            // The loop starts at the first visible number, stops past VisibleItemsMax, and maps
            // each visual number to its real row through GetLineRowFromVisNr.
            for (int i = this.dataListViewTable.VisibleItemsMin; i < this.dataListViewTable.Items.Count; i++)
            {
                if (i > this.dataListViewTable.VisibleItemsMax)
                {
                    break;
                }

                index = this.dataListViewTable.GetLineRowFromVisNr(i);

                // A mapped row beyond the item list ends the pass instead of indexing out of
                // range.
                if (index >= this.dataListViewTable.Items.Count)
                {
                    break;
                }

                // offsetindex is the global offset number of this row in the channel; a value
                // below 0 leaves every cell of the row blank further down.
                offsetindex = COffset.CalGlobalToolOffsetNumber(ChannelIndex, index, ncInterface.Parameters.Params.FormTypeEnum.Lathe);
                int offsetindex2 = offsetindex;
                int channelOfTool = -1;
                int rvalQ = -1;
                int rvalToolTyp = -1;
                // With NewSaveToFram the store is addressed by channel and local row, otherwise by
                // channel -1 and the global number; the pair (channelOfTool, offsetindex2) is used
                // for every read of this row, bulk and per cell.
                if (TelmeDor.Config.NewSaveToFram)
                {
                    offsetindex2 = index;
                    channelOfTool = ChannelIndex;
                }
                // The first-table bulk read fills geometry and wear for each axis plus radius and
                // Q; the second table only gets X, Y and Z geometry.
                if (FirstTable)
                    rvalQ = ToolCompTurn.GetAllDataFirst(channelOfTool, offsetindex2, ref xGeom, ref xWear, ref yGeom, ref yWear, ref zGeom,
                                                                                ref zWear, ref rGeom, ref rWear, ref Qvalue);
                else
                    rvalQ = ToolCompTurn.GetAllDataSec(channelOfTool, offsetindex2, ref xGeom, ref yGeom, ref zGeom);

                // A non-zero return is reported as message 902 and kept in rvalQ, which makes
                // every cell below read its value individually from
                // COffsetInterface.ToolOffsetTurn instead of from the bulk locals.
                if (rvalQ != 0)
                {
                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0,
                        "Offsetindex All I:" + offsetindex2 + " ch:" + channelOfTool + " ret" + rvalQ);
                }

                // Reset to -1 for each row, so a row that skips the tool-type read does not keep
                // the image index computed for an earlier row.
                toolTypeImageIndex = -1;
                if (FirstTable && bMoreCell)
                {
                    // Solid-tool data is read only for the first table with the extra cells
                    // enabled; on failure every out value is zeroed and reported, so the image
                    // index then comes from tool type 0.
                    rvalToolTyp = ToolSolidLathe.GetAllData(channelOfTool, offsetindex2,
                                                            ref solidToolTyp, ref solidToolDir, ref toolNum, ref x, ref y, ref z,
                                                            ref l, ref d, ref r, ref alpha, ref beta);
                    if (rvalToolTyp != 0)
                    {
                        solidToolTyp = (ToolSolid.eToolSolidType)0;
                        solidToolDir = (ToolSolidLathe.eSolidToolDir) 0;
                        toolNum = 0;
                        x = 0;
                        y = 0;
                        z = 0;
                        l = 0;
                        d = 0;
                        r = 0;
                        alpha = 0;
                        beta = 0;
                        CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0, 
                            "Offsetindex All3D I:" + offsetindex2 + " ch:" + channelOfTool + " ret" + rvalToolTyp);

                    }
                    toolTypeImageIndex = GetToolTypeImageIndex(solidToolTyp);
                }
                this.dataListViewTable.Items[index].ImageIndex = toolTypeImageIndex;


                // Columns before PlusCol are skipped; rval is the column number counted from the
                // first data column.
                for (int col = this.PlusCol; col < this.dataListViewTable.Columns.Count; col++)  //PLUSTTT
                {
                    rval = col - this.PlusCol;

                    // Example with FirstTable: rval 3 gives axindex 1 and rval % 2 = 1, the Y wear
                    // cell; rval 6 gives 6 / 2 = 3, not below 3, so axindex is -1 and rval - 6 = 0
                    // picks the radius cell. For the second table, rval 3 and up give axindex -1
                    // and a negative rval - 6, so they end in the comment branches.
                    if ((rval / geomcount) < axesCountt)
                    {
                        axindex = rval / geomcount;
                    }
                    else
                    {
                        axindex = -1;
                    }

                    // Cleared per cell so that any branch setting nothing writes an empty string,
                    // which also clears older text.
                    rstrval = "";

                    // Rows without a global offset number stay blank in every column.
                    if (offsetindex > -1)
                    {
                        if (axindex != -1)
                        {
                            // An axis slot with no configured axis (axisNum -1) gives an empty
                            // cell.
                            int axisNum = COffsetInterface.TurnBaseAxisGlobal[ChannelIndex][axindex];
                            if (axisNum > -1)
                            {
                                if (offsetindex > -1)
                                {
                                    // Even rval selects geometry and odd rval selects wear; with
                                    // geomcount 1, every axis column is geometry.
                                    if ((rval % geomcount) == 0) //GEOMETRY
                                    {
                                        if (rvalQ == 0)
                                        {
                                            if (axindex == 2)
                                                value = zGeom;
                                            else if (axindex == 1)
                                                value = yGeom;
                                            else
                                                value = xGeom;
                                        }
                                        else
                                            value = COffsetInterface.ToolOffsetTurn.Geom[channelOfTool, offsetindex2, axindex, FirstTable];
                                        // Diameter axes show twice the stored value, e.g. a stored
                                        // 5.0 appears as 10.0, before InchDetCalculatorIn is
                                        // applied with true as the third argument for non-rotary
                                        // axes.
                                        if (ncInterface.Measure.Axes.AxData[axisNum].Diam)
                                            value *= 2;
                                        value = ncInterface.Channel.Positions.InchDetCalculatorIn(value, ChannelIndex, !ncInterface.Measure.Axes.AxData[axisNum].Rotary);
                                    }
                                    else //WEAR
                                    {
                                        if (rvalQ == 0)
                                        {
                                            if (axindex == 2)
                                                value = zWear;
                                            else if (axindex == 1)
                                                value = yWear;
                                            else
                                                value = xWear;
                                        }
                                        else
                                            value = COffsetInterface.ToolOffsetTurn.Wear[channelOfTool, offsetindex2, axindex, FirstTable];
                                        if (ncInterface.Measure.Axes.AxData[axisNum].Diam)
                                            value *= 2;
                                        value = ncInterface.Channel.Positions.InchDetCalculatorIn(value, ChannelIndex, !ncInterface.Measure.Axes.AxData[axisNum].Rotary);
                                    }
                                }
                                else
                                {
                                    value = 0.0;
                                }
                                // Replace keeps a point as the decimal separator whatever
                                // separator the current culture produces.
                                rstrval = String.Format(format, value).Replace(",", ".");
                            }
                        }
                        else if (((rval - (axesCountt * 2)) == 0)) //RADIUS
                        {
                            // rGeom from the bulk read is reused unless that read failed.
                            if (rvalQ != 0)
                                rGeom = COffsetInterface.ToolOffsetTurn.RGeom[channelOfTool, offsetindex2, FirstTable];
                            value = ncInterface.Channel.Positions.InchDetCalculatorIn(rGeom, ChannelIndex, true);
                            rstrval = String.Format(format, value).Replace(",", ".");

                        }
                        else if (((rval - (axesCountt * 2)) == 1)) //RADIUS WEAR
                        {
                            if (rvalQ != 0)
                                rWear = COffsetInterface.ToolOffsetTurn.RWear[channelOfTool, offsetindex2, FirstTable];
                            value = ncInterface.Channel.Positions.InchDetCalculatorIn(rWear, ChannelIndex, true);
                            rstrval = String.Format(format, value).Replace(",", ".");

                        }
                        else if (((rval - (axesCountt * 2)) == 2)) //Q
                        {
                            // Q is shown as a plain integer, without the unit format.
                            if (rvalQ != 0)
                                rstrval = COffsetInterface.ToolOffsetTurn.QValue[channelOfTool, offsetindex2, FirstTable].ToString();
                            else
                                rstrval = Qvalue.ToString();
                        }
                        else if (bMoreCell)
                        {
                            if (((rval - (axesCountt * 2)) == 3)) //TOOL ORIENTATION
                            {
                                if (rvalToolTyp == 0)
                                    rstrval = ((int)solidToolDir).ToString();
                            }
                            else if (((rval - (axesCountt * 2)) == 4)) //TOOL TYPE
                            {
                                if (rvalToolTyp == 0)
                                    rstrval = ((int)solidToolTyp).ToString();
                            }
                            else if (((rval - (axesCountt * 2)) == 5)) //TOOL NUMBER
                            {
                                if (rvalToolTyp == 0)
                                    rstrval = toolNum.ToString();
                            }
                            else if (((rval - (axesCountt * 2)) == 6)) //LENGTH
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(l, ChannelIndex, true);
                                    rstrval = String.Format(format, value).Replace(",", ".");
                                }
                            }
                            else if (((rval - (axesCountt * 2)) == 7)) //DIAMETER
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(d, ChannelIndex, true);
                                    rstrval = String.Format(format, value).Replace(",", ".");
                                }
                            }
                            else if (((rval - (axesCountt * 2)) == 8)) //ALPHA
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(z, ChannelIndex, false);
                                    rstrval = String.Format(format, z).Replace(",", ".");
                                }
                            }
                            else if (((rval - (axesCountt * 2)) == 9)) //CORNER ALPHA
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(beta, ChannelIndex, false);
                                    rstrval = String.Format(format, value).Replace(",", ".");
                                }
                            }
                            else if (((rval - (axesCountt * 2)) == 10)) //RADIUS
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(x, ChannelIndex, true);
                                    rstrval = String.Format(format, value).Replace(",", ".");
                                }
                            }
                            else if (((rval - (axesCountt * 2)) == 11)) //WIDTH BOTTOM
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(r, ChannelIndex, true);
                                    rstrval = String.Format(format, value).Replace(",", ".");
                                }
                            }
                            else if (((rval - (axesCountt * 2)) == 12)) //WIDTH TOP
                            {
                                if (rvalToolTyp == 0)
                                {
                                    value = ncInterface.Channel.Positions.InchDetCalculatorIn(alpha, ChannelIndex, true);
                                    rstrval = String.Format(format, value).Replace(",", ".");
                                }
                            }
                            else //COMMENT
                            {
                                rstrval = COffsetInterface.ToolOffsetTurn.Comment[channelOfTool, offsetindex2, FirstTable];
                            }

                            // Combo columns hold an ID in rstrval, which is replaced by the Text
                            // of the list entry with that ID, or by None when no entry has it; an
                            // empty value looks up ID -1.
                            if (this.dataListViewTable.Columns[col].CellType == TelmeDor.CellType.ComboBox)
                            {
                                if (this.dataListViewTable.Columns[col].ComboList != null)
                                {
                                    int it = -1;
                                    int id = -1;

                                    if (rstrval.Length > 0)
                                        id = Convert.ToInt32(rstrval);

                                    for (int x2 = 0; x2 < this.dataListViewTable.Columns[col].ComboList.Count; x2++)
                                    {
                                        if (this.dataListViewTable.Columns[col].ComboList[x2].ID == id)
                                        {
                                            it = x2;
                                            break;
                                        }
                                    }

                                    if (it > -1 && it < this.dataListViewTable.Columns[col].ComboList.Count)
                                    {
                                        rstrval = this.dataListViewTable.Columns[col].ComboList[it].Text;
                                    }
                                    else
                                    {
                                        rstrval = "None";
                                    }
                                }
                            }
                            else if (this.dataListViewTable.Columns[col].CellType == TelmeDor.CellType.CheckBox)
                            {
                                if (this.dataListViewTable.Items[index].Visible)
                                    rstrval = "1";
                                else
                                    rstrval = "0";
                            }
                        }
                        else //COMMENT
                        {
                            rstrval = COffsetInterface.ToolOffsetTurn.Comment[channelOfTool, offsetindex2, FirstTable];
                        }
                    }

                    this.dataListViewTable.Items[index].SubItems[col].Text = rstrval;

                    // When leading columns are skipped, the text written to the row's last subitem
                    // is also copied into subitem 0.
                    if ((this.PlusCol > 0) && (col == (this.dataListViewTable.Items[index].SubItems.Count - 1)))  //PLUSTTT
                    {
                        this.dataListViewTable.Items[index].SubItems[0].Text = rstrval;
                    }
                }
            }
            // InvalidateData runs once after all visible rows are written, and then the base class
            // refresh follows.
            this.dataListViewTable.InvalidateData();
            base.DataReFresh();
        }
        #endregion

        #region Properties
        /// <summary>
        /// A new value is first mapped through GetChannelIndexFromParam for the lathe form type,
        /// the second table's read-only state is taken from the mapped channel, and
        /// SetControlColumn runs only after the base index is stored; assigning the current value
        /// again stores it without mapping or rebuilding columns.
        /// </summary>
        public override int ChannelIndex
        {
            get
            {
                return base.ChannelIndex;
            }

            set
            {
                if (this.ChannelIndex != value)
                {
                    value = GetChannelIndexFromParam(value, ncInterface.Parameters.Params.FormTypeEnum.Lathe);
                    if (!FirstTable)
                    {
                        Int64 i64Val = 0;
                        System.TypeCode typeCode = System.TypeCode.Empty;
                        // Only the second table is gated: it is editable when bit 0x10 of machine
                        // parameter 1414 for the channel is set, and read-only when the bit is
                        // clear or the read returns a negative code.
                        if (0 <= Params.GetInt64(1414u, (uint)value, Params.ePrmSrc.Machine, ref i64Val, ref typeCode))
                        {
                            if ((i64Val & 0x10) != 0)
                                dataListViewTable.ReadOnly = false;
                            else
                                dataListViewTable.ReadOnly = true;
                        }
                        else
                            dataListViewTable.ReadOnly = true;
                    }
                    base.ChannelIndex = value;
                    SetControlColumn();
                }
                else
                    base.ChannelIndex = value;
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// A listindex below 0 runs both updates, otherwise only the block for the modified
        /// parameter runs; the base handler is always called last.
        /// </summary>
        protected override void Params_EventParModified(int listindex, int valueindex)
        {
            if (listindex < 0 || listindex == 1415)
            {
                // A positive per-channel limit wins; otherwise the configured maximum is used,
                // divided by 25.4 for an inch channel (e.g. 2.54 becomes 0.1), and the minimum
                // always mirrors the maximum with opposite sign.
                if (0 < COffsetInterface.LimitOfWearChannels[this.ChannelIndex])
                {
                    LimitWearMax = COffsetInterface.LimitOfWearChannels[this.ChannelIndex];
                    LimitWearMin = (-1 * LimitWearMax);
                }
                else
                {
                    LimitWearMax = ncUsrLib.Config.LimitWearValueMax;
                    if (ncInterface.Parameters.Params.Channel[ChannelIndex].Inch)
                        LimitWearMax = ncUsrLib.Config.LimitWearValueMax / 25.4;
                    LimitWearMin = (-1 * LimitWearMax);
                }
            }
            if (listindex < 0 || listindex == 1414)
            {
                // Same read-only rule as in the ChannelIndex setter, reapplied when parameter 1414
                // changes.
                if (!FirstTable)
                {
                    int channelIndex = ChannelIndex;
                    Int64 i64Val = 0;
                    System.TypeCode typeCode = System.TypeCode.Empty;
                    if (0 <= Params.GetInt64(1414u, (uint)channelIndex, Params.ePrmSrc.Machine, ref i64Val, ref typeCode))
                    {
                        if ((i64Val & 0x10) != 0)
                            dataListViewTable.ReadOnly = false;
                        else
                            dataListViewTable.ReadOnly = true;
                    }
                    else
                        dataListViewTable.ReadOnly = true;
                }
            }

            base.Params_EventParModified(listindex, valueindex);
        }
        #endregion
    }
}
