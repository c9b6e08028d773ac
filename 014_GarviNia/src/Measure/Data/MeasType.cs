/*
 * Holds a measurement's type and subtype, sending every subtype assignment through
 * CheckTypeSubtypeCombo; a rejected subtype stays or becomes Undefined, and ChangeType keeps the
 * current subtype only while the pair still passes.
 */
using System.Windows.Media.Media3D;
using GLVisualizerNET;
using GalveNia;


namespace GarviNia.Measure.Data
{

	internal class MeasType
	{
		public EType Type { get; private set; } = EType.Unknown;
		public ESubtype Subtype { get; private set; } = ESubtype.Undefined;
		
		public MeasType()
		{
		}

		public MeasType(EType iType)
		{
			Type = iType;
		}

		public MeasType(EType iType, ESubtype iSubtype)
		{
			Type = iType;
			if (CheckTypeSubtypeCombo(iType, iSubtype)) Subtype = iSubtype;
		}

		public bool ChangeType(EType iNewType)
		{
			Type = iNewType;

			if (!CheckTypeSubtypeCombo(Type, Subtype)) Subtype = ESubtype.Undefined;

			return true;
		}

		public bool ChangeSubtype(ESubtype iNewSubtype)
		{
			if (CheckTypeSubtypeCombo(Type, iNewSubtype))
			{
				Subtype = iNewSubtype;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Accepts every pair as written, so ChangeSubtype always returns true and ChangeType never
		/// resets Subtype.
		/// </summary>
		private bool CheckTypeSubtypeCombo(EType iType, ESubtype iSubtype)
		{
			return true;
		}
	}
}
