/*
 * Builds the input panel for a drilling sub-operation and turns its entries into one NC cycle
 * line. AddValidationInputs and AddValidationInputsTwoFactor record which addresses belong to each
 * cycle type. AddControls creates the controls keyed by address in WindowInput and hooks change
 * handlers that show or hide fields as the Type, O and driven-tool combos change. GetFuncGCode,
 * GetOperationNCCode and SubOpEndTags then read the current NC words back from WindowInput.
 * AddControls must therefore run before the handlers or the NC methods, and the "O", "U", "V" and
 * "A" keys exist only when OptimizedDrill is set.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELRADOR.InputData;
using SELRADOR.Operations;
#endregion
#pragma warning disable 1570, 1591
namespace SELRADOR.SubOpData.DrillPanelInputListItem
{
  internal class DrillingDrillPanelInput : SubOpDataBase
  {
    /// <summary>
    /// Set once by the constructor. When true, the driven-tool combo stays visible and its value
    /// switches CutDir; when false, that combo is forced to Yes and hidden.
    /// </summary>
    private bool IsCenterdrilling; 
    
    #region Constructors
    /// <summary>
    /// Fixed identifier for this sub-operation; the property setter is still open to callers.
    /// </summary>
    public override string SubOperationId { get; set; } = "Drilling";

    public override AlnoTo.Direct.Channel.ToolSolid.eToolSolidType DefaultToolType => AlnoTo.Direct.Channel.ToolSolid.eToolSolidType.Drill;  

    public DrillingDrillPanelInput(SubPanelCtor spCtror, bool iIsCenterdrilling) : base(spCtror, false)
    {
      IsCenterdrilling = iIsCenterdrilling;
    }
    #endregion

    #region Validations
    protected override void AddValidationInputs()
    {
      string errMsg = "";

      typeInput.Address = "Type";
      List<string> LG81 = new List<string> { "R", "Z", "P", "O" };
      errMsg += typeInput.AddInputStruct("G81", LG81);
      List<string> LG83 = new List<string> { "R", "Z", "Q", "E", "O" };
      errMsg += typeInput.AddInputStruct("G83", LG83);
      List<string> LG73 = new List<string> { "R", "Z", "Q", "E", "O" };
      errMsg += typeInput.AddInputStruct("G73", LG73);
      List<string> LG85 = new List<string> { "R", "Z", "I" };
      errMsg += typeInput.AddInputStruct("G85", LG85);
      SendErrMsg(errMsg);
    }

    /// <summary>
    /// Builds the second level on top of the Type lists: when O is "0" no extra address is listed,
    /// and when it is "1" U, V, the tool angle address and A are listed. G85 has no O entry, which
    /// matches the panel hiding O for reaming and GetOperationNCCode ignoring O for G85.
    /// </summary>
    protected override void AddValidationInputsTwoFactor()
    {
      string errMsg = "";

      // A new instance is created on each call, so calling this again replaces the earlier lists
      // rather than adding to them.
      typeInputTwoFactor = new InputStructTwoFactor();

      typeInputTwoFactor.Address = "Type";
      List<string> ODF = new List<string>();
      List<string> ODT = new List<string> { "U", "V", ToolAddresses.Angle.ToString(), "A" };

      // One shared O structure is placed in the G81, G83 and G73 lists, so a change to it affects
      // all three cycles.
      InputStruct typeInputStructWithADrill = new InputStruct {Address = "O"};
      errMsg += typeInputStructWithADrill.AddInputStruct("0", ODF);
      errMsg += typeInputStructWithADrill.AddInputStruct("1", ODT);

      InputStruct R = new InputStruct("R");
      InputStruct Z = new InputStruct("Z");
      InputStruct P = new InputStruct("P");
      InputStruct Q = new InputStruct("Q");
      InputStruct E = new InputStruct("E");
      InputStruct I = new InputStruct("I");

      List<InputStruct> LTG81 = new List<InputStruct> { R, Z, P, typeInputStructWithADrill };
      List<InputStruct> LTG83 = new List<InputStruct> { R, Z, Q, E, typeInputStructWithADrill };
      List<InputStruct> LTG73 = new List<InputStruct> { R, Z, Q, E, typeInputStructWithADrill };
      List<InputStruct> LTG85 = new List<InputStruct> { R, Z, I };

      errMsg += typeInputTwoFactor.AddInputStruct("G81", LTG81);
      errMsg += typeInputTwoFactor.AddInputStruct("G83", LTG83);
      errMsg += typeInputTwoFactor.AddInputStruct("G73", LTG73);
      errMsg += typeInputTwoFactor.AddInputStruct("G85", LTG85);
      SendErrMsg(errMsg);
    }
    #endregion

    #region Controls
    public override void AddControls(bool iEnabled)
    {
      AddToolInputControls();
      // The driven-tool combo is added only on a turn control, outside turning cycles and outside
      // assisted manufacturing. Code that later reads this key (GetOperationNCCode through
      // IsMillTurnMode) depends on it having been added.
      if (MachinePostProc.MachineData.GetControlisTurn() && !TurningCycle && !MachinePostProc.myParams.AssistedManufacturing)
      {
        InputDataComboBox idcb_driven_drill = new InputDataComboBox(ToolAddresses.isDriven.ToString(),
                                                          lorleToLang.Tool_Driven,
                                                          InputDataBase.eLinkType.NCDirectAddress,
                                                          InputDataBase.eTagType.Tool,
                                                          new ComboListItemBase[]
                                                            {
                                                              new ComboListItemBase(
                                                                lorleToLang.No,
                                                                "0",
                                                                true,
                                                                "lorleTo_LOGO", lorleToLang.Tool_Driven),
                                                              new ComboListItemBase(
                                                                lorleToLang.Yes,
                                                                "1",
                                                                true,
                                                                "lorleTo_LOGO", lorleToLang.Tool_Driven)
                                                            });
        AddInputControl(idcb_driven_drill);
        // The handler is attached before SelectedIndex is set below. In that non-center-drilling
        // case the handler does nothing, because IsCenterdrilling is false.
        idcb_driven_drill.InputChangeValue += DrivenCombo_SelectedItemChanged;
        // For plain drilling the tool is always treated as driven: Yes is selected and the user
        // cannot see or change it.
        if (!IsCenterdrilling)
        {
          idcb_driven_drill.SelectedIndex = 1;
          idcb_driven_drill.Visible = false;
        }
      }

      // The item order fixes the indexes that TypeCombo_InputChangeValue switches on: 0 is G81, 1
      // is G83, 2 is G73 and 3 is G85.
      ComboListItemBase[] lst = {
                                  new ComboListItemBase(
                                    lorleToLang.Drill_WithRapidTraverseRate,
                                    "G81",
                                    true,
                                    "G81M",
                                    lorleToLang.Drill_WithRapidTraverseRateHelpText),
                                  new ComboListItemBase(
                                    lorleToLang.Drill_PeckDrilling,
                                    "G83",
                                    true,
                                    "G83ang",
                                    lorleToLang.Drill_Drill_PeckDrillingHelpText),
                                  new ComboListItemBase(
                                    lorleToLang.Drill_HighSpeedPeckDrilling,
                                    "G73",
                                    true,
                                    "wizG73angs",
                                    lorleToLang.Drill_HighSpeedPeckDrillingHelpText),
                                  new ComboListItemBase(
                                    lorleToLang.Drill_Reaming,
                                    "G85", 
                                    true,
                                    "G85M",
                                    lorleToLang.Drill_ReamingHelpText)
                                };
      // Assisted manufacturing offers only G81 and G83. Indexes 2 and 3 in the Type handler cannot
      // occur in that mode.
      ComboListItemBase[] lstAssistencia = {
                                  new ComboListItemBase(
                                    lorleToLang.Drill_WithRapidTraverseRate,
                                    "G81",
                                    true,
                                    "G81M",
                                    lorleToLang.Drill_WithRapidTraverseRateHelpText),
                                  new ComboListItemBase(
                                    lorleToLang.Drill_PeckDrilling,
                                    "G83",
                                    true,
                                    "G83ang",
                                    lorleToLang.Drill_Drill_PeckDrillingHelpText)};

      InputDataComboBox idcb_type = new InputDataComboBox("Type",
                                                          lorleToLang.Drill_Type,
                                                          InputDataBase.eLinkType.FuncGcode,
                                                          InputDataBase.eTagType.Operation,
                                                          MachinePostProc.myParams.AssistedManufacturing ? lstAssistencia : lst);
      idcb_type.InputChangeValue += TypeCombo_InputChangeValue;
      // The O handler is also attached to Type so that picking G85 hides the U, V, A and angle
      // fields even while O stays at "1". This handler is attached only when the O group exists,
      // so its key lookups are valid.
      if (MachinePostProc.myParams.OptimizedDrill)
      {
        idcb_type.InputChangeValue += OptCombo_SelectedItemChanged;
      }
      AddInputControl(idcb_type);

      InputDataTextBox idtb_r =
        new InputDataTextBox("R",
                             lorleToLang.Geometry_StartPoint,
                             InputDataBase.eLinkType.NCDirectAddress,
                             InputDataBase.eTagType.Operation,
                             false,
                             false,
                             true,
                             false,
                             false,
                             "G81angPointR",
                             lorleToLang.RapidHelpText,
                             InputDataTextBox.eValueType.DoubleAny);

      AddInputControl(idtb_r);
      InputDataTextBox idtb_z =
        new InputDataTextBox("Z",
                             lorleToLang.EndPoint,
                             InputDataBase.eLinkType.NCDirectAddress,
                             InputDataBase.eTagType.Operation,
                             false,
                             false,
                             true,
                             false,
                             false,
                             "G81angPointZ",
                             lorleToLang.BottomPointHelpText,
                             InputDataTextBox.eValueType.DoubleAny);
      AddInputControl(idtb_z);

      InputDataTextBox idtb_q =
        new InputDataTextBox("Q",
                             lorleToLang.DepthOfCut,
                             InputDataBase.eLinkType.NCDirectAddress,
                             InputDataBase.eTagType.Operation,
                             false,
                             false,
                             true,
                             false,
                             false,
                             "G83angPointQ",
                             lorleToLang.DepthOfCutHelpText + "\r\n" + lorleToLang.IncrementalPositive,
                             InputDataTextBox.eValueType.DoubleGT0);
      AddInputControl(idtb_q);

      InputDataTextBox idtb_e =
        new InputDataTextBox("E",
                             lorleToLang.Drill_ApproachDistance,
                             InputDataBase.eLinkType.NCDirectAddress,
                             InputDataBase.eTagType.Operation,
                             false,
                             false,
                             true,
                             false,
                             false,
                             "G83angPointE",
                             lorleToLang.Drill_ApproachDistanceHelpText + "\r\n" + lorleToLang.IncrementalPositive,
                             InputDataTextBox.eValueType.DoubleGT0);
      AddInputControl(idtb_e);

      InputDataTextBox idtb_p =
        new InputDataTextBox("P",
                             lorleToLang.Dwell,
                             InputDataBase.eLinkType.NCDirectAddress,
                             InputDataBase.eTagType.Operation,
                             false,
                             false,
                             false,
                             false,
                             false,
                             "G82angP",
                             lorleToLang.DwellHelpText,
                             InputDataTextBox.eValueType.DoubleGT0);
      AddInputControl(idtb_p);

      // In assisted manufacturing P is hidden here for good. The Type handler leaves P alone in
      // that mode.
      if (MachinePostProc.myParams.AssistedManufacturing)
      {
        idtb_p.Visible = false;
      }

      if (!MachinePostProc.myParams.AssistedManufacturing)
      {
        InputDataTextBox idtb_i =
          new InputDataTextBox("I",
                               lorleToLang.ExtractionOverride,
                               InputDataBase.eLinkType.NCDirectAddress,
                               InputDataBase.eTagType.Operation,
                               false,
                               false,
                               false,
                               false,
                               false,
                               "lorleTo_LOGO",
                               lorleToLang.ExtractionOverrideHelpText,
                               InputDataTextBox.eValueType.DoubleGT0);
        AddInputControl(idtb_i);
      }

      // Stays null unless OptimizedDrill is set. The same flag guards its later use at the end of
      // this method.
      InputDataComboBox idcb_o = null;
      if (MachinePostProc.myParams.OptimizedDrill)
      {
        idcb_o = new InputDataComboBox("O",
                                   lorleToLang.OptimizedDrill,
                                   InputDataBase.eLinkType.FuncGcode,
                                   InputDataBase.eTagType.Operation,
                                   new ComboListItemBase[]
                                   {
                                     new ComboListItemBase(
                                       lorleToLang.No,
                                       "0",
                                       true,
                                       "lorleTo_LOGO", lorleToLang.OptimizedDrillHelpText),
                                     new ComboListItemBase(
                                       lorleToLang.Yes,
                                       "1",
                                       true,
                                       "lorleTo_LOGO", lorleToLang.OptimizedDrillHelpText)
                                   });
        // Changing O toggles the four fields below together through OptCombo_SelectedItemChanged.
        idcb_o.InputChangeValue += OptCombo_SelectedItemChanged;
        AddInputControl(idcb_o);

        InputDataTextBox idtb_u =
            new InputDataTextBox("U",
                                 lorleToLang.OptimizedFeed,
                                 InputDataBase.eLinkType.NCDirectAddress,
                                 InputDataBase.eTagType.Operation,
                                 false,
                                 false,
                                 true,
                                 false,
                                 false,
                                 "G95_Mill",
                                 lorleToLang.OptimizedFeedHelpText,
                                 InputDataTextBox.eValueType.DoubleGT0);
        AddInputControl(idtb_u);

        InputDataTextBox idtb_v =
            new InputDataTextBox("V",
                                 lorleToLang.OptimizedSpindle,
                                 InputDataBase.eLinkType.NCDirectAddress,
                                 InputDataBase.eTagType.Operation,
                                 false,
                                 false,
                                 true,
                                 false,
                                 false,
                                 "Spindle",
                                 lorleToLang.OptimizedSpindleHelpText,
                                 InputDataTextBox.eValueType.DoubleGT0);
        AddInputControl(idtb_v);

        InputDataTextBox idtb_j =
           new InputDataTextBox(ToolAddresses.Angle.ToString(),
                                 lorleToLang.Tool_Angle,
                                 InputDataBase.eLinkType.NCDirectAddress,
                                 InputDataBase.eTagType.Operation,
                                 false,
                                 false,
                                 true,
                                 false,
                                 false,
                                 "G438_J",
                                 lorleToLang.Tool_AngleHelpText,
                                 InputDataTextBox.eValueType.DoubleGT0);
        AddInputControl(idtb_j);

        InputDataComboBox idcb_a = new InputDataComboBox("A",
                                                         lorleToLang.Through,
                                   InputDataBase.eLinkType.FuncGcode,
                                   InputDataBase.eTagType.Operation,
                                   new ComboListItemBase[]
                                   {
                                     new ComboListItemBase(
                                       lorleToLang.No,
                                       "A0",
                                       true,
                                       "lorleTo_LOGO", lorleToLang.ThroughHelpText),
                                     new ComboListItemBase(
                                       lorleToLang.Yes,
                                       "A1",
                                       true,
                                       "lorleTo_LOGO", lorleToLang.ThroughHelpText)
                                   });
        AddInputControl(idcb_a);
      }

      // Going to -1 first forces a real change to index 0, so the change handlers run and set the
      // field visibility even if index 0 was already selected.
      idcb_type.SelectedIndex = -1;
      idcb_type.SelectedIndex = 0;
      if (MachinePostProc.myParams.OptimizedDrill)
      {
        // Same reset for O, so the optimized fields start out matching "0", which hides them.
        idcb_o.SelectedIndex = -1;
        idcb_o.SelectedIndex = 0;
      }
      SetControlsEnable(iEnabled);
      base.AddControls(true);
    }

    /// <summary>
    /// Only center drilling reacts: a driven value of "0" gives the default cutting direction and
    /// any other value gives axial.
    /// </summary>
    private void DrivenCombo_SelectedItemChanged(object sender, EventArgs e)
    {
      if (IsCenterdrilling)
      {
        if (GetNCWord(ToolAddresses.isDriven.ToString()) == "0")
          CutDir = OperationBase.ECuttingDirection.Default;
        else
          CutDir = OperationBase.ECuttingDirection.Axial;
      }
    }

    /// <summary>
    /// U, V, A and the tool angle field are shown only when O is "1" and the type is not G85; every
    /// other case hides all four. The drawing input is then refreshed.
    /// </summary>
    private void OptCombo_SelectedItemChanged(object sender, EventArgs e)
    {
      if (WindowInput["O"].NCWord == "1" && WindowInput["Type"].NCWord != "G85")
      {
        WindowInput["U"].Visible = true;
        WindowInput["V"].Visible = true;
        WindowInput["A"].Visible = true;
        WindowInput[ToolAddresses.Angle.ToString()].Visible = true;
      }
      else
      {
        WindowInput["U"].Visible = false;
        WindowInput["V"].Visible = false;
        WindowInput["A"].Visible = false;
        WindowInput[ToolAddresses.Angle.ToString()].Visible = false;
      }
      RefreshDrawingInput(WindowInput);
    }

    private void TypeCombo_InputChangeValue(object sender, EventArgs e)
    {
      object selectedItem = ((InputDataComboBox)sender).SelectedItem;
      // Guards against a cleared selection, such as the -1 reset in AddControls. In that case no
      // visibility changes, but the drawing is still refreshed.
      if (selectedItem != null && selectedItem is ComboListItemBase)
      {
        switch (((InputDataComboBox)sender).SelectedIndex)
        {
          case 0:
            WindowInput["Q"].Visible = false;
            WindowInput["E"].Visible = false;

            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
              WindowInput["P"].Visible = true;
              WindowInput["I"].Visible = false;
            }
            if (WindowInput.ContainsKey("O") && MachinePostProc.myParams.OptimizedDrill)
              WindowInput["O"].Visible = true;
            break;

          case 1:
            WindowInput["Q"].Visible = true;
            WindowInput["E"].Visible = true;

            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
              WindowInput["P"].Visible = false;
              WindowInput["I"].Visible = false;
            }
            if (WindowInput.ContainsKey("O") && MachinePostProc.myParams.OptimizedDrill)
              WindowInput["O"].Visible = true;
            break;
          case 2:
            WindowInput["Q"].Visible = true;
            WindowInput["E"].Visible = true;

            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
              WindowInput["P"].Visible = false;
              WindowInput["I"].Visible = false;
            }
            if (WindowInput.ContainsKey("O") && MachinePostProc.myParams.OptimizedDrill)
              WindowInput["O"].Visible = true;
            break;
          case 3:
            WindowInput["Q"].Visible = false;
            WindowInput["E"].Visible = false;

            if (!MachinePostProc.myParams.AssistedManufacturing)
            {
              WindowInput["P"].Visible = false;
              WindowInput["I"].Visible = true;
            }
            // For reaming, O is hidden whenever the key exists, without the OptimizedDrill check
            // used in the other cases.
            if (WindowInput.ContainsKey("O"))
              WindowInput["O"].Visible = false;
            break;
      }
      }
      RefreshDrawingInput(WindowInput);
    }
    
    /// <summary>
    /// Returns the Type word, except that G81 with a non-empty P value becomes G82. For example,
    /// Type G81 with a dwell entered gives "G82", and with P left empty gives "G81".
    /// </summary>
    public override string GetFuncGCode()
    {
      string tmpRes = GetNCWord("Type");

      if (tmpRes == "G81" && GetNCValue("P") != "")
        tmpRes = "G82";

      return tmpRes;
    }
    #endregion

    #region Generate NC
    public override string GetOperationNCCode()
    {
      string res = "";
      res += GetFuncGCode();
      res += " " + GetNCWord("R");
      // When O is absent, not "1", or the cycle is G85, Z is written as WorkingAxis followed by
      // the Z value. For example, a Z value of -10 with a working axis of X gives " X-10".
      // Otherwise Z is added later as its own word in the optimized branch.
      if (!WindowInput.ContainsKey("O") || GetNCWord("O") != "1" || GetFuncGCode() == "G85")
      {
        res += " " + WorkingAxis + GetNCValue("Z");

        // Only G82 can reach this, which means G81 with P filled. That is why a plain G81 line
        // never carries P.
        if (GetFuncGCode() == "G82" && GetNCWord("P") != "")
          res += " " + GetNCWord("P");
      }

      if (GetFuncGCode() == "G83" || GetFuncGCode() == "G73")
      {
        if (GetNCWord("Q") != "")
          res += " " + GetNCWord("Q");

        if (GetNCWord("E") != "")
          res += " " + GetNCWord("E");
      }

      if (GetFuncGCode() == "G85" && GetNCWord("I") != "")
        res += " " + GetNCWord("I");

      string tmpG73OpStr = "";
      // Renames G73 to G83.1 in the line built so far on a turn control. The new name is kept so
      // the optimized rename below can find it, since "G73" no longer appears in the string.
      if (GetFuncGCode() == "G73" && MachinePostProc.MachineData.GetControlisTurn())
      {
        res = res.Replace("G73", "G83.1");
        tmpG73OpStr = "G83.1";
      }

      // Runs the optimized form of the cycle. The function name in the line is replaced by the
      // optimized name: the peck name for G83, the high-speed peck name for G73, and the general
      // one otherwise. Then Z, P (G82 only), S, F and C values from the tool addresses, and the U,
      // V and A words, are appended.
      if (WindowInput.ContainsKey("O") && GetNCWord("O") == "1" && GetFuncGCode() != "G85")
      {
        string funcName = GetFuncGCode();
        string newFuncName = MachinePostProc.myG.Drill_Opt.NewName;
        res += " " + GetNCWord("Z");
        if (GetFuncGCode() == "G83")
          newFuncName = MachinePostProc.myG.Drill_PeckOpt.NewName;
        if (GetFuncGCode() == "G73")
          newFuncName = MachinePostProc.myG.Drill_HighSpeedPeckOpt.NewName;
        if (tmpG73OpStr != "")
          funcName = tmpG73OpStr;
        res = res.Replace(funcName, newFuncName);
        if (GetFuncGCode() == "G82" && GetNCWord("P") != "")
          res += " " + GetNCWord("P");
        res += " S" + GetNCValue(ToolAddresses.Spindle.ToString());
        res += " F" + GetNCValue(ToolAddresses.Feed.ToString());
        res += " C" + GetNCValue(ToolAddresses.Angle.ToString());
        res += " " + GetNCWord("U");
        res += " " + GetNCWord("V");
        res += " " + GetNCWord("A");
      }

      // The isDriven lookup below needs the driven-tool combo, which AddControls adds only on a
      // turn control outside turning cycles and assisted manufacturing.
      if (IsMillTurnMode())
      {
        if (WindowInput[ToolAddresses.isDriven.ToString()].NCWord == "1" && MachinePostProc.MachineData.GetMillTurnValue())
          res += GetDrivenToolEndCode();
      }

      return res;
    }

    /// <summary>
    /// Returns two lines, each ending in CR LF: a stop for spindle S1 with M5, then the configured
    /// MCodeS1Act code.
    /// </summary>
    private string GetDrivenToolEndCode()
    {
      string res = "";
      res += "S1=0 M5\r\n";
      res += MachinePostProc.myG.MCodeS1Act + "\r\n";
      return res;
    }

    /// <summary>
    /// True only when the current function code is G85. The check goes through GetFuncGCode, so a
    /// G81 with dwell counts as G82, not as reaming.
    /// </summary>
    public bool IsReaming()
    {
      return GetFuncGCode() == "G85";
    }

    /// <summary>
    /// No start tags are written for drilling.
    /// </summary>
    public override string SubOpStartTags()
    {
      return "";
    }    

    /// <summary>
    /// G80 closes the canned cycle. It is left out whenever O is 1, except for reaming.
    /// </summary>
    public override string SubOpEndTags()
    {
      if (WindowInput.ContainsKey("O") && GetNCWord("O") == "1" && GetFuncGCode() != "G85")
        return "";
      return "G80";
    }

    /// <summary>
    /// Adds nothing of its own and returns the base class result as is.
    /// </summary>
    public override string GetPanelNCCode(int panelId, SELRADOR.MachinePostProc.GenerateNCData genData)
    {
      return base.GetPanelNCCode(panelId, genData);
    }
    #endregion
  }
}
