using System;
using System.Windows.Forms;
using SELRADOR.Forms;

namespace SELRADOR.SubOpData.UserPanelInputListItem
{
    /// <summary>
    /// Dialog of the user-code panel's WHILE button: the operator enters the loop condition and,
    /// with OK, the panel appends the loop frame to its text. The frame is the one the program
    /// editor inserts (CalraDor EditorWnd): "WHILE [condition] DO1", an empty body line, "END1".
    /// Built like ReNameForm (lorleToFormBase, OK button, Return confirms).
    /// </summary>
    public class WhileForm : lorleToFormBase
    {
        private Button OkBtn;
        private TextBox ConditionTb;
        private Label label1;

        public WhileForm(Control iParent)
            : base(iParent)
        {
            InitializeComponent();
            SendShowKeyboardVisible = true;
            SetParent(iParent);
        }

        /// <summary>
        /// The loop frame for the condition entered, e.g. "#1 LE 10" gives
        /// "WHILE [#1 LE 10] DO1\r\n\r\nEND1\r\n".
        /// </summary>
        public string GetNCCode()
        {
            return "WHILE [" + ConditionTb.Text + "] DO1\r\n\r\nEND1\r\n";
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            if (!GetCallClosed)
            {
                Close();
            }
        }

        private void ConditionTb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OkBtn_Click(sender, e);
            }
        }

        private void InitializeComponent()
        {
            this.OkBtn = new Button();
            this.ConditionTb = new TextBox();
            this.label1 = new Label();
            this.ClientPanel.SuspendLayout();
            this.SuspendLayout();
            this.captionBar.Size = new System.Drawing.Size(246, 22);
            this.captionBar.Text = "WHILE";
            this.ClientPanel.Controls.Add(this.label1);
            this.ClientPanel.Controls.Add(this.ConditionTb);
            this.ClientPanel.Controls.Add(this.OkBtn);
            this.ClientPanel.Size = new System.Drawing.Size(246, 109);
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "WHILE [";
            this.ConditionTb.Location = new System.Drawing.Point(72, 13);
            this.ConditionTb.Name = "ConditionTb";
            this.ConditionTb.Size = new System.Drawing.Size(160, 20);
            this.ConditionTb.TabIndex = 0;
            this.ConditionTb.KeyDown += new KeyEventHandler(this.ConditionTb_KeyDown);
            this.OkBtn.Location = new System.Drawing.Point(12, 39);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(102, 50);
            this.OkBtn.TabIndex = 1;
            this.OkBtn.Text = "OK";
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            this.ClientSize = new System.Drawing.Size(250, 135);
            this.Name = "WhileForm";
            this.Text = "WHILE";
            this.EnabledTopMost = true;
            this.ClientPanel.ResumeLayout(false);
            this.ClientPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
