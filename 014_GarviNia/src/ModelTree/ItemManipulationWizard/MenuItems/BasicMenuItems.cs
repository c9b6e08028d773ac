/*
 * Wizard steps for editing a model tree, each wrapping a WPF control as its UI. The constructor
 * builds the control and subscribes to its OpRequestUI events, and Init stores the editor function
 * collection FColl before the control is set up. Show reads current model values through
 * FColl.Ask. Each user edit is pushed into the model through FColl.Do and then shown again, so
 * Validate only has to confirm that the UI and the model agree, setting Msg when they do not.
 * Selection steps pick a child step through the chosen button, and MainMenuWiz builds its buttons
 * from the operations offered by the selected tree node.
 */
using GLVisualizerNET;
using GarviNia.Managers;
using GarviNia.ModelTree.Command;
using GarviNia.ModelTree.DataHandling;
using GarviNia.ModelTree.DataHandling.EditorData;
using GarviNia.ModelTree.DataHandling.ModelCMDs;
using GarviNia.ModelTree.ItemManipulation;
using GarviNia.ModelTree.ItemManipulation.Panels;
using GarviNia.ModelTree.ItemManipulation.UserInterface;
using GarviNia.ModelTree.ItemManipulationWizard.MenuItems.UserInput;
using GarviNia.ModelTree.TreeViewModel.Nodes;
using System.Collections.Generic;
using System.Windows;

namespace GarviNia.ModelTree.ItemManipulationWizard.MenuItems
{
	#region ------------------------------------- IO -------------------------------------

	/// <summary>
	/// Step that picks a file and uses it to replace the current element's STL geometry.
	/// </summary>
	class ReplaceSTLFileItem : FileItemBase
	{
		#region Constructor
		public ReplaceSTLFileItem()
		{
			UI = new UserFileSelect();
			(UI as UserFileSelect).Init(true);
			// Subscribe only hooks events if UI is an IMenuItemUI, so it has to run after UI is
			// assigned.
			Subscribe();
		}
		#endregion
		#region Override
		public override void ShowNext()
		{
			base.ShowNext();
			// An empty result falls back to the default file name, so the field is never shown
			// blank when a default exists.
			if (ResultFile == "")
				ResultFile = DefFileName;
			(UI as UserFileSelect).ExistingFiles = Selection;
			(UI as UserFileSelect).FileName = ResultText;

			// Goes through this class's override, which forwards ChangeEnabled unchanged so the
			// wizard can refresh its enabled state.
			OnOpRequestUI(eOperation.ChangeEnabled);
		}
		public override bool Validate()
		{
			// The file is copied first, and a failed copy stops the step before any model change.
			// Only then is the path stored as addition data and the replace command run, whose
			// result becomes the step's result.
			if (CheckValidity())
			{
				bool ret = CopyToUserDir(ResultFile);
				if (ret == false)
					return false;

				FColl.Ask.pSetAdditionData(new ElementAdditionData(ResultFile));
				return FColl.Do.pReplaceSTL();
			}
			else
			{
				Msg = "No item is selected to replace current element!";
				return false;
			}
		}
		/// <summary>
		/// Every request is forwarded to the wizard first, including Specific. Specific then opens
		/// the file dialog, shows the chosen name and sends one more ChangeEnabled request so the
		/// wizard re-checks the new file. A selected FileItem only copies its name into the field.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			base.OnOpRequestUI(iRequestedOp, iData);
			if(iRequestedOp == eOperation.Specific)
			{
				ShowOpenFileDialog();
				(UI as UserFileSelect).FileName = ResultText;
				base.OnOpRequestUI(eOperation.ChangeEnabled);
			}
			else if(iRequestedOp == eOperation.ItemSelected && iData is FileItem)
			{
				(UI as UserFileSelect).FileName = (iData as FileItem).Name;
			}
		}
		#endregion
	}

	#endregion
	#region -------------------------------- Reference Frame -----------------------------

	/// <summary>
	/// Step for editing the reference frame, either by numeric values or by picking corners.
	/// </summary>
	class RefFrameSetItem : MenuItemBase
	{
		#region Constructor
		public RefFrameSetItem()
		{
			UI = new FrameSetter();
			Subscribe();
		}
		public override void Init(int iID, string iName, EditorMethods functions)
		{
			base.Init(iID, iName, functions);
			(UI as FrameSetter).Init();
		}
		#endregion
		#region Override
		/// <summary>
		/// The model's matrix is converted with TransformCalc.MatrToRpy so the UI shows the same
		/// form that Validate compares against.
		/// </summary>
		protected override void Show()
		{
			matH4 ResTransformH4 = FColl.Ask.pGetRefMatrix();
			eCorner[] ResCorner = FColl.Ask.pGetRefCorner();
			(UI as FrameSetter).SetTargetValues(TransformCalc.MatrToRpy(ResTransformH4));
			(UI as FrameSetter).SetTargetSelection(ResCorner);
		}
		/// <summary>
		/// The step is usable only while the model reports a reference matrix.
		/// </summary>
		public override bool CheckValidity()
		{
			return FColl.Ask.pGetRefMatrix() != null;
		}
		/// <summary>
		/// Edits are written into the model as they happen, so a mismatch here means the UI still
		/// holds values the model did not take. Both corner arrays must hold at least three
		/// entries, because the first three are compared one by one.
		/// </summary>
		public override bool Validate()
		{
			TransformCalc Values = (UI as FrameSetter).GetTargetValues();
			TransformCalc RefVal = TransformCalc.MatrToRpy(FColl.Ask.pGetRefMatrix());
			eCorner[] Selection = (UI as FrameSetter).GetTargetSelection();
			eCorner[] RefSel = FColl.Ask.pGetRefCorner();

			bool FlagVal = (Values == RefVal);
			if(FlagVal == false)
			{
				Msg = "Value mismatch! Please update values to proceed";
				return FlagVal;
			}
			// FlagVal is already known to be true here, so only the three corner comparisons
			// decide the result.
			bool FlagSel = FlagVal && Selection[0] == RefSel[0] && Selection[1] == RefSel[1] && Selection[2] == RefSel[2];
			if(FlagSel == false)
			{
				Msg = "Selected element mismatch! Please update values to proceed";
			}
			return FlagSel;
		}
		/// <summary>
		/// InputChanged is handled here and not forwarded to the wizard. A ChangedValue moves the
		/// frame by value with no corner, and a CornerCBox moves it by corner with no value. The
		/// true flag is what separates this from the measure-frame step. Show then reloads the UI
		/// from the model.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			if(iRequestedOp == eOperation.InputChanged)
			{
				if (iData is ChangedValue)
					FColl.Do.pMoveFrame(true, eCorner.None, (iData as ChangedValue));
				else if (iData is CornerCBox)
					FColl.Do.pMoveFrame(true, (iData as CornerCBox).SelectedCorner, null);
				this.Show();
			}
			else
				base.OnOpRequestUI(iRequestedOp, iData);
		}

		#endregion
	}

	#endregion
	#region -------------------------------- Measure Frame -------------------------------

	/// <summary>
	/// Same flow as the reference-frame step, but it reads the measure frame and corners and passes
	/// false to pMoveFrame.
	/// </summary>
	class MeasFrameSetItem : MenuItemBase
	{
		#region Constructor
		public MeasFrameSetItem()
		{
			UI = new FrameSetter();
			Subscribe();
		}
		public override void Init(int iID, string iName, EditorMethods functions)
		{
			base.Init(iID, iName, functions);
			(UI as FrameSetter).Init();
		}
		#endregion
		#region Override
		protected override void Show()
		{
			matH4 ResTransformH4 = FColl.Ask.pGetMeasFrame();
			eCorner[] ResCorner = FColl.Ask.pGetMeasCorner();
			(UI as FrameSetter).SetTargetValues(TransformCalc.MatrToRpy(ResTransformH4));
			(UI as FrameSetter).SetTargetSelection(ResCorner);
		}

		public override bool CheckValidity()
		{
			return FColl.Ask.pGetMeasFrame() != null;
		}
		public override bool Validate()
		{
			TransformCalc Values = (UI as FrameSetter).GetTargetValues();
			TransformCalc RefVal = TransformCalc.MatrToRpy(FColl.Ask.pGetMeasFrame());
			eCorner[] Selection = (UI as FrameSetter).GetTargetSelection();
			eCorner[] RefSel = FColl.Ask.pGetMeasCorner();

			bool FlagVal = (Values == RefVal);
			if (FlagVal == false)
			{
				Msg = "Value mismatch! Please update values to proceed";
				return FlagVal;
			}
			bool FlagSel = FlagVal && Selection[0] == RefSel[0] && Selection[1] == RefSel[1] && Selection[2] == RefSel[2];
			if (FlagSel == false)
			{
				Msg = "Selected element mismatch! Please update values to proceed";
			}
			return FlagSel;
		}
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			if (iRequestedOp == eOperation.InputChanged)
			{
				if (iData is ChangedValue)
					FColl.Do.pMoveFrame(false, eCorner.None, (iData as ChangedValue));
				else if (iData is CornerCBox)
					FColl.Do.pMoveFrame(false, (iData as CornerCBox).SelectedCorner, null);
				this.Show();
			}
			else
				base.OnOpRequestUI(iRequestedOp, iData);
		}
		#endregion
	}

	#endregion
	#region -------------------------------- Measured Coords -----------------------------

	/// <summary>
	/// Step that edits the body's measured coordinates by value only, with no corner selection.
	/// </summary>
	class MeasCoordSetItem : MenuItemBase
	{
		#region Constructor
		public MeasCoordSetItem()
		{
			UI = new CoordinateSetter();
			Subscribe();
		}
		public override void Init(int iID, string iName, EditorMethods functions)
		{
			base.Init(iID, iName, functions);
			(UI as CoordinateSetter).Init();
		}
		#endregion
		#region Override
		protected override void Show()
		{
			matH4 ResTransformH4 = FColl.Ask.pGetMeasMatrix();
			(UI as CoordinateSetter).SetTargetValues(TransformCalc.MatrToRpy(ResTransformH4));
		}

		public override bool CheckValidity()
		{
			return FColl.Ask.pGetMeasMatrix() != null;
		}
		/// <summary>
		/// Passes only when the UI values equal the model's measured matrix after conversion with
		/// MatrToRpy.
		/// </summary>
		public override bool Validate()
		{
			TransformCalc Values = (UI as CoordinateSetter).GetTargetValues();
			TransformCalc RefVal = TransformCalc.MatrToRpy(FColl.Ask.pGetMeasMatrix());

			bool FlagVal = (Values == RefVal);
			if (FlagVal == false)
			{
				Msg = "Value mismatch! Please update values to proceed";
				return FlagVal;
			}
			return FlagVal;
		}
		/// <summary>
		/// Any InputChanged reloads the UI, but only a ChangedValue moves the body first.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			if (iRequestedOp == eOperation.InputChanged)
			{
				if (iData is ChangedValue)
					FColl.Do.pMoveBodyMeasured((iData as ChangedValue));
				this.Show();
			}
			else
				base.OnOpRequestUI(iRequestedOp, iData);
		}
		#endregion
	}
	#endregion
	#region -------------------------------- Joint Axis Properties -----------------------

	/// <summary>
	/// Shared base for the joint steps. All of them use one JointSetter, and Mode tells that
	/// control which joint property to edit.
	/// </summary>
	class JointSetItemBase : MenuItemBase
	{
		protected eJointMode Mode { get; set; } = eJointMode.Unknown; 
		public JointSetItemBase(eJointMode iMode)
		{
			Mode = iMode;
			UI = new JointSetter();
			Subscribe();
		}
		public override void Init(int iID, string iName, EditorMethods functions)
		{
			base.Init(iID, iName, functions);
			(UI as JointSetter).Init(Mode);
		}
		/// <summary>
		/// Reads the joint data with a null argument and the selected axis slider, and hands both
		/// to the control together.
		/// </summary>
		protected override void Show()
		{
			JointData.JointProps ResJointProps = FColl.Ask.pGetJointData(null);
			SliderData ResSliderVals = FColl.Ask.pGetSelectedAxisSlider();
			(UI as JointSetter).Show(ResJointProps, ResSliderVals);
		}

		/// <summary>
		/// Joint steps are always allowed to be entered.
		/// </summary>
		public override bool CheckValidity()
		{
			return true;
		}
	}

	class JointLimitSetItem : JointSetItemBase
	{
		#region Constructor
		public JointLimitSetItem() : base(eJointMode.LimitSet)
		{
		}
		#endregion
		#region Override
		/// <summary>
		/// The model and the UI must each give exactly two limits, which are compared with exact
		/// equality. For example, model [-90, 90] against UI [-90, 95] fails with a mismatch. The
		/// slider is reset only when the check passes.
		/// </summary>
		public override bool Validate()
		{
			JointData.JointProps ResJointProps = FColl.Ask.pGetJointData(null);
			double[] ResLimits = (UI as JointSetter).GetLimits();
			if(ResJointProps.Limits.Length == 2 && ResLimits.Length == 2)
			{
				if(ResJointProps.Limits[0] != ResLimits[0] || ResJointProps.Limits[1] != ResLimits[1])
				{
					Msg = "Value mismatch! Please update values to proceed";
					return false;
				}
			}
			else
			{
				Msg = "Data error: axis limit setting";
				return false;
			}
			(UI as JointSetter).ResetSlider();
			return true;
		}
		/// <summary>
		/// Unlike the frame steps, the base is called first, so the wizard also receives
		/// InputChanged. The JointProps carries only Limits, and -1 is passed as the second
		/// argument, as in the other joint steps.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			base.OnOpRequestUI(iRequestedOp, iData);
			if (iRequestedOp == eOperation.InputChanged)
			{
				if (iData is double[])
				{
					double[] Values = (double[])iData;
					JointData.JointProps jp = new JointData.JointProps
					{ Limits = Values };
					FColl.Do.pSetAxisJoint(jp, -1);
				}
				this.Show();
			}
		}
		#endregion
	}

	class JointDirSetItem : JointSetItemBase
	{
		public JointDirSetItem() : base(eJointMode.DirectionSet)
		{
		}
		#region Override
		/// <summary>
		/// The axis direction is compared only when the model has one other than None. The axis
		/// vector must have three components, and it is compared as a TransformCalc whose last
		/// three values are zero.
		/// </summary>
		public override bool Validate()
		{
			JointData.JointProps ResJointProps = FColl.Ask.pGetJointData(null);
			if(ResJointProps.AxisDir != eCorner.None)
			{
				if (ResJointProps.AxisDir != (UI as JointSetter).GetAxisDir())
				{
					Msg = "Axis direction mismatch! Please update values to proceed";
					return false;
				}
			}
			if(ResJointProps.Axis.Length == 3)
			{
				if((UI as JointSetter).GetAxis() != new TransformCalc(ResJointProps.Axis[0], ResJointProps.Axis[1], ResJointProps.Axis[2], 0, 0, 0))
				{
					Msg = "Axis direction mismatch! Please update values to proceed";
					return false;
				}
			}
			else
			{
				Msg = "Data error: axis direction setting";
				return false;
			}
			(UI as JointSetter).ResetSlider();
			return true;
		}
		/// <summary>
		/// A ChangedValue sets the axis vector from its X, Y and Z, and a CornerCBox sets the axis
		/// direction. Each JointProps carries only the one field being changed.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			base.OnOpRequestUI(iRequestedOp, iData);
			if (iRequestedOp == eOperation.InputChanged)
			{
				if (iData is ChangedValue)
				{
					ChangedValue Values = (iData as ChangedValue);
					JointData.JointProps jp = new JointData.JointProps
					{ Axis = new double[] {Values.Value.X, Values.Value.Y, Values.Value.Z } };
					FColl.Do.pSetAxisJoint(jp, -1);
				}
				else if(iData is CornerCBox)
				{
					JointData.JointProps jp = new JointData.JointProps
					{ AxisDir = (iData as CornerCBox).SelectedCorner };
					FColl.Do.pSetAxisJoint(jp, -1);
				}
				this.Show();
			}
		}
		#endregion
	}

	class JointRotCenterSetItem : JointSetItemBase
	{
		public JointRotCenterSetItem() : base(eJointMode.RotCenterSet)
		{
		}
		#region Override
		/// <summary>
		/// Two checks run in order: the point against the model's three-value RotCenter, then each
		/// corner against RotCenterCorner. Either fails if the model array does not have exactly
		/// three entries. The corner loop runs over the UI's array and compares it index by index
		/// with the model's.
		/// </summary>
		public override bool Validate()
		{
			
			JointData.JointProps ResJointProps = FColl.Ask.pGetJointData(null);
			if (ResJointProps.RotCenter.Length == 3)
			{
				if ((UI as JointSetter).GetRotCenter() != new TransformCalc(ResJointProps.RotCenter[0], ResJointProps.RotCenter[1], ResJointProps.RotCenter[2], 0, 0, 0))
				{
					Msg = "Rotation center point mismatch! Please update values to proceed";
					return false;
				}
			}
			else
			{
				Msg = "Data error: rotation center values";
				return false;
			}
			if(ResJointProps.RotCenterCorner.Length == 3)
			{
				var val = (UI as JointSetter).GetRotCenterCorner();
				for(int i=0; i<val.Length; ++i)
				{
					if(val[i] != ResJointProps.RotCenterCorner[i])
					{
						Msg = "Rotation center mismatch! Please update values to proceed";
						return false;
					}
				}
			}
			else
			{
				Msg = "Data error: rotation center";
				return false;
			}
			(UI as JointSetter).ResetSlider();
			return true;
		}
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			base.OnOpRequestUI(iRequestedOp, iData);
			if (iRequestedOp == eOperation.InputChanged)
			{
				if (iData is ChangedValue)
				{
					ChangedValue Values = (iData as ChangedValue);
					JointData.JointProps jp = new JointData.JointProps
					{ RotCenter = new double[] { Values.Value.X, Values.Value.Y, Values.Value.Z } };
					FColl.Do.pSetAxisJoint(jp, -1);
				}
				else if (iData is CornerCBox)
				{
					// The corner is set through SetRCCorner rather than an initializer.
					JointData.JointProps jp = new JointData.JointProps();
					jp.SetRCCorner((iData as CornerCBox).SelectedCorner);
					FColl.Do.pSetAxisJoint(jp, -1);
				}
				this.Show();
			}
		}
		#endregion
	}

	#endregion
	#region -------------------------------- Add new Element -----------------------------

	/// <summary>
	/// Step that takes dimensions for a generated primitive STL.
	/// </summary>
	class GenerateSTLItem : MenuItemBase
	{
		#region Constructor
		public GenerateSTLItem()
		{
			UI = new SimpleSTL();
			Subscribe();
		}
		public override void Init(int iID, string iName, EditorMethods functions)
		{
			base.Init(iID, iName, functions);
			(UI as SimpleSTL).Init();
		}
		#endregion
		#region Override
		public override bool CheckValidity()
		{
			return (UI as SimpleSTL).CheckValidity();
		}
		public override bool Validate()
		{
			if (CheckValidity())
			{
				// A null primitive returns false without changing Msg, so the previous message
				// stays.
				ElementAdditionData.PrimitiveSTL primitive = (UI as SimpleSTL).GetDimensions();
				if (primitive != null)
				{
					FColl.Ask.pSetAdditionData(new ElementAdditionData(primitive));
					return true;
				}
			}
			else
				Msg = "Invalid dimension value";
			return false;
		}

		#endregion
	}
	#endregion
	#region -------------------------------- Selection Menus -----------------------------

	/// <summary>
	/// Selection step for the type of element to add.
	/// </summary>
	class ElemTypeSelect : BranchingItemBase
	{
		#region Constructor
		public ElemTypeSelect()
		{
			UI = new ButtonSelector();
			(UI as ButtonSelector).BtnList = Selection;
			Subscribe();
		}
		#endregion
		#region Override
		/// <summary>
		/// Each button's visibility comes from the model's enabled commands. A button without an
		/// eAddType counts as None and is hidden by the default case. Axis types need at least
		/// ExpertUser permission, compared through their int values.
		/// </summary>
		public override void ShowNext()
		{
			ModelCMDHandler.EnabledCMDs ResCMDState = FColl.Ask.pGetEnabledCMDs();
			foreach (ButtonData item in Selection)
			{
				eAddType key1 = ((item.Data.GetDataPresent(typeof(eAddType)))
					? ((eAddType)(item.Data.GetData(typeof(eAddType))))
					: eAddType.None);
				switch (key1)
				{
					case eAddType.SubTreeJoint:
					case eAddType.TranslationalJoint:
					case eAddType.RotationalJoint:
					case eAddType.RelativeFixedJoint:
					case eAddType.FixedJoint:
						item.Visible = ResCMDState.AddJointEnabled ? Visibility.Visible : Visibility.Collapsed;
						break;
					case eAddType.STLGeometry:
						item.Visible = ResCMDState.AddSTLEnabled ? Visibility.Visible : Visibility.Collapsed;
						break;
					case eAddType.Tool:
					case eAddType.Stock:
						item.Visible = ResCMDState.AddStockToolEnabled ? Visibility.Visible : Visibility.Collapsed;
						break;
					case eAddType.LinearAxis:
					case eAddType.RotaryAxis:
						item.Visible = ((int)FColl.Ask.pGetPermissionLevel() >= (int)ePermissionLevel.ExpertUser) ? Visibility.Visible : Visibility.Collapsed;
						break;
					default:
						item.Visible = Visibility.Collapsed;
						break;
				}
			}
			OnOpRequestUI(eOperation.ChangeEnabled);
		}
		/// <summary>
		/// The chosen type is always stored as addition data first. A button with no child adds the
		/// element at once and passes when the returned value is above -1. A button with a child
		/// just moves on to that child step.
		/// </summary>
		public override bool Validate()
		{
			if (SelectedBtn != null)
			{
				if(SelectedBtn.Data.GetDataPresent(typeof(eAddType)))
				{
					eAddType res = (eAddType)SelectedBtn.Data.GetData(typeof(eAddType));
					FColl.Ask.pSetAdditionData(new ElementAdditionData(res));
					if(SelectedBtn.Child == null)				//only clicked on of top level items
						return (FColl.Do.pAddComplexElement(null) > -1 ? true : false);
					return true;
				}
				else
					Msg = "Selected element data error";
			}
			else
				Msg = "No item is selected!";
			return false;
		}
		#endregion
	}

	class STLSourceSelect : BranchingItemBase
	{
		#region Constructor
		public STLSourceSelect()
		{
			UI = new ButtonSelector();
			(UI as ButtonSelector).BtnList = Selection;
			Subscribe();
		}
		#endregion
		#region Override
		/// <summary>
		/// A button with a child leads to the file route. Otherwise the element is added straight
		/// away, and the step passes when the returned value is above -1.
		/// </summary>
		public override bool Validate()
		{
			if (SelectedBtn != null)
			{
				if (SelectedBtn.Child != null)		//File selected
					return true;
				else                                //generate STL
					return (FColl.Do.pAddComplexElement(null) > -1 ? true : false);
			}
			else
			{
				Msg = "No item is selected!";
				return false;
			}
		}
		#endregion
	}

	class MeasMethodSelect : BranchingItemBase
	{
		public MeasMethodSelect()
		{
			UI = new ButtonSelector();
			(UI as ButtonSelector).BtnList = Selection;
			Subscribe();
		}
		#region Override
		/// <summary>
		/// The method is set in the model before branching. For the three tool-based methods with
		/// more than one tool, the button's child becomes the tool-measure step. With one tool or
		/// none, the child is cleared and pSelectToolRef decides the result. Any other method
		/// passes with its child unchanged.
		/// </summary>
		public override bool Validate()
		{
			if (SelectedBtn != null)
			{
				if (SelectedBtn.Data.GetDataPresent(typeof(eMeasMethod)))
				{
					eMeasMethod res = (eMeasMethod)SelectedBtn.Data.GetData(typeof(eMeasMethod));
					FColl.Do.pSetMeasMethod(res);
					switch(res)
					{
						case eMeasMethod.TouchProbe:
						case eMeasMethod.UniversalSensor:
						case eMeasMethod.Tool:
							if(FColl.Ask.pGetNumOfTools() > 1)
							{
								(SelectedBtn as ButtonData).ChangeChild(ChildToolMeas);
							}
							else
							{
								(SelectedBtn as ButtonData).ChangeChild(null);
								return (FColl.Do.pSelectToolRef() > -1 ? true : false);
							}
							break;
					}
					return true;
				}
				else
					Msg = "Selected element data error";
			}
			else
				Msg = "No item is selected!";
			return false;
		}
		#endregion
		#region Additional methods
		/// <summary>
		/// Has to be called before Validate; otherwise the tool-measure child set there is null.
		/// </summary>
		public void InitOptionalChildren(object iChMeasWithTool, object iChManualMeas)
		{
			ChildToolMeas = iChMeasWithTool;
			ChildManualMeas = iChManualMeas;
		}
		#endregion
		#region Private properties
		private object ChildToolMeas { get; set; } = null;
		private object ChildManualMeas { get; set; } = null;
		#endregion
	}

	/// <summary>
	/// Button selection step whose behavior all comes from BranchingItemBase.
	/// </summary>
	class RotCenterSelect : BranchingItemBase
	{
		#region Constructor
		public RotCenterSelect()
		{
			UI = new ButtonSelector();
			(UI as ButtonSelector).BtnList = Selection;
			Subscribe();
		}
		#endregion
	}
	#endregion
	#region -------------------------------- Sequances -----------------------------------

	/// <summary>
	/// Selection step over sequence paths. HasSelected depends on SelectedPath rather than on the
	/// selected button.
	/// </summary>
	class SequenceSelect : BranchingItemBase
	{
		public override bool HasSelected { get { return SelectedPath != ePath.None; } }
		public ePath SelectedPath { get; protected set; } = ePath.None;

		public SequenceSelect()
		{
			UI = new SequentialSelector();
			(UI as SequentialSelector).SeqList = Selection;
			Subscribe();
		}

		#region Override
		/// <summary>
		/// Each sequencer entry takes its state from PathStates. Every ePath stored on an entry
		/// must be a key there, or the indexer throws. A null dictionary hides all entries. The
		/// selection is cleared before the request is sent, so the HasSelected it reports is false.
		/// </summary>
		public override void ShowNext()
		{
			Dictionary<ePath, eSeqState> PathStates = FColl.Ask.pGetPathStates();
			if (PathStates != null)
			{
				for (int i = 0; i < Selection.Count; ++i)
				{
					if (Selection[i] is SequencerData)
					{
						SequencerData tmpSel = Selection[i] as SequencerData;
						if(tmpSel.Data.GetDataPresent(typeof(ePath)))
							tmpSel.SetState(PathStates[(ePath)tmpSel.Data.GetData(typeof(ePath))]);
					}
				}
			}
			else
			{
				for (int i = 0; i < Selection.Count; ++i)
				{
					if (Selection[i] is SequencerData)
						(Selection[i] as SequencerData).SetState(eSeqState.Hidden);
				}
			}
			ForgetSelected();
			OnOperationRequest(this, new OpEventArgs(this.ID, this.HasSelected, true));
		}
		/// <summary>
		/// Valid only once a child step is attached.
		/// </summary>
		public override bool CheckValidity()
		{
			if (ChildItem == null) return false;
			return true;
		}
		public override bool Validate()
		{
			bool res = CheckValidity();
			if(res == false)
				Msg = "No item is selected!";
			return res;
		}
		/// <summary>
		/// Also clears SelectedPath, so HasSelected turns false.
		/// </summary>
		public override void ForgetSelected()
		{
			base.ForgetSelected();
			SelectedPath = ePath.None;
		}
		/// <summary>
		/// After the base handling, SelectedPath is kept in step with the selected button's ePath.
		/// It becomes None when nothing is selected.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			base.OnOpRequestUI(iRequestedOp, iData);
			if (SelectedBtn != null)
			{
				if (SelectedBtn.Data.GetDataPresent(typeof(ePath)))
					SelectedPath = (ePath)SelectedBtn.Data.GetData(typeof(ePath));
			}
			else
			{
				SelectedPath = ePath.None;
			}
		}
		#endregion
	}

	/// <summary>
	/// Main menu built each time from the operations the selected node offers. Each configured path
	/// adds one button per element ID.
	/// </summary>
	class MainMenuWiz : SequenceSelect
	{
		/// <summary>
		/// Maps each path to the child step its buttons lead to.
		/// </summary>
		private SortedList<ePath, MenuItemBase> _options = new SortedList<ePath, MenuItemBase>();
		public class MainMenuPath
		{
			public readonly ePath Path;
			public readonly MenuItemBase Child;
			public MainMenuPath(ePath iPath, MenuItemBase iChild)
			{
				this.Path = iPath;
				this.Child = iChild;
			}
		}

		/// <summary>
		/// Element ID from the selected button; -1 means none is chosen.
		/// </summary>
		private int ActiveID { get; set; } = -1;

		public MainMenuWiz() 
		{ }
		/// <summary>
		/// Rebuilds the map. If a path is listed twice, the first entry is kept.
		/// </summary>
		public void Init(List<MainMenuPath> iOptions)
		{
			_options = new SortedList<ePath, MenuItemBase>();
			for(int i=0; i<iOptions.Count; ++i)
			{
				if(_options.ContainsKey(iOptions[i].Path) == false)
					_options.Add(iOptions[i].Path, iOptions[i].Child);
			}
		}
		public override void Init(List<ISelectable> iSelection)
		{
			base.Init(iSelection);
		}

		/// <summary>
		/// The button list is rebuilt from scratch. Only paths that are non-empty and have a
		/// configured child are used, and with no node selected the menu is empty. For example,
		/// SetFrame with ElemID [4, 7] adds two buttons tagged 4 and 7.
		/// </summary>
		public override void ShowNext()
		{
			ForgetSelected();

			List<ISelectable> ResultList = new List<ISelectable>();
			NodeBase CurrentNode = FColl.Ask.pGetSelectedNode();
			if(CurrentNode != null)
			{
				foreach (KeyValuePair<ePath, OperationInfo> item in CurrentNode.OpAvailability)
				{
					if (item.Value.NotEmpty)
					{
						if (this._options.ContainsKey(item.Key))
						{
							SequencerData[] seqArr = GetPath(item);
							for (int i = 0; i < seqArr.Length; ++i)
							{
								ResultList.Add(seqArr[i]);
							}
						}
					}
				}

			}
			this.Init(ResultList);
			OnOperationRequest(this, new OpEventArgs(this.ID, this.HasSelected, true));
		}
		/// <summary>
		/// Needs a child step and an element ID. The ID is made the virtual selection, and then
		/// that element's editor data is loaded for the chosen path.
		/// </summary>
		public override bool Validate()
		{
			bool res = base.Validate();
			if (res == true)
			{
				if (ActiveID > -1)
				{
					FColl.Ask.pSetVirtualSelected(ActiveID);
					FColl.Ask.pGetVirtualSelected().ED.GetData(SelectedPath);
				}
				else
					return false;

			}

			return res;
		}

		/// <summary>
		/// The base override already sets SelectedPath. This one also picks up the element ID
		/// stored on the button and resets it to -1 when nothing is selected.
		/// </summary>
		protected override void OnOpRequestUI(eOperation iRequestedOp, object iData = null)
		{
			base.OnOpRequestUI(iRequestedOp, iData);
			if(SelectedBtn != null)
			{
				if (SelectedBtn.Data.GetDataPresent(typeof(ePath)))
					SelectedPath = (ePath)SelectedBtn.Data.GetData(typeof(ePath));
				if (SelectedBtn.Data.GetDataPresent(typeof(int)))
					ActiveID = (int)SelectedBtn.Data.GetData(typeof(int));
			}
			else
			{
				ActiveID = -1;
			}
		}

		#region Private methods
		/// <summary>
		/// ElemID, ExtraTxt and State are read at the same index, so ExtraTxt and State must be at
		/// least as long as ElemID. Each button points at the path's child step and is tagged with
		/// its element ID. The result is null for a path with no child, though the caller checks
		/// for that first.
		/// </summary>
		private SequencerData[] GetPath(KeyValuePair<ePath, OperationInfo> iItem)
		{
			SequencerData[] resItems = null;
			if (_options.ContainsKey(iItem.Key))
			{
				resItems = new SequencerData[iItem.Value.ElemID.Length];
				for (int i=0; i< resItems.Length; ++i)
				{
					resItems[i] = new SequencerData(new ButtonData(this._options[iItem.Key], null, GetButtonText(iItem.Key, iItem.Value.ExtraTxt[i]), ""), iItem.Key);
					resItems[i].Data.SetData(typeof(int), iItem.Value.ElemID[i]);
					resItems[i].SetState(iItem.Value.State[i]);
				}
			}
			return resItems;
		}
		/// <summary>
		/// Unlisted paths get only the extra text. Measure and ExecuteMeasurement both read
		/// "Measure", so any difference between them comes from the extra text.
		/// </summary>
		private string GetButtonText(ePath iPath, string iExtra)
		{
			string res = "";
			switch(iPath)
			{
				case ePath.AddElement:
					res = "Add element";
					break;
				case ePath.Reference:
					res = "Select measurement method";
					break;
				case ePath.SetFrame:
					res = "Set measured point";
					break;
				case ePath.Measure:
					res = "Measure";
					break;
				case ePath.SwapSTL:
					res = "Replace STL";
					break;
				case ePath.ExecuteMeasurement:
					res = "Measure";
					break;
				case ePath.SubtreeMeasurement:
					res = "Measure assembly";
					break;
				case ePath.JointSetDir:
					res = "Set joint axis";
					break;
				case ePath.JointSetLim:
					res = "Set limits";
					break;
				case ePath.JointSetRot:
					res = "Set rotation center";
					break;
				case ePath.SetJointProps:
					res = "Set movement properties";
					break;
			};
			res += iExtra;
			return res;
		}
		#endregion
	}
	#endregion
}
