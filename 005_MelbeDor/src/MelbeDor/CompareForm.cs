/*
 * Resizable window that shows a LadderComp control, built from a file name and the PC-version flag
 * and filling the client area. On its first paint the window takes its caption from that control's
 * Text, and Esc closes it.
 */
using System.Windows.Forms;
using System.Drawing;
using TelmeDor;
using MelbeDor.PlcEmu;

namespace MelbeDor {
	public class CompareForm : VELRETORForm {
        /// <summary>
        /// Lets OnPaint copy the caption only once, after the ladder control exists and has set its
        /// Text.
        /// </summary>
        private bool bPaint = false;
        private LadderComp ladder;

		#region Dispose() の作成
        private System.ComponentModel.IContainer components;
        public CompareForm(string initFileName, bool iPCVersion)
        {
            InitializeComponent();
            CloseReally = true;
            this.MaximizeBox = true;

            ladder = new LadderComp(initFileName, iPCVersion);
            ladder.XPLocationExamine = false;
            ladder.Dock = DockStyle.Fill;
            ladder.Visible = true;
            this.Controls.Add(ladder);
            // KeyPreview routes Esc to OnKeyDown even while the ladder control has focus.
            KeyPreview = true;
        }

        /// <summary>Esc closes the dialog, as it closes RenumberForm (the bar's Close key is greyed while it is shown modal).</summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape)
                Close();
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e) {
            if (!bPaint) {
                bPaint = true;
                this.Text = ladder.Text;
            }
            base.OnPaint(e);
        }


        #endregion
        #region ﾌｫｰﾑ ﾃﾞｻﾞｲﾅで作成したコード
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CompareForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.Name = "CompareForm";
            this.Text = "CompareForm";
            this.ResumeLayout(false);

        }
		#endregion
    }
}
