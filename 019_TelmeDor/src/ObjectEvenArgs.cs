using System;
namespace TelmeDor
{
    /// <summary>
    /// ハンディ値を発行するEventテンプレート
    /// </summary>
    public class ObjectEvenArgs : EventArgs
    {
        /// <summary>
        /// 発行する値
        /// </summary>
        public object EventData { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="iData">発行する値</param>
        public ObjectEvenArgs(object iData)
        {
            EventData = iData;
        }
    }
}
