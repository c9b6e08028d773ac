/*
 * A WinForms input control for one feature: it holds a required name box, an object button and two
 * marker buttons whose back colors show whether each graphic list is set, show buttons, a delete
 * button and two switches (single marker and ZMeas). The constructor creates the three list
 * buttons before InitializeComponent configures them, then attaches handlers that are detached
 * again in OnHandleDestroyed. Callers report list state through DataGraphListChanged or
 * SetThisGrahList, matching the address against ETags names, and the control recolors the matching
 * button. Clicks and switch changes are forwarded outward through its own events rather than
 * handled here.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Linq;
using TelmeDor;
using SELRADOR.InputData;
using static TelmeDor.DxfConverter;
using SELRADOR.MainCtrls;
#endregion

namespace SELRADOR.InputCtrl
{
    /// <summary>
    /// InputCTRLFeature control class
    /// </summary>
    public partial class InputCTRLFeature : InputCtrlBase
    {
        #region Init

        #region Variables and Properties
        /// <summary>
        /// Backing flags for the three list properties; each setter stores the flag and recolors
        /// its button, so the flags and button colors stay in step.
        /// </summary>
        bool geometryList;
        bool marker1List;
        bool marker2List;
        /// <summary>
        /// The names of these members are compared as strings with button addresses in
        /// DataGraphListChanged and SetThisGrahList, so renaming one changes which address it
        /// matches.
        /// </summary>
        public enum ETags { InpCTRLFeature, GeomList, MarkList1, MarkList2, Name, FeatureObject, FeatureName, deletebutton1, SingleMarkerMode}
        /// <summary>
        /// Read-only view of the single-marker switch; it is changed through switchCtrl1,
        /// SetSwitchCTRLNCValue or SetSingleMarkerSwitchCtrlEnabled.
        /// </summary>
        public bool SingleMarkerMode
        {
            get { return switchCtrl1.Checked; }
        }

        public bool GeometryList
        {
            get
            { return geometryList; }
            set
            {
                geometryList = value;
                SetBTNBackColor(inputCtrlButton1, geometryList);
            }
        }
        /// <summary>
        /// A null sender is ignored. When the list is set, each of the three list buttons gets its
        /// own color from FeatureColors; any other button passed with true keeps its color. When
        /// unset, every button gets EmptyGraphList.
        /// </summary>
        private void SetBTNBackColor(InputCtrlButton sender, bool graphList)
        {
            if (sender != null)
            {
                InputCtrlButton iCBtn = sender;
                if (graphList)
                {
                    if (iCBtn == inputCtrlButton1)
                        iCBtn.BtnBackColor = InputData.FeatureColors.FeatureGeometryColor;
                    else if (iCBtn == inputCtrlButton2)
                        iCBtn.BtnBackColor = InputData.FeatureColors.Marker1Color;
                    else if (iCBtn == inputCtrlButton3)
                        iCBtn.BtnBackColor = InputData.FeatureColors.Marker2Color;                        
                }
                else
                    iCBtn.BtnBackColor = InputData.FeatureColors.EmptyGraphList;
            }
        }
        public bool Marker1List
        {
            get
            { return marker1List; }
            set
            {
                marker1List = value;
                SetBTNBackColor(inputCtrlButton2, marker1List);
            }
        }

        /// <summary>
        /// Returns true without asking when the existing list is null or empty; otherwise shows a
        /// Yes/No box naming the feature and returns true only for Yes.
        /// </summary>
        private bool AllowedOverWrite(List<int> markerList, List<int> value, string listName)
        {
            if ((markerList == null) || (markerList.Count == 0))
                return true;
            if (myMessage.ShowMessageBox(this, this.FeatureName + " " + lorleToLang.SetGraphObjMessage, lorleToLang.SetGraphObj, VELRETORMessageBoxButtons.YesNo) == VELRETORDialogResult.Yes)
                return true;
            else
                return false;
        }
        public bool Marker2List
        {
            get
            { return marker2List; }
            set
            {
                marker2List = value;
                SetBTNBackColor(inputCtrlButton3, marker2List);
            }
        }

        public string FeatureName
        {
            get { return inputCtrlTextBox1.NCValue; }
            set { inputCtrlTextBox1.NCValue = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The three list buttons must exist before InitializeComponent, which sets their
        /// properties without creating them; reversing the order would throw on the first property
        /// access.
        /// </summary>
        public InputCTRLFeature(string iAddress, string iLabel, bool markerEnabled,string GeomListBtnAddress,string marker1BtnAddress,string marker2BtnAddress,
            bool singleMarkerVal, bool ZMeasMode)
        {
            inputCtrlButton1 = new InputCtrlButton(GeomListBtnAddress, "", "", "", false);
            inputCtrlButton2 = new InputCtrlButton(marker1BtnAddress, "", "", "", false);
            inputCtrlButton3 = new InputCtrlButton(marker2BtnAddress, "", "", "", false);
            InitializeComponent();

            // Marker controls are hidden as a group when markers are off; the later height
            // recalculation reads this visibility, so it must come first.
            inputCtrlButton2.Visible = markerEnabled;
            inputCtrlButton3.Visible = markerEnabled;
            markerShowBtn.Visible = markerEnabled;
            switchCtrl1.Visible = markerEnabled;
            RefreshDrawingInput();

            // Address, label text and text box enabling override what InitializeComponent set.
            this.Address = iAddress;
            this.label1.Text = iLabel;
            inputCtrlTextBox1.AllEnabled = true;

            // Handlers are attached after InitializeComponent so the buttons and text box they
            // hook into are fully configured.
            AddOrRemoveEvents(true);
            TagType = SELRADOR.InputData.InputDataBase.eTagType.Geometry;
            deletebutton1.Name = ETags.deletebutton1.ToString();
            // Switch states are applied last, after handlers exist; markers disabled by a checked
            // single-marker switch are set only when its change handler runs.
            switchCtrl1.Checked = singleMarkerVal;
            switchCtrlZMeas.Checked = ZMeasMode;
        }
        #endregion

        /// <summary>
        /// Removal builds new delegates over the same target and methods, which compare equal to
        /// the added ones, so the pair cancels out. All three list buttons share one click handler,
        /// so listeners tell them apart by sender.
        /// </summary>
        private void AddOrRemoveEvents(bool add)
        {
            if (add)
            {
                inputCtrlTextBox1.InputTextChangedValue += new InputCtrlTextBox.InputTextChangedEvent(FeatureNameTextChangedValue);
                inputCtrlButton1.InputBtnClickValue += new InputCtrlBase.BtnClickEvent(InputCtrlButton1_InputBtnClickValue);
                inputCtrlButton2.InputBtnClickValue += new InputCtrlBase.BtnClickEvent(InputCtrlButton1_InputBtnClickValue);
                inputCtrlButton3.InputBtnClickValue += new InputCtrlBase.BtnClickEvent(InputCtrlButton1_InputBtnClickValue);


                inputCtrlButton1.InputLblClickValue += new InputCtrlBase.LabelClickEvent(InputCtrlButton1_InputLblClickValue);
                inputCtrlButton2.InputLblClickValue += new InputCtrlBase.LabelClickEvent(InputCtrlButton1_InputLblClickValue);
                inputCtrlButton3.InputLblClickValue += new InputCtrlBase.LabelClickEvent(InputCtrlButton1_InputLblClickValue);
            }
            else
            {
                inputCtrlTextBox1.InputTextChangedValue -= new InputCtrlTextBox.InputTextChangedEvent(FeatureNameTextChangedValue);
                inputCtrlButton1.InputBtnClickValue -= new InputCtrlBase.BtnClickEvent(InputCtrlButton1_InputBtnClickValue);
                inputCtrlButton2.InputBtnClickValue -= new InputCtrlBase.BtnClickEvent(InputCtrlButton1_InputBtnClickValue);
                inputCtrlButton3.InputBtnClickValue -= new InputCtrlBase.BtnClickEvent(InputCtrlButton1_InputBtnClickValue);


                inputCtrlButton1.InputLblClickValue -= new InputCtrlBase.LabelClickEvent(InputCtrlButton1_InputLblClickValue);
                inputCtrlButton2.InputLblClickValue -= new InputCtrlBase.LabelClickEvent(InputCtrlButton1_InputLblClickValue);
                inputCtrlButton3.InputLblClickValue -= new InputCtrlBase.LabelClickEvent(InputCtrlButton1_InputLblClickValue);
            }
        }

        /// <summary>
        /// When inputCtrlButton2 is hidden, the control shrinks to end just below the object button
        /// plus the base gap, dropping the marker rows.
        /// </summary>
        private void RefreshDrawingInput()
        {
            if (!((inputCtrlButton2.Visible) || (inputCtrlButton2.Visible)))
            {
                this.Height = inputCtrlButton1.Location.Y + inputCtrlButton1.Height + GapBeetweenControls;
            }
        }

        
        /// <summary>
        /// More than one selected element reports the count and empties the list in place; zero or
        /// one element passes unchanged. Example: three elements give a message with 3 and an empty
        /// list.
        /// </summary>
        private void CheckSelectedElementsForMarker(ref List<int> value)
        {
            if (value.Count > 1)
            {
                myMessage.ShowMessageBox(this, "Setting Marker ERROR! \r\n Number of selected elements: " + value.Count);
                value.Clear();
            }
        }

        /// <summary>
        /// Disabling also unchecks the switch; enabling only re-enables it and leaves the checked
        /// state as it was.
        /// </summary>
        private void SetSingleMarkerSwitchCtrlEnabled(bool singleMarkerEnabled)
        {
            if(!singleMarkerEnabled)
                switchCtrl1.Checked = singleMarkerEnabled;
            switchCtrl1.Enabled = singleMarkerEnabled;
        }

        #region Public events

        /// <summary>
        /// Custom add and remove accessors over a private delegate field; the fire code checks the
        /// field for null, so with no subscribers nothing happens.
        /// </summary>
        public event FeatureNameChangedEvent FeatureNameChangedValue
        {
            add { _FeatureNameChangedEvent += value; }
            remove { _FeatureNameChangedEvent -= value; }
        }
        FeatureNameChangedEvent _FeatureNameChangedEvent;
        public delegate void FeatureNameChangedEvent(object sender, EventArgs e);


        /// <summary>
        /// Raised with switchCtrl1 as sender, not this control.
        /// </summary>
        public event SwitchCtrl.SwitchCtrlEvent SingleMarkerChangedValue
        {
            add { SingleMarkerChangedEvent += value; }
            remove { SingleMarkerChangedEvent -= value; }
        }
        SwitchCtrl.SwitchCtrlEvent SingleMarkerChangedEvent;
        /// <summary>
        /// Raised with switchCtrlZMeas as sender.
        /// </summary>
        public event SwitchCtrl.SwitchCtrlEvent ZMeasChangedValue
        {
            add { ZMeasChangedEvent += value; }
            remove { ZMeasChangedEvent -= value; }
        }
        SwitchCtrl.SwitchCtrlEvent ZMeasChangedEvent;
        #endregion

        #region Events methods
        /// <summary>
        /// Re-raises the name box change with this control as sender, passing the original event
        /// arguments.
        /// </summary>
        private void FeatureNameTextChangedValue(object sender, EventArgs e)
        {
            if (_FeatureNameChangedEvent != null)
                _FeatureNameChangedEvent(this, e);
        }

        void InputCtrlButton1_InputLblClickValue(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Forwards the original button as sender, so listeners can read which list button was
        /// clicked.
        /// </summary>
        void InputCtrlButton1_InputBtnClickValue(object sender, EventArgs e)
        {
            InputBtnClickEventFire(sender, e);
        }
        #endregion

        #endregion

        #region NCWord&Value...
        /// <summary>
        /// The feature control contributes no NC word or value itself; the switch word is exposed
        /// separately through GetSwitchCTRLNCWord.
        /// </summary>
        public override string NCWord
        {
            get { return ""; }
        }

        public override string NCValue
        {
            get
            {
                return "";
            }
            // Any assigned value is discarded and the base value is forced to empty.
            set
            {
                base.NCValue = "";
            }
        }
        #endregion

        #region Test...

        private void set1_Click(object sender, EventArgs e)
        {
            InputBtnClickEventFire(sender, e);
        }

        private void m1_Click(object sender, EventArgs e)
        {
            InputBtnClickEventFire(sender, e);
        }

        private void m2_Click(object sender, EventArgs e)
        {
            InputBtnClickEventFire(sender, e);
        }

        private void label1_Click(object sender, EventArgs e)
        {
            InputLblClickEventFire();
        }

        #endregion

        #region Get fullGrapList

        /// <summary>
        /// Pairs a button color with a list of graph objects; both fields are set only through the
        /// constructor.
        /// </summary>
        public struct DXFGraphStruct
        {
            Color Btncolor;
            List<GraphObject> GraphList;
            public DXFGraphStruct(Color btncolor, List<GraphObject> igraphList)
            {
                Btncolor = btncolor;
                GraphList = igraphList;
            }
        }

        public List<DXFGraphStruct> GetFullGrapList()
        {

            return new List<DXFGraphStruct>();
        }
        #endregion

        #region DelBtn
        public event SELRADOR.InputData.InputDataFeature.DelBtnClickEvent InputDelBtnClickValue
        {
            add { InputDelBtnClickEvent += value; }
            remove { InputDelBtnClickEvent -= value; }
        }
        SELRADOR.InputData.InputDataFeature.DelBtnClickEvent InputDelBtnClickEvent;

        /// <summary>
        /// A fresh EventArgs is sent with this control as sender; nothing is raised when no one has
        /// subscribed.
        /// </summary>
        private void InputDelBtnClickEventFire()
        {
            if (InputDelBtnClickEvent != null)
                InputDelBtnClickEvent(this, new EventArgs());
        }

        private void deletebutton1_Click(object sender, EventArgs e)
        {
            InputDelBtnClickEventFire();
        }
        #endregion DelBtn

        #region ShowClickButton

        public event SELRADOR.InputData.InputDataFeature.ShowClickEvent InputShowClickValue
        {
            add { InputShowClickEvent += value; }
            remove { InputShowClickEvent -= value; }
        }
        SELRADOR.InputData.InputDataFeature.ShowClickEvent InputShowClickEvent;

        /// <summary>
        /// Passes the clicked list button's address and two colors so the listener can draw the
        /// list in the button's color.
        /// </summary>
        protected void InputShowClickEventFire(string btnAddress, Color graphColor, Color graphColor2)
        {
            if (InputShowClickEvent != null)
                InputShowClickEvent(this, new EventArgs(), btnAddress, graphColor, graphColor2);
        }

        #endregion ShowClickButton

        private void inputCtrlTextBox1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same address mapping as SetThisGrahList, shaped as an event handler; an address matching
        /// none of the three tags is ignored.
        /// </summary>
        public void DataGraphListChanged(object sender, EventArgs e, string btnAddress, bool isSet)
        {
            if (btnAddress == ETags.GeomList.ToString())
                GeometryList = isSet;
            else if (btnAddress == ETags.MarkList1.ToString())
                Marker1List = isSet;
            else if (btnAddress == ETags.MarkList2.ToString())
                Marker2List = isSet;
        }

        public void SetThisGrahList(string address, bool isSet)
        {
            if (address == ETags.GeomList.ToString())
                GeometryList = isSet;
            else if (address == ETags.MarkList1.ToString())
                Marker1List = isSet;
            else if (address == ETags.MarkList2.ToString())
                Marker2List = isSet;
        }

        /// <summary>
        /// Sends the object button's address and color, with inputCtrlButton3's back color as the
        /// second color.
        /// </summary>
        private void GeometryShowBtn_InputBtnClickValue(object sender, EventArgs e)
        {
            InputShowClickEventFire(inputCtrlButton1.Address, inputCtrlButton1.BtnBackColor, inputCtrlButton3.BtnBackColor);
        }

        private void MarkerShowBtn_InputBtnClickValue(object sender, EventArgs e)
        {
            // Sends the first marker button's address and color, again with inputCtrlButton3's
            // back color as the second color.
            InputShowClickEventFire(inputCtrlButton2.Address, inputCtrlButton2.BtnBackColor, inputCtrlButton3.BtnBackColor);
        }

        /// <summary>
        /// A checked single-marker switch disables both marker buttons and the marker show button;
        /// unchecking re-enables them. The outward event follows in both cases.
        /// </summary>
        private void switchCtrl1_SwitchCtrlValue(object sender, EventArgs e)
        {
            if (switchCtrl1.Checked)
                SetMarkersEnabled(false);
            else
                SetMarkersEnabled(true);
            if (SingleMarkerChangedEvent != null)
                SingleMarkerChangedEvent(switchCtrl1, new EventArgs());
        }



        private void switchCtrl_SwitchCtrlZMeasValue(object sender, EventArgs e)
        {
            if (ZMeasChangedEvent != null)
                ZMeasChangedEvent(switchCtrlZMeas, new EventArgs());
        }

        /// <summary>
        /// Only Enabled changes here; visibility stays as the constructor set it from
        /// markerEnabled.
        /// </summary>
        private void SetMarkersEnabled(bool iVisibleMarker)
        {
            inputCtrlButton2.Enabled = iVisibleMarker;
            inputCtrlButton3.Enabled = iVisibleMarker;
            markerShowBtn.Enabled = iVisibleMarker;
        }

        public string GetSwitchCTRLNCWord() { return switchCtrl1.NCWord; }
        /// <summary>
        /// The change handler is called directly after setting the value, so marker enabling and
        /// the outward event follow even when the value is set from code.
        /// </summary>
        public void SetSwitchCTRLNCValue(string iNcValue) 
        {
            switchCtrl1.NCValue = iNcValue;
            switchCtrl1_SwitchCtrlValue(this,new EventArgs());
        }
        /// <summary>
        /// Calls the ZMeas handler directly so listeners hear about values set from code.
        /// </summary>
        public void SetSwitchZMeasCTRLNCValue(string iNcValue)
        {
            switchCtrlZMeas.NCValue = iNcValue;
            switchCtrl_SwitchCtrlZMeasValue(this, new EventArgs());
        }
        /// <summary>
        /// Stretches the right-side controls to the control's edge. Example at width 280: the
        /// delete button at X 217 gets 280-217-5=58, and each show button gets width 58 with an
        /// inner button width of 54.
        /// </summary>
        private void InputCTRLFeature_SizeChanged(object sender, EventArgs e)
        {
            deletebutton1.Width = GetWidth(deletebutton1);
            objectShowBtn.Width = GetWidth(objectShowBtn);
            objectShowBtn.BtnWidth = GetWidth(objectShowBtn) - 4;
            markerShowBtn.Width = GetWidth(markerShowBtn);
            markerShowBtn.BtnWidth = GetWidth(markerShowBtn) - 4;
            // With ZMeas on, switchCtrl1 takes half its available width and switchCtrlZMeas fills
            // the rest. Example at width 280: switchCtrl1 gets (280-4-5)/2=135 by integer
            // division, and switchCtrlZMeas moves to X 139.
            if(MachinePostProc.myParams.FetureZMeas)
            {

                switchCtrl1.Width = GetWidth(switchCtrl1) / 2;
                switchCtrlZMeas.Location = new Point(switchCtrl1.Location.X + switchCtrl1.Width, switchCtrl1.Location.Y);
                switchCtrlZMeas.Width = this.Width - switchCtrlZMeas.Location.X - GapBeetweenControls;
            }
            else
            {
                // With ZMeas off, the ZMeas switch is hidden on each resize and the single-marker
                // switch takes the full width.
                switchCtrlZMeas.Visible = false;
                switchCtrl1.Width = GetWidth(switchCtrl1);
            }
           

        }
        /// <summary>
        /// Available width from a control's left edge to this control's right edge, less a fixed 5
        /// pixel margin; a control placed beyond the right edge gets a negative width.
        /// </summary>
        private int GetWidth(Control c)
        {
            int gap = 5;
            return this.Width - c.Location.X - gap;
                
        }

        /// <summary>
        /// DataPanelCtrl data fea Call Save If Need Event Value
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        /// <param name="digResData">DialogresultData, value out</param>
        public void DataFea_CallWantToSaveEventValue(object sender, EventArgs e, ref DialogresultData.VELRETORDialogResultData digResData, string fPath, string headermsg, VELRETORMessageBoxButtons messageBtnType)
        {
            //showmessage
            VELRETORDialogResult value;
            // Shows the message box with fPath as its text and headermsg as its caption.
            value = myMessage.ShowMessageBox(
                this, fPath, headermsg, messageBtnType);
            DialogresultData mydigResData = new DialogresultData();
            // The result is converted through its enum name into the DialogresultData form and
            // handed back through the ref parameter.
            digResData = mydigResData.GetVELRETORDialogValue(value.ToString());

        }

        #region Dispose
        /// <summary>
        /// The event handlers from the constructor are detached before the base handles
        /// destruction, unless the handle is only being recreated.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (!RecreatingHandle)
                AddOrRemoveEvents(false);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }

}
