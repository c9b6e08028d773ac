/*
 * Shows a help page inside the form: the constructor points a WebBrowser at OpglHelp.htm in the
 * application's startup folder and docks it to fill the client panel.
 */
using CalraDor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoZo.Solid
{
    public class CsgHelp : TouchForm
    {
        private WebBrowser helpview = new WebBrowser();
        public CsgHelp()
        {
            this.InitializeComponent();
            //WEB-HELPを読み込む
            string exeDIRECTORY;
            try
            {
                exeDIRECTORY = Application.StartupPath;
            }
            catch (NotSupportedException)
            {
                // この例外は、このメソッドに強制的に渡されるパスまたはファイル名に、コロン (:) 
                // など、現在のコンピュータでサポートされていない形式が
                // 含まれている場合に発生します。
                exeDIRECTORY = string.Empty;
            }
            try
            {
                this.helpview.Url = new Uri("file" + Uri.SchemeDelimiter + exeDIRECTORY + "/OpglHelp.htm");
            }
            catch (UriFormatException)
            {
            }
            this.helpview.Dock = DockStyle.Fill;
            this.ClientPanel.Controls.Add(this.helpview);
        }

        private IContainer components;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード 

        /// <summary>
        /// デザイナサポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // captionBar
            // 
            this.captionBar.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.captionBar.Size = new System.Drawing.Size(736, 22);
            this.captionBar.Text = "SolidGraph Help";
            // 
            // ClientPanel
            // 
            this.ClientPanel.Size = new System.Drawing.Size(736, 454);
            // 
            // CsgHelp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(740, 480);
            this.ClientSizeMain = new System.Drawing.Size(736, 454);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "CsgHelp";
            this.SavedBounds = new System.Drawing.Rectangle(15, 64, 740, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
