/*
 * Builds a labelled numeric text-box input whose text becomes an NC word keyed by Address. The
 * full constructor chooses one of three layouts: full screen, multi-line or single-line. Key,
 * key-press and text-change events from the inner box are re-raised with this control as sender.
 * Data objects of type InputDataTextBox push text and validity in through DataTextChanged and
 * DataValidateChanged. Key presses on the box or on the control also call SavemyVELRETORFile.
 */
using SELRADOR.InputData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELRADOR.InputCtrl
{
    public class InputCtrlTextBox : InputCtrlBase
    {
        public delegate void InputKeyDownEvent(object sender, KeyEventArgs e);
        private InputKeyDownEvent _InputKeyDownEvent;

        public delegate void InputKeyUpEvent(object sender, KeyEventArgs e);
        private InputKeyUpEvent _InputKeyUpEvent;

        public delegate void InputKeyPressEvent(object sender, KeyPressEventArgs e);
        private InputKeyPressEvent _InputKeyPressEvent;

        public delegate void InputTextChangedEvent(object sender, EventArgs e);
        private InputTextChangedEvent _InputTextChangedEvent;

        private System.ComponentModel.IContainer components = null;
        protected TelmeDor.NumericTextBox textBox1;


        public double Maxval
        {
            get { return textBox1.MaxVal; }
        }

        public double MinVal
        {
            get { return textBox1.MinVal; }
        }

        public bool AllEnabled
        {
            get
            {
                return textBox1.AllEnabled;
            }
            set
            {
                textBox1.AllEnabled = value;
            }
        }

        public override bool Validation
        {
            get
            {
                if (textBox1.BackColor == InvalidColor)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                {
                    textBox1.BackColor = ActiveColor;
                }
                else //false
                {
                    textBox1.BackColor = InvalidColor;
                }
            }
        }

        public override bool LabelTextVisible
        {
            get { return label1.Visible; }
            set
            {
                label1.Visible = value;

                // With the label hidden, the box takes the label's position, so no empty label
                // space is left on the left.
                if (!value) textBox1.Location = label1.Location;
            }
        }

        public InputCtrlTextBox()
        {
            InitializeComponent();
        }

        public void DataTextChanged(object sender, EventArgs e)
        {
            if (sender is SELRADOR.InputData.InputDataTextBox)
            {
                NCValue = (sender as SELRADOR.InputData.InputDataTextBox).NCValue;
            }
        }

        public InputCtrlTextBox(string iNC_Address, string iNameText, bool iShowNCAddrBeforeText, bool iShowNCAddrAfterText, bool isRequired, InputDataBase.eLinkType iLinkType, InputDataBase.eTagType iTagType, bool isAllEnabled, bool isFullscreen, InputDataTextBox.eValueType iValueType, InputDataTextBox.eMaxValueType iMaxValueType, bool iUpperCase, bool isToleranceInput, bool isMultiLine, bool iValidated, bool iVisibleDecimal, bool iVisibleNegative, bool iVisibleIncrement)
        {
            this.InitializeComponent();

            this.Address = iNC_Address;
            this.textBox1.Multiline = isMultiLine;

            // Example: Address "F" and name "Feed" give "F Feed" when the before flag is set, or
            // "Feed [F]" for the after flag. When both flags are set, the before flag wins.
            if (iShowNCAddrBeforeText)
                this.LabelText = this.Address + " " + iNameText;
            else if (iShowNCAddrAfterText)
                this.LabelText = iNameText + " [" + this.Address + "]";
            else
                this.LabelText = iNameText;

            this.Required = isRequired;

            this.LinkType = iLinkType;
            this.TagType = iTagType;
            this.textBox1.AllEnabled = isAllEnabled;
            // Sets the back colour through Validation, so the initial state is visible
            // immediately.
            this.Validation = iValidated;

            // Full screen hides the label, fills the control and uses a 14-point font. It skips
            // the decimal, negative, increment, upper-case and tolerance settings of the else
            // branch.
            if (isFullscreen)
            {
                this.textBox1.ScrollBars = ScrollBars.Both;
                // A MaxLength of 0 lifts the standard TextBox length limit.
                this.textBox1.MaxLength = 0;
                label1.Visible = false;
                textBox1.Dock = DockStyle.Fill;
                this.textBox1.Location = new Point(0, 4);
                this.textBox1.Size = new System.Drawing.Size(this.Width - 4 - 4, this.Height - 4);
                this.textBox1.Font = new Font(this.textBox1.Font.FontFamily, 14);
            }
            else
            {
                this.textBox1.VisibleDecimal = iVisibleDecimal;
                this.textBox1.VisibleNegative = iVisibleNegative;
                this.textBox1.VisibleIncrement = iVisibleIncrement;

                if (isMultiLine)
                {
                    if (iUpperCase) this.textBox1.CharacterCasing = CharacterCasing.Upper;
                    this.textBox1.ScrollBars = ScrollBars.Both;
                    this.textBox1.MaxLength = 0;
                    label1.Visible = false;
                    textBox1.Dock = DockStyle.Fill;
                    this.textBox1.Location = new Point(0, 4);
                    // Multi-line mode forces the whole control to 400 pixels tall before sizing
                    // the box.
                    int newHeight = 400;
                    this.Size = new System.Drawing.Size(this.Width, newHeight);
                    this.textBox1.Size = new System.Drawing.Size(this.Width - 4 - 4, this.Height - 4);
                }
                else //보통
                {
                    // Single-line boxes are capped at 22 characters, replacing the designer's
                    // value of 10.
                    this.textBox1.MaxLength = 22;
                }

                textBox1.ToleranceInput = isToleranceInput;
            }
        }

        public void SetHeight(int ctrlHeight)
        {
            this.Size = new System.Drawing.Size(this.Width, ctrlHeight);
        }

        public void UpdateInputCtrlTextBoxMaxValue(System.Double maxValue)
        {
            textBox1.MaxVal = maxValue;
        }

        public override string NCWord
        {
            get
            {
                // Empty text gives an empty word. Multi-line text or a one-character address is
                // concatenated directly, and longer addresses get "=". Example: "X" and "10" give
                // "X10", while "FEED" and "5" give "FEED=5".
                if (textBox1.Text.Length > 0)
                {
                    if (textBox1.Multiline) return Address + textBox1.Text;
                    else if (Address.Length < 2)
                        return Address + textBox1.Text;
                    else
                        return Address + "=" + textBox1.Text;
                }
                return "";
            }
        }

        public override string LabelNCWord
        {
            get
            {
                // Same rule as NCWord, but the label text takes the address's place. Example:
                // label "S" and text "100" give "S100".
                if (label1.Text.Length > 0)
                {
                    if (label1.Text.Length < 2)
                        return label1.Text + textBox1.Text;
                    else
                        return label1.Text + "=" + textBox1.Text;
                }
                return "";
            }
        }

        public override string NCValue
        {
            get
            {
                return textBox1.Text;
            }
            set
            {
                // Assigns only when the value differs, so pushing an unchanged value runs none of
                // the handlers chained to the box's text.
                if (textBox1.Text != value)
                {
                    textBox1.Text = value;
                }
            }
        }

        private void isFocus_Click(object sender, EventArgs e)
        {
            InputFocusEventFire();
        }

        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            textBox1.Focus();
            InputFocusEventFire();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Forwards focus from the container to the inner box so typing goes there.
            textBox1.Focus();
            InputFocusEventFire();
        }

        public event InputKeyDownEvent InputKeyDownValue
        {
            add { _InputKeyDownEvent += value; }
            remove { _InputKeyDownEvent -= value; }
        }

        public event InputKeyUpEvent InputKeyUpValue
        {
            add { _InputKeyUpEvent += value; }
            remove { _InputKeyUpEvent -= value; }
        }

        public event InputKeyPressEvent InputKeyPressValue
        {
            add { _InputKeyPressEvent += value; }
            remove { _InputKeyPressEvent -= value; }
        }

        public event InputTextChangedEvent InputTextChangedValue
        {
            add { _InputTextChangedEvent += value; }
            remove { _InputTextChangedEvent -= value; }
        }


        #region INPUT EVENT
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_InputKeyPressEvent != null)
            {
                // Re-raised with this control as sender, not textBox1. The other re-raised key and
                // text events below do the same.
                _InputKeyPressEvent(this, e);
            }
        }

        private void textBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if (_InputKeyUpEvent != null)
            {
                _InputKeyUpEvent(this, e);
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // In single-line mode, Enter becomes a Tab to move to the next field. Multi-line boxes
            // keep Enter for new lines.
            if (e.KeyCode == Keys.Return && !textBox1.Multiline)
            {
                SendKeys.Send("{TAB}");
            }

            if (_InputKeyDownEvent != null)
            {
                _InputKeyDownEvent(this, e);
            }
            // Runs after listeners have seen the key.
            SavemyVELRETORFile(sender, e);
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            // Calls the base OnGotFocus, not this class's override, so the override's own
            // textBox1.Focus call is not re-entered.
            base.OnGotFocus(e);
            textBox1.Focus();
            InputFocusEventFire();
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
            InputLeaveEventFire();
        }

        private void textBox1_Validating(object sender, CancelEventArgs e)
        {
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (_InputTextChangedEvent != null)
            {
                _InputTextChangedEvent(this, e);
            }
        }

        public void DataValidateChanged(object sender, EventArgs e)
        {
            if (sender is SELRADOR.InputData.InputDataTextBox)
            {
                this.Validation = (sender as SELRADOR.InputData.InputDataTextBox).Validation;
            }
        }

        #endregion

        #region Public Method

        public override void SetMinimalSize()
        {
            // Shrinks the box to 60 % of its current width, so each call compounds. Example: 100
            // becomes 60, then 36.
            int width = Convert.ToInt32(textBox1.Width * 0.6);
            textBox1.Width = width;

            if (!label1.Visible)
            {
                textBox1.Location = label1.Location;
            }
            else
            {
                textBox1.Location = new Point(label1.Location.X + label1.Width + 2, textBox1.Location.Y);
            }

            // The control ends two pixels to the right of the box.
            this.Width = textBox1.Location.X + textBox1.Width + 2;
        }
        #endregion
        protected override void InputCtrlBase_SizeChanged(object sender, EventArgs e)
        {
            // Right-aligns the box with GapBeetweenControls to its right, and the label fills the
            // space to its left.
            textBox1.Location = new Point(this.Width - textBox1.Width - GapBeetweenControls, textBox1.Location.Y);
            label1.Width = textBox1.Location.X - label1.Location.X - GapBeetweenControls;
        }

        private void InputCtrlTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys reaching the container itself also go through the same save call as the box's
            // KeyDown.
            SavemyVELRETORFile(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer defaults have limits off, both MaxVal and MinVal at 0, and decimals and
        /// negatives shown. The constructor's settings then override some of these.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TelmeDor.NumericTextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 4);
            this.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.label1_MouseClick);
            // 
            // textBox1
            // 
            this.textBox1.AllEnabled = false;
            this.textBox1.AutoBackColor = false;
            this.textBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.textBox1.LimitValEnable = false;
            this.textBox1.Location = new System.Drawing.Point(178, 1);
            this.textBox1.MaxLength = 10;
            this.textBox1.MaxVal = 0D;
            this.textBox1.MinVal = 0D;
            this.textBox1.Name = "textBox1";
            this.textBox1.TabIndex = 3;
            this.textBox1.VisibleDecimal = true;
            this.textBox1.VisibleHashMark = false;
            this.textBox1.VisibleIncrement = false;
            this.textBox1.VisibleNegative = true;
            this.textBox1.Click += new System.EventHandler(this.isFocus_Click);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            this.textBox1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox1_Validating);
            // 
            // InputCtrlTextBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.textBox1);
            this.Name = "InputCtrlTextBox";
            this.Size = new System.Drawing.Size(280, 35);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InputCtrlTextBox_KeyDown);
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
