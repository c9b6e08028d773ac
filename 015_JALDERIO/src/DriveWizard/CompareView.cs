/*
 * Sets up the runtime look of the side-by-side parameter compare panel: two tree views labelled A
 * and B, each with open, from-device and export buttons, copy buttons between the sets, and a
 * settings panel of check boxes. The constructor needs InitializeComponent to run first, because
 * that call creates every control field the later lines touch. It then replaces the designer
 * captions with resource strings, sets the default check box states and ends by calling
 * SetMyFormStyle. SetMyFormStyle is public and only assigns colours, so it can be called again
 * later to reapply them.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using CalraDor; 

using TelmeDor;

#pragma warning restore 1591

namespace JALDERIO.DriveWizard
{
    /// <summary>
    /// Panel class to compare two parameter sets side by side.
    /// </summary>
    public partial class CompareView : UserControl
    {
        /// <summary>
        /// Builds the controls and then overrides the designer values, so a caption or default set
        /// only in the designer is replaced here.
        /// </summary>
        public CompareView()
        {
            InitializeComponent();

            // The bar starts hidden, and its Maximum is raised from the default 100 to 101.
            pBar_Upload.Visible = false;
            pBar_Upload.Maximum = 101;

            // Two check boxes get no resource text and keep their English designer captions: the
            // TwinCAT startup format box and the S15/S16/S24 box.
            velretorButton_Compare.Text = ZentaDex_Resource.PAR_TXT_COMPARE;
            velretorButton_OpenA.Text = CommonText.MenuOpen;
            velretorButton_OpenB.Text = CommonText.MenuOpen;
            velretorButton_Export_A.Text = ZentaDex_Resource.SOE_TXT_EXPORT;
            velretorButton_Export_B.Text = ZentaDex_Resource.SOE_TXT_EXPORT;
            velretorButton_ParFromDeviceA.Text = ZentaDex_Resource.PAR_TXT_FROMDEVICE;
            velretorButton_ParFromDeviceB.Text = ZentaDex_Resource.PAR_TXT_FROMDEVICE;
            velretorButton_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS;
            velretorLabel_Settings.Text = ZentaDex_Resource.PAR_TXT_SETTINGS;
            checkBox_ParDiffOnly.Text = ZentaDex_Resource.PAR_TXT_SHOWPARDIFFONLY;
            checkBox_ValueOnly.Text = ZentaDex_Resource.PAR_TXT_NOCOMPSTARTUPORDER;
            // This caption joins two resource strings with ": ", so it follows the language of
            // both.
            checkBox_ExportSoEOldFormat.Text = ZentaDex_Resource.SOE_TXT_EXPORT + ": " + ZentaDex_Resource.ADVSETTING_EXPORTOLDSOE;

            // Defaults are to show all parameters and to include S15/S16/S24. The startup-order
            // box is checked and also disabled, so the user sees it but cannot clear it.
            checkBox_ParDiffOnly.Checked = false;
            checkBox_ValueOnly.Checked = true;
            checkBox_ValueOnly.Enabled = false;
            checkBox_ExportS15S16S24.Checked = true;

            // Both copy buttons are made enabled and visible here, whatever state the designer
            // gave them.
            velretorButton_Copy_A_to_B.Enabled = true;
            velretorButton_Copy_B_to_A.Enabled = true;
            
            velretorButton_Copy_A_to_B.Visible = true;
            velretorButton_Copy_B_to_A.Visible = true;
            
            // Colours are applied last, after every text and state above has been set.
            SetMyFormStyle();
        }

        /// <summary>
        /// Calls Suspend and ResumeLayout around the colour changes so layout runs once at the end,
        /// not after each assignment.
        /// </summary>
        public void SetMyFormStyle()
        {
            this.SuspendLayout();
            this.ForeColor = this.ForeColor;
            this.BackColor = this.BackColor;

            // The settings panel, its label and the check boxes take this control's own colours.
            // The buttons below use the shared Display palette.
            velretorPanel_Settings.SetColors(this.BackColor, this.ForeColor, this.BackColor);
            velretorLabel_Settings.ForeColor = this.ForeColor;
            velretorLabel_Settings.BackColor = this.BackColor;

            checkBox_ParDiffOnly.ForeColor = this.ForeColor;
            checkBox_ParDiffOnly.BackColor = this.BackColor;
            checkBox_ValueOnly.ForeColor = this.ForeColor;
            checkBox_ValueOnly.BackColor = this.BackColor;
            checkBox_ExportSoEOldFormat.ForeColor = this.ForeColor;
            checkBox_ExportSoEOldFormat.BackColor = this.BackColor;
            checkBox_ExportTwinCATFormat.ForeColor = this.ForeColor;
            checkBox_ExportTwinCATFormat.BackColor = this.BackColor;
            checkBox_ExportS15S16S24.ForeColor = this.ForeColor;
            checkBox_ExportS15S16S24.BackColor = this.BackColor;

            velretorButton_Compare.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_OpenA.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_OpenB.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_ParFromDeviceA.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_ParFromDeviceB.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_Export_A.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_Export_B.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_Copy_A_to_B.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_Copy_B_to_A.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);
            velretorButton_Settings.SetColors(Display.ColorActiveBack,
                              Display.ColorActiveText,
                              Display.ColorActiveBorder,
                              Display.ColorSelectedText);

            // Both trees are fixed at black on white, whatever this control's colours are.
            treeView_A.ForeColor = Color.Black;
            treeView_A.BackColor = Color.White;
            treeView_B.ForeColor = Color.Black;
            treeView_B.BackColor = Color.White;

            // Sets the panel border to black, replacing the GrayText colour set in the designer.
            velretorPanel_Settings.BorderColor = Color.Black;
            velretorPanel_Settings.BorderStyle = TelmeDor.VELRETORPanel.tBorderStyle.Single;
            this.ResumeLayout();
        }

        /// <summary>
        /// Adds no resize logic of its own. Resizing relies on the Anchor values set in the
        /// designer: the trees stretch vertically and the button rows stay at the top or bottom
        /// edges.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }
    }
}
