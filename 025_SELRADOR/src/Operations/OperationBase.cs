/*
 * Models one machining operation as an ordered list of input panels and turns their values into NC
 * program text, and also into a tagged window format and back. Construction chooses the cutting
 * direction, stores the operation data and lets a subclass add panels. AddInputPanel and AddData
 * then wire each panel's events, so panel messages and save requests are passed on through this
 * object's own events. GenerateNCCode combines an optional pattern panel and geometry panel into
 * tool positions and emits code for the enabled panels after them, calling virtual hooks that
 * subclasses override to reshape positions and lines. SetWindowValues routes each tagged block of
 * saved text to the panel whose sub-operation id matches, GenerateWindowData writes the same
 * structure out, and OpValidated is the shared flag that generation, loading and validation clear
 * when something fails.
 */
using TelmeDor;
using SELRADOR.Forms;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using static SELRADOR.MainCtrls.DialogresultData;
using static SELRADOR.MainCtrls.OperationBoxData;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.EngravePanelInputListItem;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData.StartPanelInputListItem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace SELRADOR.Operations
{
   public abstract class OperationBase

    {

        /// <summary>
        /// Shared helper used below to parse numbers from word values, join words into a line and
        /// read or write tagged parameters.
        /// </summary>
        protected NCCodeRader Reader = new NCCodeRader();
        /// <summary>
        /// Marker strings shared through static properties; CutDirectionID is the parameter name
        /// under which GenerateWindowData stores the chosen cut direction.
        /// </summary>
        public static string OperationID { get; } = "(<Op/>)";
        public static string GeometryID { get; } = "(<Geom/>)";
        public static string CutDirectionID { get; } = "CutDirection";
        
        /// <summary>
        /// Set only by SetAxes during construction; the parameterless constructor leaves it null,
        /// which GenerateWindowData checks before writing the cut direction.
        /// </summary>
        public OperationsCtor OpData { get; protected set; }
        public string CustomName { get; set; }
        public SubOpDataBase SelectedPanelInput { get; set; }
       
        /// <summary>
        /// Tag name of the operation in the window format; when it is null, GenerateWindowData
        /// writes no start or end line.
        /// </summary>
        public virtual string InternalID { get; }
        public virtual string DefaultUserName { get; set; }
        public string MyIcon { get; protected set; }
         /// <summary>
         /// Hook for subclasses to describe their geometry inputs; the base returns an empty outer
         /// list.
         /// </summary>
         protected virtual List<List<InputData.InputValues>> GeometryInputList()
        {
            return new List<List<InputData.InputValues>>();
        }
        /// <summary>
        /// Cutting directions offered to the user. SetDirections builds a SortedList keyed by these
        /// values, so they are always visited in declaration order.
        /// </summary>
        public enum ECuttingDirection
        {
            Default,
            Axial,
            AxialY,
            Axial12_1,
            Radial,
            RadialG7_1,
            RadialY,
            Galaxy,
            TurnAxial
        }
        private bool opEnabled = true;
        public bool OpEnabled { get => opEnabled; set => opEnabled = value; }
        

        /// <summary>
        /// Cleared by generation, loading, validation and panel change events when something fails;
        /// only ValidateInputPanelList sets it back to true.
        /// </summary>
        public bool OpValidated { get; set; } = true;
        /// <summary>
        /// Ordered panels of this operation. Indices matter: pattern and geometry panels are found
        /// by position, code generation starts after them, and saved blocks carry the panel index.
        /// </summary>
        public List<SubOpDataBase> InputPanelList { get; } 
            = new List<SubOpDataBase>();
        public virtual Color BackColor { get; set; } = Color.Gray;
        public virtual bool AllowDrag { get; set; } = true;
       
       
        public OperationBase()
        {
        }
        /// <summary>
        /// SetDirections runs before SetAxes, so OpData is still unassigned while the direction is
        /// chosen and only iOpData is used there; SetPanels runs last and may rely on OpData.
        /// </summary>
        public OperationBase(OperationsCtor iOpData)
        {

            SetDirections(iOpData);
            SetAxes(iOpData);
            SetPanels(iOpData);
        }
        /// <summary>
        /// Subclass hook that creates the operation's panels; the base adds none.
        /// </summary>
        public virtual void SetPanels(OperationsCtor iOpData)
        {
        }
        /// <summary>
        /// Chooses the cutting direction when iOpData asks for one. Every direction starts disabled
        /// and the subclass enables its own in SetEnabledDirections. Only turning controls pick a
        /// direction here: with exactly one enabled direction it is set without asking, with
        /// several the user picks from a dialog, and with none SetCutdir is not called. When no
        /// direction is requested, the request flag is set on iOpData instead.
        /// </summary>
        public void SetDirections(OperationsCtor iOpData)
        {
            SortedList<ECuttingDirection, bool> directionList = GetALLOpDirections();
            SetEnabledDirections(ref directionList);
            if (iOpData.AskDirection)
            {
                if (MachineData.GetControlisTurn())
                {   // turning machine
                    CheckTurningMachineType(ref directionList);
                    // The count and lastDir are taken after CheckTurningMachineType cleared the Y
                    // directions.
                    int avalibledirCount = 0;
                    ECuttingDirection lastDir = ECuttingDirection.Default;
                    // The SortedList yields keys in enum order, so lastDir ends as the last
                    // enabled direction in declaration order. It is used only when exactly one is
                    // enabled; for example, with only Radial enabled the count is 1 and Radial is
                    // set.
                    foreach (ECuttingDirection item in directionList.Keys)
                    {
                        if (directionList[item])
                        {
                            avalibledirCount++;
                            lastDir = item;

                        }
                    }
                    if (avalibledirCount == 1)
                    {
                        iOpData.SetCutdir(lastDir);
                    }
                    else if (avalibledirCount > 1)
                    {
                        ECuttingDirection direction = GetSelectedCutdir(directionList);
                        iOpData.SetCutdir(direction);
                    }
                }
            }
            else
            {

                iOpData.SetAskDirTrue();
            }
        }
        /// <summary>
        /// Loads machine data before reading it, then disables AxialY and RadialY when the turning
        /// machine has no Y function; the entries already exist, so the indexer overwrites them
        /// rather than adding keys.
        /// </summary>
        private void CheckTurningMachineType(ref SortedList<ECuttingDirection, bool> directionList)
        {
            MachineData.GetMachineData(); //it was not set yet
            if (!MachineData.GetTurnMachineWithYFunction())
            { directionList[ECuttingDirection.AxialY] = false; directionList[ECuttingDirection.RadialY] = false; }
        }
        /// <summary>
        /// Shows the enabled directions by name in a list dialog and maps the choice back to the
        /// enum. The selection is read only when the dialog returns OK and yields a list of exactly
        /// two strings, and only the second entry is compared. A name outside the Axial, AxialY,
        /// Radial, Axial12_1, RadialG7_1 and RadialY chain, a cancelled dialog or any other count
        /// returns Default.
        /// </summary>
        private ECuttingDirection GetSelectedCutdir(SortedList<ECuttingDirection, bool> directionList)
        {
            ECuttingDirection direction = ECuttingDirection.Default;
            List<string> directions = new List<string>();            
            foreach (ECuttingDirection item in directionList.Keys)
            {
                if (directionList[item])
                {
                    directions.Add(item.ToString());
                }
            }
            if (directions.Count > 0)
            {
                DatalistFormBase dlistForm = new DatalistFormBase(directions, lorleToLang.DirectionOfCut, null);
                dlistForm.ItemsUnique = true;
                dlistForm.Text = lorleToLang.OperationsToImport;
                if (dlistForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    List<string> selected = dlistForm.SelectedItems as List<string>;
                    if (dlistForm.SelectedItems != null && selected.Count == 2)
                    {
                        if(ECuttingDirection.Axial.ToString() == selected[1])
                        {
                            direction = ECuttingDirection.Axial;
                        }
                        else if (ECuttingDirection.AxialY.ToString() == selected[1])
                        {
                            direction = ECuttingDirection.AxialY;
                        }
                        else if (ECuttingDirection.Radial.ToString() == selected[1])
                        {
                            direction = ECuttingDirection.Radial;
                        }
                        else if (ECuttingDirection.Axial12_1.ToString() == selected[1])
                        {
                            direction = ECuttingDirection.Axial12_1;
                        }
                        else if (ECuttingDirection.RadialG7_1.ToString() == selected[1])
                        {
                            direction = ECuttingDirection.RadialG7_1;
                        }
                        else if (ECuttingDirection.RadialY.ToString() == selected[1])
                        {
                            direction = ECuttingDirection.RadialY;
                        }
                    }
                }
                // The form is disposed whichever way the dialog closed.
                dlistForm.Dispose();
            }
            return direction;
        }
        /// <summary>
        /// Builds one false entry per enum value, so callers can index any direction without
        /// checking for the key.
        /// </summary>
        private SortedList<ECuttingDirection, bool> GetALLOpDirections()
        {
            SortedList<ECuttingDirection, bool> directionList = new SortedList<ECuttingDirection, bool>();
            ECuttingDirection[] tmp = (ECuttingDirection[])Enum.GetValues(typeof(ECuttingDirection));
            foreach (ECuttingDirection item in tmp)
            {
                directionList.Add(item, false);
            }
            return directionList;
        }
        /// <summary>
        /// Subclass hook that sets to true the directions this operation supports; the base enables
        /// none.
        /// </summary>
        protected virtual void SetEnabledDirections(ref SortedList<ECuttingDirection, bool> directionList)
        {
        }
        /// <summary>
        /// Connects each panel's save and message events to this operation's forwarding methods and
        /// then builds the panel's controls; DisposePanels detaches the same three handlers.
        /// </summary>
        public void AddData()
        {
            foreach (SubOpDataBase item in InputPanelList)
            {
                item.CallWantToSaveEventValue += CallWantToSaveEventFire;
                item.CallWantToSaveEventBtnsValue += CallWantToSaveEventBtnsFire;
                item.ShowMessageBoxEventValue += ShowMessageBoxEventFire;
                item.AddControls(item.InputEnable);
            }
        }
        /// <summary>
        /// Passes the drawing control, feature list, graph objects and origin point by reference,
        /// and only to the panel types listed; other panels are skipped.
        /// </summary>
        public void SetDXFctrl(ref WelvoNia.FDXFcontrol iCtrl, ref FeatureDataList iFeatureList, 
            ref List<TelmeDor.DxfConverter.GraphObject> iFullGraphList, ref CNCWord[] iOrigoPoint)
        {
            foreach (var item in InputPanelList)
            {
                if (item is PatternPanelInput || item is DXFPanelInput || item is ContourPanelInput || 
                    item is DXFContourPanelInput || item is GeometryPanelInput || item is StartDefaults || item is EngravePanelInput)
                {
                    item.SetDXFctrl(ref iCtrl, ref iFeatureList, ref iFullGraphList, ref iOrigoPoint);
                }
            }
        }

        /// <summary>
        /// Stores the operation data given to the constructor.
        /// </summary>
        private void SetAxes(OperationsCtor iOd)
        {
            OpData = iOd;

        }
       
       
        /// <summary>
        /// Looks up a machine setting by the enum member's name and returns an empty string when
        /// the key is absent.
        /// </summary>
        private string GetMachineValue(SortedList<string, string> MachineData,Enum ienum)
        {
            if (MachineData.ContainsKey(ienum.ToString()))
            {
                return MachineData[ienum.ToString()];
            }
            return "";
        }
        /// <summary>
        /// Builds the operation's NC code in three stages: find tool positions from a selected
        /// feature or the pattern panel, prepare the geometry words, then emit code for each
        /// enabled panel after the pattern and geometry panels. Each emitted block is also added to
        /// genData.spNCCode. When the guard on positions, stock geometry and operation type fails,
        /// only the work piece height is returned and OpValidated is cleared.
        /// </summary>
        public virtual string GenerateNCCode(GenerateNCData genData)
        {
            
            string outNcCode = "";            
            outNcCode += genData.WorkPieceZHeight;
            // A value of -1 means that panel type is absent; both searches return the first match.
            int patternPanelId = GetPatternPanelId();
            int geometryPanelId = GetGeometryPanelId();
            bool repeatedGeoms = false;// repeat geoms with pattern
            PatternPanelInput patternPanel = null;
            if (patternPanelId > -1)
            {
                patternPanel = InputPanelList[patternPanelId] as PatternPanelInput;
            }
            
            List<List<CNCWord>> fullGeometryLine = null;
            GeometryPanelInput geomPanel = null;
            if (geometryPanelId > -1)
            {
                geomPanel = InputPanelList[geometryPanelId] as GeometryPanelInput;
                bool workWOSpecTool = true;
                // The panel may clear workWOSpecTool through the ref; a false result only marks
                // the operation invalid, and generation continues.
                fullGeometryLine = geomPanel.GetGeometryInputValues(ref workWOSpecTool);
                if (!workWOSpecTool)
                {
                    OpValidated = false;
                }
            }

            List <CNCWord> patternCodeLine = null;
            if (patternPanel != null)
            {
                patternCodeLine = patternPanel.GetPatternWindowInputValues();
            }
            // Geometry is repeated per position only when both panels exist and the pattern needs
            // rotation; this makes each block below use rotFirstPos instead of a rapid line.
            if(geometryPanelId > -1 && patternPanel != null)
            { 
                if (patternPanel.GetRotationNeeded())
                {
                    repeatedGeoms = true;
                }
            }

            List<PatternPositions> patternPositions = null;
            // A selected feature on the geometry panel takes precedence: its center points become
            // the positions, and the pattern panel does not supply them.
            if (geomPanel != null && geomPanel.IsFeatureSelected())
            {
                patternPositions = geomPanel.GetSelectedFeatureCenterPoints();
            }
            else if (patternPanel != null)
            {
                patternPositions = patternPanel.CalcPatternPositions(patternCodeLine, repeatedGeoms);//where the tool shoud go                
                // With a clone selected, each computed position is replaced by the position list
                // stored in genData under that position's value.
                if (patternPanel.IsCloneSelected())
                {
                    patternPositions = GetPatternClonePos(patternPositions, genData);
                }
            }
            // Subclass hook; it also runs when patternPositions is null, which happens when
            // neither a selected feature nor a pattern panel supplies positions.
            DecodePatternPositions(ref patternPositions, geomPanel);
            string rotFirstPos = "";
            bool cutOnX = GetRotationType(geomPanel);
            // Uses the first position, so repeated geometry needs at least one position.
            if (repeatedGeoms)
            {
                rotFirstPos += patternPanel.GetRotationFirstPos(cutOnX, patternPositions[0]);
            }
            // For helical steps, each geometry line holding S and R but no O word gets O = S + R
            // and loses its S word; for example, S10 and R2.5 become O12.5. The new word is
            // appended at the end, so sIdx still points at the S word when it is removed. A
            // negative value counts as missing, because both values start at -1.
            if (this is HelicalStepOperation)
            {
                NCCodeRader reader = new NCCodeRader();
                for (int i = 0; i < fullGeometryLine.Count; i++)
                {

                    double sVal = -1;
                    double rVal = -1;
                    int sIdx = -1;
                    int oIdx = -1;
                    for (int j = 0; j < fullGeometryLine[i].Count; j++)
                    {
                        if (fullGeometryLine[i][j].Address.ToString() == "S")
                        {
                            sVal = Reader.ToDoubleFromString(fullGeometryLine[i][j].Value);
                            sIdx = j;
                        }
                        else if (fullGeometryLine[i][j].Address.ToString() == "R")
                        {
                            rVal = Reader.ToDoubleFromString(fullGeometryLine[i][j].Value);
                        }
                        else if (fullGeometryLine[i][j].Address.ToString() == "O")
                        {
                            oIdx = j;
                        }
                    }
                    if (sVal >= 0 && rVal >= 0 && oIdx == -1)
                    {
                        //Create O word by ONew = S + R;
                        CNCWord w = new CNCWord();
                        double newO = sVal + rVal;
                        w.Address = "O";
                        w.Value = reader.CommaToDot(newO);
                        fullGeometryLine[i].Add(w);
                        fullGeometryLine[i].RemoveAt(sIdx);
                    }
                }
            }
            // Generation goes ahead when there are positions, a stock marker in the first geometry
            // line, or a qualifying operation type. Because && binds tighter than ||,
            // EngravingOperation also needs a selected geometry feature, while ToolOperation,
            // BroachingOperation and PolygonOperation pass on their type alone.
            if ( ((patternPositions != null && patternPositions.Count > 0) ||
                (fullGeometryLine != null && IsStockSelected(fullGeometryLine)))|| (this is ToolOperation || ( (geomPanel!=null && geomPanel.IsFeatureSelected()) && this is EngravingOperation|| this is BroachingOperation || this is PolygonOperation)))
            {
                string subPanelRapidCode = "";
                // A pattern panel with a selected feature contributes a marker line that is
                // prefixed to every panel block below.
                if(patternPanel != null && patternPanel.IsFeatureSelected())
                {
                    subPanelRapidCode = patternPanel.GetMarkerCodeForKEKO();
                }

                // Code is generated only for panels after the later of the geometry and pattern
                // panels. With the pattern at 0 and the geometry at 1 the loop starts at 2, and
                // with neither panel present it starts at 0.
                int startSubPanelIndex = -1;
                if(geometryPanelId > -1)
                {
                    startSubPanelIndex = geometryPanelId;
                }
                if(patternPanelId > startSubPanelIndex)
                {
                    startSubPanelIndex = patternPanelId;
                }
                // Captured once, so each GetNextTool call gets the value passed in by the caller
                // rather than one written by an earlier iteration.
                string nextOpFirstTool = genData.nextOpFirstTool;
                for (int subPanelIndex = startSubPanelIndex + 1; subPanelIndex < InputPanelList.Count; subPanelIndex++)//generate op code
                {
                    string subPanelInOutCode = "";
                    subPanelInOutCode += subPanelRapidCode;
                    // Panels that are disabled or whose controls were never built are skipped and
                    // add nothing to spNCCode.
                    if (InputPanelList[subPanelIndex].InputEnable && InputPanelList[subPanelIndex].ControlsAdded)
                    {
                        // Stores in genData the next different tool for this panel before its
                        // lines are generated.
                        genData.nextOpFirstTool = GetNextTool(subPanelIndex, nextOpFirstTool);
                        string opLines = GenerateOperationLines(genData, subPanelIndex, patternPanel, patternPositions, fullGeometryLine, geomPanel, genData.WorkWithW, cutOnX);
                        bool toolRotationIsM3 = GetToolRotationIsM3(subPanelIndex);
                        string firstPos = "";
                        if (patternPositions != null && patternPositions.Count > 0)
                        {
                            firstPos = patternPositions[0].GetPosVal();
                        }
                        // The first position is the rapid target; subclasses may rewrite it
                        // through DecodeFirstPos.
                        firstPos = DecodeFirstPos(InputPanelList[subPanelIndex], firstPos);
                        subPanelInOutCode += InputPanelList[subPanelIndex].GetToolNCCode(genData);
                        // Step operations and repeated geometry use the rotation first position
                        // instead of a rapid line to the first position; rotFirstPos is empty when
                        // geometry is not repeated.
                        if (!repeatedGeoms && !(this is StepOperation) && !(this is HelicalStepOperation))
                        {
                            subPanelInOutCode += InputPanelList[subPanelIndex].GetRapidLine(firstPos);
                        }
                        else
                        {
                            subPanelInOutCode += rotFirstPos;
                        }                        
                        subPanelInOutCode += DecodeOpLines(opLines, patternPanel, geomPanel, toolRotationIsM3);
                        // When rapid positions are optimized, the per-panel rapid return is left
                        // out.
                        if (!genData.OptimizedRapidPos)
                        {
                            subPanelInOutCode += InputPanelList[subPanelIndex].GetRapidPos(genData.rapidPos);
                        }
                        outNcCode += subPanelInOutCode;
                        genData.spNCCode.Add(InputPanelList[subPanelIndex].GetSubPanelNCCode(subPanelInOutCode));
                    }

                }
             }
            else
            {
                OpValidated = false;
            }
            return outNcCode;
        }

        protected virtual string DecodeFirstPos(SubOpDataBase SubOpDataBase, string firstPos)
        {
            return firstPos;
        }

        /// <summary>
        /// Expands clone positions: each position value is used as a key into
        /// genData.PatternPositions, and the list stored under that key is appended. The clone name
        /// value itself and keys without stored positions contribute nothing, so the result can be
        /// empty.
        /// </summary>
        private List<PatternPositions> GetPatternClonePos(List<PatternPositions> patternPositions, GenerateNCData genData)
        {
            List<PatternPositions> patternPosList = new List<PatternPositions>();
            for (int i = 0; i < patternPositions.Count; i++)
            {
                if (patternPositions[i].GetPosVal() != SubOpData.Patterns.Clone.Address.CloneName.ToString() && genData.PatternPositions.ContainsKey(patternPositions[i].GetPosVal()))//clone is just a flag
                {
                    patternPosList.AddRange(genData.PatternPositions[patternPositions[i].GetPosVal()]);
                }
            }
            return patternPosList;
        }

        /// <summary>
        /// Ends a rotated section: G69 cancels the rotation, and the offsets of the configured
        /// first and second axes are set to zero. For axes X and Y it returns G69, then G52 X0 Y0;
        /// with no first axis, the second axis word is written without G52. Returns an empty string
        /// when not rotating.
        /// </summary>
        public string GetRotatedEndlines(bool isRotating)
        {           
            string gcode = "";
            if (isRotating)
            {
                gcode += "G69" + "\r\n";//rotating off
                if (OpData.MD.FirstAxis != "")
                {
                    gcode += "G52 " + OpData.MD.FirstAxis + "0 ";//coord system off for first axis
                }
                if (OpData.MD.SecondAxis != "")
                {
                    gcode +=  OpData.MD.SecondAxis + "0";//coord system off for second axis
                }
                gcode += "\r\n";
            }
            return gcode;
        }
        /// <summary>
        /// Returns false only when the panel's rotation word is exactly M4; an empty or any other
        /// value counts as M3.
        /// </summary>
        protected bool GetToolRotationIsM3(int panelId)
        {
            string tRot = InputPanelList[panelId].GetNCWord(SubOpDataBase.ToolAddresses.Rotation.ToString());
            bool toolRotationIsM3 = true;
            if (tRot == "M4")
            {
                toolRotationIsM3 = false;
            }
            return toolRotationIsM3;
        }
        /// <summary>
        /// Concatenates the full code of each enabled panel with built controls in list order,
        /// after the work piece height, and records each panel's block in spNCCode.
        /// </summary>
        protected string GenerateNCCodePanelByPanel(GenerateNCData genData)
        {
            string outNcCode = "";

            outNcCode += genData.WorkPieceZHeight;
            for (int panelID = 0; panelID < InputPanelList.Count; panelID++)
            {

                if (InputPanelList[panelID].InputEnable && InputPanelList[panelID].ControlsAdded)
                {
                    string pPanelCode = InputPanelList[panelID].GetPanelNCCode(panelID, genData);
                    outNcCode += pPanelCode;
                    genData.spNCCode.Add(InputPanelList[panelID].GetSubPanelNCCode(pPanelCode));
                }
            }
            return outNcCode;
        }
        /// <summary>
        /// For each panel, the tool code comes before the operation code. The rapid return is added
        /// to the output only when positions are not optimized, and it is never part of the block
        /// stored in spNCCode.
        /// </summary>
        public string GenerateNCCodePanelByPanelOpType(GenerateNCData genData)//op panels after tool panels
        {
            string outNcCode = "";

            outNcCode += genData.WorkPieceZHeight;
            for (int panelID = 0; panelID < InputPanelList.Count; panelID++)
            {
                if (InputPanelList[panelID].InputEnable && InputPanelList[panelID].ControlsAdded)
                {
                    string pPanelCode = "";
                    pPanelCode += InputPanelList[panelID].GetToolNCCode(genData);
                    pPanelCode += InputPanelList[panelID].GetOperationNCCode(genData);
                    outNcCode += pPanelCode;
                    if (!genData.OptimizedRapidPos)
                    {
                        outNcCode += InputPanelList[panelID].GetRapidPos(genData.rapidPos);
                    }
                    genData.spNCCode.Add(InputPanelList[panelID].GetSubPanelNCCode(pPanelCode));
                }
            }
            return outNcCode;
        }
      
        protected string GetThisPanelNCCode(GenerateNCData genData)
        {
           
            return "";
        }

        /// <summary>
        /// Walks the panels from last to first. Unlike the forward variant, the operation code is
        /// taken without genData, and the rapid return is always included, also in the block stored
        /// in spNCCode.
        /// </summary>
        public string GenerateNCCodePanelByPanelOpTypeReverse(GenerateNCData genData)
        {
            string outNcCode = "";

            outNcCode += genData.WorkPieceZHeight;
            for (int panelID = InputPanelList.Count-1; panelID >= 0; panelID--)
            {
                if (InputPanelList[panelID].InputEnable && InputPanelList[panelID].ControlsAdded)
                {
                    string pPanelCode = "";
                    pPanelCode += InputPanelList[panelID].GetToolNCCode(genData);
                    pPanelCode += InputPanelList[panelID].GetOperationNCCode();
                    pPanelCode += InputPanelList[panelID].GetRapidPos(genData.rapidPos);
                    outNcCode += pPanelCode;
                    genData.spNCCode.Add(InputPanelList[panelID].GetSubPanelNCCode(pPanelCode));
                }
            }
            return outNcCode;
        }

        /// <summary>
        /// Starts from valid and clears the flag when any enabled panel fails its check. Enabled
        /// panels are checked whether or not their controls were built; disabled panels are
        /// ignored.
        /// </summary>
        public void ValidateInputPanelList()
        {
            OpValidated = true;
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i].InputEnable  && InputPanelList[i].ControlsAdded)
                {
                    if (!InputPanelList[i].ValidateNCCode())
                    {
                        OpValidated = false;
                    }
                }
                else if(InputPanelList[i].InputEnable && !InputPanelList[i].ControlsAdded)
                {
                    if (!InputPanelList[i].ValidateNCCode())
                    { OpValidated = false; }
                }
            }
        }
        /// <summary>
        /// The base returns false; the result is passed as the rotation flag to GetRotationFirstPos
        /// and GenerateOperationLines.
        /// </summary>
        protected virtual bool GetRotationType(GeometryPanelInput geomPanel)
        {
            return false;
        }
        /// <summary>
        /// Subclass hook to reshape the positions in place; patternPositions may be null here.
        /// </summary>
        protected virtual void DecodePatternPositions(ref List<PatternPositions> patternPositions, GeometryPanelInput geomPanel)
        {
        }
        /// <summary>
        /// Subclass hook for post-processing a panel's operation lines, where toolRotation is true
        /// for M3; the base returns the lines unchanged.
        /// </summary>
        protected virtual string DecodeOpLines(string subPanelOpLines,PatternPanelInput patternPanel, GeometryPanelInput geomPanel, bool toolRotation)
        {
            return subPanelOpLines;
        }
        protected virtual string OldMacroNamesToNEW(string subPanelOpLines)
        {
            return subPanelOpLines;
        }
        /// <summary>
        /// Default generation for pattern-based operations; it needs a pattern panel and at least
        /// one position. For each position it writes an optional plane move and a rapid move, or an
        /// empty line for step operations. Then come the geometry line followed by the position
        /// with its axes renamed to X and Y, and one line with the panel's operation, diameter
        /// correction, feed and fix words. A single geometry line is reused for every position;
        /// with more than one, line i pairs with position i.
        /// </summary>
        protected virtual string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<PatternPositions> patternPositions,
            List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {

            string opLine = "";
            opLine += patternPanel.GetRotationFirstPos(WtoRot, patternPositions[0]);
            List<PatternPositions> patternPositionsMacro = SetPatternPositionsForMacro(patternPositions);
            for (int i = 0; i < patternPositions.Count; i++)
            {
                int geoId = 0;
                if (geometryLine.Count > 1)
                {
                    geoId = i;
                }
                string planePos = patternPanel.GetPositioningPlaneValue();
                if (planePos != "")
                {
                    opLine += "G0 " + OpData.MD.WorkingAxis + planePos + "\r\n";
                }
                if (!(this is StepOperation) && !(this is HelicalStepOperation))
                {
                    opLine += patternPanel.GetRapidLine(patternPositions[i].GetPosVal());
                }
                else
                {
                    opLine += "\r\n";
                }
                opLine += CreateGeometryLine(geometryLine[geoId], workWithW, patternPositions[i]) + " " + patternPositionsMacro[i].GetPosVal() + "\r\n";
                //macrostart
                opLine += InputPanelList[panelId].GetOperationNCCode() + " " + InputPanelList[panelId].NCDiameterCorrection() + " " + InputPanelList[panelId].Feedrate()
                    + " " + InputPanelList[panelId].FixCode() + "\r\n";
                //macroend
                if (i == patternPositions.Count - 1 && planePos != "")
                {
                    string coolantEnd = GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
                    opLine += coolantEnd;
                    opLine += "G0 " + OpData.MD.WorkingAxis + planePos + "\r\n";
                }
            }
            // With a positioning plane the coolant end was already written at the last position.
            if (patternPanel.GetPositioningPlaneValue() == "")
            {
                opLine += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
            }
            return opLine;
        }

        /// <summary>
        /// Copies the positions for the macro line, renaming the machine's first axis to X and its
        /// second axis to Y; with axes U and V, the value U10 V5 becomes X10 Y5. Replace swaps
        /// every occurrence of the letter, and an empty axis name is skipped.
        /// </summary>
        private List<PatternPositions> SetPatternPositionsForMacro(List<PatternPositions> patternPositions)
        {
            List<PatternPositions> newPatternPositions = new List<PatternPositions>();
            string val = "";
            for (int i = 0; i < patternPositions.Count; i++)
            {
                val = patternPositions[i].GetPosVal();
                if (OpData.MD.FirstAxis != "" && val.Contains(OpData.MD.FirstAxis))
                {
                    val = val.Replace(OpData.MD.FirstAxis, "X");
                }
                if (OpData.MD.SecondAxis != "" && val.Contains(OpData.MD.SecondAxis))
                {
                    val = val.Replace(OpData.MD.SecondAxis, "Y");
                }
                newPatternPositions.Add(new PatternPositions(val, 0));
            }
            return newPatternPositions;

        }
        
        /// <summary>
        /// The base overloads join the words unchanged; subclasses override them to add position or
        /// axis words.
        /// </summary>
        protected virtual string CreateGeometryLine(List<CNCWord> geometryLinegeomId, bool workWithW)
        {
            return Reader.JoinNCWord(geometryLinegeomId);
        }
        protected virtual string CreateGeometryLine(List<CNCWord> geometryLinegeomId, bool workWithW, PatternPositions patternPositions)
        {
            return Reader.JoinNCWord(geometryLinegeomId);
        }
        /// <summary>
        /// Adds a rotation offset to the geometry's A word. The first A word is removed, and the
        /// returned line ends with A equal to its value plus rotVal; for example, A30 with rotVal
        /// 15 gives A45. The list itself gets an A word with the original value appended at the
        /// end, so the caller's list changes order. Without an A word the base is 0, so the line
        /// ends with A15 and A0 is appended to the list.
        /// </summary>
        protected virtual string CreateGeometryLine(List<CNCWord> geometryLinegeomId, bool workWithW, double rotVal)
        {
            double rotPos = 0;
            for (int i = 0; i < geometryLinegeomId.Count; i++)
            {
                if (geometryLinegeomId[i].Address == "A")
                {
                    rotPos = Reader.ToDoubleFromString(geometryLinegeomId[i].Value);
                    geometryLinegeomId[i].Value = (Reader.ToDoubleFromString(geometryLinegeomId[i].Value) + rotVal).ToString();
                    geometryLinegeomId.RemoveAt(i);
                    break;

                }
            }
            string gcode = Reader.JoinNCWord(geometryLinegeomId);
            geometryLinegeomId.Add(new CNCWord() { Address = "A", Value = Reader.CommaToDot(rotPos.ToString()) });
            return gcode + " A" + Reader.CommaToDot(rotPos + rotVal);
        }
        /// <summary>
        /// The base operation accepts no edited file name and reports false.
        /// </summary>
        public virtual bool SetEditedFileName(string editedFile)
        {
            return false;
        }
        public void RemoveFeatureInputCTRLEvents()
        {
            foreach (SubOpDataBase item in InputPanelList)
            {
                item.RemoveFeatureInputCTRLEvents();
            }
        }
        /// <summary>
        /// Returns the tool of the first enabled panel whose tool number is set and differs from
        /// lastTool; with lastTool T5 and panels T5, T7 it returns T7. Returns an empty string when
        /// no panel qualifies.
        /// </summary>
        public string GetFirstTool(string lastTool)
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i].InputEnable && InputPanelList[i].NCToolNumber() != "" && InputPanelList[i].NCToolNumber() != lastTool)
                {
                    return InputPanelList[i].NCToolNumber();
                }
            }
            return "";
        }

        /// <summary>
        /// Maps each tool number to the type and diameter of the first enabled panel that uses it.
        /// allToolsCallOrder gets every use in panel order, repeats included, and is appended to,
        /// not cleared. For panels T1, T2, T1 the map has two entries and the list gains T1, T2,
        /// T1.
        /// </summary>
        public Dictionary<string, Tuple<string,string>> GetAllTools(ref List<string> allToolsCallOrder)
        {
            Dictionary<string, Tuple<string, string>> tools = new Dictionary<string, Tuple<string, string>>();
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i].InputEnable && InputPanelList[i].NCToolNumber() != "")
                {
                    string tn = InputPanelList[i].NCToolNumber();
                    string td = InputPanelList[i].NCToolDiameter();
                    var val = Tuple.Create(InputPanelList[i].NCToolType(), td);
                    if (!tools.ContainsKey(tn))
                    {                        
                        tools.Add(tn, val);
                    }
                    allToolsCallOrder.Add(tn);
                }
            }
            return tools;
        }
        /// <summary>
        /// Scans backwards, so it returns the tool of the last enabled panel that has a tool
        /// number, or an empty string.
        /// </summary>
        public string GetLastTool()
        {
            for (int i = InputPanelList.Count - 1; i >= 0; i--)
            {
                if (InputPanelList[i].InputEnable && InputPanelList[i].NCToolNumber() != "")
                {
                    return InputPanelList[i].NCToolNumber();
                }
            }
            return "";
        }

        /// <summary>
        /// Only the first geometry line is inspected; a word counts when either its address or its
        /// full word is STOCK.
        /// </summary>
        protected bool IsStockSelected(List<List<CNCWord>> fullGeometryLine)
        {
            if (fullGeometryLine == null)
                return false;
            List<CNCWord> cncw = fullGeometryLine[0];
            if (cncw == null)
                return false;
            for (int i = 0; i < cncw.Count; i++)
            {
                if(cncw[i].Address == "STOCK" || cncw[i].NCWord == "STOCK")
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the index of the first pattern panel, or -1; GenerateNCCode and SetWindowValues
        /// rely on this -1.
        /// </summary>
        public int GetPatternPanelId()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is PatternPanelInput)
                {
                    return i;
                }
            }
            return -1;
        }
        protected int GetGeometryPanelId()
        {
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i] is GeometryPanelInput)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Matches the exact runtime type, so subclasses of subPanelType do not count. On a second
        /// match the first index is kept, and when messageOn is true the duplicate is reported
        /// through the message box event.
        /// </summary>
        protected int GetThisPanel(Type subPanelType, bool messageOn)
        {
            int thisPanel = -1;
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                Type tmpType = InputPanelList[i].GetType();
                if (subPanelType == tmpType)
                {
                    if (thisPanel > -1)//if true subpanel.myuid is same, its bad
                    {
                        string Message_FillError = "DEAR lorleTo Developer: 2 panels with same Type here!";
                        if (messageOn)
                        {
                            myMessage.SetMessage(InternalID + " " + CustomName, Message_FillError, 600);
                            ShowMessageBoxEventFire(this, new EventArgs(), CustomName, Message_FillError);
                        }
                    }
                    else { thisPanel = i; }
                }
            }
            return thisPanel;
        }
        //gets the selected featuers centerpoints or if there is no SELECTED Feature  pattern's point
        public virtual List<PatternPositions> GetPatternPositions()
        {
            List<PatternPositions> ppos = null;
            // Any exception while reading or computing the positions is reported as
            // GetPatternPosError, and null is returned. Null is also returned when there is no
            // pattern panel or its code line is empty.
            try
            {
                int patternPanelId = GetPatternPanelId();
                if (patternPanelId > -1)
                {
                    PatternPanelInput patternPanel = InputPanelList[patternPanelId] as PatternPanelInput;
                    List<CNCWord> patternCodeLine = patternPanel.GetPatternWindowInputValues();
                    if (patternCodeLine != null && patternCodeLine.Count > 0)
                    {
                        ppos = patternPanel.CalcPatternPositions(patternCodeLine,patternPanel.GetRotationNeeded());
                    }
                    
                }
            }
            catch (Exception)
            {
                string Message_FillError = "GetPatternPosError";
                myMessage.SetMessage(InternalID, Message_FillError, 600);
                ShowMessageBoxEventFire(this, new EventArgs(), CustomName, Message_FillError);
            }
            return ppos;
        }
        /// <summary>
        /// Adds the panel and subscribes to its validation event, which clears OpValidated and
        /// shows the error; pattern panels also pass clone selection on through
        /// cloneSelectEventVal. AddData subscribes the remaining events later.
        /// </summary>
        public void AddInputPanel(SubOpDataBase iInputPanel)
        {
            InputPanelList.Add(iInputPanel);
            iInputPanel.ValidateChangedValue += IInputPanel_ValidateChangedValue;
            if (iInputPanel is PatternPanelInput)
            {
                (iInputPanel as PatternPanelInput).cloneSelectEventVal += OperationBase_cloneSelectEventVal;
            }
        }
        private void OperationBase_cloneSelectEventVal(object sender, EventArgs e)
        {
            CloneSelectEventFire(sender, e);
        }
        /// <summary>
        /// Backing delegate for the clone selection event; CloneSelectEventFire invokes it only
        /// when it has subscribers.
        /// </summary>
        private SubOpData.Patterns.Clone.CloneSelectEvent cloneSelectEvent;
        public event SubOpData.Patterns.Clone.CloneSelectEvent cloneSelectEventVal
        {
            add { cloneSelectEvent += value; }
            remove { cloneSelectEvent -= value; }
        }
        private void CloneSelectEventFire(object sender, EventArgs e)
        {
            cloneSelectEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// False when there is no pattern panel; otherwise the pattern panel decides whether cl is
        /// its clone.
        /// </summary>
        public bool IsThisPatternClone(SubOpData.Patterns.Clone cl)
        {
            bool isThisClone = false;
           int patternPanelId = GetPatternPanelId();
            if (patternPanelId > -1)
            {
                isThisClone = (InputPanelList[patternPanelId] as PatternPanelInput).IsThisClone(cl);
            }
            return isThisClone;
        }

        /// <summary>
        /// An invalid value in any panel marks the whole operation invalid and shows the panel's
        /// error with an empty sender name.
        /// </summary>
        private void IInputPanel_ValidateChangedValue(object sender, EventArgs e, string error)
        {
            OpValidated = false;
            ShowMessageBoxEventFire(sender, e, "", error);
        }

        /// <summary>
        /// Finds the tool used after this panel: it scans the following enabled panels that have a
        /// tool number and returns the first whose number differs from the current one. For tools
        /// T1, T1, T2, starting at index 0, it skips the second T1 and returns T2. When the current
        /// panel has no tool, is the last panel, or no later tool differs, nextOpFirstTool is
        /// returned.
        /// </summary>
        protected string GetNextTool(int PanelIndex, string nextOpFirstTool)
        {
            string currTool = InputPanelList[PanelIndex].NCToolNumber();
            if (PanelIndex < InputPanelList.Count - 1 && InputPanelList[PanelIndex].NCToolNumber() != "")
            {

                // nextTool is reset to null after each step, so every following panel is checked
                // until one returns; the loop stops at the last panel.
                for (SubOpDataBase nextTool = null; nextTool == null && PanelIndex < InputPanelList.Count - 1;nextTool = null, PanelIndex++)
                {
                    if (InputPanelList[PanelIndex + 1].InputEnable && InputPanelList[PanelIndex + 1].NCToolNumber() != "")
                    {
                        nextTool = InputPanelList[PanelIndex + 1];
                    }

                    if (nextTool != null && nextTool.NCToolNumber() != "" && nextTool.NCToolNumber() != currTool)
                    {
                        return nextTool.NCToolNumber();
                    }
                }
            }
            return nextOpFirstTool;
        }
      
        /// <summary>
        /// Lists the enabled panels whose controls were never built; ValidateInputPanelList still
        /// checks these panels.
        /// </summary>
        public List<int> GetNotClickedPanels()
        {
            List<int> notClickedPanels = new List<int>();
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                if (InputPanelList[i].InputEnable && !InputPanelList[i].ControlsAdded)
                {
                    notClickedPanels.Add(i);
                }

            }
            return notClickedPanels;
        }
        public bool GetPanelIsTurn(int btnIndex)
        {
            return InputPanelList[0].isTurningCycle();//always pattern
        }
        /// <summary>
        /// Serializes the operation for saving: a start tag with the index, name and enabled flag,
        /// the cut direction parameter, each panel's data with its index, and then the end tag.
        /// </summary>
        public List<string> GenerateWindowData(int btnIndex)//jump to ID
        {
            List<string> outputData = new List<string>();
            if (InternalID != null)
            {
                //id jump to and its numbering
                outputData.Add(GetOperationStartLine(btnIndex));
            }
            if (OpData != null)
            {
                outputData.Add(Reader.CreateParam(CutDirectionID, OpData.CutDir.ToString()));
            }
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                outputData.AddRange( InputPanelList[i].GetPanelWindowData(i));
            }
            if (InternalID != null)
            {
                outputData.Add(GetOperationEndLine());
            }
            for (int i = 0; i < outputData.Count; i++)
            {
                outputData[i] = Reader.TrimText(outputData[i], '\r');
            }
            return outputData;
        }
        /// <summary>
        /// Writes the opening tag; for an InternalID of Drill, index 3, name Op1 and an enabled
        /// operation it gives (&lt;Drill Id="3" Name="Op1" EnabledOp="True"&gt;) followed by CRLF,
        /// with the attribute names taken from the OpParams member names.
        /// </summary>
        public string GetOperationStartLine(int btnIndex)
        {
            string gcode = "(<" + InternalID + " ";
            gcode += OpParams.Id.ToString() + "=\"" + btnIndex + "\" ";
            gcode += OpParams.Name.ToString() + "=\"" + this.CustomName + "\" ";
            gcode += OpParams.EnabledOp.ToString() + "=\"" + this.OpEnabled + "\">)\r\n";
            return gcode;
        }

        /// <summary>
        /// Matching closing tag for the same InternalID, for example (&lt;/Drill&gt;) followed by
        /// CRLF.
        /// </summary>
        public string GetOperationEndLine()
        {
            string gCode = "(</" + InternalID + ">)\r\n";
            return gCode;
        }

        /// <summary>
        /// Loads saved window text into the panels and returns any load errors as text. The first
        /// and last lines, the operation's own start and end tags, are skipped. A panel start line
        /// is recognised by its Oper, Id and Name attributes. The reader then finds the block's
        /// bounds, and the lines between them go to that panel's SetWindowInputs. A panel is loaded
        /// at most once; a second block for it, or a block for an unknown panel, adds a message and
        /// clears OpValidated.
        /// </summary>
        public string SetWindowValues(List<string> importedNCCode, string iFileName)
        {
            string msg = "";
            int innerLoopStartId = -1, innerLoopEndId = -1,panelIdFromID = -1;
            int geomPanelId = GetGeometryPanelId();
            int patternPanelId = GetPatternPanelId();
            // Tracks which panel indices have already received a block; all are false at the
            // start.
            SortedList<int, bool> loadedPanels = GetAllPanelIdsNotSet();
            // With no pattern panel, -1 + 1 makes this disable the panel at index 0.
            InputPanelList[patternPanelId + 1].InputEnable = false;//there is no subpanel which disable itself from here
           
            for (int i = 1; i < importedNCCode.Count - 1; i++)// first and last line removed all panels fill here!
            {
         
                SortedList<string, string> splittedLine = new SortedList<string, string>();
                // Only tag lines whose inner text is non-empty and does not end with a slash are
                // split into attributes; other lines leave splittedLine empty.
                if (Reader.IsThisLinemyVELRETORTag(importedNCCode[i]) && Reader.RemoveBrackets(importedNCCode[i]) != ""
                    && !Reader.RemoveBrackets(importedNCCode[i]).EndsWith("/"))
                {
                    splittedLine = Reader.SplitLine(Reader.RemoveBrackets(importedNCCode[i]));
                }
                string oper = OpParams.Oper.ToString();
                string idString = OpParams.Id.ToString();
                string name = OpParams.Name.ToString();
                if (splittedLine.ContainsKey(oper) && splittedLine.ContainsKey(idString) && splittedLine.ContainsKey(name))
                {
                    int parsedInt;
                    if (int.TryParse(splittedLine[idString],out parsedInt))
                    {                        
                        // The saved index is used only when it is in range and that panel's
                        // sub-operation id matches Oper. Otherwise the first panel with this Oper
                        // is searched for, and that search returns -1 when none matches.
                        if (InputPanelList.Count <= parsedInt || InputPanelList[parsedInt].SubOperationId != splittedLine[oper])
                        {
                            panelIdFromID = GetPanelIdBySubOpID(splittedLine[oper]);
                        }
                        else
                        {
                            panelIdFromID = parsedInt;
                        }
                    }
                }
              
                // panelIdFromID keeps its value on later lines, so lines after a start line still
                // reach this branch until another start line sets a new value.
                if (panelIdFromID > -1)// we are on a start line of an operation known from the current setting
                {
                  
                    if (InputPanelList.Count > panelIdFromID)//there is panel
                    {
                        string error = "";
                        if (splittedLine.ContainsKey(oper))
                        {
                            Reader.GetStartEndLineTagsId(i, ref innerLoopStartId, ref innerLoopEndId, splittedLine[oper], InputPanelList[panelIdFromID].SubOperationId, ref error);
                        }
                        else if(splittedLine.ContainsKey(OpParams.EndLine.ToString())){
                            Reader.GetStartEndLineTagsId(i, ref innerLoopStartId, ref innerLoopEndId, splittedLine[OpParams.EndLine.ToString()], InputPanelList[panelIdFromID].SubOperationId, ref error);
                        }
                        if (error != "")//subid not found message!
                        {
                            ShowMessageBoxEventFire(this, new EventArgs(), CustomName, error);//show where the problem is!                            
                        }
                    }
                    // Once both bounds are found, the block is handed over without its start and
                    // end lines, and the bounds are reset for the next block.
                    if (innerLoopStartId != -1 && innerLoopEndId != -1)
                    {
                        if (loadedPanels[panelIdFromID])
                        {
                           msg += CustomName +": Load Error! This Panel is already Loaded! PanelId: " + panelIdFromID +"\r\n";
                            OpValidated = false;
                        }
                        else { 
                            loadedPanels[panelIdFromID] = true;
                            InputPanelList[panelIdFromID].SetWindowInputs(importedNCCode, innerLoopStartId + 1, innerLoopEndId - 1, iFileName);
                        }
                        innerLoopStartId = -1;
                        innerLoopEndId = -1;
                    }
                }
                else if (splittedLine.ContainsKey(oper) && splittedLine.ContainsKey(idString) && splittedLine.ContainsKey(name)){
                    OpValidated = false;
                    msg += CustomName +": Load Error! Unknown Panel! " + splittedLine[name]  +" "+ splittedLine[oper] + "\r\n";
                }
                splittedLine = null;
            }           
            // After loading, the geometry panel's type selection is refreshed when both pattern
            // and geometry panels exist.
            if (patternPanelId > -1 && geomPanelId > -1)
            {
                (InputPanelList[geomPanelId] as GeometryPanelInput).RefreshTypeSelectedItem();//if imported from Txt the combobox is not refeshed
            }
            return msg;
        }
        /// <summary>
        /// Loads the whole value list into the one panel of the given exact type. Nothing happens
        /// when no such panel exists, and duplicates are reported only when messageMorePanel is
        /// true.
        /// </summary>
        public void SetWindowValuesThisPanel(Type iPanelType, List<string> iValues, string fileName, bool messageMorePanel)
        {
            int thisPanel = GetThisPanel(iPanelType,messageMorePanel);
            if(thisPanel > -1)
                InputPanelList[thisPanel].SetWindowInputs(iValues, 0, iValues.Count-1, fileName);
        }
        private SortedList<int,bool> GetAllPanelIdsNotSet()
        {
            SortedList<int, bool> loadedPanels = new SortedList<int, bool>();
            for (int i = 0; i < InputPanelList.Count; i++)
            {
                loadedPanels.Add(i, false);
            }
            return loadedPanels;
        }

        private int GetPanelIdBySubOpID(string subOperationId)
        {
            for (int j = 0; j < InputPanelList.Count; j++)
            {
                if (InputPanelList[j].SubOperationId == subOperationId)
                {
                    return j;
                }
            }
            return -1;
        }

        /// <summary>
        /// Puts the general fill error text in front of the message and sends it under this
        /// operation's name.
        /// </summary>
        protected void ShowRALDEREXBox(string error)
        {
            ShowMessageBoxEventFire(this, new EventArgs(), CustomName, lorleToLang.Message_FillError + "\r\n" + error);
        }
        /// <summary>
        /// Appends the label of the input at inputAddress, so the message names the field
        /// concerned.
        /// </summary>
        protected void ShowInputMSGBox(string error, string inputAddress, SubOpDataBase panel)
        {
            string label = panel.GetInputLabel(inputAddress);
            ShowRALDEREXBox(error + "\r\n" + label);
        }
        /// <summary>
        /// Adds CRLF only when the panel has a coolant end code, so an empty result adds no blank
        /// line.
        /// </summary>
        protected string GetPanelCoolantEndLineWithLineFeed(SubOpDataBase iPanel)
        {
            string coolantEnd = iPanel.GetNCCoolantEnd();
            if (coolantEnd.Length > 0)
            {
                coolantEnd += "\r\n";
            }
            return coolantEnd;

        }
        public virtual void Dispose()
        {
            DisposePanels();
        }
        /// <summary>
        /// Detaches the three handlers AddData attached, lets each panel release its resources,
        /// then empties the list.
        /// </summary>
        public virtual void DisposePanels()
        {
            if (InputPanelList != null && InputPanelList.Count > 0)
            {
                foreach (SubOpDataBase subPanel in InputPanelList)
                {
                    subPanel.CallWantToSaveEventBtnsValue -= CallWantToSaveEventBtnsFire;
                    subPanel.CallWantToSaveEventValue -= CallWantToSaveEventFire;
                    subPanel.ShowMessageBoxEventValue -= ShowMessageBoxEventFire;
                    subPanel.myDispose();
                }
                InputPanelList.Clear();
            }
        }

        private void DisPoseIcon(Bitmap iIcon)
        {
            if (iIcon != null)
            {
                iIcon.Dispose();
                iIcon = null;
            }
        }

        /// <summary>
        /// The events use explicit backing delegates; each Fire method invokes its delegate only
        /// when something is subscribed, so firing with no listener does nothing.
        /// </summary>
        private lorleToMainData.ShowMessageBoxEvent _ShowMessageBoxEvent;
        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue
        {
            add { _ShowMessageBoxEvent += value; }
            remove { _ShowMessageBoxEvent -= value; }
        }
        public void ShowMessageBoxEventFire(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent.Invoke(sender, e, iSenderName, iMSGBOXmsg);
            }
        }
        private lorleToMainData.CallWantToSaveEvent _CallWantToSaveEvent;
        public event lorleToMainData.CallWantToSaveEvent CallWantToSaveEventValue
        {
            add { _CallWantToSaveEvent += value; }
            remove { _CallWantToSaveEvent -= value; }
        }
        /// <summary>
        /// digResData is passed by ref, so the dialog result a subscriber writes reaches the panel
        /// that raised the request.
        /// </summary>
        public void CallWantToSaveEventFire(object sender, EventArgs e, ref VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType)
        {
            if (_CallWantToSaveEvent != null)
            {
                _CallWantToSaveEvent.Invoke(sender, e, ref digResData, fPath, headermsg, btnType);
            }
        }
        private lorleToMainData.CallWantToSaveEventBtns _CallWantToSaveEventBtns;
        public event lorleToMainData.CallWantToSaveEventBtns CallWantToSaveEventBtnsValue
        {
            add { _CallWantToSaveEventBtns += value; }
            remove { _CallWantToSaveEventBtns -= value; }
        }

        /// <summary>
        /// Works like CallWantToSaveEventFire but adds three custom button captions; digResData
        /// returns the subscriber's choice by ref.
        /// </summary>
        public void CallWantToSaveEventBtnsFire(object sender, EventArgs e, ref VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons btnType, string btn1Text, string btn2Text, string btn3Text)
        {
            if (_CallWantToSaveEventBtns != null)
            {
                _CallWantToSaveEventBtns.Invoke(sender, e, ref digResData, fPath, headermsg, btnType,btn1Text,btn2Text,btn3Text);
            }
        }
    }
}
