/*
 * Routes user feedback (message boxes, a message line and an alarm line) to callbacks supplied
 * through Init. A call made where the parent needs no invoke runs at once; a call from another
 * thread is queued under a lock and run later by ProcessRequests. Sourced requests are
 * de-duplicated: each source keeps a counter that is set to 2 on every report and lowered by
 * CycleStarted, so a source reported again within two cycles is logged and queued only once. Each
 * executed request is also kept in a 50-entry ring history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelmeDor;
using System.Collections;

namespace GarviNia
{
    public class Feedback
    {
        public delegate DialogResult tMsgBoxShow(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
        public delegate void tSetMessage(string iMessage, string iDetails, bool iForceRefresh = false);

        /// <summary>
        /// Decides whether a request runs immediately: only when it is non-null and reports that no
        /// invoke is required.
        /// </summary>
        private IFeedbackCtrl _parent;
        private tMsgBoxShow pMsgBoxShow = null;
        private tSetMessage pSetMessage = null;
        private tSetMessage pSetAlarm = null;
        /// <summary>
        /// Requests waiting for ProcessRequests; only read or changed under _reqLock.
        /// </summary>
        private List<Request> FbRequests = new List<Request>();
        /// <summary>
        /// Ring buffer of executed requests; ReqIdx points at the newest entry, or is -1 before the
        /// first.
        /// </summary>
        private Request[] ReqHist = new Request[50];
        private int ReqIdx = -1;
        private Request LatestReq { get { return ReqIdx > -1 ? ReqHist[ReqIdx] : null; } }
        /// <summary>
        /// Repeat counters per source; a source present here counts as recently reported.
        /// </summary>
        private SortedList<eFbSourceType, int> _fbSrcReps = new SortedList<eFbSourceType, int>();
        private readonly object _reqLock = new object();

        public enum eFbSourceType
        {
            Undefined = 0,
            CollisionOn = 501,
            CollisionOff = 502,
            CollSetOnError = 503,
            CollSetOffError = 504,
            ToolChangeError = 511,
            StockChangeError = 512,
            MachMoveError = 513,
            MachFuncError = 514
        }

        public enum eMsgType
        {
            Undefined = 0,
            Information = 1,
            Warning = 2,
            Error = 3
        }

        public Feedback(IFeedbackCtrl iParent)
        {
            _parent = iParent;
        }

        /// <summary>
        /// Each Request captures the delegate stored at its creation, so requests made before Init
        /// keep null delegates and do nothing when invoked.
        /// </summary>
        public void Init(tMsgBoxShow iMsgBoxShow, tSetMessage iSetMessage, tSetMessage iSetAlarm)
        {
            pMsgBoxShow = iMsgBoxShow;
            pSetMessage = iSetMessage;
            pSetAlarm = iSetAlarm;
        }

        /// <summary>
        /// Takes a snapshot of the queue under the lock and runs it outside the lock, so other
        /// threads can keep queuing while callbacks run; anything added meanwhile waits for the
        /// next call.
        /// </summary>
        public void ProcessRequests()
        {
            Request[] wReqs = new Request[0];
            lock (_reqLock)
            {
                wReqs = new Request[FbRequests.Count];
                FbRequests.CopyTo(wReqs);
                FbRequests.Clear();
            }
            for (int i = 0; i < wReqs.Length; i++)
            {
                AddToHistory(wReqs[i]);
                wReqs[i].Invoke();
            }
        }

        /// <summary>
        /// Lowers every counter by one and removes those that reach 0. A source set to 2 survives
        /// one cycle at 1 and is dropped on the second, after which its next report counts as new
        /// again.
        /// </summary>
        public void CycleStarted()
        {
            int i = 0;
            while (i < _fbSrcReps.Count)
            {
                _fbSrcReps[_fbSrcReps.Keys[i]]--;
                if (_fbSrcReps.Values[i] <= 0) _fbSrcReps.RemoveAt(i);
                else i++;
            }
        }

        public void MsgBoxShow(string iText, string iCaption, eMsgType iType)
        {
            AddReqToList(new Request(pMsgBoxShow, iText, iCaption, iType));
        }
        public void MsgBoxShow(string iText, string iCaption, eMsgType iType, eFbSourceType iSource)
        {
            AddReqToList(new Request(pMsgBoxShow, iText, iCaption, iType), iSource);
        }

        public void SetMessage(string iMessage, string iDetails, bool iForceRefresh = false)
        {
            AddReqToList(new Request(pSetMessage, iMessage, iDetails, iForceRefresh));
        }
        public void SetMessage(string iMessage)
        {
            AddReqToList(new Request(pSetMessage, iMessage, null));
        }
        public void SetMessage(string iMessage, string iDetails, eFbSourceType iSource)
        {
            AddReqToList(new Request(pSetMessage, iMessage, iDetails), iSource);
        }

        public void SetAlarm(string iMessage, string iDetails, bool iForceRefresh = false)
        {
            AddReqToList(new Request(pSetAlarm, iMessage, iDetails, iForceRefresh));
        }
        public void SetAlarm(string iMessage)
        {
            AddReqToList(new Request(pSetAlarm, iMessage, null));
        }
        public void SetAlarm(string iMessage, string iDetails, eFbSourceType iSource)
        {
            AddReqToList(new Request(pSetAlarm, iMessage, iDetails), iSource);
        }

        public void ClearMessage()
        {
            AddReqToList(new Request(pSetMessage, "", "", false));
        }
        public void ClearAlarm()
        {
            AddReqToList(new Request(pSetAlarm, "", "", false));
        }

        /// <summary>
        /// wNew is read before LogMsg registers the source, so a first report goes out without a
        /// source filter. A repeat is passed with its source and, when queued from another thread,
        /// only refreshes the counter.
        /// </summary>
        public void MsgBoxShowAndLog(string iText, string iCaption, eMsgType iType, eFbSourceType iSource, int iCh = 0)
        {
            bool wNew = !_fbSrcReps.ContainsKey(iSource);
            LogMsg(iSource, iText, iCh);
            if (wNew) MsgBoxShow(iText, iCaption, iType);
            else MsgBoxShow(iText, iCaption, iType, iSource);
        }
        public void SetMessageAndLog(string iMessage, string iDetails, eFbSourceType iSource, int iCh = 0)
        {
            bool wNew = !_fbSrcReps.ContainsKey(iSource);
            LogMsg(iSource, iMessage + " " + iDetails, iCh);
            if (wNew) SetMessage(iMessage, iDetails);
            else SetMessage(iMessage, iDetails, iSource);
        }
        public void SetAlarmAndLog(string iMessage, string iDetails, eFbSourceType iSource, int iCh = 0)
        {
            bool wNew = !_fbSrcReps.ContainsKey(iSource);
            LogMsg(iSource, iMessage + " " + iDetails, iCh);
            if (wNew) SetAlarm(iMessage, iDetails);
            else SetAlarm(iMessage, iDetails, iSource);
        }

        /// <summary>
        /// Only a source's first report is written to the log with its code and channel; repeats
        /// just reset its counter to 2.
        /// </summary>
        public void LogMsg(eFbSourceType iSource, string iMsgText, int iCh = 0)
        {
            if (!_fbSrcReps.ContainsKey(iSource))
            {
                _fbSrcReps.Add(iSource, 2);
                AlnoTo.Common.Messages.SetWlgFromCSharp(1, 9, (int)iSource, iCh, iMsgText);
            }
            else _fbSrcReps[iSource] = 2;
        }


        /// <summary>
        /// The index wraps at the buffer length: after 50 requests it is 49, and the 51st
        /// overwrites slot 0.
        /// </summary>
        private void AddToHistory(Request iReq)
        {
            ReqIdx++;
            if (ReqIdx >= ReqHist.Length) ReqIdx = 0;
            ReqHist[ReqIdx] = iReq;
        }

        /// <summary>
        /// On the parent's own thread the request runs at once and the source filter is skipped.
        /// Otherwise a sourced request is queued only if its source is not already counted; a
        /// repeat just resets the counter, and unsourced requests are always queued.
        /// </summary>
        private void AddReqToList(Request iReq, eFbSourceType iSrc = eFbSourceType.Undefined)
        {
            if (_parent != null && !_parent.InvokeRequired)
            {
                iReq.Invoke();
                AddToHistory(iReq);
                return;
            }
            lock (_reqLock)
            {
                {
                    if (iSrc != eFbSourceType.Undefined)
                    {
                        if (!_fbSrcReps.ContainsKey(iSrc))
                        {
                            _fbSrcReps.Add(iSrc, 2);
                            FbRequests.Add(iReq);
                        }
                        else _fbSrcReps[iSrc] = 2;
                    }
                    else FbRequests.Add(iReq);
                }
            }
        }

        /// <summary>
        /// Holds one call to either the message-box or the set-message delegate, along with the
        /// arguments it will pass.
        /// </summary>
        public class Request
        {
            tMsgBoxShow MsgBoxShow = null;
            tSetMessage SetMsg = null;
            string Text = null;
            string Details = null;
            bool ForceRefresh = false;
            string Caption = "";
            MessageBoxButtons Buttons = MessageBoxButtons.OK;
            MessageBoxIcon Icon = MessageBoxIcon.None;
            MessageBoxDefaultButton DefaultButton = MessageBoxDefaultButton.Button1;

            /// <summary>
            /// Buttons stay OK with the first button as default; only the icon depends on the
            /// message type, with Undefined and unknown values both getting the question icon.
            /// </summary>
            public Request(tMsgBoxShow iMsgBoxShow, string iText, string iCaption, eMsgType iType)
            {
                MsgBoxShow = iMsgBoxShow;
                Text = iText;
                Caption = iCaption;
                switch (iType)
                {
                    case eMsgType.Information:
                        Icon = MessageBoxIcon.Asterisk;
                        break;
                    case eMsgType.Warning:
                        Icon = MessageBoxIcon.Exclamation;
                        break;
                    case eMsgType.Error:
                        Icon = MessageBoxIcon.Hand;
                        break;
                    case eMsgType.Undefined:
                    default:
                        Icon = MessageBoxIcon.Question;
                        break;
                }
            }
            public Request(tSetMessage iSetMsg, string iMessage, string iDetails = null, bool iForceRefresh = false)
            {
                SetMsg = iSetMsg;
                Text = iMessage;
                Details = iDetails;
                ForceRefresh = iForceRefresh;
            }

            /// <summary>
            /// When both delegates are null, as before Init, this does nothing; SetMsg takes
            /// precedence over the message box.
            /// </summary>
            public void Invoke()
            {
                if (SetMsg != null) SetMsg(Text, Details, ForceRefresh);
                else if (MsgBoxShow != null) MsgBoxShow(Text, Caption, Buttons, Icon, DefaultButton);
            }
        }
    }
}
