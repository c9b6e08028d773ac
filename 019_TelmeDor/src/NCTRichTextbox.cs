using System;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Extend standard RichTextBox
    /// 
    /// </summary>
    public class NCTRichTextbox : RichTextBox
    {
        #region Private field
        /// <summary>
        /// Saving down mouse down event for detect long click
        /// </summary>
        private long startdown;
        /// <summary>
        /// Saving x position during mouse down event 
        /// </summary>
        private int startx;
        /// <summary>
        /// Saving y position during mouse down event 
        /// </summary>
        private int starty;
        /// <summary>
        /// Set while EventShowHideTextboxFire is sent from OnGotFocus, for sending the same event once
        /// </summary>
        private bool callrun;
        /// <summary>
        /// Flag is this textbox have focus
        /// </summary>
        private bool bInputFocus;
        /// <summary>
        /// For avoid paste,cut or copy
        /// </summary>
        private bool flagCopy;
        /// <summary>
        /// Flag if Increment(I) is enabled
        /// </summary>
        private bool bIncrement;
        /// <summary>
        /// Add '#' to text - program ' '
        /// </summary>
        private bool bHash;
        /// <summary>
        /// Position from end of selection
        /// </summary>
        private int cutIndex;
        /// <summary>
        /// Saving start index
        /// </summary>
        private int saveStart;
        /// <summary>
        /// Added or subtracted number from the current position
        /// </summary>
        private int offset;
        private EventMultiTouchMoveDelegate _eMultiTM;
        private EventSelChangedDelegate _eSel;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Public field

        /// <summary>
        /// Flag is this textbox have focus
        /// </summary>
        /// <returns></returns>
        public bool FocusedEnter
        {
            get { return bInputFocus; }
        }

        /// <summary>
        /// For generating event EventMultiTouchMove
        /// </summary>
        private void EventMultiTouchMoveFire(Control control, byte type, int movex, int movey)
        {
            if (_eMultiTM != null)
                _eMultiTM(this, type, movex, movey);
        }
        /// <summary>
        /// Multi touch event, generating only on NTC Touch devices
        /// </summary>
        public event EventMultiTouchMoveDelegate EventMultiTouchMove
        {
            add
            {
                _eMultiTM += value;                
            }
            remove
            {
                _eMultiTM -= value;
            }

        }
        /// <summary>
        /// This only signalization that selection has been changed
        /// </summary>
        /// <param name="value"></param>
        private void SelectionTextChangedFire(int value)
        {
            if (_eSel != null)
                _eSel(this, value, new EventArgs());
        }
        /// <summary>
        /// Event shows that selection/cursor has been changed
        /// </summary>
        public event EventSelChangedDelegate SelectionTextChanged
        {
            add
            {
                _eSel += value;
            }
            remove
            {
                _eSel -= value;
            }
        }
        /// <summary>
        /// Notify index from action/screen for the user.
        /// For delegating informations from backup param screen (Action screen) to
        /// main program screen
        /// This index is generating in Command param screen
        /// </summary>
        public int IndexItemNr = -1;
        #endregion

        #region Private Param Field

        /// <summary>
        /// For locking textbox to allow writing only number characters
        /// </summary>
        private bool bAllEnabled = true;
        /// <summary>
        /// Enable decimal number
        /// </summary>
        private bool bDec = true;
        /// <summary>
        /// Enable negative number
        /// </summary>
        private bool bNegative = true;        

        #endregion

        #region Public Constructor

        public NCTRichTextbox()
        {
            InitializeComponent();
        }

        #endregion
        #region Function for send text
        /// <summary>
        /// Help function for send char text (one char text)
        /// for help for toucscreen input
        /// </summary>
        /// <param name="chartext">One char for insert</param>
        public void SendCharText(char chartext)
        {
            if (Enabled & !ReadOnly)
            {
                if (bAllEnabled || char.IsNumber(chartext) || (bDec && (chartext == '.') && (Text.IndexOf('.') == -1)))
                {
                    int selStart = this.SelectionStart;
                    SelectedText = chartext.ToString();

                    this.ScrollToCaret();
                }
            }
        }
        public void SendText(string sendtext)
        {
            if (Enabled & !ReadOnly)
            {
                if (bAllEnabled)
                {
                    int selStart = this.SelectionStart;
                    SelectedText = sendtext;                   
                    this.ScrollToCaret();
                }
            }
        }
        #endregion

        #region Override
        protected override void OnSelectionChanged(EventArgs e)
        {            
            base.OnSelectionChanged(e);  
        }
        /// <summary>
        /// For avoiding of input some characters
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ((int)e.KeyChar == 1)
            {
                SelectionStart = 0;
                this.SelectionLength = this.TextLength;
            }
            if (!bAllEnabled && !ReadOnly)
            {
                cutIndex = this.SelectionStart + this.SelectionLength;
                if (((e.KeyChar == 'm') || (e.KeyChar == '-')) && bNegative)
                {
                    //case select text and press -
                    saveStart = SelectionStart;
                    if (SelectionLength > 0)
                    {
                        Text = Text.Substring(0, SelectionStart) + Text.Substring(cutIndex, Text.Length - cutIndex);
                        this.Modified = true;
                        SelectionStart = saveStart;
                    }
                    if (Text.IndexOf('-') != -1)
                    {
                        Text = Text.Replace("-", "");
                        this.Modified = true;
                        offset = -1;
                    }
                    else
                    {
                        if (Text.IndexOf('I') != -1)
                            Text = Text.Insert(1, "-");
                        else
                            Text = "-" + Text;
                        this.Modified = true;
                        offset = 1;
                    }
                    if (saveStart + offset > 0)
                        SelectionStart = saveStart + offset;
                }
                if (bIncrement)
                {
                    if ((e.KeyChar == 'i') || (e.KeyChar == 'I'))
                    {
                        //case select text and press ISO
                        saveStart = SelectionStart;
                        if (SelectionLength > 0)
                        {
                            Text = Text.Substring(0, SelectionStart) + Text.Substring(cutIndex, Text.Length - cutIndex);
                            this.Modified = true;
                            SelectionStart = saveStart;
                        }
                        if (Text.IndexOf('I') != -1)
                        {
                            Text = Text.Replace("I", "");
                            this.Modified = true;
                            offset = -1;
                        }
                        else
                        {
                            Text = "I" + Text;
                            this.Modified = true;
                            offset = 1;
                        }
                        if (saveStart + offset > 0)
                            SelectionStart = saveStart + offset;
                    }
                }
                if ((e.KeyChar == ',') && bDec && (Text.IndexOf('.') == -1))
                {
                    //case select text and press ,
                    saveStart = SelectionStart;
                    if (SelectionLength > 0)
                    {
                        Text = Text.Substring(0, SelectionStart) + Text.Substring(cutIndex, Text.Length - cutIndex);
                        SelectionStart = saveStart;
                    }
                    Text = Text.Insert(SelectionStart, ".");
                    this.Modified = true;
                    SelectionStart = saveStart + 1;
                }
                if (((!char.IsNumber(e.KeyChar)) && ((int)e.KeyChar != 8 ) && !((e.KeyChar == '.') && bDec)) && (!flagCopy))
                    e.Handled = true;
                if (e.KeyChar == '#')
                {
                    int index = Text.IndexOf('#');
                    if ((bHash == false) || (index > -1))
                        e.Handled = true;
                    else
                        e.Handled = false;
                }
                if (((e.KeyChar == '.') && (Text.IndexOf('.') !=-1)))
                    e.Handled = true;
            }
            base.OnKeyPress(e);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            flagCopy = ((e.Control & e.KeyCode == Keys.X) || (e.Control & e.KeyCode == Keys.V) || (e.Control & e.KeyCode == Keys.C));
            base.OnKeyDown(e);
        }
        protected override void OnLeave(EventArgs e)
        {
            bInputFocus = false;
            base.OnLeave(e);
        }
        protected override void OnEnter(EventArgs e)
        {
            bInputFocus = true;
            base.OnEnter(e);
        }
        /// <summary>
        /// For detect long click
        /// and get coords for possible change selection
        /// see OnMouseUp, private field startdown, startx, starty
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            //long click save time
            startdown = DateTime.Now.Ticks;
            startx = e.X;
            starty = e.Y;
            base.OnMouseDown(e);
        }
        /// <summary>
        /// For detect long click
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (Math.Abs(startx - e.X) < 5)
            {
                if (Math.Abs(starty - e.Y) < 5)
                {
                    if ((DateTime.Now.Ticks - startdown) > 20000000)
                    {
                        //long click
                        SelectionTextChangedFire(-22);
                    }
                }
            }
            startdown = 0;
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Visible)
            {
                callrun = true;
                VELRETOREventClass.EventShowHideTextboxFire(this,true, !bAllEnabled);
                callrun = false;
            }
            if ((!Focused) && (!Config.EnabledDebugger))
            {
                Visible = true;
                Focus();
            }
        }
        protected override void OnLostFocus(EventArgs e)
        {
            if (!callrun)
            {
                VELRETOREventClass.EventShowHideTextboxFire(this, false, !bAllEnabled);
            }
            base.OnLostFocus(e);
        }
        #endregion
        /// <summary>
        /// Dispose a objects
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Init all objects
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #region Public static field delegates

        public delegate void EventMultiTouchMoveDelegate(Control control, byte type, int movex, int movey);
        public delegate void EventSelChangedDelegate(Control sender, int value, EventArgs e);
        #endregion
    }
}
