/*
 * Holds the program's process-wide settings as static fields: screen, font, security and debug
 * switches, channel, axis and tool limits, the G-code group tables for mill and lathe, language
 * lists and the folder paths built from the program's base directory. A few helpers act on this
 * shared state. GetLastOpenSaveFile reads the last file-dialog folder from the registry into
 * DialogDefInitDirectory, and SaveLastOpenSaveFile writes that field and DialogDefInitSize back,
 * so the read belongs before a dialog opens and the save after it closes. Other helpers create and
 * copy folders, detect UTF-8 files, format out-of-memory messages and keep a bounded, locked debug
 * line buffer. Paths and channel-sized arrays are computed once by the static initialisers, so
 * later changes to NumberOfChannels or PathNameSystem neither resize nor re-derive them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TelmeDor
{
    /// <summary>
    /// Every member is static and shared by the whole process. Only the nested Debug buffer takes a
    /// lock, so other fields written from several threads get no synchronisation here.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Count of G groups: GcodesMill00 to GcodesMill34 and GcodesTurn00 to GcodesTurn34 are 35
        /// arrays each, numbered 0 to 34.
        /// </summary>
        public const int NumberOfGroupG = 35;

        /// <summary>Bit numbers of the mill tool table's visible columns (OffsetTableBase.bitsVisibleColumnsM).</summary>
        public enum ColVisibles { LGeom = 0, LWear = 1, RGeomWear = 2, Commento = 3, RGeom = 4, Compensazione = 5, RWear = 6, RSum = 7, RCompCur = 8, RCompTot = 9 }

        /// <summary>Message groups of the log (VELRETOREventClass.EventSetMsgFromCSharpFire): the graphics log in the panel's own group 9.</summary>
        public enum LogAreas { GRAPH = 9 }


        //------------------
        public static Rectangle DialogDefInitSize = new Rectangle();
        //-------------------------



        #region Dots per inch

        /// <summary>
        /// Horizontal resolution of windows in dots per inch. 
        /// It shows the display scaling. "96" means "100%".
        /// </summary>
        public static float DpiX { get { return fDPI_X; } }
        /// <summary>
        /// Vertical resolution of windows in dots per inch. 
        /// This value is maybe that same like the horizontal resolution.
        /// </summary>
        public static float DpiY { get { return fDPI_Y; } }
        /// <summary>
        /// Backing field of DpiX; it is 0 until assigned, so any scale derived as DpiX / 96 is 0
        /// before then.
        /// </summary>
        private static float fDPI_X = 0f;
        private static float fDPI_Y = 0f;
        #endregion

        #region Touches

        /// <summary>
        /// The readonly maximum touch numbers. This value is related to the hardware.
        /// </summary>
        public static int MaximumTouchNr { get { return maxTchnr; } }
        /// <summary>
        /// Backing field of MaximumTouchNr; it is 0 until assigned.
        /// </summary>
        private static int maxTchnr = 0;

        #endregion

        #region security level
        /// <summary>
        /// Security levels from 1 to 5. 
        /// Level 1 is the most restrictive.
        /// </summary>
        public static byte SecurityLevel { get { return bSecurityLevel; } }
        /// <summary>
        /// Starts at level 1, the most restrictive, until SetSecurityLevel is called.
        /// </summary>
        private static byte bSecurityLevel = 1;

        /// <summary>
        /// Stores the value as given, without checking it against the range 1 to 5.
        /// </summary>
        public static void SetSecurityLevel(byte setvalue)
        {
            bSecurityLevel = setvalue;
        }
        #endregion


        public static bool DoubleBuffered = true;

        //------------------------------------------
        public static void SetFullPathName(bool needProgsPath)
        {
            
        }
        /// <summary>
        /// Reads the folder of the last file opened or saved with the given extension and stores
        /// it, with a trailing backslash, in DialogDefInitDirectory. It first tries Explorer's
        /// per-user OpenSaveMRU key. When that key is absent it uses the program's own key,
        /// RegistryPathName\OpenSaveMRU under RkeyMain. Any exception is swallowed, and
        /// DialogDefInitDirectory then gets whatever retstr held, usually "".
        /// </summary>
        public static void GetLastOpenSaveFile(string extention)
        {
            string retstr = string.Empty;
            try
            {
                // True while regkey is Explorer's key. False once the code has switched to the
                // program's own key, which is already the one that holds the bounds values.
                bool openclose = true;
                Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser; // local
                // Opened read-only under the current user; a null result means the key does not
                // exist.
                regkey = regkey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ComDlg32\\OpenSaveMRU");
                // this is not exist in Windows CE
                if (regkey == null)
                {
                    openclose = false;
                    // CreateSubKey opens the key when it exists and creates it otherwise. Under
                    // LocalMachine this needs write rights, and a failure ends the method through
                    // the outer catch.
                    Microsoft.Win32.RegistryKey rKeyPath = RkeyMain.CreateSubKey(RegistryPathName);
                    regkey = rKeyPath.CreateSubKey("OpenSaveMRU");
                    rKeyPath.Close();
                    regkey.OpenSubKey("OpenSaveMRU", true);
                }
                // A null or empty extension maps to the "*" subkey, which groups files of any
                // type.
                if (string.IsNullOrEmpty(extention))
                {
                    extention = "*";
                }
                // Subkey per extension without a leading dot, for example "nc" rather than ".nc".
                Microsoft.Win32.RegistryKey rKeyExt = regkey.OpenSubKey(extention);
                // Windows CE can not find extention. This read the last entry.
                if (rKeyExt == null && regkey.GetSubKeyNames().Length != 0)
                {
                    // When no subkey matches the extension, the last subkey is opened.
                    rKeyExt = regkey.OpenSubKey(regkey.GetSubKeyNames()[regkey.GetSubKeyNames().Length - 1]);
                }
                if (rKeyExt != null)
                {
                    // Explorer keeps one value per entry plus an "MRUList" value. The code takes
                    // the last value name, or the name before it when the last one is "MRUList".
                    // For names {"a", "b", "MRUList"} it reads "b".
                    string[] stNames = rKeyExt.GetValueNames();
                    if (stNames != null && stNames.Length > 0)
                    {
                        if (stNames[stNames.Length - 1] != "MRUList")
                        {
                            // The cast assumes a string value. A binary value throws
                            // InvalidCastException, which the outer catch absorbs, so the stored
                            // folder stays "".
                            retstr = (string)rKeyExt.GetValue(stNames[stNames.Length - 1]);
                        }
                        else if (stNames.Length > 1)
                        {
                            // With only "MRUList" present (a single name), nothing is read and
                            // retstr stays "".
                            retstr = (string)rKeyExt.GetValue(stNames[stNames.Length - 2]);
                        }
                    }
                    rKeyExt.Close();
                }
                if (!string.IsNullOrEmpty(retstr))
                {
                    try
                    {
                        // Reduces the stored file path to its folder. For example,
                        // "C:\Data\part.nc" becomes "C:\Data" and then "C:\Data\" at the next
                        // step.
                        FileInfo fInfo = new FileInfo(retstr);
                        retstr = fInfo.DirectoryName;
                        // DirectoryName is null for a root path such as "C:\", and that gives an
                        // empty folder.
                        if (retstr == null)
                        {
                            retstr = "";
                        }
                        else if (retstr.Length > 0 && retstr[retstr.Length - 1] != '\\')
                        {
                            retstr += "\\";
                        }
                    }
                    catch
                    {
                        // A path that FileInfo rejects, such as one with invalid characters,
                        // leaves no folder rather than ending the method.
                        retstr = "";
                    }
                }

                // After reading from Explorer's key, it switches to the program's own OpenSaveMRU
                // key, because the saved dialog bounds live only there.
                if (openclose)
                {
                    if (regkey != null)
                    {
                        regkey.Close();
                    }
                    Microsoft.Win32.RegistryKey rKeyPath = RkeyMain.CreateSubKey(RegistryPathName);
                    regkey = rKeyPath.CreateSubKey("OpenSaveMRU");
                    rKeyPath.Close();
                    regkey.OpenSubKey("OpenSaveMRU", true);
                }
                // bounds
                _ = (int)regkey.GetValue("SaveBoundsWidth", 0);
                _ = (int)regkey.GetValue("SaveBoundsHeight", 0);
                _ = (int)regkey.GetValue("SaveBoundsLeft", 0);
                _ = (int)regkey.GetValue("SaveBoundsTop", 0);
                _ = (int)regkey.GetValue("SaveParWidth", 0);
                // Closes whichever key regkey refers to at this point. A key opened on the
                // fallback path at the top was replaced there without being closed.
                regkey.Close();
            }
            catch
            {

            }
            // Runs after the catch as well, so a registry failure still resets
            // DialogDefInitDirectory, to "" or to the folder found before the failure.
            DialogDefInitDirectory = retstr;
        }

        /// <summary>
        /// Writes DialogDefInitDirectory back to the MRU entry for the extension and, when
        /// DialogDefInitSize has a positive size, writes the dialog bounds to the program's own
        /// key. Any exception is swallowed, so a failure can leave part of the data written with no
        /// report.
        /// </summary>
        public static void SaveLastOpenSaveFile(string extention)
        {
            try
            {
                // Same meaning as in GetLastOpenSaveFile: false once regkey is the program's own
                // OpenSaveMRU key.
                bool openclose = true;
                Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser; // local  
                regkey = regkey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ComDlg32\\OpenSaveMRU");
                // this is not exist in Windows CE
                if (regkey == null)
                {
                    openclose = false;
                    Microsoft.Win32.RegistryKey rKeyPath = RkeyMain.CreateSubKey(RegistryPathName);
                    regkey = rKeyPath.CreateSubKey("OpenSaveMRU");
                    rKeyPath.Close();
                    regkey.OpenSubKey("OpenSaveMRU", true);
                }

                if (string.IsNullOrEmpty(extention))
                {
                    extention = "*";
                }
                // Opened writable, so SetValue can succeed on an existing subkey.
                Microsoft.Win32.RegistryKey rKeyExt = regkey.OpenSubKey(extention, true);
                if (rKeyExt == null)
                {
                    // When the subkey is missing it is created. On the Explorer path it is created
                    // through a new writable path from CurrentUser, because regkey was opened
                    // read-only. On the fallback path it is created under the program's key.
                    rKeyExt = openclose ? Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ComDlg32\\OpenSaveMRU\\" + extention) : regkey.CreateSubKey(extention);
                }
                // Windows CE can not find extention. This read the last entry.
                if (rKeyExt == null && regkey.GetSubKeyNames().Length != 0)
                {
                    rKeyExt = regkey.OpenSubKey(regkey.GetSubKeyNames()[regkey.GetSubKeyNames().Length - 1]);
                }

                // An empty DialogDefInitDirectory writes nothing, so a previously stored folder is
                // kept.
                if (rKeyExt != null && !string.IsNullOrEmpty(DialogDefInitDirectory))
                {
                    string[] stNames = rKeyExt.GetValueNames();
                    if (stNames != null && stNames.Length > 0)
                    {
                        // Overwrites the last entry, or the one before "MRUList", with the folder
                        // instead of adding a new entry. The value therefore holds a folder, which
                        // GetLastOpenSaveFile then reduces to its parent directory.
                        if (stNames[stNames.Length - 1] != "MRUList")
                        {
                            rKeyExt.SetValue(stNames[stNames.Length - 1], DialogDefInitDirectory);
                        }
                        else if (stNames.Length > 1)
                        {
                            rKeyExt.SetValue(stNames[stNames.Length - 2], DialogDefInitDirectory);
                        }
                    }
                    else
                    {
                        // A subkey with no values gets one named "a", the first letter Explorer's
                        // MRU lists use.
                        rKeyExt.SetValue("a", DialogDefInitDirectory);
                    }
                    rKeyExt.Close();
                }

                // A zero width or height skips the bounds, so the values already stored are kept.
                if (Config.DialogDefInitSize.Width > 0 && Config.DialogDefInitSize.Height > 0)
                {
                    if (openclose)
                    {
                        if (regkey != null)
                        {
                            regkey.Close();
                        }
                        // Bounds go to the program's key, as in GetLastOpenSaveFile, so both
                        // methods read and write the same place.
                        Microsoft.Win32.RegistryKey rKeyPath = RkeyMain.CreateSubKey(RegistryPathName);
                        regkey = rKeyPath.CreateSubKey("OpenSaveMRU");
                        rKeyPath.Close();
                        regkey.OpenSubKey("OpenSaveMRU", true);
                    }
                    // bounds
                    regkey.SetValue("SaveBoundsWidth", Config.DialogDefInitSize.Width);
                    regkey.SetValue("SaveBoundsHeight", Config.DialogDefInitSize.Height);
                    regkey.SetValue("SaveBoundsLeft", Config.DialogDefInitSize.Left);
                    regkey.SetValue("SaveBoundsTop", Config.DialogDefInitSize.Top);
                    // Stored under the name SaveParWidth, the same name GetLastOpenSaveFile reads.
                    regkey.SetValue("SaveParWidth", Config.DialogDefParWidth);
                }

                if (regkey != null)
                {
                    regkey.Close();
                }
            } 
            catch(Exception)
            {

            }
        }


        /// <summary>
        /// Returns true for "", for a folder that already exists, and for one created now,
        /// including missing parents. Returns false only when Create throws; the message, plus any
        /// inner message, then goes to DirCreateErrorText. A null path reaches the DirectoryInfo
        /// constructor outside the try, so that exception goes to the caller.
        /// </summary>
        public static bool DirCreate(string strFolderPath)
        {
            if (strFolderPath != "")
            {
                DirectoryInfo foldercreatePath = new DirectoryInfo(strFolderPath);
                if (!foldercreatePath.Exists)
                {
                    try
                    {
                        foldercreatePath.Create();
                    }
                    catch (Exception ex)
                    {
                        // Replaces the previous error text. A later success does not clear it.
                        DirCreateErrorText = ex.Message;
                        if (ex.InnerException != null)
                        {
                            DirCreateErrorText += ex.InnerException.Message;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        #region memory management
        /// <summary>
        /// Get the OutOfMemory exception string with memory uses in KB.
        /// </summary>
        /// <param name="ex">Exceptiom class</param>
        /// <returns>Exteption string with memory information</returns>
        public static string GetMemoryException(Exception ex)
        {
            // ex must not be null: Message is read before the try.
            string retstr = ex.Message;
            try
            {
                // The type is compared exactly, so a type derived from OutOfMemoryException gets
                // no memory figures.
                if (ex.GetType() == typeof(OutOfMemoryException))
                {
                    retstr += " (";
                    // Each figure appears only when it is positive or, for GetMemoryData, when
                    // GetMemoryDataStatus is set. A result could look like "… (M: 2048KB GC:512KB
                    // W:3)".
                    if (ValueMemProcess > 0)
                    {
                        retstr = retstr + "M: " + ValueMemProcess + "KB ";
                    }
                    if (ValueMemPagedProcess > 0)
                    {
                        retstr = retstr + "paged: " + ValueMemPagedProcess + "KB ";
                    }
                    if (GetMemoryDataStatus)
                    {
                        // The GetMemoryData fields are divided by 1024 and labelled KB. "Mem:"
                        // shows used physical memory (total minus available), then the load in
                        // percent, total physical, and available/total virtual.
                        retstr = retstr + "Mem:"
                            + (GetMemoryData.dwTotalPhys - GetMemoryData.dwAvailPhys) / 1024 + "KB "
                            + GetMemoryData.dwMemoryLoad + "% "
                            + GetMemoryData.dwTotalPhys / 1024 + "KB "
                            + GetMemoryData.dwAvailVirtual / 1024 + "/"
                            + GetMemoryData.dwTotalVirtual / 1024 + "KB ";
                    }
                    retstr = retstr + "GC:" + GC.GetTotalMemory(false) / 1024 + "KB " + "W:" + CountOfOpenWindows + ")";
                    // Collects garbage after the message is built, so the reported GC figure shows
                    // memory before the collection.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                if (ex.InnerException != null)
                {
                    retstr += " - " + ex.InnerException.Message;
                }
            }
            catch
            {
                // A failure while formatting keeps the text built so far and marks it with
                // "-Err-".
                retstr += "-Err-";
            }
            return retstr;
        }

        /// <summary>
        /// Process memory in KB, shown in GetMemoryException only when above 0.
        /// </summary>
        public static long ValueMemProcess = 0;
        public static long ValueMemPagedProcess = 0;
        public static long DateTimeOffset = 0;
        public static long FileSizeLimit = 1048576;

        /// <summary>
        /// Recursively copies the files and subfolders of Src into Dst, creating Dst when needed
        /// and overwriting files there. A destination file that is read-only is overwritten only
        /// when readonlytoo is true, after its read-only flag is cleared; otherwise that file is
        /// left untouched. Returns false when Src equals Dst or when any step throws.
        /// </summary>
        public static bool CopyDirectory(string Src, string Dst, bool readonlytoo)
        {
            try
            {
                // Only exact string equality counts. "C:\A" and "C:\A\" are treated as different
                // folders.
                if (Src == Dst)
                {
                    return false;
                }
                // An empty Dst makes this index throw; the catch then returns false.
                if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
                {
                    Dst += Path.DirectorySeparatorChar;
                }
                if (!Directory.Exists(Dst))
                {
                    Directory.CreateDirectory(Dst);
                }
                string[] fileindex = Directory.GetFileSystemEntries(Src);
                foreach (string element in fileindex)
                {
                    if (Directory.Exists(element))
                    {
                        // The nested call's result is not checked, so the outer call can still
                        // return true after a subfolder failed.
                        CopyDirectory(element, Dst + Path.GetFileName(element), readonlytoo);
                    }
                    else
                    {
                        // The copy runs unless the destination exists, is read-only and
                        // readonlytoo is false.
                        bool skip = true;
                        FileInfo finf = new FileInfo(Dst + Path.GetFileName(element));
                        if (finf.Exists && (finf.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            if (readonlytoo)
                            {
                                // XOR clears the flag here because the check above proved it is
                                // set.
                                finf.Attributes = finf.Attributes ^ FileAttributes.ReadOnly;
                            }
                            else
                            {
                                skip = false;
                            }
                        }
                        if(skip)
                        {
                            // The last argument allows an existing destination file to be
                            // overwritten.
                            File.Copy(element, Dst + Path.GetFileName(element), true);
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                string lineout = "copy error: " + exp.Message;
                if (exp.InnerException != null)
                {
                    lineout += " - " + exp.InnerException.Message;
                }
                return false;
            }
        }
        #endregion

        #region Standard parameters

        /// <summary>
        /// For automatic size modification
        /// </summary>
        public static readonly int SizeScroll = 20;

        /// <summary>
        /// Font for all formular(window)
        /// </summary>
        public static string FontNameForm = "Arial";

        /// <summary>
        /// Font for menu
        /// </summary>
        public static string FontNameMenu = "Arial";

        /// <summary>
        /// Fonts to numbers.
        /// </summary>
        public static string FontNameOnlyNr = "Arial";

        public static FontStyle FontStyleForNumber = FontStyle.Regular;

        public static FontStyle FontStyleText = FontStyle.Regular;

        public static Rectangle ActFullScreenMonitor = Screen.PrimaryScreen.Bounds;
        public static bool ShowActSysDrive = true;

        /// <summary>
        /// list all touch screninfo 
        /// </summary>
        public static List<Rectangle> ScreenExtList = new List<Rectangle>();
        public static List<Rectangle> ScreenExtListWork = new List<Rectangle>();

        public static int ScreenExtListIndex = -1;

        /// <summary>
        /// write true if primary screen
        /// </summary>
        public static List<bool> ScreenExtListPrim = new List<bool>();

        /// <summary>
        /// It does no allow to change the color in Colors.nclr. (WINCE)
        /// </summary>
        public static readonly bool GetPanelFormEnabled = false;

        /// <summary>
        /// If this is true, new versions are checked regularly 
        /// </summary>
        public static bool EnableVersionCheck = true;

        /// <summary>
        /// There will PLC Image will be written and read in inverty mode
        /// </summary>
        public static bool PlcImageInverse = false;

        public static bool EnabledChangeColor = true;


        public static bool G40position = false;

        /// <summary>
        /// Program speed and feed is signed
        /// </summary>
        public static bool SignBeforValue = true;

        /// <summary>
        /// Program speed and feed is signed only if + sign visible, minus is default
        /// </summary>
        public static bool SignPlusVisible = false;


        /// <summary>
        /// There is a client running
        /// </summary>
        public static bool HMIClientMode = false;
        /// <summary>
        /// Client is running
        /// </summary>
        public static bool HMIClientRun = false;

        public static string RemotePath = "";

        /// <summary>
        /// Machinename
        /// alias Name of Machine from config file
        /// </summary>
        public static string TextSerial = "";

        /// <summary>
        /// Customer text push to  ProgHeight1Txt in Channel
        /// </summary>
        public static string TextJobNr = "";

        /// <summary>
        /// Phone number text
        /// </summary>
        public static string TextVendorTel = "Please call: +36 1 555 0100";

        /// <summary>
        /// Software version displayed
        /// </summary>
        public static string VersionText = "1.0.0.1";


        /// <summary>
        /// Only default false
        /// </summary>
        public static readonly bool GetDebug = false;

        /// <summary>
        /// Scale Factor for DPI
        /// </summary>
        public static float ScaleDPI = 1f;

        /// <summary>
        /// Default: EnabledDebugger = false;
        /// </summary>
        public static bool EnabledDebugger = false;
        /// <summary>
        /// Shared in-memory debug log of at most 999 lines. Write, Readline and the clearing step
        /// take the same lock.
        /// </summary>
        public static class Debug
        {
            /// <summary>
            /// Default: DebugTouch = false;
            /// </summary>
            public static bool DebugTouch = false;

            /// <summary>
            /// Default: DebugTest = false;
            /// </summary>
            public static bool DebugTest = false;

            /// <summary>One-shot: debug the NC now (the debug info window sets it).</summary>
            public static bool DebugNCTnow = false;

            public static void Write(string line) 
            {
                lock (theLock)
                {
                    // Raises the capacity to 1000 on first use, so the list does not regrow until
                    // it is trimmed.
                    if (debugList.Capacity < 100)
                    {
                        debugList.Capacity = 1000;
                    }
                    // Once more than 998 lines are held, the oldest 10 go first. At 999 lines a
                    // write leaves 990. Line indices shift by 10, so a reader stepping through
                    // lines during writes can skip or repeat some.
                    if (debugList.Count > 998)
                    {
                        // count mirrors the list size, so CountNr can be read without the lock.
                        count = count - 10;
                        debugList.RemoveRange(0, 10);
                    }
                    debugList.Add(line);
                    count++;
                }
            }

            public static void Clear()
            {
                // count is checked outside the lock, so a line written in that moment may survive
                // the Clear.
                if (count > 0)
                {
                    lock (theLock)
                    {
                        count = 0;
                        debugList.Clear();
                    }
                }
            }

            public static int CountNr
            {
                get { return count; }
            }

            /// <summary>
            /// Row 0 is the oldest line still held. Rows outside 0 to count-1 return null instead
            /// of throwing.
            /// </summary>
            public static string Readline(int actrow)
            {
                lock (theLock)
                {
                    if (actrow < 0 || actrow >= count)
                    {
                        return null;
                    }
                    return debugList[actrow];
                }
            }

            private static List<string> debugList = new List<string>();
            private static int count = 0;
            private static object theLock = new object();
        }

        public static bool EnabledMOPSendClick = true;
        public static bool EnabledFreezingAllWindows = false;
        public static bool EnabledFreezingSaveWindows = false;
        public static Pen PenRed = new Pen(Color.Red);

        /// <summary>
        /// The wear limits are plus and minus 1.
        /// </summary>
        public static readonly int LimitWearValueMax = 1;
            public static readonly int LimitWearValueMin = -1;
            private static bool bFirst = true;
        #endregion
        #region Version compare

        public static List<VersionFiles> listCsharpFiles = new List<VersionFiles>();
        public static List<VersionFiles> listCplussFiles = new List<VersionFiles>();

        #endregion

        #region RT interface-related
        public static bool RT_OK = false;
        public static bool DemoMode = true;
        /// <summary> RT only </summary>
            public static int RT_TimeSlice = 1000;
            public static int RT_PlcPeriod = 1000;
            public static int NumberPlcMemSize = 10000;
            public static int NumberOfSubWorkOffset = 99;
            public static int NumberOfMachineGroups = 10;
            /// <summary>
            /// Sizes the per-channel arrays below (GraphicValueList, SingleBlockList,
            /// ValueOfCorrCell, ChModesForSBL) when the class initialises. A later change of this
            /// value does not resize them.
            /// </summary>
            public static int NumberOfChannels = 8;
            public static int LimitOfChannels = 4;
            /// <summary>
            /// Numberof total axes on this controll.
            /// </summary>
            public static int NumberOfAxes = 32;
            /// <summary>
            /// For CAN autoaxes test.
            /// </summary>
            public static int LimitOfAxes = 16;
            /// <summary>
            /// Numberof total spindles on this controll.
            /// </summary>
            public static int NumberOfSpindles = 16;
            /// <summary>
            /// For CAN autospindles test.
            /// </summary>
            public static int LimitOfSpindles = 2;
            /// <summary>
            ///  numbers of thresholds
            /// </summary>
            public static int NumberOfRanges = 8;
            public static int NumberOfParams = 6000;
            public static int NumberOfPosSwitch = 32;
            public static int NumberOfPLCConst = 32;
            public static int NumberOfIptAxes = 16;
            public static int NumberOfPLCInputs = 32;
            public static int NumberOfPLCOutputs = 32;
            public static int NumberOfPLCKeybNumber = 4;
            public static int NumberOfPLCHwNumber = 4;
            public static int NumberOfProbe = 8;
            public static int NumberOfAnalog = 32;
            public static readonly int NumberOfSBlocksNr = 20;
            public static int NumberOfGroupM = 16;
            public static bool WelcomeForm = true;

            public static int NumberOfTools = 10;
            public static int NumberOfMaxToolOffsets = 1000;
            public static int NumberOfGraphSize = -1;
            public static List<string> ListPlcScopeSymb = new List<string>();
            public static string MainProgramFullPath = string.Empty;
            #endregion
            #region GCodes mill
            #region Global G groups
            /// <summary>
            /// Each GcodesMillNN array lists the G numbers of group NN for the mill. An empty array
            /// is a group with no codes. The order inside an array is not numeric.
            /// </summary>
            public static int[] GcodesMill00 = new int[] { 4, 5, 7, 9, 10, 105, 107, 11, 130, 153, 172, 191, 192, 27, 272
                , 28, 29, 30, 31, 37, 38, 39, 405, 52, 53, 60, 610, 65, 653, 831, 910, 92, 45, 46, 47, 48
            };
            public static int[] GcodesMill01 = new int[] { 0, 1, 2, 3, 202, 203, 206, 302, 303, 33, 34, 35, 36, 402, 403 };
            public static int[] GcodesMill02 = new int[] { 17, 18, 19 };
            public static int[] GcodesMill03 = new int[] { 90, 91 };
            public static int[] GcodesMill04 = new int[] { 22, 23 };
            public static int[] GcodesMill05 = new int[] { 93, 94, 95 };
            public static int[] GcodesMill06 = new int[] { 20, 21 };
            public static int[] GcodesMill07 = new int[] { 241, 242, 341, 40, 41, 42, 441, 442, 541, 542, 641, 642 };
            public static int[] GcodesMill08 = new int[] { 143, 43, 44, 443, 49, 543, 743 };
            public static int[] GcodesMill09 = new int[] { 284, 80, 81, 82, 83, 84, 85, 87, 88, 89, 384, 73, 74, 76, 86 };
            public static int[] GcodesMill10 = new int[] { 98, 99 };
            public static int[] GcodesMill11 = new int[] { 50, 51 };
            public static int[] GcodesMill12 = new int[] { 166, 66, 67 };
            public static int[] GcodesMill13 = new int[] { 96, 97 };
            public static int[] GcodesMill14 = new int[] { 54, 55, 56, 57, 58, 59 };
            public static int[] GcodesMill15 = new int[] { 61, 62, 63, 64 };
            public static int[] GcodesMill16 = new int[] { 268, 68, 69 };
            public static int[] GcodesMill17 = new int[] { 15, 16 };
            public static int[] GcodesMill18 = new int[0];
            public static int[] GcodesMill19 = new int[] { 25, 26 };
            public static int[] GcodesMill20 = new int[0];
            public static int[] GcodesMill21 = new int[] { 112, 113 };
            public static int[] GcodesMill22 = new int[] { 150, 151 };
            public static int[] GcodesMill23 = new int[0];
            public static int[] GcodesMill24 = new int[] { 580, 581 };
            public static int[] GcodesMill25 = new int[0];
            public static int[] GcodesMill26 = new int[0];
            public static int[] GcodesMill27 = new int[0];
            public static int[] GcodesMill28 = new int[0];
            public static int[] GcodesMill29 = new int[0];
            public static int[] GcodesMill30 = new int[0];
            public static int[] GcodesMill31 = new int[] { 250, 251 };
            public static int[] GcodesMill32 = new int[0];
            public static int[] GcodesMill33 = new int[0];
            public static int[] GcodesMill34 = new int[] { 880, 881 };
            #endregion
            #endregion
            #region GCodes lathe
            #region Global G groups
            /// <summary>
            /// Lathe counterpart of the mill groups. It differs in groups 0, 1, 8, 9, 16, 18 and
            /// 23; for example, 70 to 76 sit in group 0 here.
            /// </summary>
            public static int[] GcodesTurn00 = new int[] { 4, 5, 7, 9, 10, 105, 107, 11, 130, 153, 172, 191, 192, 27, 272
                , 28, 29, 30, 31, 37, 38, 39, 405, 52, 53, 60, 610, 65, 653, 831, 910, 92
                , 70, 71, 72, 73, 74, 75, 76 };
            public static int[] GcodesTurn01 = new int[] { 0, 1, 2, 3, 302, 303, 33, 34, 35, 36, 402, 403, 77, 78, 79 };
            public static int[] GcodesTurn02 = new int[] { 17, 18, 19 };
            public static int[] GcodesTurn03 = new int[] { 90, 91 };
            public static int[] GcodesTurn04 = new int[] { 22, 23 };
            public static int[] GcodesTurn05 = new int[] { 93, 94, 95 };
            public static int[] GcodesTurn06 = new int[] { 20, 21 };
            public static int[] GcodesTurn07 = new int[] { 241, 242, 341, 40, 41, 42, 441, 442, 541, 542, 641, 642 };
            public static int[] GcodesTurn08 = new int[] { 143, 43, 44, 443, 49, 543, 743, 744, 843, 943 };
            public static int[] GcodesTurn09 = new int[] { 284, 80, 81, 82, 83, 84, 85, 87, 88, 89, 583, 587, 683, 687, 183 };
            public static int[] GcodesTurn10 = new int[] { 98, 99 };
            public static int[] GcodesTurn11 = new int[] { 50, 51 };
            public static int[] GcodesTurn12 = new int[] { 166, 66, 67 };
            public static int[] GcodesTurn13 = new int[] { 96, 97 };
            public static int[] GcodesTurn14 = new int[] { 54, 55, 56, 57, 58, 59 };
            public static int[] GcodesTurn15 = new int[] { 61, 62, 63, 64 };
            public static int[] GcodesTurn16 = new int[] { 268, 168, 169 };
            public static int[] GcodesTurn17 = new int[] { 15, 16 };
            public static int[] GcodesTurn18 = new int[] { 68, 69 };
            public static int[] GcodesTurn19 = new int[] { 25, 26 };
            public static int[] GcodesTurn20 = new int[0];
            public static int[] GcodesTurn21 = new int[] { 112, 113 };
            public static int[] GcodesTurn22 = new int[] { 150, 151 };
            public static int[] GcodesTurn23 = new int[] { 743 };
            public static int[] GcodesTurn24 = new int[] { 580, 581 };
            public static int[] GcodesTurn25 = new int[0];
            public static int[] GcodesTurn26 = new int[0];
            public static int[] GcodesTurn27 = new int[0];
            public static int[] GcodesTurn28 = new int[0];
            public static int[] GcodesTurn29 = new int[0];
            public static int[] GcodesTurn30 = new int[0];
            public static int[] GcodesTurn31 = new int[] { 250, 251 };
            public static int[] GcodesTurn32 = new int[0];
            public static int[] GcodesTurn33 = new int[0];
            public static int[] GcodesTurn34 = new int[] { 880, 881 };



            #endregion
            #endregion

            #region Language Selection
            /// <summary>
            /// Culture names selectable for the interface. LanguageStringsName holds the display
            /// name at the same index, so both arrays must stay in the same order and length.
            /// </summary>
            public static string[] LanguageStrings = { "en-US", "hu-HU", "de-DE", "sk-SK", "ru-RU", "pl-PL", "cs-CZ", "ro-RO", "hr-HR" };
        public static string[] LanguageStringsName = { "English", "Magyar", "Deutsch", "Slovenský", "Русский", "Polska", "Český", "Român", "Hrvatski" };
        public static string LanguageHelp = "en-US";
        public static string LanguageKb = "";
        /// <summary>
        /// Keyboard cultures use their own order, starting with "hu-HU", so an index into this
        /// array does not match LanguageStrings.
        /// </summary>
        public static string[] LanguageStringsforKb = { "hu-HU","en-US", "de-DE","sk-SK","ru-RU","pl-PL","cs-CZ","ro-RO","hr-HR",
                                                "uk-UA", "sr-Latn-CS", "sr-Cyrl-CS", "sl-SI", "fr-FR", "it-IT", "es-ES",
                                                "nl-NL","da-DK","sv-SE","nb-NO","fi-FI","pt-PT","tr-TR","is-IS","mi-NZ"}; // extended
        #endregion

        //--------------------------------------------
        public static Encoding EncodingDefault = Encoding.GetEncoding(1252);     // the Windows ANSI default: one byte a character, no byte-order mark (Mono's I18N.West)

        #region main window and paths
        /// <summary>The main window (soft-key form) of the program; set when it starts.</summary>
        public static NCTSoftKeyForm MainForm = null;

        /// <summary>
        /// Separator of the running platform, "\" on Windows, used to build every path below.
        /// </summary>
        private static readonly string sep = System.IO.Path.DirectorySeparatorChar.ToString();
        /// <summary>Folder of the program; the other folders lie below it.</summary>
        public static string PathNameSystem = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + sep;
        /// <summary>
        /// These paths are built once from PathNameSystem when the class initialises. Changing
        /// PathNameSystem later leaves them unchanged.
        /// </summary>
        public static string PathNameConfig = PathNameSystem + "Config" + sep;
        public static string PathNameMemConfig = PathNameConfig + "Mem" + sep;
        public static string PathOffsConfig = PathNameConfig + "Offsets" + sep;

        /// <summary>The panel's settings file (Settings.dat in the config folder), loaded on first use; empty when the file is absent.</summary>
        public static IniParser SettingsDat
        {
            // Loads the file on the first read and then returns the same parser. A later change of
            // PathNameConfig does not reload it.
            get
            {
                if (settingsDat == null)
                {
                    IniParser ini = new IniParser();
                    ini.Load(PathNameConfig + "Settings.dat", IniParser.eReadMode.ReadAll, false);
                    settingsDat = ini;
                }
                return settingsDat;
            }
        }
        private static IniParser settingsDat;
        public static string PathVarConfig = PathNameConfig + "Variables" + sep;
        public static string PathParams = PathNameConfig + "Params" + sep;
        public static string PathToolDatabase = PathNameConfig + "Tools" + sep;
        public static string PathHelpHTM = PathNameSystem + "Help" + sep;
        public static string PathLogs = PathNameSystem + "Logs" + sep;
        public static string PathBinLogs = PathLogs + "Bin" + sep;
        public static string PathECATDevice = PathNameConfig + "ECAT" + sep;
        public static string PathECATDrv = PathECATDevice + "Drv" + sep;
        public static string PathECATXml = PathECATDevice + "Xml" + sep;
        public static string PathProgramPrimaryName = PathNameSystem + "Programs" + sep;
        #endregion

        #region display options
        /// <summary>Touch gestures (zoom, pan, rotate) of the screens are on.</summary>
        public static bool BaseTouchGestureEnabled = true;
        /// <summary>The position displays leave out the channel number.</summary>
        public static bool PosCHannelIndexHidden = false;
        /// <summary>The vertical scroll bar of the lists sits at the top (buttons above).</summary>
        public static bool ScrollBarVertivalTop = false;
        /// <summary>
        /// Invariant number format, with "." as the decimal separator whatever the interface
        /// culture is.
        /// </summary>
        public static System.Globalization.NumberFormatInfo DirNumberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
        public static bool EnabledMyNCThtml = false;
        public static int DialogDefSortby = 0;
        public static bool NormalTreeviewItemheight = false;
        public static int NumberofUserMems = 0;
        public static bool WorkNrSeparated = false;
        #endregion

        /// <summary>
        /// Finds the text encoding of a file: UTF-8 when it starts with the UTF-8 mark or all its
        /// bytes form valid UTF-8, else EncodingDefault. Returns true for UTF-8.
        /// </summary>
        public static bool DetectUTF8(string fileName, out Encoding encoding)
        {
            // EncodingDefault stays the answer for every false return: invalid UTF-8 and an
            // unreadable file alike.
            encoding = EncodingDefault;
            try
            {
                byte[] data = File.ReadAllBytes(fileName);
                // EF BB BF is the UTF-8 byte-order mark.
                if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                {
                    encoding = Encoding.UTF8;
                    return true;
                }
                // With throwOnInvalid set, any invalid byte sequence throws and the method returns
                // false. Pure ASCII and an empty file decode without error, so both count as
                // UTF-8.
                new UTF8Encoding(false, true).GetString(data);
                encoding = Encoding.UTF8;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Length of each per-channel list in GraphicValueList, one entry for each index 0 to 14.
        /// </summary>
        public static int GraphicValueListCount = 15;
        /// <summary>The graph window's values per channel (0 Fi, 1 Theta, 2 OX, 3 OY, 4 scale, 5 mirror X, 6 mirror Y, 7 axis change,
        /// 8 channels shown (bits), 9 auto clear, 10 G40, 11 G53, 12 view, 13 parallel, 14 graph state bits): 0, the scale 1.</summary>
        public static List<double>[] GraphicValueList = Array.ConvertAll(new List<double>[NumberOfChannels], l =>
        {
            // Filling the list from an array gives 15 real elements, so v[4] and the other indices
            // exist. A capacity of 15 alone would leave the list empty.
            List<double> v = new List<double>(new double[GraphicValueListCount]);
            v[4] = 1;
            return v;
        });
        /// <summary>
        /// The array has one slot per channel, and every slot is null until a list is assigned.
        /// </summary>
        public static List<string>[] SingleBlockList = new List<string>[NumberOfChannels];

        /// <summary>
        /// Orders G group numbers, starting 0, 1, 21, 17. From 23 upward the numbers follow in
        /// numeric order.
        /// </summary>
        public static List<int> GGroupSorted = new List<int>()
        {
            0, 1, 21, 17, 2, 6, 4, 19, 7, 8, 11, 22, 20,
            14, 15, 12, 16, 18, 9, 3, 5, 13, 10,
            23,24,25,26,27,28,29,30,31,32,33,34,35      };



        public static int NumberOfRealChannels = 0;

        public static int NumberOfPoints3DComp = 25;
        public static int NumberOfCompenPoint = 20000;

        #region var (PLC & NC variables)

        /// <summary>
        /// One value per channel, sized from NumberOfChannels when the class initialises.
        /// </summary>
        public static int[] ValueOfCorrCell = new int[NumberOfChannels];


        #endregion

        #region registry
        /// <summary>
        /// Key under RkeyMain where the open/save helpers keep their OpenSaveMRU subkey and dialog
        /// bounds.
        /// </summary>
        public static string RegistryPathName = @"Software\VELRETOR\VELRETOR200";
        public static string RegistryShellName = @"Software\VELRETOR\VELRETOR200\init";
        /// <summary>
        /// LocalMachine is shared by all users. Creating keys there can fail without rights, and
        /// the open/save helpers then leave through their catch.
        /// </summary>
        public static Microsoft.Win32.RegistryKey RkeyMain = Microsoft.Win32.Registry.LocalMachine;
        public static bool EnabledWindowIsChange = true;
        #endregion
        #region for save .nc
        /// <summary>
        /// True on Windows CE
        /// </summary>
        public static readonly bool GetPlatformCE = Environment.OSVersion.Platform == PlatformID.WinCE;
        /// <summary>
        /// WinCE7 only
        /// </summary>
        public static readonly bool GetPlatformCE7 = (Environment.OSVersion.Platform == PlatformID.WinCE
            && Environment.OSVersion.Version >= new Version("7.0.0"));
        /// <summary>
        /// For File->Open and File->SaveAs dialog. tell dialog to reopen initial folders
        /// </summary>
        public static string DialogDefInitDirectory = "";
        /// <summary>
        /// Saved and read as the registry value SaveParWidth together with DialogDefInitSize.
        /// </summary>
        public static int DialogDefParWidth = 0;
        public static string DirCreateErrorText = "";
        /// <summary>
        /// All open windows
        /// </summary>
        public static int CountOfOpenWindows = 0;

        /// <summary>
        /// Read by GetMemoryException only while GetMemoryDataStatus is true.
        /// </summary>
        public static WinCEAPI.MemoryStatusEx GetMemoryData = new WinCEAPI.MemoryStatusEx();
        public static bool GetMemoryDataStatus = false;
        #endregion

        public static bool EnableDirIcons = true;
        public static bool EnableDirLargeIcons = true;
        public static bool EnableXmlLargeIcons = false;
        public static bool AllwaysKeyboardShow = false;
        /// <summary>
        /// In all Dialogue window use the full height
        /// </summary>
        public static bool EnabledFullHeightByDClick = false;
        /// <summary>
        /// WorkArea Correction
        /// </summary>
        public static Rectangle WinDockRect = new Rectangle();
        public static bool EnabledWinDock = false;
        public static int KeyboardChSelNr = 0;
        /// <summary>
        /// bit0 Chan1.... bit7 Chan8
        /// </summary>
        public static bool[] ChModesForSBL = new bool[NumberOfChannels];
        private static bool bEnabledWinChAuto = false;
        public static bool InhibitKeyboard = false;
        public static bool NewSaveToFram = false;
        public static bool NewEcatNVRAM = false;

        #region Launcher

        public static string[] HMIProgArguments = null;
        /// <summary>
        /// Is always true in MILL
        /// </summary>
        public static bool IsChMill = true;
        /// <summary>
        /// Is alwasy true in LATHE
        /// </summary>
        public static bool IsChLathe = true;
        #endregion

        #region MACHINEDATA start
        public static bool MachON = false;
        /// <summary>
        /// Only for debugging
        /// </summary>
        public static bool EnableWinOpen = false;
        public static bool EnabledTouchEvent = true;
        public static bool EnabledShowTenAsys = false;
        /// <summary>
        /// Button-click sound mode, AudioByClick.Down by default.
        /// </summary>
        public static AudioByClick EnableButtonClick = AudioByClick.Down;
        public static bool EnablePosNewChar = false;
        #endregion
    }
}
