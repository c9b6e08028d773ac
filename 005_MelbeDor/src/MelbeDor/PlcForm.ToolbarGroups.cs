/*
 * Prepares the editor form when it loads and fills the ladder element toolbars. Loading branches
 * on PCVersion: the PC build gets a compile item and window-colored lists, while the other build
 * gets start, stop and green-state items, loses the spreadsheet items, has saving disabled and
 * applies form colors. Both builds then set scale, splitter and tab colors and subscribe to
 * changes in the symbol list. The symbol list handlers tie selection to the reference search,
 * double click to renaming, and edits to Modified and the shared symbol table. Each Create method
 * fills one toolbar group with icons that pair an image, a ladder element type and a cursor type,
 * and makes its first icon the group's Icon.
 */
namespace MelbeDor {
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using CalraDor;
	using TelmeDor;

	using MelbeDor.Icons;

	public partial class PlcForm:CalraDor.TouchForm {

		#region DataGrid

		private void PlcForm_Load(object sender, System.EventArgs e) {
			//set options and enable buttons
			if(PCVersion) {
				// The F7 hint is appended to the compile item's text. The Add calls in both
				// branches build the Run menu, so their order is the order of its items.
				this.miComp.Text += "  (F7)";
				this.miRun.MenuItems.Add(this.miComp);
				this.miRun.MenuItems.Add(this.miCodeBox);
				this.miComp.Enabled = true;
				
				// On the PC build the lists and text boxes take the standard window background
				// instead of the form colors set in the other branch.
				this.comboBox1.BackColor = SystemColors.Window;
				this.CrossReferenceList.BackColor = SystemColors.Window;
				this.reviewBox.BackColor = SystemColors.Window;
				this.summaryBox.BackColor = SystemColors.Window;
				this.fSymbolicView.BackColor = SystemColors.Window;
			} else {
				this.miRun.MenuItems.Add(this.miStart);
				this.miRun.MenuItems.Add(this.miStop);
				this.miRun.MenuItems.Add(this.miCodeBox);
				this.miRun.MenuItems.Add(MiGreenEn);
				
				// The spreadsheet items are removed from the File menu rather than disabled, so
				// this build does not show them. Stop starts enabled and start disabled, and both
				// save items are disabled.
				this.miFile.MenuItems.Remove(miImport_xls);
				this.miFile.MenuItems.Remove(miExport_xls);
				this.miStart.Enabled = false;
				this.miStop.Enabled = true;
				this.miSave.Enabled = false;
				this.miSaveAs.Enabled = false;
				
				this.ApplyFormColors();				
			}
			// The steps from here on run for both builds.
			SetSavedScale();
			
			splitterInPanelRight.BackColor = SystemColors.ActiveCaption;
			splitter1.BackColor = SystemColors.ActiveCaption;
			splitter2.BackColor = SystemColors.ActiveCaption;
			
			for(int i=0; i<tabControl1.TabPages.Count; i++)
				tabControl1.TabPages[i].BackColor = VELRETORColors.ActiveBackColor;

			for(int i=0; i<tabControl2.TabPages.Count; i++)
				tabControl2.TabPages[i].BackColor = VELRETORColors.ActiveBackColor;
			
			tabControl1.BackColor = VELRETORColors.ActiveBackColor;
			tabControl2.BackColor = VELRETORColors.ActiveBackColor;
			
			// This runs after both branches, so on the PC build it replaces the Window color just
			// given to comboBox1.
			comboBox1.BackColor = VELRETORColors.EditBackColor;
			
			// The handler is attached only at the end of Load, so modifications to the list before
			// then do not reach fSymbolicView_Eventmodify.
			fSymbolicView.Eventmodify += fSymbolicView_Eventmodify;
		}
		
		
		/// <summary>
		/// Every selection change in the symbol list runs the find-all-references command with the
		/// same sender and arguments.
		/// </summary>
		private void SymbolicView_SelectedIndexChanged(object sender, System.EventArgs e) {
			miSymFindAllRef_Click(sender, e); //find all references
		}
		
		private void fSymbolicView_DoubleClick(object sender, EventArgs e) {
			EditSymbolicNameButton_Command();
		}
		
		/// <summary>
		/// Marking Modified here makes edits in the symbol list count as unsaved program changes.
		/// </summary>
		private void fSymbolicView_Eventmodify(EventArgs e) {
			this.Modified = true;
			// the names of the rungs are looked up in the table whose symbols the editor changes
			CPlcSymbTable.PlcSymbTable = fSymbolicView.PlcSymbTable;
		}
		
		/// <summary>
		/// When the list loses focus, the first selected row is painted ControlDark so the
		/// selection stays visible.
		/// </summary>
		private void fSymbolicView_LostFocus(object sender, EventArgs e) {
			if(fSymbolicView.SelectedIndices.Count>0)
				fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].BackColor = SystemColors.ControlDark;
		}
		
		/// <summary>
		/// The list background is restored only if the row still has the ControlDark set by
		/// LostFocus, so any other color the row has is left alone.
		/// </summary>
		private void fSymbolicView_GotFocus(object sender, EventArgs e) {
			if(fSymbolicView.SelectedIndices.Count>0 && 
			   fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].BackColor == SystemColors.ControlDark)
				fSymbolicView.Items[fSymbolicView.SelectedIndices[0]].BackColor = fSymbolicView.BackColor;
		}
		#endregion

		#region creation of the symbols and connections on the toolbar

		/// <summary>
		/// Adds ten line-drawing entries in the order Right, Down, Left, Up, Vertical, SimpleLine,
		/// NormalL, LForm, Closed, Opened. Unlike every other group, each entry here gets its own
		/// NCursor value. To add an element, repeat the four-step block; its place in iconList
		/// follows the order of the Add calls.
		/// </summary>
		private void CreateLineGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ABMPIcon;
			ti.Elem = typeof(Elements.Right);
			ti.Cursor_type = NCursor.ODBC;
			this.lineGroup.iconList.Add(ti);
			// Only the first entry of a group is also assigned to the group's Icon, and every
			// Create method follows this rule.
			this.lineGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.TBMPIcon; 
			ti.Elem = typeof(Elements.Down);
			ti.Cursor_type = NCursor.SYMBOL;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.BBMPIcon; 
			ti.Elem = typeof(Elements.Left);
			ti.Cursor_type = NCursor.PRINT;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.UpsideDnTBMPIcon;
			ti.Elem = typeof(Elements.Up);
			ti.Cursor_type = NCursor.UPSIDEDOWN;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.VerticalIcon;
			ti.Elem = typeof(Elements.Vertical);
			ti.Cursor_type = NCursor.TARGET;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.SimpleLineIcon; 
			ti.Elem = typeof(Elements.SimpleLine);
			ti.Cursor_type = NCursor.AREA;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NormalLIcon;
			ti.Elem = typeof(Elements.NormalL);
			ti.Cursor_type = NCursor.RCORNER;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.LBMPIcon; 
			ti.Elem = typeof(Elements.LForm);
			ti.Cursor_type = NCursor.LCORNER;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ClosedBMPIcon; 
			ti.Elem = typeof(Elements.Closed);
			ti.Cursor_type = NCursor.VERTICALPANEL;
			this.lineGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.OpenedBMPIcon; 
			ti.Elem = typeof(Elements.Opened);
			ti.Cursor_type = NCursor.HORIZONTALPANEL;
			this.lineGroup.iconList.Add(ti);
		}

		/// <summary>
		/// Adds seven entries. Out and OutNot carry their own cursor values, CIRCLE and NESW, while
		/// the remaining five, Set through Section, share NONWR.
		/// </summary>
		private void CreateOutsGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.OutBmpIcon; 
			ti.Elem = typeof(Elements.Out);
			ti.Cursor_type = NCursor.CIRCLE;
			this.outsGroup.iconList.Add(ti);
			// Out, as the first entry, is also the outs group's Icon.
			this.outsGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.OutNotIcon; 
			ti.Elem = typeof(Elements.OutNot);
			ti.Cursor_type = NCursor.NESW;
			this.outsGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.SetIcon; 
			ti.Elem = typeof(Elements.Set);
			ti.Cursor_type = NCursor.NONWR;
			this.outsGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ResetIcon; 
			ti.Elem = typeof(Elements.Reset);
			ti.Cursor_type = NCursor.NONWR;
			this.outsGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.DifuIcon; 
			ti.Elem = typeof(Elements.Difu);
			ti.Cursor_type = NCursor.NONWR;
			this.outsGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.DifdIcon; 
			ti.Elem = typeof(Elements.Difd);
			ti.Cursor_type = NCursor.NONWR;
			this.outsGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.SectionIcon; 
			ti.Elem = typeof(Elements.Section);
			ti.Cursor_type = NCursor.NONWR;
			this.outsGroup.iconList.Add(ti);
		}

		/// <summary>
		/// Adds six entries from Tmr to Shtr, all with NONWR, with Tmr as the group's Icon.
		/// </summary>
		private void CreateTimGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.TmrIcon; 
			ti.Elem = typeof(Elements.Tmr);
			ti.Cursor_type = NCursor.NONWR;
			this.timGroup.iconList.Add(ti);
			this.timGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.TmdIcon; 
			ti.Elem = typeof(Elements.Tmd);
			ti.Cursor_type = NCursor.NONWR;
			this.timGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.TpulseIcon; 
			ti.Elem = typeof(Elements.Tpulse);
			ti.Cursor_type = NCursor.NONWR;
			this.timGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewCntIcon;
			ti.Elem = typeof(Elements.NewCnt);
			ti.Cursor_type = NCursor.NONWR;
			this.timGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewCntrIcon; 
			ti.Elem = typeof(Elements.NewCntR);
			ti.Cursor_type = NCursor.NONWR;
			this.timGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ShtrIcon; 
			ti.Elem = typeof(Elements.Shtr);
			ti.Cursor_type = NCursor.NONWR;
			this.timGroup.iconList.Add(ti);
		}
		
		/// <summary>
		/// Adds six entries: CompareRelay first, then Cne, Clt, Cle, Cgt, Cge. Image and type are
		/// paired by hand, so an image name need not match its element, as CprIcon with
		/// CompareRelay shows.
		/// </summary>
		private void CreateFixCompGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CprIcon; 
			ti.Elem = typeof(Elements.CompareRelay);
			ti.Cursor_type = NCursor.NONWR;
			this.fixcompGroup.iconList.Add(ti);
			this.fixcompGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CneIcon; 
			ti.Elem = typeof(Elements.Cne);
			ti.Cursor_type = NCursor.NONWR;
			this.fixcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CltIcon; 
			ti.Elem = typeof(Elements.Clt);
			ti.Cursor_type = NCursor.NONWR;
			this.fixcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CleIcon; 
			ti.Elem = typeof(Elements.Cle);
			ti.Cursor_type = NCursor.NONWR;
			this.fixcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CgtIcon; 
			ti.Elem = typeof(Elements.Cgt);
			ti.Cursor_type = NCursor.NONWR;
			this.fixcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CgeIcon; 
			ti.Elem = typeof(Elements.Cge);
			ti.Cursor_type = NCursor.NONWR;
			this.fixcompGroup.iconList.Add(ti);
		}
		
		/// <summary>
		/// Adds six entries that follow the fixcomp group in the same order (eq, ne, lt, le, gt,
		/// ge), with Fleq as the group's Icon.
		/// </summary>
		private void CreateFloatCompGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FleqIcon; 
			ti.Elem = typeof(Elements.Fleq);
			ti.Cursor_type = NCursor.NONWR;
			this.floatcompGroup.iconList.Add(ti);
			this.floatcompGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FlneIcon; 
			ti.Elem = typeof(Elements.Flne);
			ti.Cursor_type = NCursor.NONWR;
			this.floatcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FlltIcon; 
			ti.Elem = typeof(Elements.Fllt);
			ti.Cursor_type = NCursor.NONWR;
			this.floatcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FlleIcon; 
			ti.Elem = typeof(Elements.Flle);
			ti.Cursor_type = NCursor.NONWR;
			this.floatcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FlgtIcon; 
			ti.Elem = typeof(Elements.Flgt);
			ti.Cursor_type = NCursor.NONWR;
			this.floatcompGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FlgeIcon; 
			ti.Elem = typeof(Elements.Flge);
			ti.Cursor_type = NCursor.NONWR;
			this.floatcompGroup.iconList.Add(ti);
		}
		
		/// <summary>
		/// Adds six entries in pairs of a plain element and its "f" counterpart: Msg and MsgFloat,
		/// Alr and Alrf, Rem and Remf. Msg is the group's Icon.
		/// </summary>
		private void CreateMsgGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MsgIcon; 
			ti.Elem = typeof(Elements.Msg);
			ti.Cursor_type = NCursor.NONWR;
			this.msgGroup.iconList.Add(ti);
			this.msgGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MsgfIcon; 
			ti.Elem = typeof(Elements.MsgFloat);
			ti.Cursor_type = NCursor.NONWR;
			this.msgGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.AlrIcon; 
			ti.Elem = typeof(Elements.Alr);
			ti.Cursor_type = NCursor.NONWR;
			this.msgGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.AlrfIcon; 
			ti.Elem = typeof(Elements.Alrf);
			ti.Cursor_type = NCursor.NONWR;
			this.msgGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.RemIcon; 
			ti.Elem = typeof(Elements.Rem);
			ti.Cursor_type = NCursor.NONWR;
			this.msgGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.RemfIcon; 
			ti.Elem = typeof(Elements.Remf);
			ti.Cursor_type = NCursor.NONWR;
			this.msgGroup.iconList.Add(ti);
		}

		/// <summary>
		/// Adds sixteen entries, the largest group. It includes FPMov, so an element's group is set
		/// only by which Create method adds it, not by its name prefix.
		/// </summary>
		private void CreateMovGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MovIcon; 
			ti.Elem = typeof(Elements.Mov);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			this.movGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MvnIcon; 
			ti.Elem = typeof(Elements.Mvn);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPMovIcon; 
			ti.Elem = typeof(Elements.FPMov);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.AshlIcon; 
			ti.Elem = typeof(Elements.Ashl);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.AshrIcon; 
			ti.Elem = typeof(Elements.Ashr);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ArtlIcon; 
			ti.Elem = typeof(Elements.Artl);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ArtrIcon; 
			ti.Elem = typeof(Elements.Artr);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			// The image and type names differ in case here (MacrIcon with MacR, MacwIcon with
			// MacW), so check both when renaming.
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MacrIcon; 
			ti.Elem = typeof(Elements.MacR);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MacwIcon; 
			ti.Elem = typeof(Elements.MacW);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.RegWIcon; 
			ti.Elem = typeof(Elements.RegW);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MaxWIcon; 
			ti.Elem = typeof(Elements.MaxW);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.SchWIcon; 
			ti.Elem = typeof(Elements.SchW);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.ScpIcon; 
			ti.Elem = typeof(Elements.Scp);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
		
			// MoveCommand, MRead and MWrite close the group and appear after Scp in iconList.
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MoveCommandIcon; 
			ti.Elem = typeof(Elements.MoveCommand);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MReadIcon; 
			ti.Elem = typeof(Elements.MRead);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MWriteIcon; 
			ti.Elem = typeof(Elements.MWrite);
			ti.Cursor_type = NCursor.NONWR;
			this.movGroup.iconList.Add(ti);
		}

		/// <summary>
		/// Adds fourteen entries: NewAdd to NewDiv first, then Add, Subtract, Multiply, Divide,
		/// Neg, NewAnd, NewOr, NewXor, Compare and Cmpx. NewAdd is the group's Icon.
		/// </summary>
		private void CreateAdbGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewAddIcon; 
			ti.Elem = typeof(Elements.NewAdd);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			this.adbGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewSubIcon; 
			ti.Elem = typeof(Elements.NewSub);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewMulIcon; 
			ti.Elem = typeof(Elements.NewMul);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewDivIcon; 
			ti.Elem = typeof(Elements.NewDiv);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.AddIcon;
			ti.Elem = typeof(Elements.Add);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.SubtractIcon; 
			ti.Elem = typeof(Elements.Subtract);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.MultiplyIcon; 
			ti.Elem = typeof(Elements.Multiply);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.DivideIcon; 
			ti.Elem = typeof(Elements.Divide);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NegIcon; 
			ti.Elem = typeof(Elements.Neg);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewAndIcon;
			ti.Elem = typeof(Elements.NewAnd);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewOrIcon;
			ti.Elem = typeof(Elements.NewOr);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.NewXorIcon; 
			ti.Elem = typeof(Elements.NewXor);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CMPIcon; 
			ti.Elem = typeof(Elements.Compare);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.CmpxIcon; 
			ti.Elem = typeof(Elements.Cmpx);
			ti.Cursor_type = NCursor.NONWR;
			this.adbGroup.iconList.Add(ti);
		}

		/// <summary>
		/// Adds fifteen entries, all NONWR, with FPAdd as the group's Icon. The four arithmetic
		/// entries come first, then FPCmp, FPPwr, FPSqrt, the trigonometric ones, FPExp and FPLog.
		/// </summary>
		private void CreateFloatGroup() {
			ToolBarIcon ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPAddIcon; 
			ti.Elem = typeof(Elements.FPAdd);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			this.floatGroup.Icon = ti;
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPSubtractIcon; 
			ti.Elem = typeof(Elements.FPSubtract);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPMultiplyIcon; 
			ti.Elem = typeof(Elements.FPMultiply);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPDivideIcon; 
			ti.Elem = typeof(Elements.FPDivide);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPCompareIcon; 
			// FPCompareIcon is paired with Elements.FPCmp, and below FPlogIcon with FPLog, so the
			// image and type names must be matched by hand.
			ti.Elem = typeof(Elements.FPCmp);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPPwrIcon; 
			ti.Elem = typeof(Elements.FPPwr);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPSqrtIcon; 
			ti.Elem = typeof(Elements.FPSqrt);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPSinIcon; 
			ti.Elem = typeof(Elements.FPSin);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPCosIcon; 
			ti.Elem = typeof(Elements.FPCos);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPTanIcon; 
			ti.Elem = typeof(Elements.FPTan);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPAsinIcon; 
			ti.Elem = typeof(Elements.FPAsin);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPAcosIcon; 
			ti.Elem = typeof(Elements.FPAcos);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPAtanIcon; 
			ti.Elem = typeof(Elements.FPAtan);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPExpIcon; 
			ti.Elem = typeof(Elements.FPExp);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
			
			ti = new ToolBarIcon();
			ti.MyImage = LadderImages.FPlogIcon; 
			ti.Elem = typeof(Elements.FPLog);
			ti.Cursor_type = NCursor.NONWR;
			this.floatGroup.iconList.Add(ti);
		}
		#endregion
	}
}
