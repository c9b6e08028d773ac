/*
 * Describes a measurement result: its type, axis, and ref-filled output arrays.
 */
namespace GarviNia.Measure.Data
{
	internal interface IResult
	{
		EResType Type { get; }
		EResAxis Ax { get; }

		bool GetResult(ref string[] axis, ref double[] value, ref string[] info);
	}
}
