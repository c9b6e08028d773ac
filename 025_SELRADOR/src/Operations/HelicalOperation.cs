using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.HelicalPanelInputListItem;
using SELRADOR.SubOpData.Patterns;
using System.Collections.Generic;

namespace SELRADOR.Operations
{
	/// <summary>
	/// Helical pocket operation. Panels are geometry, pattern, then roughing (G435), bottom finish
	/// (G436), side finish (G437) and chamfer (G438). Each of these last four starts enabled or
	/// disabled according to its machine parameter.
	/// </summary>
	internal class HelicalOperation : OperationBase
	{
		public override string InternalID => "HELICAL";

		public override string DefaultUserName => lorleToLang.Helical;

		/// <summary>
		/// Builds one geometry group: the circle, radius R (must be greater than 0), the working
		/// plane and the bottom point. When OnlyFeatureGeometries is set, the outer list is
		/// returned empty, so no manual geometry group is offered.
		/// </summary>
		protected override List<List<InputValues>> GeometryInputList()
		{
			string workPlaneAddress = GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString();
			InputValues zeroPointPlane = new InputValues(workPlaneAddress, lorleToLang.WorkingPlane, "G430_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
			string bottomPointAddress = GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString();
			InputValues zeroPointDepth = new InputValues(bottomPointAddress, lorleToLang.BottomPoint, "G430_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
			List<InputValues> circleGroup = new List<InputValues>();
            InputValues circleInput = new InputValues(myG.Pocket_Circle.NewName, lorleToLang.Geometry_Circle, "circle_Geo", lorleToLang.Geometry_CircleHelpText, InputDataTextBox.eValueType.DoubleAny);
			circleGroup.Add(circleInput);
			InputValues radiusInput = new InputValues("R", lorleToLang.Geometry_Radius, "G431_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
			circleGroup.Add(radiusInput);
			circleGroup.Add(zeroPointPlane);
			circleGroup.Add(zeroPointDepth);
			List<List<InputValues>> geometryGroups = new List<List<InputValues>>();
			if (!MachinePostProc.myParams.OnlyFeatureGeometries)
			{
				geometryGroups.Add(circleGroup);
			}
			return geometryGroups;
		}

		public HelicalOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "HelicalOp_inverz";
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			GeometryPanelInput geometryPanelInput = new GeometryPanelInput(new SubPanelCtor("square_Geo", lorleToLang.GeometryHelpText, lorleToLang.Geometry, isOnVision: false, enable: true, iOpData), false, GeometryInputList(), true, GeometryPanelInput.eOperationType.Pocket);
			geometryPanelInput.MyIcon = "geometry";
			AddInputPanel(geometryPanelInput);
			PatternPanelInput patternPanelInput = new PatternPanelInput(new SubPanelCtor("square", lorleToLang.PatternHelpText, lorleToLang.Pattern, isOnVision: false, enable: true, iOpData), PatternPanelInput.eOperationType.Default);
			patternPanelInput.MyIcon = "pattern";
			AddInputPanel(patternPanelInput);
			// The initial enable state of each machining panel comes from the post-processor
			// parameters, not from the operation.
			bool addRoughing = MachinePostProc.myParams.PocketRoughAct;
            HelicalRoughingPanelInput helicalRoughingPanelInput = new HelicalRoughingPanelInput(new SubPanelCtor("G435", lorleToLang.Rough_HelpText, lorleToLang.Rough_Name, isOnVision: true, addRoughing, iOpData));
			helicalRoughingPanelInput.MyIcon = "RoughingG435";
			AddInputPanel(helicalRoughingPanelInput);
			bool addBottom = MachinePostProc.myParams.PocketBottomAct;
            HelicalBottomPanelInput helicalBottomPanelInput = new HelicalBottomPanelInput(new SubPanelCtor("G436", lorleToLang.BottomFinishHelpText, lorleToLang.BottomFinishName, isOnVision: true, addBottom, iOpData));
			helicalBottomPanelInput.MyIcon = "BottomFinishG436";
			AddInputPanel(helicalBottomPanelInput);
			bool addSide = MachinePostProc.myParams.PocketSideAct;
            HelicalSidePanelInput helicalSidePanelInput = new HelicalSidePanelInput(new SubPanelCtor("G437", lorleToLang.SideFinishHelpText, lorleToLang.SideFinishName, isOnVision: true, addSide, iOpData));
			helicalSidePanelInput.MyIcon = "SideFinishG437";
			AddInputPanel(helicalSidePanelInput);
			bool addChamfer = MachinePostProc.myParams.PocketChamferAct;
            SubOpData.PocketPanelInputListItem.PocketChamferPanelInput pocketChamferPanelInput = new SubOpData.PocketPanelInputListItem.PocketChamferPanelInput(new SubPanelCtor("G438", lorleToLang.ChamferHelpText, lorleToLang.ChamferName, isOnVision: true, addChamfer, iOpData));
			pocketChamferPanelInput.MyIcon = "ChampferG438";
			AddInputPanel(pocketChamferPanelInput);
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
