using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;


namespace SELRADOR.Operations
{
    /// <summary>
    /// Laser contour operation whose geometry comes from a drawing file through the contour panel
    /// added in SetPanels.
    /// </summary>
    internal class DXFLaserOperation : ContourOperationBase
    {
        public override string InternalID { get { return "DXFLASEROPERATION"; } }
        public override string DefaultUserName { get { return lorleToLang.Laser_Operation; } }


        /// <summary>
        /// Class constructor. All the panels must be declared here.
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public DXFLaserOperation(OperationsCtor iOpData) : base(iOpData)
        {
            this.MyIcon = "Laser_DXF_inverz_enhanced";
        }

        /// <summary>
        /// Add panels to panel list and set the general panel data (title & help message).
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public override void SetPanels(OperationsCtor iOpData)
        {
            // The base panels are added first, so the Insert at index 0 below puts the drawing
            // contour panel ahead of all of them.
            base.SetPanels(iOpData);
            DXFContourPanelInput oItem = new DXFContourPanelInput(new SubPanelCtor(SubOpData.DXFPanelInputListItem.DXFPanelInput.dxfHelpIMG, lorleToLang.Laser_Operation, lorleToLang.Laser_Operation, true, true, iOpData), -1, false, false);
            oItem.MyIcon = "geometry";
            InputPanelList.Insert(0, oItem);
        }
    }
}
