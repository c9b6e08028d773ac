/*
 * Wraps collision-related controller calls. Each public static method builds a private
 * sequential-layout struct, calls its Init to stamp the method id and the direction and length
 * headers, fills the input fields, and hands the struct by ref to an Interface transfer routine.
 * After a successful transfer it copies the output fields back to the caller. Timer calls use
 * Interface.TransferStatusData, while the vector, node-name and tool calls use
 * Interface.TransferCollisionData. When the transfer reports false, each method returns -1;
 * otherwise it returns the struct's Return_Data. CollisionDLL separately declares matching cdecl
 * entry points in NCTrtch.dll.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using VELRETORInternal;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// Direct P/Invoke declarations, one for each GetColl_ or SetColl_ export of NCTrtch.dll, all
    /// cdecl and with SetLastError, so Marshal.GetLastWin32Error can be read right after a call.
    /// </summary>
    class CollisionDLL
    {
        [DllImport("NCTrtch.dll", EntryPoint = "GetColl_Timers", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetTimers(int chIndex, ref int oLastTimeBtw2Read, ref int oMinTimeBtw2Read, ref int oMaxTimeBtw2Read,
            ref int oLastTimeBtwReadSet, ref int oMinTimeBtwReadSet, ref int oMaxTimeBtwReadSet);

        [DllImport("NCTrtch.dll", EntryPoint = "SetColl_ResetTimers", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int ResetTimers(int chIndex);

        /// <summary>
        /// The output goes through a raw IntPtr, so allocating and releasing the buffer it points
        /// to is left to the caller.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "GetColl_VectMultiMC", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetVectMultiMC(IntPtr pOutElem, int iNumbOfReqItems);

        [DllImport("NCTrtch.dll", EntryPoint = "SetColl_VectMultiMC", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetVectMultiMC(
            [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] Collision.sSetCollMultiChElem[] iCollResult, int iNumbOfReqItems);

        /// <summary>
        /// Both names go out as null-terminated UTF-16 pointers (LPWStr), unlike the fixed
        /// 16-character inline fields of s_71609.
        /// </summary>
        [DllImport("NCTrtch.dll", EntryPoint = "SetColl_NodeName", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetNodeName(int iChannelIdx, int iNodeID1, int iNodeID2,
            [MarshalAs(UnmanagedType.LPWStr)] string iName1, [MarshalAs(UnmanagedType.LPWStr)] string iName2);

        [DllImport("NCTrtch.dll", EntryPoint = "GetColl_LastToolID", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetLastToolID(int iChannelIdx, ref int oOffsetID, ref int oOffsetGrID);
    }

    /// <summary>
    /// Serialized counterparts of the collision calls; every method follows the same Init, fill,
    /// transfer, copy-back sequence.
    /// </summary>
    class CollisionSerialize
    {
        /// <summary>
        /// Method ids; each one is read by the Init of exactly one s_ struct below, which writes it
        /// into the MethodID header.
        /// </summary>
        private static uint M_GetColl_Timers = 71603;
        private static uint M_SetColl_ResetTimers = 71604;
        private static uint M_GetColl_VectorMultiMC = 71607;
        private static uint M_SetColl_VectorMultiMC = 71608;
        private static uint M_SetColl_NodeName = 71609;
        private static uint M_GetColl_LastToolID = 71610;

        public const int NumbOfMultiVectors = 7; // кол-во одновременных коллизий, хранится в буфере
        /// <summary>
        /// Upper bound for a valid record count in GetVectMultiMC. It equals the SizeConst of
        /// s_71607.OutElem, so a copy bounded by it never reads past the 30 received records.
        /// </summary>
        public const int NumbOfMultiVectorsMC = 30; // кол-во одновременных коллизий, хранится в буфере для многоканального режима

        /// <summary>
        /// Reads six timing values for one channel in one request: last, minimum and maximum
        /// between two reads, and the same three between a read and a set.
        /// </summary>
        public static int GetTimers(int ichIndex, ref int oLastTimeBtw2Read, ref int oMinTimeBtw2Read, ref int oMaxTimeBtw2Read,
            ref int oLastTimeBtwReadSet, ref int oMinTimeBtwReadSet, ref int oMaxTimeBtwReadSet)
        {
            s_71603 s71603id = new s_71603();
            s71603id.Init();
            s71603id.chIdx_Data = ichIndex;
            // When the transfer returns false, the six ref outputs keep whatever the caller passed
            // in and -1 is returned.
            if (!Interface.TransferStatusData<s_71603>(ref s71603id))
            {
                return -1;
            }
            oLastTimeBtw2Read = s71603id.LastTimeBtw2Read;
            oMinTimeBtw2Read = s71603id.MinTimeBtw2Read;
            oMaxTimeBtw2Read = s71603id.MaxTimeBtw2Read;
            oLastTimeBtwReadSet = s71603id.LastTimeBtwReadSet;
            oMinTimeBtwReadSet = s71603id.MinTimeBtwReadSet;
            oMaxTimeBtwReadSet = s71603id.MaxTimeBtwReadSet;

            // Remote return code; Init presets it to -1, and it stays -1 unless the transfer
            // writes another value into the struct.
            return s71603id.Return_Data;
        }

        /// <summary>
        /// Same request pattern as GetTimers, but the channel index is the only input and the
        /// return code the only result.
        /// </summary>
        public static int ResetTimers(int ichIndex)
        {
            s_71604 s71604id = new s_71604();
            s71604id.Init();
            s71604id.chIdx_Data = ichIndex;
            if (!Interface.TransferStatusData<s_71604>(ref s71604id))
            {
                return -1;
            }
            return s71604id.Return_Data;
        }

        /// <summary>
        /// Requests up to pOutElem.Length multi-channel collision records and copies the received
        /// ones into the caller's array. pOutElem must not be null, because its Length is read
        /// before anything is sent.
        /// </summary>
        public static int GetVectMultiMC(ref Collision.sCollBuffMultiChElem[] pOutElem)
        {
            s_71607 s71607 = new s_71607();
            s71607.Init();
            // The caller's array length is sent as the requested count, yet the received struct
            // can hold at most 30 records.
            s71607.NumbOfElements = pOutElem.Length;
            if (!Interface.TransferCollisionData<s_71607>(ref s71607))
            {
                return -1;
            }
            // Copy rule by return value: 1 to 30 copies that many records, so 5 copies OutElem[0]
            // to OutElem[4]. Zero still copies OutElem[0]. A negative value, such as the -10
            // preset, or a value above 30 copies nothing. pOutElem must hold at least as many
            // elements as are copied, or Array.Copy throws ArgumentException.
            if (0 < s71607.Return_Data && s71607.Return_Data <= NumbOfMultiVectorsMC)
            {
                Array.Copy(s71607.OutElem, pOutElem, s71607.Return_Data);
            }
            else if (s71607.Return_Data == 0)
            {
                Array.Copy(s71607.OutElem, pOutElem, 1);
            }
            // The raw result is returned as is, so callers must check it before trusting the
            // contents of pOutElem.
            return s71607.Return_Data;
        }

        /// <summary>
        /// The count sent is the smaller of the array length and iNumbOfValidItems: an array of 8
        /// with 3 valid items sends 3, while an array of 2 with 5 claimed sends 2.
        /// </summary>
        public static int SetVectMultiMC(Collision.sSetCollMultiChElem[] iCollResult, int iNumbOfValidItems)
        {
            s_71608 s71608 = new s_71608();
            s71608.Init();
            s71608.NumbOfElements = System.Math.Min(iCollResult.Length, iNumbOfValidItems);
            // The caller's array reference is stored in the struct; no element-by-element copy is
            // made here.
            s71608.CollisionResult = iCollResult;
            if (!Interface.TransferCollisionData<s_71608>(ref s71608))
            {
                return -1;
            }

            return s71608.Return_Data;
        }

        /// <summary>
        /// Sends a channel index, two node ids and their two names in one request. Unlike the
        /// header-based requests above, s_71609 carries no per-parameter sParData headers.
        /// </summary>
        public static int SetNodeName(int iChannelIdx, int iNodeID1, int iNodeID2, string iName1, string iName2)
        {
            s_71609 s71609id = new s_71609();
            s71609id.Init();
            s71609id.ChannelIndex = iChannelIdx;
            s71609id.ID1 = iNodeID1;
            s71609id.ID2 = iNodeID2;
            s71609id.Name1 = iName1;
            s71609id.Name2 = iName2;
            if (!Interface.TransferCollisionData<s_71609>(ref s71609id))
            {
                return -1;
            }

            return s71609id.Return_Data;
        }

        /// <summary>
        /// Fetches the offset id and offset group id of the last tool for a channel. On a failed
        /// transfer both ref outputs are left untouched and -1 is returned.
        /// </summary>
        public static int GetLastToolID(int iChannelIdx, ref int oOffsetID, ref int oOffsetGrID)
        {
            s_71610 s71610id = new s_71610();
            s71610id.Init();
            s71610id.ChannelIndex = iChannelIdx;
            if (!Interface.TransferCollisionData<s_71610>(ref s71610id))
            {
                return -1;
            }
            oOffsetID = s71610id.OffsetID;
            oOffsetGrID = s71610id.OffsetGroupID;
            return s71610id.Return_Data;
        }

        #region s_71603
        /// <summary>
        /// Sequential layout, so field order is memory order: the MethodID header first, then for
        /// each parameter an sParData header immediately followed by its value. Reordering or
        /// inserting fields changes the buffer that is transferred.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71603
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public Int32 chIdx_Data;

            public InterfaceConfig.sParData LastTimeBtw2Read_Head;
            public Int32 LastTimeBtw2Read;

            public InterfaceConfig.sParData MinTimeBtw2Read_Head;
            public Int32 MinTimeBtw2Read;

            public InterfaceConfig.sParData MaxTimeBtw2Read_Head;
            public Int32 MaxTimeBtw2Read;

            public InterfaceConfig.sParData LastTimeBtwReadSet_Head;
            public Int32 LastTimeBtwReadSet;

            public InterfaceConfig.sParData MinTimeBtwReadSet_Head;
            public Int32 MinTimeBtwReadSet;

            public InterfaceConfig.sParData MaxTimeBtwReadSet_Head;
            public Int32 MaxTimeBtwReadSet;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetColl_Timers;
                MethodID.NumOfParams = 7;

                // The channel index is the only input; a Length of 4 matches the Int32 value that
                // follows the header.
                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                // The six timer values are outputs of 4 bytes each.
                LastTimeBtw2Read_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LastTimeBtw2Read_Head.Length = 4;

                MinTimeBtw2Read_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MinTimeBtw2Read_Head.Length = 4;

                MaxTimeBtw2Read_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MaxTimeBtw2Read_Head.Length = 4;

                LastTimeBtwReadSet_Head.Dir = InterfaceConfig.eDataDir.d_out;
                LastTimeBtwReadSet_Head.Length = 4;

                MinTimeBtwReadSet_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MinTimeBtwReadSet_Head.Length = 4;

                MaxTimeBtwReadSet_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MaxTimeBtwReadSet_Head.Length = 4;

                // The return value gets the d_ret direction rather than d_out.
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 4;

                // Preset to the same -1 that the wrapper returns on a failed transfer.
                Return_Data = -1;
            }
        }
        #endregion s_71603

        #region s_71604
        /// <summary>
        /// Smallest request shape here: one input header with its channel index, and one return
        /// header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71604
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData chIdx_Head;
            public Int32 chIdx_Data;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetColl_ResetTimers;
                MethodID.NumOfParams = 1;

                chIdx_Head.Dir = InterfaceConfig.eDataDir.d_in;
                chIdx_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = sizeof(byte);

                Return_Data = -1;
            }

        };
        #endregion s_71604

        #region s_71607

        /// <summary>
        /// Holds up to 30 multi-channel records inline. The 30 in SizeConst must stay in step with
        /// NumbOfMultiVectorsMC, which bounds the copy in GetVectMultiMC.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71607
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData NumbOfElements_Head;
            public int NumbOfElements;

            public InterfaceConfig.sParData OutElem_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public Collision.sCollBuffMultiChElem[] OutElem;

            public InterfaceConfig.sParData Return_Head;
            public int Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetColl_VectorMultiMC;
                MethodID.NumOfParams = 3;

                NumbOfElements_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfElements_Head.Length = 4;

                OutElem_Head.Dir = InterfaceConfig.eDataDir.d_out;
                OutElem_Head.Length = 1300;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                // Preset to -10. Because the value is negative, GetVectMultiMC copies nothing if
                // it survives the transfer.
                Return_Data = (int)-10;
            }

        };
        #endregion s_71607

        #region s_71608
        /// <summary>
        /// Carries up to 30 collision results inline, after a count header that tells how many of
        /// them are valid.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71608
        {
            public InterfaceConfig.sBuffData MethodID;

            public InterfaceConfig.sParData NumbOfElements_Head;
            public int NumbOfElements;
            public InterfaceConfig.sParData CollisionResult_Head;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public Collision.sSetCollMultiChElem[] CollisionResult;

            public InterfaceConfig.sParData Return_Head;
            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_SetColl_VectorMultiMC;
                MethodID.NumOfParams = 3;

                NumbOfElements_Head.Dir = InterfaceConfig.eDataDir.d_in;
                NumbOfElements_Head.Length = 4;

                CollisionResult_Head.Dir = InterfaceConfig.eDataDir.d_in;
                CollisionResult_Head.Length = 1;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;

                Return_Data = (int)-10;
            }

        };
        #endregion s_71608

        #region s_71609
        /// <summary>
        /// No per-parameter headers: after MethodID come the channel index, both node ids and two
        /// inline names. With CharSet.Unicode each name is 16 UTF-16 characters including the
        /// terminator, so longer names are cut when marshaled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71609
        {
            public InterfaceConfig.sBuffData MethodID;

            public int ChannelIndex;
            public int ID1;
            public int ID2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Name1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Name2;

            public Int32 Return_Data;

            public void Init()
            {
                // The id and name defaults set here are overwritten by SetNodeName before the
                // transfer; only the -1 in Return_Data remains.
                MethodID.MethodID = M_SetColl_NodeName;
                MethodID.NumOfParams = 3;
                ID1 = -1;
                ID2 = -1;
                Name1 = "";
                Name2 = "";
                Return_Data = -1;
            }

        };
        #endregion s_71609

        #region s_71610
        /// <summary>
        /// Headerless like s_71609: the channel index goes in, the offset id and offset group id
        /// come back, and the return code follows.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct s_71610
        {
            public InterfaceConfig.sBuffData MethodID;

            public int ChannelIndex;
            public int OffsetID;
            public int OffsetGroupID;

            public Int32 Return_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetColl_LastToolID;
                MethodID.NumOfParams = 3;
                // These -1 values reach the caller if a successful transfer does not write the
                // outputs.
                OffsetID = -1;
                OffsetGroupID = -1;
                Return_Data = -1;
            }

        };
        #endregion s_71610

    }
}
