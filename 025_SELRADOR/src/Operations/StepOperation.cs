using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelmeDor;
using SELRADOR.SubOpData;
using SELRADOR.InputData;
using SELRADOR.SubOpData.StepPanelInputListItem;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.MachinePostProc;

namespace SELRADOR.Operations
{
    //Step
    class StepOperation : OperationBase
    {
		public override string InternalID
		{
			get { return "STEP"; }
		}

		public override string DefaultUserName
		{
			get { return lorleToLang.Step_DefaultName; }
		}

		/// <summary>
		/// Used as input addresses through ToString(). DecodeOpLines looks up "Strategy" as a
		/// literal string, so renaming Strategy would break its M2 check.
		/// </summary>
		public enum eAddresses
        {
            Strategy,
            StartPoint,
            CornerType
        }

        /// <summary>
        /// Builds one input list per geometry, each starting with a type entry whose address is the
        /// old macro name. The same iWorkPlane and iBottomPoint objects are added to every list, so
        /// all four lists share them. When myParams.OnlyFeatureGeometries is set, the result is
        /// empty and no step geometry is offered.
        /// </summary>
        protected override List<List<InputValues>> GeometryInputList()
        {
            List<List<InputValues>> retList = new List<List<InputValues>>();

            InputValues iWorkPlane = new InputValues(SubOpData.GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), lorleToLang.WorkingPlane,
                "G420_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
            InputValues iBottomPoint = new InputValues(SubOpData.GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(), lorleToLang.BottomPoint,
                "G420_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);

            List<InputValues> inputSquare = new List<InputValues>();
            InputValues iSquareType = new InputValues(myG.Step_Square.OldName, lorleToLang.Geometry_Square,
                "square_Geo", lorleToLang.Geometry_SquareHelpText, InputDataTextBox.eValueType.DoubleAny);
            inputSquare.Add(iSquareType);

            // Combo code M1 is labeled Outside and M2 Inside. DecodeOpLines tests for the literal
            // "M2", so these codes must stay in step with it.
            InputValues iSquareStrategy = new InputValues(eAddresses.Strategy.ToString(), lorleToLang.Strategy,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Outside, "M1", true, "G420_M_outside", lorleToLang.StrategyHelpText),
                                         new ComboListItemBase(lorleToLang.Inside, "M2", true, "G420_M_inside", lorleToLang.StrategyHelpText)}, false);
            inputSquare.Add(iSquareStrategy);

            InputValues iSquareStartPoint = new InputValues(eAddresses.StartPoint.ToString(), lorleToLang.Geometry_StartPoint,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Right, "P1", true, "G420_P", lorleToLang.Geometry_StartPointHelpText),
                                         new ComboListItemBase(lorleToLang.Left, "P2", true, "G420_P", lorleToLang.Geometry_StartPointHelpText)}, false);
            inputSquare.Add(iSquareStartPoint);

            // The caption is the machine's first axis name from OpData.MD followed by the width
            // text, so the label follows the machine data.
            InputValues iSquareU = new InputValues("U", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_Width, true, true, true,
                "G420_U", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputSquare.Add(iSquareU);

            InputValues iSquareV = new InputValues("V", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_Width, true, true, true,
                "G420_V", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputSquare.Add(iSquareV);

            // The step width S points its help at G420_S in every geometry, including circle,
            // track and One.
            InputValues iSquareWidth = new InputValues("S", lorleToLang.Step_Width, true, true, true,
                "G420_S", lorleToLang.Step_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputSquare.Add(iSquareWidth);

            // Q1 selects fillet and Q2 chamfer. Each points at its own help topic, but both share
            // the single R value input below.
            InputValues iConerType = new InputValues(eAddresses.CornerType.ToString(), lorleToLang.Corner,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Fillet, "Q1", true, "G420_R", lorleToLang.Corner_HelpText),
                                          new ComboListItemBase(lorleToLang.ChamferName, "Q2", true, "G420_C", lorleToLang.Corner_HelpText)}, false);
            inputSquare.Add(iConerType);

            InputValues iCornerR = new InputValues("R", lorleToLang.Corner_Value, "G420_R", lorleToLang.Corner_ValueHelpText,
                InputDataTextBox.eValueType.DoubleGE0);
            inputSquare.Add(iCornerR);

            inputSquare.Add(iWorkPlane);
            inputSquare.Add(iBottomPoint);

            // Square, track and One take a rotation A, but the circle list has none.
            InputValues iRotation = new InputValues("A", lorleToLang.Rotation, false,
                        "Rotation", lorleToLang.Rotation, InputDataTextBox.eValueType.DoubleAny);
            inputSquare.Add(iRotation);

            List<InputValues> inputCircle = new List<InputValues>();
            InputValues iCircleType = new InputValues(myG.Step_Circle.OldName, lorleToLang.Geometry_Circle,
                "circle_Geo", lorleToLang.Geometry_CircleHelpText, InputDataTextBox.eValueType.DoubleAny);
            inputCircle.Add(iCircleType);

            InputValues iCircleStrategy = new InputValues(eAddresses.Strategy.ToString(), lorleToLang.Strategy,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Outside, "M1", true, "G421_M", lorleToLang.StrategyHelpText),
                                         new ComboListItemBase(lorleToLang.Inside, "M2", true, "G421_M", lorleToLang.StrategyHelpText)}, false);
            inputCircle.Add(iCircleStrategy);

            InputValues iCircleStartPoint = new InputValues(eAddresses.StartPoint.ToString(), lorleToLang.Geometry_StartPoint,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Right, "P1", true, "G421_P", lorleToLang.Geometry_StartPointHelpText),
                                         new ComboListItemBase(lorleToLang.Left, "P2", true, "G421_P", lorleToLang.Geometry_StartPointHelpText)}, false);
            inputCircle.Add(iCircleStartPoint);

            InputValues iCircleWidth = new InputValues("S", lorleToLang.Step_Width, true, true, true,
                "G420_S", lorleToLang.Step_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputCircle.Add(iCircleWidth);

            InputValues iCircleR = new InputValues("R", lorleToLang.Geometry_Radius, false, false, false,
                "G421_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGE0);
            inputCircle.Add(iCircleR);

            inputCircle.Add(iWorkPlane);
            inputCircle.Add(iBottomPoint);

            List<InputValues> inputOval = new List<InputValues>();
            InputValues iOvalType = new InputValues(myG.Step_Track.OldName, lorleToLang.Geometry_Track,
                "track_Geo", lorleToLang.Geometry_TrackHelpText, InputDataTextBox.eValueType.DoubleAny);
            inputOval.Add(iOvalType);

            InputValues iOvalStrategy = new InputValues(eAddresses.Strategy.ToString(), lorleToLang.Strategy,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Outside, "M1", true, "G422_M", lorleToLang.StrategyHelpText),
                                         new ComboListItemBase(lorleToLang.Inside, "M2", true, "G422_M", lorleToLang.StrategyHelpText)}, false);
            inputOval.Add(iOvalStrategy);

            InputValues iOvalStartPoint = new InputValues(eAddresses.StartPoint.ToString(), lorleToLang.Geometry_StartPoint,
                new ComboListItemBase[] { new ComboListItemBase(lorleToLang.Right, "P1", true, "G422_P", lorleToLang.Geometry_StartPointHelpText),
                                         new ComboListItemBase(lorleToLang.Left, "P2", true, "G422_P", lorleToLang.Geometry_StartPointHelpText)}, false);
            inputOval.Add(iOvalStartPoint);

            InputValues iOvalU = new InputValues("U", lorleToLang.Geometry_CenterDistance, true, true, true,
                "G422_U", lorleToLang.Geometry_CenterDistanceHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputOval.Add(iOvalU);

            InputValues iOvalWidth = new InputValues("S", lorleToLang.Step_Width, true, true, true,
                "G420_S", lorleToLang.Step_WidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            inputOval.Add(iOvalWidth);

            InputValues iOvalR = new InputValues("R", lorleToLang.Geometry_Radius, "G422_R", lorleToLang.Geometry_RadiusHelpText,
                InputDataTextBox.eValueType.DoubleGE0);
            inputOval.Add(iOvalR);

            inputOval.Add(iWorkPlane);
            inputOval.Add(iBottomPoint);

            InputValues iOvalRotation = new InputValues("A", lorleToLang.Rotation, false,
                        "Rotation", lorleToLang.Rotation, InputDataTextBox.eValueType.DoubleAny);
            inputOval.Add(iOvalRotation);

            List<InputValues> inputOne = new List<InputValues>();
            InputValues iOneType = new InputValues(myG.Step_One.OldName, lorleToLang.Step_One,
                "one_Geo", lorleToLang.Step_OneHelpText, InputDataTextBox.eValueType.DoubleAny);
            inputOne.Add(iOneType);

            // Only the One geometry has approach and abandon gaps, and both must be greater than
            // zero.
            InputValues iApproachGap = new InputValues("M", lorleToLang.ApproachGap, "G423_M", lorleToLang.ApproachGapHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            inputOne.Add(iApproachGap);

            InputValues iAbandonGap = new InputValues("P", lorleToLang.AbandonGap, "G423_P", lorleToLang.AbandonGapHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            inputOne.Add(iAbandonGap);

            // Length and width here accept any double, while the other geometries require widths
            // greater than zero.
            InputValues iOneLength = new InputValues("U", lorleToLang.Geometry_Length, true, true, true,
                "G423_U", lorleToLang.Geometry_LengthHelpText, InputDataTextBox.eValueType.DoubleAny);
            inputOne.Add(iOneLength);

            InputValues iOneWidth = new InputValues("S", lorleToLang.Step_Width, true, true, true,
                "G420_S", lorleToLang.Step_WidthHelpText, InputDataTextBox.eValueType.DoubleAny);
            inputOne.Add(iOneWidth);

            inputOne.Add(iWorkPlane);
            inputOne.Add(iBottomPoint);

            InputValues iOneRotation = new InputValues("A", lorleToLang.Rotation, false,
                        "Rotation", lorleToLang.Rotation, InputDataTextBox.eValueType.DoubleAny);
            inputOne.Add(iOneRotation);

            // The order of adding fixes the order of geometry choices: square, circle, track, One.
            if (!myParams.OnlyFeatureGeometries)
            {
                retList.Add(inputSquare);
                retList.Add(inputCircle);
                retList.Add(inputOval);
                retList.Add(inputOne);
            }
            return retList;
        }

		public StepOperation(OperationsCtor iOpData) : base(iOpData)
        {
            MyIcon = "step_javitott_inverz";
        }

        /// <summary>
        /// Adds panels in a fixed order: geometry, pattern, then the G435 to G438 sub-panels for
        /// roughing, bottom finish, side finish and chamfer. Each of the last four takes its fifth
        /// constructor argument from the matching myParams flag. The geometry panel is fed
        /// GeometryInputList(), so it inherits that list's empty case.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            GeometryPanelInput geometryPanel = new GeometryPanelInput(new SubPanelCtor("square_Geo", lorleToLang.GeometryHelpText, lorleToLang.Geometry, false, true, iOpData), false, GeometryInputList(), true, GeometryPanelInput.eOperationType.Step);
            geometryPanel.MyIcon = "geometry";
            AddInputPanel(geometryPanel);

            PatternPanelInput patternPanel = new PatternPanelInput(new SubPanelCtor("square", lorleToLang.PatternHelpText, lorleToLang.Pattern, false, true, iOpData), PatternPanelInput.eOperationType.Default);
            patternPanel.MyIcon = "pattern";
            AddInputPanel(patternPanel);

			StepRoughingPanelInput roughingPanel = new StepRoughingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, true, myParams.StepRoughAct, iOpData));
            roughingPanel.MyIcon = "RoughingG435";
			AddInputPanel(roughingPanel);

			StepBottomPanelInput bottomPanel = new StepBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText, lorleToLang.BottomFinishName, true, myParams.StepBottomAct, iOpData));
            bottomPanel.MyIcon = "BottomFinishG436";
			AddInputPanel(bottomPanel);

			StepSidePanelInput sidePanel = new StepSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.SideFinishName, true, myParams.StepSideAct, iOpData));
            sidePanel.MyIcon = "SideFinishG437";
            AddInputPanel(sidePanel);

			StepChamferPanelInput chamferPanel = new StepChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText, lorleToLang.ChamferName, true, myParams.StepChamferAct, iOpData));
            chamferPanel.MyIcon = "ChampferG438";
			AddInputPanel(chamferPanel);
        }

        /// <summary>
        /// Sets just these two entries to true. The list is edited in place through ref, and its
        /// other entries are left as the caller passed them.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<ECuttingDirection, bool> directionList)
        {
			directionList[ECuttingDirection.Axial12_1] = true;
            directionList[ECuttingDirection.RadialY] = true;
        }

        /// <summary>
        /// A new position list is built only when the first word of the first geometry line is the
        /// One type and the pattern asks for rotation. In that list each rotation is raised by 90
        /// degrees: a position at 30 goes to the base as 120. The caller's list is not changed, and
        /// every other case passes straight through to the base.
        /// </summary>
        protected override string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<PatternPositions> patternPositions, List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {
            #region step pattern rot fix
            // Requires geometryLine and its first inner list to have at least one word.
            if (geometryLine[0][0].Address == myG.Step_One.OldName)
            {
                if (patternPanel.GetRotationNeeded())
                {
                    List<PatternPositions> newPatternPositions = new List<PatternPositions>();
                    foreach(PatternPositions pos in patternPositions)
                    {
                        newPatternPositions.Add(new PatternPositions(pos.GetPosVal(), pos.GetRotVal() + 90.0));
                    }
                    return base.GenerateOperationLines(genData, panelId, patternPanel, newPatternPositions, geometryLine, geometryPanel, workWithW, WtoRot);
                }
            }
            #endregion

            return base.GenerateOperationLines(genData, panelId, patternPanel, patternPositions, geometryLine, geometryPanel, workWithW, WtoRot);
        }

        /// <summary>
        /// Reports a rotation-type geometry only for the One type, read from the panel's Type word.
        /// </summary>
        protected override bool GetRotationType(GeometryPanelInput geomPanel)
        {
            if (geomPanel.GetNCWord("Type") == myG.Step_One.OldName)
                return true;
            return false;
        }

        /// <summary>
        /// With a geometry panel, old macro names are renamed first. W1 and W2 are then swapped
        /// only when exactly one of "Strategy is M2" and "toolRotation is false" holds. For
        /// example, M1 with toolRotation false turns "W1 ... W2" into "W2 ... W1", while M1 with
        /// rotation kept leaves the text as it is. Without a panel the text is returned untouched,
        /// not even renamed.
        /// </summary>
        protected override string DecodeOpLines(string subPanelOpLines, PatternPanelInput patternPanel, GeometryPanelInput geomPanel, bool toolRotation)
        {
            if (geomPanel != null)
            {
                subPanelOpLines = OldMacroNamesToNEW(subPanelOpLines);
                if (geomPanel.GetNCWord("Strategy") == "M2" && toolRotation == false)
                {
                    //Not need to change
                    return subPanelOpLines;
                }
                else if (geomPanel.GetNCWord("Strategy") == "M2" || toolRotation == false)
                {
                    // W1 and W2 are swapped in a single pass; a text that holds both has them swapped.
                    subPanelOpLines = Regex.Replace(subPanelOpLines, "W[12]", m => m.Value == "W1" ? "W2" : "W1");
                }
            }
            return subPanelOpLines;
        }


        /// <summary>
        /// Plain string Replace over the whole text, done in the order One, track, square, circle.
        /// </summary>
        protected override string OldMacroNamesToNEW(string subPanelOpLines)
        {
            subPanelOpLines = subPanelOpLines.Replace(myG.Step_One.OldName, myG.Step_One.NewName);
            subPanelOpLines = subPanelOpLines.Replace(myG.Step_Track.OldName, myG.Step_Track.NewName);
            subPanelOpLines = subPanelOpLines.Replace(myG.Step_Square.OldName, myG.Step_Square.NewName);
            subPanelOpLines = subPanelOpLines.Replace(myG.Step_Circle.OldName, myG.Step_Circle.NewName);
            return subPanelOpLines;
        }


        protected override string CreateGeometryLine(List<CNCWord> geometryLinegeomId, bool workWithW, PatternPositions patternPositions)
        {
            string output = base.CreateGeometryLine(geometryLinegeomId, workWithW, patternPositions.GetRotVal());
            int iMask = 1;
            if (workWithW)
                iMask *= 5;
            if (OpData.CutDir == ECuttingDirection.Axial12_1)
                iMask *= 7;
            return output + " I" + iMask;
        }
    }
}
