/*
 * Carries fixed-size request and response blocks between this process and a native peer through a
 * named shared-memory region, coordinated by a native library that provides a send event, a ready
 * event and a mutex. Init opens all of these and sets InitOK. Each TransferData overload then
 * follows the same order: take the mutex, write an internal header, ID header(s) and payload into
 * shared memory, signal send, wait for ready, validate the returned internal header and copy the
 * reply out, then release the mutex. Close resets the handles, and Connected reads the first word
 * of the region. Optional timing records minimum and maximum call durations.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.ServiceProcess;
using System.ComponentModel.DataAnnotations;

namespace AlnoTo
{
internal class TransferHandlerLinux : TransferHandlerBase, IDisposable
{
    /// <summary>
    /// Init stores this value in LinuxSharedSyncSize before opening the shared objects.
    /// </summary>
    [DllImport("libNCTpthreadIO.so",        EntryPoint = "GetSizeOfSharedEvents")]
    static extern Int32 GetSizeOfSharedEvents();

    /// <summary>
    /// On success, fills the mapped shared-memory pointer, the synchronisation-memory pointer and
    /// the two event descriptors; Init accepts the result only when both pointers are non-zero,
    /// both descriptors are non-negative and the return value is 0.
    /// </summary>
    [DllImport("libNCTpthreadIO.so",        EntryPoint = "InitSharedEvents", CharSet = CharSet.Ansi)]
    static extern Int32 InitSharedEvents( string iSharedMemName, string iSendEventName, string iReadyEventName, string iMutexName, Int32 iMapLength, ref IntPtr opSharedMem, ref IntPtr opSyncMem, ref Int32 oSendFileDescr, ref Int32 oReadyFielDescr );
    
    [DllImport("libNCTpthreadIO.so",        EntryPoint = "CloseSharedEvents")]
    static extern Int32 CloseSharedEvents( IntPtr ipSyncMem, Int32 iSendFileDescr, Int32 iReadyFielDescr );  

    [DllImport("libNCTpthreadIO.so",        EntryPoint = "SetSendEvent")]
    static extern Int32 SetSendEvent( Int32 iSendFileDescr );  

    [DllImport("libNCTpthreadIO.so",        EntryPoint = "WaitForReadyEvent")]
	static extern Int32 WaitForReadyEvent(Int32 iReadyFielDescr, Int32 iWaitTimeout_ms);

    /// <summary>
    /// Every caller treats any non-zero return from the wait and release calls as failure; the wait
    /// is bounded by a timeout in milliseconds.
    /// </summary>
    [DllImport("libNCTpthreadIO.so",        EntryPoint = "WaitForMutex")]
    static extern Int32 WaitForMutex ( IntPtr ipSyncMem, Int32 iWaitTimeout_ms );
    
    [DllImport("libNCTpthreadIO.so",        EntryPoint = "ReleaseMutex")]
    static extern Int32 ReleaseMutex (IntPtr ipSyncMem );

    [DllImport("libNCTpthreadIO.so",        EntryPoint = "GetTime")]
    static extern Int32 GetTime(ref UInt64 sec, ref UInt64 nsec);    
    
    /// <summary>
    /// Used for raw byte copies of untyped payloads in the IntPtr overload of TransferData.
    /// </summary>
    [DllImport("libNCTpthreadIO.so")]
    static extern void CopyMemory(IntPtr Destination, IntPtr Source, uint Length);


    //--------------------------------------------------------------------
    private ushort RequestID;    
	private string SharedMemName = "";               
	private string SendEventName = "";
	private string ReadyEventName = "";
	private string MutexName	 = "";
	/// <summary>
	/// Overwritten by the constructor (3000) and again by Init (10000), so an initialised handler
	/// waits 10000 ms in the IntPtr overload.
	/// </summary>
	private Int32 MsgTimeout = 10000;
    /// <summary>
    /// Zero means not mapped; Connected and Close both test this.
    /// </summary>
    private IntPtr pSharedMemory = IntPtr.Zero;
    private IntPtr pSyncMemory   = IntPtr.Zero;
    private Int32 MyProcessID;
    private bool InitOK;
    private int LinuxSharedSyncSize;

    //--------------------------------------------------------------------
    private bool fMeasureEnabled;
    /// <summary>
    /// A value of -1 marks a descriptor as not open; Close calls the native close only when
    /// SendFileDescr is non-negative, then resets both to -1.
    /// </summary>
    Int32 SendFileDescr = -1;
    Int32 ReadyFielDescr = -1;

    //-------------
    bool QueryTimerNotSupport;
    /// <summary>
    /// Raw timestamps, plus the tick rate used by getDuration to turn their difference into
    /// microseconds.
    /// </summary>
    long startTime;
    long stopTime;
    long freq;

    /// <summary>
    /// A min of 0 counts as "no sample yet" in StopMeasure.
    /// </summary>
    double min;
    double max;
    double avg;
    //-------------


    //--------------------------------------------------------------------
    public TransferHandlerLinux(Int32 iProcessId, string iSendEventName, string iReadyEventName, string iMutexName, string iSharedMemName)
    {

        InitOK = false;        

        SharedMemName	= iSharedMemName;
        MyProcessID     = iProcessId;
        SendEventName	= iSendEventName;	
	    ReadyEventName	= iReadyEventName;	
	    MutexName		= iMutexName;
	    MsgTimeout      = 3000;
        pSharedMemory   = IntPtr.Zero;
        pSyncMemory     = IntPtr.Zero;

        fMeasureEnabled = false;

        //-------------
        startTime=0; stopTime=0; freq=0;
        min = 0; max = 0; avg = 0;
        // If the performance-counter frequency cannot be queried, freq becomes DateTime ticks per
        // second (10,000,000), and StartMeasure and StopMeasure record timestamps only in that
        // case.
        QueryTimerNotSupport = !Win32API.QueryPerformanceFrequency(out freq);
        if (QueryTimerNotSupport)
            freq = TimeSpan.TicksPerSecond;     // the times are DateTime ticks then
    }

    //--------------------------------------------------------------------
    public override void Dispose()
    {
        // Close releases the native events and clears state, so disposing twice is harmless: the
        // second call finds the descriptors already at -1.
        Close();
        // don't need to call GC.SuppressFinalize() since this object has no finalizer
    }

    /// <summary>
    /// Idempotent: once InitOK is set, further calls return true without reopening anything. The
    /// argument is not used.
    /// </summary>
    public override bool Init(IntPtr iDummy)
    {
        if (InitOK == true)
            return true;

        InitOK = false;
        MsgTimeout = 10000;
	    

        try
        {
            LinuxSharedSyncSize = GetSizeOfSharedEvents();
            pSharedMemory = IntPtr.Zero;
            pSyncMemory = IntPtr.Zero; 
            // The mapping length 65515 is the size requested from the native side; every payload
            // plus headers written later must fit inside it.
            Int32 linuxretval = InitSharedEvents(    SharedMemName,
                                        SendEventName,
                                        ReadyEventName,
                                        MutexName,
                                        (ushort)65515,
                                        ref pSharedMemory,
                                        ref pSyncMemory,
                                        ref SendFileDescr,
                                        ref ReadyFielDescr);

            // If a pointer or descriptor is missing, the method falls through to return false
            // without calling Close, leaving whatever the native call filled in.
            if(pSharedMemory != IntPtr.Zero && pSyncMemory != IntPtr.Zero && SendFileDescr >= 0 && ReadyFielDescr >= 0)
            {
                if( linuxretval == (Int32)0)
                {
                    InitOK = true;
                    return true;
                }
                else
                {
                    // The outputs looked valid but the native call reported an error, so the
                    // events are closed and the descriptors reset.
                    Close();
                    return false;
                }                
            }
        }
        catch (Exception ex)
        {
            // Native load or entry-point failures surface here as exceptions; they are shown to
            // the user and Init returns false.
            MessageBox.Show(ex.Message, "TransferHandlerLinux");
        }

        return false;
    }

    //--------------------------------------------------------------------
    public override void Close()
	{
		// Clearing InitOK first makes every TransferData overload return false from this point on.
		InitOK = false;	

        if (pSharedMemory != IntPtr.Zero)
        {
            // Only the managed pointer is cleared, which also makes Connected report false.
            pSharedMemory = IntPtr.Zero;
        }

        try
        {
            // Exceptions from the native close are swallowed, so Close never throws.
            if (SendFileDescr >= 0)
                CloseSharedEvents( pSyncMemory, SendFileDescr, ReadyFielDescr);
            SendFileDescr = -1;
            ReadyFielDescr = -1;    
        }
        catch
        {
        }
    }

    //--------------------------------------------------------------------
    public override bool TransferData(IntPtr iStructData, IntPtr oStructData, Int32 iStructSize, Int32 oStructSize)
    {        
        // Unlike the other overloads, this one throws UnixNativeException when the mutex, send or
        // ready step fails, and returns false only for an invalid reply.
        if (InitOK == false)
            return false;
	    
	    StartMeasure();
        Int32 linuxretval = 0;

        linuxretval = WaitForMutex(pSyncMemory, MsgTimeout);
        if (linuxretval != 0)
        {
            StopMeasure();
            throw new UnixNativeException(linuxretval, "WaitForMutex");
        }

		InterfaceConfig.sIDHead TempIDHead = new InterfaceConfig.sIDHead();
	    // HeadSize is the marshalled size of the ID header; the layout is internal header at
	    // offset 0, ID header at offset 8, payload at 8 + HeadSize.
	    Int32 HeadSize = Marshal.SizeOf(TempIDHead);

        // Lengths are cast to ushort, so a header plus payload above 65535 bytes would be
        // truncated in these fields.
        TempIDHead.MethodLen    = (ushort)(HeadSize + iStructSize);
        TempIDHead.MethodOutLen = (ushort)(HeadSize + oStructSize);

        TempIDHead.ReqID0       = RequestID++;
        TempIDHead.HMISubID     = MyProcessID;
        // -1 is written as the response timeout here, whereas the generic single-value overload
        // passes its caller's iResponseTimeout.
        TempIDHead.ResponseTimeout = -1;

		InterfaceConfig.sInternalHead TempInternalHead = new InterfaceConfig.sInternalHead();

		// DataLen counts only the payload here, not the ID header; the check after the reply
		// compares it directly with oStructSize.
		TempInternalHead.DataLen = (ushort)(iStructSize); 
				
        // InternalHead an den Beginn SharedMem kopieren
		Marshal.StructureToPtr(TempInternalHead, pSharedMemory, false);        
        // ScHeadData an den Beginn SharedMem+Internal kopieren
		Marshal.StructureToPtr(TempIDHead, new IntPtr(pSharedMemory.ToInt64()+8), false);
        // ScData an den Beginn SharedMem+Internal+ScHead kopieren
        CopyMemory(new IntPtr((Int64)pSharedMemory + 8 + HeadSize), iStructData, (uint)iStructSize);
        
        // Senden ohne Ready
        Int32 irt = SetSendEvent(SendFileDescr);
        if (irt != 0)
        {
            // The mutex is released before throwing so other callers are not blocked.
            irt = ReleaseMutex(pSyncMemory);
            StopMeasure();
            throw new UnixNativeException(irt, "SetSendEvent");
        }

        // OpenReadyEvent, warten auf Ready
        linuxretval = WaitForReadyEvent(ReadyFielDescr, MsgTimeout);
        if (linuxretval != 0)
        {
            // Fehler
            irt = ReleaseMutex(pSyncMemory);
            StopMeasure();
            throw new UnixNativeException(linuxretval, "WaitForReadyEvent");
        }		        

		// ueberpruefen, ob interner Kopf zurueckkommt
		InterfaceConfig.sInternalHead InternalHead = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));
        // The peer must set DataLen to exactly oStructSize; otherwise the reply is discarded and
        // false is returned.
        if (InternalHead.DataLen != oStructSize)
        { 
            Int32 liResult = ReleaseMutex(pSyncMemory);
            StopMeasure();
            return false;
        }
        
        if (InternalHead.ErrorCode != 0)
        {
            Int32 liResult = ReleaseMutex(pSyncMemory);
            StopMeasure();
		    return false;
        }        

        // The reply is read from the same offset the request payload was written to, so it
        // overwrites the request in shared memory.
        CopyMemory(oStructData, new IntPtr((Int64)pSharedMemory+8+HeadSize), InternalHead.DataLen);                                                                    
        irt = ReleaseMutex(pSyncMemory);

        StopMeasure();

		return true;
    }
    
    //--------------------------------------------------------------------
   
    
    public override bool TransferData<T>(ref T[] MultiData)
    {                 
        // Rejects an empty array and a disconnected peer before taking the mutex.
        if (InitOK == false)
            return false;
        if (MultiData.Length == 0)
            return false;
        if (Connected == false)
            return false;
	
	    StartMeasure();
        
        Int32 retval        = 0;
        // Records whether the mutex was taken so the finally block releases it only then, on every
        // exit path including exceptions.
        bool  acq_mutex     = false;

        

        try
        {
            retval = WaitForMutex(pSyncMemory, MsgTimeout);
            if (retval != 0)
            {		
                // Fehler
                StopMeasure();
                return false;
            }	
            acq_mutex = true;
            

            // Re-checked after acquiring the mutex, since Close may have run while this call was
            // waiting.
            if (this.InitOK == false)
            {
                StopMeasure();
                return false;
            }
			
            Int32 td_num = MultiData.Length;
            Int32 td_size = Marshal.SizeOf(typeof(T));
            // Total payload bytes, excluding the per-element ID headers.
            Int32 td_all_sizes = td_num * td_size;
			
            // internen Kopf setzen
			InterfaceConfig.sInternalHead TempInternalHead = new InterfaceConfig.sInternalHead();            
            Int32 InternalHeadSize = Marshal.SizeOf(TempInternalHead);
            
            if (Connected == true)
                TempInternalHead.Connected = 1;
            else
                TempInternalHead.Connected = 0;

			
            // ScKopf definieren
            InterfaceConfig.sIDHead tempID = new InterfaceConfig.sIDHead();
            Int32 HeadSize = Marshal.SizeOf(tempID);

            // Every element gets the same ID header, with lengths sized for a single element and
            // an identical request ID.
            tempID.MethodLen    = (ushort)(HeadSize + td_size);
            tempID.MethodOutLen = tempID.MethodLen;

            tempID.ReqID0       = RequestID++;
            tempID.HMISubID     = MyProcessID;
            tempID.ResponseTimeout = -1;


            // Example: 3 elements of 20 bytes with a 16-byte ID header give DataLen = 60 + 48 =
            // 108.
            TempInternalHead.DataLen  = (ushort)(td_all_sizes + td_num*HeadSize);
			


            // Werte eintragen

            // Realdaten an den Beginn SharedMem kopieren
            // Kopfblock vor jeden Realdatenblock kopieren
            Marshal.StructureToPtr(TempInternalHead, pSharedMemory, false);
            // Each element occupies a block of HeadSize + td_size bytes after the internal header:
            // its ID header first, then its data. With the numbers above, element 2's header
            // starts at InternalHeadSize + 72 and its data at InternalHeadSize + 88.
            for(int i=0; i<td_num; i++)
            {
                Marshal.StructureToPtr(tempID, new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize + ((Int64)td_size+HeadSize)*i), false);
                Marshal.StructureToPtr(MultiData[i], new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize + (Int64)HeadSize + ((Int64)td_size+HeadSize)*i), false);
            }			


            // Senden ohne Ready
            Int32 irt = SetSendEvent(SendFileDescr);
            if (irt != 0)
            {
                // Fehler
                StopMeasure();
                return false; 
            }
            

            // OpenReadyEvent, warten auf Ready
            retval = WaitForReadyEvent(ReadyFielDescr, MsgTimeout);
            if (retval != 0)
            {
                // Fehler
                StopMeasure();
                return false;  				
            }

            // ueberpruefen, ob interner Kopf zurueckkommt
            InterfaceConfig.sInternalHead InternalHead = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));
            // Subtracting the per-element headers from DataLen must give the payload size that was
            // sent, so the reply has to contain the same element count and size.
            if (InternalHead.DataLen-(td_num*HeadSize) != td_all_sizes)
            {
                // Antwortlaenge nicht korrekt
                StopMeasure();
                return false;  				
            }
			
            if (InternalHead.ErrorCode != 0)
            {
                // Sc hat Fehler festgestellt
                StopMeasure();
                return false;  
            } 

            // Daten zurueckschreiben in die MultiDatenstruktur			
            for(int i=0; i<td_num; i++)
            {
                // Each element in the caller's array is replaced with the value read back from its
                // block.
                MultiData[i]  = (T)Marshal.PtrToStructure(new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize + (Int64)HeadSize + ((Int64)td_size+HeadSize)*i), typeof(T));
            }			

            // zusätzlicher Ueberpruefung auf richtigen KopfID
            {
                // Only the first element's ID header is compared with the request's sub-ID and
                // request ID, and this happens after MultiData has already been overwritten.
                InterfaceConfig.sIDHead SharedMemID2 = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize), typeof(InterfaceConfig.sIDHead));
                if(tempID.HMISubID != SharedMemID2.HMISubID ||
                    tempID.ReqID0 != SharedMemID2.ReqID0)
                {
                    // falsche Antwort erhalten                    
                    StopMeasure();
                    return false;  
                }
            }
            StopMeasure();
          
            return true;
        }
        catch (Exception exc)
        {
            // Any exception inside the transfer, including marshalling errors, makes the method
            // return false instead of propagating.
            string msg = exc.Message;
            return false;
        }
        finally
        {
            // Releasing only when acq_mutex is set avoids releasing a mutex this call never
            // obtained.
            if(acq_mutex == true)
            {
                retval = ReleaseMutex(pSyncMemory);
            }
        }		
    }		

    
    

    //--------------------------------------------------------------------
    public override bool TransferData<Ti,To>(Ti iStructData, ref To oStructData, bool iCheckConnection, Int32 iWaitTimeout, int iResponseTimeout)
    {        
        // The connection check is optional, but InitOK is always required.
        if (iCheckConnection == true && Connected == false)
            return false;
        if (InitOK == false)
            return false;
	
	
        StartMeasure();
        Int32 retval        = 0;
        bool  acq_mutex     = false;


        try
        {
            if (InitOK == false)
            {
                StopMeasure();
                return false; 
            }
            // iWaitTimeout bounds both the mutex wait and the ready wait in this overload, and
            // MsgTimeout is not used.
            retval = WaitForMutex(pSyncMemory, iWaitTimeout);
            if (retval != 0)
            {
                StopMeasure();
                return false; 
            }
            acq_mutex = true;

            Int32 iStructDataSize = Marshal.SizeOf(typeof(Ti));
            Int32 oStructDataSize = Marshal.SizeOf(typeof(To));

						
            // internen Kopf setzen
			InterfaceConfig.sInternalHead TempInternalHead = new InterfaceConfig.sInternalHead();
            Int32 InternalHeadSize = Marshal.SizeOf(TempInternalHead);
			
            // A reply that leaves this header untouched keeps ErrorCode at 9999 and is rejected by
            // the ErrorCode check below.
            TempInternalHead.ErrorCode = (Int32)9999;
            if (Connected == true)
                TempInternalHead.Connected = 1;
            else
                TempInternalHead.Connected = 0;


			
            // ScKopf definieren
            InterfaceConfig.sIDHead SharedMemID = new InterfaceConfig.sIDHead();
			        
			Int32 SharedMemIDHeadSize = Marshal.SizeOf(SharedMemID);

            // MethodOutLen tells the peer how large a reply is expected: the ID header plus the
            // marshalled size of To.
            SharedMemID.MethodLen = (ushort)(SharedMemIDHeadSize + iStructDataSize);
            SharedMemID.MethodOutLen = (ushort)(SharedMemIDHeadSize + oStructDataSize);

            SharedMemID.ReqID0 = RequestID++;
            SharedMemID.HMISubID = MyProcessID;
            SharedMemID.ResponseTimeout = iResponseTimeout;

            // DataLen covers the ID header plus the input value; for example, a 24-byte Ti with a
            // 16-byte header gives 40.
            TempInternalHead.DataLen = (ushort)(iStructDataSize + SharedMemIDHeadSize);


            // Werte eintragen
            Marshal.StructureToPtr(TempInternalHead, pSharedMemory, false);
            // The ID header is placed directly after the marshalled internal header, and the input
            // value follows it.
            Marshal.StructureToPtr(SharedMemID, new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize), false);
            Marshal.StructureToPtr(iStructData, new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize + (Int64)SharedMemIDHeadSize), false);

            // Senden ohne Ready
            Int32 irt = SetSendEvent(SendFileDescr);
            if (irt != 0)
            {
                StopMeasure();
                return false;  
            }

            // OpenReadyEvent, warten auf Ready
            retval = WaitForReadyEvent(ReadyFielDescr, iWaitTimeout);
            if (retval != 0)
            {
                // Fehler
                StopMeasure();
                return false;  
            }

            // ueberpruefen, ob interner Kopf zurueckkommt
            InterfaceConfig.sInternalHead InternalHead = (InterfaceConfig.sInternalHead)Marshal.PtrToStructure(pSharedMemory, typeof(InterfaceConfig.sInternalHead));
            // The reply's DataLen must equal the ID header size plus the size of To; with a
            // 16-byte header and a 32-byte To, the peer must report 48.
            if (InternalHead.DataLen - SharedMemIDHeadSize != oStructDataSize)
            {
                // Antwortlaenge nicht korrekt
                StopMeasure();
 			    return false; 
            }
			
            if (InternalHead.ErrorCode != 0)
            {
                // Sc hat Fehler festgestellt
                StopMeasure();
			    return false; 
            }            

            // Daten zurueckschreiben in den OUT-Parameter
            oStructData =
                (To)Marshal.PtrToStructure(new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize + (Int64)SharedMemIDHeadSize), typeof(To));

            // zusätzliche Ueberpruefung auf richtigen Kopf
            {
                // oStructData has already been assigned by this point, so even when the IDs do not
                // match, the caller's variable holds the unverified reply while the method returns
                // false.
                InterfaceConfig.sIDHead SharedMemID2 = (InterfaceConfig.sIDHead)Marshal.PtrToStructure(new IntPtr((Int64)pSharedMemory + (Int64)InternalHeadSize), typeof(InterfaceConfig.sIDHead));
                if (SharedMemID.HMISubID != SharedMemID2.HMISubID ||
                    SharedMemID.ReqID0 != SharedMemID2.ReqID0)
                {
                    // falsche Antwort erhalten
                    StopMeasure();
                    return false;
                }
            }

            StopMeasure();
			return true;
        }
        catch (Exception exc)
        {
            string msg = exc.Message;

            return false;
        }
        finally
        {
            // Mutex in jedem Fall wieder freigeben
            if (acq_mutex)
            {
                // Runs whether the method returned normally, returned early or caught an
                // exception.
                retval = ReleaseMutex(pSyncMemory);
            }
        }				        
    }

    //--------------------------------------------------------------------
    void StartMeasure()
    {
        // Only records a start time in the DateTime fallback mode, and ignores MeasureEnabled.
        if (QueryTimerNotSupport == true)
        {
            startTime = System.DateTime.Now.Ticks;
        }
    }

    
    //--------------------------------------------------------------------
    void StopMeasure ()
    {
        // Updates min and max only when measuring is enabled and the fallback clock is in use.
        if ( fMeasureEnabled == true && QueryTimerNotSupport == true)
        {
            stopTime = System.DateTime.Now.Ticks;
            double t = getDuration();
            // A stored min of 0 is treated as empty, so the first sample always sets it.
            if (t < min || min == 0)
                min = t;
            if (max < t)
                max = t;
        }
    }
    double getDuration()
    {
        // Divides the tick difference by ticks per microsecond: with freq = 10,000,000 the divisor
        // is 10, so 25,000 ticks give 2,500 µs.
        return (double)(this.stopTime - this.startTime) / (double)(this.freq / 1000000);
    }

    public override double TimMin { get { return min; } set { min = value; } }

    public override double TimMax { get { return max; } set { max = value; } }

    public override double TimAvg { get { return avg; } set { avg = value; } }

    public override bool MeasureEnabled { get { return fMeasureEnabled; } set { fMeasureEnabled = value; } }

    /// <summary>
    /// The peer is treated as connected when the region is mapped and the first 32-bit word at
    /// offset 0 of shared memory is non-zero.
    /// </summary>
    public override bool Connected { get { if (pSharedMemory == IntPtr.Zero)
                                                return false;
                                            if (Marshal.ReadInt32(pSharedMemory) == 0)
                                                return false;
                                            else
                                                return true; 
    }
}
   
}
}
