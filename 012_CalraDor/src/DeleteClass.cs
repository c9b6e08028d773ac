/*
 * Deletes a set of files and folders on a worker thread and reports progress to a VELRETORCopyForm
 * through Invoke and BeginInvoke. DoWork first counts the files to delete with SumFileSize, sends
 * that total to the form as the progress maximum, and then calls DeleteDirPerFile on each entry.
 * DeleteDirPerFile empties a folder depth-first and removes the folder itself once it is empty. On
 * the CE platform a file is first copied into a recycle folder on its storage card; on other
 * platforms the form is asked to recycle it. The Break flag is polled between steps, and once it
 * is set no further form calls are made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using TelmeDor;
using AlnoTo;

namespace CalraDor
{
    /// <summary>
    /// Holds the state of one delete job, built from the form's settings; DoWork must run on a
    /// thread other than the form's, because it blocks on fCf.Invoke.
    /// </summary>
    public class DeleteClass
    {
        private string sSrc = "";
        private string sDest = "";
        /// <summary>
        /// Entry names relative to sSrc; null slots are skipped in both the counting pass and the
        /// delete pass.
        /// </summary>
        private string[] dirArray;
        /// <summary>
        /// The constructor always sets this to false, so DoWork takes the dirArray branches.
        /// </summary>
        private bool bOnlyOne;
        private bool bMove;
        /// <summary>
        /// Mask of allowed attributes: a file or folder is deleted only when every attribute bit it
        /// carries is also set here.
        /// </summary>
        private System.IO.FileAttributes fAttrib = FileAttributes.Normal;
        private VELRETORCopyForm fCf;
        /// <summary>
        /// Set through Break; once true, no further form calls are made and the loops stop at their
        /// next check.
        /// </summary>
        private bool fBreak;
        /// <summary>
        /// Selects the recycle-folder path (copy, then delete) instead of asking the form to
        /// recycle each file.
        /// </summary>
        private bool bIsCE = Config.GetPlatformCE;
        private string textrecycle = "";
        private string textfailonlyread = "";
        
        /// <summary>
        /// Write-only cancel switch, meant to be set from outside while DoWork runs.
        /// </summary>
        public bool Break
        { 
            set { fBreak = value; }
        }

        /// <summary>
        /// Copies the move state, attribute mask and recycle and read-only texts from the form;
        /// Dest is stored in sDest.
        /// </summary>
        public DeleteClass(string Src, string Dest, VELRETORCopyForm cf, string[] delDir)
        {
            sSrc = Src;
            sDest = Dest;
            // A form is required because every progress report and the final close go through it.
            if (cf == null) throw new System.Exception();
            fCf = cf;
            bMove = cf.GetMovedState;
            dirArray = delDir;
            bOnlyOne = false;
            fAttrib = cf.GetFileAttributes;
            textrecycle = fCf.TextRecycle;
            textfailonlyread = fCf.TextFailOnlyRead;
        }
        /// <summary>
        /// Counts files, not bytes, recursively: a folder holding 2 files and a subfolder with 3
        /// files yields 5. A path that is a plain file counts as 1, and a folder whose listing
        /// throws counts as 0.
        /// </summary>
        private int SumFileSize(string dirFullName)
        {
            int sum = 0;
            DirectoryInfo di = new DirectoryInfo(dirFullName);
            DirectoryInfo[] Dir = null;
            FileInfo[] Files = null;
            try
            {
                if (di.Exists)
                {
                    Dir = di.GetDirectories();
                    Files = di.GetFiles();
                }
            }
            catch
            {
                Dir = null;
                Files = null;
            }

            if (Dir != null)
            {
                foreach (DirectoryInfo dir in Dir)
                {
                    sum += SumFileSize(dir.FullName);
                }
            }
            if (Files != null)
            {
                // When Files is null, the path was either not a folder or could not be listed, so
                // it counts as one entry only if a file exists there.
                sum += Files.Length;
            }
            else
                if (new FileInfo(dirFullName).Exists) sum++;
            return sum;
        }
        
        /// <summary>
        /// Runs the whole job: a counting pass for the progress maximum, then the delete pass, then
        /// closing the form unless the job was cancelled.
        /// </summary>
        public void DoWork()
        {
            try
            {
                int sum = 0;
                if (bOnlyOne)
                {
                    if (new DirectoryInfo(sSrc).Exists)
                        sum += SumFileSize(sSrc);
                    else
                        sum++;
                }
                else
                {
                    // Entries that are not existing folders add 1 each, whether or not a file
                    // exists there, which matches the single step that DeleteDirPerFile reports
                    // for a file.
                    for (int i = 0; i < dirArray.Length; i++)
                    {
                        if (dirArray[i] != null)
                        {
                            if (new DirectoryInfo(sSrc + dirArray[i]).Exists)
                                sum += SumFileSize(sSrc + dirArray[i]);
                            else
                                sum++;
                        }
                    }
                }
                // BeginInvoke does not wait, so deletion can start before the form has applied the
                // maximum.
                if(!fBreak) fCf.BeginInvoke(fCf.SetMaxFile, new object[] { sum });
                if (bOnlyOne)
                {
                    DeleteDirPerFile(sSrc, fAttrib, null);
                }
                else
                {
                    for (int i = 0; i < dirArray.Length; i++)
                    {
                        if (dirArray[i] != null)
                        {
                            // A false return, such as a read-only file, stops only this entry's
                            // tree; the loop goes on with the next entry.
                            DeleteDirPerFile(sSrc + dirArray[i], fAttrib, null);
                        }
                        if (fBreak) break;
                    }
                }
                // The form is closed only on normal completion; a cancelled job leaves closing to
                // whoever set Break.
                if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.theCloseDelegate);
                fCf = null;
            }
            catch (Exception e1)
            {
                // A thread abort is not logged as an error, but the form is still closed below
                // when allowed.
                if (e1.GetType() != typeof(System.Threading.ThreadAbortException))
                {
                    string err = e1.Message;
                    if (e1.InnerException != null)
                        err += " - " + e1.InnerException.Message;
                    if (!fBreak && fCf != null)
                        fCf.Invoke(fCf.SetLogModified, new object[] { false, "error", err });

                }
                if (!fBreak && fCf != null && !fCf.DisposedForm) fCf.Invoke(fCf.theCloseDelegate);
                fCf = null;
            }
        }
        /// <summary>
        /// Deletes fullname recursively and returns false as soon as a read-only item or an
        /// unreadable folder is met; that false propagates up through every recursive caller.
        /// strdiscname carries the CE storage root down the recursion, so it is looked up only once
        /// per top-level call.
        /// </summary>
        private bool DeleteDirPerFile(string fullname,	FileAttributes fAttrib, string strdiscname)
        {
            DirectoryInfo di = new DirectoryInfo(fullname);
            if (bIsCE && strdiscname == null)
            {
                // An empty result means no storage root is known, and recycling is then skipped
                // for every file below.
                strdiscname = fCf.GetIsTextStorage(di.FullName);
                if (strdiscname.Length > 0 && !System.IO.Directory.Exists(strdiscname + "\\" + textrecycle + "\\"))
                    System.IO.Directory.CreateDirectory(strdiscname + "\\" + textrecycle + "\\");
            }
            // Normalised so later Length checks never see null off CE.
            if (strdiscname == null) strdiscname = "";
            DirectoryInfo[] Dir = null;
            FileInfo[] Files = null;
            try
            {
                if (di.Exists)
                {
                    Dir = di.GetDirectories();
                    Files = di.GetFiles();
                }
            }
            catch (Exception e1)
            {
                Dir = null;
                Files = null;
                // An unreadable folder is reported as a warning and aborts this tree.
                if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetMessage, new object[] { di.FullName + "\r\n" + e1.Message, ResourceMain.Warning });
                return false;
            }

            if (Dir != null)
            {
                foreach (DirectoryInfo dir in Dir)
                {
                    // Subfolders are emptied before this folder's own files, and any failure below
                    // aborts the rest of this tree.
                    if (DeleteDirPerFile(dir.FullName, fAttrib, strdiscname) == false) return false;
                    if (fBreak) break;
                }
            }
            string err_s = "";
            int Nr = 0;
            if (Files != null)
            {
                foreach (FileInfo file in Files)
                {
                    if (fBreak) break;
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetSrcFileName, new object[] { file });
                    // Example: with fAttrib allowing Archive only, a file marked Archive passes,
                    // while one marked Hidden and Archive fails because the Hidden bit is not in
                    // the mask.
                    if ((file.Attributes & fAttrib) == file.Attributes)
                    {
                        // Read-only files are never deleted; one of them stops the whole tree,
                        // leaving later files untouched.
                        if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetMessage, new object[] { file.FullName + "\r\n" + textfailonlyread, ResourceMain.Warning });
                            return false;
                        }
                        if (bIsCE)
                        {
                            if (strdiscname.Length > 0 && DirectoryWnd.GetEnableRecycle)
                            {
                                string txt = fCf.GetNextRecycleName(strdiscname);
                                // The copy is named '$' plus the form's next recycle name plus the
                                // original extension, and it overwrites an older copy;
                                // SetNextRecycleName records the original name and folder for
                                // later restore.
                                file.CopyTo(strdiscname + "\\" + textrecycle + "\\$" + txt + file.Extension, true);
                                fCf.SetNextRecycleName(strdiscname, file.Name, txt + file.Extension, file.DirectoryName, DateTime.Now.Ticks);
                            }
                            file.Delete();
                        }
                        else
                        {
                            // Nr keeps its earlier value when the form is gone or Break is set.
                            // Only -1 makes this code delete the file directly; any other non-zero
                            // value is just appended to the log line.
                            if (!fBreak && !fCf.DisposedForm) Nr = (int)fCf.Invoke(fCf.SetFileToRecycled, new object[] { file.FullName });
                            err_s = "";
                            if (Nr != 0)
                                err_s = " Err:" + Nr + " ";
                            if (Nr == -1) file.Delete();
                        }

                        if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetEventModified, new object[] { file.FullName, true, true});
                        if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetLogDelModified, new object[] { ResourceMain.Delete + err_s + ": '" + file.FullName + "'", false });
                    }
                    else
                    {
                        Config.Debug.Write("Fdir Delete NoAuthorization: " + file.Attributes + " != " + fAttrib);
                        if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetMessage, new object[] { file.FullName + "\r\n" + ResourceMain.CopyNoAuthorization, ResourceMain.Warning });
                    }
                    // One progress step is taken per file, whether it was deleted or refused for
                    // its attributes.
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.StepItMAX);
                }
            }
            else
            {
                // Files is null here when fullname is not a listable folder, so the path is
                // handled as one file.
                FileInfo file = new FileInfo(fullname);
                if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetSrcFileName, new object[] { file });
                if (file.Exists && (file.Attributes & fAttrib) == file.Attributes)
                {
                    if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetMessage, new object[] { file.FullName + "\r\n" + textfailonlyread, ResourceMain.Warning });
                        return false;
                    }
                    if (bIsCE)
                    {
                        if (strdiscname.Length > 0 && DirectoryWnd.GetEnableRecycle)
                        {
                            string txt = fCf.GetNextRecycleName(strdiscname);
                            // Unlike the folder loop, this copy does not overwrite, so an existing
                            // recycle copy makes CopyTo throw and end DoWork through its catch.
                            file.CopyTo(strdiscname + "\\" + textrecycle + "\\$" + txt + file.Extension);
                            fCf.SetNextRecycleName(strdiscname, file.Name, txt + file.Extension, file.DirectoryName, System.DateTime.Now.Ticks);
                        }
                        file.Delete();
                    }
                    else
                    {
                        if (!fBreak && !fCf.DisposedForm) Nr = (int)fCf.Invoke(fCf.SetFileToRecycled, new object[] { file.FullName });
                        err_s = "";
                        if (Nr != 0)
                            err_s = " Err:" + Nr + " ";
                        if (Nr == -1) file.Delete();
                    }
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetEventModified, new object[] { file.FullName, true, true});
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetLogDelModified, new object[] { ResourceMain.Delete + err_s + ": '" + file.FullName + "'", false });
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.StepItMAX);
                }
            }

            // Re-lists the folder after its contents were handled, so it is removed only if it
            // really ended up empty.
            bool notFound = false;
            try
            {
                di = new DirectoryInfo(fullname);
                if (di.Exists)
                {
                    Dir = di.GetDirectories();
                    Files = di.GetFiles();
                }
                else
                {
                    Dir = null;
                    Files = null;
                }
            }
            catch(Exception e1)
            {
                // A folder that disappears during the re-listing still counts as removable.
                notFound = (e1.GetType() == typeof(System.IO.DirectoryNotFoundException));
                Dir = null;
                Files = null;
            }
            if (di.Exists && (notFound || (Dir != null && Files != null && Dir.Length == 0 && Files.Length == 0)))
            {
                // 0x10 is FileAttributes.Directory, added to the mask so that the folder's own
                // Directory bit does not fail the same all-bits-allowed test used for files.
                if (((int)di.Attributes & ((int)fAttrib | 0x10)) == (int)di.Attributes)
                {
                    if ((di.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetMessage, new object[] { "'"+di.FullName + "\\' \r\n" + textfailonlyread, ResourceMain.Warning });
                        return false;
                    }
                    // On cancel the folder is kept, and no event or log entry is sent.
                    if (!fBreak) di.Delete();
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetEventModified, new object[] { fullname, true, false });
                    if (!fBreak && !fCf.DisposedForm) fCf.Invoke(fCf.SetLogDelModified, new object[] { ResourceMain.Delete + ": '" + fullname + "\\'", false });
                }
            }
            // True also covers folders left in place because files remain or their attributes were
            // not allowed.
            return true;
        }
    }
}
