/*
 * Generates NC program text for milling a regular polygon and its flats, with the variant chosen
 * by the panel type given to the constructor. Roughing and side finishing use GetPolygonRoughCode,
 * which splits the radial stock into passes. It rewrites the radius and corner words of a cloned
 * geometry list for each pass, calls GetPolygonCode to turn the circle points into a closed
 * contour with approach and retract, then wraps the joined passes with rapid moves from
 * AddRapidPos. Chamfering goes through the same path, but GetPolygonCode hands the contour back
 * through ref parameters instead of emitting text. GetFlatCode builds a one-sided flat-milling
 * description and passes it to OneSideMillingCode once per flat.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.Operations;
using SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem;

namespace SELRADOR.SubOpData.PolygonPanelInputListItem
{
    /// <summary>
    /// Holds only the panel type, the axis set and a reader helper, so one instance can be reused
    /// for several calls on the same panel.
    /// </summary>
    class PolygonCalc
    {
        /// <summary>
        /// Compared against PolygonOperation address names (Roughing, SideFinishing, Chamfering,
        /// BottomFinishing) to pick the branch in every public method.
        /// </summary>
        string panelType;
        AxesSpindles AxS;
        string FirstAxis { get { return AxS.FirstAxis; } }
        string SecondAxis { get { return AxS.SecondAxis; } }
        string WorkingAxis { get { return AxS.WorkingAxis; } }

        /// <summary>
        /// Keys of the four-entry list that AddRapidPos fills with the first and last in-plane
        /// coordinates found in the generated code.
        /// </summary>
        enum eAddresses
        {
            FirstPosFirstAx,
            FirstPosSecondAx,
            LastPosFirstAx,
            LastPosSecondAx,
        }
        /// <summary>
        /// Shared parsing and formatting helper used for every number-to-text and text-to-number
        /// conversion in this class.
        /// </summary>
        NCCodeRader Reader = new NCCodeRader();

        public PolygonCalc(string iPanelType, AxesSpindles iAxS)
        {
            this.panelType = iPanelType;
            AxS = iAxS;
        }

        /// <summary>
        /// Convenience overload for callers that don't need the chamfer contour or plane; it passes
        /// throwaway holders for those ref outputs.
        /// </summary>
        public string GetPolygonRoughCode(List<CNCWord> geomDataList, SortedList<string, double> panelDataList, PatternPositions patternpos, SortedList<string, Axis> AxList, bool isFirstAxDofCut, bool isLastAxDofCut,  ref string errMsg)
        {
            List<List<ContourLine>> convNCCodeListForChamfer = new List<List<ContourLine>>();
            ContourLine planesForChamfer = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

            return GetPolygonRoughCode(geomDataList, panelDataList, patternpos, AxList, isFirstAxDofCut, isLastAxDofCut, ref convNCCodeListForChamfer, ref planesForChamfer, ref errMsg);
        }

        /// <summary>
        /// Reads the tool and allowance values from panelDataList and the polygon words from
        /// geomDataList. It converts them to circumscribed radii, builds the list of pass radii,
        /// and emits one closed contour per pass. Returns null when CheckParameters rejects the
        /// corner size or stock radius. It writes a raised abandon radius back into panelDataList
        /// when that radius is smaller than the step.
        /// </summary>
        public string GetPolygonRoughCode(List<CNCWord> geomDataList, SortedList<string, double> panelDataList, PatternPositions patternpos, SortedList<string, Axis> AxList, bool isFirstAxDofCut, bool isLastAxDofCut,  ref List<List<ContourLine>> convNCCodeListForChamfer, ref ContourLine planesForChamfer, ref string errMsg)
        {            
            double startRad = -1;
            double endRad = -1;
            double voidRad = -1;
            double defaultVal = 0;
            int approachID = -1;
            List<double> cutDepthList = null;
            SortedList<string, string> geomSortedList = new SortedList<string, string>();
            List<string> neededAddresses = new List<string>();

            // RadDofCut is a percentage of the tool diameter, e.g. 40 with a 10 mm tool gives a
            // step of 4.
            double cutLimit = panelDataList[PolygonRoughingPanelInput.eAddresses.RadDofCut.ToString()] / 100;
            double dia = panelDataList[SubOpDataBase.ToolAddresses.Diameter.ToString()];
            double sideAllow = panelDataList[PolygonRoughingPanelInput.eAddresses.SideAllow.ToString()];
            double abandonRadius = panelDataList[PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString()];
            double safetyMargin = panelDataList[PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString()]; 


            // Missing words come back as empty strings, so ConvertStringToDouble falls back to
            // defaultVal (0) for them.
            neededAddresses = new List<string>() { Circle.Address.CHoles.ToString(),
                Operations.PolygonOperation.eAddresses.StartDiam.ToString(), Circle.Address.Rad.ToString(),
                Operations.PolygonOperation.eAddresses.CornerVal.ToString()};

            geomSortedList = GetValueFromListByAddress(geomDataList, neededAddresses);

            int holeNum = Reader.ToIntFromString(geomSortedList[Circle.Address.CHoles.ToString()]);
            endRad = ConvertStringToDouble(geomSortedList[Circle.Address.Rad.ToString()], defaultVal);
            startRad = ConvertStringToDouble(geomSortedList[Operations.PolygonOperation.eAddresses.StartDiam.ToString()], defaultVal);
            // Keeps the stock radius before the 1/cos(phi) scaling below; AddRapidPos places the
            // entry and exit rapids outside this radius.
            voidRad = startRad;

            // Side finishing makes start and end equal, so CalcCutDepthList yields the single
            // final radius.
            if (panelType == Operations.PolygonOperation.eAddresses.SideFinishing.ToString())
            {
                startRad = endRad;
            }

            double cornerVal = ConvertStringToDouble(geomSortedList[Operations.PolygonOperation.eAddresses.CornerVal.ToString()], defaultVal);
            bool isFirstApproach = isFirstAxDofCut;

            bool isFillet = false;
            double filletVal = GetRadFilletVal(geomDataList, ref isFillet);
            double cutStep = cutLimit * dia;

            // phi is half the central angle per side and alpha half the interior angle, e.g. 6
            // sides give phi = 30° and alpha = 60°.
            double phi = Math.PI / holeNum;
            double alpha = (holeNum - 2) * phi / 2;
            // Dividing by cos(phi) turns a flat-to-centre distance into a vertex radius. The side
            // allowance grows the vertex radius the same way, e.g. 0.5 on a hexagon adds 0.577.
            startRad = startRad / Math.Cos(phi);
            endRad = endRad + sideAllow / Math.Cos(phi);
            // Side length from the vertex radius, e.g. 6 sides at radius 10 give 10.
            double sideLength = 2 * endRad * Math.Sin(phi);

            // A zero percentage means one step covering the whole radial stock.
            if (cutLimit == 0) cutStep = startRad - endRad;
            // A fillet value is turned into its tangent length along the side, e.g. radius 2 on a
            // hexagon gives 2 / tan 60° ≈ 1.155. CheckParameters compares this against half the
            // side.
            if (isFillet) cornerVal = cornerVal / Math.Tan(alpha);

            // GetPolygonCode reads the abandon radius from this same dictionary, so raising it
            // here affects every pass.
            if (abandonRadius < cutStep) panelDataList[PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString()] = cutStep + 0.5;

            cutDepthList = CalcCutDepthList(startRad, endRad, cutStep, phi);

            // The words are rewritten on every pass, so they are changed on a copy to leave the
            // caller's list as it was.
            ListClone LC = new ListClone();
            List<CNCWord> geomDataListLocal = LC.GetListClone(geomDataList);

            if (!CheckParameters(cornerVal, sideLength, voidRad, endRad, phi))
            {                
                return null;
            }

            string code = "";
            List<string> allGeomCode = new List<string>();
            string allGeomCodeAsString = "";

            bool firstDepth = true;

            // The loop bound is re-read each time because the chamfer branch below may append one
            // extra pass to cutDepthList.
            for (int i = 0; i < cutDepthList.Count; i++)
            {
                foreach (CNCWord cncword in geomDataListLocal)
                {
                    if (cncword.Address == Circle.Address.Rad.ToString())
                    {
                        cncword.Value = Reader.CommaToDot(cutDepthList[i]);                        
                    }
                    if (cncword.Address == Operations.PolygonOperation.eAddresses.CornerVal.ToString())
                    {
                        // Rc is the radial stock still left at the vertex on this pass; it grows
                        // the corner so intermediate passes round the corners more than the final
                        // one.
                        double Rc = cutDepthList[i] - endRad;
                        // Triangles use only two thirds of the remaining stock for the corner.
                        if (holeNum == 3)
                        {
                            Rc = Rc * 2 / 3;
                        }
                        // For a chamfer the vertex stock is projected onto the chamfer size via (1
                        // - cos phi) / cos alpha.
                        if (!isFillet)
                        {
                            Rc = Rc * (1 - Math.Cos(phi)) / Math.Cos(alpha);
                        }
                                                        
                        double Rres = filletVal + Rc;
                        // LLres is how far the corner reaches along each side: radius / tan(alpha)
                        // for a fillet, radius * (1 + sin alpha) for a chamfer, or the radius
                        // itself for a chamfered triangle.
                        double LLres = Rres / Math.Tan(alpha);
                        if (!isFillet)
                        {
                            if (holeNum != 3)
                            {
                                LLres = Rres * (1 + Math.Sin(alpha));
                            }
                            else
                            {
                                LLres = Rres;
                            }
                        }

                        // l is half the side length at this pass radius; a corner reaching further
                        // than l would overlap the next corner.
                        double l = cutDepthList[i] * Math.Sin(phi);

                        if (LLres > l)
                        {
                            if (!isFillet)
                            {
                                // The chamfer is clamped to fit the half side. On the last pass
                                // the final corner value is restored, but only after checking
                                // whether the step from the previous pass plus the corner change
                                // exceeds cutStep.
                                Rres = l / (1 + Math.Sin(alpha));
                                if (i == cutDepthList.Count - 1)
                                {
                                    // cutDepthList[i - 1] exists here because Count > 1 and i is
                                    // the last index.
                                    if (firstDepth && cutDepthList.Count > 1)
                                    {
                                        if ((cutDepthList[i - 1] - cutDepthList[i]) * Math.Cos(phi) + Math.Abs(Rres - filletVal) * Math.Cos(alpha) > cutStep)
                                        {
                                            // Repeats the last radius as one more pass. On that
                                            // pass firstDepth is false, so it takes the else
                                            // branch and cuts with the final corner value.
                                            cutDepthList.Add(cutDepthList[i]);
                                        }
                                        else
                                        {
                                            Rres = filletVal;
                                        }
                                        firstDepth = false;
                                    }
                                    else
                                    {
                                       Rres = filletVal;
                                    }
                                }
                            }
                            else
                            {
                                // A fillet that is too big is set just under the flat-to-centre
                                // distance of this pass.
                                Rres = cutDepthList[i] * Math.Cos(phi) * 0.9999;
                            }
                        }
                        cncword.Value = Reader.CommaToDot(Rres);
                    }
                }

                // approachID is passed by ref so the approach index chosen for one pass carries
                // over to the next.
                code = GetPolygonCode(geomDataListLocal, panelDataList, patternpos, AxList, isFirstApproach, ref approachID, ref convNCCodeListForChamfer, ref planesForChamfer, ref errMsg);
                allGeomCode.Add(code);
                isFirstApproach = false;
            }

            for (int i = 0; i < allGeomCode.Count; i++)
            {
                allGeomCodeAsString += allGeomCode[i] + "\r\n";
            }
            // Each pass ends with a line break, so a chamfer run with one pass and no emitted text
            // reaches AddRapidPos as exactly "\r\n".
            AddRapidPos(ref allGeomCodeAsString, AxList, voidRad, dia, safetyMargin, isFirstAxDofCut, isLastAxDofCut);
            return allGeomCodeAsString;
        }

        /// <summary>
        /// Builds one closed polygon contour at the radius in geomDataList and adds the corner
        /// words. For chamfering it returns empty text plus the contour and work plane through the
        /// ref outputs. Otherwise it adds approach and retract through Abandon and returns the
        /// joined NC lines. It appends the first two pattern words to geomDataList, so that list
        /// grows on every call.
        /// </summary>
        public string GetPolygonCode(List<CNCWord> geomDataList, SortedList<string, double> panelDataList, PatternPositions patternpos, SortedList<string, Axis> AxList, bool isFirstApproach, ref int approachID, ref List<List<ContourLine>> convNCCodeListForChamfer, ref ContourLine planesForChamfer, ref string errMsg)
        {            
            List<CNCWord> pattern = Reader.BuildNCWordList(patternpos.GetPosVal(), ref errMsg);
            Reader.GetNCWordsSortedList(geomDataList);
            Circle circle = new Circle();
            if (pattern.Count > 1)
            {
                // Appended after the geometry words, so GetValueFromListByAddress (last match
                // wins) sees these values over any earlier ones.
                geomDataList.Add(pattern[0]);
                geomDataList.Add(pattern[1]);
            }

            string allGeomCode = "";
            List<PatternPositions> calcedPositions = circle.CalculatePoints(geomDataList, FirstAxis, SecondAxis, false, AxList, ref errMsg);
            // Repeating the first vertex closes the contour; the first and last entries then hold
            // the same point.
            calcedPositions.Add(calcedPositions[0]);

            List<string> calcedPos = new List<string>();

            foreach (PatternPositions pos in calcedPositions)
            {
                calcedPos.Add(pos.GetPosVal());
            }

            SortedList<string, string> geomSortedList = new SortedList<string, string>();
            List<string> neededAddresses = new List<string>() { Circle.Address.CHoles.ToString(), Circle.Address.Rad.ToString(), Circle.Address.SAng.ToString(), 
                Operations.PolygonOperation.eAddresses.StartDiam.ToString() };

            double defaultVal = 0;
            geomSortedList = GetValueFromListByAddress(geomDataList, neededAddresses);

            int holeNum = Reader.ToIntFromString(geomSortedList[Circle.Address.CHoles.ToString()]);
            double partRad = ConvertStringToDouble(geomSortedList[Circle.Address.Rad.ToString()], defaultVal);

            Abandon Abandon = new Abandon(AxS);

            double toolRad = panelDataList[SubOpDataBase.ToolAddresses.Diameter.ToString()] / 2;
            bool isRight = panelDataList[SubOpDataBase.ToolAddresses.Rotation.ToString()] == 1;
            bool isUp = panelDataList[PolygonRoughingPanelInput.eAddresses.Direction.ToString()] == 1;
            double abandonRadius = panelDataList[PolygonRoughingPanelInput.eAddresses.AbandonRadius.ToString()];
            string partSide = ContourFinishingPanelBase.EAddresses.Outside.ToString();
            // Approach distance is 10% of the side length capped at 0.5, e.g. 6 sides at radius 10
            // give min(0.5, 1.0) = 0.5, and radius 2 gives 0.2.
            double aproachDist = Math.Min(0.5, partRad * 2 * Math.Sin(Math.PI / holeNum) * 0.1);
            double radToDist = 1;
            string app = ContourFinishingPanelBase.EAddresses.ToLine.ToString();
            bool fillet = false;            
            
            double filletChamferVal = GetRadFilletVal(geomDataList, ref fillet);
            // The corner word goes only on interior points, so the closing vertex (first and last
            // entry) has no corner yet.
            AddFilletChamfer(ref calcedPos, filletChamferVal, fillet);
            CalcContourPoints Calc = new CalcContourPoints(FirstAxis, SecondAxis, null);
            string TransParams = "";
            List<bool> AddChamferLines = new List<bool>();

            List<ContourLine> convertedNCCodeList = Calc.ConvertListToDXFAndPocketRoughing(calcedPos, AxList[FirstAxis].IsDiam, AxList[SecondAxis].IsDiam, ref TransParams, ref AddChamferLines,false);

            // To round the closing vertex, the second-to-last, last and second converted entries
            // are rebuilt into a three-point list. AddFilletChamfer then puts the corner word on
            // the middle point. The converted result replaces the first and last entries of the
            // main list, minus its own first entry.
            if (filletChamferVal > 0)
            {
                List<ContourLine> tempList = new List<ContourLine>();
                tempList.Add(convertedNCCodeList[convertedNCCodeList.Count - 2]);
                tempList.Add(convertedNCCodeList[convertedNCCodeList.Count - 1]);
                tempList.Add(convertedNCCodeList[1]);
                ListClone LC = new ListClone();
                // Cloned so that removing the G word doesn't alter the entries still held in
                // convertedNCCodeList.
                tempList = LC.GetListClone(tempList);
                tempList[0].CurrentContour.Remove("G");
                tempList[1].CurrentContour.Remove("G");
                tempList[2].CurrentContour.Remove("G");
                List<string> tempCalcedPos = new List<string>();
                tempCalcedPos.Add(Reader.JoinNCWord(tempList[0].CurrentContour));
                tempCalcedPos.Add(Reader.JoinNCWord(tempList[1].CurrentContour));
                tempCalcedPos.Add(Reader.JoinNCWord(tempList[2].CurrentContour));
                AddFilletChamfer(ref tempCalcedPos, filletChamferVal, fillet);
                List<ContourLine> addedContourLine = Calc.ConvertListToDXFAndPocketRoughing(tempCalcedPos, false, false, ref TransParams, ref AddChamferLines, false);
                convertedNCCodeList.RemoveAt(0);
                convertedNCCodeList.RemoveAt(convertedNCCodeList.Count - 1);
                addedContourLine.RemoveAt(0);
                convertedNCCodeList.AddRange(addedContourLine);
            }
            else
            {
                // With no corner value, any corner word the conversion produced is normalised to a
                // zero radius.
                for (int i = 0; i < convertedNCCodeList.Count; i++)
                {
                    if (convertedNCCodeList[i].CurrentContour.ContainsKey(",R") || convertedNCCodeList[i].CurrentContour.ContainsKey(",C"))
                    {
                        convertedNCCodeList[i].CurrentContour.Remove(",R");
                        convertedNCCodeList[i].CurrentContour.Remove(",C");
                        convertedNCCodeList[i].CurrentContour.Add(",R", 0);
                    }
                }
                // Integer division truncates toward zero, so the initial -1 becomes 0 + 1 = 1. The
                // index is then wrapped into the list, and 0 maps to the last entry.
                approachID = approachID / 2 + 1;
                if (approachID > convertedNCCodeList.Count - 1)
                {
                    approachID = approachID % convertedNCCodeList.Count;
                }
                if (approachID == 0)
                {
                    approachID = convertedNCCodeList.Count - 1;
                }
            }

            if (panelType == Operations.PolygonOperation.eAddresses.Chamfering.ToString())
            {
                neededAddresses = new List<string>() { "Z", "B" };
                geomSortedList = GetValueFromListByAddress(geomDataList, neededAddresses);
                // The chamfer work plane is the sum of the Z and B word values; missing words read
                // as empty strings.
                double workPlane = Reader.ToDoubleFromString(geomSortedList["Z"]) + Reader.ToDoubleFromString(geomSortedList["B"]);
                return allGeomCode + GetChamferCode(convertedNCCodeList, workPlane, ref convNCCodeListForChamfer, ref planesForChamfer);
            }
            else
            {
                // Only an unset or out-of-range index falls back to GetApproachID.
                if (approachID == -1 || approachID > convertedNCCodeList.Count - 1)
                {
                    approachID = GetApproachID(convertedNCCodeList);
                }
                Abandon.AddAbandon(ref convertedNCCodeList, partSide, abandonRadius, toolRad, isRight, isUp, app, approachID, aproachDist, false, radToDist, null, false,0, ref errMsg);

                // Diameter-programmed axes have their coordinates converted after the contour is
                // built in radius values.
                if (AxList[FirstAxis].IsDiam)
                {
                    Reader.AxisToDiameter(FirstAxis, convertedNCCodeList);
                }
                if (AxList[SecondAxis].IsDiam)
                {
                    Reader.AxisToDiameter(SecondAxis, convertedNCCodeList);
                }
                for (int i = 0; i < convertedNCCodeList.Count; i++)
                {
                    if (filletChamferVal == 0)
                    {

                        // The first three and last three lines are left without the zero-radius
                        // word; every line between them that lacks one gets ,R0.
                        if ((i > 2) && (i < convertedNCCodeList.Count - 3) && !convertedNCCodeList[i].CurrentContour.ContainsKey(",R"))
                        {
                            convertedNCCodeList[i].CurrentContour.Add(",R", 0);
                        }
                    }
                    allGeomCode += Reader.JoinNCWord(convertedNCCodeList[i].CurrentContour) + "\r\n";
                }

                return allGeomCode;
            }
        }

        /// <summary>
        /// Produces flat-milling code for one or two flats. It reads tool and allowance values by
        /// panel type, converts the flat geometry into a start point, length and width, and calls
        /// the matching OneSideMillingCode method once per flat. Returns null when the flat size is
        /// larger than the start diameter.
        /// </summary>
        public string GetFlatCode(List<CNCWord> geomDataList, SortedList<string, double> panelDataList, PatternPositions patternpos, AxesSpindles AxS)
        {
            string code = "";
            List<List<CNCWord>> geomListList = new List<List<CNCWord>>();

            double dia = 0, rad = 0, safetyMargin = 0, dofCut = 0, sideAllow = 0, abandon = 2, bottomAllow = 0;
            string direction = "", cutDirection = ""; ;
            double toolAngle = 90, toolSmallDiam = 0, chamfer = 0, toolWPoint = 0, toolBPoint = 0;
            double cuttingDiam = 0, outofDepth = 0, cuttingPlunge = 0;
            dia = panelDataList[SubOpDataBase.ToolAddresses.Diameter.ToString()];
            safetyMargin = panelDataList[PolygonRoughingPanelInput.eAddresses.RadialClearance.ToString()];
            direction = panelDataList[PolygonRoughingPanelInput.eAddresses.Direction.ToString()].ToString();

            if (!(panelType == Operations.PolygonOperation.eAddresses.Chamfering.ToString()))
            {
                // Radial step as a share of the tool diameter, e.g. 50 with a 10 mm tool gives 5.
                rad = panelDataList[PolygonRoughingPanelInput.eAddresses.RadDofCut.ToString()] / 100 * dia;
                sideAllow = panelDataList[PolygonRoughingPanelInput.eAddresses.SideAllow.ToString()];
                bottomAllow = panelDataList[PolygonRoughingPanelInput.eAddresses.BottomAllow.ToString()];
                abandon = panelDataList[PolygonRoughingPanelInput.eAddresses.AxClearance.ToString()];
                cutDirection = panelDataList[PolygonRoughingPanelInput.eAddresses.AxDofCut.ToString()].ToString();
            }
            else
            {
                chamfer = panelDataList["I"];
                toolAngle = panelDataList[SubOpDataBase.ToolAddresses.Angle.ToString()];
                toolWPoint = panelDataList[ContourChamferPanelInput.EChamFErAddresses.ToolWPoint.ToString()];
                toolSmallDiam = panelDataList[SubOpDataBase.ToolAddresses.SmallDiam.ToString()];
                // Axial length of the tool's cone from small to full diameter, e.g. diameter 10,
                // small diameter 2 and angle 90° give 4 / tan 45° = 4.
                toolBPoint = (dia - toolSmallDiam) / 2 / Math.Tan(toolAngle / 180 * Math.PI / 2);
                abandon = panelDataList[ContourFinishingPanelBase.EAddresses.Clearance.ToString()];
                // toolAngle comes back halved, so the chamfer code below receives the half angle.
                GetChamferData(ref toolAngle, ref toolSmallDiam, chamfer, dia, toolBPoint, toolWPoint, ref cuttingDiam, ref outofDepth, ref cuttingPlunge);
            }
            // correct special panel values
            NewValueDirectionAndDofCut(ref direction, ref cutDirection);
            // Reset by CreateGeomListForOneSideMilling to 1 or 2 flats, or -1 on bad geometry.
            int sideNum = 1;
            geomListList = CreateGeomListForOneSideMilling(geomDataList, safetyMargin, ref sideNum);
            if (sideNum == -1)
            {
                return null;
            }
            OpenGeomMillingPanelInputBase.EErrors err = OpenGeomMillingPanelInputBase.EErrors.No;
            OneSideMillingCode milling = new OneSideMillingCode(AxS);            
            for (int i = 0; i < sideNum; i++)
            {
                // The second flat reuses the same geometry list with the start angle turned by
                // 180°, which changes it for any later use.
                if (i == 1)
                {
                    ModifyAngle(ref geomListList);
                }
                if (panelType == Operations.PolygonOperation.eAddresses.Roughing.ToString())
                {

                    code += milling.GetOneSideRoughCode(geomListList, dia, rad, cutDirection, sideAllow, bottomAllow, abandon, direction, ref err, safetyMargin);
                }
                if (panelType == Operations.PolygonOperation.eAddresses.BottomFinishing.ToString())
                {

                    code += milling.GetOneSideBottomFinishCode(geomListList, dia, rad, cutDirection, sideAllow, abandon, direction, ref err, safetyMargin);
                }
                if (panelType == Operations.PolygonOperation.eAddresses.SideFinishing.ToString())
                {
                    code += milling.GetOneSideFinishCode(geomListList, dia, cutDirection, bottomAllow, abandon, direction, ref err, safetyMargin);
                }
                if (panelType == Operations.PolygonOperation.eAddresses.Chamfering.ToString())
                {
                    code += milling.GetOneSideChamferCode(geomListList, cuttingDiam, chamfer, toolAngle, outofDepth, toolSmallDiam, abandon, direction, cuttingPlunge, safetyMargin);
                }
            }
            return code;
        }
 
        /// <summary>
        /// Returns empty text; the contour goes out as the only group of convertedIslandNCCodeList,
        /// and the work plane as a one-word ContourLine in planes.
        /// </summary>
        public string GetChamferCode(List<ContourLine> iConvertedNCCodeList, double workPlane, ref List<List<ContourLine>> convertedIslandNCCodeList, ref ContourLine planes)
        {
            string code = "";
            List<List<ContourLine>> tempList = new List<List<ContourLine>>();
            tempList.Add(iConvertedNCCodeList);
            convertedIslandNCCodeList = tempList;
            planes = null;
            ContourLine planeList = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);
            planeList.CurrentContour.Add(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), workPlane);
            planes = planeList;
            return code;
        }

        /// <summary>
        /// Wraps the pass code with an entry rapid and a return move. Both end on a circle of
        /// radius startRad + toolDiam / 2 + safetyMargin, at the angles of the first and last
        /// in-plane coordinates found in the code. Each is added only when that point lies further
        /// out along the first axis than the coordinate it was derived from.
        /// </summary>
        private void AddRapidPos(ref string ncCode, SortedList<string, Axis> AxList, double startRad, double toolDiam, double safetyMargin, bool isFirstAxDofCut, bool isLastDofCut)
        {
            string addAsText1 = "";
            string addAsText2 = "";

            double val1First, val2First, val1Last, val2Last, ang1, ang2;
            double AngComp1 = 1.0;
            double AngComp2 = 1.0;
            SortedList<string, double> firstLastPos = new SortedList<string, double>();
            double chamfer = 0.2;

            // A single empty pass (the chamfer case) gets only the working-axis move and no
            // rapids.
            if (ncCode == "\r\n")
            {
                ncCode = "G1 " + WorkingAxis + "I" + Reader.CommaToDot(chamfer) + "\r" + "\n";
                return;
            }



            LoadFirstLastPos(firstLastPos);
            SetFirstLastPos(ref firstLastPos, ncCode);

            ang1 = Math.Atan2(firstLastPos[eAddresses.FirstPosSecondAx.ToString()], firstLastPos[eAddresses.FirstPosFirstAx.ToString()]);
            ang2 = Math.Atan2(firstLastPos[eAddresses.LastPosSecondAx.ToString()], firstLastPos[eAddresses.LastPosFirstAx.ToString()]);

            // E.g. startRad 20, tool 10 and margin 2 give radius 27, so a first point at angle 0
            // yields (27, 0).
            val1First = (startRad + toolDiam / 2 + safetyMargin) * Math.Cos(ang1) * AngComp1;
            val2First = (startRad + toolDiam / 2 + safetyMargin) * Math.Sin(ang1) * AngComp2;

            val1Last = (startRad + toolDiam / 2 + safetyMargin) * Math.Cos(ang2) * AngComp1;
            val2Last = (startRad + toolDiam / 2 + safetyMargin) * Math.Sin(ang2) * AngComp2;

            // The entry rapid is also gated by isFirstAxDofCut.
            if (Math.Abs(val1First) > Math.Abs(firstLastPos[eAddresses.FirstPosFirstAx.ToString()]) & isFirstAxDofCut)
            {
                //MOVE TO EDGED
                addAsText1 = "G0" + " " + FirstAxis + Reader.CommaToDot(val1First) + " "
                                                + SecondAxis + Reader.CommaToDot(val2First) +
                                                "\r" + "\n";
                ncCode = ncCode.Insert(0, addAsText1);
            }
            if (Math.Abs(val1Last) > Math.Abs(firstLastPos[eAddresses.LastPosFirstAx.ToString()]))
            {
                //RETURN MOVE TO EDGE 
                addAsText2 += "G1" + " " + WorkingAxis + "I" + Reader.CommaToDot(chamfer) + "\r" + "\n";
                // Side finishing skips the outward rapid unless this is the last depth cut.
                if (!(panelType == Operations.PolygonOperation.eAddresses.SideFinishing.ToString()) || isLastDofCut)
                {
                    addAsText2 += "G0" + " " + FirstAxis + Reader.CommaToDot(val1Last) + " "
                                        + SecondAxis + Reader.CommaToDot(val2Last) + "\r" + "\n";
                }
                ncCode += addAsText2;
            }
        }

        /// <summary>
        /// Creates the four keys so SetFirstLastPos can assign them through the indexer.
        /// </summary>
        private void LoadFirstLastPos(SortedList<string, double> firstLastPos)
        {
            firstLastPos.Add(eAddresses.FirstPosFirstAx.ToString(), 0);
            firstLastPos.Add(eAddresses.FirstPosSecondAx.ToString(), 0);
            firstLastPos.Add(eAddresses.LastPosFirstAx.ToString(), 0);
            firstLastPos.Add(eAddresses.LastPosSecondAx.ToString(), 0);
        }

        /// <summary>
        /// isHit selects the first occurrence of each axis letter and !isHit the last one.
        /// </summary>
        private void SetFirstLastPos(ref SortedList<string, double> firstLastPos, string ncCode)
        {
            bool isHit = true;
            firstLastPos[eAddresses.FirstPosFirstAx.ToString()] = ExtractCoordinateFromString(ncCode, FirstAxis, isHit);
            firstLastPos[eAddresses.FirstPosSecondAx.ToString()] = ExtractCoordinateFromString(ncCode, SecondAxis, isHit);
            firstLastPos[eAddresses.LastPosFirstAx.ToString()] = ExtractCoordinateFromString(ncCode, FirstAxis, !isHit);
            firstLastPos[eAddresses.LastPosSecondAx.ToString()] = ExtractCoordinateFromString(ncCode, SecondAxis, !isHit);
        }

        /// <summary>
        /// Finds the first or last occurrence of the axis name and reads the number after it, up to
        /// the next space, carriage return or end of text. E.g. "G1 X12.5 Y3\r\n" with X gives
        /// "12.5". A missing axis gives index 0, so parsing starts at the beginning of the text.
        /// Positions below 1 are replaced by 1000 so that Math.Min ignores them.
        /// </summary>
        private double ExtractCoordinateFromString(string ncCode, string axis, bool isFirst)
        {
            int spacePos = -1;
            int retPos = -1;
            int axisPos = -1;
            int lineLength = -1;

            string activLine = "";
            activLine += ncCode;
            if (isFirst)
            {
                axisPos = activLine.IndexOf(axis) + 1;
            }
            else
            {
                axisPos = activLine.LastIndexOf(axis) + 1;
            }

            activLine = activLine.Substring(axisPos);
            spacePos = activLine.IndexOf(" ");
            retPos = activLine.IndexOf("\r");
            lineLength = activLine.Length;
            if (spacePos < 1) spacePos = 1000;
            if (retPos < 1) retPos = 1000;
            if (lineLength < 1) lineLength = 1000;

            spacePos = Math.Min(spacePos, retPos);
            spacePos = Math.Min(spacePos, lineLength);

            activLine = activLine.Substring(0, spacePos);

            return Reader.ToDoubleFromString(activLine);
        }

        /// <summary>
        /// Steps are computed between the flat-to-centre distances (radius × cos phi), so cutStep
        /// is measured perpendicular to the sides. The results are then scaled back to vertex
        /// radii.
        /// </summary>
        private List<double> CalcCutDepthList(double startRad, double endRad, double step,double phi)
        {
            List<double> depthList = null;
            startRad = startRad * Math.Cos(phi);
            endRad = endRad * Math.Cos(phi);
            depthList = Reader.CutDepthList(startRad, endRad, step);
            for (int i = 0; i < depthList.Count; i++)
            {
                depthList[i] = depthList[i] / Math.Cos(phi);
            }
            if (depthList.Count > 1)
            {
                // Drops the second-to-last value when it equals the last, so the final radius
                // isn't cut twice.
                if (Reader.IsTheSameDoubles(depthList[depthList.Count - 2], depthList.Last()))
                {
                    depthList.RemoveAt(depthList.Count - 2);
                }
            }
            return depthList;
        }

        /// <summary>
        /// Returns the first matching value or "". valFound is set to true only on a match and is
        /// otherwise left unchanged.
        /// </summary>
        private string GetValueFromListByAddress(List<CNCWord> geomDataList, string address, ref bool valFound)
        {
            string retVal = "";

            foreach (CNCWord cNCWord in geomDataList)
            {
                if (cNCWord.Address == address)
                {
                    retVal = cNCWord.Value;
                    valFound = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Every requested address starts as "", so lookups of absent words read empty rather than
        /// throwing. When a word occurs more than once, the last occurrence wins. Duplicate entries
        /// in addresses make SortedList.Add throw.
        /// </summary>
        private SortedList<string, string> GetValueFromListByAddress(List<CNCWord> geomDataList, List<string> addresses)
        {
            SortedList<string, string> retList = new SortedList<string, string>();

            for (int i = 0; i < addresses.Count; i++)
            {
                retList.Add(addresses[i], "");
            }
            foreach (CNCWord cNCWord in geomDataList)
            {
                foreach (string address in addresses)
                {
                    if (cNCWord.Address == address)
                    {
                        retList[address] = cNCWord.Value;
                    }
                }
            }

            return retList;
        }

        private double GetRadFilletVal(List<CNCWord> geomDataList, ref bool isFillet)
        {
            // The first lookup's flag is discarded: isFillet is reset and then set only by the
            // presence of a Fillet word, whatever its value.
            double filletVal = Reader.ToDoubleFromString(GetValueFromListByAddress(geomDataList, Operations.PolygonOperation.eAddresses.CornerVal.ToString(), ref isFillet));
            isFillet = false;
            GetValueFromListByAddress(geomDataList, Operations.PolygonOperation.eAddresses.Fillet.ToString(), ref isFillet);
            return filletVal;
        }

        /// <summary>
        /// Prefixes every point with G1 and appends " ,R&lt;val&gt;" (fillet) or " ,C&lt;val&gt;"
        /// (chamfer) to all but the first and last points. E.g. a closed hexagon with 7 points gets
        /// the corner word on indices 1 to 5.
        /// </summary>
        private void AddFilletChamfer(ref List<string> calcedPos, double filletChamferVal, bool isFillet)
        {
            string addText = "";
            if (isFillet)
            {
                addText += " ,R";
            }
            else
            {
                addText += " ,C";
            }
            addText += Reader.CommaToDot(filletChamferVal);

            for (int i = 0; i < calcedPos.Count; i++)
            {
                calcedPos[i] = "G1 " + calcedPos[i];
            }

            for (int i = 1; i < calcedPos.Count - 1; i++)
            {
                calcedPos[i] = calcedPos[i] + " " + addText;
            }
        }

        /// <summary>
        /// Only an empty string yields the default; any other text goes to the reader.
        /// </summary>
        private double ConvertStringToDouble(string toConvert, double defaultVal)
        {
            double converted = defaultVal;
            if (toConvert != "")
            {
                converted = Reader.ToDoubleFromString(toConvert);
            }
            return converted;
        }

        /// <summary>
        /// The corner must fit within half a side, and the stock radius must reach at least the
        /// final flat-to-centre distance. E.g. 6 sides at radius 10 allow a corner up to 5 and need
        /// stock ≥ 8.66.
        /// </summary>
        private bool CheckParameters(double cornerVal, double sideLength, double stockRad, double endRad, double phi)
        {
            bool retVal = false;
            endRad = endRad * Math.Cos(phi);
            if (cornerVal <= sideLength / 2 && stockRad >= endRad)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Starts at the last contour entry and, while its first-axis value is ≤ 0 or its
        /// second-axis value is negative, steps back to the previous entry with G = 1. If the walk
        /// reaches index 0, it falls back to the last visited entry whose first-axis value was
        /// positive, or to the last entry. Index 0 is moved to 1. Every visited entry must hold
        /// both axis words, and stepped-over entries a G word.
        /// </summary>
        private int GetApproachID(List<ContourLine> convertedNCCodeList)
        {           
            int count = convertedNCCodeList.Count - 1;
            int count2 = convertedNCCodeList.Count - 1;
            double val1 = convertedNCCodeList[count].CurrentContour[FirstAxis];
            double val2 = convertedNCCodeList[count].CurrentContour[SecondAxis];
            while (val1 <= 0 || val2 < 0)
            {
                int i = 1;
                for (i = 1; i < convertedNCCodeList.Count; i++)
                {
                    if (count - i > 0)
                    {
                        if (convertedNCCodeList[count - i].CurrentContour["G"] == 1)
                        {
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // i = 0 flags that no earlier linear entry exists, which the code after
                        // the loop checks.
                        i = 0;
                        break;
                    }
                }
                count -= i;
                if (i == 0)
                {
                    count = count2;
                    break;
                }
                val1 = convertedNCCodeList[count].CurrentContour[FirstAxis];
                val2 = convertedNCCodeList[count].CurrentContour[SecondAxis];
                if (val1 > 0)
                {
                    count2 = count;
                }
            }
            if (count == 0)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Always returns a single word list; the second flat is produced later by ModifyAngle
        /// rotating this same list.
        /// </summary>
        private List<List<CNCWord>> CreateGeomListForOneSideMilling(List<CNCWord> geomDataList, double radialClearance, ref int sideNum)
        {
            List<List<CNCWord>> retList = new List<List<CNCWord>>();
            List<CNCWord> geomListList0 = new List<CNCWord>();
            double firstAxStart = 0, secondAxStart = 0, length = 0, width = 0, angle = 0;
            double workingPlane = 0, bottomPlane = 0;
            CalcGeomValues(geomDataList, radialClearance, ref firstAxStart, ref secondAxStart, ref length, ref width, ref angle, ref sideNum, ref workingPlane, ref bottomPlane);

            AddCNCWordToList(ref geomListList0, "P1", "");
            AddCNCWordToList(ref geomListList0, "sX", Reader.CommaToDot(firstAxStart.ToString()));
            AddCNCWordToList(ref geomListList0, "sY", Reader.CommaToDot(secondAxStart.ToString()));
            AddCNCWordToList(ref geomListList0, "L", Reader.CommaToDot(length.ToString()));
            AddCNCWordToList(ref geomListList0, "W", Reader.CommaToDot(width.ToString()));
            AddCNCWordToList(ref geomListList0, Operations.PolygonOperation.eAddresses.SAngleFlat.ToString(), Reader.CommaToDot(angle.ToString()));
            AddCNCWordToList(ref geomListList0, "Z", Reader.CommaToDot(workingPlane.ToString()));
            AddCNCWordToList(ref geomListList0, "B", Reader.CommaToDot(bottomPlane.ToString()));

            retList.Add(geomListList0);
            return retList;
        }

        /// <summary>
        /// Normalises the flat value with CalcSizeToRad, which rewrites the caller's word, then
        /// derives the rectangle to mill. E.g. start 10 and flat 6 give alpha = acos 0.6, start Y =
        /// -(10 × 0.8) - clearance, length twice its magnitude, and width 4. The size check runs
        /// after the values are computed; a failed check only sets sideNum to -1.
        /// </summary>
        private void CalcGeomValues(List<CNCWord> geomDataList, double radialClearance, ref double firstAxStart, ref double secondAxStart, ref double length, 
            ref double width, ref double angle, ref int sideNum, ref double workingPlane, ref double bottomPlane)
        {            
            CalcSizeToRad(ref geomDataList);
            SortedList<string, string> geomSortedList = new SortedList<string, string>();
            List<string> neededAddresses = new List<string>() { Operations.PolygonOperation.eAddresses.RadFlat.ToString(), 
                Operations.PolygonOperation.eAddresses.StartDiamFlat.ToString(), Operations.PolygonOperation.eAddresses.SAngleFlat.ToString(), "Z", "B"};

            geomSortedList = GetValueFromListByAddress(geomDataList, neededAddresses);
            double startDiam = Reader.ToDoubleFromString(geomSortedList[Operations.PolygonOperation.eAddresses.StartDiamFlat.ToString()]);
            double flatSize = Reader.ToDoubleFromString(geomSortedList[Operations.PolygonOperation.eAddresses.RadFlat.ToString()]);

            angle = Reader.ToDoubleFromString(geomSortedList[Operations.PolygonOperation.eAddresses.SAngleFlat.ToString()]);
            workingPlane = Reader.ToDoubleFromString(geomSortedList["Z"]);
            bottomPlane = Reader.ToDoubleFromString(geomSortedList["B"]);
            sideNum = GetSideNum(geomDataList);
            double alpha = Math.Acos(flatSize / startDiam);
            firstAxStart = flatSize;
            secondAxStart = -1 * startDiam * Math.Sin(alpha) - radialClearance;
            length = Math.Abs(2 * secondAxStart);
            width = startDiam - flatSize;
            if(!CheckParameters(startDiam, flatSize))
            {
                sideNum = -1;
            }            
        }

        private void AddCNCWordToList(ref List<CNCWord> geomList, string address, string value)
        {
            CNCWord cNCWord = new CNCWord();
            cNCWord.Address = address;
            cNCWord.Value = value;
            geomList.Add(cNCWord);
        }

        /// <summary>
        /// Converts the first RadFlat word to a flat-to-centre distance, using the presence of
        /// Diam, FlatSize and Width words. The steps apply in that order and stack: Diam doubles
        /// the value, FlatSize maps v to 2v - start (8 with start 10 gives 6), and Width maps v to
        /// sqrt(start² - v²) (8 with start 10 gives 6).
        /// </summary>
        private void CalcSizeToRad(ref List<CNCWord> geomDataList)
        {
            double startDiam = 0;
            bool IsDiam = false;
            bool flatSize = false;
            bool width = false;

            foreach (CNCWord cNCWord in geomDataList)
            {
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.StartDiamFlat.ToString())
                {
                    startDiam = Reader.ToDoubleFromString(cNCWord.Value);
                }
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.Diam.ToString())
                {
                    IsDiam = true;
                }
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.FlatSize.ToString())
                {
                    flatSize = true;
                }
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.Width.ToString())
                {
                    width = true;
                }
            }

            foreach (CNCWord cNCWord in geomDataList)
            {
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.RadFlat.ToString())
                {
                    double newVal = Reader.ToDoubleFromString(cNCWord.Value);
                    if (IsDiam)
                    {
                        newVal = newVal * 2;
                    }
                    if (flatSize)
                    {
                        newVal = newVal * 2 - startDiam;
                    }
                    if (width)
                    {
                        newVal = Math.Sqrt(startDiam * startDiam - newVal * newVal);
                    }
                    cNCWord.Value = Reader.CommaToDot(newVal.ToString());
                    return;
                }
            }
        }

        /// <summary>
        /// Maps the numeric direction "1" to "DOWN" and any other value to "UP", and a depth
        /// setting of "0" to "-1", for the one-side milling calls.
        /// </summary>
        private void NewValueDirectionAndDofCut(ref string dir, ref string dofCut)
        {
            if (dir == "1")
            {
                dir = "DOWN";
            }
            else
            {
                dir = "UP";
            }
            if (dofCut == "0")
            {
                dofCut = "-1";
            }
        }
        /// <summary>
        /// Two flats are requested just by the presence of a TwoFlats word, whatever its value.
        /// </summary>
        private int GetSideNum(List<CNCWord> geomDataList)
        {
            int retVal = 1;
            foreach (CNCWord cNCWord in geomDataList)
            {
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.TwoFlats.ToString())
                {
                    retVal = 2;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Adds 180° to the first start-angle word of the first list so the second flat is milled
        /// opposite the first.
        /// </summary>
        private void ModifyAngle(ref List<List<CNCWord>> geomListList)
        {
            foreach (CNCWord cNCWord in geomListList[0])
            {
                if (cNCWord.Address == Operations.PolygonOperation.eAddresses.SAngleFlat.ToString())
                {
                    double newVal = Reader.ToDoubleFromString(cNCWord.Value) + 180;
                    cNCWord.Value = newVal.ToString();
                    return;
                }
            }
        }

        /// <summary>
        /// With a 90° tool, a 4 cut length, 50% working point and chamfer c: the half angle is 45°,
        /// the cutting diameter is 10 - 2 × 2 × 1 = 6 for a 10 mm tool, the depth out is 2, and the
        /// plunge is c + 2.
        /// </summary>
        private void GetChamferData(ref double toolAngle, ref double toolSmallDiam, double chamfer, double toolDiam, double toolCutLength, double toolWPoint, ref double cuttingDiam, ref double outofDepth, ref double cuttingPlunge)
        {
            toolAngle = toolAngle / 2;
            cuttingDiam = toolDiam - (2 * (toolCutLength * (1 - toolWPoint / 100) * Math.Tan((90 - toolAngle) * Math.PI / 180)));
            outofDepth = toolCutLength * toolWPoint / 100;
            cuttingPlunge = chamfer * Math.Tan(toolAngle * Math.PI / 180) + outofDepth;
        }

        /// <summary>
        /// Flat geometry is valid only when the start value is at least the flat value.
        /// </summary>
        private bool CheckParameters(double stockRad, double endRad)
        {            
            if (stockRad >= endRad)
            {
                return true;
            }
            return false;
        }
    }

}
