/*
 * Adds the State class's runtime status, watchdog, logger, ground-state, beep and temperature
 * calls. Most of them pass their arguments straight to the StateSerialize method of the same name
 * and return its result unchanged. The ref parameters are passed through so that the callee can
 * fill them in. Three members do no work: SystemPowerModeChangedEvents returns 0, and GetRtKeyInfo
 * and SetBeepWave_API return false without touching their arguments.
 */
using VELRETORInternal;
using AlnoTo.Direct.PLC;
using static AlnoTo.Direct.Common.VELRETOR_Common;

namespace AlnoTo.Direct.Common {
    public static partial class State {
        // Get RT info
        public static byte GetRtInfo(ref tRtInfo p) {
            return StateSerialize.GetRtInfo(ref p);
        }
        #region netFx4

        // Get RT status
        public static bool GetRtStatus(ref tRtStatus oStatus) {
            return StateSerialize.GetRtStatus(ref oStatus);
        }
        // HMI send watchdog
        public static byte HMIWatchdog(int HMIWDfeed) {
            return StateSerialize.HMIWatchdog(HMIWDfeed);
        }
        // Get RT Status + Info
        public static int GetRtMultiStatus(int iHMIWDfeed,
                                    ref tRtStatus oStatus, ref tRtInfo oInfo, ref byte oCpuTemp, ref byte oSysTemp,
                                   ref uint oPLCButtons, ref SwMachineKeyb.eKeybLow oKeybLow, ref SwMachineKeyb.eKeybHigh oKeybHigh,
                                   ref short oYaxley, ref short oSpindleOvr, ref PLCStates.tPLCOpenWindow oPLCOpnWin) {
            // The watchdog feed and all ten ref outputs go through a single call. A caller gets
            // status, info, temperatures, buttons, keyboard state, oYaxley, spindle override and
            // the open window together, with the int result passed back as it comes.
            return StateSerialize.GetRtMultiStatus(iHMIWDfeed, ref oStatus, ref oInfo, ref oCpuTemp, ref oSysTemp, ref oPLCButtons,
                                    ref oKeybLow, ref oKeybHigh, ref oYaxley, ref oSpindleOvr, ref oPLCOpnWin);
        }
        // Reset maximum CPU time
        public static void MaxTimeReset() {
            StateSerialize.MaxTimeReset();
        }
        // Set/get MOP configuration logger
        public static bool SetConfigMOPlog(bool enable) {
            return StateSerialize.SetConfigMOPlog(enable);
        }
        public static bool GetConfigMOPlog(ref bool enable) {
            // The flag is written through ref and the bool result is returned on its own, so
            // callers should check the result before trusting enable.
            return StateSerialize.GetConfigMOPlog(ref enable);
        }
        // Set emergency ground state
        public static void SetGroundState(int value) {
            StateSerialize.SetGroundState(value);
        }
        public static bool GetGroundState() {
            return StateSerialize.GetGroundState();
        }
        public static ushort SystemPowerModeChangedEvents(int modeVal) {
            // modeVal is ignored and the result is always 0.
            return 0;
        }
        public static bool GetRtKeyInfo(ref ushort status, ref ushort number, ref string name) {
            // status, number and name stay as the caller passed them, and the result is always
            // false.
            return false;
        }
        public static bool SetBeepWave_API(byte[] iData, int iLength) {
            // Neither the wave data nor its length is used, and the result is always false.
            return false;
        }
        public static void PlayBeep() {
            StateSerialize.PlayBeep();
        }
        public static void SetBeepEnable_API(bool enable) {
            StateSerialize.SetBeepEnable_API(enable);
        }
        public static bool GetHwTemperature(ref byte cpuTemp, ref byte sysTemp) {
            // Both temperatures come back through ref. The bool result tells whether the values
            // were supplied.
            return StateSerialize.GetHwTemperature(ref cpuTemp, ref sysTemp);
        }
        
        #endregion netFx4
    }
}
