/*
 * Builds the side finishing pass of a corner milling operation with an end mill. AddControls
 * registers direction, axial depth of cut, clearance and a bottom allowance that defaults to 0,
 * with no side allowance input. GetCornerOperationNCCode reads those values, takes the radial step
 * if one is set, and checks C and T corners before calling the finish routine of the one, two or
 * three side helper. GetOperationNCCode builds a depth list from the work plane, bottom point and
 * depth of cut, and ends each depth with a rapid retract to clearance.
 */
using System;
using System.Collections.Generic;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    /// <summary>
    /// Finish counterpart of the rough corner panel: it has the same direction, depth, clearance
    /// and bottom allowance inputs, but no side allowance and no radial step of its own.
    /// </summary>
    public class CornerMillingSidePanelInput : OpenGeomMillingPanelInputBase
    {
        public enum EAddresses
        {
            clearance,
            workPlane,
            bottomPoint,
            startFirstAx,
            startSecondAx,
            endFirstAx,
            endSecondAx,
            DepthOfCutRadial,
            offSet,//Side allowance
            Radius,
            depthOfCut,
            Direction,
            Bottom_Allowance,
            DOWN,
            UP
        }

        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get { return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.EndMill; }
        }

        /// <summary>
        /// Identifier of this sub-operation; it differs from the rough and chamfer panels.
        /// </summary>
        public override string SubOperationId { get; set; } = "CornerMillingSidePanelInput";


        public CornerMillingSidePanelInput(SubPanelCtor iSpCTor) : base(iSpCTor)
        {
        }

        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // The chosen item's NCWord is what GetCornerOperationNCCode passes on as direction.
            InputData.InputDataComboBox dirControl = new InputData.InputDataComboBox(EAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                new InputData.ComboListItemBase(lorleToLang.DownMilling, EAddresses.DOWN.ToString(), true, "downmilling", lorleToLang.DownMillingHelpText),
                new InputData.ComboListItemBase(lorleToLang.UpMilling, EAddresses.UP.ToString(), true, "upmilling", lorleToLang.UpMillingHelpText));
            AddInputControl(dirControl);

            //Depth of cut
            var depthOfCutControl = new InputData.InputDataTextBox(EAddresses.depthOfCut.ToString(), lorleToLang.DepthOfCut,
                    InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                    false, false, true, false, false, "G435_J",
                    lorleToLang.DepthOfCutHelpText, SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(depthOfCutControl);
            //Clearance
            var clearanceControl = new InputData.InputDataTextBox(EAddresses.clearance.ToString(), lorleToLang.AmountofClearance,
                   InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation, false, false,
                   true, false, false, "G435_M", lorleToLang.AmountofClearanceHelpText);
            AddInputControl(clearanceControl);

            //Bottom Allowance
            var bottomAllowanceControl = new InputData.InputDataTextBox(EAddresses.Bottom_Allowance.ToString(), lorleToLang.BottomFinishName,
                   InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                   false, false, true, false, false, "G435_H",
                   lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + SubOpDataBase.Unit.mm, InputData.InputDataTextBox.eValueType.DoubleGE0);
            // Preset to "0" so an untouched bottom allowance parses as none.
            bottomAllowanceControl.NCValue = "0";
            AddInputControl(bottomAllowanceControl);

            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }


        /// <summary>
        /// Produces per-depth NC text; each depth ends with a G0 move on the working axis to the
        /// clearance value.
        /// </summary>
        public override string GetOperationNCCode()
        {
            List<SortedList<string, double>> geometries = new List<SortedList<string, double>>();

            double toolRadius = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.ToolAddresses.Diameter.ToString()].NCValue) / 2.0f;
            bool CCW = GetNCRotation() == "M3" ? false : true;
            // Reader.CutDepthList turns the work plane, bottom point and step values into the list
            // of depth strings that drives the outer loop.
            List<string> depths = Reader.CutDepthList(WindowInput[EAddresses.workPlane.ToString()].NCValue,
                WindowInput[EAddresses.bottomPoint.ToString()].NCValue, WindowInput[EAddresses.depthOfCut.ToString()].NCValue);


            string code = "";
            foreach (var depth in depths)
            {
                for (int i = 0; i < geometries.Count; i++)
                {
                    var pointAddress = geometries[i];
                    foreach (var item in pointAddress)
                    {
                        if (item.Key == " G" && item.Value == 41 || (item.Key == " G" && item.Value == 42))
                        {
                            code += "G1 " + WorkingAxis + depth + "\r\n";
                        }
                        code += item.Key + item.Value + " ";
                      
                    }
                    code += "\r\n";
                }
                //Clearance after every depth
                code += "G0 " + WorkingAxis + WindowInput[EAddresses.clearance.ToString()].NCValue + "\r\n";
            }

            return code;
        }

        /// <summary>
        /// Reads the finish inputs, checks the corner, and returns the finish NC text; an unknown
        /// type letter leaves it empty.
        /// </summary>
        public override string GetCornerOperationNCCode(List<List<MachinePostProc.CNCWord>> geometryLine)
        {
            int xIndex = -1;
            int yIndex = -1;
            int rIndex = -1;
            int dIndex = -1;
            AssignIndexes(geometryLine, ref xIndex, ref yIndex, ref rIndex, ref dIndex);


            //Geometry Type
            string geometryType = geometryLine[0][0].Address.ToString().Substring(0, 1);
            
            string opNCCode = "";


            // The tool diameter is read straight from WindowInput, so the tool controls must have
            // been added first.
            double toolDiameter = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.ToolAddresses.Diameter.ToString()].NCValue);
            double offset = Reader.ToDoubleFromString(WindowInput[EAddresses.Bottom_Allowance.ToString()].NCValue);
            
            string depthOfCut = WindowInput[EAddresses.depthOfCut.ToString()].NCValue;
            double clearance = Reader.ToDoubleFromString(WindowInput[EAddresses.clearance.ToString()].NCValue);
            string direction = WindowInput[EAddresses.Direction.ToString()].NCWord;

            // -1 is what the helpers receive when no radial step value is present; an empty string
            // is checked before parsing.
            double DepthOfCutRadial = -1;
            if (GetNCValue(EAddresses.DepthOfCutRadial.ToString()) != "")
                DepthOfCutRadial = Reader.ToDoubleFromString(GetNCValue(EAddresses.DepthOfCutRadial.ToString()));


            EErrors error = EErrors.No;
            switch (geometryType)
            {
                case "P":
                    OneSideMillingCode oneSideMillingCode = new OneSideMillingCode(AxS);
                    // The one-side finish helper sets error itself through the ref argument.
                    opNCCode = oneSideMillingCode.GetOneSideFinishCode(geometryLine, toolDiameter, depthOfCut, offset, clearance, direction, ref error);
                    break;
                case "C":
                    // C checks run in order: tool radius, bottom allowance against D, then corner
                    // radius against the full X and Y.
                    if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) < toolDiameter / 2)
                    {
                        error = EErrors.LargeToolError;
                    }
                     else if (offset >= Reader.ToDoubleFromString(geometryLine[0][dIndex].Value))
                    {
                        // A bottom allowance equal to or above the corner depth D fails.
                        error = EErrors.BottomOffsetError;
                    }
                    else if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][xIndex].Value) ||
                          Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][yIndex].Value))
                    {
                        error = EErrors.RadiusError;
                    }
                    else
                    {
                        TwoSideMillingCode twoSideMillingCode = new TwoSideMillingCode(FirstAxis, SecondAxis, WorkingAxis);
                        opNCCode = twoSideMillingCode.GetTwoSideFinishCode(geometryLine, toolDiameter, DepthOfCutRadial, depthOfCut, offset, clearance, direction);
                    }
                    break;

                case "T":
                    // T checks run in the same order as for C, but the radius limit is half of X
                    // and half of Y.
                    if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) < toolDiameter / 2)
                    {
                        error = EErrors.LargeToolError;
                    }
                    else if (offset >= Reader.ToDoubleFromString(geometryLine[0][dIndex].Value))
                    {
                        error = EErrors.BottomOffsetError;
                    }
                    else if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][xIndex].Value)/2 ||
                            Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][yIndex].Value)/2)
                    {
                        error = EErrors.RadiusError;
                    }
                    else
                    {
                        ThreeSideMillingCode threeSideMillingCode = new ThreeSideMillingCode(FirstAxis, SecondAxis, WorkingAxis);
                        opNCCode = threeSideMillingCode.GetThreeSideFinishCode(geometryLine, toolDiameter, DepthOfCutRadial, depthOfCut, offset, clearance, direction);
                    }
                    break;
            }
            // The error from the switch is handled before returning, including an empty result
            // from a failed check.
            CheckGenerationError(error);
            return opNCCode;
        }
    }
}
