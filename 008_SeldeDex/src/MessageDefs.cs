// Message group / number / index values that PalletGlobal hands to MiriRel.CMessages.SetMsgFromCSharp
// (MsgG, MsgN, MsgI). They are declared nowhere else in the tree. The numbers are not known: group 9
// is the one the other C# callers use for errors; Load_Inifile takes 22 like CMessages' own file message.
namespace SeldeDex
{
	internal enum Msgt { VELRETOR_ERROR = 9 }

	internal static class VELRETORMessageDefs
	{
		internal enum User { Load_Inifile = 22 }
	}

	internal enum PrevNext { none = 0 }
}
