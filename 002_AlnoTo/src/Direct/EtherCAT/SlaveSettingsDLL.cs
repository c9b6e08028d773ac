/*
 * Declares Cdecl bindings into NCTrtlib.dll that configure and read back EtherCAT slave settings:
 * FMMUs, sync managers, PDOs and their entries, timing, slave mode, distributed clock sync, file
 * handling requests, and copying startup data between slaves. Setters pass values or structs by
 * value, and getters fill ref parameters or caller memory. Most calls return a byte result.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.EtherCAT
{
  /// <summary>
  /// Class for Direct DLLImports related to the slave settings
  /// </summary>
  class SlaveSettingsDLL
  {
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetFmmu(IntPtr data, Int32 fmid, Int32 slidx, byte iType);

    /// <summary>
    /// SetSm and SetSM differ only in case and bind to two different exports: this one takes raw
    /// memory, the other takes explicit fields.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetSm(IntPtr data, Int32 smid, Int32 slidx, Int32 fmmu);

    /// <summary>
    /// The indices and address go as unsigned 32-bit values, so negative numbers cannot be passed
    /// here.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetEntry(Int32 type, Int32 idx, UInt32 idxAddr, UInt32 smNum, UInt32 addr, Int32 slave);

    [DllImport("NCTrtlib.dll", EntryPoint = "SetECatTime", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetTime(Int32 slave, Int32 idx, Int32 value);

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatSlaveMode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetSlaveMode(Int32 idx, byte data);

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatSetDcSync", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetDcSync(Int32 slid, Int32 idx, Int32 data);

    /// <summary>
    /// Start address and default size are UInt16, so both are limited to 0 to 65535.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetSM(Int32 iSlaveIdx, Int32 iSMIdx, Int32 iFMMUIdx,
      UInt16 iStartAddr, UInt16 iDefSize, byte iControlByte, byte PDOStatus,
      byte iType);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetSM(Int32 iSlaveIdx, Int32 iSMIdx,
      ref Int32 oFMMUIdx, ref UInt16 oStartAddr, ref UInt16 oDefSize,
      ref byte oControlByte, ref byte PDOStatus, ref byte ioType);

    /// <summary>
    /// The PDO struct is passed by value, so the native side receives a copy and changes it makes
    /// are not seen by the caller.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, SlaveSettings.SlavePDO iPDO);

    /// <summary>
    /// Here the struct goes by reference, so the native code fills the caller's struct in place.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetPDO(Int32 iSlaveIdx, Int32 iPDOIdx, ref SlaveSettings.SlavePDO oPDO);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, SlaveSettings.SlaveEntry iEntry);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetPDOEntry(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveSettings.SlaveEntry oEntry);

    /// <summary>
    /// data must point to caller memory sized for one FMMU record, and the FMMU type comes back
    /// separately in oType.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetFmmu(Int32 slidx, Int32 fmid, IntPtr data, ref byte oType);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, SlaveSettings.SlaveEntryData iEntryData);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetPDOEntryCon(Int32 iSlaveIdx, Int32 iEnIdx, ref SlaveSettings.SlaveEntryData oEntryData);

    /// <summary>
    /// The status struct goes by reference, so the native side can report the request's outcome in
    /// it.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte FileHndlReq(ref SlaveSettings.FileHndlStatus oFileReq,
      SlaveSettings.FileCmd iReqCmd);

    /// <summary>
    /// Takes source and destination slave indices.
    /// </summary>
    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte CopyStartup(Int32 srcSlid, Int32 dstSlid);
  }
}
