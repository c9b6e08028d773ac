/*
 * Defines the five-axis compensation group: an enable flag, a limit on compensation points, and a
 * start angle, angle step and angle count for each of two rotary axes. All eight entries belong to
 * pfG5_1. defValue sets each of them to "0" for every channel, so the enable flag starts cleared.
 */
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct.Parameters;

namespace CalvoLio {
	/// <summary>
	/// 5 Axis Compensation parameters.
	/// </summary>
	public class FiveAxisCompensation : GroupElements {
		public FiveAxisCompensation(uint _hlpId)
			: base("5D Compensation", 7) {
			// The range 0–1 holds the single flag labelled at position 0.
			Add("Compensation Contr.", 3400, Params.parFamily.pfG5_1, Params.parType.pt2, _hlpId, 0, 1, 0, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, System.TypeCode.Byte);
			this[0].AddResVal(0, "ENA");
			Add("Max. Num. of Compensation Points", 3401, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 2, 0, 10000, 0, Params.parEffect.peNone, Params.parDim.pdDoNotUseD, System.TypeCode.Int32);
			// Both rotary axes use the same bounds: start angle ±360, step ±120 and count 0 to 72.
			Add("1st Rot.Ax. Start Angle", 3402, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 3, -360, 360, 0, Params.parEffect.peOnText, Params.parDim.pdAng, System.TypeCode.Double);
			Add("1st Rot.Ax. Angle Step", 3403, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 4, -120, 120, 0, Params.parEffect.peOnText, Params.parDim.pdAng, System.TypeCode.Double);
			Add("1st Rot.Ax. Number of Angles", 3404, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 5, 0, 72, 0, Params.parEffect.peOnText, Params.parDim.pdDoNotUseD, System.TypeCode.Int32);
			Add("2nd Rot.Ax. Start Angle", 3405, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 6, -360, 360, 0, Params.parEffect.peOnText, Params.parDim.pdAng, System.TypeCode.Double);
			Add("2nd Rot.Ax. Angle Step", 3406, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 7, -120, 120, 0, Params.parEffect.peOnText, Params.parDim.pdAng, System.TypeCode.Double);
			Add("2nd Rot.Ax. Number of Angles", 3407, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 8, 0, 72, 0, Params.parEffect.peOnText, Params.parDim.pdDoNotUseD, System.TypeCode.Int32);
		}


		/// <summary>
		/// Loops up to Count, so any entry added to the constructor is also zeroed without editing
		/// this loop.
		/// </summary>
		protected override void defValue() {
			for (int paramIdx = 0; paramIdx < Count; paramIdx++) {
				for (int channelIdx = 0; channelIdx < Config.NumberOfChannels; channelIdx++) {
					this[paramIdx].SetVal(channelIdx, "0");
				}
			}
		}


	}
}
