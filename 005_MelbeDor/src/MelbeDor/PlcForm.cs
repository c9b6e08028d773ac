/*
 * Edits, loads and starts a ladder-diagram PLC program, and keeps the form's caption, status bar,
 * symbol table and registry settings in step with it. The constructors run PlcFormInit and then
 * attach handlers to the active ladder and to the form's first-activation and hide events. A file
 * name given to the constructor is loaded on the first paint rather than at construction.
 * Keystrokes reach the editing commands through DiagramKeys, which refuses edit shortcuts while
 * editing is disabled. The PlcFileName setter splits a path into the directory and name fields
 * that loading, the caption and the registry use. On close the form may ask to save, and then
 * writes the scale and recent-file list to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using TelmeDor;
using CalraDor;
using RaldeRex;
using AlnoTo;
using MelbeDor;
using MelbeDor.Undo;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace MelbeDor
{
    /// <summary>
    /// PlcForm is the main form
    /// </summary>
	/// 
	public partial class PlcForm : TouchForm
    {

        #region -----------    Properties   -----------
        
        /// <summary>
        /// Stops edit interactions with runtime plc so that the edit mode doesn't crash
        /// </summary>
        private EnableCallBack enablecallback;
		private bool bMouseDown;
        #endregion

		#region Custom cursor loadig from binariy
		/// <summary>
		/// Indices into the custom cursor table: Init_Cursors loads the resource named "cur" + i
		/// into slot i. NumbOfCursors bounds that loading loop.
		/// </summary>
		public const byte Opened_cur = 0;
		public const byte Closed_cur = 1;
		public const byte Out_cur = 2;
		public const byte OutNot_cur = 3;
		public const byte Left_cur = 4;
		public const byte Down_cur = 5;
		public const byte Right_cur = 6;
		public const byte NormalL_cur = 7;
		public const byte LForm_cur = 8;
		public const byte Vertical_cur = 9;
		public const byte SimpleLine_cur = 10;
		public const byte Instruction_cur = 11;
		public const byte Up_cur = 12;
		public const byte NumbOfCursors = 13;

        /// <summary>
        /// Recent-file list; OnClosed writes at most its first ten entries to the registry as File1
        /// to File10.
        /// </summary>
        private List<string> strFileArray;
        private string PLCAutoLoadName;
        private bool bLeftSideNr;
        public bool AutoStartAfterOpen;
        private const string PcFileNameConfig = "PlcFileName.Config";
        /// <summary>
        /// True from handle creation until handle destruction, as kept by OnHandleCreated and
        /// OnHandleDestroyed.
        /// </summary>
        private bool bCreate;
        private bool bFirstRun;
        private bool ReCompile;
        private SelectionControl.EventYellowFocusedChangedDelegate yellowDelegate;
        private PlcProgram fPlcProgram;

		/// <summary>
		/// Makes the selection-mode icon the active tool group in panel1.
		/// </summary>
		public void SetEditMode()
		{
			panel1.SelectGroupIcon(selectionModeIcon1);
		}


		#region Import/Export Symbols for scope
		/// <summary>
		/// Both scope-symbol menu handlers forward to the program object held in fPlcProgram.
		/// </summary>
		private void importScopeSymbols_Click(object sender, EventArgs e)
		{
			fPlcProgram.importScopeSymbols_Click();
		}

		private void exportScopeSymbols_Click(object sender, EventArgs e)
		{
			fPlcProgram.exportScopeSymbols_Click();
		}
		#endregion

		/// <summary>
		/// Custom cursors are loaded only in the PC version; otherwise the cursor table is left as
		/// it is, and SetCursor may find it empty.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			if (PCVersion)
			{
				Init_Cursors();
			}
		}

		public void Init_Cursors()
		{
			try
			{
				// Derives the executable's directory by cutting the module path at its last
				// backslash, so "\Program\Editor.exe" becomes "\Program".
				string path = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
				int index = path.LastIndexOf("\\");
				path = path.Remove(index, path.Length - index);

				for (int i = 0; i < NumbOfCursors; i++)
				{
					// Each cursor resource is written to a file first because the load call reads
					// a cursor from a file path; the file is deleted once its handle is stored.
					using (BinaryWriter binWriter = new BinaryWriter(File.Create(path + "\\cur" + i + ".cur")))
					{
						// Write the cursor resource to the file.
						object cursorData = ToolbarImages.ResourceManager.GetObject("cur" + i);
						// Any exception here or later in the loop, such as a missing resource,
						// ends the loop silently and leaves the remaining slots unchanged.
						binWriter.Write((byte[])cursorData);
					}


					// WinCE
					Custom_cursors[i] = WinCEAPI.LoadCursorFromFile(path + "\\cur" + i + ".cur");
	
					// delete temp file
					File.Delete(path + "\\cur" + i + ".cur");
				}
				
			}
			catch
			{
			}
		}
		/// <summary>
		/// Does nothing unless the table exists, Cur is within its length and slot 0 holds a
		/// handle, which is taken as the sign that loading succeeded. For a 13-entry table, Cur 13
		/// is ignored.
		/// </summary>
		public static void SetCursor(byte Cur)
		{
			if (Custom_cursors != null)
			{
                if (Cur < Custom_cursors.Length)
				{
					if (Custom_cursors[0] != IntPtr.Zero)
					{
						WinCEAPI.APISetCursor(Custom_cursors[Cur]);
					}
				}
			}
		}		
		#endregion

		#region LadderDiagram
        // toto je prijaty PLC program
        LadderDiagramCtrl ladderDiagram1;
        // toto je povodny LadderDiagram, do ktoreho sa skopiruje 
        LadderDiagramCtrl ladderDiagram2;

        #endregion LadderDiagram
        /// <summary>
        /// Symbol table view; the yellow-focus handler selects rows in it and a double-click on the
        /// symbols page edits its focused row.
        /// </summary>
        protected SymbolicListView fSymbolicView;


        /****default program****/
        string fPlcFileName = "";
        /// <summary>
        /// Appended to the extension-less PlcFileName when PlcLoad loads the file.
        /// </summary>
        string fPlcFileExt = "";
        string fPlcDirName = "";
        /// <summary>
        /// Directory used by the PlcFileName setter when the given path contains no separator.
        /// </summary>
        string fPlcDirNameDefault = "";
        /// <summary>
        /// File name passed to the constructor; OnPaint loads it once.
        /// </summary>
        string strLoadFileName = "";
        string WorkPath = "";
        /// <summary>
        /// Set once the deferred load in OnPaint has run, so later paints skip it.
        /// </summary>
        bool bLoadPlcFirst;


        #region Properties

        /// <summary>
        /// Backed by a static field, so a value set through one form also applies to the static
        /// PlcNameFromRegistry and to every other form.
        /// </summary>
        public bool SaveRegistry
        {
            get
            {
                return fSaveRegistry;
            }
            set
            {
                fSaveRegistry = value;
            }
        }

		/// <summary>
		/// Returns true when the key was handled, so the caller can stop further processing. The
		/// cut, copy, paste, undo, redo, line, delete and column shortcuts act only while editing
		/// is enabled. Find and Go are checked afterwards and work in read-only mode as well.
		/// </summary>
		public bool DiagramKeys(KeyEventArgs e)
		{
			if(!EditDisabled)
			{			
				if (e.Control && !e.Alt && e.KeyCode == Keys.X) 
				{
					miEditCut_Command();
					return true;
				}
				

				if (e.Control && !e.Alt && e.KeyCode == Keys.C) 
				{
					CopyButton_Command();
					return true;
				}

				// Ctrl+V and Ctrl+Shift+V are told apart only by Shift: the first pastes, the
				// second creates lines and then pastes.
				if (e.Control && !e.Alt && e.KeyCode == Keys.V && !e.Shift) 
				{
					PasteButton_Command();
					return true;
				}

				if (e.Control && !e.Alt && e.KeyCode == Keys.V && e.Shift) 
				{
					miCreateLinesAndPaste_Command();
					return true;
				}

				if (e.Control && !e.Alt && e.KeyCode == Keys.Z) 
				{
					UndoButton_Command();
					return true;
				}

				if (e.Control && !e.Alt && e.KeyCode == Keys.Y) 
				{
					RedoButton_Command();
					return true;
				}  
				
				// Enter inserts a line and Shift+Enter deletes one; Alt must not be held in either
				// case.
				if(!e.Shift && !e.Alt && ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter)))
				{
					InsertNewLine(1,false);
					return true;
				}

				if(e.Shift && !e.Alt && ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Enter)))
				{
					delLineButton_Command();
					return true;
				}
					
				// Plain Delete removes the selection and Shift+Delete removes whole selected
				// lines; Control and Alt must both be up.
				if(!e.Control && !e.Alt && e.KeyCode == Keys.Delete && !e.Shift)
				{
					bool bc = false;
					ExecuteDelete(bc, false);

					return true;
				}
		
				if(!e.Control && !e.Alt && e.KeyCode == Keys.Delete && e.Shift)
				{
					miDeleteSelectedLines_Command();
					return true;
				}

				// Insert is matched whatever modifiers are held.
				if(e.KeyCode == Keys.Insert)
				{
					miInsertColumn_Command();
					return true;
				}

							
			}
			
			if(e.Control && !e.Alt && e.KeyCode == Keys.F)
			{
				FindButton_Command();
				return true;
			}

			if(e.Control && !e.Alt && e.KeyCode == Keys.G)
			{
				itemGo_Command();
				return true;
			}
				
			
			return false;

		}

        /// <summary>
        /// Empty hooks that derived forms can override; OnPaint calls WaitCursorOn before the
        /// deferred file load.
        /// </summary>
        protected virtual void WaitCursorOn()
        {
        }

        protected virtual void WaitCursorOff()
        {
        }

        [Browsable(false)]
        public string PlcFileName
        {
            get
            {
                // A plain concatenation works because the setter keeps a leading separator on
                // fPlcFileName, so "C:\plc" + "\main" gives "C:\plc\main".
                return fPlcDirName + fPlcFileName;

            }
            set
            {
                // Traces: "C:\plc\main.plc" loses everything from its last dot to become
                // "C:\plc\main", then splits at the last separator into "C:\plc" and "\main".
                // "main.plc" has no separator, so the default directory is used with "\main". An
                // empty value gives an empty name.
                string Path = value;
                int i = Path.Length - 1;

                // remove .plc or .ncp				
                for (; i >= 0; i--)
                {
                    if (Path[i] == '.')
                    {
                        break;
                    }
                }
                // A dot at index 0 is not treated as an extension, so ".plc" is kept whole.
                if (i > 0)
                {
                    Path = Path.Substring(0, i);
                }

                // zistenie \\ v mene   && posledny \\ 
                for (i = Path.Length - 1; i >= 0; i--)
                {
                    if (Path[i] == '\\' || Path[i] == '/')
                    {
                        break;
                    }
                }
                if (i >= 0)
                {
                    fPlcDirName = Path.Substring(0, i);
                    fPlcFileName = Path.Substring(i, Path.Length - i);
                }
                else
                {
                    fPlcDirName = fPlcDirNameDefault;
                    fPlcFileName = "\\" + Path;
                    if (Path.Length == 0)
                    {
                        fPlcFileName = "";
                    }
                }

				try
				{
					// A bare drive such as "C:" is kept as typed, because resolving it through
					// DirectoryInfo yields that drive's current directory instead. Any failure
					// during resolution leaves the directory unchanged.
					if(fPlcDirName.Length > 0)
					{
						if(fPlcDirName.Length != 2 || fPlcDirName[1] != ':')
						{
							DirectoryInfo di = new System.IO.DirectoryInfo(fPlcDirName);
							fPlcDirName = di.FullName;
						}
					}
				}
				catch
				{
				}

                // The caption shows the full path when a name is set, or the generic editor title
                // otherwise.
                if (fPlcFileName.Length > 0)
                {
                    Text = "Plc: " + fPlcDirName + fPlcFileName;
                }
                else
                {
					Text = "VELRETOR PLC Editor";
                }
            }
        }
        #endregion Properties

        /// <summary>
        /// Sets the enablecallback delegate. Used to allow/disallow refreshing of 
        /// data from PLC
        /// </summary>
        /// <param name="ienablecallback">New value</param>
        public void SetEnableCallBack(EnableCallBack ienablecallback)
        {
            // Stored for the form's code to use when it must stop or allow data refreshes from the
            // PLC.
            this.enablecallback = ienablecallback;
        }

        /// <summary>
        /// Refresh repaints the status bar at once, so the text is visible during long work that
        /// runs before the message loop resumes.
        /// </summary>
        public void WriteToStatus(String iText)
        {
            if (this.myStatusBar != null)
            {
                this.myStatusBar.Text = iText;
                myStatusBar.Refresh();
            }
        }

		/// <summary>
		/// The setter strips the extension, so loading re-adds it from fPlcFileExt. Success
		/// requires both a successful load and a return of 1 from StartPlc, and only then does
		/// runDisplay run.
		/// </summary>
		public bool PlcLoad(string plcFileName)
        {
            bool success = false;
			
			PlcFileName = plcFileName;

            if (this.LoadPlc(PlcFileName + fPlcFileExt) == true)
            {

				if(AlnoTo.Direct.PLC.PLCStates.StartPlc(PlcFileName) == 1)
				{
					runDisplay();
					success = true;
				}
            }
            return success;
        }


        #region new methods MCP_PCU
        /// <summary>
        /// Sets the mouse wheel value.
        /// Each ladder control has a different value.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        /// <param name="Clicks">The clicks.</param>
        /// <param name="Delta">The delta.</param>
        public void SetMouseWheelValue(MouseEventArgs e, int Clicks, int Delta)
        {
            // The pointer position is converted to form client coordinates and tested strictly
            // inside each region's rectangle. The two regions are checked independently.
            Point Pos = PointToClient(Control.MousePosition);

            // mouse on ladder
            if ((Pos.X > ActiveLadderLocation.X) && (Pos.X < (ActiveLadderLocation.X + ActiveLadder.Width))
                && (Pos.Y > ActiveLadderLocation.Y) && (Pos.Y < (ActiveLadderLocation.Y + ActiveLadder.Height)))
            {
                // Each wheel event moves exactly one unit, whatever the size of Delta. A negative
                // Delta adds one, so Y=5 becomes 6, and the result is clamped to the scroll bar's
                // minimum and maximum.
                int iNewValue = ActiveLadder.AutoScrollPosition.Y;
                if (Delta < 0)
                    iNewValue++;
                else
                    iNewValue--;

                if (iNewValue < ActiveLadder.VerticalScrollBarMinValue)
                    iNewValue = (int)ActiveLadder.VerticalScrollBarMinValue;

                if (iNewValue > ActiveLadder.VerticalScrollBarMaxValue)
                    iNewValue = (int)ActiveLadder.VerticalScrollBarMaxValue;

                ActiveLadder.AutoScrollPosition = new Point(ActiveLadder.AutoScrollPosition.X, iNewValue);
            }

            // bottom tabpage
            if ((Pos.X > BottomTabPageLocation.X) && (Pos.X < (BottomTabPageLocation.X + rightBottomTabs.Width))
                && (Pos.Y > BottomTabPageLocation.Y) && (Pos.Y < (BottomTabPageLocation.Y + rightBottomTabs.Height)))
            {
                // Only tabs 1 to 4 forward the wheel; tab 0 ignores it.
                if (rightBottomTabs.SelectedIndex == 1)
                {
                    plcMessageView1.ScrollWheel(Clicks, Delta);
                }

                if (rightBottomTabs.SelectedIndex == 2)
                {
                    plcButtons1.ScrollWheel(Clicks, Delta);

                }
                if (rightBottomTabs.SelectedIndex == 3)
                {
                    mCodesView1.ScrollWheel(Clicks, Delta);

                }
				
				if(rightBottomTabs.SelectedIndex == 4)
				{
					newKeyboard.ScrollWheel(Clicks,Delta);
				}
			}
        }
        /// <summary>
        /// The wheel is applied to this form's controls first, then passed on to the base handler.
        /// </summary>
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            SetMouseWheelValue(e, Clicks, Delta);
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        /// <summary>
        /// The dialogs are nulled after disposal, so a later call skips them.
        /// </summary>
        protected override void DisposeAll()
        {
            if (this.strFileArray != null)
            {
                this.strFileArray.Clear();
            }

            if (ActiveLadder != null)
            {
                ActiveLadder.Dispose();
            }
            if (this.openFileDialogPlc != null)
                this.openFileDialogPlc.Dispose();
            this.openFileDialogPlc = null;
            if (this.saveFileDialogPlc != null)
                this.saveFileDialogPlc.Dispose();
            this.saveFileDialogPlc = null;

            base.DisposeAll();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.bCreate = false;
            base.OnHandleDestroyed(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.bCreate = true;
        }

        #endregion new methods MCP_PCU

        /// <summary>
        /// Cancel keeps the form open and skips the base handler. No sets CloseReally so the close
        /// goes ahead without saving. Any other answer continues to the base handler.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
           
            // ak sa ponukne pouzivatelovi otazka ci chce ulozit 
			VELRETORDialogResult save = AskForSave();
            if (save == VELRETORDialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            else if (save == VELRETORDialogResult.No)
            {
                // pouzivatel nechce ulozit a chce zatvorit
                CloseReally = true; //MCP_PCU
            }

            base.OnClosing (e);

        }

        protected override void OnClosed(EventArgs e)
        {
            //save the values into registry for the next start of application
            try
            {
				// The registry is written only when saving is enabled, and any failure is ignored
				// so closing still completes.
				if (fSaveRegistry)
				{
					RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
					using (rkey.OpenSubKey(Config.RegistryPathName, true)) { }
					rkey = SwapSubKey(rkey, "PLCEditor");
					using (rkey.OpenSubKey("PLCEditor", true)) { }
					
					rkey.SetValue("Scale", comboBox1.SelectedIndex);
					
					
					rkey = SwapSubKey(rkey, "MRUFileList");
					using (rkey.OpenSubKey("MRUFileList", true)) { }
					int count = rkey.ValueCount;
					// Every existing value under MRUFileList is deleted first, so stale entries
					// from a longer earlier list do not remain beside the new ones.
					string[] names = rkey.GetValueNames();
					for (int i = 0; i < names.Length; i++)
						rkey.DeleteValue(names[i]);
					for (int i = 0; i < strFileArray.Count; i++)
					{
						// i > 9 stops after File10, so entries beyond the first ten are not
						// stored.
						if (i > 9)
							break;
						rkey.SetValue("File" + (i + 1), strFileArray[i]);
					}
					
					rkey.Close(); 
				}
			}
            catch
            {
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// Static, so it can be called before any form exists. Both outputs are empty when saving
        /// is disabled or when any registry call throws. When the main root is not the current user
        /// and its Path is empty, both values are read again from the same path under the current
        /// user.
        /// </summary>
        public static void PlcNameFromRegistry(out string Path, out string FileName)
        {
            // GET actual PLC Name from registry    
            try
            {
				if(fSaveRegistry)
				{
					// Configures the registry path for the current version before the root is
					// compared and any key is opened.
					Config.SetFullPathName(!PCVersion);
					if (Config.RkeyMain != Registry.CurrentUser)
					{
						RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
						rkey.OpenSubKey(Config.RegistryPathName, true);
						rkey = rkey.CreateSubKey("PLCEditor");
						rkey.OpenSubKey("PLCEditor", true);

						Path = rkey.GetValue("Path", "").ToString();
						FileName = rkey.GetValue("FileName", "").ToString();

						rkey.Close();

						if (Path == "")
						{
							rkey = Registry.CurrentUser.CreateSubKey(Config.RegistryPathName);
							rkey.OpenSubKey(Config.RegistryPathName, true);
							rkey = rkey.CreateSubKey("PLCEditor");
							rkey.OpenSubKey("PLCEditor", true);

							Path = rkey.GetValue("Path", "").ToString();
							FileName = rkey.GetValue("FileName", "").ToString();

							rkey.Close();
						}
						
						return;
					}
					else
					{
						RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
						rkey.OpenSubKey(Config.RegistryPathName, true);
						rkey = rkey.CreateSubKey("PLCEditor");
						rkey.OpenSubKey("PLCEditor", true);

						Path = rkey.GetValue("Path", "").ToString();
						FileName = rkey.GetValue("FileName", "").ToString();

						rkey.Close();
					}
				}
				else
				{
					Path = "";
					FileName = "";
				}

            }
            catch
            {
                Path = "";
                FileName = "";
            }
        }

        /// <summary>
        /// Counterpart of PlcNameFromRegistry: it writes Path and FileName under the PLCEditor key
        /// of the main root. Writes are skipped when saving is disabled, and errors are ignored.
        /// </summary>
        private void PlcNameToRegistry(string Path, string FileName)
        {
			try
			{
				if(fSaveRegistry)
				{
					RegistryKey rkey = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
					using (rkey.OpenSubKey(Config.RegistryPathName, true)) { }

					RegistryKey rkey1 = rkey.CreateSubKey("PLCEditor");
					using (rkey1.OpenSubKey("PLCEditor", true)) { }

					rkey1.SetValue("Path", Path);
					rkey1.SetValue("FileName", FileName);

					rkey1.Close();
					rkey.Close();
				}
			}
			catch
			{
			}
        }




        #region Rendering Diagram
        
        /// <summary>
        /// Top-left corners in form client coordinates that SetMouseWheelValue uses to hit-test the
        /// ladder and the bottom tab control.
        /// </summary>
        public Point ActiveLadderLocation = new Point(0, 0);
        public Point BottomTabPageLocation = new Point(0, 0);
        public Point TopTabPageLocation = new Point(0, 0);
        
		//this attribute is used in DynamicDialogGreen or DynamicDialog as workaround
		//for unexpected click event on manual main page
		//workaround should be resolved in NCtouch
		public bool MouseEventsEnable = true;

        /// <summary>
        /// Ladder that receives wheel scrolling, focus-change events and lookups from the
        /// yellow-focus handler; every constructor subscribes that handler to it.
        /// </summary>
        public LadderDiagramCtrl ActiveLadder;
        protected List<LadderDiagramCtrl> LadderControls = new List<LadderDiagramCtrl>();
        #endregion Rendering Diagram

        #region Map object between symbolic view and ladder diagram

        /// <summary>
        /// Sorts the table by symbol or by physical name
        /// 0 - symbol
        /// 1 - fyzikalne meno
        /// else - logicke meno
        /// </summary>
        public int Sort_by = -1;

        #endregion Map object between symbolic view and ladder diagram

        /// <summary>
        /// Indicate that plc was compiled
        /// </summary>
        private bool GoodCompile = true;

        /// <summary>
        /// The Error list
        /// </summary>
        private List<string> errorList = new List<string>();

        /// <summary>
        /// Callback of msg service to runnig plc 
        /// </summary>
		private PlcMessageView.ClassCallback CallBack;

        /// <summary>
        /// Control edit mods
        /// </summary>
        private bool fEditDisabled;

        /// <summary>
        /// Reload program delegate
        /// </summary>
		private EventReloadPLCDelegate _ReloadPlcEv;

        /// <summary>
		/// When we restarting PLC after compile we are checking if PLC
		/// wasn't modified after last compilesation.
        /// </summary>
        private bool fModified;

        /// <summary>
        /// Checking compilation
        /// </summary>
        private bool fCompiled;

        #region LadderDiagram
        // toto je prijaty PLC program
        private LadderDiagramCtrl oldChannel;

        #endregion LadderDiagram
        #region Undo/Redo
        public UndoEngine theUndoEngine = new UndoEngine();
        #endregion

		#region Find
		public List<string> findHistory = new List<string>();
        public string findWhat = "";
        public bool matchWhole = true;
        public bool splitBox = true;
        public bool matchCase = true;
        public bool searchInComments = true;
        public string ReplaceWidth = "";

        /// <summary>
        /// Trieda dialogu pre hladanie -- problem a nutnostou je dualita tohto objektu 
        /// pre moznost pouzivatelovho ukoncenia dialogu a nie vbnutim vnutornym procesom
        /// </summary>
		private FindAndReplaceForm farf;
		
		/// <summary>
		/// Hovori ci je otvoreny find dialog.
		/// There is a problem in the correct control of a find window to which arise when opening a form 
		/// to compilation. The state of compilation is always present in the main plc form.
		/// Thanks to the nature of a function form.Close () or is performed form.Hide (). 
		/// To correct the window is found during compilation is another form, which opens the parent form. 
		/// In this way Poe compilation again called form.Show ()
		/// </summary>
        private bool farfOpen;
		#endregion Find


		private bool EnableReviewAfterSelect = true;
        private List<string> Olditems = new List<string>();
        private int[] OldNumbofElement = new int[2];

        #region defines

        /// <summary>
        /// Symbol table dialog
        /// </summary>
        private bool SelDlgOpen;
        private SelectDialog selDlg;

        /// <summary>
        /// Program modification delegate
        /// </summary>
		private EventNewCompileDelegate _rNewCompile;

        #endregion defines

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView CrossReferenceList;
        private System.Windows.Forms.MainMenu mainMenu1;
        private VelretorMenuItem miFile;
        private VelretorMenuItem miEdit;
        private VelretorMenuItem miRun;
        private VelretorMenuItem miNew;
        private VelretorMenuItem miOpen;
        private VelretorMenuItem miExportPlc;
        private VelretorMenuItem miSave;
        private VelretorMenuItem miExport;
        private VelretorMenuItem miImport;
        private VelretorMenuItem miFind;
        private VelretorMenuItem miComp;
        private VelretorMenuItem miStart;
        private VelretorMenuItem miStop;
        private VelretorMenuItem miDelLine;
        private VelretorMenuItem miInsLine;
        private VelretorMenuItem miCopy;
        private VelretorMenuItem miPaste;
        private VelretorMenuItem miUndo;
        private VelretorMenuItem miRedo;
        private VelretorMenuItem miDelete;
        private VelretorMenuItem menuItem1;
        private VelretorMenuItem miSymFindAllRef;
        public VelretorMenuItem miSymDelete;
        private VelretorMenuItem miSymEdit;
        private VelretorMenuItem miSymAdd;
        private VelretorMenuItem miSymCheck;
        private VelretorMenuItem miSymSortBySym;
        private VelretorMenuItem miSymSortByPhys;
        private TouchSplitter splitter1;
        private GroupPanel panel1;
        private VelretorMenuItem miDeleteSelectedLines;
        private VelretorMenuItem menuItem2;
        private VelretorMenuItem miCreateLinesAndPaste;
        private VelretorMenuItem miInsertColumn;
        private VelretorMenuItem miInvertCondition;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox X1box;
        private System.Windows.Forms.TextBox Y1box;
        private System.Windows.Forms.Button button1;
        private VelretorMenuItem menuItem3;
        private VelretorMenuItem resetRemarkItem;
        private VelretorMenuItem miLoadNC;
        private VelretorMenuItem menuItemDelNC;
        private VelretorMenuItem menuDelImported;
        private VelretorMenuItem exportNCSymbols;
        private VelretorMenuItem importNCSymbols;
        private VelretorMenuItem exportScopeSymbols;
        private VelretorMenuItem importScopeSymbols;
        public System.Windows.Forms.StatusBar myStatusBar;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private VelretorMenuItem itemSelect;
        private VelretorMenuItem itemGo;
        private VelretorMenuItem miCodeBox;
        private VelretorMenuItem miCurrElem;
        private System.Windows.Forms.Panel largePanelRight;
        private System.Windows.Forms.Panel largePanelLeft;
        private TouchSplitter splitterInPanelRight;
        private TouchSplitter splitterInPanelLeft;
        private VelretorMenuItem itNavBck;
        private VelretorMenuItem itNavFor;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage21;
        private System.Windows.Forms.TabPage tabPage22;
        private System.Windows.Forms.TreeView reviewBox;
        private VelretorMenuItem miRefreshInterVal;
        private VelretorMenuItem miImpSymDefRef;
        private VelretorMenuItem miExportLadder;
        private VelretorMenuItem miImportLadder;
        private System.Windows.Forms.TabPage tabPage3;
        private NumericTextBox summaryBox;
        private System.Windows.Forms.TextBox textBox2;
        private VelretorMenuItem miCompare;
        private GroupIcon lineGroup;
        private GroupIcon outsGroup;
        private GroupIcon timGroup;
        private GroupIcon msgGroup;
        private GroupIcon movGroup;
        private GroupIcon adbGroup;
        private GroupIcon floatGroup;
        private GroupIcon convertGroup;
        public GroupIcon toolGroup;
        private GroupIcon sbsGroup;
        private System.Windows.Forms.TabControl rightBottomTabs;
        private System.Windows.Forms.TabPage SymbolsPage;
        private System.Windows.Forms.TabPage MessagePage;
        private System.Windows.Forms.TabPage PlcButtonsPage;
        private System.Windows.Forms.TabPage Messages;
        private System.Windows.Forms.TabPage Buttons;
        private System.Windows.Forms.TabPage MCodesPage;
        private System.Windows.Forms.Panel panelDown;
        private TouchSplitter splitter2;
        public PlcMessageView plcMessageView1;
        private PlcButtons plcButtons1;
        private newPlcButtons newPlcButtons1;
        private MCodesView mCodesView1;
        private SelectionModeIcon selectionModeIcon1;
        private VelretorMenuItem miEditCut;
        private VelretorMenuItem miSaveAs;
        private VelretorMenuItem MiLine;
        private GroupIcon fixcompGroup;
        private GroupIcon floatcompGroup;
        private VelretorMenuItem miRow0;
        private VelretorMenuItem miRow1;
        private VelretorMenuItem miRecent;
        private VelretorMenuItem miRow2;
        private System.Windows.Forms.ComboBox comboBox1;
        private VelretorMenuItem MiGreenEn;
        private System.Windows.Forms.TabPage NewKeyboardPage;
        private RaldeRex.newKeyboard newKeyboard;
        private VelretorMenuItem menuItem4;
        private VelretorMenuItem mihelp;
        private VelretorMenuItem miversion;
        protected VelretorMenuItem miLang;
        private System.Windows.Forms.MenuItem miImport_xls;
        private System.Windows.Forms.MenuItem miExport_xls;
        private FileDialogOpenNew openFileDialogPlc;
        private FileDialogSaveNew saveFileDialogPlc;
        #endregion Controls

        #region Constructors
        /// <summary>
        /// Stores the file name for the deferred load in OnPaint. Unlike the other constructors it
        /// attaches the symbols-page double-click and not the keyboard-modify handler.
        /// </summary>
        public PlcForm(string iFileName)
        {
            PLCAutoLoadName = iFileName;
            ChannelIndex = -1;
            PlcFormInit(true);
            SetMultiChannel = false;
            base.MultiChannel = false;
            AutoDrawCaption = false;
            miversion.Enabled = false;
            mihelp.Enabled = false;
            strLoadFileName = iFileName;
            bFirstRun = true;
            yellowDelegate = new SelectionControl.EventYellowFocusedChangedDelegate(ldc_EventYellowFocusedChanged);
            ActiveLadder.EventYellowFocusedChanged += yellowDelegate;
            HideEventTick += new VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
            EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
            SymbolsPage.DoubleClick += new EventHandler(SymbolsPage_DoubleClick);
        }

        public PlcForm()
        {
            ChannelIndex = -1;
            PlcFormInit(false);
            SetMultiChannel = false;
            base.MultiChannel = false;
            AutoDrawCaption = false;
            miversion.Enabled = false;
            mihelp.Enabled = false;
            yellowDelegate = new SelectionControl.EventYellowFocusedChangedDelegate(ldc_EventYellowFocusedChanged);
            ActiveLadder.EventYellowFocusedChanged += yellowDelegate;
            HideEventTick += new VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
            EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
            newKeyboard.Eventmodify += new PlcAddins.EventmodifyDelegate(newKeyboard_Eventmodify);
        }

        /// <summary>
        /// PCVersion is set before PlcFormInit so that initialisation, and OnLoad's cursor loading,
        /// see the chosen mode.
        /// </summary>
        public PlcForm(bool iPCVersion)
        {
            PCVersion = iPCVersion;
            ChannelIndex = -1;
            PlcFormInit(false);
            SetMultiChannel = false;
            base.MultiChannel = false;
            AutoDrawCaption = false;
            miversion.Enabled = false;
            mihelp.Enabled = false;
            yellowDelegate = new SelectionControl.EventYellowFocusedChangedDelegate(ldc_EventYellowFocusedChanged);
            ActiveLadder.EventYellowFocusedChanged += yellowDelegate;
            HideEventTick += new VELRETORFormPanel.HideEvent(FSymIOTest_HideEventTick);
            EventFirstActivated += new VELRETORFormPanel.EventFirstActivatedDelegate(FSymIOTest_EventFirstActivated);
            newKeyboard.Eventmodify += new PlcAddins.EventmodifyDelegate(newKeyboard_Eventmodify);
        }
        #endregion Constructors

        /// <summary>
        /// The file load is deferred to the first paint so the form is already drawn and can show
        /// status text. DoEvents lets pending messages run before and during the wait. Clearing
        /// PLCAutoLoadName prevents a second load.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!bLoadPlcFirst)
            {
                Application.DoEvents();
                if (PLCAutoLoadName != null)
                {
                    bLoadPlcFirst = true;
                    WriteToStatus(PLC_Language.State_OpenPLCFile + "...");
                    WaitCursorOn();
                    Application.DoEvents();
                    // On failure PlcFileName keeps its previous value and error 05 is shown, but
                    // the ladder controls are still refreshed and the status is reset to ready.
                    if (LoadPlc(strLoadFileName))
                    {
                        PlcFileName = strLoadFileName;
                    }
                    else
                    {
                        VELRETORMessageBox.Show(this, "(05) " + PLC_Language.Err05);
                    }
                    RefreshLadderDiagramCtrls();
                    WriteToStatus(PLC_Language.State_Ready);
                    bLoadPlcFirst = true;
                    PLCAutoLoadName = null;
                }
            }
        }

        /// <summary>
        /// A double-click edits the symbol in the focused row of the symbol view, if there is one.
        /// </summary>
        private void SymbolsPage_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem item = fSymbolicView.FocusedItem;
            if (item != null)
            {
                ModSymb(item.Index);
            }
        }

        /// <summary>
        /// The window handle is added to the shared list on first activation and removed when the
        /// form hides. The Contains checks keep the list free of duplicates.
        /// </summary>
        private void FSymIOTest_EventFirstActivated(Control sender)
        {
            if (!AlnoTo.PLC.PLCStates.PlcMemFormList.Contains(Handle))
            {
                AlnoTo.PLC.PLCStates.PlcMemFormList.Add(Handle);
            }
        }

        private void FSymIOTest_HideEventTick(object sender, EventArgs e)
        {
            if (AlnoTo.PLC.PLCStates.PlcMemFormList.Contains(Handle))
            {
                AlnoTo.PLC.PLCStates.PlcMemFormList.Remove(Handle);
            }
        }

        /// <summary>
        /// Any change made through the keyboard page marks the program as modified.
        /// </summary>
        private void newKeyboard_Eventmodify(EventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Selects the symbol of the focused ladder element in the symbol table
        /// </summary>
        private void ldc_EventYellowFocusedChanged(SelectionControlItem Item, EventArgs e)
        {
            // Clears the symbol view's selection and removes a leading sign character, as judged
            // by IsSign, from the element name. It then looks up the name's first comma-separated
            // part. For "S,2", symbol mode searches for "S" and physical mode for PhysicalName +
            // "S". If both sort flags are set, the symbol lookup runs last and wins. A hit is
            // focused, scrolled into view and its comment shown in the status bar.
            if (Item != null)
            {
                try
                {
                    if (ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y] != null)
                    {
                        string elemName = ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y].ElemName;
                        if (elemName != null)
                        {
                            if (!farfOpen)
                            {
                                fSymbolicView.Focus();
                            }
                            int index = -1;
                            foreach (int selected in fSymbolicView.SelectedIndices)
                            {
                                fSymbolicView.Items[selected].Selected = false;
                            }
                            if (elemName.Length > 0 && PlcInterpreter.PlcArg.IsSign(elemName[0]))
                            {
                                elemName = elemName.Remove(0, 1);
                            }
                            if (fSymbolicView.SortByPhysical)
                            {
                                string physicalName = ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y].PhysicalName;
                                index = fSymbolicView.PlcSymbTable.IndexOfPhysList(physicalName + elemName.Split(',')[0]);
                            }
                            if (fSymbolicView.SortBySymbol)
                            {
                                string symbol = elemName.Split(',')[0];
                                if (PlcInterpreter.PlcArg.IsSign(symbol[0]))
                                {
                                    symbol = symbol.Remove(0, 1);
                                }
                                index = fSymbolicView.PlcSymbTable.IndexOfSymbList(symbol);
                            }
                            if (index >= 0)
                            {
                                fSymbolicView.Items[index].Focused = true;
                                fSymbolicView.Items[index].Selected = true;
                                fSymbolicView.EnsureVisible(index);
                                WriteToStatus(PLC_Language.State_Selected + ": " + ActiveLadder.Elements[Item.myIndex.X, Item.myIndex.Y].NameArg.ArgComment);
                            }
                        }
                    }
                }
                catch
                {
                }
                // Focus returns to the ladder so arrow keys keep moving through the diagram,
                // except while the find dialog is open, where moving focus would take it away from
                // the dialog.
                if (!farfOpen)
                {
                    ActiveLadder.Focus();
                }
            }
        }
		
		/// <summary>
		/// Read-only access to the program object that the scope-symbol import and export commands
		/// use.
		/// </summary>
		[Browsable(false)]
		public PlcProgram PlcProgram
		{
			get
			{
				return fPlcProgram;
			}
		}

		private bool getEditDisable()
		{
			return EditDisabled;
		}
    }
}
