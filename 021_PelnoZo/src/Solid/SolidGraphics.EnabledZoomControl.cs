/*
 * Shows or hides the zoom panel, reporting its visibility when read.
 */
using System.Windows.Forms;

namespace PelnoZo.Solid
{
    partial class SolidGraphics
    {
        public bool EnabledZoomControl
        {
            get { return zoompanel.Visible;  }
            set { zoompanel.Visible = value; }
        }
    }
}
