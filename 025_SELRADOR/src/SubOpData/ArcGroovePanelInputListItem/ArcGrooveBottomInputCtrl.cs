/*
 * Defines the input panels for the three arc-groove sub-operations: bottom finishing, roughing and
 * side finishing. Each panel's AddControls registers the tool inputs, a milling-direction combo
 * and the text boxes it uses, keyed by its eAddresses names. GetOperationNCCode then reads those
 * same keys back from WindowInput to build one space-separated parameter string. In that string, E
 * carries a sign taken from the direction, optional words are skipped when empty, and a closing V
 * word tells the three variants apart (V0 roughing, V1 bottom, V2 side).
 */
using System.Windows.Forms;


using SELRADOR.InputData;
using SELRADOR.Operations;
using SELRADOR.MachinePostProc;

using AlnoTo.Direct.Channel;

namespace SELRADOR.SubOpData.ArcGroovePanelInputListItem
{
    /// <summary>
    /// Bottom-finishing panel. Its controls cover direction, radial depth E, clearance K, side
    /// allowance U and feed override M; it has no axial depth Q and no bottom allowance W.
    /// </summary>
    public class ArcGrooveBottomPanelInput : SubOpDataBase
    {
        #region override

        /// <summary>
        /// This identifier has a setter, so it can be reassigned after construction even though it
        /// starts as "ArcGrooveBottomFinishing".
        /// </summary>
        public override string SubOperationId { get; set; } = "ArcGrooveBottomFinishing";
        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.EndMill; }
        }

        public ArcGrooveBottomPanelInput(SubPanelCtor iSpCTor)
            : base(iSpCTor, false)
        {

        }

        /// <summary>
        /// Controls are added in a fixed order: tool inputs first, then direction, E, K, U and M.
        /// The enable state is applied to them before the base AddControls runs last.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            //Direction
            AddInputControl(new InputDataComboBox(eAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                              new ComboListItemBase(lorleToLang.DownMilling, eAddresses.Down, true, "downmilling", lorleToLang.DownMillingHelpText),
                              new ComboListItemBase(lorleToLang.UpMilling, eAddresses.Up, true, "upmilling", lorleToLang.UpMillingHelpText)));
            //Depth of cut radial
            AddInputControl(new InputDataTextBox(eAddresses.E.ToString(),
                                    lorleToLang.DepthOfCutRadial,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false,
                                    "G435_C",
                                    lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                    InputDataTextBox.eValueType.DoubleGT0,
                                    InputDataTextBox.eMaxValueType.DoubleLT100));

            //Amount of clearance
            AddInputControl(new InputDataTextBox(eAddresses.K.ToString(),
                                    lorleToLang.AmountofClearance,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_M",
                                    lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGT0));
            //Side allowence
            AddInputControl(new InputDataTextBox(eAddresses.U.ToString(),
                                    lorleToLang.Side_Allowance,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_T",
                                    lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGE0));

            //M - percent
            AddInputControl(new InputDataTextBox(eAddresses.M.ToString(),
                                    lorleToLang.FeedOverridePercent,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false,
                                    "lorleTo_LOGO",
                                    lorleToLang.FeedOverridePercentHelpText + "\r\n" + lorleToLang.DefaultValue + " 50%",
                                    InputDataTextBox.eValueType.DoubleGT0,
                                    InputDataTextBox.eMaxValueType.DoubleLT100));

            // Applies iEnabled to the controls added above, before the base class adds its own.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            // The radial depth is parsed from the raw NCValue rather than taken as a ready NC
            // word, because its sign still has to be set from the direction.
            double groovTotalWidth = Reader.ToDoubleFromString(WindowInput[eAddresses.E.ToString()].NCValue);

            string NCCode = "";
            // Up milling negates the value. For example, E entered as 30 with Up selected is
            // written as E-30; with Down selected it stays E30.
            if (GetNCWord(eAddresses.Direction.ToString()) == eAddresses.Up.ToString())
            {
                groovTotalWidth *= -1;
            }

            //Amout of positive clearance distance
            if (WindowInput[eAddresses.K.ToString()].NCWord != "")
            {
                // K, U and M are copied only when their NC word is non-empty, so a blank field
                // leaves no trace in the output.
                NCCode += WindowInput[eAddresses.K.ToString()].NCWord + " ";
            }

            //Side allowance
            if (WindowInput[eAddresses.U.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.U.ToString()].NCWord + " ";
            }

            // Unlike the optional words, E is always written. Example: K2 filled, U and M blank, E
            // 30 with Up selected gives "K2 E-30 V1".
            NCCode += eAddresses.E.ToString() + Reader.CommaToDot(groovTotalWidth) + " ";

            //Feed override

            if (WindowInput[eAddresses.M.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.M.ToString()].NCWord + " ";
            }

            // V1 ends the bottom-finishing string; the roughing panel ends with V0 and the side
            // panel with V2.
            NCCode += "V1";
            return NCCode;
        }

        #endregion override

        /// <summary>
        /// K, U, E and M are both control keys and NC address letters. Direction is the combo key,
        /// and Down and Up are its item values, which GetOperationNCCode compares against as
        /// strings.
        /// </summary>
        public enum eAddresses { K, U, E, M ,Direction, Down, Up };
    }


    /// <summary>
    /// Roughing panel. It has the widest set of inputs: direction, radial depth E, axial depth Q,
    /// clearance K, bottom allowance W, side allowance U and feed override M.
    /// </summary>
    public class ArcGrooveRoughingPanelInput : SubOpDataBase
    {
        #region override

        public override string SubOperationId { get; set; } = "ArcGrooveRoughing";
        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.EndMill; }
        }

        public ArcGrooveRoughingPanelInput(SubPanelCtor iSpCTor)
            : base(iSpCTor, false)
        {

        }

        public override void AddControls(bool iEnabled)
        {
            // The order here (tool, direction, E, Q, K, W, U, M) sets the order controls are added
            // in. GetOperationNCCode writes its words in a different order: K, U, W, E, Q, M.
            AddToolInputControls();

            //Direction
            AddInputControl(new InputDataComboBox(eAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                              new ComboListItemBase(lorleToLang.DownMilling, eAddresses.Down, true, "downmilling", lorleToLang.DownMillingHelpText),
                              new ComboListItemBase(lorleToLang.UpMilling, eAddresses.Up, true, "upmilling", lorleToLang.UpMillingHelpText)));
            //Depth of cut radial
            AddInputControl(new InputDataTextBox(eAddresses.E.ToString(),
                                    lorleToLang.DepthOfCutRadial,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false,
                                    "G435_C",
                                    lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                    InputDataTextBox.eValueType.DoubleGT0,
                                    InputDataTextBox.eMaxValueType.DoubleLT100));

            //Depth of cut
            AddInputControl(new InputDataTextBox(eAddresses.Q.ToString(),
                                    lorleToLang.DepthOfCut,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_J",
                                    lorleToLang.DepthOfCutHelpText,
                                    InputDataTextBox.eValueType.DoubleGT0));


            //Amount of clearance
            AddInputControl(new InputDataTextBox(eAddresses.K.ToString(),
                                    lorleToLang.AmountofClearance,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_M",
                                    lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGT0));
            //Bottom allowence
            AddInputControl(new InputDataTextBox(eAddresses.W.ToString(),
                                    lorleToLang.BottomFinishName,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_H",
                                    lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGE0));
            //Side allowence
            AddInputControl(new InputDataTextBox(eAddresses.U.ToString(),
                                    lorleToLang.Side_Allowance,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_T",
                                    lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGE0));

            //M - percent
            AddInputControl(new InputDataTextBox(eAddresses.M.ToString(),
                                    lorleToLang.FeedOverridePercent,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false,
                                    "lorleTo_LOGO",
                                    lorleToLang.FeedOverridePercentHelpText + "\r\n" + lorleToLang.DefaultValue + " 50%",
                                    InputDataTextBox.eValueType.DoubleGT0,
                                    InputDataTextBox.eMaxValueType.DoubleLT100));

            // Same sequence as the bottom panel: the enable state is applied to this panel's
            // controls first, then the base AddControls is called.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            // E is parsed to a number here so it can be negated for up milling before it is
            // formatted back through Reader.CommaToDot.
            double groovTotalWidth = Reader.ToDoubleFromString(WindowInput[eAddresses.E.ToString()].NCValue);

            string NCCode = "";
            // The direction comparison uses the enum name "Up", so the combo's stored word must
            // match that text for the sign to flip.
            if (GetNCWord(eAddresses.Direction.ToString()) == eAddresses.Up.ToString())
            {
                groovTotalWidth *= -1;
            }

            //Amout of positive clearance distance
            if (WindowInput[eAddresses.K.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.K.ToString()].NCWord + " ";
            }

            //Side allowance
            if (WindowInput[eAddresses.U.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.U.ToString()].NCWord + " ";
            }

            //Bottom allowance
            if (WindowInput[eAddresses.W.ToString()].NCWord != "")
            {
                // The bottom allowance W appears in roughing and side finishing but not in bottom
                // finishing, and here it sits between U and E.
                NCCode += WindowInput[eAddresses.W.ToString()].NCWord + " ";
            }

            NCCode += eAddresses.E.ToString() + Reader.CommaToDot(groovTotalWidth) + " ";

            //Depth of cut
            if (WindowInput[eAddresses.Q.ToString()].NCWord != "")
            {
                // Q comes after E, so a full roughing string reads, for example, "K2 U0 W0 E-30 Q5
                // M50 V0".
                NCCode += WindowInput[eAddresses.Q.ToString()].NCWord + " ";
            }

            //Feed override

            if (WindowInput[eAddresses.M.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.M.ToString()].NCWord + " ";
            }

            // V0 marks this string as roughing.
            NCCode += "V0";
            return NCCode;
        }

        #endregion override

        /// <summary>
        /// The members are the panel's NC addresses in the order K, U, W, E, Q, M, followed by the
        /// combo key Direction and its values Down and Up.
        /// </summary>
        public enum eAddresses { K, U, W, E, Q, M, Direction, Down, Up };
    }

    /// <summary>
    /// Side-finishing panel. It has direction, axial depth Q, clearance K, bottom allowance W and
    /// feed override M, but no radial depth or side allowance control.
    /// </summary>
    public class ArcGrooveSidePanelInput : SubOpDataBase
    {
        #region override

        public override string SubOperationId { get; set; } = "ArcGrooveSideFinishing";
        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.EndMill; }
        }

        public ArcGrooveSidePanelInput(SubPanelCtor iSpCTor)
            : base(iSpCTor, false)
        {

        }

        public override void AddControls(bool iEnabled)
        {
            // No E or U control is registered here, which is why GetOperationNCCode reads neither
            // from WindowInput.
            AddToolInputControls();

            //Direction
            AddInputControl(new InputDataComboBox(eAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Operation,
                              new ComboListItemBase(lorleToLang.DownMilling, eAddresses.Down, true, "downmilling", lorleToLang.DownMillingHelpText),
                              new ComboListItemBase(lorleToLang.UpMilling, eAddresses.Up, true, "upmilling", lorleToLang.UpMillingHelpText)));
            //no Depth of cut radial on panel for side finishing

            //Depth of cut
            AddInputControl(new InputDataTextBox(eAddresses.Q.ToString(),
                                    lorleToLang.DepthOfCut,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_J",
                                    lorleToLang.DepthOfCutHelpText,
                                    InputDataTextBox.eValueType.DoubleGT0));


            //Amount of clearance
            AddInputControl(new InputDataTextBox(eAddresses.K.ToString(),
                                    lorleToLang.AmountofClearance,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_M",
                                    lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGT0));

            //Bottom allowence
            AddInputControl(new InputDataTextBox(eAddresses.W.ToString(),
                                    lorleToLang.BottomFinishName,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false,
                                    "G435_H",
                                    lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,
                                    InputDataTextBox.eValueType.DoubleGE0));

            //no Side allowence on panel for side finishing

            //M - percent
            AddInputControl(new InputDataTextBox(eAddresses.M.ToString(),
                                    lorleToLang.FeedOverridePercent,
                                    InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false,
                                    "lorleTo_LOGO",
                                    lorleToLang.FeedOverridePercentHelpText + "\r\n" + lorleToLang.DefaultValue + " 50%",
                                    InputDataTextBox.eValueType.DoubleGT0,
                                    InputDataTextBox.eMaxValueType.DoubleLT100));

            // The enable state covers only the controls this panel registered, then the base class
            // finishes with its own.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            // With no E input, the radial value starts at 100. After the direction check it is
            // written as E100 for down milling or E-100 for up milling.
            double groovTotalWidth = 100;


            string NCCode = "";
            if (GetNCWord(eAddresses.Direction.ToString()) == eAddresses.Up.ToString())
            {
                groovTotalWidth *= -1;
            }

            //Amout of positive clearance distance
            if (WindowInput[eAddresses.K.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.K.ToString()].NCWord + " ";
            }

            //Bottom allowance
            if (WindowInput[eAddresses.W.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.W.ToString()].NCWord + " ";
            }

            // E is still always written, using the fixed magnitude, so the output keeps the same
            // word order as the other panels minus U.
            NCCode += eAddresses.E.ToString() + Reader.CommaToDot(groovTotalWidth) + " ";

            //Depth of cut
            if (WindowInput[eAddresses.Q.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.Q.ToString()].NCWord + " ";
            }

            //Feed override
            if (WindowInput[eAddresses.M.ToString()].NCWord != "")
            {
                NCCode += WindowInput[eAddresses.M.ToString()].NCWord + " ";
            }

            // V2 marks this string as side finishing. For example, with K2, blank W, Q5, blank M
            // and Down, the result is "K2 E100 Q5 V2".
            NCCode += "V2";
            return NCCode;
        }

        #endregion override

        /// <summary>
        /// Unlike the other two panels, this enum has no U. E stays in it only as the letter for
        /// the fixed radial word.
        /// </summary>
        public enum eAddresses { K, W, E, Q, M, Direction, Down, Up };
    }

}
