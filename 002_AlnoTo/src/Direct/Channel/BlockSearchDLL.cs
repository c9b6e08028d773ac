/*
 * Declares Cdecl P/Invoke bindings into NCTrtch.dll that start a program block search on a
 * channel, set and read its state, pass back return blocks, and read the collected search data for
 * M/S/T words, spindles, remaining path and per-item program data. All results arrive through ref
 * structs, ref integers or caller-supplied memory.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
  class BlockSearchDLL
  {
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 SetProgramSearch(Int32 ch, Int32 aut, [MarshalAs(UnmanagedType.LPWStr)] string program, Int32 charnumber, Int32 linelength, Int32 iternumber);

    /// <summary>
    /// The state enum is forced to one signed byte here, while the getter's ref enum is passed as a
    /// pointer to the enum's own underlying type.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 SetProgramSearchState(Int32 ch, Int32 aut, [MarshalAs(UnmanagedType.I1)] BlockSearch.BlockSearchState searchstate);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 GetProgramSearchState(Int32 ch, Int32 aut, ref BlockSearch.BlockSearchState searchstate);

    /// <summary>
    /// Both strings go as null-terminated UTF-16, and end carries no MarshalAs, so it is marshaled
    /// as a four-byte Win32 BOOL.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern char SetProgramSearchRetsBlocks(Int32 ch, [MarshalAs(UnmanagedType.LPWStr)] string blocks,
      [MarshalAs(UnmanagedType.LPWStr)] string blocksPos, bool end);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetProgramSearchMST(Int32 ch, ref BlockSearch.ChSearchData SrchData);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetProgramSearchSpindleData(Int32 ch, Int32 SpPhyIndex, ref BlockSearch.ChSearchSpData SpindleData);

    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetProgramSearchRemainPath(Int32 ch, ref BlockSearch.ChSearchRemainPath Remain);

    /// <summary>
    /// oFileName is a raw pointer, so the caller must allocate and free the buffer the native side
    /// writes the file name into.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 GetProgramIntdData(Int32 ch, Int32 iItemIndex, 
      [MarshalAs(UnmanagedType.U1)]bool iLastToolChange, 
      IntPtr oFileName, ref Int32 oFilePtrIntd, 
      ref Int32 oIntdLineLen, ref Int32 oIterNum);
  }
}
