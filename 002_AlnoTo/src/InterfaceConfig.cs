/*
 * Collects, as constants and nested value types, everything the operator screen and the real-time
 * side must agree on before they can talk. It holds object names for each channel (query, status,
 * graph, service, ECAT, collision and callback), usually one set for INtime, one for Windows and
 * one for UNIX, along with buffer sizes, timeouts and local method codes. The structs describe a
 * message as a method head (sBuffData), then a sParData head and a value for each parameter, with
 * the return value last. Nothing here holds state or runs code, so both sides stay in step only as
 * long as these values and field orders match.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlnoTo
{
    /// <summary>
    /// Has only const members and nested types, so no instance is ever needed, and every value is
    /// fixed when the program is compiled.
    /// </summary>
    class InterfaceConfig
    {
        //
        // Calling convention
        //
        // --> for VELRETOR
        public const CallingConvention ActCallConv = System.Runtime.InteropServices.CallingConvention.Cdecl;

        //
        // Communication range
        //
        public const int NUMBOF_CALLBACKS = 128;                        // Number of C# class instantiations to be supported
        public const int CALLBACK_BUFLEN  = 1500;                       // Size of packet received from program deployed by user.
        /// <summary>
        /// 65507 is 65535 minus an 8-byte UDP header and a 20-byte IPv4 header.
        /// </summary>
        public const int DEFAULT_BUFLEN = 65507;                        // UDP datagram max size.(Byte)
        public const int DEFAULT_HEADSIZE = 8;
        /// <summary>
        /// 32768 is 2^15.
        /// </summary>
        public const int STATUS_MEMLEN    = 32768;                      // For Status.
        public const int CALLBACK_TIMEOUT = 2000;                       // Timeout for waiting to process callback on RT.
        public const int STATUS_REFRESH_INTERVAL = 50;
        //
        // Information of RT side
        //
        //HMI<--RT
        public const string QuerySendNameINtime = "QueHMI";             // Query name(HMI) for INtime;
        /// <summary>
        /// Each INtime channel uses four names: a send name, a receive name, a memory name and a
        /// mutex name. Named objects are found by their exact string, so the RT side must use these
        /// same spellings.
        /// </summary>
        public const string QueryRecvNameINtime = "QueRT";              // Query name(RT ) for INtime;
        public const string QueryMemNameINtime  = "QueData";            // Query memory name for INtime;
        public const string QueryMutexNameINtime = "QueSmphr";          // Query Mutex name for INtime;
        //HMI<--RT
        public const string StatusSendNameINtime = "StatusHMI";         // Status name(HMI) for INtime;
        public const string StatusRecvNameINtime = "StatusRT";          // Status name(RT ) for INtime;
        public const string StatusMemNameINtime = "StatusDat";          // Status memory name for INtime;
        public const string StatusMutexNameINtime = "StatusSmphr";      // Status Mutex name for INtime;
        //HMI<--RT
        public const string GraphSendNameINtime = "GraphHMI";           // Graph name(HMI) for INtime;
        public const string GraphRecvNameINtime = "GraphRT";            // Graph name(RT ) for INtime;
        public const string GraphMemNameINtime = "GraphDat";            // Graph memory name for INtime;
        public const string GraphMutexNameINtime = "GraphSmphr";        // Graph Mutex name for INtime;
        //HMI<==>RT
        public const string ServiceSendNameINtime = "SrvcHMI";          // Service name(HMI) for INtime;
        public const string ServiceRecvNameINtime = "SrvcRT";           // Service name(RT ) for INtime;
        public const string ServiceMemNameINtime = "SrvcDat";           // Service memory name for INtime;
        public const string ServiceMutexNameINtime = "SrvcSmphr";       // Service Mutex name for INtime;
        //HMI<--RT
        public const string ECATSendNameINtime = "ECUIHMI";             // ECAT Interface name(HMI) for INtime;
        public const string ECATRecvNameINtime = "ECUIRT";              // ECAT Interface name(RT ) for INtime;
        public const string ECATMemNameINtime  = "ECUIDat";             // ECAT Interface memory name for INtime;
        public const string ECATMutexNameINtime = "ECUISmphr";          // ECAT Interface Mutex name for INtime;
        //HMI<--RT
        public const string CollisionSendNameINtime = "CollHMI";        // Collision Interface name(HMI) for INtime;
        public const string CollisionRecvNameINtime = "CollRT";         // Collision Interface name(RT ) for INtime;
        public const string CollisionMemNameINtime = "CollDat";         // Collision Interface memory name for INtime;
        public const string CollisionMutexNameINtime = "CollSmphr";     // Collision Interface Mutex name for INtime;

        //
        // Information of HMI side
        //
        // HMI<==>RT
        public const string QuerySEvName = "Local\\VELRETOR_Qurey_SEvent";   // Query name for Win;
        /// <summary>
        /// The "Local\" prefix puts the object in the session-local namespace, so only processes in
        /// the same logon session can open it. The doubled backslash is C# escaping for one
        /// backslash. Names are compared character by character, so a change here must be mirrored
        /// on the other side.
        /// </summary>
        public const string QueryREvName = "Local\\VELRETOR_Query_REvent";   // Query name for Win;
        public const string QueryMutexName = "Local\\VELRETOR_Query_Mutex";  // Query Mutex name for Win;
        public const string QueryMemName = "Local\\VELRETOR_Query_Mem";      // Query memory name for Win;

        // HMI<--RT
        public const string StatusSEvName = "Local\\VELRETOR_Status_SEvent"; // Status name for Win;
        public const string StatusREvName = "Local\\VELRETOR_Status_REvent"; // Status name for Win;
        public const string StatusMutexName = "Local\\VELRETOR_Status_Mutex"; // Status Mutex name for Win;
        public const string StatusMemName = "Local\\VELRETOR_Status_Mem";    // Status memory name for Win;

        /// <summary>
        /// The Graph, Service, ECAT and Collision groups follow the same four-name pattern as Query
        /// and Status, with only the order of declarations differing.
        /// </summary>
        public const string GraphMemName = "Local\\VELRETOR_Graph_Mem";      // Graph memory name for Win;
        public const string GraphSEvName = "Local\\VELRETOR_Graph_SEvent";   // Graph name for Win;
        public const string GraphREvName = "Local\\VELRETOR_Graph_REvent";   // Graph name for Win;
        public const string GraphMutexName = "Local\\VELRETOR_Graph_Mutex";  // Graph Mutex name for Win;

        // HMI<==>RT
        public const string ServiceMemName = "Local\\VELRETOR_Service_Mem";  // Service memory name for Win;
        public const string ServiceSEvName = "Local\\VELRETOR_Service_SEvent"; // Service name for Win;
        public const string ServiceREvName = "Local\\VELRETOR_Service_REvent"; // Service name for Win;
        public const string ServiceMutexName = "Local\\VELRETOR_Service_Mutex"; // Service Mutex name for Win;

        // HMI<--RT
        public const string ECATMemName = "Local\\VELRETOR_ECUI_Mem";        // ECAT Interface memory name for Win;
        public const string ECATSEvName = "Local\\VELRETOR_ECUI_SEvent";     // ECAT Interface name for Win;
        public const string ECATREvName = "Local\\VELRETOR_ECUI_REvent";     // ECAT Interface name for Win;
        public const string ECATMutexName = "Local\\VELRETOR_ECUI_Mutex";    // ECAT Interface Mutex name for Win;

        // HMI<--RT
        public const string CollMemName = "Local\\VELRETOR_Coll_Mem";        // Collision Interface memory name for Win;
        public const string CollSEvName = "Local\\VELRETOR_Coll_SEvent";     // Collision Interface name for Win;
        public const string CollREvName = "Local\\VELRETOR_Coll_REvent";     // Collision Interface name for Win;
        public const string CollMutexName = "Local\\VELRETOR_Coll_Mutex";    // Collision Interface Mutex name for Win;

        // <==
        public const string CallbackSEvName = "Local\\VELRETOR_CallbackS_";  // Callback Event name for Win;
        /// <summary>
        /// Unlike the other Windows names, these two event names end in an underscore.
        /// </summary>
        public const string CallbackREvName = "Local\\VELRETOR_CallbackR_";  // Callback Event name for Win;
        public const string CallbackMemName = "Local\\VELRETOR_Callback_Mem"; // Callback memory name for Win;

        //
        // Information of VELRETOR Process side (UNIX)
        //
        // HMI<==>RT
        public const string QuerySEvNameUnix = "/tmp/VELRETOR_Query_SEvent"; // Query name for UNIX;
        /// <summary>
        /// Event names here are full paths under /tmp. Memory and mutex names instead begin with a
        /// single slash and have no directory, which is the POSIX form for named shared memory and
        /// semaphores.
        /// </summary>
        public const string QueryREvNameUnix = "/tmp/VELRETOR_Query_REvent"; // Query name for UNIX;
        public const string QueryMemNameUnix = "/VELRETOR_Query_Mem";        // Query memory name for UNIX;
        public const string QueryMutexNameUnix = "/VELRETOR_Query_Mutex";    // Query Mutex name for UNIX;

        // HMI<--RT
        public const string StatusSEvNameUnix = "/tmp/VELRETOR_Status_SEvent"; // Status name for UNIX;
        public const string StatusREvNameUnix = "/tmp/VELRETOR_Status_REvent"; // Status name for UNIX;
        public const string StatusMemNameUnix = "/VELRETOR_Status_Mem";      // Status memory name for UNIX;
        public const string StatusMutexNameUnix = "/VELRETOR_Status_Mutex";  // Status Mutex name for UNIX;

        // HMI<--RT
        public const string GraphSEvNameUnix = "/tmp/VELRETOR_Graph_SEvent"; // Graph name for UNIX;
        public const string GraphREvNameUnix = "/tmp/VELRETOR_Graph_REvent"; // Graph name for UNIX;
        public const string GraphMemNameUnix = "/VELRETOR_Graph_Mem";        // Graph memory name for UNIX;
        public const string GraphMutexNameUnix = "/VELRETOR_Graph_Mutex";    // Graph Mutex name for UNIX;

        // HMI<==>RT
        public const string ServiceSEvNameUnix = "/tmp/VELRETOR_Service_SEvent"; // Service name for UNIX;
        public const string ServiceREvNameUnix = "/tmp/VELRETOR_Service_REvent"; // Service name for UNIX;
        public const string ServiceMemNameUnix = "/VELRETOR_Service_Mem";    // Service memory name for UNIX;
        public const string ServiceMutexNameUnix = "/VELRETOR_Service_Mutex"; // Mutex name for UNIX;

        // VELRETOR Process <==>RT
        public const string CallbackMemNameUnix = "/VELRETOR_Callback_Mem";  // Callback memory name for UNIX;


        //
        // Local Methods
        //
        public const int M_GetRemoteIPAddr = 4;
        /// <summary>
        /// These codes are plain ints. They are neither contiguous nor declared in order (49 comes
        /// after 51), so each new code needs a value that no other code in this list uses.
        /// </summary>
        public const int M_GetPathRootOnCE = 5;
        public const int M_GetRemotePathCE = 6;
        public const int M_GetRemoteServerName = 7;
        public const int M_GetPathProgOnCE = 50;
        public const int M_GetRemoteProgPathCE = 51;
        public const int M_NCTrtCloseProcess = 49;

        //
        // AlnoTo.dll Code
        //
        public struct sParData
        {
            /// <summary>
            /// Sizeof returns a fixed 5, the unpadded sum of the 4-byte Length and the 1-byte Dir.
            /// With default sequential layout the marshaller pads the struct to 8. If either
            /// field's type changes, this constant has to be updated by hand.
            /// </summary>
            public int Length;
            public eDataDir Dir;
            public int Sizeof { get { return 5; } }
        }

        /// <summary>
        /// The enum is byte-backed, and values after d_ret are assigned implicitly: d_in=1,
        /// d_out=2, d_void=3, d_inout=4. Inserting a member shifts every value after it.
        /// </summary>
        public enum eDataDir : byte
        {
            d_ret = 0,
            d_in,
            d_out,
            d_void,
            d_inout,
        };

        public struct sBuffData
        {
            /// <summary>
            /// Unpadded, this head is 4 + 1 = 5 bytes. Like sParData, it is padded to 8 bytes when
            /// marshalled with default layout.
            /// </summary>
            public uint MethodID;
            public byte NumOfParams;
        }

        public struct sIDHead
        {
            /// <summary>
            /// The fields fall at offsets 0, 2, 4, 8, 10, 11 and 12, giving 2+2+4+2+1+1+4 = 16
            /// bytes with no padding. Reordering the fields would insert padding and move every
            /// offset after the change.
            /// </summary>
            public UInt16 MethodLen;
            public UInt16 MethodOutLen;
            public int ResponseTimeout;
            public UInt16 ReqID0;
            public byte ReqID1;
            /// <summary>
            /// Since HMI_ID is sbyte, it ranges from -128 to 127.
            /// </summary>
            public sbyte HMI_ID;
            public int HMISubID;
        }

        public struct sInternalHead
        {
            /// <summary>
            /// The fields total 4+2+2 = 8 bytes with no padding, the same figure as
            /// DEFAULT_HEADSIZE.
            /// </summary>
            public int Connected;
            public UInt16 DataLen;
            public UInt16 ErrorCode;
        }

        //--------------------------------
        // sub function
        //--------------------------------
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sLocalGetIPv4Addr
        {
            /// <summary>
            /// The layout is the method head, then the output string stored inline, then the return
            /// head and its value. Sequential layout keeps this declared order in memory.
            /// </summary>
            public sBuffData MethodID;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string oData;

            public sParData Return_Head;
            /// <summary>
            /// By default a bool field marshals as a 4-byte Win32 BOOL, not 1 byte, and any nonzero
            /// value reads as true.
            /// </summary>
            public bool Return_Data;
        };

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct sLocalGetPath
        {
            public sBuffData MethodID;

            /// <summary>
            /// The same inline rule applies here, so 256 characters (512 bytes) hold a path of at
            /// most 255 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string oData;

            public sParData Return_Head;
            public bool Return_Data;
        };

        public struct sProcessRegLocal
        {
            /// <summary>
            /// There are no string fields, so no CharSet is needed, and structs default to
            /// sequential layout. Each value is preceded by its own sParData head: first the int
            /// process id, then a 1-byte return value.
            /// </summary>
            public sBuffData MethodID;
            public sParData  ProcId_Head;
            public int ProcId_Data;
            public sParData Return_Head;
            public byte Return_Data;
        }
    }

}
