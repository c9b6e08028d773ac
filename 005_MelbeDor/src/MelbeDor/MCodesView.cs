using RaldeRex;

namespace MelbeDor
{
	/// <summary>
	/// The PLC project's M codes page in the PLC editor: rows of an M code and its text in each language, kept in
	/// the PLC project as the messages are (PlcMessageView), ended by "EndLanguageMCodeText" and "EndAllMCodeText".
	/// </summary>
	public class MCodesView : PlcMessageView
	{
		public MCodesView() : base("MCode")
		{
		}
	}
}
