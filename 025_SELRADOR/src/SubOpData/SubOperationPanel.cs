/*
 * Stacks input controls vertically in a scrolling WinForms panel, keeps each one in a dictionary
 * keyed by its address, and fills them from lines of NC text. AddControls and AddInputControl
 * place each new control below the last child and register it. The first SwitchCtrl with an empty
 * address becomes the panel's master switch, and InputEnable with SetControlsEnable pass its state
 * on to the other inputs. SetWindowInputs parses lines into words and writes each value into the
 * control with the same address. RefreshDrawingInput re-stacks the controls after visibility
 * changes, and contour panels lay out their point buttons in two child panels instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SELRADOR.InputCtrl;
using SELRADOR.InputData;
using static SELRADOR.SubOpData.SubOpDataTypes;
using SELRADOR.MachinePostProc;
using SELRADOR.MainCtrls;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.ContourPanelInputlistItem;

namespace SELRADOR.SubOpData
{
    public class SubOperationPanel : UserControl
    {
        /// <summary>
        /// Container that Dispose releases, but only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Master enable switch: the first SwitchCtrl with an empty Address passed to
        /// AddInputControl. While it is null, InputEnable reads true and setting it does nothing.
        /// </summary>
        protected SwitchCtrl switchCtrl;

        /// <summary>
        /// Maps each address to its control. Addresses must be unique because AddInputControl uses
        /// Add. User-data panels look up their text control under the empty-string key.
        /// </summary>
        protected Dictionary<string, InputCtrlBase> WindowInput = new Dictionary<string, InputCtrlBase>();
        /// <summary>
        /// Pixel margin. The stacking loops add it twice per visible control, so a gap of 2 leaves
        /// 4 px between neighbours and 2 px above the first one.
        /// </summary>
        protected int GapBetweenControls = 2;
        /// <summary>
        /// Set by AddControls and cleared by myDispose. SetWindowInputsVisible does nothing while
        /// it is false.
        /// </summary>
        protected bool controlsAdded = false;

        /// <summary>
        /// Chooses the layout and parsing path. ContourData sends layout to the contour sub-panels
        /// and skips width updates, DXFData adds the DXF feature pass, and UserData takes raw text
        /// instead of parsed words.
        /// </summary>
        public ESubTypes PanelType;
        /// <summary>
        /// Created on demand by RefReshContourWindowInput; holds the contour point buttons other
        /// than BTN and BTNDEL.
        /// </summary>
        Panel contourP;
        /// <summary>
        /// Created on demand by RefReshContourWindowInput; holds the BTN and BTNDEL buttons above
        /// contourP.
        /// </summary>
        Panel contourAddRemP;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll lets the panel scroll once the stacked controls are taller than it is. The
        /// SizeChanged handler re-applies every control's width after a resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;           
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "SubPanelInputCtrl";
            this.Size = new System.Drawing.Size(255, 339);
            this.ResumeLayout(false);

            this.SizeChanged += new EventHandler(SubPanelInputCtrl_SizeChanged);
        }

        public SubOperationPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Applies a visibility flag to each listed address. Unknown addresses and failures are
        /// gathered into one message, so the remaining entries are still handled. Example: {"A":
        /// true, "X": false} with only A registered shows A and reports "Not existing: X".
        /// Afterwards the controls are re-stacked.
        /// </summary>
        public void SetWindowInputsVisible(Dictionary<string, bool> visibleInputs, string lastCtrlAddress)
        {
            if (ControlsAdded)
            {
                string errorMsg = "";
                foreach (string adr in visibleInputs.Keys)
                {
                    try
                    {
                        if (WindowInput.ContainsKey(adr))
                        {
                            WindowInput[adr].Visible = visibleInputs[adr];
                        }
                        else
                        {
                            errorMsg += "SetControlsVisibleError: Not existing: " + adr + "\r\n";
                        }
                    }
                    catch (Exception)
                    {
                        errorMsg += "SetControlsVisibleError: " + adr + "\r\n";                       
                    }
                }
                // Shows the collected errors in a single box after the loop, rather than one box
                // per address.
                if (errorMsg != "")
                    myMessage.SetMSGANDShowMessageBox(this, errorMsg, errorMsg, errorMsg);

                try
                {
                    // When lastCtrlAddress names a registered control, that control is placed
                    // after all the others. A null, empty or unknown address keeps the plain
                    // collection order.
                    if (lastCtrlAddress != null && lastCtrlAddress != "" && WindowInput.ContainsKey(lastCtrlAddress))
                        RefreshDrawingInput(this.Controls, WindowInput[lastCtrlAddress]);
                    else
                        RefreshDrawingInput(this.Controls);
                }
                catch (Exception)
                {
                    string errorMsg2 = "RefreshDrawingError";
                    myMessage.SetMSGANDShowMessageBox(this, errorMsg2, errorMsg2, errorMsg2);
                }
            }
        }

        /// <summary>
        /// Copies the panel's Enabled state onto the master switch, then applies it to the inputs
        /// through the same path a switch toggle uses.
        /// </summary>
        private void SubPanelInputCtrl_EnabledChanged(object sender, EventArgs e)
        {
            InputEnable = this.Enabled;
            switchCtrl_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Virtual so derived panels can react to the switch; the base version only pushes
        /// InputEnable to the inputs.
        /// </summary>
        protected virtual void switchCtrl_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsEnable(InputEnable);
        }

        /// <summary>
        /// Acts only when the master switch is a child of this panel. Non-switch inputs are always
        /// set, but switches only when their Address is non-empty. The master switch (Address "")
        /// therefore stays usable, so the inputs can be turned back on.
        /// </summary>
        protected void SetControlsEnable(bool InputEnabled)
        {
            if (this.Controls.Contains(switchCtrl) == true)
            {
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is InputCtrlBase)
                    {
                        if (!(ctrl is SwitchCtrl) || (ctrl as InputCtrlBase).Address != "")
                            ((InputCtrlBase)ctrl).Enabled = InputEnabled;
                    }
                }
            }
        }

        /// <summary>
        /// Reads and writes the master switch's Checked state.
        /// </summary>
        public bool InputEnable
        {
            set
            {
                if (switchCtrl != null)
                    switchCtrl.Checked = value;
            }
            get
            {
                return (switchCtrl == null || switchCtrl.Checked == true);
            }
        }

        public bool ControlsAdded
        {
            get { return controlsAdded; }
        }
      
        #region Inputs

        /// <summary>
        /// Fügt ein Input Control hinzu.
        /// </summary>
        /// <param name="iNewCtrl"></param>
        public void AddInputControl(InputCtrlBase iNewCtrl)
        {
            // Only the first empty-address switch is adopted. Later ones are added as ordinary
            // inputs.
            if (iNewCtrl is SwitchCtrl && iNewCtrl.Address == "" && switchCtrl == null)
            {
                switchCtrl = iNewCtrl as SwitchCtrl;
                switchCtrl.LocationChanged += SwitchCtrl_LocationChanged;
            }
            try
            {
                // New controls go below the current last child, whatever its type. Example: last
                // child at Y=10 with Height 20 and gap 2 gives y = 2 + 30 = 32.
                int y = GapBetweenControls;
                if (this.Controls.Count > 0)
                {
                    int subId = this.Controls.Count - 1;
                    y += this.Controls[subId].Location.Y + this.Controls[subId].Height;
                }

                iNewCtrl.Location = new Point(2, y);
                // Controls flagged MinimalSize keep their own size; all others stretch to the
                // panel width.
                if (iNewCtrl.MinimalSize)
                    iNewCtrl.SetMinimalSize();
                else
                    iNewCtrl.Width = GetWidth(iNewCtrl);

                // Registration comes before parenting. A duplicate address makes Add throw, so
                // that control is never added to Controls and the catch shows the error.
                WindowInput.Add(iNewCtrl.Address, iNewCtrl);
                iNewCtrl.Parent = this;
                this.Controls.Add(iNewCtrl);
                lorletoCommons.ActivateControl(iNewCtrl);
            }
            catch (Exception)
            {
                myMessage.SetMSGANDShowMessageBox(this, Name, "AddInputCTRL ERROR" + iNewCtrl.Address, "Add InputControls ERROR: " + iNewCtrl.Address + "\r\n" + lorleToLang.Message_Contact);
            }
        }

        private void SwitchCtrl_LocationChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unregisters the control and removes it from the panel without disposing it. The caller
        /// unhooks its events first.
        /// </summary>
        public void DeleteInputControl(InputCtrlBase iNewCtrl)
        {
            try
            {
                WindowInput.Remove(iNewCtrl.Address);
                this.Controls.Remove(iNewCtrl);
            }
            catch (Exception)
            {
                myMessage.SetMSGANDShowMessageBox(this, Name, "DeleteInputCTRL ERROR" + iNewCtrl.Address, "Delete InputControls ERROR: " + iNewCtrl.Address + "\r\n" + lorleToLang.Message_Contact);
            }
        }

        /// <summary>
        /// Width as if the vertical scrollbar were showing, whether or not it is. Example: Width
        /// 255, X 2, a 17 px bar and gap 2 give 255 - 2 - 17 - 4 = 232.
        /// </summary>
        protected int GetWidthVerticalScroolOn(InputCtrlBase iNewCtrl)
        {
            return this.Width - iNewCtrl.Location.X - SystemInformation.VerticalScrollBarWidth - GapBetweenControls * 2;
        }

        #region SetInput Width
        /// <summary>
        /// Stretches a control to the panel's right edge, keeping one gap on each side. Example:
        /// Width 255, X 2, gap 2 and no scrollbar give 249; with a 17 px bar showing, 232.
        /// </summary>
        protected int GetWidth(Control iNewCtrl)
        {
            if (this.VerticalScroll.Visible)
            {
                return this.Width - iNewCtrl.Location.X - SystemInformation.VerticalScrollBarWidth - GapBetweenControls * 2; 
            }
            return this.Width - iNewCtrl.Location.X - GapBetweenControls - GapBetweenControls;
        }

        /// <summary>
        /// Skipped for contour panels, because RefReshContourWindowInput sizes their controls
        /// against the contour columns. The master switch is resized as well, in case it is not
        /// among the children.
        /// </summary>
        protected void SetAllControlsWidth()
        {
            if (PanelType != ESubTypes.ContourData)
            {
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    this.Controls[i].Width= GetWidth(this.Controls[i]);
                }
                if (switchCtrl != null)
                {
                    switchCtrl.Width = GetWidth(switchCtrl);
                }
            }
        }

        private void SubPanelInputCtrl_SizeChanged(object sender, EventArgs e)
        {
            SetAllControlsWidth();
        }
        #endregion

        #region RefreshDrawing
        /// <summary>
        /// Stacks every control in collection order. Hidden controls get a position but take no
        /// space. Example: scroll 0, gap 2, heights 20 (visible), 30 (hidden) and 25 give Y = 2,
        /// 26, 26.
        /// </summary>
        public virtual void RefreshDrawingInput(Control.ControlCollection iControls)
        {
            if (PanelType == ESubTypes.ContourData)
            {
                RefReshContourWindowInput();
                return;
            }
            // Starts at minus the scroll offset, because with AutoScroll child locations are
            // relative to the visible area.
            int allHeight = -this.VerticalScroll.Value;

            for (int i = 0; i < iControls.Count; i++)
            {
                iControls[i].Location = new Point(2, allHeight + GapBetweenControls);
                if (iControls[i].Visible)
                {
                    allHeight += iControls[i].Height + GapBetweenControls + GapBetweenControls;
                }
            }
            SetAllControlsWidth();
        }

        /// <summary>
        /// Same stacking as the other overload, but iEndCtrl is skipped in the loop and placed
        /// last. iEndCtrl must not be null, since its Location is set unconditionally.
        /// </summary>
        public virtual void RefreshDrawingInput(Control.ControlCollection iControls, Control iEndCtrl)
        {
            int allHeight = -this.VerticalScroll.Value;

            for (int i = 0; i < iControls.Count; i++)
            {
                if (iControls[i] != iEndCtrl)
                {
                    RefReshInputLocation(iControls[i], ref allHeight);
                }
            }
            RefReshInputLocation(iEndCtrl, ref allHeight);
            SetAllControlsWidth();
        }

        private void RefReshInputLocation(Control iControl, ref int allHeight)
        {
            iControl.Location = new Point(2, allHeight + GapBetweenControls);
            if (iControl.Visible)
            {
                allHeight += iControl.Height + GapBetweenControls + GapBetweenControls;
            }
        }

        /// <summary>
        /// Positions only the controls whose address appears in the list, in list order, at a fixed
        /// pitch of each control's height plus one gap. Example: addresses ["A", "B"], heights 20,
        /// gap 2, scroll 0 give Y = 2 and 24. Widths are left unchanged.
        /// </summary>
        public void RefreshDrawingInput(Control.ControlCollection iControls, List<string> addresses)
        {
            int visControlId = 0;

            for (int i = 0; i < addresses.Count; i++)
            {
                for (int j = 0; j < iControls.Count; j++)
                {
                    InputCtrlBase inputCtrl = null;
                    if (iControls[j] is InputCtrlBase)
                        inputCtrl = iControls[j] as InputCtrlBase;

                    if (inputCtrl != null && inputCtrl.Address == addresses[i] && this.Controls[j].Visible)
                    {
                        iControls[j].Location = new Point(2, visControlId * (iControls[j].Height + GapBetweenControls) + GapBetweenControls - this.VerticalScroll.Value);
                        visControlId++;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Builds a control for each data item and skips items the converter returns null for. It
        /// then sizes them, marks the panel ready and stacks it.
        /// </summary>
        public void AddControls(List<InputDataBase> dataList)
        {
            ConvertInputDataToCtrl convertInputToCtrl = new ConvertInputDataToCtrl();

            foreach (InputDataBase inputData in dataList)
            {
                InputCtrlBase inputCtrl = convertInputToCtrl.GetInputCtrlList(inputData);
                if (inputCtrl != null)
                {
                    AddInputControl(inputCtrl);
                }
            }
            SetAllControlsWidth();
            controlsAdded = true;
            RefreshDrawingInput(this.Controls);
        }

        /// <summary>
        /// Sender must be an InputDataFeature, otherwise nothing happens. On removal the control's
        /// events are unhooked before it is removed. lastCtrlAddress must be a registered key,
        /// because the final re-stack looks it up directly.
        /// </summary>
        public void AddOrRemoveFeatureCtrl(object sender, EventArgs e, bool Add, string lastCtrlAddress)
        {
            if (sender is InputDataFeature)
            {
                ConvertInputDataToCtrl convertInputToCtrl = new ConvertInputDataToCtrl();
                InputDataFeature inputData = sender as InputDataFeature;
                if (Add)
                {
                    InputCtrlBase inputCtrl = convertInputToCtrl.GetInputCtrlList(inputData);
                    if (inputCtrl != null)
                    {
                        AddInputControl(inputCtrl);
                    }
                }
                else
                {
                    if (WindowInput.ContainsKey(inputData.Address))
                    {
                        convertInputToCtrl.DisposeInputCtrlEvents(inputData, WindowInput[inputData.Address]);
                        
                        DeleteInputControl(WindowInput[inputData.Address]);
                    }
                }
                RefreshDrawingInput(this.Controls, WindowInput[lastCtrlAddress]);
            }
        }

        /// <summary>
        /// Sender must be an InputDataButton. Added buttons are also moved into a contour
        /// sub-panel, so RefReshContourWindowInput must already have created the sub-panels.
        /// Removal takes the button out of contourP and then out of the panel.
        /// </summary>
        public void AddOrRemoveContourCtrl(object sender, EventArgs e, bool Add)
        {
            if (sender is InputDataButton)
            {
                ConvertInputDataToCtrl convertInputToCtrl = new ConvertInputDataToCtrl();
                InputDataButton inputData = sender as InputDataButton;
                if (Add)
                {
                    InputCtrlBase inputCtrl = convertInputToCtrl.GetInputCtrlList(inputData);
                    if (inputCtrl != null)
                    {
                        AddInputControl(inputCtrl);
                        AddContourPoint(inputCtrl);
                    }
                }
                else
                {
                    if (WindowInput.ContainsKey(inputData.Address))
                    {
                        convertInputToCtrl.DisposeInputCtrlEvents(inputData, WindowInput[inputData.Address]);
                        DeleteContourPoint(WindowInput[inputData.Address]);
                        DeleteInputControl(WindowInput[inputData.Address]);
                    }
                }
                RefreshContourPointDrawing();
            }
        }

        /// <summary>
        /// Überschreibt die Eigenschaften der Eingabemaske (Input)
        /// </summary>
        /// <param name="list"></param>
        public void SetWindowInputs(List<string> list)
        {
            // DXF panels first hand the lines (by ref) and their feature controls to the DXF
            // handler. Its message-box event is routed to SendErrMsg only for the length of that
            // call. Because the next test is a separate if, DXF panels then also go through
            // NC-word parsing.
            if (PanelType == ESubTypes.DXFData)
            {
                DXFListHandler DXFHandler = new DXFListHandler();
                DXFHandler.ShowMessageBoxEventValue += new lorleToMainData.ShowMessageBoxEvent(
                    DXFListHandler_ShowMessageBoxEventValue);
                Dictionary<string, InputCTRLFeature> dict = new Dictionary<string, InputCTRLFeature>();
                foreach (string adr in WindowInput.Keys)
                {
                    if (WindowInput[adr] is InputCTRLFeature)
                        dict.Add(adr, WindowInput[adr] as InputCTRLFeature);
                }
                DXFHandler.SetFeatureS(ref list, dict);

                DXFHandler.ShowMessageBoxEventValue -= new lorleToMainData.ShowMessageBoxEvent(
                    DXFListHandler_ShowMessageBoxEventValue);
            }
            if (PanelType == ESubTypes.UserData)
            {
                // User-data panels append the whole list as raw text, from index 0 to Count - 1,
                // to the empty-address control.
                SetUserWindowInput(list, 0, list.Count - 1, "");
            }
            else
            {
                // All other panels parse the full range of lines into address/value words. Any
                // parser message is shown before the words are written into the controls.
                List<CNCWord> ncWordList = new List<CNCWord>();
                string ErrMsg = "";
                {
                    ncWordList = Reader.BuildNCWordList(list,0,list.Count-1, ref ErrMsg);
                    SendErrMsg(ErrMsg);
                    FillWindowInputFromNCWords(ncWordList);
                }
            }
        }

        /// <summary>
        /// Parser instance shared by every SetWindowInputs call on this panel.
        /// </summary>
        private NCCodeRader Reader = new NCCodeRader();
        private void DXFListHandler_ShowMessageBoxEventValue(object sender, EventArgs e, string iSenderName,
    string iMSGBOXmsg)
        {
            SendErrMsg(iMSGBOXmsg);
        }

        public void SetUserWindowInput(List<string> nCCode, int startLineId, int endlineId, string iFileName)
        {
            string inputText="";
            for (int i = startLineId; i <= endlineId; i++)
            {
                if (i != endlineId)
                {
                    inputText += nCCode[i] + "\r\n";
                    if (i % 500 == 0)
                    {
                        WindowInput[""].NCValue += inputText;
                        inputText = "";
                    }
                }
                else
                    inputText += nCCode[i];
            }

            WindowInput[""].NCValue += inputText;
        }

        /// <summary>
        /// The pseudo-address "InputEnable" sets the master switch, and the comparison with "true"
        /// ignores case. Other words go to the control with the same address, converted by control
        /// type; unknown addresses are only written to the debug log. The gathered enable state is
        /// applied at the end.
        /// </summary>
        public void FillWindowInputFromNCWords(List<CNCWord> ncWordList)
        {
            for (int i = 0; i < ncWordList.Count; i++)
            {
                if (ncWordList[i].Address == "InputEnable")
                {
                    // Without the master switch among the children, inputs are always treated as
                    // enabled, whatever the value says.
                    if (ncWordList[i].Value.ToLower() == "true" || this.Controls.Contains(switchCtrl) == false)
                    {
                        InputEnable = true;
                    }
                    else
                    {
                        InputEnable = false;
                    }
                }
                else if (WindowInput.ContainsKey(ncWordList[i].Address))
                {
                    if (WindowInput[ncWordList[i].Address] is InputCtrlComboBox)
                    {
                        (WindowInput[ncWordList[i].Address] as InputCtrlComboBox).IsItemContainTheWord(ncWordList[i].Value);
                    }
                    else if (WindowInput[ncWordList[i].Address] is InputCtrlTextBox)
                    {
                        // A ';' marks a two-part value, which a single text box cannot hold. It
                        // shows a message and is not written.
                        if (ncWordList[i].Value.Contains(';'))
                        {
                            myMessage.ShowMessageBox(this, "DoubleTBox SingleTextBox Convert!!");
                        }
                        else
                            WindowInput[ncWordList[i].Address].NCValue = ncWordList[i].Value;
                    }
                    else if (WindowInput[ncWordList[i].Address] is InputCtrlDoubleTextBox)
                    {
                        // Needs exactly two parts. Example: "3;5" sets NCValue "3" and NCValue2
                        // "5"; "3" or "1;2;3" is ignored.
                        string[] val = ncWordList[i].Value.Split(';');
                        if (val.Length == 2)
                        {
                            WindowInput[ncWordList[i].Address].NCValue = val[0];
                            (WindowInput[ncWordList[i].Address] as InputCtrlDoubleTextBox).NCValue2 = val[1];
                        }
                    }
                    else if (WindowInput[ncWordList[i].Address] is InputCtrlButton || WindowInput[ncWordList[i].Address] is SwitchCtrl)
                    {
                        // Buttons and switches take the raw value. Matching controls of other
                        // types are left unchanged.
                        WindowInput[ncWordList[i].Address].NCValue = ncWordList[i].Value;
                    }
                } 
                else
                    TelmeDor.Config.Debug.Write(" Name: " + this.Name + " Address: " + ncWordList[i].Address + " Value: " + ncWordList[i].Value);
            }
            SetControlsEnable(InputEnable);
        }

        /// <summary>
        /// An empty string means there is no error, so no box is shown.
        /// </summary>
        private void SendErrMsg(string errmsg)
        {
            if (errmsg != "")
            {
                myMessage.ShowMessageBox(this, errmsg);
            }
        }
        #endregion

        #region AddEventToInput
        /// <summary>
        /// Entfernt den Event eines Controls
        /// </summary>
        /// <param name="dataList"></param>
        public void DisposeCtrlEvents(List<InputDataBase> dataList)
        {
            // Unhooks the events that the converter attached to each control. Any exception,
            // including an address missing from WindowInput, ends the loop silently, so later
            // items are left as they are.
            try
            {
                ConvertInputDataToCtrl convertInputToCtrl = new ConvertInputDataToCtrl();
                {
                    foreach (InputDataBase inputData in dataList)
                    {
                        InputCtrlBase inputCtrl = WindowInput[inputData.Address];
                        convertInputToCtrl.DisposeInputCtrlEvents(inputData, inputCtrl);
                    }
                }
            }
            catch (System.Exception )
            {
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Drops the contour panel references and clears the registry without disposing the input
        /// controls. Clearing controlsAdded makes SetWindowInputsVisible do nothing. The master
        /// switch is unhooked and disposed. The null checks make a second call harmless.
        /// </summary>
        public virtual void myDispose()
        {
            if (contourP != null)
            {
                contourP = null;
            }

            if (contourAddRemP != null)
            {
                contourAddRemP = null;
            }

            if (WindowInput != null)
            {
                WindowInput.Clear();
                controlsAdded = false;
            }

            if (switchCtrl != null)
            {
                switchCtrl.LocationChanged -= new EventHandler(SwitchCtrl_LocationChanged);
                switchCtrl.Dispose();
                switchCtrl = null;
            }

        }

        /// <summary>
        /// Runs myDispose and then sets WindowInput to null. After the handle is destroyed, any
        /// member that reads WindowInput directly will throw.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            myDispose();

            this.EnabledChanged -= new EventHandler(SubPanelInputCtrl_EnabledChanged);
            if (WindowInput != null)
            {               
                WindowInput.Clear();
                WindowInput = null;
            }
            base.OnHandleDestroyed(e);
        }
        #endregion


        #region contourPanel

        /// <summary>
        /// Only for user-data panels that have both the text control ("") and "whileBtn". The text
        /// control fills the height left after the button, two gaps and a horizontal scrollbar.
        /// Example: Height 339, button 30, gap 2 and a 17 px bar give 339 - 30 - 4 - 17 = 288.
        /// </summary>
        public void RefReshUserWindowInput()
        {
            if (PanelType == ESubTypes.UserData && WindowInput.ContainsKey("") && WindowInput.ContainsKey("whileBtn"))
            {
                WindowInput[""].Height = this.Height - WindowInput["whileBtn"].Height - 2 * GapBetweenControls - SystemInformation.HorizontalScrollBarHeight;
                WindowInput[""].Width = this.Width - 2 * GapBetweenControls - SystemInformation.VerticalScrollBarWidth;
                RefreshDrawingInput(this.Controls);
            }
        }

        /// <summary>
        /// Builds two 86 px columns at the left, each only once: the add/remove panel (130 high at
        /// the top) and the point panel below it. Example: gap 2 and panel height 339 put contourP
        /// at Y=132 with height 339 - 132 - 2 = 205. That height is fixed when the panel is
        /// created. The other inputs stack to the right starting at X = 88.
        /// </summary>
        public void RefReshContourWindowInput()
        {        
            if (contourAddRemP == null)
            {
                contourAddRemP = new Panel();
                contourAddRemP.AutoScroll = false;
                contourAddRemP.BackColor = System.Drawing.Color.Transparent;

                int x = 0;
                int y = 0;
                int w = 86;
                int h = 130;
                contourAddRemP.Location = new System.Drawing.Point(x, y);
                contourAddRemP.Size = new System.Drawing.Size(w, h);
                this.Controls.Add(contourAddRemP);
            }

            if (contourP == null)
            {
                contourP = new Panel();
                contourP.AutoScroll = false;
                contourP.VerticalScroll.Enabled = true;
                contourP.BackColor = System.Drawing.Color.Transparent;

                int px = 0;
                int py = contourAddRemP.Location.Y + contourAddRemP.Height + GapBetweenControls;
                int panelWidth = 86;
                contourP.Location = new System.Drawing.Point(px, py);
                int pheight = this.Height  - contourP.Location.Y - GapBetweenControls;
                contourP.Size = new System.Drawing.Size(panelWidth, pheight);

                this.Controls.Add(contourP);
            }

            int allHeight;
            int contourPLeftup;
            allHeight = 0;
            contourPLeftup = contourP.Location.X + contourP.Width + GapBetweenControls;
            if (switchCtrl != null)
            {
                switchCtrl.Location = new Point(contourPLeftup, GapBetweenControls);

                // Same width rule as GetWidth, but measured from the switch's shifted X.
                if (this.VerticalScroll.Visible)
                {
                    switchCtrl.Width = this.Width - switchCtrl.Location.X - SystemInformation.VerticalScrollBarWidth - GapBetweenControls * 2;
                }
                else
                {
                    switchCtrl.Width = this.Width - switchCtrl.Location.X - GapBetweenControls * 2;
                }
            }
            // Walks the registry's values, not Controls, so the stacking follows the dictionary's
            // enumeration order.
            foreach (InputCtrlBase ctrl in WindowInput.Values)
            {
                // Every button except the contour-import, DIN-import and reverse buttons counts as
                // a contour point. Adding it to a sub-panel's Controls takes it out of this panel,
                // so it is skipped in this stack.
                if (ctrl is InputCtrlButton && ctrl.Address != SELRADOR.SubOpData.ContourPanelInputlistItem.ContourPanelInput.EAddresses.ContourImport.ToString()
                    && ctrl.Address != SELRADOR.SubOpData.ContourPanelInputlistItem.ContourPanelInput.EAddresses.DINImport.ToString()
                        && ctrl.Address != SELRADOR.SubOpData.ContourPanelInputlistItem.ContourPanelInput.EAddresses.ContourReverse.ToString())
                { // then it is a btncontrol with the value=""
                    AddContourPoint(ctrl);
                    continue;
                }
                ctrl.Location = new Point(contourPLeftup, allHeight + GapBetweenControls);
                if (ctrl.Visible)
                {
                    allHeight += ctrl.Height + GapBetweenControls + GapBetweenControls;
                }
                if (this.VerticalScroll.Visible)
                {
                    ctrl.Width = this.Width - ctrl.Location.X - SystemInformation.VerticalScrollBarWidth - GapBetweenControls * 2;
                }
                else
                {
                    ctrl.Width = this.Width - ctrl.Location.X - GapBetweenControls * 2;
                }
            }

            RefreshContourPointDrawing();
        }

        /// <summary>
        /// BTN and BTNDEL go to the add/remove column; every other point button goes to the point
        /// list.
        /// </summary>
        private void AddContourPoint(InputCtrlBase item)
        {
            if (item.Address == ContourPanelInput.EAddresses.BTNDEL.ToString()
                || item.Address == ContourPanelInput.EAddresses.BTN.ToString())
            {
                contourAddRemP.Controls.Add(item);
            }
            else
            {
                contourP.Controls.Add(item);
            }
        }

        /// <summary>
        /// Only removes from the point list. Buttons in the add/remove column stay there.
        /// </summary>
        private void DeleteContourPoint(InputCtrlBase item)
        {
            contourP.Controls.Remove(item);
        }

        private void RefreshContourPointDrawing()
        {
            RefreshThisPanel(contourAddRemP);
            RefreshThisPanel(contourP);
        }

        /// <summary>
        /// Shows the scrollbar by hand, since AutoScroll is off, when the heights plus one gap each
        /// exceed the panel height. Items are stacked with two gaps each, offset by the scroll
        /// value. Example: three visible 40 px items with gap 2 sum to 126, under 130, so there is
        /// no bar; they sit at Y = 2, 46 and 90.
        /// </summary>
        private void RefreshThisPanel(Panel cPanel)
        {
            cPanel.SuspendLayout();
            int allItemsHeight = 0;
            for (int i = 0; i < cPanel.Controls.Count; i++)
            {
                allItemsHeight += cPanel.Controls[i].Height + GapBetweenControls;
            }
            if (allItemsHeight > cPanel.Height)
            {
                cPanel.VerticalScroll.Visible = true;
            }
            else
            {
                cPanel.VerticalScroll.Visible = false;
            }
            int allHeight = 0;
            for (int i = 0; i < cPanel.Controls.Count; i++)
            {
                cPanel.Controls[i].Location = new Point(GapBetweenControls, 
                    allHeight + GapBetweenControls- cPanel.VerticalScroll.Value);
                if(cPanel.Controls[i].Visible)
                {
                    allHeight += cPanel.Controls[i].Height + GapBetweenControls + GapBetweenControls;
                    
                }
            }
            cPanel.PerformLayout();
        }

        /// <summary>
        /// Acts as if the named button were clicked; nothing happens if the address is unknown or
        /// is not a button.
        /// </summary>
        public void ContourSelectedBtnChanged(string btnAddress)
        {
            if (WindowInput.ContainsKey(btnAddress) && WindowInput[btnAddress] is InputCtrlButton)
            {
                (WindowInput[btnAddress] as InputCtrlButton).ClickBtnClick();
            }
        }
        #endregion
    }
}
