/*
 * Bare custom control that adds no behaviour of its own: painting defers to the base Control, and
 * disposal releases its component container.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace GarviNia
{
    public class TouchPanel : Control
    {
        private System.ComponentModel.IContainer components = null;

        public TouchPanel()
        {
            InitializeComponent();
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
