/*
 * Handles the menu and mouse commands of the turning tool offset table: editing a line, copying
 * the first table into the second, copying or swapping one offset with another, scrolling, and
 * resetting the column widths. Double-clicks are routed by misubofftbl7 either to the row edit
 * path or to the column handler, which uses the column index stored by the column-click handler.
 * Editing in the second table leads to miofftblcpy_Command. That method reads each offset of the
 * channel from the NC through ToolCompTurn, writes the first table's values into the second, reads
 * them back and puts the changes into the undo list. The three offset commands catch their
 * exceptions, log them as message 902 and show them in a message box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using TelmeDor;
using AlnoTo;
using MiriRel;

namespace CynoNex
{
    public partial class FToffTurnTable : OffsetTableBase
    {
        #region Methoden

        /// <summary>
        /// Edits the current line. In the second table this becomes the copy from the first table;
        /// in the first table the tool type dialog opens only while bMoreCell is set.
        /// </summary>
        public override void miofftblmodify_Command()
        {
            try
            {
                if (!FirstTable)            // über Spaltenmenü editieren
                {
                    miofftblcpy_Command();
                    return;
                }
                if (bMoreCell)              // mehrere Zellen ausgewählt
                {
                    int nr = dataListViewTable.CurrentRowIndex;
                    if (nr < 0)
                    {
                        nr = 0;
                    }
                    if (nr >= dataListViewTable.Items.Count)            // muss oder ist am Ende
                    {
                        return;
                    }
                    // The dialog gets the same line as start and end, so only that one offset is
                    // edited; it is disposed as soon as it closes.
                    FEditToolType frmcopyrev = new FEditToolType(this.ChannelIndex, nr, nr, false);
                    frmcopyrev.ChannelIndex = this.ChannelIndex;
                    frmcopyrev.ParentPanel = this;
                    frmcopyrev.ShowDialog();
                    frmcopyrev.Dispose();
                    frmcopyrev = null;
                }
            }
            catch (System.Exception exc)
            {
                // The memory state and stack trace are logged as error 902 of this dialog and then
                // shown; a failure of the message box itself is swallowed, so the catch block
                // never throws.
                string exp = Config.GetMemoryException(exc);
                exp += " - " + exc.StackTrace;
                CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, (int)MessagesNC.TextType.Error, 0, 0, 0, exp);
                try
                {
                    VELRETORMessageBox.Show(null, exp);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// While misubofftbl7 is unchecked, a double-click on a row header (column -1 with a line
        /// chosen) edits that line. While it is checked, only a double-click on a column header (no
        /// row, column from 0 up) reaches ColumnDoubleClick. The base handler runs afterwards in
        /// every case.
        /// </summary>
        protected override void dataListViewTable_EventDoubleClick(object sender, EventArgs e)
        {
            if (!misubofftbl7.Checked)
            {
                if (dataListViewTable.CurrentRowIndex >= 0 && dataListViewTable.CurrentColIndex == -1)
                {
                    miofftblmodify_Command();
                }
            }
            else
            {
                if (dataListViewTable.CurrentRowIndex < 0 && dataListViewTable.CurrentColIndex > -1)
                {
                    // actColInd is the column last reported by the column-click event, not
                    // CurrentColIndex.
                    ColumnDoubleClick(actColInd);
                }
            }
            base.dataListViewTable_EventDoubleClick(sender, e);
        }

        private void dataListViewTable_EventClickOnColumn(object sender, int changedcol)
        {
            // Kept for the next double-click on a column header.
            actColInd = changedcol;
        }

        protected override void ScrollJump(int value, bool bFirstLine)
        {
            dataListViewTable.ScrollAuto(value - 1, bFirstLine);
            base.ScrollJump(value, bFirstLine);
        }
        protected override void misubofftblsetDef_Command()
        {
            // Whether it was null or filled, this channel's stored width string is empty before
            // ColWidthsGet runs; an entry that is already empty is left as it is.
            if (ColumnWidthArr[this.ChannelIndex] == null || ColumnWidthArr[this.ChannelIndex].Length > 0)
            {
                ColumnWidthArr[this.ChannelIndex] = "";
            }
            ColWidthsGet();
            base.misubofftblsetDef_Command();
        }

        private void miofftblcpy_Command()
        {
            try
            {
                // The second table refuses the copy while its list is read-only, and shows the
                // N1414 SGC parameter note instead.
                if (!FirstTable && dataListViewTable.ReadOnly)
                {
                    VELRETORMessageBox.Show(this, "N1414 SGC parameter!");
                    return;
                }
                #region Änderungen übernehmen

                // Everything in this block runs only for the second table, so FirstTable is false
                // inside it and the copy goes from the first table into the second.
                if (!FirstTable)            // nur über Doventricker !
                {
                    VELRETORDialogResult er = VELRETORMessageBox.Show(this, COffset_Language.Del_origanal_value, null, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
                    // Yes copies and then clears the originals in the first table, and No copies
                    // only. Any other result, such as a closed dialog, aborts before anything is
                    // changed.
                    if (er != VELRETORDialogResult.Yes && er != VELRETORDialogResult.No && er != VELRETORDialogResult.YesToAll && er != VELRETORDialogResult.NoToAll)
                    {
                        return;
                    }
                    //AccessPlc03_COMPG
                    if (AlnoTo.Common.State.NCAccessProtect[3]
                        && VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG + "\r\n" + TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
                    {
                        // When geometry protection (index 3) is on, the user must confirm to go
                        // on; No stops before any value is touched.
                        return;
                    }
                    //AccessPlc04_COMPW
                    if (AlnoTo.Common.State.NCAccessProtect[4]
                        && VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW + "\r\n" + TelmeDor.CommonText.TextContinue, TelmeDor.CommonText.TextContinue, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button2) == VELRETORDialogResult.No)
                    {
                        // The same confirmation applies to wear protection (index 4).
                        return;
                    }

                    // The loop count is the channel's number of tool offsets. Non-mill channels
                    // get 0, and so copy nothing, unless they are lathe channels with
                    // EnabledMillLatheCorr set. For example, a lathe channel without that flag
                    // leaves the loop empty but still shows the messages below.
                    int GlobOffsOfCH = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];
                    if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type != AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                    {
                        if (AlnoTo.Parameters.Params.Channel[this.ChannelIndex].Type == AlnoTo.Parameters.Params.FormTypeEnum.Lathe
                            && COffsetInterface.EnabledMillLatheCorr[this.ChannelIndex])
                        {
                        }
                        else
                        {
                            GlobOffsOfCH = 0;
                        }
                    }

                    // In the old storage mode chIndex stays -1 and ind1 is the global offset
                    // number; with NewSaveToFram, chIndex is this channel and ind1 the local
                    // index.
                    int ind1 = -1;
                    int chIndex = -1;
                    int ret = -1;
                    int ret2 = -1;

                    if (Config.NewSaveToFram)
                    {
                        chIndex = this.ChannelIndex;
                    }
                    int offsI = 0;

                    string txt1;
                    string txt2;

                    // Q value read from the first table and written back with it.
                    byte iQIII = 0;

                    // Q value of the current table before the copy, kept for its undo entry.
                    byte toolCorInd1 = 0;

                    // Values ending in 1 hold the current table before the copy; those ending in 2
                    // hold the source table and, after the write, the read-back result.
                    double gXt1 = 0;
                    double gXt2 = 0;
                    double gZt1 = 0;
                    double gZt2 = 0;
                    double gYt1 = 0;
                    double gYt2 = 0;

                    double gRt1 = 0;
                    double gRt2 = 0;
                    double gHt1 = 0;
                    double gHt2 = 0;
                    double gVt1 = 0;
                    double gVt2 = 0;
                    double gUt1 = 0;
                    double gUt2 = 0;
                    double gVWt1 = 0;
                    double gVWt2 = 0;

                    // With NewSaveToFram, the writes are bracketed by an import call with false
                    // here and one with true after the loop, for the tables this copy touches.
                    if (Config.NewSaveToFram)
                    {
                        if (FirstTable == true)
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, false);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, false);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, false);
                        }
                        else
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, false);
                        }
                    }
                    for (int i = 0; i < GlobOffsOfCH; i++)
                    {
                        // A result of -1 means the local index has no global offset number in
                        // range, and that offset is skipped.
                        offsI = COffset.CalGlobalToolOffsetNumber(this.ChannelIndex, i, AlnoTo.Parameters.Params.FormTypeEnum.Lathe);
                        if (offsI > -1)         // noch im Bereich vorhanden
                        {
                            if (Config.NewSaveToFram)
                            {
                                ind1 = i;
                            }
                            else
                            {
                                ind1 = offsI;
                            }
                            if (FirstTable)
                            {
                                ret = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(chIndex, ind1, ref gXt1, ref gRt1, ref gZt1, ref gHt1, ref gYt1, ref gUt1, ref gVt1, ref gVWt1, ref toolCorInd1);
                            }
                            else
                            {
                                // Reads the current (old) values for the undo list; a non-zero
                                // return code is logged as message 902, but the copy still goes
                                // on.
                                ret = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(chIndex, ind1, ref gXt1, ref gZt1, ref gYt1);
                            }
                            if (ret != 0)
                            {
                                CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, 0, 0, 0, 0, "Offsetindex All I:" + ind1 + " ch:" + chIndex + " ret" + ret);
                            }
                            // With geometry protection set, nothing is written and no value undo
                            // entries are made; only the comment is copied, and the originals are
                            // cleared on Yes.
                            if (!AlnoTo.Common.State.NCAccessProtect[3])     // Geometrie kopieren
                            {
                                if (!FirstTable)
                                {
                                    // Reads the source values from the other table.
                                    ret = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(chIndex, ind1, ref gXt2, ref gRt2, ref gZt2, ref gHt2, ref gYt2, ref gUt2, ref gVt2, ref gVWt2, ref iQIII);
                                }
                                else
                                {
                                    ret = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(chIndex, ind1, ref gXt2, ref gZt2, ref gYt2);
                                }
                                if (ret != 0)
                                {
                                    CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, 0, 0, 0, 0, "Offsetindex All I:" + ind1 + " ch:" + chIndex + " ret" + ret);
                                }
                                if (FirstTable)     // geom & wear
                                {
                                    // With wear protection set, the wear values written back come
                                    // from the offset store instead of from the source table.
                                    if (AlnoTo.Common.State.NCAccessProtect[4])
                                    {
                                        if (IsAxisXYZ[0])
                                        {
                                            gRt2 = COffsetInterface.ToolOffsetTurn.Wear[chIndex, ind1, 0, FirstTable];
                                        }
                                        if (IsAxisXYZ[1])
                                        {
                                            gHt2 = COffsetInterface.ToolOffsetTurn.Wear[chIndex, ind1, 1, FirstTable];
                                        }
                                        if (IsAxisXYZ[2])
                                        {
                                            gUt2 = COffsetInterface.ToolOffsetTurn.Wear[chIndex, ind1, 2, FirstTable];
                                        }
                                    }
                                    ret2 = AlnoTo.Direct.Channel.ToolCompTurn.SetAllDataFirst(chIndex, ind1, gXt2, gRt2, gZt2, gHt2, gYt2, gUt2, gVt2, gVWt2, iQIII);
                                    if (ret2 != 0)
                                    {
                                        CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, 0, 0, 0, 0, "Offsetindex All set I:" + ind1 + " ch:" + chIndex + " ret" + ret2);
                                    }
                                }
                                else                // geom & wear
                                {
                                    // Writes the source X, Z and Y into the second table.
                                    ret2 = AlnoTo.Direct.Channel.ToolCompTurn.SetAllDataSec(chIndex, ind1, gXt2, gZt2, gYt2);
                                    if (ret2 != 0)
                                    {
                                        CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, 0, 0, 0, 0, "Offsetindex All set I:" + ind1 + " ch:" + chIndex + " ret" + ret2);
                                    }
                                }
                                if (FirstTable)
                                {
                                    // Reads back what the NC now holds, so the undo entries carry
                                    // the values actually stored.
                                    ret = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataFirst(chIndex, ind1, ref gXt2, ref gRt2, ref gZt2, ref gHt2, ref gYt2, ref gUt2, ref gVt2, ref gVWt2, ref iQIII);
                                }
                                else
                                {
                                    ret = AlnoTo.Direct.Channel.ToolCompTurn.GetAllDataSec(chIndex, ind1, ref gXt2, ref gZt2, ref gYt2);
                                }
                                if (ret != 0)
                                {
                                    CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, 0, 0, 0, 0, "Offsetindex All I:" + ind1 + " ch:" + chIndex + " ret" + ret);
                                }

                                // Undo entries are recorded only when the write returned 0, and
                                // SendUndoList drops any value that did not change; axes that are
                                // false in IsAxisXYZ get no entry.
                                if (ret2 == 0)
                                {
                                    if (IsAxisXYZ[0])
                                    {
                                        // Undo entries use the local index i and plane 1.
                                        SendUndoList(i, 0, gXt1, gXt2, "", "", COffset.UndoType.TurnIIGeom, FirstTable, 1);
                                    }
                                    if (IsAxisXYZ[1])
                                    {
                                        SendUndoList(i, 1, gZt1, gZt2, "", "", COffset.UndoType.TurnIIGeom, FirstTable, 1);
                                    }
                                    if (IsAxisXYZ[2])
                                    {
                                        SendUndoList(i, 2, gYt1, gYt2, "", "", COffset.UndoType.TurnIIGeom, FirstTable, 1);
                                    }
                                    if (FirstTable)
                                    {
                                        if (IsAxisXYZ[0])
                                        {
                                            SendUndoList(i, 0, gRt1, gRt2, "", "", COffset.UndoType.TurnIIWear, FirstTable, 1);
                                        }
                                        if (IsAxisXYZ[1])
                                        {
                                            SendUndoList(i, 1, gHt1, gHt2, "", "", COffset.UndoType.TurnIIWear, FirstTable, 1);
                                        }
                                        if (IsAxisXYZ[2])
                                        {
                                            SendUndoList(i, 2, gUt1, gUt2, "", "", COffset.UndoType.TurnIIWear, FirstTable, 1);
                                        }
                                        if (IsAxisXYZ[2])
                                        {
                                            SendUndoList(i, 0, gVt1, gVt2, "", "", COffset.UndoType.TurnIIRGeom, FirstTable, 1);
                                        }
                                        if (IsAxisXYZ[2])
                                        {
                                            SendUndoList(i, 0, gVWt1, gVWt2, "", "", COffset.UndoType.TurnIIRWear, FirstTable, 1);
                                        }
                                        if (IsAxisXYZ[2])
                                        {
                                            SendUndoList(i, 0, toolCorInd1, iQIII, "", "", COffset.UndoType.TurnIIQ, FirstTable, 1);
                                        }
                                    }
                                }
                            }

                            // Kommentar
                            txt1 = COffsetInterface.ToolOffsetTurn.Comment[chIndex, ind1, FirstTable];
                            // The comment is taken from the other table, and the old and new texts
                            // go into the undo list as a comment change.
                            COffsetInterface.ToolOffsetTurn.Comment[chIndex, ind1, FirstTable] = COffsetInterface.ToolOffsetTurn.Comment[chIndex, ind1, !FirstTable];
                            txt2 = COffsetInterface.ToolOffsetTurn.Comment[chIndex, ind1, FirstTable];
                            SendUndoList(i, 0, 0, 0, txt1, txt2, COffset.UndoType.TurnIIComment, FirstTable, 1);

                            // X Z löschen
                            if (er == VELRETORDialogResult.Yes)
                            {
                                // On Yes, the source offset in the first table is cleared:
                                // geometry and wear of all three axes, the radius values, Q and
                                // the comment.
                                DelThisGroup(i, true); // mit sendundolist
                            }
                        }
                    }
                    if (Config.NewSaveToFram)
                    {
                        if (FirstTable == true)
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNOFF, true);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNSOLIDOFF, true);
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURNHOLDEROFF, true);
                        }
                        else
                        {
                            AlnoTo.Direct.Channel.Tables.SetToolOffset_ImportStartStop(AlnoTo.Direct.Channel.Tables.TablesType.ID_TURN2OFF, true);
                        }
                    }
                    #region Anzeigen
                    // Message 123 (information) reports the copy for the first table and 136
                    // (warning) for the second; the channel number is shown 1-based.
                    if (FirstTable)
                    {
                        CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 123, (int)MessagesNC.TextType.Information, this.ChannelIndex + 1, 0, 0, COffset_Language.WindowCommonCpy.Replace("!", ""));
                    }
                    else
                    {
                        CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 136, (int)MessagesNC.TextType.Warning, this.ChannelIndex + 1, 0, 0, COffset_Language.WindowCommonCpy.Replace("!", ""));
                    }
                    if (er == VELRETORDialogResult.Yes)
                    {
                        // Message 133 reports that the originals were cleared.
                        CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 133, (int)MessagesNC.TextType.Information, this.ChannelIndex + 1, 0, 0, (this.ChannelIndex + 1).ToString());
                    }

                    #endregion Anzeigen

                    #endregion extern
                }

            }
            catch (Exception exc)
            {
                string exp = TelmeDor.Config.GetMemoryException(exc);
                exp += " - " + exc.StackTrace;
                // Same logging and display as the other commands' catch blocks.
                CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, (int)MessagesNC.TextType.Error, 0, 0, 0, exp);
                try
                {
                    VELRETORMessageBox.Show(null, exp);
                }
                catch
                { }
            }
        }


        /// <summary>
        /// Copies one offset onto another or swaps the two, as chosen in CopyForm with 1-based line
        /// numbers.
        /// </summary>
        protected override void miofftblcpygrp_Command()
        {
                try
            {
                // Same read-only refusal for the second table as in the single copy.
                if (!FirstTable && dataListViewTable.ReadOnly)
                {
                    VELRETORMessageBox.Show(this, "N1414 SGC parameter!");
                    return;
                }
                #region Änderungen übernehmen
                CopyForm copfm = new CopyForm();
                // The dialog starts from the current line as a 1-based number, so with no line
                // chosen (-1) it shows 0.
                copfm.CopyIndexFrom = dataListViewTable.CurrentRowIndex + 1;
                copfm.ParentPanel = this;
                // Centres the dialog on this panel by adding the panel's position to the top-level
                // window's position.
                copfm.Location = new System.Drawing.Point(this.TopLevelControl.Left + this.Left + (this.Width - copfm.Width) / 2, this.TopLevelControl.Top + this.Top + (this.Height - copfm.Height) / 2);
                if (copfm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    int copyIndexFrom = copfm.CopyIndexFrom;
                    int copyIndexTo = copfm.CopyIndexTo;
                    bool bCopyIndexReplace = copfm.CopyReplaceData;
                    VELRETORDialogResult doit = VELRETORDialogResult.Cancel;
                    // Replace swaps both offsets (shown as N3 <-> N7); otherwise the source
                    // overwrites the target (N3 -> N7).
                    if (bCopyIndexReplace == true)
                    {
                        doit = VELRETORMessageBox.Show(this, COffset_Language.ReallyChange + "\n" + "N" + copyIndexFrom + " <-> N" + copyIndexTo, COffset_Language.Replace, VELRETORMessageBoxButtons.YesNo);
                    }
                    else
                    {
                        doit = VELRETORMessageBox.Show(this, COffset_Language.ReallyCopy + "\n" + "N" + copyIndexFrom + " -> N" + copyIndexTo + "\n" + string.Format(COffset_Language.ReallyRewrite, "N" + copyIndexTo), TelmeDor.CommonText.TextOverwrite, VELRETORMessageBoxButtons.YesNo);
                    }
                    if (doit == VELRETORDialogResult.Yes)
                    {
                        int GlobOffsOfCH = COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex];
                        // Both numbers must differ and lie between 1 and the channel's offset
                        // count. For 32 offsets, a copy from 3 to 40 fails and shows the range [1
                        // - 32].
                        if (copyIndexFrom != copyIndexTo && copyIndexFrom > 0 && copyIndexTo > 0 && copyIndexFrom <= GlobOffsOfCH && copyIndexTo <= GlobOffsOfCH)
                        {
                            bool bContinue = true;
                            // When the list hides some lines, a hidden source or target line stops
                            // the copy and is named in the message.
                            if (!dataListViewTable.EnableVisibleAllItem)
                            {
                                string notVisLine = "";
                                // Items is 0-based, so line N is found at index N-1.
                                if ((dataListViewTable.Items[copyIndexFrom - 1].Visible) == false)
                                {
                                    notVisLine = " N" + copyIndexFrom;
                                }
                                if ((dataListViewTable.Items[copyIndexTo - 1].Visible) == false)
                                {
                                    notVisLine += " N" + copyIndexTo;
                                }
                                if (notVisLine.Length > 0)
                                {
                                    VELRETORMessageBox.Show(this, COffset_Language.NotVisLine + notVisLine + "\r\n" + COffset_Language.NotAction);
                                    bContinue = false;
                                }
                            }
                            if (bContinue)
                            {
                                // CopyGroup takes 0-based indices.
                                CopyGroup((copyIndexFrom - 1), (copyIndexTo - 1), bCopyIndexReplace);
                            }
                        }
                        else
                        {
                            VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!" + "\r\n"
                                + COffset_Language.miwoffmix2_2.Replace("!", "") + " [1 - " + COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex] + "]", TelmeDor.CommonText.TextError);
                        }
                    }
                }
                // The dialog is disposed after either answer.
                copfm.Dispose();
                #endregion

            }
            catch (Exception exc)
            {
                string exp = TelmeDor.Config.GetMemoryException(exc);
                exp += " - " + exc.StackTrace;
                CMessages.SetMsgFromCSharp(0, (int)NC_Start.AllDialogs.FToffTurnTable, 902, (int)MessagesNC.TextType.Error, 0, 0, 0, exp);
                try
                {
                    VELRETORMessageBox.Show(null, exp);
                }
                catch
                { }
            }
        }
        #endregion
    }
}
