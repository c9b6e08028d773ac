/*
 * Wraps the Windows Remote Access Service (RAS) API for both desktop Windows (Rasapi32.dll) and
 * Windows CE (CoreDll.dll): it declares the P/Invoke signatures, the marshalled structures, and
 * the flag enums and constants they use. Public static wrappers pick one of the two native entry
 * points on each call. Most check TelmeDor.Config.GetPlatformCE, but RasGetEntryProperties and
 * RasEnumDevices check Environment.OSVersion.Platform instead. The enumeration and projection
 * wrappers follow one pattern: stamp dwSize into the first structure, copy it into an unmanaged
 * buffer, call the native function, copy results back only on success, and free the buffer. No
 * state is kept between calls, and each wrapper returns the native result code, raw or cast to
 * RasError.codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace VPNConnect
{
	/// <summary>
	/// Has only constants, static methods and nested types, so it is used without creating an
	/// instance.
	/// </summary>
	class RASAPI
	{
		// RASCONNSTATUS
		public enum RASCONNSTATE : int
		{
			/// <summary>
			/// Connection states as returned in RASCONNSTATUSW.rasconnstate; implicit numbering
			/// runs from OpenPort = 0 up to Projected = 18.
			/// </summary>
			OpenPort = 0,
			PortOpened,
			ConnectDevice,
			DeviceConnected,
			AllDevicesConnected,
			Authenticate,
			AuthNotify,
			AuthRetry,
			AuthCallback,
			AuthChangePassword,
			AuthProject,
			AuthLinkSpeed,
			AuthAck,
			ReAuthenticate,
			Authenticated,
			PrepareForCallback,
			WaitForModemReset,
			WaitForCallback,
			Projected,
			/// <summary>
			/// Equal to RASCS_PAUSED (0x1000), so the three names after it take 4097 to 4099 by
			/// implicit increment.
			/// </summary>
			Interactive = 4096, // 0x00001000
			RetryAuthentication, // 0x00001001
			CallbackSetByCaller, // 0x00001002
			PasswordExpired,     // 0x00001003
			/// <summary>
			/// Equal to RASCS_DONE (0x2000), which makes Disconnected 8193.
			/// </summary>
			Connected = 8192, // 0x00002000
			Disconnected // 0x00002001
		}

		/// <summary>
		/// Maximum lengths in characters, without the terminating null; string fields below add 1
		/// to leave room for it, so for example szEntryName holds 257 UTF-16 characters, or 514
		/// bytes.
		/// </summary>
		const int RAS_MaxDeviceName = 128;
		const int RAS_MaxDeviceType = 16;
		const int RAS_MaxParamKey = 32;
		const int RAS_MaxParamValue = 128;
		const int RAS_MaxPhoneNumber = 128;
		const int RAS_MaxIpAddress = 15;
		const int RAS_MaxIpxAddress = 21;
		const int RAS_MaxEntryName = 256;
		const int RAS_MaxCallbackNumber = 128;
		const int RAS_MaxDnsSuffix = 256;
		const int RAS_MaxAreaCode = 10;
		const int RAS_MaxPadType = 32;
		const int RAS_MaxX25Address = 200;
		const int RAS_MaxFacilities = 200;
		const int RAS_MaxUserData = 200;

		/// <summary>
		/// Used without +1 in the structures because MAX_PATH already counts the terminating null.
		/// </summary>
		const int MAX_PATH = 260;
		/// <summary>
		/// Of these name and password lengths, only DNLEN, UNLEN and PWLEN size string fields in
		/// the structures below.
		/// </summary>
		const int CNLEN = 15;    // Computer name length
		const int LM20_CNLEN = 15;    // Computer name length
		const int DNLEN = 15;    // Domain name length
		const int LM20_DNLEN = 15;    // Domain name length
		const int UNLEN = 256;   // Maximum user name length
		const int LM20_UNLEN = 20;    // Maximum user name length
		const int GNLEN = 256;   // Group name length
		const int LM20_GNLEN = 20;    // Group name length
		const int PWLEN = 256;   // Maximum password length
		const int LM20_PWLEN = 14;    // Maximum password length

		//
		// ENTRYOPTIONS flag definitions
		//
		public const uint ET_None = 0x00000000;
		/// <summary>
		/// These are alternative values 0 to 3 for a single field rather than bits; OR-ing
		/// ET_Require (1) with ET_RequireMax (2) gives 3, the same number as ET_Optional.
		/// </summary>
		public const uint ET_Require = 0x00000001;
		public const uint ET_RequireMax = 0x00000002;
		public const uint ET_Optional = 0x00000003;

		//
		// VPNSTRATEGY flag definitions
		//
		public const uint VS_Default = 0x00000000;
		/// <summary>
		/// Codes for RASENTRYW.dwVpnStrategy; they are values, not bits, and the numbering jumps
		/// from 9 (VS_GREOnly) to 12 (VS_PptpSstp).
		/// </summary>
		public const uint VS_PptpOnly = 0x00000001;
		public const uint VS_PptpFirst = 0x00000002;
		public const uint VS_L2tpOnly = 0x00000003;
		public const uint VS_L2tpFirst = 0x00000004;
		public const uint VS_SstpOnly = 0x00000005;
		public const uint VS_SstpFirst = 0x00000006;
		public const uint VS_Ikev2Only = 0x00000007;
		public const uint VS_Ikev2First = 0x00000008;
		public const uint VS_GREOnly = 0x00000009;
		public const uint VS_PptpSstp = 0x0000000c;
		public const uint VS_L2tpSstp = 0x0000000d;
		public const uint VS_Ikev2Sstp = 0x0000000e;

		//
		// RASENTRY option flag constants
		//
		public const uint RASEO_UseCountryAndAreaCodes = 0x00000001;
		/// <summary>
		/// These raw constants and the RASEO enum agree by name only at bits 0 to 16, 24 and 31;
		/// bits 17 to 21 and 25 carry different names here than in the enum, so pick one set
		/// consistently when building dwfOptions.
		/// </summary>
		public const uint RASEO_SpecificIpAddr = 0x00000002;
		public const uint RASEO_SpecificNameServers = 0x00000004;
		public const uint RASEO_IpHeaderCompression = 0x00000008;
		public const uint RASEO_RemoteDefaultGateway = 0x00000010;
		public const uint RASEO_DisableLcpExtensions = 0x00000020;
		public const uint RASEO_TerminalBeforeDial = 0x00000040;
		public const uint RASEO_TerminalAfterDial = 0x00000080;
		public const uint RASEO_ModemLights = 0x00000100;
		public const uint RASEO_SwCompression = 0x00000200;
		public const uint RASEO_RequireEncryptedPw = 0x00000400;
		public const uint RASEO_RequireMsEncryptedPw = 0x00000800;
		public const uint RASEO_RequireDataEncryption = 0x00001000;
		public const uint RASEO_NetworkLogon = 0x00002000;
		public const uint RASEO_UseLogonCredentials = 0x00004000;
		public const uint RASEO_PromoteAlternates = 0x00008000;
		public const uint RASEO_SecureLocalFiles = 0x00010000;
		public const uint RASEO_DialAsLocalCall = 0x00020000;
		public const uint RASEO_ProhibitPAP = 0x00040000;
		public const uint RASEO_ProhibitCHAP = 0x00080000;
		public const uint RASEO_ProhibitMsCHAP = 0x00100000;
		public const uint RASEO_ProhibitMsCHAP2 = 0x00200000;
		public const uint RASEO_ProhibitEAP = 0x00400000;
		public const uint RASEO_PreviewUserPw = 0x01000000;
		public const uint RASEO_NoUserPwRetryDialog = 0x02000000;
		public const uint RASEO_CustomScript = 0x80000000;

		//
		// RASENTRY flag definitions
		//
		[Flags]
		public enum RASEO : uint
		{
			/// <summary>
			/// Typed as RASENTRYW.dwfOptions, so options are combined with | ; bit 22 has no name
			/// in this enum.
			/// </summary>
			UseCountryAndAreaCodes = (1U << 0),
			SpecificIpAddr = (1U << 1),
			SpecificNameServers = (1U << 2),
			IpHeaderCompression = (1U << 3),
			RemoteDefaultGateway = (1U << 4),
			DisableLcpExtensions = (1U << 5),
			TerminalBeforeDial = (1U << 6),
			TerminalAfterDial = (1U << 7),
			ModemLights = (1U << 8),
			SwCompression = (1U << 9),
			RequireEncryptedPw = (1U << 10),
			RequireMsEncryptedPw = (1U << 11),
			RequireDataEncryption = (1U << 12),
			NetworkLogon = (1U << 13),
			UseLogonCredentials = (1U << 14),
			PromoteAlternates = (1U << 15),
			SecureLocalFiles = (1U << 16),

			//
			// These bits are valid only for Win2000 and above
			//

			RequireEAP = (1U << 17),
			RequirePAP = (1U << 18),
			RequireSPAP = (1U << 19),
			Custom = (1U << 20),
			PreviewPhoneNumber = (1U << 21),
			SharedPhoneNumbers = (1U << 23),
			PreviewUserPw = (1U << 24),
			PreviewDomain = (1U << 25),
			ShowDialingProgress = (1U << 26),
			RequireCHAP = (1U << 27),
			RequireMsCHAP = (1U << 28),
			RequireMsCHAP2 = (1U << 29),
			RequireW95MSCHAP = (1U << 30),
			CustomScript = (1U << 31)
		};

		//
		// These bits are valid only for Win2000 and above
		//

		[Flags]
		public enum RASEO2 : uint
		{
			/// <summary>
			/// Typed as RASENTRYW.dwfOptions2, the second options word, combined the same way as
			/// RASEO.
			/// </summary>
			SecureFileAndPrint = (1U << 0),
			SecureClientForMSNet = (1U << 1),
			DontNegotiateMultilink = (1U << 2),
			DontUseRasCredentials = (1U << 3),
			UsePreSharedKey = (1U << 4),
			Internet = (1U << 5),
			DisableNbtOverIP = (1U << 6),
			UseGlobalDeviceSettings = (1U << 7),
			ReconnectIfDropped = (1U << 8),
			SharePhoneNumbers = (1U << 9),
			SecureRoutingCompartment = (1U << 10),
			UseTypicalSettings = (1U << 11),
			IPv6SpecificNameServers = (1U << 12),
			IPv6RemoteDefaultGateway = (1U << 13),
			RegisterIpWithDNS = (1U << 14),
			UseDNSSuffixForRegistration = (1U << 15),
			IPv4ExplicitMetric = (1U << 16),
			IPv6ExplicitMetric = (1U << 17),
			DisableIKENameEkuCheck = (1U << 18),
			DisableClassBasedStaticRoute = (1U << 19),
			SpecificIPv6Addr = (1U << 20),
			DisableMobility = (1U << 21),
			RequireMachineCertificates = (1U << 22),
			UsePreSharedKeyForIkev2Initiator = (1U << 23),
			UsePreSharedKeyForIkev2Responder = (1U << 24),
			CacheCredentials = (1U << 25),
			AutoTriggerCapable = (1U << 26),
			IsThirdPartyProfile = (1U << 27),
			AuthTypeIsOtp = (1U << 28)
		};

		//
		// RASENTRY netprotocols flag definitions
		//
		public const uint RASNP_NetBEUI = 0x00000001;
		/// <summary>
		/// Bits for RASENTRYW.dwfNetProtocols; for example RASNP_Ip | RASNP_Ipx gives 6.
		/// </summary>
		public const uint RASNP_Ipx = 0x00000002;
		public const uint RASNP_Ip = 0x00000004;


		//
		// RASENTRY framingprotocol flag definitions
		//
		public const uint RASFP_Ppp = 0x00000001;
		/// <summary>
		/// Values for RASENTRYW.dwFramingProtocol.
		/// </summary>
		public const uint RASFP_Slip = 0x00000002;
		public const uint RASFP_Ras = 0x00000004;

		//
		// Device types passed in RASENTRY
		//
		public const String RASDT_Direct = "direct";
		/// <summary>
		/// Device type names as they appear in szDeviceType fields; RASDT_PPPoE is mixed case while
		/// the others are lower case, which matters for case-sensitive comparisons.
		/// </summary>
		public const String RASDT_Modem = "modem";
		public const String RASDT_Isdn = "isdn";
		public const String RASDT_X25 = "x25";
		public const String RASDT_Vpn = "vpn";
		public const String RASDT_PPPoE = "PPPoE";

		/// <summary>
		/// Same numbers as RASCONNSTATE.Interactive and RASCONNSTATE.Connected, the first paused
		/// state and the first terminal state.
		/// </summary>
		private const int RASCS_PAUSED = 0x1000;
		private const int RASCS_DONE = 0x2000;

		//
		// RASDIALEXTENSIONS option flag definitions
		//
		private const uint RDEOPT_UsePrefixSuffix = 0x00000001;
		/// <summary>
		/// Bits for RASDIALEXTENSIONS.dwfOptions; being private, only code inside this class can
		/// name them.
		/// </summary>
		private const uint RDEOPT_PausedStates = 0x00000002;
		private const uint RDEOPT_IgnoreModemSpeaker = 0x00000004;
		private const uint RDEOPT_SetModemSpeaker = 0x00000008;
		private const uint RDEOPT_IgnoreSoftwareCompression = 0x00000010;
		private const uint RDEOPT_SetSoftwareCompression = 0x00000020;

		/// <summary>
		/// The desktop and CE imports share one signature and differ only in DLL; the last two
		/// pointers, for device-specific data, are always passed as IntPtr.Zero by the wrapper.
		/// </summary>
		[DllImport("Rasapi32.dll", EntryPoint = "RasGetEntryProperties", CharSet = CharSet.Unicode)]
		private static extern uint RasGetEntryPropertiesPC(string lpszPhoneBook, string szEntry, ref RASENTRYW lpEntry, ref uint lpdwEntrySize, IntPtr lpb, IntPtr lpdwSize);
		[DllImport("CoreDll.dll", EntryPoint = "RasGetEntryProperties", CharSet = CharSet.Unicode)]
		private static extern uint RasGetEntryPropertiesCE(string lpszPhoneBook, string szEntry, ref RASENTRYW lpEntry, ref uint lpdwEntrySize, IntPtr lpb, IntPtr lpdwSize);

		/// <summary>
		/// The buffer is taken as a raw IntPtr so the wrapper can pass an unmanaged block that
		/// holds several RASDEVINFOW records back to back.
		/// </summary>
		[DllImport("Rasapi32.dll", EntryPoint = "RasEnumDevices", CharSet = CharSet.Unicode)]
		private static extern uint RasEnumDevicesPC(IntPtr lpRasDevinfo, ref uint lpcb, ref uint lpcDevices);
		[DllImport("CoreDll.dll", EntryPoint = "RasEnumDevices", CharSet = CharSet.Unicode)]
		private static extern uint RasEnumDevicesCE(IntPtr lpRasDevinfo, ref uint lpcb, ref uint lpcDevices);

		/// <summary>
		/// Chooses the DLL from Environment.OSVersion.Platform rather than the TelmeDor flag. No
		/// device-specific data is requested, and the native call reads lpEntry.dwSize and
		/// lpdwEntrySize exactly as the caller set them, for which
		/// Marshal.SizeOf(typeof(RASENTRYW)) gives the value.
		/// </summary>
		public static uint RasGetEntryProperties(string lpszPhoneBook, string szEntry, ref RASENTRYW lpEntry,	ref uint lpdwEntrySize)
		{
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				return RasGetEntryPropertiesCE(lpszPhoneBook, szEntry, ref lpEntry, ref lpdwEntrySize, IntPtr.Zero, IntPtr.Zero);
			}
			else
			{
				return RasGetEntryPropertiesPC(lpszPhoneBook, szEntry, ref lpEntry, ref lpdwEntrySize, IntPtr.Zero, IntPtr.Zero);
			}
		}

		/// <summary>
		/// The array is declared ref here but passed by value to the import, so the call never
		/// replaces the caller's array reference; dwSize gives how many of its bytes are device
		/// data.
		/// </summary>
		public static uint RasSetEntryProperties(string lpszPhoneBook, string szEntry, ref RASENTRYW lpEntry, int dwEntrySize, ref Byte[] lpb, int dwSize)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasSetEntryProperties(lpszPhoneBook, szEntry, ref lpEntry, dwEntrySize, lpb, dwSize);
			}
			else
			{
				return API_WIN.RasSetEntryProperties(lpszPhoneBook, szEntry, ref lpEntry, dwEntrySize, lpb, dwSize);
			}
		}
		/// <summary>
		/// The IntPtr overload allows IntPtr.Zero with dwSize 0 when an entry has no device data to
		/// store.
		/// </summary>
		public static uint RasSetEntryProperties(string lpszPhoneBook, string szEntry, ref RASENTRYW lpEntry, int dwEntrySize, IntPtr lpb, int dwSize)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasSetEntryProperties(lpszPhoneBook, szEntry, ref lpEntry, dwEntrySize, lpb, dwSize);
			}
			else
			{
				return API_WIN.RasSetEntryProperties(lpszPhoneBook, szEntry, ref lpEntry, dwEntrySize, lpb, dwSize);
			}
		}

		/// <summary>
		/// Returns the native code unchanged; 0 means the name is accepted for that phonebook.
		/// </summary>
		public static uint RasValidateEntryName(string lpszPhonebook, string lpszEntry)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasValidateEntryName(lpszPhonebook, lpszEntry);
			}
			else
			{
				return API_WIN.RasValidateEntryName(lpszPhonebook, lpszEntry);
			}	
		}

		/// <summary>
		/// Private dispatcher to the CE or desktop import, chosen by TelmeDor.Config.GetPlatformCE;
		/// the native code is returned as is.
		/// </summary>
		static private uint RasDeleteEntry(string lpszPhonebook, string lpszEntry)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasDeleteEntry(lpszPhonebook, lpszEntry);
			}
			else
			{
				return API_WIN.RasDeleteEntry(lpszPhonebook, lpszEntry);
			}
		}

		/// <summary>
		/// Same dispatch pattern as RasDeleteEntry, renaming lpszOldEntry to lpszNewEntry within
		/// one phonebook.
		/// </summary>
		static private uint RasRenameEntry(string lpszPhonebook, string lpszOldEntry, string lpszNewEntry)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasRenameEntry(lpszPhonebook, lpszOldEntry, lpszNewEntry);
			}
			else
			{
				return API_WIN.RasRenameEntry(lpszPhonebook, lpszOldEntry, lpszNewEntry);
			}
		}

		/// <summary>
		/// Raw-buffer form used by the public array overload below; lpcb and lpcConnections are
		/// in/out, carrying the buffer size in and the required size and entry count out.
		/// </summary>
		static private uint RasEnumConnections(IntPtr lprasconn, ref uint lpcb, ref uint lpcConnections)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasEnumConnections(lprasconn, ref lpcb, ref lpcConnections);
			}
			else
			{
				return API_WIN.RasEnumConnections(lprasconn, ref lpcb, ref lpcConnections);
			}
		}

		/// <summary>
		/// The structure is filled in place through ref, so the caller must set
		/// lprasconnstatus.dwSize to its marshalled size first; rasconnstate then holds a
		/// RASCONNSTATE value.
		/// </summary>
		public static uint RasGetConnectStatus(IntPtr rasconn, ref RASCONNSTATUSW lprasconnstatus)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasGetConnectStatus(rasconn, ref lprasconnstatus);
			}
			else
			{
				return API_WIN.RasGetConnectStatus(rasconn, ref lprasconnstatus);
			}
		}

		/// <summary>
		/// The array must have at least one element and room for every device returned. Example: a
		/// RASDEVINFOW marshals to 296 bytes (4 + 17*2 + 129*2), so the buffer is 5920 bytes and
		/// holds 20 records. With more than 20 devices the native call returns an error, nothing is
		/// copied back, and lpcb and lpcDevices carry what the native call reported.
		/// </summary>
		public static RasError.codes RasEnumDevices(RASDEVINFOW[] DevInfo, ref uint lpcDevices)
		{
			var res = RasError.codes.SUCCESS;
			// The native side reads dwSize from the first record to identify the layout, so it is
			// stamped before the record is copied into the buffer.
			DevInfo[0].dwSize = (uint)Marshal.SizeOf(DevInfo[0]);
			uint lpcb = DevInfo[0].dwSize * 20;
			IntPtr intPtr = Marshal.AllocHGlobal((int)lpcb);
			// Only the first record is copied in; the rest of the buffer is left for the native
			// call to fill.
			Marshal.StructureToPtr(DevInfo[0], intPtr, false);
			if (Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				res = (RasError.codes)RasEnumDevicesCE(intPtr, ref lpcb, ref lpcDevices);
			}
			else
			{
				res = (RasError.codes)RasEnumDevicesPC(intPtr, ref lpcb, ref lpcDevices);
			}
			// Records are read back only on success, so on failure the caller's array keeps its
			// previous contents apart from DevInfo[0].dwSize.
			if (res == RasError.codes.SUCCESS)
			{
				for (int i = 0; i < lpcDevices; i++)
				{
					// Record i starts at i times the record size; for example, the third record (i
					// = 2) begins at byte 592.
					DevInfo[i] = (RASDEVINFOW)Marshal.PtrToStructure(intPtr + (int)DevInfo[0].dwSize * i, typeof(RASDEVINFOW));
				}
			}
			// Reached on both the success and the failure path, so the buffer is released whatever
			// the native result.
			Marshal.FreeHGlobal(intPtr);
			return res;
		}

		/// <summary>
		/// Same buffer pattern as RasEnumDevices, sized for 20 RASCONNW records. The record size
		/// differs between 32- and 64-bit processes because hrasconn is pointer-sized, so offsets
		/// are always taken from the measured dwSize rather than a fixed number.
		/// </summary>
		public static RasError.codes RasEnumConnections(RASCONNW[] ActConn, ref uint lpcConnections)
		{
			var res = RasError.codes.SUCCESS;
			ActConn[0].dwSize = Marshal.SizeOf(ActConn[0]);
			int size2 = Marshal.SizeOf(typeof(GUID));
			int offset = Marshal.OffsetOf(typeof(RASCONNW), "szEntryName").ToInt32();
			uint lpcb = (uint)(ActConn[0].dwSize * 20);

			IntPtr intPtr = Marshal.AllocHGlobal((int)lpcb);
			Marshal.StructureToPtr(ActConn[0], intPtr, false);
			// Resolves to the private IntPtr overload, which picks the DLL by
			// TelmeDor.Config.GetPlatformCE.
			res = (RasError.codes)RasEnumConnections(intPtr, ref lpcb, ref lpcConnections);

			if (res == RasError.codes.SUCCESS)
			{
				for (int i = 0; i < lpcConnections; i++)
				{
					// ActConn[0].dwSize is an int, so the offset is added directly to the IntPtr.
					ActConn[i] = (RASCONNW)Marshal.PtrToStructure(intPtr + ActConn[0].dwSize * i, typeof(RASCONNW));
				}
			}
     		Marshal.FreeHGlobal(intPtr);
			return res;
		}
		/// <summary>
		/// Marshals to 16 bytes, the size of a Windows GUID, which keeps the fields that follow it
		/// in RASCONNW and RASENTRYW at their expected offsets.
		/// </summary>
		public struct GUID
		{
			public uint Data1;

			public ushort Data2;

			public ushort Data3;

			public ulong Data4;
		}

		/// <summary>
		/// A single 8-byte field; RASCONNW stores its luid as a plain UInt64 rather than this type.
		/// </summary>
		public struct LUID
		{
			public ulong LowPart;
		}

		/// <summary>
		/// Bits for RASCREDENTIALS.dwMask, naming which of its fields carry data; for example
		/// UserName | Password is 3.
		/// </summary>
		[Flags]
		public enum RASCM : uint
		{
			UserName = 0x00000001,
			Password = 0x00000002,
			Domain = 0x00000004,
			DefaultCreds = 0x00000008,
			PreSharedKey = 0x00000010,
			ServerPreSharedKey = 0x00000020,
			DDMPreSharedKey = 0x00000040
		};

		/// <summary>
		/// dwSize must equal Marshal.SizeOf of this structure (296 bytes) before it is handed to
		/// RasEnumDevices.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASDEVINFOW
		{
			public uint dwSize;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
			public String szDeviceType;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
			public String szDeviceName;
		};

		/// <summary>
		/// pbDevSpecificInfo is pointer-sized, so this structure is 8 bytes in a 32-bit process and
		/// 16 in a 64-bit one.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASDEVSPECIFICINFO
		{
			public uint dwSize;
			public IntPtr pbDevSpecificInfo;
		};

		/// <summary>
		/// The reserved and device-specific fields are private but still take up space in the
		/// marshalled layout; fSkipPppAuth marshals as a 4-byte Win32 BOOL by default.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASDIALEXTENSIONS
		{
			public uint dwSize;
			public uint dwfOptions;
			public IntPtr hwndParent;
			IntPtr reserved;
			IntPtr reserved1;
			public RASEAPINFO RasEapInfo;
			public bool fSkipPppAuth;
			RASDEVSPECIFICINFO RasDevSpecificInfo;
		};

		/// <summary>
		/// Fixed-length strings marshal inline as character arrays, and longer values are cut to
		/// fit. dwCallbackId is pointer-sized, so the total size depends on the bitness of the
		/// process.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASDIALPARAMSW
		{
			public uint dwSize;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
			public String

			szEntryName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
			public String

			szPhoneNumber;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxCallbackNumber + 1)]
			public String

			szCallbackNumber;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = UNLEN + 1)]
			public String

			szUserName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = PWLEN + 1)]
			public String

			szPassword;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = DNLEN + 1)]
			public String szDomain;
			public uint dwSubEntry;
			public IntPtr dwCallbackId;
			public uint dwIfIndex;
		};

		/// <summary>
		/// dwSizeofEapInfo gives the byte length of the block that pInfo points to.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASEAPINFO
		{
			public uint dwSizeofEapInfo;
			public IntPtr pInfo;
		};

		/// <summary>
		/// One phonebook entry name, null-terminated within 257 characters.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASENTRYNAMEW
		{
			public uint dwSize;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
			public String szEntryName;
		};

		/// <summary>
		/// Selects which projection RasGetProjectionInfo reports; RASP_PppIp asks for the IPv4
		/// result that fits RASPPPIPW.
		/// </summary>
		public enum RASPROJECTION : int
		{
			RASP_Amb = 0x10000,
			RASP_PppNbf = 0x803F,
			RASP_PppIpx = 0x802B,
			RASP_PppIp = 0x8021,
			RASP_PppIpv6 = 0x8057,
			RASP_PppCcp = 0x80FD,
			RASP_PppLcp = 0xC021,
			RASP_Slip = 0x20000
		}

		public struct RasIpAddr
		{
			public byte a;
			public byte b;
			public byte c;
			public byte d;
		}

		/// <summary>
		/// Pack = 4 keeps 8-byte members such as the GUID and IPv6 fields on 4-byte boundaries.
		/// dwSize must hold Marshal.SizeOf(typeof(RASENTRYW)), which covers every field down to
		/// dwNetworkOutageTime.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
		public struct RASENTRYW
		{
			public uint dwSize;
			public RASEO dwfOptions;

			// Country/region specifier for TAPI Line Device
			public uint dwCountryID;

			// Country/region code for TAPI Line Device
			public uint dwCountryCode;

			// Area code for TAPI Line Device
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxAreaCode + 1)]
			public String

			szAreaCode;

			// Local phone number for TAPI Line Device
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPhoneNumber + 1)]
			public String

			szLocalPhoneNumber;

			// Zero or more alternate numbers. [Pbuser.c]
			public uint dwAlternateOffset;

			// IP address.
			public RasIpAddr ipaddr;

			// DNS server.
			public RasIpAddr ipaddrDns;

			// Alternate DNS server.
			public RasIpAddr ipaddrDnsAlt;

			// Gateway WINS server
			public RasIpAddr ipaddrWins;

			// Alternate WINS server
			public RasIpAddr ipaddrWinsAlt;

			// Frame size
			public uint dwFrameSize;

			// Netprotocols = 0 -
			// Netbeui = 1
			// Ipx = 2
			// Ip = 4
			public uint dwfNetProtocols;

			// Framingprotocol = 1 - Ppp
			//							   2 - Slip
			//							   4 - Raw Async
			public uint dwFramingProtocol;

			// Pathname of file to run as login script
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public String szScript;

			// Samplefile: "customdial.dll". (Not set.)
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public String szAutodialDll;

			// Samplefunction:"CustomDialHandler". (Not set.)
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public String szAutodialFunc;

			// Type of link device
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
			public String

			szDeviceType;

			// Name of link device
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
			public String

			szDeviceName;

			// X.25 data
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxPadType + 1)]
			public String

			szX25PadType;

			/// <summary>
			/// X.25 strings are sized with the same +1 pattern as the other text fields.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxX25Address + 1)]
			public String

			szX25Address;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxFacilities + 1)]
			public String

			szX25Facilities;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxFacilities + 1)]
			public String

			szX25UserData;
			/// <summary>
			/// dwChannels and the two reserved words sit between the X.25 data and the later fields
			/// and take space whether or not they are used.
			/// </summary>
			public uint dwChannels;
			public uint dwReserved1;
			public uint dwReserved2;
			// Win2k and above
			public uint dwSubEntries;
			public uint dwDialMode;
			public uint dwDialExtraPercent;
			public uint dwDialExtraSampleSeconds;
			public uint dwHangUpExtraPercent;
			public uint dwHangUpExtraSampleSeconds;
			public uint dwIdleDisconnectSeconds;

			public uint dwType;
			public uint dwEncryptionType;
			public uint dwCustomAuthKey;
			/// <summary>
			/// 16 bytes, through the GUID struct defined in this class.
			/// </summary>
			public GUID guidId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public String szCustomDialDll;
			/// <summary>
			/// Takes one of the VS_ codes.
			/// </summary>
			public uint dwVpnStrategy;
			/// <summary>
			/// Typed as RASEO2 so its bits can be combined and printed by name.
			/// </summary>
			public RASEO2 dwfOptions2;
			public uint dwfOptions3;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDnsSuffix)]
			public String szDnsSuffix;
			public uint dwTcpWindowSize;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public String szPrerequisitePbk;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
			public String szPrerequisiteEntry;
			public uint dwRedialCount;
			public uint dwRedialPause;
			/// <summary>
			/// Private fields cannot be set from outside the struct, but each still takes 16 bytes
			/// and keeps the offsets of later fields correct.
			/// </summary>
			RASIPV6ADDR ipv6addrDns;
			RASIPV6ADDR ipv6addrDnsAlt;
			public uint dwIPv4InterfaceMetric;
			public uint dwIPv6InterfaceMetric;
			RASIPV6ADDR ipv6addr;
			public uint dwIPv6PrefixLength;
			public uint dwNetworkOutageTime;
		}

		/// <summary>
		/// Two 8-byte halves, 16 bytes in all, the length of an IPv6 address.
		/// </summary>
		public struct RASIPV6ADDR
		{
			private ulong Low,
				High;
		};

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASPPPIPW
		{
			public uint dwSize;
			public uint dwError;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxIpAddress + 1)]
			public String szIpAddress;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxIpAddress + 1)]
			public String szServerIpAddress;
			public uint dwOptions;
			public uint dwServerOptions;
		};

		/// <summary>
		/// All five fields are uint, so the default sequential layout gives 20 bytes with no
		/// padding.
		/// </summary>
		public struct RASCTRYINFO
		{
			public uint dwSize;
			public uint dwCountryID;
			public uint dwNextCountryID;
			public uint dwCountryCode;
			public uint dwCountryNameOffset;
		};

		/// <summary>
		/// dwMask says which of the three strings RasSetCredentials should read; it is passed by
		/// ref through SetCredentials.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASCREDENTIALS
		{
			public uint dwSize;
			public RASCM dwMask;	// Indicate valid data
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
			public string szUserName;		// Indicate user
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
			public string szPassword;		// Indicate password
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = DNLEN + 1)]
			public string szDomain;			// Indicate domain
		};

		/// <summary>
		/// Filled by RasGetConnectStatus; dwError carries the failure code when a connection
		/// attempt has failed.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct RASCONNSTATUSW
		{
			public uint dwSize;
			public RASCONNSTATE rasconnstate;
			public uint dwError;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
			public string szDeviceType;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
			public string szDeviceName;
		};

		/// <summary>
		/// dwSize is an int here, unlike the uint in the other structures; hrasconn is the handle
		/// used with RasGetConnectStatus, RasGetProjectionInfo and RasHangUp.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Unicode)]
		public struct RASCONNW
		{
			public int dwSize;                              // Size of structure
			public IntPtr hrasconn;                              // HANDLE to connection
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxEntryName + 1)]
			public string szEntryName;                    // name of phonebook entry
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceType + 1)]
			public string szDeviceType;                   // Device type of connection
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = RAS_MaxDeviceName + 1)]
			public string szDeviceName;                   // Device name of connection
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
			public string szPhonebook;                    // full path and my filename
			public uint dwSubEntry;                         // 0 is a top level connection
			public GUID guidEntry;                          // GUID for phonebook entry
			public uint dwFlags;                            // Flags describing this connection
			public UInt64 luid;                             // Identifier of the network the RAS connection is running on.  Valid only when dwFlags has RASCF_UserKnownToSystem set (user knows the name of the VPN because they dialed it).
			public GUID guidCorrelationId;                  // Correlation ID for Media Sense from NCS.  This returns the same guid in NcMediaSourceInfo.pszWanConnectionId in the notification from NCS.
		};

		/// <summary>
		/// Windows CE imports from CoreDll.dll; there is no credentials function here, which is why
		/// SetCredentials has no CE call.
		/// </summary>
		private class API_CE
		{
			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasSetEntryProperties(String lpszPhoneBook, String szEntry, ref RASENTRYW lpEntry, int dwEntrySize, Byte[] lpb, int dwSize);
			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasSetEntryProperties(String lpszPhoneBook, String szEntry, ref RASENTRYW lpEntry, int dwEntrySize, IntPtr lpb, int dwSize);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasValidateEntryName(String lpszPhonebook, String lpszEntry);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasDeleteEntry(String lpszPhonebook, String lpszEntry);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasRenameEntry(String lpszPhonebook, String lpszOldEntry, String lpszNewEntry);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasEnumConnections(IntPtr lprasconn, ref uint lpcb, ref uint lpcConnections);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasGetConnectStatus(IntPtr rasconn, ref RASCONNSTATUSW lprasconnstatus);

			/// <summary>
			/// The ref-struct overload passes a full RASDIALEXTENSIONS, and the IntPtr overload
			/// below allows IntPtr.Zero when there are none.
			/// </summary>
			[DllImport("CoreDll.dll", EntryPoint = "RasDialW", CharSet = CharSet.Unicode)]
			public static extern uint RasDial(ref RASDIALEXTENSIONS dialExtensions, String phoneBookPath, ref RASDIALPARAMSW rasDialParam, uint NotifierType, IntPtr notifier, ref IntPtr pRasConn);
			[DllImport("CoreDll.dll", EntryPoint = "RasDialW", CharSet = CharSet.Unicode)]
			public static extern uint RasDial(IntPtr dialExtensions, String phoneBookPath, ref RASDIALPARAMSW rasDialParam, uint NotifierType, IntPtr notifier, ref IntPtr pRasConn);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasGetProjectionInfo(IntPtr hrasconn, RASPROJECTION rasprojection, IntPtr lpprojection, ref uint lpcb);

			[DllImport("CoreDll.dll", CharSet = CharSet.Unicode)]
            public static extern uint RasHangUp(IntPtr Session);
		}

		/// <summary>
		/// Desktop imports from Rasapi32.dll. Where no EntryPoint is given, CharSet.Unicode makes
		/// the runtime look for the W-suffixed export.
		/// </summary>
		private class API_WIN
		{
			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasSetEntryProperties(String lpszPhoneBook, String szEntry, ref RASENTRYW lpEntry, int dwEntrySize, Byte[] lpb, int dwSize);
			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasSetEntryProperties(String lpszPhoneBook, String szEntry, ref RASENTRYW lpEntry, int dwEntrySize, IntPtr lpb, int dwSize);

			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasValidateEntryName(String lpszPhonebook, String lpszEntry);

			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasDeleteEntry(String lpszPhonebook, String lpszEntry);

			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasRenameEntry(String lpszPhonebook, String lpszOldEntry, String lpszNewEntry);

			[DllImport("Rasapi32.dll", EntryPoint = "RasEnumConnectionsW", CharSet = CharSet.Unicode)]
			public static extern uint RasEnumConnections(IntPtr lprasconn, ref uint lpcb, ref uint lpcConnections);

			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasGetConnectStatus(IntPtr rasconn, ref RASCONNSTATUSW lprasconnstatus);

			[DllImport("Rasapi32.dll", EntryPoint = "RasDialW", CharSet = CharSet.Unicode)]
			public static extern uint RasDial(ref RASDIALEXTENSIONS dialExtensions, String phoneBookPath, ref RASDIALPARAMSW rasDialParam, uint NotifierType, IntPtr notifier, ref IntPtr pRasConn);
			[DllImport("Rasapi32.dll", EntryPoint = "RasDialW", CharSet = CharSet.Unicode)]
			public static extern uint RasDial(IntPtr dialExtensions, String phoneBookPath, ref RASDIALPARAMSW rasDialParam, uint NotifierType, IntPtr notifier, ref IntPtr pRasConn);

			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasGetProjectionInfo(IntPtr hrasconn, RASPROJECTION rasprojection, IntPtr lpprojection, ref uint lpcb);

			[DllImport("Rasapi32.dll", CharSet = CharSet.Unicode)]
			public static extern uint RasHangUp(IntPtr Session);

            /// <summary>
            /// fClearCredentials marshals as a 4-byte BOOL.
            /// </summary>
            [DllImport("Rasapi32.dll", EntryPoint = "RasSetCredentialsW", CharSet = CharSet.Unicode)]
            public static extern uint SetCredentials(string lpszPhonebook, string lpszEntry, ref RASCREDENTIALS lpCredentials, bool fClearCredentials);
		}

		/// <summary>
		/// Measures RASPPPIPW (80 bytes), allocates that much unmanaged memory, stamps dwSize,
		/// copies the structure in and calls the dispatcher below. On a zero result the buffer is
		/// copied back over VPNIPAddr; otherwise the caller keeps its own values except the updated
		/// dwSize.
		/// </summary>
		public static RasError.codes RasGetProjectionInfo(IntPtr hrasconn, ref RASPPPIPW VPNIPAddr, RASPROJECTION rasprojection)
		{
			var lpcb = (uint)Marshal.SizeOf(VPNIPAddr);
			var RasProjectionInfo = Marshal.AllocHGlobal((int)lpcb);
			// dwSize is set before the copy so that the native side reads it from the buffer.
			VPNIPAddr.dwSize = lpcb;
			Marshal.StructureToPtr(VPNIPAddr, RasProjectionInfo, false);
			// Resolves to the IntPtr overload, which picks the CE or desktop import.
			var dwRes = RasGetProjectionInfo(hrasconn, rasprojection, RasProjectionInfo, ref lpcb);
			if (dwRes == 0)
				VPNIPAddr = (RASPPPIPW)Marshal.PtrToStructure(RasProjectionInfo, typeof(RASPPPIPW));
			// Freed on both paths, after any copy back has finished.
			Marshal.FreeHGlobal(RasProjectionInfo);
			return (RasError.codes)dwRes;
		}

		/// <summary>
		/// The two structures are taken by value, so the native call works on copies and any
		/// changes it makes are not seen by the caller. Only pRasConn, the new connection handle,
		/// comes back. With notifier set to IntPtr.Zero the native RasDial runs synchronously.
		/// </summary>
		public static UInt32 RasDial(RASDIALEXTENSIONS dialExtensions, String phoneBookPath, RASDIALPARAMSW rasDialParam, uint NotifierType, IntPtr notifier, ref IntPtr pRasConn)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasDial(ref dialExtensions, phoneBookPath, ref rasDialParam, NotifierType, notifier, ref pRasConn);
			}
			else
			{
				return API_WIN.RasDial(ref dialExtensions, phoneBookPath, ref rasDialParam, NotifierType, notifier, ref pRasConn);
			}
		}
		/// <summary>
		/// Use this overload to pass IntPtr.Zero for dialExtensions; rasDialParam is passed by ref,
		/// so changes made by the native call reach the caller.
		/// </summary>
		public static UInt32 RasDial(IntPtr dialExtensions, String phoneBookPath, ref RASDIALPARAMSW rasDialParam, uint NotifierType, IntPtr notifier, ref IntPtr pRasConn)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasDial(dialExtensions, phoneBookPath, ref rasDialParam, NotifierType, notifier, ref pRasConn);
			}
			else
			{
				return API_WIN.RasDial(dialExtensions, phoneBookPath, ref rasDialParam, NotifierType, notifier, ref pRasConn);
			}
		}

		/// <summary>
		/// Dispatches on TelmeDor.Config.GetPlatformCE; lpprojection must point to a buffer of at
		/// least lpcb bytes, whose first field is the stamped dwSize.
		/// </summary>
		public static UInt32 RasGetProjectionInfo(IntPtr hrasconn, RASPROJECTION rasprojection, IntPtr lpprojection, ref uint lpcb)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasGetProjectionInfo(hrasconn, rasprojection, lpprojection, ref lpcb);
			}
			else
			{
				return API_WIN.RasGetProjectionInfo(hrasconn, rasprojection, lpprojection, ref lpcb);
			}
		}

		/// <summary>
		/// Session is a connection handle such as RASCONNW.hrasconn or the pRasConn returned by
		/// RasDial.
		/// </summary>
		public static uint RasHangUp(IntPtr Session)
		{
			if (TelmeDor.Config.GetPlatformCE)
			{
				return API_CE.RasHangUp(Session);
			}
			else
			{
				return API_WIN.RasHangUp(Session);
			}
		}

        /// <summary>
        /// On CE, returns UInt32.MaxValue (0xFFFFFFFF) without any native call, since API_CE
        /// declares no credentials function; callers can tell this case apart by that value.
        /// </summary>
        public static uint SetCredentials(string lpszPhonebook, string lpszEntry, ref RASCREDENTIALS lpCredentials, bool fClearCredentials)
        {
            if (TelmeDor.Config.GetPlatformCE)
            {
                return UInt32.MaxValue;
            }
            else
            {
                return API_WIN.SetCredentials(lpszPhonebook, lpszEntry, ref lpCredentials, fClearCredentials);
            }
        }
    }
}
