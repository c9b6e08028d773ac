/*
 * Keeps the position window's three columns, PosAbs, PosRemaind and PosEnd, in step with the
 * runtime's channel and axis state. Runtime events enter at the top. A mode change picks a row of
 * IntPostype. Init rebuilds the per-axis show/hide menu and sets up each column row. Status and
 * reference events translate a global axis index into the channel-local row. The shared row
 * IntPostype[IntPosValue] holds seven flags, columns 0 to 6, which match the menu items miposmach,
 * miposcar, miposrel, miposdis, miposend, miposWrkpc and miposprog. These flags decide the menu
 * checks, the unit text and which text boxes accept input. Axis data is always read by global
 * index, while the column controls take the local row index.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using CalraDor;
using CalvoLio;
using AlnoTo;
using AlnoTo.Parameters;
using MiriRel;

namespace CynoNex
{
    public partial class FPos : TouchForm
    {
        #region "Rt Events"

        private void RtInterface_EventOperationModes(int chIndex, int chModes, EventArgs e)
        {
            // Events for other channels are ignored, since this form shows one channel only.
            if (chIndex != ChannelIndex) return;
            // Work-offset selection is allowed only in Jog, Incr or Hndl, and only while Sbex is
            // zero.
            comboWorkNr.Enabled = (AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog != 0 ||
                AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr != 0 || AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl != 0) &&
                AlnoTo.Channel.State.ChMemState[ChannelIndex].Sbex == 0;
            // While Sbex is set, the mode row and the menu checks stay as they are.
            if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Sbex)) return;
            // The old row index is kept so SetIntPostype runs only when the row really changes.
            int value = IntPosValue;
            // The flags are tested in order and a later match overwrites an earlier one, so Mdi
            // wins over Aut, Aut over Edit, and so on. If no flag is set, IntPosValue keeps its
            // previous value.
            if (Config.EnabledWindowIsChange)
            {
                if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog) ||
                    Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr) ||
                    Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl))
                {
                    IntPosValue = 0;
                }
                if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Ref))
                {
                    IntPosValue = 1;
                }
                if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Edit))
                {
                    IntPosValue = 2;
                }
                if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Aut))
                {
                    IntPosValue = 3;
                }
                if (Convert.ToBoolean(AlnoTo.Channel.State.ChMemState[ChannelIndex].Mdi))
                {
                    IntPosValue = 4;
                }
            }
            else
            {
                // Without EnabledWindowIsChange every mode shares row 2.
                IntPosValue = 2;
            }
            if (value != IntPosValue) SetIntPostype();
            // Every axis row is re-evaluated because the writability rules in SetAxisTextBoxEnable
            // depend on the channel mode.
            int AxIndexGlobal = 0;
            for (int n = 0; n < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; n++)
            {
                AxIndexGlobal = AlnoTo.Channel.Positions.CalGlobalAxisIndex(n, ChannelIndex);
                SetAxisTextBoxEnable(AxIndexGlobal, n);
            }
            // Column 1 can stay set only on a robot form; on other forms it is cleared in the
            // stored row before the menu is synced.
            if (FormType != Params.FormTypeEnum.Robot)
            {
                IntPostype[IntPosValue][1] = false;
            }
            // The seven menu checks mirror the seven columns of the active row one to one.
            miposmach.Checked = IntPostype[IntPosValue][0];
            miposcar.Checked = IntPostype[IntPosValue][1];
            miposrel.Checked = IntPostype[IntPosValue][2];
            miposdis.Checked = IntPostype[IntPosValue][3];
            miposend.Checked = IntPostype[IntPosValue][4];
            miposWrkpc.Checked = IntPostype[IntPosValue][5];
            miposprog.Checked = IntPostype[IntPosValue][6];
            // The softkey labels are refreshed only when a softkey form exists and this form is
            // active.
            if (softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
        }

        private void RtInterface_EventRefOk(int AxIndex, EventArgs e)
        {
            int AxIndexGlobal = 0;
            // The loop looks for the local row whose global index matches the event; if the axis
            // is not in this channel, nothing happens.
            for (int n = 0; n < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; n++)
            {
                AxIndexGlobal = AlnoTo.Channel.Positions.CalGlobalAxisIndex(n, ChannelIndex);
                if (AxIndexGlobal == AxIndex)
                {
                    this.SetAxisRefOk(AxIndexGlobal, n);
                    break;
                }
            }
        }

        private void RtInterface_EventRTInit(EventArgs e)
        {
            // Init is skipped until the form has loaded, because it fills controls that must
            // already exist.
            if (!bLoad)
                return;
            // This test compares the mode flags with 1, while the mode-change handler tests for
            // nonzero.
            comboWorkNr.Enabled = (AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog == 1 ||
                AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr == 1 || AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl == 1) &&
                AlnoTo.Channel.State.ChMemState[ChannelIndex].Sbex == 0;
            {
                // Items are removed from the end, so each index stays valid while the count
                // shrinks; this leaves the menu empty before one item per axis is added again.
                var itemCount = misubposonoff.MenuItems.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    misubposonoff.MenuItems.Remove(misubposonoff.MenuItems[itemCount - 1 - i]);
                }
            }
            GetAxisDiamIs();
            GetBaseAxisPhysLog();
            int AxIndexGlobal = 0;
            int axorigindx = 0;
            for (int n = 0; n < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; n++)
            {
                // The name "xx" stays in place when the axis has no origin index, that is when
                // CalGlobalAxisOriginIndex returns -1.
                string axisName = "xx";
                AxIndexGlobal = AlnoTo.Channel.Positions.CalGlobalAxisIndex(n, ChannelIndex);
				axorigindx = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(n, ChannelIndex);
                VelretorMenuItem subposonoff = new VelretorMenuItem();
                subposonoff.MenuImage = null;
                subposonoff.Type = VelretorMenuItem.tItemMode.Command;
                if(axorigindx > -1)
                    axisName = Params.Axis[axorigindx].DispName1;
                subposonoff.Text = axisName + " " + COffset_Language.WindowPosVisOnOff;
                subposonoff.Checked = true;
                bool visible = false;
               
                    try
                    {
                        // Stored visibility is kept under form property key n + 10. A non-empty
                        // value is parsed as a bool. An empty value or a parse failure falls back
                        // to the default from CViewAxisList.
                        string storedVisible = GetFormProperties(n + 10);
                        if (storedVisible != "")
                            visible = Convert.ToBoolean(storedVisible);
                        else
                            visible = CViewAxisList.GetViewAxisListItem(ChannelIndex, n);
                    }
                    catch
                    {
                        visible = CViewAxisList.GetViewAxisListItem(ChannelIndex, n);
                    }
                
                subposonoff.Checked = visible;
                // The chosen visibility is written back, so CViewAxisList and the menu check agree
                // before SetAxisStatus reads them.
                CViewAxisList.SetViewAxisListItem(this.ChannelIndex, n, visible);
                // ItemIndex ties the menu item to local row n for misubonoff_EventUp.
                subposonoff.ItemIndex = n;
                subposonoff.EventUp += new VelretorMenuItem.EventUpDelegate(misubonoff_EventUp);
                this.misubposonoff.MenuItems.Add(subposonoff);
                PosAbs.SetLocalAxisIndex(n);
                PosRemaind.SetLocalAxisIndex(n);
                // The remaining-distance column is never editable; other code turns writability on
                // only for PosAbs and PosEnd.
                PosRemaind.SetTextBoxWriteEnable(n, false);
                PosEnd.SetLocalAxisIndex(n);
                PosAbs.SetControlVisible(n, true);
                PosRemaind.SetControlVisible(n, true);
                PosEnd.SetControlVisible(n, true);
                #region TEXT
                PosAbs.SetTextAxis(n, axisName);
                SetAxisTextUnit(AxIndexGlobal, n, !IntPostype[IntPosValue][0]);
                // Only the absolute column shows the axis name; the other two columns get empty
                // name text.
                PosRemaind.SetTextAxis(n, "");
                PosEnd.SetTextAxis(n, "");
                #endregion
                // bIsAxData is decided only from the first axis, and only when its global index is
                // valid.
                if (n == 0)
                {
                    if (AxIndexGlobal > -1)
                    {
                        bIsAxData = AlnoTo.Measure.Axes.AxData[AxIndexGlobal].AxFullID != "A0";
                    }
                }
                // All three columns are told whether the row is linear, which is the negation of
                // AxData's Rotary flag.
                PosAbs.SetLinear(n, !AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Rotary);
                PosRemaind.SetLinear(n, !AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Rotary);
                PosEnd.SetLinear(n, !AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Rotary);
                SetAxisTextBoxEnable(AxIndexGlobal, n);
                SetAxisDiam(AxIndexGlobal, n);
                GetAxisLimitValue(AxIndexGlobal, n);
            }
            // After all rows are set up, a change event is fired for this channel.
            COffset.EventChange5AxFixAnglePropertyFire(ChannelIndex);
            // The header label is widened to the right edge of the absolute column's text box, but
            // only once a text box width is known.
            if (PosAbs.TextBoxSize.Width > 0) PosAbsText.Width = PosAbs.TextBoxSize.Width + PosAbs.TextBoxSize.Left;
            // speich is the free width to the right of a column's text box. For example, width
            // 300, text box left 100, text box width 150 and scrollsize 20 give 30. The header
            // label is then placed 30 px left of the column so it lines up over the values.
            int speich = 0;
            // A column is refreshed only when its menu item or misubposrest is checked.
            if (miposend.Checked || misubposrest.Checked)
            {
                PosEnd.RefreshAll();
            }
            if (miposdis.Checked || misubposrest.Checked)
            {
                PosRemaind.RefreshAll();
            }
            if (miposdis.Checked || misubposrest.Checked)
            {
                // When the end column is shown as well, its metrics are used to align the
                // remaining-distance header.
                if (miposend.Checked)
                {
                    speich = PosEnd.Width - PosEnd.TextBoxSize.Left - PosEnd.TextBoxSize.Width - CalraDor.Display.scrollsize;
                }
                else
                {
                    speich = PosRemaind.Width - PosRemaind.TextBoxSize.Left - PosRemaind.TextBoxSize.Width - CalraDor.Display.scrollsize;
                }
                PosRemaindText.Location = new Point(PosRemaind.Left - speich, 0);
            }
            if (miposend.Checked || misubposrest.Checked)
            {
                // When the distance column is also shown, the end header uses the distance
                // column's metrics without subtracting the scrollbar size.
                if (!miposdis.Checked)
                {
                    speich = PosEnd.Width - PosEnd.TextBoxSize.Left - PosEnd.TextBoxSize.Width - CalraDor.Display.scrollsize;
                }
                else
                {
                    speich = (PosRemaind.Width - PosRemaind.TextBoxSize.Left - PosRemaind.TextBoxSize.Width);
                }
                PosEndText.Location = new Point(PosEnd.Left - speich, 0);
            }
            if (softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
        }

        private void RtInterface_EventStatus(int AxIndex, EventArgs e)
        {
            // The local row stays -1 when the axis does not belong to this channel.
            int AxIndexLocal = -1;
            for (int n = 0; n < AlnoTo.Channel.Positions.ChannelAxisList[ChannelIndex].Count; n++)
            {
                if (AlnoTo.Channel.Positions.CalGlobalAxisIndex(n, ChannelIndex) == AxIndex)
                {
                    AxIndexLocal = n;
                    break;
                }
            }
            // A null EventArgs asks only for a colour refresh; any other value triggers the full
            // status update.
            if (e == null)
            {
                this.SetAxisLabelColor(AxIndex, AxIndexLocal);
            }
            else
            {
                this.SetAxisStatus(AxIndex, AxIndexLocal);
            }
        }

        #endregion

        #region "AXIS"

        #region GET
        /// <summary>
        /// This has an empty body, so the call from init has no effect.
        /// </summary>
        private void GetAxisLimitValue(int axGlobal, int axLocal)
        {
        }
        #endregion
        #region SET
        private void SetAxisMtnDis(int AxIndexGlobal, int AxIndexLocal)
        {
            // Each of these three setters sets one flag on the absolute column and then
            // re-evaluates writability, because that flag can change whether input is allowed.
            PosAbs.SetPropertyBraked(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].MtnDis);
            this.SetAxisTextBoxEnable(AxIndexGlobal, AxIndexLocal);
        }
        private void SetAxisLock(int AxIndexGlobal, int AxIndexLocal)
        {
            PosAbs.SetPropertyAny(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Lock);
            this.SetAxisTextBoxEnable(AxIndexGlobal, AxIndexLocal);
        }
        private void SetAxisRefOk(int AxIndexGlobal, int AxIndexLocal)
        {
            PosAbs.SetPropertyRefOK(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].RefOk);
            this.SetAxisTextBoxEnable(AxIndexGlobal, AxIndexLocal);
        }

        private void SetAxisStatus(int AxIndexGlobal, int AxIndexLocal)
        {
            // Nothing is drawn for axes outside this channel, where the local index is -1.
            if (AxIndexLocal >= 0)
            {
                // All per-row changes happen between ClearControls(1) and DrawControls(1) on each
                // column.
                PosAbs.ClearControls(1);
                PosRemaind.ClearControls(1);
                PosEnd.ClearControls(1);
                #region AXISVISIBLE
                if (misubposonoff.MenuItems.Count > 0 && AxIndexLocal < misubposonoff.MenuItems.Count && AxIndexLocal >= 0)
                {
                    // An axis that the axis data marks as invisible is hidden, and its menu item
                    // is greyed out so the user cannot show it.
                    if (!AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Visible)
                    {
                        misubposonoff.MenuItems[AxIndexLocal].Enabled = false;
                        SetVisible(AxIndexLocal, false);
                    }
                    else
                    {
                        misubposonoff.MenuItems[AxIndexLocal].Enabled = true;
                        bool visible = CViewAxisList.GetViewAxisListItem(this.ChannelIndex, AxIndexLocal);
                        // The saved list is normally used, but while bSetOnOff is set or before
                        // load the menu item's own check decides visibility.
                        if ((bSetOnOff) || !bLoad)
                        {
                            visible = misubposonoff.MenuItems[AxIndexLocal].Checked;
                        }
                        // The chosen state is applied to both the row and the menu check, so the
                        // two agree afterwards.
                        if (visible)
                        {
                            SetVisible(AxIndexLocal, true);
                            misubposonoff.MenuItems[AxIndexLocal].Checked = true;
                        }
                        else
                        {
                            SetVisible(AxIndexLocal, false);
                            misubposonoff.MenuItems[AxIndexLocal].Checked = false;
                        }
                    }
                    if ( softkeyForm != null && Activ) softkeyForm.softkey.ChangeText();
                }
                #endregion
                #region AXISOK
                SetAxisLabelColor(AxIndexGlobal, AxIndexLocal);
                SetAxisTextBoxEnable(AxIndexGlobal, AxIndexLocal);
                // Passing false here, unlike init, which passes the negation of column 0 of the
                // active row.
                SetAxisTextUnit(AxIndexGlobal, AxIndexLocal, false);
                #endregion
                PosAbs.DrawControls(1);
                PosRemaind.DrawControls(1);
                PosEnd.DrawControls(1);
            }
        }

        private void SetAxisLengthFrac(int AxIndexGlobal, int AxIndexLocal) 
        {
            // For a linear axis, when G group 6 of the channel holds 20 or 70, one more decimal
            // place is shown than the channel increment; e.g. an increment of 3 becomes 4 digits.
            // Rotary axes always use the plain increment.
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Rotary == false && (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20 || AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70))
            {
                PosAbs.SetLengthFrac(AxIndexLocal, Params.ChIncrement[ChannelIndex] + 1);
                PosRemaind.SetLengthFrac(AxIndexLocal, Params.ChIncrement[ChannelIndex] + 1);
                PosEnd.SetLengthFrac(AxIndexLocal, Params.ChIncrement[ChannelIndex] + 1);
                return;
            }
            PosAbs.SetLengthFrac(AxIndexLocal, Params.ChIncrement[ChannelIndex]);
            PosRemaind.SetLengthFrac(AxIndexLocal, Params.ChIncrement[ChannelIndex]);
            PosEnd.SetLengthFrac(AxIndexLocal, Params.ChIncrement[ChannelIndex]);
        }

        private void SetAxisTextUnit(int AxIndexGlobal, int AxIndexLocal, bool iRobotLinear)
        {
            // A negative global index has no position data, so the unit falls back to mm.
            if (AxIndexGlobal < 0)
            {
                PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
            }
            else if (IntPostype[IntPosValue][1])
            {
                bool degree = false;
                if (Params.Channel[ChannelIndex].Type == Params.FormTypeEnum.Robot)
                {
                    degree = AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.WorkpIsDeg && IntPostype[IntPosValue][1];
                }
                else
                {
                    degree = AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.MachIsDeg && IntPostype[IntPosValue][1];
                }
                if (degree)
                {
                    PosAbs.SetTextUnit(AxIndexLocal, COffset_Language.degree);
                }
                else
                {
                    if (AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.IsInch)
                    {
                        PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
                    }
                    else
                    {
                        PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
                    }
                }
            }
            else if ((AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.MachIsDeg && bMachSelect)
                || ((AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.ProgIsDeg && IntPostype[IntPosValue][6])
                || (AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.WorkpIsDeg && IntPostype[IntPosValue][5])))
            {
                PosAbs.SetTextUnit(AxIndexLocal, COffset_Language.degree);
            }
            else if (AlnoTo.Channel.Positions.AxPosAllData[AxIndexGlobal].AxPosSt.IsInch)
            {
                PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitInch);
            }
            else
            {
                PosAbs.SetTextUnit(AxIndexLocal, TelmeDor.CommonText.TextUnitMm);
            }
            // Only the absolute column carries a unit; the unit text of the other two columns is
            // cleared.
            PosRemaind.SetTextUnit(AxIndexLocal, "");
            PosEnd.SetTextUnit(AxIndexLocal, "");
        }

        private void SetAxisLabelColor(int AxIndexGlobal, int AxIndexLocal)
        {
            //FehlerFarbe
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled)
            {
                // The Noloop property is set for any status at or above AxDisabled.
                PosAbs.SetPropertyNoloop(AxIndexLocal, true);
            }
            else
            {
                PosAbs.SetPropertyNoloop(AxIndexLocal, false);
            }
            // Alarm colouring takes priority over the PLC-axis and disabled colours, and it also
            // makes all three columns read-only.
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm ||
                AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm)
            {
                PosAbs.SetForeColor(AxIndexLocal, Display.ColorError);
                PosRemaind.SetForeColor(AxIndexLocal, Display.ColorError);
                PosEnd.SetForeColor(AxIndexLocal, Display.ColorError);
                PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
                PosRemaind.SetTextBoxWriteEnable(AxIndexLocal, false);
                PosEnd.SetTextBoxWriteEnable(AxIndexLocal, false);
            }
            else if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].PLCAxis)
            {
                PosAbs.SetForeColor(AxIndexLocal, Display.ColorEditText);
                PosRemaind.SetForeColor(AxIndexLocal, Display.ColorEditText);
                PosEnd.SetForeColor(AxIndexLocal, Display.ColorEditText);
            }
            else if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled)
            {
                // A disabled axis greys only the absolute value; the other two columns keep the
                // active colour.
                PosAbs.SetForeColor(AxIndexLocal, Display.ColorInactiveText);
                PosRemaind.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                PosEnd.SetForeColor(AxIndexLocal, Display.ColorActiveText);
            }
            else
            {
                PosAbs.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                PosRemaind.SetForeColor(AxIndexLocal, Display.ColorActiveText);
                PosEnd.SetForeColor(AxIndexLocal, Display.ColorActiveText);
            }
            // Any status above AxDisabled locks all three columns and skips the mode-based rules
            // below.
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status > AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled)
            {
                PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
                PosRemaind.SetTextBoxWriteEnable(AxIndexLocal, false);
                PosEnd.SetTextBoxWriteEnable(AxIndexLocal, false);
                return;
            }
            // Otherwise the absolute value is editable only when column 2 of the active row is set
            // and the channel is not a robot. The end column stays read-only, and the remaining
            // column is not touched here.
            if (IntPostype[IntPosValue][2] && (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Robot))
            {
                PosAbs.SetTextBoxWriteEnable(AxIndexLocal, true);
            }
            else
            {
                PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
            }
            PosEnd.SetTextBoxWriteEnable(AxIndexLocal, false);
        }
        private void SetAxisDiam(int AxIndexGlobal, int AxIndexLocal)
        {
            // The diameter display depends on both the axis's Diam flag and the form-wide bDiam.
            PosAbs.SetVisibleDiam(AxIndexLocal, AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Diam, bDiam);
        }
        private void SetAxisTextBoxEnable(int AxIndexGlobal, int AxIndexLocal)
        {
            // An axis in alarm locks the absolute and end columns at once; the remaining column is
            // left unchanged.
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status >= AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm ||
                AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxAlarm)
            {
                PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
                PosEnd.SetTextBoxWriteEnable(AxIndexLocal, false);
                return;
            }
            // Above AxDisabled, only the column-2 rule applies to the absolute value, and the end
            // value stays read-only.
            if (AlnoTo.Measure.Axes.AxData[AxIndexGlobal].Status > AlnoTo.Direct.Measure.Axes.PhysAxStates.AxDisabled)
            {
                if (IntPostype[IntPosValue][2] && (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Robot))
                {
                    PosAbs.SetTextBoxWriteEnable(AxIndexLocal, true);
                }
                else
                {
                    PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
                }
                PosEnd.SetTextBoxWriteEnable(AxIndexLocal, false);
                return;
            }
            // The end value can be edited only in Jog, Hndl or Incr. In those modes a robot
            // channel keeps whatever writability it had before.
            if (AlnoTo.Channel.State.ChMemState[ChannelIndex].Jog != 1 &&
                AlnoTo.Channel.State.ChMemState[ChannelIndex].Hndl != 1 &&
                AlnoTo.Channel.State.ChMemState[ChannelIndex].Incr != 1)
            {
                PosEnd.SetTextBoxWriteEnable(AxIndexLocal, false);
            }
            else
            {
                if (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Robot)
                {
                    PosEnd.SetTextBoxWriteEnable(AxIndexLocal, true);
                }
            }
            // posmach ORs columns 0 and 2, so the test below reduces to "column 2 set or column 0
            // clear". For example, column 0 set with column 2 clear leaves the absolute value
            // read-only.
            bool posmach = IntPostype[IntPosValue][0] | IntPostype[IntPosValue][2];
            if (IntPostype[IntPosValue][2] || !posmach)
            {
                if (Params.Channel[ChannelIndex].Type != Params.FormTypeEnum.Robot)
                {
                    PosAbs.SetTextBoxWriteEnable(AxIndexLocal, true);
                    return;
                }
            }
            PosAbs.SetTextBoxWriteEnable(AxIndexLocal, false);
        }
        #endregion

        #endregion
        #region "Labels"

        #region POSREMAIND
        private void PosRemaindAddDel_DoubleClick(Object sender, EventArgs e)
        {
            // A double-click does the same as a click, so a fast second tap still counts as one
            // step.
            PosRemaindAddDel_Click(sender, e);
        }
        private void PosRemaindAddDel_Click(Object sender, EventArgs e)
        {
            // The column is toggled first, then SetIntPostype applies the row, then any open text
            // editors are closed.
            SetEndRemaind(true);
            SetIntPostype();
            Label_Click(sender, e);
        }

        /// <summary>
        /// Columns 4 (end) and 3 (distance) are stepped in a cycle. While bstepway is true, end is
        /// added, then distance, and the direction reverses. While it is false, distance is
        /// removed, then end, and the direction turns forward again. Starting with both clear, four
        /// clicks go end on, both on, end only, none. If set is false, only the direction and arrow
        /// move. False is returned when a step finds nothing to change.
        /// </summary>
        private bool SetEndRemaind(bool set)
        {
            bool speich = set;
			if (bstepway)
			{

				if (!IntPostype[IntPosValue][4])
				{
					if (set) IntPostype[IntPosValue][4] = true;
				}
				else if (!IntPostype[IntPosValue][3])
				{
					if (set) IntPostype[IntPosValue][3] = true;
					bstepway = false;
				}
				else
				{
					bstepway = false;
                    speich = false;
				}

			}
			else
			{

				if (IntPostype[IntPosValue][3])
				{
					if (set) IntPostype[IntPosValue][3] = false;
				}
				else if (IntPostype[IntPosValue][4])
				{
					if (set) IntPostype[IntPosValue][4] = false;
					bstepway = true;
				}
				else
				{
					bstepway = true;
                    speich = false;
				}
			}
            // The menu checks are synced and the arrow shows the direction of the next step, ► for
            // adding and ◄ for removing.
            miposend.Checked = IntPostype[IntPosValue][4];
            miposdis.Checked = IntPostype[IntPosValue][3];
            if (bstepway)
            {
                PosRemaindAddDel.Text = "►";
            }
            else
            {
                PosRemaindAddDel.Text = "◄";
            }
            return speich;
        }

        #endregion
        #region COMBO
        private void comboWorkNr_SelectedIndexChanged(Object sender, EventArgs e)
        {
            try
            {
                // Selections are ignored while bsetWork is set or while the combo is hidden.
                if (!bsetWork && comboWorkNr.Visible)
                {
                    string errorString = "";
                    // The selected text is sent as a new block for this channel. A negative result
                    // shows the error text returned through errorString.
                    if (AlnoTo.Channel.Programs.SetNewBlock(comboWorkNr.SelectedItem.ToString(), ChannelIndex, ref errorString) < 0)
                    {
                        VELRETORMessageBox.Show(this, errorString);
                    }
                    // The combo is hidden after every attempt; a double-click on PosG54 shows it
                    // again.
                    comboWorkNr.Visible = false;
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one from a missing selection, is reported as a message
                // prefixed "Pos: " instead of being rethrown.
                string memoryException = Config.GetMemoryException(exc);
                CMessages.SetMsgFromCSharp(0, 9, 902, 11, 0, 0, 0, "Pos: " + memoryException);
            }
        }
        private void PosG54_DoubleClick(Object sender, EventArgs e)
        {
            comboWorkNr.Visible = true;
        }
        #endregion
        private void Label_Click(Object sender, EventArgs e)
        {
            // A click on PosG54 keeps the work-offset combo open; any other label click closes it.
            if (sender != PosG54)
            {
                comboWorkNr.Visible = false;
            }
            // Open editors are closed in all three columns, each called with false.
            PosAbs.CloseTextBox(false);
            PosRemaind.CloseTextBox(false);
            PosEnd.CloseTextBox(false);
        }
  		#endregion
        #region "Debugger"

        private void PosAbsText_DoubleClick(Object sender, EventArgs e)
        {
            // This only runs when the debugger setting is enabled, and it shows the width and font
            // of the column under the clicked header.
            if (Config.EnabledDebugger)
            {
                if (sender == PosEndText)
                {
                    MessageBox.Show("Width:" + PosEnd.Width + " " + PosEnd.Font + " " + PosEnd.Font.Style);
                }
                if (sender == PosRemaindText)
                {
                    MessageBox.Show("Width:" + PosRemaind.Width + " " + PosRemaind.Font + " " + PosRemaind.Font.Style);
                }
                if (sender == PosAbsText)
                {
                    MessageBox.Show("Width:" + PosAbs.Width + " " + PosAbs.Font + " " + PosAbs.Font.Style);
                }
            }
        }

        #endregion
        private void FPos_Activated(Object sender, EventArgs e)
        {
            try
            {
                // The G40 setting is read again each time the form is activated, so the menu check
                // follows changes made elsewhere. Any failure is ignored and the check keeps its
                // old state.
                G40position = Config.G40position;
                miposG40.Checked = G40position;
            }
            catch { }
        }
       
	}
}
