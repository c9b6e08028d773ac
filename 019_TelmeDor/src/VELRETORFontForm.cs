/*
 * The window of VELRETORFontDialog: a list of the installed font families, a list of sizes and a
 * bold switch, with OK and Cancel touch buttons. GetFont gives the font chosen, SetFont preselects.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORFontForm : Form
    {
        /// <summary>
        /// The only sizes offered. ShowFont selects one only on an exact match, so a font of 10.5
        /// points shows no size selected.
        /// </summary>
        private static readonly float[] sizes = { 8f, 9f, 10f, 11f, 12f, 14f, 16f, 18f, 20f, 24f, 28f, 36f };
        private readonly ListBox listFamily = new ListBox();
        private readonly ListBox listSize = new ListBox();
        private readonly VELRETORCheckBox checkBold = new VELRETORCheckBox();
        private readonly VELRETORButton buttonOK = new VELRETORButton();
        private readonly VELRETORButton buttonCancel = new VELRETORButton();
        /// <summary>
        /// Current font: the parent's at first, then replaced by SetFont or by OK; Cancel leaves it
        /// as it was.
        /// </summary>
        private Font font;

        /// <summary>
        /// Both public constructors pass their parent to the private one, which takes the parent's
        /// font.
        /// </summary>
        public VELRETORFontForm(VELRETORFormBase parentForm) : this((Control)parentForm)
        {
        }

        public VELRETORFontForm(VELRETORFormPanelBase parentPanel) : this((Control)parentPanel)
        {
        }

        private VELRETORFontForm(Control parent)
        {
            // Without a parent, the preselected font is Control.DefaultFont.
            font = parent != null ? parent.Font : Control.DefaultFont;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 300);
            Text = ResourceDirectory.MenuFont;

            listFamily.Bounds = new Rectangle(10, 10, 250, 230);
            // Families are listed by name, and ShowFont selects them by that same name string.
            foreach (FontFamily family in FontFamily.Families)
                listFamily.Items.Add(family.Name);
            listSize.Bounds = new Rectangle(270, 10, 140, 190);
            // Sizes go in as boxed floats, which is what the is-float test in Choose expects.
            foreach (float size in sizes)
                listSize.Items.Add(size);
            checkBold.Bounds = new Rectangle(270, 210, 140, 30);
            checkBold.Text = ResourceDirectory.FontStyleBold;
            buttonOK.Bounds = new Rectangle(200, 250, 100, 40);
            buttonOK.Text = "OK";
            // Choose sets DialogResult.OK, which closes the form when it is shown as a dialog;
            // Cancel only sets DialogResult.Cancel and keeps the font.
            buttonOK.Click += delegate { Choose(); };
            buttonCancel.Bounds = new Rectangle(310, 250, 100, 40);
            buttonCancel.Text = "Cancel";
            buttonCancel.Click += delegate { DialogResult = DialogResult.Cancel; };
            Controls.AddRange(new Control[] { listFamily, listSize, checkBold, buttonOK, buttonCancel });
            ShowFont();
        }

        public Font GetFont
        {
            get { return font; }
        }

        public Font SetFont
        {
            set
            {
                // A null value is ignored, keeping the current font and selection.
                if (value != null)
                {
                    font = value;
                    ShowFont();
                }
            }
        }

        private void ShowFont()
        {
            listFamily.SelectedItem = font.FontFamily.Name;
            int index = Array.IndexOf(sizes, font.Size);
            // A -1 from IndexOf clears the size selection.
            listSize.SelectedIndex = index;
            checkBold.Checked = font.Bold;
        }

        private void Choose()
        {
            // If nothing is selected in a list, that part of the current font is kept.
            string family = listFamily.SelectedItem as string ?? font.FontFamily.Name;
            float size = listSize.SelectedItem is float f ? f : font.Size;
            // Only Bold or Regular is set: other styles of the previous font, such as italic, are
            // not carried over.
            font = new Font(family, size, checkBold.Checked ? FontStyle.Bold : FontStyle.Regular);
            DialogResult = DialogResult.OK;
        }
    }
}
