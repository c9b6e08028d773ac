namespace RaldeRex
{
	/// <summary>
	/// Editor of the PLC keyboard (the soft keys the PLC program reads) in the PLC editor's tab page: rows of a key
	/// number and its text, kept in the PLC project as the messages are (PlcMessageView), ended by
	/// "EndLanguageKeyboardText" and "EndAllKeyboardText".
	/// </summary>
	public class newKeyboard : PlcMessageView
	{
		public newKeyboard() : base("Keyboard")
		{
			grid.Columns.Add("Text", MSG_Language.MSG_Text_I);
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
