/*
 * Keeps a column of on/off switches, one per operation of a group, addressed GOP1, GOP2 and so on
 * in list order, and reports which are checked. The public methods take zero-based positions in
 * the caller's operation-name list. They shift labels and values between neighbouring addresses so
 * that switch order follows inserts, deletes, renames and moves in that list. Import is split in
 * two: SetWindowInputs only buffers the NC lines and line range, and ImportWindowinputs hands them
 * to the base once controls have been added.
 */
using System;
using System.Collections.Generic;

using RALNERIO;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using MiriRel;
using System.Windows.Forms;

using PelnoZo;

namespace SELRADOR.SubOpData
{
  public class GroupPanelInput : SubOpDataBase
  {
    //###################################################################
    public override string SubOperationId { get; set; } = "GroupPanel";
    //###################################################################

    private int importstartLineId = -1;
    /// <summary>
    /// Buffered import state; -1 ids and a null list mean nothing is pending.
    /// </summary>
    private int importEndlineId = -1;
    private List<string> importnCCode;

    /// <summary>
    /// Prefix of every switch address; GetAddress appends a one-based index, so operation 0 lives
    /// at GOP1.
    /// </summary>
    public static readonly string GOPID = "GOP";

    public GroupPanelInput(SubPanelCtor iSpCtor) : base(iSpCtor, false)
    {
      
    }

    private static string GetAddress(int iInd)
    {
      return GOPID + iInd.ToString();
    }
    private static string GetAddress(string iInd)
    {
      return GOPID + iInd;
    }

    /// <summary>
    /// Expects opNameList still to include the deleted entry, so its Count equals the current
    /// switch count: with four switches and delBtnId 1, GOP3 is copied into GOP2 and GOP4 into
    /// GOP3, then GOP4 is removed.
    /// </summary>
    public void DeleteThisOP(List<CNCWord> opNameList, int delBtnId)
    {
      // letzten Radiobutton wegnehmen und Texte wegnehmen
      // hinteren Radiobutton holen
      // wenn der alte was für den neuen hat übernehmen
      for (int i = delBtnId + 1; i < opNameList.Count; i++)
      {
        string addrFrom = GetAddress(i + 1);
        string addrTo = GetAddress(i);
        if (WindowInput.ContainsKey(addrFrom) && WindowInput.ContainsKey(addrTo))
        {
          WindowInput[addrTo].LabelText = WindowInput[addrFrom].LabelText;
          WindowInput[addrTo].NCValue = WindowInput[addrFrom].NCValue;
        }
      }
      DeleteInputControl(WindowInput[GetAddress(opNameList.Count)]);
      RefreshDrawingInput(WindowInput);
    }

    public void AddOperations(List<CNCWord> opNameList, int newBtnId)
    {
      // Switches are built only on the first call or when none exist, so repeated calls add no
      // duplicates; the base registration still runs every time.
      if (!ControlsAdded || WindowInput.Count == 0)
      {
        for (int i = 0; i < opNameList.Count; i++)
        {
          AddGroupSwitchCtrl(opNameList[i].Value);
        }
      }

      base.AddControls(true);
    }

    /// <summary>
    /// Expects opNameList to already contain the new name: with four names and newBtnId 1, GOP4 is
    /// appended, then GOP4←GOP3, GOP3←GOP2, GOP2←GOP1, and finally GOP2 takes the new name and is
    /// unchecked.
    /// </summary>
    public void UpdateOperations(List<CNCWord> opNameList, int newBtnId)
    {
      AddGroupSwitchCtrl(opNameList[opNameList.Count - 1].Value);
      // hinteren Radiobutton holen
      // wenn der alte was für den neuen hat übernehmen
      for (int i = opNameList.Count; i > newBtnId; i--)
      {
        string addrFrom = GetAddress(i);
        string addrTo = GetAddress(i - 1);
        if (WindowInput.ContainsKey(addrFrom) && WindowInput.ContainsKey(addrTo))
        {
          WindowInput[addrFrom].LabelText = WindowInput[addrTo].LabelText;
          WindowInput[addrFrom].NCValue = WindowInput[addrTo].NCValue;
        }
      }

      WindowInput[GetAddress(newBtnId + 1)].LabelText = opNameList[newBtnId].Value;
      ((InputDataSwitch)WindowInput[GetAddress(newBtnId + 1)]).Checked = false;
    }

    private void AddGroupSwitchCtrl(string gVal)
    {
      // The next address is derived from the control count, so numbering stays contiguous only
      // while every entry of WindowInput is one of these switches.
      string addr = GetAddress(WindowInput.Count + 1);
      AddInputControl(new InputDataSwitch(addr, gVal, InputDataSwitch.eLinkType.NCNOTDirectAddress, InputDataBase.eTagType.None, "", "", false));
    }

    public void RenameThisOP(int id, string newName)
    {
      // An id without a switch changes nothing, but the panel is still redrawn.
      string addr = GetAddress(id + 1);
      if (WindowInput.ContainsKey(addr))
      {
        WindowInput[addr].LabelText = newName;
      }
      RefreshDrawingInput(WindowInput);
    }

    /// <summary>
    /// Carries one switch's checked state and label from oldIndex to newIndex and shifts those
    /// between by one address; equal indexes do nothing.
    /// </summary>
    public void ReAddressThisOP(List<CNCWord> OPIds, int oldIndex, int newIndex)
    {
      if (oldIndex < newIndex)  // nach hinten
      {
        bool valFrom = ((InputDataSwitch)(WindowInput[GetAddress(oldIndex + 1)])).Checked;
        string textFrom = WindowInput[GetAddress(oldIndex + 1)].LabelText;
        // Moving back, e.g. old 0 to new 2: GOP1←GOP2, GOP2←GOP3, then GOP3 takes the saved state.
        for (int i = oldIndex + 1; i < newIndex + 1; i++)
        {
          string addrFrom = GetAddress(i + 1);
          string addrTo = GetAddress(i);
          if (WindowInput.ContainsKey(addrFrom) && WindowInput.ContainsKey(addrTo))
          {
            WindowInput[addrTo].LabelText = WindowInput[addrFrom].LabelText;
            WindowInput[addrTo].NCValue = WindowInput[addrFrom].NCValue;
          }
        }
        ((InputDataSwitch)WindowInput[GetAddress(newIndex + 1)]).Checked = valFrom;
        WindowInput[GetAddress(newIndex + 1)].LabelText = textFrom;
      }
      else if (oldIndex > newIndex)  // nach vorne
      {
        bool valFrom = ((InputDataSwitch)(WindowInput[GetAddress(oldIndex + 1)])).Checked;
        string textFrom = WindowInput[GetAddress(oldIndex + 1)].LabelText;
        // Moving forward, e.g. old 2 to new 0: GOP3←GOP2, GOP2←GOP1, the step for GOP0 is skipped
        // by the ContainsKey check, then GOP1 takes the saved state.
        for (int i = oldIndex + 1; i > newIndex; i--)
        {
          string addrFrom = GetAddress(i);
          string addrTo = GetAddress(i - 1);
          if (WindowInput.ContainsKey(addrFrom) && WindowInput.ContainsKey(addrTo))
          {
            WindowInput[addrFrom].LabelText = WindowInput[addrTo].LabelText;
            WindowInput[addrFrom].NCValue = WindowInput[addrTo].NCValue;
          }
        }
        ((InputDataSwitch)WindowInput[GetAddress(newIndex + 1)]).Checked = valFrom;
        WindowInput[GetAddress(newIndex + 1)].LabelText = textFrom;
      }

    }

    /// <summary>
    /// Returns switch addresses such as "GOP2", not labels, in the dictionary's enumeration order.
    /// </summary>
    public List<string> GetSelectedOps()
    {
      List<string> rVal = new List<string>();
      foreach (InputDataBase iInp in WindowInput.Values)
      {
        if (iInp is InputDataSwitch && ((InputDataSwitch)iInp).Checked)
        {
          rVal.Add(iInp.Address);
        }
      }
      return rVal;
    }

    /// <summary>
    /// Does not call the base here: the lines are copied into a separate list, so later adds or
    /// removals in the caller's list do not touch the pending import, and iFileName is not kept.
    /// </summary>
    public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
    {
      // if Controls not ready save and restore later (import)
      importnCCode = new List<string>();
      foreach (string CLine in nCCode)
      {
        importnCCode.Add(CLine);
      }
      importstartLineId = startLineId;
      importEndlineId = endlineId;
    }

    public bool ImportWindowinputs(string iFileName)
    {
      bool rVal = false;
      // Applies the buffer only when controls exist and a full range is stored, then clears it, so
      // a second call without a new SetWindowInputs fails.
      if (controlsAdded && importnCCode != null
        && importstartLineId > -1 && importEndlineId > -1)
      {
        base.SetWindowInputs(importnCCode, importstartLineId, importEndlineId, iFileName);
        importnCCode = null;
        importstartLineId = -1;
        importEndlineId = -1;
        rVal = true;
      }
      else
      {
        // On failure the user sees a message, and the debug log records the controls flag, the
        // buffer contents and both line ids.
        string sMessage = "GroupOperation Load From File Error";
        myMessage.SetMessage(PanelName, sMessage, 600);
        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, sMessage);
        myMessage.SetDebugInfo("controlsAdded: " + controlsAdded.ToString());
        if (importnCCode == null)
        {
          myMessage.SetDebugInfo("ImportedNCCodeList: null");
        }
        else if (importnCCode.Count == 0)
        {
          myMessage.SetDebugInfo("ImportedNCCodeList Count: 0");
        }
        else
        {
          foreach (string Line in importnCCode)
          {
            myMessage.SetDebugInfo("ImportedNCCodeList Line: " + Line);
          }
        }
        myMessage.SetDebugInfo("importstartLineId: " + importstartLineId);
        myMessage.SetDebugInfo("importEndlineId: " + importEndlineId);
        rVal = false;
      }
      return rVal;
    }
  }
}
