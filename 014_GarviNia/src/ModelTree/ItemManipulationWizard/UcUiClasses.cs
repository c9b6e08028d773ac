/*
 * CornerCBox wraps an eCorner for combo boxes: it shows a readable label through ToString and can
 * map that label back to the corner. OpEventArgs carries a sender id together with either an
 * operation and its data, or a change to the Next and Back enabled states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviNia.ModelTree.DataHandling;

namespace GarviNia.ModelTree.ItemManipulationWizard {
	public class CornerCBox {
		/// <summary>
		/// Each instance builds its own copy of this table. ToString throws for any corner not
		/// listed here, such as None.
		/// </summary>
		public readonly Dictionary<eCorner, string> cBoxCorner = new Dictionary<eCorner, string> {
				{ eCorner.XM, "X-"}, { eCorner.X0, "X middle"}, { eCorner.XP, "X+" }, { eCorner.XOrig, "X original" },
				{ eCorner.YM, "Y-"}, { eCorner.Y0, "Y middle"}, { eCorner.YP, "Y+" }, { eCorner.YOrig, "Y original" },
				{ eCorner.ZM, "Z-"}, { eCorner.Z0, "Z middle"}, { eCorner.ZP, "Z+" }, { eCorner.ZOrig, "Z original" }
		};
		public CornerCBox(eCorner iVal){
			SelectedCorner = iVal;
		}

		public eCorner SelectedCorner { get; set; }
		public override string ToString() => cBoxCorner[SelectedCorner];

		/// <summary>
		/// Looks the label up by position in Values and takes the key at the same position; keys
		/// and values of the same dictionary enumerate in matching order. For example, "Y+" is at
		/// index 6, which gives YP.
		/// </summary>
		public eCorner FromString(string iString) {
			int i = cBoxCorner.Values.ToList().IndexOf(iString);
			if (i >= 0) {
				return cBoxCorner.Keys.ElementAt(i);
			} else throw new InvalidOperationException("Cannot convert \"" + iString + "\" to eCorner value");
		}
	}
	public class OpEventArgs : EventArgs {
		public eOperation OpType { get; private set; } = eOperation.None;
		public object Data { get; private set; } = null;
		public int SenderID { get; private set; } = -1;
		public bool NextEnabled = true;
		public bool BackEnabled = true;
		public OpEventArgs(int id, eOperation iType, object iData = null) {
			SenderID = id;
			this.OpType = iType;
			this.Data = iData;
		}
		/// <summary>
		/// In this form OpType is always ChangeEnabled and Data is always null.
		/// </summary>
		public OpEventArgs(int id, bool nextEn, bool backEn) {
			SenderID = id;
			this.OpType = eOperation.ChangeEnabled;
			this.Data = null;
			this.NextEnabled = nextEn;
			this.BackEnabled = backEn;
		}
	}
}
