/*
 * A touch form that shows macro and system variables for one channel in an editable list and
 * forwards menu commands to virtual hooks that are empty here, so derived forms supply scrolling,
 * import, export, clearing and column-width handling. The constructor wires the menus, reads the
 * channel's default number format and styles the list. OnLoad restores column widths, applies
 * derived-form properties and replays any jump index stored by SetJumpState, and OnClosed stores
 * the widths again. The option flags are static and shared by every open instance, so OnActivated
 * copies them back into the menu check marks. GetVariablesValue turns a variable name or number
 * into display text.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using TelmeDor;
using AlnoTo;
using Direct = AlnoTo.Direct;
using CalraDor;
using MiriRel;
using AlnoTo.Parameters;

namespace SyroNex
{
	public partial class FVarCommon : TouchForm
	{
		private bool bThickColumn = true;			// Rámeček

		/// <summary>
		/// Owner that handles saving, undo/redo lists and the undo/redo window. DisposeAll sets it
		/// to null, which is why undo, redo and OnActivated check it first.
		/// </summary>
		public CVariable parent;		// parent access

		/// <summary>
		/// Static, so toggling either option on one window changes it for every window of this
		/// type. OnActivated resyncs the menu checks.
		/// </summary>
		public static bool EnableNrFormat = true;
		public static bool EnableNextCell = true;
		/// <summary>
		/// -1 means no pending jump. SetJumpState stores the value so OnLoad can replay it once the
		/// list exists.
		/// </summary>
		private int saveJumpIndex = -1;
		public System.Drawing.Size WindowsSize = new Size(0,0);
		protected readonly int scrollwidth = Config.SizeScroll;

		private string strFormatDigitDef = "";
		protected string FormatDigitDefault { get { return strFormatDigitDef; } }

		public FVarCommon(CVariable initParent, int initIndex, int initChIndex, FormClassEnum initFormclass, string initComment)
		{
			InitializeComponent();
			EnableChWinAuto = true;
			AutoScroll = false;
			captionBar.MoveBtnVisible = true;
			TimerInterval = 500;
			TimerEnabled = true;
			this.Index = initIndex;
			this.FormClass = initFormclass;
			ChannelIndex = initChIndex;
			this.Comment = initComment;
			parent = initParent;
			Font = new Font(Config.FontNameForm, 12f, Config.FontStyleText);
			velretorSaveFileDialog1.SetParentForm(this);
			velretorOpenFileDialog1.SetParentForm(this);
			// Takes the shared flag at creation so a new window follows the choice made in earlier
			// windows.
			dataListViewVar.EnterToNext = EnableNextCell;
			dataListViewVar.ScrollBarVTop = Config.ScrollBarVertivalTop;
			SetLanguageModified();
			// The designer sets no handler for this item, so the handler is attached here.
			misubviewvar2.Type = (VelretorMenuItem.tItemMode)1;
			misubviewvar2.Command += new VelretorMenuItem.tCommand(misubviewvar2_Command);
			misubviewvar3.Text = FVarCommon_Language.VariablesEnterToNext;
			misubviewvar3.Checked = EnableNextCell;
			dataListViewVar.EnableRowGoto = true;
			dataListViewVar.EventRowGotoChanging += new System.EventHandler(dataListViewVar_EventRowGotoChanging);
			dataListViewVar.RowGotoText = CommonText.TextJumpRow + " (#):";
			SetMyFormStyle();
			SendShowKeyboardVisible = true;
			// ChannelIndex was set above, which already ran this, so this call repeats it.
			GetDefaultFormatIndex();
			// bThickColumn starts as true and no shown code changes it, so this block always runs
			// and SetMyFormStyle always uses white borders.
			if(bThickColumn)
			{
				dataListViewVar.SelectFullRow = true;
				dataListViewVar.SelectFullRowSameColor = true;
				dataListViewVar.EnabledThickFrame = true;
				dataListViewVar.EnabledThickColumn = true;
			}
		}

		/// <summary>
		/// Builds a .NET fixed-point format string from the channel's increment digits, with at
		/// least three decimals. For example, an increment of 4 gives "F4" and 1 gives "F3". If the
		/// channel has no entry, the default 3 gives "F3". Any exception leaves an empty format.
		/// </summary>
		private void GetDefaultFormatIndex()
		{
			try
			{
				int nNum = 3;
				if(Params.ChIncrement.Length > ChannelIndex)
				{ nNum = Params.ChIncrement[ChannelIndex]; }
				strFormatDigitDef = "F" + nNum;
				if(nNum < 3)
				{ strFormatDigitDef = "F3"; }
			}
			catch
			{ strFormatDigitDef = ""; }
		}


		public override System.Drawing.Font Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;
				// The list is null before InitializeComponent creates it and after DisposeAll
				// clears it, so the font is passed on only while it exists.
				if(dataListViewVar != null)
				{ dataListViewVar.Font = value; }
			}
		}

		public override int ChannelIndex
		{ 
			get {return base.ChannelIndex;}
			// Changing the channel recomputes the default digit format, because the increment is
			// read per channel.
			set 
			{ 
				base.ChannelIndex = value;
				GetDefaultFormatIndex();
			}
		}

		public override void DoResizeControls()
		{
		}

		public override void StoreOriginalSizes()
		{ }

        //****************************************************************************
        public override void SetFormStyle()
        {
            base.SetFormStyle();
            SetMyFormStyle();
        }

		/**************************************************************/
		/**************************************************************/
		private void SetMyFormStyle()
		{
			SuspendLayout();
			Color nColor = Display.ColorActiveBorder;
			Color nColorHeaderBoarder = Display.ColorHeaderBorder;
			if(bThickColumn)
			{
				nColor = Color.White;
				nColorHeaderBoarder = Color.White;
			}

            dataListViewVar.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, 
			                           Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm,
			                          Display.ColorActiveCaptionText, Display.ColorActiveCaption, nColor, nColorHeaderBoarder,
			                          Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);
			ResumeLayout();
		}

		/// <summary>
		/// Returns true only when a non-negative index was scrolled to. A negative index, or an
		/// exception thrown by ScrollJump, falls through to the base result. The index is stored
		/// first so OnLoad can apply it again.
		/// </summary>
		public override bool SetJumpState(int jumpIndex)
		{
			try
			{
				saveJumpIndex = jumpIndex;
				if(jumpIndex > -1)
				{ 
					ScrollJump(jumpIndex, true); 
					return true; 
				}
			}
			catch
			{ }
			return base.SetJumpState(jumpIndex);
		}

		void dataListViewVar_EventRowGotoChanging(object sender, EventArgs e)
		{
			try
			{
				// A negative goto value means no row was entered. bFirstLine false tells
				// ScrollJump that this jump came from the list, not from SetJumpState.
				if(dataListViewVar.RowGotoValue > -1)
				{ ScrollJump(dataListViewVar.RowGotoValue, false); }
			}
			catch
			{ }
		}

		protected virtual void ScrollJump(int value, bool bFirstLine)
		{ }

		/**************************************************************/
		/**************************************************************/
		protected string GetVariablesValue(string varname)
		{
			int varnum;
			double valuereal = 0;
			CMath.IntBits intbits;
			byte inulls = 0;
			int SysDataType = 0;

			if(varname.Length > 0)
			{
				if(varname[0] == '_')
				{
					varnum = Direct.Channel.MacroVariables.GetSysByName(varname, this.ChannelIndex, ref valuereal, ref inulls, SysDataType);
					if(varnum == (int)eVariableMode.VAR_Exist)
					{
						intbits.IntNumber = inulls;
						// When the lookup does not report VAR_Exist, the original name is returned
						// unchanged.
						if(intbits[(int)eVariableBitNull.nim])
						{ varname = ""; }
						else
						{
							if(intbits[(int)eVariableBitText.str])
							{ varname = "I" + valuereal.ToString().Replace(",", "."); }
							else
							{
								varname = valuereal.ToString().Replace(",", ".");
							}
						}
					}
				}
				else
				{
					int nIndexVarNumber;
					if(!int.TryParse(varname, out nIndexVarNumber))
					{ return("#" + varname); }
					if(nIndexVarNumber == 0)
					{ return(""); }
					if(nIndexVarNumber <= 33 && nIndexVarNumber > 0)
					{
						// The macro level comes from the level table's second slot, or from its
						// first slot when the channel's Mdi state is 1.
						int nIndex	 = 1;
						if(AlnoTo.Channel.State.ChMemState[ChannelIndex].Mdi == 1)
 						{ nIndex = 0; }
 						int MacroLevelIndex = AlnoTo.Channel.Programs.ChProgLevelMdiAut[ChannelIndex, nIndex].MacroLevel;
						// When the direct read does not return 1, the value and null bits come
						// from the cached table at the same level and channel.
						if(Direct.Channel.MacroVariables.GetMacroLocalVar(nIndexVarNumber, MacroLevelIndex, ChannelIndex, ref valuereal, ref inulls) == 1)
						{ intbits.IntNumber = inulls; }
 						else
 						{
 							valuereal = TortaTro.TortaTro.Variable33.Value[nIndexVarNumber, MacroLevelIndex, ChannelIndex];
 							intbits.IntNumber = TortaTro.TortaTro.Variable33.Null[nIndexVarNumber, MacroLevelIndex, ChannelIndex];
 						}
						varnum = (int)eVariableMode.VAR_Exist;
					}
					else if(nIndexVarNumber <= 499 && nIndexVarNumber > 99)
					{
                        if (Direct.Channel.MacroVariables.GetMacroGlobalVar(nIndexVarNumber, ChannelIndex, ref valuereal, ref inulls) == 1)
                        { intbits.IntNumber = inulls; }
						else
						{
							valuereal = TortaTro.TortaTro.Variable100.Value[nIndexVarNumber, ChannelIndex];
							intbits.IntNumber = TortaTro.TortaTro.Variable100.Null[nIndexVarNumber, ChannelIndex];
						}
						varnum = (int)eVariableMode.VAR_Exist;
					}
					else if(nIndexVarNumber <= 999 && nIndexVarNumber > 499)
					{
                        if (Direct.Channel.MacroVariables.GetMacroGlobalVar(nIndexVarNumber, ChannelIndex, ref valuereal, ref inulls) == 1)
                        { intbits.IntNumber = inulls; }
						else
						{
							valuereal = TortaTro.TortaTro.Variable500.Value[nIndexVarNumber, ChannelIndex];
							intbits.IntNumber = TortaTro.TortaTro.Variable500.Null[nIndexVarNumber, ChannelIndex];
						}
						varnum = (int)eVariableMode.VAR_Exist;
					}
					else
					{
						varnum = Direct.Channel.MacroVariables.GetSysByVal(nIndexVarNumber, this.ChannelIndex, ref valuereal, ref inulls, SysDataType);
						intbits.IntNumber = inulls;
					}
					// Only the GetSysByVal branch can leave varnum other than VAR_Exist. In that
					// case the number text, such as "50", is returned.
					if(varnum == (int)eVariableMode.VAR_Exist)
					{
						if(intbits[(int)eVariableBitNull.nim])
						{ varname = ""; }
						else
						{
							if(intbits[(int)eVariableBitText.str])
							{ varname = "I" + valuereal.ToString().Replace(",", "."); }
							else
							{
								varname = valuereal.ToString().Replace(",", ".");
							}
						}
					}
				}
			}
			return(varname);
		}

		public virtual void miviewvarnew_Command()
		{ }

		public virtual void SetControlProperties()
		{
	
		}

		/// <summary>
		/// Widths are read before derived properties are applied, and the stored jump runs last so
		/// it scrolls the finished list.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			ColumnsWidthsGet();
			SetControlProperties();
			SetJumpState(saveJumpIndex);
			base.OnLoad(e);
		}

		public virtual void miviewvarexp_Command()
		{
			ExportAll(ref velretorSaveFileDialog1); 
		}

		private void miviewvarimp_Command()
		{
			try
			{
				// Clearing FileName each time keeps the previous file from being preselected.
				// Errors, including ones from ImportNcFile, appear in a message box titled with
				// the import menu text.
				velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterVelretor;
				velretorOpenFileDialog1.FileName = "";
				if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.ImportNcFile(velretorOpenFileDialog1.FileName);
                }
			}
            catch (Exception ex)
            { VELRETORMessageBox.Show(this, ex.Message, FVarCommon_Language.MenuTextVarimp); }
		}

		protected override void OnDragDropPrivate(string[] filenames, int dropevent)
		{
            try
            {
                // Only the first dropped file is considered, and only a ".velretor" extension in
                // any letter case is imported. An empty array throws, which is caught and shown.
                // The base handler runs in every case.
                System.IO.FileInfo fi = new System.IO.FileInfo(filenames[0]);
                if (fi.Extension.ToLower() == ".velretor")
                {
                    ImportNcFile(filenames[0]);
                }
            }
            catch (Exception ex)
            { VELRETORMessageBox.Show(this, ex.Message, FVarCommon_Language.MenuTextVarimp); }
			base.OnDragDropPrivate(filenames, dropevent);
		}

		public virtual void ExportAll(ref FileDialogSaveNew velretorSaveFileDialog)
		{ }

		public virtual void ImportAll(ref FileDialogOpenNew velretorOpenFileDialog)
		{ }

        public virtual void ImportNcFile(string filename)
        { }

		private void miviewvarsave_Command()
		{
			parent.SaveVariables(this);
		}

		public virtual void miviewvarundo_Command()	// undo
		{
			// true asks the owner for the undo list and false for the redo list.
			if(parent != null)
			{ parent.VarUndoRedoListShow(this, ChannelIndex, true); }
		}

		public virtual void miviewvarredo_Command()	// redo
		{
			if(parent != null)
			{ parent.VarUndoRedoListShow(this, ChannelIndex, false); }
		}

		private void miviewvarnull_Command()
		{
			// The first argument picks nulling (true) or clearing (false). Both menu paths pass
			// false for the second argument.
			ClearAndNull(true, false);
		}

		private void miviewvarclear_Command()
		{
			ClearAndNull(false, false);
		}

		protected virtual void ColumnsWidthsSet()
		{
		}

		protected virtual void ColumnsWidthsGet()
		{
		}

		public virtual void ClearAndNull(bool Null, bool allways)
		{}

		public virtual void miviewvarcclear_Command()
		{ }

		private void misubNoFormat_Command()
		{
			// The check mark means "no format", so the stored flag is its inverse.
			EnableNrFormat = misubviewvar1.Checked == false;
		}

		private void misubviewvar2_Command()
		{
			// Sets a global precision switch outside this form, so the change reaches beyond this
			// window.
			TortaTro.TortaTro.EnabledRTPrecision = misubviewvar2.Checked;
		}

		private void miEnterToNext_Command()
		{
			try
			{
				EnableNextCell = misubviewvar3.Checked;
				dataListViewVar.EnterToNext = EnableNextCell;
			}
			catch
			{ }
		}

		protected override void SetLanguageModified()
		{
			if(GetAfterLoad())
			{
				FVarCommon_Language.Culture = TelmeDor.Language.Culture;
				// Headers are renamed only after the form has loaded. Two columns become value and
				// comment. More than two become numbered levels with two digits, for example
				// "Level 00" up to "Level 02" for three columns.
				if(dataListViewVar.Columns.Count == 2)
				{
					dataListViewVar.Columns[0].Text = FVarCommon_Language.Value;
					dataListViewVar.Columns[1].Text = FVarCommon_Language.Comment;
					dataListViewVar.RowHeadersText = FVarCommon_Language.Variables;
				}
				else if(dataListViewVar.Columns.Count > 2)
				{
					for(int i = 0; i < dataListViewVar.Columns.Count; i++)
					{ dataListViewVar.Columns[i].Text = FVarCommon_Language.Level + " " + i.ToString().PadLeft(2, '0'); }
					dataListViewVar.RowHeadersText = FVarCommon_Language.Variables;
				}
				dataListViewVar.InvalidateColumn();
			}
			// Menu texts are set on every call, including the constructor call before load.
			misubviewvarset.Text = FVarCommon_Language.MenuTextVarset;
			miviewvarcclear.Text = FVarCommon_Language.MenuTextVarcclear;
			miviewvarclear.Text = FVarCommon_Language.MenuTextVarclear;
			miviewvarexp.Text = FVarCommon_Language.MenuTextVarexp;
			miviewvarimp.Text = FVarCommon_Language.MenuTextVarimp;
			miviewvarnew.Text = FVarCommon_Language.MenuTextVarnew;
			miviewvarnull.Text = FVarCommon_Language.MenuTextVarnull;
			miviewvarredo.Text = FVarCommon_Language.MenuTextVarredo;
			miviewvarsave.Text = FVarCommon_Language.MenuTextVarsave;
			miviewvarundo.Text = FVarCommon_Language.MenuTextVarundo;
			misubviewvar1.Text = FVarCommon_Language.VariablesNoFormat;
			misubviewvar2.Text = FVarCommon_Language.VariablesRTFormat;
			base.SetLanguageModified();
		}

		public override void MouseWheelEvent(System.Windows.Forms.MouseEventArgs e, int Clicks, int Delta)
		{
			dataListViewVar.ScrollWheel(Clicks, Delta);
			base.MouseWheelEvent(e, Clicks, Delta);
		}

		/**************************************************************/
		/**************************************************************/
		protected override void DisposeAll()
		{
			// Each field is set to null after disposal so the null checks in the Font setter and
			// OnResize skip it. The goto handler is removed before the list is disposed.
			if(velretorOpenFileDialog1 != null)
			{velretorOpenFileDialog1.Dispose();}
			velretorOpenFileDialog1 = null;

			if(velretorSaveFileDialog1 != null)
			{velretorSaveFileDialog1.Dispose();}
			velretorSaveFileDialog1 = null;
			if(dataListViewVar != null)
			{
				dataListViewVar.EventRowGotoChanging -= new System.EventHandler(dataListViewVar_EventRowGotoChanging);
				dataListViewVar.Dispose();
			}
			dataListViewVar = null;
			
			parent = null;
			misubviewvar1.Dispose();
			misubviewvar2.Dispose();
			misubviewvar3.Dispose();
			misubviewvar4.Dispose();
			misubviewvar5.Dispose();
			misubviewvar6.Dispose();
			misubviewvar7.Dispose();
			misubviewvar8.Dispose();
			misubviewvarhlp.Dispose();
			misubviewvarset.Dispose();
			miviewvarcclear.Dispose();
			miviewvarclear.Dispose();
			miviewvarexp.Dispose();
			miviewvarimp.Dispose();
			miviewvarnew.Dispose();
			miviewvarnull.Dispose();
			miviewvarredo.Dispose();
			miviewvarsave.Dispose();
			miviewvarundo.Dispose();
			base.DisposeAll();
		}

		protected override void OnActivated(EventArgs e)
		{
			// Activating this window closes the owner's undo/redo window if it is still open.
			if(parent != null && parent.fvarundoredo != null && parent.fvarundoredo.Opened)
			{ parent.fvarundoredo.Close(); }
			try
			{
				misubviewvar1.Checked = EnableNrFormat == false;
				misubviewvar2.Checked = TortaTro.TortaTro.EnabledRTPrecision;
				// The list is updated only when the shared flag differs from this window's check,
				// which happens after another window changed it.
				if(misubviewvar3.Checked != EnableNextCell)
				{
					misubviewvar3.Checked = EnableNextCell;
					dataListViewVar.EnterToNext = EnableNextCell;
				}
			}
			catch
			{ }
			base.OnActivated(e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			ColumnsWidthsSet();
			base.OnClosed(e);
		}

		protected override void OnResize(EventArgs e)
		{
            // Runs only when the size differs from the last recorded one. It clamps the width to
            // the screen width and the height to the screen height minus the softkey and status
            // offsets. For example, on a 600-high screen with offsets 60 and 30, a height of 550
            // becomes 510. The list is then sized 2 pixels narrower than the client area.
            if (WindowsSize.Width != this.Width || WindowsSize.Height != this.Height)
            {
                if (this.Width > DisplayScreen.ScreenSize.Width)
                { this.Width = DisplayScreen.ScreenSize.Width; }
                if (this.Height > DisplayScreen.ScreenSize.Height - OffsetSoftkeyHeight - OffsetStatusHeight)
                { this.Height = DisplayScreen.ScreenSize.Height - OffsetSoftkeyHeight - OffsetStatusHeight; }
                WindowsSize = this.Size;
                if (this.dataListViewVar != null)
                {
                    dataListViewVar.Size =
                        new Size((this.ClientSize.Width - 2),
                                 (this.ClientSize.Height));
                }
                base.OnResize(e);

            }
		}
	}
}
