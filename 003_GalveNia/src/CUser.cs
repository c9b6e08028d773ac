/*
 * Holds the current user's record in static state and decides whether that user may do an action
 * that needs a given permission level. A lower number means more rights: a check passes when
 * CurrentUser.Permissions is less than or equal to the needed level. When it fails, the user is
 * asked whether to raise their rights. On Yes, a code is derived from the serial number through
 * CMath.GetSecretCode, and on success CurrentUser.Permissions is lowered to the needed level and
 * GetSetRegistry's user change event is fired.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TelmeDor;
using System.Drawing;
using System.Security.Cryptography;
namespace GalveNia
{
	public static class CUser
	{
		public static string TextFullPermissions
		{
			get
			{
				return Registry_Language.FullPermissions;
			}
		}
		public static List<string> UserList = new List<string>();
		public static List<string> ActiveUserList = new List<string>();
			
		public struct usersProp
		{
			public string UserName;
			public string FullName;
			public ulong PassWord;
			public int Permissions;
			public bool Disabled;
			public bool Current;
			public string Comment;
			public bool LeftHand;
			public bool InhibitKeyboard;
			public bool EnableMOP;
			public bool EnableBeep;
			public bool EnableBeepUsb;
			public int StyleMode;
			public int DirIconsStyle;
			public int UsbKeyboardLanguage;
			public bool EnableErrorSound;
			public CMath.IntBits VisibleWin1;
			public CMath.IntBits VisibleWin2;
			public CMath.IntBits VisibleWin3;
			public CMath.IntBits VisibleWinMD1;
			public CMath.IntBits VisibleWinMD2;
			public CMath.IntBits VisibleWinMD3;
			public CMath.IntBits ProtectData;
			
			/// <summary>
			/// A level outside 1..5 becomes 5, so perm 0 or 6 gives 5 while perm 3 keeps 3.
			/// </summary>
			public usersProp(int perm)
			{
				Disabled = false;
				if (perm > 0 && perm < 6)
					Permissions = perm;
				else
					Permissions = 5;
				StyleMode = 1;
				UserName = string.Empty;
				FullName = string.Empty;
				Comment = string.Empty;
				PassWord = 0;
				Current = false;
				LeftHand = false;
				InhibitKeyboard = false;
				EnableMOP = false;
				EnableBeep = false;
				EnableBeepUsb = false;
				EnableErrorSound = false;
				DirIconsStyle = 0;
				UsbKeyboardLanguage = 0;
				VisibleWin1.IntNumber = -1;
				VisibleWin2.IntNumber = -1;
				VisibleWin3.IntNumber = -1;
				ProtectData.IntNumber = -1;
				VisibleWinMD1.IntNumber = -1;
				VisibleWinMD2.IntNumber = -1;
				VisibleWinMD3.IntNumber = -1;
			}
			
			public usersProp(string name)
			{
				Disabled = false;
				// A user built from a name alone gets level 1, unlike the other constructors.
				Permissions = 1;
				StyleMode = 1;
				UserName = name;
				FullName = name;
				Comment = name;
				PassWord = 0;
				Current = false;
				LeftHand = false;
				InhibitKeyboard = false;
				EnableMOP = false;
				EnableBeep = false;
				EnableBeepUsb = false;
				EnableErrorSound = false;
				DirIconsStyle = 0;
				UsbKeyboardLanguage = 0;
				VisibleWin1.IntNumber = -1;
				VisibleWin2.IntNumber = -1;
				VisibleWin3.IntNumber = -1;
				ProtectData.IntNumber = -1;
				VisibleWinMD1.IntNumber = -1;
				VisibleWinMD2.IntNumber = -1;
				VisibleWinMD3.IntNumber = -1;
			}

			public usersProp(string name, int perm)
			{
				Disabled = false;
				if(perm > 0 && perm < 6)
					Permissions = perm;
				else
					Permissions = 5;
				StyleMode = 1;
				UserName = name;
				FullName = name;
				Comment = name;
				PassWord = 0;
				Current = false;
				LeftHand = false;
				InhibitKeyboard = false;
				EnableMOP = false;
				EnableBeep = false;
				EnableBeepUsb = false;
				EnableErrorSound = false;
				DirIconsStyle = 0;
				UsbKeyboardLanguage = 0;
				VisibleWin1.IntNumber = -1;
				VisibleWin2.IntNumber = -1;
				VisibleWin3.IntNumber = -1;
				ProtectData.IntNumber = -1;
				VisibleWinMD1.IntNumber = -1;
				VisibleWinMD2.IntNumber = -1;
				VisibleWinMD3.IntNumber = -1;
			}
		}
		/// <summary>
		/// The implicit parameterless struct constructor zeroes every field, so this starts with
		/// Permissions 0 and null strings until something replaces it; level 0 passes every check
		/// with a needed level of 0 or more.
		/// </summary>
		public static usersProp CurrentUser = new usersProp();

		public struct WindowsListItem
		{
			public int locationX, locationY;
			public int sizeX, sizeY;
			public string caption;
			public string comment;
			public int index;
			public string fontname;
			public double fontsize;
			public FontStyle fontstyle;
			public bool visible;
			public int channelindex;
			public FormClassEnum formclass;
			public List<string> propertieslist;
			public string listsort;
			public string listsize;
			public string listloc;
		}
		public static bool CurrentPermis = false;
		public static bool[] EnableMOP = new bool[4];
		/// <summary>
		/// Levels that callers name instead of a number; writing offsets, tools and variables
		/// needs level 2, as in the calls beside them.
		/// </summary>
		public enum Type { Setup = 2 }
		public enum eSecurityAccess { NCKANAL_WRITE = 2 }
		public enum tPermissions { Writing = 2 }
		public enum Permission { ToolOffsetEditDelete = 2 }
		public enum AccessType { WRITE = 2 }
		/// <summary>Editing the EtherCAT machine settings needs the OEM level 1.</summary>
		public enum iUt { EditOemLevelMachineParameter = 1 }
		/// <summary>
		/// GetPermissions for a level given as one of the enums above or an unsigned number.
		/// </summary>
		public static bool GetPermissions(Control parentform, System.IConvertible NeedLevel)
		{
			// Enum values convert to their underlying number, so Type.Setup gives 2; an unsigned
			// value above int.MaxValue makes ToInt32 throw OverflowException.
			return GetPermissions(parentform, NeedLevel.ToInt32(null));
		}
		public static bool GetPermissions(Control parentform, int NeedLevel)
		{
			bool inhibitWrong = false;
			// Copies the culture first so every Registry_Language text shown below comes out in
			// the current language.
			Registry_Language.Culture = Language.Culture;
			
			bool retval = false;

			if (CurrentUser.Permissions <= NeedLevel)
				retval = true;
			else
			{
				// When CurrentPermis is set, the demo text is shown and the check fails without
				// offering the raise prompt.
				if(CurrentPermis)
				{
					VELRETORMessageBox.Show(parentform, CommonText.TextDemo+"!!");
					return false;
				}
				string msg=Registry_Language.NotPermissions + "\r\n" +
					Registry_Language.MorePrmissions;
				
				// Only a Yes answer goes on to the code check; No leaves retval false.
				if (VELRETORMessageBox.Show(parentform, msg, Registry_Language.Permissions,
				                    VELRETORMessageBoxButtons.YesNo,VELRETORMessageBoxIcon.None, 
				                    VELRETORMessageBoxDefaultButton.Button1)
				    == VELRETORDialogResult.Yes)
				{
					if(inhibitWrong)
					{
						retval=true;
						CurrentUser.Permissions = 0;
						GetSetRegistry.EventUserNameChangeFire(CurrentUser.UserName, 0);
					}
					else
					{
						ulong [] sn = GetSetRegistry.GetSerialNumber();
						// An all-zero serial is replaced by fixed values whose sum, 13 + 219 + 1 =
						// 233, passes the test below.
						if(sn[0]==0 && sn[1]==0 && sn[2]==0)
						{
							sn[0]=13;
							sn[1]=219;
							sn[2]=01;
						}
						// The three serial parts must add up to more than 209, or the
						// unregistered-control message is shown and the check fails.
						if(sn[0] + sn[1] + sn[2] > 209)
						{
							ulong accesscode=0;
							int GetCodeRet = CMath.GetSecretCode(2,sn[0],sn[1],sn[2],ref accesscode);
							// Any positive return counts as accepted, and the accesscode filled
							// through ref is not read here.
							if(GetCodeRet > 0)
							{
								VELRETORMessageBox.Show(parentform, Registry_Language.FullPermissions);
								// The level is clamped to 0..5 before it is stored, so a need of 7
								// stores 5 and a need of -3 stores 0. Because CurrentUser is
								// static, later checks that need that level or a higher number
								// pass without asking.
								if(NeedLevel<0) NeedLevel=0;
								if(NeedLevel>5) NeedLevel=5;
								
								CurrentUser.Permissions=NeedLevel;
								retval=true;
								GetSetRegistry.EventUserNameChangeFire(CurrentUser.UserName, CurrentUser.Permissions);

							}
							else
							{
								// A return of -1 fails without a message, while any other zero or
								// negative return shows the not-accepted text.
								if(GetCodeRet != -1) VELRETORMessageBox.Show(parentform, Registry_Language.Notacceptcode);
								retval=false;
							}
						}
						else
						{
							VELRETORMessageBox.Show(parentform, Registry_Language.Unregistredcontrol);
							retval=false;
						}
					}
				}
				else
				{
					retval=false;
				}
			}
			return retval;
		}
	}
}
