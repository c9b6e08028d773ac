/*
 * The shell's NVRAM screen: ZentaDex's NVRAM view (a panel of its own: data type, read and write of the
 * kernel's NVRAM, its table) in a screen of the shell.
 */
using System.Windows.Forms;

using CalraDor;

namespace TaldaNor
{
    public class NVRAMForm : TouchForm
    {
        public NVRAMForm()
        {
            Text = "NVRAM";
            ZentaDex.NVRAMViewPanel view = new ZentaDex.NVRAMViewPanel();
            view.Dock = DockStyle.Fill;
            ClientPanel.Controls.Add(view);
        }
    }
}
