using CalraDor;
using TelmeDor;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.Patterns;
using System.Collections.Generic;
using static SELRADOR.InputData.InputDataTextBox;

namespace SELRADOR.Operations
{
	/// <summary>
	/// Touch probe operation with a single probe panel. Its NC code comes from that panel, and its
	/// operation lines pass through untouched.
	/// </summary>
	public class TouchProbeOperation : OperationBase
	{
		public override string InternalID => "TOUCHPROBEOPERATION";

		public override string DefaultUserName => lorleToLang.TouchProbe;

		protected override List<List<InputValues>> GeometryInputList()
		{
			string workPlaneAddress = GeometryPanelInput.EWorkingPlaneAddress.workPlane.ToString();
			InputValues zeroPointPlane = new InputValues(workPlaneAddress, lorleToLang.WorkingPlane, "G430_B", lorleToLang.WorkingPlaneHelpText, InputDataTextBox.eValueType.DoubleAny);
			string bottomPointAddress = GeometryPanelInput.EWorkingPlaneAddress.bottomPoint.ToString();
			InputValues zeroPointDepth = new InputValues(bottomPointAddress, lorleToLang.BottomPoint, "G430_Z", lorleToLang.BottomPointHelpText, InputDataTextBox.eValueType.DoubleAny);
			List<InputValues> circleGroup = new List<InputValues>();
			// The geometry id is the fixed word G1110 and the size is entered as diameter D,
			// whereas the other circle operations take a radius.
			InputValues circleInput = new InputValues("G1110", lorleToLang.Geometry_Circle, "circle_Geo", lorleToLang.Geometry_CircleHelpText, InputDataTextBox.eValueType.DoubleAny);
			circleGroup.Add(circleInput);
			InputValues diameterInput = new InputValues("D", lorleToLang.Stock_Diameter, "G431_R", lorleToLang.Geometry_RadiusHelpText, InputDataTextBox.eValueType.DoubleGT0);
			circleGroup.Add(diameterInput);
			circleGroup.Add(zeroPointPlane);
			circleGroup.Add(zeroPointDepth);
			List<List<InputValues>> geometryGroups = new List<List<InputValues>>();
			if (!MachinePostProc.myParams.OnlyFeatureGeometries)
			{
				geometryGroups.Add(circleGroup);
			}
			return geometryGroups;
		}

		public TouchProbeOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "Home";
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			TouchProbePanelInput touchProbePanelInput = new TouchProbePanelInput(new SubPanelCtor("ProbeD", "", "", isOnVision: false, enable: true, iOpData));
			touchProbePanelInput.MyIcon = "ProbeD";
			AddInputPanel(touchProbePanelInput);
		}

		public void AddOperationIds(List<CNCWord> OpIDs, int newBtnId)
		{
		}

		public void UpdateOperationIds(List<CNCWord> OpIDs, int newBtnId)
		{
		}

		public void DeleteThisOpFromList(List<CNCWord> OPIds, int OpName)
		{
		}

		public void RenameThisOpInList(int id, string newName)
		{
		}

		public void ReAddressThisOpInList(List<CNCWord> OPIds, int oldIndex, int newIndex)
		{
		}

		public List<string> GetSelectedOpsList()
		{
			// Requires SetPanels to have run, so that the probe panel is the only entry at index
			// 0.
			return (InputPanelList[0] as TouchProbePanelInput).GetSelectedOps();
		}

		public bool ImportWindowinputs()
		{
			return true;
		}

		/// <summary>
		/// Code is produced panel by panel according to the operation type.
		/// </summary>
		public override string GenerateNCCode(GenerateNCData genData)
		{
			return GenerateNCCodePanelByPanelOpType(genData);
		}

		protected override string DecodeOpLines(string subPanelOpLines, PatternPanelInput patternPanel, GeometryPanelInput geomPanel, bool toolRotation)
		{
			return subPanelOpLines;
		}
	}
}
