using System;
using System.Collections.Generic;
using SELRADOR.InputData;

namespace SELRADOR.SubOpData.DrillPanelInputListItem
{
  /// <summary>
  /// Boring sub-operation panel of the hole step (after the drill, finishing and thread milling
  /// panels). Built like DrillingDrillPanelInput: tool inputs, a cycle combo and the cycle
  /// words, written as one canned-cycle line that G80 closes. The two cycles are the ones the
  /// drilling step names for boring: G86 (spindle stops at the bottom, rapid out) and G76 (fine
  /// boring: the spindle orients at the bottom, shifts off the wall by Q, then rapids out).
  /// </summary>
  internal class DrillingBoringPanelInput : SubOpDataBase
  {
    public override string SubOperationId { get; set; } = "Boring";

    public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType => AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.EndMill;

    public DrillingBoringPanelInput(SubPanelCtor spCtor) : base(spCtor, false)
    {
    }

    /// <summary>
    /// G86 needs R and Z; G76 needs R, Z and the shift Q.
    /// </summary>
    protected override void AddValidationInputs()
    {
      string errMsg = "";
      typeInput.Address = "Type";
      errMsg += typeInput.AddInputStruct("G86", new List<string> { "R", "Z" });
      errMsg += typeInput.AddInputStruct("G76", new List<string> { "R", "Z", "Q" });
      SendErrMsg(errMsg);
    }

    public override void AddControls(bool iEnabled)
    {
      AddToolInputControls();

      InputDataComboBox idcb_type = new InputDataComboBox("Type",
                                                          lorleToLang.Drill_Type,
                                                          InputDataBase.eLinkType.FuncGcode,
                                                          InputDataBase.eTagType.Operation,
                                                          new ComboListItemBase[] {
                                                            new ComboListItemBase(lorleToLang.Boring + " (G86)", "G86", true,
                                                                                  "Boring_ExtractionAuto", lorleToLang.Boring),
                                                            new ComboListItemBase(lorleToLang.Boring + " (G76)", "G76", true,
                                                                                  "Boring_ExtractionAuto", lorleToLang.Boring)});
      idcb_type.InputChangeValue += TypeCombo_InputChangeValue;
      AddInputControl(idcb_type);

      AddInputControl(new InputDataTextBox("R", lorleToLang.Geometry_StartPoint,
                                           InputDataBase.eLinkType.NCDirectAddress,
                                           InputDataBase.eTagType.Operation,
                                           false, false, true, false, false,
                                           "G81angPointR", lorleToLang.RapidHelpText,
                                           InputDataTextBox.eValueType.DoubleAny));
      AddInputControl(new InputDataTextBox("Z", lorleToLang.EndPoint,
                                           InputDataBase.eLinkType.NCDirectAddress,
                                           InputDataBase.eTagType.Operation,
                                           false, false, true, false, false,
                                           "G81angPointZ", lorleToLang.BottomPointHelpText,
                                           InputDataTextBox.eValueType.DoubleAny));
      // The shift away from the wall before the retract (G76 only).
      AddInputControl(new InputDataTextBox("Q", lorleToLang.Retract,
                                           InputDataBase.eLinkType.NCDirectAddress,
                                           InputDataBase.eTagType.Operation,
                                           false, false, true, false, false,
                                           "Boring_ExtractionAuto", lorleToLang.RetractHelpText,
                                           InputDataTextBox.eValueType.DoubleGT0));
      AddInputControl(new InputDataTextBox("P", lorleToLang.Dwell,
                                           InputDataBase.eLinkType.NCDirectAddress,
                                           InputDataBase.eTagType.Operation,
                                           false, false, false, false, false,
                                           "G82angP", lorleToLang.DwellHelpText,
                                           InputDataTextBox.eValueType.DoubleGT0));

      idcb_type.SelectedIndex = -1;
      idcb_type.SelectedIndex = 0;
      SetControlsEnable(iEnabled);
      base.AddControls(iEnabled);
    }

    private void TypeCombo_InputChangeValue(object sender, EventArgs e)
    {
      if (((InputDataComboBox)sender).SelectedItem != null)
        WindowInput["Q"].Visible = (((InputDataComboBox)sender).SelectedIndex == 1);
      RefreshDrawingInput(WindowInput);
    }

    public override string GetFuncGCode()
    {
      return GetNCWord("Type");
    }

    /// <summary>
    /// G76 is the cycle that the hole step lets run with M4: with a tool rotation other than M3
    /// every position line then gets M4 (DrillingOperation.GetG76BoringAndM4Val).
    /// </summary>
    public bool G76WithM4()
    {
      return GetFuncGCode() == "G76";
    }

    public override string GetOperationNCCode()
    {
      string res = GetFuncGCode();
      res += " " + GetNCWord("R");
      res += " " + WorkingAxis + GetNCValue("Z");
      if (GetFuncGCode() == "G76" && GetNCWord("Q") != "")
        res += " " + GetNCWord("Q");
      if (GetNCWord("P") != "")
        res += " " + GetNCWord("P");
      return res;
    }

    public override string SubOpStartTags()
    {
      return "";
    }

    /// <summary>
    /// G80 closes the canned cycle.
    /// </summary>
    public override string SubOpEndTags()
    {
      return "G80";
    }
  }
}
