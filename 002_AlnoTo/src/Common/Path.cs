/*
 * Keeps every folder path the application uses as static properties. Until set-up runs, the values
 * are bare relative folder names; after it runs they are absolute paths built under a Config
 * folder, a program folder or a system root. SetFullPathName picks the base folders by platform,
 * resolves them to absolute form and prefixes the relative names in place.
 * SetFullPathNameVELRETOR300 and SetFullPathNameForClient instead rebuild every path from the
 * constant folder names. RefreshDirNamesFromRt chooses between those two from the mode flags in
 * AlnoTo.Direct.Config, so callers see updated paths through the same properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AlnoTo.Direct;
using System.Runtime.InteropServices;

namespace AlnoTo.Common
{
    /// <summary>
    /// Inside this class the simple names Config and System resolve to the properties declared
    /// here, not to the external configuration class or the System namespace, which is why the
    /// external class is written fully qualified as AlnoTo.Direct.Config.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// Stays true until SetFullPathName first does its work; after that, calls without a config
        /// path change nothing. SetFullPathNameForClient also reads it to run the default set-up
        /// once before overriding paths.
        /// </summary>
        private static bool bFirstDirCall = true;

        /// <summary>
        /// Initial value is only a placeholder; the first SetFullPathName run sets it again by
        /// platform and turns it into an absolute path.
        /// </summary>
        private static string fPathNameMemConfig = @"\Temp\Config\";
        public static string MemConfig
        {
            get { return fPathNameMemConfig; }
        }

        /// <summary>
        /// Root folder under which Programs (and, without a config path, Config) are placed.
        /// SetFullPathNameVELRETOR300 moves it to the parent of the Config folder, and
        /// SetFullPathNameForClient moves it to the client folder.
        /// </summary>
        private static string fPathNameSystem = @"\Storage Card\";
        public static string System
        {
            get { return fPathNameSystem; }
        }

        /// <summary>
        /// Relative to the process working directory; DirectoryInfo.FullName turns it into an
        /// absolute folder at set-up.
        /// </summary>
        private const string cCurrentDir = @".\";
        /// <summary>
        /// Every folder name ends in a backslash, so plain concatenation such as Config + cOffset
        /// gives a valid nested folder path without extra separators.
        /// </summary>
        public const string cConfig = @"Config\";
        public const string cPrograms = @"Programs\";
        private const string cOffset = @"Offset\";
        private const string cPlcVar = @"PlcVar\";
        private const string cParams = @"Param\";
        private const string cLog = @"Log\";
        private const string cBinLog = @"LogBin\"; //not mandatory
        private const string cUsersExe = @"Usersexe\";
        private const string cVariable = @"Variable\";
        private const string cToolData = @"Tooldata\";
        private const string cMachineKeyboard = @"MchKeyboard\";
        private const string cForms = @"Forms\";
        private const string cHelpHTM = @"HTM\";
        private const string cHelpJPG = @"JPG\";
        private const string cEasyNC = @"EasyNC\";
        private const string cECATXml = @"XML\";
        private const string cSystemMacros = @"SystemMacros\";
        private const string cECATDrv = @"Drive\";         //manual
        private const string cECATDevice = @"Devices\";    //manual

        /// <summary>
        /// Legacy and current machine data roots; the Machine and Fixture sub-folder names below
        /// are appended under either root.
        /// </summary>
        public const string cMachDataLegacy = @"CNCSimData\";
        public const string cMachData = @"MachData\";
        public const string cMachData_Mach = @"Machine\";
        public const string cMachData_Fixture = @"Fixture\";


        /// <summary>
        /// GetFullPathName using Config place and local Programs with params
        /// </summary>
        public static void SetFullPathName(bool needProgsPath)
        {
            // With no config or program path given, Config is kept if already absolute or else
            // placed under the system root, and Programs goes under the system root.
            SetFullPathName( needProgsPath, null, null, null );
        }
        /// <summary>
        /// GetFullPathName using Config place and local Programs with params
        /// </summary>
        public static void SetFullPathName(bool needProgsPath, string strConfigPath, string strProgPath, string strProgSysPath)
        {
            // A non-null config path forces a rebuild even after the first call, which is how a
            // changed config location is applied at runtime.
            if ( bFirstDirCall || strConfigPath != null ) {
                bFirstDirCall = false;

                // On Windows CE the fixed device folders are used; on a desktop both folders are
                // relative to the working directory.
                if ( AlnoTo.Direct.Config.GetPlatformCE ) {
                    fPathNameMemConfig   = @"\Temp\Config\";
                    fPathNameSystem      = @"\Storage Card\";
                } else {
                    fPathNameMemConfig   = @".\Temp\";
                    fPathNameSystem      = cCurrentDir;
                }
                //Get full path and try to strip non-existent as it is done in GetFileAttributes
                fPathNameMemConfig = new DirectoryInfo(fPathNameMemConfig).FullName;
                fPathNameSystem    = new DirectoryInfo(fPathNameSystem   ).FullName;
                // Upper-cases a drive letter so paths compare consistently, e.g. "c:\cnc\" becomes
                // "C:\cnc\"; paths without a colon are left as they are.
                if ( fPathNameSystem.Length > 0  &&  fPathNameSystem.IndexOf(':') != -1 )
                    fPathNameSystem = fPathNameSystem[0].ToString().ToUpper() + fPathNameSystem.Substring(1, fPathNameSystem.Length-1);

                // Without a config path, a relative Config is placed under the system root, while
                // the absolute default (it contains a colon) is kept; ConfigParent becomes the
                // system root in both cases.
                if ( strConfigPath == null ) {
                    //Use current folder as parent of Config folder
                    if ( Config.IndexOf(":") < 0 )
                        Config = fPathNameSystem + Config;
                    ConfigParent = fPathNameSystem;

                } else {
                    // OffsConfig still equal to the bare constant means no earlier call has
                    // prefixed the names. Any other value means they already hold absolute paths,
                    // so all are reset to the bare names before being prefixed again; without
                    // this, a second call would prefix paths twice.
                    if ( OffsConfig != cOffset ) {
                        //For Legacy don't use MachData_ folder existing in config folder root
                        OffsConfig     = cOffset;
                        PlcVarConfig   = cPlcVar;
                        Params         = cParams;
                        Logs           = cLog;
                        BinLogs        = cBinLog;
                        Forms          = cForms;
                        HelpHTM        = cHelpHTM;
                        HelpJPG        = cHelpJPG;
                        SupportExe     = cUsersExe;
                        MacroVarConfig = cVariable;
                        ToolDatabase   = cToolData;
                        MachineKeyboard= cMachineKeyboard;
                        EasyNC         = cEasyNC;
                        ECATXml        = cECATXml;
                        SystemMacros   = cSystemMacros;
                        ECATDrv        = cECATDrv;
                        ECATDevice     = cECATDevice;
                        //Legacy Machine data paths
                        MachineDataLegacy        = cMachDataLegacy   ;
                        MachineDataLegacy_Mach   = cMachDataLegacy + cMachData_Mach;
                        //For legacy EasyNC folder name is CNCSimData, but for new USE is MachData\EasyNC and Users = MachData\MachineUsers]
                        //Machine data paths
                        MachineData          = cMachData         ;
                        MachineData_Mach     = cMachData + cMachData_Mach;
                        MachineData_Fixture  = cMachData + cMachData_Fixture;
                    }
                    // ConfigParent is the parent folder with a trailing backslash, e.g.
                    // "C:\CNC\Config" gives "C:\CNC\". An empty path leaves ConfigParent empty. If
                    // no parent can be found, the exception is swallowed and ConfigParent keeps
                    // its previous value.
                    Config = strConfigPath;
                    try {
                        if ( strConfigPath.Length > 0 )
                            ConfigParent = new DirectoryInfo(strConfigPath).Parent.FullName;
                        else
                            ConfigParent = strConfigPath;
                        if ( ConfigParent.Length > 0  &&  ConfigParent[ConfigParent.Length-1] != '\\' )
                            ConfigParent += '\\';
                    } 
                    catch
                    {}
                }

                // An explicit program path is used as given. Otherwise Programs goes under the
                // system root; when programs are not needed, the system root itself serves as the
                // program folder.
                if ( needProgsPath ) {
                    if ( strProgPath != null )
                        ProgramPrimaryName = strProgPath;
                    else
                        ProgramPrimaryName = fPathNameSystem + ProgramPrimaryName;
                } else {
                    ProgramPrimaryName = fPathNameSystem;
                }

                // From here the still-relative names are prefixed in place with Config, which is
                // why they must be bare names when this point is reached.
                OffsConfig     = Config + OffsConfig    ;
                PlcVarConfig   = Config + PlcVarConfig  ;
                Params         = Config + Params        ;
                Logs           = Config + Logs          ;
                BinLogs        = Config + BinLogs       ;
                Forms          = Config + Forms         ;
                //HelpHTM not based on Config + HelpHTM, because HTM folder can be based on dir of Config
                //use old Config + HelpHTM if not exists
                if (strConfigPath != null) {
                    // HelpHTM is first looked for under the given config path, or taken as is when
                    // it already contains a drive colon.
                    DirectoryInfo dirInfo = null;
                    if ( HelpHTM.IndexOf(":") < 0 )
                        dirInfo = new DirectoryInfo(strConfigPath + HelpHTM);
                    else
                        dirInfo = new DirectoryInfo(HelpHTM);
                    // When that folder is missing, HelpHTM is placed under a Config folder beside
                    // the parent of Config. For example, Config "C:\CNC\Cfg\" gives
                    // "C:\CNC\Config\HTM\". If the parent cannot be resolved, the system root is
                    // used instead.
                    if (!dirInfo.Exists) {
                        try {
                            dirInfo = new DirectoryInfo(Config);
                            string parentDir = dirInfo.Parent.FullName;
                            if ( parentDir.Length > 0  &&  parentDir[parentDir.Length-1] != '\\' )
                                parentDir += '\\';
                            HelpHTM = parentDir + cConfig + HelpHTM;
                        } catch {
                            HelpHTM = fPathNameSystem + cConfig + HelpHTM;
                        }
                    } else
                        HelpHTM  = Config + HelpHTM;
                } else
                    HelpHTM  = Config + HelpHTM;
                HelpJPG        = Config + HelpJPG       ;
                SupportExe     = Config + SupportExe    ;
                MacroVarConfig = Config + MacroVarConfig;
                ToolDatabase   = Config + ToolDatabase  ;
                MachineKeyboard= Config + MachineKeyboard;
                EasyNC         = Config + EasyNC  ;
                ECATXml        = Config + ECATXml         ;
                //SystemMacros not based on Config + SystemMacros, because Macros can be located in Programs folders
                if (strProgSysPath != null)
                    SystemMacros  = strProgSysPath;
                else
                    SystemMacros  = ProgramPrimaryName + SystemMacros;
                ECATDrv        = Config + ECATDrv         ;
                ECATDevice     = Config + ECATDevice         ;

                //Machine data paths
                MachineDataLegacy      = Config + MachineDataLegacy   ;
                // Built from MachineDataLegacy after it has been made absolute, so the Machine
                // sub-folder lands under the Config-based legacy root.
                MachineDataLegacy_Mach = MachineDataLegacy + cMachData_Mach;
                MachineData            = Config + MachineData         ;
                MachineData_Mach       = MachineData + cMachData_Mach;
                MachineData_Fixture    = MachineData + cMachData_Fixture;
            }
        }

        /// <summary>
        /// Sets up paths for the local real-time mode from an explicit config folder and program
        /// folder. It runs the general set-up first, then rebuilds every path so that all of them
        /// rest on the absolute forms of those two folders.
        /// </summary>
        private static void SetFullPathNameVELRETOR300(string iConfigFolder, string iProgramFolder)
        {
            // Trailing backslashes are added first because later steps concatenate folder names
            // directly onto these paths.
            if ( iConfigFolder != null  &&  iConfigFolder.Length>0  &&  iConfigFolder[iConfigFolder.Length-1] != '\\' )
                iConfigFolder += '\\';
            if ( iProgramFolder != null  &&  iProgramFolder.Length>0  &&  iProgramFolder[iProgramFolder.Length-1] != '\\' )
                iProgramFolder += '\\';

            // The config folder is not null here, so SetFullPathName always runs fully; the bare
            // names are reset and HelpHTM gets its fallback handling. Most of its results are then
            // overwritten below.
            SetFullPathName( true, iConfigFolder, iProgramFolder, null );
            //Adjust fPathNameSystem s to parent dir of Config folder - used in Macros and other path places
            string configFolderAbs = new DirectoryInfo(iConfigFolder).FullName;
            // Backslash is needed both for the concatenations below and for the EndsWith test on
            // the Config folder name.
            if ( configFolderAbs.Length > 0  &&  configFolderAbs[configFolderAbs.Length-1] != '\\' )
                configFolderAbs += '\\';

            Config = configFolderAbs;
            // Strips the last folder to get the root. For example, "C:\CNC\Config\" (14 chars) has
            // 7 chars removed from index 6, i.e. "\Config", which leaves "C:\CNC\". This becomes
            // both the system root and ConfigParent.
            if ( configFolderAbs.EndsWith(cConfig) ) {
                fPathNameSystem = configFolderAbs.Remove(configFolderAbs.Length-8, 7);
                if ( fPathNameSystem.Length > 0  &&  fPathNameSystem[fPathNameSystem.Length-1] != '\\' )
                    fPathNameSystem += '\\';
                ConfigParent = fPathNameSystem;
            }

            ProgramPrimaryName   = new DirectoryInfo(iProgramFolder).FullName;
            if ( ProgramPrimaryName.Length > 0  &&  ProgramPrimaryName[ProgramPrimaryName.Length-1] != '\\' )
                ProgramPrimaryName += '\\';

            // Built from the constants rather than the current values, so the result does not
            // depend on what the earlier SetFullPathName call left in these properties.
            OffsConfig     = Config + cOffset;
            PlcVarConfig   = Config + cPlcVar;
            Params         = Config + cParams;
            Logs           = Config + cLog;
            BinLogs        = Config + cBinLog;
            Forms          = Config + cForms;
            HelpHTM        = Config + cHelpHTM;
            HelpJPG        = Config + cHelpJPG;
            SupportExe     = Config + cUsersExe;
            MacroVarConfig = Config + cVariable;
            ToolDatabase   = Config + cToolData;
            MachineKeyboard= Config + cMachineKeyboard;
            EasyNC         = Config + cEasyNC;
            ECATXml        = Config + cECATXml;
            SystemMacros   = ProgramPrimaryName + cSystemMacros;
            ECATDrv        = Config + cECATDrv;
            ECATDevice     = Config + cECATDevice;

            //Legacy Machine data paths
            MachineDataLegacy      = Config + cMachDataLegacy   ;
            MachineDataLegacy_Mach = MachineDataLegacy + cMachData_Mach;
            //For legacy EasyNC folder name is CNCSimData, but for new USE is MachData\EasyNC and Users = MachData\MachineUsers]
            //Machine data paths
            MachineData            = Config + cMachData         ;
            MachineData_Mach       = MachineData + cMachData_Mach;
            MachineData_Fixture    = MachineData + cMachData_Fixture;

            // Publishes the root folder; RefreshDirNamesFromRt passes this value back to
            // SetFullPathNameForClient in remote mode.
            AlnoTo.Direct.Config.HMIClientClientName = fPathNameSystem;
        }

        /// <summary>
        /// Roots every path at a client folder, e.g. "C:\Client" gives Config "C:\Client\Config\"
        /// and ProgramPrimaryName "C:\Client\Programs\". MemConfig and ConfigParent stay as the
        /// default set-up left them.
        /// </summary>
        public static int SetFullPathNameForClient(string name)
        {
            int iResult = 0;
            // Makes sure the one-time default set-up (MemConfig and the first-call flag) has run
            // before the paths are overridden.
            if (bFirstDirCall)
                SetFullPathName(true);

            fPathNameSystem = new DirectoryInfo(name).FullName;
            if ( fPathNameSystem.Length > 0  &&  fPathNameSystem[fPathNameSystem.Length-1] != '\\' )
                fPathNameSystem += '\\';

            Config         = fPathNameSystem + cConfig;
            ProgramPrimaryName   = fPathNameSystem + cPrograms;
            OffsConfig     = Config + cOffset;
            PlcVarConfig   = Config + cPlcVar;
            Params         = Config + cParams;
            Logs           = Config + cLog;
            BinLogs        = Config + cBinLog;
            Forms          = Config + cForms;
            HelpHTM        = Config + cHelpHTM;
            HelpJPG        = Config + cHelpJPG;
            SupportExe     = Config + cUsersExe;
            MacroVarConfig = Config + cVariable;
            ToolDatabase   = Config + cToolData;
            MachineKeyboard= Config + cMachineKeyboard;
            EasyNC         = Config + cEasyNC;
            ECATXml        = Config + cECATXml;
            SystemMacros   = ProgramPrimaryName + cSystemMacros;
            ECATDrv        = Config + cECATDrv;
            ECATDevice     = Config + cECATDevice;

            //Legacy Machine data paths
            MachineDataLegacy      = Config + cMachDataLegacy   ;
            MachineDataLegacy_Mach = MachineDataLegacy + cMachData_Mach;
            //For legacy EasyNC folder name is CNCSimData, but for new USE is MachData\EasyNC and Users = MachData\MachineUsers]
            //Machine data paths
            MachineData            = Config + cMachData         ;
            MachineData_Mach       = MachineData + cMachData_Mach;
            MachineData_Fixture    = MachineData + cMachData_Fixture;

            if (iResult == 1)
                AlnoTo.Direct.Config.HMIClientClientName = fPathNameSystem;

            return iResult;
        }

        /// <summary>
        /// In HMI Local mode/Client gets last Config path, used for update changes
        /// </summary>
        public static void RefreshDirNamesFromRt()
        {
            // Only client and local real-time modes re-read paths. Local mode asks the runtime for
            // its config and program folders and rebuilds only when both queries return non-zero.
            // Remote mode rebuilds from the stored client folder name.
            if ( AlnoTo.Direct.Config.HMIClientMode || AlnoTo.Direct.Config.VELRETOR300Mode ) {
                //From local UI for local VELRETOR
                if ( AlnoTo.Direct.Config.HMILocalMode ) {
                    string strConfigPath = "";
                    string strProgPath = "";
                    int res1 = AlnoTo.Direct.Common.SystemStart.GetConfigPath( ref strConfigPath );
                    int res2 = AlnoTo.Direct.Common.SystemStart.GetDefaultProgPath( ref strProgPath );
                    if ( res1!=0 && res2!=0 )
                        SetFullPathNameVELRETOR300(strConfigPath, strProgPath);

                //From Remote UI via ActiveX
                } else
                    SetFullPathNameForClient(AlnoTo.Direct.Config.HMIClientClientName);
            }
        }

        public static string DirCreateErrorText = "";
        /// <summary>
        /// Absolute default; because it contains a drive colon, a first set-up without a config
        /// path keeps it unchanged.
        /// </summary>
        public static string Config { get; private set; } = @"D:\ProgramData\VELRETOR\Config\";
        public static string ConfigParent { get; private set; } = @".\";
        /// <summary>
        /// These start as bare relative names and only become full paths once one of the set-up
        /// methods has run.
        /// </summary>
        public static string ProgramPrimaryName { get; private set; } = cPrograms;
        public static string OffsConfig { get; private set; } = cOffset;
        public static string PlcVarConfig { get; private set; } = cPlcVar;
        public static string Params { get; private set; } = cParams;
        public static string Logs { get; private set; } = cLog;
        public static string BinLogs { get; private set; } = cBinLog;
        public static string Forms { get; private set; } = cForms;
        public static string HelpHTM { get; private set; } = cHelpHTM;
        public static string HelpJPG { get; private set; } = cHelpJPG;
        public static string SupportExe { get; private set; } = cUsersExe;
        public static string MacroVarConfig { get; private set; } = cVariable;
        public static string ToolDatabase { get; private set; } = cToolData;
        /// <summary>
        /// Unlike the others, this has a public setter. A value assigned from outside is prefixed
        /// with Config by the next full SetFullPathName run, unless that run first resets the
        /// names.
        /// </summary>
        public static string MachineKeyboard { get; set; } = cMachineKeyboard;
        public static string EasyNC { get; private set; } = cEasyNC;
        public static string ECATXml { get; private set; } = cECATXml;
        public static string SystemMacros { get; private set; } = cSystemMacros;
        public static string ECATDrv { get; private set; } = cECATDrv;
        public static string ECATDevice { get; private set; } = cECATDevice;

        //Machine data paths
        public static string MachineDataLegacy { get; private set; } = cMachDataLegacy;
        /// <summary>
        /// Initial values are relative combinations that the set-up methods replace with
        /// Config-based paths.
        /// </summary>
        public static string MachineDataLegacy_Mach { get; private set; } = cMachDataLegacy + cMachData_Mach;
        public static string MachineData { get; private set; } = cMachData;
        public static string MachineData_Mach { get; private set; } = cMachData + cMachData_Mach;
        public static string MachineData_Fixture { get; private set; } = cMachData + cMachData_Fixture;
    }
}
