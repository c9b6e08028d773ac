using System;
using CalraDor;

namespace RaldeRex
{
	/// <summary>
	/// Editor of the PLC messages (a text per language) in the PLC editor.
	/// </summary>
	public class PlcMessageView : PlcAddins
	{
		/// <summary>Asks the PLC editor whether editing is disabled.</summary>
		public delegate bool ClassCallback();

		ClassCallback CallBack;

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

		public void SetCallBack(ClassCallback callback)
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
