using System.Collections.Generic;
using SELRADOR.MachinePostProc;
using System.Windows.Forms;
using MiriRel;
using TelmeDor;
using System.Collections;
using SELRADOR.MainCtrls;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Contour operation whose pocket and step geometry come from DXF panels placed ahead of the
    /// machining panels.
    /// </summary>
    class DXFContourRoughingOperation : ContourOperationBase
    {
        public override string InternalID
        {
            get
            {
                return "DXFCONTOURROUGHINGOPERATION";
            }
        }
        public override string DefaultUserName
        {
            get
            {
                return "DXF " + lorleToLang.Contour;
            }
        }

        public DXFContourRoughingOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "DXF_inverz";
        }

        /// <summary>
        /// The default direction is always disabled. The three extra directions are enabled only
        /// when the tester flag is set.
        /// </summary>
        protected override void SetEnabledDirections(ref SortedList<OperationBase.ECuttingDirection, bool> directionList)
        {
            directionList[ECuttingDirection.Default] = false;
            if (MachinePostProc.myParams.mySELRADORTester)
            {
                directionList[ECuttingDirection.Axial12_1] = true;
                directionList[ECuttingDirection.AxialY] = true;
                directionList[ECuttingDirection.RadialY] = true;
            }
        }


        public override void SetPanels(OperationsCtor iOpData)
        {
            // The base panels are added first. The inserts below then push them back, so the
            // geometry panels are read before roughing and finishing in GenerateNCCode.
            base.SetPanels(iOpData);

            SubOpData.DXFContourPanelInput Panel0 = new SubOpData.DXFContourPanelInput(new SubOpData.SubPanelCtor(SubOpData.DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG, lorleToLang.Pocket_DefaultName, lorleToLang.Pocket_DefaultName, true, true, iOpData), -1, false, false) { MyIcon = "geometry" };
            InputPanelList.Insert(0, Panel0);

            #region PIECE SELECTOR
            if (AlnoTo.Common.State.CheckOption(10, 15, 3))
            {
                SubOpData.DXFContourPanelInput Panel01 = new SubOpData.DXFContourPanelInput(new SubOpData.SubPanelCtor(SubOpData.DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG, lorleToLang.Step_DefaultName, lorleToLang.Step_DefaultName, true, false, iOpData), -1, false, true) { MyIcon = "geometry" };
                // The step panel is added only when the option check passes.
                InputPanelList.Insert(1, Panel01);

            }

            SubOpData.PatternPanelInput Panel6 = new SubOpData.PatternPanelInput(new SubOpData.SubPanelCtor("square", lorleToLang.PatternHelpText, lorleToLang.Pattern, false, true, iOpData), SubOpData.PatternPanelInput.eOperationType.Contour) { MyIcon = "pattern" };
            // Index 2 follows the pocket and step panels. Without a step panel, it follows the
            // pocket panel and the first base panel.
            InputPanelList.Insert(2, Panel6);
            #endregion
         
            // Must run after all inserts, because it looks the panels up in the list.
            AddPocketChangedEventToPanels();
        }

    }
}
