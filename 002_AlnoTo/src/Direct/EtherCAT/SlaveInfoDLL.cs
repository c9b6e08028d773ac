/*
 * Declares Cdecl bindings into NCTrtlib.dll that read EtherCAT slave descriptions by index, single
 * drive values, and raw slave data into caller memory.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
  /// <summary>
  /// Class for Direct DLLImports related to the slaves information
  /// </summary>
  class SlaveInfoDLL
  {
    [DllImport("NCTrtlib.dll", EntryPoint = "GetECatSlave", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetSlave(ref SlaveInfo.sSlaveInfo tslDes, Int32 i);

    /// <summary>
    /// The drive value comes back as a four-byte float written into data, selected by drvidx and
    /// message.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "GetECatDriveData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetDriveData(Int32 drvidx, Int32 message, ref Single data);

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetSlData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetSlData(IntPtr data, Int32 len, Int32 slidx, Int32 dataType);
  }
}
