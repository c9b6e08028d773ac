/*
 * The window of VELRETORMessageBox: caption, icon mark, text and up to four touch buttons. The
 * button sets follow VELRETORMessageBoxButtons; a pressed button sets GetDialogResult and closes
 * the window. SetButtonText replaces the captions of the first three buttons where given.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelmeDor
{
    public class VELRETORMessageForm : Form
    {
        private readonly VELRETORLabel labelText = new VELRETORLabel();
        private readonly VELRETORButton[] buttons;
        private readonly VELRETORDialogResult[] results;
        /// <summary>
        /// Stays Cancel unless Press replaces it, so closing the window by any other way reports
        /// Cancel.
        /// </summary>
        private VELRETORDialogResult dialogResult = VELRETORDialogResult.Cancel;

        public VELRETORMessageForm(string text, string caption, VELRETORMessageBoxButtons buttonSet,
            VELRETORMessageBoxIcon icon, VELRETORMessageBoxDefaultButton defaultButton, Control owner, Rectangle ownerRect)
        {
            // The result array fixes the button count and order that the width, the layout loop
            // and SetButtonText all rely on.
            results = ResultsOf(buttonSet);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = caption ?? "";

            string mark = IconMark(icon);
            labelText.Text = (mark.Length > 0 ? mark + "  " + text : (text ?? "")).Replace("\r", "");   // its lines part at "\n": a "\r" left in a line is measured as one more line
            labelText.MultiLine = true;   // a text's "\r\n" starts a line
            labelText.EnableWrapText = true;  // a line wider than the box goes on below
            labelText.TextAlign = VELRETORLabel.tTextAlign.TopCenter;   // from its top, as the lines wrapped below the others push them down
            Controls.Add(labelText);

            // the box as wide as its widest word (a word is not broken) and as high as its lines wrapped the way the label wraps them
            int width = Math.Max(320, results.Length * 110 + 10);
            int lines = 0;
            int lineHeight;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics gr = Graphics.FromImage(bitmap))
            {
                // One line height, measured once, serves every counted line, wrapped or not.
                lineHeight = (int)gr.MeasureString("...", labelText.Font).Height;
                foreach (string word in labelText.Text.Split(' ', '\n'))
                    width = Math.Max(width, (int)gr.MeasureString(word + " ", labelText.Font).Width + 24);
                foreach (string line in labelText.Text.Split('\n'))
                {
                    string part = "";
                    // Each "\n"-separated line counts at least once, so an empty line still takes
                    // height.
                    lines++;
                    foreach (string word in line.Split(' '))
                    {
                        // A word starts a new line only when the part already holds text and the
                        // word would push it past the label's width; a lone over-wide word stays
                        // on its line instead of adding an empty one.
                        if (part.Length > 0 && gr.MeasureString(part + word + " ", labelText.Font).Width > width - 20)
                        {
                            lines++;
                            part = "";
                        }
                        part += word + " ";
                    }
                }
            }
            int textHeight = lines * lineHeight + 4;
            // Short texts are centered in a 90-pixel band. For example, 3 lines of height 15 give
            // textHeight 49, so the top is 10 + (90 - 49) / 2 = 30.
            labelText.Bounds = new Rectangle(10, 10 + Math.Max(0, (90 - textHeight) / 2), width - 20, textHeight);
            // In that example the label ends at 79, and 79 + 10 = 89 is below 110, so the buttons
            // sit at 110 and the client height is 160.
            int buttonTop = Math.Max(110, labelText.Bottom + 10);
            ClientSize = new Size(width, buttonTop + 50);
            // The box is centered on ownerRect only when that rectangle has area; otherwise
            // Location keeps its value.
            if (ownerRect.Width > 0 && ownerRect.Height > 0)
                Location = new Point(ownerRect.Left + (ownerRect.Width - Width) / 2, ownerRect.Top + (ownerRect.Height - Height) / 2);

            buttons = new VELRETORButton[results.Length];
            // The buttons are right-aligned: each slot is 110 wide with a 100-wide button. With
            // width 320 and two buttons, left is 100, the buttons start at 100 and 210, and 10
            // pixels remain on the right.
            int left = ClientSize.Width - results.Length * 110;
            for (int i = 0; i < results.Length; i++)
            {
                VELRETORButton button = new VELRETORButton();
                button.Name = "button" + (i + 1);
                button.Text = ButtonText(results[i]);
                button.Bounds = new Rectangle(left + i * 110, buttonTop, 100, 40);
                // A per-iteration copy, so each click handler keeps its own result rather than
                // reading results through the shared loop variable.
                VELRETORDialogResult result = results[i];
                button.Click += delegate { Press(result); };
                buttons[i] = button;
                Controls.Add(button);
            }
            // The default button is taken as an index into the buttons; a value past the last
            // button leaves the focus unset.
            int def = (int)defaultButton;
            if (def < buttons.Length)
                ActiveControl = buttons[def];
        }

        /// <summary>The result of the button pressed (Cancel when the window closed otherwise).</summary>
        public VELRETORDialogResult GetDialogResult
        {
            get { return dialogResult; }
        }

        public void SetButtonText(string strButton1, string strButton2, string strButton3)
        {
            string[] texts = { strButton1, strButton2, strButton3 };
            // Stops at whichever is shorter, the three texts or the buttons, and a null text keeps
            // that button's caption.
            for (int i = 0; i < texts.Length && i < buttons.Length; i++)
            {
                if (texts[i] != null)
                    buttons[i].Text = texts[i];
            }
        }

        /// <summary>Ends the window with the result of a pressed button.</summary>
        private void Press(VELRETORDialogResult result)
        {
            // The result is stored before Close so that a caller reading GetDialogResult after the
            // window ends sees the pressed button.
            dialogResult = result;
            Close();
        }

        private static VELRETORDialogResult[] ResultsOf(VELRETORMessageBoxButtons buttonSet)
        {
            switch (buttonSet)
            {
                case VELRETORMessageBoxButtons.OKCancel:
                    return new[] { VELRETORDialogResult.OK, VELRETORDialogResult.Cancel };
                case VELRETORMessageBoxButtons.AbortRetryIgnore:
                    return new[] { VELRETORDialogResult.Abort, VELRETORDialogResult.Retry, VELRETORDialogResult.Ignore };
                case VELRETORMessageBoxButtons.YesNoCancel:
                    return new[] { VELRETORDialogResult.Yes, VELRETORDialogResult.No, VELRETORDialogResult.Cancel };
                case VELRETORMessageBoxButtons.YesNo:
                    return new[] { VELRETORDialogResult.Yes, VELRETORDialogResult.No };
                case VELRETORMessageBoxButtons.RetryCancel:
                    return new[] { VELRETORDialogResult.Retry, VELRETORDialogResult.Cancel };
                case VELRETORMessageBoxButtons.YesNoAllCancel:
                    return new[] { VELRETORDialogResult.Yes, VELRETORDialogResult.No, VELRETORDialogResult.YesToAll, VELRETORDialogResult.Cancel };
                case VELRETORMessageBoxButtons.YesNoYesToAllNoToAll:
                    return new[] { VELRETORDialogResult.Yes, VELRETORDialogResult.No, VELRETORDialogResult.YesToAll, VELRETORDialogResult.NoToAll };
                case VELRETORMessageBoxButtons.CancelTryAgainContinue:
                    return new[] { VELRETORDialogResult.Cancel, VELRETORDialogResult.TryAgain, VELRETORDialogResult.Continue };
                default:
                    // OK and every value not listed above give the single OK button.
                    return new[] { VELRETORDialogResult.OK };
            }
        }

        private static string ButtonText(VELRETORDialogResult result)
        {
            switch (result)
            {
                case VELRETORDialogResult.YesToAll: return "Yes to all";
                case VELRETORDialogResult.NoToAll: return "No to all";
                case VELRETORDialogResult.TryAgain: return "Try again";
                // Other results use their enum name as the caption, such as "OK" or "Cancel".
                default: return result.ToString();
            }
        }

        private static string IconMark(VELRETORMessageBoxIcon icon)
        {
            switch (icon)
            {
                case VELRETORMessageBoxIcon.Hand:
                case VELRETORMessageBoxIcon.Stop:
                case VELRETORMessageBoxIcon.Error: return "(X)";
                case VELRETORMessageBoxIcon.Exclamation:
                case VELRETORMessageBoxIcon.Warning: return "(!)";
                case VELRETORMessageBoxIcon.Question: return "(?)";
                case VELRETORMessageBoxIcon.Asterisk:
                case VELRETORMessageBoxIcon.Information: return "(i)";
                // An unlisted icon gives an empty mark, so the label shows the text alone.
                default: return "";
            }
        }
    }
}
