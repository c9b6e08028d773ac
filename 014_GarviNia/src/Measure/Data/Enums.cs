/*
 * Defines measurement kinds, subtypes, probe directions, result axes and result types;
 * corresponding members share numbers across enums.
 */
namespace GarviNia.Measure.Data
{
	public enum EType
	{
		Unknown = 0,
		Point
	}

	public enum ESubtype
	{
		Undefined = 0,
		XP = 1,
		XN = 2,
		YP = 3,
		YN = 4,
		ZP = 5,
		ZN = 6,
		XY = 17,
		ZX = 18,
		YZ = 19,
	}

	public enum EDirection
	{
		Undefined = 0,
		/// <summary>
		/// Directions copy ESubtype values, so an int cast maps XP through ZN one-to-one.
		/// </summary>
		XP = (int)ESubtype.XP,
		XN = (int)ESubtype.XN,
		YP = (int)ESubtype.YP,
		YN = (int)ESubtype.YN,
		ZP = (int)ESubtype.ZP,
		ZN = (int)ESubtype.ZN,

		Custom = 9,
	}

	public enum EResAxis
	{
		None = 0,
		X = 1,
		Y = 2,
		Z = 3,
		XY = (int)ESubtype.XY,
		ZX = (int)ESubtype.ZX,
		YZ = (int)ESubtype.YZ,
		XYZ = 10,
	}

	public enum EResType
	{
		Unknown = 0,
		Point,
		Dist,
		Plane,
		Angle,
	}
}
