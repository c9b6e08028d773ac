/*
 * Shows a Yes/No dialog asking whether to save the EtherCAT configuration, with a checkbox tied to
 * the saveTextParamsAtEcatSaveConfig bit in ConfigurationView.SettingFlag. Call Init before
 * showing the dialog: it centers the form over the owner and loads the checkbox from the flag.
 * Toggling the box afterwards writes the bit straight back. The caller reads the chosen button
 * from DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AlnoTo;
using TelmeDor;
using GalveNia;
using CalraDor;

namespace JALDERIO.ECAT
{
  public partial class SaveConfigForm : TouchRealForm
  {
    /// <summary>
    /// Set while Init loads the checkbox, so the change event does not write that load back into
    /// the flag.
    /// </summary>
    private bool fromInit = false;

    public SaveConfigForm()
    {
      InitializeComponent();
      nctLabel_Text.Text = ZentaDex_Resource.ECAT_DefSave;
      checkBox_SaveParams.Text = ZentaDex_Resource.SAVECONFIG_DEVICEPARAMSTOO;

      nctButton_YES.Text = CommonText.MENU_TXT_YES;
      nctButton_NO.Text = CommonText.MENU_TXT_NO;
      this.Text = CommonText.TextQuestion;

      this.CloseReally = true;

      this.SetMyFormStyle();
    }

    public void SetMyFormStyle()
    {
      this.SuspendLayout();

      this.nctButton_NO.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
      this.nctButton_YES.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);

      this.checkBox_SaveParams.ForeColor = this.ForeColor;
      this.checkBox_SaveParams.BackColor = this.BackColor;
      this.nctLabel_Text.ForeColor = this.ForeColor;
      this.nctLabel_Text.BackColor = this.BackColor;

      this.ForeColor = this.ForeColor;
      this.BackColor = this.BackColor;

      this.ResumeLayout();
    }

    public void Init(System.Windows.Forms.Control _owner)
    {
      if (_owner != null)
      {
        // Matches the form's center to the owner's center, using the owner's Location coordinates.
        // With a null owner the location is not changed.
        this.Location = new Point(_owner.Location.X + (_owner.Width / 2)  - (this.Width / 2),
                                  _owner.Location.Y + (_owner.Height / 2) - (this.Height / 2));
      }
      this.fromInit = true;
      checkBox_SaveParams.Checked = (ConfigurationView.SettingFlag & SettingFlags.saveTextParamsAtEcatSaveConfig) == SettingFlags.saveTextParamsAtEcatSaveConfig;
      this.fromInit = false;
    }

    /// <summary>
    /// Only changes the bit when the box and the flag disagree: checked sets it, unchecked clears
    /// it. Other flags are preserved.
    /// </summary>
    private void checkBox_SaveParams_CheckStateChanged(object sender, EventArgs e)
    {
      if (!fromInit)
      {
        if ((checkBox_SaveParams.Checked) && ((ConfigurationView.SettingFlag & SettingFlags.saveTextParamsAtEcatSaveConfig) == 0))
          ConfigurationView.SettingFlag |= SettingFlags.saveTextParamsAtEcatSaveConfig;
        if ((!checkBox_SaveParams.Checked) && ((ConfigurationView.SettingFlag & SettingFlags.saveTextParamsAtEcatSaveConfig) == SettingFlags.saveTextParamsAtEcatSaveConfig))
          ConfigurationView.SettingFlag &= ~SettingFlags.saveTextParamsAtEcatSaveConfig;
      }
    }

    /// <summary>
    /// The result is set before closing, so the caller sees Yes; the No handler does the same with
    /// No.
    /// </summary>
    private void nctButton_YES_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Yes;

      CloseItReally();
    }

    private void nctButton_NO_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.No;

      CloseItReally();
    }
  }
}
