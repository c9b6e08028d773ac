/*
 * Builds the closing operation of a program. It owns an end panel, writes the final NC block, and
 * passes values carried over from the start data to that panel. GenerateNCCode emits a rapid move
 * first, unless assisted manufacturing is on. On lathe controls it then stops all spindle
 * rotation, and it ends with the code of each panel. The getters and SetWindowValuesFromStart all
 * read InputPanelList[0] as EndPanelInputCtrl, so they rely on SetPanels having added the end
 * panel first.
 */
using System.Collections.Generic;

using AlnoTo.Parameters;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
    class EndOperation : OperationBase
    {
        public override string InternalID => "END";
        public override string DefaultUserName => "END";



        public EndOperation(OperationsCtor oCTor)
            : base(oCTor)
        {
            MyIcon = "END";
        }
        public override void SetPanels(OperationsCtor iOpData)
        {
            EndPanelInputCtrl EndPanel = new EndPanelInputCtrl(new SubPanelCtor("None", "", "End", false, false, iOpData));
            EndPanel.MyIcon = "END";

            AddInputPanel(EndPanel);

            base.SetPanels(iOpData);
        }

        public override string GenerateNCCode(GenerateNCData genData)
        {
            string NC = "";
            // The rapid move comes from the first panel and is left out entirely under assisted
            // manufacturing.
            if (!myParams.AssistedManufacturing)
                NC += InputPanelList[0].GetRapidPos(genData.rapidPos);

            if (OperationListData.GetControlType() == Params.FormTypeEnum.Lathe)
            {
                // Used only for its spindle-stop text; the empty strings and false are its
                // constructor inputs.
                TurnToolChange tur = new TurnToolChange(false, "", "", "");
                NC += tur.GetStopAllSpindleRotation(OpData.MD);
            }

            NC += GenerateNCCodePanelByPanel(genData);

            return NC;
        }

        public bool GetGgenerationType()
        {
            return (InputPanelList[0] as SubOpData.EndPanelInputCtrl).GetGenerationType();
        }

        public string GetToolProbeType()
        {
            return (InputPanelList[0] as SubOpData.EndPanelInputCtrl).GetToolProbeType();
        }

        public string GetMaxToolLength()
        {
            return (InputPanelList[0] as SubOpData.EndPanelInputCtrl).GetMaxToolLength();
        }

        public string GetMaxToolDiam()
        {
            return (InputPanelList[0] as SubOpData.EndPanelInputCtrl).GetMaxToolDiam();
        }


        /// <summary>
        /// Hands the whole list (indices 0 to Count - 1) to the end panel. It then sets the
        /// caller's variable to null through ref, so the caller cannot reuse the list afterward.
        /// </summary>
        public void SetWindowValuesFromStart(ref List<string> startDataToEnd, string ifileName)
        {
            ModifyStartParamsToEnd(ref startDataToEnd, ifileName);

            startDataToEnd = null;
        }

        private void ModifyStartParamsToEnd(ref List<string> startDataToEnd, string ifileName)
        {
            InputPanelList[0].SetWindowInputs(startDataToEnd, 0, startDataToEnd.Count - 1, ifileName);
        }

        public override bool SetEditedFileName(string editedFile)
        {
            // Every panel receives the same file name, and the method always reports true.
            foreach (var v in InputPanelList)
                v.editedFile = editedFile;

            return true;
        }
    }
}
