using System;
using VELRETORInternal;
using System.Runtime.InteropServices;
using AlnoTo.Direct.Measure;

namespace AlnoTo.Measure
{
    internal static class SpindlesInternal
    {
        #region Membervariablen    

        /// <summary>
        /// handel of the rt process
        /// </summary>
        private static IntPtr hRtProcess = IntPtr.Zero;

        /// <summary>
        /// handle for the memory
        /// </summary>
        private static IntPtr ntxHMISpMem = IntPtr.Zero;

        /// <summary>
        /// pointer to the memory
        /// </summary>
        private static IntPtr pHMISpMem = IntPtr.Zero;

        /// <summary>
        /// grösse des geteilen speichers
        /// </summary>
        private static readonly int SpAllStateSize = Marshal.SizeOf(typeof(Direct.Measure.Spindles.tSpData));

        #endregion

        #region public methods

        /// <summary>
        /// get a pointer to the memory for one spindle
        /// </summary>
        public static unsafe Direct.Measure.Spindles.tSpData* GetPtrSpindelData(int iSpindle)
        {
            return (Direct.Measure.Spindles.tSpData*)(void*)(pHMISpMem + (SpAllStateSize * iSpindle));
        }

        /// <summary>
        /// Init the memory connection
        /// </summary>
        public static void Init(IntPtr iINtimeProcessHandle)
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                return;
            
            hRtProcess = iINtimeProcessHandle;            
            ntxHMISpMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, "HMISpM", 5000);
            pHMISpMem = INtime.ntxAPI.MapRtSharedMemoryEx(ntxHMISpMem, 65540); // Flags = READ_ONLY_MAPPING
        }

        /// <summary>
        /// Close the memory connection
        /// </summary>
        public static void Close()
        {
            if (Interface.CommInterfaceType != Interface.eVELRETORRtType.INtimeLocal)
                return;
            
            if (pHMISpMem != IntPtr.Zero)
            {
                INtime.ntxAPI.UnmapRtSharedMemory(pHMISpMem);
                pHMISpMem = IntPtr.Zero;
                ntxHMISpMem = IntPtr.Zero;
            }
        }

        #endregion public methods
    }
}
