/*
 * Holds a single emulator entry, the NC mode, with six labelled choices from 0 to 5. defValue sets
 * slot 0 to 4, the "EmulDesktop" label.
 */
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct.Parameters;

namespace CalvoLio {
	/// <summary>
	/// Emulator parameters.
	/// </summary>
	class Emulator : GroupElements {
		public Emulator(uint _hlpId)
			: base("Emulator", 1) {
			Add("NC Mode", 5000, Params.parFamily.pfEmulator, Params.parType.pt0, _hlpId, 0, 5, 0, Params.parEffect.peNone, Params.parDim.pdDoNotUseD, System.TypeCode.UInt32);
			this[0].AddResVal(0, "RealRun");
			this[0].AddResVal(1, "RealRunTest");
			this[0].AddResVal(2, "EmulTimer");
			this[0].AddResVal(3, "EmulCE");
			this[0].AddResVal(4, "EmulDesktop");
			this[0].AddResVal(5, "EmulEth");
		}


		protected override void defValue() {
			this[0].SetVal(0, "4");
		}


	}
}
