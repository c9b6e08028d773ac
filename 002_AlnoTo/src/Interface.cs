/*
 * The panel side of the link to the real-time kernel. Every Direct call ends here: Interface keeps one
 * TransferHandlerBase per channel (Query, Status, Graph, Service, Collision) and hands each request to the
 * handler of its channel. On UNIX the handlers are TransferHandlerLinux objects opened with the UNIX
 * names of InterfaceConfig; the kernel answers through the shared memory of each channel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using AlnoTo;
using INtime;

namespace VELRETORInternal
{
    /// <summary>
    /// Load states of the connection to the kernel, in the order Init passes them.
    /// </summary>
    public class CommInterface
    {
        /// <summary>
        /// NoLoad is also the state after Close. On UNIX, Init passes OpenChannels and RegisterApp
        /// and ends at Loaded or NotConnected; elsewhere it stops at LookupINtimeLocation.
        /// </summary>
        public enum eLoadSt
        {
            NoLoad,
            LookupINtimeLocation,
            StartINtimeNode,
            LoadRtProcess,
            OpenChannels,
            RegisterApp,
            NotConnected,
            Loaded
        }
    }

    /// <summary>
    /// Static entry point of all transfers to the kernel.
    /// </summary>
    public static class Interface
    {
        public enum eVELRETORRtType
        {
            INtimeLocal,
            INtimeRemote,
            LinuxRemote,
            VELRETOR202
        }

        public enum eDirType
        {
            ServerName,
            LocalDrive,
            LocalProgDriver
        }

        /// <summary>
        /// Wait timeout of every call through Transfer and of the registration in Init; the
        /// response timeout passed with it is -1.
        /// </summary>
        const int WaitTimeout = 10000;

        static readonly object InitLock = new object();
        /// <summary>
        /// QueryHandler is the last channel Init assigns and the field that Init and Connected
        /// test, so a non-null QueryHandler stands for a completed Init.
        /// </summary>
        static TransferHandlerBase QueryHandler;
        static TransferHandlerBase StatusHandler;
        static TransferHandlerBase GraphHandler;
        static TransferHandlerBase ServiceHandler;
        static TransferHandlerBase CollisionHandler;

        // threads whose TransferData calls go through the status / collision channel
        static readonly List<int> StatusThreads = new List<int>();
        /// <summary>
        /// Filled by TransferCollisionData; a thread listed here has all its TransferData calls
        /// routed to the collision channel.
        /// </summary>
        static readonly List<int> CollisionThreads = new List<int>();

        /// <summary>
        /// Delegates listed per kernel method id. One id may hold several delegates, and the same
        /// delegate may be added more than once.
        /// </summary>
        static readonly Dictionary<int, List<Delegate>> Callbacks = new Dictionary<int, List<Delegate>>();

        static CommInterface.eLoadSt fLoadState = CommInterface.eLoadSt.NoLoad;
        static ntxAPI.entxError fNtxError = ntxAPI.entxError.ERROR;
        static bool fRegisteringApp;

        /// <summary>
        /// Kind of kernel this panel talks to: a kernel process on a UNIX host, else the local INtime node.
        /// </summary>
        public static eVELRETORRtType CommInterfaceType
        {
            // Decided from the operating system alone: UNIX gives LinuxRemote and anything else
            // gives INtimeLocal, so INtimeRemote and VELRETOR202 are never returned here.
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    return eVELRETORRtType.LinuxRemote;
                return eVELRETORRtType.INtimeLocal;
            }
        }

        public static CommInterface.eLoadSt LoadState { get { return fLoadState; } }

        internal static ntxAPI.entxError ntxError { get { return fNtxError; } }

        public static bool RegisteringApp { get { return fRegisteringApp; } }

        public static bool Connected
        {
            get
            {
                // Read once into a local so that a Close setting the field to null between the
                // test and the call cannot throw.
                TransferHandlerBase h = QueryHandler;
                return h != null && h.Connected;
            }
        }

        public static double TimMinVal
        {
            // Smallest TimMin among the channels whose TimMax is above 0, or 0 if there are none.
            // For example, channels with (TimMin, TimMax) = (2, 5), (1, 0), (3, 4) give 2, because
            // the second one is skipped.
            get { double m = 0; foreach (TransferHandlerBase h in Handlers()) if (h.TimMax > 0 && (m == 0 || h.TimMin < m)) m = h.TimMin; return m; }
            set { foreach (TransferHandlerBase h in Handlers()) h.TimMin = value; }
        }

        public static double TimMaxVal
        {
            // Largest TimMax over the open channels, or 0 when none is open; the setter writes one
            // value into every open channel.
            get { double m = 0; foreach (TransferHandlerBase h in Handlers()) m = Math.Max(m, h.TimMax); return m; }
            set { foreach (TransferHandlerBase h in Handlers()) h.TimMax = value; }
        }

        public static bool MeasureEnable
        {
            // The getter reads the query channel alone, although the setter switches measuring on
            // or off in every open channel.
            get { return QueryHandler != null && QueryHandler.MeasureEnabled; }
            set { foreach (TransferHandlerBase h in Handlers()) h.MeasureEnabled = value; }
        }

        static IEnumerable<TransferHandlerBase> Handlers()
        {
            // Takes the five fields as they are at the moment of the call, in this order, and
            // skips those that are null, so loops over it do nothing harmful before Init or after
            // Close.
            foreach (TransferHandlerBase h in new TransferHandlerBase[] { QueryHandler, StatusHandler, GraphHandler, ServiceHandler, CollisionHandler })
                if (h != null)
                    yield return h;
        }

        public static bool Init()
        {
            return Init(false);
        }

        /// <summary>
        /// Opens the channels to the kernel and registers this process there.
        /// iStartRt asks to start the real-time process too (INtime only).
        /// </summary>
        public static bool Init(bool iStartRt)
        {
            lock (InitLock)
            {
                // A completed Init leaves QueryHandler set, so later calls return true at once
                // without opening anything.
                if (QueryHandler != null)
                    return true;

                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    // no INtime node is reachable from here
                    fLoadState = CommInterface.eLoadSt.LookupINtimeLocation;
                    return false;
                }

                fLoadState = CommInterface.eLoadSt.OpenChannels;
                // The process id is given to every handler and is the payload of the registration
                // below.
                int pid = Process.GetCurrentProcess().Id;
                TransferHandlerBase query = new TransferHandlerLinux(pid, InterfaceConfig.QuerySEvNameUnix, InterfaceConfig.QueryREvNameUnix, InterfaceConfig.QueryMutexNameUnix, InterfaceConfig.QueryMemNameUnix);
                TransferHandlerBase status = new TransferHandlerLinux(pid, InterfaceConfig.StatusSEvNameUnix, InterfaceConfig.StatusREvNameUnix, InterfaceConfig.StatusMutexNameUnix, InterfaceConfig.StatusMemNameUnix);
                TransferHandlerBase graph = new TransferHandlerLinux(pid, InterfaceConfig.GraphSEvNameUnix, InterfaceConfig.GraphREvNameUnix, InterfaceConfig.GraphMutexNameUnix, InterfaceConfig.GraphMemNameUnix);
                TransferHandlerBase service = new TransferHandlerLinux(pid, InterfaceConfig.ServiceSEvNameUnix, InterfaceConfig.ServiceREvNameUnix, InterfaceConfig.ServiceMutexNameUnix, InterfaceConfig.ServiceMemNameUnix);

                // The || chain stops at the first Init that fails, but all four handlers are
                // disposed whether or not their Init ran.
                if (!query.Init(IntPtr.Zero) || !status.Init(IntPtr.Zero) || !graph.Init(IntPtr.Zero) || !service.Init(IntPtr.Zero))
                {
                    query.Dispose(); status.Dispose(); graph.Dispose(); service.Dispose();
                    fLoadState = CommInterface.eLoadSt.NotConnected;
                    return false;
                }

                // register this process at the kernel
                fLoadState = CommInterface.eLoadSt.RegisterApp;
                // RegisteringApp reads true only for the duration of the registration transfer
                // below.
                fRegisteringApp = true;
                InterfaceConfig.sProcessRegLocal reg = new InterfaceConfig.sProcessRegLocal();
                // Two parameters: the 4-byte process id going in and the 1-byte return coming
                // back.
                reg.MethodID.MethodID = CallbackInternal.ML_ProcessReg;
                reg.MethodID.NumOfParams = 2;
                reg.ProcId_Head.Dir = InterfaceConfig.eDataDir.d_in;
                reg.ProcId_Head.Length = 4;
                reg.ProcId_Data = pid;
                reg.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                reg.Return_Head.Length = 1;
                // Sent directly on the new handler with the connection check off, because
                // QueryHandler is still null and Connected would read false. Only the success of
                // the transfer is tested.
                bool registered = query.TransferData(reg, ref reg, false, WaitTimeout, -1);
                fRegisteringApp = false;
                if (!registered)
                {
                    query.Dispose(); status.Dispose(); graph.Dispose(); service.Dispose();
                    fLoadState = CommInterface.eLoadSt.NotConnected;
                    return false;
                }

                // Assigned in this order with QueryHandler last, so the other channels are already
                // set by the time QueryHandler marks the connection as up.
                StatusHandler = status;
                GraphHandler = graph;
                ServiceHandler = service;
                QueryHandler = query;
                fLoadState = CommInterface.eLoadSt.Loaded;
                return true;
            }
        }

        /// <summary>
        /// Closes every channel.
        /// </summary>
        public static void Close()
        {
            lock (InitLock)
            {
                foreach (TransferHandlerBase h in Handlers())
                    h.Dispose();
                // With QueryHandler null again, a later Init opens new channels and registers
                // again.
                QueryHandler = StatusHandler = GraphHandler = ServiceHandler = CollisionHandler = null;
                fLoadState = CommInterface.eLoadSt.NoLoad;
            }
        }

        //--------------------------------------------------------------------
        // channel selection
        static TransferHandlerBase QueryChannel()
        {
            // The collision list is checked first, so a thread in both lists uses the collision
            // channel, and a thread in neither list uses the query channel. The result may be
            // null, which Transfer turns into false.
            int id = Thread.CurrentThread.ManagedThreadId;
            lock (CollisionThreads)
                if (CollisionThreads.Contains(id))
                    return CollisionHandler;
            lock (StatusThreads)
                if (StatusThreads.Contains(id))
                    return StatusHandler;
            return QueryHandler;
        }

        public static void AddTransThrdStatus(int iThreadId)
        {
            // A thread is never added twice, so one Remove is enough to take it off the list.
            lock (StatusThreads)
                if (!StatusThreads.Contains(iThreadId))
                    StatusThreads.Add(iThreadId);
        }

        public static void RemoveTransThrdStatus(int iThreadId)
        {
            lock (StatusThreads)
                StatusThreads.Remove(iThreadId);
        }

        public static void RemoveTransThrdCollision(int iThreadId)
        {
            lock (CollisionThreads)
                CollisionThreads.Remove(iThreadId);
        }

        /// <summary>
        /// Each channel call made here uses the connection check, WaitTimeout and a response
        /// timeout of -1. A missing channel gives false without any transfer.
        /// </summary>
        static bool Transfer<Ti, To>(TransferHandlerBase iHandler, Ti iData, ref To oData)
        {
            if (iHandler == null)
                return false;
            return iHandler.TransferData(iData, ref oData, true, WaitTimeout, -1);
        }

        //--------------------------------------------------------------------
        // Query channel
        public static bool TransferData<T>(ref T ioData)
        {
            // One variable is both the request sent and the place the answer is written to.
            return Transfer(QueryChannel(), ioData, ref ioData);
        }

        public static bool TransferData<Ti, To>(Ti iData, ref To oData)
        {
            return Transfer(QueryChannel(), iData, ref oData);
        }

        /// <summary>
        /// Same routing as the overloads above, but with the caller's check flag and timeouts
        /// instead of the fixed ones.
        /// </summary>
        public static bool TransferData<Ti, To>(Ti iData, ref To oData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout)
        {
            TransferHandlerBase h = QueryChannel();
            if (h == null)
                return false;
            return h.TransferData(iData, ref oData, iCheckConnection, iWaitTimeout, iResponseTimeout);
        }

        //--------------------------------------------------------------------
        // Status channel
        public static bool TransferStatusData<T>(ref T ioData)
        {
            return Transfer(StatusHandler, ioData, ref ioData);
        }

        public static bool TransferStatusData<T>(ref T[] ioMultiData)
        {
            // Array form, passed to the handler's array overload, which takes no timeouts.
            TransferHandlerBase h = StatusHandler;
            if (h == null)
                return false;
            return h.TransferData(ref ioMultiData);
        }

        public static bool TransferStatusData<Ti, To>(Ti iData, ref To oData)
        {
            return Transfer(StatusHandler, iData, ref oData);
        }

        //--------------------------------------------------------------------
        // Service, graph and collision channels
        public static bool TransferServiceData<T>(ref T ioData)
        {
            return Transfer(ServiceHandler, ioData, ref ioData);
        }

        public static bool TransferServiceData<Ti, To>(Ti iData, ref To oData)
        {
            return Transfer(ServiceHandler, iData, ref oData);
        }

        public static bool TransferGraphData<T>(ref T ioData)
        {
            return Transfer(GraphHandler, ioData, ref ioData);
        }

        /// <summary>
        /// Collision requests; the calling thread keeps the collision channel until RemoveTransThrdCollision.
        /// There is no collision channel on UNIX.
        /// </summary>
        public static bool TransferCollisionData<T>(ref T ioData)
        {
            // The thread is added before the transfer and stays listed afterwards. Its later
            // TransferData calls therefore also go to the collision channel until
            // RemoveTransThrdCollision.
            int id = Thread.CurrentThread.ManagedThreadId;
            lock (CollisionThreads)
                if (!CollisionThreads.Contains(id))
                    CollisionThreads.Add(id);
            return Transfer(CollisionHandler, ioData, ref ioData);
        }

        //--------------------------------------------------------------------
        // local methods: paths of the remote HMI server
        static bool GetLocalPath(int iMethod, ref string oPath)
        {
            // Two parameters: the path coming back in oData and a bool return. oPath is written
            // only when the transfer succeeds and the kernel returns true; otherwise it keeps the
            // caller's value.
            InterfaceConfig.sLocalGetPath b = new InterfaceConfig.sLocalGetPath();
            b.MethodID.MethodID = (uint)iMethod;
            b.MethodID.NumOfParams = 2;
            b.oData = "";
            b.Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
            b.Return_Head.Length = 1;
            if (!TransferData(ref b) || !b.Return_Data)
                return false;
            oPath = b.oData;
            return true;
        }

        public static bool GetPathCE(ref string oPath, eDirType iDirType)
        {
            // Any other eDirType value returns false and leaves oPath unchanged.
            switch (iDirType)
            {
                case eDirType.ServerName: return GetLocalPath(InterfaceConfig.M_GetRemoteServerName, ref oPath);
                case eDirType.LocalDrive: return GetLocalPath(InterfaceConfig.M_GetRemotePathCE, ref oPath);
                case eDirType.LocalProgDriver: return GetLocalPath(InterfaceConfig.M_GetRemoteProgPathCE, ref oPath);
            }
            return false;
        }

        public static bool GetRemotePathCE(ref string oPath) { return GetLocalPath(InterfaceConfig.M_GetRemotePathCE, ref oPath); }

        public static bool GetRemoteProgPathCE(ref string oPath) { return GetLocalPath(InterfaceConfig.M_GetRemoteProgPathCE, ref oPath); }

        public static bool GetPathRootOnCE(ref string oPath) { return GetLocalPath(InterfaceConfig.M_GetPathRootOnCE, ref oPath); }

        public static bool GetPathProgOnCE(ref string oPath) { return GetLocalPath(InterfaceConfig.M_GetPathProgOnCE, ref oPath); }

        public static bool GetRemoteServerName(ref string oName) { return GetLocalPath(InterfaceConfig.M_GetRemoteServerName, ref oName); }

        //--------------------------------------------------------------------
        // callbacks from the kernel, handed on by CallbackInternal.SelectAndCall
        public static void RegisterCallback(int iMethodID, Delegate iFunction)
        {
            // Locked on the dictionary itself. The first registration for an id creates that id's
            // list.
            lock (Callbacks)
            {
                List<Delegate> list;
                if (!Callbacks.TryGetValue(iMethodID, out list))
                    Callbacks[iMethodID] = list = new List<Delegate>();
                list.Add(iFunction);
            }
        }

        public static void UnregisterCallback(int iMethodID, Delegate iFunction)
        {
            lock (Callbacks)
            {
                List<Delegate> list;
                // Removes one occurrence of the delegate. An id whose list becomes empty stays in
                // the dictionary, and an unknown id is ignored.
                if (Callbacks.TryGetValue(iMethodID, out list))
                    list.Remove(iFunction);
            }
        }

        //--------------------------------------------------------------------
        // INtime node (local INtime only)
        public static bool StopINtimeNode()
        {
            return false;
        }

        public static bool CheckINtimeNodeStopped()
        {
            return true;
        }

        /// <summary>
        /// 1: the RT process has exited, 0: still running, -1: no RT process.
        /// </summary>
        public static sbyte CheckINtimeRTProcessExited(int iWaitMs)
        {
            return -1;
        }
    }
}
