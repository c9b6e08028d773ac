using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CalraDor;

namespace ZentaDex
{
    /// <summary>
    /// Example class showing the use of the TouchSideForm object
    /// </summary>
    public class SideFormTest2 : TouchSideForm
    {
        #region Private Members

        private System.ComponentModel.IContainer components;
        private Btn btn1;

        #endregion Private Members

        #region Constructors

        public SideFormTest2()
        {
            InitializeComponent();

            SetMyFormStyle();
        }

        #endregion Constructors

        #region Form Setup

        /// <summary>
        /// Handle setting/resetting the formas style on demand
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();

            SetMyFormStyle();
        }

        /// <summary>
        /// Apply the local version of form's style (not required in this example, but available for use if needed).
        /// </summary>
        private void SetMyFormStyle()
        {
            // Any infrequent control dimension calculating should be bracketed with SuspendLayout and ResumeLayout calls
            SuspendLayout();

            ResumeLayout();
        }
        #endregion Form Setup

        #region Component Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn1 = new Btn( this.components );
            this.SuspendLayout();

            this.btn1.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btn1.ButtonImage = null;
            this.btn1.InactiveBackColor = System.Drawing.SystemColors.ControlLight;
            this.btn1.InactiveBorderColor = System.Drawing.SystemColors.ControlLight;
            this.btn1.InactiveForeColor = System.Drawing.SystemColors.GrayText;
            this.btn1.Location = new System.Drawing.Point(3, 58);
            this.btn1.Name = "btn1";
            this.btn1.SelectedBackColor = System.Drawing.SystemColors.Highlight;
            this.btn1.SelectedForeColor = System.Drawing.SystemColors.HighlightText;
            this.btn1.Size = new System.Drawing.Size(107, 58);
            this.btn1.StayDown = false;
            this.btn1.TabIndex = 0;
            this.btn1.Text = "SideForm2";
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size( 160, 500 );
            this.Controls.Add( this.btn1 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SideFormTest2";
            this.Text = "SideFormTest2";
            this.ResumeLayout( false );
        }
        #endregion Component Designer generated code
    }
}
