/*
 * Sets up the offset form on load and then lets the operator edit tool-offset numbers, work-offset
 * numbers, radius values and comments through two overlay text boxes. On load, the handler wires
 * label clicks, fills the initial texts, reads the current tool number from channel state and lays
 * out the controls. It then moves textBoxNr and textBoxRValue into ClientPanel so they can sit
 * over the fields they edit. On Return, textBoxRValue writes a comment or a radius geometry or
 * wear value into the work-offset or mill/turn tool-offset store, adds an undo entry when the
 * stored value changed, and posts an old-to-new message line. On Return, textBoxNr picks a tool or
 * work offset number, and its current position decides which one.
 */
using CalraDor;
using AlnoTo.Parameters;
using TelmeDor;
using MiriRel;
using GalveNia;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CynoNex
{
    public partial class FWoff : TouchForm
    {
        /// <summary>
        /// Load sequence. bLoad is set first and the parameter handler runs with -1 arguments
        /// before any control is wired. Later steps depend on state set earlier: the lathe check
        /// reads formTypeActive only after GetMillLatheModeForMenu. WindowsSize is set to 1x1
        /// before font and size setup and to the form's real Size only after SetControlLocation.
        /// The overlay text boxes are added to ClientPanel last.
        /// </summary>
        private void FWoff_Load(object sender, EventArgs e)
        {

            bLoad = true;
            this.NCTEventClass_EventParModified(-1, -1);
                        // Each VELRETORLabel placed directly in ClientPanel, panelNp, panelTootlG
                        // or panelTootlW gets Labels_MouseDown. The exact GetType comparison skips
                        // subclasses, and controls nested inside child containers are not visited.
                        foreach (Control c in this.ClientPanel.Controls)
                        {
                            if (c.GetType() == typeof(VELRETORLabel))
                            {
                                    c.MouseDown += new MouseEventHandler(Labels_MouseDown);
                                }
                        }
                        foreach (Control c in this.panelNp.Controls)
                        {
                            if (c.GetType() == typeof(VELRETORLabel))
                            {
                                    c.MouseDown += new MouseEventHandler(Labels_MouseDown);
                                }
                        }

                        foreach (Control c in this.panelTootlG.Controls)
                        {
                            if (c.GetType() == typeof(VELRETORLabel))
                            {
                                    c.MouseDown += new MouseEventHandler(Labels_MouseDown);
                                }

                        }

                        foreach (Control c in this.panelTootlW.Controls)
                        {
                            if (c.GetType() == typeof(VELRETORLabel))
                            {
                                c.MouseDown += new MouseEventHandler(Labels_MouseDown);
                            }
                        }

                        // The first mix soft key gets its text, and the other two are cleared.
                        this.miwoffmix1.Text = COffset_Language.miwoffmix1_1;
                        this.miwoffmix2.Text = String.Empty;
                        this.miwoffmix3.Text = String.Empty;

                        CViewAxisList.FillViewAxisList(this, this.ChannelIndex);
                        // tooloffsetnumber is zero-based while the label shows the one-based tool
                        // number. For example, ToolNumber 5 stores index 4 and shows "5", and
                        // ToolNumber 0 stores -1.
                        this.tooloffsetnumber = AlnoTo.Channel.State.ChMemState[this.ChannelIndex].ToolNumber - 1;
                        this.LTooloffsetTb.Text = AlnoTo.Channel.State.ChMemState[this.ChannelIndex].ToolNumber.ToString();

                        SetRefAxisNameFromParam();
                        GetMillLatheModeForMenu();

                        // Only in lathe mode does the reference-axis caption switch to the
                        // wear-correction text and GetGeoWearValue(true) run.
                        if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                        {
                            this.LRefaxis.Text = COffset_Language.WearCorr;
                            GetGeoWearValue(true);
                        }

                        // With false, SetWorkOffsetText also refreshes the work-coordinate menu
                        // and the work list, not just the label.
                        this.SetWorkOffsetText(false);

                        // The tool/workpiece change handler is invoked directly with null so the
                        // form starts from the current state. The RT init handler runs only when
                        // RT_OK is already set.
                        RtInterface_EventTouchTlWpChange(this.ChannelIndex, false, null);
                        SetTextUnit();
                        if (AlnoTo.Direct.Config.RT_OK)
                        {
                            RtInterface_EventRTInit(null);
                        }

                        MoveControls();
                        this.WindowsSize = new Size(1, 1);
                        SetControlFont();
                        SetControlSize();
                        // The view-axis event is subscribed after FillViewAxisList has already
                        // been called directly above.
                        CViewAxisList.EventViewAxisList += CViewAxisList_EventViewAxisList;
                        TimerEnabled = true;

                        SetControlLocation();
                        this.WindowsSize = this.Size;
                        // RefreshAll(true) runs before each position control draws its first frame
                        // with 0.
                        RefreshAll(true);
                        this.PosAbs.DrawControls(0);
                        this.PosMach.DrawControls(0);
                        this.PosWoff.DrawControls(0);
                        this.PosToffg.DrawControls(0);
                        this.PosToffw.DrawControls(0);
                        // Control.Add reparents both boxes into ClientPanel, and BringToFront puts
                        // them above the labels they overlay. textBoxRValue starts hidden and is
                        // shown only for editing.
                        this.ClientPanel.Controls.Add(this.textBoxNr);
                        this.textBoxNr.BringToFront();
                        this.textBoxRValue.Visible = false;
                        this.ClientPanel.Controls.Add(this.textBoxRValue);
                        this.textBoxRValue.BringToFront();
                        // Position label colors are applied after every position control has been
                        // drawn.
                        SetPosLabelColor();
                    }

        /// <summary>
        /// Pressing any wired label clears the current selection across the form through
        /// AllControlsDeselect(false).
        /// </summary>
        private void Labels_MouseDown(object sender, MouseEventArgs e)
        {
            this.AllControlsDeselect(false);
        }

                /// <summary>
                /// Periodic refresh. Nothing happens until Opened is true, and then position labels
                /// are refreshed before the data.
                /// </summary>
                private void FWoff_TimerTick(object sender, EventArgs e)
                {
                    if (!Opened)
                    {
                        return;
                    }
                    this.PoslabelRefresh();
                    this.DataReFresh();
                }

        #region General function

        /// <summary>
        /// These two commands step the PosAbs edit box focus backward and forward.
        /// </summary>
        private void miwoffmesup_Command()
        {
            this.PosAbs.OpenPreviousTextBox();
        }

        private void miwoffmesdown_Command()
        {
            this.PosAbs.OpenNextTextBox();
        }

        /// <summary>
        /// The work-offset command reuses the measure-work command unchanged.
        /// </summary>
        private void miwoffwom_Command()
        {
            this.miwoffmesw_Command();
        }

        #endregion

        #region textBoxRValue

        /// <summary>
        /// Left empty, so textBoxRValue stays visible on focus loss; hiding happens only in the key
        /// handlers.
        /// </summary>
        private void textBoxRValue_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shift with KeyValue 55 sets bSendCalR. Escape hides the box but still falls through to
        /// forwarding.
        /// </summary>
        private void textBoxRValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Shift && e.KeyValue == 55)
            {
                this.bSendCalR = true;
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.textBoxRValue.Visible = false;
            }
            // F1 to F10 and F12 are not passed to the form's OnKeyDown; F11 and all other keys
            // are.
            if ((e.KeyCode < Keys.F1 || e.KeyCode > Keys.F10) && e.KeyCode != Keys.F12)
            {
                this.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Return commits the entry and any other key goes to OnKeyUp. Any exception not caught
        /// inside is logged as "Offs6" and shown as an invalid value.
        /// </summary>
        private void textBoxRValue_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    // Permission level 2 is checked before any write. Without it, Return does
                    // nothing and the box stays as it is.
                    if (!CUser.GetPermissions(this, 2))
                    {
                        return;
                    }

                    // typeRQ -1 means comment editing. Otherwise a numeric radius value is
                    // entered, and typeRQ 1 selects wear.
                    if (this.typeRQ == -1)
                    {
                        if (this.textBoxRValue.Visible)
                        {
                            string text = this.textBoxRValue.Text;
                            COffset.WoffUndoVal undo = default(COffset.WoffUndoVal);
                            // bStateWork chooses the work-offset comment; otherwise the
                            // tool-offset comment of the active mill or lathe table is edited.
                            if (this.bStateWork)
                            {
                                // The old value is read before writing, and the new value is read
                                // back from the store afterwards, so the undo entry holds what the
                                // store actually kept.
                                undo.OldCommentValue = COffsetInterface.WorkOffset.Comment[ChannelIndex, this.workoffsetnumber];
                                COffsetInterface.WorkOffset.Comment[ChannelIndex, this.workoffsetnumber] = text;
                                undo.NewCommentValue = COffsetInterface.WorkOffset.Comment[ChannelIndex, this.workoffsetnumber];
                                undo.ChannelIndex = ChannelIndex;
                                undo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffEdit;
                                undo.OffsetNumber = this.workoffsetnumber;
                                undo.Type = COffset.UndoType.WoffComment;
                                // An undo entry is added only when the stored comment actually
                                // changed.
                                if (undo.OldCommentValue != undo.NewCommentValue)
                                {
                                    COffset.WoffToUndoList(undo);
                                }
                                // Builds the offset name for the message. Indexes 0 to 5 give G54
                                // to G59, so index 2 becomes "G56 ". A negative index ends here
                                // with the box hidden and no message, after the store and undo
                                // list have already been handled.
                                string textoff = "G";
                                if (this.workoffsetnumber < 6)
                                {
                                    if (this.workoffsetnumber < 0)
                                    {
                                        this.textBoxRValue.Visible = false;
                                        return;
                                    }
                                    textoff = textoff + (this.workoffsetnumber + 54).ToString().PadLeft(2, '0') + " ";
                                }
                                else if (this.workoffsetnumber > this.nrSubWork + 5)
                                {
                                    textoff = textoff + "54.2 P" + (this.workoffsetnumber - this.nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                                }
                                else
                                {
                                    // The remaining indexes from 6 to nrSubWork+5 are G54.1
                                    // entries. For example, index 8 gives "G54.1 P03".
                                    textoff = textoff + "54.1 P" + (this.workoffsetnumber - 5).ToString().PadLeft(2, '0') + " ";
                                }
                                textoff = textoff + COffset_Language.Comment + " =" + undo.OldCommentValue + " -> " + undo.NewCommentValue;
                                // The message carries the channel as a one-based number.
                                CMessages.SetMsgFromCSharp(0, 9, 121, this.iMessIndex, 1 + ChannelIndex, 0, 0.0, textoff);
                            }
                            else
                            {
                                // Valid local tool indexes run from 0 to ToolOffsetOfChannels-1.
                                // An index at or above the count hides the box and shows the
                                // allowed range.
                                if (this.tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                                {
                                    this.textBoxRValue.Visible = false;
                                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [0 - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]");
                                    return;
                                }
                                // The channel-local index is converted to a global tool-offset
                                // number. A negative result aborts without a message.
                                int calculmachoff = COffset.CalGlobalToolOffsetNumber(ChannelIndex, this.tooloffsetnumber, this.formTypeActive);
                                if (calculmachoff < 0)
                                {
                                    this.textBoxRValue.Visible = false;
                                    return;
                                }
                                // With NewSaveToFram set, the stores are addressed by channel and
                                // local index. Otherwise they are addressed by -1 and the global
                                // number.
                                int tlChannel = -1;
                                int calcTlo = calculmachoff;
                                if (Config.NewSaveToFram)
                                {
                                    calcTlo = this.tooloffsetnumber;
                                    tlChannel = ChannelIndex;
                                }
                                // Mill comments are also copied into the turn table when
                                // mill/lathe correction is enabled for the channel. Lathe comments
                                // go only to the turn table.
                                if (this.formTypeActive == Params.FormTypeEnum.Mill)
                                {
                                    undo.OldCommentValue = COffsetInterface.ToolOffsetMill.Comment[tlChannel, calcTlo];
                                    COffsetInterface.ToolOffsetMill.Comment[tlChannel, calcTlo] = text;
                                    undo.NewCommentValue = COffsetInterface.ToolOffsetMill.Comment[tlChannel, calcTlo];
                                    undo.ChannelIndex = ChannelIndex;
                                    undo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                                    undo.OffsetNumber = this.tooloffsetnumber;
                                    undo.Type = COffset.UndoType.MillComment;
                                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    {
                                        COffsetInterface.ToolOffsetTurn.Comment[tlChannel, calcTlo, true] = text;
                                    }
                                }
                                else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                                {
                                    undo.OldCommentValue = COffsetInterface.ToolOffsetTurn.Comment[tlChannel, calcTlo, true];
                                    COffsetInterface.ToolOffsetTurn.Comment[tlChannel, calcTlo, true] = text;
                                    undo.NewCommentValue = COffsetInterface.ToolOffsetTurn.Comment[tlChannel, calcTlo, true];
                                    undo.ChannelIndex = ChannelIndex;
                                    undo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                                    undo.OffsetNumber = this.tooloffsetnumber;
                                    undo.Type = COffset.UndoType.TurnIComment;
                                }
                                // The undo entry is added only on change. The message names the
                                // tool one-based and padded to three digits, so index 4 becomes
                                // "N005".
                                if (undo.OldCommentValue != undo.NewCommentValue)
                                {
                                    COffset.WoffToUndoList(undo);
                                }
                                string textoff = "N" + (this.tooloffsetnumber + 1).ToString().PadLeft(3, '0') + " " + COffset_Language.Comment + " =" + undo.OldCommentValue + " -> " + undo.NewCommentValue;
                                CMessages.SetMsgFromCSharp(0, 9, 122, this.iMessIndex, 1 + ChannelIndex, 0, 0.0, textoff);
                            }
                            this.textBoxRValue.Visible = false;
                        }
                    }
                    else if (this.textBoxRValue.Visible && this.textBoxRValue.Text != "")
                    {
                        if (this.typeRQ != 1)
                        {
                            this.textBoxRValue.Visible = false;
                        }
                        bool simetric_input = false;
                        double rvalue = 0.0;
                        double valor_dividir = 1.0;
                        double res = 0.0;
                        // With bDiamR set, the entered value is halved, so entering 10 gives 5.
                        if (this.bDiamR)
                        {
                            valor_dividir = 2.0;
                        }
                        try
                        {
                            string text = this.textBoxRValue.Text.Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                            if (text.ToUpper()[0] == 'I')
                            {
                                rvalue = Convert.ToDouble(text.Remove(0, 1), NumberFormatInfo.CurrentInfo);
                                simetric_input = true;
                            }
                            else
                            {
                                rvalue = Convert.ToDouble(text, NumberFormatInfo.CurrentInfo);
                            }
                            // Halving and InchDetCalculatorOut are applied to the typed value
                            // alone, before any old value is added. For example, with bDiamR set,
                            // "I0.5" adds 0.25 after conversion.
                            res = AlnoTo.Channel.Positions.InchDetCalculatorOut(rvalue / valor_dividir, ChannelIndex, true);
                            int calc_toff = this.tooloffsetnumber;
                            // Lathe wear edits use the separate wear index, and all other cases
                            // use tooloffsetnumber.
                            if (this.typeRQ == 1 && this.formTypeActive == Params.FormTypeEnum.Lathe)
                            {
                                calc_toff = this.tooloffsetnumberwear;
                            }
                            if (calc_toff >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                            {
                                this.textBoxRValue.Visible = false;
                                VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [0 - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]");
                                return;
                            }
                            int calculmachoff = COffset.CalGlobalToolOffsetNumber(ChannelIndex, calc_toff, this.formTypeActive);
                            if (calculmachoff < 0)
                            {
                                this.textBoxRValue.Visible = false;
                                return;
                            }
                            // Access protection is checked after validation. Flag 3 blocks
                            // geometry writes and flag 4 blocks wear writes, and either one stops
                            // before any value is stored.
                            if (this.typeRQ != 1 && AlnoTo.Common.State.NCAccessProtect[3])
                            {
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                                return;
                            }
                            if (this.typeRQ == 1 && AlnoTo.Common.State.NCAccessProtect[4])
                            {
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                                return;
                            }
                            // Uses the same channel/local versus global addressing as the comment
                            // path.
                            int tlChannel = -1;
                            int calcTlo = calculmachoff;
                            if (Config.NewSaveToFram)
                            {
                                calcTlo = calc_toff;
                                tlChannel = ChannelIndex;
                            }
                            if (this.formTypeActive == Params.FormTypeEnum.Mill)
                            {
                                COffset.WoffUndoVal undo = default(COffset.WoffUndoVal);
                                // For mill wear, the old value is read first so incremental input
                                // can add to it. The result is then checked against the wear
                                // limits.
                                if (this.typeRQ == 1)
                                {
                                    undo.OldOffsetValue = COffsetInterface.ToolOffsetMill.RWear[tlChannel, calcTlo];
                                    if (simetric_input)
                                    {
                                        res += undo.OldOffsetValue;
                                    }
                                    // The limits are scaled by 1/25.4 on inch channels. For
                                    // example, LimitWearMax 1.0 becomes about 0.0394. Out of
                                    // range, the box turns ColorError, stays open, and nothing is
                                    // written or logged.
                                    double factor_inch = 1.0;
                                    if (Params.Channel[ChannelIndex].Inch)
                                    {
                                        factor_inch = 1.0 / 25.4;
                                    }
                                    if (res > LimitWearMax * factor_inch || res < LimitWearMin * factor_inch)
                                    {
                                        this.textBoxRValue.BackColor = Display.ColorError;
                                        return;
                                    }
                                    this.textBoxRValue.Visible = false;
                                    COffsetInterface.ToolOffsetMill.RWear[tlChannel, calcTlo] = res;
                                    undo.Type = COffset.UndoType.MillRWear;
                                    undo.NewOffsetValue = COffsetInterface.ToolOffsetMill.RWear[tlChannel, calcTlo];
                                    // When mill/lathe correction is enabled, the value read back
                                    // from the mill table is mirrored into the turn table.
                                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    {
                                        COffsetInterface.ToolOffsetTurn.RWear[tlChannel, calcTlo, true] = undo.NewOffsetValue;
                                    }
                                }
                                else
                                {
                                    // Geometry radius has no limit check, and the incremental sum
                                    // is written directly.
                                    undo.OldOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[tlChannel, calcTlo];
                                    if (simetric_input)
                                    {
                                        res += undo.OldOffsetValue;
                                    }
                                    COffsetInterface.ToolOffsetMill.RGeom[tlChannel, calcTlo] = res;
                                    undo.Type = COffset.UndoType.MillRGeom;
                                    undo.NewOffsetValue = COffsetInterface.ToolOffsetMill.RGeom[tlChannel, calcTlo];
                                    if (COffsetInterface.EnabledMillLatheCorr[base.ChannelIndex])
                                    {
                                        COffsetInterface.ToolOffsetTurn.RGeom[tlChannel, calcTlo, true] = undo.NewOffsetValue;
                                    }
                                }
                                // The undo entry records the offset index that was actually
                                // edited, and it is kept only when the value changed.
                                undo.ChannelIndex = ChannelIndex;
                                undo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillEdit;
                                undo.OffsetNumber = calc_toff;
                                if (undo.OldOffsetValue != undo.NewOffsetValue)
                                {
                                    COffset.WoffToUndoList(undo);
                                }
                                // Builds the message "N005 Rwear =old -> new". Replacing ',' with
                                // '.' prints both values with a decimal point in any culture, and
                                // incremental input also appends the typed text in parentheses.
                                string textoff = "N" + (calc_toff + 1).ToString().PadLeft(3, '0') + " R";
                                if (this.typeRQ == 1)
                                {
                                    textoff += COffset_Language.wear;
                                }
                                else
                                {
                                    textoff += COffset_Language.geometry;
                                }
                                textoff = textoff + " =" + undo.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undo.NewOffsetValue.ToString().Replace(",", ".");
                                if (simetric_input)
                                {
                                    textoff = textoff + " (" + text + ")";
                                }
                                CMessages.SetMsgFromCSharp(0, 9, 122, this.iMessIndex, 1 + ChannelIndex, 0, 0.0, textoff);
                            }
                            else if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                            {
                                // Lathe branch, mirroring the mill branch but on the turn table
                                // only. Wear is limit-checked the same way, and geometry is not.
                                COffset.WoffUndoVal undo = default(COffset.WoffUndoVal);
                                if (this.typeRQ == 1)
                                {
                                    undo.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[tlChannel, calcTlo, true];
                                    if (simetric_input)
                                    {
                                        res += undo.OldOffsetValue;
                                    }
                                    // Same inch scaling of the wear limits as in the mill branch.
                                    double factor_inch = 1.0;
                                    if (Params.Channel[ChannelIndex].Inch)
                                    {
                                        factor_inch = 1.0 / 25.4;
                                    }
                                    if (res > LimitWearMax * factor_inch || res < LimitWearMin * factor_inch)
                                    {
                                        this.textBoxRValue.BackColor = Display.ColorError;
                                        return;
                                    }
                                    this.textBoxRValue.Visible = false;
                                    COffsetInterface.ToolOffsetTurn.RWear[tlChannel, calcTlo, true] = res;
                                    undo.Type = COffset.UndoType.TurnIRWear;
                                    undo.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RWear[tlChannel, calcTlo, true];
                                }
                                else
                                {
                                    undo.OldOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[tlChannel, calcTlo, true];
                                    if (simetric_input)
                                    {
                                        res += undo.OldOffsetValue;
                                    }
                                    COffsetInterface.ToolOffsetTurn.RGeom[tlChannel, calcTlo, true] = res;
                                    undo.Type = COffset.UndoType.TurnIRGeom;
                                    undo.NewOffsetValue = COffsetInterface.ToolOffsetTurn.RGeom[tlChannel, calcTlo, true];
                                }
                                // The undo entry uses the turn text and records calc_toff, which
                                // is the wear index for lathe wear.
                                undo.ChannelIndex = ChannelIndex;
                                undo.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIEdit;
                                undo.OffsetNumber = calc_toff;
                                if (undo.OldOffsetValue != undo.NewOffsetValue)
                                {
                                    COffset.WoffToUndoList(undo);
                                }
                                // The message text is the same as for mill, but the message number
                                // differs.
                                string textoff = "N" + (calc_toff + 1).ToString().PadLeft(3, '0') + " R";
                                if (this.typeRQ == 1)
                                {
                                    textoff += COffset_Language.wear;
                                }
                                else
                                {
                                    textoff += COffset_Language.geometry;
                                }
                                textoff = textoff + " =" + undo.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undo.NewOffsetValue.ToString().Replace(",", ".");
                                if (simetric_input)
                                {
                                    textoff = textoff + " (" + text + ")";
                                }
                                CMessages.SetMsgFromCSharp(0, 9, 123, this.iMessIndex, 1 + ChannelIndex, 0, 0.0, textoff);
                            }
                        }

                        catch (Exception ex)
                        {
                            // Any parse or store failure in the numeric path is logged as "Offs5"
                            // and shown with the invalid-value text.
                            string memoryException = Config.GetMemoryException(ex);

                            CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0, "Offs5: " + memoryException);
                            VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + memoryException);
                        }
                    }
                }
                else
                {
                    // Non-Return keys are forwarded to the form's key-up handling.
                    this.OnKeyUp(e);
                }
            }
            catch (Exception ex)
            {
                string memoryException = Config.GetMemoryException(ex);
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0, "Offs6: " + memoryException);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + memoryException);
            }
        }

        #endregion

        #region textBoxNumber
        /// <summary>
        /// Hides the number box on focus loss. For work-offset entry (typeTextbox 3 or 4), the
        /// label text and size are restored from the stored index and RWorkoffsetTb.
        /// </summary>
        private void textBoxNr_LostFocus(object sender, EventArgs e)
        {
            this.textBoxNr.Visible = false;
            if (this.typeTextbox == 3 || this.typeTextbox == 4)
            {
                SetWorkOffsetText(false);
                this.LWorkoffsetTb.Size = this.RWorkoffsetTb.Size;
            }
        }

        /// <summary>
        /// Maps workoffsetnumber to a G-code label. A negative index shows G53, and 0 to 5 show G54
        /// to G59, so 3 shows "G57". Indexes above nrSubWork+5 show G54.2 P, and the rest show
        /// G54.1 P. With onlytext true, the menu and work list are not refreshed.
        /// </summary>
        private void SetWorkOffsetText(bool onlytext = false)
        {
            if (this.workoffsetnumber < 0)
            {
                this.LWorkoffsetTb.Text = "G53";
            }
            else if (this.workoffsetnumber < 6)
            {
                this.LWorkoffsetTb.Text = "G5" + (this.workoffsetnumber + 4).ToString();
            }
            else if (this.workoffsetnumber > this.nrSubWork + 5)
            {
                this.LWorkoffsetTb.Text = "G54.2 P" + (this.workoffsetnumber - this.nrSubWork - 5).ToString().PadLeft(2, '0');
            }
            else
            {
                this.LWorkoffsetTb.Text = "G54.1 P" + (this.workoffsetnumber - 5).ToString().PadLeft(2, '0');
            }
            if (!onlytext)
            {
                this.SetMenuWorkCoords(false);
                this.GetListOfWork(false);
            }
        }

        /// <summary>
        /// Escape hides the box. If measure mode (work or tool) has mix2 checked, mix2 is
        /// unchecked, the soft key texts are refreshed, and the key is consumed.
        /// </summary>
        private void textBoxNr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.textBoxNr.Visible = false;
                if ((this.miwoffmesw.Checked || this.miwoffmest.Checked) && this.miwoffmix2.Checked)
                {
                    this.miwoffmix2.Checked = false;
                    if (this.softkeyForm != null && Activ)
                    {
                        this.softkeyForm.softkey.ChangeText();
                    }
                    return;
                }
            }
            // The same F-key filter as textBoxRValue applies before forwarding.
            if ((e.KeyCode < Keys.F1 || e.KeyCode > Keys.F10) && e.KeyCode != Keys.F12)
            {
                this.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Return applies the number. The box's position tells the target: the tool field or the
        /// work field. Both position checks run in turn on the same Return.
        /// </summary>
        private void textBoxNr_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.textBoxNr.Visible && this.textBoxNr.Text != "")
                {
                    // Tool target: Left equals locToolNr.X and Top is vertically centred on
                    // LTooloffsetTb. For example, heights 30 and 20 give an offset of 5, using
                    // integer division.
                    if (this.textBoxNr.Left == this.locToolNr.X && this.textBoxNr.Left == this.locToolNr.X && this.textBoxNr.Top == this.locToolNr.Y + (this.LTooloffsetTb.Height - this.textBoxNr.Height) / 2)
                    {
                        try
                        {
                            // With bEnOffsetNr false, the entry is ignored and only the box and
                            // mix2 are reset.
                            if (this.bEnOffsetNr)
                            {
                                // Non-numeric text throws and shows Invalid_Value. Values over 999
                                // change nothing, but the labels are still redrawn. Zero and
                                // negative values are accepted.
                                int sel_val = Convert.ToInt32(this.textBoxNr.Text);
                                if (sel_val <= 999)
                                {
                                    // The one-based entered number is stored per channel in
                                    // ValueOfCorrCell.
                                    Config.ValueOfCorrCell[ChannelIndex] = sel_val;
                                    this.textBoxNr.Visible = false;
                                    long valToff = 0L;
                                    TypeCode tc = TypeCode.Empty;
                                    char toffCharlw = '0';
                                    // In lathe mode, when the machine parameter read succeeds,
                                    // toffCharlw ends as '1' if bit value 2 of the parameter is
                                    // set. Otherwise it stays '0'.
                                    if (this.formTypeActive == Params.FormTypeEnum.Lathe && AlnoTo.Direct.Parameters.Params.GetInt64(1414u, (uint)ChannelIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref valToff, ref tc) >= 0)
                                    {
                                        if ((valToff & 1L) != 0L)
                                        {
                                            toffCharlw = '1';
                                        }
                                        else
                                        {
                                            toffCharlw = '0';
                                        }
                                        toffCharlw = '0';
                                        if ((valToff & 2L) != 0L)
                                        {
                                            toffCharlw = '1';
                                        }
                                        else
                                        {
                                            toffCharlw = '0';
                                        }
                                    }
                                    // The entered number becomes the zero-based tool index, so
                                    // entering 5 gives 4.
                                    this.tooloffsetnumber = sel_val - 1;
                                    // With '0', the wear index follows the tool index. In lathe
                                    // mode, LRefaxisTb shows it and is colored ColorError above
                                    // the channel's range, ColorWarning below zero, and the normal
                                    // color otherwise.
                                    if (toffCharlw == '0')
                                    {
                                        this.tooloffsetnumberwear = this.tooloffsetnumber;
                                        if (this.formTypeActive == Params.FormTypeEnum.Lathe)
                                        {
                                            this.LRefaxisTb.Text = (this.tooloffsetnumberwear + 1).ToString();
                                            if (this.tooloffsetnumberwear > COffsetInterface.ToolOffsetOfChannels[ChannelIndex] - 1)
                                            {
                                                this.LRefaxisTb.BackColor = Display.ColorError;
                                            }
                                            else if (this.tooloffsetnumberwear < 0)
                                            {
                                                this.LRefaxisTb.BackColor = Display.ColorWarning;
                                            }
                                            else
                                            {
                                                this.LRefaxisTb.BackColor = this.colorbackWork;
                                            }

                                        }
                                    }
                                }
                                // The tool label gets the same range coloring. For example, with
                                // 32 offsets, entering 33 gives index 32, which is above 31, so it
                                // shows ColorError. Entering 0 gives -1 and shows ColorWarning.
                                this.LTooloffsetTb.Text = (this.tooloffsetnumber + 1).ToString();
                                if (this.tooloffsetnumber > COffsetInterface.ToolOffsetOfChannels[ChannelIndex] - 1)
                                {
                                    this.LTooloffsetTb.BackColor = Display.ColorError;
                                }
                                else if (this.tooloffsetnumber < 0)
                                {
                                    this.LTooloffsetTb.BackColor = Display.ColorWarning;
                                }
                                else
                                {
                                    this.LTooloffsetTb.BackColor = this.colorbackWork;
                                }
                            }
                            // The box is hidden, mix2 is unchecked and the soft keys are refreshed
                            // even when the value was over 999.
                            this.textBoxNr.Visible = false;
                            this.miwoffmix2.Checked = false;
                            if (this.softkeyForm != null && Activ)
                            {
                                this.softkeyForm.softkey.ChangeText();
                            }
                        }
                        catch
                        {
                            VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value);
                        }
                    }

                    // Work target: Left is locWorkNr.X plus the label width. The widened label is
                    // first restored to RWorkoffsetTb's size and position.
                    if (this.textBoxNr.Left == this.locWorkNr.X + this.LWorkoffsetTb.Width && this.textBoxNr.Top == this.locWorkNr.Y + (this.LWorkoffsetTb.Height - this.textBoxNr.Height) / 2)
                    {
                        this.LWorkoffsetTb.Size = this.RWorkoffsetTb.Size;
                        this.LWorkoffsetTb.Location = this.RWorkoffsetTb.Location;
                        try
                        {
                            int sel_val = Convert.ToInt32(this.textBoxNr.Text);
                            // typeTextbox 4 selects G54.2. Entries 1 to 8 map to index
                            // 5+nrSubWork+entry, so with nrSubWork 48, entry 3 gives 56, shown as
                            // P03. Entry 0 or any out-of-range entry falls back to index 0 and
                            // G54.
                            if (this.typeTextbox == 4)
                            {
                                if (sel_val >= 0 && sel_val < 9)
                                {
                                    this.workoffsetnumber = 5 + this.nrSubWork + sel_val;
                                    if (sel_val == 0)
                                    {
                                        this.workoffsetnumber = 0;
                                    }
                                    this.textBoxNr.Text = sel_val.ToString().PadLeft(2, '0');
                                    if (sel_val != 0)
                                    {
                                        this.LWorkoffsetTb.Text = "G54.2 P" + this.textBoxNr.Text;
                                    }
                                    else
                                    {
                                        this.LWorkoffsetTb.Text = "G54";
                                    }
                                }
                                else
                                {
                                    this.workoffsetnumber = 0;
                                    this.LWorkoffsetTb.Text = "G54";
                                }
                            }
                            else if (sel_val >= 0 && sel_val <= this.nrSubWork)
                            {
                                this.workoffsetnumber = 5 + sel_val;
                                if (sel_val == 0)
                                {
                                    this.workoffsetnumber = 0;
                                }
                                this.textBoxNr.Text = this.textBoxNr.Text.ToString().PadLeft(2, '0');
                                if (sel_val != 0)
                                {
                                    this.LWorkoffsetTb.Text = "G54.1 P" + this.textBoxNr.Text;
                                }
                                else
                                {
                                    this.LWorkoffsetTb.Text = "G54";
                                }
                            }
                            else
                            {
                                this.workoffsetnumber = 0;
                                this.LWorkoffsetTb.Text = "G54";
                            }
                            // The chosen index is kept in the workpiece or tool variant, depending
                            // on bStateWork, before the list is rebuilt.
                            if (this.bStateWork)
                            {
                                this.workoffsetnumberWP = this.workoffsetnumber;
                            }
                            else
                            {
                                this.workoffsetnumberT = this.workoffsetnumber;
                            }
                            this.SetListOfWork(this.bStateWork);
                            // Only the G54, G54.1 and G54.2 menu items can end up checked here;
                            // the G53 and G55 to G59 items are cleared.
                            this.misubwoffkrd53.Checked = false;
                            this.misubwoffkrd54.Checked = (this.workoffsetnumber == 0);
                            this.misubwoffkrd55.Checked = false;
                            this.misubwoffkrd56.Checked = false;
                            this.misubwoffkrd57.Checked = false;
                            this.misubwoffkrd58.Checked = false;
                            this.misubwoffkrd59.Checked = false;
                            this.misubwoffkrd541.Checked = (this.workoffsetnumber > 0 && this.workoffsetnumber < this.nrSubWork + 6);
                            this.misubwoffkrd542.Checked = (this.workoffsetnumber >= this.nrSubWork + 6);
                            // The value menu is made active before the soft key texts are
                            // refreshed.
                            this.skeyAllMenu.ActiveMenu = this.skeyAllMenu.MenuValue;
                            if (this.softkeyForm != null && Activ)
                            {
                                this.softkeyForm.softkey.ChangeText();
                            }
                        }
                        catch
                        {
                            VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value);
                        }
                        // The box is hidden even after invalid input.
                        this.textBoxNr.Visible = false;
                    }
                }
            }
            else
            {
                this.OnKeyUp(e);
            }
        }

        /// <summary>
        /// Left empty; combo key presses get no handling here.
        /// </summary>
        private void comboWorkNr_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion
    }
}
