using System;
using System.IO;
using System.Windows.Forms;
using CalraDor;

namespace RaldeRex
{
	/// <summary>
	/// Base of the PLC project add-in editors (buttons, messages, ...) shown in the PLC editor's tab pages:
	/// they read their part of the PLC project file and tell the editor when their data change.
	/// </summary>
	public class PlcAddins : UserControl
	{
		public delegate void EventmodifyDelegate(EventArgs e);
		public event EventmodifyDelegate Eventmodify;

		protected TouchForm parentPlcForm;

		protected void EventmodifyFire()
		{
			if (Eventmodify != null)
				Eventmodify(new EventArgs());
		}

		public virtual void Open(BinaryReader br, int fileVersion)
		{
		}
	}
}
