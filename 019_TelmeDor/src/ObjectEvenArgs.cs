using System;
namespace TelmeDor
{
    public delegate void ObjectEventHandler(object sender, ObjectEvenArgs e);

    /// <summary>A screen with its own soft-key menus: the main and the operation menu, and requests to update them or the caption.</summary>
    public interface INCTMenuWF
    {
        System.Windows.Forms.ContextMenu mainMenu { get; }
        System.Windows.Forms.ContextMenu mainMenuOperation { get; }
        event EventHandler MenuUpdateReqest;
        event ObjectEventHandler CaptionChangeRequest;
    }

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
