/*
 * Wraps Windows kernel, network-share and drive-type calls behind static methods that choose a
 * native library at run time. A flag computed once when the class is first used decides whether a
 * wrapper calls the coredll.dll export or the kernel32.dll export with the same arguments. A few
 * wrappers return a fixed value on a platform instead of calling anything. Mapping, event, mutex
 * and wait wrappers pass raw handles through, so the caller owns each handle and releases it with
 * CloseHandle. The share helpers fill marshalled structures and return the native status code
 * unchanged, with zero meaning success.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo
{
	internal sealed class Win32API
	{
		/// <summary>
		/// Read once during type initialization, so the library choice is fixed for the life of the
		/// process. Only the two performance-counter wrappers also test for Unix; elsewhere any
		/// non-CE platform takes the kernel32 path.
		/// </summary>
		private static bool Platform_CE = Environment.OSVersion.Platform == PlatformID.WinCE;
		/// <summary>
		/// The standard rights are single bits: DELETE is 0x10000 and each following right doubles
		/// it, up to SYNCHRONIZE at 0x100000.
		/// </summary>
		public const uint DELETE = 65536u;
		public const uint READ_CONTROL = 131072u;
		public const uint WRITE_DAC = 262144u;
		public const uint WRITE_OWNER = 524288u;
		public const uint SYNCHRONIZE = 1048576u;
		/// <summary>
		/// Sum of DELETE, READ_CONTROL, WRITE_DAC and WRITE_OWNER: 65536 + 131072 + 262144 + 524288
		/// = 983040.
		/// </summary>
		public const uint STANDARD_RIGHTS_REQUIRED = 983040u;
		public const uint STANDARD_RIGHTS_READ = 131072u;
		public const uint STANDARD_RIGHTS_WRITE = 131072u;
		public const uint STANDARD_RIGHTS_EXECUTE = 131072u;
		/// <summary>
		/// STANDARD_RIGHTS_REQUIRED plus SYNCHRONIZE: 983040 + 1048576 = 2031616.
		/// </summary>
		public const uint STANDARD_RIGHTS_ALL = 2031616u;
		public const uint SPECIFIC_RIGHTS_ALL = 65535u;
		/// <summary>
		/// The generic rights occupy the top four bits, each half the one before: 2^31, 2^30, 2^29,
		/// 2^28.
		/// </summary>
		public const uint GENERIC_READ = 2147483648u;
		public const uint GENERIC_WRITE = 1073741824u;
		public const uint GENERIC_EXECUTE = 536870912u;
		public const uint GENERIC_ALL = 268435456u;
		public const uint EVENT_MODIFY_STATE = 2u;
		/// <summary>
		/// STANDARD_RIGHTS_ALL plus 3, which includes EVENT_MODIFY_STATE: 2031616 + 3 = 2031619.
		/// </summary>
		public const uint EVENT_ALL_ACCESS = 2031619u;
		private const uint MUTANT_QUERY_STATE = 1u;
		/// <summary>
		/// STANDARD_RIGHTS_ALL plus MUTANT_QUERY_STATE: 2031616 + 1 = 2031617.
		/// </summary>
		public const uint MUTEX_ALL_ACCESS = 2031617u;
		/// <summary>
		/// Passed as the int timeout of WaitForSingleObject; -1 reaches native code as the bit
		/// pattern 0xFFFFFFFF.
		/// </summary>
		public const int INFINITE = -1;
		/// <summary>
		/// Results of WaitForSingleObject are compared against these: STATUS_WAIT_0 and
		/// WAIT_OBJECT_0 share 0, the two abandoned codes share 128, and WAIT_FAILED is the
		/// all-ones value.
		/// </summary>
		public const uint STATUS_WAIT_0 = 0u;
		public const uint WAIT_FAILED = 4294967295u;
		public const uint WAIT_OBJECT_0 = 0u;
		public const uint STATUS_ABANDONED_WAIT_0 = 128u;
		public const uint WAIT_ABANDONED = 128u;
		private const uint USE_LOCAL_PARMNUM = 1u;
		private const uint USE_REMOTE_PARMNUM = 2u;
		private const uint USE_PASSWORD_PARMNUM = 3u;
		private const uint USE_ASGTYPE_PARMNUM = 4u;
		private const uint USE_USERNAME_PARMNUM = 5u;
		private const uint USE_DOMAINNAME_PARMNUM = 6u;
		/// <summary>
		/// USE_SESSLOST and USE_DISCONN share the value 2, so a status of 2 cannot tell them apart.
		/// </summary>
		private const uint USE_OK = 0u;
		private const uint USE_PAUSED = 1u;
		private const uint USE_SESSLOST = 2u;
		private const uint USE_DISCONN = 2u;
		private const uint USE_NETERR = 3u;
		private const uint USE_CONN = 4u;
		private const uint USE_RECONN = 5u;
		private const uint USE_WILDCARD = 4294967295u;
		/// <summary>
		/// ConnectRemoteDir sets ui2_asg_type to 0, the value of USE_DISKDEV.
		/// </summary>
		private const uint USE_DISKDEV = 0u;
		private const uint USE_SPOOLDEV = 1u;
		private const uint USE_CHARDEV = 2u;
		private const uint USE_IPC = 3u;
		/// <summary>
		/// MapRemoteDir sets dwScope to 2, the value of RESOURCE_GLOBALNET.
		/// </summary>
		private const uint RESOURCE_CONNECTED = 1u;
		private const uint RESOURCE_GLOBALNET = 2u;
		private const uint RESOURCE_REMEMBERED = 3u;
		private const uint RESOURCEUSAGE_NOLOCALDEVICE = 4u;
		private const uint RESOURCEUSAGE_SIBLING = 8u;
		private const uint RESOURCEUSAGE_ATTACHED = 16u;
		/// <summary>
		/// Combination of ATTACHED, CONTAINER and CONNECTABLE: 16 + 2 + 1 = 19.
		/// </summary>
		private const uint RESOURCEUSAGE_ALL = 19u;
		/// <summary>
		/// MapRemoteDir sets dwType to 1, the value of RESOURCETYPE_DISK.
		/// </summary>
		private const uint RESOURCETYPE_ANY = 0u;
		private const uint RESOURCETYPE_DISK = 1u;
		private const uint RESOURCETYPE_PRINT = 2u;
		private const uint RESOURCETYPE_UNKNOWN = 4294967295u;
		private const uint RESOURCEUSAGE_CONNECTABLE = 1u;
		private const uint RESOURCEUSAGE_CONTAINER = 2u;
		/// <summary>
		/// These are not in value order: TREE is 10 while NETWORK is 6. MapRemoteDir sets
		/// dwDisplayType to 3, the SHARE value.
		/// </summary>
		private const uint RESOURCEDISPLAYTYPE_GENERIC = 0u;
		private const uint RESOURCEDISPLAYTYPE_DOMAIN = 1u;
		private const uint RESOURCEDISPLAYTYPE_SERVER = 2u;
		private const uint RESOURCEDISPLAYTYPE_SHARE = 3u;
		private const uint RESOURCEDISPLAYTYPE_FILE = 4u;
		private const uint RESOURCEDISPLAYTYPE_GROUP = 5u;
		private const uint RESOURCEDISPLAYTYPE_TREE = 10u;
		private const uint RESOURCEDISPLAYTYPE_NETWORK = 6u;
		private const uint RESOURCEDISPLAYTYPE_ROOT = 7u;
		private const uint RESOURCEDISPLAYTYPE_SHAREADMIN = 8u;
		private const uint RESOURCEDISPLAYTYPE_DIRECTORY = 9u;
		private const uint RESOURCEDISPLAYTYPE_NDSCONTAINER = 11u;
		private const uint NETPROPERTY_PERSISTENT = 1u;
		/// <summary>
		/// Each CONNECT flag is a single bit except CONNECT_RESERVED, which covers the top byte
		/// 0xFF000000. UnmapRemoteDir passes 1, the CONNECT_UPDATE_PROFILE value.
		/// </summary>
		private const uint CONNECT_UPDATE_PROFILE = 1u;
		private const uint CONNECT_UPDATE_RECENT = 2u;
		private const uint CONNECT_TEMPORARY = 4u;
		private const uint CONNECT_INTERACTIVE = 8u;
		private const uint CONNECT_PROMPT = 16u;
		private const uint CONNECT_NEED_DRIVE = 32u;
		private const uint CONNECT_REFCOUNT = 64u;
		private const uint CONNECT_REDIRECT = 128u;
		private const uint CONNECT_LOCALDRIVE = 256u;
		private const uint CONNECT_CURRENT_MEDIA = 512u;
		private const uint CONNECT_DEFERRED = 1024u;
		private const uint CONNECT_RESERVED = 4278190080u;
		private const uint CONNECT_COMMANDLINE = 2048u;
		private const uint CONNECT_CMD_SAVECRED = 4096u;
		private const uint CONNECT_CRED_RESET = 8192u;
		/// <summary>
		/// GetRemoteDir requests level 1 and reads the buffer as UNIVERSAL_NAME_INFO, so the two
		/// must stay in step.
		/// </summary>
		private const uint UNIVERSAL_NAME_INFO_LEVEL = 1u;
		private const uint REMOTE_NAME_INFO_LEVEL = 2u;
		/// <summary>
		/// Each native function is declared twice with identical signatures, against kernel32.dll
		/// (_PC) and coredll.dll (_CE). Only the public wrappers below pick between them, so
		/// callers do not depend on the platform.
		/// </summary>
		[DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateFileMapping")]
		private static extern IntPtr CreateFileMapping_PC(int hFile, IntPtr lpAttributes, FileMapProtection flProtect, int dwMaxSizeHi, int dwMaxSizeLow, string lpName);
		[DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateFileMapping")]
		private static extern IntPtr CreateFileMapping_CE(int hFile, IntPtr lpAttributes, FileMapProtection flProtect, int dwMaxSizeHi, int dwMaxSizeLow, string lpName);
		/// <summary>
		/// No CharSet is given here, so lpName uses the default Ansi marshalling, unlike
		/// CreateFileMapping_PC. There is no coredll counterpart.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "OpenFileMapping")]
		private static extern IntPtr OpenFileMapping_PC(FileMapAccess DesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, string lpName);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "MapViewOfFile")]
		private static extern IntPtr MapViewOfFile_PC(IntPtr hFileMapping, FileMapAccess dwDesiredAccess, int dwFileOffsetHigh, int dwFileOffsetLow, int dwNumberOfBytesToMap);
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "MapViewOfFile")]
		private static extern IntPtr MapViewOfFile_CE(IntPtr hFileMapping, FileMapAccess dwDesiredAccess, int dwFileOffsetHigh, int dwFileOffsetLow, int dwNumberOfBytesToMap);
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "FlushViewOfFile")]
		private static extern bool FlushViewOfFile_PC(IntPtr lpBaseAddress, int dwNumberOfBytesToFlush);
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "FlushViewOfFile")]
		private static extern bool FlushViewOfFile_CE(IntPtr lpBaseAddress, int dwNumberOfBytesToFlush);
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "UnmapViewOfFile")]
		private static extern bool UnmapViewOfFile_PC(IntPtr lpBaseAddress);
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "UnmapViewOfFile")]
		private static extern bool UnmapViewOfFile_CE(IntPtr lpBaseAddress);
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "CloseHandle")]
		private static extern bool CloseHandle_PC(IntPtr hFile);
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "CloseHandle")]
		private static extern bool CloseHandle_CE(IntPtr hFile);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "CreateEvent")]
		private static extern IntPtr CreateEvent_PC(IntPtr lpEventAttributes, [MarshalAs(UnmanagedType.Bool)] bool bManualReset, [MarshalAs(UnmanagedType.Bool)] bool bIntialState, [In] [MarshalAs(UnmanagedType.BStr)] string lpName);
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "CreateEvent")]
		private static extern IntPtr CreateEvent_CE(IntPtr lpEventAttributes, [MarshalAs(UnmanagedType.Bool)] bool bManualReset, [MarshalAs(UnmanagedType.Bool)] bool bIntialState, [In] [MarshalAs(UnmanagedType.BStr)] string lpName);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "OpenEvent")]
		private static extern IntPtr OpenEvent_PC(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName);
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "OpenEvent")]
		private static extern IntPtr OpenEvent_CE(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "WaitForSingleObject")]
		private static extern uint WaitForSingleObject_PC(IntPtr hHandle, int dwMilliseconds);
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "WaitForSingleObject")]
		private static extern uint WaitForSingleObject_CE(IntPtr hHandle, int dwMilliseconds);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "SetEvent")]
		private static extern bool SetEvent_PC(IntPtr hEvent);
		/// <summary>
		/// On the CE path SetEvent and ResetEvent both go through this one export, which chooses
		/// the action from the EventFlags value.
		/// </summary>
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "EventModify")]
		private static extern bool EventModify_CE(IntPtr hEvent, [MarshalAs(UnmanagedType.U4)] [In] EventFlags dEvent);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "ResetEvent")]
		private static extern bool ResetEvent_PC(IntPtr hEvent);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "CreateMutex")]
		private static extern IntPtr CreateMutex_PC(IntPtr lpMutexAttributes, [MarshalAs(UnmanagedType.Bool)] bool bInitialOwner, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName);
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "CreateMutex")]
		private static extern IntPtr CreateMutex_CE(IntPtr lpMutexAttributes, [MarshalAs(UnmanagedType.Bool)] bool bInitialOwner, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "OpenMutex")]
		private static extern IntPtr OpenMutex_PC(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName);
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "ReleaseMutex")]
		private static extern bool ReleaseMutex_PC(IntPtr hEvent);
		[DllImport("coredll.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "ReleaseMutex")]
		private static extern bool ReleaseMutex_CE(IntPtr hEvent);
		/// <summary>
		/// Bound to kernel32 only, with no platform branch. It copies Length bytes from Source to
		/// Destination, and as RtlMoveMemory it allows the ranges to overlap.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "RtlMoveMemory")]
		public static extern void CopyMemory(IntPtr Destination, IntPtr Source, uint Length);
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "GetSystemInfo")]
		private static extern void GetSystemInfo_PC([MarshalAs(UnmanagedType.Struct)] ref SYSTEM_INFO lpSystemInfo);
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "GetSystemInfo")]
		private static extern void GetSystemInfo_CE([MarshalAs(UnmanagedType.Struct)] ref SYSTEM_INFO lpSystemInfo);
		[DllImport("kernel32.dll", SetLastError = true, EntryPoint = "GetLastError")]
		private static extern uint GetLastError_PC();
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "GetLastError")]
		private static extern uint GetLastError_CE();
		[DllImport("Kernel32.dll", SetLastError = true, EntryPoint = "QueryPerformanceCounter")]
		[return: MarshalAs(UnmanagedType.U1)]
		private static extern bool QueryPerformanceCounter_PC(out long lpPerformanceCount);
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "QueryPerformanceCounter")]
		[return: MarshalAs(UnmanagedType.U1)]
		private static extern bool QueryPerformanceCounter_CE(out long lpPerformanceCount);
		[DllImport("Kernel32.dll", SetLastError = true, EntryPoint = "QueryPerformanceFrequency")]
		[return: MarshalAs(UnmanagedType.U1)]
		private static extern bool QueryPerformanceFrequency_PC(out long lpFrequency);
		[DllImport("coredll.dll", SetLastError = true, EntryPoint = "QueryPerformanceFrequency")]
		[return: MarshalAs(UnmanagedType.U1)]
		private static extern bool QueryPerformanceFrequency_CE(out long lpFrequency);
		/// <summary>
		/// Both overloads share the NetUseAdd export. The Level argument must match the structure
		/// passed, 1 for USE_INFO_1 and 2 for USE_INFO_2, because native code interprets the buffer
		/// by level.
		/// </summary>
		[DllImport("NetApi32.dll", SetLastError = true, EntryPoint = "NetUseAdd", CharSet = CharSet.Unicode)]
		internal static extern uint NetUseAdd(string UncServerName, uint Level, ref USE_INFO_1 Buf, out uint ParmError);
		[DllImport("NetApi32.dll", SetLastError = true, EntryPoint = "NetUseAdd", CharSet = CharSet.Unicode)]
		internal static extern uint NetUseAdd(string UncServerName, uint Level, ref USE_INFO_2 Buf, out uint ParmError);
		[DllImport("NetApi32.dll", SetLastError = true, EntryPoint = "NetUseDel", CharSet = CharSet.Unicode)]
		internal static extern uint NetUseDel(string UncServerName, string UseName, uint ForceCond);
		/// <summary>
		/// The Mpr and NetApi32 imports have no coredll counterpart, so the helpers that use them
		/// do not branch on the platform.
		/// </summary>
		[DllImport("Mpr.dll", SetLastError = true, EntryPoint = "WNetAddConnection2W", CharSet = CharSet.Unicode)]
		internal static extern uint WNetAddConnection2W(ref NETRESOURCE lpNetResource, string lpPassword, string lpUsername, uint dwFlags);
		[DllImport("Mpr.dll", SetLastError = true, EntryPoint = "WNetCancelConnection2W", CharSet = CharSet.Unicode)]
		private static extern uint WNetCancelConnection2W(string lpName, uint dwFlags, [MarshalAs(UnmanagedType.Bool)] bool fForce);
		[DllImport("Mpr.dll", SetLastError = true, EntryPoint = "WNetGetUniversalNameW", CharSet = CharSet.Unicode)]
		private static extern uint WNetGetUniversalNameW(string lpLocalPath, uint dwInfoLevel, IntPtr lpBuffer, ref uint lpBufferSize);
		[DllImport("Kernel32.dll", SetLastError = true, EntryPoint = "GetDriveTypeW", CharSet = CharSet.Unicode)]
		private static extern eDriveType GetDriveTypeW_PC([MarshalAs(UnmanagedType.LPWStr)] string lpRootPathName);

		/// <summary>
		/// Returns the mapping handle exactly as the chosen export produced it. The caller releases
		/// it with CloseHandle.
		/// </summary>
		public static IntPtr CreateFileMapping(int hFile, IntPtr lpAttributes, FileMapProtection flProtect, int dwMaxSizeHi, int dwMaxSizeLow, string lpName)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.CreateFileMapping_CE(hFile, lpAttributes, flProtect, dwMaxSizeHi, dwMaxSizeLow, lpName);
			}
			return Win32API.CreateFileMapping_PC(hFile, lpAttributes, flProtect, dwMaxSizeHi, dwMaxSizeLow, lpName);
		}
		/// <summary>
		/// On CE no native call is made and IntPtr.Zero is returned, so callers must treat a zero
		/// handle as "not opened".
		/// </summary>
		public static IntPtr OpenFileMapping(FileMapAccess DesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, string lpName)
		{
			if (Win32API.Platform_CE)
			{
				return IntPtr.Zero;
			}
			return Win32API.OpenFileMapping_PC(DesiredAccess, bInheritHandle, lpName);
		}
		public static IntPtr MapViewOfFile(IntPtr hFileMapping, FileMapAccess dwDesiredAccess, int dwFileOffsetHigh, int dwFileOffsetLow, int dwNumberOfBytesToMap)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.MapViewOfFile_CE(hFileMapping, dwDesiredAccess, dwFileOffsetHigh, dwFileOffsetLow, dwNumberOfBytesToMap);
			}
			return Win32API.MapViewOfFile_PC(hFileMapping, dwDesiredAccess, dwFileOffsetHigh, dwFileOffsetLow, dwNumberOfBytesToMap);
		}
		/// <summary>
		/// Splits a 64-bit file offset into the two 32-bit halves the native call takes. For
		/// example, offset 0x1_0000_2000 becomes high 1 and low 0x2000.
		/// </summary>
		internal static IntPtr MapViewOfFile(IntPtr hFileMapping, FileMapAccess dwDesiredAccess, long ddFileOffset, int dwNumberOfBytesToMap)
		{
			// The arithmetic shift keeps the upper 32 bits. A negative offset would give a
			// negative high part.
			int dwFileOffsetHigh = (int)(ddFileOffset >> 32);
			// Masking and then casting keeps the low bit pattern even when it exceeds int range.
			// For example, 0x8000_0000 becomes -2147483648, which native code reads back as
			// 0x80000000.
			int dwFileOffsetLow = (int)(ddFileOffset & 0xFFFFFFFFL);
			return Win32API.MapViewOfFile(hFileMapping, dwDesiredAccess, dwFileOffsetHigh, dwFileOffsetLow, dwNumberOfBytesToMap);
		}
		/// <summary>
		/// Passes the view address and byte count straight to the platform export and returns its
		/// success flag.
		/// </summary>
		public static bool FlushViewOfFile(IntPtr lpBaseAddress, int dwNumberOfBytesToFlush)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.FlushViewOfFile_CE(lpBaseAddress, dwNumberOfBytesToFlush);
			}
			return Win32API.FlushViewOfFile_PC(lpBaseAddress, dwNumberOfBytesToFlush);
		}
		/// <summary>
		/// lpBaseAddress must be the exact pointer that MapViewOfFile returned, not an address
		/// inside the view.
		/// </summary>
		public static bool UnmapViewOfFile(IntPtr lpBaseAddress)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.UnmapViewOfFile_CE(lpBaseAddress);
			}
			return Win32API.UnmapViewOfFile_PC(lpBaseAddress);
		}
		/// <summary>
		/// The same close call serves the mapping, event and mutex handles produced by this class.
		/// </summary>
		public static bool CloseHandle(IntPtr hFile)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.CloseHandle_CE(hFile);
			}
			return Win32API.CloseHandle_PC(hFile);
		}
		public static IntPtr CreateEvent(IntPtr lpEventAttributes, [MarshalAs(UnmanagedType.Bool)] bool bManualReset, [MarshalAs(UnmanagedType.Bool)] bool bIntialState, [In] [MarshalAs(UnmanagedType.BStr)] string lpName)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.CreateEvent_CE(lpEventAttributes, bManualReset, bIntialState, lpName);
			}
			return Win32API.CreateEvent_PC(lpEventAttributes, bManualReset, bIntialState, lpName);
		}
		/// <summary>
		/// Unlike OpenFileMapping and OpenMutex, this wrapper has a real CE export, so it can
		/// return a non-zero handle on both platforms.
		/// </summary>
		public static IntPtr OpenEvent(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.OpenEvent_CE(dwDesiredAccess, bInheritHandle, lpName);
			}
			return Win32API.OpenEvent_PC(dwDesiredAccess, bInheritHandle, lpName);
		}
		/// <summary>
		/// Returns WAIT_OBJECT_0, WAIT_ABANDONED or WAIT_FAILED as defined above, or a timeout code
		/// that this class does not name.
		/// </summary>
		public static uint WaitForSingleObject(IntPtr hHandle, int dwMilliseconds)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.WaitForSingleObject_CE(hHandle, dwMilliseconds);
			}
			return Win32API.WaitForSingleObject_PC(hHandle, dwMilliseconds);
		}
		/// <summary>
		/// CE has no SetEvent in these imports, so EventModify with SET (3) is used instead.
		/// </summary>
		public static bool SetEvent(IntPtr hEvent)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.EventModify_CE(hEvent, EventFlags.SET);
			}
			return Win32API.SetEvent_PC(hEvent);
		}
		/// <summary>
		/// The CE path uses EventModify with RESET (2), mirroring SetEvent.
		/// </summary>
		public static bool ResetEvent(IntPtr hEvent)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.EventModify_CE(hEvent, EventFlags.RESET);
			}
			return Win32API.ResetEvent_PC(hEvent);
		}
		public static IntPtr CreateMutex(IntPtr lpMutexAttributes, [MarshalAs(UnmanagedType.Bool)] bool bInitialOwner, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.CreateMutex_CE(lpMutexAttributes, bInitialOwner, lpName);
			}
			return Win32API.CreateMutex_PC(lpMutexAttributes, bInitialOwner, lpName);
		}
		/// <summary>
		/// As with OpenFileMapping, CE returns IntPtr.Zero without any native call.
		/// </summary>
		public static IntPtr OpenMutex(uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, [MarshalAs(UnmanagedType.LPWStr)] [In] string lpName)
		{
			if (Win32API.Platform_CE)
			{
				return IntPtr.Zero;
			}
			return Win32API.OpenMutex_PC(dwDesiredAccess, bInheritHandle, lpName);
		}
		/// <summary>
		/// The release succeeds only for the thread that owns the mutex. That thread gains
		/// ownership through a successful wait or by creating the mutex with bInitialOwner true.
		/// </summary>
		public static bool ReleaseMutex(IntPtr hEvent)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.ReleaseMutex_CE(hEvent);
			}
			return Win32API.ReleaseMutex_PC(hEvent);
		}
		/// <summary>
		/// The native call fills the caller's struct in place through the ref parameter; nothing is
		/// returned.
		/// </summary>
		public static void GetSystemInfo([MarshalAs(UnmanagedType.Struct)] ref SYSTEM_INFO lpSystemInfo)
		{
			if (Win32API.Platform_CE)
			{
				Win32API.GetSystemInfo_CE(ref lpSystemInfo);
				return;
			}
			Win32API.GetSystemInfo_PC(ref lpSystemInfo);
		}
		public static uint GetLastError()
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.GetLastError_CE();
			}
			return Win32API.GetLastError_PC();
		}
		/// <summary>
		/// Three outcomes: the CE export, the kernel32 export, or a fixed failure on Unix.
		/// </summary>
		public static bool QueryPerformanceCounter(out long lpPerformanceCount)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.QueryPerformanceCounter_CE(out lpPerformanceCount);
			}
			// Unix is tested separately so that kernel32 is never called there. The out value is
			// set to 0 and false is returned.
			if (Environment.OSVersion.Platform != PlatformID.Unix)
			{
				return Win32API.QueryPerformanceCounter_PC(out lpPerformanceCount);
			}
			lpPerformanceCount = 0L;
			return false;
		}
		public static bool QueryPerformanceFrequency(out long lpFrequency)
		{
			if (Win32API.Platform_CE)
			{
				return Win32API.QueryPerformanceFrequency_CE(out lpFrequency);
			}
			// Same Unix handling as QueryPerformanceCounter. A false result leaves a frequency of
			// 0, so callers must not divide by it.
			if (Environment.OSVersion.Platform != PlatformID.Unix)
			{
				return Win32API.QueryPerformanceFrequency_PC(out lpFrequency);
			}
			lpFrequency = 0L;
			return false;
		}
		/// <summary>
		/// Adds a connection to iRemoteName with the given credentials and returns the NetUseAdd
		/// status, where 0 is success.
		/// </summary>
		public static uint ConnectRemoteDir(string iRemoteName, string iDomain, string iUserName, string iPassword)
		{
			uint result = 0u;
			try
			{
				// default() leaves ui2_local null and ui2_status and ui2_refcount at 0; only the
				// fields set below carry data.
				USE_INFO_2 useInfo = default(USE_INFO_2);
				useInfo.ui2_remote = iRemoteName;
				useInfo.ui2_username = iUserName;
				useInfo.ui2_domainname = iDomain;
				useInfo.ui2_password = iPassword;
				useInfo.ui2_asg_type = 0u;
				useInfo.ui2_usecount = 1u;
				uint parmError;
				// A null server name targets the local computer. ParmError is discarded, so the
				// failing field is not reported.
				result = Win32API.NetUseAdd(null, 2u, ref useInfo, out parmError);
			}
			catch
			{
				// Reached only if the call itself throws, for example when loading the library
				// fails. The returned code is whatever the last recorded Win32 error is at that
				// point.
				result = (uint)Marshal.GetLastWin32Error();
			}
			return result;
		}
		/// <summary>
		/// Connects iRemoteName to the local device iLocalName through WNetAddConnection2W and
		/// returns its status code unchanged.
		/// </summary>
		public static uint MapRemoteDir(string iRemoteName, string iLocalName, string iUserName, string iPassword)
		{
			NETRESOURCE netResource = default(NETRESOURCE);
			netResource.dwScope = 2u;
			netResource.dwType = 1u;
			netResource.dwDisplayType = 3u;
			netResource.dwUsage = 1u;
			netResource.lpRemoteName = iRemoteName;
			netResource.lpLocalName = iLocalName;
			// The flag value 8214 is CONNECT_CRED_RESET 8192 + CONNECT_PROMPT 16 +
			// CONNECT_TEMPORARY 4 + CONNECT_UPDATE_RECENT 2.
			uint result = Win32API.WNetAddConnection2W(ref netResource, iPassword, iUserName, 8214u);
			return result;
		}
		/// <summary>
		/// Resolves a local path to its universal name. oRemoteName is written only when the result
		/// is 0; otherwise it keeps the caller's value.
		/// </summary>
		public static uint GetRemoteDir(string iLocalName, ref string oRemoteName)
		{
			IntPtr buffer = Marshal.AllocHGlobal(1024);
            // CONNECT_DEFERRED is 1024, the same size as the AllocHGlobal buffer above, so the two
            // values must change together.
            uint bufferSize = Win32API.CONNECT_DEFERRED;
			uint result = Win32API.WNetGetUniversalNameW(iLocalName, 1u, buffer, ref bufferSize);
			if (result == 0u)
			{
				// The structure holds a pointer into the same buffer. The string is therefore
				// copied out here, before FreeHGlobal releases that memory.
				UNIVERSAL_NAME_INFO nameInfo = (UNIVERSAL_NAME_INFO)Marshal.PtrToStructure(buffer, typeof(UNIVERSAL_NAME_INFO));
				oRemoteName = nameInfo.lpUniversalName;
			}
			// Freed on both the success and the failure path.
			Marshal.FreeHGlobal(buffer);
			return result;
		}
		public static uint UnmapRemoteDir(string iLocalName)
		{
			// Flag 1 is CONNECT_UPDATE_PROFILE. With fForce false the cancel is refused while
			// files are still open on the connection.
			uint result = Win32API.WNetCancelConnection2W(iLocalName, 1u, false);
			return result;
		}
		/// <summary>
		/// On CE no query is made and UNKNOWN is returned, which is the same value as the native
		/// "cannot determine" result.
		/// </summary>
		public static eDriveType GetDriveType(string iRootPathName)
		{
			if (Win32API.Platform_CE)
			{
				return eDriveType.UNKNOWN;
			}
			return Win32API.GetDriveTypeW_PC(iRootPathName);
		}

		/// <summary>
		/// Action codes passed to EventModify on CE; only SET and RESET are used here.
		/// </summary>
		private enum EventFlags : uint
		{
			PULSE = 1u,
			RESET = 2u,
			SET = 3u
		}

		/// <summary>
		/// Bits are combined with | and passed to MapViewOfFile as the desired access.
		/// </summary>
		[Flags]
		internal enum FileMapAccess : uint
		{
			FileMapCopy = 1u,
			FileMapWrite = 2u,
			FileMapRead = 4u,
			FileMapAllAccess = 31u,
			fileMapExecute = 32u
		}

		/// <summary>
		/// Page protection values sit in the low bits and Section flags in the high bits, so one of
		/// each can be or-ed together.
		/// </summary>
		[Flags]
		internal enum FileMapProtection : uint
		{
			PageReadonly = 2u,
			PageReadWrite = 4u,
			PageWriteCopy = 8u,
			PageExecuteRead = 32u,
			PageExecuteReadWrite = 64u,
			SectionCommit = 134217728u,
			SectionImage = 16777216u,
			SectionNoCache = 268435456u,
			SectionReserve = 67108864u
		}

		/// <summary>
		/// Field order and Unicode strings must match the native NETRESOURCE layout. MapRemoteDir
		/// leaves lpComment and lpProvider null.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct NETRESOURCE
		{
			internal uint dwScope;
			internal uint dwType;
			internal uint dwDisplayType;
			internal uint dwUsage;
			internal string lpLocalName;
			internal string lpRemoteName;
			internal string lpComment;
			internal string lpProvider;
		}

		/// <summary>
		/// This struct has no StructLayout attribute, but C# structs default to sequential layout,
		/// so field order must follow the native struct. The IntPtr fields make its size differ
		/// between 32-bit and 64-bit processes.
		/// </summary>
		internal struct SYSTEM_INFO
		{
			internal _PROCESSOR_INFO_UNION uProcessorInfo;
			public uint dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
			public IntPtr dwActiveProcessorMask;
			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public ushort dwProcessorLevel;
			public ushort dwProcessorRevision;
		}

		/// <summary>
		/// Holds only the pointer at the start of the returned buffer. The characters it points to
		/// live later in that same buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct UNIVERSAL_NAME_INFO
		{
			internal string lpUniversalName;
		}

		/// <summary>
		/// Layout for level 1 NetUseAdd. The strings marshal as Unicode pointers, and the field
		/// order must not change.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct USE_INFO_1
		{
			internal string ui1_local;
			internal string ui1_remote;
			internal string ui1_password;
			internal uint ui1_status;
			internal uint ui1_asg_type;
			internal uint ui1_refcount;
			internal uint ui1_usecount;
		}

		/// <summary>
		/// Level 2 layout: the USE_INFO_1 fields followed by the user and domain names.
		/// ConnectRemoteDir depends on this order.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		internal struct USE_INFO_2
		{
			internal string ui2_local;
			internal string ui2_remote;
			internal string ui2_password;
			internal uint ui2_status;
			internal uint ui2_asg_type;
			internal uint ui2_refcount;
			internal uint ui2_usecount;
			internal string ui2_username;
			internal string ui2_domainname;
		}

		/// <summary>
		/// The fields overlay the same four bytes. On a little-endian machine, dwOemId 0x00020005
		/// reads as wProcessorArchitecture 5 and wReserved 2.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		internal struct _PROCESSOR_INFO_UNION
		{
			[FieldOffset(0)]
			internal uint dwOemId;
			[FieldOffset(0)]
			internal ushort wProcessorArchitecture;
			[FieldOffset(2)]
			internal ushort wReserved;
		}

		/// <summary>
		/// Numeric values match what GetDriveTypeW returns, so the native result is read directly
		/// as this enum.
		/// </summary>
		public enum eDriveType : uint
		{
			UNKNOWN = 0u,
			NO_ROOT_DIR = 1u,
			REMOVABLE = 2u,
			FIXED = 3u,
			REMOTE = 4u,
			CDROM = 5u,
			RAMDISK = 6u
		}
	}
}
