/*
 * Dialog for entering a diameter range and an overall angle range, kept in public double fields.
 * Callers set MinDiam, MaxDiam, MinAngle and MaxAngle. The text boxes are filled from these fields
 * in the constructor and again in OnLoad. OK parses the boxes back into the fields and closes with
 * DialogResult.OK. Numbers are shown with a point and read back using the current culture's
 * separator. Colors from CalraDor.Display are reapplied whenever the form style is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace WelvoNia
{
	public partial class SelectCCform : CalraDor.TouchRealForm
	{
        /// <summary>
        /// These are the defaults shown until a caller overwrites them; MinDiam, declared in the
        /// designer part, starts at 0.
        /// </summary>
        public double MaxDiam =  3000;
        public double MinAngle =  360;
        public double MaxAngle =  360;

		public SelectCCform(Control parentControl)
		{
			InitializeComponent();

            
            this.CloseReally = true;

            // A comma from the current culture is shown as a point, so 2.5 in a comma culture
            // reads "2.5", not "2,5".
            this.textboxMin.Text = MinDiam.ToString().Replace(",",".");
            this.textboxMax.Text = MaxDiam.ToString().Replace(",", ".");

            this.textboxAngleMin.Text = MinAngle.ToString().Replace(",", ".");
            this.textboxAngleMax.Text = MaxAngle.ToString().Replace(",", ".");
            
		
            // Centers the form over parentControl in its parent's coordinates; a parent 500 wide
            // and a form 300 wide give X = parentControl.Left + 100.
            Point Pnt = new Point(parentControl.Left + (parentControl.Width - this.Width) / 2,
                                  parentControl.Top + (parentControl.Height - this.Height) / 2);
            // Adds each ancestor's Left and Top, moving the point from the parent's client
            // coordinates toward the outermost ancestor's position; border and caption sizes are
            // not added.
            for (Control act = parentControl.Parent; act != null; act = act.Parent)
            {
                Pnt.X += act.Left;
                Pnt.Y += act.Top;
            }

            this.Location = Pnt;

            labelAngle.Text = FDXFConvert_Language.WindowCircleRangeAngle;
            labelAngleMin.Text = FDXFConvert_Language.WindowCircleMin + ":";
            labelAngleMax.Text = FDXFConvert_Language.WindowCircleMax + ":";
            labelDiam.Text = FDXFConvert_Language.WindowCircleRangeDia;
            // The diameter labels reuse the angle labels' localized text, which already ends in
            // the colon.
            labelMin.Text = labelAngleMin.Text;
            labelMax.Text = labelAngleMax.Text;

            buttonCancel.Text = CommonText.TextMenuCancel;
            buttonOK.Text = CommonText.TextMenuOk;
            this.Text = FDXFConvert_Language.WindowCircle;

            SetMyFormStyle();
		}

        /// <summary>
        /// Reapplies this form's own colors after the base style, so a style change also reaches
        /// the buttons and edit boxes.
        /// </summary>
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

        private void SetMyFormStyle()
        {
            this.SuspendLayout();
            ClientPanel.BackColor = this.BackColor;

            buttonOK.SetColors(CalraDor.Display.ColorActiveBack, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedBack);
            buttonCancel.SetColors(CalraDor.Display.ColorActiveBack, this.ForeColor, CalraDor.Display.ColorActiveBorder, CalraDor.Display.ColorSelectedBack);

            this.textboxMin.BackColor = CalraDor.Display.ColorEditBack;
            this.textboxMin.ForeColor = CalraDor.Display.ColorEditText;

            this.textboxMax.BackColor = CalraDor.Display.ColorEditBack;
            this.textboxMax.ForeColor = CalraDor.Display.ColorEditText;

            this.textboxAngleMin.BackColor = CalraDor.Display.ColorEditBack;
            this.textboxAngleMin.ForeColor = CalraDor.Display.ColorEditText;

            this.textboxAngleMax.BackColor = CalraDor.Display.ColorEditBack;
            this.textboxAngleMax.ForeColor = CalraDor.Display.ColorEditText;

            this.ResumeLayout();
        }



        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // Refilled at load because callers may set the fields after construction, and
                // those values would otherwise not appear.
                this.textboxMin.Text = MinDiam.ToString().Replace(",", ".");
                this.textboxMax.Text = MaxDiam.ToString().Replace(",", ".");
                this.textboxAngleMin.Text = MinAngle.ToString().Replace(",", ".");
                this.textboxAngleMax.Text = MaxAngle.ToString().Replace(",", ".");
            }
            catch
            {
            }
            base.OnLoad(e);
        }

		private void buttonOK_Click(object sender, EventArgs e)
		{
            try
            {
                // This reverses the display step, turning the point into the culture's separator
                // before parsing; in a comma culture "2.5" becomes "2,5" and parses to 2.5.
                String act = this.textboxMin.Text.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                this.MinDiam = Convert.ToDouble(act, System.Globalization.NumberFormatInfo.CurrentInfo);
                act = this.textboxMax.Text.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                this.MaxDiam = Convert.ToDouble(act, System.Globalization.NumberFormatInfo.CurrentInfo);
                act = this.textboxAngleMin.Text.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                this.MinAngle = Convert.ToDouble(act, System.Globalization.NumberFormatInfo.CurrentInfo);
                act = this.textboxAngleMax.Text.Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                this.MaxAngle = Convert.ToDouble(act, System.Globalization.NumberFormatInfo.CurrentInfo);
            }
            catch (Exception ex)
            {
                // If parsing fails the dialog stays open, but fields parsed before the failing box
                // keep their new values.
                VELRETORMessageBox.Show("Error: " + ex.Message);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

	}
}
