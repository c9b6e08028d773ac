using System;
using CalraDor;
using RaldeRex;

namespace MelbeDor
{
	/// <summary>
	/// The PLC project's M codes page in the PLC editor. Its data format in the PLC project is not
	/// known here: it holds none yet.
	/// </summary>
	public class MCodesView : PlcAddins
	{
		PlcMessageView.ClassCallback CallBack;

		public bool EditDisabled
		{
			get { return CallBack == null ? true : CallBack(); }
			set { Enabled = !value; }
		}

		public void SetLanguageListItems(string[] LanguageList)
		{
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
}
