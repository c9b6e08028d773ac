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
			string workPlaneAddress = GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString();
			InputValues zeroPointPlane = new InputValues(workPlaneAddress, lorleToLang.WorkingPlane, "G430_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
			string bottomPointAddress = GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString();
			InputValues zeroPointDepth = new InputValues(bottomPointAddress, lorleToLang.BottomPoint, "G430_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
			List<InputValues> circleGroup = new List<InputValues>();
            InputValues circleInput = new InputValues(myG.Step_Circle.NewName, lorleToLang.Geometry_Circle, "circle_Geo", lorleToLang.Geometry_CircleHelpText, InputDataTextBox.eValueType.DoubleAny);
			circleGroup.Add(circleInput);
			InputValues startRadiusInput = new InputValues("O", lorleToLang.StartingRadius, "G431_O", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
			circleGroup.Add(startRadiusInput);
			InputValues finishRadiusInput = new InputValues("R", lorleToLang.FinishedRadius, "G431_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
			circleGroup.Add(finishRadiusInput);
			circleGroup.Add(zeroPointPlane);
			circleGroup.Add(zeroPointDepth);
			List<List<InputValues>> geometryGroups = new List<List<InputValues>>();
			if (!MachinePostProc.myParams.OnlyFeatureGeometries)
			{
				geometryGroups.Add(circleGroup);
			}
			return geometryGroups;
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
			bool addRoughing = MachinePostProc.myParams.StepRoughAct;
            HelicalStepRoughingPanelInput helicalStepRoughingPanelInput = new HelicalStepRoughingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, isOnVision: true, addRoughing, iOpData));
			helicalStepRoughingPanelInput.MyIcon = "RoughingG435";
			AddInputPanel(helicalStepRoughingPanelInput);
			bool addBottom = MachinePostProc.myParams.StepBottomAct;
            HelicalStepBottomPanelInput helicalStepBottomPanelInput = new HelicalStepBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText, lorleToLang.BottomFinishName, isOnVision: true, addBottom, iOpData));
			helicalStepBottomPanelInput.MyIcon = "BottomFinishG436";
			AddInputPanel(helicalStepBottomPanelInput);
			bool addSide = MachinePostProc.myParams.StepSideAct;
            HelicalStepSidePanelInput helicalStepSidePanelInput = new HelicalStepSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.SideFinishName, isOnVision: true, addSide, iOpData));
			helicalStepSidePanelInput.MyIcon = "SideFinishG437";
			AddInputPanel(helicalStepSidePanelInput);
			bool addChamfer = MachinePostProc.myParams.StepChamferAct;
            SubOpData.StepPanelInputListItem.StepChamferPanelInput stepChamferPanelInput = new SubOpData.StepPanelInputListItem.StepChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText, lorleToLang.ChamferName, isOnVision: true, addChamfer, iOpData));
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
