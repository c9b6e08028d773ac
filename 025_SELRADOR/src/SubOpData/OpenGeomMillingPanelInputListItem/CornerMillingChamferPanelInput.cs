/*
 * Builds the chamfer step of a corner milling operation: it sets up the panel inputs, then turns
 * one corner geometry line into NC code. AddControls registers the tool, direction, chamfer size,
 * tool angle, out-of-depth, clearance and small-diameter inputs, each under an NC address.
 * GetCornerOperationNCCode reads those values back by the same addresses and derives the cut depth
 * and offsets from the taper angle. It reports any input that does not fit the tool or the corner,
 * then passes the values to a one, two or three side code helper chosen by the geometry's leading
 * letter.
 */
using System;
using System.Collections.Generic;

namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
    /// <summary>
    /// Panel for a taper-mill chamfer on a corner; the addresses registered in AddControls are the
    /// keys GetCornerOperationNCCode later reads, so the two must change together.
    /// </summary>
    public class CornerMillingChamferPanelInput : OpenGeomMillingPanelInputBase
    {
        /// <summary>
        /// Names used as input keys; DOWN and UP are combo item values for Direction, not separate
        /// inputs.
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
            offSet,
            Radius,
            depthOfCut,
            Direction,
            DOWN,
            UP
        }

        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType
        {
            get { return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill; }
        }

        public override string SubOperationId { get; set; } = "CornerMillingChamferPanelInput";

        public CornerMillingChamferPanelInput(SubPanelCtor iSpCTor) : base(iSpCTor)
        {
        }

        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();

            // The chosen item's NCWord, not its value, is what GetCornerOperationNCCode passes on
            // as the milling direction.
            InputData.InputDataComboBox dirControl = new InputData.InputDataComboBox(EAddresses.Direction.ToString(), lorleToLang.MillingDirection, InputData.InputDataBase.eLinkType.NCDirectAddress,
                    InputData.InputDataBase.eTagType.Operation,
                    new InputData.ComboListItemBase(lorleToLang.DownMilling, EAddresses.DOWN.ToString(), true, "downmilling", lorleToLang.DownMillingHelpText),
                    new InputData.ComboListItemBase(lorleToLang.UpMilling, EAddresses.UP.ToString(), true, "upmilling", lorleToLang.UpMillingHelpText));
            AddInputControl(dirControl);

            //Chamfer amount
            var ChamferAmountControl = new InputData.InputDataTextBox("I",
                    lorleToLang.ChamferAmount, InputData.InputDataBase.eLinkType.NCDirectAddress,
                    InputData.InputDataBase.eTagType.Operation, false, false, true, false, false, "G438_I",
                    lorleToLang.ChamferAmountHelpText, InputData.InputDataTextBox.eValueType.DoubleGT0);
            // Stored under address "I", which GetCornerOperationNCCode reads back with
            // GetNCValue("I"); renaming one side alone leaves the chamfer amount unread.
            AddInputControl(ChamferAmountControl);
            // ChamferAngle
            var ChamferAngleControl = new InputData.InputDataTextBox(SubOpDataBase.ToolAddresses.Angle.ToString(),
                    lorleToLang.Tool_Angle, InputData.InputDataBase.eLinkType.NCDirectAddress,
                    InputData.InputDataBase.eTagType.Operation, false, false, true, false, false, "G438_J",
                    lorleToLang.Tool_AngleHelpText, InputData.InputDataTextBox.eValueType.DoubleGT0);
            // The tool angle is entered in degrees and must be greater than 0; the code later uses
            // 180 minus this value as the chamfer angle.
            AddInputControl(ChamferAngleControl);
            //CornerMilliongDepth => OutOfDepth
            var ChamferOutOfDepth = new InputData.InputDataTextBox ("H", lorleToLang.Tool_OutOfDepth,
                   InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                   false, false, true, false, false, "G438_H",
                   lorleToLang.Tool_OutOfDepthHelpText, SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGE0);
            // Address "H" accepts 0, so a chamfer with no extra depth past the edge is allowed.
            AddInputControl(ChamferOutOfDepth);
            //Clearance
            var clearanceControl = new InputData.InputDataTextBox(EAddresses.clearance.ToString(), lorleToLang.AmountofClearance,
                   InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation, false, false,
                   true, false, false, "G427_C", lorleToLang.AmountofClearanceHelpText);
            AddInputControl(clearanceControl);
            //Small Diameter
            var ToolSmallDiameterControl = new InputData.InputDataTextBox ("T", lorleToLang.Tool_SmallDiameter,
                  InputData.InputDataBase.eLinkType.NCDirectAddress, InputData.InputDataBase.eTagType.Operation,
                  false, false, false, false, false, "G438_T",
                  lorleToLang.Tool_SmallDiameterHelpText, SELRADOR.InputData.InputDataTextBox.eValueType.DoubleGE0);
            // The small diameter under "T" is optional: an empty value is read as 0, which treats
            // the tool tip as a point.
            AddInputControl(ToolSmallDiameterControl);

            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Reads the panel values, derives the chamfer geometry, reports out-of-range inputs, and
        /// returns the NC text for the corner type; an unknown type letter returns an empty string.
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

            double toolDiameter = Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Diameter.ToString()));
            double chamferAmount = Reader.ToDoubleFromString(GetNCValue("I"));
            // The chamfer angle is the supplement of the tool angle. A 90 degree tool gives 90, so
            // each half-angle tangent below is tan 45 = 1.
            double chamferAngle = 180 - Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Angle.ToString()));
            double outOfDepth = Reader.ToDoubleFromString(GetNCValue("H"));

            double clearance = Reader.ToDoubleFromString(GetNCValue(EAddresses.clearance.ToString()));
            string direction = WindowInput[EAddresses.Direction.ToString()].NCWord;
            double smallDiameter = 0;
            // GetNCValue is compared with "" before parsing, so an empty small diameter keeps the
            // default of 0.
            if (GetNCValue("T") != "")
                smallDiameter = Reader.ToDoubleFromString(GetNCValue("T"));
            //Calculed data
            double bigDiameterR = toolDiameter / 2;
            double smallDiameterTool = smallDiameter / 2;
            // The half chamfer angle is converted to radians for Math.Tan. With tan = 1,
            // outOfDepth 0.5 gives clearanceChamfer 0.5, and chamferAmount 1 gives offsetChamfer
            // 1.
            double clearanceChamfer = outOfDepth / Math.Tan((chamferAngle / 2) * System.Math.PI / 180);
            double offsetChamfer = chamferAmount * Math.Tan((chamferAngle / 2) * System.Math.PI / 180);


            // Flank room between the large and small tool radii along the taper. Diameters 10 and
            // 2 give (5 - 1) * 1 = 4.
            double offset = (bigDiameterR - smallDiameterTool) * Math.Tan((chamferAngle / 2) * System.Math.PI / 180);
            // With small radius 1 and clearanceChamfer 0.5, depthOfCut is (1 + 0.5) * 2 = 3;
            // outOffset is 1 + 0.5 = 1.5.
            double depthOfCut = (smallDiameterTool + clearanceChamfer) * 2;
            double outOffset = offsetChamfer + outOfDepth;

            EErrors error = EErrors.No;
            // The checks run in order and only the first that fails is reported; they fire a
            // message through ValidateErrorEventFire and leave error unchanged. A chamfer larger
            // than the flank room, for example more than 4 in the trace above, is the second
            // failure.
            if (smallDiameterTool >= bigDiameterR)
            {
                string message = lorleToLang.Error_SmallLargeDiameter;
                ValidateErrorEventFire(message);
            }
            else if (chamferAmount > (bigDiameterR - smallDiameterTool))
            {
                string message = lorleToLang.Error_ChamValue + " " + (bigDiameterR - smallDiameterTool) + " " + SubOpDataBase.Unit.mm;
                ValidateErrorEventFire(message);
            }
            else if (chamferAmount > Reader.ToDoubleFromString(geometryLine[0][dIndex].Value))
            {
                string message = lorleToLang.Error_ChamMaxValue;
                ValidateErrorEventFire(message);
            }
            else if ((outOfDepth > Math.Round((offset - offsetChamfer),3)) || (outOffset > Reader.ToDoubleFromString(geometryLine[0][dIndex].Value)))
            {
                // The reported limit is the smaller of the flank room left after the chamfer and
                // the corner depth minus the chamfer offset. Flank room 3 and depth 2.5 with chamfer 1
                // report 1.5. The check above rounds to 3 decimals so floating noise in the
                // tangent math does not trip it.
                double calculedDepth = (offset - offsetChamfer > Reader.ToDoubleFromString(geometryLine[0][dIndex].Value) - offsetChamfer) ? Reader.ToDoubleFromString(geometryLine[0][dIndex].Value) - offsetChamfer : (offset - offsetChamfer);
                string message = lorleToLang.Error_OutOfDepthValue + " " + calculedDepth + " " + SubOpDataBase.Unit.mm;
                ValidateErrorEventFire(message);
            }

            switch (geometryType)
            {
                case "P":
                    //Rectangle Pocket
                    OneSideMillingCode oneSideMillingCode = new OneSideMillingCode(AxS);
                    // The helper receives the half angle, not the full chamfer angle.
                    opNCCode = oneSideMillingCode.GetOneSideChamferCode(geometryLine, depthOfCut, chamferAmount, chamferAngle / 2, outOfDepth, smallDiameter, clearance, direction, outOffset);
                    break;

                case "C":
                    // A round corner whose radius is smaller than the small tool radius sets
                    // LargeToolError instead of producing code.
                    if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) < (smallDiameter / 2))
                    {
                        error = EErrors.LargeToolError;
                    }
                    else
                    {
                        //Circle Pocket
                        TwoSideMillingCode twoSideMillingCode = new TwoSideMillingCode(FirstAxis, SecondAxis, WorkingAxis);
                        opNCCode = twoSideMillingCode.GetTwoSideChamferCode(geometryLine, depthOfCut, clearance, direction, outOffset);
                    }
                    break;

                case "T":
                    if (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) < (smallDiameter / 2))
                        error = EErrors.LargeToolError;
                    else if ((Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][xIndex].Value) / 2) ||
                            (Reader.ToDoubleFromString(geometryLine[0][rIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][yIndex].Value) / 2))
                        error = EErrors.RadiusError;
                    else
                    {
                        //other type
                        ThreeSideMillingCode threeSideMillingCode = new ThreeSideMillingCode(FirstAxis, SecondAxis, WorkingAxis);
                        opNCCode = threeSideMillingCode.GetThreeSideChamferCode(geometryLine, toolDiameter, depthOfCut, clearance, direction, outOffset);
                    }

                    break;
            }

            // Every path ends here, so the error chosen in the switch is handled before the code,
            // possibly empty, is returned.
            CheckGenerationError(error);
            return opNCCode;
        }
    }
}
