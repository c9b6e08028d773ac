/*
 * Builds a tool-change operation. Its first panel is a ToolPanelInput, and the icon depends on
 * whether the control type is Lathe. GenerateNCCode writes output only once the first panel
 * reports its controls added. It then emits the workpiece Z height, the tool code and, when a
 * second panel exists, that panel's operation code. Each of the tool and geometry pieces is also
 * wrapped by its panel and appended to genData.spNCCode in the same order.
 */
using AlnoTo.Parameters;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
    class ToolOperation : OperationBase
    {
        public override string InternalID => "TOOLOPERATION";
        public override string DefaultUserName => lorleToLang.Tool;



        public ToolOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = GetMyIcon();
        }

        private string GetMyIcon()
        {
            if (OperationListData.GetControlType() != Params.FormTypeEnum.Lathe)
                return "tooloperation_inverz";
            else
                return "turntool_inverz";
        }

        public override void SetPanels(OperationsCtor iOpData)
        {
            SubOpData.ToolPanelInput ToolPanel = new SubOpData.ToolPanelInput(new SubPanelCtor("lorleTo_LOGO", "", lorleToLang.Geometry, false, true, iOpData), false);
            ToolPanel.MyIcon = GetMyIcon();
            AddInputPanel(ToolPanel);

            base.SetPanels(iOpData);
        }

        public override string GenerateNCCode(GenerateNCData genData)
        {
            if ((InputPanelList.Count > 0) && (InputPanelList[0].ControlsAdded))
            {
                string NC = "";

                // The workpiece Z height text precedes the tool code and is not added to spNCCode.
                NC += genData.WorkPieceZHeight;

                string NCToolInfo = "";
                NCToolInfo += InputPanelList[0].GetToolNCCode(genData);
                NC += NCToolInfo;

                genData.spNCCode.Add(InputPanelList[0].GetSubPanelNCCode(NCToolInfo));

                if (InputPanelList.Count >= 2)
                {
                    string NCGeometry = "";
                    NCGeometry += InputPanelList[1].GetOperationNCCode();
                    NC += NCGeometry;

                    genData.spNCCode.Add(InputPanelList[1].GetSubPanelNCCode(NCGeometry));
                }

                return NC;
            }

            // No panels, or a first panel whose controls are not added yet, produce no code at
            // all.
            return "";
        }



    }
}
