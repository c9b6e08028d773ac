/*
 * Defines an arc groove operation: the user enters the groove either by its length or by its sweep
 * angle, and each pattern position becomes one arc pocket NC line. GeometryInputList supplies the
 * two input variants to the geometry panel that SetPanels creates alongside pattern and machining
 * panels. At generation time GenerateOperationLines reads the values back from CNC words by
 * address name, so the eAddresses names used when building inputs must match the names compared
 * while parsing. Whether a panel starts active, and whether the finishing panels exist at all,
 * depends on MachinePostProc.myParams and Config.GetDebug.
 */
using System;
using System.Collections.Generic;
using PelnoZo;
using AlnoTo;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData.ArcGroovePanelInputListItem;
using SELRADOR.MachinePostProc;
using CynoNex;         
namespace SELRADOR.Operations
{
    class ArcGrooveOperation:OperationBase 
    {
        /// <summary>
        /// Names are compared as strings in GenerateOperationLines; Length holds either the groove
        /// length or the sweep angle depending on the chosen option, R the division circle radius
        /// and X the groove width.
        /// </summary>
        public enum eAddresses
        {
            ArcGroove, Angle, R, X, Length
        }
        public override string InternalID
        {
            get { return "ARCGROOVE"; }
        }
        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.ArcGroove;
            }
        }
        /// <summary>
        /// Returns two alternative input lists, each headed by an option entry; both reuse the same
        /// work plane and bottom point objects, so a change to one of those objects shows in both
        /// lists. When OnlyFeatureGeometries is set the returned list is empty.
        /// </summary>
        protected override List<List<InputValues>> GeometryInputList()
        {
            List<List<InputValues>> inputValueList = new List<List<InputValues>>();

            InputValues workPlaneValue = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString(),
                      lorleToLang.WorkingPlane, "G430_B",
                      lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
            InputValues bottomPointValue = new InputValues(GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString(),
                      lorleToLang.BottomPoint, "G430_Z",
                      lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);

            // Arc option "With Length"
            List<InputValues> substituteInputLists1 = new List<InputValues>();
            // The address "WithLength" is the string GenerateOperationLines compares the panel's
            // Type word against before converting a length into an angle.
            InputValues wadius = new InputValues("WithLength", lorleToLang.Geometry_WithLength,
                      "ArcGrooveImage", lorleToLang.Geometry_ArcGrooveLengthHelpText, InputDataTextBox.eValueType.DoubleAny);
            substituteInputLists1.Add(wadius);
            InputValues wlength = new InputValues(ArcGrooveOperation.eAddresses.Length.ToString(),
                lorleToLang.Geometry_Length, true, true, true, "G1440_length", lorleToLang.Geometry_ArcGrooveLengthHelpText + "\r\n" + lorleToLang.Geometry_ArcGrooveLengthMessage, InputDataTextBox.eValueType.DoubleGT0);
            substituteInputLists1.Add(wlength);
            InputValues wrad = new InputValues(ArcGrooveOperation.eAddresses.R.ToString(),
                lorleToLang.DivisionCircleRadius, "G1440_divRad", "", InputDataTextBox.eValueType.DoubleGT0);
            substituteInputLists1.Add(wrad);
            InputValues wwidth = new InputValues(ArcGrooveOperation.eAddresses.X.ToString(),
                lorleToLang.Geometry_GrooveWidth, true, true, true, "G1440_diam", lorleToLang.Geometry_GrooveWidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            substituteInputLists1.Add(wwidth);
            substituteInputLists1.Add(workPlaneValue);
            substituteInputLists1.Add(bottomPointValue);

            // Arc option "With Angle"
            List<InputValues> substituteInputLists2 = new List<InputValues>();
            InputValues aradius = new InputValues("WithAngle", lorleToLang.Geometry_WithAngle,
                      "ArcGrooveImage", lorleToLang.Geometry_ArcGrooveAngleHelpText, InputDataTextBox.eValueType.DoubleAny);
            substituteInputLists2.Add(aradius);
            // Stored under the Length address too, so the same parsing branch reads it; without
            // the WithLength type the value is used directly as the sweep angle in degrees.
            InputValues Alength = new InputValues(ArcGrooveOperation.eAddresses.Length.ToString(),
                lorleToLang.Geometry_Angle, "G1440_angle", lorleToLang.Geometry_ArcGrooveAngleHelpText, InputDataTextBox.eValueType.DoubleGT0);
            substituteInputLists2.Add(Alength);
            InputValues brad = new InputValues(ArcGrooveOperation.eAddresses.R.ToString(),
                lorleToLang.DivisionCircleRadius, "G1440_divRad", "", InputDataTextBox.eValueType.DoubleGT0);
            substituteInputLists2.Add(brad);
            InputValues bwidth = new InputValues(ArcGrooveOperation.eAddresses.X.ToString(),
                lorleToLang.Geometry_GrooveWidth, true, true, true, "G1440_diam", lorleToLang.Geometry_GrooveWidthHelpText, InputDataTextBox.eValueType.DoubleGT0);
            substituteInputLists2.Add(bwidth);
            substituteInputLists2.Add(workPlaneValue);
            substituteInputLists2.Add(bottomPointValue);

             if (!MachinePostProc.myParams.OnlyFeatureGeometries)
             {
                 // The angle variant is added first, so it sits at index 0 and the length variant
                 // at index 1.
                 inputValueList.Add(substituteInputLists2);
                 inputValueList.Add(substituteInputLists1);
             }

             return inputValueList;                
        }
        /// <summary>
        /// Only sets the icon; panels are added later through SetPanels.
        /// </summary>
        public ArcGrooveOperation (OperationsCtor oCTor):base (oCTor)
        {
            MyIcon = "ArcGrooveIconInversed";
        }
        /// <summary>
        /// Adds panels in a fixed order: geometry, pattern, roughing, then bottom and side
        /// finishing only when Config.GetDebug is true. Each machining panel receives the matching
        /// pocket activation parameter from MachinePostProc.myParams.
        /// </summary>
        public override void SetPanels(OperationsCtor iOpData)
        {
            {
                GeometryPanelInput a1 = new GeometryPanelInput(
                    new SubPanelCtor(
                    "square_Geo",
                    lorleToLang.GeometryHelpText,
                    lorleToLang.Geometry,
                    false,
                    true,
                    iOpData),
                    false,
                    this.GeometryInputList(),
                    true,
                    GeometryPanelInput.eOperationType.ArcGroove
                   );
                a1.MyIcon = "geometry";
                AddInputPanel(a1);
            }
            {

                PatternPanelInput a1 = new PatternPanelInput(
                     new SubPanelCtor(
                     "square",
                     lorleToLang.PatternHelpText,
                     lorleToLang.Pattern,
                     false,
                     true,
                     iOpData),
                     PatternPanelInput.eOperationType.ArcGroove
                     );
                a1.MyIcon = "pattern";
                AddInputPanel(a1);
            }

            {

                bool activePanel = MachinePostProc.myParams.PocketRoughAct;
                ArcGrooveRoughingPanelInput a1 = new ArcGrooveRoughingPanelInput(
                    new SubPanelCtor(
                    "G435",
                    lorleToLang.Rough_HelpText,
                    lorleToLang.Rough_Name,
                    true,
                    activePanel,
                    iOpData)
                   );
                a1.MyIcon = "RoughingG435";
                AddInputPanel(a1);
            }
            if (Config.GetDebug)
            {
                {
                    bool activePanel = MachinePostProc.myParams.PocketBottomAct;
                    ArcGrooveBottomPanelInput a1 = new ArcGrooveBottomPanelInput(
                        new SubPanelCtor(
                        "G436",
                        lorleToLang.BottomFinishHelpText,
                        lorleToLang.BottomFinishName,
                        true,
                        activePanel,
                        iOpData)
                        );
                    a1.MyIcon = "BottomFinishG436";
                    AddInputPanel(a1);
                }
                {
                    bool activePanel = MachinePostProc.myParams.PocketSideAct;
                    ArcGrooveSidePanelInput a1 = new ArcGrooveSidePanelInput(
                        new SubPanelCtor("G437",
                        lorleToLang.SideFinishHelpText,
                        lorleToLang.SideFinishName,
                        true,
                        activePanel,
                        iOpData)
                        );
                    a1.MyIcon = "SideFinishG437";
                    AddInputPanel(a1);
                }
            }
        }
        protected override void DecodePatternPositions(ref List<PatternPositions> patternPositions, GeometryPanelInput geomPanel)
        {
           
        }
        /// <summary>
        /// Builds the NC text for one machining panel. For each pattern position it writes a
        /// marker, an optional move to the positioning plane, a rapid to the position and one arc
        /// pocket line, then closes with the panel's coolant end line.
        /// </summary>
        protected override string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<PatternPositions> patternPositions, List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {     
            string retLines = "";
            string bottomLine = "";
            // Rotation for the first position is written before the loop and each later one at the
            // end of the previous iteration, after that position's arc line; this step expects at
            // least one pattern position.
            retLines += patternPanel.GetRotationFirstPos(WtoRot, patternPositions[0]);
            int markerStartIndex = patternPanel.GetMarkerStartIndex();
            for (int i = 0; i < patternPositions.Count; i++)
            {
                int geometryPanelPosition = 0;
                // A single geometry line is shared by every position; with more than one, position
                // i uses line i, so there must be at least as many geometry lines as positions.
                if (geometryLine.Count > 1)
                {
                    geometryPanelPosition = i;
                }
                string position = patternPanel.GetPositioningPlaneValue();
                // Marker numbers continue from the pattern panel's start index, one per position,
                // beginning at start + 1.
                int makerIndex =  markerStartIndex + i + 1;
                retLines += patternPanel.GetSingleMarkerCodeForKEKO(makerIndex);                
                if (position != "")
                {
                    retLines += "G0 " + OpData.MD.WorkingAxis + position + "\r\n";
                }
                retLines += patternPanel.GetRapidLine(patternPositions[i].GetPosVal());


                double angle = 0, radius = 0, width = 0, z = 0, wplane = 0, Bdrej = 0;
                // Each word is matched by address name; words with other addresses are ignored and
                // any value not found stays 0.
                foreach (CNCWord word in geometryLine[geometryPanelPosition])
                {
                    if (word.Address.ToString() == ArcGrooveOperation.eAddresses.Length.ToString())
                    {
                        angle = Reader.ToDoubleFromString(word.Value);
                    }
                    else if (word.Address.ToString() == ArcGrooveOperation.eAddresses.R.ToString())
                    {
                        radius = Reader.ToDoubleFromString(word.Value);
                    }
                    else if (word.Address.ToString() == ArcGrooveOperation.eAddresses.X.ToString())
                    {
                        width = Reader.ToDoubleFromString(word.Value);
                    }
                    else if (word.Address.ToString() == "Z")
                    {
                        z = Reader.ToDoubleFromString(word.Value);
                    }
                    else if (word.Address.ToString() == "B")
                    {
                        wplane = Reader.ToDoubleFromString(word.Value);
                    }
                }
                // Converts length to sweep angle in degrees. Example: length 50, width 10, radius
                // 40 gives (50 - 10) * 180 / (40 * π) ≈ 57.3; subtracting the width takes off half
                // a width at each end of the groove.
                if (geometryPanel.GetNCWord("Type") == "WithLength")
                {
                    angle = Reader.Rounder((angle - width) * 180 / (radius * Math.PI));
                }

                // The start angle is minus half the sweep, so the arc is centred on angle zero: a
                // 60 degree sweep runs from -30 to +30.
                Bdrej = Reader.Rounder(-angle / 2.0);
                // C receives the sum of the Z and B values, while the Z word on the line carries
                // the B value alone.
                double endPos = z + wplane;
                int iv = 1;
                if (workWithW)
                    iv = iv * 5;

                string line1 = "";
                retLines += MachinePostProc.myG.Pocket_Arc.NewName + ' ';

                line1 += "A" + Reader.CommaToDot(Bdrej) + " B" + Reader.CommaToDot(angle) + " C" + Reader.CommaToDot(endPos) + ' ';
                line1 += "R" + Reader.CommaToDot(radius) + " X" + Reader.CommaToDot(width) + " Z" + Reader.CommaToDot(wplane) + " I" + iv+" ";
                // Operation code, diameter correction and fix code come from the machining panel
                // at panelId, not from the geometry panel.
                line1 += this.InputPanelList[panelId].GetOperationNCCode() + " " + this.InputPanelList[panelId].NCDiameterCorrection() + " " + InputPanelList[panelId].FixCode();
                line1 += "\r\n";
                // The assembled text is parsed back into words so CreateGeometryLine can apply
                // workWithW and this position's rotation.
                retLines += CreateGeometryLine(Reader.BuildNCWordList(line1, ref bottomLine), workWithW, patternPositions[i].GetRotVal()) + "\r\n";
                if (i < patternPositions.Count - 1)
                {
                    retLines += patternPanel.GetRotationFirstPos(WtoRot, patternPositions[i + 1]);
                }
                string endPanelLine = GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
                // With a positioning plane, the coolant end and the retract to that plane are
                // written once, after the last position.
                if (i == (patternPositions.Count - 1) && position != "")
                {
                    retLines += endPanelLine;
                    retLines += "G0 " + OpData.MD.WorkingAxis + position + "\r\n";
                }
            }
            // Written once after the loop when no positioning plane is set.
            if (patternPanel.GetPositioningPlaneValue() == "")
                retLines += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]); 
            return retLines;
        }
        /// <summary>
        /// Returns the sub-panel lines unchanged.
        /// </summary>
        protected override string DecodeOpLines(string subPanelOpLines, PatternPanelInput patternPanel, GeometryPanelInput geomPanel, bool toolRotation)
        {                        
            return subPanelOpLines;
        }
    }
}
