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
		/// code collected separately in text2. If the finish panel is not both enabled and built,
		/// the contour block is wrapped in a GOTO to its N label, so the machine jumps over it.
		/// </summary>
		public override string GenerateNCCode(GenerateNCData genData)
		{
			string text = "";
			text += genData.WorkPieceZHeight;
			string text2 = "";
			int num = -1;
			bool flag = true;
			for (int i = 0; i < InputPanelList.Count; i++)
			{
				if (InputPanelList[i].InputEnable && InputPanelList[i].ControlsAdded)
				{
					if (InputPanelList[i] is ContourPanelInput)
					{
						text2 += InputPanelList[i].GetToolNCCode(genData);
						text2 += InputPanelList[i].GetOperationNCCode();
						num = i;
					}
					else
					{
						string text3 = "";
						text3 += InputPanelList[i].GetToolNCCode(genData);
						text3 += InputPanelList[i].GetOperationNCCode(genData);
						text += text3;
						genData.spNCCode.Add(InputPanelList[i].GetSubPanelNCCode(text3));
						if (InputPanelList[i] is TurnContourPanelInput)
						{
							// Roughing output always ends with coolant off.
							text = text + InputPanelList[i].GetNCCoolantEnd() + "\r\n";
						}
					}
				}
				else if (InputPanelList[i] is TurnContourFinishPanelInput)
				{
					flag = false;
				}
			}
			if (flag)
			{
				text += text2;
				if (!genData.OptimizedRapidPos)
				{
					// Index 2 is the finish panel and index 1 is the roughing panel, following the
					// order set in SetPanels.
					text += InputPanelList[2].GetRapidPos(genData.rapidPos);
				}
				text = text + InputPanelList[2].GetNCCoolantEnd() + "\r\n";
			}
			else
			{
				text = text + "GOTO" + TurnContourGotocounter + "\r\n";
				text += text2;
				text = text + "N" + TurnContourGotocounter + "\r\n";
				if (!genData.OptimizedRapidPos)
				{
					text += InputPanelList[1].GetRapidPos(genData.rapidPos);
				}
			}
			// Requires the contour panel to be enabled and built. Otherwise num stays -1 and this
			// index fails.
			genData.spNCCode.Add(InputPanelList[num].GetSubPanelNCCode(text2));
			return text;
		}
	}
}
