using VELRETORInternal;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// 画面レイアウトデータクラス
    /// </summary>
    public class Programs
    {
        /// <summary>
        /// ブロック登録
        /// </summary>
        /// <param name="ch">CH番号</param>
        /// <param name="block">登録ブロック</param>
        /// <returns></returns>
        /// <exception cref="Exception">例外</exception>
        public static byte SetBlock(int ch, string block)
        {
            return ProgramsSerialize.SetBlock(ch, block);
        }

        /// <summary>
        /// プログラム表示設定
        /// </summary>
        /// <param name="ch">CH番号</param>
        /// <param name="aut">AUTOの種類</param>
        /// <param name="path">プログラムファイルフォルダのパス名称</param>
        /// <param name="filename">プログラムファイルの名称</param>
        /// <param name="ext">プログラムファイルの拡張子</param>
        /// <returns></returns>
        /// <exception cref="Exception">例外</exception>
        public static int SetProgram(int ch, int aut, [MarshalAs(UnmanagedType.LPWStr)] string path, [MarshalAs(UnmanagedType.LPWStr)] string filename, [MarshalAs(UnmanagedType.LPWStr)] string ext)
        {
            return ProgramsSerialize.SetProgram(ch, aut, path, filename, ext);
        }

        /// <summary>
        /// レベル順プログラム名取得
        /// </summary>
        /// <param name="ch">CH番号</param>
        /// <param name="aut">AUTOの種類</param>
        /// <param name="level">プログラムレベル</param>
        /// <param name="program">プログラム名</param>
        /// <param name="CharNumber">繰り返し開始ブロック行番号</param>
        /// <param name="repeatNumber">繰り返し回数</param>
        /// <param name="listEn">繰り返し回数有効／無効</param>
        /// <param name="oBracket">ブラケットレベル</param>
        /// <param name="oDrillCycleIternumb">ドリル反復回数</param>
        /// <returns></returns>
        /// <exception cref="Exception">例外</exception>
        public static int GetPrgAndLevel(int ch, int aut, ref int level, ref string program, ref int CharNumber,
            ref int repeatNumber, ref bool listEn, ref int oBracket, ref int oDrillCycleIternumb)
        {
            return ProgramsSerialize.GetPrgAndLevel(ch, aut, ref level, ref program, ref CharNumber, ref repeatNumber, ref listEn, ref oBracket, ref oDrillCycleIternumb);
        }

        /// <summary>
        /// レベル指定プログラム名取得
        /// </summary>
        /// <param name="ch">CH番号</param>
        /// <param name="aut">AUTOの種類</param>
        /// <param name="level">プログラムレベル</param>
        /// <param name="program">プログラム名</param>
        /// <param name="CharNumber">繰り返し開始ブロック行番号</param>
        /// <param name="repeatNumber">繰り返し回数</param>
        /// <param name="listEn">繰り返し回数有効／無効</param>
        /// <param name="oBracket">ブラケットレベル</param>
        /// <returns></returns>
        /// <exception cref="Exception">例外</exception>
        public static int GetPrgName(int ch, int aut, int level, ref string program, ref int CharNumber,
            ref int repeatNumber, ref bool listEn, ref int oBracket)
        {
            return ProgramsSerialize.GetPrgName(ch, aut, level, ref program, ref CharNumber, ref repeatNumber, ref listEn, ref oBracket);
        }

        /// <summary>
        /// マクロレベル値指定取得
        /// </summary>
        /// <param name="ch">CH番号</param>
        /// <param name="aut">AUTOの種類</param>
        /// <param name="number">指定のレベル</param>
        /// <returns></returns>
        public static int GetMacroLevelValue(int ch, int aut, ref int number)
        {
            return ProgramsSerialize.GetMacroLevelValue(ch, aut, ref number);
        }

        /// <summary>
        /// アラーム値位置情報
        /// </summary>
        /// <param name="ch">CH番号</param>
        /// <param name="level">プログラムレベル</param>
        /// <param name="pos">表示位置</param>
        /// <returns></returns>
        /// <exception cref="Exception">例外</exception>
        public static bool GetAlarmValuePos(int ch, ref int level, ref int pos)
        {
            return ProgramsSerialize.GetAlarmValuePos(ch, ref level, ref pos);
        }

        /// <summary>
        /// メッセージ値位置情報
        /// </summary>
        /// <param name="ch">チャネル</param>
        /// <param name="mode">プログラム情報</param>
        /// <param name="value">表示記号, 表示番号</param>
        /// <param name="level">レベル</param>
        /// <param name="posstart"> 表示位置の開始位置</param>
        /// <param name="posend">表示位置の終了位置</param>
        /// <returns></returns>
        public static bool GetMsgValuePos(SByte ch, SByte mode, ref Int16 value, ref Byte level, ref int posstart, ref int posend)
        {
            return ProgramsSerialize.GetMsgValuePos(ch, mode, ref value, ref level, ref posstart, ref posend);
        }

        /// <summary>
        /// メッセージ値文字情報
        /// </summary>
        /// <param name="ch">チャネル</param>
        /// <param name="mode">プログラム情報</param>
        /// <param name="value">表示記号, 表示番号</param>
        /// <param name="level">レベル</param>
        /// <param name="oText">メッセージ</param>
        /// <returns></returns>
        public static bool GetMsgValueText(SByte ch, SByte mode, ref Int16 value, ref Byte level, ref string oText)
        {
            return ProgramsSerialize.GetMsgValueText(ch, mode, ref value, ref level, ref oText);
        }

        /// <summary>
        /// エラーライン情報取得
        /// </summary>
        /// <param name="ch">チャネル</param>
        /// <param name="mode">エラー発生プログラム情報</param>
        /// <param name="level">エラー発生レベル</param>
        /// <param name="lineStartPos">該当ブロックの表示先頭位置</param>
        /// <param name="charPos">エラー発生の表示開始位置</param>
        /// <param name="charPosLength">エラー発生の表示終了位置</param>
        /// <returns>取得処理成功/失敗</returns>
        /// <exception cref="Exception">例外</exception>
        public static bool GetErrorLineInfo(SByte ch, ref ProgState mode, ref SByte level,
            ref int lineStartPos, ref int charPos, ref int charPosLength)
        {
            return ProgramsSerialize.GetErrorLineInfo(ch, ref mode, ref level, ref lineStartPos, ref charPos, ref charPosLength);
        }

        #region 列挙子

        /// <summary>プログラム状態</summary>
        public enum ProgState : sbyte
        {
            /// <summary>なし</summary>
            None = -1,
            /// <summary>MDI</summary>
            MDI = 0,
            /// <summary>AUTO</summary>
            Auto = 1,
            /// <summary>EXT</summary>
            SBex = 2
        }
        #endregion

        #region 構造体
        /// <summary>
        /// MDI/AUTOのプログラムブロック情報(１レベル分)
        /// </summary>
        public struct RunPrgProp
        {
            /// <summary>プログラム名</summary>
            public string ProgramName;
            /// <summary>CN-893E繰り返し開始ブロック</summary>
            public int ProgramCharNumber;
            /// <summary>現在の繰り返し回数</summary>
            public int ProgramRepeatNumber;
            /// <summary>繰り返し行有効/無効</summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool ProgramEnList;
            /// <summary>ブラケットレベル</summary>
            public int ProgramBracketLevel;
        }

        /// <summary>
        /// チャネルのMDI/AUTOプログラム情報
        /// </summary>
        public struct RunPrgChAutMDI
        {
            /// <summary>MDI/AUTOプログラムブロック情報(レベルの数だけ)</summary>
            public List<RunPrgProp> PrgList;
            /// <summary>プログラムレベル</summary>
            public int ProgramLevel;
            /// <summary>ＮＣフレーム用レベル（読み込み用）常に０</summary>
            public int ProgramRun;
            /// <summary>プログラムネスティングレベル</summary>
            public int MacroLevel;
            /// <summary>MacroLevel数分</summary>
            public int IterNumber;
        }

        /// <summary>
        /// メッセージの表示位置
        /// </summary>
        public struct RunPrgMsgPos
        {
            /// <summary> メッセージ 値 </summary>
            public Int16 MsgValue;
            /// <summary> メッセージ レベル </summary>
            public Int16 MsgLevel;
            /// <summary> メッセージ 開始位置 </summary>
            public int MsgPosStart;
            /// <summary> メッセージ 終了位置 </summary>
            public int MsgPosEnd;
        }

        /// <summary>
        /// メッセージのText表示
        /// </summary>
        public struct RunPrgMsgText
        {
            /// <summary> メッセージ 値 </summary>
            public int MsgValue;
            /// <summary> メッセージ Text情報 </summary>
            public string MsgText;
        }

        /// <summary>
        /// エラーが発生した行の情報
        /// </summary>
        public struct RunPrgErrLinePos
        {
            /// <summary>プログラム名称</summary>
            public string ProgName;
            /// <summary>プログラム状態</summary>
            public ProgState State;
            /// <summary>表示先頭位置</summary>
            public int ErrLineStartPos;
            /// <summary>表示開始位置</summary>
            public int ErrCharPos;
            /// <summary>表示文字数</summary>
            public int ErrCharCount;
        }
        #endregion
    }
}
