using System;
using System.Runtime.InteropServices;

namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// 工具摩耗量（フライス加工(フライス盤)）クラス
    /// </summary>
    public class ToolCompMill
    {
        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の一括取得
        /// </summary>
        /// <remarks>参考　Ver152GeomWear C#</remarks>
        /// <param name="iChIndex">チャネルインデックス</param>
        /// <param name="iOffsetIndex">オフセットインデックス</param>
        /// <param name="oLGeom">長さ摩耗量-工具長</param>
        /// <param name="oLWear">長さ摩耗量-摩耗量</param>
        /// <param name="oRGeom">半径摩耗量-工具長</param>
        /// <param name="oRWear">半径摩耗量-摩耗量</param>
        /// <param name="oQValue">補正情報</param>
        /// <returns>0:成功 -1:失敗 情報取得不可</returns>
        public delegate int GetAll_Callback(int iChIndex, int iOffsetIndex, ref double oLGeom, ref double oLWear, ref double oRGeom, ref double oRWear, ref byte oQValue);

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の長さ摩耗量-工具長を取得
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">取得情報</param>
        /// <returns></returns>
        public static int GetLGeom(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolCompMillSerialize.GetToolOffsetMill_LGeom(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の長さ摩耗量-工具長を設定
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">設定情報</param>
        /// <returns></returns>
        public static int SetLGeom(int chIndex, int offsetIndex, double Value)
        {
            return ToolCompMillSerialize.SetToolOffsetMill_LGeom(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の長さ摩耗量-摩耗量を取得
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">取得情報</param>
        /// <returns></returns>
        public static int GetLWear(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolCompMillSerialize.GetToolOffsetMill_LWear(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の長さ摩耗量-摩耗量を設定
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">設定情報</param>
        /// <returns></returns>
        public static int SetLWear(int chIndex, int offsetIndex, double Value)
        {
            return ToolCompMillSerialize.SetToolOffsetMill_LWear(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の半径摩耗量-工具長を取得
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">取得情報</param>
        /// <returns></returns>
        public static int GetRGeom(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolCompMillSerialize.GetToolOffsetMill_RGeom(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の半径摩耗量-工具長を設定
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">設定情報</param>
        /// <returns></returns>
        public static int SetRGeom(int chIndex, int offsetIndex, double Value)
        {
            return ToolCompMillSerialize.SetToolOffsetMill_RGeom(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の半径摩耗量-摩耗量を取得
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">取得情報</param>
        /// <returns></returns>
        public static int GetRWear(int chIndex, int offsetIndex, ref double Value)
        {
            return ToolCompMillSerialize.GetToolOffsetMill_RWear(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の半径摩耗量-摩耗量を設定
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">設定情報</param>
        /// <returns></returns>
        public static int SetRWear(int chIndex, int offsetIndex, double Value)
        {
            return ToolCompMillSerialize.SetToolOffsetMill_RWear(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の補正情報を取得
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">取得情報</param>
        /// <returns></returns>
        public static int GetQValue(int chIndex, int offsetIndex, ref int Value)
        {
            return ToolCompMillSerialize.GetToolOffsetMill_QValue(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の補正情報を設定
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">設定情報</param>
        /// <returns></returns>
        public static int SetQValue(int chIndex, int offsetIndex, int Value)
        {
            return ToolCompMillSerialize.SetToolOffsetMill_QValue(chIndex, offsetIndex, Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）のコメントを取得
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">取得情報</param>
        /// <returns></returns>
        public static int GetComment(int chIndex, int offsetIndex, ref string Value)
        {
            return ToolCompMillSerialize.GetToolOffsetMill_Comment(chIndex, offsetIndex, ref Value);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）のコメントを設定
        /// </summary>
        /// <param name="chIndex">チャネルインデックス</param>
        /// <param name="offsetIndex">オフセットインデックス</param>
        /// <param name="Value">設定情報</param>
        /// <returns></returns>
        public static int SetComment(int chIndex, int offsetIndex, [MarshalAs(UnmanagedType.LPWStr)] string Value)
        {
            int retVal = 0;
            retVal = ToolCompMillSerialize.SetToolOffsetMill_Comment(chIndex, offsetIndex, Value);

            if (retVal == 0)
            {
            // 要求が成功した場合、リフレッシュ通知を実施する。
                ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 0);
            }

            return retVal;
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の取得
        /// </summary>
        /// <remarks>参考　Ver152GeomWear C#</remarks>
        /// <param name="iChIndex">チャネルインデックス</param>
        /// <param name="iOffsetIndex">オフセットインデックス</param>
        /// <param name="oLGeom">長さ摩耗量-工具長</param>
        /// <param name="oLWear">長さ摩耗量-摩耗量</param>
        /// <param name="oRGeom">半径摩耗量-工具長</param>
        /// <param name="oRWear">半径摩耗量-摩耗量</param>
        /// <param name="oQValue">補正情報</param>
        /// <returns>0:成功 -1:失敗 情報取得不可</returns>
        public static int GetAll(int iChIndex, int iOffsetIndex, ref double oLGeom, ref double oLWear, ref double oRGeom, ref double oRWear, ref Byte oQValue)
        {
            return ToolCompMillSerialize.GetAll(iChIndex, iOffsetIndex, ref oLGeom, ref oLWear, ref oRGeom, ref oRWear, ref oQValue);
        }

        /// <summary>
        /// 工具摩耗量（フライス加工(フライス盤)）の設定
        /// </summary>
        /// <remarks>参考　Ver152GeomWear C#</remarks>
        /// <param name="iChIndex">チャネルインデックス</param>
        /// <param name="iOffsetIndex">オフセットインデックス</param>
        /// <param name="oLGeom">長さ摩耗量-工具長</param>
        /// <param name="oLWear">長さ摩耗量-摩耗量</param>
        /// <param name="oRGeom">半径摩耗量-工具長</param>
        /// <param name="oRWear">半径摩耗量-摩耗量</param>
        /// <param name="oQValue">補正情報</param>
        /// <returns>0:成功 -1:失敗 情報取得不可</returns>
        public static int SetAllData(int iChIndex, int iOffsetIndex, double oLGeom, double oLWear, double oRGeom, double oRWear, Byte oQValue)
        {
            return ToolCompMillSerialize.SetAllData(iChIndex, iOffsetIndex, oLGeom, oLWear, oRGeom, oRWear, oQValue);
        }
    }
}
