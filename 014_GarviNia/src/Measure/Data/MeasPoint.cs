/*
 * Holds one measured coordinate as a private copy of the raw vector, together with a compensated
 * value and a flag that both start unset.
 */
using AlnoTo;
using AlnoTo.Direct.Channel.Positions;
using GarviNia.Measure.NCVector;

namespace GarviNia.Measure.Data
{
	internal class MeasPoint
	{
		private NCvec3 Raw;
		private NCvec3 Comp;
		public bool Compensated { get; private set; } = false;

		public MeasPoint(NCvec3 iMeasCoord)
		{
			Raw = new NCvec3(iMeasCoord);
		}
		public MeasPoint(double x, double y, double z)
		{
			Raw = new NCvec3(x, y, z);
		}
		public bool Compensate()
		{
			return true;
		}
	}
}
