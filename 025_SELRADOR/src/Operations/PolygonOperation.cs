/*
 * Generates NC code for an operation that machines either a regular polygon or one or two flats,
 * chosen by whether the geometry words include the Polygon address. SetPanels builds a geometry
 * panel from GeometryInputList, followed by roughing, bottom-finish, side-finish and chamfer
 * panels. GenerateOperationLines serves one of those panels per call. It takes the first geometry
 * line, adds defaulted words, turns size words into radii, reduces start angles, works out a
 * clearance height and a list of cut depths, and then emits a block per pattern position. Each
 * block gets an approach move and, for polygons only, an abandon move; blocks are chained by
 * rotations to the next position.
 */
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData.PolygonPanelInputListItem;
using System;
using System.Collections.Generic;

namespace SELRADOR.Operations
{

    /// <summary>
    /// Operation registered under the ID "POLYGON"; most NC-building work is done in
    /// GenerateOperationLines and its private helpers.
    /// </summary>
    class PolygonOperation : OperationBase
    {

        public override string InternalID
        {
            get
            {
                return "POLYGON";
            }
        }
        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.Polygon;
            }
        }
        /// <summary>
        /// Returns two alternative word lists, polygon and flat, which share the same working-plane
        /// and bottom-plane inputs; returns an empty list when OnlyFeatureGeometries is set.
        /// </summary>
        protected override List<List<InputValues>> GeometryInputList()
        {
            InputValues workPlane = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), lorleToLang.WorkingPlane, "polygon_workingplane", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
            InputValues bottomPlane = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(), lorleToLang.BottomPoint, "polygon_bottomplane", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);

            List<InputValues> commonInputValues = new List<InputValues>();
            commonInputValues.Add(workPlane);
            commonInputValues.Add(bottomPlane);

            // The polygon list begins with the Polygon address word, whose presence later sets
            // isPolygon and selects the polygon path in AddOptionalValuesToGeomList.
            List<InputValues> polygonInputList = new List<InputValues>();
            InputValues polygonNrOfSides = new InputValues(eAddresses.Polygon.ToString(), lorleToLang.Polygon, "polygons", lorleToLang.Polygon, InputDataTextBox.eValueType.DoubleAny);
            polygonInputList.Add(polygonNrOfSides);
            // The side count is stored under the CHoles address; CalcNewRadius reads it from
            // there.
            InputValues nrOfSides = new InputValues(Circle.Address.CHoles.ToString(), lorleToLang.NrOfSides, "polygon_nrofsides", lorleToLang.NrOfSides, InputDataTextBox.eValueType.IntGT2);
            polygonInputList.Add(nrOfSides);
            // Start angle is given the extra false argument and documents a default of 0, matching
            // AddOptionalValuesToGeomList, which adds SAng "0" when the word is absent.
            InputValues startAngle = new InputValues(Circle.Address.SAng.ToString(), lorleToLang.Geometry_StartAngle, false, "polygon_startangle", lorleToLang.Geometry_StartAngleHelpText + "\r\n" + lorleToLang.DefaultValue + " 0", InputDataTextBox.eValueType.DoubleGENeg360);
            polygonInputList.Add(startAngle);
            InputValues startingDiam = new InputValues(eAddresses.StartDiam.ToString(), lorleToLang.StartingDiam, "polygon_startdiam", lorleToLang.StartingDiam, InputDataTextBox.eValueType.DoubleGT0);
            polygonInputList.Add(startingDiam);
            // This choice is read back by GetRealcNeeded: only SideDistance (across flats) makes
            // RecalcRadius convert the Rad value into a corner radius.
            InputValues diamType = new InputValues(eAddresses.DiamType.ToString(), lorleToLang.Type, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.SizeAcrossFlats, eAddresses.SideDistance.ToString(), true, "polygon_acrossflats", lorleToLang.SizeAcrossFlatsHelpText), new ComboListItemBase(lorleToLang.SizeAcrossCorners, eAddresses.Corner.ToString(), true, "polygon_acrosscorners", lorleToLang.SizeAcrossCornersHelpText) }, false);
            polygonInputList.Add(diamType);
            // The size goes under the Rad address as a full across-flats or across-corners value;
            // DiamToR halves it during code generation.
            InputValues dist = new InputValues(Circle.Address.Rad.ToString(), lorleToLang.Size, "polygon_acrossflats", lorleToLang.Across_ValueHelpText, InputDataTextBox.eValueType.DoubleGT0);
            polygonInputList.Add(dist);
            InputValues cornerType = new InputValues(eAddresses.CornerType.ToString(), lorleToLang.Corner, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Fillet, eAddresses.Fillet.ToString(), true, "polygon_cround", lorleToLang.Corner_HelpText), new ComboListItemBase(lorleToLang.ChamferName, eAddresses.Chamfer.ToString(), true, "polygon_cchamfer", lorleToLang.Corner_HelpText) }, false);
            polygonInputList.Add(cornerType);
            // Corner value defaults to 0, the same value AddOptionalValuesToGeomList inserts when
            // CornerVal is missing.
            InputValues cornerVal = new InputValues(eAddresses.CornerVal.ToString(), lorleToLang.Corner_Value, false, "polygon_cround", lorleToLang.Corner_ValueHelpText + "\r\n" + lorleToLang.DefaultValue + " 0", InputDataTextBox.eValueType.DoubleGE0);
            polygonInputList.Add(cornerVal);
            // The same workPlane and bottomPlane instances are added to both lists.
            polygonInputList.Add(workPlane);
            polygonInputList.Add(bottomPlane);

            // The flat list uses its own start-angle, start-diameter and size addresses, so the
            // polygon-specific conversions in CalcNewRadius find no Rad word here.
            List<InputValues> flatInputList = new List<InputValues>();
            InputValues numberOfFlats = new InputValues(eAddresses.Flat.ToString(), lorleToLang.Flat, "flats", lorleToLang.Flat, InputDataTextBox.eValueType.DoubleAny);
            flatInputList.Add(numberOfFlats);
            InputValues flatNoType = new InputValues(eAddresses.FlatNo.ToString(), lorleToLang.Type, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.OneSide, eAddresses.OneFlat.ToString(), true, "flat_1side", lorleToLang.OneSide), new ComboListItemBase(lorleToLang.TwoSides, eAddresses.TwoFlats.ToString(), true, "flat_2sides", lorleToLang.TwoSides) }, false);
            flatInputList.Add(flatNoType);
            InputValues startAngleFlat = new InputValues(eAddresses.SAngleFlat.ToString(), lorleToLang.Geometry_StartAngle, false, "flat_startangle", lorleToLang.Geometry_StartAngleHelpText + "\r\n" + lorleToLang.DefaultValue + " 0", InputDataTextBox.eValueType.DoubleGENeg360);
            flatInputList.Add(startAngleFlat);
            InputValues startingDiamFlat = new InputValues(eAddresses.StartDiamFlat.ToString(), lorleToLang.StartingDiam, "flat_startdiam", lorleToLang.StartingDiam, InputDataTextBox.eValueType.DoubleGT0);
            flatInputList.Add(startingDiamFlat);
            InputValues sizeType = new InputValues(eAddresses.SizeType.ToString(), lorleToLang.Type, new ComboListItemBase[] { new ComboListItemBase(lorleToLang.SizeToFlat, eAddresses.Diam.ToString(), true, "flat_diam", lorleToLang.SizeToFlatHT), new ComboListItemBase(lorleToLang.SizeThickness, eAddresses.FlatSize.ToString(), true, "flat_thirdsize", lorleToLang.SizeThicknessHT), new ComboListItemBase(lorleToLang.Geometry_Width, eAddresses.Width.ToString(), true, "flat_width", lorleToLang.Geometry_Width) }, false);
            flatInputList.Add(sizeType);
            InputValues flatSize = new InputValues(eAddresses.RadFlat.ToString(), lorleToLang.Size, "flat_size", lorleToLang.Across_ValueHelpText, InputDataTextBox.eValueType.DoubleGT0);
            flatInputList.Add(flatSize);
            flatInputList.Add(workPlane);
            flatInputList.Add(bottomPlane);

            List<List<InputValues>> ret = new List<List<InputValues>>();
            // When OnlyFeatureGeometries is set, neither list is returned and the geometry panel
            // gets no alternatives.
            if (!MachinePostProc.myParams.OnlyFeatureGeometries)
            {
                ret.Add(polygonInputList);
                ret.Add(flatInputList);
            }
            return ret;
        }

        /// <summary>
        /// Marks Axial12_1 as enabled; other entries keep whatever the list already holds.
        /// GenerateOperationLines also treats Axial12_1 as the only direction valid without pattern
        /// positions.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<ECuttingDirection, bool> directionList)
        {
            directionList[ECuttingDirection.Axial12_1] = true;
        }

        public PolygonOperation(OperationsCtor iOpData):
        base(iOpData)
        {
            MyIcon = "polygon_opinv";
        }

        /// <summary>
        /// Adds the geometry panel first, then the four machining panels in the order roughing,
        /// bottom finish, side finish, chamfer.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            GeometryPanelInput circleOperPanel = new GeometryPanelInput(new SubPanelCtor("square_Geo", lorleToLang.GeometryHelpText, lorleToLang.Geometry, false, true, iOpData), false, GeometryInputList(), true, GeometryPanelInput.eOperationType.HelicalStep);
            circleOperPanel.MyIcon = "polygon_op";
            AddInputPanel(circleOperPanel);

            // Each machining panel's enabled state comes from the matching Step...Act machine
            // parameter.
            bool useG435 = MachinePostProc.myParams.StepRoughAct;
            PolygonRoughingPanelInput patRoughing = new PolygonRoughingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, true, useG435, iOpData));
            patRoughing.MyIcon = "RoughingG435";
            AddInputPanel(patRoughing);

            bool useG436 = MachinePostProc.myParams.StepBottomAct;
            PolygonBottomPanelInput patBottomFinish = new PolygonBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText, lorleToLang.BottomFinishName, true, useG436, iOpData));
            patBottomFinish.MyIcon = "BottomFinishG436";
            AddInputPanel(patBottomFinish);

            bool useG437 = MachinePostProc.myParams.StepSideAct;
            PolygonSidePanelInput patSideFinish = new PolygonSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.SideFinishName, true, useG437, iOpData));
            patSideFinish.MyIcon = "SideFinishG437";
            AddInputPanel(patSideFinish);

            bool useG438 = MachinePostProc.myParams.StepChamferAct;
            PolygonChamferPanelInput patChamfer = new PolygonChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText, lorleToLang.ChamferName, true, useG438, iOpData));
            patChamfer.MyIcon = "ChampferG438";
            AddInputPanel(patChamfer);
        }

        public override string GenerateNCCode(GenerateNCData genData)
        {
            return base.GenerateNCCode(genData);
        }


        /// <summary>
        /// Each enum name, turned into a string, serves as a CNCWord address; the helpers below
        /// find geometry words by comparing against these names.
        /// </summary>
        public enum eAddresses
        {
            CornerType, CornerVal,
            DiamType, StartDiam, SideDistance, Corner, Fillet, Chamfer,
            FlatNo, OneFlat, TwoFlats,
            Diam, Width,
            SAngleFlat, StartDiamFlat,
            SizeType, RadFlat,
            Polygon, Flat, FlatSize,
            Roughing, BottomFinishing, SideFinishing, Chamfering
        }

        /// <summary>
        /// Builds the NC text for one machining panel (panelId) over all pattern positions. Only
        /// geometryLine[0] is used. The panel's concrete type decides which code generator runs and
        /// whether depth lines are inserted.
        /// </summary>
        protected override string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<PatternPositions> patternPositions, List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {

            // Without a pattern, Axial12_1 gets one position at CCX0 CCY0; any other direction
            // sets an error message, fires the message-box event and returns "".
            if (patternPositions == null)
            {
                if (OpData.CutDir == ECuttingDirection.Axial12_1)
                {
                    patternPositions = new List<PatternPositions>();
                    patternPositions.Add(new PatternPositions(Circle.Address.CCX + "0 " + Circle.Address.CCY + "0",0.0));
                }
                else
                {
                    string ErrMsg = "Polygon invalid cutdir:" + OpData.CutDir.ToString();
                    myMessage.SetMessage(CustomName, ErrMsg, 600);
                    ShowMessageBoxEventFire(this, new EventArgs(), CustomName, ErrMsg);
                    return "";
                }
            }

            ListClone clone = new ListClone();
            // Works on the list returned by GetListClone instead of editing geometryLine[0]
            // directly.
            List<CNCWord> oneGeomList = clone.GetListClone(geometryLine[0]);
            AddOptionalValuesToGeomList(ref oneGeomList);

            List<List<CNCWord>> newGeom = new List<List<CNCWord>>();
            newGeom.Add(oneGeomList);
            // Order of the conversions: the across-flats correction, then halving to a radius,
            // then angle reduction. For example, across flats 20 on 6 sides gives 20 / cos(30°) =
            // 23.094, then 11.547.
            RecalcRadius(ref newGeom);
            DiamToR(ref newGeom);
            SimplifyStartAngle(ref newGeom);
            // Both stay -1.0 if the Z or B word is missing.
            double zStart = -1.0;
            double zEnd = -1.0;
            bool isPolygon = false;
            foreach (CNCWord oneWord in newGeom[0])
            {
                if (oneWord.Address == eAddresses.Polygon.ToString())
                {
                    isPolygon = true;
                }
                if (oneWord.Address == "Z")
                {
                    Reader.ToDoubleFromString(oneWord.Value, ref zStart);
                }
                // zEnd is taken as zStart plus B at the moment B is read, so it depends on the Z
                // word coming before the B word in the list. For example, Z0 then B-10 gives zEnd
                // = -10.
                if (oneWord.Address == "B")
                {
                    zEnd = zStart + Reader.ToDoubleFromString(oneWord.Value);
                }
            }
            // Arguments are passed as (zEnd, zStart), so inside CalcClearanceValue and
            // CalcDofCutList the first parameter holds the end depth.
            double zClear = CalcClearanceValue(zEnd, zStart, panelId);
            List<double> dofCutList = CalcDofCutList(zEnd, zStart, panelId, isPolygon);
            int axisOrder = GetAxisOrder(panelId);

            string NCCode = "";
            bool coolantEnded = false;
            // Each iteration appends one position's block to NCCode; the block is then cut out,
            // edited and appended back.
            for (int i = 0; i < patternPositions.Count; i++)
            {
                // posStart is recorded before the positioning-plane G0 line, so that line belongs
                // to posCode and counts as its first line for trimming, approach and depth-line
                // insertion.
                int posStart = NCCode.Length;
                int geomIndex = 0;
                // newGeom holds exactly one list here, so geomIndex stays 0 for every position.
                if (newGeom.Count > 1)
                {
                    geomIndex = i;
                }
                string patternPlaneVal = "";
                if (patternPanel != null)
                {
                    patternPlaneVal = patternPanel.GetPositioningPlaneValue();
                }
                if (patternPlaneVal != "")
                {
                    NCCode += "G0 " + OpData.MD.WorkingAxis + Reader.CommaToDot(patternPlaneVal) + "\r\n";
                }
                // firstCut and isLast are reset per position; the panel generators use them to
                // tell the first and last depth pass.
                bool firstCut = true;
                bool isLast = false;
                if (InputPanelList[panelId] is PolygonRoughingPanelInput)
                {
                    // One roughing pass per depth in dofCutList; each pass gets its depth G1 line
                    // inserted as its second line by AddDepthOfCut.
                    for (int zRowIndex = 0; zRowIndex < dofCutList.Count; zRowIndex++)
                    {
                        string roughCode = "";
                        if (zRowIndex == dofCutList.Count - 1)
                        {
                            isLast = true;
                        }
                        roughCode += (InputPanelList[panelId] as PolygonRoughingPanelInput).GetPolygonCodeRough(newGeom[geomIndex], patternPositions[i], OpData.MD.AxList, firstCut, isLast);
                        AddDepthOfCut(ref roughCode, dofCutList[zRowIndex], isPolygon);
                        NCCode += roughCode;
                        firstCut = false;
                    }
                }
                // Bottom finishing is a single pass at zStart.
                if (InputPanelList[panelId] is PolygonBottomPanelInput)
                {
                    string bottomFinishCode = "";
                    bottomFinishCode += (InputPanelList[panelId] as PolygonBottomPanelInput).GetPolygonCodeBottomFinish(newGeom[geomIndex], patternPositions[i], OpData.MD.AxList);
                    AddDepthOfCut(ref bottomFinishCode, zStart, isPolygon);
                    NCCode += bottomFinishCode;
                }
                if (InputPanelList[panelId] is PolygonSidePanelInput)
                {
                    for (int zRowIndex = 0; zRowIndex < dofCutList.Count; zRowIndex++)
                    {
                        string sideFinishCode = "";
                        if (zRowIndex == dofCutList.Count - 1)
                        {
                            isLast = true;
                        }
                        sideFinishCode += (InputPanelList[panelId] as PolygonSidePanelInput).GetPolygonCodeSideFinish(newGeom[geomIndex], patternPositions[i], OpData.MD.AxList, firstCut, isLast);
                        AddDepthOfCut(ref sideFinishCode, dofCutList[zRowIndex], isPolygon);
                        NCCode += sideFinishCode;
                        firstCut = false;
                    }
                }
                // Chamfer code gets no depth line from AddDepthOfCut.
                if (InputPanelList[panelId] is PolygonChamferPanelInput)
                {
                    string chamferCode = "";
                    chamferCode += (InputPanelList[panelId] as PolygonChamferPanelInput).GetPolygonCodeChamfer(newGeom[geomIndex], patternPositions[i], OpData.MD.AxList);
                    NCCode += chamferCode;
                }
                // Trimming has to come before the approach. With axis orders other than 1 and 3
                // the approach puts a G0 line in second place, and TrimNCCode would then remove
                // it. These calls work only on this position's part of NCCode.
                string posCode = NCCode.Substring(posStart);
                NCCode = NCCode.Substring(0, posStart);
                // Only the flat path drops the second line of the block.
                if (!isPolygon)
                {
                    TrimNCCode(ref posCode);
                }
                GenerateApproachCode(ref posCode, zClear, axisOrder);
                // Only polygons get an abandon move; flats end the block without the retract to
                // zClear.
                if (isPolygon)
                {
                    GenerateAbandonCode(ref posCode, zClear, axisOrder);
                }
                NCCode += posCode;
                // Between positions, the rotation toward the next position is appended after the
                // current block.
                if (i < patternPositions.Count - 1)
                {
                    NCCode += patternPanel.GetRotationFirstPos(WtoRot, patternPositions[i + 1]);
                }
                // On the last position with a positioning plane, the coolant-end line comes before
                // the return to the plane; coolantEnded then prevents a second coolant-end line.
                if (i == patternPositions.Count - 1 && patternPlaneVal != "")
                {
                    string coolant = GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
                    NCCode += coolant;
                    coolantEnded = true;
                    NCCode += "G0 " + OpData.MD.WorkingAxis + Reader.CommaToDot(patternPlaneVal) + "\r\n";
                }
            }
            if (!coolantEnded)
            {
                NCCode += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
            }
            return NCCode;
        }

        /// <summary>
        /// Adds default words for optional inputs that were left blank, so later steps can count on
        /// them. For a polygon, SAng "0" and CornerVal "0" are added if missing; for a flat,
        /// SAngleFlat "0" is added if missing.
        /// </summary>
        private void AddOptionalValuesToGeomList(ref List<CNCWord> geometryLine)
        {
            bool G110 = false;
            // These flags start true and are cleared when the word is found; a true flag means the
            // word must be added.
            bool sagAdded = true;
            bool cornerValNeg = true;
            bool sagAddedFlat = true;
            CNCWord oneWord = new CNCWord();
            foreach (CNCWord oneAddress in geometryLine)
            {
                // The Polygon word alone decides which set of defaults is used.
                if (oneAddress.Address == eAddresses.Polygon.ToString())
                { 
                    G110 = true;
                    break;
                }
            }
            if (G110)
            {
                foreach (var item in geometryLine)
                {
                    if (item.Address == Circle.Address.SAng.ToString())
                    {
                        sagAdded = false;
                    }
                    if (item.Address == eAddresses.CornerVal.ToString())
                    {
                        cornerValNeg = false;
                    }
                }
                if(sagAdded)
                {
                    AddNCWordToList(ref geometryLine, Circle.Address.SAng.ToString(), "0");
                }
                if (cornerValNeg)
                {
                    AddNCWordToList(ref geometryLine, eAddresses.CornerVal.ToString(), "0");                    
                }
            }
            else
            {
                foreach (var item in geometryLine)
                {
                    if (item.Address == eAddresses.SAngleFlat.ToString())
                    {
                        sagAddedFlat = false;
                    }
                }
                if (sagAddedFlat)
                {
                    AddNCWordToList(ref geometryLine, eAddresses.SAngleFlat.ToString(), "0");
                }
            }            
        }

        /// <summary>
        /// Appends a new word at the end of the list; it does not check for an existing word with
        /// the same address.
        /// </summary>
        private void AddNCWordToList(ref List<CNCWord> geomLine, string address, string value)
        {
            CNCWord oneWord = new CNCWord
            {
                Address = address,
                Value = value,
            };
            geomLine.Add(oneWord);
        }

        /// <summary>
        /// Puts the panel's clearance distance on the far side of the first argument from the
        /// second. For example, with first = -10, second = 0 and clearance 2, sign is -1 and the
        /// result is -12.
        /// </summary>
        private double CalcClearanceValue(double zStart, double zEnd, int panelId)
        {
            // 2.0 is used when the panel is none of the four polygon panel types.
            double clearanceVal = 2.0;
            if (InputPanelList[panelId] is PolygonRoughingPanelInput)
            {
                clearanceVal = (InputPanelList[panelId] as PolygonRoughingPanelInput).GetClearanceVal();
            }
            if (InputPanelList[panelId] is PolygonBottomPanelInput)
            {
                clearanceVal = (InputPanelList[panelId] as PolygonBottomPanelInput).GetClearanceVal();
            }
            if (InputPanelList[panelId] is PolygonSidePanelInput)
            {
                clearanceVal = (InputPanelList[panelId] as PolygonSidePanelInput).GetClearanceVal();
            }
            if (InputPanelList[panelId] is PolygonChamferPanelInput)
            {
                clearanceVal = (InputPanelList[panelId] as PolygonChamferPanelInput).GetClearanceVal();
            }
            double sign = 1;
            if (zEnd > zStart)
            {
                sign = -1;
            }
            clearanceVal = zStart + sign * clearanceVal;
            return clearanceVal;
        }

        /// <summary>
        /// Returns the panel's approach and abandon axis order. It returns 0 for other panel types,
        /// which sends the approach and abandon helpers to their "other" branch.
        /// </summary>
        private int GetAxisOrder(int panelId)
        {
            int axOrder = 0;
            if (InputPanelList[panelId] is PolygonRoughingPanelInput)
            {
                axOrder = (InputPanelList[panelId] as PolygonRoughingPanelInput).GetApproachAbandonAxisOrder();
            }
            if (InputPanelList[panelId] is PolygonBottomPanelInput)
            {
                axOrder = (InputPanelList[panelId] as PolygonBottomPanelInput).GetApproachAbandonAxisOrder();
            }
            if (InputPanelList[panelId] is PolygonSidePanelInput)
            {
                axOrder = (InputPanelList[panelId] as PolygonSidePanelInput).GetApproachAbandonAxisOrder();
            }
            if (InputPanelList[panelId] is PolygonChamferPanelInput)
            {
                axOrder = (InputPanelList[panelId] as PolygonChamferPanelInput).GetApproachAbandonAxisOrder();
            }
            return axOrder;
        }

        /// <summary>
        /// Adds the retract to zClear at the end of the block, which must end with "\r\n". Order 1
        /// appends the axis word to the last line; order 3 appends a new G0 line; any other order
        /// inserts a G0 line before the last line.
        /// </summary>
        private void GenerateAbandonCode(ref string NCCode, double zClear, int axisOrder)
        {
            string clearCode = " " + OpData.MD.WorkingAxis + Reader.CommaToDot(zClear);
            // Length - 2 points at the final "\r", so an insert there stays on the last line.
            int linefeedPos = NCCode.Length - 2;
            if (axisOrder == 1)
            {
                NCCode = NCCode.Insert(linefeedPos, clearCode);
            }
            else
            {
                if (axisOrder == 3)
                {
                    clearCode = "G0" + clearCode + "\r\n";
                    NCCode = NCCode + clearCode;
                }
                else
                {
                    // Searches up to but not including the final "\n" and finds the end of the
                    // previous line. For example, "A\r\nB\r\n" gives index 2, so the G0 line goes
                    // in at 3, before "B". With no previous line the insert position is 0.
                    linefeedPos = (("" + NCCode).Substring(0, linefeedPos + 1)).LastIndexOf("\n");
                    linefeedPos++;
                    clearCode = "G0" + clearCode + "\r\n";
                    NCCode = NCCode.Insert(linefeedPos, clearCode);
                }
            }
        }

        /// <summary>
        /// Adds the move to zClear at the start of the block. Order 1 appends the axis word to the
        /// first line; order 3 puts a new G0 line first; any other order puts the G0 line second.
        /// </summary>
        private void GenerateApproachCode(ref string NCCode, double zClear, int axisOrder)
        {
            string clearCode = " " + OpData.MD.WorkingAxis + Reader.CommaToDot(zClear);
            // Points at the "\r" of the first line, so the order-1 insert keeps the word on that
            // line.
            int linefeedPos = NCCode.IndexOf("\n")-1;
            if (axisOrder == 1)
            {
                NCCode = NCCode.Insert(linefeedPos, clearCode);
            }
            else
            {
                if (axisOrder == 3)
                {
                    clearCode = "G0" + clearCode + "\r\n";
                    NCCode = NCCode.Insert(0,clearCode);
                }
                else
                {
                    // Moves just past the first line's "\n", making the G0 line the second line.
                    linefeedPos = linefeedPos + 2;
                    clearCode = "G0" + clearCode + "\r\n";
                    NCCode = NCCode.Insert(linefeedPos, clearCode);
                }
            }
        }

        /// <summary>
        /// Removes the second line with its line feed. For example, "L1\r\nL2\r\nL3\r\n" becomes
        /// "L1\r\nL3\r\n".
        /// </summary>
        private void TrimNCCode(ref string NCCode)
        {
            int firstLinePos = NCCode.IndexOf("\n")+1;
            int lengthToDelete = NCCode.Substring(firstLinePos).IndexOf("\n") + 1;
            NCCode = NCCode.Remove(firstLinePos, lengthToDelete);
        }

        /// <summary>
        /// For polygons only, inserts "G1 &lt;axis&gt;&lt;depth&gt;" as the second line. For
        /// example, "G0 X5\r\nG1 Y3\r\n" with depth -2 on Z becomes "G0 X5\r\nG1 Z-2\r\nG1 Y3\r\n".
        /// Flat code is returned unchanged.
        /// </summary>
        private void AddDepthOfCut(ref string roughCode, double cutDepth, bool isPolygon)
        {
            if(!isPolygon)
            {
                return;
            }
            string fCode = "";
            fCode += "G1 " + OpData.MD.WorkingAxis + Reader.CommaToDot(cutDepth) + "\r\n";
            int linefeedPos = roughCode.IndexOf("\n");
            roughCode = roughCode.Insert(linefeedPos + 1,fCode);
        }

        /// <summary>
        /// Parameters are named (zStart, zVal), but the caller passes (end depth, start depth).
        /// Bottom finishing and flats get one entry equal to zVal. Roughing and side finishing
        /// shift the second value by the allowance away from the first, then split the range into
        /// steps of the panel's depth of cut.
        /// </summary>
        private List<double> CalcDofCutList(double zStart, double zVal, int panelId, bool isPolygon)
        {
            List<double> dofCutList = new List<double>();
            if (InputPanelList[panelId] is PolygonBottomPanelInput || !isPolygon)
            {
                dofCutList.Add(zVal);
                return dofCutList;
            }
            double dof = 0.0;
            double allowance = 0.0;
            double sign = 1;
            // sign points from zVal toward zStart, so the allowance stops the cutting short of
            // zVal on the zStart side.
            if (zVal > zStart)
            {
                sign = -1;
            }
            if (InputPanelList[panelId] is PolygonRoughingPanelInput)
            {
                // Only roughing supplies an allowance; for side finishing it stays 0.
                dof = (InputPanelList[panelId] as PolygonRoughingPanelInput).GetDofCutAndAllowance(ref allowance);
            }
            if (InputPanelList[panelId] is PolygonSidePanelInput)
            {
                dof = (InputPanelList[panelId] as PolygonSidePanelInput).GetDofCut();
            }
            double zEnd = zVal + sign * allowance;
            // A zero depth of cut means a single pass at the adjusted depth.
            if (dof == 0)
            {
                dofCutList.Add(zEnd);
                return dofCutList;
            }
            dofCutList = Reader.CutDepthList(zStart, zEnd, dof);
            return dofCutList;
        }

        /// <summary>
        /// Halves every size and start-diameter word (Rad, StartDiam, RadFlat, StartDiamFlat) so
        /// they hold radii. For example, StartDiam 40 becomes 20.
        /// </summary>
        private void DiamToR(ref List<List<CNCWord>> geometryLine)
        {
            for (int i = 0; i < geometryLine.Count; i++)
            {
                foreach (CNCWord oneWord in geometryLine[i])
                {
                    if (oneWord.Address == Circle.Address.Rad.ToString() ||
                        oneWord.Address == eAddresses.StartDiam.ToString() ||
                        oneWord.Address == eAddresses.RadFlat.ToString() ||
                        oneWord.Address == eAddresses.StartDiamFlat.ToString())
                    {
                        double test = 0;
                        Reader.ToDoubleFromString(oneWord.Value, ref test);
                        test = test / 2;
                        oneWord.Value = Reader.CommaToDot(test);
                    }
                }
            }
        }

        /// <summary>
        /// Applies CalcNewRadius to each geometry list only when the geometry panel's type is set
        /// to across flats.
        /// </summary>
        private void RecalcRadius(ref List<List<CNCWord>> geometryLine)
        {
            if (GetRealcNeeded())
            {
                for (int i = 0; i < geometryLine.Count; i++)
                {
                    List<CNCWord> oneGeomList = geometryLine[i];
                    CalcNewRadius(ref oneGeomList);
                }
            }
        }

        /// <summary>
        /// Reads DiamType from the geometry panel itself, not from the word list; returns false
        /// when no geometry panel is found.
        /// </summary>
        private bool GetRealcNeeded()
        {
            bool isIR = false;
            int panelId = GetGeometryPanelId();
            if (panelId > -1)
            {
                if (InputPanelList[panelId].GetNCWord(eAddresses.DiamType.ToString()) == eAddresses.SideDistance.ToString())
                {
                    isIR = true;
                }
            }
            return isIR;
        }

        /// <summary>
        /// Converts an across-flats Rad into an across-corners size by dividing by cos(π / sides).
        /// For example, a hexagon across flats 20 becomes 20 / cos(30°) = 23.094.
        /// </summary>
        private void CalcNewRadius(ref List<CNCWord> oneGeomList)
        {
            // If there is no CHoles word, numOfsides stays 0 and the division below gives a
            // non-finite result.
            double numOfsides = 0;
            foreach (CNCWord oneWord in oneGeomList)
            {
                if (oneWord.Address == Circle.Address.CHoles.ToString())
                {
                    Reader.ToDoubleFromString(oneWord.Value, ref numOfsides);
                }
            }
            foreach (CNCWord oneWord in oneGeomList)
            {
                if (oneWord.Address == Circle.Address.Rad.ToString())
                {
                    double dist = -1;
                    Reader.ToDoubleFromString(oneWord.Value, ref dist);
                    double radius = dist / Math.Cos((Math.PI) / numOfsides);
                    oneWord.Value = Reader.CommaToDot(radius.ToString());
                }
            }
        }

        /// <summary>
        /// Reduces SAng and SAngleFlat with %, which keeps the sign. For example, 725 becomes 5 and
        /// -370 becomes -10.
        /// </summary>
        private void SimplifyStartAngle(ref List<List<CNCWord>> geometryLine)
        {
            for (int i = 0; i < geometryLine.Count; i++)
            {
                foreach (CNCWord oneWord in geometryLine[i])
                {
                    if (oneWord.Address == Circle.Address.SAng.ToString() || oneWord.Address == eAddresses.SAngleFlat.ToString())
                    {
                        double sAngle = 0;
                        Reader.ToDoubleFromString(oneWord.Value, ref sAngle);
                        sAngle = sAngle % 360;
                        oneWord.Value = Reader.CommaToDot(sAngle);
                    }
                }
            }
        }
    }
}
