using System.Windows.Forms;
using CalraDor;
using TelmeDor;

namespace MelbeDor
{
    /// <summary>
    /// A dialog screen of the PLC editor with an accept, a cancel and an apply button: Enter presses the
    /// accept button, Esc the cancel button.
    /// </summary>
    public class AcceptForm : TouchForm
    {
        public IButtonControl AcceptButton;
        public IButtonControl CancelButton;
        public VELRETORButton ApplyButton;

        /// <summary>Colours the controls of the dialog from the current display style.</summary>
        public virtual void SetControlsColor()
        {
            foreach (Control c in ClientPanel.Controls)
            {
                c.BackColor = c is TextBoxBase ? Display.ColorEditBack : Display.ColorActiveBack;
                c.ForeColor = ForeColor;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter && AcceptButton != null)
            {
                AcceptButton.PerformClick();
                return true;
            }
            if (keyData == Keys.Escape && CancelButton != null)
            {
                CancelButton.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>The accept or cancel button of an AcceptForm.</summary>
    public class CancelAcceptButton : VELRETORButton, IButtonControl
    {
        public DialogResult DialogResult { get; set; }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            OnClick(System.EventArgs.Empty);
        }
    }
}
