// Names that VelriMex's screens use and that are declared nowhere else in the tree.
// The values come from the screens themselves: the six info bits of BitSelectionForm / ToolGlobal.ToolInfo_ToString
// (bit0 valid, bit1 life counted as time = ToolGlobal.counttype, bit2 oversize, bit3 data access, bit4 search,
// bit5 manual), cartridge 9 as the tool carrier that is shown as "no cartridge" (ToolGlobal.ToolCSVExport,
// ToolManagement), and the 19 user doubles after the user bits (ToolTable.sRowTransfer.UserDouble).
// The message group number NCT_GUI is not known: 9, like the other C# callers' groups.
namespace VelriMex
{
	internal enum CartCodeIndex { undef = 0, maxiCart = 9 }

	internal static class ToolEnum
	{
		internal enum eInfoBit { bTLifeStaysForMins = 0x02, bRotATool = 0x20 }
		internal enum UserDataIndex { dlast = 20 }
	}

	internal enum NCTErrores { NCT_GUI = 9 }
}
