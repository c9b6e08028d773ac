/*
 * Turns the value an operator types for one axis on the measuring screen into new work-offset or
 * tool-offset table entries. It first checks the selected tool offset numbers and gathers the axis
 * data it needs: indices, diameter factor, display names and units. It may also pick a partner
 * axis and an angle from the selected work offset's rotation, and it asks whether the common
 * offset is to be taken into account. It then takes one of four paths, chosen by formTypeActive
 * (Mill or Lathe) and miwoffmest.Checked: work offset or tool geometry. Every write keeps its old
 * and new values on the undo list when they differ, posts a log message and refreshes the active
 * compensation. The method reads form fields set outside it, such as ChannelIndex, the selected
 * offset numbers and the MachPos, AbsPos and WoffPos position lists, and it relies on CalcMatrix
 * filling matrix1 before the dynamic-offset vector is built.
 */
using System;
using System.ComponentModel;
using AlnoTo;
using TelmeDor;
using CalraDor;

namespace CynoNex
{
    /// <summary>
    /// Nullpont beállító/bemérő képernyő
    /// </summary>
    public partial class FWoff : TouchForm
    {

        /// <summary>
        /// Tengely pozició beviteléhez tartozó esemény
        /// </summary>
        /// <param name="LocalAxisIndex">Módosított tengely</param>
        /// <param name="ValueSet">Beírt érték</param>
        /// <param name="strValSet">Beírt érték szövegesen</param>
        /// <param name="e">Ez true érték után módosítás tiltott</param>
        private void PosAbs_EventTextBoxEnter(int LocalAxisIndex, double ValueSet, string strValSet, CancelEventArgs e)
        {
            // Any exception thrown in the body goes to the catch at the end, which logs and shows
            // the error text. Table writes made before the exception are not rolled back, so a
            // failure in a late step can leave an earlier offset already changed.
            try
            {
                // reset_number moves the lower bound of the offset-number check. It is 0 for work
                // offset measuring and 1 when miwoffmest is checked, that is, for tool measuring.
                int reset_number = 0;
                if (miwoffmest.Checked)
                {
                    reset_number = 1;
                }
                // The test accepts numbers from reset_number - 1 up to the channel's offset count
                // minus one. With 64 offsets per channel and tool measuring on, 0..63 pass. With
                // it off, -1..63 pass, so "no tool" (-1) is allowed for work offsets. The message
                // shows the one-based range, here "[1 - 64]".
                if ((tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex]) || (tooloffsetnumber < reset_number - 1))
                {
                    // The message text takes the common input-error text, then the language text
                    // with its '!' stripped, then the valid range.
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [" + reset_number + " - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]");
                    return;
                }
                // The same range rule applies to the separate wear offset number, which the lathe
                // paths use for the wear table.
                if ((tooloffsetnumberwear >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex]) || (tooloffsetnumberwear < reset_number - 1))
                {
                    VELRETORMessageBox.Show(this, TelmeDor.CommonText.TextDataInputError + "!\r\n" + COffset_Language.miwoffmix2_2.Replace("!", "") + " [" + reset_number + " - " + COffsetInterface.ToolOffsetOfChannels[ChannelIndex] + "]");
                    return;
                }
                // When DisableNextControl is set and miwoffpto is still enabled, the first
                // confirmed entry disables it.
                if ((miwoffpto.Enabled) && (TelmeDor.QuataVelControl.DisableNextControl))
                {
                    miwoffpto.Enabled = false;
                    // The softkey caption is refreshed only when miwoffpto is shown as the eighth
                    // entry (index 7) of an active menu that has more than 8 items. Otherwise the
                    // item's state changes without a redraw here.
                    if ((softkeyForm != null) && skeyAllMenu.ActiveMenu != null && skeyAllMenu.ActiveMenu.MenuItems.Count > 8 &&
                        skeyAllMenu.ActiveMenu.MenuItems[7] == miwoffpto)
                    {
                        softkeyForm.softkey.ChangeText();
                    }
                }
                // Two mappings from the channel-local axis: GlobalIndex is the axis whose tables
                // are written, and GlobalOriginIndex supplies the display name. When the two
                // differ, the log messages later append the GlobalIndex axis name in parentheses.
                // A value of -1 means the axis has no such global counterpart.
                int GlobalIndex = AlnoTo.Channel.Positions.CalGlobalAxisIndex(LocalAxisIndex, ChannelIndex);
                int GlobalOriginIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(LocalAxisIndex, ChannelIndex);
                // "xx" stays as the name when the axis has no origin index, so a message can still
                // be built.
                string strAxName = "xx";
                if (GlobalOriginIndex > -1) strAxName = AlnoTo.Parameters.Params.Axis[GlobalOriginIndex].DispName1;
                // tool_number is the table-wide index of the selected tool offset for this channel
                // and form type. The paths below treat a negative value as "no tool used".
                int tool_number = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumber, formTypeActive);
                string strAxNameDia = "";
                // DiaCorr and DiaCorr2 are 1 for radius axes and become 2 for diameter axes.
                // Positions and input values are divided by them so that offsets are stored per
                // radius.
                double DiaCorr = 1;
                // fSumOffSetCommon is the common offset subtracted in the calculations. It stays 0
                // unless the common offset is enabled and the operator does not refuse it in the
                // dialog.
                double fSumOffSetCommon = 0;
                double DiaCorr2 = 1;
                //Diametrical Axis
                if ((GlobalIndex > -1) && (AlnoTo.Measure.Axes.AxData[GlobalIndex].Diam))
                {
                    // On a diameter axis the entered value is halved before it is used. For
                    // example, an input of 50 becomes 25 in every formula below.
                    DiaCorr = 2;
                    strAxNameDia = "Ø";
                    // The Ø sign is added only to the text that goes into the log message, not to
                    // the value used for calculation.
                    strValSet = "Ø" + strValSet;
                }
                // FlagAsCommon becomes true when the operator answers No in the common-offset
                // dialog. That keeps the common offset out of fSumOffSetCommon and out of
                // val_rot_off2 for the partner axis.
                bool FlagAsCommon = false;
                // Corrections
                bool main_axis_corr_sub_axis = false;
                int Correctionval = -1;    // Main axis
                int CorrectionAxisIndex = -1;  // Sub axis;
                // idx_alpha starts at 17 and walks to 19. Subtracting 17 gives the rotation
                // component 0, 1 or 2 that is read from the work offset's Rotate table.
                int idx_alpha = 17;

                // The value found here is used as an angle in degrees: it is converted to radians
                // below and printed with a ° sign.
                double sinus_alpha = 0;
                // The loop stops at the first non-zero rotation component and leaves idx_alpha on
                // it. If all three are zero, or no work offset is selected, idx_alpha ends at 20
                // and the angle stays 0, so none of the partner-axis cases below can match.
                while (idx_alpha < 20)
                {
                    // A negative workoffsetnumber (none, common or G53) has no Rotate row, so the
                    // read is skipped and the angle remains 0.
                    if (workoffsetnumber > -1)
                    {
                        sinus_alpha = COffsetInterface.WorkOffset.Rotate[ChannelIndex, workoffsetnumber, idx_alpha - 17];
                    }
                    if (sinus_alpha != 0) break;
                    idx_alpha++;
                }
                // GetCorrectionAxis returns a code for the measured axis. The switch pairs the
                // codes 1, 2 and 0 (marked X, Y and Z) with the rotation component that was found,
                // to pick the partner axis.
                int correctionaxis = GetCorrectionAxis(GlobalIndex);
                if (correctionaxis > -1)
                {
                    // Pairing table: code 1 with component 17 gives axLocX/axX and with component
                    // 19 gives axLocZ/axZ. Code 2 with 18 gives axLocX/axX and with 19 gives
                    // axLocY/axY. Code 0 with 17 gives axLocY/axY and with 18 gives axLocZ/axZ.
                    // Any other combination leaves no partner axis.
                    switch (correctionaxis)
                    {
                        case 1:   //X
                            if (idx_alpha == 17)
                            {
                                Correctionval = axLocX;
                                CorrectionAxisIndex = axX;
                            }
                            if (idx_alpha == 19)
                            {
                                Correctionval = axLocZ;
                                CorrectionAxisIndex = axZ;
                                // main_axis_corr_sub_axis is set for three of the six pairs: code
                                // 1 with 19, code 2 with 18 and code 0 with 17. It selects the
                                // first formula set in each rotation solve below.
                                main_axis_corr_sub_axis = true;
                            }
                            break;
                        case 2:   //Y
                            if (idx_alpha == 18)
                            {
                                Correctionval = axLocX;
                                CorrectionAxisIndex = axX;
                                main_axis_corr_sub_axis = true;
                            }
                            if (idx_alpha == 19)
                            {
                                Correctionval = axLocY;
                                CorrectionAxisIndex = axY;
                            }
                            break;
                        case 0:   //Z
                            if (idx_alpha == 17)
                            {
                                Correctionval = axLocY;
                                CorrectionAxisIndex = axY;
                                main_axis_corr_sub_axis = true;
                            }
                            if (idx_alpha == 18)
                            {
                                Correctionval = axLocZ;
                                CorrectionAxisIndex = axZ;
                            }
                            break;
                    }
                }
                int CorrectionGlobalIndex = -1;
                // With a partner axis chosen, the angle is appended to the logged input, for
                // example " /30°/". Its global origin index is then looked up, which gives the
                // partner's display name.
                if (Correctionval > -1)
                {
                    // If the angle is zero, Correctionval is cleared, and every later partner-axis
                    // block needs Correctionval > -1, so none of them runs.
                    if (sinus_alpha == 0)
                    {
                        Correctionval = -1;
                    }
                    else
                    {
                        // ToString uses the current culture, so a comma decimal separator is
                        // replaced to keep the logged text in dot notation. The same replacement
                        // appears on every number put into a message.
                        strValSet += " /" + sinus_alpha.ToString().Replace(",", ".") + "°/";
                    }
                    CorrectionGlobalIndex = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(Correctionval, ChannelIndex);
                }
                string strAxNameFirst = "xx";
                if (CorrectionGlobalIndex > -1) strAxNameFirst = AlnoTo.Parameters.Params.Axis[CorrectionGlobalIndex].DispName1;
                // The partner axis gets its own diameter factor, because it may be a diameter axis
                // while the measured one is not.
                if ((CorrectionAxisIndex > -1) && (AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Diam))
                {
                    DiaCorr2 = 2;
                }
                //Selected axis common offset
                string commonList = "";
                string unit = "";
                string commonValueText = "";
                string CommentName = "";
                // CommentName adds "-" and the partner axis name to the dialog title, so the
                // operator sees that two axes are involved.
                if (CorrectionAxisIndex > -1)
                {
                    CommentName = "-" + strAxNameFirst;
                }
                // Row -1 of WorkOffset.Offset holds the common offset, which the code treats as
                // shared by every work offset (see the G53 -> G59 common remarks below). It is
                // read here only to show it in the dialog.
                double supplement_common = 0;
                if (GlobalIndex > -1)
                    supplement_common = COffsetInterface.WorkOffset.Offset[-1, GlobalIndex];
                // decround sets the number of decimals shown: one more than the channel increment
                // setting. For example, a setting of 3 gives the format "F4".
                int decround = AlnoTo.Parameters.Params.ChIncrement[ChannelIndex] + 1;
                // The dialog line for an axis is built only when its common offset is non-zero. An
                // all-zero common offset produces no dialog at all.
                if ((GlobalIndex > -1) && (supplement_common != 0))
                {
                    // Rotary axes show degrees and skip the inch conversion. Linear axes go
                    // through InchDetCalculatorIn, multiplied by DiaCorr so that a diameter axis
                    // shows the common offset as a diameter.
                    if (AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary)
                    {
                        unit = "°";
                    }
                    else
                    {
                        //inch correction:
                        supplement_common = AlnoTo.Channel.Positions.InchDetCalculatorIn(supplement_common * DiaCorr,
                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                        // G-code group 6 decides the unit label: the values 20 or 70 show inch,
                        // anything else shows mm.
                        if ((AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20)
                            || (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70))
                        {
                            unit = TelmeDor.CommonText.TextUnitInch;
                        }
                        else
                        {
                            unit = TelmeDor.CommonText.TextUnitMm;
                        }
                    }
                    // The value is formatted with decround decimals and trimmed. For example,
                    // 1.2500 becomes "1.25", 3.0000 becomes "3." and then "3", and 0.0000 cannot
                    // occur because zero values skip this block.
                    commonValueText = supplement_common.ToString("F" + decround).Replace(",", ".");
                    commonValueText = commonValueText.TrimEnd('0');  // delete ending '0'
                    if ((commonValueText.Length > 0) && (commonValueText[commonValueText.Length - 1] == '.')) // delete the last '.' 
                    {
                        commonValueText = commonValueText.Remove(commonValueText.Length - 1);
                    };
                    // Example line: "ØX=1.25mm ". The trailing space separates it from a possible
                    // partner-axis entry appended next.
                    commonList = strAxNameDia + strAxName + "=" + commonValueText + unit + " ";
                }
                // supplement_common and unit are reused for the partner axis, so the measured
                // axis's values are overwritten once its text has been built.
                if (CorrectionAxisIndex > -1)
                    supplement_common = COffsetInterface.WorkOffset.Offset[-1, CorrectionAxisIndex];
                if ((CorrectionAxisIndex > -1) && (supplement_common != 0))
                {
                    if (AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary)
                    {
                        unit = "°";
                    }
                    else
                    {
                        //inch correction:
                        supplement_common = AlnoTo.Channel.Positions.InchDetCalculatorIn(supplement_common * DiaCorr2,
                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                        if ((AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 20)
                            || (AlnoTo.Channel.ModalInfo.Ggroup[ChannelIndex, 6] == 70))
                        {
                            unit = TelmeDor.CommonText.TextUnitInch;
                        }
                        else
                        {
                            unit = TelmeDor.CommonText.TextUnitMm;
                        }
                    }
                    commonValueText = supplement_common.ToString("F" + decround).Replace(",", ".");
                    commonValueText = commonValueText.TrimEnd('0'); // delete ending '0'
                    if ((commonValueText.Length > 0) && (commonValueText[commonValueText.Length - 1] == '.')) // delete '.' at the end 
                    {
                        commonValueText = commonValueText.Remove(commonValueText.Length - 1);
                    };
                    // Example of the full dialog list: "X=1.25mm Z=-0.5mm".
                    commonList = commonList + strAxNameFirst + "=" + commonValueText + unit;
                }
                if (commonList.Length > 0)
                {
                    // The dialog appears only when a work offset is selected, or when tool
                    // measuring is active (bStateWork false). Measuring with no work offset
                    // selected skips the question.
                    if ((workoffsetnumber >= 0) || (!bStateWork))
                    {
                        string cliptxt = "";
                        // The title is the active menu text without its '!', followed by the axis
                        // name and any partner-axis suffix.
                        if (bStateWork)
                        {
                            cliptxt =
                                miwoffmesw.Text.Replace("!", "") + " " + strAxNameDia + strAxName + CommentName;
                        }
                        else
                        {
                            cliptxt =
                               miwoffmest.Text.Replace("!", "") + " " + strAxNameDia + strAxName + CommentName;
                        }
                        // Yes (the default) keeps the common offset in the calculation. No sets
                        // FlagAsCommon and leaves it out.
                        VELRETORDialogResult result =
                        VELRETORMessageBox.Show(this, COffset_Language.UseCommonOrNot + "\r\n" + commonList, cliptxt,
                        VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1);
                        // Only a Cancel result ends the method here, before anything is written.
                        if (result == VELRETORDialogResult.Cancel)
                        {
                            //Calculation cancel
                            return;
                        }
                        if (result == VELRETORDialogResult.No)
                        {
                            FlagAsCommon = true;
                        }
                    }
                }
                string str_loopopen = "";
                try
                {
                    // "(LOOP OPEN)" is added to the message when the measured axis reports an open
                    // position loop. The status is only reported; the measurement still goes
                    // ahead.
                    if ((GlobalIndex > -1) && (AlnoTo.Measure.Axes.AxData[GlobalIndex].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen))
                    {
                        str_loopopen = "(LOOP OPEN)";
                    }
                }
                catch { }//Exception can arise if different threads change the global variables array size within the short time interval
                // msg1 collects the main log line and msg2 the partner-axis line. msg2 is sent
                // only when it is non-empty.
                string msg1 = "";
                string msg2 = "";
                // The common offset for the measured axis is taken in the input unit
                // (InchDetCalculatorIn) only when bEnCommonCalc is set and the operator did not
                // answer No.
                if ((FlagAsCommon == false) && (bEnCommonCalc) && (GlobalIndex > -1))
                {
                    fSumOffSetCommon = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, GlobalIndex],
                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                }
                // InputVal is the typed value. On diameter axes it is halved wherever it is used.
                double InputVal = ValueSet;
                double korr_val = 0, korr_val2 = 0;
                // With NewSaveToFram, the tool tables are addressed by channel and channel-local
                // offset number (ChOffsetCalc = ChannelIndex, tooloffset_num = tooloffsetnumber).
                // Otherwise they are addressed by row -1 and the table-wide tool_number.
                int ChOffsetCalc = -1;
                int tooloffset_num = tool_number;
                if (TelmeDor.Config.NewSaveToFram)
                {
                    tooloffset_num = tooloffsetnumber;
                    ChOffsetCalc = ChannelIndex;
                }
                // BasicRot is the angle tolerance used to detect the 90° and 270° special cases in
                // the rotation solves.
                double BasicRot = dRotRoundingValue;
                // The angle is folded into 0..360 for those checks. For example, -90 % 360 gives
                // -90, which becomes 270, and 450 gives 90.
                double rounded_roround = sinus_alpha % 360d;
                if (rounded_roround < 0)
                {
                    rounded_roround += 360d;
                }
                // PIvalue converts the angle from degrees to radians for Math.Sin and Math.Cos.
                // For example, 30° becomes about 0.5236.
                double alpha_rad = sinus_alpha / 180 * PIvalue;

                //---------- Mill –------------------
                if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Mill)
                {
                    // Unchecked miwoffmest selects work offset measuring. Checked selects tool
                    // length measuring in the else part further down.
                    if (!miwoffmest.Checked)
                    {
                        //no test calculation
                        if (workoffsetnumber == -2)
                        {
                            VELRETORMessageBox.Show(this, "G53 - " + COffset_Language.Mach_position + "!!!");
                        }
                        if (workoffsetnumber < 0)
                        {
                            //no zero offset is selected
                            return;
                        }
                        if (GlobalIndex == -1)
                        {
                            //no this axis for the destination
                            return;
                        }
                        // The PLC can lock the work offset table. In that case nothing is written
                        // and the reason is shown.
                        if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect])
                        {//NC access coordination with PLC
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                            return;
                        }
                        // Permission level 2 is required. A refusal returns silently;
                        // GetPermissions receives the form, presumably to show its own prompt.
                        if (!(GalveNia.CUser.GetPermissions(this, 2)))
                        {
                            return;//Hozzáférés megtagadva
                        }
                        //milling reference axis
                        double wear = 0;
                        bool as_common = false;
                        string message = "";
                        if (tool_number > -1)
                        {
                            //The tool is used
                            if (LocalAxisIndex == RefAxis)
                            {
                                if (bRefAxisNeg)
                                {
                                    message = "(N-" + (tooloffsetnumber + 1) + ") ";
                                }
                                else
                                {
                                    message = "(N" + (tooloffsetnumber + 1) + ") ";
                                }
                                wear = //Mill X and Y dimensions
                                    AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[ChOffsetCalc, tooloffset_num] + COffsetInterface.ToolOffsetMill.LWear[ChOffsetCalc, tooloffset_num],
                                    ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                                if (bRefAxisNeg)
                                {
                                    wear = wear * -1;
                                }
                            }
                            else if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                            {
                                //Lathe components - Mill axis dimensions
                                int MillLatheVal = -1;
                                string geom_name = "x";
                                if (LocalAxisIndex == axLocX)
                                {
                                    MillLatheVal = 0;
                                }
                                else if (LocalAxisIndex == axLocY)
                                {
                                    MillLatheVal = 1;
                                    geom_name = "y";
                                }
                                else if (LocalAxisIndex == axLocZ)
                                {
                                    MillLatheVal = 2;
                                    geom_name = "z";
                                }
                                if (MillLatheVal > -1)
                                {
                                    wear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[ChOffsetCalc, tooloffset_num, MillLatheVal, true] +
                                    COffsetInterface.ToolOffsetTurn.Wear[ChOffsetCalc, tooloffset_num, MillLatheVal, true],
                                    ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                                    if (bRefAxisNeg)
                                    {
                                        wear = wear * -1;
                                        geom_name += "-";
                                    }
                                    message = "(N" + (tooloffsetnumber + 1) + geom_name + ") ";
                                }
                            }
                        }
                        // When the active-correction option is checked during work offset
                        // measuring, the live DynLengthCorr of the axis replaces the table-based
                        // correction.
                        if ((miwoffCorrAct.Checked) && (bStateWork))
                        {
                            if (GlobalIndex > -1)
                            {
                                wear = AlnoTo.Channel.Positions.AxPosAllData[GlobalIndex].DynLengthCorr;
                            }
                            else
                            {
                                wear = 0;
                            }
                        }
                        // The message prefix names the work offset. Numbers 0..5 become G54..G59
                        // (for example, 2 gives "G56"), a negative number gives the common-offset
                        // text, and higher numbers fall into the G54.1 or G54.2 ranges below.
                        if (workoffsetnumber < 6) //G54 - G59 coordinate system
                        {
                            if (workoffsetnumber < 0) //G53 -> G59 common
                            {
                                msg1 = msg1 + COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                            }
                            else
                            {
                                msg1 = msg1 + "G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + " ";
                            }
                        }
                        else if (workoffsetnumber > nrSubWork + 5) //G54.2 Pl - Pl Extended work coordinate common by Plugin preparation zero shift
                        {
                            // Numbers above nrSubWork + 5 are G54.2 entries. For example, with
                            // nrSubWork 48 the number 54 gives "G54.2 P01". Only this range sets
                            // as_common, which enables the dynamic shift.
                            msg1 = msg1 + "G54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                            as_common = true;
                        }
                        else //G54.1Pl - Pl Extended work coordinate individual by Plugin preparation zero shift
                        {
                            // Numbers 6..nrSubWork + 5 are G54.1 entries. For example, 6 gives
                            // "G54.1 P01".
                            msg1 = msg1 + "G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + " ";
                        }
                        //Dynamic shift
                        double DynOffset = 0;
                        int DynOrdNrFirst = -1;
                        int DynOrdNrSec = -1;
                        string DynVarFirst = "xx";
                        string DynVarSec = "xx";
                        // The dynamic shift applies only to G54.2 entries on channels with dynamic
                        // work offset enabled, and only when the measured axis is axX, axY or axZ.
                        if ((as_common) && (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex]) && (GlobalIndex > -1))
                        {
                            if ((GlobalIndex == axX) || (GlobalIndex == axY) || (GlobalIndex == axZ))
                            {
                                double val_rot_first = 0;
                                double val_rot_second = 0;
                                double val_rot_off_first = 0, val_rot_off_second = 0;
                                //first rotary axis
                                if ((axRotFirst >= 0) && (axRotFirst < TelmeDor.Config.NumberOfAxes))
                                {
                                    // The first rotary axis is mapped into the channel. If it is
                                    // not in this channel, its value stays 0 and the name stays
                                    // "xx".
                                    DynOrdNrFirst = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axRotFirst, ChannelIndex);
                                    if (DynOrdNrFirst > -1)
                                    {
                                        int GlobalOrdNr;
                                        GlobalOrdNr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(DynOrdNrFirst, ChannelIndex);
                                        DynVarFirst = "xx";
                                        if (GlobalOrdNr > -1)
                                        {
                                            DynVarFirst = AlnoTo.Parameters.Params.Axis[GlobalOrdNr].DispName1;
                                        }
                                        // NeedMachPos selects the machine position of the rotary
                                        // axis. Otherwise the absolute position is used, and
                                        // unless NeedCommonAngle is set, the axis's common offset
                                        // is taken off it.
                                        if (!(NeedMachPos))
                                        {
                                            //with ABS position
                                            if ((AbsPos.Count > 0) && (DynOrdNrFirst < AbsPos.Count))
                                            {
                                                val_rot_first = AbsPos[DynOrdNrFirst];
                                            }
                                            if (!(NeedCommonAngle))
                                            {
                                                //don't correct common origin
                                                val_rot_first = val_rot_first - COffsetInterface.WorkOffset.Offset[-1, axRotFirst];
                                            }
                                        }
                                        else
                                        {
                                            //with machine position
                                            if ((MachPos.Count > 0) && (DynOrdNrFirst < MachPos.Count))
                                            {
                                                val_rot_first = MachPos[DynOrdNrFirst];
                                            }
                                        }
                                    }
                                }
                                //second rotary axis
                                if ((axRotSec >= 0) && (axRotSec < TelmeDor.Config.NumberOfAxes))
                                {
                                    // The second rotary axis goes through the same lookup as the
                                    // first, with its own name and value.
                                    DynOrdNrSec = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axRotSec, ChannelIndex);
                                    if (DynOrdNrSec > -1)
                                    {
                                        int GlobalOrdNr;
                                        GlobalOrdNr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(DynOrdNrSec, ChannelIndex);
                                        DynVarSec = "xx";
                                        if (GlobalOrdNr > -1)
                                        {
                                            DynVarSec = AlnoTo.Parameters.Params.Axis[GlobalOrdNr].DispName1;
                                        }
                                        if (!(NeedMachPos))
                                        {
                                            //with ABS position
                                            if ((AbsPos.Count > 0) && (DynOrdNrSec < AbsPos.Count))
                                            {
                                                val_rot_second = AbsPos[DynOrdNrSec];
                                            }
                                            if (!(NeedCommonAngle))
                                            {
                                                //don't correct common origin
                                                val_rot_second = val_rot_second - COffsetInterface.WorkOffset.Offset[-1, axRotSec];
                                            }
                                        }
                                        else
                                        {
                                            //with machine position
                                            if ((MachPos.Count > 0) && (DynOrdNrSec < MachPos.Count))
                                            {
                                                val_rot_second = MachPos[DynOrdNrSec];
                                            }
                                        }
                                    }
                                }
                                // mv receives the rotated reference point. Its X, Y or Z component
                                // becomes DynOffset for the matching measured axis; it stays at
                                // its default when c5DTyp is neither '2' nor '3'.
                                CMatrixVector mv = new CMatrixVector();
                                string hel_dw = "";
                                // Type '2' rotates the vector dRot2 by the rotary offsets and adds
                                // the base point dRot1.
                                if (c5DTyp == '2')   // Only rotary axis
                                {
                                    CMatrixVector orig = new CMatrixVector(dRot1X, dRot1Y, dRot1Z);
                                    CMatrixVector velo = new CMatrixVector(dRot2X, dRot2Y, dRot2Z);
                                    //first rotary axis
                                    if (axRotFirst >= 0)
                                    {
                                        // A configured rotary axis index beyond NumberOfAxes stops
                                        // the method with a message naming it one-based, for
                                        // example "A5_ax".
                                        if (axRotFirst >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "1st. Rot = A" +
                                            (axRotFirst + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotFirst].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        // The rotary axis must be referenced (RefOk). Otherwise no
                                        // offset is written.
                                        if (!AlnoTo.Measure.Axes.AxData[axRotFirst].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " (A" +
                                            (axRotFirst + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        // The first rotary axis must stand at absolute zero within
                                        // dRotRoundingValue. For example, with a tolerance of
                                        // 0.001, a position of 0.0004 passes and 0.002 stops the
                                        // measurement.
                                        if (Math.Abs(AbsPos[DynOrdNrFirst]) >= dRotRoundingValue)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Absolut_position + strNotEqual + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " ǂ 0 (A" +
                                            (axRotFirst + 1).ToString() + "-axis)\r\n" + AbsPos[DynOrdNrFirst].ToString().Replace(",", ".") + hel_dw);
                                            return;
                                        }
                                        // The rotary position used is appended to the logged
                                        // input, for example " /B: 0°/".
                                        strValSet += " /" + DynVarFirst + ": " + val_rot_first.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //second rotary axis
                                    if (axRotSec >= 0)
                                    {
                                        if (axRotSec >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "2nd. Rot = A" +
                                            (axRotSec + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotSec].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotSec].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarSec + "' " + COffset_Language.Axis + " (A" +
                                            (axRotSec + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        strValSet += " /" + DynVarSec + ": " + val_rot_second.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //first rotary axis matrix parts
                                    if ((axRotFirst >= 0) && (axRotFirst < TelmeDor.Config.NumberOfAxes))
                                    {
                                        // The matrix angles are the selected work offset plus the
                                        // common offset of each rotary axis. An axis outside the
                                        // valid range contributes 0.
                                        val_rot_off_first = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotFirst];
                                        val_rot_off_first += COffsetInterface.WorkOffset.Offset[-1, axRotFirst];
                                    }
                                    else
                                    {
                                        val_rot_off_first = 0;
                                    }
                                    //second rotary axis matrix parts
                                    if ((axRotSec >= 0) && (axRotSec < TelmeDor.Config.NumberOfAxes))
                                    {
                                        val_rot_off_second = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotSec];
                                        val_rot_off_second += COffsetInterface.WorkOffset.Offset[-1, axRotSec];
                                    }
                                    else
                                    {
                                        val_rot_off_second = 0;
                                    }
                                    // CalcMatrix has to run first: it fills matrix1, which the
                                    // next line reads.
                                    CalcMatrix(val_rot_off_first, val_rot_off_second);
                                    mv = matrix1 * velo + orig;
                                }
                                // Type '3' uses dRot1 unrotated. It requires the first rotary axis
                                // at machine zero and its work offset entry exactly 0.
                                if (c5DTyp == '3')   // Only rotary axis
                                {
                                    //first rotary axis
                                    if (axRotFirst >= 0)
                                    {
                                        if (axRotFirst >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "1st. Rot = A" +
                                            (axRotFirst + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotFirst].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotFirst].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " (A" +
                                            (axRotFirst + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        // Type '3' checks the machine position, not the absolute
                                        // position, against the tolerance.
                                        if (Math.Abs(MachPos[DynOrdNrFirst]) >= dRotRoundingValue)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Mach_position + strNotEqual + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " ǂ 0 (A" +
                                            (axRotFirst + 1).ToString() + "-axis)\r\n" + MachPos[DynOrdNrFirst].ToString().Replace(",", ".") + hel_dw);
                                            return;
                                        }
                                        // A non-zero rotary entry in the selected work offset
                                        // stops the measurement and shows that entry.
                                        double val_rot_offTC = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotFirst];
                                        if (val_rot_offTC != 0)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.miwoffmix1_1 + strNotEqual + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " ǂ 0 (A" +
                                            (axRotFirst + 1).ToString() + "-axis)\r\n" + val_rot_offTC.ToString().Replace(",", ".") + hel_dw);
                                            return;
                                        }
                                    }
                                    //second rotary axis
                                    if (axRotSec >= 0)
                                    {
                                        if (axRotSec >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "2nd. Rot = A" +
                                            (axRotSec + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotSec].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotSec].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarSec + "' " + COffset_Language.Axis + " (A" +
                                            (axRotSec + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        strValSet += " /" + DynVarSec + ": " + val_rot_second.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //second rotary axis matrix part
                                    if ((axRotSec >= 0) && (axRotSec < TelmeDor.Config.NumberOfAxes))
                                    {
                                        val_rot_off_second = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotSec];
                                        val_rot_off_second += COffsetInterface.WorkOffset.Offset[-1, axRotSec];
                                    }
                                    else
                                    {
                                        val_rot_off_second = 0;
                                    }
                                    mv = new CMatrixVector(dRot1X, dRot1Y, dRot1Z);
                                }
                                // Only the component of mv that matches the measured axis becomes
                                // DynOffset. Any other axis keeps 0.
                                if (GlobalIndex == axX)
                                {
                                    DynOffset = mv.X;
                                }
                                if (GlobalIndex == axY)
                                {
                                    DynOffset = mv.Y;
                                }
                                if (GlobalIndex == axZ)
                                {
                                    DynOffset = mv.Z;
                                }
                            }
                        }
                        //Tool Offset calculated
                        korr_val = InputVal / DiaCorr + wear;
                        // Above, korr_val was set to the typed value per radius plus the tool
                        // correction. For example, Ø50 with 0.2 correction gives 25 + 0.2 = 25.2.
                        // A fresh undo record is filled first for the partner axis, if any, and
                        // then reused for the measured axis.
                        COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                        // SetMPosToLog is called once before this path writes any table. The other
                        // write paths do the same.
                        AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);
                        // With a partner axis, both offsets are solved together through the
                        // rotation angle, and korr_val is replaced by the rotated result.
                        if ((Correctionval > -1) && (CorrectionAxisIndex > -1))
                        {
                            //Correction axis
                            double val_rot_off2 = 0;
                            double second_offset = 0;
                            string HelpVarName = "";
                            try
                            {
                                if (AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
                                {
                                    HelpVarName = "(LOOP OPEN)";
                                }
                            }
                            catch { }//Exception can arise if different threads change the global variables array size within the short time interval
                            // The partner's common offset is subtracted only under the same
                            // conditions as fSumOffSetCommon for the measured axis.
                            if ((FlagAsCommon == false) && (bEnCommonCalc))
                            {
                                val_rot_off2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, CorrectionAxisIndex],
                                    ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            }
                            // The partner's current absolute position plays the role of its typed
                            // value, so the operator enters only one number.
                            double AbsPosVal = AbsPos.Values[Correctionval];
                            double Correction_val = 0;
                            // The partner's tool correction follows the same rules as wear for the
                            // measured axis: length geometry plus wear on the reference axis, or
                            // the turning component 0, 1 or 2 with mill-lathe correction. Its sign
                            // flips for a negative reference axis.
                            if (tool_number > -1)
                            {
                                if (Correctionval == RefAxis)
                                {
                                    // Here the NewSaveToFram choice indexes the mill table
                                    // directly with ChannelIndex or row -1. The other reads go
                                    // through ChOffsetCalc and tooloffset_num.
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[ChannelIndex, tooloffsetnumber] + COffsetInterface.ToolOffsetMill.LWear[ChannelIndex, tooloffsetnumber],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                    }
                                    else
                                    {
                                        Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetMill.LGeom[-1, tool_number] + COffsetInterface.ToolOffsetMill.LWear[-1, tool_number],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                    }
                                    if (bRefAxisNeg)
                                    {
                                        Correction_val = Correction_val * -1;
                                    }
                                }
                                else if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                                {
                                    int corr_idx = -1;
                                    if (Correctionval == axLocX)
                                    {
                                        corr_idx = 0;
                                    }
                                    else if (Correctionval == axLocY)
                                    {
                                        corr_idx = 1;
                                    }
                                    else if (Correctionval == axLocZ)
                                    {
                                        corr_idx = 2;
                                    }
                                    if (corr_idx > -1)
                                    {
                                        Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[ChOffsetCalc, tooloffset_num, corr_idx, true] +
                                            COffsetInterface.ToolOffsetTurn.Wear[ChOffsetCalc, tooloffset_num, corr_idx, true],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                        if (bRefAxisNeg)
                                        {
                                            Correction_val = Correction_val * -1;
                                        }
                                    }
                                }
                            }
                            // The active-correction option replaces the partner's correction with
                            // its live DynLengthCorr.
                            if (miwoffCorrAct.Checked && bStateWork)
                            {
                                if (CorrectionAxisIndex > -1)
                                {
                                    Correction_val = AlnoTo.Channel.Positions.AxPosAllData[CorrectionAxisIndex].DynLengthCorr;
                                }
                                else
                                {
                                    Correction_val = 0;
                                }
                            }
                            // val_new_x is the typed value and val_new_y the partner's position,
                            // both per radius.
                            double val_new_x = InputVal / DiaCorr;
                            double val_new_y = AbsPosVal / DiaCorr2;
                            // Without bRTM, the tool corrections are rotated by the angle and
                            // added before the solve. With bRTM, they are added unrotated to the
                            // solved offsets afterwards.
                            if (!bRTM)
                            {
                                if (main_axis_corr_sub_axis)
                                {
                                    val_new_x += wear * Math.Cos(alpha_rad) + Correction_val * Math.Sin(alpha_rad);
                                    val_new_y += Correction_val * Math.Cos(alpha_rad) - wear * Math.Sin(alpha_rad);
                                }
                                else
                                {
                                    val_new_x += wear * Math.Cos(alpha_rad) - Correction_val * Math.Sin(alpha_rad);
                                    val_new_y += Correction_val * Math.Cos(alpha_rad) + wear * Math.Sin(alpha_rad);
                                }
                            }
                            // This solve takes off the rotation. With the flag set: korr = x·cos a
                            // − y·sin a and second = (y + korr·sin a)/cos a. For example, a = 30°,
                            // x = 10, y = 0 gives korr 8.66 and second 5. The denominator cos² +
                            // sin² always equals 1.
                            if (main_axis_corr_sub_axis)
                            {
                                korr_val = (val_new_x * Math.Cos(-alpha_rad) + val_new_y * Math.Sin(-alpha_rad)) /
                                    (Math.Cos(-alpha_rad) * Math.Cos(-alpha_rad) + Math.Sin(-alpha_rad) * Math.Sin(-alpha_rad));
                                second_offset = (val_new_y - korr_val * Math.Sin(-alpha_rad)) / Math.Cos(-alpha_rad);
                                // Near 90° or 270°, cos a is close to zero, so second_offset is
                                // set directly to the limit values: x at 90° and −x at 270°.
                                if (Math.Abs(rounded_roround - 90) < BasicRot)
                                {
                                    second_offset = val_new_x;
                                }
                                if (Math.Abs(rounded_roround - 270) < BasicRot)
                                {
                                    second_offset = val_new_x * -1;
                                }
                            }
                            else
                            {
                                // For the other pairs: second = y·cos a − x·sin a and korr = (x +
                                // second·sin a)/cos a. For example, a = 30°, x = 10, y = 0 gives
                                // second −5 and korr 8.66.
                                second_offset = (val_new_y * Math.Cos(-alpha_rad) + val_new_x * Math.Sin(-alpha_rad)) /
                                    (Math.Cos(-alpha_rad) * Math.Cos(-alpha_rad) + Math.Sin(-alpha_rad) * Math.Sin(-alpha_rad));
                                korr_val = (val_new_x - second_offset * Math.Sin(-alpha_rad)) / Math.Cos(-alpha_rad);
                                // Near 90° or 270°, korr_val is set directly to y or −y to avoid
                                // dividing by a cosine close to zero.
                                if (Math.Abs(rounded_roround - 90) < BasicRot)
                                {
                                    korr_val = val_new_y;
                                }
                                if (Math.Abs(rounded_roround - 270) < BasicRot)
                                {
                                    korr_val = val_new_y * -1;
                                }
                            }
                            if (bRTM)
                            {
                                korr_val += wear;
                                second_offset += Correction_val;
                            }
                            // Partner offset = its machine position per radius − its common offset
                            // − its solved value, converted back to the stored unit. The undo
                            // comment carries "(2.)" to mark the second axis.
                            undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, CorrectionAxisIndex];
                            COffsetInterface.WorkOffset.Offset[workoffsetnumber, CorrectionAxisIndex] = AlnoTo.Channel.Positions.InchDetCalculatorOut(MachPos[Correctionval] /
                            DiaCorr2 - val_rot_off2 - second_offset, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            string commonSuffix = "";
                            if (val_rot_off2 != 0)
                            {
                                commonSuffix = " /" + COffset_Language.Offset_common + "=" + val_rot_off2.ToString().Replace(",", ".") + "/";
                            }
                            undoval.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, CorrectionAxisIndex];
                            undoval.ChannelIndex = ChannelIndex;
                            undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas + "(2.)";
                            undoval.OffsetNumber = workoffsetnumber;
                            undoval.LocalAxisNumber = Correctionval;
                            undoval.Type = COffset.UndoType.Woffoffset;
                            // As everywhere in this method, an undo entry is added only when the
                            // stored value actually changed.
                            if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                            {
                                COffset.WoffToUndoList(undoval);
                            }
                            // The partner name gets the global axis's own name in parentheses when
                            // the origin axis and the written axis differ.
                            if ((CorrectionAxisIndex != CorrectionGlobalIndex) && (CorrectionAxisIndex > -1))   //Ez comment mod, ha a beallított tengely eltérő tengely.
                            {
                                strAxNameFirst = strAxNameFirst + " (" + AlnoTo.Parameters.Params.Axis[CorrectionAxisIndex].DispName1 + ")";
                            }
                            // msg2 repeats the prefix built so far and adds the partner axis, old
                            // -> new value, angle and any common-offset note.
                            msg2 = msg1 + message + "(2.)" + strAxNameFirst + HelpVarName + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                        undoval.NewOffsetValue.ToString().Replace(",", ".") +
                                        " /" + sinus_alpha.ToString().Replace(",", ".") + "°/" + commonSuffix;
                        }

                        // The debug line uses the values of the main axis just before its offset
                        // is written.
                        if (TelmeDor.Config.Debug.DebugTest)
                        {
                            TelmeDor.Config.Debug.Write("Maró nullpont bemérés: WP:" + workoffsetnumber + " Axis:" + GlobalIndex + " gépi:" + MachPos[LocalAxisIndex] +
                                " matrix:" + DynOffset + " diam:" + DiaCorr + " közös:" + fSumOffSetCommon + " érték:" + korr_val + " " + strValSet + " " + ValueSet);
                        }

                        undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex];
                        // New offset = (machine position − DynOffset)/DiaCorr − common offset −
                        // korr_val, converted to the stored unit. For example, MachPos −180.5,
                        // DynOffset 0, DiaCorr 1, common 0 and korr_val 12 give −192.5.
                        COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex] = AlnoTo.Channel.Positions.InchDetCalculatorOut((MachPos[LocalAxisIndex] -
                        DynOffset) / DiaCorr - fSumOffSetCommon - korr_val, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                        undoval.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex];
                        undoval.ChannelIndex = ChannelIndex;
                        undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
                        undoval.OffsetNumber = workoffsetnumber;
                        undoval.LocalAxisNumber = LocalAxisIndex;
                        undoval.Type = COffset.UndoType.Woffoffset;
                        if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                        {
                            COffset.WoffToUndoList(undoval);
                        }
                        string str2z = "";
                        // The common offset is named in the message only when it was actually
                        // subtracted and was non-zero.
                        if (fSumOffSetCommon != 0)
                        {
                            str2z = " /" + COffset_Language.Offset_common + "=" + fSumOffSetCommon.ToString().Replace(",", ".") + "/";
                        }
                        if ((GlobalIndex != GlobalOriginIndex) && (GlobalIndex > -1))   //Ez comment mod, ha a beallított tengely eltérő tengely.
                        {
                            strAxName = strAxName + " (" + AlnoTo.Parameters.Params.Axis[GlobalIndex].DispName1 + ")";
                        }
                        // Example log line: "G54 (N5) Z =-150 -> -192.5 (12)".
                        msg1 = msg1 + message + strAxName + str_loopopen + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                    undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + str2z + ")";

                        // Message group 128 is used for every mill work offset line, on the
                        // one-based channel number.
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 128, iMessIndex, //128 = ref point measure Mill
                            1 + ChannelIndex, 0, 0, msg1);
                        if (msg2.Length > 0)
                        {
                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 128, iMessIndex, //128 = ref point measure Mill
                              1 + ChannelIndex, 0, 0, msg2);
                        }
                        // Called with (true, false) after work offset writes and with (false,
                        // true) after tool table writes.
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(ChannelIndex, true, false);
                    }
                    else
                    {
                        //Tool Wear
                        int AxLocIndex = -1;
                        string wearonly = "";
                        // With mill-lathe correction, only the local X, Y and Z axes can be
                        // measured, and the letter shown in "Lx wear" names the component. The
                        // reference axis shows no letter.
                        if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                        {
                            if (LocalAxisIndex == axLocX)
                            {
                                AxLocIndex = 0; wearonly = "x ";
                            }
                            else if (LocalAxisIndex == axLocY)
                            {
                                AxLocIndex = 1; wearonly = "y ";
                            }
                            else if (LocalAxisIndex == axLocZ)
                            {
                                AxLocIndex = 2; wearonly = "z ";
                            }
                            if (AxLocIndex < 0)
                            {
                                VELRETORMessageBox.Show(this, COffset_Language.miwoffmix3_2.Replace("!", "") + "!\r\n" +
                                COffset_Language.Norefaxisthisaxis);
                                return;
                            }
                            if (LocalAxisIndex == RefAxis)
                            {
                                wearonly = "";
                            }
                        }
                        else
                        {
                            // Without mill-lathe correction, only the tool's reference axis can be
                            // measured.
                            if (LocalAxisIndex != RefAxis)
                            {
                                VELRETORMessageBox.Show(this, COffset_Language.miwoffmix3_2.Replace("!", "") + "!\r\n" +
                                COffset_Language.Norefaxisthisaxis);
                                return;
                            }
                        }
                        if (tool_number < 0)
                        {
                            //The tool not used
                            return;
                        }
                        // The offset number range was checked at entry. This check returns without
                        // a message if the number is still out of range.
                        if (tooloffsetnumber >= COffsetInterface.ToolOffsetOfChannels[ChannelIndex])
                        {
                            return;
                        }
                        // Geometry writes need the geometry table unlocked by the PLC. A locked
                        // wear table, by contrast, only skips the wear reset below.
                        if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                        {//NC access coordination with PLC
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                            return;
                        }
                        if (!(GalveNia.CUser.GetPermissions(this, 2)))
                        {
                            return;//Hozzáférés megtagadva
                        }
                        // RefAxCorPM is −1 for a negative reference axis. It flips both the
                        // measured length and the common offset in the geometry formula.
                        double RefAxCorPM = 1;
                        //Negative ref axis
                        if (bRefAxisNeg)
                        {
                            RefAxCorPM = -1;
                        }
                        COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                        AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);
                        // The wear is reset to 0 before the geometry is written, so the new
                        // geometry alone gives the measured length. If wear is locked, the message
                        // appears and the geometry is still written.
                        if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect])
                        {//NC access coordination with PLC
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                        }
                        else
                        {
                            if (LocalAxisIndex == RefAxis)
                            {
                                undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ChOffsetCalc, tooloffset_num];
                                // On the reference axis the mill length wear is cleared. With
                                // mill-lathe correction, the cleared value is also copied into the
                                // turning wear component of that axis, keeping both tables in
                                // step.
                                COffsetInterface.ToolOffsetMill.LWear[ChOffsetCalc, tooloffset_num] = 0;
                                undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LWear[ChOffsetCalc, tooloffset_num];
                                undoval.Type = COffset.UndoType.MillLWear;
                                undoval.LocalAxisNumber = LocalAxisIndex;
                                if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                                {
                                    COffsetInterface.ToolOffsetTurn.Wear[ChOffsetCalc, tooloffset_num, AxLocIndex, true] = undoval.NewOffsetValue;
                                }
                            }
                            else if (AxLocIndex > -1)
                            {
                                undoval.LocalAxisNumber = AxLocIndex;
                                undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChOffsetCalc, tooloffset_num, AxLocIndex, true];
                                COffsetInterface.ToolOffsetTurn.Wear[ChOffsetCalc, tooloffset_num, AxLocIndex, true] = 0;
                                undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChOffsetCalc, tooloffset_num, AxLocIndex, true];
                                undoval.Type = COffset.UndoType.TurnIWear;
                            }
                            undoval.ChannelIndex = ChannelIndex;
                            undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillMeas;
                            undoval.OffsetNumber = tooloffsetnumber;
                            if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                            {
                                COffset.WoffToUndoList(undoval);
                            }
                            // Example: offset 4 with an old wear of 0.03 logs "N005 L wear =0.03
                            // -> 0", or "N005 Ly wear ..." for a component axis.
                            msg1 = "N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0') + " L" + wearonly + COffset_Language.wear +
                                           " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".");
                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 129, iMessIndex, //129 = tool geometry/wear measure Mill
                                1 + ChannelIndex, 0, 0, msg1);
                        }
                        if (TelmeDor.Config.Debug.DebugTest)
                        {
                            TelmeDor.Config.Debug.Write("Maró szerszám bemérés: " + tooloffsetnumber + " (WP:" + workoffsetnumber + ") Axis:" + RefAxis +
                            " gépi:" + MachPos[RefAxis] +
                            " np:" + WoffPos[RefAxis] +
                                " diam:" + DiaCorr + " neg:" + RefAxCorPM + " közös:" + fSumOffSetCommon + " érték:" + strValSet + " " + ValueSet);
                        }
                        // A new undo record is used for the geometry, so the wear entry already
                        // queued is not overwritten.
                        undoval = new COffset.WoffUndoVal();
                        if (LocalAxisIndex == RefAxis)
                        {
                            undoval.OldOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ChOffsetCalc, tooloffset_num];
                            // Geometry = (machine − work offset − typed value)·sign/DiaCorr −
                            // common·sign. For example, MachPos −300, WoffPos −420 and a typed 0
                            // give 120, or −120 for a negative reference axis.
                            COffsetInterface.ToolOffsetMill.LGeom[ChOffsetCalc, tooloffset_num] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
                                (MachPos[RefAxis] - WoffPos[RefAxis] - ValueSet) * RefAxCorPM / DiaCorr - fSumOffSetCommon * RefAxCorPM,
                                ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                            undoval.NewOffsetValue = COffsetInterface.ToolOffsetMill.LGeom[ChOffsetCalc, tooloffset_num];
                            undoval.LocalAxisNumber = LocalAxisIndex;
                            undoval.Type = COffset.UndoType.MillLGeom;
                            // With mill-lathe correction, the new length is copied into the
                            // turning geometry component as well.
                            if (COffsetInterface.EnabledMillLatheCorr[ChannelIndex])
                            {
                                COffsetInterface.ToolOffsetTurn.Geom[ChOffsetCalc, tooloffset_num, AxLocIndex, true] = undoval.NewOffsetValue;
                            }
                        }
                        else if (AxLocIndex > -1)
                        {
                            // A component axis writes only the turning geometry, with the same
                            // formula on its own positions.
                            undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChOffsetCalc, tooloffset_num, AxLocIndex, true];
                            COffsetInterface.ToolOffsetTurn.Geom[ChOffsetCalc, tooloffset_num, AxLocIndex, true] = AlnoTo.Channel.Positions.InchDetCalculatorOut(
                            (MachPos[LocalAxisIndex] - WoffPos[LocalAxisIndex] - ValueSet) * RefAxCorPM / DiaCorr - fSumOffSetCommon * RefAxCorPM,
                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                            undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChOffsetCalc, tooloffset_num, AxLocIndex, true];
                            undoval.LocalAxisNumber = AxLocIndex;
                            undoval.Type = COffset.UndoType.TurnIGeom;
                        }
                        undoval.ChannelIndex = ChannelIndex;
                        undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffMillMeas;
                        undoval.OffsetNumber = tooloffsetnumber;
                        if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                        {
                            COffset.WoffToUndoList(undoval);
                        }
                        string str2x = "";
                        if (fSumOffSetCommon != 0)
                        {
                            str2x = " /" + COffset_Language.Offset_common + "=" + fSumOffSetCommon.ToString().Replace(",", ".") + "/";
                        }
                        // The geometry line names the offset with three digits and the work offset
                        // it was measured in, for example "N005 (G54-Z)".
                        msg1 = "N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0');
                        if (workoffsetnumber < 6) //G54 - G59 coordinate system
                        {
                            if (workoffsetnumber < 0) //G53 -> G59 common
                            {
                                msg1 = msg1 + " (G53-";
                            }
                            else
                            {
                                msg1 = msg1 + " (G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + "-";
                            }
                        }
                        else if (workoffsetnumber > nrSubWork + 5) //G54.2 Pl - Pl Extended work coordinate common by Plugin preparation zero shift
                        {
                            msg1 = msg1 + "(G54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + "-";
                        }
                        else //G54.1Pl - Pl Extended work coordinate individual by Plugin preparation zero shift
                        {
                            msg1 = msg1 + " (G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + "-";
                        }
                        if ((GlobalIndex != GlobalOriginIndex) && (GlobalIndex > -1))   //Ez comment mod, ha a beallított tengely eltérő tengely.
                        {
                            strAxName = strAxName + " (" + AlnoTo.Parameters.Params.Axis[GlobalIndex].DispName1 + ")";
                        }
                        if (GlobalIndex > -1)
                        {
                            msg1 = msg1 + strAxName + str_loopopen + ")";
                        }
                        else
                        {
                            // With no global axis, the axis part of the message reads "Q-1)".
                            msg1 = msg1 + "Q-1)";
                        }
                        string msg_sign = "";
                        if (bRefAxisNeg)
                        {
                            msg_sign = "-";
                        }
                        // Example ending: " L-geometry =100 -> 120 (0)", where "-" appears for a
                        // negative reference axis.
                        msg1 = msg1 + " L" + wearonly + msg_sign + COffset_Language.geometry +
                            " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") +
                            " (" + strValSet + str2x + ")";
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 129, iMessIndex, //129 = tool dimension/wear measure Mill
                            1 + ChannelIndex, 0, 0, msg1);
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(ChannelIndex, false, true);
                    }
                }
                //Rate calculation lathe
                if (formTypeActive == AlnoTo.Parameters.Params.FormTypeEnum.Lathe)
                {
                    //Lathe with tool
                    int diar = GetCorrectionAxis(GlobalIndex);
                    // Correction codes above 2 are not valid turning-table components and are
                    // treated as "no component", which disables the table reads below.
                    if (diar > 2)
                    {
                        diar = -1;
                    }
                    // GetSecondCorrection returns an extra amount for the component and may change
                    // LatheVal through ref. LatheVal multiplies the whole correction below; it
                    // starts at 1.
                    int LatheVal = 1;
                    double GroundVal = GetSecondCorrection(diar, tool_number, tooloffsetnumber, ref LatheVal);
                    if ((GlobalIndex > -1))
                    {
                        // The extra amount is converted to the input unit only for an existing
                        // axis.
                        GroundVal = AlnoTo.Channel.Positions.InchDetCalculatorIn(GroundVal, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                    }
                    // tool_wear is the table-wide index of the separate wear offset number; -1
                    // means none.
                    int tool_wear = COffset.CalGlobalToolOffsetNumber(ChannelIndex, tooloffsetnumberwear, formTypeActive);
                    double AbsPosVal = 0;
                    if (!miwoffmest.Checked)
                    {
                        //no test calculation
                        if (workoffsetnumber < 0)
                        {
                            //no zero offset is selected
                            return;
                        }
                        if (GlobalIndex == -1)
                        {
                            //no this axis for the destination
                            return;
                        }
                        if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteWorkOffsetsTableProtect])
                        {//NC access coordination with PLC
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc02_WOFFS);
                            return;
                        }
                        if (!(GalveNia.CUser.GetPermissions(this, 2)))
                        {
                            return;//Hozzáférés megtagadva
                        }
                        // The dynamic shift below uses the same rules as in the mill path, but its
                        // condition tests the G54.2 range directly.
                        double DynOffset = 0;
                        int ChOffsetCalc1 = -1;
                        int ChOffsetCalc2 = -1;
                        string DynVarFirst = "xx";
                        string DynVarSec = "xx";
                        //workoffsetnumber > nrSubWork + 5: dinamikus kezdopont a G54.2-ben, ha be van kapcsolva
                        if ((workoffsetnumber > nrSubWork + 5) && (COffsetInterface.EnabledDynamicWorkOffset[ChannelIndex]) && (GlobalIndex > -1))
                        {
                            if ((GlobalIndex == axX) || (GlobalIndex == axY) || (GlobalIndex == axZ))
                            {
                                double val_rot_first = 0, val_rot_off_first = 0;
                                double val_rot_second = 0, val_rot_off_second = 0;
                                //first rotary axis
                                if ((axRotFirst >= 0) && (axRotFirst < TelmeDor.Config.NumberOfAxes))
                                {
                                    // ChOffsetCalc1 and ChOffsetCalc2 here hold the channel-local
                                    // indices of the rotary axes, not a table channel.
                                    ChOffsetCalc1 = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axRotFirst, ChannelIndex);
                                    if (ChOffsetCalc1 > -1)
                                    {
                                        int GlobalOrdNr;
                                        GlobalOrdNr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(ChOffsetCalc1, ChannelIndex);
                                        DynVarFirst = "xx";
                                        if (GlobalOrdNr > -1)
                                        {
                                            DynVarFirst = AlnoTo.Parameters.Params.Axis[GlobalOrdNr].DispName1;
                                        }
                                        if (!(NeedMachPos))
                                        {
                                            //with ABS position
                                            if ((AbsPos.Count > 0) && (ChOffsetCalc1 < AbsPos.Count))
                                            {
                                                val_rot_first = AbsPos[ChOffsetCalc1];
                                            }
                                            if (!(NeedCommonAngle))
                                            {
                                                //don't correct common origin
                                                val_rot_first = val_rot_first - COffsetInterface.WorkOffset.Offset[-1, axRotFirst];
                                            }
                                        }
                                        else
                                        {
                                            //with machine position
                                            if ((MachPos.Count > 0) && (ChOffsetCalc1 < MachPos.Count))
                                            {
                                                val_rot_first = MachPos[ChOffsetCalc1];
                                            }
                                        }
                                    }
                                }
                                //second rotary axis
                                if ((axRotSec >= 0) && (axRotSec < TelmeDor.Config.NumberOfAxes))
                                {
                                    ChOffsetCalc2 = AlnoTo.Channel.Positions.CalLocalAxisIndexFromGlobal(axRotSec, ChannelIndex);
                                    if (ChOffsetCalc2 > -1)
                                    {
                                        int GlobalOrdNr;
                                        GlobalOrdNr = AlnoTo.Channel.Positions.CalGlobalAxisOriginIndex(ChOffsetCalc2, ChannelIndex);
                                        DynVarSec = "xx";
                                        if (GlobalOrdNr > -1)
                                        {
                                            DynVarSec = AlnoTo.Parameters.Params.Axis[GlobalOrdNr].DispName1;
                                        }
                                        if (!(NeedMachPos))
                                        {
                                            //with ABS position
                                            if ((AbsPos.Count > 0) && (ChOffsetCalc2 < AbsPos.Count))
                                            {
                                                val_rot_second = AbsPos[ChOffsetCalc2];
                                            }
                                            if (!(NeedCommonAngle))
                                            {
                                                //don't correct common origin
                                                val_rot_second = val_rot_second - COffsetInterface.WorkOffset.Offset[-1, axRotSec];
                                            }
                                        }
                                        else
                                        {
                                            //with machine position
                                            if ((MachPos.Count > 0) && (ChOffsetCalc2 < MachPos.Count))
                                            {
                                                val_rot_second = MachPos[ChOffsetCalc2];
                                            }
                                        }
                                    }
                                }
                                CMatrixVector mv = new CMatrixVector();
                                string hel_dw = "";
                                // Type '2' rotates dRot2 by the summed rotary offsets through
                                // CalcMatrix and adds dRot1, as in the mill path.
                                if (c5DTyp == '2')   // Only rotary axis
                                {
                                    CMatrixVector orig = new CMatrixVector(dRot1X, dRot1Y, dRot1Z);
                                    CMatrixVector velo = new CMatrixVector(dRot2X, dRot2Y, dRot2Z);
                                    //first rotary axis
                                    if (axRotFirst >= 0)
                                    {
                                        if (axRotFirst >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "1st. Rot = A" +
                                            (axRotFirst + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotFirst].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotFirst].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " (A" +
                                            (axRotFirst + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        if (Math.Abs(AbsPos[ChOffsetCalc1]) >= dRotRoundingValue)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Absolut_position + strNotEqual + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " ? 0 (A" +
                                            (axRotFirst + 1).ToString() + "-axis)\r\n" + AbsPos[ChOffsetCalc1].ToString().Replace(",", ".") + hel_dw);
                                            return;
                                        }
                                        strValSet += " /" + DynVarFirst + ": " + val_rot_first.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //second rotary axis
                                    if (axRotSec >= 0)
                                    {
                                        if (axRotSec >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "2nd. Rot = A" +
                                            (axRotSec + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotSec].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotSec].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarSec + "' " + COffset_Language.Axis + " (A" +
                                            (axRotSec + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        strValSet += " /" + DynVarSec + ": " + val_rot_second.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //first rotary axis matrix part
                                    if ((axRotFirst >= 0) && (axRotFirst < TelmeDor.Config.NumberOfAxes))
                                    {
                                        val_rot_off_first = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotFirst];
                                        val_rot_off_first += COffsetInterface.WorkOffset.Offset[-1, axRotFirst];
                                    }
                                    else
                                    {
                                        val_rot_off_first = 0;
                                    }
                                    //second rotary axis matrix part
                                    if ((axRotSec >= 0) && (axRotSec < TelmeDor.Config.NumberOfAxes))
                                    {
                                        val_rot_off_second = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotSec];
                                        val_rot_off_second += COffsetInterface.WorkOffset.Offset[-1, axRotSec];
                                    }
                                    else
                                    {
                                        val_rot_off_second = 0;
                                    }
                                    CalcMatrix(val_rot_off_first, val_rot_off_second);
                                    mv = matrix1 * velo + orig;
                                }
                                // Type '3' uses dRot1 unrotated after the same zero checks. Unlike
                                // the mill path, it also logs the first rotary axis value.
                                if (c5DTyp == '3')   // Only rotary axis
                                {
                                    //first rotary axis
                                    if (axRotFirst >= 0)
                                    {
                                        if (axRotFirst >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "1st. Rot = A" +
                                            (axRotFirst + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotFirst].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotFirst].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " (A" +
                                            (axRotFirst + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        if (Math.Abs(MachPos[ChOffsetCalc1]) >= dRotRoundingValue)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Mach_position + strNotEqual + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " ? 0 (A" +
                                            (axRotFirst + 1).ToString() + "-axis)\r\n" + MachPos[ChOffsetCalc1].ToString().Replace(",", ".") + hel_dw);
                                            return;
                                        }
                                        double val_rot_offTC = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotFirst];
                                        if (val_rot_offTC != 0)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.miwoffmix1_1 + strNotEqual + "\r\n" + "'" + DynVarFirst + "' " + COffset_Language.Axis + " ? 0 (A" +
                                            (axRotFirst + 1).ToString() + "-axis)\r\n" + val_rot_offTC.ToString().Replace(",", ".") + hel_dw);
                                            return;
                                        }
                                        strValSet += " /" + DynVarFirst + ": " + val_rot_first.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //second rotary axis
                                    if (axRotSec >= 0)
                                    {
                                        if (axRotSec >= TelmeDor.Config.NumberOfAxes)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.Novalidaxis + "\r\n" + "2nd. Rot = A" +
                                            (axRotSec + 1).ToString() + "_ax");
                                            return;
                                        }
                                        hel_dw = "";
                                        if (AlnoTo.Measure.Axes.AxData[axRotSec].Rotary)
                                        {
                                            hel_dw = "°";
                                        }
                                        if (!AlnoTo.Measure.Axes.AxData[axRotSec].RefOk)
                                        {
                                            VELRETORMessageBox.Show(this, COffset_Language.NoRef + "\r\n" + "'" + DynVarSec + "' " + COffset_Language.Axis + " (A" +
                                            (axRotSec + 1).ToString() + "-axis)");
                                            return;
                                        }
                                        strValSet += " /" + DynVarSec + ": " + val_rot_second.ToString().Replace(",", ".") + hel_dw + "/";
                                    }
                                    //second rotary axis matrix part
                                    if ((axRotSec >= 0) && (axRotSec < TelmeDor.Config.NumberOfAxes))
                                    {
                                        val_rot_off_second = COffsetInterface.WorkOffset.Offset[workoffsetnumber, axRotSec];
                                        val_rot_off_second += COffsetInterface.WorkOffset.Offset[-1, axRotSec];
                                    }
                                    else
                                    {
                                        val_rot_off_second = 0;
                                    }
                                    mv = new CMatrixVector(dRot1X, dRot1Y, dRot1Z);
                                }
                                if (GlobalIndex == axX)
                                {
                                    DynOffset = mv.X;
                                }
                                if (GlobalIndex == axY)
                                {
                                    DynOffset = mv.Y;
                                }
                                if (GlobalIndex == axZ)
                                {
                                    DynOffset = mv.Z;
                                }
                            }
                        }
                        // The undo record is reused below: its old value is taken again just
                        // before the main axis is written.
                        COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                        AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);
                        undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex];
                        double Correction_val = 0;
                        double second_Correction_val = 0;
                        double lathe_corr = 0;
                        string message1 = "";
                        // Geometry comes from the turning table at the selected offset and
                        // component, and wear at the wear offset number. Both are skipped when the
                        // component code is invalid.
                        if (diar != -1)
                        {
                            if (tool_number > -1)
                            {
                                message1 = "(N" + (tooloffsetnumber + 1) + ") ";
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, diar, true],
                                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                                }
                                else
                                {
                                    Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, diar, true],
                                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                                }
                            }
                            if (tool_wear != -1)
                            {
                                // The wear tag is added only when it differs from the geometry
                                // tag. For example, geometry 3 and wear 3 give "(N4) ", while wear
                                // 5 gives "(N4) (Nw6) ".
                                if (message1 != "(N" + (tooloffsetnumberwear + 1) + ") ")
                                {
                                    message1 = message1 + "(Nw" + (tooloffsetnumberwear + 1) + ") ";
                                }
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    second_Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, diar, true],
                                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                                }
                                else
                                {
                                    second_Correction_val = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, diar, true],
                                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                                }
                            }
                        }
                        // lathe_corr = (geometry + wear + extra)·LatheVal. For example, 10 + 0.1 +
                        // 0 with LatheVal −1 gives −10.1.
                        lathe_corr = (Correction_val + second_Correction_val + GroundVal) * LatheVal;
                        // The active-correction option replaces lathe_corr with the live
                        // DynLengthCorr, halved on a diameter axis, and tags the message with
                        // strActText.
                        if ((miwoffCorrAct.Checked) && (bStateWork))
                        {
                            int param_ax_num = AlnoTo.Channel.Positions.AxPosAllData[GlobalIndex].LengthCellNr;
                            if (GlobalIndex > -1)
                            {
                                lathe_corr = AlnoTo.Channel.Positions.AxPosAllData[GlobalIndex].DynLengthCorr;
                            }
                            else
                            {
                                lathe_corr = 0;
                            }
                            if (DiaCorr > 1)
                            {
                                lathe_corr = lathe_corr / DiaCorr;
                            }

                            if (bLathe)
                            {
                                message1 = "(N " + strActText + ") ";
                            }
                            else
                            {
                                message1 = "(N" + param_ax_num + " " + strActText + ") ";
                            }
                        }
                        // korr_val is the radius of the typed value plus the tool correction. For
                        // example, Ø40 with −10.1 gives 20 − 10.1 = 9.9.
                        korr_val = lathe_corr + InputVal / DiaCorr;
                        double MachPosVal = 0;
                        sbyte slang_code = 0;
                        // With slant enabled, the machine position comes from GetMachPosWithSlant,
                        // which also sets slang_code through ref.
                        if (LocalAxisIndex > -1)
                        {
                            MachPosVal = MachPos[LocalAxisIndex];
                            if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
                            {
                                MachPosVal = COffset.GetMachPosWithSlant(ChannelIndex, GlobalIndex, ref slang_code);
                            }
                            // A slant code above 2 is shown reduced by 2 with a "+". For example,
                            // 3 logs "/Slant 1+/" and 1 logs "/Slant 1/".
                            if (slang_code > 0)
                            {
                                string helst = "";
                                if (slang_code > 2)
                                {
                                    helst = "+";
                                    slang_code -= 2;
                                }
                                strValSet += " /Slant " + slang_code + helst + "/";
                            }
                        }
                        // The partner axis gets its own turning component, extra amount, geometry
                        // and wear, taken as for the measured axis.
                        if ((Correctionval > -1) && (CorrectionAxisIndex > -1))
                        {
                            double val_rot_off2 = 0;
                            double second_offset = 0;
                            double second_corr = 0;
                            string HelpVarName = "";
                            try
                            {
                                if (AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
                                {
                                    HelpVarName = "(LOOP OPEN)";
                                }
                            }
                            catch { }//Exception can arise if different threads change the global variables array size within the short time interval
                            if ((FlagAsCommon == false) && (bEnCommonCalc))
                            {
                                val_rot_off2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, CorrectionAxisIndex],
                                    ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            }
                            AbsPosVal = AbsPos.Values[Correctionval];
                            int second_diar = GetCorrectionAxis(CorrectionAxisIndex);
                            if (second_diar > 2)
                            {
                                second_diar = -1;
                            }
                            int second_LatheVal = 1;
                            double second_GroundVal = GetSecondCorrection(second_diar, tool_number, tooloffsetnumber, ref second_LatheVal);
                            if (CorrectionAxisIndex > -1)
                            {
                                second_GroundVal = AlnoTo.Channel.Positions.InchDetCalculatorIn(second_GroundVal, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            }
                            double second_geom = 0;
                            double second_wear = 0;
                            if (second_diar != -1)
                            {
                                if (tool_number > -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        second_geom = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, second_diar, true],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                    }
                                    else
                                    {
                                        second_geom = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, second_diar, true],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                    }
                                }
                                if (tool_wear != -1)
                                {
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        second_wear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, second_diar, true],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                    }
                                    else
                                    {
                                        second_wear = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, second_diar, true],
                                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                                    }
                                }
                            }
                            // The partner's correction follows the same formula as lathe_corr,
                            // with its own LatheVal.
                            second_corr = (second_geom + second_wear + second_GroundVal) * second_LatheVal;
                            if ((miwoffCorrAct.Checked) && (bStateWork))
                            {
                                if (CorrectionAxisIndex > -1)
                                {
                                    second_corr = AlnoTo.Channel.Positions.AxPosAllData[CorrectionAxisIndex].DynLengthCorr;
                                }
                                else
                                {
                                    second_corr = 0;
                                }
                                if (DiaCorr2 > 1)
                                {
                                    second_corr = second_corr / DiaCorr2;
                                }
                            }
                            // The partner's machine position also follows the slant setting.
                            double MachPosSecond = MachPos[Correctionval];
                            sbyte second_slang_code = 0;
                            if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
                            {
                                MachPosSecond = COffset.GetMachPosWithSlant(ChannelIndex, CorrectionAxisIndex, ref second_slang_code);
                            }
                            double val_new_x = InputVal / DiaCorr;
                            double val_new_y = AbsPosVal / DiaCorr2;
                            // Without bRTL, the corrections are added before the rotation solve.
                            // With bRTL, they are added to the solved values, as bRTM does in the
                            // mill path.
                            if (!bRTL)
                            {
                                val_new_x += lathe_corr;
                                val_new_y += second_corr;
                            }
                            // Same solve and 90°/270° limits as in the mill path. See the worked
                            // 30° example there.
                            if (main_axis_corr_sub_axis)
                            {
                                korr_val = (val_new_x * Math.Cos(-alpha_rad) + val_new_y * Math.Sin(-alpha_rad)) /
                                    (Math.Cos(-alpha_rad) * Math.Cos(-alpha_rad) + Math.Sin(-alpha_rad) * Math.Sin(-alpha_rad));
                                second_offset = (val_new_y - korr_val * Math.Sin(-alpha_rad)) / Math.Cos(-alpha_rad);
                                if (Math.Abs(rounded_roround - 90) < BasicRot)
                                {
                                    second_offset = val_new_x;
                                }
                                if (Math.Abs(rounded_roround - 270) < BasicRot)
                                {
                                    second_offset = val_new_x * -1;
                                }
                            }
                            else
                            {
                                second_offset = (val_new_y * Math.Cos(-alpha_rad) + val_new_x * Math.Sin(-alpha_rad)) /
                                    (Math.Cos(-alpha_rad) * Math.Cos(-alpha_rad) + Math.Sin(-alpha_rad) * Math.Sin(-alpha_rad));
                                korr_val = (val_new_x - second_offset * Math.Sin(-alpha_rad)) / Math.Cos(-alpha_rad);
                                if (Math.Abs(rounded_roround - 90) < BasicRot)
                                {
                                    korr_val = val_new_y;
                                }
                                if (Math.Abs(rounded_roround - 270) < BasicRot)
                                {
                                    korr_val = val_new_y * -1;
                                }
                            }
                            if (bRTL)
                            {
                                korr_val += lathe_corr;
                                second_offset += second_corr;
                            }
                            undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, CorrectionAxisIndex];
                            // Partner offset = machine position per radius − its common offset −
                            // solved value.
                            COffsetInterface.WorkOffset.Offset[workoffsetnumber, CorrectionAxisIndex] = AlnoTo.Channel.Positions.InchDetCalculatorOut(MachPosSecond / DiaCorr2 - val_rot_off2 - second_offset,
                                ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            string commonSuffix = "";
                            if (val_rot_off2 != 0)
                            {
                                commonSuffix = " /" + COffset_Language.Offset_common + "=" + val_rot_off2.ToString().Replace(",", ".") + "/";
                            }
                            // The partner's slant code is shown in the partner line, coded in the
                            // same way as above.
                            if (second_slang_code > 0)
                            {
                                string helst2 = "";
                                if (second_slang_code > 2)
                                {
                                    helst2 = "+";
                                    second_slang_code -= 2;
                                }
                                commonSuffix += " /Slant " + second_slang_code + helst2 + "/";
                            }
                            undoval.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, CorrectionAxisIndex];
                            undoval.ChannelIndex = ChannelIndex;
                            undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas + "(2.)";
                            undoval.OffsetNumber = workoffsetnumber;
                            undoval.LocalAxisNumber = Correctionval;
                            undoval.Type = COffset.UndoType.Woffoffset;
                            if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                            {
                                COffset.WoffToUndoList(undoval);
                            }
                            if ((CorrectionAxisIndex != CorrectionGlobalIndex) && (CorrectionAxisIndex > -1))
                            {
                                strAxNameFirst = strAxNameFirst + " (" + AlnoTo.Parameters.Params.Axis[CorrectionAxisIndex].DispName1 + ")";
                            }
                            msg2 = msg1 + message1 + "(2.)" + strAxNameFirst + HelpVarName + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                                undoval.NewOffsetValue.ToString().Replace(",", ".") + " /" + sinus_alpha.ToString().Replace(",", ".") + "°/" + commonSuffix;
                        }

                        if (TelmeDor.Config.Debug.DebugTest)
                        {
                            TelmeDor.Config.Debug.Write("Eszterga nullpont bemérés: WP:" + workoffsetnumber + " Axis:" + GlobalIndex + " gépi:" + MachPos[LocalAxisIndex] +
                                " matrix:" + DynOffset + " diam:" + DiaCorr + " közös:" + fSumOffSetCommon + " érték:" + korr_val + " " + strValSet + " " + ValueSet);
                        }

                        // New offset = (MachPosVal − DynOffset)/DiaCorr − common − korr_val. For
                        // example, MachPosVal 60 on a diameter axis with common 1 and korr_val 9.9
                        // gives 30 − 1 − 9.9 = 19.1.
                        undoval.OldOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex];
                        COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex] = AlnoTo.Channel.Positions.InchDetCalculatorOut((MachPosVal - DynOffset) / DiaCorr - fSumOffSetCommon - korr_val,
                            ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                        undoval.NewOffsetValue = COffsetInterface.WorkOffset.Offset[workoffsetnumber, GlobalIndex];
                        undoval.ChannelIndex = ChannelIndex;
                        undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_WoffMeas;
                        undoval.OffsetNumber = workoffsetnumber;
                        undoval.LocalAxisNumber = LocalAxisIndex;
                        undoval.Type = COffset.UndoType.Woffoffset;
                        if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                        {
                            COffset.WoffToUndoList(undoval);
                        }
                        string str2z = "";
                        if (fSumOffSetCommon != 0)
                        {
                            str2z = " /" + COffset_Language.Offset_common + "=" + fSumOffSetCommon.ToString().Replace(",", ".") + "/";
                        }
                        // The lathe prefix is built only after msg2 was assembled, so the partner
                        // line does not include it.
                        if (workoffsetnumber < 6) //G54 - G59 coordinate system
                        {
                            if (workoffsetnumber < 0) //G53 -> G59 common
                            {
                                msg1 = msg1 + COffset_Language.Offset_common + " " + COffset_Language.offset + " ";
                            }
                            else
                            {
                                msg1 = msg1 + "G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + " ";
                            }
                        }
                        else if (workoffsetnumber > nrSubWork + 5) //G54.2 Pl - Pl Extended work coordinate common by Plugin preparation zero shift
                        {
                            msg1 = msg1 + "G54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + " ";
                        }
                        else //G54.1Pl - Pl Extended work coordinate individual by Plugin preparation zero shift
                        {
                            msg1 = msg1 + "G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + " ";
                        }
                        if ((GlobalIndex != GlobalOriginIndex) && (GlobalIndex > -1))   //Ez comment mod, ha a beallított tengely eltérő tengely.
                        {
                            strAxName = strAxName + " (" + AlnoTo.Parameters.Params.Axis[GlobalIndex].DispName1 + ")";
                        }
                        msg1 = msg1 + message1 + strAxName + str_loopopen + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " +
                            undoval.NewOffsetValue.ToString().Replace(",", ".") + " (" + strValSet + str2z + ")";
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 128, iMessIndex,
                            1 + ChannelIndex, 0, 0, msg1);
                        if (msg2.Length > 0)
                        {
                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 128, iMessIndex,
                                1 + ChannelIndex, 0, 0, msg2);
                        }
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(ChannelIndex, true, false);
                    }
                    else
                    {
                        //Lathe with tool wear
                        if (tool_number < 0)
                        {
                            //The tool not used
                            return;
                        }
                        // command_line starts with the three-digit offset number, then the work
                        // offset, for example "N004(G55)".
                        string command_line = "N" + (tooloffsetnumber + 1).ToString().PadLeft(3, '0');
                        if (workoffsetnumber < 6) //G54 - G59 coordinate system
                        {
                            if (workoffsetnumber < 0) //G53 -> G59 common
                            {
                                command_line = command_line + " (G53)";
                            }
                            else
                            {
                                command_line = command_line + "(G" + (workoffsetnumber + 54).ToString().PadLeft(2, '0') + ")";
                            }
                        }
                        else if (workoffsetnumber > nrSubWork + 5) //G54.2 Pl - Pl Extended work coordinate common by Plugin preparation zero shift
                        {
                            command_line = command_line + "(G54.2 P" + (workoffsetnumber - nrSubWork - 5).ToString().PadLeft(2, '0') + ")";
                        }
                        else //G54.1Pl - Pl Extended work coordinate individual by Plugin preparation zero shift
                        {
                            command_line = command_line + "(G54.1 P" + (workoffsetnumber - 5).ToString().PadLeft(2, '0') + ")";
                        }
                        // Without a valid turning component nothing can be written, so the method
                        // returns after the checks on the tool.
                        if (diar < 0)
                        {
                            return;
                        }
                        if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolGeometryProtect])
                        { //NC access coordination with PLC
                            VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc03_COMPG);
                            return;
                        }
                        if (!(GalveNia.CUser.GetPermissions(this, 2)))
                        {
                            return;//Hozzáférés megtagadva
                        }
                        AlnoTo.Channel.Programs.SetMPosToLog(ChannelIndex);
                        // val is the machine position, or the slant-corrected one when slant is
                        // enabled.
                        double val = MachPos[LocalAxisIndex];
                        sbyte slang_code = 0;
                        if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
                        {
                            val = COffset.GetMachPosWithSlant(ChannelIndex, GlobalIndex, ref slang_code);
                        }
                        if (slang_code > 0)
                        {
                            string helst = "";
                            if (slang_code > 2)
                            {
                                helst = "+";
                                slang_code -= 2;
                            }
                            strValSet += " /Slant " + slang_code + helst + "/";
                        }
                        // korr_val is the distance from the work zero, with the common offset
                        // scaled by DiaCorr to match val. For example, val 150, WoffPos 50 and
                        // common 0 give 100.
                        korr_val = val - WoffPos[LocalAxisIndex] - fSumOffSetCommon * DiaCorr;
                        // With a partner axis, both distances are rotated by the angle and two
                        // geometries are written.
                        if ((Correctionval > -1) && (CorrectionAxisIndex > -1))
                        {
                            double val_rot_off2 = 0;
                            string HelpVarName = "";
                            try
                            {
                                if (AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Status == AlnoTo.Direct.Measure.Axes.PhysAxStates.AxLoopOpen)
                                {
                                    HelpVarName = "(LOOP OPEN)";
                                }
                            }
                            catch { }//Exception can arise if different threads change the global variables array size within the short time interval
                            if ((FlagAsCommon == false) && (bEnCommonCalc))
                            {
                                val_rot_off2 = AlnoTo.Channel.Positions.InchDetCalculatorIn(COffsetInterface.WorkOffset.Offset[-1, CorrectionAxisIndex],
                                    ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            }
                            AbsPosVal = AbsPos.Values[Correctionval];
                            double second_korr = 0;
                            sbyte second_slang_code = 0;
                            double MachPosSecond = MachPos[Correctionval];
                            if (COffsetInterface.SlantAngleValues[ChannelIndex].Enabled)
                            {
                                MachPosSecond = COffset.GetMachPosWithSlant(ChannelIndex, CorrectionAxisIndex, ref second_slang_code);
                            }
                            // The distances are taken per axis, and each is later divided by its
                            // own diameter factor.
                            double first_dist = val - WoffPos[LocalAxisIndex] - fSumOffSetCommon * DiaCorr;
                            double second_dist = MachPosSecond - WoffPos[Correctionval] - val_rot_off2;
                            string commonSuffix = "";
                            if ((val_rot_off2 != 0) || (fSumOffSetCommon != 0))
                            {
                                commonSuffix = " /" + COffset_Language.Offset_common + "=" + fSumOffSetCommon.ToString().Replace(",", ".") + " (2)=" + val_rot_off2.ToString().Replace(",", ".") + "/";
                            }
                            if (second_slang_code > 0)
                            {
                                string helst2 = "";
                                if (second_slang_code > 2)
                                {
                                    helst2 = "+";
                                    second_slang_code -= 2;
                                }
                                commonSuffix += " /Slant " + second_slang_code + helst2 + "/";
                            }
                            first_dist = first_dist / DiaCorr;
                            second_dist = second_dist / DiaCorr2;
                            // These formulas rotate the distances forward. With the flag set: korr
                            // = f·cos a + s·sin a and second = s·cos a − f·sin a. For example, a =
                            // 90° gives korr = s and second = −f.
                            if (main_axis_corr_sub_axis)
                            {
                                korr_val = first_dist * Math.Cos(alpha_rad) + second_dist * Math.Sin(alpha_rad);
                                second_korr = second_dist * Math.Cos(alpha_rad) - first_dist * Math.Sin(alpha_rad);
                            }
                            else
                            {
                                korr_val = first_dist * Math.Cos(alpha_rad) - second_dist * Math.Sin(alpha_rad);
                                second_korr = second_dist * Math.Cos(alpha_rad) + first_dist * Math.Sin(alpha_rad);
                            }
                            // The rotated values go back to the axis's own scale so that the later
                            // formulas divide by the factor once.
                            korr_val = korr_val * DiaCorr;
                            second_korr = second_korr * DiaCorr2;
                            int second_diar = GetCorrectionAxis(CorrectionAxisIndex);
                            if (second_diar > 2)
                            {
                                second_diar = -1;
                            }
                            int second_LatheVal = 1;
                            double second_GroundVal = GetSecondCorrection(second_diar, tool_number, tooloffsetnumber, ref second_LatheVal);
                            if (CorrectionAxisIndex > -1)
                            {
                                second_GroundVal = AlnoTo.Channel.Positions.InchDetCalculatorIn(second_GroundVal, ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            }
                            // The partner geometry record is filled from the table indexed by
                            // channel or by row -1, following NewSaveToFram.
                            COffset.WoffUndoVal undoval2 = new COffset.WoffUndoVal();
                            if (TelmeDor.Config.NewSaveToFram)
                            {
                                undoval2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, second_diar, true];
                            }
                            else
                            {
                                undoval2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, second_diar, true];
                            }
                            // Partner geometry = ((rotated distance − partner position)/DiaCorr2 −
                            // extra·LatheVal)·LatheVal. For example, 60 and 20 with DiaCorr2 1,
                            // extra 0 and LatheVal 1 give 40.
                            korr_val2 = AlnoTo.Channel.Positions.InchDetCalculatorOut(((second_korr - AbsPosVal) / DiaCorr2 - second_GroundVal * second_LatheVal) * second_LatheVal,
                                ChannelIndex, !(AlnoTo.Measure.Axes.AxData[CorrectionAxisIndex].Rotary));
                            if (TelmeDor.Config.NewSaveToFram)
                            {
                                COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, second_diar, true] = korr_val2;
                            }
                            else
                            {
                                COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, second_diar, true] = korr_val2;
                            }
                            if (TelmeDor.Config.NewSaveToFram)
                            {
                                undoval2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, second_diar, true];
                            }
                            else
                            {
                                undoval2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, second_diar, true];
                            }
                            undoval2.ChannelIndex = ChannelIndex;
                            // This undo comment and the matching wear one have no time prefix,
                            // unlike the timestamped entries elsewhere.
                            undoval2.Comment = COffset_Language.Undo_ToffTurnIMeas + "(2.)";
                            undoval2.OffsetNumber = tooloffsetnumber;
                            undoval2.LocalAxisNumber = second_diar;
                            undoval2.Type = COffset.UndoType.TurnIGeom;
                            if (undoval2.OldOffsetValue != undoval2.NewOffsetValue)
                            {
                                COffset.WoffToUndoList(undoval2);
                            }
                            if ((CorrectionAxisIndex != CorrectionGlobalIndex) && (CorrectionAxisIndex > -1))
                            {
                                // toolgeo offset
                                strAxNameFirst = strAxNameFirst + " (" + AlnoTo.Parameters.Params.Axis[CorrectionAxisIndex].DispName1 + ")";
                            }
                            msg2 = msg1 + command_line + "(2.)" + strAxNameFirst + HelpVarName + COffset_Language.geometry +
                                " =" + undoval2.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval2.NewOffsetValue.ToString().Replace(",", ".") +
                                " /" + sinus_alpha.ToString().Replace(",", ".") + "°/" + commonSuffix;

                            // With the comparison against '0' always true, the partner's wear is
                            // reset whenever a wear offset number is set, and only if the PLC does
                            // not lock the wear table.
                            char val_correct_slope2 = '0';
                            if ((tooloffsetnumberwear > -1) && (val_correct_slope2 == '0'))
                            {
                                if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect])
                                {//NC access coordination with PLC
                                    VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                                }
                                else
                                {
                                    COffset.WoffUndoVal undoval3 = new COffset.WoffUndoVal();
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        undoval3.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, second_diar, true];
                                    }
                                    else
                                    {
                                        undoval3.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, second_diar, true];
                                    }
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        // The partner's wear component is set to 0, so the new
                                        // geometry alone carries the measured value.
                                        COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, second_diar, true] = 0;
                                    }
                                    else
                                    {
                                        COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, second_diar, true] = 0;
                                    }
                                    if (TelmeDor.Config.NewSaveToFram)
                                    {
                                        undoval3.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, second_diar, true];
                                    }
                                    else
                                    {
                                        undoval3.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, second_diar, true];
                                    }
                                    undoval3.ChannelIndex = ChannelIndex;
                                    undoval3.Comment = COffset_Language.Undo_ToffTurnIMeas + "(2.)";
                                    undoval3.OffsetNumber = tooloffsetnumberwear;
                                    undoval3.LocalAxisNumber = second_diar;
                                    undoval3.Type = COffset.UndoType.TurnIWear;
                                    if (undoval3.OldOffsetValue != undoval3.NewOffsetValue)
                                    {
                                        COffset.WoffToUndoList(undoval3);
                                    }
                                    // The axis name suffix is added only if the geometry message
                                    // has not already added it.
                                    if ((CorrectionAxisIndex != CorrectionGlobalIndex) && (CorrectionAxisIndex > -1) &&
                                        !strAxNameFirst.EndsWith(" (" + AlnoTo.Parameters.Params.Axis[CorrectionAxisIndex].DispName1 + ")"))
                                    {
                                        strAxNameFirst = strAxNameFirst + " (" + AlnoTo.Parameters.Params.Axis[CorrectionAxisIndex].DispName1 + ")";
                                    }
                                    msg1 = "N" + (tooloffsetnumberwear + 1).ToString().PadLeft(3, '0') + " (2.)" + strAxNameFirst + COffset_Language.wear +
                                    " =" + undoval3.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval3.NewOffsetValue.ToString().Replace(",", ".");
                                    MiriRel.CMessages.SetMsgFromCSharp(0, 9, 130, iMessIndex, //130 = tool and wear geometry/wear measure Lathe
                                    1 + ChannelIndex, 0, 0, msg1);
                                }
                            }
                            // The partner geometry line is sent under group 130, after any partner
                            // wear line.
                            MiriRel.CMessages.SetMsgFromCSharp(0, 9, 130, iMessIndex, //130 = tool and wear geometry/wear measure Lathe
                            1 + ChannelIndex, 0, 0, msg2);
                        }
                        if (TelmeDor.Config.Debug.DebugTest)
                        {
                            TelmeDor.Config.Debug.Write("Eszterga szerszám bemérés: " + GlobalIndex + " (WP:" + workoffsetnumber + ") gépi:" + MachPos[LocalAxisIndex] + " diam:" + DiaCorr +
                               " közös:" + fSumOffSetCommon + " way:" + LatheVal + " Sec:" + GroundVal + " setax:" + InputVal + " érték:" + korr_val + " " + strValSet + " " + ValueSet);
                        }

                        // Main geometry record for the measured axis and component.
                        COffset.WoffUndoVal undoval = new COffset.WoffUndoVal();
                        if (TelmeDor.Config.NewSaveToFram)
                        {
                            undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, diar, true];
                        }
                        else
                        {
                            undoval.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, diar, true];
                        }
                        // Geometry = ((korr_val − typed value)/DiaCorr − extra·LatheVal)·LatheVal.
                        // For example, korr_val 100, input 40, DiaCorr 2, extra 0 and LatheVal 1
                        // give 30.
                        korr_val2 = AlnoTo.Channel.Positions.InchDetCalculatorOut(((korr_val - InputVal) / DiaCorr - GroundVal * LatheVal) * LatheVal,
                        ChannelIndex, !(AlnoTo.Measure.Axes.AxData[GlobalIndex].Rotary));
                        if (TelmeDor.Config.NewSaveToFram)
                        {
                            COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, diar, true] = korr_val2;
                        }
                        else
                        {
                            COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, diar, true] = korr_val2;
                        }
                        if (TelmeDor.Config.NewSaveToFram)
                        {
                            undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[ChannelIndex, tooloffsetnumber, diar, true];
                        }
                        else
                        {
                            undoval.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Geom[-1, tool_number, diar, true];
                        }
                        undoval.ChannelIndex = ChannelIndex;
                        undoval.Comment = System.DateTime.Now.ToString("HH:mm:ss") + " " + COffset_Language.Undo_ToffTurnIMeas;
                        undoval.OffsetNumber = tooloffsetnumber;
                        undoval.LocalAxisNumber = diar;
                        undoval.Type = COffset.UndoType.TurnIGeom;
                        if (undoval.OldOffsetValue != undoval.NewOffsetValue)
                        {
                            COffset.WoffToUndoList(undoval);
                        }
                        // The wear of the measured component is reset when a wear offset number is
                        // set and the PLC allows it. A lock only shows a message.
                        char val_correct_slope = '0';
                        string msg3 = "";
                        if ((tooloffsetnumberwear > -1) && (val_correct_slope == '0'))
                        {
                            if (AlnoTo.Common.State.NCAccessProtect[(int)AlnoTo.Channel.State._access.WriteToolWearProtect])
                            {//NC access coordination with PLC
                                VELRETORMessageBox.Show(this, AlnoTo.Language.AccessPlc + "\r\n" + AlnoTo.Language.AccessPlc04_COMPW);
                            }
                            else
                            {
                                COffset.WoffUndoVal undoval2 = new COffset.WoffUndoVal();
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    undoval2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, diar, true];
                                }
                                else
                                {
                                    undoval2.OldOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, diar, true];
                                }
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    // Clearing the wear keeps the measured length entirely in the
                                    // new geometry value.
                                    COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, diar, true] = 0;
                                }
                                else
                                {
                                    COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, diar, true] = 0;
                                }
                                if (TelmeDor.Config.NewSaveToFram)
                                {
                                    undoval2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[ChannelIndex, tooloffsetnumberwear, diar, true];
                                }
                                else
                                {
                                    undoval2.NewOffsetValue = COffsetInterface.ToolOffsetTurn.Wear[-1, tool_wear, diar, true];
                                }
                                undoval2.ChannelIndex = ChannelIndex;
                                undoval2.Comment = COffset_Language.Undo_ToffTurnIMeas;
                                undoval2.OffsetNumber = tooloffsetnumberwear;
                                undoval2.LocalAxisNumber = diar;
                                undoval2.Type = COffset.UndoType.TurnIWear;
                                if (undoval2.OldOffsetValue != undoval2.NewOffsetValue)
                                {
                                    COffset.WoffToUndoList(undoval2);
                                }
                                // Example: "N006 X wear =0.05 -> 0", sent before the geometry
                                // line.
                                msg1 = "N" + (tooloffsetnumberwear + 1).ToString().PadLeft(3, '0') + " " +
                                        strAxName + COffset_Language.wear +
                                        " =" + undoval2.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval2.NewOffsetValue.ToString().Replace(",", ".");

                                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 130, iMessIndex, //130 = tool and wear geometry/wear measure Lathe
                                1 + ChannelIndex, 0, 0, msg1);
                            }
                        }
                        // The written axis's own name is appended when it differs from the origin
                        // axis used for display.
                        if ((GlobalIndex != GlobalOriginIndex) && (GlobalIndex > -1))   //Ez comment mod, ha a beallított tengely eltérő tengely.
                        {
                            strAxName = strAxName + " (" + AlnoTo.Parameters.Params.Axis[GlobalIndex].DispName1 + ")";
                        }
                        // Example: "N004(G55) X geometry =28 -> 30 (Ø40)".
                        msg1 = command_line + " " + strAxName + str_loopopen +
                               COffset_Language.geometry + " =" + undoval.OldOffsetValue.ToString().Replace(",", ".") + " -> " + undoval.NewOffsetValue.ToString().Replace(",", ".") + msg3 +
                                " (" + strValSet + ")";
                        MiriRel.CMessages.SetMsgFromCSharp(0, 9, 130, iMessIndex, //130 = tool and wear geometry/wear measure Lathe
                        1 + ChannelIndex, 0, 0, msg1);

                        // A tool table refresh, as after the mill geometry write.
                        AlnoTo.Direct.Channel.ActiveToolComp.RefreshWorkOffsAndToolComp(ChannelIndex, false, true);
                    }
                }
            }
            catch (Exception e3)
            {
                // The error text is logged as message 902 with an "Offs:" prefix and then shown to
                // the operator together with Invalid_Value.
                string errortxt = TelmeDor.Config.GetMemoryException(e3);
                MiriRel.CMessages.SetMsgFromCSharp(0, 9, 902, iMessIndex,
                    ChannelIndex + 1, 0, 0, "Offs:" + errortxt);
                VELRETORMessageBox.Show(this, COffset_Language.Invalid_Value + "\r\n" + errortxt);
            }
        }
    }
}
