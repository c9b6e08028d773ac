using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using SELRADOR.MainCtrls;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR;

namespace SELRADOR.SubOpData.StepPanelInputListItem
{
    public class StepChamferPanelInput : SubOpDataBase
    {
        #region Constructor
        public StepChamferPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
        {
            
        }
        #endregion

        #region Properties
        /// <summary>
        /// Chamfering defaults to a taper mill and is classed as a finishing technology.
        /// </summary>
        public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType { get { return AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.TaperMill; } }
        public override SubPanelNCCode.TechnologyType TechNologyType { get { return SubPanelNCCode.TechnologyType.Finish; } }

        public override string SubOperationId { get; set; } = "Chamfering";

        #endregion

        #region Public Methods
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            AddInputControl(new InputDataComboBox(
                "Direction",
                lorleToLang.MillingDirection,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                new ComboListItemBase(lorleToLang.DownMilling, "W1", true, "downmilling", lorleToLang.DownMillingHelpText),
                new ComboListItemBase(lorleToLang.UpMilling, "W2", true, "upmilling", lorleToLang.UpMillingHelpText)));
            AddInputControl(new InputDataTextBox(
                "I", lorleToLang.ChamferAmount,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G427_I", lorleToLang.ChamferAmountHelpText,
                InputDataTextBox.eValueType.DoubleGT0));
            // This control is keyed by the tool Angle address, but GetOperationNCCode writes it as
            // J, and DecodeOperationCode converts J back on read.
            AddInputControl(new InputDataTextBox(
                SubOpDataBase.ToolAddresses.Angle.ToString(),
                lorleToLang.Tool_Angle + " " + MachinePostProc.myG.BracketThis("°"),
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G427_J", lorleToLang.Tool_AngleHelpText,
                InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox(
                "H", lorleToLang.Tool_OutOfDepth,
                InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G438_H", lorleToLang.Tool_OutOfDepthHelpText,
                InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("DepthOfCutRadial",
                lorleToLang.DepthOfCutRadial, 
                InputDataBase.eLinkType.NCNOTDirectAddress ,
                InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G424_I", lorleToLang.DepthOfCutRadialHelpTextCurrentUnit,
                InputDataTextBox.eValueType.DoubleGT0)
            { });
            AddInputControl(new InputDataTextBox("K", lorleToLang.ApproachRadius, 
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G420_K",
                lorleToLang.ApproachGapHelpText +"\r\n" + lorleToLang.DefaultValue+ " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("C", lorleToLang.AmountofClearance, 
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G427_C", 
                lorleToLang.AmountofClearanceHelpText+"\r\n" + lorleToLang.DefaultValue+ " " + 2 + " " + Unit.mm, 
                InputDataTextBox.eValueType.DoubleGT0));
            AddInputControl(new InputDataTextBox("T", lorleToLang.Tool_SmallDiameter,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G427_T", lorleToLang.Tool_SmallDiameterHelpText,
                InputDataTextBox.eValueType.DoubleGE0));
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }
        #endregion
        #region Protected Methods

        public override string GetOperationNCCode()
        {
            string eReturn = "";
            double eDepOfCut = Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Tool.ToString()));
            double eFeedRate = Reader.ToDoubleFromString(GetNCValue(SubOpDataBase.ToolAddresses.Feed.ToString()));
            List<string> eCodes = new List<string>();
            if (GetNCValue("DepthOfCutRadial").ToString() != "")
            {
                double eDepthOfCutRadial = Reader.ToDoubleFromString(GetNCValue("DepthOfCutRadial"));
                eCodes = Reader.CutDepthList(GetNCValue("I"), "0", eDepthOfCutRadial.ToString());
                eCodes.Reverse();
                eCodes.RemoveAt(0);

            }
            eCodes.Add(GetNCValue("I"));
            foreach (string eCode in eCodes)
            {
                eReturn += SELRADOR.MachinePostProc.myG.Step_Chamfer.NewName + " ";
                eReturn += "I" + eCode + " ";
                foreach (InputDataBase iC in WindowInput.Values)
                {
                    // "I" is skipped here because each block already wrote its pass value.
                    if (iC.TagType == InputDataBase.eTagType.Operation && iC.NCValue != "" && iC.LinkType != InputDataBase.eLinkType.NCNOTDirectAddress && iC.Address != "I")
                    {
                        if (iC.Address == SubOpDataBase.ToolAddresses.Angle.ToString())
                        {
                            eReturn += "J" + iC.NCValue + " ";
                        }
                        else
                        {
                            eReturn += iC.NCWord + " ";
                        }
                    }
                }
            }
            return eReturn;
        }

        /// <summary>
        /// Only J addresses are renamed, and in place, so the value returns to the angle control.
        /// No other words are changed, and the base decoder is not called.
        /// </summary>
        public override void DecodeOperationCode(ref List<CNCWord> nCCode)
        {
            for(int i=0; i<nCCode.Count;i++)
            {
                if (nCCode[i].Address == "J")
                    nCCode[i].Address = SubOpDataBase.ToolAddresses.Angle.ToString();
            }
        }
        #endregion
    }
}
