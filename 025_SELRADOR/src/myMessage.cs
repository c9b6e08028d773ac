/*
 * Routes messages from this module to the host: SetMessage and SetMessageLogState raise events
 * carrying text tagged with the sender name, the ShowMessageBox overloads open a
 * VELRETORMessageBox owned by what GetmySELRADOR returns for the given control, and SetDebugInfo
 * writes to Config.Debug. Every method is static and shares the fixed group and number fields, so
 * no instance is needed.
 */
using TelmeDor;
using System.Windows.Forms;

namespace SELRADOR
{
    public class myMessage
    {
        /// <summary>
        /// Passed as the first argument by SetMessage only; SetMessageLogState puts the enum value
        /// in that position instead.
        /// </summary>
        private static int mySELRADORFormIndex = 1;
        private static int messageGroup = 9;
        /// <summary>
        /// Used only by SetMessageLogState; SetMessage takes its number from the id argument, which
        /// defaults to 600, the same value as TOOLTIPLEVEL.TEST.
        /// </summary>
        private static int messageNr = 600;

        /// <summary>
        /// Message ids by the level they are shown at
        /// </summary>
        public static class TOOLTIPLEVEL
        {
            /// <summary>A test message: the default message id</summary>
            public const int TEST = 600;
        }

        /// <summary>
        /// Each value is cast to int and sent as the first argument of the log-status event.
        /// </summary>
        public enum MyMessageVals
        {
            SpindleConnectionMissing = 2,
            N3212_5DRotAxDirRD12 = 3,
            RealTimeConnectionError = 4
        }

        /// <summary>
        /// With iSenderName "Spindle" and iMsg "lost", the text sent is "mySELRADOR (Spindle) :
        /// lost", in group 9 with number id.
        /// </summary>
        public static void SetMessage(string iSenderName, string iMsg, int id = 600)
        {
            VELRETOREventClass.EventSetMsgFromCSharpFire(
                mySELRADORFormIndex, messageGroup, id, "mySELRADOR (" + iSenderName + ") : " + iMsg);
        }

        /// <summary>
        /// Unlike SetMessage, the text has no mySELRADOR prefix, only "(sender) : message".
        /// </summary>
        public static void SetMessageLogState(MyMessageVals iMsgIndex, string iSenderName, string iMsg)
        {
            VELRETOREventClass.EventSetMsgFromLogStatusFire(
                (int)iMsgIndex, messageGroup, messageNr, "(" + iSenderName + ") : " + iMsg);
        }

        public static VELRETORDialogResult ShowMessageBox(Control c, string iMsg)
        {
            return VELRETORMessageBox.Show(MainCtrls.lorletoCommons.GetmySELRADOR(c), iMsg);
        }

        public static void ShowMessageBox(Control c, string iMsg, string iCaption)
        {
            VELRETORMessageBox.Show(MainCtrls.lorletoCommons.GetmySELRADOR(c), iMsg, iCaption);
        }

        public static VELRETORDialogResult ShowMessageBox(Control c, string iMsg, string iCaption, VELRETORMessageBoxButtons yesno)
        {
            return VELRETORMessageBox.Show(MainCtrls.lorletoCommons.GetmySELRADOR(c), iMsg, iCaption, yesno);
        }

        public static VELRETORDialogResult ShowMessageBox(Control c, string iMsg, string iCaption, VELRETORMessageBoxButtons yesno, VELRETORMessageBoxIcon iQuestion, VELRETORMessageBoxDefaultButton iButton)
        {
            return VELRETORMessageBox.Show(MainCtrls.lorletoCommons.GetmySELRADOR(c), iMsg, iCaption, yesno, iQuestion, iButton);
        }

        public static VELRETORDialogResult ShowMessageBox(Control c, string iMsg, string iCaption, VELRETORMessageBoxButtons yesno,
            VELRETORMessageBoxIcon iQuestion, VELRETORMessageBoxDefaultButton iButton, string button1Text, string button2Text, string button3Text)
        {
            return VELRETORMessageBox.Show(MainCtrls.lorletoCommons.GetmySELRADOR(c),
                iMsg, iCaption, yesno, iQuestion, iButton, button1Text, button2Text, button3Text);
        }

        /// <summary>
        /// Raises the message event first under the default id 600, then shows iMSGBOXmsg with no
        /// caption and discards the box result.
        /// </summary>
        public static void SetMSGANDShowMessageBox(Control c, string iSenderName, string iLogMsg, string iMSGBOXmsg)
        {
            SetMessage(iSenderName, iLogMsg);
            ShowMessageBox(c, iMSGBOXmsg);
        }

        public static void SetDebugInfo(string text)
        {
            Config.Debug.Write("mySELRADOR " + text);
        }

        public static string GetmyEmailAddress()
        {
            return "support@mail.example";
        }
    } /* End of public class myMessage */
} /* End of namespace SELRADOR */
