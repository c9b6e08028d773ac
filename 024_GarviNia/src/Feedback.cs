/*
 * Wraps message-box, message and alarm calls as Request objects and queues them on a parent
 * IFeedbackCtrl instead of calling them directly, so the parent decides when and where each
 * delegate runs. Init must supply the delegates first; until then, and whenever the parent is
 * null, every Invoke call is dropped without notice.
 */
using System;
using System.Windows.Forms;

namespace GarviNia {
    public class Feedback {
        IFeedbackCtrl ParentCtrl;
        /// <summary>
        /// Pairs a delegate with its argument array, whose order must match the delegate's
        /// parameters, such as (message, details) for tSetMessage.
        /// </summary>
        public struct Request {
            public Delegate Method { get; private set; }
            public Object[] Args { get; private set; }
            public Request(Delegate iMethod, params object[] iArgs) { Method = iMethod; Args = iArgs; }
        }
        public delegate DialogResult tMsgBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
        public delegate void tSetMessage(string iMessage, String iDetails);
        tMsgBoxShow pMsgBoxShow = null;
        tSetMessage pSetMessage = null;
        tSetMessage pSetAlarm = null;
        public Feedback(IFeedbackCtrl iParent) { ParentCtrl = iParent; }
        public void Init(tMsgBoxShow iMsgBoxShow, tSetMessage iSetMessage, tSetMessage iSetAlarm) { pMsgBoxShow = iMsgBoxShow; pSetMessage = iSetMessage; pSetAlarm = iSetAlarm; }
        /// <summary>
        /// All five arguments are queued, the default button included, so the array always fits
        /// tMsgBoxShow.
        /// </summary>
        public void InvokeMsgBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1) {
            if (ParentCtrl != null && pMsgBoxShow != null) ParentCtrl.AddRequest(new Request(pMsgBoxShow, text, caption, buttons, icon, defaultButton));
        }
        /// <summary>
        /// The one-argument overloads pass an empty details string, so tSetMessage always gets two
        /// arguments.
        /// </summary>
        public void InvokeSetMessage(string iMessage) {
            if (ParentCtrl != null && pSetMessage != null) ParentCtrl.AddRequest(new Request(pSetMessage, iMessage, ""));
        }
        public void InvokeSetMessage(string iMessage, String iDetails) {
            if (ParentCtrl != null && pSetMessage != null) ParentCtrl.AddRequest(new Request(pSetMessage, iMessage, iDetails));
        }
        public void InvokeSetAlarm(string iAlarmMessage) {
            if (ParentCtrl != null && pSetAlarm != null) ParentCtrl.AddRequest(new Request(pSetAlarm, iAlarmMessage, ""));
        }
        public void InvokeSetAlarm(string iAlarmMessage, String iDetails) {
            if (ParentCtrl != null && pSetAlarm != null) ParentCtrl.AddRequest(new Request(pSetAlarm, iAlarmMessage, iDetails));
        }
    }
}
