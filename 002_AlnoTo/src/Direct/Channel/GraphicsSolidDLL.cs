/*
 * Declares two Cdecl bindings that fill a tool-and-workpiece struct and the last stock definition
 * of a channel by reference; unlike its sibling bindings they set no SetLastError.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
  /// <summary>
  /// Class for Direct DLLImports
  /// </summary>
  class GraphicsSolidDLL
  {
    [DllImport("NCTrtCh.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 GetToolAndWorkStruct(Int32 iCh, ref GraphicsSolid.sToolAndWorkStruct oToolAndWorkStruct);

    [DllImport("NCTrtCh.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern Int32 GetLastStockData(Int32 iCh, ref GraphicsSolid.sStockDef oStockData);
  }
}
