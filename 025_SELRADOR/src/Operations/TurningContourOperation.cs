using AlnoTo;
using SELRADOR.MachinePostProc;
using SELRADOR.SubOpData;
using SELRADOR.SubOpData.ContourPanelInputlistItem;
using SELRADOR.SubOpData.DXFPanelInputListItem;
using SELRADOR.SubOpData.TurnContourPanelInputlisItem;

namespace SELRADOR.Operations
{
	internal class TurningContourOperation : OperationBase
	{
		/// <summary>
		/// Shared by all instances. Each SetPanels call reserves a contour number and a jump label
		/// from it.
		/// </summary>
		private static int TurnContourCounter;

		private int ThisTurnContourCounter;

		private int TurnContourGotocounter = -1;

		public override string InternalID => "TurnContour";

		public override string DefaultUserName => lorleToLang.Contour;

		public TurningContourOperation(OperationsCtor iOpData)
			: base(iOpData)
		{
			MyIcon = "G71_inverz";
		}

		/// <summary>
		/// Example: from 0, this contour gets 2 and the label becomes 3. The next instance gets 5
		/// with label 6, so labels never repeat within a run.
		/// </summary>
		private void SetTurnContourCounter()
		{
			TurnContourCounter += 2;
			ThisTurnContourCounter = TurnContourCounter;
			TurnContourCounter++;
			TurnContourGotocounter = TurnContourCounter;
		}

		public override void SetPanels(OperationsCtor iOpData)
		{
			SetTurnContourCounter();
			ContourPanelInput contourPanelInput = new ContourPanelInput(new SubPanelCtor(DXFPanelInput.dxfHelpIMG, lorleToLang.Contour, lorleToLang.Contour, isOnVision: true, enable: true, iOpData), ThisTurnContourCounter, true, false);
			contourPanelInput.MyIcon = "geometry";
			AddInputPanel(contourPanelInput);
			TurnContourPanelInput turnContourPanelInput = new TurnContourPanelInput(new SubPanelCtor("G71Es", lorleToLang.Rough_Name, lorleToLang.Rough_Name, isOnVision: true, enable: true, iOpData), ThisTurnContourCounter);
			turnContourPanelInput.MyIcon = "G71_inverz";
			AddInputPanel(turnContourPanelInput);
			TurnContourFinishPanelInput turnContourFinishPanelInput = new TurnContourFinishPanelInput(new SubPanelCtor("G70Es", lorleToLang.Finishing, lorleToLang.Finishing, isOnVision: true, enable: true, iOpData));
			turnContourFinishPanelInput.MyIcon = "G70_inverz";
			AddInputPanel(turnContourFinishPanelInput);
		}

		/// <summary>
		/// Output order is: workpiece Z height, then roughing and finishing code, then the contour
		/// code collected separately in contourCode. If the finish panel is not both enabled and built,
		/// the contour block is wrapped in a GOTO to its N label, so the machine jumps over it.
		/// </summary>
		public override string GenerateNCCode(GenerateNCData genData)
		{
			string ncCode = "";
			ncCode += genData.WorkPieceZHeight;
			string contourCode = "";
			int contourPanelIndex = -1;
			bool finishEnabled = true;
			for (int i = 0; i < InputPanelList.Count; i++)
			{
				if (InputPanelList[i].InputEnable && InputPanelList[i].ControlsAdded)
				{
					if (InputPanelList[i] is ContourPanelInput)
					{
						contourCode += InputPanelList[i].GetToolNCCode(genData);
						contourCode += InputPanelList[i].GetOperationNCCode();
						contourPanelIndex = i;
					}
					else
					{
						string panelCode = "";
						panelCode += InputPanelList[i].GetToolNCCode(genData);
						panelCode += InputPanelList[i].GetOperationNCCode(genData);
						ncCode += panelCode;
						genData.spNCCode.Add(InputPanelList[i].GetSubPanelNCCode(panelCode));
						if (InputPanelList[i] is TurnContourPanelInput)
						{
							// Roughing output always ends with coolant off.
							ncCode = ncCode + InputPanelList[i].GetNCCoolantEnd() + "\r\n";
						}
					}
				}
				else if (InputPanelList[i] is TurnContourFinishPanelInput)
				{
					finishEnabled = false;
				}
			}
			if (finishEnabled)
			{
				ncCode += contourCode;
				if (!genData.OptimizedRapidPos)
				{
					// Index 2 is the finish panel and index 1 is the roughing panel, following the
					// order set in SetPanels.
					ncCode += InputPanelList[2].GetRapidPos(genData.rapidPos);
				}
				ncCode = ncCode + InputPanelList[2].GetNCCoolantEnd() + "\r\n";
			}
			else
			{
				ncCode = ncCode + "GOTO" + TurnContourGotocounter + "\r\n";
				ncCode += contourCode;
				ncCode = ncCode + "N" + TurnContourGotocounter + "\r\n";
				if (!genData.OptimizedRapidPos)
				{
					ncCode += InputPanelList[1].GetRapidPos(genData.rapidPos);
				}
			}
			// Requires the contour panel to be enabled and built. Otherwise contourPanelIndex stays -1 and this
			// index fails.
			genData.spNCCode.Add(InputPanelList[contourPanelIndex].GetSubPanelNCCode(contourCode));
			return ncCode;
		}
	}
}
