/*
 * Shows a dialog that lists each nesting level of the parent viewer's open program stack, lets the
 * user set a repeat count per level, and then starts a block search or a goto on the parent. The
 * constructor copies the parent's open-list entries and the active program into subList. It
 * records each entry's repeat count in maxRepeatList as that level's upper bound, and builds one
 * tree node per level. Selecting a node loads its bound and current count into numericLevel, and
 * each value change writes back to both the node text and the entry. The button or menu then sends
 * a start state, one SetRtProgramSearch call per level and an end state to the parent, posts a
 * status line and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.IO;

namespace CalraDor {
	public class VELRETORSeekForm : TouchRealForm {
		private System.Windows.Forms.TreeView treeViewLevels;
		private TelmeDor.UpDownControl numericLevel;
		private System.Windows.Forms.Panel panelSearch;
		private TelmeDor.VELRETORLabel labelText;
		private TelmeDor.VELRETORButton buttonOk;
		private TelmeDor.VelretorMenuItem miFind;
		private TelmeDor.VelretorMenuItem miGoto;
		private TelmeDor.VelretorMenuItem miSeek1;
		private TelmeDor.VelretorMenuItem miSeek2;
		private TelmeDor.VelretorMenuItem miSeek3;
		private TelmeDor.VelretorMenuItem miSeek4;
		private TelmeDor.VelretorMenuItem miLinc;
		private TelmeDor.VelretorMenuItem miLdec;
		private TelmeDor.VelretorMenuItem miSeek8;
		private TelmeDor.VelretorMenuItem miSeek9;

		/// <summary>
		/// Top-level node index of the current selection, set by treeViewLevels_AfterSelect and
		/// used by numericLevel_ValueChanged to know which node and subList entry to update.
		/// </summary>
		private int selectIndex;
		/// <summary>
		/// Marker that sits between the "i." prefix and the repeat count in each level node's text;
		/// treeViewLevels_AfterSelect parses the count after it, so node text must keep this exact
		/// format.
		/// </summary>
		private string strLevel = " Level: L";
		private Point pLocXY = new Point(0, 0);
		private int iSizeWidth;
		private int iSizeHeight;
		/// <summary>
		/// True for goto (type 0), false for search (type 1); buttonOk_Click uses it to choose
		/// which command to run.
		/// </summary>
		private bool bSearchGoto = true;
		private ViewerWnd parent;

		/// <summary>
		/// Working entries from Copy(), one per level, with the active program last; the commands
		/// read them in index order.
		/// </summary>
		private List<TelmeDor.OpenList> subList;
		/// <summary>
		/// Repeat count of each level at open time, used as numericLevel.Maximum, so with the
		/// designer Minimum of 1 a level can be set from 1 up to its starting count.
		/// </summary>
		private List<int> maxRepeatList;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// type 0 sets up goto and drops miFind, type 1 sets up search and drops miGoto; any other
		/// value keeps bSearchGoto true and both items.
		/// </summary>
		public VELRETORSeekForm(ViewerWnd parentForm, int type) {
			InitializeComponent();

			SuspendLayout();

			CloseReally = true;
			EnabledTopMost = true;

			miFind.Text = ResourceMain.ViewBSearch;
			miGoto.Text = ResourceMain.ViewBGoto;

			labelText.Text = ResourceMain.ViewActRep;

			if (type == 0) { //1.menu
				bSearchGoto = true;

				this.Text = ResourceMain.ViewBGoto;
				buttonOk.Text = ResourceMain.ViewBGoto;
				if (mainMenuVELRETOR.MenuItems.Contains(miFind)) {
					mainMenuVELRETOR.MenuItems.Remove(miFind);
				}
			}
			if (type == 1) { //2.menu
				bSearchGoto = false;

				this.Text = ResourceMain.ViewBSearch;
				buttonOk.Text = ResourceMain.ViewBSearch;
				if (mainMenuVELRETOR.MenuItems.Contains(miGoto)) {
					mainMenuVELRETOR.MenuItems.Remove(miGoto);
				}
			}
			// The designer adds ten items, so after type 0 or 1 removes one, this fires only when
			// more than nine remain.
			if (mainMenuVELRETOR.MenuItems.Count > 9) {
				mainMenuVELRETOR.MenuItems.RemoveAt(9);//LIFO - Exit
			}

			strLevel = " " + ResourceMain.ViewLevel + ": L";

			BackColor = Display.ColorActiveForm;
			ForeColor = Display.ColorActiveText;

			labelText.BackColor = Display.ColorActiveForm;
			labelText.ForeColor = Display.ColorActiveText;

			buttonOk.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);

			parent = parentForm;
			if (parentForm != null) {
				softkeyForm = parentForm.softkeyForm;
			}

			skeyAllMenu.ThisForm = GetThisForm;
			skeyAllMenu.ThisPanel = GetThisPanel;

			if (parentForm != null) {
				skeyAllMenu.ParentForm = parentForm.GetThisForm;
				skeyAllMenu.ParentPanel = parentForm.GetThisPanel;
			}
			else {
				skeyAllMenu.ParentForm = null;
				skeyAllMenu.ParentPanel = null;
			}

			// Keeps tree rows at least 36 pixels high.
			if (treeViewLevels.ItemHeight < 36) treeViewLevels.ItemHeight = 36;

			treeViewLevels.Nodes.Clear();
			if (parent != null) {
				Font = parent.Font;

				// Location is relative to the top-level control, so adding its Left/Top gives
				// screen coordinates: parent at (10,20) inside a top-level at (100,50) gives
				// (110,70).
				pLocXY = parent.Location;
				if (parent.TopLevelControl != null) {
					pLocXY.X += parent.TopLevelControl.Left;
					pLocXY.Y += parent.TopLevelControl.Top;
				}
				iSizeWidth = parent.Width;
				iSizeHeight = parent.Height;

				subList = new List<TelmeDor.OpenList>();
				maxRepeatList = new List<int>();

				// Each stacked level's starting repeat count becomes its maximum.
				List<TelmeDor.OpenList> list = parent.GetOpenListItems;
				for (int i = 0; i < list.Count; i++) {
					TelmeDor.OpenList item = list[i];
					TelmeDor.OpenList one = item.Copy();
					subList.Add(one);
					maxRepeatList.Add(one.repeatNumber);
				}

				if (subList == null) {
					subList = new List<TelmeDor.OpenList>();
				}

				//Active
				TelmeDor.OpenList two = new TelmeDor.OpenList();
				// The active program comes from the parent's form properties 0 to 4;
				// Convert.ToInt32 returns 0 for a null string and throws FormatException for
				// non-numeric text.
				two.fileName = parent.GetFormProperties(0);
				two.rowNumber = Convert.ToInt32(parent.GetFormProperties(1));
				two.repeatNumber = Convert.ToInt32(parent.GetFormProperties(2));
				two.charNumber = Convert.ToInt32(parent.GetFormProperties(3));
				two.charNumberCall = Convert.ToInt32(parent.GetFormProperties(4));
				two.subDir = "";

				// Appended last, so the active program always has the highest node index.
				subList.Add(new TelmeDor.OpenList());
				subList[subList.Count - 1] = two;
				maxRepeatList.Add(two.repeatNumber);

				// Cleared only after all five properties have been read above.
				parent.SetFormPropertiesClear();

				// With the resource reading "Level", entry 2 with repeat 3 yields the node "2.
				// Level: L3" with file, row and "Lmax: 3" children.
				for (int i = 0; i < subList.Count; i++) {
					treeViewLevels.Nodes.Add(i.ToString() + "." + strLevel + subList[i].repeatNumber);
					treeViewLevels.Nodes[treeViewLevels.Nodes.Count - 1].Nodes.Add(subList[i].fileName);
					treeViewLevels.Nodes[treeViewLevels.Nodes.Count - 1].Nodes.Add(ResourceMain.ViewRow + ": " + subList[i].rowNumber);

					treeViewLevels.Nodes[treeViewLevels.Nodes.Count - 1].Nodes.Add("Lmax: " + subList[i].repeatNumber);
				}
				if (treeViewLevels.Nodes.Count > 0) {
					treeViewLevels.SelectedNode = treeViewLevels.Nodes[0];
				}

				// Paints the first node in inactive colours until the tree gets focus in OnLoad.
				treeViewLevels_LostFocus(treeViewLevels, null);
			}
			else {
				pLocXY = Display.UserScreenClosedSideForm.Location;
				iSizeWidth = Display.UserScreenClosedSideForm.Width;
				iSizeHeight = Display.UserScreenClosedSideForm.Height;
			}

			// Centres on the parent or side screen: width 400 and form width 388 put the form 6
			// pixels right of pLocXY.X.
			this.Location = new Point((pLocXY.X + (iSizeWidth - this.Width) / 2), (pLocXY.Y + (iSizeHeight - this.Height) / 2));

			ResumeLayout();
		}

		/// <summary>
		/// The null check skips the layout while InitializeComponent has not yet created the
		/// controls.
		/// </summary>
		public override System.Drawing.Font Font {
			get {
				return base.Font;
			}
			set {
				base.Font = value;

				if (numericLevel != null) {
					numericLevel.Top = 1;

					labelText.Top = numericLevel.Top;
					labelText.Height = numericLevel.Height;

					// Sizes the panel to end 2 pixels below the button: 42 + 40 + 2 = 84, the
					// designer height.
					panelSearch.Height = buttonOk.Top + buttonOk.Height + 2;
				}
			}
		}

		/// <summary>
		/// Calls ShowWindow on the parent form and panel unless they are disposed, then drops both
		/// lists.
		/// </summary>
		protected override void OnClosed(System.EventArgs e) {
			// Control menus
			if (skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm) skeyAllMenu.ParentForm.ShowWindow();
			if (skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm) skeyAllMenu.ParentPanel.ShowWindow();

			if (subList != null) subList.Clear();
			subList = null;

			if (maxRepeatList != null) maxRepeatList.Clear();
			maxRepeatList = null;

			base.OnClosed(e);
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
			// Escape closes at once, without passing the key to the softkey form or the base
			// class.
			if (e.KeyCode == Keys.Escape) {
				Close();
				return;
			}
			else if (softkeyForm != null) {
				softkeyForm.OnKeyDown(this, e);
			}

			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e) {
			if (softkeyForm != null) {
				softkeyForm.OnKeyUp(this, e);
			}

			base.OnKeyUp(e);
		}

		/// <summary>
		/// In the panel branch softkeyForm is always taken from the panel, while the form branch
		/// only fills it when null; in both, the parent's active menu becomes ParentMenu, and this
		/// form's menu goes to the softkey bar.
		/// </summary>
		protected override void OnActivated(System.EventArgs e) { // Control menus
			if (!DisposedForm) {
				if (skeyAllMenu.ParentForm != null) { // Form
					if (softkeyForm == null) softkeyForm = skeyAllMenu.ParentForm.softkeyForm;
					if (skeyAllMenu.ParentMenu == null) skeyAllMenu.ParentMenu = skeyAllMenu.ParentForm.skeyAllMenu.ActiveMenu;
				}
				else if (skeyAllMenu.ParentPanel != null) { // Panel
					softkeyForm = skeyAllMenu.ParentPanel.softkeyForm;
					if (skeyAllMenu.ParentMenu == null) skeyAllMenu.ParentMenu = skeyAllMenu.ParentPanel.skeyAllMenu.ActiveMenu;
				}
				if (softkeyForm != null) softkeyForm.softkey.Menu = skeyAllMenu;
			}

			base.OnActivated(e);
		}

		protected override void OnDeactivate(System.EventArgs e) {  // Control menus
			base.OnDeactivate(e);
		}

		protected override void OnLoad(System.EventArgs e) {
			// Control menus
			if (skeyAllMenu.ParentForm != null) { // Form
				if (softkeyForm == null) softkeyForm = skeyAllMenu.ParentForm.softkeyForm;
				if (skeyAllMenu.ParentMenu == null) skeyAllMenu.ParentMenu = skeyAllMenu.ParentForm.skeyAllMenu.ActiveMenu;
			}
			else if (skeyAllMenu.ParentPanel != null) { // Panel
				if (softkeyForm == null) softkeyForm = skeyAllMenu.ParentPanel.softkeyForm;
				if (skeyAllMenu.ParentMenu == null) skeyAllMenu.ParentMenu = skeyAllMenu.ParentPanel.skeyAllMenu.ActiveMenu;
			}
			if (softkeyForm != null) softkeyForm.softkey.Menu = skeyAllMenu;

			// Focus goes to the tree so Space and arrow keys reach treeViewLevels_KeyDown.
			treeViewLevels.Focus();

			base.OnLoad(e);
		}

		private void treeViewLevels_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			OnKeyUp(e);
		}

		private void treeViewLevels_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// Space raises the level by Increment and Shift+Space lowers it, within Minimum and
			// Maximum; the key then goes on to OnKeyDown so the softkey form sees it too.
			if (e.KeyCode == Keys.Space) {
				if (e.Shift) {
					if (numericLevel.Value > numericLevel.Minimum) {
						numericLevel.Value = numericLevel.Value - numericLevel.Increment;
					}
				}
				else {
					if (numericLevel.Value < numericLevel.Maximum) {
						numericLevel.Value = numericLevel.Value + numericLevel.Increment;
					}
				}
			}

			OnKeyDown(e);
		}

		/// <summary>
		/// Restores normal colours on the selected node, undoing treeViewLevels_LostFocus.
		/// </summary>
		private void treeViewLevels_GotFocus(object sender, System.EventArgs e) {
			if (treeViewLevels.SelectedNode != null) {
				treeViewLevels.SelectedNode.ForeColor = treeViewLevels.ForeColor;
				treeViewLevels.SelectedNode.BackColor = treeViewLevels.BackColor;
			}
		}

		/// <summary>
		/// Keeps the selection visible by giving it the inactive caption colours.
		/// </summary>
		private void treeViewLevels_LostFocus(object sender, System.EventArgs e) {
			if (treeViewLevels.SelectedNode != null) {
				treeViewLevels.SelectedNode.BackColor = TelmeDor.VELRETORColors.InActiveCaptionColor;
				treeViewLevels.SelectedNode.ForeColor = TelmeDor.VELRETORColors.InActiveTextColor;
			}
		}

		/// <summary>
		/// Maps the selection to its level index whether a level node or one of its child rows was
		/// picked: picking the "Lmax" row under node 2 gives selectIndex 2.
		/// </summary>
		private void treeViewLevels_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
			int selectImageIndex = treeViewLevels.SelectedImageIndex;
			int selectIndent = treeViewLevels.Indent;

			int i = 0;
			bool level = false;
			for (i = 0; i < treeViewLevels.Nodes.Count; i++) {//Levels
				if (treeViewLevels.Nodes[i] == treeViewLevels.SelectedNode) {
					level = true;
					break;
				}
				else {
					for (int j = 0; j < treeViewLevels.Nodes[i].Nodes.Count; j++) {//item
						if (treeViewLevels.Nodes[i].Nodes[j] == treeViewLevels.SelectedNode) {
							level = true;
							break;
						}
					}
				}

				if (level == true) break;
			}
			selectIndex = i;

			numericLevel.Maximum = subList[selectIndex].repeatNumber;
			// Bound is set before Value so the parsed count fits the new range.
			numericLevel.Maximum = maxRepeatList[selectIndex];

			string value = treeViewLevels.Nodes[i].Text;

			// Takes the text after the marker: "1. Level: L4" gives 4; without the marker the
			// value falls back to 1.
			i = value.IndexOf(strLevel);
			if (i != -1) {
				value = value.Remove(0, i + strLevel.Length);

				numericLevel.Value = Convert.ToInt32(value);
			}
			else {
				numericLevel.Value = 1;
			}
		}

		private void numericLevel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
			OnKeyUp(e);
		}

		private void numericLevel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			OnKeyDown(e);
		}

		/// <summary>
		/// Rewrites the node text and replaces the entry with a copy that carries the new repeat
		/// count; the guard skips the update when selectIndex is past the last node.
		/// </summary>
		private void numericLevel_ValueChanged(object sender, System.EventArgs e) {
			if (treeViewLevels.Nodes.Count > selectIndex) {
				treeViewLevels.Nodes[selectIndex].Text = selectIndex.ToString() + "." + strLevel + numericLevel.Value;

				TelmeDor.OpenList one = subList[selectIndex].Copy();

				one.repeatNumber = (int)numericLevel.Value;

				subList[selectIndex] = one;
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e) {
			if (bSearchGoto) miGoto_Command();
			else miFind_Command();
		}

		#region Menus
		/// <summary>
		/// Search sequence: start state, one call per level in stack order, end state, then a
		/// status message and Close. A return of 1 counts as success; any other code is added to
		/// the message.
		/// </summary>
		private void miFind_Command() {
			if (parent == null || subList == null) return;
			//1.
			int ret = parent.SetRtProgramSearchState(AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.SearchStartWithSRCHA);

			FileInfo fileInfo = null;
			string str = "BlockSearch - START search ->";
			if (ret != 1) str += "Err ";
			string sub = "";
			for (int i = 0; i < subList.Count; i++) {
				// Each level after the first gets the previous level's subDir put in front of its
				// bare file name (FileInfo.Name drops the directory), so a level-0 subDir "SUB\"
				// and file "X\b.mpf" give "SUB\b.mpf".
				if (i > 0) {
					sub = subList[i - 1].subDir;
				}
				else {
					sub = "";
				}

				fileInfo = new FileInfo(subList[i].fileName);

				ret = parent.SetRtProgramSearch(sub + fileInfo.Name, subList[i].charNumber, subList[i].charNumberCall, subList[i].repeatNumber);

				if (ret == 1) str += " ";
				else str += " " + ret;
				// Row is shown one-based, so rowNumber 0 appears as "Row1".
				str += "Row" + (subList[i].rowNumber + 1) + "(" + subList[i].charNumber + ") L" + subList[i].repeatNumber + ",";
			}

			//2.
			ret = parent.SetRtProgramSearchState(AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.SearchEndWithSRCHA);

			if (ret != 1) str += "Err ";

			//3.
			parent.SetMsgFromWnd(str);

			//Ok
			Close();
		}

		/// <summary>
		/// Same per-level calls as miFind_Command, but it starts with the goto state and ends with
		/// CollectExecReadyA.
		/// </summary>
		private void miGoto_Command() {
			if (parent == null || subList == null) return;
			//1.
			int ret = parent.SetRtProgramSearchState(AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.SearchStartWithGOTOA);

			string str = "BlockSearch - START goto ->";
			if (ret != 1) str += "Err ";

			FileInfo fileInfo = null;
			string sub = "";
			for (int i = 0; i < subList.Count; i++) {
				fileInfo = new FileInfo(subList[i].fileName);

				if (i > 0) {
					sub = subList[i - 1].subDir;
				}
				else {
					sub = "";
				}
				ret = parent.SetRtProgramSearch(sub + fileInfo.Name, subList[i].charNumber, subList[i].charNumberCall, subList[i].repeatNumber);

				if (ret == 1) str += " ";
				else str += " " + ret;
				str += "Row" + (subList[i].rowNumber + 1) + "(" + subList[i].charNumber + ") L" + subList[i].repeatNumber + ",";
			}

			//2.
			ret = parent.SetRtProgramSearchState(AlnoTo.Direct.Channel.BlockSearch.BlockSearchState.CollectExecReadyA);

			if (ret != 1) str += "Err ";

			//3.
			parent.SetMsgFromWnd(str);

			//Ok
			Close();
		}

		/// <summary>
		/// Menu counterpart of Space: raises the level only while below Maximum.
		/// </summary>
		private void miLinc_Command() {
			if (numericLevel.Value < numericLevel.Maximum) {
				numericLevel.Value = numericLevel.Value + numericLevel.Increment;
			}
		}

		/// <summary>
		/// Menu counterpart of Shift+Space: lowers the level only while above Minimum.
		/// </summary>
		private void miLdec_Command() {
			if (numericLevel.Value > numericLevel.Minimum) {
				numericLevel.Value = numericLevel.Value - numericLevel.Increment;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.miFind = new TelmeDor.VelretorMenuItem();
			this.miGoto = new TelmeDor.VelretorMenuItem();
			this.miLinc = new TelmeDor.VelretorMenuItem();
			this.miLdec = new TelmeDor.VelretorMenuItem();
			this.miSeek1 = new TelmeDor.VelretorMenuItem();
			this.miSeek2 = new TelmeDor.VelretorMenuItem();
			this.miSeek3 = new TelmeDor.VelretorMenuItem();
			this.miSeek4 = new TelmeDor.VelretorMenuItem();
			this.miSeek8 = new TelmeDor.VelretorMenuItem();
			this.miSeek9 = new TelmeDor.VelretorMenuItem();
			this.labelText = new TelmeDor.VELRETORLabel();
			this.numericLevel = new TelmeDor.UpDownControl();
			this.treeViewLevels = new System.Windows.Forms.TreeView();
			this.panelSearch = new System.Windows.Forms.Panel();
			this.buttonOk = new TelmeDor.VELRETORButton();
			this.ClientPanel.SuspendLayout();
			this.panelSearch.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			this.captionBar.Font = new Font(TelmeDor.Config.FontNameForm, 10F);
			this.captionBar.Size = new Size(384, 22);
			this.captionBar.Text = "Keresd/Ugorj";
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.treeViewLevels);
			this.ClientPanel.Controls.Add(this.panelSearch);
			this.ClientPanel.Size = new Size(384, 250);
			// 
			// panelSearch
			// 
			this.panelSearch.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelSearch.Controls.Add(this.numericLevel);
			this.panelSearch.Controls.Add(this.labelText);
			this.panelSearch.Controls.Add(this.buttonOk);
			this.panelSearch.Size = new Size(384, 84);
			// 
			// mainMenuVELRETOR
			// 
			this.mainMenuVELRETOR.MenuItems.Add(this.miFind);
			this.mainMenuVELRETOR.MenuItems.Add(this.miGoto);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSeek1);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSeek2);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSeek3);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSeek4);
			this.mainMenuVELRETOR.MenuItems.Add(this.miLinc);
			this.mainMenuVELRETOR.MenuItems.Add(this.miLdec);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSeek8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSeek9);
			//
			// miFind
			//
			this.miFind.MenuImage = null;
			this.miFind.Text = "Keresd";
			this.miFind.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miFind.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miFind_Command);
			// 
			// miGoto
			// 
			this.miGoto.MenuImage = null;
			this.miGoto.Text = "Ugorj";
			this.miGoto.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miGoto.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miGoto_Command);
			// 
			// miLinc
			// 
			this.miLinc.MenuImage = null;
			this.miLinc.Text = "L++";
			this.miLinc.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miLinc.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miLinc_Command);
			// 
			// miLdec
			// 
			this.miLdec.MenuImage = null;
			this.miLdec.Text = "L--";
			this.miLdec.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miLdec.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miLdec_Command);
			// 
			// miSeek1
			// 
			this.miSeek1.MenuImage = null;
			this.miSeek1.Text = "";
			this.miSeek1.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			// 
			// miSeek2
			// 
			this.miSeek2.MenuImage = null;
			this.miSeek2.Text = "";
			this.miSeek2.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			// 
			// miSeek3
			// 
			this.miSeek3.MenuImage = null;
			this.miSeek3.Text = "";
			this.miSeek3.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miSeek4.MenuImage = null;
			this.miSeek4.Text = "";
			this.miSeek4.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miSeek8.MenuImage = null;
			this.miSeek8.Text = "";
			this.miSeek8.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			this.miSeek9.MenuImage = null;
			this.miSeek9.Text = "";
			this.miSeek9.Type = ((TelmeDor.VelretorMenuItem.tItemMode)(3));
			// 
			// labelText
			// 
			this.labelText.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelText.BorderStyle = ((TelmeDor.VELRETORLabel.tBorderStyle)(0));
			this.labelText.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelText.Font = new Font("Tahoma", 10F, TelmeDor.Config.FontStyleText);
			this.labelText.Location = new Point(0, 0);
			this.labelText.MultiLine = false;
			this.labelText.Name = "labelText";
			this.labelText.ScrollEnable = false;
			this.labelText.Size = new Size(384, 36);
			this.labelText.TabIndex = 0;
			this.labelText.Text = "Aktuális szint ismétlési száma:";
			this.labelText.TextAlign = ((TelmeDor.VELRETORLabel.tTextAlign)(3));
			this.labelText.VisibleAllText = true;
			// 
			// buttonOk
			// 
			this.buttonOk.BorderColor = System.Drawing.SystemColors.GrayText;
			this.buttonOk.BorderStyle = ((TelmeDor.VELRETORButton.tBorderStyle)(3));
			this.buttonOk.ButtonState = ((TelmeDor.VELRETORButton.tButtonState)(1));
			this.buttonOk.Font = new Font(TelmeDor.Config.FontNameForm, 10F, TelmeDor.Config.FontStyleText);
			this.buttonOk.EnableStay = false;
			this.buttonOk.GlyphImage = null;
			this.buttonOk.ImageChangeClick = true;
			this.buttonOk.ImageChecked = false;
			this.buttonOk.ImageFromTwoBitmap = false;
			this.buttonOk.ImageNextText = false;
			this.buttonOk.Location = new Point(42, 42);
			this.buttonOk.Multiline = false;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.SelectedColor = System.Drawing.SystemColors.Highlight;
			this.buttonOk.Size = new Size(300, 40);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "Start search";
			this.buttonOk.VisibleFocus = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// numericLevel
			// 
			this.numericLevel.Font = new Font("Tahoma", 10F, TelmeDor.Config.FontStyleText);
			this.numericLevel.Location = new Point(280, 0);
			this.numericLevel.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLevel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLevel.Name = "numericLevel";
			this.numericLevel.Size = new Size(100, 36);
			this.numericLevel.TabIndex = 1;
			this.numericLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLevel.ValueChanged += new System.EventHandler(this.numericLevel_ValueChanged);
			this.numericLevel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericLevel_KeyUp);
			this.numericLevel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.numericLevel_KeyDown);
			// 
			// treeViewLevels
			// 
			this.treeViewLevels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewLevels.Font = new Font("Tahoma", 10F, TelmeDor.Config.FontStyleText);
			this.treeViewLevels.Location = new Point(0, 0);
			this.treeViewLevels.Name = "treeViewLevels";
			this.treeViewLevels.Size = new Size(384, 203);
			this.treeViewLevels.TabIndex = 2;
			this.treeViewLevels.LostFocus += new System.EventHandler(this.treeViewLevels_LostFocus);
			this.treeViewLevels.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLevels_AfterSelect);
			this.treeViewLevels.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeViewLevels_KeyUp);
			this.treeViewLevels.GotFocus += new System.EventHandler(this.treeViewLevels_GotFocus);
			this.treeViewLevels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewLevels_KeyDown);
			// 
			// VELRETORSeekForm
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new Size(388, 276);
			this.ClientSizeMain = new Size(384, 250);
			this.Location = new Point(0, 0);
			this.Name = "VELRETORSeekForm";
			this.Text = "Keresd/Ugorj";
			this.panelSearch.ResumeLayout(false);
			this.ClientPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	} // End class Form

} // end namespace
