using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.HelicalStepPanelInputListItem;
using SELRADOR.SubOpData.Patterns;
using System.Collections.Generic;

namespace SELRADOR.Operations
{
	/// <summary>
	/// Helical step operation. It mirrors the helical pocket but has its own step machine
	/// parameters, its own step panel types and the HelicalStep geometry type.
	/// </summary>
	internal class HelicalStepOperation : OperationBase
	{
		public override string InternalID => "HELICALSTEP";

		public override string DefaultUserName => lorleToLang.Helical + " " + lorleToLang.Step_DefaultName;

		/// <summary>
		/// Unlike the helical pocket, this takes two radii: a starting radius O and a finished
		/// radius R, both greater than 0. The working plane and bottom point still come last. With
		/// OnlyFeatureGeometries set, the list is empty.
		/// </summary>
		protected override List<List<InputValues>> GeometryInputList()
		{
			string iAddress = GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString();
			InputValues item = new InputValues(iAddress, lorleToLang.WorkingPlane, "G430_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
			string iAddress2 = GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString();
			InputValues item2 = new InputValues(iAddress2, lorleToLang.BottomPoint, "G430_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
			List<InputValues> list2 = new List<InputValues>();
            InputValues item3 = new InputValues(myG.Step_Circle.NewName, lorleToLang.Geometry_Circle, "circle_Geo", lorleToLang.Geometry_CircleHelpText, InputDataTextBox.eValueType.DoubleAny);
			list2.Add(item3);
			InputValues item4 = new InputValues("O", lorleToLang.StartingRadius, "G431_O", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
			list2.Add(item4);
			InputValues item5 = new InputValues("R", lorleToLang.FinishedRadius, "G431_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
			list2.Add(item5);
			list2.Add(item);
			list2.Add(item2);
			List<List<InputValues>> list3 = new List<List<InputValues>>();
			if (!MachinePostProc.myParams.OnlyFeatureGeometries)
			{
				list3.Add(list2);
			}
			return list3;
		}

		public HelicalStepOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "HelicalStepOp_inverz";
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			// The HelicalStep operation type, rather than Pocket, tells the geometry panel to
			// treat the circle as a step.
			GeometryPanelInput geometryPanelInput = new GeometryPanelInput(new SubPanelCtor("square_Geo", lorleToLang.GeometryHelpText, lorleToLang.Geometry, isOnVision: false, enable: true, iOpData), false, GeometryInputList(), true, GeometryPanelInput.eOperationType.HelicalStep);
			geometryPanelInput.MyIcon = "geometry";
			AddInputPanel(geometryPanelInput);
			PatternPanelInput patternPanelInput = new PatternPanelInput(new SubPanelCtor("square", lorleToLang.PatternHelpText, lorleToLang.Pattern, isOnVision: false, enable: true, iOpData), PatternPanelInput.eOperationType.Default);
			patternPanelInput.MyIcon = "pattern";
			AddInputPanel(patternPanelInput);
			bool enable = MachinePostProc.myParams.StepRoughAct;
            HelicalStepRoughingPanelInput helicalStepRoughingPanelInput = new HelicalStepRoughingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, isOnVision: true, enable, iOpData));
			helicalStepRoughingPanelInput.MyIcon = "RoughingG435";
			AddInputPanel(helicalStepRoughingPanelInput);
			bool enable2 = MachinePostProc.myParams.StepBottomAct;
            HelicalStepBottomPanelInput helicalStepBottomPanelInput = new HelicalStepBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText, lorleToLang.BottomFinishName, isOnVision: true, enable2, iOpData));
			helicalStepBottomPanelInput.MyIcon = "BottomFinishG436";
			AddInputPanel(helicalStepBottomPanelInput);
			bool enable3 = MachinePostProc.myParams.StepSideAct;
            HelicalStepSidePanelInput helicalStepSidePanelInput = new HelicalStepSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.SideFinishName, isOnVision: true, enable3, iOpData));
			helicalStepSidePanelInput.MyIcon = "SideFinishG437";
			AddInputPanel(helicalStepSidePanelInput);
			bool enable4 = MachinePostProc.myParams.StepChamferAct;
            SubOpData.StepPanelInputListItem.StepChamferPanelInput stepChamferPanelInput = new SubOpData.StepPanelInputListItem.StepChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText, lorleToLang.ChamferName, isOnVision: true, enable4, iOpData));
			stepChamferPanelInput.MyIcon = "ChampferG438";
			AddInputPanel(stepChamferPanelInput);
		}

		/// <summary>
		/// The sub-panel lines are returned unchanged. The pattern, geometry and tool rotation
		/// arguments are not applied to them here.
		/// </summary>
		protected override string DecodeOpLines(string subPanelOpLines, PatternPanelInput patternPanel, GeometryPanelInput geomPanel, bool toolRotation)
		{
			return subPanelOpLines;
		}

		protected override string CreateGeometryLine(List<CNCWord> geometryLinegeomId, bool workWithW, PatternPositions patternPositions)
		{
			string geometryLine = base.CreateGeometryLine(geometryLinegeomId, workWithW, patternPositions.GetRotVal());
			int iWordValue = 1;
			if (workWithW)
			{
				iWordValue *= 5;
			}
			return geometryLine + " I" + iWordValue;
		}
	}
}
