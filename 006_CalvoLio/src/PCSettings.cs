/*
 * Exposes thirteen PC-level settings as one parameter group: the clock, eight network values read
 * through WinCEAPI, the UI language, keyboard repeat timing and a code page. The constructor
 * declares each entry with its id (5100–5112), range and labelled choices, and defValue fills them
 * from the running system and the registry. GetNameTable builds a one-row table with the current
 * system reading for a single entry. SetVal validates input, writes language and keyboard changes
 * to the registry, then stores the value through the base class.
 */
#region Using directives
using System;
using System.Net;
using TelmeDor;
using AlnoTo.Direct.Parameters;
using GalveNia;
using System.Data;
#endregion
namespace CalvoLio
{
	internal class PCSettings : GroupElements
	{
		public PCSettings(UInt32 _hlpId) : base ("PC Settings", 13)
		{
			wrEff = writeEffect.Never;
			Add ("Date_Time", 5100, Params.parFamily.PCU, Params.parType.Pos, _hlpId, 0, 0, 3, Params.parEffect.Immediate, Params.parDim.Na, TypeCode.String);
			Add ("IP Address", 5101, Params.parFamily.PCU, Params.parType.Pos, _hlpId +1, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP Mask", 5102, Params.parFamily.PCU, Params.parType.Pos, _hlpId +2, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP GateWay", 5103, Params.parFamily.PCU, Params.parType.Pos, _hlpId +3, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP Primary DNS", 5104, Params.parFamily.PCU, Params.parType.Pos, _hlpId +4, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP Secondary DNS", 5105, Params.parFamily.PCU, Params.parType.Pos, _hlpId +5, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP Primary WINS", 5106, Params.parFamily.PCU, Params.parType.Pos, _hlpId +6, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP Secondary WINS", 5107, Params.parFamily.PCU, Params.parType.Pos, _hlpId +7, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			Add ("IP DHCP", 5108, Params.parFamily.PCU, Params.parType.Pos, _hlpId +8, 0, 0, 3, Params.parEffect.Mch, Params.parDim.Na, TypeCode.String);
			// Language is stored as an index into Config.LanguageStrings, so its range is 0 to
			// Length-1 and the loop below labels each index with its string; with three strings
			// the range is 0–2.
			Add ("Language", 5109, Params.parFamily.PCU, Params.parType.Na, _hlpId +9, 0, (double)(TelmeDor.Config.LanguageStrings.Length-1), 3, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			for(int i=0;i<TelmeDor.Config.LanguageStrings.Length;i++)
				this[9].AddResVal(i, TelmeDor.Config.LanguageStrings[i]);
			Add ("Keyb Init Delay", 5110, Params.parFamily.PCU, Params.parType.Pos, _hlpId +10, 250, 1000, 3, Params.parEffect.Par, Params.parDim.Na, TypeCode.Int32);
			Add ("Keyb RepeatRate", 5111, Params.parFamily.PCU, Params.parType.Pos, _hlpId +11, 2, 30, 3, Params.parEffect.Par, Params.parDim.Na, TypeCode.Int32);

			// Only the listed code pages get labels; the 0–10000 range itself does not restrict
			// input to them.
			Add ("CodePage", 5112, Params.parFamily.PCU, Params.parType.Na, _hlpId +12, 0, 10000, 3, Params.parEffect.Par, Params.parDim.Na, TypeCode.UInt32);
			this[12].AddResVal(1250, "1250 - Windows Central European");
			this[12].AddResVal(1251, "1251 - Windows Cyrillic");
			this[12].AddResVal(1252, "1252 - Windows Latin alphabet");
			this[12].AddResVal(1253, "1253 - Windows Greek");
			this[12].AddResVal(1254, "1254 - Windows Latin 5 (Turkish)");
			this[12].AddResVal(1255, "1255 - Windows Hebrew");
			this[12].AddResVal(1256, "1256 - Windows Arabic");
			this[12].AddResVal(1257, "1257 - Windows Baltic");
			this[12].AddResVal(1258, "1258 - Windows Vietnamese");
			this[12].AddResVal(437,  "437 - DOS USA");
			this[12].AddResVal(850,  "850 - Multilingual (Latin-1)");
			this[12].AddResVal(852,  "852 - Slavic (Latin-2)");
			this[12].AddResVal(866,  "866 - Cyrillic");
		}

		/// <summary>
		/// Seeds defaults from the live system: clock and network values from WinCEAPI, language
		/// and keyboard timing from the registry, with fallbacks when those reads fail.
		/// </summary>
		protected override void defValue()
		{
			this[0].values[0] = (DateTime.Now.ToLocalTime()).ToString();
			this[1].values[0] = WinCEAPI.IPAdrress;
			this[2].values[0] = WinCEAPI.IPMask;
			this[3].values[0] = WinCEAPI.IPGateway;
			this[4].values[0] = WinCEAPI.IPPrimaryDNS;
			this[5].values[0] = WinCEAPI.IPSecondaryDNS;
			this[6].values[0] = WinCEAPI.IPPrimaryWINS;
			this[7].values[0] = WinCEAPI.IPSecondaryWINS;
			this[8].values[0] = WinCEAPI.IPDHCPEnabled.ToString();

			// idx stays 0, the first language, when the registry language matches no entry or
			// GetLanguage throws; the empty catch keeps that failure from stopping the rest of
			// defValue.
			UInt32 idx = 0;
          
			try
			{
				string lang = GetSetRegistry.GetLanguage();

				for(UInt32 i = 0; i < Config.LanguageStrings.Length; i++)
				{
					if(lang == Config.LanguageStrings[i])
					{
						idx = i;
						break;
					}
				}
			}
			catch(Exception)
			{
			}
			this[9].values[0] = idx;

			int initDelay = 0;
			int rate = 0;
			// If the keyboard registry read fails, 500 and 20 are used, both inside the 250–1000
			// and 2–30 ranges declared for these entries.
			if(!WinCEAPI.GetRegistryKeyb(ref initDelay, ref rate))
			{
				initDelay = 500;
				rate = 20;
			}
			this[10].values[0] = initDelay;
			this[11].values[0] = rate;
			this[12].values[0] = 1250u;
		}

		/// <summary>
		/// Builds a table with Idx (read-only, unique, primary key), Name, Mch Value and User Value
		/// columns and one row for the entry at listIdx; Mch Value is left empty and User Value
		/// holds the live reading. A listIdx outside 0–12 gives the columns with no rows.
		/// </summary>
		public override DataTable GetNameTable(bool usedValue, int listIdx)
		{
			DataTable pTable = new DataTable("NameTable");
			DataColumn pColumn;
			DataRow pRow;

			DataColumn[] PrimaryKeyColumns = new DataColumn[1];
			pColumn = new DataColumn("Idx", System.Type.GetType("System.Int32"));
			pColumn.Caption = "Idx";
			pColumn.ReadOnly = true;
			pColumn.Unique = true;
			PrimaryKeyColumns[0] = pColumn;
			pTable.Columns.Add(pColumn);

			pColumn = new DataColumn("Name", System.Type.GetType("System.String"));
			pColumn.Caption = "Name";
			pColumn.ReadOnly = true;
			pTable.Columns.Add(pColumn);
          
			pColumn = new DataColumn("Mch Value", System.Type.GetType("System.String"));
			pColumn.ReadOnly = false;
			pTable.Columns.Add(pColumn);

			pColumn = new DataColumn("User Value", System.Type.GetType("System.String"));
			pColumn.ReadOnly = false;
			pTable.Columns.Add(pColumn);

			switch(listIdx)
			{
				// Cases 0 to 8 also copy the fresh reading into values[0], so the stored value
				// follows the system each time the table is built.
				case 0:
					DateTime t = (DateTime.Now).ToLocalTime();
					this[0].values[0] = t.ToString();
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "DateTime";
					pRow[2] = "";
					pRow[3] = t.ToString();
					pTable.Rows.Add(pRow);
					break;

				case 1:
					this[1].values[0] = WinCEAPI.IPAdrress;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Adrress";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPAdrress;
					pTable.Rows.Add(pRow);
					break;

				case 2:
					this[2].values[0] = WinCEAPI.IPMask;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Mask";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPMask;
					pTable.Rows.Add(pRow);
					break;

				case 3:
					this[3].values[0] = WinCEAPI.IPGateway;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Gateway";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPGateway;
					pTable.Rows.Add(pRow);
					break;

				case 4:
					this[4].values[0] = WinCEAPI.IPPrimaryDNS;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Primary DNS";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPPrimaryDNS;
					pTable.Rows.Add(pRow);
					break;

				case 5:
					this[5].values[0] = WinCEAPI.IPSecondaryDNS;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Secondary DNS";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPSecondaryDNS;
					pTable.Rows.Add(pRow);
					break;

				case 6:
					this[6].values[0] = WinCEAPI.IPPrimaryWINS;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Primary WINS";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPPrimaryWINS;
					pTable.Rows.Add(pRow);
					break;

				case 7:
					this[7].values[0] = WinCEAPI.IPSecondaryWINS;
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP Secondary WINS";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPSecondaryWINS;
					pTable.Rows.Add(pRow);
					break;

				case 8:
					this[8].values[0] = WinCEAPI.IPDHCPEnabled.ToString();
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "IP DHCP";
					pRow[2] = "";
					pRow[3] = WinCEAPI.IPDHCPEnabled.ToString();
					pTable.Rows.Add(pRow);
					break;

				case 9:
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "Language";
					pRow[2] = "";
					pRow[3] = GetSetRegistry.GetLanguage();
					pTable.Rows.Add(pRow);
					break;

				case 10:
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "Init Delay";
					pRow[2] = "";
					int initDelay = 0;
					int rate = 0;
					// A failed registry read shows an empty User Value rather than the zeros the
					// locals started with.
					if(!WinCEAPI.GetRegistryKeyb(ref initDelay, ref rate))
						pRow[3] = "";
					else
						pRow[3] = initDelay.ToString();
					pTable.Rows.Add(pRow);
					break;

				case 11:
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "Repeat Rate";
					pRow[2] = "";
					initDelay = 0;
					rate = 0;
					if(!WinCEAPI.GetRegistryKeyb(ref initDelay, ref rate))
						pRow[3] = "";
					else
						pRow[3] = rate.ToString();
					pTable.Rows.Add(pRow);
					break;

				case 12:
					pRow = pTable.NewRow();
					pRow[0] = 0;
					pRow[1] = "CodePage";
					pRow[2] = "";
					// CodePage has no system reading here, so the row shows the stored value
					// instead.
					pRow[3] = ElementsList.Values[listIdx].GetVal(0);
					pTable.Rows.Add(pRow);
					break;
			}
			pTable.PrimaryKey = PrimaryKeyColumns;

			return pTable;
		}

		/// <summary>
		/// Throws ArgumentException with a resource message for a bad clock, IP or DHCP value;
		/// every path that does not throw ends at base.SetVal.
		/// </summary>
		public override void SetVal(int listIndex, int valIndex, string value)
		{
			if(listIndex==0)
			{
				// The parsed time is discarded; the parse only checks that value reads as a date
				// and time.
				try
				{
					((DateTime.Parse(value)).ToUniversalTime()).ToString();
				}
				catch
				{
					throw new System.ArgumentException(CalvoLio_Resource.StrVal_Time);
				}
			}
			else if(listIndex < 8)
				try
				{
					// Entries 1 to 7 accept an empty string without parsing; anything else must
					// parse as an IP address.
					if(value != "")
						IPAddress.Parse(value);
				}
				catch
				{
					throw new System.ArgumentException(CalvoLio_Resource.StrVal_Ip);
				}
			else if(listIndex == 8)
				try
				{
					// Empty counts as 0. A value such as "2" throws inside the try, and that
					// exception, like a failed conversion of "abc", is caught below and rethrown
					// as the DHCP ArgumentException.
					UInt32 i = 0;
					if (value != "")
						i = Convert.ToUInt32(value);
					if(i != 0 && i != 1)
						throw new System.ArgumentNullException();
				}
				catch
				{
					throw new System.ArgumentException(CalvoLio_Resource.StrVal_Dhcp);
				}
			else if(listIndex == 9)
			{
				// The value is stored first so GetVal can read it back in stored form for the
				// registry; base.SetVal at the end then runs again with the same arguments.
				base.SetVal (listIndex, valIndex, value);
				GetSetRegistry.SetLanguage(this[listIndex].GetVal(valIndex));
			}
			else if(listIndex == 10)
			{
				try
				{
					// The current rate is read so that only the delay changes; if the read fails
					// the rate falls back to 20.
					int initDelay = 500;
					int rate = 20;
					if(!WinCEAPI.GetRegistryKeyb(ref initDelay, ref rate))
						rate = 20;
					int newDelay = Convert.ToInt32(value);
					// The registry is written only for delays 250–1000, and non-numeric input is
					// swallowed by the empty catch; the value still reaches base.SetVal below.
					if(newDelay >=250 && newDelay <= 1000)
						WinCEAPI.SetRegistryKeyb(newDelay, rate);
				}
				catch
				{}
			}
			else if(listIndex == 11)
			{
				try
				{
					// Same pattern as the delay branch: keep the current delay (500 if the read
					// fails) and write a new rate only when it lies in 2–30.
					int initDelay = 500;
					int rate = 20;
					if(!WinCEAPI.GetRegistryKeyb(ref initDelay, ref rate))
						initDelay = 500;
					int newRate = Convert.ToInt32(value);
					if(newRate >=2 && newRate <= 30)
						WinCEAPI.SetRegistryKeyb(initDelay, newRate);
				}
				catch
				{}
			}
			base.SetVal (listIndex, valIndex, value);
		}
	}
}
