/*
 * A modal macro editor. ShowFromEditor fills the multiline box, puts the address in the caption,
 * then blocks in ShowDialog until a button closes the form.
 */
using System;
using System.Windows.Forms;

namespace CalraDor
{
    /// <summary>
    /// Edits the macro call that the editor hands over (its text and the address of its
    /// description) and gives back the edited text, or the old one when cancelled.
    /// </summary>
    public class MacroEditorWnd : TouchRealForm
    {
        private TextBox textMacro = new TextBox();
        private Btn btnOk = new Btn();
        private Btn btnCancel = new Btn();

        public MacroEditorWnd()
        {
            Size = new System.Drawing.Size(480, 240);
            textMacro.Multiline = true;
            textMacro.ScrollBars = ScrollBars.Both;
            textMacro.Dock = DockStyle.Fill;
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnOk.Text = ResourceMain.miOK;
            btnCancel.Text = ResourceMain.miCancel;
            btnOk.Bounds = new System.Drawing.Rectangle(4, 2, 100, 32);
            btnCancel.Bounds = new System.Drawing.Rectangle(108, 2, 100, 32);
            buttons.Controls.AddRange(new Control[] { btnOk, btnCancel });
            // The text box comes before the button panel so the panel docked to the bottom is laid
            // out first, and the filling text box takes only the space above it. Swapping the two
            // would let the text run under the buttons.
            ClientPanel.Controls.AddRange(new Control[] { textMacro, buttons });
            // Setting DialogResult before Close makes ShowDialog return that value. Any other way
            // of closing the modal form yields Cancel, and ShowFromEditor then returns inputString
            // unchanged.
            btnOk.Click += delegate { DialogResult = DialogResult.OK; Close(); };
            btnCancel.Click += delegate { DialogResult = DialogResult.Cancel; Close(); };
        }

        public string ShowFromEditor(string inputString, string url)
        {
            textMacro.Text = inputString;
            Text = url;
            Location = Display.Center(Size);
            if (ShowDialog() == DialogResult.OK)
                return textMacro.Text;
            return inputString;
        }
    }
}
