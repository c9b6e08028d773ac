/*
 * Lets the user pick a subprogram file and stores its path relative to the directory of the edited
 * main file. GetNCLine then writes that path into an M98 call. The file can only be picked after
 * the main file has been saved (editedFile non-empty), and the pick is rejected when it lies on
 * another drive or network host. The file name box is disabled, so its value only changes through
 * the dialog handler.
 */
using System;
using System.Linq;
using System.IO;
using CalraDor;
using SELRADOR.InputData;
using SELRADOR.Operations;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
namespace SELRADOR.SubOpData
{
    /// <summary>
    /// Panel for calling an external subprogram; the path is stored under
    /// eAddresses.SubprogramFile.
    /// </summary>
    public class SubprogramPanelInput : SubOpDataBase
    {
        public override string SubOperationId { get; set; } = "SubprogramPanel";
        public SubprogramPanelInput(SubPanelCtor iSpCtor)
            : base(iSpCtor, false)
        {

        }

        public override void AddControls(bool iEnabled = false)
        {
            InputDataButton FileSeletButton = new InputDataButton("FileSelectBtn", lorleToLang.Select, lorleToLang.Select, "lorleTo_LOGO", "");
            FileSeletButton.InputBtnClickValue += FileSelectBtn_InputBtnClickValue;
            AddInputControl(FileSeletButton);

            InputDataTextBox FileName = new InputDataTextBox(eAddresses.SubprogramFile.ToString(), lorleToLang.File_Name, InputDataBase.eLinkType.NCDirectAddress,
                                        InputDataBase.eTagType.Geometry, false, false, true, true, false, "lorleTo_LOGO", "", InputDataTextBox.eValueType.All);
            AddInputControl(FileName);
            // Disabled so the stored path is set only by the select button.
            FileName.Enabled = false;
            base.AddControls(true);
            // Runs after base.AddControls so the controls it fills already exist.
            RefreshDrawingInput(WindowInput);

        }
        private void FileSelectBtn_InputBtnClickValue(object sender, EventArgs e)
        {
            try
            {
                // A relative path needs a base directory, so an unsaved main file stops the
                // selection.
                if (editedFile == "")
                {
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Subprogram_Error_SaveMain + "\r\n");
                    return;
                }

                FileHandler myFHandler = new FileHandler();
                // The trailing backslash makes Uri treat the base as a directory. Without it
                // MakeRelativeUri would resolve against the parent folder.
                string myDir = myFHandler.GetFileDirOnly(editedFile) + "\\";

                FileDialogOpenNew OpenFileDialog1 = new FileDialogOpenNew();
                OpenFileDialog1.Filter = "VELRETOR file|*.prg;*.velretor;*.nc;*.txt";
                OpenFileDialog1.InitialDirectory = myDir;
                if (OpenFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    try
                    {
                        Uri baseUri = new Uri(myDir);
                        Uri fullPathUri = new Uri(OpenFileDialog1.FileName);
                        Uri relativeUri = baseUri.MakeRelativeUri(fullPathUri);
                        // A file on another drive or share clears the stored path and keeps no
                        // value.
                        if (!AreOnSameDriveOrShare(baseUri, fullPathUri))
                        {
                            ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.Subprogram_Error_DifferentDrives + "\r\n");
                            WindowInput[eAddresses.SubprogramFile.ToString()].NCValue = "";
                            return;
                        }
                        // Unescaping restores characters such as spaces, which Uri stores
                        // percent-encoded. Example: base C:\Jobs\ and file C:\Jobs\sub\a b.nc give
                        // "sub/a b.nc", which becomes "sub\a b.nc" on Windows.
                        string relFile = Uri.UnescapeDataString(relativeUri.ToString());
                        relFile = relFile.Replace('/', Path.DirectorySeparatorChar);
                        WindowInput[eAddresses.SubprogramFile.ToString()].NCValue = relFile;
                    }
                    catch (Exception)
                    {
                        ShowMessageBoxEventFire(this, new EventArgs(), PanelName, "Subprogram open error" + "\r\n");
                    }

                }

            }
            catch (Exception ex)
            {
                SendErrMsg("Error" + ex.Message);
            }
        }
        /// <summary>
        /// Returns false if either URI is null or not a file URI. Identifiers are compared
        /// case-insensitively, so "C:\a" and "c:\b" match. Two local paths without a drive letter
        /// both give null and count as equal.
        /// </summary>
        public bool AreOnSameDriveOrShare(Uri uri1, Uri uri2)
        {
            if (uri1 == null || uri2 == null || !uri1.IsFile || !uri2.IsFile)
                return false;

            string id1 = GetDriveOrShareIdentifier(uri1);
            string id2 = GetDriveOrShareIdentifier(uri2);

            return string.Equals(id1, id2, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Returns the two-character drive for local paths, the host name for UNC paths, and null
        /// otherwise.
        /// </summary>
        private string GetDriveOrShareIdentifier(Uri uri)
        {
            if (uri == null)
                return null;

            if (uri.IsFile && !uri.IsUnc)
            {
                string localPath = uri.LocalPath;
                // Windows drive
                if (localPath.Length >= 2 && localPath[1] == Path.VolumeSeparatorChar) // e.g., "C:"
                    return localPath.Substring(0, 2);
            }
            else if (uri.IsUnc)
            {
                // Network share - identified by the server
                string authority = uri.GetLeftPart(UriPartial.Authority); // e.g. "file://server"
                if (authority.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    return authority.Substring("file://".Length); // just "server"

                return authority;
            }

            return null;
        }

        /// <summary>
        /// Emits "M98 &lt;path&gt;" plus CRLF only when a path is stored. Example: "sub\a.nc" gives
        /// "M98 &lt;sub\a.nc&gt;". Paths over 64 characters raise a message, but the line is still
        /// returned.
        /// </summary>
        public override string GetNCLine(GenerateNCData genData)
        {
            string mycode = "";
            if (WindowInput[eAddresses.SubprogramFile.ToString()].NCValue != "")
            {
                mycode = "M98 <" + WindowInput[eAddresses.SubprogramFile.ToString()].NCValue.ToString() + ">" + "\r\n";
                if (WindowInput[eAddresses.SubprogramFile.ToString()].NCValue.ToString().Length > 64)
                {
                    ShowMessageBoxEventFire(this, new EventArgs(), PanelName, lorleToLang.PathLengthError);
                }
            }
            return mycode;
        }

        public override void myDispose()
        {          
            base.myDispose();
        }
    }
}
