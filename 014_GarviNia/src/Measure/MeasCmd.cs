/*
 * Drives a single active measurement. Construction loads the shared store and builds a list view
 * from it. A request starts a new measurement only when none is active or the last one has
 * finished.
 */
using AlnoTo;
using GarviNia.ModelHandling.ModelItems;
using GarviNia.Measure.Data;
using GarviNia.Measure.View;

namespace GarviNia.Measure
{
	internal class MeasCmd
	{
		private MeasData ActiveMeas;
		private string ErrorMSG;

		public MeasList AllMeasView { get; private set; }
		/// <summary>
		/// Builds a new view object on every read, so callers get a snapshot of the active
		/// measurement.
		/// </summary>
		public MeasView ActiveMeasView { get { return new MeasView(ActiveMeas); } }

		public MeasCmd()
		{
			MeasDBase.Init();
			AllMeasView = new MeasList(MeasDBase.GetAllMeasData());
		}

		public bool RequestMeasurement(MeasType iMeasType)
		{
			bool bRet = false;
			if (ActiveMeas == null || ActiveMeas.Finished)
			{
				ActiveMeas = new MeasData(iMeasType);
				string block = "";
				int retb = Channel.Programs.SetNewBlock(block, 0, ref ErrorMSG);
				bRet = retb > 0;
				if (bRet)
				{
					// Removing the handler before adding it keeps exactly one subscription, even
					// when several requests succeed one after another.
					Channel.State.EventStartStop -= State_EventStartStop;
					Channel.State.EventStartStop += State_EventStartStop;
				}
				else
				{
					// A rejected block drops the new measurement, so it does not block the next
					// request.
					ActiveMeas = null;
				}

			}
			return bRet;
		}

		public void GetCurrentPos()
		{
			var o = Channel.Positions.AxPosAllData;
		}

		private void State_EventStartStop(int chIndex, System.EventArgs e)
		{
		}

		public event tMeasFinished MeasFinished;
		public delegate void tMeasFinished();

		private void EventMeasFinishedFire()
		{
			if (MeasFinished != null) MeasFinished();
		}
	}
}
