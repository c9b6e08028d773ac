/*
 * Holds the input for one feature: a name kept in a text box item, a geometry list, two marker
 * lists of DXF graph objects, and switches for single-marker mode and Z measurement. Events from
 * the UI controls (button clicks, name edits, switch changes) come in through the Ctrl* handlers
 * and are raised again as this class's own events, carrying a button address so the listening
 * panel knows which list is meant. A list passes through several steps when it is set. If it
 * already holds elements, the user is asked to confirm the overwrite through
 * CallWantToSaveEventValue. Marker lists are then cut down to at most one element, and
 * GraphListChangedValue reports whether the stored list is non-empty. SetFeatureGeometryType then
 * classifies one stored list through FeatureGeometries, so a list must be set before it is
 * classified; for the geometry list this also fills SeparatedGeometries, which MarkersCount reads
 * in single-marker mode.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.InputCtrl;
using SELRADOR.SubOpData;
using Graph = TelmeDor.DxfConverter.GraphObject;
using PostPro = SELRADOR.MachinePostProc.myParams;
using Color = System.Drawing.Color;
using static SELRADOR.MainCtrls.DialogresultData;
using SELRADOR.MainCtrls;
using TelmeDor;

namespace SELRADOR.InputData
{
	/// <summary>
	/// input data item for a feature
	/// with feature name, geometry list and marker lists
	/// </summary>
	public class InputDataFeature : InputDataBase
	{
		#region  variable list

		// gemetry list
		private List<List<ConnectedGraphItem>> separatedGeometries;
		/// <summary>
		/// Geometry type stored from the last classification of the geometry list; the marker types
		/// below only ever store Circle.
		/// </summary>
		private EGeometryTypes geometryType;
		private EGeometryTypes marker1Type;
		private EGeometryTypes marker2Type;
		private List<DXFGraphObjData> geometryList;
		private List<DXFGraphObjData> marker1List;
		private List<DXFGraphObjData> marker2List;
		#endregion variable list

		#region Events
		/// <summary>
		/// Backing delegate for FeatureNameChangedValue, invoked from FeatureNameTextChangedValue
		/// when the name text box changes.
		/// </summary>
		private FeatureNameChangedEvent _FeatureNameChangedEvent;
		/// <summary>
		/// Forwards the clicked control's Address through GraphBtnClickValue with this item as
		/// sender; a sender of any other type is ignored.
		/// </summary>
		public void CtrlInputBtnClick(object sender, System.EventArgs e)
		{
			if (sender is InputCtrlButton)
			{
				string btnAddress = (sender as InputCtrlButton).Address;
				GraphBtnClickEventFire(this, e, btnAddress);
			}
		}
		/// <summary>
		/// Copies the control's name into the text box item through the FeatureName setter; no
		/// separate name field exists.
		/// </summary>
		public void CtrlFeatureNameChanged(object sender, System.EventArgs e)
		{
			if (sender is InputCTRLFeature)
			{
				this.FeatureName = (sender as InputCTRLFeature).FeatureName;
			}
		}
		/// <summary>
		/// Mirrors the UI switch into the data switch, so SingleMarkerMode and ContainsMarker read
		/// the current state.
		/// </summary>
		public void CtrlSingleMarkerChanged(object sender, System.EventArgs e)
		{
			if (sender is SwitchCtrl)
			{
				IDataSwitchSingleMarker.Checked = (sender as SwitchCtrl).Checked;
			}
		}		
		/// <summary>
		/// Mirrors the Z-measurement switch into the data switch read by ZmeasMode.
		/// </summary>
		public void CtrlZmeasurementChanged(object sender, System.EventArgs e)
		{
			if (sender is SwitchCtrl)
			{
				IDataSwitchZmeasure.Checked = (sender as SwitchCtrl).Checked;
			}
		}

		#endregion

		#region  public propeties list
		public List<System.Collections.Generic.List<ConnectedGraphItem>> SeparatedGeometries
		{
			get { return separatedGeometries; }
		}
		public EGeometryTypes GeometryType
		{
			get { return geometryType; }
			private set { geometryType = value; }
		}
		public EGeometryTypes Marker1Type
		{
			get { return marker1Type; }
			private set
			{
				// Circle is stored; any other type leaves marker1Type as it was, and a non-empty
				// marker1List is replaced by a new empty list, with an error message for the
				// marker button. The list is emptied directly rather than through Marker1List, so
				// no overwrite question and no list-changed event follow.
				if (value == EGeometryTypes.Circle)
				{
					marker1Type = EGeometryTypes.Circle;
				}
				else
				{
					if ((marker1List != null) && (marker1List.Count > 0))
					{
						marker1List = new List<DXFGraphObjData>();
						ShowMsgMarkerIsNotCircle(this.IDataBtnMarker1);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Raises ShowMessageBoxEventFire with this item's Address and the button text followed by
		/// the "Not Circle selected" error.
		/// </summary>
		private void ShowMsgMarkerIsNotCircle(InputDataButton dataBtnMarker)
		{
			ShowMessageBoxEventFire(this, new System.EventArgs(),this.Address, dataBtnMarker.BtnText + " Error! Not Circle selected!");
		}

		public EGeometryTypes Marker2Type
		{
			get { return marker2Type; }
			// Same rule as Marker1Type, applied to marker2Type and marker2List.
			private set
			{
				if (value == EGeometryTypes.Circle)
				{
					marker2Type = EGeometryTypes.Circle;
				}
				else
				{
					if ((marker2List != null) && (marker2List.Count > 0))
					{
						marker2List = new List<DXFGraphObjData>();
						ShowMsgMarkerIsNotCircle(this.IDataBtnMarker2);
						return;
					}
				}
			}
		}

		public bool SingleMarkerMode
		{
			get { return IDataSwitchSingleMarker.Checked; }
		}

		public bool ZmeasMode
		{
			get { return IDataSwitchZmeasure.Checked; }
		}

		/// <summary>
		/// In single-marker mode the count is the number of separated geometry groups from the last
		/// geometry classification, e.g. 3 groups give 3. Otherwise it is the size of Marker1List,
		/// which the setter keeps at 0 or 1.
		/// </summary>
		public int MarkersCount
		{
			get
			{
				if (SingleMarkerMode)
				{
					int countSepGeoms = separatedGeometries.Count;
					return countSepGeoms;
				}
				return Marker1List.Count;
			}
		}		

		public List<DXFGraphObjData> GeometryList
		{
			get { return this.geometryList; }
			set
			{
				// The new list is stored only if the current one is empty or the user confirms; on
				// Cancel the value is dropped and no event fires.
				if (AllowedOverWrite(geometryList))
				{
					geometryList = value;
					FireThisListChanged(ETags.GeomList.ToString(), geometryList);
				}
			}
		}

		/// <summary>
		/// isSet is true only for a non-null, non-empty list. For example, storing an empty list
		/// reports false, so listeners can treat the list as cleared.
		/// </summary>
		private void FireThisListChanged(string listAddress, List<DXFGraphObjData> iList)
		{
			bool isSet = false;
			if ((iList != null) && (iList.Count > 0)) isSet = true;
			GraphListChangedEventFire(this, new System.EventArgs(), listAddress, isSet);
		}

		public List<DXFGraphObjData> Marker1List
		{
			get { return this.marker1List; }
			set
			{
				if (AllowedOverWrite(marker1List))
				{
					// A selection of more than one element is cleared before it is stored. The
					// stored marker list therefore holds zero or one element, and the event then
					// reports isSet false.
					this.CheckSelectedElementsForMarker(ref value);
                    marker1List = value;
                    FireThisListChanged(ETags.MarkList1.ToString(), marker1List);
                }
            }
        }

		/// <summary>
		/// A null or empty list is overwritten without asking. Otherwise OK is preset and a
		/// question is raised through CallWantToSaveEventFire. With no subscriber the result stays
		/// OK, so the overwrite is allowed.
		/// </summary>
		private bool AllowedOverWrite(List<DXFGraphObjData> markerList)
		{
			if((markerList == null) || (markerList.Count == 0))
			{ return true;}
			else
			{
				VELRETORDialogResultData dialogResult = VELRETORDialogResultData.OK;
				this.CallWantToSaveEventFire(this, new System.EventArgs(), ref dialogResult, this.FeatureName + " " + lorleToLang.SetGraphObjMessage, lorleToLang.SetGraphObj, VELRETORMessageBoxButtons.OKCancel);
				if (dialogResult == VELRETORDialogResultData.OK)
				{ return true; }
				else
				{ return false; }
			}
		}
		public List<DXFGraphObjData> Marker2List
		{
			get { return this.marker2List; }
			set
			{
				if (AllowedOverWrite(marker2List))
				{
					// Same single-element rule as Marker1List, applied to the second marker list.
					this.CheckSelectedElementsForMarker(ref value);
					marker2List = value;
					FireThisListChanged(ETags.MarkList2.ToString(), marker2List);
				}
			}
		}
		/// <summary>
		/// The name is stored only in InputDataTextBox1.NCValue, so reading or writing it goes
		/// through that item.
		/// </summary>
		public string FeatureName
		{
			get { return InputDataTextBox1.NCValue; }
			set { InputDataTextBox1.NCValue = value; }
		}
		#endregion

		#region data attributes
		private string deletebuttonName = ETags.deletebutton1.ToString();

		InputDataTextBox InputDataTextBox1 = new InputDataTextBox();

		/// <summary>
		/// Each button address is the name of an ETags value. GetGrapList, SetGrapList and
		/// SetThisGrahList compare incoming addresses against these strings, so the two must stay
		/// equal.
		/// </summary>
		InputDataButton IDataBtnGeometry = new InputDataButton(ETags.GeomList.ToString(), "", "","","");
		InputDataButton IDataBtnMarker1 = new InputDataButton(ETags.MarkList1.ToString(), "", "", "","");
		InputDataButton IDataBtnMarker2 = new InputDataButton(ETags.MarkList2.ToString(), "", "", "", "");
		InputDataButton markerShowBtn = new InputDataButton(ETags.MarkerShow.ToString(), "", "", "", "");
		/// <summary>
		/// Both switches start unchecked, so single-marker mode and Z measurement are off until
		/// set.
		/// </summary>
		InputDataSwitch IDataSwitchSingleMarker = new InputDataSwitch(false);
		InputDataSwitch IDataSwitchZmeasure = new InputDataSwitch(false);
		
		#endregion

		#region constructor
		/// <summary>
		/// constructor 
		/// </summary>
		/// <param name="iAddress">NC Command</param>
		/// <param name="iLabel">Label Text</param>
		public InputDataFeature(string iAddress, string iLabel)
		{
			// Marker control visibility is read from the post-processor parameters once, here. The
			// Z switch is shown only when both marker and Z-measurement support are enabled.
			this.labelVisible = false;

			this.IDataBtnMarker1.Visible = this.MarkerEnabled;
			this.IDataBtnMarker2.Visible = this.MarkerEnabled;
			this.markerShowBtn.Visible = this.MarkerEnabled;
			this.IDataSwitchSingleMarker.Visible = this.MarkerEnabled;
			this.IDataSwitchZmeasure.Visible = (this.MarkerEnabled && this.ZmeasurementEnabled) ;
			
			this.Address = iAddress;
			this.LabelText = iLabel;

			this.HelpImage = DXFPanelInput.dxfHelpIMG;
			this.InputDataTextBox1.AllEnabled = true;
			// Text box edits are relayed as FeatureNameChangedValue. Clicks on the three list
			// buttons go to InputBtnClickEventFire, and label clicks go to a handler that does
			// nothing.
			this.InputDataTextBox1.InputTextChangedValue += new InputDataTextBox.InputTextChangedEvent(FeatureNameTextChangedValue);
            this.IDataBtnGeometry.InputBtnClickValue += new BtnClickEvent(InputDataButton1_InputBtnClickValue);
            this.IDataBtnMarker1.InputBtnClickValue += new BtnClickEvent(InputDataButton1_InputBtnClickValue);
            this.IDataBtnMarker2.InputBtnClickValue += new BtnClickEvent(InputDataButton1_InputBtnClickValue);
            this.IDataBtnGeometry.InputLblClickValue += new LabelClickEvent(InputDataButton1_InputLblClickValue);
            this.IDataBtnMarker1.InputLblClickValue += new LabelClickEvent(InputDataButton1_InputLblClickValue);
            this.IDataBtnMarker2.InputLblClickValue += new LabelClickEvent(InputDataButton1_InputLblClickValue);
			this.TagType = eTagType.Geometry;
		}
		
		/// <summary>
		/// value must not be null, since Count is read. The list is cleared in place, so the list
		/// object passed in is emptied too; SetGrapList passes a copy, which leaves its caller's
		/// list intact.
		/// </summary>
		private void CheckSelectedElementsForMarker(ref List<DXFGraphObjData> value)
		{   
			if (value.Count > 1)
			{
				this.ShowMessageBoxEventFire(this, new System.EventArgs(), Address, "Setting Marker ERROR! \r\n Number of selected elements: " + value.Count);
				value.Clear();
			}
		}
		/// <summary>
		/// Disabling the switch also unchecks it, which turns single-marker mode off; enabling it
		/// leaves the checked state unchanged.
		/// </summary>
		private void SetSingleMarkerInputDataSwitchCtrlEnabled(bool singleMarkerEnabled)
		{
			if (!singleMarkerEnabled)
			{ IDataSwitchSingleMarker.Checked = singleMarkerEnabled; }
			IDataSwitchSingleMarker.Enabled = singleMarkerEnabled;
		}

		#region Feature name value changed
		/// <summary>
		/// feature name changed delegate
		/// </summary>
		public delegate void FeatureNameChangedEvent(object sender, EventArgs e);
		/// <summary>
		/// feature name value changed
		/// </summary>
		public event FeatureNameChangedEvent FeatureNameChangedValue { add { _FeatureNameChangedEvent += value; } remove { _FeatureNameChangedEvent -= value; } }
		/// <summary>
		/// Re-raises the text box change with this item as sender, only when a subscriber exists.
		/// </summary>
		private void FeatureNameTextChangedValue(object sender, EventArgs e)
		{
			if (_FeatureNameChangedEvent != null)
			{
				_FeatureNameChangedEvent(this, e);
			}
		}
		#endregion

		private void InputDataButton1_InputLblClickValue(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Relays a list button click with the button as sender, so listeners can read which button
		/// was pressed.
		/// </summary>
		private void InputDataButton1_InputBtnClickValue(object sender, EventArgs e)
		{
			InputBtnClickEventFire(sender, e);
		}
		#endregion

		#region overrides

		/// <summary>
		/// NCWord can't be called for this Item
		/// </summary>
		public override string NCWord { get { return ""; } }


		/// <summary>
		/// NCValue can't be called for this Item
		/// </summary>
		public override string NCValue
		{
			// NCValue always reads empty, and any value written is replaced by an empty string in
			// the base.
			get	{ return ""; }
			set	{ base.NCValue = ""; }
		}

		/// <summary>
		/// Read from the static post-processor parameter on every call, unlike the visibility set
		/// once in the constructor.
		/// </summary>
		public bool MarkerEnabled
		{
			get { return PostPro.FeatureMarker; }
		}

		public bool ZmeasurementEnabled
		{
			get { return PostPro.FetureZMeas; }
		}


		#endregion

		/// <summary>
		/// Relays the click through InputBtnClickEventFire, like the list buttons.
		/// </summary>
		private void set1_Click(object sender, System.EventArgs e)
		{
			InputBtnClickEventFire(sender, e);
		}

		private void m1_Click(object sender, System.EventArgs e)
		{
			InputBtnClickEventFire(sender, e);
		}

		private void m2_Click(object sender, System.EventArgs e)
		{
			InputBtnClickEventFire(sender, e);
		}


		#region delete btn Click
		public delegate void DelBtnClickEvent(object sender, EventArgs e);
		private DelBtnClickEvent InputDelBtnClickEvent;
		public event DelBtnClickEvent InputDelBtnClickValue
		{
			add { InputDelBtnClickEvent += value; }
			remove { InputDelBtnClickEvent -= value; }
		}
		/// <summary>
		/// Raises InputDelBtnClickValue with this item as sender, replacing the control that was
		/// clicked.
		/// </summary>
		protected void InputDelBtnClickEventFire(object sender, EventArgs e)
		{
			if (InputDelBtnClickEvent != null)
			{
				InputDelBtnClickEvent(this, e);
			}
		}
		#endregion delete btn Click
		/// <summary>
		/// Entry point for the delete button on the UI control; it passes straight to
		/// InputDelBtnClickEventFire.
		/// </summary>
		public void CtrlDeleleBtnClick(object sender, System.EventArgs e)
		{
			InputDelBtnClickEventFire(sender, e);
		}
		#region graph show btn click
		/// <summary>
		/// The incoming sender and event args are dropped. Only the address and both colours are
		/// passed on, with this item as the new sender.
		/// </summary>
		public void CtrlShowDxfListClick(object sender, System.EventArgs e, string btnAddress, Color graphColor, Color graphColor2)
        {
            InputShowClickEventFire(btnAddress, graphColor, graphColor2);
		}
		/// <summary>
		/// ShowClick delegate
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="btnAddress"></param> 
		/// <param name="graphColor"></param>
		/// <param name="graphColor2"></param>
		public delegate void ShowClickEvent(object sender, EventArgs e, string btnAddress, Color graphColor, Color graphColor2);
        private ShowClickEvent InputShowClickEvent;
        public event ShowClickEvent InputShowClickValue
        {
			add { InputShowClickEvent += value; }
			remove { InputShowClickEvent -= value; }
		}

		protected void InputShowClickEventFire(string btnAddress, Color graphColor, Color graphColor2)
        {

            if (InputShowClickEvent != null)
            {
                InputShowClickEvent(this, new System.EventArgs(), btnAddress, graphColor, graphColor2);
			}
		}
		#endregion graph show btn click

		
		
		/// <summary>
		/// GraphBtn click Event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="btnAddress"></param> 
		public delegate void GraphBtnClickEvent(object sender, EventArgs e, string btnAddress);
        private GraphBtnClickEvent InputGraphBtnClickEvent;
        public event GraphBtnClickEvent GraphBtnClickValue
        {
			add { InputGraphBtnClickEvent += value; }
			remove { InputGraphBtnClickEvent -= value; }
		}

		protected void GraphBtnClickEventFire(object sender, EventArgs e, string btnAddress)
		{

			if (InputGraphBtnClickEvent != null)
			{
				InputGraphBtnClickEvent(this, e, btnAddress);
			}
		}

		

		/// <summary>
		/// graph list changed Event handling
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <param name="btnAddress"></param> 
		/// <param name="isSet"></param> 
		public delegate void GraphListChangedEvent(object sender, EventArgs e, string btnAddress, bool isSet);
		
		private GraphListChangedEvent InputGraphListChangedEvent;
		public event GraphListChangedEvent GraphListChangedValue
		{
			add { InputGraphListChangedEvent += value; }
			remove { InputGraphListChangedEvent -= value; }
		}

		protected void GraphListChangedEventFire(object sender, EventArgs e, string btnAddress, bool isSet)
		{

			if (InputGraphListChangedEvent != null)
			{
				InputGraphListChangedEvent(this, e, btnAddress, isSet);
			}
		}
		/// <summary>
		/// Both MarkList1 and MarkList2 map to the first marker address, which GetGrapList treats
		/// the same as the second, so either tag returns both marker lists. Any other tag assigns
		/// nothing to the ref parameters.
		/// </summary>
		public void GetGrapListByTag(ETags tagType, ref List<DXFGraphObjData> dXFGraphObjList, ref Color colour, ref List<DXFGraphObjData> dXFGraphObjList2, ref Color colour2)
        {
            string aAddress = null;
            if (tagType == ETags.GeomList)
            {
                aAddress = IDataBtnGeometry.Address;
            }
            else if (tagType == ETags.MarkList1 || tagType == ETags.MarkList2)
            {
                aAddress = IDataBtnMarker1.Address;
            }
			
			if (aAddress!=null) GetGrapList(aAddress, ref dXFGraphObjList, ref colour, ref dXFGraphObjList2, ref colour2);
        }

        /// <summary>
        /// For the geometry address only the first list and colour are assigned, and the second
        /// pair keeps its incoming values. An unknown address assigns nothing.
        /// </summary>
        public void GetGrapList(string senderAddress, ref List<DXFGraphObjData> dXFGraphObjList, ref Color colour, ref List<DXFGraphObjData> dXFGraphObjList2, ref Color colour2)
        {
            if (senderAddress == IDataBtnGeometry.Address)
            {
                dXFGraphObjList = GetOnlyGraphObjectList(geometryList);
                colour = FeatureColors.FeatureGeometryColor;
                return;
            }
            else if (senderAddress == IDataBtnMarker1.Address || senderAddress == IDataBtnMarker2.Address)
            {
                dXFGraphObjList = GetOnlyGraphObjectList(marker1List);
                colour = FeatureColors.Marker1Color;
                dXFGraphObjList2 = GetOnlyGraphObjectList(marker2List);
                colour2 = FeatureColors.Marker2Color;
                return;

            }
        }
		/// <summary>
		/// Returns a new list holding the same elements, or an empty list for null. Callers can add
		/// to or remove from the result without changing the stored list.
		/// </summary>
		private List<DXFGraphObjData> GetOnlyGraphObjectList(List<DXFGraphObjData> geometryList)
		{
			List<DXFGraphObjData> retVal = new List<DXFGraphObjData>();
			if (geometryList != null)
			{
                for (int i = 0; i < geometryList.Count; i++)
                {
                    retVal.Add(geometryList[i]);
                }
            }
			return retVal;
		}

		/// <summary>
		/// check is this feature containers markerData
		/// </summary>
		/// <returns></returns>
		public bool ContainsMarker()
		{
			// Requires the post-processor marker support. After that, single-marker mode alone is
			// enough; otherwise at least one of the two marker lists must be non-empty.
			bool retVal = false;

			if (PostPro.FeatureMarker && 
				(( SingleMarkerMode )
				|| 
				( (marker1List != null && marker1List.Count > 0 ) ||
				( marker2List != null && marker2List.Count > 0 ))))
			{
				retVal = true;
			}
			return retVal;
		}

		#region tags
		/// <summary>
		/// tag type
		/// </summary>
		public enum ETags
		{
			InpCTRLFeature,
			GeomList,
			GeomListHexa,
			MarkList1,
			MarkListHexa1,
			MarkList2,
			MarkListHexa2,
			Name,
			FeatureObject,
			FeatureName,
			deletebutton1,
			SingleMarkerMode,
			MarkerShow,
			ZMeasMode
		}
		#endregion tags

		#region geoemtry types
		/// <summary>
		/// geometry type for feature
		/// </summary>
		public enum EGeometryTypes
		{
			Unknown
			, Circle
			, RechTangle
			, Groove
			, Track
			, Arc
			, RechTangleWithRounder
			, Contour
		}
		#endregion geoemtry types

		private void _Click(object sender, EventArgs e)
		{
			InputLblClickEventFire();
		}

		/// <summary>
		/// graph object ids of the list, separated by ';'
		/// </summary>
		public string GetGraphListString( List<DXFGraphObjData >iGraphList, bool writeHexa)
		{
			// Joins the ids with ';', e.g. ids 5, 7 and 9 give "5;7;9". HexaId is used when
			// writeHexa is set, GraObjId otherwise, and a null or empty list gives an empty
			// string.
			string retVal = "";
			if (iGraphList != null)
			{
				for (int i=0; i< iGraphList.Count; i++)
				{
				if (i>0) retVal += ";";
					if (writeHexa)
					{
						retVal += iGraphList[i].HexaId;
					}
					else
					{
						retVal += iGraphList[i].GraObjId;
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// structure for DXF-graphList
		/// </summary>
		public struct DXFGraphStruct
		{
			/// <summary>
			/// color
			/// </summary>
			Color Btncolor;
			/// <summary>
			/// graph list
			/// </summary>
			List<Graph> GraphList;

			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="btncolor"></param>
			/// <param name="igraphList"></param>
			public DXFGraphStruct(Color btncolor, List<Graph> igraphList)
			{
				this.Btncolor = btncolor;
				this.GraphList = igraphList;
			}

		}
		/// <summary>
		/// get dxf-graph-list
		/// </summary>
		/// <returns></returns>
		public List<DXFGraphStruct> GetFullGrapList()
		{
			// Always returns a new, empty list.
			return new List <DXFGraphStruct>();
		}

		private void deletebutton1_Click( object sender, EventArgs e)
		{
			InputBtnClickEventFire(sender, e);
		}

		private void InputDataTextBox1_Load(object sender, EventArgs e)
		{

		}
		/// <summary>
		/// The input is copied first, so the marker check can clear the copy without touching the
		/// caller's list; a null input makes AddRange throw. iListType is left unchanged when the
		/// address matches no button, and SetThisGrahList then stores nothing.
		/// </summary>
		public void SetGrapList(string btnAddress, List<DXFGraphObjData> dXFGraphObjList, ref ETags iListType)
		{
			List<DXFGraphObjData> tmpList = new List<DXFGraphObjData>();
			tmpList.AddRange(dXFGraphObjList);
			// set graph list
			if (btnAddress == this.IDataBtnGeometry.Address)
			{
				iListType = ETags.GeomList;
			}
			else if (btnAddress == this.IDataBtnMarker1.Address)
			{
				iListType = ETags.MarkList1;
			}
			else if (btnAddress == this.IDataBtnMarker2.Address)
			{
				iListType = ETags.MarkList2;
			}
			this.SetThisGrahList(btnAddress, tmpList);
		}

		/// <summary>
		/// Routes the list through the matching property setter, so the overwrite question, the
		/// marker limit and the list-changed event all apply.
		/// </summary>
		public void SetThisGrahList(string address, List<DXFGraphObjData> graphList)
        {
            if (address == ETags.GeomList.ToString())
            {
                GeometryList = graphList;
            }
            else if (address == ETags.MarkList1.ToString())
            {
                Marker1List = graphList;
            }
            else if (address == ETags.MarkList2.ToString())
            {
                Marker2List = graphList;
			}
		}
		/// <summary>
		/// listType selects which stored list is classified against the full drawing list with the
		/// given tolerance. A null list does nothing. Any exception is caught and one line is
		/// appended to calcErrors, leaving the stored types and groups unchanged.
		/// </summary>
		public void SetFeatureGeometryType( List<Graph> fullDXFGraphObjList, InputDataFeature selecetedFeature, ETags listType, int tolerance, ref string calcErrors)
		{
			List<DXFGraphObjData> features = null;
			switch (listType)
			{
				case ETags.GeomList: features = this.geometryList; break;
				case ETags.MarkList1: features = this.marker1List; break;
				case ETags.MarkList2: features = this.marker2List; break;
				default: break;
			}
			List<List<ConnectedGraphItem>> tempseparatedGeometries = new List<List<ConnectedGraphItem>>();
			if (features != null)
			{
				try
				{
					FeatureGeometries fg = new FeatureGeometries(null);
					EGeometryTypes calcedType = fg.GetFeatureGeometry(fullDXFGraphObjList, features, ref tempseparatedGeometries, tolerance);
					this.SetThisListType(listType, calcedType, tempseparatedGeometries);
				}
				catch (Exception)
				{
					calcErrors += "InputDataFeature Checking GrapObject Error\r\n";
				}
				
			}

		}

		/// <summary>
		/// Only the geometry list stores the separated groups. Marker results go through the marker
		/// type setters, which may empty the marker list when the result is not a circle.
		/// </summary>
		private void SetThisListType(ETags listType, EGeometryTypes calcedType, List<List<ConnectedGraphItem>> tempseparatedGeometries)
		{
			switch (listType)
			{
				case ETags.GeomList:
					this.separatedGeometries = tempseparatedGeometries;
					this.GeometryType = calcedType;
					break;
				case ETags.MarkList1:
					this.Marker1Type = calcedType;
					break;
				case ETags.MarkList2:
					this.Marker2Type = calcedType;
					break;
				default: break;
			}
		}
		private void InputDataButton5_InputBtnClickValue(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Turning single-marker mode on disables both marker buttons, the show button and the Z
		/// switch; turning it off enables them again.
		/// </summary>
		private void InputDataSwitchCtrl1_InputDataSwitchCtrlValue(object sender, EventArgs e)
		{
			if (IDataSwitchSingleMarker.Checked)
			{
				this.SetMarkersEnabled(false);
			}
			else
			{
				this.SetMarkersEnabled(true);
			}
		}
		/// <summary>
		/// The Z switch is enabled only when the markers are enabled and the Z-measurement setting
		/// is on. For example, turning single marker mode on disables both marker buttons, the
		/// show button and the Z switch.
		/// </summary>
		private void SetMarkersEnabled(bool iVisibleMarker)
		{
			IDataBtnMarker1.Enabled = iVisibleMarker;
			IDataBtnMarker2.Enabled = iVisibleMarker;
			this.markerShowBtn.Enabled = iVisibleMarker;
			IDataSwitchZmeasure.Enabled = iVisibleMarker == true ? ZmeasurementEnabled : false;
		}

		public string GetswitchDataNCWord()
		{
			return this.IDataSwitchSingleMarker.NCWord;
		}
		public string GetZMeasNCWord()
		{
			return this.IDataSwitchZmeasure.NCWord;
		}
		
		/// <summary>
		/// After loading the value, the switch handler is called directly so that the marker
		/// controls' enabled state follows the loaded mode.
		/// </summary>
		public void SetInputDataSwitchCtrlNCValue(string iNcValue)
		{
			this.IDataSwitchSingleMarker.NCValue = iNcValue;
			this.InputDataSwitchCtrl1_InputDataSwitchCtrlValue(this, new EventArgs());
		}
		public void SetInputDataSwitchZMeasNCValue(string iNcValue)
		{
            // The Z value is applied only when the post-processor enables Z measurement; otherwise
            // it is ignored and the switch keeps its state.
            if (SELRADOR.MachinePostProc.myParams.FetureZMeas)
            {
                this.IDataSwitchZmeasure.NCValue = iNcValue;
			}
		}

		public string GetGeometryBtnAddress()
		{
			return IDataBtnGeometry.Address;
		}

		public string GetMarker1BtnAddress()
		{
			return IDataBtnMarker1.Address;
		}

		public string GetMarker2BtnAddress()
		{
			return IDataBtnMarker2.Address;
		}
		
		#region CallWantToSaveEvent 
			/// <summary>
			/// Backing delegate for CallWantToSaveEventValue, used by AllowedOverWrite to ask
			/// before a list is replaced.
			/// </summary>
			private lorleToMainData.CallWantToSaveEvent _CallWantToSaveEvent;			
			public event lorleToMainData.CallWantToSaveEvent CallWantToSaveEventValue
			{	add { _CallWantToSaveEvent += value; } 
				remove { _CallWantToSaveEvent -= value; }
			}
		
			/// <summary>
			/// digResData is passed by ref so a subscriber can change the preset result; with no
			/// subscriber it comes back unchanged.
			/// </summary>
			public void CallWantToSaveEventFire(object  sender, EventArgs e, ref VELRETORDialogResultData digResData, string fPath,  string headermsg, VELRETORMessageBoxButtons btnType)
			{			
				if (_CallWantToSaveEvent != null)
				{			
					_CallWantToSaveEvent(sender, e, ref digResData, fPath, headermsg, btnType);		
				}
			}
		#endregion CallWantToSaveEvent
	}
}
