/*
 * Builds the panels and NC text for a face milling operation on a stock outline, a square or a
 * circle. GeometryInputList offers those three choices in that order. GenerateNCCode walks the
 * panels after the geometry panel and writes tool, rapid and geometry words for each enabled one.
 * When IsStockSelected reports the stock choice, ReplaceStockData turns the workpiece's stock
 * dimensions into square or circle macro words. It widens them by the overlap and derives the B
 * height from the stock height and bottom point. Otherwise the entered geometry words are written
 * with the parallel-axis word appended.
 */
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using System.Collections.Generic;
namespace SELRADOR.Operations
{
    class FaceOperation : OperationBase
    {
        /// <summary>
        /// The names of these members serve as input addresses: STOCK marks the stock choice and
        /// Over holds the overlap that GenerateNCCode looks up and passes to ReplaceStockData.
        /// </summary>
        public enum FaceGCodes
        {
            STOCK,
            Over
        }
        public override string InternalID
        {
            get { return "FACE"; }
        }
        public override string DefaultUserName
        {
            get { return lorleToLang.Face_DefaultName; }
        }
        public FaceOperation(OperationsCtor iOpData) : base(iOpData)
        {
            MyIcon = "face_javitott_inverz";
        }


        /// <summary>
        /// The geometry panel is added before the face panel, and GenerateNCCode starts its panel
        /// loop just after the geometry panel's index.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            /// GEOMETRY INPUT PANEL
            var geometryInput = new GeometryPanelInput(
                new SubPanelCtor(
                    "square_Geo", lorleToLang.GeometryHelpText,
                    lorleToLang.Geometry, false, true, iOpData),
                    false, GeometryInputList(),
                    true, GeometryPanelInput.eOperationType.Face);
            geometryInput.MyIcon = "geometry";
            AddInputPanel(geometryInput);
            var faceInput = new SubOpData.FacePanelInputListItem.FacePanelInput(
                new SubPanelCtor(
                    "G410",
                    lorleToLang.Face_HelpText,
                    lorleToLang.Face_Name, false, true, iOpData));
            faceInput.MyIcon = "face";
            AddInputPanel(faceInput);
        }

        /// <summary>
        /// Returns three geometry choices. Stock holds the STOCK marker, an overlap ≥ 0 and the
        /// bottom point. Square holds the macro marker, U/V widths, X/Y center, Q/R frame widths,
        /// working plane and bottom point. Circle holds the macro marker, R radius, X/Y center, Q
        /// ring width, working plane and bottom point. Stock comes first and has no working-plane
        /// entry. The working-plane and bottom-point objects are single instances shared across
        /// choices.
        /// </summary>
        protected override List<List<InputValues>> GeometryInputList()
        {
            var workPlaneNcCol = new InputValues(
                    GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                    lorleToLang.WorkingPlane,
                    "G410_work_plane",
                    lorleToLang.WorkingPlaneHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            var bottomPointNcCol = new InputValues(
                    GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                    lorleToLang.BottomPoint,
                    "G410_Z",
                    lorleToLang.BottomPointHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            var geomInputValues = new List<InputValues>();
            geomInputValues.Add(workPlaneNcCol);
            geomInputValues.Add(bottomPointNcCol);
            var stockData = new List<InputValues>();
            var stockNcCol = new InputValues(
                    FaceGCodes.STOCK.ToString(),
                    lorleToLang.Start_WorkpieceSettingsPanelName,
                    "square_Geo",
                    lorleToLang.Start_Stock,
                    InputDataTextBox.eValueType.All);
            stockData.Add(stockNcCol);
            var overlapNccol = new InputValues(
                    FaceGCodes.Over.ToString(),
                    lorleToLang.Overlap,
                    false,
                    "G410_M",
                    lorleToLang.StockOverlapHelpText,
                    InputDataTextBox.eValueType.DoubleGE0);
            stockData.Add(overlapNccol);
            stockData.Add(bottomPointNcCol);
            var squareData = new List<InputValues>();
            var squareNcCol = new InputValues(
                    myG.Face_Square.OldName,
                    lorleToLang.Geometry_Square,
                    "square_Geo",
                    lorleToLang.Geometry_SquareHelpText,
                    InputDataTextBox.eValueType.All);
            squareData.Add(squareNcCol);
            var widthNcCol = new InputValues(
                    "U",
                    OpData.MD.FirstAxis + " " + lorleToLang.Geometry_Width,
                    true, true, true,
                    "G410_U",
                    lorleToLang.Geometry_WidthHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
            squareData.Add(widthNcCol);
            var height = new InputValues(
                    "V",
                    OpData.MD.SecondAxis + " " + lorleToLang.Geometry_Width,
                    true, true, true,
                    "G410_V",
                    lorleToLang.Geometry_WidthHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
            squareData.Add(height);
            var squareXNcCol = new InputValues(
                    "X",
                    lorleToLang.Geometry_Center + " " + OpData.MD.FirstAxis,
                    true, true, true,
                    "G410_XY_X",
                    lorleToLang.Geometry_CenterHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            squareData.Add(squareXNcCol);
            var squareYNcCol = new InputValues(
                    "Y",
                    lorleToLang.Geometry_Center + " " + OpData.MD.SecondAxis,
                    true, true, true,
                    "G410_XY_Y",
                    lorleToLang.Geometry_CenterHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            squareData.Add(squareYNcCol);
            var onlyRingMethodNcCol = new InputValues(
                    "Q",
                    "X " + lorleToLang.Frame,
                    false, true, true,
                    "G410_Q",
                    lorleToLang.Face_OnlyRingMethodHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
            squareData.Add(onlyRingMethodNcCol);
            var onlyRingMethodYNcCol = new InputValues(
                    "R",
                    "Y "+lorleToLang.Frame,
                    false, true, true,
                    "G410_R",
                    lorleToLang.Face_OnlyRingMethodHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
            squareData.Add(onlyRingMethodYNcCol);
            squareData.Add(workPlaneNcCol);
            squareData.Add(bottomPointNcCol);
            var circleData = new List<InputValues>();
            var circleNcCol = new InputValues(
                myG.Face_Circle.OldName,
                lorleToLang.Geometry_Circle,
                "circle_Geo",
                lorleToLang.Geometry_CircleHelpText,
                InputDataTextBox.eValueType.DoubleAny);
            circleData.Add(circleNcCol);
            var circleRNcCol = new InputValues(
                    "R",
                    lorleToLang.Geometry_Radius,
                    true, false, false,
                    "G411_R",
                    lorleToLang.Geometry_RadiusHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
            circleData.Add(circleRNcCol);
            var circleXCol = new InputValues(
                    "X",
                    lorleToLang.Geometry_Center + " " + OpData.MD.FirstAxis,
                    true, true, true,
                    "G411_XY_X",
                    lorleToLang.Geometry_CenterHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            circleData.Add(circleXCol);
            var circleYCol = new InputValues(
                    "Y",
                    lorleToLang.Geometry_Center + " " + OpData.MD.SecondAxis,
                    true, true, true,
                    "G411_XY_Y",
                    lorleToLang.Geometry_CenterHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
            circleData.Add(circleYCol);
            var circleOnlyRingMethodNcCol = new InputValues(
                    "Q",
                    lorleToLang.Geometry_RingWidth, false,
                    "G411_Q",
                    lorleToLang.Face_OnlyRingMethodHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
            circleData.Add(circleOnlyRingMethodNcCol);
            circleData.Add(workPlaneNcCol);
            circleData.Add(bottomPointNcCol);
            return new List<List<InputValues>>() { stockData, squareData, circleData };
        }



        /// <summary>
        /// Assembles the operation text, starting with the workpiece Z height. Geometry words and
        /// an X/Y rapid line come from the geometry panel, and invalid input clears OpValidated.
        /// Each enabled panel with controls after the geometry panel adds its tool code, rapid
        /// line, geometry words, diameter correction, feed, operation and fix code, and coolant
        /// end. Its rapid position text is appended and also passed to GetSubPanelNCCode, whose
        /// result is collected in genData.spNCCode.
        /// </summary>
        public override string GenerateNCCode(MachinePostProc.GenerateNCData genData)
        {
            string allText = "";
            allText += genData.WorkPieceZHeight;
            int essentialPanelId = GetGeometryPanelId();

            List<List<CNCWord>> geometryValues = null;
            GeometryPanelInput tempGeomPanel = null;
            string geometryRapidLine = "";
            if (essentialPanelId > -1)
            {
                tempGeomPanel = InputPanelList[essentialPanelId] as GeometryPanelInput;
                bool valueOk = true;
                geometryValues = tempGeomPanel.GetGeometryInputValues(ref valueOk);
                // The X word, with its trailing space, and the Y word form the rapid line handed
                // to each panel's GetRapidLine.
                geometryRapidLine = tempGeomPanel.GetNCWordWithSpace("X")
                    + tempGeomPanel.GetNCWord("Y");
                if (!valueOk)
                {
                    OpValidated = false;
                }
            }          
            // The incoming next-tool value is kept aside, so every panel's GetNextTool call starts
            // from the same original value rather than from what the previous panel stored.
            string nextOpFirstTool = genData.nextOpFirstTool;
            // The loop starts right after the geometry panel; with no geometry panel the id is -1
            // and the loop covers every panel.
            for (int panelId = essentialPanelId + 1; panelId < InputPanelList.Count; panelId++)
            {
                if (InputPanelList[panelId].InputEnable && InputPanelList[panelId].ControlsAdded)
                {
                    genData.nextOpFirstTool = GetNextTool(panelId, nextOpFirstTool);
                    allText += InputPanelList[panelId].GetToolNCCode(genData);
                    allText += InputPanelList[panelId].GetRapidLine(geometryRapidLine) + "\r\n";
                    if (IsStockSelected(geometryValues)) 
                    {
                        CNCWord bottomPlane = new CNCWord();
                        CNCWord overlap = null;
                        // Scans the first geometry row for the bottom point (address Z) and the
                        // overlap; if no overlap word is found, overlap stays null and
                        // ReplaceStockData uses 0.
                        for (int i = 0; i < geometryValues[0].Count; i++)
                        {
                            if (geometryValues[0][i].Address == "Z")
                            {
                                bottomPlane = geometryValues[0][i];
                            }
                            else
                            if (geometryValues[0][i].Address == FaceGCodes.Over.ToString())
                            {
                                overlap = geometryValues[0][i];
                            }
                        }
                        bool bValueOk = true;
                        double bMessageValue = 0;
                        List<CNCWord> line = ReplaceStockData(
                            genData.StockData, bottomPlane,
                            ref bValueOk, ref bMessageValue, overlap, 
                            genData.WorkWithW);
                        // A stock too thin for the chosen bottom point marks the bottom-point
                        // input invalid and shows the limit computed by ReplaceStockData; the
                        // words are still written.
                        if (!bValueOk)
                        {
                            OpValidated = false;
                            tempGeomPanel.SetValidationWindowinput(
                                GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                                false);
                            ShowInputMSGBox(
                                lorleToLang.Message_Error + "\r\n"
                                + lorleToLang.Message_ValueBiggerThan + " "
                                + Reader.CommaToDot(bMessageValue), 
                                GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                                tempGeomPanel);
                        }
                        allText += Reader.JoinNCWord(line) + " ";

                        allText += InputPanelList[panelId].NCDiameterCorrection()
                        + " " + InputPanelList[panelId].Feedrate()
                        + " " + InputPanelList[panelId].GetOperationNCCode()
                        + InputPanelList[panelId].FixCode() + "\r\n"
                        + InputPanelList[panelId].GetNCCoolantEnd() + "\r\n";
                    }
                    else
                    {
                        geometryValues[0].Add(GetParallelAxisNcWord(genData.WorkWithW));
                        allText += Reader.CommaToDot(Reader.JoinNCWord(geometryValues[0])) + "  ";
                        allText += Reader.CommaToDot(InputPanelList[panelId].NCDiameterCorrection())
                            + " " + InputPanelList[panelId].Feedrate()
                            + " " + InputPanelList[panelId].GetOperationNCCode()
                            + InputPanelList[panelId].FixCode() + "\r\n"
                            + InputPanelList[panelId].GetNCCoolantEnd() + "\r\n";
                    }
                    var tempPos = InputPanelList[panelId].GetRapidPos(genData.rapidPos);
                    allText += tempPos;
                    genData.spNCCode.Add(
                        InputPanelList[panelId].GetSubPanelNCCode(tempPos)
                        );
                }
            }
            return allText;
        }

        /// <summary>
        /// Turns the workpiece stock into face macro words. A G value of 2902 selects the square
        /// macro and 2905 the circle macro, inserted first with an empty address; without a G key,
        /// OpValidated is cleared. Sizes are widened by the overlap: X 100, D 50 and overlap 2
        /// become U104 and R27, and centers I 10, J -5 become X-10, Y5. The B word is -K - bottom,
        /// so K 10 and bottom -12 give B2. The bottom word, then I1 or I5, follow, and every value
        /// has commas turned into dots.
        /// </summary>
        public List<CNCWord> ReplaceStockData(
            SortedList<string, double> stockData,
            CNCWord bottomPlane,
            ref bool bValueOk,
            ref double bMessageValue,
            CNCWord overlap,
            bool workWithW)
        {
            List<CNCWord> faceStockData = new List<CNCWord>();
            bool squareOrCircle = false;
            double overVal = 0;
            if (overlap != null && overlap.Value != null)
            {
                overVal = Reader.ToDoubleFromString(overlap.Value);
            }
            double ketto = 0;
            string macroName = "";
            // Any G value marks the stock as square or circle; a value other than 2902 or 2905
            // still inserts the leading word, with an empty macro name.
            if (stockData.ContainsKey("G"))
            {
                if (stockData["G"] == 2902)
                {
                    macroName = MachinePostProc.myG.Face_Square.NewName;
                }
                else
                if (stockData["G"] == 2905)
                {
                    macroName = MachinePostProc.myG.Face_Circle.NewName;
                }
                faceStockData.Insert(0, new CNCWord() { Address = "", Value = macroName });
                squareOrCircle = true;
            }
            AddModifiedElementToCNCList(
                ref faceStockData, stockData,
                "X", "U", 1, overVal * 2);
            AddModifiedElementToCNCList(
                ref faceStockData, stockData,
                "Y", "V", 1, overVal * 2);
            AddModifiedElementToCNCList(
                ref faceStockData, stockData,
                "D", "R", 0.5, overVal);
            AddModifiedElementToCNCList(
                ref faceStockData, stockData,
                "I", "X", -1, 0);
            AddModifiedElementToCNCList(
                ref faceStockData, stockData,
                "J", "Y", -1, 0);
            if (stockData.ContainsKey("K"))
            {
                ketto = stockData["K"];//Height
            }
            if (!squareOrCircle)
            {
                OpValidated = false;
            }
            CNCWord heightNCWord = new CNCWord();
            heightNCWord.Address = "B";
            double bottomPlaneDouble = Reader.ToDoubleFromString(bottomPlane.Value);
            double diff = ketto * (-1) - bottomPlaneDouble;
            // The check passes only when bottom ≤ -K - 0.001 (before rounding effects). For K 10
            // and bottom -9, diff is -1, so it fails and bMessageValue becomes -9 + -1 - 0.001 =
            // -10.001.
            if (Reader.Rounder(diff) < 0.001)
            {
                bValueOk = false;
                bMessageValue = bottomPlaneDouble + diff - 0.001;
            }
            heightNCWord.Value = Reader.CommaToDot(diff.ToString());
            faceStockData.Add(heightNCWord);
            faceStockData.Add(bottomPlane);
            faceStockData.Add(GetParallelAxisNcWord(workWithW));
            foreach (var ncWord in faceStockData)
            {
                ncWord.Value = Reader.CommaToDot(ncWord.Value);
            }
            return faceStockData;
        }

        /// <summary>
        /// Adds newAddress with the value times multiply plus add, only when oldAddress exists in
        /// the stock data; missing keys add nothing, so the output holds only the sizes the stock
        /// defines.
        /// </summary>
        private void AddModifiedElementToCNCList(
            ref List<CNCWord> faceStockData,
            SortedList<string, double> stockData,
            string oldAddress, string newAddress, double multiply, double add)
        {
            if (stockData.ContainsKey(oldAddress))
            {
                string value = Reader.CommaToDot((stockData[oldAddress] * multiply + add).ToString());
                faceStockData.Add(
                    new CNCWord() { Address = newAddress, Value = value });
            }
        }

        /// <summary>
        /// Returns the parallel-axis word I5 when workWithW is set and I1 otherwise.
        /// </summary>
        private CNCWord GetParallelAxisNcWord(bool workWithW)
        {
            CNCWord temp = new CNCWord();
            int value = 1;
            if (workWithW)
            {
                value *= 5;
            }
            temp.Address = "I";
            temp.Value = value.ToString();
            return temp;
        }
    }
}
