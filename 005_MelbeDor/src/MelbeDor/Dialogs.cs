using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace MelbeDor
{
    /// <summary>A small dialog of the editor: fields one under the other, OK and Cancel at the bottom.</summary>
    public class SmallDialog : VELRETORForm
    {
        private int top = 10;
        protected readonly Button OkButton = new Button();
        protected readonly Button CancelBut = new Button();

        public SmallDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            OkButton.Text = "OK";
            CancelBut.Text = CommonText.TextMenuCancel;
            OkButton.DialogResult = DialogResult.OK;
            CancelBut.DialogResult = DialogResult.Cancel;
            AcceptButton = OkButton;
            CancelButton = CancelBut;
        }

        /// <summary>Adds a labelled field (or a control alone when label is null).</summary>
        protected T AddField<T>(string label, T field) where T : Control
        {
            if (label != null)
            {
                Label l = new Label();
                l.Text = label;
                l.SetBounds(10, top + 3, 120, 20);
                Controls.Add(l);
            }
            field.SetBounds(label != null ? 135 : 10, top, label != null ? 120 : 245, 24);
            Controls.Add(field);
            top += 30;
            return field;
        }

        /// <summary>Places OK and Cancel under the fields.</summary>
        protected void AddButtons()
        {
            OkButton.SetBounds(10, top + 5, 120, 30);
            CancelBut.SetBounds(135, top + 5, 120, 30);
            Controls.Add(OkButton);
            Controls.Add(CancelBut);
            ClientSize = new Size(265, top + 45);
        }
    }

    /// <summary>Asks how many lines to insert.</summary>
    public class Question : SmallDialog
    {
        public readonly TextBox NudLnNr;

        public Question(string title)
            : base(title)
        {
            NudLnNr = AddField(PLC_Language.Insert_Line_title, new TextBox());
            NudLnNr.Text = "1";
            AddButtons();
        }
    }

    /// <summary>Asks an element's name (its address or symbol) and, for an instruction box, its further arguments.</summary>
    public class ElementDialog : SmallDialog
    {
        /// <summary>The name, then ElemIndex .. ElemIndex4th.</summary>
        public readonly TextBox[] Values;

        public ElementDialog(Elements.LadderElement e)
            : base(e.IconName)
        {
            string[] labels = { "Address / symbol", "Argument 2", "Argument 3", "Argument 4", "Argument 5" };
            string[] values = { e.ElemName, e.ElemIndex, e.ElemIndex2nd, e.ElemIndex3rd, e.ElemIndex4th };
            Values = new TextBox[e is Elements.Instruction ? values.Length : 1];
            for (int i = 0; i < Values.Length; i++)
            {
                Values[i] = AddField(labels[i], new TextBox());
                Values[i].Text = values[i];
            }
            AddButtons();
        }
    }

    /// <summary>Asks the line to go to, or the end of the program.</summary>
    public class GoDialog : SmallDialog
    {
        private readonly TextBox lineBox;
        private readonly CheckBox endBox;

        public GoDialog()
            : base("Go to")
        {
            lineBox = AddField("Line", new TextBox());
            endBox = AddField(null, new CheckBox());
            endBox.Text = "End of the program";
            AddButtons();
        }

        public string Line { get { return lineBox.Text; } }
        public bool GoEnd { get { return endBox.Checked; } }
    }

    /// <summary>Asks the refresh time of the live view in milliseconds.</summary>
    public class SetRefresh : SmallDialog
    {
        private readonly NumericUpDown intervalBox;

        public SetRefresh()
            : base("Refresh")
        {
            intervalBox = AddField("ms", new NumericUpDown());
            intervalBox.Minimum = 10;
            intervalBox.Maximum = 60000;
            AddButtons();
        }

        public int RefreshInterval
        {
            get { return (int)intervalBox.Value; }
            set { intervalBox.Value = Math.Max(intervalBox.Minimum, Math.Min(intervalBox.Maximum, value)); }
        }
    }

    /// <summary>
    /// Asks an area of the ladder to select (first and last column and line); stays open, Accepted gives each area.
    /// </summary>
    public class SelectDialog : SmallDialog
    {
        public delegate void delAccepted(string sX1, string sY1, string sX2, string sY2);
        public event delAccepted Accepted;
        private readonly TextBox x1, y1, x2, y2;

        public SelectDialog()
            : base("Select")
        {
            x1 = AddField("Column from", new TextBox());
            y1 = AddField("Line from", new TextBox());
            x2 = AddField("Column to", new TextBox());
            y2 = AddField("Line to", new TextBox());
            AddButtons();
            OkButton.DialogResult = DialogResult.None;
            OkButton.Click += delegate
            {
                if (Accepted != null)
                    Accepted(x1.Text, y1.Text, x2.Text, y2.Text);
            };
            CancelBut.Click += delegate { Close(); };
        }
    }

    /// <summary>How imported symbols join the table.</summary>
    public class ImportSymbolsForm : SmallDialog
    {
        public enum ImportResults { Cancel, DeleteAndImport, AddAndReplace, AddNew }
        private readonly RadioButton deleteAll, replace, addNew;

        public ImportSymbolsForm()
            : base("Import")
        {
            deleteAll = AddField(null, new RadioButton());
            deleteAll.Text = "Delete all, then import";
            replace = AddField(null, new RadioButton());
            replace.Text = "Add, replace the same names";
            addNew = AddField(null, new RadioButton());
            addNew.Text = "Add only new names";
            replace.Checked = true;
            AddButtons();
        }

        public ImportResults ImportResult
        {
            get
            {
                if (DialogResult != DialogResult.OK) return ImportResults.Cancel;
                if (deleteAll.Checked) return ImportResults.DeleteAndImport;
                return replace.Checked ? ImportResults.AddAndReplace : ImportResults.AddNew;
            }
        }
    }

    /// <summary>An error shown with "don't show again": Ignore when that was ticked.</summary>
    public class MessageCheckBox : SmallDialog
    {
        private readonly CheckBox again;

        public MessageCheckBox(Rectangle parent, string msg, string caption)
            : base(caption)
        {
            Label l = AddField(null, new Label());
            l.Text = msg;
            l.Height = 48;
            again = AddField(null, new CheckBox());
            again.Text = "Don't show this error again";
            AddButtons();
            CancelBut.Visible = false;
            OkButton.Click += delegate { DialogResult = again.Checked ? DialogResult.Ignore : DialogResult.OK; };
            if (parent.Width > 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(parent.X + (parent.Width - Width) / 2, parent.Y + (parent.Height - Height) / 2);
            }
        }
    }

    /// <summary>
    /// The compile window: the steps of the compile in textBox1, the progress of a step, OK when done.
    /// </summary>
    public class ErrorBox : VELRETORForm
    {
        public readonly TextBox textBox1 = new TextBox();
        public readonly ProgressBar progressBar1 = new ProgressBar();
        public readonly Button ButtonOK = new Button();
        private readonly Label stepLabel = new Label();
        public int NumbOfCompileStep = 1;
        public int ProcessingStep;

        public ErrorBox()
        {
            Text = PLC_Language.State_Compiling;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(420, 300);
            textBox1.Multiline = true;
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.ReadOnly = true;
            textBox1.SetBounds(10, 10, 400, 200);
            stepLabel.SetBounds(10, 215, 400, 20);
            progressBar1.SetBounds(10, 235, 400, 20);
            ButtonOK.SetBounds(150, 262, 120, 30);
            ButtonOK.Text = "OK";
            ButtonOK.DialogResult = DialogResult.OK;
            ButtonOK.Click += delegate { Close(); };
            AcceptButton = ButtonOK;
            Controls.AddRange(new Control[] { textBox1, stepLabel, progressBar1, ButtonOK });
        }

        /// <summary>
        /// Waits, the window shown again, until OK closes it. The window was open already (ShowWindow) while
        /// the compile ran: it stays the same window rather than becoming a new modal one.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (!IsHandleCreated)
                return base.ShowDialog();
            Visible = true;
            while (!IsDisposed && Visible)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return DialogResult;
        }

        /// <summary>Shows the next step of NumbOfCompileStep.</summary>
        public void RefreshStepNumb()
        {
            stepLabel.Text = ProcessingStep + " / " + NumbOfCompileStep;
            ProcessingStep++;
        }
    }

    /// <summary>Asks the kernel side whether the PLC may be edited now (false: not while it runs).</summary>
    public delegate bool EnableCallBack();

    public delegate void PrintDelegate();

    /// <summary>Which errors of a symbol import are still asked (the user can stop each kind).</summary>
    [Flags]
    public enum eAskUsr
    {
        Show_InvalidAddress = 1, Show_InvalidBase = 2, Show_InvalidLines = 4, Show_InvalidRefBit = 8, Show_InvalidRefOffs = 16,
        Show_InvalidSymbName = 32, Show_NCSymbOwrErr = 64, Show_NCSymbPasteErr = 128, Show_OverwriteErr = 256,
        AllEnable = 511,
    }

    /// <summary>Replaces whole words (symbol names) only: not inside a longer name.</summary>
    public static class Replacer
    {
        public static string StaticReplace(string text, string what, string replaceWith)
        {
            return System.Text.RegularExpressions.Regex.Replace(text, @"(?<![A-Za-z0-9_])" + System.Text.RegularExpressions.Regex.Escape(what) + @"(?![A-Za-z0-9_])",
                replaceWith.Replace("$", "$$"));
        }
    }
}
