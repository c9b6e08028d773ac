/*
 * Represents a water jet operation whose own input is a single WaterJetPanelInput added after the
 * base panels, with NC code generated panel by panel by the base class. The data functions search
 * InputPanelList for that panel to expose its DXF file name and per-layer feed percentages.
 */
using System.Collections.Generic;
using TelmeDor;
using MiriRel;
using AlnoTo;
using PelnoZo;
using RALNERIO;
using WelvoNia;
using SELRADOR.MachinePostProc;
using SELRADOR.InputData;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.WaterJetPanelInputListItem;
using CynoNex;

namespace SELRADOR.Operations
{
    class WaterJetOperation : OperationBase
    {
        public override string InternalID
        {
            get { return "WATERJETOPERATION"; }
        }
        public override string DefaultUserName
        {
            get
            {
                return lorleToLang.WaterJet_Operation;
            }
        }
        public WaterJetOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "Stop";
        }
        public override void SetPanels(OperationsCtor iOpData)
        {
            // Base panels are added first, so the water jet panel follows them in InputPanelList.
            base.SetPanels(iOpData);

            WaterJetPanelInput a1 = new WaterJetPanelInput(
                new SubPanelCtor(
                DXFPanelInput.dxfHelpIMG,
                lorleToLang.WaterJet_Operation,
                lorleToLang.WaterJet_Operation,
                false,
                true,
                iOpData),
                false);
            a1.MyIcon = "Stop";
            AddInputPanel(a1);
        }
        public override string GenerateNCCode(GenerateNCData genData)
        {
            return GenerateNCCodePanelByPanel(genData);
        }
        #region Datafunctions
        /// <summary>
        /// Returns the layer feeds of the first WaterJetPanelInput found, or null when the list
        /// holds none, so callers must handle null.
        /// </summary>
        public SortedList<string, double> GetDXFLayerFeeds()
        {
            foreach (SubOpDataBase panel in InputPanelList)
            {
                if (panel is WaterJetPanelInput)
                    return (panel as WaterJetPanelInput).LayerAndFeedPercent();
            }
            return null;
        }
        /// <summary>
        /// Returns the first water jet panel's DXF file name, or an empty string when no such panel
        /// exists.
        /// </summary>
        public string GetDXFFileName()
        {
            foreach (SubOpDataBase panel in InputPanelList)
            {
                if (panel is WaterJetPanelInput)
                {
                    return (panel as WaterJetPanelInput).GetDXFFileName();
                }
            }
            return "";
        }
        #endregion
    }
}
