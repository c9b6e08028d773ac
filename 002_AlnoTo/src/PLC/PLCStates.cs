/*
 * Keeps an integer mirror of PLC memory and carries out PLC requests to open an HMI window on a
 * worker thread. Init must run before PlcMemoryRefresh, which fills the table only while
 * PlcMemFormList has entries. A registered callback opens the window: PLCTestOpenWindow starts at
 * most one worker per new request ID. PLCOpenWinMain calls the callback, keeps reporting its
 * result to the library until it is accepted or ClosePLCWinThrd is set, then clears the thread
 * slot under OpenWinLock.
 */
using System;

namespace AlnoTo.PLC
{

    public class PLCStates
    {
        private static bool fClosePLCWinThrd = false;

        /// <summary>
        /// Write-only property. Setting it true stops the worker's result-reporting retries, and
        /// this setter blocks, pumping UI messages every 50 ms, until the worker has cleared
        /// OpenWinPLCThread. Setting it false only stores the flag.
        /// </summary>
        public static bool ClosePLCWinThrd
        {
            set
            {
                fClosePLCWinThrd = value;

                if (fClosePLCWinThrd == true)
                {
                    if (OpenWinPLCThread != null)
                    {
                        while (OpenWinPLCThread != null)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                    }
                }
            }
        }
        private static int[] PlcMemoryTable = null;
        public static System.Collections.Generic.List<System.IntPtr> PlcMemFormList
            = new System.Collections.Generic.List<System.IntPtr>();
        public static void Init()
        {
            // Allocated only once; repeated Init calls keep the existing table and its contents.
            if (null == PlcMemoryTable)
            {
                //Create an array to garantee that all Memory fit
                PlcMemoryTable = new int[Direct.Config.NumberPlcMemSize];
            }
        }
        public static void PlcMemoryRefresh()
        {
            // Skips the read when PlcMemFormList is empty; the table must already exist from Init,
            // because its Length is passed as the size.
            if (PlcMemFormList.Count > 0)
            {
                Direct.PLC.Registers.GetIoPorts(ref PlcMemoryTable, PlcMemoryTable.Length);
            }
        }
        /// <summary>
        /// Returns the live array, not a copy, so callers see each later refresh.
        /// </summary>
        public static int[] PlcMemory{get { return PlcMemoryTable; } }

        #region "PLCOpenWindow"
        private static System.Threading.Thread OpenWinPLCThread = null;
        private static object OpenWinLock = new object();
        private static Direct.PLC.PLCStates.tPLCOpenWindow
            lastPLCOpenWin = new Direct.PLC.PLCStates.tPLCOpenWindow();
        private static Direct.PLC.PLCStates.PLCOpenWindow_Callback_type PLCOpenWinDelegate = null;
        //Method that will be registered to be Called as a callback from the library to open a screen
        //in the HMI
        public static bool SetPLCOpenWindowCallback(Direct.PLC.PLCStates.PLCOpenWindow_Callback_type iFunction)
        {
            // Only the first registration is kept; later calls return false and leave the existing
            // callback in place.
            if (null == PLCOpenWinDelegate)
            {
                PLCOpenWinDelegate = iFunction;
                return true;
            }
            return false;
        }
        public static bool PLCTestOpenWindow(Direct.PLC.PLCStates.tPLCOpenWindow iNewWinData)
        {
            try
            {
                
                if(null == PLCOpenWinDelegate)
                {
                    return false;
                }
                bool fLaunchThread = false;
                lock (OpenWinLock)
                {
                    // A request is handled only when its RequesdID differs from the last accepted
                    // one, so repeated polls of the same request do not reopen the window. A
                    // negative WindowId or a running worker drops the request without recording
                    // its ID, so the same request can be accepted later.
                    if (iNewWinData.RequesdID != lastPLCOpenWin.RequesdID)
                    {
                        if ((iNewWinData.WindowId >= 0) && (OpenWinPLCThread == null ))
                        {
                            //Create a new Thread
                            OpenWinPLCThread = new System.Threading.Thread(PLCOpenWinMain);
                            OpenWinPLCThread.Name = "PLCOpenWindow";
                            lastPLCOpenWin = iNewWinData;
                            fLaunchThread = true;
                        }
                    }
                }
                // The thread is started outside the lock; the worker takes OpenWinLock itself when
                // it clears the slot.
                if (fLaunchThread)
                {
                    OpenWinPLCThread.Start();
                    return true;
                }
            }
            catch
            {

            }
            // Also reached after any exception, which is swallowed.
            return false;
        }
        private static void PLCOpenWinMain()
        {
            // Stays -1 if the callback throws, and that -1 is the result reported to the library.
            Int32 OpenWinThreaResult = -1;
            try
            {
                // Ch is passed one lower than stored, so channel 1 becomes 0.
                OpenWinThreaResult = PLCOpenWinDelegate(lastPLCOpenWin.WindowId, lastPLCOpenWin.Ch - 1,
                                        lastPLCOpenWin.Param1, lastPLCOpenWin.Param2);
            }
            catch
            {
            }
            lock (OpenWinLock)
            {
                Int32 Result = (Int32)(-1);
                // Retries every 50 ms while SetPLCOpenWindowResult returns nonzero. Because
                // OpenWinLock is held during the retries, PLCTestOpenWindow waits on the lock
                // rather than starting a second worker.
                do
                {
                    Result = Direct.PLC.PLCStates.SetPLCOpenWindowResult(lastPLCOpenWin, OpenWinThreaResult);
                    if(Result!=0)
                        System.Threading.Thread.Sleep(50);
                } while ((Result != 0) && (fClosePLCWinThrd == false));
                // Clearing the slot lets the next new request start a thread and releases a
                // ClosePLCWinThrd setter that is waiting.
                OpenWinPLCThread = null;
            }
        }
        #endregion
    }
}
