/*
 * Wraps eleven remote calls as static methods: per-channel length correction, length values and
 * indices, tool indices, work shift values, a refresh of work offsets and tool compensation, and a
 * read of INTD correction data. Each method builds a private sequentially laid-out struct and
 * passes it by ref to VELRETORInternal.Interface.TransferData. Each struct begins with a method
 * header that carries one of the numeric IDs declared below and a parameter count. Inputs and a
 * return slot follow, mostly as pairs of a direction/length header and the value. Every wrapper
 * runs the same order: new struct, Init, copy in arguments, transfer, then read results from the
 * same struct if the transfer succeeded. The class holds no state between calls apart from these
 * fixed IDs.
 */
using System;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Serialization-Klasse zu Bedienstruktur ActiveToolComp.sChActiveState
    /// </summary>
    class ActiveToolCompSerialize
    {
        /// <summary>
        /// Request IDs, one per remote call. Each struct's Init writes exactly one of them, and the
        /// struct's name repeats the number, so s_70501 carries this one. Adding a call means
        /// adding an ID, a matching struct and a wrapper together.
        /// </summary>
        private static uint M_SetLengthCorrCell = 70501;
        private static uint M_GetLengthValue = 70502;
        private static uint M_SetLengthValue = 70503;
        private static uint M_GetLengthIndex = 70504;
        private static uint M_SetLengthIndex = 70505;
        private static uint M_GetToolIndex = 70506;
        private static uint M_SetToolIndex = 70507;
        private static uint M_SetWorkShiftSet = 70508;
        private static uint M_RefreshWorkOffsAndToolComp = 70509;
        private static uint M_GetWorkShiftSet = 70510;
        private static uint M_GetINTDToolCompDat = 70511;

        /// <summary>
        /// Sequential layout makes field order the byte order of the request buffer. Reordering or
        /// inserting a field shifts every later value, and each data field must sit directly after
        /// the header that describes it.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70501
        {
            /// <summary>
            /// Header of the request; Init fills in the method ID and the parameter count.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData cell_Head;
            public Int32 cell_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            /// <summary>
            /// Must run before the wrapper copies in arguments. A freshly constructed struct has
            /// every header zeroed, so skipping Init would send ID 0, no parameter count and empty
            /// directions and lengths.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_SetLengthCorrCell;
                // The count includes the return slot: two inputs (ch, cell) plus Return give 3,
                // while structs with three inputs use 4.
                MethodID.NumOfParams = 3;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // Length is the byte size of the data field that follows: 4 for Int32, 8 for
                // double, and 1 for byte or for a bool marshalled as U1. Changing a field's type
                // means changing its Length here too.
                ch_Head.Length = 4;

                cell_Head.Dir = InterfaceConfig.eDataDir.d_in;
                cell_Head.Length = 4;

                // The return slot is marked d_ret; the wrapper reads Return_Data back as its
                // result after a successful transfer.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same field layout as s_70503, differing only in the method ID. GetLengthValue sends val
        /// in and copies val_Data back afterwards.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70502
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData ax_Head;
            public Int32 ax_Data;
            public InterfaceConfig.sParData val_Head;
            /// <summary>
            /// Data bytes before the return are 4 + 4 + 8 = 16, matching the lengths set in Init.
            /// </summary>
            public double val_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetLengthValue;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Counterpart of s_70502 under M_SetLengthValue; SetLengthValue sends val but does not
        /// read it back.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70503
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData ax_Head;
            public Int32 ax_Data;
            public InterfaceConfig.sParData val_Head;
            public double val_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetLengthValue;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Unlike the three structs above, the return slot here is a single byte with Length 1,
        /// which is why GetLengthIndex and SetLengthIndex return byte.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70504
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData ax_Head;
            public Int32 ax_Data;
            public InterfaceConfig.sParData val_Head;
            /// <summary>
            /// Int32 index with Length 4, where the value structs above carry an 8-byte double.
            /// </summary>
            public Int32 val_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetLengthIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same layout as s_70504 under M_SetLengthIndex; SetLengthIndex only sends val.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70505
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData ax_Head;
            public Int32 ax_Data;
            public InterfaceConfig.sParData val_Head;
            public Int32 val_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetLengthIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                ax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ax_Head.Length = 4;

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Carries channel, tn and li as Int32 values. GetToolIndex sends tn and li and copies both
        /// back after the transfer.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70506
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData tn_Head;
            public Int32 tn_Data;
            public InterfaceConfig.sParData li_Head;
            public Int32 li_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetToolIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                tn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                tn_Head.Length = 4;

                li_Head.Dir = InterfaceConfig.eDataDir.d_in;
                li_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Same layout as s_70506 under M_SetToolIndex, with a one-byte return.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70507
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;
            public Int32 ch_Data;
            public InterfaceConfig.sParData tn_Head;
            public Int32 tn_Data;
            public InterfaceConfig.sParData li_Head;
            public Int32 li_Data;

            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetToolIndex;
                MethodID.NumOfParams = 4;

                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;

                tn_Head.Dir = InterfaceConfig.eDataDir.d_in;
                tn_Head.Length = 4;

                li_Head.Dir = InterfaceConfig.eDataDir.d_in;
                li_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Addresses a work shift by shift index and phax instead of by channel, with an 8-byte
        /// double value and a one-byte return.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70508
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData shift_Head;
            /// <summary>
            /// U1 marshals the sbyte shift index as a single byte in the buffer.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public sbyte shift_Data;
            public InterfaceConfig.sParData phax_Head;
            public Int32 phax_Data;
            public InterfaceConfig.sParData val_Head;
            public double val_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetWorkShiftSet;
                MethodID.NumOfParams = 4;

                shift_Head.Dir = InterfaceConfig.eDataDir.d_in;
                shift_Head.Length = 4;

                phax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                phax_Head.Length = 4;

                val_Head.Dir = InterfaceConfig.eDataDir.d_in;
                val_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Two boolean inputs select what is refreshed for channel Ch.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70509
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData Ch_Head;
            public Int32 Ch_Data;
            public InterfaceConfig.sParData WorkOffs_Head;
            /// <summary>
            /// Without MarshalAs(U1), a bool field in a marshalled struct defaults to a 4-byte
            /// Win32 BOOL, which would no longer match the Length of 1 set in Init.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool WorkOffs_Data;
            public InterfaceConfig.sParData ToolComp_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public bool ToolComp_Data;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_RefreshWorkOffsAndToolComp;
                MethodID.NumOfParams = 4;

                Ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                Ch_Head.Length = 4;

                WorkOffs_Head.Dir = InterfaceConfig.eDataDir.d_in;
                WorkOffs_Head.Length = 1;

                ToolComp_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ToolComp_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                // Preset to -1, the only Init here that does not preset the return to 0.
                Return_Data = -1;
            }
        }

        /// <summary>
        /// Field for field the same as s_70508. Only the ID and the direction of val_Head (d_out
        /// here, d_in there) differ.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70510
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData shift_Head;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            public sbyte shift_Data;
            public InterfaceConfig.sParData phax_Head;
            public Int32 phax_Data;
            public InterfaceConfig.sParData val_Head;
            public double val_Data;
            public InterfaceConfig.sParData Return_Head;
            public byte Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetWorkShiftSet;
                MethodID.NumOfParams = 4;

                shift_Head.Dir = InterfaceConfig.eDataDir.d_in;
                shift_Head.Length = 4;

                phax_Head.Dir = InterfaceConfig.eDataDir.d_in;
                phax_Head.Length = 4;

                // The d_out direction marks val as the value this call hands back; GetWorkShiftSet
                // copies it into the caller's ref argument.
                val_Head.Dir = InterfaceConfig.eDataDir.d_out;
                val_Head.Length = 8;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Intern-Based MehtodParameters 70510] = 
        /// int ch_Head
        /// ActiveToolComp::sChIntdModalData IntdValue
        /// ActiveToolComp::sChIntdModalData CurrentValue
        /// int Return_Head
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private struct s_70511
        {
            /// <summary>
            /// ChIndex, IntdValue and CurrentValue follow the method header back to back with no
            /// per-parameter header, so the byte layout depends on ActiveToolComp.sChIntdModalData.
            /// NumOfParams still counts them plus the return as 4.
            /// </summary>
            public InterfaceConfig.sBuffData MethodID;
            public int ChIndex;
            public ActiveToolComp.sChIntdModalData IntdValue;
            public ActiveToolComp.sChIntdModalData CurrentValue;
            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetINTDToolCompDat;
                MethodID.NumOfParams = 4;
                // Placeholder channel; GetINTDCorrectionData overwrites it before the transfer.
                ChIndex = -1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }

        /// <summary>
        /// Sends channel and cell and returns the Int32 reply. When TransferData returns false the
        /// result is 0, the same value Init presets in Return_Data.
        /// </summary>
        public static int SetLengthCorrCell(int ch, int cell)
        {
            s_70501 SStruct;
            SStruct = new s_70501();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.cell_Data = cell;

            // The struct goes by ref, and the success branch reads Return_Data from this same
            // instance after the call.
            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// val is both sent and received. After a successful transfer it is overwritten from
        /// val_Data; on failure it keeps the caller's value and the method returns 0.
        /// </summary>
        public static int GetLengthValue(int ch, int ax, ref double val)
        {
            s_70502 SStruct;
            SStruct = new s_70502();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.ax_Data = ax;
            SStruct.val_Data = val;

            // TransferData must succeed before any field of SStruct is copied back.
            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                // Copied before returning so the caller sees the reply value together with the
                // status.
                val = SStruct.val_Data;
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Sends channel, axis and value; nothing besides the Int32 return comes back to the
        /// caller.
        /// </summary>
        public static int SetLengthValue(int ch, int ax, double val)
        {
            s_70503 SStruct;
            SStruct = new s_70503();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.ax_Data = ax;
            SStruct.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Same flow as GetLengthValue for an integer index. val goes in and comes back, and the
        /// return is a byte, 0 on failed transfer.
        /// </summary>
        public static byte GetLengthIndex(int ch, int ax, ref int val)
        {
            s_70504 SStruct;
            SStruct = new s_70504();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.ax_Data = ax;
            SStruct.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                val = SStruct.val_Data;
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Sends channel, axis and index, and returns the byte reply or 0 when the transfer fails.
        /// </summary>
        public static byte SetLengthIndex(int ch, int ax, int val)
        {
            s_70505 SStruct;
            SStruct = new s_70505();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.ax_Data = ax;
            SStruct.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// tn and li are both sent in and both overwritten after a successful transfer. On failure
        /// both keep their values and 0 is returned.
        /// </summary>
        public static byte GetToolIndex(int ch, ref int tn, ref int li)
        {
            s_70506 SStruct;
            SStruct = new s_70506();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.tn_Data = tn;
            SStruct.li_Data = li;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                // tn and li are copied back together, so the caller never sees one updated without
                // the other.
                tn = SStruct.tn_Data;
                li = SStruct.li_Data;
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Sends channel, tool number and li, and returns the byte reply or 0 when the transfer
        /// fails.
        /// </summary>
        public static byte SetToolIndex(int ch, int tn, int li)
        {
            s_70507 SStruct;
            SStruct = new s_70507();
            SStruct.Init();
            SStruct.ch_Data = ch;
            SStruct.tn_Data = tn;
            SStruct.li_Data = li;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Takes no channel; the target is chosen by shift index and phax. For example, shiftInd 1,
        /// phax 0 and val 2.5 are written into s_70508 and the byte reply is returned.
        /// </summary>
        public static byte SetWorkShiftSet(sbyte shiftInd, int phax, double val)
        {
            s_70508 SStruct;
            SStruct = new s_70508();
            SStruct.Init();
            SStruct.shift_Data = shiftInd;
            SStruct.phax_Data = phax;
            SStruct.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Reads through s_70510. val is sent as well, but it is only replaced from val_Data when
        /// TransferData succeeds.
        /// </summary>
        public static byte GetWorkShiftSet(sbyte shiftInd, int phax, ref double val)
        {
            s_70510 SStruct;
            SStruct = new s_70510();
            SStruct.Init();
            SStruct.shift_Data = shiftInd;
            SStruct.phax_Data = phax;
            SStruct.val_Data = val;

            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                // Copied only on success, so after a failed transfer val still holds what the
                // caller passed in.
                val = SStruct.val_Data;
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Packs the two flags as one byte each. A failed transfer returns 0, not the -1 that Init
        /// presets into Return_Data.
        /// </summary>
        public static int RefreshWorkOffsAndToolComp(int iCh, bool iWorkOffs, bool iToolComp)
        {
            s_70509 SStruct;
            SStruct = new s_70509();
            SStruct.Init();
            SStruct.Ch_Data = iCh;
            SStruct.WorkOffs_Data = iWorkOffs;
            SStruct.ToolComp_Data = iToolComp;

            // The Int32 result comes from Return_Data of the struct after the ref call.
            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return 0;
            }
            else
            {
                return SStruct.Return_Data;
            }
        }

        /// <summary>
        /// Liefert im Auswerter gültige Intern-Werte
        /// </summary>
        /// <param name="iCh"></param>
        /// <param name="oIntdValue"></param>
        /// <param name="oCurrentValue"></param>
        /// <returns></returns>
        public static int GetINTDCorrectionData(int iCh, ref ActiveToolComp.sChIntdModalData oIntdValue, ref ActiveToolComp.sChIntdModalData oCurrentValue)
        {
            // The only wrapper here that returns -1 when TransferData fails; every other wrapper
            // returns 0 in that case.
            s_70511 SStruct;
            SStruct = new s_70511();
            SStruct.Init();
            SStruct.ChIndex = iCh;

            // On failure both ref arguments keep their incoming values.
            if (!VELRETORInternal.Interface.TransferData(ref SStruct))
            {
                return -1;
            }
            else
            {
                // Both structures are copied out of the reply only after a successful transfer,
                // together with Return_Data.
                oIntdValue = SStruct.IntdValue;
                oCurrentValue = SStruct.CurrentValue;
                return SStruct.Return_Data;
            }
        }
    }
}
