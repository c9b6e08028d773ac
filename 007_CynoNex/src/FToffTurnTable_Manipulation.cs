/*
 * Validates one edited cell of a lathe tool offset grid and writes the result straight into the
 * turning tool offset store or into the solid lathe tool data. The handler checks permissions and
 * maps the grid column to a logical field. It then resolves the tool offset number and parses the
 * text, either as an absolute value or, with a leading I, as an increment. For most fields the
 * same sequence runs: read the old value, write the new one, read it back, queue an undo record
 * only if the stored value changed, and send a log message. FirstTable selects the column layout,
 * storage slot, undo type and message code, so one method serves both the first and second table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using System.Globalization;
using TelmeDor;
using AlnoTo;
using AlnoTo.Common;
using AlnoTo.Channel;
using AlnoTo.Direct;
using AlnoTo.Parameters;
using AlnoTo.Measure;
using MiriRel;
using GalveNia;

namespace CynoNex
{
    public partial class FToffTurnTable : OffsetTableBase
    {
        #region Manipulation

        /// <summary>
        /// Cell validation handler. sender is the grid, value the edited text, row the offset row
        /// and col the raw grid column. id marks a special call when below -1, and it supplies the
        /// enum value for the direction and type cells. Setting e.Cancel rejects the edit. Some
        /// error paths only show a message box and return, and leave e.Cancel untouched.
        /// </summary>
        private void dataListViewTable_ValidatingData(object sender, string value, int id, int row, int col, System.ComponentModel.CancelEventArgs e)
        {
            // Suffix added to the undo text and log line of every value edit when the call came
            // without event args or with id below -1. Comment edits never add it, so for them it
            // stays empty.
            string ExtraUndoMessage = "";
            if (e == null || id < -1)
            {
                ExtraUndoMessage = " (/2)";
                // Creating a local CancelEventArgs lets the later e.Cancel assignments run without
                // null checks. No caller holds this instance, so cancelling through it has no
                // outside effect.
                if (e == null) e = new CancelEventArgs();
            }
            // Permission level 2 is required for any edit. Without it the edit is cancelled before
            // anything is read or written.
            if (!CUser.GetPermissions(this, 2))
            {
                e.Cancel = true;
                return;
            }
            // Maps the grid column to a logical column. When PlusCol leading columns exist, grid
            // column 0 is treated as the comment column and every other column except the last
            // shifts left by PlusCol. Example with PlusCol 1 and 20 columns: col 0 becomes 19
            // (comment), col 3 becomes 2, col 19 stays 19. With PlusCol 0, IntCol equals col.
            int IntCol = col;
            if (PlusCol > 0 && IntCol == 0) IntCol = dataListViewTable.Columns.Count - 1;
            else if (IntCol != dataListViewTable.Columns.Count - 1) IntCol -= PlusCol;

            // The divider is the number of logical columns per axis. The first table has a
            // geometry and a wear column for each axis (2), and the second table has one column
            // per axis (1). IntCol / divider gives the axis, and IntCol % divider separates
            // geometry from wear.
            int divider = 2;
            if (!FirstTable) divider = 1;
            // A single undo record per call. Whichever branch runs fills it, and it is queued only
            // when old and new values differ.
            COffset.WoffUndoVal WoffToUndoBuf = new COffset.WoffUndoVal();

            // Three axis column groups come before the special fields. With divider 2 they occupy
            // logical columns 0 to 5, and with divider 1 columns 0 to 2.
            int NrVirtualAxis = 3;

            // Derives the global tool offset number for this channel and row in lathe form. A
            // negative result means the row lies outside the configured range.
            int ToolGlobalCorrNumber =
                COffset.CalGlobalToolOffsetNumber(ChannelIndex, row, Params.FormTypeEnum.Lathe);

            // Out of range: shows an error naming the configured maximum, then returns without
            // writing and without setting e.Cancel.
            if(ToolGlobalCorrNumber < 0)
            {
                VELRETORMessageBox.Show(this, "Global cellnumber out of range [1-" + AlnoTo.Direct.Config.NumberOfMaxToolOffsets + "]", "Error");
                return;
            }

            // Sets the addressing pair used for every store read and write below. By default it is
            // channel -1 with the global offset number. Undo records and log messages always use
            // ChannelIndex and row instead, whichever pair is active.
            int ToolGlobalCorrNumberNew = ToolGlobalCorrNumber;
            int ChannelNewIndex = -1;
            // When NewSaveToFram is set, the store is addressed by the real channel index and the
            // table row instead of the global number. Example: row 7 on channel 1 is addressed as
            // (1, 7).
            if (TelmeDor.Config.NewSaveToFram)
            {
                ToolGlobalCorrNumberNew = row;
                ChannelNewIndex = ChannelIndex;
            }
            // The first table logs with code 123 and EventID 4. The second table uses code 136 and
            // EventID + 1, which is 5.
            int EventID = 4;


            // The last logical column is the comment. IntCol reaches it for the last grid column
            // and, when PlusCol is set, for grid column 0.
            if (IntCol == ((TelmeDor.DataListView)sender).Columns.Count - 1) // Comment Edited
            {
                // The comment text is stored as entered, with no parsing. Old and new are read
                // from the store on either side of the write, so the undo record holds what the
                // store actually contains.
                WoffToUndoBuf.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];
                COffsetInterface.ToolOffsetTurn.Comment[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable] = value;
                WoffToUndoBuf.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];

                // The undo record is keyed by ChannelIndex and the visible row. This holds even
                // when the store itself was addressed with channel -1 and the global number.
                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                WoffToUndoBuf.OffsetNumber = row;

                if (FirstTable)
                {
                    WoffToUndoBuf.Type = COffset.UndoType.TurnIComment;
                    WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                }
                else
                {
                    WoffToUndoBuf.Type = COffset.UndoType.TurnIIComment;
                    WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIIEdit;
                }

                // A comment set to the same text leaves the undo list unchanged. The log message
                // below is still sent in either case.
                if (WoffToUndoBuf.OldCommentValue != WoffToUndoBuf.NewCommentValue)
                    COffset.WoffToUndoList(WoffToUndoBuf);

                {
                    // The log line uses the one-based row number padded to three digits, so row 4
                    // gives N005, followed by the old and new comment text.
                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0')
                        + " " + COffset_Language.Comment + " ="
                        + WoffToUndoBuf.OldCommentValue + " -> "
                        + WoffToUndoBuf.NewCommentValue;
                    // Sends the log through the message code that belongs to the current table.
                    if (FirstTable)
                        CMessages.SetMsgFromCSharp

(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                    else
                        CMessages.SetMsgFromCSharp

(0, 9, 136, EventID + 1, 1 + ChannelIndex, 0, 0.0, MsgStr);

                }
            }
            else // Offsets Values Edited
            {
                // An empty cell is ignored. The handler returns before parsing, with no write, no
                // undo record and no cancel.
                if (value == "")
                    return;
                value = value.Replace(',', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                value = value.Replace('.', NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);
                // Any exception from parsing or from the store writes below goes to the single
                // catch at the end. That catch logs the cell and text and shows an invalid-value
                // box.
                try
                {
                    // ToSetValue stays 0 for checkbox cells. IValueSet records that the text
                    // carried an incremental prefix.
                    double ToSetValue = 0;
                    bool IValueSet = false;
                    // Checkbox cells are compared as text with "1" in their own branches, so
                    // numeric parsing is skipped for them.
                    if (dataListViewTable.Columns[col].CellType != CellType.CheckBox)
                    {
                        if (value.ToUpper()[0] == 'I') // incremental
                        {
                            // Strips the single prefix character, then parses the remainder with
                            // the current culture.
                            ToSetValue = Convert.ToDouble(value.Remove(0, 1), NumberFormatInfo.CurrentInfo);
                            IValueSet = true;
                        }
                        else
                            ToSetValue = Convert.ToDouble(value, NumberFormatInfo.CurrentInfo);
                    }


                    // OffsetGeomDw holds the value prepared for writing and is reused by every
                    // numeric branch, not only geometry. UndoValue is the old stored value to add
                    // for incremental input, otherwise 0.
                    double OffsetGeomDw = 0;
                    double UndoValue = 0;
                    // First table: IntCol 0 and 1 give axis 0, 2 and 3 give axis 1, 4 and 5 give
                    // axis 2, and 6 or more go to the special fields. Second table: IntCol 0 to 2
                    // give axes 0 to 2, and 3 or more go to the special fields.
                    int LocalAxisNumber = IntCol / divider;
                    if (LocalAxisNumber < NrVirtualAxis) // Axis Numbers
                    {
                        // Translates the local axis slot into a global axis number through the
                        // channel's TurnBaseAxisGlobal table. A value of -1 means there is no
                        // global axis, which disables the diameter and rotary checks.
                        int GlobalAxisNr = COffsetInterface.TurnBaseAxisGlobal[ChannelIndex][LocalAxisNumber];
                        // The origin index is used only to pick the display name shown in the log
                        // message.
                        int AxisOriginIdx = Positions.CalGlobalAxisOriginIndex(LocalAxisNumber, ChannelIndex);
                        // If the global axis maps back to a different local index than the
                        // column's slot, the origin index is recomputed from that local index.
                        int LocalAxisIdx = Positions.CalLocalAxisIndexFromGlobal(GlobalAxisNr, this.ChannelIndex);
                        if (LocalAxisIdx != LocalAxisNumber)
                            AxisOriginIdx = Positions.CalGlobalAxisOriginIndex(LocalAxisIdx, ChannelIndex);
                        // "xx" stays as the axis name when no origin index could be found.
                        string AxisName = "xx";
                        if (AxisOriginIdx > -1)
                            AxisName = Params.Axis[AxisOriginIdx].DispName1;

                        // On a diameter axis the entered number is halved before conversion.
                        // Entering 40 passes 20 on, and an increment of I1 adds 0.5. Without a
                        // global axis the factor stays 1.
                        double DiameterMultiply = 1.0;
                        if (GlobalAxisNr > -1 && AlnoTo.Measure.Axes.AxData[GlobalAxisNr].Diam)
                            DiameterMultiply = 2.0;

                        // An even remainder means geometry and an odd one means wear. With divider
                        // 1 the remainder is always 0, so every second-table axis cell edits
                        // geometry.
                        if (IntCol % divider == 0) // Geom
                        {
                            // While NC write protection for tool geometry is active, the edit is
                            // refused with the PLC access message. The handler then returns
                            // without writing or cancelling.
                            if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                            {
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                    + AlnoTo.Language.AccessPlc03_COMPG);
                                return;
                            }

                            // The old geometry is read before the write so that an incremental
                            // edit can add to it. Example: old 12 plus a converted delta of -0.5
                            // stores 11.5. Absolute input ignores the old value.
                            WoffToUndoBuf.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelNewIndex, ToolGlobalCorrNumberNew, LocalAxisNumber, FirstTable];
                            // Passes the halved value through Positions.InchDetCalculatorOut. The
                            // flag is true unless the global axis is rotary, and it is also true
                            // when there is no global axis.
                            OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue / DiameterMultiply, ChannelIndex, !(GlobalAxisNr > -1 && AlnoTo.Measure.Axes.AxData[GlobalAxisNr].Rotary));
                            if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                            else UndoValue = 0;
                            COffsetInterface.ToolOffsetTurn.Geom[ChannelNewIndex, ToolGlobalCorrNumberNew, LocalAxisNumber, FirstTable] = OffsetGeomDw + UndoValue;
                            // Reads the value back so that the undo record and the log show what
                            // the store holds, not the computed sum.
                            WoffToUndoBuf.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelNewIndex, ToolGlobalCorrNumberNew, LocalAxisNumber, FirstTable];

                            WoffToUndoBuf.ChannelIndex = ChannelIndex;
                            WoffToUndoBuf.OffsetNumber = row;
                            // Records the axis slot so that the undo entry can tell the three axis
                            // columns of one row apart.
                            WoffToUndoBuf.LocalAxisNumber = LocalAxisNumber;

                            if (FirstTable)
                            {
                                WoffToUndoBuf.Type = COffset.UndoType.TurnIGeom;
                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;
                            }
                            else
                            {
                                // Second-table geometry edits reach only this else-branch, because
                                // for the second table the divider makes every axis cell a
                                // geometry cell.
                                WoffToUndoBuf.Type = COffset.UndoType.TurnIIGeom;
                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIIEdit + ExtraUndoMessage;
                            }

                            // Only a real change is queued. Typing the current value again sends
                            // the log but adds no undo entry.
                            if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                COffset.WoffToUndoList(WoffToUndoBuf);

                            // When the global axis number differs from the origin index, the
                            // global axis display name is appended in parentheses so the log names
                            // both.
                            if (GlobalAxisNr != AxisOriginIdx)
                            {
                                if (GlobalAxisNr > -1)
                                    AxisName += " (" + Params.Axis[GlobalAxisNr].DispName1 + ")";
                            }

                            // Example line: N005, the axis name with the geometry label, then "
                            // =12 -> 11.5". Commas in the numbers are turned into dots, so the log
                            // uses dot decimals in any culture.
                            string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + AxisName+ COffset_Language.geometry + " =" +
                                WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                            // For incremental input the typed text is appended in parentheses, for
                            // example "(I-0.5)", so the log shows both the result and the delta.
                            if (IValueSet) MsgStr = MsgStr + " (" + value.Replace(",", ".") + ")";
                            if (FirstTable)
                                CMessages.SetMsgFromCSharp

(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                            else
                                CMessages.SetMsgFromCSharp

(0, 9, 136, EventID + 1, 1 + ChannelIndex, 0, 0.0, MsgStr);

                        }
                        else // Wear
                        {
                            // Wear has its own NC protection flag and message, separate from
                            // geometry.
                            if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect])
                            {
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                    + AlnoTo.Language.AccessPlc04_COMPW);
                                return;
                            }

                            // Converts first, because the wear limits are checked on converted
                            // values before anything is stored.
                            OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue / DiameterMultiply, ChannelIndex, !(GlobalAxisNr > -1 && AlnoTo.Measure.Axes.AxData[GlobalAxisNr].Rotary));
                            WoffToUndoBuf.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelNewIndex, ToolGlobalCorrNumberNew, LocalAxisNumber, FirstTable];
                            // For incremental input the limit applies to the resulting sum.
                            // Example: old 0.2 plus delta 0.15 gives 0.35. If LimitWearMax were
                            // 0.3, the edit is cancelled and the store keeps 0.2.
                            if (IValueSet)
                            {
                                if (WoffToUndoBuf.OldOffsetValue + OffsetGeomDw > LimitWearMax
                                    || WoffToUndoBuf.OldOffsetValue + OffsetGeomDw < LimitWearMin)
                                {
                                    // A rejected wear value cancels the edit. There is no store
                                    // write, no undo entry and no log line.
                                    e.Cancel = true;
                                    return;
                                }
                                UndoValue = WoffToUndoBuf.OldOffsetValue;
                            }
                            else
                            {
                                // Absolute input must itself lie within the limits. Values exactly
                                // equal to LimitWearMin or LimitWearMax are accepted, since only
                                // strict comparisons reject.
                                UndoValue = 0;
                                if (OffsetGeomDw > LimitWearMax || OffsetGeomDw < LimitWearMin)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            // Stores the converted value, plus the old value when the input was
                            // incremental.
                            COffsetInterface.ToolOffsetTurn.Wear[ChannelNewIndex, ToolGlobalCorrNumberNew, LocalAxisNumber, FirstTable] = OffsetGeomDw + UndoValue;
                            WoffToUndoBuf.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelNewIndex, ToolGlobalCorrNumberNew, LocalAxisNumber, FirstTable];

                            WoffToUndoBuf.ChannelIndex = ChannelIndex;
                            WoffToUndoBuf.OffsetNumber = row;
                            WoffToUndoBuf.LocalAxisNumber = LocalAxisNumber;

                            // The undo type separates wear from geometry so that an undo targets
                            // the right array.
                            if (FirstTable)
                            {
                                WoffToUndoBuf.Type = COffset.UndoType.TurnIWear;
                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;
                            }
                            else
                            {
                                // Wear edits in the second table cannot reach this branch, because
                                // divider 1 makes every second-table axis cell a geometry cell.
                                WoffToUndoBuf.Type = COffset.UndoType.TurnIIWear;
                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIIEdit + ExtraUndoMessage;
                            }

                            if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                COffset.WoffToUndoList(WoffToUndoBuf);

                            // Same axis naming as the geometry branch. The suffix is added only
                            // once per call, since only one branch runs.
                            if (GlobalAxisNr != AxisOriginIdx)
                            {
                                if (GlobalAxisNr > -1)
                                    AxisName += " (" + Params.Axis[GlobalAxisNr].DispName1 + ")";
                            }

                            // Same format as the geometry line, but with the wear label.
                            string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + AxisName + COffset_Language.wear + " =" +
                                WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                            if (IValueSet) MsgStr = MsgStr + " (" + value.Replace(",", ".") + ")";
                            if (FirstTable)
                                CMessages.SetMsgFromCSharp

(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                            else
                                CMessages.SetMsgFromCSharp

(0, 9, 136, EventID + 1, 1 + ChannelIndex, 0, 0.0, MsgStr);

                        }

                    }
                    else  // Axis = . , w , Q, special fields and Active radiobutton for first table
                    {
                        // In the second table only IntCol 3, the first column after the three
                        // axes, is handled: it sets the row's visibility to whether the text is
                        // "1". Every other column returns. After that, IntCol 3 continues through
                        // the chain below, where IntCol - 6 is -3, so no further field is written.
                        if (!FirstTable)
                        {
                            if ((IntCol - NrVirtualAxis * divider) == 0)
                                dataListViewTable.Items[row].Visible = value == "1";
                            else
                                return;
                        }

                        // First-table special fields start at IntCol 6, which is three axes times
                        // two. Column 6 is radius geometry, 7 radius wear, 8 Q, and 9 to 19 are
                        // the optional extra cells.
                        if ((IntCol - NrVirtualAxis * 2) == 0) // Geom_r
                        {
                            // Radius geometry uses the same geometry write protection as the axis
                            // geometry columns.
                            if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                            {
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                    + AlnoTo.Language.AccessPlc03_COMPG);
                                return;
                            }

                            // Radius geometry is not halved for diameter, and the conversion flag
                            // is always true. An incremental edit adds the old radius.
                            WoffToUndoBuf.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];
                            OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);
                            if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                            else UndoValue = 0;
                            COffsetInterface.ToolOffsetTurn.RGeom[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable] = OffsetGeomDw + UndoValue;
                            WoffToUndoBuf.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];

                            WoffToUndoBuf.ChannelIndex = ChannelIndex;
                            WoffToUndoBuf.OffsetNumber = row;

                            // Radius edits have their own undo types per table, separate from the
                            // axis types.
                            if (FirstTable)
                            {
                                WoffToUndoBuf.Type = COffset.UndoType.TurnIRGeom;
                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;
                            }
                            else
                            {
                                WoffToUndoBuf.Type = COffset.UndoType.TurnIIRGeom;
                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIIEdit + ExtraUndoMessage;
                            }

                            if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                COffset.WoffToUndoList(WoffToUndoBuf);

                            // The log labels the field as R plus the geometry label. It has no
                            // axis name, because the radius does not belong to an axis column.
                            string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " R" + COffset_Language.geometry + " =" +
                                WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                            if (IValueSet) MsgStr = MsgStr + " (" + value.Replace(",", ".") + ")";
                            if (FirstTable)
                                CMessages.SetMsgFromCSharp

(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                            else
                                CMessages.SetMsgFromCSharp

(0, 9, 136, EventID + 1, 1 + ChannelIndex, 0, 0.0, MsgStr);


                        }
                        else
                            if ((IntCol - NrVirtualAxis * 2) == 1) // Wear_R
                            {
                                // Radius wear is guarded by the tool wear protection flag.
                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect])
                                {
                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                        + AlnoTo.Language.AccessPlc04_COMPW);
                                    return;
                                }
                                // Radius wear is converted without halving, then checked against
                                // the same LimitWearMin and LimitWearMax as the axis wear.
                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);
                                WoffToUndoBuf.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];
                                if (IValueSet) 
                                {
                                    // For an incremental edit the sum of old and delta must stay
                                    // within the limits, otherwise the edit is cancelled.
                                    if (WoffToUndoBuf.OldOffsetValue + OffsetGeomDw > LimitWearMax
                                        || WoffToUndoBuf.OldOffsetValue + OffsetGeomDw < LimitWearMin)
                                    {
                                        e.Cancel = true;
                                        return;
                                    }

                                    UndoValue = WoffToUndoBuf.OldOffsetValue;
                                }
                                else 
                                {
                                    UndoValue = 0;
                                    // For absolute input the converted value alone must lie within
                                    // the limits.
                                    if (OffsetGeomDw > LimitWearMax || OffsetGeomDw < LimitWearMin)
                                    {
                                        e.Cancel = true;
                                        return;
                                    }
                                }
                                // Stores the result and reads it back for the undo record and the
                                // log.
                                COffsetInterface.ToolOffsetTurn.RWear[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable] = OffsetGeomDw + UndoValue;
                                WoffToUndoBuf.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];

                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                WoffToUndoBuf.OffsetNumber = row;

                                if (FirstTable)
                                {
                                    WoffToUndoBuf.Type = COffset.UndoType.TurnIRWear;
                                    WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;
                                }
                                else
                                {
                                    WoffToUndoBuf.Type = COffset.UndoType.TurnIIRWear;
                                    WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIIEdit + ExtraUndoMessage;
                                }

                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                // The log uses R plus the wear label, with dot decimals and the
                                // typed text for incremental input.
                                string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " R" + COffset_Language.wear + " =" +
                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                if (IValueSet) MsgStr = MsgStr + " (" + value.Replace(",", ".") + ")";
                                if (FirstTable)
                                    CMessages.SetMsgFromCSharp

(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                else
                                    CMessages.SetMsgFromCSharp

(0, 9, 136, EventID + 1, 1 + ChannelIndex, 0, 0.0, MsgStr);


                            }
                            else
                                if ((IntCol - NrVirtualAxis * 2) == 2) // Q value
                                {
                                    // Q is guarded by the geometry protection flag.
                                    if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                    {
                                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                            + AlnoTo.Language.AccessPlc03_COMPG);
                                        return;
                                    }

                                    WoffToUndoBuf.OldOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];
                                    COffsetInterface.ToolOffsetTurn.QValue[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable] = Convert.ToInt32(value, NumberFormatInfo.CurrentInfo);
                                    WoffToUndoBuf.NewOffsetValue = COffsetInterface.ToolOffsetTurn.QValue[ChannelNewIndex, ToolGlobalCorrNumberNew, FirstTable];

                                    WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                    WoffToUndoBuf.OffsetNumber = row;

                                    if (FirstTable)
                                    {
                                        WoffToUndoBuf.Type = COffset.UndoType.TurnIQ;
                                        WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;
                                    }
                                    else
                                    {
                                        WoffToUndoBuf.Type = COffset.UndoType.TurnIIQ;
                                        WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIIEdit + ExtraUndoMessage;
                                    }

                                    if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                        COffset.WoffToUndoList(WoffToUndoBuf);

                                    // Q values are logged without any comma replacement.
                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " Q" + " =" +
                                        WoffToUndoBuf.OldOffsetValue + " -> " +
                                        WoffToUndoBuf.NewOffsetValue + ExtraUndoMessage;

                                    if (FirstTable)
                                        CMessages.SetMsgFromCSharp

(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                    else
                                        CMessages.SetMsgFromCSharp

(0, 9, 136, EventID + 1, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                }
                                else
                                {
                                    // More column

                                    if (bMoreCell)
                                    {
                                        // Ret holds each solid-lathe call's return code. Zero
                                        // means success. Any other value sends a diagnostic with
                                        // code 902, tagged with an Offsetindex number, the offset
                                        // number, the channel and Ret, and processing continues.
                                        int Ret = 0;
                                        int TmpInt = 0;
                                        // Switches on IntCol minus 6, so logical columns 9 to 19
                                        // become cases 3 to 13. Only the first table reaches a
                                        // matching case, because the second table arrives here
                                        // only with -3.
                                        switch (IntCol - NrVirtualAxis * 2)
                                        {
                                            case 3:         //Direction
                                                // Every extra field except Active is guarded by the
                                                // geometry write protection.
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }

                                                // Direction is read, written and read again. The new
                                                // direction comes from id cast to the enum, not from
                                                // the cell text.
                                                AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir currDir = (AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir)0;
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolDir(ChannelNewIndex, ToolGlobalCorrNumberNew, ref currDir);
                                                // If the read fails, OldOffsetValue stays as the new
                                                // record left it, and the change test below compares
                                                // against that.
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = (int)currDir;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 51 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // The write uses the same addressing pair as the
                                                // store writes, so it follows the NewSaveToFram
                                                // setting.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolDir(ChannelNewIndex, ToolGlobalCorrNumberNew, (AlnoTo.Direct.Channel.ToolSolidLathe.eSolidToolDir)id);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 52 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // The read-back value becomes NewOffsetValue, so the
                                                // undo record reflects what the control accepted.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolDir(ChannelNewIndex, ToolGlobalCorrNumberNew, ref currDir);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = (int)currDir;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 51 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTDir;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " Dir" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue + ExtraUndoMessage;
                                                    // The extra fields always log with code 123 and
                                                    // EventID 4.
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }

                                                break;
                                            case 4:         //ToolSolidType
                                                // The solid tool type uses the same geometry
                                                // protection check.
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }

                                                // Tool type works like direction: the new value
                                                // comes from id cast to the type enum, and the old
                                                // and new values are read around the write.
                                                AlnoTo.Direct.Channel.ToolSolid.eToolSolidType currType = (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)0;
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(ChannelNewIndex, ToolGlobalCorrNumberNew, ref currType);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = (int)currType;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 53 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // Failures of the get and the set carry different
                                                // Offsetindex numbers, so the diagnostic shows which
                                                // call failed.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolSolidLathe_Type(ChannelNewIndex, ToolGlobalCorrNumberNew, (AlnoTo.Direct.Channel.ToolSolid.eToolSolidType)id);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 54 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolSolidLathe_Type(ChannelNewIndex, ToolGlobalCorrNumberNew, ref currType);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = (int)currType;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 53 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTType;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    // The log labels this field with the
                                                    // WindowPhaseNType language string.
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.WindowPhaseNType + " =" +
                                                    WoffToUndoBuf.OldOffsetValue + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            case 5:         // ToolSolidTypeSub
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }

                                                // Reads the current sub-type into TmpInt before it
                                                // is overwritten.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolTypeSub(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpInt);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpInt;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 55 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // The sub-type takes the parsed number truncated
                                                // toward zero, so 3.9 gives 3 and -1.5 gives -1.
                                                // IValueSet is not consulted here.
                                                TmpInt = (int)ToSetValue;
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetToolTypeSub(ChannelNewIndex, ToolGlobalCorrNumberNew, TmpInt);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 56 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // Reading back into TmpInt replaces the written
                                                // value with what the control reports.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetToolTypeSub(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpInt);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpInt;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 55 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTTypeSub;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " TypeSub" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            case 6:         // CutWidth
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                // TmpDouble is declared in this case and, because of
                                                // switch scoping, is reused by the later
                                                // double-valued cases. Those cases reset it to 0
                                                // first.
                                                double TmpDouble = 0;
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutWidth(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 61 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // UndoValue is set only for incremental input.
                                                // Otherwise it keeps its initial 0, and the
                                                // converted input is written as is.
                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                // Cut width uses the conversion with the flag true
                                                // and no diameter halving.
                                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);

                                                // Example: old width 3, input I0.5, converted
                                                // unchanged, gives SetCutWidth 3.5.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutWidth(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 62 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                // The read-back value becomes NewOffsetValue for the
                                                // change test and the log.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutWidth(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 61 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTCWidth;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    // The log line has the form "N005 C.Width =old ->
                                                    // new", with dot decimals.
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " C.Width" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            case 7:         // CutLength
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                // Cut length follows the same pattern as cut width,
                                                // with its own getter, setter and Offsetindex
                                                // numbers.
                                                TmpDouble = 0;
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutLength(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 63 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);

                                                // Writes the converted value, plus the old length
                                                // when the input was incremental.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetCutLength(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 64 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetCutLength(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 63 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTCLength;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " C.Length" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            // The form angle is the one extra numeric field with
                                            // no unit conversion.
                                            case 8:         // Form Angle
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                TmpDouble = 0;
                                                // Reads the current angle so that an increment can
                                                // be added and the undo record keeps the old value.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetFormAngle(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 59 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                // The angle is stored as typed. Example: old 55,
                                                // input I5, gives 60.
                                                OffsetGeomDw = ToSetValue;

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetFormAngle(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 60 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetFormAngle(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 59 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTAngle;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " Angle" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            // This cell is read and written through
                                            // GetLengthExtraE and SetLengthExtraE.
                                            case 9:     // AngleB
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                TmpDouble = 0;
                                                // A read failure is tagged Offsetindex 71 and a
                                                // write failure 72.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraE(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 71 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                // Unlike the other extra lengths, the conversion
                                                // flag here is false.
                                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, false);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraE(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 72 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraE(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 71 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTExtraE;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " AngleB" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            // Tool thickness uses the conversion with the flag
                                            // true and adds the old value for incremental input.
                                            case 10: // Tool Thickness
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                TmpDouble = 0;
                                                // Reads the old thickness so it can serve as the
                                                // undo value and as the base for an increment.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetThickness(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 65 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetThickness(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 66 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetThickness(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 65 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTThick;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    // The log label for this field is " Think", exactly
                                                    // as written in the string.
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " Think" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            // Extra C goes through GetLengthExtraC and
                                            // SetLengthExtraC with the conversion flag true.
                                            case 11: // Extra C
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                TmpDouble = 0;
                                                // A read failure is tagged Offsetindex 67 and a
                                                // write failure 68.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraC(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 67 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraC(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 68 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraC(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 67 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTExtraC;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " ExtraC" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;

                                            // Extra D mirrors Extra C, using the ExtraD accessors
                                            // and Offsetindex numbers 69 and 70.
                                            case 12: // Extra D
                                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                                                {
                                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + Environment.NewLine
                                                        + AlnoTo.Language.AccessPlc03_COMPG);
                                                    return;
                                                }
                                                TmpDouble = 0;
                                                // Reads the old value so it can be used as the
                                                // increment base and as the undo value.
                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraD(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.OldOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 69 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                if (IValueSet) UndoValue = WoffToUndoBuf.OldOffsetValue;
                                                OffsetGeomDw = Positions.InchDetCalculatorOut(ToSetValue, ChannelIndex, true);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.SetLengthExtraD(ChannelNewIndex, ToolGlobalCorrNumberNew, OffsetGeomDw + UndoValue);
                                                if (Ret != 0)
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 70 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                Ret = AlnoTo.Direct.Channel.ToolSolidLathe.GetLengthExtraD(ChannelNewIndex, ToolGlobalCorrNumberNew, ref TmpDouble);
                                                if (Ret == 0)
                                                    WoffToUndoBuf.NewOffsetValue = TmpDouble;
                                                else
                                                    CMessages.SetMsgFromCSharp(0, 9, 902, 0, 0, 0, 0.0, "Offsetindex 69 I:" + ToolGlobalCorrNumberNew + " ch:" + ChannelNewIndex + " ret" + Ret);

                                                WoffToUndoBuf.ChannelIndex = ChannelIndex;
                                                WoffToUndoBuf.OffsetNumber = row;
                                                WoffToUndoBuf.Type = COffset.UndoType.TurnTExtraD;
                                                WoffToUndoBuf.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit + ExtraUndoMessage;

                                                if (WoffToUndoBuf.OldOffsetValue != WoffToUndoBuf.NewOffsetValue)
                                                    COffset.WoffToUndoList(WoffToUndoBuf);

                                                {
                                                    string MsgStr = "N" + (row + 1).ToString().PadLeft(3, '0') + " ExtraD" + " =" +
                                                    WoffToUndoBuf.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                                    WoffToUndoBuf.NewOffsetValue.ToString().Replace(",", ".") + ExtraUndoMessage;
                                                    CMessages.SetMsgFromCSharp(0, 9, 123, EventID, 1 + ChannelIndex, 0, 0.0, MsgStr);
                                                }
                                                break;
                                            // The Active checkbox only shows or hides the grid row
                                            // according to whether the text is "1". It writes
                                            // nothing to the store, queues no undo entry and sends
                                            // no log.
                                            case 13:        // Active
                                                dataListViewTable.Items[row].Visible = value == "1";
                                                break;
                                            // Any other offset, including the -3 from the second
                                            // table's visibility column, does nothing.
                                            default:
                                                break;
                                        }
                                    }
                                }

                    }
                }
                catch(Exception ex)
                {
                    // Builds an extra exception description with
                    // TelmeDor.Config.GetMemoryException and attaches it to both the log entry and
                    // the message box.
                    string mEx = TelmeDor.Config.GetMemoryException(ex);
                    // The diagnostic uses code 902 with EventID 11 and records the raw row, col
                    // and text so the failing cell can be found.
                    CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0, "Offs4: " + row + "/" + col + " (text=" + value + ") " + mEx);
                    VELRETORMessageBox.Show(this, value + Environment.NewLine + COffset_Language.Invalid_Value + "!\r\n" + mEx);
                    // Returns after the message box without setting e.Cancel. Any store writes
                    // made before the exception stay in place.
                    return;
                }
                


                
            }
        }
        #endregion
       
    }
}
