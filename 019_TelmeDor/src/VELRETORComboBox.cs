using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>Touch combo box of the panel; AllEnabled enables or disables it with its list.</summary>
    public class VELRETORComboBox : ComboBox
    {
        public bool AllEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }
    }
}
