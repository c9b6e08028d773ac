/*
 * Adds file access, HMI command buffer, serial number, external data, timer persistence and system
 * time entry points to State. ReadFile is the one member with its own logic. It opens a file
 * through StateSerialize.OpenCloseFile, which reports a handle and a length, pulls chunks into the
 * caller's stream until the length is reached or a read yields nothing, then closes the handle.
 * The other members forward to StateSerialize, with three kinds of exception. The callback timer
 * variants return RES_NotImplemented, the emulation multiplier members return -1, and ResetNCready
 * returns false.
 */
using System;
using VELRETORInternal;
using AlnoTo.Direct.PLC;
using System.IO;
using System.Text;
using static AlnoTo.Direct.Common.VELRETOR_Common;

namespace AlnoTo.Direct.Common {
    public static partial class State {
        // Check file exixsts
        public static int CheckFileExists(string iFileName) {
            // The existence check needs neither a handle nor a length, so l and h only satisfy the
            // ref and out parameters, and only the returned int goes back.
            int l = 0;
            uint h = 0;
            return StateSerialize.OpenCloseFile(iFileName, eNCTFOpenTyp.CheckExist, ref h, out l);
        }
        public static int ReadFile(string iFileName, System.IO.MemoryStream ioStream) {
            int l = 0;
            uint h = 0;
            long ii = DateTime.Now.Ticks;
            // On success, h receives the handle and l the file length in bytes. A negative result
            // means the open failed.
            int i = StateSerialize.OpenCloseFile(iFileName, eNCTFOpenTyp.OpenFile, ref h, out l);
            if (i >= 0) {
                // loaded starts at 1 so the loop runs at least once. size is the requested chunk
                // and is passed by ref, so the read call may change it between rounds.
                int tot = 0, loaded = 1, size = 1100;
                // The loop stops when all l bytes are in or a read yields zero or a negative
                // count. For l = 2500 and chunks of 1100, 1100 and 300, tot goes 1100, 2200, 2500
                // and the loop ends.
                while (tot < l && loaded > 0) {
                    // tot is passed as the offset, so each chunk continues where the previous one
                    // stopped.
                    loaded = StateSerialize.ReadFile(h, ref size, tot, ioStream);
                    // A negative count is not added. Because loaded is then not above zero, the
                    // loop exits with tot short of l.
                    if (loaded >= 0) tot += loaded;
                }
                int x = 0;
                // x is 1 for a complete read and 0 for a partial one. l is compared here, before
                // the close call rewrites it through its out parameter.
                if (l == tot) x = 1;;
                // The handle is closed on both the complete and the partial path, but not when the
                // open failed.
                StateSerialize.OpenCloseFile(iFileName, eNCTFOpenTyp.CloseFile, ref h, out l);
                long ii1 = DateTime.Now.Ticks - ii;
                return x;
            }
            else {
                return -2; //err-open
            }
        }
        // HMI Set Data
        public static eBBOXCmdSt SetDatHMI(int iCmd, byte[] iData, bool iCancel) {
            // The byte-array overload goes to SetDatHMIB. The string overload below goes to
            // SetDatHMI, so the type of the argument decides which path a request takes.
            return StateSerialize.SetDatHMIB(iCmd, iData, iCancel);
        }
        // HMI Set Data 2 - set file name in buffer without conversion
        public static eBBOXCmdSt SetDatHMI(int iCmd, string iFileName, bool iCancel) {
            return StateSerialize.SetDatHMI(iCmd, iFileName, iCancel);
        }
        // HMI Get Status
        public static eBBOXCmdSt GetSt(int iCmd, ref int oRes) {
            return StateSerialize.GetSt(iCmd, ref oRes);
        }
        // HMI Get Status & Data
        public static eBBOXCmdSt GetStDat(int iCmd, ref int oRes, ref byte[] oDat, ref int oDataLen) {
            // oDat is passed by ref, so the callee may hand back a different array; oDataLen
            // reports how much of it holds data.
            return StateSerialize.GetStDat(iCmd, ref oRes, ref oDat, ref oDataLen);
        }
        // Generate new serial number
        public static int ExtGen(ref string ioNmb, bool iMode, bool iTest) {
            return StateSerialize.ExtGen(ref ioNmb, iMode, iTest);
        }
        // Get external data
        public static int GetEDataEx(ref uint oVer, ref uint oSer, ref int oType, ref int oYear,
                                    ref int oMillCh, ref int oTurnCh, ref int oRobCh, ref int oAx,
                                    ref int oSp, ref uint oDat, ref long oDate, ref long oOffs) {
            return StateSerialize.GetEDataEx(ref oVer, ref oSer, ref oType, ref oYear,
                    ref oMillCh, ref oTurnCh, ref oRobCh, ref oAx, ref oSp, ref oDat, ref oDate, ref oOffs);
        }
        // Get ExtEEprom Data
        public static int GetEBData(ref ulong oData, int iId) {
            return StateSerialize.GetEBData(ref oData, iId);
        }
        // Get serial number and type
        public static bool GetSer(ref uint oSer, ref int oType, ref int oYear) {
            return StateSerialize.GetSer(ref oSer, ref oType, ref oYear);
        }
        // SW distributor name
        public static int GetDistributor(ref string oName) {
            StringBuilder name = new StringBuilder("", 65);
            int res = -1;
            // The -1 set above is always replaced by this call's result.
            res = StateSerialize.GetDistributor(ref oName);
            return res;
        }
        // Get Timer data from persistent HMI memory
        public static eResultVal getTIMER(eTimerTyp iType, ref ulong[] oData, ref byte[] oCRCData, uint iCh, uint iNumbOfData) {
            // Both arrays are passed by ref, so the callee may replace them rather than fill the
            // caller's arrays.
            return StateSerialize.getTIMER(iType, ref oData, ref oCRCData, iCh, iNumbOfData);
        }
        // Get Timer data from persistent HMI memory
        public static eResultVal getTIMER_Callback(eTimerTyp iType, NVRAM_Callback_type LPCallBack, uint iCh, uint iNumbOfData) {
            // The callback is never invoked, and the result is always RES_NotImplemented.
            return eResultVal.RES_NotImplemented;
        }
        // Set Timer data into persistent HMI memory
        public static eResultVal setTIMER(eTimerTyp iType, ref ulong[] iData, uint iCh, uint iNumbOfData) {
            // iData arrives by ref but is passed on by value, so the callee cannot replace the
            // caller's array reference.
            return StateSerialize.setTIMER(iType, iData, iCh, iNumbOfData);
        }
        // Set Timer data into persistent HMI memory
        public static eResultVal setTIMER_Callback(eTimerTyp iType, NVRAM_Callback_type LPCallBack, ulong[] iData, uint iCh, uint iNumbOfData) {
            return eResultVal.RES_NotImplemented;
        }
        // CPU time
        public static int GetSTime(ref ulong oData, ref sDateTime oTime, bool iLocalTime) {
            return StateSerialize.GetSTime(ref oData, ref oTime, iLocalTime);
        }
        public static int SetSTime(ulong iData, sDateTime iTime, bool iLocalTime) {
            return StateSerialize.SetSTime(iData, iTime, iLocalTime);
        }
        // Emulation speed multiplier control
        public static int GetEmulSpeedMultiplier() { return -1; }
        /// <summary>
        /// Both emulation multiplier members return -1 whatever the input.
        /// </summary>
        public static int SetEmulSpeedMultiplier(int iMultiplier) { return -1; }
        // Reset NSP NCTready flag
        public static bool ResetNCready() { 
            // Always returns false, and no flag is changed here.
            return false;
        }
    }
}
