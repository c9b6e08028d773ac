/*
 * Fills the directory window's list view on a worker thread, either with the root view or with one
 * folder's contents. The root view lists three fixed folders (Backup, Config, NCPrograms) followed
 * by the logical drives, from which system drives can be hidden. A folder view lists a '..' entry,
 * the sorted subfolders except the recycle folder, and the sorted files. If the folder cannot be
 * read and no longer exists, the code climbs to its parent until one works, or else falls back to
 * the root. While filling, it asks the parent to repaint after every batch of nrVisItem items. At
 * the end DoWork updates the header counts and the shown folder, and passes the index of the item
 * to select.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Win32;

namespace CalraDor
{
    /// <summary>
    /// One instance fills the list once: the constructor captures the folder and the parent's
    /// settings, and DoWork runs the fill and then the header and selection update.
    /// </summary>
    public class FillListViewClass
    {
        private DirectoryWnd fParent;
        private TelmeDor.MultiListView theListView;
        /// <summary>
        /// Index of the item to select at the end: the entry matching the previously visited folder
        /// or drive, or the temp file; it stays 0 when nothing matches.
        /// </summary>
        private int index;
        private int numberFile;
        private int numberDir;
        /// <summary>
        /// True while the root view ("\\") is shown; in that mode no folder listing is read and
        /// drives are listed instead.
        /// </summary>
        private bool bMain;
        private bool fBreak;
        private bool fRun;
        /// <summary>
        /// Set from outside to cancel; every stage checks it and returns early, leaving the list
        /// partly filled.
        /// </summary>
        public bool WorkBreak
        {
            set{fBreak = value;}
        }
        /// <summary>
        /// True while DoWork runs.
        /// </summary>
        public bool WorkRun { get { return fRun; } }

        private string fFolder = ""; 
        private string fFolderBase = ""; 
        private string strPrevDir = "";
        private string strTempFile = "";
        /// <summary>
        /// Number of items added between repaints, taken from the visible line count with a minimum
        /// of 3.
        /// </summary>
        private int nrVisItem = 8;
        private int indNrClass = -1;

        /// <summary>
        /// Class to fill list with files data
        /// </summary>
        public FillListViewClass(DirectoryWnd parent, string Folder,int indNr)
        {
            indNrClass = indNr;
            fFolder = Folder;
            fFolderBase = fFolder;
            fParent = parent;
            // "\\" is the only folder value that selects the root view.
            if (fFolder == "\\")
                bMain = true;
            else
                bMain = false;
            if (fParent == null) throw new System.Exception();
            strPrevDir = fParent.TextPrevDir;
            // A previous entry containing ':' gets a trailing backslash so it can equal a drive
            // string in the form "c:\\", which is compared at the drive loop.
            if (strPrevDir != "" && strPrevDir.IndexOf(":") != -1 && strPrevDir[strPrevDir.Length-1] != '\\')
                strPrevDir += "\\";
            strTempFile = fParent.TextTempFile;
            theListView = fParent.TheListView;
            nrVisItem = fParent.TheListView.theItemArea.GetLineMax();
            if (nrVisItem < 3) nrVisItem = 3;
        }
        /// <summary>
        /// Adds the items for fFolder to theListView and sets index, numberDir and numberFile; it
        /// may rewrite fFolder and bMain when the folder is missing.
        /// </summary>
        private void FillListView()
        {
            if (fBreak) return;
            if (fParent == null || fParent.DisposedForm) return;
            DirectoryInfo DirectoryInformation = new DirectoryInfo(fFolder);
            if (!bMain)
            {
                // The folder is normalised to its full path with a trailing backslash; DoWork
                // compares it with fFolderBase to decide whether the shown folder name must
                // change.
                fFolder = DirectoryInformation.FullName;
                if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\')
                    fFolder += "\\";
            }
            DirectoryInfo[] Dir = null;
            FileInfo[] Files = null;
            if (fBreak) return;
            numberFile = 0;
            numberDir = 0;
            // Cleared again in the catch below when the listing fails, so the parent can tell a
            // readable folder from one that failed.
            fParent.NetPasswordNoError = true;
            try
            {
                if (!bMain)
                {
                   Dir = DirectoryInformation.GetDirectories();
                   Files = DirectoryInformation.GetFiles();
                }
            }
            catch (Exception e1)
            {
                if (e1.GetType() == typeof(System.Threading.ThreadAbortException))
                {
                    return;
                }
                // Example: if "\\A\\B\\" is gone, fill is retried with "\\A\\". If the parent's
                // path equals the current one, or there is no parent, the root view is used
                // instead.
                if (!DirectoryInformation.Exists)
                {
                    if (DirectoryInformation.Parent != null)
                    {
                        string lastFolderName = fFolder;
                        fFolder = DirectoryInformation.Parent.FullName;
                        if (fFolder.Length > 0 && fFolder[fFolder.Length - 1] != '\\')
                            fFolder += "\\";
                        if (lastFolderName == fFolder)
                        {
                            fFolder = "\\";
                            bMain = true;
                        }
                        FillListView();
                        return;
                    }
                    else
                    {
                        // No recursion here: the code falls through with Dir and Files null and
                        // bMain set, so the drive view below is built.
                        fFolder = "\\";
                        bMain = true;
                    }
                }
                // Reached also for folders that exist but cannot be read; they then show only the
                // '..' entry.
                fParent.NetPasswordNoError = false;
                Dir = null;
                Files = null;
            }
            try
            {
                if (fBreak) return;
                int numberMax = 0;
                // In the root view both arrays are null, so this total is 0 until the drive branch
                // sets its own count.
                if (Dir != null) numberMax += Dir.Length;
                if (Files != null) numberMax += Files.Length;
                if (!fBreak && fParent != null && !fParent.DisposedForm)
                    fParent.TheListView.theHeaderBar.NumberMax = numberMax;
                // Order follows the parent's current sort column and direction; folders and files
                // are sorted separately, so folders stay in front.
                if (Dir != null && !fBreak) Array.Sort(Dir, new TelmeDor.DirectoryComparer(fParent.SortBy, fParent.Increase));
                if (fBreak) return;
                if (Files != null && !fBreak) Array.Sort(Files, new TelmeDor.FileComparer(fParent.SortBy, fParent.Increase));
            }
            catch (Exception e1)
            {
                TelmeDor.Config.Debug.Write("Dir Fillistview error1: " + e1.Message);
                return;
            }
            if (fBreak) return;
            if (fParent == null || fParent.DisposedForm) return;

            TelmeDor.MultiListViewItem lvi = null;
            bool bloop = true;
            int count = 0;
            if (bMain)
            {
                List<string> drivesList = new List<string>();
                // bloop becomes the opposite of the drive call's return value; when it is false,
                // the folder-entry section after this block is skipped.
                bloop = !TelmeDor.WinCEAPI.GetLogicalDriveStrings(ref drivesList);
                int numberMax = 0;
                if (drivesList.Count > 0) numberMax = drivesList.Count;
                TelmeDor.Config.Debug.Write("Drives number:" + numberMax);
                string drive = "";
                // By default the entries "c:\\" and "d:\\" are the ones hidden when
                // ShowActSysDrive is off.
                string[] notShow = { "c:\\", "d:\\" };
                string configparent = AlnoTo.Common.Path.ConfigParent;
                string pathParent = "d:\\";
                DirectoryInfo di = new DirectoryInfo(configparent);
                while (di.Parent != null) di = di.Parent;
                pathParent = di.FullName.ToLower();
                // Expected row count: drives, minus the hidden ones, plus 3 fixed folders.
                // Example: 5 drives with the two defaults hidden gives 5 - 2 + 3 = 6. When
                // NCplatformID is at most 2, only the config root is hidden, so the +1 offsets one
                // of the two subtracted drives.
                if (!TelmeDor.Config.ShowActSysDrive) numberMax -= 2;
                if (AlnoTo.Direct.Config.NCplatformID <= 2)
                {
                    notShow = new string[] { pathParent };
                    if (configparent.Length > 0 && configparent[configparent.Length-1] != '\\') configparent += "\\";
                    numberMax++;
                }
                numberMax += 3;
                if (drivesList.Count > 0 && !fBreak && fParent != null && !fParent.DisposedForm)
                    fParent.TheListView.theHeaderBar.NumberMax = numberMax;
                uint volumeserialnumber = 0;
                uint mlength = 0;
                System.Text.StringBuilder lpVolumeNameBuffer_s = new System.Text.StringBuilder(256);
                uint lpFileSystemFlags = 0;
                System.Text.StringBuilder lpFileSystemNameBuffer_s = new System.Text.StringBuilder(256);
                TelmeDor.WinCEAPI.GetVolumeInformations(pathParent, lpVolumeNameBuffer_s, lpVolumeNameBuffer_s.Capacity, ref volumeserialnumber, ref mlength, ref lpFileSystemFlags, lpFileSystemNameBuffer_s, lpFileSystemNameBuffer_s.Capacity);
                // The three fixed entries keep the path in Text and show "<DIR2>" and "FIXED
                // FOLDER" in place of size and date; they match strPrevDir by bare name, without
                // brackets.
                string defDirName = "Backup";
                drive = configparent + defDirName + "\\";
                lvi = new TelmeDor.MultiListViewItem("[" + defDirName + "]", theListView);
                lvi.Text = drive;
                lvi.SubItems.Add("");
                lvi.SubItems.Add("<DIR2>");
                lvi.SubItems.Add("FIXED FOLDER");
                lvi.SubItems.Add(volumeserialnumber.ToString());
                if (fBreak) return;
                theListView.Items.Add(lvi);
                if (strPrevDir != "" && defDirName == strPrevDir)
                    index = theListView.Items.IndexOf(lvi);
                count++;
                defDirName = "Config";
                drive = TelmeDor.Config.PathNameConfig;
                lvi = new TelmeDor.MultiListViewItem("[" + defDirName + "]", theListView);
                lvi.Text = drive;
                lvi.SubItems.Add("");
                lvi.SubItems.Add("<DIR2>");
                lvi.SubItems.Add("FIXED FOLDER");
                lvi.SubItems.Add(volumeserialnumber.ToString());
                if (fBreak) return;
                theListView.Items.Add(lvi);
                if (strPrevDir != "" && defDirName == strPrevDir)
                    index = theListView.Items.IndexOf(lvi);
                count++;
                defDirName = "NCPrograms";
                drive = TelmeDor.Config.PathProgramPrimaryName;
                lvi = new TelmeDor.MultiListViewItem("[" + defDirName + "]", theListView);
                lvi.Text = drive;
                lvi.SubItems.Add("");
                lvi.SubItems.Add("<DIR2>");
                lvi.SubItems.Add("FIXED FOLDER");
                lvi.SubItems.Add(volumeserialnumber.ToString());
                if (fBreak) return;
                theListView.Items.Add(lvi);
                if (strPrevDir != "" && defDirName == strPrevDir)
                    index = theListView.Items.IndexOf(lvi);
                count++;
                foreach (string forDrive in drivesList)
                {
                    try
                    {
                        if (fBreak) return;
                        bool b = true;
                        
                        // Drives are compared in lower case against notShow, so "C:\\" is hidden
                        // just like "c:\\".
                        if (!TelmeDor.Config.ShowActSysDrive)
                        {
                            if (forDrive.ToLower() == notShow[0] || (notShow.Length > 1 && forDrive.ToLower() == notShow[1]))
                                b = false;
                        }
                        if (b)
                        {
                            volumeserialnumber = 0;
                            mlength = 0;
                            lpVolumeNameBuffer_s = new System.Text.StringBuilder(256);
                            lpFileSystemFlags = 0;
                            lpFileSystemNameBuffer_s = new System.Text.StringBuilder(256);
                            TelmeDor.WinCEAPI.GetVolumeInformations(forDrive, lpVolumeNameBuffer_s, lpVolumeNameBuffer_s.Capacity, ref volumeserialnumber, ref mlength, ref lpFileSystemFlags, lpFileSystemNameBuffer_s, lpFileSystemNameBuffer_s.Capacity);

                            lvi = new TelmeDor.MultiListViewItem("[" + forDrive + "]", theListView);

                            // Drive rows put the file-system name in the first subitem, then
                            // "<DIR>", the drive type text and the serial number.
                            lvi.SubItems.Add(lpFileSystemNameBuffer_s.ToString());
                            drive = "";
                            TelmeDor.WinCEAPI.GetLogicalDriveType(ref drive, forDrive);
                            lvi.SubItems.Add("<DIR>");
                            lvi.SubItems.Add(drive);
                            lvi.SubItems.Add(volumeserialnumber.ToString());
                            TelmeDor.Config.Debug.Write("[" + forDrive + "] " + drive + " " + volumeserialnumber.ToString());

                            if (fBreak) return;
                            theListView.Items.Add(lvi);
                            if (strPrevDir != "" && forDrive == strPrevDir)
                                index = theListView.Items.IndexOf(lvi);
                            count++;
                            // Example with nrVisItem 8: at count 8 the parent gets -9. Because
                            // -count-1 is at most -2, it never equals the final index, which is at
                            // least -1.
                            if (count % nrVisItem == 0 && !fBreak && fParent != null && !fParent.DisposedForm)
                                fParent.Invoke(fParent.RefreshItemControl, new object[] { -count - 1 });
                        }
                    }
                    catch(Exception e)
                    {
                        TelmeDor.Config.Debug.Write("Dir Fillistview error drives: " + e.Message);
                    }
                }
            }

            if (bloop)
            {
                // The '..' entry is added for every folder except the backslash root text.
                if (fFolder != fParent.TextBackslash && !fBreak)
                    theListView.Items.Add(new TelmeDor.MultiListViewItem(fParent.TextFolderStr,
                        theListView));

                if (fBreak) return;
                string attr_s = "";
                bool fbloop = false;
                if (Dir != null)
                {
                    foreach (DirectoryInfo dir in Dir)
                    {
                        fbloop = false;
                        // The recycle folder is never listed.
                        if (dir.Name != fParent.TextRecycle)
                        {
                            try
                            {
                                if (fBreak) return;
                                lvi = new TelmeDor.MultiListViewItem("[" + dir.Name + "]", theListView);
                                fbloop = true;
                                lvi.SubItems.Add(" ");
                                lvi.SubItems.Add(fParent.GetDirString);
                                // Folders with the Temporary attribute are shown as a network or
                                // USB entry instead of with a date.
                                if ((dir.Attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
                                {
                                    if (dir.FullName == "\\Network")
                                        lvi.SubItems.Add("NETWORK");
                                    else
                                        lvi.SubItems.Add("USB-DISC");
                                }
                                else
                                    lvi.SubItems.Add(dir.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat));
                                attr_s = "";
                                // A disposed parent sets fBreak, which ends the fill right after
                                // this item.
                                if (fParent != null && !fParent.DisposedForm)
                                    fParent.CreateAttrStr(dir.Attributes, ref attr_s);
                                else
                                    fBreak = true;
                                lvi.SubItems.Add(attr_s);
                            }                                
                            catch (Exception e1)
                            {
                                string err = e1.Message;
                                TelmeDor.Config.Debug.Write("Dir Fillistview error2: " + err);
                                // After a failure the item is padded with empty subitems until it
                                // has 4.
                                if (lvi != null)
                                    if (lvi.SubItems.Count < 4)
                                        for (int i = lvi.SubItems.Count; i < 4; i++)
                                            lvi.SubItems.Add("");
                            }
                            if (fBreak) return;
                            // fbloop is true only if the item was constructed, so a failed
                            // constructor adds no row; the counters below still count the entry.
                            if (fbloop)
                                theListView.Items.Add(lvi);
                            numberDir++;
                            if (strPrevDir != "" && dir.Name == strPrevDir)
                                index = theListView.Items.IndexOf(lvi);
                            count++;
                            if (count % nrVisItem == 0 && !fBreak && fParent != null && !fParent.DisposedForm && !fParent.Disposing)
                                fParent.Invoke(fParent.RefreshItemControl, new object[] { -count-1 });
                        }
                    }
                }
                if (Files != null)
                {
                    foreach (FileInfo file in Files)
                    {
                        fbloop = false;
                        try
                        {
                            if (fBreak) return;
                            // File rows show the name without extension, then the extension, the
                            // size with thousands separators, the date and the attribute text.
                            lvi = new TelmeDor.MultiListViewItem(Path.GetFileNameWithoutExtension(file.FullName), theListView);
                            fbloop = true;
                            lvi.SubItems.Add(file.Extension);
                            lvi.SubItems.Add(file.Length.ToString("N0", TelmeDor.Config.DirNumberFormat));
                            lvi.SubItems.Add(file.LastWriteTime.ToString(TelmeDor.Language.GetDateTimeFormat));
                            attr_s = "";
                            if (fParent != null && !fParent.DisposedForm)
                                fParent.CreateAttrStr(file.Attributes, ref attr_s);
                            else
                                fBreak = true;
                            lvi.SubItems.Add(attr_s);
                        }
                        catch (Exception e1)
                        {
                            string err = e1.Message;
                            TelmeDor.Config.Debug.Write("Dir Fillistview error3: " + err);
                            if (lvi != null)
                                if (lvi.SubItems.Count < 4)
                                    for (int i = lvi.SubItems.Count; i < 4; i++)
                                        lvi.SubItems.Add("");
                        }
                        if (fBreak) return;
                        if (fbloop)
                            theListView.Items.Add(lvi);

                        numberFile++;
                        // The temp file is matched by its full name including extension, unlike
                        // folders, which are matched by bare name.
                        if (strTempFile != "" && file.Name == strTempFile)
                            index = theListView.Items.IndexOf(lvi);
                        count++;
                        if (count % nrVisItem == 0 && !fBreak && fParent != null && !fParent.DisposedForm && !fParent.Disposing)
                            fParent.Invoke(fParent.RefreshItemControl, new object[] { -count-1 });
                    }
                }
            }          
            // Keeps the selection in range; with an empty list it becomes -1.
            if (index > theListView.Items.Count - 1) index = theListView.Items.Count - 1;
        }
        
        /// <summary>
        /// Runs the fill and then updates the header counts, the folder name after a fallback, and
        /// the final selection through RefreshItemControl.
        /// </summary>
        public void DoWork()
        {
            fRun = true;
            try
            {
                FillListView();
                if (!fBreak && fParent != null && !fParent.DisposedForm)
                {
                    fParent.TheListView.theHeaderBar.NumberFile = numberFile;
                    fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
                    // Also true when fFolder only gained a trailing backslash or was expanded to a
                    // full path.
                    if (fFolder.Length != fFolderBase.Length || fFolder != fFolderBase)
                        fParent.SetFolderName = fFolder;
                    if (fParent != null && !fParent.DisposedForm && !fParent.Disposing)
                        fParent.Invoke(fParent.RefreshItemControl, new object[]{index});
                }
            }
            catch (Exception e1)
            {
                // Other exceptions are sent to the event log with the stack trace, and the partial
                // counts and selection are still pushed to the view.
                if (e1.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    string sError = TelmeDor.Config.GetMemoryException(e1);
                    sError += " - " + e1.StackTrace;
                    TelmeDor.VELRETOREventClass.EventSetMsgFromCSharpFire((int)TelmeDor.VELRETOREventClass.Component.SysDate,TelmeDor.VELRETOREventClass.LogLevel.Error,
                    TelmeDor.VELRETOREventClass.DIR_ERR_MEMORY_CLEAR, sError);
                    if (fParent != null && !fParent.DisposedForm && !fParent.Disposing)
                    {
                        if (fParent.TheListView != null && fParent.TheListView.theHeaderBar != null)
                        {
                            fParent.TheListView.theHeaderBar.NumberFile = numberFile;
                            fParent.TheListView.theHeaderBar.NumberFolder = numberDir;
                        }
                        fParent.Invoke(fParent.RefreshItemControl, new object[]{index});
                       }
                }
            }
            // A ThreadAbortException is raised again by the runtime at the end of the catch, so in
            // that case this line is not reached and WorkRun still reads true.
            fRun = false;
        } 
    }
}
