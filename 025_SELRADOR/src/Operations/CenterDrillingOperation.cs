/*
 * Builds the NC text for a center-drilling operation as a specialization of DrillingOperation. For
 * one panel, GenerateOperationLines writes its start tags, then the sub-operation cycle code and
 * fix code, then its end tags and a coolant end line; thread-milling panels get only the start
 * tags. DecodeFirstPos adds the working axis and the panel's R value to the first position.
 * DecodePatternPositions reduces the pattern to a single point at zero on the first axis.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using SELRADOR.MachinePostProc;

using SELRADOR.SubOpData;



using PelnoZo;


namespace SELRADOR.Operations
{
    class CenterDrillingOperation : DrillingOperation
    {

        public override string InternalID { get { return "CENTERHOLE"; } }

        public override string DefaultUserName
        {
            get { return lorleToLang.Center_Drill_Default_Name; }
        }

        public CenterDrillingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "drill_center_inverz";
        }

        protected override string GenerateOperationLines(GenerateNCData genData, int panelId, PatternPanelInput patternPanel, List<SubOpData.Patterns.PatternPositions> patternPositions, List<List<CNCWord>> geometryLine, GeometryPanelInput geometryPanel, bool workWithW, bool WtoRot)
        {
            string lines = "";     

            // Start tags are written before the type check, so a thread-milling panel still
            // contributes them even though nothing else is emitted for it.
            if (InputPanelList[panelId].SubOpStartTags().Length > 0) lines += InputPanelList[panelId].SubOpStartTags() + "\r\n";


            if (!(InputPanelList[panelId] is SubOpData.DrillPanelInputListItem.DrillingThreadMilling)) 
            {
                // This is called before the panel's NC code is read, so whatever it prepares is in
                // place when GetOperationNCCode and FixCode run below.
                GetG76BoringAndM4Val(panelId);
                
                string subOpCode = "";
                // When the panel's O word is "1", the cycle code is emitted as it is. Any other
                // value, including an empty one, makes the else branch add G99 after the code.
                if (InputPanelList[panelId].GetNCWord("O") == "1")
                {
                    subOpCode = InputPanelList[panelId].GetOperationNCCode();
                    lines += subOpCode;
                }
                else
                {
                    lines += InputPanelList[panelId].GetOperationNCCode();

                    lines += " G99";
                }
                
                // FixCode goes on the same line as the cycle code, and this CRLF closes that line
                // before any end tags are added.
                lines += InputPanelList[panelId].FixCode() + "\r\n";

                

                if (InputPanelList[panelId].SubOpEndTags().Length > 0) lines += InputPanelList[panelId].SubOpEndTags() + "\r\n";

            
                lines += GetPanelCoolantEndLineWithLineFeed(InputPanelList[panelId]);
            }

            return lines;
        }

        /// <summary>
        /// The override is empty, so the direction list passed in is returned with no entries added
        /// or changed.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<OperationBase.ECuttingDirection, bool> directionList)
        {
        }

        protected override string DecodeFirstPos(SubOpDataBase iSubPanelInputCtrl, string firstPos)
        {
            string fp = firstPos;
            // Only drill and finishing panels get the extra word. For example, with firstPos
            // "X10", working axis "Z" and R value "2", the result is "X10 Z2". Other panel types
            // return firstPos unchanged.
            if (iSubPanelInputCtrl is SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput)
            {
                fp += " " + OpData.MD.WorkingAxis + (iSubPanelInputCtrl as SubOpData.DrillPanelInputListItem.DrillingDrillPanelInput).GetNCValue("R");
            }
            else if (iSubPanelInputCtrl is SubOpData.DrillPanelInputListItem.DrillingFinishingPanelInput)
            {
                fp += " " + OpData.MD.WorkingAxis + (iSubPanelInputCtrl as SubOpData.DrillPanelInputListItem.DrillingFinishingPanelInput).GetNCValue("R");
            }

            return fp;
        }

        protected override void DecodePatternPositions(ref List<SubOpData.Patterns.PatternPositions> patternPositions, GeometryPanelInput geomPanel)
        {
            // Any list passed in is replaced and the geometry panel is ignored. The result always
            // holds one position: the first axis at 0, with a second argument of 0.
            patternPositions = new List<SubOpData.Patterns.PatternPositions>();
            patternPositions.Add(new SubOpData.Patterns.PatternPositions(OpData.MD.FirstAxis + "0", 0));         
        }
    }
}
