/*
 * Builds the input panel for laser contour cutting and turns its values into NC code. AddControls
 * adds the laser tool fields first, then the shared contour fields from the base class, then the
 * panel's own operation fields, and finally hooks the contour-type combo so its handler sets which
 * fields are visible. Any edit to peak power, pulse frequency, pulse duty or feed recomputes the
 * read-only display fields (average power, peak-power percent, beam diameter and overlap) through
 * LaserInputData. GetOperationNCCode walks every converted contour. For each one it adds approach
 * and leave moves, turns arcs into lines, and emits tool selection, optional suction commands, a
 * piercing block and the cutting moves.
 */
namespace SELRADOR.SubOpData.LaserPanelInputListItem
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using SELRADOR.MachinePostProc;
	using SELRADOR.SubOpData.StartPanelInputListItem;
	using SELRADOR.SubOpData.OpenGeomMillingPanelInputListItem;
	using SELRADOR.SubOpData.ContourPanelInputlistItem;
	using SELRADOR.InputData;
	using AlnoTo.Direct.Channel;

	public class LaserPanelInput : ContourFinishingPanelBase
	{
		public LaserPanelInput(SubPanelCtor iSpCtor)
			: base(iSpCtor, false)
		{
		}

		public override string SubOperationId { get; set; } = "LaserPanel";

		private string firstPoint = "";
		public string GetFirstPoint { get { return firstPoint; } }

		#region Private Input Methods

		/// <summary>
		/// The contour-type handler is attached only after every control exists, because it reads
		/// and hides fields such as NrOfPasses and G4142 through WindowInput.
		/// </summary>
		public override void AddControls(bool iEnabled)
		{
			AddLaserInputControls();

			base.AddControls(iEnabled);

			// G4142 (contour tracking), Left or right connect
			InputDataComboBox g4142ComboBox = new InputDataComboBox(
				EAddresses.G4142.ToString(),
				lorleToLang.ContourTracking,
				InputDataBase.eLinkType.NCNOTDirectAddress,
				InputDataBase.eTagType.Operation,
				GetLaserG41G42Values(true),
				GetLaserG41G42Values(false), false);
			AddInputControl(g4142ComboBox);

			// The clearance is the working-axis height written, comma turned to dot, in the first
			// G0 move of each contour, and it must be greater than zero.
			InputDataTextBox clearanceTextBox = new InputDataTextBox(
				EAddresses.Clearance.ToString(),
				lorleToLang.AmountofClearance,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Operation,
				false,
				false,
				true,
				false,
				false,
				"G424_C",
				lorleToLang.AmountofClearanceHelpText,
				InputDataTextBox.eValueType.DoubleGT0);    //bottom plane(clearance) also must not be "0"
			AddInputControl(clearanceTextBox);
			//Nr Of passes
			InputDataTextBox nrOfPassesTextBox = new InputDataTextBox(
				EAddresses.NrOfPasses.ToString(),
				lorleToLang.Laser_NumberOfPasses,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Operation,
				false,
				false,
				true,
				false,
				false,
				"abandon_radius",
				lorleToLang.Laser_NumberOfPassesHelpTxt +
					"\r\n" + lorleToLang.DefaultValue + " " + 1,
				InputDataTextBox.eValueType.DoubleGT0);
			// Defaults to one pass. GetOperationNCCode passes this count to the approach and leave
			// builder, and the contour-type handler hides the field for open contours.
			nrOfPassesTextBox.NCValue = "1";

			AddInputControl(nrOfPassesTextBox);
			// Suction
			if (myParams.LaserAdditionalParams1 != "")
			{
				// This switch exists only when the settings hold a command string for it.
				// GetOperationNCCode writes that string when the switch word is "1", so when the
				// switch is absent no suction line is written.
				InputDataSwitch suctionLaserSwitch = new InputDataSwitch(
					ContourFinishingPanelBase.EAddresses.AdditionalLaserParam1.ToString(),
					lorleToLang.LaserSuction,
					InputDataBase.eLinkType.NCNOTDirectAddress,
					InputDataBase.eTagType.Geometry,
					"None",
					"None",
					true);
				AddInputControl(suctionLaserSwitch);
				// Starts off, so no suction command is emitted unless the user turns it on.
				suctionLaserSwitch.Checked = false;
			}
			// Table Suction
			if (myParams.LaserAdditionalParams2 != "")
			{
				// Table suction follows the same pattern, tied to the second additional command
				// string.
				InputDataSwitch suctionTableSwitch = new InputDataSwitch(
					ContourFinishingPanelBase.EAddresses.AdditionalLaserParam2.ToString(),
					lorleToLang.TableSuction,
					InputDataBase.eLinkType.NCNOTDirectAddress,
					InputDataBase.eTagType.Geometry,
					"None",
					"None",
					true);
				AddInputControl(suctionTableSwitch);
				suctionTableSwitch.Checked = false;
			}
			//Assign events after controls initialized
			if (WindowInput != null)
			{
				// The handler is attached only when WindowInput has a contour-type entry and that
				// entry is a combo box.
				if (WindowInput.ContainsKey(ContourFinishingPanelBase.EAddresses.ContourType.ToString()))
				{
					if (WindowInput[ContourFinishingPanelBase.EAddresses.ContourType.ToString()] is InputDataComboBox)
					{
						((InputDataComboBox)WindowInput[ContourFinishingPanelBase.EAddresses.ContourType.ToString()]).InputChangeValue +=
							new InputDataComboBox.InputChangeEvent(contourType_InputChangeValue);
					}
				}
			}
			//Init "visible" status by reassigning value
			((InputDataComboBox)WindowInput[ContourFinishingPanelBase.EAddresses.
				ContourType.ToString()]).SelectedIndex = -1;
			((InputDataComboBox)WindowInput[ContourFinishingPanelBase.EAddresses.
				ContourType.ToString()]).SelectedIndex = 0;

			// The selection was just set to -1 and then 0. The second change fires the
			// contour-type handler with a real item even when index 0 was already selected, so
			// visibility and labels match the first contour type before the drawing is refreshed.
			RefreshDrawingInput(WindowInput);
		}


		/// <summary>
		/// Create window inputs
		/// </summary>
		protected void AddLaserInputControls()
		{
			// All fields here are tagged as tool data. Peak power, frequency and feed may be 0.
			// Duty and peak-power percent must lie above 0 and at most 100. Average power has its
			// upper limit set by its max-value type.
			InputDataTextBox peakPowerTextBox = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.PeakPow.ToString(),
				lorleToLang.Laser_PeakPower,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				lorleToLang.Laser_PeakPowerHelpText,
				InputDataTextBox.eValueType.DoubleGE0);
			AddInputControl(peakPowerTextBox);

			InputDataTextBox peakPowerPercentTextBox = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.PeakPowPercent.ToString(),
				lorleToLang.Laser_PeakPowerPercent,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				"",
				InputDataTextBox.eValueType.DoubleGT0,
				InputDataTextBox.eMaxValueType.DoubleLE100);
			AddInputControl(peakPowerPercentTextBox);

			InputDataTextBox laserBeamDiamTextBox = new InputDataTextBox(
					SubOpDataBase.LaserAddresses.LaserBeamDiam.ToString(),
					lorleToLang.Laser_BeamDiam,
					InputDataBase.eLinkType.NCDirectAddress,
					InputDataBase.eTagType.Tool,
					false,
					false,
					true,
					false,
					false,
					"lorleTo_LOGO",
					"",
					InputDataTextBox.eValueType.DoubleGT0);
			AddInputControl(laserBeamDiamTextBox);

			InputDataTextBox pulseFreqTextBox = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.PulseFreq.ToString(),
				lorleToLang.Laser_PulseFreq,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				lorleToLang.Laser_PulseFreqHelpText,
				InputDataTextBox.eValueType.DoubleGE0);
			AddInputControl(pulseFreqTextBox);

			InputDataTextBox pulseDutyTextBox = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.PulseDuty.ToString(),
				lorleToLang.Laser_PulseDuty,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				lorleToLang.Laser_PulseDutyHelpText,
				InputDataTextBox.eValueType.DoubleGT0,
				InputDataTextBox.eMaxValueType.DoubleLE100);
			AddInputControl(pulseDutyTextBox);

			InputDataTextBox feedTextBox = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.Feed.ToString(),
				lorleToLang.Tool_Feed + " [mm/min]",
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				lorleToLang.Laser_Tool_FeedHelpText,
				InputDataTextBox.eValueType.DoubleGE0);
			AddInputControl(feedTextBox);

			InputDataTextBox avgPowerText = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.AvgPower.ToString(),
				lorleToLang.Laser_CheckAvgPower,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				"",
				InputDataTextBox.eValueType.DoubleGT0,
				InputDataTextBox.eMaxValueType.DoubleSettingsIniValue);
			AddInputControl(avgPowerText);

			InputDataTextBox lasOverlapText = new InputDataTextBox(
				SubOpDataBase.LaserAddresses.LasOverlap.ToString(),
				lorleToLang.Laser_Overlap,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				"",
				InputDataTextBox.eValueType.DoubleAny);
			AddInputControl(lasOverlapText);

			// The diameter is taken from the tool table when the control is created. GetLaserDiam
			// also disables the four display fields, so it must run only after all of them have
			// been added above.
			laserBeamDiamTextBox.NCValue = this.GetLaserDiam().ToString();
			// Peak power has two handlers. The full recomputation is subscribed first, and the
			// percent-only update second, so the second writes the percent again from the same
			// inputs.
			peakPowerTextBox.InputTextChangedValue +=
					new InputDataTextBox.InputTextChangedEvent(LaserInput_InputChangeValue);
			peakPowerTextBox.InputTextChangedValue +=
					new InputDataTextBox.InputTextChangedEvent(PeakPow_InputChangeValue);
			pulseFreqTextBox.InputTextChangedValue +=
					new InputDataTextBox.InputTextChangedEvent(LaserInput_InputChangeValue);
			pulseDutyTextBox.InputTextChangedValue +=
					new InputDataTextBox.InputTextChangedEvent(LaserInput_InputChangeValue);
			feedTextBox.InputTextChangedValue +=
					new InputDataTextBox.InputTextChangedEvent(LaserInput_InputChangeValue);

			// These four fields are outputs of LaserInput_InputChangeValue and are kept read-only.
			avgPowerText.Enabled = false;
			peakPowerPercentTextBox.Enabled = false;
			lasOverlapText.Enabled = false;
			laserBeamDiamTextBox.Enabled = false;
		}


		/// <summary>
		/// Read/write inputs
		/// </summary>
		private void LaserInput_InputChangeValue(object sender, EventArgs e)
		{
			// The values are recomputed only when all four inputs pass validation. Otherwise, or
			// when CalcLaserInputData returns false, average power and overlap are cleared and the
			// display fields are disabled.
			if (ValidateWindowinput(SubOpDataBase.LaserAddresses.PeakPow.ToString()) &&
				ValidateWindowinput(SubOpDataBase.LaserAddresses.PulseFreq.ToString()) &&
				ValidateWindowinput(SubOpDataBase.LaserAddresses.Feed.ToString()) &&
				ValidateWindowinput(SubOpDataBase.LaserAddresses.PulseDuty.ToString()))
			{
				// all values are filled in
				LaserInputData laserInput = new LaserInputData();
				double avgLaserPower = 0;
				double laserBeamDiam = 0;
				double peakPower = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.LaserAddresses.PeakPow.ToString()].NCValue);
				double pulseFreq = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.LaserAddresses.PulseFreq.ToString()].NCValue);
				// Feed is entered in mm/min, so dividing by 60 gives mm/s; for example, 1200
				// mm/min becomes 20.
				double feed = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.LaserAddresses.Feed.ToString()].NCValue) / 60;
				double pulseDuration = Reader.ToDoubleFromString(WindowInput[SubOpDataBase.LaserAddresses.PulseDuty.ToString()].NCValue);
				double outputAvgLaserPower = 0;
				double laserOverlap = 0;
				// The reference power is the configured peak power, used only when neither
				// configured power is -1. Otherwise it stays 0, and on success the percent field
				// is written empty.
				if (myParams.LaserAveragePower != -1 && myParams.LaserPeakPower != -1)
				{
					double settingsIniAvgLaserPower = myParams.LaserAveragePower;//can't be -1
					double settingsIniPeakPower = myParams.LaserPeakPower;//can't be -1
					avgLaserPower = settingsIniPeakPower;
				}
				// The beam diameter is reread from the tool table on each change rather than taken
				// from the disabled field.
				laserBeamDiam = this.GetLaserDiam();
				if (laserInput.CalcLaserInputData(ref outputAvgLaserPower, ref laserOverlap, avgLaserPower, laserBeamDiam, peakPower, pulseFreq, feed, pulseDuration))
				{
					WindowInput[SubOpDataBase.LaserAddresses.AvgPower.ToString()].NCValue = outputAvgLaserPower.ToString();
					WindowInput[SubOpDataBase.LaserAddresses.LaserBeamDiam.ToString()].NCValue = laserBeamDiam.ToString();
					// This is the percent of the reference power, rounded to three decimals with a
					// dot separator; for example, 150 against 400 gives 37.5.
					WindowInput[SubOpDataBase.LaserAddresses.PeakPowPercent.ToString()].NCValue = avgLaserPower != 0 ?
							Reader.CommaToDot(Math.Round(((peakPower * 100) / avgLaserPower), 3).ToString()) : string.Empty;
					WindowInput[SubOpDataBase.LaserAddresses.LasOverlap.ToString()].NCValue = laserOverlap.ToString();
				}
				else
				{
					// Only average power and overlap are blanked here, so the percent and diameter
					// fields keep their last values.
					EmptyDisplayInputs();
					DisableDisplayInputs();
				}
			}
			else
			{
				EmptyDisplayInputs();
				DisableDisplayInputs();
			}
			RefreshDrawingInput(WindowInput);
		}


		/// <summary>
		/// Update the peak power percentage
		/// </summary>
		private void PeakPow_InputChangeValue(object sender, EventArgs e)
		{
			double avgLaserPower = 0;
			if (myParams.LaserAveragePower != -1 && myParams.LaserPeakPower != -1)
			{
				double settingsIniAvgLaserPower = myParams.LaserAveragePower;//can't be -1
				double settingsIniPeakPower = myParams.LaserPeakPower;//can't be -1
				avgLaserPower = settingsIniPeakPower;

			}
			// The percent is written only when peak power is non-empty and the reference power is
			// nonzero. With either setting at -1 the reference stays 0, and the previous percent
			// remains.
			if (GetNCValue(SubOpDataBase.LaserAddresses.PeakPow.ToString()) != "" && avgLaserPower != 0)
			{
				WindowInput[SubOpDataBase.LaserAddresses.PeakPowPercent.ToString()].NCValue =
						Reader.CommaToDot(Math.Round(
						((Reader.ToDoubleFromString(WindowInput[SubOpDataBase.LaserAddresses.PeakPow.
						ToString()].NCValue) * 100) / avgLaserPower), 3).ToString());
			}
			RefreshDrawingInput(WindowInput);
		}

		private void EmptyDisplayInputs()
		{
			WindowInput[SubOpDataBase.LaserAddresses.AvgPower.ToString()].NCValue = string.Empty;
			WindowInput[SubOpDataBase.LaserAddresses.LasOverlap.ToString()].NCValue = string.Empty;
		}


		/// <summary>
		/// Called from GetLaserDiam and after a failed recomputation, so it also runs while
		/// controls are being created. It expects all four display fields to be registered in
		/// WindowInput.
		/// </summary>
		private void DisableDisplayInputs()
		{
			WindowInput[SubOpDataBase.LaserAddresses.PeakPowPercent.ToString()].Enabled = false;
			WindowInput[SubOpDataBase.LaserAddresses.LaserBeamDiam.ToString()].Enabled = false;
			WindowInput[SubOpDataBase.LaserAddresses.AvgPower.ToString()].Enabled = false;
			WindowInput[SubOpDataBase.LaserAddresses.LasOverlap.ToString()].Enabled = false;
		}

		/// <summary>
		/// Returns the laser tool's diameter. The tool number comes from the settings, or is 1 when
		/// the setting is -1, and GetRGeom gets it zero-based (tool 3 becomes 2). Only a zero
		/// return doubles the value read, for example a radius of 0.05 becomes 0.1. Any other
		/// return passes the value back undoubled.
		/// </summary>
		private double GetLaserDiam()
		{
			double toolLength = 0;
			int laserToolNr = 0;

			if (myParams.LaserDefaultTool != -1)
			{
				laserToolNr = myParams.LaserDefaultTool;
			}
			else
			{
				// After setting the machine in machine handling the correct tool is allready set as active tool.
				// Therefore the identification of the tool.
				laserToolNr = 1; 
			}

			if (ToolCompMill.GetRGeom(0, laserToolNr - 1, ref toolLength) == 0)
			{
				toolLength *= 2;
			}
			// the fields are disabled because the diameter is only displayed 
			DisableDisplayInputs();		

			return toolLength;
		}


		/// <summary>
		/// Adds a preset-select button and a tool-number field that accepts only integers greater
		/// than 0.
		/// </summary>
		protected void AddOnlyPresetInputCtrl()
		{
			InputDataButton toolSelectBtn = new InputDataButton(
				"SelectBtn",
				"Preset",
				lorleToLang.Select,
				"lorleTo_LOGO",
				lorleToLang.Tool_DatabaseHelpText);
			toolSelectBtn.InputBtnClickValue += new InputDataBase.BtnClickEvent(PresetSelectBtn_Click);
			AddInputControl(toolSelectBtn);

			InputDataTextBox toolNumberTextBox = new InputDataTextBox(
				SubOpDataBase.ToolAddresses.Tool.ToString(),
				lorleToLang.Tool_Number,
				InputDataBase.eLinkType.NCDirectAddress,
				InputDataBase.eTagType.Tool,
				false,
				false,
				true,
				false,
				false,
				"lorleTo_LOGO",
				lorleToLang.Tool_NumberHelpText,
				InputDataTextBox.eValueType.IntGT0);
			AddInputControl(toolNumberTextBox);
		}


		/// <summary>
		/// Tool select button
		/// </summary>
		private void PresetSelectBtn_Click(object sender, EventArgs e)
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds one block of code for each entry in convertedPocketNCCodeList. On any exception the
		/// user gets a message and a message box, and the code built up to that point, possibly
		/// empty, is returned.
		/// </summary>
		public override string GetOperationNCCode()
		{
			string mOpCode = "";
			try
			{
				// The approach radius is 1 when the field is empty.
				double approachRadius = 1;
				if (GetNCValue(EAddresses.ApproachRadius.ToString()) != "")
				{
					approachRadius = Reader.ToDoubleFromString(GetNCValue(EAddresses.ApproachRadius.
						ToString()));
				}
				double nrOfPasses = Reader.ToDoubleFromString(GetNCValue(EAddresses.NrOfPasses.ToString()));
				double reductionValue = 0.1;//Because simulation can't work without any reduction value for now
				string approachType = GetNCWord(EAddresses.ApproachType.ToString());
				// Half of the 0.1 reduction, 0.05, goes to AddAbandon as the radius offset.
				double Zoffset = reductionValue / 2;
				// With this offset at 0, useReducedContour below is false, so arcs become lines on
				// the unreduced contour.
				double toolRadiusOffset = 0;
				string Z = WindowInput[EAddresses.Clearance.ToString()].NCValue;
				double radiusOffset = Zoffset;

				Abandon abandon = new Abandon(AxS);

				for (int listIndex = 0; listIndex < convertedPocketNCCodeList.Count; listIndex++)
				{
					List<ContourLine> contourLines = new List<ContourLine>();
					// A fresh list is built each time because AddAbandon takes it by ref and the
					// arc conversion returns a replacement list.
					contourLines.AddRange(convertedPocketNCCodeList[listIndex]);

					G2G3ToG1 convertG2G3ToG1 = new G2G3ToG1(FirstAxis, SecondAxis);
					// The milling side is fixed to left. The cut mode comes from the G41/G42 word
					// and the direction from the DOWN word.
					bool isMillingOnLeft = true;
					bool isMillingTypeDown = (GetNCWord(EAddresses.Direction.ToString())
						== EAddresses.DOWN.ToString());

					double abandonUnitOffset = 0.0;
					int toolOrientIndex = -1; //not necessary, because no laser power
					string cutModeOfContourPlane = GetNCWord(EAddresses.G4142.ToString());
					bool reverseAbandonRotationDirection = false;

					AbandonMethods abandonMethods = new AbandonMethods(FirstAxis, SecondAxis);
					string abandonCommand = String.Empty;
					abandon.AddAbandon(
											 ref contourLines,
											 cutModeOfContourPlane,
											 approachRadius,
											 radiusOffset,
											 isMillingOnLeft,
											 isMillingTypeDown,
											 approachType, 
											 toolOrientIndex,
											 abandonUnitOffset,       //only unit angle, not radius
											 reverseAbandonRotationDirection,
											 nrOfPasses,
											 null,
											 false,    // abandonIsG0: the abandon keeps the cutting speed
											 0,
											 ref abandonCommand);
					// Any message the approach and leave step put into abandonCommand is
					// forwarded. The string is then reset before the arc conversion, so its
					// messages stay separate.
					SendErrMsg(abandonCommand);

					bool useReducedContour = toolRadiusOffset > 0;

					abandonCommand = String.Empty;
					contourLines = convertG2G3ToG1.GetContourG1Code(contourLines, useReducedContour, toolRadiusOffset, ref abandonCommand);
					SendErrMsg(abandonCommand);

					int toolNr = 0;
					if (myParams.LaserDefaultTool != -1)
					{
						toolNr = myParams.LaserDefaultTool;
					}
					else
					{
						toolNr = 1;
					}

					// Each contour repeats the tool call and the length compensation, using the
					// configured laser tool, or tool 1 when the setting is -1.
					mOpCode += "T" + toolNr + " D" + toolNr + "\r\n";
					mOpCode += "G43 H" + toolNr + " " + WorkingAxis + "I0\r\n";

					// The tool first rapids to the clearance height and then to the first contour
					// point in the plane. Index 0 is reached by this G0, so the cutting loop
					// starts at index 1.
					mOpCode += "G0 " + WorkingAxis + Reader.CommaToDot(Z) + " " + "\r\n";
					mOpCode += "G0 " + FirstAxis + Reader.CommaToDot(contourLines[0].CurrentContour[FirstAxis]) + " " +
									   SecondAxis + Reader.CommaToDot(contourLines[0].CurrentContour[SecondAxis]) + "\r\n";

					// Suction
					if (GetNCWord(ContourFinishingPanelBase.EAddresses.AdditionalLaserParam1.ToString()) == "1")
					{
						// Written only when the suction switch word is "1" and the settings string
						// is non-empty. The table-suction block below follows the same rule.
						if (myParams.LaserAdditionalParams1 != "")
						{
							mOpCode += myParams.LaserAdditionalParams1 + "\r\n";
						}
					}

					if (GetNCWord(ContourFinishingPanelBase.EAddresses.AdditionalLaserParam2.ToString()) == "1")
					{
						if (myParams.LaserAdditionalParams2 != "")
						{
							mOpCode += myParams.LaserAdditionalParams2 + "\r\n";
						}
					}
					
					// Rapids the working axis to 0, then writes G24 with the start-panel piercing
					// defaults, then G1 with peak power, frequency, duty and feed taken from this
					// panel.
					mOpCode += "G0 " + WorkingAxis + "0" + "\r\n";
					mOpCode += "G24 S" + StartDefaults.PeakPowerInput +
					" P" + StartDefaults.InitialPulseFreqInput +
						   " Q" + StartDefaults.InitialPulseDutyInput +
						   " I" + StartDefaults.PulseFreqIncInput +
						   " J" + StartDefaults.PulseDutyIncInput +
						   " K" + StartDefaults.StepTimeInput +
						   " H" + StartDefaults.NumberOfStepsInput +
						   " R" + StartDefaults.PiercingTimeInput + "\r\n";

					// Milling
					mOpCode += "G1 S" + GetNCValue(SubOpDataBase.LaserAddresses.PeakPow.ToString()) +
							   " P" + GetNCValue(SubOpDataBase.LaserAddresses.PulseFreq.ToString()) +
							   " Q" + GetNCValue(SubOpDataBase.LaserAddresses.PulseDuty.ToString()) +
							   " F" + GetNCValue(SubOpDataBase.LaserAddresses.Feed.ToString()) + "\r\n";

					// Null entries are skipped.
					for (int index = 1; index < (contourLines.Count); index++)
					{
						if (contourLines[index] != null)
						{
							mOpCode += Reader.JoinNCWord(contourLines[index].CurrentContour) + "\r\n";
						}
					}
				}
			}
			catch (Exception)
			{
				string errorString = lorleToLang.Message_ContourFinishError;
				myMessage.SetMessage(PanelName, errorString, 600);
				ShowMessageBoxEventFire(this, new EventArgs(), PanelName,
						(errorString + "\r\n" + lorleToLang.Message_Contact));

			}

			return mOpCode;
		}


		/// <summary>
		/// Methods when input changed
		/// </summary>
		private void contourType_InputChangeValue(object sender, EventArgs e)
		{

			// Runs on every selection change, including the -1 reset in AddControls. There the
			// selected item is null, so only the drawing is refreshed.
			object selectedItem = ((InputDataComboBox)sender).SelectedItem;

			if (selectedItem != null && selectedItem is ComboListItemBase)
			{
				bool openedContour = false;
				if (WindowInput[EAddresses.ContourType.ToString()].NCWord == EAddresses.Open.ToString())
				{
					openedContour = true;
					//No of passes is only used for closed contours
					WindowInput[EAddresses.NrOfPasses.ToString()].Visible = false;
				}
				else
				{
					WindowInput[EAddresses.NrOfPasses.ToString()].Visible = true;
				}

				// Each of the four setters receives the open/closed flag and adjusts direction
				// text, G41/G42 items, approach type visibility and the location label.
				SetMillingDirectionText(openedContour);
				SetG41G42Values(openedContour);
				SetVisibleApproachType(openedContour);
				SetMillingLocationText(openedContour);
			}
			RefreshDrawingInput(WindowInput);
		}
		/// <summary>
		/// Set milling location text
		/// </summary>
		/// <param name="openedContour"></param>
		private void SetMillingLocationText(bool openedContour)
		{
			// Only for closed contours
			if (!openedContour)
			{
				// Only closed contours relabel the G41/G42 combo here. An open contour leaves
				// whatever label the combo already has.
				WindowInput[EAddresses.G4142.ToString().ToString()].LabelText = lorleToLang.Laser_CuttingLocation;
			}
		}

		#endregion
	}
}
