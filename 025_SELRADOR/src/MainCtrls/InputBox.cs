/*
 * Shows the inputs of one operation: a name label (swapped for an edit box on double click), a
 * SubOperationCtrl listing the operation's sub-operation items, and a SubOperationPanel holding
 * the window inputs of the selected item. SetInputList loads the items and picks a selection.
 * AddControlsToPanel fills the panel from that item and subscribes to its refresh, focus and
 * save-file events. ClearCtrlList and subOperationCtrl_SubOperationBtnChanged detach those
 * handlers before the panel is emptied. Focus and save-file events from the item are re-raised
 * through InputFocusValue and InputSaveFileValue, while ResizePanel lays out the children and
 * records the layout that BigSize restores.
 */
using SELRADOR.InputData;
using SELRADOR.Operations;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using static SELRADOR.SubOpData.SubOpDataTypes;
using SELRADOR.SubOpData.UserPanelInputListItem;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELRADOR.MainCtrls
{
	/// <summary>
	/// InputBox class
	/// </summary>
	public class InputBox : UserControl
	{
		/// <summary>
		/// Operation currently shown; SetInputList compares against it to skip a rebuild, and
		/// ClearCtrlList(true) resets it to null.
		/// </summary>
		OperationBase CurrentOperation;
		/// <summary>
		/// This field and the next four hold the layout recorded at the end of ResizePanel, so
		/// BigSize(false) can put it back; until ResizePanel runs they are zeros and empty points.
		/// </summary>
		int defaultPanelWidth=0;
		int defaultWidth = 0;
		Point defaultLocation;
		Point defaultPanelLocation;
		int defaultPanelHeight = 0;
		/// <summary>
		/// Handlers that receive the item events re-raised by this control, added and removed
		/// through the custom event accessors below.
		/// </summary>
		InputDataBase.FocusEvent InputFocusEvent;
		InputDataBase.SaveFileEvent InputSaveFileEvent;
		/// <summary>
		/// Contains the Container
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private SubOperationPanel panel;
		/// <summary>
		/// textbox for naming the guidelines
		/// </summary>
		public Label subOperationBtnName;
		/// <summary>
		/// sub operations control
		/// </summary>
		public SubOperationCtrl subOperationCtrl;
		private TelmeDor.NumericTextBox numericTextBox1;
		/// <summary>
		/// Class constructor
		/// </summary>
		public InputBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Subscribed here rather than in InitializeComponent, and removed again in
			// OnHandleDestroyed.
			this.numericTextBox1.LostFocus += NumericTextBox1_LostFocus;
			panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}
		void HideSubOpCtrl()
		{
			subOperationCtrl.Visible = false;
		}
		/// <summary>
		/// max size to the inputbox
		/// </summary>
		/// <param name="isBigSize"></param>
		public void BigSize(bool isBigSize)
		{
			// In water jet mode the size flag is ignored: the name label stays visible and the
			// sub-operation control is hidden.
			if (!MachinePostProc.myParams.WaterJetMode)
			{
				if (isBigSize)
				{
					subOperationBtnName.Visible = false;
					subOperationCtrl.Visible = false;
					numericTextBox1.Visible = false;
					// Enlarged mode moves the panel to the top-left corner and stretches it to the
					// parent's width, so Parent must be set.
					panel.Location = new Point(0, 0);
					this.Width = this.Parent.Width;
					panel.Width = this.Parent.Width;
					// Location.Y is now 0, so the panel grows by the old top offset; e.g. height
					// 400 with a saved Y of 74 gives 474, applied only if it still fits this
					// control's height.
					int newH = panel.Height + (this.defaultPanelLocation.Y - panel.Location.Y);
					if (newH <= this.Height)
						panel.Height = newH;
				}
				else
				{
					// Restores exactly what the last ResizePanel saved and shows the hidden
					// children again.
					this.Location = this.defaultLocation;
					this.panel.Location = this.defaultPanelLocation;
					this.panel.Width = this.defaultPanelWidth;
					this.panel.Height = this.defaultPanelHeight;
					this.Width = this.defaultWidth;
					subOperationBtnName.Visible = true;
					numericTextBox1.Visible = true;
					subOperationCtrl.Visible = true;
				}
			}
			else
			{
				subOperationBtnName.Visible = true;
				HideSubOpCtrl();
			}
		}
		/// <summary>
		/// resize the panel
		/// </summary>
		/// <param name="panelsHeight"></param>
		/// <param name="inputBoxWidth"></param>
		public void ResizePanel(int panelsHeight, int inputBoxWidth)
		{
            
			this.Width = inputBoxWidth;
			this.Height = panelsHeight;
			double procentage =2.5;
			int space = 5;
			// The integer division runs first: height 552 gives 552/100 = 5, times 2.5 = 12.5,
			// which Convert.ToInt32 rounds to even, 12; height 200 gives 5 and is raised to the
			// minimum of 6.
			int fontSize = Convert.ToInt32(((panelsHeight) / 100) * (procentage));

			if (fontSize < 6)
				fontSize = 6;

			subOperationBtnName.Font = new Font(this.subOperationBtnName.Font.FontFamily, fontSize);
			// The edit box shares the label's font and position so that it covers the label while
			// the name is edited.
			this.numericTextBox1.Font = subOperationBtnName.Font;

			subOperationBtnName.Width = inputBoxWidth;
			subOperationBtnName.MinimumSize = new System.Drawing.Size(inputBoxWidth, 0);
			numericTextBox1.Location = this.subOperationBtnName.Location;


			subOperationCtrl.Width = inputBoxWidth;
			// Places the sub-operation control under the label with a 5 px gap; e.g. a label at Y
			// 0 with height 22 gives Y 27.
			int subOpCtrlY = this.subOperationBtnName.Location.Y + this.subOperationBtnName.Height+space;
			subOperationCtrl.Location = new Point(subOperationCtrl.Location.X, subOpCtrlY);

			int panelsY = space;

			// The panel starts below whichever control is lowest; with the control at Y 27 and
			// height 50, panelsY = 5 + 27 + 50 = 82.
			if (subOperationCtrl.Visible)
				panelsY += subOperationCtrl.Location.Y + subOperationCtrl.Height;
			else
				panelsY += subOperationBtnName.Location.Y + subOperationBtnName.Height;

			// The panel fills the rest with a bottom gap; for height 552 that is 552 - 82 - 5 =
			// 465.
			panel.Height = panelsHeight - panelsY - space;

			panel.Location = new Point(panel.Location.X, panelsY);
			panel.Width = inputBoxWidth - panel.Location.X - space;

			this.defaultPanelWidth = this.panel.Width;

			this.defaultWidth = this.Width;
			this.defaultLocation = this.Location;
			this.defaultPanelLocation = this.panel.Location;
			this.defaultPanelHeight = this.panel.Height;
		}

		/// <summary>
		/// set inputlist
		/// </summary>
		/// <param name="iSubOperationList"></param>
		public void SetInputList(OperationBase iSubOperationList)
		{
			//Avoid to rebuild the control when the sender panle is active panel
			if (CurrentOperation == iSubOperationList)
				return;

			// clear all operations
			ClearCtrlList(true);

			//Copy the parameter to out local parameter
			CurrentOperation = null;
			// Set before the loop, which reads SelectedPanelInput through this field.
			CurrentOperation = iSubOperationList;

			SubOpData.SubOpDataBase PlaneData = null;
			// Every item is added to the sub-operation control; the one equal to the operation's
			// stored selection is remembered.
			foreach (SubOpData.SubOpDataBase SubOpData in iSubOperationList.InputPanelList)
			{
				if (CurrentOperation.SelectedPanelInput != null && SubOpData.Equals(CurrentOperation.SelectedPanelInput))
					PlaneData = SubOpData;

				subOperationCtrl.AddNewItem(SubOpData);
			}

			subOperationCtrl.SetGeometryAndPattern(iSubOperationList.InputPanelList, CurrentOperation.SelectedPanelInput);

			// With no match the first item is selected; an empty list leaves the selection
			// unchanged.
			if (PlaneData != null)
				subOperationCtrl.SelectedInputCtrl = PlaneData;
			else
				if (iSubOperationList.InputPanelList.Count != 0)
					subOperationCtrl.SelectedInputCtrl = iSubOperationList.InputPanelList[0];

			// add controls to panel if it hasn't been yet
			if (!panel.ControlsAdded && PlaneData != null)
			{
				// The panel is filled only when the stored selection matched; the first-item
				// fallback does not fill it here.
				AddControlsToPanel();
			}
		}

		void SubOpData_RefreshDrawingInputValue(object sender, EventArgs e, Dictionary<string, bool> visibleInputs, string lastCtrlAddress)
		{
			panel.SetWindowInputsVisible(visibleInputs, lastCtrlAddress);
		}

		/// <summary>
		/// Re-raises the focus event, then shows the panel name in the label unless it is empty.
		/// </summary>
		void SubOpData_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
		{
			if (InputFocusEvent != null)
				InputFocusEvent(sender, e, iHelpText, iHelpImg, iPanelName);

			if (iPanelName != "")
				this.subOperationBtnName.Text = iPanelName;
		}

		/// <summary>
		/// Input Focus Event
		/// </summary>
		public event InputDataBase.FocusEvent InputFocusValue
		{
			add
			{
				InputFocusEvent += value;
			}
			remove
			{
				InputFocusEvent -= value;
			}
		}

		void SubOpData_InputSaveFileValue(object sender, EventArgs e)
		{
			if (InputSaveFileEvent != null)
				InputSaveFileEvent(sender, e);
		}

		public event InputDataBase.SaveFileEvent InputSaveFileValue
		{
			add
			{
				InputSaveFileEvent += value;
			}
			remove
			{
				InputSaveFileEvent -= value;
			}
		}

		/// <summary>
		/// clear ctrl list
		/// </summary>
		void ClearCtrlList(bool clearSubOperationCtrl)
		{
			if (this.Controls != null)
			{
				// Handlers on the selected item are detached before the panel's controls are
				// disposed.
				if (subOperationCtrl.SelectedInputCtrl != null)
				{
					//Clear all event,when user selected another sub operation
					subOperationCtrl_SubOperationBtnChanged(subOperationCtrl.SelectedInputCtrl, new EventArgs());
				}

				SubOpDataBase CurrSubOpData = subOperationCtrl.SelectedInputCtrl;

				// Undoes the feature or contour subscription that AddControlsToPanel made for the
				// same item type.
				if (CurrSubOpData is DXFPanelInput)
					(CurrSubOpData as DXFPanelInput).FeatureAddOrRemoveValue -= panel.AddOrRemoveFeatureCtrl;
				else if (CurrSubOpData is ContourPanelInput)
					(CurrSubOpData as ContourPanelInput).ContourAddOrRemoveValue -= panel.AddOrRemoveContourCtrl;

				// The item is hidden only when the whole list is being cleared.
				if (CurrSubOpData != null & clearSubOperationCtrl)
					CurrSubOpData.Visible = false;

				// The panel stays hidden while its controls are disposed and removed, and is shown
				// again at the end.
				panel.Visible = false;
				panel.myDispose();
				panel.Controls.Clear();

				// A full clear also forgets the operation and removes all items, so the next
				// SetInputList rebuilds everything.
				if (clearSubOperationCtrl)
				{
					//Dele Data
					CurrentOperation = null;
					subOperationCtrl.ClearAllItems();
				}

				panel.Visible = true;
			}
		}

		void subOperationCtrl_SubOperationBtnChanged(SubOpData.SubOpDataBase sender, EventArgs e)
		{
			// Runs only when the panel has controls, matching the subscriptions AddControlsToPanel
			// made; panel events are released for the inputs of the currently selected item.
			if (subOperationCtrl.SelectedInputCtrl != null && panel.ControlsAdded)
			{
				sender.InputFocusValue -= SubOpData_InputFocusValue;
				sender.InputSaveFileValue -= SubOpData_InputSaveFileValue;
				sender.RefreshDrawingInputValue -= SubOpData_RefreshDrawingInputValue;
				panel.DisposeCtrlEvents(subOperationCtrl.SelectedInputCtrl.GetWindowInputList());
			}
		}

		void subOperationCtrl_SubOperationBtnClick(SubOpData.SubOpDataBase sender, EventArgs e)
		{
			// The panel is rebuilt only when a different item is clicked; clicking the current
			// item only re-raises focus. CurrentOperation must already be set by SetInputList.
			if (CurrentOperation.SelectedPanelInput != sender)
			{
				// A partial clear keeps the item list and CurrentOperation.
				ClearCtrlList(false);
				if (!panel.ControlsAdded)
				{
					AddControlsToPanel();
				}
			}


			// Stored on the operation so a later SetInputList for it reselects this item.
			CurrentOperation.SelectedPanelInput = sender;

			// Sends the clicked item's help text, help image and name, which also updates the
			// label.
			SubOpData_InputFocusValue(sender, new EventArgs(), sender.HelpText, sender.HelpImg, sender.PanelName);
		}


		private void subOperationBtnName_DoubleClick(object sender, EventArgs e)
		{
			// Double click hides the label and shows the edit box prefilled with its text and
			// fully selected.
			this.subOperationBtnName.Visible = false;
			this.subOperationBtnName.Enabled = false;
			numericTextBox1.Visible = true;
			numericTextBox1.Enabled = true;
			numericTextBox1.Text = subOperationBtnName.Text;
			numericTextBox1.Focus();
			numericTextBox1.SelectAll();
		}

		private void NumericTextBox1_LostFocus(object sender, EventArgs e)
		{
			// Leaving the box without Return drops the edit, as the label keeps its old text.
			numericTextBox1.Visible = false;
			subOperationBtnName.Visible = true;
			numericTextBox1.Enabled = false;
			subOperationBtnName.Enabled = true;
		}

		private void numericTextBox1_KeyUp(object sender, KeyEventArgs e)
		{

			// Return commits: the text goes to the selected item's PanelName and the label reads
			// it back; with no selected item the edit is dropped.
			if (e.KeyCode == Keys.Return)
			{
				numericTextBox1.Visible = false;
				numericTextBox1.Enabled = false;
				subOperationBtnName.Visible = true;
				subOperationBtnName.Enabled = true;

				if (subOperationCtrl.SelectedInputCtrl != null)
				{
					subOperationCtrl.SelectedInputCtrl.PanelName = numericTextBox1.Text;
					subOperationBtnName.Text = subOperationCtrl.SelectedInputCtrl.PanelName;
				}
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			this.numericTextBox1.LostFocus -= NumericTextBox1_LostFocus;
			base.OnHandleDestroyed(e);
		}

		public void Helpbox_LBLVal(int index)
		{
			subOperationCtrl.Helpbox_LBLVal(index);
		}

		private void AddControlsToPanel()
		{
			// A selected item is required here; a null selection throws on the next line.
			SubOpDataBase SelectedCtrl = subOperationCtrl.SelectedInputCtrl;

			SelectedCtrl.Visible = true;

			ContourPanelInput conInp = null;

			SelectedCtrl.RefreshDrawingInputValue += SubOpData_RefreshDrawingInputValue;

			// Items of none of the three known types keep the Default panel type.
			ESubTypes pType = ESubTypes.Default;

			if (SelectedCtrl is DXFPanelInput)
			{
				(SelectedCtrl as DXFPanelInput).FeatureAddOrRemoveValue += panel.AddOrRemoveFeatureCtrl;
				pType = ESubTypes.DXFData;
			}
			else if (SelectedCtrl is ContourPanelInput)
			{
				conInp = SelectedCtrl as ContourPanelInput;
				conInp.ContourAddOrRemoveValue += panel.AddOrRemoveContourCtrl;
				pType = ESubTypes.ContourData;
			}
			else if (SelectedCtrl is UserPanelInput)
			{
				pType = ESubTypes.UserData;
			}

			panel.PanelType = pType;
			panel.AddControls(SelectedCtrl.GetWindowInputList());

			// After the inputs are added, user and contour panels are refreshed; the contour panel
			// is first told which button is selected.
			if (pType == ESubTypes.UserData)
			{
				panel.RefReshUserWindowInput();
			}
			else if (pType == ESubTypes.ContourData)
			{

				string addr = conInp.GetSelectedBtnAddress();
				panel.ContourSelectedBtnChanged(addr);
				panel.RefReshContourWindowInput();

			}

			// Contour panels take their window line from AddWorkandBottomWindowLine instead of
			// GetWindowLine.
			if (pType != ESubTypes.ContourData)
			{
				panel.SetWindowInputs(SelectedCtrl.GetWindowLine());
			}
			else
			{
				panel.SetWindowInputs(conInp.AddWorkandBottomWindowLine());
			}

			// Subscribed last, after the panel is filled; subOperationCtrl_SubOperationBtnChanged
			// removes these again.
			SelectedCtrl.InputFocusValue += (SubOpData_InputFocusValue);
			SelectedCtrl.InputSaveFileValue += (SubOpData_InputSaveFileValue);
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer component container is disposed here before the base disposal.
			if (disposing)
			{
				if (components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new SELRADOR.SubOpData.SubOperationPanel();
			this.subOperationBtnName = new System.Windows.Forms.Label();
			this.numericTextBox1 = new TelmeDor.NumericTextBox();
			this.subOperationCtrl = new SELRADOR.MainCtrls.SubOperationCtrl();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel.Location = new System.Drawing.Point(4, 74);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(255, 475);
			this.panel.TabIndex = 1;
			// 
			// subOperationBtnName
			// 
			this.subOperationBtnName.AutoSize = true;
			this.subOperationBtnName.BackColor = System.Drawing.Color.White;
			this.subOperationBtnName.Font = new System.Drawing.Font("Open Sans Semibold", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.subOperationBtnName.Location = new System.Drawing.Point(0, 0);
			this.subOperationBtnName.Name = "subOperationBtnName";
			this.subOperationBtnName.Size = new System.Drawing.Size(113, 22);
			this.subOperationBtnName.TabIndex = 17;
			this.subOperationBtnName.Text = "Művelet neve";
			this.subOperationBtnName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.subOperationBtnName.DoubleClick += new System.EventHandler(this.subOperationBtnName_DoubleClick);
			// 
			// numericTextBox1
			// 
			this.numericTextBox1.AllEnabled = true;
			this.numericTextBox1.AutoBackColor = false;
			this.numericTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.numericTextBox1.Font = new System.Drawing.Font("Open Sans", 9.75F);
			this.numericTextBox1.LimitValEnable = false;
			this.numericTextBox1.Location = new System.Drawing.Point(35, 2);
			this.numericTextBox1.MaxLength = 32;
			this.numericTextBox1.MaxVal = 0D;
			this.numericTextBox1.MinVal = 0D;
			this.numericTextBox1.Name = "numericTextBox1";
			this.numericTextBox1.Size = new System.Drawing.Size(194, 18);
			this.numericTextBox1.TabIndex = 18;
			this.numericTextBox1.VisibleDecimal = true;
			this.numericTextBox1.VisibleHashMark = false;
			this.numericTextBox1.VisibleIncrement = false;
			this.numericTextBox1.VisibleNegative = true;
			this.numericTextBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericTextBox1_KeyUp);
			// 
			// subOperationCtrl
			// 
			this.subOperationCtrl.BackColor = System.Drawing.Color.White;
			this.subOperationCtrl.Location = new System.Drawing.Point(1, 26);
			this.subOperationCtrl.Name = "subOperationCtrl";
			this.subOperationCtrl.SelectedInputCtrl = null;
			this.subOperationCtrl.Size = new System.Drawing.Size(260, 50);
			this.subOperationCtrl.TabIndex = 0;
			this.subOperationCtrl.SubOperationBtnChangedClick += new SELRADOR.MainCtrls.SubOperationCtrl.SubOperationSelectedChangedDelegate(this.subOperationCtrl_SubOperationBtnChanged);
			this.subOperationCtrl.SubOperationBtnClick += new SELRADOR.MainCtrls.SubOperationCtrl.SubOperationBtnClickDelegate(this.subOperationCtrl_SubOperationBtnClick);
			// 
			// InputBox
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.subOperationCtrl);
			this.Controls.Add(this.subOperationBtnName);
			this.Controls.Add(this.numericTextBox1);
			this.DoubleBuffered = true;
			this.Name = "InputBox";
			this.Size = new System.Drawing.Size(263, 552);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion


	}
}
