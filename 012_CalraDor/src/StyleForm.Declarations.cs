/*
 * Holds declarations for the partial StyleForm class: two static flags, two public delegate types
 * for colour-change and apply callbacks, a private delegate type with no parameters, and a private
 * command enumeration.
 */
using System;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using TelmeDor;
using Timer = System.Timers.Timer;

namespace CalraDor
{
    // класс для реализации класса выбора стиля программы
    public partial class StyleForm : TouchForm
    {
        /// <summary>
        /// Being static, this flag is shared by every instance and can be set before any form
        /// exists; it starts as true.
        /// </summary>
        public static bool EnablePCLoadRegistry = true;
        public static bool OldStyleENabled = false;

        #region variables

        /// <summary>
        /// Callback signature that takes a style number and a selected index.
        /// </summary>
        public delegate void EventChangeColorDelegate(int style, int selIndex);
        public delegate void EventValueApplyDelegate(bool cancel);

        #endregion

        private delegate void ProcExitedDelegate();

        #region секюрность

        private enum eSecurCmd
        {
            ReadC = 0,
            WriteMast_R = 1,
            WriteDist_R = 2,
            WriteDKey_R = 3,
            WriteMast_D = 4,
            WriteDist_D = 5,
            WriteDKey_D = 6,
            ReadR = 7,
            /// <summary>
            /// Int32.MaxValue keeps NONE apart from the command codes 0 through 7.
            /// </summary>
            NONE = Int32.MaxValue
        }

        #endregion
    }
}
