/*
 * Presents an on/off switch as an input control whose NC word is "1" or "0". Changes of the
 * switch's check state go to SwitchCtrlEventFire. That method raises SwitchCtrlValue and then,
 * when both help-image strings are set, the base focus event. The parameterless constructor chains
 * to the full one with an empty address, no tag, empty help images and the switch on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELRADOR.InputCtrl
{
    public class SwitchCtrl : InputCtrlBase
    {
        public delegate void SwitchCtrlEvent(object sender, EventArgs e);
        private SwitchCtrlEvent _SwitchCtrlEvent;

        private System.ComponentModel.IContainer components = null;
        private TelmeDor.SwitchControl switchControl1;

        public SwitchCtrl() : this("", lorleToLang.Enable, InputData.InputDataBase.eLinkType.NCNOTDirectAddress, InputData.InputDataBase.eTagType.None, "", "", true)
        {
        }

        public SwitchCtrl(string iAddress, string iLAbel, InputData.InputDataBase.eLinkType iLinkType, InputData.InputDataBase.eTagType iETagType, string iOnHelpImg, string iOffHelpImg, bool iChecked)
        {
            InitializeComponent();
            Address = iAddress;
            LabelText = iLAbel;

            this.TagType = iETagType;
            this.LinkType = iLinkType;

            // Subscribes before Checked is assigned below, so the initial assignment passes
            // through the same handler as user toggles.
            switchControl1.CheckStateChanged += SwitchCtrlEventFire;

            OnHelpImg = iOnHelpImg;
            OFFHelpImg = iOffHelpImg;

            // Keeps the current label font family and size and only makes it bold.
            label1.Font = new Font(label1.Font.FontFamily, label1.Font.Size, FontStyle.Bold);

            Checked = iChecked;
        }

        public bool Checked
        {
            get
            {
                return switchControl1.Checked;
            }
            set
            {
                switchControl1.Checked = value;
            }
        }

        /// <summary>
        /// Reads and writes label1 directly, separate from the base LabelText.
        /// </summary>
        public string Labeltext
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }

        public string OnHelpImg { get; set; }

        public string OFFHelpImg { get; set; }

        public event SwitchCtrlEvent SwitchCtrlValue
        {
            add { _SwitchCtrlEvent += value; }
            remove { _SwitchCtrlEvent -= value; }
        }

        protected void SwitchCtrlEventFire(object sender, EventArgs e)
        {
            if (_SwitchCtrlEvent != null)
            {
                _SwitchCtrlEvent(sender, e);
            }

            // Empty strings count as set. Only a null help image suppresses the focus event, and
            // the default constructor's empty strings still let it fire.
            if (OnHelpImg != null && OFFHelpImg != null)
            {
                InputFocusEventFire();
            }

        }

        protected override void InputCtrlBase_SizeChanged(object sender, EventArgs e)
        {
            // Right-aligns the switch with GapBeetweenControls to its right, and the label fills
            // the remaining width.
            switchControl1.Location = new Point(this.Width - switchControl1.Width - GapBeetweenControls, switchControl1.Location.Y);
            label1.Width = switchControl1.Location.X - label1.Location.X - GapBeetweenControls;
        }

        public override string NCWord
        {
            get
            {
                // Returns "1" when the switch is on and "0" otherwise.
                if (Checked == true)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
        }

        public override string NCValue
        {
            get
            {
                return this.NCWord;
            }
            set
            {
                // Only the exact strings "1" and "0" change the switch. Any other value leaves it
                // as it is.
                if (value == "1")
                {
                    switchControl1.Checked = true;
                }
                else if (value == "0")
                {
                    switchControl1.Checked = false;
                }
            }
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
        /// The designer starts the switch checked, anchored right and with its value hidden. The
        /// constructor then sets Checked from its argument.
        /// </summary>
        private void InitializeComponent()
        {
            this.switchControl1 = new TelmeDor.SwitchControl();
            this.SuspendLayout();
            // 
            // switchControl1
            // 
            this.switchControl1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.switchControl1.Checked = true;
            this.switchControl1.Location = new System.Drawing.Point(177, 3);
            this.switchControl1.Name = "switchControl1";
            this.switchControl1.Size = new System.Drawing.Size(100, 29);
            this.switchControl1.TabIndex = 1;
            this.switchControl1.VisibleValue = false;
            // 
            // SwitchCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.switchControl1);
            this.Name = "SwitchCtrl";
            this.Size = new System.Drawing.Size(280, 35);
            this.ResumeLayout(false);
        }
    }
}
