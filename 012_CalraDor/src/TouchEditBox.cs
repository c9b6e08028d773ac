/*
 * A TextBox that can receive keystrokes from code: KeypressDelegate focuses it and replays
 * key-down, key-press and key-up so its own handlers run as for typed input. A component container
 * is created at construction and disposed with the control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CalraDor
{
    public class TouchEditBox : TextBox
    {
        private IContainer components;

        public TouchEditBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container must not be null, or Add throws; once added, the box is disposed along
        /// with it.
        /// </summary>
        public TouchEditBox(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        public void KeypressDelegate(KeyPressEventArgs e)
        {
            Focus();
            // simulate keystroke.
            OnKeyDown(new KeyEventArgs(Keys.C));
            // The down and up events always report Keys.C, and only this call carries the
            // character from e.
            OnKeyPress(e);
            OnKeyUp(new KeyEventArgs(Keys.C));
            // Requests a repaint so the change shows at once.
            Invalidate();
        }

        // TouchEditBox overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
