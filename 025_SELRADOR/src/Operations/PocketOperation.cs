using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.PocketPanelInputListItem;
using SELRADOR.SubOpData.Patterns;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Pocket operation: a geometry panel offering square, circle, track and groove shapes, a
    /// pattern panel, then roughing (G435), bottom (G436), side (G437) and chamfer (G438) finishing
    /// panels, in that order.
    /// </summary>
    class PocketOperation : OperationBase
    {
        public override string InternalID
        {
            get
            {
                return "POCKET";
            }
        }


        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.Pocket_DefaultName;
            }
        }


        /// <summary>
        /// Returns one input list per shape, always in the order square, circle, track, groove. The
        /// list is empty when the machine parameters allow only feature geometries.
        /// </summary>
        protected override List<List<InputValues>> GeometryInputList()
        {
            // The same plane and depth instances are added to every shape list, so all four shapes
            // hold the same two objects rather than separate copies.
            InputValues zeroPointPlane = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(), lorleToLang.WorkingPlane, "G430_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
            InputValues zeroPointDepth = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(), lorleToLang.BottomPoint, "G430_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
            List<InputValues> commonInput = new List<InputValues>();
            commonInput.Add(zeroPointPlane);
            commonInput.Add(zeroPointDepth);


            List<List<InputValues>> ret = new List<List<InputValues>>();
            #region Square
            List<InputValues> squareInput = new List<InputValues>();
            // The first entry of each shape list carries the old macro name. OldMacroNamesToNEW
            // later swaps it for the new name in the generated lines.
            InputValues squarelib = new InputValues(MachinePostProc.myG.Pocket_Square.OldName, lorleToLang.Geometry_Square, "square_Geo", lorleToLang.Geometry_SquareHelpText, InputDataTextBox.eValueType.DoubleAny);
            squareInput.Add(squarelib);

            // The width labels are prefixed with the machine's first and second axis names, so the
            // user sees which axis each width runs along.
            InputValues width1 = new InputValues("U", OpData.MD.FirstAxis + " " + lorleToLang.Geometry_Width, true, true, true, "G430_U", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAnyGT0);
            squareInput.Add(width1);
            InputValues width2 = new InputValues("V", OpData.MD.SecondAxis + " " + lorleToLang.Geometry_Width, true, true, true, "G430_V", lorleToLang.Geometry_WidthHelpText, InputDataTextBox.eValueType.DoubleAnyGT0);
            squareInput.Add(width2);

            // The corner radius help text also carries the note about corner material left behind.
            InputValues cornerRadius = new InputValues("R", lorleToLang.Geometry_Radius, "G430_R", lorleToLang.Geometry_RadiusHelpText + "\r\n" + lorleToLang.Geometry_CornerMaterialLeft, InputDataTextBox.eValueType.DoubleAnyGT0);
            squareInput.Add(cornerRadius);

            squareInput.Add(zeroPointPlane);
            squareInput.Add(zeroPointDepth);

            // Rotation
            InputValues rotationVal = new InputValues("A", lorleToLang.Rotation, false, "Rotation", lorleToLang.Rotation, InputDataTextBox.eValueType.DoubleAny);
            squareInput.Add(rotationVal);
            #endregion Square


            #region Circle
            List<InputValues> circleInput = new List<InputValues>();
            InputValues circlelib = new InputValues(MachinePostProc.myG.Pocket_Circle.OldName, lorleToLang.Geometry_Circle, "circle_Geo", lorleToLang.Geometry_CircleHelpText, InputDataTextBox.eValueType.DoubleAny);
            circleInput.Add(circlelib);

            InputValues R = new InputValues("R", lorleToLang.Geometry_Radius, "G431_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
            circleInput.Add(R);

            circleInput.Add(zeroPointPlane);
            circleInput.Add(zeroPointDepth);
            #endregion Circle


            #region Track
            List<InputValues> trackInput = new List<InputValues>();
            InputValues tracklib = new InputValues(MachinePostProc.myG.Pocket_Track.OldName, lorleToLang.Geometry_Track, "track_Geo", lorleToLang.Geometry_TrackHelpText, InputDataTextBox.eValueType.DoubleAny);
            trackInput.Add(tracklib);

            InputValues U = new InputValues("U", lorleToLang.Geometry_CenterDistance, "G432_U", lorleToLang.Geometry_CenterDistanceHelpText, InputDataTextBox.eValueType.DoubleGT0);
            trackInput.Add(U);

            InputValues R4 = new InputValues("R", lorleToLang.Geometry_Radius, "G432_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
            trackInput.Add(R4);

            trackInput.Add(zeroPointPlane);
            trackInput.Add(zeroPointDepth);

            // Rotation
            InputValues rotationValx = new InputValues("A", lorleToLang.Rotation, false, "Rotation", lorleToLang.Rotation, InputDataTextBox.eValueType.DoubleAny);
            trackInput.Add(rotationValx);
            #endregion Track


            #region Groove
            List<InputValues> grooveInput = new List<InputValues>();
            InputValues groovelib = new InputValues(MachinePostProc.myG.Pocket_Groove.OldName, lorleToLang.Geometry_Groove, "groove_Geo", lorleToLang.Geometry_GrooveHelpText, InputDataTextBox.eValueType.DoubleAny);
            grooveInput.Add(groovelib);

            InputValues length = new InputValues("U", lorleToLang.Geometry_Length, "G433_U", lorleToLang.Geometry_LengthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            grooveInput.Add(length);

            InputValues width3 = new InputValues("V", lorleToLang.Geometry_GrooveWidth, "G433_V", lorleToLang.Geometry_GrooveWidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            grooveInput.Add(width3);

            // The groove start point is a left/right choice stored as P1 or P2.
            ComboListItemBase pointleft = new ComboListItemBase(lorleToLang.Left, "P1", true, "G433_P_Left", lorleToLang.Geometry_StartPointHelpText);
            ComboListItemBase pointright = new ComboListItemBase(lorleToLang.Right, "P2", true, "G433_P_Right", lorleToLang.Geometry_StartPointHelpText);

            InputValues grooveStartPoint = new InputValues("StartPoint", lorleToLang.Geometry_StartPoint, new ComboListItemBase[] { pointleft, pointright }, false);
            grooveInput.Add(grooveStartPoint);

            InputValues AbandonGap = new InputValues("Q", lorleToLang.AbandonGap, "G433_Q", lorleToLang.AbandonGapHelpText, InputDataTextBox.eValueType.DoubleGT0);
            grooveInput.Add(AbandonGap);

            grooveInput.Add(zeroPointPlane);
            grooveInput.Add(zeroPointDepth);

            // Rotation
            InputValues rotationValy = new InputValues("A", lorleToLang.Rotation, false, "Rotation", lorleToLang.Rotation, InputDataTextBox.eValueType.DoubleAny);
            grooveInput.Add(rotationValy);
            #endregion Groove

            // When only feature geometries are allowed, no shape lists are returned, so no shape
            // can be entered by hand.
            if (!MachinePostProc.myParams.OnlyFeatureGeometries)
            {
                ret.Add(squareInput);
                ret.Add(circleInput);
                ret.Add(trackInput);
                ret.Add(grooveInput);
            }
            return ret;
        }


        public PocketOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "pocket_javitott_1_inverz";
        }


        /// <summary>
        /// Panels are added in this order: geometry, pattern, then the four finishing steps. The
        /// fifth SubPanelCtor argument of each finishing step comes from its per-machine PocketXAct
        /// flag.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            GeometryPanelInput geomPanel1 = new GeometryPanelInput(new SubPanelCtor("square_Geo",
                lorleToLang.GeometryHelpText,
                lorleToLang.Geometry,
                false, true, iOpData), false, GeometryInputList(), true, GeometryPanelInput.eOperationType.Pocket);
            geomPanel1.MyIcon = "geometry";
            this.AddInputPanel(geomPanel1);


            PatternPanelInput pattPanel1 = new PatternPanelInput(new SubPanelCtor("square",
                lorleToLang.PatternHelpText,
                lorleToLang.Pattern,
                false, true, iOpData),
                PatternPanelInput.eOperationType.Default);
            pattPanel1.MyIcon = "pattern";
            this.AddInputPanel(pattPanel1);

            bool addRoughing = MachinePostProc.myParams.PocketRoughAct;
            PocketRoughingPanelInput panel1 = new PocketRoughingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText,
                lorleToLang.Rough_Name,
                true, addRoughing, iOpData));
            panel1.MyIcon = "RoughingG435";
            this.AddInputPanel(panel1);

            bool addBottom = MachinePostProc.myParams.PocketBottomAct;
            PocketBottomPanelInput panel2 = new PocketBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText,
                lorleToLang.BottomFinishName,
                true, addBottom, iOpData));
            panel2.MyIcon = "BottomFinishG436";
            this.AddInputPanel(panel2);

            bool addSide = MachinePostProc.myParams.PocketSideAct;
            PocketSidePanelInput panel3 = new PocketSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText,
                lorleToLang.SideFinishName,
                true, addSide, iOpData));
            panel3.MyIcon = "SideFinishG437";
            this.AddInputPanel(panel3);

            bool addChamfer = MachinePostProc.myParams.PocketChamferAct;
            PocketChamferPanelInput panel4 = new PocketChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText,
                lorleToLang.ChamferName,
                true, addChamfer, iOpData));
            panel4.MyIcon = "ChampferG438";
            this.AddInputPanel(panel4);
        }


        /// <summary>
        /// Pockets enable only the axial and radial-Y cutting directions.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<ECuttingDirection, bool> directionList)
        {
            directionList[ECuttingDirection.Axial12_1] = true;
            directionList[ECuttingDirection.RadialY] = true;
        }


        /// <summary>
        /// Leaves the pattern positions exactly as supplied, and the base decoding is not run.
        /// </summary>
        protected override void DecodePatternPositions(ref List<PatternPositions> patternPositions, GeometryPanelInput geomPanel)
        {
        }


        protected override string CreateGeometryLine(List<CNCWord> geometryLinegeomId, bool workWithW, PatternPositions patternPositions)
        {
            // Only the pattern position's rotation value is passed to the base, not the whole
            // position object.
            string retStr = base.CreateGeometryLine(geometryLinegeomId, workWithW, patternPositions.GetRotVal());

            int i1 = 1;
            if (workWithW)
            {
                i1 *= 5;
            }

            if (OpData.CutDir == ECuttingDirection.Axial12_1)
            {
                i1 *= 7;
            }

            retStr += " I" + i1.ToString();

            return retStr;
        }


        /// <summary>
        /// Does nothing when there is no geometry panel. Otherwise it renames old macros, and
        /// without tool rotation it swaps W1 and W2.
        /// </summary>
        protected override string DecodeOpLines(string subPanelOpLines, PatternPanelInput patternPanel, GeometryPanelInput geomPanel, bool toolRotation)
        {
            if (geomPanel != null)
            {
                subPanelOpLines = OldMacroNamesToNEW(subPanelOpLines);
                if (!toolRotation)
                {
                    // W1 and W2 are swapped in a single pass, so a line that holds both has them
                    // swapped, and a W1 turned into W2 is not turned back.
                    subPanelOpLines = Regex.Replace(subPanelOpLines, "W[12]", m => m.Value == "W1" ? "W2" : "W1");
                }
            }
            return subPanelOpLines;
        }


        /// <summary>
        /// Rewrites every old pocket macro name (groove, track, square, circle) to its new name.
        /// </summary>
        protected override string OldMacroNamesToNEW(string subPanelOpLines)
        {
            subPanelOpLines = subPanelOpLines.Replace(MachinePostProc.myG.Pocket_Groove.OldName, myG.Pocket_Groove.NewName);
            subPanelOpLines = subPanelOpLines.Replace(MachinePostProc.myG.Pocket_Track.OldName, myG.Pocket_Track.NewName);
            subPanelOpLines = subPanelOpLines.Replace(MachinePostProc.myG.Pocket_Square.OldName, myG.Pocket_Square.NewName);
            subPanelOpLines = subPanelOpLines.Replace(MachinePostProc.myG.Pocket_Circle.OldName, myG.Pocket_Circle.NewName);
            return subPanelOpLines;
        }
    }
}
