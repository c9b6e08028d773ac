/*
 * OK asks for permission level 2, then closes with DialogResult.OK only when CheckDataAndWrite
 * succeeds; any exception is shown in a message box, and Cancel closes without writing.
 */
using CalraDor;
using System;
using System.Windows.Forms;
 
namespace CynoNex
{
  public partial class FEditToolType: TouchRealForm
  {
    private void btnOk_Click(object sender, EventArgs e)
    {
      try
      {
        if (!GalveNia.CUser.GetPermissions(this, 2))
          return;
        if (CheckDataAndWrite())
          base.DialogResult = DialogResult.OK;
      }
      catch (Exception ex)
      {
        TelmeDor.VELRETORMessageBox.Show(this, ex.Message);
      }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      base.DialogResult = DialogResult.Cancel;
    }
  }
}
