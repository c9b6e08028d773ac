/*
 * Defines the servo parameter group for axes. The constructor registers 43 parameters, numbered
 * 500 to 543 with 517 skipped, each with its range, type and named choices. defValue gives every
 * axis a default for each parameter. SetVal stores a value through the base group and then copies
 * three settings into AlnoTo.Parameters.Params.Axis: the input address, the output address and
 * Inpos. A list index is the position of the parameter in the Add sequence, and valIndex is an
 * axis index. Setting an input or output type copies nothing by itself.
 */
using System;
using AlnoTo.Direct.Parameters;
using TelmeDor;
using System.Data;

namespace CalvoLio
{
	class AxisServo : GroupElements
	{
		/// <summary>
		/// The list index of each parameter is its position in the Add sequence, and its help id is
		/// _hlpId plus that index. Because 517 is skipped, indices from 518 onward equal the number
		/// minus 501, so 518 is index 17 and 543 is index 42. The 42 given to the base constructor
		/// equals that highest index.
		/// </summary>
		public AxisServo(uint _hlpId) : base("Axis Servo", 42)
		{

			// 500
			Add("Axis Input Type", 500, Params.parFamily.Axis, Params.parType.Int, _hlpId, 1, 64, 0, default(Params.parEffect), default(Params.parDim), TypeCode.Byte);
			// this[0] is the Axis Input Type just added. Its named values are single bits from 1
			// to 64, which fits its 1..64 range.
			this[0].AddResVal(1, "XMU");
			this[0].AddResVal(2, "XMU_CAN");
			this[0].AddResVal(4, "XMU_CAN-EnDat");
			this[0].AddResVal(8, "ECAT_VELRETOR");
			this[0].AddResVal(16, "Incremental-32");
			this[0].AddResVal(32, "Absolute-64");
			this[0].AddResVal(64, "Emulation encoder");

			// 501
			Add("Axis Input Address", 501, Params.parFamily.Axis, Params.parType.Int, 1 + _hlpId, 0, 50, 0, default(Params.parEffect), default(Params.parDim), TypeCode.UInt32);
			// The choices for the input address at index 1 come from the SpecPrm family, not from
			// fixed values.
			SetResTable(1, Params.parFamily.SpecPrm);

			// 502
			Add("Axis Output Type", 502, Params.parFamily.Axis, Params.parType.Int, 2 + _hlpId, 1, 64, 0, default(Params.parEffect), default(Params.parDim), TypeCode.Byte);
			// The output type uses the same bit values as the input type. In SetVal, 8 or above is
			// the case that writes DriveIndex.
			this[2].AddResVal(1, "XMU_Analog");
			this[2].AddResVal(2, "XMU_CAN");
			this[2].AddResVal(4, "XMU_CAN_EnDat");
			this[2].AddResVal(8, "ECAT_VELRETOR");
			this[2].AddResVal(16, "ECAT-16");
			this[2].AddResVal(32, "ECAT-32");
			this[2].AddResVal(64, "Emulation");

			// 503
			Add("Axis Output Address", 503, Params.parFamily.Axis, Params.parType.Int, 3 + _hlpId, 0, 50, 0, default(Params.parEffect), default(Params.parDim), TypeCode.UInt32);
			SetResTable(3, Params.parFamily.SpecPrm);

			// 504
			Add("Position Gain", 504, Params.parFamily.Axis, Params.parType.Dbl, 4 + _hlpId, 0, 1000, 1, Params.parEffect.SVCONTROL, Params.parDim.GAIN, TypeCode.Double); ;

			// 505
			Add("Position Calibration", 505, Params.parFamily.Axis, Params.parType.Dbl, 5 + _hlpId, 0, double.MaxValue, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_MULTIPLY, TypeCode.Double); ;

			// 506
			Add("Position Offset", 506, Params.parFamily.Axis, Params.parType.Dbl, 6 + _hlpId, -100.0, 100.0, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double); ;

			// 507
			Add("Position Drift Compensation", 507, Params.parFamily.Axis, Params.parType.Dbl, 7 + _hlpId, -100000, 100000, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double); ;

			// 508
			Add("Time Constant1", 508, Params.parFamily.Axis, Params.parType.Dbl, 8 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 509
			Add("Time Constant2", 509, Params.parFamily.Axis, Params.parType.Dbl, 9 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 510
			Add("Dead Time", 510, Params.parFamily.Axis, Params.parType.Dbl, 10 + _hlpId, 0, 0.1, 0, Params.parEffect.SERVO_CYCLE, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 511
			Add("FeedForward", 511, Params.parFamily.Axis, Params.parType.Dbl, 11 + _hlpId, 0, 1.0, 1, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Double);

			// 512
			Add("Multiply", 512, Params.parFamily.Axis, Params.parType.Dbl, 12 + _hlpId, 1, 4294967295.0, 0, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.UInt32); ;

			// 513
			Add("Divide", 513, Params.parFamily.Axis, Params.parType.Dbl, 13 + _hlpId, 1, 4294967295.0, 0, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.UInt32); ;

			// 514
			Add("Servo Control", 514, Params.parFamily.Axis, Params.parType.List, 14 + _hlpId, 0, 247, 1, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Byte);
			// Servo Control accepts 0..247, but only the values listed here have names, and 3 has
			// no entry.
			this[14].AddResVal(0, "MD");
			this[14].AddResVal(1, "ID");
			this[14].AddResVal(2, "AD");
			this[14].AddResVal(4, "EFD");
			this[14].AddResVal(5, "FUP");
			this[14].AddResVal(6, "END");
			this[14].AddResVal(7, "OPN");

			// 515
			Add("Feed Forward Control", 515, Params.parFamily.Axis, Params.parType.List, 15 + _hlpId, 0, 3, 1, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Byte);
			// Feed Forward Control accepts 0..3, but only 0 and 1 are named.
			this[15].AddResVal(0, "FFE");
			this[15].AddResVal(1, "FFR");

            // 516
            Add("Inpos", 516, Params.parFamily.Axis, Params.parType.Dbl, 16 + _hlpId, 0, 10.0, 3, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 518
			Add("Time Constant3", 518, Params.parFamily.Axis, Params.parType.Dbl, 17 + _hlpId, 0, 10.0, 1, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 519
			Add("Servo Limit1", 519, Params.parFamily.Axis, Params.parType.Dbl, 18 + _hlpId, 0, 1000000, 1, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double); ;

			// 520
			Add("Servo Limit2", 520, Params.parFamily.Axis, Params.parType.Dbl, 19 + _hlpId, 0, 1000000, 1, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double); ;

			// 521
			Add("Servo Limit3", 521, Params.parFamily.Axis, Params.parType.Dbl, 20 + _hlpId, 0, 1000000, 1, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double); ;

			// 522
			Add("Synchr K", 522, Params.parFamily.Axis, Params.parType.Dbl, 21 + _hlpId, 0, 100000, 0, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Double);

			// 523
			Add("BackLash", 523, Params.parFamily.Axis, Params.parType.Dbl, 22 + _hlpId, -100, 100, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 524
			Add("EnDat Resolution", 524, Params.parFamily.Axis, Params.parType.Dbl, 23 + _hlpId, 0, 64, 0, default(Params.parEffect), default(Params.parDim), TypeCode.UInt32);

			// 525
			Add("Compensation Control", 525, Params.parFamily.Axis, Params.parType.List, 24 + _hlpId, 0, 15, 0, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Byte);
			// Compensation Control accepts 0..15, but only 0 to 3 are named.
			this[24].AddResVal(0, "BLE");
			this[24].AddResVal(1, "SME");
			this[24].AddResVal(2, "FRE");
			this[24].AddResVal(3, "FSE");

			// 526
			Add("Backlash Acc. Amount", 526, Params.parFamily.Axis, Params.parType.Dbl, 25 + _hlpId, 0, 10000, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_MULTIPLY, TypeCode.Double);

			// 527
			Add("Backlash Acc. Period", 527, Params.parFamily.Axis, Params.parType.Dbl, 26 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 528
			Add("Backlash Acc. Distance", 528, Params.parFamily.Axis, Params.parType.Dbl, 27 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 529
			Add("Friction Comp. Amount", 529, Params.parFamily.Axis, Params.parType.Dbl, 28 + _hlpId, 0, 10000, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_MULTIPLY, TypeCode.Double);

			// 530
			Add("Stop Judgement Period", 530, Params.parFamily.Axis, Params.parType.Dbl, 29 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 531
			Add("Friction Comp. Distance", 531, Params.parFamily.Axis, Params.parType.Dbl, 30 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 532
			Add("Compensation A/x Multiplier", 532, Params.parFamily.Axis, Params.parType.Dbl, 31 + _hlpId, 0, 1000, 0, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Double);

			// 533
			Add("Tandem Master", 533, Params.parFamily.Axis, Params.parType.Int, 32 + _hlpId, 0, Config.NumberOfAxes, 0, Params.parEffect.SERVO_CYCLE, default(Params.parDim), TypeCode.UInt32);
			// The Tandem Master choices come from the Axis family, and its upper bound is
			// Config.NumberOfAxes as read when the group is built. GetResTable calls SetResTable
			// again for this index on every request.
			SetResTable(32, Params.parFamily.Axis);

			// 534
			Add("Dual Position Axis Number", 534, Params.parFamily.Axis, Params.parType.Int, 33 + _hlpId, 0, Config.NumberOfAxes, 0, Params.parEffect.SERVO_CYCLE, default(Params.parDim), TypeCode.UInt32);
			// Dual Position Axis Number is set up like Tandem Master, and GetResTable handles it
			// the same way.
			SetResTable(33, Params.parFamily.Axis);

			// 535
			Add("Dual Position Delay Time", 535, Params.parFamily.Axis, Params.parType.Dbl, 34 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_DIVIDE, TypeCode.Double);

			// 536
			Add("Dual Position Difference Error", 536, Params.parFamily.Axis, Params.parType.Dbl, 35 + _hlpId, 0, 1000, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 537
			Add("Dual Position Maximum Value", 537, Params.parFamily.Axis, Params.parType.Dbl, 36 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 538
			Add("Dual Position Minimum Value", 538, Params.parFamily.Axis, Params.parType.Dbl, 37 + _hlpId, 0, 10.0, 0, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

			// 539
			Add("FeedForward2", 539, Params.parFamily.Axis, Params.parType.Dbl, 38 + _hlpId, 0, 1.0, 0, Params.parEffect.SVCONTROL, default(Params.parDim), TypeCode.Double);

			// 540
			Add("Threshold", 540, Params.parFamily.Axis, Params.parType.Dbl, 39 + _hlpId, 0, double.MaxValue, 0, Params.parEffect.SVCONTROL, Params.parDim.VELOCITY_MULTIPLY, TypeCode.Double);

            // 541
            Add("Synchronization Error Limit", 541, Params.parFamily.Axis, Params.parType.Dbl, 40 + _hlpId, 0, 1000, 1, Params.parEffect.SVCONTROL, Params.parDim.POSITION, TypeCode.Double);

            // 542
            Add("Connected Spindle Number.", 542, Params.parFamily.Axis, Params.parType.Int, 41 + _hlpId, 0, Config.NumberOfSpindles, 2, default(Params.parEffect), default(Params.parDim), TypeCode.UInt32);
			// Connected Spindle Number takes its choices from the Spindle family and is bounded by
			// Config.NumberOfSpindles.
			SetResTable(41, Params.parFamily.Spindle);

			// 543
			Add("M Code for Rotary Axis.", 543, Params.parFamily.Axis, Params.parType.Dbl, 42 + _hlpId, 0, 100000, 2, default(Params.parEffect), default(Params.parDim), TypeCode.UInt32);
		}

        /// <summary>
        /// Gives every axis from 0 to Config.NumberOfAxes - 1 the same default for all 43 list
        /// indices. It then replaces a few of those values for axes 0, 1 and 2. The replacements
        /// must come after the loop, or the loop would overwrite them.
        /// </summary>
        protected override void defValue()
		{
            // The outer index is the axis, and the first index is the parameter's list index. Each
            // value is passed as a string.
            for (int i = 0; i < Config.NumberOfAxes; i++)
			{
				this[0].SetVal(i, "1");		// Axis Input Type
				this[1].SetVal(i, "0");		// Axis Input Address
				this[2].SetVal(i, "1");		// Axis Output Type
				this[3].SetVal(i, "0");		// Axis Output Address
				this[4].SetVal(i, "16.66");	// Position Gain
				this[5].SetVal(i, "1200");	// Position Calibration
				this[6].SetVal(i, "0");		// Position Offset
				this[7].SetVal(i, "0");		// Position Drift Compensation
				this[8].SetVal(i, "0");		// Time Constant1
				this[9].SetVal(i, "0");		// Time Constant2
				this[10].SetVal(i, "0");		// Dead Time
				this[11].SetVal(i, "0");		// FeedForward
				this[12].SetVal(i, "1");		// Multiply
				this[13].SetVal(i, "1");		// Divide
				this[14].SetVal(i, "0");		// Servo Control
				this[15].SetVal(i, "0");		// Feed Forward Control
				this[16].SetVal(i, "0.01");		// Inpos
				this[17].SetVal(i, "0.0015");	// Time Constant3
				this[18].SetVal(i, "0.1");		// Servo Limit1
				this[19].SetVal(i, "0.5");		// Servo Limit2
				this[20].SetVal(i, "50");		// Servo Limit3
				this[21].SetVal(i, "0");		// Synchr K
				this[22].SetVal(i, "0");		// BackLash
				this[23].SetVal(i, "0");		// EnDat Resolution
				this[24].SetVal(i, "0");		// Compensation Control
				this[25].SetVal(i, "0");		// Backlash Acc. amount	
				this[26].SetVal(i, "0");		// Backlash Acc. Period
				this[27].SetVal(i, "0");		// Backlash Acc. Distance
				this[28].SetVal(i, "0");		// Friction Comp. Amount
				this[29].SetVal(i, "0");		// Stop Judgement Period
				this[30].SetVal(i, "0");		// Friction Comp. Distance
				this[31].SetVal(i, "0");		// Compensation A/x Multiplier
				this[32].SetVal(i, "0");		// Tandem Master
				this[33].SetVal(i, "0");		// Dual Position Axis Number
				this[34].SetVal(i, "0");		// Dual Position Delay Time
				this[35].SetVal(i, "0");		// Dual Position Difference Error
				this[36].SetVal(i, "0");		// Dual Position Max value
				this[37].SetVal(i, "0");		// Dual Position Min Value
				this[38].SetVal(i, "0");		// FeedForward 2
				this[39].SetVal(i, "0");		// Threshold
                // Index 40 is Synchronization Error Limit (541), and its default of 0.02 falls
                // inside its 0..1000 range.
                this[40].SetVal(i, "0.02");     // Sync Error Limit
                this[41].SetVal(i, "0");		// Spindle Number
				this[42].SetVal(i, "0");		// M Code for Rot Axis
			}

			// Defaults for the first three axes
			this[1].SetVal(0, "1");
			// Input addresses become the axis index plus one: axis 0 gets 1, axis 1 gets 2 and
			// axis 2 gets 3. All other axes keep the 0 set in the loop.
			this[1].SetVal(1, "2");
			this[1].SetVal(2, "3");

			// Output addresses follow the same pattern of axis index plus one.
			this[3].SetVal(0, "1");
			this[3].SetVal(1, "2");
			this[3].SetVal(2, "3");

			// Position Calibration becomes 36109 only for these three axes; every other axis keeps
			// the loop default of 1200.
			this[5].SetVal(0, "36109");
			this[5].SetVal(1, "36109");
			this[5].SetVal(2, "36109");

			// Multiply becomes 10000000 for axes 0 to 2, in place of the loop default of 1.
			this[12].SetVal(0, "10000000");
			this[12].SetVal(1, "10000000");
			this[12].SetVal(2, "10000000");

			// Divide becomes 16384 for axes 0 to 2, in place of 1. Both new values lie inside the
			// 1..4294967295 range declared for Multiply and Divide.
			this[13].SetVal(0, "16384");
			this[13].SetVal(1, "16384");
			this[13].SetVal(2, "16384");
		}

		/// <summary>
		/// Stores the value through the base group, then copies it into the runtime axis record at
		/// valIndex when listIndex is 1 (input address), 3 (output address) or 16 (Inpos). Any
		/// other index is only stored by the base.
		/// </summary>
		public override void SetVal(int listIndex, int valIndex, string value)
		{
			// The base store runs first, so the group already holds the new text when any of the
			// parses below throws or fails.
			base.SetVal(listIndex, valIndex, value);

			// The input type is read for the same axis from the prmVELRETOR source. Example: if
			// axis 2 has input type 16 and value is "5", EncoderIndex of axis 2 becomes 5; with
			// type 1, 2 or 4 nothing is copied. Neither int.Parse here is inside a try, so
			// non-numeric text throws to the caller.
			if (listIndex == 1 && int.Parse(this[0].ReadParam(valIndex, Params.ePrmSrc.prmVELRETOR, false)) >= 8)
			{
				AlnoTo.Parameters.Params.Axis[valIndex].EncoderIndex = int.Parse(value);
			}
            
			// The output side follows the same rule: an output type of 8 or more copies the
			// address into DriveIndex.
			if (listIndex == 3 && int.Parse(this[2].ReadParam(valIndex, Params.ePrmSrc.prmVELRETOR, false)) >= 8)
			{
				AlnoTo.Parameters.Params.Axis[valIndex].DriveIndex = int.Parse(value);
			}

			// inpos
			if (listIndex == 16)
			{
				// A value that double.Parse rejects with nfi is ignored. The runtime Inpos then
				// keeps its previous value while the group holds the new text.
				try
				{
					AlnoTo.Parameters.Params.Axis[valIndex].Inpos = double.Parse(value, nfi);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Returns the choice table for a list index.
		/// </summary>
		public override DataTable GetResTable(int listIdx)
        {
            // For Tandem Master and Dual Position Axis Number, SetResTable is called again from
            // the Axis family on every request, not only in the constructor.
            if (listIdx == 32 || listIdx == 33)
            {
                SetResTable(listIdx, Params.parFamily.Axis);
            }

			// All other indices return the table the base already holds, as set up in the
			// constructor.
			return base.GetResTable(listIdx);
		}
    }
}
