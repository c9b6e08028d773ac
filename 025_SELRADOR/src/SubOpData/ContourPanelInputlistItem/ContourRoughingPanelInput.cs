/*
 * Collects contour-roughing parameters from panel controls and turns the selected outer and island
 * contours into NC text on a background thread. Contours arrive through AddContours or
 * PocketPanel_ContourChangedEventValue and are stored as NC_input lists. Input change handlers
 * then call CalcOnlyToolPath, which validates the fields, aborts any running worker and starts
 * GenerateRoughing. In step mode a single external generator call produces the path. Otherwise
 * GenerateContour first builds offset geometry into geomData, and GenerateToolPath then stacks
 * helical entries and per-depth passes. The worker writes CalculatedContour, errorText and
 * firstPoint, and GetOperationNCCode returns CalculatedContour as the last finished run left it.
 */
namespace SELRADOR.SubOpData.ContourPanelInputlistItem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using SELRADOR;
    using SELRADOR.InputData;
    using System.Threading;
    using System.Windows.Forms;
    using RALNERIO;
    using SELRADOR.SubOpData.Patterns;
    using AlnoTo.Direct.Channel;

    /// <summary>
    /// One instance serves either step roughing or helical pocket roughing, fixed by the
    /// constructor flag. That flag decides both which controls exist and which generator runs, so
    /// code that reads the helical fields must stay on the non-step path.
    /// </summary>
    internal class ContourRoughingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Returns the first output point as axis words. Only the pocket conversion fills it, so it
        /// stays empty after a step-roughing run and before any pocket run finishes.
        /// </summary>
        public string GetFirstPoint {
            get { return firstPoint; }
        }

        private string firstPoint = "";

        /// <summary>
        /// The worker thread writes this and CalcOnlyToolPath reads it on the caller's thread. A
        /// message left by one run is shown and cleared just before the next worker starts.
        /// </summary>
        private string errorText = "";

        private const double NotUsedValue = 99999999;
        
        /// <summary>
        /// Each member's ToString() is the WindowInput key, used both when a control is created and
        /// when its value is read back. The combo item members are compared against NCWord, so
        /// renaming a member changes both the key and the stored word.
        /// </summary>
        private enum EAddresses
        {
            Diam,
            SMOOTHING,
            LOOPING,
            STEPOVER,
            HelicalRadius,
            Allowance,
            Increment,
            Numberofradiallines,
            Clearance,
            ApproachRadius,
            DepthOfCut,
            HelicalAlpha,
            STARTPOINT,
            FirstStartPoint,
            SecondStartPoint,
            HelicalFeed,
            Rapidfeed,
            Extraction,
            ExtractionYes,
            ExtractionNo,
            Bottom_Allowance,
            PilotHoleDiameter,
            HelicalStartDepth,
            MinimumCuttingRadius,
            SmoothInterpolation,
            SmoothInterpolationOff,
            SmoothInterpolation_Q2,
            SmoothInterpolation_Q3
        }

        /// <summary>
        /// Offset geometry from GenerateContour. It is null after a failed contour generation or a
        /// failed validation; GenerateToolPath then skips the generator and reports an error.
        /// </summary>
        private GeometryData geomData;

        /// <summary>
        /// Chosen once in the constructor. It selects the control set in AddControls and the branch
        /// taken in GenerateRoughing, ConvertStepOutContour and GetStepValidateInputs.
        /// </summary>
        private bool isStepRoughing;

        public override string SubOperationId { get; set; } = "ContourRoughingPanel";

        // ablakolhato nc/input
        private List<List<NC_input>> convertedExternalNCCodeList = new List<List<NC_input>>();
        /// <summary>
        /// Island contours. GenerateContour adds one empty list when there are none, so
        /// xGenerateContour is given at least one entry.
        /// </summary>
        private List<List<NC_input>> convertedInternalNCCodeList = new List<List<NC_input>>();

        /// <summary>
        /// Supplies the workPlane value used as zmax and the bottomPoint value used as zmin by both
        /// generators. AddPlanes replaces it, and so does a pocket contour change.
        /// </summary>
        private ContourLine planes = new ContourLine(new SortedList<string, double>(), ContourLine.LineType.Default);

        // computations
        public RoughReadyDelegate CalcRoughReady;
        /// <summary>
        /// Single worker. A new run aborts and joins the old one first, so this panel never has two
        /// calculations writing CalculatedContour at once.
        /// </summary>
        private Thread thr;

        /// <summary>
        /// Result text handed out by GetOperationNCCode. It is empty after a failed step run and
        /// holds a #_MSG line after a failed pocket run.
        /// </summary>
        private string CalculatedContour = "";

        /// <summary>
        /// True once GenerateContour succeeds, so tool-path-only recalculations can reuse geomData.
        /// A failed validation clears it, and the next run then rebuilds the contour.
        /// </summary>
        private bool contourOk;

        // syncron calculation
        public delegate void RoughCalcStarted(object sender, EventArgs e, bool calculating);

        /// <summary>
        /// Backing delegate for RoughCalcValue. It is invoked with true before a worker starts and
        /// with false from the worker at the end of a generation run.
        /// </summary>
        private RoughCalcStarted calcRough;

        public override ToolSolid.eToolSolidType DefaultToolType
        {
            get { return ToolSolid.eToolSolidType.EndMill; }
        }

        // class constructor
        public ContourRoughingPanelInput(SubPanelCtor iSpCtor, bool iTurningCycle, bool iIsStepRoughing)
            : base(iSpCtor, iTurningCycle)
        {
            isStepRoughing = iIsStepRoughing;
            // When invoked through CalcRoughReady, CalcPocketRoughReady only clears thr. A later
            // GetOperationNCCode then sees no worker and starts a fresh calculation.
            CalcRoughReady = CalcPocketRoughReady;
            // Detached again in myDispose; the two must stay paired.
            ProgressEvent.ProgressEventValue += ProgressEvent_ProgressEventValue;
        }

        private void ProgressEvent_ProgressEventValue(object sender, EventArgs e, Errors.Errorcodes iProgressState)
        {
        }

        //
        // Summary:
        //     Ablak elrendezése
        // Parameters:
        //   iEnabled:
        public override void AddControls(bool iEnabled)
        {
            // Tool inputs must exist before the lines below, which look up and cast the Diameter
            // and Feed controls. A diameter change runs a full recalculation, contour included,
            // because the offset geometry depends on the tool diameter. A feed change only
            // rebuilds the tool path.
            AddToolInputControls();
            //Contour Input
            ((WindowInput[ToolAddresses.Diameter.ToString()] as InputDataTextBox)).InputTextChangedValue +=
                ContourRoughingPanelInput_InputTextChangedValue;

            (WindowInput[ToolAddresses.Feed.ToString()] as InputDataTextBox).InputTextChangedValue +=
                ReCalcToolPathNeeded_InputTextChangedValue;

            if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
            {
                var t = WindowInput[ToolAddresses.Diameter.ToString()];

                if (t as InputDataTextBox != null)
                {
                    (t as InputDataTextBox).InputTextChangedValue += CountourRoughingPanelInput_InputTextChangedValue;
                }
            }

            // Extraction, helical start depth, helical radius, pilot hole, helical angle and
            // helical feed exist only when not step roughing. GenerateToolPath indexes them
            // directly, so it must only run in this mode.
            if (!isStepRoughing)
            {
                InputDataComboBox cExtr = new InputDataComboBox(
                    EAddresses.Extraction.ToString(),
                    lorleToLang.ExtractionBetweenCuts,
                    InputDataBase.eLinkType.NCNOTDirectAddress,
                    InputDataBase.eTagType.Operation,
                    new ComboListItemBase(lorleToLang.Yes, EAddresses.ExtractionYes.ToString(),
                     true, "DXF ", lorleToLang.FCPM_ExtractionHelpText),
                    new ComboListItemBase(lorleToLang.No, EAddresses.ExtractionNo.ToString(),
                     true, "DXF ", lorleToLang.FCPM_ExtractionHelpText)
                    );

                AddInputControl(cExtr);
            }
            // The default of 2 is set through NCValue after construction. The step generator
            // parses this value with a variable that starts at 0; the pocket generator parses it
            // directly and adds it above zmax for the retract height.
            InputDataTextBox tClear = new InputDataTextBox(EAddresses.Clearance.ToString(),
                lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                true,
                false,
                false,
                "G437_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" +
                lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0
                );
            tClear.NCValue = "2";
            tClear.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;

            AddInputControl(tClear);
            if (!isStepRoughing)
            {
                // Optional. It is used only when the pilot hole's radius exceeds the tool radius
                // by more than 0.5. In that case GenerateToolPath feeds straight down by this
                // amount relative to zmin before the helix.
                InputDataTextBox tHeliStartDepth = new InputDataTextBox(EAddresses.HelicalStartDepth.ToString(),
                    lorleToLang.HelicalStartDepth,
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    false,
                    false,
                    false,
                    false,
                    false,
                    "HelicalStartDepth",
                    lorleToLang.HelicalStartDepthHelpText + "\r\n" +
                    lorleToLang.DefaultValue + " " + lorleToLang.WorkingPlaneHelpText,
                    InputDataTextBox.eValueType.DoubleAny);
                tHeliStartDepth.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;
                AddInputControl(tHeliStartDepth);
            }
            // An empty value counts as 0 in GetRadiusLimit; the value is passed to both generators
            // as the radius limit.
            InputDataTextBox minCutRad = new InputDataTextBox(EAddresses.MinimumCuttingRadius.ToString(),
                lorleToLang.MinimumCuttingRadius + " " + MachinePostProc.myG.BracketThis(Unit.mm.ToString()),
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                false,
                false,
                false,
                "MinimumCuttingRadius",
                lorleToLang.MinimumCuttingRadiusHelpText + "\r\n" +
                lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0
                );

            AddInputControl(minCutRad);
            minCutRad.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;
            if (!isStepRoughing)
            {
                // Helix radius, default 2. GetStepValidateInputs requires it in this mode, and
                // GenerateToolPath may replace it with a radius derived from the pilot hole.
                InputDataTextBox tHeliRad = new InputDataTextBox(EAddresses.HelicalRadius.ToString(),
                    lorleToLang.ContourRoughHelicalRadius + " " + MachinePostProc.myG.BracketThis(Unit.mm.ToString()),
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    false,
                    false,
                    true,
                    false,
                    false,
                    "First_cut_radius",
                    lorleToLang.ContourRoughHelicalRadiusHelpText,
                    InputDataTextBox.eValueType.DoubleGT0);
                AddInputControl(tHeliRad);
                tHeliRad.NCValue = "2";
                tHeliRad.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;

                // Entered as a diameter and halved in GenerateToolPath. A value of 0, an empty
                // field or a hole no wider than the tool keeps the plain HelicalRadius helix.
                InputDataTextBox tPilHoleDiam =
                new InputDataTextBox(EAddresses.PilotHoleDiameter.ToString(),
                    lorleToLang.PreboreDiameter + " " + MachinePostProc.myG.BracketThis(Unit.mm.ToString()),
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    false,
                    false,
                    false,
                    false,
                    false,
                    "PreboreDiam",
                    lorleToLang.PreboreDiameterHelpText + "\r\n" +
                    lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                    InputDataTextBox.eValueType.DoubleGE0);
                AddInputControl(tPilHoleDiam);
                tPilHoleDiam.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;

                // The angle is limited to above 0 and up to 90. At exactly 90,
                // GeneratePocketHelicalDescendCode writes a straight G1 plunge instead of a helix.
                InputDataTextBox tHeliAlpha =
                    new InputDataTextBox(EAddresses.HelicalAlpha.ToString(),
                        lorleToLang.HelicalCuttingAngle + " " + MachinePostProc.myG.BracketThis("°"),
                        InputDataBase.eLinkType.NCDirectAddress,
                        InputDataBase.eTagType.Operation,
                        false,
                        false,
                        true,
                        false,
                        false,
                        "Ramp_angle",
                        lorleToLang.HelicalCuttingAngleHelpText,
                        InputDataTextBox.eValueType.DoubleGT0,
                        InputDataTextBox.eMaxValueType.DoubleLE90);
                AddInputControl(tHeliAlpha);
                tHeliAlpha.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;

            }
            // Percentage of the tool diameter, an integer above 0 and below 100. GetStepOver
            // divides it by 100 and raises anything under 5 percent to 0.05.
            InputDataTextBox tStepOver = new
                InputDataTextBox(EAddresses.STEPOVER.ToString(),
                lorleToLang.DepthOfCutRadial + " " + MachinePostProc.myG.BracketThis("%"),
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                true,
                false,
                false,
                "G435_C",
                lorleToLang.DepthOfCutRadialHelpText + "\r\n" +
                lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent + "\r\n" +
                lorleToLang.FCPM_MinimalRadialDOCPercent,
                InputDataTextBox.eValueType.IntGT0,
                InputDataTextBox.eMaxValueType.DoubleLT100);
            AddInputControl(tStepOver);
            tStepOver.NCValue = "10";
            tStepOver.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;

            // When empty, the whole depth is cut in one pass, because both generators start ap at
            // zmax - zmin.
            InputDataTextBox tDOC = new
                InputDataTextBox(EAddresses.DepthOfCut.ToString(),
                lorleToLang.DepthOfCut,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                false,
                false,
                false,
                "G437_J",
                lorleToLang.DepthOfCutHelpText + "\r\n" +
                lorleToLang.DefaultValue + " " + lorleToLang.Drill_WithRapidTraverseRate,
                InputDataTextBox.eValueType.DoubleGT0);
            tDOC.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;
            AddInputControl(tDOC);
            // Raises the floor: GetBottomValue adds this value to the bottom point.
            InputDataTextBox tBottom_Allowance = new
                InputDataTextBox(EAddresses.Bottom_Allowance.ToString(),
                lorleToLang.BottomFinishName,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                false,
                false,
                false,
                "G435_H",
                lorleToLang.BottomAllowanceHelpText + "\r\n" +
                lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0);
            tBottom_Allowance.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;
            AddInputControl(tBottom_Allowance);
            // Side allowance has its own handler that rebuilds the contour as well as the path,
            // because GenerateContour passes it into the offset calculation.
            InputDataTextBox tAllowance = new
                InputDataTextBox(EAddresses.Allowance.ToString(),
                lorleToLang.Side_Allowance,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                true,
                false,
                false,
                "G435_T",
                lorleToLang.Side_AllowanceHelpText,
                InputDataTextBox.eValueType.DoubleGE0);
            tAllowance.InputTextChangedValue += Allowance_InputTextChangedValue;
            AddInputControl(tAllowance);
            tAllowance.NCValue = "0";
            if (!isStepRoughing)
            {
                // Required in this mode by GetStepValidateInputs. It becomes the F word on the
                // helical descent line.
                InputDataTextBox tHeliFeed = new
                    InputDataTextBox(EAddresses.HelicalFeed.ToString(),
                    lorleToLang.HelicalFeed,
                    InputDataBase.eLinkType.NCDirectAddress,
                    InputDataBase.eTagType.Operation,
                    false,
                    false,
                    true,
                    false,
                    false,
                    "HelicalFeed",
                    lorleToLang.HelicalFeed,
                    InputDataTextBox.eValueType.DoubleAny);
                tHeliFeed.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;
                AddInputControl(tHeliFeed);
            }
            // When empty, both generators fall back to the tool feed.
            InputDataTextBox tRapidFeed = new
                InputDataTextBox(EAddresses.Rapidfeed.ToString(),
                lorleToLang.RapidFeed,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                false,
                false,
                false,
                "None",
                lorleToLang.RapidFeed + "\r\n" +
                lorleToLang.DefaultValue + " " + lorleToLang.Tool_Feed,
                InputDataTextBox.eValueType.DoubleAny);
            tRapidFeed.InputTextChangedValue += ReCalcToolPathNeeded_InputTextChangedValue;
            AddInputControl(tRapidFeed);

            // When empty, GenerateToolPath keeps 1, and the step generator parses it into a
            // variable that starts at 1. Changes trigger a full recalculation.
            InputDataTextBox tAppRad = new
                InputDataTextBox(EAddresses.ApproachRadius.ToString(),
                lorleToLang.ApproachRadius,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false,
                false,
                false,
                false,
                false,
                "G430_K",
                lorleToLang.ApproachGapHelpText + "\r\n" +
                lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0);
            tAppRad.InputTextChangedValue += ContourRoughingPanelInput_InputTextChangedValue;
            AddInputControl(tAppRad);

            // Step mode only. ConvertStepOutContour reads its NCWord: Off adds nothing, and the
            // other two items wrap the output in G5.1 lines.
            if (isStepRoughing)
            {
                InputDataComboBox listItemSmooth;
                listItemSmooth = new InputDataComboBox(EAddresses.SmoothInterpolation.ToString(),
                    lorleToLang.Interpolation,
                    InputDataBase.eLinkType.NCNOTDirectAddress,
                    InputDataBase.eTagType.Operation, new ComboListItemBase(lorleToLang.Off, EAddresses.SmoothInterpolationOff.ToString(), true,
                    "DXF ", lorleToLang.G5_1_NoSmoothing), new ComboListItemBase(lorleToLang.Smoothing, EAddresses.SmoothInterpolation_Q2.ToString(), true,
                    "DXF ", lorleToLang.G5_1_Smoothing), new ComboListItemBase(lorleToLang.FineSmoothing, EAddresses.SmoothInterpolation_Q3.ToString(), true,
                    "DXF ", lorleToLang.G5_1_NanoSmoothing));
                listItemSmooth.InputChangeValue += ContourRoughingPanelInput_InputTextChangedValue;
                AddInputControl(listItemSmooth);
            }

            if (WindowInput.ContainsKey(ToolAddresses.Diameter.ToString()))
            {
                WindowInput[ToolAddresses.Diameter.ToString()].Required = true;
            }

            base.AddControls(iEnabled);
            RefreshDrawingInput(WindowInput);
        }

        /// <summary>
        /// Returns one pattern position at index 0, built from geomData's starting point. It needs
        /// a successful GenerateContour, since geomData is null after a failure.
        /// </summary>
        public List<PatternPositions> GetPatternWindowInputValues()
        {
            List<PatternPositions> list = new List<PatternPositions>();
            InputDataBase windowInput;
            WindowInput.TryGetValue("Type", out windowInput);

            string pos = FirstAxis + Reader.CommaToDot(geomData.starting_point[0]) + " " +
                         SecondAxis + Reader.CommaToDot(geomData.starting_point[1]);
            list.Add(new PatternPositions(pos, 0));
            return list;
        }

        /// <summary>
        /// Passes true, so a valid contour is reused and only the tool path is rebuilt.
        /// </summary>
        private void ReCalcToolPathNeeded_InputTextChangedValue(object sender, EventArgs e)
        {
            CalcOnlyToolPath(true);
        }

        /// <summary>
        /// Passes false, so the contour is rebuilt before the tool path.
        /// </summary>
        private void ContourRoughingPanelInput_InputTextChangedValue(object sender, EventArgs e)
        {
            CalcOnlyToolPath(false);
        }
        private void Allowance_InputTextChangedValue(object sender, EventArgs e)
        {
            CalcOnlyToolPath(false);
        }
        /// <summary>
        /// Refreshes the drawing with the selected item's NC word, but only when the sender's
        /// selection is a ComboListItemBase.
        /// </summary>
        private void StartPoint_SelectedItemChanged(object sender, EventArgs e)
        {
            InputDataBase inp = null;
            if (IsSelectedItemComoListItemBase(sender, e, ref inp))
            {
                RefreshDrawingInput(inp.NCWord);
            }
        }

        /// <summary>
        /// Start point type "0" requires both start point coordinates, and type "1" requires none.
        /// The strings returned by AddInputStruct are joined and passed to SendErrMsg.
        /// </summary>
        protected override void AddValidationInputs()
        {
            string strValidation = "";
            typeInput.Address = EAddresses.STARTPOINT.ToString();
            var aAddresses1 = new List<string>() { EAddresses.FirstStartPoint.ToString(), EAddresses.SecondStartPoint.ToString() };
            strValidation += typeInput.AddInputStruct("0", aAddresses1);
            var aAddresses2 = new List<string>();
            strValidation += typeInput.AddInputStruct("1", aAddresses2);
            SendErrMsg(strValidation);
        }

        private void CountourRoughingPanelInput_InputTextChangedValue(object sender, EventArgs e)
        {
            WindowInput.ContainsKey(EAddresses.HelicalRadius.ToString());
        }

        /// <summary>
        /// A null argument leaves the stored list unchanged. No recalculation starts here.
        /// </summary>
        public void AddContours(List<List<ContourLine>> pocketContour, List<List<ContourLine>> Islandcontour)
        {
            if (pocketContour != null)
                convertedExternalNCCodeList = AddContour(pocketContour);
            if (Islandcontour != null)
                convertedInternalNCCodeList = AddContour(Islandcontour);
        }

        /// <summary>
        /// Stores the reference without recalculating; the next run reads workPlane and bottomPoint
        /// from it.
        /// </summary>
        public void AddPlanes(ContourLine iPlanes)
        {
            planes = iPlanes;
        }

        private List<List<NC_input>> AddContour(List<List<ContourLine>> contour)
        {
            MachinePostProc.ListClone tool = new MachinePostProc.ListClone();
            return tool.ToObjectList(contour, AxS);
        }

        /// <summary>
        /// Never waits for the worker. While a run is alive, the result is replaced by an alarm
        /// line, which the worker overwrites when it finishes. With no worker object, a calculation
        /// is started, and the text present at that moment is returned.
        /// </summary>
        public override string GetOperationNCCode()
        {
            try
            {
                if (thr != null && thr.IsAlive)
                {
                    CalculatedContour = "#_ALM= " + MachinePostProc.myG.CommentThis(lorleToLang.FCPM_CalculationNotCompleted) + "\r\n";
                }
                if (thr == null)
                {
                    CalcOnlyToolPath(false);
                }
            }
            catch (Exception exc)
            {
                // Any failure here is swallowed, and the current CalculatedContour is returned.
                var x = exc.Message;
            }

            return CalculatedContour;
        }
        /// <summary>
        /// Both arguments are ignored; clearing thr lets GetOperationNCCode's null check start a
        /// new calculation.
        /// </summary>
        private void CalcPocketRoughReady(string errorText, string outContour)
        {
            thr = null;
        }
        /// <summary>
        /// Entry point for every recalculation. It validates Allowance, tool diameter, spindle,
        /// feed, Clearance, ApproachRadius, STEPOVER and then the mode-specific fields, in that
        /// order, and the first failure stops the chain. On success it starts GenerateRoughing on a
        /// new thread and returns at once. On failure no thread starts, and geomData and contourOk
        /// are reset.
        /// </summary>
        public void CalcOnlyToolPath(bool onlyToolPathGen)
        {
            if (thr != null && thr.IsAlive)
            {
                // Join after Abort waits until the old run has unwound, so it cannot write
                // CalculatedContour or errorText after the new run starts.
                thr.Abort();
                thr.Join();
                // The aborted run's catch blocks leave the abort message here; it is not shown.
                errorText = "";
            }
            if (ValidateWindowinput(EAddresses.Allowance.ToString()))
            {
                if (ValidateWindowinput(ToolAddresses.Diameter.ToString()))
                {
                    if (ValidateWindowinput(ToolAddresses.Spindle.ToString()))
                    {
                        if (ValidateWindowinput(ToolAddresses.Feed.ToString()))
                        {
                            if (ValidateWindowinput(EAddresses.Clearance.ToString()))
                            {
                                if (ValidateWindowinput(EAddresses.ApproachRadius.ToString()))
                                {
                                    if (ValidateWindowinput(EAddresses.STEPOVER.ToString()))
                                    {
                                        if (GetStepValidateInputs())
                                        {
                                            // Closes the outer contour by appending its first
                                            // point. This happens when the end points differ
                                            // in X or in Y. Once it is closed,
                                            // first equals last and nothing more is appended.
                                            if (convertedExternalNCCodeList.Count > 0 && (convertedExternalNCCodeList[0][0].X != convertedExternalNCCodeList[0][convertedExternalNCCodeList[0].Count - 1].X ||
                                                convertedExternalNCCodeList[0][0].Y != convertedExternalNCCodeList[0][convertedExternalNCCodeList[0].Count - 1].Y))
                                                convertedExternalNCCodeList[0].Add(convertedExternalNCCodeList[0][0]);
                                            // Subscribers get true here, and get false from the
                                            // worker thread when it ends. Handlers that touch
                                            // controls must marshal to the UI thread.
                                            // The text shown here comes from an earlier run. The
                                            // new thread is started only after it is cleared.
                                            if (errorText.Length > 0)
                                            {
                                                ShowMessageBoxEventFire(this, new EventArgs(), PanelName, errorText);
                                                errorText = "";
                                            }
                                            RoughCalcEventFire(this, new EventArgs(), true);
                                            // The lambda captures the flag for this run. True lets
                                            // GenerateRoughing keep the existing geometry when
                                            // contourOk holds.
                                            thr = new Thread(() => GenerateRoughing(onlyToolPathGen));
                                            thr.Name = "lorleToPocketCalc";
                                            thr.Start();
                                            return;
                                        }
                                    }
                                }
                            }


                        }
                    }
                }
            }

            // Reached only when a validation failed. Clearing both forces GenerateContour on the
            // next run, even for changes that need only a new path.
            geomData = null;
            contourOk = false;
        }
        /// <summary>
        /// Step roughing has no helical fields, so it passes outright. Otherwise HelicalRadius and
        /// HelicalFeed must both validate.
        /// </summary>
        private bool GetStepValidateInputs()
        {
            if (!isStepRoughing)
            {
                if (ValidateWindowinput(EAddresses.HelicalRadius.ToString()))
                {
                    if (ValidateWindowinput(EAddresses.HelicalFeed.ToString()))
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Worker body. Step mode goes straight to the external step generator. Pocket mode
        /// rebuilds the contour unless a path-only run finds contourOk already true, and builds the
        /// path only when the contour is valid. For example, a feed change with a valid contour
        /// skips GenerateContour, while a diameter change always runs it.
        /// </summary>
        public void GenerateRoughing(bool onlyToolPathGen)
        {
            if (isStepRoughing)
            {
                GenerateStepToolPath();
            }
            else
            {
                if (!onlyToolPathGen || !contourOk)
                {
                    contourOk = GenerateContour();
                }
                if (contourOk)
                    GenerateToolPath();
            }
        }

        /// <summary>
        /// Reads the numeric inputs and packs them into FCM_TechData. It then passes them, with the
        /// outer contour and the island lists cast to object lists, to
        /// FCM_GenerateToolPathCalc.GenerateToolpath. On an error code it builds errorText from the
        /// step error table plus the raw code and drops the path. ConvertStepOutContour then writes
        /// the NC text, or leaves it empty.
        /// </summary>
        private void GenerateStepToolPath()
        {
            FCM_Errors.Errorcodes outError = FCM_Errors.Errorcodes.PartWorkExists;
            List<NC_output> outContur = null;
            try
            {
                double radiusLimit = GetRadiusLimit();
                firstPoint = "";
                double toolDiam = -1;
                GetToolDiameter(ref toolDiam);
                double aStepOver = GetStepOver();
                double allowance = -1;
                GetAllowance(ref allowance);
                // zmax is the working plane; zmin is the bottom point lifted by the bottom
                // allowance.
                double zmax = planes.CurrentContour[GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()];
                double zmin = GetBottomValue();
                double clearance = 0;
                Reader.ToDoubleFromString(WindowInput[EAddresses.Clearance.ToString()].NCValue, ref clearance);
                double approachRadius = 1;
                Reader.ToDoubleFromString(WindowInput[EAddresses.ApproachRadius.ToString()].NCValue, ref approachRadius);
                // For example, a working plane of 0 and a bottom of -10 give ap 10, a single pass,
                // unless DepthOfCut is filled.
                double ap = zmax - zmin;
                if (WindowInput[EAddresses.DepthOfCut.ToString()].NCValue != "")
                {
                    ap = Reader.ToDoubleFromString(WindowInput[EAddresses.DepthOfCut.ToString()].NCValue);
                }
                double feed = Reader.ToDoubleFromString(WindowInput[ToolAddresses.Feed.ToString()].NCValue);
                double rapidFeed = feed;
                if (WindowInput[EAddresses.Rapidfeed.ToString()].NCValue != "")
                {
                    rapidFeed = Reader.ToDoubleFromString(WindowInput[EAddresses.Rapidfeed.ToString()].NCValue);
                }
                try
                {
                    Axes axdata = GetAxData();
                    FCM_TechData techData = new FCM_TechData(toolDiam, aStepOver, NotUsedValue, NotUsedValue,
                        NotUsedValue, zmin, zmax, clearance, 0, ap, approachRadius, radiusLimit, allowance,
                        NotUsedValue, feed, rapidFeed, false);

                    // Only the first outer contour is used; it is the one CalcOnlyToolPath closed.
                    // An empty outer list throws here, and the catch below handles it.
                    List<object> cont = convertedExternalNCCodeList[0].Cast<object>().ToList();
                    List<List<object>> Icont = new List<List<object>>();
                    foreach (List<NC_input> iCont in convertedInternalNCCodeList)
                    {
                        List<object> objCont = iCont.Cast<object>().ToList();
                        Icont.Add(objCont);
                    }

                    outError = FCM_GenerateToolPathCalc.GenerateToolpath(cont, Icont, techData, axdata, ref outContur);
                    if (outError != FCM_Errors.Errorcodes.NoErrors)
                    {
                        ContourRoughingErrorCodes error = new ContourRoughingErrorCodes();
                        errorText = error.GetStepErrText(outError);
                        outContur = null;
                        errorText += "\n" + lorleToLang.FCPM_Err_Code + " " + outError;
                        CalculatedContour = "";
                    }
                }
                catch (Exception exc)
                {
                    // The exception message becomes the text shown at the start of the next
                    // CalcOnlyToolPath.
                    errorText = exc.Message;
                    CalculatedContour = "";
                    outContur = null;
                }
                // Runs after either catch too. A null path makes it write an empty result.
                ConvertStepOutContour(outContur, zmin, zmax);
            }
            catch (Exception)
            {
                CalculatedContour = "";
            }
            // Placed after both try blocks, so subscribers hear false after a successful run or a
            // failure caught above.
            RoughCalcEventFire(this, new EventArgs(), false);
        }
        /// <summary>
        /// For example, 10 gives 0.10, while 3 gives 0.03, which is raised to 0.05.
        /// </summary>
        private double GetStepOver()
        {
            double stepOver = Reader.ToDoubleFromString(WindowInput[EAddresses.STEPOVER.ToString()].NCValue) / 100;

            if (stepOver < 0.05)
                stepOver = 0.05;
            return stepOver;
        }

        /// <summary>
        /// An empty value, a missing control or a null WindowInput all give 0.
        /// </summary>
        private double GetRadiusLimit()
        {
            double radiusLimit = 0;
            if (WindowInput != null)
            {
                if (WindowInput.ContainsKey(EAddresses.MinimumCuttingRadius.ToString()))
                {
                    if (WindowInput[EAddresses.MinimumCuttingRadius.ToString()].NCValue != "")
                    {
                        radiusLimit = Reader.ToDoubleFromString(WindowInput[EAddresses.MinimumCuttingRadius.ToString()].NCValue);
                    }
                }
            }
            return radiusLimit;
        }

        /// <summary>
        /// Builds the step-roughing NC text from the generator output: one block per point with
        /// absolute Z, optionally wrapped in G5.1 smoothing lines. Decimal commas are then turned
        /// to dots and the coolant end code is appended. A null path leaves the result empty.
        /// </summary>
        private void ConvertStepOutContour(List<NC_output> outContur, double zmin, double zmax)
        {
            if (outContur != null)
            {
                CalculatedContour = "";
                // Diameter axes get doubled coordinates: 12.5 on a diameter axis is written as
                // 25.000.
                double firstAxDiam = AxS.AxList[FirstAxis].IsDiam ? 2 : 1;
                double secondAxDiam = AxS.AxList[SecondAxis].IsDiam ? 2 : 1;

                string codeAfterDelete = GenerateOneDepthRoughingCode(outContur, firstAxDiam, secondAxDiam, false);
                // Fine smoothing opens with Q3, and the other non-off choice opens with Q2; the
                // matching Q0 line below closes either.
                if (isStepRoughing)
                {
                    if (WindowInput[EAddresses.SmoothInterpolation.ToString()].NCWord != EAddresses.SmoothInterpolationOff.ToString())
                    {
                        if (WindowInput[EAddresses.SmoothInterpolation.ToString()].NCWord == EAddresses.SmoothInterpolation_Q3.ToString())
                        {
                            CalculatedContour += "G5.1 Q3 " + FirstAxis + "I0 " + SecondAxis + "I0" + "\r\n";
                        }
                        else
                        {
                            CalculatedContour += "G5.1 Q2 " + FirstAxis + "I0 " + SecondAxis + "I0" + "\r\n";
                        }
                    }
                }
                CalculatedContour += codeAfterDelete;
                if (isStepRoughing)
                {
                    if (WindowInput[EAddresses.SmoothInterpolation.ToString()].NCWord != EAddresses.SmoothInterpolationOff.ToString())
                    {
                        CalculatedContour += "G5.1 Q0" + "\r\n";
                    }
                }
                // ToString("0.000") follows the current culture, so commas are turned to dots once
                // all the text is joined.
                CalculatedContour = CalculatedContour.Replace(",", ".");
                CalculatedContour += GetNCCoolantEnd() + "\r\n";
            }
            else
            {
                CalculatedContour = "";
            }

        }

        /// <summary>
        /// Pocket-mode path builder. It reads the inputs, derives the helix radius and the start
        /// depth from the pilot hole, packs TechnologyData and calls
        /// GenerateToolPathCalc.GenerateToolpath with geomData. Errors produce errorText from the
        /// pocket error table. ConvertPocketOutContour then turns the path, or the error, into
        /// CalculatedContour, and subscribers get false at the end.
        /// </summary>
        public void GenerateToolPath()
        {
            // If geomData is null, the generator is not called and this value remains, so the
            // error branch below reports it.
            Errors.Errorcodes outError = Errors.Errorcodes.PartWorkExists;
            List<NC_output> outContur = null;
            try
            {
                double radiusLimit = GetRadiusLimit();
                double pilotHoleRadius = 0;
                if (WindowInput[EAddresses.PilotHoleDiameter.ToString()].NCValue != "")
                {
                    pilotHoleRadius = Reader.ToDoubleFromString(WindowInput[EAddresses.PilotHoleDiameter.ToString()].NCValue) / 2;
                }
                firstPoint = "";
                double toolDiam = -1;
                GetToolDiameter(ref toolDiam);
                double aStepOver = GetStepOver();
                double firstCutRadius = Reader.ToDoubleFromString(WindowInput[EAddresses.HelicalRadius.ToString()].NCValue);
                double allowance = -1;
                GetAllowance(ref allowance);
                double zmax = planes.CurrentContour[GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString()];
                double zmin = GetBottomValue();
                double clearance = Reader.ToDoubleFromString(WindowInput[EAddresses.Clearance.ToString()].NCValue);
                double approachRadius = 1;
                if (WindowInput[EAddresses.ApproachRadius.ToString()].NCValue != "")
                {
                    approachRadius = Reader.ToDoubleFromString(WindowInput[EAddresses.ApproachRadius.ToString()].NCValue);
                }
                // Full depth unless DepthOfCut is filled further down.
                double ap = zmax - zmin;
                double helicalFeedRatio = 0;
                double helicalAlpha = Reader.ToDoubleFromString(WindowInput[EAddresses.HelicalAlpha.ToString()].NCValue);
                // The helix radius defaults to HelicalRadius; the pilot hole may change it below.
                double z_helical = firstCutRadius;
                // Example with a start depth entered, tool 8 and pilot hole 20: 10 - 0.5 = 9.5 is
                // greater than 4, so the start depth value is used and the helix radius becomes 10
                // - 4 - 0.5 = 5.5. With a smaller hole the start depth is ignored and the
                // HelicalRadius helix stays.
                if (WindowInput[EAddresses.HelicalStartDepth.ToString()].NCValue != "")
                {
                    if ((pilotHoleRadius - 0.5) > (toolDiam / 2))
                    {
                        helicalFeedRatio = Reader.ToDoubleFromString(WindowInput[EAddresses.HelicalStartDepth.ToString()].NCValue);
                        z_helical = pilotHoleRadius - (toolDiam / 2) - 0.5;
                    }
                }
                else
                {
                    // Without a start depth, a pilot hole wider than the tool enlarges the helix:
                    // tool 8, pilot 20 and HelicalRadius 2 give 10 - 4 + 2 = 8.
                    if ((pilotHoleRadius - (toolDiam / 2)) > 0)
                    {
                        z_helical = pilotHoleRadius - (toolDiam / 2) + firstCutRadius;
                    }
                }
                if (WindowInput[EAddresses.DepthOfCut.ToString()].NCValue != "")
                {
                    ap = Reader.ToDoubleFromString(WindowInput[EAddresses.DepthOfCut.ToString()].NCValue);
                }
                double helicalFeed = Reader.ToDoubleFromString(WindowInput[EAddresses.HelicalFeed.ToString()].NCValue);
                double feed = Reader.ToDoubleFromString(WindowInput[ToolAddresses.Feed.ToString()].NCValue);
                double rapidFeed = feed;
                if (WindowInput[EAddresses.Rapidfeed.ToString()].NCValue != "")
                {
                    rapidFeed = Reader.ToDoubleFromString(WindowInput[EAddresses.Rapidfeed.ToString()].NCValue);
                }
                // Extraction is on unless the No item is chosen.
                bool doExtraction = true;
                if (WindowInput[EAddresses.Extraction.ToString()].NCWord == EAddresses.ExtractionNo.ToString())
                {
                    doExtraction = false;
                }
                try
                {
                    if (geomData != null)
                    {
                        object axdata = GetAxData();
                        TechnologyData techData = new TechnologyData(toolDiam, aStepOver, z_helical, NotUsedValue, helicalAlpha, zmin, zmax, clearance, helicalFeedRatio,
                                            ap, approachRadius, radiusLimit, allowance, helicalFeed, feed, rapidFeed, doExtraction);


                        outError = GenerateToolPathCalc.GenerateToolpath(geomData, axdata, ref outContur, techData);
                    }
                    // This branch also runs when geomData was null, because outError still holds
                    // its initial value.
                    if (outError != Errors.Errorcodes.NoErrors)
                    {
                        ContourRoughingErrorCodes error = new ContourRoughingErrorCodes();
                        errorText = error.GetPocketErrText(outError);
                        outContur = null;
                        errorText += " " + lorleToLang.FCPM_Err_Code + " " + outError;
                    }
                }
                catch (Exception exc)
                {
                    var x = exc.Message;
                    CalculatedContour = "";
                    outContur = null;
                }
                // The arguments are positional: clearance fills z_bizt, z_helical fills
                // cuttingradius, and helicalFeedRatio, which is the start depth value or 0, fills
                // the parameter named z_helical.
                ConvertPocketOutContour(errorText, geomData, outContur, zmin, zmax, clearance, z_helical, helicalFeed, helicalAlpha, ap, helicalFeedRatio);
            }
            catch (Exception exc)
            {
                var x = exc.Message;
                // An exception raised before the inner try becomes the message shown at the next
                // CalcOnlyToolPath.
                errorText = x;
                CalculatedContour = "";
                outContur = null;
            }
            RoughCalcEventFire(this, new EventArgs(), false);
        }
        /// <summary>
        /// Emits the pocket program. Each depth pass has a rapid to the first path point, a rapid
        /// to the current clearance height, an optional feed down to the start depth, the helical
        /// descent, the one-depth path with incremental Z and a rapid back to zmax plus clearance.
        /// A non-empty errorText or a null path yields a #_MSG line and an error message instead.
        /// </summary>
        private void ConvertPocketOutContour(string errorText, GeometryData geomData, List<NC_output> outContur, double zmin, double zmax, double z_bizt, double cuttingradius, double helicalfeed, double alfa, double ap, double z_helical)
        {
            if (outContur != null && errorText == "")
            {
                double firstAxDiam = AxS.AxList[FirstAxis].IsDiam ? 2 : 1;
                double secondAxDiam = AxS.AxList[SecondAxis].IsDiam ? 2 : 1;
                CalculatedContour = "";
                // tempZmax is the clearance height for the pass and tempZmin the depth of the feed
                // before the helix; both move down by roughingStep each pass.
                double tempZmax = zmax + z_bizt;
                double tempZmin = zmin + z_helical;
                // Appended to the value GenerateToolPath reset to empty before this run.
                firstPoint += (FirstAxis + (outContur[0].X * firstAxDiam).ToString("0.000") + " " + SecondAxis + (outContur[0].Y * secondAxDiam).ToString("0.000")).Replace(",", ".");
                // The passes are made equal: zmax 0, zmin -10 and ap 3 give ceil(10/3) = 4 passes
                // of 2.5 each, instead of 3, 3, 3 and 1.
                double roughingStep = (zmax - zmin) / (Math.Ceiling((zmax - zmin) / ap));

                // Angle of the vector from the first path point to the geometry start point, with
                // the diameter factors applied. The helix centre offset below is taken along this
                // angle.
                double startVectorAngle = Math.Atan2(((geomData.starting_point[1] - outContur[0].Y) * secondAxDiam), ((geomData.starting_point[0] - outContur[0].X) * firstAxDiam));

                // Built once and repeated each pass, with incremental Z. Without the start-depth
                // feed, each helix starts at the pass's clearance height and drops roughingStep
                // plus the clearance. So zmax 0, clearance 2 and step 2.5 end the first helix at
                // -2.5, and the next one at -5.
                string helicalDescendCode = GeneratePocketHelicalDescendCode(startVectorAngle, roughingStep + z_bizt, cuttingradius, helicalfeed, alfa, firstAxDiam, secondAxDiam);
                // Built once with incremental Z words and appended unchanged in every pass.
                string codeAfterDelete = GenerateOneDepthRoughingCode(outContur, firstAxDiam, secondAxDiam, true);
                for (int j = 0; j < Math.Ceiling((zmax - zmin) / ap); j++)
                {
                    CalculatedContour += "G0 " + firstPoint + "\r\n";
                    CalculatedContour += "G0 " + WorkingAxis + tempZmax.ToString("0.000") + "\r\n";
                    CalculatedContour += "(Roughing:)\r\n";
                    if (z_helical > 0)
                    {
                        // tempZmin is written without the 0.000 format that the other Z words use.
                        CalculatedContour += "G1 " + WorkingAxis + tempZmin + "\r\n";
                    }
                    CalculatedContour += helicalDescendCode;
                    CalculatedContour += codeAfterDelete;
                    CalculatedContour += "G0 " + WorkingAxis + (zmax + z_bizt).ToString("0.000") + "\r\n";

                    tempZmax -= roughingStep;
                    tempZmin -= roughingStep;
                }
                CalculatedContour = CalculatedContour.Replace(",", ".");
                CalculatedContour += GetNCCoolantEnd() + "\r\n";
            }
            else
            {
                // errorText here is the parameter, holding the field value that GenerateToolPath
                // passed in.
                CalculatedContour = "#_MSG=(" + errorText + ")\r\n";
                SendErrMsg(errorText);
            }
        }



        private string GenerateOneDepthRoughingCode(List<NC_output> outContur, double firstAxDiam, double secondAxDiam, bool isPocket)
        {
            Axes axIn = GetAxData();
            StringBuilder sb = new StringBuilder(string.Empty);
            for (int i = 0; i < outContur.Count; i++)
            {
                sb.Append("N" + (i + 1).ToString("0") + " G" + outContur[i].G.ToString("0") + " "
                    + FirstAxis + (outContur[i].X * firstAxDiam).ToString("0.000") + " " + SecondAxis + (outContur[i].Y * secondAxDiam).ToString("0.000"));
                if (outContur[i].Z != 0)
                {
                    if (isPocket)
                    {
                        sb.Append(" " + WorkingAxis + "I" + outContur[i].Z.ToString("0.000"));
                    }
                    else
                    {
                        sb.Append(" " + WorkingAxis + outContur[i].Z.ToString("0.000"));
                    }
                }
                if (outContur[i].G > 1)
                {
                    if (outContur[i].R != 0)
                    {
                        sb.Append(" R" + outContur[i].R.ToString("0.000"));
                    }
                    else if (outContur[i].I != 0 || outContur[i].J != 0)
                    {
                        sb.Append(" " + axIn.FirstVector + outContur[i].I.ToString("0.000") + " " + axIn.SecondVector + outContur[i].J.ToString("0.000"));
                    }
                }
                if (i == 0 || outContur[i].F != outContur[i - 1].F)
                {
                    sb.Append(" F" + outContur[i].F.ToString("0.000"));
                }
                sb.Append("\r\n");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Below 90 degrees, each helix turn of radius cuttingradius descends 2*pi*r*tan(alfa). The
        /// turn count is ap divided by that, rounded up, and is emitted as one G3 with incremental
        /// Z and an L repeat count, followed by a full G3 circle at the bottom. For example, r 2
        /// and alfa 3 give about 0.659 per turn, so ap 2.5 needs L4. At 90 a single incremental G1
        /// plunge is written instead.
        /// </summary>
        private string GeneratePocketHelicalDescendCode(double startVectorAngle, double ap, double cuttingradius, double helicalfeed, double alfa, double firstAxDiam, double secondAxDiam)
        {
            Axes axIn = GetAxData();
            string helicalDescendCode = "";
            if (alfa < 90)
            {
                double helicalCircuitStep = 2 * cuttingradius * Math.PI * Math.Tan(alfa * Math.PI / 180);
                double helicalCircuitCount = Math.Ceiling(ap / helicalCircuitStep);
                // The vector words place the helix centre cuttingradius away along
                // startVectorAngle, doubled on diameter axes.
                helicalDescendCode += "G3 " + axIn.FirstVector + (firstAxDiam * cuttingradius * Math.Cos(startVectorAngle)).ToString("0.000") + " " + axIn.SecondVector + (secondAxDiam * cuttingradius * Math.Sin(startVectorAngle)).ToString("0.000")
                    + " " + WorkingAxis + "I" + (ap * -1).ToString("0.000") + " L" + helicalCircuitCount + " F" + helicalfeed + "\r\n";
                helicalDescendCode += "G3 " + axIn.FirstVector + (firstAxDiam * cuttingradius * Math.Cos(startVectorAngle)).ToString("0.000") + " " + axIn.SecondVector + (secondAxDiam * cuttingradius * Math.Sin(startVectorAngle)).ToString("0.000") + " " + "\r\n";
            }
            else
            {
                // ap and helicalfeed use default double formatting here; the caller turns any
                // commas into dots afterwards.
                helicalDescendCode += "G1 " + WorkingAxis + "I" + (ap * -1) + "F" + helicalfeed + "\r\n";
            }
            return helicalDescendCode;
        }

        // Get data from gui elements
        private bool GetToolDiameter(ref double toolDiam)
        {
            // Returns whether the diameter text parsed. GenerateContour checks this, and the
            // generators ignore it.
            return Reader.ToDoubleFromString(WindowInput[ToolAddresses.Diameter.ToString()].NCValue, ref toolDiam);
        }
        private bool GetAllowance(ref double allowance)
        {
            return Reader.ToDoubleFromString(WindowInput[EAddresses.Allowance.ToString()].NCValue, ref allowance);
        }
        /// <summary>
        /// Besides building Axes, each call stores the increment words in FirstInc and SecondInc,
        /// so those properties reflect the latest call.
        /// </summary>
        private Axes GetAxData()
        {
            CircleData circle = new CircleData(FirstAxis, SecondAxis);
            FirstInc = circle.GetIncrementValue(FirstAxis);
            SecondInc = circle.GetIncrementValue(SecondAxis);
            return new Axes(FirstAxis, SecondAxis, WorkingAxis, FirstInc, SecondInc);
        }
        public string FirstInc { get; set; }
        public string SecondInc { get; set; }

        // Contour (de)select the polyline
        public void PocketPanel_ContourChangedEventValue(object sender, EventArgs e, List<List<ContourLine>> pocketContourListForRough, ContourLine iPlanes, bool isPocket, bool opened)
        {
            if (isPocket)
            {
                planes = iPlanes;
                convertedExternalNCCodeList = AddContour(pocketContourListForRough);
            }
            else
            {
                convertedInternalNCCodeList = AddContour(pocketContourListForRough);
            }
            CalcOnlyToolPath(false);
        }
        /// <summary>
        /// Builds offset geometry into geomData. It needs the controls added, input enabled, an
        /// outer contour of more than three points and a diameter and allowance that both parse.
        /// Otherwise it returns false without a message. A generator error sets errorText from the
        /// pocket table, and geomData is set to null on any failure.
        /// </summary>
        public bool GenerateContour()
        {
            bool generateContourOk = false;

            if (ControlsAdded && InputEnable)
            {
                if (convertedExternalNCCodeList != null && convertedExternalNCCodeList.Count > 0 && convertedExternalNCCodeList[0].Count > 3)
                {
                    double toolDiam = -1;
                    double allowance = -1;
                    if (GetToolDiameter(ref toolDiam) && GetAllowance(ref allowance))
                    {
                        if (convertedInternalNCCodeList.Count == 0)
                        {
                            convertedInternalNCCodeList.Add(new List<NC_input>());
                        }
                        Errors.Errorcodes generateContourErrorCode = GenerateContourCalc.xGenerateContour(convertedExternalNCCodeList[0], convertedInternalNCCodeList, toolDiam, allowance, ref geomData, GetAxData());
                        if (generateContourErrorCode == Errors.Errorcodes.ContourNoErrors)
                        {
                            generateContourOk = true;
                        }
                        else
                        {
                            ContourRoughingErrorCodes error = new ContourRoughingErrorCodes();
                            errorText = error.GetPocketErrText(generateContourErrorCode);
                        }
                    }
                }
            }
            if (!generateContourOk)
            {
                geomData = null;
            }
            return generateContourOk;
        }

        /// <summary>
        /// For example, a bottom of -10 and a bottom allowance of 0.2 give -9.8. An allowance that
        /// does not parse leaves -10.
        /// </summary>
        private double GetBottomValue()
        {
            double zmin = planes.CurrentContour[GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString()];
            string botAllowance = GetNCValue(EAddresses.Bottom_Allowance.ToString());
            double valueForSum = 0;
            if (Reader.ToDoubleFromString(botAllowance, ref valueForSum))
            {

                zmin += valueForSum;
            }
            return zmin;
        }

        public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            base.SetWindowInputs(nCCode, startLineId, endlineId, iFileName);

        }

        /// <summary>
        /// Each handler is wrapped in a new delegate. Removal still works, because delegate
        /// equality compares target and method.
        /// </summary>
        public event RoughCalcStarted RoughCalcValue
        {
            add { calcRough += new RoughCalcStarted(value); }
            remove { calcRough -= new RoughCalcStarted(value); }
        }
        /// <summary>
        /// Raised directly on the calling thread: the UI thread for true and the worker for false.
        /// </summary>
        private void RoughCalcEventFire(object sender, EventArgs e, bool calculating)
        {
            // Check if there are any Subscribers
            if (calcRough != null)
            {
                // Call the Event
                calcRough(sender, e, calculating);


            }
        }
        /// <summary>
        /// Signature of CalcRoughReady: an error text and the resulting contour text.
        /// </summary>
        public delegate void RoughReadyDelegate(string errorText, string outcontour);

        /// <summary>
        /// Stops the worker and detaches the progress handler attached in the constructor before
        /// the base cleanup runs.
        /// </summary>
        public override void myDispose()
        {
            DisposeThread();
            ProgressEvent.ProgressEventValue -= ProgressEvent_ProgressEventValue;
            base.myDispose();
        }
        /// <summary>
        /// Aborts without Join, so disposal does not wait for the worker to unwind.
        /// </summary>
        private void DisposeThread()
        {
            if (thr != null && thr.IsAlive)
            {
                thr.Abort();
            }
        }
    }
}
