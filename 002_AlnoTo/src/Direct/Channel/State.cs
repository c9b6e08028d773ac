using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AlnoTo.Direct.ToolManagement;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// チャネルのステータスクラス
    /// </summary>
    public class State
    {
        /// <summary>
        /// チャネルの状態取得
        /// </summary>
        /// <param name="ChNr">CHの番号</param>
        /// <param name="p">チャネルの状態</param>
        /// <returns>ストローク異常(COPYRRFE受け取り)/エラー(COPYRRFE受け取りできない)</returns>
        public static byte GetChState(int ChNr, ref tChState p)
        {
            return StateSerialize.GetChState(ChNr, ref p);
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
            return StateSerialize.GetGCode(ch, gr, ref gcode);
        }

        /// <summary>
        /// 現在の全グループのモーダルG codeを取得
        /// </summary>
        /// <param name="ch">CHの数</param>
        /// <param name="gcodes">moodal G code一式</param>
        /// <returns></returns>
        public static byte GetAllGCode(int ch, ref ChGCode gcodes)
        {
            return StateSerialize.GetAllGCode(ch, ref gcodes);
        }

        /// <summary>
        /// 現在のMコードを取得
        /// </summary>
        /// <param name="ChNr">CHの数</param>
        /// <param name="p">M コードのモーダルの状態 グループ単位</param>
        /// <returns></returns>
        public static byte GetMCodes(int ChNr, ref tMCode p)
        {
            return StateSerialize.GetMCodes(ChNr, ref p);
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
        public static int GetChAllState(int iChNr, ref tChState oState, ref ChGCode oGCodes, ref tMCode oMCodes, ref TimersCounters.sTimersCounters oTimers)
        {
            return StateSerialize.GetChAllState(iChNr, ref oState, ref oGCodes, ref oMCodes, ref oTimers);
        }

        /// <summary>
        /// 位置DB作成コマンド発行
        /// </summary>
        /// <returns></returns>
        public static int SetCreatePosLog()
        {
            return StateSerialize.SetCreatePosLog();
        }

        #region 列挙子
        /// <summary>
        /// NC指令 eNcInst1(pChNf1Priority1)
        /// </summary>
        [Flags]
        public enum tChNc1 : uint
        {
            /// <summary>M1 コードサイン</summary>
            M1STB = 0x00000001,
            /// <summary>M2 コードサイン</summary>
            M2STB = 0x00000002,
            /// <summary>M3 コードサイン</summary>
            M3STB = 0x00000004,
            /// <summary>M4 コードサイン</summary>
            M4STB = 0x00000008,
            /// <summary>M5 コードサイン</summary>
            M5STB = 0x00000010,
            /// <summary>M6 コードサイン</summary>
            M6STB = 0x00000020,
            /// <summary>M7 コードサイン</summary>
            M7STB = 0x00000040,
            /// <summary>M8 コードサイン</summary>
            M8STB = 0x00000080,
            /// <summary>システムM コードサイン ブロック終了にて0</summary>
            SSTB = 0x00000100,
            /// <summary>工具機能 非モーダル</summary>
            TSTB = 0x00000200,
            /// <summary>補助機能1 非モーダル</summary>
            AUX1STB = 0x00000400,
            /// <summary>補助機能2 非モーダル</summary>
            AUX2STB = 0x00000800,
            /// <summary>補助機能3 非モーダル</summary>
            AUX3STB = 0x00001000,
            /// <summary>準備機能 非モーダル</summary>
            GSTB = 0x00002000,
            /// <summary>バックグランド解析中 停電時パス演算中</summary>
            BKBUF = 0x00004000,
            /// <summary>ブロックストップ要求表示 文字列を空白続けで入力しても1</summary>
            STPREQ = 0x00008000,
            /// <summary>アラーム 保護アラーム、プログラムエラー、セットアップ異常</summary>
            ALRM = 0x00010000,
            /// <summary>業界線機能実行中信号表示</summary>
            OPMES = 0x00020000,
            /// <summary>対話中</summary>
            INTD = 0x00040000,
            /// <summary>プログラムWait中やM定型マクロのブロックストップ中</summary>
            WTNG = 0x00080000,
            /// <summary>干渉チェック</summary>
            ITFCHK = 0x00100000,
            /// <summary>干渉チェック警報中</summary>
            ITFALM = 0x00200000,
            /// <summary>座標拡張第1バイト</summary>
            CSURFS = 0x00400000,
            /// <summary>ポリゴン旋削中</summary>
            POLYT = 0x00800000,
            /// <summary>インチ系信号</summary>
            INCH = 0x01000000,
            /// <summary>手動パルス発生器信号</summary>
            HSHP = 0x02000000,
            /// <summary>主軸応答信号</summary>
            CSACK = 0x04000000,
            /// <summary>工作物原点計測中</summary>
            WPCNT = 0x08000000,
            /// <summary>EGB</summary>
            EGBMD = 0x10000000,
            /// <summary>BRT 起動から復帰位置調整、P点位置調整、ザグリ動作を 全て行い、指令されていたブロックを再生中にアクティブに なる。</summary>
            RTRFIN = 0x20000000
        }

        /// <summary>
        /// NC指令 eNcInst2(pChNf2Priority1)
        /// </summary>
        [Flags]
        public enum tChNc2 : uint
        {
            /// <summary>内部パス演算停止中 先読み中断中</summary>
            IPSTP = 0x00000001,
            /// <summary>可変リードネジ切りでネジ切り未完了</summary>
            IPEPTY = 0x00000002,
            /// <summary>先読み停止要求</summary>
            CBFR = 0x00000004,
            /// <summary>オーバライドがかかっていない状態</summary>
            OVDIS = 0x00000008,
            /// <summary>NCでのネジ切り中</summary>
            THRD = 0x00000010,
            /// <summary>通常ネジ切り中</summary>
            THRDC = 0x00000020,
            /// <summary>タップサイクル</summary>
            TAP = 0x00000040,
            /// <summary>リジッドタップサイクル</summary>
            RTAP = 0x00000080,
            /// <summary>参照点復帰指令中 解析かかっている</summary>
            REFPG = 0x00000100,
            /// <summary>ドエル中</summary>
            DWELL = 0x00000200,
            /// <summary>機械外部スキップ</summary>
            SKIP = 0x00000400,
            /// <summary>UVWローテーション修正起動中</summary>
            FREV = 0x00000800,
            /// <summary>引き戻し中</summary>
            POSCHK = 0x00001000,
            /// <summary>チョッピング指令起動中 システムパラメータによりて有効</summary>
            CHOP = 0x00002000,
            /// <summary>チャージング指令起動中 システムパラメータによ りて有効</summary>
            CHARP = 0x00004000,
            /// <summary>工具長自動計測移動中</summary>
            TLLE = 0x00008000,
            /// <summary>角度軸勝手処理の解析中</summary>
            NOANGCA = 0x00010000,
        }

        /// <summary>
        /// NC指令 eNcInst3(pChNf3Priority1)
        /// </summary>
        [Flags]
        public enum tChNc3 : uint
        {
            /// <summary>サイクルスタート</summary>
            START = 0x00000001,
            /// <summary>フィードホールド</summary>
            STOP = 0x00000002,
            /// <summary>ジョグ</summary>
            JOG = 0x00000004,
            /// <summary>インクリメンタル</summary>
            INCR = 0x00000008,
            /// <summary>マニュアルハンドル</summary>
            HNDL = 0x00000010,
            /// <summary>参照点復帰</summary>
            REFP = 0x00000020,
            /// <summary>プログラム編集</summary>
            EDIT = 0x00000040,
            /// <summary>プログラムオートスタート</summary>
            AUTO = 0x00000080,
            /// <summary>MDI</summary>
            MDI = 0x00000100,
            /// <summary>オプションストップ</summary>
            FLCK = 0x00000200,
            /// <summary>手動任意送り</summary>
            TAXF = 0x00000400,
            /// <summary>軸単位送り</summary>
            TRGAF = 0x00000800,
            /// <summary>工具長補正量直接入力</summary>
            TTCRF = 0x00001000,
            /// <summary>逆プログラム実行</summary>
            TBLB = 0x00002000,
            /// <summary>絶対値ロスト状態の保持</summary>
            ABSOFF = 0x00004000,
            /// <summary>テスト運転モード</summary>
            TEST = 0x00008000,
            /// <summary>ミラーイメージ</summary>
            MCHLK = 0x00010000,
            /// <summary>ドライラン</summary>
            DRYRN = 0x00020000,
            /// <summary>プログラム再スタートとプログラム復帰とプログラム検索</summary>
            BKRST = 0x00040000,
            /// <summary>プログラム復帰移動中</summary>
            BKRET = 0x00080000,
            /// <summary>手動割り込み移動中</summary>
            AHND = 0x00100000,
            /// <summary>回転座標系上での座標軸の任意方向送り中</summary>
            WMCAXF = 0x00200000,
            /// <summary>角度軸勝手処理を行わない</summary>
            NOANGCR = 0x00400000
        }

        /// <summary>
        /// NC指令 eNcInst2Plc(pChNf2Plc)
        /// </summary>
        [Flags]
        public enum tChPlc2 : uint
        {
            /// <summary>プログラム単独復帰</summary>
            SGLBK = 0x00000001,
            /// <summary>条件付きスキップ信号</summary>
            CNDSP = 0x00000002,
            /// <summary>テスト運転</summary>
            TEST = 0x00000004,
            /// <summary>ミラーイメージ（鏡像）</summary>
            MLCK = 0x00000008,
            /// <summary>ドライラン</summary>
            DRRUN = 0x00000010,
            /// <summary>プログラム再スタート、プログラム復帰、プログラム検索</summary>
            BKRST = 0x00000020,
            /// <summary>プログラム復帰移動中</summary>
            BKRET = 0x00000040,
            /// <summary>オプションストップ</summary>
            FLCK = 0x00000080,
            /// <summary>絶対値ロスト状態</summary>
            ABSOFF = 0x00000100,
            /// <summary>条件付きスキップ中(N個中の該当有りの２進数表示)</summary>
            CNDBK_1 = 0x00000200,
            /// <summary>〃</summary>
            CNDBK_2 = 0x00000400,
            /// <summary>〃</summary>
            CNDBK_3 = 0x00000800,
            /// <summary>〃</summary>
            CNDBK_4 = 0x00001000,
            /// <summary>〃</summary>
            CNDBK_5 = 0x00002000,
            /// <summary>〃</summary>
            CNDBK_6 = 0x00004000,
            /// <summary>〃</summary>
            CNDBK_7 = 0x00008000,
            /// <summary>〃</summary>
            CNDBK_8 = 0x00010000,
            /// <summary>条件付きスキップ中のかぶりをマスクする用</summary>
            /// <remarks>（CNDBK_1〜8を２進数ORする事により該当するビットを取得する。該当ない場合は0）</remarks>
            CNDBK = (CNDBK_1 | CNDBK_2 | CNDBK_3 | CNDBK_4 |
                    CNDBK_5 | CNDBK_6 | CNDBK_7 | CNDBK_8)
        }

        /// <summary>
        /// ロボットパラメータ姿勢列挙子
        /// </summary>
        [Flags]
        public enum t_robot_posture : int
        {
            /// <summary>左手系</summary>
            ShoulderLeft = 0x4,
            /// <summary>Elbow +（上手系）</summary>
            ElbowUp = 0x2,
            /// <summary>Wrist +（反転）</summary>
            Handflip = 0x1,
            /// <summary>オフセットで 腕の3,4,5軸の反転方法、腕のジョイント選択 を固定する</summary>
            ShoulderDisbaled = 0x40,
            /// <summary>オフセットで 腕 ジョイント選択を 固定する。つまり 多回転するが無効のみとなり 表示は省略化</summary>
            ElbowDisabled = 0x20,
            /// <summary>オフセットでリスト の反転方法を 固定する</summary>
            WristleDisabled = 0x10
        }

        /// <summary>
        /// 対話ダイアログのボタン結果
        /// </summary>
        public enum eDlgBtnResult : sbyte
        {
            /// <summary>初期状態</summary>
            Init = -2,
            /// <summary>未定義</summary>
            NotDefined = -1,
            /// <summary>閉じた</summary>
            Closed = 0,
            /// <summary>はい</summary>
            BtnYes = 1,
            /// <summary>いいえ</summary>
            BtnNo = 2
        }

        /// <summary>
        /// 現在値モーダルG コードグループ数
        /// </summary>
        public const int NumberOfGroupG = 35;

        /// <summary>
        /// チャネルの状態
        /// </summary>
        public struct tChState
        {
            /// <summary>送り速度単位位置歪 インクリメンタルﾓｰﾄﾞ指令無しは0u</summary>
            public double IncrVal;
            /// <summary>F command送り速度指令値</summary>
            public double SetFeed;
            /// <summary>% 送り速度指令値</summary>
            public double ActFeed;
            /// <summary>% F オーバライド</summary>
            public int FOverride;
            /// <summary>R オーバライド</summary>
            public int ROverride;
            /// <summary>現在值® ユーザーNC指令1(R,X)</summary>
            public tChNc1 CN_1;
            /// <summary>現在值® ユーザーNC指令2(R,X)</summary>
            public tChNc2 CN_2;
            /// <summary>現在值® ユーザーNC指令3(R,X)</summary>
            public tChNc3 CN_3;
            /// <summary>現在值® ユーザーNC指令2 PLc</summary>
            public tChPlc2 CP_2;
            /// <summary>eCH State3 ジョグ</summary>
            public byte Jog;
            /// <summary>インクリメンタル</summary>
            public byte Incr;
            /// <summary>ハンドル</summary>
            public byte Hndl;
            /// <summary>参照点復帰</summary>
            public byte Ref;
            /// <summary>サブプログラム実行</summary>
            public byte Sbex;
            /// <summary>MDI</summary>
            public byte Mdi;
            /// <summary>メモリ運転</summary>
            public byte Aut;
            /// <summary>エディット</summary>
            public byte Edit;
            /// <summary>サイクルスタート</summary>
            public byte Start;
            /// <summary>フィードホールド</summary>
            public byte Stop;
            /// <summary>現在工具番号</summary>
            public int ToolNumber;
            /// <summary>長さ摩耗量番号</summary>
            public int iLengthCorrCell;
            /// <summary>半径摩耗量番号</summary>
            public int iRadiusCorrCell;
            /// <summary>現在ＳＰ指定（物理軸番号）</summary>
            public int ActSpindlePhys;
            /// <summary>現在ＳＰ指定（論理軸番号）</summary>
            public int ActSpindleLog;
            /// <summary>WAIT 中 0:なし 1〜:WAITの指定軸+1（内部文字）</summary>
            public int Wait;
            /// <summary>eNC指令値表示状態 切り換え指令</summary>
            public byte Move;
            /// <summary>eNC指令値表示状態 フィード指令の</summary>
            public byte Fin;
            /// <summary>eNC指令値表示状態 ポジション指令</summary>
            public byte Pos;
            /// <summary>eNC指令値表示状態 オーバライド禁止</summary>
            public byte DisOvr;
            /// <summary>eNC指令値表示状態 1 対話中</summary>
            public byte INTD;
            /// <summary>eNC指令値表示状態 1 フィードホールド中</summary>
            public byte HOLD;
            /// <summary>eNC指令値表示状態 2 テスト運転</summary>
            public byte TEST;
            /// <summary>eNC指令値表示状態 3 ミラーイメージ</summary>
            public byte MLOCK;
            /// <summary>eNC指令値表示状態 3 ドライラン</summary>
            public byte DRYRUN;
            /// <summary>eNC指令値表示状態 4 オプションストップ</summary>
            public byte FLOCK;
            /// <summary>eNC指令値表示状態 主軸回転</summary>
            public byte MmRot;
            /// <summary>補正座標系選択情報 補正座標値（X 軸）</summary>
            public int SecCorrX;
            /// <summary>補正座標系選択情報 補正座標値（Y 軸）</summary>
            public int SecCorrY;
            /// <summary>補正座標系選択情報 補正座標値（Z 軸）</summary>
            public int SecCorrZ;
            /// <summary>eTL工具長測定</summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool TLCalibrate;
            /// <summary>eTL 物理軸番号</summary>
            public byte TLSpSel;
            /// <summary>eWP 工作物原点計測</summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool WPCalibrate;
            /// <summary>eWP 物理軸番号</summary>
            public byte WPSpSel;
            /// <summary>補正情報実オフセット 状態 番号</summary>
            public int OffsetNo;
            /// <summary>補正情報 タッチマスク</summary>
            public int TouchMask;
            /// <summary>補正情報 補正半径量</summary>
            public double ToolRadius;
            /// <summary>補正情報 工具位置補正方向</summary>
            public byte QValue;
            /// <summary>座標回転物理軸番号１ 謎</summary>
            public sbyte BasicRotLogAx1;
            /// <summary>座標回転物理軸番号２ 〃</summary>
            public sbyte BasicRotLogAx2;
            /// <summary>座標回転の座標軸１ 〃</summary>
            public sbyte BasisAxis1;
            /// <summary>座標回転の座標軸２ 〃</summary>
            public sbyte BasisAxis2;
            /// <summary>円筒上の変換の実行状態 -1:円筒上の変換が無効</summary>
            public sbyte CylPolState;
            /// <summary>座標回転の回転角度 度単位</summary>
            public double BasicRotVal;
            /// <summary>CDG 円筒補間補正に用いる内周・外周直径</summary>
            public double CylindricalSize;
            /// <summary>eCH ブロック再生・探し出し実行状態</summary>
            public BlockSearch.BlockSearchState BlockSrchState;
            /// <summary>パス解析済み先読みベクトルデータ有無</summary>
            public uint GraphBuffCount;
            /// <summary>パス解析済み先読みベクトルデータ内最終ベクトルデータの通し番号</summary>
            public uint GraphBuffVectorId;
            /// <summary>ベクトルカウンタの消去要求状態</summary>
            public ushort GraphBuffClearCounter;
            /// <summary>eFS ワーク情報</summary>
            public sbyte SyncWait;
            /// <summary>eFS 自動後退移動中</summary>
            public sbyte RetractRun;
            /// <summary>オフセット値が適用されている事を示すフラグ</summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool IsRobotOffset;
            /// <summary>現在のロボットパラメータ姿勢（フラグの組合せ）</summary>
            public t_robot_posture Robot_Posture;
            /// <summary>任意TCPの特異点からの距離 X軸</summary>
            public double Robot_SingularDistanceX;
            /// <summary>任意TCPの特異点からの距離 Y軸</summary>
            public double Robot_SingularDistanceY;
            /// <summary>任意TCPの特異点からの距離 Z軸</summary>
            public double Robot_SingularDistanceZ;
            /// <summary>座標オフセットグループ番号</summary>
            public int RobotOffsetGroupNum;
            /// <summary>対話ダイアログメッセージ送信要求</summary>
            public sbyte IntdDlgMsgRequest;
            /// <summary>対話ダイアログメッセージ結果</summary>
            public eDlgBtnResult IntdDlgMsgResult;
            /// <summary>自動リトレース実行中</summary>
            public sbyte AUTORetraceEnbaled;
            /// <summary>現在工具の寿命状態</summary>
            public ToolTable.eLifeSt ActToolLifeSt;
            /// <summary>現在工具の最低航続寿命</summary>
            public ushort ActToolRemainLife;
            /// <summary>現在工具グループの残りの有効予備工具数</summary>
            public short NoOfRemainSisterTools;

            /// <summary>モードがNULLかどうか確認</summary>
            /// <returns>true:null false:ヌルじゃない</returns>
            public Boolean IsModeNull()
            {
                return (CN_3 & (tChNc3.JOG | tChNc3.INCR | tChNc3.HNDL | tChNc3.REFP | tChNc3.EDIT | tChNc3.AUTO | tChNc3.MDI)) == 0;
            }

            /// <summary>モードがマニュアルかどうか確認（ジョグ、インクリメンタル、ハンドル）</summary>
            /// <returns>true:マニュアル false:マニュアルじゃない</returns>
            public Boolean IsModeManual()
            {
                return (CN_3 & (tChNc3.JOG | tChNc3.INCR | tChNc3.HNDL)) == tChNc3.JOG || (CN_3 & tChNc3.INCR) == tChNc3.INCR || (CN_3 & tChNc3.HNDL) == tChNc3.HNDL;
            }

            /// <summary>軸の向きが斜めかどうか確認 </summary>
            /// <returns>true:斜め false:斜めじゃない</returns>
            public Boolean IsSlantAxes
            {
                get { return (CN_2 & tChNc2.NOANGCA) == 0; }
            }
        }

        /// <summary>eNcBuffChInterPath point, Max Path(MAX_INTER_PATH+1), Path point group</summary>
        public struct tChGCode
        {
            /// <summary>主G codeモーダルの状態 グループ単位</summary>
            /// <remarks>P値ありG codeは含まない</remarks>
            [MarshalAs(UnmanagedType.ByValArray,SizeConst=NumberOfGroupG)]
            public int_array GGroup;
            /// <summary>G05.1Q　P指定G codeの現在モード指示</summary>
            public int GGroup14_P;
            /// <summary>現在のG13領域制限G code S指定モード指示</summary>
            public int GGroup13_S;
            /// <summary>現在のG13領域制限G code P指定モード指示</summary>
            public int GGroup13_P;
            /// <summary>現在のG92 座標系シフト S指定モード指示 結果はローカルチャネルのチャンネル番号を指示</summary>
            public int G92_S;
            public void Init(){
            }
            [StructLayout(LayoutKind.Sequential,Size=4 * 35)]
            [UnsafeValueType]
            public struct int_array
            {
                public int FixedElementField;
            }
        }
        
        /// <summary>
        /// チャネルのG code
        /// </summary>
        public struct ChGCode
        {
            /// <summary>主G codeモーダルの状態 グループ単位</summary>
            /// <remarks>ゼロ付きG codeは含まない</remarks>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=NumberOfGroupG)]
            public Int32[] GGroup;
            
            /// <summary>G05.1Q ゼロ付きG codeの現在モード指示</summary>
            public Int32 GGroup14_P;
            /// <summary>現在のG13領域制限G code S指定モード指示</summary>
            public Int32 GGroup13_S;
            /// <summary>現在のG13領域制限G code P指定モード指示</summary>
            public Int32 GGroup13_P;
            /// <summary>現在のG92 座標系シフト S指定モード指示 結果はローカルチャネルのチャンネル番号を指示</summary>
            public Int32 G92_S;

            public void Init()
            {
                GGroup = new Int32[NumberOfGroupG];
            }
        }
        
        /// <summary>
        /// チャネルのM code
        /// </summary>
        public struct tMCode
        {
            /// <summary>Currently active M codes for group 1 and its line number MGRnThe program line number of the block containing the Most Recent M code generated in this group. Line numbers start with 1 and increment sequentially.</summary>
            public int MGR1;
            /// <summary>Currently active M codes for group 2~ MGRn</summary>
            public int MGR2;
            /// <summary>eNCM 〃～ 3</summary>
            public int MGR3;
            /// <summary>eNCM 〃～ 4</summary>
            public int MGR4;
            /// <summary>eNCM 〃～ 5</summary>
            public int MGR5;
            /// <summary>eNCM 〃～ 6</summary>
            public int MGR6;
            /// <summary>eNCM 〃～ 7</summary>
            public int MGR7;
            /// <summary>eNCM 〃～ 8</summary>
            public int MGR8;
            /// <summary>eNCM 〃～ 9</summary>
            public int MGR9;
            /// <summary>eNCM 〃～ 10</summary>
            public int MGR10;
            /// <summary>eNCM 〃～ 11</summary>
            public int MGR11;
            /// <summary>eNCM 〃～ 12</summary>
            public int MGR12;
            /// <summary>eNCM 〃～ 13</summary>
            public int MGR13;
            /// <summary>eNCM 〃～ 14</summary>
            public int MGR14;
            /// <summary>eNCM 〃～ 15</summary>
            public int MGR15;
            /// <summary>eNCM 〃 16</summary>
            public int MGR16;
        }
        #endregion
    }
}
