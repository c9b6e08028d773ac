/*
 * Builds the input panel for polygon bottom finishing with an end mill as its default tool, and
 * turns its values into NC code. AddControls registers the tool, milling direction, radial step,
 * clearance and allowance inputs, keyed by PolygonRoughingPanelInput address names.
 * GetPolygonCodeBottomFinish reads them back through ComposePolygonPanelDataList and passes them,
 * with the geometry words, to a PolygonCalc created for the BottomFinishing address. The first
 * geometry word chooses between the polygon path and the flat path. GetClearanceVal returns the
 * axial clearance entered on this panel, or its default.
 */
using System.Collections.Generic;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;
using SELRADOR.SubOpData.Patterns;
using static AlnoTo.Direct.Channel.ToolSolid;

namespace SELRADOR.SubOpData.PolygonPanelInputListItem
{
    public class PolygonBottomPanelInput : SubOpDataBase
    {
        public override eToolSolidType DefaultToolType { get { return eToolSolidType.EndMill; } }
        /// <summary>
        /// Order matters here: tool inputs come first, then the panel's own boxes, then the turn
        /// movement controls. SetControlsEnable applies iEnabled to everything added so far, and
        /// only then does base.AddControls run.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // The two direction choices store the NC values W1 (down milling) and W2 (up milling)
            // under the Direction key.
            AddInputControl(new InputDataComboBox(PolygonRoughingPanelInput.eAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                new ComboListItemBase(lorleToLang.DownMilling, @"W1", true, "downmilling", lorleToLang.DownMillingHelpText), new ComboListItemBase(lorleToLang.UpMilling, @"W2", true, "upmilling", lorleToLang.UpMillingHelpText)));
            // The radial step is entered as a percentage of tool diameter. The help text states 99
            // as the maximum, and the value is validated with DoubleGT0 and a DoubleLT100 ceiling.
            AddInputControl(new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.RadDofCut.ToString(), lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"), InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, true, false, false, "HelicalStep_C", lorleToLang.DepthOfCutRadialHelpText + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent, InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));
            AddInputControl(new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString(), lorleToLang.AbandonRadius, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "HelicalStep_K", lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm, InputDataTextBox.eValueType.DoubleGT0));
            // GetClearanceVal reads this same key and falls back to the 2 mm stated in the help
            // text when the box is empty.
            AddInputControl(new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.AxClearance.ToString(), lorleToLang.AmountofClearance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "HelicalStep_M", lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm, InputDataTextBox.eValueType.DoubleGE0));
            AddInputControl(new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString(), lorleToLang.Radial + " " + lorleToLang.AmountofClearance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "RadialClearance", lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm, InputDataTextBox.eValueType.DoubleGE0));
            AddInputControl(new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.SideAllow.ToString(), lorleToLang.Side_Allowance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, false, false, false, false, "G424_T", lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm, InputDataTextBox.eValueType.DoubleGE0));

            AddTurnMovementControls();
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        public override string SubOperationId
        { get; set; }
        = "PolygonBottomFinishing";

        public PolygonBottomPanelInput(SubPanelCtor iSpCTor) : base(iSpCTor, false) { }

        public string GetPolygonCodeBottomFinish(List<CNCWord> geomDataList, PatternPositions patternpos, SortedList<string, Axis> AxList)
        {
            string code = "";
            var bottomPanelDataList = ComposePolygonPanelDataList();
            PolygonCalc polygonCalc = new PolygonCalc(PolygonOperation.eAddresses.BottomFinishing.ToString(), AxS);

            ListClone LC = new ListClone();
            List<CNCWord> clonedGeomDataList = LC.GetListClone(geomDataList);
            // Only the first B word in the cloned list is set to 0, because the loop stops after
            // it. A list with no B word is passed on unchanged.
            foreach (var CNCWord in clonedGeomDataList)
            {
                if (CNCWord.Address == "B")
                {
                    CNCWord.Value = "0";
                    break;
                }
            }
            // geomDataList must hold at least one word, since index 0 is read. Its first address
            // selects the branch, and an address that is neither Polygon nor Flat yields an empty
            // string.
            if (geomDataList[0].Address == PolygonOperation.eAddresses.Polygon.ToString())
            {
                string MyErr = "";
                // The polygon path receives the list with B set to 0. Any error text written into
                // MyErr is forwarded through SendErrMsg.
                code += polygonCalc.GetPolygonRoughCode(clonedGeomDataList, bottomPanelDataList, patternpos, AxList, true, true, ref MyErr);
                SendErrMsg(MyErr);
            }
            else if (geomDataList[0].Address == PolygonOperation.eAddresses.Flat.ToString())
            {
                // The flat path uses geomDataList as passed, not the list whose B word was zeroed.
                code += polygonCalc.GetFlatCode(geomDataList, bottomPanelDataList, patternpos, AxS);
            }
            return code;
        }

        /// <summary>
        /// Returns 2 when the AxClearance box is empty; otherwise it parses the entry, so an entry
        /// of 3.5 returns 3.5.
        /// </summary>
        public double GetClearanceVal() {
            double clearance = 2;
            if (GetNCValue(PolygonRoughingPanelInput.eAddresses.AxClearance.ToString()) != "")
            {
                clearance = Reader.ToDoubleFromString(GetNCValue(PolygonRoughingPanelInput.eAddresses.AxClearance.ToString()));
            }
            return clearance;
        }
    }
}
