using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace INtime
{
    /// <summary>
    /// Summary description for ntxAPI.
    /// </summary>
    internal static class ntxAPI
    {
        #region properties
        /// <summary>
        /// wait for the IO proxy
        /// </summary>
        public const int NTX_WAIT_FOR_IOPROXY = 1;
        /// <summary>
        /// wait for the IO service
        /// </summary>
        public const int NTX_WAIT_FOR_IOSERVICE = 2;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_DEBUG = 1;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_EXECUTABLE_DS = 2;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_SHOW_PROGRESS = 4;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_WAIT_FOR_INIT = 8;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_WAIT_FOR_INIT_PARAM = 16;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_PIPE = 32;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_STRICTRSL = 64;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_SUSPEND = 128;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_XM = 256;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_PROC_NOTXM = 512;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_RT_PROCESS = 1;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_RT_THREAD = 2;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_MAILBOX = 3;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_RT_SEMAPHORE = 4;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_REGION = 5;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_RT_SHARED_MEMORY = 6;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_EXTENSION = 7;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_PORT = 9;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_POOL = 10;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_HEAP = 10;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_SERVICE = 11;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_REFOBJ = 12;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_ALARM = 13;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_QUEUE = 513;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_RSL_OBJECT = 1281;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_TYPE_RSL_REFERENCE = 1282;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_ERROR = 65535;

        /// Return Type: uint
        /// </summary>
        public const uint NTX_BAD_SIZE = 4294967295;

        /// Return Type: ushort
        /// </summary>
        public const ushort NTX_BAD_NTXSTATUS = 65535;

        /// Return Type: unsigned int
        /// </summary>
        public const uint NTX_MAP_WRITE = 4;

        /// Return Type: unsigned int
        /// </summary>
        public const uint NTX_MAP_UNALIGNED = 0x00010000;

        /// <summary>
        /// API return type
        /// </summary>
        public enum entxError : ushort
        {
            E_OK = 0,	                /*   0 Service call successful   */
            E_TIME = 1,	            /*   1 Timing problem             */
            E_MEM = 2,                 /*   2 Not enough storage memory (RAM) available */
            E_BUSY = 3,                /*   3 Resource already assigned */
            E_LIMIT = 4,               /*   4 Usage limit exceeded      */
            E_CONTEXT = 5,             /*   5 Operation cannot be performed from the current context */
            E_EXIST = 6,               /*   6 Named object does not exist */
            E_STATE = 7,               /*   7 Object in wrong state for operation */
            E_NOT_CONFIGURED = 8,      /*   8 Location not communicating with NodeManager */
            E_TRANSMISSION = 11,       /*  11 No communication link or transmission failure */
            E_SLOT = 12,               /*  12 */
            E_FEXIST = 32,               /*  32 File exists */
            E_FNEXIST = 33,              /*  33 File doesn't exists */
            E_VMEM = 240,                /* 240 No further Vseg, LDT, etc. is available */
            E_CANCELLED = 225,                /* 225 Operation cancelled */
            E_INVALID_ADDR = 226,                /* 226 Invalid address */
            E_NO_LOCAL_BUFFER = 227,                /* 227 No local buffer */
            E_TYPE = 32770,		       /* 32770 Object type not as expected */
            E_PARAM = 32772,           /* 32772 Function argument has an invalid value */
            E_BAD_CALL = 32773,       /* 32773 Illegal function call        */
            E_PROTECTION = 32781,	       /* 32781 Operation not permitted      */
            E_BAD_ADDR = 32783,        /* 32783 Memory access through invalid pointer (non-existent segment or exceeded limit) */
            E_STRING = 32900,	       /* 32900 Invalid string format */
            E_PROTOCOL = 32992,	       /* 32992 Communication protocol error */
            E_PORT_ID_USED = 32993,	       /* 32993 Communication port ID already used */
            E_NUC_BAD_BUF = 32994,	       /* 32994 Bad NUCLEUS buffer */
            E_SEND_NOT_COMPLETE = 32995,	/* 32995 Incomplete remote send operation */
            E_ALIGNMENT = 33009,	       /* 33009 Wrong alignment */
            E_LOCATION = 36610,		/* 36610 Non-existent location */
            E_NTX_INTERNAL_ERROR = 0x1001,		/* 0x1001 NTX internal error */
            E_NTX_COMM_FAILURE = 0x1002,		/* 0x1002 NTX communication error */
            E_NTX_KERNEL_FAILURE = 0x1003,		/* 0x1003 NTX kernel error */
            E_NTX_DSM_INTERNAL_ERROR = 0x1004,		/* 0x1004 Distributed shared memory error */
            E_NOT_AN_NTX_ERROR = 0x1100,		/* 0x1100 Not an NTX error string */
            ERROR = NTX_ERROR			/* no specific error code */
        }

        /// <summary>
        /// struct used  to communicute with RT
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct MSG_DESCRIPTOR
        {
            public uint location;
            public uint msgId;
            public uint reserved1;
            public uint dwUserParam;
            public uint length;
            public uint data;
            public uint reserved;
            public uint reserved2;
        }

        /// <summary>
        /// struct NTXNODEINFO
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NTXNODEINFO
        {
            public IntPtr hLocation;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string nodeName;
            public byte nodeId;
            public byte nodeClass;
            public byte nodeSubClass;
            public byte netIdType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] netId;
        }

        /// <summary>
        /// Local INtime location
        /// </summary>
        public static readonly IntPtr NTX_LOCAL = (IntPtr)0L;
        /// <summary>
        /// List of all local locations
        /// </summary>
        public static readonly IntPtr NTX_ALL_LOCAL_LOCATIONS = (IntPtr)(-2L);
        /// <summary>
        /// Undefined location
        /// </summary>
        public static readonly IntPtr NTX_UNDEFINED_LOCATION = (IntPtr)(-1L);
        /// <summary>
        /// Invalid ntxHandle
        /// </summary>
        public static readonly IntPtr NTX_NULL_NTXHANDLE = (IntPtr)0;
        /// <summary>
        /// Bad ntxHandle
        /// </summary>
        public static readonly IntPtr NTX_BAD_NTXHANDLE = (IntPtr)(-1L);
        private static bool Is64Bit = Marshal.SizeOf(typeof(IntPtr)) == 8;
        #endregion

        #region IMPORTS
        /// <summary>
        /// spawns a new INtime process
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="pExecutableFile">pointer to executable filename</param>
        /// <param name="pProcessArguments">pointer to startup arguments</param>
        /// <param name="pProcessAttributes">pointer to appropriate attribute structure</param>
        /// <param name="dwFlags">process creation flags</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess32(IntPtr hLoc, String pExecutableFile, String pProcessArguments, ref NTXPROCATTRIBS pProcessAttributes, uint dwFlags);

        /// <summary>
        /// spawns a new INtime process
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="pExecutableFile">pointer to executable filename</param>
        /// <param name="pProcessArguments">pointer to startup arguments</param>
        /// <param name="pProcessAttributes">pointer to appropriate attribute structure</param>
        /// <param name="dwFlags">process creation flags</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess64(IntPtr hLoc, String pExecutableFile, String pProcessArguments, ref NTXPROCATTRIBS pProcessAttributes, uint dwFlags);

        /// <summary>
        ///  spawns a new INtime process
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="pExecutableFile">pointer to executable filename</param>
        /// <param name="pProcessArguments">pointer to startup arguments</param>
        /// <param name="pProcessAttributes">pointer to appropriate attribute structure</param>
        /// <param name="dwFlags">process creation flags</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess32(IntPtr hLoc, String pExecutableFile, String pProcessArguments, IntPtr pProcessAttributes, uint dwFlags);

        /// <summary>
        /// spawns a new INtime process
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="pExecutableFile">pointer to executable filename</param>
        /// <param name="pProcessArguments">pointer to startup arguments</param>
        /// <param name="pProcessAttributes">pointer to appropriate attribute structure</param>
        /// <param name="dwFlags">process creation flags</param>        
        [DllImport(@"ntx64.dll", EntryPoint = "ntxCreateRtProcessW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtProcess64(IntPtr hLoc, String pExecutableFile, String pProcessArguments, IntPtr pProcessAttributes, uint dwFlags);

        /// <summary>
        /// starts an INtime process
        /// </summary>
        /// <param name="hProc">process handle</param>
        /// <param name="phMbox">Msg Queue handle</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxStartRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxStartRtProcess32(IntPtr hProc, ref IntPtr phMbox);

        /// <summary>
        /// starts an INtime process
        /// </summary>
        /// <param name="hProc">process handle</param>
        /// <param name="phMbox">Msg Queue handle</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxStartRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxStartRtProcess64(IntPtr hProc, ref IntPtr phMbox);

        /// <summary>
        /// waits for RT process to end
        /// </summary>
        /// <param name="hProcess">process handle</param>
        /// <param name="msWait">timeout value</param>
        /// <param name="pdwExitCode">pointer to the value to be set to the exit code of the specified process</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxWaitForRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxWaitForRtProcess32(IntPtr hProcess, int msWait, ref uint pdwExitCode);

        /// <summary>
        /// waits for RT process to end
        /// </summary>
        /// <param name="hProcess">process handle</param>
        /// <param name="msWait">timeout value</param>
        /// <param name="pdwExitCode">pointer to the value to be set to the exit code of the specified process</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxWaitForRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxWaitForRtProcess64(IntPtr hProcess, int msWait, ref uint pdwExitCode);

        /// <summary>
        /// waits for RT process to end, extended version includes subprocess as return value instead of exit code
        /// </summary>
        /// <param name="hObject">boject handle to wait on</param>
        /// <param name="dwMilliseconds">timeout value</param>
        /// <param name="phProc">pointer to the value to be set to the handle of the specified object</param>
        /// <param name="pdwExitCode">pointer to the value to be set to the exit code of the specified process</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxWaitForRtProcessEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxWaitForRtProcessEx32(IntPtr hObject, int dwMilliseconds, ref IntPtr phProc, ref uint pdwExitCode);

        /// <summary>
        /// waits for RT process to end, extended version includes subprocess as return value instead of exit code
        /// </summary>
        /// <param name="hObject">boject handle to wait on</param>
        /// <param name="dwMilliseconds">timeout value</param>
        /// <param name="phProc">pointer to the value to be set to the handle of the specified object</param>
        /// <param name="pdwExitCode">pointer to the value to be set to the exit code of the specified process</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxWaitForRtProcessEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxWaitForRtProcessEx64(IntPtr hObject, int dwMilliseconds, ref IntPtr phProc, ref uint pdwExitCode);

        /// <summary>
        /// terminates a RT process does not wait for return from the called RT process
        /// </summary>
        /// <param name="hRtProcess">process handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxTerminateRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxTerminateRtProcess32(IntPtr hRtProcess);

        /// <summary>
        /// terminates a RT process does not wait for return from the called RT process
        /// </summary>
        /// <param name="hRtProcess">process handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxTerminateRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxTerminateRtProcess64(IntPtr hRtProcess);

        /// <summary>
        ///  deletes the RT process
        /// </summary>
        /// <param name="hProcess">process handle</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxDeleteRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxDeleteRtProcess32(IntPtr hProcess);

        /// <summary>
        /// deletes the RT process
        /// </summary>
        /// <param name="hProcess">process handle</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxDeleteRtProcess", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxDeleteRtProcess64(IntPtr hProcess);

        /// <summary>
        /// provide information about a node configured for communication with NodeManager
        /// </summary>
        /// <param name="iLocation">Location handle or id</param>
        /// <param name="iNodeInfo">node info</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetRtNodeInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort GetRtNodeInfo32(IntPtr iLocation, ref NTXNODEINFO iNodeInfo);

        /// <summary>
        /// provide information about a node configured for communication with NodeManager
        /// </summary>
        /// <param name="iLocation">Location handle or id</param>
        /// <param name="iNodeInfo">node info</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetRtNodeInfo", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort GetRtNodeInfo64(IntPtr iLocation, ref NTXNODEINFO iNodeInfo);

        /// <summary>
        /// get the location handle of the node an NTX object belongs to
        /// </summary>
        /// <param name="hObject">object handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetLocationOfRtObject", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetLocationOfRtObject32(IntPtr hObject);

        /// <summary>
        /// get the location handle of the node an NTX object belongs to
        /// </summary>
        /// <param name="hObject">object handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetLocationOfRtObject", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetLocationOfRtObject64(IntPtr hObject);

        /// <summary>
        /// explicitly start an INtime RT node
        /// </summary>
        /// <param name="hLocation">Location handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxStartLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StartLocalRtNode32(IntPtr hLocation);

        /// <summary>
        /// explicitly start an INtime RT node
        /// </summary>
        /// <param name="hLocation">Location handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxStartLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StartLocalRtNode64(IntPtr hLocation);

        /// <summary>
        /// explicitly stop an INtime RT node
        /// </summary>
        /// <param name="hLocation">Location handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxStopLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StopLocalRtNode32(IntPtr hLocation);

        /// <summary>
        /// explicitly stop an INtime RT node
        /// </summary>
        /// <param name="hLocation">Location handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxStopLocalRtNode", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError StopLocalRtNode64(IntPtr hLocation);

        /// <summary>
        /// get the status of an INtime RT node
        /// </summary>
        /// <param name="hLocation">Location handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetRtStatus", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort GetRtStatus32(IntPtr hLocation);

        /// <summary>
        /// get the status of an INtime RT node
        /// </summary>
        /// <param name="hLocation">Location handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetRtStatus", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort GetRtStatus64(IntPtr hLocation);

        /// <summary>
        /// waits for the IO service of a location
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="dwFlags">flags</param>
        /// <param name="dwMilliseconds">timeout value</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxWaitForIoService", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError WaitForIoService32(IntPtr hLoc, int dwFlags, int dwMilliseconds);

        /// <summary>
        /// waits for the IO service of a location
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="dwFlags">flags</param>
        /// <param name="dwMilliseconds">timeout value</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxWaitForIoService", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError WaitForIoService64(IntPtr hLoc, int dwFlags, int dwMilliseconds);

        /// <summary>
        /// returns the string that is the RT-level equivalent to the ntxError code
        /// </summary>
        /// <param name="Status">actual error code</param>
        /// <param name="lpBuffer">pointer to a string used to store stores the string equivalent of Status in Unicode.</param>        
        /// <param name="nBufferMax">maximum length of the target buffer</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxLoadRtErrorStringW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int LoadRtErrorString32(ushort Status, IntPtr lpBuffer, int nBufferMax);

        /// <summary>
        /// returns the string that is the RT-level equivalent to the ntxError code
        /// </summary>
        /// <param name="Status">actual error code</param>
        /// <param name="lpBuffer">pointer to a string used to store stores the string equivalent of Status in Unicode.</param>        
        /// <param name="nBufferMax">maximum length of the target buffer</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxLoadRtErrorStringW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int LoadRtErrorString64(ushort Status, IntPtr lpBuffer, int nBufferMax);

        /// <summary>
        /// provide a location handle for a given location name
        /// </summary>
        /// <param name="strName">name to query</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetLocationByName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetLocationByName32(String strName);

        /// <summary>
        /// Provide a location handle for a given location name
        /// </summary>
        /// <param name="strName">name to query</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetLocationByName", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetLocationByName64(String strName);

        /// <summary>
        /// provide a process handle for the root (daddy) process of a location
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetRootRtProcess", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetRootRtProcess32(IntPtr hLoc);

        /// <summary>
        /// Provide a process handle for the root (daddy) process of a location
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetRootRtProcess", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxGetRootRtProcess64(IntPtr hLoc);

        /// <summary>
        /// provide an ntxHandle for an object of a given name
        /// </summary>
        /// <param name="hProc">Process handle</param>
        /// <param name="pName">string object name</param>
        /// <param name="time">timeout in milliseconds</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxLookupNtxhandle", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupNtxhandle32(IntPtr hProc, [MarshalAs(UnmanagedType.LPStr)] String pName, int time);

        /// <summary>
        /// Provide an ntxHandle for an object of a given name
        /// </summary>
        /// <param name="hProc">Process handle</param>
        /// <param name="pName">string object name</param>
        /// <param name="time">timeout in milliseconds</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxLookupNtxhandle", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupNtxhandle64(IntPtr hProc, [MarshalAs(UnmanagedType.LPStr)] String pName, int time);

        /// <summary>
        /// get the type of an INtime object
        /// </summary>
        /// <param name="hObj">handle of NTX object</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxGetType32(IntPtr hObj);

        /// <summary>
        /// get the type of an INtime object
        /// </summary>
        /// <param name="hObj">handle of NTX object</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetType", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxGetType64(IntPtr hObj);

        /// <summary>
        /// provide an ntxHandle for an queue of a given name
        /// </summary>
        /// <param name="hLoc">location handle</param>
        /// <param name="QueueName">name of queue</param>
        /// <param name="dwMilliseconds">timeout</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxLookupRtQueueHandle", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupRtQueueHandle32(IntPtr hLoc, [MarshalAs(UnmanagedType.LPStr)]string QueueName, uint dwMilliseconds);

        /// <summary>
        /// provide an ntxHandle for an queue of a given name
        /// </summary>
        /// <param name="hLoc">location handle</param>
        /// <param name="QueueName">name of queue</param>
        /// <param name="dwMilliseconds">timeout</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxLookupRtQueueHandle", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxLookupRtQueueHandle64(IntPtr hLoc, [MarshalAs(UnmanagedType.LPStr)]string QueueName, uint dwMilliseconds);

        /// <summary>
        /// receive an RT long data message in a wait
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="msgDesc">Message description</param>
        /// <param name="msgBufferSize">message buffer lenght</param>
        /// <param name="msWait">timeout value in milliseconds</param>
        /// <param name="pMsgSize">pointer to value set to message descriptor structure</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxReceiveRtDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxReceiveRtDataMessage32(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, uint msgBufferSize, uint msWait, ref uint pMsgSize);

        /// <summary>
        /// receive an RT long data message in a wait
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="msgDesc">Message description</param>
        /// <param name="msgBufferSize">message buffer lenght</param>
        /// <param name="msWait">timeout value in milliseconds</param>
        /// <param name="pMsgSize">pointer to value set to message descriptor structure</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxReceiveRtDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxReceiveRtDataMessage64(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, uint msgBufferSize, uint msWait, ref uint pMsgSize);

        /// <summary>
        /// deletes an RT mailbox
        /// </summary>
        /// <param name="hMailbox">mailbox handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxDeleteRtMailbox", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxDeleteRtMailbox32(IntPtr hMailbox);

        /// <summary>
        /// deletes an RT mailbox
        /// </summary>
        /// <param name="hMailbox">mailbox handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxDeleteRtMailbox", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxDeleteRtMailbox64(IntPtr hMailbox);

        /// <summary>
        /// send an RT short data message
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="pMsg">pointer to message data</param>
        /// <param name="dwMsgLength">message length</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxSendRtShortDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxSendRtShortDataMessage32(IntPtr hQueue, IntPtr pMsg, uint dwMsgLength);

        /// <summary>
        /// send an RT short data message
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="pMsg">pointer to message data</param>
        /// <param name="dwMsgLength">message length</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxSendRtShortDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxSendRtShortDataMessage64(IntPtr hQueue, IntPtr pMsg, uint dwMsgLength);

        /// <summary>
        /// send an RT long data message
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="msg">pointer to PVOID</param>
        /// <param name="msgLength">message lenght</param>
        /// <param name="msWait">timeout in milliseconds</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxSendRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxSendRtLongDataMessage32(IntPtr hQueue, IntPtr msg, uint msgLength, uint msWait);

        /// <summary>
        /// send an RT long data message
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="msg">pointer to PVOID</param>
        /// <param name="msgLength">message lenght</param>
        /// <param name="msWait">timeout in milliseconds</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxSendRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxSendRtLongDataMessage64(IntPtr hQueue, IntPtr msg, uint msgLength, uint msWait);

        /// <summary>
        /// reports the last NTX via return code.
        /// </summary>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetLastRtError", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError ntxGetLastRtError32();

        /// <summary>
        /// reports the last NTX via return code.
        /// </summary>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetLastRtError", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern entxError ntxGetLastRtError64();

        /// <summary>
        /// retrieves an RT long data message after a successful return from ntxReceiveRtDataMessage
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="msgDesc">Message description</param>
        /// <param name="msgBuffer">Pointer to receive buffer</param>
        /// <param name="msgBufferLength">length of receive</param>
        /// <param name="msgSize">pointer to message size</param>
        [DllImport(@"ntxext.dll", EntryPoint = "ntxGetRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxGetRtLongDataMessage32(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, IntPtr msgBuffer, uint msgBufferLength, ref uint msgSize);

        /// <summary>
        /// retrieves an RT long data message after a successful return from ntxReceiveRtDataMessage
        /// </summary>
        /// <param name="hQueue">handle of queue</param>
        /// <param name="msgDesc">Message description</param>
        /// <param name="msgBuffer">Pointer to receive buffer</param>
        /// <param name="msgBufferLength">length of receive</param>
        /// <param name="msgSize">pointer to message size</param>
        [DllImport(@"ntxext64.dll", EntryPoint = "ntxGetRtLongDataMessage", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern bool ntxGetRtLongDataMessage64(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, IntPtr msgBuffer, uint msgBufferLength, ref uint msgSize);

        /// <summary>
        /// send an RT long data message
        /// </summary>
        /// <param name="hMailbox">handle of queue</param>
        /// <param name="pMessage">pointer to PVOID</param>
        /// <param name="wActualLength">message lenght</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxSendRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxSendRtData32(IntPtr hMailbox, IntPtr pMessage, ushort wActualLength);

        /// <summary>
        /// send an RT long data message
        /// </summary>
        /// <param name="hMailbox">handle of queue</param>
        /// <param name="pMessage">pointer to PVOID</param>
        /// <param name="wActualLength">message lenght</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxSendRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxSendRtData64(IntPtr hMailbox, IntPtr pMessage, ushort wActualLength);

        /// <summary>
        /// receive an RT long data message in a wait
        /// </summary>
        /// <param name="hMailbox">handle of mailbox</param>
        /// <param name="pMessage">pointer to PVOID</param>
        /// <param name="dwMilliseconds">timeout value in milliseconds</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxReceiveRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxReceiveRtData32(IntPtr hMailbox, IntPtr pMessage, int dwMilliseconds);

        /// <summary>
        /// receive an RT long data message in a wait
        /// </summary>
        /// <param name="hMailbox">handle of mailbox</param>
        /// <param name="pMessage">pointer to PVOID</param>
        /// <param name="dwMilliseconds">timeout value in milliseconds</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxReceiveRtData", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxReceiveRtData64(IntPtr hMailbox, IntPtr pMessage, int dwMilliseconds);

        /// <summary>
        /// maps an NTX RT shared memory segment into the current process
        /// </summary>
        /// <param name="hSegment">segment handle</param>
        /// <param name="dwFlags">flags</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxMapRtSharedMemoryEx", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxMapRtSharedMemoryEx32(IntPtr hSegment, uint dwFlags);

        /// <summary>
        /// maps an NTX RT shared memory segment into the current process
        /// </summary>
        /// <param name="hSegment">segment handle</param>
        /// <param name="dwFlags">flags</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxMapRtSharedMemoryEx", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxMapRtSharedMemoryEx64(IntPtr hSegment, uint dwFlags);

        /// <summary>
        /// unmaps a mapped NTX RT shared memory segment
        /// </summary>
        /// <param name="hSegment">segment handle</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxUnmapRtSharedMemory", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxUnmapRtSharedMemory32(IntPtr hSegment);

        /// <summary>
        /// unmaps a mapped NTX RT shared memory segment
        /// </summary>
        /// <param name="hSegment">segment handle</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxUnmapRtSharedMemory", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxUnmapRtSharedMemory64(IntPtr hSegment);

        /// <summary>
        /// creates an NTX RT semaphore object
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="dwInitCount">count value for new semaphore object</param>
        /// <param name="dwMaxCount">maximum count value for new semaphore object</param>
        /// <param name="dwFlags">specifies how memory for the segment is allocated</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxCreateRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtSemaphore32(IntPtr hLoc, uint dwInitCount, uint dwMaxCount, uint dwFlags);

        /// <summary>
        /// creates an NTX RT semaphore object
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="dwInitCount">count value for new semaphore object</param>
        /// <param name="dwMaxCount">maximum count value for new semaphore object</param>
        /// <param name="dwFlags">specifies how memory for the segment is allocated</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxCreateRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr ntxCreateRtSemaphore64(IntPtr hLoc, uint dwInitCount, uint dwMaxCount, uint dwFlags);

        /// <summary>
        /// releases a single calling process from the suspended state if possible
        /// </summary>        
        /// <param name="hSemaphore">semaphore Handle</param>                
        /// <param name="wUnits">The count to add to the current sempahore count</param>        
        [DllImport(@"ntx.dll", EntryPoint = "ntxReleaseRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxReleaseRtSemaphore32(IntPtr hSemaphore, ushort wUnits);

        /// <summary>
        /// releases a single calling process from the suspended state if possible
        /// </summary>        
        /// <param name="hSemaphore">semaphore Handle</param>                
        /// <param name="wUnits">The count to add to the current sempahore count</param>        
        [DllImport(@"ntx64.dll", EntryPoint = "ntxReleaseRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxReleaseRtSemaphore64(IntPtr hSemaphore, ushort wUnits);

        /// <summary>
        /// suspends calling process until semaphore object is released  or timeout expires
        /// </summary>        
        /// <param name="hSemaphore">semaphore Handle</param>                
        /// <param name="wUnits">counter decrement</param>        
        /// <param name="dwMilliseconds">timeout value in milliseconds</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxWaitForRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxWaitForRtSemaphore32(IntPtr hSemaphore, ushort wUnits, uint dwMilliseconds);

        /// <summary>
        /// suspends calling process until semaphore object is released  or timeout expires
        /// </summary>        
        /// <param name="hSemaphore">semaphore Handle</param>                
        /// <param name="wUnits">counter decrement</param>        
        /// <param name="dwMilliseconds">timeout value in milliseconds</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxWaitForRtSemaphore", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern ushort ntxWaitForRtSemaphore64(IntPtr hSemaphore, ushort wUnits, uint dwMilliseconds);

        /// <summary>
        /// Returns the version number of the INtime RT Runtime system thats                  
        /// installed on the PC
        /// </summary>        
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetINtimeVersionNumber", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint ntxGetINtimeVersionNumber32();

        /// <summary>
        /// Returns the version number of the INtime RT Runtime system thats                  
        /// installed on the PC
        /// </summary>        
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetINtimeVersionNumber", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint ntxGetINtimeVersionNumber64();

        /// <summary>
        /// Returns detailed version information about the version
        /// of the INtime RT Runtime system that's installed on the PC
        /// </summary>        
        /// <param name="productVersion">Contains the product version string for the INtime RT Runtime system installed on the PC.</param>
        /// <param name="versionSize">The number of characters supplied in the buffer in pwszProductVersion.</param>
        /// <param name="updateVersion">Contains an update version string for the INtime RT Runtime system installed on the PC.</param>
        /// <param name="updateSize">The number of characters supplied in the buffer in pwszUpdateVersion.</param>
        [DllImport(@"ntx.dll", EntryPoint = "ntxGetINtimeVersionW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint ntxGetINtimeVersion32(IntPtr productVersion, int versionSize, IntPtr updateVersion, int updateSize);

        /// <summary>
        /// Returns detailed version information about the version
        /// of the INtime RT Runtime system that's installed on the PC
        /// </summary>        
        /// <param name="productVersion">Contains the product version string for the INtime RT Runtime system installed on the PC.</param>
        /// <param name="versionSize">The number of characters supplied in the buffer in pwszProductVersion.</param>
        /// <param name="updateVersion">Contains an update version string for the INtime RT Runtime system installed on the PC.</param>
        /// <param name="updateSize">The number of characters supplied in the buffer in pwszUpdateVersion.</param>
        [DllImport(@"ntx64.dll", EntryPoint = "ntxGetINtimeVersionW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern uint ntxGetINtimeVersion64(IntPtr productVersion, int versionSize, IntPtr updateVersion, int updateSize);

        #endregion
        #region API
        /// <summary>
        /// spawns a new INtime process
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="ExecutableFile">executable filename</param>
        /// <param name="ProcessArguments">startup arguments</param>
        /// <param name="ProcessAttributes">process attributes as  NTXPROCATTRIBS </param>
        /// <param name="dwFlags">flags</param>        
        public static IntPtr CreateRtProcess(IntPtr hLoc, string ExecutableFile, string ProcessArguments, NTXPROCATTRIBS ProcessAttributes, UInt32 dwFlags)
        {
            if (Is64Bit)
            {
                return ntxCreateRtProcess64(hLoc, ExecutableFile, ProcessArguments, ref ProcessAttributes, dwFlags);
            }
            else
            {
                return ntxCreateRtProcess32(hLoc, ExecutableFile, ProcessArguments, ref ProcessAttributes, dwFlags);
            }
        }

        /// <summary>
        /// spawns a new INtime process
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="ExecutableFile">executable filename</param>
        /// <param name="ProcessArguments">startup arguments</param>
        /// <param name="dwFlags">flags</param>        
        public static IntPtr CreateRtProcess(IntPtr hLoc, string ExecutableFile, string ProcessArguments, UInt32 dwFlags)
        {
            if (Is64Bit)
            {
                return ntxCreateRtProcess64(hLoc, ExecutableFile, ProcessArguments, IntPtr.Zero, dwFlags);
            }
            else
            {
                return ntxCreateRtProcess32(hLoc, ExecutableFile, ProcessArguments, IntPtr.Zero, dwFlags);
            }
        }

        /// <summary>
        /// starts an INtime process
        /// </summary>
        /// <param name="hProc">process handle of new process</param>
        /// <param name="phMbox">handle of mailbox for new process</param>
        public static ushort StartRtProcess(IntPtr hProc, ref IntPtr phMbox)
        {
            if (Is64Bit)
            {
                return ntxStartRtProcess64(hProc, ref phMbox);
            }
            else
            {
                return ntxStartRtProcess32(hProc, ref phMbox);
            }
        }

        /// <summary>
        /// waits for RT process to end
        /// </summary>
        /// <param name="hProcess">handle to process</param>
        /// <param name="msWait">ms to wait</param>
        /// <param name="pdwExitCode">exit code</param>
        public static ushort WaitForRtProcess(IntPtr hProcess, int msWait, ref uint pdwExitCode)
        {
            if (Is64Bit)
            {
                return ntxWaitForRtProcess64(hProcess, msWait, ref pdwExitCode);
            }
            else
            {
                return ntxWaitForRtProcess32(hProcess, msWait, ref pdwExitCode);
            }
        }

        /// <summary>
        /// waits for RT process to end, extended version includes subprocess as return value instead of exit code
        /// </summary>
        /// <param name="hObject">process handle</param>
        /// <param name="dwMilliseconds">timeout value</param>
        /// <param name="phProc">pointer to the value to be set to the handle of the specified object</param>
        /// <param name="pdwExitCode">pointer to the value to be set to the exit code of the specified process</param>
        public static ushort WaitForRtProcessEx(IntPtr hObject, int dwMilliseconds, ref IntPtr phProc, ref uint pdwExitCode)
        {
            if (Is64Bit)
            {
                return ntxWaitForRtProcessEx64(hObject, dwMilliseconds, ref phProc, ref pdwExitCode);
            }
            else
            {
                return ntxWaitForRtProcessEx32(hObject, dwMilliseconds, ref phProc, ref pdwExitCode);
            }
        }

        /// <summary>
        /// terminates a RT process
        /// </summary>
        /// <param name="hRtProcess">handle to process</param>
        public static ushort TerminateRtProcess(IntPtr hRtProcess)
        {
            if (Is64Bit)
            {
                return ntxTerminateRtProcess64(hRtProcess);
            }
            else
            {
                return ntxTerminateRtProcess32(hRtProcess);
            }
        }

        /// <summary>
        /// deletes an RT process
        /// </summary>
        /// <param name="hProcess">handle to process</param>
        public static ushort DeleteRtProcess(IntPtr hProcess)
        {
            if (Is64Bit)
            {
                return ntxDeleteRtProcess64(hProcess);
            }
            else
            {
                return ntxDeleteRtProcess32(hProcess);
            }
        }

        /// <summary>
        /// retrieves Information about a node
        /// </summary>
        /// <param name="iLocation">Location handle</param>
        /// <param name="iNodeInfo">node info structure</param>
        public static ushort GetRtNodeInfo(IntPtr iLocation, ref NTXNODEINFO iNodeInfo)
        {
            if (iNodeInfo.netId == null)
                iNodeInfo.netId = new byte[16];
            if (Is64Bit)
            {
                return GetRtNodeInfo64(iLocation, ref iNodeInfo);
            }
            else
            {
                return GetRtNodeInfo32(iLocation, ref iNodeInfo);
            }
        }

        /// <summary>
        /// Retrieve the handle of the location on which a particular object was created
        /// </summary>
        /// <param name="hObject">Handle of the object to location</param>
        /// <returns>location holding the object</returns>
        public static IntPtr GetLocationOfRtObject(IntPtr hObject)
        {
            if (Is64Bit)
            {
                return GetLocationOfRtObject64(hObject);
            }
            else
            {
                return GetLocationOfRtObject32(hObject);
            }
        }

        /// <summary>
        /// starts a local INtime RT node
        /// </summary>
        /// <param name="hLocation">Handle of node</param>
        public static entxError StartLocalRtNode(IntPtr hLocation)
        {
            if (Is64Bit)
            {
                return StartLocalRtNode64(hLocation);
            }
            else
            {
                return StartLocalRtNode32(hLocation);
            }
        }

        /// <summary>
        /// stops a local INtime RT node
        /// </summary>
        /// <param name="hLocation">Handle of node</param>
        public static entxError StopLocalRtNode(IntPtr hLocation)
        {
            if (Is64Bit)
            {
                return StopLocalRtNode64(hLocation);
            }
            else
            {
                return StopLocalRtNode32(hLocation);
            }
        }

        /// <summary>
        /// get current status infoirmation for an INtime RT node
        /// </summary>
        /// <param name="hLocation">Handle of node</param>
        public static entxError GetRtStatus(IntPtr hLocation)
        {
            if (Is64Bit)
            {
                return (entxError)(GetRtStatus64(hLocation));
            }
            else
            {
                return (entxError)(GetRtStatus32(hLocation));
            }
        }

        /// <summary>
        /// waits for the IO service of a location
        /// </summary>
        /// <param name="hLoc">NTX location</param>
        /// <param name="dwFlags">flags indicating how the function will behave</param>
        /// <param name="dwMilliseconds">time to wait for service in milliseconds, can be NTX_INFINITE</param>
        public static entxError WaitForIoService(IntPtr hLoc, int dwFlags, int dwMilliseconds)
        {
            if (Is64Bit)
            {
                return WaitForIoService64(hLoc, dwFlags, dwMilliseconds);
            }
            else
            {
                return WaitForIoService32(hLoc, dwFlags, dwMilliseconds);
            }
        }

        /// <summary>
        /// returns the string that is the RT-level equivalent to the ntxError code
        /// </summary>
        /// <param name="Status">The NTX error code, typically retrieved from ntxGetLast RtError</param>
        /// <param name="oString">Returns the string that is the RT-level equivalent to the ntxError code, or null string otherwise</param>
        public static int LoadRtErrorString(ushort Status, ref string oString)
        {
            int ret = 0;
            IntPtr buffer = Marshal.AllocHGlobal(200 * sizeof(char));
            if (Is64Bit)
            {
                ret = LoadRtErrorString64(Status, buffer, 200);
            }
            else
            {
                ret = LoadRtErrorString32(Status, buffer, 200);
            }
            oString = Marshal.PtrToStringUni(buffer);
            Marshal.FreeHGlobal(buffer);
            return ret;
        }

        /// <summary>
        /// retrieves the location handle for an INtime location with a given name
        /// </summary>
        /// <param name="strName">Location name, the location name is "local" for the local location, otherwise the name is that configured in the NIF file for a remote location</param>
        public static IntPtr GetLocationByName(string strName)
        {
            if (Is64Bit)
            {
                return ntxGetLocationByName64(strName);
            }
            else
            {
                return ntxGetLocationByName32(strName);
            }
        }

        /// <summary>
        /// retrieves a process handle for the root (daddy) process of a location
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        public static IntPtr GetRootRtProcess(IntPtr hLoc)
        {
            if (Is64Bit)
            {
                return ntxGetRootRtProcess64(hLoc);
            }
            else
            {
                return ntxGetRootRtProcess32(hLoc);
            }
        }

        /// <summary>
        /// retrieves a handle for an NTX object with a given name
        /// </summary>
        /// <param name="hProc">Process handle</param>
        /// <param name="strName">object name</param>
        /// <param name="time">time to wait in milliseconds</param>
        public static IntPtr LookupNtxhandle(IntPtr hProc, String strName, int time)
        {
            if (Is64Bit)
            {
                return ntxLookupNtxhandle64(hProc, strName, time);
            }
            else
            {
                return ntxLookupNtxhandle32(hProc, strName, time);
            }
        }

        /// <summary>
        /// gets the type of an NTX object 
        /// </summary>
        /// <param name="hObj">NTX object handle</param>
        public static ushort GetType(IntPtr hObj)
        {
            if (Is64Bit)
            {
                return ntxGetType64(hObj);
            }
            else
            {
                return ntxGetType32(hObj);
            }
        }

        /// <summary>
        /// retrieves an ntxHandle for an queue o
        /// </summary>
        /// <param name="hLoc">NTX location handle</param>
        /// <param name="QueueName">The name of the queue. This name is the name that was specified when the queue was created</param>
        /// <param name="dwMilliseconds">Ms to wait</param>
        public static IntPtr LookupRtQueueHandle(IntPtr hLoc, string QueueName, uint dwMilliseconds)
        {
            if (Is64Bit)
            {
                return ntxLookupRtQueueHandle64(hLoc, QueueName, dwMilliseconds);
            }
            else
            {
                return ntxLookupRtQueueHandle32(hLoc, QueueName, dwMilliseconds);
            }
        }

        /// <summary>
        /// receives an RT long data message in a wait so the message length can be retrieved after the function returns successfully
        /// </summary>
        /// <param name="hQueue">NTX queue or location handle</param>
        /// <param name="msgDesc">Provides ntxRecvRtDataMessage with  the  information  needed  to  allocate memory for the message received</param>
        /// <param name="msgBufferSize">Total message buffer size, including data The message data plus the  message descriptor  structure must fit in this area</param>
        /// <param name="msWait">ms to wait, also  NTX_INFINITE  and  NTX_QMSG_NOT_GHOSTED</param>
        /// <param name="pMsgSize"> Message size (header + buffer) in bytes</param>
        public static bool ReceiveRtDataMessage(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, uint msgBufferSize, uint msWait, ref uint pMsgSize)
        {
            if (Is64Bit)
            {
                return ntxReceiveRtDataMessage64(hQueue, ref msgDesc, msgBufferSize, msWait, ref pMsgSize);
            }
            else
            {
                return ntxReceiveRtDataMessage32(hQueue, ref msgDesc, msgBufferSize, msWait, ref pMsgSize);
            }
        }

        /// <summary>
        /// Deletes an RT mailbox
        /// </summary>
        /// <param name="hMailbox">The handle of an RT mailbox</param>        
        public static ushort DeleteRtMailbox(IntPtr hMailbox)
        {
            if (Is64Bit)
            {
                return ntxDeleteRtMailbox64(hMailbox);
            }
            else
            {
                return ntxDeleteRtMailbox32(hMailbox);
            }
        }

        /// <summary>
        /// sends an RT short data message to a given queue
        /// </summary>
        /// <param name="hQueue">NTX queue or location handle</param>
        /// <param name="pMsg">pointer to message data</param>
        /// <param name="dwMsgLength">length of message</param>
        public static bool SendRtShortDataMessage(IntPtr hQueue, IntPtr pMsg, uint dwMsgLength)
        {
            if (Is64Bit)
            {
                return ntxSendRtShortDataMessage64(hQueue, pMsg, dwMsgLength);
            }
            else
            {
                return ntxSendRtShortDataMessage32(hQueue, pMsg, dwMsgLength);
            }
        }

        /// <summary>
        /// Sends an RT long data message
        /// </summary>
        /// <param name="hQueue">NTX queue or location handle</param>
        /// <param name="msg">pointer to message data</param>
        /// <param name="msgLength">length of message</param>
        /// <param name="msWait">Time to wait</param>
        public static bool SendRtLongDataMessage(IntPtr hQueue, IntPtr msg, uint msgLength, uint msWait)
        {
            if (Is64Bit)
            {
                return ntxSendRtLongDataMessage64(hQueue, msg, msgLength, msWait);
            }
            else
            {
                return ntxSendRtLongDataMessage32(hQueue, msg, msgLength, msWait);
            }
        }

        /// <summary>
        /// retrieves an RT last RT error
        /// </summary>
        public static entxError GetLastRtError()
        {
            if (Is64Bit)
            {
                return ntxGetLastRtError64();
            }
            else
            {
                return ntxGetLastRtError32();
            }
        }

        /// <summary>
        /// retrieves an RT long data message after a successful return from ntxReceiveRtDataMessage
        /// </summary>
        /// <param name="hQueue">NTX queue or location handle</param>
        /// <param name="msgDesc">Provides ntxRecvRtDataMessage with  the  information  needed  to  allocate memory for the message received</param>
        /// <param name="msgBuffer">Location to copy the message into. When function returns successfully, must contain the entire message</param>
        /// <param name="msgBufferLength">Length in bytes of the data buffer</param>
        /// <param name="msgSize"> Message size (header + buffer) in bytes</param>
        public static bool GetRtLongDataMessage(IntPtr hQueue, ref MSG_DESCRIPTOR msgDesc, IntPtr msgBuffer, uint msgBufferLength, ref uint msgSize)
        {
            if (Is64Bit)
            {
                return ntxGetRtLongDataMessage64(hQueue, ref msgDesc, msgBuffer, msgBufferLength, ref msgSize);
            }
            else
            {
                return ntxGetRtLongDataMessage32(hQueue, ref msgDesc, msgBuffer, msgBufferLength, ref msgSize);
            }
        }

        /// <summary>
        /// sends an RT data message
        /// </summary>
        /// <param name="hMailbox">The handle of the mailbox on which the message is to be sent.	</param>
        /// <param name="pMessage"> pointer to the message to be sent which should in be in the NTX_DATA  data format.</param>
        /// <param name="wActualLength">Actual length of the message size in bytes, that is sizeof(NTX_DATA)</param>
        public static ushort SendRtData(IntPtr hMailbox, IntPtr pMessage, ushort wActualLength)
        {
            if (Is64Bit)
            {
                return ntxSendRtData64(hMailbox, pMessage, wActualLength);
            }
            else
            {
                return ntxSendRtData32(hMailbox, pMessage, wActualLength);
            }
        }

        /// <summary>
        /// receives an RT data message in a wait
        /// </summary>
        /// <param name="hMailbox">The handle of the mailbox to receive the message from</param>
        /// <param name="pMessage">Buffer to receive the message in. This is in NTX_DATA data format</param>
        /// <param name="dwMilliseconds">Ms to wait </param>
        public static ushort ReceiveRtData(IntPtr hMailbox, IntPtr pMessage, int dwMilliseconds)
        {
            if (Is64Bit)
            {
                return ntxReceiveRtData64(hMailbox, pMessage, dwMilliseconds);
            }
            else
            {
                return ntxReceiveRtData32(hMailbox, pMessage, dwMilliseconds);
            }
        }

        /// <summary>
        /// maps an INtime RT shared memory segment into the current process.
        /// </summary>
        /// <param name="hSegment">A valid shared memory segment handle created from ntxCreateRtSharedMemory</param>
        /// <param name="dwFlags">flags</param>        
        public static IntPtr MapRtSharedMemoryEx(IntPtr hSegment, uint dwFlags)
        {
            if (Is64Bit)
            {
                return ntxMapRtSharedMemoryEx64(hSegment, dwFlags);
            }
            else
            {
                return ntxMapRtSharedMemoryEx32(hSegment, dwFlags);
            }
        }

        /// <summary>
        /// unmaps a mapped INtime RT shared memory segment.
        /// </summary>
        /// <param name="hSegment">A valid shared memory segment handle created from ntxCreateRtSharedMemory</param>                        
        public static ushort UnmapRtSharedMemory(IntPtr hSegment)
        {
            if (Is64Bit)
            {
                return ntxUnmapRtSharedMemory64(hSegment);
            }
            else
            {
                return ntxUnmapRtSharedMemory32(hSegment);
            }
        }

        /// <summary>
        /// creates an NTX RT semaphore object
        /// </summary>
        /// <param name="hLoc">Location handle</param>
        /// <param name="dwInitCount">The initial count value for the new semaphore object</param>
        /// <param name="dwMaxCount">The maximum count value for the new semaphore object</param>
        /// <param name="dwFlags">specifies how memory for the semaphore is allocated</param>        
        public static IntPtr CreateRtSemaphore(IntPtr hLoc, uint dwInitCount, uint dwMaxCount, uint dwFlags)
        {
            if (Is64Bit)
            {
                return ntxCreateRtSemaphore64(hLoc, dwInitCount, dwMaxCount, dwFlags);
            }
            else
            {
                return ntxCreateRtSemaphore32(hLoc, dwInitCount, dwMaxCount, dwFlags);
            }
        }

        /// <summary>
        /// This function releases a single calling process from the suspended state if possible. This will be the first process in FIFO order unless NTX_SEM_LIFO was set when the semaphore was created
        /// </summary>        
        /// <param name="hSemaphore">NTX semapore handle</param>                
        /// <param name="wUnits">NTX semapore count</param>                
        public static ushort ReleaseRtSemaphore(IntPtr hSemaphore, ushort wUnits)
        {
            if (Is64Bit)
            {
                return ntxReleaseRtSemaphore64(hSemaphore, wUnits);
            }
            else
            {
                return ntxReleaseRtSemaphore32(hSemaphore, wUnits);
            }
        }

        /// <summary>
        /// This function suspends the calling process until the state of the given semaphore object is released, or until the time-out interval elapses.
        /// </summary>        
        /// <param name="hSemaphore">NTX semapore handle</param>                
        /// <param name="wUnits">NTX semapore count</param>        
        /// <param name="dwMilliseconds">time to wait in ms, can also use NTX_INFINITE or NTX_SEM_NO_WAIT or NTX_SEM_BOOST_QUICK or NTX_SEM_FORCE_SCHEDULE</param>
        public static ushort WaitForRtSemaphore(IntPtr hSemaphore, ushort wUnits, ushort dwMilliseconds)
        {
            if (Is64Bit)
            {
                return ntxWaitForRtSemaphore64(hSemaphore, wUnits, dwMilliseconds);
            }
            else
            {
                return ntxWaitForRtSemaphore32(hSemaphore, wUnits, dwMilliseconds);
            }
        }

        /// <summary>
        /// Returns the version number of the INtime RT Runtime system thats                  
        /// installed on the PC
        /// </summary>        
        public static uint GetINtimeVersionNumber()
        {
            if (Is64Bit)
            {
                return ntxGetINtimeVersionNumber64();
            }
            else
            {
                return ntxGetINtimeVersionNumber32();
            }
        }

        /// <summary>
        /// Returns detailed version information about the version
        /// of the INtime RT Runtime system that's installed on the PC
        /// </summary>        
        /// <param name="productVersion">Contains the product version string for the INtime RT Runtime system installed on the PC.</param>
        /// <param name="updateVersion">Contains an update version string for the INtime RT Runtime system installed on the PC.</param>
        public static uint GetINtimeVersion(ref string productVersion, ref string updateVersion)
        {
            int sizeInChars = 32;
            IntPtr buffer = Marshal.AllocHGlobal(sizeInChars * sizeof(char));
            int updatesizeInChars = 32;
            IntPtr updatebuffer = Marshal.AllocHGlobal(updatesizeInChars * sizeof(char));
            uint ret = 0;
            if (Is64Bit)
            {
                ret = ntxGetINtimeVersion64(buffer, sizeInChars, updatebuffer, updatesizeInChars);
            }
            else
            {
                ret = ntxGetINtimeVersion32(buffer, sizeInChars, updatebuffer, updatesizeInChars);
            }
            if (ret == 0)
            {
                productVersion = Marshal.PtrToStringUni(buffer);
                updateVersion = Marshal.PtrToStringUni(updatebuffer);
            }
            Marshal.FreeHGlobal(buffer);
            Marshal.FreeHGlobal(updatebuffer);
            return ret;
        }

        /// <summary>
        /// Struct of Additional process specific attributes
        /// </summary>
        public struct NTXPROCATTRIBS
        {
            public UInt32 dwPoolMin;
            public UInt32 dwPoolMax;
            public UInt32 dwVsegSize;
            public UInt32 dwObjDirSize;
        }
        /// <summary>
        /// Struct of Additional process specific attributes
        /// </summary>
        public struct NTXPROCATTRIBSEX
        {
            public UInt32 dwPoolMin;
            public UInt32 dwPoolMax;
            public UInt32 dwVsegSize;
            public UInt32 dwObjDirSize;
            public UInt32 dwWaitForInit;
        }
        #endregion
    }
}
