/*
 * Queues EtherCAT mailbox requests from many callers and runs them one at a time on a single
 * background thread. AskReq adds a request under the lock sync, up to 256 entries, and pulses the
 * worker. Work takes one request out and runs Send outside the lock, so callers are not held up by
 * a slow slave. Send starts the request in the Direct layer, writes its data and polls the mailbox
 * until it leaves the busy states. It then reads the answer and calls the callback on the worker
 * thread. Init must run before AskReq accepts anything, and Close stops the worker and discards
 * what is still queued.
 */
using System.Collections.Generic;
using System.Threading;
using static AlnoTo.Direct.EtherCAT.MailBox;

namespace AlnoTo.EtherCAT
{
    /// <summary>
    /// The request queue of the EtherCAT mailboxes, over Direct.EtherCAT.MailBox: the screens queue their
    /// requests (AskReq); a worker thread sends them one after another to the slave's mailbox, waits until the
    /// mailbox has done the request, reads its answer and hands it to the request's callback.
    /// </summary>
    public static class MailBox
    {
        /// <summary>
        /// Called on the worker thread once for each finished request. iDataSize is the number of
        /// bytes actually read, iMBState is the last state polled, and iLastReq is the request code
        /// that was queued.
        /// </summary>
        public delegate void MBCallBack(MBDataHeader iHeader, byte[] iData, uint iDataSize, uint iErrCode, MBDataState iMBState, MailRequest iLastReq, int iSlaveIndex);

        private class Request
        {
            public MBDataHeader Header;
            public byte[] Data;
            public uint DataLen;
            public int SlaveIndex;
            public MailTypes Type;
            public MailRequest Req;
            public MBCallBack CallBack;
        }

        private const int QueueMax = 256;
        private static readonly object sync = new object();
        private static readonly Queue<Request> queue = new Queue<Request>();
        /// <summary>
        /// Null while stopped. AskReq uses it as the started test, and Init returns early while it
        /// is set, so a second Init starts no second thread.
        /// </summary>
        private static Thread worker;
        private static volatile bool running;

        /// <summary>Starts the worker.</summary>
        public static void Init()
        {
            lock (sync)
            {
                if (worker != null)
                    return;
                running = true;
                worker = new Thread(Work) { IsBackground = true, Name = "ECatMailBoxQueue" };
                worker.Start();
            }
        }

        /// <summary>Stops the worker and drops the requests still queued.</summary>
        public static void Close()
        {
            Thread t;
            lock (sync)
            {
                running = false;
                queue.Clear();
                Monitor.PulseAll(sync);
                t = worker;
                worker = null;
            }
            // A callback runs on the worker itself, so a Close from inside a callback skips Join,
            // which would wait on the current thread forever. The worker then ends when it next
            // reads running as false.
            if (t != null && t != Thread.CurrentThread)
                t.Join();
        }

        /// <summary>Queues one request for the mailbox of slave iSlaveIndex; false when the queue is not started or full.</summary>
        public static bool AskReq(MBDataHeader iHeader, byte[] iData, uint iDataLen, int iSlaveIndex, MailTypes iType, MailRequest iReq, MBCallBack iCallBack = null)
        {
            lock (sync)
            {
                if (worker == null || queue.Count >= QueueMax)
                    return false;
                queue.Enqueue(new Request { Header = iHeader, Data = iData, DataLen = iDataLen, SlaveIndex = iSlaveIndex, Type = iType, Req = iReq, CallBack = iCallBack });
                Monitor.Pulse(sync);
                return true;
            }
        }

        private static void Work()
        {
            while (true)
            {
                Request r;
                lock (sync)
                {
                    while (running && queue.Count == 0)
                        Monitor.Wait(sync);
                    // Close clears the queue and pulses, so the worker wakes here and returns
                    // instead of taking another request.
                    if (!running)
                        return;
                    r = queue.Dequeue();
                }
                Send(r);
            }
        }

        private static void Send(Request r)
        {
            MBDataHeader hdr = r.Header;
            Direct.EtherCAT.MailBox.DispNewRequest(r.SlaveIndex, r.Type, r.Req, ref hdr, r.DataLen);
            if (r.DataLen > 0 && r.Data != null)
                Direct.EtherCAT.MailBox.DispWriteData(r.SlaveIndex, r.Data, 0, (ushort)r.DataLen);
            byte workRate = 0;
            uint rdSize = 0, wrSize = 0, errCode = 0;
            MBDataState state;
            // Polls every 10 ms while the state is Work, WaitForRead or WaitForWrite. If Close
            // runs meanwhile, the request is dropped without a callback.
            while ((state = Direct.EtherCAT.MailBox.DispGetMBState(r.SlaveIndex, ref workRate, ref rdSize, ref wrSize, ref errCode)) == MBDataState.MBDataSt_Work
                || state == MBDataState.MBDataSt_WaitForRead || state == MBDataState.MBDataSt_WaitForWrite)
            {
                if (!running)
                    return;
                Thread.Sleep(10);
            }
            uint size = 0;
            // The header read here gives the size of the answer. A size of 0 skips the data read
            // and hands the callback an empty array with got = 0.
            Direct.EtherCAT.MailBox.DispReadHeader(r.SlaveIndex, ref hdr, ref size);
            byte[] data = new byte[size];
            uint got = 0;
            if (size > 0)
                Direct.EtherCAT.MailBox.DispReadData(r.SlaveIndex, ref data, size, ref got);
            if (r.CallBack != null)
                r.CallBack(hdr, data, got, errCode, state, r.Req, r.SlaveIndex);
        }
    }
}
