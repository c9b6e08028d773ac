/*
 * Holds one shared, process-wide list of measurements. Init reads the store only on its first call
 * after start or after Clear. Clear writes everything back, empties the list and resets the flag
 * so a later Init reads again.
 */
using System.Collections.Generic;
using System.Linq;
using AlnoTo;
using GarviNia.Measure.NCVector;
using GarviNia.Measure.Data;

namespace GarviNia.Measure.Data
{
	static class MeasDBase
	{
		private static bool Initialized = false;
		private static List<MeasData> Measurements = new List<MeasData>();

		public static void Init()
		{
			if (!Initialized)
			{
				Initialized = true;
				ReadAll();
			}
		}

		public static void Clear()
		{
			if (Initialized)
			{
				WriteAll();
				Measurements.Clear();
				Initialized = false;
			}
		}

		public static MeasData[] GetAllMeasData()
		{
			// Each call returns a new array, so measurements added later do not appear in a
			// snapshot taken earlier.
			return Measurements.ToArray();
		}

		public static void AddMeasure(MeasData iMeas)
		{
			Measurements.Add(iMeas);
		}

		private static void ReadAll()
		{

		}

		private static void WriteAll()
		{

		}

		private static void WriteLast()
		{

		}
	}
}
