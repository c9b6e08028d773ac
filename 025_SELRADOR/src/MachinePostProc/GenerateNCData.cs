/*
 * Bundles everything one NC-code generation pass needs into a single object: stock values, rapid
 * positioning words, current and next tool, stop word, sub-panel code list, five-axis data,
 * tool-probe code, pattern positions, W-axis and workpiece height settings, DXF layer feeds and
 * two flags. The constructor only stores each argument. Collections are kept by reference, so the
 * caller and this object share the same lists. Most values cannot be changed after construction,
 * but the two tool names and the last three fields stay writable.
 */
using System.Collections.Generic;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData;

namespace SELRADOR.MachinePostProc
{
    public class GenerateNCData
    {
        public SortedList<string, double> StockData { get; private set; }
        public string nextOpFirstTool { get; set; }
        public List<CNCWord> rapidPos { get; private set; }
        public string actTool { get; set; }
        public CNCWord Stop { get; private set; }
        public List<MainCtrls.SubPanelNCCode> spNCCode { get; private set; }
        public SubOpData.FiveDPanelInputListItem.FiveDDataList Trans5AxList { get; private set; }
        public ToolProbeNCCode ToolProbeAtCall { get; private set; }
        public SortedList<string, List<PatternPositions>> PatternPositions { get; private set; }
        public bool WorkWithW { get; private set; }
        public string WorkPieceZHeight { get; private set; }
        public SortedList<string, double> DXFLayerFeeds;
        public bool ToolChanged;
        public bool OptimizedRapidPos;
        public GenerateNCData(SortedList<string, double> iStockData,
                              string iNextOpFirstTool,
                              List<CNCWord> iRapidPos,
                              string iActTool,
                              CNCWord iStop,
                              ref List<MainCtrls.SubPanelNCCode> iSpNCCode,
                              SubOpData.FiveDPanelInputListItem.FiveDDataList iTrans5AxList,
                              ToolProbeNCCode iToolProbeAtCall,
                              SortedList<string, List<PatternPositions>> iPatternPositions,
                              bool iWorkWithW,
                              string iWorkPieceZHeight,
                              SortedList<string, double> iDXFLayerFeeds,
                              bool iToolChanged,
                              bool iOptimizedRapidPos)
        {
            this.StockData = iStockData;
            this.nextOpFirstTool = iNextOpFirstTool;
            this.rapidPos = iRapidPos;
            this.actTool = iActTool;
            this.Stop = iStop;
            // iSpNCCode is passed by ref but only read here. If the caller later assigns a new
            // list to its variable, spNCCode does not change, but changes to the contents of the
            // list are seen by both.
            this.spNCCode = iSpNCCode;
            this.Trans5AxList = iTrans5AxList;
            this.ToolProbeAtCall = iToolProbeAtCall;
            this.PatternPositions = iPatternPositions;
            this.WorkWithW = iWorkWithW;
            this.WorkPieceZHeight = iWorkPieceZHeight;
            this.DXFLayerFeeds = iDXFLayerFeeds;
            this.ToolChanged = iToolChanged;
            this.OptimizedRapidPos = iOptimizedRapidPos;
        }
    }
}
