/*
 * Defines the "UserPanel" sub-operation panel, which holds a free-text NC box and a WHILE button.
 * The button opens a WhileForm dialog and appends the generated code to the box. SetWindowInputs
 * loads a range of NC lines into the box. GetPanelNCCode and GetWindowLine both return GetNCLine
 * output. myDispose unhooks the button handler before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;


namespace SELRADOR.SubOpData.UserPanelInputListItem
{
  internal class UserPanelInput : SubOpDataBase
  {
    public override string SubOperationId
    {
      get
      {
        return "UserPanel";
      }
    }

    public UserPanelInput(SubPanelCtor iSpCtor)
      : base(iSpCtor, false)
    {      
      InputDataButton whileBtn = new InputDataButton("whileBtn","name","WHILE","","", 100);
      whileBtn.InputBtnClickValue += WhileBTN_Click;
      whileBtn.LabelTextVisible = false;
      whileBtn.MinimalSize = true;
      // The rest of the class reaches this box as WindowInput[""].
      InputDataTextBox textBox = new InputDataTextBox("", InputDataBase.eLinkType.NCDirectAddress, true, false);
      
      AddInputControl(textBox);      
      AddInputControl(whileBtn);

      RefreshDrawingInput(WindowInput);

    }

    private void UserPanelInput_SizeChanged(object sender, EventArgs e)
    {
      if (WindowInput.ContainsKey("") && WindowInput.ContainsKey("whileBtn"))
      {
        RefreshDrawingInput(WindowInput);
      }
    }

    private void WhileBTN_Click(object sender, EventArgs e)
    {
      WhileForm whileForm = new WhileForm(null);
      if (whileForm.ShowDialog() == DialogResult.OK)
      {
        // This appends rather than replaces, so each confirmed dialog adds more code after the
        // existing text.
        WindowInput[""].NCValue = WindowInput[""].NCValue + whileForm.GetNCCode();
        whileForm.Close();
      }
      whileForm.Dispose();
    }

    public override string GetPanelNCCode(int panelId, GenerateNCData genData)
    {
      return GetNCLine(genData);
    }

    public override void SetWindowInputs(List<string> nCCode, int startLineId, int endlineId, string iFileName)
    {
      string buffer = "";
      for (int i = startLineId; i <= endlineId; i++)      
      {        
        if (i != endlineId)
        {
          buffer = buffer + nCCode[i] + "\r\n";
          // At each index divisible by 500, the buffer is added to the box and cleared. Any
          // remaining text is added after the loop.
          if ((i % 500) == 0)
          {
            WindowInput[""].NCValue = WindowInput[""].NCValue + buffer;
            buffer = "";
          }
        }
        else buffer = buffer + nCCode[i];
      }
      WindowInput[""].NCValue = WindowInput[""].NCValue + buffer;
    }

    public override List<string> GetWindowLine()
    {
      return new List<string>() { GetNCLine(null) };
    }

    private void InitializeComponent()
    {
    }

    public override void myDispose()
    {
      string whileBtnKey = "whileBtn";
      // Checking the key and type first prevents a throw when the button is absent.
      if (WindowInput != null && WindowInput.ContainsKey(whileBtnKey) && WindowInput[whileBtnKey] is InputDataButton)
      {
        (WindowInput[whileBtnKey] as InputDataButton).InputBtnClickValue -= WhileBTN_Click;
      }

      base.myDispose();
    }
  }
}
