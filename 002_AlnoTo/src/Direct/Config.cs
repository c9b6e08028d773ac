/*
 * The configuration of the kernel as the panel sees it: the sizes of the machine (channels, axes,
 * spindles, offsets, PLC), the mode the panel runs in (local, client of a remote kernel) and the
 * directories of the client and of the server. LoadConfigFromRt (Config.Load.cs) reads the sizes from
 * the kernel; the Conv_ methods turn a path seen by the client into the path the server sees and back.
 */
using System;

namespace AlnoTo.Direct
{
    public static partial class Config
    {
        public enum eHWType
        {
            eHWTypeUnknown = 0,
            eHWTypeNewNCU,
            eHWTypePanelA30NC,
            eHWTypeNCUA31,
            eHWTypeNCU_HD
        }

        // machine sizes: the limits of the controller until LoadConfigFromRt reads the kernel's
        public static int NumberOfChannels = 8;
        public static int NumberOfAxes = 32;
        public static int NumberOfSpindles = 16;
        public static int NumberOfGroupG = Channel.State.NumberOfGroupG;
        public static int NumberOfSubWorkOffset = 99;
        public static int NumberOfMaxToolOffsets = 1000;
        public static int NumberOfMacroLevels = 5;
        public static int NumberOfPLCKeybNumber = 4;
        public static int NumberPlcMemSize = 10000;
        public static int RT_TimeSlice = 1000;
        public static int RT_PlcPeriod = 1000;
        public static bool RT_OK = false;
        public static bool NewEcatNVRAM = false;
        public static int NCplatformID = 0;
        public static eHWType NCHardwareType = eHWType.eHWTypeUnknown;
        public static string PlcNameWithPath = "";
        public static bool EnableMOPlogs = false;

        // run mode of the panel
        public static bool HMIClientMode = true;
        public static bool HMILocalMode = false;
        public static bool HMIClientRun = false;
        public static bool VELRETOR300Mode = false;
        public static bool NCT300Mode = false;
        public static bool GetPlatformCE = Environment.OSVersion.Platform == PlatformID.WinCE;

        // directories: what the client names (ClientName, ProgDrive) and what the server names
        public static string HMIClientClientName = "";
        public static string HMIClientServerName = "";
        public static string HMIDir_ProgDrive = "";
        public static string HMIDir_ServerProgName = "";

        /// <summary>
        /// Path of the client -> the same file as the server names it.
        /// </summary>
        public static bool Conv_ClientToServer(string iPath, ref string oPath)
        {
            if (iPath == null)
                return false;
            oPath = ChangeRoot(iPath, HMIDir_ProgDrive, HMIDir_ServerProgName)
                 ?? ChangeRoot(iPath, HMIClientClientName, HMIClientServerName)
                 ?? iPath;
            return true;
        }

        /// <summary>
        /// Path of the server -> the same file as the client names it.
        /// </summary>
        public static bool Conv_ServerToClient(string iPath, ref string oPath)
        {
            if (iPath == null)
                return false;
            oPath = ChangeRoot(iPath, HMIDir_ServerProgName, HMIDir_ProgDrive)
                 ?? ChangeRoot(iPath, HMIClientServerName, HMIClientClientName)
                 ?? iPath;
            return true;
        }

        static string ChangeRoot(string iPath, string iFrom, string iTo)
        {
            if (!HMIClientMode || string.IsNullOrEmpty(iFrom) || string.IsNullOrEmpty(iTo))
                return null;
            if (!iPath.StartsWith(iFrom, StringComparison.OrdinalIgnoreCase))
                return null;
            return iTo + iPath.Substring(iFrom.Length);
        }
    }
}
