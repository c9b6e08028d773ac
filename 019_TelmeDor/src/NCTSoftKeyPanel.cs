using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using AlnoTo.Direct;

namespace TelmeDor
{
    /// <summary>
    /// Extend UserControl, soft key has own panel
    /// </summary>
    public class NCTSoftKeyPanel : VELRETORFormPanelBase
    {
        #region Soft key
        /// <summary>
        /// Object - softkey
        /// </summary>
        public SoftKey softkey;
        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Get height of soft key
        /// </summary>
        private int formHeight = DisplayScreen.ScreenSize.Height / NCTSoftKeyForm.DivideProHeight;

        #region Constructor
        public NCTSoftKeyPanel()
        {
            AutoDrawCaption = false;
            InitializeComponent();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            EnableNoActiv = true;
            FormResize();

            skeyAllMenu.CloseLetItBe = false;

            softkey = new SoftKey();
            softkey.Location = new Point(0, 0);
            softkey.Size = new Size(this.Width, this.Height);
            Controls.Add(softkey);            
            softkey.KeyDown += new System.Windows.Forms.KeyEventHandler(softkey_KeyDown);
            softkey.KeyUp += new System.Windows.Forms.KeyEventHandler(softkey_KeyUp);
            Visible = true;
        }

        #endregion
        /// <summary>
        /// For resize in Core2 (CE), the diffrent font size is calculated wrongly
        /// With this change, the calc working fine.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                if (!Config.GetPlatformCE || !base.Font.Equals(value))
                {
                    base.Font = value;
                    softkey.Font = value;
                }
            }
        }
        /// <summary>
        /// Solving, when you need show keyboard after Mainform.OnShown
        /// </summary>
        public override void SetMenu()
        {
            softkey.Menu = skeyAllMenu;
            base.SetMenu();
        }
        /// <summary>
        /// Calling when was changed DisplayScreen.ClientRectangle, fire form DisplayScreen.FullScreenChanged 
        /// Because smaller nctform can be set to DPI, so the size not be changed
        /// </summary>
        public void CheckFormResize()
        {
            FormResize();
        }
        /// <summary>
        /// When is size changed or after Display.FullScreenChanged
        /// </summary>
        private void FormResize()
        {
            formHeight = DisplayScreen.ScreenSize.Height - DisplayScreen.ClientRectangle.Height - DisplayScreen.ClientRectangle.Top;
            Bounds = new Rectangle(0, DisplayScreen.ScreenSize.Height - formHeight, DisplayScreen.ScreenSize.Width, formHeight);

            if (softkey != null)
                softkey.Size = new Size(DisplayScreen.ScreenSize.Width, formHeight);
        }
        protected override void OnResize(EventArgs e)
        {           
            FormResize();
            base.OnResize(e);
        }
        protected override void OnLoad(EventArgs e)
        {                                    
            base.OnLoad(e);
        }
        #region Events for forwarding event KeyDown, KeyUp
        /// <summary>
        /// Event KeyUp from softkey form
        /// </summary>
        private void softkey_KeyUp(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger)
            {
                Config.Debug.Write("softkey_KeyUp " + this + " sender:" + sender);
            }
            if (e.KeyCode != Keys.None)
                OnKeyUp(e);
        }
        /// <summary>
        /// Event KeyDown from softkey form
        /// </summary>
        private void softkey_KeyDown(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger)
            {                
                Config.Debug.Write("softkey_KeyDown " + this + " sender:" + sender);
            }
            OnKeyDown(e);
        }
        #endregion
        #region OnKeyUp, OnKeyDown
        /// <summary>
        /// For this form for forwarding event KeyDown to softkey,
        /// Softkey is panel, this His signaled Keydown but no forwarded to the softkey
        /// </summary>        
        public void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger)
            {
                Config.Debug.Write("OnKeyDownTwo " + this + " sender:" + sender);
            }
            softkey.OnKeyDown(sender, e);
        }
        /// <summary>
        /// For this form for forwarding event KeyUp to softkey,
        /// Softkey is panel, this His signaled Keydown but no forwarded to the softkey
        /// </summary>    
        public void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (Config.EnabledDebugger)
            {
                Config.Debug.Write("OnKeyUpTwo " + this + " sender:" + sender);
            }
            softkey.OnKeyUp(sender, e);
        }
        #endregion
        /// <summary>
        /// Default testing function - only Debug mode
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Config.EnabledDebugger)
            {
                Config.Debug.Write("OnKeyDownOne " + this);
            }
            base.OnKeyDown(e);
        }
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
        /// Init all objects and set property
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Dpi;
        }
    }
}
