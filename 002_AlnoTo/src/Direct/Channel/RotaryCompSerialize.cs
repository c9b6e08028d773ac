/*
 * Performs the three rotary compensation calls through Interface.TransferData instead of the
 * native DLL. Each request is packed into one sequential struct holding a method number header,
 * the inputs, a data slot and an int return. Each public method creates the struct, calls Init to
 * stamp the method number and preset the return to -1, fills the inputs, transfers it, and then
 * copies outputs back. A failed transfer returns 0, not the -1 preset, and leaves ref outputs as
 * the caller passed them.
 */
using System;
using System.Runtime.InteropServices;

using VELRETORInternal;
using AlnoTo.Direct.Channel;

namespace AlnoTo.Direct.Channel
{
    internal class RotaryCompSerialize
    {
        # region
        /// <summary>
        /// Method number written into the header by Init; the struct's name repeats the same
        /// number.
        /// </summary>
        private static UInt32 M_Get_ExportRotComp = 71901;
        
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71901
        {
            public InterfaceConfig.sBuffData MethodID;
            public int ChannelIndex_Data;
            /// <summary>
            /// ByValTStr with SizeConst 261 makes the name a fixed inline buffer, so a longer path
            /// is truncated when the struct is marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string FileName_Data;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_Get_ExportRotComp;
                Return_Data = -1;
            }
        };

        public static int Get_Export(int ichIndex, string iFileName)
        {
            s_71901 oBuf = new s_71901();

            oBuf.Init();

            oBuf.ChannelIndex_Data = ichIndex;
            // When the client-to-server path conversion fails, the path is sent exactly as given.
            if (!Config.Conv_ClientToServer(iFileName, ref oBuf.FileName_Data))
            {
                oBuf.FileName_Data = iFileName;
            }

            if (!Interface.TransferData<s_71901>(ref oBuf))
            {
                return 0;
            }

            return oBuf.Return_Data;
        }
        # endregion

        # region
        private static UInt32 M_Get_RotCompRiport = 71903;
        
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71903
        {
            public InterfaceConfig.sBuffData MethodID;
            public int ChannelIndex;
            public RotaryComp.tRotComp_Riport Data;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_Get_RotCompRiport;
                Return_Data = -1;
            }
        };

        public static int Get_Riport(int chIndex, ref RotaryComp.tRotComp_Riport oRiport)
        {
            s_71903 oBuf = new s_71903();

            oBuf.Init();

            oBuf.ChannelIndex = chIndex;
            if (!Interface.TransferData<s_71903>(ref oBuf))
            {
                return 0;
            }

            // Reached only after a successful transfer, so the caller's report is overwritten only
            // then.
            oRiport = oBuf.Data;

            return oBuf.Return_Data;
        }
        # endregion

        # region
        private static UInt32 M_Get_RotCompRiportTable = 71904;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71904
        {
            public InterfaceConfig.sBuffData MethodID;
            public int ChannelIndex;
            public UInt32 DataIndex;
            public RotaryComp.tRotComp_Riport_Table Data;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_Get_RotCompRiportTable;
                Return_Data = -1;
            }
        };

        public static int Get_RiportTable(int chIndex, UInt32 idx, 
            ref RotaryComp.tRotComp_Riport_Table oElement)
        {
            s_71904 oBuf = new s_71904();

            oBuf.Init();

            oBuf.ChannelIndex = chIndex;
            // idx picks which report table element the other side places into Data.
            oBuf.DataIndex = idx;
            if (!Interface.TransferData<s_71904>(ref oBuf))
            {
                return 0;
            }

            oElement = oBuf.Data;

            return oBuf.Return_Data;
        }
        # endregion
    }
}
