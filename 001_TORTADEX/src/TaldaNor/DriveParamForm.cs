/*
 * The shell's drive parameter screen: ZentaDex's DriveParam (the drive model's parameters in a list, a
 * value typed into the User column checked against its type) with keys to open and save a drive parameter file.
 */
using System.ComponentModel;
using System.Windows.Forms;

using CalraDor;
using TelmeDor;

namespace TaldaNor
{
    public class DriveParamForm : TouchForm
    {
        private DataListView list = new DataListView();
        private readonly ZentaDex.DriveParam drive;

        /// <param name="window">The window that DriveParam's messages belong to (the main window).</param>
        public DriveParamForm(VELRETORFormBase window)
        {
            Text = "Drive parameters";
            list.Dock = DockStyle.Fill;
            ClientPanel.Controls.Add(list);
            drive = new ZentaDex.DriveParam(window, ref list);
            list.ValidatingData += delegate (object sender, string value, int id, int row, int col, CancelEventArgs e) { drive.ChangeValue(value, id, row, col, ref e); };
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Open", delegate { FileCommand(true); });
            SoftKeyForm.AddSoftKey(mainMenuVELRETOR, "Save", delegate { FileCommand(false); });
        }

        /// <summary>Open or Save: a drive parameter file of the drive folder.</summary>
        private void FileCommand(bool open)
        {
            if (open)
                using (FileDialogOpenNew dialog = new FileDialogOpenNew(this))
                {
                    dialog.InitialDirectory = Config.PathECATDrv;
                    dialog.Filter = CommonText.TextFilesFilterAll;
                    if (dialog.ShowDialog() == DialogResult.OK)
                        drive.Open(dialog.FileName);
                }
            else
                using (FileDialogSaveNew dialog = new FileDialogSaveNew(this))
                {
                    dialog.InitialDirectory = Config.PathECATDrv;
                    dialog.Filter = CommonText.TextFilesFilterAll;
                    if (dialog.ShowDialog() == DialogResult.OK)
                        drive.Save(dialog.FileName);
                }
        }
    }
}
