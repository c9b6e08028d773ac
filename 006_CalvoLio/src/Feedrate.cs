/*
 * Registers feed and speed parameters: default, rapid and limit feeds, corner and circle feeds,
 * jog and probing feeds, two spindle speed limits per range, and two jog base values. In defValue,
 * pfG5_1 entries get defaults per channel, pfG5 entries per axis and pfS entries per spindle.
 * Changing an entry's family therefore means moving its default to the matching loop. Entries are
 * addressed by the position of their Add call, so the constructor's order is what defValue relies
 * on.
 */
using System;
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct.Parameters;

namespace CalvoLio {
	/// <summary>
	/// Feedrate parameters.
	/// </summary>
	class Feedrate : GroupElements {
		public Feedrate(uint _hlpId)
			: base("Feedrate", 38) {

			// Common upper limit for the feed and speed entries. Feed Mult (100) and the two flag
			// entries use their own bounds instead.
			double mxVal = 10000000;

			Add("Default F G94", 300, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Default F G95", 301, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 1, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVelRot, TypeCode.Double);
			Add("Ref Rapid", 302, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 2, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Ref Feed", 303, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 3, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Rapid", 304, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 4, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Max Feed", 305, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 5, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			// The range 0–3 holds every combination of the two flags labelled at positions 0 and
			// 1.
			Add("Feed Control", 306, Params.parFamily.pfG5_1, Params.parType.pt2, _hlpId + 6, 0, 3, 1, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.Byte);
			this[6].AddResVal(0, "FDF");
			this[6].AddResVal(1, "GEO");
			Add("Crit A Diff", 307, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 7, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdAng, TypeCode.Double);
			Add("Feed Corn", 308, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 8, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Crit F Diff", 309, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 9, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Circ F Min", 310, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 10, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("G31 Feed", 311, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 11, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("G37 Feed", 312, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 12, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Feed Mult", 313, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 13, 0, 100, 1, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.Double);
			Add("Manual Rapid", 314, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 14, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Jog Max Feed", 315, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 15, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			// The lower bound of 1 excludes zero, and the labels use the values 1, 2 and 4 rather
			// than consecutive positions. defValue starts this entry at 1.
			Add("Jog F Contr", 316, Params.parFamily.pfG5_1, Params.parType.pt0, _hlpId + 16, 1, 4, 2, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.Byte);
			this[16].AddResVal(1, "JFT");
			this[16].AddResVal(2, "JFP");
			this[16].AddResVal(4, "JFM");
			Add("Jog F G94", 317, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 17, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Jog F G95", 318, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 18, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVelRot, TypeCode.Double);
			Add("T Meas Feed", 319, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 19, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			// Each range adds two pfS entries with ids 320 + j and 328 + j. Every range shares the
			// help ids _hlpId + 20 and _hlpId + 21.
			for (uint j = 0; j < Config.NumberOfRanges; j++) {
				Add("R" + ((j + 1).ToString()) + " S Rapid", 320 + j, Params.parFamily.pfS, Params.parType.pt1, _hlpId + 20, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdSpeed, TypeCode.Double);
				Add("R" + ((j + 1).ToString()) + " S F Max", 328 + j, Params.parFamily.pfS, Params.parType.pt1, _hlpId + 21, 0, mxVal, 1, Params.parEffect.peImmediatly, Params.parDim.pdSpeed, TypeCode.Double);
			}

			// After the range block, the entry ids continue at 336 and the help ids jump to _hlpId
			// + 36 and _hlpId + 37.
			Add("Jog JFT Base Linear", 336, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 36, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Jog JFT Base Rotary", 337, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 37, 0, mxVal, 2, Params.parEffect.peImmediatly, Params.parDim.pdVelRotBase, TypeCode.Double);

		}

		/// <summary>
		/// Per-channel defaults for the pfG5_1 entries. Indices 36 and 37 reach the two jog base
		/// entries only when NumberOfRanges is 8, because 20 fixed entries plus 2 × 8 range entries
		/// place them there.
		/// </summary>
		protected override void defValue() {
			for (int channelIdx = 0; channelIdx < Config.NumberOfChannels; channelIdx++) {
				this[0].SetVal(channelIdx, "1000");
				this[1].SetVal(channelIdx, "1");
				this[6].SetVal(channelIdx, "0");
				this[7].SetVal(channelIdx, "5");
				this[8].SetVal(channelIdx, "100");
				this[10].SetVal(channelIdx, "1000");
				this[11].SetVal(channelIdx, "1000");
				this[12].SetVal(channelIdx, "1000");
				this[13].SetVal(channelIdx, "1.5");
				this[16].SetVal(channelIdx, "1");
				this[17].SetVal(channelIdx, "1000");
				this[18].SetVal(channelIdx, "1");
				this[19].SetVal(channelIdx, "100");
				this[36].SetVal(channelIdx, "0");
				this[37].SetVal(channelIdx, "0");
			}
			// Each pfG5 entry (rapids, feed limits, the critical feed difference and the manual
			// and jog maxima) gets "1000" for every axis.
			for (int axisIdx = 0; axisIdx < Config.NumberOfAxes; axisIdx++) {
				this[2].SetVal(axisIdx, "1000");
				this[3].SetVal(axisIdx, "1000");
				this[4].SetVal(axisIdx, "1000");
				this[5].SetVal(axisIdx, "1000");
				this[9].SetVal(axisIdx, "1000");
				this[14].SetVal(axisIdx, "1000");
				this[15].SetVal(axisIdx, "1000");
            }
			// The two slot groups start at index 20 and together cover 2 × NumberOfRanges entries,
			// all set to "1000". Because every slot gets the same value, the interleaved order in
			// which the constructor added them does not affect the result.
			for (int spindleIdx = 0; spindleIdx < Config.NumberOfSpindles; spindleIdx++) {
				for (int rangeIdx = 0; rangeIdx < Config.NumberOfRanges; rangeIdx++) {
					this[20 + rangeIdx].SetVal(spindleIdx, "1000");
					this[20 + rangeIdx + Config.NumberOfRanges].SetVal(spindleIdx, "1000");
				}
            }
        }

	}
}
