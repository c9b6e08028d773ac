using System;
using VELRETORInternal;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Channel;
using AlnoTo.Direct.Measure;

namespace AlnoTo.Measure
{
    internal static class AxesInternal
    {
        #region Membervariablen    

        /// <summary>
        /// handel of the rt process
        /// </summary>
        private static IntPtr hRtProcess = IntPtr.Zero;

        /// <summary>
        /// pointer to the memory
        /// </summary>
        private static IntPtr ptrAxInfo = IntPtr.Zero;

        /// <summary>
        /// handle for the memory
        /// </summary>
        private static IntPtr ptrAxData = IntPtr.Zero;

        /// <summary>
        /// handle for the memory
        /// </summary>
        private static IntPtr ptrChAllPos = IntPtr.Zero;

        /// <summary>
        /// handle for the memory
        /// </summary>
        private static IntPtr ntxHMIAxMem = IntPtr.Zero;

        /// <summary>
        /// pointer to the memory
        /// </summary>
        private static IntPtr pHMIAxMem = IntPtr.Zero;

        /// <summary>
        /// grösse des geteilen speichers
        /// </summary>
        private static readonly int SizeOfAxAllInfo = Marshal.SizeOf(typeof(tAxAllInfo));

        #endregion

        #region public methods

        /// <summary>
        /// get a pointer to the memory for one physical axis
        /// </summary>
        public static unsafe Direct.Measure.Axes.tAxInfo* GetPtrAxInfo(int iPhysAxis)
        {
            return (Direct.Measure.Axes.tAxInfo*)(void*)(ptrAxInfo + (SizeOfAxAllInfo * iPhysAxis));
        }

        /// <summary>
        /// get a pointer to the memory for one physical axis
        /// </summary>
        public static unsafe Direct.Measure.Axes.tAxData* GetPtrAxData(int iPhysAxis)
        {
            return (Direct.Measure.Axes.tAxData*)(void*)(ptrAxData + (SizeOfAxAllInfo * iPhysAxis));
        }

        /// <summary>
        /// get a pointer to the memory for one physical axis
        /// </summary>
        public static unsafe Positions.sAxisData* GetPtrChAllPos(int iPhysAxis)
        {
            return (Positions.sAxisData*)(void*)(ptrChAllPos + (SizeOfAxAllInfo * iPhysAxis));
        }

        /// <summary>
        /// Init the memory connection if communication is in local mode
        /// </summary>
        public static void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                return;

            hRtProcess = iINtimeProcessHandle;         
            ntxHMIAxMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, "HMIAxM", 5000);
            pHMIAxMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMIAxMem, 65540); // Flags = READ_ONLY_MAPPING
            if (pHMIAxMem != IntPtr.Zero)
            {
                ptrAxInfo = (IntPtr)((Int64)pHMIAxMem + (Int64)Marshal.OffsetOf(typeof(tAxAllInfo), "AxInfo"));
                ptrAxData = (IntPtr)((Int64)pHMIAxMem + (Int64)Marshal.OffsetOf(typeof(tAxAllInfo), "AxData"));
                ptrChAllPos = (IntPtr)((Int64)pHMIAxMem + (Int64)Marshal.OffsetOf(typeof(tAxAllInfo), "ChAllPositions"));
            }            
        }

        /// <summary>
        /// Close the memory connection if communication is in local mode
        /// </summary>
        public static void Close()
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                return;
            
            ptrAxInfo = IntPtr.Zero;
            ptrAxData = IntPtr.Zero;

            if (pHMIAxMem != IntPtr.Zero)
            {
                INtime.ntxAPI.UnmapRtSharedMemory(pHMIAxMem);
                pHMIAxMem = IntPtr.Zero;
                ntxHMIAxMem = IntPtr.Zero;
            }
        }

        #endregion public methods

        #region structures

        public struct tAxAllInfo
        {
            public Direct.Measure.Axes.tAxInfo AxInfo;
            public Direct.Measure.Axes.tAxData AxData;
            public Positions.sAxisData ChAllPositions;
        }

        #endregion structures

    }
}
