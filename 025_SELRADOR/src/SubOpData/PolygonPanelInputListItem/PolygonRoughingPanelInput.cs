/*
 * Provides the input panel and code generation for roughing a polygon with an end mill.
 * AddControls builds the tool controls, the milling direction, the radial and axial depths of cut,
 * the abandon radius, the clearances and the allowances, all keyed by eAddresses. These keys are
 * reused by the side-finishing and chamfer panels. GetPolygonCodeRough composes the panel values
 * into a data list and has PolygonCalc emit code for a polygon or a flat, chosen by the first
 * geometry word. GetDofCutAndAllowance and GetClearanceVal read single values with fixed defaults,
 * for callers that plan the depth passes.
 */
using SELRADOR.InputData;
using SELRADOR.Operations;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo.Direct.Channel;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.Patterns;

namespace SELRADOR.SubOpData.PolygonPanelInputListItem
{
    public class PolygonRoughingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Address names used both as input control ids and as keys of the data list given to
        /// PolygonCalc.
        /// </summary>
        public enum eAddresses
        {
            RadialClearance,
            Direction,
            RadDofCut,
            AxDofCut,
            AbandonRadius,
            AxClearance,
            BottomAllow,
            SideAllow,
        }

        /// <summary>
        /// Roughing defaults to an end mill tool.
        /// </summary>
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType { get { return ToolSolid.eToolSolidType.EndMill; } }
        public override string SubOperationId { get; set; } = "PolygonRoughing";
        public PolygonRoughingPanelInput(SubPanelCtor iSpCTor)
            : base(iSpCTor, false)
        {

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iEnabled"></param>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // Down milling maps to W1 and up milling to W2. The combo's item list fixes these NC
            // values.
            InputDataComboBox PolyDirectionCombo = new InputDataComboBox(eAddresses.Direction.ToString(),
                                lorleToLang.MillingDirection,
                                InputDataBase.eLinkType.NCDirectAddress,
                                InputDataBase.eTagType.Operation,
                                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.DownMilling, "W" + 1.ToString(), true, "downmilling", lorleToLang.DownMillingHelpText), new ComboListItemBase(lorleToLang.UpMilling, "W" + 2.ToString(), true, "upmilling", lorleToLang.UpMillingHelpText) });
            AddInputControl(PolyDirectionCombo);

            // Radial step as a percentage of the tool diameter. It must be above 0 and below 100,
            // and the help text states 99 as the maximum.
            InputDataTextBox DofCutRadialTB = new InputDataTextBox(eAddresses.RadDofCut.ToString(),
                                              lorleToLang.DepthOfCutRadial + " " + MachinePostProc.myG.BracketThis("%"),
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, true, false, false,
                                              "HelicalStep_C",
                                              lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                                              InputDataTextBox.eValueType.DoubleGT0,
                                              InputDataTextBox.eMaxValueType.DoubleLT100);
            AddInputControl(DofCutRadialTB);

            // Axial step must be above 0. Its help text says that by default the depth is taken in
            // one cut.
            InputDataTextBox DofCutAxialTB = new InputDataTextBox(eAddresses.AxDofCut.ToString(),
                                                    lorleToLang.DepthOfCut,
                                                    InputDataBase.eLinkType.NCDirectAddress,
                                                    InputDataBase.eTagType.Operation,
                                                    false, false, false, false, false,
                                                    "G435_J",
                                                    lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.DefaultValueOneCut,
                                                    InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(DofCutAxialTB);

            // Must be above 0; the help text states a default of 1 mm.
            InputDataTextBox AbandonRadiusTB = new InputDataTextBox(eAddresses.AbandonRadius.ToString(),
                                              lorleToLang.AbandonRadius,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "HelicalStep_K",
                                              lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(AbandonRadiusTB);

            // Axial clearance, read back by GetClearanceVal. It is not negative, and the help text
            // states a default of 2 mm.
            InputDataTextBox AxialClearanceTB = new InputDataTextBox(eAddresses.AxClearance.ToString(),
                                              lorleToLang.AmountofClearance,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "HelicalStep_M",
                                              lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(AxialClearanceTB);

            // Radial clearance is under the same address name that the chamfer panel uses and that
            // its data list reads.
            InputDataTextBox RadialClearanceTB = new InputDataTextBox(eAddresses.RadialClearance.ToString(),
                                              lorleToLang.Radial + " " + lorleToLang.AmountofClearance,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "RadialClearance",
                                              lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(RadialClearanceTB);

            // Bottom allowance, read back by GetDofCutAndAllowance. It is not negative, with a
            // stated default of 0 mm.
            InputDataTextBox BottomAllowTB = new InputDataTextBox(eAddresses.BottomAllow.ToString(),
                                              lorleToLang.BottomFinishName,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false,
                                              "G424_H",
                                              lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(BottomAllowTB);

            // Side allowance, not negative, with a stated default of 0 mm.
            InputDataTextBox SideAllowTB = new InputDataTextBox(eAddresses.SideAllow.ToString(),
                                                                 lorleToLang.Side_Allowance,
                                                                 InputDataBase.eLinkType.NCDirectAddress,
                                                                 InputDataBase.eTagType.Operation,
                                                                 false, false, false, false, false,
                                                                 "G424_T",
                                                                 lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm,
                                                                 InputDataTextBox.eValueType.DoubleGE0);
            AddInputControl(SideAllowTB);

            AddTurnMovementControls();

            // Enable state is applied after every own control exists and before the base class
            // adds its controls.
            SetControlsEnable(iEnabled);

            // The base controls are added last, after the panel's own inputs.
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// The calculation
        /// </summary>
        /// <param name="geomDataList"></param>
        /// <param name="patternpos"></param>
        /// <returns></returns>
        public string GetPolygonCodeRough(List<CNCWord> geomDataList, PatternPositions patternpos, SortedList<string, Axis> AxList, bool isFirstDofCut, bool isLastDofCut)
        {
            // Built from the inherited ComposePolygonPanelDataList over the current panel values.
            SortedList<string, double> PolygonRoughingPanelDataList = ComposePolygonPanelDataList();

            // for the side roughing
            string code = "";

            // The calculator is tagged with the Roughing operation id and the inherited axis set
            // AxS.
            PolygonCalc myPolygonCalc = new PolygonCalc(PolygonOperation.eAddresses.Roughing.ToString(), AxS);

            // The geometry list is passed on as given and must not be empty. A first address other
            // than Polygon or Flat returns an empty string.
            if (geomDataList[0].Address == PolygonOperation.eAddresses.Polygon.ToString())
            {
                string errMsg = "";


                // The first and last depth-of-cut flags are forwarded so the calculation can tell
                // the depth passes apart. Any error text is sent on by SendErrMsg.
                code = myPolygonCalc.GetPolygonRoughCode(geomDataList, PolygonRoughingPanelDataList, patternpos, AxList, isFirstDofCut, isLastDofCut, ref errMsg);
                SendErrMsg(errMsg);
            }
            else if (geomDataList[0].Address == PolygonOperation.eAddresses.Flat.ToString())
            {
                code += myPolygonCalc.GetFlatCode(geomDataList, PolygonRoughingPanelDataList, patternpos, AxS);
            }
            return code;
        }

        /// <summary>
        /// Returns the axial depth of cut and sets the bottom allowance through the ref parameter.
        /// An empty field gives 0 for either; e.g. AxDofCut "1.5" with an empty BottomAllow returns
        /// 1.5 and sets allowance to 0.
        /// </summary>
        public double GetDofCutAndAllowance(ref double allowance)
        {
            double DofCut = 0;
            if (GetNCValue(eAddresses.AxDofCut.ToString()) != "")
            {
                DofCut = Reader.ToDoubleFromString(GetNCValue(eAddresses.AxDofCut.ToString()));
            }

            // The allowance is reset before the read, so a caller's earlier value never leaks
            // through.
            allowance = 0;
            if (GetNCValue(PolygonRoughingPanelInput.eAddresses.BottomAllow.ToString()) != "")
            {
                allowance = Reader.ToDoubleFromString(GetNCValue(PolygonRoughingPanelInput.eAddresses.BottomAllow.ToString()));
            }

            return DofCut;
        }

        public double GetClearanceVal()
        {
            // The axial clearance defaults to 2 when its field is empty; otherwise the field text
            // is parsed.
            double Clearance = 2d;
            if (GetNCValue(eAddresses.AxClearance.ToString()) != "")
            {
                Clearance = Reader.ToDoubleFromString(GetNCValue(eAddresses.AxClearance.ToString()));
            }
            return Clearance;
        }
    }
}
