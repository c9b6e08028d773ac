/*
 * Builds the input panel for a pocket chamfering sub-operation and converts between its fields and
 * NC words in both directions. AddControls registers tool inputs and then chamfer, angle, depth,
 * approach, clearance, small-diameter and feed fields. GetOperationNCCode writes the operation
 * words itself from the registered inputs instead of calling the base implementation.
 * DecodeOperationCode maps the angle word back when code is read in. The angle field is stored
 * under the tool-address name Angle but written as letter J. The two conversion methods must
 * therefore stay in step.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using AlnoTo.Direct.Channel;


namespace SELRADOR.SubOpData.PocketPanelInputListItem
{
    // Class: Pocket chamfer -------------------------------------------------------------------------------
    public class PocketChamferPanelInput : SubOpDataBase
    {
        /// <summary>
        /// A settable property with an initial value; other code can change the id after
        /// construction.
        /// </summary>
        public override string SubOperationId { get; set; } = "Chamfering";
        /// <summary>
        /// The only panel of these six whose default tool is a taper mill rather than an end mill.
        /// </summary>
        public override ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.TaperMill; } }
        public override MainCtrls.SubPanelNCCode.TechnologyType TechNologyType { get { return MainCtrls.SubPanelNCCode.TechnologyType.Finish; } }

        public PocketChamferPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }

        public override void AddControls(bool iEnabled)
        {
            // Tool inputs come first, so they precede the chamfer fields in the input order.
            AddToolInputControls();
            
            // Same mapping as the other pocket panels: down milling writes "W2", up milling "W1".
            AddInputControl(new InputDataComboBox("Direction",
                                                        lorleToLang.MillingDirection,
                                                        InputDataBase.eLinkType.NCDirectAddress,
                                                        InputDataBase.eTagType.Operation,
                                                        new ComboListItemBase[] {   new ComboListItemBase (lorleToLang.DownMilling, "W2", true, "downmilling", lorleToLang.DownMillingHelpText),
                                                                                   new ComboListItemBase (lorleToLang.UpMilling, "W1", true, "upmilling", lorleToLang.UpMillingHelpText)}));
            // I, the chamfer amount, is one of the three fields here built with the third flag set
            // and no default in its help text.
            AddInputControl(new InputDataTextBox("I",
														lorleToLang.ChamferAmount,
                                                        InputDataBase.eLinkType.NCDirectAddress,
                                                        InputDataBase.eTagType.Operation,
                                                        false, false, true, false, false, 
                                                        "G438_I",
                                                        lorleToLang.ChamferAmountHelpText,
                                                        InputDataTextBox.eValueType.DoubleGT0));
            // This field's address is ToolAddresses.Angle as text, not a letter. For that reason
            // GetOperationNCCode writes it as J, and DecodeOperationCode renames J back to this
            // address.
            AddInputControl(new InputDataTextBox(ToolAddresses.Angle.ToString(),
                                                    lorleToLang.Tool_Angle + " " + myG.BracketThis("°"),
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, true, false, false, 
                                                    "G438_J",
                                                    lorleToLang.Tool_AngleHelpText,
                                                    InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("H",
														lorleToLang.Tool_OutOfDepth,
                                                        InputDataBase.eLinkType.NCDirectAddress,
                                                        InputDataBase.eTagType.Operation,
                                                        false, false, true, false, false, 
                                                        "G438_H",
                                                        lorleToLang.Tool_OutOfDepthHelpText,
                                                        InputDataTextBox.eValueType.DoubleGT0));
            // K shares the key "G430_K" with the other pocket panels but is labelled as an
            // approach radius here. Its help text gives 1 mm as the default.
            AddInputControl(new InputDataTextBox("K",
															lorleToLang.ApproachRadius,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G430_K",
                                                            lorleToLang.ApproachRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // Clearance is keyed "G438_M". The help text gives 2 mm as the default.
            AddInputControl(new InputDataTextBox("M",
															lorleToLang.AmountofClearance,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G438_M",
                                                            lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                                                            InputDataTextBox.eValueType.DoubleGT0));
            // T holds the tool's small diameter in this panel, unlike the side allowance it holds
            // in the bottom and roughing panels. Zero is accepted through the GE0 value type.
            AddInputControl(new InputDataTextBox("T",
															lorleToLang.Tool_SmallDiameter,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false, 
                                                            "G438_T",
                                                            lorleToLang.Tool_SmallDiameterHelpText,
                                                            InputDataTextBox.eValueType.DoubleGE0));
            // Axis feed, labelled with the current WorkingAxis. The help text names the tool feed
            // as the default.
            AddInputControl(new InputDataTextBox("E", 
															WorkingAxis + " " + lorleToLang.Tool_Feed,
                                                            InputDataBase.eLinkType.NCDirectAddress,
                                                            InputDataBase.eTagType.Operation,
                                                            false, false, false, false, false,
                                                            "G438_E",
                                                            lorleToLang.ZFeedHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                                                            InputDataTextBox.eValueType.DoubleGT0));

            // Applied once all fields are registered, so every one of them gets the same enabled
            // state.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string GetOperationNCCode()
        {
            string addInput = "";
            // Walks every registered input rather than a fixed list. The order of words in the
            // line therefore follows the order in which WindowInput yields its values.
            foreach (InputDataBase inp in WindowInput.Values)
            {
                // Skips non-operation inputs such as the tool fields, any empty value, and inputs
                // linked as NCNOTDirectAddress. A blank optional field therefore leaves no word in
                // the line.
                if (inp.TagType == InputDataBase.eTagType.Operation && inp.NCValue != "" && inp.LinkType != InputDataBase.eLinkType.NCNOTDirectAddress)
                {
                    // The angle input is written as "J" followed by its value; for example, an
                    // angle value of 45 gives "J45 ". Every other input contributes its own
                    // NCWord. Each word is followed by a space, so the line ends with a trailing
                    // space.
                    if (inp.Address == ToolAddresses.Angle.ToString())
                    { addInput += "J" + inp.NCValue + " "; }
                    else
                    { addInput += inp.NCWord + " "; }
                }
            }

            // No feed or T default is appended here, unlike the bottom, roughing and side panels.
            // The line holds only the command name and the collected words.
            string ret = myG.Pocket_Chamfer.NewName + " " + addInput;

            return ret;
        }

        public override void DecodeOperationCode(ref List<CNCWord> nCCode)
        {
            // Changes the parsed words in place through the shared list. Only the Address of words
            // whose address is exactly "J" is touched.
            for (int i = 0; i < nCCode.Count; i++)
            {
                // Renames J to the Angle address so a read-back value lands in the angle field.
                // GetOperationNCCode writes that field as J, which makes the two methods a round
                // trip.
                if (nCCode[i].Address == "J")
                { nCCode[i].Address = ToolAddresses.Angle.ToString(); }
            }
        }
    }
}
