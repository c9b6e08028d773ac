/*
 * Declares Cdecl bindings into NCTrtch.dll for watching a channel's block buffer: reading its pop
 * and push indices and a block pointer, toggling on-the-fly watching, and copying channel fields
 * into memory.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Development
{
  /// <summary>
  /// Class for Direct DLLImports related the buffer watch
  /// </summary>
  class BufferWatchDLL
  {
    [DllImport("NCTrtch.dll", EntryPoint = "PufferWatch", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void Watch(ref Int32 popIndex, ref Int32 pushIndex, ref Int32 ChannelNumb, ref IntPtr Block);
    [DllImport("NCTrtch.dll", EntryPoint = "PufferWatchOnTheFly", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte WatchOnTheFly(byte iChecked, ref Int32 ChannelNumb);
    /// <summary>
    /// data is caller-allocated memory and iBuffLength tells the native side how many bytes it may
    /// write there.
    /// </summary>
    [DllImport("NCTrtch.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern byte GetChannelFields(Int32 ch, IntPtr data, Int32 iBuffLength);
  }
}
