/*
 * Controls the mill tool offset table's column visibility, refreshes limits and headers when
 * parameters change, and runs the halving command on the selected cell. SetVisibleMenuItem maps
 * each visibility flag onto fixed column positions counted from PlusCol, and reads and updates
 * lastVisType between calls. The column layout depends on bMoreCell and on whether mill-lathe
 * correction is enabled for the channel. Params_EventParModified reacts to single parameter-list
 * indexes, or to all of them when the index is negative. miofftblDim_Command turns the current
 * cell back into a layout-relative column and reads the matching offset from COffsetInterface.
 */
using System;
using System.Windows.Forms;


using TelmeDor;
using AlnoTo;
using MiriRel;


namespace CynoNex
{
    public partial class FToffMillTable : OffsetTableBase
    {
        /// <summary>
        /// A negative type rebuilds every column's visibility from bitsVisibleColumnsM and ignores
        /// visible. A non-negative type changes only the columns of that one flag. Positions are
        /// offsets from PlusCol: 0/2 length geometry, 1/3 length wear, 4/5 their compensation, 6–9
        /// mill-lathe correction, 10 (or 6) radius geometry/wear, and 11–20 the extra radius groups
        /// that exist only when bMoreCell is set. The last column holds the comment.
        /// </summary>
        protected override void SetVisibleMenuItem(int type, bool visible)
        {
            // Only full rebuilds and types 0 to 3 invalidate the scrollbar at the end. Other types
            // skip that work.
            bool doRefresh = type >= 0 && type < 4;

            if (type < 0)
            {
                doRefresh = true;
                dataListViewTable.Columns[PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom];
                dataListViewTable.Columns[2 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom];
                dataListViewTable.Columns[1 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LWear];
                dataListViewTable.Columns[3 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LWear];
                // A compensation column is shown only when its own flag and the matching length
                // flag are both set. With Compensazione on and LWear off, column 4 can show while
                // column 5 stays hidden.
                dataListViewTable.Columns[4 + PlusCol].Visible = (bitsVisibleColumnsM[(int)Config.ColVisibles.Compensazione]) && (bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom]);
                dataListViewTable.Columns[5 + PlusCol].Visible = (bitsVisibleColumnsM[(int)Config.ColVisibles.Compensazione]) && (bitsVisibleColumnsM[(int)Config.ColVisibles.LWear]);

                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    dataListViewTable.Columns[6 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom];
                    dataListViewTable.Columns[8 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom];
                    dataListViewTable.Columns[7 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LWear];
                    dataListViewTable.Columns[9 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.LWear];
                }

                // lastVisType still holds the previous call's type here, because it is overwritten
                // only after the branches. Without mill-lathe correction, a full rebuild shows the
                // radius geometry/wear column only if the previous call was for RGeomWear.
                bool b = bitsVisibleColumnsM[(int)Config.ColVisibles.RGeomWear];
                if (lastVisType != (int)Config.ColVisibles.RGeomWear && !COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    b = false;
                // The radius geometry/wear column sits at 6 when columns 6–9 are free, that is,
                // with no extra cells and no mill-lathe correction. Otherwise it moves to 10.
                if (!bMoreCell && !COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    dataListViewTable.Columns[6 + PlusCol].Visible = (b) && bitsVisibleColumnsM[(int)Config.ColVisibles.RGeomWear];
                }
                else
                {
                    dataListViewTable.Columns[10 + PlusCol].Visible = (b) && bitsVisibleColumnsM[(int)Config.ColVisibles.RGeomWear];
                }

                // The comment appears either as the last column or, when a front column exists
                // (PlusCol > 0), as column 0. It never appears in both.
                dataListViewTable.Columns[dataListViewTable.Columns.Count - 1].Visible = (bitsVisibleColumnsM[(int)Config.ColVisibles.Commento]) && !VisibleCommentFront;
                if (PlusCol > 0)
                    dataListViewTable.Columns[0].Visible = (bitsVisibleColumnsM[(int)Config.ColVisibles.Commento]) && VisibleCommentFront;

                if (bMoreCell)
                {
                    // Columns 11, 13, 14, 17 and 20 exist only with mill-lathe correction. The
                    // other extra radius columns depend only on bMoreCell.
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[11 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RGeom];
                    }
                    dataListViewTable.Columns[12 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RGeom];
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[13 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RGeom];
                    }
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[14 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RWear];
                    }
                    dataListViewTable.Columns[15 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RWear];
                    dataListViewTable.Columns[16 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RSum];
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[17 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RSum];
                    }
                    dataListViewTable.Columns[18 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RCompCur];
                    dataListViewTable.Columns[19 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RCompTot];
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[20 + PlusCol].Visible = bitsVisibleColumnsM[(int)Config.ColVisibles.RCompTot];
                    }
                }
            }
            else if (type == (int)Config.ColVisibles.LGeom)
            {
                dataListViewTable.Columns[PlusCol].Visible = visible;
                dataListViewTable.Columns[2 + PlusCol].Visible = visible;
                // Column 4 is recomputed from the stored flags rather than from visible. This
                // relies on bitsVisibleColumnsM already holding the new LGeom state.
                dataListViewTable.Columns[4 + PlusCol].Visible = (bitsVisibleColumnsM[(int)Config.ColVisibles.Compensazione]) && (bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom]);
                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    dataListViewTable.Columns[6 + PlusCol].Visible = visible;
                    dataListViewTable.Columns[8 + PlusCol].Visible = visible;
                }
            }
            else if (type == (int)Config.ColVisibles.LWear)
            {
                dataListViewTable.Columns[1 + PlusCol].Visible = visible;
                dataListViewTable.Columns[3 + PlusCol].Visible = visible;
                dataListViewTable.Columns[5 + PlusCol].Visible = (bitsVisibleColumnsM[(int)Config.ColVisibles.Compensazione]) && (bitsVisibleColumnsM[(int)Config.ColVisibles.LWear]);
                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    dataListViewTable.Columns[7 + PlusCol].Visible = visible;
                    dataListViewTable.Columns[9 + PlusCol].Visible = visible;
                }
            }
            else if (type == (int)Config.ColVisibles.RGeomWear)
            {
                // Same placement rule as the full rebuild: column 10 with mill-lathe correction,
                // else column 6.
                if (!bMoreCell)
                {
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[10 + PlusCol].Visible = visible;
                    }
                    else if (6 + PlusCol < dataListViewTable.Columns.Count - 1)
                    {
                        dataListViewTable.Columns[6 + PlusCol].Visible = visible;
                    }
                    else if (doRefresh)
                        doRefresh = false;
                }
                else
                    dataListViewTable.Columns[10 + PlusCol].Visible = visible;
            }
            else if (type == (int)Config.ColVisibles.Commento)
            {
                dataListViewTable.Columns[dataListViewTable.Columns.Count - 1].Visible = visible && !VisibleCommentFront;
                if (PlusCol > 0)
                    dataListViewTable.Columns[0].Visible = visible && VisibleCommentFront;
            }
            else if (type == (int)Config.ColVisibles.RGeom)
            {
                if (bMoreCell)
                {
                    dataListViewTable.Columns[12 + PlusCol].Visible = visible;
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[11 + PlusCol].Visible = visible;
                        dataListViewTable.Columns[13 + PlusCol].Visible = visible;
                    }
                }
            }
            else if (type == (int)Config.ColVisibles.Compensazione)
            {
                // Uses visible for the compensation flag itself but the stored flags for the
                // length columns. Both compensation columns therefore still follow the geometry
                // and wear visibility.
                dataListViewTable.Columns[4 + PlusCol].Visible = (visible) && (bitsVisibleColumnsM[(int)Config.ColVisibles.LGeom]);
                dataListViewTable.Columns[5 + PlusCol].Visible = (visible) && (bitsVisibleColumnsM[(int)Config.ColVisibles.LWear]);
            }
            else if (type == (int)Config.ColVisibles.RSum)
            {
                if (bMoreCell)
                {
                    dataListViewTable.Columns[16 + PlusCol].Visible = visible;
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[17 + PlusCol].Visible = visible;
                    }
                }
            }
            else if (type == (int)Config.ColVisibles.RWear)
            {
                if (bMoreCell)
                {
                    dataListViewTable.Columns[15 + PlusCol].Visible = visible;
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[14 + PlusCol].Visible = visible;
                    }
                }
            }
            else if (type == (int)Config.ColVisibles.RCompTot)
            {
                if (bMoreCell)
                {
                    dataListViewTable.Columns[19 + PlusCol].Visible = visible;
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                    {
                        dataListViewTable.Columns[20 + PlusCol].Visible = visible;
                    }
                }
            }
            else if (type == (int)Config.ColVisibles.RCompCur)
            {
                if (bMoreCell)
                {
                    dataListViewTable.Columns[18 + PlusCol].Visible = visible;
                }
            }
            // Stored so the next full rebuild can tell whether RGeomWear was the last type
            // changed.
            lastVisType = type;
            if (doRefresh)
                dataListViewTable.InvalidateScrollbar(true);
            // The base class runs after the local column changes, so it sees the updated layout.
            base.SetVisibleMenuItem(type, visible);
        }

        /// <summary>
        /// A negative listindex refreshes every dependent value at once. Otherwise only the one
        /// matching index is handled: 1402, 1415 or 1416.
        /// </summary>
        protected override void Params_EventParModified(int listindex, int valueindex)
        {
            if ((listindex < 0) || (listindex == 1402))
                GetParamValue();
            if ((listindex < 0) || (listindex == 1415))
            {
                // A positive per-channel limit is used as-is and mirrored to a symmetric range.
                // For example, a limit of 0.5 gives LimitWearMax 0.5 and LimitWearMin -0.5.
                if (COffsetInterface.LimitOfWearChannels[base.ChannelIndex] > 0)
                {
                    LimitWearMax = COffsetInterface.LimitOfWearChannels[base.ChannelIndex];
                    LimitWearMin = -1 * LimitWearMax;
                }
                else
                {
                    // The configured default is in millimetres and is divided by 25.4 for inch
                    // channels. For example, 2.54 becomes 0.1, giving a range of -0.1 to 0.1.
                    LimitWearMax = Config.LimitWearValueMax;
                    if (AlnoTo.Parameters.Params.Channel[ChannelIndex].Inch)
                        LimitWearMax = Config.LimitWearValueMax / 25.4;
                    LimitWearMin = -1 * LimitWearMax;
                }
            }
            if ((listindex < 0) || (listindex == 1416))
                RefreshColumnsText();
            base.Params_EventParModified(listindex, valueindex);
        }

        /// <summary>
        /// Releases the entries of imTDir before the base close logic runs. Any error raised while
        /// clearing is ignored, so closing always continues.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                if (imTDir != null)
                    for (int m = 0; m < imTDir.Length; m++)
                        imTDir[m] = null;
            }
            catch { }

            base.OnClosed(e);
        }

        /// <summary>
        /// Reads the offset in the current cell and passes half of it to the table's ValueHalfing.
        /// The command stops without action when permission level 2 is denied.
        /// </summary>
        protected override void miofftblDim_Command()
        {
            try
            {
                if (!GalveNia.CUser.GetPermissions(this, 2))
                    return;
                int colIndex = dataListViewTable.CurrentColIndex;
                // A front comment column at position 0 is treated as the trailing comment column.
                // It then fails the check below and the command does nothing.
                if ((PlusCol > 0) && (colIndex == 0))
                    colIndex = dataListViewTable.Columns.Count - 1;
                // Data columns are shifted back by PlusCol so that 0 always means the first offset
                // column. The comment index is left unshifted so it stays equal to Count - 1.
                if (colIndex < dataListViewTable.Columns.Count - 1)
                    colIndex -= PlusCol;

                // Column 4 is explicitly excluded. Column 5 and columns past 9 fall through the
                // branches with valueTD still NaN, so nothing is done for them either.
                if (colIndex == 4)
                    return;
                if (colIndex < dataListViewTable.Columns.Count - 1)
                {
                    double valueTD = double.NaN;
                    // Converts the channel row into the global tool-offset number. A negative
                    // result means the row has no offset, and the command then does nothing.
                    int offsIndex = COffset.CalGlobalToolOffsetNumber(ChannelIndex, dataListViewTable.CurrentRowIndex, AlnoTo.Parameters.Params.FormTypeEnum.Mill);
                    if (offsIndex > -1)
                    {
                        int offsIndex1 = offsIndex;
                        int ChIx = -1;
                        // With NewSaveToFram, offsets are addressed by channel and row. Otherwise
                        // they are addressed by the global index with -1 as the channel. ChIx and
                        // offsIndex1 carry the same choice for the turning offsets read below.
                        if (Config.NewSaveToFram)
                        {
                            offsIndex1 = dataListViewTable.CurrentRowIndex;
                            ChIx = ChannelIndex;
                        }
                        if (colIndex == 0) // Geom
                        {
                            if (Config.NewSaveToFram)
                                valueTD = COffsetInterface.ToolOffsetMill.LGeom[ChannelIndex, dataListViewTable.CurrentRowIndex];
                            else
                                valueTD = COffsetInterface.ToolOffsetMill.LGeom[-1, offsIndex];
                        }
                        else if (colIndex == 1) // Wear
                        {
                            if (Config.NewSaveToFram)
                                valueTD = COffsetInterface.ToolOffsetMill.LWear[ChannelIndex, dataListViewTable.CurrentRowIndex];
                            else
                                valueTD = COffsetInterface.ToolOffsetMill.LWear[-1, offsIndex];
                        }
                        else if (colIndex == 2)
                        {
                            // Radius values are multiplied by diam before halving, so the value
                            // passed depends on how diam is set for this table.
                            if (Config.NewSaveToFram)
                                valueTD = COffsetInterface.ToolOffsetMill.RGeom[ChannelIndex, dataListViewTable.CurrentRowIndex] * diam;
                            else
                                valueTD = COffsetInterface.ToolOffsetMill.RGeom[-1, offsIndex] * diam;
                        }
                        else if (colIndex == 3)
                        {
                            if (Config.NewSaveToFram)
                                valueTD = COffsetInterface.ToolOffsetMill.RWear[ChannelIndex, dataListViewTable.CurrentRowIndex] * diam;
                            else
                                valueTD = COffsetInterface.ToolOffsetMill.RWear[-1, offsIndex] * diam;
                        }
                        else if (colIndex == 6)
                        {
                            // When the channel's base X axis is a diameter axis, the value is
                            // doubled, so halving returns the stored value. For example, 5.0
                            // becomes 10.0 and then 5.0 is passed. On a radius axis, 5.0 passes as
                            // 2.5.
                            int axIndexX = AlnoTo.Parameters.Params.Channel[base.ChannelIndex].AxBaseX;
                            double d = 1;
                            if ((axIndexX > -1) && (AlnoTo.Measure.Axes.AxData[axIndexX].Diam))
                                d = 2;
                            // The third index selects the axis component: 0 here for X, and 1 for
                            // Y in the branches below.
                            valueTD = COffsetInterface.ToolOffsetTurn.Geom[ChIx, offsIndex1, 0, true] * d;
                        }
                        else if (colIndex == 7)
                        {
                            int axIndexX = AlnoTo.Parameters.Params.Channel[base.ChannelIndex].AxBaseX;
                            double d = 1;
                            if ((axIndexX > -1) && (AlnoTo.Measure.Axes.AxData[axIndexX].Diam))
                                d = 2;
                            valueTD = COffsetInterface.ToolOffsetTurn.Wear[ChIx, offsIndex1, 0, true] * d;
                        }
                        else if (colIndex == 8)
                        {
                            // Same diameter handling as for X, applied to the base Y axis and the
                            // Y component of the turning offset.
                            int axIndexY = AlnoTo.Parameters.Params.Channel[base.ChannelIndex].AxBaseY;
                            double d = 1;
                            if ((axIndexY > -1) && (AlnoTo.Measure.Axes.AxData[axIndexY].Diam))
                                d = 2;
                            valueTD = COffsetInterface.ToolOffsetTurn.Geom[ChIx, offsIndex1, 1, true] * d;
                        }
                        else if (colIndex == 9)
                        {
                            int axIndexY = AlnoTo.Parameters.Params.Channel[base.ChannelIndex].AxBaseY;
                            double d = 1;
                            if ((axIndexY > -1) && (AlnoTo.Measure.Axes.AxData[axIndexY].Diam))
                                d = 2;
                            valueTD = COffsetInterface.ToolOffsetTurn.Wear[ChIx, offsIndex1, 1, true] * d;
                        }
                        // NaN marks a column with no matching offset, so ValueHalfing is reached
                        // only when a value was actually read.
                        if (!double.IsNaN(valueTD))
                            dataListViewTable.ValueHalfing(valueTD / 2);
                    }
                }
            }
            catch (Exception EE)
            {
                // Builds a text from the memory-exception details plus the stack trace. It is sent
                // to the message system and shown in a box, and a failure of the box itself is
                // ignored.
                string Exc = Config.GetMemoryException(EE);
                Exc += " - " + EE.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0,
                    Exc);
                try { VELRETORMessageBox.Show(null, Exc); }
                catch { }
            }
        }
    }
}
