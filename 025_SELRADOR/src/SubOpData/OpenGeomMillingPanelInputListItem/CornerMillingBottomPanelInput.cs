/*
 * Defines the input panel for corner milling to the bottom, with an end mill as the default tool,
 * and produces its roughing NC code. AddControls adds the tool fields first, then direction,
 * radial depth, clearance and side allowance, and lets the base class add its controls last.
 * GetCornerOperationNCCode reads these values and picks a generator by the first letter of the
 * geometry's first address: P, C or T. For C and T it first checks tool size, allowance and radius
 * against the geometry, and it reports the resulting error code through CheckGenerationError.
 */
namespace SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using AlnoTo.Direct.Channel;
	using static AlnoTo.Direct.Channel.ToolSolid;
	using SELRADOR.MachinePostProc;
	using SELRADOR.InputData;

	/// <summary>Provide all window(inputs) the user of this specific operation can access</summary>
	public class CornerMillingBottomPanelInput : OpenGeomMillingPanelInputBase
	{
		public CornerMillingBottomPanelInput(SubPanelCtor iSpCTor)
			: base(iSpCTor)
		{
		}

		/// <summary>
		/// Each name serves as a WindowInput key through ToString. DOWN and UP are also the words
		/// that the direction combo stores.
		/// </summary>
		public enum EAddresses
        {
			clearance = 0, workPlane, bottomPoint, startFirstAx, startSecondAx, endFirstAx, endSecondAx, DepthOfCutRadial,
			offSet, Radius, depthOfCut, Direction, DOWN, UP
		}
        public override string SubOperationId { get ; set; } = "CornerMillingBottomPanelInput";

        public override eToolSolidType DefaultToolType { get { return eToolSolidType.EndMill; } }

        public override void AddControls(bool iEnabled)
		{
			AddToolInputControls();

            //millingDirection 
            InputDataComboBox millingDirectionComboBox = new InputDataComboBox(
				EAddresses.Direction.ToString(),
				lorleToLang.MillingDirection,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Operation,
				new ComboListItemBase[] { 
					new ComboListItemBase (lorleToLang.DownMilling, 
						EAddresses.DOWN.ToString(), 
						true, 
						"downmilling",
						lorleToLang.DownMillingHelpText),
					new ComboListItemBase (lorleToLang.UpMilling,
						EAddresses.UP.ToString(),
						true,
						"upmilling",
						lorleToLang.UpMillingHelpText) });
			AddInputControl(millingDirectionComboBox);

            //depthOfCutRadial
            InputDataTextBox depthOfCutRadialTextBox = new InputDataTextBox(
				EAddresses.DepthOfCutRadial.ToString(),
				lorleToLang.DepthOfCutRadial + " [%]",
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Operation,
				false,
				false,
				true,
				false,
				false,
				"G424_I",
				lorleToLang.DepthOfCutRadialHelpText,
				InputDataTextBox.eValueType.DoubleGT0,
				InputDataTextBox.eMaxValueType.DoubleLE100);
			AddInputControl(depthOfCutRadialTextBox);

			//clearance
			InputDataTextBox clearanceTextBox = new InputDataTextBox(
				EAddresses.clearance.ToString(),
				lorleToLang.AmountofClearance,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Operation,
				false,
				false,
				true,
				false,
				false,
				"G435_M",
				lorleToLang.AmountofClearanceHelpText,
				InputDataTextBox.eValueType.DoubleGT0);    //bottom plane(clearance) also must not be "0"
			AddInputControl(clearanceTextBox);

			// Offset
			InputDataTextBox offsetTextBox = new InputDataTextBox(
				EAddresses.offSet.ToString(),
				lorleToLang.Side_Allowance,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Operation,
				false,
				false,
				false,
				false,
				false,
				"lorleTo_LOGO",
				lorleToLang.Side_AllowanceHelpText,
				InputDataTextBox.eValueType.DoubleGE0);
			// The side allowance defaults to 0 and may be 0.
			offsetTextBox.NCValue = "0";
			AddInputControl(offsetTextBox);

			SetControlsEnable(iEnabled);

			base.AddControls(iEnabled);
		}

		public override string GetCornerOperationNCCode(List<List<CNCWord>> geometryLine)
		{
			int xTopIndex = -1;
			int yTopIndex = -1;
			int xPointIndex = -1;
			int bottomPointIndex = -1;
			// AssignIndexes fills in the positions, within the first geometry line, of the two top
			// values, the point value and the bottom point.
			AssignIndexes(geometryLine, ref xTopIndex, ref yTopIndex, ref xPointIndex, ref bottomPointIndex);

			// The geometry type is the first character of the first word's address.
			var geomType = geometryLine[0][0].Address.ToString().Substring(0, 1);

			string roughMillCode = string.Empty;

			double toolDiameter = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.ToolAddresses.Diameter.ToString()].NCValue);

			// Radial depth is a percentage of the tool diameter; for example, 40 % of a 10 mm tool
			// gives 4 mm.
			double depthOfCut = Reader.ToDoubleFromString(WindowInput[EAddresses.DepthOfCutRadial.ToString()].NCValue) * toolDiameter / 100.0;//convert depthOfCut % to mm

			double offset = Reader.ToDoubleFromString(WindowInput[EAddresses.offSet.ToString()].NCValue);

			double clearance = Reader.ToDoubleFromString(WindowInput[EAddresses.clearance.ToString()].NCValue);

			string millDirection = WindowInput[EAddresses.Direction.ToString()].NCWord;

			string finishingDia  = "-1";//there is no finishing tool here

			// A radial depth above 70 % only shows a warning, and type P never warns; the code is
			// still generated.
			if ((Reader.ToDoubleFromString(WindowInput[EAddresses.DepthOfCutRadial.ToString()].NCValue) / 100.0 > 0.7) && geomType != "P")
			{
				ShowMessageBoxEventFire(this, new EventArgs(), PanelName, 
					String.Concat(lorleToLang.Message_RestMaterialWarning, " 70%"));
			}
			// The P generator sets this error code by ref, while C and T set it from their own
			// checks below. An unmatched letter leaves No and an empty code.
			EErrors returnedErrorCode = EErrors.No;

			switch (geomType)
			{
				case "P":
				{
                    OneSideMillingCode millingCode = new OneSideMillingCode(this.AxS);
                    roughMillCode = millingCode.GetOneSideBottomFinishCode(
						geometryLine, 
						toolDiameter,
						depthOfCut, 
						finishingDia, 
						offset, 
						clearance,
						millDirection, 
						ref returnedErrorCode);
					break;
				}
				case "C":
				{
					// The checks run in order, and the first failure stops with empty code. They
					// are: point value below the tool radius, allowance above half of either top
					// value, and point value above either top value.
					if (Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) < toolDiameter / 2.0)
					{
						returnedErrorCode = EErrors.LargeToolError;
						break;
					}
					if ((offset > Reader.ToDoubleFromString(geometryLine[0][yTopIndex].Value) / 2.0)
						|| offset > (Reader.ToDoubleFromString(geometryLine[0][xTopIndex].Value) / 2.0))
					{
						returnedErrorCode = EErrors.OffsetError;
						break;
					}
					if (Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) > Reader.ToDoubleFromString(geometryLine[0][xTopIndex].Value) ||
						Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) > (Reader.ToDoubleFromString(geometryLine[0][yTopIndex].Value)))
					{
						returnedErrorCode = EErrors.RadiusError;
						break;
					}
                    TwoSideMillingCode millingCode = new TwoSideMillingCode(this.FirstAxis, this.SecondAxis,this.WorkingAxis);
                    roughMillCode = millingCode.GetTwoSideRoughCode(
						geometryLine, toolDiameter, depthOfCut,
						finishingDia, offset, 0, clearance,
						millDirection);
					break;
				}
				case "T":
				{
					// T uses the same order, except the allowance check subtracts the allowance
					// from the point value and the radius limit is half of each top value. For
					// example, tool 10, point 8 and allowance 4 give 4 < 5, which is an
					// OffsetError.
					if (Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) < toolDiameter / 2.0)
					{
						returnedErrorCode = EErrors.LargeToolError;
						break;
					}
					if ((Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) - offset) < toolDiameter / 2.0)
					{
						returnedErrorCode = EErrors.OffsetError;
						break;
					}
					if ((Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) > (Reader.ToDoubleFromString(geometryLine[0][xTopIndex].Value) / 2.0))
						|| (Reader.ToDoubleFromString(geometryLine[0][xPointIndex].Value) > (Reader.ToDoubleFromString(geometryLine[0][yTopIndex].Value) / 2.0)))
					{
						returnedErrorCode = EErrors.RadiusError;
						break;
					}
                   ThreeSideMillingCode millingCode = new ThreeSideMillingCode(this.FirstAxis, this.SecondAxis, this.WorkingAxis);
                    roughMillCode = millingCode.GetThreeSideRoughCode(
						geometryLine, 
						toolDiameter,
						depthOfCut,
						finishingDia,
						offset,
						0, 
						clearance,
						millDirection);
					break;
				}
			}

			// Runs for every type, including after a failed check, where the returned string is
			// empty.
			CheckGenerationError(returnedErrorCode);

			return roughMillCode;
		}

	   
	}
}
