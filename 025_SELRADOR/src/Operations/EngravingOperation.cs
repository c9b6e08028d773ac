/*
 * Builds the panels and NC text for an engraving operation that either follows the contours of a
 * selected feature or engraves characters at each pattern position. SetPanels adds a geometry, a
 * pattern and an engraving panel, and GeometryInputList supplies the geometry choices the geometry
 * panel offers. GenerateOperationLines picks the feature or character path from the geometry
 * panel's selection. The character path writes either one macro call per position or explicit
 * moves, which the engraving panel produces and GetThisContoursGCode and ConvertOneLine format.
 * DecodeOpLines then swaps the old engraving macro name for the new one in the produced text.
 */
using AlnoTo.Parameters;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using System.Collections.Generic;

namespace SELRADOR.Operations
{
    class EngravingOperation : OperationBase
    {
        public override string InternalID
        {
            get { return "ENGRAVING"; }
        }

        public override string DefaultUserName
        {
            get { return lorleToLang.Engrave_DefaultName; }
        }

        public EngravingOperation(OperationsCtor iOpData) : base(iOpData)
        {
            MyIcon = "ABC_inverz";
        }

        /// <summary>
        /// Panels are added in the order geometry, pattern, engraving;
        /// GenerateCharacterEngravingCode and GetcharArcCode check the panel at panelId against the
        /// engraving panel type.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            /// GEOMETRY INPUT PANEL
            var geometryInput = new GeometryPanelInput(
                new SubPanelCtor(
                    "square_Geo", lorleToLang.GeometryHelpText,
                    lorleToLang.Geometry, false, true, iOpData),
                    false, GeometryInputList(),
                    true, GeometryPanelInput.eOperationType.Engrave);
            geometryInput.MyIcon = "geometry";
            AddInputPanel(geometryInput);
            /// PATTERN INPUT PANEL
            var patternInput = new PatternPanelInput(
                new SubPanelCtor(
                    "square", lorleToLang.PatternHelpText,
                    lorleToLang.Pattern, false, true, iOpData),
                    PatternPanelInput.eOperationType.Default);
            patternInput.MyIcon = "pattern";
            AddInputPanel(patternInput);
            /// ENGRAVE INPUT
            var engraveInput = new SubOpData.EngravePanelInputListItem.EngravePanelInput(
                new SubPanelCtor(
                    "G1450", lorleToLang.EngravingHelpText,
                    lorleToLang.Engrave_DefaultName, false, true, iOpData));
            engraveInput.MyIcon = "charmill_inverz";
            AddInputPanel(engraveInput);
        }

        /// <summary>
        /// Returns the geometry choices, each an inner list of inputs. The only choice is character
        /// engraving: the character macro entry, clearance R and height B (both must be greater
        /// than zero), then the shared working-plane and bottom-point entries. When
        /// myParams.OnlyFeatureGeometries is set, the outer list is returned empty, so no manual
        /// choice is offered.
        /// </summary>
        protected override System.Collections.Generic.List<System.Collections.Generic.List<InputData.InputValues>> GeometryInputList()
        {
            // The addresses are the EWorkingPlaneAddress names, which
            // GenerateCharacterEngravingCode reads back through GetNCValue to get the plane and
            // bottom values.
            var baseNccol = new InputValues(
                    GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                    lorleToLang.WorkingPlane,
                    "G1450_R",
                    lorleToLang.WorkingPlaneHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            var bottomPointNccol = new InputValues(
                    GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                    lorleToLang.BottomPoint,
                    "G1450_Z",
                    lorleToLang.BottomPointHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            var geomInputValues = new List<InputValues>();
            geomInputValues.Add(baseNccol);
            geomInputValues.Add(bottomPointNccol);
            var geometryData = new List<List<InputValues>>();
            var characterData = new List<InputValues>();
            // This entry is keyed by the old engraving macro name; OldMacroNamesToNEW rewrites any
            // occurrence of that name in the generated lines to the new one.
            var characterNcCol = new InputValues(
                    MachinePostProc.myG.Engrave_Params.OldName,
                    lorleToLang.Character,
                    "G1450",
                    lorleToLang.CharacterEngravingHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            characterData.Add(characterNcCol);
            // R is the clearance value that GetThisContoursGCode falls back to for its retract
            // plane when the pattern panel gives no positioning value.
            var clearanceNcCol = new InputValues(
                        "R",
                        lorleToLang.AmountofClearance,
                        "G1450_R",
                        lorleToLang.AmountofClearanceHelpText,
                        InputDataTextBox.eValueType.DoubleGT0);
            characterData.Add(clearanceNcCol);
            var heightNcCol = new InputValues(
                        "B",
                        lorleToLang.Height,
                        "G1450_B",
                        lorleToLang.HeightHelpText,
                        InputDataTextBox.eValueType.DoubleGT0);
            characterData.Add(heightNcCol);
            characterData.Add(baseNccol);
            characterData.Add(bottomPointNccol);
            if (!myParams.OnlyFeatureGeometries)
            {
                geometryData.Add(characterData);
            }
            return geometryData;
        }

        /// <summary>
        /// Only lathe-type controls get the Axial12_1 cutting direction switched on; for other
        /// control types the list is left as the caller passed it.
        /// </summary>
        protected override void SetEnabledDirections(
            ref SortedList<OperationBase.ECuttingDirection, bool> directionList)
        {
            if (MainCtrls.OperationListData.GetControlType()
                == Params.FormTypeEnum.Lathe)
            {
                directionList[ECuttingDirection.Axial12_1] = true;
            }
        }

        /// <summary>
        /// When a feature is selected, it is engraved along its contours and only the first row of
        /// geometry words is used. Otherwise characters are engraved per pattern position.
        /// workWithW is passed on only to the character path.
        /// </summary>
        protected override string GenerateOperationLines(
            MachinePostProc.GenerateNCData genData,
            int panelId,
            PatternPanelInput patternPanel,
            List<PatternPositions> patternPositions,
            List<List<CNCWord>> geometryLine,
            GeometryPanelInput geometryPanel,
            bool workWithW,
            bool WtoRot)
        {
            if (geometryPanel.IsFeatureSelected())
            {
                return GenerateFeatureEngravingCode(
                    panelId,
                    patternPanel,
                    patternPositions,
                    geometryLine[0],
                    geometryPanel,
                    WtoRot);
            }
            else
            {
                return GenerateCharacterEngravingCode(
                    panelId,
                    patternPanel,
                    patternPositions,
                    geometryLine,
                    geometryPanel,
                    workWithW,
                    WtoRot);
            }
        }

        /// <summary>
        /// Emits one pass per contour from the feature's ready-made G-code lines. Each pass
        /// optionally rises to the pattern panel's positioning plane and writes the contour's first
        /// line. It then adds the rapid code (first contour only) and the bottom
        /// linear-interpolation code, so the plunge happens at the start point. The remaining lines
        /// follow and the rapid code closes the pass. With no contours, only the coolant end line
        /// is returned.
        /// </summary>
        private string GenerateFeatureEngravingCode(int panelId,
            PatternPanelInput patternPanel,
            List<PatternPositions> patternPositions,
            List<CNCWord> geometryLine,
            GeometryPanelInput geometryPanel,
            bool WtoRot)
        {
            var contourGCodes = geometryPanel.GetSelectedFeatureContourGCodes(true);
            var rPos = patternPanel.GetPositioningPlaneValue();
            var GBaseCode = geometryPanel.GetBottomLinIntCode();
            var GRapidCode = geometryPanel.GetWorkPlaneRapidCode();
            string textBuilder = "";
            if (contourGCodes != null)
            {
                for (int i = 0; i < contourGCodes.Count; i++)
                {
                    // An empty positioning value means no retract move is written before a
                    // contour.
                    if (rPos != "")
                    {
                        textBuilder += "G0 " + OpData.MD.WorkingAxis + rPos + "\r\n";
                    }
                    for (int j = 0; j < contourGCodes[i].Count; j++)
                    {
                        var ncLine = contourGCodes[i][j] + "\r\n";
                        if (j == 0)
                        {
                            textBuilder += ncLine;
                            if (i == 0)
                            {
                                textBuilder += GRapidCode;
                            }
                            textBuilder += GBaseCode;
                        }
                        else
                        {
                            textBuilder += ncLine;
                        }
                        // Checked separately from the j == 0 branch so a contour with a single
                        // line still gets its closing rapid code.
                        if (j == contourGCodes[i].Count - 1)
                        {
                            textBuilder += GRapidCode;
                        }
                    }
                }
            }
            textBuilder += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
            return textBuilder;
        }

        /// <summary>
        /// Turns point lists from the engraving panel into explicit moves. Each contour optionally
        /// rises to the retract plane and rapids to its first point. The working-plane and bottom
        /// linear-interpolation codes follow, then a feed through every point (the first included),
        /// then the rapid code. The retract plane is the pattern panel's positioning value, or the
        /// geometry R clearance when that is empty. One more retract line is written after the last
        /// contour.
        /// </summary>
        string GetThisContoursGCode(
            List<List<SortedList<string, double>>> list,
            PatternPanelInput patternPanel,
            GeometryPanelInput geometryPanel,
            bool firstContour)
        {
            var sbcNcCode = "";
            var rPos = patternPanel.GetPositioningPlaneValue();
            if (rPos == "" && geometryPanel.GetNCValue("R") != "")
            {
                rPos = geometryPanel.GetNCValue("R");
            }
            var GBaseCode = geometryPanel.GetBottomLinIntCode();
            var GRapidCode = geometryPanel.GetWorkPlaneRapidCode();
            var workPlaneNCCode = geometryPanel.GetWorkPlaneLinIntCode();
            for (int i = 0; i < list.Count; i++)
            {
                if (rPos != "")
                {
                    sbcNcCode += "G0 " + OpData.MD.WorkingAxis + rPos + "\r\n";
                }
                var contourList = list[i];
                string axis1 = OpData.MD.FirstAxis;
                string axis2 = OpData.MD.SecondAxis;
                // An empty point list gets no approach rapid, but the plunge and rapid codes are
                // still written for it.
                if (contourList != null && contourList.Count > 0)
                {
                    sbcNcCode += "G0 "
                        + ConvertOneLine(contourList[0], axis1, axis2) + "\r\n";
                }
                sbcNcCode += workPlaneNCCode + GBaseCode;
                for (int j = 0; j < contourList.Count; j++)
                {
                    sbcNcCode += ConvertOneLine(contourList[j], axis1, axis2);
                }
                sbcNcCode += GRapidCode;
                if (i == list.Count - 1)
                {
                    sbcNcCode += "G0 " + OpData.MD.WorkingAxis + rPos + "\r\n";
                }
            }
            return sbcNcCode;
        }

        /// <summary>
        /// Formats one point as first-axis and second-axis words. A value on an axis flagged IsDiam
        /// is doubled: X=5 on a diameter axis and Y=2.5 on a plain axis give "X10 Y2.5", with any
        /// decimal commas turned into dots. Both axis names must be keys in the point, since the
        /// SortedList indexer throws on a missing key.
        /// </summary>
        private string ConvertOneLine(SortedList<string, double> contourOneSl, string firstAx, string secAx)
        {
            var fa = contourOneSl[firstAx];
            if (OpData.MD.AxList[OpData.MD.FirstAxis].IsDiam)
            {
                fa *= 2;
            }
            var sa = contourOneSl[secAx];
            if (OpData.MD.AxList[OpData.MD.SecondAxis].IsDiam)
            {
                sa *= 2;
            }
            var line = firstAx + fa + " " + secAx + sa + "\r\n";
            line = Reader.CommaToDot(line);
            return line;
        }

        /// <summary>
        /// Builds the character-engraving text over all pattern positions, applying rotation (G68)
        /// per position and cancelling it (G69) before the next. For the VELRETOR font on a
        /// non-lathe control, a G52 offset along the working axis is set to the working-plane value
        /// and one macro line is written per position. In every other case the engraving panel
        /// generates explicit moves, wrapped in rotary start and end code on a lathe. The first
        /// pattern position is read before the loop, so the list must hold at least one entry.
        /// </summary>
        private string GenerateCharacterEngravingCode(
            int panelId,
            PatternPanelInput patternPanel,
            List<PatternPositions> patternPositions,
            List<List<CNCWord>> geometryLine,
            GeometryPanelInput geometryPanel,
            bool workWithW,
            bool WtoRot)
        {
            var subPanelOpLines = "";
            subPanelOpLines += patternPanel.GetRotationFirstPos(WtoRot, patternPositions[0]);
            if (patternPanel.GetRotationNeeded())
            {
                subPanelOpLines += "G68 R" + patternPositions[0].GetRotVal() + "\r\n";
            }
            if (InputPanelList[panelId] is SubOpData.EngravePanelInputListItem.EngravePanelInput)
            {
                var characterPanel = InputPanelList[panelId]
                    as SubOpData.EngravePanelInputListItem.EngravePanelInput;
                bool usingFeetAsUnit = false;
                var selectedFontName = characterPanel.GetNCWord(SubOpData.EngravePanelInputListItem.EngravePanelInput.eAddresses.FontFamilies.ToString());
                // usingFeetAsUnit ends up false only for the VELRETOR font on a non-lathe control,
                // which is the case handled by the macro branch below.
                if (selectedFontName != SubOpData.EngravePanelInputListItem.EngravePanelInput.eAddresses.VELRETOR.ToString()
                    || MainCtrls.OperationListData.GetControlType()
                == Params.FormTypeEnum.Lathe)
                {
                    usingFeetAsUnit = true;
                }
                if (!usingFeetAsUnit)
                {
                    // This offset is cleared with a zero G52 after each position and set again
                    // before the next, so every position starts with the same shift.
                    subPanelOpLines += "G52 " + OpData.MD.WorkingAxis + geometryPanel.GetNCValue(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()) + "\r\n";
                }
                for (int i = 0; i < patternPositions.Count; i++)
                {
                    if (patternPanel.GetPositioningPlaneValue() != "")
                    {
                        subPanelOpLines += "G0 " + OpData.MD.WorkingAxis
                            + patternPanel.GetPositioningPlaneValue()
                            + "\r\n";
                    }
                    double workPlaneMin = 0;
                    double bottomPlane = 0;

                    var workPlaneZValue = geometryPanel.GetNCValue(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString());
                    var bottomPlaneZValue = geometryPanel.GetNCValue(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString());
                    // Both plane values must be filled in to be used; if either is empty, both
                    // stay 0. Example: working plane 0 and bottom -0.3 give bottomAdding 0.3,
                    // written as the relative depth workPlaneRel.
                    if (workPlaneZValue != "" && bottomPlaneZValue != "")
                    {
                        workPlaneMin = Reader.ToDoubleFromString(workPlaneZValue);
                        bottomPlane = Reader.ToDoubleFromString(bottomPlaneZValue);
                    }
                    var bottomAdding = workPlaneMin - bottomPlane;
                    var workPlaneRel = Reader.CommaToDot(bottomAdding);
                    var arcStart = characterPanel.GetCenterNCWord();

                    if (usingFeetAsUnit)
                    {
                        var characterHeight = geometryPanel.GetNCValue("B");
                        var characterHeightDouble = Reader.ToDoubleFromString(characterHeight);
                        double converyorForwardValue = Reader.ToDoubleFromString(
                            characterPanel.GetNCValue(SubOpData.SubOpDataBase.ToolAddresses.Feed.ToString()));
                        bool centerPosition = characterPanel.IsTextCenterPositioned();
                        bool isNCTFont = false;
                        var fontName = characterPanel.GetNCWord(
                            SubOpData.EngravePanelInputListItem.EngravePanelInput.eAddresses.FontFamilies.ToString());
                        // VELRETOR reaches this branch only on a lathe, because on other controls
                        // that font takes the macro branch.
                        if (fontName == SubOpData.EngravePanelInputListItem.EngravePanelInput.eAddresses.VELRETOR.ToString())
                        {
                            isNCTFont = true;
                        }
                        var contourSL = new List<List<SortedList<string, double>>>();
                        if (MainCtrls.OperationListData.GetControlType()
                            == Params.FormTypeEnum.Lathe)
                        {
                            // The rotary start code receives half the bottom value, e.g. a bottom
                            // of -20 passes -10.
                            subPanelOpLines += characterPanel.GetRotaryMillingStartCode(patternPositions[i], bottomPlane / 2);
                        }
                        // The bottom is passed with its sign flipped (-0.3 becomes 0.3). contourSL
                        // is filled by reference, and when it comes back non-empty its contours
                        // are turned into moves by GetThisContoursGCode.
                        subPanelOpLines += characterPanel
                            .GetTextGCodeWithoutMacro(
                                characterHeightDouble, bottomPlane * -1,
                                workPlaneMin,
                                converyorForwardValue,
                                centerPosition,
                                ref contourSL,
                                isNCTFont,
                                patternPositions[i],
                                workWithW);
                        if (contourSL.Count > 0)
                        {
                            subPanelOpLines +=
                                GetThisContoursGCode(
                                contourSL,
                                patternPanel,
                                geometryPanel,
                                true);
                        }
                        if (MainCtrls.OperationListData.GetControlType()
                            == Params.FormTypeEnum.Lathe)
                        {
                            subPanelOpLines += characterPanel.GetRotaryMillingEndCode();
                        }
                    }
                    else
                    {
                        var charArcCode = GetcharArcCode(InputPanelList[panelId]);
                        // One macro call per position: the geometry combo word with the position
                        // value, B with the relative depth prefixed by Z, R with the engraving
                        // panel's center word, the arc parameters and the W word. The panel's
                        // operation and fix code follow on the next line.
                        subPanelOpLines += geometryPanel.GetNCWordWithSpace(geometryPanel.ComboName) + patternPositions[i].GetPosVal()
                            + " " + geometryPanel.GetNCWordWithSpace("B") + "Z" + workPlaneRel
                            + " " + geometryPanel.GetNCWordWithSpace("R") + arcStart
                            + " " + charArcCode
                            + " " + GetParallelAxisWord(workWithW)
                            + "\r\n"
                            + InputPanelList[panelId].GetOperationNCCode()
                            + InputPanelList[panelId].FixCode()
                            + "\r\n";
                    }
                    // Rotation is switched over only between positions, so no G69 is written here
                    // after the last one.
                    if (i < patternPositions.Count - 1)
                    {
                        if (patternPanel.GetRotationNeeded())
                        {
                            subPanelOpLines += "G69\r\n";
                        }
                        subPanelOpLines += patternPanel.GetRotationFirstPos(WtoRot, patternPositions[i + 1]);
                        if (patternPanel.GetRotationNeeded())
                        {
                            subPanelOpLines += "G68 R" + patternPositions[i + 1].GetRotVal() + "\r\n";
                        }
                    }
                    // Written after every position in both branches to clear the working-axis
                    // offset; the macro branch sets it again only when another position follows.
                    subPanelOpLines += "G52 " + OpData.MD.WorkingAxis + "0\r\n";
                    if (!usingFeetAsUnit && i < patternPositions.Count - 1)
                    {
                        subPanelOpLines += "G52 " + OpData.MD.WorkingAxis + geometryPanel.GetNCValue(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()) + "\r\n";
                    }
                }
            }
            subPanelOpLines += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
            // Turns decimal commas into dots across the whole block, including numbers formatted
            // by the panels.
            subPanelOpLines = Reader.CommaToDot(subPanelOpLines);
            return subPanelOpLines;
        }

        /// <summary>
        /// Returns W5 when workWithW is set and W1 otherwise.
        /// </summary>
        private string GetParallelAxisWord(bool workWithW)
        {
            int value = 1;
            if (workWithW)
            {
                value *= 5;
            }
            return "W" + value;
        }

        /// <summary>
        /// Yields the engraving panel's arc-parameter code, or an empty string for any other panel
        /// type.
        /// </summary>
        private string GetcharArcCode(
            SubOpDataBase subPanelInputCtrl)
        {
            string engravingOpCode = "";

            if (subPanelInputCtrl is SubOpData.EngravePanelInputListItem.EngravePanelInput)
            {
                var tempCharacterBaseSubPanel =
                    subPanelInputCtrl
                    as SubOpData.EngravePanelInputListItem.EngravePanelInput;
                engravingOpCode += tempCharacterBaseSubPanel.GetArcPAramsCode();
            }
            return engravingOpCode;
        }

        /// <summary>
        /// Decoding consists only of the macro-name rewrite done by OldMacroNamesToNEW.
        /// </summary>
        protected override string DecodeOpLines(
            string subPanelOpLines,
            PatternPanelInput patternPanel,
            GeometryPanelInput geomPanel,
            bool toolRotation)
        {
            subPanelOpLines = OldMacroNamesToNEW(subPanelOpLines);
            return subPanelOpLines;
        }

        /// <summary>
        /// Replaces every occurrence of the old engraving macro name with the new one; text without
        /// it passes through unchanged.
        /// </summary>
        protected override string OldMacroNamesToNEW(string subPanelOpLines)
        {
            subPanelOpLines = subPanelOpLines.Replace(
                myG.Engrave_Params.OldName,
                myG.Engrave_Params.NewName);
            return subPanelOpLines;
        }
    }
}
