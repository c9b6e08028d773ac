/*
 * Wraps file system work for NC program and macro files: reading a file back as a list of lines or
 * as one string, writing text, creating empty files and folders, moving files into another folder,
 * and reading or setting names, attributes and timestamps. All text is read and written with
 * Config.EncodingDefault. The class keeps no state beyond its two event delegates, which carry all
 * user interaction out of it. A caller subscribes before calling CreateFile (the overwrite
 * question) or WriteNCCodeToFile (the write-failure message) and unsubscribes afterwards, as
 * MacroHandler does around each temporary instance.
 */
using TelmeDor;
using System;
using System.Collections.Generic;
using System.IO;


namespace SELRADOR.MainCtrls
{
    public class FileHandler
    {

        public FileHandler()
        {
        }

        #region "Events'

        public event lorleToMainData.CallWantToSaveEvent CallWantToSaveEventValue { add { _CallWantToSaveEvent += value; } remove { _CallWantToSaveEvent -= value; } }
        private lorleToMainData.CallWantToSaveEvent _CallWantToSaveEvent;

        /// <summary>
        /// digResData is passed by ref, so a handler's answer reaches the caller; with no handler
        /// attached it keeps whatever value the caller put in.
        /// </summary>
        private void CallWantToSaveEventFire(ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons messageBtnType)
        {
            if (_CallWantToSaveEvent != null)
            {
                _CallWantToSaveEvent(this, new EventArgs(), ref digResData, fPath, headermsg, messageBtnType);
            }
        }

        public event lorleToMainData.ShowMessageBoxEvent ShowMessageBoxEventValue { add { _ShowMessageBoxEvent += value; } remove { _ShowMessageBoxEvent -= value; } }
        private lorleToMainData.ShowMessageBoxEvent _ShowMessageBoxEvent;

        private void ShowMessageBoxEventFire(string iSenderName, string iMSGBOXmsg)
        {
            // Without a subscriber the message is dropped silently, so write failures in
            // WriteNCCodeToFile then show nothing to the user.
            if (_ShowMessageBoxEvent != null)
            {
                _ShowMessageBoxEvent(this, new EventArgs(), iSenderName, iMSGBOXmsg);
            }
        }

        #endregion


        /// <summary>
        /// fájlba írt NC programkód visszaolvasása
        /// </summary>
        /// <param name="FilePath">NC programkódot tartalmazó file helye és neve</param>
        /// <param name="lines">ennyi sort olvasson be, ha 0 olvass minden. A fájl elejétől számítva</param>
        /// <returns>fájlból kiolvasott sorok listája</returns>
        public List<string> ReadNCCodeFromFile(string FilePath, int lines, ref string errorMSG)
        {
            try
            {
                List<string> myCode = new List<string>();
                using (System.IO.FileStream sr = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                {
                    using (System.IO.StreamReader MyReader = new System.IO.StreamReader(sr, Config.EncodingDefault))
                    {
                        // c counts every physical line read, empty ones included, so the limit
                        // applies to file lines rather than kept lines. Example: lines = 5 and a
                        // file A, (empty), B, C, D, E stops after D and returns A, B, C, D.
                        int c = 0;
                        while (!MyReader.EndOfStream)
                        {
                            c++;
                            string line = MyReader.ReadLine();
                            // Only exactly empty lines are skipped; a line holding spaces is kept.
                            if (line != "")
                            {
                                myCode.Add(line);
                            }
                            // Any lines value of zero or below reads to the end of the file.
                            if (lines > 0 && c == lines)
                            {
                                break;
                            }
                        }
                    }
                    sr.Close();
                }

                return myCode;
            }
            catch (Exception ex)
            {
                // On any failure the error goes both to the message event class and into errorMSG;
                // errorMSG is left untouched on success, so callers start it as empty and test it
                // afterwards.
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + lorleToLang.Message_FileOpenError + "\r\n" + ex.Message);
                errorMSG = lorleToLang.Message_FileOpenError + "\r\n" + ex.Message;               
            }
            // Reached only after an exception; null tells the caller nothing was read, unlike an
            // empty list for a file with no non-empty lines.
            return null;
        }


        /// <summary>
        /// fájlba írt NC programkód visszaolvasása
        /// </summary>
        /// <param name="FilePath">NC programkódot tartalmazó file helye és neve</param>
        /// <param name="lines">ennyi sort olvasson be, ha 0 olvass minden. A fájl elejétől számítva</param>
        /// <returns>fájlból kiolvasott sorok listája</returns>
        public string ReadNCCodeStringFromFile(string FilePath, int lines, ref string errorMSG)
        {
            try
            {
                // Each kept line is followed by CRLF, so A, (empty), B gives "A\r\nB\r\n";
                // non-empty results therefore end with a line break.
                string myCode = "";
                using (System.IO.FileStream sr = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
                {
                    using (System.IO.StreamReader MyReader = new System.IO.StreamReader(sr, Config.EncodingDefault))
                    {
                        int c = 0;
                        while (!MyReader.EndOfStream)
                        {
                            c++;
                            string line = MyReader.ReadLine();
                            if (line != "")
                            {
                                myCode = myCode + line + "\r\n";
                            }
                            if (lines > 0 && c == lines)
                            {
                                break;
                            }
                        }
                    }
                    sr.Close();
                }

                return myCode;
            }
            catch (Exception ex)
            {
                VELRETOREventClass.EventSetMsgFromCSharpFire(30, 9, 901, "lorleTo: " + lorleToLang.Message_FileOpenError + "\r\n" + ex.Message);
                errorMSG = lorleToLang.Message_FileOpenError + "\r\n" + ex.Message;
            }
            // Failure returns an empty string, the same as an empty file, so only errorMSG tells
            // the two apart.
            return "";
        }

        /// <summary>
        /// elkészített NC programkód kiírása fájlba
        /// </summary>
        /// <param name="Filepath">fájl helye és neve, amibe az NC programkód kerül</param>
        /// <param name="NCCODE">fájlba írandó NC programkód</param>
        public void WriteNCCodeToFile(string Filepath, string NCCODE)
        {
            int messageindex = 125;

            try
            {
                // FileMode.Create truncates an existing file or creates a new one, so the whole
                // content is replaced by NCCODE; the directory has to exist already.
                using (System.IO.FileStream myfileStream = new FileStream(Filepath, System.IO.FileMode.Create))
                {
                    using (StreamWriter MyWriter = new StreamWriter(myfileStream, Config.EncodingDefault))
                    {
                        MyWriter.Write(NCCODE);
                        MyWriter.Close();
                    }

                    myfileStream.Close();
                }
                // The modified-file event and the status message come only after both streams are
                // closed, so listeners see the finished file.
                VELRETOREventClass.EventFileModifiedFire(Filepath, true);
                myMessage.SetMessage("FileSaved", "'" + Filepath + "'", messageindex);
            }
            catch (Exception)
            {
                // Every exception ends here: the user sees a message through ShowMessageBoxEvent
                // and the status line gets the error text, but the caller gets no return value to
                // test.
                ShowMessageBoxEventFire("FileHandler", lorleToLang.Message_NonWritableFile);
                myMessage.SetMessage("FileSaved error", "'" + Filepath + "'", messageindex);
            }
        }
        

        /// <summary>
        /// Returns the full path of an empty file it created or truncated, or an empty string when
        /// an existing file was kept, either because iShowFileIsExist is false or because the
        /// answer was not Yes. The directory is created first, so missing folders do not stop the
        /// call.
        /// </summary>
        public string CreateFile(string iDirName, string iFileName, bool iShowFileIsExist)
        {
            string tmpFileName = "";
            string Filepath = iDirName + System.IO.Path.DirectorySeparatorChar + iFileName;
            CreateDir(iDirName);
            if (System.IO.File.Exists(Filepath))
            {
                if (iShowFileIsExist)
                {
                    // Starts as Yes, so with no CallWantToSaveEvent handler the existing file is
                    // overwritten; the prompt text goes in the fPath argument and the Overwrite
                    // caption in headermsg.
                    DialogresultData.VELRETORDialogResultData myres = DialogresultData.VELRETORDialogResultData.Yes;
                    CallWantToSaveEventFire(ref myres, lorleToLang.File_IsAlreadyCreated + "\r\n" + Filepath + "\r\n" + lorleToLang.OverWriteExistingFile, lorleToLang.Overwrite, TelmeDor.VELRETORMessageBoxButtons.YesNo);
                    if(myres == DialogresultData.VELRETORDialogResultData.Yes)
                    {
                        // Opening with Create and disposing the writer without writing anything
                        // leaves the existing file emptied.
                        using (System.IO.FileStream myfileStream = new FileStream(Filepath, System.IO.FileMode.Create))
                        {
                            using (StreamWriter MyWriter = new StreamWriter(myfileStream, Config.EncodingDefault, 512))
                            {
                            }
                            myfileStream.Close();
                        }
                        tmpFileName = System.IO.Path.GetFullPath(Filepath);
                    }
                }
            }
            else
            {
                // CreateNew throws if the file exists at this moment, and nothing in this method
                // catches it.
                using (System.IO.FileStream myfileStream = new FileStream(Filepath, System.IO.FileMode.CreateNew))
                {
                    using (StreamWriter MyWriter = new StreamWriter(myfileStream, Config.EncodingDefault, 512))
                    {
                    }
                    myfileStream.Close();
                }
                tmpFileName = System.IO.Path.GetFullPath(Filepath);
            }
            return tmpFileName;
        }


        public void CreateDir(string iDirName)
        {
            // Determine whether the directory exists.
            if (!System.IO.Directory.Exists(iDirName))
            {
                // Create the directory it does not exist.
                System.IO.Directory.CreateDirectory(iDirName);
            }
        }


        /// <summary>
        /// The file is moved, not copied: the source is gone afterwards. Returns false only when an
        /// exception occurs; a missing source still returns true with nothing moved.
        /// </summary>
        public bool CopyFile(string path, string newPath, string fileName)
        {
            try
            {
                if (!System.IO.Directory.Exists(newPath))
                {
                    System.IO.Directory.CreateDirectory(newPath);
                }

                // Paths are joined with a backslash, so path and newPath are given without a
                // trailing separator, e.g. the folder "...\lorleTo\Sub" plus "X.VELRETOR".
                path = path + "\\" + fileName;
                newPath = newPath + "\\" + fileName;

                if (System.IO.File.Exists(newPath))
                {
                    // Attributes are reset to Normal first because a read-only file, as left by
                    // SetReadOnly, cannot be deleted; the destination is removed even when the
                    // source is missing.
                    System.IO.File.SetAttributes(newPath, System.IO.FileAttributes.Normal);
                    System.IO.File.Delete(newPath);
                }
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Move(path, newPath);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        public void SetFileModificationDate(string filepath, DateTime d)
        {           
            // Only the calendar date of d is kept, so 14:30 on any day becomes midnight of that
            // day; ToFileTime treats this unspecified-kind value as local time when converting.
            DateTime dateActStart = new DateTime(d.Year, d.Month, d.Day);
            // A missing file is skipped without any message.
            if (System.IO.File.Exists(filepath))
            {
                IntPtr fileHandle = WinCEAPI.CreateFile(filepath, 0xC0000000, 0, 0, 3, 0, IntPtr.Zero);
                // Three separate variables hold the same value because each is passed by ref; the
                // file gets one identical value in all three time arguments.
                long macrosOKDate = dateActStart.ToFileTime();
                long macrosOKDate2 = dateActStart.ToFileTime();
                long macrosOKDate3 = dateActStart.ToFileTime();

                WinCEAPI.SetFileTime(fileHandle, ref macrosOKDate, ref macrosOKDate2, ref macrosOKDate3);
                WinCEAPI.CloseHandle(fileHandle);
            }
        }


        #region Hungarian method

        /// <summary>
        /// The suffix removed by GetFileNameOnly; it has two dots, so Path extension helpers would
        /// strip only its last part.
        /// </summary>
        public string myNCTEXtension { get; } = ".my.velretor";

        public void SetReadOnly(string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                // SetAttributes replaces all attributes, so the file ends up with ReadOnly alone;
                // CopyFile resets it to Normal before deleting.
                System.IO.File.SetAttributes(filepath, System.IO.FileAttributes.ReadOnly);
            }
        }

        /// <summary>
        /// Strips the parent directory and every occurrence of myNCTEXtension. For example,
        /// "C:\A\part.my.velretor" becomes "part".
        /// </summary>
        public string GetFileNameOnly(string editedFile)
        {
            System.IO.DirectoryInfo s = System.IO.Directory.GetParent(editedFile);
            string replacedstring = editedFile.Replace(s.FullName, "").Replace(myNCTEXtension, "");
            // Once the parent's full path is cut out, the name still starts with the separator,
            // e.g. "\part", which is removed here.
            if (replacedstring.StartsWith("\\"))
            {
                replacedstring = replacedstring.Remove(0, 1);
            }
            return (replacedstring);
        }

        /// <summary>
        /// Returns the directory part without a trailing backslash. For example,
        /// "Macro\Sub\X.VELRETOR" becomes "Macro\Sub", and a bare "X.VELRETOR" becomes "".
        /// </summary>
        public string GetFileNameRemoved(string editedFile)
        {
            string filename = System.IO.Path.GetFileName(editedFile);
            // Cuts the file name's length off the end: "Macro\Sub\X.VELRETOR" (20 characters)
            // minus "X.VELRETOR" (10) leaves "Macro\Sub\", whose single trailing backslash is
            // trimmed next.
            string replacedstring = editedFile.Substring(0, editedFile.Length - filename.Length);
            if (replacedstring.EndsWith("\\"))
            {
                replacedstring = replacedstring.Remove(replacedstring.Length-1);
            }
            return (replacedstring);
        }


        public string GetFileDirOnly(string editedFile)
        {
            // GetParent resolves to an absolute path, so a relative input comes back rooted in the
            // current directory.
            return (System.IO.Directory.GetParent(editedFile).FullName);
        }


        public string GetFilePathWithoutExtension(string editedFile)
        {
            // The directory is dropped as well, and only the last extension goes: "Macro\Sub\X"
            // gives "X", and "part.my.velretor" gives "part.my".
            return ((System.IO.Path.GetFileNameWithoutExtension(editedFile)));
        }


        public bool FileExist(string fileFullPath)
        {
            return System.IO.File.Exists(fileFullPath);
        }


        public long Filelength(string fullpath)
        {
            // FileInfo.Length throws FileNotFoundException for a missing file, so the file has to
            // exist before this call.
            System.IO.FileInfo filets = new System.IO.FileInfo(fullpath);
            return filets.Length;
        }


        public DateTime FileModificationDate(string fullpath)
        {
            System.IO.FileInfo filets = new System.IO.FileInfo(fullpath);
            // LastWriteTime is local time; for a missing file it returns a fixed default instead
            // of throwing.
            return filets.LastWriteTime;
        }

        #endregion
    }
}
