using System;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;

namespace CalraDor
{
    /// <summary>
    /// Touch screen window as a real top-level form: a caption bar on top and the client
    /// panel (ClientPanel) under it, coloured from the current Display style.
    /// </summary>
    public class TouchRealForm : VELRETORForm
    {
        protected CaptionBar captionBar;
        public Panel ClientPanel;
        protected Size OriginalClientSize;

        public TouchRealForm()
        {
            isTouchForm = true;
            captionBar = new CaptionBar();
            ClientPanel = new Panel();
            SuspendLayout();
            FormBorderStyle = FormBorderStyle.None;
            captionBar.Dock = DockStyle.Top;
            captionBar.Height = Display.MenuBarHeight;
            captionBar.CloseBtnClick += new EventHandler(captionBar_CloseBtnClick);
            ClientPanel.Dock = DockStyle.Fill;
            ClientPanel.Name = "ClientPanel";
            Controls.Add(ClientPanel);
            Controls.Add(captionBar);
            ResumeLayout();   // laid out now: a screen builds its controls from ClientPanel's size
            SetStyleColors();
        }

        /// <summary>Size of the client panel (the form without its caption).</summary>
        public Size ClientSizeMain
        {
            get { return ClientPanel.ClientSize; }
            set { ClientSize = new Size(value.Width, value.Height + captionBar.Height); }
        }

        /// <summary>The window's location is examined for the active hotkey section (false for dialogs).</summary>
        public bool XPLocationExamine { get; set; } = true;

        /// <summary>The window may be moved with the move button of its caption.</summary>
        public bool MoveEnabled
        {
            get { return captionBar.MoveBtnVisible; }
            set { captionBar.MoveBtnVisible = value; }
        }

        /// <summary>Colours of the caption (active/inactive) and of the client area.</summary>
        public void SetColors(Color captionText, Color caption, Color border, Color inactiveCaptionText, Color inactiveCaption, Color inactiveBorder, Color fore, Color back)
        {
            captionBar.SetColors(captionText, caption, border, inactiveCaptionText, inactiveCaption, inactiveBorder);
            ForeColor = fore;
            BackColor = back;
            ClientPanel.ForeColor = fore;
            ClientPanel.BackColor = back;
        }

        public virtual void SetFormStyle()
        {
            SetStyleColors();
        }

        private void SetStyleColors()
        {
            SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder,
                Display.ColorInactiveCaptionText, Display.ColorInactiveCaption, Display.ColorInactiveBorder,
                Display.ColorActiveText, Display.ColorActiveForm);
        }

        public virtual void StoreOriginalSizes()
        {
            OriginalClientSize = ClientSizeMain;
        }

        public virtual void DoResizeControls()
        {
        }

        /// <summary>Keeps the window inside the user area of the screen.</summary>
        protected virtual void UserScreenCheck()
        {
            Rectangle r = Display.UserScreen;
            r.Offset(Display.FullScreen.Left + Display.FullScreenDifX, Display.FullScreen.Top + Display.FullScreenDifY);
            int x = Math.Max(r.Left, Math.Min(Left, r.Right - Width));
            int y = Math.Max(r.Top, Math.Min(Top, r.Bottom - Height));
            if (x != Left || y != Top)
                Location = new Point(x, y);
        }

        /// <summary>The window takes the current style when it opens and stays in the user area.</summary>
        protected override void OnLoad(EventArgs e)
        {
            SetFormStyle();
            base.OnLoad(e);
            UserScreenCheck();
        }

        /// <summary>The caption shows the screen active, with its close button working, while the screen is.</summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            captionBar.Active = true;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            captionBar.Active = false;
        }

        private void captionBar_CloseBtnClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            captionBar.Text = Text;
            base.OnTextChanged(e);
        }

    }
}
