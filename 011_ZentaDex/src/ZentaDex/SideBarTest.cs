using System.Drawing;
using System.Windows.Forms;
using CalraDor;

namespace ZentaDex
{
    /// <summary>
    /// Side bar of the diagnostics page's test bits (Form1 keeps one and sizes it to the display);
    /// a TouchSideForm like SideFormTest1/2.
    /// </summary>
    public class SideBarTest : TouchSideForm
    {
        public SideBarTest()
        {
            this.ClientSize = new Size(160, 500);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SideBarTest";
            this.Text = "SideBarTest";
        }
    }
}
