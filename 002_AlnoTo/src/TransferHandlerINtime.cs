/*
 * Exchanges request and reply records with a real-time process over INtime mailboxes and a mapped
 * shared-memory buffer. Init looks up the two mailboxes, the shared-memory object and an optional
 * semaphore by name, then maps the buffer. Both TransferData overloads depend on that. Each
 * transfer takes the semaphore and writes an internal header, followed by ID-headed records, into
 * the buffer. It then sends on one mailbox, waits for the reply on the other, checks length, error
 * code and request ID, and reads the results back out of the same buffer. Transfer times can be
 * recorded in microseconds as minimum, maximum and running average.
 */
using System;
using System.Runtime.InteropServices;

namespace AlnoTo
{
    internal class TransferHandlerINtime : TransferHandlerBase, IDisposable
    {
        /// <summary>
        /// Semaphore wait timeout; it is cast to ushort when used, so it must stay within 0..65535.
        /// </summary>
        private int MsgTimeout = 10000;

        /// <summary>
        /// Incremented once per transfer and echoed back by the peer; as a ushort it wraps to 0
        /// after 65535.
        /// </summary>
        private ushort RequestID;
        /// <summary>
        /// Sent as HMISubID and compared with the reply's value to match responses to this process.
        /// </summary>
        private int MyProcessID;
        private string HMIRtMBoxName;
        private string RtHMIMBoxName;
        private string MessageQueName;
        private string SemaphoreName;
        /// <summary>
        /// Set only after every required handle was found and the buffer mapped; both transfers
        /// refuse to run without it.
        /// </summary>
        private bool InitOK;

        private bool fMeasureEnabled;
        private bool QueryTimerNotSupport;
        /// <summary>
        /// startTime and stopTime hold raw performance-counter values; freq holds counts per
        /// second.
        /// </summary>
        private long startTime = 0;
        private long stopTime = 0;
        private long freq = 0;
        private double min = 0;
        private double max = 0;
        private double avg = 0;
        /// <summary>
        /// Number of measured transfers, used to weight the running average.
        /// </summary>
        private long Numb;

        public TransferHandlerINtime(int iProcessId, string iHMIRtMBoxName, string iRtHMIMBoxName, string iSemaphoreName, string iMessageQueName)
        {
            InitOK = false;
            // Side effect on shared configuration: constructing this handler switches the global
            // HMI local mode on.
            AlnoTo.Direct.Config.HMILocalMode = true;
            MyProcessID = iProcessId;
            HMIRtMBoxName = iHMIRtMBoxName;
            RtHMIMBoxName = iRtHMIMBoxName;
            MessageQueName = iMessageQueName;
            SemaphoreName = iSemaphoreName;
            MsgTimeout = 10000;
            fMeasureEnabled = false;
            QueryTimerNotSupport = false;
            startTime = 0;
            stopTime = 0;
            freq = 0;
            min = 0;
            max = 0;
            avg = 0;
            Numb = 0;
            // The frequency is read once here and reused by getDuration for every sample.
            Win32API.QueryPerformanceFrequency(out freq);
        }

        public override void Dispose()
        {
            this.Close();
        }

        /// <summary>
        /// Handles start as NTX_BAD_NTXHANDLE so Init can tell which lookups succeeded.
        /// </summary>
        private IntPtr ntxQueryHMIRt = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        private IntPtr ntxQueryRtHMI = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        private IntPtr ntxQueryMem = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        private IntPtr ntxSemaphore = INtime.ntxAPI.NTX_BAD_NTXHANDLE;
        /// <summary>
        /// Shared memory mapped in Init; Zero means unmapped, which Connected reports as not
        /// connected.
        /// </summary>
        private IntPtr QueryBuffer = IntPtr.Zero;
        IntPtr hRtProcess = INtime.ntxAPI.NTX_BAD_NTXHANDLE;

        private object Lockmem = new object();

        public override bool Init(IntPtr iINtimeRtProcess)
        {
            // Repeated calls after success return true at once and keep the existing handles.
            if (InitOK)
            {
                return true;
            }

            InitOK = false;
            
            MsgTimeout = 10000;
            // On Windows CE nothing is looked up and Init returns false.
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                //for INtime Rts in HMI
                hRtProcess = iINtimeRtProcess;

                // The lookups are chained: each later one runs only if the previous handle was
                // found, so one failure leaves the rest at the bad-handle value. This first wait
                // is 5000, the others 3000.
                ntxQueryHMIRt = INtime.ntxAPI.LookupNtxhandle(hRtProcess, HMIRtMBoxName, 5000);
                if (ntxQueryHMIRt != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    ntxQueryRtHMI = INtime.ntxAPI.LookupNtxhandle(hRtProcess, RtHMIMBoxName, 3000);
                }

                if (ntxQueryRtHMI != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    ntxQueryMem = INtime.ntxAPI.LookupNtxhandle(hRtProcess, MessageQueName, 3000);
                }

                // A null SemaphoreName means no semaphore is used, and transfers skip both the
                // wait and the release.
                if (ntxQueryMem != INtime.ntxAPI.NTX_BAD_NTXHANDLE && SemaphoreName != null)
                {
                    ntxSemaphore = INtime.ntxAPI.LookupNtxhandle(hRtProcess, SemaphoreName, 3000);
                }

                // InitOK stays false on failure, so a later call repeats all lookups.
                if (ntxQueryHMIRt == INtime.ntxAPI.NTX_BAD_NTXHANDLE || ntxQueryRtHMI == INtime.ntxAPI.NTX_BAD_NTXHANDLE
                    || ntxQueryMem == INtime.ntxAPI.NTX_BAD_NTXHANDLE || (ntxSemaphore == INtime.ntxAPI.NTX_BAD_NTXHANDLE && SemaphoreName != null))
                {
                    return false;
                }
                // 65540 bytes bounds each request and reply: the internal header plus every ID
                // header and payload must fit.
                QueryBuffer = INtime.ntxAPI.MapRtSharedMemoryEx(ntxQueryMem, 65540u);

                InitOK = true;
                return true;
            }
           
           return false;
            
        }

        public override void Close()
        {
            if (InitOK)
            {
                // Only the shared memory is unmapped; the mailbox and semaphore handles stay in
                // their fields.
                ushort iRt = INtime.ntxAPI.UnmapRtSharedMemory(ntxQueryMem);
                QueryBuffer = System.IntPtr.Zero;
            }
            InitOK = false;
        }



        /// <summary>
        /// Batch variant: all elements go out in one message, and the same array is overwritten in
        /// order with the reply.
        /// </summary>
        public override bool TransferData<T>(ref T[] MultiData)
        {
            if (!InitOK)
            {
                return false;
            }

            // An empty array is rejected rather than sent as a header-only message.
            if (MultiData.Length == 0)
            {
                return false;
            }
            
            // Connected reads the flag at the start of the shared buffer, so a zero flag blocks
            // the call.
            if (!this.Connected)
            {
                return false;
            }

            StartMeasure();

            UInt32 iRt = 0;
            bool bSemaphored = false;


            try
            {
                if (!InitOK)
                {
                    StopMeasure();
                    return false;
                }

                // The semaphore serialises use of the shared buffer. If it is not acquired within
                // MsgTimeout, the call fails without touching the buffer. A return of 0xFFFF marks
                // an error, which is fetched only into a local.
                if (ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    iRt = INtime.ntxAPI.WaitForRtSemaphore(ntxSemaphore, 1, (ushort)MsgTimeout);
                    if (iRt != 0)
                    {
                        INtime.ntxAPI.entxError iError = INtime.ntxAPI.entxError.E_OK;    
                        if (iRt == 0xFFFF)
                        {
                            iError = INtime.ntxAPI.GetLastRtError();
                        }
                        StopMeasure();
                        return false;
                    }
                }
                //Semaphore OK
                bSemaphored = true;   


                //用于计算计数的
                int numb = MultiData.Length;
                int L2 = Marshal.SizeOf(typeof(T));
                int DLen = numb * L2;

                //结构头
                InterfaceConfig.sInternalHead InternalHead = new InterfaceConfig.sInternalHead();
                int InternalHeadLen = System.Runtime.InteropServices.Marshal.SizeOf(InternalHead);
                if (this.Connected)
                {
                    InternalHead.Connected = 1;
                }
                else
                {
                    InternalHead.Connected = 0;
                }


                //真正的数据，带个ID头和计数头
                InterfaceConfig.sIDHead IDHead = new InterfaceConfig.sIDHead();
                int len2 = Marshal.SizeOf(IDHead);
                // MethodLen covers one ID header plus one element, and the same header goes before
                // every element, so all records share one ReqID0.
                IDHead.MethodLen = (UInt16)(len2 + L2);
                IDHead.MethodOutLen = IDHead.MethodLen;

                IDHead.ReqID0 = RequestID++;
                IDHead.HMISubID = MyProcessID;
                IDHead.ResponseTimeout = -1;

                // Example: 3 elements of 8 bytes with a 16-byte ID header give DLen 24 and DataLen
                // 24 + 48 = 72. DataLen is 16 bits wide, so the total must stay within 65535.
                InternalHead.DataLen = (UInt16)(DLen + numb * len2);


                Marshal.StructureToPtr(InternalHead, QueryBuffer, false);
                for (int i = 0; i < numb; i++)
                {
                    // Record i starts at InternalHeadLen + i * (len2 + L2): its ID header first,
                    // then the element right after it.
                    Marshal.StructureToPtr(IDHead, new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen + i * (len2 + L2)), false);
                    Marshal.StructureToPtr(MultiData[i], new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen + i * (len2 + L2) + len2), false);
                }



                // Request and reply share QueryBuffer, so the reply overwrites the request in
                // place.
                bool bSent = (INtime.ntxAPI.SendRtData(ntxQueryHMIRt, QueryBuffer, 1) == 0);
                if (!bSent)
                {
                    INtime.ntxAPI.entxError iError = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }

                // Waits up to 10000 for the reply; a result that is zero or negative as an int
                // counts as failure.
                uint iLen = INtime.ntxAPI.ReceiveRtData(ntxQueryRtHMI, QueryBuffer, 10000);
                
                if ((int)iLen <= 0)
                {
                    INtime.ntxAPI.entxError iError = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }

                //判断DataLen
                InterfaceConfig.sInternalHead Head = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(QueryBuffer, typeof(InterfaceConfig.sInternalHead));
                // The reply must carry exactly as many element bytes as were sent, after removing
                // one ID header per element.
                if (Head.DataLen - numb * len2 != DLen)
                {
                    StopMeasure();
                    return false;
                }

                if (Head.ErrorCode != 0)
                {
                    StopMeasure();  
                    return false;
                }

                //获取数据
                for (int i = 0; i < numb; i++)
                {
                    // Elements are copied back before the ID check, so a mismatched reply still
                    // leaves MultiData overwritten when false is returned.
                    MultiData[i] = (T)Marshal.PtrToStructure(new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen + i * (len2 + L2) + len2), typeof(T));
                }

                //再判断一下信息ID是否对应
                InterfaceConfig.sIDHead QueryIDHead = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen), typeof(InterfaceConfig.sIDHead));
                // Only the first record's ID header is compared with what was sent.
                if ((IDHead.HMISubID != QueryIDHead.HMISubID) || (IDHead.ReqID0 != QueryIDHead.ReqID0))
                {
                    StopMeasure();
                    return false;
                }

                StopMeasure();
                return true;

            }
            catch (Exception ex)
            {
                // Any exception, such as one thrown during marshalling, becomes a false return.
                string sTemp = ex.Message;
                StopMeasure();
                return false;
            }

            finally
            {
                //Release semaphore, since a getdata session has finished
                if (bSemaphored && (ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE))
                {
                    // Release failures are not reported; the error is only read into a local.
                    UInt16 iSemRelease = INtime.ntxAPI.ReleaseRtSemaphore(ntxSemaphore, 1);
                    if (iSemRelease != 0)
                    {
                        INtime.ntxAPI.entxError iError = INtime.ntxAPI.GetLastRtError();
                    }
                }
            }

        }

        public override bool TransferData<Ti, To>(Ti iStructData, ref To oStructData, bool iCheckConnection, int iWaitTimeout, int iResponseTimeout)
        {
            // With iCheckConnection false, the call proceeds even when the connection flag in the
            // buffer is zero.
            if ((iCheckConnection && !this.Connected) || (!InitOK))
            {
                return false;
            }
            StartMeasure();

            UInt32 iRt = 0;
            bool bSemaphored = false;

            try
            {
                if (!InitOK)
                {
                    StopMeasure();
                    return false;
                }
                if (ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE)
                {
                    iRt = INtime.ntxAPI.WaitForRtSemaphore(ntxSemaphore, 1, (ushort)MsgTimeout);
                    if (iRt != 0)
                    {
                        INtime.ntxAPI.entxError iError = INtime.ntxAPI.entxError.E_OK;
                        if (iRt == 0xFFFF)
                        {
                            iError = INtime.ntxAPI.GetLastRtError();
                        }
                        StopMeasure();
                        return false;
                    }
                }
                //Semaphore OK
                bSemaphored = true;


                int sizeIn = Marshal.SizeOf(typeof(Ti));
                int sizeOut = Marshal.SizeOf(typeof(To));


                //结构头
                InterfaceConfig.sInternalHead InternalHead = new InterfaceConfig.sInternalHead();
                int InternalHeadLen = Marshal.SizeOf(InternalHead);
                if (this.Connected)
                {
                    InternalHead.Connected = 1;
                }
                else
                {
                    InternalHead.Connected = 0;
                }


                //真正的数据，带个ID头和计数头
                InterfaceConfig.sIDHead IDHead = new InterfaceConfig.sIDHead();
                int len2 = Marshal.SizeOf(IDHead);
                IDHead.MethodLen = (UInt16)(len2 + sizeIn);
                // Input and output sizes may differ, so MethodOutLen tells the peer the size of
                // the reply record.
                IDHead.MethodOutLen = (UInt16)(len2 + sizeOut);
                IDHead.ReqID0 = RequestID++;
                IDHead.HMISubID = MyProcessID;
                // The caller's response timeout travels to the peer in the header; the local
                // receive below still waits 10000.
                IDHead.ResponseTimeout = iResponseTimeout;

                // Example: a 16-byte ID header and a 40-byte Ti give DataLen 56.
                InternalHead.DataLen = (UInt16)(sizeIn + len2);

                Marshal.StructureToPtr(InternalHead, QueryBuffer, false);
                Marshal.StructureToPtr(IDHead, new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen), false);
                Marshal.StructureToPtr(iStructData, new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen + len2), false);

                UInt16 iSent = INtime.ntxAPI.SendRtData(ntxQueryHMIRt, QueryBuffer, 1);
                if (iSent != 0) 
                {
                    INtime.ntxAPI.entxError iError = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }
  
                uint iLen = INtime.ntxAPI.ReceiveRtData(ntxQueryRtHMI, QueryBuffer, 10000);
                // Unlike the batch overload, failure here is exactly 0 or NTX_ERROR.
                if (iLen == 0 || iLen == INtime.ntxAPI.NTX_ERROR)
                {
                    INtime.ntxAPI.entxError iError = INtime.ntxAPI.GetLastRtError();
                    StopMeasure();
                    return false;
                }

                //判断DataLen
                InterfaceConfig.sInternalHead Head = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(QueryBuffer, typeof(InterfaceConfig.sInternalHead));
                // The reply must hold one ID header plus exactly one To.
                if (Head.DataLen - len2 != sizeOut)
                {
                    StopMeasure();
                    return false;
                }

                if (Head.ErrorCode != 0)
                {
                    StopMeasure();
                    return false;
                }

                //获取数据
                oStructData = (To)Marshal.PtrToStructure(new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen + len2), typeof(To));



                //再判断一下信息ID是否对应
                InterfaceConfig.sIDHead QueryIDHead = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(new System.IntPtr(QueryBuffer.ToInt64() + InternalHeadLen), typeof(InterfaceConfig.sIDHead));
                // oStructData is assigned before this check, so a mismatch returns false with the
                // caller's variable already changed.
                if ((IDHead.HMISubID != QueryIDHead.HMISubID) || (IDHead.ReqID0 != QueryIDHead.ReqID0))
                {
                    StopMeasure();
                    return false;
                }

                StopMeasure();
                return true;

            }
            catch (Exception ex)
            {
                string sTemp = ex.Message;
                StopMeasure();
                return false;
            }

            finally
            {
                //Release semaphore, since a getdata session has finished
                if (bSemaphored && (ntxSemaphore != INtime.ntxAPI.NTX_BAD_NTXHANDLE))
                {
                    UInt16 iSemRelease = INtime.ntxAPI.ReleaseRtSemaphore(ntxSemaphore, 1);
                    if (iSemRelease != 0)
                    {
                        INtime.ntxAPI.entxError iError = INtime.ntxAPI.GetLastRtError();
                    }

                }
            }

        }

        #region measure            

        private void StartMeasure()
        {
            // When measurement is disabled, no counter is read and StopMeasure records nothing.
            if (fMeasureEnabled)
            {
                Win32API.QueryPerformanceCounter(out startTime);
            }

            if (QueryTimerNotSupport)
            {
                startTime = DateTime.Now.Ticks;
            }
        }

        private void StopMeasure()
        {
            if (fMeasureEnabled)
            {
                Win32API.QueryPerformanceCounter(out stopTime);

                double t = this.getDuration();

                // A min of zero is treated as unset, so the first sample becomes the minimum.
                if (t < min || min == 0)
                    min = t;
                if (max < t)
                    max = t;
                // Running mean: with avg 100 over 3 samples and t 200, avg becomes (300 + 200) / 4
                // = 125.
                avg = (avg * Numb + t) / ++Numb;
            }
        }

        private double getDuration()
        {
            // Converts counter ticks to microseconds: with freq 10,000,000, a difference of 25,000
            // counts gives 2500.
            return (double)(stopTime - startTime) / (freq / 1000000.0);
        }

        #endregion

        #region properties for measure
        /// <summary>
        /// Setters let callers reset statistics; setting min to 0 restarts minimum tracking.
        /// </summary>
        public override double TimMin
        {
            get
            {
                return this.min;
            }
            set
            {
                this.min = value;
            }
        }
        public override double TimMax
        {
            get
            {
                return this.max;
            }
            set
            {
                this.max = value;
            }
        }
        /// <summary>
        /// Resetting avg leaves Numb unchanged, so later samples are still weighted by the old
        /// count.
        /// </summary>
        public override double TimAvg
        {
            get
            {
                return this.avg;
            }
            set
            {
                this.avg = value;
            }
        }
        /// <summary>
        /// Toggling affects only later transfers; the existing statistics are kept.
        /// </summary>
        public override bool MeasureEnabled
        {
            get
            {
                return fMeasureEnabled;
            }
            set
            {
                fMeasureEnabled = value;
            }
        }
        #endregion

        /// <summary>
        /// Reads the first 32 bits of the mapped buffer; non-zero means connected. Always false
        /// while the buffer is unmapped.
        /// </summary>
        public override bool Connected
        {
            get
            {
                if (QueryBuffer != IntPtr.Zero)
                {
                    int iConnected = Marshal.ReadInt32(QueryBuffer);
                    if (iConnected != 0)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }

        }

    }
}
