using System;
using CalraDor;

namespace RaldeRex
{
	/// <summary>
	/// Editor of the PLC keyboard (the soft keys the PLC program reads) in the PLC editor's tab page.
	/// Its data format in the PLC project is not known here: it holds none yet.
	/// </summary>
	public class newKeyboard : PlcAddins
	{
		PlcMessageView.ClassCallback CallBack;

		/// <summary>Editing is disabled while the PLC editor says so (the PLC runs).</summary>
		public bool EditDisabled
		{
			get { return CallBack == null ? true : CallBack(); }
			set { Enabled = !value; }
		}

		public void SetFatherForm(TouchForm iFatherForm)
		{
			parentPlcForm = iFatherForm;
		}

		public void SetCallBack(PlcMessageView.ClassCallback callback)
		{
			CallBack = callback;
		}

		public void Clear()
		{
		}

		public void ScrollWheel(Int32 Clicks, Int32 Delta)
		{
		}
	}

	/// <summary>
	/// Editor of the PLC buttons of the newer panels in the PLC editor's tab page. Its data format in the
	/// PLC project is not known here: it holds none yet.
	/// </summary>
	public class newPlcButtons : PlcAddins
	{
	}
}
