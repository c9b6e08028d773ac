/*
 * Provides the input panel and code generation for finishing the sides of a polygon with an end
 * mill. Its controls are a subset of the roughing panel's: direction, axial depth of cut, abandon
 * radius and the two clearances, without radial step or allowances. They are keyed by
 * PolygonRoughingPanelInput.eAddresses, so both panels share one set of address names.
 * GetPolygonCodeSideFinish composes the panel values and lets PolygonCalc, tagged for side
 * finishing, emit code for a polygon or a flat. GetDofCut and GetClearanceVal read single values
 * with defaults of 0 and 2.
 */
using TelmeDor;
using AlnoTo.Direct.Channel;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;
using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.SubOpData.Patterns;

namespace SELRADOR.SubOpData.PolygonPanelInputListItem
{
    public class PolygonSidePanelInput : SubOpDataBase
    {
        /// <summary>
        /// Side finishing defaults to an end mill tool.
        /// </summary>
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }


        public override void AddControls(bool iEnabled)
        {
            // Tool inputs come first, so they appear before the operation inputs.
            AddToolInputControls();

            // Same items as the roughing panel: down milling maps to W1 and up milling to W2.
            InputDataComboBox PolyDirectionCombo = new InputDataComboBox(PolygonRoughingPanelInput.eAddresses.Direction.ToString(),
                                lorleToLang.MillingDirection,
                                InputDataBase.eLinkType.NCDirectAddress,
                                InputDataBase.eTagType.Operation,
                                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.DownMilling, "W" + 1.ToString(), true, "downmilling", lorleToLang.DownMillingHelpText), new ComboListItemBase(lorleToLang.UpMilling, "W" + 2.ToString(), true, "upmilling", lorleToLang.UpMillingHelpText) });
            AddInputControl(PolyDirectionCombo);

            // Axial step must be above 0. Unlike roughing, the help text gives no default.
            InputDataTextBox DofCutAxialTB = new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.AxDofCut.ToString(),
                                                    lorleToLang.DepthOfCut,
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, false, false, false,
                                                    "G435_J",
                                                    lorleToLang.DepthOfCutHelpText,
                                                    InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(DofCutAxialTB);

            // Must be above 0; the help text states a default of 1 mm.
            InputDataTextBox AbandonRadiusTB = new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString(),
                                              lorleToLang.AbandonRadius,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "HelicalStep_K",
                                              lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(AbandonRadiusTB);

            // Axial clearance, read back by GetClearanceVal, with a stated default of 2 mm.
            InputDataTextBox AxialClearanceTB = new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.AxClearance.ToString(),
                                              lorleToLang.AmountofClearance,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "HelicalStep_M",
                                              lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(AxialClearanceTB);

            // Radial clearance is not negative, with a stated default of 2 mm.
            InputDataTextBox RadialClearanceTB = new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString(),
                                              lorleToLang.Radial + " " + lorleToLang.AmountofClearance,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "RadialClearance",
                                              lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(RadialClearanceTB);

            // Turn-movement controls follow the operation inputs, as in the roughing panel.
            AddTurnMovementControls();

            // Enabling is applied to the panel's own controls before the base class adds its
            // controls.
            SetControlsEnable(iEnabled);

            base.AddControls(iEnabled);
        }

        public override string SubOperationId { get; set; } = "PolygonSideFinishing";

        public PolygonSidePanelInput(SubPanelCtor iSpCTor)
            : base(iSpCTor, false)
        {
        }

        /// <summary>
        /// The calculation
        /// </summary>
        /// <param name="geomDataList"></param>
        /// <param name="patternpos"></param>
        /// <returns></returns>
        public string GetPolygonCodeSideFinish(List<CNCWord> geomDataList, PatternPositions patternpos, SortedList<string, Axis> AxList, bool isFirstDofCut, bool isLastDofCut)
        {
            // Stays empty when the first geometry word is neither Polygon nor Flat.
            string code = "";

            // Without radial step or allowance inputs, those keys come only from whatever
            // ComposePolygonPanelDataList supplies.
            SortedList<string, double> PolygonSidePanelDataList = ComposePolygonPanelDataList();

            // The SideFinishing id makes the shared calculator produce the side pass rather than
            // roughing.
            PolygonCalc myPolygonCalc = new PolygonCalc(PolygonOperation.eAddresses.SideFinishing.ToString(), AxS);

            // The geometry list must hold at least one word, or this index throws.
            if (geomDataList[0].Address == PolygonOperation.eAddresses.Polygon.ToString())
            {
                string errMsg = "";

                // Uses the same polygon routine as roughing, with this panel's data list and the
                // forwarded first and last depth-of-cut flags.
                code += myPolygonCalc.GetPolygonRoughCode(geomDataList, PolygonSidePanelDataList, patternpos, AxList, isFirstDofCut, isLastDofCut, ref errMsg);
                SendErrMsg(errMsg);
            }
            else if (geomDataList[0].Address == PolygonOperation.eAddresses.Flat.ToString())
            {
                // Flat geometry goes through GetFlatCode with the inherited axis set AxS.
                code += myPolygonCalc.GetFlatCode(geomDataList, PolygonSidePanelDataList, patternpos, AxS);
            }
            return code;
        }

        /// <summary>
        /// Returns the axial depth of cut, or 0 when the field is empty; e.g. "0.5" gives 0.5.
        /// </summary>
        public double GetDofCut()
        {
            double DofCut = 0;
            if (GetNCValue(PolygonRoughingPanelInput.eAddresses.AxDofCut.ToString()) != "")
            {
                DofCut = Reader.ToDoubleFromString(GetNCValue(PolygonRoughingPanelInput.eAddresses.AxDofCut.ToString()));
            }
            return DofCut;
        }

        public double GetClearanceVal()
        {
            double Clearance = 2d;
            if (GetNCValue(PolygonRoughingPanelInput.eAddresses.AxClearance.ToString()) != "")
            {
                Clearance = Reader.ToDoubleFromString(GetNCValue(PolygonRoughingPanelInput.eAddresses.AxClearance.ToString()));
            }
            return Clearance;
        }

    }
}
