/*
 * Builds the input controls of the end-of-program panel and turns their values into the closing NC
 * lines. AddControls adds these controls only when assisted manufacturing is off. The rough-first,
 * tool-probe and end-tool-code parts also require a control type other than RotaryPlane and a
 * machine that is not mill-turn. GetNCLine and the public getters read the same controls back from
 * WindowInput by their enum names. The getters return false or an empty string when the matching
 * control was not added.
 */
using System;
using AlnoTo.Parameters;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;

namespace SELRADOR.SubOpData
{
   public class EndPanelInputCtrl : SubOpDataBase
   {
      /// <summary>
      /// Keys under which the controls are stored in WindowInput. ToolProbeAtStart and
      /// ToolProbeAtCall also serve as the NC words of two tool-probe combo items.
      /// </summary>
      public enum eAddresses
      {
         AdditionalCode,
         AdditionalCodeParam,
         RoughFirst,
         StockSave,
         ToolProbeAtStart,
         ToolProbeAtCall,
         ToolProbe,
         ToolMaxLength
      }

      public override string SubOperationId
      {
         get { return "EndPanel"; }
      }

      public EndPanelInputCtrl(SubPanelCtor iSpCtor)
         : base(iSpCtor, false)
      {
      }

      public override void AddControls(bool iEnabled)
      {
         if (!myParams.AssistedManufacturing)
         {
            // The additional-function switch exists only when the parameters define an end
            // additional function. Its parameter box also needs a non-empty parameter label, whose
            // first word GetNCLine later uses as the NC address.
            if (myParams.EndAdditionalFunction != "")
            {
               AddInputControl(new InputDataSwitch(eAddresses.AdditionalCode.ToString(), myParams.EndAdditionalFunction, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry, "M200_with", "M200_without", true));
               if (myParams.EndAdditionalFunctionParams != "")
               {
                  AddInputControl(new InputDataTextBox(eAddresses.AdditionalCodeParam.ToString(), myParams.EndAdditionalFunctionParams, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, false, false, false, false, false, "corrpos", lorleToLang.Tool_CorrectionPosHelpText + "\r\n" + lorleToLang.DefaultValue + lorleToLang.Tool_NotMoving, InputDataTextBox.eValueType.DoubleAny));
               }
            }
            // Rough-first is offered only outside RotaryPlane and mill-turn setups. Without the
            // control, GetGenerationType returns false.
            if (OperationListData.GetControlType() != Params.FormTypeEnum.RotaryPlane && !MachinePostProc.MachineData.GetMillTurnValue())
            {
               AddInputControl(new InputDataSwitch(eAddresses.RoughFirst.ToString(), lorleToLang.Post_RoughFirst, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry, "M200_with", "M200_without", false));
            }
            AddInputControl(new InputDataSwitch(eAddresses.StockSave.ToString(), lorleToLang.Post_StockSave, InputDataBase.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.Geometry, "lorleTo_LOGO", "lorleTo_LOGO", false));

            AddOnlyToolInputCtrl(false);
            // Stored under the start panel's ProgEnd key. GetNCLine always emits the chosen M30 or
            // M99 as its last line.
            AddInputControl(new InputDataComboBox(StartPanelInputListItem.StartSettings.eAddresses.ProgEnd.ToString(), lorleToLang.Post_ProgramEnd, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry,
                                                  new ComboListItemBase("M30", "M30", true, "M30", lorleToLang.M30HelpText), new ComboListItemBase("M99", "M99", true, "M99", lorleToLang.M99HelpText)));

            if (OperationListData.GetControlType() != Params.FormTypeEnum.RotaryPlane && !MachinePostProc.MachineData.GetMillTurnValue())
            {
               // The item NC words are "0", "ToolProbeAtStart" and "ToolProbeAtCall". The handler
               // shows the H and D boxes only for the last two.
               InputDataComboBox IC = new InputDataComboBox(eAddresses.ToolProbe.ToString(), lorleToLang.ToolProbe, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Geometry, new ComboListItemBase(lorleToLang.No, "0", true, "lorleTo_LOGO", ""),
                                                       new ComboListItemBase(lorleToLang.ToolProbeAtStart, eAddresses.ToolProbeAtStart.ToString(), true, "lorleTo_LOGO", lorleToLang.ToolProbeAtStartHelpText),
                                                       new ComboListItemBase(lorleToLang.ToolProbeAtCall, eAddresses.ToolProbeAtCall.ToString(), true, "lorleTo_LOGO", lorleToLang.ToolProbeAtCallHelpText));
               IC.InputChangeValue += ToolProbe_SelectedItemChanged;
               AddInputControl(IC);
               // The maximum length and diameter boxes are keyed "H" and "D". The visibility
               // handler and GetMaxToolLength/GetMaxToolDiam read them by these keys.
               InputDataTextBox IT1 = new InputDataTextBox("H", lorleToLang.ToolMaxLength, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "lorleTo_LOGO", lorleToLang.ToolMaxLengthHelpText, InputDataTextBox.eValueType.DoubleGT0);
               AddInputControl(IT1);
               InputDataTextBox IT2 = new InputDataTextBox("D", lorleToLang.ToolMaxDiam, InputDataBase.eLinkType.NCDirectAddress, InputDataBase.eTagType.Operation, false, true, false, false, false, "lorleTo_LOGO", lorleToLang.ToolMaxDiamHelpText, InputDataTextBox.eValueType.DoubleGT0);
               AddInputControl(IT2);
               // Stepping through -1 makes the assignment of 0 a real change, so the handler runs
               // now. With the "No" item ("0") selected, H and D start out hidden.
               IC.SelectedIndex = -1; // force change select
               IC.SelectedIndex = 0;
            }
         }
         base.AddControls(iEnabled);
      }

      /// <summary>
      /// Toggles H and D together, then refreshes the drawing input so the panel reflects the new
      /// visibility.
      /// </summary>
      private void ToolProbe_SelectedItemChanged(object sender, EventArgs e)
      {
         if (WindowInput[eAddresses.ToolProbe.ToString()].NCWord == eAddresses.ToolProbeAtStart.ToString()
             || WindowInput[eAddresses.ToolProbe.ToString()].NCWord == eAddresses.ToolProbeAtCall.ToString())
         {
            WindowInput["H"].Visible = true;
            WindowInput["D"].Visible = true;

         }
         else
         {
            WindowInput["H"].Visible = false;
            WindowInput["D"].Visible = false;
         }
         RefreshDrawingInput(WindowInput);
      }

      /// <summary>
      /// Assembles the end block in a fixed order: additional function, stock save, end tool code,
      /// then program end. Each part ends with CR LF, and the program-end line is appended even
      /// when nothing else applies.
      /// </summary>
      public override string GetNCLine(GenerateNCData genData)
      {
         string retVal = "";

         // AdditionalFunc
         if (GetNCWord(eAddresses.AdditionalCode.ToString()) == "1")
         {
            if (myParams.EndAdditionalFunction != "")
            {
               retVal += myParams.EndAdditionalFunction;
               if (GetNCWord(eAddresses.AdditionalCodeParam.ToString()) != "")
               {
                  // The address letter is the first word of the parameter box label, used only
                  // when that word is one character long. For example, a label "R offset" with
                  // value 5 appends " R5"; with any longer first word, no parameter is written.
                  string[] labelSplit = WindowInput[eAddresses.AdditionalCodeParam.ToString()].LabelText.Split(' ');
                  if (labelSplit.Length != 0 && labelSplit[0].Length == 1)
                  {
                     retVal += " " + labelSplit[0] + GetNCValue(eAddresses.AdditionalCodeParam.ToString());
                  }
               }
               retVal += "\r\n";
            }
         }

         if (GetNCWord(eAddresses.StockSave.ToString()) == "1")
         {
            retVal += GetStockSaveCode() + "\r\n";
         }

         // Uses the same condition as the tool-probe controls. The end tool code is added only
         // when a tool number was entered.
         if (OperationListData.GetControlType() != Params.FormTypeEnum.RotaryPlane && !MachinePostProc.MachineData.GetMillTurnValue())
         {
            if (GetNCWord(SubOpDataBase.ToolAddresses.Tool.ToString()) != "")
            {
               retVal += GetEndToolCode();
            }
         }
         // EndProg
         retVal += GetNCWord(StartPanelInputListItem.StartSettings.eAddresses.ProgEnd.ToString()) + "\r\n";

         return retVal;
      }

      /// <summary>
      /// Wraps the name that FileHandler.GetFileNameOnly returns for editedFile as an STL
      /// reference. The handler's events are hooked only for that one call and then unhooked, so no
      /// subscription outlives it.
      /// </summary>
      private string GetStockSaveCode()
      {
         FileHandler iFileHandler = new FileHandler();
         iFileHandler.CallWantToSaveEventValue += CallWantToSaveEventFire;
         iFileHandler.ShowMessageBoxEventValue += ShowMessageBoxEventFire;
         string savedFile = iFileHandler.GetFileNameOnly(editedFile);
         iFileHandler.CallWantToSaveEventValue -= CallWantToSaveEventFire;
         iFileHandler.ShowMessageBoxEventValue -= ShowMessageBoxEventFire;
         return "G2902 <" + savedFile + ".STL> S1";
      }

      public bool GetGenerationType()
      {
         bool retVal = false;
         if (WindowInput.ContainsKey(eAddresses.RoughFirst.ToString()))
         {
            if (WindowInput[eAddresses.RoughFirst.ToString()].NCValue == "1")
            {
               retVal = true;
            }
         }
         return retVal;
      }

      public string GetToolProbeType()
      {
         string retVal = "";
         if (WindowInput.ContainsKey(eAddresses.ToolProbe.ToString()))
         {
            retVal = WindowInput[eAddresses.ToolProbe.ToString()].NCWord;
         }
         return retVal;
      }

      /// <summary>
      /// Checks the ToolProbe key rather than "H". Both are added in the same block, so one being
      /// present means the other is too.
      /// </summary>
      public string GetMaxToolLength()
      {
         string retVal = "";
         if (WindowInput.ContainsKey(eAddresses.ToolProbe.ToString()))
         {
            retVal = WindowInput["H"].NCValue;
         }
         return retVal;
      }

      public string GetMaxToolDiam()
      {
         string retVal = "";
         if (WindowInput.ContainsKey(eAddresses.ToolProbe.ToString()))
         {
            retVal = WindowInput["D"].NCValue;
         }
         return retVal;
      }

      public string GetEndToolCode()
      {
         ToolChange endTool = new ToolChange("", "","");
         return endTool.GetNCToolNumber("", NCToolNumber(), "");
      }

      /// <summary>
      /// Unhooks the tool-probe handler added in AddControls before base disposal. The null, key
      /// and type checks cover panels where that control was never created.
      /// </summary>
      public override void myDispose()
      {
         string xxx = eAddresses.ToolProbe.ToString();
         if (WindowInput != null)
         {
            if (WindowInput.ContainsKey(xxx))
            {
               if (WindowInput[xxx] is InputDataComboBox)
               {
                  (WindowInput[xxx] as InputDataComboBox).InputChangeValue -= ToolProbe_SelectedItemChanged;
               }
            }
         }

         base.myDispose();
      }
   }
}
