/*
 * Shows a small pop-up that asks for one line of text under a title, with OK and Cancel buttons,
 * and can add extra labelled fields, a two-item combo box and a read-only copyable title. The
 * constructor climbs from the given control to the nearest VELRETORFormBase or
 * VELRETORFormPanelBase, adds up the offsets it passes, and ties the soft-key menu to that owner.
 * OnLoad measures the title, then resizes and centres the controls and the window over the owner,
 * and the first OnPaint focuses the field. Keys, buttons and menu items all end in miOK_Command or
 * miCANCEL_Command, which store the text in strText and set DialogResult before closing, so
 * TextValue still answers after OnClosed has disposed the field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace TelmeDor {
    public class VELRETORPopUpForm : VELRETORFormBase {
        /// <summary>
        /// Shows the title. EnabledCopyText swaps it out of Controls for textBoxLabel, and swaps it
        /// back when turned off.
        /// </summary>
        private VELRETORLabel velretorLabel1;
        private VELRETORButton velretorButtonOK;
        private VELRETORButton velretorButtonCancel;
        private NumericTextBox textBox1;
        /// <summary>
        /// When true, textBox1_KeyPress lets through only the keys that textBox1_KeyDown marked in
        /// bNumber.
        /// </summary>
        private bool onlyNumber = false;
        private bool decNumber = false;
        /// <summary>
        /// Set by textBox1_KeyDown for each key and read by textBox1_KeyPress, which fires after it
        /// for the same key.
        /// </summary>
        private bool bNumber = false;
        /// <summary>
        /// Stays true until OK or Cancel runs. While it is true, OnClosing empties the field, so a
        /// close by any other route returns "".
        /// </summary>
        private bool bCloseWithoutEvent = true;
        private bool bCopy = false;
        /// <summary>
        /// Read-only copy of the title, created the first time EnabledCopyText is turned on and
        /// disposed in DisposeAll and OnClosed.
        /// </summary>
        private NumericTextBox textBoxLabel = null;
        /// <summary>
        /// OnResize keeps the window at least this size. OnLoad raises minWidth when the title is
        /// wider than the client area.
        /// </summary>
        private int minWidth = 160;
        private int minHeight = 120;
        /// <summary>
        /// Last confirmed text. TextValue returns it once textBox1 has been disposed.
        /// </summary>
        private string strText = "";
        /// <summary>
        /// False until the first OnPaint after OnLoad, which focuses the field and recentres the
        /// window once.
        /// </summary>
        private bool bPaint = false;
        private Rectangle rectParent;
        /// <summary>
        /// Sum of the Left/Top of each control climbed in the constructor below the owner. OnLoad
        /// adds half of it to the centring rectangle.
        /// </summary>
        private Point sumLoc = new Point(0, 0);
        /// <summary>
        /// Number of extra label and field pairs. Zero means the two arrays are null.
        /// </summary>
        private int limitControl = 0;
        private NumericTextBox[] textBoxArray = null;
        private System.Windows.Forms.Label[] labelArray = null;
        /// <summary>
        /// Kept so OnLoad can apply the password character again after base.OnLoad.
        /// </summary>
        private char chPass = (char)0;
        private bool bFileSelect = false;
        /// <summary>
        /// Combo index in and out: OnLoad pushes it to the combo if it is in range, and
        /// miOK_Command reads it back.
        /// </summary>
        private int selComboIndex = 0;
        private VELRETORComboBox combo = null;

        /// <summary>
        /// The getter reads the live field while it exists and otherwise strText. The setter writes
        /// to textBox1, so it needs the field to exist, which holds only until OnClosed sets it to
        /// null.
        /// </summary>
        public string TextValue
        {
            get { 
                if(this.textBox1 != null && !this.textBox1.IsDisposed) {
                    return this.textBox1.Text;
                }
                else {
                    return this.strText;
                }
            }
            set { 
                this.strText = value;
                this.textBox1.Text = value;
            }
        }
        /// <summary>
        /// On the first enable it creates the combo with textBox1's bounds, 5 px below it, preset
        /// to index 0. Before load it also grows the form and moves both buttons down by the combo
        /// height. Turning it off only removes the combo from Controls, so it is reused if turned
        /// on again.
        /// </summary>
        public bool NeedFileSelect
        {
            get { return this.bFileSelect; }
            set {
                if(this.bFileSelect != value) {
                    this.bFileSelect = value;
                    if(value && this.combo == null) {
                        this.combo = new VELRETORComboBox();
                        this.combo.Bounds = this.textBox1.Bounds;
                        this.combo.Top = this.textBox1.Top + this.textBox1.Height + 5;
                        this.combo.Items.Add("Normal");
                        this.combo.Items.Add("lorleTo");
                        this.combo.SelectedIndex = 0;
                        this.selComboIndex = 0;
                        if(!this.GetAfterLoad()) {
                            this.Height += this.combo.Height;
                            this.velretorButtonOK.Top += this.combo.Height;
                            this.velretorButtonCancel.Top += this.combo.Height;
                        }
                    }
                    if(value && !this.Controls.Contains(this.combo)) {
                        this.Controls.Add(this.combo);
                    }
                    if(!value && this.Controls.Contains(this.combo)) {
                        this.Controls.Remove(this.combo);
                    }
                }
            }
        }
        /// <summary>
        /// Only stores the value. The combo receives it in OnLoad, and it is read back from the
        /// combo only on OK.
        /// </summary>
        public int SelectedIndex
        {
            get { return this.selComboIndex; }
            set { this.selComboIndex = value; }
        }
        /// <summary>
        /// Needs textBox1 to exist. The value is also kept in chPass because OnLoad applies it
        /// again after the base load.
        /// </summary>
        public char PasswordChar
        {
            set {
                this.chPass = value;
                this.textBox1.PasswordChar = value;
            }
        }
        public int TextMaxLength
        {
            get { return this.textBox1.MaxLength; }
            set {
                this.textBox1.MaxLength = value;
            }
        }
        /// <summary>
        /// Keeps the copyable title box, when one exists, in step with the label.
        /// </summary>
        public string TextTitle
        {
            get { return this.velretorLabel1.Text; }
            set {
                this.velretorLabel1.Text = value;
                if(this.textBoxLabel != null) {
                    this.textBoxLabel.Text = value;
                }
            }
        }
        public string TextCaption
        {
            get { return this.Text; }
            set {
                this.Text = value;
            }
        }
        /// <summary>
        /// A positive count replaces both arrays with new fields and labels in the edit and form
        /// colours. They are added to Controls only in OnLoad, so the count must be set before the
        /// form is shown. Zero or a negative value clears the count and sets both arrays to null.
        /// For example, 2 creates textBoxArray[0..1] and labelArray[0..1].
        /// </summary>
        public int LimitControlNumber
        {
            get { return this.limitControl; }
            set {
                if(value > 0) {
                    this.limitControl = value;
                    this.textBoxArray = new NumericTextBox[this.limitControl];
                    this.labelArray = new System.Windows.Forms.Label[this.limitControl];
                    for(int i = 0; i < this.limitControl; i++) {
                        this.textBoxArray[i] = new NumericTextBox();
                        this.textBoxArray[i].AllEnabled = true;
                        this.textBoxArray[i].BackColor = VELRETORColors.EditBackColor;
                        this.textBoxArray[i].ForeColor = VELRETORColors.EditTextColor;
                        this.labelArray[i] = new System.Windows.Forms.Label();
                        this.labelArray[i].BackColor = VELRETORColors.ActiveFormColor;
                        this.labelArray[i].ForeColor = VELRETORColors.ActiveTextColor;
                    }
                }
                else {
                    this.limitControl = 0;
                    this.textBoxArray = null;
                    this.labelArray = null;
                }
            }
        }
        /// <summary>
        /// Returns null for an index outside 0..limitControl-1, which covers every index when there
        /// are no extra fields.
        /// </summary>
        public string GetValueText(int i)
        {
            if(i > -1 && i < this.limitControl) {
                return this.textBoxArray[i].Text;
            }
            return null;
        }
        /// <summary>
        /// Sets the caption of the extra label and the value of the field below it. Returns false
        /// and changes nothing when the index is out of range, for example index 2 when the count
        /// is 2.
        /// </summary>
        public bool SetValueText(int i, string text, string value)
        {
            bool bRes = false;
            if(i > -1 && i < this.limitControl) {
                bRes = true;
                this.labelArray[i].Text = text;
                this.textBoxArray[i].Text = value;
            }
            return bRes;
        }
        public bool OnlyNumber
        {
            get { return onlyNumber; }
            set { onlyNumber = value; }
        }
        public bool DecNumber
        {
            get { return decNumber; }
            set { decNumber = value; }
        }
        /// <summary>
        /// Turning this on replaces the title label with a read-only, centred NumericTextBox that
        /// copies the label's font, text and bounds, so the user can select the title text. Its key
        /// handlers are hooked up so Escape, Enter and function keys still work while it has focus.
        /// Turning it off swaps the plain label back, and the box is kept for reuse.
        /// </summary>
        public bool EnabledCopyText
        {
            get { return this.bCopy; }
            set { 
                if(this.bCopy != value) {
                    this.bCopy = value;
                    if(this.bCopy) {
                        if(textBoxLabel == null) {
                            textBoxLabel = new NumericTextBox();
                            textBoxLabel.AllEnabled = true;
                            textBoxLabel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLabel_KeyDown);
                            textBoxLabel.KeyUp += new KeyEventHandler(Controls_KeyUp);
                            textBoxLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                            textBoxLabel.Font = this.velretorLabel1.Font;
                            textBoxLabel.Text = this.velretorLabel1.Text;
                            textBoxLabel.Bounds = this.velretorLabel1.Bounds;
                            textBoxLabel.ReadOnly = true;
                        }
                        if(!this.Controls.Contains(textBoxLabel)) {
                            this.Controls.Add(textBoxLabel);
                        }
                        if(this.Controls.Contains(this.velretorLabel1)) {
                            this.Controls.Remove(this.velretorLabel1);
                        }
                    }
                    else {
                        if(this.Controls.Contains(this.textBoxLabel)) {
                            this.Controls.Remove(this.textBoxLabel);
                        }
                        if(!this.Controls.Contains(this.velretorLabel1)) {
                            this.Controls.Add(this.velretorLabel1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// parentControl may be null, an owner form, an owner panel, or any control nested inside
        /// one of them.
        /// </summary>
        public VELRETORPopUpForm(Control parentControl)
            : base() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.EnabledTopMost = true;
            this.BackColor = VELRETORColors.ActiveFormColor;
            this.ForeColor = VELRETORColors.ActiveTextColor;

            this.velretorButtonOK.SetColors(VELRETORColors.ActiveBackColor, VELRETORColors.ActiveTextColor, VELRETORColors.ActiveBorderColor, VELRETORColors.SelectedTextColor);
            this.velretorButtonCancel.SetColors(VELRETORColors.ActiveBackColor, VELRETORColors.ActiveTextColor, VELRETORColors.ActiveBorderColor, VELRETORColors.SelectedTextColor);
            this.velretorLabel1.SetColors(VELRETORColors.ActiveFormColor, VELRETORColors.ActiveTextColor, VELRETORColors.ActiveBorderColor);

            // Climbs from the given control up its Parent chain until it finds an owner form or
            // panel. Each control passed, the starting one included, adds its Left/Top to sumLoc.
            // For example, a control at (10,20) inside a group at (5,40) gives (15,60). If no
            // owner is found, parentControl keeps its original value.
            if(parentControl != null && !(parentControl is VELRETORFormBase) && !(parentControl is VELRETORFormPanelBase)) {
                for(Control ctrlrent = parentControl; ctrlrent != null; ctrlrent = ctrlrent.Parent) {
                    if(ctrlrent is VELRETORFormBase || ctrlrent is VELRETORFormPanelBase) {
                        parentControl = ctrlrent;
                        break;
                    }
                    this.sumLoc.X += ctrlrent.Left;
                    this.sumLoc.Y += ctrlrent.Top;
                }
            }
            // With an owner form, the menu is bound to that form and the soft-key bar is taken
            // from it. Otherwise the menu is bound to the panel, or to nothing when parentControl
            // is null.
            if(parentControl != null && parentControl is VELRETORFormBase) {
                this.ParentPanel = null;
                this.FatherForm = (VELRETORFormBase)parentControl;
                this.skeyAllMenu.ParentForm = this.FatherForm;
                this.skeyAllMenu.ParentPanel = null;
                if(this.FatherForm != null) {
                    this.softkeyForm = this.FatherForm.softkeyForm;
                }
            }
            else {
                this.FatherForm = null;
                this.ParentPanel = (VELRETORFormPanelBase)parentControl;
                this.skeyAllMenu.ParentForm = null;
                this.skeyAllMenu.ParentPanel = this.ParentPanel;
                if(this.skeyAllMenu.ParentPanel != null) {
                    this.softkeyForm = this.skeyAllMenu.ParentPanel.softkeyForm;
                }
            }
            this.velretorButtonOK.Font = this.Font;
            this.velretorButtonCancel.Font = this.Font;
            // Button and menu captions come from ResourceDirectory and replace the defaults set in
            // InitializeComponent.
            this.velretorButtonCancel.Text = ResourceDirectory.miCancel;
            this.velretorButtonOK.Text = ResourceDirectory.miOK;
            this.miOK.Text = ResourceDirectory.miOK;
            this.miCANCEL.Text = ResourceDirectory.miCancel;
            // Each focusable child sends KeyDown to KeyProcess and KeyUp to Controls_KeyUp, so
            // Escape, Enter and the function keys work whichever control has focus.
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyUp += new KeyEventHandler(Controls_KeyUp);
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            this.velretorLabel1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.velretorLabel1_KeyDown);
            this.velretorLabel1.KeyUp += new KeyEventHandler(Controls_KeyUp);
            // Evento KeyDown para los botones de aceptar y cancelar.
            this.velretorButtonOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.velretorButtonOK_KeyDown);
            this.velretorButtonOK.KeyUp += new KeyEventHandler(Controls_KeyUp);
            this.velretorButtonOK.Click += new EventHandler(this.velretorButtonOK_Click);
            this.velretorButtonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.velretorButtonCancel_KeyDown);
            this.velretorButtonCancel.KeyUp += new KeyEventHandler(Controls_KeyUp);
            this.velretorButtonCancel.Click += new EventHandler(this.velretorButtonCancel_Click);
            this.Activated += new EventHandler(this.VELRETORPopUpForm_Activated);
            this.SendShowKeyboardVisible = true;
        }

        /// <summary>
        /// Runs after textBox1_KeyDown for the same key. In number mode only Backspace and digits
        /// pass. With decNumber, a comma is swallowed as a key, but if the text has no '.' yet, it
        /// replaces any selection and inserts '.' at the caret, then moves the caret past it.
        /// Example: "123" with "2" selected (start 1, length 1) becomes "13", then "1.3", with the
        /// caret at 2.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(onlyNumber) {
                if(this.bNumber) {
                    e.Handled = false;
                }
                else {
                    e.Handled = true;
                }

                if(e.KeyChar == (char)44 && decNumber) {
                    int endCursor = textBox1.SelectionStart + textBox1.SelectionLength;
                    if(this.textBox1.Text.IndexOf(".") == -1) {
                        int cursor = textBox1.SelectionStart;
                        if(textBox1.SelectionLength > 0) {
                            this.textBox1.Text = this.textBox1.Text.Substring(0, this.textBox1.SelectionStart) +
                                                 this.textBox1.Text.Substring(endCursor, this.textBox1.Text.Length - endCursor);
                            this.textBox1.SelectionStart = cursor;
                        }
                        this.textBox1.Text = this.textBox1.Text.Insert(this.textBox1.SelectionStart, ".");
                        this.textBox1.SelectionStart = cursor + 1;
                    }
                }
                // A period is not marked as a digit, so this check decides it on its own: it is
                // allowed only while the text has no '.', and the return skips the rest.
                if(e.KeyChar == (char)46 && decNumber) {
                    if(this.textBox1.Text.IndexOf(".") != -1) {
                        e.Handled = true;
                    }
                    else {
                        e.Handled = false;
                    }
                    return;
                }
            }
            else if(e.Handled) {
                e.Handled = false;
            }
        }
        /// <summary>
        /// On the CE platform the font is applied only when its name, size or style really changes;
        /// elsewhere it is always applied. It reaches the label, the field and the copy box, but
        /// not the buttons, which copy the font only once in the constructor.
        /// </summary>
        public override Font Font
        {
            get { return base.Font; }
            set {
                if(!Config.GetPlatformCE || base.Font.Name != value.Name
                    || base.Font.Size != value.Size || base.Font.Style != value.Style) {
                    base.Font = value;
                    this.velretorLabel1.Font = value;
                    this.textBox1.Font = value;
                    if(this.textBoxLabel != null) {
                        this.textBoxLabel.Font = value;
                    }
                }
            }
        }

        /// <summary>
        /// Each time the form is activated, it fills in the parent menu (the owner's active menu)
        /// and the soft-key form if they are still missing. It then puts this form's menu back on
        /// the soft-key bar, in case another window took the bar in the meantime.
        /// </summary>
        private void VELRETORPopUpForm_Activated(object sender, EventArgs e)
        {
            if(this.skeyAllMenu.ParentForm != null) {
                if(this.skeyAllMenu.ParentMenu == null) {
                    this.skeyAllMenu.ParentMenu = this.skeyAllMenu.ParentForm.skeyAllMenu.ActiveMenu;
                }
                if(this.softkeyForm == null) {
                    this.softkeyForm = this.skeyAllMenu.ParentForm.softkeyForm;
                }
            }
            if(this.skeyAllMenu.ParentPanel != null) {
                if(this.skeyAllMenu.ParentMenu == null) {
                    this.skeyAllMenu.ParentMenu = this.skeyAllMenu.ParentPanel.skeyAllMenu.ActiveMenu;
                }
                if(this.softkeyForm == null) {
                    this.softkeyForm = this.skeyAllMenu.ParentPanel.softkeyForm;
                }
            }
            if(this.softkeyForm != null) {
                this.softkeyForm.softkey.Menu = this.skeyAllMenu;
            }
        }

        private void velretorButtonCancel_Click(object sender, EventArgs e)
        {
            miCANCEL_Command();
        }
        private void velretorButtonOK_Click(object sender, EventArgs e)
        {
            miOK_Command();
        }

        private void velretorButtonCancel_KeyDown(object sender, KeyEventArgs e)
        {
            this.KeyProcess(sender, e);
        }
        private void velretorButtonOK_KeyDown(object sender, KeyEventArgs e)
        {
            this.KeyProcess(sender, e);
        }
        private void velretorLabel1_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
        }
        private void textBoxLabel_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
        }

        /// <summary>
        /// Calls KeyProcess first so Escape cancels. Then it marks Backspace, the top-row digits
        /// Keys.D0–D9 (48–57) and the keypad digits NumPad0–NumPad9 (96–105) for the KeyPress
        /// filter that follows.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            KeyProcess(sender, e);
            this.bNumber = false;
            if(e.KeyCode == Keys.Back || 
                    ((int)e.KeyCode >= 48 && (int)e.KeyCode <= 57 ||
                            (int)e.KeyCode >= 96 && (int)e.KeyCode <= 105)) {
                this.bNumber = true;
            }
        }
        /// <summary>
        /// Escape cancels the dialog. F1–F10 (0x70–0x79) are passed on to the soft-key form's
        /// OnKeyDown when one is attached.
        /// </summary>
        private void KeyProcess(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Escape) {
                miCANCEL_Command();
            }

            if(this.softkeyForm != null) {
                if(0x70 <= (int)e.KeyCode && (int)e.KeyCode <= 0x79) {
                    this.softkeyForm.OnKeyDown(sender, e);
                }
            }
        }

        /// <summary>
        /// Space on a focused button triggers it on key up. Return confirms from any hooked
        /// control, the Cancel button included. F1–F10 and PrintScreen (Keys.Snapshot) are passed
        /// on to the soft-key form's OnKeyUp.
        /// </summary>
        private void Controls_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Space) {
                if(sender == this.velretorButtonOK) {
                    this.miOK_Command();
                }
                if(sender == this.velretorButtonCancel) {
                    this.miCANCEL_Command();
                }
            }
            if(e.KeyCode == Keys.Return) {
                this.miOK_Command();
            }
            if(this.softkeyForm != null) {
                if(0x70 <= (int)e.KeyCode && (int)e.KeyCode <= 0x79 || e.KeyCode == Keys.Snapshot) {
                    this.softkeyForm.OnKeyUp(sender, e);
                }
            }
        }
        /// <summary>
        /// Goes up to the topmost ancestor and shifts the panel's own bounds by that ancestor's
        /// Left/Top only, not by the containers in between. Example: a panel with Bounds
        /// (0,30,240,260) inside a form at (0,26) gives (0,56,240,260).
        /// </summary>
        private Rectangle GetBoundsToForm(VELRETORFormPanelBase fPanelBase)
        {
            Rectangle realRect = fPanelBase.Bounds;
            int sx = 0;
            int sy = 0;

            Control topctrl;
            for(topctrl = fPanelBase; topctrl.Parent != null; topctrl = topctrl.Parent) {
                ;
            }
            if(topctrl != null) {
                sx = topctrl.Left;
                sy = topctrl.Top;
                if(sy != 0 || sx != 0) {
                    realRect.Location = new Point(realRect.Left + sx, realRect.Top + sy);
                }
            }
            return realRect;
        }

        /// <summary>
        /// Disposes the copy box and every extra label and field. The arrays stay allocated but
        /// hold only nulls; then the base cleanup runs.
        /// </summary>
        protected override void DisposeAll()
        {
            if(this.textBoxLabel != null) {
                this.textBoxLabel.Dispose();
            }
            this.textBoxLabel = null;
            if(this.textBoxArray != null) {
                for(int i = 0; i < this.textBoxArray.Length; i++) {
                    if(this.textBoxArray[i] != null) {
                        this.textBoxArray[i].Dispose();
                    }
                    this.textBoxArray[i] = null;
                }
            }
            if(this.labelArray != null) {
                for(int i = 0; i < this.labelArray.Length; i++) {
                    if(this.labelArray[i] != null) {
                        this.labelArray[i].Dispose();
                    }
                    this.labelArray[i] = null;
                }
            }
            base.DisposeAll();
        }
        /// <summary>
        /// Sizing runs here because the title and the extra fields are only final once the caller
        /// has set them before showing the form. bPaint is reset so the first paint focuses the
        /// field again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.bPaint = false;
            Graphics g = this.CreateGraphics();
            SizeF sf = g.MeasureString(this.TextTitle, this.Font);
            bool isMultiline = false;
            if(this.TextTitle.IndexOf("\n") != -1) {
                isMultiline = true;
            }
            if(this.textBoxLabel != null) {
                this.textBoxLabel.Multiline = isMultiline;
            }
            // Adds the 4 px margin on each side. A title containing "\n" also gets 8 px more
            // height, and the label and copy box take that height.
            sf.Width += 8; // (x, y) + (4, 4)
            if(isMultiline) {
                sf.Height += 8;
                this.velretorLabel1.Height = (int)sf.Height;
                if(this.textBoxLabel != null) {
                    this.textBoxLabel.Height = (int)sf.Height;
                }
            }
            // Title wider than the client area: the window width becomes the title width plus 2
            // plus the frame width. Example: a 200 px title gives sf 208; with a 171 px window and
            // 165 px client area, minWidth is 216 and dx is (216-171)/2 = 22, which moves the
            // field and buttons right to stay centred.
            if(sf.Width + 2 > ClientSize.Width) {
                this.minWidth = (int)sf.Width + 2 + (this.Width - ClientSize.Width);
                this.velretorLabel1.Size = new Size((int)sf.Width, (int)sf.Height);
                if(this.textBoxLabel != null) {
                    this.textBoxLabel.Multiline = isMultiline;
                    this.textBoxLabel.Size = this.velretorLabel1.Size;
                    this.velretorLabel1.Size = this.textBoxLabel.Size;
                }
                int dx = (this.minWidth - this.Width) / 2;
                this.textBox1.Location = new Point(this.textBox1.Location.X + dx, this.velretorLabel1.Top + this.velretorLabel1.Height + 2);
                int curtopPos = this.textBox1.Location.Y + this.textBox1.Height;
                // Each extra label takes one textBox1 height, or two when its text measures wider
                // than minWidth, and its field sits below it. With a height of 23, a one-line pair
                // moves curtopPos down by 23 + 23 + 2 = 48.
                if(this.limitControl > 0) {
                    int nLine = 1;
                    for(int i = 0; i < this.limitControl; i++) {
                        nLine = 1;
                        if(g.MeasureString(this.labelArray[i].Text, this.labelArray[i].Font).Width > this.minWidth) {
                            nLine = 2;
                        }
                        this.labelArray[i].Bounds = new Rectangle(0, curtopPos + 2, this.minWidth, this.textBox1.Height * nLine);
                        curtopPos += this.textBox1.Height * nLine;
                        this.textBoxArray[i].Bounds = new Rectangle(0, curtopPos + 2, this.minWidth - 4, this.textBox1.Height);
                        this.Controls.Add(this.labelArray[i]);
                        this.Controls.Add(this.textBoxArray[i]);
                        curtopPos += this.textBox1.Height + 2;
                    }
                    // Leaves room for the combo between the last field and the buttons. The combo
                    // itself is placed further down.
                    if(this.combo != null) {
                        curtopPos += this.combo.Height + 5;
                    }
                    this.velretorButtonCancel.Top = curtopPos + 2;
                    this.velretorButtonOK.Top = curtopPos + 2;
                    // Height = content, plus button height, plus 4, plus the frame height (window
                    // height minus client height).
                    this.Height = curtopPos + velretorButtonCancel.Height + 4 + (this.Height - ClientSize.Height);
                }
                else {
                    curtopPos += 5;
                    if(this.combo != null) {
                        curtopPos += this.combo.Height + 5;
                    }
                }

                this.velretorButtonCancel.Location = new Point(this.velretorButtonCancel.Location.X + dx, curtopPos + 2);
                this.velretorButtonOK.Location = new Point(this.velretorButtonOK.Location.X + dx, curtopPos + 2);
                this.Width = this.minWidth;
                // Only grows the window, when the bottom of the OK button plus 2 and the frame
                // would not fit.
                if(this.velretorButtonOK.Top + this.velretorButtonOK.Height + 2 + (this.Height - ClientSize.Height) > this.Height) {
                    this.Height = this.velretorButtonOK.Top + this.velretorButtonOK.Height + 2 + (this.Height - ClientSize.Height); ;
                }
            }
            else {
                this.textBox1.Location = new Point(this.textBox1.Location.X, this.velretorLabel1.Top + this.velretorLabel1.Height + 2);
                int curtopPos = this.textBox1.Location.Y + this.textBox1.Height;
                if(this.limitControl > 0) {
                    int dx = (this.minWidth - this.Width) / 2;
                    int nLine = 1;
                    for(int i = 0; i < this.limitControl; i++) {
                        nLine = 1;
                        if(g.MeasureString(this.labelArray[i].Text, this.labelArray[i].Font).Width > this.minWidth) {
                            nLine = 2;
                        }
                        this.labelArray[i].Bounds = new Rectangle(0, curtopPos + 2, this.minWidth, this.textBox1.Height * nLine);
                        curtopPos += this.textBox1.Height * nLine;
                        this.textBoxArray[i].Bounds = new Rectangle(1, curtopPos + 2, this.minWidth - 2 - (this.Width - ClientSize.Width), this.textBox1.Height);
                        this.Controls.Add(this.labelArray[i]);
                        this.Controls.Add(this.textBoxArray[i]);
                        curtopPos += this.textBox1.Height + 2;
                    }
                    if(this.combo != null) {
                        curtopPos += this.combo.Height + 5;
                    }
                    this.velretorButtonCancel.Top = curtopPos + 2;
                    this.velretorButtonOK.Top = curtopPos + 2;
                    this.Height = curtopPos + velretorButtonCancel.Height + 4 + (this.Height - ClientSize.Height);

                    this.velretorButtonCancel.Location = new Point(this.velretorButtonCancel.Location.X + dx, this.velretorButtonCancel.Location.Y);
                    this.velretorButtonOK.Location = new Point(this.velretorButtonOK.Location.X + dx, this.velretorButtonOK.Location.Y);
                    this.Width = this.minWidth;
                }
                else {
                    // Without extra fields the buttons sit 7 px below the field, lower still when
                    // a combo row is present.
                    curtopPos += 5;
                    if(this.combo != null) {
                        curtopPos += this.combo.Height + 5;
                    }
                    this.velretorButtonCancel.Location = new Point(this.velretorButtonCancel.Left, curtopPos + 2);
                    this.velretorButtonOK.Location = new Point(this.velretorButtonOK.Left, curtopPos + 2);
                }
                if(this.velretorButtonOK.Top + this.velretorButtonOK.Height + 2 + (this.Height - ClientSize.Height) > this.Height) {
                    this.Height = this.velretorButtonOK.Top + this.velretorButtonOK.Height + 2 + (this.Height - ClientSize.Height); ;
                }
            }
            g.Dispose();
            // Puts the combo 7 px above the OK button, aligned with textBox1. The stored index is
            // applied only if it is below the item count of 2.
            if(this.combo != null) {
                this.combo.Location = new Point(this.textBox1.Left, this.velretorButtonOK.Top - this.combo.Height - 7);
            }
            if(this.combo != null && this.selComboIndex < this.combo.Items.Count) {
                this.combo.SelectedIndex = this.selComboIndex;
            }
            // The centring area is the display, offset by the main form when there is no owner. An
            // owner form's bounds or a panel's position on the top-level window take its place.
            rectParent = DisplayScreen.ClientRectangle;
            if(Config.MainForm != null && this.FatherForm == null && this.ParentPanel == null) {
                rectParent.X += Config.MainForm.Left;
                rectParent.Y += Config.MainForm.Top;
            }
            if(this.FatherForm != null) {
                rectParent = this.FatherForm.Bounds;
            }
            if(this.ParentPanel != null) {
                rectParent = this.GetBoundsToForm(this.ParentPanel);
            }
            // Moves the centre by half the summed offset towards the control that opened the
            // pop-up. Example: sumLoc (20,60) moves it by (10,30).
            if(this.sumLoc.X != 0 || this.sumLoc.Y != 0) {
                rectParent.Location = new Point(rectParent.X + this.sumLoc.X / 2, rectParent.Y + this.sumLoc.Y / 2);
            }
            // Centres the window in rectParent. Example: rect (0,0,240,320) and a 171x120 window
            // give (34,100).
            this.Location = new Point(
                    rectParent.X + (rectParent.Width - this.Width) / 2,
                    rectParent.Y + (rectParent.Height - this.Height) / 2
                                     );

            // Same menu linking as in Activated, so the soft-key bar shows this menu before the
            // first activation.
            if(this.FatherForm != null) {
                if(this.skeyAllMenu.ParentMenu == null) {
                    this.skeyAllMenu.ParentMenu = this.FatherForm.skeyAllMenu.ActiveMenu;
                }
                if(this.softkeyForm == null) {
                    this.softkeyForm = this.FatherForm.softkeyForm;
                }
            }
            if(this.ParentPanel != null) {
                if(this.skeyAllMenu.ParentMenu == null) {
                    this.skeyAllMenu.ParentMenu = this.ParentPanel.skeyAllMenu.ActiveMenu;
                }
                if(this.softkeyForm == null) {
                    this.softkeyForm = this.ParentPanel.softkeyForm;
                }
            }
            if(this.softkeyForm != null) {
                this.softkeyForm.softkey.Menu = this.skeyAllMenu;
            }

            base.OnLoad(e);
            // The password character is applied again after the base load, from the copy kept in
            // chPass.
            if(this.textBox1.PasswordChar != this.chPass) {
                this.textBox1.PasswordChar = this.chPass;
            }
        }
        /// <summary>
        /// Copies the field text to strText before disposing textBox1 and setting it to null. This
        /// is what keeps the TextValue getter working after close. The TextValue setter,
        /// PasswordChar and TextMaxLength need textBox1, so they can't be used after this.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if(this.textBoxLabel != null) {
                this.textBoxLabel.Dispose();
            }
            this.textBoxLabel = null;
            if(this.textBox1 != null) {
                this.strText = this.textBox1.Text;
            }
            if(this.textBox1 != null) {
                this.textBox1.Dispose();
            }
            this.textBox1 = null;
            this.velretorLabel1.Dispose();
            this.velretorButtonOK.Dispose();
            this.velretorButtonCancel.Dispose();
            if(this.combo != null) {
                this.combo.Dispose();
            }
            this.combo = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// A close that didn't go through OK or Cancel, such as the close box, empties the field,
        /// and OnClosed then stores "". The owner form or panel is shown again unless it has
        /// already been disposed.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if(this.bCloseWithoutEvent) {
                this.textBox1.Text = "";
            }
            if(this.skeyAllMenu.ParentForm != null && !this.skeyAllMenu.ParentForm.DisposedForm) {
                this.skeyAllMenu.ParentForm.ShowWindow();
            }
            if(this.skeyAllMenu.ParentPanel != null && !this.skeyAllMenu.ParentPanel.DisposedForm) {
                this.skeyAllMenu.ParentPanel.ShowWindow();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Never lets the window shrink below minWidth × minHeight, including the size OnLoad sets.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if(this.Width < this.minWidth) {
                this.Width = this.minWidth;
            }
            if(this.Height < this.minHeight) {
                this.Height = this.minHeight;
            }
            base.OnResize(e);
        }
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// The first paint after OnLoad focuses the field, selects all of its text, and recentres
        /// the window on the owner's current bounds, this time without the sumLoc shift.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(this.bPaint == false) {
                this.bPaint = true;
                this.textBox1.Focus();
                this.textBox1.SelectAll();
                if(this.FatherForm != null || this.ParentPanel != null) {
                    if(this.FatherForm != null) {
                        rectParent = this.FatherForm.Bounds;
                    }
                    if(this.ParentPanel != null) {
                        rectParent = this.GetBoundsToForm(this.ParentPanel);
                    }
                    this.Location = new Point(
                            rectParent.X + (rectParent.Width - this.Width) / 2,
                            rectParent.Y + (rectParent.Height - this.Height) / 2
                                             );
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Saves the text and the combo index before closing. Clearing bCloseWithoutEvent stops
        /// OnClosing from wiping the text. Close is called only while GetCallClosed is false.
        /// </summary>
        private void miOK_Command()
        {
            this.strText = this.textBox1.Text;
            if(this.combo != null) {
                this.selComboIndex = this.combo.SelectedIndex;
            }
            this.bCloseWithoutEvent = false;
            this.DialogResult = DialogResult.OK;
            if(!GetCallClosed) {
                Close();
            }
        }

        /// <summary>
        /// Cancel empties both the stored text and the field, so TextValue returns "" afterwards.
        /// </summary>
        private void miCANCEL_Command()
        {
            this.bCloseWithoutEvent = false;
            this.strText = "";
            this.textBox1.Text = "";
            this.DialogResult = DialogResult.Cancel;
            if(!GetCallClosed) {
                Close();
            }
        }

        /// <summary>
        /// Releases the designer container. The controls themselves are disposed in OnClosed and
        /// DisposeAll.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private IContainer components = null;
        private VelretorMenuItem miOK;
        private VelretorMenuItem miCANCEL;
        /// <summary>
        /// miPopUp3 through miPopUp9 are blank command items on the menu, with no command attached.
        /// Only miOK and miCANCEL call miOK_Command and miCANCEL_Command.
        /// </summary>
        private VelretorMenuItem miPopUp3;
        private VelretorMenuItem miPopUp4;
        private VelretorMenuItem miPopUp5;
        private VelretorMenuItem miPopUp6;
        private VelretorMenuItem miPopUp7;
        private VelretorMenuItem miPopUp8;
        private VelretorMenuItem miPopUp9;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.miOK = new VelretorMenuItem();
            this.miCANCEL = new VelretorMenuItem();
            this.miPopUp3 = new VelretorMenuItem();
            this.miPopUp4 = new VelretorMenuItem();
            this.miPopUp5 = new VelretorMenuItem();
            this.miPopUp6 = new VelretorMenuItem();
            this.miPopUp7 = new VelretorMenuItem();
            this.miPopUp8 = new VelretorMenuItem();
            this.miPopUp9 = new VelretorMenuItem();
            this.textBox1 = new NumericTextBox();
            this.velretorButtonCancel = new VELRETORButton();
            this.velretorButtonOK = new VELRETORButton();
            this.velretorLabel1 = new VELRETORLabel();
            this.SuspendLayout();
            // 
            // mainMenuVELRETOR
            // 
            this.mainMenuVELRETOR.MenuItems.Add(this.miOK);
            this.mainMenuVELRETOR.MenuItems.Add(this.miCANCEL);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp3);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp4);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp5);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp6);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp7);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp8);
            this.mainMenuVELRETOR.MenuItems.Add(this.miPopUp9);
            // 
            // miOK
            // 
            this.miOK.MenuImage = null;
            this.miOK.Text = "OK";
            this.miOK.Type = VelretorMenuItem.tItemMode.Command;
            this.miOK.Command += new VelretorMenuItem.tCommand(miOK_Command);
            // 
            // miCANCEL
            // 
            this.miCANCEL.MenuImage = null;
            this.miCANCEL.Text = "CANCEL";
            this.miCANCEL.Type = VelretorMenuItem.tItemMode.Command;
            this.miCANCEL.Command += new VelretorMenuItem.tCommand(miCANCEL_Command);
            // 
            // miPopUp3
            // 
            this.miPopUp3.MenuImage = null;
            this.miPopUp3.Text = "";
            this.miPopUp3.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp4
            // 
            this.miPopUp4.MenuImage = null;
            this.miPopUp4.Text = "";
            this.miPopUp4.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp5
            // 
            this.miPopUp5.MenuImage = null;
            this.miPopUp5.Text = "";
            this.miPopUp5.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp6
            // 
            this.miPopUp6.MenuImage = null;
            this.miPopUp6.Text = "";
            this.miPopUp6.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp7
            // 
            this.miPopUp7.MenuImage = null;
            this.miPopUp7.Text = "";
            this.miPopUp7.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp8
            // 
            this.miPopUp8.MenuImage = null;
            this.miPopUp8.Text = "";
            this.miPopUp8.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // miPopUp9
            // 
            this.miPopUp9.MenuImage = null;
            this.miPopUp9.Text = "";
            this.miPopUp9.Type = VelretorMenuItem.tItemMode.Command;
            // 
            // textBox1
            // 
            this.textBox1.AllEnabled = true;
            this.textBox1.Location = new Point(22, 31);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(117, 23);
            this.textBox1.TabIndex = 3;
            // 
            // velretorButtonCancel
            // 
            this.velretorButtonCancel.BorderColor = SystemColors.GrayText;
            this.velretorButtonCancel.ButtonState = VELRETORButton.tButtonState.Up;
            this.velretorButtonCancel.GlyphImage = null;
            this.velretorButtonCancel.ImageFromTwoBitmap = false;
            this.velretorButtonCancel.ImageNextText = false;
            this.velretorButtonCancel.Location = new Point(90, 65);
            this.velretorButtonCancel.Multiline = false;
            this.velretorButtonCancel.Name = "velretorButtonCancel";
            this.velretorButtonCancel.SelectedColor = SystemColors.Highlight;
            this.velretorButtonCancel.Size = new Size(70, 28);
            this.velretorButtonCancel.TabIndex = 2;
            this.velretorButtonCancel.Text = "Cancel";
            this.velretorButtonCancel.VisibleFocus = true;
            // 
            // velretorButtonOK
            // 
            this.velretorButtonOK.BorderColor = SystemColors.GrayText;
            this.velretorButtonOK.ButtonState = VELRETORButton.tButtonState.Up;
            this.velretorButtonOK.GlyphImage = null;
            this.velretorButtonOK.ImageFromTwoBitmap = false;
            this.velretorButtonOK.ImageNextText = false;
            this.velretorButtonOK.Location = new Point(10, 65);
            this.velretorButtonOK.Multiline = false;
            this.velretorButtonOK.Name = "velretorButtonOK";
            this.velretorButtonOK.SelectedColor = SystemColors.Highlight;
            this.velretorButtonOK.Size = new Size(70, 28);
            this.velretorButtonOK.TabIndex = 1;
            this.velretorButtonOK.Text = "OK";
            this.velretorButtonOK.VisibleFocus = true;
            // 
            // velretorLabel1
            // 
            this.velretorLabel1.BorderColor = SystemColors.GrayText;
            this.velretorLabel1.BorderStyle = VELRETORLabel.tBorderStyle.None;
            this.velretorLabel1.Location = new Point(1, 3);
            this.velretorLabel1.MultiLine = false;
            this.velretorLabel1.Name = "velretorLabel1";
            this.velretorLabel1.Size = new Size(163, 27);
            this.velretorLabel1.TabIndex = 0;
            this.velretorLabel1.Text = "velretorLabel1";
            this.velretorLabel1.TextAlign = VELRETORLabel.tTextAlign.MiddleCenter;
            // 
            // VELRETORPopUpForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(165, 95);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.velretorButtonCancel);
            this.Controls.Add(this.velretorButtonOK);
            this.Controls.Add(this.velretorLabel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VELRETORPopUpForm";
            this.Text = "FileManager";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
