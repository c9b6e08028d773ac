/*
 * Reads the summed tool life table through VELRETORInternal.Interface.TransferData with one
 * request per value: the number of rows in use and, for row i, the tool type number, tool count,
 * life count, life maximum, life notice and life state. Each method builds the struct whose name
 * matches its method ID, calls Init to set the ID, the parameter count and each slot's direction
 * and byte length, fills in the inputs, transfers by reference, and reads the results back from
 * the same struct. The three life-value getters also return a 64-bit value through a ref
 * parameter. Any failed transfer returns 0.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.ToolManagement
{
    class SumLifeTableSerialize
    {
        /// <summary>
        /// IDs 80401 to 80407 pair with structs s_80401 to s_80407, and each Init reads its own ID,
        /// so the numbers must stay in step.
        /// </summary>
        private static uint M_getTotalLife_NumbUsedRow = 80401;
        private static uint M_getTotalLife_ToolTypeNumb = 80402;
        private static uint M_getTotalLife_NumbOfTools = 80403;
        private static uint M_getTotalLife_LifeCount = 80404;
        private static uint M_getTotalLife_LifeMax = 80405;
        private static uint M_getTotalLife_LifeNotice = 80406;
        private static uint M_getTotalLife_LifeState = 80407;

        /// <summary>
        /// Takes no input; the struct holds only MethodID and the return slot.
        /// </summary>
        public static int getTotalLife_NumbUsedRow()
        {
            s_80401 dataTransfer = new s_80401();
            dataTransfer.Init();

            if (!VELRETORInternal.Interface.TransferData<s_80401>(ref dataTransfer))
                return 0;

            return dataTransfer.Return_Data;
        }
        public static int getTotalLife_ToolTypeNumb(int i)
        {
            s_80402 dataTransfer = new s_80402();
            dataTransfer.Init();
            // Init does not touch i_Data, and nothing on this side checks the range, so any row
            // index, negative or too large, is sent unchanged.
            dataTransfer.i_Data = i;

            if (!VELRETORInternal.Interface.TransferData<s_80402>(ref dataTransfer))
                return 0;

            return dataTransfer.Return_Data;
        }
        public static int getTotalLife_NumbOfTools(int i)
        {
            s_80403 dataTransfer = new s_80403();
            dataTransfer.Init();
            dataTransfer.i_Data = i;

            if (!VELRETORInternal.Interface.TransferData<s_80403>(ref dataTransfer))
                return 0;

            return dataTransfer.Return_Data;
        }
        public static int getTotalLife_LifeCount(int i, ref Int64 oValue)
        {
            s_80404 dataTransfer = new s_80404();
            dataTransfer.Init();
            dataTransfer.i_Data = i;
            // The caller's current value is copied in before the transfer, so the oValue slot
            // starts out holding whatever the caller passed.
            dataTransfer.oValue_Data = oValue;

            if (!VELRETORInternal.Interface.TransferData<s_80404>(ref dataTransfer))
                return 0;

            // Copied back only after a successful transfer. On failure the method returns 0 first,
            // so oValue 5 in with a failed transfer gives 0 and leaves oValue at 5.
            oValue = dataTransfer.oValue_Data;
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// Same request shape as getTotalLife_LifeCount; only the method ID, 80405, differs.
        /// </summary>
        public static int getTotalLife_LifeMax(int i, ref Int64 oValue)
        {
            s_80405 dataTransfer = new s_80405();
            dataTransfer.Init();
            dataTransfer.i_Data = i;
            dataTransfer.oValue_Data = oValue;

            if (!VELRETORInternal.Interface.TransferData<s_80405>(ref dataTransfer))
                return 0;

            oValue = dataTransfer.oValue_Data;
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// Same request shape as getTotalLife_LifeCount; only the method ID, 80406, differs.
        /// </summary>
        public static int getTotalLife_LifeNotice(int i, ref Int64 oValue)
        {
            s_80406 dataTransfer = new s_80406();
            dataTransfer.Init();
            dataTransfer.i_Data = i;
            dataTransfer.oValue_Data = oValue;

            if (!VELRETORInternal.Interface.TransferData<s_80406>(ref dataTransfer))
                return 0;

            oValue = dataTransfer.oValue_Data;
            return dataTransfer.Return_Data;
        }
        /// <summary>
        /// Returns Byte because s_80407 carries a one-byte result; the 0 on the failure path
        /// converts to Byte implicitly.
        /// </summary>
        public static Byte getTotalLife_LifeState(int i)
        {
            s_80407 dataTransfer = new s_80407();
            dataTransfer.Init();
            dataTransfer.i_Data = i;

            if (!VELRETORInternal.Interface.TransferData<s_80407>(ref dataTransfer))
                return 0;

            return dataTransfer.Return_Data;
        }



        /// <summary>
        /// Sequential layout fixes the order the bytes are sent in: MethodID, then each parameter's
        /// head followed by its data, then the return head and data.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80401
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID       = SumLifeTableSerialize.M_getTotalLife_NumbUsedRow;
                // NumOfParams includes the return slot, so a request with no inputs still counts
                // 1.
                MethodID.NumOfParams    = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                // Preset so that the return slot starts at 0 when the struct is sent.
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80402
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = SumLifeTableSerialize.M_getTotalLife_ToolTypeNumb;
                // The row index plus the return slot gives 2.
                MethodID.NumOfParams = 2;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80403
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = SumLifeTableSerialize.M_getTotalLife_NumbOfTools;
                MethodID.NumOfParams = 2;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80404
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData oValue_Head;
            /// <summary>
            /// Int64 matches the 8 written to oValue_Head.Length in Init.
            /// </summary>
            public Int64 oValue_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = SumLifeTableSerialize.M_getTotalLife_LifeCount;
                // i, oValue and the return slot give 3.
                MethodID.NumOfParams = 3;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                oValue_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oValue_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80405
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData oValue_Head;
            public Int64 oValue_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = SumLifeTableSerialize.M_getTotalLife_LifeMax;
                MethodID.NumOfParams = 3;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                oValue_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oValue_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80406
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;
            public InterfaceConfig.sParData oValue_Head;
            public Int64 oValue_Data;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = SumLifeTableSerialize.M_getTotalLife_LifeNotice;
                MethodID.NumOfParams = 3;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                oValue_Head.Dir = InterfaceConfig.eDataDir.d_in;
                oValue_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_80407
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData i_Head;
            public int i_Data;

            public InterfaceConfig.sParData Return_Head;
            /// <summary>
            /// A single byte, so Return_Head.Length is 1 instead of the 4 used by the int returns
            /// in this file.
            /// </summary>
            public Byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = SumLifeTableSerialize.M_getTotalLife_LifeState;
                MethodID.NumOfParams = 2;

                i_Head.Dir = InterfaceConfig.eDataDir.d_in;
                i_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = 0;
            }
        }
    }
}
