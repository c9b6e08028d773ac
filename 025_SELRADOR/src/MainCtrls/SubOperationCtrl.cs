/*
 * Shows a row of OperationBtn buttons, one per sub-operation input panel, and tracks which one is
 * selected with its input visible. AddNewItem adds each button to both BtnList and Controls in the
 * same order, places it to the right of the others and wires its icon updates. Every click goes
 * through BtnClickHandler and then Operation_Click, which raise the changed and click events; this
 * covers user clicks, the SelectedInputCtrl setter and ClickNotClickedBtn. SetGeometryAndPattern
 * finds the pattern, geometry, engrave and contour panels and links pattern and geometry so that a
 * change in one updates the other. ClearAllItems empties both lists and resets the panel
 * references.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using SELRADOR.SubOpData;

namespace SELRADOR.MainCtrls
{
    public class SubOperationCtrl : UserControl
    {
        public delegate void SubOperationBtnClickDelegate(SubOpDataBase sender, EventArgs e);
        public delegate void SubOperationSelectedChangedDelegate(SubOpDataBase sender, EventArgs e);

        List<OperationBtn> BtnList = new List<OperationBtn>();

        SubOpGeneratedBitmaps btnBitMaps = new SubOpGeneratedBitmaps();

        private PatternPanelInput PatternPanel = null;
        private SubOpData.EngravePanelInputListItem.EngravePanelInput EngravePanel = null;
        private GeometryPanelInput GeomPanel = null;
        private SubOpData.ContourPanelInputlistItem.ContourPanelInput ContourPanel = null;
        private SubOpData.ContourPanelInputlistItem.ContourPanelInput ContourPanel2 = null;
        private int padding = 3;
        private int Patternindex = -1;

        public SubOperationCtrl()
            : base()
        {
            InitializeComponent();
        }

        public void AddNewItem(SubOpDataBase iNewInput)
        {
            // Position comes from the number of child controls, so each button sits one width plus
            // padding to the right of the previous one. With buttons 40 wide, the third button
            // (count 2) lands at x = 3 + 2 × 43 = 89.
            int count = this.Controls.Count;
            int height = 40;
            OperationBtn newBtn = new OperationBtn(iNewInput, BtnClickHandler, height, height);
            // The handler is attached before ImageChangedEventFire, so any image event raised by
            // that call can already set the button's icon.
            newBtn.ImageChangedValue += NewBtn_ImageChangedValue;
            newBtn.myInputPanel.ImageChangedEventFire();
            newBtn.Location = new Point(padding + count * (padding + newBtn.Width), 5);
            // Names follow add order (OperationBtn0, OperationBtn1, …) and restart at 0 after
            // ClearAllItems empties BtnList.
            newBtn.Name = "OperationBtn" + BtnList.Count;
            BtnList.Add(newBtn);
            this.Controls.Add(newBtn);
            lorletoCommons.ActivateControl(newBtn);
            newBtn.Visible = true;
        }

        private void NewBtn_ImageChangedValue(object sender, EventArgs e, string iNewIcon, bool iInputEnabled, bool iValidated)
        {
            SubOpGeneratedBitmaps.GenBitmaps genBitmaps = btnBitMaps.GetIcons(iNewIcon);
            if (sender is OperationBtn)
            {
                (sender as OperationBtn).SetIcon(genBitmaps, iInputEnabled, iValidated);
            }
        }

        /// <summary>
        /// Scans the list in order. A later pattern panel replaces an earlier one, and Patternindex
        /// keeps its list position. HidePatternInput uses that position as an index into Controls,
        /// so the list must be in the same order as the buttons. The first contour panel becomes
        /// ContourPanel and a second, different one becomes ContourPanel2; any further ones are
        /// ignored. These fields are not reset here and keep their values until ClearAllItems.
        /// </summary>
        public void SetGeometryAndPattern(List<SubOpDataBase> inList, SubOpDataBase selectedPanel)
        {
            for (int i = 0; i < inList.Count; i++)
            {
                if (inList[i] is PatternPanelInput)
                {
                    PatternPanel = (inList[i] as PatternPanelInput);
                    Patternindex = i;
                }
                else if (inList[i] is SubOpData.EngravePanelInputListItem.EngravePanelInput)
                {
                    EngravePanel = (inList[i] as SubOpData.EngravePanelInputListItem.EngravePanelInput);
                }
                if (inList[i] is GeometryPanelInput)
                {
                    GeomPanel = (inList[i] as GeometryPanelInput);
                }
                else if (inList[i] is SubOpData.ContourPanelInputlistItem.ContourPanelInput)
                {
                    if (ContourPanel == null)
                    {
                        ContourPanel = (inList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInput);
                    }
                    else if (ContourPanel2 == null && (ContourPanel != (inList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInput)))
                    {
                        ContourPanel2 = (inList[i] as SubOpData.ContourPanelInputlistItem.ContourPanelInput);
                    }
                }
                // The two panels are linked only if both are found by index 1. For example,
                // pattern at 0 and geometry at 1 subscribes once, at i = 1. Panels further down
                // the list are not linked.
                if (PatternPanel != null && GeomPanel != null && i < 2)
                {
                    PatternPanel.PatternTypeChangeValue += SubOperationCtrl_PatternTypeChangedValue;
                    GeomPanel.GeometryTypeChangeValue += SubOperationCtrl_GeometryTypeChangedValue;
                }
            }
            if (GeomPanel != null)
            {
                GeomPanel.RefreshTypeSelectedItem();
            }
            // With no selected panel, or with the first contour panel selected, only that panel is
            // refreshed and the method returns. The second contour panel is refreshed only when it
            // is the selected one.
            if (ContourPanel != null)
            {
                if (selectedPanel == ContourPanel || selectedPanel == null)
                {
                    ContourPanel.RefreshTypeSelectedItem();
                    return;
                }
            }
            if (ContourPanel2 != null)
            {
                if (selectedPanel == ContourPanel2)
                {
                    ContourPanel2.RefreshTypeSelectedItem();
                }
            }
        }

        /// <summary>
        /// Forwards the feature index chosen on the pattern panel to the geometry panel; nothing
        /// happens if there is no geometry panel.
        /// </summary>
        private void SubOperationCtrl_PatternTypeChangedValue(object sender, EventArgs e, int iFeatureInd)
        {
            if (GeomPanel != null)
            {
                GeomPanel.FeatureSelectedChanged(iFeatureInd);
            }
        }

        /// <summary>
        /// Passes the flag to HidePatternInput, which hands its inverse to SelectFeaturePattern.
        /// </summary>
        private void SubOperationCtrl_GeometryTypeChangedValue(object sender, EventArgs e, bool iPatternEnable)
        {
            HidePatternInput(iPatternEnable);
        }

        private void SubOperationCtrl_FeatureTypeChangedValue(object sender, EventArgs e, int selectedFeatureIndex)
        {
            SetFeatureComboIndex(selectedFeatureIndex);
        }

        void SetFeatureComboIndex(int selectedFeatureIndex)
        {
            if (PatternPanel != null)
            {
                PatternPanel.SetFeatureComboIndex(selectedFeatureIndex);
            }            
        }

        /// <summary>
        /// Patternindex and PatternPanel are set and cleared together, so a non-negative index
        /// implies a pattern panel. Missing panel controls are added first, so they exist before
        /// SelectFeaturePattern runs, even if the button was never clicked.
        /// </summary>
        void HidePatternInput(bool iPatternEnable)
        {
            if (Patternindex != -1)
            {
                if (this.Controls[Patternindex] is OperationBtn)
                {
                    OperationBtn opBtn = (this.Controls[Patternindex] as OperationBtn);
                    if (!opBtn.myInputPanel.ControlsAdded)
                    {
                        opBtn.myInputPanel.AddControls(true);
                    }
                    PatternPanel.IsGeometryPanelInList = true;
                    PatternPanel.SelectFeaturePattern(!iPatternEnable);
                }
            }
        }

        /// <summary>
        /// The foreach casts every child to OperationBtn, so Controls must hold only buttons. The
        /// getter returns the first selected button's panel, or null when no button is selected.
        /// </summary>
        public SubOpDataBase SelectedInputCtrl
        {
            get
            {
                foreach (OperationBtn opBtn in this.Controls)
                {
                    if (opBtn.isSelectBtn)
                    {
                        return opBtn.myInputPanel;
                    }
                }
                return null;
            }
            // Selecting a panel goes through BtnClickHandler, which gives the same visibility
            // changes and events as a click. A panel with no button changes nothing.
            set
            {
                foreach (OperationBtn opBtn in this.Controls)
                {
                    if (opBtn.myInputPanel.Equals(value))
                    {
                        BtnClickHandler(opBtn, new EventArgs());
                        break;
                    }
                }
            }
        }

        private void MyInputPanel_InputFocusValue(object sender, EventArgs e, string iHelpText, string iHelpImg, string iPanelName)
        {
        }

        public event SubOperationBtnClickDelegate SubOperationBtnClick;
        public event SubOperationSelectedChangedDelegate SubOperationBtnChangedClick;

        /// <summary>
        /// Shows only the sender's input and hides every other button's, then hands on to
        /// Operation_Click. A sender that is not an OperationBtn is ignored.
        /// </summary>
        public void BtnClickHandler(object sender, EventArgs e)
        {
            if (sender is OperationBtn)
            {
                foreach (OperationBtn opBtn in Controls)
                {
                    if (sender != opBtn)
                    {
                        opBtn.InputVisible = false;
                    }
                    else
                    {
                        opBtn.InputVisible = true;
                    }
                }

                Operation_Click(sender, e);
            }
        }

        public void Operation_Click(object sender, EventArgs e)
        {
            if (sender is OperationBtn)
            {
                // The changed event carries the panel selected before this click, so it must fire
                // before the loop below moves the selection. Clicking the already selected button
                // skips this block but still raises SubOperationBtnClick.
                if ((sender as OperationBtn).myInputPanel != SelectedInputCtrl)
                {
                    if (SubOperationBtnChangedClick != null)
                    {
                        SubOperationBtnChangedClick(SelectedInputCtrl, new System.EventArgs());
                    }
                    //unselect all Ops
                    foreach (OperationBtn opBtn in Controls)
                    {
                        if (sender != opBtn)
                        {
                            opBtn.SetBtnSelected(false);
                        }
                        else
                        {
                            opBtn.SetBtnSelected(true);
                        }
                        opBtn.Invalidate();
                    }
                    OperationBtn btnClicked = (OperationBtn)sender;
                    btnClicked.SetBtnSelected(true);
                    btnClicked.Invalidate();
                    // Panel controls are built on first selection, with their enabled state taken
                    // from the panel's InputEnable.
                    if (!btnClicked.myInputPanel.ControlsAdded)
                    {
                        btnClicked.myInputPanel.AddControls(btnClicked.myInputPanel.InputEnable);
                    }

                }
                if (SubOperationBtnClick != null)
                {
                    SubOperationBtnClick((sender as OperationBtn).myInputPanel, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Unsubscribes this control's handlers from each button and panel before removing them. It
        /// then disposes the buttons through BtnList and resets the index and panel references, so
        /// a later SetGeometryAndPattern starts fresh.
        /// </summary>
        public void ClearAllItems()
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is OperationBtn)
                {
                    (ctrl as OperationBtn).ImageChangedValue -= NewBtn_ImageChangedValue;
                    (ctrl as OperationBtn).myInputPanel.InputFocusValue -= MyInputPanel_InputFocusValue;
                    if ((ctrl as OperationBtn).myInputPanel is GeometryPanelInput)
                    {
                        ((ctrl as OperationBtn).myInputPanel as GeometryPanelInput).GeometryTypeChangeValue -= SubOperationCtrl_GeometryTypeChangedValue;
                    }
                    if ((ctrl as OperationBtn).myInputPanel is PatternPanelInput)
                    {
                        ((ctrl as OperationBtn).myInputPanel as PatternPanelInput).PatternTypeChangeValue -= SubOperationCtrl_PatternTypeChangedValue;

                    }
                }
            }
            this.Controls.Clear();
            ClearBtnList();
            Patternindex = -1;
            PatternPanel = null;
            GeomPanel = null;
            EngravePanel = null;
            ContourPanel = null;
            ContourPanel2 = null;
        }

        private void ClearBtnList()
        {
            // Each button gets its own myDispose call before the standard Dispose.
            for (int i = BtnList.Count - 1; i >= 0; i--)
            {
                BtnList[i].myDispose();
                BtnList[i].Dispose();
            }
            BtnList.Clear();
        }

        /// <summary>
        /// Only this control's size changes; the buttons keep theirs. With integer division, a
        /// width of 420 gives a height of 420 / 7 − 6 = 54.
        /// </summary>
        public void ResizeBtns(int inputBoxWidth)
        {
            this.Width = inputBoxWidth;
            int height = inputBoxWidth / 7 - 2 * padding;
            this.Height = height;
        }

        /// <summary>
        /// Forwards to the selected panel; with no selection nothing happens.
        /// </summary>
        public void Helpbox_LBLVal(int index)
        {
            if (SelectedInputCtrl != null)
            {
                SelectedInputCtrl.Helpbox_LBLVal(index);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Skipped while the handle is only being recreated, so the buttons survive that. On a
            // real destroy everything is cleared and BtnList becomes null, which also stops a
            // second destroy from clearing again.
            if (BtnList != null && !RecreatingHandle)
            {
                ClearAllItems();

                BtnList.Clear();
                BtnList = null;
            }
            base.OnHandleDestroyed(e);
            if (!RecreatingHandle)
            {
                PatternPanel = null;
                Patternindex = -1;
            }
        }

        /// <summary>
        /// btnId indexes BtnList in add order; an index outside it makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void ClickNotClickedBtn(int btnId)
        {
            BtnClickHandler(BtnList[btnId], new EventArgs());
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "SubOperationCtrl";
            this.Size = new System.Drawing.Size(306, 40);            
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components;

        #endregion
    }
}
