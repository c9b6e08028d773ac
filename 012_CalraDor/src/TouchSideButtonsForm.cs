using System.Windows.Forms;

namespace CalraDor
{
    /// <summary>
    /// The side bar with buttons; it opens the side forms and the keyboard form beside it,
    /// and they hand their closing back to it.
    /// </summary>
    public class TouchSideButtonsForm : TouchRealFormBase
    {
        /// <summary>The side form shown now.</summary>
        public Control SideForm;
        /// <summary>The keyboard form shown now.</summary>
        public Control KeyboardForm;

        public void CloseKeyboardForm()
        {
            if (KeyboardForm != null)
                KeyboardForm.Hide();
            KeyboardForm = null;
        }

        public void CloseSideForm()
        {
            if (SideForm != null)
                SideForm.Hide();
            SideForm = null;
        }
    }
}
