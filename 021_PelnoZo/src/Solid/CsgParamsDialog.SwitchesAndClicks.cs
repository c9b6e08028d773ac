/*
 * Connects the dialog's controls to callers and to one another. Boolean properties expose check
 * boxes MCSwitch45 through MCSwitch60 and checkshock. Paramerror and Parerr expose the shared
 * error flag and error code that the dialog's text-box getters fill in on bad input. Event
 * handlers keep two pairs of controls in step: MCQuality with the Resolution text box, and
 * MCstepRes with usernumtextbox1. MCstepRes holds the step value multiplied by 100, while
 * usernumtextbox1 shows it unscaled, converted by ChangeMCstepRes in one direction and
 * Changeusernumtextbox1 in the other.
 */
using System;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;


namespace PelnoZo.Solid
{
    public partial class CsgParamsDialog : TouchRealForm
    {

        /// <summary>
        /// Each MCSwitchNNc property in this run reads the matching check box's Checked state and
        /// writes it back as either Checked or Unchecked, so a setter never leaves a box
        /// Indeterminate; the same pattern repeats through MCSwitch60c.
        /// </summary>
        public bool MCSwitch45c
        {
            get { return Convert.ToBoolean(MCSwitch45.Checked); }
            set
            {
                if (value == true) MCSwitch45.CheckState = CheckState.Checked;
                else MCSwitch45.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch46c
        {
            get { return Convert.ToBoolean(MCSwitch46.Checked); }
            set
            {
                if (value == true) MCSwitch46.CheckState = CheckState.Checked;
                else MCSwitch46.CheckState = CheckState.Unchecked;
            }
        }
        public bool MCSwitch47c
        {
            get { return Convert.ToBoolean(MCSwitch47.Checked); }
            set
            {
                if (value == true) MCSwitch47.CheckState = CheckState.Checked;
                else MCSwitch47.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch48c
        {
            get { return Convert.ToBoolean(MCSwitch48.Checked); }
            set
            {
                if (value == true) MCSwitch48.CheckState = CheckState.Checked;
                else MCSwitch48.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch49c
        {
            get { return Convert.ToBoolean(MCSwitch49.Checked); }
            set
            {
                if (value == true) MCSwitch49.CheckState = CheckState.Checked;
                else MCSwitch49.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch50c
        {
            get { return Convert.ToBoolean(MCSwitch50.Checked); }
            set
            {
                if (value == true) MCSwitch50.CheckState = CheckState.Checked;
                else MCSwitch50.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch51c
        {
            get { return Convert.ToBoolean(MCSwitch51.Checked); }
            set
            {
                if (value == true) MCSwitch51.CheckState = CheckState.Checked;
                else MCSwitch51.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch52c
        {
            get { return Convert.ToBoolean(MCSwitch52.Checked); }
            set
            {
                if (value == true) MCSwitch52.CheckState = CheckState.Checked;
                else MCSwitch52.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch53c
        {
            get { return Convert.ToBoolean(MCSwitch53.Checked); }
            set
            {
                if (value == true) MCSwitch53.CheckState = CheckState.Checked;
                else MCSwitch53.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch54c
        {
            get { return Convert.ToBoolean(MCSwitch54.Checked); }
            set
            {
                if (value == true) MCSwitch54.CheckState = CheckState.Checked;
                else MCSwitch54.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch55c
        {
            get { return Convert.ToBoolean(MCSwitch55.Checked); }
            set
            {
                if (value == true) MCSwitch55.CheckState = CheckState.Checked;
                else MCSwitch55.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch56c
        {
            get { return Convert.ToBoolean(MCSwitch56.Checked); }
            set
            {
                if (value == true) MCSwitch56.CheckState = CheckState.Checked;
                else MCSwitch56.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch57c
        {
            get { return Convert.ToBoolean(MCSwitch57.Checked); }
            set
            {
                if (value == true) MCSwitch57.CheckState = CheckState.Checked;
                else MCSwitch57.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch58c
        {
            get { return Convert.ToBoolean(MCSwitch58.Checked); }
            set
            {
                if (value == true) MCSwitch58.CheckState = CheckState.Checked;
                else MCSwitch58.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch59c
        {
            get { return Convert.ToBoolean(MCSwitch59.Checked); }
            set
            {
                if (value == true) MCSwitch59.CheckState = CheckState.Checked;
                else MCSwitch59.CheckState = CheckState.Unchecked;
            }
        }

        public bool MCSwitch60c
        {
            get { return Convert.ToBoolean(MCSwitch60.Checked); }
            set
            {
                if (value == true) MCSwitch60.CheckState = CheckState.Checked;
                else MCSwitch60.CheckState = CheckState.Unchecked;
            }
        }

        void SelectCubeB_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Wraps the shared error field; text-box getters such as SectionSplitterNumboxc set it to
        /// true on bad input and never back to false, so a caller has to write false here before
        /// reading a fresh set of values if earlier failures should not count.
        /// </summary>
        public bool Paramerror
        {
            get { return error; }
            set
            {
                if (value == true) error = true;
                else error = false;
            }
        }

        /// <summary>
        /// Same check-box mapping as the switch properties, for checkshock.
        /// </summary>
        public bool checkshockdraw
        {
            get { return Convert.ToBoolean(checkshock.Checked); }
            set
            {
                if (value == true) checkshock.CheckState = CheckState.Checked;
                else checkshock.CheckState = CheckState.Unchecked;
            }
        }


        /// <summary>
        /// Wraps the error code field; the text-box getters store 4 here whenever they also set the
        /// error flag.
        /// </summary>
        public int Parerr
        {
            get { return Parerror; }
            set { Parerror = value; }

        }

        /// <summary>
        /// This function is called when the OK button is pressed.
        /// </summary>
        private void OK_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it and makes ShowDialog
            // return OK.
            this.DialogResult = DialogResult.OK;


        }

        private void captionBar_Click(object sender, System.EventArgs e)
        {
        }
        private void CheckInvertXCoord_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void checkBox44_CheckedChanged(object sender, System.EventArgs e)
        {

        }



        /// <summary>
        /// Copies MCQuality's current value into the Resolution box as the mouse moves over the
        /// control, so the text follows the value; if the conversion throws, the box shows 64
        /// instead.
        /// </summary>
        private void MCQuality_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Resolution.Text = Convert.ToString(MCQuality.Value);

            }
            catch
            {
                Resolution.Text = "64";

            }

        }


        /// <summary>
        /// Reverse direction of MCQuality_MouseMove: parses the Resolution text as an integer in
        /// the current culture and pushes it into MCQuality. Non-numeric text, or a number the
        /// control refuses to take, ends in the catch, which puts MCQuality at 64.
        /// </summary>
        private void Resolution_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                MCQuality.Value = Convert.ToInt32(Resolution.Text);

            }
            catch
            {
                MCQuality.Value = 64;

            }



        }

        /// <summary>
        /// Same handler name with other event argument types; these overloads do nothing.
        /// </summary>
        private void Resolution_KeyDown(object sender, KeyPressEventArgs e)
        {

        }

        private void Resolution_KeyDown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// This function is called to check if the value of step resolution is correct. If the value isn't okay, sets it to 1.0.
        /// Changes the value in the scrollbar.
        /// </summary>
        private void ChangeMCstepRes(float Sval)
        {
            try
            {
                // Accepts step values from 0 to 10 inclusive and stores them multiplied by 100,
                // e.g. 2.5 becomes 250 and 10 becomes 1000; anything outside that range is stored
                // as 100, the position that stands for 1.0.
                if ((Sval <= 10) && (Sval >= 0))
                {
                    if (Sval == 0)
                    {
                        MCstepRes.Value = 0;
                    }
                    else
                    {
                        float scaled = Sval;
                        scaled = scaled * 100;
                        // Convert.ToInt32 rounds to the nearest integer with ties to even, so
                        // 0.125 scales to 12.5 and is stored as 12.
                        MCstepRes.Value = Convert.ToInt32(scaled);
                    }
                }
                else { MCstepRes.Value = 100; }
            }
            catch
            {
                // Any exception from the assignment, such as a position the control rejects, also
                // leaves MCstepRes at 100.
                MCstepRes.Value = 100;
            }
        }

        private void Changeusernumtextbox1()
        {
            try
            {
                // Inverse of ChangeMCstepRes: a position from 0 to 1000 is divided by 100 and
                // shown, e.g. 250 shows as 2.5. A position of 0 shows "0", and anything outside
                // the range shows "1".
                if ((MCstepRes.Value >= 0) && (MCstepRes.Value <= 1000))
                {
                    if (MCstepRes.Value > 0)
                    {
                        float Scale = Convert.ToSingle(MCstepRes.Value) / 100.0f;
                        // Convert.ToString follows the current culture, so the box may show a
                        // decimal comma; usernumtextbox1c turns commas into dots when the value is
                        // read.
                        usernumtextbox1.Text = Convert.ToString(Scale);
                    }
                    else { usernumtextbox1.Text = "0"; }
                }
                else { usernumtextbox1.Text = "1"; }
            }
            catch
            {
                usernumtextbox1.Text = "1";
            }
        }

        /// <summary>
        /// Mouse movement and Scroll both call the same refresh, so the text box is updated
        /// whichever way the position changes.
        /// </summary>
        private void MCstepRes_MouseMove(object sender, MouseEventArgs e)
        {
            Changeusernumtextbox1();

        }

        /// <summary>
        /// Only text that float.TryParse accepts in the current culture is pushed to MCstepRes;
        /// text that does not parse leaves the control where it was.
        /// </summary>
        private void usernumtextbox1_KeyDown(object sender, KeyEventArgs e)
        {
            float sval;
            if (float.TryParse(usernumtextbox1.Text, out sval)) ChangeMCstepRes(sval);
        }

        /// <summary>
        /// Same conversion as the KeyEventArgs overload above, for wiring that passes plain
        /// EventArgs.
        /// </summary>
        private void usernumtextbox1_KeyDown(object sender, System.EventArgs e)
        {
            float sval;
            if (float.TryParse(usernumtextbox1.Text, out sval)) ChangeMCstepRes(sval);
        }



        private void MCstepRes_Scroll(object sender, System.EventArgs e)
        {
            Changeusernumtextbox1();

        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components container, when there is one, before the
            // base form disposes itself.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

    }
}
