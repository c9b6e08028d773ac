/*
 * Shows two numeric boxes for one input: the inherited label carries the first address and a
 * second label carries the second, laid out as label, box, label, box across 280 px. Each box
 * reports its text with its index, 1 or 2, through InputTextChangedValue, and entering either box
 * raises the base focus event. DataTextChanged and DataValidateChanged copy the values and the
 * valid flags back from an InputDataDoubleTextBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELRADOR.InputData;

namespace SELRADOR.InputCtrl
{
    /// <summary>
    /// The control of an InputDataDoubleTextBox: two value boxes named by their addresses (a point)
    /// </summary>
    public class InputCtrlDoubleTextBox : InputCtrlBase
    {
        public delegate void InputTextChangedDelegate(object sender, EventArgs e, int iBoxIndex, string iText);

        private readonly TelmeDor.NumericTextBox textBox1;
        private readonly TelmeDor.NumericTextBox textBox2;
        private readonly Label label2;

        public InputCtrlDoubleTextBox(string iAddress, string iAddress1, string iAddress2, InputDataBase.eLinkType iLinkType, InputDataBase.eTagType iTagType,
            bool isRequired, bool isAllEnabled, bool isToleranceInput, bool iTextBox1Validated, bool iTextBox2Validated)
        {
            // Fixed layout: label1 spans 0–36, textBox1 40–130, label2 starts at 140, and textBox2
            // spans 180–270.
            label2 = new Label() { Text = iAddress2, AutoSize = true, Location = new Point(140, 4) };
            textBox1 = new TelmeDor.NumericTextBox() { Location = new Point(40, 1), Width = 90, AllEnabled = isAllEnabled };
            textBox2 = new TelmeDor.NumericTextBox() { Location = new Point(180, 1), Width = 90, AllEnabled = isAllEnabled };
            label1.Width = 36;
            Controls.Add(label2);
            Controls.Add(textBox1);
            Controls.Add(textBox2);
            Size = new Size(280, 34);
            Address = iAddress;
            LabelText = iAddress1;
            LinkType = iLinkType;
            TagType = iTagType;
            Required = isRequired;
            // The initial colours come from the caller's flags, not from a check of the text.
            textBox1.BackColor = iTextBox1Validated ? ActiveColor : InvalidColor;
            textBox2.BackColor = iTextBox2Validated ? ActiveColor : InvalidColor;
            // The index tells the listener which value changed;
            // InputDataDoubleTextBox.CtrlInputTextChanged takes this same shape.
            textBox1.TextChanged += (s, e) => { if (InputTextChangedValue != null) InputTextChangedValue(this, e, 1, textBox1.Text); };
            textBox2.TextChanged += (s, e) => { if (InputTextChangedValue != null) InputTextChangedValue(this, e, 2, textBox2.Text); };
            textBox1.Enter += (s, e) => InputFocusEventFire();
            textBox2.Enter += (s, e) => InputFocusEventFire();
        }

        public event InputTextChangedDelegate InputTextChangedValue;

        /// <summary>
        /// The setters skip the write when the box already holds the text, so a value the data
        /// echoes back after the box's own change ends the round trip instead of rewriting the box.
        /// </summary>
        public override string NCValue { get { return textBox1.Text; } set { if (textBox1.Text != value) textBox1.Text = value; } }
        public string NCValue2 { get { return textBox2.Text; } set { if (textBox2.Text != value) textBox2.Text = value; } }

        public void DataTextChanged(object sender, EventArgs e)
        {
            InputDataDoubleTextBox data = sender as InputDataDoubleTextBox;
            // Only an InputDataDoubleTextBox sender is copied, and both values are taken every
            // time.
            if (data == null) return;
            NCValue = data.NCValue;
            NCValue2 = data.NCValue2;
        }

        public void DataValidateChanged(object sender, EventArgs e)
        {
            InputDataDoubleTextBox data = sender as InputDataDoubleTextBox;
            if (data == null) return;
            // Each box is coloured from its own flag, so one box can show ActiveColor while the
            // other shows InvalidColor.
            textBox1.BackColor = data.TextBox1Validated ? ActiveColor : InvalidColor;
            textBox2.BackColor = data.TextBox2Validated ? ActiveColor : InvalidColor;
        }
    }
}
