/*
 * Builds the input panel for a parting cut and turns its entries into NC code. AddControls
 * registers tool fields, an optional workpiece-catcher switch, start and end points, a second
 * region with its own feed and spindle, clearance, chamfer and, when enabled, a retract field. It
 * then wires combo-box handlers that relabel or re-image fields and fires each one once.
 * GetOperationNCCode later reads the same inputs by key through GetNCValue and emits the approach,
 * an optional chamfer, the cut to depth in one or two regions, a working-axis move and the
 * retract. The enum names, turned into strings, serve as input keys alongside the letters I, J and
 * P.
 */
using System;
using System.Linq;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData
{
    public class PartingPanelInput : SubOpDataBase
    {
        #region "Constructor"
        /// <summary>
        /// Decides whether AddControls adds the P retract field; when that field is absent,
        /// GetOperationNCCode uses 0 instead.
        /// </summary>
        private bool retract = true;
        private NCCodeRader reader = new NCCodeRader();
        public PartingPanelInput(SubPanelCtor iSpCtor, bool iRetract)
            :base(iSpCtor, true)
        {
            retract = iRetract;
        }
        #endregion

        #region AddControls/LoadSoD
        public override void AddControls(bool iEnabled)
        {
            InputDataBase input;
            InputDataSwitch switchInput;

            // Tool fields are added first, so the CutSpeed and FeedType combo boxes looked up
            // further down are already in WindowInput.
            AddToolInputControls();

            // The catcher switch is offered only when both the on and the off codes are
            // configured, because GetOperationNCCode writes one before the cut and the other after
            // it.
            if (myParams.WorkpieceCatcherOn != "" && myParams.WorkpieceCatcherOff != "")
            {
                //Workpiece catcher
                switchInput = new InputDataSwitch(EPartingAddresses.WorkPieceCatcher.ToString(), lorleToLang.CallWorkPieceCatcher,
                                                InputDataBase.eLinkType.NCNOTDirectAddress,
                                                InputDataBase.eTagType.Operation, "lorleTo_LOGO", "lorleTo_LOGO", "", "", false);
                AddInputControl(switchInput);
            }

            //Startpunkt X
            AddInputControl(new InputDataTextBox(EPartingAddresses.StartFirstAx.ToString(), FirstAxis + " " + lorleToLang.Geometry_StartPoint,
                                            InputDataBase.eLinkType.NCNOTDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, true, false,
                                            false, "parting_startpoint_U", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny));
            //Startpunkt Y
            AddInputControl(new InputDataTextBox(EPartingAddresses.StartSecondAx.ToString(), WorkingAxis + " " + lorleToLang.Geometry_StartPoint,
                                            InputDataBase.eLinkType.NCNOTDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, true, false,
                                            false, "parting_startpoint_W", lorleToLang.Geometry_StartPointHelpText, InputDataTextBox.eValueType.DoubleAny));

            //Zweiter Bereich - Startposition
            AddInputControl(new InputDataTextBox("I", lorleToLang.PartingSecondRegion + " " + lorleToLang.Geometry_StartPoint,
                                            InputDataBase.eLinkType.NCNOTDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, false, false,
                                            false, "parting_second_region", lorleToLang.PartingSecondRegionHelpText, InputDataTextBox.eValueType.DoubleAny));

            input = new InputDataTextBox(EPartingAddresses.RegionTwoFeed.ToString(), lorleToLang.ModifiedFeed,
                                            InputDataBase.eLinkType.NCDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, false, false,
                                            false, "lorleTo_LOGO", lorleToLang.ModifiedFeedHelpText, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(input);

            input = new InputDataTextBox(EPartingAddresses.RegionTwoSpindle.ToString(), lorleToLang.ModifiedSpindle,
                                            InputDataBase.eLinkType.NCDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, false, false,
                                            false, "Spindle_Turn_M3", lorleToLang.ModifiedSpindleHelpText, InputDataTextBox.eValueType.IntGT0);
            AddInputControl(input);

            input = new InputDataTextBox(EPartingAddresses.RegionTwoMaxSpindle.ToString(), lorleToLang.ModifiedMaxSpindle,
                                            InputDataBase.eLinkType.NCDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, false, false,
                                            false, "Spindle_Turn_M3", lorleToLang.ModifiedMaxSpindleHelpText, InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(input);

            //Endpunkt X
            input = new InputDataTextBox("J", FirstAxis + " " + lorleToLang.Geometry_EndPoint,
                                            InputDataBase.eLinkType.NCDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, true, false,
                                            false, "parting_depth", lorleToLang.PartingEndPointHelpText, InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(input);

            //Zugabe
            input = new InputDataTextBox(EPartingAddresses.SafetyMargin.ToString(), lorleToLang.AmountofClearance,
                                            InputDataBase.eLinkType.NCDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, false, false, false, "parting_clearance",
                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " 0", InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(input);

            //Fase
            input = new InputDataTextBox(EPartingAddresses.Chamfer.ToString(), lorleToLang.ChamferAmount,
                                            InputDataBase.eLinkType.NCDirectAddress,
                                            InputDataBase.eTagType.Operation, false, false, false, false,
                                            false, "parting_chamfer", lorleToLang.PartingChamferHelpText + "\r\n" + lorleToLang.DefaultValue + " 0", InputDataTextBox.eValueType.DoubleAny);
            AddInputControl(input);


            //Rückzug - 0 normal, sonst abgespanter Bereich
            if (retract)
            {
                input = new InputDataTextBox("P", lorleToLang.Retract,
                                                InputDataBase.eLinkType.NCDirectAddress,
                                                InputDataBase.eTagType.Operation, false, false, false, false,
                                                false, "parting_retract", lorleToLang.RetractHelpText + "\r\n" + lorleToLang.DefaultValue + " 0", InputDataTextBox.eValueType.DoubleGE0);
                AddInputControl(input);
                // The default 0 is set after the control is added, so the field starts at the
                // value that its help text names as the default.
                input.NCValue = "0";
            }

            // The handler is attached before the index goes to -1 and back to 0, so the change
            // event fires once and the spindle fields get the label and visibility that match the
            // first cutting-speed entry.
            if (WindowInput.ContainsKey(ToolAddresses.CutSpeed.ToString()))
            {
                InputDataBase utorAntInputs = WindowInput[ToolAddresses.CutSpeed.ToString()];
                if (utorAntInputs is InputDataComboBox)
                {
                    (utorAntInputs as InputDataComboBox).InputChangeValue += new InputDataComboBox.InputChangeEvent(CutSpeed_InputTextChangedValue);
                    (utorAntInputs as InputDataComboBox).SelectedIndex = -1;
                    (utorAntInputs as InputDataComboBox).SelectedIndex = 0;
                }
            }

            AddFeedrateTypeEventVal();
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Hooks the feed-type combo box, then switches its index away and back so that
        /// FeedCombo_SelectedItemChanged runs at once; a selection of 1 stays 1, and any other
        /// index ends at 0.
        /// </summary>
        private void AddFeedrateTypeEventVal()
        {
            if (WindowInput.ContainsKey(ToolAddresses.FeedType.ToString()))
            {
                if (WindowInput[ToolAddresses.FeedType.ToString()] is InputDataComboBox)
                {
                    InputDataComboBox feedTyp = WindowInput[ToolAddresses.FeedType.ToString()] as InputDataComboBox;
                    feedTyp.InputChangeValue += new InputDataComboBox.InputChangeEvent(FeedCombo_SelectedItemChanged);
                    //Change Image 
                    if (feedTyp.SelectedIndex == 1)
                    {
                        feedTyp.SelectedIndex = 0;
                        feedTyp.SelectedIndex = 1;
                    }
                    else
                    {
                        feedTyp.SelectedIndex = 1;
                        feedTyp.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the help image of the chosen feed type on the second-region feed field; that field
        /// is indexed directly, so it has to be registered in WindowInput before this handler runs.
        /// </summary>
        private void FeedCombo_SelectedItemChanged(object sender, EventArgs e)
        {
            if (WindowInput.ContainsKey(ToolAddresses.FeedType.ToString()))
            {
                if (WindowInput[ToolAddresses.FeedType.ToString()] is InputDataComboBox)
                {
                    InputDataComboBox feedTyp = WindowInput[ToolAddresses.FeedType.ToString()] as InputDataComboBox;
                    WindowInput[EPartingAddresses.RegionTwoFeed.ToString()].HelpImage = feedTyp.SelectedItem.HelpImg;
                }
            }
        }

        /// <summary>
        /// G96 selects constant surface speed, so the second-region spindle field is relabelled as
        /// a cutting speed and the max-spindle limit is shown; any other word turns the field back
        /// into a spindle speed and hides the limit, and RefreshDrawingInput then redraws with the
        /// changed inputs.
        /// </summary>
        private void CutSpeed_InputTextChangedValue(object sender, EventArgs e)
        {
            if (WindowInput[ToolAddresses.CutSpeed.ToString()].NCWord == "G96")
            {
                WindowInput[EPartingAddresses.RegionTwoSpindle.ToString()].LabelText = lorleToLang.Tool_CuttingSpeed_Modified;
                WindowInput[EPartingAddresses.RegionTwoSpindle.ToString()].HelpTxt = lorleToLang.Tool_CuttingSpeed_ModifiedHelpText;
                WindowInput[EPartingAddresses.RegionTwoMaxSpindle.ToString()].Visible = true;
            }
            else
            {
                WindowInput[EPartingAddresses.RegionTwoSpindle.ToString()].LabelText = lorleToLang.ModifiedSpindle;
                WindowInput[EPartingAddresses.RegionTwoSpindle.ToString()].HelpTxt = lorleToLang.ModifiedSpindleHelpText;
                WindowInput[EPartingAddresses.RegionTwoMaxSpindle.ToString()].Visible = false;
            }

            RefreshDrawingInput(WindowInput);
        }
        #endregion

        public override string GetOperationNCCode()
        {
            string code = "";
            NCCodeRader myReader = new NCCodeRader();
            string ncAddr;
            double val1, val2;
            double chamferVal, chamferFirstAx, chamferSecondAx;
            string sigma;
            double depthVal, peckVal;
            // Read once here, so the on code at the start and the off code at the end come from
            // the same switch state.
            bool WorkpieceCatcher = GetWorPieceCatcherValue();


            if (WorkpieceCatcher)
            {
                code += myParams.WorkpieceCatcherOn + "\r\n";
            }

            // val1 is the approach position clear of the stock: the start value plus twice the
            // clearance, e.g. start 40 with clearance 0.5 gives 41. Every first-axis rapid in this
            // method goes to it, and the working-axis rapid is written before any first-axis move.
            val1 = myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.StartFirstAx.ToString()));
            if (GetNCValue(EPartingAddresses.SafetyMargin.ToString()) != "")
            {
                val1 = val1 + myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.SafetyMargin.ToString())) * 2;
            }

            val2 = myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.StartSecondAx.ToString()));

            //Rückzug
            code += "G0 " + WorkingAxis + myReader.Rounder(val2);
            code += GetY0IfTurnMachWithY() + "\r\n";

            //rapid zur Starposition
            code += "G0 " + FirstAxis + myReader.Rounder(val1) + "\r\n";
            //erster Vorschub
            code += "G1 " + FirstAxis + GetNCValue(EPartingAddresses.StartFirstAx.ToString()) + "\r\n";

            // A chamfer is cut only when the value is non-empty and is not the literal "0"; a
            // value such as "0.0" passes this check, and the chamferVal != 0 test below then keeps
            // the sign step from producing NaN.
            if (GetNCValue(EPartingAddresses.Chamfer.ToString()) != "")
            {
                if (GetNCValue(EPartingAddresses.Chamfer.ToString()) != "0")
                {
                    chamferVal = myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.Chamfer.ToString()));
                    // The chamfer is taken twice on the first axis, while depthVal halves the
                    // distance from the start to the end point (a negative end counts as 0), so
                    // the two are compared in the same units; e.g. start 40, end 0 and chamfer 1
                    // give chamferFirstAx 38 and depthVal 20.
                    chamferFirstAx = (myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.StartFirstAx.ToString())) - Math.Abs(chamferVal) * 2);

                    // The sign of the chamfer sets the direction on the working axis, and the
                    // clearance is added in that same direction; e.g. val2 0, chamfer 1 and
                    // clearance 0.5 give 1.5.
                    chamferSecondAx = val2 + chamferVal;
                    depthVal = ((myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.StartFirstAx.ToString()))) - Math.Max(myReader.ToDoubleFromString(GetNCValue("J")),0)) / 2;
                    // peckVal lies 0.1 beyond chamferFirstAx, so the first plunge reaches slightly
                    // deeper than the point where the diagonal cut ends; in the example it is
                    // 37.9.
                    peckVal = chamferFirstAx - 0.1;
                    if (GetNCValue(EPartingAddresses.SafetyMargin.ToString()) != "" && chamferVal != 0)
                    {
                        chamferSecondAx = chamferSecondAx + myReader.ToDoubleFromString(GetNCValue(EPartingAddresses.SafetyMargin.ToString())) * chamferVal / Math.Abs(chamferVal);
                    }

                    // When the half-distance is smaller than the chamfer, e.g. start 1, end 0 and
                    // chamfer 1 give 0.5 < 1, the user is shown a message and the whole program is
                    // replaced by one error comment, which also drops the catcher-on line.
                    if (GetNCValue(EPartingAddresses.StartFirstAx.ToString()) != "" && depthVal < Math.Abs(chamferVal))
                    {
                        //Fase nicht erzeugt weil Durchmesser zu klein
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.PartingErrorText);
                        code = myG.CommentThis(lorleToLang.Message_Error + " " + lorleToLang.PartingErrorText) + "\r\n";
                        return code;
                    }
                    else
                    {
                        // Plunge, rapid back out to val1, shift to the chamfer start on the
                        // working axis, then cut the diagonal back to val2; the example yields
                        // 37.9, then 41, then 1.5, then 38 together with 0.
                        code += "G1 " + FirstAxis + myReader.Rounder(peckVal) + "\r\n" +
                            "G0 " + FirstAxis + myReader.Rounder(val1) + "\r\n" +
                            "G0 " + WorkingAxis + myReader.Rounder(chamferSecondAx) + "\r\n" +
                            "G1 " + FirstAxis + myReader.Rounder(chamferFirstAx) + " " + WorkingAxis + myReader.Rounder(val2) + "\r\n";
                    }
                }
            }
            //zweiter Bereich vorhanden, wenn Spindeldrehzahl und/oder Vorschub eingetragen waren
            if (GetNCValue("I") != "" && (GetNCValue(EPartingAddresses.RegionTwoSpindle.ToString()) != "" || GetNCValue(EPartingAddresses.RegionTwoFeed.ToString()) != ""))
            {
                ncAddr = "G1 " + FirstAxis + GetNCValue("I") + "\r\n"; //Zweiter Bereich Startposition
                sigma = "G1 " + FirstAxis + GetNCValue("J") + " ";

                if (GetNCValue(EPartingAddresses.RegionTwoSpindle.ToString()) != "")
                {
                    if (GetNCValue(EPartingAddresses.RegionTwoFeed.ToString()) != "")
                    {
                        code += ncAddr;
                        code += sigma + "S" + GetNCValue(EPartingAddresses.RegionTwoSpindle.ToString()) + " F" + GetNCValue(EPartingAddresses.RegionTwoFeed.ToString()) + "\r\n";
                    }
                    else
                    {
                        code += ncAddr;
                        code += sigma + "S" + GetNCValue(EPartingAddresses.RegionTwoSpindle.ToString()) + "\r\n";
                    }
                }
                else
                {
                    if (GetNCValue(EPartingAddresses.RegionTwoFeed.ToString()) != "")
                    {
                        code += ncAddr;
                        code += sigma + "F" + GetNCValue(EPartingAddresses.RegionTwoFeed.ToString()) + "\r\n";
                    }
                }
            }
            else
            {
                code += "G1 " + FirstAxis + GetNCValue("J") + "\r\n";
            }

            // The P value is used only when the retract field exists and carries an NC word; in
            // every other case the value is 0.
            string sigmaBack = "0";
            if (WindowInput.ContainsKey("P"))
            {
                if (GetNCWord("P")!="")
                {
                    sigmaBack = GetNCValue("P");
                }
            }
            //Bereich abspanen, Y-Achse soweit
            code += myReader.CommaToDot("G1 " + WorkingAxis + "I" + sigmaBack + "\r\n");
            //Rückzug zu Startposition
            code += "G0 " + FirstAxis + myReader.Rounder(val1) + "\r\n";
            // The comma-to-dot conversion runs over the whole program at this point; the
            // catcher-off line is appended afterwards and stays exactly as configured.
            code = myReader.CommaToDot(code);

            if (WorkpieceCatcher)
            {
                code += myParams.WorkpieceCatcherOff + "\r\n";
            }

            return code;
        }

        /// <summary>
        /// True only when the catcher switch was added and its NC value is exactly "1".
        /// </summary>
        private bool GetWorPieceCatcherValue()
        {
            bool val = false;
            if (WindowInput.ContainsKey(EPartingAddresses.WorkPieceCatcher.ToString()))
            {
                if (GetNCValue(EPartingAddresses.WorkPieceCatcher.ToString()) == "1")
                {
                    val = true;
                }
            }
            return val;
        }

        #region "Publics"

        public override string SubOperationId { get; set; } = "PartingPanel";
        
        #region Drawing/Tooles
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get
            {
                return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Parting;
            }
        }
        #endregion

        /// <summary>
        /// Each member's name, via ToString(), is the key of its input in both AddControls and
        /// GetOperationNCCode, so renaming a member changes the key on both sides.
        /// </summary>
        public enum EPartingAddresses
        {
            StartFirstAx,
            StartSecondAx,
            RegionTwoFeed,
            RegionTwoSpindle,
            RegionTwoMaxSpindle,
            SafetyMargin,
            Chamfer,
            WorkPieceCatcher,
        }
        #endregion
    }
}
