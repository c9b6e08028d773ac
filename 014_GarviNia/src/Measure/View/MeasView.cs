/*
 * Flattens one measurement into display fields: up to four axis, result and info triples taken
 * from its result object, plus an editable index and comment that raise change notifications. The
 * result fields are readonly and set only in the constructor, so a view never follows later
 * changes to its measurement.
 */
using System;
using System.ComponentModel;
using GarviNia.Measure.Data;

namespace GarviNia.Measure.View
{
	internal class MeasView : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private int _idx = 0;
		public int Index
		{
			get { return _idx; }
			set { _idx = value; OnPropertyChanged("Index"); }
		}
		private string _comment = "";
		public string Comment
		{
			get { return _comment; }
			set { _comment = value; OnPropertyChanged("Comment"); }
		}
		
		public readonly string Image = "";

		public readonly string MeasType = "";

		public readonly string Axis1 = "";
		/// <summary>
		/// NaN marks an unused slot, and each HasResult property tests for exactly that.
		/// </summary>
		public readonly double Result1 = double.NaN;
		public readonly string ExtraInfo1 = "";
		public bool HasResult1 { get { return !double.IsNaN(Result1); } }

		public readonly string Axis2 = "";
		public readonly double Result2 = double.NaN;
		public readonly string ExtraInfo2 = "";
		public bool HasResult2 { get { return !double.IsNaN(Result2); } }

		public readonly string Axis3 = "";
		public readonly double Result3 = double.NaN;
		public readonly string ExtraInfo3 = "";
		public bool HasResult3 { get { return !double.IsNaN(Result3); } }

		public readonly string Axis4 = "";
		public readonly double Result4 = double.NaN;
		public readonly string ExtraInfo4 = "";
		public bool HasResult4 { get { return !double.IsNaN(Result4); } }

		/// <summary>
		/// A null measurement produces a view with every field at its default, including index 0.
		/// </summary>
		public MeasView(MeasData iData, int iIdx = 0)
		{
			if (iData != null)
			{
				Index = iIdx;

				string[] rAxs = null;
				double[] rRes = null;
				string[] rExtraInfo = null;
				// The result fills three parallel arrays that are read at the same position, so
				// rRes and rExtraInfo must be at least as long as rAxs.
				if (iData.Result != null) iData.Result.GetResult(ref rAxs, ref rRes, ref rExtraInfo);
				if (rAxs != null)
				{
					for (int i = 0; i < rAxs.Length; i++)
					{
						// Positions past the fourth have no case and are dropped. For example,
						// five axes fill only slots 1 to 4.
						switch (i)
						{
							case 0:
								Axis1 = rAxs[i];
								Result1 = rRes[i];
								ExtraInfo1 = rExtraInfo[i];
								break;
							case 1:
								Axis2 = rAxs[i];
								Result2 = rRes[i];
								ExtraInfo2 = rExtraInfo[i];
								break;
							case 2:
								Axis3 = rAxs[i];
								Result3 = rRes[i];
								ExtraInfo3 = rExtraInfo[i];
								break;
							case 3:
								Axis4 = rAxs[i];
								Result4 = rRes[i];
								ExtraInfo4 = rExtraInfo[i];
								break;
						}
					}
				}
			}
		}
	}
}
