/*
 * Sends channel-state requests to the controller and copies back the replies. Each public method
 * builds a fixed-layout struct and fills it with its Init method. Init writes the method ID and a
 * direction and byte length for every argument. The method then passes the struct to
 * Interface.TransferStatusData or Interface.TransferData. Only when that call returns true are the
 * reply fields copied into the caller's ref arguments and Return_Data returned. On failure the
 * method returns 0 and leaves the ref arguments as they were passed in.
 */
using VELRETORInternal;
using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    internal class StateSerialize
    {
        /// <summary>
        /// Method IDs, one per operation. The matching struct's Init copies each into
        /// MethodID.MethodID, and that number is what tells the receiving side which operation the
        /// buffer carries.
        /// </summary>
        static UInt32 M_GetChState = 70301;
        static UInt32 M_GetGCode = 70302;
        static UInt32 M_GetAllGCode = 70303;
        static UInt32 M_GetMCodes = 70304;
        static UInt32 M_GetChAllState = 70305;
        static UInt32 M_SetCreatePosLog = 70306;

        /// <summary>
        /// チャネルの状態取得
        /// </summary>
        /// <param name="ChNr">CHの番号</param>
        /// <param name="p">チャネルの状態</param>
        /// <returns>ストローク異常(COPYRRFE受け取り)/エラー(COPYRRFE受け取りできない)</returns>
        public static byte GetChState(int ChNr, ref State.tChState p)
        {
            // Request and reply use two different layouts. s_70301o adds the p slot after the
            // return value, so TransferStatusData here takes the request by value and the reply by
            // ref.
            s_70301i serializeIn = new s_70301i();
            s_70301o serializeOut = new s_70301o();
            // Both Init calls are needed. Without them the headers would carry zero IDs and
            // lengths, and the reply struct would have no descriptor for p.
            serializeIn.Init();
            serializeOut.Init();
            serializeIn.ChNr_Data = ChNr;

            // Init sets Return_Data to 0, so a returned 0 looks the same whether the transfer
            // failed or the reply itself carried 0.
            if (!Interface.TransferStatusData(serializeIn, ref serializeOut))
            {
                return 0;
            }
            // The whole tChState is copied over the caller's value, not merged field by field.
            p = serializeOut.p_Data;
            return serializeOut.Return_Data;
        }

        /// <summary>
        /// 現在値モーダルG コード
        /// </summary>
        /// <param name="ch">CHの数</param>
        /// <param name="gr">G CODEのグループの数または内包の場合はG CODEの数(0: G54.1 P1の場合)</param>
        /// <param name="gcode">該当するグループのモーダルG コード あるいは内包の場合は該当するチャンネルのG コード P の値
        /// G CODE P=0:未指定/P=1〜:指定あり ※主G CODEのInversionG CODE、ExactstopG CODEなどは含まない</param>
        /// <returns></returns>
        public static byte GetGCode(int ch, int gr, ref int gcode)
        {
            // One struct serves as both request and reply, so the caller's current gcode value is
            // also sent out before being overwritten with the reply.
            s_70302 serialize = new s_70302();
            serialize.Init();
            serialize.ch_Data = ch;
            serialize.gr_Data = gr;
            serialize.gcode_Data = gcode;

            // This is the only method in the class that uses TransferData rather than
            // TransferStatusData.
            if (!Interface.TransferData(ref serialize))
            {
                return 0;
            }
            gcode = serialize.gcode_Data;
            return serialize.Return_Data;
        }

        /// <summary>
        /// 現在の全グループのモーダルG codeを取得
        /// </summary>
        /// <param name="ch">CHの数</param>
        /// <param name="gcode">moodal G code一式</param>
        /// <returns></returns>
        public static byte GetAllGCode(int ch, ref State.ChGCode gcode)
        {
            s_70303 serialize = new s_70303();
            // Init also creates the GGroup array, so gcode_Data.GGroup is never null when the
            // struct is transferred.
            serialize.Init();
            serialize.ch_Data = ch;

            if (!Interface.TransferStatusData(ref serialize))
            {
                return 0;
            }
            // The caller's ChGCode is replaced whole, including its GGroup array reference. Any
            // array the caller allocated beforehand is dropped, not filled.
            gcode = serialize.gcode_Data;
            return serialize.Return_Data;
        }

        /// <summary>
        /// 現在のMコードを取得
        /// </summary>
        /// <param name="ChNr">CHの数</param>
        /// <param name="p">M コードのモーダルの状態 グループ単位</param>
        /// <returns></returns>
        public static byte GetMCodes(int ChNr, ref State.tMCode p)
        {
            s_70304 serializeIn = new s_70304();
            serializeIn.Init();
            serializeIn.ChNr_Data = ChNr;
            // As in GetGCode, the caller's tMCode goes out with the request. It is replaced by the
            // reply only on success.
            serializeIn.p_Data = p;

            if (!Interface.TransferStatusData(ref serializeIn))
            {
                return 0;
            }
            p = serializeIn.p_Data;
            return serializeIn.Return_Data;
        }

        /// <summary>
        /// ストロークリミットオーバー時に指定CHの状態を自動で取得
        /// </summary>
        /// <param name="iChNr">CHの番号</param>
        /// <param name="oState">チャネルの状態</param>
        /// <param name="oGCodes">チャネルのG code</param>
        /// <param name="oMCodes">チャネルのM code</param>
        /// <param name="oTimers">Timer c(使用していないシステムは0)</param>
        /// <returns>ストローク異常(COPYRRFE受け取り)/エラー(COPYRRFE受け取りできない)</returns>
        public static int GetChAllState(int iChNr, ref State.tChState oState, ref State.ChGCode oGCodes, ref State.tMCode oMCodes, ref TimersCounters.sTimersCounters oTimers)
        {
            // Channel state, G codes, M codes and timers all arrive in one transfer. The four ref
            // outputs are assigned together below.
            s_70305 serializeIn = new s_70305();
            serializeIn.Init();
            serializeIn.ChNr_Data = iChNr;
            // Returning before any assignment means a failed transfer never leaves the caller with
            // a mix of new and old outputs.
            if (!Interface.TransferStatusData(ref serializeIn))
            {
                return 0;
            }

            oState = serializeIn.State_Data;
            oGCodes = serializeIn.GCodes_Data;
            oMCodes = serializeIn.MCodes_Data;
            oTimers = serializeIn.Timers_Data;

            return serializeIn.Return_Data;
        }

        /// <summary>
        /// 位置DB作成コマンド発行
        /// </summary>
        /// <returns></returns>
        public static int SetCreatePosLog()
        {
            // This method takes no arguments. ChNr_Data is never set, so the request carries the
            // default value 0 in that slot.
            s_70306 serializeIn = new s_70306();
            serializeIn.Init();
            if (!Interface.TransferStatusData(ref serializeIn))
            {
                return 0;
            }

            return serializeIn.Return_Data;
        }

        #region 構造体 シリアライズ用
        /// <summary>
        /// Sequential layout makes field order the order the data is laid out for the receiver.
        /// Reordering or inserting fields in any of these structs shifts every later header and
        /// value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70301i
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ChNr_Head;    // Argument 1
            public int ChNr_Data;
            public InterfaceConfig.sParData Return_Head;    // Return Value
            public byte Return_Data;
            /// <summary>
            /// ChNr_Head.Length 4 is the size of the int ChNr_Data. Return_Head.Length 1 matches
            /// the byte Return_Data.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetChState;
                MethodID.NumOfParams = 3;
                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChNr_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70301o
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ChNr_Head;    // Argument 1
            public int ChNr_Data;
            public InterfaceConfig.sParData Return_Head;    // Return Value
            public byte Return_Data;
            public InterfaceConfig.sParData p_Head;    // Argument 2
            public State.tChState p_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetChState;
                MethodID.NumOfParams = 3;
                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChNr_Head.Length = 4;
                p_Head.Dir = InterfaceConfig.eDataDir.d_in;
                p_Head.Length = 176;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70302
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ch_Head;    // Argument 1
            public int ch_Data;
            public InterfaceConfig.sParData gr_Head;    // Argument 2
            public int gr_Data;
            public InterfaceConfig.sParData gcode_Head;    // Argument 3
            public int gcode_Data;
            public InterfaceConfig.sParData Return_Head;    // Return Value
            public byte Return_Data;
            /// <summary>
            /// Three int arguments, each declared with length 4, plus a one-byte return value.
            /// </summary>
            public void Init()
            {
                MethodID.MethodID = M_GetGCode;
                MethodID.NumOfParams = 4;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                gr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                gr_Head.Length = 4;
                gcode_Head.Dir = InterfaceConfig.eDataDir.d_in;
                gcode_Head.Length = 4;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70303
        {
            public InterfaceConfig.sBuffData MethodID;        // ﾒｿｯﾄﾞID NumberOfGroupG
            public InterfaceConfig.sParData ch_Head;        // [入]：ﾊﾟﾗﾒｰﾀ1（ｲﾝﾀ）
            /// <summary>
            /// Here the return header and value come before ch_Data, unlike the other structs. That
            /// placement is part of the layout, so it must be kept as is.
            /// </summary>
            public InterfaceConfig.sParData Return_Head;    // [戻り値]
            public byte Return_Data;        // [戻]：戻り値（ﾊﾞｲﾄ）
            public int ch_Data;
            public InterfaceConfig.sParData gcode_Head;        // [出]：ﾊﾟﾗﾒｰﾀ3（構造体）
            public State.ChGCode gcode_Data;

            public void Init()
            {
                MethodID.MethodID = M_GetAllGCode;
                MethodID.NumOfParams = 4;
                ch_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ch_Head.Length = 4;
                gcode_Head.Dir = InterfaceConfig.eDataDir.d_in;
                gcode_Head.Length = 144;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
                // The array length comes from Config.NumberOfGroupG, while the MarshalAs SizeConst
                // on ChGCode.GGroup uses State.NumberOfGroupG. The two constants are tied only by
                // whatever value each holds.
                gcode_Data.GGroup = new Int32[Config.NumberOfGroupG];
                gcode_Data.GGroup14_P = 0;
                gcode_Data.GGroup13_P = 0;
                gcode_Data.GGroup13_S = 0;
                gcode_Data.G92_S = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70304
        {
            public InterfaceConfig.sBuffData MethodID;        // ﾒｿｯﾄﾞID
            public InterfaceConfig.sParData ChNr_Head;        // [入]：ﾊﾟﾗﾒｰﾀ1（ｲﾝﾀ）
            public int ChNr_Data;
            public InterfaceConfig.sParData p_Head;            // [入]：ﾊﾟﾗﾒｰﾀ2（構造体）
            public State.tMCode p_Data;
            public InterfaceConfig.sParData Return_Head;    // [戻り値]
            public byte Return_Data;        // [戻]：戻り値（ﾊﾞｲﾄ）
            public void Init()
            {
                MethodID.MethodID = M_GetMCodes;
                MethodID.NumOfParams = 3;
                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChNr_Head.Length = 4;
                p_Head.Dir = InterfaceConfig.eDataDir.d_in;
                // 64 bytes is tMCode's sixteen int fields, MGR1 to MGR16, times 4 bytes each.
                p_Head.Length = 64;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                Return_Head.Length = 1;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70305
        {
            public InterfaceConfig.sBuffData MethodID;        // ﾒｿｯﾄﾞID
            public InterfaceConfig.sParData ChNr_Head;        // Argument 1
            public int ChNr_Data;
            public InterfaceConfig.sParData State_Head;        // Argument 2
            public State.tChState State_Data;
            public InterfaceConfig.sParData GCodes_Head;    // Argument 3
            public State.ChGCode GCodes_Data;
            public InterfaceConfig.sParData MCodes_Head;    // Argument 4
            public State.tMCode MCodes_Data;
            public InterfaceConfig.sParData Timers_Head;    // Argument 5
            public TimersCounters.sTimersCounters Timers_Data;
            public InterfaceConfig.sParData Return_Head;    // Return Value
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_GetChAllState;
                // Six parameters: the channel number in, four state blocks out, and the return
                // value.
                MethodID.NumOfParams = 6;
                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChNr_Head.Length = 4;
                // The four state blocks are marked d_out, which the other structs here do not use
                // for their reply data.
                State_Head.Dir = InterfaceConfig.eDataDir.d_out;
                State_Head.Length = 151;
                GCodes_Head.Dir = InterfaceConfig.eDataDir.d_out;
                GCodes_Head.Length = 144;
                MCodes_Head.Dir = InterfaceConfig.eDataDir.d_out;
                MCodes_Head.Length = 64;
                Timers_Head.Dir = InterfaceConfig.eDataDir.d_out;
                Timers_Head.Length = 40;
                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // The return length is 4 because Return_Data is an int here, unlike the byte
                // returned by GetChState, GetGCode, GetAllGCode and GetMCodes.
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        struct s_70306
        {
            public InterfaceConfig.sBuffData MethodID;
            public InterfaceConfig.sParData ChNr_Head;    // Argument 1
            public int ChNr_Data;
            public InterfaceConfig.sParData Return_Head;    // Return Value
            public int Return_Data;
            public void Init()
            {
                MethodID.MethodID = M_SetCreatePosLog;
                // The count is 1, and the ChNr header is still filled in with direction in and
                // length 4.
                MethodID.NumOfParams = 1;
                ChNr_Head.Dir = InterfaceConfig.eDataDir.d_in;
                ChNr_Head.Length = 4;

                Return_Head.Dir = InterfaceConfig.eDataDir.d_ret;
                // Like GetChAllState, this operation returns a four-byte int.
                Return_Head.Length = 4;
                Return_Data = 0;
            }
        }
        #endregion
    }
}
