/*
 * Builds the roughing pass of a corner milling operation with an end mill. AddControls registers
 * direction, radial step in percent of tool diameter, axial depth of cut, clearance, bottom
 * allowance and side allowance, and sets both allowances to a default of 0.
 * GetCornerOperationNCCode reads these back from WindowInput and converts the radial percentage to
 * millimetres. It warns when the step is high on non-P corners, validates the C and T corners
 * against tool size, allowances and radius, and passes the values to the one, two or three side
 * helper that writes the rough code.
 */
using System;
using System.Collections.Generic;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    public class CornerMillingPanelInput : OpenGeomMillingPanelInputBase
    {
        /// <summary>
        /// Keys into WindowInput; offSet is the side allowance and Bottom_Allowance the floor
        /// allowance.
        /// </summary>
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
            DOWN,
            UP,
            Bottom_Allowance
        }

        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get { return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.EndMill; }
        }

        public override string SubOperationId { get; set; } = "CornerMillingPanel";



        public CornerMillingPanelInput(SubPanelCtor iSpCTor) : base(iSpCTor)
        {
        }

        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            InputData.InputDataComboBox dirControl = new InputData.InputDataComboBox(EAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                new InputData.ComboListItemBase(lorleToLang.DownMilling, EAddresses.DOWN.ToString(), true, "downmilling", lorleToLang.DownMillingHelpText),
                new InputData.ComboListItemBase(lorleToLang.UpMilling, EAddresses.UP.ToString(), true, "upmilling", lorleToLang.UpMillingHelpText));
            AddInputControl(dirControl);

            //Depth of cut radial
            var depthOfCutRadialControl = new InputData.InputDataTextBox (EAddresses.DepthOfCutRadial.ToString (), lorleToLang.DepthOfCutRadial+" [%]",
                    InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                    false, false, true, false, false, "G424_I",
                    lorleToLang.DepthOfCutRadialHelpText, SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGT0, SELRADOR.InputData.InputDataTextBox.eMaxValueType.DoubleLE100);
            // The radial step is a percentage of tool diameter, greater than 0 and at most 100.
            AddInputControl(depthOfCutRadialControl);
            //Depth of cut
            var depthOfCutControl = new InputData.InputDataTextBox(EAddresses.depthOfCut.ToString (), lorleToLang.DepthOfCut,
                    InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                    false, false, true, false, false, "G435_J",
                    lorleToLang.DepthOfCutHelpText, SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(depthOfCutControl);
            //Clearance
            var clearanceControl = new InputData.InputDataTextBox( EAddresses.clearance.ToString(), lorleToLang.AmountofClearance,
                   InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation, false, false,
                   true, false, false, "G435_M", lorleToLang.AmountofClearanceHelpText);
            AddInputControl(clearanceControl);
            //Bottom Allowance
            var bottomAllowanceControl = new InputData.InputDataTextBox( EAddresses.Bottom_Allowance.ToString(),lorleToLang.BottomFinishName,
                    InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                    false, false, true, false, false, "G435_H",
                    lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " "+0+" "+ SubOpDataBase.Unit.mm, InputData.InputDataTextBox.eValueType.DoubleGE0);
            // Preset to "0" so an untouched field parses as no bottom allowance, which matches the
            // default stated in the help text.
            bottomAllowanceControl.NCValue = "0";
            AddInputControl(bottomAllowanceControl);

            //Side Allowance
            var offSetControl = new InputData.InputDataTextBox (EAddresses.offSet.ToString (),
                    lorleToLang.Side_Allowance, InputData.InputDataBase.eLinkType.NCDirectAddress,
                    InputData.InputDataBase.eTagType.Operation, false, false, true,
                    false, false,"lorleTo_LOGO",lorleToLang.Side_AllowanceHelpText, InputData.InputDataTextBox.eValueType.DoubleGE0);
            // Side allowance also defaults to "0".
            offSetControl.NCValue = "0";
            AddInputControl(offSetControl);

            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Delegates unchanged to the base implementation.
        /// </summary>
        public override string GetPanelNCCode(int panelId, MachinePostProc.GenerateNCData genData)
        {
            return base.GetPanelNCCode(panelId, genData);
        }

        /// <summary>
        /// Reads the rough-milling inputs, checks the corner, and returns the rough NC text; an
        /// unknown type letter leaves the result empty.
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

            double toolDiameter = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.ToolAddresses.Diameter.ToString()].NCValue);
            // Percent of tool diameter turned into millimetres: 50 with a 10 mm tool gives 50 /
            // 100 * 10 = 5.
            double depthOfCutRadial = Reader.ToDoubleFromString(WindowInput[EAddresses.DepthOfCutRadial.ToString()].NCValue) / 100 * toolDiameter;
            // Here offset holds the bottom allowance and offSetSide the side allowance, matching
            // the order the helpers take them in.
            double offset = Reader.ToDoubleFromString(WindowInput[EAddresses.Bottom_Allowance.ToString()].NCValue);
            double offSetSide = Reader.ToDoubleFromString(WindowInput[EAddresses.offSet.ToString()].NCValue);

            // The axial depth is kept as the raw input string and passed to the helpers unparsed.
            string depthOfCut = WindowInput[EAddresses.depthOfCut.ToString()].NCValue;
            double clearance = Reader.ToDoubleFromString(WindowInput[EAddresses.clearance.ToString()].NCValue);
            string direction = WindowInput[EAddresses.Direction.ToString()].NCWord;

            // A radial step over 70 percent only shows a warning and does not stop generation; P
            // corners never get it.
            if (Reader.ToDoubleFromString(WindowInput[EAddresses.DepthOfCutRadial.ToString()].NCValue) / 100 > 0.7 && geometryType != "P")
                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Message_RestMaterialWarning + " 70%");

            EErrors error = EErrors.No;
            switch (geometryType)
            {
                case "P":
                    OneSideMillingCode oneSideMillingCode = new OneSideMillingCode(AxS);
                        // The one-side helper receives error by reference, so it sets any failure
                        // itself.
                        opNCCode = oneSideMillingCode.GetOneSideRoughCode(geometryLine, toolDiameter, depthOfCutRadial, depthOfCut, offSetSide, offset, clearance, direction, ref error);
                    break;

                case "C":
                    // C corner checks run in order: tool radius against corner radius, side
                    // allowance against half of X and Y, bottom allowance against D, then corner
                    // radius against the full X and Y.
                    if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) < toolDiameter / 2)
                    {
                        error = EErrors.LargeToolError;
                    }
                    else if (offSetSide > Reader.ToDoubleFromString(geometryLine[0][xIndex].Value) / 2 ||
                             offSetSide > Reader.ToDoubleFromString(geometryLine[0][yIndex].Value) / 2)
                    {
                        error = EErrors.OffsetError;
                    }
                    else if (offset >= Reader.ToDoubleFromString(geometryLine[0][dIndex].Value))
                    {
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
                        opNCCode = twoSideMillingCode.GetTwoSideRoughCode(geometryLine, toolDiameter, depthOfCutRadial, depthOfCut, offSetSide, offset, clearance, direction);
                    }
                    break;

                case "T":
                    if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) < toolDiameter / 2)
                    {
                        error = EErrors.LargeToolError;
                    }
                    else if ((Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) - offSetSide) < toolDiameter / 2)
                    {
                        error = EErrors.OffsetError;
                    }
                    else if (offset >= Reader.ToDoubleFromString(geometryLine[0][dIndex].Value))
                    {
                        error = EErrors.BottomOffsetError;
                    }
                    else if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][xIndex].Value) / 2 ||
                        Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][yIndex].Value) / 2)
                    {
                        error = EErrors.RadiusError;
                    }
                    else
                    {
                        ThreeSideMillingCode threeSideMillingCode = new ThreeSideMillingCode(FirstAxis, SecondAxis, WorkingAxis);
                        opNCCode = threeSideMillingCode.GetThreeSideRoughCode(geometryLine, toolDiameter, depthOfCutRadial, depthOfCut, offSetSide, offset, clearance, direction);
                    }
                    break;
            }
            // Any error chosen above is handled here before the possibly empty code is returned.
            CheckGenerationError(error);
            return opNCCode;
        }
    }
}
