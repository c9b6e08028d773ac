/*
 * Provides the same four spindle operations as the native declarations, but sends them through
 * Interface as serialized request structs. Each method creates a sequential struct and calls Init
 * to set the method ID and parameter headers. It then copies in the inputs and passes the struct
 * by ref to Interface.TransferData or TransferStatusData, and on success copies the output fields
 * back. When a transfer reports failure, the method returns 0 or TestError, the same values Init
 * preloads into Return_Data.
 */
using System.Runtime.InteropServices;
using AlnoTo.Direct.Common;
using static AlnoTo.Direct.Config;
using AlnoTo.Method;
using VELRETORInternal;
using static AlnoTo.Direct.Common.VELRETOR_Common;

namespace AlnoTo.Direct.Measure
{
    internal class SpindlesSerialize
    {
        /// <summary>
        /// Each struct's Init writes one of these into MethodID.MethodID, one value per operation.
        /// </summary>
        private static uint M_GetSpData = 60201u;
        private static uint M_AskSpGridT = 60202u;
        private static uint M_GetSpGridT = 60203u;
        private static uint M_CancelSpGridT = 60204u;

        // Get spindle data
        public static byte GetSpData(ref Spindles.tSpData p, int SpNr)
        {
            s_60201 sData = new s_60201();
            // Init must run before the inputs are set. It fills the headers and preloads
            // Return_Data but leaves p_Data and SpNr_Data alone.
            sData.Init();
            sData.p_Data = p;
            sData.SpNr_Data = SpNr;
            //
            if (!Interface.TransferStatusData(ref sData)) return 0;
            //
            p = sData.p_Data;
            // This line is reached only after a successful transfer, so the caller's struct is
            // updated only then and keeps its passed-in value on failure.
            return sData.Return_Data;
        }
        // Ask spindle axis test data finished
        public static byte AskSpGridT(int AxNr)
        {
            s_60202 sData = new s_60202();
            sData.Init();
            sData.AxNr_Data = AxNr;
            //
            if (!Interface.TransferData(ref sData)) return 0;
            //
            return sData.Return_Data;
        }
        // Get spindle gride test data 
        public static Axes.GridTestStat GetSpGridT(int AxNr, ref double pos, ref double imp)
        {
            s_60203 sData = new s_60203();
            sData.Init();
            sData.AxNr_Data = AxNr;
            // pos and imp are copied in even though their headers are marked d_out.
            sData.pos_Data = pos;
            sData.imp_Data = imp;
            //
            if (!Interface.TransferStatusData(ref sData)) return Axes.GridTestStat.TestError;
            //
            pos = sData.pos_Data;
            // A failed transfer returns TestError before these copies, so the caller's pos and imp
            // stay unchanged.
            imp = sData.imp_Data;
            return sData.Return_Data;
        }
        // Cancel spindle gride test 
        public static byte CancelSpGridT(int AxNr)
        {
            s_60204 sData = new s_60204();
            sData.Init();
            sData.AxNr_Data = AxNr;
            //
            if (!Interface.TransferData(ref sData)) return 0;
            //
            return sData.Return_Data;
        }

        /// <summary>
        /// Sequential layout keeps the fields in declaration order: the method header, then each
        /// parameter's header and value, then the return slot. NumOfParams 3 counts p, SpNr and the
        /// return value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_60201
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData p_Head;
            public Spindles.tSpData p_Data;
            public InterfaceConfig.sParData SpNr_Head;
            public int SpNr_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetSpData;
                MethodID.NumOfParams = 3;
                p_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // The length of p comes from the marshalled size of tSpData, so it follows changes
                // to that struct. The fixed lengths elsewhere are 4 for int, 8 for double and 1
                // for byte.
                p_Head.Length = Marshal.SizeOf(typeof(Spindles.tSpData));
                SpNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                SpNr_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// This is one int input and a one-byte return. The parameter count of 2 includes the
        /// return slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_60202
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData AxNr_Head;
            public int AxNr_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_AskSpGridT;
                MethodID.NumOfParams = 2;
                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_60203
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData AxNr_Head;
            public int AxNr_Data;
            public InterfaceConfig.sParData pos_Head;
            public double pos_Data;
            public InterfaceConfig.sParData imp_Head;
            public double imp_Data;
            public InterfaceConfig.sParData Return_Head;
            public Axes.GridTestStat Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetSpGridT;
                // The four parameters are the axis number, the two d_out doubles and the return
                // slot.
                MethodID.NumOfParams = 4;
                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;
                pos_Head.Dir = InterfaceConfig.eDataDir.d_out;
                pos_Head.Length = 8;
                imp_Head.Dir = InterfaceConfig.eDataDir.d_out;
                imp_Head.Length = 8;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // TestError is preset here, and it is also what GetSpGridT returns when the
                // transfer fails.
                Return_Data = Axes.GridTestStat.TestError;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_60204
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData AxNr_Head;
            public int AxNr_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                // The layout is the same as s_60202; only the method ID differs.
                MethodID.MethodID = M_CancelSpGridT;
                MethodID.NumOfParams = 2;
                AxNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                AxNr_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
    }
}
