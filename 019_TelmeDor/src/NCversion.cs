/*
 * Reads the HMI assembly, platform flags and the real-time side to build version strings for
 * display. RefreshVersion must run first: it fills HMIVer, HwType, HwRevision, HMIBuild and
 * RtTimeSlice, and appends a product suffix to Config.VersionText. HMIVersion and the two combined
 * HMI properties only format those stored values. The RT version properties ask
 * SystemStart.GetRtVersion again on every read instead of caching.
 */
using System;
using System.IO;
using System.Reflection;
using AlnoTo.Direct.Common;

namespace TelmeDor
{
    /// <summary>
    /// For get version NC system
    /// </summary>
    public static class NCversion
    {
        /// <summary>
        /// HMI version (software part)
        /// </summary>
        private static Version HMIVer = null;
        /// <summary>
        /// Type of HMI hardware (PC, NCT300,NCT69,NCT204,NCT304,NCT211)
        /// </summary>
        public static string HwType { get; private set; } = "NCT300";
        /// <summary>
        /// Hardware revision (CNC or PC)
        /// </summary>
        public static string HwRevision { get; private set; } = "";
        /// <summary>
        /// HMI version build date
        /// </summary>
        public static string HMIBuild { get; private set; } = "";
        /// <summary>
        /// Rt time slice (only numbers)
        /// </summary>
        public static string RtTimeSlice { get; private set; } = "";
        /// <summary>
        /// Get hmi version, type and cnc / pc
        /// </summary>
        /// <returns></returns>
        public static bool RefreshVersion()
        {
            // Any exception makes the method return false, but the fields already assigned before
            // the failure keep their new values.
            try
            {
                string strVersion = "";
                // HMIVersion and the combined HMI properties return only the architecture or an
                // empty string until this assignment has run once.
                HMIVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

                // Branch order decides HwType: CE7 wins first, then client mode without NCT300
                // mode, then NCT300 mode. If none match, the "NCT300" initializer or the value
                // from an earlier call stays.
                if (Config.GetPlatformCE7)
                    HwType = "NCT211";
                else if ((AlnoTo.Direct.Config.HMIClientMode) && !AlnoTo.Direct.Config.NCT300Mode)
                {
                    HwType = "NCT202";                    
                }
                else if (AlnoTo.Direct.Config.NCT300Mode)
                {
                    // With fewer than two touch points (a single-touch panel) the type is NCT204,
                    // otherwise NCT304.
                    if (Config.MaximumTouchNr < 2)                    
                    HwType = "NCT204";
                    else HwType = "NCT304";
                }
                int iRtTimeSlice;
                FileInfo fileInfo = null;
                try
                {
                    // An HMI major version of 4 or 5 overrides whatever type was chosen above. The
                    // empty catch keeps a version parse failure from aborting the refresh.
                    if (((new Version(HMIVer.ToString())).Major == 4) || ((new Version(HMIVer.ToString())).Major == 5))
                        HwType = "NCT4";
                }
                catch { }
                // Config is loaded from the RT side before reading parameter 0, which is the time
                // slice used below.
                AlnoTo.Direct.Config.LoadConfigFromRt();
                iRtTimeSlice = SystemStart.GetConfigRtParam(0);
                // -1 means no value, which leaves an empty suffix. For example, 2500 gives " -
                // 2.5msec", with the decimal separator following the current culture.
                if (iRtTimeSlice != -1)                
                    RtTimeSlice = " - " + (iRtTimeSlice / 1000.0).ToString() + "msec";                
                else RtTimeSlice = "";

                fileInfo = new FileInfo(Assembly.GetExecutingAssembly().GetName().CodeBase.Replace("file:///", ""));
                string dir = null;

                if (fileInfo.Exists)
                {
                    dir = fileInfo.DirectoryName + @"\";
                }
                // The build stamp is the file's last write time, converted to UTC and formatted
                // with the language's date format.
                DateTime dtTimeStamp = fileInfo.LastWriteTime;
                dtTimeStamp = dtTimeStamp.ToUniversalTime();
                HMIBuild = dtTimeStamp.ToString(Language.GetDateTimeFormat);

                // The product name is read from the calling assembly, not the executing one used
                // above.
                object[] attributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length > 0)
                {
                    strVersion = ((AssemblyProductAttribute)attributes[0]).Product;
                }
                // Only the text from the first space on, with the space kept, is appended. For
                // example, "Abc 2.0" adds " 2.0" to Config.VersionText. A name without a space
                // adds nothing.
                if (strVersion.IndexOf(" ") != -1)
                {
                    strVersion = strVersion.Substring(strVersion.IndexOf(" "));                    
                    Config.VersionText += strVersion;
                }
                // Hardware revision comes from the NC hardware type only in NCT300 or client mode;
                // any other setup is reported as PC. For eHWTypeNCU_HD, HwRevision changes only
                // when HwType is NCT4, otherwise it keeps its previous value.
                if (AlnoTo.Direct.Config.NCT300Mode || AlnoTo.Direct.Config.HMIClientMode)
                    switch (AlnoTo.Direct.Config.NCHardwareType)
                    {
                        case AlnoTo.Direct.Config.eHWType.eHWTypeNewNCU: HwRevision =" CNC rev:A22"; break;
                        case AlnoTo.Direct.Config.eHWType.eHWTypePanelA30NC: HwRevision = " CNC rev:A30"; break;
                        case AlnoTo.Direct.Config.eHWType.eHWTypeNCUA31: HwRevision = " CNC rev:A31"; break;
                        case AlnoTo.Direct.Config.eHWType.eHWTypeNCU_HD: if (HwType == "NCT4") HwRevision = " CNC"; break;
                        default: HwRevision = " - Unknown HW!"; break;
                    }
                else
                    HwRevision = " PC";
                return true;
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                // False tells the caller that the refresh did not complete.
                return false;
            }
        }
        /// <summary>
        /// Test if it is HMI 64 or 32 bit
        /// </summary>
        /// <returns></returns>
        public static bool IsHMI64bit
        {
            get
            {
                // Pointer size is 8 bytes in a 64-bit process and 4 in a 32-bit one.
                return IntPtr.Size == 8;
            }
        }
        /// <summary>
        /// Get string version and build date of NC SYSTEM
        /// Write only base, OPC interface and NC STACK version
        /// </summary>
        /// <returns></returns>
        public static string RTVersionFullInfo
        {
            get
            {
                string strversion;
                Version version;
                DateTime dtBuild;
                // A return of 0 means the RT version and build date were obtained; any other value
                // yields an empty string.
                int ret = SystemStart.GetRtVersion(out version, out dtBuild);
                if (ret == 0)
                {
                    strversion = version.Major.ToString() + "." + version.Minor.ToString();
                    if (version.Build > 0)
                        strversion = strversion + "." + version.Build.ToString();
                    strversion = strversion + "." + version.Revision.ToString();
                    // CRLF puts the build date on a second line below the version number.
                    return (strversion + "\r\nBuild " + dtBuild.ToUniversalTime().ToString(Language.GetDateTimeFormat));
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// Version of NC 
        /// Only base, OPC interface and NC STACK version
        /// </summary>
        public static string RTVersion
        {
            get
            {
                string strversion;
                Version version;
                DateTime dtBuild;
                // Formats the version the same way as RTVersionFullInfo, without the date line.
                int ret = SystemStart.GetRtVersion(out version, out dtBuild);
                if (ret == 0)
                {
                    strversion = version.Major.ToString() + "." + version.Minor.ToString();
                    if (version.Build > 0)
                        strversion = strversion + "." + version.Build.ToString();
                    strversion = strversion + "." + version.Revision.ToString();
                    return strversion;
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// NC version build date - it is NC version date (not for one part of version)
        /// </summary>
        public static string RTVersionBuildDate
        {
            get
            {
                Version version;
                DateTime dtBuild;
                int ret = SystemStart.GetRtVersion(out version, out dtBuild);
                if (ret == 0)
                {
                    // Returns only the build date, converted to UTC and formatted with the
                    // language's date format.
                    return dtBuild.ToUniversalTime().ToString(Language.GetDateTimeFormat);                       
                }
                else
                    return "";
            }
        }
        /// <summary>
        /// Get HMI version (only the die number part)
        /// </summary>
        public static string HMIVersion
        {
            get
            {
                if (HMIVer == null)
                    return "";
                string strVersion = "";
                if (HMIVer.Build == 0)
                    strVersion = HMIVer.Major + "." + HMIVer.Minor + "." + HMIVer.Revision;
                else
                    strVersion = HMIVer.Major + "." + HMIVer.Minor + "." + HMIVer.Build + "." + HMIVer.Revision;
                if (HMIVer != null)
                    if (HMIVer.Build > 0)
                        strVersion += "T";

                return strVersion;
            }
        }
        /// <summary>
        /// HMI version (only for the architecture 32 or 64 bit)
        /// </summary>
        public static string HMIArch
        {
            get
            {
                if (IsHMI64bit)
                    return " (64bit)";
                return " (32bit)";
            }
        }
        /// <summary>
        /// Get full HMI verison (version, architecture and rt slice)
        /// </summary>
        public static string HMIVersionFullInfo
        {
            get
            {
                try
                {
                    // The result is the version, time slice and architecture in that order, for
                    // example "2.4.15 - 2.5msec (64bit)".
                    return (HMIVersion + RtTimeSlice + HMIArch);
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Get display version in profile window
        /// </summary>
        public static string HMIVersionDisplayInfo
        {
            get
            {
                try
                {
                    // Same as HMIVersionFullInfo but without the RT time slice.
                    return (HMIVersion + HMIArch);
                }
                catch
                {
                    return "";
                }
            }
        }
    }
}
