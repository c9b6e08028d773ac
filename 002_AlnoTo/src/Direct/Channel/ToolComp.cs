namespace AlnoTo.Direct.Channel
{
    /// <summary>
    /// 工具インターフェースコマンド
    /// </summary>
    public class ToolComp
    {
        /// <summary>
        /// 工具摩耗量テーブル コメント名称変更通知デリゲート
        /// <para>第1引数：オフセットインデックス番号</para>
        /// <para>第2引数：チャネルインデックス番号</para>
        /// <para>第3引数：工具摩耗量タイプ  0：工具摩耗量　1：工具摩耗量（大）　2：工具摩耗量（小）</para>
        /// </summary>
        public delegate void EventCorrCommentTypeModifiedDelegate(int offsetIndex, int chIndex, int type);

        /// <summary>
        /// 工具摩耗量テーブル コメント名称変更通知デリゲート
        /// </summary>
        public static event EventCorrCommentTypeModifiedDelegate EventCorrCommentTypeModified;

        /// <summary>
        /// 工具摩耗量テーブルコメント名称変更
        /// <para>第1引数：オフセットインデックス番号</para>
        /// <para>第2引数：チャネルインデックス番号</para>
        /// <para>第3引数：工具摩耗量タイプ  0：工具摩耗量　1：工具摩耗量（大）　2：工具摩耗量（小）</para>
        /// </summary>
        public static void EventCorrCommentTypeModifiedFire(int offsetIndex, int chIndex, int type)
        {
            if (EventCorrCommentTypeModified != null)
            {
                EventCorrCommentTypeModified(offsetIndex, chIndex, type);
            }
        }
    }
}
