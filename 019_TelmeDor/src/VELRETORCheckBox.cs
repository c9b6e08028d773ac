/*
 * A flat CheckBox that paints itself: a box sized to the control's height at the left and its text
 * to the right, greyed when disabled. It refuses automatic sizing, so its set size is kept.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TelmeDor
{
    public class VELRETORCheckBox : CheckBox
    {
        #region 初期化
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        public VELRETORCheckBox()
        {
            // この呼び出しは、Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();

            this.TextAlign = System.Drawing.ContentAlignment.MiddleRight; // チェックボックスに文字列を表示，チック右側に置く
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        }
        #endregion

        #region プロパティ
        public override bool AutoSize // 表示／非表示design 影響 したくない
        {
            get { return base.AutoSize; }
            set
            {
                // Any assigned value is replaced with false, so the control keeps the size set in
                // code or in the designer.
                base.AutoSize = false;
            }
        }

        /// <summary>
        /// Static, so it applies to every instance. While it is false, OnPaint clears the control
        /// and paints everything itself; when true, the base paint runs first and only the box is
        /// drawn over it.
        /// </summary>
        static bool drawBase = false;
        #endregion

        #region OnPaint

        protected override void OnPaint(PaintEventArgs e)
        {
            if (drawBase)
            {
                base.OnPaint(e);
            }

            // The box is a square two pixels shorter than the client height, placed one pixel from
            // the top. For example, a client height of 20 gives an 18 by 18 box, with the text
            // starting at x 18.
            int size = this.ClientSize.Height - 2;
            Rectangle boundsBox = new Rectangle(new Point(0, 1), new Size(size, size));

            if (!drawBase)
            {
                e.Graphics.Clear(this.BackColor);
            }
            // ButtonState.Normal is zero, so the OR only adds Checked and, when the control is
            // disabled, Inactive.
            ControlPaint.DrawCheckBox(e.Graphics, boundsBox, (Checked ? ButtonState.Checked : ButtonState.Normal) | (this.Enabled ? ButtonState.Normal : ButtonState.Inactive));

            if (!drawBase && this.Text != string.Empty)
            {
                TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                Rectangle textBounds = new Rectangle(size, 1,
                                                     this.Width - size, this.Height - 2);
                TextRenderer.DrawText(e.Graphics, this.Text,
                       this.Font, textBounds,
                       this.Enabled ? this.ForeColor : SystemColors.GrayText, flags);
            }
        }
        #endregion  // OnPaint

        #region リソースの後処理
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
