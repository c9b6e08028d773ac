/*
 * The save-file dialog of the screens: the counterpart of VELRETOROpenFileDialog, a component over
 * the system SaveFileDialog.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace TelmeDor
{
    public class NCTSaveFileDialog : Component
    {
        private SaveFileDialog saveForm = new SaveFileDialog();

        public void SetParentForm(VELRETORFormBase parentForm)
        {
        }

        public DialogResult ShowDialog()
        {
            return saveForm.ShowDialog();
        }

        public string FileName
        {
            get { return saveForm.FileName; }
            set { saveForm.FileName = value; }
        }

        public string InitialDirectory
        {
            get { return saveForm.InitialDirectory; }
            set { saveForm.InitialDirectory = value; }
        }

        /// <summary>Description|Filter pairs, as SaveFileDialog.Filter.</summary>
        public string Filter
        {
            get { return saveForm.Filter; }
            set { saveForm.Filter = value; }
        }

        public int FilterIndex
        {
            get { return saveForm.FilterIndex; }
            set { saveForm.FilterIndex = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                saveForm.Dispose();
            base.Dispose(disposing);
        }
    }
}
