/*
 * Builds a hole-making operation: SetPanels creates its input panels, and GenerateOperationLines
 * turns one panel plus the pattern panel's positions into NC text. For a panel,
 * GenerateOperationLines reads the positioning plane and marker settings from the pattern panel.
 * It then chooses between two forms. One is a shared G8x start line followed by bare positions.
 * The other is an optimized per-hole block, used when the panel's O word is "1" and it is not
 * reaming. The lines are grouped per pattern position and handed to
 * DrillGCode.CreateNCCodeForDrilling. Thread-milling panels take their own branch, and the
 * collected list is joined into one string and cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlnoTo.Parameters;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
    class DrillingOperation : OperationBase
    {
        public override string InternalID => "HOLE";
        public override string DefaultUserName => lorleToLang.Drill_Default_Name;


        public DrillingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            // A turning control gets the upright icon; any other control gets the "_down" variant.
            MyIcon = (MachineData.GetControlisTurn()) ? "drill_inverz" : "drill_inverz_down";
        }

        /// <summary>
        /// Panels are added in a fixed order: pattern, four drill panels, finishing, thread
        /// milling, boring, then whatever base.SetPanels adds. A CenterDrillingOperation skips the
        /// pattern and thread-milling panels, and its drill and finishing panels receive the center
        /// flag.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            bool bTurn = (MachineData.GetControlisTurn());
            string sDrill = (this is CenterDrillingOperation) ? lorleToLang.Center_Drilling : lorleToLang.Drill_Name;

            string sIcon = (this is CenterDrillingOperation) ? "drill2_center" : "drill2";
            if (!(this is CenterDrillingOperation))
            {
                // Only plain drilling switches to the "_down" icon on non-turn controls; center
                // drilling always keeps "drill2_center".
                if (!bTurn)
                    sIcon = "drill2_down";
            }

            string sIconedr842m = bTurn ? "G84" : "g84_down";

            string sIconThreadMilling = bTurn ? "threadmilling" : "threadmilling_down";

            Params.FormTypeEnum cType = OperationListData.GetControlType();
            if (!(this is CenterDrillingOperation))
            {
                SubPanelCtor hole = new SubPanelCtor("square", lorleToLang.PatternHelpText, lorleToLang.Pattern, false, true, iOpData);
                PatternPanelInput.eOperationType eType = PatternPanelInput.eOperationType.Default;
                // A radial cutting direction puts the pattern panel into DrillingRadial mode;
                // every other direction uses Default.
                if (iOpData.CutDir == OperationBase.ECuttingDirection.Radial)
                {
                    eType = PatternPanelInput.eOperationType.DrillingRadial;
                }
                PatternPanelInput h = new PatternPanelInput(hole, eType);
                h.MyIcon = "pattern";
                AddInputPanel(h);
            }

            // The four drill panels share help key, help text and name. Only the first gets true
            // as the fifth SubPanelCtor argument; the other three pass false.
            SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput drill = new SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput(new SubPanelCtor("G81M", lorleToLang.Drill_HelpText, sDrill, true, true, iOpData), (this is CenterDrillingOperation));
            drill.MyIcon = sIcon;
            AddInputPanel(drill);

            SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput drill1 = new SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput(new SubPanelCtor("G81M", lorleToLang.Drill_HelpText, sDrill, true, false, iOpData), (this is CenterDrillingOperation));
            drill1.MyIcon = sIcon;
            AddInputPanel(drill1);

            SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput drill2 = new SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput(new SubPanelCtor("G81M", lorleToLang.Drill_HelpText, sDrill, true, false, iOpData), (this is CenterDrillingOperation));
            drill2.MyIcon = sIcon;
            AddInputPanel(drill2);

            SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput drill3 = new SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput(new SubPanelCtor("G81M", lorleToLang.Drill_HelpText, sDrill, true, false, iOpData), (this is CenterDrillingOperation));
            drill3.MyIcon = sIcon;
            AddInputPanel(drill3);

            SubOpData.DrillPanelInputListItem.DrillingFinishingPanelInput dedr842m = new SubOpData.DrillPanelInputListItem.DrillingFinishingPanelInput(new SubPanelCtor("G842M", lorleToLang.Drill_Finishing_HelpText, lorleToLang.Drill_Finishing_Name, true, false, iOpData), (this is CenterDrillingOperation));
            dedr842m.MyIcon = sIconedr842m;
            AddInputPanel(dedr842m);


            if (!(this is CenterDrillingOperation))
            {
                SubOpData.DrillPanelInputListItem.DrillingThreadMilling drillThreadMilling = new SubOpData.DrillPanelInputListItem.DrillingThreadMilling(new SubPanelCtor("ThreadMillingHelp", lorleToLang.ThreadMilling_HelpText, lorleToLang.ThreadMilling_Name, true, false, iOpData));
                drillThreadMilling.MyIcon = sIconThreadMilling;
                AddInputPanel(drillThreadMilling);
            }

            // Boring is offered on every form type except Lathe.
            if (cType != Params.FormTypeEnum.Lathe)
            {
                SubOpData.DrillPanelInputListItem.DrillingBoringPanelInput drillBoring = new SubOpData.DrillPanelInputListItem.DrillingBoringPanelInput(new SubPanelCtor("Boring_ExtractionAuto", lorleToLang.Boring, lorleToLang.Boring, true, false, iOpData));
                drillBoring.MyIcon = "boring";
                AddInputPanel(drillBoring);
            }

            base.SetPanels(iOpData);
        }

        /// <summary>
        /// Axial12_1 and Radial are always switched on. Default and RadialY are switched on only
        /// when the machine is a turning machine with Y function, and entries not touched here keep
        /// their incoming values.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<OperationBase.ECuttingDirection, bool> directionList)
        {
            MachineData.GetMachineData();
            if (MachineData.GetTurnMachineWithYFunction())
                directionList[ECuttingDirection.Default] = true;

            directionList[ECuttingDirection.Axial12_1] = true;
            directionList[ECuttingDirection.Radial] = true;

            if (MachineData.GetTurnMachineWithYFunction())
                directionList[ECuttingDirection.RadialY] = true;
        }

        protected override string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<SELRADOR.SubOpData.Patterns.PatternPositions> patternPositions, List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {
            List<string> nCCodeList = new List<string>();

            // Becomes the W word value: " W1" normally, " W5" when workWithW is set.
            int workWithParallelAxisValue = 1;
            if (workWithW)
                workWithParallelAxisValue *= 5;


            GetMaxLengthInList(patternPositions.Count);

            // Subop tag
            string spStart = InputPanelList[panelId].SubOpStartTags();

            // Drill
            string positioningplane = patternPanel.GetPositioningPlaneValue();
            // Same source as positioningplane. An empty value means no "G0" rapid Z lines are
            // written and G99 is chosen instead of G98.
            string rapidZpos = patternPanel.GetPositioningPlaneValue();
            List<List<string>> oneLine = new List<List<string>>();
            string fixCode = InputPanelList[panelId].FixCode();
            bool singleMarkerMode = patternPanel.GetSingleMarkerMode();
            SubOpData.DrillPanelInputListItem.DrillGCode drillGCode = new SubOpData.DrillPanelInputListItem.DrillGCode();
            // Retract value passed on to the code builder: the rapid Z value, else the panel's R
            // word, else 0.
            double rPos = GetPosVal(rapidZpos, InputPanelList[panelId]);


            if (!(InputPanelList[panelId] is SubOpData.DrillPanelInputListItem.DrillingThreadMilling))
            {
                // additional info for G76, G86
                bool g76BoringAndM4 = GetG76BoringAndM4Val(panelId);

                // GetParalellandSingleMarkerStartCode fills oneHoleNCCode through ref. A non-empty
                // result marks the optimized per-hole mode for the rest of this method.
                string g8xLine = InputPanelList[panelId].GetOperationNCCode(); // "G81 Z-1 M25"
                string oneHoleNCCode = "";
                string paralellandSingleMarkerCode = GetParalellandSingleMarkerStartCode(InputPanelList[panelId], patternPanel, workWithParallelAxisValue, ref oneHoleNCCode, g8xLine, singleMarkerMode);
                // In the non-optimized case the G98/G99 suffix is added here. The helper only
                // extends its own copy of g8xLine, so the marker lines in the loop would otherwise
                // lack it.
                if (oneHoleNCCode == "")
                    g8xLine += GetG98G99Val(patternPanel);

                int markerStartIndex = patternPanel.GetMarkerStartIndex();
                int singleMarkerZHeight = patternPanel.GetMarkerZHeightIndex();
                // Optimized (O = "1", not reaming): the loop starts at 1, so pattern position 0 gets
                // no line of its own here.
                int index = 0; // without O (or O = 1)
                if (oneHoleNCCode != "")
                    index = 1;

                for (int i = index; i < patternPositions.Count; i++)
                {
                    List<string> markerANDzHeightlines = new List<string>();
                    string oneLine_ = "";

                    // In optimized mode each hole starts with its own rapid Z line, ahead of the
                    // position.
                    if (oneHoleNCCode != "")
                        oneLine_ += GetRapidZPos(rapidZpos);

                    // Example: with singleMarkerZHeight 2, hole i = 0 reads index 3 and hole i = 1
                    // reads index 4.
                    int zValueIndex = singleMarkerZHeight + i + 1; // only zValue -> zVIndex=0...
                    string markerZorZFeed = patternPanel.GetSingleMarkerZHeightCodeForKEKO(zValueIndex);
                    // An empty code adds nothing, so holes without a Z height or marker entry
                    // produce only their position line.
                    if (markerZorZFeed != "")
                        markerANDzHeightlines.Add(markerZorZFeed);

                    int markerValueIndex = markerStartIndex + i + 1; // only markerValue -> mIndex=0...
                    string zMarker = patternPanel.GetSingleMarkerCodeForKEKO(markerValueIndex);
                    if (zMarker != "")
                    {
                        // The G8x cycle is restated after each marker line. This g8xLine carries
                        // the same G98/G99 suffix as the start code whenever the start code uses
                        // the G8x line.
                        zMarker += g8xLine + "\r\n"; // G81...
                        markerANDzHeightlines.Add(zMarker);
                    }

                    oneLine_ += patternPositions[i].GetPosVal();

                    // Set only for a boring panel whose G76 option asks for M4 while the tool
                    // rotation is not M3. The M4 is then put on every position line.
                    if (g76BoringAndM4)
                        oneLine_ += " M4";

                    oneLine_ += "\r\n";

                    // Optimized, each hole is written as: rapid Z line, position, then the full
                    // operation code with W.
                    if (oneHoleNCCode != "")
                        oneLine_ += oneHoleNCCode + "\r\n";

                    // Order within a hole's group: Z height line, marker line with restated G8x
                    // cycle, then position (plus the optimized block).
                    markerANDzHeightlines.Add(oneLine_);
                    oneLine.Add(markerANDzHeightlines);
                }

                // The final false selects the drilling layout; the thread-milling call passes
                // true.
                drillGCode.CreateNCCodeForDrilling(spStart, positioningplane, paralellandSingleMarkerCode, fixCode, oneLine, InputPanelList[panelId].SubOpEndTags(), singleMarkerMode, ref nCCodeList, genData.Trans5AxList, OpData.MD, InputPanelList[panelId].IsHeadHedMachine(), rPos, false);
            }
            else
            {
                // for ThreadMilling only W is important - additional info, join in GetOperationNCCode
                string  gOneLine = InputPanelList[panelId].GetOperationNCCode();
                // Inserts the W word after the tool word. For example, "T7 ..." with W value 1
                // becomes "T7 W1 ...".
                gOneLine = gOneLine.Replace("T" + InputPanelList[panelId].GetNCToolCorrectionNumber(), "T" + InputPanelList[panelId].GetNCToolCorrectionNumber() + " W" + workWithParallelAxisValue.ToString());
                // Unlike the drilling loop, every position is written here, each followed by the
                // full cycle and then the rapid Z retract.
                for (int i = 0; i < patternPositions.Count; i++)
                {
                    List<string> oneLine_ = new List<string>();
                    string oneLine__ = "";
                    oneLine__ += patternPositions[i].GetPosVal() + "\r\n";
                    oneLine__ += gOneLine + "\r\n";
                    oneLine__ += GetRapidZPos(rapidZpos);
                    oneLine_.Add(oneLine__);
                    oneLine.Add(oneLine_);
                }

                drillGCode.CreateNCCodeForDrilling(spStart, positioningplane, "", fixCode, oneLine, InputPanelList[panelId].SubOpEndTags(), singleMarkerMode, ref nCCodeList, genData.Trans5AxList, OpData.MD, InputPanelList[panelId].IsHeadHedMachine(), rPos, true);
            }

            // The panel's coolant end line closes the operation after all hole code.
            nCCodeList.Add(GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]));


            return ChangeNCCodeToNCCodeList(nCCodeList);
        }

        /// <summary>
        /// Example: rapidZpos "5" gives 5. An empty rapidZpos with R "2" gives 2. Both empty give
        /// 0.
        /// </summary>
        private double GetPosVal(string rapidZpos, SubOpDataBase subPanel)
        {
            double val = 0;
            if (rapidZpos != "")
            {
                val = Reader.ToDoubleFromString(rapidZpos);
            }
            else
            {
                if (subPanel.GetNCValue("R") != "")
                    val = Reader.ToDoubleFromString(subPanel.GetNCValue("R"));
            }
            return val;
        }
        /// <summary>
        /// Builds the code written once before the holes. In optimized mode it is the panel's full
        /// operation code plus the W word, also returned through oneHoleNCCode. Otherwise it is the
        /// G8x line with G98/G99, or empty in single-marker mode because the cycle then follows
        /// each marker.
        /// </summary>
        private string GetParalellandSingleMarkerStartCode(SubOpDataBase subOpDataBase, PatternPanelInput patternPanel, int workWithParallelAxisValue, ref string oneHoleNCCode, string g8xLine, bool singleMarkerMode)
        {
            bool reaming = false;
            // Only DrillingDrillPanelInput can report reaming; every other panel type counts as
            // not reaming, so the O word alone decides.
            if (subOpDataBase is SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput)
                reaming = (subOpDataBase as SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput).IsReaming();

            string paralellandSingleMarkerCode = "";
            if ((subOpDataBase.GetNCWord("O") == "1") && (!reaming))
            {
                oneHoleNCCode = subOpDataBase.GetOperationNCCode(); // T28 F10 M33 P6 Q0.1
                oneHoleNCCode += " W" + workWithParallelAxisValue.ToString(); // T28 F10 M33 P6 Q0.1 W1
                paralellandSingleMarkerCode = oneHoleNCCode;
            }
            else
            {
                g8xLine += GetG98G99Val(patternPanel);
                if (!singleMarkerMode)
                    paralellandSingleMarkerCode = g8xLine + "\r\n"; // all G81 without W
            }
            return paralellandSingleMarkerCode;
        }

        /// <summary>
        /// Chooses G99 when the pattern panel has no positioning plane value and G98 when it has
        /// one; both get " L0".
        /// </summary>
        private string GetG98G99Val(PatternPanelInput patternPanel)
        {
            string val = "";

            if (patternPanel.GetPositioningPlaneValue() == "")
                val += " G99 L0";
            else
                val += " G98 L0";

            return val;
        }
        /// <summary>
        /// Example: working axis "Z" and value "5" give "G0 Z5" plus CRLF. An empty value gives an
        /// empty string.
        /// </summary>
        private string GetRapidZPos(string rapidZpos)
        {
            string val = "";
            if (rapidZpos != "")
            {
                val = val + "G0 " + OpData.MD.WorkingAxis + rapidZpos + "\r\n";
            }
            return val;
        }

        /// <summary>
        /// Joins the parts in order and empties the passed list as a side effect.
        /// </summary>
        private string ChangeNCCodeToNCCodeList(List<string> nCCodeList)
        {
            string NC = "";
            for (int i = 0; i < nCCodeList.Count; i++)
            {
                NC += nCCodeList[i];
            }
            nCCodeList.Clear();

            return NC;
        }

        /// <summary>
        /// Estimates a length from the pattern count. Example: 10 positions give 23 * 11 = 253. At
        /// 2500 the log formula replaces it, giving about 608. From 550000 on, the power formula
        /// overrides both.
        /// </summary>
        private int GetMaxLengthInList(int patternCount)
        {
            int lenghtClcData = 23 * (patternCount + 1);
            if (patternCount >= 2500)
                lenghtClcData = (int)Math.Round((-0.0360 * Math.Log(patternCount) + 0.525) * patternCount);

            if (patternCount >= 550000)
                lenghtClcData = (int)Math.Round((10.2959 * Math.Pow(patternCount, -0.4036)) * patternCount);
            return lenghtClcData;
        }

        /// <summary>
        /// Finds the drill panel by type lookup, enables it, and lets it pick a tool for the given
        /// diameter.
        /// </summary>
        public void SelectToolFromToolTable(double iDiam)
        {
            int index = GetThisPanel(typeof(SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput), false);
            InputPanelList[index].InputEnable = true;
            InputPanelList[index].AutoToolSelect(iDiam);
        }

        /// <summary>
        /// True only for a boring panel whose G76WithM4 option is set while GetToolRotationIsM3
        /// reports false. Every other panel type yields false.
        /// </summary>
        protected bool GetG76BoringAndM4Val(int panelId)
        {
            bool val = false;

            if (InputPanelList[panelId] is SubOpData.DrillPanelInputListItem.DrillingBoringPanelInput)
            {
                bool g76WithM4 = (InputPanelList[panelId] as SubOpData.DrillPanelInputListItem.DrillingBoringPanelInput).G76WithM4();
                bool toolRotIsM3 = GetToolRotationIsM3(panelId);
                val = !toolRotIsM3 && g76WithM4;
            }

            return val;
        }
    }
}
