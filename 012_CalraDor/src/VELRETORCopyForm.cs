/*
 * Shows a modal progress dialog for a copy, move or delete job that runs on a separate thread. The
 * caller passes the thread to ShowProcess. That method starts it when the form already has a
 * handle; otherwise OnShown starts it on non-CE platforms. The method then blocks in ShowDialog.
 * The job reports back through the public delegate fields, which the constructor binds to the
 * Perform* methods: file names, two progress bars, overwrite and warning prompts, log lines and
 * recycle-bin deletion. Cancelling by button, key, menu or prompt sets Break here and on the
 * parent's copy or delete worker, closes the form, and makes ShowProcess return false.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;
using TelmeDor;

namespace CalraDor
{
	public class VELRETORCopyForm : VELRETORFormBase
	{
		/// <summary>
		/// Full name of the current destination file, stored by PerformSetDesFileName and shown in
		/// the overwrite prompt.
		/// </summary>
		string destFile = "";
		public string TextRecycle = "";
		public string TextFailOnlyRead = "";
		/// <summary>
		/// Cleared on MouseDown and set by Click, so MouseUp cancels only when no Click was raised
		/// for that press.
		/// </summary>
		private bool bWasClick = false;
		/// <summary>
		/// True between OnShown and OnHandleDestroyed; ShowProcess starts the thread itself only
		/// while this is true.
		/// </summary>
		private bool bCreate = false;
		/// <summary>
		/// Set when the constructor receives a null destination; decides which worker's Break is
		/// set and how free space is checked.
		/// </summary>
		private bool bDeleteMode = false;

		private Thread threadCopy = null;
		public bool CopiedSomething = false;

		/// <summary>
		/// Owning directory window; its workers, free space and other window are used throughout.
		/// </summary>
		private DirectoryWnd fParent = null;
		/// <summary>
		/// After the constructor it holds the first TouchForm ancestor of fParent, or null when
		/// there is none; used as owner of message boxes.
		/// </summary>
		private Control fParentDir = null;
		/// <summary>
		/// Sum of Left/Top of every ancestor walked above fParent, added to the dialog position in
		/// OnLoad.
		/// </summary>
		int mainoffsX = 0;
		int mainoffsY = 0;
		private bool bMove = false;
		/// <summary>
		/// Free bytes against which each source file length is compared in PerformSetSrcFileName.
		/// </summary>
		ulong ufreeSpace = 0;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label SrcLabel;
		private System.Windows.Forms.Label DestLabel;
		private System.Windows.Forms.Label labelSum;
		private VelretorMenuItem miCancel;
		private System.Windows.Forms.Label labelPercentDes;
		private System.Windows.Forms.Label labelPercentSrc;
		private VelretorMenuItem miCopy2;
		private VelretorMenuItem miCopy3;
		private VelretorMenuItem miCopy4;
		private VelretorMenuItem miCopy5;
		private VelretorMenuItem miCopy6;
		private VelretorMenuItem miCopy7;
		private VelretorMenuItem miCopy8;
		private VelretorMenuItem miCopy9;

		#region Delegate

		public delegate void SetFileDelegate(int max);
		public delegate void SetFileMaxDelegate(int iMax);
		public delegate void StepItMaxDelegate();
		public delegate void RefreshDestWndDelegate();

		public SetFileDelegate SetFile;
		public SetFileMaxDelegate SetMaxFile;
		public StepItMaxDelegate StepItMAX;
		public RefreshDestWndDelegate RefreshDestWindow;

		public delegate void StepItDelegate();
		public delegate void	ResetDelegate();

		public StepItDelegate StepIt;
		public ResetDelegate ResetProgressBar;

		public delegate void	CloseDelegate();

		public CloseDelegate theCloseDelegate;

		public delegate bool SetSrcFileNameDelegate(FileInfo fi);
		public delegate bool SetDesFileNameDelegate(FileInfo fi);
		public delegate VELRETORDialogResult SetOverWriteDelegate();
		public delegate void SetMessageDelegate(string text, string caption);
		public delegate void SetEventModifiedDelegate(string name, bool existed, bool fileorfolder);
		public delegate void SetLogModifiedDelegate(bool reWrite, string source, string dest);
		public delegate void SetLogDelModifiedDelegate(string logmess, bool bNoCode);
		public delegate int SetFileToRecycledDelegate(string filefullname);

		public SetSrcFileNameDelegate SetSrcFileName;
		public SetDesFileNameDelegate SetDesFileName;
		public SetOverWriteDelegate SetOverWrite;
		public SetMessageDelegate SetMessage;
		public SetEventModifiedDelegate SetEventModified;
		public SetLogModifiedDelegate SetLogModified;
		public SetLogDelModifiedDelegate SetLogDelModified;
		public SetFileToRecycledDelegate SetFileToRecycled;

		#endregion Delegate

		/// <summary>
		/// Set by any cancel path or by BreakProcess; ShowProcess returns its negation.
		/// </summary>
		private bool Break = false;

		#region Function from others Class
		public FileAttributes GetFileAttributes
		{
			get{return fParent.GetFileAttributes;}
		}
		public bool BreakProcess
		{
			set {
				Break = value;
			}
		}
		public bool GetMovedState
		{
			get {return bMove;}
		}
		#endregion Function from others Class

		#region Recycle
		public string GetIsTextStorage(string name)
		{
			return fParent.GetIsTextStorage(name);
		}
		public string GetNextRecycleName(string maindirname)
		{
			return fParent.GetNextRecycleName(maindirname);
		}
		public bool SetNextRecycleName(string maindirname, string nameorigin, string namenew, string pathorigin, long deletetime)
		{
			return fParent.SetNextRecycleName(maindirname, nameorigin, namenew, pathorigin, deletetime);
		}
		#endregion Recycle

		#region Constructor
		/// <summary>
		/// A null dest selects delete mode; move only changes the caption and the log text.
		/// </summary>
		public VELRETORCopyForm(DirectoryWnd parent, string src, string dest, bool move)
		{
		//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			FormBorderStyle = FormBorderStyle.FixedDialog;
			base.EnabledTopMost = true;
			bMove = move;

			// In delete mode dest becomes empty, so the target label shows only its prefix.
			bDeleteMode = dest == null;
			if(dest == null)
			{
				Text = ResourceMain.Delete;
				dest = "";
			}
			else if(move)
			{
				this.Text = ResourceMain.CopyMove;
			}
			else
			{
				this.Text = ResourceMain.CopyForm;
			}
			this.buttonCancel.Text = ResourceMain.FindCancel;
			this.miCancel.Text = ResourceMain.FindCancel;
			SrcLabel.Text = ResourceMain.CopyFrom+": "+src;
			DestLabel.Text = ResourceMain.CopyTo+": "+dest;

			if(parent != null)
			{
				skeyAllMenu.ParentForm = parent.GetThisForm;
				skeyAllMenu.ParentPanel = parent.GetThisPanel;
			}

			theCloseDelegate = new CloseDelegate(this.Close);

			fParent = parent;
			if(fParent != null)
			{
				Index = fParent.Index;
				fParentDir = fParent;
				// The first pass is fParent itself, whose own Left/Top is skipped; each ancestor
				// after it is added, including the TouchForm that ends the walk. Example: fParent
				// in a panel at (10,20) in a TouchForm at (100,50) gives offsets 110 and 70.
				int c=0;

				while(fParentDir != null)
				{
					c++;
					if(c>1)//alle ohne container true ausser dieses
					{
						mainoffsX += fParentDir.Left ;
						mainoffsY += fParentDir.Top;
					}
					if(fParentDir is TouchForm)
						break;

					fParentDir = fParentDir.Parent;
				}
			}
			// Binds each public delegate to its Perform* handler; DisposeAll clears them again.
			StepIt  = new StepItDelegate(PerformStepIt);
			ResetProgressBar = new ResetDelegate(PerformResetProgressBar);

			SetFile = new SetFileDelegate(PerformSetFile);
			SetMaxFile = new SetFileMaxDelegate(PerformSetMAX);
			StepItMAX = new StepItMaxDelegate(PerformStepItMAX);
			RefreshDestWindow = new RefreshDestWndDelegate(RefreshDestWndFunc);

			SetSrcFileName = new SetSrcFileNameDelegate(PerformSetSrcFileName);
			SetDesFileName = new SetDesFileNameDelegate(PerformSetDesFileName);
			SetOverWrite = new SetOverWriteDelegate(PerformSetOverWrite);
			SetMessage = new SetMessageDelegate(PerformSetMessage);

			SetEventModified = new SetEventModifiedDelegate(PerformSetEventModified);
			this.SetLogModified = new SetLogModifiedDelegate(this.PerformSetLogModified);
			this.SetLogDelModified = new SetLogDelModifiedDelegate(this.PerformSetLogDelModified);
			this.SetFileToRecycled = new SetFileToRecycledDelegate(this.PerformSetFileToRecycled);

			BackColor = Display.ColorActiveForm;
			ForeColor = Display.ColorActiveText;
			buttonCancel.BackColor =System.Drawing.SystemColors.Control;
			buttonCancel.ForeColor =ForeColor;
			DestLabel.BackColor = BackColor;
			DestLabel.ForeColor =ForeColor;
			SrcLabel.BackColor = BackColor;
			SrcLabel.ForeColor = ForeColor;
			labelPercentDes.BackColor = BackColor;
			labelPercentDes.ForeColor =ForeColor;
			labelPercentSrc.BackColor = BackColor;
			labelPercentSrc.ForeColor =ForeColor;
			progressBar1.BackColor = BackColor;
			progressBar1.ForeColor =ForeColor;
			progressBar2.BackColor = BackColor;
			progressBar2.ForeColor =ForeColor;
			labelSum.BackColor = BackColor;
			labelSum.ForeColor =ForeColor;
			buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			// MouseDown/MouseUp pair with bWasClick so a press that raises no Click still cancels.
			buttonCancel.MouseDown += new MouseEventHandler(buttonCancel_MouseDown);
			buttonCancel.MouseUp += new MouseEventHandler(buttonCancel_MouseUp);
		}
		#endregion Constructor

	#region StandardDispose Prozedures
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shows the parent form and panel again unless they are disposed, and refreshes the other
		/// pane if anything was copied.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			//parentset as Form but this is panel
			if(skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm)
			{
				skeyAllMenu.ParentForm.ShowWindow();
			}
			if(skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm)
			{
				skeyAllMenu.ParentPanel.ShowWindow();
			}
			if(CopiedSomething)
				RefreshDestWndFunc();

			base.OnClosed (e);
		}

		protected override void OnShown(EventArgs e)
		{
			bCreate = true;
			base.OnShown (e);
			if(!Config.GetPlatformCE && threadCopy != null)
			{
				//in ce the thread starts in init
				threadCopy.Start();
			}
		}
		protected override void OnHandleDestroyed(EventArgs e)
		{
			bCreate = false;
			base.OnHandleDestroyed (e);
		}
		/// <summary>
		/// Drops references to the parent, the thread and all delegates before the base cleanup.
		/// </summary>
		protected override void DisposeAll()
		{
			fParent = null;
			fParentDir= null;

			destFile = null;
			threadCopy =null;

			StepIt = null;
			ResetProgressBar = null;

			SetFile = null;
			SetMaxFile = null;
			StepItMAX = null;
			RefreshDestWindow = null;

			SetSrcFileName = null;
			SetDesFileName = null;
			SetOverWrite = null;
			SetMessage = null;
			SetEventModified = null;
			this.SetLogModified = null;
			this.SetLogDelModified = null;
			this.SetFileToRecycled = null;

			base.DisposeAll();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SrcLabel = new System.Windows.Forms.Label();
			this.DestLabel = new System.Windows.Forms.Label();
			this.labelPercentDes = new System.Windows.Forms.Label();
			this.labelPercentSrc = new System.Windows.Forms.Label();
			this.labelSum = new System.Windows.Forms.Label();
			this.miCancel = new VelretorMenuItem();
			this.miCopy2 = new VelretorMenuItem();
			this.miCopy3 = new VelretorMenuItem();
			this.miCopy4 = new VelretorMenuItem();
			this.miCopy5 = new VelretorMenuItem();
			this.miCopy6 = new VelretorMenuItem();
			this.miCopy7 = new VelretorMenuItem();
			this.miCopy8 = new VelretorMenuItem();
			this.miCopy9 = new VelretorMenuItem();
			this.SuspendLayout();
			//
			// mainMenuVELRETOR
			//
			this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy2);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy3);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy4);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy5);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy6);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy7);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCopy9);
			//
			// progressBar1
			//
			this.progressBar1.Location = new System.Drawing.Point(4, 24);
			this.progressBar1.Maximum = 1;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(252, 20);
			//
			// progressBar2
			//
			this.progressBar2.Location = new System.Drawing.Point(4, 85);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(252, 20);
			//
			// buttonCancel
			//
			this.buttonCancel.Location = new System.Drawing.Point(60, 108);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(170, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonCancel_KeyUp);
			this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonCancel_KeyDown);
			//
			// SrcLabel
			//
			this.SrcLabel.Location = new System.Drawing.Point(2, 2);
			this.SrcLabel.Name = "SrcLabel";
			this.SrcLabel.Size = new System.Drawing.Size(296, 20);
			this.SrcLabel.Text = "From:";
			//
			// DestLabel
			//
			this.DestLabel.Location = new System.Drawing.Point(2, 46);
			this.DestLabel.Name = "DestLabel";
			this.DestLabel.Size = new System.Drawing.Size(296, 36);
			this.DestLabel.Text = "To:";
			//
			// labelPercentDes
			//
			this.labelPercentDes.Location = new System.Drawing.Point(256, 85);
			this.labelPercentDes.Name = "labelPercentDes";
			this.labelPercentDes.Size = new System.Drawing.Size(41, 20);
			this.labelPercentDes.Text = "0%";
			this.labelPercentDes.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// labelPercentSrc
			//
			this.labelPercentSrc.Location = new System.Drawing.Point(256, 24);
			this.labelPercentSrc.Name = "labelPercentSrc";
			this.labelPercentSrc.Size = new System.Drawing.Size(41, 20);
			this.labelPercentSrc.Text = "0%";
			this.labelPercentSrc.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// miCancel
			//
			this.miCancel.MenuImage = null;
			this.miCancel.Text = "Cancel";
			this.miCancel.Type = VelretorMenuItem.tItemMode.Command;
			this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
			//
			// miCopy2
			//
			this.miCopy2.MenuImage = null;
			this.miCopy2.Text = "";
			this.miCopy2.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy3
			//
			this.miCopy3.MenuImage = null;
			this.miCopy3.Text = "";
			this.miCopy3.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy4
			//
			this.miCopy4.MenuImage = null;
			this.miCopy4.Text = "";
			this.miCopy4.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy5
			//
			this.miCopy5.MenuImage = null;
			this.miCopy5.Text = "";
			this.miCopy5.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy6
			//
			this.miCopy6.MenuImage = null;
			this.miCopy6.Text = "";
			this.miCopy6.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy7
			//
			this.miCopy7.MenuImage = null;
			this.miCopy7.Text = "";
			this.miCopy7.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy8
			//
			this.miCopy8.MenuImage = null;
			this.miCopy8.Text = "";
			this.miCopy8.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miCopy9
			//
			this.miCopy9.MenuImage = null;
			this.miCopy9.Text = "";
			this.miCopy9.Type = VelretorMenuItem.tItemMode.Command;
			//
			// labelSum
			//
			this.labelSum.Location = new System.Drawing.Point(196, 110);
			this.labelSum.Name = "labelSum";
			this.labelSum.Size = new System.Drawing.Size(100, 20);
			this.labelSum.Text = "0/0";
			this.labelSum.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// VELRETORCopyForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(298, 135);
			this.Controls.Add(this.labelPercentSrc);
			this.Controls.Add(this.labelPercentDes);
			this.Controls.Add(this.DestLabel);
			this.Controls.Add(this.SrcLabel);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.labelSum);
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.progressBar1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VELRETORCopyForm";
			this.Text = "Copy";
			this.ResumeLayout(false);
		}
		#endregion

		#region threadstuff
		/// <summary>
		/// If the handle already exists the thread starts at once; otherwise OnShown starts it.
		/// ShowDialog blocks until a cancel or the job closes the form, and the result is true
		/// unless cancelled.
		/// </summary>
		public bool ShowProcess(Thread threadstart)
		{
			threadCopy = threadstart;
			if(bCreate)
				threadCopy.Start();

			this.ShowDialog();
			DirectoryWnd.ResetPathSave();
			return !Break;
		}
		#endregion threadstuff
	#region OnDeactivate
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate (e);
		}
	#endregion OnDeactivate
	#region Performs
		/// <summary>
		/// Centres the dialog over fParent, shifted by the top-level form position and the ancestor
		/// offsets. Example: fParent Left 0 and Width 240 with a 200-wide dialog gives Left
		/// (240-200)/2 = 20 plus those offsets.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if(fParent != null)
			{
				int c =0, h=0;
				if( fParent.TopLevelControl != null)
				{
					c = fParent.TopLevelControl.Left;//= offsetform
					h = fParent.TopLevelControl.Top;
				}
				c += this.mainoffsX ;
				h += this.mainoffsY ;
				base.Location = new System.Drawing.Point(fParent.Left + (fParent.Width-base.Width)/2+c, fParent.Top + (fParent.Height-base.Height)/2+h);
			}
			skeyAllMenu.ThisForm = this;
			if(fParent != null)
			{
				// Shares the parent's softkey form and uses its active menu as parent menu unless
				// one is already set.
				softkeyForm = fParent.softkeyForm;
				if(skeyAllMenu.ParentMenu == null)
					skeyAllMenu.ParentMenu = fParent.skeyAllMenu.ActiveMenu;
			}
			if(softkeyForm != null)
				softkeyForm.softkey.Menu = skeyAllMenu;

			base.OnLoad (e);
		}
		/// <summary>
		/// A max of zero or less is ignored, so the bar keeps its previous maximum (1 from the
		/// designer at first).
		/// </summary>
		public void PerformSetFile(int max)
		{
			if(max >0)
			{
				progressBar1.Maximum = max;
			}
		}
		/// <summary>
		/// fileorfolder true fires the file-modified event, false the folder-modified event.
		/// </summary>
		public void PerformSetEventModified(string name, bool existed, bool fileorfolder)
		{
			if(fileorfolder)
			{
				VELRETOREventClass.EventFileModifiedFire(name, existed);
			}
			else
			{
				VELRETOREventClass.EventFolderModifiedFire(name, existed);
			}
		}
		/// <summary>
		/// Builds a line such as "&lt;move or copy text&gt; (&lt;overwrite text&gt;): src &gt;&gt;
		/// dest"; the overwrite part appears only when reWrite is true.
		/// </summary>
		public void PerformSetLogModified(bool reWrite, string source, string dest)
		{
			string text="";
			if(reWrite)
				text = " ("+global::CalraDor.ResourceMain.CopyOverwrite+")";
			if(bMove)
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProg, global::CalraDor.ResourceMain.CopyMove+text+": "+ source + " >> "+dest);
			else
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProg, global::CalraDor.ResourceMain.CopyForm+text+": "+ source + " >> "+dest);
		}
		/// <summary>
		/// With bNoCode the message goes unchanged to the result line; otherwise it goes to the
		/// progress line, with the recycle text appended when recycling is enabled.
		/// </summary>
		public void PerformSetLogDelModified(string logmess, bool bNoCode)
		{
			if(bNoCode)
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, logmess);
			else
				if(DirectoryWnd.GetEnableRecycle)
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProg, logmess+" >> "+CalraDor.ResourceMain.DeleteToRecycle);
			else
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProg, logmess);

		}
		/// <summary>
		/// Deletes one file through SHFileOperation with undo allowed and no confirmation. It
		/// returns the API result, or -11 after logging an exception.
		/// </summary>
		public int PerformSetFileToRecycled(string filefullname)
		{
			try
			{
				WinCEAPI.SHFILEOPSTRUCT fileOp = new WinCEAPI.SHFILEOPSTRUCT();
				fileOp.wFunc = WinCEAPI.FileFuncFlags.FO_DELETE;
				// SHFileOperation reads pFrom as a list ended by two null characters.
				fileOp.pFrom = filefullname+"\0\0";
				fileOp.fFlags = (WinCEAPI.FILEOP_FLAGS) (WinCEAPI.FILEOP_FLAGS.FOF_SIMPLEPROGRESS | 
					WinCEAPI.FILEOP_FLAGS.FOF_NOCONFIRMATION | 
					WinCEAPI.FILEOP_FLAGS.FOF_FILESONLY |
					WinCEAPI.FILEOP_FLAGS.FOF_ALLOWUNDO);
				return WinCEAPI.API_SHFileOperation(ref fileOp);
			}
			catch(Exception ex)
			{
				string s = ex.Message;
				//error write to log
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, "FileToRecycled: "+s);
			
			}
			return -11;
		}
		/// <summary>
		/// Shows the source name and returns false to stop the job when the file does not fit into
		/// ufreeSpace. Exceptions are only logged, and the result stays true.
		/// </summary>
		public bool PerformSetSrcFileName(FileInfo fi)
		{
			bool bGo = true;
			try
			{
				SrcLabel.Text = ResourceMain.CopyFrom+": "+fi.Name;

				// In delete mode free space is read from the parent here, since
				// PerformSetDesFileName is not what sets it for deletes.
				if(bDeleteMode)
					ufreeSpace = fParent.DiskFreeSpace;

				//copy file on the same drive could result in an "no space left on device" exception
				if((!bDeleteMode || (Config.GetPlatformCE && DirectoryWnd.GetEnableRecycle)) && Convert.ToUInt64(fi.Length) >= ufreeSpace)
				{
					bGo = false;
					VELRETORMessageBox.Show(fParentDir, ResourceMain.CopyNoFreeSpace);
					this.miCancel_Command();
				}
				
			}
			catch(System.Exception ex)
			{
				//error write to log
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, "Copy error1:"+ex.Message);
			}
			return bGo;
		}
		/// <summary>
		/// Stores and shows the destination, then picks the free space to test. It returns true
		/// even after an exception.
		/// </summary>
		public bool PerformSetDesFileName(FileInfo fi)
		{
			bool bGo = true;
			try
			{
				destFile = fi.FullName;
				DestLabel.Text = ResourceMain.CopyTo+": "+fi.FullName;
				
				// Starts from the parent's free space and switches to the other window's free
				// space when its folder and the destination share their first three characters,
				// compared case-insensitively.
				ufreeSpace = fParent.DiskFreeSpace;
				if(!bDeleteMode && fParent.OtherWindow != null)
				{
					string path = fParent.OtherWindow.Folder;
					if(path.Length >3)
						path = path.Substring(0, 3);
					string path2 = fi.FullName;
					if(path2.Length >3)
						path2 = path2.Substring(0, 3);

					if(path.ToLower() == path2.ToLower())//other drive
						ufreeSpace=fParent.OtherWindow.DiskFreeSpace;
				}
				bGo = true;
				
			}
			catch(System.Exception ex)
			{
				//error write to log
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, "Copy error1:"+ex.Message);
			}
			return bGo;
		}
		/// <summary>
		/// Asks Yes/No/All/Cancel for the existing destFile, then refocuses this form and restores
		/// its softkey menu. Yes is returned if showing the box throws.
		/// </summary>
		public VELRETORDialogResult PerformSetOverWrite()
		{
			try
			{
				VELRETORDialogResult ret = VELRETORMessageBox.Show(fParentDir,
					destFile+"\r\n"+global::CalraDor.ResourceMain.CopyExistsFile,
					global::CalraDor.ResourceMain.CopyOverwrite+"?",
                    VELRETORMessageBoxButtons.YesNoAllCancel,
					VELRETORMessageBoxIcon.Warning,
					VELRETORMessageBoxDefaultButton.Button1);
			
				this.Focus();
				if(softkeyForm != null)
					softkeyForm.softkey.Menu = skeyAllMenu;

				return ret;
			
				
			}
			catch(System.Exception ex)
			{
				//error write to log
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, "Copy error2:"+ex.Message);
			}
			return VELRETORDialogResult.Yes;
		}

		/// <summary>
		/// Shows an OK/Cancel warning; Cancel aborts the whole job through miCancel_Command.
		/// </summary>
		public void PerformSetMessage(string text, string caption)
		{
			try
			{
				VELRETORDialogResult ret = VELRETORMessageBox.Show(this.fParentDir,
					text,caption,
					VELRETORMessageBoxButtons.OKCancel,
					VELRETORMessageBoxIcon.Warning,
					VELRETORMessageBoxDefaultButton.Button1);

				if(ret == VELRETORDialogResult.Cancel)
				{
					this.miCancel_Command();
				}
			
				this.Focus();
				if(softkeyForm != null)
					softkeyForm.softkey.Menu = skeyAllMenu;
			
				
			}
			catch(System.Exception ex)
			{
				//error write to log
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, "Copy error3:"+ex.Message);
			}
		}
		/// <summary>
		/// Sets the overall bar's maximum and resets it to 0 only for positive totals. The counter
		/// label is always rewritten, e.g. "0/5".
		/// </summary>
		public void PerformSetMAX(int  sumSize)
		{
			if(sumSize >0)
			{
				progressBar2.Maximum = sumSize;
				progressBar2.Value = 0;
			}
			labelSum.Text = progressBar2.Value+"/"+progressBar2.Maximum;
		}
		/// <summary>
		/// Advances the overall bar without passing its maximum and updates the counter and the
		/// percent label. The percent uses integer division, so 3 of 8 shows 37%.
		/// </summary>
		public void PerformStepItMAX()
		{
			try
			{
				if(progressBar2.Value+1 <= progressBar2.Maximum)
					progressBar2.Value++;

				labelSum.Text = progressBar2.Value+"/"+progressBar2.Maximum;

				if(progressBar2.Maximum != 0)
				{
					int tmp = 100 * progressBar2.Value / (progressBar2.Maximum);
					labelPercentDes.Text = tmp.ToString() +"%";
				}
			
				
			}
			catch(System.Exception ex)
			{
				//error write to log
				VELRETOREventClass.EventSetMsgFromCSharpFire(this.Index, 9, (int)MemoryText.Line.LineProgResult, "Copy error4:"+ex.Message);
			}
		}

		/// <summary>
		/// Reloads the other window at its focused file, only when refresh-after-copy is enabled
		/// and that window exists.
		/// </summary>
		public void RefreshDestWndFunc()
		{
			if(DirectoryWnd.EnabledCopyFinishRefresh && fParent != null && fParent.OtherWindow != null)
			{
				fParent.OtherWindow.RefreshListViewGoFolder(fParent.OtherWindow.FocusedFile);
			}
		}
		/// <summary>
		/// Same stepping and integer percent as PerformStepItMAX, but for the per-step bar and
		/// source percent label.
		/// </summary>
		public void PerformStepIt()
		{
			if(progressBar1.Value+1 <= progressBar1.Maximum)
				progressBar1.Value++;

			if(progressBar1.Maximum != 0)
			{
				int tmp = 100 * progressBar1.Value / (progressBar1.Maximum);
				labelPercentSrc.Text = tmp.ToString() +"%";
			}
		}
		/// <summary>
		/// Puts the per-step bar back to zero for the next round of steps.
		/// </summary>
		public void PerformResetProgressBar()
		{
			progressBar1.Value = 0;
			labelPercentSrc.Text = "0%";
		}
		#endregion Performs
		#region Control Command
		private void buttonCancel_MouseUp(object sender, MouseEventArgs e)
		{
			if(!bWasClick)
				miCancel_Command();
		}
		private void buttonCancel_MouseDown(object sender, MouseEventArgs e)
		{
			bWasClick = false;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			bWasClick = true;
			miCancel_Command();

		}
		#endregion Control Command
		#region Menu
		/// <summary>
		/// Sets Break here and on the parent's delete or copy worker, depending on the mode, then
		/// closes the dialog, which ends ShowDialog in ShowProcess.
		/// </summary>
		private void miCancel_Command()
		{
			Break = true;
			if(bDeleteMode)
				fParent.theDelClass.Break = true;
			else
				fParent.theCopyClass.Break = true;
				

			this.Close();
		}
		#endregion Menu Command
		#region Hardkey-Button
		/// <summary>
		/// Escape, Enter and Space cancel. Every key, including those three, is also forwarded to
		/// the softkey form.
		/// </summary>
		private void buttonCancel_KeyDown(object sender, KeyEventArgs e)
		{
			
			if(e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
			{
				this.miCancel_Command();
			}
			if(softkeyForm != null)
			{
				softkeyForm.OnKeyDown(sender, e);
			}
		}
		private void buttonCancel_KeyUp(object sender, KeyEventArgs e)
		{
			if(softkeyForm != null)
			{
				softkeyForm.OnKeyUp(sender, e);
			}
		}
		#endregion Hardkey-Button
	}
}
