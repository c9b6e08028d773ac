/*
 * Positions a borderless side form next to the side bar and ties how it closes to a
 * TouchSideButtonsForm. Show records the owning buttons form and whether this is its keyboard
 * form, then calls ShowWindow. OnClosing later uses both values to hand the close back to that
 * owner. ResizeToDisplay stores the original sizes, computes the bounds from Display metrics for a
 * left-hand or right-hand layout, then resizes the controls, and ScreenChanged runs it again.
 * Function keys, Escape and Snapshot are passed to the inherited softkeyForm before the normal key
 * handling.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// The SideForm for side forms without buttons. 
    /// </summary>
    public class TouchSideForm : CalraDor.TouchRealFormBase
    {
        private System.ComponentModel.IContainer components;
        protected TouchSideButtonsForm MySideButtonsForm;
        protected bool IsKeyboardForm;
        /// <summary>
        /// Read from Config once for each instance, as it is created; OnLoad uses it to make the
        /// form topmost only on the CE platform.
        /// </summary>
        bool bRunningCEplatform = TelmeDor.Config.GetPlatformCE;
        /// <summary>
        /// Init the SideForm.
        /// </summary>
        public TouchSideForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set after the designer setup, so side forms start with SendShowKeyboard turned off.
            SendShowKeyboard = false;
        }

        public override void SetFormStyle()
        {
            SetColors(
                Display.ColorActiveCaptionText,
                Display.ColorActiveCaption,
                Display.ColorSideBorder,
                Display.ColorInactiveCaptionText,
                Display.ColorInactiveCaption,
                Display.ColorSideBorder,
                Display.ColorSideButtonFore,
                Display.ColorSideBack);
        }
        /// <summary>
        /// Resizes the form to the display. 
        /// </summary>
        public virtual void ResizeToDisplay()
        {
            // Called before Bounds changes; DoResizeControls runs only after the new bounds are in
            // place.
            StoreOriginalSizes();

            // fh moves the top down by the side bar height and is subtracted from the height, so
            // the bottom edge stays at UserScreen.Height plus SideBarHeightPlus below the user
            // screen top. Example: height 768, fh 40, SideBarHeightPlus 0 gives a form 728 high.
            int fh = Display.SideBarHeight;

            if (Display.Lefthand)
            {
                // The left-hand layout starts at the user screen's left edge, shifted by the
                // full-screen left and X offset.
                base.Bounds = new System.Drawing.Rectangle(Display.FullScreen.Left +
                    Display.FullScreenDifX +
                    Display.UserScreenLeft,
                    Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + fh,
                    Display.SideFormWidth,
                    Display.UserScreen.Height - fh + Display.SideBarHeightPlus);
            }
            else
            {
                // The right-hand layout puts the form's right edge against the side bar. Example
                // with all offsets 0, FullScreen.Width 1024, SideBarWidth 100 and SideFormWidth
                // 300: x = 1024 - 100 - 300 = 624, so the form spans 624 to 924.
                base.Bounds = new System.Drawing.Rectangle(Display.FullScreen.Left +
                    Display.FullScreenDifX + Display.UserScreen.X + Display.FullScreen.Width - Display.SideBarWidth - Display.SideFormWidth,
                    Display.FullScreen.Top + Display.FullScreenDifY + Display.UserScreen.Y + fh,
                    Display.SideFormWidth,
                    Display.UserScreen.Height - fh + Display.SideBarHeightPlus);
            }
            DoResizeControls();
        }
        /// <summary>
        /// Display has been changed.
        /// </summary>
        public virtual void ScreenChanged()
        {
            // Calls the virtual ResizeToDisplay, so a subclass override of it also runs when the
            // display changes.
            ResizeToDisplay();
        }
        /// <summary>
        /// Left position where section Form are placed.
        /// </summary>
        public int ActiveLeft
        {
            get
            {
                // Unlike TouchSideFormPanel, which returns 0, this reports the full-screen X
                // offset that includes the left part.
                return Display.FullScreenDifXwithLeft;
            }
        }
        /// <summary>
        /// Show sideform.
        /// </summary>
        /// <param name="sidebuttonsform">SideButtons form.</param>
        /// <param name="isKeyboardForm">Type of form.</param>
        public void Show(TouchSideButtonsForm sidebuttonsform, bool isKeyboardForm)
        {
            // Both fields must be set before the window appears, because OnClosing reads them to
            // pick which close method of the owner to call.
            MySideButtonsForm = sidebuttonsform;
            IsKeyboardForm = isKeyboardForm;
            ShowWindow();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // The flag is fixed when the instance is created, so only CE runs make the form
            // topmost when it loads.
            if (bRunningCEplatform)
            {
                TopMost = true;
            }
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            {
                //In sidepanel.
                if (MySideButtonsForm != null)
                {
                    // Keyboard forms go to CloseKeyboardForm and all others to CloseSideForm.
                    // MySideButtonsForm is cleared afterwards, so a later close with no owner set
                    // is not cancelled here.
                    if (IsKeyboardForm)
                        MySideButtonsForm.CloseKeyboardForm();
                    else
                        MySideButtonsForm.CloseSideForm();
                    MySideButtonsForm = null;
                    // The close is marked as cancelled before base.OnClosing runs, so the owner's
                    // close call above does the real work.
                    e.Cancel = true;
                }
            }
            base.OnClosing(e);
        }
        /// <summary>
        /// Use the soft keys.
        /// </summary>
        /// <param name="e">Key parameter.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The F1 to F24 test relies on those Keys values being contiguous; Escape and Snapshot
            // are forwarded too. base.OnKeyDown runs whether or not softkeyForm is set.
            if ((e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F24) || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Snapshot)
            {
                if (softkeyForm != null)
                {
                    softkeyForm.OnKeyDown(this, e);
                }
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Use the soft keys.
        /// </summary>
        /// <param name="e">Key parameter.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Uses the same key set as OnKeyDown, so every forwarded press also has its release
            // forwarded.
            if ((e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F24) || e.KeyCode == Keys.Escape || e.KeyCode == Keys.Snapshot)
            {
                if (softkeyForm != null)
                {
                    softkeyForm.OnKeyUp(this, e);
                }
            }
            base.OnKeyUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TouchSideForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TouchSideForm";
            this.Text = "TouchSideForm";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
