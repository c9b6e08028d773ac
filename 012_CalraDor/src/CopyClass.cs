/*
 * Copies one file or directory tree, or a set of entries under a common source root, to a
 * destination, and drives a VELRETORCopyForm through Invoke for progress, prompts, logging and
 * closing. DoWork first counts the files with SumFileSize to set the overall progress maximum. It
 * then hands each source to CopyRecursive, which recreates directories and passes files to
 * CopyOneFile, which streams them in 1 MiB chunks. The fBreak flag, set through Break or by
 * CopyRecursive, is checked between chunks, files and entries to stop the job. The result field
 * carries a Yes-to-all or No-to-all overwrite answer from one file to the next.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using TelmeDor;
using static TelmeDor.Config;
using AlnoTo;

namespace CalraDor
{
    /// <summary>
    /// CopyClass Class
    /// </summary>
    public class CopyClass
    {
        private string sSrc;
        private string sDest;
        /// <summary>
        /// Attribute mask from the form: a file whose attributes include any flag outside this mask
        /// is not copied, overwritten or deleted.
        /// </summary>
        private FileAttributes fAttrib = FileAttributes.Normal;
        /// <summary>
        /// bReWrite tells the log whether the destination already existed and was replaced; bReady
        /// is set once the read/write loop ends without an exception; bMove turns the copy into a
        /// move.
        /// </summary>
        private bool bReWrite, bReady, bMove;
        private string[] dirArray;
        /// <summary>
        /// True for the single-source constructor, where sSrc and sDest are complete paths;
        /// otherwise each dirArray entry is appended to both.
        /// </summary>
        private bool bOnlyOne;
        private VELRETORCopyForm fCf;
        /// <summary>
        /// Changes only to NoToAll or YesToAll, taken from the overwrite prompt, after which later
        /// files are not prompted.
        /// </summary>
        private VELRETORDialogResult result;
        /// <summary>
        /// Cancel flag; once true, most form calls are skipped and a partly written destination
        /// file is deleted.
        /// </summary>
        private bool fBreak = false;
        /// <summary>
        /// Chunk size for reads and the unit for counting a file's progress steps.
        /// </summary>
        private const int oneStep = 1024 * 1024;
        /// <summary>
        /// Reused for every chunk of every file this instance copies.
        /// </summary>
        private byte[] buffer = new byte[oneStep];

        /// <summary>
        /// 取消/Break
        /// </summary>
        public bool Break
        {
            // Write-only; setting true makes the running copy stop at its next check of fBreak.
            set { fBreak = value; }
        }

        /// <summary>
        /// CopyClass建構函式<br />
        /// Constructor of CopyClass
        /// </summary>
        /// <param name="Src">字串　來源<br />
        /// String: Source</param>
        /// <param name="Dest">字串　目的<br />
        /// String: Destination</param>
        /// <param name="cf">VELRETORCopyForm參考<br />
        /// An instance of VELRETORCopyForm</param>
        public CopyClass(string Src, string Dest, VELRETORCopyForm cf)
        {
            sSrc = Src;
            sDest = Dest;
            // Every progress and message call goes through cf, so a null form is rejected before
            // any work.
            if (cf == null) throw new Exception();
            // Never read on the single-source path; it only keeps dirArray non-null.
            dirArray = new string[1];
            bOnlyOne = true;
            fCf = cf;
            bMove = cf.GetMovedState;
            fAttrib = cf.GetFileAttributes;
        }

        /// <summary>
        /// CopyClass建構函式<br />
        /// Constructor of CopyClass
        /// </summary>
        /// <param name="Src">字串　來源<br />
        /// String: Source</param>
        /// <param name="Dest">字串　目的<br />
        /// String: Destination</param>
        /// <param name="cf">VELRETORCopyForm參考<br />
        /// An instance of VELRETORCopyForm</param>
        /// <param name="copyDir">目錄　複製<br />
        /// Directories: Copy</param>
        public CopyClass(string Src, string Dest, VELRETORCopyForm cf, string[] copyDir)
        {
            sSrc = Src;
            sDest = Dest;
            if (cf == null) throw new Exception();
            fCf = cf;
            bMove = cf.GetMovedState;
            // Entries are plain names appended directly to Src and Dest, so those need their own
            // trailing separator; null entries are skipped.
            dirArray = copyDir;
            bOnlyOne = false;
            fAttrib = cf.GetFileAttributes;
        }

        /// <summary>
        /// Returns a count of files, not bytes: files directly inside the directory plus the counts
        /// of all subdirectories. A path that is a file counts as 1; a directory that cannot be
        /// listed, or a missing path, counts as 0. Example: two files plus a subfolder holding
        /// three files gives 5.
        /// </summary>
        private int SumFileSize(string dirFullName)
        {
            int size = 0;
            DirectoryInfo di = new DirectoryInfo(dirFullName);
            DirectoryInfo[] dis = null;
            FileInfo[] fis = null;
            try
            {
                if (di.Exists)
                {
                    dis = di.GetDirectories();
                    fis = di.GetFiles();
                }
            }
            catch
            {
                // A listing failure leaves that directory out of the count instead of failing it.
                dis = null;
                fis = null;
            }
            if (dis != null)
            {
                foreach (DirectoryInfo d in dis)
                {
                    size += SumFileSize(d.FullName);
                }
            }
            if (fis != null)
            {
                size += fis.Length;
            }
            else if (new FileInfo(dirFullName).Exists)
            {
                size += 1;
            }
            return size;
        }
        /// <summary>
        /// Rejects self-copy and sources with attributes outside fAttrib, prompts when the
        /// destination exists, streams the data, copies times and attributes, logs the change and,
        /// for a move, deletes the source. Most early exits still call StepItMAX so the bar reaches
        /// its end.
        /// </summary>
        private void CopyOneFile(string src, string dest)
        {
            if (src == dest)
			{
				if (!fBreak && !fCf.DisposedForm)
                    fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyNOSelf, ResourceMain.Warning);
                if (!fBreak)
                    fCf.Invoke(fCf.StepItMAX);
                return;
            }
            FileInfo fiSrc = new FileInfo(src);
            if ((fiSrc.Attributes & fAttrib) != fiSrc.Attributes)
            {
                Debug.Write("Fdir Copy NoAuthorization: " + fiSrc.Attributes + " != " + fAttrib);
                if (!fBreak && !fCf.DisposedForm)
                    fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyDontCopy + " " + ResourceMain.CopyNoAuthorization, ResourceMain.Warning);
                if (!fBreak && !fCf.DisposedForm)
                    fCf.Invoke(fCf.StepItMAX);
                return;
            }
            // Chunk count rounded up: 2,621,440 bytes gives 2 by integer division; 2 × 1,048,576
            // is smaller, so it becomes 3. An empty file gives 0.
            int MyStepMAX = Convert.ToInt32(fiSrc.Length / oneStep);
            if ((MyStepMAX * oneStep) < fiSrc.Length)
                MyStepMAX++;
            FileInfo fiDest = new FileInfo(dest);
            bool IsExists = false;
            // Cancel means skip. A stored NoToAll or YesToAll becomes No or Yes for this file.
            VELRETORDialogResult fResult = VELRETORDialogResult.Cancel;
            if (result == VELRETORDialogResult.NoToAll)
                fResult = VELRETORDialogResult.No;
            if (result == VELRETORDialogResult.YesToAll)
                fResult = VELRETORDialogResult.Yes;
            if (!fBreak && !fCf.DisposedForm)
            {
                // These setters return bool; false abandons the file without advancing the
                // progress bar.
                if (!((bool)fCf.Invoke(fCf.SetDesFileName, fiDest)))
                    return;
                if (!((bool)fCf.Invoke(fCf.SetSrcFileName, fiSrc)))
                    return;
                if (fiDest.Exists)
                {
                    IsExists = true;
                    bReWrite = (result == VELRETORDialogResult.YesToAll);
                    if (result == VELRETORDialogResult.None)
                    {
                        // A NoToAll or YesToAll reply is stored for later files, and YesToAll also
                        // counts as Yes here; NoToAll leaves fResult unequal to Yes, so the file
                        // is skipped.
                        fResult = (VELRETORDialogResult)fCf.Invoke(fCf.SetOverWrite);
                        if (fResult == VELRETORDialogResult.NoToAll || fResult == VELRETORDialogResult.YesToAll) result = fResult;
                        if (result == VELRETORDialogResult.YesToAll) fResult = VELRETORDialogResult.Yes;
                        if (fResult == VELRETORDialogResult.Yes)
                        {
                            bReWrite = true;
                            // With the first NCAccessProtect flag set, the form only shows an
                            // access message; the overwrite still goes ahead.
                            if (AlnoTo.Common.State.NCAccessProtect[0])
                            {
                                fCf.Invoke(fCf.SetMessage, CommonText.TextAccessPlc + "\r\n" + CommonText.TextAccessPlcDIR + " - " + ResourceMain.CopyOverwrite, null);
                            }
                        }
                    }
                }
                else
                {
                    // A new destination needs no prompt.
                    fResult = VELRETORDialogResult.Yes;
                    bReWrite = false;
                }
            }
            if (fResult == VELRETORDialogResult.Yes)
            {
                // Even after Yes, an existing destination whose attributes fall outside fAttrib is
                // left untouched.
                if ((fiDest.Exists) && ((fiDest.Attributes & fAttrib) != fiDest.Attributes))
                {
                    Debug.Write("Fdir CopyOne NoAuthorization: " + fiDest.Attributes + " != " + fAttrib);
                    if (!fBreak && !fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyDontChange + " " + ResourceMain.CopyNoAuthorization, ResourceMain.Warning);
                    if (!fBreak && !fCf.DisposedForm)
                        fCf.Invoke(fCf.StepItMAX);
                    return;
                }
                if (!fBreak)
                    fCf.Invoke(fCf.SetFile, MyStepMAX);
                BinaryReader rd = null;
                BinaryWriter wr = null;
                bool rdOpenFlag = false, wrOpenFlag = false;
                bReady = false;
                try
                {
                    rd = new BinaryReader(File.OpenRead(src));
                    rd.BaseStream.Position = 0;
                    rdOpenFlag = true;
                    // FileMode.Create truncates or creates the target; FileShare.Read lets others
                    // read it meanwhile. The open flags later pick the name for a FileNotFound
                    // message and decide whether partial output is removed on cancel.
                    wr = new BinaryWriter(File.Open(dest, FileMode.Create, FileAccess.Write, FileShare.Read));
                    wrOpenFlag = true;
                    int rtn = oneStep;
                    long maxSize = oneStep;
                    long haveReadSize = 0;
                    // Each read is capped at the bytes still due from the length measured before
                    // copying. For a 2.5 MiB file the reads are 1, 1 and 0.5 MiB; then maxSize
                    // becomes 0, which sets rtn to 0 and ends the loop.
                    while (rtn != 0 && !fBreak)
                    {
                        if (maxSize > (fiSrc.Length - haveReadSize)) { maxSize = fiSrc.Length - haveReadSize; }
                        if (maxSize > 0)
                        {
                            // Read may return fewer bytes than asked; only rtn bytes are written
                            // and counted.
                            rtn = rd.Read(buffer, 0, (int)maxSize);
                            haveReadSize += rtn;
                            wr.Write(buffer, 0, rtn);
                            if (!fBreak && !fCf.DisposedForm)
                                fCf.Invoke(fCf.StepIt);
                        }
                        else
                        {
                            rtn = 0;
                        }
                    }
                    if (!fBreak && !fCf.DisposedForm)
                        fCf.Invoke(fCf.StepItMAX);
                    // Also reached when the loop ended through fBreak, so later steps check fBreak
                    // again.
                    bReady = true;
                }
                catch (UnauthorizedAccessException)
                {
                    // Each expected exception becomes a warning and the job continues with the
                    // next file. Derived types such as ArgumentNullException and
                    // FileNotFoundException are caught before their base types, as C# requires.
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionUnauthorizedAccess, ResourceMain.Warning);

                }
                catch (ArgumentNullException)
                {
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionArgumentNull, ResourceMain.Warning);

                }
                catch (ArgumentException)
                {
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionArgument, ResourceMain.Warning);

                }
                catch (PathTooLongException)
                {
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionPathTooLong, ResourceMain.Warning);

                }
                catch (DirectoryNotFoundException)
                {
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionDirectoryNotFound, ResourceMain.Warning);

                }
                catch (FileNotFoundException)
                {
                    // Once the reader is open, the missing file must be the destination; before
                    // that, it is the source.
                    string sFileName = src;
                    if (rdOpenFlag)
                        sFileName = dest;
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, "'" + sFileName + "'\r\n" + ResourceMain.ExceptionFileNotFound, ResourceMain.Warning);

                }
                catch (IOException)
                {
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionIO, ResourceMain.Warning);

                }
                catch (NotSupportedException)
                {
                    if (!fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, ResourceMain.ExceptionNotSupported, ResourceMain.Warning);

                }
                finally
                {
                    // Reader and writer are closed in separate try blocks so a failure on one
                    // still closes the other.
                    try { if (rd != null) rd.Close(); }
                    catch (Exception e) {
                        string sErr = e.Message;
                        if (e.InnerException != null)
                            sErr += " - " + e.InnerException.Message;
						if ((fCf != null) && (!fCf.DisposedForm))
                            fCf.Invoke(fCf.SetMessage, sErr, ResourceMain.Warning);
					}
                    try { if (wr != null) wr.Close(); }
                    catch (Exception e) {
                        string sErr = e.Message;
                        if (e.InnerException != null)
                            sErr += " - " + e.InnerException.Message;
						if ((fCf != null) && (!fCf.DisposedForm))
                            fCf.Invoke(fCf.SetMessage, sErr, ResourceMain.Warning);
					}
                    // New FileInfo objects, so Exists reflects the state after the copy.
                    fiDest = new FileInfo(dest);
                    FileInfo fiSrc3 = new FileInfo(src);
                    // Only for a finished, uncancelled copy: the source's creation, access and
                    // write times are set on the destination through a WinCEAPI handle. The
                    // attributes are applied after the handle is closed.
                    if (bReady && !fBreak && fiSrc3.Exists && fiDest.Exists)
                    {
                        try
                        {
                            IntPtr handle = WinCEAPI.CreateFile(fiDest.FullName, 0xC0000000u, 0u, 0u, 3u, 0u, IntPtr.Zero);
                            long createTime = fiSrc3.CreationTime.ToFileTime();
                            long accessTime = fiSrc3.LastAccessTime.ToFileTime();
                            long writeTime = fiSrc3.LastWriteTime.ToFileTime();
                            WinCEAPI.SetFileTime(handle, ref createTime, ref accessTime, ref writeTime);
                            WinCEAPI.CloseHandle(handle);
                            fiDest.Attributes = fiSrc3.Attributes;
                        }
                        catch (Exception e)
                        {
                            string sErr = e.Message;
                            if (e.InnerException != null)
                                sErr += " - " + e.InnerException.Message;
                            if (!fCf.DisposedForm)
                                fCf.Invoke(fCf.SetMessage, sErr, ResourceMain.Warning);
                        }
                    }
                    if (!fBreak && !fCf.DisposedForm)
                    {
                        // Reported whether or not the copy succeeded; IsExists tells the form
                        // whether an existing file was changed.
                        fCf.CopiedSomething = true;
                        fCf.Invoke(fCf.SetEventModified, dest, IsExists, true);
                        if (bReady)
                        {
                            fCf.Invoke(fCf.SetLogModified, bReWrite, src, dest);
                            // The source is deleted only after a complete copy, while the first
                            // NCAccessProtect flag is clear and its attributes fit fAttrib. XOR
                            // removes ReadOnly because the test before it proves the flag is set.
                            if (bMove && !AlnoTo.Common.State.NCAccessProtect[0])
                            {
                                FileInfo fiDelFile = new FileInfo(src);
                                if (fiDelFile.Exists && ((fiDelFile.Attributes & fAttrib) == fiDelFile.Attributes))
                                {
                                    try
                                    {
                                        if ((fiDelFile.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                        {
                                            fiDelFile.Attributes = fiDelFile.Attributes ^ FileAttributes.ReadOnly;
                                        }
                                        fiDelFile.Delete();
                                    }
                                    catch (Exception e)
                                    {
                                        string sErr = e.Message;
                                        if (e.InnerException != null)
                                            sErr += " - " + e.InnerException.Message;
                                        if (!fCf.DisposedForm)
                                            fCf.Invoke(fCf.SetMessage, sErr, ResourceMain.Warning);
                                    }
                                }
                            }
                        }
                    }
                }
                // On cancel after the destination was opened, the partial file is removed.
                if (fBreak && wrOpenFlag)
                {
                    new FileInfo(dest).Delete();
                }
            }
            else
            {
                // Answered No or Cancel: the file is skipped but counted as done.
                if (!fBreak && !fCf.DisposedForm)
                    fCf.Invoke(fCf.StepItMAX);
            }
            if (!fBreak && !fCf.DisposedForm)
                fCf.Invoke(fCf.ResetProgressBar);
        }

        /// <summary>
        /// An existing directory is recreated at dest and each entry copied recursively; anything
        /// else goes to CopyOneFile. Both paths get a trailing backslash so that dest + file.Name
        /// forms child paths and the prefix test compares whole folder names.
        /// </summary>
        private void CopyRecursive(string src, string dest)
        {
            DirectoryInfo di = new DirectoryInfo(src);
            if (di.Exists)
            {
                if ((dest.Length > 0) && (dest.LastIndexOf("\\") != dest.Length - 1))
                {
                    dest = dest + "\\";
                }
                if ((src.Length > 0) && (src.LastIndexOf("\\") != src.Length - 1))
                {
                    src = src + "\\";
                }
                // A destination equal to or inside the source would copy into itself. For example,
                // src C:\A\ and dest C:\A\B\ match at index 0. The whole job is then cancelled:
                // BreakProcess and fBreak are set and the form is closed.
                if (dest.IndexOf(src, 0) == 0)
                {
                    if (!fBreak && !fCf.DisposedForm)
                        fCf.Invoke(fCf.SetMessage, src + "\r\n" + ResourceMain.CopyNOSelf, ResourceMain.Warning);

                    fCf.BreakProcess = true;
                    if (!fBreak && !fCf.DisposedForm)
                        fCf.Invoke(fCf.theCloseDelegate);
                    fBreak = true;
                    return;
                }
                try
                {
                    // A creation failure is only reported; the walk still tries to copy the
                    // entries.
                    Directory.CreateDirectory(dest);
                }
                catch (Exception e)
				{
                    if (!fBreak && !fCf.DisposedForm)
					    fCf.Invoke(fCf.SetMessage, dest + "\r\n" + e.Message, ResourceMain.Warning);
				}
                if (!fBreak && !fCf.DisposedForm)
                    fCf.Invoke(fCf.SetEventModified, dest, false, false);
                if (!fBreak && !fCf.CopiedSomething)
                    fCf.CopiedSomething = true;
                // The new directory takes the source directory's attributes.
                DirectoryInfo dinfo2 = new DirectoryInfo(dest);
                if (dinfo2 != null && dinfo2.Exists)
                {
                    dinfo2.Attributes = di.Attributes;
                }
                try
                {
                    // Files and subdirectories both go back through CopyRecursive, which decides
                    // by checking for a directory. A listing failure ends only this directory.
                    foreach (FileSystemInfo file in di.GetFileSystemInfos())
                    {
                        CopyRecursive(file.FullName, dest + file.Name);
                        if (fBreak)
                            return;
                    }
                }
                catch (Exception e)
				{
                    if (!fBreak && !fCf.DisposedForm)
					    fCf.Invoke(fCf.SetMessage, di.FullName + "\r\n" + e.Message, ResourceMain.Warning);
				}
            }
            else
            {
                CopyOneFile(src, dest);
            }
            return;
        }

        /// <summary>
        /// 開始作業
        /// </summary>
        public void DoWork()
		{
            try
            {
                int sumCount = 0;
                if (bOnlyOne)
                {
                    DirectoryInfo di = new DirectoryInfo(sSrc);
                    if (di.Exists)
                    {
                        sumCount = sumCount + SumFileSize(sSrc);
                    }
                    else
                    {
                        // A source that is not a directory counts as one file, even if it does not
                        // exist.
                        sumCount = sumCount + 1;
                    }
                }
                else
                {
                    for (int i = 0; i < dirArray.Length; i++)
                    {
                        if (dirArray[i] != null)
                        {
                            DirectoryInfo di = new DirectoryInfo(sSrc + dirArray[i]);
                            if (di.Exists)
                            {
                                sumCount = sumCount + SumFileSize(sSrc + dirArray[i]);
                            }
                            else
                            {
                                sumCount = sumCount + 1;
                            }
                        }
                    }
                }
                // BeginInvoke posts the maximum without waiting for the form.
                if (!fBreak)
                    fCf.BeginInvoke(fCf.SetMaxFile, sumCount);

                if (bOnlyOne)
                {
                    CopyRecursive(sSrc, sDest);
                }
                else
                {
                    for (int i = 0; i < dirArray.Length; i++)
                    {
                        if (dirArray[i] != null)
                            CopyRecursive(sSrc + dirArray[i], sDest + dirArray[i]);
                        // Cancellation takes effect after the current entry finishes.
                        if (fBreak)
                            break;
                    }
                }

                if (!fBreak && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.theCloseDelegate);
				}
				// Drops the form reference when the job ends.
				fCf = null;
            }
			catch (Exception e)
            {
				// A ThreadAbortException is not logged, and the runtime rethrows it after the
				// catch. Any other exception is logged as an error entry, then the form is closed
				// unless the job was cancelled.
				if (e.GetType() != typeof(ThreadAbortException))
				{
					string sErr = "Copy: " + e.Message;
					if (e.InnerException != null)
						sErr += " - " + e.InnerException.Message;
					if (!fBreak && fCf != null)
						fCf.Invoke(fCf.SetLogModified, false, "error", sErr);
				}
				if (!fBreak && fCf != null && !fCf.DisposedForm)
				{
					fCf.Invoke(fCf.theCloseDelegate);
				}
				fCf = null;
            }
        }
    }
}
