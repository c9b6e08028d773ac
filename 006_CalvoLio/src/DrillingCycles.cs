/*
 * Registers the drilling-cycle parameters: eight per-channel entries first (return and clearance
 * values, extraction overrides, a flag configuration and tapping overrides), then four per-spindle
 * entries for each spindle range. Those four cover tapping acceleration, its time constant,
 * extraction acceleration and tapping gain. Both the AddResVal calls and defValue reach entries by
 * the position of their Add call, so inserting or moving an Add shifts every later index. defValue
 * sets "0" for each channel on the fixed entries and fixed numbers for each spindle on the ranged
 * ones.
 */
using System;
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct.Parameters;

namespace CalvoLio {
	/// <summary>
	/// Parameters for drilling cycles.
	/// </summary>
	class DrillingCycles : GroupElements {
		/// <summary>
		/// Each range j adds four entries whose ids start at 1508, 1516, 1524 and 1532 and step by
		/// one per range, so j = 1 gives ids 1509, 1517, 1525 and 1533. Every range reuses the same
		/// four help ids, _hlpId + 8 to _hlpId + 11.
		/// </summary>
		public DrillingCycles(uint _hlpId)
			: base("Drilling Cycles", 24) {
			Add("Return Val G73", 1500, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId, 0, double.MaxValue, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseForm, TypeCode.Double);
			Add("Clearance Val G83", 1501, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 1, 0, double.MaxValue, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseForm, TypeCode.Double);
			Add("Extraction Override in G85, G89", 1502, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 2, 0, 2000, 3, Params.parEffect.peImmediatly, Params.parDim.pdPercent, TypeCode.Double);
			// The range 0–127 is 2^7 − 1, the largest value seven flags can form, which matches
			// the seven labels attached below at positions 0 to 6.
			Add("Drilling Cycles Config", 1503, Params.parFamily.pfG5_1, Params.parType.pt2, _hlpId + 3, 0, 127, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.Byte);
			// Index 3 is the entry created just above, because three Add calls precede it. The
			// labels must therefore follow that Add.
			this[3].AddResVal(0, "CSM");
			this[3].AddResVal(1, "TSC");
			this[3].AddResVal(2, "RFF");
			this[3].AddResVal(3, "PTC");
			this[3].AddResVal(4, "EOE");
			this[3].AddResVal(5, "ROE");
			this[3].AddResVal(6, "EAE");
			Add("Return Val in Tapping", 1504, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 4, 0, double.MaxValue, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseForm, TypeCode.Double);
			Add("Clearance Val in Tapping", 1505, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 5, 0, double.MaxValue, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseForm, TypeCode.Double);
            Add("Extraction Override in Tapping", 1506, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 6, 0, 200, 3, Params.parEffect.peImmediatly, Params.parDim.pdPercent, TypeCode.Double);
            Add("Return Override in Tapping", 1507, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 7, 0, 200, 3, Params.parEffect.peImmediatly, Params.parDim.pdPercent, TypeCode.Double);
			// Upper limit shared by the two acceleration entries of each range. The time constant
			// and the gain use their own limits of 10 and 100.
			double mxAcc = 10000;
			for (uint j = 0; j < Config.NumberOfRanges; j++) {
				Add("R" + ((j + 1).ToString()) + " Acc in Tapping", 1508 + j, Params.parFamily.pfS, Params.parType.pt1, _hlpId + 8, 0, mxAcc, 1, Params.parEffect.peImmediatly, Params.parDim.pdAcc, TypeCode.Double);
				Add("R" + ((j + 1).ToString()) + " Acc Tc in Tapping", 1516 + j, Params.parFamily.pfS, Params.parType.pt1, _hlpId + 9, 0, 10, 1, Params.parEffect.peImmediatly, Params.parDim.pdTau, TypeCode.Double);
				Add("R" + ((j + 1).ToString()) + " Acc in Extract", 1524 + j, Params.parFamily.pfS, Params.parType.pt1, _hlpId + 10, 0, mxAcc, 1, Params.parEffect.peImmediatly, Params.parDim.pdAcc, TypeCode.Double);
				Add("R" + ((j + 1).ToString()) + " Tapping Gain", 1532 + j, Params.parFamily.pfS, Params.parType.pt1, _hlpId + 11, 0, 100, 1, Params.parEffect.peImmediatly, Params.parDim.pdGain, TypeCode.Double);
			}
		}


		/// <summary>
		/// Each channel index gets "0" on the eight fixed entries, indices 0 to 7.
		/// </summary>
		protected override void defValue() {
			for (int channelIdx = 0; channelIdx < Config.NumberOfChannels; channelIdx++) {
				for (int paramIdx = 0; paramIdx < 8; paramIdx++) {
					this[paramIdx].SetVal(channelIdx, "0");
				}
			}
			// For every spindle, each range writes four slots at 8 + rangeIdx plus 0, 1, 2 or 3
			// times NumberOfRanges. With four ranges and rangeIdx = 1, these are indices 9, 13, 17
			// and 21, set to "10", "0.15", "10" and "16.66".
			for (int spindleIdx = 0; spindleIdx < Config.NumberOfSpindles; spindleIdx++) {
				for (int rangeIdx = 0; rangeIdx < Config.NumberOfRanges; rangeIdx++) {
					this[8 + rangeIdx].SetVal(spindleIdx, "10");
					this[8 + rangeIdx + Config.NumberOfRanges].SetVal(spindleIdx, "0.15");
					this[8 + rangeIdx + (2 * Config.NumberOfRanges)].SetVal(spindleIdx, "10");
					this[8 + rangeIdx + (3 * Config.NumberOfRanges)].SetVal(spindleIdx, "16.66");
				}
			}
		}

	}
}
