/*
 * Shows a dialog where the user picks, for one channel, which axis coordinates to insert. Only
 * channels that have at least one axis appear in the combo box. Changing the channel refills the
 * two-column list from chAxisNameSelectList, and check-box edits, select-all and deselect-all
 * write back into that same caller-owned list. Insert from the button, the menu, Return/Space or
 * GeneratePushOk saves the G53 and new-line states, builds listSelItems and raises
 * EventInsertCoordinate, so the subscriber can read GetSelectList, DataIsG53 and DataIsNewLine.
 * The static fields carry the last combo position and both options over to the next instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelmeDor;
using AlnoTo;

namespace CalraDor
{
	public class VELRETORCoordSelectForm : VELRETORFormBase 
	{
		/// <summary>
		/// Set false before Close in MenuEscClick, and set true by OnClosed when a parent window is
		/// shown again, so MenuEscClick returns what happened during Close.
		/// </summary>
		private bool								bWasParentShow = false;
		private VELRETORFormBase							fParentForm = null;
		private VELRETORFormPanelBase					fParentPanel = null;
		/// <summary>
		/// Outer index is the channel and inner index is the axis row. The caller's list is changed
		/// in place and emptied in OnHandleDestroyed.
		/// </summary>
		private List<List<AxisNameSelect>>			chAxisNameSelectList = null;
		/// <summary>
		/// Maps each combo position to its channel index, because empty channels are skipped.
		/// Example: channel 0 empty and channels 1 and 2 filled gives [1, 2], so combo position 0
		/// means channel 1.
		/// </summary>
		private List<int>							realCHindexlist = null;

		private EventHandler						_eIns = null;
		public event EventHandler					EventInsertCoordinate
		{
			add			{_eIns = (EventHandler)Delegate.Combine(_eIns, value);}
			remove		{_eIns = (EventHandler)Delegate.Remove(_eIns, value);}
		}
		
		/// <summary>
		/// isActive and the version counters below let a deactivate followed by a quick reactivate
		/// leave IsActive true. wasShown keeps deactivations before the first show from clearing
		/// it.
		/// </summary>
		private bool								isActive = false;
		private bool								wasShown = false;
		private int									focusVersion = 0;
		private int									actVersion = 0;
		/// <summary>
		/// When true, the selection column shows each axis's SelectIndex instead of "1".
		/// </summary>
		private bool								bCheckBoxNumber = false;
		public bool CheckBoxNumber
		{
			set
			{
				bCheckBoxNumber = value;
				// Pushes the value into the list view and repaints it only when the list view
				// exists and its value differs.
				if(dataListView != null && dataListView.CheckBoxNumber != bCheckBoxNumber)
				{
					dataListView.CheckBoxNumber = bCheckBoxNumber;
					dataListView.InvalidateAll();
				}
			}
		}

		public bool IsActive {get{return isActive;}}
		
		/// <summary>
		/// Returns the live list, which miOk_Command clears and refills on each insert.
		/// </summary>
		public List<int> GetSelectList()
		{
			return listSelItems;
		}

		/// <summary>
		/// Static so that every instance starts on the channel last chosen. It holds a combo
		/// position, not a channel index, and can be -1.
		/// </summary>
		private static int iLastCHcombo = -1;
		private int isetCHcombo = -1;
		private static bool bG53state = false;
		private static bool bNewLine = true;
		private List<int>							listSelItems = new List<int>();
	
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		// NC COntrols
		private TelmeDor.VELRETORComboBox					comboListCH;
		private TelmeDor.VELRETORCheckBox					checkG53;
		private CheckBox							checkNewLine;
		private TelmeDor.DataListView					dataListView;
		private TelmeDor.VELRETORButton					buttonOk;
		private TelmeDor.VELRETORButton					buttonCancel;
		private TelmeDor.VELRETORButton					buttonSelect;
		private TelmeDor.VELRETORButton					buttonDeselect;
		// Menu
		private TelmeDor.VelretorMenuItem				miOk;
		private TelmeDor.VelretorMenuItem				miCancel;
		private TelmeDor.VelretorMenuItem				miSelectAll;
		private TelmeDor.VelretorMenuItem				miDeselect;
		private TelmeDor.VelretorMenuItem				miSel5;
		private TelmeDor.VelretorMenuItem				miSel6;
		private TelmeDor.VelretorMenuItem				miSel7;
		private TelmeDor.VelretorMenuItem				miSel8;
		private TelmeDor.VelretorMenuItem				miSel9;

		public VELRETORCoordSelectForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// SetComboboxValue iterates chAxisNameSelectList, so it must run after that field is
		/// assigned. OnLoad recenters and clamps the position again.
		/// </summary>
		public VELRETORCoordSelectForm(VELRETORFormBase parentForm, List<List<AxisNameSelect>> chAxisNameSelList, List<string> chNameList, bool setNumber = false)
		{
			InitForm();

			chAxisNameSelectList = chAxisNameSelList;
			fParentForm = parentForm;
			fParentPanel = null;
			skeyAllMenu.ParentForm = fParentForm;
			skeyAllMenu.ParentPanel = fParentPanel;
			bCheckBoxNumber = setNumber;

			SetComboboxValue(chNameList);
			
			// Centers on the parent form. Example: parent X=100, width 800 and dialog width 380
			// give X = 100 + 420/2 = 310.
			if(parentForm != null)
				this.Location = new Point(parentForm.Location.X + (parentForm.Width - this.Width)/2, parentForm.Location.Y + (parentForm.Height - this.Height) /2);

			SendShowKeyboardVisible = true;
		}

		public VELRETORCoordSelectForm(VELRETORFormPanelBase parentPanel, List<List<AxisNameSelect>> chAxisNameSelList, List<string> chNameList, bool setNumber = false)
		{
			InitForm();

			chAxisNameSelectList = chAxisNameSelList;
			fParentForm = null;
			fParentPanel = parentPanel;
			skeyAllMenu.ParentForm = fParentForm;
			skeyAllMenu.ParentPanel = fParentPanel;
			bCheckBoxNumber = setNumber;

			SetComboboxValue(chNameList);

			// A panel's Location is relative to its container, so the top-level control's Left/Top
			// are added to get screen coordinates.
			if(parentPanel != null)
			{
				int posLeft = 0;
				int posTop = 0;
				if(parentPanel.TopLevelControl != null)
				{
					posLeft = parentPanel.TopLevelControl.Left;
					posTop = parentPanel.TopLevelControl.Top;
				}

				this.Location = new Point(parentPanel.Location.X + (parentPanel.Width - this.Width) / 2 + posLeft, parentPanel.Location.Y + (parentPanel.Height - this.Height) / 2 + posTop);
			}

			SendShowKeyboardVisible = true;
		}
		
		/// <summary>
		/// Takes a channel index and converts it to a combo position. Out-of-range values become
		/// -1, and -1 or a channel with no axes is never in realCHindexlist, so the setter returns
		/// and changes nothing.
		/// </summary>
		public int SetChannelIndex
		{
			set
			{	// Setze den globalen Kanal
				if(value < 0 || value >= AlnoTo.Direct.Config.NumberOfChannels)
					value = -1;
				
				if(realCHindexlist != null && realCHindexlist.Contains(value))
					iLastCHcombo = realCHindexlist.IndexOf(value);
				else
					return;

				if(iLastCHcombo >= 0 && comboListCH.Items.Count > iLastCHcombo)
				{
					isetCHcombo = iLastCHcombo;
					// Setting SelectedIndex raises comboListCH_SelectedIndexChanged, which refills
					// the rows when the index changes.
					comboListCH.SelectedIndex = isetCHcombo;
				}
			}
		}

		/// <summary>
		/// chNameList is indexed by channel number, so it needs at least as many entries as
		/// chAxisNameSelectList.
		/// </summary>
		private void SetComboboxValue(List<string> chNameList)
		{
			if(realCHindexlist == null)
				realCHindexlist = new List<int>(chAxisNameSelectList.Count);
			else
				realCHindexlist.Clear();

			comboListCH.Items.Clear();
			int ctCh = 0;
			foreach(List<AxisNameSelect> ch in chAxisNameSelectList)
			{
				if(ch.Count > 0)
				{
					comboListCH.Items.Add(chNameList[ctCh]);
					realCHindexlist.Add(ctCh);
				}
				ctCh++;
			}

			// An empty channel list leaves the combo empty and isetCHcombo unchanged.
			if(ctCh == 0)
				return;

			// Preference order: the last combo position, then AlnoTo.Common.State.KeyboardChSel
			// taken as one-based (2 becomes position 1), then position 0.
			if(iLastCHcombo >= 0 && comboListCH.Items.Count > iLastCHcombo)
				isetCHcombo = iLastCHcombo;
			else if(comboListCH.Items.Count > 0)
			{
				isetCHcombo = AlnoTo.Common.State.KeyboardChSel - 1;
				if(isetCHcombo < 0 || comboListCH.Items.Count <= isetCHcombo)
					isetCHcombo = 0;
			}
			else
				isetCHcombo = -1;
			// The change handler was subscribed in InitForm before this call, so this fills the
			// list view for the initial channel.
			comboListCH.SelectedIndex = isetCHcombo;
		}

		/// <summary>
		/// Static, so setting it also presets the G53 box for any later instance.
		/// </summary>
		public bool DataIsG53 
		{
			get { return bG53state; }
			set { bG53state = value; } 
		}
		public bool DataIsNewLine 
		{
			get { return bNewLine; } 
		}

		/// <summary>
		/// The parameterless constructor calls only InitializeComponent, so it gets none of these
		/// columns, colours or handlers.
		/// </summary>
		private void InitForm()
		{
			InitializeComponent();

			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			comboListCH.DropDownStyle = ComboBoxStyle.DropDownList;
			AutoDrawCaption = false;
			MultiChannel = false;
			skeyAllMenu.ButtonBackColor = Display.ColorMenuBack;
			skeyAllMenu.ButtonBorderColor = Display.ColorMenuBorder;
			skeyAllMenu.ButtonForeColor = Display.ColorMenuFore;
			skeyAllMenu.ButtonSelectedColor = Display.ColorMenuSelect;

			comboListCH.SelectedIndexChanged += new EventHandler(this.comboListCH_SelectedIndexChanged);
			// Column 0 holds the axis name and column 1 the selection check box. This matches
			// SubItems[1] in SelectAll.
			dataListView.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			dataListView.Columns[0].Text	= ResourceMain.TextCoordAxis;
			dataListView.Columns[0].TextAlign = TelmeDor.TextAlignH.Left;
			dataListView.Columns[0].Width	= 120;
			dataListView.Columns.Add(new TelmeDor.DataListView.DataColumnItem());
			dataListView.Columns[1].Text = ResourceMain.miSelect;
			dataListView.Columns[1].CellType = CellType.CheckBox;
			dataListView.Columns[1].Width = 80;
			dataListView.ValidatingData += new TelmeDor.DataListView.CancelDataEventHandler(this.dataListView_ValidatingData);

			skeyAllMenu.ThisForm = this;
			skeyAllMenu.ParentForm = fParentForm;
			skeyAllMenu.ParentPanel = fParentPanel;

			BackColor = Display.ColorActiveForm;
			ForeColor = Display.ColorActiveText;

			buttonCancel.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			buttonDeselect.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			buttonSelect.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			buttonOk.SetColors(Display.ColorActiveBack, ForeColor, Display.ColorActiveBorder, Display.ColorSelectedText);
			comboListCH.ForeColor = ForeColor;
			dataListView.SetColors(Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorInactiveBack, Display.ColorActiveText, Display.ColorActiveBack, Display.ColorAlternateBack, Display.ColorActiveForm, Display.ColorActiveCaptionText, Display.ColorActiveCaption, Display.ColorActiveBorder, Display.ColorHeaderBorder, Display.ColorHeaderText, Display.ColorHeaderBack, Display.ColorAltHeaderBack);

			VelretorMenuItem menuItem = miCancel;		// no Escape
			menuItem.Text = "";
			menuItem = miOk;
			menuItem.Text = ResourceMain.EditorInsert;
			buttonCancel.Text = ResourceMain.miCancel;
			buttonOk.Text = ResourceMain.EditorInsert;
			buttonDeselect.Text = ResourceMain.miDeselectAll;
			menuItem = miDeselect;
			menuItem.Text = ResourceMain.miDeselectAll;
			buttonSelect.Text = ResourceMain.miSelectAll;
			menuItem = miSelectAll;
			menuItem.Text = ResourceMain.miSelectAll;
			checkNewLine.Text = ResourceMain.EditorLFtoEnd;
			this.Text = ResourceMain.TextCoordPaste;
		}

		/// <summary>
		/// Any value other than "" or "0" counts as selected, and id becomes SelectIndex. The whole
		/// element is rebuilt and stored back into the caller's list. e is never cancelled.
		/// </summary>
		private void dataListView_ValidatingData(object sender, string value, int id, int row, int col, CancelEventArgs e)
		{
			bool bSelect = false;
			if(value != "" && value != "0")
				bSelect = true;
			
			AxisNameSelect axName = new AxisNameSelect();
			axName.AxisName = chAxisNameSelectList[ChannelIndex][row].AxisName;
			axName.AxisIndex = chAxisNameSelectList[ChannelIndex][row].AxisIndex;
			axName.Select = bSelect;
			axName.SelectIndex = id;
			chAxisNameSelectList[ChannelIndex][row] = axName;
		}

       /// <summary>
       /// Only 10 and 11 trigger an insert. Both force a line feed, 10 clears G53 and 11 sets it.
       /// Any other value, or a disposed form, returns false and does nothing.
       /// </summary>
       public bool GeneratePushOk(int param) 
        {
			bool bGenerate = false;
			if(DisposedForm)
				return bGenerate;

			if (param == 10 || param == 11)
            {
				checkNewLine.Checked = true;
				if (param == 10) 
					checkG53.Checked = false;
				if (param == 11) 
					checkG53.Checked = true;
				miOk_Command();
				bGenerate = true;
            }
            return bGenerate;
        }

		/// <summary>
		/// Translates the combo position to a channel index, stores the position in the static
		/// field, and rebuilds one row per axis. The second cell is SelectIndex or "1" for selected
		/// axes and "0" otherwise.
		/// </summary>
		private void comboListCH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Get selected channel
			int id = comboListCH.SelectedIndex;
			if(id > -1)
				ChannelIndex = realCHindexlist[id];
			else
				ChannelIndex = -1;

			iLastCHcombo = id;
			dataListView.CheckBoxNumber = bCheckBoxNumber;
			dataListView.Items.Clear();
			int index = 0;
			if(ChannelIndex > -1)
			{
				foreach(AxisNameSelect axName  in chAxisNameSelectList[ChannelIndex])
				{
					dataListView.Items.Add(new TelmeDor.DataListViewItem());
					dataListView.Items[index].SubItems.Add(axName.AxisName);
					if(axName.Select)
					{
						if(bCheckBoxNumber)
							dataListView.Items[index].SubItems.Add(axName.SelectIndex.ToString());
						else
							dataListView.Items[index].SubItems.Add("1");
					}
					else
						dataListView.Items[index].SubItems.Add("0");

					index++;
				}
			}

			dataListView.InvalidateColumn();
			dataListView.InvalidateScrollbar(true);
		}

		/// <summary>
		/// Close runs OnClosed before returning, so the returned flag reports whether a parent was
		/// shown again.
		/// </summary>
		public override bool		MenuEscClick()
		{
			bWasParentShow = false;
			Close();
			base.MenuEscClick();
			return bWasParentShow;
		}

		/// <summary>
		/// Restores the static option states into the check boxes, and any exception there is
		/// swallowed.
		/// </summary>
		protected override void OnLoad(System.EventArgs e) 
		{
			try
			{	// checkbox g53 and newline
				checkG53.Checked = bG53state;
				checkNewLine.Checked = bNewLine;
			}
			catch{}

			if(fParentForm != null)
			{	// calculate new position
				int x = fParentForm.Location.X + (fParentForm.Width - this.Width) / 2;
				int y = fParentForm.Location.Y + (fParentForm.Height - this.Height) / 2;

				// Anpassung an Bildbreite
				if(x < DisplayScreen.ClientRectangle.Left)
					x = DisplayScreen.ClientRectangle.Left;
				// Only X is clamped to the screen width. Example: screen left 0, width 800, dialog
				// width 380 and x=500 gives 880 > 800, so x=420.
				if(x + this.Width > DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width)
					x = DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width - this.Width;

				this.Location = new Point(x, y); 

				// Adopts the parent's softkey form and, if no parent menu is set, the parent's
				// active menu, so key forwarding and menu return work.
				this.softkeyForm = fParentForm.softkeyForm;

				if(this.skeyAllMenu.ParentMenu == null)
					this.skeyAllMenu.ParentMenu = fParentForm.skeyAllMenu.ActiveMenu;
			}

			if(fParentPanel != null)
			{	// calculate new position
				int posLeft = 0;
				int posTop = 0;
				if(fParentPanel.TopLevelControl != null)
				{
					posLeft = fParentPanel.TopLevelControl.Left;
					posTop = fParentPanel.TopLevelControl.Top;
				}
				int x = fParentPanel.Left + (fParentPanel.Width - this.Width)/2;
				int y = fParentPanel.Top + (fParentPanel.Height - this.Height) /2;

				// Anpassung an Bildbreite
				if(x < DisplayScreen.ClientRectangle.Left)
					x = DisplayScreen.ClientRectangle.Left;
				if(x + this.Width > DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width)
					x = DisplayScreen.ClientRectangle.Left + DisplayScreen.ClientRectangle.Width - this.Width;

				this.Location = new Point(x + posLeft, y + posTop); 

				this.softkeyForm = fParentPanel.softkeyForm;

				if(this.skeyAllMenu.ParentMenu == null)
					this.skeyAllMenu.ParentMenu = fParentPanel.skeyAllMenu.ActiveMenu;
			}

			// Reapplies the combo position chosen in SetComboboxValue if the combo has no
			// selection yet.
			if(comboListCH.SelectedIndex < 0)
				comboListCH.SelectedIndex = isetCHcombo;
			base.OnLoad(e);
		}
     
        protected override void OnShown(System.EventArgs e)
        {
            wasShown = true;
            if (!isActive) 
            {
                isActive = true;
                actVersion++;
            }
            base.OnShown(e);
        }
      
        /// <summary>
        /// Routes the softkey menu to this dialog on every activation, and moves focus in the
        /// softkey form to the parent panel when one is set.
        /// </summary>
        protected override void OnActivated(System.EventArgs e)
        {
			if(Disposing || IsDisposed)
				return;

			isActive = true;
			actVersion++;

			if(softkeyForm != null)
			{
                softkeyForm.softkey.Menu = skeyAllMenu;
				if(skeyAllMenu.ParentPanel != null
					&& softkeyForm.ActiveControl != skeyAllMenu.ParentPanel)
					softkeyForm.ActiveControl = skeyAllMenu.ParentPanel;
			}
			base.OnActivated(e);
        }
      
        /// <summary>
        /// Records the activation count at deactivation. After the dialog has been shown, a 100 ms
        /// delayed check decides whether the deactivation still stands.
        /// </summary>
        protected override void OnDeactivate(System.EventArgs e)
        {
            focusVersion = actVersion;
            base.OnDeactivate(e);
            if (!wasShown) return;
            HandleDeactivateAsync();
        }
      
        /// <summary>
        /// Example: deactivate at actVersion 3, then reactivate within 100 ms, makes actVersion 4.
        /// The values no longer match, so isActive stays true.
        /// </summary>
        private async System.Threading.Tasks.Task HandleDeactivateAsync() 
        {
            await System.Threading.Tasks.Task.Delay(100);
            if (actVersion == focusVersion)
            {
                isActive = false;
            }
        }
      
        /// <summary>
        /// SetCallClosed marks the form closed, so miCancel_Command does not call Close a second
        /// time. Each parent that is set and not disposed is shown again.
        /// </summary>
        protected override void OnClosed(System.EventArgs e) 
		{
			SetCallClosed();

			// Elternfenster wieder aktivieren
			if(skeyAllMenu != null)
			{
				if(skeyAllMenu.ParentForm != null && !skeyAllMenu.ParentForm.DisposedForm)
				{
					bWasParentShow = true;
					skeyAllMenu.ParentForm.ShowWindow();
				}
				if(skeyAllMenu.ParentPanel != null && !skeyAllMenu.ParentPanel.DisposedForm)
				{
					bWasParentShow = true;
					skeyAllMenu.ParentPanel.ShowWindow();
				}
			}
			base.OnClosed(e);
		}

		/// <summary>
		/// Clear empties the list object the caller passed in, not just this form's reference to
		/// it.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// Startwerte vorbereiten
			if(realCHindexlist != null)
				realCHindexlist.Clear();
			realCHindexlist = null;
			if(chAxisNameSelectList != null)
				chAxisNameSelectList.Clear();
			chAxisNameSelectList = null;
			fParentForm = null;
			fParentPanel = null;

			base.OnHandleDestroyed(e);
		}

		#region EventsMenu
		/// <summary>
		/// Requires a valid ChannelIndex. Only rows whose state differs are rebuilt, and each gets
		/// SelectIndex = row + 1. Example: the third row shows "3" when numbers are on. The cell
		/// text is updated directly instead of refilling the view.
		/// </summary>
		private void SelectAll(bool value)
		{
			for(int i = 0; i < chAxisNameSelectList[ChannelIndex].Count; i++)
			{
				if(chAxisNameSelectList[ChannelIndex][i].Select != value)
				{
					AxisNameSelect axName = new AxisNameSelect();
					axName.AxisName = chAxisNameSelectList[ChannelIndex][i].AxisName;
					axName.AxisIndex = chAxisNameSelectList[ChannelIndex][i].AxisIndex;
					axName.Select = value;
					axName.SelectIndex = i+1;
					chAxisNameSelectList[ChannelIndex][i] = axName;
					if(value)
					{
						if(bCheckBoxNumber)
							dataListView.Items[i].SubItems[1].Text = axName.SelectIndex.ToString();
						else
							dataListView.Items[i].SubItems[1].Text = "1";
					}
					else
						dataListView.Items[i].SubItems[1].Text = "0";
				}
			}
			dataListView.InvalidateData();
		}
		
		/// <summary>
		/// Saves both check states into the statics for later instances. Then it builds one entry
		/// per axis: SelectIndex if selected, else 0. Example: three axes with SelectIndex 1 and 3
		/// selected and the middle unselected gives [1, 0, 3]. Finally it raises the insert event.
		/// </summary>
		private void			miOk_Command()
		{
			bG53state = checkG53.Checked;
			bNewLine = checkNewLine.Checked;

			SetFormPropertiesClear();

			listSelItems.Clear();
			listSelItems.Capacity = chAxisNameSelectList[ChannelIndex].Count;
			for(int i = 0; i < chAxisNameSelectList[ChannelIndex].Count; i++)
			{
				listSelItems.Add(chAxisNameSelectList[ChannelIndex][i].Select ? chAxisNameSelectList[ChannelIndex][i].SelectIndex : 0);
			}
			if(_eIns != null)
				_eIns.Invoke(this, new EventArgs());

		}
		/// <summary>
		/// Sets DialogResult to Cancel and closes unless OnClosed has already run.
		/// </summary>
		private void			miCancel_Command()
		{
			SetFormPropertiesClear();

			DialogResult = DialogResult.Cancel;
			if(!GetCallClosed)
				Close();
		}

		private void			miSelectAll_Command()
		{
			SelectAll(true);
		}
		private void			miDeselect_Command()
		{
			SelectAll(false);
		}
		#endregion

		#region EventsSoftkey
		private void buttonOk_DoubleClick(object sender, System.EventArgs e)
		{
			miOk_Command();
		}
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			miOk_Command();
		}

		/// <summary>
		/// Return and Space trigger the insert. Every other key goes to the softkey form so its
		/// shortcuts keep working while the button has focus.
		/// </summary>
		private void buttonOk_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bReturn = (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space);

			if(softkeyForm != null && !bReturn)
				softkeyForm.OnKeyDown(sender, e);
			if(bReturn)
				miOk_Command();
		}
		/// <summary>
		/// Escape closes without raising the insert event. Other keys are forwarded.
		/// </summary>
		private void buttonOk_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bEsc = (e.KeyCode == Keys.Escape);
			if(softkeyForm != null && !bEsc)
				softkeyForm.OnKeyUp(sender, e);
			if(bEsc)
				Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			miCancel_Command();
		}
		private void buttonCancel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bReturn = (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space);
			if(softkeyForm != null && !bReturn)
				softkeyForm.OnKeyDown(sender, e);
			if(bReturn)
				miCancel_Command();
		}
		private void buttonCancel_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bEsc = (e.KeyCode == Keys.Escape);
			if(bEsc)
				Close();
			if(softkeyForm != null && !bEsc)
				softkeyForm.OnKeyUp(sender, e);
		}

		private void buttonSelect_Click(object sender, System.EventArgs e)
		{
			miSelectAll_Command();
		}
		private void buttonSelect_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bReturn = (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space);
			if(softkeyForm != null && !bReturn)
				softkeyForm.OnKeyDown(sender, e);
			if(bReturn)
				miSelectAll_Command();
		}
		private void buttonSelect_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bEsc = (e.KeyCode == Keys.Escape);
			if(bEsc)
				Close();
			if(softkeyForm != null && !bEsc)
				softkeyForm.OnKeyUp(sender, e);
		}

		private void buttonDeselect_Click(object sender, System.EventArgs e)
		{
			miDeselect_Command();
		}
		private void buttonDeselect_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bReturn = (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space);
			if(softkeyForm != null && !bReturn)
				softkeyForm.OnKeyDown(sender, e);
			if(bReturn)
				miDeselect_Command();
		}
		private void buttonDeselect_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bEsc = (e.KeyCode == Keys.Escape);
			if(bEsc)
				Close();
			if(softkeyForm != null && !bEsc)
				softkeyForm.OnKeyUp(sender, e);
		}

		/// <summary>
		/// Forwards every key, because the combo needs no key of its own here.
		/// </summary>
		private void comboListCH_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(softkeyForm != null)
				softkeyForm.OnKeyDown(sender, e);
		}
		private void comboListCH_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bEsc = (e.KeyCode == Keys.Escape);
			if(bEsc)
				Close();
			if(softkeyForm != null && !bEsc)
				softkeyForm.OnKeyUp(sender, e);
		}

		private void dataListView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(softkeyForm != null)
				softkeyForm.OnKeyDown(sender, e);
		}
		private void dataListView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool bEsc = (e.KeyCode == Keys.Escape);
			if(bEsc)
				Close();
			if(softkeyForm != null && !bEsc)
				softkeyForm.OnKeyUp(sender, e);
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Nine items are added to the main menu. miSel5 to miSel9 have no Command handler and
		/// empty text. InitForm replaces several of the texts set here with resource strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboListCH = new TelmeDor.VELRETORComboBox();
			this.checkG53 = new TelmeDor.VELRETORCheckBox();
			this.checkNewLine = new System.Windows.Forms.CheckBox();
			this.dataListView = new TelmeDor.DataListView();
			this.buttonOk = new TelmeDor.VELRETORButton();
			this.buttonCancel = new TelmeDor.VELRETORButton();
			this.buttonSelect = new TelmeDor.VELRETORButton();
			this.buttonDeselect = new TelmeDor.VELRETORButton();

			this.miOk = new TelmeDor.VelretorMenuItem();
			this.miCancel = new TelmeDor.VelretorMenuItem();
			this.miSelectAll = new TelmeDor.VelretorMenuItem();
			this.miDeselect = new TelmeDor.VelretorMenuItem();
			this.miSel5 = new TelmeDor.VelretorMenuItem();
			this.miSel6 = new TelmeDor.VelretorMenuItem();
			this.miSel7 = new TelmeDor.VelretorMenuItem();
			this.miSel8 = new TelmeDor.VelretorMenuItem();
			this.miSel9 = new TelmeDor.VelretorMenuItem();

			this.SuspendLayout();
			
			this.mainMenuVELRETOR.MenuItems.Add(this.miOk);
			this.mainMenuVELRETOR.MenuItems.Add(this.miCancel);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSelectAll);
			this.mainMenuVELRETOR.MenuItems.Add(this.miDeselect);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSel5);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSel6);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSel7);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSel8);
			this.mainMenuVELRETOR.MenuItems.Add(this.miSel9); 
			//
			// COmbobox
			//
			this.comboListCH.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.comboListCH.Location = new System.Drawing.Point(2, 4);
			this.comboListCH.Name = "comboListCH";
			this.comboListCH.Size = new System.Drawing.Size(160,36);
			this.comboListCH.TabIndex = 0;
			this.comboListCH.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboListCH_KeyUp);
			this.comboListCH.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboListCH_KeyDown);
			//
			// g53
			//
			this.checkG53.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.checkG53.Location = new System.Drawing.Point(165, 7);
			this.checkG53.Name = "checkG53";
			this.checkG53.Size = new System.Drawing.Size(80, 30);
			this.checkG53.TabIndex = 3;
			this.checkG53.Text = "G53";
			//
			// listview
			//
			this.dataListView.BackColor = System.Drawing.SystemColors.Window;
			this.dataListView.BackColorAlternating = System.Drawing.SystemColors.ControlLight;
			this.dataListView.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
			this.dataListView.CaptionBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.dataListView.CaptionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.dataListView.CaptionText = "";
			this.dataListView.CaptionTextUnit = "";
			this.dataListView.CaptionVisible = false;
			this.dataListView.CurrentRowIndex = -1;
			this.dataListView.Font = new System.Drawing.Font(Config.FontNameForm, 12f, FontStyle.Regular);
			this.dataListView.Location = new System.Drawing.Point(2, 50);
			this.dataListView.Name = "dataListView";
			this.dataListView.ReadOnly = false;
			this.dataListView.RowHeadersCommon = 0;
			this.dataListView.RowHeadersVisible = false;
			this.dataListView.SelectFullRow = false;
			this.dataListView.Size = new System.Drawing.Size(230, 180);
			this.dataListView.TabIndex = 2;
			this.dataListView.RowHeadersTextMax = "";
			this.dataListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataListView_KeyUp);
			this.dataListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataListView_KeyDown);
			//
			// ok
			//
			this.buttonOk.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.buttonOk.Location = new System.Drawing.Point(250, 20);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(110, 50);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "Ok";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			this.buttonOk.DoubleClick += new System.EventHandler(this.buttonOk_DoubleClick);
			this.buttonOk.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonOk_KeyUp);
			this.buttonOk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonOk_KeyDown);
			//
			// cancel
			//
			this.buttonCancel.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.buttonCancel.Location = new System.Drawing.Point(250, 50);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(110, 30);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			this.buttonCancel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonCancel_KeyUp);
			this.buttonCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonCancel_KeyDown);
			// 
			// linefeed
			// 
			this.checkNewLine.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.checkNewLine.Location = new System.Drawing.Point(245, 80);
			this.checkNewLine.Name = "checkNewLine";
			this.checkNewLine.Size = new System.Drawing.Size(132, 50);
			this.checkNewLine.TabIndex = 10;
			this.checkNewLine.Text = "Line feed to the end";
			//
			// selectall
			//
			this.buttonSelect.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.buttonSelect.Location = new System.Drawing.Point(245, 150);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new System.Drawing.Size(130, 35);
			this.buttonSelect.TabIndex = 5;
			this.buttonSelect.Text = "Select all";
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			this.buttonSelect.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonSelect_KeyUp);
			this.buttonSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonSelect_KeyDown);
			//
			// deselectall
			//
			this.buttonDeselect.Font = new System.Drawing.Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.buttonDeselect.Location = new System.Drawing.Point(245, 195);
			this.buttonDeselect.Name = "buttonDeselect";
			this.buttonDeselect.Size = new System.Drawing.Size(130, 35);
			this.buttonDeselect.TabIndex = 6;
			this.buttonDeselect.Text = "Deselect all";
			this.buttonDeselect.Click += new System.EventHandler(this.buttonDeselect_Click);
			this.buttonDeselect.KeyUp += new System.Windows.Forms.KeyEventHandler(this.buttonDeselect_KeyUp);
			this.buttonDeselect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonDeselect_KeyDown);
			
			// 
			// miOk
			//
			this.miOk.MenuImage = null;
			this.miOk.Text = "Ok";
			this.miOk.Type = VelretorMenuItem.tItemMode.Command;
			this.miOk.Command += new VelretorMenuItem.tCommand(this.miOk_Command);
			//
			// miCancel
			//
			this.miCancel.MenuImage = null;
			this.miCancel.Text = "Cancel";
			this.miCancel.Type = VelretorMenuItem.tItemMode.Command;
			this.miCancel.Command += new VelretorMenuItem.tCommand(this.miCancel_Command);
			//
			// miSelectAll
			//
			this.miSelectAll.MenuImage = null;
			this.miSelectAll.Text = "Select all";
			this.miSelectAll.Type = VelretorMenuItem.tItemMode.Command;
			this.miSelectAll.Command += new VelretorMenuItem.tCommand(this.miSelectAll_Command);
			//
			// miDeselect
			//
			this.miDeselect.MenuImage = null;
			this.miDeselect.Text = "Deselect all";
			this.miDeselect.Type = VelretorMenuItem.tItemMode.Command;
			this.miDeselect.Command += new VelretorMenuItem.tCommand(this.miDeselect_Command);
			//
			// miSel5
			//
			this.miSel5.MenuImage = null;
			this.miSel5.Text = "";
			this.miSel5.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miSel6
			//
			this.miSel6.MenuImage = null;
			this.miSel6.Text = "";
			this.miSel6.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miSel7
			//
			this.miSel7.MenuImage = null;
			this.miSel7.Text = "";
			this.miSel7.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miSel8
			//
			this.miSel8.MenuImage = null;
			this.miSel8.Text = "";
			this.miSel8.Type = VelretorMenuItem.tItemMode.Command;
			//
			// miSel9
			//
			this.miSel9.MenuImage = null;
			this.miSel9.Text = "";
			this.miSel9.Type = VelretorMenuItem.tItemMode.Command;
			//
			// VELRETORCoordSelectForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

			this.ClientSize = new System.Drawing.Size(380, 250);
			this.Controls.Add(this.checkNewLine);
			this.Controls.Add(this.buttonDeselect);
			this.Controls.Add(this.buttonSelect);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.dataListView);
			this.Controls.Add(this.comboListCH);
			this.Controls.Add(this.checkG53);
			this.Font = new Font(Config.FontNameForm, 12F, FontStyle.Regular);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VELRETORCoordSelectForm";
			this.Text = "Select coordinate"; 

			this.ResumeLayout(false);
		}
		#endregion
	}
}
