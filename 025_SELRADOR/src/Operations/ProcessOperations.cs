using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;

namespace SELRADOR.Operations
{
    /// <summary>
    /// Single-panel operation: the parting panel alone produces the code through the base
    /// panel-by-panel generation.
    /// </summary>
    internal class PartingOperation : OperationBase
    {
        public override string InternalID { get { return "PARTING"; } }
        public override string DefaultUserName { get { return lorleToLang.PartingOff; } }


        /// <summary>
        /// Specifies whether the parting operation has retraction.
        /// </summary>
        public virtual bool Retract { get { return true; } }

        
        /// <summary>
        /// Class constructor. All the panels must be declared here.
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public PartingOperation(OperationsCtor iOpData) : base(iOpData)
        {
            this.MyIcon = "Parting_inverz";
        }


        /// <summary>
        /// Add panels to panel list and set the general panel data (title & help message).
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public override void SetPanels(OperationsCtor iOpData)
        {
            // Retract is virtual and is handed to the panel here, so a subclass changes the
            // retraction setting by overriding the property.
            PartingPanelInput oItem = new PartingPanelInput(new SubPanelCtor("lorleTo_LOGO", lorleToLang.PartingOff, lorleToLang.PartingOff, false, true, iOpData), Retract);
            oItem.MyIcon = "Parting_inverz";
            AddInputPanel(oItem);
        }


        /// <summary>
        /// Generate the NC code of the operation.
        /// </summary>
        public override string GenerateNCCode(GenerateNCData genData)
        {
            return GenerateNCCodePanelByPanelOpType(genData);
        }
    }

    /// <summary>
    /// Parting with opposit transfering carrier retraction operation.
    /// </summary>
    internal class PartingTransferOperation : PartingOperation
    {
        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>       NEW OPERATION TYPE       <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
        //          E X P L A N A T I O N
        // Internal identifier of the operation.
        public override string InternalID { get { return "PARTINGTRANSFER"; } }
        // Name of the operation that should be shown to the user.
        public override string DefaultUserName { get { return lorleToLang.PartingAndTransfer; } }
        // Specifies whether the parting operation has retraction.
        public override bool Retract { get { return false; } }
        #endregion <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<



        /// <summary>
        /// Class constructor. All the panels must be declared here.
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public PartingTransferOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "parting_transfer_inverz";
        }


        /// <summary>
        /// Add panels to panel list and set the general panel data (title & help message).
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public override void SetPanels(OperationsCtor iOpData)
        {
            // Panel order is fixed: parting at index 0, workpiece transfer at index 1.
            // GenerateNCCode reads the panels by these indices, so inserting or reordering panels
            // here breaks it.
            PartingPanelInput oItem = new PartingPanelInput(new SubPanelCtor("lorleTo_LOGO", lorleToLang.PartingOff, lorleToLang.PartingOff, false, true, iOpData), Retract);
            oItem.MyIcon = "Parting_inverz";
            AddInputPanel(oItem);

            // Passes true, where the standalone WorkpieceTransferOperation passes false for the
            // same argument.
            SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput oTransferItem = new SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput(new SubPanelCtor("lorleTo_LOGO", lorleToLang.WP_WorkpieceTransfer, lorleToLang.WP_WorkpieceTransfer, false, true, iOpData), true);
            oTransferItem.MyIcon = "transfer_inverz";
            AddInputPanel(oTransferItem);
        }

        /// <summary>
        /// Generate the NC code of the operation.
        /// </summary>
        public override string GenerateNCCode(GenerateNCData genData)
        {
            GenerateNCCodePanelByPanelOpType(genData);
            string noStartInfo = "";
            string startInfo = "";
            string endInfo = "";
            // The list must hold at least two panels or the indexer throws; a panel of another
            // type at either index only leaves its part of the output empty.
            if (InputPanelList[1] is SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput)
            {
                startInfo += (InputPanelList[1] as SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput).GetStartCode();
                endInfo += (InputPanelList[1] as SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput).GetPartingEndCode();
            }
            string genCode = "";
            if (InputPanelList[0] is PartingPanelInput)
            {
                genCode += (InputPanelList[0] as PartingPanelInput).GetToolNCCode(genData);
                genCode += (InputPanelList[0] as PartingPanelInput).GetOperationNCCode();
            }
            // Output order: transfer start code, then tool and parting code, then the transfer end
            // code for parting.
            return noStartInfo + startInfo + genCode + endInfo;
        }
    }

    /// <summary>
    /// Holds one transfer panel only; code generation is left to the base panel-by-panel routine.
    /// </summary>
    internal class WorkpieceTransferOperation : OperationBase
    {
        public override string InternalID { get { return "WorkpieceTransfer"; } }
        public override string DefaultUserName { get { return lorleToLang.WP_WorkpieceTransfer; } }


        /// <summary>
        /// Class constructor. All the panels must be declared here.
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public WorkpieceTransferOperation(OperationsCtor iOpData)
            : base(iOpData)
        {
            MyIcon = "transfer_inverz";
        }


        /// <summary>
        /// Add panels to panel list and set the general panel data (title & help message).
        /// </summary>
        /// <param name="iOpData">Operation constructor</param>
        public override void SetPanels(OperationsCtor iOpData)
        {
            SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput oItem = new SubOpData.TurnPanelInputListItem.WorkpieceTransferPanelInput(new SubPanelCtor("lorleTo_LOGO", lorleToLang.WP_WorkpieceTransfer, lorleToLang.WP_WorkpieceTransfer, false, true, iOpData), false);
            oItem.MyIcon = "transfer_inverz";
            AddInputPanel(oItem);
        }


        /// <summary>
        /// Generate the NC code of the operation.
        /// </summary>
        public override string GenerateNCCode(GenerateNCData genData)
        {
            return GenerateNCCodePanelByPanelOpType(genData);
        }
    }
}
