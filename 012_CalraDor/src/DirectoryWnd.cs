using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.IO;

using Microsoft.Win32;

using TelmeDor;



namespace CalraDor {
public class DirectoryWnd : UserControl
	{
		/// <summary>
		/// Pane number: 0 makes OtherWindow return MainWndRight and any other value returns
		/// MainWndLeft; it is also appended to worker thread names, and SetMyFormStyle names the
		/// list "theListViewRight" only for 1.
		/// </summary>
		public int Index;

		/// <summary>
		/// Mirrors Visible (set in OnVisibleChanged); the watcher handlers refresh only while this
		/// is true.
		/// </summary>
		private bool bOpened;
		/// <summary>
		/// Set by SetActiveDeactivate; FocusedItemDown and FocusedItemUp act only while it is true.
		/// </summary>
		private bool bActiv;

        public VELRETORFormBase GetThisForm;
        public VELRETORFormPanelBase GetThisPanel;

		private NumericTextBox textboxRoot;
		private Btn btnRootOk;
		private EventHandler fActChange;
		/// <summary>
		/// Tracks the activated state so fActChange fires only on the switch from inactive to
		/// active, not on repeated activations.
		/// </summary>
		private bool bactivated;

		/// <summary>
		/// Marker stored in SubItems[2] of folder rows; folder names are shown as "[name]" in Text,
		/// which Trim and FocusedFile rely on.
		/// </summary>
		private const string dirstring = "<DIR>";
		/// <summary>
		/// Text of the parent-folder row; activating it goes up one level, and FocusedFile and
		/// FindNextFocusedName return "" for it.
		/// </summary>
		private const string folderstr = "[..]";
		private const string backslash = "\\";

		private MultiListView theListView = new MultiListView(folderstr);
		/// <summary>
		/// When false, PerformRefreshItemControl skips the disk free-space query and shows zeros;
		/// it is forced to false on non-CE platforms when the root "\\" is shown.
		/// </summary>
		public bool NetPasswordNoError = true;
		/// <summary>
		/// Static, so one SetSecurity call changes the level and attribute mask for every pane.
		/// </summary>
		private static byte security = 0;

		public bool Activ
		{
			get { return bActiv; }
		}
		public bool Opened
		{
			get { return bOpened; }
		}
		public bool DisposedForm
		{
			get { return IsDisposed; }
		}
        /// <summary>
        /// Prefers the owning form's soft-key form, falls back to the panel's, and is null when the
        /// pane belongs to neither.
        /// </summary>
        public TelmeDor.NCTSoftKeyForm softkeyForm
        {
            get 
            {
                if (GetThisForm != null)
                    return GetThisForm.softkeyForm;
                if (GetThisPanel != null)
                    return GetThisPanel.softkeyForm;
                return null;
            }
        }
        public SoftkeyMenu skeyAllMenu
        {
            get
            {
                if (GetThisForm != null)
                    return GetThisForm.skeyAllMenu;
                if (GetThisPanel != null)
                    return GetThisPanel.skeyAllMenu;
                return null;
            }
        }
		public event EventHandler EventActivatedChange
		{
			add
			{
				fActChange += value;
			}
			remove
			{
				fActChange -= value;
			}
		}

		/// <summary>
		/// Lower-cased paths of the running copy or delete; the watcher handlers compare
		/// strSavePathDest with the lower-cased parent folder of each event and skip the refresh on
		/// a match.
		/// </summary>
		private static string strSavePathSource = null;
		private static string strSavePathDest   = null;
		public static void ResetPathSave()
		{
			DirectoryWnd.strSavePathSource = null;
			DirectoryWnd.strSavePathDest   = null;
		}
		/// <summary>
		/// A null argument leaves the saved value unchanged instead of clearing it.
		/// </summary>
		public static void SetPathSave(string source, string dest)
		{
			if(source != null)
				DirectoryWnd.strSavePathSource = source.ToLower();
			if(dest != null)
				DirectoryWnd.strSavePathDest   = dest.ToLower();
		}

		/// <summary>
		/// Passed to the progress form by DelBreakable.
		/// </summary>
		public static string TextFailOnlyRead = "";

		public bool EnabledSetFolderPath = true;
        /// <summary>
        /// Together with IsCopy this makes both modified-event handlers return early while a copy
        /// is running, so the list is not reread once per copied item.
        /// </summary>
        public static bool EnabledCopyFinishRefresh = false;
		/// <summary>
		/// Set to this pane's Index when it empties the bin; the recycle notification then skips
		/// rereading in that pane, which has already cleared its list.
		/// </summary>
		public int IndexRecycle = -1;
		FileSystemWatcher watcher = new FileSystemWatcher();

		private static bool IsCopy = false;
		/// <summary>
		/// Static, so the instance setter SetEnableRecycle changes it for all panes.
		/// </summary>
		private static bool bIsRecycle = true;
		public static bool GetEnableRecycle
		{
			get { return bIsRecycle; }
		}
		public bool SetEnableRecycle
		{
			set { bIsRecycle = value; }
		}

		/// <summary>
		/// Folder names of the internal storage and USB profiles, read once from the registry on
		/// CE; they stay empty otherwise, which turns off storage matching in GetIsTextStorage and
		/// RefreshRecycled.
		/// </summary>
		private static string strDiscUsb = "";
		private static string strDiscStorage = "";
		/// <summary>
		/// Next recycle number per storage root, cached after the first read of that root's counter
		/// file.
		/// </summary>
		private static SortedList<string, int> listrecycled = new SortedList<string, int>();
		private static bool bReadDiscName = false;

		private bool bStopSW = false;
		/// <summary>
		/// Changes watcher.EnableRaisingEvents only when the value actually changes; the watcher
		/// handlers also test this flag and return early.
		/// </summary>
		public bool StopSystemWatcher
		{
			get { return bStopSW; }
			set
			{
				if (bStopSW != value)
				{
					bStopSW = value;
					try
					{
						if (watcher != null)
							watcher.EnableRaisingEvents = !value;
					}
					catch (Exception ex)
					{
						TelmeDor.Config.Debug.Write("FDir error: " + ex.Message);
					}
				}
			}
		}

		private bool bShowLabelPath = false;
		public bool ShowLabelPath
		{
			set
			{
				if (bShowLabelPath != value)
				{
					bShowLabelPath = value;
					if (labelPath != null)
						labelPath.Visible = bShowLabelPath;
				}
			}
		}

		/// <summary>
		/// Saved width of the extension column while the bin view widens it to lengthPathWidth for
		/// the original-path column.
		/// </summary>
		int lengthPathWidthDef = 0;
		int lengthPathWidth = 200;

		private bool bShowSplit = false;
		private TelmeDor.VELRETORLabel labelPath = new VELRETORLabel();
		private Label labelSplit = new Label();
		/// <summary>
		/// The path label gets a single border while the split bar is shown and none otherwise.
		/// </summary>
		public bool ShowSplit
		{
			set
			{
				if (bShowSplit != value)
				{
					bShowSplit = value;
					if (labelSplit != null)
						labelSplit.Visible = bShowSplit;
					if (labelSplit != null)
					{
						if (bShowSplit)
							labelPath.BorderStyle = VELRETORLabel.tBorderStyle.Single;
						else
							labelPath.BorderStyle = VELRETORLabel.tBorderStyle.None;
					}
				}
			}
		}
		
		/// <summary>
		/// Von außen die Sicherheitsstufe setzen
		/// </summary>
		/// <param name="bSecurity">neue Sicherheitsstufe</param>
		public void SetSecurity(byte bSecurity)
		{
			// Levels above 2 are clamped to 3.
			switch (bSecurity)
			{
				case 0:
					security    = 0;
					break;
				case 1:
					security    = 1;
					break;
				case 2:
					security    = 2;
					break;
				default:
					security    = 3;
					break;
			}
			
			// Starts from the full mask; because every flag below is set here, the XORs can only
			// remove them. Example: level 2 removes System and Hidden, and level 3 also removes
			// Archive and ReadOnly.
			DirectoryWnd.secFileAttrib = FileAttributes.ReadOnly |
										 FileAttributes.Hidden |
										 FileAttributes.System |
										 FileAttributes.Archive |
										 FileAttributes.Device |
										 FileAttributes.Normal |
										 FileAttributes.Compressed |
										 FileAttributes.NotContentIndexed |
										 FileAttributes.Encrypted;
			if (security > 0)
			{
				DirectoryWnd.secFileAttrib ^= FileAttributes.System;
				if (security > 1)
				{
					DirectoryWnd.secFileAttrib ^= FileAttributes.Hidden;
					if (security > 2)
					{
						DirectoryWnd.secFileAttrib ^= FileAttributes.Archive;
						DirectoryWnd.secFileAttrib ^= FileAttributes.ReadOnly;
					}
				}
			}
		}
		private static FileAttributes secFileAttrib;
		private ulong freeBytesAvail;
		private ulong totalNumOfBytes;
		private ulong totalNumOfFreeBytes;
		
		private string fFolder = "\\";
		/// <summary>
		/// Appends a trailing backslash ("\\Storage" becomes "\\Storage\\"), updates the label and
		/// watcher, and sets bChangeFolder so the next PerformRefreshItemControl also updates Text;
		/// no fill is started here.
		/// </summary>
		public string SetFolderName
		{
			set
			{
				fFolder = value;
				if (fFolder.Length > 0)
					if (fFolder[fFolder.Length - 1] != '\\')
						fFolder += "\\";
				if (labelPath != null)
					labelPath.Text = " " + fFolder;
				Comment = fFolder;
				bChangeFolder  = true;
			}
		}
		private string strComm = "";
		/// <summary>
		/// Besides storing the text, the setter re-points the watcher at the folder the value
		/// names.
		/// </summary>
		public string Comment
		{
			get { return strComm; }
			set
			{
				strComm = value;
				try
				{
					if (watcher != null)
					{
						// An existing folder is watched by its full name.
						if (Directory.Exists(value))
						{
							watcher.Path = new DirectoryInfo(value).FullName;	// the folder's own name (without the "\\" put after it)
						}
						else
						{
							// A missing path that is empty or ends in a backslash gives an empty
							// watcher path; any other missing path is treated as a file, and its
							// directory is watched.
							if (value.Length == 0 || value[value.Length - 1] == '\\')
								watcher.Path = "";
							else
							{
								FileInfo finfo = new FileInfo(value);
								watcher.Path = finfo.DirectoryName;
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Keeps the list's font in step with the control's font.
		/// </summary>
		public override Font Font
		{
			set
			{
				base.Font = value;
				theListView.Font = value;
			}
			get { return base.Font; }
		}
		public FileAttributes GetFileAttributes
		{
			get { return DirectoryWnd.secFileAttrib; }
		}
        /// <summary>
        /// 0 = all, 1 = locked, 2 = hidden, 3 = readonly
        /// </summary>
		public byte GetSecurity
		{
			get { return security; }
		}
		public string GetDirString
		{
			get { return dirstring; }
		}
		public string Folder
		{
			get { return fFolder; }
		}
		public string TextBackslash
		{
			get { return backslash; }
		}
		public string TextFolderStr
		{
			get { return folderstr; }
		}
		public string TextRecycle
		{
			get { return strRecycle; }
		}
        /// <summary>
        /// True only while the bin view is shown, because RefreshRecycled sets fFolder to the bare
        /// recycle name with no drive or backslash.
        /// </summary>
        public bool RecycleFolderOpen
        {
            get
            {
                return (fFolder.Length == strRecycle.Length && fFolder == strRecycle);
            }
        }
		public string TextPrevDir
		{
			get { return strPrevDir; }
		}
		public string TextTempFile
		{
			get { return strTempFile; }
		}

		public MultiListView TheListView
		{
			get { return theListView; }
		}
		public ulong DiskFreeSpace
		{
			get { return totalNumOfFreeBytes; }
		}
		public MultiListViewItem FocusedItem
		{
			get { return theListView.FocusedItem; }
			set { theListView.FocusedItem = value; }
		}
        public void FocusedItemDown(object sender, EventArgs e)
        {
            if (Activ)
    			theListView.FocusedItemDown();
        }
        public void FocusedItemUp(object sender, EventArgs e)
        {
            if (Activ)
    			theListView.FocusedItemUp();
        }
		/// <summary>
		/// A new sort order rereads the folder and tries to keep the focused file focused;
		/// SetInitSort sets the order without a reread.
		/// </summary>
		public TelmeDor.SortByClass.SortBy SortBy
		{
			set
			{
				if (fSortBy != value)
				{
					fSortBy = value;
					RefreshListViewGoFolder(FocusedFile);
				}
			}
			get { return fSortBy; }
		}

		private bool fIncrease = true;
		public bool Increase
		{
			set
			{
				if (fIncrease != value)
				{
					fIncrease = value;
					RefreshListViewGoFolder(FocusedFile);
				}
			}
			get { return fIncrease; }
		}
		public void SetInitSort(bool bInc, TelmeDor.SortByClass.SortBy fsort)
		{
			fIncrease = bInc;
            this.fSortBy = fsort;
		}
		/// <summary>
		/// Toggles attr on the focused entry: if every bit of attr is already set they are all
		/// cleared, otherwise they are all set. Example: attr ReadOnly|Hidden on an entry that has
		/// only ReadOnly sets both. Returns false for no focus or a failed change after showing the
		/// error.
		/// </summary>
		public bool SetAttributes(FileAttributes attr)
		{
			string str = FocusedName;

			if (str.Length > 0)
			{
				string strFile = fFolder + str;
                // At the root "\\", names containing ':' are complete drive paths and are used as
                // they stand.
                if (fFolder.Length == "\\".Length && fFolder == "\\" && str.IndexOf(":") != -1)
					strFile = str;
				try
				{
					DirectoryInfo dinfo = new DirectoryInfo(strFile);
					// A directory is tried first; anything else is treated as a file.
					if (dinfo.Exists)
					{	
						if ((dinfo.Attributes & attr) == attr)
							dinfo.Attributes &= ~attr;
						else
							dinfo.Attributes |= attr;
					}
					else
					{
						FileInfo finfo = new FileInfo(strFile);
						if ((finfo.Attributes & attr) == attr)
							finfo.Attributes &= ~attr;
						else
							finfo.Attributes |= attr;
					}
					// Only the attribute column of the row is redrawn, not the whole list.
					RefreshListViewItem(FocusedItem);
					return true;
				}
				catch (Exception ex)
				{
					VELRETORMessageBox.Show(this, ex.Message);
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Sets (set == true) or clears attr on every selected row; the focused name only serves as
		/// a check that something is focused. Returns true if at least one row succeeded, and an
		/// error on one row is shown without stopping the loop.
		/// </summary>
		public bool SetAttributesAll(FileAttributes attr, bool set)
		{
			bool retval = false;
			string str = FocusedName;
			bool bFolder = true;

			if (str.Length > 0)
			{
				for (int i = 0; i < theListView.SelectedItems.Count; i++)
				{
					str = "";
					bFolder = false;
					if (theListView.SelectedItems[i].SubItems.Count > 2)
					{
						if (theListView.SelectedItems[i].SubItems[2].Length == dirstring.Length
							&& theListView.SelectedItems[i].SubItems[2] == dirstring)
						{
							bFolder = true;
							// Strips the brackets of a folder row: "[Docs]" gives "Docs".
							str = theListView.SelectedItems[i].SubItems[0].Substring(1, theListView.SelectedItems[i].SubItems[0].Length - 2);
						}
						else
						{
							// File rows join name and extension columns with no separator.
							str = theListView.SelectedItems[i].SubItems[0] + theListView.SelectedItems[i].SubItems[1];
						}
					}

					string strFile = fFolder + str;
                    if (fFolder.Length == "\\".Length && fFolder == "\\" && str.IndexOf(":") != -1)
						strFile = str;

					try
					{
						// If the expected kind does not exist, the other kind is tried with the
						// same path.
						if (bFolder)
						{
							DirectoryInfo dinfo = new DirectoryInfo(strFile);
							if (dinfo.Exists)
							{
								if (!set)
									dinfo.Attributes &= ~attr;
								else
									dinfo.Attributes |= attr;
							}
							else
							{
								FileInfo finfo = new FileInfo(strFile);
								if (!set)
									finfo.Attributes &= ~attr;
								else
									finfo.Attributes |= attr;
							}
						}
						else
						{
							FileInfo finfo = new FileInfo(strFile);
							if (finfo.Exists)
							{
								if (!set)
									finfo.Attributes &= ~attr;
								else
									finfo.Attributes |= attr;
							}
							else
							{
								DirectoryInfo dinfo = new DirectoryInfo(strFile);
								if (!set)
									dinfo.Attributes &= ~attr;
								else
									dinfo.Attributes |= attr;
							}
						}
						RefreshListViewItem(theListView.SelectedItems[i]);
						retval = true;
					}
					catch (Exception ex)
					{
						VELRETORMessageBox.Show(this, ex.Message);
					}
				}
			}
			return retval;
		}

		/// <summary>
		/// Bare name of the focused row from Trim, or "" when nothing is focused.
		/// </summary>
		public string FocusedName
		{
			get
			{
				if (theListView.FocusedItem == null)
					return "";
				else
					return Trim(theListView.FocusedItem);
			}
		}
		/// <summary>
		/// Full path of the focused row, or "" for no focus or the "[..]" row. Folders get a
		/// trailing backslash: in "\\Storage\\", the row "[Docs]" gives "\\Storage\\Docs\\".
		/// </summary>
		public string FocusedFile
		{
			get
			{
				if (theListView.FocusedItem == null)
					return "";
				if (theListView.FocusedItem.Text.Length == folderstr.Length
					&& theListView.FocusedItem.Text == folderstr)
					return "";
				string tmpText = Trim(theListView.FocusedItem);
				if (theListView.FocusedItem.SubItems[2].Length == dirstring.Length
					&& theListView.FocusedItem.SubItems[2] == dirstring)
					tmpText += "\\";
                if (fFolder.Length == TextBackslash.Length && fFolder == TextBackslash && tmpText.IndexOf(":") != -1)
					return tmpText;
				return Folder + tmpText;
			}
		}

		public DirectoryWnd MainWndLeft;
		public DirectoryWnd MainWndRight;
		public DirectoryWnd OtherWindow
		{
			get
			{
				if (Index == 0)
					return MainWndRight;
				return MainWndLeft;
			}
		}
		public VELRETORCopyForm theCopyForm;
    	public CopyClass theCopyClass;
    	public DeleteClass theDelClass;
		/// <summary>
		/// Returns false for the "[..]" row. The worker thread is handed to ShowProcess unstarted,
		/// and IsCopy stays set until ShowProcess returns.
		/// </summary>
		public bool CopyBreakable(string src, string dest, bool move)
		{
			if (src.Length == folderstr.Length && src == folderstr)
				return false;
			IsCopy = true;
			strSavePathSource = src.ToLower();
			if (dest != null)
				strSavePathDest = dest.ToLower();
			theCopyForm = new VELRETORCopyForm(this, src, dest, move);
			theCopyClass = new CopyClass(src, dest, theCopyForm);
			Thread wrkThread = new Thread(theCopyClass.DoWork);
			wrkThread.Priority = ThreadPriority.BelowNormal;
			wrkThread.Name = "DirCopyThread" + Index;
			bool ret = theCopyForm.ShowProcess(wrkThread);
			IsCopy = false;
			return ret;
		}
		/// <summary>
		/// der Pfadname für das Verschieben oder Kopieren
		/// </summary>
		/// <param name="src">Quelle</param>
		/// <param name="dest">Ziel</param>
		/// <param name="move">true wenn verschieben sonst kopieren</param>
		/// <param name="filenameArray">Dateinamen welche hinzugefügt sind</param>
		/// <returns>true wenn alles komplett verschoben oder kopiert wurde</returns>
		public bool CopyBreakable(string src, string dest, bool move, string[] filenameArray)
		{
			if (src.Length == folderstr.Length && src == folderstr)
				return false;
			IsCopy = true;
			strSavePathSource = src.ToLower();
			if (dest != null)
				strSavePathDest = dest.ToLower();
			theCopyForm = new VELRETORCopyForm(this, src, dest, move);
			theCopyClass = new CopyClass(src, dest, theCopyForm, filenameArray);
			Thread wrkThread = new Thread(theCopyClass.DoWork);
			wrkThread.Priority = ThreadPriority.BelowNormal;
			wrkThread.Name = "DirCopyThread" + Index;
			bool ret = theCopyForm.ShowProcess(wrkThread);
			IsCopy = false;
			return ret;
		}
		/// <summary>
		/// die Dateinamen zum Löschen
		/// </summary>
		/// <param name="src">Quelle immer originalplatz</param>
		/// <param name="dest">Ziel falls Papierkorbt immer der Papierkorb</param>
		/// <param name="move">true ist papierkorb sonst löschen</param>
		/// <param name="filenameArray">Dateinamen welche gelöscht werde, also nur Namen!</param>
		/// <returns>true wenn alles komplett gelöscht wurde</returns>
		public bool DelBreakable(string src, string dest, bool move, string[] filenameArray)
		{
			if (src == folderstr)
				return false;
			IsCopy = true;
			strSavePathDest = src.ToLower();
			if (dest != null)
				strSavePathSource = dest.ToLower();
			theCopyForm = new VELRETORCopyForm(this, src, dest, move);
			// The progress form needs the recycle name and the read-only failure text for its
			// messages.
			theCopyForm.TextRecycle = TextRecycle;
			theCopyForm.TextFailOnlyRead = TextFailOnlyRead;
			theDelClass = new DeleteClass(src, dest, theCopyForm, filenameArray);
			Thread wrkThread = new Thread(theDelClass.DoWork);
			wrkThread.Priority = ThreadPriority.BelowNormal;
			wrkThread.Name = "DirDelThread" + Index;
			bool ret = theCopyForm.ShowProcess(wrkThread);
			IsCopy = false;
			return ret;
		}

		public delegate void RefreshItemControlDelegate(int focusedIndex);
		public RefreshItemControlDelegate RefreshItemControl;
		/// <summary>
		/// A negative index is a progress report: the scroll range and file count become
		/// -focusedIndex+1 (-5 gives 6) and nothing else changes. Otherwise the index is clamped to
		/// the list, only that row is focused, and the header gets the free space of fFolder; step
		/// records how far the method got for the error message.
		/// </summary>
		private void PerformRefreshItemControl(int focusedIndex)
		{
			int step = 0;
			try
			{
				if (focusedIndex < 0)
				{
					theListView.theItemArea.SetScrollMax(-focusedIndex+1);
					theListView.theHeaderBar.NumberFile = -focusedIndex+1;
					theListView.theHeaderBar.Invalidate();
					return;
				}
				if (bChangeFolder)
					Text = ResourceMain.miDirectory + ": " + fFolder;

				theListView.theHeaderBar.ReadProcess = false;
				// Clamped into 0..Count-1; on an empty list it becomes 0 and the focus loop is
				// skipped.
				if (focusedIndex > theListView.Items.Count - 1)
					focusedIndex = theListView.Items.Count - 1;
				if (focusedIndex < 0)
					focusedIndex = 0;
				theListView.theItemArea.RefreshItemControl();
				step = 2;
				if (theListView.Items.Count != 0)
				{
					for (int i = 0; i < theListView.Items.Count; i++)
						theListView.Items[i].Focused = false;
					theListView.Items[focusedIndex].Focused = true;
				}
				if (!Config.GetPlatformCE && fFolder == "\\")
					NetPasswordNoError = false;
				step = 3;
				// When the query fails the header shows zeros; when it is skipped because
				// NetPasswordNoError is false, the else branch zeroes the values first.
				if (NetPasswordNoError && !WinCEAPI.GetDiskFreeSpaceEx(fFolder,
														ref freeBytesAvail, 
														ref totalNumOfBytes, 
														ref totalNumOfFreeBytes))
				{
					theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
					theListView.theHeaderBar.NumberOfBytesTotal = 0;
					theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
					theListView.theHeaderBar.Invalidate();
				}
				else
				{
					if (!NetPasswordNoError)
					{
						freeBytesAvail = 0;
						totalNumOfBytes = 0;
						totalNumOfFreeBytes = 0;
					}
					theListView.theHeaderBar.NumberOfBytesFreeAvail = freeBytesAvail;
					theListView.theHeaderBar.NumberOfBytesTotal = totalNumOfBytes;
					theListView.theHeaderBar.NumberOfBytesTotalFree = totalNumOfFreeBytes;
					theListView.theHeaderBar.Invalidate();
				}
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				string str = "" + step + " " + ex.Message;
				if (ex.InnerException != null)
					str += ex.InnerException.Message;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, str);

				Cursor.Current = Cursors.Default;
			}
		}
		private FillListViewClass fClass;
		private Thread tFill;
		private bool bChangeFolder  = false;
		/// <summary>
		/// Each fill gets the next call number (wrapping from 400001 to 0), which is handed to
		/// FillListViewClass. The list is cleared at once and any previous worker is told to break.
		/// </summary>
		private void StartFillListView()
		{
			try
			{
				callNr++;
				if (callNr > 400000)
					callNr = 0;
				theListView.Items.Clear();
				theListView.theItemArea.EnableIcons = Config.EnableDirIcons;
				theListView.theItemArea.EnableIconsBig = Config.EnableDirLargeIcons;
				if (fClass != null)
				{
					fClass.WorkBreak = true;
					// Gives a running fill a moment and pumps messages once so it can see
					// WorkBreak before the new one is created.
					if (fClass.WorkRun)
					{
						fClass.WorkBreak = true;
						Thread.Sleep(2);
						Application.DoEvents();
					}
					fClass = null;
				}
				fClass = new FillListViewClass(this, fFolder, callNr);
				if (tFill != null)
				{
					if (fClass == null || fClass.WorkRun)
						tFill.Abort();
					tFill = new Thread(fClass.DoWork);
				}
				else
				{
					tFill = new Thread(fClass.DoWork);
				}
				tFill.Priority = ThreadPriority.BelowNormal;
				tFill.Name = "DirFillThread" + Index;
				theListView.theHeaderBar.ReadProcess = true;
				bChangeFolder  = false;

				// Before the handle exists the thread is only prepared; bFirstRun makes
				// OnHandleCreated start it later.
				bFirstRun = !bCreate;
				if (bCreate)
				{
					tFill.Start();
					Cursor.Current = Cursors.WaitCursor;
				}
			}
			catch (Exception ex)
			{
				string str = Config.GetMemoryException(ex);
				str += " - " + ex.StackTrace;
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, str);
			}
		}
		/// <summary>
		/// Only sets the folder and titles and starts no fill. A missing path falls back to its
		/// parent one level up (which is not checked), or to "\\" when there is no parent or the
		/// path is invalid.
		/// </summary>
		public void InitFillListView(string initPathName)
		{
			if (initPathName != "")
				fFolder = initPathName;

    		try
    		{
    			DirectoryInfo dinfo = new DirectoryInfo(fFolder);
    			if (dinfo.Exists)
    				fFolder = dinfo.FullName;
    			else
    			{
    				if (dinfo.Parent != null)
    					fFolder = dinfo.Parent.FullName;
				    else
					    fFolder = "\\";
    		    }
    		}
    		catch (Exception ex)
    		{
    			string str = ex.Message;
    			fFolder = "\\";
    		}
    		
		    if (fFolder.Length > 0)
			    if (fFolder[fFolder.Length - 1] != '\\')
				    fFolder += "\\";
		    if (labelPath != null)
    			labelPath.Text = " " + fFolder;
    		Text = ResourceMain.miDirectory + ": " + fFolder;
		}

		bool bCreate = false;
		bool bFirstRun = false;
		bool Painted;
		/// <summary>
		/// The first paint calls SetLoadInit once, and Painted also decides whether OnResize
		/// adjusts the first column.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!Painted)
			{
				Painted = true;
				SetLoadInit();
			}
			base.OnPaint(e);
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			bOpened = Visible;			
			base.OnVisibleChanged(e);
		}

		int oldsizeW;
		int callNr;
		/// <summary>
		/// Sets a minimum width for the size column (header button 2): the saved width divided by
		/// ScaleDPI, or else the measured width of "W" plus the size header plus 2 pixels. The
		/// column is only widened, never narrowed. SetClosing stores the width multiplied by
		/// ScaleDPI, so the two calls cancel out.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			int width = 10;
			if (Config.DialogDefParWidth > 0)
			{
				width = Convert.ToInt32(Config.DialogDefParWidth / Config.ScaleDPI);
			}
			else
			{
				Graphics g = null;
				if (theListView != null)
					g = theListView.CreateGraphics();
				if (g != null)
				{
					width = Convert.ToInt32(g.MeasureString("W" + ResourceMain.miSize, theListView.Font).Width + 2);
					g.Dispose();
				}
			}
			oldsizeW = Width;

			if (theListView != null)
			{	//nur beim ersten mal
				if (theListView.theHeaderBar.buttons.Count > 2)
				{
					if (theListView.theHeaderBar.buttons[2].Width < width && width > 0)
						theListView.theHeaderBar.buttons[2].Width = width;
				}
			}
			base.OnLoad(e);
		}
		void SetLoadInit()
		{
		}

		/// <summary>
		/// Before the first paint only the width is recorded. After it, every width change goes to
		/// the name column (button 0). Growth is capped so the columns do not exceed the control:
		/// Width 300, columns summing 280 and a gain of 40 give 20. Shrinking passes the full
		/// negative difference.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (Painted)
			{
				if (oldsizeW != Width)
				{
					int widthDiff = Width - oldsizeW;
					oldsizeW = Width;
					if (theListView.theHeaderBar != null)
					{
						if (theListView.theHeaderBar.buttons.Count > 0)
						{
							if (widthDiff > 0)
							{
								int maxwidth = 0;
								for (int i = 0; i < theListView.theHeaderBar.buttons.Count; i++)
									maxwidth += theListView.theHeaderBar.buttons[i].Width;
								if (maxwidth + widthDiff > Width)
									widthDiff = Width - maxwidth;
								if (widthDiff < 0)
									widthDiff = 0;
							}
							theListView.theHeaderBar.buttons[0].Width += widthDiff;
						}
					}
				}
			}
			else
			{
				oldsizeW = Width;
			}
			base.OnResize(e);
		}
		/// <summary>
		/// Starts a fill that StartFillListView prepared before the handle existed.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			bCreate = true;
			if (bFirstRun)
			{
				bFirstRun = false;
				tFill.Start();
				Cursor.Current = Cursors.WaitCursor;
			}
			base.OnHandleCreated(e);
		}
		/// <summary>
		/// Tells the fill to stop and disposes the path label and the lazily created path editor;
		/// the fields are nulled, which is why other members check labelPath and the editor for
		/// null.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			bCreate = false;
			if (fClass != null)
				fClass.WorkBreak = true;
			if (tFill != null)
			{
				if (fClass == null || fClass.WorkRun)
					tFill.Abort();
			}
			if (labelPath != null)
			{
				labelPath.DoubleClick -= labelPath_DoubleClick;
				labelPath.Dispose();
			}
			labelPath = null;
			if (labelSplit != null)
				labelSplit.Dispose();
			labelSplit = null;
			if (textboxRoot != null)
				textboxRoot.Dispose();
			textboxRoot = null;
			if (btnRootOk != null)
				btnRootOk.Dispose();
			btnRootOk = null;
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// wird beim schließen einer Form aufgerufen
		/// </summary>
		public void SetClosed()
		{
			VELRETOREventClass.EventFileChangedStop -= new EventHandler(NCTEventClass_EventFileChangedStop);
			VELRETOREventClass.EventFileModified -= new VELRETOREventClass.EventFileModifiedDelegate(NCTEventClass_EventFileModified);
			VELRETOREventClass.EventFolderModified -= new VELRETOREventClass.EventFolderModifiedDelegate(NCTEventClass_EventFolderModified);
			MainWndLeft = null;
			MainWndRight = null;
			RefreshItemControl = null;
			if (theCopyForm != null)
				theCopyForm.Dispose();
			theCopyForm = null;
			// Detaches and disposes the watcher; its handlers and the Comment setter check it for
			// null afterwards.
			if (watcher != null)
			{
				watcher.Created -= new FileSystemEventHandler(Watcher_Created);
				watcher.Deleted -= new FileSystemEventHandler(Watcher_Deleted);
				watcher.Renamed -= new RenamedEventHandler(Watcher_Renamed);
				watcher.Changed -= new FileSystemEventHandler(Watcher_OnChanged);
				watcher.Dispose();
				watcher = null;
			}
		}
		/// <summary>
		/// wird beim schließen einer Form aufgerufen, wobei man noch Zugriff auf das Fenster hat
		/// </summary>
		public void SetClosing()
		{
			try
			{
				// Sortierung, welche gewählt ist auch speichern
                if (theListView.theHeaderBar != null)
                {
                    if (theListView.theHeaderBar.buttons.Count > 2)
                    {
                        Config.DialogDefParWidth = Convert.ToInt32(theListView.theHeaderBar.buttons[2].Width * Config.ScaleDPI);
                    }
                }
                Config.DialogDefSortby = (int)fSortBy;
			}
			catch
			{
			}
		}
		/// <summary>
		/// wird immer wenn eine Form angeschaltet bzw ausgeschaltet wird
		/// </summary>
		/// <param name="active"></param>
		public void SetActiveDeactivate(bool active)
		{
			bActiv = active;
			if (active)
			{
				if (!bactivated)
				{
					if (fActChange != null)
						fActChange(this, new EventArgs());
				}
				bactivated = true;
				try
				{
					if (bCreate)
						if (theListView != null)
							if (theListView.theItemArea != null)
								theListView.theItemArea.Active = true;
					StopSystemWatcher = false;
				}
				catch (Exception ex)
				{
					string str = Config.GetMemoryException(ex);
					VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dir. OnActive: " + str);
				}
			}
			else
			{
				bactivated = false;
				try
				{
					VisibleOnOffControls(false);
					if (bCreate)
					{
						if (theListView != null)
						{
							if (theListView.theItemArea != null)
							{
								theListView.theItemArea.Active = false;
								theListView.RemoveExtraControls();
							}
						}
					}
					if (bactivated)
					{
						bactivated = false;
					}
				}
				catch (Exception ex)
				{
					string str = Config.GetMemoryException(ex);
					VELRETOREventClass.EventSetMsgFromCSharpFire(12, 9, 902, "Dir. OnDeactive: " + str);
				}
			}
		}
		/// <summary>
		/// Shows the pane when the list reports activation while the pane is not activated.
		/// </summary>
		private void theListView_WindowActivated(object sender, EventArgs e)
		{
			if (!bactivated)
				if (sender != null)
					Show();
		}
		private void theListView_GotFocus(object sender, EventArgs e)
		{
		}
		private EventHandler fMouseDrag;
		public event EventHandler EventMouseDrag
		{
			add
			{
				fMouseDrag += value;
			}
			remove
			{
				fMouseDrag -= value;
			}
		}

		private EventHandler fItemDClick;
		public event EventHandler EventItemDoubleClick
		{
			add
			{
				fItemDClick += value;
			}
			remove
			{
				fItemDClick -= value;
			}
		}

		#region Instanz Methoden
		protected virtual void theListView_EventMouseDrag(object sender, EventArgs e)
		{
			if (fMouseDrag != null)
				fMouseDrag(this, new EventArgs());
		}

		private readonly string strRecycle = "Recycled";
		private readonly string strRecycleInfoFile = "$infoNC.brc";
		private string strTempFile = "";
		private string strPrevDir = "";
		/// <summary>
		/// Display name of a row: a folder row "[Docs]" gives "Docs"; a file row joins Text and the
		/// extension column. Rows with fewer than three columns give "".
		/// </summary>
		public string Trim(MultiListViewItem item)
		{
			if (item == null || item.SubItems.Count < 3)
				return "";

			if (item.SubItems[2] == dirstring)
				return item.Text.Substring(1, item.Text.Length - 2);
			return item.Text + item.SubItems[1];
		}
		/// <summary>
		/// Ignored in the bin view. "[..]" goes to the parent and remembers the child's name in
		/// strPrevDir; any other row opens the folder it names. The path is opened only if it is
		/// not an existing file.
		/// </summary>
		public void theListView_ItemActivate(MultiListViewItem item)
		{
			if (fFolder.Length == TextRecycle.Length && fFolder == TextRecycle)
				return;
			if (item != null)
			{
				bool bSysGo = false;
				string saveFolder = fFolder;
				strPrevDir = "";
				if (item.Text.Length == folderstr.Length && item.Text == folderstr)	//[..]
				{
					if (new DirectoryInfo(fFolder).Parent != null)
					{
						saveFolder = new DirectoryInfo(fFolder).Parent.FullName;
						// With system folders hidden, going up into ConfigParent or out of
						// ProgramPrimaryName jumps to the root "\\" instead.
						if (!Config.ShowActSysDrive)
						{
							if (saveFolder.LastIndexOf("\\") != saveFolder.Length - 1)
								saveFolder += "\\";
							if (saveFolder.Length == AlnoTo.Common.Path.ConfigParent.Length
                                && saveFolder.ToLower() == AlnoTo.Common.Path.ConfigParent.ToLower())
								bSysGo = true;
							if (!bSysGo)
								if (fFolder.Length == AlnoTo.Common.Path.ProgramPrimaryName.Length 
                                    && fFolder.ToLower() == AlnoTo.Common.Path.ProgramPrimaryName.ToLower())
									bSysGo = true;
						}
					}
					else
					{
						saveFolder = "\\";
					}

					// Derives the folder just left. Example: fFolder "\\Storage\\Docs\\" and
					// parent "\\Storage\\" leave "Docs\\", and removing backslashes gives "Docs".
					int index = fFolder.IndexOf(saveFolder);
					if (index != -1)
					{
						index += saveFolder.Length;
						this.strPrevDir = fFolder.Substring(index, fFolder.Length - index);
						// When the parent covers the whole of fFolder, the folder path itself,
						// without backslashes, is used.
						if (index == fFolder.Length)
							this.strPrevDir = fFolder;
						this.strPrevDir = this.strPrevDir.Replace("\\", "");
					}
				}
				else
				{
					string strtrim;
					if (item.Text == folderstr)
						strtrim = "";
					else
						strtrim = Trim(item);
					// At the root, names containing ':' are drive paths and replace the folder
					// instead of being appended to it.
					if (fFolder.Length == TextBackslash.Length
						&& fFolder == TextBackslash)
					{
						if (strtrim.IndexOf(":") != -1)
							saveFolder = strtrim;
						else
							saveFolder += strtrim;
					}
					else
					{
						saveFolder = saveFolder + "\\" + strtrim;
					}
					saveFolder = new DirectoryInfo(saveFolder).FullName;
				}
				if (bSysGo)
					saveFolder = "\\";
				if (saveFolder.LastIndexOf("\\") != saveFolder.Length - 1)
					saveFolder += "\\";

				FileInfo finfo = new FileInfo(saveFolder);
				if (!finfo.Exists)
					RefreshListView(saveFolder);
			}
		}
		/// <summary>
		/// Returns the storage root prefix of name, up to and including the first backslash after
		/// the storage or USB folder name, or "" when neither name occurs. Example: strDiscStorage
		/// "X" and name "\\X\\Docs\\a.txt" give "\\X\\".
		/// </summary>
		public string GetIsTextStorage(string name)
		{
			int ind = -1;
			if (strDiscStorage.Length > 0)
				ind = name.IndexOf(strDiscStorage);
			if (ind == -1)
				if (strDiscUsb.Length > 0)
					ind = name.IndexOf(strDiscUsb);
			if (ind != -1)
			{
				ind = name.IndexOf(backslash, ind);
				if (ind != -1)
					return name.Substring(0, ind + 1);
			}
			return "";
		}
		/// <summary>
		/// Reads the counter as a little-endian Int32 from the root's recycle info file; a missing
		/// or unreadable file gives 1.
		/// </summary>
		private int GetNextRecycleNameRead(string maindirname)
		{
			int temp = 1;
			try
			{
				if (File.Exists(maindirname + strRecycle + "\\" + strRecycleInfoFile))
				{
					BinaryReader br = new BinaryReader(new System.IO.FileStream(maindirname + strRecycle + "\\" + strRecycleInfoFile,
											System.IO.FileMode.Open,
											System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite),
											System.Text.Encoding.Default);
					temp = br.ReadInt32();
					br.Close();
				}
			}
			catch (Exception ex)
			{
				string str = ex.Message;
			}
			return temp;
		}
		/// <summary>
		/// A value below 1 deletes the counter file; otherwise the value is written over the start
		/// of the file. Returns false if the file operation throws.
		/// </summary>
		private bool GetNextRecycleNameWrite(string maindirname, int writeVal)
		{
			bool bret = true;
			try
			{
				if (writeVal < 1)
				{
					if (File.Exists(maindirname + strRecycle + "\\" + strRecycleInfoFile))
						File.Delete(maindirname + strRecycle + "\\" + strRecycleInfoFile);
				}
				else
				{
					BinaryWriter br = new BinaryWriter(new System.IO.FileStream(maindirname + strRecycle + "\\" + strRecycleInfoFile,
											System.IO.FileMode.OpenOrCreate,
											System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite),
											System.Text.Encoding.Default);
					br.Write(writeVal);
					br.Close();
				}
			}
			catch (Exception ex)
			{
				string str = ex.Message;
				bret = false;
			}
			return bret;
		}
		/// <summary>
		/// The name is the counter as eight upper-case hex digits (26 gives "0000001A"). It does
		/// not advance the counter; SetNextRecycleName does that.
		/// </summary>
		public string GetNextRecycleName(string maindirname)
		{
			if (listrecycled.ContainsKey(maindirname))
				return listrecycled.Values[listrecycled.Keys.IndexOf(maindirname)].ToString("X8");

			int vread = GetNextRecycleNameRead(maindirname);
			listrecycled.Add(maindirname, vread);			
			return vread.ToString("X8");
		}
		/// <summary>
		/// Writes "$I&lt;namenew&gt;.$info" into the root's bin with four lines: "$" plus namenew
		/// (the stored item's file name in the bin), the original name, the original folder with a
		/// trailing backslash, and the delete time as DateTime ticks. RefreshRecycled reads exactly
		/// this layout.
		/// </summary>
		public bool SetNextRecycleName(string maindirname, string nameorigin, string namenew, string pathorigin, long deletetime)
		{
			if (pathorigin.Length > 0)
				if (pathorigin[pathorigin.Length - 1] != '\\')
					pathorigin += backslash;
			
			StreamWriter sw = new StreamWriter(maindirname + TextRecycle + "\\$I" + namenew + ".$info", 
                false, System.Text.Encoding.UTF8, 512);
			sw.WriteLine("$" + namenew); 
			sw.WriteLine(nameorigin);
			sw.WriteLine(pathorigin);
			sw.WriteLine(deletetime);
			sw.Close();

			// The counter only advances and is saved when GetNextRecycleName has already cached
			// this root.
			if (listrecycled.ContainsKey(maindirname))
			{
				int listkey = listrecycled.Keys.IndexOf(maindirname);
				listrecycled[maindirname] = listrecycled.Values[listkey] + 1;
				GetNextRecycleNameWrite(maindirname, listrecycled[maindirname]);
			}
			return true;
		}
		/// <summary>
		/// Switches the column headers between the bin view (name, original path, size, delete
		/// date) and the normal view, saving the default extension width before widening it and
		/// restoring it afterwards.
		/// </summary>
		public void RefreshRecycledInit(bool init)
		{
			if (init)
			{
				lengthPathWidthDef = theListView.Columns.LengthWidthExt;

				theListView.Columns[0] = ResourceMain.miName;
				theListView.Columns[1] = ResourceMain.DeleteOrigPath;
				if (lengthPathWidth > 0)
					theListView.Columns.LengthWidthExt = lengthPathWidth;

				theListView.Columns[2] = ResourceMain.miSize;
				theListView.Columns[3] = ResourceMain.DeleteDate;
				theListView.theHeaderBar.ReCalculateItems();
			}
			else
			{
				theListView.Columns[0] = ResourceMain.miName;
				theListView.Columns[1] = ResourceMain.miExt;
				if (lengthPathWidthDef > 0)
					theListView.Columns.LengthWidthExt = lengthPathWidthDef;

				theListView.Columns[2] = ResourceMain.miSize;
				theListView.Columns[3] = ResourceMain.miDate;
				theListView.theHeaderBar.ReCalculateItems();
			}
		}
		/// <summary>
		/// Shows the bin of every storage and USB root, or empties them when empty is true. fFolder
		/// becomes the bare recycle name, which RecycleFolderOpen and the folder-modified handler
		/// test for.
		/// </summary>
		public void RefreshRecycled(string strRec, bool empty)
		{
			fFolder = strRec;
			if (labelPath != null)
				labelPath.Text = " " + fFolder;
		    Text = ResourceMain.miDirectory + ": " + fFolder;
			theListView.Items.Clear();
			theListView.theHeaderBar.NumberFile = 0;
			theListView.theHeaderBar.NumberFolder = 0;
			theListView.theHeaderBar.NumberOfBytesFreeAvail = 0;
			theListView.theHeaderBar.NumberOfBytesTotal = 0;
			theListView.theHeaderBar.NumberOfBytesTotalFree = 0;
			if (empty)
				IndexRecycle = Index;
			Comment = fFolder;
			DirectoryInfo dins = new DirectoryInfo(backslash);
			DirectoryInfo[] dinfos = dins.GetDirectories();
			MultiListViewItem item = null;
			string nameContOriginal;
			string nameOriginal;
			string pathOriginal;
			long deletetime = 0;
			foreach (DirectoryInfo din in dinfos)
			{
				// IndexOf == 0 means the folder name starts with the storage or USB name.
				if ((strDiscStorage.Length > 0 && din.Name.IndexOf(strDiscStorage) == 0) ||
					(strDiscUsb.Length > 0 && din.Name.IndexOf(strDiscUsb) == 0))
				{
					if (Directory.Exists(din.FullName + "\\" + strRec))
					{
						DirectoryInfo dinRecy = new DirectoryInfo(din.FullName + "\\" + strRec);
						foreach (FileInfo filnfos in dinRecy.GetFiles())
						{
							if (filnfos.Extension == ".$info")
							{
								StreamReader sr = new StreamReader(filnfos.FullName, System.Text.Encoding.UTF8, true, 512);
								string strID = sr.ReadLine();
								nameOriginal = sr.ReadLine();
								pathOriginal = sr.ReadLine();
								// The fourth line holds ticks, so new DateTime(deletetime)
								// recovers the delete time.
								deletetime = Convert.ToInt64(sr.ReadLine());
								sr.Close();
								if (empty)
								{
									// Emptying deletes the stored item named by the first line and
									// then its .$info file.
									System.IO.File.Delete(filnfos.DirectoryName + "\\" + strID);
									filnfos.Delete();
								}
								else
								{
									FileInfo finfo = new FileInfo(filnfos.DirectoryName + "\\" + strID);
									nameContOriginal = nameOriginal;
									item = new MultiListViewItem(nameContOriginal, theListView);
									item.SubItems.Add(pathOriginal);
									item.SubItems.Add(finfo.Length.ToString("N0", Config.DirNumberFormat));
									item.SubItems.Add(new DateTime(deletetime).ToString(Language.GetDateTimeFormat));
									string attrib = "";
									CreateAttrStr(finfo.Attributes, ref attrib);
									item.SubItems.Add(attrib);

									// Columns 5 and 6 hold the bin folder and the stored item's
									// name, so later operations can find the stored file.
									item.SubItems.Add(filnfos.DirectoryName + backslash);
									item.SubItems.Add(strID);
									theListView.Items.Add(item);
									theListView.theHeaderBar.NumberFile++;
								}
							}
						}
					}
				}
			}
			// Other panes learn of the emptied bin through the folder-modified event; IndexRecycle
			// keeps this pane from redisplaying it.
			if (empty)
				VELRETOREventClass.EventFolderModifiedFire(TextRecycle, true);
			theListView.theHeaderBar.Invalidate();
			theListView.theItemArea.RefreshItemControl();
		}
		/// <summary>
		/// aktualisiert die ausgewählte ListView
		/// </summary>
		public void RefreshListView()
		{
			strTempFile = "";
			strPrevDir = "";
			StartFillListView();
		}
		/// <summary>
		/// Only updates the attribute column (index 4) from the file system; rows with fewer than
		/// five columns and errors are ignored.
		/// </summary>
		private void RefreshListViewItem(MultiListViewItem mItem)
		{
			int index = theListView.Items.IndexOf(mItem);
			if (index != -1)
			{
				if (mItem.SubItems.Count >= 5)
				{
					try
					{
						FileInfo finfo = new FileInfo(Folder + Trim(mItem));
						string attrib = "";
						CreateAttrStr(finfo.Attributes, ref attrib);
						mItem.SubItems[4] = attrib;
						theListView.Items[index].SubItems[4] = attrib;
						theListView.theItemArea.InvalidateItem(mItem);
					}
					catch
					{
					}
				}
			}
		}
		/// <summary>
		/// aktualisiert die ausgewählte ListView
		/// </summary>
		public void RefreshListViewGoFolder(string tempfolder)
		{
			if (tempfolder == "")
			{
				RefreshListView();
				return;
			}
			DirectoryInfo dif = new DirectoryInfo(tempfolder);			
			if (dif.Exists)
			{
				strPrevDir = dif.Name;
				strPrevDir = strPrevDir.Replace("\\", "");
				if (dif.Parent != null)
					tempfolder = dif.Parent.FullName;
				else
					tempfolder = "\\";
				
				if (tempfolder.LastIndexOf("\\") != tempfolder.Length - 1)
					tempfolder += "\\";
			}
			RefreshListView(tempfolder);
		}
		/// <summary>
		/// aktualisiert die ausgewählte ListView
		/// </summary>
		public void RefreshListView(string tempfolder)
		{
			strTempFile = "";
			if (tempfolder == "")
			{
				strPrevDir = "";
				StartFillListView();
				return;
			}
			FileInfo f = new FileInfo(tempfolder);
			if (f.Exists)
			{
				tempfolder = f.DirectoryName;
				strTempFile = f.Name;
			}
			DirectoryInfo d = new DirectoryInfo(tempfolder);
			if (d.Exists)
			{
			    if (tempfolder.Length > 0)
				    if (tempfolder[tempfolder.Length - 1] != '\\')
					    tempfolder += "\\";
				fFolder = tempfolder;
				if (labelPath != null)
					labelPath.Text = " " + fFolder;
				Text = ResourceMain.miDirectory + ": " + fFolder;
				Comment = fFolder;
				StartFillListView();
			}
			else
			{
				StartFillListView();
			}
		}
		public void ResetMouseDownStatus()
		{
			if (theListView != null)
				if (theListView.theItemArea != null)
					theListView.theItemArea.ResetMouseDown();
		}

		/// <summary>
		/// Looks forward from the focused row for the first unselected row, then backward if none
		/// is found, and returns its full path, or "" for "[..]".
		/// </summary>
		public string FindNextFocusedName()
		{
			int index = theListView.Items.IndexOf(TheListView.FocusedItem);
			int i = 0;
			for (i = index; i < TheListView.Items.Count; i++)
				if (!TheListView.Items[i].Selected)
					break;
			if (i > TheListView.Items.Count - 1)
			{
				for (i = index; i >= 0; i--)
					if (!TheListView.Items[i].Selected)
						break;
			}
			if (i < 0)
				i = 0;

			string folder = "";
			if (theListView.Items[i] == null || theListView.Items[i].Text == folderstr)
				folder = "";
			else
				folder = Folder + Trim(theListView.Items[i]);
			return folder;
		}
		/// <summary>
		/// Appends one character per flag in the order a, s, h, r, using '-' for a missing flag:
		/// Archive|ReadOnly gives "a--r". It appends, so callers start from "".
		/// </summary>
		public void CreateAttrStr(FileAttributes fi, ref string str)
		{
			CreateAttrStrSub(fi, ref str, 'a', FileAttributes.Archive);
			CreateAttrStrSub(fi, ref str, 's', FileAttributes.System);
			CreateAttrStrSub(fi, ref str, 'h', FileAttributes.Hidden);
			CreateAttrStrSub(fi, ref str, 'r', FileAttributes.ReadOnly);
		}
		private void CreateAttrStrSub(FileAttributes fi, ref string str, char ch, FileAttributes fa)
		{
			if ((fi & fa) == fa)
				str += ch.ToString();
			else
				str += "-";
		}

        #endregion

		#region Event Methoden
		/// <summary>
		/// Forwards the list's header button clicks, passing this pane as the window.
		/// </summary>
		public event ButtonClickEvent ButtonClickEventValue
		{
			add
			{
				_r += value;
			}
			remove
			{
				_r -= value;
			}
		}
		private ButtonClickEvent _r;
		public delegate void ButtonClickEvent(object sender, Control wnd);
		private void ButtonClickFire(object sender, EventArgs e)
		{
			if (_r != null)
				_r(sender, this);
		}

		#endregion

		#region eigene Methoden

		private TelmeDor.SortByClass.SortBy fSortBy;
		System.Drawing.Point mousePoint = new Point();

		#endregion

		#region GUI Designer/Events/Attribute

		/// <summary>
		/// SetSecurity with the current static level rebuilds the shared mask, so a new pane uses
		/// the level already set by others.
		/// </summary>
		public DirectoryWnd()
		{
			InitializeComponent();
			SetSecurity(DirectoryWnd.security);
			// The readonly recycle name may still be changed here; on non-CE platforms it becomes
			// "RECYCLER".
			if (!Config.GetPlatformCE)
				strRecycle = "RECYCLER";
			
			RefreshItemControl = new RefreshItemControlDelegate(PerformRefreshItemControl);

			labelPath.Font = new Font(Config.FontNameForm, 10.0f, FontStyle.Regular);
			labelPath.Bounds = new Rectangle(0, 0, ClientSize.Width, 20);
			labelPath.Dock = DockStyle.Top;
			labelPath.TextAlign = VELRETORLabel.tTextAlign.MiddleLeft;
			labelPath.AutoEllipsis = VELRETORLabel.EllipsisFormat.Start;
			labelPath.Text = " " + fFolder;
			labelPath.DoubleClick += new EventHandler(labelPath_DoubleClick);
			labelPath.Visible = bShowLabelPath;

			labelSplit.Bounds = new Rectangle(0, 0, 5, ClientSize.Height);
			labelSplit.Dock = DockStyle.Left;
			labelSplit.BorderStyle = BorderStyle.FixedSingle;
			labelSplit.Visible = bShowSplit;
			theListView.Dock = DockStyle.Fill;
			Controls.Add(theListView);
			Controls.Add(labelSplit);
			// The path label is added last, so docking gives it the full top strip before the
			// split bar takes the left edge and the list fills the rest.
			Controls.Add(labelPath);


			theListView.ItemActivate += new MultiListView.tItemActivate(theListView_ItemActivate);
			theListView.GotFocus += new EventHandler(theListView_GotFocus);
			theListView.ItemSelected += new EventHandler(theListView_GotFocus);
			theListView.WindowActivated += new EventHandler(theListView_WindowActivated);
			theListView.EventMouseDrag += new EventHandler(theListView_EventMouseDrag);
			theListView.KeyDown += new KeyEventHandler(theListView_KeyDown);
			theListView.Click += new EventHandler(theListView_Click);
			theListView.theItemArea.PointerDown += new EventHandler<PointerEventArgs>(theItemArea_PointerDown);
			theListView.theItemArea.MouseDown += new MouseEventHandler(theItemArea_MouseDown);
			theListView.theItemArea.MouseMove += new MouseEventHandler(theItemArea_MouseMove);
			theListView.theItemArea.MouseUp += new MouseEventHandler(theItemArea_MouseUp);
			theListView.ItemDoubleClick += new MultiListView.tItemActivate(theListView_ItemDoubleClick);

			theListView.Columns.Add(ResourceMain.miName);
			theListView.Columns.Add(ResourceMain.miExt);
			theListView.Columns.Add(ResourceMain.miSize);
			theListView.Columns.Add(ResourceMain.miDate);
			theListView.Columns.Add(ResourceMain.miAttr);
			theListView.theHeaderBar.buttons[0].TextUpDown = NCTColumnHeader.tTextUpDown.Right;

			// Starts at the full path of the root, with a trailing backslash.
			fFolder = "\\";
			DirectoryInfo dinfo = new DirectoryInfo(fFolder);
    		fFolder = dinfo.FullName;
		    if (fFolder.Length > 0)
			    if (fFolder[fFolder.Length - 1] != '\\')
				    fFolder += "\\";
		    if (labelPath != null)
    			labelPath.Text = " " + fFolder;
			strTempFile = "";

			try
			{
				// The registry is read only once per process, by the first pane; a missing key or
				// value throws and leaves the names empty.
				if (!bReadDiscName)
				{
					bReadDiscName = true;
					if (Config.GetPlatformCE)
					{
	                    using (RegistryKey theKey = Registry.LocalMachine.OpenSubKey(@"\System\StorageManager\Profiles\HDProfile"))
	                    {
	                        strDiscStorage = theKey.GetValue("Folder").ToString();
	                    }
	                    using (RegistryKey theKey = Registry.LocalMachine.OpenSubKey(@"\System\StorageManager\Profiles\USBHDProfile"))
	                    {
	    					strDiscUsb = theKey.GetValue("Folder").ToString();
	                    }
					}
				}
			}
			catch
			{
			}

			theListView.ButtonClickEventValue += new MultiListView.ButtonClickEvent(theListView_ButtonClickEventValue);

			// Static events keep this pane referenced until SetClosed removes these handlers.
			VELRETOREventClass.EventFileModified += new VELRETOREventClass.EventFileModifiedDelegate(NCTEventClass_EventFileModified);
			VELRETOREventClass.EventFolderModified += new VELRETOREventClass.EventFolderModifiedDelegate(NCTEventClass_EventFolderModified);
			
			SetMyFormStyle();

			VELRETOREventClass.EventFileChangedStop += new EventHandler(NCTEventClass_EventFileChangedStop);
			try
			{
				if (watcher != null)
				{
					if (Directory.Exists(fFolder))
					{
						watcher.Path = fFolder;
					}
					else
					{
						watcher.Path = "";
					}
				}
			}
			catch
			{
			}
			// Watches only the shown folder for file and folder names and write times.
			watcher.IncludeSubdirectories = false;
			watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
			watcher.Filter = "*.*";
			watcher.SynchronizingObject = this;	// its events refresh the list on the window's thread, not beside it
			watcher.Deleted += new FileSystemEventHandler(Watcher_Deleted);
			watcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
			watcher.Created += new FileSystemEventHandler(Watcher_Created);
			watcher.Changed += new FileSystemEventHandler(Watcher_OnChanged);
			watcher.EnableRaisingEvents = true;
			
		}
		/// <summary>
		/// Applies the display colors to the list and gives the list a name once, by pane index.
		/// </summary>
		public void SetMyFormStyle()
		{
			SuspendLayout();
			theListView.SetColors(Display.ColorSelectedText,
				Display.ColorSelectedBack, Display.ColorInactiveBack,
				Display.ColorEditText, Display.ColorEditBack, Display.ColorError,
				Display.ColorHeaderBack, Display.ColorHeaderText, Display.ColorHeaderBorder);
			labelPath.BackColor = BackColor;
			labelPath.ForeColor = ForeColor;
			if (theListView != null)
				if(theListView.Name == "")
				{
					if (Index == 1)
						theListView.Name = "theListViewRight";
					else
						theListView.Name = "theListViewLeft";
				}
			ResumeLayout();
		}
		/// <summary>
		/// Puts an editable path box over the label, with an "Ok" button two label-heights wide at
		/// its right end. Both are created on first use and reused after that.
		/// </summary>
		private void labelPath_DoubleClick(object sender, EventArgs e)
		{
			if (EnabledSetFolderPath)
			{
				if (textboxRoot == null)
				{
                    textboxRoot = new TelmeDor.NumericTextBox();
					textboxRoot.Name = "textboxRoot";
					textboxRoot.Bounds = labelPath.Bounds;
					textboxRoot.Width -= labelPath.Height * 2;
					textboxRoot.KeyDown += new KeyEventHandler(TextboxRoot_KeyDown);
					textboxRoot.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                    textboxRoot.AllEnabled = true;
					Controls.Add(textboxRoot);
					btnRootOk = new Btn();
					btnRootOk.Bounds = new Rectangle(labelPath.Left + labelPath.Width - labelPath.Height * 2, labelPath.Top,
									labelPath.Height * 2, labelPath.Height);
					btnRootOk.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
					btnRootOk.Text = "Ok";
					btnRootOk.Click += new EventHandler(BtnRootOk_Click);
					Controls.Add(btnRootOk);
				}
				textboxRoot.Text = fFolder;
				textboxRoot.Visible = true;
				btnRootOk.Visible = true;
				textboxRoot.BringToFront();
				btnRootOk.BringToFront();
				textboxRoot.SelectAll();
				textboxRoot.Focus();
			}
		}
		private void TextboxRoot_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				BtnRootOk_Click(null, null);
		}
		/// <summary>
		/// Hides the editor first. An existing folder without a trailing backslash gets one, so
		/// FileInfo.Directory is that folder itself ("\\Storage" gives "\\Storage\\", directory
		/// "\\Storage"). An existing file opens its folder with the file focused; a missing folder
		/// leaves the pane unchanged; errors are ignored.
		/// </summary>
		private void BtnRootOk_Click(object sender, EventArgs e)
		{
			try
			{
				string strPath = textboxRoot.Text;
				textboxRoot.Visible = false;
				btnRootOk.Visible = false;
				if (strPath.Length == 0)
					return;
				if (Directory.Exists(strPath) && !strPath.EndsWith("\\"))
					strPath += "\\";
				FileInfo finfo = new FileInfo(strPath);
				if (finfo.Directory.Exists)
				{
					fFolder = finfo.Directory.FullName + "\\";
					if (finfo.Exists)
					{
						RefreshListViewGoFolder(strPath);
					}
					else
					{
						if (labelPath != null)
							labelPath.Text = " " + fFolder;
						RefreshListView();
					}
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Shows or hides the path box and its button.
		/// </summary>
		public void VisibleOnOffControls(bool bvis)
		{
			try
			{
				if (btnRootOk != null)
					btnRootOk.Visible = bvis;
				if (textboxRoot != null)
					textboxRoot.Visible = bvis;
			}
			catch
			{
			}
		}

		/// <summary>
		/// A null sender resumes the watcher after an 80 ms pause and a message pump; any other
		/// sender pauses it. bStopSW is not changed.
		/// </summary>
		void NCTEventClass_EventFileChangedStop(object sender, EventArgs e)
		{
			bool brun = (sender == null);
			if (brun)
			{
				Thread.Sleep(80);
				Application.DoEvents();
			}
			if (watcher != null)
				watcher.EnableRaisingEvents = brun;
		}
		/// <summary>
		/// The parent path is the full path minus the name, lower-cased: "\\Storage\\Docs\\a.txt"
		/// gives "\\storage\\docs\\". Events in the folder being written by a copy or delete are
		/// skipped, and only visible panes reread.
		/// </summary>
		private void Watcher_Created(object sender, FileSystemEventArgs e)
		{
			if (StopSystemWatcher) return;
			
			bool brun = false;
			if (strSavePathDest != null)
				brun = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
			if (!brun)
				if (Opened)
					RefreshListView();
		}
		/// <summary>
		/// e.Name is the new name here; the same parent test decides.
		/// </summary>
		private void Watcher_Renamed(object sender, RenamedEventArgs e)
		{
			if (StopSystemWatcher) return;

			bool brun = false;
			if (strSavePathDest != null)
				brun = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
			if (!brun)
				if (Opened)
					RefreshListView();
		}
		/// <summary>
		/// Same test as for created entries.
		/// </summary>
		private void Watcher_Deleted(object sender, FileSystemEventArgs e)
		{
			if (StopSystemWatcher) return;

			bool brun = false;
			if (strSavePathDest != null)
				brun = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
			if (!brun)
				if (Opened)
					RefreshListView();
		}
		/// <summary>
		/// Changed events do not trigger a reread here.
		/// </summary>
		private void Watcher_OnChanged(object source, FileSystemEventArgs e)
		{
			if (StopSystemWatcher) return;

			bool brun = false;
			if (strSavePathDest != null)
				brun = (strSavePathDest == e.FullPath.Remove(e.FullPath.Length - e.Name.Length, e.Name.Length).ToLower());
		}

        //Hack u.a. für die Auswertung von Pfadänderungen in diesem Kontext
		private void NCTEventClass_EventFolderModified(string foldername, bool existedFront)
		{
			try
			{
				if (foldername == null)
				{
                    if (Opened)
                    {
						try
						{
							if (existedFront)
                            {
                                if (listrecycled != null && listrecycled.Count > 0)
                                {
                                    if (strDiscUsb.Length > 0)
                                    {
                                        for (int i = listrecycled.Count - 1; i > -1; i--)
                                        {
                                            // IndexOf == 1 matches keys with one leading character
                                            // (such as a backslash) before the USB folder name.
                                            if (listrecycled.Keys[i].IndexOf(strDiscUsb) == 1)
                                                listrecycled.RemoveAt(i);
                                        }
                                    }
                                }
							}
                        }
						catch
						{
						}
						if (Folder == backslash)
							RefreshListView("\\");
						else
						{
							DirectoryInfo dif = new DirectoryInfo(Folder);
							if (!dif.Exists)
								RefreshListView("\\");
						}
                    }
					return;
				}
				if (foldername == "")
					return;

				// A notice for the bin redisplays it here, unless this pane emptied it.
				if (foldername.Length == TextRecycle.Length && foldername == TextRecycle && foldername.Length == Folder.Length && foldername == Folder)
				{
					if (IndexRecycle != Index)
						RefreshRecycled(TextRecycle, false);
					return;
				}

				DirectoryInfo d = new DirectoryInfo(foldername);
				bool brun = d.Exists;
				string parent = "\\";
				if (d.Parent != null)
					parent = d.Parent.FullName;
				if (parent.LastIndexOf("\\") != parent.Length - 1)
					parent += "\\";
				if (parent == Folder)
		        {
					if (IsCopy && EnabledCopyFinishRefresh)
						return;

					if (existedFront)
					{
						if (brun)
						{	//change folder
							// The folder existed and still exists, so it changed: reread and keep
							// the focused entry.
							RefreshListViewGoFolder(FocusedFile);
						}
						else
						{	//delete folder
							// A deleted child is removed from its "[name]" row, and focus moves to
							// the next row or, for the last row, the previous one.
							string strnext = d.Name;
							for (int i = 0; i < theListView.Items.Count; i++)
							{
								if (theListView.Items[i].Text == "[" + strnext + "]")
								{
									if (theListView.Items[i].Focused)
									{
										if ((i + 1) < theListView.Items.Count)
											theListView.Items[i+1].Focused = true;
										else if (i > 0)
											theListView.Items[i-1].Focused = true;
									}

									theListView.Items.RemoveAt(i);
									theListView.theItemArea.RefreshItemControl();
									break;
								}
							}
						}
					}
					else
					{	//Create folder
						if (brun)
							RefreshListViewGoFolder(FocusedFile);
					}
					return;
				}
				if (existedFront)
				{	//löschen des Verzeichnisses aller anderen Winfows
					// Returns to the root when the deleted folder is the shown folder or an
					// ancestor of it. The boundary check keeps "\\A\\B" from matching the folder
					// "\\A\\Bc\\".
					if (!brun && Folder.IndexOf(foldername) == 0 && (foldername.EndsWith(backslash) || Folder[foldername.Length] == '\\'))
						RefreshListView("\\");
				}
				// For a new folder deeper under the shown folder, walks up to the direct child of
				// the shown folder and rereads only if that "[child]" row is missing. Example:
				// shown "\\A\\", created "\\A\\B\\C" and no "[B]" row, so reread.
				if (!existedFront & brun)
				{	//Erstellen Änderung für die anderen Windows
					bool bfound = false;
					if (foldername.IndexOf(Folder) == 0)
					{
						string strnext = "";
						while (d.Parent != null)
						{
							strnext = d.Name;
							if (d.Parent != null)
							{
								parent = d.Parent.FullName;
								d = d.Parent;
							}
							if (parent.LastIndexOf("\\") != parent.Length - 1)
								parent += "\\";
							if (parent.Length < Folder.Length)
								break;
							if (parent == Folder)
							{
								bfound = true;
								for (int i = 0; i < theListView.Items.Count; i++)
								{
									if ("[" + strnext + "]" == theListView.Items[i].Text)
									{
										bfound = false;
										break;
									}
								}
								break;
							}
						}
					}
					if (bfound)
						RefreshListViewGoFolder(FocusedFile);
				}
			}
			catch (Exception ex)
			{
				string str = Config.GetMemoryException(ex);
				VELRETOREventClass.EventSetMsgFromCSharpFire(0, 9, 902, str);
				VELRETORMessageBox.Show(this, str);
			}
		}

        //Setzen des Zeigers, aktualisieren der Anzeige
        //und Überprüfung vorhandener Dateipfade
		private void NCTEventClass_EventFileModified(string filename, bool existedFront)
		{
			FileInfo f = new FileInfo(filename);
			string parent = f.DirectoryName;
			if (parent.LastIndexOf("\\") != parent.Length - 1)
				parent += "\\";
			if (parent == Folder)
			{
				if (IsCopy && EnabledCopyFinishRefresh)
					return;

				if (f.Exists)
				{
					if (existedFront)
					{	//row change
						string name = "";
						int i = -1;
						for (i = 0; i < theListView.Items.Count; i++)
						{
							name = theListView.Items[i].Text;
							if (theListView.Items[i].SubItems.Count > 1)
								name += theListView.Items[i].SubItems[1];
							if (f.Name == name)
							{
								for (int t = 0; t < 4; t++)
								{
									if (t + 1 > theListView.Items[i].SubItems.Count)
										theListView.Items[i].SubItems.Add("");
								}
								theListView.Items[i].SubItems[2] = f.Length.ToString("N0", Config.DirNumberFormat);
								theListView.Items[i].SubItems[3] = f.LastWriteTime.ToString(Language.GetDateTimeFormat);
								string attrib = "";
								CreateAttrStr(f.Attributes, ref attrib);
								theListView.Items[i].SubItems[4] = attrib;
								// Invoke runs the repaint on the control's thread.
								this.Invoke(new InvalidateItemDelegate(PerformInvalidateItem), theListView.Items[i]);
								break;
							}
						}
						if (i == theListView.Items.Count)
							RefreshListViewGoFolder(FocusedFile);
					}
					else
					{		//add row of a file
						RefreshListViewGoFolder(FocusedFile);
					}
				}
				else
				{	//delete row
					if (existedFront)
					{
						RefreshListViewGoFolder(FocusedFile);
					}
				}
				return;
			}
			return;
		}
		private delegate void InvalidateItemDelegate(MultiListViewItem item);
		/// <summary>
		/// Skips the repaint once the control is disposed.
		/// </summary>
		private void PerformInvalidateItem(MultiListViewItem item)
		{
			if (!DisposedForm)
				theListView.theItemArea.InvalidateItem(item);
		}

		/// <summary>
		/// Raises the control's own DoubleClick first, then EventItemDoubleClick through the
		/// virtual ItemDoubleClick, which subclasses may override.
		/// </summary>
		private void theListView_ItemDoubleClick(MultiListViewItem item)
		{
            //übernahme an den under laufenden Eventhandler
            OnDoubleClick(null);
			ItemDoubleClick(item);
		}
		public virtual void ItemDoubleClick(MultiListViewItem item)
		{
			if (fItemDClick != null)
				fItemDClick(this, new EventArgs());
		}
		private void theListView_ButtonClickEventValue(object sender, EventArgs e)
		{
			ButtonClickFire(sender, e);
		}
		private void theListView_Click(object sender, EventArgs e)
		{
            OnClick(e);
		}
		private void DirectoryWnd_Activated(object sender, EventArgs e)
		{
		}
		private void theListView_KeyDown(object sender, KeyEventArgs e)
		{
		}
		/// <summary>
		/// Last press point in the parent's coordinates: the control offset is added, plus the
		/// split bar width when it is visible. Example: a press stored as (10,45) with Left 100,
		/// Top 0 and a 5-pixel split gives (115,45).
		/// </summary>
		public System.Drawing.Point GetmousePoint
		{
			get
			{
				if (Config.Debug.DebugTest)
					Config.Debug.Write("GetmousePoint " + mousePoint + " " + Left + " " + Top + " " + labelPath.Height);
				int sWidth = 0;
				if (labelSplit != null && labelSplit.Visible)
					sWidth = labelSplit.Width;
				return new Point(mousePoint.X + Left + sWidth, mousePoint.Y + Top);
			}
		}
		/// <summary>
		/// Skipped while the item area reports a touch move, so scrolling is not forwarded as mouse
		/// movement.
		/// </summary>
		void theItemArea_MouseUp(object sender, MouseEventArgs e)
		{
			if (theListView != null && theListView.theItemArea != null)
				if (theListView.theItemArea.GetTouchMoved)
					return;
			OnMouseUp(e);
		}
		void theItemArea_MouseMove(object sender, MouseEventArgs e)
		{
			if (theListView != null && theListView.theItemArea != null)
				if (theListView.theItemArea.GetTouchMoved)
					return;
			OnMouseMove(e);
		}
		/// <summary>
		/// Activates the pane and hides the path editor. The stored point adds the header height
		/// and the visible path label height: a press at (10,5) under a 20-pixel header and a
		/// 20-pixel label is stored as (10,45).
		/// </summary>
		void theItemArea_MouseDown(object sender, MouseEventArgs e)
		{
			if (!bActiv)
				SetActiveDeactivate(true);
			VisibleOnOffControls(false);

			if (theListView != null && theListView.theItemArea != null)
				if (theListView.theItemArea.GetTouchMoved)
					return;

			int height = 0;
			if (theListView != null)
				if (theListView.theHeaderBar != null)
					height += theListView.theHeaderBar.Height;
			if (labelPath != null)
				if(labelPath.Visible)
					height += labelPath.Height;
			mousePoint = new Point(e.X, e.Y + height);
			if (Config.Debug.DebugTest)
				Config.Debug.Write("theItemArea_MouseDown " + e.Location + " " + mousePoint);

			OnMouseDown(e);
		}
		/// <summary>
		/// Stores the point with PointToClient, which treats e.Location as screen coordinates; no
		/// header offset is added and OnMouseDown is not raised.
		/// </summary>
		void theItemArea_TouchDown(object sender, TouchEventArgs e)
		{
			if (!bActiv)
				SetActiveDeactivate(true);
			VisibleOnOffControls(false);

			if (theListView != null && theListView.theItemArea != null)
				if (theListView.theItemArea.GetTouchMoved)
					return;

			mousePoint = PointToClient(e.Location);
			if (Config.Debug.DebugTest)
				Config.Debug.Write("theItemArea_TouchDown " + e.Location + " " + mousePoint);
		}
		/// <summary>
		/// Same as the touch handler: activates the pane, hides the editor and stores the client
		/// point without raising OnMouseDown.
		/// </summary>
		void theItemArea_PointerDown(object sender, PointerEventArgs e)
		{
			if (!bActiv)
				SetActiveDeactivate(true);
			VisibleOnOffControls(false);

			if (theListView != null && theListView.theItemArea != null)
				if (theListView.theItemArea.GetTouchMoved)
					return;

			mousePoint = PointToClient(e.Location);
			if (Config.Debug.DebugTest)
				Config.Debug.Write("theItemArea_PointerDown " + e.Location + " " + mousePoint);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Default size 638 by 455 at the origin; the child controls are built in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DirectoryWnd
			// 
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "DirectoryWnd";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
