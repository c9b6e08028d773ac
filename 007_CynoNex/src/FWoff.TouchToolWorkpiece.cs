/*
 * Keeps the offset screen in step with the tool-touch and workpiece-touch calibration states of
 * the channel this form shows. When a touch event arrives, it takes measured positions over into
 * offsets. The event handler reads both flags from the channel memory state and switches menus,
 * colors and the active work offset number to match. For a touch event it reads the latched touch
 * positions, writes a new work offset or turning tool geometry value, records undo entries and
 * posts a log message. The selected work offset number is kept per channel in two lists, one for
 * tool touch and one for workpiece touch; the helpers at the end store, restore and reset these
 * lists and sync the combo boxes. saveWorkT carries the tool-mode number across a tool-touch phase
 * so it can be put back when the phase ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using TelmeDor;
using CalraDor;
using MiriRel;
using GalveNia;
using AlnoTo;
using AlnoTo.Channel;

namespace CynoNex
{
    public partial class FWoff : TouchForm
    {

        /// <summary>
        /// The touch flag selects the measuring block at the end; when it is false, the event only
        /// refreshes state, colors and values. Events for other channels are ignored, so each form
        /// instance follows only its own channel.
        /// </summary>
        void RtInterface_EventTouchTlWpChange(int chIndex, bool touch, EventArgs e)
        {
            if (chIndex != this.ChannelIndex)
                return;

            bool changeMessage = false;
            // Previous tool-touch state, needed later to tell whether tool touch has just started
            // (save the work number) or just ended (restore it).
            bool lastbTouchT = bTouchT;

            // changeMessage is set only when a flag actually flips, so the menu and work-number
            // switching below runs once per transition, while enabling, coloring and measuring run
            // on every event.
            if (bTouchT != AlnoTo.Channel.State.ChMemState[chIndex].TLCalibrate)
            {
                bTouchT = AlnoTo.Channel.State.ChMemState[chIndex].TLCalibrate;
                changeMessage = true;
            }
            if (bTouchWP != AlnoTo.Channel.State.ChMemState[chIndex].WPCalibrate)
            {
                bTouchWP = AlnoTo.Channel.State.ChMemState[chIndex].WPCalibrate;
                changeMessage = true;
            }

            // Every event is written to the debug log with both flags, even when nothing changed.
            Config.Debug.Write("EventTouchTlWpChange ch:" + chIndex + " T-WP:" + bTouchT.ToString() + "/" + bTouchWP.ToString() + " touch:" + touch.ToString());

            // Each touch mode locks the menu item of the other mode: tool touch disables
            // miwoffmesw and workpiece touch disables miwoffmest.
            if (bTouchT)
            {
                miwoffmesw.Enabled = false;
            }
            else
            {
                miwoffmesw.Enabled = true;
            }
            if (bTouchWP)
            {
                miwoffmest.Enabled = false;
            }
            else
            {
                miwoffmest.Enabled = true;
            }
            // With no touch active, the two items follow the user's visibility rights, entries 10
            // and 11, taken from VisibleWinMD1 while the PLC set mode is on and from VisibleWin1
            // otherwise; this overrides the plain true set just above.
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
            }
            if (changeMessage)
            {
                // SetMenuOffsetTWPEdit may change bStateWork, so the old value is kept to call
                // SetTextBoxEnable only when the work/tool state really changed.
                bool lastbStateWork = bStateWork;

                if (bTouchT)
                {
                    skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
                    miwoffmest.Checked = true;
                    miwoffmesw.Checked = false;

                    SetMenuOffsetTWPEdit(3, false);     //Tl Calibrate
                    if (lastbStateWork != bStateWork)
                    {
                        SetTextBoxEnable();
                    }
                }
                // If both flags are set at once, this branch runs after the tool branch, so
                // workpiece mode (2) and its check marks end up active.
                if (bTouchWP)
                {
                    skeyAllMenu.ActiveMenu = skeyAllMenu.MenuValue;
                    miwoffmest.Checked = false;
                    miwoffmesw.Checked = true;

                    SetMenuOffsetTWPEdit(2, false);     //WP Calibrate
                    if (lastbStateWork != bStateWork)
                    {
                        SetTextBoxEnable();
                    }
                }

                if (!bTouchWP && !bTouchT)
                {
                    miwoffmest.Checked = false;
                    miwoffmesw.Checked = false;

                    // Mode 0 returns the menu to normal editing once both touch modes are off.
                    SetMenuOffsetTWPEdit(0, false);     //normal

                    // Restores the work offset number saved when tool touch began. -10 marks that
                    // nothing is saved, since only values of -2 and above pass this test; the
                    // value is reset after use, so the restore happens once per tool-touch phase.
                    // Example: saveWorkT 3 and workoffsetnumberT -2 give workoffsetnumberT 3 and
                    // saveWorkT -10.
                    if (lastbTouchT && saveWorkT >= -2 && saveWorkT != workoffsetnumberT)
                    {
                        workoffsetnumberT = saveWorkT;
                        saveWorkT = -10;

                        // The shown number changes only when the screen is in tool state
                        // (bStateWork false); in work state the restored value waits in
                        // workoffsetnumberT and the tool list.
                        if (!bStateWork)
                        {
                            workoffsetnumber = workoffsetnumberT;
                            if (bWorkP && comboWorkNr.Visible && comboWorkNr.Items.Count > 0)
                            {
                                SetComboWorkNrByNumber();
                            }
                            SetWorkOffsetText(true);

                            SetListOfWork(false);
                        }
                    }
                }
                // Softkey texts depend on the touch mode, so they are refreshed when this form is
                // active and a softkey form exists.
                if (Activ && softkeyForm != null)
                {
                    softkeyForm.softkey.ChangeText();
                }
            }
            // Keeps the form above other windows while either touch mode is active and drops that
            // when both end; the inner checks avoid setting TopMost when it already has the wanted
            // value.
            if (bTouchWP || bTouchT)
            {
                if (!TopMost)
                {
                    TopMost = true;
                }
            }
            else
            {
                if (TopMost)
                {
                    TopMost = false;
                }
            }

            if (bTouchWP || bTouchT)
            {
                if (bTouchWP || bTouchT)
                {
                    // While a touch mode is on, the channel's machine positions are logged on
                    // every event.
                    AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);
                }
                // ndataL and typecode are reused for every parameter read below; a read with a
                // negative result leaves the related flag false.
                bool bEOffsetNr = false;
                long ndataL = 0;
                TypeCode typecode = TypeCode.Empty;

                int val;

                // In workpiece touch, bit 0x02 of machine parameter 3016 decides whether the work
                // offset number is taken from a parameter. When it is, the number is locked
                // (bEnWorkNr false) and read from parameter 3017, or 3018 when WPSpSel selects the
                // second spindle.
                if (bTouchWP)
                {
                    bool bEnProgErr = false;
                    if (AlnoTo.Direct.Parameters.Params.GetInt64(3016, (uint)chIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref ndataL, ref typecode) >= 0)
                    {
                        if ((ndataL & 0x02) != 0)       //Programmfehler aktiv
                        {
                            bEnProgErr = true;
                        }
                    }
                    bEnWorkNr = !bEnProgErr;
                    if (bEnProgErr)
                    {
                        uint prmioff = 0;        //1.Spindel
                        if (AlnoTo.Channel.State.ChMemState[chIndex].WPSpSel == 1)   //2.Spindel
                        {
                            prmioff = 1;
                        }

                        if (AlnoTo.Direct.Parameters.Params.GetInt64(3017 + prmioff, (uint)chIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref ndataL, ref typecode) >= 0)
                        {
                            //wenn kleiner 54 oder G54 dann G54
                            val = 0;
                            // Converts the parameter value into the internal work offset index,
                            // where 0..5 stand for G54..G59, 6 up to 5+nrSubWork for G54.1 P1
                            // onwards, and the indexes after that for G54.2 P1..P8. Values
                            // 1001..1999 are G54.1 numbers: 1003 gives val 3 and index 8. Values
                            // above 1000+nrSubWork fall back to index 0.
                            if (ndataL >= 1001 && ndataL <= 1999)
                            {
                                val = (int)(ndataL - 1000);
                                if (val >= 0 && val < nrSubWork + 1)
                                {
                                    if (val != 0)
                                    {
                                        val += 5;
                                    }
                                    LWorkoffsetTb.Text = "G54.1 P" + val;
                                }
                                else
                                {
                                    val = 0;
                                }
                            }
                            else if (ndataL >= 2001 && ndataL <= 2999)
                            {
                                // Values 2001..2008 are G54.2 numbers placed after the G54.1
                                // block: 2002 gives val 2 and index 7+nrSubWork. Values 2009..2999
                                // fall back to index 0.
                                val = (int)(ndataL - 2000);
                                if (val > 0 && val < 9)
                                {
                                    val += 5 + nrSubWork;
                                    LWorkoffsetTb.Text = "G54.2 P" + val;
                                }
                                else
                                {
                                    val = 0;
                                }
                            }
                            else
                            {
                                // Any other value is taken as a plain G number: 56 gives index 2,
                                // while values below 54 or above 59 give index 0. The text box
                                // still shows the raw G number.
                                val = (int)ndataL - 54;
                                if (val < 0 || val > 5)
                                {
                                    val = 0;
                                }
                                LWorkoffsetTb.Text = "G" + ndataL;
                            }
                            // The derived index becomes the active number and is stored as this
                            // channel's workpiece-touch number.
                            workoffsetnumber = val;
                            workoffsetnumberWP = workoffsetnumber;
                            SetListOfWork(true);
                        }
                    }
                }
                else
                {
                    bEnWorkNr = true;
                }

                // Entering tool touch saves the current tool-mode number. This is done only on the
                // first event of the phase, since later events would find -2 there. It then forces
                // -2 into all tool numbers; -2 is shown with the text of misubwoffkrd53, and the
                // work number stays locked while tool touch lasts.
                if (bTouchT)
                {
                    if (!lastbTouchT)
                    {
                        saveWorkT = workoffsetnumberT;
                    }
                    workoffsetnumber = -2;
                    workoffsetnumberT = -2;

                    SetListOfWork(false);

                    LWorkoffsetTb.Text = misubwoffkrd53.Text;
                    bEnWorkNr = false;
                    SetMenuWorkCoords(true);
                }


                // Bit 0x01 of parameter 3016 makes the tool offset number follow the channel
                // state. OffsetNo is 1-based, so OffsetNo 5 gives index 4 and the box shows 5. A
                // negative OffsetNo switches to the length correction cell, which is then used for
                // both the geometry and the wear number.
                if (AlnoTo.Direct.Parameters.Params.GetInt64(3016, (uint)chIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref ndataL, ref typecode) >= 0)
                {
                    if ((ndataL & 0x01) != 0)       //Programmfehler aktiv
                    {
                        bEOffsetNr = true;
                    }
                }
                bEnOffsetNr = !bEOffsetNr;

                if (bEOffsetNr)
                {
                    tooloffsetnumberwear = AlnoTo.Channel.State.ChMemState[chIndex].OffsetNo - 1;	//0 Startwert
                    tooloffsetnumber = AlnoTo.Channel.State.ChMemState[chIndex].OffsetNo - 1;	//0 Startwert
                    if (AlnoTo.Channel.State.ChMemState[chIndex].OffsetNo < 0)     //G43 HW setzt keine Korrektur
                    {
                        tooloffsetnumberwear = AlnoTo.Channel.State.ChMemState[chIndex].iLengthCorrCell - 1;			//Geomtriespeicher als Wear !!!
                        tooloffsetnumber = tooloffsetnumberwear;
                    }
                    // Colors: error when the index lies beyond the offsets known for this channel
                    // (ToolOffsetOfChannels), warning when it is negative, normal otherwise. On
                    // lathe forms the reference axis box shows the same number with the same
                    // checks.
                    LTooloffsetTb.Text = (tooloffsetnumber + 1).ToString();
                    if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                    {
                        LRefaxisTb.Text = (tooloffsetnumber + 1).ToString();
                        if (tooloffsetnumber > COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex] - 1)		//Transfer noch nicht da			
                        {
                            LRefaxisTb.BackColor = Display.ColorError;
                        }
                        else if (tooloffsetnumber < 0)
                        {
                            LRefaxisTb.BackColor = Display.ColorWarning;
                        }
                        else
                        {
                            LRefaxisTb.BackColor = this.BackColor;
                        }
                    }
                    if (tooloffsetnumber > COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex] - 1)		//Transfer noch nicht da			
                    {
                        LTooloffsetTb.BackColor = Display.ColorError;
                    }
                    else if (tooloffsetnumber < 0)
                    {
                        LTooloffsetTb.BackColor = Display.ColorWarning;
                    }
                    else
                    {
                        LTooloffsetTb.BackColor = colorbackWork;
                    }
                }
            }
            else
            {
                // Without any touch mode, both numbers are editable again.
                bEnOffsetNr = true;
                bEnWorkNr = true;
            }

            // The tool offset box gets the range background in both cases. When enabled it uses
            // the form text color and active border; when locked it uses inactive text and border,
            // and an in-range locked number also takes the inactive background.
            if (bEnOffsetNr)
            {
                if (tooloffsetnumber > COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex] - 1)		//Transfer noch nicht da			
                {
                    LTooloffsetTb.SetColors(Display.ColorError, this.ForeColor, Display.ColorActiveBorder);
                }
                else if (tooloffsetnumber < 0)
                {
                    LTooloffsetTb.SetColors(Display.ColorWarning, this.ForeColor, Display.ColorActiveBorder);
                }
                else
                {
                    LTooloffsetTb.SetColors(colorbackWork, this.ForeColor, Display.ColorActiveBorder);
                }
            }
            else
            {
                if (tooloffsetnumber > COffsetInterface.ToolOffsetOfChannels[this.ChannelIndex] - 1)		//Transfer noch nicht da			
                {
                    LTooloffsetTb.SetColors(Display.ColorError, Display.ColorInactiveText, Display.ColorInactiveBorder);
                }
                else if (tooloffsetnumber < 0)
                {
                    LTooloffsetTb.SetColors(Display.ColorWarning, Display.ColorInactiveText, Display.ColorInactiveBorder);
                }
                else
                {
                    LTooloffsetTb.SetColors(Display.ColorInactiveBack, Display.ColorInactiveText, Display.ColorInactiveBorder);
                }
            }

            // The work number box and combo follow bEnWorkNr, which is false while tool touch runs
            // or while the parameter fixes the workpiece-touch number.
            if (bEnWorkNr)
            {
                LWorkoffsetTb.SetColors(colorbackWork, this.ForeColor, Display.ColorActiveBorder);
            }
            else
            {
                LWorkoffsetTb.SetColors(Display.ColorInactiveBack, Display.ColorInactiveText, Display.ColorInactiveBorder);
            }
            if (comboWorkNr.Visible)
            {
                comboWorkNr.Enabled = bEnWorkNr;
            }

            // The measuring part runs only for touch events. A test run or machine lock (TEST or
            // MLOCK above 0) shows an error and takes no value over.
            if (touch)
            {
                if (AlnoTo.Channel.State.ChMemState[chIndex].TEST > 0 || AlnoTo.Channel.State.ChMemState[chIndex].MLOCK > 0)
                {
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextError + ": " + COffset_Language.TouchInvalid + "\r\n" + COffset_Language.NoValidMessState);
                    return;
                }

                CMath.IntBits intbits;
                double tval = 0.0;
                int gaxis;
                bool plus = false;
                int locAxi = -1;

                // TouchMask holds one bit per local axis; each set bit below NumberOfIptAxes is
                // one touched axis, handled in order. Any return inside the loop also skips the
                // remaining axes.
                intbits.IntNumber = AlnoTo.Channel.State.ChMemState[chIndex].TouchMask;
                for (int n = 0; n < Config.NumberOfIptAxes; n++)
                {
                    if (intbits[n] == true)
                    {
                        // Only axes that deliver a touch position are handled; plus receives the
                        // touch direction and tval the position.
                        if (AlnoTo.Direct.Channel.Positions.GetTouchPosition(chIndex, n, true, ref plus, ref tval))	//bLock=true auch require GP, lesen einmalig damit Sperrflag in PLC
                        {
                            // locAxi is the global axis index used for offsets and axis data;
                            // originIndex picks the display name, which stays "xx" when there is
                            // none.
                            locAxi = AlnoTo.Channel.Positions.CalGlobalAxisIndex(n, ChannelIndex);
                            int originIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(n, ChannelIndex);
                            string name = "xx";
                            if (originIndex > -1)
                            {
                                name = AlnoTo.Parameters.Params.Axis[originIndex].DispName1;
                            }
                            Config.Debug.Write("GetTouchPosition ch:" + chIndex + " ax:" + n + "/" + locAxi + " name:" + name + " dir:" + plus.ToString() + " val:" + tval);
                            // If the position field of the axis is not write-enabled, the error
                            // names the axis by its local number, or by its name when it has no
                            // global index, and the whole event ends.
                            if (!PosAbs.GetTextBoxWriteEnable(n))	//true=freigegeben, schreiben erlaubt
                            {
                                string ss = " a" + n;
                                if (locAxi <= -1)
                                {
                                    ss = name + " ";
                                }
                                VELRETORMessageBox.Show(this, COffset_Language.TouchInvalid + "\r\n" + ss + COffset_Language.Axis, TelmeDor.CommonText.TextError);
                                return;
                            }
                            if (locAxi <= -1)
                            {
                                return;
                            }
                            // gaxis is the global number of the current tool offset. It is used
                            // for the storage layout without NewSaveToFram and as a validity check
                            // in tool touch.
                            gaxis = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumber, formTypeActive);
                            double tvalcomm = 0.0;
                            // With common calculation on, the common work offset (index -1) of the
                            // axis is subtracted later, so it is read in the same internal unit as
                            // tval.
                            if (bEnCommonCalc)
                            {
                                tvalcomm = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, locAxi], ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);		//Werte sind intern mm oder Grad
                            }
                            // Positions and offsets are converted with InchDetCalculatorIn before
                            // the calculation and back with InchDetCalculatorOut when stored. The
                            // third argument is true for linear axes and false for rotary ones.
                            tval = AlnoTo.Channel.Positions.InchDetCalculatorIn(tval, ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);
                            string sscomment = "";
                            // Values are taken over only on lathe forms; on other form types the
                            // event just logs the touch position.
                            if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                            {
                                // saxis is the correction axis index; values above 2 are treated
                                // as no correction axis (-1). GetSecondCorrection supplies an
                                // extra geometry value and the sign signan used in both results
                                // below.
                                int saxis = GetCorrectionAxis(locAxi);		//Achsnr auf T X Z 1 2 3
                                if (saxis > 2)
                                {
                                    saxis = -1;
                                }
                                int signan = 1;	//Vorzeichen für Relativ
                                double tsecondgeo = GetSecondCorrection(saxis, gaxis, tooloffsetnumber, ref signan);	//immer G-Nr
                                if (locAxi > -1)
                                {
                                    tsecondgeo = AlnoTo.Channel.Positions.InchDetCalculatorIn(tsecondgeo, ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);
                                }
                                int gaxiswear = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumberwear, formTypeActive);

                                // Workpiece touch writes the work offset of the active number for
                                // this axis. Index -2, the tool-touch marker, returns without
                                // writing, while -1 addresses the common offset.
                                if (bTouchWP)
                                {
                                    if (workoffsetnumber < -1)
                                    {
                                        return;
                                    }
                                    // Writing is refused while PLC access protection entry 2 is
                                    // set or when the user lacks channel write permission.
                                    if (AlnoTo.Common.State.NCAccessProtect[2])
                                    {
                                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                                        return;
                                    }
                                    if (!CUser.GetPermissions(this, (int)(CUser.eSecurityAccess.NCKANAL_WRITE)))
                                    {
                                        return;
                                    }
                                    COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                                    undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, locAxi];		//beim Retanstieg merken
                                    double geogeo = 0.0;
                                    double geowear = 0.0;
                                    string scomment = "";
                                    // Geometry and wear of the current tool on the correction axis
                                    // are subtracted from the touch position; without a correction
                                    // axis or a valid tool number they stay 0. NewSaveToFram
                                    // selects addressing by channel and local tool number instead
                                    // of by global number. scomment records which tool entries
                                    // were used and adds the wear number only when it differs.
                                    if (saxis != -1)
                                    {
                                        if (gaxis > -1)
                                        {
                                            scomment = "(N" + (tooloffsetnumber + 1) + ") ";
                                            if (Config.NewSaveToFram)
                                            {
                                                geogeo = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, saxis, true];
                                            }
                                            else
                                            {
                                                geogeo = COffsetInterface.ToolOffsetTurn.Geom[-1, gaxis, saxis, true];
                                            }
                                        }
                                        if (gaxiswear > -1)
                                        {
                                            if (scomment != "(N" + (tooloffsetnumberwear + 1) + ") ")
                                            {
                                                scomment = scomment + " (Nw" + (tooloffsetnumberwear + 1) + ") ";
                                            }
                                            if (Config.NewSaveToFram)
                                            {
                                                geowear = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, saxis, true];
                                            }
                                            else
                                            {
                                                geowear = COffsetInterface.ToolOffsetTurn.Wear[-1, gaxiswear, saxis, true];
                                            }
                                        }
                                    }
                                    if (locAxi != -1)
                                    {
                                        geogeo = AlnoTo.Channel.Positions.InchDetCalculatorIn(geogeo, ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);
                                        geowear = AlnoTo.Channel.Positions.InchDetCalculatorIn(geowear, ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);
                                    }
                                    // The new offset is tval - tvalcomm - signan * (geometry +
                                    // wear + second geometry). Example: tval 100.0, tvalcomm 5.0,
                                    // signan 1, geometry 20.0, wear 0.5 and second 0 give 74.5.
                                    COffsetInterface.WorkOffset.Offset[workoffsetnumber, locAxi] = AlnoTo.Channel.Positions.InchDetCalculatorOut(tval - tvalcomm - signan * (geogeo + geowear + tsecondgeo), ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);		//Werte sind intern mm oder Grad
                                    // The undo entry records the old and new value read back from
                                    // the store. It is added only when the value changed, so
                                    // repeating a touch at the same spot adds no empty line.
                                    undoval.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, locAxi];		//beim Retanstieg merken
                                    undoval.ChannelIndex = ChannelIndex;
                                    undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas + " AUTO_WP";
                                    undoval.OffsetNumber = workoffsetnumber;
                                    undoval.LocalAxisNumber = n;
                                    undoval.Type = COffset.UndoType.Woffoffset;
                                    if (undoval.OldOffsetValue != undoval.NewOffsetValue)      //Nullzeile verhindern
                                    {
                                        COffset.WoffToUndoList(undoval);
                                    }
                                    // Decimal commas are replaced by points, so log values are
                                    // written with a point whatever separator the current culture
                                    // uses.
                                    string addcom = "";
                                    if (tvalcomm != 0.0)
                                    {
                                        addcom = " /" + COffset_Language.Offset_common + "=" + tvalcomm.ToString().Replace(",", ".") + "/";
                                    }
                                    sscomment = "AUTO_WP ";
                                    if (AlnoTo.Channel.State.ChMemState[chIndex].WPSpSel == 1)
                                    {
                                        sscomment = sscomment + "S2 ";
                                    }
                                    // The work offset label is derived from the index. Below 0 it
                                    // is the common offset; 0..5 give G54..G59, so 3 gives G57.
                                    // Above 5+nrSubWork it is G54.2 P(index-nrSubWork-5);
                                    // otherwise it is G54.1 P(index-5), so index 8 gives G54.1
                                    // P03.
                                    if (workoffsetnumber < 6)       //wenn kleiner 54 oder G54 dann G54
                                    {
                                        if (workoffsetnumber < 0)
                                        {
                                            sscomment = sscomment + COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                                        }
                                        else
                                        {
                                            sscomment = sscomment + "G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + " ";
                                        }
                                    }
                                    else if (workoffsetnumber > nrSubWork + 5)
                                    {
                                        sscomment = sscomment + "G54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                                    }
                                    else
                                    {
                                        sscomment = sscomment + "G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + " ";
                                    }
                                    // If the touched axis differs from the axis that supplied the
                                    // name, the global axis name is added in brackets.
                                    if (locAxi != originIndex && locAxi > -1)
                                    {
                                        name = name + " (" + AlnoTo.Parameters.Params.Axis[locAxi].DispName1 + ")";
                                    }
                                    sscomment = sscomment + scomment + name + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + addcom;
                                    // Posts the log text as a data message; the channel is passed
                                    // 1-based.
                                    CMessages.SetMsgFromCSharp((int)CMessages.COMM_TYPE.NP3DATEN, 9, (uint)CMessages.NP9_COMM_ID.WOFFMPOS, (uint)iMessIndex, (uint)(ChannelIndex + 1), 0, 0.0, sscomment);
                                }
                                // Tool touch writes the turning tool geometry of the current tool
                                // on the correction axis and needs a valid global tool number and
                                // correction axis.
                                if (bTouchT)
                                {
                                    if (gaxis < 0)
                                    {
                                        return;
                                    }
                                    if (saxis < 0)
                                    {
                                        return;
                                    }
                                    if (AlnoTo.Common.State.NCAccessProtect[3])
                                    {
                                        VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                                        return;
                                    }
                                    if (!CUser.GetPermissions(this, (int)(CUser.eSecurityAccess.NCKANAL_WRITE)))
                                    {
                                        return;
                                    }
                                    double geoval = 0.0;
                                    // The machine parameter number is chosen from axis, direction
                                    // and spindle: 205 + 2*saxis, plus 1 for the minus direction
                                    // and plus 6 for the second spindle. So saxis 1, minus
                                    // direction and second spindle give 214. Its double value
                                    // geoval is subtracted from the touch position.
                                    uint ppam = (uint)(205 + saxis * 2);
                                    if (!plus)
                                    {
                                        ppam++;
                                    }
                                    if (AlnoTo.Channel.State.ChMemState[chIndex].TLSpSel == 1)	//2.Spindel
                                    {
                                        ppam = ppam + 6;
                                    }
                                    AlnoTo.Direct.Parameters.Params.GetDouble(ppam, (uint)chIndex, AlnoTo.Direct.Parameters.Params.ePrmSrc.Machine, ref geoval);

                                    COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                                    if (Config.NewSaveToFram)
                                    {
                                        undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, saxis, true];		//beim Retanstieg merken
                                    }
                                    else
                                    {
                                        undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, gaxis, saxis, true];		//beim Retanstieg merken
                                    }
                                    if (Config.NewSaveToFram)
                                    {
                                        // The new geometry is signan * (tval - geoval); tval
                                        // 150.0, geoval 30.0 and signan -1 give -120.0.
                                        COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, saxis, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(signan * (tval - geoval), ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);		//Wert ist in mm oder Grad
                                    }
                                    else
                                    {
                                        COffsetInterface.ToolOffsetTurn.Geom[-1, gaxis, saxis, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(signan * (tval - geoval), ChannelIndex, !AlnoTo.Measure.Axes.AxData[locAxi].Rotary);		//Wert ist in mm oder Grad
                                    }
                                    if (Config.NewSaveToFram)
                                    {
                                        undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, saxis, true];		//beim Retanstieg merken
                                    }
                                    else
                                    {
                                        undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, gaxis, saxis, true];		//beim Retanstieg merken
                                    }
                                    undoval.ChannelIndex = ChannelIndex;
                                    undoval.Comment = DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIMeas + " AUTO_TOOL";
                                    undoval.OffsetNumber = tooloffsetnumber;
                                    undoval.LocalAxisNumber = saxis;
                                    undoval.Type = COffset.UndoType.TurnIGeom;
                                    if (undoval.OldOffsetValue != undoval.NewOffsetValue)      //Nullzeile verhindern
                                    {
                                        COffset.WoffToUndoList(undoval);
                                    }
                                    // After the new geometry is written, the wear of the wear
                                    // offset is set to 0, with its own undo entry and log message.
                                    // PLC protection entry 4 only skips this step with a message;
                                    // the geometry stays written.
                                    char conwear = '0';	//Verschleiß löschen
                                    if (tooloffsetnumberwear > -1 && conwear == '0')		//auf NDS-Wert würde G43 Refresh machen
                                    {
                                        if (AlnoTo.Common.State.NCAccessProtect[4])
                                        {
                                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                                        }
                                        else
                                        {
                                            COffset.WoffUndoVal undoval2 = new COffset.WoffUndoVal();
                                            if (Config.NewSaveToFram)
                                            {
                                                undoval2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, saxis, true];		//beim Retanstieg merken
                                            }
                                            else
                                            {
                                                undoval2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, gaxiswear, saxis, true];		//beim Retanstieg merken
                                            }
                                            if (Config.NewSaveToFram)
                                            {
                                                COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, saxis, true] = 0.0;		//Verschleiß löschen
                                            }
                                            else
                                            {
                                                COffsetInterface.ToolOffsetTurn.Wear[-1, gaxiswear, saxis, true] = 0.0;		//Verschleiß löschen
                                            }
                                            if (Config.NewSaveToFram)
                                            {
                                                undoval2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, saxis, true];		//beim Retanstieg merken
                                            }
                                            else
                                            {
                                                undoval2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, gaxiswear, saxis, true];		//beim Retanstieg merken
                                            }
                                            undoval2.ChannelIndex = ChannelIndex;
                                            undoval2.Comment = COffset_Language.Undo_ToffTurnIDelete + " AUTO_TOOL";
                                            undoval2.OffsetNumber = tooloffsetnumberwear;
                                            undoval2.LocalAxisNumber = saxis;
                                            undoval2.Type = COffset.UndoType.TurnIWear;
                                            if (undoval2.OldOffsetValue != undoval2.NewOffsetValue)      //Nullzeile verhindern
                                            {
                                                COffset.WoffToUndoList(undoval2);
                                            }
                                            sscomment = "AUTO_TOOL N" + (tooloffsetnumberwear + 1).ToString().PadLeft(3, '0') + " " + name + COffset_Language.wear + " =" + undoval2.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval2.NewOffsetValue.ToString().Replace(",", ".");
                                            CMessages.SetMsgFromCSharp((int)CMessages.COMM_TYPE.NP3DATEN, 9, (uint)CMessages.NP9_COMM_ID.TOFFMPOS, (uint)iMessIndex, (uint)(ChannelIndex + 1), 0, 0.0, sscomment);
                                        }
                                    }
                                    // Geometry log: the tool number 1-based and padded to three
                                    // digits, S2 for the second spindle, then the active work
                                    // offset in brackets, where negative numbers, including the -2
                                    // of tool touch, show as G53.
                                    sscomment = "AUTO_TOOL N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0');
                                    if (AlnoTo.Channel.State.ChMemState[chIndex].TLSpSel == 1)	//2.Spindel
                                    {
                                        sscomment = "AUTO_TOOL S2 N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0');
                                    }
                                    if (workoffsetnumber < 6)		//wenn kleiner 54 oder G54 dann G54
                                    {
                                        if (workoffsetnumber < 0)
                                        {
                                            sscomment = sscomment + " (G53)";
                                        }
                                        else
                                        {
                                            sscomment = sscomment + " (G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + ")";
                                        }
                                    }
                                    else if (workoffsetnumber > nrSubWork + 5)
                                    {
                                        sscomment = sscomment + "(G54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + ")";
                                    }
                                    else
                                    {
                                        sscomment = sscomment + " (G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + ")";
                                    }
                                    if (locAxi != originIndex && locAxi > -1)
                                    {
                                        name = name + " (" + AlnoTo.Parameters.Params.Axis[locAxi].DispName1 + ")";
                                    }
                                    sscomment = sscomment + " " + name + COffset_Language.geometry + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".");
                                    CMessages.SetMsgFromCSharp((int)CMessages.COMM_TYPE.NP3DATEN, 9, (uint)CMessages.NP9_COMM_ID.TOFFMPOS, (uint)iMessIndex, (uint)(ChannelIndex + 1), 0, 0.0, sscomment);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Events without touch do no measuring and only call GetGeoWearValue(false).
                GetGeoWearValue(false);
            }
        }

        /// <summary>
        /// Selects the combo entries for workoffsetnumber. In one-list mode entry 0 stands for
        /// index -1 and index n for entry n+1; anything below -1 selects entry 0. In separated mode
        /// G54..G59 use entries 1..6. Indexes 6..104 use entry 7 with the P number in comboWorkNr2,
        /// so index 10 gives 4, and higher indexes use entry 8 with index-6-nrSubWork.
        /// </summary>
        private void SetComboWorkNrByNumber()
        {
            if (!WorkNrSeparated)
            {
                if (workoffsetnumber + 1 < 0)
                {
                    comboWorkNr.SelectedIndex = 0;
                    return;
                }
                comboWorkNr.SelectedIndex = workoffsetnumber + 1;
            }
            else
            {
                if (workoffsetnumber + 1 < 0)
                {
                    comboWorkNr.SelectedIndex = 0;
                }
                else if (workoffsetnumber < 6)
                {
                    comboWorkNr.SelectedIndex = workoffsetnumber + 1;
                }
                else if (workoffsetnumber < 105)
                {
                    int ix = workoffsetnumber - 6;
                    comboWorkNr.SelectedIndex = 7;
                    comboWorkNr2.SelectedIndex = ix;
                }
                else
                {
                    int ix = workoffsetnumber - 6 - nrSubWork;
                    comboWorkNr.SelectedIndex = 8;
                    comboWorkNr2.SelectedIndex = ix;
                }
            }
        }
        #region listBox Nummern
        /// <summary>
        /// Stores the current number of one mode into its per-channel list: true stores
        /// workoffsetnumberWP and false stores workoffsetnumberT. A list shorter than the channel
        /// index is first padded with the defaults 0 (workpiece) or -2 (tool); a negative channel
        /// index does nothing.
        /// </summary>
        void SetListOfWork(bool bsetwork)
        {
            if (this.ChannelIndex < 0)
            {
                return;
            }
            if (bsetwork)
            {
                if (ListOfWorkForWP.Count <= this.ChannelIndex)
                {
                    while (this.ChannelIndex >= ListOfWorkForWP.Count)
                    {
                        ListOfWorkForWP.Add(0);
                    }
                }
                ListOfWorkForWP[this.ChannelIndex] = workoffsetnumberWP;
            }
            else
            {
                if (ListOfWorkForT.Count <= this.ChannelIndex)
                {
                    while (this.ChannelIndex >= ListOfWorkForT.Count)
                    {
                        ListOfWorkForT.Add(-2);
                    }
                }
                ListOfWorkForT[this.ChannelIndex] = workoffsetnumberT;
            }
        }

        /// <summary>
        /// With brefAll, both numbers are reloaded from the lists, with defaults -2 and 0 when a
        /// channel has no entry. They are limited to 104, or 112 when dynamic work offsets add the
        /// 8 G54.2 entries. Unless NoChangeTWpNr is set, the active number follows the work state.
        /// The combo is synced only when the index fits its item count, and negative numbers select
        /// entry 0.
        /// </summary>
        void GetListOfWork(bool brefAll)
        {
            if (brefAll)
            {
                workoffsetnumberT = -2;
                workoffsetnumberWP = 0;

                if (ListOfWorkForT.Count > this.ChannelIndex)
                {
                    workoffsetnumberT = ListOfWorkForT[this.ChannelIndex];
                }
                if (ListOfWorkForWP.Count > this.ChannelIndex)
                {
                    workoffsetnumberWP = ListOfWorkForWP[this.ChannelIndex];
                }
                int max = 104;
                if (COffsetInterface.EnabledDynamicWorkOffset[this.ChannelIndex])
                {
                    max = max + 8;
                }
                if (workoffsetnumberT > max)
                {
                    workoffsetnumberT = max;
                }
                if (workoffsetnumberWP > max)
                {
                    workoffsetnumberWP = max;
                }
                if (!NoChangeTWpNr)
                {
                    if (bStateWork)
                    {
                        workoffsetnumber = workoffsetnumberWP;
                    }
                    else
                    {
                        workoffsetnumber = workoffsetnumberT;
                    }
                }
            }
            if (bWorkP && comboWorkNr.Visible && comboWorkNr.Items.Count > 0)
            {
                if (comboWorkNr.Items.Count > workoffsetnumber + 1)
                {
                    if (workoffsetnumber + 1 < 0)
                    {
                        comboWorkNr.SelectedIndex = 0;
                    }
                    else
                    {
                        comboWorkNr.SelectedIndex = workoffsetnumber + 1;
                    }
                }
            }
        }
        /// <summary>
        /// Resets both lists to one default entry per channel (tool -2, workpiece 0). It then picks
        /// the active number by work state, unless NoChangeTWpNr is set, and refreshes the offset
        /// text.
        /// </summary>
        void ClearListOfWork()
        {
            workoffsetnumberT = -2;
            workoffsetnumberWP = 0;
            ListOfWorkForT.Clear();
            ListOfWorkForWP.Clear();
            for (int ic = 0; ic < AlnoTo.Direct.Config.NumberOfChannels; ic++)
            {
                ListOfWorkForT.Add(-2);
                ListOfWorkForWP.Add(0);
            }

            if (!NoChangeTWpNr)
            {
                if (bStateWork)
                {
                    workoffsetnumber = workoffsetnumberWP;
                }
                else
                {
                    workoffsetnumber = workoffsetnumberT;
                }
            }
            SetWorkOffsetText(false);
        }
        #endregion
    }
}
