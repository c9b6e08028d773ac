/*
 * Sends offset table requests through Interface.TransferData, using one sequential struct per call
 * that holds a method number header, the inputs and a return slot. Each method builds the struct,
 * lets Init stamp the method number and preset the return, fills the inputs, transfers it, and
 * reads the return back. The preset and failure values differ per call: Set_InitTable presets 0
 * and returns 0 on failure, Set_ImportStartStop uses false for both, and GetToolOffset_Offset
 * presets -99 but returns -2 on failure.
 */
using System;
using System.Runtime.InteropServices;

using VELRETORInternal;
using AlnoTo.Direct.ToolManagement;

namespace AlnoTo.Direct.Channel
{
    class TablesSerialize
    {
        # region
        private static UInt32 M_Set_InitTable = 70901;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70901
        {
            public InterfaceConfig.sBuffData MethodID;
            public int OffsetType_Data;
            /// <summary>
            /// Fixed inline buffer of 512 characters; a longer file name is cut to fit when the
            /// struct is marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
            public string DataFileName_Data;
            public uint Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_Set_InitTable;
                Return_Data = 0;
            }
        };

        public static uint Set_InitTable(int iOffsetType, string iDataFileName)
        {
            s_70901 oBuf = new s_70901();

            oBuf.Init();

            oBuf.OffsetType_Data = iOffsetType;
            // If the path cannot be converted for the server, the original name is sent instead.
            if (!Config.Conv_ClientToServer(iDataFileName, ref oBuf.DataFileName_Data))
            {
                oBuf.DataFileName_Data = iDataFileName;
            }

            if (!Interface.TransferData<s_70901>(ref oBuf))
            {
                return 0;
            }

            return oBuf.Return_Data;
        }
        # endregion

        # region
        private static UInt32 M_Set_ImportStartStop = 70902;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70902
        {
            public InterfaceConfig.sBuffData MethodID;
            public int OffsetType_Data;
            /// <summary>
            /// Each bool occupies one byte in the marshaled layout, so Return_Data sits directly
            /// after Stop_Data.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool Stop_Data;
            [MarshalAs(UnmanagedType.U1)]
            public bool Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_Set_ImportStartStop;
                Return_Data = false;
            }
        };

        public static bool Set_ImportStartStop(int iOffsetType, bool Stop)
        {
            s_70902 oBuf = new s_70902();

            oBuf.Init();

            oBuf.OffsetType_Data = iOffsetType;
            oBuf.Stop_Data = Stop;
            if (!Interface.TransferData<s_70902>(ref oBuf))
            {
                return false;
            }

            return oBuf.Return_Data;
        }
        # endregion

        # region
        
        private static UInt32 M_Get_ToolOffset = 70903;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_70903
        {
            public InterfaceConfig.sBuffData MethodID;
            public Int32 iChannelIndex;
            public Int32 iOffsetID;
            public EdgeTable.sToolCuttingEdge EdgeData;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_Get_ToolOffset;
                // Stays -99 unless the transfer writes a return value back.
                Return_Data = -99;
            }
        };

        public static Int32 GetToolOffset_Offset(int iChannelIndex, int iOffsetID,
            ref AlnoTo.Direct.ToolManagement.EdgeTable.sToolCuttingEdge oOffsetData)
        {
            s_70903 oBuf = new s_70903();

            oBuf.Init();

            oBuf.iChannelIndex = iChannelIndex;
            oBuf.iOffsetID = iOffsetID;
            if (!Interface.TransferData<s_70903>(ref oBuf))
            {
                // -2 marks a failed transfer, which keeps it distinct from the -99 preset;
                // oOffsetData is left as passed.
                return -2;
            }
            // Edge data is copied out only after a successful transfer.
            oOffsetData = oBuf.EdgeData;
        
            return oBuf.Return_Data;
        }
        # endregion
    }
}
