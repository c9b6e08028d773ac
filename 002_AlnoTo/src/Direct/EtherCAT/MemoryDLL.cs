using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
  /// <summary>
  /// Class for Direct DLLImports related to the slaves I/O data (PDO memory) communication
  /// </summary>
  class MemoryDLL
  {
    /// <summary>
    /// data must point to at least len bytes of unmanaged memory, for example from
    /// Marshal.AllocHGlobal, and that memory stays owned by the caller.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetECatMemX(Int32 slNum, Int32 addr, Int32 len, IntPtr data);

    /// <summary>
    /// The native side fills len bytes at data, so the buffer must be allocated before the call and
    /// freed afterwards by the caller.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetECatMemX(Int32 slNum, Int32 addr, Int32 len, IntPtr data);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void RstECatMemX();
  }
}
