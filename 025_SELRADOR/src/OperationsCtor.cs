using SELRADOR.Operations;
using SELRADOR.InputData;
using SELRADOR.MachinePostProc;

namespace SELRADOR
{
	public class OperationsCtor
	{
		public AxesSpindles MD { get; private set; }
		public OperationBase.ECuttingDirection CutDir { get; private set; }

		public bool AskDirection { get; private set; }

		AxesSpindles originalMD;

		public OperationsCtor(AxesSpindles iMachineData, bool iAskDirection, OperationBase.ECuttingDirection iCutDir)
		{
			AskDirection = iAskDirection;
			CutDir = iCutDir;
			originalMD = iMachineData;
			// Must run after CutDir is assigned, because the axis layout is chosen from CutDir.
			SetMAchineData(iMachineData);

		}

		// Sets the AskDir to true for pasting PUPUP ZAXIAL powerpath operation
		public void SetAskDirTrue()
		{
			AskDirection = true;
		}

		void SetMAchineData(AxesSpindles iMachineData)
		{
			// Galaxy keeps the caller's instance itself, so changes to it are shared. Radial
			// checks come before RadialY. The other directions (Default, AxialY, TurnAxial) work on
			// the machine's axes as they are (without this the new operation had no axes at all).
			if (CutDir == OperationBase.ECuttingDirection.Galaxy)
			{
				MD = iMachineData;
			}
			else if (CutDir == OperationBase.ECuttingDirection.RadialG7_1 || CutDir == OperationBase.ECuttingDirection.Radial)
			{
				MD = GetRadialG7_1Axes(iMachineData);
			}
			else if (CutDir == OperationBase.ECuttingDirection.RadialY || CutDir == OperationBase.ECuttingDirection.Radial)
			{
				MD = GetRadialYAxes(iMachineData);
			}
			else if (CutDir == OperationBase.ECuttingDirection.Axial12_1 || CutDir == OperationBase.ECuttingDirection.Axial)
			{
				MD = GetAxialG12_1Axes(iMachineData);
			}
			else
			{
				MD = iMachineData;
			}

		}


		/// <summary>
		/// Keeps the first and working axes in their given slots. AxList and S1 to S3 pass through
		/// unchanged in every layout.
		/// </summary>
		AxesSpindles GetAxialG12_1Axes(AxesSpindles iMachineData)
		{
			AxesSpindles ret = new AxesSpindles(iMachineData.AxList, iMachineData.FirstAxis
				, iMachineData.FirstRotaryAxis
				, iMachineData.WorkingAxis
				, iMachineData.FirstAxisParallel
				, iMachineData.SecondRotaryAxis
				, iMachineData.WorkingAxisParallel
				, ""
				, iMachineData.SecondRotaryAxis
				, iMachineData.S1
				, iMachineData.S2
				, iMachineData.S3);

			return ret;
		}

		/// <summary>
		/// Puts the second axis and its parallel first, with the working axis second and the first
		/// axis third.
		/// </summary>
		AxesSpindles GetRadialYAxes(AxesSpindles iMachineData)
		{
			AxesSpindles ret = new AxesSpindles(iMachineData.AxList, iMachineData.SecondAxis
				, iMachineData.WorkingAxis
				, iMachineData.FirstAxis
				, iMachineData.SecondAxisParallel
				, iMachineData.WorkingAxisParallel
				, iMachineData.FirstAxisParallel
				, ""
				, iMachineData.SecondRotaryAxis
				, iMachineData.S1
				, iMachineData.S2
				, iMachineData.S3);

			return ret;
		}

		/// <summary>
		/// Swaps the first and working axes and their parallels, and leaves the fifth slot blank.
		/// </summary>
		AxesSpindles GetRadialG7_1Axes(AxesSpindles iMachineData)
		{
			AxesSpindles ret = new AxesSpindles(iMachineData.AxList, iMachineData.WorkingAxis
				, iMachineData.FirstRotaryAxis
				, iMachineData.FirstAxis
				, iMachineData.WorkingAxisParallel
				, ""
				, iMachineData.FirstAxisParallel
				, ""
				, iMachineData.SecondRotaryAxis
				, iMachineData.S1
				, iMachineData.S2
				, iMachineData.S3);

			return ret;
		}

		/// <summary>
		/// CutDir is set first because SetMAchineData reads it. The layout is rebuilt from the
		/// data given to the constructor, not from the current MD.
		/// </summary>
		public void SetCutdir(OperationBase.ECuttingDirection newDir)
		{
			CutDir = newDir;
			SetMAchineData(originalMD);
		}
	}
}
