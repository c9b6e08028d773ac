/*
 * The panel of the screens: a Panel that draws its own border (tBorderStyle) in BorderColor,
 * and takes its colors in one call (SetColors).
 */
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORPanel : Panel
    {
        public enum tBorderStyle
        {
            None, Single, FixedSingle,
            Solid = Single, Fixed = FixedSingle, NoBorder = None,
            // The pallet edit screens' names (008): the flat border is the single line, the fixed-3D one the fixed line.
            FlatBorder = Single, Flat_Fixed3D = FixedSingle,
        }

        private tBorderStyle borderStyle = tBorderStyle.None;
        private Color borderColor = VELRETORColors.ActiveBorderColor;

        public VELRETORPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public VELRETORPanel(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }

        public new tBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public void SetColors(Color back, Color fore, Color border)
        {
            BackColor = back;
            ForeColor = fore;
            BorderColor = border;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderStyle != tBorderStyle.None)
            {
                using (Pen pen = new Pen(borderColor))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
