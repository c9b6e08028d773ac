/*
 * Declares the native NCTrtch.dll entry points for offset table initialization, import start/stop,
 * and reading one tool cutting edge offset, with the same parameters as the matching
 * TablesSerialize methods.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    class TablesDLL
    {
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl
         , EntryPoint = "Set_InitTable")]
        public static extern uint Set_InitTable(int iOffsetType
                                    , [MarshalAs(UnmanagedType.LPWStr)] string iDataFileName);


        /// <summary>
        /// The return and the Stop flag are both marshaled as a single byte, matching a one-byte
        /// native bool rather than the default four-byte one.
        /// </summary>
        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl
         , EntryPoint = "Set_ImportStartStop")]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool Set_ImportStartStop(int iOffsetType
                            , [MarshalAs(UnmanagedType.U1)] bool Stop);

        [DllImport("NCTrtch.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl
                 , EntryPoint = "GetToolOffset_Offset")]
        public static extern Int32 GetToolOffset_Offset(Int32 chIndex, Int32 iOffsetID
                                                , ref AlnoTo.Direct.ToolManagement.EdgeTable.sToolCuttingEdge oOffsetVal);
     }
}
