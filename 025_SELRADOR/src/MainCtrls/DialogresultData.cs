using TelmeDor;
using System.Windows.Forms;

namespace SELRADOR.MainCtrls
{
	public class DialogresultData
	{
		public enum VELRETORDialogResultData
		{
			Yes,
			No,
			Cancel,
			OK
		}

		/// <summary>
		/// Matches the names of the VELRETORDialogResult members with case-sensitive ==. Any other
		/// string, including null, maps to OK.
		/// </summary>
		public VELRETORDialogResultData GetVELRETORDialogValue(string dialogRes)
		{
			VELRETORDialogResultData ret = VELRETORDialogResultData.OK;

			if (dialogRes == VELRETORDialogResult.Cancel.ToString())
				ret = VELRETORDialogResultData.Cancel;
			else if (dialogRes == VELRETORDialogResult.Yes.ToString())
				ret = VELRETORDialogResultData.Yes;
			else if (dialogRes == VELRETORDialogResult.No.ToString())
				ret = VELRETORDialogResultData.No;
			return ret;
		}
	}
}
