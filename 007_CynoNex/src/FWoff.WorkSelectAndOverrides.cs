/*
 * Lets the user pick the active work offset, or in mill tool mode a reference axis, through one or
 * two combo boxes, and handles the form's lifecycle, language, permissions, view switching and
 * external jump requests. The first combo's handler refills the second combo, and both handlers
 * turn the chosen indices into workoffsetnumber. They copy it into workoffsetnumberWP or
 * workoffsetnumberT, then update the offset label and the menu check marks through
 * SetMenuWorkCoords. While bTouchT or bTouchWP is set, closing, view changes and permission
 * updates are refused or skipped. SetJumpState works out a new work offset value for one axis,
 * writes it, logs undo entries and posts a message with the change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoTo.Parameters;
using AlnoTo;
using CalraDor;
using System.ComponentModel;
using MiriRel;
using TelmeDor;
using GalveNia;

namespace CynoNex
{
    public partial class FWoff
    {

        #region *** Events ***

        #region private void ***_...

        /// <summary>
        /// Return applies the current selection by calling the selection handler directly, then
        /// hides both combos; Escape hides them without applying anything.
        /// </summary>
        private void comboWorkNr_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboWorkNr_SelectedIndexChanged(null, null);
                this.comboWorkNr.Visible = false;
                this.comboWorkNr2.Visible = false;
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.comboWorkNr.Visible = false;
                this.comboWorkNr2.Visible = false;
            }
        }

        /// <summary>
        /// In separated mode the combo stays visible and bWorkEdit stays set when focus leaves it,
        /// so the two-combo choice is not cut short; in single mode losing focus ends the edit.
        /// </summary>
        private void comboWorkNr_LostFocus(object sender, EventArgs e)
        {
            if (!WorkNrSeparated)
            {
                this.comboWorkNr.Visible = false;
                bWorkEdit = false;
            }
        }

        /// <summary>
        /// Turns the main combo's index into a work offset number and refreshes the display, or
        /// picks the reference axis in mill tool mode; any exception is logged and not rethrown.
        /// </summary>
        private void comboWorkNr_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (WorkNrSeparated)
                {
                    // Expected number of sub entries: nrSubWork for index 7, eight for index 8,
                    // and zero otherwise, so that selecting any index up to 6 clears a filled
                    // second combo.
                    int iCount = 0;
                    if (comboWorkNr.SelectedIndex == 7) iCount = nrSubWork;
                    if (comboWorkNr.SelectedIndex == 8) iCount = 8;
                    // The second combo is rebuilt only when its item count differs, so switching
                    // between entries with the same count keeps its current sub selection.
                    if (comboWorkNr2.Items.Count != iCount)
                    {
                        comboWorkNr2.Items.Clear();
                        if (comboWorkNr.SelectedIndex > 6)
                        {
                            if (comboWorkNr.SelectedIndex == 7)
                            {
                                // Index 7 gets two-digit entries P01 up to nrSubWork; with
                                // nrSubWork = 3 these are P01, P02 and P03.
                                for (int i = 1; i < nrSubWork + 1; i++)
                                    comboWorkNr2.Items.Add("P" + i.ToString("D2"));
                            }
                            if (comboWorkNr.SelectedIndex == 8)
                            {
                                // Index 8 always gets the eight one-digit entries P1 to P8.
                                for (int i = 1; i < 9; i++)
                                    comboWorkNr2.Items.Add("P" + i.ToString("D1"));
                            }
                            // After a refill the second combo has no selection, so during an edit
                            // its first entry is chosen to give the formulas below a valid sub
                            // index.
                            if (bWorkEdit && comboWorkNr2.SelectedIndex < 0 && comboWorkNr2.Items.Count > 0) comboWorkNr2.SelectedIndex = 0;
                        }
                    }
                }

                if (bWorkEdit)
                {
                    if (bWorkP)
                    {
                        if (WorkNrSeparated)
                        {
                            // Index 0 maps to -2, and indices 1 to 6 map to 0 to 5. Index 7 with
                            // sub index s gives 6 + s, so sub 2 gives 8. Index 8 gives 6 +
                            // nrSubWork + s, so with nrSubWork = 4 and sub 0 it gives 10.
                            if (comboWorkNr.SelectedIndex == 0) workoffsetnumber = -2;
                            else if (comboWorkNr.SelectedIndex < 7) workoffsetnumber = comboWorkNr.SelectedIndex - 1;
                            else if (comboWorkNr.SelectedIndex < 8) workoffsetnumber = (comboWorkNr.SelectedIndex) + (comboWorkNr2.SelectedIndex) - 1;
                            else workoffsetnumber = (comboWorkNr.SelectedIndex) + (nrSubWork) + (comboWorkNr2.SelectedIndex) - 2;
                        }
                        else
                        {
                            // Without separation the number is the index minus one, and index 0
                            // again becomes -2.
                            if (comboWorkNr.SelectedIndex == 0) workoffsetnumber = -2;
                            else workoffsetnumber = comboWorkNr.SelectedIndex - 1;
                        }
                        // The number is stored separately for the workpiece and the tool state, so
                        // switching views restores each one's own choice.
                        if (bStateWork) workoffsetnumberWP = workoffsetnumber; else workoffsetnumberT = workoffsetnumber;
                        SetListOfWork(bStateWork);
                        // The sub entry's text is appended only when the second combo holds text,
                        // so an index that has no sub entries shows the main text alone.
                        if (WorkNrSeparated && comboWorkNr2.Text != null && comboWorkNr2.Text.Length > 0)
                            this.LWorkoffsetTb.Text = this.comboWorkNr.Text + " " + comboWorkNr2.Text;
                        else
                            this.LWorkoffsetTb.Text = this.comboWorkNr.Text;

                        SetMenuWorkCoords(true);
                    }
                    else if (formTypeActive == Params.FormTypeEnum.Mill)//t state
                    {
                        // The label shows only the text before the first space of the item, for
                        // example "X (neg)" becomes "X".
                        string refAxisText = comboWorkNr.Items[comboWorkNr.SelectedIndex].ToString();
                        int i = refAxisText.IndexOf(" ");
                        if (i > -1) refAxisText = refAxisText.Substring(0, i);
                        LRefaxisTb.Text = refAxisText;

                        bRefAxisNeg = false;
                        // Odd indices mark the negative direction of the axis, so items alternate
                        // between positive and negative for each axis.
                        if (comboWorkNr.SelectedIndex % 2 == 1) bRefAxisNeg = true;

                        // listID maps each combo index to an axis id; the label colour and the
                        // control layout are updated only when the axis really changes.
                        if (RefAxis != listID[comboWorkNr.SelectedIndex])
                        {
                            RefAxis = listID[comboWorkNr.SelectedIndex];
                            // A result above -1 means the axis exists in this channel; otherwise
                            // the label is shown in the warning colour.
                            if (AlnoTo.Channel.Positions.CalGlobalAxisIndex(RefAxis, ChannelIndex) > -1) LRefaxisTb.BackColor = colorbackWork;
                            else LRefaxisTb.BackColor = Display.ColorWarning;
                            MoveControls();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text and stack trace go out as one message; the "FWoff1" prefix
                // tells it apart from the second combo's handler.
                String memoryException = Config.GetMemoryException(ex);
                memoryException += " - " + ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0d, "FWoff1 " + memoryException);
            }
        }

        private void comboWorkNr2_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Mirrors the main combo: Return applies the sub selection and hides both combos, and
        /// Escape only hides them.
        /// </summary>
        private void comboWorkNr2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                comboWorkNr2_SelectedIndexChanged(null, null);
                this.comboWorkNr2.Visible = false;
                this.comboWorkNr.Visible = false;
            }
            if (e.KeyCode == Keys.Escape)
            {
                this.comboWorkNr2.Visible = false;
                this.comboWorkNr.Visible = false;
            }
        }

        private void comboWorkNr2_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Applies a sub selection in separated mode with the same formulas as the main handler. It
        /// does nothing while the sub index is -1, for example right after the list has been
        /// cleared.
        /// </summary>
        private void comboWorkNr2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {

                if (bWorkEdit && WorkNrSeparated)
                {
                    if (bWorkP && comboWorkNr2.SelectedIndex > -1)
                    {
                        // Only index 7 is tested; every other main index uses the second formula.
                        // This relies on the second combo being filled only for indices 7 and 8.
                        if (comboWorkNr.SelectedIndex == 7)
                            workoffsetnumber = (comboWorkNr.SelectedIndex) + (comboWorkNr2.SelectedIndex) - 1;
                        else
                            workoffsetnumber = (comboWorkNr.SelectedIndex) + (nrSubWork) + (comboWorkNr2.SelectedIndex) - 2;
                        if (bStateWork) workoffsetnumberWP = workoffsetnumber; else workoffsetnumberT = workoffsetnumber;
                        SetListOfWork(bStateWork);
                        // The label always shows both texts here, because a sub entry is selected.
                        this.LWorkoffsetTb.Text = this.comboWorkNr.Text + " " + comboWorkNr2.Text;
                        SetMenuWorkCoords(true);
                    }
                }
            }
            catch (Exception ex)
            {
                String memoryException = Config.GetMemoryException(ex);
                memoryException += " - " + ex.StackTrace;
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0.0d, "FWoff2 " + memoryException);
            }
        }

        #endregion

        #endregion

        #region *** Set-Anweishung ***

        #endregion

        #region *** Dispose ***

        #endregion

        /// <summary>
        /// Clears every work offset menu item and then checks the one that matches
        /// workoffsetnumber, so exactly one stays checked.
        /// </summary>
        private void SetMenuWorkCoords(bool refresh)
        {
            misubwoffkrd53.Checked = false;
            misubwoffkrd54.Checked = false;
            misubwoffkrd55.Checked = false;
            misubwoffkrd56.Checked = false;
            misubwoffkrd57.Checked = false;
            misubwoffkrd58.Checked = false;
            misubwoffkrd59.Checked = false;
            misubwoffkrd541.Checked = false;
            misubwoffkrd542.Checked = false;

            // Values below 0 check misubwoffkrd53, and 0 to 5 check misubwoffkrd54 to
            // misubwoffkrd59 through the switch on the value plus one.
            if (workoffsetnumber < 6)
            {
                if (workoffsetnumber < 0)
                    misubwoffkrd53.Checked = true;
                else switch (workoffsetnumber + 1)
                    {
                        case 0: misubwoffkrd53.Checked = true; break;
                        case 1: misubwoffkrd54.Checked = true; break;
                        case 2: this.misubwoffkrd55.Checked = true; break;
                        case 3: this.misubwoffkrd56.Checked = true; break;
                        case 4: this.misubwoffkrd57.Checked = true; break;
                        case 5: this.misubwoffkrd58.Checked = true; break;
                        case 6: this.misubwoffkrd59.Checked = true; break;
                        default: break;
                    }
            }
            else
            {
                // From 6 on, numbers up to nrSubWork + 5 belong to the first sub-offset group.
                // With nrSubWork = 4, a value of 8 checks misubwoffkrd541 and 10 checks
                // misubwoffkrd542.
                if (workoffsetnumber > nrSubWork + 5) this.misubwoffkrd542.Checked = true;
                else this.misubwoffkrd541.Checked = true;
            }

            // The softkey texts are redrawn only on request and only while the form is active and
            // has a softkey form.
            if (refresh && softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
        }

        /// <summary>
        /// Closes every inline editor: the combos, the R and Q inputs and the text boxes of the
        /// five position grids. The deselect argument is not read in the body, and exceptions are
        /// swallowed.
        /// </summary>
        private void AllControlsDeselect(bool deselect = false)
        {
            try
            {
                if (textBoxNr != null) this.textBoxNr.Visible = false;
                if (comboWorkNr != null) this.comboWorkNr.Visible = false;
                if (comboWorkNr2 != null) this.comboWorkNr2.Visible = false;
                // When bSendCalR is set, the R value box stays open this one time; the flag is
                // then cleared, so the next call closes it.
                if (textBoxRValue != null && !bSendCalR) this.textBoxRValue.Visible = false;
                bSendCalR = false;
                if (comboQValue != null) this.comboQValue.Visible = false;
                PosAbs.CloseTextBox(true);
                PosMach.CloseTextBox(true);
                PosWoff.CloseTextBox(true);
                PosToffw.CloseTextBox(true);
                PosToffg.CloseTextBox(true);
                // Disabling miwoffpto needs a softkey redraw only if it sits at position 7 of the
                // active menu and that menu has more than eight items.
                if (miwoffpto.Enabled)
                {
                    miwoffpto.Enabled = false;
                    if (softkeyForm != null && skeyAllMenu.ActiveMenu != null && skeyAllMenu.ActiveMenu.MenuItems.Count > 8 && skeyAllMenu.ActiveMenu.MenuItems[7] == miwoffpto)
                        softkeyForm.softkey.ChangeText();
                }
            }
            catch { }
        }

        /// <summary>
        /// Reloads every language-dependent text. The language strings are used with "!" removed
        /// for the comment default and the caption.
        /// </summary>
        protected override void SetLanguageModified()
        {
            this.LAbspos.Text = COffset_Language.WindowWoffaLAbspos;
            this.LGeom.Text = COffset_Language.WindowWoffaLGeom;
            this.LMachpos.Text = COffset_Language.WindowWoffaLMachpos;
            this.LTooloffset.Text = COffset_Language.WindowWoffaLTooloffset;
            this.LWear.Text = COffset_Language.WindowWoffaLWear;
            this.LWorkoffset.Text = COffset_Language.WindowWoffaLWorkoffset;
            this.misubwoffset.Text = COffset_Language.WindowWoffBset;
            this.misubwoffsetblt.Text = COffset_Language.WindowWoffBsetblt;
            this.misubwoffsetmlt.Text = COffset_Language.WindowWoffBsetmlt;
            this.misubwoffsetslt.Text = COffset_Language.WindowWoffBsetslt;
            this.miwoffdown.Text = COffset_Language.WindowWoffDown;
            this.miwoffmest.Text = COffset_Language.WindowWoffMest;
            this.miwoffmesw.Text = COffset_Language.WindowWoffMesw;
            this.miwoffoe.Text = COffset_Language.WindowWoffOe;
            this.miwoffredo.Text = COffset_Language.WindowWoffRedo;
            this.miwoffundo.Text = COffset_Language.WindowWoffUndo;
            this.miwoffundoredo.Text = COffset_Language.WindowWoffUndoredo;
            this.miwoffup.Text = COffset_Language.WindowWoffUp;
            this.miwoffupdown.Text = COffset_Language.WindowWoffUpdown;
            this.miwoffNoRot.Text = COffset_Language.WindowPosRot;
            this.miwoffCom.Text = COffset_Language.Comment;
            strCommDef = COffset_Language.Comment.Replace("!","");
            // No_Equal is formatted with "0" and a leading space and kept for later use.
            strNotEqual = " " + String.Format(COffset_Language.No_Equal, "0");
            this.miwoffTmodify.Text = COffset_Language.WindowCommonModTData;
            this.miwoffCorrAct.Text = COffset_Language.WindowWoffCurrH;

            // The caption names the active state by taking the text of the matching measure menu
            // item, so it follows the current language.
            if (bStateWork) this.Caption = COffset_Language.Offset_Ch + " - " + this.miwoffmesw.Text.Replace("!", "");
            else this.Caption = COffset_Language.Offset_Ch + " - " + this.miwoffmest.Text.Replace("!", "");

            // Mode-dependent texts are set only once loading is complete. In lathe mode the
            // reference axis label shows the wear correction text instead.
            if (GetAfterLoad())
            {
                GetMillLatheModeForMenu();
                this.LRefaxis.Text = COffset_Language.Ref_axis;
                if (formTypeActive == Params.FormTypeEnum.Lathe) this.LRefaxis.Text = COffset_Language.WearCorr;
            }
            // These four menu texts are fixed English strings and do not change with the language.
            miwoffmes5.Text = "Calc Abs pos.";
            miwoffmes6.Text = "Calc with common angle";
            misubwoff5.Text = "No Change T/WP.";
            miwoffmes8.Text = "Init T/WP value";
            base.SetLanguageModified();
        }

        /// <summary>
        /// Enables the tool and workpiece measure menu items from the current user's window
        /// permissions, entries 10 and 11. Entries come from VisibleWinMD1 when the PLC set mode is
        /// on and from VisibleWin1 otherwise.
        /// </summary>
        protected override void EventUserWindowsVisibleModified()
        {
            try
            {
                // During a touch operation the permissions are left as they are, so the running
                // measurement cannot be switched away. The base call still runs.
                if (!bTouchT && !bTouchWP)
                {
                    if (AlnoTo.Common.State.PLC_SetMode)
                    {
                        miwoffmest.Enabled = CUser.CurrentUser.VisibleWinMD1[10];
                        miwoffmesw.Enabled = CUser.CurrentUser.VisibleWinMD1[11];
                    }
                    else
                    {
                        miwoffmest.Enabled = CUser.CurrentUser.VisibleWin1[10];
                        miwoffmesw.Enabled = CUser.CurrentUser.VisibleWin1[11];
                    }
                    if (Activ && softkeyForm != null) softkeyForm.softkey.ChangeText();
                }
            }
            catch { }
            base.EventUserWindowsVisibleModified();
        }
        #region *** Funktions-Anweisung ***

        /// <summary>
        /// Wheel scrolling only affects the absolute position grid before the base handling.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            PosAbs.ScrollWheel(Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// Clears the position lists, releases the grid controls, combos, R controls and the font,
        /// and drops the image references before the base cleanup.
        /// </summary>
        protected override void DisposeAll()	//Window closed
        {
            if (listID != null) listID.Clear();
            if (AbsPos != null) AbsPos.Clear();
            if (MachPos != null) MachPos.Clear();
            if (WoffPos != null) WoffPos.Clear();
            if (ToffgPos != null) ToffgPos.Clear();
            if (ToffwPos != null) ToffwPos.Clear();
            PosAbs.DisposeControls();
            PosMach.DisposeControls();
            PosToffw.DisposeControls();
            PosToffg.DisposeControls();
            PosWoff.DisposeControls();
            if (comboWorkNr != null) comboWorkNr.Dispose();
            if (comboWorkNr2 != null) comboWorkNr2.Dispose();
            if (comboQValue != null) comboQValue.Dispose();
            if (posRGeo != null) posRGeo.Dispose();
            if (posRWear != null) posRWear.Dispose();
            if (labelR != null) labelR.Dispose();
            if (Newfont1 != null) Newfont1.Dispose();
            for (int i = 0; i < imQs.Length; i++) imQs[i]=null;
            base.DisposeAll();
        }

        /// <summary>
        /// Open editors are closed before focus moves back to the form, so no inline edit stays
        /// visible without focus.
        /// </summary>
        public override void SetFocusControlToForm()
        {
            AllControlsDeselect(false);
            base.SetFocusControlToForm();
        }

        #endregion

        #region *** Form_Functions ***

        /// <summary>
        /// Closes an open undo/redo window and syncs the check marks with the current flags.
        /// miwoffmes5 and miwoffmes7 are inverted: they are checked when NeedMachPos or oldG7_1Call
        /// is false.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            try
            {
                if (COffset.fwoffundoredo != null && COffset.fwoffundoredo.Opened) COffset.fwoffundoredo.Close();
                miwoffmes5.Checked = !NeedMachPos;
                miwoffmes6.Checked = NeedCommonAngle;
                miwoffmes7.Checked = !oldG7_1Call;
                misubwoff5.Checked = NoChangeTWpNr;
            }
            catch { }
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            // Leaving the form closes all inline editors.
            AllControlsDeselect(true);
            base.OnDeactivate(e);
        }

        /// <summary>
        /// While a tool or workpiece touch is running, closing is cancelled and the base handler is
        /// not called.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {//Window close via Softkey or Icon

            if (!bTouchWP && !bTouchT)
            {
                base.OnClosing(e);
            }
            else e.Cancel = true;
        }
        /// <summary>
        /// Unsubscribes every handler from the channel, measure, parameter and tool events, so none
        /// of them calls into the closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            CViewAxisList.EventViewAxisList -= new CViewAxisList.EventViewAxisListDelegate(CViewAxisList_EventViewAxisList);
            AlnoTo.Measure.Axes.EventStatus -= RtInterface_EventStatus;
            AlnoTo.Channel.State.EventOperationModes -= RtInterface_EventOperationModes;
            AlnoTo.Channel.State.EventOperationTest -= RtInterface_EventOperationTest;
            AlnoTo.Measure.Axes.EventAxisLock -= RtInterface_EventAxisLock;
            AlnoTo.Channel.ModalInfo.EventGCode -= RtInterface_EventGCode;
            AlnoTo.Common.State.EventRTInit -= RtInterface_EventRTInit;
            AlnoTo.Channel.State.EventLengthCorrCell -= RtInterface_EventLengthCorrCell;
            AlnoTo.Channel.State.EventToolNumber -= RtInterface_EventToolNumber;
            AlnoTo.Measure.Axes.EventAxisDiam -= RtInterface_EventAxisDiam;
            AlnoTo.Channel.State.EventTouchTlWpChange -= RtInterface_EventTouchTlWpChange;
            AlnoTo.Channel.Positions.EventAxisChange -= RtInterface_EventAxisChange;
            Params.EventParModified -= NCTEventClass_EventParModified;
            if (pictMode != null) pictMode.DoubleClick -= PictMode_DoubleClick;
            VELRETOREventClass.EventToolNoseHandModified -= NCTEventClass_EventToolNoseHandModified;
            VELRETOREventClass.EventShowCalc -= NCTEventClass_EventShowCalc;
            base.OnClosed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // The layout is recalculated only while the timer runs and the client size differs
            // from the stored WindowsSize, which avoids rearranging before the form is ready.
            if (TimerEnabled && this.ClientSizeMain != WindowsSize)
            {
                MoveControls();
            }
            base.OnResize(e);
        }

        /// <summary>
        /// View 1 acts only when bStateWork is false and view 2 only when it is true, calling
        /// SetMenuOffsetTWPEdit with 2 or 3. During a touch the request returns false. View -1
        /// picks the mode from Comment and ViewParam. After an exception the base result is
        /// returned.
        /// </summary>
        public override bool SetViewState(int viewIndex)
        {
            try
            {
                if (viewIndex == 1)
                {
                    if (!bStateWork)
                    {
                        if (!bTouchT && !bTouchWP)
                        {
                            miwoffmest.Checked = false;
                            SetMenuOffsetTWPEdit(2, true);
                            SetTextBoxEnable();
                        }
                        else
                            return false;
                    }
                }
                else if (viewIndex == 2)
                {
                    if (bStateWork)
                    {
                        if (!bTouchT && !bTouchWP)
                        {
                            miwoffmesw.Checked = false;
                            SetMenuOffsetTWPEdit(3, true);
                            SetTextBoxEnable();
                        }
                        else
                            return false;
                    }
                }
                else if (viewIndex == -1)
                {
                    // The form class name held in Comment decides the default mode; nothing is
                    // switched if ViewParam already matches or a touch is running.
                    if (Comment == FormClassEnum.O.ToString())
                    {
                        if (ViewParam != 1 && !bTouchT && !bTouchWP)
                        {
                            SetMenuOffsetTWPEdit(2, true);
                        }
                    }
                    else
                    {
                        if (ViewParam != 2 && !bTouchT && !bTouchWP)
                        {
                            SetMenuOffsetTWPEdit(3, true);
                        }
                    }
                }
                base.SetViewState(viewIndex);
                return true;
            }
            catch { }
            return base.SetViewState(viewIndex);

        }

        /// <summary>
        /// Sets a work offset value for one axis on an external request. The high 16 bits of
        /// jumpIndex hold the coding and the low 16 bits hold the 1-based axis number, so
        /// 0x00020003 means coding 2 on global axis index 2.
        /// </summary>
        public override bool SetJumpState(int jumpIndex)
        {
            int axisCoding = (short)(jumpIndex >> 16);
            int axisNumber = (short)(jumpIndex & 0xFFFF);
            if (axisCoding == 1 ||
                axisCoding == 2 ||
                axisCoding == 3 ||
                axisCoding == 4)
            {
                // Axis numbers outside 1 to NumberOfAxes, or axes belonging to another channel,
                // are refused with false.
                if (axisNumber < 1 || axisNumber > AlnoTo.Direct.Config.NumberOfAxes) return false;
                axisNumber--;
                int channelOfAlign = AlnoTo.Channel.Positions.GetChannelFromGlobalAxis(axisNumber);
                int localAxis = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axisNumber, channelOfAlign);
                if (channelOfAlign != this.ChannelIndex) return false;

                double jumpTarget = 0.0;
                string target = "0";
                // Coding 2 targets half the workpiece position and coding 4 half the absolute
                // position. The expression is also kept as text, for example a position of 40.5
                // gives "40.5 /2" and 20.25. Codings 1 and 3 target "0".
                if (axisCoding == 2)
                {
                    jumpTarget = AlnoTo.Channel.Positions.AxPosAllData[axisNumber].WorkPiece_ActPos;
                    // Commas become points so the text has the same decimal form whatever the
                    // current culture.
                    target = jumpTarget.ToString().Replace(",", ".") + " /2";
                    jumpTarget = jumpTarget / 2.0;

                }
                if (axisCoding == 4)
                {
                    jumpTarget = AlnoTo.Channel.Positions.AxPosAllData[axisNumber].AbsPos_ActPos;
                    target = jumpTarget.ToString().Replace(",", ".") + " /2";
                    jumpTarget = jumpTarget / 2.0;
                }
                // Gets the offset number from the channel's active work offset G code: values up
                // to 59 give the value minus 54, for example 56 gives 2. A value of 154 gives 5
                // plus the P value, 254 gives 5 + nrSubWork plus the P value, and any other value
                // keeps workoffsetnumber.
                int iwo = AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, (int)AlnoTo.Channel.GGroup.WorkOffset];
                int iwoOld = iwo - 54;
                if (iwo > 59)
                {
                    if (iwo == 154) iwoOld = 5 + AlnoTo.Channel.ModalInfo.Ggroup14_P[ChannelIndex];
                    else if (iwo == 254) iwoOld = 5 + nrSubWork + AlnoTo.Channel.ModalInfo.Ggroup14_P[ChannelIndex];
                    else iwoOld = workoffsetnumber;
                }
                // When the active code differs from the shown number, the selection follows it,
                // through the combo if it is open and long enough and through the label otherwise.
                if ((workoffsetnumber) != iwoOld)
                {
                    workoffsetnumber = iwoOld;
                    if (bWorkP)
                    {
                        if (bWorkP && comboWorkNr.Visible && comboWorkNr.Items.Count > 0 && comboWorkNr.Items.Count > iwoOld + 1)
                            SetComboWorkNrByNumber();
                        else
                            SetWorkOffsetText(true);
                    }
                }

                double result = 0.0;
                double woffValue = 0.0;
                string theCommand = "";
                string theCommand2 = "";
                bool bAskG92 = false;
                int iG92Axis = 0;

                // The calculation receives the offset number plus one. It returns the new value in
                // result and, when bAskG92 is set, a second axis and value in iG92Axis and
                // woffValue. The two message templates come back in theCommand and theCommand2.
                bool retval = COffset.GetCalcOffsetNewValue(ChannelIndex, localAxis, target,
                    workoffsetnumber + 1, FormType, tooloffsetnumber, tooloffsetnumberwear, true, RefAxis,
                    false, ref result, ref bAskG92, ref iG92Axis, ref woffValue, ref theCommand, ref theCommand2);

                if (retval)
                {
                    // This call runs only after a successful calculation.
                    AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);

                    int woN;
                    woN = workoffsetnumber;
                    COffset.WoffUndoVal woffUndoVal;
                    woffUndoVal = new COffset.WoffUndoVal();
                    // The second axis is written first. Its index comes back channel-local and is
                    // converted to a global index before the offset table is accessed.
                    if (bAskG92)
                    {
                        iG92Axis = AlnoTo.Channel.Positions.CalGlobalAxisIndex(iG92Axis, ChannelIndex);
                        woffUndoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[woN, iG92Axis];
                        COffsetInterface.WorkOffset.Offset[woN, iG92Axis] = AlnoTo.Channel.Positions.InchDetCalculatorOut(woffValue, ChannelIndex, !AlnoTo.Measure.Axes.AxData[iG92Axis].Rotary);
                        woffUndoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[woN, iG92Axis];
                        woffUndoVal.ChannelIndex = ChannelIndex;
                        woffUndoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas + " (2.)";
                        woffUndoVal.OffsetNumber = woN;
                        woffUndoVal.LocalAxisNumber = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(iG92Axis, ChannelIndex);
                        woffUndoVal.Type = COffset.UndoType.Woffoffset;
                        // An undo entry is recorded only when the stored value actually changed.
                        if (woffUndoVal.OldOffsetValue != woffUndoVal.NewOffsetValue) COffset.WoffToUndoList(woffUndoVal);

                        // The template's placeholder is filled with "old -> new". A fresh undo
                        // object follows so the main axis entry does not reuse these fields.
                        theCommand2 = String.Format(theCommand2, woffUndoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + woffUndoVal.NewOffsetValue.ToString().Replace(",", "."));
                        woffUndoVal = new COffset.WoffUndoVal();
                    }
                    else theCommand2 = "";

                    woffUndoVal.OldOffsetValue = COffsetInterface.WorkOffset.Offset[woN, axisNumber];
                    // The value is converted with the channel's inch handling, which is applied
                    // only to non-rotary axes.
                    COffsetInterface.WorkOffset.Offset[woN, axisNumber] = AlnoTo.Channel.Positions.InchDetCalculatorOut(result, ChannelIndex, !AlnoTo.Measure.Axes.AxData[axisNumber].Rotary);
                    woffUndoVal.NewOffsetValue = COffsetInterface.WorkOffset.Offset[woN, axisNumber];
                    woffUndoVal.ChannelIndex = ChannelIndex;
                    woffUndoVal.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
                    woffUndoVal.OffsetNumber = woN;
                    woffUndoVal.LocalAxisNumber = localAxis;
                    woffUndoVal.Type = COffset.UndoType.Woffoffset;
                    if (woffUndoVal.OldOffsetValue != woffUndoVal.NewOffsetValue) COffset.WoffToUndoList(woffUndoVal);

                    theCommand = String.Format(theCommand, woffUndoVal.OldOffsetValue.ToString().Replace(",", ".") + " -> " + woffUndoVal.NewOffsetValue.ToString().Replace(",", "."));
                    // The main change is posted for channel 1 + ChannelIndex, and the second one
                    // only when the second axis was written.
                    CMessages.SetMsgFromCSharp(0, 9, 128, iMessIndex, 1 + ChannelIndex, 0, 0, theCommand);
                    if (theCommand2.Length > 0) CMessages.SetMsgFromCSharp(0, 9, 128, iMessIndex, 1 + ChannelIndex, 0, 0, theCommand2);
                    // This refresh makes the new values take effect.
                    AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(this.ChannelIndex, true, false);
                }
                else return retval;
            }
            // Codings other than 1 to 4, and successful writes, both end in the base handling.
            return base.SetJumpState(jumpIndex);
        }

        #region *** Menü-Functions ***

        /// <summary>
        /// The channel is passed as a negative number: channel 0 gives -2 and channel 1 gives -3.
        /// </summary>
        private void miwoffnwd_Command()
        {
            EventNewWindowFire(-2 - ChannelIndex);
        }

        private void miwoffoffs_Command()
        {
            // Mode 0 is passed with a refresh request.
            SetMenuOffsetTWPEdit(0, true);
        }

        /// <summary>
        /// The same list window opens in undo mode with true and in redo mode with false.
        /// </summary>
        private void miwoffundo_Command()
        {
            COffset.WoffUndoRedoListShow(this, ChannelIndex, true);
        }

        private void miwoffredo_Command()
        {
            COffset.WoffUndoRedoListShow(this, ChannelIndex, false);
        }

        #endregion

        #endregion
    }
}
