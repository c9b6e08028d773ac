/*
 * Wraps a sequence of measurements in an observable collection of views, one per measurement in
 * input order, each with the default index 0.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GarviNia.Measure.Data;

namespace GarviNia.Measure.View
{
	internal class MeasList
	{
		public ObservableCollection<MeasView> MeasViews { get; set; } = new ObservableCollection<MeasView>();

		public MeasList(IEnumerable<MeasData> iMeas)
		{
			foreach (MeasData meas in iMeas)
			{
				MeasViews.Add(new MeasView(meas));
			}
		}

	}
}
