/*
 * Declares static P/Invoke bindings into the native NCTrtch.dll for the active tool compensation
 * of a channel: length correction cells, values and indices, tool indices, work shift values, a
 * refresh request and modal correction data. Every entry uses Cdecl with SetLastError, so
 * Marshal.GetLastWin32Error can be read right after a call. Getters hand their outputs back
 * through ref parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
  /// <summary>
  /// Class for Direct DLLImports
  /// </summary>
  class ActiveToolCompDLL
  {
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 SetLengthCorrCell(Int32 ch, Int32 cell);

    /// <summary>
    /// The double goes by reference, so the native code receives a pointer to the caller's variable
    /// and the value it writes is visible there after the call.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 GetLengthValue(Int32 ch, Int32 ax, ref double val);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 SetLengthValue(Int32 ch, Int32 ax, double val);

    /// <summary>
    /// The index calls return a single byte, not an Int32 like the length value calls, so callers
    /// compare their results as bytes.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetLengthIndex(Int32 ch, Int32 ax, ref Int32 val);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetLengthIndex(Int32 ch, Int32 ax, Int32 val);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetToolIndex(Int32 ch, ref Int32 tn, ref Int32 li);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetToolIndex(Int32 ch, Int32 tn, Int32 li);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte SetWorkShiftSet(SByte shiftInd, Int32 phax, double val);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetWorkShiftSet(SByte shiftInd, Int32 phax, ref double val);

    /// <summary>
    /// Both flags are marshaled as one byte each; a plain C# bool would otherwise go as a four-byte
    /// Win32 BOOL.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 RefreshWorkOffsAndToolComp(Int32 iCh,
      [MarshalAs(UnmanagedType.U1)]bool iWorkOffs,
      [MarshalAs(UnmanagedType.U1)]bool iToolComp);

    /// <summary>
    /// EntryPoint binds this C# name to a differently named export, and both structs travel by
    /// reference, so their managed layout must match the native one.
    /// </summary>
    [DllImport("NCTrtch.dll", EntryPoint = "GetINTDCorrectionData_API", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 GetINTDCorrectionData(Int32 iCh,
      ref ActiveToolComp.sChIntdModalData oIntdValue, 
      ref ActiveToolComp.sChIntdModalData oCurrentValue);
  }
}
