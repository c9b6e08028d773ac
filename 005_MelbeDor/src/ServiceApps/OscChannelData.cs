namespace ServiceApps
{
	/// <summary>
	/// The settings of one oscilloscope channel as the .sco file holds them: scale (Unit per division),
	/// offset, source kind (SetBitBox, the kind's text), address (Addr, Addr2) and symbol; id is the kernel's
	/// source number (-1: none).
	/// </summary>
	internal struct OscChannelData
	{
		public int id;
		public string Unit;
		public string Offs;
		public string SetBitBox;
		public string Addr;
		public string Addr2;
		public string SymbolName;
		public bool ToRed;

		public void Init()
		{
			id = -1;
			Unit = "1";
			Offs = "0";
			SetBitBox = "";
			Addr = "";
			Addr2 = "";
			SymbolName = "";
			ToRed = false;
		}
	}
}
