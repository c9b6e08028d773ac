using AlnoTo.Common;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using System.Collections.Generic;

namespace SELRADOR.Operations
{
	internal class ContourRoughingOperation : ContourOperationBase
	{
		public override string InternalID => "CONTOURROUGHINGOPERATION";

		public override string DefaultUserName => lorleToLang.Contour;

		public ContourRoughingOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "pocketcontour_inverz";
		}

		/// <summary>
		/// The default direction is always disabled. The axial and radial Y directions open only in
		/// tester mode.
		/// </summary>
		protected override void SetEnabledDirections(ref SortedList<ECuttingDirection, bool> directionList)
		{
			directionList[ECuttingDirection.Default] = false;
			if (MachinePostProc.myParams.mySELRADORTester)
			{
				directionList[ECuttingDirection.Axial12_1] = true;
				directionList[ECuttingDirection.AxialY] = true;
				directionList[ECuttingDirection.RadialY] = true;
			}
		}

		/// <summary>
		/// Base panels come first, then panels are inserted at the front: the pocket contour at 0,
		/// the optional step contour at 1, and the pattern right after them. The pocket-changed
		/// wiring runs last, once all of these are in the list.
		/// </summary>
		public override void SetPanels(OperationsCtor iOpData)
		{
			base.SetPanels(iOpData);
			ContourPanelInput contourPanelInput = new ContourPanelInput(new SubPanelCtor(DXFPanelInput.dxfHelpIMG, lorleToLang.Pocket_DefaultName, lorleToLang.Pocket_DefaultName, isOnVision: true, enable: true, iOpData), -1, false, false);
			contourPanelInput.MyIcon = "geometry";
			InputPanelList.Insert(0, contourPanelInput);
			int patternIndex = 1;
			// The step contour panel is added only when this option check passes. When it is, the
			// pattern index moves from 1 to 2.
			if (State.CheckOption(10, 15, 3))
			{
				ContourPanelInput stepContourPanelInput = new ContourPanelInput(new SubPanelCtor(DXFPanelInput.dxfHelpIMG, lorleToLang.Step_DefaultName, lorleToLang.Step_DefaultName, isOnVision: true, enable: true, iOpData), -1, false, true);
				stepContourPanelInput.MyIcon = "geometry";
				InputPanelList.Insert(1, stepContourPanelInput);
				patternIndex++;
			}
			PatternPanelInput patternPanelInput = new PatternPanelInput(new SubPanelCtor("square", lorleToLang.PatternHelpText, lorleToLang.Pattern, isOnVision: false, enable: true, iOpData), PatternPanelInput.eOperationType.Contour);
			patternPanelInput.MyIcon = "pattern";
			InputPanelList.Insert(patternIndex, patternPanelInput);
			AddPocketChangedEventToPanels();
		}
	}
}
