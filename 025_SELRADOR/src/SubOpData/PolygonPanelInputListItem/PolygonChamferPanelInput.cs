/*
 * Adapts contour chamfering to polygon geometry, allowing chamfering on the outside of a closed
 * shape only. The inherited chamfer controls are extended with a radial clearance box and the
 * turn-movement controls. GetPolygonCodeChamfer copies the geometry words, builds a numeric data
 * list, and lets PolygonCalc produce code for either a polygon or a flat, depending on the first
 * word's address. Approach and abandon moves are passed through unchanged, and GetClearanceVal
 * reads the clearance with a default of 2.
 */
using SELRADOR.MachinePostProc;
using SELRADOR.Operations;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.Forms;
using SELRADOR.SubOpData.Patterns;

namespace SELRADOR.SubOpData.PolygonPanelInputListItem
{
    public class PolygonChamferPanelInput : ContourChamferPanelInput
    {
        public override string SubOperationId { get; set; } = "PolygonChamfering";

        /// <summary>
        /// The chamfer position is fixed to the outside of a closed contour.
        /// </summary>
        public PolygonChamferPanelInput(SubPanelCtor iSpCTor) : base(iSpCTor, ContourFinishingPanelBase.EChamFPos.OutSideClosed)
        {
            OnlyOutsideEnabled = true;// user can not go inside and chamfering 
        }

        public override void AddControls(bool iEnabled)
        {
            base.AddControls(iEnabled);

            // Added after the base controls. The entry is not negative (DoubleGE0), and its help
            // text states a default of 2 mm.
            AddInputControl(new InputDataTextBox(PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString(),
                                              lorleToLang.Radial + " " + lorleToLang.AmountofClearance,
                                              InputDataBase.eLinkType.NCDirectAddress,
                                              InputDataBase.eTagType.Operation,
                                              false, false, false, false, false, "RadialClearance",
                                              lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + SubOpDataBase.Unit.mm,
                                              InputDataTextBox.eValueType.DoubleGE0));

            AddTurnMovementControls();
        }


        public string GetPolygonCodeChamfer(List<CNCWord> geomDataList, PatternPositions patternpos, SortedList<string, Axis> AxList)
        {
            string ChamferNCCode = "";

            SortedList<string, double> ChamferPanelDataList = ComposePanelDataList();

            // The calculator is tagged with the Chamfering operation id and the inherited axis set
            // AxS.
            PolygonCalc myPolygonCalc = new PolygonCalc(PolygonOperation.eAddresses.Chamfering.ToString(), AxS);

            ListClone NCWords = new ListClone();// cloned inputlist for calculation
            List<CNCWord> geomDataCloneList = NCWords.GetListClone(geomDataList);

            // An empty geometry list makes this index throw. Any first address other than Polygon
            // or Flat yields an empty string.
            if (geomDataCloneList[0].Address == PolygonOperation.eAddresses.Polygon.ToString())
            {
                string errMsg = "";
                // Called as both first and last depth of cut. Islands and planes are filled
                // through the inherited ref fields, and the text appended afterwards is read back
                // with GetOperationNCCode.
                myPolygonCalc.GetPolygonRoughCode(geomDataCloneList, ChamferPanelDataList, patternpos, AxList, true, true, ref convertedIslandNCCodeList, ref planes, ref errMsg);
                SendErrMsg(errMsg);

                ChamferNCCode += GetOperationNCCode();
            }
            else if (geomDataCloneList[0].Address == PolygonOperation.eAddresses.Flat.ToString())
            {
                ChamferNCCode += myPolygonCalc.GetFlatCode(geomDataCloneList, ChamferPanelDataList, patternpos, AxS);
            }

            return ChamferNCCode;
        }

        /// <summary>
        /// Collects the chamfer values PolygonCalc needs under their address names. Each entry is
        /// read through GetNCValueAndAddToList with the given fallback value.
        /// </summary>
        private SortedList<string, double> ComposePanelDataList()
        {
            SortedList<string, double> DataList = new SortedList<string, double>();

            GetNCValueAndAddToList(ref DataList, "I", 0d);//not in the list
            GetNCValueAndAddToList(ref DataList, ToolAddresses.Diameter.ToString(), 0d);//not in the list
            GetNCValueAndAddToList(ref DataList, ToolAddresses.Angle.ToString(), 90d);//not in the list
            GetNCValueAndAddToList(ref DataList, ContourChamferPanelInput.EChamFErAddresses.ToolWPoint.ToString(), 0d);// not in the list

            GetNCValueAndAddToList(ref DataList, ContourFinishingPanelBase.EAddresses.Clearance.ToString(), 2d);//not in the list

            GetNCValueAndAddToList(ref DataList, ToolAddresses.SmallDiam.ToString(), 0d);//not in the list

            // needed for the chamfer in polygon operation
            GetNCValueAndAddToList(ref DataList, PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString(), 2d);//from the form

            // Keys added below use SortedList.Add, which throws on a key already present, so none
            // of them may be added earlier in this method.
            AddNecessaryElements(ref DataList);

            double direction = 0d;
            // Spindle rotation becomes 1 for "M3" and 0 for any other text, including an empty
            // one.
            if (GetNCValue(ToolAddresses.Rotation.ToString()) == "M3") direction = 1d;
            DataList.Add(ToolAddresses.Rotation.ToString(), direction);

            double wdirection = 0d;
            // The milling direction is read under the contour Direction address but stored under
            // the polygon Direction key: 1 for down milling, 0 otherwise.
            if (GetNCValue(ContourFinishingPanelBase.EAddresses.Direction.ToString()) == lorleToLang.DownMilling) wdirection = 1d;
            DataList.Add(PolygonRoughingPanelInput.eAddresses.Direction.ToString(), wdirection);

            return DataList;
        }

        /// <summary>
        /// add necessary elements not from the form
        /// </summary>
        /// <param name="dataList"></param>
        private void AddNecessaryElements(ref SortedList<string, double> dataList)
        {
            // Radial step, side allowance and abandon radius are forced to 0, because chamfering
            // has no such inputs.
            dataList.Add(PolygonRoughingPanelInput.eAddresses.RadDofCut.ToString(), 0d);
            dataList.Add(PolygonRoughingPanelInput.eAddresses.SideAllow.ToString(), 0d);
            dataList.Add(PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString(), 0d);
        }

        /// <summary>
        /// Returns the code unchanged, so no approach or abandon moves are added for polygon
        /// chamfering.
        /// </summary>
        protected override string GetApproachAbandonCode(string code, double firstAxCoord, double secondAxCoord, double workingAxCoord, bool isApproach)
        {
            return code;
        }

        public double GetClearanceVal()
        {
            double Clearance = 2d;
            if (GetNCValue(ContourFinishingPanelBase.EAddresses.Clearance.ToString()) != "")
            {
                Clearance = Reader.ToDoubleFromString(GetNCValue(ContourFinishingPanelBase.EAddresses.Clearance.ToString()));
            }
            return Clearance;
        }
    }
}
