/*
 * Declares the delegate types and the two private enums of the ParamCompare form; the static
 * constructor has no body.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CalraDor;
using TelmeDor;
using AlnoTo;
using MiriRel;

namespace JALDERIO.ECAT
{
	public partial class ParamCompare : TouchRealForm
	{
		static ParamCompare()
		{
		}

		public delegate void rFuncType();

		public delegate void refreshDelegate(Slave sl);

		private delegate void MsgBoxDelegate(string mbStr, bool err);

		private delegate void GeneralVoidDelegate();

		private delegate void PBarDelegate(int pbValue);

		/// <summary>
		/// All is 0, so Set0 through Set7 take the values 1 to 8.
		/// </summary>
		private enum parSet
		{
			All,
			Set0,
			Set1,
			Set2,
			Set3,
			Set4,
			Set5,
			Set6,
			Set7
		}

		private enum sourceTypes
		{
			DRV,
			PARSOEOLD,
			PARSOE,
			PARCOE,
			DEVICEBIN,
			SLAVE,
			sttProbe
		}
	}
}
