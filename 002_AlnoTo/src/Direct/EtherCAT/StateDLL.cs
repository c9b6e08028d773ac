/*
 * Declares Cdecl bindings into NCTrtlib.dll for EtherCAT master state handling: slave count and
 * hardware type, frame counters, reading and setting the bus state, distributed clock diagnostics,
 * init, scan and restart commands, and signalling XML readiness. A second group lists Ethernet
 * devices, reads their details and selects the adapter to use.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AlnoTo.Direct.EtherCAT
{
  /// <summary>
  /// Class for Direct DLLImports related to the State handling.
  /// </summary>
  class StateDLL
  {
    /// <summary>
    /// All three outputs come back through references.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "GetECatSlaveNum", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetSlaveNum(ref Int32 num, ref State.HwTypes hwtype,
    ref byte oNeedOldLoad);

    /// <summary>
    /// This bool return has no MarshalAs, so it is read as a four-byte Win32 BOOL.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetFrameCnt", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetFrameCnt(Int32 frnum, ref State.FrameCounter frCnt);

    /// <summary>
    /// err is a one-byte flag written by the native side next to the current state.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetStatus", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void GetStatus(ref State.EcatStates stat, [MarshalAs(UnmanagedType.U1)]ref bool err);

    /// <summary>
    /// errClr is passed as one byte.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "ECatSetStatus", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetStatus(State.EcatStates stat, [MarshalAs(UnmanagedType.U1)]bool errClr);

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatGetSyncDiagn", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetSyncDiagn(ref State.DcDiagnostic diagN);

    [DllImport("NCTrtlib.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void SetXmlRdy();

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatRestart", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void Restart();

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatInit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void Init();

    [DllImport("NCTrtlib.dll", EntryPoint = "ECatScan", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void Scan();

    // ****** API Functions ************
    [DllImport("NCTrtlib.dll", EntryPoint = "GetpcapCapable_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetpcapCapable();

    [DllImport("NCTrtlib.dll", EntryPoint = "GetNumbOfEthDevices_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetNumbOfEthDevices();

    /// <summary>
    /// The StringBuilders go by reference, and with no CharSet given they use the default ANSI
    /// marshaling, so callers should give them enough capacity for the text written back.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "GetEthDeviceDet_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEthDeviceDet(ref StringBuilder Name, ref StringBuilder Details, int idev);

    /// <summary>
    /// iName is marshaled as an ANSI string under the default CharSet, and the MAC comes back
    /// packed in a 64-bit integer.
    /// </summary>
    [DllImport("NCTrtlib.dll", EntryPoint = "GetEthWinDeviceDetByName_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetEthWinDeviceDetByName(string iName, ref StringBuilder Details, ref ulong oMAC);

    [DllImport("NCTrtlib.dll", EntryPoint = "SelectEthAdapter_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int SelectEthAdapter(ref StringBuilder Name);

    [DllImport("NCTrtlib.dll", EntryPoint = "GetSelectedEthAdapter_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern int GetSelectedEthAdapter(ref StringBuilder oName);

  }
}
