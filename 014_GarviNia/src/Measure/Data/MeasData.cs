/*
 * Collects the probe points of one measurement of a given type and stamps it with its creation
 * time. Points are appended or replaced in a private array and compensated one by one or all at
 * once. Their combined state drives the Compensated flag and the gate in CalcResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoTo;
using AlnoTo.Direct;
using AlnoTo.Direct.Enums;
using AlnoTo.Direct.Actions;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Channel.Positions;
using AlnoTo.Direct.Misc;
using AlnoTo.Direct.PLC;
using AlnoTo.Direct.Tools;
using GarviNia.Measure.NCVector;

namespace GarviNia.Measure.Data
{
	internal class MeasData
	{
		public bool Ready { get; private set; } = false;
		public bool Finished { get; private set; } = false;
		public MeasType Meas { get; private set; }
		public DateTime Time { get; private set; }

		private MeasPoint[] Coords;
		public IResult Result { get; private set; }

		/// <summary>
		/// True only when every point reports compensated, and false while no points have been
		/// added. A zero-length array gives true, because the loop never runs.
		/// </summary>
		public bool Compensated
		{
			get
			{
				if (Coords != null)
				{
					bool cpsd = true;
					for (int i = 0; i < Coords.Length; i++) cpsd &= Coords[i].Compensated;
					return cpsd;
				}
				else return false;
			}
		}

		public MeasData(MeasType iType)
		{
			Meas = iType;
			Time = DateTime.Now;
		}

		public MeasData(MeasType iType, MeasPoint[] iMeasPts)
		{
			Meas = iType;
			// Cloning copies the array, so later changes to the caller's array do not reach this
			// measurement, but the point objects themselves are shared.
			Coords = (MeasPoint[])iMeasPts.Clone();
			Time = DateTime.Now;
		}

		public void Add(MeasPoint iMeasPt)
		{
			Add(new MeasPoint[] { iMeasPt });
		}

		public void Add(MeasPoint[] iMeasPts)
		{
			if (iMeasPts != null)
			{
				List<MeasPoint> coords = new List<MeasPoint>();
				if (Coords != null) coords = Coords.ToList();
				for (int i = 0; i < iMeasPts.Length; i++)
				{
					coords.Add(iMeasPts[i]);
				}
				Coords = coords.ToArray();
				coords.Clear();
				coords = null;
			}
		}

		public void Replace(int iIdx, MeasPoint iMeasPt)
		{
			if (iIdx > -1 && Coords != null && iIdx < Coords.Length) Coords[iIdx] = iMeasPt;
		}

		/// <summary>
		/// Runs only once Ready is set. Every point is compensated even after one fails, and the
		/// result is true only if all of them succeeded.
		/// </summary>
		public bool CompensateAll()
		{
			if (Ready)
			{
				bool cmps = true;
				for (int i = 0; i < Coords.Length; i++)
				{
					cmps &= Coords[i].Compensate();
				}
				return cmps;
			}
			return false;
		}

		public bool CompensateLast()
		{
			if (Coords != null) return CompensateOne(Coords.Length - 1);
			return false;
		}

		private bool CompensateOne(int iIdx)
		{
			if (iIdx > -1 && Coords != null && Coords.Length > iIdx) return Coords[iIdx].Compensate();
			return false;
		}

		public bool CalcResult()
		{
			if (Ready && Compensated)
			{

			}

			return false;
		}

		/// <summary>
		/// Returns a fresh list each time, or null rather than an empty list when no points were
		/// ever added.
		/// </summary>
		public List<MeasPoint> GetCoords()
		{
			List<MeasPoint> coords = null;
			if (Coords != null)
			{
				coords = Coords.ToList();
			}
			return coords;
		}
	}
}
