/*
 * Lets the user pick a file through an open dialog and records its name, a path, its size and its
 * modification time in read-only properties. All the work happens in the constructor. It makes
 * sure the lorleTo folder exists and shows the dialog. On OK it hands the selection to
 * SetSTLFilePath, which keeps the file where it is when it already sits in the given directory or
 * the lorleTo folder, and otherwise may copy it there through CopySTLFile. Messages and exception
 * text are appended to the caller's errText rather than thrown, and the caller's dialogResult
 * receives the dialog's result.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CalraDor;
using AlnoTo.Common;
using SELRADOR.MainCtrls;

namespace SELRADOR.MachinePostProc
{
    /// <summary>
    /// Click Ok to return the path of the selected file and blank for unselected file
    /// </summary>
    public class lorleToOpenFile
    {
        /// <summary>
        /// Name with extension of the selected file; it stays empty when the dialog is cancelled.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// After OK this holds what fh.GetFileDirOnly returns for the selected file, which replaces
        /// any path set while copying; after cancel it is empty.
        /// </summary>
        public string FullPath
        {
            get { return fullPath; }
        }
        public long FileSize
        {
            get { return fileSize; }
        }

        public DateTime ModificationDate
        {
            get { return modificationDate; }
        }
        /// <summary>
        ///  Shows the open dialog and stores the data of the selected file; messages and errors are appended to errText
        /// </summary>
        public lorleToOpenFile(string fileFilter, ref DialogResult dialogResult, string iFiledir, ref string errText, bool copy)
        {
            fileDir = iFiledir;
            try
            {
                FileDialogOpenNew ofd = new FileDialogOpenNew();
                // The folder is created before the dialog opens, so it exists both as a comparison
                // target and as a copy destination.
                string path = lorleToFolder + "\\";
                if (!System.IO.Directory.Exists(path))
                    System.IO.Directory.CreateDirectory(path);
                fullPath = System.IO.Path.GetFullPath(path);

                ofd.Filter = fileFilter;
                                
                ofd.InitialDirectory = fileDir;

                dialogResult = ofd.ShowDialog();
                if (dialogResult == DialogResult.OK)
                {
                    System.IO.FileInfo selectedSTLFI = new System.IO.FileInfo(ofd.FileName);
                    SetSTLFilePath(selectedSTLFI, ofd, ref errText, copy);
                    fullPath = fh.GetFileDirOnly(ofd.FileName);
                    fileSize = fh.Filelength(ofd.FileName);
                    modificationDate = fh.FileModificationDate(ofd.FileName);
                }
                else
                {
                    fullPath = "";
                    fileSize = 0;
                    // Cancel leaves FileName empty and reports size zero with the current time as
                    // the date.
                    modificationDate =  DateTime.Now;
                }
            }
            catch (Exception e)
            {
                // A newline separates the new error from earlier messages, and the message is
                // joined to "Error" with no space.
                if (errText != "" )
                    errText = errText + "\r\n";
                errText = errText + "Error" + e.Message;

            }

        }
        void SetSTLFilePath(System.IO.FileInfo selectedSTLFI, FileDialogOpenNew ofd, ref string errText, bool copy)
        {
            // The first test compares ordinally ignoring case, the second lowers both strings; a
            // match means the file is used in place and nothing is copied.
            if (string.Equals(fileDir, selectedSTLFI.DirectoryName, StringComparison.OrdinalIgnoreCase) || lorleToFolder.ToLower() == selectedSTLFI.DirectoryName.ToLower())
            {
                fileName = selectedSTLFI.Name;
                fullPath = selectedSTLFI.FullName;
            }
            else
            {
                if (copy)
                {
                    // An empty fileDir sends the copy to the lorleTo folder instead.
                    if (fileDir == "")
                        CopySTLFile(ofd.FileName, lorleToFolder + "\\" + selectedSTLFI.Name, ref errText);
                    else
                        CopySTLFile(ofd.FileName, fileDir + "\\" + selectedSTLFI.Name, ref errText);
                }
                fileName = selectedSTLFI.Name;
            }
        }
        void CopySTLFile(string fileName, string ifullPath, ref string errText)
        {
            // An existing target is not overwritten. In both branches the message is appended with
            // no leading newline and fullPath points at the target. A failing File.Copy throws to
            // the constructor's catch.
            if (File.Exists(ifullPath))
            {
                errText = errText + lorleToLang.File_IsAlreadyCreated + "\r\n" + ifullPath;
            }
            else
            {
                File.Copy(fileName, ifullPath);
                errText = errText + lorleToLang.File_IsCopied + "\r\n" + ifullPath;
            }
            fullPath = ifullPath;
        }
        public string GetModificationDate()
        {
            char dtemp = '.';
            char dTime = ':';
            // Parts are not zero-padded: month 3, day 5 and time 7:08:09 give ".3.5.7:8:9" after
            // the year.
            return ModificationDate.Year.ToString() + dtemp + ModificationDate.Month.ToString() + dtemp + ModificationDate.Day.ToString() + dtemp + ModificationDate.Hour.ToString() + dTime + ModificationDate.Minute.ToString() + dTime + ModificationDate.Second.ToString();

        }
        private string fileName = "";
        private string fullPath = "";
        private string fileDir = "";
        /// <summary>
        /// Built by plain concatenation, with no separator between ProgramPrimaryName and lorleTo.
        /// </summary>
        private string lorleToFolder = AlnoTo.Common.Path.ProgramPrimaryName + "lorleTo";
        private long fileSize;
        private DateTime modificationDate;
        FileHandler fh = new FileHandler();
    }
}
