/*
 * Defines three helical pocket sub-operation panels for bottom finishing, side finishing and
 * roughing, all derived from SubOpDataBase. Each AddControls adds the tool inputs first, then its
 * own combo boxes and text boxes keyed by NC address letters, then applies the enabled state and
 * calls the base AddControls. GetOperationNCCode then builds the operation text:
 * myG.Pocket_Helical.NewName, a space, and the base output, followed by the addresses that panel
 * either defaults through GenerateDefaultValue or writes as fixed words. The panels differ mainly
 * in which addresses the user can edit and which are hard-coded, Q above all: bottom finishing
 * writes Q1, side finishing Q2, and roughing offers Q0 or Q3 in a combo.
 */
using System.Windows.Forms;
using static AlnoTo.Direct.Channel.ToolSolid;
using static SELRADOR.MainCtrls.SubPanelNCCode;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using System.ComponentModel;

namespace SELRADOR.SubOpData.HelicalPanelInputListItem
{
    /// <summary>
    /// 底部螺旋精加工
    /// </summary>
    public class HelicalBottomPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Each class in this file sets a different identifier string (HelicalBottomFinishing,
        /// HelicalSideFinishing, HelicalRoughing). The property has a setter, so the initializer is
        /// only the starting value.
        /// </summary>
        public override string SubOperationId { get; set; } = "HelicalBottomFinishing";
        /// <summary>
        /// Every panel in this file passes false as the second base-constructor argument, together
        /// with the SubPanelCtor it receives.
        /// </summary>
        public HelicalBottomPanelInput(SubPanelCtor iSpCtor) : 
            base(iSpCtor, false) { }

        /// <summary>
        /// All three helical panels in this file default to an end mill.
        /// </summary>
        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.EndMill; }
        }

        /// <summary>
        /// Marks bottom finishing as a finish operation. The roughing class below does not override
        /// this property and keeps the base class value.
        /// </summary>
        public override TechnologyType TechNologyType
        {
            get { return TechnologyType.Finish; }
        }

        /// <summary>
        /// Builds this panel's inputs: the tool controls, the direction combo, then J, C, S, K, M
        /// and T in that order. J, C and S pass true as the third boolean flag, while K, M and T
        /// pass false.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            // Tool controls are registered before any operation-specific input, so they come first
            // in the registration order.
            AddToolInputControls();
            // Direction selector keyed Direction. The down milling item carries the string W2 and
            // up milling carries W1, and the side and roughing panels in this file repeat the same
            // pairing.
            InputDataComboBox DirectionCombo = new InputDataComboBox("Direction", lorleToLang.MillingDirection,
                 InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                 new[] {
                         new ComboListItemBase(lorleToLang.DownMilling, "W2", true,
                         "downmilling", lorleToLang.DownMillingHelpText),
                         new ComboListItemBase(lorleToLang.UpMilling, "W1", true,
                         "upmilling", lorleToLang.UpMillingHelpText)
                 });
            AddInputControl(DirectionCombo);

            // J is the first cut as a percent of tool diameter. Its value type is DoubleGT0 and
            // its maximum type is DoubleLT100, and the help text quotes a 99 percent maximum. It
            // shares the First_cut_radius key with the roughing panel.
            AddInputControl(new InputDataTextBox("J", lorleToLang.FirstCut + " " + myG.BracketThis("%"),
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "First_cut_radius", lorleToLang.FirstCutHelptext + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));

            // 横切深度
            AddInputControl(new InputDataTextBox("C", lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"),
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G436_C", lorleToLang.DepthOfCutRadialHelpText + "\r\n" + 
                lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));
            // 每次下刀深度
            AddInputControl(new InputDataTextBox("S", lorleToLang.HelicalCuttingDepth,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G436_S",
                lorleToLang.HelicalCuttingDepthHelpText,
                InputDataTextBox.eValueType.DoubleGT0));
            // K uses the Helical_K key in all three panels of this file. Its help text quotes a 1
            // mm default, but GetOperationNCCode applies a fallback only to T, not to K.
            AddInputControl(new InputDataTextBox("K",
                lorleToLang.AbandonRadius, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, false, false, false,
                false, false, "Helical_K",
                lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            // M is the clearance amount, and its help text quotes a 2 mm default. The key here is
            // G436_M, while the side panel uses G437_M and roughing uses G435_M.
            AddInputControl(new InputDataTextBox("M", lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G436_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            // 侧面精加工余量
            AddInputControl(new InputDataTextBox("T", lorleToLang.Side_Allowance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G436_T",
                lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));

            // The enabled state is applied to the controls just registered, and only then does the
            // base AddControls run.
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Bottom finishing never exposes Q. It always writes Q1, while roughing lets the user pick
        /// Q0 or Q3 through its combo.
        /// </summary>
        public override string GetOperationNCCode()
        {
            // Concatenates the Pocket_Helical name, a space, the base output, then T through
            // GenerateDefaultValue with "0" as the fallback, and finally the fixed word Q1. No
            // space is inserted between the base output and the T part.
            return myG.Pocket_Helical.NewName + " " + base.GetOperationNCCode()
                + GenerateDefaultValue("T", "0") + " Q1";
        }
    }

    /// <summary>
    /// 侧面螺旋精加工
    /// </summary>
    public class HelicalSidePanelInput : SubOpDataBase
    {
        /// <summary>
        /// Side finishing identifier. This panel offers no J, C or T input.
        /// </summary>
        public override string SubOperationId { get; set; } = "HelicalSideFinishing";
         public HelicalSidePanelInput(SubPanelCtor iSpCtor) :
            base(iSpCtor, false) { }

        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.EndMill; }
        }

        /// <summary>
        /// Side finishing is also reported as TechnologyType.Finish, like bottom finishing.
        /// </summary>
        public override TechnologyType TechNologyType
        {
            get { return TechnologyType.Finish; }
        }

        /// <summary>
        /// Registers the tool controls, the direction combo, then S, K, M and H. H is the only
        /// allowance offered; the side allowance T and first cut J are written as zero by
        /// GetOperationNCCode instead.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
            InputDataComboBox DirectionCombo = new InputDataComboBox("Direction", lorleToLang.MillingDirection,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                new[] {
                         new ComboListItemBase(lorleToLang.DownMilling, "W2", true,
                         "downmilling", lorleToLang.DownMillingHelpText),
                         new ComboListItemBase(lorleToLang.UpMilling, "W1", true,
                         "upmilling", lorleToLang.UpMillingHelpText)
                });
            AddInputControl(DirectionCombo);

            // S here shares the G435_S key with the roughing panel's S input, not the G436_S key
            // of bottom finishing.
            InputDataTextBox HelicalCuttingDepthControl = new InputDataTextBox("S", lorleToLang.HelicalCuttingDepth,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G435_S", lorleToLang.HelicalCuttingDepthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            AddInputControl(HelicalCuttingDepthControl);

            // K again uses Helical_K with a quoted 1 mm default and no fallback in
            // GetOperationNCCode.
            AddInputControl(new InputDataTextBox("K",
                lorleToLang.AbandonRadius, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, false, false, false,
                false, false, "Helical_K",
                lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            // M uses key G437_M, which differs from both the bottom (G436_M) and roughing (G435_M)
            // panels.
            AddInputControl(new InputDataTextBox("M", lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G437_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            // 底面精加工余量
            AddInputControl(new InputDataTextBox("H", lorleToLang.BottomFinishName,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G435_H",
                lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));

            // The enable state is set before the base AddControls call, in the same order as the
            // other panels.
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Side finishing pins Q to Q2 and writes T0 and J0, the addresses the bottom panel labels
        /// side allowance and first cut, because this panel has no inputs for them.
        /// </summary>
        public override string GetOperationNCCode()
        {
            // Output order: Pocket_Helical name, space, base output, space, H through
            // GenerateDefaultValue with "0" as fallback, then the literal " Q2 T0 J0".
            return myG.Pocket_Helical.NewName + " " + base.GetOperationNCCode() + " " 
                + GenerateDefaultValue("H", "0") + " Q2 T0 J0" ;
        }
    }

    /// <summary>
    /// 螺旋粗加工
    /// </summary>
    public class HelicalRoughingPanelInput : SubOpDataBase
    {
        /// <summary>
        /// Roughing identifier. TechNologyType is not overridden in this class, so the base class
        /// supplies it.
        /// </summary>
        public override string SubOperationId { get; set; } = "HelicalRoughing";
        public HelicalRoughingPanelInput(SubPanelCtor iSpCtor) :
           base(iSpCtor, false) { }

        /// <summary>
        /// Roughing also defaults to an end mill.
        /// </summary>
        public override eToolSolidType DefaultToolType
        {
            get { return eToolSolidType.EndMill; }
        }

        /// <summary>
        /// Roughing exposes the largest input set in this file: the strategy combo Q, direction, J,
        /// C, S, K, M, and both allowances H and T.
        /// </summary>
        public override void AddControls(bool iEnabled)
        {
            AddToolInputControls();
           // 加工策略
            InputDataComboBox StrategyCombo = new InputDataComboBox("Q", lorleToLang.Strategy,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                new[]{
                         new ComboListItemBase(lorleToLang.Helical, "Q0", true,
                         "HelicalStrategy", lorleToLang.MillingHelicalHelptext),
                          new ComboListItemBase(lorleToLang.Depth, "Q3", true,
                         "HelicalFullDepthStrategy", lorleToLang.DepthHelpText),
                    });
            // The strategy combo is keyed Q. The Helical item carries Q0 and the Depth item
            // carries Q3, so on this panel Q is user-chosen, whereas both finishing panels write
            // Q1 or Q2 themselves.
            AddInputControl(StrategyCombo);

            // Same direction pairing as the finishing panels: down milling W2, up milling W1.
            InputDataComboBox DirectionCombo = new InputDataComboBox("Direction", lorleToLang.MillingDirection,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                new[] {
                         new ComboListItemBase(lorleToLang.DownMilling, "W2", true,
                         "downmilling", lorleToLang.DownMillingHelpText),
                         new ComboListItemBase(lorleToLang.UpMilling, "W1", true,
                         "upmilling", lorleToLang.UpMillingHelpText)
                });
            AddInputControl(DirectionCombo);

            // J and C are percentages of tool diameter, with the DoubleLT100 maximum type and a 99
            // percent cap quoted in the help text. C uses key G435_C here, against G436_C in
            // bottom finishing.
            AddInputControl(new InputDataTextBox("J", lorleToLang.FirstCut + " " + myG.BracketThis("%"), 
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "First_cut_radius", lorleToLang.FirstCutHelptext + "\r\n" + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));

            // 横切深度
            AddInputControl(new InputDataTextBox("C", lorleToLang.DepthOfCutRadial + " " + myG.BracketThis("%"),
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, true, false, false, "G435_C", lorleToLang.DepthOfCutRadialHelpText + "\r\n" 
                + lorleToLang.MaxValueOfToolDiameter + " " + 99 + " " + percent,
                InputDataTextBox.eValueType.DoubleGT0, InputDataTextBox.eMaxValueType.DoubleLT100));

            // 每次下刀深度
            InputDataTextBox HelicalCuttingDepthControl = new InputDataTextBox("S",
                lorleToLang.HelicalCuttingDepth, InputDataBase.eLinkType.NCDirectAddress,
                InputDataBase.eTagType.Operation, false, false, true, false,
                false, "G435_S", lorleToLang.HelicalCuttingDepthHelpText,
                InputDataTextBox.eValueType.DoubleGT0);
            // S is registered with key G435_S, the same key the side finishing panel uses.
            AddInputControl(HelicalCuttingDepthControl);

            // K and M carry defaults only in their help texts (1 mm and 2 mm). GetOperationNCCode
            // provides fallbacks only for H and T.
            AddInputControl(new InputDataTextBox("K", lorleToLang.AbandonRadius,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "Helical_K",
                lorleToLang.AbandonRadiusHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 1 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            // M uses key G435_M here.
            AddInputControl(new InputDataTextBox("M", lorleToLang.AmountofClearance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G435_M",
                lorleToLang.AmountofClearanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 2 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGT0));
            // 底面精加工余量
            AddInputControl(new InputDataTextBox("H", lorleToLang.BottomFinishName,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G435_H",
                lorleToLang.BottomAllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));
            // 侧面精加工余量
            AddInputControl(new InputDataTextBox("T", lorleToLang.Side_Allowance,
                InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation,
                false, false, false, false, false, "G435_T",
                lorleToLang.Side_AllowanceHelpText + "\r\n" + lorleToLang.DefaultValue + " " + 0 + " " + Unit.mm,
                InputDataTextBox.eValueType.DoubleGE0));

            // The enable state is applied before the base AddControls, as in the finishing panels.
            SetControlsEnable(iEnabled);
            base.AddControls(iEnabled);
        }

        /// <summary>
        /// Unlike both finishing panels, roughing appends no fixed Q word; the only Q source on
        /// this panel is the strategy combo.
        /// </summary>
        public override string GetOperationNCCode()
        {
            // Concatenates the Pocket_Helical name, a space, the base output, then H and T, each
            // through GenerateDefaultValue with "0" as the fallback, in that order.
            return myG.Pocket_Helical.NewName + " " + base.GetOperationNCCode()
                + GenerateDefaultValue("H", "0") + GenerateDefaultValue("T", "0");
        }
    }
}
