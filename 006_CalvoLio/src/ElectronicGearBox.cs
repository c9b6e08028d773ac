/*
 * Defines the electronic gear box group: a control flag set, a master spindle, slave and
 * helical-compensation axes, and retract distance, feed and delay. Each selector entry is tied to
 * a result table, spindles for the master and axes for the slave and helical axis. GetResTable
 * reattaches that table before every lookup, so the choices follow the current configuration.
 * defValue zeroes every entry, per axis for the retract distance and per channel for the rest.
 */
using System;
using TelmeDor;
using AlnoTo;
using AlnoTo.Direct.Parameters;

namespace CalvoLio {
	/// <summary>
	/// Parameters for electronic gear box.
	/// </summary>
	class ElectronicGearBox : GroupElements {
		public ElectronicGearBox(uint _hlpId)
			: base("Electronic Gear Box", 7) {
			// The range 0–7 covers any combination of the three flags labelled at positions 0, 1
			// and 2.
			Add("EGB Contr", 1800, Params.parFamily.pfG5_1, Params.parType.pt2, _hlpId, 0, 7, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.Byte);
			this[0].AddResVal(0, "RCE");
			this[0].AddResVal(1, "FRS");
			this[0].AddResVal(2, "FHC");
			// The upper bound is the spindle count, and SetResTable on index 1 makes the
			// selectable values come from the spindle family.
			Add("EGB Master", 1801, Params.parFamily.pfG5_1, Params.parType.pt0, _hlpId + 1, 0, Config.NumberOfSpindles, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.UInt32);
			SetResTable(1, Params.parFamily.pfS);
			Add("EGB Slave", 1802, Params.parFamily.pfG5_1, Params.parType.pt0, _hlpId + 2, 0, Config.NumberOfAxes, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.UInt32);
			SetResTable(2, Params.parFamily.pfG5);
			Add("Helical Comp Axis", 1803, Params.parFamily.pfG5_1, Params.parType.pt0, _hlpId + 3, 0, Config.NumberOfAxes, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseD, TypeCode.UInt32);
			SetResTable(3, Params.parFamily.pfG5);
			// Only the retract distance is registered in the pfG5 family and allows negative
			// values. This is why defValue fills index 4 per axis instead of per channel.
			Add("Retr. Dist", 1804, Params.parFamily.pfG5, Params.parType.pt1, _hlpId + 4, double.MinValue, double.MaxValue, 3, Params.parEffect.peImmediatly, Params.parDim.pdDoNotUseForm, TypeCode.Double);
			Add("Retr. Feed", 1805, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 5, 0, double.MaxValue, 3, Params.parEffect.peImmediatly, Params.parDim.pdVel, TypeCode.Double);
			Add("Retr. Delay", 1806, Params.parFamily.pfG5_1, Params.parType.pt1, _hlpId + 6, 0, 25, 3, Params.parEffect.peImmediatly, Params.parDim.pdTau, TypeCode.Double);
		}


		/// <summary>
		/// Walks every registered entry and sets "0" on each: once per axis for index 4 and once
		/// per channel for all the others.
		/// </summary>
		protected override void defValue() {
			for (int paramIdx = 0; paramIdx < ElementsList.Count; paramIdx++) {
				if (paramIdx != 4) {
					for (int channelIdx = 0; channelIdx < Config.NumberOfChannels; channelIdx++) {
						this[paramIdx].SetVal(channelIdx, "0");
					}
				}
				else {
					for (int axisIdx = 0; axisIdx < Config.NumberOfAxes; axisIdx++) {
						this[paramIdx].SetVal(axisIdx, "0");
					}
				}
			}
		}


		/// <summary>
		/// Only list indices 1, 2 and 3 get their tables refreshed. Any other index goes straight
		/// to the base lookup.
		/// </summary>
		public override System.Data.DataTable GetResTable(int listIdx) {
			// aggiorna le trasformazioni associate alla tabella dei risultati
			if (listIdx == 1) SetResTable(listIdx, Params.parFamily.pfS);
			if (listIdx == 2 || listIdx == 3) SetResTable(listIdx, Params.parFamily.pfG5);
			return base.GetResTable(listIdx);
		}


	}
}
