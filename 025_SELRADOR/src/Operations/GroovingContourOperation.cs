/*
 * Defines a grooving operation that offers four groove geometry input groups and builds NC code
 * from three sub-panels. SetPanels adds a geometry panel fed by GeometryInputList, then a roughing
 * panel and a finishing panel. GenerateNCCode reads the approach orders from the roughing and
 * finishing panels and the strategy from the roughing panel at index 1. It asks the geometry panel
 * at index 0 for the roughing and finishing path data, then appends that data to the tool and
 * operation code of each enabled sub-panel after index 0. The trailing rapid position comes from
 * the last enabled roughing or finishing panel unless rapid positioning is optimized.
 */
using System.Collections.Generic;
using CalraDor;
using SELRADOR.InputData;
using SELRADOR.SubOpData;
using System.ComponentModel;
using MiriRel;
using SELRADOR.SubOpData.GroovePanelInputListItem;
using SELRADOR.MachinePostProc;
using PelnoZo;


namespace SELRADOR.Operations
{
	internal class GroovingContourOperation : OperationBase
	{
		/// <summary>
		/// Fixed identifier for every instance, independent of the localized DefaultUserName below.
		/// </summary>
		public override string InternalID
		{
			get
			{
				return "GROOVECONTOUR";
			}
		}
		public override string DefaultUserName
		{
			get
			{
				return lorleToLang.Grooving;
			}
		}

		/// <summary>
		/// Builds four groups of eleven input definitions each: a leading entry (Y1, Y3, Y2, Y6)
		/// followed by entries lettered U, V, A, B, I, J, C, D, O and W. The letters repeat in
		/// every group, so only the storage keys keep them apart: the first group uses bare keys
		/// and the others add the suffix 2, 3 or 4. B must be greater than zero, O and W zero or
		/// more, and every other entry accepts any double.
		/// </summary>
		protected override List<List<InputValues>> GeometryInputList()
		{
			List<InputValues> toolPosInput = new List<InputValues>();
			// The leading entry and U, V and A use the constructor without the extra false
			// argument; every entry from B on passes false.
			InputValues geometryInputs = new InputValues("Y1", lorleToLang.DIN76Ext, "RadGrooveDir1", "", InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("U", lorleToLang.FinishedDiameter, "RadGrooveStartPtX1", lorleToLang.RadGrooveStartXHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("V", OpData.MD.WorkingAxis + " " + lorleToLang.RadGrooveCornerPoint, "RadGrooveStartPtZ1", lorleToLang.RadGrooveStartZHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("A", lorleToLang.RadGrooveDepth, "RadGrooveDepth", lorleToLang.RadGrooveDepthHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			// The B help text joins the width help and the default-value text with a CRLF between
			// them.
			geometryInputs = new InputValues("B", lorleToLang.RadGrooveWidth, false, "RadGrooveLength", lorleToLang.RadGrooveWidthHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleGT0);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("I", lorleToLang.RadGrooveUpperLeft, false, "RadGrooveUL", lorleToLang.RadGrooveUpperLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("J", lorleToLang.RadGrooveUpperRight, false, "RadGrooveUR", lorleToLang.RadGrooveUpperRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("C", lorleToLang.RadGrooveBottomLeft, false, "RadGrooveBL", lorleToLang.RadGrooveBottomLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("D", lorleToLang.RadGrooveBottomRight, false, "RadGrooveBR", lorleToLang.RadGrooveBottomRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("O", lorleToLang.RadGrooveLeftBanking, false, "RadGrooveLBank", lorleToLang.RadGrooveLeftBankingHelpText, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput.Add(geometryInputs);
			geometryInputs = new InputValues("W", lorleToLang.RadGrooveRightBanking, false, "RadGrooveRBank", lorleToLang.RadGrooveRightBankingHelpText, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput.Add(geometryInputs);

			// Same letters and validation as the first group; only the leading entry, its label
			// and the key suffix 2 differ.
			List<InputValues> toolPosInput2 = new List<InputValues>();
			geometryInputs = new InputValues("Y3", lorleToLang.DIN76Int, "RadGrooveDir2", "", InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("U", lorleToLang.FinishedDiameter, "RadGrooveStartPtX2", lorleToLang.RadGrooveStartXHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("V", OpData.MD.WorkingAxis + " " + lorleToLang.RadGrooveCornerPoint, "RadGrooveStartPtZ2", lorleToLang.RadGrooveStartZHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("A", lorleToLang.RadGrooveDepth, "RadGrooveDepth2", lorleToLang.RadGrooveDepthHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("B", lorleToLang.RadGrooveWidth, false, "RadGrooveLength2", lorleToLang.RadGrooveWidthHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleGT0);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("I", lorleToLang.RadGrooveUpperLeft, false, "RadGrooveUL2", lorleToLang.RadGrooveUpperLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("J", lorleToLang.RadGrooveUpperRight, false, "RadGrooveUR2", lorleToLang.RadGrooveUpperRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("C", lorleToLang.RadGrooveBottomLeft, false, "RadGrooveBL2", lorleToLang.RadGrooveBottomLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("D", lorleToLang.RadGrooveBottomRight, false, "RadGrooveBR2", lorleToLang.RadGrooveBottomRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("O", lorleToLang.RadGrooveLeftBanking, false, "RadGrooveLBank2", lorleToLang.RadGrooveLeftBankingHelpText, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput2.Add(geometryInputs);
			geometryInputs = new InputValues("W", lorleToLang.RadGrooveRightBanking, false, "RadGrooveRBank2", lorleToLang.RadGrooveRightBankingHelpText, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput2.Add(geometryInputs);

			List<InputValues> toolPosInput3 = new List<InputValues>();
			geometryInputs = new InputValues("Y2", lorleToLang.AxialFrontGroove, "AxGrooveDir1", "", InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			// Unlike the first two groups, U here is labelled with the machine's first axis name
			// and uses the second help text, and O and W use the second banking labels; the fourth
			// group repeats this.
			geometryInputs = new InputValues("U", OpData.MD.FirstAxis + " " + lorleToLang.RadGrooveCornerPoint, "RadGrooveStartPtX3", lorleToLang.RadGrooveStartXHelpText2, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("V", OpData.MD.WorkingAxis + " " + lorleToLang.RadGrooveCornerPoint, "RadGrooveStartPtZ3", lorleToLang.RadGrooveStartZHelpText2, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("A", lorleToLang.RadGrooveDepth, "RadGrooveDepth3", lorleToLang.RadGrooveDepthHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("B", lorleToLang.RadGrooveWidth, false, "RadGrooveLength3", lorleToLang.RadGrooveWidthHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleGT0);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("I", lorleToLang.RadGrooveUpperLeft, false, "RadGrooveUL3", lorleToLang.RadGrooveUpperLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("J", lorleToLang.RadGrooveUpperRight, false, "RadGrooveUR3", lorleToLang.RadGrooveUpperRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("C", lorleToLang.RadGrooveBottomLeft, false, "RadGrooveBL3", lorleToLang.RadGrooveBottomLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("D", lorleToLang.RadGrooveBottomRight, false, "RadGrooveBR3", lorleToLang.RadGrooveBottomRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("O", lorleToLang.RadGrooveLeftBanking2, false, "RadGrooveLBank3", lorleToLang.RadGrooveLeftBankingHelpText2, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput3.Add(geometryInputs);
			geometryInputs = new InputValues("W", lorleToLang.RadGrooveRightBanking2, false, "RadGrooveRBank3", lorleToLang.RadGrooveRightBankingHelpText2, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput3.Add(geometryInputs);

			List<InputValues> toolPosInput4 = new List<InputValues>();
			geometryInputs = new InputValues("Y6", lorleToLang.AxialBackGroove, "AxGrooveDir2", "", InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("U", OpData.MD.FirstAxis + " " + lorleToLang.RadGrooveCornerPoint, "RadGrooveStartPtX4", lorleToLang.RadGrooveStartXHelpText2, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("V", OpData.MD.WorkingAxis + " " + lorleToLang.RadGrooveCornerPoint, "RadGrooveStartPtZ4", lorleToLang.RadGrooveStartZHelpText2, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("A", lorleToLang.RadGrooveDepth, "RadGrooveDepth4", lorleToLang.RadGrooveDepthHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("B", lorleToLang.RadGrooveWidth, false, "RadGrooveLength4", lorleToLang.RadGrooveWidthHelpText + "\r\n" + lorleToLang.DefaultValue + " " + lorleToLang.RadGrooveToolWidth, InputDataTextBox.eValueType.DoubleGT0);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("I", lorleToLang.RadGrooveUpperLeft, false, "RadGrooveUL4", lorleToLang.RadGrooveUpperLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("J", lorleToLang.RadGrooveUpperRight, false, "RadGrooveUR4", lorleToLang.RadGrooveUpperRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("C", lorleToLang.RadGrooveBottomLeft, false, "RadGrooveBL4", lorleToLang.RadGrooveBottomLeftHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("D", lorleToLang.RadGrooveBottomRight, false, "RadGrooveBR4", lorleToLang.RadGrooveBottomRightHelpText, InputDataTextBox.eValueType.DoubleAny);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("O", lorleToLang.RadGrooveLeftBanking2, false, "RadGrooveLBank4", lorleToLang.RadGrooveLeftBankingHelpText2, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput4.Add(geometryInputs);
			geometryInputs = new InputValues("W", lorleToLang.RadGrooveRightBanking2, false, "RadGrooveRBank4", lorleToLang.RadGrooveRightBankingHelpText2, InputDataTextBox.eValueType.DoubleGE0);
			toolPosInput4.Add(geometryInputs);


			List<List<InputValues>> toolPosInputs = new List<List<InputValues>>();
			// When OnlyFeatureGeometries is true all four groups are still built but none is
			// added, so the geometry panel receives an empty list.
			if (myParams.OnlyFeatureGeometries == false)
			{
				toolPosInputs.Add(toolPosInput);
				toolPosInputs.Add(toolPosInput2);
				toolPosInputs.Add(toolPosInput3);
				toolPosInputs.Add(toolPosInput4);
			}

			return toolPosInputs;
		}

		public GroovingContourOperation(OperationsCtor iOpData) : base(iOpData)
		{
            MyIcon = "RadGrooveInv";
		}


		/// <summary>
		/// Adds the geometry, roughing and finishing panels in that order; GenerateNCCode expects
		/// the geometry panel at index 0 and the roughing panel at index 1 of InputPanelList,
		/// matching this order.
		/// </summary>
		public override void SetPanels(OperationsCtor iOpData)
        {

			// Only the geometry panel receives the input groups from GeometryInputList; all three
			// panels share the key "RadGroove" and the same operation data.
			GrooveGeometry oMyGroovePanel = new GrooveGeometry(new SubPanelCtor("RadGroove",lorleToLang.Geometry, lorleToLang.Geometry, false, true, iOpData), GeometryInputList());
            oMyGroovePanel.MyIcon = "geometry";

			AddInputPanel(oMyGroovePanel);


			Groove_Roughing oMyGroovePanel1 = new Groove_Roughing(new SubPanelCtor("RadGroove", lorleToLang.Rough_Name, lorleToLang.Rough_Name, true, true, iOpData));
			oMyGroovePanel1.MyIcon = "RadGrooveInvRough";


			AddInputPanel(oMyGroovePanel1);

			Groove_Finishing oMyGroovePanel2 = new Groove_Finishing(new SubPanelCtor("RadGroove", lorleToLang.Finishing, lorleToLang.Finishing, true, true, iOpData));
			oMyGroovePanel2.MyIcon = "RadGrooveInvFinish";


			AddInputPanel(oMyGroovePanel2);
		}

		/// <summary>
		/// Collects the path data from the geometry panel first, then walks the sub-panels and
		/// gives each enabled roughing or finishing panel its matching path block after its tool
		/// and operation code.
		/// </summary>
		public override string GenerateNCCode(GenerateNCData genData)
		{
			string roughingSubPanelNCCode = "";
			string finishingSubPanelNCCode = "";
			string rapidPos2 = "";


			// Both orders stay 0 when no roughing or finishing panel exists, because
			// GetApproachAxisOrders overwrites them only when it finds one.
			int iRoughingOrder = 0;
			int iFinishingOrder = 0;
			int iStrategyOrder = -1;

			// If index 0 is not a geometry panel the roughing string stays empty and the finishing
			// string holds at most the roughing panel's finishing data added below.
			if (InputPanelList[0] is GrooveGeometry)
			{
				GrooveGeometry pnlGeometry = InputPanelList[0] as GrooveGeometry;

				GetApproachAxisOrders(ref iRoughingOrder, ref iFinishingOrder);

				// The panel at index 1 must be a Groove_Roughing; its strategy goes with the rough
				// approach order to the geometry panel.
				iStrategyOrder = GetRoughingStrategy(InputPanelList[1]);

				// The roughing block gets its CRLF here, while the finishing block gets one only
				// from the step below.
				roughingSubPanelNCCode = pnlGeometry.GetDataForRoughing(iRoughingOrder, iStrategyOrder) + "\r\n";

				finishingSubPanelNCCode = pnlGeometry.GetDataForFinishing(iFinishingOrder);
			}

			if(InputPanelList[1] is Groove_Roughing)
			{
				Groove_Roughing pnlRoughing = InputPanelList[1] as Groove_Roughing;
				// The roughing panel's GetSHForFinishing output is added to the finishing block
				// even when the roughing panel itself is disabled, so roughing settings still
				// shape the finishing code.
				finishingSubPanelNCCode += " " + pnlRoughing.GetSHForFinishing() + "\r\n";
			}




			string strNCCode = "";
			// The workpiece height text leads the output, before any sub-panel code.
			strNCCode += genData.WorkPieceZHeight;

			// Starts at 1 so the geometry panel emits no block of its own; its data enters only
			// through the roughing and finishing strings.
			for (int i=1;i<InputPanelList.Count; i++)
            {
                // Panels that are disabled or whose controls were never added contribute nothing,
                // neither to strNCCode nor to genData.spNCCode.
                if(InputPanelList[i].InputEnable && InputPanelList[i].ControlsAdded)
                {
                    string whichSubPanelData = "";
					whichSubPanelData += InputPanelList[i].GetToolNCCode(genData);
					whichSubPanelData += InputPanelList[i].GetOperationNCCode();
					if (InputPanelList[i] is Groove_Roughing)
					{
						whichSubPanelData += " " + roughingSubPanelNCCode;
						// rapidPos2 is overwritten by each enabled roughing or finishing panel, so
						// with both enabled and OptimizedRapidPos false the finishing panel's
						// rapid position wins; with only roughing enabled, roughing's is used.
						// With OptimizedRapidPos true it stays empty.
						if (!genData.OptimizedRapidPos)
						{
							rapidPos2 = InputPanelList[i].GetRapidPos(genData.rapidPos);
						}
					}
					else if (InputPanelList[i] is Groove_Finishing)
					{
						whichSubPanelData += " " + finishingSubPanelNCCode;
						if (!genData.OptimizedRapidPos)
						{
							rapidPos2 = InputPanelList[i].GetRapidPos(genData.rapidPos);
						}
					}
					strNCCode += whichSubPanelData;


					// Each enabled panel's full block, including the geometry data appended to it,
					// is also stored separately through GetSubPanelNCCode.
					genData.spNCCode.Add(InputPanelList[i].GetSubPanelNCCode(whichSubPanelData));
				}
			}

			// The rapid position is written once after all panel blocks, not after each one; when
			// it is empty only the CRLF is added.
			strNCCode += rapidPos2 + "\r\n";

			return strNCCode;
		}


		/// <summary>
		/// Expects a Groove_Roughing; for any other type the as cast yields null and the call on it
		/// throws a NullReferenceException.
		/// </summary>
		private int GetRoughingStrategy(SELRADOR.SubOpData.SubOpDataBase inputPanel)
		{
			Groove_Roughing roughPanel = inputPanel as Groove_Roughing;

			return roughPanel.GetRoughingStrategy();
		}

		/// <summary>
		/// Scans every panel instead of fixed indices; if several panels of one kind exist the last
		/// one's order is kept, and if none exists the ref argument keeps its incoming value.
		/// </summary>
		void GetApproachAxisOrders(ref int roughApproach, ref int finishApproach)
		{
			foreach (SubOpDataBase subOpData in InputPanelList)
            {
				#region Rough
				if (subOpData is Groove_Roughing)
				{
					Groove_Roughing myPanel = subOpData as Groove_Roughing;
					roughApproach = myPanel.GetApproachAbandonAxisOrder();
				}
				#endregion Rough
				#region Finish
				if (subOpData is Groove_Finishing)
				{
					Groove_Finishing myPanel = subOpData as Groove_Finishing;
					finishApproach = myPanel.GetApproachAbandonAxisOrder();
				}
				#endregion Finish
			}
		}
	}
	// end of file NCTGROOVEOperation.cs
}
