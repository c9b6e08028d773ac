/*
 * Builds a workpiece transfer panel and emits its NC code. The panel has an operation-type combo
 * (Transfer or Pull), safety margin C, capture length I, pull-out distance H, spindle direction
 * and spindle speed. The combo's change handler shows and requires H only for Pull.
 * GetOperationNCCode always emits the grab cycle first, then either the counter-spindle transfer
 * cycle or the pull-out cycle. The parting variant of the end code is a separate public method
 * that the shown code does not call.
 */
using System;
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR.SubOpData.TurnPanelInputListItem
{
    public class WorkpieceTransferPanelInput : SubOpDataBase
    {
        public override string SubOperationId { get; set; } = "WorkpieceTransferInput";

        /// <summary>
        /// Member names serve as control keys, and Transfer and Pull are the NC words of the two
        /// combo items.
        /// </summary>
        private enum EAddresses
        {
            C,
            I,
            J,
            K,
            H,
            OperationType,
            Transfer,
            Pull
        }

        /// <summary>
        /// Set once by the constructor and read only in AddControls, where it hides the
        /// operation-type combo.
        /// </summary>
        private bool isParting;

        public WorkpieceTransferPanelInput(SubPanelCtor iSpCtor, bool iIsParting) : base(iSpCtor, true)
        {
            isParting = iIsParting;
        }

        public override void AddControls(bool iEnabled)
        {
            InputDataComboBox lOperationType = new InputDataComboBox(EAddresses.OperationType.ToString(), lorleToLang.OperationType, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, new ComboListItemBase(lorleToLang.WP_Transfer, EAddresses.Transfer.ToString(), true, "lorleTo_LOGO", lorleToLang.WP_Transfer_HelpText), new ComboListItemBase(lorleToLang.WP_PullOut, EAddresses.Pull.ToString(), true, "lorleTo_LOGO", lorleToLang.WP_PullOut_HelpText));
            this.AddInputControl(lOperationType);
            lOperationType.InputChangeValue += new InputDataComboBox.InputChangeEvent(OperationType_InputChangeValue);

            this.AddInputControl(new InputDataTextBox(EAddresses.C.ToString(), lorleToLang.RadGrooveSafetyMargin, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "lorleTo_LOGO", lorleToLang.RadGrooveSafetyMarginHelpText, InputDataTextBox.eValueType.DoubleGT0));
            this.AddInputControl(new InputDataTextBox(EAddresses.I.ToString(), lorleToLang.WP_CaptureLength, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "lorleTo_LOGO", "", InputDataTextBox.eValueType.DoubleGT0));
            this.AddInputControl(new InputDataTextBox(EAddresses.H.ToString(), lorleToLang.WP_PulloutDistance, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, true, false, false, "lorleTo_LOGO", "", InputDataTextBox.eValueType.DoubleGT0));

            //Tool orgfunkciók
            //Irány
            this.AddInputControl(new InputDataComboBox(ToolAddresses.Rotation.ToString(), lorleToLang.Tool_SpindleDirection, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, new ComboListItemBase("M3", "M3", true, "lorleTo_LOGO", lorleToLang.Tool_SpindleDirectionHelpText), new ComboListItemBase("M4", "M4", true, "lorleTo_LOGO", lorleToLang.Tool_SpindleDirectionHelpText)));

            //Szerszám fordulatszám
            InputDataTextBox ToolSpindle = new InputDataTextBox(ToolAddresses.Spindle.ToString(), lorleToLang.Tool_Spindle, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Tool, false, false, false, false, false, "lorleTo_LOGO", lorleToLang.Tool_SpindleHelpText, InputDataTextBox.eValueType.DoubleGE0);
            this.AddInputControl(ToolSpindle);

            // Assigning -1 and then 0 moves the selection to the first item (Transfer) from a
            // cleared state instead of leaving it unchanged.
            lOperationType.SelectedIndex = -1;
            lOperationType.SelectedIndex = 0;
            // In parting mode the combo is hidden but stays on Transfer, so GetOperationNCCode
            // takes the transfer branch.
            if (isParting) lOperationType.Visible = false;
            base.AddControls(iEnabled);
        }
        /// <summary>
        /// Transfer hides H and drops its required flag; any other word shows H and requires it.
        /// RefreshDrawingInput then redraws with the updated inputs.
        /// </summary>
        private void OperationType_InputChangeValue(object sender, EventArgs e)
        {
            if (GetNCWord(EAddresses.OperationType.ToString()) == EAddresses.Transfer.ToString())
            {
                WindowInput[EAddresses.H.ToString()].Visible = false;
                WindowInput[EAddresses.H.ToString()].Required = false;
            }
            else
            {
                WindowInput[EAddresses.H.ToString()].Visible = true;
                WindowInput[EAddresses.H.ToString()].Required = true;
            }
            RefreshDrawingInput(this.WindowInput);
        }

        /// <summary>
        /// Pull is treated as anything other than Transfer.
        /// </summary>
        public override string GetOperationNCCode()
        {
            string lRetVal = "";
            lRetVal += GetStartCode();
            if (GetNCWord(EAddresses.OperationType.ToString()) == EAddresses.Transfer.ToString())
                lRetVal += GetEndCode();
            else
                lRetVal += GetPullingEndCode();

            return lRetVal;
        }
        public string GetStartCode()
        {
            string lCode = "";
            string rot = GetNCRotation();
            double spdl = Reader.ToDoubleFromString(Reader.CommaToDot(GetNCValue(ToolAddresses.Spindle.ToString())));
            if (rot == "M4") spdl *= -1;

            lCode += myG.TurnWorkpieceGrab.NewName + " " + GetNCWord(EAddresses.I.ToString()) + " " + GetNCWord(EAddresses.C.ToString()) + " B" + spdl + " \r\n";
            return lCode;
        }

        /// <summary>
        /// Emits the counter-spindle transfer cycle with only the C word.
        /// </summary>
        public string GetEndCode()
        {
            string lCode = "";
            lCode += myG.TurnWorkpieceToCounterSpindle.NewName + " " + GetNCWord(EAddresses.C.ToString()) + "\r\n";
            return lCode;
        }
        public string GetPullingEndCode()
        {
            string lCode = "";
            lCode += myG.TurnWorkpiecePullOut.NewName + " " + GetNCWord(EAddresses.C.ToString()) + " " + GetNCWord(EAddresses.I.ToString()) + " " + GetNCWord(EAddresses.H.ToString()) + "\r\n";
            return lCode;
        }
        /// <summary>
        /// Emits the parting-to-counter-spindle cycle with the C word.
        /// </summary>
        public string GetPartingEndCode()
        {
            string lCode = "";
            lCode += myG.TurnPartingToCounterSpindle.NewName + " " + GetNCWord(EAddresses.C.ToString()) + "\r\n";
            return lCode;
        }
    }
}
