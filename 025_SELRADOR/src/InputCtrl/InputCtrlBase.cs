/*
 * Gives the panel input controls their shared shape: a fixed-size label at the left, a resize hook
 * that derived controls override, and events that report focus, leave, button and label clicks and
 * Ctrl+S to whoever subscribes. Handlers such as EnabledChangedFromData work the other way round:
 * they take an InputDataBase as sender and copy its state onto the control. Derived controls add
 * the input itself, override NCValue, ValidateInput and InputCtrlBase_SizeChanged, and call the
 * protected Fire methods from their own control events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELRADOR.InputData;

namespace SELRADOR.InputCtrl
{
    /// <summary>
    /// Base of the input controls that show an InputDataBase on a panel: a label on the left, the
    /// input on the right, colours for valid / invalid, and the events back to the data.
    /// </summary>
    public class InputCtrlBase : UserControl
    {
        /// <summary>
        /// All four delegates have the plain (sender, EventArgs) shape, so handlers of that shape,
        /// such as InputDataBase.CtrlFocusEvent, can be attached to them.
        /// </summary>
        public delegate void BtnClickEvent(object sender, EventArgs e);
        public delegate void FocusEvent(object sender, EventArgs e);
        public delegate void LeaveEvent(object sender, EventArgs e);
        public delegate void LabelClickEvent(object sender, EventArgs e);

        protected Label label1;
        /// <summary>
        /// Pixels left between the label and the input when a derived control lays itself out on
        /// resize.
        /// </summary>
        protected const int GapBeetweenControls = 2;
        protected static readonly Color InvalidColor = Color.LightCoral;
        /// <summary>
        /// Back colours of an input box: ActiveColor when its value is valid, InvalidColor when it
        /// is not.
        /// </summary>
        protected static readonly Color ActiveColor = Color.White;

        public string Address { get; set; }
        public InputDataBase.eLinkType LinkType { get; set; }
        public InputDataBase.eTagType TagType { get; set; }
        public bool Required { get; set; }
        public bool MinimalSize { get; set; }

        /// <summary>
        /// Builds only the label; derived constructors add their inputs after this runs. The
        /// SizeChanged hook is attached here, so it can fire while a derived constructor is still
        /// creating its controls, which is why overrides check their controls for null.
        /// </summary>
        public InputCtrlBase()
        {
            label1 = new Label();
            label1.AutoSize = false;
            label1.Size = new Size(170, 26);
            label1.Location = new Point(0, 4);
            label1.Font = new Font("Microsoft Sans Serif", 12F);
            label1.Name = "label1";
            Controls.Add(label1);
            SizeChanged += InputCtrlBase_SizeChanged;
        }

        public string LabelText
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        public bool LabelTextAutoSize
        {
            get { return label1.AutoSize; }
            set { label1.AutoSize = value; }
        }

        public virtual bool LabelTextVisible
        {
            get { return label1.Visible; }
            set { label1.Visible = value; }
        }

        /// <summary>
        /// A base control counts as valid and gives no NC word, label word or value until a derived
        /// control overrides these.
        /// </summary>
        public virtual bool Validation { get; set; } = true;
        public virtual string NCWord { get { return ""; } }
        public virtual string LabelNCWord { get { return ""; } }
        public virtual string NCValue { get; set; } = "";
        public virtual bool ValidateInput() { return Validation; }
        public virtual void SetMinimalSize() { }
        protected virtual void InputCtrlBase_SizeChanged(object sender, EventArgs e) { }

        public event FocusEvent InputFocusValue;
        public event LeaveEvent InputLeaveValue;
        public event BtnClickEvent InputBtnClickValue;
        public event LabelClickEvent InputLblClickValue;

        protected void InputFocusEventFire()
        {
            if (InputFocusValue != null) InputFocusValue(this, new EventArgs());
        }

        protected void InputLeaveEventFire()
        {
            if (InputLeaveValue != null) InputLeaveValue(this, new EventArgs());
        }

        /// <summary>
        /// Unlike the other Fire methods, this passes the caller's sender and args through instead
        /// of this control.
        /// </summary>
        protected void InputBtnClickEventFire(object sender, EventArgs e)
        {
            if (InputBtnClickValue != null) InputBtnClickValue(sender, e);
        }

        protected void InputLblClickEventFire()
        {
            if (InputLblClickValue != null) InputLblClickValue(this, new EventArgs());
        }

        public event InputDataBase.SaveFileEvent InputSaveFileValue;

        /// <summary>
        /// Ctrl+S on the control asks to save the program
        /// </summary>
        protected void SavemyVELRETORFile(object sender, KeyEventArgs e)
        {
            // Fires only for Ctrl+S and only when someone listens; other keys have no effect.
            if (e.Control && e.KeyCode == Keys.S && InputSaveFileValue != null)
                InputSaveFileValue(this, new EventArgs());
        }

        public void EnabledChangedFromData(object sender, EventArgs e)
        {
            // The data raises its change events with itself as sender; any other sender is ignored
            // and the control keeps its state.
            InputDataBase data = sender as InputDataBase;
            if (data != null) Enabled = data.Enabled;
        }

        public void DataLabelChangedValue(object sender, EventArgs e)
        {
            InputDataBase data = sender as InputDataBase;
            if (data != null) LabelText = data.LabelText;
        }

        public void RequiredChangedFromData(object sender, EventArgs e)
        {
            InputDataBase data = sender as InputDataBase;
            if (data != null) Required = data.Required;
        }

        /// <summary>
        /// Hands the message text and the sender name to TelmeDor.VELRETORMessageBox.Show, together
        /// with this control.
        /// </summary>
        public void InputData_ShowMessageBoxEventValue(object sender, EventArgs e, string iSenderName, string iMSGBOXmsg)
        {
            TelmeDor.VELRETORMessageBox.Show(this, iMSGBOXmsg, iSenderName);
        }
    }
}
