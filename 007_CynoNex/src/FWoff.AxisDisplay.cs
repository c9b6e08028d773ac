/*
 * Keeps one channel's five position panels (PosAbs, PosMach, PosWoff, PosToffg, PosToffw) in step
 * with each axis's live state from AlnoTo.Measure.Axes.AxData, one row per axis. Every per-axis
 * method takes two indexes: a global index into AxData and a local index for the panel row.
 * Callers convert between them with AlnoTo.Channel.Positions.CalGlobalAxisIndex. SetAxisStatus is
 * the hub: it clears the panels, sets visibility and menu state, calls the colour, write-enable
 * and unit methods, then redraws. bStateWork decides whether the work offset column or the two
 * tool offset columns are the active, editable ones. Several rules compare PhysAxStates with <, >
 * and >=, so they rely on the declaration order of that enum.
 */
using CalraDor;
using System;
using System.Drawing;
using AlnoTo;
using TelmeDor;
using MiriRel;
using GalveNia;
using System.Windows.Forms;

namespace CynoNex
{
	public partial class FWoff : TouchForm
	{

        /// <summary>
        /// Chooses the row's text colours from the axis status. A status at or above AxAlarm paints
        /// every column in the error colour. A status above AxDisabled but below alarm paints every
        /// column inactive. Any other status paints PosAbs and PosMach active, and makes either the
        /// work offset column (bStateWork true) or both tool offset columns (bStateWork false)
        /// active, with the rest inactive. Separately, PosAbs gets its no-loop flag whenever the
        /// status is at or above AxLoopOpen.
        /// </summary>
        private void SetAxisLabelColor(int AxIndexGlobal, int AxIndexLocal)
        {
            try
            {
                if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
                {
                    this.PosAbs.SetPropertyNoloop(AxIndexLocal, true);
                }
                else
                {
                    this.PosAbs.SetPropertyNoloop(AxIndexLocal, false);
                }
                if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm || AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm)
                {
                    this.PosAbs.SetForeColor(AxIndexLocal, Display.ColorError);
                    this.PosMach.SetForeColor(AxIndexLocal, Display.ColorError);
                    this.PosWoff.SetForeColor(AxIndexLocal, Display.ColorError);
                    this.PosToffg.SetForeColor(AxIndexLocal, Display.ColorError);
                    this.PosToffw.SetForeColor(AxIndexLocal, Display.ColorError);
                }
                else
                {
                    if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status > AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled)
                    {
                        this.PosAbs.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                        this.PosMach.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                        this.PosWoff.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                        this.PosToffg.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                        this.PosToffw.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                    }
                    else
                    {
                        this.PosAbs.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                        this.PosMach.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                        if (this.bStateWork)
                        {
                            this.PosWoff.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                            this.PosToffg.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                            this.PosToffw.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                        }
                        else
                        {
                            this.PosWoff.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                            this.PosToffg.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                            this.PosToffw.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, such as an index outside AxData, are reported rather than thrown.
                // The message is a method tag, then global/local index, then the exception text,
                // e.g. "Set1: 7/2 " followed by the text; the sibling methods use Set2, Set3 and
                // Set5 the same way.
                string memoryException = Config.GetMemoryException(ex);
                string text = "Set1: ";
                text = text + AxIndexGlobal + "/" + AxIndexLocal + " ";
                text += memoryException;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, text);
            }
        }
        /// <summary>
        /// Decides which rows show the tool offset columns and what axis text they carry. Form
        /// types other than Mill and Lathe leave the rows untouched.
        /// </summary>
        private void SetAxisText(int AxIndexGlobal, int AxIndexLocal)
        {
            if (this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
            {
                // Without the mill-lathe correction for this channel, only the RefAxis row keeps
                // its tool offset columns, with "L" as geometry text. Every other row hides both
                // columns and returns at once.
                if (!COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    if (AxIndexLocal != this.RefAxis)
                    {
                        this.PosToffg.SetHide(AxIndexLocal, true);
                        this.PosToffw.SetHide(AxIndexLocal, true);
                        return;
                    }
                    this.PosToffg.SetHide(AxIndexLocal, false);
                    this.PosToffw.SetHide(AxIndexLocal, false);
                    this.PosToffg.SetTextAxis(AxIndexLocal, "L");
                    this.PosToffw.SetTextAxis(AxIndexLocal, "");
                    return;
                }
                else
                {
                    //Il parametro é abilitato a Torniomilling
                    bool bCalcEnable = true;
                    // bCalcEnable acts as the hide flag: it starts true and turns false when the
                    // row is the local X, Y or Z axis. Such a row shows its tool offset columns
                    // with "L" on the geometry column; any other row hides both.
                    if (this.axLocX == AxIndexLocal)
                    {
                        bCalcEnable = false;
                        this.PosToffg.SetTextAxis(AxIndexLocal, "L");
                    }
                    if (this.axLocY == AxIndexLocal)
                    {
                        bCalcEnable = false;
                        this.PosToffg.SetTextAxis(AxIndexLocal, "L");
                    }
                    if (this.axLocZ == AxIndexLocal)
                    {
                        bCalcEnable = false;
                        this.PosToffg.SetTextAxis(AxIndexLocal, "L");
                    }
                    this.PosToffg.SetHide(AxIndexLocal, bCalcEnable);
                    this.PosToffw.SetHide(AxIndexLocal, bCalcEnable);
                }
            }
            else
            {
                if (this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                {
                    long corrAxisParam = 0L;
                    TypeCode typeCode = TypeCode.Empty;
                    bool hideToff = true;
                    // Lathe rows read parameter 103 for the global axis. The stored value is
                    // one-based, so after subtracting 1 only 0 to 2 show the tool columns. For
                    // example, 1 gives 0 and shows them, while 0 gives -1 and hides them.
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(103u, (uint)AxIndexGlobal, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref corrAxisParam, ref typeCode) >= 0L)
                    {
                        long corrAxis = corrAxisParam - 1L;
                        if (corrAxis >= 0L && corrAxis <= 2L)
                        {
                            hideToff = false;
                        }
                        else
                        {
                            hideToff = true;
                        }
                    }
                    else
                    {
                        // If the parameter cannot be read, the row is shown only when it is the
                        // local X, Y or Z axis. The > -1 test stops a row index of -1 from
                        // matching an axLocX/Y/Z that still holds its unset value of -1.
                        if (AxIndexLocal > -1 && (AxIndexLocal == this.axLocX || AxIndexLocal == this.axLocY || AxIndexLocal == this.axLocZ))
                        {
                            hideToff = false;
                        }
                    }
                    this.PosToffg.SetHide(AxIndexLocal, hideToff);
                    this.PosToffw.SetHide(AxIndexLocal, hideToff);
                    // The geometry column's axis text is cleared only when NewEnReplaceLoc is
                    // false; the wear column's text is cleared in both cases.
                    if (!NewEnReplaceLoc)
                    {
                        this.PosToffg.SetTextAxis(AxIndexLocal, "");
                    }
                    this.PosToffw.SetTextAxis(AxIndexLocal, "");
                }
            }
        }
        /// <summary>
        /// Refreshes one row completely after a status change. A negative local index skips
        /// everything; RtInterface_EventStatus passes one for an axis outside this channel. The
        /// five panels are cleared first and redrawn last, so every change in between appears in a
        /// single draw.
        /// </summary>
        private void SetAxisStatus(int AxIndexGlobal, int AxIndexLocal)
        {
            try
            {
                if (AxIndexLocal >= 0)
                {
                    this.PosAbs.ClearControls(1);
                    this.PosMach.ClearControls(1);
                    this.PosWoff.ClearControls(1);
                    this.PosToffg.ClearControls(1);
                    this.PosToffw.ClearControls(1);
                    // Disabled or invisible axes are hidden outright. Otherwise CViewAxisList
                    // decides, per channel and row, whether the row is shown.
                    if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled || !AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Visible)
                    {
                        this.SetVisible(AxIndexLocal, AxIndexGlobal, false);
                    }
                    else
                    {
                        if (CViewAxisList.GetViewAxisListItem(this.ChannelIndex, AxIndexLocal))
                        {
                            this.SetVisible(AxIndexLocal, AxIndexGlobal, true);
                        }
                        else
                        {
                            this.SetVisible(AxIndexLocal, AxIndexGlobal, false);
                        }
                    }
                    // Menu item AxIndexLocal of miwoffmix3 belongs to this row, and the Count
                    // check skips rows that have no item. Rotary and disabled axes get a disabled
                    // item; any other axis's item follows its Visible flag.
                    if (this.miwoffmix3.MenuItems.Count > AxIndexLocal)
                    {
                        if (!AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Rotary)
                        {
                            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled)
                            {
                                this.miwoffmix3.MenuItems[AxIndexLocal].Enabled = false;
                            }
                            else
                            {
                                this.miwoffmix3.MenuItems[AxIndexLocal].Enabled = AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Visible;
                            }
                        }
                        else
                        {
                            this.miwoffmix3.MenuItems[AxIndexLocal].Enabled = false;
                        }
                    }
                    // These three calls read the status just refreshed and must run before the
                    // DrawControls calls, or their changes would miss this draw.
                    this.SetAxisLabelColor(AxIndexGlobal, AxIndexLocal);
                    this.SetAxisTextBoxEnable(AxIndexGlobal, AxIndexLocal);
                    this.SetAxisTextUnit(AxIndexGlobal, AxIndexLocal);
                    this.PosAbs.DrawControls(1);
                    this.PosMach.DrawControls(1);
                    this.PosWoff.DrawControls(1);
                    this.PosToffg.DrawControls(1);
                    this.PosToffw.DrawControls(1);
                }
            }
            catch (Exception ex)
            {
                string memoryException = Config.GetMemoryException(ex);
                string text = "Set2: ";
                text = text + AxIndexGlobal + "/" + AxIndexLocal + " ";
                text += memoryException;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, text);
            }
        }

        /// <summary>
        /// Sets the unit text in every column of the row. Rotary axes show COffset_Language.degree.
        /// Linear axes show inch text when modal G group 6 of the channel holds 20 or 70, otherwise
        /// millimetre text. The modal value is read at call time, so the method must be called
        /// again after a modal change.
        /// </summary>
        private void SetAxisTextUnit(int AxIndexGlobal, int AxIndexLocal)
        {

            try
            {
                if (!AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Rotary)
                {
                    if (AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[this.ChannelIndex, 6] == 70)
                    {
                        this.PosMach.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
                        this.PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
                        this.PosWoff.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
                        this.PosToffw.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
                        this.PosToffg.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
                    }
                    else
                    {
                        this.PosMach.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
                        this.PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
                        this.PosWoff.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
                        this.PosToffw.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
                        this.PosToffg.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
                    }
                }
                else
                {
                    this.PosMach.SetTextUnit(AxIndexLocal, COffset_Language.degree);
                    this.PosAbs.SetTextUnit(AxIndexLocal, COffset_Language.degree);
                    this.PosWoff.SetTextUnit(AxIndexLocal, COffset_Language.degree);
                    this.PosToffw.SetTextUnit(AxIndexLocal, COffset_Language.degree);
                    this.PosToffg.SetTextUnit(AxIndexLocal, COffset_Language.degree);
                }
            }
            catch (Exception ex)
            {
                string memoryException = Config.GetMemoryException(ex);
                string text = "Set3: ";
                text = text + AxIndexGlobal + "/" + AxIndexLocal + " ";
                text += memoryException;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, text);
            }
        }
        /// <summary>
        /// Passes the axis's Diam flag and the screen's bDiam to PosAbs, PosMach, PosWoff and
        /// PosToffg, so each can switch diameter display for this row; PosToffw is not among them.
        /// </summary>
        private void SetAxisDiam(int AxIndexGlobal, int AxIndexLocal)
        {
            try
            {
                this.PosAbs.SetVisibleDiam(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Diam, this.bDiam);
                this.PosMach.SetVisibleDiam(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Diam, this.bDiam);
                this.PosWoff.SetVisibleDiam(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Diam, this.bDiam);
                this.PosToffg.SetVisibleDiam(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Diam, this.bDiam);
            }
            catch (Exception ex)
            {
                string memoryException = Config.GetMemoryException(ex);
                string text = "Set5: ";
                text = text + AxIndexGlobal + "/" + AxIndexLocal + " ";
                text += memoryException;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, text);
            }
        }
        /// <summary>
        /// Applies write access to every row of the channel in one pass, converting each row to its
        /// global axis. The per-row rules match SetAxisTextBoxEnable, except that the
        /// reference-axis test here checks FormTypeEnum.Mill only.
        /// </summary>
        private void SetTextBoxEnable()
        {
            // manualMode is true when any of Jog, Incr or Hndl is non-zero, and is cleared again
            // if TEST or MLOCK is non-zero. For example, Jog 1 with MLOCK 0 gives true, and Jog 1
            // with MLOCK 1 gives false.
            bool manualMode = Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[this.ChannelIndex].Jog + AlnoTo.Channel.State.ChMemState[this.ChannelIndex].Incr + AlnoTo.Channel.State.ChMemState[this.ChannelIndex].Hndl);
            if (manualMode)
            {
                manualMode = !Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[this.ChannelIndex].TEST + AlnoTo.Channel.State.ChMemState[this.ChannelIndex].MLOCK);
            }
            int globalAxis = -1;
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[this.ChannelIndex].Count; i++)
            {
                globalAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, this.ChannelIndex);
                // PosAbs becomes writable only in manual mode, and only for an axis that is below
                // alarm, at or below AxLoopClosed, not disabled, referenced (RefOk) and not
                // locked.
                if (manualMode && AlnoTo.Measure.Axes.AxData[globalAxis].Status < AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm && AlnoTo.Measure.Axes.AxData[globalAxis].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm && AlnoTo.Measure.Axes.AxData[globalAxis].Status <= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopClosed && AlnoTo.Measure.Axes.AxData[globalAxis].RefOk && AlnoTo.Measure.Axes.AxData[globalAxis].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled && !AlnoTo.Measure.Axes.AxData[globalAxis].Lock)
                {
                    this.PosAbs.SetTextBoxWriteEnable(i, true);
                }
                else
                {
                    this.PosAbs.SetTextBoxWriteEnable(i, false);
                }
                // The work offset column is writable exactly when the screen is in work mode.
                this.PosWoff.SetTextBoxWriteEnable(i, this.bStateWork);
                // In alarm, or on a Mill row other than RefAxis, the tool columns stay read-only.
                // The exception is a row that is the local X, Y or Z axis with the mill-lathe
                // correction on; those tool columns open in tool mode. All other rows get writable
                // tool columns in tool mode.
                if (AlnoTo.Measure.Axes.AxData[globalAxis].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm || (this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill && i != this.RefAxis))
                {
                    bool toffWritable = false;
                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex] && this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill && (i == this.axLocX || i == this.axLocY || i == this.axLocZ))
                    {
                        toffWritable = !this.bStateWork;
                    }
                    this.PosToffg.SetTextBoxWriteEnable(i, toffWritable);
                    this.PosToffw.SetTextBoxWriteEnable(i, toffWritable);
                }
                else
                {
                    this.PosToffg.SetTextBoxWriteEnable(i, !this.bStateWork);
                    this.PosToffw.SetTextBoxWriteEnable(i, !this.bStateWork);
                }
            }
        }
        /// <summary>
        /// Single-row form of the write-access rules, called by SetAxisStatus. It returns false
        /// without touching any control when the global index is negative, and true after setting
        /// PosAbs, PosWoff and both tool columns.
        /// </summary>
        private bool SetAxisTextBoxEnable(int AxIndexGlobal, int AxIndexLocal)
        {
            if (AxIndexGlobal < 0)
            {
                return false;
            }
            bool manualMode = Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[this.ChannelIndex].Jog + AlnoTo.Channel.State.ChMemState[this.ChannelIndex].Incr + AlnoTo.Channel.State.ChMemState[this.ChannelIndex].Hndl);
            if (manualMode)
            {
                manualMode = !Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[this.ChannelIndex].TEST + AlnoTo.Channel.State.ChMemState[this.ChannelIndex].MLOCK);
            }
            if (manualMode && AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status < AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm && AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm && AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status <= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopClosed && AlnoTo.Measure.Axes.AxData[AxIndexGlobal].RefOk && AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status != AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled && !AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Lock)
            {
                this.PosAbs.SetTextBoxWriteEnable(AxIndexLocal, true);
            }
            else
            {
                this.PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
            }
            this.PosWoff.SetTextBoxWriteEnable(AxIndexLocal, this.bStateWork);
            // Here both Mill and Mill2 count for the reference-axis rule. With the mill-lathe
            // correction off, toffWritable stays false, so rows other than RefAxis are read-only
            // in either mode.
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm || ((this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill || this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill2) && AxIndexLocal != this.RefAxis))
            {
                bool toffWritable = false;
                if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                {
                    if (this.formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill && (AxIndexLocal == this.axLocX || AxIndexLocal == this.axLocY || AxIndexLocal == this.axLocZ))
                    {
                        toffWritable = !this.bStateWork;
                    }
                    else
                    {
                        toffWritable = false;
                    }
                }
                this.PosToffg.SetTextBoxWriteEnable(AxIndexLocal, toffWritable);
                this.PosToffw.SetTextBoxWriteEnable(AxIndexLocal, toffWritable);
            }
            else
            {
                this.PosToffg.SetTextBoxWriteEnable(AxIndexLocal, !this.bStateWork);
                this.PosToffw.SetTextBoxWriteEnable(AxIndexLocal, !this.bStateWork);
            }
            return true;
        }
        /// <summary>
        /// Re-applies unit text to every row of the channel. It returns at once when
        /// ChannelAxisList has no entry for ChannelIndex, because the loop would index past the
        /// list.
        /// </summary>
        private void SetTextUnit()
        {
            if (AlnoTo.Channel.Positions.ChannelAxisList.Count <= this.ChannelIndex)
            {
                return;
            }
            int globalAxis = -1;
            for (int i = 0; i < AlnoTo.Channel.Positions.ChannelAxisList[this.ChannelIndex].Count; i++)
            {
                globalAxis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(i, this.ChannelIndex);
                this.SetAxisTextUnit(globalAxis, i);
            }
        }
        /// <summary>
        /// Shows or hides one row across all five panels. Afterwards only PosAbs is asked to
        /// recheck its text box bounds.
        /// </summary>
        private void SetVisible(int LocalAxisIndex, int globalAxisIndex, bool Value)
        {
            this.PosAbs.SetControlVisible(LocalAxisIndex, Value);
            this.PosMach.SetControlVisible(LocalAxisIndex, Value);
            this.PosWoff.SetControlVisible(LocalAxisIndex, Value);
            this.PosToffg.SetControlVisible(LocalAxisIndex, Value);
            this.PosToffw.SetControlVisible(LocalAxisIndex, Value);
            this.PosAbs.CheckTextboxBounds();
        }
        /// <summary>
        /// Gives a newly added row its starting look: SystemColors.InactiveCaption text in all five
        /// panels and empty unit text on both tool columns. These colours hold until
        /// SetAxisLabelColor runs for the row.
        /// </summary>
        private void AddnewControl(int LocalAxisIndex)
        {
            this.PosAbs.SetForeColor(LocalAxisIndex, SystemColors.InactiveCaption);
            this.PosMach.SetForeColor(LocalAxisIndex, SystemColors.InactiveCaption);
            this.PosWoff.SetForeColor(LocalAxisIndex, SystemColors.InactiveCaption);
            this.PosToffg.SetTextUnit(LocalAxisIndex, "");
            this.PosToffg.SetForeColor(LocalAxisIndex, SystemColors.InactiveCaption);
            this.PosToffw.SetTextUnit(LocalAxisIndex, "");
            this.PosToffw.SetForeColor(LocalAxisIndex, SystemColors.InactiveCaption);
        }
    }
}
