using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>Touch combo box of the panel; AllEnabled enables or disables it with its list. Owner drawn
    /// (as its callers set it), it draws its items' texts itself.</summary>
    public class VELRETORComboBox : ComboBox
    {
        public bool AllEnabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                using (SolidBrush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, brush, e.Bounds);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
